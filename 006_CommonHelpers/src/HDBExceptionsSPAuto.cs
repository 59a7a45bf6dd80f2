/*
 * Wraps each exception factory of HDBExceptionsSP as a static property, so callers get an
 * HDatabaseException without passing the procedure name themselves. Every getter passes the
 * private ProcedureName property to its factory. ProcedureName asks HQueryExecContextBase for the
 * name on each read. So an exception carries whichever procedure is current at the moment the
 * property is read, not one fixed when the class is first used. The class holds no state of its
 * own.
 */
namespace CommonHelpers
{
  using System.Data.SqlClient;
  using System.Runtime.CompilerServices;

  [HDbOrmType]
  public static class HDBExceptionsSPAuto
  {
    /// <summary>
    /// Reading a property returns the exception but does not throw it, so the caller must throw the
    /// result. The getter runs on each read, so two reads mean two calls to the factory.
    /// </summary>
    public static HDatabaseException ExpectedResultSetWasNotReceived
    {
      get { return HDBExceptionsSP.ExpectedResultSetWasNotReceived(ProcedureName); }
    }
    public static HDatabaseException NotMoreThanOneRecordWasExpectedInRSet
    {
      get { return HDBExceptionsSP.NotMoreThanOneRecordWasExpectedInRSet(ProcedureName); }
    }
    /// <summary>
    /// The ordinal in each name picks which factory is called, from first to fifth. The "InRSet"
    /// form has no ordinal and calls a factory of its own. The series stops at the fifth result
    /// set, so a sixth position has no matching property here.
    /// </summary>
    public static HDatabaseException NotMoreThanOneRecordWasExpectedIn1stRSet
    {
      get { return HDBExceptionsSP.NotMoreThanOneRecordWasExpectedIn1stRSet(ProcedureName); }
    }
    public static HDatabaseException NotMoreThanOneRecordWasExpectedIn2ndRSet
    {
      get { return HDBExceptionsSP.NotMoreThanOneRecordWasExpectedIn2ndRSet(ProcedureName); }
    }
    public static HDatabaseException NotMoreThanOneRecordWasExpectedIn3rdRSet
    {
      get { return HDBExceptionsSP.NotMoreThanOneRecordWasExpectedIn3rdRSet(ProcedureName); }
    }
    public static HDatabaseException NotMoreThanOneRecordWasExpectedIn4thRSet
    {
      get { return HDBExceptionsSP.NotMoreThanOneRecordWasExpectedIn4thRSet(ProcedureName); }
    }
    public static HDatabaseException NotMoreThanOneRecordWasExpectedIn5thRSet
    {
      get { return HDBExceptionsSP.NotMoreThanOneRecordWasExpectedIn5thRSet(ProcedureName); }
    }
    /// <summary>
    /// Exactly-one, not-more-than-one, at-least-one and more-than-one form parallel groups with the
    /// same ordinal layout. The caller picks the property that names the count rule its result set
    /// broke.
    /// </summary>
    public static HDatabaseException ExactlyOneRecordWasExpectedInRSet
    {
      get { return HDBExceptionsSP.ExactlyOneRecordWasExpectedInRSet(ProcedureName); }
    }
    public static HDatabaseException ExactlyOneRecordWasExpectedIn1stRSet
    {
      get { return HDBExceptionsSP.ExactlyOneRecordWasExpectedIn1stRSet(ProcedureName); }
    }
    public static HDatabaseException ExactlyOneRecordWasExpectedIn2ndRSet
    {
      get { return HDBExceptionsSP.ExactlyOneRecordWasExpectedIn2ndRSet(ProcedureName); }
    }
    public static HDatabaseException ExactlyOneRecordWasExpectedIn3rdRSet
    {
      get { return HDBExceptionsSP.ExactlyOneRecordWasExpectedIn3rdRSet(ProcedureName); }
    }
    public static HDatabaseException ExactlyOneRecordWasExpectedIn4thRSet
    {
      get { return HDBExceptionsSP.ExactlyOneRecordWasExpectedIn4thRSet(ProcedureName); }
    }
    public static HDatabaseException ExactlyOneRecordWasExpectedIn5thRSet
    {
      get { return HDBExceptionsSP.ExactlyOneRecordWasExpectedIn5thRSet(ProcedureName); }
    }
    public static HDatabaseException AtLeastOneRecordWasExpectedInRSet
    {
      get { return HDBExceptionsSP.AtLeastOneRecordWasExpectedInRSet(ProcedureName); }
    }
    public static HDatabaseException AtLeastOneRecordWasExpectedIn1stRSet
    {
      get { return HDBExceptionsSP.AtLeastOneRecordWasExpectedIn1stRSet(ProcedureName); }
    }
    public static HDatabaseException AtLeastOneRecordWasExpectedIn2ndRSet
    {
      get { return HDBExceptionsSP.AtLeastOneRecordWasExpectedIn2ndRSet(ProcedureName); }
    }
    public static HDatabaseException AtLeastOneRecordWasExpectedIn3rdRSet
    {
      get { return HDBExceptionsSP.AtLeastOneRecordWasExpectedIn3rdRSet(ProcedureName); }
    }
    public static HDatabaseException AtLeastOneRecordWasExpectedIn4thRSet
    {
      get { return HDBExceptionsSP.AtLeastOneRecordWasExpectedIn4thRSet(ProcedureName); }
    }
    public static HDatabaseException AtLeastOneRecordWasExpectedIn5thRSet
    {
      get { return HDBExceptionsSP.AtLeastOneRecordWasExpectedIn5thRSet(ProcedureName); }
    }
    /// <summary>
    /// Uses the plural "Were" as the factory it forwards to does, so the two names match exactly.
    /// </summary>
    public static HDatabaseException MoreThanOneRecordWereExpectedInRSet
    {
      get { return HDBExceptionsSP.MoreThanOneRecordWereExpectedInRSet(ProcedureName); }
    }
    public static HDatabaseException MoreThanOneRecordWereExpectedIn1stRSet
    {
      get { return HDBExceptionsSP.MoreThanOneRecordWereExpectedIn1stRSet(ProcedureName); }
    }
    public static HDatabaseException MoreThanOneRecordWereExpectedIn2ndRSet
    {
      get { return HDBExceptionsSP.MoreThanOneRecordWereExpectedIn2ndRSet(ProcedureName); }
    }
    public static HDatabaseException MoreThanOneRecordWereExpectedIn3rdRSet
    {
      get { return HDBExceptionsSP.MoreThanOneRecordWereExpectedIn3rdRSet(ProcedureName); }
    }
    public static HDatabaseException MoreThanOneRecordWereExpectedIn4thRSet
    {
      get { return HDBExceptionsSP.MoreThanOneRecordWereExpectedIn4thRSet(ProcedureName); }
    }
    public static HDatabaseException MoreThanOneRecordWereExpectedIn5thRSet
    {
      get { return HDBExceptionsSP.MoreThanOneRecordWereExpectedIn5thRSet(ProcedureName); }
    }
    /// <summary>
    /// Missing-result-set properties start at the second set. A missing first set is reported
    /// through ExpectedResultSetWasNotReceived.
    /// </summary>
    public static HDatabaseException SecondResultSetWasExpected
    {
      get { return HDBExceptionsSP.SecondResultSetWasExpected(ProcedureName); }
    }
    public static HDatabaseException ThirdResultSetWasExpected
    {
      get { return HDBExceptionsSP.ThirdResultSetWasExpected(ProcedureName); }
    }
    public static HDatabaseException FourthResultSetWasExpected
    {
      get { return HDBExceptionsSP.FourthResultSetWasExpected(ProcedureName); }
    }
    public static HDatabaseException FifthResultSetWasExpected
    {
      get { return HDBExceptionsSP.FifthResultSetWasExpected(ProcedureName); }
    }
    /// <summary>
    /// Forwards the procedure name like the rest, with no result-set position attached.
    /// </summary>
    public static HDatabaseException InconsistentResult
    {
      get { return HDBExceptionsSP.InconsistentResult(ProcedureName); }
    }

    /// <summary>
    /// Private and shared by every getter above, so changing how the name is obtained changes all
    /// exceptions at once.
    /// </summary>
    [HAsyncStatic]
    static string ProcedureName
    {
      // Nothing is cached here, so each read reflects the execution context current at that
      // moment.
      get { return HQueryExecContextBase.StrictGetProcedureName(); }
    }
  }
}
