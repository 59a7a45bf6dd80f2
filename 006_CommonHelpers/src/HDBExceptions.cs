/*
 * Ready-made HDatabaseException values describe result-set shape violations: wrong record counts
 * in an unnumbered or first-to-fifth result set, a missing result set, and an inconsistent query
 * result. Each getter builds a new exception on every read, so a thrown instance is not shared
 * between throws and gets its own stack trace. HLocal.TEXT picks the message from an English and a
 * Russian text at that moment. The first member access runs the static constructor, which touches
 * CommonHelpers_Data and through it CommonHelpers_Core.
 */
using System.Data.Common;
using System.Data.SqlClient;
using System.Diagnostics.CodeAnalysis;
using System.Net.Sockets;
using System.Runtime.CompilerServices;

using CommonHelpers;

namespace CommonHelpers
{
    public static class HDBExceptions
    {
        /// <summary>
        /// The message says only that the expected result set is missing, without naming its
        /// position; the numbered Second to Fifth properties below name it.
        /// </summary>
        public static HDatabaseException ExpectedResultSetWasNotReceived
        {
            // A getter rather than a cached field: two reads give two distinct objects, so
            // comparing these exceptions by reference never matches.
            get
            {
                return new HDatabaseException(
                    HLocal.TEXT(
                        "Expected result-set was not recieved.",
                        "Ожидаемый резалт-сет не был получен."));
            }
        }

        /// <summary>
        /// Not-more-than-one group: zero or one record satisfies the rule, so the message fits a
        /// count of two or more. The unnumbered property leaves the result set unspecified, while
        /// the variants below name its position.
        /// </summary>
        public static HDatabaseException NotMoreThanOneRecordWasExpectedInRSet
        {
            get
            {
                return new HDatabaseException(
                    HLocal.TEXT(
                        "Not more than one record was expected in result-set.",
                        "Ожидалось не более одной записи в резалт-сете."));
            }
        }
        /// <summary>
        /// Positions count from one, so 1-st is the first result set, not index 1 of a zero-based
        /// list.
        /// </summary>
        public static HDatabaseException NotMoreThanOneRecordWasExpectedIn1stRSet
        {
            get
            {
                return new HDatabaseException(
                    HLocal.TEXT(
                        "Not more than one record was expected in 1-st result-set.",
                        "Ожидалось не более одной записи в 1-м резалт-сете."));
            }
        }
        public static HDatabaseException NotMoreThanOneRecordWasExpectedIn2ndRSet
        {
            get
            {
                return new HDatabaseException(
                    HLocal.TEXT(
                        "Not more than one record was expected in 2-nd result-set.",
                        "Ожидалось не более одной записи во 2-м резалт-сете."));
            }
        }
        public static HDatabaseException NotMoreThanOneRecordWasExpectedIn3rdRSet
        {
            get
            {
                return new HDatabaseException(
                    HLocal.TEXT(
                        "Not more than one record was expected in 3-rd result-set.",
                        "Ожидалось не более одной записи в 3-м резалт-сете."));
            }
        }
        public static HDatabaseException NotMoreThanOneRecordWasExpectedIn4thRSet
        {
            get
            {
                return new HDatabaseException(
                    HLocal.TEXT(
                        "Not more than one record was expected in 4-th result-set.",
                        "Ожидалось не более одной записи в 4-м резалт-сете."));
            }
        }
        /// <summary>
        /// Fifth is the highest position offered in every group; there is no property for a sixth
        /// result set.
        /// </summary>
        public static HDatabaseException NotMoreThanOneRecordWasExpectedIn5thRSet
        {
            get
            {
                return new HDatabaseException(
                    HLocal.TEXT(
                        "Not more than one record was expected in 5-th result-set.",
                        "Ожидалось не более одной записи в 5-м резалт-сете."));
            }
        }

