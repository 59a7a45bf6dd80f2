/*
 * Checks whether files and folders exist, reads and changes their attributes and renames them,
 * throwing exceptions whose texts come from the nested Verbose class. Most operations start with
 * VerifyExists or VerifyNotExists, which both run VerifyPath first and then read
 * File.GetAttributes to learn whether the name is taken and by which kind of object. The Check…
 * methods wrap those verifications and return a bool with the failure as a value. Attribute
 * changes go through ModifyAttributes, which reads the current set, computes the new one and
 * writes only on a change.
 */
using System;
using System.IO;
using System.Reflection;

namespace LorvoZo
{
  // File helpers. The members with a "directory" argument serve files (false), folders (true) or
  // either (null); XHDirectory passes true.
  public static class XHFile
  {
    /// <summary>
    /// Each text is looked up in the library resources by its own getter method; when that gives
    /// null, the in-code English or Russian text is used, and any other UI language reaches the
    /// dead-branch assertion.
    /// </summary>
    private static class Verbose
    {
      /// <summary>
      /// {0} is the path, which the callers fill with the full path when it can be computed.
      /// </summary>
      public static string FILE_NOT_FOUND_0 =>
          LorvoZoResources.TryGetString( MethodBase.GetCurrentMethod() ) ?? XHInCodeSupportedLanguageSelector.UILanguage switch
          {
            XHInCodeSupportedLanguage.English => "File not found: \"{0}\".",
            XHInCodeSupportedLanguage.Russian => "Файл не найден: \"{0}\".",
            _ => throw XHAssertionFailure.DEAD_BRANCH()
          };
      public static string FOLDER_NOT_FOUND_0 =>
          LorvoZoResources.TryGetString( MethodBase.GetCurrentMethod() ) ?? XHInCodeSupportedLanguageSelector.UILanguage switch
          {
            XHInCodeSupportedLanguage.English => "Folder not found: \"{0}\".",
            XHInCodeSupportedLanguage.Russian => "Папка не найдена: \"{0}\".",
            _ => throw XHAssertionFailure.DEAD_BRANCH()
          };
      public static string PATH_CONTAINS_WILDCARD_CHARS_0 =>
          LorvoZoResources.TryGetString( MethodBase.GetCurrentMethod() ) ?? XHInCodeSupportedLanguageSelector.UILanguage switch
          {
            XHInCodeSupportedLanguage.English => "Path contains wildcard chars: \"{0}\".",
            XHInCodeSupportedLanguage.Russian => "Путь содержит символы подстановки: \"{0}\".",
            _ => throw XHAssertionFailure.DEAD_BRANCH()
          };
      public static string CAN_NOT_CHECK_IF_FILE_OBJECT_EXISTS_0 =>
          LorvoZoResources.TryGetString( MethodBase.GetCurrentMethod() ) ?? XHInCodeSupportedLanguageSelector.UILanguage switch
          {
            XHInCodeSupportedLanguage.English => "Can not check if file object exists: \"{0}\".",
            XHInCodeSupportedLanguage.Russian => "Не удаётся проверить, существует ли файловый объект: \"{0}\".",
            _ => throw XHAssertionFailure.DEAD_BRANCH()
          };
      public static string FILE_NAME_IS_OCCUPIED_BY_EXISTING_FILE_0 =>
          LorvoZoResources.TryGetString( MethodBase.GetCurrentMethod() ) ?? XHInCodeSupportedLanguageSelector.UILanguage switch
          {
            XHInCodeSupportedLanguage.English => "File name is occupied by existing file: \"{0}\".",
            XHInCodeSupportedLanguage.Russian => "Файловое имя занято имеющимся файлом: \"{0}\".",
            _ => throw XHAssertionFailure.DEAD_BRANCH()
          };
      public static string FILE_NAME_IS_OCCUPIED_BY_EXISTING_FOLDER_0 =>
          LorvoZoResources.TryGetString( MethodBase.GetCurrentMethod() ) ?? XHInCodeSupportedLanguageSelector.UILanguage switch
          {
            XHInCodeSupportedLanguage.English => "File name is occupied by existing folder: \"{0}\".",
            XHInCodeSupportedLanguage.Russian => "Файловое имя занято имеющейся папкой: \"{0}\".",
            _ => throw XHAssertionFailure.DEAD_BRANCH()
          };
      public static string FILE_ATTRIBUTES_TO_SET_INTERSECT_WITH_ATTRIBUTES_TO_REMOVE =>
          LorvoZoResources.TryGetString( MethodBase.GetCurrentMethod() ) ?? XHInCodeSupportedLanguageSelector.UILanguage switch
          {
            XHInCodeSupportedLanguage.English => "File attributes to set intersect with attributes to remove.",
            XHInCodeSupportedLanguage.Russian => "Файловые атрибуты для установки пересекаются с атрибутами на удаление.",
            _ => throw XHAssertionFailure.DEAD_BRANCH()
          };
      public static string CAN_NOT_SET_ATTRIBUTES_0 =>
          LorvoZoResources.TryGetString( MethodBase.GetCurrentMethod() ) ?? XHInCodeSupportedLanguageSelector.UILanguage switch
          {
            XHInCodeSupportedLanguage.English => "Can not correctly set some of attributes: \"{0}\".",
            XHInCodeSupportedLanguage.Russian => "Не удаётся корректно установить некоторые из атрибутов: \"{0}\".",
            _ => throw XHAssertionFailure.DEAD_BRANCH()
          };
      public static string CAN_NOT_RENAME__0__SOURCE_1__TARGET_2 =>
          LorvoZoResources.TryGetString( MethodBase.GetCurrentMethod() ) ?? XHInCodeSupportedLanguageSelector.UILanguage switch
          {
            XHInCodeSupportedLanguage.English => "Can not rename.\n{0}\nSource: \"{1}\".\nTarget: \"{2}\".",
            XHInCodeSupportedLanguage.Russian => "Не удаётся переименовать.\n{0}\nИсходный путь: \"{1}\".\nКонечный путь: \"{2}\".",
            _ => throw XHAssertionFailure.DEAD_BRANCH()
          };
    }

