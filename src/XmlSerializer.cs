/*
 * Converts toolbar item collections to and from an XML string rooted at "radToolbar". Serializing
 * asks each item for its own element and appends the non-null ones in collection order.
 * Deserializing maps each element name to a new item, lets buttons and toggle buttons read their
 * element, and appends the items in document order.
 */
using System.Xml;

namespace Telerik.WebControls
{
	/// <summary>
	/// Summary description for XMLSerializer.
	/// </summary>
	internal class XMLSerializer
	{
		internal static void DeserializeFromString(string xmlString,RadToolbarItemCollection collection)
		{
			XmlDocument doc = new XmlDocument();
			// With no resolver, external resources referenced by the XML are not fetched while
			// loading.
			doc.XmlResolver = null;
			doc.LoadXml(xmlString);
			DeserializeFromXML(doc,collection);
		}
		
		internal static void DeserializeFromXML(XmlDocument xmlDoc,RadToolbarItemCollection collection)
		{
			// Selects every element at any depth under a root named "radToolbar", so nested
			// elements become items too and a differently named root yields nothing.
			XmlNodeList nodes = xmlDoc.SelectNodes("radToolbar//*");
			
			RadToolbarItem toolItem;
			foreach(XmlElement child in nodes)
			{				
				toolItem=null;
				switch(child.Name)
				{
					case "Separator":
						toolItem = new RadToolbarSeparator();
						break;
					case "ToggleButton":
						toolItem = new RadToolbarToggleButton();				
						toolItem.DeserializeFromXml(child);
						break;
					case "Button":
						toolItem = new RadToolbarButton();
						toolItem.DeserializeFromXml(child);
						break;
					case "TemplateButton":
						toolItem = new RadToolbarTemplateButton();						
						break;
				}

				//item is added at end; other element names are no items
				if (toolItem != null)
					collection.Add(toolItem);				 

		
			}
		}
		
		internal static string SerializeToXML(RadToolbarItemCollection collection)
		{
			XmlDocument document = new XmlDocument();
			XmlElement toolbar =document.CreateElement("radToolbar");
			document.AppendChild(toolbar);		

			XmlElement item; 
			foreach (RadToolbarItem child in collection)
			{
				item = child.SerializeToXML(document);
				if (item!=null)
					toolbar.AppendChild(item);						
			}
			// No XML declaration was added, so the string starts with the radToolbar element.
			return document.OuterXml;
		}
		
	}
}