        /// <summary>
        /// Exactly-one group: the message fits both a count of zero and a count of two or more, and
        /// it does not say which happened; the at-least-one and not-more-than-one groups each name
        /// one side.
        /// </summary>
        public static HDatabaseException ExactlyOneRecordWasExpectedInRSet
        {
            get
            {
                return new HDatabaseException(
                    HLocal.TEXT(
                        "Exactly one record was expected in result-set.",
                        "Ожидалась ровно одна запись в резалт-сете."));
            }
        }
        public static HDatabaseException ExactlyOneRecordWasExpectedIn1stRSet
        {
            get
            {
                return new HDatabaseException(
                    HLocal.TEXT(
                        "Exactly one record was expected in 1-st result-set.",
                        "Ожидалась ровно одна запись в 1-м резалт-сете."));
            }
        }
        public static HDatabaseException ExactlyOneRecordWasExpectedIn2ndRSet
        {
            get
            {
                return new HDatabaseException(
                    HLocal.TEXT(
                        "Exactly one record was expected in 2-nd result-set.",
                        "Ожидалась ровно одна запись во 2-м резалт-сете."));
            }
        }
        public static HDatabaseException ExactlyOneRecordWasExpectedIn3rdRSet
        {
            get
            {
                return new HDatabaseException(
                    HLocal.TEXT(
                        "Exactly one record was expected in 3-rd result-set.",
                        "Ожидалась ровно одна запись в 3-м резалт-сете."));
            }
        }
        public static HDatabaseException ExactlyOneRecordWasExpectedIn4thRSet
        {
            get
            {
                return new HDatabaseException(
                    HLocal.TEXT(
                        "Exactly one record was expected in 4-th result-set.",
                        "Ожидалась ровно одна запись в 4-м резалт-сете."));
            }
        }
        public static HDatabaseException ExactlyOneRecordWasExpectedIn5thRSet
        {
            get
            {
                return new HDatabaseException(
                    HLocal.TEXT(
                        "Exactly one record was expected in 5-th result-set.",
                        "Ожидалась ровно одна запись в 5-м резалт-сете."));
            }
        }

        /// <summary>
        /// At-least-one group: the message fits a count of zero only; any count from one up
        /// satisfies the rule.
        /// </summary>
        public static HDatabaseException AtLeastOneRecordWasExpectedInRSet
        {
            get
            {
                return new HDatabaseException(
                    HLocal.TEXT(
                        "At least one record was expected in result-set.",
                        "Ожидалась как минимум одна запись в резалт-сете."));
            }
        }
        public static HDatabaseException AtLeastOneRecordWasExpectedIn1stRSet
        {
            get
            {
                return new HDatabaseException(
                    HLocal.TEXT(
                        "At least one record was expected in 1-st result-set.",
                        "Ожидалась как минимум одна запись в 1-м резалт-сете."));
            }
        }
        public static HDatabaseException AtLeastOneRecordWasExpectedIn2ndRSet
        {
            get
            {
                return new HDatabaseException(
                    HLocal.TEXT(
                        "At least one record was expected in 2-nd result-set.",
                        "Ожидалась как минимум одна запись во 2-м резалт-сете."));
            }
        }
        public static HDatabaseException AtLeastOneRecordWasExpectedIn3rdRSet
        {
            get
            {
                return new HDatabaseException(
                    HLocal.TEXT(
                        "At least one record was expected in 3-rd result-set.",
                        "Ожидалась как минимум одна запись в 3-м резалт-сете."));
            }
        }
        public static HDatabaseException AtLeastOneRecordWasExpectedIn4thRSet
        {
            get
            {
                return new HDatabaseException(
                    HLocal.TEXT(
                        "At least one record was expected in 4-th result-set.",
                        "Ожидалась как минимум одна запись в 4-м резалт-сете."));
            }
        }
        public static HDatabaseException AtLeastOneRecordWasExpectedIn5thRSet
        {
            get
            {
                return new HDatabaseException(
                    HLocal.TEXT(
                        "At least one record was expected in 5-th result-set.",
                        "Ожидалась как минимум одна запись в 5-м резалт-сете."));
            }
        }

