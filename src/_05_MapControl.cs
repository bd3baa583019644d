/*
 * Shows the one battle map at index x and hides all the others.
 */
using UnityEngine;

public class _05_MapControl : MonoBehaviour
{
    [Header("【四張戰鬥地圖】")]
    public GameObject[] Map = new GameObject[4];

    //顯示第x張地圖，其餘隱藏
    public void Map_Re(int x)
    {
        for (int i = 0; i < Map.Length; i++)
        {
            Map[i].gameObject.SetActive(i == x);
        }
    }
}
