/*
 * Runs the magician's four battle actions. isReset caches the references and a base attack
 * weighted toward Atk and Luk. N_Atk rolls one damage value and stores the skill multiplier, then
 * the chosen coroutine deals its hits, writes a diary line and ends the turn through Player.Over_T
 * and Over_Trun. Silence, freeze and the monster's speed bar are changed directly on the monster
 * and battle objects, with BuffRe called after each change.
 */
using UnityEngine;
using System.Collections;

public class isMagician : MonoBehaviour {
	private isPlayer_All Player;
	private Player Me;
	private Monster You;
	private GameControl GameControl;
	private _07_BattelControl BattelControl;
	private _04_MusicControl MusicControl;
	public GameObject m_Fire;
	public GameObject m_Thunder;
	public GameObject m_Wind;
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
		// For example, Atk 10, Luk 5 and Agi 8 give 22 + 9 + 8 = 39.
		Job_Attack = Mathf.CeilToInt(Me.Atk * 2.2f + Me.Luk * 1.8f + Me.Agi * 1.0f);
	}

	public void N_Atk(int x,float Percentage){
		// One roll per action, between 90% and 120% of Job_Attack; multi-hit skills reuse it.
		InterimStr = Job_Attack * Random.Range(0.900f, 1.200f);
		isPercentage = Percentage;
		// Values outside 0 to 3 start no coroutine, so Over_Trun is never reached.
		switch(x){
		case(0):
			print("魔法師 - 普通攻擊!!");
			Me.Anim.Play("Atk",0,0);
			StartCoroutine(M_Atk());
			break;
		case(1):
			Me.Anim.Play("Skill",0,0);
			StartCoroutine(Fire_Atk());
			break;
		case(2):
			print("魔法師 - 雷擊術!!");
			Me.Anim.Play("Skill",0,0);
			StartCoroutine(Thunder_Atk());
			break;
		case(3):
			print("魔法師 - 冰暴術!!");
			Me.Anim.Play("Skill",0,0);
			StartCoroutine(Wind_Atk());
			break;
		}
	}
	IEnumerator M_Atk(){
		int Your_Hp = You.HP;
		// Integer rolls run from 0 to 99, so the crit chance is Cri_P + 1 percent.
		bool Cri = Random.Range (0, 100) <= Me.Cri_P;
		int Ordinary_Passive = 0;
		int Ordinary_Launch = Random.Range(1, 101);
		// The passive chance in percent is the talent level times 7, or 75 at level 10. Level 0
		// never fires, because the launch roll starts at 1.
		if (PlayerPrefs.GetInt ("Talent2_Lv") == 10) {
			Ordinary_Passive = 75;
		} else {
			Ordinary_Passive = PlayerPrefs.GetInt ("Talent2_Lv") * 7;
		}
		yield return new WaitForSeconds(0.83f);
		MusicControl.SEPlay ("Magician/M_Natk");
		// The silence passive skips MVP monsters. A silencing hit ends with multiplier 1, a plain
		// hit with 1.3.
		if (Ordinary_Launch <= Ordinary_Passive && !You.isMVP) {
			You.Silence = 1;
			You.Damage("沉默", isPercentage * InterimStr, Cri);
			You.BuffRe ();
			BattelControl.m_BattelNote.SaveDiary ("亞莉亞對敵人施展<color=#314FDFFF>普通攻擊</color>，造成<color=#FF0000FF>沉默</color>1回合與<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
			yield return new WaitForSeconds(1.5f);
			Player.Over_T ();
			Over_Trun (1f);
		} else {
			You.Damage(null, isPercentage * InterimStr, Cri);
			BattelControl.m_BattelNote.SaveDiary ("亞莉亞對敵人施展<color=#314FDFFF>普通攻擊</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
			yield return new WaitForSeconds(1.5f);
			Player.Over_T ();
			Over_Trun (1.3f);
		}
	}
	IEnumerator Fire_Atk(){
		int Your_Hp = You.HP;
		// Each of the three hits deals 2.4 times the rolled damage plus flat Atk, all scaled by
		// the multiplier.
		float NewAtk =  (InterimStr * 2.4f + Me.Atk) * isPercentage;
		BattelControl.Map_B (true);
		m_Fire.gameObject.SetActive (false);
		yield return new WaitForSeconds(0.8f);
		m_Fire.gameObject.SetActive (true);
		// Crit is rolled per hit, and the diary total is the HP drop since the snapshot, covering
		// all three hits.
		for(int x=0;x<3;x++){
			MusicControl.SEPlay ("Magician/MM");
			bool C = Random.Range (0, 100) <= Me.Cri_P;
			yield return new WaitForSeconds(0.25f);
			You.Damage(null, NewAtk, C);
			GameControl.CameraShake.Play ("CameraShake",0,0);
		}
		yield return new WaitForSeconds(1.5f);
		BattelControl.m_BattelNote.SaveDiary ("亞莉亞對敵人施展<color=#314FDFFF>火球術</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
		BattelControl.Map_B (false);
		Player.Over_T ();
		Over_Trun (0.7f);
	}
	IEnumerator Thunder_Atk(){
		int Your_Hp = You.HP;
		// Weaker per hit than fire, but there are seven hits: six in the loop and one after it.
		float NewAtk =  (InterimStr * 0.6f + Me.Luk) * isPercentage;
		BattelControl.Map_B (true);
		m_Thunder.gameObject.SetActive (false);
		yield return new WaitForSeconds(1f);
		m_Thunder.gameObject.SetActive (true);
		MusicControl.SEPlay ("Magician/M_Thunder");
		for(int x=0;x<6;x++){
			bool C = Random.Range (0, 100) <= Me.Cri_P;
			yield return new WaitForSeconds(0.15f);
			You.Damage(null, NewAtk, C);
			GameControl.CameraShake.Play ("CameraShake",0,0);
		}
		yield return new WaitForSeconds(0.15f);
		// Only non-MVP monsters are silenced, for 2 or 3 turns, because Random.Range excludes its
		// upper bound.
		if (!You.isMVP) {
			You.Damage("沉默", NewAtk, (Random.Range (0, 100) <= Me.Cri_P));
			int C = Random.Range (2, 4);
			You.Silence = C;
			You.BuffRe ();
			BattelControl.m_BattelNote.SaveDiary ("亞莉亞對敵人施展<color=#314FDFFF>雷擊術</color>，造成<color=#FF0000FF>沉默</color>" + C + "回合與<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
		} else {
			You.Damage(null, NewAtk, (Random.Range (0, 100) <= Me.Cri_P));
			BattelControl.m_BattelNote.SaveDiary ("亞莉亞對敵人施展<color=#314FDFFF>雷擊術</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
		}
		yield return new WaitForSeconds(1.5f);
		BattelControl.Map_B (false);
		Player.Over_T ();
		Over_Trun (0.9f);
	}

	IEnumerator Wind_Atk(){
		int Your_Hp = You.HP;
		// There are four hits in all: three from the loop (x = 1 to 3) and a last one tagged with
		// the slow.
		float NewAtk =  (InterimStr + Me.Agi) * isPercentage;
		BattelControl.Map_B (true);
		m_Wind.gameObject.SetActive (false);
		m_Wind.gameObject.SetActive (true);
		MusicControl.SEPlay ("Magician/02wind02");
		// Freeze and Afterimage are set before the wait, ahead of the bar update and the BuffRe
		// call.
		You.Freeze = true;
		You.Afterimage = 0;
		yield return new WaitForSeconds(1.2f);
		// Halves the monster's turn progress; the marker position below is derived from the halved
		// value.
		GameControl.BT.Monster_Turn = GameControl.BT.Monster_Turn * 0.5f;
		// Maps progress 0 to 500 onto local x -140 to 140. For example, 400 halved to 200 gives
		// -140 + 0.4 * 280 = -28, and the marker tweens there over 0.8 s.
		float M_x = -140 + (GameControl.BT.Monster_Turn / 500) * 280;
		LeanTween.moveLocalX (GameControl.BT.SpeedBar_Monster, M_x, 0.80f);
		You.BuffRe ();		
		for (int x = 1; x < 4; x++) {
			MusicControl.SEPlay ("Magician/IceBreak");
			You.Damage (null, NewAtk, (Random.Range (0, 100) <= Me.Cri_P));
			yield return new WaitForSeconds (0.2f);
		}
		MusicControl.SEPlay ("Magician/IceBreak");
		You.Damage ("緩速", NewAtk, (Random.Range (0, 100) <= Me.Cri_P));
		yield return new WaitForSeconds(1.5f);
		BattelControl.m_BattelNote.SaveDiary ("亞莉亞對敵人施展<color=#314FDFFF>冰暴術</color>，造成<color=#FF0000FF>緩速</color>與<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
		BattelControl.Map_B (false);
		Player.Over_T ();
		Over_Trun (0.85f);
	}

	public void Over_Trun(float x){
		BattelControl.Speed_Effectiveness.text = Mathf.RoundToInt(x * 100).ToString () + "%";
		// Same end-of-turn reset as the other classes, using class id 1 for the base speed; for
		// example, 0.7 after fire shows "70%".
		Me.Speed = Mathf.CeilToInt (Me.Value_Computer.isPlayerSpeed(1,Me.Agi) * x);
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
