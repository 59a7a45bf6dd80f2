using TELRENEX;
using TELRENEX.Exceptions;
using TELRENEX.Helpers;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System;
using System.Text;
using System.Threading.Tasks;
using Browser = CommonHelpers.WASM.WASMBrowserHelper;

namespace BookRegistry.Client.Shared
{
    /// <summary>
    /// Shared pop-up for notices and yes/no questions. Each Show call awaits a task that completes
    /// only when the user accepts or cancels.
    /// </summary>
    public partial class MessageBox : UComponentBase, IDisposable
    {
        /// <summary>
        /// Static, so it is shared by every instance. It is set on open, by wasm_CompleteOpening
        /// and on open again, and cleared when a result arrives.
        /// </summary>
        static bool isDialogOpen;

        /// <summary>
        /// Replaced on every show; an earlier awaiter still pending is completed as not accepted first.
        /// </summary>
        TaskCompletionSource<MessageBoxResult> resultSource;

        bool focusPending;

        protected ElementReference? LayoutDIV;

        protected ElementReference? DialogTextSPAN;

        protected ElementReference? AcceptBUTTON;

        protected ElementReference? XAcceptBUTTON;

        protected ElementReference? CloseBUTTON;

        protected ServiceDialogFrame ServiceDialog;


        /// <summary>
        /// Openness follows the ServiceDialog frame, which must be captured before IsOpen is read.
        /// </summary>
        public bool IsOpen => ModalDialog.IsOpen;

        public static bool IsDialogOpen => isDialogOpen;

        /// <summary>
        /// Resolved through the layout, so it is only valid while MainLayout is alive.
        /// </summary>
        public static MessageBox Current => MainLayout.MessageBox;

        protected MessageBoxParams Parameters { get; set; }

        /// <summary>
        /// A null title falls back to SystemTitle; question dialogs that pass no title show it.
        /// </summary>
        protected string Title => Parameters?.Title ?? SystemTitle;

        protected string Text => Parameters?.Text;

        protected string ImagePath => Parameters?.ImagePath;

        protected string AcceptButtonCaption => Parameters?.AcceptButtonCaption;

        protected string XAcceptButtonCaption => Parameters?.XAcceptButtonCaption;

        protected string CloseButtonCaption => Parameters?.CloseButtonCaption;

        protected bool FocusAcceptButton => Parameters?.FocusAcceptButton ?? false;

        protected bool FocusXAcceptButton => Parameters?.FocusXAcceptButton ?? false;

        protected bool FocusCloseButton => Parameters?.FocusCloseButton ?? false;

        protected bool UseCloseIcon => Parameters?.UseCloseIcon ?? false;

        protected bool AllowEnterKeyAuto => Parameters?.AllowEnterKeyAuto ?? false;

        protected bool AllowEscapeCancellation => Parameters?.AllowEscapeCancellation ?? false;


        /// <summary>
        /// A button exists only when its caption is non-null; an empty caption still counts as a
        /// button.
        /// </summary>
        public bool HasAcceptButton => AcceptButtonCaption is not null;

        public bool HasXAcceptButton => XAcceptButtonCaption is not null;

        public bool HasCloseButton => CloseButtonCaption is not null;


        /// <summary>
        /// Accept is tabbable only when a close button also exists; XAccept is tabbable only when
        /// Accept exists.
        /// </summary>
        protected int AcceptButtonTabIdx => HasCloseButton ? 0 : -1;

        protected int XAcceptButtonTabIdx => HasAcceptButton ? 0 : -1;

        protected int CloseButtonTabIdx => 0;


        /// <summary>
        /// The layout div takes keyboard focus only when Enter auto-accept is enabled and the close
        /// button is not the focus target.
        /// </summary>
        protected string LayoutDivTabIdx => FocusCloseButton
            ? "-1" : AllowEnterKeyAuto ? "0" : "-1";


        protected string CloseWindowDivClasses => UseCloseIcon
            ? "MessageBoxCloseWindowLink ENB ICO X"
            : "MessageBoxCloseWindowLink ENB";


        public static bool Accepted( MessageBoxResult mboxResult ) => mboxResult == MessageBoxResult.Accepted;

