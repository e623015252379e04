/*
 * Destroys its game object LIFE_TIME seconds after Start, whether or not playback has ended.
 */
using UnityEngine;

/// <summary>
/// 樽の爆発エフェクト。再生し終わったら消える。
/// </summary>
public class BarrelExpEffect : MonoBehaviour
{
	private const float LIFE_TIME = 2.0f;

	private void Start()
	{
		Destroy( gameObject, LIFE_TIME );
	}
}
