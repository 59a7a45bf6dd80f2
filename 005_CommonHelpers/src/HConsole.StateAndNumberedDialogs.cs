/*
 * Wraps a console that works in one of several modes (the standard application console, a proxy
 * fed through write callbacks, or a TextWriter) and guards mode-specific operations with Verify
 * methods that throw InvalidOperationException. Instance state is read and written under
 * _InstanceSyncRoot_, and the shared standard-console instance is created under _StaticSyncRoot_;
 * Monitor locks are reentrant, so locked properties can call other locked properties. Every
 * numbered-dialog overload funnels into one core overload. That overload validates its arguments,
 * gives each action a digit key, runs PerformDialog and maps the chosen index back to the digit
 * shown. Cancel-key handling prints a colored notice and beeps.
 */
namespace CommonHelpers
{
public partial class HConsole
{
	/// <summary>
	/// Proxy-mode constructor. Both write callbacks must be set, otherwise HNullValueException is
	/// thrown before any state is stored. The proxy's starting foreground color is kept in its own
	/// field, so later ForegroundColor reads and writes in proxy mode work on that field rather
	/// than on the real console.
	/// </summary>
	public HConsole (
		HProxyConsoleSettings proxySettings )
	{
		HArgChecking.VerifyNotNull( proxySettings );

		if ( proxySettings.WriteCallback == null || proxySettings.WriteLineCallback == null )
			throw new HNullValueException( );

		// CorrectProperties runs only after the mode-defining field is assigned, inside the same
		// lock, so it already sees the chosen mode.
		lock ( _InstanceSyncRoot_ ) {
			_ProxySettings_ = proxySettings;
			_ProxyForegroundColor_ = proxySettings.ForegroundColor;

			CorrectProperties( );
		}
	}

	/// <summary>
	/// TextWriter-mode constructor. Setting _TextWriter_ is what makes IsInTextWriterMode true, and
	/// ForegroundColor then refuses to work.
	/// </summary>
	public HConsole (
		System.IO.TextWriter writer )
	{
		HArgChecking.VerifyNotNull( writer );

		lock ( _InstanceSyncRoot_ ) {
			_TextWriter_ = writer;

			CorrectProperties( );
		}
	}

	/// <summary>
	/// Available only in proxy mode; in any other mode VerifyReliesOnProxy throws
	/// InvalidOperationException. The value returned comes from Duplicate on the stored settings.
	/// </summary>
	public HProxyConsoleSettings GetProxySettings (
		)
	{
		lock ( _InstanceSyncRoot_ ) {
			VerifyReliesOnProxy( );
			return ( _ProxySettings_.Duplicate( ) );
		}
	}

	/// <summary>
	/// Lazily creates the shared standard-console instance. Repeated calls are harmless because the
	/// null check and the creation both happen under the static lock.
	/// </summary>
	public static void InitializeStdAppConWrapper (
		)
	{
		lock ( _StaticSyncRoot_ ) {
			if ( _StdConIO_ == null ) {
				_StdConIO_ = new HConsole( );
			}
		}
	}

	/// <summary>
	/// Reads IsOnStdOutput, which takes the instance lock, and throws the shared
	/// not-on-standard-console exception when false.
	/// </summary>
	public void VerifyOnStdAppConsole (
		)
	{
		if ( !IsOnStdOutput )
			throw InvOpException_NotOnStdAppConsole;
	}

	public void VerifyInNativeVisualMode (
		)
	{
		if ( !IsInNativeVisualMode )
			throw new System.InvalidOperationException(
				"Requested console operation requires visual mode." );
	}

	public void VerifyReliesOnProxy (
		)
	{
		if ( !ReliesOnProxy )
			throw new System.InvalidOperationException(
				"Requested console operation requires proxy mode." );
	}

	public void VerifyInTextWriterMode (
		)
	{
		if ( !IsInTextWriterMode )
			throw new System.InvalidOperationException(
				"Requested console operation requires text writer mode." );
	}

	public void VerifyNotInStdOutputBackground (
		)
	{
		if ( IsInStdOutputBackground )
			throw new System.InvalidOperationException(
				"Requested console operation is not supported in std-output background." );
	}

	public void VerifyNotInTextWriterMode (
		)
	{
		if ( IsInTextWriterMode )
			throw new System.InvalidOperationException(
				"Requested console operation is not supported in text writer mode." );
	}

	/// <summary>
	/// In native visual mode this moves the real cursor. In every mode it records the column in
	/// CursorLeft_Calculated, so code in the other modes can still track the column it has reached.
	/// </summary>
	public void SetCursorLeftAndCalculated (
		int cursorLeft )	//  not verifying std attachment
	{
		if ( IsInNativeVisualMode )
			System.Console.CursorLeft = cursorLeft;

		CursorLeft_Calculated = cursorLeft;
	}

