/*
 * Shows a kana chart as a table of rows: each Number_50 row lists up to five indices into the
 * GoJyuOn arrays. ReWord fills the five Word cells from one row and stores that row in
 * Book_Number. PlayVoice and isEvolution use the stored row to turn a cell index back into a kana
 * index. Page 1 to 3 slides the panel sideways with LeanTween and sets the button states and count
 * label. Awake must have cached MusicControl, GoJyuOn and each Word's children before ReWord runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class isJapan_Page : MonoBehaviour
{

    #region 變數建置
    //【音效控制庫】
    private _04_MusicControl MusicControl;

    [Header("【翻頁】")]
    private int Page;//目前在幾號書(上中下冊)分開控制
    public Button N_Btn;
    public Button P_Btn;
    public Text Page_Text;
    public Text Several_words;
    [Header("【動畫】")]
    public Animator Anim;
    public Animator WordAnim;

    //五十音聲母母音陣列表
    private GoJyuOn isGoJyuOn;

    [Header("【字源視窗】")]
    public isJapan_Evolution Evolution;

    [Header("【目前打開幾號書】")]
    //現在打開幾號書
    public int Book_Number;

    public isJapan_Word[] Word = new isJapan_Word[5];
    #endregion
    [HideInInspector]
    public int[][] Number_50 =
    {
        new int[] { 0, 1, 2, 3, 4 },//あアいイうウえエおオ
        new int[] { 5, 6, 7,8,9 },//かカきキくクけケこコ
        new int[] { 10, 11, 12,13,14 },//さサしシすスせセそソ
        new int[] { 15,16,17,18,19 },//たタちチつツてテとト
        new int[] { 20,21,22,23,24 },//なナにニぬヌねネのノ

        new int[] { 25,26,27,28,29 },//はハひヒふフへヘほホ
        new int[] { 30,31,32,33,34 },//まマみミむムめメもモ
        new int[] { 35, 36, 37, -1, -1 },//やヤゆユよヨ
        new int[] { 38,39,40,41,42 },//らラりリるルれレろロ
   
        new int[] { 43, 44, 45, -1, -1 },//わワゐヰゑヱをヲ
        new int[] { 46,47,48,49,50 },//んンがガぎギtぐグげゲごゴ

        new int[] { 51,52,53,54,55 },//ざザじジずズぜゼぞゾ
        new int[] { 56,57,58,59,60 },//だダぢヂづヅでデどド
        new int[] { 61,62,63,64,65 },//ばバびビぶブべベぼボ
        new int[] { 66,67,68,69,70 },//ぱパぴピぷプぺペぽポ

        new int[] { 71, 72, 73, -1, -1 },//ゔヴヷ
        new int[] { 74, 75, 76, -1, -1 },//くゎグヮ
        new int[] { 77,78,79, -1, -1 },//きゃキャ
        new int[] { 80,81,82, -1, -1 },//きゅキュ
        new int[] { 83,84,85, -1, -1 },//きょキョ

        new int[] { 86,87,88, -1, -1 },//しゃシャ
        new int[] { 89,90,91, -1, -1 },//しゅシュ
        new int[] { 92,93,94, -1, -1 },//しょショ
        new int[] { 95,96,97, -1, -1 },//ちゃチャ
        new int[] { 98,99,100, -1, -1 },//ちゅチュ
        new int[] { 101,102,103, -1, -1 },//ちょチョ
    };

    #region Awake：初始化
    private void Awake()
    {
        Page = 1;
        transform.localPosition = Vector3.zero;
        // Needs a scene object named GameControl that holds _04_MusicControl.
        MusicControl = GameObject.Find("GameControl").GetComponent<_04_MusicControl>();
        isGoJyuOn = gameObject.GetComponent<GoJyuOn>();
        for (int x = 0; x < 5; x++)
        {
            Word[x].Getthis();
        }
    }
    #endregion

    #region OnEnable：畫面呈現
    private void OnEnable()
    {
        // Each opening starts again at row 0 and moves the panel to the current page.
        ReWord(0);
        Page_Examine();
    }
    #endregion


    public void ReWord(int s)
    {
        WordAnim.Play("WordChange", 0, 0);
        Book_Number = s;
        MusicControl.SEPlay("GoJyuOn");
        Anim.Play("Japan_Page", 0, 0);
        for (int x = 0; x < 5; x++)
        {
            int q = Number_50[s][x];
            if (q != -1)
            {
                Word[x].gameObject.SetActive(true);
                // The source-character button appears only for indices below 46, the count that
                // the first page's label gives.
                Word[x].Evolution_Btn.gameObject.SetActive(q < 46);
                // Indices 57 and 58 add a reading note after the romaji.
                if (q == 57)
                {
                    Word[x].PassValue(isGoJyuOn.Hiragana[q], isGoJyuOn.Katakana[q], "[" + isGoJyuOn.Romaji[q] + "] (唸 ji)");
                }
                else if (q == 58)
                {
                    Word[x].PassValue(isGoJyuOn.Hiragana[q], isGoJyuOn.Katakana[q], "[" + isGoJyuOn.Romaji[q] + "] (唸zu)");
                }
                else
                {
                    Word[x].PassValue(isGoJyuOn.Hiragana[q], isGoJyuOn.Katakana[q], "[" + isGoJyuOn.Romaji[q] + "]");
                }

            }
            else
            {
                Word[x].gameObject.SetActive(false);
            }
        }
    }
    //播放五十音語音
    public void PlayVoice(int x)
    {
        int q = Number_50[Book_Number][x];
        if (q != -1)
        {
            MusicControl.voiceCoin[2].Stop();
            // Clip names are 1-based: q = 0 plays GoJyuOn/1.
            MusicControl.VocalsPlay("GoJyuOn/" + (q + 1));
        }
    }
    //打開假名字源視窗
    public void isEvolution(int x)
    {
        //面板秀出文字
        int q = Number_50[Book_Number][x];
        Evolution.Re_Evolution(q, isGoJyuOn.Hiragana_Kannji[q], isGoJyuOn.Hiragana[q], isGoJyuOn.Katakana_Kannji[q], isGoJyuOn.Katakana[q]);
        MusicControl.VocalsPlay("GoJyuOn/" + (q + 1));
    }

    #region 冊數切換：Page_Change
    public void Page_Change(bool Add)
    {
        if (Add)
        {
            Page += 1;
        }
        else
        {
            Page -= 1;
        }
        MusicControl.SEPlay("Touch");
        Page_Examine();
    }
    //參數重檢查
    public void Page_Examine()
    {
        // Pauses any tween still running on this object before the new move starts.
        LeanTween.pause(gameObject);
        N_Btn.interactable = Page < 3;
        P_Btn.interactable = Page > 1;
        Page_Text.text = Page + " / " + "3";
        // Page 1 goes to x 0, page 2 to -700 and page 3 to -1400, over 0.15 s.
        LeanTween.moveLocalX(gameObject, ((Page - 1) * -700), 0.15f);
        switch (Page)
        {
            case 1: Several_words.text = "清音共 46 個字"; break;
            case 2: Several_words.text = "濁音共 25 個字"; break;
            case 3: Several_words.text = "坳音共 33 個字"; break;
        }
    }
    #endregion
}
