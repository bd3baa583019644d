/*
 * Keeps a five-line battle log: the newest line goes into slot 0 and each older line moves down
 * one, so the fifth is dropped.
 */
using UnityEngine;
using UnityEngine.UI;

public class isBattelNote : MonoBehaviour
{
    //戰鬥紀錄
    public Text[] Battel_Diary = new Text[5];

    //清空紀錄
    public void NullDiary()
    {
        for (int x = 0; x < 5; x++)
        {
            Battel_Diary[x].text = "";
        }
    }

    //新增一筆紀錄，舊的往下推
    public void SaveDiary(string Sentence)
    {
        // Copies from the bottom up, so no line is overwritten before it has moved.
        for (int x = 4; x > 0; x--)
        {
            Battel_Diary[x].text = Battel_Diary[x - 1].text;
        }
        Battel_Diary[0].text = "" + Sentence;
    }

    public void Open_Close(bool Open)
    {
        gameObject.SetActive(Open);
    }
}
