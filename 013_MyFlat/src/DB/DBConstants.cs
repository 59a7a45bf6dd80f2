using System;

namespace MyFlat.DB {
	/// <summary>
	/// Field limits that SQL parameters and input checks must match. MaxAccountCode (9999999999) is
	/// the largest value with AccountCodeDigits (10) digits. UnitsStrMaxLength is UnitsPrecision +
	/// 2, so 19 + 2 = 21 characters; SquareStrMaxLength_2 is 17 + 2 = 19.
	/// </summary>
	public static class DBConstants {
		/// <summary>
		/// Нормативная длина поля ShortName для NVARCHAR.
		/// </summary>
		public const int ShortNameCapacity = 50;
		/// <summary>
		/// Нормативная длина поля TinyName для NVARCHAR.
		/// </summary>
		public const int TinyNameCapacity = 15;
		/// <summary>
		/// Значимых разрядов для Units в целочисленной части (объём в Str - это UnitsPrecision + 1).
		/// </summary>
		public const int UnitsPrecision = 19;
		/// <summary>
		/// Значимых разрядов для Units в дробной части (объём в Str - это UnitsScale + 1).
		/// </summary>
		public const int UnitsScale = 4;

		/// <summary>
		/// Значимых разрядов для площадной величины.
		/// </summary>
		public const int SquarePrecision_2 = 17;
		/// <summary>
		/// Максимальная длина строки (в символах) для количественной величины.
		/// </summary>
		public const int UnitsStrMaxLength = UnitsPrecision + 2;
		/// <summary>
		/// Максималная длина строки (в символах) для площадной величины.
		/// </summary>
		public const int SquareStrMaxLength_2 = SquarePrecision_2 + 2;

		/// <summary>
		/// Длина кода лицевого счёта.
		/// </summary>
		public const int AccountCodeDigits = 10;
		/// <summary>
		/// Максимальное значение кода лицевого счёта.
		/// </summary>
		public const long MaxAccountCode = 9999999999;

		/// <summary>
		/// Максимальная длина кода доступа.
		/// </summary>
		public const int AccessCodeMaxLength = 15;
	} //c: DBConstants

	/// <summary>
	/// Общие коды статусов хранимых процедур.
	/// </summary>
	internal static class SPCommonStatuses {
		/// <summary>
		/// Код статуса - не найдено.
		/// </summary>
		public static readonly Guid NotFound;
	} //c: SPCommonStatuses
}
