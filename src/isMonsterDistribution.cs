/*
 * Picks a random normal monster for a level: it gathers the indices of non-null monsters with
 * m_Appear <= Lv < m_NoAppear and returns one of them.
 */
using System.Collections.Generic;
using UnityEngine;

public class isMonsterDistribution : MonoBehaviour
{

    //一般怪物編組
    [Header("【一般怪物】")]
    //一般怪
    public Monster[] Normal_Monster;

    [Header("【練習的怪物】")]
    public Monster Monster_017;

    public int Call_Normal_Monster(int Lv)
    {
        List<int> Add_Number = new List<int>();
        for (int x = 0; x < Normal_Monster.Length; x++)
        {
            if (Normal_Monster[x] != null)
            {
                if (Normal_Monster[x].m_Appear <= Lv && Normal_Monster[x].m_NoAppear > Lv)
                {
                    Add_Number.Add(x);
                    print(Normal_Monster[x].Name_Monster + "符合資格!");
                }
            }
        }

        // Integer Random.Range excludes Count, so every collected index can be picked. An empty
        // list makes this indexing throw.
        return Add_Number[Random.Range(0, Add_Number.Count)];
    }
}
