/*
 * On enable, reflects saved progress: star buttons 0..Star-1 become interactable, and the boss
 * button and boss HP panel show at three or more stars. BossHP is shown as a percent text and as a
 * fill.
 */
using UnityEngine;
using UnityEngine.UI;

public class isStar : MonoBehaviour
{
    public GameObject BossBtn_SE;

    public GameObject NotQualified;

    [Header("【Boss剩餘生命比例】")]
    public GameObject BossHP_Cavnas;
    public Image BossHP_Img;
    public Text BossHP_Lave;

    public Button[] StarBtn = new Button[3];

    private void OnEnable()
    {
        NotQualified.gameObject.SetActive(false);
        for (int x = 0; x < 3; x++)
        {
            StarBtn[x].interactable = x < PlayerPrefs.GetInt("Star");
        }

        BossBtn_SE.gameObject.SetActive(PlayerPrefs.GetInt("Star")>=3);
        BossHP_Cavnas.gameObject.SetActive(PlayerPrefs.GetInt("Star")>=3);
        BossHP_Lave.text = PlayerPrefs.GetInt("BossHP")+"%";
        // Divides by 100f, so BossHP 45 gives fill 0.45, where integer division would give 0.
        BossHP_Img.fillAmount = PlayerPrefs.GetInt("BossHP") / 100f;
    }
}
