/*
 * Exception type for the ActMapIxtador code, carrying a message and optionally the exception that
 * caused it.
 */
namespace ACT.ActMapIxtador;

using System;

public class ActMapIxtadorException : Exception
{
    public ActMapIxtadorException(string message) : base(message) { }
    public ActMapIxtadorException(string message, Exception innerException) : base(message, innerException) { }
}
