/*
 * Blocks input by activating this object and lets it through by deactivating it; Init starts it
 * unlocked.
 */
using UnityEngine;

namespace UI.Common
{
	/// <summary>
	/// 図鑑の入力止め。画面全体を覆う当たり判定の板で、出している間はタップが下に届かない。
	/// </summary>
	public class ZukanInputLock : MonoBehaviour
	{
		public void Init()
		{
			Unlock();
		}

		public void Lock()
		{
			gameObject.SetActive( true );
		}

		public void Unlock()
		{
			gameObject.SetActive( false );
		}
	}
}
