namespace DataHelpers.SQL;

using static bratalio.local;

/// <summary>
///<para lang="en">
/// Defines standard static database operations exceptions for use in stored procedures.
/// Usage example: <c>throw HDBExceptionsSP.ExpectedResultSetWasNotReceived(procedureName);</c>
///</para>
///<para lang="ru">
/// Задает стандартные исключения уровня БД для использования в хранимых процедурах.
/// Примеры использования: <c>throw HDBExceptionsSP.ExpectedResultSetWasNotReceived(procedureName);</c>.
///</para>
///</summary>
[h_db_orm_type]
public static class HDBExceptionsSP
{
    /// <summary><inheritdoc cref="HDBExceptionsSPAuto.ExpectedResultSetWasNotReceived" path="/summary/node()" /></summary>
    public static HDatabaseException ExpectedResultSetWasNotReceived(string procedureName) => AppendProcedureName(HDBExceptions.ExpectedResultSetWasNotReceived, procedureName);

    /// <summary><inheritdoc cref="HDBExceptionsSPAuto.NotMoreThanOneRecordWasExpectedInRSet" path="/summary/node()" /></summary>
    public static HDatabaseException NotMoreThanOneRecordWasExpectedInRSet(string procedureName) => AppendProcedureName(HDBExceptions.NotMoreThanOneRecordWasExpectedInRSet, procedureName);
    
    /// <summary><inheritdoc cref="HDBExceptionsSPAuto.NotMoreThanOneRecordWasExpectedIn1stRSet" path="/summary/node()" /></summary>
    public static HDatabaseException NotMoreThanOneRecordWasExpectedIn1stRSet(string procedureName) => AppendProcedureName(HDBExceptions.NotMoreThanOneRecordWasExpectedIn1stRSet, procedureName);

    /// <summary><inheritdoc cref="HDBExceptionsSPAuto.NotMoreThanOneRecordWasExpectedIn2ndRSet" path="/summary/node()" /></summary>
    public static HDatabaseException NotMoreThanOneRecordWasExpectedIn2ndRSet(string procedureName) => AppendProcedureName(HDBExceptions.NotMoreThanOneRecordWasExpectedIn2ndRSet, procedureName);

    /// <summary><inheritdoc cref="HDBExceptionsSPAuto.NotMoreThanOneRecordWasExpectedIn3rdRSet" path="/summary/node()" /></summary>
    public static HDatabaseException NotMoreThanOneRecordWasExpectedIn3rdRSet(string procedureName) => AppendProcedureName(HDBExceptions.NotMoreThanOneRecordWasExpectedIn3rdRSet, procedureName);

    /// <summary><inheritdoc cref="HDBExceptionsSPAuto.NotMoreThanOneRecordWasExpectedIn4thRSet" path="/summary/node()" /></summary>
    public static HDatabaseException NotMoreThanOneRecordWasExpectedIn4thRSet(string procedureName) => AppendProcedureName(HDBExceptions.NotMoreThanOneRecordWasExpectedIn4thRSet, procedureName);

    /// <summary><inheritdoc cref="HDBExceptionsSPAuto.NotMoreThanOneRecordWasExpectedIn5thRSet" path="/summary/node()" /></summary>
    public static HDatabaseException NotMoreThanOneRecordWasExpectedIn5thRSet(string procedureName) => AppendProcedureName(HDBExceptions.NotMoreThanOneRecordWasExpectedIn5thRSet, procedureName);

    /// <summary><inheritdoc cref="HDBExceptionsSPAuto.ExactlyOneRecordWasExpectedInRSet" path="/summary/node()" /></summary>
    public static HDatabaseException ExactlyOneRecordWasExpectedInRSet(string procedureName) => AppendProcedureName(HDBExceptions.ExactlyOneRecordWasExpectedInRSet, procedureName);
    
    /// <summary><inheritdoc cref="HDBExceptionsSPAuto.ExactlyOneRecordWasExpectedIn1stRSet" path="/summary/node()" /></summary>
    public static HDatabaseException ExactlyOneRecordWasExpectedIn1stRSet(string procedureName) => AppendProcedureName(HDBExceptions.ExactlyOneRecordWasExpectedIn1stRSet, procedureName);

