/*
 * Provides a toolbar item whose content comes from a user-supplied template, instantiated into a
 * naming-container child when child controls are built. The toolbar hands it a table cell, and the
 * item sets the cell's CSS class from the toolbar's skin and orientation and then adds itself to
 * that cell. It keeps no toolbar state of its own: XML serialization writes an empty element, and
 * deserialization and post data handling do nothing. FindControl builds the children first and
 * then searches them recursively by ID.
 */
using System.Xml;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Telerik.WebControls
{
	public class RadToolbarTemplateButton:Telerik.WebControls.RadToolbarItem, INamingContainer
	{
		#region Properties

		private ITemplate _buttonTemplate=null;
		private RadToolbar _parent=null;

		/// <summary>
		/// Get or sets the ButtonTemplate of the control.
		/// </summary>
		[System.ComponentModel.DefaultValue(null)]
		[System.Web.UI.TemplateContainer(typeof(RadToolbarTemplateButtonContainer))]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public ITemplate ButtonTemplate
		{
			get
			{
				return _buttonTemplate;
			}
			set
			{
				_buttonTemplate = value;
			}
		}
		#endregion	
		#region Protected methods
		protected override void CreateChildControls()
		{			
			// Without a template no container is added, so FindControl then searches an empty
			// collection and returns null.
			if (ButtonTemplate!=null)
			{
				RadToolbarTemplateButtonContainer container = new RadToolbarTemplateButtonContainer();
				ButtonTemplate.InstantiateIn(container);
				this.Controls.Add(container);			
			}
		}
		#endregion
		#region FindControl
		/// <summary>
		/// Depth-first search that checks each control's ID before descending into its children, so
		/// the first match in tree order wins; it returns null when nothing matches.
		/// </summary>
		private Control FindControlEx(string id, ControlCollection controls)
		{
			int i;
			Control c=null;
			for(i=0; i<controls.Count; i++)
			{
			if (controls[i].ID==id)
			{
				c=controls[i];
				break;
			}
			else
				if(controls[i].Controls.Count>0)
				{
					c=FindControlEx(id, controls[i].Controls);
					if(c!=null)
						break;
				}
			}
			return c;
		}

		public override System.Web.UI.Control FindControl(string id)
		{
			// Children are created from the template on demand, so lookups made before rendering
			// still see the template's controls.
			this.EnsureChildControls();
			return FindControlEx(id,Controls);
		}
		#endregion
		#region Public methods

		#endregion
		#region RadToolbarItem implementation

		public RadToolbarTemplateButton()
		{
		}

		public override RadToolbarItemType ItemType
		{
			get
			{
				return RadToolbarItemType.TemplateButton;
			}
		}

		internal override void DeserializeFromXml(System.Xml.XmlElement xmlEl)
		{
		}

		internal override System.Xml.XmlElement SerializeToXML(System.Xml.XmlDocument xmlDoc)
		{
			// Only the element name is written, so a round trip through XMLSerializer gives a
			// template button with no template.
			XmlElement nd=xmlDoc.CreateElement("TemplateButton");
			return nd;
		}

		internal override void BeforeAddToCollection(RadToolbarItemCollection collection)
		{
		}

		internal override void AddToControls(System.Web.UI.HtmlControls.HtmlTableCell cell, RadToolbar instance)
		{											
			// The class combines the toolbar's skin with the orientation, e.g. skin "Default" on a
			// horizontal toolbar gives "Default_radtoolbar_horizontal".
			_parent = instance;
			
			if(instance.Orientation == RadToolbarOrientation.Horizontal)
			{
				cell.Attributes.Add("class", _parent.RuntimeSkin + "_radtoolbar_horizontal");
			}
			else
			{
				cell.Attributes.Add("class", _parent.RuntimeSkin + "_radtoolbar_vertical");
			}
			// The item itself becomes the cell's child, so its template content renders inside
			// that cell.
			cell.Controls.Add(this);
		}

		internal override bool ProcessPostData(string[] state)
		{
			// Template content has no toolbar state, so post data never reports a change.
			return false;
		}
		#endregion

	}
	[ToolboxItem(false)]
	public class RadToolbarTemplateButtonContainer: WebControl, INamingContainer
	{}
}
