/*
 * Shows modal message boxes in a WPF program through many overloads. Each overload fills in
 * missing arguments (owner, caption, buttons, default result, icon, extra info) and forwards step
 * by step until it reaches ShowMessage. ShowMessage checks the main thread and calls
 * DoShowMessage. DoShowMessage raises BeforeShowHandler, builds the title, picks a sound from the
 * icon when none was chosen, manages the cursor, shows the box through a replaceable callback or
 * MessageBox.Show, then raises AfterShowHandler. Process-wide settings live in volatile static
 * fields behind public properties and are read again on each call, and callers must be on the main
 * thread.
 */
using System;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.ComponentModel;

using Kit = CommonHelpers;

namespace UserWin
{
    /// <summary>
    /// Static class, so every setting below is shared by the whole process. A setting changed from
    /// any thread applies to every box shown after the change, never to one already on screen,
    /// because DoShowMessage copies each setting into a local before it shows anything.
    /// </summary>
    public static class UXMessageBox
    {
        /// <summary>
        /// Default for UseBeeperAccompaniment. With true, DoShowMessage plays a sound with each box
        /// unless the chosen sound is None or HSound reports mute. With false, no beep or sound
        /// plays and the wait-cursor step before the box is skipped, since both depend on useSound.
        /// </summary>
        private const bool _UseBeeperAccompanimentDefault_ = true;

        /// <summary>
        /// Default for ProcessWin32MessageQueueWithoutInputBeforeShow. Being false, DoShowMessage
        /// does not call UXWMInputHelpers.ProcessMessageQueueWithoutInput before the box unless a
        /// caller turns the property on.
        /// </summary>
        private const bool _ProcessWin32MessageQueueWithoutInputBeforeShowDefault_ = false;

        /// <summary>
        /// Starting icon for YesNoDialog overloads that take no icon argument. The same constant is
        /// named by the DefaultValue attribute on YesNoDialogDefaultIcon, so the attribute and the
        /// field initializer cannot drift apart.
        /// </summary>
        private const MessageBoxImage _YesNoDialogDefaultIconDefault_ = MessageBoxImage.Exclamation;

        /// <summary>
        /// Starting icon for YesNoCancelDialog overloads that take no icon argument. It is kept
        /// separate from the YesNo one so that each dialog kind can be reconfigured on its own.
        /// </summary>
        private const MessageBoxImage _YesNoCancelDialogDefaultIconDefault_ = MessageBoxImage.Exclamation;

        /// <summary>
        /// When non-null, DoShowMessage calls this delegate instead of MessageBox.Show. It receives
        /// data, options, owner, text, exception, title, button, icon and default result, and
        /// whatever it returns is treated as the pressed button. It is the only path on which the
        /// exception from extraInfo reaches the display code.
        /// </summary>
        private static volatile UXShowMessageBoxCallback _ShowMessageBoxCallback_ = null; // binding between MessageBox.Show() and UXDispatcher.Synchronize<>()

        /// <summary>
        /// When non-null, GetAppropriateOwnerWindow returns this delegate's result instead of the
        /// anchor or main window. DoShowMessage never consults it, so a null owner passed to any
        /// Show method still reaches MessageBox.Show as an ownerless box.
        /// </summary>
        private static volatile UXGetMessageBoxOwnerWindowCallback _GetAppropriateOwnerWindowCallback_ = null;

        /// <summary>
        /// Volatile, so a value written by one thread is seen by the next read on any other. It is
        /// read through YesNoDialogDefaultIcon at the moment an icon-less YesNoDialog overload
        /// runs, not when the class loads.
        /// </summary>
        private static volatile MessageBoxImage _YesNoDialogDefaultIcon_ = _YesNoDialogDefaultIconDefault_;

        /// <summary>
        /// Volatile like the field above. It is read through YesNoCancelDialogDefaultIcon each time
        /// an icon-less YesNoCancelDialog overload is called.
        /// </summary>
        private static volatile MessageBoxImage _YesNoCancelDialogDefaultIcon_ = _YesNoCancelDialogDefaultIconDefault_;

        /// <summary>
        /// Null means captions are shown as given. Otherwise DoShowMessage runs string.Format with
        /// this string and the caption, so a {0} in it receives the caption. An unbalanced brace
        /// makes string.Format throw FormatException, and a string with no {0} shows the same fixed
        /// text for every caption. It is never applied to the application-title fallback used when
        /// the caption is null.
        /// </summary>
        private static volatile string _CaptionFormatString_ = null;

        /// <summary>
        /// Backing field for UseBeeperAccompaniment. DoShowMessage reads it once per call into a
        /// local, so one box uses one value for both the sound decision and the wait-cursor test.
        /// </summary>
        private static volatile bool _UseBeeperAccompaniment_ = _UseBeeperAccompanimentDefault_;

        /// <summary>
        /// Backing field for ProcessWin32MessageQueueWithoutInputBeforeShow. It is read once per
        /// box, just before the queue step.
        /// </summary>
        private static volatile bool _ProcessWin32MessageQueueWithoutInputBeforeShow_ = _ProcessWin32MessageQueueWithoutInputBeforeShowDefault_;

        /// <summary>
        /// The ConfirmationDialog overloads take the missing pieces in turn: a null owner, a null
        /// caption (later replaced by ConfirmationCaption), Exclamation as the icon and OK as the
        /// default button. They end in the seven-argument version that shows an OK/Cancel box and
        /// returns true only for OK.
        /// </summary>
        public static Task<bool> ConfirmationDialog(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            string text
            )
        {
            // The (Window) cast is needed: a bare null here would match both the owner-plus-text
            // overload and the text-plus-caption overload, and the call would not compile.
            return ConfirmationDialog(
                extraInfo, (Window)null, text
                );
        }

        public static Task<bool> ConfirmationDialog(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            string text
            )
        {
            // The null caption travels down to the final ConfirmationDialog, which swaps it for
            // ConfirmationCaption before the box is built.
            return ConfirmationDialog(
                extraInfo, owner, text, (string)null
                );
        }

        public static Task<bool> ConfirmationDialog(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            string text,
            [Kit.HOptional]string caption
            )
        {
            // A plain null is enough here, because no other four-argument overload takes something
            // null-compatible after extraInfo with two strings following.
            return ConfirmationDialog(
                extraInfo, null, text, caption
                );
        }

        public static Task<bool> ConfirmationDialog(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            string text,
            [Kit.HOptional]string caption,
            bool defaultOKButton
            )
        {
            // The bool picks which button is the default; the icon still comes from the
            // Exclamation fallback in the next step down.
            return ConfirmationDialog(
                extraInfo, null, text, caption, defaultOKButton
                );
        }

        public static Task<bool> ConfirmationDialog(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            string text,
            [Kit.HOptional]string caption
            )
        {
            // The Exclamation icon is hard-coded here. YesNoDialogDefaultIcon and
            // YesNoCancelDialogDefaultIcon have no effect on confirmation dialogs, so changing
            // those properties will not change this box.
            return ConfirmationDialog(
                extraInfo, owner, text, caption, icon: MessageBoxImage.Exclamation
                );
        }

        public static Task<bool> ConfirmationDialog(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            string text,
            [Kit.HOptional]string caption,
            bool defaultOKButton
            )
        {
            // Keeps the caller's defaultOKButton while supplying the same Exclamation icon as the
            // overload above. The two paths therefore differ only in which button is focused.
            return ConfirmationDialog(
                extraInfo, owner, text, caption, icon: MessageBoxImage.Exclamation, defaultOKButton: defaultOKButton
                );
        }

        public static Task<bool> ConfirmationDialog(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            string text,
            [Kit.HOptional]string caption,
            MessageBoxImage icon
            )
        {
            // Forwards with a null owner. MessageBox.Show is then called without an owner unless a
            // ShowMessageBoxCallback supplies its own behaviour.
            return ConfirmationDialog(
                extraInfo, null, text, caption, icon
                );
        }

        public static Task<bool> ConfirmationDialog(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            string text,
            [Kit.HOptional]string caption,
            MessageBoxImage icon,
            bool defaultOKButton
            )
        {
            // Same as the overload above but keeps the caller's default-button choice.
            return ConfirmationDialog(
                extraInfo, null, text, caption, icon, defaultOKButton
                );
        }

        public static Task<bool> ConfirmationDialog(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            string text,
            [Kit.HOptional]string caption,
            MessageBoxImage icon
            )
        {
            // OK is the default button when the caller gives none. Accepting the default therefore
            // confirms, and the task returns true.
            return ConfirmationDialog(
                extraInfo, owner, text, caption, icon, defaultOKButton: true
                );
        }

        public static async Task<bool> ConfirmationDialog(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            string text,
            [Kit.HOptional]string caption,
            MessageBoxImage icon,
            bool defaultOKButton
            )
        {
            // Shows an OKCancel box with the caption falling back to ConfirmationCaption. The
            // default is OK or Cancel according to defaultOKButton. Only an OK result gives true,
            // so Cancel, or any other value a ShowMessageBoxCallback returns, gives false.
            // Example: defaultOKButton false passes MessageBoxResult.Cancel, so accepting the
            // default yields false.
            return
                await ShowMessage(
                    extraInfo,
                    owner,
                    text,
                    caption ?? ConfirmationCaption,
                    MessageBoxButton.OKCancel, icon,
                    (defaultOKButton) ? MessageBoxResult.OK : MessageBoxResult.Cancel
                    ) == MessageBoxResult.OK
                ;
        }

        /// <summary>
        /// The YesNoCancelDialog overloads fill in a null owner, a null caption,
        /// YesNoCancelDialogDefaultIcon read at call time, and Yes as the default result. Unlike
        /// ConfirmationDialog, the caption is never replaced with a category caption, so a null
        /// caption reaches DoShowMessage and the box is titled with UXApplication.Title.
        /// </summary>
        public static Task<bool?> YesNoCancelDialog(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            string text
            )
        {
            return
                YesNoCancelDialog(
                    extraInfo, (Window)null, text
                    );
        }

        public static Task<bool?> YesNoCancelDialog(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            string text
            )
        {
            // The (string) cast makes the intent explicit: the null is the caption, not some other
            // argument.
            return
                YesNoCancelDialog(
                    extraInfo, owner, text, (string)null
                    );
        }

        public static Task<bool?> YesNoCancelDialog(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            string text,
            [Kit.HOptional]string caption
            )
        {
            return
                YesNoCancelDialog(
                    extraInfo, null, text, caption
                    );
        }

        public static Task<bool?> YesNoCancelDialog(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            string text,
            [Kit.HOptional]string caption,
            MessageBoxResult defaultResult
            )
        {
            // The defaultResult given here must be Yes, No or Cancel; the final overload checks
            // this.
            return
                YesNoCancelDialog(
                    extraInfo, null, text, caption, defaultResult
                    );
        }

        public static Task<bool?> YesNoCancelDialog(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            string text,
            [Kit.HOptional]string caption
            )
        {
            // YesNoCancelDialogDefaultIcon is read at the moment of this call. A change made to
            // that property after the task starts does not affect this box.
            return
                YesNoCancelDialog(extraInfo, owner, text, caption, YesNoCancelDialogDefaultIcon);
        }

        public static Task<bool?> YesNoCancelDialog(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            string text,
            [Kit.HOptional]string caption,
            MessageBoxResult defaultResult
            )
        {
            // Same icon lookup as above, keeping the caller's default result.
            return
                YesNoCancelDialog(extraInfo, owner, text, caption, YesNoCancelDialogDefaultIcon, defaultResult);
        }

        public static Task<bool?> YesNoCancelDialog(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            string text,
            [Kit.HOptional]string caption,
            MessageBoxImage icon
            )
        {
            return
                YesNoCancelDialog(
                    extraInfo, null, text, caption, icon
                    );
        }

        public static Task<bool?> YesNoCancelDialog(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            string text,
            [Kit.HOptional]string caption,
            MessageBoxImage icon,
            MessageBoxResult defaultResult
            )
        {
            // The caller's icon and default result go straight to the final overload with a null
            // owner.
            return
                YesNoCancelDialog(extraInfo, null, text, caption, icon, defaultResult);
        }

        public static Task<bool?> YesNoCancelDialog(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            string text,
            [Kit.HOptional]string caption,
            MessageBoxImage icon
            )
        {
            // Yes is the default result when the caller gives none, so accepting the default
            // yields true.
            return
                YesNoCancelDialog(
                    extraInfo, owner, text, caption, icon,
                    MessageBoxResult.Yes
                    );
        }

        public static async Task<bool?> YesNoCancelDialog(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            string text,
            [Kit.HOptional]string caption,
            MessageBoxImage icon,
            MessageBoxResult defaultResult
            )
        {
            // Only Yes, No or Cancel may be the default. Any other value, such as None or OK,
            // throws ArgumentException before any handler, sound or box runs. Because the method
            // is async, the exception is stored in the returned task and surfaces when that task
            // is awaited, not at the call itself.
            if
            (
                !Kit.HOps.IsOneOf<MessageBoxResult>
                (
                    defaultResult,
                    MessageBoxResult.Yes, MessageBoxResult.No, MessageBoxResult.Cancel
                    )
                )
            {
                throw new ArgumentException("Incorrect value for default result.");
            }
            // The caption is passed through unchanged, so a null caption makes DoShowMessage use
            // UXApplication.Title. The icon also arrives here unchanged, which lets a caller show
            // a YesNoCancel box with any image.
            switch
            (
                await
                    ShowMessage(
                        extraInfo,
                        owner,
                        text,
                        caption,
                        MessageBoxButton.YesNoCancel,
                        icon,
                        defaultResult
                        )
                    )
            {
                // Maps the three-way result to bool?: Yes becomes true, No becomes false, and
                // Cancel or any other value a ShowMessageBoxCallback might return becomes null.
                case MessageBoxResult.Yes:
                    return true;
                case MessageBoxResult.No:
                    return false;
                default:
                    return null;
            }
        }

        /// <summary>
        /// The YesNoDialog overloads mirror the YesNoCancel ones: a null owner, a null caption left
        /// for DoShowMessage to replace with UXApplication.Title, YesNoDialogDefaultIcon read at
        /// call time, and Yes as the default button.
        /// </summary>
        public static Task<bool> YesNoDialog(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            string text
            )
        {
            // The (Window) cast resolves the same ambiguity as in ConfirmationDialog: without it,
            // null could be the owner or the text.
            return
                YesNoDialog(
                    extraInfo, (Window)null, text
                    );
        }

