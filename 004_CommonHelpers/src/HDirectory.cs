/*
 * Provides directory operations, most of which forward to the matching HFile method with true as
 * the extra argument, the value this class uses for folder paths (DeleteTree passes false only for
 * file paths). DeleteTree first validates the path and checks that it exists, then lists every
 * subfolder and file at any depth. It then either clears the readonly attribute on all of them or
 * stops at the first readonly item, and only after that deletes the tree recursively. At each step
 * a FileNotFoundException is either dropped or rethrown as a path-specific one, depending on
 * IgnoreNotFoundError. The nested Verbose class supplies the localized message formats for
 * readonly failures.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using IO = System.IO;

namespace CommonHelpers
{
  /// <summary>
  /// Extends the functionality of <see cref="IO.Directory"/>.
  /// </summary>
  public static class HDirectory
  {
    /// <summary>
    /// Each wrapper below forwards unchanged, so its behavior for null, missing paths and
    /// attributes is whatever the HFile counterpart does for a folder path.
    /// </summary>
    public static bool CheckExists(string path, out Exception error)
    {
      return HFile.CheckExists(path, true, out error);
    }

    public static bool CheckNotExists(string path, out Exception error)
    {
      return HFile.CheckNotExists(path, true, out error);
    }

    public static bool CheckIfExistsOrThrow(string path)
    {
      return HFile.CheckIfExistsOrThrow(path, true);
    }

    public static void VerifyExists(string path)
    {
      HFile.VerifyExists(path, true);
    }

    internal static void VerifyNotExists(string path)
    {
      HFile.VerifyNotExists(path, true);
    }

    public static bool ExamineIsReadonly(string path)
    {
      return HFile.ExamineIsReadonly(path, true);
    }

    public static void SetReadonlyAttribute(string path)
    {
      HFile.SetReadonlyAttribute(path, true);
    }

    public static void ResetReadonlyAttribute(string path)
    {
      HFile.ResetReadonlyAttribute(path, true);
    }

    public static IO.FileAttributes GetAttributes(string path)
    {
      return HFile.GetAttributes(path, true);
    }

    public static void SetAttributes(string path, IO.FileAttributes attributes)
    {
      HFile.SetAttributes(path, true, attributes);
    }

    public static IO.FileAttributes AddAttributes(string path, IO.FileAttributes attributes)
    {
      return HFile.AddAttributes(path, true, attributes);
    }

    public static IO.FileAttributes RemoveAttributes(string path, IO.FileAttributes attributes)
    {
      return HFile.RemoveAttributes(path, true, attributes);
    }

    public static IO.FileAttributes ModifyAttributes
      (
        string path, IO.FileAttributes attributesToAdd, IO.FileAttributes attributesToRemove
      )
    {
      return HFile.ModifyAttributes(path, true, attributesToAdd, attributesToRemove);
    }

    /// <summary>
    /// Treats a missing folder as an error and does not clear readonly attributes, so any readonly
    /// item in the tree aborts the call before anything is deleted.
    /// </summary>
    public static void DeleteTree(string path)
    {
      DeleteTree(path, false);
    }

    public static void DeleteTree(string path, bool ignoreNotFoundError)
    {
      DeleteTree(
        path,
        ignoreNotFoundError
        ? HFileDirDeletionOptions.IgnoreNotFoundError
        : default(HFileDirDeletionOptions)
        );
    }

    public static void DeleteTree(string path, HFileDirDeletionOptions options)
    {
      // The path is validated before the existence check, so a malformed path fails even when
      // IgnoreNotFoundError is set.
      HFile.VerifyPath(path, true);
      bool ignoreNotFoundError = (options & HFileDirDeletionOptions.IgnoreNotFoundError) != 0;

      try
      {
        VerifyExists(path);
      }
      catch (IO.FileNotFoundException)
      {
        // A missing root ends the call silently when ignoring; otherwise the error is replaced by
        // one built for this folder path.
        if (ignoreNotFoundError)
          return;
        throw HFile.CreateFileNotFoundException(path, true);
      }

      // Both lists are taken once, before any attribute change, and cover all depths. An item that
      // disappears afterwards surfaces as FileNotFoundException in the loops below and is handled
      // there one item at a time.
      string[] subfolders = IO.Directory.GetDirectories(path, "*", IO.SearchOption.AllDirectories);
      string[] files = IO.Directory.GetFiles(path, "*", IO.SearchOption.AllDirectories);

      // Clears readonly on the root, then on every subfolder, then on every file, so the recursive
      // delete below is not blocked by the attribute.
      if ((options & HFileDirDeletionOptions.RemoveReadonly) != 0)
      {
        try
        {
          ResetReadonlyAttribute(path);
        }
        catch (IO.FileNotFoundException)
        {
          if (!ignoreNotFoundError)
            throw HFile.CreateFileNotFoundException(path, true);
        }

        foreach (string subfolder in subfolders)
        {
          try
          {
            ResetReadonlyAttribute(subfolder);
          }
          catch (IO.FileNotFoundException)
          {
            if (!ignoreNotFoundError)
              throw HFile.CreateFileNotFoundException(subfolder, true);
          }
        }

        foreach (string file in files)
        {
          try
          {
            // Files go through HFile directly rather than through this class's wrappers, which
            // would treat the path as a folder.
            HFile.ResetReadonlyAttribute(file);
          }
          catch (IO.FileNotFoundException)
          {
            if (!ignoreNotFoundError)
              throw HFile.CreateFileNotFoundException(file, false);
          }
        }
      }
      else
      {
        // Check-only mode changes nothing, and because deletion happens only after all checks, one
        // readonly item anywhere leaves the whole tree intact. For example, with root\a\b.txt
        // readonly, the file loop throws FOLDER_0_CONTAINS_READONLY_FILE_1 with {root,
        // root\a\b.txt}.
        try
        {
          if (ExamineIsReadonly(path))
            throw HOpFailedExceptionCreator.Create(
              Verbose.FOLDER_IS_READONLY_0, new object[] { path });
        }
        catch (IO.FileNotFoundException)
        {
          if (!ignoreNotFoundError)
            throw HFile.CreateFileNotFoundException(path, true);
        }

        foreach (string subfolder in subfolders)
        {
          try
          {
            if (ExamineIsReadonly(subfolder))
              throw HOpFailedExceptionCreator.Create(
                Verbose.FOLDER_0_CONTAINS_READONLY_SUBFOLDER_1, new object[] { path, subfolder });
          }
          catch (IO.FileNotFoundException)
          {
            if (!ignoreNotFoundError)
              throw HFile.CreateFileNotFoundException(subfolder, true);
          }
        }

        foreach (string file in files)
        {
          try
          {
            if (HFile.ExamineIsReadonly(file))
              throw HOpFailedExceptionCreator.Create(
                Verbose.FOLDER_0_CONTAINS_READONLY_FILE_1, new object[] { path, file });
          }
          catch (IO.FileNotFoundException)
          {
            if (!ignoreNotFoundError)
              throw HFile.CreateFileNotFoundException(file, false);
          }
        }
      }

      try
      {
        // Deletes the root and everything under it recursively; only not-found is handled here,
        // and other IO errors propagate.
        IO.Directory.Delete(path, true);
      }
      catch (IO.FileNotFoundException)
      {
        if (!ignoreNotFoundError)
          throw HFile.CreateFileNotFoundException(path, true);
      }
    }

    public static void DeleteReadonlyTree(string path)
    {
      DeleteReadonlyTree(path, false);
    }

    /// <summary>
    /// Always adds RemoveReadonly; for example, ignoreNotFoundError true gives RemoveReadonly |
    /// IgnoreNotFoundError.
    /// </summary>
    public static void DeleteReadonlyTree(string path, bool ignoreNotFoundError)
    {
      DeleteTree(
        path,
        HFileDirDeletionOptions.RemoveReadonly
        | (ignoreNotFoundError
           ? HFileDirDeletionOptions.IgnoreNotFoundError
           : default(HFileDirDeletionOptions))
        );
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void Move(string sourcePath, string tragetPath)
    {
      HFile.Move(sourcePath, tragetPath, true);
    }

    static HDirectory()
    {
      // Runs CommonHelpers_Core.Access() once, before the first use of any static member of this
      // class.
      CommonHelpers_Core.Access();
    }

    #region «Verbose»

    /// <summary>
    /// Holds the message formats for the readonly failures in DeleteTree. {0} is the deleted folder
    /// and {1}, where present, is the offending item, matching the argument arrays passed there.
    /// </summary>
    private static class Verbose
    {
      public static string FOLDER_IS_READONLY_0
      {
        get
        {
          string verbose;
          // Passes the getter's own method object to the resource lookup; a non-null result wins
          // over the in-code texts below.
          if
            ( (verbose = HCommonHlpResources.TryGetString(MethodInfo.GetCurrentMethod())) != null
            )
            return verbose;
          // Falls back by UI language; a language with no case here reaches DEAD_BRANCH, which is
          // thrown.
          switch (HInCodeSupportedLanguageSelector.UILanguage)
          {
            case HInCodeSupportedLanguage.English:
              return "Folder is readonly: \"{0}\".";
            case HInCodeSupportedLanguage.Russian:
              return "Папка доступна только для чтения: \"{0}\".";
            default:
              throw HAssertionFailure.DEAD_BRANCH();
          }
        }
      }

      public static string FOLDER_0_CONTAINS_READONLY_SUBFOLDER_1
      {
        get
        {
          string verbose;
          if
            ( (verbose = HCommonHlpResources.TryGetString(MethodInfo.GetCurrentMethod())) != null
            )
            return verbose;
          switch (HInCodeSupportedLanguageSelector.UILanguage)
          {
            case HInCodeSupportedLanguage.English:
              return "Folder \"{0}\" contains readonly subfolder: \"{1}\".";
            case HInCodeSupportedLanguage.Russian:
              return "Папка \"{0}\" содержит папку, доступную только для чтения: \"{1}\".";
            default:
              throw HAssertionFailure.DEAD_BRANCH();
          }
        }
      }

      public static string FOLDER_0_CONTAINS_READONLY_FILE_1
      {
        get
        {
          string verbose;
          if
            ( (verbose = HCommonHlpResources.TryGetString(MethodInfo.GetCurrentMethod())) != null
            )
            return verbose;
          switch (HInCodeSupportedLanguageSelector.UILanguage)
          {
            case HInCodeSupportedLanguage.English:
              return "Folder \"{0}\" contains readonly file: \"{1}\".";
            case HInCodeSupportedLanguage.Russian:
              return "Папка \"{0}\" содержит файл, доступный только для чтения: \"{1}\".";
            default:
              throw HAssertionFailure.DEAD_BRANCH();
          }
        }
      }
    }
    #endregion
  }
}
