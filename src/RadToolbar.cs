using System;
using System.Data;
using System.ComponentModel;
using System.Collections;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Security.Permissions;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml;
using System.Runtime.CompilerServices;
using Telerik.RadToolbarUtils;

namespace Telerik.WebControls
{
	#region RadToolbar
	/// <summary>
	/// Telerik RadToolBar WebControl
	/// </summary>
	[
	ToolboxData("<{0}:RadToolbar runat=\"server\"></{0}:RadToolbar>"),
	Designer(typeof(Telerik.WebControls.Design.RadToolbarDesigner)),
	DefaultProperty("Items"),
	PersistChildren(false),
	ParseChildren(true),
	DefaultEvent("OnClick"),
	System.Drawing.ToolboxBitmap(typeof(RadToolbar), "Telerik.WebControls.RadToolbar.bmp"),
	Description("Telerik RadToolBar")
	]
	[Themeable(true)]
	public class RadToolbar : RadSkinnableControl, System.Web.UI.IPostBackEventHandler, INamingContainer, IPostBackDataHandler, System.Web.UI.WebControls.WebParts.IWebPart
	{
		private RadToolbarItemCollection _toolbarItems;
		private object _dataSource;

		#region Events

		#region delegates
		///<summary>
		/// Delegate used for OnClick RadToolBar event.
		///</summary>
		public delegate void OnClickDelegate(object sender, RadToolbarClickEventArgs e);

		///<summary>
		/// Delegate used for OnItemAdded RadToolBar event.
		///</summary>
		public delegate void OnItemAddedDelegate(object sender, RadToolbarItemAddedEventArgs e);

		///<summary>
		/// Delegate used for OnItemDataBound RadToolBar event.
		///</summary>
		public delegate void OnItemDataBoundDelegate(object sender, RadToolbarItemDataBoundEventArgs e);
		#endregion

		/// <summary>Occurs when the RadToolbar control is being databound to a datasource item.</summary>
		[
		Description("OnItemDataBound event"),
		Category("Event")
		]
		public event OnItemDataBoundDelegate ItemDataBound;

		/// <summary>
		/// Raises the ItemDataBound event.
		/// </summary>
		/// <param name="button">The button created for the data item.</param>
		/// <param name="dataitem">The data item the button was created from.</param>
		private void RaiseItemDataBoundEvent(RadToolbarButton button, System.Object dataitem)
		{
			RadToolbarItemDataBoundEventArgs databoundargs = new RadToolbarItemDataBoundEventArgs(button, dataitem);
			if (ItemDataBound != null)
				ItemDataBound(this, databoundargs);
		}

		/// <summary>
		/// Occurs when an item is added to the toolbar.
		/// </summary>
		public event OnItemAddedDelegate ItemAdded;

		internal void RaiseItemAddedEvent(RadToolbarItem item)
		{
			// On a postback after the table is already built, a newly added item is inserted into
			// the existing rows. Otherwise it would not appear until the child controls are
			// rebuilt.
			if (Page != null)
				if (Page.IsPostBack)
					if (this.ChildControlsCreated == true)
						SynchronizeControls(item);

			RadToolbarItemAddedEventArgs e = new RadToolbarItemAddedEventArgs(item);

			if (ItemAdded != null)
				ItemAdded(this, e);
		}

		/// <summary>
		/// The kinds of client-side arrays that can be generated.
		/// </summary>
		private enum ArrayType
		{
			ButtonID,
			ButtonCommand,
			ImageID
		}

		/// <summary>
		/// Returns a comma separated list of the ClientIDs or Commands depending on the enum values.
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		private string GenerateArray(ArrayType type)
		{
			StringBuilder sb = new StringBuilder();

			switch (type)
			{
				case ArrayType.ButtonID:
					foreach (RadToolbarButton button in _toolbarItems.Buttons)
					{
						if (button.Visible == true)
							sb.AppendFormat("'{0}',", button.ClientID);
					}
					break;

				case ArrayType.ButtonCommand:
					foreach (RadToolbarButton button in _toolbarItems.Buttons)
					{
						if (button.Visible == true)
							sb.AppendFormat("'{0}',", HttpUtility.JavaScriptStringEncode(button.CommandName));
					}
					break;

				case ArrayType.ImageID:
					foreach (RadToolbarSeparator image in _toolbarItems.Separators)
					{
						if (image.Visible == true)
							sb.AppendFormat("'{0}',", image.ClientID);
					}
					break;
			}

			// Every entry ends with a comma, so the last one is trimmed. For two buttons "a","b"
			// this gives 'a','b'. With no visible items the result is empty, producing new
			// Array().
			string list = sb.ToString();

			if (list != string.Empty)
				return list.Remove(list.Length - 1, 1);
			return string.Empty;
		}

		#region handling postbacks

		///<summary>
		/// Triggers both client and server side validation before posting back
		/// and firing user event-handlers. Setting this to "true" causes all 
		/// client and server side validation controls in the page to fire.
		///</summary>
		[
		DefaultValue(true),
		Category("Functionality"),
		Description("Triggers both client and server side validation before posting back and firing user event-handlers")
		]
		public bool CausesValidation
		{
			get
			{
				string s = (string)ViewState["CausesValidation"];
				// The value is stored as a string, and a missing value means true.
				return (s == null) ? true : Convert.ToBoolean(s);
			}
			set { ViewState["CausesValidation"] = value.ToString(); }
		}

		/// <summary>Occurs on the server when a button in the RadToolbar has been clicked.</summary>
		/// <example>
		/// <para>The following example demonstrates how to handle the Click event.</para>
		/// <code>
		///public void RToolBar_OnButtonClick(object sender, RadToolbarClickEventArgs e)
		///{
		///  string commandArgument = e.Button.CommandName;
		///}
		///(<see cref="RadToolbar">back</see>)
		/// </code>
		/// </example>
		[
		Description("OnClick event"),
		Category("Event")
		]
		public event OnClickDelegate OnClick;

		private void RaiseOnClickEvent(RadToolbarButton button)
		{
			RadToolbarClickEventArgs e = new RadToolbarClickEventArgs(button);
			if (OnClick != null)
			{
				// Validation runs only when at least one OnClick handler is attached, and only if
				// both the toolbar and the button allow it.
				if (CausesValidation == true&& button.CausesValidation == true)
					Page.Validate(this.ValidationGroup);

				OnClick(this, e);
			}
			// The command is always bubbled to the parent, whether or not an OnClick handler
			// exists.
			CommandEventArgs ce = new CommandEventArgs(button.CommandName, button.CommandArgument);
			RaiseBubbleEvent(this, ce);
		}

