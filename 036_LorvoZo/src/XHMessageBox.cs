/*
 * Shows modal WPF message boxes and OK/Cancel, Yes/No and Yes/No/Cancel dialogs, with captions
 * taken from resources or built-in English/Russian text, optional sounds and a wait cursor while a
 * sound starts. The public overloads only fill in defaults: owner null, a caption property, OK as
 * the button, a default result derived from the button, and a per-kind sound wrapped in a new
 * XHShowMessageExtraInfo. They all funnel into the seven-argument ShowMessage, which runs
 * DoShowMessage through XHDispatcher.Synchronize. DoShowMessage builds the title, picks and plays
 * a sound and raises BeforeShowHandler and AfterShowHandler around the dialog. It then calls
 * either the replaceable ShowMessageBoxCallback or MessageBox.Show with an owner from
 * GetAppropriateOwnerWindow. Settings live in static volatile fields that DoShowMessage reads on
 * each call, so a change applies to the next dialog without locking.
 */
namespace LorvoZo
{



using System;
using System.Reflection;
using System.Windows;
using System.ComponentModel;



/// <summary>
/// Holds no state besides the static settings, callbacks and events near the end. Each public call
/// shows at most one dialog and returns only once a result is available. Overloads form families
/// per message kind, and the shorter ones differ only in which arguments they leave to defaults.
/// </summary>
public static class XHMessageBox
{



#region Resources

  /// <summary>
  /// Caption used by the ShowInformation overloads when their caption argument is null. It is
  /// recomputed on every read with no caching, so a change of UI language or resources shows up on
  /// the next dialog.
  /// </summary>
  public static string InformationCaption
  {
    get
    {
      // The key passed to TryGetString is the MethodBase of this getter, so the resource entry
      // belongs to this accessor. When the lookup gives null, the switch picks the built-in text
      // for the current UILanguage. Any language without an arm throws through DEAD_BRANCH, so
      // adding a language means adding an arm to every caption getter here.
      return LorvoZoResources.TryGetString(MethodBase.GetCurrentMethod()) ??
        XHInCodeSupportedLanguageSelector.UILanguage switch
      {
        XHInCodeSupportedLanguage.English => "Information"
        , XHInCodeSupportedLanguage.Russian => "Информация"
        , _ => throw XHAssertionFailure.DEAD_BRANCH()
      };
    }
  }

  /// <summary>
  /// Default caption for the ShowError overloads when caption is null. It uses the same
  /// resource-then-built-in lookup as InformationCaption, keyed on this getter's MethodBase.
  /// </summary>
  public static string ErrorCaption
  {
    get
    {
      return LorvoZoResources.TryGetString(MethodBase.GetCurrentMethod()) ??
        XHInCodeSupportedLanguageSelector.UILanguage switch
      {
        XHInCodeSupportedLanguage.English => "Error"
        , XHInCodeSupportedLanguage.Russian => "Ошибка"
        , _ => throw XHAssertionFailure.DEAD_BRANCH()
      };
    }
  }

  /// <summary>
  /// Default caption for the ShowWarning overloads. It uses the same per-getter resource lookup
  /// with the built-in text as fallback.
  /// </summary>
  public static string WarningCaption
  {
    get
    {
      return LorvoZoResources.TryGetString(MethodBase.GetCurrentMethod()) ??
        XHInCodeSupportedLanguageSelector.UILanguage switch
      {
        XHInCodeSupportedLanguage.English => "Warning"
        , XHInCodeSupportedLanguage.Russian => "Предупреждение"
        , _ => throw XHAssertionFailure.DEAD_BRANCH()
      };
    }
  }

  /// <summary>
  /// Default caption for the ShowExclamation overloads, looked up the same way as the other caption
  /// properties.
  /// </summary>
  public static string ExclamationCaption
  {
    get
    {
      return LorvoZoResources.TryGetString(MethodBase.GetCurrentMethod()) ??
        XHInCodeSupportedLanguageSelector.UILanguage switch
      {
        XHInCodeSupportedLanguage.English => "Attention"
        , XHInCodeSupportedLanguage.Russian => "Внимание"
        , _ => throw XHAssertionFailure.DEAD_BRANCH()
      };
    }
  }

  /// <summary>
  /// Default caption for the ShowQuestion overloads when no caption is passed.
  /// </summary>
  public static string QuestionCaption
  {
    get
    {
      return LorvoZoResources.TryGetString(MethodBase.GetCurrentMethod()) ??
        XHInCodeSupportedLanguageSelector.UILanguage switch
      {
        XHInCodeSupportedLanguage.English => "Question"
        , XHInCodeSupportedLanguage.Russian => "Вопрос"
        , _ => throw XHAssertionFailure.DEAD_BRANCH()
      };
    }
  }

  /// <summary>
  /// Only the ConfirmationDialog family falls back to this caption. YesNoDialog and
  /// YesNoCancelDialog pass a null caption through, so their title becomes XHApplication.Title.
  /// </summary>
  public static string ConfirmationCaption
  {
    get
    {
      return LorvoZoResources.TryGetString(MethodBase.GetCurrentMethod()) ??
        XHInCodeSupportedLanguageSelector.UILanguage switch
      {
        XHInCodeSupportedLanguage.English => "Confirmation"
        , XHInCodeSupportedLanguage.Russian => "Подтверждение"
        , _ => throw XHAssertionFailure.DEAD_BRANCH()
      };
    }
  }

  /// <summary>
  /// Default caption for the ShowSuccess overloads, using the same lookup and fallback as the other
  /// caption getters.
  /// </summary>
  public static string SuccessCaption
  {
    get
    {
      return LorvoZoResources.TryGetString(MethodBase.GetCurrentMethod()) ??
        XHInCodeSupportedLanguageSelector.UILanguage switch
      {
        XHInCodeSupportedLanguage.English => "Success"
        , XHInCodeSupportedLanguage.Russian => "Успех"
        , _ => throw XHAssertionFailure.DEAD_BRANCH()
      };
    }
  }

  /// <summary>
  /// Default caption for the ShowFailure overloads, text and exception variants alike.
  /// </summary>
  public static string FailureCaption
  {
    get
    {
      return LorvoZoResources.TryGetString(MethodBase.GetCurrentMethod()) ??
        XHInCodeSupportedLanguageSelector.UILanguage switch
      {
        XHInCodeSupportedLanguage.English => "Failure"
        , XHInCodeSupportedLanguage.Russian => "Неудача"
        , _ => throw XHAssertionFailure.DEAD_BRANCH()
      };
    }
  }

#endregion



#region Confirmation Dialogs

  /// <summary>
  /// With only text, this ends at the full overload with owner null, caption null (so
  /// ConfirmationCaption), the Exclamation icon and OK preselected. The bool is true only when the
  /// dialog result is OK.
  /// </summary>
  public static bool ConfirmationDialog(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , string text
  )
  {
    return ConfirmationDialog(extraInfo, owner: null, text);
  }

  /// <summary>
  /// A null owner is resolved later in DoShowMessage through GetAppropriateOwnerWindow, but only
  /// when no ShowMessageBoxCallback is set.
  /// </summary>
  public static bool ConfirmationDialog(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , string text
  )
  {
    return ConfirmationDialog(extraInfo, owner, text, caption: null);
  }

  /// <summary>
  /// Supplies a caption while leaving the owner null. A null caption still becomes
  /// ConfirmationCaption in the full overload.
  /// </summary>
  public static bool ConfirmationDialog(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , string text
  , [XHOptional] string? caption
  )
  {
    return ConfirmationDialog(extraInfo, owner: null, text, caption);
  }

  /// <summary>
  /// Lets the caller choose Cancel as the preselected button while keeping the default Exclamation
  /// icon and no owner.
  /// </summary>
  public static bool ConfirmationDialog(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , string text
  , [XHOptional] string? caption
  , bool defaultOKButton
  )
  {
    return ConfirmationDialog(extraInfo, owner: null, text, caption, defaultOKButton);
  }

  /// <summary>
  /// The icon is fixed at Exclamation here. Unlike the Yes/No families, the confirmation family
  /// reads no settable default icon.
  /// </summary>
  public static bool ConfirmationDialog(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , string text
  , [XHOptional] string? caption
  )
  {
    // Routing through the icon overload keeps defaultOKButton at true, so OK stays preselected.
    return ConfirmationDialog(
      extraInfo, owner, text, caption, icon: MessageBoxImage.Exclamation
    );
  }

  /// <summary>
  /// Same Exclamation default as the overload above, but it keeps the caller's defaultOKButton
  /// instead of forcing OK.
  /// </summary>
  public static bool ConfirmationDialog(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , string text
  , [XHOptional] string? caption
  , bool defaultOKButton
  )
  {
    return ConfirmationDialog(
      extraInfo, owner, text, caption, icon: MessageBoxImage.Exclamation
    , defaultOKButton
    );
  }

  /// <summary>
  /// Custom icon without an owner. DoShowMessage will resolve an owner window unless a callback
  /// replaces MessageBox.Show.
  /// </summary>
  public static bool ConfirmationDialog(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , string text
  , [XHOptional] string? caption
  , MessageBoxImage icon
  )
  {
    return ConfirmationDialog(extraInfo, owner: null, text, caption, icon);
  }

  /// <summary>
  /// Custom icon and default button, with a null owner passed on to the full overload.
  /// </summary>
  public static bool ConfirmationDialog(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , string text
  , [XHOptional] string? caption
  , MessageBoxImage icon
  , bool defaultOKButton
  )
  {
    return ConfirmationDialog(extraInfo, owner: null, text, caption, icon, defaultOKButton);
  }

  /// <summary>
  /// The last defaulting step: defaultOKButton becomes true.
  /// </summary>
  public static bool ConfirmationDialog(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , string text
  , [XHOptional] string? caption
  , MessageBoxImage icon
  )
  {
    return ConfirmationDialog(extraInfo, owner, text, caption, icon, defaultOKButton: true);
  }

  /// <summary>
  /// All ConfirmationDialog and ConfirmationDialogFmt overloads arrive here. The caption is
  /// replaced before ShowMessage sees it, so CaptionFormatString still applies to
  /// ConfirmationCaption.
  /// </summary>
  public static bool ConfirmationDialog(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , string text
  , [XHOptional] string? caption
  , MessageBoxImage icon
  , bool defaultOKButton
  )
  {
    // defaultOKButton false preselects Cancel. Only MessageBoxResult.OK maps to true. Cancel,
    // closing the box, or any other value returned by a ShowMessageBoxCallback gives false.
    return ShowMessage(
      extraInfo, owner, text, caption ?? ConfirmationCaption
    , MessageBoxButton.OKCancel, icon: icon
    , defaultResult: defaultOKButton ? MessageBoxResult.OK : MessageBoxResult.Cancel
    ) == MessageBoxResult.OK;
  }



  /// <summary>
  /// With only text, this ends with owner null, caption null, the icon from YesNoDialogDefaultIcon
  /// and Yes preselected. Because the caption stays null, the dialog title is XHApplication.Title.
  /// </summary>
  public static bool YesNoDialog(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , string text
  )
  {
    return YesNoDialog(extraInfo, owner: null, text);
  }

  /// <summary>
  /// Passes the owner on and leaves the caption null.
  /// </summary>
  public static bool YesNoDialog(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , string text
  )
  {
    return YesNoDialog(extraInfo, owner, text, caption: null);
  }

  /// <summary>
  /// The caption passes through unchanged, and a null caption means the application title is used
  /// rather than a caption property.
  /// </summary>
  public static bool YesNoDialog(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , string text
  , [XHOptional] string? caption
  )
  {
    return YesNoDialog(extraInfo, owner: null, text, caption);
  }

  /// <summary>
  /// Lets No be preselected while the icon still comes from YesNoDialogDefaultIcon.
  /// </summary>
  public static bool YesNoDialog(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , string text
  , [XHOptional] string? caption
  , bool defaultYesButton
  )
  {
    return YesNoDialog(extraInfo, owner: null, text, caption, defaultYesButton);
  }

  /// <summary>
  /// Fills the icon from the static setting at call time, so a setting changed beforehand affects
  /// this dialog.
  /// </summary>
  public static bool YesNoDialog(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , string text
  , [XHOptional] string? caption
  )
  {
    // Reading YesNoDialogDefaultIcon here, rather than in the full overload, means an explicit
    // icon argument always bypasses the setting.
    return YesNoDialog(extraInfo, owner, text, caption, icon: YesNoDialogDefaultIcon);
  }

  /// <summary>
  /// Same setting-based icon as above, but it keeps the caller's default button.
  /// </summary>
  public static bool YesNoDialog(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , string text
  , [XHOptional] string? caption
  , bool defaultYesButton
  )
  {
    return YesNoDialog(
      extraInfo, owner, text, caption, icon: YesNoDialogDefaultIcon
    , defaultYesButton
    );
  }

  /// <summary>
  /// Explicit icon with no owner, so the owner is resolved later.
  /// </summary>
  public static bool YesNoDialog(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , string text
  , [XHOptional] string? caption
  , MessageBoxImage icon
  )
  {
    return YesNoDialog(extraInfo, owner: null, text, caption, icon);
  }

  /// <summary>
  /// Explicit icon and default button with a null owner.
  /// </summary>
  public static bool YesNoDialog(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , string text
  , [XHOptional] string? caption
  , MessageBoxImage icon
  , bool defaultYesButton
  )
  {
    return YesNoDialog(extraInfo, owner: null, text, caption, icon, defaultYesButton);
  }

  /// <summary>
  /// The final default for this family: Yes is preselected.
  /// </summary>
  public static bool YesNoDialog(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , string text
  , [XHOptional] string? caption
  , MessageBoxImage icon
  )
  {
    return YesNoDialog(extraInfo, owner, text, caption, icon, defaultYesButton: true);
  }

  /// <summary>
  /// All YesNoDialog and YesNoDialogFmt overloads end here. No caption property is applied, so a
  /// null caption reaches DoShowMessage and the title becomes XHApplication.Title without
  /// CaptionFormatString.
  /// </summary>
  public static bool YesNoDialog(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , string text
  , [XHOptional] string? caption
  , MessageBoxImage icon
  , bool defaultYesButton
  )
  {
    // Only MessageBoxResult.Yes gives true. No, or any other result a ShowMessageBoxCallback
    // returns, gives false, so callers cannot tell a dismissed dialog from No.
    return ShowMessage(
      extraInfo, owner, text, caption
    , MessageBoxButton.YesNo, icon: icon
    , defaultResult: defaultYesButton ? MessageBoxResult.Yes : MessageBoxResult.No
    ) == MessageBoxResult.Yes;
  }