        /// <summary>
        /// Order matters: the new result source must exist before the dialog opens, because a key
        /// press can complete it at any moment after that.
        /// </summary>
        public async Task<MessageBoxResult> ESC_ShowDialog_A( MessageBoxParams mboxParams )
        {
            Parameters = mboxParams;

            resultSource?.TrySetResult( MessageBoxResult.NotAccepted );

            resultSource = new TaskCompletionSource<MessageBoxResult>();

            focusPending = true;

            isDialogOpen = true;

            ModalDialog.Show();

            // Renders the box itself too, so OnAfterRender applies the pending focus.
            StateHasChanged();

            // Completes only through ReceiveMessageBoxResultAsync.
            return await resultSource.Task;
        }

        /// <summary>
        /// Neither verify helper is called anywhere in this class.
        /// </summary>
        protected void VerifyIsOpen()
        {
            if ( IsOpen ) return;

            throw new UInstanceExceptionSOV( String.Format(
                $"{typeof( MessageBox )} instance has to be opened to perform the instance method!"
            ) );
        }

        protected void VerifyNotOpen()
        {
            if ( !IsOpen ) return;

            throw new UMethodInvocationException( String.Format(
                $"{typeof( MessageBox )} instance can have only one pending non-modal request!"
            ) );
        }

        /// <summary>
        /// Focus is applied on the first render while open after each show. Priority goes Accept,
        /// then XAccept, then Close, otherwise the layout div through JS.
        /// </summary>
        protected override void OnAfterRender( bool firstRender )
        {
            base.OnAfterRender( firstRender );

            if ( focusPending )
            {
                if ( IsOpen )
                {
                    focusPending = false;

                    if ( HasAcceptButton && FocusAcceptButton && AcceptBUTTON is not null )
                    {
                        // Zero-delay deferral, so focus is requested after the render cycle has
                        // finished.
                        TaskHelper.DoOnTask_Delay( 0, () =>
                        {
                            AcceptBUTTON.Value.FocusAsync();
                        } );
                    }
                    else
                    if ( HasXAcceptButton && FocusXAcceptButton && XAcceptBUTTON is not null )
                    {
                        TaskHelper.DoOnTask_Delay( 0, () =>
                        {
                            XAcceptBUTTON.Value.FocusAsync();
                        } );
                    }
                    else
                    if ( HasCloseButton && FocusCloseButton && CloseBUTTON is not null )
                    {
                        TaskHelper.DoOnTask_Delay( 0, () =>
                        {
                            CloseBUTTON.Value.FocusAsync();
                        } );
                    }
                    else
                    {
                        TaskHelper.DoOnTask_Delay( 0, () =>
                        {
                            // Fire-and-forget JS call; its result and any failure are not
                            // observed.
                            Browser.instance.JS.InvokeVoidAsync(
                                "TELRENEX_MessageBox_Focus", LayoutDIV
                            );
                        } );
                    }
                }
            }
        }

        protected ServiceDialogFrame GetServiceDialog() => ModalDialog;

        /// <summary>
        /// ModalDialog is simply the ServiceDialog reference, so it is null until that component is
        /// captured.
        /// </summary>
        protected ServiceDialogFrame ModalDialog => ServiceDialog;


        /// <summary>
        /// The "was" flags drop repeated key events until a result is received; the "is" flags
        /// guard against starting a second completion. All four are reset together when a result
        /// arrives.
        /// </summary>
        bool isEnterKeyAutoClosing;

        bool isEscapeCanceling;

        bool wasEnterKeyAutoClosing;

        bool wasEscapeCanceling;


        /// <summary>
        /// Called from JS on Enter. This method does not check AllowEnterKeyAuto, so the JS side
        /// must gate it.
        /// </summary>
        [JSInvokable]
        public static void wasm_MessageBox_EnterKeyAutoAttempt()
        {
            // Does nothing when no layout exists; Current throws in that case instead of returning
            // null.
            if ( Current is MessageBox mbox && !mbox.wasEnterKeyAutoClosing )
            {
                mbox.wasEnterKeyAutoClosing = true;

                if ( !mbox.isEnterKeyAutoClosing )
                {
                    mbox.isEnterKeyAutoClosing = true;
                    // Fire-and-forget; exceptions from closing are not observed here.
                    _ = mbox.ReceiveMessageBoxResultAsync( MessageBoxResult.Accepted );
                }
            }
        }

