/*
 * Holds one battle character's stats and routes its reset and attack calls to the class component
 * chosen by Number_Player (1 to 4). ReLife loads the four base stats from saved preferences, turns
 * them into HP, critical chance, speed and damage reduction through isValue_Computer, and then
 * calls isReset. isAtk reads the shared battle control's stun flag to decide between ending the
 * turn and attacking. Awake must run before either method, because it fills Player_All and the
 * other references.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
	[HideInInspector]public Animator Anim;
	[HideInInspector]public isPlayer_All Player_All;
	[HideInInspector]public GameObject DamegeSE;

	public int Number_Player;
	public string Name_Player;
	public isValue_Computer Value_Computer;

	//▼數值
	//基礎4圍
	[HideInInspector]public int Atk;
	[HideInInspector]public int Def;
	[HideInInspector]public int Agi;
	[HideInInspector]public int Luk;

	//自運算
	[HideInInspector]public int HP;
	[HideInInspector]public float Cri_P;
	public int Speed;	//影響「ATB = X(行動塊)」中的X
	[HideInInspector]public float Defensive;
	[HideInInspector]public float Defensive_Half;

	[HideInInspector]public Vector3 A_pos = new Vector3(-2.5f, 2f, -3f);
	[HideInInspector]public Vector3 B_pos = new Vector3(-2.5f, 2f, 0f);

	void Awake()
	{
		Anim = this.gameObject.GetComponent<Animator>();
		Player_All = GameObject.Find("Player_ALL").GetComponent<isPlayer_All>();
		// Takes the first child as the damage effect object, so the prefab must keep that child at
		// index 0.
		DamegeSE = this.gameObject.transform.GetChild(0).gameObject;
	}
	public void ReLife()
	{
		switch(Number_Player)
		{
			case 1:
			case 2:
			case 3:
				Atk = PlayerPrefs.GetInt("Player" + Number_Player + "_ATK");
				Def = PlayerPrefs.GetInt("Player" + Number_Player + "_DEF");
				Agi = PlayerPrefs.GetInt("Player" + Number_Player + "_AGI");
				Luk = PlayerPrefs.GetInt("Player" + Number_Player + "_LUK");
			break;
			// Character 4 has no saved stats of its own: it borrows attack and luck from player
			// 2's keys, defence from player 1's and agility from player 3's.
			case 4:
				//剛開始基礎數值
				Atk = PlayerPrefs.GetInt("Player2_ATK");
				Def = PlayerPrefs.GetInt("Player1_DEF");
				Agi = PlayerPrefs.GetInt("Player3_AGI");
				Luk = PlayerPrefs.GetInt("Player2_LUK");
			break;
		}

		//最終後的數值
		HP = Value_Computer.isPlayerHP(Number_Player, Def, Agi, Luk);
		Cri_P = Value_Computer.isPlayerCRI(Number_Player, Atk, Luk);
		Speed = Value_Computer.isPlayerSpeed(Number_Player, Agi);

		//傷害減免(歸0~1)
		Defensive = Value_Computer.isPlayerDEF(Number_Player, Def, Luk) * 0.01f;
		//傷害減免減半
		Defensive_Half = Value_Computer.isPlayerDEF(Number_Player, Mathf.CeilToInt(Def * 0.5f), Mathf.CeilToInt(Luk * 0.5f)) * 0.01f;

		//開場
		isReset();
	}
	public void isReset()
	{
		switch (Number_Player)
		{
			case 1: this.gameObject.GetComponent<isMagician>().isReset(); break;
			case 2: this.gameObject.GetComponent<isWarrior>().isReset(); break;
			case 3: this.gameObject.GetComponent<isArcher>().isReset(); break;
			case 4: this.gameObject.GetComponent<isPlayQueen>().isReset(); break;
		}
	}

	public void isAtk(int x, float Percentage)
	{
		// While the player is stunned, the attack is skipped and the class component's Over_Trun
		// is called with 1.2f instead.
		if (Player_All.BattelControl.isPlayer_Stun)
		{
			print("玩家暈了!!");

			switch (Number_Player)
			{
				case 1: this.gameObject.GetComponent<isMagician>().Over_Trun(1.2f); break;
				case 2: this.gameObject.GetComponent<isWarrior>().Over_Trun(1.2f); break;
				case 3: this.gameObject.GetComponent<isArcher>().Over_Trun(1.2f); break;
				case 4: this.gameObject.GetComponent<isPlayQueen>().Over_Trun(1.2f); break;
			}
		}
		else
		{
			// Moves the character to A_pos before the class-specific attack starts.
			this.gameObject.transform.position = A_pos;
			switch (Number_Player)
			{
				case 1: this.gameObject.GetComponent<isMagician>().N_Atk(x, Percentage); break;
				case 2: this.gameObject.GetComponent<isWarrior>().N_Atk(x, Percentage); break;
				case 3: this.gameObject.GetComponent<isArcher>().N_Atk(x, Percentage); break;
				case 4: this.gameObject.GetComponent<isPlayQueen>().N_Atk(x, Percentage); break;
			}
		}
	}
}
