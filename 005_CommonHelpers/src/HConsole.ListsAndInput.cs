using System;

namespace CommonHelpers {
    public partial class HConsole {

        #region PrintDashAlignedList

        /// <summary>
        /// Method to print a heading and a dash-aligned list, both with default colors.
        /// </summary>
        /// <param name="insertBlankLine">If true, a blank line will be inserted before the caption.</param>
        /// <param name="caption">An optional item thet will be printed before the list, as an indication of list contents.</param>
        /// <param name="captions">Strings that appear as item captions.</param>
        /// <param name="values">Strings that appear as item values.</param>
        public void PrintDashAlignedList(Boolean insertBlankLine, [HOptional] String caption, String[] captions, String[] values) {
            PrintListCaption(insertBlankLine, caption);
            // Passes false because PrintListCaption has already handled the blank line. Passing
            // insertBlankLine again would print a second blank line between the caption and the
            // list.
            PrintDashAlignedList(false, captions, values);
        }

        /// <summary>
        /// Method to print a dash-aligned list, optionally preceded by a blank line.
        /// </summary>
        /// <param name="insertBlankLine">If true, an empty line will be printed before the list.</param>
        /// <param name="captions">An array of strings that appear as item captions.</param>
        /// <param name="values">An array of strings that appear as item values.</param>
        public void PrintDashAlignedList(Boolean insertBlankLine, String[] captions, String[] values) {
            // Null colors and bullet mean the defaults resolved in the full overload. A null dash
            // char means ListItemDashChar.
            PrintDashAlignedList(insertBlankLine, captions, null, values, null, null, null, null, null);
		}

        /// <summary>
        /// Method to print a dash-aligned list, optionally preceded by a blank line.
        /// </summary>
        /// <param name="insertBlankLine">If true, an empty line will be printed before the list.</param>
        /// <param name="captions">An array of strings that appear as item captions.</param>
        /// <param name="captionColor">The color with which all caption strings are written.  If null, the default color for item captions will be used.</param>
        /// <param name="values">An array of strings that appear as item values.</param>
        public void PrintDashAlignedList(Boolean insertBlankLine, String[] captions, ConsoleColor? captionColor, 
                                             String[] values) {
            // Only the caption color is set. The bullet stays null, so no bullet is printed.
            PrintDashAlignedList(insertBlankLine, captions, captionColor, values, null, null, null, null, null);
		}

        /// <summary>
        /// Method to print a dash-aligned list, optionally preceded by a blank line.
        /// </summary>
        /// <param name="insertBlankLine">If true, an empty line will be printed before the list.</param>
        /// <param name="captions">An array of strings that appear as item captions.</param>
        /// <param name="values">An array of strings that appear as item values.</param>
        /// <param name="valueColor">The color with which all value strings are written.  If null, the default color for item values will be used.</param>
        public void PrintDashAlignedList(Boolean insertBlankLine, String[] captions, 
                                             String[] values, ConsoleColor? valueColor) {
            // Only the value color is set. The bullet stays null, so no bullet is printed.
            PrintDashAlignedList(insertBlankLine, captions, null, values, valueColor, null, null, null, null);
		}

        /// <summary>
        /// Method to print a dash-aligned list, optionally preceded by a blank line.
        /// </summary>
        /// <param name="insertBlankLine">If true, an empty line will be printed before the list.</param>
        /// <param name="captions">An array of strings that appear as item captions.</param>
        /// <param name="captionColor">The color with which all caption strings are written.  If null, the default color for item captions will be used.</param>
        /// <param name="values">An array of strings that appear as item values.</param>
        /// <param name="valueColor">The color with which all value strings are written.  If null, the default color for item values will be used.</param>
        public void PrintDashAlignedList(Boolean insertBlankLine, String[] captions, ConsoleColor? captionColor, 
                                             String[] values, ConsoleColor? valueColor) {
            // The bullet and dash arguments are left null, so no bullet is printed and the default
            // dash is used.
            PrintDashAlignedList(insertBlankLine, captions, captionColor, values, valueColor, null, null, null, null);
        }

        /// <summary>
        /// Method to print a dash-aligned list, optionally preceded by a blank line.
        /// </summary>
        /// <param name="insertBlankLine">If true, an empty line will be printed before the list.</param>
        /// <param name="captions">An array of strings that appear as item captions.</param>
        /// <param name="captionColor">The color with which all caption strings are written.  If null, the default color for item captions will be used.</param>
        /// <param name="values">An array of strings that appear as item values.</param>
        /// <param name="valueColor">The color with which all value strings are written.  If null, the default color for item values will be used.</param>
        /// <param name="dashColor">The color with which all dash strings are written.  If null, the default color for dashes in dash-aligned items will be used.</param>
        public void PrintDashAlignedList(Boolean insertBlankLine, String[] captions, ConsoleColor? captionColor,
                                             String[] values, ConsoleColor? valueColor, ConsoleColor? dashColor) {
            // The dash color is forwarded in the last slot. The bullet and the dash char stay at
            // their defaults.
            PrintDashAlignedList(insertBlankLine, captions, captionColor, values, valueColor, null, null, null, dashColor);
        }

        /// <summary>
        /// Method to print a dash-aligned list, optionally preceded by a blank line.
        /// </summary>
        /// <param name="insertBlankLine">If true, an empty line will be printed before the list.</param>
        /// <param name="captions">An array of strings that appear as item captions.</param>
        /// <param name="captionColor">The color with which all caption strings are written.  If null, the default color for item captions will be used.</param>
        /// <param name="values">An array of strings that appear as item values.</param>
        /// <param name="valueColor">The color with which all value strings are written.  If null, the default color for item values will be used.</param>
        /// <param name="bulletChar">A character that will be printed before each caption, serving as a "bullet symbol".</param>
        /// <param name="bulletColor">The color with which all bullets are written.  If null, the default bullet color for list items will be used.</param>
        /// <param name="dashChar">A character that will be printed after each caption, and repeated in sufficient occurrences that all value start at equal columns (i.e. characters from the left).  Typically the same as the "bullet character" in non-numbered or non-equation list items.</param>
        /// <param name="dashColor">The color with which all dash strings are written.If null, the default color for the dashes in dash-aligned list items; typically the same as the "bullet color" in non-numbered or non-equation list items.</param>
        public void PrintDashAlignedList(Boolean insertBlankLine, String[] captions, ConsoleColor? captionColor,
                                     String[] values, ConsoleColor? valueColor, char? bulletChar, ConsoleColor? bulletColor,
                                     char? dashChar, ConsoleColor? dashColor) {
            // Both arrays are dereferenced below, so nulls are refused up front rather than
            // failing partway through a list.
            HArgChecking.VerifyNotNulls(captions, values);
            HArgChecking.VerifyNotNulls(captions);
            HArgChecking.VerifyNotNulls(values);

            // Captions and values are paired by index, so arrays of different lengths are rejected
            // before anything is printed.
            if (captions.Length != values.Length)
                throw HArgChecking.ArgumentException_IncorrectArguments;

            if (insertBlankLine)
                Print();

            // The widest caption sets the alignment column for every item. It is measured once,
            // before any output, so that all rows share it.
            int maxLength = HString.MaxLength(captions);

            // Holds the instance lock for the whole list, so rows from other output on this
            // instance that takes the same lock cannot interleave between items. The nested lock
            // in OutputDashAlignedListItemCaption is taken by the same thread, and C# locks are
            // reentrant.
            lock (_InstanceSyncRoot_) {
                for (int x = 0 ; x < captions.Length ; x++) {
                    // Writes the bullet, caption and dashes, but no line end. The value printed
                    // next finishes the row.
                    OutputDashAlignedListItemCaption(bulletChar, bulletColor, HArray.GetAtZeroBasedIndex(captions, x), captionColor, maxLength,
                                                     dashChar, dashColor);
                    // Print ends the line that the caption part left open. A null valueColor falls
                    // back to ListItemValueColor.
                    Print(valueColor ?? ListItemValueColor, HArray.GetAtZeroBasedIndex(values, x));
                }
            }
        }

        #endregion

        #region PrintEquationBulletedList

        /// <summary>
        /// Method to print a heading and a bulleted list, both with default colors.
        /// </summary>
        /// <param name="caption">An optional item thet will be printed before the list, as an indication of list contents.</param>
        /// <param name="captions">Strings that appear as item captions.</param>
        /// <param name="values">Strings that appear as item values.</param>
        public void PrintEquationBulletedList([HOptional] String caption, String[] captions, String[] values) {
            // Forwards with no blank line before the heading.
            PrintEquationBulletedList(false, caption, captions, values);
        }

        /// <summary>
        /// Method to print a bulleted list.
        /// </summary>
        /// <param name="captions">An array of strings that appear as item captions.</param>
        /// <param name="values">An array of strings that appear as item values.</param>
        public void PrintEquationBulletedList(String[] captions, String[] values) {
            // Forwards with no blank line.
            PrintEquationBulletedList(false, captions, values);
        }

        /// <summary>
        /// Method to print a bulleted list.
        /// </summary>
        /// <param name="captions">An array of strings that appear as item captions.</param>
        /// <param name="captionColor">The color with which all caption strings are written.  If null, the default color for item captions will be used.</param>
        /// <param name="values">An array of strings that appear as item values.</param>
        public void PrintEquationBulletedList(String[] captions, ConsoleColor? captionColor, 
                                             String[] values) {
            PrintEquationBulletedList(false, captions, captionColor, values);
        }

        /// <summary>
        /// Method to print a bulleted list.
        /// </summary>
        /// <param name="captions">An array of strings that appear as item captions.</param>
        /// <param name="values">An array of strings that appear as item values.</param>
        /// <param name="valueColor">The color with which all value strings are written.  If null, the default color for item values will be used.</param>
        public void PrintEquationBulletedList(String[] captions, 
                                             String[] values, ConsoleColor? valueColor) {
            PrintEquationBulletedList(false, captions, values, valueColor);
        }

