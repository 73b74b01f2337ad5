namespace Telerik.WebControls
{
	/// <summary>
	/// Event Args for RadToolbarButton.ItemDataBound event.
	/// </summary>
	public class RadToolbarItemDataBoundEventArgs
	{
		private object _dataitem;
		private RadToolbarButton _button;
		
		/// <summary>
		/// The DataItem instance reference.
		/// </summary>
		public object DataItem
		{
			get
			{
				return _dataitem;
			}
			set
			{
				_dataitem=value;
			}
		}

		/// <summary>
		/// Databound RadToolbarButton instance
		/// </summary>
		public RadToolbarButton Button
		{
			get
			{
				return _button;
			}
			set
			{
				_button=value;
			}
		}

		/// <summary>
		/// This constructor initializes the Button and the DataItem.
		/// </summary>
		/// <param name="button">A button instace</param>
		/// <param name="dataitem">A databinded DataItem instance within the Items list</param>
		public RadToolbarItemDataBoundEventArgs(RadToolbarButton button,object dataitem)
		{
			// Not derived from EventArgs; both values can be replaced after construction.
			Button=button;
			DataItem=dataitem;
		}
	}
}
