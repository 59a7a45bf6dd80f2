/*
 * Exposes the component resource keys under which the library's busy-related styles, bindings and
 * overlay templates are looked up. Each getter hands its own method, found through
 * MethodBase.GetCurrentMethod, to UXWinResources.CreateKey, so each key is built from the
 * property's getter rather than from a hand-typed string.
 */
namespace UserWin {
	using System.Reflection;
	using System.Windows;
	using CommonHelpers;

	public static class UXResourceKeys {
		public static ComponentResourceKey BusyAsDisabledStyle {
			get {
				// GetCurrentMethod here yields this property's get accessor, so a copied body
				// refers to whichever property it sits in, as long as the call stays directly
				// inside that getter.
				return UXWinResources.CreateKey(MethodBase.GetCurrentMethod());
			}
		}

		public static ComponentResourceKey BusyAsFalseBinding {
			get {
				return UXWinResources.CreateKey(MethodBase.GetCurrentMethod());
			}
		}

		public static ComponentResourceKey BusyOverlayDataTemplate {
			get {
				return UXWinResources.CreateKey(MethodBase.GetCurrentMethod());
			}
		}

		public static ComponentResourceKey BusyOverlayMovableDataTemplate {
			get {
				return UXWinResources.CreateKey(MethodBase.GetCurrentMethod());
			}
		}

		public static ComponentResourceKey BusyOverlayInstantDataTemplate {
			get {
				return UXWinResources.CreateKey(MethodBase.GetCurrentMethod());
			}
		}

		public static ComponentResourceKey BusyOverlayInstantMovableDataTemplate {
			get {
				return UXWinResources.CreateKey(MethodBase.GetCurrentMethod());
			}
		}

		public static ComponentResourceKey GradualBusyOverlayDataTemplate {
			get {
				return UXWinResources.CreateKey(MethodBase.GetCurrentMethod());
			}
		}

		public static ComponentResourceKey SimpleBusyOverlayDataTemplate {
			get {
				return UXWinResources.CreateKey(MethodBase.GetCurrentMethod());
			}
		}

		public static ComponentResourceKey LittleBusyOverlayDataTemplate {
			get {
				return UXWinResources.CreateKey(MethodBase.GetCurrentMethod());
			}
		}

		public static ComponentResourceKey WaitCursorBusyOverlayDataTemplate {
			get {
				return UXWinResources.CreateKey(MethodBase.GetCurrentMethod());
			}
		}

		/// <summary>
		/// A static constructor runs before any static member is first used, so
		/// UserWin_Library.Access is called before the first key is created here.
		/// </summary>
		static UXResourceKeys () {
			UserWin_Library.Access();
		}
	} // end of class UXResourceKeys

} // end of namespace UserWin
