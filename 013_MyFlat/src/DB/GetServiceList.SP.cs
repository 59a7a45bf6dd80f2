using System;
using System.Threading.Tasks;
using System.Data.SqlClient;
using System.Linq; using CommonHelpers;
using static CommonHelpers.StaticHStoredProcedureMembers;

namespace MyFlat.DB
{
	/// <summary>
	/// Service list. The result is paired with idList: null when all services were asked for,
	/// otherwise the identifiers of the services listed, separated by commas.
	/// </summary>
	public static class GetServiceList_SP
	{
		/// <summary>
		/// Имя.
		/// </summary>
		public const string Name = "ЛК::Получение списка услуг";

		/// <summary>
		/// Результат по умолчанию (заведомо не принят).
		/// </summary>
		/// <value>результат по умолчанию</value>
		public static HSPResult<ServiceInfo_Item> InvalidResult => new();

		/// <summary>
		/// Выполнение операции получения списка услуг для ЛК (для всех услуг).
		/// </summary>
		/// <returns>(задача получения списка услуг)</returns>
		public static Task<(HSPResult<ServiceInfo_Item> result, string idList)> EXEC_A()
		{
			// The parameterless overload passes false, meaning all services, not only those that
			// may have a meter.
			return EXEC_A(false);
		}

		/// <summary>
		/// Выполнение операции получения списка услуг для ЛК.
		/// </summary>
		/// <param name="deviceAdmissibleOnly">признак только услуг, для которых допустимо наличие счётчика</param>
		/// <returns>(задача получения списка услуг)</returns>
		public static async Task<(HSPResult<ServiceInfo_Item> result, string idList)> EXEC_A(bool deviceAdmissibleOnly)
		{
			// Runs the procedure in its own HSP scope; its only result set is the service list
			// (ordered by number), of the services that may have a meter when
			// deviceAdmissibleOnly is set.
			HSPResult<ServiceInfo_Item> result = await HDbAccessPerformer.Do_A(Name, async () =>
			{
				var (resultParameters, command) = HSP.PrepareCommand(
					new SqlParameter("@DeviceAdmissibleOnly", System.Data.SqlDbType.Bit) { Value = deviceAdmissibleOnly });
				System.Collections.Generic.List<ServiceInfo_Item> list;
				using (command)
				using (SqlDataReader reader = await command.ExecuteReaderAsync().ConfigureAwait(false))
					list = await HSP.RSetToListOrNull_A<ServiceInfo_Item>(reader).ConfigureAwait(false);
				return new HSPResult<ServiceInfo_Item>(resultParameters, list);
			}).ConfigureAwait(false);

			string idList = deviceAdmissibleOnly && result.Success && result.HasList ? string.Join(",", result.List.Select(item => item.ID)) : null;
			return (result, idList);
		}
	}

	/// <summary>
	/// Результирующая запись (информация об услуге).
	/// </summary>
	public class ServiceInfo_Item : ResultSetItemBase
	{
		/// <summary>
		/// Идентификатор.
		/// </summary>
#pragma warning disable 649  //ибо не присваивается кодом
		public Guid ID;
		/// <summary>
		/// Наименование.
		/// </summary>
		public string Name;
		/// <summary>
		/// Краткое наименование.
		/// </summary>
		public string TinyName;
		/// <summary>
		/// Порядковый номер.
		/// </summary>
		public int NO;
		/// <summary>
		/// Признак "для услуги свойственно наличие счётчика".
		/// </summary>
		public bool IsDevicePermissible;

		/// <summary>
		/// Создание полной копии.
		/// </summary>
		public ServiceInfo_Item ServiceInfo_Duplicate() { return this.MemberwiseClone() as ServiceInfo_Item; }

		/// <summary>
		/// Создание пустой записи.
		/// </summary>
		public ServiceInfo_Item() { }
	}
}