        /// <summary>
        /// Method to print a bulleted list.
        /// </summary>
        /// <param name="captions">An array of strings that appear as item captions.</param>
        /// <param name="captionColor">The color with which all caption strings are written.  If null, the default color for item captions will be used.</param>
        /// <param name="values">An array of strings that appear as item values.</param>
        /// <param name="valueColor">The color with which all value strings are written.  If null, the default color for item values will be used.</param>
        public void PrintEquationBulletedList(String[] captions, ConsoleColor? captionColor, 
                                             String[] values, ConsoleColor? valueColor) {
            PrintEquationBulletedList(false, captions, captionColor, values, valueColor);
        }

        /// <summary>
        /// Method to print a bulleted list.
        /// </summary>
        /// <param name="captions">An array of strings that appear as item captions.</param>
        /// <param name="captionColor">The color with which all caption strings are written.  If null, the default color for item captions will be used.</param>
        /// <param name="values">An array of strings that appear as item values.</param>
        /// <param name="valueColor">The color with which all value strings are written.  If null, the default color for item values will be used.</param>
        /// <param name="equationLigamentColor">The color in which the equation ligaments will be printed. If null, the default color for equation ligaments will be used.</param>
        public void PrintEquationBulletedList(String[] captions, ConsoleColor? captionColor, 
                                             String[] values, ConsoleColor? valueColor, ConsoleColor? equationLigamentColor) {
            PrintEquationBulletedList(false, captions, captionColor, values, valueColor, equationLigamentColor);
        }
        
        /// <summary>
        /// Method to print a heading and a bulleted list, both with default colors.
        /// </summary>
        /// <param name="insertBlankLine">If true, a blank line will be inserted before the caption.</param>
        /// <param name="caption">An optional item thet will be printed before the list, as an indication of list contents.</param>
        /// <param name="captions">Strings that appear as item captions.</param>
        /// <param name="values">Strings that appear as item values.</param>
        public void PrintEquationBulletedList(Boolean insertBlankLine, [HOptional] String caption, String[] captions, String[] values) {
            PrintListCaption(insertBlankLine, caption);
            // Passes false for the same reason: the blank line, if any, is already written before
            // the caption.
            PrintEquationBulletedList(false, captions, values);
        }

        /// <summary>
        /// Method to print a bulleted list, optionally preceded by a blank line.
        /// </summary>
        /// <param name="insertBlankLine">If true, an empty line will be printed before the list.</param>
        /// <param name="captions">An array of strings that appear as item captions.</param>
        /// <param name="values">An array of strings that appear as item values.</param>
        public void PrintEquationBulletedList(Boolean insertBlankLine, String[] captions, String[] values) {
            // The bullet itself is added further down with ListItemBulletChar. Here only the
            // colors stay null.
            PrintEquationBulletedList(insertBlankLine, captions, null, values, null, null);
		}

        /// <summary>
        /// Method to print a bulleted list, optionally preceded by a blank line.
        /// </summary>
        /// <param name="insertBlankLine">If true, an empty line will be printed before the list.</param>
        /// <param name="captions">An array of strings that appear as item captions.</param>
        /// <param name="captionColor">The color with which all caption strings are written.  If null, the default color for item captions will be used.</param>
        /// <param name="values">An array of strings that appear as item values.</param>
        public void PrintEquationBulletedList(Boolean insertBlankLine, String[] captions, ConsoleColor? captionColor, 
                                             String[] values) {
            PrintEquationBulletedList(insertBlankLine, captions, captionColor, values, null, null);
		}

        /// <summary>
        /// Method to print a bulleted list, optionally preceded by a blank line.
        /// </summary>
        /// <param name="insertBlankLine">If true, an empty line will be printed before the list.</param>
        /// <param name="captions">An array of strings that appear as item captions.</param>
        /// <param name="values">An array of strings that appear as item values.</param>
        /// <param name="valueColor">The color with which all value strings are written.  If null, the default color for item values will be used.</param>
        public void PrintEquationBulletedList(Boolean insertBlankLine, String[] captions, 
                                             String[] values, ConsoleColor? valueColor) {
            PrintEquationBulletedList(insertBlankLine, captions, null, values, valueColor, null);
		}

        /// <summary>
        /// Method to print a bulleted list, optionally preceded by a blank line.
        /// </summary>
        /// <param name="insertBlankLine">If true, an empty line will be printed before the list.</param>
        /// <param name="captions">An array of strings that appear as item captions.</param>
        /// <param name="captionColor">The color with which all caption strings are written.  If null, the default color for item captions will be used.</param>
        /// <param name="values">An array of strings that appear as item values.</param>
        /// <param name="valueColor">The color with which all value strings are written.  If null, the default color for item values will be used.</param>
        public void PrintEquationBulletedList(Boolean insertBlankLine, String[] captions, ConsoleColor? captionColor, 
                                             String[] values, ConsoleColor? valueColor) {
            PrintEquationBulletedList(insertBlankLine, captions, captionColor, values, valueColor, null);
        }

        /// <summary>
        /// Method to print a bulleted list, optionally preceded by a blank line.
        /// </summary>
        /// <param name="insertBlankLine">If true, an empty line will be printed before the list.</param>
        /// <param name="captions">An array of strings that appear as item captions.</param>
        /// <param name="captionColor">The color with which all caption strings are written.  If null, the default color for item captions will be used.</param>
        /// <param name="values">An array of strings that appear as item values.</param>
        /// <param name="valueColor">The color with which all value strings are written.  If null, the default color for item values will be used.</param>
        /// <param name="equationLigamentColor">The color in which the equation ligaments will be printed. If null, the default color for equation ligaments will be used.</param>
        public void PrintEquationBulletedList(Boolean insertBlankLine, String[] captions, ConsoleColor? captionColor, 
                                             String[] values, ConsoleColor? valueColor, ConsoleColor? equationLigamentColor) {
            // Bulleted equation lists use ListItemBulletChar. Passing null for the bullet color
            // leaves its default to the lower layers.
            PrintEquationList(insertBlankLine, captions, captionColor, values, valueColor, ListItemBulletChar, null, 
                              equationLigamentColor);
        }

        #endregion

        #region PrintEquationList

        /// <summary>
        /// Method to print a heading and an equation list, both with default colors.
        /// </summary>
        /// <param name="caption">An optional item thet will be printed before the equation list, as an indication of list contents.</param>
        /// <param name="captions">Strings that appear as equation captions.</param>
        /// <param name="values">Strings that appear as equation values.</param>
        public void PrintEquationList([HOptional] String caption, String[] captions, String[] values) {
            PrintEquationList(false, caption, captions, values);
        }

        /// <summary>
        /// Method to print an equation list.
        /// </summary>
        /// <param name="captions">An array of strings that appear as equation captions.</param>
        /// <param name="values">An array of strings that appear as equation values.</param>
        public void PrintEquationList(String[] captions, String[] values) {
            PrintEquationList(false, captions, values);
        }

        /// <summary>
        /// Method to print an equation list.
        /// </summary>
        /// <param name="captions">An array of strings that appear as equation captions.</param>
        /// <param name="captionColor">The color with which all caption strings are written.  If null, the default color for equation captions will be used.</param>
        /// <param name="values">An array of strings that appear as equation values.</param>
        public void PrintEquationList(String[] captions, ConsoleColor? captionColor, 
                                             String[] values) {
            PrintEquationList(false, captions, captionColor, values);
        }

        /// <summary>
        /// Method to print an equation list.
        /// </summary>
        /// <param name="captions">An array of strings that appear as equation captions.</param>
        /// <param name="values">An array of strings that appear as equation values.</param>
        /// <param name="valueColor">The color with which all value strings are written.  If null, the default color for equation values will be used.</param>
        public void PrintEquationList(String[] captions, 
                                             String[] values, ConsoleColor? valueColor) {
            PrintEquationList(false, captions, values, valueColor);
        }

        /// <summary>
        /// Method to print an equation list.
        /// </summary>
        /// <param name="captions">An array of strings that appear as equation captions.</param>
        /// <param name="captionColor">The color with which all caption strings are written.  If null, the default color for equation captions will be used.</param>
        /// <param name="values">An array of strings that appear as equation values.</param>
        /// <param name="valueColor">The color with which all value strings are written.  If null, the default color for equation values items will be used.</param>
        public void PrintEquationList(String[] captions, ConsoleColor? captionColor, 
                                             String[] values, ConsoleColor? valueColor) {
            PrintEquationList(false, captions, captionColor, values, valueColor);
        }

        /// <summary>
        /// Method to print an equation list.
        /// </summary>
        /// <param name="captions">An array of strings that appear as equation captions.</param>
        /// <param name="captionColor">The color with which all caption strings are written.  If null, the default color for equation captions will be used.</param>
        /// <param name="values">An array of strings that appear as equation values.</param>
        /// <param name="valueColor">The color with which all value strings are written.  If null, the default color for equation values items will be used.</param>
        /// <param name="equationLigamentColor">The color in which the equation ligaments will be printed. If null, the default color for equation ligaments will be used.</param>
        public void PrintEquationList(String[] captions, ConsoleColor? captionColor, 
                                             String[] values, ConsoleColor? valueColor, ConsoleColor? equationLigamentColor) {
            PrintEquationList(false, captions, captionColor, values, valueColor, equationLigamentColor);
        }

        /// <summary>
        /// Method to print an equation list.
        /// </summary>
        /// <param name="captions">An array of strings that appear as equation captions.</param>
        /// <param name="captionColor">The color with which all caption strings are written.  If null, the default color for equation captions will be used.</param>
        /// <param name="values">An array of strings that appear as equation values.</param>
        /// <param name="valueColor">The color with which all value strings are written.  If null, the default color for equation values items will be used.</param>
        /// <param name="bulletChar">A character that will be printed before each equation, serving as a "bullet symbol".</param>
        /// <param name="bulletColor">The color with which all bullets are written.  If null, the default color for equation items will be used.</param>
        /// <param name="equationLigamentColor">The color in which the equation ligaments will be printed. If null, the default color for equation ligaments will be used.</param>
        public void PrintEquationList(String[] captions, ConsoleColor? captionColor,
                                             String[] values, ConsoleColor? valueColor, char? bulletChar, ConsoleColor? bulletColor,
                                             ConsoleColor? equationLigamentColor) {
            // Forwards with no blank line.
            PrintEquationList(false, captions, captionColor, values, valueColor, bulletChar, bulletColor, equationLigamentColor);
        }