        /// <summary>
        /// Called from JS on Escape; it does not check AllowEscapeCancellation itself.
        /// </summary>
        [JSInvokable]
        public static void wasm_MessageBox_EscapeCancellationAttempt()
        {
            if ( Current is MessageBox mbox && !mbox.wasEscapeCanceling )
            {
                mbox.wasEscapeCanceling = true;

                if ( !mbox.isEscapeCanceling )
                {
                    mbox.isEscapeCanceling = true;
                    _ = mbox.ReceiveMessageBoxResultAsync( MessageBoxResult.NotAccepted );
                }
            }
        }

        /// <summary>
        /// Called from JS to mark the dialog open.
        /// </summary>
        [JSInvokable]
        public static void wasm_CompleteOpening()
        {
            isDialogOpen = true;
        }


        /// <summary>
        /// Closing on dispose keeps the modal from staying up after the component is gone.
        /// </summary>
        void IDisposable.Dispose()
        {
            if ( ModalDialog is not null && IsOpen ) _ = CloseAsync();
        }

        /// <summary>
        /// Every ESC_Show* helper builds an OK-only box that focuses OK and allows both Enter and
        /// Escape. They differ only in title and image.
        /// </summary>
        public Task ESC_ShowMessage_A( string message )
        {
#pragma warning disable
            var mbp = new MessageBoxParams() {
                AcceptButtonCaption = "OK",
                FocusAcceptButton = true,
                AllowEnterKeyAuto = true,
                AllowEscapeCancellation = true,
                Title = SystemTitle,
                ImagePath = ImagePath_Information,
                Text = message,
            };
            return ESC_ShowDialog_A( mbp );
#pragma warning restore
        }

        public Task ESC_ShowMessage_A( string title, string message )
        {
#pragma warning disable
            var mbp = new MessageBoxParams() {
                AcceptButtonCaption = "OK",
                FocusAcceptButton = true,
                AllowEnterKeyAuto = true,
                AllowEscapeCancellation = true,
                Title = title,
                ImagePath = ImagePath_Information,
                Text = message,
            };
            return ESC_ShowDialog_A( mbp );
#pragma warning restore
        }


        public Task ESC_ShowExclamation_A( string message )
        {
#pragma warning disable
            var mbp = new MessageBoxParams() {
                AcceptButtonCaption = "OK",
                FocusAcceptButton = true,
                AllowEnterKeyAuto = true,
                AllowEscapeCancellation = true,
                Title = SystemTitle,
                ImagePath = ImagePath_Exclamation,
                Text = message,
            };
            return ESC_ShowDialog_A( mbp );
#pragma warning restore
        }

        public Task ESC_ShowExclamation_A( string title, string message )
        {
#pragma warning disable
            var mbp = new MessageBoxParams() {
                AcceptButtonCaption = "OK",
                FocusAcceptButton = true,
                AllowEnterKeyAuto = true,
                AllowEscapeCancellation = true,
                Title = title,
                ImagePath = ImagePath_Exclamation,
                Text = message,
            };
            return ESC_ShowDialog_A( mbp );
#pragma warning restore
        }


        public Task ESC_ShowCompletion_A( string message )
        {
#pragma warning disable
            var mbp = new MessageBoxParams() {
                AcceptButtonCaption = "OK",
                FocusAcceptButton = true,
                AllowEnterKeyAuto = true,
                AllowEscapeCancellation = true,
                Title = SystemTitle,
                ImagePath = ImagePath_Completion,
                Text = message,
            };
            return ESC_ShowDialog_A( mbp );
#pragma warning restore
        }

        public Task ESC_ShowCompletion_A( string title, string message )
        {
#pragma warning disable
            var mbp = new MessageBoxParams() {
                AcceptButtonCaption = "OK",
                FocusAcceptButton = true,
                AllowEnterKeyAuto = true,
                AllowEscapeCancellation = true,
                Title = title,
                ImagePath = ImagePath_Completion,
                Text = message,
            };
            return ESC_ShowDialog_A( mbp );
#pragma warning restore
        }


        public Task ESC_ShowSuccess_A( string message )
        {
#pragma warning disable
            var mbp = new MessageBoxParams() {
                AcceptButtonCaption = "OK",
                FocusAcceptButton = true,
                AllowEnterKeyAuto = true,
                AllowEscapeCancellation = true,
                Title = SystemTitle,
                ImagePath = ImagePath_Success,
                Text = message,
            };
            return ESC_ShowDialog_A( mbp );
#pragma warning restore
        }

