/*
 * Builds HDatabaseException objects whose multi-line messages describe how a stored procedure's
 * output failed to match what its caller expected. The failures covered are getting only a return
 * value instead of a single value, too many or too few records in the single result set or in one
 * of the first five, a result set missing at positions two to five, and a general inconsistent
 * result. The first class takes the procedure name and quotes it in every message, while the
 * second exposes the same messages as parameterless static properties. No member throws; each
 * hands back a new exception that the caller must throw itself. Lines are joined with
 * Environment.NewLine, so the break characters follow the host platform.
 */
using System;
using System.Data.SqlClient;
using System.Data.Common;

namespace CommonHelpers
{
	/// <summary>
	/// HDBExceptions - For stored procedures automatic exceptions include SQL error
	/// </summary>
	[HDbOrmType]
	public static class HDBExceptionsSP
	{
		/// <summary>
		/// Each method only formats text and constructs the exception. procedureName is
		/// interpolated as-is between single quotes, so a null name produces empty quotes rather
		/// than an error, and no argument check is made.
		/// </summary>
		public static HDatabaseException ExpectedResultSetWasNotReceived(string procedureName)
		{
			// The message spans three lines: the quoted procedure name and the expectation, the
			// kind of value that was wanted, and what actually came back.
			return new HDatabaseException($"The stored procedure '{procedureName}' expected to return{Environment.NewLine}a valid single value{Environment.NewLine}got only a return value");
		}

		/// <summary>
		/// The plain RSet variant speaks of "its returned result set" for a procedure read as one
		/// result set. The 1st to 5th variants name a position among several result sets instead.
		/// </summary>
		public static HDatabaseException NotMoreThanOneRecordWasExpectedInRSet(string procedureName)
		{
			// The alignment 15 on the literal pads only text shorter than 15 characters, on the
			// left. "more than 1 record" has 18 characters, so it is inserted unchanged and
			// followed directly by the next word of the message.
			return new HDatabaseException($"No single value wa's expected from stored procedure '{procedureName}'{Environment.NewLine}it returned {"more than 1 record",15}in its returned result set");
		}
		/// <summary>
		/// Differs from the plain RSet variant only in naming the 1st result set. Because there is
		/// no earlier set, there is no extra trailing line.
		/// </summary>
		public static HDatabaseException NotMoreThanOneRecordWasExpectedIn1stRSet(string procedureName)
		{
			return new HDatabaseException($"No single value wa's expected from stored procedure '{procedureName}'{Environment.NewLine}it returned {"more than 1 record",15}in its 1st result set");
		}
		public static HDatabaseException NotMoreThanOneRecordWasExpectedIn2ndRSet(string procedureName)
		{
			// From the 2nd position on, a third line states that the earlier result sets met the
			// same condition. The Nth variant lists positions N-1 down to 1, so the 2nd names only
			// the 1st.
			return new HDatabaseException($"No single value wa's expected from stored procedure '{procedureName}'{Environment.NewLine}it returned {"more than 1 record",15}in its 2nd result set{Environment.NewLine}1st result set contained {"more than 1 record",15}in it");
		}
		public static HDatabaseException NotMoreThanOneRecordWasExpectedIn3rdRSet(string procedureName)
		{
			// Same layout as the 2nd-set message. The trailing line grows by one position per
			// step, here "2nd and 1st".
			return new HDatabaseException($"No single value wa's expected from stored procedure '{procedureName}'{Environment.NewLine}it returned {"more than 1 record",15}in its 3rd result set{Environment.NewLine}2nd and 1st result sets contained {"more than 1 record",15}in it");
		}
		public static HDatabaseException NotMoreThanOneRecordWasExpectedIn4thRSet(string procedureName)
		{
			return new HDatabaseException($"No single value wa's expected from stored procedure '{procedureName}'{Environment.NewLine}it returned {"more than 1 record",15}in its 4th result set{Environment.NewLine}3rd, 2nd and 1st result sets contained {"more than 1 record",15}in it");
		}
		public static HDatabaseException NotMoreThanOneRecordWasExpectedIn5thRSet(string procedureName)
		{
			return new HDatabaseException($"No single value wa's expected from stored procedure '{procedureName}'{Environment.NewLine}it returned {"more than 1 record",15}in its 5th result set{Environment.NewLine}4th, 3rd, 2nd and 1st result sets contained {"more than 1 record",15}in it");
		}

