/// <summary>
/// デッキ編集画面の入力を実行中のモード(IEditExecute)へ伝える。選ばれたデッキ枠の番号を持つ。
/// </summary>
public class EventNoticer
{
	public int DeckIdx { get; set; }
}