        /// <summary>
        /// Method to print a heading and an equation list, both with default colors.
        /// </summary>
        /// <param name="insertBlankLine">If true, a blank line will be inserted before the caption.</param>
        /// <param name="caption">An optional item thet will be printed before the equation list, as an indication of list contents.</param>
        /// <param name="captions">Strings that appear as equation captions.</param>
        /// <param name="values">Strings that appear as equation values.</param>
        public void PrintEquationList(Boolean insertBlankLine, [HOptional] String caption, String[] captions, 
                                          String[] values) {
            PrintListCaption(insertBlankLine, caption);
            // Passes false because the blank line was already written by PrintListCaption.
            PrintEquationList(false, captions, values);
        }

        /// <summary>
        /// Method to print an equation list, optionally preceded by a blank line.
        /// </summary>
        /// <param name="insertBlankLine">If true, an empty line will be printed before the list.</param>
        /// <param name="captions">An array of strings that appear as equation captions.</param>
        /// <param name="values">An array of strings that appear as equation values.</param>
        public void PrintEquationList(Boolean insertBlankLine, String[] captions, String[] values) {
            // Forwards with default colors and no bullet.
            PrintEquationList(insertBlankLine, captions, null, values, null, null);
		}

        /// <summary>
        /// Method to print an equation list, optionally preceded by a blank line.
        /// </summary>
        /// <param name="insertBlankLine">If true, an empty line will be printed before the list.</param>
        /// <param name="captions">An array of strings that appear as equation captions.</param>
        /// <param name="captionColor">The color with which all caption strings are written.  If null, the default color for equation captions will be used.</param>
        /// <param name="values">An array of strings that appear as equation values.</param>
        public void PrintEquationList(Boolean insertBlankLine, String[] captions, ConsoleColor? captionColor, 
                                             String[] values) {
            PrintEquationList(insertBlankLine, captions, captionColor, values, null, null);
		}

        /// <summary>
        /// Method to print an equation list, optionally preceded by a blank line.
        /// </summary>
        /// <param name="insertBlankLine">If true, an empty line will be printed before the list.</param>
        /// <param name="captions">An array of strings that appear as equation captions.</param>
        /// <param name="values">An array of strings that appear as equation values.</param>
        /// <param name="valueColor">The color with which all value strings are written.  If null, the default color for equation values will be used.</param>
        public void PrintEquationList(Boolean insertBlankLine, String[] captions, 
                                             String[] values, ConsoleColor? valueColor) {
            PrintEquationList(insertBlankLine, captions, null, values, valueColor, null);
		}

        /// <summary>
        /// Method to print an equation list, optionally preceded by a blank line.
        /// </summary>
        /// <param name="insertBlankLine">If true, an empty line will be printed before the list.</param>
        /// <param name="captions">An array of strings that appear as equation captions.</param>
        /// <param name="captionColor">The color with which all caption strings are written.  If null, the default color for equation captions will be used.</param>
        /// <param name="values">An array of strings that appear as equation values.</param>
        /// <param name="valueColor">The color with which all value strings are written.  If null, the default color for equation values items will be used.</param>
        public void PrintEquationList(Boolean insertBlankLine, String[] captions, ConsoleColor? captionColor, 
                                             String[] values, ConsoleColor? valueColor) {
            PrintEquationList(insertBlankLine, captions, captionColor, values, valueColor, null);
        }

        /// <summary>
        /// Method to print an equation list, optionally preceded by a blank line.
        /// </summary>
        /// <param name="insertBlankLine">If true, an empty line will be printed before the list.</param>
        /// <param name="captions">An array of strings that appear as equation captions.</param>
        /// <param name="captionColor">The color with which all caption strings are written.  If null, the default color for equation captions will be used.</param>
        /// <param name="values">An array of strings that appear as equation values.</param>
        /// <param name="valueColor">The color with which all value strings are written.  If null, the default color for equation values items will be used.</param>
        /// <param name="equationLigamentColor">The color in which the equation ligaments will be printed. If null, the default color for equation ligaments will be used.</param>
        public void PrintEquationList(Boolean insertBlankLine, String[] captions, ConsoleColor? captionColor, 
                                             String[] values, ConsoleColor? valueColor, ConsoleColor? equationLigamentColor) {
            // Passes null for both the bullet char and its color, so plain equation lists print no
            // bullet.
            PrintEquationList(insertBlankLine, captions, captionColor, values, valueColor, null, null, equationLigamentColor);
        }

        /// <summary>
        /// Method to print an equation list, optionally preceded by a blank line.
        /// </summary>
        /// <param name="insertBlankLine">If true, an empty line will be printed before the list.</param>
        /// <param name="captions">An array of strings that appear as equation captions.</param>
        /// <param name="captionColor">The color with which all caption strings are written.  If null, the default color for equation captions will be used.</param>
        /// <param name="values">An array of strings that appear as equation values.</param>
        /// <param name="valueColor">The color with which all value strings are written.  If null, the default color for equation values items will be used.</param>
        /// <param name="bulletChar">A character that will be printed before each equation, serving as a "bullet symbol".</param>
        /// <param name="bulletColor">The color with which all bullets are written.  If null, the default bullet color for equation items will be used.</param>
        /// <param name="equationLigamentColor">The color in which the equation ligaments will be printed. If null, the default color for equation ligaments will be used.</param>
        public void PrintEquationList(Boolean insertBlankLine, String[] captions, ConsoleColor? captionColor, 
                                             String[] values, ConsoleColor? valueColor, char? bulletChar, ConsoleColor? bulletColor,
                                             ConsoleColor? equationLigamentColor) {
            // The equation ligament always comes from ListItemEquationLigament. Only its color is
            // configurable, and it is resolved here before the call to PrintAlignedList.
            PrintAlignedList(insertBlankLine, captions, captionColor, values, valueColor, bulletChar, bulletColor,
                             ListItemEquationLigament, equationLigamentColor ?? ListItemEquationLigamentColor);
        }

        #endregion

        #region Output

        /// <summary>
        /// Method to output one item in a list with aligned captions and dashes at the end.
        /// </summary>
        /// <param name="bulletChar">A character that will be printed before each caption, serving as a "bullet symbol".</param>
        /// <param name="bulletColor">The color with which all bullets are written.  If null, the default bullet color for list items will be used.</param>
        /// <param name="caption">The caption.  Only white spaces follow the end of this text.</param>
        /// <param name="captionColor">The color of the caption as long as it lasts.  Afterwards the next text is written in the default color.</param>
        /// <param name="maxCaptionLength">The total length on which the captions are aligned.  If the caption is longer than this, no padding is added to the output. Pairing ligaments are always written directly after the caption with no space between.</param>
        /// <param name="dashChar">A character that will be printed after each caption, and repeated in sufficient occurrences that all value start at equal columns (i.e. characters from the left).  Typically the same as the "bullet character" in non-numbered or non-equation list items.</param>
        /// <param name="dashColor">The color with which all dash strings are written.  If null, the default color for dashes in dash-aligned list items will be used; typically the same as the "bullet color" in non-numbered or non-equation list items.</param>
        public void OutputDashAlignedListItemCaption(char? bulletChar, ConsoleColor? bulletColor, String caption, ConsoleColor? captionColor, 
                                                     int maxCaptionLength, char? dashChar, ConsoleColor? dashColor) {
            lock (_InstanceSyncRoot_) {
                if (bulletChar != null) {
                    // The bullet is followed by one space. Items with a bullet are therefore two
                    // columns wider than items without one.
                    Output(bulletColor ?? ListItemBulletColor, "{0} ", bulletChar);
                }
                // A null caption color falls back to ListItemCaptionColor.
                Output(captionColor ?? ListItemCaptionColor, caption);
                // Pads every caption to the same width so all values start in one column. A
                // non-empty caption gets a leading space before the dashes. An empty caption gets
                // one extra dash instead, so the total stays the same. Example with
                // maxCaptionLength 10 and LongDashLength L: caption "Name" writes 4 + 1 + (L + 6)
                // + 1 = L + 12 characters, and caption "" writes 0 + (L + 1 + 10) + 1 = L + 12. A
                // caption longer than maxCaptionLength clamps the padding to zero, so that value
                // starts further right than the others.
                Output(dashColor ?? ListItemDashColor, (caption != "") ? " {0} " : "{0} ", new String(dashChar ?? ListItemDashChar,  ((caption != "") ? 0 : 1) + LongDashLength + HArith.ConfinePositiveOrZero(maxCaptionLength - caption.Length)));
            }
        }

        /// <summary>
        /// Method to output one caption item in a list with aligned values and blank space at the end.
        /// </summary>
        /// <param name="bulletChar">A character that will be printed before each caption, serving as a "bullet symbol".</param>
        /// <param name="bulletColor">The color with which all bullets are written.  If null, the default bullet color for list items will be used.</param>
        /// <param name="caption">The caption.  Only white spaces follow the end of this text.</param>
        /// <param name="captionColor">The color of the caption as long as it lasts.  Afterwards the next text is written in the default color.</param>
        /// <param name="maxCaptionLength">The total length on which the captions are aligned.  If the caption is longer than this, no padding is added to the output.</param>
        /// <param name="pairLigament">The string between the caption and the value.  If null, ListItemPairSingleLigament is used.</param>
        /// <param name="pairLigamentColor">The color of the pair ligament; if null, ListItemPairLigamentColor is used</param>
        /// <param name="multipleList"><str>true</str> if pairLigament is null and should be set to multiple list ligament; otherwise, <str>false</str> (default) if pairLigament is null and should be set to single list ligament.</param>
        public void OutputAlignedListItemCaption(char? bulletChar, ConsoleColor? bulletColor, String caption, 
                                                 ConsoleColor? captionColor, int maxCaptionLength, 
                                                 [HOptional] String pairLigament, ConsoleColor? pairLigamentColor,
                                                 bool multipleList = false) {
            // One lock spans the bullet, caption, padding and ligament, so other output on this
            // instance taking the same lock cannot split the row.
            lock (_InstanceSyncRoot_) {
                if (bulletChar != null) {
                    // The bullet is followed by one space, the same as in the dash-aligned
                    // caption.
                    Output(bulletColor ?? ListItemBulletColor, "{0} ", bulletChar);
                }
                Output(captionColor ?? ListItemCaptionColor, caption);
                // Padding goes between the caption and the ligament, so ligaments line up in one
                // column. It is clamped at zero when a caption exceeds maxCaptionLength.
                Output(new String(' ', HArith.ConfinePositiveOrZero(maxCaptionLength - caption.Length)));
                // An explicit pairLigament takes precedence. Only when it is null does
                // multipleList choose between the multiple and single default ligaments.
                Output(pairLigamentColor ?? ListItemPairLigamentColor, pairLigament ?? (multipleList ? ListItemPairMultipleLigament : ListItemPairSingleLigament));
            }
        }
        #endregion

