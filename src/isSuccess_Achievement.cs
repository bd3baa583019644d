/*
 * Shows one talent's level and total bonus, and enables its upgrade button only when the saved
 * Correct points cover the cost. Mosaic must run before Re_News, because it wires up the icon,
 * text and button from children 0, 1 and 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class isSuccess_Achievement : MonoBehaviour {

	[HideInInspector]public int Number;	//此天賦的編號

	[Header("【天賦每個等級的增額】")]
	public int Add;

	[Header("【升級的文字敘述&按鈕】")]
	Button Upgrade_icon;	//天賦的圖示
	Text Upgrade_Text;	//升級說明
	public Button Upgrade_Btn;	//升級按鈕

	[Header("【升級所消耗的答題值】")]
	public Text Upgrade_Money;

	public string[] Inner_text = new string[3];


	public void Mosaic()
	{
		Upgrade_icon = this.gameObject.transform.GetChild(0).GetComponent<Button>();
		Upgrade_Text = this.gameObject.transform.GetChild(1).GetComponent<Text>();
		Upgrade_Btn = this.gameObject.transform.GetChild(2).GetComponent<Button>();
	}

	public void Re_News()
	{
		int x = PlayerPrefs.GetInt("Talent" + Number + "_Lv");	//呼叫這天賦目前等級並宣告此局部變數
		int y = 0;
		if(x == 10)
		{
			// Maximum level adds a flat bonus of 5, so with Add set to 3 a level-10 talent shows
			// 35.
			y = 5;
		}

		Upgrade_Text.text = Inner_text[0] + x + "\n" + Inner_text[1] + ((Add * x) + y) + Inner_text[2];	//宣告這天賦目前東西，看字面上串起來為了做顯示
		if(x >= 10)
		{
			Upgrade_icon.interactable = false;
			Upgrade_Btn.gameObject.SetActive(false);
		}
	}

	public void Consumption()
	{
		// The cost rises by 15 per level from a base of 40, so level 2 costs 70.
		int Cost = 40 + PlayerPrefs.GetInt("Talent" + Number + "_Lv") * 15;	//升級消耗的金額， 每升一級需要探15題 ， 剛開始基礎是40 喔
		Upgrade_Btn.interactable = PlayerPrefs.GetInt("Correct") >= Cost;	//如果我身上的金幣大於升級金額就可以升級囉~
		Upgrade_Money.text = "" + Cost;	//把升級要的錢秀在升級按鈕上
	}
}
