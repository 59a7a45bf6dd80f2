using System;

namespace CommonHelpers
{
	public static partial class HEnvironment
	{
		/// <summary>
		/// The operating system the process runs on (platform and version).
		/// </summary>
		public static OperatingSystem OSVersion => Environment.OSVersion;
	}
}