        public Task ESC_ShowSuccess_A( string title, string message )
        {
#pragma warning disable
            var mbp = new MessageBoxParams() {
                AcceptButtonCaption = "OK",
                FocusAcceptButton = true,
                AllowEnterKeyAuto = true,
                AllowEscapeCancellation = true,
                Title = title,
                ImagePath = ImagePath_Success,
                Text = message,
            };
            return ESC_ShowDialog_A( mbp );
#pragma warning restore
        }


        public Task ESC_ShowError_A( string message )
        {
#pragma warning disable
            var mbp = new MessageBoxParams() {
                AcceptButtonCaption = "OK",
                FocusAcceptButton = true,
                AllowEnterKeyAuto = true,
                AllowEscapeCancellation = true,
                Title = SystemTitle,
                ImagePath = ImagePath_Error,
                Text = message,
            };
            return ESC_ShowDialog_A( mbp );
#pragma warning restore
        }

        public Task ESC_ShowError_A( string title, string message )
        {
#pragma warning disable
            var mbp = new MessageBoxParams() {
                AcceptButtonCaption = "OK",
                FocusAcceptButton = true,
                AllowEnterKeyAuto = true,
                AllowEscapeCancellation = true,
                Title = title,
                ImagePath = ImagePath_Error,
                Text = message,
            };
            return ESC_ShowDialog_A( mbp );
#pragma warning restore
        }


        /// <summary>
        /// FullMessage is called directly on e, so a null exception throws before anything is
        /// shown.
        /// </summary>
        public Task ESC_ShowError_A( Exception e )
        {
#pragma warning disable
            var mbp = new MessageBoxParams() {
                AcceptButtonCaption = "OK",
                FocusAcceptButton = true,
                AllowEnterKeyAuto = true,
                AllowEscapeCancellation = true,
                Title = SystemTitle,
                ImagePath = ImagePath_Error,
                Text = e.FullMessage(),
            };
            return ESC_ShowDialog_A( mbp );
#pragma warning restore
        }

        public Task ESC_ShowError_A( string title, Exception e )
        {
#pragma warning disable
            var mbp = new MessageBoxParams() {
                AcceptButtonCaption = "OK",
                FocusAcceptButton = true,
                AllowEnterKeyAuto = true,
                AllowEscapeCancellation = true,
                Title = title,
                ImagePath = ImagePath_Error,
                Text = e.FullMessage(),
            };
            return ESC_ShowDialog_A( mbp );
#pragma warning restore
        }


        public Task ESC_ShowCommunicationError_A( string message )
        {
#pragma warning disable
            var mbp = new MessageBoxParams() {
                AcceptButtonCaption = "OK",
                FocusAcceptButton = true,
                AllowEnterKeyAuto = true,
                AllowEscapeCancellation = true,
                Title = "Communication Error",
                ImagePath = ImagePath_Error,
                Text = message,
            };
            return ESC_ShowDialog_A( mbp );
#pragma warning restore
        }

        public Task ESC_ShowCommunicationError_A( Exception error )
        {
#pragma warning disable
            var mbp = new MessageBoxParams() {
                AcceptButtonCaption = "OK",
                FocusAcceptButton = true,
                AllowEnterKeyAuto = true,
                AllowEscapeCancellation = true,
                Title = "Communication Error",
                ImagePath = ImagePath_Error,
                Text = error.FullMessage(),
            };
            return ESC_ShowDialog_A( mbp );
#pragma warning restore
        }


        public Task ESC_ShowServerError_A( string message )
        {
#pragma warning disable
            var mbp = new MessageBoxParams() {
                AcceptButtonCaption = "OK",
                FocusAcceptButton = true,
                AllowEnterKeyAuto = true,
                AllowEscapeCancellation = true,
                Title = "Server Error",
                ImagePath = ImagePath_Error,
                Text = message,
            };
            return ESC_ShowDialog_A( mbp );
#pragma warning restore
        }


