namespace Telerik.WebControls
{
	#region Using directives

	using System;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.ComponentModel;
	using System.Collections;
	using System.Security.Permissions;
	using System.Text;
	using System.Xml;
	using System.Web.UI.HtmlControls;

	#endregion
	
	/// <summary>
	/// <p>Represents a generic button for RadToolbar. As such, it can be used for repetitive tasks where controls must be
	///  substituted quickly. Each button can call client-side or server-side functions once it is clicked.</p>
	/// </summary>
	[ParseChildren(true)]
	public class RadToolbarButton : RadToolbarItem, IAttributeAccessor
	{
		#region Public Properties
		/// <summary>
		/// Backing store for most button settings, keyed by property name. The value types seeded
		/// in the constructor decide how DeserializeFromXml converts each attribute, so every key
		/// must start with a value of the right type.
		/// </summary>
		internal Hashtable controlProperties;

		/// <summary>
		/// Specifies the what is the display type of the button
		/// </summary>
		public enum ButtonDisplayType : int
		{
			/// <summary>
			/// Displays text only
			/// </summary>
			TextOnly,
			/// <summary>
			/// Displays image only
			/// </summary>
			ImageOnly,
			/// <summary>
			/// Displays text with image to the right
			/// </summary>
			TextImage
		};
		#endregion
		#region Init

		/// <summary>
		/// Initializes the controlProperties property
		/// </summary>
		public RadToolbarButton()
			:base()
		{
			// Defaults must be non-null: DeserializeFromXml tests the stored value's type, and a
			// null entry would treat a known property as an unknown extra attribute.
			controlProperties=new Hashtable();
			controlProperties["AutoPostBack"]=false;
			controlProperties["DisplayType"]=ButtonDisplayType.ImageOnly;
			controlProperties["ToolTip"]=string.Empty;
			controlProperties["CommandName"]=string.Empty;
			controlProperties["ButtonText"]=string.Empty;
			controlProperties["AccessKey"]=string.Empty;
			controlProperties["ButtonImage"]=string.Empty;
			controlProperties["Visible"]=true;
			controlProperties["Hidden"]=false;
			controlProperties["Enabled"]=true;
			controlProperties["Width"]=Unit.Empty;
			controlProperties["Height"]=Unit.Empty;
			controlProperties["CommandArgument"]=string.Empty;
			controlProperties["BubbleCommandArgument"]=string.Empty;
			controlProperties["BubbleCommandName"]=string.Empty;
			controlProperties["CausesValidation"]=true;
		}
		#endregion

		#region Custom Properties
		/// <summary>
		/// Gets the parent toolbar.
		/// </summary>
		/// <value>The parent toolbar.</value>
		[Browsable(false)]
        [Bindable(false)]
        public RadToolbar ParentToolbar
		{
			get
			{
				return _parent;
			}
		}

		/// <summary>
		/// Specifies a command name to be used for bubbling events.
		/// This is used in the CommandEventArgs parameter for the RaiseBubbleEvent.
		/// </summary>
		/// <value></value>
		[Description("Specifies a command name to be used for bubbling events. This is used in the CommandEventArgs parameter for the RaiseBubbleEvent.")]
		[Category("Behavior")]
		[DefaultValue("")]
		[Obsolete("Obsolete. CommandName is used instead.",true)]
		public string BubbleCommandName
		{
			get
			{
				return (string)controlProperties["BubbleCommandName"];
			}
			set
			{
				controlProperties["BubbleCommandName"]=value;
			}
		}

		/// <summary>
		/// Specifies the key to use to activate the web server control.
		/// </summary>
		/// <value></value>
		[DefaultValue("")]
        public override string AccessKey
        {
			get
			{
				return (string)controlProperties["AccessKey"];
			}
			set
			{
				controlProperties["AccessKey"]=value;
			}
		}

