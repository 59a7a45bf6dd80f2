/*
 * Builds database exceptions for stored-procedure result checks by taking the message of the
 * matching HDBExceptions member and adding the procedure's name to it. Each public method of
 * HDBExceptionsSP passes its base exception and the caller's name to AppendProcedureName.
 * AppendProcedureName formats a new HDatabaseException through HDBExceptionCreator and reads the
 * base instance only for its Message. HDbOrmTypeAttribute is a marker with no members, and
 * HDBExceptionsSP carries it.
 */
using System;

namespace CommonHelpers
{
    /// <summary>
    /// Allowed on classes, structs, enums and delegates; AttributeUsage defaults make it single-use
    /// per target and inherited by derived classes.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Delegate)]
    public class HDbOrmTypeAttribute : Attribute { }

    /// <summary>
    /// Most methods come in families: one variant without an ordinal, plus variants for the 1st to
    /// 5th result sets. Each wraps the HDBExceptions member of the same name.
    /// </summary>
    [HDbOrmType]
    public static class HDBExceptionsSP
    {
        /// <summary>
        /// These methods return the exception and do not throw it, so the caller must write throw,
        /// as in throw HDBExceptionsSP.ExpectedResultSetWasNotReceived(name).
        /// </summary>
        public static HDatabaseException ExpectedResultSetWasNotReceived(string procedureName) => AppendProcedureName(HDBExceptions.ExpectedResultSetWasNotReceived, procedureName);

        /// <summary>
        /// A new exception is built on every call, because AppendProcedureName creates one from the
        /// base message and the name passed in.
        /// </summary>
        public static HDatabaseException NotMoreThanOneRecordWasExpectedInRSet(string procedureName) => AppendProcedureName(HDBExceptions.NotMoreThanOneRecordWasExpectedInRSet, procedureName);
        public static HDatabaseException NotMoreThanOneRecordWasExpectedIn1stRSet(string procedureName) => AppendProcedureName(HDBExceptions.NotMoreThanOneRecordWasExpectedIn1stRSet, procedureName);
        public static HDatabaseException NotMoreThanOneRecordWasExpectedIn2ndRSet(string procedureName) => AppendProcedureName(HDBExceptions.NotMoreThanOneRecordWasExpectedIn2ndRSet, procedureName);
        public static HDatabaseException NotMoreThanOneRecordWasExpectedIn3rdRSet(string procedureName) => AppendProcedureName(HDBExceptions.NotMoreThanOneRecordWasExpectedIn3rdRSet, procedureName);
        public static HDatabaseException NotMoreThanOneRecordWasExpectedIn4thRSet(string procedureName) => AppendProcedureName(HDBExceptions.NotMoreThanOneRecordWasExpectedIn4thRSet, procedureName);
        public static HDatabaseException NotMoreThanOneRecordWasExpectedIn5thRSet(string procedureName) => AppendProcedureName(HDBExceptions.NotMoreThanOneRecordWasExpectedIn5thRSet, procedureName);

        /// <summary>
        /// The exactly-one family differs from the at-most-one family above only in the base
        /// HDBExceptions member it wraps; the formatting is shared.
        /// </summary>
        public static HDatabaseException ExactlyOneRecordWasExpectedInRSet(string procedureName) => AppendProcedureName(HDBExceptions.ExactlyOneRecordWasExpectedInRSet, procedureName);
        public static HDatabaseException ExactlyOneRecordWasExpectedIn1stRSet(string procedureName) => AppendProcedureName(HDBExceptions.ExactlyOneRecordWasExpectedIn1stRSet, procedureName);
        public static HDatabaseException ExactlyOneRecordWasExpectedIn2ndRSet(string procedureName) => AppendProcedureName(HDBExceptions.ExactlyOneRecordWasExpectedIn2ndRSet, procedureName);
        public static HDatabaseException ExactlyOneRecordWasExpectedIn3rdRSet(string procedureName) => AppendProcedureName(HDBExceptions.ExactlyOneRecordWasExpectedIn3rdRSet, procedureName);
        public static HDatabaseException ExactlyOneRecordWasExpectedIn4thRSet(string procedureName) => AppendProcedureName(HDBExceptions.ExactlyOneRecordWasExpectedIn4thRSet, procedureName);
        public static HDatabaseException ExactlyOneRecordWasExpectedIn5thRSet(string procedureName) => AppendProcedureName(HDBExceptions.ExactlyOneRecordWasExpectedIn5thRSet, procedureName);

