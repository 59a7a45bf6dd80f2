using System;
using System.Threading.Tasks;
using System.Data.SqlClient;
using CommonHelpers;
using static CommonHelpers.StaticHStoredProcedureMembers;

namespace MyFlat.DB
{
	/// <summary>
	/// Current billing period. Name is the stored procedure name and must match the database
	/// exactly.
	/// </summary>
	public static class GetFinTermInfo_SP
	{
		/// <summary>
		/// Имя.
		/// </summary>
		public const string Name = "ЛК::Информация по текущему ФП";

		/// <summary>
		/// Результат по умолчанию (заведомо не принят).
		/// </summary>
		/// <value>результат по умолчанию</value>
		public static HSPCommandResultOut<FinTermInfo_Output> InvalidResult => new();

		/// <summary>
		/// Выполнение операции получения информации по текущему ФП для ЛК.
		/// </summary>
		/// <returns>(задача выполнения операции)</returns>
		public static async Task<HSPCommandResultOut<FinTermInfo_Output>> EXEC_A()
		{
			// Runs the procedure in its own HSP scope with the output parameters of TParameters;
			// on success the output is read from them (FinTermInfo_Output takes each field from
			// the parameter of the same name: TParameters is the scope's parameters descriptor).
			return await HDbAccessPerformer.Do_A(Name, async () =>
			{
				var parameters = new TParameters();
				var (resultParameters, command) = HSP.PrepareCommand(parameters.ID, parameters.NO, parameters.Name, parameters.Year, parameters.MonthNO);
				using (command)
					await command.ExecuteNonQueryAsync().ConfigureAwait(false);
				HSP.SetParametersDescriptor(parameters);
				return new HSPCommandResultOut<FinTermInfo_Output>(resultParameters, HSP.Success(resultParameters) ? new FinTermInfo_Output() : null);
			}).ConfigureAwait(false);
		}

		//#TParameters::{
		internal class TParameters
		{
			/// <summary>
			/// All parameters are output-only and are filled by the procedure.
			/// </summary>
			public readonly SqlParameter ID = new("@ID", System.Data.SqlDbType.UniqueIdentifier) { Direction = System.Data.ParameterDirection.Output };
			public readonly SqlParameter NO = new("@NO", System.Data.SqlDbType.Int) { Direction = System.Data.ParameterDirection.Output };
			public readonly SqlParameter Name = new("@Name", System.Data.SqlDbType.NVarChar, DBConstants.ShortNameCapacity) { Direction = System.Data.ParameterDirection.Output };
			public readonly SqlParameter Year = new("@Year", System.Data.SqlDbType.Int) { Direction = System.Data.ParameterDirection.Output };
			public readonly SqlParameter MonthNO = new("@MonthNO", System.Data.SqlDbType.Int) { Direction = System.Data.ParameterDirection.Output };
		}
		//#TParameters::}
	}

	/// <summary>
	/// Выходная информация по текущему ФП.
	/// </summary>
	public class FinTermInfo_Output : SPOutputBase
	{
		//#Output.writeFieldList::{
		/// <summary>
		/// Идентификатор текущего ФП.
		/// </summary>
		public Guid ID;
		/// <summary>
		/// Номер текущего ФП.
		/// </summary>
		public int NO;
		/// <summary>
		/// Наименование текущего ФП.
		/// </summary>
		public string Name;
		/// <summary>
		/// Год текущего ФП.
		/// </summary>
		public int Year;
		/// <summary>
		/// Номер месяца текущего ФП.
		/// </summary>
		public int MonthNO;
		//#>Output.writeFieldList::}

		/// <summary>
		/// Создание пустой записи.
		/// </summary>
		public FinTermInfo_Output() { }
	}
}
