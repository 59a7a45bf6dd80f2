/*
 * Writes formatted blocks to the console for an HConsole instance: caption lines framed by
 * repeated characters, full-width splitter lines, two-column caption/value lists, and text whose
 * line break is left pending. Most public overloads only fill in defaults (false for blank lines,
 * null for colors and characters) and forward to one of a few wider methods: PrintHeaderFooter,
 * PrintSplitter, PrintWithNewLineInBuffer(bool, ...) and the nine-parameter PrintAlignedList.
 * Widths, characters and colors are read from instance properties at call time, so changing them
 * affects the next call. Format-string overloads run string.Format before forwarding. Multi-line
 * blocks are written while holding _InstanceSyncRoot_, so their lines stay together against other
 * output that takes the same lock.
 */
using System;

using CommonHelpers;

namespace CommonHelpers
{
 #pragma warning disable 1591

public partial class HConsole
{
	/// <summary>
	/// Uses flushPrevious false, so _IgnoreFlushPendingNewLine_ is set while this text is written.
	/// </summary>
	public void PrintWithNewLineInBuffer(ConsoleColor? color, string str)
	{
		PrintWithNewLineInBuffer(false, color, str);
	}

	/// <summary>
	/// Goes through the formatted overload with flushPrevious false, so string.Format runs first; a
	/// null stringFmt fails there with ArgumentNullException rather than in the null check on the
	/// text.
	/// </summary>
	public void PrintWithNewLineInBuffer(ConsoleColor? color, string stringFmt, params object[] parameters)
	{
		PrintWithNewLineInBuffer(false, color, stringFmt, parameters);
	}

	/// <summary>
	/// If UsePendingNewLine is off, this is a plain Print. Otherwise it writes with Output and then
	/// sets _PendingNewLine_ from the cursor position, leaving that flag for later output on this
	/// instance to act on.
	/// </summary>
	public void PrintWithNewLineInBuffer(bool flushPrevious, ConsoleColor? color, string str)
	{
		// Checked before the lock is taken, so a null string throws without changing
		// _PendingNewLine_ or _IgnoreFlushPendingNewLine_.
		HArgChecking.VerifyNotNull(str);
		
		// Keeps the flag change, the write and the _PendingNewLine_ update together, so another
		// call that takes this lock cannot run while _IgnoreFlushPendingNewLine_ is set for a
		// write it did not make.
		lock (_InstanceSyncRoot_)
		{
			if (!UsePendingNewLine)
			{
				Print(color, str);
				return;
			}

			// flushPrevious true leaves the flag false; flushPrevious false sets it true, but only
			// for the Output call below.
			_IgnoreFlushPendingNewLine_ = !flushPrevious;
			try
			{
				Output(color, str);
				// The || short-circuits, so Console.CursorLeft is read only in native visual mode.
				// There the flag ends false only when the cursor is back at column 0 after the
				// write, for example text that exactly filled the row. Outside that mode the flag
				// is always set true.
				_PendingNewLine_ = !IsInNativeVisualMode || Console.CursorLeft != 0;
			}
			finally
			{
				// Runs even if Output throws, so _IgnoreFlushPendingNewLine_ never stays set past
				// this call.
				_IgnoreFlushPendingNewLine_ = false;
			}
		}
	}

	public void PrintWithNewLineInBuffer(bool flushPrevious, ConsoleColor? color, string stringFmt, params object[] parameters)
	{
		// Formatting happens outside the lock and before the null check, so a bad format string or
		// argument index throws before anything is written.
		PrintWithNewLineInBuffer(flushPrevious, color, string.Format(stringFmt, parameters));
	}

	/// <summary>
	/// Footers pass footer true: the caption line comes first and a rule line follows it. Each
	/// footer and header family has six overloads that differ only in which blank-line flags they
	/// expose, defaulting the rest to false.
	/// </summary>
	public void PrintFooter(string caption)
	{
		PrintHeaderFooter(HeaderFooterType.Normal, true, false, false, caption);
	}

	public void PrintFooter(string captionFmt, params object[] parameters)
	{
		PrintHeaderFooter(HeaderFooterType.Normal, true, false, false, captionFmt, parameters);
	}

	public void PrintFooter(bool insertPrecedingBlankLine, string caption)
	{
		PrintHeaderFooter(HeaderFooterType.Normal, true, insertPrecedingBlankLine, false, caption);
	}

	public void PrintFooter(bool insertPrecedingBlankLine, string captionFmt, params object[] parameters)
	{
		PrintHeaderFooter(HeaderFooterType.Normal, true, insertPrecedingBlankLine, false, captionFmt, parameters);
	}

