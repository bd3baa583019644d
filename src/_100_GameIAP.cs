/*
 * Shows the reward panel this component sits on after a purchase or a social-page visit, with one
 * icon and a message chosen by a numeric code. It also decides what closing the panel does:
 * BuySuccess sets GoHome, and ClosePage reads it later.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// 遊戲內使用的IAP
/// </summary>
public class _100_GameIAP : MonoBehaviour
{
    public GameObject VIP_img;
    public GameObject Bug_img;
    public GameObject Gold_img;
    public Text PromptText;

    /// <summary>
    /// True only after the VIP purchase (code 1), so that closing the panel loads the Home scene
    /// instead of just hiding it.
    /// </summary>
    bool GoHome;

    /// <summary>
    /// 1:IAPVIP 2:Donate_30 3:Donate_120 4:Donate_300 5:GoToFB 6:GoToIG
    /// </summary>
    public void BuySuccess(int x)
    {
        // All three icons are hidden first so that exactly one is visible for codes 1 to 6. Any
        // other code shows the panel with no icon and keeps the previous text and GoHome.
        VIP_img.gameObject.SetActive(false);
        Bug_img.gameObject.SetActive(false);
        Gold_img.gameObject.SetActive(false);

        switch (x)
        {
            case 1:
                print("購買移除廣告成功!");
                VIP_img.gameObject.SetActive(true);
                PromptText.text = "已移除廣告，即將返回首頁！";
                GoHome = true;
                break;

            case 2:
                print("購買支持禮包成功!");
                Bug_img.gameObject.SetActive(true);
                PromptText.text = "獲得 <color=#76FFAAFF>冒險背包</color> 3 個";
                GoHome = false;
                break;

            case 3:
                print("購買贊助禮包成功!");
                Bug_img.gameObject.SetActive(true);
                PromptText.text = "獲得 <color=#76FFAAFF>冒險背包</color> 15 個";
                GoHome = false;
                break;

            case 4:
                print("購買乾爹禮包成功!");
                Bug_img.gameObject.SetActive(true);
                PromptText.text = "獲得 <color=#76FFAAFF>冒險背包</color> 40 個";
                GoHome = false;
                break;

            case 5:
                print("前往FB獎勵!");
                Gold_img.gameObject.SetActive(true);
                PromptText.text = "獲得 <color=#76FFAAFF>金幣</color> 1000 個";
                GoHome = false;
                break;

            case 6:
                print("前往IG獎勵!");
                Gold_img.gameObject.SetActive(true);
                PromptText.text = "獲得 <color=#76FFAAFF>金幣</color> 1000 個";
                GoHome = false;
                break;
        }

        // The panel activates itself, so callers can invoke this while it is hidden without
        // enabling it first.
        gameObject.SetActive(true);
    }

    public void ClosePage()
    {
        if (GoHome)
        {
            UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("Home");
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
