/*
 * Builds each quiz question from the Hiragana, Katakana and Romaji string arrays on isGoJyuOn,
 * which must share indexes. TopicBasis draws the answer index and the correct button and stores
 * the button in Topic.isCode. It then picks the distractor block and chooses a question form by
 * Hero. Each form writes the prompt to Topic.isTest_Topic and fills the three option labels with
 * distinct wrong entries. It then overwrites the label at the correct button with the answer.
 * isAns stays set, so Topic's audio and m_RePlay can play the matching clip.
 */
using UnityEngine;

public class _10_QuestionBank : MonoBehaviour
{
    public GoJyuOn isGoJyuOn;//五十音內容物
    int TopicMin;
    int TopicMax;
    /// <summary>
    /// Answer index of the current question; audio clip names are this value plus one.
    /// </summary>
    [HideInInspector] public int isAns;
    [HideInInspector] public _08_Topic Topic;
    [HideInInspector] public int Answers;

    /// <summary>
    /// Hero picks the question forms, Question is the one-based number shown in the prompt, and Ans
    /// is the exclusive upper bound for the answer index, taken from Topic's TopicRange.
    /// </summary>
    public void TopicBasis(int Hero, int Question, int Ans)
    {
        // Random.Range with ints excludes the upper bound; for example, Ans 5 gives 0 to 4.
        isAns = Random.Range(0, Ans);

        int isAns_Btn = Random.Range(0, 3);//ABC三個按鈕隨機選擇
        // isCode is set before any label is written, so it names the label that the chosen form
        // overwrites with the answer.
        this.Topic.isCode = isAns_Btn;

        //依照「Ans」產生隨機的變數，正確答案的排入
        if (isAns < 46)
        {
            // Indexes up to 45 use block 0. Indexes 46 to 70 use block 46. From 71 up they use
            // block 71. Distractors are drawn from [TopicMin, TopicMax), with the upper end
            // excluded. A block needs at least four distinct strings, or the distractor loops
            // below never end.
            TopicMin = 0;
            // Min keeps distractors inside the asked range; for example, Ans 30 gives [0, 30).
            TopicMax = Mathf.Min(45, Ans);
            print("範圍0~46");
        }
        else if (isAns > 45 && isAns < 71)
        {
            TopicMin = 46;
            TopicMax = Mathf.Min(70, Ans);
            print("範圍46~71");
        }
        else if (isAns > 70)
        {
            TopicMin = 71;
            // This branch runs only for TopicRange values above 71, since isAns is always below
            // Ans. For example, Ans 104 gives [71, 104).
            TopicMax = Ans;
            print("範圍71~104");

        }

        // Each choice is equally likely: Hero 1 has two forms, Heroes 2 and 4 have four, and Hero
        // 3 has the two audio forms. No text is written for any other Hero value.
        switch (Hero)
        {
            case 1://杰特
                int c = Random.Range(0, 2);
                if (c == 0) { QandA_H01(Question, TopicMin, TopicMax, isAns, isAns_Btn); }
                else { QandA_K01(Question, TopicMin, TopicMax, isAns, isAns_Btn); }
                break;
            case 2://雪拉比
            case 4://雪拉塔2
                int d = Random.Range(0, 4);
                if (d == 0) { QandB_H01(Question, TopicMin, TopicMax, isAns, isAns_Btn); }
                else if (d == 1) { QandB_K01(Question, TopicMin, TopicMax, isAns, isAns_Btn); }
                else if (d == 2) { QandB_RH01(Question, TopicMin, TopicMax, isAns, isAns_Btn); }
                else if (d == 3) { QandB_RK01(Question, TopicMin, TopicMax, isAns, isAns_Btn); }
                break;
            case 3://路喵
                int e = Random.Range(0, 2);
                if (e == 0) { QandC_LH(Question, TopicMin, TopicMax, isAns, isAns_Btn); }
                else { QandC_LK(Question, TopicMin, TopicMax, isAns, isAns_Btn); }
                break;
        }
    }