	public void PrintFooter(bool insertPrecedingBlankLine, bool insertPosteriorBlankLine, string caption)
	{
		PrintHeaderFooter(HeaderFooterType.Normal, true, insertPrecedingBlankLine, insertPosteriorBlankLine, caption);
	}

	public void PrintFooter(bool insertPrecedingBlankLine, bool insertPosteriorBlankLine, string captionFmt, params object[] parameters)
	{
		PrintHeaderFooter(HeaderFooterType.Normal, true, insertPrecedingBlankLine, insertPosteriorBlankLine, captionFmt, parameters);
	}

	/// <summary>
	/// Same shape as the normal footer, but PrintHeaderFooter swaps in ShallowHeaderFooterColor and
	/// ShallowHeaderFooterChar.
	/// </summary>
	public void PrintShallowFooter(string caption)
	{
		PrintHeaderFooter(HeaderFooterType.Shallow, true, false, false, caption);
	}

	public void PrintShallowFooter(string captionFmt, params object[] parameters)
	{
		PrintHeaderFooter(HeaderFooterType.Shallow, true, false, false, captionFmt, parameters);
	}

	public void PrintShallowFooter(bool insertPrecedingBlankLine, string caption)
	{
		PrintHeaderFooter(HeaderFooterType.Shallow, true, insertPrecedingBlankLine, false, caption);
	}

	public void PrintShallowFooter(bool insertPrecedingBlankLine, string captionFmt, params object[] parameters)
	{
		PrintHeaderFooter(HeaderFooterType.Shallow, true, insertPrecedingBlankLine, false, captionFmt, parameters);
	}

	public void PrintShallowFooter(bool insertPrecedingBlankLine, bool insertPosteriorBlankLine, string caption)
	{
		PrintHeaderFooter(HeaderFooterType.Shallow, true, insertPrecedingBlankLine, insertPosteriorBlankLine, caption);
	}

	public void PrintShallowFooter(bool insertPrecedingBlankLine, bool insertPosteriorBlankLine, string captionFmt, params object[] parameters)
	{
		PrintHeaderFooter(HeaderFooterType.Shallow, true, insertPrecedingBlankLine, insertPosteriorBlankLine, captionFmt, parameters);
	}

	/// <summary>
	/// Title footers look like normal footers (caption then one rule), drawn with the title color
	/// and character; only title headers get the extra rule.
	/// </summary>
	public void PrintTitleFooter(string caption)
	{
		PrintHeaderFooter(HeaderFooterType.Title, true, false, false, caption);
	}

	public void PrintTitleFooter(string captionFmt, params object[] parameters)
	{
		PrintHeaderFooter(HeaderFooterType.Title, true, false, false, captionFmt, parameters);
	}

	public void PrintTitleFooter(bool insertPrecedingBlankLine, string caption)
	{
		PrintHeaderFooter(HeaderFooterType.Title, true, insertPrecedingBlankLine, false, caption);
	}

	public void PrintTitleFooter(bool insertPrecedingBlankLine, string captionFmt, params object[] parameters)
	{
		PrintHeaderFooter(HeaderFooterType.Title, true, insertPrecedingBlankLine, false, captionFmt, parameters);
	}

	public void PrintTitleFooter(bool insertPrecedingBlankLine, bool insertPosteriorBlankLine, string caption)
	{
		PrintHeaderFooter(HeaderFooterType.Title, true, insertPrecedingBlankLine, insertPosteriorBlankLine, caption);
	}

	public void PrintTitleFooter(bool insertPrecedingBlankLine, bool insertPosteriorBlankLine, string captionFmt, params object[] parameters)
	{
		PrintHeaderFooter(HeaderFooterType.Title, true, insertPrecedingBlankLine, insertPosteriorBlankLine, captionFmt, parameters);
	}

	/// <summary>
	/// Headers pass footer false: a rule line is printed above the caption, and none below for the
	/// Normal and Shallow types.
	/// </summary>
	public void PrintHeader(string caption)
	{
		PrintHeaderFooter(HeaderFooterType.Normal, false, false, false, caption);
	}

	public void PrintHeader(string captionFmt, params object[] parameters)
	{
		PrintHeaderFooter(HeaderFooterType.Normal, false, false, false, captionFmt, parameters);
	}

	public void PrintHeader(bool insertPrecedingBlankLine, string caption)
	{
		PrintHeaderFooter(HeaderFooterType.Normal, false, insertPrecedingBlankLine, false, caption);
	}

