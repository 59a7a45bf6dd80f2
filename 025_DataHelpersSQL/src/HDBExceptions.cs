/*
 * Supplies ready-made HDatabaseException objects whose messages report that a received result set,
 * or the response as a whole, did not have the shape a query needed. Each property is a
 * getter-only static that calls HDBExceptionCreator.New with a fixed message and no format
 * arguments. Every read therefore builds a new exception object rather than handing out a shared
 * one, so data attached to one returned exception never shows up on the next read. The cardinality
 * properties come in four families (at most one row, exactly one row, at least one row, more than
 * one row), each with an unnumbered form and 1st to 5th forms.
 */
#nullable enable
namespace DataHelpers.SQL
{
  using JetBrains.Annotations;
  using System.Diagnostics.CodeAnalysis;
  using System.Linq;
  using System.Runtime.CompilerServices;
  using static ____Utilities;
  using static HDBExceptionCreator;

  /// <summary>Set of predefined exceptions about received result sets.</summary>
  public static class HDBExceptions
  {
    #region RSet cardinality exceptions
    /// <summary>
    /// The message reports a response that carried no result set at all, unlike the cardinality
    /// properties below, which describe a set that did arrive but with the wrong number of rows.
    /// </summary>
    public static HDatabaseException ExpectedResultSetWasNotReceived
    {
      // Inlining does not change the result: each call to this getter still constructs a new
      // exception, and keeping one in a static field instead would make every reader share it.
      [MethodImpl(MethodImplOptions.AggressiveOptimization | MethodImplOptions.AggressiveInlining)]
      get => New("Expected result set was not received from server.");
    }
    /// <summary>
    /// At-most-one family: the message reports that a set allowed to hold zero or one row held more
    /// than one; this unnumbered form names no position in the response.
    /// </summary>
    public static HDatabaseException NotMoreThanOneRecordWasExpectedInRSet
    {
      [MethodImpl(MethodImplOptions.AggressiveOptimization | MethodImplOptions.AggressiveInlining)]
      get => New("Result set has not more than one row but received  response contains more than one row.");
    }
    /// <summary>
    /// Numbered forms name the position of the offending set within a response carrying several
    /// result sets, counted from 1st; they stop at 5th, so a sixth set has no matching property
    /// here.
    /// </summary>
    public static HDatabaseException NotMoreThanOneRecordWasExpectedIn1stRSet
    {
      [MethodImpl(MethodImplOptions.AggressiveOptimization | MethodImplOptions.AggressiveInlining)]
      get => New("Result set has not more than one row but 1st received result set contains more than one row.");
    }
    public static HDatabaseException NotMoreThanOneRecordWasExpectedIn2ndRSet
    {
      [MethodImpl(MethodImplOptions.AggressiveOptimization | MethodImplOptions.AggressiveInlining)]
      get => New("Result set has not more than one row but 2nd received result set contains more than one row.");
    }
    public static HDatabaseException NotMoreThanOneRecordWasExpectedIn3rdRSet
    {
      [MethodImpl(MethodImplOptions.AggressiveOptimization | MethodImplOptions.AggressiveInlining)]
      get => New("Result set has not more than one row but 3rd received result set contains more than one row.");
    }
    public static HDatabaseException NotMoreThanOneRecordWasExpectedIn4thRSet
    {
      [MethodImpl(MethodImplOptions.AggressiveOptimization | MethodImplOptions.AggressiveInlining)]
      get => New("Result set has not more than one row but 4th received result set contains more than one row.");
    }
    public static HDatabaseException NotMoreThanOneRecordWasExpectedIn5thRSet
    {
      [MethodImpl(MethodImplOptions.AggressiveOptimization | MethodImplOptions.AggressiveInlining)]
      get => New("Result set has not more than one row but 5th received result set contains more than one row.");
    }

    /// <summary>
    /// Exactly-one family: the message describes only the case of zero rows, while a set holding
    /// too many rows is described by the at-most-one family above.
    /// </summary>
    public static HDatabaseException ExactlyOneRecordWasExpectedInRSet
    {
      [MethodImpl(MethodImplOptions.AggressiveOptimization | MethodImplOptions.AggressiveInlining)]
      get => New("Result set has exactly one row but received response has no rows.");
    }
    public static HDatabaseException ExactlyOneRecordWasExpectedIn1stRSet
    {
      [MethodImpl(MethodImplOptions.AggressiveOptimization | MethodImplOptions.AggressiveInlining)]
      get => New("Result set has exactly one row but 1st received result set has no rows.");
    }
    public static HDatabaseException ExactlyOneRecordWasExpectedIn2ndRSet
    {
      [MethodImpl(MethodImplOptions.AggressiveOptimization | MethodImplOptions.AggressiveInlining)]
      get => New("Result set has exactly one row but 2nd received result set has no rows.");
    }
    public static HDatabaseException ExactlyOneRecordWasExpectedIn3rdRSet
    {
      [MethodImpl(MethodImplOptions.AggressiveOptimization | MethodImplOptions.AggressiveInlining)]
      get => New("Result set has exactly one row but 3rd received result set has no rows.");
    }
    public static HDatabaseException ExactlyOneRecordWasExpectedIn4thRSet
    {
      [MethodImpl(MethodImplOptions.AggressiveOptimization | MethodImplOptions.AggressiveInlining)]
      get => New("Result set has exactly one row but 4th received result set has no rows.");
    }
    public static HDatabaseException ExactlyOneRecordWasExpectedIn5thRSet
    {
      [MethodImpl(MethodImplOptions.AggressiveOptimization | MethodImplOptions.AggressiveInlining)]
      get => New("Result set has exactly one row but 5th received result set has no rows.");
    }

