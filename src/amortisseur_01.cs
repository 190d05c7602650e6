/*
 * Sets groundTouch while it stays in any trigger and clears it on leaving any trigger.
 */
using UnityEngine;

public class amortisseur_01 : MonoBehaviour
{
    public bool groundTouch;

    void OnTriggerStay(Collider other)
    {
        groundTouch = true;
    }

    void OnTriggerExit(Collider other)
    {
        groundTouch = false;
    }
}