        #region PrintListCaption

        /// <summary>
        /// Method to print an optional caption before a list, optionally preceded by a blank line.
        /// </summary>
        /// <param name="insertBlankLine">If <str>true</str>, a blank line is printed before the caption.</param>
        /// <param name="caption">An optional text that will be printed before the list.</param>
        public void PrintListCaption(Boolean insertBlankLine, [HOptional] String caption) {
            // The blank line comes before the caption, so the heading and the list stay together.
            if (insertBlankLine)
                Print();

            // A null caption prints nothing, so callers can pass null to get just the list.
            if (caption != null)
                PrintInformationCaption(caption);
        }

        #endregion 

        #region PrintNumberedList

        /// <summary>
        /// Method to print a heading and a numbered list, both with default colors.
        /// </summary>
        /// <param name="caption">An optional item thet will be printed before the numbered list, as an indication of list contents.</param>
        /// <param name="values">Strings that appear as numbered list item values.</param>
        public void PrintNumberedList([HOptional] String caption, String[] values) {
            PrintNumberedList(false, caption, values);
        }

        /// <summary>
        /// Method to print a numbered list.
        /// </summary>
        /// <param name="values">An array of strings that appear as numbered list item values.</param>
        public void PrintNumberedList(String[] values) {
            // Forwards with no blank line.
            PrintNumberedList(false, values);
        }

        /// <summary>
        /// Method to print a numbered list.
        /// </summary>
        /// <param name="values">An array of strings that appear as numbered list item values.</param>
        /// <param name="valueColor">The color with which all numbered list item values are printed. If null, the default color for numbered list item values will be used.</param>
        public void PrintNumberedList(String[] values, [HOptional] ConsoleColor? valueColor) {
            PrintNumberedList(false, values, valueColor);
        }

        /// <summary>
        /// Method to print a numbered list.
        /// </summary>
        /// <param name="values">An array of strings that appear as numbered list item values.</param>
        /// <param name="valueColor">The color with which all numbered list item values are printed. If null, the default color for numbered list item values will be used.</param>
        /// <param name="numberColor">The color with which the numbers in the numbered list item values are printed. If null, the default color for numbers in numbered list item values will be used.</param>
        public void PrintNumberedList(String[] values, [HOptional] ConsoleColor? valueColor, [HOptional] ConsoleColor? numberColor) {
            PrintNumberedList(false, values, valueColor, numberColor);
        }

        /// <summary>
        /// Method to print a numbered list.
        /// </summary>
        /// <param name="values">An array of strings that appear as numbered list item values.</param>
        /// <param name="valueColor">The color with which all numbered list item values are printed. If null, the default color for numbered list item values will be used.</param>
        /// <param name="numberColor">The color with which the numbers in the numbered list item values are printed. If null, the default color for numbers in numbered list item values will be used.</param>
        /// <param name="numberValueSeparator">Almost always a colon, a string that is written after the number in numbered list item values. Optional.</param>
        public void PrintNumberedList(String[] values, [HOptional] ConsoleColor? valueColor, [HOptional] ConsoleColor? numberColor,
                                      [HOptional] String numberValueSeparator) {
            PrintNumberedList(false, values, valueColor, numberColor, numberValueSeparator);
        }

        /// <summary>
        /// Method to print a numbered list.
        /// </summary>
        /// <param name="values">An array of strings that appear as numbered list item values.</param>
        /// <param name="valueColor">The color with which all numbered list item values are printed. If null, the default color for numbered list item values will be used.</param>
        /// <param name="numberColor">The color with which the numbers in the numbered list item values are printed. If null, the default color for numbers in numbered list item values will be used.</param>
        /// <param name="numberValueSeparator">Almost always a colon, a string that is written after the number in numbered list item values. Optional.</param>
        /// <param name="numberValueSeparatorColor">The color in which the number-value separator is written; if null, the default color for number-value separators is used, and if that is null, the number color is used.</param>
        public void PrintNumberedList(String[] values, [HOptional] ConsoleColor? valueColor, [HOptional] ConsoleColor? numberColor,
                                      [HOptional] String numberValueSeparator, [HOptional] ConsoleColor? numberValueSeparatorColor) {
            PrintNumberedList(false, values, valueColor, numberColor, numberValueSeparator, numberValueSeparatorColor);
        }

        /// <summary>
        /// Method to print a heading and a numbered list, both with default colors.
        /// </summary>
        /// <param name="insertBlankLine">If <str>true</str>, a bank line is printed before the caption.</param>
        /// <param name="caption">An optional item thet will be printed before the numbered list, as an indication of list contents.</param>
        /// <param name="values">Strings that appear as numbered list item values.</param>
        public void PrintNumberedList(Boolean insertBlankLine, [HOptional] String caption, String[] values) {
            PrintListCaption(insertBlankLine, caption);
            // Passes false because the blank line was already written by PrintListCaption.
            PrintNumberedList(false, values);
        }

        /// <summary>
        /// Method to print a numbered list, optionally preceded by a blank line.
        /// </summary>
        /// <param name="insertBlankLine">If <str>true</str>, an empty line will be printed before the list.</param>
        /// <param name="values">An array of strings that appear as numbered list item values.</param>
        public void PrintNumberedList(Boolean insertBlankLine, String[] values) {
            // A null value color falls back to ListItemNumberedValueColor in the full overload.
            PrintNumberedList(insertBlankLine, values, null);
        }

        /// <summary>
        /// Method to print a numbered list, optionally preceded by a blank line.
        /// </summary>
        /// <param name="insertBlankLine">If <str>true</str>, an empty line will be printed before the list.</param>
        /// <param name="values">An array of strings that appear as numbered list item values.</param>
        /// <param name="valueColor">The color with which all numbered list item values are printed. If null, the default color for numbered list item values will be used.</param>
        public void PrintNumberedList(Boolean insertBlankLine, String[] values, [HOptional] ConsoleColor? valueColor) {
            PrintNumberedList(insertBlankLine, values, valueColor, null);
        }

        /// <summary>
        /// Method to print a numbered list, optionally preceded by a blank line.
        /// </summary>
        /// <param name="insertBlankLine">If <str>true</str>, an empty line will be printed before the list.</param>
        /// <param name="values">An array of strings that appear as numbered list item values.</param>
        /// <param name="valueColor">The color with which all numbered list item values are printed. If null, the default color for numbered list item values will be used.</param>
        /// <param name="numberColor">The color with which the numbers in the numbered list item values are printed. If null, the default color for numbers in numbered list item values will be used.</param>
        public void PrintNumberedList(Boolean insertBlankLine, String[] values, [HOptional] ConsoleColor? valueColor,
                                      [HOptional] ConsoleColor? numberColor) {
            // A null separator falls back to ListItemNumberValueSeparator.
            PrintNumberedList(insertBlankLine, values, valueColor, numberColor, null);
        }

        /// <summary>
        /// Method to print a numbered list, optionally preceded by a blank line.
        /// </summary>
        /// <param name="insertBlankLine">If <str>true</str>, an empty line will be printed before the list.</param>
        /// <param name="values">An array of strings that appear as numbered list item values.</param>
        /// <param name="valueColor">The color with which all numbered list item values are printed. If null, the default color for numbered list item values will be used.</param>
        /// <param name="numberColor">The color with which the numbers in the numbered list item values are printed. If null, the default color for numbers in numbered list item values will be used.</param>
        /// <param name="numberValueSeparator">Almost always a colon, a string that is written after the number in numbered list item values. Optional.</param>
        public void PrintNumberedList(Boolean insertBlankLine, String[] values, [HOptional] ConsoleColor? valueColor,
                                      [HOptional] ConsoleColor? numberColor, [HOptional] String numberValueSeparator) {
            // A null separator color falls back to the default separator color and then to the
            // number color.
            PrintNumberedList(insertBlankLine, values, valueColor, numberColor, numberValueSeparator, null);
        }

        /// <summary>
        /// Method to print a numbered list, optionally preceded by a blank line.
        /// </summary>
        /// <param name="insertBlankLine">If <str>true</str>, an empty line will be printed before the list.</param>
        /// <param name="values">An array of strings that appear as numbered list item values.</param>
        /// <param name="valueColor">The color with which all numbered list item values are printed. If null, the default color for numbered list item values will be used.</param>
        /// <param name="numberColor">The color with which the numbers in the numbered list item values are printed. If null, the default color for numbers in numbered list item values will be used.</param>
        /// <param name="numberValueSeparator">Almost always a colon, a string that is written after the number in numbered list item values. If null, uses ListItemNumberValueSeparator.</param>
        /// <param name="numberValueSeparatorColor">The color in which the number-value separator is written; if null, the default color for number-value separators is used, and if that is null, the number color is used.</param>
        public void PrintNumberedList(Boolean insertBlankLine, String[] values, [HOptional] ConsoleColor? valueColor,
                                      [HOptional] ConsoleColor? numberColor, [HOptional] String numberValueSeparator,
                                      [HOptional] ConsoleColor? numberValueSeparatorColor) {

            HArgChecking.VerifyNotNulls(values);
			
			// An empty list is rejected here, unlike the dash-aligned list, which just prints
			// nothing for empty arrays.
			if (values.Length == 0)
			    throw HArgChecking.ArgumentException_IncorrectArguments;

			int length = values.Length;
            var numberStrings = new String[length];
            // The number column is as wide as the digit count of the last number. Example: 12
            // values give a width of 2, so the numbers read " 1" up to "12" and stay
            // right-aligned.
            var maxNumberLen = (HInt32.ToNormalString(length)).Length;
            for (int x = 0; x < length; x++)
                numberStrings[x] = HInt32.ToNormalString(x + 1).PadLeft(maxNumberLen);
            // The number color is resolved before the call, so that the separator color fallback
            // below ends at a concrete color rather than at null.
            numberColor = numberColor ?? ListItemNumberColor;
            // The numbers take the caption slot and the separator takes the pair ligament slot. No
            // bullet is written. The separator color falls back first to
            // ListItemNumberValueSeparatorColor and then to the resolved number color.
            PrintAlignedList(insertBlankLine, numberStrings, numberColor, values, valueColor ?? ListItemNumberedValueColor,
                (char?)null, null, numberValueSeparator ?? ListItemNumberValueSeparator, numberValueSeparatorColor ?? ListItemNumberValueSeparatorColor ?? numberColor);
        }

