/*
 * Serves as the abstract base for toolbar items (buttons, toggle buttons and separators). It hides
 * the inherited border, color, CSS and font properties from the designer and property grid.
 * Subclasses supply the item type and internal hooks, which the toolbar and its item collection
 * call to serialize items to XML, apply posted state, check an item before it is added and place
 * it in a table cell.
 */
namespace Telerik.WebControls
{
	#region Using directives

	using System.Xml;
	using System.ComponentModel;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Drawing;

	#endregion

	/// <summary>
	/// Generic RadToolbarItem.
	/// </summary>
	[ToolboxItem(false)]
	public abstract class RadToolbarItem : WebControl
    {
		/// <summary>
		/// Initializes a new instance of the <see cref="RadToolbarItem"/> class.
		/// </summary>
		public RadToolbarItem()
		{
		}

        [Bindable(false)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override Color BorderColor
        {
            // Only the getter is overridden, so the inherited setter still stores a value, but
            // reads always return Color.Empty.
            get { return default; }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Bindable(false)]
        public override BorderStyle BorderStyle
        {
            get { return BorderStyle.NotSet; }
        }

        [Bindable(false)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override Unit BorderWidth
        {
            get { return default; }
        }

        [Bindable(false)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override string CssClass
        {
            get { return string.Empty; }
        }

        [Bindable(false)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override FontInfo Font
        {
            // Unlike the other hidden members, this passes the base font through.
            get { return base.Font; }
        }

        [Bindable(false)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override Color BackColor
        {
            get { return default; }
        }

        [Browsable(false)]
        [Bindable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override Color ForeColor
        {
            get { return default; }
        }

		#region Properties

		/// <summary>
		/// Gets the type of the item.
		/// </summary>
		/// <value>The type of the item.</value>
		[Bindable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public abstract RadToolbarItemType ItemType { get; }

		#endregion

		#region Other Methods
		/// <summary>
		/// A button writes a Button element with one attribute per non-empty stored property; a
		/// separator writes an empty Separator element.
		/// </summary>
		internal abstract System.Xml.XmlElement SerializeToXML(XmlDocument xmlDoc);
		internal abstract void DeserializeFromXml(System.Xml.XmlElement xmlEl);
		
		/// <summary>
		/// Returns true when posted state changed the item; a separator always returns false.
		/// </summary>
		internal abstract bool ProcessPostData(string[] state);
		/// <summary>
		/// The collection calls this in Add and Insert before storing the item, so a throw here
		/// cancels the add. A button throws on a duplicate CommandName.
		/// </summary>
		internal abstract void BeforeAddToCollection(RadToolbarItemCollection collection);
		/// <summary>
		/// This stores the parent toolbar, which CreateChildControls in the button and separator
		/// then read. It must therefore run first.
		/// </summary>
		internal abstract void AddToControls(HtmlTableCell cell, RadToolbar instance);
		#endregion
	} 
}
