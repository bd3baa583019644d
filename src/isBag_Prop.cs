/*
 * Shows an item count in the Text on its second child, which is looked up on the first call and
 * then cached.
 */
using UnityEngine;
using UnityEngine.UI;

public class isBag_Prop : MonoBehaviour
{
    private Text thisQuantity;

    public void Display_Quantity(int x)
    {
        if (thisQuantity == null)
        {
            thisQuantity = gameObject.transform.GetChild(1).gameObject.GetComponent<Text>();
        }
        thisQuantity.text = "" + x;
    }
}
