/*
 * Holds the exceptions and messages the stored procedure result classes use when a result or part
 * of it cannot be given out. Every property builds a new instance on each access, so a thrown
 * exception is never shared between calls. Each text passes through the T extension with a
 * second-language text alongside the English one.
 */
using System;
using bratalio;

namespace DataHelpers.SQL
{
	#region Errors.

	[h_db_orm_type]
	internal static class HSPResultError
	{
		/// <summary>
		/// Each getter returns the exception unthrown; callers write throw HSPResultError.Name, as
		/// the OutputNN and ListNN properties do.
		/// </summary>
		public static InvalidOperationException Unavailable
			=> new InvalidOperationException("Stored procedure result is unavailable.".T("Результаты хранимой процедуры недоступны."));

		public static InvalidOperationException NotException
			=> new InvalidOperationException("Stored procedure result is not an exception.".T("Результат хранимой процедуры не является исключением."));

		public static InvalidOperationException OutMessageUnavailable
			=> new InvalidOperationException("Stored procedure output message is unavailable.".T("Выходное сообщение хранимой процедуры недоступно."));

		public static InvalidOperationException OutputDataUnavailable
			=> new InvalidOperationException("Output data of stored procedure result is unavailable.".T("Выходные данные результатов хранимой процедуры недоступны."));

		public static InvalidOperationException OutputListUnavailable
			=> new InvalidOperationException("Output list of stored procedure result is unavailable.".T("Выходной список результатов хранимой процедуры недоступен."));

		/// <summary>
		/// The numbered variants name which list failed; ListNN_1, ListNN_2 and ListNN_3 in the
		/// multi-list result classes throw _1, _2 and _3 respectively.
		/// </summary>
		public static InvalidOperationException OutputListUnavailable_1
			=> new InvalidOperationException("Output list of stored procedure result is unavailable (#1).".T("Выходной список результатов хранимой процедуры недоступен (#1)."));

		public static InvalidOperationException OutputListUnavailable_2
			=> new InvalidOperationException("Output list of stored procedure result is unavailable (#2).".T("Выходной список результатов хранимой процедуры недоступен (#2)."));

		public static InvalidOperationException OutputListUnavailable_3
			=> new InvalidOperationException("Output list of stored procedure result is unavailable (#3).".T("Выходной список результатов хранимой процедуры недоступен (#3)."));

		public static InvalidOperationException OutputListUnavailable_4
			=> new InvalidOperationException("Output list of stored procedure result is unavailable (#4).".T("Выходной список результатов хранимой процедуры недоступен (#4)."));

		public static InvalidOperationException OutputListUnavailable_5
			=> new InvalidOperationException("Output list of stored procedure result is unavailable (#5).".T("Выходной список результатов хранимой процедуры недоступен (#5)."));


	}

	/// <summary>
	/// Plain strings rather than exceptions, for status or message text; like the exceptions above,
	/// they are built through T on each access.
	/// </summary>
	[h_db_orm_type]
	internal static class HSPResultErrorMsg
	{
		public static string ErrorMessageNotProvided
			=> "Error message was not provided.".T("Сообщение ошибки не было предоставлено.");

		public static string NoError
			=> "Operation completed successfully.".T("Операция выполнена успешно.");
	}

	#endregion Errors.
}