        #endregion

        #region ReportError

        /// <summary>
        /// Method to report erroneus user input by printing the error and playing an error sound.
        /// </summary>
        /// <param name="message">Description of what caused the error.</param>
        /// <exclude/>
        public void ReportError(string message) {
            // Forwards with no blank line.
            ReportError(false, message);
        }

        /// <summary>
        /// Method to report erroneus user input by printing the error and playing an error sound.
        /// </summary>
        /// <param name="messageFmt">Description of what caused the error, with parameter slots.</param>
        /// <param name="parameters">Object references whose ToString() is used in the messageFmt.</param>
        /// <exclude/>
        public void ReportError(string messageFmt, params object[] parameters) {
            // Forwards with no blank line. Formatting happens in the overload that takes the flag.
            ReportError(false, messageFmt, parameters);
        }

        /// <summary>
        /// Method to report erroneus user input by printing the error and playing an error sound.
        /// </summary>
        /// <param name="e">An exception to report.</param>
        /// <exclude/>
        public void ReportError(Exception e) {
            // Forwards with no blank line.
            ReportError(false, e);
        }

        /// <summary>
        /// Method to report successful user input by printing the message and playing an success sound.
        /// </summary>
        /// <param name="message">A message that describes the success.</param>
        /// <exclude/>
        public void ReportSuccess(string message) {
            // Forwards with no blank line.
            ReportSuccess(false, message);
        }

        /// <summary>
        /// Method to report successful user input by printing the message and playing an success sound.
        /// </summary>
        /// <param name="messageFmt">A message that describes the success, with parameter slots.</param>
        /// <param name="parameters">Object references whose ToString() is used in the messageFmt.</param>
        /// <exclude/>
        public void ReportSuccess(string messageFmt, params object[] parameters) {
            // Forwards with no blank line.
            ReportSuccess(false, messageFmt, parameters);
        }

        /// <summary>
        /// Method to report erroneus user input by printing the error and playing an error sound.
        /// </summary>
        /// <param name="insertBlankLine">If <str>true</str>, a blank line is printed first.</param>
        /// <param name="message">Description of what caused the error.</param>
        public void ReportError(bool insertBlankLine, string message) {
            // The insertBlankLine flag is forwarded to PrintError, which decides whether a blank
            // line comes first.
            PrintError(insertBlankLine, message);
            // The sound plays only after the message has been printed.
            HSound.PlayError();
        }

        /// <summary>
        /// Method to report erroneus user input by printing the error and playing an error sound.
        /// </summary>
        /// <param name="insertBlankLine">If <str>true</str>, a blank line is printed first.</param>
        /// <param name="messageFmt">Description of what caused the error, with parameter slots.</param>
        /// <param name="parameters">Object references whose ToString() is used in the messageFmt.</param>
        public void ReportError(bool insertBlankLine, string messageFmt, params object[] parameters) {
            // String.Format throws FormatException when messageFmt names a slot beyond the
            // supplied parameters. In that case neither the message nor the sound is produced.
            ReportError(insertBlankLine, String.Format(messageFmt, parameters));
        }

        /// <summary>
        /// Method to report erroneus user input by printing the error and playing an error sound.
        /// </summary>
        /// <param name="insertBlankLine">If <str>true</str>, a blank line is printed first.</param>
        /// <param name="e">An exception to report.</param>
        public void ReportError(bool insertBlankLine, Exception e) {
            // The exception is reduced to text by HException.GetErrorMessage, so it is reported
            // like any other error message.
            ReportError(insertBlankLine, HException.GetErrorMessage(e));
        }

        /// <summary>
        /// Method to report successful user input by printing the message and playing an success sound.
        /// </summary>
        /// <param name="insertBlankLine">If <str>true</str>, a blank line is printed first.</param>
        /// <param name="message">A message that describes the success.</param>
        public void ReportSuccess(bool insertBlankLine, string message) {
            // The insertBlankLine flag is forwarded to PrintSuccess.
            PrintSuccess(insertBlankLine, message);
            // The sound plays only after the message has been printed.
            HSound.PlaySuccess();
        }

        /// <summary>
        /// Method to report successful user input by printing the message and playing an success sound.
        /// </summary>
        /// <param name="insertBlankLine">If <str>true</str>, a blank line is printed first.</param>
        /// <param name="messageFmt">A message that describes the success, with parameter slots.</param>
        /// <param name="parameters">Object references whose ToString() is used in the messageFmt.</param>
        public void ReportSuccess(bool insertBlankLine, string messageFmt, params object[] parameters) {
            // A bad format string throws before anything is printed.
            ReportSuccess(insertBlankLine, String.Format(messageFmt, parameters));
        }
        #endregion

        #region InputString

        /// <summary>
		/// Method to describe that a string is required, and repeatedly prompt for the string value until valid input is received.
		/// </summary>
		/// <returns>The obtained string value.</returns>		
		public string InputString() {
			// The cast to string is needed: a bare null literal would also convert to the
			// validation callback delegate, and the call would be ambiguous.
			return InputString((string) null);
		}

        /// <summary>
        /// Method to describe that a string is required, and repeatedly prompt for the string value until valid input is received.
        /// </summary>
        /// <param name="options">How invalid inputs are handled.</param>
        /// <returns>The obtained string value.</returns>
        public string InputString(HConsoleInputOptions options) {
            // The cast selects the caption overload over the other reference-typed parameter.
            return InputString((string)null, options);
        }

		/// <summary>
		/// Method to describe that a string is required, and repeatedly prompt for the string value until valid input is received.
		/// </summary>
        /// <param name="validationCallback">A callback method that will be called to check if the user's input is valid; if null, HConsole.IsValidConsoleInput() is used.</param>
		/// <returns>The obtained string value.</returns>		
		public string InputString(HValidateConsoleInputCallback validationCallback) {
			// The cast keeps the null bound to the caption parameter rather than to the callback.
			return InputString((string) null, validationCallback);
		}

        /// <summary>
        /// Method to describe that a string is required, and repeatedly prompt for the string value until valid input is received.
        /// </summary>
        /// <param name="options">How invalid inputs are handled.</param>
        /// <param name="validationCallback">A callback method that will be called to check if the user's input is valid; if null, HConsole.IsValidConsoleInput() is used.</param>
        /// <returns>The obtained string value.</returns>
        public string InputString(HConsoleInputOptions options, HValidateConsoleInputCallback validationCallback) {
            // The cast keeps the null bound to the caption parameter.
            return InputString((string)null, options, validationCallback);
        }
		
		/// <summary>
		/// Method to describe that a string is required, and repeatedly prompt for the string value until valid input is received.
		/// </summary>
		/// <param name="caption">An optional text to write before the prompt and response field.</param>
		/// <returns>The obtained string value.</returns>				
		public string InputString([HOptional] string caption) {
			// The literal 0 binds to maxCaptionLength, because the identity conversion to int
			// beats the constant-zero conversions to the enum and ConsoleColor? types. A
			// maxCaptionLength of 0 means no padding after the caption.
			return InputString(caption, 0);
		}

        /// <summary>
        /// Method to describe that a string is required, and repeatedly prompt for the string value until valid input is received.
        /// </summary>
        /// <param name="caption">An optional text to write before the prompt and response field.</param>
        /// <param name="options">How invalid inputs are handled.</param>
        /// <returns>The obtained string value.</returns>
        public string InputString([HOptional] string caption, HConsoleInputOptions options) {
            // The 0 here is maxCaptionLength, so the caption gets no padding.
            return InputString(caption, 0, options);
        }

        /// <summary>
        /// Method to describe that a string is required, and repeatedly prompt for the string value until valid input is received.
        /// </summary>
        /// <param name="caption">An optional text to write before the prompt and response field.</param>
        /// <param name="validationCallback">A callback method that will be called to check if the user's input is valid; if null, HConsole.IsValidConsoleInput() is used.</param>
        /// <returns>The obtained string value.</returns>
        public string InputString([HOptional] string caption, [HOptional] HValidateConsoleInputCallback validationCallback) {
            // The 0 here is maxCaptionLength, so the caption gets no padding.
            return InputString(caption, 0, validationCallback);
        }

        /// <summary>
        /// Method to describe that a string is required, and repeatedly prompt for the string value until valid input is received.
        /// </summary>
        /// <param name="caption">An optional text to write before the prompt and response field.</param>
        /// <param name="options">How invalid inputs are handled.</param>
        /// <param name="validationCallback">A callback method that will be called to check if the user's input is valid; if null, HConsole.IsValidConsoleInput() is used.</param>
        /// <returns>The obtained string value.</returns>
        public string InputString([HOptional] string caption, HConsoleInputOptions options, [HOptional] HValidateConsoleInputCallback validationCallback) {
            // The 0 here is maxCaptionLength, so the caption gets no padding.
            return InputString(caption, 0, options, validationCallback);
        }

        /// <summary>
        /// Method to describe that a string is required, and repeatedly prompt for the string value until valid input is received.
        /// </summary>
        /// <param name="caption">An optional text to write before the prompt and response field.</param>
        /// <param name="captionColor">The color with which the caption is written.  If null, the default color for input captions will be used.</param>
        /// <returns>The obtained string value.</returns>
        public string InputString([HOptional] string caption, ConsoleColor? captionColor) {
            // The 0 here is maxCaptionLength, so the caption gets no padding.
            return InputString(caption, captionColor, 0);
        }

