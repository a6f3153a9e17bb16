/*
 * Office tri-state values; both 1 and -1 mean true, alongside mixed and toggle.
 */
namespace ACT.XlsBridge;
internal enum MsoTriState
{
    /// <summary>True。</summary>
    msoCTrue = 1, // 1

    /// <summary>False。</summary>
    msoFalse = 0, // 0

    /// <summary>混合。</summary>
    msoTriStateMixed = -2,

    /// <summary>切り替え。</summary>
    msoTriStateToggle = -3,

    /// <summary>True。</summary>
    msoTrue = -1
}
