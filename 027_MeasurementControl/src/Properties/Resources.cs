using System.IO;
using System.Reflection;

namespace MeasurementControl.Properties
{
  /// <summary>
  /// Resources of the program, embedded in its assembly.
  /// </summary>
  internal static class Resources
  {
    /// <summary>
    /// The schema that the XML configuration (AppConfiguration) is validated against
    /// (MeasurementControl.xsd beside this file).
    /// </summary>
    internal static string MeasurementControl_XSD
    {
      get { return ReadText( "MeasurementControl.xsd" ); }
    }

    private static string ReadText( string name )
    {
      using( Stream stream = typeof(Resources).Assembly.GetManifestResourceStream( name ) )
      {
        if( stream == null ) throw new FileNotFoundException( string.Format( "Resource \"{0}\" is not found.", name ) );
        using( StreamReader reader = new StreamReader( stream ) )
          return reader.ReadToEnd();
      }
    }
  }
}
