namespace ACT.XlsBridge;
/// <summary>
/// 検索対象を表します。
/// </summary>
public enum XlFindLookIn
{
    /// <summary>コメントを検索対象にします。</summary>
    xlComments = -4144,

    /// <summary>スレッドコメントを検索対象にします。</summary>
    xlCommentsThreaded = -4184,

    /// <summary>数式を検索対象にします。</summary>
    xlFormulas = -4123,

    /// <summary>値を検索対象にします。</summary>
    xlValues = -4163
}