        /// <summary>
        /// Shows the error message of the response.
        /// </summary>
        public Task ESC_ShowResponseError_A( GeneralApiResponse response )
        {
#pragma warning disable
            var mbp = new MessageBoxParams() {
                AcceptButtonCaption = "OK",
                FocusAcceptButton = true,
                AllowEnterKeyAuto = true,
                AllowEscapeCancellation = true,
                Title = "Response Error",
                ImagePath = ImagePath_Error,
                Text = response.ErrorMessage,
            };
            return ESC_ShowDialog_A( mbp );
#pragma warning restore
        }


        public Task ESC_ShowRequestError_A( SimpleSIR simpleResult )
        {
#pragma warning disable
            var mbp = new MessageBoxParams() {
                AcceptButtonCaption = "OK",
                FocusAcceptButton = true,
                AllowEnterKeyAuto = true,
                AllowEscapeCancellation = true,
                Title = "Request Error",
                ImagePath = ImagePath_Error,
                Text = simpleResult.ErrorMessage,
            };
            return ESC_ShowDialog_A( mbp );
#pragma warning restore
        }


        public Task ESC_ShowRequestError_Unexpected_A()
        {
#pragma warning disable
            var mbp = new MessageBoxParams() {
                AcceptButtonCaption = "OK",
                FocusAcceptButton = true,
                AllowEnterKeyAuto = true,
                AllowEscapeCancellation = true,
                Title = "Request Error",
                ImagePath = ImagePath_Error,
                Text = UnexpectedDataOrResult_Msg(),
            };
            return ESC_ShowDialog_A( mbp );
#pragma warning restore
        }

        public Task ESC_ShowRequestError_Unexpected_A( string additionalMessage )
        {
#pragma warning disable
            var mbp = new MessageBoxParams() {
                AcceptButtonCaption = "OK",
                FocusAcceptButton = true,
                AllowEnterKeyAuto = true,
                AllowEscapeCancellation = true,
                Title = "Request Error",
                ImagePath = ImagePath_Error,
                Text = UnexpectedDataOrResult_Msg( additionalMessage ),
            };
            return ESC_ShowDialog_A( mbp );
#pragma warning restore
        }

        /// <summary>
        /// Example: with additionalMessage "x" the text is the header, NwLn, "x", NwLn, then the
        /// acknowledgement line; with null the middle part is skipped.
        /// </summary>
        public static string UnexpectedDataOrResult_Msg( string additionalMessage = null )
        {
            return new StringBuilder( "Unexpected returned data/result!" ).Append(
                additionalMessage is not null ? $"{NwLn}{additionalMessage}" : ""
            ).Append( $"{NwLn}Click or press the Enter key or the ESC key to acknowledge the problem."
            ).ToString();
        }


        /// <summary>
        /// Unlike plain questions, Enter auto-accept stays off. With confirmationFocusing set,
        /// focus lands on No so that Enter does not confirm.
        /// </summary>
        public Task<bool> ESC_ConfirmationDialog_A( 
            string text, bool confirmationFocusing = true )
        {
#pragma warning disable
            var mbp = new MessageBoxParams() {
                AcceptButtonCaption = "Yes",
                CloseButtonCaption = "No",
                FocusCloseButton = confirmationFocusing,
                AllowEscapeCancellation = true,
                ImagePath = ImagePath_Question,
                Text = text,
            };
            return ESC_QuestionDialog_A( mbp );
#pragma warning restore
        }

        public Task<bool> ESC_ConfirmationDialog_A( 
            string title, string text, bool confirmationFocusing = true )
        {
#pragma warning disable
            var mbp = new MessageBoxParams() {
                AcceptButtonCaption = "Yes",
                CloseButtonCaption = "No",
                FocusCloseButton = confirmationFocusing,
                AllowEscapeCancellation = true,
                Title = title,
                ImagePath = ImagePath_Question,
                Text = text,
            };
            return ESC_QuestionDialog_A( mbp );
#pragma warning restore
        }


        public Task<bool> ESC_ConfirmationDialog_A( MessageBoxImage imageType,
            string title, string text, bool confirmationFocusing = true,
            string confirmButtonCaption = null, string cancelButtonCaption = null )
        {
            return ESC_ConfirmationDialog_A( GetImagePath( imageType ),
                title, text, confirmationFocusing, confirmButtonCaption, cancelButtonCaption );
        }