        /// <summary>
        /// More-than-one group: the message fits a count of zero or one; two or more records
        /// satisfy the rule.
        /// </summary>
        public static HDatabaseException MoreThanOneRecordWereExpectedInRSet
        {
            get
            {
                return new HDatabaseException(
                    HLocal.TEXT(
                        "More than one record were expected in result-set.",
                        "Ожидалось более чем одна запись в резалт-сете."));
            }
        }
        public static HDatabaseException MoreThanOneRecordWereExpectedIn1stRSet
        {
            get
            {
                return new HDatabaseException(
                    HLocal.TEXT(
                        "More than one record were expected in 1-st result-set.",
                        "Ожидалось более чем одна запись в 1-м резалт-сете."));
            }
        }
        public static HDatabaseException MoreThanOneRecordWereExpectedIn2ndRSet
        {
            get
            {
                return new HDatabaseException(
                    HLocal.TEXT(
                        "More than one record were expected in 2-nd result-set.",
                        "Ожидалось более чем одна запись во 2-м резалт-сете."));
            }
        }
        public static HDatabaseException MoreThanOneRecordWereExpectedIn3rdRSet
        {
            get
            {
                return new HDatabaseException(
                    HLocal.TEXT(
                        "More than one record were expected in 3-rd result-set.",
                        "Ожидалось более чем одна запись в 3-м резалт-сете."));
            }
        }
        public static HDatabaseException MoreThanOneRecordWereExpectedIn4thRSet
        {
            get
            {
                return new HDatabaseException(
                    HLocal.TEXT(
                        "More than one record were expected in 4-th result-set.",
                        "Ожидалось более чем одна запись в 4-м резалт-сете."));
            }
        }
        public static HDatabaseException MoreThanOneRecordWereExpectedIn5thRSet
        {
            get
            {
                return new HDatabaseException(
                    HLocal.TEXT(
                        "More than one record were expected in 5-th result-set.",
                        "Ожидалось более чем одна запись в 5-м резалт-сете."));
            }
        }

        /// <summary>
        /// Numbering starts at the second result set; an absent first or only result set is covered
        /// by ExpectedResultSetWasNotReceived.
        /// </summary>
        public static HDatabaseException SecondResultSetWasExpected
        {
            get
            {
                return new HDatabaseException(
                    HLocal.TEXT(
                        "2-nd result-set was expected.",
                        "Ожидался 2-й резалт-сет."));
            }
        }
        public static HDatabaseException ThirdResultSetWasExpected
        {
            get
            {
                return new HDatabaseException(
                    HLocal.TEXT(
                        "3-rd result-set was expected.",
                        "Ожидался 3-й резалт-сет."));
            }
        }
        public static HDatabaseException FourthResultSetWasExpected
        {
            get
            {
                return new HDatabaseException(
                    HLocal.TEXT(
                        "4-th result-set was expected.",
                        "Ожидался 4-й резалт-сет."));
            }
        }
        /// <summary>
        /// As with the record-count groups, the fifth result set is the last position with its own
        /// property.
        /// </summary>
        public static HDatabaseException FifthResultSetWasExpected
        {
            get
            {
                return new HDatabaseException(
                    HLocal.TEXT(
                        "5-th result-set was expected.",
                        "Ожидался 5-й резалт-сет."));
            }
        }

        /// <summary>
        /// Carries no detail about which parts of the result disagree; HDBExceptionCreator.Create
        /// builds an HDatabaseException with a formatted message instead.
        /// </summary>
        public static HDatabaseException InconsistentQueryResult
        {
            get
            {
                return new HDatabaseException(
                    HLocal.TEXT(
                        "Database query has returned inconsistent result.",
                        "Запрос к базе данных вернул противоречивый результат."));
            }
        }
        
        /// <summary>
        /// Runs once before the first property read and forces CommonHelpers_Data's static
        /// initialization, which in turn touches CommonHelpers_Core.
        /// </summary>
        static HDBExceptions()
        {
            CommonHelpers_Data.Access();
        }
    }
}