  /// <summary>
  /// With only text, this ends with owner null, caption null (application title), the icon from
  /// YesNoCancelDialogDefaultIcon and Yes preselected. It returns true, false or null.
  /// </summary>
  public static bool? YesNoCancelDialog(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , string text
  )
  {
    return YesNoCancelDialog(extraInfo, owner: null, text);
  }

  /// <summary>
  /// The owner passes through, and the caption stays null all the way down.
  /// </summary>
  public static bool? YesNoCancelDialog(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , string text
  )
  {
    return YesNoCancelDialog(extraInfo, owner, text, caption: null);
  }

  /// <summary>
  /// A caption without an owner; the default result still becomes Yes in the last defaulting step.
  /// </summary>
  public static bool? YesNoCancelDialog(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , string text
  , [XHOptional] string? caption
  )
  {
    return YesNoCancelDialog(extraInfo, owner: null, text, caption);
  }

  /// <summary>
  /// The caller's defaultResult is checked in the full overload, so values other than Yes, No or
  /// Cancel throw ArgumentException there.
  /// </summary>
  public static bool? YesNoCancelDialog(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , string text
  , [XHOptional] string? caption
  , MessageBoxResult defaultResult
  )
  {
    return YesNoCancelDialog(extraInfo, owner: null, text, caption, defaultResult);
  }

  /// <summary>
  /// Fills the icon from YesNoCancelDialogDefaultIcon at call time.
  /// </summary>
  public static bool? YesNoCancelDialog(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , string text
  , [XHOptional] string? caption
  )
  {
    // An explicit icon argument skips the static setting entirely.
    return YesNoCancelDialog(
      extraInfo, owner, text, caption, icon: YesNoCancelDialogDefaultIcon
    );
  }

  /// <summary>
  /// Uses the setting-based icon but keeps the caller's defaultResult, which is validated further
  /// down.
  /// </summary>
  public static bool? YesNoCancelDialog(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , string text
  , [XHOptional] string? caption
  , MessageBoxResult defaultResult
  )
  {
    return YesNoCancelDialog(
      extraInfo, owner, text, caption, icon: YesNoCancelDialogDefaultIcon
    , defaultResult
    );
  }

  /// <summary>
  /// Explicit icon without an owner or default result.
  /// </summary>
  public static bool? YesNoCancelDialog(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , string text
  , [XHOptional] string? caption
  , MessageBoxImage icon
  )
  {
    return YesNoCancelDialog(extraInfo, owner: null, text, caption, icon);
  }

  /// <summary>
  /// Explicit icon and default result with a null owner.
  /// </summary>
  public static bool? YesNoCancelDialog(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , string text
  , [XHOptional] string? caption
  , MessageBoxImage icon
  , MessageBoxResult defaultResult
  )
  {
    return YesNoCancelDialog(
      extraInfo, owner: null, text, caption, icon, defaultResult
    );
  }

  /// <summary>
  /// The final default for this family: Yes is preselected.
  /// </summary>
  public static bool? YesNoCancelDialog(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , string text
  , [XHOptional] string? caption
  , MessageBoxImage icon
  )
  {
    // MessageBoxResult.Yes passes the validation in the full overload.
    return YesNoCancelDialog(extraInfo, owner, text, caption, icon, MessageBoxResult.Yes);
  }

  /// <summary>
  /// All YesNoCancelDialog and YesNoCancelDialogFmt overloads arrive here.
  /// </summary>
  public static bool? YesNoCancelDialog(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , string text
  , [XHOptional] string? caption
  , MessageBoxImage icon
  , MessageBoxResult defaultResult
  )
  {
    // Validated before ShowMessage, so bad input throws before BeforeShowHandler, any sound or any
    // cursor change. For example, MessageBoxResult.OK is rejected because a YesNoCancel box has no
    // OK button.
    if (!XHOps.IsOneOf(defaultResult, MessageBoxResult.Yes, MessageBoxResult.No, MessageBoxResult.Cancel))
      throw new ArgumentException("Incorrect value for default result.");

    // The caption may still be null here, in which case DoShowMessage titles the dialog with
    // XHApplication.Title.
    var result
        = ShowMessage(
        extraInfo, owner, text, caption
        , MessageBoxButton.YesNoCancel, icon, defaultResult
        );

    // Yes maps to true and No to false. Cancel and every other value, including None from a
    // callback, map to null, so callers must check for null rather than false to detect
    // cancellation.
    return
        result switch
    {
      MessageBoxResult.Yes => true
      , MessageBoxResult.No => false
      , _ => (bool?) null
    };
  }

  /// <summary>
  /// Formats before anything is shown. For example, ("Delete {0} of {1}?", 3, 10) gives "Delete 3
  /// of 10?". A placeholder index past the arguments throws FormatException and no dialog appears.
  /// </summary>
  public static bool ConfirmationDialogFmt(string textFmt, params object[] parameters)
  {
    return ConfirmationDialogFmt(owner: null, textFmt, parameters);
  }

  /// <summary>
  /// Passes extraInfo as null, so ShowMessage later substitutes one built from XHSounds.Default.
  /// </summary>
  public static bool ConfirmationDialogFmt(
    [XHOptional] Window? owner
  , string textFmt
  , params object[] parameters
  )
  {
    return ConfirmationDialogFmt(
      extraInfo: null, owner, textFmt, parameters
    );
  }

  /// <summary>
  /// Keeps the caller's extraInfo and leaves the owner null.
  /// </summary>
  public static bool ConfirmationDialogFmt(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , string textFmt
  , params object[] parameters
  )
  {
    return ConfirmationDialogFmt(
      extraInfo, owner: null, textFmt, parameters
    );
  }

  /// <summary>
  /// Every ConfirmationDialogFmt overload arrives here.
  /// </summary>
  public static bool ConfirmationDialogFmt(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , string textFmt
  , params object[] parameters
  )
  {
    // Only the text is formatted. Caption, icon and default button come from the three-argument
    // ConfirmationDialog: ConfirmationCaption, Exclamation and OK.
    return ConfirmationDialog(extraInfo, owner, string.Format(textFmt, parameters));
  }



  /// <summary>
  /// Same formatting as ConfirmationDialogFmt, but the result is true for Yes, false for No and
  /// null for Cancel.
  /// </summary>
  public static bool? YesNoCancelDialogFmt(string textFmt, params object[] parameters)
  {
    return YesNoCancelDialogFmt(owner: null, textFmt, parameters);
  }

  /// <summary>
  /// Passes a null extraInfo and the caller's owner.
  /// </summary>
  public static bool? YesNoCancelDialogFmt(
    [XHOptional] Window? owner
  , string textFmt
  , params object[] parameters
  )
  {
    return YesNoCancelDialogFmt(
      extraInfo: null, owner, textFmt, parameters
    );
  }

  /// <summary>
  /// Caller's extraInfo with a null owner.
  /// </summary>
  public static bool? YesNoCancelDialogFmt(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , string textFmt
  , params object[] parameters
  )
  {
    return YesNoCancelDialogFmt(
      extraInfo, owner: null, textFmt, parameters
    );
  }

  /// <summary>
  /// Every YesNoCancelDialogFmt overload arrives here.
  /// </summary>
  public static bool? YesNoCancelDialogFmt(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , string textFmt
  , params object[] parameters
  )
  {
    // The formatted text gets the YesNoCancelDialog defaults: Yes preselected,
    // YesNoCancelDialogDefaultIcon and the application title.
    return YesNoCancelDialog(
      extraInfo, owner, string.Format(textFmt, parameters)
    );
  }



  /// <summary>
  /// Formats with params object[]. For example, ("Overwrite {0}?", "a.txt") gives "Overwrite
  /// a.txt?".
  /// </summary>
  public static bool YesNoDialogFmt(string textFmt, params object[] parameters)
  {
    return YesNoDialogFmt(owner: null, textFmt, parameters);
  }

  /// <summary>
  /// Passes a null extraInfo and the caller's owner.
  /// </summary>
  public static bool YesNoDialogFmt(
    [XHOptional] Window? owner
  , string textFmt
  , params object[] parameters
  )
  {
    return YesNoDialogFmt(
      extraInfo: null, owner, textFmt, parameters
    );
  }

  /// <summary>
  /// Caller's extraInfo with a null owner.
  /// </summary>
  public static bool YesNoDialogFmt(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , string textFmt
  , params object[] parameters
  )
  {
    return YesNoDialogFmt(
      extraInfo, owner: null, textFmt, parameters
    );
  }

  /// <summary>
  /// Every YesNoDialogFmt overload arrives here.
  /// </summary>
  public static bool YesNoDialogFmt(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , string textFmt
  , params object[] parameters
  )
  {
    // The formatted text gets the YesNoDialog defaults: Yes preselected and
    // YesNoDialogDefaultIcon.
    return YesNoDialog(
      extraInfo, owner, string.Format(textFmt, parameters)
    );
  }

#endregion



#region Deprecated methods

  /// <summary>
  /// This overload and its siblings take no extraInfo. They pass null, and ShowMessage replaces it
  /// with an XHShowMessageExtraInfo built from XHSounds.Default, so DoShowMessage may derive the
  /// sound from the icon.
  /// </summary>
  public static bool ConfirmationDialog(string text)
  {
    return ConfirmationDialog(owner: null, text);
  }

  /// <summary>
  /// Named arguments steer the call to the owner-and-caption overload rather than the extraInfo
  /// ones.
  /// </summary>
  public static bool ConfirmationDialog([XHOptional] Window? owner, string text)
  {
    return ConfirmationDialog(owner, text, caption: null);
  }

  /// <summary>
  /// Caption without an owner; ConfirmationCaption applies only if the caption is null.
  /// </summary>
  public static bool ConfirmationDialog(string text, [XHOptional] string? caption)
  {
    return ConfirmationDialog(extraInfo: null, text, caption);
  }

  /// <summary>
  /// Default button choice without extraInfo or owner.
  /// </summary>
  public static bool ConfirmationDialog(
    string text
  , [XHOptional] string? caption
  , bool defaultOKButton
  )
  {
    return ConfirmationDialog(
      extraInfo: null, text, caption, defaultOKButton
    );
  }

  /// <summary>
  /// Joins the extraInfo-based chain with extraInfo null, which then fills in the Exclamation icon
  /// and OK.
  /// </summary>
  public static bool ConfirmationDialog(
    [XHOptional] Window? owner
  , string text
  , [XHOptional] string? caption
  )
  {
    return ConfirmationDialog(
      extraInfo: null, owner, text, caption
    );
  }

  /// <summary>
  /// Same as above, with the caller's default button kept.
  /// </summary>
  public static bool ConfirmationDialog(
    [XHOptional] Window? owner
  , string text
  , [XHOptional] string? caption
  , bool defaultOKButton
  )
  {
    return ConfirmationDialog(
      extraInfo: null, owner, text, caption, defaultOKButton
    );
  }

  /// <summary>
  /// Explicit icon, no owner, and extraInfo null.
  /// </summary>
  public static bool ConfirmationDialog(
    string text
  , [XHOptional] string? caption
  , MessageBoxImage icon
  )
  {
    return ConfirmationDialog(
      extraInfo: null, text, caption, icon
    );
  }

  /// <summary>
  /// Explicit icon and default button, with no extraInfo.
  /// </summary>
  public static bool ConfirmationDialog(
    string text
  , [XHOptional] string? caption
  , MessageBoxImage icon
  , bool defaultOKButton
  )
  {
    return ConfirmationDialog(
      extraInfo: null, text, caption, icon, defaultOKButton
    );
  }

  /// <summary>
  /// Owner and icon given; OK stays preselected through the chain.
  /// </summary>
  public static bool ConfirmationDialog(
    [XHOptional] Window? owner
  , string text
  , [XHOptional] string? caption
  , MessageBoxImage icon
  )
  {
    return ConfirmationDialog(
      extraInfo: null, owner, text, caption, icon
    );
  }

  /// <summary>
  /// The most specific overload without extraInfo, forwarding every argument with extraInfo null.
  /// </summary>
  public static bool ConfirmationDialog(
    [XHOptional] Window? owner
  , string text
  , [XHOptional] string? caption
  , MessageBoxImage icon
  , bool defaultOKButton
  )
  {
    return ConfirmationDialog(
      extraInfo: null, owner, text, caption, icon, defaultOKButton
    );
  }



  /// <summary>
  /// Same endpoint as the extraInfo variants: Yes preselected, the icon from YesNoDialogDefaultIcon
  /// and the application title, with no extraInfo.
  /// </summary>
  public static bool YesNoDialog(string text)
  {
    return YesNoDialog(owner: null, text);
  }

  /// <summary>
  /// Keeps the owner and leaves the caption null.
  /// </summary>
  public static bool YesNoDialog([XHOptional] Window? owner, string text)
  {
    return YesNoDialog(owner, text, caption: null);
  }

  /// <summary>
  /// Caption given; extraInfo null means ShowMessage will supply the Default sound wrapper.
  /// </summary>
  public static bool YesNoDialog(string text, [XHOptional] string? caption)
  {
    return YesNoDialog(extraInfo: null, text, caption);
  }

  /// <summary>
  /// Default button choice without an owner or extraInfo.
  /// </summary>
  public static bool YesNoDialog(
    string text
  , [XHOptional] string? caption
  , bool defaultYesButton
  )
  {
    return YesNoDialog(
      extraInfo: null, text, caption, defaultYesButton
    );
  }

  /// <summary>
  /// Owner and caption, joining the extraInfo chain with null.
  /// </summary>
  public static bool YesNoDialog(
    [XHOptional] Window? owner
  , string text
  , [XHOptional] string? caption
  )
  {
    return YesNoDialog(
      extraInfo: null, owner, text, caption
    );
  }

  public static bool YesNoDialog(
    [XHOptional] Window? owner
  , string text
  , [XHOptional] string? caption
  , bool defaultYesButton
  )
  {
    return YesNoDialog(
      extraInfo: null, owner, text, caption, defaultYesButton
    );
  }

  /// <summary>
  /// Explicit icon, which bypasses YesNoDialogDefaultIcon.
  /// </summary>
  public static bool YesNoDialog(
    string text
  , [XHOptional] string? caption
  , MessageBoxImage icon
  )
  {
    return YesNoDialog(
      extraInfo: null, text, caption, icon
    );
  }

