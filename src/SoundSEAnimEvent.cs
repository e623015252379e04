/*
 * Passes a sound effect request to the SE player of the app's SoundMng, reached through
 * AppMng.Inst; Start and Update do nothing.
 */
using UnityEngine;

public class SoundSEAnimEvent : MonoBehaviour
{
	//---------------------------------------------
	/**
	 *  SE再生
	 */
	public void SoundSEPlay( SoundDefine.SE se )
	{
		AppMng.Inst.SoundMng.SE.Play( se );
	}

	//---------------------------------------------
	/**
	 *  起動時呼び出し
	 */
	private void Start()
	{
		// 何もしない
	}

	//---------------------------------------------
	/**
	 *  毎フレーム呼び出し
	 */
	private void Update()
	{
		// 何もしない
	}
}
