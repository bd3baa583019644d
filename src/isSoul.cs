/*
 * Runs a monster whose only action is a three-hit strike scaled to the player's current HP.
 * isReset must run before Atk to cache the Monster, battle and audio controllers. The coroutine
 * logs the total damage and hands the turn back through Over_T and Over_Trun.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class isSoul : MonoBehaviour {

    Monster Me;
    _07_BattelControl BattelControl;
    isPlayer_All You;
    _04_MusicControl MusicControl;

    float InterimStr;         //目前的攻擊力

    public GameObject Soul_Atk;     // 亡魂攻擊



    //------------------------------------- 固定設定

    public void isReset() {
        Me = gameObject.GetComponent<Monster>();
        BattelControl = Me.BattelControl;
        MusicControl = Me.GameControl.MusicControl;
    }

    //------------------------------------- 攻擊模式

    public void Atk() {
        You = BattelControl.m_Player;

        // Power is the larger of 2% of the player's HP and Str. HP 3000 gives 60, which beats a
        // Str of 40, while HP 1000 gives 20, so Str 40 is used. Power is fixed before the hits, so
        // it does not shrink as HP falls.
        InterimStr = Mathf.Max(You.HP * 0.02f, Me.Str);

        StartCoroutine(Normal_Atk());
    }

    //------------------------------------- 一般攻擊

    IEnumerator Normal_Atk() {

        Soul_Atk.gameObject.SetActive(false);
        Soul_Atk.gameObject.SetActive(true);
        MusicControl.SEPlay("Soul/Soulstrike_3");                                   //音效

        int Your_Hp = You.HP;

        yield return new WaitForSeconds(0.51f);

        // Each of the three hits rolls its own crit.
        for (int x = 0; x < 3; x++) {
            You.Damage(null, InterimStr, Random.Range(0, 100) <= Me.Cri_P);
            yield return new WaitForSeconds(0.12f);
        }

        yield return new WaitForSeconds(1.5f);

        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展" + "<color=#A43BF2FF>" + "普通攻擊" + "</color>" +
                                                "，造成" + "<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>" + "傷害!");

        Me.Over_T();
        Over_Trun(1f);
    }




    //------------------------------------- 換手環節

    public void Over_Trun(float x) {
        Me.Speed = Mathf.CeilToInt(Me.Agi * x);
        BattelControl.Monster_Turn = 0;
        BattelControl.Full_Goal = false;
        if (BattelControl.isMonster_Stun) {
            BattelControl.isMonster_Stun = false;
            BattelControl.M_Stun.gameObject.SetActive(BattelControl.isMonster_Stun);
        }
    }





}