		/// <summary>
		/// The exactly-one family puts the requirement first and the returned count second.
		/// "Exactly 1 record" has 16 characters and "0 or than 1 record" has 18, so the width of 15
		/// adds no padding to either value.
		/// </summary>
		public static HDatabaseException ExactlyOneRecordWasExpectedInRSet(string procedureName)
		{
			return new HDatabaseException($"{"Exactly 1 record",15}was expected from stored procedure '{procedureName}'{Environment.NewLine}it returned {"0 or than 1 record",15}in its returned result set");
		}
		public static HDatabaseException ExactlyOneRecordWasExpectedIn1stRSet(string procedureName)
		{
			// Two-line message for the first result set; like the other 1st variants it carries no
			// line about earlier sets.
			return new HDatabaseException($"{"Exactly 1 record",15}was expected from stored procedure '{procedureName}'{Environment.NewLine}it returned {"0 or than 1 record",15}in its 1st result set");
		}
		public static HDatabaseException ExactlyOneRecordWasExpectedIn2ndRSet(string procedureName)
		{
			// The trailing line uses the lower-case "exactly 1 record", 16 characters, so it too
			// is inserted without padding.
			return new HDatabaseException($"{"Exactly 1 record",15}was expected from stored procedure '{procedureName}'{Environment.NewLine}it returned {"0 or than 1 record",15}in its 2nd result set{Environment.NewLine}1st result set didn't contain {"exactly 1 record",15}in it");
		}
		public static HDatabaseException ExactlyOneRecordWasExpectedIn3rdRSet(string procedureName)
		{
			return new HDatabaseException($"{"Exactly 1 record",15}was expected from stored procedure '{procedureName}'{Environment.NewLine}it returned {"0 or than 1 record",15}in its 3rd result set{Environment.NewLine}2nd and 1st result sets didn't contain {"exactly 1 record",15}in it");
		}
		public static HDatabaseException ExactlyOneRecordWasExpectedIn4thRSet(string procedureName)
		{
			return new HDatabaseException($"{"Exactly 1 record",15}was expected from stored procedure '{procedureName}'{Environment.NewLine}it returned {"0 or than 1 record",15}in its 4th result set{Environment.NewLine}3rd, 2nd and 1st result sets didn't contain {"exactly 1 record",15}in it");
		}
		public static HDatabaseException ExactlyOneRecordWasExpectedIn5thRSet(string procedureName)
		{
			return new HDatabaseException($"{"Exactly 1 record",15}was expected from stored procedure '{procedureName}'{Environment.NewLine}it returned {"0 or than 1 record",15}in its 5th result set{Environment.NewLine}4rd, 3th, 2nd and 1st result sets didn't contain {"exactly 1 record",15}in it");
		}

