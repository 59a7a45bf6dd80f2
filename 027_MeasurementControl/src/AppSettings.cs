/*
 * Keeps two user-scoped boolean settings on a base class that reads and writes each value through
 * GetValue and SetValue, passing the accessor method that is running. The static Default instance
 * is built with useDefaultValues set to true. IsDefault compares the current object against
 * Default through Equals. Duplicate gives a memberwise copy, so settings can be compared before
 * and after an edit.
 */
using System.Configuration;

using LorvoZo;

namespace MeasurementControl
{
  /// <summary>Application user settings.</summary>
  public class AppSettings: XHApplicationSettingsBase
  {
    #region Default

    /// <summary>This new class instance contains default settings (only).</summary>
    public static readonly AppSettings Default = new AppSettings(true);
    /// <summary>New object with child settings for default settings (only).</summary>
    public AppSettings()
      : this(false)
    { }
    /// <summary>Constructor a'la <see cref="System.Configuration.ApplicationSettingsBase"/>.</summary>
    public AppSettings(bool useDefaultValues)
    { Constructor(useDefaultValues); }

    #endregion
    /// <summary>For settings compare purposes.</summary>
    public AppSettings Duplicate()
    { return (AppSettings)MemberwiseClone(); }
    #region Settings
    [UserScopedSetting]
    public bool StartMaximized
    {
      get { return GetValue<bool>(System.Reflection.MethodBase.GetCurrentMethod()); }
      set { SetValue(System.Reflection.MethodBase.GetCurrentMethod(), value); }
    }
    [UserScopedSetting]
    [DefaultSettingValue("true")]
    public bool UseBeeperAccompaniment
    {
      get { return GetValue<bool>(System.Reflection.MethodBase.GetCurrentMethod()); }
      set { SetValue(System.Reflection.MethodBase.GetCurrentMethod(), value); }
    }
    #endregion
    public bool   IsDefault
    { get { return Equals(Default); } }
    #region Comparisons
    /// <summary>
    /// Equality covers only the two setting values, so a new setting must be added here and to
    /// ProbeValues as well.
    /// </summary>
    public override bool Equals(object obj)
    {
      if (ReferenceEquals(this, obj)) return true;
      AppSettings settings=obj as AppSettings;
      return settings!=null
        && settings.StartMaximized==StartMaximized && settings.UseBeeperAccompaniment==UseBeeperAccompaniment;
    }
    public override int GetHashCode()
    {
      return base.GetHashCode();
    }
    #endregion
    protected override System.Type ActualType { get { return typeof(AppSettings); } }
    /// <summary>
    /// Reads each setting once through its getter, in declaration order.
    /// </summary>
    protected override  void       ProbeValues()
    {
      ProbeValue(StartMaximized);
      ProbeValue(UseBeeperAccompaniment);
    }
  }
}
