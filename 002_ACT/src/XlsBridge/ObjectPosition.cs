namespace ACT.XlsBridge;
/// <summary>
/// 挿入するオブジェクトの位置を定数化したものです。
/// </summary>
public enum ObjectPosition
{
    /// <summary>左上</summary>
    LeftTop,

    /// <summary>左真ん中</summary>
    LeftMiddle,

    /// <summary>左下</summary>
    LeftBottom,

    /// <summary>真ん中上</summary>
    MiddleTop,

    /// <summary>真ん中</summary>
    MiddleMiddle,

    /// <summary>真ん中下</summary>
    MiddleBottom,

    /// <summary>右上</summary>
    RightTop,

    /// <summary>右真ん中</summary>
    RightMiddle,

    /// <summary>右下</summary>
    RightBottom
}