		/// <summary>
		/// The at-least-one family reuses the exactly-one wording for the returned count. Only the
		/// leading requirement, "At least 1 record" at 17 characters, and the trailing line's
		/// phrase differ.
		/// </summary>
		public static HDatabaseException AtLeastOneRecordWasExpectedInRSet(string procedureName)
		{
			return new HDatabaseException($"{"At least 1 record",15}was expected from stored procedure '{procedureName}'{Environment.NewLine}it returned {"0 or than 1 record",15}in its returned result set");
		}
		public static HDatabaseException AtLeastOneRecordWasExpectedIn1stRSet(string procedureName)
		{
			return new HDatabaseException($"{"At least 1 record",15}was expected from stored procedure '{procedureName}'{Environment.NewLine}it returned {"0 or than 1 record",15}in its 1st result set");
		}
		public static HDatabaseException AtLeastOneRecordWasExpectedIn2ndRSet(string procedureName)
		{
			// The trailing line says the 1st set lacked at least one record, mirroring the
			// structure of the other 2nd-position messages.
			return new HDatabaseException($"{"At least 1 record",15}was expected from stored procedure '{procedureName}'{Environment.NewLine}it returned {"0 or than 1 record",15}in its 2nd result set{Environment.NewLine}1st result set didn't contain {"at least 1 record",15}in it");
		}
		public static HDatabaseException AtLeastOneRecordWasExpectedIn3rdRSet(string procedureName)
		{
			return new HDatabaseException($"{"At least 1 record",15}was expected from stored procedure '{procedureName}'{Environment.NewLine}it returned {"0 or than 1 record",15}in its 3rd result set{Environment.NewLine}2nd and 1st result sets didn't contain {"at least 1 record",15}in it");
		}
		public static HDatabaseException AtLeastOneRecordWasExpectedIn4thRSet(string procedureName)
		{
			return new HDatabaseException($"{"At least 1 record",15}was expected from stored procedure '{procedureName}'{Environment.NewLine}it returned {"0 or than 1 record",15}in its 4th result set{Environment.NewLine}3rd, 2nd and 1st result sets didn't contain {"at least 1 record",15}in it");
		}
		public static HDatabaseException AtLeastOneRecordWasExpectedIn5thRSet(string procedureName)
		{
			return new HDatabaseException($"{"At least 1 record",15}was expected from stored procedure '{procedureName}'{Environment.NewLine}it returned {"0 or than 1 record",15}in its 5th result set{Environment.NewLine}4th, 3rd, 2nd and 1st result sets didn't contain {"at least 1 record",15}in it");
		}

		/// <summary>
		/// In the more-than-one family the returned count reads "0 or a single record", 20
		/// characters, so again nothing is padded.
		/// </summary>
		public static HDatabaseException MoreThanOneRecordWereExpectedInRSet(string procedureName)
		{
			return new HDatabaseException($"{"More than 1 record",15}was expected from stored procedure '{procedureName}'{Environment.NewLine}it returned {"0 or a single record",15}in its returned result set");
		}
		public static HDatabaseException MoreThanOneRecordWereExpectedIn1stRSet(string procedureName)
		{
			return new HDatabaseException($"{"More than 1 record",15}was expected from stored procedure '{procedureName}'{Environment.NewLine}it returned {"0 or a single record",15}in its 1st result set");
		}
		public static HDatabaseException MoreThanOneRecordWereExpectedIn2ndRSet(string procedureName)
		{
			// From here to the 5th variant, the trailing line says earlier sets did not hold more
			// than one record, listed in descending order as in the other families.
			return new HDatabaseException($"{"More than 1 record",15}was expected from stored procedure '{procedureName}'{Environment.NewLine}it returned {"0 or a single record",15}in its 2nd result set{Environment.NewLine}1st result set didn't conatin {"more than 1 record",15}in it");
		}
		public static HDatabaseException MoreThanOneRecordWereExpectedIn3rdRSet(string procedureName)
		{
			return new HDatabaseException($"{"More than 1 record",15}was expected from stored procedure '{procedureName}'{Environment.NewLine}it returned {"0 or a single record",15}in its 3rd result set{Environment.NewLine}2nd and 1st result sets didn't conatin {"more than 1 record",15}in it");
		}
		public static HDatabaseException MoreThanOneRecordWereExpectedIn4thRSet(string procedureName)
		{
			return new HDatabaseException($"{"More than 1 record",15}was expected from stored procedure '{procedureName}'{Environment.NewLine}it returned {"0 or a single record",15}in its 4th result set{Environment.NewLine}3rd, 2nd and 1st result sets didn't conatin {"more than 1 record",15}in it");
		}
		public static HDatabaseException MoreThanOneRecordWereExpectedIn5thRSet(string procedureName)
		{
			return new HDatabaseException($"{"More than 1 record",15}was expected from stored procedure '{procedureName}'{Environment.NewLine}it returned {"0 or a single record",15}in its 5th result set{Environment.NewLine}4th, 3rd, 2nd and 1st result set didn't conatin {"more than 1 record",15}in it");
		}

