namespace ACT.XlsBridge;
/// <summary>
/// Excel 依存型列挙体を翻訳したものです。
/// </summary>
internal enum XlPlacement
{
    /// <summary>オブジェクトを移動およびサイズ変更しない。</summary>
    xlFreeFloating = 3,

    /// <summary>移動するだけ。サイズは変更しない。</summary>
    xlMove = 2,

    /// <summary>移動およびサイズ変更を行う。</summary>
    xlMoveAndSize = 1,
}
