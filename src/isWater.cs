/*
 * Battle potion menu over the object's first eight child buttons, where button x stands for saved
 * key Prop_(4+x). OnEnable shows the buttons with at least one left, always hides the mana potion
 * slot, and shows isNull when nothing else is shown. Drinking takes the key number, passes it to
 * BattelControl.Option_Use_Drink, lowers the saved count and restarts the matching WaterSE effect.
 */
using UnityEngine;
using UnityEngine.UI;

public class isWater : MonoBehaviour
{
    public _07_BattelControl BattelControl;

    /// <summary>
    /// Filled in Awake; the child order must match Name_Water and WaterSE.
    /// </summary>
    private Button[] the_Water = new Button[8];
    public GameObject isNull;
    //藥水名稱
    private string[] Name_Water = { "紅色藥水", "黃色藥水", "白色藥水", "瑪娜藥水", "龍炎藥劑", "龜甲藥劑", "神樹藥劑", "蛇毒藥劑" };

    [Header("【藥水特效】")]
    //0 紅色藥水
    //1 黃色藥水
    //2 白色藥水
    //3 瑪娜藥水
    //4 龍炎藥劑
    //5 龜甲藥劑
    //6 神樹藥劑
    //7 蛇毒藥劑
    public GameObject[] WaterSE = new GameObject[8];

    private void Awake()
    {
        for (int x = 0; x < 8; x++)
        {
            the_Water[x] = this.gameObject.transform.GetChild(x).GetComponent<Button>();
        }
    }

    private void OnEnable()
    {
        isNull.gameObject.SetActive(true);
        for (int x = 0; x < the_Water.Length; x++)
        {
            bool Exist = PlayerPrefs.GetInt("Prop_" + (4 + x)) >= 1;
            // Slot 3 (Prop_7, mana) stays hidden whatever its count and never clears isNull.
            if (x == 3)
            {
                Exist = false;
                the_Water[x].gameObject.SetActive(false);
            }
            else
            {
                the_Water[x].gameObject.SetActive(Exist);
            }
            // Labels are written for hidden buttons too; e.g. x = 0 shows the Prop_4 count.
            the_Water[x].transform.GetChild(0).GetComponent<Text>().text = Name_Water[x] + "\n<size=15>(" + PlayerPrefs.GetInt("Prop_" + (4 + x)) + ")</size>";
            if (Exist)
            {
                isNull.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// x is the key number 4..11. A 7 matches no case, so only WaterSE[3] is retriggered, and
    /// values outside 4..11 fall outside the WaterSE range.
    /// </summary>
    public void Drinking(int x)
    {
        switch (x)
        {
            case 4:
                BattelControl.Option_Use_Drink(4);
                PlayerPrefs.SetInt("Prop_4", PlayerPrefs.GetInt("Prop_4") - 1);
                break;
            case 5:
                BattelControl.Option_Use_Drink(5);
                PlayerPrefs.SetInt("Prop_5", PlayerPrefs.GetInt("Prop_5") - 1);
                break;
            case 6:
                BattelControl.Option_Use_Drink(6);
                PlayerPrefs.SetInt("Prop_6", PlayerPrefs.GetInt("Prop_6") - 1);
                break;
            case 8:
                BattelControl.Option_Use_Drink(8);
                PlayerPrefs.SetInt("Prop_8", PlayerPrefs.GetInt("Prop_8") - 1);
                break;
            case 9:
                BattelControl.Option_Use_Drink(9);
                PlayerPrefs.SetInt("Prop_9", PlayerPrefs.GetInt("Prop_9") - 1);
                break;
            case 10:
                BattelControl.Option_Use_Drink(10);
                PlayerPrefs.SetInt("Prop_10", PlayerPrefs.GetInt("Prop_10") - 1);
                break;
            case 11:
                BattelControl.Option_Use_Drink(11);
                PlayerPrefs.SetInt("Prop_11", PlayerPrefs.GetInt("Prop_11") - 1);
                break;
        }
        // Turning it off and then on restarts the effect even if the same potion was just used.
        WaterSE[x - 4].gameObject.SetActive(false);
        WaterSE[x - 4].gameObject.SetActive(true);
    }
}
