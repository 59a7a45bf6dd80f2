/*
 * Builds, without throwing, the HDatabaseException objects used when a stored procedure's result
 * sets do not match what the caller expected: a result set not received, too few or too many
 * records in one, a later result set absent, or an inconsistent result. Every method takes only
 * the procedure name and returns a new exception. Its first constructor argument is a libLang.Key
 * lookup of an error-specific key. Its second is the output of L.f given a template from
 * libLang.GetAuto, a section text, the procedure name and, for the record-count groups, a
 * result-set label. The class keeps no state, so the methods can be called in any order, and the
 * caller decides whether and when to throw.
 */
using DataHelpers;
using DataHelpers.SQL;
using System.Data.SqlClient;
using libLang = Lang;

namespace DataHelpers.SQL {
	/// <summary>
	/// Marked with h_db_orm_type. The factories are grouped in regions by error family, and within
	/// each region the key numbers follow a fixed scheme that HDBExceptionsSPAuto mirrors member
	/// for member.
	/// </summary>
	[h_db_orm_type]
	public static class HDBExceptionsSP {
		#region ExpectedResultSetWasNotReceived
		/// <summary>
		/// Family 07 has a single case with no result-set label, so L.f receives only the section
		/// text and the procedure name after the template.
		/// </summary>
		public static HDatabaseException ExpectedResultSetWasNotReceived(string procedureName) {
			return new(libLang.Key("h-db-err-order-07-01"), L.f(libLang.GetAuto("h-db-err-orders-num-07"), libLang.Key(libLang.GetAuto("h-db-section-orders-num-07")), procedureName));
		}
		#endregion

		#region NotMoreThanOneRecordWasExpectedInRSet
		/// <summary>
		/// The four family-08 regions share one template and one section key, and differ only in
		/// the key segments and the label. Suffix -1 pairs with the last-result-set label, and
		/// suffixes -2 to -6 pair with the 1st to 5th result sets, so the ordinal is always the
		/// suffix minus one.
		/// </summary>
		public static HDatabaseException NotMoreThanOneRecordWasExpectedInRSet(string procedureName) {
			return new(libLang.Key("h-db-err-order-08-01-1"), L.f(libLang.GetAuto("h-db-err-orders-num-08"), libLang.Key(libLang.GetAuto("h-db-section-orders-num-08")), procedureName, libLang.Key("h-last-result-set")));
		}
		/// <summary>
		/// Example: the 1st result set uses key h-db-err-order-08-01-2, not -01-1, because -1 is
		/// taken by the last-result-set variant above. Extending the pattern to a 6th result set
		/// means suffix -7 plus a new label key.
		/// </summary>
		public static HDatabaseException NotMoreThanOneRecordWasExpectedIn1stRSet(string procedureName) {
			return new(libLang.Key("h-db-err-order-08-01-2"), L.f(libLang.GetAuto("h-db-err-orders-num-08"), libLang.Key(libLang.GetAuto("h-db-section-orders-num-08")), procedureName, libLang.Key("h-1st-result-set")));
		}
		public static HDatabaseException NotMoreThanOneRecordWasExpectedIn2ndRSet(string procedureName) {
			return new(libLang.Key("h-db-err-order-08-01-3"), L.f(libLang.GetAuto("h-db-err-orders-num-08"), libLang.Key(libLang.GetAuto("h-db-section-orders-num-08")), procedureName, libLang.Key("h-2nd-result-set")));
		}
		public static HDatabaseException NotMoreThanOneRecordWasExpectedIn3rdRSet(string procedureName) {
			return new(libLang.Key("h-db-err-order-08-01-4"), L.f(libLang.GetAuto("h-db-err-orders-num-08"), libLang.Key(libLang.GetAuto("h-db-section-orders-num-08")), procedureName, libLang.Key("h-3rd-result-set")));
		}
		public static HDatabaseException NotMoreThanOneRecordWasExpectedIn4thRSet(string procedureName) {
			return new(libLang.Key("h-db-err-order-08-01-5"), L.f(libLang.GetAuto("h-db-err-orders-num-08"), libLang.Key(libLang.GetAuto("h-db-section-orders-num-08")), procedureName, libLang.Key("h-4th-result-set")));
		}
		public static HDatabaseException NotMoreThanOneRecordWasExpectedIn5thRSet(string procedureName) {
			return new(libLang.Key("h-db-err-order-08-01-6"), L.f(libLang.GetAuto("h-db-err-orders-num-08"), libLang.Key(libLang.GetAuto("h-db-section-orders-num-08")), procedureName, libLang.Key("h-5th-result-set")));
		}
		#endregion

