/*
 * Example: 1920x1080 is wider than 3:2, so height decides and the scale is 640/1080, about 0.593.
 * At 1024x768, width decides, giving 960/1024 = 0.9375.
 */
using UnityEngine;

/// <summary>
/// 画面の1ピクセルが NGUI の基準画面 (960x640) の何ピクセルになるか。縦横比の合う方で合わせる。
/// </summary>
public class NGUIUtilAspectCheck
{
	public const float BASE_WIDTH = 960f;
	public const float BASE_HEIGHT = 640f;

	public static float GetScale()
	{
		if( (float)Screen.width / Screen.height > BASE_WIDTH / BASE_HEIGHT ) {
			return BASE_HEIGHT / Screen.height;
		}
		return BASE_WIDTH / Screen.width;
	}
}
