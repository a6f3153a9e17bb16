/*
 * Converts bytes to and from text in the standard Base32 alphabet, at five bits per character. To
 * reads the input in 5-bit groups, some spanning two bytes, maps each group to a character, and
 * pads with '=' to a multiple of eight characters. From rejects '=' before the trailing run and
 * strips that run. It then looks up each character's index and lets SetBits OR the five bits into
 * the output, failing when bits that fall beyond the output are nonzero.
 */
using System;

namespace ACT.Utilities.Crypto
{
    internal static class Base32
    {
        /// <summary>
        /// Its length must be a power of two, because CalcBitSize derives the bits per character
        /// from it.
        /// </summary>
        private static readonly string Chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ234567";

        /// <summary>
        /// Base32で指定したcharで表される文字を獲得するための数値を計算する
        /// </summary>
        private static int CalcBitSize()
        {
            int chars = Chars.Length;
            int bitSize = 0;
            int i = 0;
            // Halves the alphabet length down to 1 and counts the steps: 32, 16, 8, 4, 2, 1 gives
            // 5 bits per character.
            while (chars != 1)
            {
                // 厳密なBase32にしたければ2の約数にするまで
                if (chars % 2 != 0) { throw new Exception("Char is not powers of 2."); }
                chars /= 2;
                ++bitSize;
                ++i;
            }
            return bitSize;
        }

        public static string To(byte[] src)
        {
            if (src == null) { throw new ArgumentNullException("src is null."); }
            if (src.Length == 0) { return ""; }

            int bitSize = CalcBitSize();
            //Encode
            int length = (src.Length * 8) / bitSize + ((src.Length * 8) % bitSize != 0 ? 1 : 0);
            string ret = "";
            // The character count is the bit count divided by 5, rounded up. For 2 bytes, 16 bits
            // give 3 full groups plus a partial one, so 4 characters, which the '=' loop then pads
            // to 8.
            for (int i = 0; i < length; ++i)
            {
                int bitIndex = i * bitSize;
                int byteIndex = bitIndex / 8;
                int shiftSize = bitIndex % 8;
                //左寄せに変更して対象ビットを取り出す
                byte bits = (byte)(src[byteIndex] << shiftSize);
                //右端からshiftSize以下で、余りがあったらもう片方のbyteを取得
                if (shiftSize > (8 - bitSize) && src.Length > byteIndex + 1)
                {
                    // Subtraction binds tighter than >>, so this shifts by 8 - shiftSize.
                    bits |= (byte)(src[byteIndex + 1] >> 8 - shiftSize);
                }
                //右寄せに変換（マスク）し取得済み
                bits >>= 8 - bitSize;
                if (bits >= Chars.Length) { throw new IndexOutOfRangeException("char table index is out of range."); }
                ret += Chars[bits].ToString();
            }
            //=を付加
            while (ret.Length % 8 != 0) { ret += "="; }

            return ret;
        }

        public static byte[] From(string src)
        {
            if (src == null) { throw new ArgumentNullException("src is null."); }

            // ==abc== とかは許さない
            if (ExistErrorEqual(src)) { throw new FormatException("Equal exist center."); }

            if (string.IsNullOrEmpty(src)) { return new byte[0]; }

            int bitSize = CalcBitSize();

            //=を無視（取り除き）
            string workstr = src.TrimEnd('=');

            //Decode
            byte[] ret = new byte[(bitSize * workstr.Length) / 8];
            // The output holds floor(5 * characters / 8) bytes. For example, 4 characters give 20
            // bits, so 2 bytes, and the last 4 bits must be zero.
            for (int i = 0; i < workstr.Length; ++i)
            {
                bool isFound = false;
                // Linear search with an exact char comparison, so lowercase letters count as wrong
                // characters.
                for (byte bits = 0; bits < Chars.Length; ++bits)
                {
                    if (workstr[i] == Chars[bits])
                    {
                        isFound = true;
                        //bits値をretにセットしていく
                        if (!SetBits(ret, i * bitSize, bits, bitSize)) { throw new FormatException("src length is wrong."); }
                        break;
                    }
                }
                // Any character outside the alphabet lands here, including a leading '=' that
                // TrimEnd did not remove.
                if (!isFound) { throw new FormatException("src include wrong character."); }
            }
            return ret;
        }

        //末尾以外に=があるとエラー
        private static bool ExistErrorEqual(string str)
        {
            // Scans from the end: '=' is accepted until a non-'=' is seen, after which any '='
            // means padding in the middle. "A=B=" gives true and "AB==" gives false. Index 0 is
            // never examined.
            bool beforeEqual = false;
            for (int i = str.Length - 1; i > 0; --i)
            {
                if (str[i] == '=')
                {
                    if (beforeEqual) { return true; }
                }
                else
                {
                    beforeEqual = true;
                }
            }
            return false;
        }

        private static bool SetBits(byte[] bytes, int bitIndex, byte bits, int bitSize)
        {
            var byteIndex = bitIndex / 8;
            var shiftSize = bitIndex % 8;
            if (byteIndex < bytes.Length)
            {
                // The five bits fit in this byte when shiftSize is 3 or less; at bitIndex 0 they
                // are shifted left by 3 into the top of the byte.
                if (shiftSize <= (8 - bitSize))
                {
                    bytes[byteIndex] |= (byte)(bits << (8 - bitSize - shiftSize));
                }
                else
                {
                    // Otherwise the bits are split across two bytes. With shiftSize 5, high = bits
                    // >> 2 fills the low 3 bits of this byte. low = bits << 6, cut to a byte, puts
                    // the remaining 2 bits at the top of the next byte.
                    var high = (byte)(bits >> (shiftSize - (8 - bitSize)));
                    var low = (byte)(bits << (8 - bitSize + (8 - shiftSize)));
                    bytes[byteIndex] |= high;
                    if (byteIndex + 1 < bytes.Length)
                    {
                        bytes[byteIndex + 1] |= low;
                    }
                    else
                    {
                        // Bits that would fall past the end of the output must be zero; otherwise
                        // From reports a wrong length.
                        if (low != 0)
                        {
                            return false;
                        }
                    }
                }
            }
            else
            {
                // A character lying wholly past the output is accepted only if it encodes zero,
                // which is 'A'.
                if (bits != 0) { return false; }
            }

            return true;
        }
    }
}
