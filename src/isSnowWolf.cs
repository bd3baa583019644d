/*
 * Plays one monster's turn in battle: Atk rolls the attack power, picks an action from a fixed
 * nine-step cycle and starts a coroutine that shows effects, deals timed hits and logs the damage.
 * The coroutines finish with Me.Over_T and Over_Trun, which set the next speed and hand the turn
 * back. isReset must run before Atk, because it caches the Monster, battle and audio controllers.
 * The howl sets the player's Freeze flag, and the claw reads that flag to pick its multiplier.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class isSnowWolf : MonoBehaviour {

    Monster Me;
    _07_BattelControl BattelControl;
    isPlayer_All You;
    _04_MusicControl MusicControl;

    public GameObject Eyes;         //狼之眼睛
    public GameObject Clow;         //爪
    public GameObject IceHowling;   //冰冷吼叫
    public GameObject IceHowling2;   //準備吼叫

    float InterimStr;         //目前的攻擊力

    //------------------------------------- 技能表

    int SkillOrder;
    /// <summary>
    /// The codes are 0 normal attack, 1 gaze, 2 howl and 3 claw; SkillOrder walks this list and
    /// wraps after the ninth entry.
    /// </summary>
    int[] SkillTable = new int[] { 0, 1, 0, 2, 3, 0, 2, 3, 1 };

    //------------------------------------- 固定設定

    public void isReset() {
        Me = gameObject.GetComponent<Monster>();
        BattelControl = Me.BattelControl;
        MusicControl = Me.GameControl.MusicControl;
    }

    //------------------------------------- 攻擊模式

    public void Atk() {
        You = BattelControl.m_Player;

        // Fight grants one boosted attack at 1.5 to 3.1 times Str, after which the flag is
        // cleared; otherwise the multiplier is 0.9 to 1.2. Str 40 boosted gives 60 to 124.
        if (Me.Fight) {
            InterimStr = Me.Str * Random.Range(1.5f, 3.1f);
            Me.Fight = false;
        }
        else {
            InterimStr = Me.Str * Random.Range(0.9f, 1.2f);
        }

        // While silenced, the wolf uses only its normal attack, but SkillOrder still advances, so
        // the skipped skill is lost from this cycle.
        if (Me.Silence < 1) {

            switch (SkillTable[SkillOrder]) {
                case 0:
                    StartCoroutine(Normal_Atk());
                    break;

                case 1:
                    StartCoroutine(Skill_Eyes());
                    break;

                case 2:
                    StartCoroutine(Skill_Howling());
                    break;

                case 3:
                    StartCoroutine(Skill_IceClow());
                    break;
            }
        }
        else {
            StartCoroutine(Normal_Atk());
        }

        SkillOrder++;
        // After the wrap, the next-attack indicator is enabled only when the upcoming entry is a
        // skill. For example, SkillOrder 8 becomes 9 and wraps to 0, whose entry is 0, so the
        // indicator is disabled.
        if (SkillOrder >= SkillTable.Length) { SkillOrder = 0; }

        //BOSS預告替換
        BattelControl.m_NextAttack.interactable = SkillTable[SkillOrder] != 0;
    }

    //------------------------------------- 一般攻擊

    IEnumerator Normal_Atk() {

        Me.Anim.Play("Atk", 0, 0);

        // Random.Range(0, 100) returns 0 to 99, so a Cri_P of 10 crits on 11 of 100 rolls.
        bool C = Random.Range(0, 100) <= Me.Cri_P;
        // HP is taken before the hit so that the log can report the difference as damage dealt.
        int Your_Hp = You.HP;

        yield return new WaitForSeconds(0.5f);

        You.Damage(null, InterimStr, C);

        MusicControl.SEPlay("wolf_attack");

        yield return new WaitForSeconds(0.8f);

        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展" + "<color=#A43BF2FF>" + "普通攻擊" + "</color>" +
                                                "，造成" + "<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>" + "傷害!");

        Me.Over_T();
        Over_Trun(1f);
    }

    //------------------------------------- 狼之凝視

    IEnumerator Skill_Eyes() {

        Eyes.gameObject.SetActive(false);
        BattelControl.Map_B(true);

        yield return new WaitForSeconds(0.5f);

        Eyes.gameObject.SetActive(true);
        BattelControl.GameControl.CameraShake.Play("CameraShake", 0, 0);
        MusicControl.SEPlay("wolf_Eyes");
        You.Damage("沉默", InterimStr, false);

        // If the hit leaves HP at zero or below, the coroutine stops here without Map_B(false),
        // Over_T or Over_Trun.
        if (You.HP > 0) {

            int NextPlayer = 99;

            // Number_Player 1 and 2 pass the same number to ForceChange_Pos, and 3 passes 0. Any
            // other value up to 3 leaves 99 and logs nothing. Above 3, the boss branch only
            // applies silence.
            if (BattelControl.m_Player.isFight_Hero.Number_Player <= 3) {
                switch (BattelControl.m_Player.isFight_Hero.Number_Player) {
                    case 1:
                        NextPlayer = 1;
                        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展" + "<color=#A43BF2FF>" + "狼族氣場" + "</color>" +
                               "，造成" + "<color=#FF0000FF>" + "沉默" + "</color>" + "1回合且亞莉亞被嚇跑了!");
                        break;


                    case 2:
                        NextPlayer = 2;
                        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展" + "<color=#A43BF2FF>" + "狼族氣場" + "</color>" +
                                "，造成" + "<color=#FF0000FF>" + "沉默" + "</color>" + "1回合且萊諾被嚇跑了!");
                        break;

                    case 3:
                        NextPlayer = 0;
                        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展" + "<color=#A43BF2FF>" + "狼族氣場" + "</color>" +
                                "，造成" + "<color=#FF0000FF>" + "沉默" + "</color>" + "1回合且夏佐被嚇跑了!");
                        break;



                }

                BattelControl.m_Player.ForceChange_Pos(NextPlayer);
                BattelControl.SpeedBar_Player.GetComponent<Image>().sprite = Resources.Load<Sprite>("Image/Speed/Player" + BattelControl.m_Player.isFight_Hero.Number_Player + "_Speed");
                BattelControl.PlayerName.text = BattelControl.m_Player.isFight_Hero.Name_Player;
                You.Silence = 1;
                You.BuffRe();


                yield return new WaitForSeconds(3f);

            }
            else {//BOSS戰

                BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展" + "<color=#A43BF2FF>" + "狼族氣場" + "</color>" +
                                                "，造成" + "<color=#FF0000FF>" + "沉默" + "</color>" + "1回合，但嚇不跑BOSS角色!");
                You.Silence = 1;
                You.BuffRe();


                yield return new WaitForSeconds(1.5f);
            }




            BattelControl.Map_B(false);
            Me.Over_T();
            Over_Trun(0.9f);
        }
    }

    //------------------------------------- 冰霜嚎叫

    IEnumerator Skill_Howling() {
        int Your_Hp = You.HP;

        Me.Anim.Play("Howling", 0, 0);
        BattelControl.Map_B(true);

        // Each roll is lowered by 33 before the test, so with a Cri_P of 10 any roll from 0 to 43
        // crits, which is 44 of 100.
        bool C0 = Random.Range(0, 100) - 33 <= Me.Cri_P;                //我們認為，特定攻擊的爆擊會減33
        bool C1 = Random.Range(0, 100) - 33 <= Me.Cri_P;                //第一
        bool C2 = Random.Range(0, 100) - 33 <= Me.Cri_P;                //第二

        IceHowling.gameObject.SetActive(false);
        IceHowling2.gameObject.SetActive(false);
        IceHowling2.gameObject.SetActive(true);
        MusicControl.SEPlay("SnowWolf/SW_SS");

        yield return new WaitForSeconds(0.5f);

        MusicControl.SEPlay("SnowWolf/SW_S");
        IceHowling.gameObject.SetActive(true);

        yield return new WaitForSeconds(0.4f);

        // The first hit carries a status label and sets Freeze, which Skill_IceClow checks. The
        // two follow-up hits deal 0.7 of the power each, so without crits the total is 2.4 times
        // InterimStr.
        You.Damage("緩速", InterimStr, C0);
        You.Freeze = true;
        You.BuffRe();

        yield return new WaitForSeconds(0.4f);

        You.Damage(null, InterimStr * 0.7f, C1);

        yield return new WaitForSeconds(0.4f);

        You.Damage(null, InterimStr * 0.7f, C2);


        yield return new WaitForSeconds(1f);
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展" + "<color=#A43BF2FF>" + "吹雪" + "</color>" +
                                               "，造成" + "<color=#FF0000FF>" + "緩速" + "</color>" + "與" + "<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>" + "傷害!");

        BattelControl.Map_B(false);
        Me.Over_T();
        Over_Trun(0.8f);

    }

    //------------------------------------- 冰狼之爪

    IEnumerator Skill_IceClow() {

        Me.Anim.Play("Atk", 0, 0);
        BattelControl.Map_B(true);

        int Your_Hp = You.HP;


        float NewAtk;


        // Freeze is read here but not cleared. With an InterimStr of 100, each hit deals 160 while
        // the player is frozen and 80 otherwise.
        if (You.Freeze) {
            NewAtk = InterimStr * 1.6f;
        }
        else {
            NewAtk = InterimStr * 0.8f;
        }

        bool C1 = Random.Range(0, 100) <= Me.Cri_P;
        bool C2 = Random.Range(0, 100) <= Me.Cri_P;





        Clow.gameObject.SetActive(false);

        yield return new WaitForSeconds(0.5f);

        Clow.gameObject.SetActive(true);
        MusicControl.SEPlay("wolf_attack");
        MusicControl.SEPlay("SnowWolf/SW_H");
        You.Damage(null, NewAtk, C1);


        yield return new WaitForSeconds(0.5f);

        You.Damage(null, NewAtk, C2);

        yield return new WaitForSeconds(1f);
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展" + "<color=#A43BF2FF>" + "冰晶爪" + "</color>" +
                                               "，造成" + "<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>" + "傷害!");

        BattelControl.Map_B(false);

        Me.Over_T();
        Over_Trun(1f);



    }

    //------------------------------------- 換手環節

    public void Over_Trun(float x) {
        // A lower x gives a smaller next speed: Agi 45 with x 0.9 gives 40.5, which rounds up to
        // 41. The howl uses 0.8 and the gaze uses 0.9.
        Me.Speed = Mathf.CeilToInt(Me.Agi * x);
        // Clears the monster's turn gauge and the goal flag, and drops any stun together with its
        // icon.
        BattelControl.Monster_Turn = 0;
        BattelControl.Full_Goal = false;
        if (BattelControl.isMonster_Stun) {
            BattelControl.isMonster_Stun = false;
            BattelControl.M_Stun.gameObject.SetActive(BattelControl.isMonster_Stun);
        }
    }





}
