namespace Telerik.WebControls
{
	using System;

	/// <summary>
	/// Summary description for RadToolbarClickEventArgs.
	/// </summary>
	public class RadToolbarClickEventArgs : System.EventArgs
	{
		/// <summary>
		/// Set once in the constructor; read-only afterwards.
		/// </summary>
		private RadToolbarButton button;

		/// <summary>
		/// Gets the button.
		/// </summary>
		/// <value>The button.</value>
		public RadToolbarButton Button
		{
			get
			{
				return this.button;
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="RadToolbarClickEventArgs"/> class.
		/// </summary>
		/// <param name="button">The button.</param>
		public RadToolbarClickEventArgs(RadToolbarButton button)
		{
			this.button = button;
		}
	}
}
