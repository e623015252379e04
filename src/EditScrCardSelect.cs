/*
 * Represents one card cell in the scrolling card list. At press it records the cell's local x
 * position and the scroll's focus index. On click it fires DidSelect only when the focus has not
 * changed and x has moved by no more than 16 units; otherwise the press counts as a drag. It also
 * forwards marker calls to MarkScaing and shows or hides the loading and card sprites. Init must
 * run before SetCardDisp because Init caches the loading sprite.
 */
using UnityEngine;

public class EditScrCardSelect : MCView, System.IDisposable 
{
	/// <summary>
	/// For example, a press at x=100 and a release at x=120 differ by 20, which exceeds 16, so the
	/// press counts as a slide.
	/// </summary>
	private const float TAP_CANCEL_MINIMUM = 16.0f;

	public event System.Action DidSelect;

	[SerializeField] GameObject		m_LoadingBG;
	[SerializeField] EditCardTex    m_CardTexture;
	[SerializeField] MarkScaing     m_Mark;

	public bool IsLoading
	{
		get{ return m_LoadingBG.activeSelf; }
		set{ m_LoadingBG.SetActive( value ); }
	}

	// サムネ画像
	UISprite m_LoadingSprite;

	/// <summary>
	/// -99999 marks that no press has been recorded.
	/// </summary>
	float m_PressedPoint  = -99999.0f;
	int   m_PressedFocusIdex = -1;
	
	public EditCardTex getCardTexture(){
		return m_CardTexture;
	}

	public int DisplayIndex
	{
		get; private set;
	}
	
	// --------------------------------
	// public

	public void Init( int index )
	{
		DisplayIndex = index;
		IsLoading =false;

		m_LoadingSprite = m_LoadingBG.gameObject.GetComponent<UISprite>();
	}

	public virtual void Dispose()
	{
		DidSelect = null;
		UnityEngine.Object.Destroy( gameObject );
	}

	public void ResetDelegate( System.Action< EditScrCardSelect > did )
	{
		DidSelect = null;
		// Any earlier handlers are dropped, leaving one that passes this cell to the callback.
		DidSelect += ()=>{ did( this ); };
	}
	
	void Card_OnClick()
	{
		if( IsSliding() ) {
			// Both paths clear the press state, so the next click is never judged against an old
			// press.
			m_PressedPoint         = -99999.0f;
			m_PressedFocusIdex     = -1;
			return;
		}
		
		m_PressedPoint         = -99999.0f;
		m_PressedFocusIdex     = -1;
		
		if (DidSelect != null) {
			DidSelect();
		}
	}
	
	void Card_OnPress()
	{
		m_PressedPoint         = this.gameObject.transform.localPosition.x;
		m_PressedFocusIdex     = AJUICardScroll.SharedInstance.getFocusIndex();
	}
	
	private bool IsSliding()
	{
		// A click with no recorded press is treated as a tap.
		if( -99999.0f == m_PressedPoint ) {
			return false;
		}
		
		if( m_PressedFocusIdex != AJUICardScroll.SharedInstance.getFocusIndex() ) {
			return true;
		}
		
		if( Mathf.Abs(m_PressedPoint - this.gameObject.transform.localPosition.x) > TAP_CANCEL_MINIMUM ) {
			return true;
		}
		
		return false;
	}

	public void SetCardDisp(bool disp )
	{
		if(disp){
			m_LoadingSprite.alpha = 1.0f;
			m_CardTexture.CardSprite.alpha = 1.0f;
		}else{
			m_LoadingSprite.alpha = 0.0f;
			m_CardTexture.CardSprite.alpha = 0.0f;
			
			// Hiding also clears the markers, but showing does not bring them back.
			m_Mark.dispOffAllMarkers();
		}

	}

	public void SetCardMarkers(PlayerDeckInfo.EDeckType type , CardInfo cardInfo, bool isNoDispGear)
	{
		m_Mark.SetCardMarkers(type,cardInfo,isNoDispGear);
	}
	public void SetCardMarkersAllDeck(bool selected,bool noTrade, CardInfo cardInfo, bool isNoDispGear)
	{
		m_Mark.SetCardMarkersAllDeck(selected,noTrade,cardInfo,isNoDispGear);
	}
	public void dispOffAllMarkers()
	{
		m_Mark.dispOffAllMarkers();
	}
	
}
