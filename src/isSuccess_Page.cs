using UnityEngine;
using UnityEngine.UI;

public class isSuccess_Page : MonoBehaviour
{
	public _04_MusicControl MusicControl;
	isSuccess_Achievement[] Achievement = new isSuccess_Achievement[8];
	public Text Correct;
	public GameObject Up_SE;

	void Awake()
	{
		for (int i = 0; i < 8; i++) 
		{
			// The first eight children must carry isSuccess_Achievement in talent order. Talent
			// numbers start at 1.
			Achievement[i] = this.gameObject.transform.GetChild(i).GetComponent<isSuccess_Achievement>();
			Achievement[i].Mosaic();
			Achievement[i].Number = i + 1;
		}
	}


	void OnEnable()
	{
		ReCorrect();
		// The page is placed at this position every time it is enabled.
		this.gameObject.transform.localPosition = new Vector3(0, -300, 0);

		for (int i = 0; i < 8; i++) 
		{
			Achievement[i].Re_News();
			Achievement[i].Consumption();
		}
	}

	/// <summary>
	/// x is a talent number from 1 to 8. This method does not check funds itself; it depends on the
	/// button being disabled when the player cannot pay.
	/// </summary>
	public void isUpgrade(int x)
	{
		string Lv = "Talent"+x+"_Lv";
		// This must stay the same as the formula in Consumption.
		int Cost = 40 + PlayerPrefs.GetInt(Lv) * 15;
		if(PlayerPrefs.GetInt(Lv) < 10)
		{
			PlayerPrefs.SetInt("Correct" , PlayerPrefs.GetInt("Correct") - Cost);		//-錢
			PlayerPrefs.SetInt(Lv , PlayerPrefs.GetInt(Lv) + 1);			//+等級

			Achievement[x-1].Re_News();
			MusicControl.SEPlay("Hearthstone");
			print("升級!!");
			GameObject SE = Instantiate(Up_SE);
			SE.transform.SetParent(Achievement[x-1].Upgrade_Btn.transform);
			SE.transform.localPosition = Vector3.zero;
			SE.transform.localScale = Vector3.one;
			SE.SetActive(true);
		}
		//資料更新完才去做回圈，設定升級按鈕需要的錢
		for (int i = 0; i < 8; i++) {
			Achievement[i].Consumption();
		}
		ReCorrect();	//宣告顯示金錢文字為正確的
	}

	public void ReCorrect()
	{
		Correct.text = "點數 " + PlayerPrefs.GetInt("Correct");
	}
}
