namespace ACT.XlsBridge;
/// <summary>
/// 領域の各部へのアクセスを構成する要素です。
/// </summary>
internal interface IRegion
{
    /// <summary>左位置を設定します。</summary>
    /// <param name="left">左位置</param>
    void SetLeft(double left);

    /// <summary>上位置を設定します。</summary>
    /// <param name="top">上位置</param>
    void SetTop(double top);

    /// <summary>横幅を取得します。</summary>
    /// <returns>横幅</returns>
    double GetWidth();

    /// <summary>高さを取得します。</summary>
    /// <returns>高さ</returns>
    double GetHeight();

    /// <summary>横幅を設定します。</summary>
    /// <param name="width">横幅</param>
    void SetWidth(double width);

    /// <summary>高さを設定します。</summary>
    /// <param name="height">高さ</param>
    void SetHeight(double height);
}