    /// <summary>
    /// At-least-one family: the same empty-set wording as exactly-one, but here a set with many
    /// rows is acceptable, so the message describes only zero rows.
    /// </summary>
    public static HDatabaseException AtLeastOneRecordWasExpectedInRSet
    {
      [MethodImpl(MethodImplOptions.AggressiveOptimization | MethodImplOptions.AggressiveInlining)]
      get => New("Result set has at least one row but received response has no rows.");
    }
    public static HDatabaseException AtLeastOneRecordWasExpectedIn1stRSet
    {
      [MethodImpl(MethodImplOptions.AggressiveOptimization | MethodImplOptions.AggressiveInlining)]
      get => New("Result set has at least one row but 1st received result set has no rows.");
    }
    public static HDatabaseException AtLeastOneRecordWasExpectedIn2ndRSet
    {
      [MethodImpl(MethodImplOptions.AggressiveOptimization | MethodImplOptions.AggressiveInlining)]
      get => New("Result set has at least one row but 2nd received result set has no rows.");
    }
    public static HDatabaseException AtLeastOneRecordWasExpectedIn3rdRSet
    {
      [MethodImpl(MethodImplOptions.AggressiveOptimization | MethodImplOptions.AggressiveInlining)]
      get => New("Result set has at least one row but 3rd received result set has no rows.");
    }
    public static HDatabaseException AtLeastOneRecordWasExpectedIn4thRSet
    {
      [MethodImpl(MethodImplOptions.AggressiveOptimization | MethodImplOptions.AggressiveInlining)]
      get => New("Result set has at least one row but 4th received result set has no rows.");
    }
    public static HDatabaseException AtLeastOneRecordWasExpectedIn5thRSet
    {
      [MethodImpl(MethodImplOptions.AggressiveOptimization | MethodImplOptions.AggressiveInlining)]
      get => New("Result set has at least one row but 5th received result set has no rows.");
    }

    /// <summary>
    /// More-than-one family: the message reports zero or one row where two or more were needed.
    /// </summary>
    public static HDatabaseException MoreThanOneRecordWereExpectedInRSet
    {
      [MethodImpl(MethodImplOptions.AggressiveOptimization | MethodImplOptions.AggressiveInlining)]
      get => New("Result set has more than one row but received response has not more than one row.");
    }
    public static HDatabaseException MoreThanOneRecordWereExpectedIn1stRSet
    {
      [MethodImpl(MethodImplOptions.AggressiveOptimization | MethodImplOptions.AggressiveInlining)]
      get => New("Result set has more than one row but 1st received result set has not more than one row.");
    }
    public static HDatabaseException MoreThanOneRecordWereExpectedIn2ndRSet
    {
      [MethodImpl(MethodImplOptions.AggressiveOptimization | MethodImplOptions.AggressiveInlining)]
      get => New("Result set has more than one row but 2nd received result set has not more than one row.");
    }
    public static HDatabaseException MoreThanOneRecordWereExpectedIn3rdRSet
    {
      [MethodImpl(MethodImplOptions.AggressiveOptimization | MethodImplOptions.AggressiveInlining)]
      get => New("Result set has more than one row but 3rd received result set has not more than one row.");
    }
    public static HDatabaseException MoreThanOneRecordWereExpectedIn4thRSet
    {
      [MethodImpl(MethodImplOptions.AggressiveOptimization | MethodImplOptions.AggressiveInlining)]
      get => New("Result set has more than one row but 4th received result set has not more than one row.");
    }
    public static HDatabaseException MoreThanOneRecordWereExpectedIn5thRSet
    {
      [MethodImpl(MethodImplOptions.AggressiveOptimization | MethodImplOptions.AggressiveInlining)]
      get => New("Result set has more than one row but 5th received result set has not more than one row.");
    }
    #endregion

    #region RSets consistency exceptions
    /// <summary>
    /// The ordinal counts result sets from the first; for example, SecondResultSetWasExpected means
    /// the response ended after set 1, and FifthResultSetWasExpected means it ended after set 4.
    /// </summary>
    public static HDatabaseException SecondResultSetWasExpected
    {
      [MethodImpl(MethodImplOptions.AggressiveOptimization | MethodImplOptions.AggressiveInlining)]
      get => New("Query result contains only 1st result set but second was expected.");
    }
    public static HDatabaseException ThirdResultSetWasExpected
    {
      [MethodImpl(MethodImplOptions.AggressiveOptimization | MethodImplOptions.AggressiveInlining)]
      get => New("Query result contains only first two result sets but third was expected.");
    }
    public static HDatabaseException FourthResultSetWasExpected
    {
      [MethodImpl(MethodImplOptions.AggressiveOptimization | MethodImplOptions.AggressiveInlining)]
      get => New("Query result contains only first three results sets but fourth was expected.");
    }
    public static HDatabaseException FifthResultSetWasExpected
    {
      [MethodImpl(MethodImplOptions.AggressiveOptimization | MethodImplOptions.AggressiveInlining)]
      get => New("Query result contains only first four results sets but fifth was expected.");
    }
    /// <summary>
    /// Carries no detail beyond its fixed text, for a response whose result sets do not fit
    /// together in a way none of the specific properties above names.
    /// </summary>
    public static HDatabaseException InconsistentQueryResult
    {
      [MethodImpl(MethodImplOptions.AggressiveOptimization | MethodImplOptions.AggressiveInlining)]
      get => New("Query produced inconsistent result.");
    }
    #endregion
  }// HDBExceptions
}
