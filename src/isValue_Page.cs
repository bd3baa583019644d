/*
 * Drives the character stats page, which shows one of four heroes at a time. It reads that hero's
 * base stats from saved preferences and prices each stat increase at the square root of the stat's
 * current value, rounded up. The player spends the saved Prop_17 points on heroes 1 to 3 only.
 * Routine_Work refreshes everything on enable and after a page change, while UpgradeAbility
 * refreshes everything except the images after a purchase. Hero and skill texts come from the
 * language component, stored in blocks of six entries per hero.
 */
using UnityEngine;
using UnityEngine.UI;

public class isValue_Page : MonoBehaviour {
	
	public GameControl GameControl;
	public GameObject Updata_Ring;
	_04_MusicControl MusicControl;
	_99_Language Language;
	isValue_Computer Value_Computer;
	/// <summary>
	/// Added to each hero's block offset to pick the text for the saved language.
	/// </summary>
	int Language_Type;


	[Header("【移動速度】")]
	public Text Speed_Text;	//【移動速度】

	[Header("【暴擊率】")]
	public Text Cri_Text;	//【暴擊率】

	[Header("【傷減免】")]
	public Text Defensive_Text;	//【傷減免】

	[Header("【攻擊力】")]
	public Text Attack_Text;	//【攻擊力】

	[Header("【剩餘點數】")]
	public Text Remaining;	//【剩餘點數】
	int ATK;	//【當前hero攻】
	int DEF;	//【當前hero防】
	int AGI;	//【當前hero速】
	int LUK;	//【當前hero幸】
	int ATK_Demand;
	int DEF_Demand;
	int AGI_Demand;
	int LUK_Demand;

	[Header("【角色大圖與技能圖】")]
	public Image Character_img;	//【角色大圖】
	[Header("【當前顯示角色】")]
	int Player_Number;

	[Header("【角色切換頁】")]
	public Text PageOOO;
	/// <summary>
	/// One indicator string per hero, indexed by Player_Number - 1.
	/// </summary>
	string[] OOO = new string[4]{ "●○○○", "○●○○", "○○●○", "○○○●" };

	[Header("【角色屬性】")]
	public Text[] Character_Value = new Text[5];
	[Header("【需求點數】")]
	public Text[] Character_Demand = new Text[4];
	public Image[] Skill_img = new Image[4];	//【技能圖】

	[Header("【四個加點數按鈕】")]
	public Button[] AddBtn = new Button[4];

	[Header("【角色介紹&技能名稱】")]
	public Text[] Skill_Name = new Text[5];

	private void Awake()
	{
		Language_Type = PlayerPrefs.GetInt("Player_Language");
		Player_Number = 1;
		MusicControl = GameControl.GetComponent<_04_MusicControl>();
		Language = GameControl.GetComponent<_99_Language>();
		Value_Computer = this.gameObject.GetComponent<isValue_Computer>();
		Updata_Ring.gameObject.SetActive(false);
	}
	private void OnEnable()
	{
		Routine_Work();
	}
	public void Exchange(int x)
	{
		//換頁前
		Player_Number += x;
		// Wraps around, so an x of -1 or +1 keeps the page number within 1 to 4.
		if (Player_Number == 0) { Player_Number = 4; }
		if (Player_Number == 5) { Player_Number = 1; }

		//音效
		MusicControl.SEPlay("Touch");	//音效
		PageOOO.text = "" + OOO[Player_Number - 1];

		//動畫
		this.gameObject.GetComponent<Animator>().Play("Value_Page", 0, 0);

		//換頁後
		Routine_Work();
	}
	/// <summary>
	/// The order matters: the demand step reads the stats that Display_Value loads, and the button
	/// step reads the demands.
	/// </summary>
	void Routine_Work()
	{
		ReCharacter_Sprite();
		Display_Value();
		Calculation_Demand();
		Btn_Re_Value();
		Power_Calculation();
	}