    /// <summary>
    /// Shows Hiragana[isAns] and offers Katakana entries; Question 4 gets the final-question header
    /// instead of a number.
    /// </summary>
    public void QandA_H01(int Question, int Min, int Max, int isAns, int isAns_Btn)
    {
        if (Question == 4)
        { Topic.isTest_Topic.text = "<size=20>最後一題</size>\n哪個是「<size=20><color=#51FFB7FF>" + isGoJyuOn.Hiragana[isAns] + "</color></size>」的片假名？"; }
        else
        { Topic.isTest_Topic.text = "<size=20>第 " + Question + " 題</size>\n哪個是「<size=20><color=#51FFB7FF>" + isGoJyuOn.Hiragana[isAns] + "</color></size>」的片假名？"; }

        // The loops run in order A, B, C. Each redraws until its string differs from the answer
        // and from the labels before it, so strings repeated in the array are rejected too.
        var A = Topic.isTest_Option[0].AnsEnter_Text;
        var B = Topic.isTest_Option[1].AnsEnter_Text;
        var C = Topic.isTest_Option[2].AnsEnter_Text;
        do { A.text = isGoJyuOn.Katakana[Random.Range(Min, Max)]; } while (A.text == isGoJyuOn.Katakana[isAns]);
        do { B.text = isGoJyuOn.Katakana[Random.Range(Min, Max)]; } while (B.text == isGoJyuOn.Katakana[isAns] || B.text == A.text);
        do { C.text = isGoJyuOn.Katakana[Random.Range(Min, Max)]; } while (C.text == isGoJyuOn.Katakana[isAns] || C.text == A.text || C.text == B.text);

        // One distractor is replaced by the answer and the other two stay, so the three labels are
        // distinct.
        Topic.isTest_Option[isAns_Btn].AnsEnter_Text.text = isGoJyuOn.Katakana[isAns];
    }

    /// <summary>
    /// Shows Katakana[isAns] and offers Hiragana entries, with the same distractor loops and answer
    /// placement.
    /// </summary>
    public void QandA_K01(int Question, int Min, int Max, int isAns, int isAns_Btn)
    {
        if (Question == 4)
        { Topic.isTest_Topic.text = "<size=20>最後一題</size>\n哪個是「<size=20><color=#51FFB7FF>" + isGoJyuOn.Katakana[isAns] + "</color></size>」的平假名？"; }
        else
        { Topic.isTest_Topic.text = "<size=20>第 " + Question + " 題</size>\n哪個是「<size=20><color=#51FFB7FF>" + isGoJyuOn.Katakana[isAns] + "</color></size>」的平假名？"; }

        var A = Topic.isTest_Option[0].AnsEnter_Text;
        var B = Topic.isTest_Option[1].AnsEnter_Text;
        var C = Topic.isTest_Option[2].AnsEnter_Text;
        do { A.text = isGoJyuOn.Hiragana[Random.Range(Min, Max)]; } while (A.text == isGoJyuOn.Hiragana[isAns]);
        do { B.text = isGoJyuOn.Hiragana[Random.Range(Min, Max)]; } while (B.text == isGoJyuOn.Hiragana[isAns] || B.text == A.text);
        do { C.text = isGoJyuOn.Hiragana[Random.Range(Min, Max)]; } while (C.text == isGoJyuOn.Hiragana[isAns] || C.text == A.text || C.text == B.text);

        Topic.isTest_Option[isAns_Btn].AnsEnter_Text.text = isGoJyuOn.Hiragana[isAns];
    }

    /// <summary>
    /// Shows Romaji[isAns] and offers Katakana entries.
    /// </summary>
    public void QandB_H01(int Question, int Min, int Max, int isAns, int isAns_Btn)
    {
        if (Question == 4)
        { Topic.isTest_Topic.text = "<size=20>最後一題</size>\n羅馬音「<size=20><color=#51FFB7FF>" + isGoJyuOn.Romaji[isAns] + "</color></size>」的片假名是？"; }
        else
        { Topic.isTest_Topic.text = "<size=20>第 " + Question + " 題</size>\n羅馬音「<size=20><color=#51FFB7FF>" + isGoJyuOn.Romaji[isAns] + "</color></size>」的片假名是？"; }

        var A = Topic.isTest_Option[0].AnsEnter_Text;
        var B = Topic.isTest_Option[1].AnsEnter_Text;
        var C = Topic.isTest_Option[2].AnsEnter_Text;
        do { A.text = isGoJyuOn.Katakana[Random.Range(Min, Max)]; } while (A.text == isGoJyuOn.Katakana[isAns]);
        do { B.text = isGoJyuOn.Katakana[Random.Range(Min, Max)]; } while (B.text == isGoJyuOn.Katakana[isAns] || B.text == A.text);
        do { C.text = isGoJyuOn.Katakana[Random.Range(Min, Max)]; } while (C.text == isGoJyuOn.Katakana[isAns] || C.text == A.text || C.text == B.text);

        Topic.isTest_Option[isAns_Btn].AnsEnter_Text.text = isGoJyuOn.Katakana[isAns];
    }

