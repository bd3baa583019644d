/*
 * Shows a panel that pairs two images with two text lines for one entry; Re_Evolution fills it and
 * opens it, and Close_Evolution hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class isJapan_Evolution : MonoBehaviour {

    public Text Hiragana;
    public Text Katakana;
    public Image H_img;
    public Image K_img;


    public void Re_Evolution(int pass, string x, string xx, string y, string yy) {

        print("編號" + pass);

        // Sprite names are one-based: pass 0 loads "Image/H/1".
        H_img.sprite = Resources.Load<Sprite>("Image/H/" + (pass + 1));
        K_img.sprite = Resources.Load<Sprite>("Image/K/" + (pass + 1));

        Hiragana.text = x + " →      → " + "<color=#FF3636FF>" + xx + "</color>";
        Katakana.text = y + " →      → " + "<color=#FF3636FF>" + yy + "</color>";

        gameObject.SetActive(true);
    }

    public void Close_Evolution() {
        gameObject.SetActive(false);
    }





}