	public void PrintHeader(bool insertPrecedingBlankLine, string captionFmt, params object[] parameters)
	{
		PrintHeaderFooter(HeaderFooterType.Normal, false, insertPrecedingBlankLine, false, captionFmt, parameters);
	}

	public void PrintHeader(bool insertPrecedingBlankLine, bool insertPosteriorBlankLine, string caption)
	{
		PrintHeaderFooter(HeaderFooterType.Normal, false, insertPrecedingBlankLine, insertPosteriorBlankLine, caption);
	}

	public void PrintHeader(bool insertPrecedingBlankLine, bool insertPosteriorBlankLine, string captionFmt, params object[] parameters)
	{
		PrintHeaderFooter(HeaderFooterType.Normal, false, insertPrecedingBlankLine, insertPosteriorBlankLine, captionFmt, parameters);
	}

	public void PrintShallowHeader(string caption)
	{
		PrintHeaderFooter(HeaderFooterType.Shallow, false, false, false, caption);
	}

	public void PrintShallowHeader(string captionFmt, params object[] parameters)
	{
		PrintHeaderFooter(HeaderFooterType.Shallow, false, false, false, captionFmt, parameters);
	}

	public void PrintShallowHeader(bool insertPrecedingBlankLine, string caption)
	{
		PrintHeaderFooter(HeaderFooterType.Shallow, false, insertPrecedingBlankLine, false, caption);
	}

	public void PrintShallowHeader(bool insertPrecedingBlankLine, string captionFmt, params object[] parameters)
	{
		PrintHeaderFooter(HeaderFooterType.Shallow, false, insertPrecedingBlankLine, false, captionFmt, parameters);
	}

	public void PrintShallowHeader(bool insertPrecedingBlankLine, bool insertPosteriorBlankLine, string caption)
	{
		PrintHeaderFooter(HeaderFooterType.Shallow, false, insertPrecedingBlankLine, insertPosteriorBlankLine, caption);
	}

	public void PrintShallowHeader(bool insertPrecedingBlankLine, bool insertPosteriorBlankLine, string captionFmt, params object[] parameters)
	{
		PrintHeaderFooter(HeaderFooterType.Shallow, false, insertPrecedingBlankLine, insertPosteriorBlankLine, captionFmt, parameters);
	}

	/// <summary>
	/// A title header is framed on both sides, giving rule, caption line, rule.
	/// </summary>
	public void PrintTitleHeader(string caption)
	{
		PrintHeaderFooter(HeaderFooterType.Title, false, false, false, caption);
	}

	public void PrintTitleHeader(string captionFmt, params object[] parameters)
	{
		PrintHeaderFooter(HeaderFooterType.Title, false, false, false, captionFmt, parameters);
	}

	public void PrintTitleHeader(bool insertPrecedingBlankLine, string caption)
	{
		PrintHeaderFooter(HeaderFooterType.Title, false, insertPrecedingBlankLine, false, caption);
	}

	public void PrintTitleHeader(bool insertPrecedingBlankLine, string captionFmt, params object[] parameters)
	{
		PrintHeaderFooter(HeaderFooterType.Title, false, insertPrecedingBlankLine, false, captionFmt, parameters);
	}

	public void PrintTitleHeader(bool insertPrecedingBlankLine, bool insertPosteriorBlankLine, string caption)
	{
		PrintHeaderFooter(HeaderFooterType.Title, false, insertPrecedingBlankLine, insertPosteriorBlankLine, caption);
	}

	public void PrintTitleHeader(bool insertPrecedingBlankLine, bool insertPosteriorBlankLine, string captionFmt, params object[] parameters)
	{
		PrintHeaderFooter(HeaderFooterType.Title, false, insertPrecedingBlankLine, insertPosteriorBlankLine, captionFmt, parameters);
	}

