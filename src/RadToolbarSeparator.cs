namespace Telerik.WebControls
{
	#region Using directives

	using System.ComponentModel;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;
	using System.Web.UI.WebControls;

	#endregion

	/// <summary>
	/// Summary description for RadToolbarSeparator.
	/// </summary>
	public class RadToolbarSeparator : RadToolbarItem
	{
		private RadToolbar _parent;
		internal RadToolbar ParentToolbar
		{
			get
			{
				return _parent;
			}
			set
			{
				this._parent = value;
			}
		}

		/// <summary>
		/// Creates the <see cref="T:System.Web.UI.Control"></see> object's child controls.
		/// </summary>
		protected override void CreateChildControls()
		{
            // Depends on ParentToolbar, which only AddToControls sets; creating children earlier
            // throws NullReferenceException.
            Attributes.Add("id", ClientID);
            if (_parent.Orientation == RadToolbarOrientation.Horizontal)
            {
                // Horizontal toolbars use the "_h" class and vertical ones "_v", prefixed by the
                // skin name.
                Attributes.Add("class", _parent.RuntimeSkin + "_radseparator_h");
            }
            else
            {
                Attributes.Add("class", _parent.RuntimeSkin + "_radseparator_v");
            }
        }
        
        /// <summary>
        /// Renders the beginning tag of the server control to the specified <see cref="T:System.Web.UI.HtmlTextWriter"></see> object, which writes content to be rendered on the client.
        /// </summary>
        /// <param name="writer">The <see cref="T:System.Web.UI.HtmlTextWriter"></see> object that receives the server control content.</param>
        public override void RenderBeginTag(HtmlTextWriter writer)
        {
            AddAttributesToRender(writer);
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
        }
        
        /// <summary>
        /// Renders the control to the specified HTML writer.
        /// </summary>
        /// <param name="writer">The <see cref="T:System.Web.UI.HtmlTextWriter"></see> object that receives the control content.</param>
		protected override void Render(HtmlTextWriter writer)
		{
            // Writes the div by hand with the attributes set in CreateChildControls; no start-up
            // script is emitted for separators.
            writer.WriteBeginTag("div");
            this.Attributes.Render(writer);
            writer.Write(HtmlTextWriter.TagRightChar);
            this.RenderContents(writer);
            writer.WriteEndTag("div");
		}

		internal override void BeforeAddToCollection(RadToolbarItemCollection collection)
		{
		}

		internal override void DeserializeFromXml(System.Xml.XmlElement xmlEl)
		{
			
		}

		internal override void AddToControls(HtmlTableCell cell, RadToolbar instance)
		{
			this.ParentToolbar = instance;
			if (instance.Orientation == RadToolbarOrientation.Horizontal)
			{
				cell.Attributes.Add("class", _parent.RuntimeSkin + "_radtoolbar_horizontal");
			}
			else
			{
				cell.Attributes.Add("class", _parent.RuntimeSkin + "_radtoolbar_vertical");
			}
			// Centres the separator within its cell, unlike button cells.
			cell.Style.Add("text-align", "center");
			cell.Controls.Add(this);
		}

		/// <summary>
		/// Gets the type of the item.
		/// </summary>
		/// <value></value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Bindable(false)]
		[Browsable(false)]
		public override RadToolbarItemType ItemType
		{
			get
			{
				return RadToolbarItemType.Separator;
			}
		}

		internal override System.Xml.XmlElement SerializeToXML(System.Xml.XmlDocument xmlDoc)
		{
			// An empty element; separators keep no settings, matching the no-op
			// DeserializeFromXml.
			System.Xml.XmlElement el = xmlDoc.CreateElement("Separator");
			return el;
		}		

		internal override bool ProcessPostData(string[] state)
		{
			// Separators carry no client state, so post data never changes them.
			return false;
		}
	}
}
