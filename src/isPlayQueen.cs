/*
 * Runs the queen's four battle actions. isReset caches the references and the base attack, and
 * N_Atk rolls one damage value and stores the multiplier. Each coroutine plays its own animation,
 * acts, logs a diary line and ends the turn with Player.Over_T and Over_Trun. Two attacks scale
 * with the monster's turn progress, read from the battle control. The honey skill passes fixed
 * steps of the negated poison damage value to Player.Damage.
 */
using UnityEngine;
using System.Collections;

public class isPlayQueen : MonoBehaviour {
	private isPlayer_All Player;
	private Player Me;
	private Monster You;
	private GameControl GameControl;
	private _07_BattelControl BattelControl;
	private _04_MusicControl MusicControl;
	public GameObject Skill_Army;
	public GameObject Skill_Solemn;
	public GameObject Skill_Cure;
	public GameObject SkillHappy;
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
		// For example, Atk 10, Luk 5 and Agi 8 give 17 + 6 + 12.8 = 35.8, rounded up to 36.
		Job_Attack = Mathf.CeilToInt(Me.Atk * 1.7f + Me.Luk * 1.2f + Me.Agi * 1.6f);
	}
	public void N_Atk(int x,float Percentage){
		InterimStr = Job_Attack * Random.Range(0.900f, 1.200f);
		isPercentage = Percentage;
		// No animation plays here, since each coroutine starts its own. Values outside 0 to 3 do
		// nothing.
		switch(x){
		case(0):
			print("女王蜂 - 普通攻擊!!");
			StartCoroutine(Q_Atk());
			break;
		case(1):
			print("女王蜂 - 蜂后禁衛軍!!");
			StartCoroutine(Q_Army());
			break;
		case(2):
			print("女王蜂 - 莊嚴懲擊!!");
			StartCoroutine(Q_Solemn());
			break;
		case(3):
			print("女王蜂 - 蜂王蜜!!");
			StartCoroutine(Q_Honey());
			break;
		}
	}
	IEnumerator Q_Atk(){
		Me.Anim.Play("Atk",0,0);
		int Your_Hp = You.HP;
		// The crit chance is Cri_P + 1 percent, from a roll of 0 to 99.
		bool Cri = Random.Range (0, 100) <= Me.Cri_P;
		yield return new WaitForSeconds(0.4f);
		MusicControl.SEPlay ("BEE_hit");
		You.Damage(null, isPercentage * InterimStr, Cri);
		BattelControl.m_BattelNote.SaveDiary ("女王蜂對敵人施展<color=#314FDFFF>普通攻擊</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
		yield return new WaitForSeconds(1.5f);
		Player.Over_T ();
		// The plain attack always ends with multiplier 1.5, topped only by the honey bonus roll.
		Over_Trun (1.5f);
	}
	IEnumerator Q_Army(){
		int Your_Hp = You.HP;
		Me.Anim.Play("Skill1",0,0);
		BattelControl.Map_B (true);
		// The nearer the enemy (the further along its bar, Monster_Turn), the larger the bonus.
		float D = 0.3f + (BattelControl.Monster_Turn / 750);
		Skill_Army.gameObject.SetActive (false);
		MusicControl.SEPlay ("BeeQueen/BQ_HA");
		yield return new WaitForSeconds(0.3f);
		Skill_Army.gameObject.SetActive (true);
		MusicControl.SEPlay ("BeeQueen/Army");
		yield return new WaitForSeconds(0.7f);
		for (int x = 0; x < 6; x++) {
			bool C = Random.Range (0, 100) <= Me.Cri_P;
			MusicControl.SEPlay ("BEE_hit");
			You.Damage(null, (InterimStr * D) * isPercentage, C);
			yield return new WaitForSeconds(0.42f);
		}
		yield return new WaitForSeconds(1.3f);
		BattelControl.m_BattelNote.SaveDiary ("女王蜂對敵人施展<color=#314FDFFF>蜂后禁衛軍</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
		BattelControl.Map_B (false);
		Player.Over_T ();
		Over_Trun (0.9f);
	}
	IEnumerator Q_Solemn(){
		int Your_Hp = You.HP;
		Me.Anim.Play("Skill2",0,0);
		BattelControl.Map_B (true);
		// A nearer enemy (a higher Monster_Turn) raises both the multiplier and the crit chance; the
		// base crit threshold is Cri_P + D + 30.
		float D = 2.5f + (BattelControl.Monster_Turn / 250);
		// For example, Monster_Turn 250 makes D 3.5; with Cri_P 20, rolls from 0 to 53 pass, a 54%
		// chance.
		bool C =  Random.Range (0, 100) - 30 <= Me.Cri_P + D;
		Skill_Solemn.gameObject.SetActive (false);
		Skill_Solemn.gameObject.SetActive (true);
		MusicControl.SEPlay ("BeeQueen/BQ_Solemn");
		yield return new WaitForSeconds(2.3f);
		MusicControl.SEPlay ("BeeQueen/BQ_HA");
		yield return new WaitForSeconds(0.2f);
		// A crit silences only non-MVP monsters. An MVP always takes the else branch, with crit
		// passed as false.
		if (C && !You.isMVP) {
			You.Damage("沉默", (InterimStr * D) * isPercentage, true);
			You.Silence = 2;
			You.BuffRe ();
			BattelControl.m_BattelNote.SaveDiary  ("女王蜂對敵人施展<color=#314FDFFF>莊嚴懲擊</color>，造成<color=#FF0000FF>沉默</color>2回合與<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
		} else {
			You.Damage(null, (InterimStr * D) * isPercentage, false);
			BattelControl.m_BattelNote.SaveDiary  ("女王蜂對敵人施展<color=#314FDFFF>莊嚴懲擊</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
		}
		MusicControl.SEPlay ("BeeQueen/BQ_Solemn2");
		yield return new WaitForSeconds(1.8f);
		BattelControl.Map_B (false);
		Player.Over_T ();
		Over_Trun (0.9f);
		// Hidden after the turn ends, so the next cast starts from an inactive effect.
		Skill_Solemn.gameObject.SetActive (false);
	}
	IEnumerator Q_Honey(){
		Me.Anim.Play("Cure",0,0);
		BattelControl.Map_B (true);
		// Cleared first, so the bonus effect shows only when this cast's roll grants it.
		SkillHappy.gameObject.SetActive (false);
		Skill_Cure.gameObject.SetActive (false);
		Skill_Cure.gameObject.SetActive (true);
		MusicControl.SEPlay ("BeeQueen/BQ_C");
		yield return new WaitForSeconds(0.8f);
		// Eight calls in all, seven in the loop and one after it, which matches the diary's Cure
		// of Poison_Damege times 8.
		for (int x = 0; x < 7; x++) {
			MusicControl.SEPlay ("BeeQueen/BQ_C2");
			Player.Damage (null, -Player.Poison_Damege, false);
			yield return new WaitForSeconds(0.7f);
		}
		Player.Damage (null, -Player.Poison_Damege, false);
		// The roll is 0 to 3, so there is a one-in-four chance of the bonus effect and of
		// multiplier 1.8 instead of 0.9.
		int isBuff = Random.Range (0, 4);
		if (isBuff == 0) {
			SkillHappy.gameObject.SetActive (true);
		}
		int Cure = Mathf.CeilToInt (Player.Poison_Damege * 8f);
		yield return new WaitForSeconds(1.3f);
		BattelControl.m_BattelNote.SaveDiary("女王蜂施展<color=#314FDFFF>蜂王蜜</color>，恢復<color=#FF0000FF>" + Cure + "</color>生命!");
		BattelControl.Map_B (false);
		Player.Over_T ();
		if (isBuff == 0) {
			Over_Trun (1.8f);
		} else {
			Over_Trun (0.9f);
		}
	}
	/// <summary>
	/// Class id 4 for speed; x scales the next turn speed.
	/// </summary>
	public void Over_Trun(float x){
		BattelControl.Speed_Effectiveness.text = Mathf.RoundToInt(x * 100).ToString () + "%";
		// Rounded up; for example, a base of 100 gives 180 at x 1.8 and 90 at 0.9.
		Me.Speed = Mathf.CeilToInt (Me.Value_Computer.isPlayerSpeed(4,Me.Agi) * x);
		// Clears the turn progress, the full-bar flag, the lock marker, and any stun along with
		// its indicator.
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
