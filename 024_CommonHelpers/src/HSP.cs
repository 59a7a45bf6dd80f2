/*
 * Wraps stored-procedure execution in static members, nearly all of which forward to SqlCommand or
 * string extension methods, to HSPResult or to HQueryExecContextBase and return what those give
 * back. The procedure name is stored in each HSP instance. Static code reaches it through
 * ProcedureName, which casts the flow's Current context to HSP, so PrepareCommand works only while
 * an HSP is current. The status and message parameter names are held in static fields that are
 * read through the two properties and replaced through the Specify methods. VerifyRSet and
 * VerifyOutData return non-null values unchanged and pass null to VerifyFailed along with a
 * message naming the expected type.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace CommonHelpers
{
    [HDbOrmType]
    [HAsyncStatic]
    [HSyncOnlyDisposable]
    public partial class HSP : HQueryExecContextBase
    {
        /// <summary>
        /// Reads the static field below, so a rename made through SpecifyStatusParameterName is
        /// seen by every later reader on any thread.
        /// </summary>
        [HThreadSafe]
        public static string StatusParameterName => mStatusParameterName;

        [HThreadSafe]
        public static string MessageParameterName => mMessageParameterName;

        [HAsyncStatic, HNotNull]
        public static string ProcedureName => ((HSP)Current).mProcedureName;

        /// <summary>
        /// Default names for the status and message parameters. Both fields are static, so one call
        /// to a Specify method changes them for the whole process, not for a single instance.
        /// </summary>
        static string mStatusParameterName = "status";
        static string mMessageParameterName = "outMessage";

        /// <summary>
        /// Each instance keeps its own procedure name; the static members read it from the current
        /// instance of the calling flow, so instances made on other threads do not replace it.
        /// </summary>
        readonly string mProcedureName;

        /// <summary>
        /// The name is stored as given, with no check for null or empty, and is read later only
        /// through ProcedureName while this instance is Current.
        /// </summary>
        public HSP(string procedureName)
        {
            mProcedureName = procedureName;
        }

        [HAsyncStatic, HOptionalResult]
        public static async Task<List<RSet_Item>> DoReaderCommand_A<RSet_Item>(SqlCommand command) where RSet_Item : new()
        {
            // Awaits the SqlCommand extension of the same name and returns its list unchanged. The
            // three overloads after this one differ only in how the command arrives: as text, as
            // text with parameters, or as a format string with values.
            var result = await command.DoReaderCommand_A<RSet_Item>();
            return result;
        }

        [HAsyncStatic, HOptionalResult]
        public static async Task<List<RSet_Item>> DoReaderCommand_A<RSet_Item>(string commandText) where RSet_Item : new()
        {
            var result = await commandText.DoReaderCommand_A<RSet_Item>();
            return result;
        }

        [HAsyncStatic, HOptionalResult]
        public static async Task<List<RSet_Item>> DoReaderCommand_A<RSet_Item>(string commandText, params SqlParameter[] sqlParams) where RSet_Item : new()
        {
            var result = await commandText.DoReaderCommand_A<RSet_Item>(sqlParams);
            return result;
        }

        [HAsyncStatic, HOptionalResult]
        public static async Task<List<RSet_Item>> DoReaderCommandFmt_A<RSet_Item>(string commandTextFmt, params object[] parameters) where RSet_Item : new()
        {
            var result = await commandTextFmt.DoReaderCommandFmt_A<RSet_Item>(parameters);
            return result;
        }

        [HAsyncStatic, HStrictResult]
        public static async Task<List<RSet_Item>> DoReaderCommandVerify_A<RSet_Item>([HOptional] HSPResultParameters resultParameters, SqlCommand command) where RSet_Item : new()
        {
            // The Verify overloads also hand the result parameters to HSPResult. The trailing !
            // only silences the nullable warning and adds no runtime check, so a null returned by
            // HSPResult still reaches the caller.
            var result = await HSPResult.PerformQueryReaderVerify_A<RSet_Item>(resultParameters, command);
            return result!;
        }

        [HAsyncStatic, HStrictResult]
        public static async Task<List<RSet_Item>> DoReaderCommandVerify_A<RSet_Item>([HOptional] HSPResultParameters resultParameters, string commandText) where RSet_Item : new()
        {
            var result = await HSPResult.PerformQueryReaderVerify_A<RSet_Item>(resultParameters, commandText);
            return result!;
        }

        [HAsyncStatic, HStrictResult]
        public static async Task<List<RSet_Item>> DoReaderCommandVerify_A<RSet_Item>([HOptional] HSPResultParameters resultParameters, string commandText, params SqlParameter[] sqlParams) where RSet_Item : new()
        {
            var result = await HSPResult.PerformQueryReaderVerify_A<RSet_Item>(resultParameters, commandText, sqlParams);
            return result!;
        }

        [HAsyncStatic, HStrictResult]
        public static async Task<List<RSet_Item>> DoReaderCommandVerifyFmt_A<RSet_Item>([HOptional] HSPResultParameters resultParameters, string commandTextFmt, params object[] parameters) where RSet_Item : new()
        {
            var result = await HSPResult.PerformQueryReaderVerifyFmt_A<RSet_Item>(resultParameters, commandTextFmt, parameters);
            return result!;
        }

        [HAsyncStatic, HOptionalResult]
        public static async Task<List<RSet_Item>> DoReaderCommandVerifyN_A<RSet_Item>(HSPResultParameters resultParameters, SqlCommand command) where RSet_Item : new()
        {
            // The N overloads call the N variants of HSPResult and return their result without the
            // ! operator; otherwise they mirror the Verify overloads.
            var result = await HSPResult.PerformQueryReaderVerifyN_A<RSet_Item>(resultParameters, command);
            return result;
        }

        [HAsyncStatic, HOptionalResult]
        public static async Task<List<RSet_Item>> DoReaderCommandVerifyN_A<RSet_Item>(HSPResultParameters resultParameters, string commandText) where RSet_Item : new()
        {
            var result = await HSPResult.PerformQueryReaderVerifyN_A<RSet_Item>(resultParameters, commandText);
            return result;
        }

        [HAsyncStatic, HOptionalResult]
        public static async Task<List<RSet_Item>> DoReaderCommandVerifyN_A<RSet_Item>(HSPResultParameters resultParameters, string commandText, params SqlParameter[] sqlParams) where RSet_Item : new()
        {
            var result = await HSPResult.PerformQueryReaderVerifyN_A<RSet_Item>(resultParameters, commandText, sqlParams);
            return result;
        }

        [HAsyncStatic, HOptionalResult]
        public static async Task<List<RSet_Item>> DoReaderCommandVerifyFmtN_A<RSet_Item>(HSPResultParameters resultParameters, string commandTextFmt, params object[] parameters) where RSet_Item : new()
        {
            var result = await HSPResult.PerformQueryReaderVerifyFmtN_A<RSet_Item>(resultParameters, commandTextFmt, parameters);
            return result;
        }

        /// <summary>
        /// Passes the flag on unchanged; it defaults to false.
        /// </summary>
        [HOptionalResult]
        public static T GetOutputParameterValue<T>(SqlParameter parameter, bool treatNullAsDefaultValue = false)
            => HSPResult.GetOutputParameterValue<T>(parameter, treatNullAsDefaultValue);

        /// <summary>
        /// The command is built for the procedure name of the current HSP instance of this flow.
        /// </summary>
        [HAsyncStatic]
        public static (HSPResultParameters resultParameters, SqlCommand command) PrepareCommand() => HQueryExecContextBase.PrepareCommand(ProcedureName);

        /// <summary>
        /// Reads ProcedureName before building the command, so both PrepareCommand overloads need
        /// an HSP as the flow's Current.
        /// </summary>
        [HAsyncStatic]
        public static (HSPResultParameters resultParameters, SqlCommand command) PrepareCommand(params SqlParameter[] sqlParams) => HQueryExecContextBase.PrepareCommand(ProcedureName, sqlParams);

        /// <summary>
        /// This method and each one through VerifyResultParameters is a one-line pass-through to
        /// the HSPResult method of the same name.
        /// </summary>
        public static HSPResultParameters AddResultParameters(SqlCommand command) => HSPResult.AddResultParameters(command);

        [HOptionalResult]
        public static int RetValue(HSPResultParameters resultParameters) => HSPResult.RetValue(resultParameters);

        [HOptionalResult]
        public static Guid Status(HSPResultParameters resultParameters) => HSPResult.Status(resultParameters);

        [HOptionalResult]
        public static string? OutMessage(HSPResultParameters resultParameters) => HSPResult.OutMessage(resultParameters);

        public static bool Success(HSPResultParameters resultParameters) => HSPResult.Success(resultParameters);

        public static void VerifySuccess(HSPResultParameters resultParameters) => HSPResult.VerifySuccess(resultParameters);

        public static bool HasStatus(HSPResultParameters resultParameters) => HSPResult.HasStatus(resultParameters);

        public static void VerifyStatusEmpty(HSPResultParameters resultParameters) => HSPResult.VerifyStatusEmpty(resultParameters);

        public static void VerifyResultParameters(HSPResultParameters resultParameters) => HSPResult.VerifyResultParameters(resultParameters);

        /// <summary>
        /// Overwrites the shared status name for every instance and thread from then on.
        /// SpecifyMessageParameterName does the same for the message name.
        /// </summary>
        [HThreadSafe]
        public static void SpecifyStatusParameterName(string value)
        {
            mStatusParameterName = value;
        }

        [HThreadSafe]
        public static void SpecifyMessageParameterName(string value)
        {
            mMessageParameterName = value;
        }

        [HAsyncStatic]
        public static List<RSet_Item> VerifyRSet<RSet_Item>([HOptional] List<RSet_Item>? list)
        {
            // A non-null list comes back as the same reference. Only null reaches VerifyFailed,
            // with the item type as the argument, for example typeof(Order) for a List<Order>.
            if (list is null)
            {
                VerifyFailed("Result set type: '{0}', result set is null.", typeof(RSet_Item));
            }
            // If VerifyFailed returns instead of leaving the method, the ! lets null go back to
            // the caller.
            return list!;
        }

        [HAsyncStatic]
        public static List<RSet_Item> VerifyRSet<RSet_Item>([HOptional] List<RSet_Item>? list, int resultSetNo)
        {
            // Adds the result set's position to the arguments; the result classes pass 1 to 5 for
            // List_1 to List_5.
            if (list is null)
            {
                VerifyFailed("Result set type: '{0}', result set no: {1}, result set is null.", typeof(RSet_Item), resultSetNo);
            }
            return list!;
        }

        [HAsyncStatic]
        public static TOutData VerifyOutData<TOutData>([HOptional] TOutData output) where TOutData : class
        {
            if (output is null)
            {
                VerifyFailed("Output datatype: '{0}', result set is null.", typeof(TOutData));
            }
            return output!;
        }
    }
}
