namespace ACT.Utilities.Crypto
{
    /// <summary>
    /// IvMixerでデータにIVを混ぜる位置。
    /// </summary>
    internal enum MixType
    {
        /// <summary>IVを先頭に置く</summary>
        IvHead,
        /// <summary>IVを末尾に置く</summary>
        IvTail,
        /// <summary>IVを前半と後半に分けて先頭と末尾に置く</summary>
        IvHeadAndTail,
    }
}
