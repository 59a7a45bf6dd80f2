/*
 * Exposes every HDBExceptionsSP factory as a static read-only property that supplies the procedure
 * name itself, taken from libLang.GetAutoProcName() at the moment the property is read. Each
 * property forwards to the factory of the same name in HDBExceptionsSP. Message keys, section
 * texts and result-set labels are therefore all decided there, and this class only chooses the
 * name argument.
 */
using DataHelpers;
using libLang = Lang;

namespace DataHelpers.SQL {
	/// <summary>
	/// The properties are expression-bodied, not initialised, so each read runs GetAutoProcName and
	/// the factory again and yields a fresh exception. Changing them to '= ...' initialisers would
	/// build one instance per property at type initialisation and share it across every later read.
	/// </summary>
	[h_db_orm_type]
	public static class HDBExceptionsSPAuto {
		#region ExpectedResultSetWasNotReceived
		/// <summary>
		/// Can be thrown directly, as 'throw HDBExceptionsSPAuto.ExpectedResultSetWasNotReceived;'.
		/// The name passed on is whatever GetAutoProcName returns at that point.
		/// </summary>
		public static HDatabaseException ExpectedResultSetWasNotReceived => HDBExceptionsSP.ExpectedResultSetWasNotReceived(libLang.GetAutoProcName());
		#endregion

		#region NotMoreThanOneRecordWasExpectedInRSet
		/// <summary>
		/// The six properties of each family-08 group keep the order used in HDBExceptionsSP: last
		/// result set first, then the 1st to 5th. A property here can only exist where a factory
		/// with the matching name exists there.
		/// </summary>
		public static HDatabaseException NotMoreThanOneRecordWasExpectedInRSet => HDBExceptionsSP.NotMoreThanOneRecordWasExpectedInRSet(libLang.GetAutoProcName());
		public static HDatabaseException NotMoreThanOneRecordWasExpectedIn1stRSet => HDBExceptionsSP.NotMoreThanOneRecordWasExpectedIn1stRSet(libLang.GetAutoProcName());
		public static HDatabaseException NotMoreThanOneRecordWasExpectedIn2ndRSet => HDBExceptionsSP.NotMoreThanOneRecordWasExpectedIn2ndRSet(libLang.GetAutoProcName());
		public static HDatabaseException NotMoreThanOneRecordWasExpectedIn3rdRSet => HDBExceptionsSP.NotMoreThanOneRecordWasExpectedIn3rdRSet(libLang.GetAutoProcName());
		public static HDatabaseException NotMoreThanOneRecordWasExpectedIn4thRSet => HDBExceptionsSP.NotMoreThanOneRecordWasExpectedIn4thRSet(libLang.GetAutoProcName());
		public static HDatabaseException NotMoreThanOneRecordWasExpectedIn5thRSet => HDBExceptionsSP.NotMoreThanOneRecordWasExpectedIn5thRSet(libLang.GetAutoProcName());
		#endregion

		#region ExactlyOneRecordWasExpectedInRSet
		/// <summary>
		/// Forwards to the exactly-one group, keys 08-02-1 to 08-02-6.
		/// </summary>
		public static HDatabaseException ExactlyOneRecordWasExpectedInRSet => HDBExceptionsSP.ExactlyOneRecordWasExpectedInRSet(libLang.GetAutoProcName());
		public static HDatabaseException ExactlyOneRecordWasExpectedIn1stRSet => HDBExceptionsSP.ExactlyOneRecordWasExpectedIn1stRSet(libLang.GetAutoProcName());
		public static HDatabaseException ExactlyOneRecordWasExpectedIn2ndRSet => HDBExceptionsSP.ExactlyOneRecordWasExpectedIn2ndRSet(libLang.GetAutoProcName());
		public static HDatabaseException ExactlyOneRecordWasExpectedIn3rdRSet => HDBExceptionsSP.ExactlyOneRecordWasExpectedIn3rdRSet(libLang.GetAutoProcName());
		public static HDatabaseException ExactlyOneRecordWasExpectedIn4thRSet => HDBExceptionsSP.ExactlyOneRecordWasExpectedIn4thRSet(libLang.GetAutoProcName());
		public static HDatabaseException ExactlyOneRecordWasExpectedIn5thRSet => HDBExceptionsSP.ExactlyOneRecordWasExpectedIn5thRSet(libLang.GetAutoProcName());
		#endregion

