/*
 * Returns the member name from a lambda like () => x.Prop.
 */
namespace ACT.Utilities;

using System;
using System.Linq.Expressions;

internal static class ReflectionUtility
{
    public static string GetName<T>(Expression<Func<T>> e)
    {
        return ((MemberExpression)e.Body).Member.Name;
    }
}
