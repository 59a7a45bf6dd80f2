/*
 * Entry point of the WPF application, plus a LINQ to SQL data context mapped to two stored
 * procedures. Main builds the App inside a try and shows any startup failure in a message box with
 * exit code 1 before the message loop starts.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Threading;
using LorvoZo;

namespace MeasurementControl
{
 internal static class Startup
 {
  #region Implementation

  /// <summary>
  /// WPF requires the UI thread to be single-threaded apartment.
  /// </summary>
  [STAThread]
  static void Main()
  {
   App app;
   try
   {
    app=PrepareToStart();
   }
   catch(Exception error)
   {
    // A failing static constructor arrives wrapped in TypeInitializationException, so the inner
    // exception's message is shown.
    if(error is TypeInitializationException && error.InnerException!=null) error=error.InnerException;
    MessageBox.Show(error.Message,string.Format("{0} — Ошибка на старте","Управление измерениями"),MessageBoxButton.OK,MessageBoxImage.Hand);
    Environment.ExitCode=1;
    return;
   }

   app.Run();
  }

  /// <summary>
  /// Kept out of line so that failures loading or initializing App occur inside this call, within
  /// Main's try, and not while Main itself is being compiled.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  static App PrepareToStart()
  {
   App app=new App();
   app.InitializeComponent();
   return app;
  }

  #endregion
 }

 #region App Data Context

 [global::System.Data.Linq.Mapping.DatabaseAttribute(Name="test")]
 public class MeasurementControlDataContext : global::System.Data.Linq.DataContext
 {
   /// <summary>
   /// A single attribute-based mapping source is shared by every context instance that does not
   /// pass its own.
   /// </summary>
   private static global::System.Data.Linq.Mapping.MappingSource mappingSource = new global::System.Data.Linq.Mapping.AttributeMappingSource();

   /// <summary>
   /// Uses the testConnectionString application setting.
   /// </summary>
   public MeasurementControlDataContext() : 
     base(global::MeasurementControl.Properties.Settings.Default.testConnectionString, mappingSource)
   {
   }

   public MeasurementControlDataContext(string connection) : 
     base(connection, mappingSource)
   {
   }

   public MeasurementControlDataContext(System.Data.IDbConnection connection) : 
     base(connection, mappingSource)
   {
   }
   
   public MeasurementControlDataContext(string connection, global::System.Data.Linq.Mapping.MappingSource mappingSource) : 
     base(connection, mappingSource)
   {
   }
   
   public MeasurementControlDataContext(System.Data.IDbConnection connection, global::System.Data.Linq.Mapping.MappingSource mappingSource) : 
     base(connection, mappingSource)
   {
   }

   [global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.MeasurementControl_VerifyAppVersion")]
   public int MeasurementControl_VerifyAppVersion([global::System.Data.Linq.Mapping.ParameterAttribute(Name="Major", DbType="Int")] System.Nullable<int> major, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="Minor", DbType="Int")] System.Nullable<int> minor, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="BuildNumber", DbType="Int")] System.Nullable<int> buildNumber, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="Revision", DbType="Int")] System.Nullable<int> revision)
   {
     // Runs the stored procedure with this method's parameters and returns its integer return
     // value.
     global::System.Data.Linq.IExecuteResult result = this.ExecuteMethodCall(this, ((global::System.Reflection.MethodInfo)(global::System.Reflection.MethodInfo.GetCurrentMethod())), major, minor, buildNumber, revision);
     return ((int)(result.ReturnValue));
   }

   [global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.MeasurementControl_AcceptConnection")]
   public int MeasurementControl_AcceptConnection([global::System.Data.Linq.Mapping.ParameterAttribute(Name="UserName", DbType="NVarChar(100)")] ref string userName, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="IsUserInSysadminRole", DbType="Bit")] ref System.Nullable<bool> isUserInSysadminRole)
   {
     global::System.Data.Linq.IExecuteResult result = this.ExecuteMethodCall(this, ((global::System.Reflection.MethodInfo)(global::System.Reflection.MethodInfo.GetCurrentMethod())), userName, isUserInSysadminRole);
     // Both ref arguments are overwritten with the procedure's output parameter values, in
     // declaration order 0 and 1.
     userName = ((string)(result.GetParameterValue(0)));
     isUserInSysadminRole = ((System.Nullable<bool>)(result.GetParameterValue(1)));
     return ((int)(result.ReturnValue));
   }
 }

 #endregion
}
