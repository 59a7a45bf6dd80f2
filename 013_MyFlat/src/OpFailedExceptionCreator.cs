using System;

namespace MyFlat
{
	public static class OpFailedExceptionCreator
	{
		/// <summary>
		/// Создание исключения с заданным форматом сообщения.
		/// </summary>
		/// <param name="messageFmt">формат сообщения с заполнителями для параметров</param>
		/// <param name="parameters">параметры для передачи в создаваемое сообщение ошибки</param>
		/// <returns></returns>
		public static OperationFailedException Create(string messageFmt, params object[] parameters)
		{
			return new OperationFailedException(string.Format(messageFmt, parameters));
		}
		/// <summary>
		///  Создание на основе заданного исходного исключения.
		/// </summary>
		/// <param name="error">исходная ошибка</param>
		/// <returns></returns>
		public static OperationFailedException Create(Exception error)
		{
			if (error == null) return null;
			else
			return new OperationFailedException(error.Message, error);
		}
		/// <summary>
		/// Предотвращение неожиданных исключительных ситуаций.
		/// </summary>
		/// <param name="action">основное действие</param>
		/// <remarks>Метод предназначен для предотвращения замещения перехватываемой ошибки на любую вторичную ошибку активации секции finally.</remarks>
		public static void Do(Action action)
		{
			#if !DEBUG
			try
			{ //<try
			#endif
				action();
			#if !DEBUG
			} //>try
			catch (Exception) {
			} //>catch
			#endif
		}
	}
}