  public static bool YesNoDialog(
    string text
  , [XHOptional] string? caption
  , MessageBoxImage icon
  , bool defaultYesButton
  )
  {
    return YesNoDialog(
      extraInfo: null, text, caption, icon, defaultYesButton
    );
  }

  /// <summary>
  /// Owner, caption and icon; Yes is preselected through the chain.
  /// </summary>
  public static bool YesNoDialog(
    [XHOptional] Window? owner
  , string text
  , [XHOptional] string? caption
  , MessageBoxImage icon
  )
  {
    return YesNoDialog(
      extraInfo: null, owner, text, caption, icon
    );
  }

  /// <summary>
  /// Forwards every argument with extraInfo null.
  /// </summary>
  public static bool YesNoDialog(
    [XHOptional] Window? owner
  , string text
  , [XHOptional] string? caption
  , MessageBoxImage icon
  , bool defaultYesButton
  )
  {
    return YesNoDialog(
      extraInfo: null, owner, text, caption, icon, defaultYesButton
    );
  }



  /// <summary>
  /// Ends at the validated full overload with caption null, Yes preselected and
  /// YesNoCancelDialogDefaultIcon.
  /// </summary>
  public static bool? YesNoCancelDialog(string text)
  {
    return YesNoCancelDialog(owner: null, text);
  }

  /// <summary>
  /// Keeps the owner and leaves the caption null.
  /// </summary>
  public static bool? YesNoCancelDialog([XHOptional] Window? owner, string text)
  {
    return YesNoCancelDialog(owner, text, caption: null);
  }

  /// <summary>
  /// Caption without an owner or extraInfo.
  /// </summary>
  public static bool? YesNoCancelDialog(string text, [XHOptional] string? caption)
  {
    return YesNoCancelDialog(extraInfo: null, text, caption);
  }

  /// <summary>
  /// The defaultResult is checked later against Yes, No and Cancel.
  /// </summary>
  public static bool? YesNoCancelDialog(
    string text
  , [XHOptional] string? caption
  , MessageBoxResult defaultResult
  )
  {
    return YesNoCancelDialog(
      extraInfo: null, text, caption, defaultResult
    );
  }

  /// <summary>
  /// Owner and caption, joining the extraInfo chain with null.
  /// </summary>
  public static bool? YesNoCancelDialog(
    [XHOptional] Window? owner
  , string text
  , [XHOptional] string? caption
  )
  {
    return YesNoCancelDialog(
      extraInfo: null, owner, text, caption
    );
  }

  /// <summary>
  /// Owner, caption and default result; an invalid defaultResult throws before anything is shown.
  /// </summary>
  public static bool? YesNoCancelDialog(
    [XHOptional] Window? owner
  , string text
  , [XHOptional] string? caption
  , MessageBoxResult defaultResult
  )
  {
    return YesNoCancelDialog(
      extraInfo: null, owner, text, caption, defaultResult
    );
  }

  /// <summary>
  /// Explicit icon, which bypasses YesNoCancelDialogDefaultIcon.
  /// </summary>
  public static bool? YesNoCancelDialog(
    string text
  , [XHOptional] string? caption
  , MessageBoxImage icon
  )
  {
    return YesNoCancelDialog(
      extraInfo: null, text, caption, icon
    );
  }

  public static bool? YesNoCancelDialog(
    string text
  , [XHOptional] string? caption
  , MessageBoxImage icon
  , MessageBoxResult defaultResult
  )
  {
    return YesNoCancelDialog(
      extraInfo: null, text, caption, icon, defaultResult
    );
  }

  /// <summary>
  /// Owner, caption and icon, with Yes filled in later.
  /// </summary>
  public static bool? YesNoCancelDialog(
    [XHOptional] Window? owner
  , string text
  , [XHOptional] string? caption
  , MessageBoxImage icon
  )
  {
    return YesNoCancelDialog(
      extraInfo: null, owner, text, caption, icon
    );
  }

  /// <summary>
  /// Forwards every argument with extraInfo null.
  /// </summary>
  public static bool? YesNoCancelDialog(
    [XHOptional] Window? owner
  , string text
  , [XHOptional] string? caption
  , MessageBoxImage icon
  , MessageBoxResult defaultResult
  )
  {
    return YesNoCancelDialog(
      extraInfo: null, owner, text, caption, icon, defaultResult
    );
  }



  // * Exclamation *

  public static void ShowExclamation(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , string text
  )
  {
    // The void overloads discard the result and show a single OK button.
    ShowExclamation(extraInfo, owner: null, text);
  }

  /// <summary>
  /// Returns the clicked button; the default result comes from DefaultResultFromButton.
  /// </summary>
  public static MessageBoxResult ShowExclamation(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , string text
  , MessageBoxButton button
  )
  {
    return ShowExclamation(extraInfo, owner: null, text, button);
  }

  /// <summary>
  /// The caller picks both the buttons and the preselected result.
  /// </summary>
  public static MessageBoxResult ShowExclamation(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , string text
  , MessageBoxButton button
  , MessageBoxResult defaultResult
  )
  {
    return ShowExclamation(extraInfo, owner: null, text, button, defaultResult);
  }

  /// <summary>
  /// Caption given; a null caption becomes ExclamationCaption in the full overload.
  /// </summary>
  public static void ShowExclamation(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , string text
  , [XHOptional] string? caption
  )
  {
    ShowExclamation(extraInfo, owner: null, text, caption);
  }

  /// <summary>
  /// Caption and buttons without an owner.
  /// </summary>
  public static MessageBoxResult ShowExclamation(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , string text
  , [XHOptional] string? caption
  , MessageBoxButton button
  )
  {
    return ShowExclamation(extraInfo, owner: null, text, caption, button);
  }

  public static MessageBoxResult ShowExclamation(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , string text
  , [XHOptional] string? caption
  , MessageBoxButton button
  , MessageBoxResult defaultResult
  )
  {
    return ShowExclamation(
      extraInfo, owner: null, text, caption, button, defaultResult
    );
  }

  /// <summary>
  /// Owner given, and the caption left null so ExclamationCaption applies.
  /// </summary>
  public static void ShowExclamation(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , string text
  )
  {
    ShowExclamation(extraInfo, owner, text, caption: null);
  }

  /// <summary>
  /// Owner and buttons with a null caption.
  /// </summary>
  public static MessageBoxResult ShowExclamation(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , string text
  , MessageBoxButton button
  )
  {
    return ShowExclamation(extraInfo, owner, text, caption: null, button);
  }

  public static MessageBoxResult ShowExclamation(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , string text
  , MessageBoxButton button
  , MessageBoxResult defaultResult
  )
  {
    return ShowExclamation(extraInfo, owner, text, caption: null, button, defaultResult);
  }

  /// <summary>
  /// Only this step picks MessageBoxButton.OK for the void Exclamation variants.
  /// </summary>
  public static void ShowExclamation(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , string text
  , [XHOptional] string? caption
  )
  {
    // The MessageBoxResult returned by the button overload is ignored here.
    ShowExclamation(
      extraInfo, owner, text, caption, MessageBoxButton.OK
    );
  }

  /// <summary>
  /// Derives the preselected result from the buttons.
  /// </summary>
  public static MessageBoxResult ShowExclamation(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , string text
  , [XHOptional] string? caption
  , MessageBoxButton button
  )
  {
    // For example, OKCancel preselects OK and YesNoCancel preselects Yes.
    return ShowExclamation(
      extraInfo, owner, text, caption, button, DefaultResultFromButton(button)
    );
  }

  /// <summary>
  /// Every ShowExclamation and ShowExclamationFmt overload ends here.
  /// </summary>
  public static MessageBoxResult ShowExclamation(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , string text
  , [XHOptional] string? caption
  , MessageBoxButton button
  , MessageBoxResult defaultResult
  )
  {
    // A caller-supplied extraInfo is used whole, sound included. Only a null one gets
    // XHSounds.Exclamation. A null caption becomes ExclamationCaption.
    return ShowMessage(
      extraInfo ?? new XHShowMessageExtraInfo(XHSounds.Exclamation), owner, text
    , caption ?? ExclamationCaption, button, icon: MessageBoxImage.Exclamation, defaultResult
    );
  }



  // * Failure *

  public static void ShowFailure([XHOptional] XHShowMessageExtraInfo? extraInfo, string text)
  {
    // The text variant ends with a single OK button, the Hand icon and FailureCaption.
    ShowFailure(extraInfo, owner: null, text);
  }

  /// <summary>
  /// Returns the clicked button, with the preselected result derived from the buttons.
  /// </summary>
  public static MessageBoxResult ShowFailure(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , string text
  , MessageBoxButton button
  )
  {
    return ShowFailure(extraInfo, owner: null, text, button);
  }

  /// <summary>
  /// The caller fixes both the buttons and the default result.
  /// </summary>
  public static MessageBoxResult ShowFailure(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , string text
  , MessageBoxButton button
  , MessageBoxResult defaultResult
  )
  {
    return ShowFailure(extraInfo, owner: null, text, button, defaultResult);
  }

  /// <summary>
  /// Custom caption with a null owner.
  /// </summary>
  public static void ShowFailure(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , string text
  , [XHOptional] string? caption
  )
  {
    ShowFailure(extraInfo, owner: null, text, caption);
  }

  public static MessageBoxResult ShowFailure(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , string text
  , [XHOptional] string? caption
  , MessageBoxButton button
  )
  {
    return ShowFailure(extraInfo, owner: null, text, caption, button);
  }

  public static MessageBoxResult ShowFailure(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , string text
  , [XHOptional] string? caption
  , MessageBoxButton button
  , MessageBoxResult defaultResult
  )
  {
    return ShowFailure(
      extraInfo, owner: null, text, caption, button, defaultResult
    );
  }



  /// <summary>
  /// Turns the exception into text through XHException.GetErrorMessage along the caption overload.
  /// The exception itself is not attached to extraInfo and no null check runs on this path. Only
  /// the overloads that also take defaultResult go through ProvideWithException.
  /// </summary>
  public static void ShowFailure([XHOptional] XHShowMessageExtraInfo? extraInfo, Exception e)
  {
    ShowFailure(extraInfo, owner: null, e);
  }

  /// <summary>
  /// Also reaches the text-based overload, so extraInfo does not carry the exception.
  /// </summary>
  public static MessageBoxResult ShowFailure(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , Exception e
  , MessageBoxButton button
  )
  {
    return ShowFailure(extraInfo, owner: null, e, button);
  }

  /// <summary>
  /// Having defaultResult, this reaches the six-argument exception overload, which checks e for
  /// null and attaches it to extraInfo.
  /// </summary>
  public static MessageBoxResult ShowFailure(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , Exception e
  , MessageBoxButton button
  , MessageBoxResult defaultResult
  )
  {
    return ShowFailure(extraInfo, owner: null, e, button, defaultResult);
  }

  /// <summary>
  /// Exception with a caption: the text path, where the exception is not attached.
  /// </summary>
  public static void ShowFailure(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , Exception e
  , [XHOptional] string? caption
  )
  {
    ShowFailure(extraInfo, owner: null, e, caption);
  }

  /// <summary>
  /// Exception, caption and buttons: still the text path.
  /// </summary>
  public static MessageBoxResult ShowFailure(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , Exception e
  , [XHOptional] string? caption
  , MessageBoxButton button
  )
  {
    return ShowFailure(extraInfo, owner: null, e, caption, button);
  }

  /// <summary>
  /// With defaultResult, this joins the exception-attaching overload.
  /// </summary>
  public static MessageBoxResult ShowFailure(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , Exception e
  , [XHOptional] string? caption
  , MessageBoxButton button
  , MessageBoxResult defaultResult
  )
  {
    return ShowFailure(
      extraInfo, owner: null, e, caption, button, defaultResult
    );
  }



  /// <summary>
  /// Text with an owner; the caption stays null so FailureCaption applies.
  /// </summary>
  public static void ShowFailure(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , string text
  )
  {
    ShowFailure(extraInfo, owner, text, caption: null);
  }

  /// <summary>
  /// This one and the next take the owner as non-nullable Window, unlike their neighbours.
  /// </summary>
  public static MessageBoxResult ShowFailure(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , Window owner
  , string text
  , MessageBoxButton button
  )
  {
    return ShowFailure(extraInfo, owner, text, caption: null, button);
  }

  public static MessageBoxResult ShowFailure(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , Window owner
  , string text
  , MessageBoxButton button
  , MessageBoxResult defaultResult
  )
  {
    return ShowFailure(
      extraInfo, owner, text, caption: null, button, defaultResult
    );
  }

  /// <summary>
  /// Picks MessageBoxButton.OK for the void failure variants.
  /// </summary>
  public static void ShowFailure(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , string text
  , [XHOptional] string? caption
  )
  {
    ShowFailure(extraInfo, owner, text, caption, MessageBoxButton.OK);
  }

  /// <summary>
  /// The preselected result comes from DefaultResultFromButton; for OK it is OK.
  /// </summary>
  public static MessageBoxResult ShowFailure(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , string text
  , [XHOptional] string? caption
  , MessageBoxButton button
  )
  {
    return ShowFailure(
      extraInfo, owner, text, caption, button
    , DefaultResultFromButton(button)
    );
  }

  /// <summary>
  /// All text and exception failure overloads end here.
  /// </summary>
  public static MessageBoxResult ShowFailure(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , string text
  , [XHOptional] string? caption
  , MessageBoxButton button
  , MessageBoxResult defaultResult
  )
  {
    // The Hand icon is the same one ShowError uses. What differs is the default sound,
    // XHSounds.Failure instead of XHSounds.Error, and the caption, FailureCaption instead of
    // ErrorCaption. A caller's non-null extraInfo replaces the sound choice entirely.
    return
      ShowMessage(
        extraInfo ?? new XHShowMessageExtraInfo(XHSounds.Failure)
      , owner
      , text, caption ?? FailureCaption, button, icon: MessageBoxImage.Hand
      , defaultResult
      );
  }



  /// <summary>
  /// Exception without a caption, heading to the text path below.
  /// </summary>
  public static void ShowFailure(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , Exception e
  )
  {
    ShowFailure(extraInfo, owner, e, caption: null);
  }

  public static MessageBoxResult ShowFailure(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , Exception e
  , MessageBoxButton button
  )
  {
    return ShowFailure(extraInfo, owner, e, caption: null, button);
  }

