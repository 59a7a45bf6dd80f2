using System;
using System.Threading.Tasks;
using System.Data.SqlClient;
using CommonHelpers;
using static CommonHelpers.StaticHStoredProcedureMembers;

namespace MyFlat.DB
{
	/// <summary>
	/// Login call. Each status Guid below names one refusal reason that callers compare against.
	/// The Guid values must stay identical to those returned by the stored procedure named by Name.
	/// </summary>
	public static class Authorization_SP
	{
		/// <summary>
		/// Имя.
		/// </summary>
		public const string Name = "ЛК::Авторизация";

		/// <summary>
		/// Код статуса - отказ (внутренняя ошибка отсутствия доступа).
		/// </summary>
		public static readonly Guid Status_ServiceNotAvailable = Guid.Parse("00091e97-9563-4132-9f4e-ace9545b28fa");		//=hGuid:MyFlat.DB.Authorization.Status_ServiceNotAvailable::createValueExpression
		/// <summary>
		/// Код статуса - отказ (несоответствие пары кодов доступа).
		/// </summary>
		public static readonly Guid Status_AuthorizationNotPassed = Guid.Parse("0009045b-a529-4a79-9a78-8b3ba54ec217");	//=hGuid:MyFlat.DB.Authorization.Status_AuthorizationNotPassed::createValueExpression
		/// <summary>
		/// Код статуса - отказ (отсутствие доступа).
		/// </summary>
		public static readonly Guid Status_AccessNotOpen = Guid.Parse("00092aab-c362-4168-8a31-0e5b89d38fb0");		//=hGuid:MyFlat.DB.Authorization.Status_AccessNotOpen::createValueExpression
		/// <summary>
		/// Код статуса - отказ (лицевой счёт не найден).
		/// </summary>
		public static readonly Guid Status_AccountNotFound = Guid.Parse("00090831-a580-43ad-9aac-5bebf30d8c62");		//=hGuid:MyFlat.DB.Authorization.Status_AccountNotFound::createValueExpression
		/// <summary>
		/// Код статуса - отказ (требуется новая регистрация).
		/// </summary>
		public static readonly Guid Status_NewRegistrationRequired = Guid.Parse("00094abd-6859-4dd4-80bf-8e7856a8c4c4");	//=hGuid:MyFlat.DB.Authorization.Status_NewRegistrationRequired::createValueExpression

		/// <summary>
		/// Результат по умолчанию (заведомо не принят).
		/// </summary>
		/// <value>результат по умолчанию</value>
		public static HSPResult_2<Authorization_Item, AccountInfo_Item> InvalidResult => new();

		/// <summary>
		/// Выполнение ХП авторизации.
		/// </summary>
		/// <param name="accountCode">код лицевого счёта</param>
		/// <param name="accessCode">код доступа</param>
		/// <returns>(задача получения результата)</returns>
		public static async Task<HSPResult_2<Authorization_Item, AccountInfo_Item>> EXEC_A(long accountCode, string accessCode)
		{
			// Runs the procedure in its own HSP scope. On success the first result set holds the
			// account's authorization row and the second its properties; otherwise the result
			// fails with the procedure's status and message (and no lists).
			return await HDbAccessPerformer.Do_A(Name, async () =>
			{
				var (resultParameters, command) = HSP.PrepareCommand(
					new SqlParameter("@AccountCode", System.Data.SqlDbType.BigInt) { Value = accountCode },
					new SqlParameter("@AccessCode", System.Data.SqlDbType.NVarChar, DBConstants.AccessCodeMaxLength) { Value = accessCode });
				System.Collections.Generic.List<Authorization_Item> list_1;
				System.Collections.Generic.List<AccountInfo_Item> list_2 = null;
				using (command)
				using (SqlDataReader reader = await command.ExecuteReaderAsync().ConfigureAwait(false))
				{
					list_1 = await HSP.RSetToListOrNull_A<Authorization_Item>(reader).ConfigureAwait(false);
					if (await reader.NextResultAsync().ConfigureAwait(false))
						list_2 = await HSP.RSetToListOrNull_A<AccountInfo_Item>(reader).ConfigureAwait(false);
				}
				// The output parameters (status, message, return value) are set once the reader
				// has closed.
				return new HSPResult_2<Authorization_Item, AccountInfo_Item>(resultParameters, list_1, list_2);
			}).ConfigureAwait(false);
		}
	}

	/// <summary>
	/// Результирующая запись (авторизация).
	/// </summary>
	public class Authorization_Item : ResultSetItemBase
	{
		/// <summary>
		/// Идентификатор лицевого счёта.
		/// </summary>
#pragma warning disable 649  //ибо не присваивается кодом
		public Guid AccountId;
		/// <summary>
		/// Код лицевого счёта.
		/// </summary>
		public long AccountCode;
		/// <summary>
		/// Дата регистрации.
		/// </summary>
		public DateTime RegistrationDate;

		/// <summary>
		/// Создание полной копии.
		/// </summary>
		public Authorization_Item Authorization_Duplicate() { return this.MemberwiseClone() as Authorization_Item; }

		/// <summary>
		/// Создание пустой записи.
		/// </summary>
		public Authorization_Item() { }
	}

	/// <summary>
	/// Информация о пользователе.
	/// </summary>
	public class AccountInfo_Item : ResultSetItemBase
	{
		/// <summary>
		/// Инициалы.
		/// </summary>
		public string Initials;
		/// <summary>
		/// Адрес.
		/// </summary>
		public string Address;
		/// <summary>
		/// Лиц (жильцов).
		/// </summary>
		public int PersonCount;
		/// <summary>
		/// Общая площадь помещения.
		/// </summary>
		public decimal TotalSquare;
		/// <summary>
		/// Жилая площадь помещения.
		/// </summary>
		public decimal LivingSquare;
		/// <summary>
		/// Наименование района.
		/// </summary>
		public string DistrictName;
		/// <summary>
		/// Наименование организации технического участка.
		/// </summary>
		public string TechsubdivOrgName;

		/// <summary>
		/// Создание полной копии.
		/// </summary>
		public AccountInfo_Item AccountInfo_Duplicate() { return this.MemberwiseClone() as AccountInfo_Item; }

		/// <summary>
		/// Создание пустой записи.
		/// </summary>
		public AccountInfo_Item() { }
	}
}
