/*
 * Plays the result screen after a battle. Settlement_Score clears the texts and starts Countdown,
 * which counts up the right and wrong answers and adds the right ones to the saved "Correct"
 * total. It then shows the gold and two item lines from the monster's Treasure, lights the stars,
 * and may raise the saved level after a boss. It ends by calling Save_this and then either
 * offering the ad or replay object or, when "VIP" is non-zero, running isWatchAD at once to show
 * doubled gold and items.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class isSettlement : MonoBehaviour
{
    public _07_BattelControl BattelControl;
    public _04_MusicControl MusicControl;
    //計分板
    public _11_Scoreboard Scoreboard;

    //文字效果
    [Header("【答題】")]
    public Text OOO;
    public Text XXX;
    [Header("【獲得】")]
    public Text Gold;
    public Text Porp_1;
    public Text Porp_2;
    public isLvUp LvUp_Obj;

    [Header("【看廣告道具加倍】")]
    public GameObject Re_Obj;
    public GameObject AD_Obj;
    public AdmobGet m_AdmobGet;
    [Header("【星星】")]
    public Button[] Star_Btn = new Button[3];


    #region Settlement_Score：顯示結算
    public void Settlement_Score()
    {
        OOO.text = "";
        XXX.text = "";
        Gold.text = "";
        Porp_1.text = "";
        Porp_2.text = "";
        StartCoroutine(Countdown());
    }
    #endregion

    #region Countdown：顯示文字、累加答題數、金幣數、發道具
    public IEnumerator Countdown()
    {

        // All stars start off and are lit one at a time further down.
        for (int x = 0; x < 3; x++)
        {
            Star_Btn[x].interactable = false;
        }
        AD_Obj.gameObject.SetActive(false);
        Re_Obj.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        if (Scoreboard.Correct_Answer > 0)
        {
            float TimeandTime = 0f;
            for (float x = 0; x < 15; x++)
            {
                // Progress grows by 4 × frame time per 0.02 s step. At 60 fps that is about 0.067,
                // so 15 steps reach 1; slower frames reach it sooner, since Lerp clamps at 1.
                TimeandTime += 4f * Time.deltaTime;
                yield return new WaitForSeconds(0.02f);
                OOO.text = "答對 <color=#5BFF45FF>" + Mathf.CeilToInt(Mathf.Lerp(0f, Scoreboard.Correct_Answer, TimeandTime)) + "</color> 題";
            }
            // Sets the exact value in case fast frames left the progress below 1.
            OOO.text = "答對 <color=#5BFF45FF>" + Scoreboard.Correct_Answer + "</color> 題";
        }
        else
        {
            OOO.text = "答對 <color=#5BFF45FF>" + Scoreboard.Correct_Answer + "</color> 題";
            yield return new WaitForSeconds(0.3f);
        }
        // Added once per Countdown run, after the count is shown.
        PlayerPrefs.SetInt("Correct", PlayerPrefs.GetInt("Correct") + Scoreboard.Correct_Answer);
        print("存入答對題數!!");




        if (Scoreboard.Wrong_Answer > 0)
        {
            float TimeandTime = 0f;
            for (float x = 0; x < 15; x++)
            {
                TimeandTime += 4f * Time.deltaTime;
                yield return new WaitForSeconds(0.02f);
                XXX.text = "答錯 <color=#FF4444FF>" + Mathf.CeilToInt(Mathf.Lerp(0f, Scoreboard.Wrong_Answer, TimeandTime)) + "</color> 題";
            }
            XXX.text = "答錯 <color=#FF4444FF>" + Scoreboard.Wrong_Answer + "</color> 題";
        }
        else
        {
            XXX.text = "答錯 <color=#FF4444FF>" + Scoreboard.Wrong_Answer + "</color> 題";
            yield return new WaitForSeconds(0.3f);
        }
        #region 金幣道具
        // The false flag here contrasts with true in isWatchAD, whose total is labelled (2倍).
        int OverGold = BattelControl.m_Monster.Treasure.isGold(false, BattelControl.m_Monster.isMVP);
        float GoldTime = 0f;
        for (float x = 0; x < 15; x++)
        {
            GoldTime += 4f * Time.deltaTime;
            yield return new WaitForSeconds(0.02f);
            Gold.text = "金幣 " + Mathf.CeilToInt(Mathf.Lerp(0f, OverGold, GoldTime)) + " 枚";
        }
        Gold.text = "金幣 " + OverGold + " 枚";
        yield return new WaitForSeconds(0.3f);
        Porp_1.text = BattelControl.m_Monster.Treasure.isWater(false);
        yield return new WaitForSeconds(0.3f);
        Porp_2.text = BattelControl.m_Monster.Treasure.isProp(false);
        #endregion
        yield return new WaitForSeconds(0.5f);

        if (BattelControl.GameControl.isMonsterType == GameControl.MonsterType.Boss)
        {
            // A boss win below BattelControl.Over_Lv raises the saved level by one and lights all
            // three stars; otherwise the stars follow the saved "Star" count.
            if (PlayerPrefs.GetInt("Lv") < BattelControl.Over_Lv)
            {
                //升等
                LvUp_Obj.LevelUP(PlayerPrefs.GetInt("Lv"));
                PlayerPrefs.SetInt("Lv", PlayerPrefs.GetInt("Lv") + 1);
                for (int x = 0; x < 3; x++)
                {
                    MusicControl.SEPlay("StarAdd");
                    Star_Btn[x].interactable = true;
                    yield return new WaitForSeconds(0.3f);
                }
                MusicControl.SEPlay("LvUP");
                LvUp_Obj.gameObject.SetActive(true);
                // Waits 1 s with the level-up popup showing before the rewards are saved.
                yield return  new WaitForSeconds(1f);
            }
            else
            {
                for (int x = 0; x < 3; x++)
                {
                    // Star x is lit when Star > x, so Star 2 lights the first two.
                    if (PlayerPrefs.GetInt("Star") > x)
                    {
                        MusicControl.SEPlay("StarAdd");
                        Star_Btn[x].interactable = true;
                        yield return new WaitForSeconds(0.3f);
                    }
                }
            }
        }
        else
        {
            for (int x = 0; x < 3; x++)
            {
                if (PlayerPrefs.GetInt("Star") > x)
                {
                    MusicControl.SEPlay("StarAdd");
                    Star_Btn[x].interactable = true;
                    yield return new WaitForSeconds(0.3f);
                }
            }
        }
        // isWatchAD calls Save_this again before reading the doubled amounts.
        BattelControl.m_Monster.Treasure.Save_this();
        if (PlayerPrefs.GetInt("VIP") == 0)
        {

            // Non-VIP players get the ad offer only when a rewarded video is loaded; otherwise
            // they get the replay object.
            if (m_AdmobGet.rewardBasedVideo.IsLoaded())
            {
                AD_Obj.gameObject.SetActive(true);
            }
            else
            {
                Re_Obj.gameObject.SetActive(true);
            }
        }
        else
        {
            StartCoroutine(isWatchAD());
        }


    }
    #endregion

    #region WatchAD：看影片領雙倍
    public void WatchAD()
    {
        // Starts the same doubled routine that VIP players get straight from Countdown.
        StartCoroutine(isWatchAD());
    }
    #endregion

    #region isWatchAD：看影片領雙倍
    public IEnumerator isWatchAD()
    {
        AD_Obj.gameObject.SetActive(false);
        BattelControl.m_Monster.Treasure.Save_this();
        int OverGold = BattelControl.m_Monster.Treasure.isGold(true, BattelControl.m_Monster.isMVP);
        float GoldTime = 0f;
        for (float x = 0; x < 15; x++)
        {
            GoldTime += 4f * Time.deltaTime;
            yield return new WaitForSeconds(0.02f);
            Gold.text = "金幣 " + Mathf.CeilToInt(Mathf.Lerp(0f, OverGold, GoldTime)) + " 枚";
        }
        Gold.text = "金幣 " + OverGold + " 枚 (2倍)";
        yield return new WaitForSeconds(0.3f);
        Porp_1.text = BattelControl.m_Monster.Treasure.isWater(true);
        yield return new WaitForSeconds(0.3f);
        Porp_2.text = BattelControl.m_Monster.Treasure.isProp(true);
        yield return new WaitForSeconds(0.5f);
        // The replay object appears only after the doubled rewards are shown.
        Re_Obj.gameObject.SetActive(true);
    }
    #endregion
}
