namespace CommonHelpers
{
  using System;
  using System.Data;
  using System.Data.SqlClient;
  using System.Collections.Generic;
  using System.Runtime.CompilerServices;
  using System.Threading.Tasks;

  // Класс является общим для обработчиков запросов к БД: выполняет запросы, проверяет и возвращает
  //   резалт-сеты, а также предоставляет доступ к полям текущей записи.
  //
  [HDbOrmType]
  [HAsyncStatic]
  [HSyncOnlyDisposable]
  public class HDbQuery : HQueryExecContextBase
  {
    [HAsyncStatic]
    public static async Task<List<RSet_Item>> DoReaderCommand_A<RSet_Item>(SqlCommand command)
      where RSet_Item : new()
    {
      // Strict variant: a null list, meaning no result set came back, becomes an
      // HDatabaseException, while an empty list passes through unchanged.
      return VerifyRSet(await NakedDoReaderCommand_A<RSet_Item>(command).ConfigureAwait(false));
    }

    [HAsyncStatic]
    public static async Task<List<RSet_Item>> DoReaderCommand_A<RSet_Item>(string commandText)
      where RSet_Item : new()
    {
      return VerifyRSet(await NakedDoReaderCommand_A<RSet_Item>(commandText).ConfigureAwait(false));
    }

    [HAsyncStatic]
    public static async Task<List<RSet_Item>> DoReaderCommand_A<RSet_Item>(string commandText, params SqlParameter[] sqlParams)
      where RSet_Item : new()
    {
      return VerifyRSet(await NakedDoReaderCommand_A<RSet_Item>(commandText, sqlParams).ConfigureAwait(false));
    }

    /// <summary>
    /// The format and its parameters are passed on as given; how they are turned into SQL is
    /// decided by the Naked method.
    /// </summary>
    [HAsyncStatic]
    public static async Task<List<RSet_Item>> DoReaderCommandFmt_A<RSet_Item>(string commandTextFmt, params object?[] parameters)
      where RSet_Item : new()
    {
      return VerifyRSet(await NakedDoReaderCommandFmt_A<RSet_Item>(commandTextFmt, parameters).ConfigureAwait(false));
    }

    /// <summary>
    /// The N variants return the raw result, so callers must handle null when the query returns no
    /// result set.
    /// </summary>
    [HAsyncStatic]
    [HOptionalResult]
    public static Task<List<RSet_Item>?> DoReaderCommandN_A<RSet_Item>(SqlCommand command)
      where RSet_Item : new()
    {
      return NakedDoReaderCommand_A<RSet_Item>(command);
    }

    [HAsyncStatic]
    [HOptionalResult]
    public static Task<List<RSet_Item>?> DoReaderCommandN_A<RSet_Item>(string commandText)
      where RSet_Item : new()
    {
      return NakedDoReaderCommand_A<RSet_Item>(commandText);
    }

    [HAsyncStatic]
    [HOptionalResult]
    public static Task<List<RSet_Item>?> DoReaderCommandN_A<RSet_Item>(string commandText, params SqlParameter[] sqlParams)
      where RSet_Item : new()
    {
      return NakedDoReaderCommand_A<RSet_Item>(commandText, sqlParams);
    }

    [HAsyncStatic]
    [HOptionalResult]
    public static Task<List<RSet_Item>?> DoReaderCommandFmtN_A<RSet_Item>(string commandTextFmt, params object?[] parameters)
      where RSet_Item : new()
    {
      return NakedDoReaderCommandFmt_A<RSet_Item>(commandTextFmt, parameters);
    }

    public HDbQuery() { }

    /// <summary>
    /// HasData only reports whether a current instance exists in this flow; it does not check
    /// whether the reader holds a record.
    /// </summary>
    public static bool HasData { get { return HasCurrentInstance; } }

    public static bool NoData { get { return !HasCurrentInstance; } }

    // Для указанного имени колонки возвращает её типизированное значение в текущей записи, либо
    //   значение по умолчанию соответствующего типа, если текущие данные отсутствуют.
    //
    [HAsyncStatic]
    [HOptionalResult]
    public static T GetFieldValue<T>(string fieldName, bool treatNullAsDefaultValue = false)
    {
      HArgChecking.VerifyNotNull(fieldName);
      // With no current data the result is default(T), so 0, false or null cannot be told apart
      // from a real field value; check HasData when that matters.
      return HasData ? HDB.GetFieldValue<T>(ProcedureName, DataReader!, fieldName, FieldIndexer!, treatNullAsDefaultValue) : default!;
    }

    // Возвращает индекс колонки с заданным именем в текущем резалт-сете, либо -1, если текущие
    //   данные отсутствуют.
    //
    [HAsyncStatic]
    [HOptionalResult]
    [HOptionalThroughMinusOne]
    public static int GetFieldIndex(string fieldName, bool throwIfNotFound = false)
    {
      HArgChecking.VerifyNotNull(fieldName);
      // Returns -1 with no current data even when throwIfNotFound is true, because the throw can
      // only come from HDB.
      return HasData ? HDB.GetFieldIndex(ProcedureName, DataReader!, fieldName, FieldIndexer!, throwIfNotFound) : -1;
    }

    [HAsyncStatic]
    public static bool HasColumn(string fieldName)  => (GetFieldIndex(fieldName) >= 0);