  public static MessageBoxResult ShowFailure(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , Exception e
  , MessageBoxButton button
  , MessageBoxResult defaultResult
  )
  {
    return ShowFailure(
      extraInfo, owner, e, caption: null, button, defaultResult
    );
  }

  /// <summary>
  /// Converts the exception to a message and calls the text overload, so the exception is not
  /// handed to extraInfo or to a ShowMessageBoxCallback.
  /// </summary>
  public static void ShowFailure(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , Exception e
  , [XHOptional] string? caption
  )
  {
    // No null check on e runs in this method before GetErrorMessage.
    ShowFailure(extraInfo, owner, XHException.GetErrorMessage(e), caption);
  }

  /// <summary>
  /// Same text conversion as above, with explicit buttons.
  /// </summary>
  public static MessageBoxResult ShowFailure(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , Exception e
  , [XHOptional] string? caption
  , MessageBoxButton button
  )
  {
    // The default result is then derived from the buttons by the text overload.
    return ShowFailure(extraInfo, owner, XHException.GetErrorMessage(e), caption, button);
  }

  /// <summary>
  /// The only ShowFailure overload that checks the exception and attaches it.
  /// </summary>
  public static MessageBoxResult ShowFailure(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , Exception e
  , [XHOptional] string? caption
  , MessageBoxButton button
  , MessageBoxResult defaultResult
  )
  {
    // Runs first, so a null exception fails before GetErrorMessage or any dialog step.
    XHArgChecking.VerifyNotNull(e);
    // The extraInfo returned by ProvideWithException is what reaches DoShowMessage. There
    // extraInfo.Exception goes only to a ShowMessageBoxCallback, while MessageBox.Show sees just
    // the message text.
    return ShowFailure(
      XHShowMessageExtraInfo.ProvideWithException(extraInfo, e), owner
    , XHException.GetErrorMessage(e), caption, button, defaultResult
    );
  }



  // * Message *

  public static void ShowMessage(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , string text
  , [XHOptional] string? caption
  , MessageBoxImage icon
  )
  {
    // Generic message with no preset caption: a null caption gives XHApplication.Title, and the
    // sound follows the icon.
    ShowMessage(extraInfo, owner: null, text, caption, icon);
  }

  /// <summary>
  /// Buttons and icon without an owner; the default result comes from the buttons.
  /// </summary>
  public static MessageBoxResult ShowMessage(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , string text
  , [XHOptional] string? caption
  , MessageBoxButton button
  , MessageBoxImage icon
  )
  {
    return ShowMessage(extraInfo, owner: null, text, caption, button, icon);
  }

  public static MessageBoxResult ShowMessage(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , string text
  , [XHOptional] string? caption
  , MessageBoxButton button
  , MessageBoxImage icon
  , MessageBoxResult defaultResult
  )
  {
    return ShowMessage(extraInfo, owner: null, text, caption, button, icon, defaultResult);
  }

  /// <summary>
  /// Fixes a single OK button for the void generic variant.
  /// </summary>
  public static void ShowMessage(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , string text
  , [XHOptional] string? caption
  , MessageBoxImage icon
  )
  {
    // The result is ignored because this overload returns void.
    ShowMessage(extraInfo, owner, text, caption, MessageBoxButton.OK, icon);
  }

  /// <summary>
  /// Derives the default result from the buttons before the final overload.
  /// </summary>
  public static MessageBoxResult ShowMessage(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , string text
  , [XHOptional] string? caption
  , MessageBoxButton button
  , MessageBoxImage icon
  )
  {
    // For example, YesNo preselects Yes and any unrecognised button value preselects None.
    return ShowMessage(
      extraInfo, owner, text, caption, button, icon, DefaultResultFromButton(button)
    );
  }

  /// <summary>
  /// The only path into DoShowMessage. Every family above, dialogs included, reaches it.
  /// </summary>
  public static MessageBoxResult ShowMessage(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , string text
  , [XHOptional] string? caption
  , MessageBoxButton button
  , MessageBoxImage icon
  , MessageBoxResult defaultResult
  )
  {
    // A null extraInfo becomes one built from XHSounds.Default, so DoShowMessage can pick the
    // sound from the icon. DoShowMessage runs inside XHDispatcher.Synchronize and its
    // MessageBoxResult is returned as is.
    return
      XHDispatcher.Synchronize(
        () => DoShowMessage(extraInfo ?? new XHShowMessageExtraInfo(XHSounds.Default), owner, text, caption, button, icon, defaultResult)
      );
  }



  // * Question *

  public static void ShowQuestion(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , string text
  )
  {
    // The void question variant shows only an OK button. Pass a button overload to offer a choice.
    ShowQuestion(extraInfo, owner: null, text);
  }

  /// <summary>
  /// Returns the clicked button of the given set, with the default result derived from the buttons.
  /// </summary>
  public static MessageBoxResult ShowQuestion(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , string text
  , MessageBoxButton button
  )
  {
    return ShowQuestion(extraInfo, owner: null, text, button);
  }

  public static MessageBoxResult ShowQuestion(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , string text
  , MessageBoxButton button
  , MessageBoxResult defaultResult
  )
  {
    return ShowQuestion(extraInfo, owner: null, text, button, defaultResult);
  }

  /// <summary>
  /// Custom caption with a null owner; a null caption becomes QuestionCaption.
  /// </summary>
  public static void ShowQuestion(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , string text
  , [XHOptional] string? caption
  )
  {
    ShowQuestion(extraInfo, owner: null, text, caption);
  }

  public static MessageBoxResult ShowQuestion(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , string text
  , [XHOptional] string? caption
  , MessageBoxButton button
  )
  {
    return ShowQuestion(extraInfo, owner: null, text, caption, button);
  }

  public static MessageBoxResult ShowQuestion(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , string text
  , [XHOptional] string? caption
  , MessageBoxButton button
  , MessageBoxResult defaultResult
  )
  {
    return ShowQuestion(
      extraInfo, owner: null, text, caption, button, defaultResult
    );
  }

  /// <summary>
  /// Owner given, caption left for QuestionCaption.
  /// </summary>
  public static void ShowQuestion(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , string text
  )
  {
    ShowQuestion(extraInfo, owner, text, caption: null);
  }

  public static MessageBoxResult ShowQuestion(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , string text
  , MessageBoxButton button
  )
  {
    return ShowQuestion(extraInfo, owner, text, caption: null, button);
  }

  public static MessageBoxResult ShowQuestion(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , string text
  , MessageBoxButton button
  , MessageBoxResult defaultResult
  )
  {
    return ShowQuestion(extraInfo, owner, text, caption: null, button, defaultResult);
  }

  /// <summary>
  /// The OK-only choice for the void question variants is made here.
  /// </summary>
  public static void ShowQuestion(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , string text
  , [XHOptional] string? caption
  )
  {
    // The result of the button overload is dropped.
    ShowQuestion(extraInfo, owner, text, caption, MessageBoxButton.OK);
  }

  /// <summary>
  /// Derives the default result, so YesNo preselects Yes.
  /// </summary>
  public static MessageBoxResult ShowQuestion(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , string text
  , [XHOptional] string? caption
  , MessageBoxButton button
  )
  {
    return ShowQuestion(
      extraInfo, owner, text, caption, button
    , DefaultResultFromButton(button)
    );
  }

  /// <summary>
  /// All ShowQuestion overloads end here.
  /// </summary>
  public static MessageBoxResult ShowQuestion(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , string text
  , [XHOptional] string? caption
  , MessageBoxButton button
  , MessageBoxResult defaultResult
  )
  {
    // Uses the Question icon with XHSounds.Question unless the caller supplies extraInfo. A null
    // caption becomes QuestionCaption.
    return
      ShowMessage(
        extraInfo ?? new XHShowMessageExtraInfo(XHSounds.Question), owner
      , text, caption ?? QuestionCaption, button, icon: MessageBoxImage.Question
      , defaultResult
      );
  }



  // * Success *

  public static void ShowSuccess([XHOptional] XHShowMessageExtraInfo? extraInfo, string text)
  {
    // The void success variant: OK button, SuccessCaption and XHSounds.Success.
    ShowSuccess(extraInfo, owner: null, text);
  }

  /// <summary>
  /// Buttons given; the default result comes from DefaultResultFromButton.
  /// </summary>
  public static MessageBoxResult ShowSuccess(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , string text
  , MessageBoxButton button
  )
  {
    return ShowSuccess(extraInfo, owner: null, text, button);
  }

  public static MessageBoxResult ShowSuccess(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , string text
  , MessageBoxButton button
  , MessageBoxResult defaultResult
  )
  {
    return ShowSuccess(extraInfo, owner: null, text, button, defaultResult);
  }

  public static void ShowSuccess(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , string text
  , [XHOptional] string? caption
  )
  {
    ShowSuccess(extraInfo, owner: null, text, caption);
  }

  public static MessageBoxResult ShowSuccess(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , string text
  , [XHOptional] string? caption
  , MessageBoxButton button
  )
  {
    return ShowSuccess(extraInfo, owner: null, text, caption, button);
  }

  public static MessageBoxResult ShowSuccess(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , string text
  , [XHOptional] string? caption
  , MessageBoxButton button
  , MessageBoxResult defaultResult
  )
  {
    return ShowSuccess(
      extraInfo, owner: null, text, caption, button, defaultResult
    );
  }

  /// <summary>
  /// Owner given, caption left null for SuccessCaption.
  /// </summary>
  public static void ShowSuccess(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , string text
  )
  {
    ShowSuccess(extraInfo, owner, text, caption: null);
  }

  public static MessageBoxResult ShowSuccess(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , string text
  , MessageBoxButton button
  )
  {
    return ShowSuccess(extraInfo, owner, text, caption: null, button);
  }

  public static MessageBoxResult ShowSuccess(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , string text
  , MessageBoxButton button
  , MessageBoxResult defaultResult
  )
  {
    return
      ShowSuccess(extraInfo, owner, text, caption: null, button, defaultResult);
  }

  /// <summary>
  /// Chooses MessageBoxButton.OK for the void success variants.
  /// </summary>
  public static void ShowSuccess(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , string text
  , [XHOptional] string? caption
  )
  {
    // The returned result is discarded.
    ShowSuccess(extraInfo, owner, text, caption, MessageBoxButton.OK);
  }

  /// <summary>
  /// Derives the preselected result from the buttons.
  /// </summary>
  public static MessageBoxResult ShowSuccess(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , string text
  , [XHOptional] string? caption
  , MessageBoxButton button
  )
  {
    return ShowSuccess(
      extraInfo, owner, text, caption, button
    , DefaultResultFromButton(button)
    );
  }

  /// <summary>
  /// All ShowSuccess and ShowSuccessFmt overloads end here.
  /// </summary>
  public static MessageBoxResult ShowSuccess(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , string text
  , [XHOptional] string? caption
  , MessageBoxButton button
  , MessageBoxResult defaultResult
  )
  {
    // Shows the Exclamation icon but passes XHSounds.Success explicitly, so the icon does not
    // choose the sound unless a caller's extraInfo carries the XHSounds.Default instance.
    return
      ShowMessage(
        extraInfo ?? new XHShowMessageExtraInfo(XHSounds.Success), owner
      , text, caption ?? SuccessCaption, button, icon: MessageBoxImage.Exclamation
      , defaultResult
      );
  }



  // * Warning *

  public static void ShowWarning([XHOptional] XHShowMessageExtraInfo? extraInfo, string text)
  {
    // The void warning variant: OK button, WarningCaption and XHSounds.Warning.
    ShowWarning(extraInfo, owner: null, text);
  }

  /// <summary>
  /// Buttons given; the default result comes from the buttons.
  /// </summary>
  public static MessageBoxResult ShowWarning(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , string text
  , MessageBoxButton button
  )
  {
    return ShowWarning(extraInfo, owner: null, text, button);
  }

  public static MessageBoxResult ShowWarning(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , string text
  , MessageBoxButton button
  , MessageBoxResult defaultResult
  )
  {
    return ShowWarning(extraInfo, owner: null, text, button, defaultResult);
  }

  public static void ShowWarning(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , string text
  , [XHOptional] string? caption
  )
  {
    ShowWarning(extraInfo, owner: null, text, caption);
  }

  public static MessageBoxResult ShowWarning(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , string text
  , [XHOptional] string? caption
  , MessageBoxButton button
  )
  {
    return ShowWarning(extraInfo, owner: null, text, caption, button);
  }

  public static MessageBoxResult ShowWarning(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , string text
  , [XHOptional] string? caption
  , MessageBoxButton button
  , MessageBoxResult defaultResult
  )
  {
    return ShowWarning(
      extraInfo, owner: null, text, caption, button, defaultResult
    );
  }

  /// <summary>
  /// Owner given, caption left null for WarningCaption.
  /// </summary>
  public static void ShowWarning(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , string text
  )
  {
    ShowWarning(extraInfo, owner, text, caption: null);
  }

  public static MessageBoxResult ShowWarning(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , string text
  , MessageBoxButton button
  )
  {
    return ShowWarning(extraInfo, owner, text, caption: null, button);
  }

  public static MessageBoxResult ShowWarning(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , string text
  , MessageBoxButton button
  , MessageBoxResult defaultResult
  )
  {
    return ShowWarning(extraInfo, owner, text, caption: null, button, defaultResult);
  }

  /// <summary>
  /// Picks MessageBoxButton.OK for the void warning variants.
  /// </summary>
  public static void ShowWarning(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , string text
  , [XHOptional] string? caption
  )
  {
    ShowWarning(extraInfo, owner, text, caption, MessageBoxButton.OK);
  }

  /// <summary>
  /// Derives the default result, so OKCancel preselects OK.
  /// </summary>
  public static MessageBoxResult ShowWarning(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , string text
  , [XHOptional] string? caption
  , MessageBoxButton button
  )
  {
    return ShowWarning(extraInfo, owner, text, caption, button, DefaultResultFromButton(button));
  }

  /// <summary>
  /// All ShowWarning and ShowWarningFmt overloads end here.
  /// </summary>
  public static MessageBoxResult ShowWarning(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , string text
  , [XHOptional] string? caption
  , MessageBoxButton button
  , MessageBoxResult defaultResult
  )
  {
    // The Exclamation icon with XHSounds.Warning by default; a null caption becomes
    // WarningCaption.
    return
      ShowMessage(
        extraInfo ?? new XHShowMessageExtraInfo(XHSounds.Warning), owner
      , text, caption ?? WarningCaption, button, icon: MessageBoxImage.Exclamation
      , defaultResult
      );
  }