		#region ExactlyOneRecordWasExpectedInRSet
		/// <summary>
		/// Second family-08 group, middle segment 02. ExactlyOneRecordWasExpectedIn3rdRSet
		/// therefore resolves to h-db-err-order-08-02-4 with the h-3rd-result-set label, while the
		/// template and section text stay the same as in the other 08 groups.
		/// </summary>
		public static HDatabaseException ExactlyOneRecordWasExpectedInRSet(string procedureName) {
			return new(libLang.Key("h-db-err-order-08-02-1"), L.f(libLang.GetAuto("h-db-err-orders-num-08"), libLang.Key(libLang.GetAuto("h-db-section-orders-num-08")), procedureName, libLang.Key("h-last-result-set")));
		}
		public static HDatabaseException ExactlyOneRecordWasExpectedIn1stRSet(string procedureName) {
			return new(libLang.Key("h-db-err-order-08-02-2"), L.f(libLang.GetAuto("h-db-err-orders-num-08"), libLang.Key(libLang.GetAuto("h-db-section-orders-num-08")), procedureName, libLang.Key("h-1st-result-set")));
		}
		public static HDatabaseException ExactlyOneRecordWasExpectedIn2ndRSet(string procedureName) {
			return new(libLang.Key("h-db-err-order-08-02-3"), L.f(libLang.GetAuto("h-db-err-orders-num-08"), libLang.Key(libLang.GetAuto("h-db-section-orders-num-08")), procedureName, libLang.Key("h-2nd-result-set")));
		}
		public static HDatabaseException ExactlyOneRecordWasExpectedIn3rdRSet(string procedureName) {
			return new(libLang.Key("h-db-err-order-08-02-4"), L.f(libLang.GetAuto("h-db-err-orders-num-08"), libLang.Key(libLang.GetAuto("h-db-section-orders-num-08")), procedureName, libLang.Key("h-3rd-result-set")));
		}
		public static HDatabaseException ExactlyOneRecordWasExpectedIn4thRSet(string procedureName) {
			return new(libLang.Key("h-db-err-order-08-02-5"), L.f(libLang.GetAuto("h-db-err-orders-num-08"), libLang.Key(libLang.GetAuto("h-db-section-orders-num-08")), procedureName, libLang.Key("h-4th-result-set")));
		}
		public static HDatabaseException ExactlyOneRecordWasExpectedIn5thRSet(string procedureName) {
			return new(libLang.Key("h-db-err-order-08-02-6"), L.f(libLang.GetAuto("h-db-err-orders-num-08"), libLang.Key(libLang.GetAuto("h-db-section-orders-num-08")), procedureName, libLang.Key("h-5th-result-set")));
		}
		#endregion

		#region AtLeastOneRecordWasExpectedInRSet
		/// <summary>
		/// Third family-08 group, middle segment 03, with the same suffix-to-label mapping; -1
		/// again means the last result set.
		/// </summary>
		public static HDatabaseException AtLeastOneRecordWasExpectedInRSet(string procedureName) {
			return new(libLang.Key("h-db-err-order-08-03-1"), L.f(libLang.GetAuto("h-db-err-orders-num-08"), libLang.Key(libLang.GetAuto("h-db-section-orders-num-08")), procedureName, libLang.Key("h-last-result-set")));
		}
		public static HDatabaseException AtLeastOneRecordWasExpectedIn1stRSet(string procedureName) {
			return new(libLang.Key("h-db-err-order-08-03-2"), L.f(libLang.GetAuto("h-db-err-orders-num-08"), libLang.Key(libLang.GetAuto("h-db-section-orders-num-08")), procedureName, libLang.Key("h-1st-result-set")));
		}
		public static HDatabaseException AtLeastOneRecordWasExpectedIn2ndRSet(string procedureName) {
			return new(libLang.Key("h-db-err-order-08-03-3"), L.f(libLang.GetAuto("h-db-err-orders-num-08"), libLang.Key(libLang.GetAuto("h-db-section-orders-num-08")), procedureName, libLang.Key("h-2nd-result-set")));
		}
		public static HDatabaseException AtLeastOneRecordWasExpectedIn3rdRSet(string procedureName) {
			return new(libLang.Key("h-db-err-order-08-03-4"), L.f(libLang.GetAuto("h-db-err-orders-num-08"), libLang.Key(libLang.GetAuto("h-db-section-orders-num-08")), procedureName, libLang.Key("h-3rd-result-set")));
		}
		public static HDatabaseException AtLeastOneRecordWasExpectedIn4thRSet(string procedureName) {
			return new(libLang.Key("h-db-err-order-08-03-5"), L.f(libLang.GetAuto("h-db-err-orders-num-08"), libLang.Key(libLang.GetAuto("h-db-section-orders-num-08")), procedureName, libLang.Key("h-4th-result-set")));
		}
		public static HDatabaseException AtLeastOneRecordWasExpectedIn5thRSet(string procedureName) {
			return new(libLang.Key("h-db-err-order-08-03-6"), L.f(libLang.GetAuto("h-db-err-orders-num-08"), libLang.Key(libLang.GetAuto("h-db-section-orders-num-08")), procedureName, libLang.Key("h-5th-result-set")));
		}
		#endregion

