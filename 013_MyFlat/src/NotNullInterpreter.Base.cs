using CommonHelpers;

namespace MyFlat.Base
{
	internal static class NotNullInterpreter_Base
	{ //c: NotNullInterpreter_Base
		/// <summary>
		/// Интерпретация источника как ненулевого ссылочного экземпляра класса (в противном случае вызывается исключение).
		/// </summary>
		/// <typeparam name="T">контролируемый тип</typeparam>
		/// <param name="sourceInstance">источник</param>
		/// <returns>(источник, если он не нулевой)</returns>
		/// <exception cref="OperationFailedException">источник нулевой</exception>
		[HStrictResult]
		public static T NN<T>(this T sourceInstance)
		where T: class {
			// Reference types only. Returns the same instance, so it can sit inside an expression
			// chain; a null stops the operation with OperationFailedException instead of a later
			// NullReferenceException.
			if (sourceInstance == null) throw OpFailedExceptionCreator.Create("Неожиданное отсутствие значения у того, что требуется для операции.");

			return sourceInstance;
		}

		/// <summary>
		/// Интерпретация источника как определённого значения (в противном случае вызывается исключение).
		/// </summary>
		/// <typeparam name="T">контролируемое значение</typeparam>
		/// <param name="sourceNullableValue">источник</param>
		/// <returns>(источник, если он определён)</returns>
		/// <exception cref="OperationFailedException">источник неопределён</exception>
		[HStrictResult]
		public static T V<T>(this T? sourceNullableValue)
		where T: struct {
			// Nullable value types only: a missing value throws OperationFailedException,
			// otherwise the underlying value is returned.
			if (sourceNullableValue == null) throw OpFailedExceptionCreator.Create("Неожиданное отсутствие значения у того, что требуется для операции.");

			return sourceNullableValue.Value;
		}
	} //c: NotNullInterpreter_Base
}