        /// <summary>
        /// Fills in "Yes" and "No" for null captions. The underlying question always focuses No, so
        /// confirmationFocusing is ignored on this path.
        /// </summary>
        public async Task<bool> ESC_ConfirmationDialog_A( string imagePath,
            string title, string text, bool confirmationFocusing = true,
            string confirmButtonCaption = null, string cancelButtonCaption = null )
        {
            return await ESC_QuestionDialog_A( imagePath,
                title, text, confirmButtonCaption ?? "Yes", cancelButtonCaption ?? "No" );
        }


        public Task<bool> ESC_ImportantConfirmationDialog_A( string text )
        {
            return ESC_ImportantConfirmationDialog_A( false, null, text );
        }

        public Task<bool> ESC_ImportantConfirmationDialog_A( string title, string text )
        {
            return ESC_ImportantConfirmationDialog_A( false, title, text );
        }

        public Task<bool> ESC_ImportantConfirmationDialog_A( string title,
            string text, string confirmButtonCaption = null, string cancelButtonCaption = null )
        {
            return ESC_ImportantConfirmationDialog_A( false,
                title, text, confirmButtonCaption, cancelButtonCaption );
        }


        public Task<bool> ESC_ImportantConfirmationDialog_A( 
            bool confirmationFocusing, string text )
        {
#pragma warning disable
            return ESC_ImportantConfirmationDialog_A(
                confirmationFocusing, null, text );
#pragma warning restore
        }

        public Task<bool> ESC_ImportantConfirmationDialog_A( 
            bool confirmationFocusing, string title, string text )
        {
            return ESC_ImportantConfirmationDialog_A(
                confirmationFocusing, title, text, null, null );
        }

        /// <summary>
        /// The important variant shows the close icon and turns Escape cancellation off, so only a
        /// button click answers it.
        /// </summary>
        public Task<bool> ESC_ImportantConfirmationDialog_A( 
            bool confirmationFocusing, string title,
            string text, string confirmButtonCaption = null, string cancelButtonCaption = null )
        {
#pragma warning disable
            var mbp = new MessageBoxParams() {
                AcceptButtonCaption = confirmButtonCaption ?? "Yes",
                CloseButtonCaption = cancelButtonCaption ?? "No",
                FocusCloseButton = confirmationFocusing,
                UseCloseIcon = true,
                Title = title,
                ImagePath = ImagePath_Question,
                Text = text,
            };
            return ESC_QuestionDialog_A( mbp );
#pragma warning restore
        }


        public Task<bool> ESC_QuestionDialog_A( string text )
        {
#pragma warning disable
            return ESC_QuestionDialog_A( null, null, text );
#pragma warning restore
        }

        public Task<bool> ESC_QuestionDialog_A( string title, string text )
        {
#pragma warning disable
            return ESC_QuestionDialog_A( null, title, text );
#pragma warning restore
        }

        public Task<bool> ESC_QuestionDialog_A( MessageBoxImage imageType,
            string title, string text, string yesButtonCaption = null, string noButtonCaption = null )
        {
            return ESC_QuestionDialog_A( GetImagePath( imageType ),
                title, text, yesButtonCaption, noButtonCaption );
        }

        /// <summary>
        /// A null image path falls back to the question image, and No always receives focus.
        /// </summary>
        public async Task<bool> ESC_QuestionDialog_A( string imagePath,
            string title, string text, string yesButtonCaption = null, string noButtonCaption = null )
        {
#pragma warning disable
            var mbp = new MessageBoxParams() {
                AcceptButtonCaption = yesButtonCaption ?? "Yes",
                CloseButtonCaption = noButtonCaption ?? "No",
                FocusCloseButton = true,
                AllowEscapeCancellation = true,
                Title = title,
                ImagePath = imagePath ?? ImagePath_Question,
                Text = text,
            };
            return await ESC_QuestionDialog_A( mbp );
#pragma warning restore
        }

        Task<bool> ESC_QuestionDialog_A( MessageBoxParams mboxParams )
        {
            // Only Accepted maps to true; NotAccepted and any other result give false. task.Result
            // rethrows if the show task faulted.
            return ESC_ShowDialog_A( mboxParams ).ContinueWith( task => Accepted( task.Result ) );
        }


