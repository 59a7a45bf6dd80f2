#nullable enable
namespace DataHelpers.SQL
{
  using JetBrains.Annotations;
  using System;
  using System.Diagnostics.CodeAnalysis;
  using System.Diagnostics.Contracts;
  using System.Runtime.CompilerServices;

  /// <summary>Tool to create extended exceptions that include message generating method pointer.
  ///          Such exceptions will produce detail message only when message be requested.</summary>
  public static class HDBExceptionCreator
  {
    /// <summary>Create exception that contains source <paramref name="messageFmt"/> and sourcde  <paramref name="args"/>.
    ///          Resulting exception will compile compose message only if message is requested that is useful
    ///          when no one needs in exception message.</summary>
    /// <param name="messageFmt">Message format.</param>
    /// <param name="args">Message format parameters.</param>
    /// <returns>Created exception.</returns>
    [MethodImpl(MethodImplOptions.AggressiveOptimization | MethodImplOptions.AggressiveInlining)]
    public static HDatabaseException New(
      [LocalizationRequired(true)]
      string messageFmt,
      params object[] args)
    {
      // The format and args are stored unformatted; formatting is left to the exception when its
      // message is read.
      return new HDatabaseException(messageFmt, args);
    }

    /// <summary>Create exception that contains error exception only.
    ///          Resulting exception will compile compose message from internal <paramref name="error"/>
    ///          only if message is requested that is useful when no one needs in exception message.</summary>
    /// <param name="error">Exception that caused resulting exception creating.</param>
    /// <returns>Created exception.</returns>
    [MethodImpl(MethodImplOptions.AggressiveOptimization | MethodImplOptions.AggressiveInlining)]
    public static HDatabaseException New(Exception error)
    {
      // Uses a null format and wraps the cause as the single argument, so the message comes from
      // the wrapped error.
      return new HDatabaseException(null, new object[] { error });
    }
  }// class HDBExceptionCreator
}