  // * Error f *

  public static void ShowErrorFmt(string textFmt, params string[] parameters)
  {
    // Formats, then shows an error with the ShowError defaults.
    ShowErrorFmt(owner: null, textFmt, parameters);
  }

  /// <summary>
  /// Named arguments keep the null owner from being read as extraInfo.
  /// </summary>
  public static void ShowErrorFmt([XHOptional] Window? owner, string textFmt, params string[] parameters)
  {
    ShowErrorFmt(extraInfo: null, owner, textFmt, parameters);
  }

  /// <summary>
  /// Caller's extraInfo with a null owner.
  /// </summary>
  public static void ShowErrorFmt([XHOptional] XHShowMessageExtraInfo? extraInfo, string textFmt, params string[] parameters)
  {
    ShowErrorFmt(extraInfo, owner: null, textFmt, parameters);
  }

  /// <summary>
  /// Every ShowErrorFmt overload arrives here.
  /// </summary>
  public static void ShowErrorFmt(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , string textFmt
  , params string[] parameters
  )
  {
    // A string[] is passed where string.Format expects object[]. Array covariance lets each
    // element fill one placeholder, so ("{0} of {1}", "a", "b") gives "a of b". The text then
    // takes ShowError's path: Hand icon, ErrorCaption and XHSounds.Error when extraInfo is null.
    ShowError(extraInfo, owner, string.Format(textFmt, parameters));
  }



  // * Exclamation f *

  public static void ShowExclamationFmt(string textFmt, params string[] parameters)
  {
    // Formats, then shows with the ShowExclamation defaults.
    ShowExclamationFmt(owner: null, textFmt, parameters);
  }

  public static void ShowExclamationFmt([XHOptional] Window? owner, string textFmt, params string[] parameters)
  {
    ShowExclamationFmt(extraInfo: null, owner, textFmt, parameters);
  }

  public static void ShowExclamationFmt([XHOptional] XHShowMessageExtraInfo? extraInfo, string textFmt, params string[] parameters)
  {
    ShowExclamationFmt(extraInfo, owner: null, textFmt, parameters);
  }

  /// <summary>
  /// Every ShowExclamationFmt overload arrives here.
  /// </summary>
  public static void ShowExclamationFmt(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , string textFmt
  , params string[] parameters
  )
  {
    // The formatted text uses ExclamationCaption, a single OK button and the Exclamation icon.
    ShowExclamation(extraInfo, owner, string.Format(textFmt, parameters));
  }



  // * Failure f *

  public static void ShowFailureFmt(string textFmt, params string[] parameters)
  {
    // Formats, then shows with the ShowFailure text defaults.
    ShowFailureFmt(owner: null, textFmt, parameters);
  }

  public static void ShowFailureFmt([XHOptional] Window? owner, string textFmt, params string[] parameters)
  {
    ShowFailureFmt(extraInfo: null, owner, textFmt, parameters);
  }

  public static void ShowFailureFmt([XHOptional] XHShowMessageExtraInfo? extraInfo, string textFmt, params string[] parameters)
  {
    ShowFailureFmt(extraInfo, owner: null, textFmt, parameters);
  }

  /// <summary>
  /// Every ShowFailureFmt overload arrives here.
  /// </summary>
  public static void ShowFailureFmt(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , string textFmt
  , params string[] parameters
  )
  {
    // The string overload is chosen, so the Hand icon, FailureCaption and XHSounds.Failure apply.
    ShowFailure(extraInfo, owner, string.Format(textFmt, parameters));
  }



  // * Information f *

  public static void ShowInformationFmt(string textFmt, params string[] parameters)
  {
    // Formats, then shows with the ShowInformation defaults.
    ShowInformationFmt(owner: null, textFmt, parameters);
  }

  public static void ShowInformationFmt([XHOptional] Window? owner, string textFmt, params string[] parameters)
  {
    ShowInformationFmt(extraInfo: null, owner, textFmt, parameters);
  }

  public static void ShowInformationFmt([XHOptional] XHShowMessageExtraInfo? extraInfo, string textFmt, params string[] parameters)
  {
    ShowInformationFmt(extraInfo, owner: null, textFmt, parameters);
  }

  /// <summary>
  /// Every ShowInformationFmt overload arrives here.
  /// </summary>
  public static void ShowInformationFmt(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , string textFmt
  , params string[] parameters
  )
  {
    // The formatted text gets InformationCaption, the Asterisk icon and a single OK button.
    ShowInformation(extraInfo, owner, string.Format(textFmt, parameters));
  }



  // * Success f *

  public static void ShowSuccessFmt(string textFmt, params string[] parameters)
  {
    // Formats, then shows with the ShowSuccess defaults.
    ShowSuccessFmt(owner: null, textFmt, parameters);
  }

  public static void ShowSuccessFmt([XHOptional] Window? owner, string textFmt, params string[] parameters)
  {
    ShowSuccessFmt(extraInfo: null, owner, textFmt, parameters);
  }

  public static void ShowSuccessFmt([XHOptional] XHShowMessageExtraInfo? extraInfo, string textFmt, params string[] parameters)
  {
    ShowSuccessFmt(extraInfo, owner: null, textFmt, parameters);
  }

  /// <summary>
  /// Every ShowSuccessFmt overload arrives here.
  /// </summary>
  public static void ShowSuccessFmt(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , string textFmt
  , params string[] parameters
  )
  {
    // The formatted text gets SuccessCaption, the Exclamation icon and XHSounds.Success.
    ShowSuccess(extraInfo, owner, string.Format(textFmt, parameters));
  }



  // * Warning f *

  public static void ShowWarningFmt(string textFmt, params string[] parameters)
  {
    // Formats, then shows with the ShowWarning defaults.
    ShowWarningFmt(owner: null, textFmt, parameters);
  }

  public static void ShowWarningFmt([XHOptional] Window? owner, string textFmt, params string[] parameters)
  {
    ShowWarningFmt(extraInfo: null, owner, textFmt, parameters);
  }

  public static void ShowWarningFmt([XHOptional] XHShowMessageExtraInfo? extraInfo, string textFmt, params string[] parameters)
  {
    ShowWarningFmt(extraInfo, owner: null, textFmt, parameters);
  }

  /// <summary>
  /// Every ShowWarningFmt overload arrives here.
  /// </summary>
  public static void ShowWarningFmt(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , string textFmt
  , params string[] parameters
  )
  {
    // A FormatException from the format string is thrown before any event, sound or cursor change.
    ShowWarning(extraInfo, owner, string.Format(textFmt, parameters));
  }



  /// <summary>
  /// Text failure without extraInfo; ShowFailure then supplies XHSounds.Failure.
  /// </summary>
  public static void ShowFailure(string text)
  {
    ShowFailure(owner: null, text);
  }

  /// <summary>
  /// Buttons given, with the default result derived from them.
  /// </summary>
  public static MessageBoxResult ShowFailure(string text, MessageBoxButton button)
  {
    return ShowFailure(owner: null, text, button);
  }

  public static MessageBoxResult ShowFailure(
    string text
  , MessageBoxButton button
  , MessageBoxResult defaultResult
  )
  {
    return ShowFailure(owner: null, text, button, defaultResult);
  }

  /// <summary>
  /// Caption given; a null caption falls back to FailureCaption.
  /// </summary>
  public static void ShowFailure(string text, [XHOptional] string? caption)
  {
    ShowFailure(owner: null, text, caption);
  }

  public static MessageBoxResult ShowFailure(
    string text
  , [XHOptional] string? caption
  , MessageBoxButton button
  )
  {
    return ShowFailure(owner: null, text, caption, button);
  }

  public static MessageBoxResult ShowFailure(
    string text
  , [XHOptional] string? caption
  , MessageBoxButton button
  , MessageBoxResult defaultResult
  )
  {
    return ShowFailure(owner: null, text, caption, button, defaultResult);
  }



  /// <summary>
  /// Without defaultResult, this follows the text path: the exception is converted to a message and
  /// not attached.
  /// </summary>
  public static void ShowFailure(Exception e)
  {
    ShowFailure(owner: null, e);
  }

  /// <summary>
  /// Still the text path, so the exception is not attached to extraInfo.
  /// </summary>
  public static MessageBoxResult ShowFailure(Exception e, MessageBoxButton button)
  {
    return ShowFailure(owner: null, e, button);
  }

  /// <summary>
  /// With defaultResult, this reaches the overload that checks e and attaches it through
  /// ProvideWithException.
  /// </summary>
  public static MessageBoxResult ShowFailure(
    Exception e
  , MessageBoxButton button
  , MessageBoxResult defaultResult
  )
  {
    return ShowFailure(owner: null, e, button, defaultResult);
  }

  /// <summary>
  /// Exception and caption: the text path.
  /// </summary>
  public static void ShowFailure(Exception e, [XHOptional] string? caption)
  {
    ShowFailure(owner: null, e, caption);
  }

  public static MessageBoxResult ShowFailure(
    Exception e
  , [XHOptional] string? caption
  , MessageBoxButton button
  )
  {
    return ShowFailure(owner: null, e, caption, button);
  }

  /// <summary>
  /// Reaches the exception-attaching overload because a defaultResult is given.
  /// </summary>
  public static MessageBoxResult ShowFailure(
    Exception e
  , [XHOptional] string? caption
  , MessageBoxButton button
  , MessageBoxResult defaultResult
  )
  {
    return ShowFailure(owner: null, e, caption, button, defaultResult);
  }



  /// <summary>
  /// Owner given; extraInfo null leads to XHSounds.Failure.
  /// </summary>
  public static void ShowFailure([XHOptional] Window? owner, string text)
  {
    ShowFailure(extraInfo: null, owner, text);
  }

  public static MessageBoxResult ShowFailure([XHOptional] Window? owner, string text, MessageBoxButton button)
  {
    return ShowFailure(extraInfo: null, owner, text, button);
  }

  public static MessageBoxResult ShowFailure(
    [XHOptional] Window? owner
  , string text
  , MessageBoxButton button
  , MessageBoxResult defaultResult
  )
  {
    return ShowFailure(extraInfo: null, owner, text, button, defaultResult);
  }

  /// <summary>
  /// Owner and caption, joining the extraInfo chain with null.
  /// </summary>
  public static void ShowFailure([XHOptional] Window? owner, string text, [XHOptional] string? caption)
  {
    ShowFailure(extraInfo: null, owner, text, caption);
  }

  public static MessageBoxResult ShowFailure(
    [XHOptional] Window? owner
  , string text
  , [XHOptional] string? caption
  , MessageBoxButton button
  )
  {
    return ShowFailure(extraInfo: null, owner, text, caption, button);
  }

  public static MessageBoxResult ShowFailure(
    [XHOptional] Window? owner
  , string text
  , [XHOptional] string? caption
  , MessageBoxButton button
  , MessageBoxResult defaultResult
  )
  {
    return ShowFailure(extraInfo: null, owner, text, caption, button, defaultResult);
  }



  /// <summary>
  /// Owner and exception without defaultResult: the text path.
  /// </summary>
  public static void ShowFailure([XHOptional] Window? owner, Exception e)
  {
    ShowFailure(extraInfo: null, owner, e);
  }

  public static MessageBoxResult ShowFailure(
    [XHOptional] Window? owner
  , Exception e
  , MessageBoxButton button
  )
  {
    return ShowFailure(extraInfo: null, owner, e, button);
  }

  public static MessageBoxResult ShowFailure(
    [XHOptional] Window? owner
  , Exception e
  , MessageBoxButton button
  , MessageBoxResult defaultResult
  )
  {
    return ShowFailure(extraInfo: null, owner, e, button, defaultResult);
  }

  /// <summary>
  /// Exception and caption with an owner: the text path.
  /// </summary>
  public static void ShowFailure([XHOptional] Window? owner, Exception e, [XHOptional] string? caption)
  {
    ShowFailure(extraInfo: null, owner, e, caption);
  }

  public static MessageBoxResult ShowFailure(
    [XHOptional] Window? owner
  , Exception e
  , [XHOptional] string? caption
  , MessageBoxButton button
  )
  {
    return ShowFailure(extraInfo: null, owner, e, caption, button);
  }

  /// <summary>
  /// Includes defaultResult, so the exception is checked for null and attached.
  /// </summary>
  public static MessageBoxResult ShowFailure(
    [XHOptional] Window? owner
  , Exception e
  , [XHOptional] string? caption
  , MessageBoxButton button
  , MessageBoxResult defaultResult
  )
  {
    return ShowFailure(extraInfo: null, owner, e, caption, button, defaultResult);
  }



  /// <summary>
  /// Success text without extraInfo; XHSounds.Success is supplied further down.
  /// </summary>
  public static void ShowSuccess(string text)
  {
    ShowSuccess(owner: null, text);
  }

  public static MessageBoxResult ShowSuccess(string text, MessageBoxButton button)
  {
    return ShowSuccess(owner: null, text, button);
  }

  public static MessageBoxResult ShowSuccess(
    string text
  , MessageBoxButton button
  , MessageBoxResult defaultResult
  )
  {
    return ShowSuccess(owner: null, text, button, defaultResult);
  }

  /// <summary>
  /// Caption given; a null caption becomes SuccessCaption.
  /// </summary>
  public static void ShowSuccess(string text, [XHOptional] string? caption)
  {
    ShowSuccess(owner: null, text, caption);
  }

  public static MessageBoxResult ShowSuccess(
    string text
  , [XHOptional] string? caption
  , MessageBoxButton button
  )
  {
    return ShowSuccess(owner: null, text, caption, button);
  }

  public static MessageBoxResult ShowSuccess(
    string text
  , [XHOptional] string? caption
  , MessageBoxButton button
  , MessageBoxResult defaultResult
  )
  {
    return ShowSuccess(owner: null, text, caption, button, defaultResult);
  }



  /// <summary>
  /// Owner given, joining the extraInfo chain with null.
  /// </summary>
  public static void ShowSuccess([XHOptional] Window? owner, string text)
  {
    ShowSuccess(extraInfo: null, owner, text);
  }

  public static MessageBoxResult ShowSuccess([XHOptional] Window? owner, string text, MessageBoxButton button)
  {
    return ShowSuccess(extraInfo: null, owner, text, button);
  }