	/// <summary>
	/// Returns false without throwing when not in native visual mode or when the system menu handle
	/// is zero. WindowHandle throws if no console window exists.
	/// </summary>
	public bool DeleteSystemMenuCloseItem (
		)
	{
		if ( !IsInNativeVisualMode )
			return ( false );

		System.IntPtr hSysMenu = Win32_Console.GetSystemMenu( WindowHandle, bRevert: false );
		if ( hSysMenu == System.IntPtr.Zero )
			return ( false );

		// Removes the Close command from the console window's system menu, matched by command id
		// (MF_BYCOMMAND) rather than by position.
		if ( !Win32_Console.DeleteMenu( hSysMenu, uPosition: Win32_Console.SC_CLOSE, uFlags: Win32_Console.MF_BYCOMMAND ) ) {

			// When DeleteMenu fails, a last-error code of zero is reported as a plain false, and
			// any other code becomes an exception built from that error.
			if ( HWin32Error.LastErrorCode == 0 )
				return ( false );
			else
				throw HWin32Error.CreateExceptionFromLastError( );
		}

		return ( true );
	}

	/// <summary>
	/// Serializes cancel notices so two cancel events cannot interleave their output. It is
	/// separate from _InstanceSyncRoot_ so that a cancel notice can go ahead even when the instance
	/// lock is busy.
	/// </summary>
	private readonly object
								_CancellationSyncObject_ = new object( );

	/// <summary>
	/// Guards all per-instance state read and written through the properties below.
	/// </summary>
	private readonly object
								_InstanceSyncRoot_ = new object( );

	/// <summary>
	/// Initial values of the per-instance presentation settings: glyphs, colors, sizes and format
	/// strings. The nullable colors allow a setting to be null, as
	/// _ListItemNumberValueSeparatorColor_ is.
	/// </summary>
	private string
		_CancellationFormatString_ = "* {0} ...";
	private System.Nullable<System.ConsoleColor>
		_CancellationColor_ = System.ConsoleColor.Red;
	private int	_CancellationBeepFrequency_ = 880;
	private int	_CancellationBeepDuration_ = 500;

	private bool	_ExactDisplaying_ = _ExactDisplayingDefault_;
	private bool	_UsePendingNewLine_ = _UsePendingNewLineDefault_;
	private bool	_AutoFlushTextWriter_ = _AutoFlushTextWriterDefault_;

	private char	_BulletChar_ = '*';
	private char	_DashChar_ = '─';
	private char	_NonDisplayableSubstChar_ = '?';
	private char	_InformationCaptionChar_ = '▬';
	private char	_ArrowedCaptionDashChar_ = '─';
	private char	_ArrowedCaptionPointerChar_ = '►';
	private char	_DialogCaptionChar_ = '▀';
	private char	_ListItemBulletChar_ = '♦';
	private char	_ListItemDashChar_ = '─';
	private char	_HeaderFooterChar_ = '░';
	private char	_ShallowHeaderFooterChar_ = '∙';
	private char	_TitleHeaderFooterChar_ = '░';
	private char	_SplitterChar_ = '─';
	private char	_DoubleSplitterChar_ = '═';
	private char	_ShallowSplitterChar_ = '-';
	private char	_ShallowDoubleSplitterChar_ = '=';
	private char	_InputArrowDashChar_ = '═';
	private char	_InputArrowPointerChar_ = '►';
	private char	_InputPasswordChar_ = '■';

	private System.Nullable<System.ConsoleColor>
		_NormalColor_ = System.ConsoleColor.Gray,
		_FaintColor_ = System.ConsoleColor.DarkGray,
		_IntensiveColor_ = System.ConsoleColor.White,
		_ImportantColor_ = System.ConsoleColor.Yellow,
		_ExpressiveColor_ = System.ConsoleColor.Yellow,
		_ExclamationColor_ = System.ConsoleColor.Magenta,
		_InformationColor_ = System.ConsoleColor.Cyan,
		_WarningColor_ = System.ConsoleColor.Yellow,
		_ErrorColor_ = System.ConsoleColor.Red,
		_SuccessColor_ = System.ConsoleColor.Green,
		_OperationColor_ = System.ConsoleColor.White,
		_InformationCaptionColor_ = System.ConsoleColor.Cyan,
		_ArrowedCaptionColor_ = System.ConsoleColor.White,
		_ArrowedCaptionArrowColor_ = System.ConsoleColor.Gray,
		_FeaturedInscriptionColor_ = System.ConsoleColor.Magenta,
		_HeaderFooterColor_ = System.ConsoleColor.Gray,
		_ShallowHeaderFooterColor_ = System.ConsoleColor.Gray,
		_TitleHeaderFooterColor_ = System.ConsoleColor.White,
		_SplitterColor_ = System.ConsoleColor.Gray,
		_ShallowSplitterColor_ = System.ConsoleColor.DarkGray,
		_ListItemCaptionColor_ = System.ConsoleColor.White,
		_ListItemValueColor_ = System.ConsoleColor.Yellow,
		_ListItemBulletColor_ = System.ConsoleColor.DarkGray,
		_ListItemPairLigamentColor_ = System.ConsoleColor.Gray,
		_ListItemDashColor_ = System.ConsoleColor.DarkGray,
		_ListItemEquationLigamentColor_ = System.ConsoleColor.DarkGray,
		_ListItemNumberColor_ = System.ConsoleColor.Yellow,
		_ListItemNumberedValueColor_ = System.ConsoleColor.White,
		_ListItemNumberValueSeparatorColor_ = null,
		_DialogCaptionColor_ = System.ConsoleColor.White,
		_DialogKeyColor_ = System.ConsoleColor.Yellow,
		_DialogKeyDisablingColor_ = System.ConsoleColor.DarkGray,
		_DialogDashColor_ = System.ConsoleColor.Gray,
		_DialogActionColor_ = System.ConsoleColor.White,
		_DialogCancelActionColor_ = System.ConsoleColor.DarkGray,
		_DialogPromptColor_ = System.ConsoleColor.White,
		_InputCaptionColor_ = System.ConsoleColor.White,
		_InputForegroundColor_ = System.ConsoleColor.White,
		_InputBackgroundColor_ = System.ConsoleColor.DarkCyan,
		_InputArrowColor_ = System.ConsoleColor.Gray;

