// Stand-in for Unity's UnityEngine.TextAsset: a text file of the Resources folder.
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		private readonly byte[] _bytes = new byte[0];

		internal TextAsset(byte[] bytes)
		{
			_bytes = bytes;
		}

		public TextAsset()
		{
		}

		public string text
		{
			get { return new UTF8Encoding(false).GetString(_bytes).TrimStart('\uFEFF'); }
		}

		public byte[] bytes
		{
			get { return _bytes; }
		}

		public override string ToString()
		{
			return text;
		}
	}
}