        public static Task<bool> YesNoDialog(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            string text
            )
        {
            return
                YesNoDialog(
                    extraInfo, owner, text, (string)null
                    );
        }

        public static Task<bool> YesNoDialog(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            string text,
            [Kit.HOptional]string caption
            )
        {
            return
                YesNoDialog(
                    extraInfo, null, text, caption
                    );
        }

        public static Task<bool> YesNoDialog(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            string text,
            [Kit.HOptional]string caption,
            bool defaultYesButton
            )
        {
            // Keeps the caller's defaultYesButton; the icon is filled in one step further down.
            return
                YesNoDialog(
                    extraInfo, null, text, caption, defaultYesButton
                    );
        }

        public static Task<bool> YesNoDialog(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            string text,
            [Kit.HOptional]string caption
            )
        {
            // Reads YesNoDialogDefaultIcon now, so this box uses whatever icon the property holds
            // at the time of the call.
            return
                YesNoDialog(extraInfo, owner, text, caption, YesNoDialogDefaultIcon);
        }

        public static Task<bool> YesNoDialog(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            string text,
            [Kit.HOptional]string caption,
            bool defaultYesButton
            )
        {
            // Same lookup, keeping the caller's default-button choice.
            return
                YesNoDialog(extraInfo, owner, text, caption, YesNoDialogDefaultIcon, defaultYesButton);
        }

        public static Task<bool> YesNoDialog(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            string text,
            [Kit.HOptional]string caption,
            MessageBoxImage icon
            )
        {
            return
                YesNoDialog(
                    extraInfo, null, text, caption, icon
                    );
        }

        public static Task<bool> YesNoDialog(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            string text,
            [Kit.HOptional]string caption,
            MessageBoxImage icon,
            bool defaultYesButton
            )
        {
            return
                YesNoDialog(
                    extraInfo, null, text, caption, icon, defaultYesButton
                    );
        }

        public static Task<bool> YesNoDialog(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            string text,
            [Kit.HOptional]string caption,
            MessageBoxImage icon
            )
        {
            // Yes is the default button unless the caller says otherwise.
            return
                YesNoDialog(
                    extraInfo, owner, text, caption, icon, defaultYesButton: true
                    );
        }

        public static async Task<bool> YesNoDialog(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            string text,
            [Kit.HOptional]string caption,
            MessageBoxImage icon,
            bool defaultYesButton
            )
        {
            // Shows a YesNo box and returns true only for Yes. Example: defaultYesButton false
            // passes No as the default result, so accepting the default returns false. A callback
            // result other than Yes also gives false.
            return
                await ShowMessage(
                    extraInfo, owner,
                    text, caption, MessageBoxButton.YesNo, icon,
                    (defaultYesButton) ? MessageBoxResult.Yes : MessageBoxResult.No
                    ) == MessageBoxResult.Yes;
        }

        /// <summary>
        /// The *DialogFmt overloads build the text with string.Format before any dialog code runs.
        /// A bad format or a missing argument therefore throws FormatException straight from this
        /// call, not from the returned task. They take params object[], so values of any type can
        /// fill the placeholders.
        /// </summary>
        public static Task<bool> ConfirmationDialogFmt(
            string textFmt, params object[] parameters
            )
        {
            // The cast selects the owner overload. A bare null would match both the Window and the
            // UXShowMessageExtraInfo first parameter.
            return
                ConfirmationDialogFmt((Window)null, textFmt, parameters);
        }

        public static Task<bool> ConfirmationDialogFmt(
            [Kit.HOptional]Window owner,
            string textFmt, params object[] parameters
            )
        {
            // Supplies a null extraInfo, which later becomes a default-sound extra info in
            // ShowMessage.
            return
                ConfirmationDialogFmt((UXShowMessageExtraInfo)null, owner, textFmt, parameters);
        }

        public static Task<bool> ConfirmationDialogFmt(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            string textFmt, params object[] parameters
            )
        {
            return
                ConfirmationDialogFmt(extraInfo, null, textFmt, parameters);
        }

        public static Task<bool> ConfirmationDialogFmt(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            string textFmt, params object[] parameters
            )
        {
            // Formats, then calls the three-argument ConfirmationDialog. Caption, icon and default
            // button therefore all take that chain's defaults: ConfirmationCaption, Exclamation
            // and OK. Example: ("Delete {0} files?", 3) shows "Delete 3 files?".
            return
                ConfirmationDialog(extraInfo, owner, string.Format(textFmt, parameters));
        }

        public static Task<bool?> YesNoCancelDialogFmt(
            string textFmt, params object[] parameters
            )
        {
            // Same layering as ConfirmationDialogFmt: a null owner is chosen here by cast, then a
            // null extraInfo one step down.
            return
                YesNoCancelDialogFmt(
                    (Window)null, textFmt, parameters
                    );
        }

        public static Task<bool?> YesNoCancelDialogFmt(
            [Kit.HOptional]Window owner,
            string textFmt, params object[] parameters
            )
        {
            return
                YesNoCancelDialogFmt(
                    (UXShowMessageExtraInfo)null, owner, textFmt, parameters
                    );
        }

        public static Task<bool?> YesNoCancelDialogFmt(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            string textFmt, params object[] parameters
            )
        {
            return
                YesNoCancelDialogFmt(extraInfo, null, textFmt, parameters);
        }

        public static Task<bool?> YesNoCancelDialogFmt(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            string textFmt, params object[] parameters
            )
        {
            // Formats, then uses the three-argument YesNoCancelDialog. The box gets
            // UXApplication.Title as its title, YesNoCancelDialogDefaultIcon, and Yes as the
            // default.
            return
                YesNoCancelDialog(extraInfo, owner, string.Format(textFmt, parameters));
        }

        public static Task<bool> YesNoDialogFmt(
            string textFmt, params object[] parameters
            )
        {
            // The cast chooses the owner form, for the same reason as in the other Fmt methods.
            return
                YesNoDialogFmt((Window)null, textFmt, parameters);
        }

        public static Task<bool> YesNoDialogFmt(
            [Kit.HOptional]Window owner,
            string textFmt, params object[] parameters
            )
        {
            return
                YesNoDialogFmt((UXShowMessageExtraInfo)null, owner, textFmt, parameters);
        }

        public static Task<bool> YesNoDialogFmt(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            string textFmt, params object[] parameters
            )
        {
            return
                YesNoDialogFmt(extraInfo, null, textFmt, parameters);
        }

        public static Task<bool> YesNoDialogFmt(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            string textFmt, params object[] parameters
            )
        {
            // Formats, then uses the three-argument YesNoDialog, so the title falls back to
            // UXApplication.Title and Yes is the default.
            return
                YesNoDialog(extraInfo, owner, string.Format(textFmt, parameters));
        }

        /// <summary>
        /// The overloads without an extraInfo argument form a second layer. Each either supplies a
        /// typed null owner or passes a typed null extraInfo into the layer above. Nothing else is
        /// added, so their behaviour is the same as the matching extraInfo form called with null.
        /// </summary>
        public static Task<bool> ConfirmationDialog(
            string text
            )
        {
            return
                ConfirmationDialog((Window)null, text);
        }

        /// <summary>
        /// The (string)null picks the owner-text-caption overload in this layer; the caption later
        /// becomes ConfirmationCaption.
        /// </summary>
        public static Task<bool> ConfirmationDialog(
            [Kit.HOptional]Window owner,
            string text
            )
        {
            return
                ConfirmationDialog(owner, text, (string)null);
        }

        /// <summary>
        /// The (UXShowMessageExtraInfo) cast is required: the overload set also contains forms
        /// whose first parameter is a Window, so a bare null would be ambiguous.
        /// </summary>
        public static Task<bool> ConfirmationDialog(
            string text,
            [Kit.HOptional]string caption
            )
        {
            // ReSharper disable once IntroduceOptionalParameters.Global
            return
                ConfirmationDialog((UXShowMessageExtraInfo)null, text, caption);
        }

        public static Task<bool> ConfirmationDialog(
            string text,
            [Kit.HOptional]string caption,
            bool defaultOKButton
            )
        {
            // ReSharper disable once IntroduceOptionalParameters.Global
            return
                ConfirmationDialog((UXShowMessageExtraInfo)null, text, caption, defaultOKButton);
        }

        public static Task<bool> ConfirmationDialog(
            [Kit.HOptional]Window owner,
            string text,
            [Kit.HOptional]string caption
            )
        {
            // ReSharper disable once IntroduceOptionalParameters.Global
            return
                ConfirmationDialog((UXShowMessageExtraInfo)null, owner, text, caption);
        }

        /// <summary>
        /// Forwards to the extraInfo layer with both owner and default-button choice intact.
        /// </summary>
        public static Task<bool> ConfirmationDialog(
            [Kit.HOptional]Window owner,
            string text,
            [Kit.HOptional]string caption,
            bool defaultOKButton
            )
        {
            return
                ConfirmationDialog((UXShowMessageExtraInfo)null, owner, text, caption, defaultOKButton);
        }

        public static Task<bool> ConfirmationDialog(
            string text,
            [Kit.HOptional]string caption,
            MessageBoxImage icon
            )
        {
            return
                ConfirmationDialog((UXShowMessageExtraInfo)null, text, caption, icon);
        }

        public static Task<bool> ConfirmationDialog(
            string text,
            [Kit.HOptional]string caption,
            MessageBoxImage icon,
            bool defaultOKButton
            )
        {
            return
                ConfirmationDialog((UXShowMessageExtraInfo)null, text, caption, icon, defaultOKButton);
        }

        public static Task<bool> ConfirmationDialog(
            [Kit.HOptional]Window owner,
            string text,
            [Kit.HOptional]string caption,
            MessageBoxImage icon
            )
        {
            return
                ConfirmationDialog((UXShowMessageExtraInfo)null, owner, text, caption, icon);
        }

        /// <summary>
        /// The most complete form in this layer; it only adds the typed null extraInfo.
        /// </summary>
        public static Task<bool> ConfirmationDialog(
            [Kit.HOptional]Window owner,
            string text,
            [Kit.HOptional]string caption,
            MessageBoxImage icon,
            bool defaultOKButton
            )
        {
            return
                ConfirmationDialog((UXShowMessageExtraInfo)null, owner, text, caption, icon, defaultOKButton);
        }

        /// <summary>
        /// The YesNoCancel forms without extraInfo; they add nothing beyond a typed null extraInfo
        /// or owner.
        /// </summary>
        public static Task<bool?> YesNoCancelDialog(
            string text
            )
        {
            return
                YesNoCancelDialog((Window)null, text);
        }

        public static Task<bool?> YesNoCancelDialog(
            [Kit.HOptional]Window owner,
            string text
            )
        {
            return
                YesNoCancelDialog(owner, text, (string)null);
        }

        public static Task<bool?> YesNoCancelDialog(
            string text,
            [Kit.HOptional]string caption
            )
        {
            // ReSharper disable once IntroduceOptionalParameters.Global
            return
                YesNoCancelDialog((UXShowMessageExtraInfo)null, text, caption);
        }

        /// <summary>
        /// The defaultResult is still checked against Yes, No and Cancel by the final overload, and
        /// a bad value faults the returned task.
        /// </summary>
        public static Task<bool?> YesNoCancelDialog(
            string text,
            [Kit.HOptional]string caption,
            MessageBoxResult defaultResult
            )
        {
            // ReSharper disable once IntroduceOptionalParameters.Global
            return
                YesNoCancelDialog((UXShowMessageExtraInfo)null, text, caption, defaultResult);
        }

        public static Task<bool?> YesNoCancelDialog(
            [Kit.HOptional]Window owner,
            string text,
            [Kit.HOptional]string caption
            )
        {
            // ReSharper disable once IntroduceOptionalParameters.Global
            return
                YesNoCancelDialog((UXShowMessageExtraInfo)null, owner, text, caption);
        }

        public static Task<bool?> YesNoCancelDialog(
            [Kit.HOptional]Window owner,
            string text,
            [Kit.HOptional]string caption,
            MessageBoxResult defaultResult
            )
        {
            return
                YesNoCancelDialog((UXShowMessageExtraInfo)null, owner, text, caption, defaultResult);
        }

        public static Task<bool?> YesNoCancelDialog(
            string text,
            [Kit.HOptional]string caption,
            MessageBoxImage icon
            )
        {
            return
                YesNoCancelDialog((UXShowMessageExtraInfo)null, text, caption, icon);
        }

        public static Task<bool?> YesNoCancelDialog(
            string text,
            [Kit.HOptional]string caption,
            MessageBoxImage icon,
            MessageBoxResult defaultResult
            )
        {
            return
                YesNoCancelDialog((UXShowMessageExtraInfo)null, text, caption, icon, defaultResult);
        }

        public static Task<bool?> YesNoCancelDialog(
            [Kit.HOptional]Window owner,
            string text,
            [Kit.HOptional]string caption,
            MessageBoxImage icon
            )
        {
            return
                YesNoCancelDialog((UXShowMessageExtraInfo)null, owner, text, caption, icon);
        }

        /// <summary>
        /// Passes every argument through with a null extraInfo. ShowMessage then supplies a
        /// default-sound extra info, so the sound follows the icon.
        /// </summary>
        public static Task<bool?> YesNoCancelDialog(
            [Kit.HOptional]Window owner,
            string text,
            [Kit.HOptional]string caption,
            MessageBoxImage icon,
            MessageBoxResult defaultResult
            )
        {
            return
                YesNoCancelDialog((UXShowMessageExtraInfo)null, owner, text, caption, icon, defaultResult);
        }

        /// <summary>
        /// The YesNo forms without extraInfo. They mirror the YesNoCancel ones, except that the
        /// result is a plain bool.
        /// </summary>
        public static Task<bool> YesNoDialog(
            string text
            )
        {
            return
                YesNoDialog((Window)null, text);
        }

        public static Task<bool> YesNoDialog(
            [Kit.HOptional]Window owner,
            string text
            )
        {
            return
                YesNoDialog(owner, text, (string)null);
        }

        public static Task<bool> YesNoDialog(
            string text,
            [Kit.HOptional]string caption
            )
        {
            // ReSharper disable once IntroduceOptionalParameters.Global
            return
                YesNoDialog((UXShowMessageExtraInfo)null, text, caption);
        }

        public static Task<bool> YesNoDialog(
            string text,
            [Kit.HOptional]string caption,
            bool defaultYesButton
            )
        {
            // ReSharper disable once IntroduceOptionalParameters.Global
            return
                YesNoDialog((UXShowMessageExtraInfo)null, text, caption, defaultYesButton);
        }