		/// <summary>
		/// These messages report a missing result set at positions 2 to 5. The Nth message lists
		/// every smaller count as what came back, so the 3rd lists "1 or 2" and the 5th lists "1,
		/// 2, 3 or 4".
		/// </summary>
		public static HDatabaseException SecondResultSetWasExpected(string procedureName)
		{
			return new HDatabaseException($"The stored procedure '{procedureName}' expected to return{Environment.NewLine}2nd result set{Environment.NewLine}it returned only 1 result set");
		}
		public static HDatabaseException ThirdResultSetWasExpected(string procedureName)
		{
			// Three lines: the procedure and expectation, the position that was wanted, then the
			// counts actually returned.
			return new HDatabaseException($"The stored procedure '{procedureName}' expected to return{Environment.NewLine}3rd result set{Environment.NewLine}it returned only 1 or 2 result set's");
		}
		public static HDatabaseException FourthResultSetWasExpected(string procedureName)
		{
			return new HDatabaseException($"The stored procedure '{procedureName}' expected to return{Environment.NewLine}4th result set{Environment.NewLine}it returned only 1, 2 or 3 result set's");
		}
		public static HDatabaseException FifthResultSetWasExpected(string procedureName)
		{
			// The last and largest position covered by the result-set count messages in this
			// class.
			return new HDatabaseException($"The stored procedure '{procedureName}' expected to return{Environment.NewLine}5th result set{Environment.NewLine}it returned only 1, 2, 3 or 4 result set's");
		}

		/// <summary>
		/// A single-line, catch-all message whose only variable part is the procedure name. The
		/// other messages here each name a specific result-set shape.
		/// </summary>
		public static HDatabaseException InconsistentResult(string procedureName)
		{
			return new HDatabaseException($"Stored procedure '{procedureName}' returned an inconsistent result!");
		}
	}
	/// <summary>
	/// HDBExceptionsSPAuto - For stored procedures automatic exceptions include current call stack but not SQL error
	/// </summary>
	[HDbOrmType]
	public static class HDBExceptionsSPAuto
	{
		/// <summary>
		/// Each of these is a property with an expression body, not a field. Every read runs the
		/// expression and builds a fresh exception, so two reads never return the same instance and
		/// one caller's object is never shared with another. Each text follows the same-named
		/// method in HDBExceptionsSP with the quoted procedure name removed. This first one also
		/// adds "a valid record" to its opening line.
		/// </summary>
		public static HDatabaseException ExpectedResultSetWasNotReceived => new HDatabaseException($"The stored procedure expected to return a valid record{Environment.NewLine}a valid single value{Environment.NewLine}got only a return value");

		/// <summary>
		/// Without an embedded name the message alone does not say which procedure produced the
		/// result. That has to come from where the exception is thrown or caught.
		/// </summary>
		public static HDatabaseException NotMoreThanOneRecordWasExpectedInRSet => new HDatabaseException($"No single value wa's expected from stored procedure{Environment.NewLine}it returned {"more than 1 record",15}in its returned result set");
		public static HDatabaseException NotMoreThanOneRecordWasExpectedIn1stRSet => new HDatabaseException($"No single value wa's expected from stored procedure{Environment.NewLine}it returned {"more than 1 record",15}in its 1st result set");
		/// <summary>
		/// The trailing-line rule matches the named class: the Nth position lists every earlier
		/// position in descending order.
		/// </summary>
		public static HDatabaseException NotMoreThanOneRecordWasExpectedIn2ndRSet => new HDatabaseException($"No single value wa's expected from stored procedure{Environment.NewLine}it returned {"more than 1 record",15}in its 2nd result set{Environment.NewLine}1st result set contained {"more than 1 record",15}in it");
		public static HDatabaseException NotMoreThanOneRecordWasExpectedIn3rdRSet => new HDatabaseException($"No single value wa's expected from stored procedure{Environment.NewLine}it returned {"more than 1 record",15}in its 3rd result set{Environment.NewLine}2nd and 1st result sets contained {"more than 1 record",15}in it");
		public static HDatabaseException NotMoreThanOneRecordWasExpectedIn4thRSet => new HDatabaseException($"No single value wa's expected from stored procedure{Environment.NewLine}it returned {"more than 1 record",15}in its 4th result set{Environment.NewLine}3rd, 2nd and 1st result sets contained {"more than 1 record",15}in it");
		public static HDatabaseException NotMoreThanOneRecordWasExpectedIn5thRSet => new HDatabaseException($"No single value wa's expected from stored procedure{Environment.NewLine}it returned {"more than 1 record",15}in its 5th result set{Environment.NewLine}4th, 3rd, 2nd and 1st result sets contained {"more than 1 record",15}in it");

