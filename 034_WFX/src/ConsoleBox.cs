/*
 * Shows console-style scrolling text in a Panel by creating and hosting a ConsolePictureBox and
 * forwarding every property and method to it. Setup runs in a fixed order: construct the box, set
 * colors, font and MaxLines, call PrepareProxyConsoleSettings, obtain an HConsole that carries
 * those settings, then pass it to Initialize. After that, Console is available and the appearance
 * setters throw. The panel's AutoScroll lets the inner control grow past the visible area as text
 * accumulates. The Recommended… and Accurate… values help a host resize the panel to fit whole
 * columns and whole lines.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;

using CommonHelpers;

namespace WFX
{
    public class ConsoleBox : Panel
    {
        private readonly ConsolePictureBox _ConsolePictureBox_;

        /// <summary>
        /// Hidden from the property grid and kept out of designer-generated code because setting it
        /// after Initialize throws.
        /// </summary>
        [DefaultValue(ConsolePictureBox.DefaultForegroundColor)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ConsoleColor ForegroundColor
        {
            get { return ConsolePictureBox.ForegroundColor; }
            set { ConsolePictureBox.ForegroundColor = value; }
        }

        [DefaultValue(ConsolePictureBox.DefaultBackgroundColor)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ConsoleColor BackgroundColor
        {
            get { return ConsolePictureBox.BackgroundColor; }
            set { ConsolePictureBox.BackgroundColor = value; }
        }

        /// <summary>
        /// Size of the line buffer; once it is full, each new line drops the oldest one.
        /// </summary>
        [DefaultValue(ConsolePictureBox.MaxLinesDefault)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int MaxLines
        {
            get { return ConsolePictureBox.MaxLines; }
            set { ConsolePictureBox.MaxLines = value; }
        }

        /// <summary>
        /// The font is measured once during Initialize to fix the column and line pitch, so it can
        /// be set only before then.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Font FixedFont
        {
            get { return ConsolePictureBox.FixedFont; }
            set { ConsolePictureBox.FixedFont = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsConsoleInitialized
        {
            get { return ConsolePictureBox.IsInitialized; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public HConsole Console
        {
            get { return ConsolePictureBox.Console; }
        }

        /// <summary>
        /// Panel width that fits every console column plus a vertical scroll bar and margins;
        /// RecommendedWidthCorrection is how far the current width is from it.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int RecommendedWidth
        {
            get { return ConsolePictureBox.RecommendedContainerWidth; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int RecommendedWidthCorrection
        {
            get { return ConsolePictureBox.RecommendedContainerWidthCorrection; }
        }

        /// <summary>
        /// Pixels to add to, or trim from, the panel's client height so that it holds a whole
        /// number of lines.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int AccurateHeightIncrement
        {
            get { return ConsolePictureBox.AccurateHeightIncrement; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int AccurateHeightDecrement
        {
            get { return ConsolePictureBox.AccurateHeightDecrement; }
        }

        public ConsoleBox(): base()
        {
            AutoScroll = true;

            // Reading Handle forces the window handle to exist before the picture box is built,
            // because that control parents itself here and draws and measures through
            // CreateGraphics.
            IntPtr noUse = Handle;
            _ConsolePictureBox_ = new ConsolePictureBox(this);
        }

        public void VerifyInitialized()
        {
            ConsolePictureBox.VerifyInitialized();
        }

        public void VerifyNotInitialized()
        {
            ConsolePictureBox.VerifyNotInitialized();
        }

        public HProxyConsoleSettings PrepareProxyConsoleSettings()
        {
            return ConsolePictureBox.PrepareProxyConsoleSettings();
        }

        public void Initialize(HConsole preparedProxyConsole)
        {
            ConsolePictureBox.Initialize(preparedProxyConsole);
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            // Copies the console background back onto the panel after reparenting, so the area
            // around the text keeps the same color.
            BackColor = ConsolePictureBox.BackColor;
        }

        /// <summary>
        /// Single access point to the inner control; if the field is unset it throws
        /// HOperationFailedException rather than a NullReferenceException.
        /// </summary>
        private ConsolePictureBox ConsolePictureBox
        {
            get
            {
                if (_ConsolePictureBox_ == null) throw new HOperationFailedException("Консольный бокс недоступен по причине недействительного оконного дескриптора на момент инициализации (конструктор \"ConsolePictureBox\").");
                return _ConsolePictureBox_;
            }
        }
    }
}
