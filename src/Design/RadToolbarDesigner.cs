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
				RadToolbar toolbar = (RadToolbar) Component;
				// At design time no PreRender builds the toolbar's table and its items' content:
				// FindControl makes each of them create its child controls first.
				toolbar.FindControl(string.Empty);
				foreach (Control item in toolbar.Items)
					item.FindControl(string.Empty);
				StringWriter html = new StringWriter();
				toolbar.RenderControl(new HtmlTextWriter(html));
				return html.ToString();
			}
			catch (Exception e)
			{
				return GetErrorDesignTimeHtml(e);
			}
		}
	}
}
