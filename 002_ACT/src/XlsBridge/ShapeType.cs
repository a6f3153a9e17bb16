namespace ACT.XlsBridge;
/// <summary>
/// 図形の種類を示す定数を列挙したものです。
/// </summary>
public enum ShapeType
{
    /// <summary>不明</summary>
    Unknown = 0,

    /// <summary>オートシェイプ</summary>
    AutoShape,

    /// <summary>吹き出し</summary>
    Callout,

    /// <summary>キャンバス</summary>
    Canvas,

    /// <summary>グラフ</summary>
    Chart,

    /// <summary>コメント</summary>
    Comment,

    /// <summary>ダイアグラム</summary>
    Diagram,

    /// <summary>埋め込みオブジェクト</summary>
    EmbeddedOLEObject,

    /// <summary>フォーム コントロール</summary>
    FormControl,

    /// <summary>フリーフォーム</summary>
    Freeform,

    /// <summary>グループ</summary>
    Group,

    /// <summary>iGx グラフィック (Word に存在)</summary>
    IgxGraphic,

    /// <summary>投げ縄で囲んで描いた図形</summary>
    Ink,

    /// <summary>インク コメント</summary>
    InkComment,

    /// <summary>線</summary>
    Line,

    /// <summary>リンク済み OLE オブジェクト</summary>
    LinkedOLEObject,

    /// <summary>リンク先の挿入図形</summary>
    LinkedPicture,

    /// <summary>メディア</summary>
    Media,

    /// <summary>OLE コントロール オブジェクト</summary>
    OLEControlObject,

    /// <summary>図</summary>
    Picture,

    /// <summary>プレースホルダー</summary>
    Placeholder,

    /// <summary>スクリプトのアンカー</summary>
    ScriptAnchor,

    /// <summary>図形の種類が混在</summary>
    ShapeTypeMixed,

    /// <summary>表</summary>
    Table,

    /// <summary>テキスト ボックス</summary>
    TextBox,

    /// <summary>テキスト効果</summary>
    TextEffect,
}
