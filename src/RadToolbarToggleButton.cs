/*
 * Provides a button that also carries a toggled flag and an optional group name, both kept in the
 * inherited controlProperties table. These values leave in two forms: as attributes of a
 * "ToggleButton" XML element and as client script assignments keyed by ClientID. They come back
 * from postback state, where the Toggled slot of the state array is compared with the stored flag.
 * The constructor seeds both entries so the casting getters have values to read.
 */
using System;
using System.Collections;
using System.Xml;
using System.Text;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
namespace Telerik.WebControls
{
	public class RadToolbarToggleButton:RadToolbarButton	{

		#region Properties
		/// <summary>
		/// Specifies wether the button is in a toggled state.
		/// </summary>
		[Description("Specifies wether the button is in a toggled state.")]
		[Category("Misc")]
		[DefaultValue(false)]
		public bool Toggled
		{
			get
			{
				return (bool)controlProperties["Toggled"];
			}
			set
			{
				controlProperties["Toggled"] = value;
			}
		}
		/// <summary>
		/// Sets or gets the button group associated with the toggle button.
		/// </summary>
		[DefaultValue("")]
		[Description("Sets or gets the button group associated with the toggle button.")]
		[Category("Misc")]
		public string ButtonGroup
		{
			get
			{
				return (string)controlProperties["ButtonGroup"];
			}
			set
			{
				controlProperties["ButtonGroup"] = value;
			}
		}

		#endregion
		#region ctors
		public RadToolbarToggleButton():
			base()
		{
			// Defaults are false and an empty string; the getters cast without null checks, so
			// these entries must exist.
			this.controlProperties["Toggled"] = false;
			this.controlProperties["ButtonGroup"] = String.Empty;
		}

		#endregion
		#region RadToolbarItem implementation

		/// <summary>
		/// Returns the type of the item. 
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[Bindable(false)]
		public override RadToolbarItemType ItemType
		{
			get
			{
				return RadToolbarItemType.ToggleButton;
			}
		}
		internal override System.Xml.XmlElement SerializeToXML(System.Xml.XmlDocument xmlDoc)
		{
			XmlElement item=xmlDoc.CreateElement("ToggleButton");					
			IDictionaryEnumerator enumerator=this.controlProperties.GetEnumerator();
			while(enumerator.MoveNext())
			{
				// Empty values are skipped, so the default empty ButtonGroup writes no attribute,
				// while a false Toggled is still written as "False".
				if (Convert.ToString(enumerator.Value)!=String.Empty)
					item.SetAttribute(Convert.ToString(enumerator.Key), Convert.ToString(enumerator.Value));									
			}
			return item;
		}

		internal override bool ProcessPostData(string[] state)
		{
			bool result=base.ProcessPostData(state);			
			
			// The slot index comes from SerializationFlags (Toggled is 3), so state needs at least
			// four entries; only the exact string "1" counts as toggled.
			bool toggled = (state[(int)Telerik.WebControls.SerializationFlags.Toggled] == "1");
			if (this.Toggled != toggled)
			{
				this.Toggled=toggled;
				// The result is true if the base reported a change or the flag differs, e.g.
				// stored false with a posted "1" gives true.
				result=true;
			}
			return result;
		}

		protected internal override bool IsToggle()
		{
			return true;
		}
		
		#endregion
		#region Protected methods

		protected override void ToggleButtonInitializer(StringBuilder sb)
		{			
			// For ClientID "tb1" and a toggled button this appends "tb1.Toggled = true;", with the
			// bool lowercased to form a script literal.
			sb.AppendFormat("{0}.Toggled = {1};",this.ClientID,Toggled.ToString().ToLower());
			if (ButtonGroup!=String.Empty)
			{
				// The group is written as a quoted string and only when it is non-empty.
				sb.AppendFormat("{0}.ButtonGroup = '{1}';",this.ClientID,ButtonGroup);							
			}
		}
		#endregion
		
		

	}
 
}
