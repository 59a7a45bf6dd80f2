namespace SqlCatPP
{
	/// <summary>
	/// The static console calls of SqlCatPP: CommonHelpers.2 holds them as instance members of
	/// its standard console (HConsole.StdConIO), so each one hands on to that console. A single
	/// string is printed as it is; a format string takes the parameters.
	/// </summary>
	static class HConsole
	{
		static CommonHelpers.HConsole CON { get { return CommonHelpers.HConsole.StdConIO; } }

		public static void Print(string str) { CON.Print(str); }
		public static void PrintIntensive(string str) { CON.PrintIntensive(str); }
		public static void PrintIntensive(string format, params object[] parameters) { CON.PrintIntensive(format, parameters); }
		public static void PrintExpressive(string str) { CON.PrintExpressive(str); }
		public static void PrintExpressive(string format, params object[] parameters) { CON.PrintExpressive(format, parameters); }
		public static void PrintFaint(string format, params object[] parameters) { CON.PrintFaint(format, parameters); }
	}
}
