/*
 * Attaches to an object but runs no logic, since both Unity callbacks are empty.
 */
using UnityEngine;

public class isLose : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
    }
}
