/*
 * Converts between a 32-bit unsigned value in dword and its four big-endian bytes in w.
 */
using System.Windows.Forms;

namespace Timer
{
	public class aword
	{
		public long dword;
		public word w;

		public aword()
		{
			w = new word();
		}

		public void BytesToDword()
		{
			int shift = 0;

			for (int i = 0; i < w.bytes.Length; i++)
			{
				shift <<= 8;
				shift |= (w.bytes[i] & 0xFF);
			}
			// The mask reads the int as unsigned, so bytes 80 00 00 01 give 2147483649, not a
			// negative number.
			dword = (shift & 0xFFFFFFFFL);
		}

		public void DwordToBytes()
		{
			// Only dword's low 32 bits survive this cast.
			int shift = (int)dword;
			w.bytes[3] = (byte)(shift & 0xFF);
			shift >>= 8;
			w.bytes[2] = (byte) (shift & 0xFF);
			shift >>= 8;
			w.bytes[1] = (byte) (shift & 0xFF);
			shift >>= 8;
			w.bytes[0] = (byte) (shift);
		}

		public class word
		{
			public byte[] bytes = new byte[4];
		};
	}

}
