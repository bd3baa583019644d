/*
 * Shows a bag's rewards in three texts: the gold amount, then the potion line and the material
 * line.
 */
using UnityEngine;
using UnityEngine.UI;

public class isBagOpen : MonoBehaviour
{

    public Text[] isGet = new Text[3];
    public void GetOpen(int x, string y, string z)
    {
        isGet[0].text = "獲得 " + x + " 個金幣";//隨機金幣
        isGet[1].text = y;//藥水
        isGet[2].text = z;//材料
    }
}
