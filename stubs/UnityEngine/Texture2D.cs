// Stand-in for the Unity engine (headless): Texture2D, an image whose size is read from PNG or JPEG bytes (pixels are not kept).
namespace UnityEngine
{
	public class Texture2D : Texture
	{
		// Placeholder art (Resources, bundles) is made through this: an empty 0x0 texture.
		Texture2D() { }
		public Texture2D(int width, int height) { m_Width = width; m_Height = height; }

		// Takes the size from a PNG or JPEG header; other data leaves the texture as it was and answers false.
		public bool LoadImage(byte[] data)
		{
			if (data == null) return false;
			if (data.Length >= 24 && data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
			{
				m_Width = BigEndian(data, 16, 4);
				m_Height = BigEndian(data, 20, 4);
				return true;
			}
			if (data.Length < 4 || data[0] != 0xFF || data[1] != 0xD8) return false;
			int i = 2;
			while (i + 9 < data.Length && data[i] == 0xFF)
			{
				int marker = data[i + 1];
				if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
				{
					m_Height = BigEndian(data, i + 5, 2);
					m_Width = BigEndian(data, i + 7, 2);
					return true;
				}
				i += 2 + BigEndian(data, i + 2, 2);
			}
			return false;
		}

		static int BigEndian(byte[] d, int at, int count)
		{
			int v = 0;
			for (int i = 0; i < count; i++) v = (v << 8) | d[at + i];
			return v;
		}
	}
}