    /// <summary><inheritdoc cref="HDBExceptionsSPAuto.ExactlyOneRecordWasExpectedIn2ndRSet" path="/summary/node()" /></summary>
    public static HDatabaseException ExactlyOneRecordWasExpectedIn2ndRSet(string procedureName) => AppendProcedureName(HDBExceptions.ExactlyOneRecordWasExpectedIn2ndRSet, procedureName);

    /// <summary><inheritdoc cref="HDBExceptionsSPAuto.ExactlyOneRecordWasExpectedIn3rdRSet" path="/summary/node()" /></summary>
    public static HDatabaseException ExactlyOneRecordWasExpectedIn3rdRSet(string procedureName) => AppendProcedureName(HDBExceptions.ExactlyOneRecordWasExpectedIn3rdRSet, procedureName);

    /// <summary><inheritdoc cref="HDBExceptionsSPAuto.ExactlyOneRecordWasExpectedIn4thRSet" path="/summary/node()" /></summary>
    public static HDatabaseException ExactlyOneRecordWasExpectedIn4thRSet(string procedureName) => AppendProcedureName(HDBExceptions.ExactlyOneRecordWasExpectedIn4thRSet, procedureName);

    /// <summary><inheritdoc cref="HDBExceptionsSPAuto.ExactlyOneRecordWasExpectedIn5thRSet" path="/summary/node()" /></summary>
    public static HDatabaseException ExactlyOneRecordWasExpectedIn5thRSet(string procedureName) => AppendProcedureName(HDBExceptions.ExactlyOneRecordWasExpectedIn5thRSet, procedureName);

    /// <summary><inheritdoc cref="HDBExceptionsSPAuto.AtLeastOneRecordWasExpectedInRSet" path="/summary/node()" /></summary>
    public static HDatabaseException AtLeastOneRecordWasExpectedInRSet(string procedureName) => AppendProcedureName(HDBExceptions.AtLeastOneRecordWasExpectedInRSet, procedureName);

    /// <summary><inheritdoc cref="HDBExceptionsSPAuto.AtLeastOneRecordWasExpectedIn1stRSet" path="/summary/node()" /></summary>
    public static HDatabaseException AtLeastOneRecordWasExpectedIn1stRSet(string procedureName) => AppendProcedureName(HDBExceptions.AtLeastOneRecordWasExpectedIn1stRSet, procedureName);
    
    /// <summary><inheritdoc cref="HDBExceptionsSPAuto.AtLeastOneRecordWasExpectedIn2ndRSet" path="/summary/node()" /></summary>
    public static HDatabaseException AtLeastOneRecordWasExpectedIn2ndRSet(string procedureName) => AppendProcedureName(HDBExceptions.AtLeastOneRecordWasExpectedIn2ndRSet, procedureName);
    
    /// <summary><inheritdoc cref="HDBExceptionsSPAuto.AtLeastOneRecordWasExpectedIn3rdRSet" path="/summary/node()" /></summary>
    public static HDatabaseException AtLeastOneRecordWasExpectedIn3rdRSet(string procedureName) => AppendProcedureName(HDBExceptions.AtLeastOneRecordWasExpectedIn3rdRSet, procedureName);
    
    /// <summary><inheritdoc cref="HDBExceptionsSPAuto.AtLeastOneRecordWasExpectedIn4thRSet" path="/summary/node()" /></summary>
    public static HDatabaseException AtLeastOneRecordWasExpectedIn4thRSet(string procedureName) => AppendProcedureName(HDBExceptions.AtLeastOneRecordWasExpectedIn4thRSet, procedureName);

    /// <summary><inheritdoc cref="HDBExceptionsSPAuto.AtLeastOneRecordWasExpectedIn5thRSet" path="/summary/node()" /></summary>
    public static HDatabaseException AtLeastOneRecordWasExpectedIn5thRSet(string procedureName) => AppendProcedureName(HDBExceptions.AtLeastOneRecordWasExpectedIn5thRSet, procedureName);

