using System.Configuration;

namespace MeasurementControl.Properties
{
  /// <summary>
  /// Application settings of the program: the connection string that the parameterless
  /// MeasurementControlDataContext constructor uses (App.config may override it).
  /// </summary>
  internal sealed class Settings : ApplicationSettingsBase
  {
    private static readonly Settings _Default_ = (Settings)Synchronized( new Settings() );

    public static Settings Default { get { return _Default_; } }

    [ApplicationScopedSetting]
    [SpecialSetting( SpecialSetting.ConnectionString )]
    [DefaultSettingValue( "Data Source=localhost;Initial Catalog=test;Integrated Security=True" )]
    public string testConnectionString
    {
      get { return (string)this["testConnectionString"]; }
    }
  }
}
