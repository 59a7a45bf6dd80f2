/*
 * Builds ComponentResourceKeys owned by UXWinResources from the name HPropertyInfo gives a getter,
 * trimming a trailing "Key": "BrushKey" becomes "Brush".
 */
using CommonHelpers;
using System;
using System.Reflection;
using System.Windows;

namespace UserWin
{
	public static class UXWinResources
	{
		static UXWinResources()
		{
			UserWin_Library.Access();
		}

		public static ComponentResourceKey CreateKey(MethodBase getMethod)
		{
			string key = HPropertyInfo.ExtractNameByGetMethod(getMethod);
			return new ComponentResourceKey(typeof(UXWinResources), key.EndsWith("Key") ? key.Substring(0, key.Length - 3) : key);
		}
	}
}
