using UnityEngine;
using System.Collections;

/// <summary>
/// Warrior battle actions; isReset must run before N_Atk, since every action reads the cached
/// references and Job_Attack.
/// </summary>
public class isWarrior : MonoBehaviour {
	private isPlayer_All Player;
	private Player Me;
	private Monster You;
	private GameControl GameControl;
	private _07_BattelControl BattelControl;
	private _04_MusicControl MusicControl;
	public GameObject Skill_Violent;
	public GameObject Skill_Sword;
	public GameObject Skill_Fire;
	private float InterimStr;//各個技能傷害先存起來
	private int Job_Attack;//職業傷害
	public float isPercentage; //職業、技能倍率

	public void isReset(){
		Me = this.gameObject.GetComponent<Player>();
		Player = Me.Player_All;
		GameControl = Me.Player_All.GameControl;
		BattelControl = Me.Player_All.BattelControl;
		You = BattelControl.m_Monster;
		MusicControl = GameControl.MusicControl;
		// The hero-2 row of isPlayerATK: e.g. Atk 10, Luk 5, Agi 5 gives ceil(20 + 8 + 4.5) = 33.
		Job_Attack = Mathf.CeilToInt(Me.Atk * 2f + Me.Luk * 1.6f + Me.Agi * 0.9f);
	}