		/// <summary>
		/// The alignment values and widths match the named class, so "Exactly 1 record" and "0 or
		/// than 1 record" are again inserted unpadded.
		/// </summary>
		public static HDatabaseException ExactlyOneRecordWasExpectedInRSet => new HDatabaseException($"{"Exactly 1 record",15}was expected from stored procedure{Environment.NewLine}it returned {"0 or than 1 record",15}in its returned result set");
		public static HDatabaseException ExactlyOneRecordWasExpectedIn1stRSet => new HDatabaseException($"{"Exactly 1 record",15}was expected from stored procedure{Environment.NewLine}it returned {"0 or than 1 record",15}in its 1st result set");
		public static HDatabaseException ExactlyOneRecordWasExpectedIn2ndRSet => new HDatabaseException($"{"Exactly 1 record",15}was expected from stored procedure{Environment.NewLine}it returned {"0 or than 1 record",15}in its 2nd result set{Environment.NewLine}1st result set didn't contain {"exactly 1 record",15}in it");
		public static HDatabaseException ExactlyOneRecordWasExpectedIn3rdRSet => new HDatabaseException($"{"Exactly 1 record",15}was expected from stored procedure{Environment.NewLine}it returned {"0 or than 1 record",15}in its 3rd result set{Environment.NewLine}2nd and 1st result sets didn't contain {"exactly 1 record",15}in it");
		public static HDatabaseException ExactlyOneRecordWasExpectedIn4thRSet => new HDatabaseException($"{"Exactly 1 record",15}was expected from stored procedure{Environment.NewLine}it returned {"0 or than 1 record",15}in its 4th result set{Environment.NewLine}3rd, 2nd and 1st result sets didn't contain {"exactly 1 record",15}in it");
		public static HDatabaseException ExactlyOneRecordWasExpectedIn5thRSet => new HDatabaseException($"{"Exactly 1 record",15}was expected from stored procedure{Environment.NewLine}it returned {"0 or than 1 record",15}in its 5th result set{Environment.NewLine}4rd, 3th, 2nd and 1st result sets didn't contain {"exactly 1 record",15}in it");

		/// <summary>
		/// At-least-one family. It shares the returned-count wording of the exactly-one family and
		/// changes only the requirement and trailing phrase.
		/// </summary>
		public static HDatabaseException AtLeastOneRecordWasExpectedInRSet => new HDatabaseException($"{"At least 1 record",15}was expected from stored procedure{Environment.NewLine}it returned {"0 or than 1 record",15}in its returned result set");
		public static HDatabaseException AtLeastOneRecordWasExpectedIn1stRSet => new HDatabaseException($"{"At least 1 record",15}was expected from stored procedure{Environment.NewLine}it returned {"0 or than 1 record",15}in its 1st result set");
		public static HDatabaseException AtLeastOneRecordWasExpectedIn2ndRSet => new HDatabaseException($"{"At least 1 record",15}was expected from stored procedure{Environment.NewLine}it returned {"0 or than 1 record",15}in its 2nd result set{Environment.NewLine}1st result set didn't contain {"at least 1 record",15}in it");
		public static HDatabaseException AtLeastOneRecordWasExpectedIn3rdRSet => new HDatabaseException($"{"At least 1 record",15}was expected from stored procedure{Environment.NewLine}it returned {"0 or than 1 record",15}in its 3rd result set{Environment.NewLine}2nd and 1st result sets didn't contain {"at least 1 record",15}in it");
		public static HDatabaseException AtLeastOneRecordWasExpectedIn4thRSet => new HDatabaseException($"{"At least 1 record",15}was expected from stored procedure{Environment.NewLine}it returned {"0 or than 1 record",15}in its 4th result set{Environment.NewLine}3rd, 2nd and 1st result sets didn't contain {"at least 1 record",15}in it");
		public static HDatabaseException AtLeastOneRecordWasExpectedIn5thRSet => new HDatabaseException($"{"At least 1 record",15}was expected from stored procedure{Environment.NewLine}it returned {"0 or than 1 record",15}in its 5th result set{Environment.NewLine}4th, 3rd, 2nd and 1st result sets didn't contain {"at least 1 record",15}in it");