	void ReCharacter_Sprite()
	{
		//大圖
		Character_img.sprite = Resources.Load<Sprite>("Image/Character/Character" + Player_Number);	//將Unity內建最高位素材庫(Resources)裡的吃進來，拿到的圖塞進image主人的sprite

		//技能
		for (int i = 0; i < 4; i++)
		{
			// Skill sprites are numbered hero * 10 + slot, so hero 2 uses Skill20 to Skill23.
			Skill_img[i].sprite = Resources.Load<Sprite>("Image/Skill/Skill" + ((Player_Number * 10) + i));
		}
		//介紹
		int x = ((Player_Number - 1) * 6) + Language_Type;
		Skill_Name[0].text = "" + Language.Introduction_Hero[x];
		Skill_Name[1].text = "普通攻擊";
		Skill_Name[2].text = "" + Language.Skill_1_Name[x];
		Skill_Name[3].text = "" + Language.Skill_2_Name[x];
		Skill_Name[4].text = "" + Language.Skill_3_Name[x];
	}
	void Display_Value()
	{
		switch (Player_Number)
		{
			case 1:
			case 2:
			case 3:
				ATK = PlayerPrefs.GetInt("Player" + Player_Number + "_ATK");
				DEF = PlayerPrefs.GetInt("Player" + Player_Number + "_DEF");
				AGI = PlayerPrefs.GetInt("Player" + Player_Number + "_AGI");
				LUK = PlayerPrefs.GetInt("Player" + Player_Number + "_LUK");

				Character_Value[1].text = "" + ATK;
				Character_Value[2].text = "" + DEF;
				Character_Value[3].text = "" + AGI;
				Character_Value[4].text = "" + LUK;
			break;
			// Hero 4's values are derived from the other heroes' saved stats and are shown as not
			// assignable; for example, a player 1 ATK of 10 gives 5 + ceil(8) = 13.
			case 4:
				ATK = 5 + Mathf.CeilToInt(PlayerPrefs.GetInt("Player1_ATK") * 0.8f);
				DEF = 2 + PlayerPrefs.GetInt("Player1_DEF");
				AGI = 5 + Mathf.CeilToInt(PlayerPrefs.GetInt("Player3_AGI") * 0.8f);
				LUK = 7 + Mathf.CeilToInt(PlayerPrefs.GetInt("Player2_LUK") * 0.8f);

				Character_Value[1].text = ATK + "<size=15>無法配點</size>";
				Character_Value[2].text = DEF + "<size=15>無法配點</size>";
				Character_Value[3].text = AGI + "<size=15>無法配點</size>";
				Character_Value[4].text = LUK + "<size=15>無法配點</size>";
			break;
		}
	}
	void Calculation_Demand()
	{
		//消費數消費 公式開根號
		ATK_Demand = Mathf.CeilToInt(Mathf.Sqrt(ATK));
		DEF_Demand = Mathf.CeilToInt(Mathf.Sqrt(DEF));
		AGI_Demand = Mathf.CeilToInt(Mathf.Sqrt(AGI));
		LUK_Demand = Mathf.CeilToInt(Mathf.Sqrt(LUK));

		//需求點數
		Character_Demand[0].text = "" + ATK_Demand;
		Character_Demand[1].text = "" + DEF_Demand;
		Character_Demand[2].text = "" + AGI_Demand;
		Character_Demand[3].text = "" + LUK_Demand;
	}
	void Btn_Re_Value()
	{
		Remaining.text = "剩餘    " + PlayerPrefs.GetInt("Prop_17");
		//按鈕開關
		AddBtn[0].interactable = (PlayerPrefs.GetInt("Prop_17") >= ATK_Demand) && (ATK < 150) && (Player_Number < 4);
		AddBtn[1].interactable = (PlayerPrefs.GetInt("Prop_17") >= DEF_Demand) && (DEF < 150) && (Player_Number < 4);
		AddBtn[2].interactable = (PlayerPrefs.GetInt("Prop_17") >= AGI_Demand) && (AGI < 150) && (Player_Number < 4);
		AddBtn[3].interactable = (PlayerPrefs.GetInt("Prop_17") >= LUK_Demand) && (LUK < 150) && (Player_Number < 4);
	}
	void Power_Calculation()
	{
		Character_Value[0].text = "生命    " + Value_Computer.isPlayerHP(Player_Number, DEF, AGI, LUK);
		Attack_Text.text = "傷害    " + Value_Computer.isPlayerATK(Player_Number, ATK, AGI, LUK);
		Defensive_Text.text = "減傷    " + Value_Computer.isPlayerDEF(Player_Number, DEF, LUK).ToString("0.0") + "%";
		Cri_Text.text = "暴擊    " + Value_Computer.isPlayerCRI(Player_Number, ATK, LUK).ToString("0.0") + "%";
		Speed_Text.text = "速度    " + Value_Computer.isPlayerSpeed(Player_Number, AGI);
	}
	public void UpgradeAbility(int x)
	{
		switch(x)
		{
			case 1:
				// UpdataRing charges for the current value before the +1 is saved, so the price
				// matches the demand the page shows.
				UpdataRing(0, ATK);
				PlayerPrefs.SetInt("Player" + Player_Number + "_ATK", ATK + 1);
			break;
			case 2:
				UpdataRing(1, DEF);
				PlayerPrefs.SetInt("Player" + Player_Number + "_DEF", DEF + 1);
			break;
			case 3:
				UpdataRing(2, AGI);
				PlayerPrefs.SetInt("Player" + Player_Number + "_AGI", AGI + 1);
			break;
			case 4:
				UpdataRing(3, LUK);
				PlayerPrefs.SetInt("Player" + Player_Number + "_LUK", LUK + 1);
			break;
		}
		// The stats are reread from preferences, so the new value, cost and button states show at
		// once.
		Display_Value();
		Calculation_Demand();
		Btn_Re_Value();
		Power_Calculation();
	}
	public void UpdataRing(int x, int y)
	{
		// Deactivating the ring first restarts its effect when it is already showing.
		Updata_Ring.gameObject.SetActive(false);
		Updata_Ring.transform.position = AddBtn[x].transform.position;
		Updata_Ring.gameObject.SetActive(true);

		MusicControl.SEPlay("Updata");
		int Cost = Mathf.CeilToInt(Mathf.Sqrt(y));
		PlayerPrefs.SetInt("Prop_17", PlayerPrefs.GetInt("Prop_17") - Cost);
	}

