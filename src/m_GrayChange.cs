using UnityEngine;

/// <summary>
/// The camera's gray-out effect: 0 is full colour, 1 fully gray. Drawing it is the renderer's work,
/// which is not part of these scripts; this holds the amount the defeat fades in.
/// </summary>
public class m_GrayChange : MonoBehaviour
{
    public float grayScaleAmount;
}