        /// <summary>
        /// The flags are cleared after the close is awaited, so key repeats during closing are
        /// still ignored.
        /// </summary>
        [JSInvokable]
        async Task ReceiveMessageBoxResultAsync( MessageBoxResult mboxResult )
        {
            isDialogOpen = false;

            ModalDialog.Hide();

            wasEnterKeyAutoClosing = isEnterKeyAutoClosing =
            wasEscapeCanceling = isEscapeCanceling = false;

            // TrySetResult, because both the Enter and Escape paths may race to complete the same
            // source.
            resultSource?.TrySetResult( mboxResult );
        }


        /// <summary>
        /// Builds the same OK-only parameters as the ESC_Show* helpers for callers that open the
        /// dialog themselves.
        /// </summary>
        public static MessageBoxParams MBParamsOk( string title, string message, string imagePath )
        {
#pragma warning disable
            return new MessageBoxParams() {
                AcceptButtonCaption = "OK",
                FocusAcceptButton = true,
                AllowEnterKeyAuto = true,
                AllowEscapeCancellation = true,
                Title = title,
                ImagePath = imagePath,
                Text = message,
            };
#pragma warning restore
        }


        public static string ImagePathFromFileName( string fileName )
        {
            // With ResourcesFolder "img" and "Error.svg" the path is "/img/Error.svg".
            return $"/{ResourcesFolder}/{fileName}";
        }


        public static string GetImagePath( MessageBoxImage imageType )
        {
            var fileName = GetImageFileName( imageType );
            return $"{ImagePathFromFileName( fileName )}";
        }

        /// <summary>
        /// An unknown enum value maps to "n.a.", which yields a path that does not exist rather
        /// than an exception.
        /// </summary>
        public static string GetImageFileName( MessageBoxImage imageType ) => imageType switch
        {
            MessageBoxImage.Information => "Information.svg",
            MessageBoxImage.Exclamation => "Exclamation.svg",
            MessageBoxImage.Error => "Error.svg",
            MessageBoxImage.Success => "Success.svg",
            MessageBoxImage.Completion => "Completion.svg",
            MessageBoxImage.Confirmation => "Confirmation.svg",
            MessageBoxImage.Question => "Question.svg",
            _ => "n.a.",
        };


        public static string ImagePath_Information => GetImagePath(
            MessageBoxImage.Information );

        public static string ImagePath_Exclamation => GetImagePath(
            MessageBoxImage.Exclamation );

        public static string ImagePath_Error => GetImagePath(
            MessageBoxImage.Error );

        public static string ImagePath_Success => GetImagePath(
            MessageBoxImage.Success );

        public static string ImagePath_Completion => GetImagePath(
            MessageBoxImage.Completion );

        public static string ImagePath_Confirmation => GetImagePath(
            MessageBoxImage.Confirmation );

        public static string ImagePath_Question => GetImagePath(
            MessageBoxImage.Question );


        /// <summary>
        /// String.Format throws FormatException if the placeholders don't match the parameters.
        /// </summary>
        public Task ESC_ShowMessageFmt_A( string messageFmt, params object[] parameters )
            => ESC_ShowMessage_A( String.Format( messageFmt, parameters ) );

        public Task ESC_ShowMessageWithTitleFmt_A( string title, string messageFmt, params object[] parameters )
            => ESC_ShowMessage_A( title, String.Format( messageFmt, parameters ) );

        public Task ESC_ShowExclamationFmt_A( string messageFmt, params object[] parameters )
            => ESC_ShowExclamation_A( String.Format( messageFmt, parameters ) );

        public Task ESC_ShowExclamationWithTitleFmt_A( string title, string messageFmt, params object[] parameters )
            => ESC_ShowExclamation_A( title, String.Format( messageFmt, parameters ) );

        public Task ESC_ShowCompletionFmt_A( string messageFmt, params object[] parameters )
            => ESC_ShowCompletion_A( String.Format( messageFmt, parameters ) );

        public Task ESC_ShowCompletionWithTitleFmt_A( string title, string messageFmt, params object[] parameters )
            => ESC_ShowCompletion_A( title, String.Format( messageFmt, parameters ) );

        public Task ESC_ShowSuccessFmt_A( string messageFmt, params object[] parameters )
            => ESC_ShowSuccess_A( String.Format( messageFmt, parameters ) );