    /// <summary><inheritdoc cref="HDBExceptionsSPAuto.MoreThanOneRecordWereExpectedInRSet" path="/summary/node()" /></summary>
    public static HDatabaseException MoreThanOneRecordWereExpectedInRSet(string procedureName) => AppendProcedureName(HDBExceptions.MoreThanOneRecordWereExpectedInRSet, procedureName);

    /// <summary><inheritdoc cref="HDBExceptionsSPAuto.MoreThanOneRecordWereExpectedIn1stRSet" path="/summary/node()" /></summary>
    public static HDatabaseException MoreThanOneRecordWereExpectedIn1stRSet(string procedureName) => AppendProcedureName(HDBExceptions.MoreThanOneRecordWereExpectedIn1stRSet, procedureName);

    /// <summary><inheritdoc cref="HDBExceptionsSPAuto.MoreThanOneRecordWereExpectedIn2ndRSet" path="/summary/node()" /></summary>
    public static HDatabaseException MoreThanOneRecordWereExpectedIn2ndRSet(string procedureName) => AppendProcedureName(HDBExceptions.MoreThanOneRecordWereExpectedIn2ndRSet, procedureName);

    /// <summary><inheritdoc cref="HDBExceptionsSPAuto.MoreThanOneRecordWereExpectedIn3rdRSet" path="/summary/node()" /></summary>
    public static HDatabaseException MoreThanOneRecordWereExpectedIn3rdRSet(string procedureName) => AppendProcedureName(HDBExceptions.MoreThanOneRecordWereExpectedIn3rdRSet, procedureName);

    /// <summary><inheritdoc cref="HDBExceptionsSPAuto.MoreThanOneRecordWereExpectedIn4thRSet" path="/summary/node()" /></summary>
    public static HDatabaseException MoreThanOneRecordWereExpectedIn4thRSet(string procedureName) => AppendProcedureName(HDBExceptions.MoreThanOneRecordWereExpectedIn4thRSet, procedureName);

    /// <summary><inheritdoc cref="HDBExceptionsSPAuto.MoreThanOneRecordWereExpectedIn5thRSet" path="/summary/node()" /></summary>
    public static HDatabaseException MoreThanOneRecordWereExpectedIn5thRSet(string procedureName) => AppendProcedureName(HDBExceptions.MoreThanOneRecordWereExpectedIn5thRSet, procedureName);
    
    /// <summary><inheritdoc cref="HDBExceptionsSPAuto.SecondResultSetWasExpected" path="/summary/node()" /></summary>
    public static HDatabaseException SecondResultSetWasExpected(string procedureName) => AppendProcedureName(HDBExceptions.SecondResultSetWasExpected, procedureName);

    /// <summary><inheritdoc cref="HDBExceptionsSPAuto.ThirdResultSetWasExpected" path="/summary/node()" /></summary>
    public static HDatabaseException ThirdResultSetWasExpected(string procedureName) => AppendProcedureName(HDBExceptions.ThirdResultSetWasExpected, procedureName);

    /// <summary><inheritdoc cref="HDBExceptionsSPAuto.FourthResultSetWasExpected" path="/summary/node()" /></summary>
    public static HDatabaseException FourthResultSetWasExpected(string procedureName) => AppendProcedureName(HDBExceptions.FourthResultSetWasExpected, procedureName);

    /// <summary><inheritdoc cref="HDBExceptionsSPAuto.FifthResultSetWasExpected" path="/summary/node()" /></summary>
    public static HDatabaseException FifthResultSetWasExpected(string procedureName) => AppendProcedureName(HDBExceptions.FifthResultSetWasExpected, procedureName);

    /// <summary><inheritdoc cref="HDBExceptionsSPAuto.InconsistentResult" path="/summary/node()" /></summary>
    public static HDatabaseException InconsistentResult(string procedureName) => AppendProcedureName(HDBExceptions.InconsistentQueryResult, procedureName);


