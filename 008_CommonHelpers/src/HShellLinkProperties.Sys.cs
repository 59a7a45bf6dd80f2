/*
 * Wraps shell-shortcut properties in a disposable object that forwards every property and method
 * to an implementation created by reflection in the constructor. It adds an optional environment
 * masking mode. Between BeginEnvironmentObstruction and EndEnvironmentObstruction, each value
 * given to Path, WorkingDirectory or SetIconLocation is scanned for %NAME% references. Each
 * referenced process variable is saved once into a rollback dictionary and then set to its own
 * name in single quotes. EndEnvironmentObstruction writes the saved values back and clears the
 * session state, and a synchronous dispose also calls it. Verbose supplies message formats, trying
 * resources first and then built-in text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Reflection;
using static System.Environment;


namespace CommonHelpers
{
  //===========================================================================
  // [ShellLinkProperties @ NoPCL(+); DCore/CommonHelpers.Sys(+); DCore/CommonHelpers(+)]
  public partial class HShellLinkProperties : 
    HDisposable,
    ISysHelpers_ShellLinkProperties
  {
    // ************************** External Access ****************************
    //<HShellLinkProperties.Properties>
    public String Arguments                               // [Args]
    {
      get { return Impl.Arguments; }
      set { Impl.Arguments = value; }
    }
    
    public String Description                             // [Comment; Description]
    { 
      get { return Impl.Description; }
      set { Impl.Description = value; }
    }
    
    public UInt16 Hotkey                                  // [HotKey]
    {
      get { return Impl.Hotkey; }
      set { Impl.Hotkey = value; }
    }
    /// <summary>
    /// Reads the same 16 bits as a signed value: outside a checked context, 65535 reads as -1 and
    /// setting -1 stores 65535.
    /// </summary>
    public Int16 Hotkey_AsInt16
    {
      get { return (Int16)Hotkey; }
      set { Hotkey = (UInt16)value; }
    }

    public String Path                                    // [File; Executable]
    {
      get { return Impl.Path; }
      set 
      { 
        // The true flag limits masking of a Path value to text that IsProbablyExecutablePath
        // accepts; masking happens before the value is handed to the implementation.
        ObstructEnvironment(value, true);
        Impl.Path = value; 
      }
    }
    
    public String DisplayName                             // [Name; Label]
    { 
      get { return Impl.DisplayName; }
      set { Impl.DisplayName = value; }
    }
    
    public Int32 ShowCmd                                  // [Window state]
    {
      get { return Impl.ShowCmd; }
      set { Impl.ShowCmd = value; }
    }

    public String WorkingDirectory                        // [WorkDir]
    {
      get { return Impl.WorkingDirectory; }
      set 
      { 
        // Working directories are masked whatever their extension, with no executable test.
        ObstructEnvironment(value);
        Impl.WorkingDirectory = value; 
      }
    }
    //</HShellLinkProperties.Properties>

    //<HShellLinkProperties.Methods>
    public String GetIconLocation(out Int32 index)
    {
      return Impl.GetIconLocation(out index);
    }

    public void SetIconLocation(String path, Int32 index)
    {
      // Only the icon path is scanned for references; the index passes through unchanged.
      ObstructEnvironment(path);
      Impl.SetIconLocation(path, index);
    }
    //</HShellLinkProperties.Methods>

    // ************************* Interior Surface ****************************

    public Boolean UseEnvironmentObstruction
    {
      get { return _UseEnvironmentObstruction_; }
    } // End of Property UseEnvironmentObstruction

    public HShellLinkProperties()
    {
      // Forces FFM's static initialization before the implementation is created.
      FFM.Access();
      // The type is found by name in the assembly that GetOrLoadCommonHelpersAssembly_CPP returns.
      // GetType with true throws when the name is absent, and the cast throws if the type does not
      // implement ISysHelpers_ShellLinkProperties.
      _Impl_     = (ISysHelpers_ShellLinkProperties)HType.CreateInstance(CommonHelpersLibrary
                   .GetOrLoadCommonHelpersAssembly_CPP()
                   .GetType("CommonHelpers.SysHelpers_ShellLinkProperties", true));
      ValidateDisposable();
    } // End of HShellLinkProperties.HShellLinkProperties

    public void Load(String filePath)
    {
      HShellLinkSpecialProps extraProps;
      // The special properties read from the file are discarded.
      Load(filePath, out extraProps);
    } // End of HShellLinkProperties.Load (1)

    public void Load(String filePath, out HShellLinkSpecialProps specialProps)
    {
      VerifyValidDisposable();
      Impl.Load(filePath, out specialProps);
    } // End of HShellLinkProperties.Load (2)

    public void Save(String filePath)
    {
      // Passes null for the special properties, which the HOptional marker on the two-argument
      // overload allows.
      Save(filePath, null);
    } // End of HShellLinkProperties.Save (1)

    public void Save(String filePath, [HOptional] HShellLinkSpecialProps specialProps)
    {
      // No explicit disposal check is made here, because the Impl getter performs it before the
      // call is forwarded.
      Impl.Save(filePath, specialProps);
    } // End of HShellLinkProperties.Save (2)
    
    [HReadonlyObject]
    [HOptionalResult]
    public HSimpleDictionary<String, String> GetEnvironmentRollback()
    {
      VerifyValidDisposable();

      // Returns null until the first reference is masked, because PrepareEnvironmentRollback
      // creates the dictionary only then; otherwise it returns the view that
      // GetShallowReadonlyInstance gives.
      return _EnvironmentRollback_ != null ? _EnvironmentRollback_.GetShallowReadonlyInstance() 
                                           : null;
    } // End of  HShellLinkProperties.GetEnvironmentRollback

    public void BeginEnvironmentObstruction()
    {
      BeginEnvironmentObstruction(false);
    } // End of HShellLinkProperties.BeginEnvironmentObstruction (1)

    /// <summary>
    /// Turning obstruction on does not change the environment by itself; variables are saved and
    /// replaced only as values pass through ObstructEnvironment. With processPathProperties true,
    /// the values the implementation already holds are reassigned through the masking setters.
    /// </summary>
    public void BeginEnvironmentObstruction(Boolean processPathProperties)
    {
      VerifyValidDisposable();

      // A rollback exists only while obstruction is on, because PrepareEnvironmentRollback throws
      // when the flag is off and EndEnvironmentObstruction clears both; so a session is already
      // running and there is nothing to start.
      if ( _EnvironmentRollback_ != null )
        return;
      _UseEnvironmentObstruction_ = true;

      if ( processPathProperties )
      {
        // Null values read back from the implementation are written back as empty strings.
        Path             = HString.NullAsEmpty(Path);
        WorkingDirectory = HString.NullAsEmpty(WorkingDirectory);
        Int32 index;
        // The icon index is read and written back as it was, so only the icon path goes through
        // masking.
        SetIconLocation(HString.NullAsEmpty(GetIconLocation(out index)), index);
      } // End if
    } // End of HShellLinkProperties.BeginEnvironmentObstruction (2)

    public void EndEnvironmentObstruction()
    {
      VerifyValidDisposable();
      // The flag is cleared before the restore, so masking ends up off even when restoring fails.
      _UseEnvironmentObstruction_ = false;

      // Without a pending rollback there is nothing to restore, so the call only turns masking off.
      if ( _EnvironmentRollback_ == null )
        return;
      try
      {
        // A saved null means the variable had no value; Environment.SetEnvironmentVariable with a
        // null value deletes the variable.
        foreach ( KeyValuePair<String, String> varNameValue in _EnvironmentRollback_ )
          SetEnvironmentVariable(varNameValue.Key, varNameValue.Value);
      }
      catch ( Exception error )
      {
        throw HOpFailedExceptionCreator.Create(error);
      }
      finally
      {
        // Cleared in finally, so a failed restore is not retried and the next session takes a
        // fresh snapshot.
        _EnvironmentRollback_ = null; 
        _OriginalVarNames_    = null; 
        _PathExt_             = null; }
    } // End of HShellLinkProperties.EndEnvironmentObstruction

    /// <summary>
    /// Returns true when the trimmed, expanded text ends with '%', which is a reference left as
    /// written because ExpandEnvironmentVariables keeps unknown names. It also returns true when
    /// the extension is listed in PATHEXT. Example: with PATHEXT '.COM;.EXE;.BAT', 'app.exe' gives
    /// '.exe', which is found as '.exe;' ignoring case, so the result is true. 'run.bat' matches
    /// through the EndsWith test on the last entry, and 'notes.txt' gives false.
    /// </summary>
    public Boolean IsProbablyExecutablePath([HOptional] String varQueryString)
    {
      if ( varQueryString == null ) 
        return false;
      String path = ExpandEnvironmentVariables(varQueryString.TrimEnd());
      if ( String.IsNullOrWhiteSpace(path) ) 
        return false;
      if ( HString.LastChar(path) == '%' )
        return true;

      String fileExt;
      try
      {
        fileExt = System.IO.Path.GetExtension(path);
      }
      catch ( ArgumentException error )
      {
        throw HOpFailedExceptionCreator.Create(Verbose.CANT_EXTRACT_FILE_EXTENSION_FROM_PATH_0__1__SHORTCUT_PROPERTY_PATH,
                                                       path, error.Message );
      }
      // GetExtension gives an empty string when there is no extension; a bare '.' is rejected too,
      // so only a dot followed by at least one character goes on to the PATHEXT test.
      if ( fileExt.Length <= 1 || fileExt[0] != '.' )
        return false;
      // During a session the PATHEXT value cached before any masking is used, because PATHEXT
      // itself may since have been replaced by its quoted name.
      String pathExt = _EnvironmentRollback_ != null ? _PathExt_ 
                                                     : GetPathExt(); 
      return pathExt != null && ( pathExt.IndexOf(fileExt + ";", 
                                 StringComparison.InvariantCultureIgnoreCase) >= 0 ||
                                  pathExt.EndsWith(fileExt, true, System.Globalization.CultureInfo.InvariantCulture) );
    } // End of HShellLinkProperties.IsProbablyExecutablePath

    protected override void OnDispose(Boolean synchronous)
    {
      try
      {
        // Disposes the implementation first. If that throws, a synchronous dispose still tries to
        // restore the environment through HOps.Try and then rethrows the original exception. A
        // non-synchronous dispose does not restore the environment on either path.
        Dispose(ref _Impl_);
      } 
      catch 
      { 
        if ( synchronous )
          HOps.Try(() => EndEnvironmentObstruction()); 
        throw;
      }
      if ( synchronous )
        EndEnvironmentObstruction();
    } // End of HShellLinkProperties.OnDispose

    private ISysHelpers_ShellLinkProperties Impl
    {
      get
      {
        // Every forwarded member goes through this getter, so any use after disposal fails this
        // check before the implementation is reached.
        VerifyValidDisposable();
        return _Impl_;
      } // End of getter
    } // End of property Impl

    private void PrepareEnvironmentRollback()
    {
      // Runs at the first masked reference of a session and returns early afterwards. It snapshots
      // the names of all variables present before anything is replaced, creates the rollback
      // dictionary that ignores case, and caches PATHEXT.
      VerifyValidDisposable();
      if ( !UseEnvironmentObstruction )
        throw new InvalidOperationException();
      if ( _EnvironmentRollback_ != null )
        return;

      List<String> currentVarNames = new List<String>();
      foreach ( DictionaryEntry varPair in GetEnvironmentVariables() )
        currentVarNames.Add((String)varPair.Key);
      _OriginalVarNames_    = currentVarNames.ToArray();
      _EnvironmentRollback_ = new HSimpleDictionary<String, String>(StringComparer.InvariantCultureIgnoreCase);
      _PathExt_             = GetPathExt();
    } // End of HShellLinkProperties.PrepareEnvironmentRollback

    private Boolean ObstructEnvironment([HOptional] String varQueryString, Boolean isPathPropertyValue = false)
    {
      VerifyValidDisposable();
      // Returns false without touching the environment when obstruction is off, when the value is
      // null, or when a Path value is not judged executable; otherwise it returns true.
      if ( !UseEnvironmentObstruction || varQueryString == null )
        return false;

      try
      {
        if ( isPathPropertyValue && !IsProbablyExecutablePath(varQueryString) )
          return false;
        PrepareEnvironmentRollback();

        // Percent signs pair up from left to right: the first opens, the next closes, and the name
        // between them is processed. Example: 'a%X%b%%c%Y' masks X, skips the empty pair '%%', and
        // ignores Y after the unmatched last '%'.
        var processedSubstrIndex = -1;
        for ( Int32 i = 0; i < varQueryString.Length; ++i )
        {
          if ( varQueryString[i] != '%' )
            continue;
          if ( processedSubstrIndex < 0 )
          {
            processedSubstrIndex = i;
            continue;
          }

          Int32 lenOfSubstr = i - processedSubstrIndex - 1;
          if ( lenOfSubstr > 0 )
          {
            // The raw name is matched by HString.NormilizeCaseByList against the snapshot of
            // original names; a null result leaves the reference untouched.
            String env_var = HString.NormilizeCaseByList(
                                        varQueryString.Substring(processedSubstrIndex + 1, lenOfSubstr), 
                                        _OriginalVarNames_);
            // A variable whose saved entry is already non-null is not saved again, so the rollback
            // keeps the value from before masking.
            if ( env_var != null && _EnvironmentRollback_[env_var] == null )
            {
              _EnvironmentRollback_[env_var] = GetEnvironmentVariable(env_var); 
              // Sets the value to the name in single quotes; for example, TEMP becomes 'TEMP', so
              // any later expansion in this process yields that text instead of the real value.
              SetEnvironmentVariable(env_var, '\'' + env_var + '\'');
            } // End if
          } // End if
          processedSubstrIndex = -1;
        } // End for
      } // End try
      catch ( Exception error )
      {
        // Any failure, including those from the executable test and the environment calls, is
        // rethrown as an operation-failed exception.
        throw HOpFailedExceptionCreator.Create(error);
      } // End catch
      return true;
    } // End of HShellLinkProperties.ObstructEnvironment

    // ============================== FIELDS ==============================
    private ISysHelpers_ShellLinkProperties _Impl_;

    /// <summary>
    /// Holds the names of all variables at snapshot time; referenced names are matched against them
    /// for case.
    /// </summary>
    private String[]     _OriginalVarNames_;
    /// <summary>
    /// Set by BeginEnvironmentObstruction and cleared by EndEnvironmentObstruction;
    /// ObstructEnvironment masks nothing while it is false.
    /// </summary>
    private Boolean      _UseEnvironmentObstruction_;
    /// <summary>
    /// Maps each masked variable name to its original value, ignoring case; it is null outside a
    /// session that has masked something.
    /// </summary>
    private HSimpleDictionary<String, String>
                         _EnvironmentRollback_;
    /// <summary>
    /// Holds PATHEXT as read before masking began, or null when PATHEXT was missing or blank.
    /// </summary>
    private String       _PathExt_;

    // ============================ NESTED TYPES ==========================
    public static class Verbose
    {
      /// <summary>
      /// Each message first tries a resource string keyed by the getter itself through
      /// MethodBase.GetCurrentMethod, then falls back to built-in English or Russian text. Any
      /// other UI language value hits DEAD_BRANCH. The {0} and {1} placeholders are filled by the
      /// caller's String.Format.
      /// </summary>
      public static String CAN_NOT_EXTRACT_PROPERTY_0_INTERFACE_ISHELLLINK__1
      {
        get
        {
          String verbose = HCommonHlpResources.TryGetString(MethodBase.GetCurrentMethod());
          if ( verbose != null )
            return verbose;
          switch ( HInCodeSupportedLanguageSelector.UILanguage )
          {
            case HInCodeSupportedLanguage.English:
              return "Can not extract property \"{0}\" (interface \"IShellLink\").\n{1}";
            case HInCodeSupportedLanguage.Russian:
              return "Не удаётся извлечь свойство \"{0}\" (интерфейс \"IShellLink\").\n{1}";
            default:
              throw HAssertionFailure.DEAD_BRANCH();
          }
        }
      } // End of  "Can not extract property "{0}" (interface "IShellLink").\n{1}"

      public static String CAN_NOT_SET_PROPERTY_0_INTERFACE_ISHELLLINK__1
      {
        get
        {
          String verbose = HCommonHlpResources.TryGetString(MethodBase.GetCurrentMethod());
          if ( verbose != null )
            return verbose;
          switch ( HInCodeSupportedLanguageSelector.UILanguage )
          {
            case HInCodeSupportedLanguage.English:
              return "Can not set property \"{0}\" (interface \"IShellLink\").\n{1}";
            case HInCodeSupportedLanguage.Russian:
              return "Не удаётся установить свойство \"{0}\" (интерфейс \"IShellLink\").\n{1}";
            default:
              throw HAssertionFailure.DEAD_BRANCH();
          }
        }
      } // End of  "Can not set property "{0}" (interface "IShellLink").\n{1}"

      public static String CAN_NOT_OBTAIN_DISPLAYNAME_VALUE__0
      {
        get
        {
          String verbose = HCommonHlpResources.TryGetString(MethodBase.GetCurrentMethod());
          if ( verbose != null )
            return verbose;
          switch ( HInCodeSupportedLanguageSelector.UILanguage )
          {
            case HInCodeSupportedLanguage.English:
              return "Can not obtain \"DisplayName\" value.\n{0}";
            case HInCodeSupportedLanguage.Russian:
              return "Не удаётся получить значение \"DisplayName\".\n{0}";
            default:
              throw HAssertionFailure.DEAD_BRANCH();
          }
        }
      } // End of  "Can not obtain "DisplayName" value.\n{0}"
      
      public static String VERIFICATIONAL_EXTRACTION_OF_SETTED_PATH_HAS_FAILED
      {
        get
        {
          String verbose = HCommonHlpResources.TryGetString(MethodBase.GetCurrentMethod());
          if ( verbose != null )
            return verbose;
          switch ( HInCodeSupportedLanguageSelector.UILanguage )
          {
            case HInCodeSupportedLanguage.English:
              return "Verificational extraction of setted path has failed.\n{0}";
            case HInCodeSupportedLanguage.Russian:
              return "Проверочное извлечение значения установленного маршрута не прошло.\n{0}";
            default:
              throw HAssertionFailure.DEAD_BRANCH();
          }
        }
      } // End of  "Verificational extraction of setted path has failed.\n{0}"
      
      public static String VERIFICATIONALLY_EXTRACTED_VALUE_OF_SETTED_PATH_VARIES_FROM_THE_SETTED_VALUE
      {
        get
        {
          String verbose = HCommonHlpResources.TryGetString(MethodBase.GetCurrentMethod());
          if ( verbose != null )
            return verbose;
          switch ( HInCodeSupportedLanguageSelector.UILanguage )
          {
            case HInCodeSupportedLanguage.English:
              return "Verificational extracted value of setted path varies from the setted value.";
            case HInCodeSupportedLanguage.Russian:
              return "Проверочно извлечённое значение установленного маршрута отлично от устанавливаемого.";
            default:
              throw HAssertionFailure.DEAD_BRANCH();
          }
        }
      } // End of  "Verificational extracted value of setted path varies from the setted value."
      
      public static String ENVIRONMENT_VARIABLES_ARE_NOT_EXPANDED_DURING_CONTROL_COMPARISON
      {
        get
        {
          String verbose = HCommonHlpResources.TryGetString(MethodBase.GetCurrentMethod());
          if ( verbose != null )
            return verbose;
          switch ( HInCodeSupportedLanguageSelector.UILanguage )
          {
            case HInCodeSupportedLanguage.English:
              return "Environment variables are not expanded during the control comparison.";
            case HInCodeSupportedLanguage.Russian:
              return "Переменные среды окружения при проверочном сравнении не разворачиваются.";
            default:
              throw HAssertionFailure.DEAD_BRANCH();
          }
        }
      } // End of "Environment variables are not expanded during the control comparison."

      public static String CAN_NOT_PARSE_DISPLAYNAME_VALUE_0__1
      {
        get
        {
          String verbose = HCommonHlpResources.TryGetString(MethodBase.GetCurrentMethod());
          if ( verbose != null )
            return verbose;
          switch ( HInCodeSupportedLanguageSelector.UILanguage )
          {
            case HInCodeSupportedLanguage.English:
              return "Can not parse \"DisplayName\" value: \"{0}\".\n{1}";
            case HInCodeSupportedLanguage.Russian:
              return "Не удаётся разобрать значение \"DisplayName\": \"{0}\".\n{1}";
            default:
              throw HAssertionFailure.DEAD_BRANCH();
          }
        }
      } // End of "Can not parse "DisplayName" value: "{0}".\n{1}"
      
      public static String CAN_NOT_OBTAIN_FULL_PATH_TO_SHORTCUT_FILE_0__1
      {
        get
        {
          String verbose = HCommonHlpResources.TryGetString(MethodBase.GetCurrentMethod());
          if ( verbose != null )
            return verbose;
          switch ( HInCodeSupportedLanguageSelector.UILanguage )
          {
            case HInCodeSupportedLanguage.English:
              return "Can not obtain full path to shortcut file: \"{0}\".\n{1}";
            case HInCodeSupportedLanguage.Russian:
              return "Не удаётся получить полный путь к ссылочному файлу: \"{0}\".\n{1}";
            default:
              throw HAssertionFailure.DEAD_BRANCH();
          }
        }
      } // End of "Can not obtain full path to shortcut file: "{0}".\n{1}"

      /// <summary>
      /// Used by IsProbablyExecutablePath, with the expanded path as {0} and the ArgumentException
      /// message as {1}.
      /// </summary>
      public static String CANT_EXTRACT_FILE_EXTENSION_FROM_PATH_0__1__SHORTCUT_PROPERTY_PATH
      {
        get
        {
          String verbose = HCommonHlpResources.TryGetString(MethodBase.GetCurrentMethod());
          if ( verbose != null )
            return verbose;
          switch ( HInCodeSupportedLanguageSelector.UILanguage )
          {
            case HInCodeSupportedLanguage.English:
              return "Can not extract file extension from path: \"{0}\".\n{1}\n(Shortcut property: \"Path\".)";
            case HInCodeSupportedLanguage.Russian:
              return "Не удаётся извлечь файловое расширение для пути: \"{0}\".\n{1}\n(Ссылочное свойство: \"Path\".)";
            default:
              throw HAssertionFailure.DEAD_BRANCH();
          }
        }
      } // End of "Can not extract file extension from path: "{0}".\n{1}\n(Shortcut property: "Path".)"
    } // End of class Verbose
  } // End of class HShellLinkProperties


  //===========================================================================
  internal enum LnkProperty
  { 
    Arguments,
    Description,
    HotKey,
    IconPath,
    IconIndex,
    IDList,
    Path,
    DisplayName,
    ShowCmd,
    WorkingDirectory,
    RunAsAdministrator
  } // End of enum LnkProperty
  
  // ---
  internal enum LnkPropertyType
  {
    String,
    Integer,
    UShort,
    Flag,
    ByteArray,
  } // End of enum LnkPropertyType


  //===========================================================================
  public class HShellLinkSpecialProps
  {
    /// <summary>
    /// Returned by the two-argument Load and accepted by the two-argument Save, next to the
    /// properties the interface exposes.
    /// </summary>
    public Boolean RunAsAdministrator;

    static HShellLinkSpecialProps()
    {
      // Forces CommonHelpers_SysUtils to initialize before this type is first used.
      CommonHelpers_SysUtils.Access();
    }
  } // HShellLinkSpecialProps
}
