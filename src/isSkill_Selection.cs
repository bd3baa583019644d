/*
 * Shows only skill button Number-1 of the four, so any Number outside 1..4 hides all of them. It
 * also tells each button whether the player's Silence is zero or below.
 */
using UnityEngine;
using UnityEngine.UI;

public class isSkill_Selection : MonoBehaviour
{
    public _07_BattelControl BattelControl;
    //技能按鈕
    public _12_SkillSilence[] Skill_Option = new _12_SkillSilence[4];

    //選擇要秀出的技能
    public void Judge_Skill(int Number)
    {
        for (int x = 0; x < 4; x++)
        {
            Skill_Option[x].gameObject.SetActive(Number - 1 == x);
            Skill_Option[x].isSilence(BattelControl.m_Player.Silence <= 0);
        }
    }



}
