using System.Text;

namespace SqlCatPP
{
	/// <summary>
	/// The system ANSI code page (ANSI-CP) as an encoding. On .NET (unlike .NET Framework)
	/// Encoding.Default is UTF-8, so the code page comes from the code-pages provider: the system
	/// ANSI code page on Windows; elsewhere, where there is none, Windows-1252, the code page that
	/// the kernel32 stand-in (stubs/win32) takes for CP_ACP.
	/// </summary>
	static class AnsiCodePage
	{
		public static Encoding Encoding
		{
			get { return CodePagesEncodingProvider.Instance.GetEncoding(0) ?? CodePagesEncodingProvider.Instance.GetEncoding(1252); }
		}
	}
}
