/*
 * One row of a cocktail or attachment list: it picks an icon from the shared ItemIconAtlas, fills
 * the name, description and count labels, and raises DidEnter when pressed. The cocktail Init can
 * take a target card. When that card has already reached its rise limit for the cocktail's status,
 * the row is shown gray, the count red, and presses are ignored. The attachment Init handles both
 * cards and cocktails and shows a count only for non-card items that are sent.
 */
using UnityEngine;
using System;

public class AJUICocktailPanel : MCView, IDisposable
{
	public event System.Action DidEnter;
	private CocktailInfo m_Info;
	/// <summary>
	/// Falls back to the attachment's cocktail when the panel was built from an AttachmentInfo.
	/// </summary>
	public CocktailInfo Info
	{
		get
		{
			return m_Info != null ? m_Info : m_Attachment.Cocktail;
		}
	}

	private AttachmentInfo m_Attachment;
	public AttachmentInfo Attachment
	{
		get
		{
			return m_Attachment;
		}
	}

	// 所持数内での現在のコクテルのカウント
	public int Num { get; private set; }
	private CardInfo m_targetCard; //通信交換リストで指定した合成対象コクテルカード

	public virtual void Dispose()
	{
		DidEnter = null;
		Destroy(gameObject);
	}

	public void Init( CocktailInfo info, int num, ItemIconAtlas atlas, bool isSend )
	{
        Init( null, info, num, atlas, isSend );
	}

	public void Init( CardInfo targetCard, CocktailInfo info, int num, ItemIconAtlas atlas, bool isSend )
	{
		InitInternalSprite();
		InitInternalLabel( false );

		// Num is set before UpdateButtonDisp so that the count label it draws is current.
		m_Info = info;
		Num = num;
        m_targetCard = targetCard;

        gameObject.name = m_Info.TemplateID.ToString();
		// Ability cocktails use a skill sprite named by attribute with two digits, so an attribute
		// value of 3 gives item_skillcocktail_03, and Non uses the 08 sprite; other cocktails load
		// their icon by template ID.
		if ( info.Status == CocktailDefine.EStatus.eAbility )
		{
			if ( info.Attribute == GameDefine.EAttr.Non )
			{
				atlas.SetSprite( Sprites["icon"], "item_skillcocktail_08" );
			}
			else
			{
				atlas.SetSprite( Sprites["icon"], "item_skillcocktail_" + ( (int) info.Attribute ).ToString( "00" ) );
			}
		}
		else
		{
			atlas.SetSprite( Sprites["icon"], null, 2, info.TemplateID, CardResourceDefine.ESpriteType.eIcon );
		}

        UpdateButtonDisp(isSend);
    }

    public void UpdateButtonDisp(bool isSend)
    {
        CocktailInfo info = m_Info;
        
        // 無効状態の場合、欄の文字色を灰色にします。
        bool isEnable = IsEnable();
        // 有効状態の場合
        if (isEnable)
        {
            Labels["Name"].SetLavelWithScaling( ColorLabel.GetColorText( ColorLabel.EColor.eWhite, info.Name ));
            Labels["Label"].text = ColorLabel.GetColorText( ColorLabel.EColor.eWhite, info.Description) ;
        }
        else
        {
            Labels["Name"].SetLavelWithScaling( ColorLabel.GetColorText( ColorLabel.EColor.eGray, info.Name ));
            Labels["Label"].text = ColorLabel.GetColorText( ColorLabel.EColor.eGray, info.Description );
        }
        // Send lists show the count; otherwise the whole Num child is hidden.
        if ( isSend )
        {
            UpdateNumber();
        }
        else
        {
            transform.FindChild( "Num" ).gameObject.SetActive( false );
        }
    }

    // 有効状態かどうかを返す
    bool IsEnable()
    {
        // 対象カードがある場合、そのステータスが上昇上限に達していないか
        return m_targetCard != null ? ( !m_targetCard.IsRiseMax(m_Info.Status) ) : true;
    }

	public void Init( AttachmentInfo info, int num, ItemIconAtlas atlas, bool isSend )
	{
		InitInternalSprite();
		InitInternalLabel( false );

		m_Attachment = info;
		Num = num;

		if ( info.isCocktail )
		{
			if ( info.Cocktail.Status == CocktailDefine.EStatus.eAbility )
			{
				if ( info.Cocktail.Attribute == GameDefine.EAttr.Non )
				{
					atlas.SetSprite( Sprites["icon"], "item_skillcocktail_08" );
				}
				else
				{
					atlas.SetSprite( Sprites["icon"], "item_skillcocktail_" + ( (int) info.Cocktail.Attribute ).ToString( "00" ) );
				}
			}
			else
			{
				atlas.SetSprite( Sprites["icon"], null, 2, info.TemplateId, CardResourceDefine.ESpriteType.eIcon );
			}
		}
		else if ( info.isCard )
		{
			atlas.SetSprite( null, Sprites["icon"], 1, info.TemplateId, CardResourceDefine.ESpriteType.eIcon );
		}

		// Card rows get an empty description and a card_ prefixed object name; cocktail rows keep
		// their existing object name.
		if ( info.isCard )
		{
			Labels["Name"].text = info.Card.BaseCard.Name;
			Labels["Label"].text = string.Empty;
			gameObject.name = "card_" + info.TemplateId.ToString();
		}
		else if ( info.isCocktail )
		{
			Labels["Name"].text = info.Cocktail.Name;
			Labels["Label"].text = info.Cocktail.Description;
		}

		// Cards never show a count, even in send lists.
		if ( isSend && !info.isCard )
		{
			Labels["Num"].text = Num.ToString();
		}
		else
		{
			Labels["Num"].text = string.Empty;
		}
	}

	private void OnCocktail()
	{
        // 無効状態・押下不可
        if (!IsEnable()) return;

        // イベントが登録されていたらイベント発火
		if ( DidEnter != null )
		{
			DidEnter();
		}
	}

	/// <summary>
	/// Stores a new count and redraws it, in red while the row is disabled.
	/// </summary>
	public void UpdateNumber( int num )
	{
		Num = num;

		UpdateNumber();
	}

	private void UpdateNumber()
	{
        var isEnable = IsEnable();
        Labels["Num"].text = ColorLabel.GetColorText( isEnable ? ColorLabel.EColor.eWhite : ColorLabel.EColor.eRed, Num.ToString() );
	}
}
