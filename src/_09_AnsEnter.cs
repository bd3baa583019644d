/*
 * Handles one of the three answer buttons. A click while the question is open is scored against
 * Topic.isCode, closes the question and shifts the attack percentage. After 1.5 seconds it asks
 * Topic for the next question.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class _09_AnsEnter : MonoBehaviour
{
    [HideInInspector] public _08_Topic Topic;
    [HideInInspector] public int Button_Code;
    [HideInInspector] public Button isBtn;

    public Text AnsEnter_Text;
    public GameObject CorrectSE;

    /// <summary>
    /// Called once per button from _08_Topic.Awake; each call adds another listener.
    /// </summary>
    public void ABC()
    {
        isBtn = gameObject.GetComponent<Button>();
        isBtn.onClick.AddListener(isInput);
    }

    public void isInput()
    {
        if (Topic.isStart == true)
        {
            if (Button_Code == Topic.isCode)
            {
                print("答對!!");
                Topic.MusicControl.SEPlay("OO");
                // Clearing isStart first makes further clicks on any button do nothing until the
                // next question opens.
                Topic.isStart = false;
                CorrectSE.gameObject.SetActive(true);
                StartCoroutine(Test_Over(true));
                // Answers in Exercise battles are not counted.
                if (Topic.BattelControl.GameControl.isMonsterType != GameControl.MonsterType.Exercise)
                {
                    Topic.Scoreboard.Correct_Answer += 1;
                }
            }
            else
            {
                print("答錯!!");
                Topic.MusicControl.SEPlay("XX");
                Topic.isStart = false;
                StartCoroutine(Test_Over(false));

                if (Topic.BattelControl.GameControl.isMonsterType != GameControl.MonsterType.Exercise)
                {
                    Topic.Scoreboard.Wrong_Answer += 1;
                }
            }
        }
    }

    IEnumerator Test_Over(bool Yes)
    {
        for (int i = 0; i < 3; i++)
        {
            // Only the correct button stays enabled, which shows the answer.
            Topic.isTest_Option[i].GetComponent<Button>().interactable = Topic.isTest_Option[i].Button_Code == Topic.isCode;
        }

        //作答時間剩餘計算
        int Bonus = 0;
        if (Yes)
        {
            // Example: with 6.3 seconds left, a correct answer gives 5 + 7 = 12 and a wrong one
            // gives -ceil(3.15) = -4.
            Bonus = 5 + (int)Mathf.Ceil(Topic.isTime);
        }
        else
        {
            Bonus = -(int)Mathf.Ceil(Topic.isTime * 0.5f);
        }
        Topic.Scoreboard.Bounce_Atk(Bonus);

        yield return new WaitForSeconds(1.5f);
        CorrectSE.gameObject.SetActive(false);
        Topic.isTestBegins();
    }
}
