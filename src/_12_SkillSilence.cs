/*
 * Turns all three Skill_Btn buttons on or off together; each slot must be assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class _12_SkillSilence : MonoBehaviour
{
    public Button[] Skill_Btn = new Button[3];

    public void isSilence(bool S)
    {
        for (int i = 0; i < 3; i++)
        {
            Skill_Btn[i].interactable = S;
        }
    }
}
