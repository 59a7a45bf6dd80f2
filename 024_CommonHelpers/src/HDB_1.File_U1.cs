/*
 * Maps the rows of a SqlDataReader's current result set to a list, creating one new RSet_Item per
 * row and filling it through the item's own FromDataReader. RSetToList and RSetToList_A do the
 * reading; every DoReaderCommand overload first runs a command and then hands the reader to one of
 * them. Overloads that take a connection build a stored procedure command through
 * HDB.CreateSPCommand or CreateSPCommandFmt, and dispose both the reader and the command before
 * returning. The command runners take a switch made from commandLock, and the readers then take
 * one made from dataReaderAccessLock, so a full call nests them in that order. An empty set yields
 * null, not an empty list.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace CommonHelpers
{
    public static partial class HDB
    {
        // Returns the items of the current rSet or null:
        [HOptionalResult]
        public static List<RSet_Item> RSetToList
        <
            RSet_Item
        >
        (
            SqlDataReader dataReader,
            bool closeReader = false
        )
        where RSet_Item : HIFromDataReaderItem, new()
        {
            using HLockSwitch oLock =   HLockSwitch
                                        .CreateHLock(ref dataReaderAccessLock);

            // One indexer is made per call and handed to every row's item, so whatever an item
            // stores in it for one row is there for later rows of the same set; nothing carries
            // over to the next call.
            HFieldNamesToIndices    fieldIndexer    = HRegularDictionaryCreator
                                                        .CreateCustom
                                                            <string, int>(null, 64);
            List<RSet_Item>         itemsList       = new List<RSet_Item>();

            // Only the current result set is read; NextResult is never called, so any later sets
            // stay unread on the reader.
            try
            {
                while   (dataReader.Read())
                        {
                            RSet_Item   item    = new RSet_Item();
                            item.FromDataReader(dataReader, fieldIndexer);
                            itemsList.Add(item);
                        }
            }
            finally
            {
                // Runs on success and on failure, so with closeReader true the reader is closed
                // even when Read or FromDataReader throws; with false the caller keeps an open
                // reader.
                if  (closeReader == true)
                    dataReader.Close();
            }

            // Zero rows give null: a set of 3 rows returns a list of 3, and an empty set returns
            // null, so callers must check for null before using the result.
            if  (itemsList.Count == 0)
                return null;

            return itemsList;
        }

        // Returns whatever was given in the dataReader:
        [HOptionalResult]
        public static List<RSet_Item> DoReaderCommand
        <
            RSet_Item
        >
        (
            [HRequired] ref SqlCommand command
        )
        where RSet_Item : HIFromDataReaderItem, new()
        {
            // The lock switch spans both execution and reading. The reader from the using
            // declaration is disposed on return, but the command passed in is left for the caller
            // to dispose, and the ref variable is not changed.
            using (HLockSwitch.CreateHLock(ref commandLock))
                {
                    using var oReader  = command.ExecuteReader();
                    // closeReader keeps its default of false here, because the using declaration
                    // disposes the reader instead.
                    return HDB.RSetToList<RSet_Item>(oReader);
                }
        }

        // Returns only the 1st rSet or null:
        [HOptionalResult]
        public static List<RSet_Item> DoReaderCommand
        <
            RSet_Item
        >
        (
            SqlConnection   connection,
            string          commandText
        )
        where RSet_Item : HIFromDataReaderItem, new()
        {
            // commandText runs as a stored procedure name, since CreateSPCommand sets
            // CommandType.StoredProcedure and stamps HDB.CommandTimeout on the command.
            using (HLockSwitch.CreateHLock(ref commandLock))
                {
                    using SqlCommand    command =
                        HDB.CreateSPCommand(connection, commandText);
                    using SqlDataReader oReader           = command.ExecuteReader();
                    // Using declarations are disposed in reverse order, so the reader is disposed
                    // before the command that produced it.
                    return HDB.RSetToList<RSet_Item>(oReader);
                }
        }

        // Returns only the 1st rSet or null:
        [HOptionalResult]
        public static List<RSet_Item> DoReaderCommand
        <
            RSet_Item
        >
        (
            SqlConnection   connection,
            string          commandText,
            params SqlParameter[]   sqlParams
        )
        where RSet_Item : HIFromDataReaderItem, new()
        {
            // Null entries in sqlParams are skipped by CreateSPCommand before the procedure runs.
            using (HLockSwitch.CreateHLock(ref commandLock))
                {
                    using SqlCommand    command =
                        HDB.CreateSPCommand(connection, commandText, sqlParams);
                    using SqlDataReader oReader           = command.ExecuteReader();
                    return HDB.RSetToList<RSet_Item>(oReader);
                }
        }

        // Returns only the 1st rSet or null:
        [HOptionalResult]
        public static List<RSet_Item> DoReaderCommandFmt
        <
            RSet_Item
        >
        (
            SqlConnection   connection,
            string          commandTextFmt,
            params object[] parameters
        )
        where RSet_Item : HIFromDataReaderItem, new()
        {
            // The procedure name comes from string.Format(commandTextFmt, parameters) before the
            // command exists, so a bad format string throws FormatException inside the lock
            // switch, before anything reaches the server.
            using (HLockSwitch.CreateHLock(ref commandLock))
                {
                    using SqlCommand    command =
                        HDB.CreateSPCommandFmt(connection, commandTextFmt, parameters);
                    using SqlDataReader oReader           = command.ExecuteReader();
                    return HDB.RSetToList<RSet_Item>(oReader);
                }
        }

        //
        // asynchronous methods
        //

        [HOptionalResult]
        public static async System.Threading.Tasks.Task<List<RSet_Item>> RSetToList_A
        <
            RSet_Item
        >
        (
            SqlDataReader dataReader,
            bool closeReader = false
        )
        where RSet_Item : HIFromDataReaderItem, new()
        {
            using HLockSwitch oLock =   HLockSwitch
                                        .CreateHLock(ref dataReaderAccessLock);

            // Async twin of RSetToList, with the same per-call indexer, null-on-empty rule and
            // closeReader handling; only fetching the next row is awaited, and each item still
            // fills itself synchronously.
            HFieldNamesToIndices    fieldIndexer    = HRegularDictionaryCreator
                                                        .CreateCustom
                                                            <string, int>(null, 64);
            List<RSet_Item>         itemsList       = new List<RSet_Item>();

            try
            {
                // reads the rows one by one until there are no more rows left:
                while   (await dataReader.ReadAsync().ConfigureAwait(false))
                        {
                            RSet_Item   item    = new RSet_Item();
                            item.FromDataReader(dataReader, fieldIndexer);
                            itemsList.Add(item);
                        }
            }
            finally
            {
                // The finally block runs after the awaited loop ends or faults, so a failed
                // ReadAsync still closes the reader when closeReader is true.
                if  (closeReader == true)
                    dataReader.Close();
            }

            if  (itemsList.Count == 0)
                return null;

            return itemsList;
        }

        /// <summary>
        /// Unlike the synchronous overload, the command is passed by value; it is not disposed here
        /// either, only the reader is.
        /// </summary>
        [HOptionalResult]
        public static async System.Threading.Tasks.Task<List<RSet_Item>> DoReaderCommand_A
        <
            RSet_Item
        >
        (
            SqlCommand command
        )
        where RSet_Item : HIFromDataReaderItem, new()
        {
            // The using block spans the awaits, so the switch stays alive until the returned task
            // finishes, not just until the first await.
            using (HLockSwitch.CreateHLock(ref commandLock))
                {
                    // With ConfigureAwait(false), the rest of the method may resume on a thread
                    // pool thread instead of the caller's context.
                    using var oReader       = await command.ExecuteReaderAsync().
                                                ConfigureAwait(false);
                    return await
                    HDB.RSetToList_A<RSet_Item>(oReader);
                }
        }

        // Returns only the 1st rSet or null:
        [HOptionalResult]
        public static async System.Threading.Tasks.Task<List<RSet_Item>> DoReaderCommand_A
        <
            RSet_Item
        >
        (
            SqlConnection   connection,
            string          commandText
        )
        where RSet_Item : HIFromDataReaderItem, new()
        {
            // Same flow as the synchronous overload: build the stored procedure command, await the
            // reader, map the first set, then dispose the reader and after it the command.
            using (HLockSwitch.CreateHLock(ref commandLock))
                {
                    using SqlCommand    command =
                        HDB.CreateSPCommand(connection, commandText);
                    using SqlDataReader oReader           = await command.
                                                            ExecuteReaderAsync().
                                                            ConfigureAwait(false);
                    return await
                    HDB.RSetToList_A<RSet_Item>(oReader);
                }
        }

        // Returns only the 1st rSet or null:
        [HOptionalResult]
        public static async System.Threading.Tasks.Task<List<RSet_Item>> DoReaderCommand_A
        <
            RSet_Item
        >
        (
            SqlConnection   connection,
            string          commandText,
            params SqlParameter[]   sqlParams
        )
        where RSet_Item : HIFromDataReaderItem, new()
        {
            // Null entries in sqlParams are dropped by CreateSPCommand before execution.
            using (HLockSwitch.CreateHLock(ref commandLock))
                {
                    using SqlCommand    command =
                        HDB.CreateSPCommand(connection, commandText, sqlParams);
                    using SqlDataReader oReader           = await command.
                                                            ExecuteReaderAsync().
                                                            ConfigureAwait(false);
                    return await
                    HDB.RSetToList_A<RSet_Item>(oReader);
                }
        }

        // Returns only the 1st rSet or null:
        [HOptionalResult]
        public static async System.Threading.Tasks.Task<List<RSet_Item>> DoReaderCommandFmt_A
        <
            RSet_Item
        >
        (
            SqlConnection   connection,
            string          commandTextFmt,
            params object[] parameters
        )
        where RSet_Item : HIFromDataReaderItem, new()
        {
            // Because the method is async, a format error from CreateSPCommandFmt surfaces as a
            // faulted task rather than as a throw at the call.
            using (HLockSwitch.CreateHLock(ref commandLock))
                {
                    using SqlCommand    command =
                        HDB.CreateSPCommandFmt(connection, commandTextFmt, parameters);
                    using SqlDataReader oReader           = await command.
                                                            ExecuteReaderAsync().
                                                            ConfigureAwait(false);
                    return await
                    HDB.RSetToList_A<RSet_Item>(oReader);
                }
        }
    }
}
