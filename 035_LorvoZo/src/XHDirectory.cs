/*
 * Directory operations that mostly forward to XHFile with its directory flag set to true, so path
 * checks, attributes and moves share one implementation for files and folders. DeleteTree is the
 * exception. It checks that the root exists, lists every subfolder and file up front, then either
 * clears their read-only flags or refuses with an error on the first read-only item. Only after
 * that does it delete the whole tree at once. The IgnoreNotFoundError option lets items that
 * disappear during the operation be skipped instead of reported.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;


namespace LorvoZo
{
    public static class XHDirectory
    {
        /// <summary>
        /// Format strings for the read-only refusals. {0} is the root folder and {1} the offending
        /// subfolder or file. Each is resolved from resources first, then by UI language.
        /// </summary>
        private static class Verbose
        {
            public static
                string
            FOLDER_IS_READONLY_0
            {
                get
                {
                    return
                        LorvoZoResources.TryGetString (MethodBase.GetCurrentMethod())
                        ??
                        XHInCodeSupportedLanguageSelector.UILanguage switch
                        {
                            XHInCodeSupportedLanguage.English   =>  "Folder is readonly: \"{0}\".",
                            XHInCodeSupportedLanguage.Russian   =>  "Папка доступна только для чтения: \"{0}\".",
                                                               _=>  throw XHAssertionFailure.DEAD_BRANCH()
                        }
                        ;
                }
            }
            public static
                string
            FOLDER_0_CONTAINS_READONLY_SUBFOLDER_1
            {
                get
                {
                    return
                        LorvoZoResources.TryGetString (MethodBase.GetCurrentMethod())
                        ??
                        XHInCodeSupportedLanguageSelector.UILanguage switch
                        {
                            XHInCodeSupportedLanguage.English   =>  "Folder \"{0}\" contains readonly subfolder: \"{1}\".",
                            XHInCodeSupportedLanguage.Russian   =>  "Папка \"{0}\" содержит папку, доступную только для чтения: \"{1}\".",
                                                               _=>  throw XHAssertionFailure.DEAD_BRANCH()
                        }
                        ;
                }
            }
            public static
                string
            FOLDER_0_CONTAINS_READONLY_FILE_1
            {
                get
                {
                    return
                        LorvoZoResources.TryGetString (MethodBase.GetCurrentMethod())
                        ??
                        XHInCodeSupportedLanguageSelector.UILanguage switch
                        {
                            XHInCodeSupportedLanguage.English   =>  "Folder \"{0}\" contains readonly file: \"{1}\".",
                            XHInCodeSupportedLanguage.Russian   =>  "Папка \"{0}\" содержит файл, доступный только для чтения: \"{1}\".",
                                                               _=>  throw XHAssertionFailure.DEAD_BRANCH()
                        }
                        ;
                }
            }
        }

        static XHDirectory()
        {
            LorvoZo_Core.Access();
        }

        /// <summary>
        /// The true argument tells XHFile that path names a folder.
        /// </summary>
        public static
            bool
        CheckExists (string path, out Exception? error)
        {
            return XHFile.CheckExists (path, true, out  error);
        }
        public static
            bool
        CheckNotExists (string path, out Exception? error)
        {
            return XHFile.CheckNotExists (path, true, out  error);
        }
        public static
            bool
        CheckIfExistsOrThrow (string path)
        {
            return XHFile.CheckIfExistsOrThrow (path, true);
        }

        /// <summary>
        /// DeleteTree relies on this reporting a missing folder with FileNotFoundException.
        /// </summary>
        public static
            void
        VerifyExists (string path)
        {
            XHFile.VerifyExists (path, true);
        }
        internal static
            void
        VerifyNotExists (string path)
        {
            XHFile.VerifyNotExists (path, true);
        }

        public static
            bool
        ExamineIsReadonly (string path)
        {
            return XHFile.ExamineIsReadonly (path, true);
        }
        public static
            void
        SetReadonlyAttribute (string path)
        {
            XHFile.SetReadonlyAttribute (path, true);
        }
        public static
            void
        ResetReadonlyAttribute (string path)
        {
            XHFile.ResetReadonlyAttribute (path, true);
        }

        /// <summary>
        /// Attribute helpers go through XHFile with the folder flag. The Add, Remove and Modify
        /// variants return a FileAttributes result computed there.
        /// </summary>
        public static
            FileAttributes
        GetAttributes (string path)
        {
            return XHFile.GetAttributes (path, true);
        }
        public static
            void
        SetAttributes (string path, FileAttributes attributes)
        {
            XHFile.SetAttributes (path, true, attributes);
        }
        public static
            FileAttributes
        AddAttributes (string path, FileAttributes attributes)
        {
            return XHFile.AddAttributes (path, true, attributes);
        }
        public static
            FileAttributes
        RemoveAttributes (string path, FileAttributes attributes)
        {
            return XHFile.RemoveAttributes (path, true, attributes);
        }
        public static
            FileAttributes
        ModifyAttributes (string path, FileAttributes attributesToAdd, FileAttributes attributesToRemove)
        {
            return XHFile.ModifyAttributes (path, true, attributesToAdd, attributesToRemove);
        }

        public static
            void
        DeleteTree (string path)
        {
                // Without options, a missing folder is an error and read-only items block
                // deletion.
                DeleteTree (path, false);
        }
        public static
            void
        DeleteTree (string path, bool ignoreNotFoundError)
        {
            // A value of 0 means no options: read-only items are refused and missing items throw.
            DeleteTree (path, ignoreNotFoundError ? XHFileDirDeletionOptions.IgnoreNotFoundError : 0);
        }
        public static
            void
        DeleteTree (string path, XHFileDirDeletionOptions options)
        {
            // Validates the path as a folder path before any filesystem access.
            XHFile.VerifyPath (path, true);

            var ignoreNotFoundError = (options & XHFileDirDeletionOptions.IgnoreNotFoundError) != 0;

            // A missing root ends the call quietly only under IgnoreNotFoundError. Otherwise it is
            // rethrown as XHFile's folder-not-found exception.
            try                         { VerifyExists (path); }
            catch (FileNotFoundException) {
                if     (ignoreNotFoundError)
                        return;

                    throw XHFile.CreateFileNotFoundException (path, true);
            }

            // Both lists are taken once, before anything changes. An item removed afterwards
            // surfaces as a FileNotFoundException in the loops below.
            var dirs = Directory.GetDirectories (path, "*", SearchOption.AllDirectories);
            var fils = Directory.GetFiles       (path, "*", SearchOption.AllDirectories);

            // With RemoveReadonly, the read-only flag is cleared on the root, every subfolder and
            // every file, in that order, so the final delete is not blocked by it.
            if ((options & XHFileDirDeletionOptions.RemoveReadonly) != 0)
            {
                try                             { ResetReadonlyAttribute (path); }
                catch (FileNotFoundException)   {
                    if (!ignoreNotFoundError)
                        throw XHFile.CreateFileNotFoundException (path, true);
                }

                foreach (var subDir in dirs)
                {
                    try                         { ResetReadonlyAttribute (subDir); }
                    catch (FileNotFoundException)   {
                        if (!ignoreNotFoundError)
                            throw XHFile.CreateFileNotFoundException (subDir, true);
                    }
                }
                foreach (var fil in fils)
                {
                    // Files use XHFile's one-argument overload, and a missing file is reported
                    // with the folder flag false.
                    try                             { XHFile.ResetReadonlyAttribute (fil); }
                    catch (FileNotFoundException)   {
                        if (!ignoreNotFoundError)
                            throw XHFile.CreateFileNotFoundException (fil, false);
                    }
                }
            }
            else
            {
                // Without RemoveReadonly, nothing is deleted if any read-only item exists. The
                // first one found aborts with XHOpFailedExceptionCreator's error, checking the
                // root first, then subfolders, then files.
                try                             {
                    if (ExamineIsReadonly (path))
                        throw XHOpFailedExceptionCreator.Create (Verbose.FOLDER_IS_READONLY_0, path);
                }
                catch (FileNotFoundException)   {
                    if (!ignoreNotFoundError)
                        throw XHFile.CreateFileNotFoundException (path, true);
                }

                foreach (var subDir in dirs)
                {
                    try
                    {
                        if (ExamineIsReadonly (subDir))
                            throw XHOpFailedExceptionCreator.Create (
                                    Verbose.FOLDER_0_CONTAINS_READONLY_SUBFOLDER_1,
                                    path,
                                    subDir
                                );
                    }
                    catch (FileNotFoundException)   {
                        if (!ignoreNotFoundError)
                            throw XHFile.CreateFileNotFoundException (subDir, true);
                    }
                }
                foreach (var fil in fils)
                {
                    try
                    {
                        if (XHFile.ExamineIsReadonly (fil))
                            throw XHOpFailedExceptionCreator.Create (
                                    Verbose.FOLDER_0_CONTAINS_READONLY_FILE_1,
                                    path,
                                    fil
                                );
                    }
                    catch (FileNotFoundException)   {
                        if (!ignoreNotFoundError)
                            throw XHFile.CreateFileNotFoundException (fil, false);
                    }
                }
            }

            // Everything listed earlier was checked or cleared, so the recursive delete runs last.
            // A not-found failure here follows the same ignore rule.
            try                         { Directory.Delete (path, true); }
            catch (FileNotFoundException) {
                if (!ignoreNotFoundError)
                    throw XHFile.CreateFileNotFoundException (path, true);
            }
        }

        /// <summary>
        /// Deletes the tree after clearing read-only flags. A missing folder is an error.
        /// </summary>
        public static
            void
        DeleteReadonlyTree (string path)
        {
            DeleteReadonlyTree (path, false);
        }
        public static
            void
        DeleteReadonlyTree (string path, bool ignoreNotFoundError)
        {
            // Combines RemoveReadonly with IgnoreNotFoundError only when it is requested.
            DeleteTree (path, XHFileDirDeletionOptions.RemoveReadonly | (ignoreNotFoundError ? XHFileDirDeletionOptions.IgnoreNotFoundError : 0));
        }
        [MethodImpl (MethodImplOptions.NoInlining)]
        public static
            void
        Move (string sourcePath, string tragetPath)
        {
            // The true argument moves a folder rather than a file, using XHFile's move logic.
            XHFile.Move (sourcePath, tragetPath, true);
        }
    }
}