    /// <summary>
    /// Shows Romaji[isAns] and offers Hiragana entries.
    /// </summary>
    public void QandB_K01(int Question, int Min, int Max, int isAns, int isAns_Btn)
    {
        if (Question == 4)
        { Topic.isTest_Topic.text = "<size=20>最後一題</size>\n羅馬音「<size=20><color=#51FFB7FF>" + isGoJyuOn.Romaji[isAns] + "</color></size>」的平假名是？"; }
        else
        { Topic.isTest_Topic.text = "<size=20>第 " + Question + " 題</size>\n羅馬音「<size=20><color=#51FFB7FF>" + isGoJyuOn.Romaji[isAns] + "</color></size>」的平假名是？"; }

        var A = Topic.isTest_Option[0].AnsEnter_Text;
        var B = Topic.isTest_Option[1].AnsEnter_Text;
        var C = Topic.isTest_Option[2].AnsEnter_Text;
        do { A.text = isGoJyuOn.Hiragana[Random.Range(Min, Max)]; } while (A.text == isGoJyuOn.Hiragana[isAns]);
        do { B.text = isGoJyuOn.Hiragana[Random.Range(Min, Max)]; } while (B.text == isGoJyuOn.Hiragana[isAns] || B.text == A.text);
        do { C.text = isGoJyuOn.Hiragana[Random.Range(Min, Max)]; } while (C.text == isGoJyuOn.Hiragana[isAns] || C.text == A.text || C.text == B.text);

        Topic.isTest_Option[isAns_Btn].AnsEnter_Text.text = isGoJyuOn.Hiragana[isAns];
    }

    /// <summary>
    /// Shows Hiragana[isAns] and offers Romaji entries. Romaji strings are compared as text, so two
    /// indexes with the same spelling count as one choice.
    /// </summary>
    public void QandB_RH01(int Question, int Min, int Max, int isAns, int isAns_Btn)
    {
        if (Question == 4)
        { Topic.isTest_Topic.text = "<size=20>最後一題</size>\n平假名「<size=20><color=#51FFB7FF>" + isGoJyuOn.Hiragana[isAns] + "</color></size>」讀音怎麼拼？"; }
        else
        { Topic.isTest_Topic.text = "<size=20>第 " + Question + " 題</size>\n平假名「<size=20><color=#51FFB7FF>" + isGoJyuOn.Hiragana[isAns] + "</color></size>」讀音怎麼拼？"; }

        var A = Topic.isTest_Option[0].AnsEnter_Text;
        var B = Topic.isTest_Option[1].AnsEnter_Text;
        var C = Topic.isTest_Option[2].AnsEnter_Text;
        do { A.text = isGoJyuOn.Romaji[Random.Range(Min, Max)]; } while (A.text == isGoJyuOn.Romaji[isAns]);
        do { B.text = isGoJyuOn.Romaji[Random.Range(Min, Max)]; } while (B.text == isGoJyuOn.Romaji[isAns] || B.text == A.text);
        do { C.text = isGoJyuOn.Romaji[Random.Range(Min, Max)]; } while (C.text == isGoJyuOn.Romaji[isAns] || C.text == A.text || C.text == B.text);

        Topic.isTest_Option[isAns_Btn].AnsEnter_Text.text = isGoJyuOn.Romaji[isAns];
    }

