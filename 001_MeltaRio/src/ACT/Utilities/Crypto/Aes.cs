/*
 * Encrypts and decrypts byte arrays with AES in CBC mode with PKCS7 padding. The key's length is
 * checked once in the constructor, and an IV is supplied on every call. GenerateIv yields a random
 * IV, and the same key and IV that Encrypt used are needed for Decrypt. Each call builds its own
 * AesManaged, pushes the input through a CryptoStream into a MemoryStream, and returns the
 * collected bytes.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace ACT.Utilities.Crypto
{
    internal class Aes
    {
        #region declare constant variable

        /// <summary>
        /// Block size in bits for AesManaged; AES allows only 128, which is why IvSize is 16 bytes.
        /// </summary>
        public const int Block = 128;
        public const int IvSize = 16; // 128 bit/8 = 16 byte
        
        #endregion

        #region declare member variable

        /// <summary>
        /// Key size in bits, taken from the AesBit value and also used to check the key's byte
        /// length.
        /// </summary>
        private readonly int bit_;
        private readonly byte[] key_;

        #endregion

        #region declare method

        /// <summary>
        /// Returns a random IV from a throwaway AesManaged; its 128-bit block makes it 16 bytes.
        /// </summary>
        public static byte[] GenerateIv()
        {
            using (var aesManaged = new AesManaged())
            {
                aesManaged.GenerateIV();
                return aesManaged.IV;
            }
        }

        #endregion

        #region declare constructor

        /// <summary>
        /// Aesオブジェクトを生成します。
        /// </summary>
        /// <param name="bit">Aesに使用するキーの鍵長を指定。128のみ</param>
        /// <param name="key">Aesに使用するキーを指定。AesBitによってバイト長が違うので注意</param>
        public Aes(AesBit bit, byte[] key)
        {
            if (!Enum.IsDefined(typeof(AesBit), bit)) { throw new ArgumentException("bit is wrong."); }
            if (key == null) { throw new ArgumentNullException("key is null."); }
            // The key must hold exactly bit/8 bytes, so a value of 128 needs a 16-byte key. The
            // array is stored by reference, so later changes by the caller reach this object.
            if (key.Length != (int)bit / 8) { throw new ArgumentException("key length is wrong."); }
            bit_ = (int)bit;
            key_ = key;
        }

        #endregion

        #region declare method

        public byte[] Encrypt(byte[] src, byte[] iv)
        {
            if (src == null) { throw new ArgumentNullException("src is null."); }
            if (iv == null) { throw new ArgumentNullException("iv is null."); }
            // Empty input gives empty output instead of one block of pure padding, and Decrypt
            // maps empty input back to empty, so the pair round-trips.
            if (src.Length == 0) { return new byte[0]; }

            byte[] encrypt_bytes = null;
            using(AesManaged aesManaged = new AesManaged())
            {
                aesManaged.BlockSize = Aes.Block;
                aesManaged.KeySize = bit_;
                aesManaged.Mode = CipherMode.CBC;
                aesManaged.Padding = PaddingMode.PKCS7;
                aesManaged.Key = key_;
                aesManaged.IV = iv;
                using(MemoryStream memoryStreamOut = new MemoryStream())
                using (CryptoStream cryptoStream = new CryptoStream(memoryStreamOut, aesManaged.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    cryptoStream.Write(src, 0, src.Length);
                    // Writes the last padded block. ToArray is read before the CryptoStream is
                    // disposed, so without this the final block would be missing from the result.
                    cryptoStream.FlushFinalBlock();
                    encrypt_bytes = memoryStreamOut.ToArray();
                }
            }
            
            return encrypt_bytes;
        }

        public byte[] Decrypt(byte[] src, byte[] iv)
        {
            if (src == null) { throw new ArgumentException("src is null."); }
            if (iv == null) { throw new ArgumentException("iv is null."); }
            // 128 bit/8 = 16 byte
            if (iv.Length != IvSize) { throw new ArgumentException("iv is wrong."); }
            // Runs after the IV checks, so an empty src with an IV of the wrong length still
            // throws.
            if (src == null || src.Length == 0) return new byte[0];

            byte[] decrypt_bytes = null;
            using (AesManaged aesManaged = new AesManaged())
            {
                aesManaged.BlockSize = Aes.Block;
                aesManaged.KeySize = bit_;
                aesManaged.Mode = CipherMode.CBC;
                aesManaged.Padding = PaddingMode.PKCS7;
                aesManaged.Key = key_;
                aesManaged.IV = iv;
                using ( MemoryStream memoryStreamOut = new MemoryStream())
                using ( CryptoStream cryptoStream = new CryptoStream(memoryStreamOut, aesManaged.CreateDecryptor(), CryptoStreamMode.Write))
                {
                    cryptoStream.Write(src, 0, src.Length);
                    // Removes and checks the PKCS7 padding; a wrong key or IV, or a ciphertext
                    // that is not a multiple of 16 bytes, typically throws CryptographicException
                    // here.
                    cryptoStream.FlushFinalBlock();
                    decrypt_bytes = memoryStreamOut.ToArray();
                }
                
                return decrypt_bytes;
            }
        }

        #endregion
    }
}