    // Возвращает либо трим из указанной строки, либо пустую строку, если исходная строка равна null.
    //
    [HNotNull]
    public static string NormalizeStrValue([HOptional] string? str) => ((object?)str is null ? "" : str.Trim());

    // Проверяет указанный список данных на равенство значению \null\E и выбрасывает исключение в случае
    //   равенства.
    //
    [HAsyncStatic]
    public static List<RSet_Item> VerifyRSet<RSet_Item>(List<RSet_Item>? list) =>
        list is null ? throw new HDatabaseException(HLocal.TEXT("Database query has not returned expected result set.", "Запрос к базе данных не вернул ожидаемый резалт-сет.")) 
                     : list;


    // Проверяет указанный список данных на равенство значению \null\E и выбрасывает исключение в случае
    //   равенства.
    //
    [HAsyncStatic]
    public static List<RSet_Item> VerifyRSet<RSet_Item>(List<RSet_Item>? list, int resultSetNo) =>

        list is null ? throw new HDatabaseException(HString.FormatAsText(HLocal.TEXT("Database query has not returned expected result set #{0}.", "Запрос к базе данных не вернул ожидаемый резалт-сет #{0}."), resultSetNo)) 
                     : list;

    // Выполняет запрос в рамках исполнителя обращений к БД и возвращает проверенный резалт-сет.
    //
    [HAsyncStatic]
    public static async Task<List<RSet_Item>?> PerformSelect_A<RSet_Item>(SqlCommand command)
      where RSet_Item : new()
    {
      // The strict DoReaderCommand_A runs inside the performer, so the missing result set error is
      // raised within Do_A and is subject to how it handles exceptions.
      return await HDbQueryPerformer.Do_A<RSet_Item>(async () => await DoReaderCommand_A<RSet_Item>(command));
    }

    // Выполняет запрос в рамках исполнителя обращений к БД и возвращает проверенный резалт-сет.
    //
    [HAsyncStatic]
    public static async Task<List<RSet_Item>?> PerformSelect_A<RSet_Item>(string commandText)
      where RSet_Item : new()
    {
      return await HDbQueryPerformer.Do_A<RSet_Item>(async () => await DoReaderCommand_A<RSet_Item>(commandText));
    }

    // Выполняет запрос в рамках исполнителя обращений к БД и возвращает проверенный резалт-сет.
    //
    [HAsyncStatic]
    public static async Task<List<RSet_Item>?> PerformSelect_A<RSet_Item>(string commandText, params SqlParameter[] sqlParams)
      where RSet_Item : new()
    {
      return await HDbQueryPerformer.Do_A<RSet_Item>(async () => await DoReaderCommand_A<RSet_Item>(commandText, sqlParams));
    }

    // Выполняет запрос в рамках исполнителя обращений к БД и возвращает проверенный резалт-сет.
    //
    [HAsyncStatic]
    public static async Task<List<RSet_Item>?> PerformSelectFmt_A<RSet_Item>(string commandTextFmt, params object?[] parameters)
      where RSet_Item : new()
    {
      return await HDbQueryPerformer.Do_A<RSet_Item>(async () => await DoReaderCommandFmt_A<RSet_Item>(commandTextFmt, parameters));
    }

    // Выполняет запрос в рамках исполнителя обращений к БД и возвращает резалт-сет, допуская его
    //   отсутствие.
    //
    [HAsyncStatic]
    [HOptionalResult]
    public static async Task<List<RSet_Item>?> PerformSelectN_A<RSet_Item>(SqlCommand command)
      where RSet_Item : new()
    {
      // Uses HDbQueryPerformerN together with the N reader, so a missing result set comes back as
      // null and is not turned into an error.
      return await HDbQueryPerformerN.Do_A<RSet_Item>(async () => await DoReaderCommandN_A<RSet_Item>(command));
    }

    // Выполняет запрос в рамках исполнителя обращений к БД и возвращает резалт-сет, допуская его
    //   отсутствие.
    //
    [HAsyncStatic]
    [HOptionalResult]
    public static async Task<List<RSet_Item>?> PerformSelectN_A<RSet_Item>(string commandText)
      where RSet_Item : new()
    {
      return await HDbQueryPerformerN.Do_A<RSet_Item>(async () => await DoReaderCommandN_A<RSet_Item>(commandText));
    }

    // Выполняет запрос в рамках исполнителя обращений к БД и возвращает резалт-сет, допуская его
    //   отсутствие.
    //
    [HAsyncStatic]
    [HOptionalResult]
    public static async Task<List<RSet_Item>?> PerformSelectN_A<RSet_Item>(string commandText, params SqlParameter[] sqlParams)
      where RSet_Item : new()
    {
      return await HDbQueryPerformerN.Do_A<RSet_Item>(async () => await DoReaderCommandN_A<RSet_Item>(commandText, sqlParams));
    }

    // Выполняет запрос в рамках исполнителя обращений к БД и возвращает резалт-сет, допуская его
    //   отсутствие.
    //
    [HAsyncStatic]
    [HOptionalResult]
    public static async Task<List<RSet_Item>?> PerformSelectFmtN_A<RSet_Item>(string commandTextFmt, params object?[] parameters)
      where RSet_Item : new()
    {
      return await HDbQueryPerformerN.Do_A<RSet_Item>(async () => await DoReaderCommandFmtN_A<RSet_Item>(commandTextFmt, parameters));
    }
  }
}
