using System;
using System.Windows.Media;
using LorvoZo;

using System.Collections.Generic;

namespace MeasurementControl {

  /// <summary>
  /// Defaults for every known parameter; only those with an assigned channel are used through
  /// Parameters.
  /// </summary>
  class MeasurementSettings {
    private static readonly MeasurementParameter [] _InitialSettings_ =
      new MeasurementParameter [] {

        new MeasurementParameter (id: "{CCF8778A-29DF-4418-94D4-72DF2336F0FF}", name: "Давление ТЖ", unitName: "МПа", digitCount: 2, color: Colors.Lime, minValue: 5, maxValue: 20, minNominalValue: 10, maxNominalValue: 15, bootOrder: 1),
        new MeasurementParameter (id: "{02C6C2A8-FA68-444D-B41B-EE3D9B4C815F}", name: "Инжектор (спуск)", unitName: "тс", digitCount: 3, color: Colors.White, minValue: 0, maxValue: 100, minNominalValue: 10, maxNominalValue: 70, bootOrder: 2),
        new MeasurementParameter (id: "{AE19254B-9702-4504-A32E-89379AC6FA33}", name: "Инжектор_подъём", unitName: "тс", digitCount: 3, color: Colors.White, minValue: 80, maxValue: 170, minNominalValue: 100, maxNominalValue: 150, bootOrder: 3),
        new MeasurementParameter (id: "{82A76585-E3C4-40B0-A889-45EDF159A1EC}", name: "Прижим цепи", unitName: "МПа", digitCount: 2, color: Colors.BlueViolet, minValue: 50, maxValue: 100, minNominalValue: 71, maxNominalValue: 78, bootOrder: 4),
        new MeasurementParameter (id: "{0A8E50FA-89BD-4427-BD2B-8A866DB79650}", name: "Барабан", unitName: "МПа", digitCount: 2, color: Colors.Aqua, minValue: -5, maxValue: 10, minNominalValue: -1, maxNominalValue: 5, bootOrder: 5),
        new MeasurementParameter (id: "{49FC2FCF-F14C-4A70-9826-61CFC22DA1D2}", name: "П В О", unitName: "МПа", digitCount: 2, color: Colors.OrangeRed, minValue: 10, maxValue: 25, minNominalValue: 15, maxNominalValue: 23, bootOrder: 6),
        new MeasurementParameter (id: "{ADDC262E-82CF-4735-9EED-5239E92CDAB6}", name: "Герметизатор", unitName: "МПа", digitCount: 2, color: Colors.RoyalBlue, minValue: 0, maxValue: 25, minNominalValue: 5, maxNominalValue: 20, bootOrder: 7),
        new MeasurementParameter (id: "{6B42701C-E5D6-4DF1-BD7A-CCBF6CC8F366}", name: "Устье", unitName: "МПа", digitCount: 2, color: Colors.LightBlue, minValue: -5, maxValue: 20, minNominalValue: 0, maxNominalValue: 15, bootOrder: 8),
        new MeasurementParameter (id: "{ADB3BE8B-07FF-4A7A-AB6A-BE065E074FAF}", name: "Глубина", unitName: "м", digitCount: 2, color: Colors.Magenta, minValue: 0, maxValue: 100, bootOrder: 9),
        new MeasurementParameter (id: "{8CCBB160-F93B-4976-941F-EA11F4A15ACF}", name: "Параметр-I", unitName: "ед", digitCount: 2, color: Colors.Gray, minValue: -10, maxValue: 100, bootOrder: 10),
        new MeasurementParameter (id: "{CE0EFEAD-4988-468F-BFED-7C4E07C854C6}", name: "Параметр-II", unitName: "ед", digitCount: 5, color: Colors.Magenta, maxValue: 100, bootOrder: 9),
        new MeasurementParameter (id: "{9515F5B0-2374-4729-80E7-8194EE4D313F}", name: "Параметр-III", unitName: "ед", digitCount: 3, color: Colors.DimGray),
        };

    /// <summary>
    /// The filtered list is built lazily and cached until InvalidateParameterList is called.
    /// </summary>
    public static List<MeasurementParameter> Parameters {get {
      if (_Parameters_ == null) UpdateParameterList ();
      return _Parameters_;
      }}
    private static List<MeasurementParameter> _Parameters_;
    public static List<MeasurementParameter> AllParameters {get; private set;}

    static MeasurementSettings () {
      AllParameters = new List<MeasurementParameter> (_InitialSettings_);
      }

    public static int ParameterCount {get {return Parameters.Count; }}

    public static int AllParameterCount {get {return AllParameters.Count; }}

    public static MeasurementParameter GetParameter (string name) {return GetParameter (name, false);}

    public static MeasurementParameter GetParameter (string name, bool allParameters) {
      XHArgChecking.VerifyNotNull (name);
      // Searches only the cached channel-assigned list, so allParameters = true still cannot find
      // a parameter without a channel.
      foreach (MeasurementParameter parameter in Parameters) {
        if ((allParameters || parameter.IsChannelAssigned) &&
            parameter.Name.Equals (name, StringComparison.InvariantCultureIgnoreCase)) return parameter;
        }
      return null;
      }

    public static void InvalidateParameterList () {
      _Parameters_ = null;
      }

    public static void UpdateParameterList () {
      List<MeasurementParameter> parameters = new List<MeasurementParameter>();
      // Keeps the order of AllParameters, not bootOrder.
      XHCollection.Process(AllParameters, delegate (MeasurementParameter param) { if (param.IsChannelAssigned) parameters.Add(param); });
      _Parameters_ = parameters;
      }

    }
  }
