/*
 * Runs a four-question quiz round. isTestAwake resets the score and opens the first question.
 * isTestBegins has _10_QuestionBank fill the prompt and the three _09_AnsEnter buttons, and the
 * Test_begins coroutine plays an intro before it enables answers. Each button's answer handler
 * calls isTestBegins again, so the round moves on one question per answer. After the fourth answer
 * it calls BattelControl's skill attack, scaled by the scoreboard's attack percentage. isStart
 * gates both the FixedUpdate countdown and answer clicks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class _08_Topic : MonoBehaviour
{
    //----------【動畫】----------//
    Animator Anim;

    //----------【管理腳本】----------//
    [Header("【戰鬥管理腳本】")]
    public _04_MusicControl MusicControl;//音樂管理腳本
    public _07_BattelControl BattelControl;//戰鬥管理腳本
    public _11_Scoreboard Scoreboard;//戰鬥數值
    [HideInInspector] public _10_QuestionBank QuestionBank;//題庫藏珍閣

    //----------【時間條相關】----------//
    //題目倒數時間條
    [Header("【時間條相關】")]
    public bool isStart;
    /// <summary>
    /// Seconds left on the current question; a full bar is 10 seconds.
    /// </summary>
    [HideInInspector] public float isTime;
    public Image Time_Img;
    public Text Time_Text;

    //----------【題目與三個選項】----------//
    [Header("【題目與三個選項】")]
    public Text isTest_Topic;
    public _09_AnsEnter[] isTest_Option = new _09_AnsEnter[3];

    //----------【答案】----------//
    [Header("【答案】")]
    public int Reciprocal;
    /// <summary>
    /// Index 0 to 2 of the button holding the correct answer, written by
    /// _10_QuestionBank.TopicBasis and compared with each button's Button_Code.
    /// </summary>
    public int isCode;

    //----------【特效】----------//
    [Header("【答題時會集氣】")]
    public GameObject Reply;

    //----------【技能著】----------//
    [Header("【技能代碼】")]
    [HideInInspector] public int isSkill_Number;

    //----------【目前關卡影響的題目範圍】----------//
    [Header("【目前關卡影響的題目範圍】")]
    int[] TopicRange = new int[30] { 5, 5, 10, 10, 15, 15, 20, 20, 25, 25, 30, 30, 35, 35, 38, 38, 43, 43, 46, 46, 51, 56, 61, 66, 71, 71, 104, 104, 104, 104 };

    void Awake()
    {
        Anim = gameObject.GetComponent<Animator>();
        // Replaces any Inspector value of Scoreboard with the component on this GameObject.
        Scoreboard = gameObject.GetComponent<_11_Scoreboard>();
        QuestionBank = gameObject.GetComponent<_10_QuestionBank>();
        QuestionBank.Topic = gameObject.GetComponent<_08_Topic>();

        for (int i = 0; i < 3; i++)
        {
            // All three isTest_Option entries must be assigned in the Inspector; each gets its
            // click listener here and learns its own index.
            isTest_Option[i].ABC();
            isTest_Option[i].Topic = gameObject.GetComponent<_08_Topic>();
            isTest_Option[i].Button_Code = i;
        }
    }

    //控制自訂計時器
    void FixedUpdate()
    {
        if (isStart == true)
        {
            // At zero only the display is clamped; isStart stays true, so the question stays open
            // until a button is clicked.
            if (isTime <= 0)
            {
                Time_Text.text = "剩餘 0.00 秒";
                Time_Img.fillAmount = 0.0f;
            }
            else
            {
                // Inside FixedUpdate, Time.deltaTime returns the fixed step length.
                isTime -= Time.deltaTime;
                ReTime();
            }
        }
    }

    public void ReTime()
    {
        // Example: 2.5 seconds left gives a fill of 0.25.
        Time_Img.fillAmount = isTime / 10.0f;
        Time_Text.text = "剩餘 " + isTime.ToString("0.00") + " 秒";
    }

    /// <summary>
    /// x is kept for the closing skill attack; p is the starting attack percentage.
    /// </summary>
    public void isTestAwake(int x, int p)
    {
        this.isSkill_Number = x;
        Reciprocal = 4;//出題次數
        Scoreboard.ReScore(p);

        isTestBegins();//開始連續出題

        // Opening0 plays a sound through the scoreboard's MusicControl as soon as it starts, so
        // this must be set first.
        if (Scoreboard.MusicControl == null)
        {
            Scoreboard.MusicControl = MusicControl;
        }
        Scoreboard.Opening0();

        Reply.gameObject.SetActive(true);
    }

    public void isTestBegins()
    {
        if (Reciprocal >= 1)
        {
            Anim.Play("Topic_01", 0, 0.0f);
            for (int i = 0; i < 3; i++) { isTest_Option[i].isBtn.interactable = true; }//ABC按鈕開啟
            // Reciprocal 4, 3, 2, 1 gives question numbers 1, 2, 3, 4; number 4 gets the
            // final-question header.
            StartCoroutine(Test_begins(5 - Reciprocal));
            Reciprocal -= 1;
        }
        else
        {
            Reply.gameObject.SetActive(false);
            // Runs after the fourth answer; for example, New_Atk 120 passes 1.2.
            BattelControl.Option_2_SkillAttack(isSkill_Number, Scoreboard.New_Atk * 0.01f); //比率短1%攻擊
        }
    }

    IEnumerator Test_begins(int Number)
    {
        int Hero = BattelControl.m_Player.isFight_Hero.Number_Player;
        //建立題庫
        QuestionBank.TopicBasis(Hero, Number, TopicRange[PlayerPrefs.GetInt("Lv") - 1]);
        // Clicks are ignored and the countdown pauses until the intro below finishes.
        isStart = false;
        Time_Text.text = "剩餘 10.00 秒";
        isTime = 10;
        Time_Img.fillAmount = 0.0f;
        yield return new WaitForSeconds(0.5f);

        //播放發音
        if (Hero == 3) { MusicControl.VocalsPlay("GoJyuOn/" + (QuestionBank.isAns + 1)); }
        yield return new WaitForSeconds(0.5f);

        //開始倒數
        for (int i = 1; i < 40; i++)
        {
            // The 39 steps reach 0.975, so the line after the loop sets the full 1.0.
            Time_Img.fillAmount = i * 0.025f;//每格加 2.5%，因為有40格!!
            yield return new WaitForSeconds(0.01f);
        }
        Time_Img.fillAmount = 1.0f;
        yield return new WaitForSeconds(0.2f);

        // Hero 3 gets an audio-only prompt, so its clip plays twice. Clip names are one-based:
        // isAns 0 plays GoJyuOn/1.
        if (Hero == 3) { MusicControl.VocalsPlay("GoJyuOn/" + (QuestionBank.isAns + 1)); }
        yield return new WaitForSeconds(0.2f);

        print("開始作答!!");
        isStart = true;
    }
}