        /// <summary>
        /// The at-least-one family follows the same six-variant layout: no ordinal, then the 1st to
        /// 5th result sets.
        /// </summary>
        public static HDatabaseException AtLeastOneRecordWasExpectedInRSet(string procedureName) => AppendProcedureName(HDBExceptions.AtLeastOneRecordWasExpectedInRSet, procedureName);
        public static HDatabaseException AtLeastOneRecordWasExpectedIn1stRSet(string procedureName) => AppendProcedureName(HDBExceptions.AtLeastOneRecordWasExpectedIn1stRSet, procedureName);
        public static HDatabaseException AtLeastOneRecordWasExpectedIn2ndRSet(string procedureName) => AppendProcedureName(HDBExceptions.AtLeastOneRecordWasExpectedIn2ndRSet, procedureName);
        public static HDatabaseException AtLeastOneRecordWasExpectedIn3rdRSet(string procedureName) => AppendProcedureName(HDBExceptions.AtLeastOneRecordWasExpectedIn3rdRSet, procedureName);
        public static HDatabaseException AtLeastOneRecordWasExpectedIn4thRSet(string procedureName) => AppendProcedureName(HDBExceptions.AtLeastOneRecordWasExpectedIn4thRSet, procedureName);
        public static HDatabaseException AtLeastOneRecordWasExpectedIn5thRSet(string procedureName) => AppendProcedureName(HDBExceptions.AtLeastOneRecordWasExpectedIn5thRSet, procedureName);

        /// <summary>
        /// The more-than-one family likewise maps one to one onto HDBExceptions members with
        /// identical names.
        /// </summary>
        public static HDatabaseException MoreThanOneRecordWereExpectedInRSet(string procedureName) => AppendProcedureName(HDBExceptions.MoreThanOneRecordWereExpectedInRSet, procedureName);
        public static HDatabaseException MoreThanOneRecordWereExpectedIn1stRSet(string procedureName) => AppendProcedureName(HDBExceptions.MoreThanOneRecordWereExpectedIn1stRSet, procedureName);
        public static HDatabaseException MoreThanOneRecordWereExpectedIn2ndRSet(string procedureName) => AppendProcedureName(HDBExceptions.MoreThanOneRecordWereExpectedIn2ndRSet, procedureName);
        public static HDatabaseException MoreThanOneRecordWereExpectedIn3rdRSet(string procedureName) => AppendProcedureName(HDBExceptions.MoreThanOneRecordWereExpectedIn3rdRSet, procedureName);
        public static HDatabaseException MoreThanOneRecordWereExpectedIn4thRSet(string procedureName) => AppendProcedureName(HDBExceptions.MoreThanOneRecordWereExpectedIn4thRSet, procedureName);
        public static HDatabaseException MoreThanOneRecordWereExpectedIn5thRSet(string procedureName) => AppendProcedureName(HDBExceptions.MoreThanOneRecordWereExpectedIn5thRSet, procedureName);

        /// <summary>
        /// The ordinal range of this family starts at the second result set and ends at the fifth;
        /// no first-set variant is declared here.
        /// </summary>
        public static HDatabaseException SecondResultSetWasExpected(string procedureName) => AppendProcedureName(HDBExceptions.SecondResultSetWasExpected, procedureName);
        public static HDatabaseException ThirdResultSetWasExpected(string procedureName) => AppendProcedureName(HDBExceptions.ThirdResultSetWasExpected, procedureName);
        public static HDatabaseException FourthResultSetWasExpected(string procedureName) => AppendProcedureName(HDBExceptions.FourthResultSetWasExpected, procedureName);
        public static HDatabaseException FifthResultSetWasExpected(string procedureName) => AppendProcedureName(HDBExceptions.FifthResultSetWasExpected, procedureName);

        /// <summary>
        /// The public name differs from its source: this wraps
        /// HDBExceptions.InconsistentQueryResult, not a member called InconsistentResult.
        /// </summary>
        public static HDatabaseException InconsistentResult(string procedureName) => AppendProcedureName(HDBExceptions.InconsistentQueryResult, procedureName);

        #region Private methods

        /// <summary>
        /// Every public method above funnels through here, so a change to the message layout
        /// changes all of them at once.
        /// </summary>
        private static HDatabaseException AppendProcedureName(HDatabaseException e, string procedureName)
        {
            // The argument check runs before e.Message is dereferenced; keep it first if this
            // method is edited.
            HArgChecking.VerifyNotNulls(e, procedureName);
            // The template places the base message, a line break, then a parenthesized label and
            // the bracketed name. For procedure dbo.GetOrders with the English text chosen, the
            // second line reads (Stored procedure: [dbo.GetOrders].). HLocal.TEXT receives the
            // English and Russian forms of that label.
            return HDBExceptionCreator.Create("{0}\n({1}: [{2}].)", e.Message, HLocal.TEXT("Stored procedure", "Хранимая процедура"), procedureName);
        }

        #endregion
    }
}
