/*
 * Marks one shop item as affordable or not from its PlayerPrefs balances. Each price label turns
 * white or light red, and the buy button is enabled only when both prices are covered.
 */
using UnityEngine;
using UnityEngine.UI;


public class isShop_Commodity : MonoBehaviour {

    [Header("【此商品中文名稱】")]
    public string CommoditName;                     //此商品名稱
    [Header("【此商品代號與數量】")]
    public string Commodity_Text;                   //取得此商品的代號
    public int Commodity_Quantity;                  //每單次購買可得數量


    /// <summary>
    /// price_Text01 is the on-screen label; price_Text_1 is the PlayerPrefs key of the currency it
    /// charges.
    /// </summary>
    [Header("【價格1】")]
    public Text price_Text01;                    //售價貨幣，若有複數請分別取名
    public string price_Text_1;                     //售價貨幣，若有複數請分別取名
    public int price_Money_1;                       //需求的貨幣量

    [Header("【價格2】")]
    public Text price_Text02;                    //售價貨幣，若有複數請分別取名
    public string price_Text_2;                     //售價貨幣，若有複數請分別取名
    public int price_Money_2;                       //需求的貨幣量

    [Header("【購買按鈕】")]
    public Button Buy_Btn;                          //此商品購買按鈕



    public void Refresh() {

        if (PlayerPrefs.GetInt(price_Text_1) >= price_Money_1) {
            price_Text01.color = Color.white;
        }
        else {
            price_Text01.color = new Color(1, 0.3f, 0.3f, 1);
        }

        // A single-price item leaves this label null and skips the tint.
        if (price_Text02 != null) {
            if (PlayerPrefs.GetInt(price_Text_2) >= price_Money_2) {
                price_Text02.color = Color.white;
            }
            else {
                price_Text02.color = new Color(1, 0.3f, 0.3f, 1);
            }
        }



        // The button tests both prices even for a single-price item; with price_Money_2 at 0, the
        // second test passes for any balance of zero or more.
        if (PlayerPrefs.GetInt(price_Text_1) >= price_Money_1 && PlayerPrefs.GetInt(price_Text_2) >= price_Money_2) {
            Buy_Btn.interactable = true;
        }
        else {
            Buy_Btn.interactable = false;
        }

        

    }




}
