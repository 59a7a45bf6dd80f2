/*
 * Signals that execution reached a branch the surrounding code treats as impossible, such as an
 * unmatched switch case, by raising an assertion failure with a localized message. The caller's
 * assembly is passed on, so RaiseError picks between an exception and a fatal error by that
 * assembly's configuration. The null result lets callers write throw DEAD_BRANCH().
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace CommonHelpers
{
	using SPF = SourcePositionFormatter;

	public static class HAssertionFailure
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static HFakeException DEAD_BRANCH()
		{
			return HAssertion.RaiseError(Assembly.GetCallingAssembly(), Verbose.CODEFLOW_ENTERED_IN_SOME_DEAD_BRANCH);
		}

		private static class Verbose
		{
			public static String CODEFLOW_ENTERED_IN_SOME_DEAD_BRANCH
			{
				get
				{
					String unlocalizedResource = HCommonHlpResources.TryGetString(MethodBase.GetCurrentMethod());
					if (unlocalizedResource != null)
						return unlocalizedResource;

					switch (HInCodeSupportedLanguageSelector.UILanguage)
					{
						case HInCodeSupportedLanguage.English:
							return "Codeflow entered in a some dead branch.";

						case HInCodeSupportedLanguage.Russian:
							return "Выполнение кода программы наткнулось на \"мёртвую ветку\".";
					}

					throw HAssertionFailure.DEAD_BRANCH();
				}
			}
		}
	}
}