	/// <summary>
	/// Picks a color and character by type, shortens the caption so its line fits NormLimitedWidth,
	/// then prints the optional blank line, rule, caption line, rule and blank line in that order.
	/// Which rules appear depends on footer and on whether the type is Title. A null caption fails
	/// at caption.Length before anything is printed.
	/// </summary>
	private void PrintHeaderFooter(HeaderFooterType headerFooterType, bool footer, bool insertPrecedingBlankLine, bool insertPosteriorBlankLine, string caption)
	{
		// There is no case for Normal, so these defaults stand for it and for any other enum value
		// not listed in the switch.
		ConsoleColor? color = HeaderFooterColor;
		char headerFooterChar = HeaderFooterChar;

		switch (headerFooterType)
		{
			case HeaderFooterType.Shallow:
				color = ShallowHeaderFooterColor;
				headerFooterChar = ShallowHeaderFooterChar;
				break;
			case HeaderFooterType.Title:
				color = TitleHeaderFooterColor;
				headerFooterChar = TitleHeaderFooterChar;
				break;
		}

		int normLimitedWidth = NormLimitedWidth;
		// Room left after a padding run and a space on each side. Example: width 80 and padding 3
		// give 80 - (3 + 1) * 2 = 72 characters.
		int limitedCaptionLength = normLimitedWidth - (HeaderFooterPaddingWidth + 1) * 2;
		
		// Substring throws on a negative length, and limitedCaptionLength goes negative when the
		// width is below 2 * (padding + 1). The value is therefore passed through
		// HArith.ConfinePositiveOrZero first.
		if (caption.Length > limitedCaptionLength)
			caption = caption.Substring(0, HArith.ConfinePositiveOrZero(limitedCaptionLength));

		// The width and truncated caption are worked out before the lock; only the printing is
		// serialized.
		lock (_InstanceSyncRoot_)
		{
			if (insertPrecedingBlankLine)
				Print();

			// Only headers get a rule above the caption line.
			if (!footer)
				Print(color, new string(headerFooterChar, normLimitedWidth));

			// Builds "left run, space, caption, space, right run". The right run fills the rest of
			// the width but is never shorter than the padding. Example: width 80, padding 3,
			// caption "Results" (7) gives a right run of 80 - 7 - 3 - 2 = 68, and 3 + 1 + 7 + 1 +
			// 68 = 80. A caption cut to 72 gives a right run of exactly 3. The caption is passed
			// as an argument, not placed in the format string.
			Print
			(
				color,
				"{1} {0} {2}",
				caption,
				new string(headerFooterChar, HeaderFooterPaddingWidth),
				new string(headerFooterChar, Math.Max(normLimitedWidth - caption.Length - HeaderFooterPaddingWidth - 2, HeaderFooterPaddingWidth))
			);

			// Footers of every type and headers of the Title type end with a full-width rule.
			if (footer || headerFooterType == HeaderFooterType.Title)
				Print(color, new string(headerFooterChar, normLimitedWidth));

			if (insertPosteriorBlankLine)
				Print();
		}
	}

	/// <summary>
	/// Formats first, so the caption is truncated only after parameters are substituted.
	/// </summary>
	private void PrintHeaderFooter(HeaderFooterType headerFooterType, bool footer, bool insertPrecedingBlankLine, bool insertPosteriorBlankLine, string captionFmt, object[] parameters)
	{
		PrintHeaderFooter(headerFooterType, footer, insertPrecedingBlankLine, insertPosteriorBlankLine, string.Format(captionFmt, parameters));
	}

	/// <summary>
	/// Plain single splitter. The splitter families map onto the (isShallow, isDouble) pairs
	/// (false, false), (false, true), (true, false) and (true, true).
	/// </summary>
	public void PrintSplitter()
	{
		PrintSplitter(false, false, false, false);
	}

	public void PrintSplitter(bool insertPrecedingBlankLine)
	{
		PrintSplitter(false, false, insertPrecedingBlankLine, false);
	}

	public void PrintSplitter(bool insertPrecedingBlankLine, bool insertPosteriorBlankLine)
	{
		PrintSplitter(false, false, insertPrecedingBlankLine, insertPosteriorBlankLine);
	}

	/// <summary>
	/// isDouble true selects DoubleSplitterChar; the color is still SplitterColor.
	/// </summary>
	public void PrintDoubleSplitter()
	{
		PrintSplitter(false, true, false, false);
	}

	public void PrintDoubleSplitter(bool insertPrecedingBlankLine)
	{
		PrintSplitter(false, true, insertPrecedingBlankLine, false);
	}

	public void PrintDoubleSplitter(bool insertPrecedingBlankLine, bool insertPosteriorBlankLine)
	{
		PrintSplitter(false, true, insertPrecedingBlankLine, insertPosteriorBlankLine);
	}

	/// <summary>
	/// isShallow true switches both the character and the color to the shallow settings.
	/// </summary>
	public void PrintShallowSplitter()
	{
		PrintSplitter(true, false, false, false);
	}

	public void PrintShallowSplitter(bool insertPrecedingBlankLine)
	{
		PrintSplitter(true, false, insertPrecedingBlankLine, false);
	}

	public void PrintShallowSplitter(bool insertPrecedingBlankLine, bool insertPosteriorBlankLine)
	{
		PrintSplitter(true, false, insertPrecedingBlankLine, insertPosteriorBlankLine);
	}

	public void PrintShallowDoubleSplitter()
	{
		PrintSplitter(true, true, false, false);
	}

