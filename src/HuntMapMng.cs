/*
 * Prepares a hunt map. Init turns on linear fog from 30 to 150 units and moves every child whose
 * name contains "Ground", including inactive ones, onto layer 8. Destroying the component turns
 * the fog off again.
 */
using UnityEngine;

/// <summary>
/// ハントのマップ。マップにフォグを掛け、地面 ("Ground" を名前に含む物) を地面レイヤーにする
/// (犬などが下向きの Ray で地面の高さを取る)。
/// </summary>
public class HuntMapMng : MonoBehaviour
{
	public const int GROUND_LAYER = 8;
	private const float FOG_START = 30.0f;
	private const float FOG_END = 150.0f;
	private static readonly Color FOG_COLOR = new Color( 0.2f, 0.2f, 0.25f, 1.0f );

	public int Stage { get; private set; }
	public GameObject Map { get; private set; }

	public void Init( int stage, GameObject map )
	{
		Stage = stage;
		Map = map;
		new FogMng().Fog( true ).Mode( FogMode.Linear ).Distance( FOG_START, FOG_END ).Color( FOG_COLOR );
		foreach( Transform t in map.GetComponentsInChildren<Transform>( true ) ) {
			if( t.name.Contains( "Ground" ) ) t.gameObject.layer = GROUND_LAYER;
		}
	}

	private void OnDestroy()
	{
		new FogMng().Fog( false );
	}
}
