/*
 * Holds a fixed table of measurement parameters. AllParameters is a list copy of that table made
 * once in the static constructor. Parameters is a cached subset of the entries with
 * IsChannelAssigned set, built lazily on first read and rebuilt after InvalidateParameterList.
 * Name lookups search that cached subset.
 */
using System;
using System.Windows.Media;
using LorvoZo;

using System.Collections.Generic;

namespace MeasurementControl {

  class MeasurementSettings {
    /// <summary>
    /// Each entry gives an id, a display name, units, the decimal precision, a color, the
    /// indication range, the critical bounds and a channel number. Any of the last five numbers may
    /// be null.
    /// </summary>
    private static readonly MeasurementParameter [] _InitialSettings_ =
      new MeasurementParameter [] {

        new MeasurementParameter (id: "{CCF8778A-29DF-4418-94D4-72DF2336F0FF}", name: "Давление ТЖ", unitsAbbreviation: "МПа", precision: 2, color: Colors.Lime, indicationMinimum: 5, indicationMaximum: 20, criticalLowerValue: 10, criticalUpperValue: 15, channelNoAssignment: 1),
        new MeasurementParameter (id: "{02C6C2A8-FA68-444D-B41B-EE3D9B4C815F}", name: "Инжектор (спуск)", unitsAbbreviation: "тс", precision: 3, color: Colors.White, indicationMinimum: 0, indicationMaximum: 100, criticalLowerValue: 10, criticalUpperValue: 70, channelNoAssignment: 2),
        new MeasurementParameter (id: "{AE19254B-9702-4504-A32E-89379AC6FA33}", name: "Инжектор_подъём", unitsAbbreviation: "тс", precision: 3, color: Colors.White, indicationMinimum: 80, indicationMaximum: 170, criticalLowerValue: 100, criticalUpperValue: 150, channelNoAssignment: 3),
        new MeasurementParameter (id: "{82A76585-E3C4-40B0-A889-45EDF159A1EC}", name: "Прижим цепи", unitsAbbreviation: "МПа", precision: 2, color: Colors.BlueViolet, indicationMinimum: 50, indicationMaximum: 100, criticalLowerValue: 71, criticalUpperValue: 78, channelNoAssignment: 4),
        new MeasurementParameter (id: "{0A8E50FA-89BD-4427-BD2B-8A866DB79650}", name: "Барабан", unitsAbbreviation: "МПа", precision: 2, color: Colors.Aqua, indicationMinimum: -5, indicationMaximum: 10, criticalLowerValue: -1, criticalUpperValue: 5, channelNoAssignment: 5),
        new MeasurementParameter (id: "{49FC2FCF-F14C-4A70-9826-61CFC22DA1D2}", name: "П В О", unitsAbbreviation: "МПа", precision: 2, color: Colors.OrangeRed, indicationMinimum: 10, indicationMaximum: 25, criticalLowerValue: 15, criticalUpperValue: 23, channelNoAssignment: 6),
        new MeasurementParameter (id: "{ADDC262E-82CF-4735-9EED-5239E92CDAB6}", name: "Герметизатор", unitsAbbreviation: "МПа", precision: 2, color: Colors.RoyalBlue, indicationMinimum: 0, indicationMaximum: 25, criticalLowerValue: 5, criticalUpperValue: 20, channelNoAssignment: 7),
        new MeasurementParameter (id: "{6B42701C-E5D6-4DF1-BD7A-CCBF6CC8F366}", name: "Устье", unitsAbbreviation: "МПа", precision: 2, color: Colors.LightBlue, indicationMinimum: -5, indicationMaximum: 20, criticalLowerValue: 0, criticalUpperValue: 15, channelNoAssignment: 8),
        new MeasurementParameter (id: "{ADB3BE8B-07FF-4A7A-AB6A-BE065E074FAF}", name: "Глубина", unitsAbbreviation: "м", precision: 2, color: Colors.Magenta, indicationMinimum: 0, indicationMaximum: 100, criticalLowerValue: null, criticalUpperValue: null, channelNoAssignment: 9),
        new MeasurementParameter (id: "{8CCBB160-F93B-4976-941F-EA11F4A15ACF}", name: "Параметр-I", unitsAbbreviation: "ед", precision: 2, color: Colors.Gray, indicationMinimum: -10, indicationMaximum: 100, criticalLowerValue: null, criticalUpperValue: null, channelNoAssignment: 10),
        new MeasurementParameter (id: "{CE0EFEAD-4988-468F-BFED-7C4E07C854C6}", name: "Параметр-II", unitsAbbreviation: "ед", precision: 5, color: Colors.Magenta, indicationMinimum: null, indicationMaximum: 100, criticalLowerValue: null, criticalUpperValue: null, channelNoAssignment: 9),
        new MeasurementParameter (id: "{9515F5B0-2374-4729-80E7-8194EE4D313F}", name: "Параметр-III", unitsAbbreviation: "ед", precision: 3, color: Colors.DimGray, indicationMinimum: null, indicationMaximum: null, criticalLowerValue: null, criticalUpperValue: null, channelNoAssignment: null),
        };

    /// <summary>
    /// Returns the cached list; when it has been invalidated, it is rebuilt from AllParameters
    /// first.
    /// </summary>
    public static List<MeasurementParameter> Parameters {get {
      if (_Parameters_ == null) UpdateParameterList ();
      return _Parameters_;
      }}
    private static List<MeasurementParameter> _Parameters_;
    /// <summary>
    /// A list copy of the initial table, so adding or removing entries leaves the array alone while
    /// the parameter objects stay shared. Changes to it show in Parameters only after
    /// InvalidateParameterList.
    /// </summary>
    public static List<MeasurementParameter> AllParameters {get; private set;}

    static MeasurementSettings () {
      AllParameters = new List<MeasurementParameter> (_InitialSettings_);
      }

    /// <summary>
    /// Reading the count can trigger a rebuild of the cached list.
    /// </summary>
    public static int ParameterCount {get {return Parameters.Count; }}

    public static int AllParameterCount {get {return AllParameters.Count; }}

    public static MeasurementParameter GetParameter (string name) {return GetParameter (name, false);}

    /// <summary>
    /// The comparison uses the invariant culture and ignores case; the first match in list order
    /// wins, and null is returned when nothing matches.
    /// </summary>
    public static MeasurementParameter GetParameter (string name, bool allParameters) {
      XHArgChecking.VerifyNotNull (name);
      foreach (MeasurementParameter parameter in Parameters) {
        if ((allParameters || parameter.IsChannelAssigned) &&
            parameter.Name.Equals (name, StringComparison.InvariantCultureIgnoreCase)) return parameter;
        }
      return null;
      }

    /// <summary>
    /// Only clears the cache; the next read of Parameters rebuilds it.
    /// </summary>
    public static void InvalidateParameterList () {
      _Parameters_ = null;
      }

    /// <summary>
    /// Builds a new list instead of changing the old one, so a list obtained earlier from
    /// Parameters keeps its previous contents.
    /// </summary>
    public static void UpdateParameterList () {
      List<MeasurementParameter> parameters = new List<MeasurementParameter>();
      XHCollection.Process(AllParameters, delegate (MeasurementParameter param) { if (param.IsChannelAssigned) parameters.Add(param); });
      _Parameters_ = parameters;
      }

    }
  }
