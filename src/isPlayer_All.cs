using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The party: four heroes, one of them fighting, sharing one HP pool whose maximum is the fighting
/// hero's HP, and the party's statuses.
/// </summary>
public class isPlayer_All : MonoBehaviour
{
	[HideInInspector] public GameControl GameControl;
	[HideInInspector] public _07_BattelControl BattelControl;

	[Header("【四位角色】")]
	public Player[] Player_Hero = new Player[4];	//0 亞莉亞、1 萊諾、2 夏佐、3 女王蜂
	[HideInInspector] public Player isFight_Hero;
	[Header("【換人按鈕】")]
	public Button[] Change_Btn = new Button[4];
	[Header("【角色立繪】")]
	public isSkill_Character Skill_Character;

	[HideInInspector] public int HP;	//目前生命，上限為出戰角色的HP
	//狀態回合數
	[HideInInspector] public int Afterimage;	//加速
	[HideInInspector] public int Silence;
	[HideInInspector] public int Poison;
	[HideInInspector] public int Dragon_Fire;
	[HideInInspector] public int GodShield;
	//狀態
	[HideInInspector] public bool Freeze;
	[HideInInspector] public bool LowDef;
	[HideInInspector] public bool Fight;
	bool isDead;
	Vector3 Walk_Pos;

	/// <summary>
	/// One poison tick: 1% of the fighting hero's maximum HP.
	/// </summary>
	public float Poison_Damege { get { return isFight_Hero.HP * 0.01f; } }

	void Awake()
	{
		GameControl = GameObject.Find("GameControl").GetComponent<GameControl>();
		BattelControl = GameControl.BT;
		Walk_Pos = transform.localPosition;
	}

	//新的戰鬥：清除所有狀態
	public void ReLife()
	{
		Afterimage = Silence = Poison = Dragon_Fire = GodShield = 0;
		Freeze = LowDef = Fight = false;
		BuffRe();
	}

	//開場出戰角色，生命全滿
	public void Fight_Pos(int x)
	{
		ForceChange_Pos(x);
		HP = isFight_Hero.HP;
		isDead = false;
		HP_Re();
	}

	/// <summary>
	/// The player's switch uses up the turn, closing it as the heroes' Over_Trun does: the party's bar
	/// starts again from 0 and the distance lock goes.
	/// </summary>
	public void Change_Pos(int x)
	{
		ForceChange_Pos(x);
		Skill_Character.Ch_img_Change(isFight_Hero.Number_Player);
		BattelControl.Player_Turn = 0;
		BattelControl.Full_Goal = false;
		BattelControl.Locking.gameObject.SetActive(false);
	}

	/// <summary>
	/// Hero x takes the fighter's place; the others step out. The current HP stays, capped at the new
	/// hero's maximum.
	/// </summary>
	public void ForceChange_Pos(int x)
	{
		for (int a = 0; a < Player_Hero.Length; a++)
		{
			Player_Hero[a].gameObject.SetActive(a == x);
		}
		isFight_Hero = Player_Hero[x];
		isFight_Hero.transform.position = isFight_Hero.B_pos;
		HP = Mathf.Min(HP, isFight_Hero.HP);
		HP_Re();
	}

	public void Boss_Debut(int x)
	{
		Skill_Character.BOSS_img_Change(x);
	}

	//戰鬥結束，回到行走位置
	public void Normal_Pos()
	{
		transform.localPosition = Walk_Pos;
		for (int a = 0; a < Player_Hero.Length; a++)
		{
			Player_Hero[a].gameObject.SetActive(true);
			Player_Hero[a].Anim.Play("Walk", 0, 0);
		}
	}

	/// <summary>
	/// A negative Atk heals. Otherwise a crit doubles it, the hero's defence cuts it (half defence while
	/// LowDef), GodShield halves it, and it is rounded up.
	/// </summary>
	public void Damage(string Tag, float Atk, bool Cri)
	{
		if (Atk < 0)
		{
			Lose(-Mathf.CeilToInt(-Atk), Tag, false);
			return;
		}
		float D = Cri ? Atk * 2 : Atk;
		D *= 1 - (LowDef ? isFight_Hero.Defensive_Half : isFight_Hero.Defensive);
		if (GodShield > 0)
		{
			D *= 0.5f;
		}
		Lose(Mathf.CeilToInt(D), Tag, Cri);
	}

	void Lose(int D, string Tag, bool Cri)
	{
		HP = Mathf.Min(Mathf.Max(HP - D, 0), isFight_Hero.HP);
		Damege_Show(isFight_Hero.DamegeSE, D, Tag, Cri);
		HP_Re();
		if (HP <= 0 && !isDead)
		{
			isDead = true;
			BattelControl.Battel_End(true);
		}
	}

	/// <summary>
	/// Shows the number (and the tag) on the damage effect; a heal shows with a plus sign.
	/// </summary>
	public static void Damege_Show(GameObject SE, int D, string Tag, bool Cri)
	{
		SE.gameObject.SetActive(false);
		SE.GetComponent<Text>().text = (D < 0 ? "+" + (-D) : "-" + D) + (Cri ? "!" : "") + (Tag == null ? "" : "\n" + Tag);
		SE.gameObject.SetActive(true);
	}

	void HP_Re()
	{
		BattelControl.P_HPText.text = "" + HP;
		BattelControl.P_HPBar.fillAmount = (float)HP / isFight_Hero.HP;
	}

	public void BuffRe()
	{
		Buff_Show(BattelControl.P_Buff_Img, BattelControl.P_Buff_Txt, new int[] { Afterimage, Silence, Poison, Dragon_Fire, GodShield }, new bool[] { Freeze, LowDef, Fight });
	}

	/// <summary>
	/// Icons 0..4 show the five counts while above 0, icons 5..7 the three flags while set.
	/// </summary>
	public static void Buff_Show(GameObject[] Img, Text[] Txt, int[] Count, bool[] Flag)
	{
		for (int x = 0; x < 5; x++)
		{
			Img[x].gameObject.SetActive(Count[x] > 0);
			Txt[x].text = "" + Count[x];
		}
		for (int x = 0; x < 3; x++)
		{
			Img[5 + x].gameObject.SetActive(Flag[x]);
		}
	}

	/// <summary>
	/// End of the party's own action: Silence, Dragon_Fire and GodShield count down, poison hurts and
	/// counts down.
	/// </summary>
	public void Over_T()
	{
		Silence--;
		Dragon_Fire--;
		GodShield--;
		if (Poison > 0)
		{
			Poison--;
			Lose(Mathf.CeilToInt(Poison_Damege), "中毒", false);
		}
		BuffRe();
	}
}