    static XHFile()
    {
      LorvoZo_Core.Access();
    }

    /// <summary>
    /// Passing false makes these public overloads serve files only, so a folder at the path counts
    /// as not found.
    /// </summary>
    public static bool ExamineIsReadonly( string path ) => ExamineIsReadonly( path, false );

    public static void ResetReadonlyAttribute( string path ) => ResetReadonlyAttribute( path, false );

    // Null path: ArgumentNullException; wildcard chars: ArgumentException.
    internal static void VerifyPath( string path, bool? directory )
    {
      XHArgChecking.VerifyNotNull( path );

      // A path with '*' or '?' is refused before any file system call is made, so a pattern is
      // never taken as a name.
      if( path.IndexOfAny( new[] { '*', '?' } ) >= 0 )
        throw new ArgumentException( String.Format( Verbose.PATH_CONTAINS_WILDCARD_CHARS_0, path ) );
    }

    // The failure of VerifyExists comes back in error.
    internal static bool CheckExists( string path, bool? directory, out Exception error )
    {
      XHArgChecking.VerifyNotNull( path );

      // VerifyExists runs here only for its exceptions; whatever it throws is handed back through
      // error instead of being thrown.
      return XHOps.Try( () => VerifyExists( path, directory ), out error );
    }

    // An occupied name gives false with no error; another failure comes back in error.
    internal static bool CheckNotExists( string path, bool? directory, out Exception error )
    {
      XHArgChecking.VerifyNotNull( path );

      // A wildcard ArgumentException from VerifyPath is caught here too and comes back in error,
      // while a null path has already thrown above.
      try
      {
        VerifyNotExists( path, directory );
      }
      catch( Exception e )
      {
        // Only XHUnsuccessException means an object of the kind takes the name; it gives false
        // with a null error, so callers can tell an occupied name from a failure.
        error = e is XHUnsuccessException ? null : e;
        return false;
      }

      error = null;
      return true;
    }

    // False when the object does not exist; throws when existence can not be judged.
    internal static bool CheckIfExistsOrThrow( string path, bool? directory )
    {
      // CheckExists throws ArgumentNullException for a null path before any exception could be
      // caught.
      if( CheckExists( path, directory, out Exception e ) ) return true;

      // Both a missing object and one of the other kind end up as FileNotFoundException, so both
      // give false.
      if( e is FileNotFoundException ) return false;

      // The resource text takes the full path as {0}; the appended "\n{1}" adds the message of the
      // exception that made existence unknown.
      throw XHOpFailedExceptionCreator.Create( Verbose.CAN_NOT_CHECK_IF_FILE_OBJECT_EXISTS_0 + "\n{1}",
          GetFullPathIfPossible( path ), e.Message );
    }

    // An object of another kind counts as not found.
    internal static void VerifyExists( string path, bool? directory )
    {
      VerifyPath( path, directory );

      FileAttributes attributes;
      try
      {
        attributes = File.GetAttributes( path );
      }
      catch( DirectoryNotFoundException )
      {
        // A missing parent folder is reported like a missing object; the folder wording is used
        // only when directory is true, so null gets the file wording.
        throw CreateFileNotFoundException( path, directory == true );
      }

      // With null any kind is accepted; for example directory true and a path naming a file throws
      // the folder-not-found exception.
      if( directory is bool d && d != ( ( attributes & FileAttributes.Directory ) != 0 ) )
        throw CreateFileNotFoundException( path, d );
    }