        public static Task<bool> YesNoDialog(
            [Kit.HOptional]Window owner,
            string text,
            [Kit.HOptional]string caption
            )
        {
            // ReSharper disable once IntroduceOptionalParameters.Global
            return
                YesNoDialog((UXShowMessageExtraInfo)null, owner, text, caption);
        }

        /// <summary>
        /// Keeps owner, caption and default button, adding only the null extraInfo.
        /// </summary>
        public static Task<bool> YesNoDialog(
            [Kit.HOptional]Window owner,
            string text,
            [Kit.HOptional]string caption,
            bool defaultYesButton
            )
        {
            return
                YesNoDialog((UXShowMessageExtraInfo)null, owner, text, caption, defaultYesButton);
        }

        public static Task<bool> YesNoDialog(
            string text,
            [Kit.HOptional]string caption,
            MessageBoxImage icon
            )
        {
            return
                YesNoDialog((UXShowMessageExtraInfo)null, text, caption, icon);
        }

        public static Task<bool> YesNoDialog(
            string text,
            [Kit.HOptional]string caption,
            MessageBoxImage icon,
            bool defaultYesButton
            )
        {
            return
                YesNoDialog((UXShowMessageExtraInfo)null, text, caption, icon, defaultYesButton);
        }

        public static Task<bool> YesNoDialog(
            [Kit.HOptional]Window owner,
            string text,
            [Kit.HOptional]string caption,
            MessageBoxImage icon
            )
        {
            return
                YesNoDialog((UXShowMessageExtraInfo)null, owner, text, caption, icon);
        }

        /// <summary>
        /// The most complete YesNo form in this layer.
        /// </summary>
        public static Task<bool> YesNoDialog(
            [Kit.HOptional]Window owner,
            string text,
            [Kit.HOptional]string caption,
            MessageBoxImage icon,
            bool defaultYesButton
            )
        {
            return
                YesNoDialog((UXShowMessageExtraInfo)null, owner, text, caption, icon, defaultYesButton);
        }

        /// <summary>
        /// The ShowError overloads differ only in which of owner, caption, button, default result
        /// and exception they take. The forms without a button argument return plain Task, but they
        /// still wrap the Task&lt;MessageBoxResult&gt; of the full form, so awaiting them waits
        /// until the box closes.
        /// </summary>
        public static Task ShowError(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            string text
            )
        {
            return
                ShowError(
                    extraInfo, (Window)null, text
                    );
        }

        /// <summary>
        /// The typed null owner lets the button argument reach the overload that derives the
        /// default result from it.
        /// </summary>
        public static Task<MessageBoxResult> ShowError(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            string text,
            MessageBoxButton button
            )
        {
            return
                ShowError(
                    extraInfo, (Window)null, text, button
                    );
        }

        public static Task<MessageBoxResult> ShowError(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            string text,
            MessageBoxButton button,
            MessageBoxResult defaultResult
            )
        {
            return
                ShowError(
                    extraInfo, (Window)null, text, button, defaultResult
                    );
        }

        /// <summary>
        /// A null owner with the caller's caption; a null caption still becomes ErrorCaption
        /// further down.
        /// </summary>
        public static Task ShowError(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            string text,
            [Kit.HOptional]string caption
            )
        {
            return
                ShowError(
                    extraInfo, null, text, caption
                    );
        }

        public static Task<MessageBoxResult> ShowError(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            string text,
            [Kit.HOptional]string caption,
            MessageBoxButton button
            )
        {
            return
                ShowError(
                    extraInfo, null, text, caption, button
                    );
        }

        public static Task<MessageBoxResult> ShowError(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            string text,
            [Kit.HOptional]string caption,
            MessageBoxButton button,
            MessageBoxResult defaultResult
            )
        {
            return
                ShowError(
                    extraInfo, null, text, caption, button, defaultResult
                    );
        }

        /// <summary>
        /// Exception forms. How e is turned into text, and whether it is attached to extraInfo,
        /// depends on which overload the chain ends in; see the owner-taking exception forms below.
        /// </summary>
        public static Task ShowError(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            Exception e
            )
        {
            return
                ShowError(
                    extraInfo, null, e
                    );
        }

        public static Task<MessageBoxResult> ShowError(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            Exception e,
            MessageBoxButton button
            )
        {
            return
                ShowError(
                    extraInfo, null, e, button
                    );
        }

        /// <summary>
        /// This form carries both button and default result, so it ends in the overload that
        /// attaches e to extraInfo.
        /// </summary>
        public static Task<MessageBoxResult> ShowError(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            Exception e,
            MessageBoxButton button,
            MessageBoxResult defaultResult
            )
        {
            return
                ShowError(
                    extraInfo, null, e, button, defaultResult
                    );
        }

        public static Task ShowError(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            Exception e,
            [Kit.HOptional]string caption
            )
        {
            return
                ShowError(
                    extraInfo, null, e, caption
                    );
        }

        public static Task<MessageBoxResult> ShowError(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            Exception e,
            [Kit.HOptional]string caption,
            MessageBoxButton button
            )
        {
            return
                ShowError(
                    extraInfo, null, e, caption, button
                    );
        }

        /// <summary>
        /// Reaches the full exception form directly through a null owner.
        /// </summary>
        public static Task<MessageBoxResult> ShowError(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            Exception e,
            [Kit.HOptional]string caption,
            MessageBoxButton button,
            MessageBoxResult defaultResult
            )
        {
            return
                ShowError(
                    extraInfo, null, e, caption, button, defaultResult
                    );
        }

        public static Task ShowError(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            string text
            )
        {
            // The null caption becomes ErrorCaption in the full text form.
            return ShowError(
                extraInfo, owner, text, (string)null
                );
        }

        /// <summary>
        /// The owner parameter here lacks the HOptional mark, but a null owner is forwarded exactly
        /// as in the neighbouring overloads.
        /// </summary>
        public static Task<MessageBoxResult> ShowError(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            Window owner,
            string text,
            MessageBoxButton button
            )
        {
            return
                ShowError(
                    extraInfo, owner, text, (string)null, button
                    );
        }

        public static Task<MessageBoxResult> ShowError(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            Window owner,
            string text,
            MessageBoxButton button,
            MessageBoxResult defaultResult
            )
        {
            return
                ShowError(
                    extraInfo, owner, text, (string)null, button, defaultResult
                    );
        }

        public static Task ShowError(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            string text,
            [Kit.HOptional]string caption
            )
        {
            // An OK button when none is given. The result is still produced, but this overload's
            // Task return type hides it.
            return ShowError(
                extraInfo, owner, text, caption, MessageBoxButton.OK
                );
        }

        public static Task<MessageBoxResult> ShowError(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            string text,
            [Kit.HOptional]string caption,
            MessageBoxButton button
            )
        {
            // DefaultResultFromButton chooses the default from the button set. Example:
            // YesNoCancel gives Yes and OKCancel gives OK.
            return ShowError(
                extraInfo, owner, text, caption, button, DefaultResultFromButton(button)
                );
        }

        public static Task<MessageBoxResult> ShowError(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            string text,
            [Kit.HOptional]string caption,
            MessageBoxButton button,
            MessageBoxResult defaultResult
            )
        {
            // A null extraInfo is replaced by one carrying the Error sound, so DoShowMessage's
            // icon-based choice is not needed. A caller's extraInfo keeps its own sound; if that
            // is Default, the Hand icon still maps it to Error. A null caption becomes
            // ErrorCaption.
            return
                ShowMessage(
                    extraInfo ?? new UXShowMessageExtraInfo(Kit.HSounds.Error),
                    owner,
                    text,
                    caption ?? ErrorCaption,
                    button, MessageBoxImage.Hand, defaultResult
                    );
        }

        public static Task ShowError(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            Exception e
            )
        {
            // Goes on to the exception-plus-caption form, which converts e to text rather than
            // attaching it.
            return
                ShowError(
                    extraInfo, owner, e, (string)null
                    );
        }

        public static Task<MessageBoxResult> ShowError(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            Exception e,
            MessageBoxButton button
            )
        {
            return
                ShowError(
                    extraInfo, owner, e, (string)null, button
                    );
        }

        public static Task<MessageBoxResult> ShowError(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            Exception e,
            MessageBoxButton button,
            MessageBoxResult defaultResult
            )
        {
            return
                ShowError(
                    extraInfo, owner, e, (string)null, button, defaultResult
                    );
        }

        public static Task ShowError(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            Exception e,
            [Kit.HOptional]string caption
            )
        {
            // Converts e with HException.GetErrorMessage and continues on the text path. extraInfo
            // is passed on as given, and e is not attached to it. Only the exception forms that
            // take both a button and a default result attach it. Example: ShowError(e) ends here,
            // so a ShowMessageBoxCallback receives a null exception unless extraInfo already held
            // one.
            return
                ShowError(
                    extraInfo, owner, Kit.HException.GetErrorMessage(e), caption
                    );
        }

        public static Task<MessageBoxResult> ShowError(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            Exception e,
            [Kit.HOptional]string caption,
            MessageBoxButton button
            )
        {
            // Also converts e to text and takes the text path, so the exception is not attached
            // here either. The default result is then derived from the button.
            return
                ShowError(
                    extraInfo, owner, Kit.HException.GetErrorMessage(e), caption, button
                    );
        }

        public static Task<MessageBoxResult> ShowError(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            Exception e,
            [Kit.HOptional]string caption,
            MessageBoxButton button,
            MessageBoxResult defaultResult
            )
        {
            // Checks e before anything is shown. The method is not async, so whatever
            // HArgChecking.VerifyNotNull throws leaves this call directly rather than being stored
            // in a task.
            Kit.HArgChecking.VerifyNotNull(e);
            return
                ShowError(
                    UXShowMessageExtraInfo.ProvideWithException(extraInfo, e),
                    owner,
                    Kit.HException.GetErrorMessage(e),
                    caption, button, defaultResult
                    );
        }

        /// <summary>
        /// The ShowExclamation overloads follow the same layering as ShowError, but they have no
        /// exception forms and end in Exclamation-specific defaults.
        /// </summary>
        public static Task ShowExclamation(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            string text
            )
        {
            return
                ShowExclamation(
                    extraInfo, (Window)null, text
                    );
        }

        public static Task<MessageBoxResult> ShowExclamation(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            string text,
            MessageBoxButton button
            )
        {
            return
                ShowExclamation(
                    extraInfo, (Window)null, text, button
                    );
        }

        public static Task<MessageBoxResult> ShowExclamation(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            string text,
            MessageBoxButton button,
            MessageBoxResult defaultResult
            )
        {
            return
                ShowExclamation(
                    extraInfo, (Window)null, text, button, defaultResult
                    );
        }

        public static Task ShowExclamation(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            string text,
            [Kit.HOptional]string caption
            )
        {
            return
                ShowExclamation(
                    extraInfo, null, text, caption
                    );
        }

        public static Task<MessageBoxResult> ShowExclamation(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            string text,
            [Kit.HOptional]string caption,
            MessageBoxButton button
            )
        {
            return
                ShowExclamation(
                    extraInfo, null, text, caption, button
                    );
        }

        public static Task<MessageBoxResult> ShowExclamation(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            string text,
            [Kit.HOptional]string caption,
            MessageBoxButton button,
            MessageBoxResult defaultResult
            )
        {
            return
                ShowExclamation(
                    extraInfo, null, text, caption, button, defaultResult
                    );
        }

        public static Task ShowExclamation(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            string text
            )
        {
            return
                ShowExclamation(
                    extraInfo, owner, text, (string)null
                    );
        }

        public static Task<MessageBoxResult> ShowExclamation(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            string text,
            MessageBoxButton button
            )
        {
            return
                ShowExclamation(
                    extraInfo, owner, text, (string)null, button
                    );
        }

        public static Task<MessageBoxResult> ShowExclamation(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            string text,
            MessageBoxButton button,
            MessageBoxResult defaultResult
            )
        {
            return
                ShowExclamation(
                    extraInfo, owner, text, (string)null, button, defaultResult
                    );
        }

        public static Task ShowExclamation(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            string text,
            [Kit.HOptional]string caption
            )
        {
            // OK is the only button unless the caller chooses one.
            return ShowExclamation(
                extraInfo, owner, text, caption, MessageBoxButton.OK
                );
        }

        public static Task<MessageBoxResult> ShowExclamation(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            string text,
            [Kit.HOptional]string caption,
            MessageBoxButton button
            )
        {
            // The default result is derived from the button set, as in every category.
            return ShowExclamation(
                extraInfo, owner, text, caption, button, DefaultResultFromButton(button)
                );
        }

        public static Task<MessageBoxResult> ShowExclamation(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            string text,
            [Kit.HOptional]string caption,
            MessageBoxButton button,
            MessageBoxResult defaultResult
            )
        {
            // A null extraInfo gets the Exclamation sound, and a null caption gets
            // ExclamationCaption. The icon is Exclamation, the same image ShowWarning and
            // ShowSuccess use, so these three boxes differ only in sound and caption.
            return
                ShowMessage(
                    extraInfo ?? new UXShowMessageExtraInfo(Kit.HSounds.Exclamation),
                    owner,
                    text,
                    caption ?? ExclamationCaption,
                    button, MessageBoxImage.Exclamation, defaultResult
                    );
        }

        /// <summary>
        /// The ShowFailure overloads repeat the ShowError structure, including the exception forms,
        /// but end in Failure-specific defaults.
        /// </summary>
        public static Task ShowFailure(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            string text
            )
        {
            return
                ShowFailure(
                    extraInfo, (Window)null, text
                    );
        }

        public static Task<MessageBoxResult> ShowFailure(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            string text,
            MessageBoxButton button
            )
        {
            return
                ShowFailure(
                    extraInfo, (Window)null, text, button
                    );
        }

        public static Task<MessageBoxResult> ShowFailure(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            string text,
            MessageBoxButton button,
            MessageBoxResult defaultResult
            )
        {
            return
                ShowFailure(
                    extraInfo, (Window)null, text, button, defaultResult
                    );
        }

        public static Task ShowFailure(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            string text,
            [Kit.HOptional]string caption
            )
        {
            return
                ShowFailure(
                    extraInfo, null, text, caption
                    );
        }

        public static Task<MessageBoxResult> ShowFailure(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            string text,
            [Kit.HOptional]string caption,
            MessageBoxButton button
            )
        {
            return
                ShowFailure(
                    extraInfo, null, text, caption, button
                    );
        }

