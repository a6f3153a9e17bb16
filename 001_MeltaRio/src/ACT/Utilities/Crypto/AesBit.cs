namespace ACT.Utilities.Crypto
{
    /// <summary>
    /// Aesの鍵長。値はビット数で、キーのバイト長は値/8となる。
    /// </summary>
    internal enum AesBit
    {
        /// <summary>256ビット(キー32バイト)</summary>
        Bit256 = 256,
    }
}