        /// <summary>
        /// Method to describe that a string is required, and repeatedly prompt for the string value until valid input is received.
        /// </summary>
        /// <param name="caption">An optional text to write before the prompt and response field.</param>
        /// <param name="captionColor">The color with which the caption is written.  If null, the default color for input captions will be used.</param>
        /// <param name="options">How invalid inputs are handled.</param>
        /// <returns>The obtained string value.</returns>
        public string InputString([HOptional] string caption, ConsoleColor? captionColor, HConsoleInputOptions options) {
            // The 0 here is maxCaptionLength, so the caption gets no padding.
            return InputString(caption, captionColor, 0, options);
        }

        /// <summary>
        /// Method to describe that a string is required, and repeatedly prompt for the string value until valid input is received.
        /// </summary>
        /// <param name="caption">An optional text to write before the prompt and response field.</param>
        /// <param name="captionColor">The color with which the caption is written.  If null, the default color for input captions will be used.</param>
        /// <param name="validationCallback">A callback method that will be called to check if the user's input is valid; if null, HConsole.IsValidConsoleInput() is used.</param>
        /// <returns>The obtained string value.</returns>
        public string InputString([HOptional] string caption, ConsoleColor? captionColor, [HOptional] HValidateConsoleInputCallback validationCallback) {
            // The 0 here is maxCaptionLength, so the caption gets no padding.
            return InputString(caption, captionColor, 0, validationCallback);
        }

        /// <summary>
        /// Method to describe that a string is required, and repeatedly prompt for the string value until valid input is received.
        /// </summary>
        /// <param name="caption">An optional text to write before the prompt and response field.</param>
        /// <param name="captionColor">The color with which the caption is written.  If null, the default color for input captions will be used.</param>
        /// <param name="options">How invalid inputs are handled.</param>
        /// <param name="validationCallback">A callback method that will be called to check if the user's input is valid; if null, HConsole.IsValidConsoleInput() is used.</param>
        /// <returns>The obtained string value.</returns>
        public string InputString([HOptional] string caption, ConsoleColor? captionColor, HConsoleInputOptions options, [HOptional] HValidateConsoleInputCallback validationCallback) {
            // The 0 here is maxCaptionLength, so the caption gets no padding.
            return InputString(caption, captionColor, 0, options, validationCallback);
        }

        /// <summary>
		/// Method to describe that a string is required, and repeatedly prompt for the string value until valid input is received.
		/// </summary>
		/// <param name="caption">A text to write before the prompt and response field.</param>
		/// <param name="maxCaptionLength">The total length on which all captions are aligned before printing the user's response.  If the caption is longer than this, the user's response is written directly after the caption with no extra space.</param>
		/// <returns>The obtained string value.</returns>		
		public string InputString(string caption, [HOptional] int maxCaptionLength) {
			// The explicit ConsoleColor? casts pick the full overload. Response colors stay null,
			// so their defaults apply; options default to None and validation to the default
			// check.
			return InputString(caption, (ConsoleColor?) null, maxCaptionLength, (ConsoleColor?)null, (ConsoleColor?)null, HConsoleInputOptions.None, null);
		}

        /// <summary>
        /// Method to describe that a string is required, and repeatedly prompt for the string value until valid input is received.
        /// </summary>
        /// <param name="caption">A text to write before the prompt and response field.</param>
        /// <param name="maxCaptionLength">The total length on which all captions are aligned before printing the user's response.  If the caption is longer than this, the user's response is written directly after the caption with no extra space.</param>
        /// <param name="options">How invalid inputs are handled.</param>
        /// <returns>The obtained string value.</returns>
        public string InputString(string caption, [HOptional] int maxCaptionLength, HConsoleInputOptions options) {
            // Same as above, but with the caller's options.
            return InputString(caption, (ConsoleColor?) null, maxCaptionLength, (ConsoleColor?)null, (ConsoleColor?)null, options, null);
        }

        /// <summary>
        /// Method to describe that a string is required, and repeatedly prompt for the string value until valid input is received.
        /// </summary>
        /// <param name="caption">A text to write before the prompt and response field.</param>
        /// <param name="maxCaptionLength">The total length on which all captions are aligned before printing the user's response.  If the caption is longer than this, the user's response is written directly after the caption with no extra space.</param>
        /// <param name="validationCallback">A callback method that will be called to check if the user's input is valid; if null, HConsole.IsValidConsoleInput() is used.</param>
        /// <returns>The obtained string value.</returns>
        public string InputString(string caption, [HOptional] int maxCaptionLength, [HOptional] HValidateConsoleInputCallback validationCallback) {
            // Same defaults, with the caller's validation callback.
            return InputString(caption, (ConsoleColor?)null, maxCaptionLength, (ConsoleColor?)null, (ConsoleColor?)null, HConsoleInputOptions.None, validationCallback);
        }

        /// <summary>
        /// Method to describe that a string is required, and repeatedly prompt for the string value until valid input is received.
        /// </summary>
        /// <param name="caption">A text to write before the prompt and response field.</param>
        /// <param name="maxCaptionLength">The total length on which all captions are aligned before printing the user's response.  If the caption is longer than this, the user's response is written directly after the caption with no extra space.</param>
        /// <param name="options">How invalid inputs are handled.</param>
        /// <param name="validationCallback">A callback method that will be called to check if the user's input is valid; if null, HConsole.IsValidConsoleInput() is used.</param>
        /// <returns>The obtained string value.</returns>
        public string InputString(string caption, [HOptional] int maxCaptionLength, HConsoleInputOptions options, [HOptional] HValidateConsoleInputCallback validationCallback) {
            // Both options and callback come from the caller. Only the colors are left to their
            // defaults.
            return InputString(caption, (ConsoleColor?)null, maxCaptionLength, (ConsoleColor?)null, (ConsoleColor?)null, options, validationCallback);
        }

        /// <summary>
        /// Method to describe that a string is required, and repeatedly prompt for the string value until valid input is received.
        /// </summary>
        /// <param name="caption">A text to write before the prompt and response field.</param>
        /// <param name="captionColor">The color with which the caption is written.  If null, the default color for input captions will be used.</param>
        /// <param name="maxCaptionLength">The total length on which all captions are aligned before printing the user's response.  If the caption is longer than this, the user's response is written directly after the caption with no extra space.</param>
        /// <returns>The obtained string value.</returns>
        public string InputString(string caption, ConsoleColor? captionColor, [HOptional] int maxCaptionLength) {
            // Keeps the caption color but defaults the response colors, options and validation.
            return InputString(caption, captionColor, maxCaptionLength, (ConsoleColor?)null, (ConsoleColor?)null, HConsoleInputOptions.None, null);
        }

        /// <summary>
        /// Method to describe that a string is required, and repeatedly prompt for the string value until valid input is received.
        /// </summary>
        /// <param name="caption">A text to write before the prompt and response field.</param>
        /// <param name="captionColor">The color with which the caption is written.  If null, the default color for input captions will be used.</param>
        /// <param name="maxCaptionLength">The total length on which all captions are aligned before printing the user's response.  If the caption is longer than this, the user's response is written directly after the caption with no extra space.</param>
        /// <param name="options">How invalid inputs are handled.</param>
        /// <returns>The obtained string value.</returns>
        public string InputString(string caption, ConsoleColor? captionColor, [HOptional] int maxCaptionLength, HConsoleInputOptions options) {
            // Keeps the caption color and options. Response colors and validation take their
            // defaults.
            return InputString(caption, captionColor, maxCaptionLength, (ConsoleColor?)null, (ConsoleColor?)null, options, null);
        }

        /// <summary>
        /// Method to describe that a string is required, and repeatedly prompt for the string value until valid input is received.
        /// </summary>
        /// <param name="caption">A text to write before the prompt and response field.</param>
        /// <param name="captionColor">The color with which the caption is written.  If null, the default color for input captions will be used.</param>
        /// <param name="maxCaptionLength">The total length on which all captions are aligned before printing the user's response.  If the caption is longer than this, the user's response is written directly after the caption with no extra space.</param>
        /// <param name="validationCallback">A callback method that will be called to check if the user's input is valid; if null, HConsole.IsValidConsoleInput() is used.</param>
        /// <returns>The obtained string value.</returns>
        public string InputString(string caption, ConsoleColor? captionColor, [HOptional] int maxCaptionLength, [HOptional] HValidateConsoleInputCallback validationCallback) {
            // Keeps the caption color and callback. Response colors and options take their
            // defaults.
            return InputString(caption, captionColor, maxCaptionLength, (ConsoleColor?)null, (ConsoleColor?)null, HConsoleInputOptions.None, validationCallback);
        }

        /// <summary>
        /// Method to describe that a string is required, and repeatedly prompt for the string value until valid input is received.
        /// </summary>
        /// <param name="caption">A text to write before the prompt and response field.</param>
        /// <param name="captionColor">The color with which the caption is written.  If null, the default color for input captions will be used.</param>
        /// <param name="maxCaptionLength">The total length on which all captions are aligned before printing the user's response.  If the caption is longer than this, the user's response is written directly after the caption with no extra space.</param>
        /// <param name="options">How invalid inputs are handled.</param>
        /// <param name="validationCallback">A callback method that will be called to check if the user's input is valid; if null, HConsole.IsValidConsoleInput() is used.</param>
        /// <returns>The obtained string value.</returns>
        public string InputString(string caption, ConsoleColor? captionColor, [HOptional] int maxCaptionLength, HConsoleInputOptions options, [HOptional] HValidateConsoleInputCallback validationCallback) {
            // Only the response foreground and background colors are left null here.
            return InputString(caption, captionColor, maxCaptionLength, (ConsoleColor?)null, (ConsoleColor?)null, options, validationCallback);
        }