        public static Task<MessageBoxResult> ShowFailure(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            string text,
            [Kit.HOptional]string caption,
            MessageBoxButton button,
            MessageBoxResult defaultResult
            )
        {
            return
                ShowFailure(
                    extraInfo, null, text, caption, button, defaultResult
                    );
        }

        /// <summary>
        /// Follows the same exception routing as ShowError: only forms with both button and default
        /// result attach e to extraInfo.
        /// </summary>
        public static Task ShowFailure(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            Exception e
            )
        {
            return
                ShowFailure(
                    extraInfo, null, e
                    );
        }

        public static Task<MessageBoxResult> ShowFailure(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            Exception e,
            MessageBoxButton button
            )
        {
            return
                ShowFailure(
                    extraInfo, null, e, button
                    );
        }

        public static Task<MessageBoxResult> ShowFailure(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            Exception e,
            MessageBoxButton button,
            MessageBoxResult defaultResult
            )
        {
            return
                ShowFailure(
                    extraInfo, null, e, button, defaultResult
                    );
        }

        public static Task ShowFailure(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            Exception e,
            [Kit.HOptional]string caption
            )
        {
            return
                ShowFailure(
                    extraInfo, null, e, caption
                    );
        }

        public static Task<MessageBoxResult> ShowFailure(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            Exception e,
            [Kit.HOptional]string caption,
            MessageBoxButton button
            )
        {
            return
                ShowFailure(
                    extraInfo, null, e, caption, button
                    );
        }

        public static Task<MessageBoxResult> ShowFailure(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            Exception e,
            [Kit.HOptional]string caption,
            MessageBoxButton button,
            MessageBoxResult defaultResult
            )
        {
            return
                ShowFailure(
                    extraInfo, null, e, caption, button, defaultResult
                    );
        }

        public static Task ShowFailure(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            string text
            )
        {
            return
                ShowFailure(
                    extraInfo, owner, text, (string)null
                    );
        }

        public static Task<MessageBoxResult> ShowFailure(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            Window owner,
            string text,
            MessageBoxButton button
            )
        {
            return
                ShowFailure(
                    extraInfo, owner, text, (string)null, button
                    );
        }

        public static Task<MessageBoxResult> ShowFailure(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            Window owner,
            string text,
            MessageBoxButton button,
            MessageBoxResult defaultResult
            )
        {
            return
                ShowFailure(
                    extraInfo, owner, text, (string)null, button, defaultResult
                    );
        }

        public static Task ShowFailure(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            string text,
            [Kit.HOptional]string caption
            )
        {
            // An OK box when no button is given; the Task return type hides the result.
            return ShowFailure(
                extraInfo, owner, text, caption, MessageBoxButton.OK
                );
        }

        public static Task<MessageBoxResult> ShowFailure(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            string text,
            [Kit.HOptional]string caption,
            MessageBoxButton button
            )
        {
            return ShowFailure(
                extraInfo, owner, text, caption, button, DefaultResultFromButton(button)
                );
        }

        public static Task<MessageBoxResult> ShowFailure(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            string text,
            [Kit.HOptional]string caption,
            MessageBoxButton button,
            MessageBoxResult defaultResult
            )
        {
            // A null extraInfo gets the Failure sound, and a null caption gets FailureCaption. The
            // icon is Hand, the same as ShowError, so an error and a failure look alike and differ
            // only in sound and caption.
            return
                ShowMessage(
                    extraInfo ?? (new UXShowMessageExtraInfo(Kit.HSounds.Failure)),
                    owner,
                    text,
                    caption ?? FailureCaption,
                    button, MessageBoxImage.Hand, defaultResult
                    );
        }

        public static Task ShowFailure(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            Exception e
            )
        {
            return
                ShowFailure(
                    extraInfo, owner, e, (string)null
                    );
        }

        public static Task<MessageBoxResult> ShowFailure(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            Exception e,
            MessageBoxButton button
            )
        {
            return
                ShowFailure(
                    extraInfo, owner, e, (string)null, button
                    );
        }

        public static Task<MessageBoxResult> ShowFailure(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            Exception e,
            MessageBoxButton button,
            MessageBoxResult defaultResult
            )
        {
            return
                ShowFailure(
                    extraInfo, owner, e, (string)null, button, defaultResult
                    );
        }

        public static Task ShowFailure(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            Exception e,
            [Kit.HOptional]string caption
            )
        {
            // Converts e to text and stays on the text path, so extraInfo goes on without the
            // exception.
            return
                ShowFailure(
                    extraInfo, owner, Kit.HException.GetErrorMessage(e), caption
                    );
        }

        public static Task<MessageBoxResult> ShowFailure(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            Exception e,
            [Kit.HOptional]string caption,
            MessageBoxButton button
            )
        {
            return
                ShowFailure(
                    extraInfo, owner, Kit.HException.GetErrorMessage(e), caption, button
                    );
        }

        public static Task<MessageBoxResult> ShowFailure(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            Exception e,
            [Kit.HOptional]string caption,
            MessageBoxButton button,
            MessageBoxResult defaultResult
            )
        {
            // The null check on e runs synchronously before ProvideWithException and
            // GetErrorMessage use it.
            Kit.HArgChecking.VerifyNotNull(e);
            return
                ShowFailure(
                    UXShowMessageExtraInfo.ProvideWithException(extraInfo, e),
                    owner,
                    Kit.HException.GetErrorMessage(e),
                    caption, button, defaultResult
                    );
        }

        /// <summary>
        /// The ShowInformation overloads: same layering, ending in the Asterisk icon with the
        /// Information sound.
        /// </summary>
        public static Task ShowInformation(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            string text
            )
        {
            return
                ShowInformation(
                    extraInfo, (Window)null, text
                    );
        }

        public static Task<MessageBoxResult> ShowInformation(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            string text,
            MessageBoxButton button
            )
        {
            return
                ShowInformation(
                    extraInfo, (Window)null, text, button
                    );
        }

        public static Task<MessageBoxResult> ShowInformation(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            string text,
            MessageBoxButton button,
            MessageBoxResult defaultResult
            )
        {
            return
                ShowInformation(
                    extraInfo, (Window)null, text, button, defaultResult
                    );
        }

        public static Task ShowInformation(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            string text,
            [Kit.HOptional]string caption
            )
        {
            return
                ShowInformation(
                    extraInfo, null, text, caption
                    );
        }

        public static Task<MessageBoxResult> ShowInformation(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            string text,
            [Kit.HOptional]string caption,
            MessageBoxButton button
            )
        {
            return
                ShowInformation(
                    extraInfo, null, text, caption, button
                    );
        }

        public static Task<MessageBoxResult> ShowInformation(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            string text,
            [Kit.HOptional]string caption,
            MessageBoxButton button,
            MessageBoxResult defaultResult
            )
        {
            return
                ShowInformation(
                    extraInfo, null, text, caption, button, defaultResult
                    );
        }

        public static Task ShowInformation(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            string text
            )
        {
            return
                ShowInformation(
                    extraInfo, owner, text, (string)null
                    );
        }

        public static Task<MessageBoxResult> ShowInformation(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            string text,
            MessageBoxButton button
            )
        {
            return
                ShowInformation(
                    extraInfo, owner, text, (string)null, button
                    );
        }

        public static Task<MessageBoxResult> ShowInformation(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            string text,
            MessageBoxButton button,
            MessageBoxResult defaultResult
            )
        {
            return
                ShowInformation(
                    extraInfo, owner, text, (string)null, button, defaultResult
                    );
        }

        public static Task ShowInformation(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            string text,
            [Kit.HOptional]string caption
            )
        {
            // Plain OK box by default.
            return ShowInformation(
                extraInfo, owner, text, caption, MessageBoxButton.OK
                );
        }

        public static Task<MessageBoxResult> ShowInformation(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            string text,
            [Kit.HOptional]string caption,
            MessageBoxButton button
            )
        {
            return ShowInformation(
                extraInfo, owner, text, caption, button, DefaultResultFromButton(button)
                );
        }

        public static Task<MessageBoxResult> ShowInformation(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            string text,
            [Kit.HOptional]string caption,
            MessageBoxButton button,
            MessageBoxResult defaultResult
            )
        {
            // A null extraInfo gets the Information sound, and a null caption gets
            // InformationCaption. The Asterisk icon would have led to the same sound through
            // DoShowMessage's icon mapping anyway.
            return
                ShowMessage(
                    extraInfo ?? new UXShowMessageExtraInfo(Kit.HSounds.Information),
                    owner,
                    text,
                    caption ?? InformationCaption,
                    button, MessageBoxImage.Asterisk, defaultResult
                    );
        }

        /// <summary>
        /// The generic ShowMessage forms let the caller pick the icon. There is no category caption
        /// here, so a null caption falls through to UXApplication.Title.
        /// </summary>
        public static Task ShowMessage(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            string text,
            [Kit.HOptional]string caption,
            MessageBoxImage icon
            )
        {
            return
                ShowMessage(
                    extraInfo, null, text, caption, icon
                    );
        }

        public static Task<MessageBoxResult> ShowMessage(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            string text,
            [Kit.HOptional]string caption,
            MessageBoxButton button,
            MessageBoxImage icon
            )
        {
            return
                ShowMessage(
                    extraInfo, null, text, caption, button, icon
                    );
        }

        public static Task<MessageBoxResult> ShowMessage(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            string text,
            [Kit.HOptional]string caption,
            MessageBoxButton button,
            MessageBoxImage icon,
            MessageBoxResult defaultResult
            )
        {
            return
                ShowMessage(
                    extraInfo, null, text, caption, button, icon, defaultResult
                    );
        }

        public static Task ShowMessage(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            string text,
            [Kit.HOptional]string caption,
            MessageBoxImage icon
            )
        {
            // An OK button when none is given, with the default derived next.
            return ShowMessage(
                extraInfo, owner, text, caption, MessageBoxButton.OK, icon
                );
        }

        public static Task<MessageBoxResult> ShowMessage(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            string text,
            [Kit.HOptional]string caption,
            MessageBoxButton button,
            MessageBoxImage icon
            )
        {
            // DefaultResultFromButton fills the default. Example: MessageBoxButton.YesNo gives
            // MessageBoxResult.Yes.
            return ShowMessage(
                extraInfo, owner, text, caption, button, icon, DefaultResultFromButton(button)
                );
        }

        public static async Task<MessageBoxResult> ShowMessage(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            string text,
            [Kit.HOptional]string caption,
            MessageBoxButton button,
            MessageBoxImage icon,
            MessageBoxResult defaultResult
            )
        {
            // The main-thread check sits inside an async method. If it fails, the exception is
            // stored in the returned task and appears at the await, not at the call.
            Kit.HProgram.VerifyInMainThread();
            // A null extraInfo becomes one with the Default sound, which DoShowMessage then
            // replaces with a sound chosen from the icon. Example: the Question icon yields the
            // Question sound, and MessageBoxImage.None yields no sound.
            return await DoShowMessage(extraInfo ?? new UXShowMessageExtraInfo(Kit.HSounds.Default), owner, text, caption, button, icon, defaultResult);
        }

        /// <summary>
        /// ShowQuestion has two result shapes. The forms taking only text and an optional caption
        /// return bool from an OKCancel box. The forms taking a button return the raw
        /// MessageBoxResult.
        /// </summary>
        public static Task<bool> ShowQuestion(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            string text
            )
        {
            return
                ShowQuestion(extraInfo, (Window)null, text);
        }

        public static Task<MessageBoxResult> ShowQuestion(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            string text,
            MessageBoxButton button
            )
        {
            // The button form returns the pressed button; the default comes from
            // DefaultResultFromButton further down.
            return
                ShowQuestion(extraInfo, (Window)null, text, button);
        }

        public static Task<MessageBoxResult> ShowQuestion(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            string text,
            MessageBoxButton button,
            MessageBoxResult defaultResult
            )
        {
            return
                ShowQuestion(extraInfo, (Window)null, text, button, defaultResult);
        }

        public static Task<bool> ShowQuestion(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            string text,
            [Kit.HOptional]string caption
            )
        {
            return
                ShowQuestion(extraInfo, null, text, caption);
        }

        public static Task<MessageBoxResult> ShowQuestion(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            string text,
            [Kit.HOptional]string caption,
            MessageBoxButton button
            )
        {
            return
                ShowQuestion(extraInfo, null, text, caption, button);
        }

        public static Task<MessageBoxResult> ShowQuestion(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            string text,
            [Kit.HOptional]string caption,
            MessageBoxButton button,
            MessageBoxResult defaultResult
            )
        {
            return
                ShowQuestion(extraInfo, null, text, caption, button, defaultResult);
        }

        public static Task<bool> ShowQuestion(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            string text
            )
        {
            return
                ShowQuestion(extraInfo, owner, text, (string)null);
        }

        public static Task<MessageBoxResult> ShowQuestion(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            string text,
            MessageBoxButton button
            )
        {
            return
                ShowQuestion(extraInfo, owner, text, (string)null, button);
        }

        public static Task<MessageBoxResult> ShowQuestion(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            string text,
            MessageBoxButton button,
            MessageBoxResult defaultResult
            )
        {
            return
                ShowQuestion(extraInfo, owner, text, (string)null, button, defaultResult);
        }

        public static async Task<bool> ShowQuestion(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            string text,
            [Kit.HOptional]string caption
            )
        {
            // Shows OKCancel with OK as the default, since DefaultResultFromButton gives OK for
            // OKCancel. Only OK yields true.
            return
                await
                ShowQuestion(
                    extraInfo, owner, text, caption, MessageBoxButton.OKCancel
                    ) == MessageBoxResult.OK
                ;
        }

        public static Task<MessageBoxResult> ShowQuestion(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            string text,
            [Kit.HOptional]string caption,
            MessageBoxButton button
            )
        {
            // Derives the default from the button, then uses the full form.
            return
                ShowQuestion(
                    extraInfo, owner, text, caption, button, DefaultResultFromButton(button)
                    );
        }

        public static Task<MessageBoxResult> ShowQuestion(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            string text,
            [Kit.HOptional]string caption,
            MessageBoxButton button,
            MessageBoxResult defaultResult
            )
        {
            // A null extraInfo gets the Question sound, and a null caption gets QuestionCaption,
            // shown with the Question icon.
            return
                ShowMessage(
                    extraInfo ?? new UXShowMessageExtraInfo(Kit.HSounds.Question),
                    owner,
                    text,
                    caption ?? QuestionCaption,
                    button, MessageBoxImage.Question, defaultResult
                    );
        }