	public void PrintShallowDoubleSplitter(bool insertPrecedingBlankLine)
	{
		PrintSplitter(true, true, insertPrecedingBlankLine, false);
	}

	public void PrintShallowDoubleSplitter(bool insertPrecedingBlankLine, bool insertPosteriorBlankLine)
	{
		PrintSplitter(true, true, insertPrecedingBlankLine, insertPosteriorBlankLine);
	}

	/// <summary>
	/// The character depends on both flags, while the color depends only on isShallow. Double and
	/// single splitters of the same depth share a color.
	/// </summary>
	private void PrintSplitter(bool isShallow, bool isDouble, bool insertPrecedingBlankLine, bool insertPosteriorBlankLine)
	{
		char splitterChar =
			isShallow
				? isDouble ? ShallowDoubleSplitterChar : ShallowSplitterChar
				: isDouble ? DoubleSplitterChar : SplitterChar;

		lock (_InstanceSyncRoot_)
		{
			if (insertPrecedingBlankLine)
				Print();

			// Uses the same NormLimitedWidth as header and footer rules, so splitters line up with
			// them.
			Print(
				isShallow ? ShallowSplitterColor : SplitterColor,
				new string(splitterChar, NormLimitedWidth)
			);

			if (insertPosteriorBlankLine)
				Print();
		}
	}

	/// <summary>
	/// Forwards to the caption overload with insertBlankLine false.
	/// </summary>
	public void PrintAlignedBulletedList([HOptional] string caption, string[] captions, string[] values)
	{
		PrintAlignedBulletedList(false, caption, captions, values);
	}

	public void PrintAlignedBulletedList(string[] captions, string[] values)
	{
		PrintAlignedBulletedList(false, captions, values);
	}

	public void PrintAlignedBulletedList(string[] captions, string[] values, [HOptional] string pairLigament)
	{
		PrintAlignedBulletedList(false, captions, values, pairLigament);
	}

	public void PrintAlignedBulletedList(string[] captions, ConsoleColor? captionColor, string[] values)
	{
		PrintAlignedBulletedList(false, captions, captionColor, values);
	}

	public void PrintAlignedBulletedList(string[] captions, ConsoleColor? captionColor, string[] values, [HOptional] string pairLigament)
	{
		PrintAlignedBulletedList(false, captions, captionColor, values, pairLigament);
	}

	public void PrintAlignedBulletedList(string[] captions, string[] values, ConsoleColor? valueColor)
	{
		PrintAlignedBulletedList(false, captions, values, valueColor);
	}

	public void PrintAlignedBulletedList(string[] captions, string[] values, ConsoleColor? valueColor, [HOptional] string pairLigament)
	{
		PrintAlignedBulletedList(false, captions, values, valueColor, pairLigament);
	}

	public void PrintAlignedBulletedList(string[] captions, ConsoleColor? captionColor, string[] values, ConsoleColor? valueColor)
	{
		PrintAlignedBulletedList(false, captions, captionColor, values, valueColor);
	}

	public void PrintAlignedBulletedList(string[] captions, ConsoleColor? captionColor, string[] values, ConsoleColor? valueColor, [HOptional] string pairLigament)
	{
		PrintAlignedBulletedList(false, captions, captionColor, values, valueColor, pairLigament);
	}

	/// <summary>
	/// The blank line belongs to the caption: PrintListCaption gets insertBlankLine, and the list
	/// itself gets false, so no blank line appears between the caption and the first item.
	/// </summary>
	public void PrintAlignedBulletedList(bool insertBlankLine, [HOptional] string caption, string[] captions, string[] values)
	{
		PrintListCaption(insertBlankLine, caption);
		PrintAlignedBulletedList(false, captions, values);
	}

	/// <summary>
	/// Nulls fill the caption color, value color, ligament and ligament color. For the value, null
	/// later falls back to ListItemValueColor.
	/// </summary>
	public void PrintAlignedBulletedList(bool insertBlankLine, string[] captions, string[] values)
	{
		PrintAlignedBulletedList(insertBlankLine, captions, null, values, null, null, null);
	}

	public void PrintAlignedBulletedList(bool insertBlankLine, string[] captions, string[] values, [HOptional] string pairLigament)
	{
		PrintAlignedBulletedList(insertBlankLine, captions, null, values, null, pairLigament, null);
	}

	public void PrintAlignedBulletedList(bool insertBlankLine, string[] captions, ConsoleColor? captionColor, string[] values)
	{
		PrintAlignedBulletedList(insertBlankLine, captions, captionColor, values, null, null, null);
	}

