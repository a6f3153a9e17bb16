namespace ACT.DCWS.Client
{
    /// <summary>ウィザード画面の結果</summary>
    public enum WizardResult
    {
        /// <summary>完了</summary>
        OK,

        /// <summary>キャンセル</summary>
        Cancel,

        /// <summary>前へ</summary>
        Prev,

        /// <summary>次へ</summary>
        Next,
    }
}
