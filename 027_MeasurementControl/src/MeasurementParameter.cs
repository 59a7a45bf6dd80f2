/*
 * Describes one measured quantity: a Guid id, display name and units, a decimal precision for
 * formatting, a colour, optional indication and critical limits, and an optional 1-based device
 * channel number that MeasurementRecord uses to pick this quantity's value from a parsed input.
 */
using System;
using System.Globalization;
using System.Windows.Media;

namespace MeasurementControl
{
 #region Measurement Parameter

 internal class MeasurementParameter
 {
  #region Construction

  public MeasurementParameter(
   string id,
   string name,
   string unitsAbbreviation,
   int precision,
   Color color,
   double? indicationMinimum,
   double? indicationMaximum,
   double? criticalLowerValue,
   double? criticalUpperValue,
   int? channelNoAssignment)
  {
   // The Guid constructor throws if id is null or not a valid Guid string.
   Id = new Guid(id);
   Name = name;
   UnitsAbbreviation = unitsAbbreviation;
   Precision = precision;
   Color = color;
   IndicationMinimum = indicationMinimum;
   IndicationMaximum = indicationMaximum;
   CriticalLowerValue = criticalLowerValue;
   CriticalUpperValue = criticalUpperValue;
   ChannelNoAssignment = channelNoAssignment;
  }

  #endregion

  #region Interface

  public Guid Id { get; private set; }

  public string Name { get; private set; }

  /// <summary>
  /// Joins name and units with a comma, e.g. "Pressure" and "kPa" give "Pressure, kPa".
  /// </summary>
  public string DisplayName { get { return string.Format("{0}, {1}", Name, UnitsAbbreviation); } }

  public string UnitsAbbreviation { get; private set; }

  public int Precision { get; private set; }

  public Color Color { get; private set; }

  public double? IndicationMinimum { get; private set; }

  public double? IndicationMaximum { get; private set; }

  public double? CriticalLowerValue { get; private set; }

  public double? CriticalUpperValue { get; private set; }

  public bool IsChannelAssigned { get { return ChannelNoAssignment.HasValue; } }

  public int? ChannelNoAssignment { get; private set; }

  /// <summary>
  /// Throws when no channel is assigned, so check IsChannelAssigned first.
  /// </summary>
  public int ChannelNo { get {if(!ChannelNoAssignment.HasValue) throw new InvalidOperationException("Попытка обращению к каналу с неприсвоенным номером."); return ChannelNoAssignment.Value; } }

  /// <summary>
  /// Fixed-point with Precision decimals and a culture-invariant dot: Precision 2 turns 3.14159
  /// into "3.14".
  /// </summary>
  public string FormatValue(double value) { return value.ToString("F" + Precision, CultureInfo.InvariantCulture); }
  #endregion
 }

 #endregion
}
