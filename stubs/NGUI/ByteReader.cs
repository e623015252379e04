// Stand-in for the NGUI UI plug-in: ByteReader (reads UTF-8 text lines and `key = value` dictionaries from bytes).
using System;
using System.Collections.Generic;
using System.Text;

public class ByteReader
{
	byte[] mBuffer;
	int mOffset = 0;

	public ByteReader (byte[] bytes)
	{
		mBuffer = bytes;
		// Skip a UTF-8 byte order mark.
		if (mBuffer != null && mBuffer.Length >= 3 && mBuffer[0] == 0xEF && mBuffer[1] == 0xBB && mBuffer[2] == 0xBF) mOffset = 3;
	}

	public bool canRead { get { return mBuffer != null && mOffset < mBuffer.Length; } }

	/// <summary>
	/// The next non-empty line, or null at the end.
	/// </summary>
	public string ReadLine ()
	{
		int max = mBuffer.Length;
		// Skip line breaks and other control characters left from the previous line.
		while (mOffset < max && mBuffer[mOffset] < 32) ++mOffset;
		if (mOffset >= max)
		{
			mOffset = max;
			return null;
		}
		int end = mOffset;
		while (end < max && mBuffer[end] != '\n' && mBuffer[end] != '\r') ++end;
		string line = Encoding.UTF8.GetString(mBuffer, mOffset, end - mOffset);
		mOffset = end;
		return line;
	}

	/// <summary>
	/// Reads `key = value` lines; `//` lines are comments and "\n" in a value is a line break.
	/// </summary>
	public Dictionary<string, string> ReadDictionary ()
	{
		Dictionary<string, string> dict = new Dictionary<string, string>();
		char[] separator = new char[] { '=' };
		while (canRead)
		{
			string line = ReadLine();
			if (line == null) break;
			if (line.StartsWith("//")) continue;
			string[] split = line.Split(separator, 2, StringSplitOptions.RemoveEmptyEntries);
			if (split.Length == 2)
			{
				string key = split[0].Trim();
				string val = split[1].Trim().Replace("\\n", "\n");
				dict[key] = val;
			}
		}
		return dict;
	}
}