        /// <summary>
		/// Method to describe that a string is required, and repeatedly prompt for the string value until valid input is received.
		/// </summary>
		/// <param name="caption">A text to write before the prompt and response field.</param>
		/// <param name="captionColor">The color with which the caption is written.  If null, the default color for input captions will be used.</param>
		/// <param name="maxCaptionLength">The total length on which all captions are aligned before printing the user's response.  If the caption is longer than this, the user's response is written directly after the caption with no extra space.</param>
		/// <param name="foregroundColor">The color with which the response text is written.  If null, the default color for input response text will be used.</param>
		/// <param name="backgroundColor">The color with which the response field is shaded.  If null, default color for the input response field shade will be used.</param>
        /// <param name="options">How invalid inputs are handled.</param>
        /// <param name="validationCallback">A callback method that will be called to check if the user's input is valid; if null, HConsole.IsValidConsoleInput() is used.</param>
		/// <returns>The obtained string value.</returns>
		public string InputString([HOptional] string caption, ConsoleColor? captionColor, [HOptional] int maxCaptionLength, ConsoleColor? foregroundColor, ConsoleColor? backgroundColor, HConsoleInputOptions options, [HOptional] HValidateConsoleInputCallback validationCallback) {
			// Starting from null means the entry begins empty. The buffer is not pre-filled.
			string inputString = null;
			// Delegates to InputStringModify, which writes the accepted input back through the ref
			// variable.
			InputStringModify(caption, captionColor, maxCaptionLength, ref inputString, foregroundColor, backgroundColor, options, validationCallback);
			// Returns whatever InputStringModify left in the variable. The changed flag it returns
			// is discarded.
			return inputString;
		}
		#endregion

		#region InputStringModify

		/// <summary>
		/// Method to describe that a string is required, and repeatedly prompt for the string value until valid input is received.
		/// </summary>
		/// <param name="inputString">byref The variable in which the entered input is written.  Input variable may be non-null, joining entry and input in same internal buffer.</param>
		/// <returns>True if inputString was changed by this input operation.</returns>		
		public bool InputStringModify([HOptional] ref string inputString) {
			// The null caption cast keeps overload resolution unambiguous. The caller's variable
			// is passed straight through by ref.
			return InputStringModify((string) null, ref inputString);
		}

        /// <summary>
        /// Method to describe that a string is required, and repeatedly prompt for the string value until valid input is received.
        /// </summary>
        /// <param name="inputString">byref The variable in which the entered input is written.  Input variable may be non-null, joining entry and input in same internal buffer.</param>
        /// <param name="options">How invalid inputs are handled.</param>
        /// <returns>True if inputString was changed by this input operation.</returns>
        public bool InputStringModify([HOptional] ref string inputString, HConsoleInputOptions options) {
            // The cast binds the null to the caption parameter.
            return InputStringModify((string)null, ref inputString, options);
        }

		/// <summary>
		/// Method to describe that a string is required, and repeatedly prompt for the string value until valid input is received.
		/// </summary>
		/// <param name="inputString">byref The variable in which the entered input is written.  Input variable may be non-null, joining entry and input in same internal buffer.</param>
        /// <param name="validationCallback">A callback method that will be called to check if the user's input is valid; if null, HConsole.IsValidConsoleInput() is used.</param>
		/// <returns>True if inputString was changed by this input operation.</returns>		
		public bool InputStringModify([HOptional] ref string inputString, HValidateConsoleInputCallback validationCallback) {
			// The cast binds the null to the caption parameter.
			return InputStringModify((string) null, ref inputString, validationCallback);
		}

        /// <summary>
        /// Method to describe that a string is required, and repeatedly prompt for the string value until valid input is received.
        /// </summary>
        /// <param name="inputString">byref The variable in which the entered input is written.  Input variable may be non-null, joining entry and input in same internal buffer.</param>
        /// <param name="options">How invalid inputs are handled.</param>
        /// <param name="validationCallback">A callback method that will be called to check if the user's input is valid; if null, HConsole.IsValidConsoleInput() is used.</param>
        /// <returns>True if inputString was changed by this input operation.</returns>
        public bool InputStringModify([HOptional] ref string inputString, HConsoleInputOptions options, HValidateConsoleInputCallback validationCallback) {
            // The cast binds the null to the caption parameter.
            return InputStringModify((string)null, ref inputString, options, validationCallback);
        }
		/// <summary>
		/// Method to describe that a string is required, and repeatedly prompt for the string value until valid input is received.
		/// </summary>
		/// <param name="caption">A text to write before the prompt and response field.</param>
		/// <param name="inputString">byref The variable in which the entered input is written.  Input variable may be non-null, joining entry and input in same internal buffer.</param>
		/// <returns>True if inputString was changed by this input operation.</returns>						
		public bool InputStringModify([HOptional] string caption, [HOptional] ref string inputString) {
			// The ref variable passes through unchanged, so any existing value is the starting
			// content of the entry. Null colors, None options and a null callback select all
			// defaults.
			return InputStringModify(caption, (ConsoleColor?)null, 0, ref inputString, (ConsoleColor?)null, (ConsoleColor?)null,
			                         HConsoleInputOptions.None, (HValidateConsoleInputCallback)null);
		}

        /// <summary>
        /// Method to describe that a string is required, and repeatedly prompt for the string value until valid input is received.
        /// </summary>
        /// <param name="caption">A text to write before the prompt and response field.</param>
        /// <param name="inputString">byref The variable in which the entered input is written.  Input variable may be non-null, joining entry and input in same internal buffer.</param>
        /// <param name="options">How invalid inputs are handled.</param>
        /// <returns>True if inputString was changed by this input operation.</returns>
        public bool InputStringModify([HOptional] string caption, [HOptional] ref string inputString, HConsoleInputOptions options) {
            // Same defaults, with the caller's options.
            return InputStringModify(caption, (ConsoleColor?)null, 0, ref inputString, (ConsoleColor?)null,
                                     (ConsoleColor?)null, options, (HValidateConsoleInputCallback)null);
        }

		/// <summary>
		/// Method to describe that a string is required, and repeatedly prompt for the string value until valid input is received.
		/// </summary>
		/// <param name="caption">A text to write before the prompt and response field.</param>
		/// <param name="inputString">byref The variable in which the entered input is written.  Input variable may be non-null, joining entry and input in same internal buffer.</param>
        /// <param name="validationCallback">A callback method that will be called to check if the user's input is valid; if null, HConsole.IsValidConsoleInput() is used.</param>
		/// <returns>True if inputString was changed by this input operation.</returns>						
		public bool InputStringModify([HOptional] string caption, [HOptional] ref string inputString, 
                                      [HOptional] HValidateConsoleInputCallback validationCallback) {
			// Same defaults, with the caller's validation callback.
			return InputStringModify(caption, (ConsoleColor?)null, 0, ref inputString, (ConsoleColor?)null, (ConsoleColor?)null, HConsoleInputOptions.None,
            validationCallback);
		}

        /// <summary>
        /// Method to describe that a string is required, and repeatedly prompt for the string value until valid input is received.
        /// </summary>
        /// <param name="caption">A text to write before the prompt and response field.</param>
        /// <param name="inputString">byref The variable in which the entered input is written.  Input variable may be non-null, joining entry and input in same internal buffer.</param>
        /// <param name="options">How invalid inputs are handled.</param>
        /// <param name="validationCallback">A callback method that will be called to check if the user's input is valid; if null, HConsole.IsValidConsoleInput() is used.</param>
        /// <returns>True if inputString was changed by this input operation.</returns>
        public bool InputStringModify([HOptional] string caption, [HOptional] ref string inputString, HConsoleInputOptions options,
                                      [HOptional] HValidateConsoleInputCallback validationCallback) {
            // Both options and callback come from the caller, and maxCaptionLength 0 means no
            // padding.
            return InputStringModify(caption, (ConsoleColor?)null, 0, ref inputString, (ConsoleColor?)null, (ConsoleColor?)null, options,
            validationCallback);
        }

		/// <summary>
		/// Method to describe that a string is required, and repeatedly prompt for the string value until valid input is received.
		/// </summary>
		/// <param name="caption">A text to write before the prompt and response field.</param>
        /// <param name="captionColor">The color with which the caption is written.  If null, the default color for input captions will be used.</param>
        /// <param name="inputString">byref The variable in which the entered input is written.  Input variable may be non-null, joining entry and input in same internal buffer.</param>
		/// <returns>True if inputString was changed by this input operation.</returns>		
		public bool InputStringModify([HOptional] string caption, ConsoleColor? captionColor, [HOptional] ref string inputString) {
			// The 0 binds to maxCaptionLength.
			return InputStringModify(caption, captionColor, 0, ref inputString);
		}

        /// <summary>
        /// Method to describe that a string is required, and repeatedly prompt for the string value until valid input is received.
        /// </summary>
        /// <param name="caption">A text to write before the prompt and response field.</param>
        /// <param name="captionColor">The color with which the caption is written.  If null, the default color for input captions will be used.</param>
        /// <param name="inputString">byref The variable in which the entered input is written.  Input variable may be non-null, joining entry and input in same internal buffer.</param>
        /// <param name="options">How invalid inputs are handled.</param>
        /// <returns>True if inputString was changed by this input operation.</returns>
        public bool InputStringModify([HOptional] string caption, ConsoleColor? captionColor, [HOptional] ref string inputString, HConsoleInputOptions options) {
            // The 0 binds to maxCaptionLength.
            return InputStringModify(caption, captionColor, 0, ref inputString, options);
        }

		/// <summary>
		/// Method to describe that a string is required, and repeatedly prompt for the string value until valid input is received.
		/// </summary>
		/// <param name="caption">A text to write before the prompt and response field.</param>
        /// <param name="captionColor">The color with which the caption is written.  If null, the default color for input captions will be used.</param>
        /// <param name="inputString">byref The variable in which the entered input is written.  Input variable may be non-null, joining entry and input in same internal buffer.</param>
        /// <param name="validationCallback">A callback method that will be called to check if the user's input is valid; if null, HConsole.IsValidConsoleInput() is used.</param>
		/// <returns>True if inputString was changed by this input operation.</returns>		
		public bool InputStringModify([HOptional] string caption, ConsoleColor? captionColor, [HOptional] ref string inputString, 
                                      [HOptional] HValidateConsoleInputCallback validationCallback) {
			// The 0 binds to maxCaptionLength.
			return InputStringModify(caption, captionColor, 0, ref inputString, validationCallback);
		}