		#region AtLeastOneRecordWasExpectedInRSet
		/// <summary>
		/// Forwards to the at-least-one group, keys 08-03-1 to 08-03-6.
		/// </summary>
		public static HDatabaseException AtLeastOneRecordWasExpectedInRSet => HDBExceptionsSP.AtLeastOneRecordWasExpectedInRSet(libLang.GetAutoProcName());
		public static HDatabaseException AtLeastOneRecordWasExpectedIn1stRSet => HDBExceptionsSP.AtLeastOneRecordWasExpectedIn1stRSet(libLang.GetAutoProcName());
		public static HDatabaseException AtLeastOneRecordWasExpectedIn2ndRSet => HDBExceptionsSP.AtLeastOneRecordWasExpectedIn2ndRSet(libLang.GetAutoProcName());
		public static HDatabaseException AtLeastOneRecordWasExpectedIn3rdRSet => HDBExceptionsSP.AtLeastOneRecordWasExpectedIn3rdRSet(libLang.GetAutoProcName());
		public static HDatabaseException AtLeastOneRecordWasExpectedIn4thRSet => HDBExceptionsSP.AtLeastOneRecordWasExpectedIn4thRSet(libLang.GetAutoProcName());
		public static HDatabaseException AtLeastOneRecordWasExpectedIn5thRSet => HDBExceptionsSP.AtLeastOneRecordWasExpectedIn5thRSet(libLang.GetAutoProcName());
		#endregion

		#region MoreThanOneRecordWereExpectedInRSet
		/// <summary>
		/// Forwards to the more-than-one group, keys 08-04-1 to 08-04-6.
		/// </summary>
		public static HDatabaseException MoreThanOneRecordWereExpectedInRSet => HDBExceptionsSP.MoreThanOneRecordWereExpectedInRSet(libLang.GetAutoProcName());
		public static HDatabaseException MoreThanOneRecordWereExpectedIn1stRSet => HDBExceptionsSP.MoreThanOneRecordWereExpectedIn1stRSet(libLang.GetAutoProcName());
		public static HDatabaseException MoreThanOneRecordWereExpectedIn2ndRSet => HDBExceptionsSP.MoreThanOneRecordWereExpectedIn2ndRSet(libLang.GetAutoProcName());
		public static HDatabaseException MoreThanOneRecordWereExpectedIn3rdRSet => HDBExceptionsSP.MoreThanOneRecordWereExpectedIn3rdRSet(libLang.GetAutoProcName());
		public static HDatabaseException MoreThanOneRecordWereExpectedIn4thRSet => HDBExceptionsSP.MoreThanOneRecordWereExpectedIn4thRSet(libLang.GetAutoProcName());
		public static HDatabaseException MoreThanOneRecordWereExpectedIn5thRSet => HDBExceptionsSP.MoreThanOneRecordWereExpectedIn5thRSet(libLang.GetAutoProcName());
		#endregion

		#region XthResultSetWasExpected
		/// <summary>
		/// Second through fifth map to keys 12-01 through 12-04. There is no property for a first
		/// result set because HDBExceptionsSP has no such factory.
		/// </summary>
		public static HDatabaseException SecondResultSetWasExpected => HDBExceptionsSP.SecondResultSetWasExpected(libLang.GetAutoProcName());
		public static HDatabaseException ThirdResultSetWasExpected => HDBExceptionsSP.ThirdResultSetWasExpected(libLang.GetAutoProcName());
		public static HDatabaseException FourthResultSetWasExpected => HDBExceptionsSP.FourthResultSetWasExpected(libLang.GetAutoProcName());
		public static HDatabaseException FifthResultSetWasExpected => HDBExceptionsSP.FifthResultSetWasExpected(libLang.GetAutoProcName());
		#endregion

		#region InconsistentResult
		/// <summary>
		/// Single family-13 case. Like every property here it takes no argument, so a caller who
		/// needs a different procedure name calls HDBExceptionsSP.InconsistentResult directly.
		/// </summary>
		public static HDatabaseException InconsistentResult => HDBExceptionsSP.InconsistentResult(libLang.GetAutoProcName());
		#endregion
	}
}