    /// <summary>
    /// Only the Message of the base exception is carried over; a new exception is built from it, so
    /// the base exception's type-specific data and stack trace do not reach the caller. With the
    /// message "X" and the procedure name "usp_Sample", the result reads "X", a line break, then
    /// "(Stored procedure: [usp_Sample].)" in the language T picks. The name is wrapped in square
    /// brackets as given, so a caller passing "[dbo].[usp_Sample]" gets doubled brackets.
    /// </summary>
    private static HDatabaseException AppendProcedureName(HDatabaseException e, string procedureName) => HDBExceptionCreator.New("{0}\n({1}: [{2}].)", e.Message, T("Stored procedure", "Хранимая процедура"),
                                                                                                                                                          procedureName);
}

/// <summary>
///<para lang="en">
/// Defines standard static selected database operations exceptions for use in stored procedures.
/// Usage example: <c>throw HDBExceptionsSPAuto.ExpectedResultSetWasNotReceived;</c>
///</para>
///<para lang="ru">
/// Задает стандартные исключения уровня БД для использования в хранимых процедурах.
/// Исключения понимают имя хранимой процедуры, беря его из контекста.
/// Примеры использования: <c>throw HDBExceptionsSPAuto.ExpectedResultSetWasNotReceived;</c>.
///</para>
///</summary>
[h_db_orm_type]
public static class HDBExceptionsSPAuto
{
    /// <summary>
    ///<para lang="en">
    /// Returns standard exception for case when no result row set was received.
    /// The exception message consists of the standard "ExpectedResultSetWasNotReceived" message
    /// followed by the name of the current stored procedure, e.g. "(Stored procedure: [dbo].[usp_Sample].)".
    ///</para>
    ///<para lang="ru">
    /// Возвращает стандартное исключение для случая ненайденного резалт-сета.
    /// Сообщение исключения состоит из стандартной части и имени текущей хранимой процедуры,
    /// в которой произошла ошибка.
    ///</para>
    ///</summary>
    public static HDatabaseException ExpectedResultSetWasNotReceived => HDBExceptionsSP.ExpectedResultSetWasNotReceived(ProcedureName);

    /// <summary><inheritdoc cref="HDBExceptions.NotMoreThanOneRecordWasExpectedInRSet" path="/summary/node()" /></summary>
    public static HDatabaseException NotMoreThanOneRecordWasExpectedInRSet => HDBExceptionsSP.NotMoreThanOneRecordWasExpectedInRSet(ProcedureName);
    
    /// <summary><inheritdoc cref="HDBExceptions.NotMoreThanOneRecordWasExpectedIn1stRSet" path="/summary/node()" /></summary>
    public static HDatabaseException NotMoreThanOneRecordWasExpectedIn1stRSet => HDBExceptionsSP.NotMoreThanOneRecordWasExpectedIn1stRSet(ProcedureName);
    
    /// <summary><inheritdoc cref="HDBExceptions.NotMoreThanOneRecordWasExpectedIn2ndRSet" path="/summary/node()" /></summary>
    public static HDatabaseException NotMoreThanOneRecordWasExpectedIn2ndRSet => HDBExceptionsSP.NotMoreThanOneRecordWasExpectedIn2ndRSet(ProcedureName);

    /// <summary><inheritdoc cref="HDBExceptions.NotMoreThanOneRecordWasExpectedIn3rdRSet" path="/summary/node()" /></summary>
    public static HDatabaseException NotMoreThanOneRecordWasExpectedIn3rdRSet => HDBExceptionsSP.NotMoreThanOneRecordWasExpectedIn3rdRSet(ProcedureName);
    
    /// <summary><inheritdoc cref="HDBExceptions.NotMoreThanOneRecordWasExpectedIn4thRSet" path="/summary/node()" /></summary>
    public static HDatabaseException NotMoreThanOneRecordWasExpectedIn4thRSet => HDBExceptionsSP.NotMoreThanOneRecordWasExpectedIn4thRSet(ProcedureName);
    
    /// <summary><inheritdoc cref="HDBExceptions.NotMoreThanOneRecordWasExpectedIn5thRSet" path="/summary/node()" /></summary>
    public static HDatabaseException NotMoreThanOneRecordWasExpectedIn5thRSet => HDBExceptionsSP.NotMoreThanOneRecordWasExpectedIn5thRSet(ProcedureName);
    
