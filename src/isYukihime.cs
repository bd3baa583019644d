/*
 * Plays a monster turn by picking one of four actions at random. Each action is a coroutine of
 * timed effects and hits that ends through Me.Over_T and Over_Trun. isReset must run first to
 * cache the Monster, battle and audio controllers. The storm sets the player's Freeze and halves
 * their turn gauge, the cone can set LowDef, and the charm strips the player's Fight and
 * Afterimage while stacking Afterimage on the monster.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class isYukihime : MonoBehaviour {

    Monster Me;
    _07_BattelControl BattelControl;
    isPlayer_All You;
    _04_MusicControl MusicControl;

    public GameObject Go;           //整體效果對象(地臉出現)

    public GameObject SnowBeast1;   //小雪獸(出來/
    public GameObject SnowBeast2;   //小雪獸2 (出來/

    public GameObject Wind;         //暴風術
    public GameObject IceCone;      //冰錐術

    public GameObject Heart;        //雪女魅惑


    float InterimStr;         //目前的攻擊力

    //------------------------------------- 固定設定

    public void isReset() {
        Me = gameObject.GetComponent<Monster>();
        BattelControl = Me.BattelControl;
        MusicControl = Me.GameControl.MusicControl;
    }

    //------------------------------------- 攻擊模式

    public void N_Atk() {
        You = BattelControl.m_Player;

        // Fight grants one boosted turn at 1.5 to 3.1 times Str, after which the flag is cleared;
        // otherwise the multiplier is 0.9 to 1.2.
        if (Me.Fight) {
            InterimStr = Me.Str * Random.Range(1.5f, 3.1f);
            Me.Fight = false;
        }
        else {
            InterimStr = Me.Str * Random.Range(0.9f, 1.2f);
        }

        // The int Random.Range excludes its upper bound, so (1, 5) returns 1 to 4, one value per
        // action below.
        switch (Random.Range(1, 5)) {

            case 1:
                print("雪姬 - 小雪獸去吧!!");
                Me.Anim.Play("Atk", 0, 0);
                StartCoroutine(M_ArmyS());
                break;

            case 2:
                print("雪姬 - 冰暴術!!");
                Me.Anim.Play("Skill", 0, 0);
                StartCoroutine(Wind_Atk());
                break;

            case 3:
                print("雪姬 - 冰錐術!!");
                Me.Anim.Play("Skill2", 0, 0);
                StartCoroutine(IceCone_Atk());
                break;

            case 4:
                print("雪姬 - 雪女魅惑!!");
                Me.Anim.Play("Skill3", 0, 0);
                StartCoroutine(Heart_Atk());
                break;




        }






    }


    //------------------------------------- 小雪獸

    IEnumerator M_ArmyS() {
        BattelControl.Map_B(true);
        // Each effect is switched off first so that the later SetActive(true) enables it again
        // even if it was left on.
        Go.gameObject.SetActive(false);
        SnowBeast1.gameObject.SetActive(false);
        SnowBeast2.gameObject.SetActive(false);

        yield return new WaitForSeconds(0.1f);

        SnowBeast1.gameObject.SetActive(true);

        yield return new WaitForSeconds(0.3f);
        MusicControl.SEPlay("Yukihime/YH_HA");

        Go.gameObject.SetActive(true);

        MusicControl.SEPlay("Yukihime/MM");

        yield return new WaitForSeconds(0.3f);

        SnowBeast2.gameObject.SetActive(true);

        yield return new WaitForSeconds(1.3f);

        // Deals five hits at 1.2 times power, each with its own crit roll, 0.3 s apart; this
        // action writes no diary line.
        for (int x = 0; x < 5; x++) {
            bool C = Random.Range(0, 100) <= Me.Cri_P;

            You.Damage(null, InterimStr * 1.2f, C);
            MusicControl.SEPlay("Yukihime/MMHIT");

            yield return new WaitForSeconds(0.3f);
        }


        yield return new WaitForSeconds(2f);

        BattelControl.Map_B(false);
        Me.Over_T();
        Over_Trun(1f);

    }

    //------------------------------------- 雪風暴

     IEnumerator Wind_Atk() {
        BattelControl.Map_B(true);

        Go.gameObject.SetActive(false);
        Wind.gameObject.SetActive(false);
        Wind.gameObject.SetActive(true);
        MusicControl.SEPlay("Magician/02wind02");

        yield return new WaitForSeconds(1f);

        You.Freeze = true;
        You.Afterimage = 0;


        yield return new WaitForSeconds(0.2f);

        // Halves the player's turn gauge and slides the speed-bar marker to match, mapping 0 to
        // 500 onto -140 to 140. For example, 300 halves to 150, which gives -140 + 0.3 × 280 =
        // -56.
        BattelControl.Player_Turn = BattelControl.Player_Turn * 0.5f;
        float M_x = -140 + (BattelControl.Player_Turn / 500) * 280f;
        LeanTween.moveLocalX(BattelControl.SpeedBar_Player, M_x, 0.8f);

        MusicControl.SEPlay("Magician/IceBreak");
        You.Damage("緩速", InterimStr * 0.3f, false);

        // The follow-up factors are 1.5, 2 and 2.5, each times 0.3, so the four hits deal 0.3,
        // 0.45, 0.6 and 0.75 of power, 2.1 in total, with no crits.
        for (int x = 1; x < 4; x++) {
            float Variety = x * 0.5f + 1;
            yield return new WaitForSeconds(0.2f);
            MusicControl.SEPlay("Magician/IceBreak");
            You.Damage(null, InterimStr * Variety * 0.3f, false);
        }

        You.BuffRe();

        yield return new WaitForSeconds(2f);

        BattelControl.Map_B(false);


        Me.Over_T(); Over_Trun(0.8f);



    }


    //------------------------------------- 冰錐術

    IEnumerator IceCone_Atk() {

        BattelControl.Map_B(true);
        IceCone.gameObject.SetActive(false);

        // The fourth roll adds 50 to Cri_P: with a Cri_P of 10, rolls 0 to 60 pass, which is 61 of
        // 100.
        bool C1 = Random.Range(0, 100) <= Me.Cri_P;
        bool C2 = Random.Range(0, 100) <= Me.Cri_P;
        bool C3 = Random.Range(0, 100) <= Me.Cri_P;
        //追加
        bool C4 = Random.Range(0, 100) <= Me.Cri_P + 50;


        yield return new WaitForSeconds(0.4f);

        IceCone.gameObject.SetActive(true);

        yield return new WaitForSeconds(0.05f);

        MusicControl.SEPlay("Magician/FFF");
        You.Damage(null, InterimStr, C1);

        yield return new WaitForSeconds(0.16f);

        MusicControl.SEPlay("Magician/FFF");
        You.Damage(null, InterimStr, C2);

        yield return new WaitForSeconds(0.33f);

        MusicControl.SEPlay("Magician/FFF");        
       You.Damage(null, InterimStr, C3);

        yield return new WaitForSeconds(0.9f);

        MusicControl.SEPlay("Magician/FFF");

        // A passing C4 both crits the triple-power final hit and sets LowDef; a failing C4 gives a
        // plain triple-power hit.
        if (C4) {
            You.Damage("破防", InterimStr * 3, C4);
            You.LowDef = true;
            You.BuffRe();
        }
        else {
            You.Damage(null, InterimStr * 3, C4);
        }



        yield return new WaitForSeconds(1.7f);

        BattelControl.Map_B(false);
        Me.Over_T();
        Over_Trun(0.8f);





    }

    //------------------------------------- 雪女魅惑

    IEnumerator Heart_Atk() {

        BattelControl.Map_B(true);

        Heart.gameObject.SetActive(false);
        bool C = Random.Range(0, 100) <= Me.Cri_P;

        yield return new WaitForSeconds(0.4f);

        Heart.gameObject.SetActive(true);
        MusicControl.SEPlay("Yukihime/123");

        yield return new WaitForSeconds(0.83f);

        You.Damage("清除", InterimStr * 2, C);
        // Deals double power with a status label and removes the monster's own Freeze.
        Me.Freeze = false;

        //清空任何附加狀態
        if (Me.Afterimage > 0) {
            Me.Afterimage += 1;
        }
        else {
            Me.Afterimage = 1;
        }

        // The monster's Afterimage grows by one, or starts at 1, and gains one more for each of
        // the player's Fight and Afterimage that it strips. For example, starting from 0 against a
        // player holding both, it ends at 3.
        if (You.Fight) {
            Me.Afterimage += 1;
            You.Fight = false;
        }

        if (You.Afterimage > 0) {
            Me.Afterimage += 1;
            You.Afterimage = 0;
        }

        Me.BuffRe();
        You.BuffRe();

        MusicControl.SEPlay("Yukihime/Cin");
        MusicControl.SEPlay("Archer/ef_entry");

        yield return new WaitForSeconds(1f);

        BattelControl.Map_B(false);
        Me.Over_T();
        Over_Trun(0.9f);



    }


    //------------------------------------- 換手環節

    public void Over_Trun(float x) {
        // x is 1 for the beasts, 0.8 for the storm and cone, and 0.9 for the charm; Agi 50 at 0.8
        // gives 40.
        Me.Speed = Mathf.CeilToInt(Me.Agi * x);

        BattelControl.Monster_Turn = 0;
        BattelControl.Full_Goal = false;

        if (BattelControl.isMonster_Stun) {
            BattelControl.isMonster_Stun = false;
            BattelControl.M_Stun.gameObject.SetActive(BattelControl.isMonster_Stun);
        }
    }





}
