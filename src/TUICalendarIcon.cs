/*
 * Sets up one calendar day cell: the day-number sprite, the item or card image drawn through the
 * shared ItemIconAtlas, and a frame mask chosen by present type. Campaign cells use sprite names
 * with the _SB suffix. GetStampIcon and SetActiveStamp expose the serialized stamp object, so
 * TUICalendar can pre-stamp past days and animate the current one.
 */
using UnityEngine;
using ZALDENEX.Net;

public class TUICalendarIcon : MCView
{
	[SerializeField]
	private GameObject _StampObject;

	private ItemIconAtlas m_ItemIconAtlas;

	public TUICalendarIcon()
	{

	}

	public void Init( ItemIconAtlas itemIconAtlas, int idx, int type, int templateID, bool isCampaign )
	{
		InitInternalSprite();
		m_ItemIconAtlas = itemIconAtlas;
		
		//スタンプ日付テキスト初期化
		if( !isCampaign ){
			// The day text is 1-based, so idx 0 uses sprite text_01, or text_01_SB for a campaign
			// cell.
			Sprites[ "Text_day" ].spriteName = "text_" + (idx + 1 ).ToString("00");
		} else {
			Sprites[ "Text_day" ].spriteName = "text_" + (idx + 1 ).ToString("00") + "_SB";
		}
		
		//カードアイテムアイコン初期化
		Sprites["Icon"].enabled = false;
		Sprites["Card"].enabled = false;
		m_ItemIconAtlas.SetSprite( Sprites[ "Icon" ], Sprites[ "Card" ], type, templateID , CardResourceDefine.ESpriteType.eCard  );

		// キャラカードの場合、フレーム画像のマスクをONにしない
		switch( (ServerDefine)type ){ 
			case ServerDefine.PRESENT_TYPE_CARD:
				Sprites[ "Mask" ].enabled = false;
				break;
			case ServerDefine.PRESENT_TYPE_EQUIP:
				Sprites[ "Mask" ].enabled = true;
				Sprites[ "Mask" ].spriteName = "icon_mask" + (isCampaign?"_SB":string.Empty) +"_Gear";
				break;
			default:
				Sprites[ "Mask" ].enabled = true;			
				Sprites[ "Mask" ].spriteName = "icon_mask" + (isCampaign?"_SB":string.Empty);
				break;
		}
	}

	public GameObject GetStampIcon(){
		return _StampObject;
	}

	public void SetActiveStamp( bool isActive )
	{
		// A pre-stamped day is placed at a fixed local position with its TweenPosition disabled,
		// so no position tween moves it. A false value only hides the stamp.
		if( isActive ){
			_StampObject.SetActive( true );
			 _StampObject.transform.localPosition = new Vector3(0f, 0f, -20f );
			(_StampObject.GetComponent<TweenPosition>() as TweenPosition).enabled = false;	
		}else{
			_StampObject.SetActive( false );
		}
		
	}

	void Start()
	{

	}

	void Update()
	{

	}
}