		/// <summary>
		/// More-than-one family, reporting "0 or a single record" for the returned count.
		/// </summary>
		public static HDatabaseException MoreThanOneRecordWereExpectedInRSet => new HDatabaseException($"{"More than 1 record",15}was expected from stored procedure{Environment.NewLine}it returned {"0 or a single record",15}in its returned result set");
		public static HDatabaseException MoreThanOneRecordWereExpectedIn1stRSet => new HDatabaseException($"{"More than 1 record",15}was expected from stored procedure{Environment.NewLine}it returned {"0 or a single record",15}in its 1st result set");
		public static HDatabaseException MoreThanOneRecordWereExpectedIn2ndRSet => new HDatabaseException($"{"More than 1 record",15}was expected from stored procedure{Environment.NewLine}it returned {"0 or a single record",15}in its 2nd result set{Environment.NewLine}1st result set didn't conatin {"more than 1 record",15}in it");
		public static HDatabaseException MoreThanOneRecordWereExpectedIn3rdRSet => new HDatabaseException($"{"More than 1 record",15}was expected from stored procedure{Environment.NewLine}it returned {"0 or a single record",15}in its 3rd result set{Environment.NewLine}2nd and 1st result sets didn't conatin {"more than 1 record",15}in it");
		public static HDatabaseException MoreThanOneRecordWereExpectedIn4thRSet => new HDatabaseException($"{"More than 1 record",15}was expected from stored procedure{Environment.NewLine}it returned {"0 or a single record",15}in its 4th result set{Environment.NewLine}3rd, 2nd and 1st result sets didn't conatin {"more than 1 record",15}in it");
		public static HDatabaseException MoreThanOneRecordWereExpectedIn5thRSet => new HDatabaseException($"{"More than 1 record",15}was expected from stored procedure{Environment.NewLine}it returned {"0 or a single record",15}in its 5th result set{Environment.NewLine}4th, 3rd, 2nd and 1st result set didn't conatin {"more than 1 record",15}in it");

		/// <summary>
		/// Missing result-set messages for positions 2 to 5; each lists every smaller count as what
		/// was returned.
		/// </summary>
		public static HDatabaseException SecondResultSetWasExpected => new HDatabaseException($"The stored procedure expected to return{Environment.NewLine}2nd result set{Environment.NewLine}it returned only 1 result set");
		public static HDatabaseException ThirdResultSetWasExpected => new HDatabaseException($"The stored procedure expected to return{Environment.NewLine}3rd result set{Environment.NewLine}it returned only 1 or 2 result set's");
		public static HDatabaseException FourthResultSetWasExpected => new HDatabaseException($"The stored procedure expected to return{Environment.NewLine}4th result set{Environment.NewLine}it returned only 1, 2 or 3 result set's");
		public static HDatabaseException FifthResultSetWasExpected => new HDatabaseException($"The stored procedure expected to return{Environment.NewLine}5th result set{Environment.NewLine}it returned only 1, 2, 3 or 4 result set's");

		/// <summary>
		/// The interpolated string has no holes, so the $ prefix changes nothing and the message is
		/// the literal text, fixed on every read.
		/// </summary>
		public static HDatabaseException InconsistentResult => new HDatabaseException($"Stored procedure returned an inconsistent result!");
	}
}