	public void PrintAlignedBulletedList(bool insertBlankLine, string[] captions, ConsoleColor? captionColor, string[] values, [HOptional] string pairLigament)
	{
		PrintAlignedBulletedList(insertBlankLine, captions, captionColor, values, null, pairLigament, null);
	}

	public void PrintAlignedBulletedList(bool insertBlankLine, string[] captions, string[] values, ConsoleColor? valueColor)
	{
		PrintAlignedBulletedList(insertBlankLine, captions, null, values, valueColor, null, null);
	}

	public void PrintAlignedBulletedList(bool insertBlankLine, string[] captions, string[] values, ConsoleColor? valueColor, [HOptional] string pairLigament)
	{
		PrintAlignedBulletedList(insertBlankLine, captions, null, values, valueColor, pairLigament, null);
	}

	public void PrintAlignedBulletedList(bool insertBlankLine, string[] captions, ConsoleColor? captionColor, string[] values, ConsoleColor? valueColor)
	{
		PrintAlignedBulletedList(insertBlankLine, captions, captionColor, values, valueColor, null, null);
	}

	public void PrintAlignedBulletedList(bool insertBlankLine, string[] captions, ConsoleColor? captionColor, string[] values, ConsoleColor? valueColor, [HOptional] string pairLigament)
	{
		PrintAlignedBulletedList(insertBlankLine, captions, captionColor, values, valueColor, pairLigament, null);
	}

	/// <summary>
	/// Bulleted lists differ from plain aligned lists only by passing ListItemBulletChar as the
	/// bullet, with a null bullet color.
	/// </summary>
	public void PrintAlignedBulletedList(bool insertBlankLine, string[] captions, ConsoleColor? captionColor, string[] values, ConsoleColor? valueColor, [HOptional] string pairLigament, ConsoleColor? pairLigamentColor)
	{
		PrintAlignedList(insertBlankLine, captions, captionColor, values, valueColor, ListItemBulletChar, null, pairLigament, pairLigamentColor);
	}

	/// <summary>
	/// Plain aligned list overloads mirror the bulleted ones, but leave bulletChar null.
	/// </summary>
	public void PrintAlignedList([HOptional] string caption, string[] captions, string[] values)
	{
		PrintAlignedList(false, caption, captions, values);
	}

	public void PrintAlignedList(string[] captions, string[] values)
	{
		PrintAlignedList(false, captions, values);
	}

	public void PrintAlignedList(string[] captions, string[] values, [HOptional] string pairLigament)
	{
		PrintAlignedList(false, captions, values, pairLigament);
	}

	public void PrintAlignedList(string[] captions, ConsoleColor? captionColor, string[] values)
	{
		PrintAlignedList(false, captions, captionColor, values);
	}

	public void PrintAlignedList(string[] captions, ConsoleColor? captionColor, string[] values, [HOptional] string pairLigament)
	{
		PrintAlignedList(false, captions, captionColor, values, pairLigament);
	}

	public void PrintAlignedList(string[] captions, string[] values, ConsoleColor? valueColor)
	{
		PrintAlignedList(false, captions, values, valueColor);
	}

	public void PrintAlignedList(string[] captions, string[] values, ConsoleColor? valueColor, [HOptional] string pairLigament)
	{
		PrintAlignedList(false, captions, values, valueColor, pairLigament);
	}

	public void PrintAlignedList(string[] captions, ConsoleColor? captionColor, string[] values, ConsoleColor? valueColor)
	{
		PrintAlignedList(false, captions, captionColor, values, valueColor);
	}

	public void PrintAlignedList(string[] captions, ConsoleColor? captionColor, string[] values, ConsoleColor? valueColor, [HOptional] string pairLigament)
	{
		PrintAlignedList(false, captions, captionColor, values, valueColor, pairLigament);
	}

	public void PrintAlignedList(string[] captions, ConsoleColor? captionColor, string[] values, ConsoleColor? valueColor, char? bulletChar, ConsoleColor? bulletColor, [HOptional] string pairLigament, ConsoleColor? pairLigamentColor)
	{
		PrintAlignedList(false, captions, captionColor, values, valueColor, bulletChar, bulletColor, pairLigament, pairLigamentColor);
	}

	/// <summary>
	/// Same order as the bulleted variant: caption, possibly preceded by a blank line, then the
	/// items with no blank line.
	/// </summary>
	public void PrintAlignedList(bool insertBlankLine, [HOptional] string caption, string[] captions, string[] values)
	{
		PrintListCaption(insertBlankLine, caption);
		PrintAlignedList(false, captions, values);
	}

