using System;
using System.IO;
using System.Web.UI;
using System.Web.UI.Design;

namespace Telerik.WebControls.Design
{
	/// <summary>
	/// Design-time support for RadToolbar: shows the toolbar's rendered HTML.
	/// </summary>
	public class RadToolbarDesigner : ControlDesigner
	{
		/// <summary>
		/// Returns the HTML that the toolbar renders, or an error block when rendering fails.
		/// </summary>
		public override string GetDesignTimeHtml()
		{
			try
			{
				StringWriter html = new StringWriter();
				((Control) Component).RenderControl(new HtmlTextWriter(html));
				return html.ToString();
			}
			catch (Exception e)
			{
				return GetErrorDesignTimeHtml(e);
			}
		}
	}
}
