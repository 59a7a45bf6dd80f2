/*
 * Maps each of the sixteen ConsoleColor values to a System.Drawing Color, which is used to paint
 * console text and background. The static constructor calls WFX_Library.Access before the first
 * conversion. DarkYellow has no named Color, so it is built from RGB components.
 */
using System;
using System.Drawing;

using CommonHelpers;

namespace WFX
{
    public static class ConsoleColorConverter
    {
        static ConsoleColorConverter()
        {
            WFX_Library.Access();
        }

        public static Color ToDrawingColor(ConsoleColor value)
        {
            switch (value)
            {
                case ConsoleColor.Black: return Color.Black;
                case ConsoleColor.Blue: return Color.Blue;
                case ConsoleColor.Cyan: return Color.Cyan;
                case ConsoleColor.DarkBlue: return Color.DarkBlue;
                case ConsoleColor.DarkCyan: return Color.DarkCyan;
                case ConsoleColor.DarkGray: return Color.DarkGray;
                case ConsoleColor.DarkGreen: return Color.DarkGreen;
                case ConsoleColor.DarkMagenta: return Color.DarkMagenta;
                case ConsoleColor.DarkRed: return Color.DarkRed;
                case ConsoleColor.DarkYellow: return Color.FromArgb(0x7F, 0x7F, 0x00);
                case ConsoleColor.Gray: return Color.Gray;
                case ConsoleColor.Green: return Color.Green;
                case ConsoleColor.Magenta: return Color.Magenta;
                case ConsoleColor.Red: return Color.Red;
                case ConsoleColor.White: return Color.White;
                case ConsoleColor.Yellow: return Color.Yellow;
                // Reached only for integers cast to ConsoleColor that name no member.
                default: throw new ArgumentException();
            }
        }
    }
}
