using System;
using System.Linq.Expressions;

namespace bratalio
{
  /// <summary>The helpers hex.Format (hex.cs) is written with.</summary>
  public static partial class hex
  {
    /// <summary>Picks one of two checks by a condition.</summary>
    private static Func<int, bool> iif(bool condition, Func<int, bool> ifTrue, Func<int, bool> ifFalse) =>
      condition ? ifTrue : ifFalse;

    /// <summary>Maps a value through one of two functions by a condition.</summary>
    private static T iif<T>(this T value, bool condition, Func<T, T> ifTrue, Func<T, T> ifFalse) =>
      condition ? ifTrue(value) : ifFalse(value);
  }

  /// <summary>Argument checks that name the argument from a lambda: <c>() => width</c>.</summary>
  internal static class enforce
  {
    public static void require(bool condition, Expression<Func<object>> argument)
    {
      if (!condition)
        throw new ArgumentException(str.FMT("Argument requirement is not met: “{0}”.", NameOf(argument.Body)), NameOf(argument.Body));
    }

    /// <summary>Throws unless the value passes the check; returns the value.</summary>
    [returns_source]
    public static T nonothrow<T>(T value, Func<T, bool> check, Expression<Func<T>> argument)
    {
      if (!check(value))
        throw new ArgumentOutOfRangeException(NameOf(argument.Body), value, "Argument value is out of the accepted range.");
      return value;
    }

    private static string NameOf(Expression body) => body switch
    {
      UnaryExpression u => NameOf(u.Operand),
      MemberExpression m => m.Member.Name,
      _ => body.ToString(),
    };
  }

  internal static class casting
  {
    /// <summary>The value itself; an enum value as its underlying integer.</summary>
    public static object value_of(object value) =>
      value is Enum e ? Convert.ChangeType(e, Enum.GetUnderlyingType(e.GetType())) : value;
  }
}
