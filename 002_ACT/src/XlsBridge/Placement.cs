namespace ACT.XlsBridge;
/// <summary>
/// Excel オブジェクトの配置 (プロパティ) を表す定数を列挙したものです。
/// </summary>
public enum Placement
{
	/// <summary>
	/// セルに合わせた移動やサイズ変更を行いません。
	/// </summary>
	FreeFloating,

	/// <summary>セルに合わせて移動しますが、サイズは変更しません。</summary>
	Move,

	/// <summary>セルに合わせて移動およびサイズ変更を行います。</summary>
	MoveAndSize,
}
