using System.Windows.Forms;
using System.ComponentModel;
using System;

namespace WFX
{
	/// <summary>Represents a basic <see cref="ComboBox"/>, inheriting the base class for the <see cref="WFX"/> "combo box features" API.</summary>
	public class ComboBox : System.Windows.Forms.ComboBox
	{
		/// <summary>Gets or sets a value indicating whether to trim the end of text on leaving the associated <see cref="ComboBox"/>.</summary>
		/// <value><c>true</c> if the ending of the control's text is to be trimmed on leaving the control; otherwise, <c>false</c>.</value>
		[DefaultValue(true), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool TrimEndOnLeave { get; set; }


		/// <summary>Initializes a new instance of the <see cref="ComboBox"/> class.</summary>
		public ComboBox()
		{
			// Matches the DefaultValue attribute, so the designer treats true as unchanged.
			TrimEndOnLeave = true;
		}


		protected override void OnLeave(System.EventArgs e)
		{
			// Trimmed before base.OnLeave, so Leave handlers already see the trimmed text. Only
			// trailing whitespace is removed.
			if (TrimEndOnLeave) Text = Text.TrimEnd();

			base.OnLeave(e);
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			/*
			 * This is a fix for some odd behaviour involving
			 * whenever the control is sized, the text text
			 * gets selected.
			*/
			Select(0, 0);

			// The selection is cleared before the base raises SizeChanged, so handlers see no
			// selection.
			base.OnSizeChanged(e);
		}
	}
}
