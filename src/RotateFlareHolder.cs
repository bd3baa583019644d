/*
 * Spins this object each frame about three local axes at 60, 30 and 12 degrees per second.
 */
using UnityEngine;

public class RotateFlareHolder : MonoBehaviour
{
    void Update()
    {
        //旋轉
        transform.Rotate(Vector3.down * Time.deltaTime * 60f);
        transform.Rotate(Vector3.left * Time.deltaTime * 30f);
        transform.Rotate(Vector3.back * Time.deltaTime * 12f);
    }
}
