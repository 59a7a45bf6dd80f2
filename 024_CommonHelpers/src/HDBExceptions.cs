/*
 * Serves a fixed set of HDatabaseException messages for result-set checks: missing result sets,
 * wrong record counts in a set, and an unexplained inconsistency. Every property getter builds a
 * new exception on each read, so callers throw the returned value directly and each throw gets its
 * own stack trace. The count rules come in four kinds: at most one, exactly one, at least one and
 * more than one. Each kind has a generic variant plus variants that name the first to fifth set.
 * Nothing is kept between reads.
 */
namespace CommonHelpers
{
    /// <summary>
    /// Holds no state and checks nothing itself; callers count rows or sets first and then throw
    /// the property that matches the rule that failed.
    /// </summary>
    public static class HDBExceptions
    {
        //HDatabaseException-derived exceptions associated with expected number of sets
        public static HDatabaseException ExpectedResultSetWasNotReceived
        {
            get
            {
                // Generic message for a missing set when the caller does not say which one; the
                // SecondResultSetWasExpected group further down names the position instead.
                return new HDatabaseException("One of expected result sets was not received.");
            }
        }

        public static HDatabaseException NotMoreThanOneRecordWasExpectedInRSet
        {
            get
            {
                // The message describes two or more rows in a set where zero or one is acceptable,
                // without saying which set.
                return new HDatabaseException(
                    "We expected not more than one record in a result set, but received more.");
            }
        }

        public static HDatabaseException NotMoreThanOneRecordWasExpectedIn1stRSet
        {
            get
            {
                // Same rule as above but naming the first set; the second to fifth variants that
                // follow change only the ordinal word in the text.
                return new HDatabaseException(
                    "We expected not more than one record in the first result set, but received more.");
            }
        }

        public static HDatabaseException NotMoreThanOneRecordWasExpectedIn2ndRSet
        {
            get
            {
                return new HDatabaseException(
                    "We expected not more than one record in the second result set, but received more.");
            }
        }

        public static HDatabaseException NotMoreThanOneRecordWasExpectedIn3rdRSet
        {
            get
            {
                return new HDatabaseException(
                    "We expected not more than one record in the third result set, but received more.");
            }
        }

        public static HDatabaseException NotMoreThanOneRecordWasExpectedIn4thRSet
        {
            get
            {
                return new HDatabaseException(
                    "We expected not more than one record in the fourth result set, but received more.");
            }
        }

        /// <summary>
        /// In every group the ordinals stop at the fifth set; a sixth or later set has only the
        /// generic RSet variant.
        /// </summary>
        public static HDatabaseException NotMoreThanOneRecordWasExpectedIn5thRSet
        {
            get
            {
                return new HDatabaseException(
                    "We expected not more than one record in the fifth result set, but received more.");
            }
        }

        // exactly one record
        public static HDatabaseException ExactlyOneRecordWasExpectedInRSet
        {
            get
            {
                // The message describes any count other than one, so it fits both an empty set and
                // a set with extra rows; for example, both 0 rows and 2 rows break this rule.
                return new HDatabaseException("We expected exactly one record in the result set.");
            }
        }

        public static HDatabaseException ExactlyOneRecordWasExpectedIn1stRSet
        {
            get
            {
                // First-set form of the exactly-one rule; the next four repeat it for the second
                // to fifth sets.
                return new HDatabaseException(
                    "We expected exactly one record in the first result set.");
            }
        }

        public static HDatabaseException ExactlyOneRecordWasExpectedIn2ndRSet
        {
            get
            {
                return new HDatabaseException(
                    "We expected exactly one record in the second result set.");
            }
        }

        public static HDatabaseException ExactlyOneRecordWasExpectedIn3rdRSet
        {
            get
            {
                return new HDatabaseException(
                    "We expected exactly one record in the third result set.");
            }
        }

        public static HDatabaseException ExactlyOneRecordWasExpectedIn4thRSet
        {
            get
            {
                return new HDatabaseException(
                    "We expected exactly one record in the fourth result set.");
            }
        }