	private int	_NormalWidth_ = 100;
	private int	_NormalHeight_ = 50;
	private int	_LongDashLength_ = 2;
	private int	_ArrowedCaptionDashMinLength_ = 2;
	private int	_HeaderFooterPaddingWidth_ = 2;
	private int	_InputArrowDashMinLength_ = 2;
	private int	_WaitInputPollingPause_ = 10;

	/// <summary>
	/// Format strings keep a {0} placeholder to be filled later.
	/// </summary>
	private string
		_OperationFormatString_ = "* {0} ... ",
		_DialogPromptString_ = "► . . . ",
		_DialogPromptFormatString_ = "► {0} . . . ",
		_FeaturedInscriptionFormatString_ = string.Format( "{1}{1}{1} {0} {1}{1}{1}", "{0}", '■' ),
		_ListItemPairSingleLigament_ = ": ",
		_ListItemPairMultipleLigament_ = " : ",
		_ListItemEquationLigament_ = " = ",
		_ListItemNumberValueSeparator_ = ") ";

	/// <summary>
	/// Overload without insertBlankLine. It passes false and forwards everything else, including
	/// the caller's cancelKey, to the core overload.
	/// </summary>
	public int PerformNumberedDialog (
		string	caption,
		string	zeroAction,
		bool	placeZeroActionDown,
		string []	actions,
		bool []	enablings,
		string	cancelAction,
		System.ConsoleKey	cancelKey )
	{
		return ( PerformNumberedDialog(
			false, caption, zeroAction, placeZeroActionDown, actions, enablings,
			cancelAction, cancelKey ) );
	}

	public int PerformNumberedDialog (
		string	caption,
		string	zeroAction,
		bool	placeZeroActionDown,
		string []	actions,
		bool []	enablings,
		string	cancelAction,
		System.ConsoleKey	cancelKey,
		System.ConsoleModifiers	cancelModifiers )
	{
		return ( PerformNumberedDialog(
			false, caption, zeroAction, placeZeroActionDown, actions, enablings,
			cancelAction, cancelKey, cancelModifiers ) );
	}

	/// <summary>
	/// The overloads from here up to the core pass null for each argument they omit: zeroAction,
	/// cancelAction or enablings. An omitted placeZeroActionDown becomes false, which puts a given
	/// zero action first. An omitted cancelModifiers becomes 0.
	/// </summary>
	public int PerformNumberedDialog (
		bool 		insertBlankLine,
		string	caption,
		string	[]	actions,
		bool 	[]	enablings )
	{
		return ( PerformNumberedDialog(
			insertBlankLine, caption, actions, enablings, cancelAction: null ) );
	}

	public int PerformNumberedDialog (
		bool 	insertBlankLine,
		string	caption,
		string	[]	actions,
		bool 	[]	enablings,
		string	cancelAction )
	{
		// cancelKey is derived from cancelAction: Escape when an action is given and 0 when it is
		// null. Either way the pairing rule checked in the core overload is met.
		return ( PerformNumberedDialog(
			insertBlankLine, caption, zeroAction: null, actions, enablings,
			cancelAction, cancelKey: ( cancelAction == null ? 0 : System.ConsoleKey.Escape ) ) );
	}

	public int PerformNumberedDialog (
		bool 	insertBlankLine,
		string	caption,
		string	[]	actions,
		bool 	[]	enablings,
		string	cancelAction,
		System.ConsoleKey cancelKey )
	{
		return ( PerformNumberedDialog(
			insertBlankLine, caption, zeroAction: null, actions, enablings,
			cancelAction, cancelKey ) );
	}

