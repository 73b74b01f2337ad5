namespace Telerik.WebControls
{
	/// <summary>
	/// Defines posible item types
	/// </summary>
	public enum RadToolbarItemType
	{
		Separator,						
		Button,
		ToggleButton,
		TemplateButton
	}

	/// <summary>
	/// Defines the toolbar orientation
	/// </summary>
	public enum RadToolbarOrientation
	{
		/// <summary>
		/// Toolbar items are rendered horizontally in one cell.
		/// </summary>
		Horizontal,
		/// <summary>
		/// Toolbar items are rendered vertically in one cell.
		/// </summary>
		Vertical,
	}

	/// <summary>
	/// Defines a modifier key to be used as a prefix for the shortcut keys of native buttons.
	/// </summary>
	public enum ShortcutKeyButton
	{
		Control,
		Alt
	}

	/// <summary>
	/// Specifies the properties that get serialized in viewstate/ postback data
	/// </summary>
	internal enum SerializationFlags
	{
		CommandName,
		Enabled,
		Hidden,
		Toggled
	}

}
