/*
 * Builds EXmlConfiguration values either from a formatted message or from an exception whose
 * message is reflowed into indented, tag-per-line text. One specific assembly-load failure message
 * is swapped for prepared message, steps and XML text taken from CClr_corehost_c3b4.
 */
using System;

using static bratalio.xml_utility;
using static bratalio.io_utility;

//*************************************************************************************************************

namespace bratalio
{
	//*********************************************************************************************************
	//*********************************************************************************************************

	public static class e_xml_configuration
	{
	//*********************************************************************************************************
	//*********************************************************************************************************

	#region PublicMethods

	//********************************************************************
	/// <exception cref="ArgumentNullException"></exception>
	public static EXmlConfiguration New(string messageFmt,
		params object[] args)
	{
		var @this = EXmlConfiguration.New(messageFmt, args);

		// When the built instance reports is_exception_pattern, it is discarded and replaced by
		// one built with a null message and null xml.
		if(@this.is_exception_pattern==true)
		{ @this = EXmlConfiguration.New(null!, xml: null!); }

		return @this;
	}

	//********************************************************************
	/// <exception cref="ArgumentNullException"></exception>
	public static EXmlConfiguration New(Exception error)
	{
		if(error is null)
		{ f_e.argument_null(nameof(error)); }

		string message;
		string xml;

		// Matched by prefix against the full text, so any change in the wording of this load
		// failure sends it down the generic branch.
		if(error.Message.StartsWith("Could not load file or assembly "
		+ "'System.Runtime.Serialization.Formatters.Soap,"
		+ " Version=0.0.0.0, Culture=neutral,"
		+ " PublicKeyToken=b77a5c561934e089'. Could not find or load a specific file. (0x80131042)"))
		{
			message = CClr_corehost_c3b4.MSG
				+ NL+ NL+ CClr_corehost_c3b4.Steps;
			xml = CClr_corehost_c3b4.XML;
		}
		else
		{
			message = error.Message;

			// The indent grows with the square root of the message size in thousands: 500
			// characters give 1, 3500 give sqrt(4) = 2, and 8000 give sqrt(9) = 3.
			int tabSz = 1 + (error.Message.Length / 1000);
			tabSz = (int)Math.Sqrt(tabSz);

			// Breaks the text after every '>' and before every "</" so that each tag starts a
			// line, turns tabs into _4space, replaces LR by LF and drops L, then indents the
			// lines.
			xml = error.Message
				.Replace(">", ">"+LF, StringComparison.Ordinal)
				.Replace("</", LF+"</", StringComparison.Ordinal)
				.Replace("\t", _4space, StringComparison.Ordinal)
				.Replace(LR, LF, StringComparison.Ordinal)
				.Replace(L, "", StringComparison.Ordinal)
				.IndentLines(tabSz: tabSz);

			 // The reflowed text is appended after the original message, so the message carries
			 // both forms.
			 message += NL+NLL+xml;
		}

		return EXmlConfiguration.New(message, xml);
	}
	#endregion
	//*********************************************************************************************************
	//*********************************************************************************************************
	}
}
