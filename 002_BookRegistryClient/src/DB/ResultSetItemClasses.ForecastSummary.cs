/*
 * Defines a forecast row whose date, summary and Celsius temperature sit in nullable backing
 * fields, with Fahrenheit derived on each read.
 */
using System;
using Newtonsoft.Json;

namespace BookRegistry.Client.DB {
	using CommonHelpers.WASM;

	public class ForecastSummary_Item: ResultSetItemBase {
		internal DateTime? NDate = _DT();
		public DateTime Date { get => Value<DateTime>(NDate); set => NDate = value; }
		internal string NSummary = _NS();
		public string Summary { get => Get<string>(NSummary); set => NSummary = value; }
		internal int? NTemperatureC = _INT_("Temperature");
		public int TemperatureC { get => Value<int>(NTemperatureC); set => NTemperatureC = value; }
		/// <summary>
		/// The cast truncates toward zero: 20 C gives 20/0.5556 = 35.997, cast to 35, so 67 F.
		/// checked throws OverflowException if the result leaves int range.
		/// </summary>
		public int TemperatureF => checked(32 + (int)(TemperatureC / 0.5556));

		public ForecastSummary_Item ForecastSummary_DuplicateItem() => (ForecastSummary_Item) MemberwiseClone();
	}
}
