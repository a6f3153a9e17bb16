namespace ACT.XlsBridge;
/// <summary>
/// Office shape type codes; ShapeType is the public set, ordered differently, so values must be
/// mapped, not cast.
/// </summary>
internal enum MsoShapeType
{
    /// <summary>図形の種類が混在しています。</summary>
    msoShapeTypeMixed   = -2,

    /// <summary>オートシェイプ</summary>
    msoAutoShape        = 1,

    /// <summary>吹き出し</summary>
    msoCallout          = 2,

    /// <summary>キャンバス </summary>
    msoCanvas           = 20,

    /// <summary>グラフ</summary>
    msoChart            = 3,

    /// <summary>コメント </summary>
    msoComment          = 4,

    /// <summary>ダイアグラム</summary>
    msoDiagram          = 21,

    /// <summary>埋め込みオブジェクト</summary>
    msoEmbeddedOLEObject= 7,

    /// <summary>フォーム コントロール</summary>
    msoFormControl      = 8,

    /// <summary>フリーフォーム</summary>
    msoFreeform         = 5,

    /// <summary>グループ (他の図形とグループ化された図形)</summary>
    msoGroup            = 6,

    /// <summary> (Word に存在する iGx グラフィック)</summary>
    msoIgxGraphic       = 24,

    /// <summary>投げ縄で囲んで描いた図形</summary>
    msoInk              = 22,

    /// <summary>インク コメント</summary>
    msoInkComment       = 23,

    /// <summary>線</summary>
    msoLine             = 9,

    /// <summary>リンクされた OLE オブジェクト</summary>
    msoLinkedOLEObject  = 10,

    /// <summary>リンク先の挿入図形</summary>
    msoLinkedPicture    = 11,

    /// <summary>メディア</summary>
    msoMedia            = 16,

    /// <summary>OLE コントロール オブジェクト </summary>
    msoOLEControlObject = 12,

    /// <summary>図</summary>
    msoPicture          = 13,

    /// <summary>プレースホルダー</summary>
    msoPlaceholder      = 14,

    /// <summary>スクリプトのアンカー</summary>
    msoScriptAnchor     = 18,

    /// <summary>表</summary>
    msoTable            = 19,

    /// <summary>テキスト ボックス</summary>
    msoTextBox          = 17,

    /// <summary>テキスト効果</summary>
    msoTextEffect       = 15
}
