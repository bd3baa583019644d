/*
 * Runs the archer's four battle actions as timed coroutines. isReset caches the player, battle,
 * music and monster references and the base attack, so it must run before N_Atk. N_Atk rolls one
 * damage value and stores the skill multiplier in fields that every coroutine reads, then starts
 * the coroutine for the chosen skill. Each coroutine waits out its animation, damages the monster
 * and writes a battle diary line. It then calls Player.Over_T and Over_Trun, whose multiplier sets
 * the next Speed value.
 */
using UnityEngine;
using System.Collections;

public class isArcher : MonoBehaviour {
	private isPlayer_All Player;
	private Player Me;
	private Monster You;
	private GameControl GameControl;
	private _07_BattelControl BattelControl;
	private _04_MusicControl MusicControl;
	public GameObject A_Cure;
	public GameObject ArrowSpeed;
	public GameObject PoisonArrow;
	public GameObject ArrowRain;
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
		// Job_Attack is computed only here, so stat changes need another isReset call. For
		// example, Atk 10, Luk 5 and Agi 8 give 17 + 7 + 12.8 = 36.8, rounded up to 37.
		Job_Attack = Mathf.CeilToInt(Me.Atk * 1.7f + Me.Luk * 1.4f + Me.Agi * 1.6f);
	}


	public void N_Atk(int x,float Percentage){
		GameControl.MusicControl.voiceCoin[0].volume = PlayerPrefs.GetFloat ("Music_Value") * 0.5f;
		// Rolled once per action, between 90% and 120% of Job_Attack, so every hit of a multi-hit
		// skill uses the same roll.
		InterimStr = Job_Attack * Random.Range(0.900f, 1.200f);
		isPercentage = Percentage;
		// Only 0 to 3 start a coroutine. Any other value plays nothing and never reaches
		// Over_Trun, because only the coroutines call it.
		switch(x){
		case(0):
			print("弓箭手 - 普通攻擊!!");
			Me.Anim.Play("Atk",0,0);
			StartCoroutine(A_Atk());
		break;
		case(1):
			print("弓箭手 - 野性奔馳!!");
			Me.Anim.Play("Skill",0,0);
			StartCoroutine(A_Speed());
		break;
		case(2):
			print("弓箭手 - 劇毒箭!!");
			Me.Anim.Play("Atk",0,0);
			// The extra crit points for the poison arrow are the multiplier times 50, rounded up;
			// for example, 1.2 gives 60.
			StartCoroutine(A_PoisonArrow(Mathf.CeilToInt(Percentage * 50)));
		break;
		case(3):
			print("弓箭手 - 銳利箭雨!!");
			Me.Anim.Play("Skill2",0,0);
			StartCoroutine(A_ArrowRain());
		break;
		}
	}

	IEnumerator A_Atk(){
		// HP snapshot taken before the hit, so the diary reports the HP drop since this point.
		int Your_Hp = You.HP;
		// The integer Random.Range excludes its upper bound, so rolls run from 0 to 99 and the
		// crit chance is Cri_P + 1 percent, e.g. 21% at Cri_P 20.
		bool Cri = Random.Range (0, 100) <= Me.Cri_P;
		int Ordinary_Passive = 0;
		// The launch roll is 1 to 100, so the passive fires with a Passive-percent chance. Level 9
		// gives 63%, level 10 jumps to 75%, and level 0 (also the PlayerPrefs default) never
		// fires.
		int Ordinary_Launch = Random.Range(1, 101);
		if (PlayerPrefs.GetInt ("Talent2_Lv") == 10) {
			Ordinary_Passive = 75;
		} else {
			Ordinary_Passive = PlayerPrefs.GetInt ("Talent2_Lv") * 7;
		}
		A_Cure.gameObject.SetActive (false);
		yield return new WaitForSeconds(0.85f);
		if (Ordinary_Launch <= Ordinary_Passive) {
			MusicControl.SEPlay ("_archer_attack");
			You.Damage("獵食", isPercentage * InterimStr, Cri);
			A_Cure.gameObject.SetActive (true);
			// The heal is half the damage dealt, rounded up: 500 HP falling to 379 is 121 damage
			// and a heal of 61.
			int Cure = Mathf.CeilToInt ((Your_Hp - You.HP) * 0.5f);
			yield return new WaitForSeconds(0.5f);
			// The heal is passed to Player.Damage as a negative amount.
			Player.Damage (null, -Cure, false);
			MusicControl.SEPlay ("Cure");
			BattelControl.m_BattelNote.SaveDiary ("夏佐對敵人施展<color=#314FDFFF>普通攻擊</color>，造成<color=#FF0000FF>" + ((Your_Hp - You.HP) + "</color>傷害並恢復<color=#FF0000FF>" + Cure + "</color>生命!"));
			yield return new WaitForSeconds(1f);
			Player.Over_T ();
			Over_Trun (1);
		} else {
			MusicControl.SEPlay ("_archer_attack");
			You.Damage(null, isPercentage * InterimStr, Cri);
			BattelControl.m_BattelNote.SaveDiary ("夏佐對敵人施展<color=#314FDFFF>普通攻擊</color>，造成<color=#FF0000FF>" + ((Your_Hp - You.HP) + "</color>傷害!"));
			yield return new WaitForSeconds(1f);
			Player.Over_T ();
			// A plain hit gets a larger Over_Trun multiplier (1.3) than a healing hit (1).
			Over_Trun (1.3f);
		}
	}
	IEnumerator A_Speed(){
		// Luk / 12 is integer division, so CeilToInt adds nothing; e.g. Luk 30 gives 2, and the
		// bonus caps at 3.
		int L_add = Mathf.Min(Mathf.CeilToInt(Me.Luk / 12),3);
		BattelControl.Map_B (true);
		ArrowSpeed.gameObject.SetActive (false);
		yield return new WaitForSeconds(0.1f);
		MusicControl.SEPlay ("Archer/ef_entry");
		ArrowSpeed.gameObject.SetActive (true);
		yield return new WaitForSeconds(0.8f);
		// Turns are 3 plus the Luk bonus, so at most 6, and the diary reports the same sum.
		Player.Afterimage = 3 + L_add;
		Player.BuffRe ();
		yield return new WaitForSeconds(1f);
		BattelControl.m_BattelNote.SaveDiary ("夏佐施展<color=#314FDFFF>野性奔馳</color>，獲得<color=#FF0000FF>加速</color>" + (3 + L_add) + "回合!");
		BattelControl.Map_B (false);
		Player.Over_T ();
		Over_Trun (1.2f);
	}
	IEnumerator A_PoisonArrow(int x){
		// Twice the rolled damage, scaled by the skill multiplier.
		float NewAtk =  InterimStr * 2f * isPercentage;
		int Your_Hp = You.HP;
		// Bonus poison turns come from Atk, capped at 6, so a non-MVP monster is poisoned for at
		// most 10 turns.
		int L_add = Mathf.Min(Mathf.CeilToInt(Me.Atk / 10),6);
		// Subtracting x lowers the roll and widens the crit window. With x 60 and Cri_P 20, rolls
		// up to 80 pass, an 81% chance. Only a crit applies poison.
		bool C = Random.Range (0, 100) - x <=  Me.Cri_P;
		BattelControl.Map_B (true);
		// Turning the effect off and on again restarts it even if an earlier cast left it active.
		PoisonArrow.gameObject.SetActive (false);
		PoisonArrow.gameObject.SetActive (true);
		MusicControl.SEPlay ("Archer/SPIN");
		yield return new WaitForSeconds(0.85f);
		if (C) {
			You.Damage ("中毒", NewAtk, true);
			// MVP monsters get only one poison turn.
			if (!You.isMVP) {
				You.Poison = 4 + L_add;
				BattelControl.m_BattelNote.SaveDiary ("夏佐對敵人施展<color=#314FDFFF>猛毒箭矢</color>，造成<color=#FF0000FF>中毒</color>" +(4 + L_add) + "回合與<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
			} else {
				You.Poison = 1;
				BattelControl.m_BattelNote.SaveDiary ("夏佐對敵人施展<color=#314FDFFF>猛毒箭矢</color>，造成<color=#FF0000FF>中毒</color>1回合與<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
			}
			You.BuffRe ();
			MusicControl.SEPlay ("Poison_A");
		} else {
			You.Damage (null, NewAtk, false);
			MusicControl.SEPlay ("_archer_attack");
			BattelControl.m_BattelNote.SaveDiary ("夏佐對敵人施展<color=#314FDFFF>猛毒箭矢</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
		}
		GameControl.CameraShake.Play ("CameraShake",0,0);
		yield return new WaitForSeconds(1f);
		BattelControl.Map_B (false);
		Player.Over_T ();
		// A poisoning crit gets a smaller Over_Trun multiplier (0.8) than a plain hit (1.3).
		if (C) {
			Over_Trun (0.8f);
		} else {
			Over_Trun (1.3f);
		}
	}
	IEnumerator A_ArrowRain(){
		int Your_Hp = You.HP;
		// Arrow_Add is at most 3, so there are at most 6 hits in total. Each extra arrow also cuts
		// 0.05 s from the gap between hits, down to 0.15 s.
		int Arrow_Add = Mathf.Min(1 + Mathf.CeilToInt(Me.Agi / 18),3);
		float Arrow_Wait = 0.30f - Arrow_Add * 0.05f;
		// The bonus multiplier grows as the computed HP share falls, up to 0.7 when that share is
		// zero.
		float Add_Rain = (1f - Your_Hp / You.MaxHP) * 0.7f;
		float NewAtk =  InterimStr * 1.2f * (isPercentage + Add_Rain);
		BattelControl.Map_B (true);
		ArrowRain.gameObject.SetActive (false);
		yield return new WaitForSeconds(0.5f);
		ArrowRain.gameObject.SetActive (true);
		// Each hit rolls its own crit but deals the same NewAtk.
		for (int x = 0; x < 3 + Arrow_Add; x++) {
			bool C = Random.Range (0, 100) <= Me.Cri_P;
			You.Damage (null, NewAtk, C);
			MusicControl.SEPlay ("Archer/Skill3_2");
			GameControl.CameraShake.Play ("CameraShake",0,0);
			yield return new WaitForSeconds (Arrow_Wait);
		}
		yield return new WaitForSeconds(1f);
		BattelControl.m_BattelNote.SaveDiary ("夏佐對敵人施展<color=#314FDFFF>銳利箭雨</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
		BattelControl.Map_B (false);
		Player.Over_T ();
		// Add_Rain above 0.6 means the computed HP share is below one seventh, which gives 1
		// instead of 0.9.
		if (Add_Rain > 0.3f * 2f) {
			Over_Trun (1f);
		} else {
			Over_Trun (0.9f);
		}
	}

	public void Over_Trun(float x){
		// Shows the multiplier as a percentage, e.g. 1.3 becomes "130%".
		BattelControl.Speed_Effectiveness.text = Mathf.RoundToInt(x * 100).ToString () + "%";
		// The class-3 base speed for this Agi is scaled by x and rounded up, so a larger x gives a
		// larger Speed.
		Me.Speed = Mathf.CeilToInt (Me.Value_Computer.isPlayerSpeed(3,Me.Agi) * x);
		// Resets the turn progress and the full-bar flag, then clears any stun along with its
		// indicator.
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
