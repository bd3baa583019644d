/*
 * Runs a shop panel with ten commodity slots, refreshed in two groups (indexes 0 to 5 and 6 to 9)
 * each time the panel is enabled and again after a purchase. A purchase moves amounts between the
 * PlayerPrefs counters named by the chosen slot. It then calls Refresh_Gold, plays a sound and
 * re-shows a confirmation popup. isDescription swaps in one of four fixed description texts.
 */
using UnityEngine;
using UnityEngine.UI;

public class isShop : MonoBehaviour {

    GameControl GameControl;
       
    public GameObject Shop_GameObj;
    public GameObject Buy_OK;

    public Text Buy_OK_Text;
    public Text VIP_Description;

    public isShop_Commodity[] Commodity = new isShop_Commodity[10];

    string[] VD = new string[] {

        "<size=33>購買<color=#F6FF63FF>移除廣告</color>：</size>" +
        "\n\n1.移除遊戲內的所有廣告！" +
        "\n2.戰鬥獲勝所得到的金幣與道具直接加倍！" +
        "\n3.瑪娜藥水常駐，喝到飽！" +
        "\n4.戰鬥中可使用女王蜂！",

        "<size=33>購買<color=#F6FF63FF>支持禮包</color>：</size>" +
        "\n\n感謝您的行動支持，我們將回饋您冒險背包3個作為謝禮！" ,

        "<size=33>購買<color=#F6FF63FF>贊助禮包</color>：</size>" +
        "\n\n感謝您對我們的贊助與鼓勵，希望這個遊戲能幫助到您學習喔，另外，我們將回饋您冒險背包15個作為謝禮！",

        "<size=33>購買<color=#F6FF63FF>乾爹/乾媽禮包</color>：</size>" +
        "\n\n感謝您對我們的認養(?)，小小工作室有了您的協助，讓我們得以生存，我們會持續開發學習遊戲的，請收下這40個冒險背包吧！"
    };
    

    //-------------------------------------

    void Awake() {
        GameControl = GameObject.Find("GameControl").GetComponent<GameControl>();
    }

    void OnEnable() {
        Shop_GameObj.transform.localPosition = new Vector3(800, 24, 0);
        Gold_Commodity();
        Bottel_Commodity();
    }

    //-------------------------------------  改版

    public void Gold_Commodity() {
        for (int x = 0; x < 6; x++) {
            Commodity[x].Refresh();
        }
    }

    //------------------------

    public void Bottel_Commodity() {

        for (int x = 6; x < 10; x++) {
            Commodity[x].Refresh();
        }
    }

    //-----------------------------

    public void isBuy(int Number) {
        // Nothing checks the balance here. The commodity's Refresh sets the buy button's
        // interactable state from these same counters, and a call made with too small a balance
        // drives a counter negative.
        string T1 = Commodity[Number].price_Text_1;
        PlayerPrefs.SetInt(T1, PlayerPrefs.GetInt(T1) - Commodity[Number].price_Money_1);

        string T2 = Commodity[Number].price_Text_2;
        PlayerPrefs.SetInt(T2, PlayerPrefs.GetInt(T2) - Commodity[Number].price_Money_2);

        string T3 = Commodity[Number].Commodity_Text;
        PlayerPrefs.SetInt(T3, PlayerPrefs.GetInt(T3) + Commodity[Number].Commodity_Quantity);

        // Index 5 passes both tests, so buying it refreshes all ten slots.
        if (Number < 6) { Gold_Commodity(); }
        if (Number > 4) { Bottel_Commodity(); }

        GameControl.Refresh_Gold();
        GameControl.MusicControl.SEPlay("Buy");

        Buy_OK_Text.text = "購買成功，" + Commodity[Number].CommoditName + "擁有" + "<color=#4DFF55FF>" + PlayerPrefs.GetInt(T3) + "</color>" + "個!";
        // Turning the popup off before turning it on makes it enable again even while it is
        // already shown.
        Buy_OK.gameObject.SetActive(false);
        Buy_OK.gameObject.SetActive(true);
    }

    //--------------------------

    public void isDescription(int x) {

        // x must be 0 to 3, the four entries of VD.
        GameControl.MusicControl.SEPlay("Touch2");
        VIP_Description.text = VD[x];
    }


}
