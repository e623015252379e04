/*
 * Plays the completion effect page by page. CheckPage reads the newly completed pages, locks input
 * and starts Play at index 0. Each Play opens one page, shows the effect and chains to the next
 * when the list's direction ends. After the last page it hides the effect, clears the completed
 * pages, returns to the index and unlocks input.
 */
using System;
using UnityEngine;
using App;
using UI.Common;

namespace ZaldenexAsset.UI
{
	/// <summary>
	/// 図鑑ページ完成の演出。初めて完成したページを順に開き、完成の文字を出す。演出中は入力を止める。
	/// 最初のページの準備ができたら(完成ページが無ければすぐ) didReady を呼ぶ。
	/// </summary>
	public class ZukanCompleteDirection
	{
		private ZukanInputLock m_Lock;
		private ZukanCardList m_List;
		private Transform m_Effect;
		private int[] m_Pages;

		public static void CheckPage( ZukanInputLock inputLock, ZukanCardList list, Transform effect, Action didReady )
		{
			int[] pages = GameMng.Inst.PlayerInfo.Collection.GetCompletePage();
			if( pages.Length == 0 )
			{
				didReady();
				return;
			}
			ZukanCompleteDirection direction = new ZukanCompleteDirection();
			direction.m_Lock = inputLock;
			direction.m_List = list;
			direction.m_Effect = effect;
			direction.m_Pages = pages;
			inputLock.Lock();
			// ページの並びを先に確定させる(一覧の移動はページの位置を見る)
			list.GetComponentInChildren<UIGrid>().Reposition();
			direction.Play( 0, didReady );
		}

		private void Play( int idx, Action didReady )
		{
			SceneZukan scene = GameMng.Inst.ThisScene<SceneZukan>();
			if( idx >= m_Pages.Length )
			{
				m_Effect.gameObject.SetActive( false );
				GameMng.Inst.PlayerInfo.Collection.ClearCompletePage();
				scene.ChangeCollectionState( ZukanDefine.ECollectState.eIndex );
				m_Lock.Unlock();
				return;
			}
			scene.ChangeCollectionState( ZukanDefine.ECollectState.eCardList, m_Pages[idx] );
			m_List.CompleteDirectionReady();
			m_Effect.gameObject.SetActive( true );
			if( didReady != null )
			{
				didReady();
			}
			// didReady is passed only for the first page, so it is called once; later steps get
			// null.
			m_List.CompleteDirection( () => Play( idx + 1, null ) );
		}
	}
}
