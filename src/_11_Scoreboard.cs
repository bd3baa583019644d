/*
 * Keeps and animates the attack percentage shown in Atk_Percentage, and counts right and wrong
 * answers. ReScore sets the starting value, and Opening50 counts the display up from 0. Each
 * Bounce_Atk shifts New_Atk and eases the display over from Old_Atk. MusicControl must be assigned
 * before either animation runs, as _08_Topic.isTestAwake does.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class _11_Scoreboard : MonoBehaviour
{
    //音樂管理腳本
    [HideInInspector] public _04_MusicControl MusicControl;//音樂管理腳本

    //戰鬥數值球
    [HideInInspector] public int Old_Atk;
    [HideInInspector] public int New_Atk;
    public Text Atk_Percentage;

    //題目的正確與錯誤次數
    [HideInInspector] public int Correct_Answer;//正確
    [HideInInspector] public int Wrong_Answer;//錯誤

    public void ReAnswer()
    {
        print("答對數歸零!");
        Correct_Answer = 0;
        Wrong_Answer = 0;
    }


    public void ReScore(int x)
    {
        Old_Atk = x;
        New_Atk = x;
    }

    public void Bounce_Atk(int x)
    {
        New_Atk += x;
        StartCoroutine(Bounce_Atk2());
    }

    public IEnumerator Bounce_Atk2()
    {
        MusicControl.SEPlay("Score2");

        float TimeandTime = 0;

        for (int i = 0; i < 15; i++)
        {
            // The blend grows with frame time, not with the 0.03 s wait. At 60 fps, 15 steps reach
            // about 1.0, and Lerp clamps the blend at 1.
            TimeandTime += 4 * Time.deltaTime;

            yield return new WaitForSeconds(0.03f);

            Atk_Percentage.text = "造成 <size=20>" + Mathf.CeilToInt(Mathf.Lerp(Old_Atk, New_Atk, TimeandTime)) + "%</size> 傷害";
        }
        Atk_Percentage.text = "造成 <size=20>" + New_Atk + "%</size> 傷害";
        // The next bounce starts from this value.
        Old_Atk = New_Atk;
    }

    public void Opening0()
    {
        StartCoroutine(Opening50());
    }

    public IEnumerator Opening50()
    {
        MusicControl.SEPlay("Score2");

        float TimeandTime = 0;

        for (int i = 0; i < 30; i++)
        {
            // At 60 fps, 30 steps of about 0.033 reach 1.0.
            TimeandTime += 2 * Time.deltaTime;

            yield return new WaitForSeconds(0.03f);

            Atk_Percentage.text = "造成 <size=20>" + Mathf.CeilToInt(Mathf.Lerp(0, New_Atk, TimeandTime)) + "%</size> 傷害";
        }
        Atk_Percentage.text = "造成 <size=20>" + New_Atk + "%</size> 傷害";
    }
}