		/// <summary>
		/// Returns the server-side post-back event handler function.
		/// </summary>
		/// <returns></returns>
		internal virtual string GetPostBackOptionsClientObject()
		{
			PostBackOptions options = new PostBackOptions(this);
			options.ClientSubmit = true;
			if (Page != null)
			{
				// Client validation is requested only if the group actually has validators.
				if (this.CausesValidation == true && Page.GetValidators(this.ValidationGroup).Count > 0)
				{
					options.PerformValidation = true;
					options.ValidationGroup = this.ValidationGroup;
				}
				if (!string.IsNullOrEmpty(this.PostBackUrl))
				{
					options.ActionUrl = HttpUtility.UrlPathEncode(this.ResolveClientUrl(this.PostBackUrl));
				}
			}
			// The literal placeholder is passed as the event argument. The generated reference
			// therefore contains it verbatim.
			options.Argument = "@@argument@@";
			return Page.ClientScript.GetPostBackEventReference(options);
		}
		#endregion

		#region IPostBackDataHandler Members

		/// <summary>
		/// Not implemented. Just Let ASP.NET complete the post data handling and then trigger OnPostDataChange
		/// </summary>
		public void RaisePostDataChangedEvent()
		{
		}

		/// <summary>
		/// Processes post data.
		/// </summary>
		/// <param name="postDataKey">Postback key.</param>
		/// <param name="postCollection">Postback data.</param>
		/// <returns>True if the state of the toolbar passed after postback differs from the current one.</returns>
		public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
		{
			// The field is looked up by HiddenInputName (UniqueID based), which is the name the
			// hidden input is rendered with, not its id.
			string stateData = postCollection[this.HiddenInputName];

			return ProcessPostData(stateData);
		}

		#endregion

		#region IPostBackEventHandler Members
		void IPostBackEventHandler.RaisePostBackEvent(string eventArgument)
		{
			// The argument must be "onclick#<CommandName>". Anything that does not split into
			// exactly two parts is ignored silently, so a command name containing '#' never raises
			// a click.
			string[] param = eventArgument.Split('#');
			if (param.Length != 2)
				return;

			switch (param[0])
			{
				case "onclick":	// clicking on the toolbar
					foreach (RadToolbarItem item in Items)
					{
						if (item is RadToolbarButton)
							item.Visible = (bool)((RadToolbarButton)item).controlProperties["Visible"];
					}

					RadToolbarButton button = _toolbarItems.GetButtonByCommandName(param[1]);
					RaiseOnClickEvent(button);
					break;
			}
		}

		#endregion

		#endregion

		#region Properties

		/// <summary>Gets or sets the path to the skin folder.</summary>
		[
		Description("The path to the skin folder."),
		Category("Appearance"),
		DefaultValue("~/RadControls/Toolbar/Skins/"),
		Bindable(true)
		]
		public override string SkinsPath
		{
			get { return base.SkinsPath; }
			set { base.SkinsPath = value; }
		}
		/// <summary>
		/// Returns the resolved URL to the button images.
		/// If the property ImagesDir is set it takes higher priority over the skin and is used first.
		/// </summary>
		[
		DefaultValue(""),
		Category("Setup"),
		Description("Specifies an override location for the toolbar button images.")

		]
		public string ImagesDir
		{
			get
			{
				object o = ViewState["ImagesDir"];
				if (o == null)
					return string.Empty;
				else
					return EndWithSlash((string)o);
			}
			set		{ ViewState["ImagesDir"] = value; }
		}

		///<summary>
		/// Specifies the use of fading effect for MSIE browsers.
		/// </summary>
		[
		DefaultValue(false),
		Category("Appearance"),
		Description("Specifies wether to use a fading mouseover effect for the buttons (IE Only).")
		]
		public bool UseFadeEffect
		{
			get
			{
				object o = ViewState["UseFadeEffect"];
				if (o == null)
					return false;
				else
					return (bool) o;
			}
			set {ViewState["UseFadeEffect"] = value;}
		}

		///<summary>
		/// Specifies wether to display ends.
		///</summary>
		[
		DefaultValue(true),
		Category("Appearance"),
		Description("Specifies wether to display skin specific ends for the toolbar.")
		]
		public bool DisplayEnds
		{
			get
			{
				object o = ViewState["DisplayEnds"];
				if (o == null)
					return true;
				else
					return (bool) o;
			}
			set {ViewState["DisplayEnds"] = value;}
		}

		/// <summary>
		/// The file (which you specify) from which to load the items of RadToolbar
		/// </summary>
		/// <example>
		/// <para>
		/// The ContentFile is an XML file which describes the structure of your RadToolBar.
		/// The XML file looks like this:
		/// </para>
		/// <code>
		///<RadToolbar>
		///	<Items>
		///		<item commandName="NewFile1" imageurl="Images/1-1-1.gif" text="Item1"/>
		///		<item commandName="NewFile2" imageurl="Images/1-2-1.gif" text="Item2"/>
		///	</Items>
		///</RadToolbar>
		///</code>
		///</example>
		[
		DefaultValue(""),
		Category("Setup"),
		Description("The location (path + filename) of the XML content file used to populate the menu."),
		Editor(typeof(System.Web.UI.Design.UrlEditor), typeof(System.Drawing.Design.UITypeEditor))
		]
		public string ContentFile
		{
			get
			{
				object o = ViewState["ContentFile"];
				if (o == null)
					return string.Empty;
				else
					return (string) o;
			}
			set { ViewState["ContentFile"] = value; }
		}

		/// <summary>
		/// Gets or sets the data source object used to create the toolbar buttons when the control is databound.
		/// </summary>
		/// <example>
		/// <para>The following code binds a RadToolbar control to a DataTable.</para>
		/// <code>
		/// DataTable myDataTable = new DataTable("Commands");
		/// myDataTable.Columns.Add("name", typeof(string));
		/// myDataTable.Columns.Add("img", typeof(string));
		/// myDataTable.Columns.Add("command", typeof(string));
		/// myDataTable.Rows.Add(new object[] { "Item2", "Images/1-2-1.gif", "NewFile2" });
		/// 
		/// RadToolbar1.ButtonTextField = "name";
		/// RadToolbar1.ButtonImageField = "img";
		/// RadToolbar1.ButtonCommandField = "command";
		/// RadToolbar1.DataSource = myDataTable;
		/// Page.DataBind();
		/// (<see cref="RadToolbar">back</see>)
		/// </code>
		/// </example>
		/// <value>This property accepts objects implementing <b>System.ComponentModel.IListSource</b> (such as <b>System.Data.DataSet</b> or <b>System.Data.DataTable</b>) or <b>System.Collections.IEnumerable</b>.</value>
		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		DefaultValue(""),
		Category("Data")
		]
		public virtual Object DataSource
		{
			get { return _dataSource; }
			set
			{
				// Only null, IListSource or IEnumerable is accepted. Any other type throws at
				// assignment rather than at bind time.
				if (value == null ||
					value is IListSource ||
					value is IEnumerable)
				{
					this._dataSource = value;
				}
				else
				{
					//Note that we support 2 cases:
					// 1. A DataSet as the dataSource and a DataMember which identifies the list we want to bind.
					// 2. Another collection as the datasource (in which case we don't support dataMember).
					throw new ArgumentException("Invalid DataSource type.");
				}
			}
		}

