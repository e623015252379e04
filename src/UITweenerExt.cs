/*
 * Copies tween settings from one TweenAlpha onto another GameObject, reusing a TweenAlpha already
 * there or adding one. The public method copies the common UITweener settings and then the alpha
 * range.
 */
using UnityEngine;

public static class UITweenerExt {
	private static Tweener GetTweener<Tweener>(GameObject obj) where Tweener : UITweener {
		Tweener tweener = obj.GetComponent<Tweener>();
		// Reuses an existing tweener so repeated copies do not stack several components on one
		// object.
		if( tweener == null ) tweener = obj.AddComponent<Tweener>();
		return tweener;
	}
	public static TweenAlpha CopyTweener( this TweenAlpha src, GameObject destObj ) {
		TweenAlpha tweener = GetTweener<TweenAlpha>( destObj );
		CopyTweener( src, tweener );
		tweener.from = src.from;
		tweener.to   = src.to;
		return tweener;
	}
	private static void CopyTweener( this UITweener src, UITweener dest ) {
		dest.method               = src.method;
		dest.style                = src.style;
		dest.animationCurve       = src.animationCurve;
		dest.ignoreTimeScale      = src.ignoreTimeScale;
		dest.delay                = src.delay;
		dest.duration             = src.duration;
		dest.steeperCurves        = src.steeperCurves;
		dest.tweenGroup           = src.tweenGroup;
		// The copy reports to the same receiver and callback as the source.
		dest.eventReceiver        = src.eventReceiver;
		dest.callWhenFinished     = src.callWhenFinished;
		
	}
}
