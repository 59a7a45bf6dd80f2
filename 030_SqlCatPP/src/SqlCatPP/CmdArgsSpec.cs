/*
 * Defines the full option names of the SqlCatPP parameters as compile-time strings built with
 * nameof, so each name tracks its identifier, plus the enum for where set-var comments may be
 * inserted.
 */
using CommonHelpers;
using Generated = SqlCatPP.GeneratedParams; // the "SqlCatPP.Generated.*" option group

namespace SqlCatPP
{
	/// <summary>
	/// Each name has the form SqlCatPP.Generated.&lt;member&gt;; for example, FolderPath yields
	/// "SqlCatPP.Generated.FolderPath", because nameof of a using alias gives the alias name, not
	/// the target type's name.
	/// </summary>
	public static class GenParamFullNames
	{
		public const string GenerationOn = nameof(SqlCatPP) + "." + nameof(Generated) + "." + nameof(GenerationOn);
		public const string FolderPath = nameof(SqlCatPP) + "." + nameof(Generated) + "." + nameof(FolderPath);
		public const string CleanAllSQL = nameof(SqlCatPP) + "." + nameof(Generated) + "." + nameof(CleanAllSQL);
		public const string OrderedWithCleanup = nameof(SqlCatPP) + "." + nameof(Generated) + "." + nameof(OrderedWithCleanup);
		public const string OrderHeadingChar = nameof(SqlCatPP) + "." + nameof(Generated) + "." + nameof(OrderHeadingChar);
		public const string EmbedFileNamesToOrder = nameof(SqlCatPP) + "." + nameof(Generated) + "." + nameof(EmbedFileNamesToOrder);
		public const string RestoreDateIfSameContent = nameof(SqlCatPP) + "." + nameof(Generated) + "." + nameof(RestoreDateIfSameContent);
	}

	/// <summary>
	/// These names have no group segment, so OutputFileName yields "SqlCatPP.OutputFileName";
	/// renaming a constant changes the option string it stands for.
	/// </summary>
	public static class ParamFullNames
	{
		public const string InsertSetVarComments = nameof(SqlCatPP) + "." + nameof(InsertSetVarComments);
		public const string UnfoldEnvironmentVars = nameof(SqlCatPP) + "." + nameof(UnfoldEnvironmentVars);
		public const string ProcessDirectives = nameof(SqlCatPP) + "." + nameof(ProcessDirectives);
		public const string OrderListErrorAsWarn = nameof(SqlCatPP) + "." + nameof(OrderListErrorAsWarn);
		public const string AllowEmptyResult = nameof(SqlCatPP) + "." + nameof(AllowEmptyResult);
		public const string DefaultInputEncodingUTF8 = nameof(SqlCatPP) + "." + nameof(DefaultInputEncodingUTF8);
		public const string CheckInputForANSI = nameof(SqlCatPP) + "." + nameof(CheckInputForANSI);
		public const string OutputAsANSI = nameof(SqlCatPP) + "." + nameof(OutputAsANSI);
		public const string OutputFolderPath = nameof(SqlCatPP) + "." + nameof(OutputFolderPath);
		public const string OutputFileName = nameof(SqlCatPP) + "." + nameof(OutputFileName);
	}

	/// <summary>
	/// Members after None are numbered implicitly, so ScriptAnalisys is 1 and Anywhere is 2.
	/// </summary>
	internal enum SetVarCommentInclusion : int { None = 0, ScriptAnalisys, Anywhere }
}
