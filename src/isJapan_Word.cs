/*
 * Holds one kana cell. Getthis caches the Texts on children 0 to 2 and the button on child 3, and
 * PassValue writes hiragana, katakana and romaji into them, so Getthis must run first.
 */
using UnityEngine;
using UnityEngine.UI;

public class isJapan_Word : MonoBehaviour
{
    private Text Hiragana;
    private Text Katakana;
    private Text Roma;
    [HideInInspector]
    public Button Evolution_Btn;
    public void Getthis()
    {
        Hiragana = gameObject.transform.GetChild(0).GetComponent<Text>();
        Katakana = gameObject.transform.GetChild(1).GetComponent<Text>();
        Roma = gameObject.transform.GetChild(2).GetComponent<Text>();
        Evolution_Btn = gameObject.transform.GetChild(3).GetComponent<Button>();
    }

    public void PassValue(string a, string b, string c)
    {
        Hiragana.text = "" + a;
        Katakana.text = "" + b;
        Roma.text = "" + c;
    }
}
