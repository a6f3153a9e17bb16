namespace ACT.XlsBridge
{
    /// <summary>
    /// XlsBridgeで使用する定数値を表します。
    /// </summary>
    public static class XlsConstants
    {
        /// <summary>
        /// ワークシート名の最大文字数を表します。
        /// </summary>
        public const int MaxSheetNameLength = 31;

        /// <summary>
        /// 古い行の最大数を表します。
        /// </summary>
        public const int OldMaxRowNum = 65536;

        /// <summary>
        /// 古い列の最大数を表します。
        /// </summary>
        public const int OldMaxColumnNum = 256;

        /// <summary>
        /// 行の最大数を表します。
        /// </summary>
        public const int MaxRowNum = 1048576;

        /// <summary>
        /// 列の最大数を表します。
        /// </summary>
        public const int MaxColumnNum = 16384;

        /// <summary>
        /// ワークシート名に使用できない文字群を表します。
        /// なお、先頭と末尾についても使用できません。
        /// </summary>
        public static readonly char[] ForbiddenChars = new char[] { ':', '：', '\\', '￥', '?', '？', '[', '［', ']', '］', '/', '／', '*', '＊' };

        /// <summary>
        /// ワークシート名の先頭や末尾に使用できない文字群を表します。
        /// </summary>
        public static readonly char[] ForbiddenCharsStartEnd = new char[] { '\'', '’', '＇' };
    }
}