	public int PerformNumberedDialog (
		bool 	insertBlankLine,
		string	caption,
		string	[]	actions,
		bool 	[]	enablings,
		string	cancelAction,
		System.ConsoleKey cancelKey,
		System.ConsoleModifiers cancelModifiers )
	{
		return ( PerformNumberedDialog(
			insertBlankLine, caption, zeroAction: null, actions, enablings,
			cancelAction, cancelKey, cancelModifiers ) );
	}

	public int PerformNumberedDialog (
		bool 	insertBlankLine,
		string	caption,
		string	zeroAction,
		string	[]	actions,
		bool 	[]	enablings )
	{
		// With no cancel action, cancelKey 0 is passed, because the core overload rejects a key
		// without an action.
		return ( PerformNumberedDialog(
			insertBlankLine, caption, zeroAction, placeZeroActionDown: false, actions, enablings,
			cancelAction: null, cancelKey: 0 ) );
	}

	public int PerformNumberedDialog (
		bool 	insertBlankLine,
		string	caption,
		string	zeroAction,
		string	[]	actions,
		bool 	[]	enablings,
		string	cancelAction )
	{
		return ( PerformNumberedDialog(
			insertBlankLine, caption, zeroAction, placeZeroActionDown: false, actions, enablings,
			cancelAction, cancelKey: ( cancelAction == null ? 0 : System.ConsoleKey.Escape ) ) );
	}

	public int PerformNumberedDialog (
		bool 	insertBlankLine,
		string	caption,
		string	zeroAction,
		string	[]	actions,
		bool 	[]	enablings,
		string	cancelAction,
		System.ConsoleKey cancelKey )
	{
		return ( PerformNumberedDialog(
			insertBlankLine, caption, zeroAction, placeZeroActionDown: false, actions, enablings,
			cancelAction, cancelKey ) );
	}

	public int PerformNumberedDialog (
		bool 	insertBlankLine,
		string	caption,
		string	zeroAction,
		string	[]	actions,
		bool 	[]	enablings,
		string	cancelAction,
		System.ConsoleKey cancelKey,
		System.ConsoleModifiers cancelModifiers )
	{
		return ( PerformNumberedDialog(
			insertBlankLine, caption, zeroAction, placeZeroActionDown: false, actions, enablings,
			cancelAction, cancelKey, cancelModifiers ) );
	}

	public int PerformNumberedDialog (
		bool 	insertBlankLine,
		string	caption,
		string	zeroAction,
		bool	placeZeroActionDown,
		string	[]	actions,
		bool 	[]	enablings )
	{
		return ( PerformNumberedDialog(
			insertBlankLine, caption, zeroAction, placeZeroActionDown, actions, enablings,
			cancelAction: null, cancelKey: 0 ) );
	}

	public int PerformNumberedDialog (
		bool 	insertBlankLine,
		string	caption,
		string	zeroAction,
		bool	placeZeroActionDown,
		string	[]	actions,
		bool 	[]	enablings,
		string	cancelAction )
	{
		return ( PerformNumberedDialog(
			insertBlankLine, caption, zeroAction, placeZeroActionDown, actions, enablings,
			cancelAction, cancelKey: ( cancelAction == null ? 0 : System.ConsoleKey.Escape ) ) );
	}

	public int PerformNumberedDialog (
		bool 	insertBlankLine,
		string	caption,
		string	zeroAction,
		bool	placeZeroActionDown,
		string	[]	actions,
		bool 	[]	enablings,
		string	cancelAction,
		System.ConsoleKey cancelKey )
	{
		// Passes 0 for cancelModifiers, so cancellation is triggered by the bare key.
		return ( PerformNumberedDialog ( insertBlankLine, caption,
			zeroAction, placeZeroActionDown, actions, enablings, cancelAction, cancelKey, 0 ) );
	}