        public Task ESC_ShowSuccessWithTitleFmt_A( string title, string messageFmt, params object[] parameters )
            => ESC_ShowSuccess_A( title, String.Format( messageFmt, parameters ) );

        public Task ESC_ShowErrorFmt_A( string messageFmt, params object[] parameters )
            => ESC_ShowError_A( String.Format( messageFmt, parameters ) );

        public Task ESC_ShowErrorWithTitleFmt_A( string title, string messageFmt, params object[] parameters )
            => ESC_ShowError_A( title, String.Format( messageFmt, parameters ) );

        public Task ESC_ShowCommunicationErrorFmt_A( string messageFmt, params object[] parameters )
            => ESC_ShowCommunicationError_A( String.Format( messageFmt, parameters ) );

        public Task ESC_ShowServerErrorFmt_A( string messageFmt, params object[] parameters )
            => ESC_ShowServerError_A( String.Format( messageFmt, parameters ) );

        public Task<bool> ESC_ConfirmationDialogFmt_A( string messageFmt, params object[] parameters )
            => ESC_ConfirmationDialog_A( String.Format( messageFmt, parameters ) );

        public Task<bool> ESC_ConfirmationDialogWithTitleFmt_A( string title, string messageFmt, params object[] parameters )
            => ESC_ConfirmationDialog_A( title, String.Format( messageFmt, parameters ) );

        public Task<bool> ESC_ConfirmationDialogFmt_A( bool confirmationFocusing, string messageFmt, params object[] parameters )
            => ESC_ConfirmationDialog_A( String.Format( messageFmt, parameters ), confirmationFocusing );

        public Task<bool> ESC_ConfirmationDialogWithTitleFmt_A( bool confirmationFocusing, string title, string messageFmt, params object[] parameters )
            => ESC_ConfirmationDialog_A( title, String.Format( messageFmt, parameters ), confirmationFocusing );

        public Task<bool> ESC_ImportantConfirmationDialogFmt_A( string messageFmt, params object[] parameters )
            => ESC_ImportantConfirmationDialog_A( String.Format( messageFmt, parameters ) );

        public Task<bool> ESC_ImportantConfirmationDialogWithTitleFmt_A( string title, string messageFmt, params object[] parameters )
            => ESC_ImportantConfirmationDialog_A( title, String.Format( messageFmt, parameters ) );

        public Task<bool> ESC_ImportantConfirmationDialogFmt_A( bool confirmationFocusing, string messageFmt, params object[] parameters )
            => ESC_ImportantConfirmationDialog_A( confirmationFocusing, String.Format( messageFmt, parameters ) );

        public Task<bool> ESC_ImportantConfirmationDialogWithTitleFmt_A( bool confirmationFocusing, string title, string messageFmt, params object[] parameters )
            => ESC_ImportantConfirmationDialog_A( confirmationFocusing, title, String.Format( messageFmt, parameters ) );

        public Task<bool> ESC_QuestionDialogFmt_A( string messageFmt, params object[] parameters )
            => ESC_QuestionDialog_A( String.Format( messageFmt, parameters ) );

        public Task<bool> ESC_QuestionDialogWithTitleFmt_A( string title, string messageFmt, params object[] parameters )
            => ESC_QuestionDialog_A( title, String.Format( messageFmt, parameters ) );
    }

#if false // 002's MessageBoxParams (Shared/AMessageBox.razor.cs) is built.
    /// <summary>
    /// A null caption means the button is not rendered at all; the *Def properties give display
    /// fallbacks for captions.
    /// </summary>
    public class MessageBoxParams
    {
        public string Title { get; set; }

        public string Text { get; set; }

        public string ImagePath { get; set; }

        public string AcceptButtonCaption { get; set; }

        public string XAcceptButtonCaption { get; set; }

        public string CloseButtonCaption { get; set; }

        public bool FocusAcceptButton { get; set; }

        public bool FocusXAcceptButton { get; set; }

        public bool FocusCloseButton { get; set; }

        public bool UseCloseIcon { get; set; }

        public bool AllowEnterKeyAuto { get; set; }

        public bool AllowEscapeCancellation { get; set; }


        public string AcceptButtonCaptionDef => AcceptButtonCaption ?? "OK";

        public string CloseButtonCaptionDef => CloseButtonCaption ?? "Close";
    }
#endif
}
