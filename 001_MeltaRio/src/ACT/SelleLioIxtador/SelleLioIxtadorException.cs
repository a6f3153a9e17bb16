namespace ACT.SelleLioIxtador;

using System;

/// <summary>
/// Exception type for this client's own failures; both constructors only pass their arguments to
/// the base Exception.
/// </summary>
public class SelleLioIxtadorException : Exception
{
    public SelleLioIxtadorException(string message) : base(message) { }
    public SelleLioIxtadorException(string message, Exception innerException) : base(message, innerException) { }
}