	/// <summary>
	/// Core numbered dialog. Returns the digit of the chosen action, so 0 means the zero action, or
	/// a negative value passed through from PerformDialog. Actions take keys 1..n in order; an
	/// optional zero action takes key 0 and is shown first, or last when placeZeroActionDown is
	/// set.
	/// </summary>
	public int PerformNumberedDialog (
		bool 	insertBlankLine,
		string	caption,
		string	zeroAction,
		bool	placeZeroActionDown,
		string	[]	actions,
		bool 	[]	enablings,
		string	cancelAction,
		System.ConsoleKey cancelKey,
		System.ConsoleModifiers cancelModifiers )
	{
		HArgChecking.VerifyNotNull( caption );
		// A null actions array or any null element is rejected here. An empty array is caught by
		// the count check below.
		HArgChecking.VerifyNotNulls( actions );	//  may result with empty array

		// Rules enforced here. placeZeroActionDown needs a zeroAction. A cancelAction needs a
		// nonzero cancelKey, and with no cancelAction both the key and the modifiers must be 0.
		// When enablings is given, its length must equal the caller's actions count, counted
		// before the zero action is added.
		if ( (zeroAction == null && placeZeroActionDown) ||
				!( (cancelAction != null && cancelKey != 0) ||
					(cancelAction == null && cancelKey == 0 && cancelModifiers == 0) ) ||
				(enablings != null && (enablings.Length != actions.Length)) )

			throw HArgChecking.ArgumentException_IncorrectArguments;

		int nActualActions = actions.Length;

		// At most nine ordinary actions, because they use the single digit keys 1 through 9; the
		// error message states the range as 1..9.
		if ( !HOps.IsBetween( nActualActions, 1, 9 ) )
			throw HArgumentOutOfRangeExceptionCreator.Create( "Numbered dialog actions count must be within 1..9." );

		// Keeps the count of ordinary actions. nActualActions then grows by one for the zero
		// action, so it becomes the length of both the key array and the extended action array.
		int nActionsCountWithoutZeroAction = nActualActions;

		if ( zeroAction != null )
			++ nActualActions;

		bool isZeroActionFirst = ( zeroAction != null && !placeZeroActionDown ) ;

		System.ConsoleKey [] actual_keys = new System.ConsoleKey [nActualActions] ;

		// Example: actions {"A","B"} with zeroAction "Z". Placed first, this gives actions
		// {"Z","A","B"} and keys {D0,D1,D2}. Placed down, it gives actions {"A","B","Z"} and keys
		// {D1,D2,D0}.
		if ( zeroAction != null ) {
			actions = isZeroActionFirst ?
				HArray.Prefix( actions, zeroAction ) :
				HArray.Append( actions, zeroAction ) ;

			int iZeroKey = isZeroActionFirst ? 0 : checked(nActualActions-1);

			actual_keys[iZeroKey] = System.ConsoleKey.D0 ;
			actions[iZeroKey] = zeroAction;
		}

		// Ordinary actions get D1, D2, … in order, shifted one slot to the right when the zero
		// action occupies index 0.
		for ( int i=0, x=0 ; i < nActionsCountWithoutZeroAction ; ++i, ++x )
			checked { actual_keys[i+(isZeroActionFirst?1:0)] = System.ConsoleKey.D1 + x ; }

		int nDialogResult = PerformDialog(
			insertBlankLine, caption, actions, enablings, actual_keys, cancelAction, cancelKey, cancelModifiers ) ;

		// Negative results are returned unchanged. Otherwise the index picked in the display order
		// is turned back into the digit the user saw.
		if ( nDialogResult < 0 )
			return ( nDialogResult );
		else if ( placeZeroActionDown )
			return ( nDialogResult < checked(nActualActions-1) ? checked(nDialogResult+1) : 0 );
		else
			return ( isZeroActionFirst ? nDialogResult : checked(nDialogResult+1) );
	}

	//	---

	public int PerformNumberedDialog (
		string	caption,
		string	[]	actions )
	{
		// The overloads below have no enablings parameter. The core then gets enablings null and
		// skips the length check against actions.
		return ( PerformNumberedDialog( insertBlankLine: false, caption, actions ) );
	}

	public int PerformNumberedDialog (
		string	caption,
		string	[]	actions,
		string	cancelAction )
	{
		// Escape is chosen as the cancel key only when a cancelAction is supplied, which meets the
		// core's rule that a key and an action come together.
		return ( PerformNumberedDialog( insertBlankLine: false, caption, actions,
			cancelAction, cancelKey: ( cancelAction == null ? 0 : System.ConsoleKey.Escape ) ) );
	}

	public int PerformNumberedDialog (
		string	caption,
		string	[]	actions,
		string	cancelAction,
		System.ConsoleKey cancelKey )
	{
		return ( PerformNumberedDialog( insertBlankLine: false, caption, actions,
			cancelAction, cancelKey ) );
	}

	public int PerformNumberedDialog (
		string	caption,
		string	[]	actions,
		string	cancelAction,
		System.ConsoleKey cancelKey,
		System.ConsoleModifiers cancelModifiers )
	{
		return ( PerformNumberedDialog( insertBlankLine: false, caption, actions,
			cancelAction, cancelKey, cancelModifiers ) );
	}

	public int PerformNumberedDialog (
		string	caption,
		string	zeroAction,
		string	[]	actions )
	{
		return ( PerformNumberedDialog( insertBlankLine: false, caption, zeroAction,
			actions ) );
	}

	public int PerformNumberedDialog (
		string	caption,
		string	zeroAction,
		string	[]	actions,
		string	cancelAction )
	{
		return ( PerformNumberedDialog( insertBlankLine: false, caption, zeroAction,
			actions, cancelAction ) );
	}

	public int PerformNumberedDialog (
		string	caption,
		string	zeroAction,
		string	[]	actions,
		string	cancelAction,
		System.ConsoleKey cancelKey )
	{
		return ( PerformNumberedDialog( insertBlankLine: false, caption, zeroAction,
			actions, cancelAction, cancelKey ) );
	}

