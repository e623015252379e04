/*
 * Shows a pop-up with a number from the UIUseEnergy prefab that fades out over one second after
 * the given delay, then destroys itself.
 */
using UnityEngine;

public class UIAddEnergy : MonoBehaviour, System.IDisposable {
    public static UIAddEnergy Open(int val, float delay) {
		GameObject   obj = Instantiate( MCSceneAssets.Load("Common/UIUseEnergy") as GameObject ) as GameObject;
		UIAddEnergy ret = obj.AddComponent<UIAddEnergy>();
		ret.Init(val, delay);
		return ret;
	}
	public void Dispose()
	{
		Destroy(gameObject);
	}
	private void Init(int val, float delay)
	{
		UILabel label = transform.GetComponentInChildren<UILabel>();
		label.text = val.ToString();
		
		TweenAlpha tw = gameObject.AddComponent<TweenAlpha>();
		tw.duration = 1.0f;
		tw.delay = delay;
		tw.from = 1.0f;
		tw.to = 0.0f;
		tw.ignoreTimeScale = false;
		tw.eventReceiver = gameObject;
		// The tween calls onAnimEnd when it finishes, and onAnimEnd destroys the object, so the
		// returned instance cannot be used after the fade.
		tw.callWhenFinished = "onAnimEnd";

		tw.Reset();
		tw.Play(true);

		// The panel starts fully transparent.
		GetComponent<UIPanel>().alpha = 0;
	}
	void Start()
	{
	}
	void Update()
	{
	}
	private void onAnimEnd() {
		Dispose();
	}
}
