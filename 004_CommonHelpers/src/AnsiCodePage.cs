using System.Text;

namespace CommonHelpers
{
	/// <summary>
	/// The system ANSI code page (ANSI-CP) as an encoding: what Encoding.Default is on .NET Framework,
	/// which the programs were written for (on .NET, Encoding.Default is UTF-8). There it comes from the
	/// code-pages provider: the system ANSI code page on Windows; elsewhere, where there is none,
	/// Windows-1252, the code page that the kernel32 stand-in (stubs/win32) takes for CP_ACP.
	/// </summary>
	public static class AnsiCodePage
	{
		public static Encoding Encoding
		{
#if NETFRAMEWORK
			get { return Encoding.Default; }
#else
			get { return CodePagesEncodingProvider.Instance.GetEncoding(0) ?? CodePagesEncodingProvider.Instance.GetEncoding(1252); }
#endif
		}
	}
}
