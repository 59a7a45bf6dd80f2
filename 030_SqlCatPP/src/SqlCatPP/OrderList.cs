/*
 * Decides the order of SQL files from an order-list file in a folder, or the current directory,
 * together with the names actually present. PrepareFileOrder records the present names and loads
 * the list through LoadAndSiftItems. It then returns listed files in list order, with unlisted "!"
 * names put at the front and other unlisted names appended. Each problem goes through
 * RaiseListError, which adds a warning when Program.OrderListErrorAsWarn is set and throws
 * otherwise. The collections are never cleared, so a second call on one instance loads the list
 * into them again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CommonHelpers;
namespace SqlCatPP
{
    internal class OrderList
    {
        public OrderList(string subfolderPath = null)
        {
            if (subfolderPath != null)
                FileNameHlp.VerifyFolderExists(subfolderPath);
            OrderFilePath = (subfolderPath != null) ? Path.Combine(subfolderPath, Program.OrderListFileName) : Program.OrderListFileName;
            SubfolderPathOrNull = subfolderPath;
        }

        public readonly string OrderFilePath;
        [HOptionalValue]
        public readonly string SubfolderPathOrNull;
        public string[] PrepareFileOrder(IEnumerable<string> fileNames)
        {
            HArgChecking.VerifyNotNull(fileNames);
            foreach (string fileName in fileNames) _FileNameOccurance_[fileName] = true;
            if (FileNameHlp.CheckFileExists(OrderFilePath))
            {
                // List errors already carry the file name and line and are marked in Data, so they
                // are rethrown unchanged; anything else is wrapped with the file path.
                try { LoadAndSiftItems(); }
                catch (Exception error) { if (error.Data[_FullMessageExceptionKey_] != null) throw; throw OpFailedExceptionCreator.Create("Can not load file: \"{0}\".\n{1}", OrderFilePath, error.Message); }
            }
            int listLineNo = HOps.DefaultExchange(ref _LineNo_);
            List<string> foundItems = _FoundItems_;
            List<string> tail = new List<string>();
            // Example: a list of "b.sql", ";note", "a.sql" with files a.sql, b.sql, c.sql,
            // !init.sql first gives b.sql, a.sql. Then !init.sql is inserted at index 0 and c.sql
            // appended, giving !init.sql, b.sql, a.sql, c.sql. Several unlisted "!" names end up
            // in reverse input order, and ".sql" itself is exempt from the dot rule.
            foreach (string fileName in fileNames) if (!_ItemOccurance_.ContainsKey(fileName)) if (fileName.StartsWith("!")) foundItems.Insert(0, fileName); else if (fileName.StartsWith(".") && !HString.Equals(fileName, ".sql", true)) RaiseListError("Dot prefixed (\".\") file \"{0}\" is not specified in the order list.", GetFileDisplay(fileName)); else tail.Add(fileName);
            foundItems.AddRange(tail);
            return foundItems.ToArray();
        }
        #region Privates...
        void LoadAndSiftItems()
        {
            // Remembers any failure, so a close error in the finally block is thrown only when
            // nothing failed earlier and does not replace the first error.
            StreamReader orderFile = null; Exception error = null;
            try
            {
                // A byte order mark in the file decides the encoding; Program.InputEncoding
                // applies only when there is none.
                orderFile = new StreamReader(OrderFilePath, Program.InputEncoding, true);
                string item;
                while ((item = orderFile.ReadLine()) != null)
                {
                    ++_LineNo_;
                    // Empty lines and lines starting with ';' are skipped, but the line counter
                    // has already advanced for them.
                    if (item == "" || item[0] == ';') { } // всё ок
                    else if (HString.HasBoundaryWhiteSpace(item))
                    {
                        RaiseListError("Translation order items can not have leading and/or trailing space(s).");
                    }
                    else
                    {
                        int prevLineNo;
                        if (_ItemOccurance_.TryGetValue(item, out prevLineNo))
                        {
                            RaiseListError("Translation order item has allready been specified in line {0}.", prevLineNo);
                        }
                        else
                        {
                            // Names match ignoring case, but the item is added as spelled in the
                            // list. An item with no matching file is still recorded below, so with
                            // warnings on it counts as listed and triggers the duplicate check
                            // later.
                            if (_FileNameOccurance_.ContainsKey(item))
                                _FoundItems_.Add(item);
                            else
                                RaiseListError("Reference to unexisting file name: \"{0}\".{1}", item, (SubfolderPathOrNull != null) ? string.Format("\n(Processing subfolder: \"{0}\".)", SubfolderPathOrNull) : "");
                            _ItemOccurance_[item] = LineNo;
                            _ListItems_.Add(item);
                        }

                    }
                }
            }
            catch (Exception exc) { error = exc; throw; }
            finally { if (orderFile != null) { try { orderFile.Close(); orderFile.Dispose(); } catch (Exception orderCloseErr) { if (error == null) throw OpFailedExceptionCreator.Create(error = orderCloseErr); } } }
        }
        [HNotNull]
        string GetFileDisplay(string fileName)
        {
            HArgChecking.VerifyNotNull(fileName);
            return (SubfolderPathOrNull != null) ? Path.Combine(SubfolderPathOrNull, fileName) : fileName;
        }
        readonly Dictionary<string, bool> _FileNameOccurance_ = new Dictionary<string, bool>(StringComparer.InvariantCultureIgnoreCase);
        readonly Dictionary<string, int> _ItemOccurance_ = new Dictionary<string, int>(StringComparer.InvariantCultureIgnoreCase);
        readonly List<string> _ListItems_ = new List<string>();
        readonly List<string> _FoundItems_ = new List<string>();
        int _LineNo_;
        int LineNo { get { return _LineNo_; } }
        readonly object _FullMessageExceptionKey_ = new object();
        OperationFailedException CreateListException(string message)
        {
            HArgChecking.VerifyNotNull(message);
            // Prefixes the file and line only while a line number is known, that is, above 0.
            OperationFailedException error = (LineNo > 0) ? OpFailedExceptionCreator.Create("Error in \"{0}\", line #{1}:\n{2}", OrderFilePath, LineNo, message) : new OperationFailedException(message);
            error.Data[_FullMessageExceptionKey_] = true;
            return error;
        }
        OperationFailedException CreateListException(string messageFmt, params object[] parameters)
        {
            return CreateListException(HString.FormatAsText(messageFmt, parameters));
        }
        void RaiseListError(Exception error)
        {
            HArgChecking.VerifyNotNull(error);
            if (Program.OrderListErrorAsWarn) Program.AddWarning(error.Message);
            else throw error;
        }
        void RaiseListError(string message) { RaiseListError(CreateListException(message)); }
        void RaiseListError(string messageFmt, params object[] parameters) { RaiseListError(CreateListException(messageFmt, parameters)); }
        #endregion
    }
}
