/*
 * Static helpers for WinForms controls: find the focused control from its native handle, test
 * whether a control is usable, map its rectangles to screen coordinates, test the cursor against
 * them, change its font and force a repaint. The mouse tests are built on the screen-rectangle
 * helpers, because the cursor position is in screen coordinates. The static constructor runs
 * WFX_Library.Access() before any helper is used.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using CommonHelpers;

namespace WFX
{
	/// <summary>This API is used to help with using some <see cref="Control"/> functionalities which weren't necessarily featured by the .NET Framework.</summary>
	public static partial class Control
	{
		static Control()
		{
			WFX_Library.Access();
		}

		public static System.Windows.Forms.Control GetFocus()
		{
			// The native focus handle may belong to a window that is no WinForms control, in which
			// case FromHandle yields null as well.
			IntPtr focusedHwnd = Win32.GetFocus();
			if (focusedHwnd != IntPtr.Zero)
				return System.Windows.Forms.Control.FromHandle(focusedHwnd);
			else
				return null;
		}

		public static bool IsWindowEnabled(System.Windows.Forms.Control control)
		{
			HArgChecking.VerifyNotNull(control);

			// Visible is tested first, so the native enabled state is only queried for visible
			// controls.
			return
				control.Visible && Win32.IsWindowEnabled(control.Handle);
		}

		public static Rectangle BoundsToStreen(System.Windows.Forms.Control control)
		{
			// Bounds are in the parent's client coordinates, so the parent maps them; a top-level
			// control has no parent and its bounds are already in screen coordinates.
			return control.Parent != null ? control.Parent.RectangleToScreen(control.Bounds) : control.Bounds;
		}

		public static Rectangle ClientBoundsToStreen(System.Windows.Forms.Control control)
		{
			return control.RectangleToScreen(control.ClientRectangle);
		}

		public static Rectangle DisplayBoundsToStreen(System.Windows.Forms.Control control)
		{
			return control.RectangleToScreen(control.DisplayRectangle);
		}

		/// <summary>
		/// Bounds include borders and other non-client parts, so this is wider than the
		/// client-rectangle test below.
		/// </summary>
		public static bool IsMouseWithin(System.Windows.Forms.Control control)
		{
			return BoundsToStreen(control).Contains(System.Windows.Forms.Cursor.Position);
		}

		public static bool IsMouseWithinClientRectangle(System.Windows.Forms.Control control)
		{
			return ClientBoundsToStreen(control).Contains(System.Windows.Forms.Cursor.Position);
		}

		public static bool IsMouseWithinDisplayRectangle(System.Windows.Forms.Control control)
		{
			return DisplayBoundsToStreen(control).Contains(System.Windows.Forms.Cursor.Position);
		}

		public static void SetBoldFont(System.Windows.Forms.Control control)
		{
			SetBoldFont(control, true);
		}

		public static void SetBoldFont(System.Windows.Forms.Control control, bool bold)
		{
			HArgChecking.VerifyNotNull(control);

			control.Font = Font.CreateBold(control.Font, bold);
		}

		public static void AlterFontStyle(System.Windows.Forms.Control control, [CommonHelpers.HOptional] FontStyle stylesToAdd)
		{
			// FontStyle.Regular has no flags set, so nothing is removed.
			AlterFontStyle(control, stylesToAdd, FontStyle.Regular);
		}

		public static void AlterFontStyle(System.Windows.Forms.Control control, [CommonHelpers.HOptional] FontStyle stylesToAdd, [CommonHelpers.HOptional] FontStyle stylesToRemove)
		{
			HArgChecking.VerifyNotNull(control);

			control.Font = Font.CreateAltered(control.Font, stylesToAdd, stylesToRemove);
		}

		public static void SetFontStyle(System.Windows.Forms.Control control, FontStyle style)
		{
			HArgChecking.VerifyNotNull(control);

			// Replaces the whole style, unlike AlterFontStyle, which only adds and removes flags.
			control.Font = new System.Drawing.Font(control.Font, style);
		}

		public static void InvalidateUpdate(System.Windows.Forms.Control control)
		{
			HArgChecking.VerifyNotNull(control);

			// Invalidate only marks the control for repainting; Update then paints it at once
			// instead of waiting for the message loop.
			control.Invalidate();
			control.Update();
		}
	}
}