  public static MessageBoxResult ShowSuccess(
    [XHOptional] Window? owner
  , string text
  , MessageBoxButton button
  , MessageBoxResult defaultResult
  )
  {
    return ShowSuccess(extraInfo: null, owner, text, button, defaultResult);
  }

  /// <summary>
  /// Owner and caption, with extraInfo null.
  /// </summary>
  public static void ShowSuccess([XHOptional] Window? owner, string text, [XHOptional] string? caption)
  {
    ShowSuccess(extraInfo: null, owner, text, caption);
  }

  public static MessageBoxResult ShowSuccess(
    [XHOptional] Window? owner
  , string text
  , [XHOptional] string? caption
  , MessageBoxButton button
  )
  {
    return ShowSuccess(extraInfo: null, owner, text, caption, button);
  }

  /// <summary>
  /// Forwards every argument with extraInfo null.
  /// </summary>
  public static MessageBoxResult ShowSuccess(
    [XHOptional] Window? owner
  , string text
  , [XHOptional] string? caption
  , MessageBoxButton button
  , MessageBoxResult defaultResult
  )
  {
    return ShowSuccess(extraInfo: null, owner, text, caption, button, defaultResult);
  }

#endregion



#region Public Event Handlers

  /// <summary>
  /// Raised by DoShowMessage once per dialog, on the thread running it, before the title is built
  /// or any sound starts. A handler that throws stops the dialog from being shown.
  /// </summary>
  public static event Action BeforeShowHandler;

  /// <summary>
  /// Raised after the dialog closes, the sound is aborted and the saved cursor is restored. It is
  /// not raised if showing the dialog throws.
  /// </summary>
  public static event Action AfterShowHandler;

#endregion



#region Public Callbacks

  /// <summary>
  /// When set, this replaces MessageBox.Show entirely. It receives data, options, the caller's
  /// owner unresolved (possibly null), text, the exception from extraInfo, the built title, button,
  /// icon and defaultResult, and its return value becomes the result. Events, sound and cursor
  /// handling still run around it.
  /// </summary>
  public static XHShowMessageBoxCallback ShowMessageBoxCallback
  {
    get
    {
      return _ShowMessageBoxCallback_;
    }
    set
    {
      _ShowMessageBoxCallback_ = value;
    }
  }

  /// <summary>
  /// Consulted by GetAppropriateOwnerWindow() instead of AnchorWindow ?? MainWindow. It may return
  /// null, which leads to an ownerless MessageBox.Show. It is ignored while ShowMessageBoxCallback
  /// is set.
  /// </summary>
  public static XHGetMessageBoxOwnerWindowCallback GetAppropriateOwnerWindowCallback
  {
    get
    {
      return _GetAppropriateOwnerWindowCallback_;
    }
    set
    {
      _GetAppropriateOwnerWindowCallback_ = value;
    }
  }

#endregion



#region Public Settings

  /// <summary>
  /// Read when a YesNoDialog overload without an icon argument is called. The attribute value
  /// matches the const that initialises the backing field.
  /// </summary>
  [DefaultValue(MessageBoxImage.Exclamation)]
  public static MessageBoxImage YesNoDialogDefaultIcon
  {
    get
    {
      return _YesNoDialogDefaultIcon_;
    }
    set
    {
      _YesNoDialogDefaultIcon_ = value;
    }
  }

  /// <summary>
  /// Same role for YesNoCancelDialog, read at call time by the overloads that take no icon.
  /// </summary>
  [DefaultValue(MessageBoxImage.Exclamation)]
  public static MessageBoxImage YesNoCancelDialogDefaultIcon
  {
    get
    {
      return _YesNoCancelDialogDefaultIcon_;
    }
    set
    {
      _YesNoCancelDialogDefaultIcon_ = value;
    }
  }



  /// <summary>
  /// A composite format in which {0} is the caption. For example, "{0} - Editor" with caption
  /// "Error" gives "Error - Editor". It applies only when a caption is non-null, because
  /// XHApplication.Title is used unformatted. A format using {1} throws FormatException after
  /// BeforeShowHandler has already run.
  /// </summary>
  [DefaultValue((string) null)]
  public static string CaptionFormatString
  {
    get
    {
      return _CaptionFormatString_;
    }
    set
    {
      _CaptionFormatString_ = value;
    }
  }



  /// <summary>
  /// When false, no sound plays and Console.Beep is not called. The wait cursor that depends on
  /// playing a sound is skipped too.
  /// </summary>
  [DefaultValue(true)]
  public static bool UseBeeperAccompaniment
  {
    get
    {
      return _UseBeeperAccompaniment_;
    }
    set
    {
      _UseBeeperAccompaniment_ = value;
    }
  }

  /// <summary>
  /// When true, DoShowMessage runs XHInput.ProcessMessageQueueWithoutInput through
  /// XHDispatcher.Synchronize after the sound starts and before the cursor reset and the dialog.
  /// </summary>
  [DefaultValue(false)]
  public static bool ProcessWin32MessageQueueWithoutInputBeforeShow
  {
    get
    {
      return _ProcessWin32MessageQueueWithoutInputBeforeShow_;
    }
    set
    {
      _ProcessWin32MessageQueueWithoutInputBeforeShow_ = value;
    }
  }

#endregion



#region Implementation

  /// <summary>
  /// These consts mirror the DefaultValue attributes above, so keep both in step when changing a
  /// default.
  /// </summary>
  private const bool _UseBeeperAccompanimentDefault_ = true;
  private const bool _ProcessWin32MessageQueueWithoutInputBeforeShowDefault_ = false;

  /// <summary>
  /// Initial icons for the two Yes/No families. The ConfirmationDialog family does not use them.
  /// </summary>
  private const MessageBoxImage _YesNoDialogDefaultIconDefault_ = MessageBoxImage.Exclamation;
  private const MessageBoxImage _YesNoCancelDialogDefaultIconDefault_ = MessageBoxImage.Exclamation;

  /// <summary>
  /// volatile so that a value set on one thread is seen by DoShowMessage on another. The readers
  /// copy it into a local so that one call uses a single value.
  /// </summary>
  private static volatile XHShowMessageBoxCallback _ShowMessageBoxCallback_;
  private static volatile XHGetMessageBoxOwnerWindowCallback _GetAppropriateOwnerWindowCallback_;

  /// <summary>
  /// Backing stores for the default-icon settings, starting from the consts above.
  /// </summary>
  private static volatile MessageBoxImage _YesNoDialogDefaultIcon_ = _YesNoDialogDefaultIconDefault_;
  private static volatile MessageBoxImage _YesNoCancelDialogDefaultIcon_ = _YesNoCancelDialogDefaultIconDefault_;

  /// <summary>
  /// Starts null, so captions are used unformatted until a format string is set.
  /// </summary>
  private static volatile string _CaptionFormatString_;

  /// <summary>
  /// Backing stores for the two switches read once per call in DoShowMessage.
  /// </summary>
  private static volatile bool _UseBeeperAccompaniment_ = _UseBeeperAccompanimentDefault_;
  private static volatile bool _ProcessWin32MessageQueueWithoutInputBeforeShow_ = _ProcessWin32MessageQueueWithoutInputBeforeShowDefault_;



  /// <summary>
  /// The overloads that take buttons but no defaultResult rely on this to preselect a result.
  /// </summary>
  public static MessageBoxResult DefaultResultFromButton(MessageBoxButton button)
  {
    // OK and OKCancel map to OK, YesNo and YesNoCancel map to Yes, and any other value maps to
    // None.
    return
        button switch
    {
      MessageBoxButton.OK => MessageBoxResult.OK
      , MessageBoxButton.OKCancel => MessageBoxResult.OK
      , MessageBoxButton.YesNo => MessageBoxResult.Yes
      , MessageBoxButton.YesNoCancel => MessageBoxResult.Yes
      , _ => MessageBoxResult.None
    };
  }



  /// <summary>
  /// Touching the class first forces LorvoZo_Windows to initialize, before any caption or sound is
  /// used.
  /// </summary>
  static XHMessageBox()
  {
    LorvoZo_Windows.Access();
  }



  // * Private Static Methods *

  private static MessageBoxResult DoShowMessage(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , Window? owner
  , string text, [XHOptional] string? caption, MessageBoxButton button, MessageBoxImage icon
  , MessageBoxResult defaultResult
  )
  {
    // Defaults used when extraInfo is null: the icon decides the sound, and no data, options or
    // exception are passed.
    var sound = XHSounds.Default;
    var data = (object) null;
    var options = MessageBoxOptions.None;
    var exception = (Exception) null;

    // The caller's Sound, Data, Options and Exception are copied out. Options reaches both
    // MessageBox.Show and the callback, while Data and Exception reach only the callback.
    if (extraInfo != null)
    {
      sound = extraInfo.Sound;
      data = extraInfo.Data;
      options = extraInfo.Options;
      exception = extraInfo.Exception;
    }

    // The delegate is copied to a local first, so an unsubscribe on another thread between the
    // null test and the call cannot cause a null invocation.
    var beforeShowHandler = BeforeShowHandler;
    if (beforeShowHandler != null)
      beforeShowHandler();

    // The static is read once so the null test and string.Format see the same format string.
    var captionFormatString = CaptionFormatString;
    // A non-null caption is formatted when a format string is set. A null caption falls back to
    // XHApplication.Title, which is never formatted.
    var title
        = caption != null
        ? captionFormatString != null
            ? string.Format(captionFormatString, caption)
            : caption
        : XHApplication.Title;

    // The test is by reference: only the XHSounds.Default instance triggers icon-based choice. The
    // per-kind wrappers pass their own sound, so this mostly runs for ShowMessage and the dialog
    // families. The ternary chain takes the first matching test, and an icon matching none of
    // them, such as MessageBoxImage.None, gives XHSounds.None and silence.
    if (ReferenceEquals(sound, XHSounds.Default))
      sound
          = icon == MessageBoxImage.Asterisk
          ? XHSounds.Information

          : icon == MessageBoxImage.Hand
          ? XHSounds.Error

          : icon == MessageBoxImage.Warning
          ? XHSounds.Warning

          : icon == MessageBoxImage.Exclamation
          ? XHSounds.Exclamation

          : icon == MessageBoxImage.Question
          ? XHSounds.Question

          : XHSounds.None;

    // The setting is read once so that playSound and the wait-cursor test agree even if another
    // thread changes it during the call.
    var useBeeperAccompaniment = UseBeeperAccompaniment;
    // Sound plays only when the setting allows it, a sound was chosen and XHSound is not muted.
    // The same flag later decides whether XHSound.Abort runs.
    var playSound = useBeeperAccompaniment && sound != XHSounds.None && !XHSound.IsMute;
    // The current cursor is captured before any SetWait, so it can be put back after the dialog.
    var cursor = XHCursor.Current;

    // A wait cursor appears only when a sound will play and either XHSound is not initialised yet
    // or XHBeeper playback is active. It lasts through the sound start and the optional queue
    // processing.
    if
    (
      playSound
    &&
      (
        !XHSound.IsInitialized
      || useBeeperAccompaniment && XHBeeper.IsPlaybackActive
      )
    )
    {
      XHCursor.SetWait();
    }

    // The beep runs before XHSound.Play starts the chosen sound. The sound keeps going while the
    // dialog is open and is stopped by XHSound.Abort once it closes.
    if (playSound)
    {
      Console.Beep(37, 1);
      // This is the only place the resolved sound is used.
      XHSound.Play(sound);
    }

    // Runs after the sound has started and while any wait cursor is still set.
    if (ProcessWin32MessageQueueWithoutInputBeforeShow)
      XHDispatcher.Synchronize(() => XHInput.ProcessMessageQueueWithoutInput());

    // The cursor is reset before the dialog appears, so the box is not shown under the wait
    // cursor. The saved cursor comes back later with Override.
    XHCursor.Reset();

    // *Show*
    var showMessageBoxCallback = ShowMessageBoxCallback;

    // With a callback set, the owner is passed raw and GetAppropriateOwnerWindow is not called, so
    // no main-thread check runs. Otherwise the owner is resolved, with the main-thread check, and
    // the owner overload of MessageBox.Show is used when the owner is non-null. If either call
    // throws, the steps below are skipped: the sound is not aborted, the cursor is not restored
    // and AfterShowHandler is not raised.
    var result
        = showMessageBoxCallback != null
        ? showMessageBoxCallback(
            data, options, owner
          , text, exception, title
          , button, icon
          , defaultResult
          )

        : (owner = GetAppropriateOwnerWindow(owner)) != null

        ? MessageBox.Show(owner, text, title, button, icon, defaultResult, options)

        : MessageBox.Show(text, title, button, icon, defaultResult, options);

    // Stops a sound that outlasted the dialog; this runs only when one was started.
    if (playSound)
      XHSound.Abort();
    // Restores the cursor captured before the wait cursor and the Reset.
    XHCursor.Override(cursor);

    // Copied to a local for the same thread-safety reason as BeforeShowHandler.
    var afterShowHandler = AfterShowHandler;
    if (afterShowHandler != null)
      afterShowHandler();

    // The raw MessageBoxResult. Callers such as YesNoDialog turn it into a bool.
    return result;
  }

  /// <summary>
  /// Must run on the main thread. Without a callback, AnchorWindow takes precedence over
  /// MainWindow, and when both are null the result is null, which makes DoShowMessage use the
  /// ownerless MessageBox.Show.
  /// </summary>
  public static Window? GetAppropriateOwnerWindow()
  {
    // Runs before the callback or the application windows are touched, so calling from another
    // thread fails here first.
    XHProgram.VerifyInMainThread();

    var getAppropriateOwnerWindowCallback = GetAppropriateOwnerWindowCallback;

    // A set callback fully replaces the application-window fallback, even when it returns null.
    return getAppropriateOwnerWindowCallback == null
        ? XHApplication.AnchorWindow ?? XHApplication.MainWindow
        : getAppropriateOwnerWindowCallback();
  }

  /// <summary>
  /// A non-null owner is returned as is. Only null falls through to the callback or the application
  /// windows.
  /// </summary>
  public static Window? GetAppropriateOwnerWindow([XHOptional] Window? owner)
  {
    XHProgram.VerifyInMainThread();

    // The main-thread check above also runs when an owner is given.
    return owner ?? GetAppropriateOwnerWindow();
  }

#endregion



#region Deprecated methods

