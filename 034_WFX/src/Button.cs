using System.Windows.Forms;

namespace WFX
{
	/// <summary>A basic class which inherits from <see cref="Button"/>.</summary>
	/// <remarks>It has been created to provide quick access to everyday features (such as <see cref="Button.Cursor"/>), and serves as the base class for the <see cref="WFX"/> "button features" API.</remarks>
	public class Button : System.Windows.Forms.Button
	{
		/// <summary>Initializes a new instance of the <see cref="Button"/> class.</summary>
		public Button()
		{
			// Set in the constructor, so the designer sees Hand as the starting value and any
			// value set later overrides it.
			Cursor = Cursors.Hand;
		}
	}
}