	public int PerformNumberedDialog (
		string	caption,
		string	zeroAction,
		string	[]	actions,
		string	cancelAction,
		System.ConsoleKey cancelKey,
		System.ConsoleModifiers cancelModifiers )
	{
		return ( PerformNumberedDialog( insertBlankLine: false, caption, zeroAction,
			actions, cancelAction, cancelKey, cancelModifiers ) );
	}

	public int PerformNumberedDialog (
		string	caption,
		string	zeroAction,
		bool	placeZeroActionDown,
		string	[]	actions )
	{
		return ( PerformNumberedDialog( insertBlankLine: false, caption, zeroAction,
			placeZeroActionDown, actions ) );
	}

	public int PerformNumberedDialog (
		string	caption,
		string	zeroAction,
		bool	placeZeroActionDown,
		string	[]	actions,
		string	cancelAction )
	{
		return ( PerformNumberedDialog( insertBlankLine: false, caption, zeroAction,
			placeZeroActionDown, actions, cancelAction ) );
	}

	public int PerformNumberedDialog (
		string	caption,
		string	zeroAction,
		bool	placeZeroActionDown,
		string	[]	actions,
		string	cancelAction,
		System.ConsoleKey cancelKey )
	{
		return ( PerformNumberedDialog( insertBlankLine: false, caption, zeroAction,
			placeZeroActionDown, actions, cancelAction, cancelKey ) );
	}

	public int PerformNumberedDialog (
		string	caption,
		string	zeroAction,
		bool	placeZeroActionDown,
		string	[]	actions,
		string	cancelAction,
		System.ConsoleKey cancelKey,
		System.ConsoleModifiers cancelModifiers )
	{
		return ( PerformNumberedDialog ( insertBlankLine: false, caption, zeroAction,
			placeZeroActionDown, actions, cancelAction, cancelKey, cancelModifiers ) );
	}

	//	---

	public int PerformNumberedDialog (
		bool insertBlankLine,
		string	caption,
		string	[]	actions )
	{
		return ( PerformNumberedDialog( insertBlankLine, caption, actions, enablings: null ) );
	}

	public int PerformNumberedDialog (
		bool insertBlankLine,
		string	caption,
		string	[]	actions,
		string	cancelAction )
	{
		return ( PerformNumberedDialog( insertBlankLine, caption, actions, enablings: null,
			cancelAction ) );
	}

	public int PerformNumberedDialog (
		bool insertBlankLine,
		string	caption,
		string	[]	actions,
		string	cancelAction,
		System.ConsoleKey cancelKey )
	{
		return ( PerformNumberedDialog( insertBlankLine, caption, actions, enablings: null,
			cancelAction, cancelKey ) );
	}

	public int PerformNumberedDialog (
		bool insertBlankLine,
		string	caption,
		string	[]	actions,
		string	cancelAction,
		System.ConsoleKey cancelKey,
		System.ConsoleModifiers cancelModifiers )
	{
		return ( PerformNumberedDialog( insertBlankLine, caption, actions, enablings: null,
			cancelAction, cancelKey, cancelModifiers ) );
	}

	public int PerformNumberedDialog (
		bool insertBlankLine,
		string	caption,
		string	zeroAction,
		string	[]	actions )
	{
		return ( PerformNumberedDialog( insertBlankLine, caption, zeroAction, actions, enablings: null ) );
	}

	public int PerformNumberedDialog (
		bool insertBlankLine,
		string	caption,
		string	zeroAction,
		string	[]	actions,
		string	cancelAction )
	{
		return ( PerformNumberedDialog( insertBlankLine, caption, zeroAction, actions, enablings: null,
			cancelAction ) );
	}

	public int PerformNumberedDialog (
		bool insertBlankLine,
		string	caption,
		string	zeroAction,
		string	[]	actions,
		string	cancelAction,
		System.ConsoleKey cancelKey )
	{
		return ( PerformNumberedDialog( insertBlankLine, caption, zeroAction, actions, enablings: null,
			cancelAction, cancelKey ) );
	}

	public int PerformNumberedDialog (
		bool insertBlankLine,
		string	caption,
		string	zeroAction,
		string	[]	actions,
		string	cancelAction,
		System.ConsoleKey cancelKey,
		System.ConsoleModifiers cancelModifiers )
	{
		return ( PerformNumberedDialog( insertBlankLine, caption, zeroAction, actions, enablings: null,
			cancelAction, cancelKey, cancelModifiers ) );
	}

	public int PerformNumberedDialog (
		bool insertBlankLine,
		string	caption,
		string	zeroAction,
		bool	placeZeroActionDown,
		string	[]	actions )
	{
		return ( PerformNumberedDialog( insertBlankLine, caption, zeroAction, placeZeroActionDown,
			actions, enablings: null ) );
	}

