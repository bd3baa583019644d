using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The battle scene's controller: hands itself to the battle, starts the fights, and holds the
/// screen-wide parts (transition cover, gold text, explanation window, camera and map animators).
/// </summary>
public class GameControl : MonoBehaviour
{
	public enum MonsterType { Monster, Boss, Exercise }
	[HideInInspector] public MonsterType isMonsterType;

	//同物件上的管理腳本
	[HideInInspector] public _04_MusicControl MusicControl;
	[HideInInspector] public _05_MapControl MapControl;
	[HideInInspector] public _99_Language Language;
	[HideInInspector] public _13_ManaTime ManaTime;

	[Header("【戰鬥管理腳本】")]
	public _07_BattelControl BT;

	[Header("【動畫】")]
	public Animator CameraRoom;
	public Animator OOO_anim;	//主選單滑入滑出
	public Animator MapBlack;
	public Animator CameraShake;

	[Header("【轉場黑幕】")]
	public GameObject Transitions_Obj;

	[Header("【金幣】")]
	public Text Gold_Text;

	[Header("【說明視窗】")]
	public GameObject Interpretation_Black;
	public Text Commentary_Title;
	public Text Commentary_Text;
	public Text Commentary_Annotation;
	public Image Commentary_img;

	void Awake()
	{
		MusicControl = gameObject.GetComponent<_04_MusicControl>();
		MapControl = gameObject.GetComponent<_05_MapControl>();
		Language = gameObject.GetComponent<_99_Language>();
		ManaTime = gameObject.GetComponent<_13_ManaTime>();
		BT.GameControl = this;
	}

	void Start()
	{
		Refresh_Gold();
		// 每30秒增加一次金幣，增加量等同冒險層級
		InvokeRepeating("Gold_Add", 30, 30);
	}

	/// <summary>
	/// The fight buttons: 0 normal monster, 1 boss, 2 practice, the same number Battel_Go takes.
	/// </summary>
	public void Fight_Go(int Difficult)
	{
		isMonsterType = (MonsterType)Difficult;
		OOO_anim.SetBool("IN", false);
		BT.Battel_Go(Difficult);
	}

	//false = 變暗, true = 變亮
	public void Transitions_B(bool B)
	{
		Transitions_Obj.gameObject.SetActive(!B);
	}

	public void Refresh_Gold()
	{
		Gold_Text.text = "" + PlayerPrefs.GetInt("Gold");
	}

	void Gold_Add()
	{
		PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold") + PlayerPrefs.GetInt("Lv"));
		Refresh_Gold();
	}

	//說明視窗
	public void isCommentary(string x, string y, string z, string w)
	{
		Commentary_Title.text = x;
		Commentary_Text.text = y;
		Commentary_Annotation.text = z;
		Commentary_img.sprite = Resources.Load<Sprite>("Image/" + w);
		Interpretation_Black.gameObject.SetActive(true);
	}
}
