/*
 * Shows the item bag from saved PlayerPrefs counts: slot 0 shows "Gold" and each other slot x
 * shows key "Prop_" + (x+1). Display_Value takes a 1-based item number and opens its description
 * through GameControl. For items 2 and 7 only, it also records the number in OpenNumber and shows
 * the use button. Open_Bag acts on OpenNumber, changes the saved counts and redraws every slot the
 * way OnEnable does, so Display_Value must run first for a use to do anything.
 */
using UnityEngine;
using UnityEngine.UI;

public class isBag_Page : MonoBehaviour
{
    /// <summary>
    /// Item number chosen for use, 2 or 7 once set. It is reset to 0 when that item's saved count
    /// runs out, and Open_Bag then only plays the sound and redraws.
    /// </summary>
    private int OpenNumber;
    public GameControl GameControl;
    public GameObject Mask_GameObj;
    public isBagOpen m_BagOpen_Post;
    public GameObject Bag_Open;
    private string[] watername = { "白色藥水", "瑪娜藥水", "龍炎藥劑", "龜甲藥劑", "神樹藥劑", "蛇毒藥劑" };
    private string[] propname = { "雪球", "雷汀格鎖鍊", "魔物黏液", "巨人骸骨", "伊茲娜葉", "賢者之石" };


    /// <summary>
    /// Slot 0 is gold and slot x reads key Prop_(x+1), so slot 1 is the bag (Prop_2). Null slots
    /// are skipped on every redraw.
    /// </summary>
    public isBag_Prop[] Prop = new isBag_Prop[20];

    /// <summary>
    /// Indexed by item number minus one, in step with Annotation and the "Material/Prop_" + number
    /// sprite. Both arrays hold 20 entries, one per Prop slot.
    /// </summary>
    private string[] Prop_Name =
    {
    
        "【金幣】\n遊戲的貨幣，可以在商店購買補給道具，遊戲開啟中，每30秒可增加一次金幣，增加量等同冒險層級。",
        "【冒險背包】\n出門旅行必備的行李，打開可獲得隨機數量金幣、隨機藥水5瓶、隨機道具10個。",
        "【空瓶子】\n用來裝藥劑的玻璃瓶子，可以使藥水保存期限延長，風味更鮮美。",
        "【紅色藥水】\n用紅色藥草製成的恢復藥水，戰鬥中使用可恢復約<color=#76A159FF>60</color>點生命值。",
        "【黃色藥水】\n用黃色藥草製成的恢復藥水，戰鬥中使用可恢復約<color=#76A159FF>150</color>點生命值。",
        "【白色藥水】\n用白色藥草製成的恢復藥水，戰鬥中使用可恢復約<color=#76A159FF>360</color>點生命值。",
        "【瑪娜藥水】\n用藍色藥草製成的恢復藥水，能使瑪娜能量恢復<color=#76A159FF>200</color>點。",
        "【龍炎藥劑】\n穆斯佩海姆火龍的吐息，使用後3回合內，玩家獲得「龍炎」狀態，火球術增加<color=#76A159FF>50%</color>傷害、狂怒之焰增加<color=#76A159FF>70%</color>傷害。",
        "【龜甲藥劑】\n玄武麟甲熬成的藥劑，使用後的3回合內，玩家獲得「堅盾」狀態，所受到的傷害減半。",
        "【神樹藥劑】\n伊格德拉希爾的樹液，能恢復少量生命值，並解除「中毒」、「沉默」、「破盾」狀態。",
        "【蛇毒藥劑】\n巨蛇耶夢加德的毒液，敵人「中毒」時使用可產生爆發傷害，傷害隨著角色幸運值、敵人剩餘的中毒回合數增加，爆發後敵人會解除中毒狀態。",

        "【雪球】\n製作藥水的材料，舞雪姬玩雪仗時所捏製的神秘雪球，即使放置在烈日下也不會溶化，據說小雪獸喜歡追著投擲中的雪球跑。",
        "【雷汀格鎖鍊】\n製作藥水的材料，用來束缚魔物的鎖鍊，會聽從施法者指揮進行攻擊，曾經有個女孩擅長使用這種武器。",
        "【魔物黏液】\n製作藥水的材料，魔物死亡後，從其身上採集的黏液，可提供給巫師做為研究用途。",
        "【巨人骸骨】\n製作藥水的材料，當初奧丁以巨人身軀建造世界時，部分殘骸遺留至森林變成魔物。",
        "【伊茲娜葉】\n製作藥水的材料，青春女神伊茲娜的黃金蘋果樹葉子，擁有回春的能力。",
        "【賢者之石】\n傳說中的神秘物質的部分碎片，其蓄含世界起源的知識與魔法，是<color=#76A159FF>玩家提升角色能力</color>時所需的道具。",

        "空空","空空","空空"
    };

