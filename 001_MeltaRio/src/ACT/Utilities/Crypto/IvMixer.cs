using System;

namespace ACT.Utilities.Crypto
{
	/// <summary>
	/// IvMixer
	/// </summary>
	internal static class IvMixer
	{
		/// <summary>
		/// Mix iv and data.
		/// </summary>
		/// <param name="data"></param>
		/// <param name="iv"></param>
		/// <param name="type"></param>
		/// <returns></returns>
		/// <exception cref="System.ArgumentNullException">data is null<br/>iv is null.</exception>
		/// <exception cref="System.ArgumentException">Unknown type is given.</exception>
		public static byte[] Mix(byte[] data, byte[] iv, MixType type)
		{
			if (data == null)
			{
				throw new ArgumentNullException("data is null.");
			}

			if (iv == null)
			{
				throw new ArgumentNullException("iv is null.");
			}

			// The output length is always data plus iv, and the data is never changed.
			byte[] mixed = new byte[data.Length + iv.Length];

			switch (type)
			{
				case MixType.IvHead:
					Array.Copy(iv, 0, mixed, 0, iv.Length);
					Array.Copy(data, 0, mixed, iv.Length, data.Length);
					break;
				case MixType.IvTail:
					Array.Copy(data, 0, mixed, 0, data.Length);
					Array.Copy(iv, 0, mixed, data.Length, iv.Length);
					break;
				case MixType.IvHeadAndTail:
					// With an odd IV the tail takes the extra byte. For example, 16 splits as 8+8
					// and 15 splits as 7+8.
					int index = iv.Length / 2;
					int remainder = iv.Length - index;
					Array.Copy(iv, 0, mixed, 0, index);
					Array.Copy(data, 0, mixed, index, data.Length);
					Array.Copy(iv, index, mixed, index + data.Length, remainder);
					break;
				default:
					throw new ArgumentException("type is wrong.");
			}

			return mixed;
		}

		/// <summary>
		/// Separate mixed data into data and iv.
		/// </summary>
		/// <param name="mixed"></param>
		/// <param name="ivSize"></param>
		/// <param name="type"></param>
		/// <returns></returns>
		/// <exception cref="System.ArgumentNullException">mixed is null.</exception>
		/// <exception cref="System.ArgumentException">ivSize is wrong.<br/>mixedData is less than ivSize.<br/>
		/// Unknown type is given.</exception>
		public static Tuple<byte[], byte[]> Separate(byte[] mixed, int ivSize, MixType type)
		{
			if (mixed == null)
			{
				throw new ArgumentNullException("mixed is null.");
			}

			// ivSize must match the size used by Mix, since the layout does not record it.
			if (ivSize < 0)
			{
				throw new ArgumentException("ivSize is wrong.");
			}

			if (mixed.Length < ivSize)
			{
				throw new ArgumentException("mixedData is less than ivSize.");
			}

			byte[] iv = new byte[ivSize];
			byte[] data = new byte[mixed.Length - iv.Length];

			switch (type)
			{
				case MixType.IvHead:
					Array.Copy(mixed, 0, iv, 0, ivSize);
					Array.Copy(mixed, ivSize, data, 0, data.Length);
					break;
				case MixType.IvTail:
					Array.Copy(mixed, 0, data, 0, data.Length);
					Array.Copy(mixed, data.Length, iv, 0, ivSize);
					break;
				case MixType.IvHeadAndTail:
					// Uses the same split as Mix, with head = ivSize/2 and the remainder at the
					// end, so the round trip gives the original bytes.
					int head = ivSize / 2;
					int tail = ivSize - head;
					Array.Copy(mixed, 0, iv, 0, head);
					Array.Copy(mixed, head, data, 0, data.Length);
					Array.Copy(mixed, head + data.Length, iv, head, tail);
					break;
				default:
					throw new ArgumentException("type is wrong.");
			}

			// The tuple order is (data, iv), the reverse of the Mix parameter order.
			return new Tuple<byte[], byte[]>(data, iv);
		}
	}
}