	//▲跟換角色有關
	//▼跟點擊介紹有關
	public void IntroductionHero()
	{
		Skill_Name[0].text = "" + Language.Introduction_Hero[((Player_Number - 1) * 6) + Language_Type];
	}
	public void Display_Value(int z)
	{
		int y = Player_Number;
		string x = string.Empty;
		string w = string.Empty;
		// Normal attack text is stored per hero; its two strings sit at the hero's block offset
		// and at the next index.
		if(z == 0)	//普攻
		{
			x = Language.Skill_0_Description[((y - 1) * 6) + Language_Type];
			w = Language.Skill_0_Description[((y - 1) * 6) + 1 + Language_Type];
			this.GameControl.isCommentary("技能說明", x, w, "skill/skill"+((y*10)+z));
		}else
		{
			// Skills 1 to 3 come from the hero's own array, which is divided into blocks by skill
			// number instead of by hero.
			switch(y)
			{
				case 1: 
					x = Language.Skill_1_Description[((z - 1) * 6) + Language_Type];
					w = Language.Skill_1_Description[((z - 1) * 6) + 1 + Language_Type];
				break;
				case 2: 
					x = Language.Skill_2_Description[((z - 1) * 6) + Language_Type];
					w = Language.Skill_2_Description[((z - 1) * 6) + 1 + Language_Type];
				break;
				case 3: 
					x = Language.Skill_3_Description[((z - 1) * 6) + Language_Type];
					w = Language.Skill_3_Description[((z - 1) * 6) + 1 + Language_Type];
				break;
				case 4: 
					x = Language.Skill_4_Description[((z - 1) * 6) + Language_Type];
					w = Language.Skill_4_Description[((z - 1) * 6) + 1 + Language_Type];
				break;
			}
			this.GameControl.isCommentary("技能說明", x, w, "skill/skill"+((y*10)+z));
		}
	}
}