  /// <summary>
  /// Error text without extraInfo, ending with the Hand icon, ErrorCaption, XHSounds.Error and an
  /// OK button.
  /// </summary>
  public static void ShowError(string text)
  {
    ShowError(owner: null, text);
  }

  public static MessageBoxResult ShowError(string text, MessageBoxButton button)
  {
    return ShowError(owner: null, text, button);
  }

  public static MessageBoxResult ShowError(
    string text
  , MessageBoxButton button
  , MessageBoxResult defaultResult
  )
  {
    return ShowError(owner: null, text, button, defaultResult);
  }

  public static void ShowError(string text, [XHOptional] string? caption)
  {
    ShowError(owner: null, text, caption);
  }

  public static MessageBoxResult ShowError(
    string text
  , [XHOptional] string? caption
  , MessageBoxButton button
  )
  {
    return ShowError(owner: null, text, caption, button);
  }

  public static MessageBoxResult ShowError(
    string text
  , [XHOptional] string? caption
  , MessageBoxButton button
  , MessageBoxResult defaultResult
  )
  {
    return ShowError(owner: null, text, caption, button, defaultResult);
  }



  /// <summary>
  /// Without defaultResult this follows the text path: the exception becomes a message and is not
  /// attached to extraInfo.
  /// </summary>
  public static void ShowError(Exception e)
  {
    ShowError(owner: null, e);
  }

  /// <summary>
  /// Still the text path, with explicit buttons.
  /// </summary>
  public static MessageBoxResult ShowError(Exception e, MessageBoxButton button)
  {
    return ShowError(owner: null, e, button);
  }

  /// <summary>
  /// With defaultResult, this reaches the overload that checks e for null and attaches it.
  /// </summary>
  public static MessageBoxResult ShowError(
    Exception e
  , MessageBoxButton button
  , MessageBoxResult defaultResult
  )
  {
    return ShowError(owner: null, e, button, defaultResult);
  }

  public static void ShowError(Exception e, [XHOptional] string? caption)
  {
    ShowError(owner: null, e, caption);
  }

  public static MessageBoxResult ShowError(
    Exception e
  , [XHOptional] string? caption
  , MessageBoxButton button
  )
  {
    return ShowError(owner: null, e, caption, button);
  }

  public static MessageBoxResult ShowError(
    Exception e
  , [XHOptional] string? caption
  , MessageBoxButton button
  , MessageBoxResult defaultResult
  )
  {
    return ShowError(owner: null, e, caption, button, defaultResult);
  }



  /// <summary>
  /// Owner given; extraInfo null leads to XHSounds.Error later.
  /// </summary>
  public static void ShowError([XHOptional] Window? owner, string text)
  {
    ShowError(extraInfo: null, owner, text);
  }

  public static MessageBoxResult ShowError(
    [XHOptional] Window? owner
  , string text
  , MessageBoxButton button
  )
  {
    return ShowError(extraInfo: null, owner, text, button);
  }

  public static MessageBoxResult ShowError(
    [XHOptional] Window? owner
  , string text
  , MessageBoxButton button
  , MessageBoxResult defaultResult
  )
  {
    return ShowError(extraInfo: null, owner, text, button, defaultResult);
  }

  public static void ShowError([XHOptional] Window? owner, string text, [XHOptional] string? caption)
  {
    ShowError(extraInfo: null, owner, text, caption);
  }

  public static MessageBoxResult ShowError(
    [XHOptional] Window? owner
  , string text
  , [XHOptional] string? caption
  , MessageBoxButton button
  )
  {
    return ShowError(extraInfo: null, owner, text, caption, button);
  }

  public static MessageBoxResult ShowError(
    [XHOptional] Window? owner
  , string text
  , [XHOptional] string? caption
  , MessageBoxButton button
  , MessageBoxResult defaultResult
  )
  {
    return ShowError(extraInfo: null, owner, text, caption, button, defaultResult);
  }



  /// <summary>
  /// Owner and exception without defaultResult: the text path.
  /// </summary>
  public static void ShowError([XHOptional] Window? owner, Exception e)
  {
    ShowError(extraInfo: null, owner, e);
  }

  public static MessageBoxResult ShowError(
    [XHOptional] Window? owner
  , Exception e
  , MessageBoxButton button
  )
  {
    return ShowError(extraInfo: null, owner, e, button);
  }

  public static MessageBoxResult ShowError(
    [XHOptional] Window? owner
  , Exception e
  , MessageBoxButton button
  , MessageBoxResult defaultResult
  )
  {
    return ShowError(extraInfo: null, owner, e, button, defaultResult);
  }

  public static void ShowError([XHOptional] Window? owner, Exception e, [XHOptional] string? caption)
  {
    ShowError(extraInfo: null, owner, e, caption);
  }

  public static MessageBoxResult ShowError(
    [XHOptional] Window? owner
  , Exception e
  , [XHOptional] string? caption
  , MessageBoxButton button
  )
  {
    return ShowError(extraInfo: null, owner, e, caption, button);
  }

  public static MessageBoxResult ShowError(
    [XHOptional] Window? owner
  , Exception e
  , [XHOptional] string? caption
  , MessageBoxButton button
  , MessageBoxResult defaultResult
  )
  {
    return ShowError(extraInfo: null, owner, e, caption, button, defaultResult);
  }



  /// <summary>
  /// Caller's extraInfo wins whole; only a null one gets XHSounds.Error.
  /// </summary>
  public static void ShowError(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , string text
  )
  {
    ShowError(extraInfo, owner: null, text);
  }

  public static MessageBoxResult ShowError(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , string text
  , MessageBoxButton button
  )
  {
    return ShowError(extraInfo, owner: null, text, button);
  }

  public static MessageBoxResult ShowError(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , string text
  , MessageBoxButton button
  , MessageBoxResult defaultResult
  )
  {
    return ShowError(extraInfo, owner: null, text, button, defaultResult);
  }

  public static void ShowError(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , string text
  , [XHOptional] string? caption
  )
  {
    ShowError(extraInfo, owner: null, text, caption);
  }

  public static MessageBoxResult ShowError(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , string text
  , [XHOptional] string? caption
  , MessageBoxButton button
  )
  {
    return ShowError(extraInfo, owner: null, text, caption, button);
  }

  public static MessageBoxResult ShowError(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , string text
  , [XHOptional] string? caption
  , MessageBoxButton button
  , MessageBoxResult defaultResult
  )
  {
    return ShowError(extraInfo, owner: null, text, caption, button, defaultResult);
  }



  /// <summary>
  /// Converts the exception to text further down, without attaching it.
  /// </summary>
  public static void ShowError(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , Exception e
  )
  {
    ShowError(extraInfo, owner: null, e);
  }

  public static MessageBoxResult ShowError(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , Exception e
  , MessageBoxButton button
  )
  {
    return ShowError(extraInfo, owner: null, e, button);
  }

  /// <summary>
  /// Reaches the exception-attaching overload because defaultResult is given.
  /// </summary>
  public static MessageBoxResult ShowError(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , Exception e
  , MessageBoxButton button
  , MessageBoxResult defaultResult
  )
  {
    return ShowError(extraInfo, owner: null, e, button, defaultResult);
  }

  public static void ShowError(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , Exception e
  , [XHOptional] string? caption
  )
  {
    ShowError(extraInfo, owner: null, e, caption);
  }

  public static MessageBoxResult ShowError(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , Exception e
  , [XHOptional] string? caption
  , MessageBoxButton button
  )
  {
    return ShowError(extraInfo, owner: null, e, caption, button);
  }

  public static MessageBoxResult ShowError(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , Exception e
  , [XHOptional] string? caption
  , MessageBoxButton button
  , MessageBoxResult defaultResult
  )
  {
    return ShowError(extraInfo, owner: null, e, caption, button, defaultResult);
  }



  /// <summary>
  /// Owner given, caption left null so ErrorCaption applies.
  /// </summary>
  public static void ShowError(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , string text
  )
  {
    ShowError(extraInfo, owner, text, caption: null);
  }

  public static MessageBoxResult ShowError(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , Window? owner
  , string text
  , MessageBoxButton button
  )
  {
    return ShowError(extraInfo, owner, text, caption: null, button);
  }

  public static MessageBoxResult ShowError(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , Window? owner
  , string text
  , MessageBoxButton button
  , MessageBoxResult defaultResult
  )
  {
    return ShowError(extraInfo, owner, text, caption: null, button, defaultResult);
  }

  /// <summary>
  /// Picks MessageBoxButton.OK for the void error variants.
  /// </summary>
  public static void ShowError(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , string text
  , [XHOptional] string? caption
  )
  {
    ShowError(extraInfo, owner, text, caption, MessageBoxButton.OK);
  }

  /// <summary>
  /// Derives the default result from the buttons, so OK preselects OK.
  /// </summary>
  public static MessageBoxResult ShowError(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , string text
  , [XHOptional] string? caption
  , MessageBoxButton button
  )
  {
    return ShowError(
      extraInfo, owner, text, caption, button, DefaultResultFromButton(button)
    );
  }

  /// <summary>
  /// Every text and exception error overload, and ShowErrorFmt, ends here.
  /// </summary>
  public static MessageBoxResult ShowError(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , string text
  , [XHOptional] string? caption
  , MessageBoxButton button
  , MessageBoxResult defaultResult
  )
  {
    // The Hand icon is shared with ShowFailure. The defaults that differ are XHSounds.Error and
    // ErrorCaption.
    return
      ShowMessage(
        extraInfo ?? new XHShowMessageExtraInfo(XHSounds.Error), owner
      , text, caption ?? ErrorCaption, button, icon: MessageBoxImage.Hand
      , defaultResult
      );
  }

  /// <summary>
  /// Exception without a caption, heading to the text path.
  /// </summary>
  public static void ShowError(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , Exception e
  )
  {
    ShowError(extraInfo, owner, e, caption: null);
  }

  /// <summary>
  /// Explicit buttons but no defaultResult: the text path, with the exception not attached.
  /// </summary>
  public static MessageBoxResult ShowError(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , Exception e
  , MessageBoxButton button
  )
  {
    return ShowError(extraInfo, owner, e, caption: null, button);
  }

  /// <summary>
  /// Includes defaultResult, so the call reaches the null check and ProvideWithException.
  /// </summary>
  public static MessageBoxResult ShowError(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , Exception e
  , MessageBoxButton button
  , MessageBoxResult defaultResult
  )
  {
    return ShowError(
      extraInfo, owner, e, caption: null, button, defaultResult
    );
  }

  /// <summary>
  /// Calls GetErrorMessage and the text overload, so a ShowMessageBoxCallback receives the
  /// exception only if the caller's extraInfo already held it.
  /// </summary>
  public static void ShowError(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , Exception e
  , [XHOptional] string? caption
  )
  {
    // No null check on e runs in this method.
    ShowError(extraInfo, owner, XHException.GetErrorMessage(e), caption);
  }

  public static MessageBoxResult ShowError(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , Exception e
  , [XHOptional] string? caption
  , MessageBoxButton button
  )
  {
    return ShowError(extraInfo, owner, XHException.GetErrorMessage(e), caption, button);
  }

  /// <summary>
  /// The only ShowError overload that verifies and attaches the exception.
  /// </summary>
  public static MessageBoxResult ShowError(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , Exception e
  , [XHOptional] string? caption
  , MessageBoxButton button
  , MessageBoxResult defaultResult
  )
  {
    // Fails on a null exception before any message is built or any dialog step runs.
    XHArgChecking.VerifyNotNull(e);
    // The extraInfo from ProvideWithException replaces the caller's, so XHSounds.Error is
    // substituted only if it returns null.
    return ShowError(
      XHShowMessageExtraInfo.ProvideWithException(extraInfo, e), owner
    , XHException.GetErrorMessage(e), caption, button, defaultResult
    );
  }

#endregion



#region Deprecated exclamation methods

  /// <summary>
  /// Ends with an OK button, ExclamationCaption and XHSounds.Exclamation.
  /// </summary>
  public static void ShowExclamation(string text)
  {
    ShowExclamation(owner: null, text);
  }

  public static MessageBoxResult ShowExclamation(string text, MessageBoxButton button)
  {
    return ShowExclamation(owner: null, text, button);
  }

  public static MessageBoxResult ShowExclamation(
    string text
  , MessageBoxButton button
  , MessageBoxResult defaultResult
  )
  {
    return ShowExclamation(owner: null, text, button, defaultResult);
  }

  /// <summary>
  /// Resolves to the owner, text and caption overload below with a null owner.
  /// </summary>
  public static void ShowExclamation(string text, [XHOptional] string? caption)
  {
    ShowExclamation(owner: null, text, caption);
  }

  public static MessageBoxResult ShowExclamation(
    string text
  , [XHOptional] string? caption
  , MessageBoxButton button
  )
  {
    return ShowExclamation(owner: null, text, caption, button);
  }

  public static MessageBoxResult ShowExclamation(
    string text
  , [XHOptional] string? caption
  , MessageBoxButton button
  , MessageBoxResult defaultResult
  )
  {
    return ShowExclamation(owner: null, text, caption, button, defaultResult);
  }



  /// <summary>
  /// Joins the extraInfo chain with null, so the Exclamation sound is supplied.
  /// </summary>
  public static void ShowExclamation([XHOptional] Window? owner, string text)
  {
    ShowExclamation(extraInfo: null, owner, text);
  }

  public static MessageBoxResult ShowExclamation(
    [XHOptional] Window? owner
  , string text
  , MessageBoxButton button
  )
  {
    return ShowExclamation(extraInfo: null, owner, text, button);
  }

  public static MessageBoxResult ShowExclamation(
    [XHOptional] Window? owner
  , string text
  , MessageBoxButton button
  , MessageBoxResult defaultResult
  )
  {
    return ShowExclamation(extraInfo: null, owner, text, button, defaultResult);
  }

  /// <summary>
  /// The caption parameter here is declared non-nullable, but a null caption would still become
  /// ExclamationCaption further down.
  /// </summary>
  public static void ShowExclamation([XHOptional] Window? owner, string text, string caption)
  {
    ShowExclamation(extraInfo: null, owner, text, caption);
  }

  public static MessageBoxResult ShowExclamation(
    [XHOptional] Window? owner
  , string text
  , [XHOptional] string? caption
  , MessageBoxButton button
  )
  {
    return ShowExclamation(extraInfo: null, owner, text, caption, button);
  }

