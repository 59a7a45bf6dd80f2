/*
 * Draws console output onto a PictureBox that sits inside the ConsoleBox panel and grows as text
 * arrives, while the panel scrolls it. Before Initialize, the color, font and line-limit settings
 * can be changed. PrepareProxyConsoleSettings returns callbacks that pass writes and clears to
 * Dispatcher.Synchronize. Initialize checks that the console carries those settings, measures the
 * font and allocates the line buffer. It then sets _Console_, which marks the control as
 * initialized and locks the settings. Each write is drawn at once and stored as colored fragments,
 * so OnPaint can redraw from the buffer.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using CommonHelpers;

namespace WFX
{
    #region class ConsolePictureBox

    internal class ConsolePictureBox : PictureBox
    {
        #region static boilerplate

        /// <summary>
        /// Default size of the line buffer; when it is full, the oldest line is dropped.
        /// </summary>
        public const int MaxLinesDefault = 500;
        public const ConsoleColor DefaultForegroundColor = ConsoleColor.Gray;
        public const ConsoleColor DefaultBackgroundColor = ConsoleColor.Black;
        #endregion

        #region object lifetime
        private ConsoleColor _ForegroundColor_ = DefaultForegroundColor;
        private int _MaxLines_ = MaxLinesDefault;

        /// <summary>
        /// Copied into the proxy settings by PrepareProxyConsoleSettings and read back by
        /// Initialize; the color of each write comes from the callback argument.
        /// </summary>
        public ConsoleColor ForegroundColor
        {
            get { return _ForegroundColor_; }
            set
            {
                VerifyNotInitialized();
                _ForegroundColor_ = value;
            }
        }

        public ConsoleColor BackgroundColor
        {
            get { return _BackgroundColor_; }
            set
            {
                VerifyNotInitialized();

                // Stores the enum value and then paints both this control and the host panel with
                // the converted color, so the space outside the text matches.
                BackColor = _ParentPanel_.BackColor = ConsoleColorConverter.ToDrawingColor(_BackgroundColor_ = value);
            }
        }

        /// <summary>
        /// Changing the font after Initialize would leave the measured symbol width and line height
        /// stale, hence the check.
        /// </summary>
        public Font FixedFont
        {
            get { return Font; }
            set
            {
                VerifyNotInitialized();
                Font = value;
            }
        }

        public int MaxLines
        {
            get { return _MaxLines_; }
            set
            {
                VerifyNotInitialized();
                // For (_MaxLines_ ≤ 2) the implemented sequential queue is broken.
                if (_MaxLines_ <= 2) throw new ArgumentOutOfRangeException();
                _MaxLines_ = value;
            }
        }

        public int RecommendedContainerWidth
        {
            get
            {
                VerifyInitialized();

                // Worked example: 80 columns with an 8-pixel symbol and a 17-pixel scroll bar give
                // 640 + 17 + 4 + 4 = 665. Checked arithmetic throws OverflowException instead of
                // wrapping.
                return checked(_ConsoleWidth_ * _SymbolWidth_ + SystemInformation.VerticalScrollBarWidth + HArith.RoundDiv(_SymbolWidth_, 2) + _RightGap_);
            }
        }

        public int RecommendedContainerWidthCorrection
        {
            // Positive when the panel must widen to fit, negative when it is wider than needed.
            get { return checked(RecommendedContainerWidth - ContainerWidth); }
        }

        /// <summary>
        /// Example: a 250-pixel client height with 16-pixel lines leaves a decrement of 10, so the
        /// increment is (16 − 10) % 16 = 6. A remainder of 0 gives 0 for both. This getter throws
        /// before Initialize through AccurateHeightDecrement.
        /// </summary>
        public int AccurateHeightIncrement
        {
            // Rounding the result to possible LineHeight multiples should be done in caller code if necessary.
            get { return (_LineHeight_ - AccurateHeightDecrement) % _LineHeight_; }
        }

        public int AccurateHeightDecrement
        {
            get
            {
                // The remainder of the client height that does not fill a whole line, e.g. 250 %
                // 16 = 10.
                VerifyInitialized();

                // Rounding the result to possible LineHeight multiples should be done in caller code if necessary.
                return HArith.ConfinePositiveOrZero(_ParentPanel_.ClientSize.Height % _LineHeight_);
            }
        }

        /// <summary>
        /// The volatile _Console_ reference also serves as the initialization flag, so any thread
        /// can read it without a lock.
        /// </summary>
        [HLockFree]
        public bool IsInitialized
        {
            get { return _Console_ != null; }
        }

        [HLockFree]
        public HConsole Console
        {
            get
            {
                // Reads the volatile field once, so the null check and the returned value see the
                // same reference.
                HConsole preparedProxyConsole = _Console_;
                if (preparedProxyConsole == null) throw InvalidOperationException_NotInitialized;
                return preparedProxyConsole;
            }
        }

        /// <summary>
        /// Order matters: _ParentPanel_ must be set before the BackgroundColor setter, which writes
        /// the panel's BackColor. Both setters pass their not-initialized check because _Console_
        /// is still null.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Проверьте аргументы или экспортированные методы", Justification = "Нельзя задавать параметры по умолчанию в виде конструктора по умолчанию.")]
        public ConsolePictureBox(ConsoleBox container)
        {
            Margin = Padding.Empty;
            // Starts with zero size; the size changes through ApplySize once Initialize has run.
            Width = Height = 0;
            _ParentPanel_ = container;

            Parent = _ParentPanel_;
            FixedFont = new Font("Lucida Console", 10f, FontStyle.Bold, GraphicsUnit.Point);
            BackgroundColor = ConsoleColor.Black;

            SetStyle(ControlStyles.ResizeRedraw, true); // Redraw when size changed. From standard implementation of "OnResize".
        }
        #endregion



        #region class members
        /// <summary>
        /// Identity token stored in settings built by PrepareProxyConsoleSettings; because it is
        /// static, Initialize accepts settings prepared by any ConsolePictureBox.
        /// </summary>
        private static readonly object _ProxyConsoleSettingsMarker_ = new object();
        /// <summary>
        /// Handed to Dispatcher.Synchronize with every marshalled write and clear.
        /// </summary>
        private static readonly Type[] _ExceptionTypesForInterception_ = new Type[] { typeof(InvalidOperationException) };

        /// <summary>
        /// Set near the end of Initialize; once it is non-null, the control counts as initialized
        /// and the setters throw.
        /// </summary>
        private volatile HConsole _Console_;

        [SuppressMessage("Microsoft.Design", "CA1063:Корректно реализуйте Dispose", Justification = "Данное поле не тянет за собой необходимости вызова Dispose в своем классе.")]
        private Panel _ParentPanel_;

        private ConsoleColor _BackgroundColor_;
        /// <summary>
        /// Content size in pixels: _Width_ is the widest drawn line and _Height_ reaches the bottom
        /// of the current line.
        /// </summary>
        private int _Width_;
        private int _Height_;
        private int _RightGap_;
        private int _SymbolWidth_;
        private int _LineHeight_;

        /// <summary>
        /// Pixel position where the next fragment is drawn on the current line.
        /// </summary>
        private int _CursorLeft_;
        private int _CursorTop_;

        /// <summary>
        /// Column count of the console; _CursorColumn_ counts the characters already on the current
        /// line and never exceeds it.
        /// </summary>
        private int _ConsoleWidth_;
        private int _CursorColumn_;
        /// <summary>
        /// One entry per line, each an array of colored fragments; the last entry is the line being
        /// written, and the list holds at most MaxLines entries.
        /// </summary>
        private List<ConsoleLineFragment[]> _Lines_;
        private HSimpleDictionary<Color, SolidBrush> _ColorToBrushDictionary_;

        internal int LineHeight
        {
            get { return _LineHeight_; }
        }

        /// <summary>
        /// Makes repeated Dispose calls do nothing; the brushes exist only after Initialize, hence
        /// the null check below.
        /// </summary>
        private volatile bool _DisposeFlag_;

        protected override void Dispose(bool disposing)
        {
            if (_DisposeFlag_) return;
            _DisposeFlag_ = true;

            if (disposing)
            {
                if (_ColorToBrushDictionary_ != null)
                {
                    foreach (SolidBrush brush in _ColorToBrushDictionary_.Values) HDisposable.TryDispose(brush);
                }
            }
            base.Dispose(disposing);
        }
        #endregion



        #region [Get]/VerifyInitialized()
        [HThreadSafe]
        public void VerifyInitialized()
        {
            if (!IsInitialized) throw InvalidOperationException_NotInitialized;
        }

        [HThreadSafe]
        public void VerifyNotInitialized()
        {
            if (IsInitialized) throw InvalidOperationException_NotAccessibleAfterInitialization;
        }
        #endregion

        #region PrepareProxyConsoleSettings(), Initialize()
        /// <summary>
        /// The Write and WriteLine callbacks both go to OutputString and differ only in the line
        /// feed. Clear passes DoClear and a synchronous Refresh to the dispatcher.
        /// </summary>
        public HProxyConsoleSettings PrepareProxyConsoleSettings()
        {
            VerifyNotInitialized();

            HProxyConsoleSettings settings = new HProxyConsoleSettings(_ProxyConsoleSettingsMarker_);
            settings.ForegroundColor = ForegroundColor;
            settings.WriteCallback = (consoleColor, str) => OutputString(consoleColor, str, false);
            settings.WriteLineCallback = (consoleColor, str) => OutputString(consoleColor, str, true);
            settings.ClearCallback = () =>
            {
                Dispatcher.Synchronize(_ExceptionTypesForInterception_, () => { DoClear(); Refresh(); });
            };


            return settings;
        }

        public void Initialize(HConsole preparedProxyConsole)
        {
            HArgChecking.VerifyNotNull(preparedProxyConsole);
            preparedProxyConsole.VerifyReliesOnProxy();

            HProxyConsoleSettings preparedSettings = preparedProxyConsole.GetProxySettings();
            // Rejects settings that were not created by PrepareProxyConsoleSettings, and settings
            // whose callbacks have been cleared.
            if (preparedSettings.Marker != _ProxyConsoleSettingsMarker_) throw new ArgumentException("Prepared console has wrong proxy settings instance.");
            if (preparedSettings.WriteCallback == null || preparedSettings.WriteLineCallback == null || preparedSettings.ClearCallback == null)
                throw new HNullValueException("Proxy console callbacks must not be nulls.");

            VerifyNotInitialized();

            // Must run before _Console_ is set, because this setter throws once the control is
            // initialized.
            ForegroundColor = preparedSettings.ForegroundColor;


            // Needs a window handle, which is why ConsoleBox forces handle creation before
            // constructing this control.
            using (Graphics canvas = CreateGraphics())
            {

// NOTE: Из-за этого перед вызовом "PrepareProxyConsoleSettings" или [конструктором "ConsoleBox" или] ... обязательны ранние зондирующие вызовы 
// типа: box.Parent = panel.



                SizeF size = canvas.MeasureString(new String('─', 10), FixedFont);
                // Measuring ten symbols and dividing by ten spreads the extra space MeasureString
                // adds around a string, giving the column pitch. The line height below comes from
                // the vertical bar measured in vertical layout, taking the larger side to cover
                // either orientation. Both values also become the panel's scroll steps.
                _ParentPanel_.HorizontalScroll.SmallChange = _SymbolWidth_ = HArith.Round(size.Width / 10f);


// NOTE: Из-за этого перед вызовом "PrepareProxyConsoleSettings" или [конструктором "ConsoleBox" или] ... обязательны ранние зондирующие вызовы 
// типа: contentPanel.AutoScroll = HORIZONTAL|VERTICAL;



                SizeF barSize = canvas.MeasureString('│'.ToString(), FixedFont, _SymbolWidth_, new StringFormat { FormatFlags = StringFormatFlags.DirectionVertical });
                // Mono's libgdiplus lays the bar sideways in vertical text and reports the line height as the width.
                _ParentPanel_.VerticalScroll.SmallChange = _LineHeight_ = HArith.Round(Math.Max(barSize.Height, barSize.Width));
                // Blank margin of half a symbol kept to the right of the widest line, e.g. 4
                // pixels for an 8-pixel symbol.
                _RightGap_ = _SymbolWidth_ / 2;
            }

            _Lines_ = new List<ConsoleLineFragment[]>(MaxLines);
            _ColorToBrushDictionary_ = new HSimpleDictionary<Color, SolidBrush>();
            _ConsoleWidth_ = preparedProxyConsole.Width;

            // Set after the metrics and buffers are ready, so IsInitialized turns true only then;
            // DoClear needs it set.
            _Console_ = preparedProxyConsole;

            DoClear();
        }
        #endregion



        #region PUBLIC METHODS

        /// <summary>
        ///  Sets the optimal control size. Must be called after a normal change of the container size.
        /// </summary>
        public void ApplySize()
        {
            if (IsInitialized)
            {
                ApplyWidth();
                ApplyHeight();
            }
        }
        #endregion



        #region EVENT HANDLERS
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);

            if (!IsInitialized) return;

            Graphics grfx = pe.Graphics;

            for (int i = 0; i < _Lines_.Count; i++)
            {
                int top = checked(i * _LineHeight_);

                if (checked(top + _LineHeight_) < checked((int)grfx.ClipBounds.Top) || top > checked((int)grfx.ClipBounds.Bottom)) continue; // Вне видимой области.

                ConsoleLineFragment[] line = _Lines_[i];

                // left advances by each fragment's fixed-pitch width, so fragments line up on the
                // column grid.
                for (int j = 0, left = 0; j < line.Length; j++)
                {
                    ConsoleLineFragment fragment = line[j];
                    left = checked(left + DrawString(grfx, fragment.Color, fragment.String, left, top));
                }
            }
        }
        #endregion



        #region PRIVATE METHODS
        private int ContainerWidth
        {
            get { return _ParentPanel_.Width; }
        }

        private int ContainerHeight
        {
            get { return _ParentPanel_.Height; }
        }

        private void ApplyWidth()
        {
            // The control is as wide as the widest line plus the right gap.
            if (IsInitialized) Width = checked(_Width_ + _RightGap_);
        }

        /// <summary>
        /// Once the content is taller than the client area, the leftover partial line is added.
        /// Example: 800 pixels of content, a 250-pixel client area and 16-pixel lines give 810.
        /// Scrolled to the bottom, the view spans 560 to 810, so its top falls on a line boundary.
        /// </summary>
        private void ApplyHeight()
        {
            if (!IsInitialized) return;

            int clientHeight = _ParentPanel_.ClientSize.Height;
            int heightCorrection = 0;
            if (_Height_ > clientHeight)
            {
                heightCorrection = (clientHeight % _LineHeight_) % _LineHeight_;
            }

            Height = checked(_Height_ + heightCorrection);
        }

        /// <summary>
        /// Requests the bottom-left corner by using the full control height as the vertical offset,
        /// which the panel limits to its scroll range. Returns true when it set a position and
        /// invalidated, so callers know a repaint is pending.
        /// </summary>
        private bool ScrollToLeftBottom()
        {
            Point prev = _ParentPanel_.AutoScrollPosition;
            Point next = new Point(0, Height);
            if (prev != next)
            {
                _ParentPanel_.AutoScrollPosition = next;
                Invalidate();
                return true;
            }
            else return false;
        }

        /// <summary>
        /// Resets the buffer to one empty line, the cursor to the origin and the content to one
        /// line height, then resizes, blanks and scrolls.
        /// </summary>
        private void DoClear()
        {
            VerifyInitialized();

            _Lines_.Clear();
            _Lines_.Add(new ConsoleLineFragment[0]);
            _CursorColumn_ = _CursorTop_ = _CursorLeft_ = 0;

            _Width_ = 0;
            _Height_ = _LineHeight_;
            ApplySize();

            using (Graphics grfx = CreateGraphics())
            {
                // Paints the background at once instead of waiting for the queued repaint.
                grfx.FillRectangle(GetBrush(BackColor), ClientRectangle);
            }

            ScrollToLeftBottom();
            Invalidate();
        }
        #endregion



        #region methods for module-wide using

        /// <summary>
        /// Null is rejected on the calling thread before marshalling; the initialization check runs
        /// inside the marshalled action.
        /// </summary>
        private void OutputString(ConsoleColor consoleColor, string str, bool feedLine)
        {
            HArgChecking.VerifyNotNull(str);

            Dispatcher.Synchronize(_ExceptionTypesForInterception_, () =>
            {
                VerifyInitialized();
                DoOutputString(consoleColor, str, feedLine);
            });
        }

        private void DoOutputString(ConsoleColor consoleColor, string str, bool feedLine)
        {
            // Scrolls to the bottom first so that text drawn immediately below lands in view.
            bool invalidation = ScrollToLeftBottom();
            bool fillLastLine = false;
            using (Graphics grfx = CreateGraphics())
            {
                StringBuilder text = new StringBuilder(str);

                // Wraps by splitting the text, and a text that exactly fills the row also wraps.
                // Example: 80 columns, cursor at column 75 and 12 characters: 5 are written as a
                // fed line and 7 remain. A leading space is dropped, leaving 6, and the final call
                // below writes the rest.
                while (checked(_CursorColumn_ + text.Length) >= _ConsoleWidth_)
                {
                    fillLastLine = true;

                    int symbolCount = checked(_ConsoleWidth_ - _CursorColumn_); // '_CursorColumn_' ≤ '_ConsoleWidth_' is invariant.

                    DoOutputStringAsLine(grfx, consoleColor, text.ToString(0, symbolCount), true, ref invalidation);

                    text.Remove(0, symbolCount);

                    // In fact we are wrapping lines in actual data, and DO NOT add ' '.
                    // More natural it will seem in a case of console-editor, because (any wrapping ↔ space-insertion) ⊂ (any wrapping).
                    if (text.Length > 0 && text[0] == ' ') text.Remove(0, 1);
                }
                // When wrapping already fed the line, fillLastLine prevents a second, empty line.
                // Example: an 80-character WriteLine at column 0 on an 80-column console produces
                // one line, not two.
                if (text.Length > 0 || feedLine && !fillLastLine) DoOutputStringAsLine(grfx, consoleColor, text.ToString(), feedLine, ref invalidation);
            }


            // A feed or wrap may have grown the control, so it scrolls again to keep the newest
            // line in view.
            if (feedLine || fillLastLine) invalidation |= ScrollToLeftBottom();
            if (invalidation) Refresh();
        }

        private void DoOutputStringAsLine(Graphics grfx, ConsoleColor consoleColor, string str, bool feedLine, ref bool invalidation)
        {
            Color color = ConsoleColorConverter.ToDrawingColor(consoleColor);

            int idx = _Lines_.Count - 1;
            _Lines_[idx] = HArray.Append(_Lines_[idx], new ConsoleLineFragment(color, str));
            // Drawn straight onto the control so it appears without a full repaint; the buffered
            // fragment lets OnPaint restore it later.
            _CursorLeft_ = checked(_CursorLeft_ + DrawString(grfx, color, str, _CursorLeft_, _CursorTop_));
            _CursorColumn_ = checked(_CursorColumn_ + str.Length);

            if (_CursorLeft_ >= _Width_)
            {
                _Width_ = _CursorLeft_;
                ApplyWidth();
            }

            if (feedLine)
            {
                _CursorLeft_ = 0;
                _Lines_.Add(new ConsoleLineFragment[0]);

                // Once the buffer exceeds MaxLines, the oldest line is dropped and _CursorTop_
                // stays on the last row. The widest line may have been the one removed, so the
                // width is recomputed.
                if (_Lines_.Count > _MaxLines_)
                {
                    _Lines_.RemoveAt(0);

                    // The only situations where maximum width should decrease in the current implementation are when maximum line is moved out or changed. The only situation where maximum line is changed is addition of a line while max capacity is reached. The shorted line than becomes maximum can be any line that was not maximum.
                    int maximumWidth = GetMaxLineWidth();
                    if (maximumWidth < _Width_) { _Width_ = maximumWidth; ApplyWidth(); }

                    // The remaining lines shift up a row while the drawn pixels stay put, so the
                    // whole control must be repainted.
                    invalidation = true;
                }
                else
                {
                    // The cursor moves down a row and the height grows to include the new line;
                    // e.g. with 16-pixel lines, the second feed puts the cursor at 32 and the
                    // height at 48.
                    _CursorTop_ = checked(_CursorTop_ + _LineHeight_);
                    _Height_ = checked(_CursorTop_ + _LineHeight_);
                    ApplyHeight();
                }
                _CursorColumn_ = 0;
            }
        }

        /// <summary>
        /// Returns symbol width × length rather than the drawn width, which keeps every position on
        /// the column grid.
        /// </summary>
        private int DrawString(Graphics grfx, Color color, string str, int left, int top)
        {
            TextRenderer.DrawText(grfx, str, FixedFont, new Point(left, top), color, TextFormatFlags.SingleLine);
            return checked(_SymbolWidth_ * str.Length);
        }

        #endregion



        #region private

        /// <summary>
        /// Creates and caches a brush the first time a color is requested, when the lookup yields
        /// null; Dispose releases the cached brushes.
        /// </summary>
        private SolidBrush GetBrush(Color color)
        {
            return _ColorToBrushDictionary_[color] ?? (_ColorToBrushDictionary_[color] = new SolidBrush(color));
        }

        /// <summary>
        /// Character count times symbol width; e.g. fragments of 5 and 7 characters with an 8-pixel
        /// symbol give 96.
        /// </summary>
        private int GetLineWidth(int idx)
        {
            ConsoleLineFragment[] line = _Lines_[idx];
            int width = 0;
            foreach (ConsoleLineFragment fragment in line) width = checked(width + fragment.String.Length);
            return checked(width * _SymbolWidth_);
        }

        /// <summary>
        /// Scans every buffered line; called only after the oldest line is dropped.
        /// </summary>
        private int GetMaxLineWidth()
        {
            int maxWidth = 0;
            for (int i = 0; i < _Lines_.Count; i = checked(i + 1)) maxWidth = Math.Max(GetLineWidth(i), maxWidth);
            return maxWidth;
        }

        /// <summary>
        /// Builds a fresh exception on each access, so each throw carries its own stack trace.
        /// </summary>
        private static InvalidOperationException InvalidOperationException_NotInitialized
        {
            get { return new InvalidOperationException("\"ConsoleBox\"-control was not initialized."); }
        }

        private static InvalidOperationException InvalidOperationException_NotAccessibleAfterInitialization
        {
            get { return new InvalidOperationException("Requested operation of \"ConsoleBox\"-control is not accessable after initialization."); }
        }

        #endregion

    }
    #endregion

    /// <summary>
    /// Immutable piece of one line: the text and the color it was written in.
    /// </summary>
    internal struct ConsoleLineFragment
    {
        public readonly Color Color;
        public readonly string String;
        public ConsoleLineFragment(Color color, string str)
        {
            Color = color;
            String = str;
        }
    }
}
