using UnityEngine;

namespace ZALDENEX.Hunt
{
	/// <summary>
	/// PSP2 のキー(スティック)によるハントのカメラスクロール量。キー入力が無い端末では常に 0。
	/// </summary>
	public class InputScrollForHunt
	{
		/// <summary>このフレームのスクロール量 (度)</summary>
		public Vector2 Value { get; private set; }

		public void Reset()
		{
			Value = Vector2.zero;
		}
	}
}
