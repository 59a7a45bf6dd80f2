using System;
using System.ComponentModel;
using CommonHelpers;

namespace BookRegistry.Server.DB
{
    /// <summary>
    /// Forecast item representation.
    /// </summary>
    public class ForecastSummary_Item : ResultSetItemBase
    {
        /// <summary>
        /// Forecast target date.
        /// </summary>
        public DateTime Date { get; set; }

        /// <summary>
        /// Short description of expected weather conditions.
        /// </summary>
        public string Summary { get; set; }

        /// <summary>
        /// Air temperature forecast in degrees Celsius.
        /// </summary>
        public int TemperatureC { get; set; }

        /// <summary>
        /// Air temperature respective to <see cref="TemperatureC"/>, converted to degrees Fahrenheit.
        /// </summary>
        public int TemperatureF
        {
            // The value is computed on every read and is never stored, so it always follows
            // TemperatureC.
            get
            {
                // 1 / 0.5556 is about 1.8, the Celsius-to-Fahrenheit factor. The literals are
                // floats, so the result has float precision.
                const double FahrenheitPerCelsius = 1f / 0.5556f;
                const int FahrenheitOffset = 32;

                // The cast truncates toward zero. For example, 20 °C gives about 67.99, which
                // becomes 67, not 68; and -10 °C gives about 14.0 after the offset.
                return (int)(FahrenheitPerCelsius * TemperatureC + FahrenheitOffset);
            }
        }

        /// <summary>
        /// Inheritance test method.
        /// </summary>
        /// <remarks>AVOID THIS, IMPLEMENT YOUR USING FurtherDataConsumptionBase INHERITANCE!!!</remarks>
        public ForecastSummary_Item ForecastSummary_DuplicateItem()
        {
            // This is a field-by-field copy that includes the base ValueNumber, so any new
            // property must be added here too.
            return new ForecastSummary_Item()
            {
                ValueNumber = this.ValueNumber,
                Date = this.Date,
                Summary = this.Summary,
                TemperatureC = this.TemperatureC
            };
        }
    }
}