        /// <summary>
        /// The ShowSuccess overloads: same layering, ending in the Exclamation icon with the
        /// Success sound.
        /// </summary>
        public static Task ShowSuccess(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            string text
            )
        {
            return
                ShowSuccess(
                    extraInfo, (Window)null, text
                    );
        }

        public static Task<MessageBoxResult> ShowSuccess(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            string text,
            MessageBoxButton button
            )
        {
            return
                ShowSuccess(
                    extraInfo, (Window)null, text, button
                    );
        }

        public static Task<MessageBoxResult> ShowSuccess(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            string text,
            MessageBoxButton button,
            MessageBoxResult defaultResult
            )
        {
            return
                ShowSuccess(
                    extraInfo, (Window)null, text, button, defaultResult
                    );
        }

        public static Task ShowSuccess(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            string text,
            [Kit.HOptional]string caption
            )
        {
            return
                ShowSuccess(
                    extraInfo, null, text, caption
                    );
        }

        public static Task<MessageBoxResult> ShowSuccess(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            string text,
            [Kit.HOptional]string caption,
            MessageBoxButton button
            )
        {
            return
                ShowSuccess(
                    extraInfo, null, text, caption, button
                    );
        }

        public static Task<MessageBoxResult> ShowSuccess(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            string text,
            [Kit.HOptional]string caption,
            MessageBoxButton button,
            MessageBoxResult defaultResult
            )
        {
            return
                ShowSuccess(
                    extraInfo, null, text, caption, button, defaultResult
                    );
        }

        public static Task ShowSuccess(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            string text
            )
        {
            return
                ShowSuccess(
                    extraInfo, owner, text, (string)null
                    );
        }

        public static Task<MessageBoxResult> ShowSuccess(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            string text,
            MessageBoxButton button
            )
        {
            return
                ShowSuccess(
                    extraInfo, owner, text, (string)null, button
                    );
        }

        public static Task<MessageBoxResult> ShowSuccess(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            string text,
            MessageBoxButton button,
            MessageBoxResult defaultResult
            )
        {
            return
                ShowSuccess(
                    extraInfo, owner, text, (string)null, button, defaultResult
                    );
        }

        public static Task ShowSuccess(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            string text,
            [Kit.HOptional]string caption
            )
        {
            // OK box unless the caller chooses other buttons.
            return ShowSuccess(
                extraInfo, owner, text, caption, MessageBoxButton.OK
                );
        }

        public static Task<MessageBoxResult> ShowSuccess(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            string text,
            [Kit.HOptional]string caption,
            MessageBoxButton button
            )
        {
            return ShowSuccess(
                extraInfo, owner, text, caption, button, DefaultResultFromButton(button)
                );
        }

        public static Task<MessageBoxResult> ShowSuccess(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            string text,
            [Kit.HOptional]string caption,
            MessageBoxButton button,
            MessageBoxResult defaultResult
            )
        {
            // A null extraInfo gets the Success sound. A caller's extraInfo with the Default sound
            // would instead get Warning, because DoShowMessage maps the Exclamation icon to the
            // Warning sound. A null caption becomes SuccessCaption.
            return
                ShowMessage(
                    extraInfo ?? new UXShowMessageExtraInfo(Kit.HSounds.Success),
                    owner,
                    text,
                    caption ?? SuccessCaption,
                    button, MessageBoxImage.Exclamation, defaultResult
                    );
        }

        /// <summary>
        /// The ShowWarning overloads: same layering, ending in the Exclamation icon with the
        /// Warning sound.
        /// </summary>
        public static Task ShowWarning(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            string text
            )
        {
            return
                ShowWarning(
                    extraInfo, (Window)null, text
                    );
        }

        public static Task<MessageBoxResult> ShowWarning(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            string text,
            MessageBoxButton button
            )
        {
            return
                ShowWarning(
                    extraInfo, (Window)null, text, button
                    );
        }

        public static Task<MessageBoxResult> ShowWarning(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            string text,
            MessageBoxButton button,
            MessageBoxResult defaultResult
            )
        {
            return
                ShowWarning(
                    extraInfo, (Window)null, text, button, defaultResult
                    );
        }

        public static Task ShowWarning(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            string text,
            [Kit.HOptional]string caption
            )
        {
            return
                ShowWarning(
                    extraInfo, null, text, caption
                    );
        }

        public static Task<MessageBoxResult> ShowWarning(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            string text,
            [Kit.HOptional]string caption,
            MessageBoxButton button
            )
        {
            return
                ShowWarning(
                    extraInfo, null, text, caption, button
                    );
        }

        public static Task<MessageBoxResult> ShowWarning(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            string text,
            [Kit.HOptional]string caption,
            MessageBoxButton button,
            MessageBoxResult defaultResult
            )
        {
            return
                ShowWarning(
                    extraInfo, null, text, caption, button, defaultResult
                    );
        }

        public static Task ShowWarning(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            string text
            )
        {
            return
                ShowWarning(
                    extraInfo, owner, text, (string)null
                    );
        }

        public static Task<MessageBoxResult> ShowWarning(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            string text,
            MessageBoxButton button
            )
        {
            return
                ShowWarning(
                    extraInfo, owner, text, (string)null, button
                    );
        }

        public static Task<MessageBoxResult> ShowWarning(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            string text,
            MessageBoxButton button,
            MessageBoxResult defaultResult
            )
        {
            return
                ShowWarning(
                    extraInfo, owner, text, (string)null, button, defaultResult
                    );
        }

        public static Task ShowWarning(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            string text,
            [Kit.HOptional]string caption
            )
        {
            // OK box unless a button set is given.
            return ShowWarning(
                extraInfo, owner, text, caption, MessageBoxButton.OK
                );
        }

        public static Task<MessageBoxResult> ShowWarning(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            string text,
            [Kit.HOptional]string caption,
            MessageBoxButton button
            )
        {
            return ShowWarning(
                extraInfo, owner, text, caption, button, DefaultResultFromButton(button)
                );
        }

        public static Task<MessageBoxResult> ShowWarning(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            string text,
            [Kit.HOptional]string caption,
            MessageBoxButton button,
            MessageBoxResult defaultResult
            )
        {
            // A null extraInfo gets the Warning sound, and a null caption becomes WarningCaption.
            // The Exclamation icon is shared with ShowExclamation and ShowSuccess.
            return
                ShowMessage(
                    extraInfo ?? new UXShowMessageExtraInfo(Kit.HSounds.Warning),
                    owner,
                    text,
                    caption ?? WarningCaption,
                    button, MessageBoxImage.Exclamation, defaultResult
                    );
        }

        /// <summary>
        /// Unlike the dialog Fmt methods, these take params string[]. The array is passed to
        /// string.Format as its argument list, so {0} is parameters[0]. Example: ("Cannot open
        /// {0}", "a.txt") shows "Cannot open a.txt". Formatting happens before any dialog code, so
        /// a FormatException escapes this call directly.
        /// </summary>
        public static Task ShowErrorFmt(
            string textFmt, params string[] parameters
            )
        {
            // The (Window) cast picks the owner overload over the extraInfo one.
            return
                ShowErrorFmt((Window)null, textFmt, parameters);
        }

        public static Task ShowErrorFmt(
            [Kit.HOptional]Window owner,
            string textFmt, params string[] parameters
            )
        {
            return
                ShowErrorFmt((UXShowMessageExtraInfo)null, owner, textFmt, parameters);
        }

        public static Task ShowErrorFmt(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            string textFmt, params string[] parameters
            )
        {
            return
                ShowErrorFmt(extraInfo, null, textFmt, parameters);
        }

        public static Task ShowErrorFmt(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            string textFmt, params string[] parameters
            )
        {
            // Ends in the three-argument ShowError, giving ErrorCaption, an OK button and the
            // Error sound unless extraInfo supplies another sound.
            return
                ShowError(extraInfo, owner, string.Format(textFmt, parameters));
        }

        public static Task ShowExclamationFmt(
            string textFmt, params string[] parameters
            )
        {
            return
                ShowExclamationFmt((Window)null, textFmt, parameters);
        }

        public static Task ShowExclamationFmt(
            [Kit.HOptional]Window owner,
            string textFmt, params string[] parameters
            )
        {
            return
                ShowExclamationFmt((UXShowMessageExtraInfo)null, owner, textFmt, parameters);
        }

        public static Task ShowExclamationFmt(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            string textFmt, params string[] parameters
            )
        {
            return
                ShowExclamationFmt(extraInfo, null, textFmt, parameters);
        }

        public static Task ShowExclamationFmt(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            string textFmt, params string[] parameters
            )
        {
            // Formats, then shows an Exclamation box with ExclamationCaption.
            return
                ShowExclamation(extraInfo, owner, string.Format(textFmt, parameters));
        }

        public static Task ShowFailureFmt(
            string textFmt, params string[] parameters
            )
        {
            return
                ShowFailureFmt((Window)null, textFmt, parameters);
        }

        public static Task ShowFailureFmt(
            [Kit.HOptional]Window owner,
            string textFmt, params string[] parameters
            )
        {
            return
                ShowFailureFmt((UXShowMessageExtraInfo)null, owner, textFmt, parameters);
        }

        public static Task ShowFailureFmt(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            string textFmt, params string[] parameters
            )
        {
            return
                ShowFailureFmt(extraInfo, null, textFmt, parameters);
        }

        public static Task ShowFailureFmt(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            string textFmt, params string[] parameters
            )
        {
            // Formats, then shows a Failure box with FailureCaption and the Hand icon.
            return
                ShowFailure(extraInfo, owner, string.Format(textFmt, parameters));
        }

        public static Task ShowInformationFmt(
            string textFmt, params string[] parameters
            )
        {
            return
                ShowInformationFmt((Window)null, textFmt, parameters);
        }

        public static Task ShowInformationFmt(
            [Kit.HOptional]Window owner,
            string textFmt, params string[] parameters
            )
        {
            return
                ShowInformationFmt((UXShowMessageExtraInfo)null, owner, textFmt, parameters);
        }

        public static Task ShowInformationFmt(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            string textFmt, params string[] parameters
            )
        {
            return
                ShowInformationFmt(extraInfo, null, textFmt, parameters);
        }

        public static Task ShowInformationFmt(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            string textFmt, params string[] parameters
            )
        {
            // Formats, then shows an Information box with the Asterisk icon.
            return
                ShowInformation(extraInfo, owner, string.Format(textFmt, parameters));
        }

        public static Task ShowSuccessFmt(
            string textFmt, params string[] parameters
            )
        {
            return
                ShowSuccessFmt((Window)null, textFmt, parameters);
        }

        public static Task ShowSuccessFmt(
            [Kit.HOptional]Window owner,
            string textFmt, params string[] parameters
            )
        {
            return
                ShowSuccessFmt((UXShowMessageExtraInfo)null, owner, textFmt, parameters);
        }

        public static Task ShowSuccessFmt(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            string textFmt, params string[] parameters
            )
        {
            return
                ShowSuccessFmt(extraInfo, null, textFmt, parameters);
        }

        public static Task ShowSuccessFmt(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            string textFmt, params string[] parameters
            )
        {
            // Formats, then shows a Success box with the Exclamation icon and the Success sound.
            return
                ShowSuccess(extraInfo, owner, string.Format(textFmt, parameters));
        }

        public static Task ShowWarningFmt(
            string textFmt, params string[] parameters
            )
        {
            return
                ShowWarningFmt((Window)null, textFmt, parameters);
        }

        public static Task ShowWarningFmt(
            [Kit.HOptional]Window owner,
            string textFmt, params string[] parameters
            )
        {
            return
                ShowWarningFmt((UXShowMessageExtraInfo)null, owner, textFmt, parameters);
        }

        public static Task ShowWarningFmt(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            string textFmt, params string[] parameters
            )
        {
            return
                ShowWarningFmt(extraInfo, null, textFmt, parameters);
        }

        public static Task ShowWarningFmt(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            [Kit.HOptional]Window owner,
            string textFmt, params string[] parameters
            )
        {
            // Formats, then shows a Warning box.
            return
                ShowWarning(extraInfo, owner, string.Format(textFmt, parameters));
        }

        /// <summary>
        /// These overloads take neither extraInfo nor owner. Each passes a typed null owner to the
        /// owner form, which in turn passes a typed null extraInfo to the full extraInfo layer.
        /// Behaviour is therefore the same as the extraInfo forms called with two nulls.
        /// </summary>
        public static Task ShowError(
            string text
            )
        {
            return
                ShowError((Window)null, text);
        }

        public static Task<MessageBoxResult> ShowError(
            string text,
            MessageBoxButton button
            )
        {
            return
                ShowError((Window)null, text, button);
        }

        public static Task<MessageBoxResult> ShowError(
            string text,
            MessageBoxButton button,
            MessageBoxResult defaultResult
            )
        {
            return
                ShowError((Window)null, text, button, defaultResult);
        }

        public static Task ShowError(
            string text,
            [Kit.HOptional]string caption
            )
        {
            return
                ShowError((Window)null, text, caption);
        }

        public static Task<MessageBoxResult> ShowError(
            string text,
            [Kit.HOptional]string caption,
            MessageBoxButton button
            )
        {
            return
                ShowError((Window)null, text, caption, button);
        }

        public static Task<MessageBoxResult> ShowError(
            string text,
            [Kit.HOptional]string caption,
            MessageBoxButton button,
            MessageBoxResult defaultResult
            )
        {
            return
                ShowError((Window)null, text, caption, button, defaultResult);
        }

        /// <summary>
        /// Exception forms without extraInfo. They follow the same routing, so ShowError(e) reaches
        /// the text path and does not attach e to an extra info.
        /// </summary>
        public static Task ShowError(
            Exception e
            )
        {
            return
                ShowError((Window)null, e);
        }

        public static Task<MessageBoxResult> ShowError(
            Exception e,
            MessageBoxButton button
            )
        {
            return
                ShowError((Window)null, e, button);
        }

        public static Task<MessageBoxResult> ShowError(
            Exception e,
            MessageBoxButton button,
            MessageBoxResult defaultResult
            )
        {
            return
                ShowError((Window)null, e, button, defaultResult);
        }

        public static Task ShowError(
            Exception e,
            [Kit.HOptional]string caption
            )
        {
            return
                ShowError((Window)null, e, caption);
        }

