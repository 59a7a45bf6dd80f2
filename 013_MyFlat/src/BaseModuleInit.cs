/*
 * Provides a module initialization hook whose body does nothing.
 */
using CommonHelpers;
using Microsoft.VisualBasic;
using System.Diagnostics.CodeAnalysis;
using MyFlat.Base;

namespace MyFlat
{
	/// <summary>
	/// Initialize may be called repeatedly without any effect.
	/// </summary>
	public static class BaseModuleInit
	{
		/// <summary>
		/// Инициализация модуля.
		/// </summary>
		public static void Initialize()
		{
		}
	}
}