		/// <summary>
		/// Specifies a command argument to be used for bubbling events.
		/// This is used in the CommandEventArgs parameter for the RaiseBubbleEvent.
		/// </summary>
		/// <value></value>
		[Description("Specifies a command argument to be used for bubbling events. This is used in the CommandEventArgs parameter for the RaiseBubbleEvent.")]
		[Category("Behavior")]
		[DefaultValue("")]
		[Obsolete("Obsolete. Please, use CommandArgument instead",true)]
		public string BubbleCommandArgument
		{
			get
			{
				return (string)controlProperties["BubbleCommandArgument"];
			}
			set
			{
				controlProperties["BubbleCommandArgument"]=value;
			}
		}

		/// <summary>
		/// Specifies a command argument to be used for bubbling events.
		/// This is used in the CommandEventArgs parameter for the RaiseBubbleEvent.
		/// </summary>
		/// <value></value>
		[Description("Specifies a command argument to be used for bubbling events. This is used in the CommandEventArgs parameter for the RaiseBubbleEvent.")]
		[Category("Behavior")]
		[DefaultValue("")]
		public string CommandArgument
		{
			get
			{
				return (string) controlProperties["CommandArgument"];
			}
			set
			{
				controlProperties["CommandArgument"]=value;
			}
		}

		/// <summary>
		/// Provides data binding support
		/// </summary>
		/// <value></value>
		[Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object DataItem
		{
			get
			{
				return _dataItem;
			}
			set
			{
				_dataItem=value;
			}
		}

		/// <summary>
		/// Specifies how the RadToolbarButton is rendered.
		/// </summary>
		[Description("Specifies how the RadToolbarButton is rendered.")]
		[Category("Appearance")]
		[DefaultValue(ButtonDisplayType.ImageOnly)]
		public ButtonDisplayType DisplayType
		{
			get
			{
				return (ButtonDisplayType)controlProperties["DisplayType"];
			}
			set
			{
				controlProperties["DisplayType"]=value;
			}
		}
		
		/// <summary>
		/// Specifies the tooltip text that is displayed when the user hovers the mouse pointer over the button.
		/// </summary>
		[Category("Behavior")]
		[Description("Specifies the tooltip text that is displayed when the user hovers the mouse pointer over the button.")]
		[DefaultValue("")]
        public override string ToolTip
        {
			get
			{
				return (string)controlProperties["ToolTip"];
			}
			set
			{
				controlProperties["ToolTip"]=value;
			}
		}

		/// <summary>
		/// Specifies the command name of the button. Unique.
		/// </summary>
		[Category("Misc")]
		[Description("Specifies the command name of the button. Unique.")]
		[DefaultValue("")]
		public string CommandName
		{
			get
			{
				return (string)controlProperties["CommandName"]; 
			}
			set
			{
				// '#' and ',' are refused, so CommandName can be embedded in delimited state
				// strings. A null value throws NullReferenceException here.
				if(value.IndexOf("#")!=-1 || value.IndexOf(",") !=-1) 
				{
					throw new Exception("Invalid characters in CommandName property!");
				}
				controlProperties["CommandName"]=value;
			}
		}

		/// <summary>
		/// Specifies the text to be displayed on the button.
		/// </summary>
		[Category("Misc")]
		[Description("Specifies the text to be displayed on the button.")]
		[DefaultValue("")]
		public string ButtonText
		{
			get
			{
				// Falls back to CommandName when no text is set, so a button with CommandName
				// "Save" and no text shows "Save".
				if((string)controlProperties["ButtonText"]!=string.Empty)
					return (string)controlProperties["ButtonText"];
				else
					return (string)controlProperties["CommandName"];
			}
			set
			{
				controlProperties["ButtonText"]=value;
			}
		}

		/// <summary>
		/// Specifies the image to be displayed on the button.
		/// </summary>
		[Category("Misc")]
		[Description("Specifies the image to be displayed on the button.")]
		[DefaultValue("")]
		public string ButtonImage
		{
			get
			{
				// Falls back to CommandName plus ".gif", so CommandName "Save" gives "Save.gif",
				// resolved under the images folder in SetImage.
				if((string)controlProperties["ButtonImage"]!=string.Empty)
					return (string)controlProperties["ButtonImage"];
				else
					return (string)controlProperties["CommandName"]+".gif";
			}
			set
			{
				controlProperties["ButtonImage"]=value;
			}
		}

		/// <summary>
		/// Initially whether to show the button. This is a visual property
		/// </summary>
		public override bool Visible
		{
			get
			{
				return base.Visible;
			}
			set
			{
				// Kept in both places so the visibility is also written out by SerializeToXML.
				base.Visible=value;
				controlProperties["Visible"]=value;
			}
		}

		/// <summary>
		/// When true this button is hidden on the client.
		/// </summary>
		public bool Hidden
		{
			get
			{
				return (bool)controlProperties["Hidden"];
			}
			set
			{
				controlProperties["Hidden"]=value;
			}
		}

		/// <summary>
		/// Gets or sets whether the button is enabled.
		/// </summary>
		public override bool Enabled
		{
			get
			{
				return (bool)controlProperties["Enabled"];
			}
			set
			{
				controlProperties["Enabled"]=value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether [causes validation].
		/// </summary>
		/// <value><c>true</c> if [causes validation]; otherwise, <c>false</c>.</value>
		[DefaultValue(true)]
        public bool CausesValidation
        {
			get
			{
				// Parsed from its string form because deserialization or IAttributeAccessor may
				// have stored text rather than a bool.
				if(controlProperties["CausesValidation"]==null) return true;
				return Boolean.Parse(controlProperties["CausesValidation"].ToString());
			}
			set
			{
				controlProperties["CausesValidation"]=value;
			}
		}

		/// <summary>
		/// Specifies the width of the button.
		/// </summary>
		[Category("Layout")]
		[Description("Specifies the width of the button.")]
		[DefaultValue(typeof(System.Web.UI.WebControls.Unit),"")]
        public override Unit Width
        {
			get
			{
				return (Unit)controlProperties["Width"];
			}
			set
			{
				controlProperties["Width"]=value;
			}
		}
		
		/// <summary>
		/// Specifies the height of the button.
		/// </summary>
		[Category("Layout")]
		[Description("Specifies the height of the button.")]
		[DefaultValue(typeof(System.Web.UI.WebControls.Unit),"")]
        public override Unit Height
        {
			get
			{
				return (Unit)controlProperties["Height"];
			}
			set
			{
				controlProperties["Height"]=value;
			}
		}
		#endregion

		#region Variables
		private RadToolbar _parent;
		private object _dataItem;
		#endregion
		#region Rendering Controls
		/// <summary>
		/// Ignores parsed sub objects.
		/// </summary>
		/// <param name="o"></param>
		protected override void AddParsedSubObject(object o)
		{
		}

		/// <summary>
		/// Creates the <see cref="T:System.Web.UI.Control"></see> object's child controls.
		/// </summary>
		protected override void CreateChildControls()
		{
			// A parent is set only by AddToControls, so a button added outside a toolbar fails
			// here.
			if(ParentToolbar == null)
			{
				throw new Exception("RadToolbarButton must reside inside a RadToolBar");
			}

			// CommandName names the client object and is the uniqueness key, so it cannot be
			// empty.
			if (CommandName == string.Empty)
				throw new Exception("Property CommandName must have a value.");

            SetAttributes(this);

            CreateSubItems(this);
		}

        protected override void Render(HtmlTextWriter writer)
        {
            writer.WriteBeginTag("div");
            Attributes.Render(writer);
            writer.Write(HtmlTextWriter.TagRightChar);
            RenderContents(writer);
            writer.WriteEndTag("div");
            // The start-up script follows the closing div so the element exists when the script
            // runs.
            writer.Write(GenerateScriptInitiliazer());
        }

        private void SetAttributes(WebControl button_div)
        {
            /* container properties */
            if (Height != Unit.Empty)
            {
                button_div.Style.Add("height", Height.ToString());
            }
            else
            {
                // Falls back to the toolbar-wide button size when the button sets none.
                button_div.Style.Add("height", _parent.ButtonHeight.ToString());
            }

            if (Width != Unit.Empty)
            {
                button_div.Style.Add("width", Width.ToString());
            }
            else
            {
                button_div.Style.Add("width", _parent.ButtonWidth.ToString());
            }

            button_div.Style.Add("text-align", "center");
            button_div.Style.Add("overflow", "hidden");

            if (ToolTip != String.Empty)
            {
                button_div.Attributes.Add("title", ToolTip);
            }

            if (!Enabled)
            {
                // Set on Attributes, which is the same collection as button_div's because
                // SetAttributes is only called with this.
                Attributes.Add("disabled","disabled");
            }
            else
            {
                Attributes.Remove("disabled");
            }

            /* instantiate id */
            button_div.Attributes.Add("id", ClientID);
            /* set class of the control */
            if (IsToggle())
            {
                if (DisplayType == ButtonDisplayType.TextImage || DisplayType == ButtonDisplayType.TextOnly)
                {
                    // Toggle and plain buttons, and text and image-only layouts, each get a
                    // distinct skin class suffix; for skin "Default" an image-only plain button
                    // gets "Default_radbutton_normal".
                    button_div.Attributes.Add("class", ParentToolbar.RuntimeSkin + "_radtbutton_text_normal");
                }
                else
                {
                    button_div.Attributes.Add("class", ParentToolbar.RuntimeSkin + "_radtbutton_normal");
                }
            }
            else
            {
                if (DisplayType == ButtonDisplayType.TextImage || DisplayType == ButtonDisplayType.TextOnly)
                {
                    button_div.Attributes.Add("class", ParentToolbar.RuntimeSkin + "_radbutton_text_normal");
                }
                else
                {
                    button_div.Attributes.Add("class", ParentToolbar.RuntimeSkin + "_radbutton_normal");
                }
            }
        }


        private void CreateSubItems(WebControl button_div)
        {
            switch (DisplayType)
            {
                case ButtonDisplayType.ImageOnly:
                    HtmlImage img = new HtmlImage();
                    button_div.Controls.Add(img);
                    img.Attributes.Add("id", "img_" + ClientID);
                    img.Attributes.Add("alt", ToolTip);
                    SetImage(img);
                    break;
                case ButtonDisplayType.TextImage:
                    HtmlImage img_text = new HtmlImage();
                    /* image */
                    button_div.Controls.Add(img_text);
                    /* container properties */
                    if (Width != Unit.Empty)
                    {
                        // Overrides the width set in SetAttributes: without an explicit Width,
                        // text-with-image buttons fill their cell.
                        button_div.Style.Add("width", Width.ToString());
                    }
                    else
                    {
                        button_div.Style.Add("width", "100%");
                    }
                    button_div.Style.Add("float", "left");

                    img_text.Attributes.Add("id", "img_" + ClientID);
                    img_text.Attributes.Add("alt", ToolTip);
                    SetImage(img_text);

                    /* to inner-align img,use this style */
                    img_text.Style.Add(HtmlTextWriterStyle.Display, "inline-block");
                    img_text.Style.Add(HtmlTextWriterStyle.VerticalAlign, "middle");

                    /* span containing text */
                    HtmlGenericControl span_text = new HtmlGenericControl(
                        "span");
                    button_div.Controls.Add(span_text);
                    // InnerHtml, so markup in ButtonText is emitted as HTML, not encoded.
                    span_text.InnerHtml = ButtonText;
                    span_text.Style.Add("white-space", "nowrap");
                    span_text.Style.Add("padding", "2px");
                    break;
                case ButtonDisplayType.TextOnly:
                    /* instance */
                    HtmlGenericControl span = new HtmlGenericControl(
                        "span");
                    button_div.Controls.Add(span);

                    /* container properties */
                    if (Width != Unit.Empty)
                    {
                        button_div.Style.Add("width", Width.ToString());
                    }
                    else
                    {
                        // Text-only buttons size to their text unless Width is set.
                        button_div.Style.Add("width", "auto");
                    }

                    span.Style.Add("white-space", "nowrap");
                    span.Style.Add("padding", "2px");

                    /* instance properties */
                    span.InnerHtml = ButtonText;
                    break;
            }
        }


        private void SetImage(HtmlImage button_image)
        {
            // ImagesDir takes precedence; the skin image folder is used only when it is empty.
            if (_parent.ImagesDir != String.Empty)
            {
                button_image.Src = ParentToolbar.ImagesDir + ButtonImage;
            }
            else
            {
                button_image.Src = ParentToolbar.SkinImages + ButtonImage;
            }


        }

		#endregion

        #region Clientside Methods

		/// <summary>
		/// Determines whether is toggle.
		/// </summary>
		/// <returns>
		/// 	<c>true</c> if is toggle; otherwise, <c>false</c>.
		/// </returns>
		protected internal virtual bool IsToggle()
		{
			return false;
		}

		/// <summary>
		/// Toggles the button initializer.
		/// </summary>
		/// <param name="sb">The sb.</param>
		protected virtual void ToggleButtonInitializer(StringBuilder sb)
		{
		}

		internal void InitScriptInitiliazer(StringBuilder sb)
		{
			// Creates a global JavaScript object named after ClientID, so ClientID must be a valid
			// script identifier; values are placed in single quotes, CommandName escaped.
			sb.AppendFormat("window.{0} = new RadToolbarButton('{0}','{1}');", ClientID, ParentToolbar.ClientID);
			sb.AppendFormat("{0}.IsToggle = {1};", ClientID, IsToggle().ToString().ToLower());
			sb.AppendFormat("{0}.CommandName = '{1}';", ClientID, System.Web.HttpUtility.JavaScriptStringEncode(CommandName));
			sb.AppendFormat("{0}.Enabled = {1};", ClientID, Enabled.ToString().ToLower());
			sb.AppendFormat("{0}.Hidden = {1};", ClientID, Hidden.ToString().ToLower());
			sb.AppendFormat("{0}.DisplayType = '{1}';", ClientID, DisplayType);
			sb.AppendFormat("{0}.Skin = '{1}';", ClientID, ParentToolbar.RuntimeSkin);
			sb.AppendFormat("{0}.CausesValidation = {1};", ClientID, CausesValidation.ToString().ToLower());
			if(AccessKey!=String.Empty)
			{
				// Only the first character of AccessKey is passed to the client.
				sb.AppendFormat("{0}.AccessKey = '{1}';", ClientID, AccessKey.Substring(0, 1));	
			}
            
			// Hook for subclasses to add their settings before Start() runs on the client.
			ToggleButtonInitializer(sb);
			sb.AppendFormat("{0}.Start();", ClientID);
		}

		/// <summary>
		/// Generates the script initiliazer.
		/// </summary>
		/// <returns></returns>
		protected virtual string GenerateScriptInitiliazer()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			sb.Append("<script type=\"text/javascript\">");
			InitScriptInitiliazer(sb);
			sb.Append("</script>");
			return sb.ToString();
		}

		#endregion
		#region Server
		internal override bool ProcessPostData(string[] state)
		{
			bool raisePostBackChange = false;
			// The Enabled and Hidden entries carry "1" for true, anything else for false; the array
			// must hold at least three entries.
			if (Enabled != (state[(int)SerializationFlags.Enabled] == "1"))
			{
				Enabled = state[(int)SerializationFlags.Enabled] == "1";
				raisePostBackChange = true;
			}
			if (Hidden != (state[(int)SerializationFlags.Hidden] == "1"))
			{
				Hidden = state[(int)SerializationFlags.Hidden] == "1";
				raisePostBackChange = true;
			}
			return raisePostBackChange;
		}

		internal override void BeforeAddToCollection(RadToolbarItemCollection collection)
		{
			// Buttons includes toggle buttons, so plain and toggle buttons share one CommandName
			// namespace; a duplicate throws before insertion.
			foreach (RadToolbarButton button in collection.Buttons )
			{
				if (button.CommandName == CommandName) 
				{
					throw new Exception("No two buttons may have the same CommandName property");
				}
			}
		}

		internal override XmlElement SerializeToXML(XmlDocument xmlDoc)
		{
			XmlElement el = xmlDoc.CreateElement("Button");
			IDictionaryEnumerator enumerator = controlProperties.GetEnumerator ();
			while(enumerator.MoveNext ())
			{
				// Empty values are skipped, so defaults such as empty ToolTip are not written and
				// stay at their seeded value on load.
				if(Convert.ToString(enumerator.Value) != string.Empty)
				{
					el.SetAttribute(Convert.ToString(enumerator.Key), 
						Convert.ToString(enumerator.Value));
				}
			}
			return el;
		}

		internal override void DeserializeFromXml(System.Xml.XmlElement xmlEl)
		{
			foreach(XmlAttribute attribute in xmlEl.Attributes)
			{
				// The existing value's type picks the conversion; since CommandName is held as a
				// string, loading bypasses its character check.
				object ob = controlProperties[attribute.Name];
				if(ob is string)
				{
					controlProperties[attribute.Name] = attribute.Value;
				}
				else if(ob is int)
				{
					controlProperties[attribute.Name] = Convert.ToInt32(attribute.Value);
				}
				else if(ob is Enum)
				{
					controlProperties[attribute.Name] = Enum.Parse(ob.GetType(), attribute.Value, true);
				}
				else if(ob is bool)
				{
					controlProperties[attribute.Name] = Convert.ToBoolean(attribute.Value);
				}
				else if(ob is Unit)
				{
					controlProperties[attribute.Name] = Unit.Parse(attribute.Value);
				}
				else if(ob == null)
				{
					// Unknown attribute names are stored as strings and also rendered as HTML
					// attributes.
					controlProperties.Add(attribute.Name, attribute.Value);
					Attributes[attribute.Name] = attribute.Value;
				}
			}
			// The Visible getter reads the control's own flag, so it takes the loaded value too.
			base.Visible = (bool)controlProperties["Visible"];
		}

		#endregion
        #region RadToolbarItem Members
        #region Server
        /// <summary>
        /// Gets the type of the item.
        /// </summary>
        /// <value>The type of the item.</value>
        [Bindable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
		public override RadToolbarItemType ItemType
		{
			get
			{
				return RadToolbarItemType.Button;
			}
		}

		internal override void AddToControls(HtmlTableCell cell, RadToolbar instance)
		{
			this._parent = instance;
			if (instance.Orientation == RadToolbarOrientation.Horizontal)
			{
				cell.Attributes.Add("class", _parent.RuntimeSkin + "_radtoolbar_horizontal");
			}
			else
			{
				cell.Attributes.Add("class", _parent.RuntimeSkin + "_radtoolbar_vertical");
			}
			cell.Controls.Add(this);
		}
		#endregion
        #region IAttributeAccessor members
        string IAttributeAccessor.GetAttribute(string name)
		{
			return Convert.ToString(controlProperties[name]);
		}

		void IAttributeAccessor.SetAttribute(string name, string value)
		{
			// Hashtable.Add throws if the name is already present, including any seeded property
			// name.
			controlProperties.Add(name, value);
			Attributes.Add(name, value);
		}
		#endregion
        #endregion
	}
}
