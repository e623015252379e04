/*
 * Carries one serialized animation duration, 0.1 by default, with no behaviour of its own.
 */
using UnityEngine;

public class DialogControl : MonoBehaviour
{
    public float AnimTime = 0.1f;
}
