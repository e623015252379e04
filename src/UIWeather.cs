/*
 * Shows a weather icon that slides into place. Open instantiates the prefab, and Init binds the
 * anchor to the given camera when one is passed, restarts the slide tween, adds UIFooterInfomation
 * to the tweened object and picks an icon. Start then removes only this component and leaves the
 * object on screen.
 */
using UnityEngine;

public class UIWeather : MCView
{
	private static readonly string[] WEATHER = new string[3]{"Icon_Weather_Cloud", "Icon_Weather_Sunny", "Icon_Weather_Rain"};
	
	public static UIWeather Open(Camera root)
	{
		GameObject original = MCSceneAssets.Load("Common/UIWeather");
		
		GameObject wnd = original as GameObject;
		wnd = MonoBehaviour.Instantiate(wnd) as GameObject;

		UIWeather content = wnd.AddComponent<UIWeather>();
		content.Init(root);
		return content;
	}

	private void Init(Camera root)
	{
		// rootを設定しておく.
		if( root != null )
		{
			UIAnchor UIAnchor = this.transform.GetComponentInChildren<UIAnchor>();
			UIAnchor.uiCamera = root;
		}

		// TweenPositionの初期化.
		TweenPosition tween = this.transform.GetComponentInChildren<TweenPosition>(); 
		tween.Reset();
		tween.Play(true);

		UIFooterInfomation infomation = tween.gameObject.AddComponent<UIFooterInfomation>();
		infomation.Init();

		this.InitInternalSprite();
		this.InitWeather();
	}

	// Use this for initialization
	void Start()
	{
		// 参照を取り出して、自身を削除する.
		MonoBehaviour.Destroy(this);
	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	private void InitWeather()
	{
		// The integer Random.Range excludes its upper bound, so the index is 0, 1 or 2, with each
		// icon equally likely.
		string spriteName = WEATHER[Random.Range(0, WEATHER.Length)];
		Sprites["Icon_Weather"].spriteName   = spriteName;
		Sprites["Icon_Weather"].MakePixelPerfect();
	}
}