        /// <summary>
        /// Method to describe that a string is required, and repeatedly prompt for the string value until valid input is received.
        /// </summary>
        /// <param name="caption">A text to write before the prompt and response field.</param>
        /// <param name="captionColor">The color with which the caption is written.  If null, the default color for input captions will be used.</param>
        /// <param name="inputString">byref The variable in which the entered input is written.  Input variable may be non-null, joining entry and input in same internal buffer.</param>
        /// <param name="options">How invalid inputs are handled.</param>
        /// <param name="validationCallback">A callback method that will be called to check if the user's input is valid; if null, HConsole.IsValidConsoleInput() is used.</param>
        /// <returns>True if inputString was changed by this input operation.</returns>
        public bool InputStringModify([HOptional] string caption, ConsoleColor? captionColor, [HOptional] ref string inputString,
                                      HConsoleInputOptions options, [HOptional] HValidateConsoleInputCallback validationCallback) {
            // The 0 binds to maxCaptionLength.
            return InputStringModify(caption, captionColor, 0, ref inputString, options, validationCallback);
        }

		/// <summary>
		/// Method to describe that a string is required, and repeatedly prompt for the string value until valid input is received.
		/// </summary>
		/// <param name="caption">A text to write before the prompt and response field.</param>
		/// <param name="maxCaptionLength">The total length on which all captions are aligned before printing the user's response.  If the caption is longer than this, the user's response is written directly after the caption with no extra space.</param>
        /// <param name="inputString">byref The variable in which the entered input is written.  Input variable may be non-null, joining entry and input in same internal buffer.</param>
		/// <returns>True if inputString was changed by this input operation.</returns>						
		public bool InputStringModify(string caption, [HOptional] int maxCaptionLength, [HOptional] ref string inputString) {
			// The casts pick the full overload and leave the colors, options and validation at
			// their defaults.
			return InputStringModify(caption, (ConsoleColor?) null, maxCaptionLength, ref inputString, (ConsoleColor?) null,
                                      (ConsoleColor?)null, HConsoleInputOptions.None, (HValidateConsoleInputCallback)null);
		}

        /// <summary>
        /// Method to describe that a string is required, and repeatedly prompt for the string value until valid input is received.
        /// </summary>
        /// <param name="caption">A text to write before the prompt and response field.</param>
        /// <param name="maxCaptionLength">The total length on which all captions are aligned before printing the user's response.  If the caption is longer than this, the user's response is written directly after the caption with no extra space.</param>
        /// <param name="inputString">byref The variable in which the entered input is written.  Input variable may be non-null, joining entry and input in same internal buffer.</param>
        /// <param name="options">How invalid inputs are handled.</param>
        /// <returns>True if inputString was changed by this input operation.</returns>
        public bool InputStringModify(string caption, [HOptional] int maxCaptionLength, [HOptional] ref string inputString,
                                      HConsoleInputOptions options) {
            // Keeps the caller's options. Everything else defaults.
            return InputStringModify(caption, (ConsoleColor?)null, maxCaptionLength, ref inputString, (ConsoleColor?)null,
                                     (ConsoleColor?)null, options, (HValidateConsoleInputCallback)null);
        }

		/// <summary>
		/// Method to describe that a string is required, and repeatedly prompt for the string value until valid input is received.
		/// </summary>
		/// <param name="caption">A text to write before the prompt and response field.</param>
		/// <param name="maxCaptionLength">The total length on which all captions are aligned before printing the user's response.  If the caption is longer than this, the user's response is written directly after the caption with no extra space.</param>
        /// <param name="inputString">byref The variable in which the entered input is written.  Input variable may be non-null, joining entry and input in same internal buffer.</param>
        /// <param name="validationCallback">A callback method that will be called to check if the user's input is valid; if null, HConsole.IsValidConsoleInput() is used.</param>
		/// <returns>True if inputString was changed by this input operation.</returns>						
		public bool InputStringModify(string caption, [HOptional] int maxCaptionLength, 
                                      [HOptional] ref string inputString, [HOptional] HValidateConsoleInputCallback validationCallback) {
			// Keeps the caller's callback. Everything else defaults.
			return InputStringModify(caption, (ConsoleColor?) null, maxCaptionLength, ref inputString, (ConsoleColor?) null,
                                      (ConsoleColor?)null, HConsoleInputOptions.None, validationCallback);
		}

        /// <summary>
        /// Method to describe that a string is required, and repeatedly prompt for the string value until valid input is received.
        /// </summary>
        /// <param name="caption">A text to write before the prompt and response field.</param>
        /// <param name="maxCaptionLength">The total length on which all captions are aligned before printing the user's response.  If the caption is longer than this, the user's response is written directly after the caption with no extra space.</param>
        /// <param name="inputString">byref The variable in which the entered input is written.  Input variable may be non-null, joining entry and input in same internal buffer.</param>
        /// <param name="options">How invalid inputs are handled.</param>
        /// <param name="validationCallback">A callback method that will be called to check if the user's input is valid; if null, HConsole.IsValidConsoleInput() is used.</param>
        /// <returns>True if inputString was changed by this input operation.</returns>
        public bool InputStringModify(string caption, [HOptional] int maxCaptionLength, [HOptional] ref string inputString,
                                      HConsoleInputOptions options, [HOptional] HValidateConsoleInputCallback validationCallback) {
            // Keeps the caller's options and callback.
            return InputStringModify(caption, (ConsoleColor?)null, maxCaptionLength, ref inputString, (ConsoleColor?)null,
                                     (ConsoleColor?)null, options, validationCallback);
        }

		/// <summary>
		/// Method to describe that a string is required, and repeatedly prompt for the string value until valid input is received.
		/// </summary>
		/// <param name="caption">A text to write before the prompt and response field.</param>
		/// <param name="captionColor">The color with which the caption is written.  If null, the default color for input captions will be used.</param>
		/// <param name="maxCaptionLength">The total length on which all captions are aligned before printing the user's response.  If the caption is longer than this, the user's response is written directly after the caption with no extra space.</param>
        /// <param name="inputString">byref The variable in which the entered input is written.  Input variable may be non-null, joining entry and input in same internal buffer.</param>
		/// <returns>True if inputString was changed by this input operation.</returns>						
		public bool InputStringModify(string caption, ConsoleColor? captionColor, [HOptional] int maxCaptionLength, 
                                      [HOptional] ref string inputString) {
			// Keeps the caption color and maxCaptionLength. Everything else defaults.
			return InputStringModify(caption, captionColor, maxCaptionLength, ref inputString, (ConsoleColor?) null,
                                      (ConsoleColor?)null, HConsoleInputOptions.None, (HValidateConsoleInputCallback)null);
		}

        /// <summary>
        /// Method to describe that a string is required, and repeatedly prompt for the string value until valid input is received.
        /// </summary>
        /// <param name="caption">A text to write before the prompt and response field.</param>
        /// <param name="captionColor">The color with which the caption is written.  If null, the default color for input captions will be used.</param>
        /// <param name="maxCaptionLength">The total length on which all captions are aligned before printing the user's response.  If the caption is longer than this, the user's response is written directly after the caption with no extra space.</param>
        /// <param name="inputString">byref The variable in which the entered input is written.  Input variable may be non-null, joining entry and input in same internal buffer.</param>
        /// <param name="options">How invalid inputs are handled.</param>
        /// <returns>True if inputString was changed by this input operation.</returns>
        public bool InputStringModify(string caption, ConsoleColor? captionColor, [HOptional] int maxCaptionLength,
                                      [HOptional] ref string inputString, HConsoleInputOptions options) {
            // Keeps the caption color, maxCaptionLength and options.
            return InputStringModify(caption, captionColor, maxCaptionLength, ref inputString, (ConsoleColor?)null,
                                     (ConsoleColor?)null, options, (HValidateConsoleInputCallback)null);
        }

		/// <summary>
		/// Method to describe that a string is required, and repeatedly prompt for the string value until valid input is received.
		/// </summary>
		/// <param name="caption">A text to write before the prompt and response field.</param>
		/// <param name="captionColor">The color with which the caption is written.  If null, the default color for input captions will be used.</param>
		/// <param name="maxCaptionLength">The total length on which all captions are aligned before printing the user's response.  If the caption is longer than this, the user's response is written directly after the caption with no extra space.</param>
        /// <param name="inputString">byref The variable in which the entered input is written.  Input variable may be non-null, joining entry and input in same internal buffer.</param>
        /// <param name="validationCallback">A callback method that will be called to check if the user's input is valid; if null, HConsole.IsValidConsoleInput() is used.</param>
		/// <returns>True if inputString was changed by this input operation.</returns>						
		public bool InputStringModify(string caption, ConsoleColor? captionColor, [HOptional] int maxCaptionLength, 
                                      [HOptional] ref string inputString, [HOptional] HValidateConsoleInputCallback validationCallback) {
			// Keeps the caption color, maxCaptionLength and callback.
			return InputStringModify(caption, captionColor, maxCaptionLength, ref inputString, (ConsoleColor?) null, (ConsoleColor?) null, 
                                     HConsoleInputOptions.None, validationCallback);
		}
        
		/// <summary>
        /// Method to describe that a string is required, and repeatedly prompt for the string value until valid input is received.
        /// </summary>
        /// <param name="caption">A text to write before the prompt and response field.</param>
        /// <param name="captionColor">The color with which the caption is written.  If null, the default color for input captions will be used.</param>
        /// <param name="maxCaptionLength">The total length on which all captions are aligned before printing the user's response.  If the caption is longer than this, the user's response is written directly after the caption with no extra space.</param>
        /// <param name="inputString">byref The variable in which the entered input is written.  Input variable may be non-null, joining entry and input in same internal buffer.</param>
        /// <param name="options">How invalid inputs are handled.</param>
        /// <param name="validationCallback">A callback method that will be called to check if the user's input is valid; if null, HConsole.IsValidConsoleInput() is used.</param>
        /// <returns>True if inputString was changed by this input operation.</returns>
        public bool InputStringModify(string caption, ConsoleColor? captionColor, [HOptional] int maxCaptionLength,
                                      [HOptional] ref string inputString, HConsoleInputOptions options,
                                      [HOptional] HValidateConsoleInputCallback validationCallback) {
            // Only the response foreground and background colors are defaulted here.
            return InputStringModify(caption, captionColor, maxCaptionLength, ref inputString, (ConsoleColor?)null, (ConsoleColor?)null,
                                     options, validationCallback);
        }
		#endregion
	}
}
