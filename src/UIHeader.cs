using UnityEngine;

/// <summary>
/// ヘッダー: the player's HP with the time to the next recovery, and the recover button
/// (DidTapRecover). The labels follow the player data while isUpdate is set.
/// </summary>
public class UIHeader : MonoBehaviour
{
	public static UIHeader SharedInstance { get; private set; }

	[SerializeField] private UILabel	_LabelHP;		// HP / 最大HP
	[SerializeField] private UILabel	_LabelTime;		// 次の回復まで

	public bool isUpdate { get; set; }

	// 回復ボタン: 回復ショップを開き、閉じるまで表示を止める
	public void DidTapRecover()
	{
		UIRecoverShop shop = UIRecoverShop.Open();
		if( shop == null )
		{
			return;
		}
		isUpdate = false;
		shop.DidClose += () =>
		{
			isUpdate = true;
		};
	}

	private void Awake()
	{
		SharedInstance = this;
		isUpdate = true;
	}

	private void Update()
	{
		if( !isUpdate )
		{
			return;
		}
		PlayerInfo player = GameMng.Inst.PlayerInfo;
		_LabelHP.text = player.HP.ToString() + "/" + player.HPMax.ToString();
		int sec = Mathf.FloorToInt( player.RestTime );
		_LabelTime.text = ( sec / 60 ).ToString( "00" ) + ":" + ( sec % 60 ).ToString( "00" );
	}

	private void OnDestroy()
	{
		if( SharedInstance == this )
		{
			SharedInstance = null;
		}
	}
}