		///<summary>
		/// Gets or sets the specific table in the data source to bind to the control.
		///</summary>
		[
		DefaultValue(""),
		Category("Data"),
		Description("If databinding to a dataset, this field indicates the table to bind data to."),
		Bindable(false)]
		public virtual string DataMember
		{
			get
			{
				object o = ViewState["DataMember"];
				if (o == null)
					return string.Empty;
				else
					return (string) o;
			}
			set { ViewState["DataMember"] = value; }
		}

		///<summary>
		/// Gets or sets Shortcut KEY to be used for combinations.
		///</summary>
		[
		DefaultValue(ShortcutKeyButton.Alt),
		Category("Behavior"),
		Description("Specifies which key to use for shortcut combinations.")
		]
		public virtual ShortcutKeyButton ShortcutKey
		{
			get
			{
				// The view state key differs from the property name. Changing it loses values
				// already saved under the old key.
				object o = ViewState["ShortcutKeyButton"];
				if (o == null)
					return ShortcutKeyButton.Alt;
				else
					return (ShortcutKeyButton) o;
			}
			set { ViewState["ShortcutKeyButton"] = value; }
		}

		/// <summary>
		/// Gets or sets the string field in the DataSource object that holds the text for each RadToolbarButton.
		/// </summary>
		[
		DefaultValue(""),
		Category("Data"),
		Bindable(false)
		]
		public virtual string ButtonTextField
		{
			get
			{
				object o = ViewState["ButtonTextField"];
				if (o == null)
					return string.Empty;
				else
					return (string) o;
			}
			set { ViewState["ButtonTextField"] = value; }
		}
		/// <summary>
		/// Gets or sets the string field in the DataSource object that holds the CommandName for each RadToolbarButton.
		/// </summary>
		[
		DefaultValue(""),
		Category("Data"),
		Bindable(false)
		]
		public virtual string ButtonCommandField
		{
			get
			{
				object o = ViewState["ButtonCommandField"];
				if (o == null)
					return string.Empty;
				else
					return (string) o;
			}
			set { ViewState["ButtonCommandField"] = value; }
		}

		/// <summary>
		/// Gets or sets the string field in the DataSource object that holds the Image for each RadToolbarButton.
		/// </summary>
		[
		DefaultValue(""),
		Category("Data"),
		Bindable(false)
		]
		public virtual string ButtonImageField
		{
			get
			{
				object o = ViewState["ButtonImageField"];
				if (o == null)
					return string.Empty;
				else
					return (string) o;
			}
			set { ViewState["ButtonImageField"] = value; }
		}

		///<summary>
		/// Gets or sets wether to post back when a RadToolbarButton is being clicked.
		///</summary>
		[
		DefaultValue(false),
		Category("Behavior"),
		Description("Set this property to TRUE if you wish to enable server side events that depend on postacks.")
		]
		public bool AutoPostBack
		{
			get
			{
				object o = ViewState["AutoPostBack"];
				if (o == null)
					return false;
				else
					return (bool) o;
			}
			set { ViewState["AutoPostBack"] = value; }
		}


		/// <summary>
		/// Gets or sets the height of all Child RadToolbarButtons. Can be overriden by setting the property on RadToolbarButton level.
		/// </summary>
		[
		DefaultValue("24px"),
		Category("Appearance"),
		Description("Specifies the default height of all child buttons. Can be overriden by setting the RadToolbarButton.Height property.")
		]
		public Unit ButtonHeight
		{
			get
			{
				object o = ViewState["ButtonHeight"];
				if (o == null)
					return Unit.Pixel(24);
				else
					return (Unit) o;
			}
			set
			{
				ViewState["ButtonHeight"] = value;
			}
		}

		/// <summary>
		/// Gets or sets the width of all Child RadToolbarButtons. Can be overriden by setting the property on RadToolbarButton level.
		/// </summary>
		[
		DefaultValue("24px"),
		Category("Appearance"),
		Description("Specifies the default width of all child buttons. Can be overriden by setting the RadToolbarButton.Width property.")
		]
		public Unit ButtonWidth
		{
			get
			{
				object o = ViewState["ButtonWidth"];
				if (o == null)
					return(Unit.Pixel(24));
				else
					return (Unit) o;
			}
			set
			{
				ViewState["ButtonWidth"] = value;
			}
		}
		#region skinning

		internal string SkinImages
		{
			get
			{
				string skinImagesPath = EndWithSlash(SkinsDir) + RuntimeSkin + "/img/";
				// Every "~/" is replaced by ApplicationPath. With the default SkinsDir and skin
				// "Default" this gives ApplicationPath + "RadControls/Toolbar/Skins/Default/img/".
				return skinImagesPath.Replace("~/", ApplicationPath);
			}
		}

		/// <summary>Specifies the path to the folder containing the RadToolbar skins.</summary>
		/// <example>
		/// <para>This example demonstrates how to set the SkinsDir property.</para>
		/// <code>
		///this.Rtb.SkinsDir = "~/RadControls/Toolbar/Skins";
		///(<see cref="RadToolbar">back</see>)
		/// </code>
		/// </example>
		[
		Description("Specifies the location of the RadToolbar skins directory. Normally you would want to leave this to the default."),
		Category("Setup"),
		DefaultValue("~/RadControls/Toolbar/Skins/")
		]
		public string SkinsDir
		{
			get
			{
				object o = ViewState["SkinsDir"];
				if (o == null)
					return "~/RadControls/Toolbar/Skins/";
				else
					return (string) o;
			}
			set { ViewState["SkinsDir"] = value; }
		}

		internal override string WebResourceSkin
		{
			get
			{
				return "default";
			}
		}

		internal override string CssFileName
		{
			get
			{
				return RuntimeSkin + ".css";
			}
		}

		/// <summary>Specifies the skin to use with RadToolbar.</summary>
		/// <example>
		/// <para>This example demonstrates how to set the Skin property.</para>
		/// <code>
		///this.Rtb.Skin = "MicrosoftOffice";
		///(<see cref="RadToolbar">back</see>)
		/// </code>
		/// </example>
		[
		Description("Specifies the skin to use with RadToolbar"),
		]
		public override string Skin
		{
			get { return base.Skin; }
			set { base.Skin = value; }
		}
		#endregion

		/// <summary>
		/// Specifies the render orientation of the RadToolbar.
		/// </summary>
		/// <example>
		/// <para>The folowing example demonstrates how to use the RadToolbarOrientation enum.</para>
		/// <code>
		///RadToolbar1.Orientation = RadToolbarOrientation.Vertical;
		///(<see cref="RadToolbar">back</see>)
		/// </code>
		/// </example>
		[
		Description("Specifies the RadToolbar orientation"),
		DefaultValue(RadToolbarOrientation.Horizontal),
		Category("Appearance"),
		]
		public RadToolbarOrientation Orientation
		{
			get
			{
				// This value is stored under "ToolbarOrientation", not "Orientation".
				object o = ViewState["ToolbarOrientation"];
				if (o == null)
					return RadToolbarOrientation.Horizontal;
				else
					return (RadToolbarOrientation) o;
			}
			set { ViewState["ToolbarOrientation"] = value; }
		}