	public int PerformNumberedDialog (
		bool insertBlankLine,
		string	caption,
		string	zeroAction,
		bool	placeZeroActionDown,
		string	[]	actions,
		string	cancelAction )
	{
		return ( PerformNumberedDialog( insertBlankLine, caption, zeroAction, placeZeroActionDown,
			actions, enablings: null, cancelAction ) );
	}

	public int PerformNumberedDialog (
		bool insertBlankLine,
		string	caption,
		string	zeroAction,
		bool	placeZeroActionDown,
		string	[]	actions,
		string	cancelAction,
		System.ConsoleKey cancelKey )
	{
		return ( PerformNumberedDialog( insertBlankLine, caption, zeroAction, placeZeroActionDown,
			actions, enablings: null, cancelAction, cancelKey ) );
	}

	public int PerformNumberedDialog (
		bool insertBlankLine,
		string	caption,
		string	zeroAction,
		bool	placeZeroActionDown,
		string	[]	actions,
		string	cancelAction,
		System.ConsoleKey cancelKey,
		System.ConsoleModifiers cancelModifiers )
	{
		return ( PerformNumberedDialog ( insertBlankLine, caption, zeroAction, placeZeroActionDown,
			actions, enablings: null, cancelAction, cancelKey, cancelModifiers ) );
	}

				//	Standard application console

	#region -Standard application console trampoline ("cancel", dialogs)
	[System.ComponentModel.DefaultValue( false )]
	public bool HandlesCancelEvent {
		// Read under the instance lock.
		get
			{
				lock ( _InstanceSyncRoot_ )
					return ( _HandlesCancelEvent_ ) ;
			}
		// Setting this requires the standard application console, even when the value does not
		// change. The handler is attached or detached only when the value actually changes, so it
		// is never subscribed twice or removed when absent.
		set
			{
				lock ( _InstanceSyncRoot_ ) {

					VerifyOnStdAppConsole( ) ;

					if ( value && !_HandlesCancelEvent_ )
						System.Console.CancelKeyPress +=
							CancelEvent_Handler ;
					else if ( !value && _HandlesCancelEvent_ )
						System.Console.CancelKeyPress -=
							CancelEvent_Handler ;

					_HandlesCancelEvent_ = value ;
				}
			}
	}

	/// <summary>
	/// Prints the cancellation notice to the real console. A blank line comes first, then the
	/// message in CancellationColor when one is set, then the colors are reset and a beep is tried.
	/// </summary>
	public void ProcessCancelEvent ( )
	{
		// The field is read directly, without the instance lock, so this check cannot wait on the
		// instance lock.
		if ( !_IsOnStdOutput_ )		//	.IsOnStdOutput might require synchronization
			throw InvOpException_NotOnStdAppConsole ;

		lock ( _CancellationSyncObject_ ) {
			// Waits at most 100 ms for the instance lock and continues whether or not it was
			// acquired, so another thread holding that lock cannot block the cancel notice for
			// long.
			System.Threading.Monitor.TryEnter( _InstanceSyncRoot_, millisecondsTimeout: 100 );

			// Colors are reset first so the blank line and the notice do not inherit whatever
			// color was active when the cancel key was pressed.
			System.Console.ResetColor( );
			System.Console.WriteLine( );

			if ( CancellationColor != null )
				System.Console.ForegroundColor = CancellationColor.Value ;

			System.Console.WriteLine( CancellationFormatString, CancellationMessage );

			System.Console.ResetColor( );

			TryBeep( CancellationBeepFrequency, CancellationBeepDuration );
		}
	}

	/// <summary>
	/// Leaves e.Cancel at its default of false, so after the notice the runtime goes on with the
	/// normal Ctrl+C handling, which ends the process.
	/// </summary>
	private void CancelEvent_Handler (
		object sender, System.ConsoleCancelEventArgs e ) {
		ProcessCancelEvent( );
	}

	public bool IsOnStdOutput {
		get {
			lock ( _InstanceSyncRoot_ )
				return ( _IsOnStdOutput_ ) ;
		}
	}

	public bool IsInNativeVisualMode {
		get {
			lock ( _InstanceSyncRoot_ )
				return ( _IsInNativeVisualMode_ ) ;
		}
	}

	/// <summary>
	/// True when output goes to the standard console but native visual features such as colors are
	/// not available. It reads two locked properties one after the other.
	/// </summary>
	public bool IsInStdOutputBackground {
		get {
				return ( IsOnStdOutput && !IsInNativeVisualMode ) ;
			}
	}
	#endregion

	#region -Member fields
	/// <summary>
	/// Proxy mode is marked by stored settings that are not null, just as text-writer mode is
	/// marked by a writer that is not null.
	/// </summary>
	public bool ReliesOnProxy {
		get { lock ( _InstanceSyncRoot_ ) {
				return ( _ProxySettings_ != null ) ; } }
	}

	public bool IsInTextWriterMode {
		get { lock ( _InstanceSyncRoot_ ) {
				return ( _TextWriter_ != null ) ; } }
	}