        public static HDatabaseException ExactlyOneRecordWasExpectedIn5thRSet
        {
            get
            {
                return new HDatabaseException(
                    "We expected exactly one record in the fifth result set.");
            }
        }

        // at least one record
        public static HDatabaseException AtLeastOneRecordWasExpectedInRSet
        {
            get
            {
                // The message describes an empty set; any count from one upward satisfies this
                // rule.
                return new HDatabaseException(
                    "We expected at least one record in the result set.");
            }
        }

        public static HDatabaseException AtLeastOneRecordWasExpectedIn1stRSet
        {
            get
            {
                return new HDatabaseException(
                    "We expected at least one record in the first result set.");
            }
        }

        public static HDatabaseException AtLeastOneRecordWasExpectedIn2ndRSet
        {
            get
            {
                return new HDatabaseException(
                    "We expected at least one record in the second result set.");
            }
        }

        public static HDatabaseException AtLeastOneRecordWasExpectedIn3rdRSet
        {
            get
            {
                return new HDatabaseException(
                    "We expected at least one record in the third result set.");
            }
        }

        public static HDatabaseException AtLeastOneRecordWasExpectedIn4thRSet
        {
            get
            {
                return new HDatabaseException(
                    "We expected at least one record in the fourth result set.");
            }
        }

        public static HDatabaseException AtLeastOneRecordWasExpectedIn5thRSet
        {
            get
            {
                return new HDatabaseException(
                    "We expected at least one record in the fifth result set.");
            }
        }

        //  more than one record
         public static HDatabaseException MoreThanOneRecordWereExpectedInRSet
        {
            get
            {
                // The message describes a set with zero or one rows where two or more are
                // required; for example, a single returned row breaks it.
                return new HDatabaseException(
                    "We expected more than one record in the result set.");
            }
        }

        public static HDatabaseException MoreThanOneRecordWereExpectedIn1stRSet
        {
            get
            {
                // First-set form; the next four differ only in the ordinal.
                return new HDatabaseException(
                    "We expected more than one record in the first result set.");
            }
        }

        public static HDatabaseException MoreThanOneRecordWereExpectedIn2ndRSet
        {
            get
            {
                return new HDatabaseException(
                    "We expected more than one record in the second result set.");
            }
        }

        public static HDatabaseException MoreThanOneRecordWereExpectedIn3rdRSet
        {
            get
            {
                return new HDatabaseException(
                    "We expected more than one record in the third result set.");
            }
        }

        public static HDatabaseException MoreThanOneRecordWereExpectedIn4thRSet
        {
            get
            {
                return new HDatabaseException(
                    "We expected more than one record in the fourth result set.");
            }
        }

        public static HDatabaseException MoreThanOneRecordWereExpectedIn5thRSet
        {
            get
            {
                return new HDatabaseException(
                    "We expected more than one record in the fifth result set.");
            }
        }

        public static HDatabaseException SecondResultSetWasExpected
        {
            get
            {
                // Positional group: this one fits a query that produced exactly one set, and the
                // next three fit queries that produced two, three and four sets.
                return new HDatabaseException("We expected that query would give us at " +
                    "least two result sets, but only one was given.");
            }
        }

        public static HDatabaseException ThirdResultSetWasExpected
        {
            get
            {
                return new HDatabaseException("We expected that query would give us at " +
                    "least three result sets, but only two was given.");
            }
        }

        public static HDatabaseException FourthResultSetWasExpected
        {
            get
            {
                return new HDatabaseException("We expected that query would give us at " +
                    "least four result sets, but only three were given.");
            }
        }

        public static HDatabaseException FifthResultSetWasExpected
        {
            get
            {
                // Last positional variant; nothing here covers a missing sixth set.
                return new HDatabaseException("We expected that query would give us at " +
                    "least five result sets, but only four were given.");
            }
        }

        public static HDatabaseException InconsistentQueryResult
        {
            get
            {
                // Catch-all with no detail in the text; when the cause is known,
                // HDBExceptionCreator.Create can carry it in a formatted message instead.
                return new HDatabaseException(
                    "Query result seems to be inconsistent, but we're unable to indentify why.");
            }
        }
    }
}