    /// <summary>
    /// Shows Katakana[isAns] and offers Romaji entries.
    /// </summary>
    public void QandB_RK01(int Question, int Min, int Max, int isAns, int isAns_Btn)
    {
        if (Question == 4)
        { Topic.isTest_Topic.text = "<size=20>最後一題</size>\n片假名「<size=20><color=#51FFB7FF>" + isGoJyuOn.Katakana[isAns] + "</color></size>」讀音怎麼拼？"; }
        else
        { Topic.isTest_Topic.text = "<size=20>第 " + Question + " 題</size>\n片假名「<size=20><color=#51FFB7FF>" + isGoJyuOn.Katakana[isAns] + "</color></size>」讀音怎麼拼？"; }

        var A = Topic.isTest_Option[0].AnsEnter_Text;
        var B = Topic.isTest_Option[1].AnsEnter_Text;
        var C = Topic.isTest_Option[2].AnsEnter_Text;
        do { A.text = isGoJyuOn.Romaji[Random.Range(Min, Max)]; } while (A.text == isGoJyuOn.Romaji[isAns]);
        do { B.text = isGoJyuOn.Romaji[Random.Range(Min, Max)]; } while (B.text == isGoJyuOn.Romaji[isAns] || B.text == A.text);
        do { C.text = isGoJyuOn.Romaji[Random.Range(Min, Max)]; } while (C.text == isGoJyuOn.Romaji[isAns] || C.text == A.text || C.text == B.text);

        Topic.isTest_Option[isAns_Btn].AnsEnter_Text.text = isGoJyuOn.Romaji[isAns];
    }

    /// <summary>
    /// The prompt shows no entry; the answer is heard only through the clip that Topic.Test_begins
    /// plays for Hero 3, the only Hero routed here. The options are Hiragana entries.
    /// </summary>
    public void QandC_LH(int Question, int Min, int Max, int isAns, int isAns_Btn)
    {
        if (Question == 4)
        { Topic.isTest_Topic.text = "<size=20>最後一題</size>\n這個發音是哪個平假名？"; }
        else
        { Topic.isTest_Topic.text = "<size=20>第 " + Question + " 題</size>\n這個發音是哪個平假名？"; }

        var A = Topic.isTest_Option[0].AnsEnter_Text;
        var B = Topic.isTest_Option[1].AnsEnter_Text;
        var C = Topic.isTest_Option[2].AnsEnter_Text;
        do { A.text = isGoJyuOn.Hiragana[Random.Range(Min, Max)]; } while (A.text == isGoJyuOn.Hiragana[isAns]);
        do { B.text = isGoJyuOn.Hiragana[Random.Range(Min, Max)]; } while (B.text == isGoJyuOn.Hiragana[isAns] || B.text == A.text);
        do { C.text = isGoJyuOn.Hiragana[Random.Range(Min, Max)]; } while (C.text == isGoJyuOn.Hiragana[isAns] || C.text == A.text || C.text == B.text);

        Topic.isTest_Option[isAns_Btn].AnsEnter_Text.text = isGoJyuOn.Hiragana[isAns];
    }

    /// <summary>
    /// The same audio-only prompt, with Katakana options.
    /// </summary>
    public void QandC_LK(int Question, int Min, int Max, int isAns, int isAns_Btn)
    {
        if (Question == 4)
        { Topic.isTest_Topic.text = "<size=20>最後一題</size>\n這個發音是哪個片假名？"; }
        else
        { Topic.isTest_Topic.text = "<size=20>第 " + Question + " 題</size>\n這個發音是哪個片假名？"; }

        var A = Topic.isTest_Option[0].AnsEnter_Text;
        var B = Topic.isTest_Option[1].AnsEnter_Text;
        var C = Topic.isTest_Option[2].AnsEnter_Text;
        do { A.text = isGoJyuOn.Katakana[Random.Range(Min, Max)]; } while (A.text == isGoJyuOn.Katakana[isAns]);
        do { B.text = isGoJyuOn.Katakana[Random.Range(Min, Max)]; } while (B.text == isGoJyuOn.Katakana[isAns] || B.text == A.text);
        do { C.text = isGoJyuOn.Katakana[Random.Range(Min, Max)]; } while (C.text == isGoJyuOn.Katakana[isAns] || C.text == A.text || C.text == B.text);

        Topic.isTest_Option[isAns_Btn].AnsEnter_Text.text = isGoJyuOn.Katakana[isAns];
    }

    /// <summary>
    /// Replays the current answer's clip; for example, isAns 12 plays GoJyuOn/13. It needs Topic,
    /// which _08_Topic.Awake assigns.
    /// </summary>
    public void m_RePlay()
    {
        Topic.MusicControl.VocalsPlay("GoJyuOn/" + (isAns + 1));
        print("重播!");
    }
}