        public static Task<MessageBoxResult> ShowError(
            Exception e,
            [Kit.HOptional]string caption,
            MessageBoxButton button
            )
        {
            return
                ShowError((Window)null, e, caption, button);
        }

        public static Task<MessageBoxResult> ShowError(
            Exception e,
            [Kit.HOptional]string caption,
            MessageBoxButton button,
            MessageBoxResult defaultResult
            )
        {
            return
                ShowError((Window)null, e, caption, button, defaultResult);
        }

        public static Task ShowError(
            [Kit.HOptional]Window owner,
            string text
            )
        {
            // The cast is needed because a bare null would match both the extraInfo and the Window
            // overloads of the three-argument form.
            return ShowError((UXShowMessageExtraInfo)null, owner, text);
        }

        public static Task<MessageBoxResult> ShowError(
            [Kit.HOptional]Window owner,
            string text,
            MessageBoxButton button
            )
        {
            return
                ShowError((UXShowMessageExtraInfo)null, owner, text, button);
        }

        public static Task<MessageBoxResult> ShowError(
            [Kit.HOptional]Window owner,
            string text,
            MessageBoxButton button,
            MessageBoxResult defaultResult
            )
        {
            return
                ShowError((UXShowMessageExtraInfo)null, owner, text, button, defaultResult);
        }

        public static Task ShowError(
            [Kit.HOptional]Window owner,
            string text,
            [Kit.HOptional]string caption
            )
        {
            return ShowError((UXShowMessageExtraInfo)null, owner, text, caption);
        }

        public static Task<MessageBoxResult> ShowError(
            [Kit.HOptional]Window owner,
            string text,
            [Kit.HOptional]string caption,
            MessageBoxButton button
            )
        {
            return
                ShowError((UXShowMessageExtraInfo)null, owner, text, caption, button);
        }

        public static Task<MessageBoxResult> ShowError(
            [Kit.HOptional]Window owner,
            string text,
            [Kit.HOptional]string caption,
            MessageBoxButton button,
            MessageBoxResult defaultResult
            )
        {
            return
                ShowError((UXShowMessageExtraInfo)null, owner, text, caption, button, defaultResult);
        }

        /// <summary>
        /// Adds a null extraInfo and keeps the exception.
        /// </summary>
        public static Task ShowError(
            [Kit.HOptional]Window owner,
            Exception e
            )
        {
            return
                ShowError((UXShowMessageExtraInfo)null, owner, e);
        }

        public static Task<MessageBoxResult> ShowError(
            [Kit.HOptional]Window owner,
            Exception e,
            MessageBoxButton button
            )
        {
            return
                ShowError((UXShowMessageExtraInfo)null, owner, e, button);
        }

        public static Task<MessageBoxResult> ShowError(
            [Kit.HOptional]Window owner,
            Exception e,
            MessageBoxButton button,
            MessageBoxResult defaultResult
            )
        {
            return
                ShowError((UXShowMessageExtraInfo)null, owner, e, button, defaultResult);
        }

        public static Task ShowError(
            [Kit.HOptional]Window owner,
            Exception e,
            [Kit.HOptional]string caption
            )
        {
            return
                ShowError((UXShowMessageExtraInfo)null, owner, e, caption);
        }

        public static Task<MessageBoxResult> ShowError(
            [Kit.HOptional]Window owner,
            Exception e,
            [Kit.HOptional]string caption,
            MessageBoxButton button
            )
        {
            return
                ShowError((UXShowMessageExtraInfo)null, owner, e, caption, button);
        }

        public static Task<MessageBoxResult> ShowError(
            [Kit.HOptional]Window owner,
            Exception e,
            [Kit.HOptional]string caption,
            MessageBoxButton button,
            MessageBoxResult defaultResult
            )
        {
            // The full exception form in this layer; it reaches the overload that attaches e to a
            // new or given extra info.
            return
                ShowError((UXShowMessageExtraInfo)null, owner, e, caption, button, defaultResult);
        }

        /// <summary>
        /// ShowExclamation without extraInfo: same layering as ShowError's.
        /// </summary>
        public static Task ShowExclamation(
            string text
            )
        {
            return
                ShowExclamation((Window)null, text);
        }

        public static Task<MessageBoxResult> ShowExclamation(
            string text,
            MessageBoxButton button
            )
        {
            return
                ShowExclamation((Window)null, text, button);
        }

        public static Task<MessageBoxResult> ShowExclamation(
            string text,
            MessageBoxButton button,
            MessageBoxResult defaultResult
            )
        {
            return
                ShowExclamation((Window)null, text, button, defaultResult);
        }

        public static Task ShowExclamation(
            string text,
            [Kit.HOptional]string caption
            )
        {
            return
                ShowExclamation((Window)null, text, caption);
        }

        public static Task<MessageBoxResult> ShowExclamation(
            string text,
            [Kit.HOptional]string caption,
            MessageBoxButton button
            )
        {
            return
                ShowExclamation((Window)null, text, caption, button);
        }

        public static Task<MessageBoxResult> ShowExclamation(
            string text,
            [Kit.HOptional]string caption,
            MessageBoxButton button,
            MessageBoxResult defaultResult
            )
        {
            return
                ShowExclamation((Window)null, text, caption, button, defaultResult);
        }

        public static Task ShowExclamation(
            [Kit.HOptional]Window owner,
            string text
            )
        {
            return ShowExclamation((UXShowMessageExtraInfo)null, owner, text);
        }

        public static Task<MessageBoxResult> ShowExclamation(
            [Kit.HOptional]Window owner,
            string text,
            MessageBoxButton button
            )
        {
            return
                ShowExclamation((UXShowMessageExtraInfo)null, owner, text, button);
        }

        public static Task<MessageBoxResult> ShowExclamation(
            [Kit.HOptional]Window owner,
            string text,
            MessageBoxButton button,
            MessageBoxResult defaultResult
            )
        {
            return
                ShowExclamation((UXShowMessageExtraInfo)null, owner, text, button, defaultResult);
        }

        /// <summary>
        /// The caption is not marked HOptional here, but a null caption still becomes
        /// ExclamationCaption further down.
        /// </summary>
        public static Task ShowExclamation(
            [Kit.HOptional]Window owner,
            string text,
            string caption
            )
        {
            return ShowExclamation((UXShowMessageExtraInfo)null, owner, text, caption);
        }

        public static Task<MessageBoxResult> ShowExclamation(
            [Kit.HOptional]Window owner,
            string text,
            [Kit.HOptional]string caption,
            MessageBoxButton button
            )
        {
            return
                ShowExclamation((UXShowMessageExtraInfo)null, owner, text, caption, button);
        }

        public static Task<MessageBoxResult> ShowExclamation(
            [Kit.HOptional]Window owner,
            string text,
            [Kit.HOptional]string caption,
            MessageBoxButton button,
            MessageBoxResult defaultResult
            )
        {
            return
                ShowExclamation((UXShowMessageExtraInfo)null, owner, text, caption, button, defaultResult);
        }

        /// <summary>
        /// ShowFailure without extraInfo, including exception forms that follow the same routing as
        /// ShowError.
        /// </summary>
        public static Task ShowFailure(
            string text
            )
        {
            return
                ShowFailure((Window)null, text);
        }

        public static Task<MessageBoxResult> ShowFailure(
            string text,
            MessageBoxButton button
            )
        {
            return
                ShowFailure((Window)null, text, button);
        }

        public static Task<MessageBoxResult> ShowFailure(
            string text,
            MessageBoxButton button,
            MessageBoxResult defaultResult
            )
        {
            return
                ShowFailure((Window)null, text, button, defaultResult);
        }

        public static Task ShowFailure(
            string text,
            [Kit.HOptional]string caption
            )
        {
            return
                ShowFailure((Window)null, text, caption);
        }

        public static Task<MessageBoxResult> ShowFailure(
            string text,
            [Kit.HOptional]string caption,
            MessageBoxButton button
            )
        {
            return
                ShowFailure((Window)null, text, caption, button);
        }

        public static Task<MessageBoxResult> ShowFailure(
            string text,
            [Kit.HOptional]string caption,
            MessageBoxButton button,
            MessageBoxResult defaultResult
            )
        {
            return
                ShowFailure((Window)null, text, caption, button, defaultResult);
        }

        public static Task ShowFailure(
            Exception e
            )
        {
            return
                ShowFailure((Window)null, e);
        }

        public static Task<MessageBoxResult> ShowFailure(
            Exception e,
            MessageBoxButton button
            )
        {
            return
                ShowFailure((Window)null, e, button);
        }

        public static Task<MessageBoxResult> ShowFailure(
            Exception e,
            MessageBoxButton button,
            MessageBoxResult defaultResult
            )
        {
            return
                ShowFailure((Window)null, e, button, defaultResult);
        }

        public static Task ShowFailure(
            Exception e,
            [Kit.HOptional]string caption
            )
        {
            return
                ShowFailure((Window)null, e, caption);
        }

        public static Task<MessageBoxResult> ShowFailure(
            Exception e,
            [Kit.HOptional]string caption,
            MessageBoxButton button
            )
        {
            return
                ShowFailure((Window)null, e, caption, button);
        }

        public static Task<MessageBoxResult> ShowFailure(
            Exception e,
            [Kit.HOptional]string caption,
            MessageBoxButton button,
            MessageBoxResult defaultResult
            )
        {
            return
                ShowFailure((Window)null, e, caption, button, defaultResult);
        }

        public static Task ShowFailure(
            [Kit.HOptional]Window owner,
            string text
            )
        {
            return ShowFailure((UXShowMessageExtraInfo)null, owner, text);
        }

        public static Task<MessageBoxResult> ShowFailure(
            [Kit.HOptional]Window owner,
            string text,
            MessageBoxButton button
            )
        {
            return
                ShowFailure((UXShowMessageExtraInfo)null, owner, text, button);
        }

        public static Task<MessageBoxResult> ShowFailure(
            [Kit.HOptional]Window owner,
            string text,
            MessageBoxButton button,
            MessageBoxResult defaultResult
            )
        {
            return
                ShowFailure((UXShowMessageExtraInfo)null, owner, text, button, defaultResult);
        }

        public static Task ShowFailure(
            [Kit.HOptional]Window owner,
            string text,
            [Kit.HOptional]string caption
            )
        {
            return ShowFailure((UXShowMessageExtraInfo)null, owner, text, caption);
        }

        public static Task<MessageBoxResult> ShowFailure(
            [Kit.HOptional]Window owner,
            string text,
            [Kit.HOptional]string caption,
            MessageBoxButton button
            )
        {
            return
                ShowFailure((UXShowMessageExtraInfo)null, owner, text, caption, button);
        }

        public static Task<MessageBoxResult> ShowFailure(
            [Kit.HOptional]Window owner,
            string text,
            [Kit.HOptional]string caption,
            MessageBoxButton button,
            MessageBoxResult defaultResult
            )
        {
            return
                ShowFailure((UXShowMessageExtraInfo)null, owner, text, caption, button, defaultResult);
        }

        public static Task ShowFailure(
            [Kit.HOptional]Window owner,
            Exception e
            )
        {
            return
                ShowFailure((UXShowMessageExtraInfo)null, owner, e);
        }

        public static Task<MessageBoxResult> ShowFailure(
            [Kit.HOptional]Window owner,
            Exception e,
            MessageBoxButton button
            )
        {
            return
                ShowFailure((UXShowMessageExtraInfo)null, owner, e, button);
        }

        public static Task<MessageBoxResult> ShowFailure(
            [Kit.HOptional]Window owner,
            Exception e,
            MessageBoxButton button,
            MessageBoxResult defaultResult
            )
        {
            return
                ShowFailure((UXShowMessageExtraInfo)null, owner, e, button, defaultResult);
        }

        public static Task ShowFailure(
            [Kit.HOptional]Window owner,
            Exception e,
            [Kit.HOptional]string caption
            )
        {
            return
                ShowFailure((UXShowMessageExtraInfo)null, owner, e, caption);
        }

        public static Task<MessageBoxResult> ShowFailure(
            [Kit.HOptional]Window owner,
            Exception e,
            [Kit.HOptional]string caption,
            MessageBoxButton button
            )
        {
            return
                ShowFailure((UXShowMessageExtraInfo)null, owner, e, caption, button);
        }

        public static Task<MessageBoxResult> ShowFailure(
            [Kit.HOptional]Window owner,
            Exception e,
            [Kit.HOptional]string caption,
            MessageBoxButton button,
            MessageBoxResult defaultResult
            )
        {
            return
                ShowFailure((UXShowMessageExtraInfo)null, owner, e, caption, button, defaultResult);
        }

        /// <summary>
        /// ShowInformation without extraInfo.
        /// </summary>
        public static Task ShowInformation(
            string text
            )
        {
            return
                ShowInformation((Window)null, text);
        }

        public static Task<MessageBoxResult> ShowInformation(
            string text,
            MessageBoxButton button
            )
        {
            return
                ShowInformation((Window)null, text, button);
        }

        public static Task<MessageBoxResult> ShowInformation(
            string text,
            MessageBoxButton button,
            MessageBoxResult defaultResult
            )
        {
            return
                ShowInformation((Window)null, text, button, defaultResult);
        }

        public static Task ShowInformation(
            string text,
            [Kit.HOptional]string caption
            )
        {
            return
                ShowInformation((Window)null, text, caption);
        }

        public static Task<MessageBoxResult> ShowInformation(
            string text,
            [Kit.HOptional]string caption,
            MessageBoxButton button
            )
        {
            return
                ShowInformation((Window)null, text, caption, button);
        }

        public static Task<MessageBoxResult> ShowInformation(
            string text,
            [Kit.HOptional]string caption,
            MessageBoxButton button,
            MessageBoxResult defaultResult
            )
        {
            return
                ShowInformation((Window)null, text, caption, button, defaultResult);
        }

        public static Task ShowInformation(
            [Kit.HOptional]Window owner,
            string text
            )
        {
            return ShowInformation((UXShowMessageExtraInfo)null, owner, text);
        }

        public static Task<MessageBoxResult> ShowInformation(
            [Kit.HOptional]Window owner,
            string text,
            MessageBoxButton button
            )
        {
            return
                ShowInformation((UXShowMessageExtraInfo)null, owner, text, button);
        }

        public static Task<MessageBoxResult> ShowInformation(
            [Kit.HOptional]Window owner,
            string text,
            MessageBoxButton button,
            MessageBoxResult defaultResult
            )
        {
            return
                ShowInformation((UXShowMessageExtraInfo)null, owner, text, button, defaultResult);
        }

