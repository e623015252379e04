/*
 * Empty MonoBehaviour with no fields or behaviour.
 */
using UnityEngine;

public class PSP2FullScreenMoviePlayer : MonoBehaviour
{
}
