namespace ACT.XlsBridge;
/// <summary>
/// プロパティの設定状態を表します。
/// </summary>
public enum BoolState
{
    /// <summary>プロパティを無視します。</summary>
    Ignore,
    /// <summary>True に設定されました。</summary>
    True,
    /// <summary>False に設定されました。</summary>
    False
}
