namespace Telerik.WebControls
{
	/// <summary>
	/// Summary description for RadToolbarItemAddedEventArgs.
	/// </summary>
	public class RadToolbarItemAddedEventArgs : System.EventArgs
	{
		/// <summary>
		/// Set once in the constructor; read-only afterwards.
		/// </summary>
		private RadToolbarItem item;

		/// <summary>
		/// Gets the item.
		/// </summary>
		/// <value>The item.</value>
		public RadToolbarItem Item
		{
			get{return this.item;}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="RadToolbarItemAddedEventArgs"/> class.
		/// </summary>
		/// <param name="item">The item.</param>
		public RadToolbarItemAddedEventArgs(RadToolbarItem item)
		{
			this.item = item;
		}
	}
}