  /// <summary>
  /// Forwards every argument with extraInfo null.
  /// </summary>
  public static MessageBoxResult ShowExclamation(
    [XHOptional] Window? owner
  , string text
  , [XHOptional] string? caption
  , MessageBoxButton button
  , MessageBoxResult defaultResult
  )
  {
    return ShowExclamation(extraInfo: null, owner, text, caption, button, defaultResult);
  }

#endregion



#region Deprecated information methods

  /// <summary>
  /// Ends with an OK button, InformationCaption, the Asterisk icon and XHSounds.Information.
  /// </summary>
  public static void ShowInformation(string text)
  {
    ShowInformation(owner: null, text);
  }

  public static MessageBoxResult ShowInformation(string text, MessageBoxButton button)
  {
    return ShowInformation(owner: null, text, button);
  }

  public static MessageBoxResult ShowInformation(
    string text
  , MessageBoxButton button
  , MessageBoxResult defaultResult
  )
  {
    return ShowInformation(owner: null, text, button, defaultResult);
  }

  /// <summary>
  /// Caption given; a null caption becomes InformationCaption.
  /// </summary>
  public static void ShowInformation(string text, [XHOptional] string? caption)
  {
    ShowInformation(owner: null, text, caption);
  }

  public static MessageBoxResult ShowInformation(
    string text
  , [XHOptional] string? caption
  , MessageBoxButton button
  )
  {
    return ShowInformation(owner: null, text, caption, button);
  }

  public static MessageBoxResult ShowInformation(
    string text
  , [XHOptional] string? caption
  , MessageBoxButton button
  , MessageBoxResult defaultResult
  )
  {
    return ShowInformation(owner: null, text, caption, button, defaultResult);
  }



  /// <summary>
  /// Owner given, joining the extraInfo chain with null.
  /// </summary>
  public static void ShowInformation([XHOptional] Window? owner, string text)
  {
    ShowInformation(extraInfo: null, owner, text);
  }

  public static MessageBoxResult ShowInformation([XHOptional] Window? owner, string text, MessageBoxButton button)
  {
    return ShowInformation(extraInfo: null, owner, text, button);
  }

  public static MessageBoxResult ShowInformation(
    [XHOptional] Window? owner
  , string text
  , MessageBoxButton button
  , MessageBoxResult defaultResult
  )
  {
    return ShowInformation(extraInfo: null, owner, text, button, defaultResult);
  }

  public static void ShowInformation([XHOptional] Window? owner, string text, [XHOptional] string? caption)
  {
    ShowInformation(extraInfo: null, owner, text, caption);
  }

  public static MessageBoxResult ShowInformation(
    [XHOptional] Window? owner
  , string text
  , [XHOptional] string? caption
  , MessageBoxButton button
  )
  {
    return ShowInformation(extraInfo: null, owner, text, caption, button);
  }

  public static MessageBoxResult ShowInformation(
    [XHOptional] Window? owner
  , string text
  , [XHOptional] string? caption
  , MessageBoxButton button
  , MessageBoxResult defaultResult
  )
  {
    return ShowInformation(extraInfo: null, owner, text, caption, button, defaultResult);
  }



  /// <summary>
  /// Caller's extraInfo kept, with a null owner.
  /// </summary>
  public static void ShowInformation(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , string text
  )
  {
    ShowInformation(extraInfo, owner: null, text);
  }

  public static MessageBoxResult ShowInformation(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , string text
  , MessageBoxButton button
  )
  {
    return ShowInformation(extraInfo, owner: null, text, button);
  }

  public static MessageBoxResult ShowInformation(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , string text
  , MessageBoxButton button
  , MessageBoxResult defaultResult
  )
  {
    return ShowInformation(extraInfo, owner: null, text, button, defaultResult);
  }

  public static void ShowInformation(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , string text
  , [XHOptional] string? caption
  )
  {
    ShowInformation(extraInfo, owner: null, text, caption);
  }

  public static MessageBoxResult ShowInformation(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , string text
  , [XHOptional] string? caption
  , MessageBoxButton button
  )
  {
    return ShowInformation(extraInfo, owner: null, text, caption, button);
  }

  public static MessageBoxResult ShowInformation(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , string text
  , [XHOptional] string? caption
  , MessageBoxButton button
  , MessageBoxResult defaultResult
  )
  {
    return ShowInformation(extraInfo, owner: null, text, caption, button, defaultResult);
  }



  /// <summary>
  /// Owner given, caption left null for InformationCaption.
  /// </summary>
  public static void ShowInformation(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , string text
  )
  {
    ShowInformation(extraInfo, owner, text, caption: null);
  }

  public static MessageBoxResult ShowInformation(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , string text
  , MessageBoxButton button
  )
  {
    return ShowInformation(extraInfo, owner, text, caption: null, button);
  }

  public static MessageBoxResult ShowInformation(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , string text
  , MessageBoxButton button
  , MessageBoxResult defaultResult
  )
  {
    return ShowInformation(
      extraInfo, owner, text, caption: null, button, defaultResult
    );
  }

  /// <summary>
  /// Picks MessageBoxButton.OK for the void information variants.
  /// </summary>
  public static void ShowInformation(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , string text
  , [XHOptional] string? caption
  )
  {
    ShowInformation(
      extraInfo, owner, text, caption, MessageBoxButton.OK
    );
  }

  /// <summary>
  /// Derives the default result from the buttons.
  /// </summary>
  public static MessageBoxResult ShowInformation(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , string text, [XHOptional] string? caption
  , MessageBoxButton button
  )
  {
    return ShowInformation(
      extraInfo, owner, text, caption, button, DefaultResultFromButton(button)
    );
  }

  /// <summary>
  /// All ShowInformation and ShowInformationFmt overloads end here.
  /// </summary>
  public static MessageBoxResult ShowInformation(
    [XHOptional] XHShowMessageExtraInfo? extraInfo
  , [XHOptional] Window? owner
  , string text
  , [XHOptional] string? caption
  , MessageBoxButton button
  , MessageBoxResult defaultResult
  )
  {
    // Uses the Asterisk icon with XHSounds.Information unless the caller passes extraInfo. A null
    // caption becomes InformationCaption.
    return
      ShowMessage(
        extraInfo ?? new XHShowMessageExtraInfo(XHSounds.Information), owner
      , text, caption ?? InformationCaption, button, icon: MessageBoxImage.Asterisk
      , defaultResult
      );
  }

#endregion



#region Deprecated message methods

  /// <summary>
  /// Generic message without extraInfo: ShowMessage supplies the Default sound wrapper, so the
  /// sound follows the icon.
  /// </summary>
  public static void ShowMessage(
    string text
  , string caption
  , MessageBoxImage icon
  )
  {
    ShowMessage(owner: null, text, caption, icon);
  }

  /// <summary>
  /// Buttons and icon with a null owner; the default result comes from the buttons.
  /// </summary>
  public static MessageBoxResult ShowMessage(
    string text
  , [XHOptional] string? caption
  , MessageBoxButton button
  , MessageBoxImage icon
  )
  {
    return ShowMessage(owner: null, text, caption, button, icon);
  }

  public static MessageBoxResult ShowMessage(
    string text
  , [XHOptional] string? caption
  , MessageBoxButton button
  , MessageBoxImage icon
  , MessageBoxResult defaultResult
  )
  {
    return ShowMessage(owner: null, text, caption, button, icon, defaultResult);
  }



  /// <summary>
  /// Owner given; extraInfo null leads to the icon-based sound.
  /// </summary>
  public static void ShowMessage(
    [XHOptional] Window? owner
  , string text
  , [XHOptional] string? caption
  , MessageBoxImage icon
  )
  {
    ShowMessage(extraInfo: null, owner, text, caption, icon);
  }

  public static MessageBoxResult ShowMessage(
    [XHOptional] Window? owner
  , string text
  , [XHOptional] string? caption
  , MessageBoxButton button
  , MessageBoxImage icon
  )
  {
    return ShowMessage(extraInfo: null, owner, text, caption, button, icon);
  }

  /// <summary>
  /// Forwards every argument with extraInfo null. A null caption here gives the application title,
  /// since generic messages have no caption property.
  /// </summary>
  public static MessageBoxResult ShowMessage(
    [XHOptional] Window? owner
  , string text
  , [XHOptional] string? caption
  , MessageBoxButton button
  , MessageBoxImage icon
  , MessageBoxResult defaultResult
  )
  {
    // Reaches the seven-argument ShowMessage directly.
    return ShowMessage(
      extraInfo: null, owner, text, caption, button, icon, defaultResult
    );
  }

#endregion



#region Deprecated question methods

  /// <summary>
  /// Ends with an OK button, QuestionCaption, the Question icon and XHSounds.Question.
  /// </summary>
  public static void ShowQuestion(string text)
  {
    ShowQuestion(owner: null, text);
  }

  public static MessageBoxResult ShowQuestion(string text, MessageBoxButton button)
  {
    return ShowQuestion(owner: null, text, button);
  }

  public static MessageBoxResult ShowQuestion(
    string text
  , MessageBoxButton button
  , MessageBoxResult defaultResult
  )
  {
    return ShowQuestion(owner: null, text, button, defaultResult);
  }

  /// <summary>
  /// Caption given; a null caption becomes QuestionCaption.
  /// </summary>
  public static void ShowQuestion(string text, [XHOptional] string? caption)
  {
    ShowQuestion(owner: null, text, caption);
  }

  public static MessageBoxResult ShowQuestion(
    string text
  , [XHOptional] string? caption
  , MessageBoxButton button
  )
  {
    return ShowQuestion(owner: null, text, caption, button);
  }

  public static MessageBoxResult ShowQuestion(
    string text
  , [XHOptional] string? caption
  , MessageBoxButton button
  , MessageBoxResult defaultResult
  )
  {
    return ShowQuestion(owner: null, text, caption, button, defaultResult);
  }



  /// <summary>
  /// Owner given, joining the extraInfo chain with null.
  /// </summary>
  public static void ShowQuestion([XHOptional] Window? owner, string text)
  {
    ShowQuestion(extraInfo: null, owner, text);
  }

  public static MessageBoxResult ShowQuestion(
    [XHOptional] Window? owner
  , string text
  , MessageBoxButton button
  )
  {
    return ShowQuestion(extraInfo: null, owner, text, button);
  }

  public static MessageBoxResult ShowQuestion(
    [XHOptional] Window? owner
  , string text
  , MessageBoxButton button
  , MessageBoxResult defaultResult
  )
  {
    return ShowQuestion(extraInfo: null, owner, text, button, defaultResult);
  }

  /// <summary>
  /// The caption is declared non-nullable here; a null caption would still become QuestionCaption.
  /// </summary>
  public static void ShowQuestion([XHOptional] Window? owner, string text, string caption)
  {
    ShowQuestion(extraInfo: null, owner, text, caption);
  }

  public static MessageBoxResult ShowQuestion(
    [XHOptional] Window? owner
  , string text
  , [XHOptional] string? caption
  , MessageBoxButton button
  )
  {
    return ShowQuestion(extraInfo: null, owner, text, caption, button);
  }

  /// <summary>
  /// Forwards every argument with extraInfo null.
  /// </summary>
  public static MessageBoxResult ShowQuestion(
    [XHOptional] Window? owner
  , string text
  , [XHOptional] string? caption
  , MessageBoxButton button
  , MessageBoxResult defaultResult
  )
  {
    return ShowQuestion(extraInfo: null, owner, text, caption, button, defaultResult);
  }

#endregion



#region Deprecated warning methods

  /// <summary>
  /// Ends with an OK button, WarningCaption, the Exclamation icon and XHSounds.Warning.
  /// </summary>
  public static void ShowWarning(string text)
  {
    ShowWarning(owner: null, text);
  }

  public static MessageBoxResult ShowWarning(string text, MessageBoxButton button)
  {
    return ShowWarning(owner: null, text, button);
  }

  public static MessageBoxResult ShowWarning(
    string text
  , MessageBoxButton button
  , MessageBoxResult defaultResult
  )
  {
    return ShowWarning(owner: null, text, button, defaultResult);
  }

  /// <summary>
  /// Caption given; a null caption becomes WarningCaption.
  /// </summary>
  public static void ShowWarning(string text, [XHOptional] string? caption)
  {
    ShowWarning(owner: null, text, caption);
  }

  public static MessageBoxResult ShowWarning(
    string text
  , [XHOptional] string? caption
  , MessageBoxButton button
  )
  {
    return ShowWarning(owner: null, text, caption, button);
  }

  public static MessageBoxResult ShowWarning(
    string text
  , [XHOptional] string? caption
  , MessageBoxButton button
  , MessageBoxResult defaultResult
  )
  {
    return ShowWarning(owner: null, text, caption, button, defaultResult);
  }



  /// <summary>
  /// Owner given, joining the extraInfo chain with null.
  /// </summary>
  public static void ShowWarning([XHOptional] Window? owner, string text)
  {
    ShowWarning(extraInfo: null, owner, text);
  }

  public static MessageBoxResult ShowWarning(
    [XHOptional] Window? owner
  , string text
  , MessageBoxButton button
  )
  {
    return ShowWarning(extraInfo: null, owner, text, button);
  }

  public static MessageBoxResult ShowWarning(
    [XHOptional] Window? owner
  , string text
  , MessageBoxButton button
  , MessageBoxResult defaultResult
  )
  {
    return ShowWarning(extraInfo: null, owner, text, button, defaultResult);
  }

  /// <summary>
  /// Owner and caption, with extraInfo null.
  /// </summary>
  public static void ShowWarning([XHOptional] Window? owner, string text, [XHOptional] string? caption)
  {
    ShowWarning(extraInfo: null, owner, text, caption);
  }

  public static MessageBoxResult ShowWarning(
    [XHOptional] Window? owner
  , string text
  , [XHOptional] string? caption
  , MessageBoxButton button
  )
  {
    return ShowWarning(extraInfo: null, owner, text, caption, button);
  }

  /// <summary>
  /// Forwards every argument with extraInfo null, so the warning sound is supplied by ShowWarning.
  /// </summary>
  public static MessageBoxResult ShowWarning(
    [XHOptional] Window? owner
  , string text
  , [XHOptional] string? caption
  , MessageBoxButton button
  , MessageBoxResult defaultResult
  )
  {
    // Reaches the final ShowWarning, which supplies XHSounds.Warning because extraInfo is null
    // here.
    return ShowWarning(extraInfo: null, owner, text, caption, button, defaultResult);
  }

#endregion
}



}
