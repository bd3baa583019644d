/*
 * Level-up popup: it turns Ring by -4 degrees about z every frame, shows level x moving to x+1,
 * and hides itself on Closethis.
 */
using UnityEngine;
using UnityEngine.UI;

public class isLvUp : MonoBehaviour
{
    public GameObject Ring;
    public Text UpText;

    private void Update()
    {
        Ring.transform.Rotate(0f, 0f, -4f);
    }

    //顯示升等層數
    public void LevelUP(int x)
    {
        UpText.text = "第 " + x + " 層  >>  第 <color=#FF1818FF>" + (x + 1) + "</color> 層";
    }

    public void Closethis()
    {
        gameObject.SetActive(false);
    }
}
