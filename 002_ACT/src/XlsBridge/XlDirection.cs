/*
 * Excel direction codes for moving to the edge of a data region.
 */
namespace ACT.XlsBridge;
internal enum XlDirection
{
    /// <summary>↓</summary>
    xlDown = -4121,

    /// <summary>←</summary>
    xlToLeft = -4159,

    /// <summary>→</summary>
    xlToRight = -4161,

    /// <summary>↑</summary>
    xlUp = -4162
}
