/*
 * Counts its own Text up from 0 to OverS in ForS steps 0.05 s apart each time it is enabled, then
 * shows OverS exactly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class test2 : MonoBehaviour
{
    public int OverS;
    public int ForS;
    public int TimeS;
    private int Score;
    private Text TT;

    private void OnEnable()
    {
        TT = gameObject.GetComponent<Text>();
        StartCoroutine(JumpNumber());
    }

    private void Update()
    {
    }

    //數字跳動
    public IEnumerator JumpNumber()
    {
        // Example: TimeS 2 adds 0.1 per step, so ForS 10 reaches OverS; Lerp clamps anything above
        // 1.
        float TimeandTime = 0f;
        for (int x = 0; x < ForS; x++)
        {
            // Progress grows by TimeS * the 0.05 s wait per step, whatever the frame rate.
            TimeandTime += TimeS * 0.05f;
            yield return new WaitForSeconds(0.05f);
            TT.text = "" + Mathf.CeilToInt(Mathf.Lerp(0f, OverS, TimeandTime));
        }
        TT.text = "" + OverS;
    }
}
