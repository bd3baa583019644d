/*
 * Runs one turn-based battle between the player's party and a spawned monster, from setup to the
 * return to the map. Battel_Go resets the scene, spawns a monster by difficulty, gives it a random
 * affix and starts Transitions, which clears GameOver and Full_Goal at its end. FixedUpdate then
 * moves both action values toward 500. The first side to reach 500 sets Full_Goal, and isAtk
 * either opens the player's option menu or lets the monster act. The option handlers (skills,
 * items, switching hero, fleeing) set GameOver back to false so the bars can resume. Battel_End
 * and Exit_Battel close the fight, write progress to PlayerPrefs and return to the map screen.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class _07_BattelControl : MonoBehaviour
{
    /// <summary>
    /// Central controller used for music, map, camera, screen transitions and gold refresh
    /// throughout; it must be set before any battle starts.
    /// </summary>
    [HideInInspector]
    public GameControl GameControl;
    [Header("【畫面灰階】")]
    public m_GrayChange GrayChange;
    /// <summary>
    /// Defeat panel. Time_CT shows it after a loss and M_Exit_Battel hides it again.
    /// </summary>
    public GameObject Lose_Declaration;
    [Header("【出題目的腳本】")]
    public _08_Topic Topic;
    [Header("【戰鬥的玩家】")]
    public isPlayer_All m_Player;
    [Header("【戰鬥的怪物】")]
    public isMonsterDistribution MonsterDistribution;
    public GameObject MonsterParent;
    public Monster[] MMMMMMMMMMM = new Monster[20];
    [HideInInspector]
    public Monster m_Monster;
    [HideInInspector]
    public bool GameOver;
    [HideInInspector]
    public bool Full_Goal;
    [HideInInspector]
    public float Player_Turn;//雙方行動值
    [HideInInspector]
    public float Monster_Turn;
    [Header("【雙方行動條】")]
    public GameObject SpeedBar_Player;
    public GameObject SpeedBar_Monster;
    public GameObject SpeedBar_SE_Player;
    public GameObject SpeedBar_SE_Monster;
    public GameObject You_Round;
    public Text Speed_Effectiveness;//速度效益
    [Header("【是否有距離加成】")]
    public bool DistanceAdvantage;
    [HideInInspector]
    public bool isPlayer_Stun;//暈眩
    [HideInInspector]
    public bool isMonster_Stun;
    [Header("【暈眩】")]
    public GameObject P_Stun;
    public GameObject M_Stun;
    [Header("【血條、狀態、名稱】")]
    public GameObject Option_Way;
    public Text P_HPText;
    public Image P_HPBar;
    public Text M_HPText;
    public Image M_HPBar;
    public Text MonsterName;
    public Text PlayerName;
    /// <summary>
    /// Shown when the distance bonus applies and hidden by Battel_Re.
    /// </summary>
    public GameObject Locking;//距離被解析
    public GameObject LVText;
    public Text LVText_text;
    public bool MusicSwitch;
    public GameObject[] P_Buff_Img = new GameObject[8];
    public Text[] P_Buff_Txt = new Text[5];
    public GameObject[] M_Buff_Img = new GameObject[8];
    public Text[] M_Buff_Txt = new Text[5];
    [Header("【戰鬥結束時會隱藏】")]
    public GameObject Hide;
    public GameObject Option_1;
    public GameObject Option_2;
    public GameObject Option_3;
    public GameObject Option_4;
    public GameObject Wait_Text;//輪到怪物回合時的等待字樣
    /// <summary>
    /// Defeat text that reports the number of correct answers.
    /// </summary>
    public Text Lose_Correct;
    [Header("【筆記】")]
    public isBattelNote m_BattelNote;
    [Header("【目前開放到第幾關】")]
    public int Over_Lv;
    [Header("【戰鬥結束時會開啟】")]
    public GameObject Win_Hanabi;
    public GameObject Win_Obj;
    /// <summary>
    /// Side panel. It slides to y 550 when a battle starts and back to 430 when leaving.
    /// </summary>
    public GameObject Information_left;
    [Header("【選擇角色與怪物】")]
    public GameObject isBoss;
    public Button m_NextAttack;
    public GameObject BossWarning;
    [Header("【廣告】")]
    public AdmobBar m_AdmobBar;
    public AdmobGet m_AdmobGet;
    public AdmobInterstitial m_AdmobI;
    void Start()
    {
        // Keeps the bars still until the first battle's Transitions clears the flag.
        GameOver = true;
    }
    public void Battel_Re()
    {
        m_AdmobGet.checkingAD();
        Topic.Scoreboard.ReAnswer();
        LVText_text.text = "" + PlayerPrefs.GetInt("Lv");
        MusicSwitch = false;
        GameOver = true;
        m_NextAttack.interactable = false;
        DistanceAdvantage = false;
        BossWarning.gameObject.SetActive(false);
        Hide.gameObject.SetActive(false);
        Win_Hanabi.gameObject.SetActive(false);//煙火關
        Win_Obj.gameObject.SetActive(false);//獎勵關
        isPlayer_Stun = isMonster_Stun = false;
        // -140 is the left end of the bar, which matches an action value of 0.
        SpeedBar_Player.transform.localPosition = new Vector3(-140, 7.5f, 0);
        SpeedBar_Monster.transform.localPosition = new Vector3(-140, 7.5f, 0);
        SpeedBar_SE_Player.gameObject.SetActive(false);
        SpeedBar_SE_Monster.gameObject.SetActive(false);
        // On the first battle there is no monster yet, so nothing is destroyed.
        if (m_Monster != null)
        {
            Destroy(m_Monster.gameObject);
        }
        Speed_Effectiveness.text = "100%";
        Locking.gameObject.SetActive(false);
        P_Stun.gameObject.SetActive(false);
        M_Stun.gameObject.SetActive(false);
        You_Round.gameObject.SetActive(false);
        Option_1.gameObject.SetActive(false);
        Option_2.gameObject.SetActive(false);
    }
    /// <summary>
    /// Difficult 0 spawns a normal monster picked from the saved Lv, 1 spawns a boss, and 2 spawns
    /// the practice monster.
    /// </summary>
    public void Battel_Go(int Difficult)
    {
        // Battel_Re runs after the log is cleared and before any spawn, because it destroys
        // whatever m_Monster still points to.
        m_BattelNote.NullDiary();
        LeanTween.moveLocalY(Information_left.gameObject, 550, 0.3f);
        Wait_Text.gameObject.SetActive(true);
        LVText.gameObject.SetActive(false);
        Option_Way.gameObject.SetActive(false);
        Battel_Re();
        m_Player.ReLife();
        switch (Difficult)
        {
            case 0://普通
                m_Monster = Instantiate(MonsterDistribution.Normal_Monster[MonsterDistribution.Call_Normal_Monster(PlayerPrefs.GetInt("Lv"))]);
                break;
            case 1://boss
                // Below Lv 30 the boss prefab name is 100 plus Lv, so Lv 12 loads "Boss/112". From
                // Lv 30 on, R is 1 to 3 (the integer upper bound is exclusive), so one of
                // "Boss/131" to "Boss/133" is loaded.
                if (PlayerPrefs.GetInt("Lv") < 30)
                {
                    GameObject Monster = Instantiate(Resources.Load("Boss/" + (100 + PlayerPrefs.GetInt("Lv")))) as GameObject;
                    m_Monster = Monster.GetComponent<Monster>();
                }
                else
                {
                    int R = Random.Range(1, 4);
                    GameObject Monster = Instantiate(Resources.Load("Boss/" + (130 + R))) as GameObject;
                    m_Monster = Monster.GetComponent<Monster>();
                }
                break;
            case 2://練習
                m_Monster = Instantiate(MonsterDistribution.Monster_017);
                break;
        }
        print("召喚怪物" + m_Monster.name);
        m_Monster.transform.SetParent(MonsterParent.transform);
        m_Monster.transform.localPosition = new Vector3(2.5f, 2, 0);//位置調整
        // Both sides start at 0. Re_Value restores the monster's base stats first, so the affix
        // below scales fresh values rather than values left from earlier.
        Player_Turn = Monster_Turn = 0;
        m_Monster.Re_Value();//雙方數值歸零
        // Affix is 0 to 6. It picks the stat change below and also the affix name shown in
        // Transitions.
        int Affix = Random.Range(0, 7);//怪物隨機詞綴
        int Language_Type = PlayerPrefs.GetInt("Player_Language");
        switch (Affix)
        {
            case 0:
                // Values are rounded up. For example, Str 11 becomes ceil(15.4) = 16 and Def 11
                // becomes ceil(7.7) = 8, so a stat of 1 stays 1 even under the 0.5 and 0.7 cuts.
                m_Monster.Str = Mathf.CeilToInt(m_Monster.Str * 1.4f);
                m_Monster.Def = Mathf.CeilToInt(m_Monster.Def * 0.7f);
                break;//攻高防低
            case 1:
                m_Monster.Luk = Mathf.CeilToInt(m_Monster.Luk * 2.5f);
                break;//暴擊
            case 2:
                m_Monster.Agi = Mathf.CeilToInt(m_Monster.Agi * 1.2f);
                break;//速快
            case 3:
                m_Monster.Def = Mathf.CeilToInt(m_Monster.Def * 1.3f);
                m_Monster.Luk = Mathf.CeilToInt(m_Monster.Luk * 0.5f);
                break;//防高運低
            case 4:
                m_Monster.HP = Mathf.CeilToInt(m_Monster.HP * 1.3f);
                break;//肉盾
            case 5:
                m_Monster.Str = Mathf.CeilToInt(m_Monster.Str * 1.2f);
                break;//攻高
            case 6:
                m_Monster.HP = Mathf.CeilToInt(m_Monster.HP * 1.3f);
                m_Monster.Def = Mathf.CeilToInt(m_Monster.Def * 1.3f);
                m_Monster.Agi = Mathf.CeilToInt(m_Monster.Agi * 0.7f);
                break;//肉盾，防禦不減
        }
        // The fight itself begins only when this coroutine ends.
        StartCoroutine(Transitions(Affix, Language_Type));
    }

    /// <summary>
    /// Plays the intro: music, the party walking in, a fade to dark, a boss warning if needed, a
    /// new map, the monster and its name, then a fade back. Only its last lines let the bars move.
    /// </summary>
    IEnumerator Transitions(int A, int Language_Type)
    {
        // Main bosses get a different second argument to MusicPlay than normal monsters.
        if (m_Monster.isMainBoss != 0)
        {
            GameControl.MusicControl.MusicPlay(1, 1.3f);
        }
        else
        {
            GameControl.MusicControl.MusicPlay(1, 0);
        }
        // Pauses any running tweens on the player before the walk-in tween below is started.
        LeanTween.pause(m_Player.gameObject);
        // Every hero in the party replays the walk animation and is revived, not only the one that
        // will fight.
        for (int a = 0; a < m_Player.Player_Hero.Length; a++)
        {
            m_Player.Player_Hero[a].Anim.Play("Walk", 0, 0);
            m_Player.Player_Hero[a].ReLife();
        }
        LeanTween.moveLocalX(m_Player.gameObject, 3, 0.7f);
        LeanTween.moveLocalX(GrayChange.gameObject, 0.75f, 0.7f);
        // The screen goes dark 0.5 s into the 0.7 s slide, and the player is snapped back to -5
        // only after it is dark.
        yield return new WaitForSeconds(0.5f);
        GameControl.Transitions_B(false);//turn dark
        yield return new WaitForSeconds(0.7f);
        LVText.gameObject.SetActive(true);
        // Only main bosses show the warning and get Boss_Debut. Normal monsters wait a plain 1 s
        // instead.
        if (m_Monster.isMainBoss != 0)
        {
            BossWarning.gameObject.SetActive(true);
            yield return new WaitForSeconds(0.2f);
            GameControl.MusicControl.SEPlay("Warning");
        }
        if (m_Monster.isMainBoss != 0)
        {
            yield return new WaitForSeconds(0.7f);
            m_Player.Boss_Debut(m_Monster.isMainBoss);
        }
        else
        {
            yield return new WaitForSeconds(1f);
        }
        m_Player.gameObject.transform.localPosition = new Vector3(-5f, 2, 0);
        GrayChange.gameObject.transform.localPosition = new Vector3(0, 0, -30);
        // Picks one of maps 0 to 3 while the screen is dark.
        GameControl.MapControl.Map_Re(Random.Range(0, 4));//地圖改變
        Hide.gameObject.SetActive(true);
        m_Monster.gameObject.SetActive(true);
        m_Monster.ReLife();
        //怪物名字
        MonsterName.text = "<color=#F29355FF>" + GameControl.Language.Affix_Name[A * 6 + Language_Type] + "</color>" + m_Monster.Name_Monster;
        // An MVP boss starts at the saved BossHP percent of MaxHP, for example 60% of 2000 gives
        // 1200. M_Exit_Battel saves that percent after a loss.
        if (m_Monster.isMVP == true)
        {
            m_Monster.HP = Mathf.CeilToInt(m_Monster.MaxHP * (PlayerPrefs.GetInt("BossHP") * 0.01f));
            M_HPText.text = "" + m_Monster.HP;
            M_HPBar.fillAmount = m_Monster.HP / m_Monster.MaxHP;
        }
        GameControl.Transitions_B(true);//Lightly
        // Fight_Pos picks hero slot 0 to 2. The bar icon and the name are read from isFight_Hero
        // only after this call, so they match the chosen hero.
        m_Player.Fight_Pos(Random.Range(0, 3));
        SpeedBar_Player.GetComponent<Image>().sprite = Resources.Load<Sprite>("Image/Speed/Player" + m_Player.isFight_Hero.Number_Player + "_Speed");//頭框轉換
        PlayerName.text = m_Player.isFight_Hero.Name_Player;//玩家名字
        LeanTween.moveLocalX(m_Player.gameObject, -2.5f, 0.3f);
        yield return new WaitForSeconds(0.35f);
        m_AdmobBar.OpenBanner(true);
        m_Player.isFight_Hero.Anim.Play("Wait", 0, 0);//回復待機
        // Bosses get a longer 1.6 s pause before the bars start.
        if (m_Monster.isMainBoss == 0)
        {
            yield return new WaitForSeconds(0.8f);
        }
        else
        {
            yield return new WaitForSeconds(1.6f);
        }
        GameOver = false;
        Full_Goal = false;
    }
    /// <summary>
    /// Each step adds Speed × 5 per second to each side. Speed 20 gives 100 per second, so 5 s to
    /// reach 500. Afterimage is checked before Freeze, so a side with both gets 1.5× speed.
    /// </summary>
    private void FixedUpdate()
    {
        if (!GameOver && !Full_Goal)
        {
            int P_Speed = m_Player.isFight_Hero.Speed * 5;
            int M_Speed = m_Monster.Speed * 5;
            //玩家行進
            if (m_Player.Afterimage > 0)
            {
                Player_Turn += P_Speed * 1.5f * Time.deltaTime;
            }
            else if (m_Player.Freeze)
            {
                Player_Turn += P_Speed * 0.5f * Time.deltaTime;
            }
            else
            {
                Player_Turn += P_Speed * Time.deltaTime;
            }
            // The value is mapped onto the bar: 0 gives -140, 250 gives 0 and 500 gives 140.
            float Player_PosX = -140 + Player_Turn / 500 * 280;
            SpeedBar_Player.transform.localPosition = new Vector3(Player_PosX, 7.5f, 0);
            //怪物行進
            if (m_Monster.Afterimage > 0)
            {
                Monster_Turn += M_Speed * 1.5f * Time.deltaTime;
            }
            else if (m_Monster.Freeze)
            {
                Monster_Turn += M_Speed * 0.5f * Time.deltaTime;
            }
            else
            {
                Monster_Turn += M_Speed * Time.deltaTime;
            }
            float Monster_PosX = -140 + Monster_Turn / 500 * 280;
            SpeedBar_Monster.transform.localPosition = new Vector3(Monster_PosX, 7.5f, 0);
            //當任一人抵達終點
            if (Player_Turn >= 500)
            {
                Full_Goal = true;
                SpeedBar_Player.transform.localPosition = new Vector3(140, 7.5f, 0);
                if (isPlayer_Stun)
                {
                    GameControl.MusicControl.SEPlay("_stun");
                    StartCoroutine(isAtk(true, 1.5f));
                }
                else
                {
                    GameControl.MusicControl.SEPlay("GOAL");
                    // Turning the effect object off and on again makes it replay on every turn.
                    SpeedBar_SE_Player.gameObject.SetActive(false);
                    SpeedBar_SE_Player.gameObject.SetActive(true);
                    StartCoroutine(isAtk(true, 0.7f));//玩家回合
                    Wait_Text.gameObject.SetActive(false);
                }
                // Afterimage counts down once per own turn, while Freeze lasts only until the
                // side's next turn. BuffRe refreshes the status display.
                m_Player.Afterimage--;
                m_Player.Freeze = false;
                m_Player.BuffRe();
            }
            else if (Monster_Turn >= 500)
            {
                Full_Goal = true;
                SpeedBar_Monster.transform.localPosition = new Vector3(140, 7.5f, 0);
                if (isMonster_Stun)
                {
                    GameControl.MusicControl.SEPlay("_stun");
                    StartCoroutine(isAtk(false, 1.5f));
                }
                else
                {
                    GameControl.MusicControl.SEPlay("GOAL");
                    SpeedBar_SE_Monster.gameObject.SetActive(false);
                    SpeedBar_SE_Monster.gameObject.SetActive(true);
                    StartCoroutine(isAtk(false, 0.7f));
                }
                m_Monster.Afterimage--;
                m_Monster.Freeze = false;
                m_Monster.BuffRe();
            }

        }
    }
    /// <summary>
    /// Runs the turn of the side that reached 500, after a delay x: 1.5 s when stunned and 0.7 s
    /// otherwise.
    /// </summary>
    IEnumerator isAtk(bool isPlayer, float x)
    {
        if (isPlayer)
        {
            if (isPlayer_Stun)
            {
                yield return new WaitForSeconds(x);
                // A stunned hero's turn is spent through isAtk(99, 1), and the player's status
                // counters tick down as they would on a normal turn.
                m_Player.isFight_Hero.isAtk(99, 1);
                m_Player.Silence--;//玩家狀態
                m_Player.Dragon_Fire--;
                m_Player.GodShield--;
            }
            else
            {
                You_Round.gameObject.SetActive(false);
                You_Round.gameObject.SetActive(true);
                GameControl.MusicControl.SEPlay("YouT");
                yield return new WaitForSeconds(x);
                Option_1.gameObject.SetActive(true);
                DistanceAdvantage = false;
                // The distance check uses where the monster's bar stands right now. For example, x
                // = 60 means a Monster_Turn of about 357.
                float MonsterPosX = SpeedBar_Monster.transform.localPosition.x;
                // Stops the bars as soon as the options show, before the distance check below: a choice
                // made at once sets GameOver back to false, as every later action must, or the battle stalls.
                GameOver = true;//你的回合
                yield return new WaitForSeconds(0.3f);
                switch (m_Player.isFight_Hero.Number_Player)
                {
                    case 1://魔法師
                        // Hero 1 gets the bonus only for a monster bar strictly between -40 and
                        // 40, heroes 2 and 4 only above 40, and hero 3 only below -40. Any other
                        // hero number never gets it.
                        if (MonsterPosX > -40 && MonsterPosX < 40)
                        {
                            print("魔法師 - 中距離傷害加成!!");
                            Locking.gameObject.SetActive(true);
                            DistanceAdvantage = true;
                            GameControl.MusicControl.SEPlay("Lock");
                        }
                        break;
                    case 2://女王蜂
                    case 4://戰士
                        if (MonsterPosX > 40)
                        {
                            print("女王蜂 - 近距離傷害加成!!");
                            print("戰士 - 近距離傷害加成!!");
                            Locking.gameObject.SetActive(true);
                            DistanceAdvantage = true;
                            GameControl.MusicControl.SEPlay("Lock");
                        }
                        break;
                    case 3://弓箭手
                        if (MonsterPosX < -40)
                        {
                            print("弓箭手 - 遠距離傷害加成!!");
                            Locking.gameObject.SetActive(true);
                            DistanceAdvantage = true;
                            GameControl.MusicControl.SEPlay("Lock");
                        }
                        break;
                }
            }
        }
        else
        {
            // The monster acts through its own isAtk, then its Dragon_Fire and GodShield counters
            // tick down once for this turn.
            yield return new WaitForSeconds(x);//怪物回合
            m_Monster.isAtk();
            m_Monster.Dragon_Fire--;//怪物狀態
            m_Monster.GodShield--;
        }
    }
    /// <summary>
    /// x 1 opens the skills, 2 the items, 3 the hero switch and 4 tries to flee.
    /// </summary>
    public void Option_1_Select(int x)//選項
    {
        GameControl.MusicControl.SEPlay("Touch");
        Option_1.gameObject.SetActive(false);
        switch (x)
        {
            case 1:
                Option_2.gameObject.GetComponent<isSkill_Selection>().Judge_Skill(m_Player.isFight_Hero.Number_Player);
                Option_2.gameObject.SetActive(true);
                break;
            case 2:
                Option_3.gameObject.SetActive(true);
                break;
            case 3:
                // With VIP 999 all four switch buttons are considered, otherwise only the first
                // three. The current hero's button (index Number_Player - 1) is always disabled,
                // so hero 2 turns off button 1.
                if (PlayerPrefs.GetInt("VIP") == 999)
                {
                    for (int a = 0; a < 4; a++)
                    {
                        bool Judge = true;
                        if (a + 1 == m_Player.isFight_Hero.Number_Player)
                        {
                            Judge = false;
                        }
                        m_Player.Change_Btn[a].interactable = Judge;
                    }
                }
                else
                {
                    for (int o = 0; o < 3; o++)
                    {
                        bool Judge = true;
                        if (o + 1 == m_Player.isFight_Hero.Number_Player)
                        {
                            Judge = false;
                        }
                        m_Player.Change_Btn[o].interactable = Judge;
                    }
                }
                Option_4.gameObject.SetActive(true);
                break;
            case 4:
                StartCoroutine(M_Option_Battel());
                break;
        }
    }
    public void Option_Change(int x)
    {
        StartCoroutine(M_Option_Change(x));
    }
    /// <summary>
    /// After 1.5 s the bar icon and name are read from the new isFight_Hero, so Change_Pos must
    /// already have swapped it. GameOver clears only at the end, 2.5 s in.
    /// </summary>
    IEnumerator M_Option_Change(int x)
    {
        Option_4.gameObject.SetActive(false);
        m_Player.Change_Pos(x);
        yield return new WaitForSeconds(1.5f);
        //轉換角色
        SpeedBar_Player.GetComponent<Image>().sprite = Resources.Load<Sprite>("Image/Speed/Player" + m_Player.isFight_Hero.Number_Player + "_Speed");//頭框轉換
        PlayerName.text = m_Player.isFight_Hero.Name_Player;
        Wait_Text.gameObject.SetActive(true);
        yield return new WaitForSeconds(1f);
        switch (x)
        {
            case 0:
                m_BattelNote.SaveDiary("上吧<color=#314FDFFF>亞莉亞</color>，就決定是妳了！");
                break;
            case 1:
                m_BattelNote.SaveDiary("上吧<color=#314FDFFF>萊諾</color>，就決定是你了！");
                break;
            case 2:
                m_BattelNote.SaveDiary("上吧<color=#314FDFFF>夏佐</color>，就決定是你了！");
                break;
            case 3:
                m_BattelNote.SaveDiary("上吧<color=#314FDFFF>女王蜂</color>，就決定是妳了！");
                break;
        }
        GameOver = false;
    }
    /// <summary>
    /// NotRun is 1 to 99. Practice fights always escape with Running 100. Otherwise Running is 9
    /// per Talent1 level, capped at 95 at level 10. At level 5, Running 45 escapes on 44 of the 99
    /// rolls, and at level 0 escape never succeeds.
    /// </summary>
    IEnumerator M_Option_Battel()
    {
        int NotRun = Random.Range(1, 100);
        int Running = 0;
        switch (GameControl.isMonsterType)
        {
            case GameControl.MonsterType.Exercise:
                Running = 100;
                break;
            default:
                if (PlayerPrefs.GetInt("Talent1_Lv") == 10)
                {
                    Running = 95;
                }
                else
                {
                    Running = 9 * PlayerPrefs.GetInt("Talent1_Lv");
                }
                break;
        }
        if (Running > NotRun)
        {
            GameControl.MusicControl.SEPlay("Run");
            GameControl.MusicControl.MusicPlay(0, 0);
            Wait_Text.gameObject.SetActive(true);
            LeanTween.moveLocalX(m_Player.isFight_Hero.gameObject, -1, 0.2f);
            LeanTween.moveLocalX(GameControl.CameraRoom.gameObject, 0, 0.5f);
            // A successful escape ends the battle much like M_Exit_Battel: bars stopped, monster
            // destroyed, map screen restored, then an interstitial ad.
            GameOver = true;
            Hide.gameObject.SetActive(false);
            Win_Hanabi.gameObject.SetActive(false);//煙火關
            Win_Obj.gameObject.SetActive(false);//獎勵關
            GameControl.Transitions_B(false);
            yield return new WaitForSeconds(0.5f);
            if (m_Monster != null)
            {
                Destroy(m_Monster.gameObject);
            }
            m_Player.Normal_Pos();
            Option_Way.gameObject.SetActive(true);
            Wait_Text.gameObject.SetActive(false);
            yield return new WaitForSeconds(0.5f);
            m_AdmobBar.OpenBanner(false);
            GameControl.Transitions_B(true);
            GameControl.OOO_anim.SetBool("IN", true);
            LeanTween.moveLocalY(Information_left.gameObject, 430, 0.3f);
            print("逃跑成功!");
            yield return new WaitForSeconds(0.1f);
            m_AdmobI.ShowAd();
        }
        else
        {
            Wait_Text.gameObject.SetActive(true);
            LeanTween.moveLocalX(m_Player.isFight_Hero.gameObject, -1, 0.2f);
            yield return new WaitForSeconds(0.6f);
            GameControl.MusicControl.SEPlay("NotRun");
            LeanTween.moveLocalX(m_Player.isFight_Hero.gameObject, 0, 0.2f);
            yield return new WaitForSeconds(0.5f);
            // A failed escape costs the turn: the bars are released and Over_Trun(1.20f) is called
            // on the component matching the hero's number.
            GameOver = false;
            m_Player.Over_T();//歸零
            yield return new WaitForSeconds(0.5f);
            switch (m_Player.isFight_Hero.Number_Player)
            {
                case 1:
                    m_Player.isFight_Hero.GetComponent<isMagician>().Over_Trun(1.20f);//輪到怪物
                    break;
                case 2:
                    m_Player.isFight_Hero.GetComponent<isWarrior>().Over_Trun(1.20f);
                    break;
                case 3:
                    m_Player.isFight_Hero.GetComponent<isArcher>().Over_Trun(1.20f);
                    break;
                case 4:
                    m_Player.isFight_Hero.GetComponent<isPlayQueen>().Over_Trun(1.20f);
                    break;
            }
            m_BattelNote.SaveDiary("逃跑失敗了！");
        }
    }
    /// <summary>
    /// The percentage handed to the question or attack is built up from several parts. Base 25,
    /// plus the Talent4 level (15 at level 10), plus 100 if the player's Fight flag is set (which
    /// is consumed here), plus 30 and a Talent8 bonus (level × 2, or 25 at level 10) for distance,
    /// plus 45 while mana is above 0. For example, Talent4 3 with distance and Talent8 4 gives 25 +
    /// 3 + 30 + 8 = 66.
    /// </summary>
    public void Option_2_Select(int x)//技能欄
    {
        GameControl.MusicControl.SEPlay("Touch");
        // GameOver is released at once, but the bars stay frozen because Full_Goal is still set
        // from this turn.
        GameOver = false;
        Option_2.gameObject.SetActive(false);
        if (m_Player.isFight_Hero.Number_Player == 3)
        {
            // For hero 3, skills 2 and 3 set the first voice source to 20% of the saved music
            // volume.
            if (x == 2 || x == 3)
            {
                GameControl.MusicControl.voiceCoin[0].volume = PlayerPrefs.GetFloat("Music_Value") * 0.2f;
            }
        }
        int Percentage = 25;
        if (PlayerPrefs.GetInt("Talent4_Lv") == 10)
        {
            Percentage += 15;
        }
        else
        {
            Percentage += PlayerPrefs.GetInt("Talent4_Lv");
        }
        if (m_Player.Fight)//玩家
        {
            Percentage += 100;
            m_Player.Fight = false;
        }
        if (DistanceAdvantage)
        {
            Percentage += 30;
            if (PlayerPrefs.GetInt("Talent8_Lv") == 10)
            {
                Percentage += 25;
            }
            else
            {
                Percentage += (PlayerPrefs.GetInt("Talent8_Lv") * 2);
            }
        }
        if (GameControl.ManaTime.m_Mana > 0)
        {
            Percentage += 45;
        }
        switch (x)
        {
            case 0:
                print("發動普通攻擊!!");
                m_Player.isFight_Hero.isAtk(0, 1);
                Wait_Text.gameObject.SetActive(true);
                break;
            case 1:
                print("發動第一技能!!");
                // Skill 1 needs a question only for heroes 1 and 4. Hero 1 gets +50 while
                // Dragon_Fire lasts, and every other hero attacks at once with a factor of 1.
                if (m_Player.isFight_Hero.Number_Player == 1)//魔法師
                {
                    Map_B(true);
                    Topic.gameObject.SetActive(true);
                    if (m_Player.Dragon_Fire > 0)
                    {
                        Topic.isTestAwake(1, Percentage + 50);
                    }
                    else
                    {
                        Topic.isTestAwake(1, Percentage);
                    }
                }
                else if (m_Player.isFight_Hero.Number_Player == 4)//戰士吼叫
                {
                    Map_B(true);
                    Topic.gameObject.SetActive(true);
                    Topic.isTestAwake(1, Percentage);
                }
                else
                {
                    m_Player.isFight_Hero.isAtk(1, 1);
                    Wait_Text.gameObject.SetActive(true);
                }
                break;
            case 2:
                print("發動第二技能!!");
                Map_B(true);
                Topic.gameObject.SetActive(true);
                Topic.isTestAwake(2, Percentage);
                break;
            case 3:
                print("發動第三技能!!");
                Map_B(true);
                // Skill 3 gives +70 to hero 2 while Dragon_Fire lasts, and hero 4 attacks without
                // a question. Map_B(true) darkens the map in all three branches, even for the
                // direct attack.
                if (m_Player.isFight_Hero.Number_Player == 2 && m_Player.Dragon_Fire > 0)//女王蜂增傷
                {
                    Topic.gameObject.SetActive(true);
                    Topic.isTestAwake(3, Percentage + 70);
                }
                else if (m_Player.isFight_Hero.Number_Player == 4)//狂暴：必攻
                {
                    m_Player.isFight_Hero.isAtk(3, 1);
                    Wait_Text.gameObject.SetActive(true);
                }
                else
                {
                    Topic.gameObject.SetActive(true);
                    Topic.isTestAwake(3, Percentage);
                }
                break;
        }
    }
    /// <summary>
    /// Closes the question panel and plays the skill with the percentage that comes back from the
    /// answer.
    /// </summary>
    public void Option_2_SkillAttack(int x, float Percentage)
    {
        Topic.gameObject.SetActive(false);
        m_Player.isFight_Hero.isAtk(x, Percentage);//答完出動畫
        Wait_Text.gameObject.SetActive(true);
    }
    public void Re_Option()//重選選項
    {
        Option_4.gameObject.SetActive(false);
        Option_3.gameObject.SetActive(false);
        Option_2.gameObject.SetActive(false);
        Option_1.gameObject.SetActive(true);
    }
    /// <summary>
    /// Like skills, this clears GameOver, but the bars stay frozen until M_Water clears Full_Goal
    /// at its end.
    /// </summary>
    public void Option_Use_Drink(int x)//道具使用
    {
        Option_3.gameObject.SetActive(false);
        GameOver = false;
        StartCoroutine(M_Water(x));
        Wait_Text.gameObject.SetActive(true);
    }
    /// <summary>
    /// WaterAdd scales healing by 1 + Talent3 level × 0.04 (1.36 at level 9), or 1.45 at level 10.
    /// Healing is applied as negative Damage in three ticks, and the log reports the HP difference
    /// from before the potion.
    /// </summary>
    IEnumerator M_Water(int Water_Number)
    {
        float WaterSpeed = 0;
        float WaterAdd = 0;
        if (PlayerPrefs.GetInt("Talent3_Lv") == 10)
        {
            WaterAdd = 1.45f;
        }
        else
        {
            WaterAdd = 1 + (PlayerPrefs.GetInt("Talent3_Lv") * 0.04f);
        }
        int Player_HP = m_Player.HP;
        switch (Water_Number)
        {
            case 4:
                GameControl.MusicControl.SEPlay("DrinkWater");
                for (int a = 0; a < 3; a++)
                {
                    m_Player.Damage(null, WaterAdd * Random.Range(-13, -22), false);
                    yield return new WaitForSeconds(0.3f);
                }
                WaterSpeed = 2.00f;
                m_BattelNote.SaveDiary("使用<color=#314FDFFF>紅色藥水</color>，恢復<color=#FF0000FF>" + (m_Player.HP - Player_HP) + "</color>生命！");
                break;
            case 5:
                GameControl.MusicControl.SEPlay("DrinkWater");
                for (int a = 0; a < 3; a++)
                {
                    m_Player.Damage(null, WaterAdd * Random.Range(-45, -57), false);
                    yield return new WaitForSeconds(0.3f);
                }
                WaterSpeed = 1.7f;
                m_BattelNote.SaveDiary("使用<color=#314FDFFF>黃色藥水</color>，恢復<color=#FF0000FF>" + (m_Player.HP - Player_HP) + "</color>生命！");
                break;
            case 6:
                GameControl.MusicControl.SEPlay("DrinkWater");
                for (int a = 0; a < 3; a++)
                {
                    m_Player.Damage(null, WaterAdd * Random.Range(-113, -135), false);
                    yield return new WaitForSeconds(0.3f);
                }
                WaterSpeed = 1.5f;
                m_BattelNote.SaveDiary("使用<color=#314FDFFF>白色藥水</color>，恢復<color=#FF0000FF>" + (m_Player.HP - Player_HP) + "</color>生命！");
                break;
            case 8:
                GameControl.MusicControl.SEPlay("Dragon_Fire");
                // The counter is set to 4 because the end of this coroutine ticks it down once in
                // the same turn, which leaves the 3 turns the log message states. GodShield below
                // works the same way.
                m_Player.Dragon_Fire = 4;
                WaterSpeed = 2.00f;
                yield return new WaitForSeconds(1f);
                m_BattelNote.SaveDiary("使用<color=#314FDFFF>龍炎藥劑</color>，獲得<color=#FF0000FF>龍炎</color>3回合！");
                break;
            case 9:
                GameControl.MusicControl.SEPlay("GodShield");
                m_Player.GodShield = 4;
                WaterSpeed = 2.00f;
                yield return new WaitForSeconds(1f);
                m_BattelNote.SaveDiary("使用<color=#314FDFFF>龜甲藥劑</color>，獲得<color=#FF0000FF>堅盾</color>3回合！");
                break;
            case 10:
                GameControl.MusicControl.SEPlay("GodTree");
                // Heals a single random amount and clears silence, poison and the defence break.
                m_Player.Damage(null, WaterAdd * Random.Range(-7, -100), false);
                m_Player.Silence = 0;
                m_Player.Poison = 0;
                m_Player.LowDef = false;
                WaterSpeed = 2.00f;
                m_Player.BuffRe();
                yield return new WaitForSeconds(1f);
                m_BattelNote.SaveDiary("使用<color=#314FDFFF>神樹藥劑</color>，解除沉默、中毒、破盾！");
                break;
            case 11:
                int Monster_Hp = m_Monster.HP;
                Map_B(true);
                float DM;
                // Against a poisoned monster each hit deals max(30, Luk) × (1 + Poison). With Luk
                // 20 and Poison 2 that is 90, so four hits plus a fifth at ×5 make 810 before the
                // monster's own Damage handling. Unpoisoned, the hits are 1, for 9 in total.
                if (m_Monster.Poison > 0)
                {
                    DM = Mathf.Max(30, m_Player.isFight_Hero.Luk) * (1 + (m_Monster.Poison));
                }
                else
                {
                    DM = 1;
                }
                GameControl.MusicControl.SEPlay("A515");
                yield return new WaitForSeconds(0.4f);
                for (int a = 0; a < 4; a++)
                {
                    m_Monster.Damage(null, DM, false);
                    yield return new WaitForSeconds(0.2f);
                }
                yield return new WaitForSeconds(0.3f);
                m_Monster.Damage(null, DM * 5, false);
                // The poison is consumed by the burst.
                m_Monster.Poison = 0;
                m_Monster.BuffRe();
                GameControl.MusicControl.SEPlay("Poison_A");
                yield return new WaitForSeconds(1);
                m_BattelNote.SaveDiary("對敵人使用<color=#314FDFFF>蛇毒藥劑</color>，造成<color=#FF0000FF>" + (Monster_Hp - m_Monster.HP) + "</color>傷害!");
                Map_B(false);
                WaterSpeed = 1.00f;
                break;
        }
        // WaterSpeed goes to Over_Trun on the component matching the hero's number.
        yield return new WaitForSeconds(1f);
        switch (m_Player.isFight_Hero.Number_Player)
        {
            case 1:
                m_Player.isFight_Hero.GetComponent<isMagician>().Over_Trun(WaterSpeed);//輪到怪物
                break;
            case 2:
                m_Player.isFight_Hero.GetComponent<isWarrior>().Over_Trun(WaterSpeed);
                break;
            case 3:
                m_Player.isFight_Hero.GetComponent<isArcher>().Over_Trun(WaterSpeed);
                break;
            case 4:
                m_Player.isFight_Hero.GetComponent<isPlayQueen>().Over_Trun(WaterSpeed);
                break;
        }
        // Item turns do not go through a hero attack, so the action value, Full_Goal and the
        // player's status counters are reset here to restart the bars.
        Player_Turn = 0;
        Full_Goal = false;
        //不能用怪物自己的BUFF DEBUFF回合數--
        m_Player.Silence--;//玩家狀態
        m_Player.Dragon_Fire--;
        m_Player.GodShield--;
        m_Player.BuffRe();
    }
    /// <summary>
    /// The argument is negated, so isPlayer names the side that lost: false means the player won.
    /// </summary>
    public void Battel_End(bool isPlayer)
    {
        StartCoroutine(Time_CT(!isPlayer));
    }
    IEnumerator Time_CT(bool win)
    {
        // Stops the bars and hides the battle UI for both outcomes.
        GameOver = true;
        Hide.gameObject.SetActive(false);
        P_Stun.gameObject.SetActive(false);
        M_Stun.gameObject.SetActive(false);
        if (win)//勝利
        {
            // The slow motion also stretches WaitForSeconds, which uses scaled time, so the 0.35 s
            // wait lasts about 3.5 real seconds.
            Time.timeScale = 0.1f;
            GameControl.CameraRoom.Play("Roomin", 0, 0f);
            yield return new WaitForSeconds(0.35f);
            Time.timeScale = 1;
            yield return new WaitForSeconds(1.5f);
            LeanTween.moveLocalX(GameControl.CameraRoom.gameObject, -0.3f, 0.5f);
            GameControl.MusicControl.SEPlay("win_good");
            Win_Hanabi.gameObject.SetActive(true);//煙火關
            Wait_Text.gameObject.SetActive(false);
            yield return new WaitForSeconds(0.8f);
            Win_Obj.gameObject.SetActive(true);
            switch (GameControl.isMonsterType)
            {
                // A normal win adds one Star, up to 3. A boss win resets Star to 0 while Lv is
                // below Over_Lv.
                case GameControl.MonsterType.Monster:
                    if (PlayerPrefs.GetInt("Star") < 3)
                    {
                        PlayerPrefs.SetInt("Star", PlayerPrefs.GetInt("Star") + 1);
                    }
                    break;
                case GameControl.MonsterType.Boss:
                    if (PlayerPrefs.GetInt("Lv") < Over_Lv)
                    {
                        PlayerPrefs.SetInt("Star", 0);
                    }
                    break;
            }
            Win_Obj.GetComponent<isSettlement>().Settlement_Score();
            print("勝利!!");
            m_Monster.gameObject.SetActive(false);
        }
        else//戰敗
        {
            yield return new WaitForSeconds(1.2f);
            Wait_Text.gameObject.SetActive(false);
            // The gray ramps in five steps from 0.2 to 1.0, 0.1 s apart.
            for (int a = 1; a < 6; a++)
            {
                GrayChange.grayScaleAmount = a * 0.2f;
                yield return new WaitForSeconds(0.1f);
            }
            int CA = Win_Obj.GetComponent<isSettlement>().Scoreboard.Correct_Answer;
            Lose_Correct.text = "3.本次戰鬥共答對 " + CA + " 題！";
            yield return new WaitForSeconds(0.2f);
            // The battle's correct answers are added to the lifetime total kept in PlayerPrefs.
            PlayerPrefs.SetInt("Correct", PlayerPrefs.GetInt("Correct") + CA);//永久記錄
            Lose_Declaration.gameObject.SetActive(true);
            print("戰敗...");
        }
    }
    /// <summary>
    /// Starts the exit coroutine, hides the banner and refreshes gold before the coroutine's first
    /// wait.
    /// </summary>
    public void Exit_Battel(bool isWin)//戰鬥場景,true = 戰鬥結束,false = 戰敗
    {
        StartCoroutine(M_Exit_Battel(isWin));
        m_AdmobBar.OpenBanner(false);
        GameControl.Refresh_Gold();
    }
    IEnumerator M_Exit_Battel(bool iswin)
    {
        GameControl.MusicControl.MusicPlay(0, 0);
        M_Stun.gameObject.SetActive(false);
        if (iswin)
        {
            // Winning against an MVP resets its saved HP to full for the next fight.
            if (m_Monster.isMVP == true)
            {
                PlayerPrefs.SetInt("BossHP", 100);
                print("打贏，所以Boss還有生命100");
            }
            GameOver = true;
            Hide.gameObject.SetActive(false);
            Win_Hanabi.gameObject.SetActive(false);//煙火關
            Win_Obj.gameObject.SetActive(false);//獎勵關
            Wait_Text.gameObject.SetActive(false);
            GameControl.Transitions_B(false);
            yield return new WaitForSeconds(0.5f);
            if (m_Monster != null)
            {
                Destroy(m_Monster.gameObject);
            }
            m_Player.Normal_Pos();
            GrayChange.grayScaleAmount = 0;
            Lose_Declaration.SetActive(false);
            Option_Way.gameObject.SetActive(true);
            yield return new WaitForSeconds(0.5f);
            GameControl.Transitions_B(true);
            GameControl.OOO_anim.SetBool("IN", true);
            LeanTween.moveLocalY(Information_left.gameObject, 430, 0.3f);
        }
        else
        {
            if (m_Monster.isMVP == true)//當boss沒打贏時，判斷是否可記錄Boss血量
            {
                // After losing to an MVP below Lv 30, the saved percent is clamped to the range 50
                // to 100: 70 stays 70 and 30 becomes 50. At Lv 30 it is always reset to 100.
                if (PlayerPrefs.GetInt("Lv") != 30)
                {
                    int HP_Percent = Mathf.CeilToInt((m_Monster.HP / m_Monster.MaxHP) * 100);
                    if (HP_Percent >= 100)
                    {
                        PlayerPrefs.SetInt("BossHP", 100);
                    }
                    else if (HP_Percent <= 50)
                    {
                        PlayerPrefs.SetInt("BossHP", 50);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("BossHP", HP_Percent);
                    }
                }
                else
                {
                    PlayerPrefs.SetInt("BossHP", 100);
                }
            }
            GameOver = true;
            Hide.gameObject.SetActive(false);
            Win_Hanabi.gameObject.SetActive(false);//煙火關
            Win_Obj.gameObject.SetActive(false);//獎勵關
            Wait_Text.gameObject.SetActive(false);
            GameControl.Transitions_B(false);
            yield return new WaitForSeconds(0.5f);
            if (m_Monster != null)
            {
                Destroy(m_Monster.gameObject);
            }
            m_Player.Normal_Pos();
            GrayChange.grayScaleAmount = 0;
            Lose_Declaration.SetActive(false);
            Option_Way.gameObject.SetActive(true);
            yield return new WaitForSeconds(0.5f);
            GameControl.Transitions_B(true);
            GameControl.OOO_anim.SetBool("IN", true);
            LeanTween.moveLocalY(Information_left.gameObject, 430, 0.3f);
            yield return new WaitForSeconds(0.1f);
            // Only the defeat path ends with an interstitial ad.
            m_AdmobI.ShowAd();
        }
    }
    /// <summary>
    /// Sets the "Black" flag on the map animator. Question skills set it to true, and the poison
    /// item sets it back to false.
    /// </summary>
    public void Map_B(bool B)//地圖黑
    {
        GameControl.MapBlack.SetBool("Black", B);
    }
    public void Exit()
    {
        Application.Quit();
    }
}