        public static Task ShowInformation(
            [Kit.HOptional]Window owner,
            string text,
            [Kit.HOptional]string caption
            )
        {
            return ShowInformation((UXShowMessageExtraInfo)null, owner, text, caption);
        }

        public static Task<MessageBoxResult> ShowInformation(
            [Kit.HOptional]Window owner,
            string text,
            [Kit.HOptional]string caption,
            MessageBoxButton button
            )
        {
            return
                ShowInformation((UXShowMessageExtraInfo)null, owner, text, caption, button);
        }

        public static Task<MessageBoxResult> ShowInformation(
            [Kit.HOptional]Window owner,
            string text,
            [Kit.HOptional]string caption,
            MessageBoxButton button,
            MessageBoxResult defaultResult
            )
        {
            return
                ShowInformation((UXShowMessageExtraInfo)null, owner, text, caption, button, defaultResult);
        }

        /// <summary>
        /// The generic ShowMessage forms without extraInfo. A null extraInfo reaching ShowMessage
        /// gets the Default sound, so the sound follows the icon.
        /// </summary>
        public static Task ShowMessage(
            string text,
            string caption,
            MessageBoxImage icon
            )
        {
            return
                ShowMessage((Window)null, text, caption, icon);
        }

        public static Task<MessageBoxResult> ShowMessage(
            string text,
            [Kit.HOptional]string caption,
            MessageBoxButton button,
            MessageBoxImage icon
            )
        {
            return
                ShowMessage((Window)null, text, caption, button, icon);
        }

        public static Task<MessageBoxResult> ShowMessage(
            string text,
            [Kit.HOptional]string caption,
            MessageBoxButton button,
            MessageBoxImage icon,
            MessageBoxResult defaultResult
            )
        {
            return
                ShowMessage((Window)null, text, caption, button, icon, defaultResult);
        }

        public static Task ShowMessage(
            [Kit.HOptional]Window owner,
            string text,
            [Kit.HOptional]string caption,
            MessageBoxImage icon
            )
        {
            return ShowMessage((UXShowMessageExtraInfo)null, owner, text, caption, icon);
        }

        public static Task<MessageBoxResult> ShowMessage(
            [Kit.HOptional]Window owner,
            string text,
            [Kit.HOptional]string caption,
            MessageBoxButton button,
            MessageBoxImage icon
            )
        {
            return
                ShowMessage((UXShowMessageExtraInfo)null, owner, text, caption, button, icon);
        }

        public static Task<MessageBoxResult> ShowMessage(
            [Kit.HOptional]Window owner,
            string text,
            [Kit.HOptional]string caption,
            MessageBoxButton button,
            MessageBoxImage icon,
            MessageBoxResult defaultResult
            )
        {
            // Passes everything with a null extraInfo into the async ShowMessage, which checks the
            // main thread.
            return
                ShowMessage(
                    (UXShowMessageExtraInfo)null, owner, text, caption, button, icon, defaultResult
                    );
        }

        /// <summary>
        /// ShowQuestion without extraInfo. The text-only and caption forms still return bool from
        /// an OKCancel box.
        /// </summary>
        public static Task<bool> ShowQuestion(
            string text
            )
        {
            return
                ShowQuestion((Window)null, text);
        }

        public static Task<MessageBoxResult> ShowQuestion(
            string text,
            MessageBoxButton button
            )
        {
            return
                ShowQuestion((Window)null, text, button);
        }

        public static Task<MessageBoxResult> ShowQuestion(
            string text,
            MessageBoxButton button,
            MessageBoxResult defaultResult
            )
        {
            return
                ShowQuestion((Window)null, text, button, defaultResult);
        }

        public static Task<bool> ShowQuestion(
            string text,
            [Kit.HOptional]string caption
            )
        {
            return
                ShowQuestion((Window)null, text, caption);
        }

        public static Task<MessageBoxResult> ShowQuestion(
            string text,
            [Kit.HOptional]string caption,
            MessageBoxButton button
            )
        {
            return
                ShowQuestion((Window)null, text, caption, button);
        }

        public static Task<MessageBoxResult> ShowQuestion(
            string text,
            [Kit.HOptional]string caption,
            MessageBoxButton button,
            MessageBoxResult defaultResult
            )
        {
            return
                ShowQuestion((Window)null, text, caption, button, defaultResult);
        }

        public static Task<bool> ShowQuestion(
            [Kit.HOptional]Window owner,
            string text
            )
        {
            return ShowQuestion((UXShowMessageExtraInfo)null, owner, text);
        }

        public static Task<MessageBoxResult> ShowQuestion(
            [Kit.HOptional]Window owner,
            string text,
            MessageBoxButton button
            )
        {
            return
                ShowQuestion((UXShowMessageExtraInfo)null, owner, text, button);
        }

        public static Task<MessageBoxResult> ShowQuestion(
            [Kit.HOptional]Window owner,
            string text,
            MessageBoxButton button,
            MessageBoxResult defaultResult
            )
        {
            return
                ShowQuestion((UXShowMessageExtraInfo)null, owner, text, button, defaultResult);
        }

        /// <summary>
        /// The caption is not marked HOptional, but a null caption still becomes QuestionCaption.
        /// </summary>
        public static Task<bool> ShowQuestion(
            [Kit.HOptional]Window owner,
            string text,
            string caption
            )
        {
            return ShowQuestion((UXShowMessageExtraInfo)null, owner, text, caption);
        }

        public static Task<MessageBoxResult> ShowQuestion(
            [Kit.HOptional]Window owner,
            string text,
            [Kit.HOptional]string caption,
            MessageBoxButton button
            )
        {
            return
                ShowQuestion((UXShowMessageExtraInfo)null, owner, text, caption, button);
        }

        public static Task<MessageBoxResult> ShowQuestion(
            [Kit.HOptional]Window owner,
            string text,
            [Kit.HOptional]string caption,
            MessageBoxButton button,
            MessageBoxResult defaultResult
            )
        {
            return
                ShowQuestion((UXShowMessageExtraInfo)null, owner, text, caption, button, defaultResult);
        }

        /// <summary>
        /// ShowSuccess without extraInfo.
        /// </summary>
        public static Task ShowSuccess(
            string text
            )
        {
            return
                ShowSuccess((Window)null, text);
        }

        public static Task<MessageBoxResult> ShowSuccess(
            string text,
            MessageBoxButton button
            )
        {
            return
                ShowSuccess((Window)null, text, button);
        }

        public static Task<MessageBoxResult> ShowSuccess(
            string text,
            MessageBoxButton button,
            MessageBoxResult defaultResult
            )
        {
            return
                ShowSuccess((Window)null, text, button, defaultResult);
        }

        public static Task ShowSuccess(
            string text,
            [Kit.HOptional]string caption
            )
        {
            return
                ShowSuccess((Window)null, text, caption);
        }

        public static Task<MessageBoxResult> ShowSuccess(
            string text,
            [Kit.HOptional]string caption,
            MessageBoxButton button
            )
        {
            return
                ShowSuccess((Window)null, text, caption, button);
        }

        public static Task<MessageBoxResult> ShowSuccess(
            string text,
            [Kit.HOptional]string caption,
            MessageBoxButton button,
            MessageBoxResult defaultResult
            )
        {
            return
                ShowSuccess((Window)null, text, caption, button, defaultResult);
        }

        public static Task ShowSuccess(
            [Kit.HOptional]Window owner,
            string text
            )
        {
            return ShowSuccess((UXShowMessageExtraInfo)null, owner, text);
        }

        public static Task<MessageBoxResult> ShowSuccess(
            [Kit.HOptional]Window owner,
            string text,
            MessageBoxButton button
            )
        {
            return
                ShowSuccess((UXShowMessageExtraInfo)null, owner, text, button);
        }

        public static Task<MessageBoxResult> ShowSuccess(
            [Kit.HOptional]Window owner,
            string text,
            MessageBoxButton button,
            MessageBoxResult defaultResult
            )
        {
            return
                ShowSuccess((UXShowMessageExtraInfo)null, owner, text, button, defaultResult);
        }

        public static Task ShowSuccess(
            [Kit.HOptional]Window owner,
            string text,
            [Kit.HOptional]string caption
            )
        {
            return ShowSuccess((UXShowMessageExtraInfo)null, owner, text, caption);
        }

        public static Task<MessageBoxResult> ShowSuccess(
            [Kit.HOptional]Window owner,
            string text,
            [Kit.HOptional]string caption,
            MessageBoxButton button
            )
        {
            return
                ShowSuccess((UXShowMessageExtraInfo)null, owner, text, caption, button);
        }

        public static Task<MessageBoxResult> ShowSuccess(
            [Kit.HOptional]Window owner,
            string text,
            [Kit.HOptional]string caption,
            MessageBoxButton button,
            MessageBoxResult defaultResult
            )
        {
            return
                ShowSuccess((UXShowMessageExtraInfo)null, owner, text, caption, button, defaultResult);
        }

        /// <summary>
        /// ShowWarning without extraInfo; these overloads end in the same Warning defaults.
        /// </summary>
        public static Task ShowWarning(
            string text
            )
        {
            return
                ShowWarning((Window)null, text);
        }

        public static Task<MessageBoxResult> ShowWarning(
            string text,
            MessageBoxButton button
            )
        {
            return
                ShowWarning((Window)null, text, button);
        }

        public static Task<MessageBoxResult> ShowWarning(
            string text,
            MessageBoxButton button,
            MessageBoxResult defaultResult
            )
        {
            return
                ShowWarning((Window)null, text, button, defaultResult);
        }

        public static Task ShowWarning(
            string text,
            [Kit.HOptional]string caption
            )
        {
            return
                ShowWarning((Window)null, text, caption);
        }

        public static Task<MessageBoxResult> ShowWarning(
            string text,
            [Kit.HOptional]string caption,
            MessageBoxButton button
            )
        {
            return
                ShowWarning((Window)null, text, caption, button);
        }

        public static Task<MessageBoxResult> ShowWarning(
            string text,
            [Kit.HOptional]string caption,
            MessageBoxButton button,
            MessageBoxResult defaultResult
            )
        {
            return
                ShowWarning((Window)null, text, caption, button, defaultResult);
        }

        public static Task ShowWarning(
            [Kit.HOptional]Window owner,
            string text
            )
        {
            return ShowWarning((UXShowMessageExtraInfo)null, owner, text);
        }

        public static Task<MessageBoxResult> ShowWarning(
            [Kit.HOptional]Window owner,
            string text,
            MessageBoxButton button
            )
        {
            return
                ShowWarning((UXShowMessageExtraInfo)null, owner, text, button);
        }

        public static Task<MessageBoxResult> ShowWarning(
            [Kit.HOptional]Window owner,
            string text,
            MessageBoxButton button,
            MessageBoxResult defaultResult
            )
        {
            return
                ShowWarning((UXShowMessageExtraInfo)null, owner, text, button, defaultResult);
        }

        public static Task ShowWarning(
            [Kit.HOptional]Window owner,
            string text,
            [Kit.HOptional]string caption
            )
        {
            return ShowWarning((UXShowMessageExtraInfo)null, owner, text, caption);
        }

        public static Task<MessageBoxResult> ShowWarning(
            [Kit.HOptional]Window owner,
            string text,
            [Kit.HOptional]string caption,
            MessageBoxButton button
            )
        {
            return
                ShowWarning((UXShowMessageExtraInfo)null, owner, text, caption, button);
        }

        public static Task<MessageBoxResult> ShowWarning(
            [Kit.HOptional]Window owner,
            string text,
            [Kit.HOptional]string caption,
            MessageBoxButton button,
            MessageBoxResult defaultResult
            )
        {
            return
                ShowWarning((UXShowMessageExtraInfo)null, owner, text, caption, button, defaultResult);
        }

        /// <summary>
        /// Raised on the main thread at the start of every DoShowMessage call, after extraInfo is
        /// unpacked and before the title, sound or cursor are touched. It is not raised when the
        /// main-thread check fails, or when the YesNoCancel default-result check rejects its
        /// argument first.
        /// </summary>
        public static event Action BeforeShowHandler;

        /// <summary>
        /// Raised after the box has returned, the sound has been aborted and the cursor restored.
        /// If the box or the callback throws, the exception propagates out of the await before this
        /// point, so the handler does not run for that box.
        /// </summary>
        public static event Action AfterShowHandler;

        /// <summary>
        /// When set, it replaces MessageBox.Show for every box. DoShowMessage reads it once per
        /// call, before the Task.Run, so changing it while a box is open affects only later boxes.
        /// </summary>
        public static UXShowMessageBoxCallback ShowMessageBoxCallback
        {
            get
            { return _ShowMessageBoxCallback_; }
            set
            { _ShowMessageBoxCallback_ = value; }
        }

        /// <summary>
        /// Read only by GetAppropriateOwnerWindow; the Show methods never call it on their own.
        /// </summary>
        public static UXGetMessageBoxOwnerWindowCallback GetAppropriateOwnerWindowCallback
        {
            get
            { return _GetAppropriateOwnerWindowCallback_; }
            set
            { _GetAppropriateOwnerWindowCallback_ = value; }
        }

        /// <summary>
        /// DefaultValue only records the default for designers and serializers. The value actually
        /// starts from the field initializer, which uses the same constant.
        /// </summary>
        [DefaultValue(_YesNoDialogDefaultIconDefault_)]
        public static MessageBoxImage YesNoDialogDefaultIcon
        {
            get
            { return _YesNoDialogDefaultIcon_; }
            set
            { _YesNoDialogDefaultIcon_ = value; }
        }

        /// <summary>
        /// Read by the icon-less YesNoCancelDialog overloads at the time of each call.
        /// </summary>
        [DefaultValue(_YesNoCancelDialogDefaultIconDefault_)]
        public static MessageBoxImage YesNoCancelDialogDefaultIcon
        {
            get
            { return _YesNoCancelDialogDefaultIcon_; }
            set
            { _YesNoCancelDialogDefaultIcon_ = value; }
        }

        /// <summary>
        /// See the backing field for how the format is applied. Setting it to null restores plain
        /// captions.
        /// </summary>
        [DefaultValue((string)null)]
        public static string CaptionFormatString
        {
            get { return _CaptionFormatString_; }
            set { _CaptionFormatString_ = value; }
        }

