/*
 * Counts a mana value down once per second, shows it in Mana_Text, and hides Mana_Obj when it
 * reaches zero. When the PlayerPrefs key VIP is 999, mana is fixed at 200 with a static label and
 * no countdown.
 */
using UnityEngine;
using UnityEngine.UI;

public class _13_ManaTime : MonoBehaviour
{

    public int m_Mana;
    public Text Mana_Text;
    public GameObject Mana_Obj;
    public GameObject Shackimg;

    void Start()
    {
        if (PlayerPrefs.GetInt("VIP") == 999)
        {
            this.m_Mana = 200;
            this.Mana_Text.text = "<color=#FFC427FF>放題</color>";
            this.Mana_Obj.gameObject.SetActive(true);
            this.Shackimg.gameObject.SetActive(false);
        }
        else
        {
            this.m_Mana = 0;
            this.Mana_Calculation();
            // Mana_second is called by name every second after a one-second delay.
            this.InvokeRepeating("Mana_second", 1, 1);
        }
    }

    /// <summary>
    /// Refills to 200, which is about 200 seconds of countdown; it does nothing when VIP is 999.
    /// </summary>
    public void ManaAdd()
    {
        if (PlayerPrefs.GetInt("VIP") != 999)
        {
            this.m_Mana = 200;
            this.Mana_Obj.gameObject.SetActive(true);
            this.Mana_Calculation();
        }
    }

    public void Mana_second()
    {
        if (this.m_Mana > 0)
        {
            this.m_Mana--;
        }
        else
        {
            // Mana_Obj stays hidden until ManaAdd shows it again.
            this.Mana_Obj.gameObject.SetActive(false);
        }
        this.Mana_Calculation();
    }

    public void Mana_Calculation()
    {
        if (this.m_Mana <= 0)
        {
            this.Mana_Text.text = "0";
        }
        else
        {
            this.Mana_Text.text = "<color=#FFC427FF>" + this.m_Mana + "</color>";
        }
    }
}