	public void PrintAlignedList(bool insertBlankLine, string[] captions, string[] values)
	{
		// Null bulletChar is what separates this family from the bulleted one.
		PrintAlignedList(insertBlankLine, captions, null, values, null, null, null, null, null);
	}

	public void PrintAlignedList(bool insertBlankLine, string[] captions, string[] values, [HOptional] string pairLigament)
	{
		PrintAlignedList(insertBlankLine, captions, null, values, null, null, null, pairLigament, null);
	}

	public void PrintAlignedList(bool insertBlankLine, string[] captions, ConsoleColor? captionColor, string[] values)
	{
		PrintAlignedList(insertBlankLine, captions, captionColor, values, null, null, null, null, null);
	}

	public void PrintAlignedList(bool insertBlankLine, string[] captions, ConsoleColor? captionColor, string[] values, [HOptional] string pairLigament)
	{
		PrintAlignedList(insertBlankLine, captions, captionColor, values, null, null, null, pairLigament, null);
	}

	public void PrintAlignedList(bool insertBlankLine, string[] captions, string[] values, ConsoleColor? valueColor)
	{
		PrintAlignedList(insertBlankLine, captions, null, values, valueColor, null, null, null, null);
	}

	public void PrintAlignedList(bool insertBlankLine, string[] captions, string[] values, ConsoleColor? valueColor, [HOptional] string pairLigament)
	{
		PrintAlignedList(insertBlankLine, captions, null, values, valueColor, null, null, pairLigament, null);
	}

	public void PrintAlignedList(bool insertBlankLine, string[] captions, ConsoleColor? captionColor, string[] values, ConsoleColor? valueColor)
	{
		PrintAlignedList(insertBlankLine, captions, captionColor, values, valueColor, null, null, null, null);
	}

	public void PrintAlignedList(bool insertBlankLine, string[] captions, ConsoleColor? captionColor, string[] values, ConsoleColor? valueColor, [HOptional] string pairLigament)
	{
		PrintAlignedList(insertBlankLine, captions, captionColor, values, valueColor, null, null, pairLigament, null);
	}

	/// <summary>
	/// Checks the arrays, optionally prints a blank line, then writes one row per index under the
	/// lock. Each row is the caption part, padded to the longest caption, followed by the value.
	/// </summary>
	public void PrintAlignedList(bool insertBlankLine, string[] captions, ConsoleColor? captionColor, string[] values, ConsoleColor? valueColor, char? bulletChar, ConsoleColor? bulletColor, [HOptional] string pairLigament, ConsoleColor? pairLigamentColor)
	{
		HArgChecking.VerifyNotNulls(captions, values);

		HArgChecking.VerifyNotNulls(captions);
		HArgChecking.VerifyNotNulls(values);

		// Validation finishes before any output, so mismatched arrays print nothing, not even the
		// blank line. Example: 3 captions and 2 values throw ArgumentException_IncorrectArguments.
		if (captions.Length != values.Length)
			throw HArgChecking.ArgumentException_IncorrectArguments;

		if (insertBlankLine)
			Print();

		// Computed once over all captions, so every row is padded to the same width and values
		// start in one column. For example, captions "Id" and "Name" give 4.
		int maxCaptionLength = HString.MaxLength(captions);

		// All rows are written under one lock, so they are not interleaved with other output that
		// takes it. The blank line above is printed before the lock is taken.
		lock (_InstanceSyncRoot_)
		{
			for (int x = 0; x < captions.Length; ++x)
			{
				// The last argument is true only when the list has two or more items, and is the
				// same for every row.
				OutputAlignedListItemCaption(
					bulletChar,
					bulletColor,
					HArray.GetAtZeroBasedIndex(captions, x),
					captionColor,
					maxCaptionLength,
					pairLigament,
					pairLigamentColor,
					captions.Length > 1
				);

				// Values are matched to captions by position. A null valueColor falls back to
				// ListItemValueColor for every row.
				Print(valueColor ?? ListItemValueColor, HArray.GetAtZeroBasedIndex(values, x));
			}
		}
	}

	/// <summary>
	/// Dash-aligned bulleted lists forward with insertBlankLine false, like the other families.
	/// </summary>
	public void PrintDashAlignedBulletedList([HOptional] string caption, string[] captions, string[] values)
	{
		PrintDashAlignedBulletedList(false, caption, captions, values);
	}

	public void PrintDashAlignedBulletedList(string[] captions, string[] values)
	{
		PrintDashAlignedBulletedList(false, captions, values);
	}