		private string HiddenInputID
		{
			get
			{
				return this.ClientID + "_Hidden";
			}
		}

		/// <summary>
		/// The name carries UniqueID because posted form data is keyed by name. The id (ClientID
		/// based) is what client script uses to find the element.
		/// </summary>
		private string HiddenInputName
		{
			get
			{
				return this.UniqueID + "_Hidden";
			}
		}

		/// <summary>Gets a collection of RadToolbarItem objects. Lets you add new buttons, images, splits, etc.</summary>
		/// <example>
		/// <para>The following example demonstrates how to access the Items property to add a button to a RadToolbar control.</para>
		/// <code>
		///RadToolbarButton rotate45 = new RadToolbarButton();
		///rotate45.CommandName = "Rotate45";
		///rotate45.ButtonText = "Rotate 45";
		///rotate45.ButtonImage = "rotate45.png";
		///RadToolbar1.Items.Add(rotate45);
		///(<see cref="RadToolbar">back</see>)
		/// </code>
		/// </example>
		[
		PersistenceMode(PersistenceMode.InnerProperty),
		Bindable(false),
		Editor(typeof(RadToolbarCollectionEditor), typeof(System.Drawing.Design.UITypeEditor)),
		Browsable(true),
		Description("Contains the collection of toolbar items"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Category("Setup")
		]
		public RadToolbarItemCollection Items
		{
			get { return _toolbarItems; }
		}

		/// <summary>
		/// Get or Set the ValidationGroup property
		/// </summary>
		[
		Description("Gets or sets the name of the validation group to which this validation control belongs."),
		Bindable(true),
		Category("Behavior"),
		DefaultValue("")
		]
		public string ValidationGroup
		{
			get
			{
				object o = ViewState["ValidationGroup"];
				return (o != null) ? (string) o : "";
			}
			set { ViewState["ValidationGroup"] = value; }
		}

		/// <summary>
		/// Set this property if you would like the RadToolbar to post 
		/// back to a different page than the page the control is contained in.
		/// </summary>
		[
		Themeable(false),
		DefaultValue(""),
		Editor("System.Web.UI.Design.UrlEditor",typeof(System.Drawing.Design.UITypeEditor)), 
		Category("Behavior"),
		UrlProperty("*.aspx"),
		]
		public virtual string PostBackUrl
		{
			get
			{
				string url = (string) ViewState["PostBackUrl"];
				return (null != url) ? url : string.Empty;
			}
			set
			{
				ViewState["PostBackUrl"] = value;
			}
		}

		/// <summary>
		/// Get or Set the Description property
		/// </summary>
		public string Description
		{
			get
			{
				object o = ViewState["Description"];
				if (o == null)
					return string.Empty;
				else
					return (string) o;
			}
			set		{ ViewState["Description"] = value; }
		}

		/// <summary>
		/// Get or Set the Title property
		/// </summary>
		public string Title
		{
			get
			{
				object o = ViewState["Title"];
				if (o == null)
					return string.Empty;
				else
					return (string) o;
			}
			set		{ ViewState["Title"] = value; }
		}

		/// <summary>
		/// Gets the Subtitle property
		/// </summary>
		public string Subtitle
		{
			get
			{
				object o = ViewState["Subtitle"];
				if (o == null)
					return "My Subtitle";
				else
					return  (string) o;
			}
		}

		/// <summary>
		/// Get or Set the TitleIconImageUrl
		/// </summary>
		public string TitleIconImageUrl
		{
			get
			{
				object o = ViewState["TitleIconImageUrl"];
				if (o == null)
					return string.Empty;
				else
					return (string) o;
			}
			set		{ ViewState["TitleIconImageUrl"] = value; }
		}

		/// <summary>
		/// Get or Set the TitleUrl property
		/// </summary>
		public string TitleUrl
		{
			get
			{
				object o = ViewState["TitleUrl"];
				if (o == null)
					return string.Empty;
				else
					return (string) o;
			}
			set		{ ViewState["TitleUrl"] = value;}
		}

		/// <summary>
		/// Get or Set the CatalogIconImageUrl property
		/// </summary>
		public string CatalogIconImageUrl
		{
			get
			{
				object o = ViewState["CatalogIconImageUrl"];
				if (o == null)
					return string.Empty;
				else
					return (string) o;
			}
			set		{ ViewState["CatalogIconImageUrl"] = value; }
		}
		#endregion
		#region hidden properties

		///<summary>
		/// Gets or sets the width. Not used in RadToolbar. Do NOT Use!
		///</summary>
		[
		Bindable(false),
		Browsable(false),
		EditorBrowsable(EditorBrowsableState.Never)
		]	
		public override Unit Width
		{
			// Only the getter is overridden, so values set still reach the base property but are
			// read back as empty.
			get{ return new Unit(); }
		}

		///<summary>
		/// Gets or sets the height. Not used in RadToolbar. Do NOT Use!
		///</summary>
		[
		Bindable(false),
		EditorBrowsable(EditorBrowsableState.Never),
		Browsable(false)
		]
		public override Unit Height
		{
			get	{ return new Unit(); }
		}	

		///<summary>
		/// Gets or sets the border color. Not used in RadToolbar. Do NOT Use!
		///</summary>
		[
		Bindable(false),
		EditorBrowsable(EditorBrowsableState.Never),
		Browsable(false)
		]
		public override System.Drawing.Color BorderColor
		{
			get { return new System.Drawing.Color();}
		}

		///<summary>
		/// Gets or sets the border style. Not used in RadToolbar. Do NOT Use!
		///</summary>
		[
		Bindable(false),
		EditorBrowsable(EditorBrowsableState.Never),
		Browsable(false)
		]
		public override System.Web.UI.WebControls.BorderStyle BorderStyle
		{
			get	{ return BorderStyle.NotSet; }
		}

		///<summary>
		/// Gets or sets the border width. Not used in RadToolbar. Do NOT Use!
		///</summary>
		[
		Bindable(false),
		EditorBrowsable(EditorBrowsableState.Never),
		Browsable(false)
		]
		public override Unit BorderWidth
		{
			get{ return new Unit(); }
		}

		///<summary>
		/// Gets or sets the CssClass. Not used in RadToolbar. Do NOT Use!
		///</summary>
		[
		Browsable(false),
		EditorBrowsable(EditorBrowsableState.Never),
		Bindable(false)
		]
		public override string CssClass
		{
			get	{ return "";}
		}

		///<summary>
		/// Gets or sets the Font. Not used in RadToolbar. Do NOT Use!
		///</summary>
		[
		EditorBrowsable(EditorBrowsableState.Never),
		Bindable(false),
		Browsable(false)
		]
		public override FontInfo Font
		{
			get	{ return base.Font; }
		}

		///<summary>
		/// Gets or sets the Background Color. Not used in RadToolbar. Do NOT Use!
		///</summary>
		[
		EditorBrowsable(EditorBrowsableState.Never),
		Browsable(false),
		Bindable(false)
		]	
		public override System.Drawing.Color BackColor
		{
			get	{ return new System.Drawing.Color(); }
		}

		///<summary>
		/// Gets or sets the ForeColor. Not used in RadToolbar. Do NOT use!
		///</summary>
		[
		Bindable(false),
		EditorBrowsable(EditorBrowsableState.Never),
		Browsable(false)
		]
		public override System.Drawing.Color ForeColor
		{
			get	{ return new System.Drawing.Color(); }
		}
		#endregion

		/// <summary>
		/// Initializes a new instance of the RadToolbar class.
		/// </summary>
		public RadToolbar()
		{
			// The collection is created with this toolbar as owner, before any markup, file or
			// view state fills it.
			_toolbarItems = new RadToolbarItemCollection(this);
		}

		#region Methods
		/// <summary>Registers the RadToolbar for postback and, if the page is not posting back, loads the content file (set in the ContentFile property).</summary>
		protected override void OnInit(System.EventArgs e)
		{
			base.OnInit (e);

			if (Page != null)
			{
				// Registering ensures LoadPostData is called on every postback, so the client-side
				// state in the hidden input is always read back.
				Page.RegisterRequiresPostBack(this);

				// The content file is read only on the first request. On postbacks the items come
				// back from view state instead.
				if (!Page.IsPostBack)
					FillFromContentFile();
			}
		}

		#region Creating controls
		protected override void CreateChildControls()
		{
			CreateChildControlCollection();
		}

		#endregion


		/// <summary>
		/// Indicates that RadToolbar should bind to a data source.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnDataBinding(EventArgs e)
		{
			base.OnDataBinding (e);
			LoadDataSource();
		}
		
		#region View State
		protected override object SaveViewState()
		{
			object[] ret = new object[2];
			
			ret[0] = base.SaveViewState();
			// The items are saved as one XML string in slot 1 beside the base state in slot 0.
			// LoadViewState depends on this two-slot layout.
			ret[1] = _toolbarItems.SerializeToXml();

			return ret;
		}

		protected override void LoadViewState(object savedState)
		{
			if (savedState != null)
			{
				// Load state from the array of objects that was saved at SaveViewState.
				object[] allStates = (object[]) savedState;

				RadToolbarItemCollection toolbarItems = new RadToolbarItemCollection(this);
				// The saved item XML is rebuilt into a fresh collection, and ProcessTemplates then
				// replaces _toolbarItems with it. Each TemplateButton entry in the XML takes the
				// next templated button already in _toolbarItems, in order. The markup must
				// therefore declare at least as many templated buttons as the saved XML holds, or
				// the ArrayList index throws.
				XMLSerializer.DeserializeFromString((string)allStates[1], toolbarItems);
				ProcessTemplates(toolbarItems);
				
				// Load control's base view state from array.
				base.LoadViewState(allStates[0]);
			}
		}
		#endregion


		#region client script files and init

		protected internal override string[] JavaScriptFiles
		{
			get
			{
				return new string[]{"RadToolbar.js", "RadButton.js"};
			}
		}

		protected override string[] ControlCssFiles
		{
			get 
			{
				return new string[] { SkinUrl};
			}
		}

		protected internal override string InitScript
		{
			get
			{
				StringBuilder sb = new StringBuilder();

				// restore the visibility of the buttons withing the toolbar items
				foreach (RadToolbarItem item in this.Items)
				{
					if (item is RadToolbarButton)
					{
						// Buttons are registered only when visible, matching the IDs placed in
						// ButtonIDArray.
						item.Visible = (bool)((RadToolbarButton)item).controlProperties["Visible"];

						if (item.Visible)
						{	
							RadToolbarButton button = (RadToolbarButton)item;
							button.InitScriptInitiliazer(sb);
						}
					}
				}
				// register the RadToolbar client object
				InitScriptInitiliazer(sb);

				return sb.ToString();
			}
		}
		#endregion

		/// <summary>
		/// Renders the toolbar.
		/// </summary>
		/// <param name="writer"></param>
		protected override void Render(HtmlTextWriter writer)
		{
			if (!this.DesignMode)
			{
				Page.VerifyRenderingInServerForm(this);
				Page.RegisterRequiresPostBack(this);
			}

			string warningMessage = string.Empty;
			// A warning is written even when rendering continues. If the conditions are not met,
			// nothing else is rendered, not even the wrapping div.
			bool conditionsMet = this.CheckWorkingConditions(out warningMessage);
			if (warningMessage != string.Empty)
				writer.Write(warningMessage);
			if (!conditionsMet)
				return;

			// write out a div with unique id
			writer.AddAttribute(HtmlTextWriterAttribute.Id, this.ClientID);
			writer.RenderBeginTag(HtmlTextWriterTag.Div);

			RenderVersionStamp(writer);

			if (!this.DesignMode)
			{
				RenderScriptFile(writer, "RadToolbar.js", "RadToolbar.js");
				RenderScriptFile(writer, "RadButton.js", "RadButton.js");

				RenderRuntimeSkin(writer);
				RenderHiddenInput(writer);
			}

			// update whether a button is visible from the web/file structure or from the script
			foreach (RadToolbarItem item in this.Items)
			{
				if (item is RadToolbarButton)
				{
					// Visibility is reset from the stored button state before rendering, so the
					// table and the client arrays agree.
					item.Visible = (bool)((RadToolbarButton)item).controlProperties["Visible"];
				}
			}
			// render the toolbar
			base.Render(writer);
			// register scripts
			if (!this.DesignMode)
			{
				// The script is written after the table so the elements it references already
				// exist in the page.
				writer.Write(GenerateScriptInitiliazer());
			}
			writer.RenderEndTag();
		}

		/// <summary>
		/// The toolbar itself renders as a table inside the div that carries ClientID. The table
		/// gets the id ClientID + "toolbar".
		/// </summary>
		public override void RenderBeginTag(HtmlTextWriter writer)
		{
			AddAttributesToRender(writer);
			writer.RenderBeginTag("table");
		}
		#region search child controls
		private Control FindControlEx(string id, ControlCollection controls)
		{
			int i;
			Control result = null;

			// This is a depth-first search across nested naming containers. The first control
			// whose ID matches is returned.
			for (i=0;i<controls.Count; i++)
			{
				if (controls[i].ID == id)
				{
					result = controls[i];
					break;
				}
				else
				{
					if (controls[i].Controls.Count>0)
					{
						result = FindControlEx(id, controls[i].Controls);
						if (result != null)
							break;
					}
				}
			}

			return result;
		}

		///<summary>
		/// Searches the current naming container for a server control with the specified id parameter.
		///</summary>
		public override Control FindControl(string id)
		{
			Control result = base.FindControl (id);

			// The recursive search is used only when the standard lookup within this naming
			// container finds nothing.
			if (result == null)
				return FindControlEx(id, this.Controls);
			else
				return result;
		}
		#endregion

		#endregion

		#region helpers

		internal string QuoteJScriptString(string value)
		{
			// Escapes a value for use inside a single- or double-quoted JavaScript string, for
			// example a"b becomes a\"b. A null value throws.
			StringBuilder builder = new StringBuilder(value.Length);
			for (int i = 0; i < value.Length; i++)
			{
				char ch = value[i];
				switch (ch)
				{
					case '\t':
						{
							builder.Append(@"\t");
							continue;
						}
					case '\n':
						{
							builder.Append(@"\n");
							continue;
						}
					case '\r':
						{
							builder.Append(@"\r");
							continue;
						}
					case '"':
						{
							builder.Append("\\\"");
							continue;
						}
					case '\'':
						{
							builder.Append(@"\'");
							continue;
						}
					case '\\':
						{
							builder.Append(@"\\");
							continue;
						}
				}
				builder.Append(value[i]);
			}
			return builder.ToString();
		}


		private void LoadDataSource()
		{
			// DataSource is not kept in view state, so it must be set again before every DataBind.
			IEnumerable dataSource = ConvertToIEnumerable(DataSource, DataMember);

			if (dataSource != null)
			{
				foreach(object dataitem  in dataSource)
				{
					RadToolbarButton newbutton = new RadToolbarButton();
					// If a field name is empty, the whole item's ToString() is used. Binding a
					// string[] {"Save"} with no fields gives a button whose CommandName,
					// ButtonText and ButtonImage are all "Save".
					if(this.ButtonCommandField != string.Empty)
					{
						//Get Command from DataMember
						newbutton.CommandName = Convert.ToString(DataBinder.GetPropertyValue(dataitem, ButtonCommandField));
					}
					else
					{
						//If Command has no DataMember, use the whole data item
						newbutton.CommandName = dataitem.ToString();
					}				
							
					if(this.ButtonTextField != string.Empty)
					{
						//Get Text from DataMember
						newbutton.ButtonText = Convert.ToString(DataBinder.GetPropertyValue(dataitem, ButtonTextField));
					}
					else
					{
						//If Text has no DataMember, use the whole data item
						newbutton.ButtonText = dataitem.ToString();
					}

					if(this.ButtonImageField != string.Empty)
					{
						//Get Image from DataMember
						newbutton.ButtonImage = Convert.ToString(DataBinder.GetPropertyValue(dataitem, ButtonImageField));
					}
					else
					{
						//If Image has no DataMember, use the whole data item
						newbutton.ButtonImage = dataitem.ToString();
					}

					// Buttons are appended after any existing items. ItemDataBound fires after the
					// button is already in the collection.
					_toolbarItems.Add(newbutton);
					RaiseItemDataBoundEvent(newbutton, dataitem);

				}	
			}
		}

		private IEnumerable ConvertToIEnumerable(object dataSource, string dataMember)
		{
			if (dataSource != null)
			{
				//DataSource can either be a IListSource or a plain list.
				IListSource listSource = (dataSource as IListSource);
				if (listSource != null)
				{
					IList iList = listSource.GetList();

					// If the list contains IListSources, manually select the ...
					if (!listSource.ContainsListCollection)
					{
						return iList;
					}
					if (iList != null && iList is ITypedList)
					{
						// ...and pick the first available list (if there are no DataMembers
						// that we can use)
						ITypedList typedList = (ITypedList) iList;

						PropertyDescriptorCollection itemProps = typedList.GetItemProperties(new PropertyDescriptor[]{});
						if (itemProps == null || itemProps.Count == 0)
						{
							throw new Exception("DataSet without DataMembers.");
						}
						//Otherwise, use the specified DataMember			
						PropertyDescriptor dataMemberProp = null;
						// With no DataMember the first list is used, for example the first table
						// of a DataSet. A named member is matched ignoring case.
						if (dataMember == null || dataMember.Length == 0)
						{
							dataMemberProp = itemProps[0];
						}
						else
						{
							dataMemberProp = itemProps.Find(dataMember, true);
						}

						if (dataMemberProp != null)
						{
							// The member's list is read from the first row of the container list.
							object dataItem = iList[0];
							object dataMemberValue = dataMemberProp.GetValue(dataItem);

							if (dataMemberValue != null && (dataMemberValue is IEnumerable))
							{
								return (IEnumerable) dataMemberValue;
							}
						}

						// Reached when the member is not found or its value is not enumerable.
						throw new Exception("Missing DataMember " + dataMember);
					}
				}
				// A list source that holds list collections but is not ITypedList falls through
				// here. If it is not IEnumerable either, null is returned and nothing is bound.
				if (dataSource is IEnumerable)
				{
					//In this case a dataMember is meaningless - we'll just be enumerating the dataSource
					return (IEnumerable) dataSource;
				}
			}

			return null;
		}


		/// <summary>
		/// Dynamically load the ContentFile property and regenerate the RadToolBar
		/// </summary>
		/// <param name="contentFile"></param>
		public void LoadContentFile(string contentFile)
		{
			this.ContentFile = contentFile;
			FillFromContentFile();
		}

		///<summary>
		/// Dynamically load a string with valid Xml which describes the RadToolBar content structure.
		///</summary>
		public void LoadXmlString(string xmlString)
		{
			RadToolbarItemCollection toolbarItems = new RadToolbarItemCollection(this);
			XMLSerializer.DeserializeFromString(xmlString, toolbarItems);
			ProcessTemplates(toolbarItems);
		}

		private void FillFromContentFile()
		{
			if (ContentFile == string.Empty)
				return;

			XmlDocument xmlDoc = new XmlDocument();
			XmlReaderSettings readerSettings = new XmlReaderSettings();
			// A DOCTYPE in the content file makes the reader throw instead of processing it.
			readerSettings.ProhibitDtd = true;
			if (ContentFile.ToLower().StartsWith("http://"))
			{
				using (XmlReader reader = XmlReader.Create(ContentFile, readerSettings))
					xmlDoc.Load(reader);
			}
			else
			{
				using (XmlReader reader = XmlReader.Create(Context.Server.MapPath(ContentFile), readerSettings))
					xmlDoc.Load(reader);
			}
			
			XMLSerializer.DeserializeFromXML(xmlDoc,_toolbarItems);
		}

		private void CreateChildControlCollection()
		{
			if (Orientation == RadToolbarOrientation.Horizontal)
			{
				// Horizontal layout uses one row. The end cells share it with the items, and
				// invisible items get no cell.
				HtmlTableRow row = new HtmlTableRow();
				Controls.Add(row);
				AddTopLeft(row, RadToolbarOrientation.Horizontal);

				foreach (RadToolbarItem item in _toolbarItems)
				{
					if (item is RadToolbarButton)
						item.Visible = (bool)((RadToolbarButton)item).controlProperties["Visible"];
					
					if (item.Visible == true)
						InsertHorizontalItem(row, item);
				}

				AddBotRight(row, RadToolbarOrientation.Horizontal);
			}
			else
			{
				// Vertical layout gives each item its own row. The top end sits in the first row
				// and the bottom end in a separate last row.
				HtmlTableRow topRow = new HtmlTableRow();
				Controls.Add(topRow);

				AddTopLeft(topRow, RadToolbarOrientation.Vertical);

				foreach (RadToolbarItem item in _toolbarItems)
					InsertVerticalItem(item);

				HtmlTableRow bottomRow = new HtmlTableRow();
				Controls.Add(bottomRow);

				AddBotRight(bottomRow, RadToolbarOrientation.Vertical);
			}
			// Throws if two toggled buttons share a group. This runs every time the child controls
			// are built.
			this.CheckToggleButtons();
			// Set here so RaiseItemAddedEvent knows later additions must be patched into the
			// existing table.
			this.ChildControlsCreated = true;
		}

		#endregion

		#region HTML generation

		private void InsertHorizontalItem(HtmlTableRow row, RadToolbarItem item)
		{
			HtmlTableCell cell = new HtmlTableCell();
			row.Controls.Add(cell);
			item.AddToControls(cell, this);
		}	

		private void InsertVerticalItem(RadToolbarItem item)
		{
			HtmlTableRow row = new HtmlTableRow();
			Controls.Add(row);
			HtmlTableCell cell = new HtmlTableCell();
			row.Controls.Add(cell);
			
			item.AddToControls(cell, this);
		}

		private void AddBotRight(HtmlTableRow row, RadToolbarOrientation cellOrientation)
		{
			// With ends off no cell is added. SyncPosition relies on this for its index offset.
			if (this.DisplayEnds == false)
				return;

			HtmlTableCell cell = AddEndCell(row);
			cell.Attributes.Add("id", this.ClientID +"_botright");
			// The class is derived from the skin. With skin "Default", horizontal gives
			// "Default_radtoolbar_right" and vertical gives "Default_radtoolbar_bot".
			if (cellOrientation == RadToolbarOrientation.Horizontal)
				cell.Attributes.Add("class", this.RuntimeSkin + "_radtoolbar_right");
			else
				cell.Attributes.Add("class", this.RuntimeSkin + "_radtoolbar_bot");
		}

		private void AddTopLeft(HtmlTableRow row, RadToolbarOrientation cellOrientation)
		{
			if (this.DisplayEnds == false)
				return;

			HtmlTableCell cell = AddEndCell(row);
			cell.Attributes.Add("id", this.ClientID +"_topleft");
			if (cellOrientation == RadToolbarOrientation.Horizontal)
				cell.Attributes.Add("class", this.RuntimeSkin + "_radtoolbar_left");
			else
				cell.Attributes.Add("class", this.RuntimeSkin + "_radtoolbar_top");
		}

		private static HtmlTableCell AddEndCell(HtmlTableRow row)
		{
			// incorporate the end cell look
			HtmlTableCell cell = new HtmlTableCell();
			row.Controls.Add(cell);
			return cell;
		}

		/// <summary>
		/// Returns the ClientID of the enclosing dockable object, if any.
		/// </summary>
		/// <returns></returns>
		private string CheckInDockableObject()
		{
			for (Control parent = this.Parent; parent != null; parent = parent.Parent)
			{
				// The match is on the type name only, and the nearest such ancestor is used.
				if (parent.GetType().Name == "RadDockableObject")
					return parent.ClientID;
			}
			return string.Empty;
		}

		/// <summary>
		/// Writes the client-side initialization of the RadToolbar object.
		/// </summary>
		/// <param name="sb"></param>
		private void InitScriptInitiliazer(StringBuilder sb)
		{
			// Counts only visible buttons, so NumberOfButtons equals the length of ButtonIDArray.
			int numberOfButtons = Items.Buttons.Count;
			foreach (RadToolbarItem item in Items.Buttons)
			{
				if (!item.Visible)
					numberOfButtons--;
			}

			sb.AppendFormat("window[\"{0}\"] = new RadToolbar('{0}');", this.ClientID);
			sb.AppendFormat("window[\"{0}\"].ButtonIDArray = new Array({1});", this.ClientID, GenerateArray(ArrayType.ButtonID));
			sb.AppendFormat("window[\"{0}\"].ButtonCommandArray = new Array({1});", this.ClientID, GenerateArray(ArrayType.ButtonCommand));
			// SeparatorIDArray is emitted only when the toolbar has separators.
			if (_toolbarItems.Separators.Count > 0)
				sb.AppendFormat("window[\"{0}\"].SeparatorIDArray = new Array({1});", this.ClientID, GenerateArray(ArrayType.ImageID));
			sb.AppendFormat("window[\"{0}\"].UniqueID = '{1}';", this.ClientID, this.UniqueID);
			// Boolean.ToString gives "True"/"False", so it is lowered to produce JavaScript
			// literals.
			sb.AppendFormat("window[\"{0}\"].DisplayEnds = {1};", this.ClientID, this.DisplayEnds.ToString().ToLower());
			sb.AppendFormat("window[\"{0}\"].NumberOfButtons = {1};", this.ClientID, numberOfButtons);
			sb.AppendFormat("window[\"{0}\"].HiddenInputID = '{1}';", this.ClientID, this.HiddenInputID);
			sb.AppendFormat("window[\"{0}\"].Orientation = '{1}';", this.ClientID, this.Orientation);
			sb.AppendFormat("window[\"{0}\"].ShortcutKey = '{1}';", this.ClientID, this.ShortcutKey);
			sb.AppendFormat("window[\"{0}\"].Skin = '{1}';", this.ClientID, this.RuntimeSkin);

			string dockableObjectID = CheckInDockableObject();
			if (dockableObjectID != string.Empty)
				sb.AppendFormat("window[\"{0}\"].DockableObjectID = '{1}';", this.ClientID, dockableObjectID);

			sb.AppendFormat("window[\"{0}\"].ImagesPath = '{1}';", this.ClientID, this.SkinImages);

			if (this.AutoPostBack == true)
			{
				sb.AppendFormat("window[\"{0}\"].AutoPostBack = {1};", this.ClientID, this.AutoPostBack.ToString().ToLower());
				sb.AppendFormat("window[\"{0}\"].UniqueID = \"{1}\";", this.ClientID, this.UniqueID);
				sb.AppendFormat("window[\"{0}\"].CausesValidation = {1};", this.ClientID, this.CausesValidation.ToString().ToLower());
				sb.AppendFormat("window[\"{0}\"].PostBackFunction = \"{1}('{2}','@@arguments@@');\";", this.ClientID, "__doPostBack", this.UniqueID);
				// The post-back reference is embedded inside a double-quoted script string, so
				// quotes and backslashes in it must be escaped.
				sb.AppendFormat("window[\"{0}\"].PostBackEventOptions = \"{1}\";", this.ClientID, QuoteJScriptString(GetPostBackOptionsClientObject()));
				// makes sure the page emits the __doPostBack function
				Page.GetPostBackEventReference(this);
			}

			sb.AppendFormat("window[\"{0}\"].UseFadeEffect = {1};", this.ClientID, this.UseFadeEffect.ToString().ToLower());
			sb.AppendFormat("window[\"{0}\"].Start();", this.ClientID);
		}

		/// <summary>
		/// Registers the RadToolbarButton properties.
		/// </summary>
		/// <returns></returns>
		private string GenerateScriptInitiliazer()
		{
			// A toolbar with no buttons at all, only separators for example, gets no client
			// object.
			if (this._toolbarItems.Buttons.Count ==0)
				return string.Empty;

			StringBuilder sb = new StringBuilder();
			sb.Append("<script type=\"text/javascript\">");
			
			InitScriptInitiliazer(sb);

			sb.Append("</script>");
			return sb.ToString();
		}
		#endregion
		#region Manage Attributes
		/// <summary>
		/// Adds the tool's attributes so that they can be rendered on the server.
		/// </summary>
		/// <param name="writer">HtmlTextWriter</param>
		protected override void AddAttributesToRender(HtmlTextWriter writer)
		{
			// These are dropped so a user-set id, height or width cannot override the generated id
			// and layout.
			Attributes.Remove("id");
			Attributes.Remove("height");
			Attributes.Remove("width");

			writer.AddAttribute(HtmlTextWriterAttribute.Id, this.ClientID + "toolbar");

			writer.AddAttribute("cellpadding", "0px");
			writer.AddAttribute("cellspacing", "0px");

			Attributes.AddAttributes(writer);
		}

		private void RenderHiddenInput(HtmlTextWriter writer)
		{
			writer.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
			writer.AddAttribute(HtmlTextWriterAttribute.Name, this.HiddenInputName);
			writer.AddAttribute(HtmlTextWriterAttribute.Id, this.HiddenInputID);
			writer.RenderBeginTag(HtmlTextWriterTag.Input);
			writer.RenderEndTag();
		}
		#endregion
		#region Templates
		private void ProcessTemplates(RadToolbarItemCollection collection)
		{
			ArrayList templateButtons = _toolbarItems.GetTemplatedButtons();

			IEnumerator newIter = collection.GetEnumerator();

			RadToolbarItemCollection newToolbarItems = new RadToolbarItemCollection(this);

			int i = 0;
			while (newIter.MoveNext())
			{
				RadToolbarItem newItem = (RadToolbarItem)newIter.Current;
				if (newItem.ItemType == RadToolbarItemType.TemplateButton)
				{
					// Template buttons are matched by position, not by name. The third
					// TemplateButton in the incoming XML gets the third templated button of the
					// current collection.
					newItem = (RadToolbarItem)templateButtons[i++];
				}
				newToolbarItems.Add(newItem);
			}
			// The whole collection is swapped. References to the previous collection no longer
			// reach this toolbar's items.
			_toolbarItems = newToolbarItems;
		}
		#endregion

		#region Process Client Buttons Data
		private bool ProcessPostData(string stateData)
		{
			bool updatedTool = false;

			if (stateData == null || stateData.Length == 0)
				return updatedTool;
		
			// 1 - split the string
			string[] ex = stateData.Split('#');

			if (Orientation != (RadToolbarOrientation) Enum.Parse(Orientation.GetType(), ex[0], true))
			{
				Orientation = (RadToolbarOrientation) Enum.Parse(Orientation.GetType(), ex[0], true);
				updatedTool = true;
			}
			
			// 2 - skip Parent properties begin from 1
			for (int count = 1; count < ex.Length; count++)
			{
				string[] buttonInfo = ex[count].Split(',');

				// restore the main item
				RadToolbarButton button = Items.GetButtonByCommandName(buttonInfo[(int)SerializationFlags.CommandName]);
					
 
				if (button != null)
				{
					if (button.ProcessPostData(buttonInfo) == true)
						updatedTool = true;
				}
			}
			// True when the orientation or any button changed. RaisePostDataChangedEvent does
			// nothing with it.
			return updatedTool;
		}

		#endregion

		/// <summary>
		/// Verifies that no two toggle buttons of the same button group are toggled at the same time.
		/// </summary>
		private void CheckToggleButtons()
		{
			Hashtable groups = new Hashtable();
			
			foreach (RadToolbarToggleButton button in _toolbarItems.ToggleButtons)
			{
				// Buttons with no group or not toggled are ignored. Only the second toggled button
				// in a group triggers the exception.
				if (button.ButtonGroup != string.Empty && button.Toggled == true)
				{
					if (groups[button.ButtonGroup] != null)
						throw new Exception("No two toggle buttons of the same button group may be toggled at the same time.");
					else
						groups[button.ButtonGroup] = 1;
				}
			}
		}
		#region Moving Items (Drag and Drop)
		private void SynchronizeControls(RadToolbarItem newItem)
		{
			if (this.Orientation == RadToolbarOrientation.Horizontal)
				SyncHorizontal(newItem);
			else
				SyncVertical(newItem);
		}
		

		private void SyncHorizontal(RadToolbarItem newItem)
		{
			int newPosition = SyncPosition(newItem);
			
			InsertHorizontalAtPos(newItem, newPosition);
		}

		private void SyncVertical(RadToolbarItem newItem)
		{
			int newPosition = SyncPosition(newItem);

			InsertVerticalAtPos(newItem, newPosition);
		}

		/// <summary>
		/// Returns the position at which the new item is inserted,
		/// taking the top/left end into account.
		/// </summary>
		/// <returns></returns>
		private int SyncPosition(RadToolbarItem newItem)
		{
			int position = 0;
			// Counts the items before newItem that have a cell: the horizontal row gives an
			// invisible item none.
			int cells = 0;

			for (int i=0; i < this.Items.Count; i++)
			{
				if (this.Items[i] == newItem) 
				{
					// With ends displayed, the first cell is the top/left end, and the vertical
					// table always has its first row, so the item's index is shifted by one. For
					// example, an item after two items with cells goes to cell 3.
					if (DisplayEnds == true || Orientation == RadToolbarOrientation.Vertical)
						position = cells + 1;
					else
						position = cells;
				}
				if (this.Items[i].Parent != null)
					cells++;
			}

			// Returns 0 when the item is not in Items. If the same item appears twice, the last
			// index wins.
			return position;
		}

		private void InsertHorizontalAtPos(RadToolbarItem newItem, int position)
		{
			// insert into the first row
			if(!(this.Controls[0] is HtmlTableRow))
				return;

			HtmlTableRow row = (HtmlTableRow)this.Controls[0];

			HtmlTableCell cell = new HtmlTableCell();
			row.Controls.AddAt(position, cell);
			
			newItem.AddToControls(cell, this);
		}

		private void InsertVerticalAtPos(RadToolbarItem newItem, int position)
		{
			HtmlTableRow row = new HtmlTableRow();
			this.Controls.AddAt(position, row);
			HtmlTableCell cell = new HtmlTableCell();
			row.Controls.Add(cell);
			
			cell.Controls.Add(newItem);
			newItem.AddToControls(cell, this);
		}
		#endregion
	}
	#endregion
}