		#region MoreThanOneRecordWereExpectedInRSet
		/// <summary>
		/// Fourth family-08 group, middle segment 04. All four groups pass identical L.f arguments
		/// for the same procedure and label, so what separates the four record-count rules is
		/// carried only by the first-argument key.
		/// </summary>
		public static HDatabaseException MoreThanOneRecordWereExpectedInRSet(string procedureName) {
			return new(libLang.Key("h-db-err-order-08-04-1"), L.f(libLang.GetAuto("h-db-err-orders-num-08"), libLang.Key(libLang.GetAuto("h-db-section-orders-num-08")), procedureName, libLang.Key("h-last-result-set")));
		}
		public static HDatabaseException MoreThanOneRecordWereExpectedIn1stRSet(string procedureName) {
			return new(libLang.Key("h-db-err-order-08-04-2"), L.f(libLang.GetAuto("h-db-err-orders-num-08"), libLang.Key(libLang.GetAuto("h-db-section-orders-num-08")), procedureName, libLang.Key("h-1st-result-set")));
		}
		public static HDatabaseException MoreThanOneRecordWereExpectedIn2ndRSet(string procedureName) {
			return new(libLang.Key("h-db-err-order-08-04-3"), L.f(libLang.GetAuto("h-db-err-orders-num-08"), libLang.Key(libLang.GetAuto("h-db-section-orders-num-08")), procedureName, libLang.Key("h-2nd-result-set")));
		}
		public static HDatabaseException MoreThanOneRecordWereExpectedIn3rdRSet(string procedureName) {
			return new(libLang.Key("h-db-err-order-08-04-4"), L.f(libLang.GetAuto("h-db-err-orders-num-08"), libLang.Key(libLang.GetAuto("h-db-section-orders-num-08")), procedureName, libLang.Key("h-3rd-result-set")));
		}
		public static HDatabaseException MoreThanOneRecordWereExpectedIn4thRSet(string procedureName) {
			return new(libLang.Key("h-db-err-order-08-04-5"), L.f(libLang.GetAuto("h-db-err-orders-num-08"), libLang.Key(libLang.GetAuto("h-db-section-orders-num-08")), procedureName, libLang.Key("h-4th-result-set")));
		}
		public static HDatabaseException MoreThanOneRecordWereExpectedIn5thRSet(string procedureName) {
			return new(libLang.Key("h-db-err-order-08-04-6"), L.f(libLang.GetAuto("h-db-err-orders-num-08"), libLang.Key(libLang.GetAuto("h-db-section-orders-num-08")), procedureName, libLang.Key("h-5th-result-set")));
		}
		#endregion

		#region XthResultSetWasExpected
		/// <summary>
		/// Family 12 numbers its cases from the second result set: 12-01 is the second and 12-04
		/// the fifth, and there is no first-result-set case. No label is passed, so the ordinal
		/// exists only in the key.
		/// </summary>
		public static HDatabaseException SecondResultSetWasExpected(string procedureName) {
			return new(libLang.Key("h-db-err-order-12-01"), L.f(libLang.GetAuto("h-db-err-orders-num-12"), libLang.Key(libLang.GetAuto("h-db-section-orders-num-12")), procedureName));
		}
		public static HDatabaseException ThirdResultSetWasExpected(string procedureName) {
			return new(libLang.Key("h-db-err-order-12-02"), L.f(libLang.GetAuto("h-db-err-orders-num-12"), libLang.Key(libLang.GetAuto("h-db-section-orders-num-12")), procedureName));
		}
		public static HDatabaseException FourthResultSetWasExpected(string procedureName) {
			return new(libLang.Key("h-db-err-order-12-03"), L.f(libLang.GetAuto("h-db-err-orders-num-12"), libLang.Key(libLang.GetAuto("h-db-section-orders-num-12")), procedureName));
		}
		public static HDatabaseException FifthResultSetWasExpected(string procedureName) {
			return new(libLang.Key("h-db-err-order-12-04"), L.f(libLang.GetAuto("h-db-err-orders-num-12"), libLang.Key(libLang.GetAuto("h-db-section-orders-num-12")), procedureName));
		}
		#endregion

		#region InconsistentResult
		/// <summary>
		/// Family 13 has one case, built like family 07 with just the section text and the
		/// procedure name after the template.
		/// </summary>
		public static HDatabaseException InconsistentResult(string procedureName) {
			return new(libLang.Key("h-db-err-order-13-01"), L.f(libLang.GetAuto("h-db-err-orders-num-13"), libLang.Key(libLang.GetAuto("h-db-section-orders-num-13")), procedureName));
		}
		#endregion
	}
}