        /// <summary>
        /// Turning this off disables both the beep and the sound, and the wait cursor that depends
        /// on them.
        /// </summary>
        [DefaultValue(_UseBeeperAccompanimentDefault_)]
        public static bool UseBeeperAccompaniment
        {
            get { return _UseBeeperAccompaniment_; }
            set { _UseBeeperAccompaniment_ = value; }
        }

        /// <summary>
        /// When true, DoShowMessage calls UXWMInputHelpers.ProcessMessageQueueWithoutInput on the
        /// main thread just before releasing capture and showing the box. This happens after the
        /// wait cursor may have been set.
        /// </summary>
        [DefaultValue(_ProcessWin32MessageQueueWithoutInputBeforeShowDefault_)]
        public static bool ProcessWin32MessageQueueWithoutInputBeforeShow
        {
            get { return _ProcessWin32MessageQueueWithoutInputBeforeShow_; }
            set { _ProcessWin32MessageQueueWithoutInputBeforeShow_ = value; }
        }

        /// <summary>
        /// Chooses the first button of each set as the default: OK and OKCancel give OK, YesNo and
        /// YesNoCancel give Yes. Any other value gives None. Every overload that takes a button but
        /// no default result uses this.
        /// </summary>
        public static MessageBoxResult DefaultResultFromButton(MessageBoxButton button)
        {
            switch (button)
            {
                case MessageBoxButton.OK:
                    return MessageBoxResult.OK;
                case MessageBoxButton.OKCancel:
                    return MessageBoxResult.OK;
                case MessageBoxButton.YesNo:
                    return MessageBoxResult.Yes;
                case MessageBoxButton.YesNoCancel:
                    return MessageBoxResult.Yes;
                default:
                    return MessageBoxResult.None;
            }
        }

        /// <summary>
        /// A static constructor runs once, before the first access to any static member of this
        /// class. Every call into UXMessageBox, including setting a property, therefore triggers
        /// UserWin_Library.Access first.
        /// </summary>
        static UXMessageBox()
        {
            UserWin_Library.Access();
        }

        /// <summary>
        /// The single point where a box is actually shown, reached only through the async
        /// ShowMessage overload. It unpacks extraInfo, raises BeforeShowHandler, computes the title
        /// and sound, and adjusts the cursor and input state. It then shows the box off the calling
        /// thread through UXDispatcher.Synchronize, stops the sound, restores the cursor and raises
        /// AfterShowHandler.
        /// </summary>
        private static async Task<MessageBoxResult> DoShowMessage(
            [Kit.HOptional]UXShowMessageExtraInfo extraInfo,
            Window owner,
            string text,
            [Kit.HOptional]string caption,
            MessageBoxButton button, MessageBoxImage icon,
            MessageBoxResult defaultResult
            )
        {
            // Repeats the main-thread check. Everything before the Task.Run touches the cursor,
            // mouse capture and the message queue of the calling thread.
            Kit.HProgram.VerifyInMainThread();

            // These defaults apply when extraInfo is null. ShowMessage always passes a non-null
            // one, so in practice the values come from extraInfo.
            var sound = Kit.HSounds.Default;
            object data = null;
            var options = MessageBoxOptions.None;
            Exception e = null;
            if (extraInfo != null)
            {
                sound = extraInfo.Sound;
                data = extraInfo.Data;
                options = extraInfo.Options;
                e = extraInfo.Exception;
            }

            // Copies the event to a local before the null test, so a subscriber removed on another
            // thread between the test and the call cannot cause a null invocation.
            var handler = BeforeShowHandler;
            if (handler != null)
            { handler(); }

            // Title rules: a non-null caption with a format string gives string.Format(format,
            // caption); a caption without a format is used as is; a null caption gives
            // UXApplication.Title, unformatted. Example: format "[{0}]" and caption "Error" give
            // "[Error]".
            var captionFormatString = CaptionFormatString;
            var title =
                (caption != null) ?
                    (captionFormatString != null) ? string.Format(captionFormatString, caption) : caption :
                    UXApplication.Title
                ;

            // Only the Default sound is replaced here. An explicit sound from extraInfo always
            // wins, even when it does not match the icon. Mapping: Asterisk gives Information,
            // Hand gives Error, Exclamation gives Warning, Question gives Question, and any other
            // icon gives None.
            if (sound == Kit.HSounds.Default)
            {
                if (icon == MessageBoxImage.Asterisk)
                { sound = Kit.HSounds.Information; }
                else if (icon == MessageBoxImage.Hand)
                { sound = Kit.HSounds.Error; }
                else if (icon == MessageBoxImage.Exclamation)
                { sound = Kit.HSounds.Warning; }
                else if (icon == MessageBoxImage.Question)
                { sound = Kit.HSounds.Question; }
                else
                { sound = Kit.HSounds.None; }
            }

            // The beeper setting is read once so the sound decision and the wait-cursor test below
            // agree for this box.
            var useBeeperAccompaniment = UseBeeperAccompaniment;
            var useSound =
                useBeeperAccompaniment &&
                sound != Kit.HSounds.None &&
                !Kit.HSound.IsMute
                ;

            // Saved before the wait cursor may be set, so the caller's own cursor comes back once
            // the box closes.
            var savedCursor = UXCursor.Current;

            // && binds tighter than ||. The wait cursor is set when a sound will play and either
            // HSound is not yet initialized or the beeper is already playing. Example: useSound
            // true, IsInitialized true and IsPlaybackActive false means no wait cursor.
            if (useSound && (!Kit.HSound.IsInitialized || useBeeperAccompaniment && Kit.HBeeper.IsPlaybackActive))
            { UXCursor.SetWait(); }

            // Optional queue processing runs after the wait cursor is set and before capture is
            // released.
            if (ProcessWin32MessageQueueWithoutInputBeforeShow)
            { UXWMInputHelpers.ProcessMessageQueueWithoutInput(); }

            // The last step on the calling thread before the box is shown.
            UHWndHelpers.TryReleaseCapture();

            // Snapshot of the callback. The delegate below uses this local, so a change to
            // ShowMessageBoxCallback during the Task.Run cannot switch implementations midway.
            var showMessageBoxCallback = ShowMessageBoxCallback;
            // The box is shown from a thread-pool task through UXDispatcher.Synchronize, and its
            // result becomes rslt after the await. Every value used inside (sound, data, options,
            // owner, text, e, title, button, icon, defaultResult) was fixed in locals beforehand,
            // so later changes to the static settings do not reach this box.
            var rslt = await Task.Run(() =>
                {
                    return UXDispatcher.Synchronize(() =>
                        {
                            if (useSound)
                            {
                                // A one-millisecond Console.Beep at HBeeper.MinFrequency precedes
                                // HSound.Play. Both run inside the synchronized delegate, right
                                // before the box appears.
                                Console.Beep(Kit.HBeeper.MinFrequency, 1);
                                Kit.HSound.Play(sound);
                            }
                            // Resets the cursor just before the box, so the wait cursor set
                            // earlier does not stay over the dialog.
                            UXCursor.Reset();
                            // The callback takes priority. Without it, MessageBox.Show is called
                            // with the owner when there is one, and otherwise without an owner. A
                            // null owner is never replaced by GetAppropriateOwnerWindow here.
                            return
                                (showMessageBoxCallback != null) ?
                                    showMessageBoxCallback(
                                        data, options, owner, text, e, title, button, icon, defaultResult
                                        ) :
                                    (
                                    (owner != null) ?
                                        MessageBox.Show(owner, text, title, button, icon, defaultResult, options) :
                                        MessageBox.Show(text, title, button, icon, defaultResult, options)
                                    )
                                ;
                        });
                });

            // Stops any sound still playing once the box has closed, but only when this box
            // started one.
            if (useSound)
            { Kit.HSound.Abort(); }

            // Restores the cursor saved before the wait cursor, whatever UXCursor.Reset left in
            // place.
            UXCursor.Override(savedCursor);

            // Same copy-then-test pattern as for BeforeShowHandler.
            handler = AfterShowHandler;
            if (handler != null)
            { handler(); }

            // The pressed button, or whatever the callback returned. The overloads above convert
            // it to bool or bool? where their return type asks for that.
            return rslt;
        }

        /// <summary>
        /// Returns the callback's window when GetAppropriateOwnerWindowCallback is set. Otherwise
        /// it returns UXApplication.AnchorWindow, or UXApplication.MainWindow when the anchor is
        /// null. Either value may still be null. It must run on the main thread.
        /// </summary>
        public static Window GetAppropriateOwnerWindow()
        {
            Kit.HProgram.VerifyInMainThread();
            var callback = GetAppropriateOwnerWindowCallback;
            return (callback != null) ? callback() : UXApplication.AnchorWindow ?? UXApplication.MainWindow;
        }

        /// <summary>
        /// A given owner wins; only a null owner triggers the lookup above. Example:
        /// GetAppropriateOwnerWindow(null) with no callback and no anchor window returns the main
        /// window.
        /// </summary>
        public static Window GetAppropriateOwnerWindow([Kit.HOptional]Window owner)
        {
            Kit.HProgram.VerifyInMainThread();
            return owner ?? GetAppropriateOwnerWindow();
        }

        /// <summary>
        /// Default caption for ShowInformation. It first asks HCommonHlpResources for a string
        /// keyed by the current method. If none is found, it picks the built-in English or Russian
        /// text according to UILanguage; any other language throws.
        /// </summary>
        public static string InformationCaption
        {
            get
            {
                // Inside a getter, MethodInfo.GetCurrentMethod returns the accessor itself
                // (get_InformationCaption), so each caption property looks up its own resource key
                // without a hard-coded name.
                return
                    Kit.HCommonHlpResources.TryGetString(MethodInfo.GetCurrentMethod())
                    ?? Kit.HInCodeSupportedLanguageSelector.UILanguage switch
                    {
                        Kit.HInCodeSupportedLanguage.English => "Information",
                        Kit.HInCodeSupportedLanguage.Russian => "Информация",
                        _ => throw Kit.HAssertionFailure.DEAD_BRANCH(),
                    }
                    ;
            }
        }

        /// <summary>
        /// Default caption for ShowError. It uses the same resource-then-built-in fallback, keyed
        /// by this getter's own method.
        /// </summary>
        public static string ErrorCaption
        {
            get
            {
                return
                    Kit.HCommonHlpResources.TryGetString(MethodInfo.GetCurrentMethod())
                    ?? Kit.HInCodeSupportedLanguageSelector.UILanguage switch
                    {
                        Kit.HInCodeSupportedLanguage.English => "Error",
                        Kit.HInCodeSupportedLanguage.Russian => "Ошибка",
                        _ => throw Kit.HAssertionFailure.DEAD_BRANCH(),
                    }
                    ;
            }
        }

        /// <summary>
        /// Default caption for ShowWarning. It follows the same lookup as the other captions.
        /// </summary>
        public static string WarningCaption
        {
            get
            {
                return
                    Kit.HCommonHlpResources.TryGetString(MethodInfo.GetCurrentMethod())
                    ?? Kit.HInCodeSupportedLanguageSelector.UILanguage switch
                    {
                        Kit.HInCodeSupportedLanguage.English => "Warning",
                        Kit.HInCodeSupportedLanguage.Russian => "Предупреждение",
                        _ => throw Kit.HAssertionFailure.DEAD_BRANCH(),
                    }
                    ;
            }
        }

        /// <summary>
        /// Default caption for ShowExclamation. The built-in English text is "Attention", not the
        /// property's name.
        /// </summary>
        public static string ExclamationCaption
        {
            get
            {
                return
                    Kit.HCommonHlpResources.TryGetString(MethodInfo.GetCurrentMethod())
                    ?? Kit.HInCodeSupportedLanguageSelector.UILanguage switch
                    {
                        Kit.HInCodeSupportedLanguage.English => "Attention",
                        Kit.HInCodeSupportedLanguage.Russian => "Внимание",
                        _ => throw Kit.HAssertionFailure.DEAD_BRANCH(),
                    }
                    ;
            }
        }

        /// <summary>
        /// Default caption for the ShowQuestion overloads that get a null caption.
        /// </summary>
        public static string QuestionCaption
        {
            get
            {
                return
                    Kit.HCommonHlpResources.TryGetString(MethodInfo.GetCurrentMethod())
                    ?? Kit.HInCodeSupportedLanguageSelector.UILanguage switch
                    {
                        Kit.HInCodeSupportedLanguage.English => "Question",
                        Kit.HInCodeSupportedLanguage.Russian => "Вопрос",
                        _ => throw Kit.HAssertionFailure.DEAD_BRANCH(),
                    }
                    ;
            }
        }

        /// <summary>
        /// Used only by the final ConfirmationDialog overload when its caption is null.
        /// </summary>
        public static string ConfirmationCaption
        {
            get
            {
                return
                    Kit.HCommonHlpResources.TryGetString(MethodInfo.GetCurrentMethod())
                    ?? Kit.HInCodeSupportedLanguageSelector.UILanguage switch
                    {
                        Kit.HInCodeSupportedLanguage.English => "Confirmation",
                        Kit.HInCodeSupportedLanguage.Russian => "Подтверждение",
                        _ => throw Kit.HAssertionFailure.DEAD_BRANCH(),
                    }
                    ;
            }
        }

        /// <summary>
        /// Default caption for ShowSuccess. A resource keyed by this getter overrides the built-in
        /// texts.
        /// </summary>
        public static string SuccessCaption
        {
            get
            {
                return
                    Kit.HCommonHlpResources.TryGetString(MethodInfo.GetCurrentMethod())
                    ?? Kit.HInCodeSupportedLanguageSelector.UILanguage switch
                    {
                        Kit.HInCodeSupportedLanguage.English => "Success",
                        Kit.HInCodeSupportedLanguage.Russian => "Успех",
                        _ => throw Kit.HAssertionFailure.DEAD_BRANCH(),
                    }
                    ;
            }
        }

        /// <summary>
        /// Default caption for ShowFailure. Like every caption here, it throws from the language
        /// switch when UILanguage is neither English nor Russian and no resource string was found.
        /// </summary>
        public static string FailureCaption
        {
            get
            {
                return
                    Kit.HCommonHlpResources.TryGetString(MethodInfo.GetCurrentMethod())
                    ?? Kit.HInCodeSupportedLanguageSelector.UILanguage switch
                    {
                        Kit.HInCodeSupportedLanguage.English => "Failure",
                        Kit.HInCodeSupportedLanguage.Russian => "Неудача",
                        _ => throw Kit.HAssertionFailure.DEAD_BRANCH(),
                    }
                    ;
            }
        }
    }
}
