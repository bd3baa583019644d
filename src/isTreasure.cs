using UnityEngine;

/// <summary>
/// A monster's loot: the first calls roll gold, one potion and one material from the prefab's values;
/// Save_this adds what was rolled, and the doubled calls show twice the rolled numbers.
/// </summary>
public class isTreasure : MonoBehaviour
{
    [Header("【金幣基本量】")]
    public int Gold;
    [Header("【藥水與材料最多幾個】")]
    public int Water_Max;
    public int Prop_Max;

    private string[] Name_Water = { "紅色藥水", "黃色藥水", "白色藥水", "瑪娜藥水", "龍炎藥劑", "龜甲藥劑", "神樹藥劑", "蛇毒藥劑" };
    private string[] Name_Prop = { "雪球", "雷汀格鎖鍊", "魔物黏液", "巨人骸骨", "伊茲娜葉", "賢者之石" };

    int m_Gold;
    int Water;          //Prop_4 ~ Prop_11
    int Water_Count;
    int Prop;           //Prop_12 ~ Prop_17
    int Prop_Count;

    //MVP的金幣較多
    public int isGold(bool Double, bool MVP)
    {
        if (!Double)
        {
            m_Gold = Mathf.CeilToInt(Gold * Random.Range(0.8f, 1.2f) * (MVP ? 3 : 1));
        }
        return Double ? m_Gold * 2 : m_Gold;
    }

    public string isWater(bool Double)
    {
        if (!Double)
        {
            Water = Random.Range(4, 12);
            Water_Count = Random.Range(1, Water_Max + 1);
        }
        return "獲得 " + (Double ? Water_Count * 2 : Water_Count) + " 瓶" + Name_Water[Water - 4];
    }

    public string isProp(bool Double)
    {
        if (!Double)
        {
            Prop = Random.Range(12, 18);
            Prop_Count = Random.Range(1, Prop_Max + 1);
        }
        return "獲得 " + (Double ? Prop_Count * 2 : Prop_Count) + " 個" + Name_Prop[Prop - 12];
    }

    //存入金幣與道具
    public void Save_this()
    {
        PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold") + m_Gold);
        PlayerPrefs.SetInt("Prop_" + Water, PlayerPrefs.GetInt("Prop_" + Water) + Water_Count);
        PlayerPrefs.SetInt("Prop_" + Prop, PlayerPrefs.GetInt("Prop_" + Prop) + Prop_Count);
    }
}
