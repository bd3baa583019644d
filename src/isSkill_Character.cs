/*
 * Swaps the skill portrait: player portraits load Image/Character/Character{x} at the origin, and
 * boss portraits load Image/Character/Boss{x} shifted 20 units right.
 */
using UnityEngine;
using UnityEngine.UI;

public class isSkill_Character : MonoBehaviour
{

    public Image SkillCharacter_img;

    //玩家換人像
    public void Ch_img_Change(int x)
    {
        transform.localPosition = Vector3.zero;
        SkillCharacter_img.sprite = Resources.Load<Sprite>("Image/Character/Character" + x);
    }
    //電腦換人像
    public void BOSS_img_Change(int x)
    {
        transform.localPosition = new Vector3(20f, 0, 0);
        SkillCharacter_img.sprite = Resources.Load<Sprite>("Image/Character/Boss" + x);
    }
}