	public System.IO.TextWriter TextWriter {
		get { lock ( _InstanceSyncRoot_ ) {
				return ( _TextWriter_ ) ; } }
	}

	/// <summary>
	/// Requires native visual mode. A zero handle from GetConsoleWindow is turned into an exception
	/// instead of being returned.
	/// </summary>
	public System.IntPtr WindowHandle {
		get { VerifyInNativeVisualMode( );
			System.IntPtr hWnd = Win32_Console.GetConsoleWindow( );
			if ( hWnd == System.IntPtr.Zero )
				throw HWin32Error.CreateOpFailedException( "GetConsoleWindow" );
			return ( hWnd ); }
	}

	/// <summary>
	/// In native visual mode this is the width captured in _InitialWidth_, not the live window
	/// width; in other modes it is NormalWidth.
	/// </summary>
	public int Width { get { lock ( _InstanceSyncRoot_ ) {
							return ( IsInNativeVisualMode
										? _InitialWidth_
										: NormalWidth ) ; } } }

	/// <summary>
	/// Caps the width at NormalWidth. For example, an initial width of 120 with NormalWidth 100
	/// gives 100, and an initial width of 80 gives 80.
	/// </summary>
	public int NormLimitedWidth { get { lock ( _InstanceSyncRoot_ ) {
						return ( HArith.Min( Width, NormalWidth ) ) ; } } }

	/// <summary>
	/// Native visual mode reports the screen buffer height, which can exceed the visible window;
	/// other modes report NormalHeight.
	/// </summary>
	public int Height { get { lock ( _InstanceSyncRoot_ ) {
							return  ( IsInNativeVisualMode
										? System.Console.BufferHeight
										: NormalHeight ) ; } } }

	/// <summary>
	/// The tracked cursor column, kept up to date even where the real console cursor cannot be
	/// used.
	/// </summary>
	public int CursorLeft_Calculated {
		get { lock ( _InstanceSyncRoot_ ) {
				return ( _CursorLeft_Calculated_ ) ; } }
		set { lock ( _InstanceSyncRoot_ ) {
				_CursorLeft_Calculated_ = value ; } }
	}

	public bool PendingLineFeed { get { lock ( _InstanceSyncRoot_ ) {
								return ( _PendingNewLine_ ) ; } } }

	/// <summary>
	/// Not available in text-writer mode. On the standard console it needs native visual mode and
	/// goes straight to System.Console. In proxy mode it uses the stored proxy color. Any other
	/// state reaches an assertion failure, because one of those modes is expected to hold.
	/// </summary>
	public System.ConsoleColor ForegroundColor {
		get { lock ( _InstanceSyncRoot_ ) {
				VerifyNotInTextWriterMode( ) ;
				if ( IsOnStdOutput ) {
					VerifyNotInStdOutputBackground( ) ;
					return ( System.Console.ForegroundColor ) ; }
				else if ( ReliesOnProxy )
					return ( _ProxyForegroundColor_ ) ;
				else
					throw HAssertionFailure.DEAD_BRANCH(); } }
		set { lock ( _InstanceSyncRoot_ ) {
				VerifyNotInTextWriterMode( ) ;
				if ( IsOnStdOutput ) {
					VerifyNotInStdOutputBackground( ) ;
					System.Console.ForegroundColor = value ; }
				else if ( ReliesOnProxy )
					_ProxyForegroundColor_ = value ;
				else
					throw HAssertionFailure.DEAD_BRANCH(); } }
	}

	/// <summary>
	/// The setter changes both the stored color and the live console background, so the two stay
	/// equal. Both getter and setter require native visual mode.
	/// </summary>
	public System.ConsoleColor InitialParentBackgroundColor {
		get { lock ( _InstanceSyncRoot_ ) {
				VerifyInNativeVisualMode( );
				return ( _InitialParentBackgroundColor_ ) ; } }
		set { lock ( _InstanceSyncRoot_ ) {
				VerifyInNativeVisualMode( ); System.Console.BackgroundColor = _InitialParentBackgroundColor_ = value; } }
	}

	/// <summary>
	/// Creates the shared instance on first access. The nested call takes the same static lock
	/// again, which Monitor allows.
	/// </summary>
	public static HConsole StdConIO {
		get { lock ( _StaticSyncRoot_ ) {
				InitializeStdAppConWrapper( );
				return _StdConIO_ ; } }
	}
	#endregion

	#region -Internal
	/// <summary>
	/// Reads and writes the proxy color under the instance lock without the mode checks that
	/// ForegroundColor performs.
	/// </summary>
	internal System.ConsoleColor ProxyForegroundColor {
		get { lock ( _InstanceSyncRoot_ ) {
				return ( _ProxyForegroundColor_ ) ; } }
		set { lock ( _InstanceSyncRoot_ ) {
				_ProxyForegroundColor_ = value ; } }
	}
	#endregion
}
}