	public void PrintDashAlignedBulletedList(string[] captions, ConsoleColor? captionColor, string[] values)
	{
		PrintDashAlignedBulletedList(false, captions, captionColor, values);
	}

	public void PrintDashAlignedBulletedList(string[] captions, string[] values, ConsoleColor? valueColor)
	{
		PrintDashAlignedBulletedList(false, captions, values, valueColor);
	}

	public void PrintDashAlignedBulletedList(string[] captions, ConsoleColor? captionColor, string[] values, ConsoleColor? valueColor)
	{
		PrintDashAlignedBulletedList(false, captions, captionColor, values, valueColor);
	}

	public void PrintDashAlignedBulletedList(string[] captions, ConsoleColor? captionColor, string[] values, ConsoleColor? valueColor, ConsoleColor? dashColor)
	{
		PrintDashAlignedBulletedList(false, captions, captionColor, values, valueColor, dashColor);
	}

	/// <summary>
	/// Prints the caption (with its optional blank line) first, then the list with no blank line of
	/// its own.
	/// </summary>
	public void PrintDashAlignedBulletedList(bool insertBlankLine, [HOptional] string caption, string[] captions, string[] values)
	{
		PrintListCaption(insertBlankLine, caption);
		PrintDashAlignedBulletedList(false, captions, values);
	}

	public void PrintDashAlignedBulletedList(bool insertBlankLine, string[] captions, string[] values)
	{
		PrintDashAlignedBulletedList(insertBlankLine, captions, null, values, null);
	}

	public void PrintDashAlignedBulletedList(bool insertBlankLine, string[] captions, ConsoleColor? captionColor, string[] values)
	{
		PrintDashAlignedBulletedList(insertBlankLine, captions, captionColor, values, null);
	}

	public void PrintDashAlignedBulletedList(bool insertBlankLine, string[] captions, string[] values, ConsoleColor? valueColor)
	{
		PrintDashAlignedBulletedList(insertBlankLine, captions, null, values, valueColor);
	}

	public void PrintDashAlignedBulletedList(bool insertBlankLine, string[] captions, ConsoleColor? captionColor, string[] values, ConsoleColor? valueColor)
	{
		PrintDashAlignedBulletedList(insertBlankLine, captions, captionColor, values, valueColor, null);
	}

	/// <summary>
	/// Leaves dashChar null and passes only dashColor on.
	/// </summary>
	public void PrintDashAlignedBulletedList(bool insertBlankLine, string[] captions, ConsoleColor? captionColor, string[] values, ConsoleColor? valueColor, ConsoleColor? dashColor)
	{
		PrintDashAlignedBulletedList(insertBlankLine, captions, captionColor, values, valueColor, null, dashColor);
	}

	/// <summary>
	/// Adds ListItemBulletChar with a null bullet color and passes the dash character and color on
	/// to PrintDashAlignedList.
	/// </summary>
	public void PrintDashAlignedBulletedList(bool insertBlankLine, string[] captions, ConsoleColor? captionColor, string[] values, ConsoleColor? valueColor, char? dashChar, ConsoleColor? dashColor)
	{
		PrintDashAlignedList(insertBlankLine, captions, captionColor, values, valueColor, ListItemBulletChar, null, dashChar, dashColor);
	}

	/// <summary>
	/// Plain dash-aligned overloads forward with insertBlankLine false and keep the rest of their
	/// arguments in order.
	/// </summary>
	public void PrintDashAlignedList([HOptional] string caption, string[] captions, string[] values)
	{
		PrintDashAlignedList(false, caption, captions, values);
	}

	public void PrintDashAlignedList(string[] captions, string[] values)
	{
		PrintDashAlignedList(false, captions, values);
	}

	public void PrintDashAlignedList(string[] captions, ConsoleColor? captionColor, string[] values)
	{
		PrintDashAlignedList(false, captions, captionColor, values);
	}

	public void PrintDashAlignedList(string[] captions, string[] values, ConsoleColor? valueColor)
	{
		PrintDashAlignedList(false, captions, values, valueColor);
	}

	public void PrintDashAlignedList(string[] captions, ConsoleColor? captionColor, string[] values, ConsoleColor? valueColor)
	{
		PrintDashAlignedList(false, captions, captionColor, values, valueColor);
	}

	/// <summary>
	/// The dash color is the only extra setting over the four-array overload above.
	/// </summary>
	public void PrintDashAlignedList(string[] captions, ConsoleColor? captionColor, string[] values, ConsoleColor? valueColor, ConsoleColor? dashColor)
	{
		PrintDashAlignedList(false, captions, captionColor, values, valueColor, dashColor);
	}
}

#pragma warning restore 1591
}