    /// <summary><inheritdoc cref="HDBExceptions.ExactlyOneRecordWasExpectedInRSet" path="/summary/node()" /></summary>
    public static HDatabaseException ExactlyOneRecordWasExpectedInRSet => HDBExceptionsSP.ExactlyOneRecordWasExpectedInRSet(ProcedureName);
    
    /// <summary><inheritdoc cref="HDBExceptions.ExactlyOneRecordWasExpectedIn1stRSet" path="/summary/node()" /></summary>
    public static HDatabaseException ExactlyOneRecordWasExpectedIn1stRSet => HDBExceptionsSP.ExactlyOneRecordWasExpectedIn1stRSet(ProcedureName);
    
    /// <summary><inheritdoc cref="HDBExceptions.ExactlyOneRecordWasExpectedIn2ndRSet" path="/summary/node()" /></summary>
    public static HDatabaseException ExactlyOneRecordWasExpectedIn2ndRSet => HDBExceptionsSP.ExactlyOneRecordWasExpectedIn2ndRSet(ProcedureName);
    
    /// <summary><inheritdoc cref="HDBExceptions.ExactlyOneRecordWasExpectedIn3rdRSet" path="/summary/node()" /></summary>
    public static HDatabaseException ExactlyOneRecordWasExpectedIn3rdRSet => HDBExceptionsSP.ExactlyOneRecordWasExpectedIn3rdRSet(ProcedureName);
    
    /// <summary><inheritdoc cref="HDBExceptions.ExactlyOneRecordWasExpectedIn4thRSet" path="/summary/node()" /></summary>
    public static HDatabaseException ExactlyOneRecordWasExpectedIn4thRSet => HDBExceptionsSP.ExactlyOneRecordWasExpectedIn4thRSet(ProcedureName);
    
    /// <summary><inheritdoc cref="HDBExceptions.ExactlyOneRecordWasExpectedIn5thRSet" path="/summary/node()" /></summary>
    public static HDatabaseException ExactlyOneRecordWasExpectedIn5thRSet => HDBExceptionsSP.ExactlyOneRecordWasExpectedIn5thRSet(ProcedureName);

    /// <summary><inheritdoc cref="HDBExceptions.AtLeastOneRecordWasExpectedInRSet" path="/summary/node()" /></summary>
    public static HDatabaseException AtLeastOneRecordWasExpectedInRSet => HDBExceptionsSP.AtLeastOneRecordWasExpectedInRSet(ProcedureName);

    /// <summary><inheritdoc cref="HDBExceptions.AtLeastOneRecordWasExpectedIn1stRSet" path="/summary/node()" /></summary>
    public static HDatabaseException AtLeastOneRecordWasExpectedIn1stRSet => HDBExceptionsSP.AtLeastOneRecordWasExpectedIn1stRSet(ProcedureName);

    /// <summary><inheritdoc cref="HDBExceptions.AtLeastOneRecordWasExpectedIn2ndRSet" path="/summary/node()" /></summary>
    public static HDatabaseException AtLeastOneRecordWasExpectedIn2ndRSet => HDBExceptionsSP.AtLeastOneRecordWasExpectedIn2ndRSet(ProcedureName);

    /// <summary><inheritdoc cref="HDBExceptions.AtLeastOneRecordWasExpectedIn3rdRSet" path="/summary/node()" /></summary>
    public static HDatabaseException AtLeastOneRecordWasExpectedIn3rdRSet => HDBExceptionsSP.AtLeastOneRecordWasExpectedIn3rdRSet(ProcedureName);

    /// <summary><inheritdoc cref="HDBExceptions.AtLeastOneRecordWasExpectedIn4thRSet" path="/summary/node()" /></summary>
    public static HDatabaseException AtLeastOneRecordWasExpectedIn4thRSet => HDBExceptionsSP.AtLeastOneRecordWasExpectedIn4thRSet(ProcedureName);