    private string[] Annotation =
    {
        "「注意！無法購買『移除廣告』。」",
        "「三個願望一次滿足。」",
        "「葡萄美酒夜光杯，藥劑當用玻璃杯(瓶?)。」",
        "「一邊打架一邊喝東西，是當英雄的基本條件。」\n「移動效率」200%。",
        "「Is it good to drink？」\n「移動效率」170%。",
        "「有些無良商人會在裡頭摻牛奶蒙混。」\n「移動效率」150%。",
        "「使用後可增加補滿瑪娜能量。」",
        "「小心燙口。」\n「移動效率」200%。",
        "「本產品沒有醬油廠商冠名贊助。」\n「移動效率」200%。",
        "「據說也能解除暈眩，但暈眩時會跳過回合...」\n「移動效率」200%。",
        "「這就叫以毒攻毒！」\n「移動效率」100%。",

        "「嚴禁捏實心雪球砸人！」",
        "「你好啊大哥哥，真沒想到你可以到四樓來呢！」",
        "「我需要網址，為了研究用途。」",
        "「用來熬湯底的最佳食材。」",
        "「請勿用來包檳榔。」",
        "「據說完整的賢者之石正藏在人面獅身地道下。」",
            "空空","空空","空空"
    };


    private void OnEnable()
    {
        // Hides any reward popup left from an earlier bag opening.
        m_BagOpen_Post.gameObject.SetActive(false);
        Mask_GameObj.transform.localPosition = new Vector3(0, -100f, 0f);
        Prop[0].Display_Quantity((PlayerPrefs.GetInt("Gold")));
        for (int x = 1; x < Prop.Length; x++)
        {
            if (Prop[x] != null)
            {
                // Hidden when the saved count is 0 or the key was never set, since GetInt then
                // returns 0.
                Prop[x].gameObject.SetActive(PlayerPrefs.GetInt("Prop_" + (x + 1)) > 0);
                Prop[x].Display_Quantity(PlayerPrefs.GetInt("Prop_" + (x + 1)));
            }
        }
    }



    public void Display_Value(int x)
    {
        // Other items hide the use button but leave OpenNumber as it was.
        if (x == 2 || x == 7)
        {
            OpenNumber = x;
            Bag_Open.gameObject.SetActive(true);
        }
        else
        {
            Bag_Open.gameObject.SetActive(false);
        }
        // Example: x = 7 reads Prop_Name[6], Annotation[6] and the sprite Material/Prop_7. An x
        // outside 1..20 is out of range.
        GameControl.isCommentary("道具說明", Prop_Name[x - 1], Annotation[x - 1], "Material/Prop_" + x);
    }

    //使用道具
    public void Open_Bag()
    {
        switch (OpenNumber)
        {
            //冒險背包
            case 2:
                m_BagOpen_Post.gameObject.SetActive(false);
                PlayerPrefs.SetInt("Prop_2", PlayerPrefs.GetInt("Prop_2") - 1);//減少背包
                // Integer Random.Range excludes the max, so this gives 299 to 999 gold.
                int NowMoney = Random.Range(299, 1000);
                PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold") + NowMoney);
                // Potion key 6..11 picks watername[Water_Number - 6], so key 6 names the first entry.
                int Water_Number = Random.Range(6, 12);
                PlayerPrefs.SetInt("Prop_" + Water_Number, PlayerPrefs.GetInt("Prop_" + Water_Number) + 5);
                // Material key 12..17 maps to propname[Prop_Number - 12], ten of it per open.
                int Prop_Number = Random.Range(12, 18);
                PlayerPrefs.SetInt("Prop_" + Prop_Number, PlayerPrefs.GetInt("Prop_" + Prop_Number) + 10);
                // The labels reuse the rolled numbers, so the popup matches the stored rewards;
                // e.g. Water_Number 8 adds five to Prop_8 and names watername[2].
                m_BagOpen_Post.GetOpen(NowMoney, "獲得 5 瓶" + watername[Water_Number - 6], "獲得 10 個" + propname[Prop_Number - 12]);
                m_BagOpen_Post.gameObject.SetActive(true);
                break;
            //瑪娜藥水
            case 7:
                PlayerPrefs.SetInt("Prop_7", PlayerPrefs.GetInt("Prop_7") - 1);//減少瑪娜藥水
                GameControl.ManaTime.ManaAdd();
                break;

        }
        // Runs on every call, including when OpenNumber matched no case.
        GameControl.MusicControl.SEPlay("Buy");
        Mask_GameObj.transform.localPosition = new Vector3(0, -100f, 0f);
        Prop[0].Display_Quantity((PlayerPrefs.GetInt("Gold")));
        // Same redraw as OnEnable, so the used item's count and visibility update at once.
        for (int x = 1; x < Prop.Length; x++)
        {
            if (Prop[x] != null)
            {
                Prop[x].gameObject.SetActive(PlayerPrefs.GetInt("Prop_" + (x + 1)) > 0);
                Prop[x].Display_Quantity(PlayerPrefs.GetInt("Prop_" + (x + 1)));
            }
        }
        // The last one used: the use button hides and the choice is cleared.
        if (PlayerPrefs.GetInt("Prop_" + OpenNumber) <= 0)
        {
            OpenNumber = 0;
            Bag_Open.gameObject.SetActive(false);
        }
        // Called last, so GameControl sees the gold already saved above.
        this.GameControl.Refresh_Gold();
    }


}
