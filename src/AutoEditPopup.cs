/// <summary>
/// おまかせ編成の確認ポップアップの中身。編成前と編成後のデッキの合計ステータスと枚数を並べ、
/// 上がった・下がったを色で示す。
/// </summary>
public class AutoEditPopup : MCView
{
	/// <summary>
	/// Order must match the prev and next arrays in Open; each name also forms the label keys such
	/// as "Label_Prev_Hp" and "Label_New_Hp".
	/// </summary>
	private static readonly string[] PARAM_NAMES = { "Hp", "Mp", "Atk", "Def", "Agi", "Int", "Num" };

	public void Init()
	{
		InitInternalLabel( false );
	}

	public void Open( ParamSub prevData, ParamSub newData )
	{
		int[] prev = { prevData.HP, prevData.MP, prevData.ATK, prevData.DEF, prevData.AGI, prevData.INT, prevData.Num };
		int[] next = { newData.HP, newData.MP, newData.ATK, newData.DEF, newData.AGI, newData.INT, newData.Num };
		for( int i = 0; i < PARAM_NAMES.Length; ++i )
		{
			// The new value is shown white when it equals the old one.
			Labels["Label_Prev_" + PARAM_NAMES[i]].text = prev[i].ToString();
			UILabel label = Labels["Label_New_" + PARAM_NAMES[i]];
			label.text = next[i].ToString();
			// 上がれば緑、下がれば赤
			label.color = next[i] > prev[i] ? UnityEngine.Color.green : ( next[i] < prev[i] ? UnityEngine.Color.red : UnityEngine.Color.white );
		}
		gameObject.SetActive( true );
	}
}
