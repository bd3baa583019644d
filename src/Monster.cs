/*
 * Holds a monster's stats and status counters and applies damage to it. ReLife readies a clone: it
 * finds GameControl, derives MaxHP, Speed and crit, resets the attached behaviour and redraws HP
 * and buffs. Damage and the poison tick both go through Lose, which clamps HP, shows the number
 * and reports the first fall to Battel_End. isAtk hands the turn to the behaviour.
 */
using UnityEngine;

/// <summary>
/// A monster prefab's values, its battle values and statuses. Its behaviour on the same object
/// (isSnowWolf, isSoul or isYukihime) acts for it.
/// </summary>
public class Monster : MonoBehaviour
{
    [Header("【怪物數值】")]
    public string Name_Monster;
    public int HP;
    public int Str;
    public int Def;
    public int Agi;
    public int Luk;
    [Header("【出現層級】")]
    public int m_Appear;
    public int m_NoAppear;
    [Header("【Boss頭像編號，一般怪為0】")]
    public int isMainBoss;
    public bool isMVP;  //會記錄血量的Boss
    [Header("【掉落物】")]
    public isTreasure Treasure;

    [HideInInspector] public float MaxHP;
    [HideInInspector] public int Speed;
    [HideInInspector] public float Cri_P;
    //狀態回合數
    [HideInInspector] public int Afterimage;
    [HideInInspector] public int Silence;
    [HideInInspector] public int Poison;
    [HideInInspector] public int Dragon_Fire;
    [HideInInspector] public int GodShield;
    //狀態
    [HideInInspector] public bool Freeze;
    [HideInInspector] public bool Fight;
    [HideInInspector] public bool LowDef;
    [HideInInspector] public Animator Anim;
    [HideInInspector] public _07_BattelControl BattelControl;
    [HideInInspector] public GameControl GameControl;
    GameObject DamegeSE;
    bool isDead;

    void Awake()
    {
        Anim = gameObject.GetComponent<Animator>();
        // The damage text must be child 0.
        DamegeSE = gameObject.transform.GetChild(0).gameObject;
    }

    //狀態歸零
    public void Re_Value()
    {
        Afterimage = Silence = Poison = Dragon_Fire = GodShield = 0;
        Freeze = Fight = LowDef = false;
        isDead = false;
    }

    //登場
    public void ReLife()
    {
        // Found by name, so the scene needs an object named GameControl. ReLife must run before
        // any Damage or Over_T, because Lose and HP_Re use BattelControl and MaxHP.
        GameControl = GameObject.Find("GameControl").GetComponent<GameControl>();
        BattelControl = GameControl.BT;
        // MaxHP is taken from the current HP. With Luk 5, Cri_P is 1 + 1.5 = 2.5.
        MaxHP = HP;
        Speed = Agi;
        Cri_P = 1 + Luk * 0.3f;
        if (GetComponent<isSnowWolf>() != null) { GetComponent<isSnowWolf>().isReset(); }
        if (GetComponent<isSoul>() != null) { GetComponent<isSoul>().isReset(); }
        if (GetComponent<isYukihime>() != null) { GetComponent<isYukihime>().isReset(); }
        HP_Re();
        BuffRe();
    }

    /// <summary>
    /// Same rules as the party's: a crit doubles, Def cuts it on the isPlayerDEF curve (Def halved
    /// while LowDef), GodShield halves, rounded up; a negative Atk heals.
    /// </summary>
    public void Damage(string Tag, float Atk, bool Cri)
    {
        if (Atk < 0)
        {
            // A negative Atk heals, skipping defence and crit: Atk -7.5 becomes -8, which Lose
            // adds to HP up to MaxHP.
            Lose(-Mathf.CeilToInt(-Atk), Tag, false);
            return;
        }
        float D = Cri ? Atk * 2 : Atk;
        float Guard = (LowDef ? Def * 0.5f : Def) * 0.06f;
        // With Def 20, Guard is 1.2 and the cut is 1.2 / 5.2, about 23%; LowDef lowers the cut to
        // 0.6 / 4.6, about 13%. The fraction stays below 1, so Atk 10 still deals 8.
        D *= 1 - Guard / (4 + Guard);
        if (GodShield > 0)
        {
            D *= 0.5f;
        }
        Lose(Mathf.CeilToInt(D), Tag, Cri);
    }

    void Lose(int D, string Tag, bool Cri)
    {
        // HP stays within 0 and ceil(MaxHP), but the number shown is the requested D rather than
        // the HP actually lost.
        HP = Mathf.Min(Mathf.Max(HP - D, 0), Mathf.CeilToInt(MaxHP));
        isPlayer_All.Damege_Show(DamegeSE, D, Tag, Cri);
        HP_Re();
        // isDead makes Battel_End fire once even when later hits land at 0 HP; Re_Value clears it.
        if (HP <= 0 && !isDead)
        {
            isDead = true;
            BattelControl.Battel_End(false);
        }
    }

    void HP_Re()
    {
        BattelControl.M_HPText.text = "" + HP;
        BattelControl.M_HPBar.fillAmount = HP / MaxHP;
    }

    public void BuffRe()
    {
        isPlayer_All.Buff_Show(BattelControl.M_Buff_Img, BattelControl.M_Buff_Txt, new int[] { Afterimage, Silence, Poison, Dragon_Fire, GodShield }, new bool[] { Freeze, LowDef, Fight });
    }

    /// <summary>
    /// End of its own action: Silence counts down, poison deals 1% of MaxHP and counts down.
    /// </summary>
    public void Over_T()
    {
        // Silence keeps counting below 0, while Poison stops at 0.
        Silence--;
        if (Poison > 0)
        {
            Poison--;
            // Poison takes 1% of MaxHP, rounded up: MaxHP 150 loses 2 per tick.
            Lose(Mathf.CeilToInt(MaxHP * 0.01f), "中毒", false);
        }
        BuffRe();
    }

    //怪物回合，暈眩時跳過
    public void isAtk()
    {
        isSnowWolf Wolf = GetComponent<isSnowWolf>();
        isSoul Soul = GetComponent<isSoul>();
        isYukihime Yukihime = GetComponent<isYukihime>();
        // A stunned monster skips its attack, and each attached behaviour's Over_Trun gets 1.2.
        if (BattelControl.isMonster_Stun)
        {
            if (Wolf != null) { Wolf.Over_Trun(1.2f); }
            if (Soul != null) { Soul.Over_Trun(1.2f); }
            if (Yukihime != null) { Yukihime.Over_Trun(1.2f); }
        }
        else
        {
            if (Wolf != null) { Wolf.Atk(); }
            if (Soul != null) { Soul.Atk(); }
            if (Yukihime != null) { Yukihime.N_Atk(); }
        }
    }
}