    // Throws XHUnsuccessException when the name is taken by an object of the kind.
    internal static void VerifyNotExists( string path, bool? directory )
    {
      VerifyPath( path, directory );

      FileAttributes attributes;
      try
      {
        attributes = File.GetAttributes( path );
      }
      catch( FileNotFoundException )
      {
        // A missing object or a missing parent folder both leave the name free.
        return;
      }
      catch( DirectoryNotFoundException )
      {
        return;
      }

      bool itIsDir = ( attributes & FileAttributes.Directory ) != 0;

      // An object of the other kind does not count: with directory false an existing folder at the
      // path makes no throw; Move passes null so that any object blocks the target.
      if( directory == null || directory == itIsDir )
        throw XHUnsuccessExceptionCreator.Create( itIsDir ? Verbose.FILE_NAME_IS_OCCUPIED_BY_EXISTING_FOLDER_0
            : Verbose.FILE_NAME_IS_OCCUPIED_BY_EXISTING_FILE_0, GetFullPathIfPossible( path ) );
    }

    internal static bool ExamineIsReadonly( string path, bool directory )
    {
      // GetAttributes throws FileNotFoundException when no object of the kind is there, so this
      // never returns false for a missing path.
      return ( GetAttributes( path, directory ) & FileAttributes.ReadOnly ) != 0;
    }

    internal static void SetReadonlyAttribute( string path, bool directory )
    {
      ModifyAttributes( path, directory, FileAttributes.ReadOnly, 0 );
    }

    internal static void ResetReadonlyAttribute( string path, bool directory )
    {
      ModifyAttributes( path, directory, 0, FileAttributes.ReadOnly );
    }

    // The attributes of an object of the kind; another kind or none gives FileNotFoundException.
    internal static FileAttributes GetAttributes( string path, bool directory )
    {
      VerifyExists( path, directory );

      return File.GetAttributes( path );
    }

    internal static void SetAttributes( string path, bool directory, FileAttributes attributes )
    {
      VerifyExists( path, directory );

      // VerifyExists above has already checked the path and the kind, so the write goes to an
      // existing object of that kind.
      File.SetAttributes( path, attributes );

      // The attributes are read back; when the system keeps a different set than the one written,
      // the call fails instead of returning quietly.
      if( File.GetAttributes( path ) != attributes )
        throw XHOpFailedExceptionCreator.Create( Verbose.CAN_NOT_SET_ATTRIBUTES_0, GetFullPathIfPossible( path ) );
    }

    internal static FileAttributes AddAttributes( string path, bool directory, FileAttributes attributes )
        => ModifyAttributes( path, directory, attributes, 0 );

    internal static FileAttributes RemoveAttributes( string path, bool directory, FileAttributes attributes )
        => ModifyAttributes( path, directory, 0, attributes );

    // Adds and removes attributes; returns the new attributes. Nothing is written when they stay the same.
    internal static FileAttributes ModifyAttributes( string path, bool directory,
        FileAttributes attributesToAdd, FileAttributes attributesToRemove )
    {
      // A flag in both sets has no clear outcome, so such a request is refused before anything is
      // read.
      if( ( attributesToAdd & attributesToRemove ) != 0 )
        throw new ArgumentException( Verbose.FILE_ATTRIBUTES_TO_SET_INTERSECT_WITH_ATTRIBUTES_TO_REMOVE );

      var current = GetAttributes( path, directory );
      // Removal wins over the current state: current ReadOnly|Archive with Hidden added and
      // ReadOnly removed gives Archive|Hidden.
      var result = ( current | attributesToAdd ) & ~attributesToRemove;

      // Skipping an unchanged set also skips the read-back check in SetAttributes.
      if( result != current )
        SetAttributes( path, directory, result );

      return result;
    }

    // Renames through the system call; the target name must be free.
    internal static void Move( string sourcePath, string targetPath, bool directory )
    {
      // The source is checked before the target, so a missing source is reported even when the
      // target name is also taken.
      VerifyExists( sourcePath, directory );
      VerifyNotExists( targetPath, null );

      // MoveFile gives 0 on failure; the last-error message is read right away, before other calls
      // could change it, and forms {0} of the text.
      if( 0 == Win32.MoveFile( sourcePath, targetPath ) )
        throw XHOpFailedExceptionCreator.Create( Verbose.CAN_NOT_RENAME__0__SOURCE_1__TARGET_2,
            XHWin32Error.LastErrorMessage, GetFullPathIfPossible( sourcePath ), GetFullPathIfPossible( targetPath ) );
    }

    // The message names the full path and whether a file or a folder was sought.
    internal static FileNotFoundException CreateFileNotFoundException( string path, bool directory )
    {
      return new FileNotFoundException( String.Format(
          directory ? Verbose.FOLDER_NOT_FOUND_0 : Verbose.FILE_NOT_FOUND_0, GetFullPathIfPossible( path ) ) );
    }

    private static string GetFullPathIfPossible( string path )
    {
      // Any failure to build the full path falls back to the given text, so building an error
      // message never throws for an odd path.
      try { return Path.GetFullPath( path ); }
      catch( Exception ) { return path; }
    }
  } // XHFile class
}
