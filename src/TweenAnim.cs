using UnityEngine;

/// <summary>
/// UITweenラッパー
/// </summary>
public class TweenAnim
{
	/// <summary>
	/// 透過　フェードアウト
	/// </summary>
	public static TweenAlpha AlphaOut( GameObject obj, float delay, float duration )
	{
		return AlphaTween( obj, delay, duration, 1f, 0f );
	}

	/// <summary>
	/// 透過　フェードイン
	/// </summary>
	public static TweenAlpha AlphaIn( GameObject obj, float delay, float duration )
	{
		return AlphaTween( obj, delay, duration, 0f, 1f );
	}


	/// <summary>
	/// 透過　汎用処理
	/// </summary>
	public static TweenAlpha AlphaTween( GameObject obj, float delay, float duration, float fromAlpha, float toAlpha )
	{
		// Reuses an existing TweenAlpha on the object, so its other settings carry over from
		// earlier use.
		TweenAlpha tw = GetTA( obj );

		tw.delay = delay;
		tw.duration = duration;
		tw.from = fromAlpha;
		tw.to = toAlpha;

		Play( tw );

		return tw;
	}


	/// <summary>
	/// 座標移動　汎用処理
	/// </summary>
	public static TweenPosition Slide( GameObject obj, float delay, float duration, bool reverse = false )
	{
		// From and to are not set here; the positions already on the component are used.
		TweenPosition tw = GetTP( obj );

		tw.delay = delay;
		tw.duration = duration;
		
		// reverse plays from "to" back to "from".
		Play( tw, !reverse );

		return tw;
	}



	/// <summary>
	/// アニメ再生
	/// </summary>
	public static void Play( UITweener uiT, bool forward = true )
	{
		// ゲームポーズ / カットイン関係
		uiT.ignoreTimeScale = true;

		// 再生前に初期化し、途中停止の可能性もあるため毎回ONにしてプレイ
		uiT.enabled = true;	
		// Reset rewinds before Play, so a tween stopped halfway restarts from the beginning rather
		// than resuming.
		uiT.Reset();		
		uiT.Play( forward );
	}

	/// <summary>
	/// アニメ停止
	/// </summary>
	public static void Stop( UITweener uiT )
	{
		uiT.enabled = false;
	}


	/// <summary>
	/// TweenAlpha 取得系
	/// </summary>
	public static TweenAlpha GetTA( GameObject obj )
	{
		TweenAlpha tw = obj.GetComponent<TweenAlpha>();
		if ( tw != null )	return tw;

		return obj.AddComponent<TweenAlpha>();
	}

	/// <summary>
	/// TweenPosition 取得系
	/// </summary>
	public static TweenPosition GetTP( GameObject obj )
	{
		TweenPosition tw = obj.GetComponent<TweenPosition>();
		if ( tw != null ) return tw;

		return obj.AddComponent<TweenPosition>();
	}


}
