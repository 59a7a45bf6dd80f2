using System;
using System.IO;
using LorvoZo;
using MeasurementControl;
using Xunit;

public class AppConfigurationTests
{
  static string WriteConfig( string xml )
  {
    string path = Path.Combine( Path.GetTempPath(), "MeasurementControl." + Guid.NewGuid().ToString( "N" ) + ".xml" );
    File.WriteAllText( path, xml );
    return path;
  }

  // The start page's job: the configuration shipped beside the program (read when no file is
  // named on the command line) gives the connection that App.Initialize hands to the connector.
  [Fact]
  public void ShippedConfigurationGivesTheConnection()
  {
    var configuration = new AppConfiguration();
    configuration.Load( "MeasurementControl.xml" );

    Assert.Equal( "localhost", configuration.ServerName );
    Assert.Equal( "test", configuration.DatabaseName );
    Assert.True( configuration.SystemAuthentication );
    Assert.False( configuration.AlwaysShowDialog );
  }

  // Absent flags read as false; only "true" turns one on.
  [Theory]
  [InlineData( "", false, false )]
  [InlineData( " SystemAuthentication=\"false\" AlwaysShowDialog=\"true\"", false, true )]
  public void FlagsAreReadFromConnection( string flags, bool systemAuthentication, bool alwaysShowDialog )
  {
    string path = WriteConfig( "<MeasurementControl xmlns=\"urn:MeasurementControl\"><Connection ServerName=\"srv\" DatabaseName=\"db\"" + flags + "/></MeasurementControl>" );

    var configuration = new AppConfiguration();
    configuration.Load( path );

    Assert.Equal( "srv", configuration.ServerName );
    Assert.Equal( "db", configuration.DatabaseName );
    Assert.Equal( systemAuthentication, configuration.SystemAuthentication );
    Assert.Equal( alwaysShowDialog, configuration.AlwaysShowDialog );
  }

  // Files the schema refuses fail with the file named: no server, a flag other than true/false,
  // a root outside the schema's namespace.
  [Theory]
  [InlineData( "<MeasurementControl xmlns=\"urn:MeasurementControl\"><Connection DatabaseName=\"db\"/></MeasurementControl>" )]
  [InlineData( "<MeasurementControl xmlns=\"urn:MeasurementControl\"><Connection ServerName=\"srv\" DatabaseName=\"db\" SystemAuthentication=\"1\"/></MeasurementControl>" )]
  [InlineData( "<MeasurementControl><Connection ServerName=\"srv\" DatabaseName=\"db\"/></MeasurementControl>" )]
  public void InvalidConfigurationIsRefused( string xml )
  {
    string path = WriteConfig( xml );

    var error = Assert.Throws<XHOperationFailedException>( () => new AppConfiguration().Load( path ) );
    Assert.Contains( Path.GetFullPath( path ), error.Message );
  }

  [Fact]
  public void MissingConfigurationFileIsReportedAsSuch()
  {
    Assert.Throws<FileNotFoundException>( () => new AppConfiguration().Load( "no-such-configuration.xml" ) );
  }
}

public class MeasurementInputTests
{
  // The monitoring feed: a device line gives one value per channel; a trailing '!' flags the
  // channel and keeps its value.
  [Fact]
  public void DeviceLineGivesValuesAndFlags()
  {
    var input = new MeasurementInput();
    input.Reset();
    input.RawInput = " 13.8 50.7  108.4! -3.1";
    input.Parse();

    Assert.False( input.HasError );
    Assert.Equal( new[] { 13.8, 50.7, 108.4, -3.1 }, input.Values );
    Assert.Equal( new[] { false, false, true, false }, input.ErrorFlags );
    Assert.True( input.HasErrorFlags );
    Assert.Equal( "108.4", input.StringValues[2] );
  }

  // The copy kept for the page carries the parsed fields as the reading does.
  [Fact]
  public void DuplicateKeepsStringValues()
  {
    var input = new MeasurementInput();
    input.Reset();
    input.RawInput = "13.8 50.7!";
    input.Parse();

    Assert.Equal( new[] { "13.8", "50.7" }, input.Duplicate().StringValues );
  }

  // A field that is no number (or a bare flag) makes the whole line an error.
  [Theory]
  [InlineData( "12.5 x 3" )]
  [InlineData( "12.5 ! 3" )]
  public void UnparsableLineIsAnError( string line )
  {
    var input = new MeasurementInput();
    input.Reset();
    input.RawInput = line;
    input.Parse();

    Assert.True( input.HasError );
    Assert.False( input.HasValues );
  }
}
