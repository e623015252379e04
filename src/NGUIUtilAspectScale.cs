/*
 * Call Init only once, because each call multiplies the current scale again. Example: 1024x768 has
 * an aspect of 1.333 against a base of 1.5, so x and y are scaled by 0.889 and z is unchanged.
 */
using UnityEngine;

/// <summary>
/// 基準画面 (960x640) より縦長の画面で、はみ出さないように縮める。
/// </summary>
public class NGUIUtilAspectScale : MonoBehaviour
{
	public void Init()
	{
		float aspect = (float)Screen.width / Screen.height;
		float baseAspect = NGUIUtilAspectCheck.BASE_WIDTH / NGUIUtilAspectCheck.BASE_HEIGHT;
		if( aspect >= baseAspect ) return;
		float rate = aspect / baseAspect;
		Vector3 scale = transform.localScale;
		transform.localScale = new Vector3( scale.x * rate, scale.y * rate, scale.z );
	}
}