	public void N_Atk(int x,float Percentage){
		InterimStr = Job_Attack * Random.Range(0.900f, 1.200f);
		isPercentage = Percentage;
		switch(x){
		case(0):
			print("戰士 - 普通攻擊!!");
			Me.Anim.Play("Atk",0,0);
			StartCoroutine(W_Atk());
			break;
		case(1):
			print("戰士 - 狂暴之心!!");
			Me.Anim.Play("Skill",0,0);
			StartCoroutine(W_Violent());
			break;
		case(2):
			print("戰士 - 狂擊之劍!!");
			Me.Anim.Play("Skill2",0,0);
			StartCoroutine(W_Sword());
			break;
		case(3):
			print("戰士 - 狂怒之焰!!");
			Me.Anim.Play("Skill3",0,0);
			StartCoroutine(W_Fire());
			break;
		}
	}
	IEnumerator W_Atk(){
		int Your_Hp = You.HP;
		bool Cri = Random.Range (0, 100) <= Me.Cri_P;
		int Ordinary_Passive = 0;
		int Ordinary_Launch = Random.Range(1, 101);
		// Same talent curve as the other classes: 7% per level, with a jump to 75% at level 10.
		if (PlayerPrefs.GetInt ("Talent2_Lv") == 10) {
			Ordinary_Passive = 75;
		} else {
			Ordinary_Passive = PlayerPrefs.GetInt ("Talent2_Lv") * 7;
		}
		yield return new WaitForSeconds(0.6f);
		MusicControl.SEPlay ("Warrior/W_Natk");
		if (Ordinary_Launch <= Ordinary_Passive) {
			// The shield break is set before the hit, so this hit already meets the halved defence.
			You.LowDef = true;
			You.Damage("破盾", isPercentage * InterimStr, Cri);
			You.BuffRe ();
			BattelControl.m_BattelNote.SaveDiary ("萊諾對敵人施展<color=#314FDFFF>普通攻擊</color>，造成<color=#FF0000FF>破盾</color>與<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
			yield return new WaitForSeconds(1.5f);
			Player.Over_T ();
			Over_Trun (1f);
		} else {
			You.Damage(null, isPercentage * InterimStr, Cri);
			BattelControl.m_BattelNote.SaveDiary ("萊諾對敵人施展<color=#314FDFFF>普通攻擊</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
			yield return new WaitForSeconds(1.5f);
			Player.Over_T ();
			Over_Trun (1.3f);
		}
	}
	IEnumerator W_Violent(){
		int My_Hp = Player.HP;
		bool isPoison = Player.Poison > 0;
		BattelControl.Map_B (true);
		Skill_Violent.gameObject.SetActive (false);
		Skill_Violent.gameObject.SetActive (true);
		MusicControl.SEPlay ("Warrior/W_Violent");
		yield return new WaitForSeconds(0.8f);
		Player.Fight = true;
		Player.LowDef = true;
		// 4% of max HP, 6% when poisoned, raised by 1% for each point of Def.
		float Cure = Me.HP * (isPoison ? 0.06f : 0.04f) * (1 + Me.Def * 0.01f);
		Player.Damage ("鬥志", -Cure, false);
		Player.BuffRe ();
		MusicControl.SEPlay ("Cure");
		yield return new WaitForSeconds(1f);
		BattelControl.m_BattelNote.SaveDiary ("萊諾施展<color=#314FDFFF>狂暴之心</color>，獲得<color=#FF0000FF>鬥志</color>與<color=#FF0000FF>破盾</color>，恢復<color=#FF0000FF>" + (Player.HP - My_Hp) + "</color>生命!");
		BattelControl.Map_B (false);
		Player.Over_T ();
		Over_Trun (isPoison ? 1.5f : 1.2f);
	}
	IEnumerator W_Sword(){
		int Your_Hp = You.HP;
		// The rate runs from 2 to 11: it rises with the party's lost HP share and with the enemy's
		// Def on the isPlayerDEF curve, and stops at 11 when the two add up to 1.
		float Guard = You.Def * 0.06f;
		float Rage = Mathf.Min(1f, (1f - (float)Player.HP / Me.HP) + Guard / (4 + Guard));
		float NewAtk = InterimStr * (2f + 9f * Rage) * isPercentage;
		bool Stun = Random.Range (0, 100) <= Me.Cri_P;
		bool HighDef = You.Def >= Me.Def;
		BattelControl.Map_B (true);
		Skill_Sword.gameObject.SetActive (false);
		Skill_Sword.gameObject.SetActive (true);
		yield return new WaitForSeconds(0.9f);
		MusicControl.SEPlay ("Warrior/W_Sword");
		// The shield is removed before the hit, so it does not halve it.
		You.GodShield = 0;
		GameControl.CameraShake.Play ("CameraShake",0,0);
		if (Stun) {
			You.Damage("暈眩", NewAtk, false);
			BattelControl.isMonster_Stun = true;
			BattelControl.M_Stun.gameObject.SetActive (true);
			BattelControl.m_BattelNote.SaveDiary ("萊諾對敵人施展<color=#314FDFFF>狂擊之劍</color>，造成<color=#FF0000FF>暈眩</color>與<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
		} else {
			You.Damage(null, NewAtk, false);
			BattelControl.m_BattelNote.SaveDiary ("萊諾對敵人施展<color=#314FDFFF>狂擊之劍</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
		}
		You.BuffRe ();
		yield return new WaitForSeconds(1.5f);
		BattelControl.Map_B (false);
		Player.Over_T ();
		Over_Trun (HighDef ? 1.1f : 0.9f);
	}
	IEnumerator W_Fire(){
		int Your_Hp = You.HP;
		// The enemy's crit rate is added to his own for the three hits.
		float Cri_P = Me.Cri_P + You.Cri_P;
		int Cri_Count = 0;
		BattelControl.Map_B (true);
		Skill_Fire.gameObject.SetActive (false);
		yield return new WaitForSeconds(0.5f);
		Skill_Fire.gameObject.SetActive (true);
		for (int x = 0; x < 3; x++) {
			bool C = Random.Range (0, 100) <= Cri_P;
			MusicControl.SEPlay ("Warrior/W_Fire");
			yield return new WaitForSeconds(0.3f);
			// Damage doubles a crit; 1.5 times more makes it 3 times.
			if (C) {
				Cri_Count++;
				You.Damage(null, InterimStr * isPercentage * 1.5f, true);
			} else {
				You.Damage(null, InterimStr * isPercentage, false);
			}
			GameControl.CameraShake.Play ("CameraShake",0,0);
		}
		yield return new WaitForSeconds(1.5f);
		BattelControl.m_BattelNote.SaveDiary ("萊諾對敵人施展<color=#314FDFFF>狂怒之焰</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
		BattelControl.Map_B (false);
		Player.Over_T ();
		Over_Trun (0.8f + Cri_Count * 0.15f);
	}

	/// <summary>
	/// Same turn closing as the other classes, with class id 2 for speed.
	/// </summary>
	public void Over_Trun(float x){
		BattelControl.Speed_Effectiveness.text = Mathf.RoundToInt(x * 100).ToString () + "%";
		Me.Speed = Mathf.CeilToInt (Me.Value_Computer.isPlayerSpeed(2,Me.Agi) * x);
		BattelControl.Player_Turn =  0;
		BattelControl.Full_Goal = false;
		BattelControl.Locking.gameObject.SetActive (false);
		if (BattelControl.isPlayer_Stun) {
			BattelControl.isPlayer_Stun = false;
			BattelControl.P_Stun.gameObject.SetActive(BattelControl.isPlayer_Stun);
		}
		GameControl.Interpretation_Black.gameObject.SetActive (false);
	}
}
