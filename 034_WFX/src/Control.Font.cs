using System.Drawing;
using CommonHelpers;

namespace WFX
{
    partial class Control
    {
        /// <summary>
        /// Makes the altered fonts that Control's font helpers assign. It stands inside Control, where
        /// Control.cs calls it as Font: a WFX.Font beside the other WFX classes would take the name Font from
        /// ConsoleBox and ConsolePictureBox, which mean System.Drawing.Font.
        /// </summary>
        public static class Font
        {
            /// <summary>
            /// A new font like the given one, with the bold style added (bold) or taken away; the given font
            /// is not disposed.
            /// </summary>
            public static System.Drawing.Font CreateBold(System.Drawing.Font font, bool bold)
            {
                return CreateAltered(font, bold ? FontStyle.Bold : FontStyle.Regular, bold ? FontStyle.Regular : FontStyle.Bold);
            }

            /// <summary>
            /// A new font like the given one, with stylesToAdd added and then stylesToRemove taken away
            /// (Regular, the zero flag, adds or removes nothing).
            /// </summary>
            public static System.Drawing.Font CreateAltered(System.Drawing.Font font, [HOptional] FontStyle stylesToAdd, [HOptional] FontStyle stylesToRemove)
            {
                HArgChecking.VerifyNotNull(font);

                return new System.Drawing.Font(font, (font.Style | stylesToAdd) & ~stylesToRemove);
            }
        }
    }
}