    /// <summary><inheritdoc cref="HDBExceptions.AtLeastOneRecordWasExpectedIn5thRSet" path="/summary/node()" /></summary>
    public static HDatabaseException AtLeastOneRecordWasExpectedIn5thRSet => HDBExceptionsSP.AtLeastOneRecordWasExpectedIn5thRSet(ProcedureName);

    /// <summary><inheritdoc cref="HDBExceptions.MoreThanOneRecordWereExpectedInRSet" path="/summary/node()" /></summary>
    public static HDatabaseException MoreThanOneRecordWereExpectedInRSet => HDBExceptionsSP.MoreThanOneRecordWereExpectedInRSet(ProcedureName);

    /// <summary><inheritdoc cref="HDBExceptions.MoreThanOneRecordWereExpectedIn1stRSet" path="/summary/node()" /></summary>
    public static HDatabaseException MoreThanOneRecordWereExpectedIn1stRSet => HDBExceptionsSP.MoreThanOneRecordWereExpectedIn1stRSet(ProcedureName);

    /// <summary><inheritdoc cref="HDBExceptions.MoreThanOneRecordWereExpectedIn2ndRSet" path="/summary/node()" /></summary>
    public static HDatabaseException MoreThanOneRecordWereExpectedIn2ndRSet => HDBExceptionsSP.MoreThanOneRecordWereExpectedIn2ndRSet(ProcedureName);

    /// <summary><inheritdoc cref="HDBExceptions.MoreThanOneRecordWereExpectedIn3rdRSet" path="/summary/node()" /></summary>
    public static HDatabaseException MoreThanOneRecordWereExpectedIn3rdRSet => HDBExceptionsSP.MoreThanOneRecordWereExpectedIn3rdRSet(ProcedureName);

    /// <summary><inheritdoc cref="HDBExceptions.MoreThanOneRecordWereExpectedIn4thRSet" path="/summary/node()" /></summary>
    public static HDatabaseException MoreThanOneRecordWereExpectedIn4thRSet => HDBExceptionsSP.MoreThanOneRecordWereExpectedIn4thRSet(ProcedureName);

    /// <summary><inheritdoc cref="HDBExceptions.MoreThanOneRecordWereExpectedIn5thRSet" path="/summary/node()" /></summary>
    public static HDatabaseException MoreThanOneRecordWereExpectedIn5thRSet => HDBExceptionsSP.MoreThanOneRecordWereExpectedIn5thRSet(ProcedureName);
    
    /// <summary><inheritdoc cref="HDBExceptions.SecondResultSetWasExpected" path="/summary/node()" /></summary>
    public static HDatabaseException SecondResultSetWasExpected => HDBExceptionsSP.SecondResultSetWasExpected(ProcedureName);

    /// <summary><inheritdoc cref="HDBExceptions.ThirdResultSetWasExpected" path="/summary/node()" /></summary>
    public static HDatabaseException ThirdResultSetWasExpected => HDBExceptionsSP.ThirdResultSetWasExpected(ProcedureName);

    /// <summary><inheritdoc cref="HDBExceptions.FourthResultSetWasExpected" path="/summary/node()" /></summary>
    public static HDatabaseException FourthResultSetWasExpected => HDBExceptionsSP.FourthResultSetWasExpected(ProcedureName);

    /// <summary><inheritdoc cref="HDBExceptions.FifthResultSetWasExpected" path="/summary/node()" /></summary>
    public static HDatabaseException FifthResultSetWasExpected => HDBExceptionsSP.FifthResultSetWasExpected(ProcedureName);

    /// <summary><inheritdoc cref="HDBExceptions.InconsistentQueryResult" path="/summary/node()" /></summary>
    public static HDatabaseException InconsistentResult => HDBExceptionsSP.InconsistentResult(ProcedureName);


    /// <summary>
    /// This is a property, not a cached field, so the procedure name is looked up again on every
    /// access. Each exception property above therefore names the procedure of the query context
    /// that is current when it is read. Read these properties only while that context is still
    /// active.
    /// </summary>
    [async_local]
    private static string ProcedureName => HQueryExecContextBase.StrictGetProcedureName();
}
