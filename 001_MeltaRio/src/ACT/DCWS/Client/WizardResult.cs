namespace ACT.DCWS.Client
{
    /// <summary>ウィザード画面の結果</summary>
    public enum WizardResult
    {
        /// <summary>キャンセル（既定値：結果を設定せずに閉じられた場合）</summary>
        Cancel,

        /// <summary>完了</summary>
        OK,

        /// <summary>前へ</summary>
        Prev,

        /// <summary>次へ</summary>
        Next,
    }
}
