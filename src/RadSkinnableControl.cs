using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

[assembly: WebResource("RadToolbar.js", "text/javascript")]
[assembly: WebResource("RadButton.js", "text/javascript")]
[assembly: WebResource("default.css", "text/css")]

namespace Telerik.WebControls
{
	/// <summary>
	/// Base of the skinnable controls: the skin in use, its stylesheet and the client scripts
	/// embedded in the assembly.
	/// </summary>
	public abstract class RadSkinnableControl : WebControl
	{
		#region Skin properties
		/// <summary>Gets or sets the skin. When empty, the skin embedded in the assembly is used.</summary>
		[
		DefaultValue(""),
		Category("Appearance")
		]
		public virtual string Skin
		{
			get
			{
				object o = ViewState["Skin"];
				if (o == null)
					return string.Empty;
				else
					return (string) o;
			}
			set { ViewState["Skin"] = value; }
		}

		/// <summary>Gets or sets the path to the folder of the skins on disk.</summary>
		[
		DefaultValue("~/RadControls/Toolbar/Skins/"),
		Category("Appearance")
		]
		public virtual string SkinsPath
		{
			get
			{
				object o = ViewState["SkinsPath"];
				if (o == null)
					return "~/RadControls/Toolbar/Skins/";
				else
					return (string) o;
			}
			set { ViewState["SkinsPath"] = value; }
		}

		/// <summary>
		/// The skin in use: Skin, or WebResourceSkin when Skin is empty. It prefixes every CSS
		/// class that the control writes.
		/// </summary>
		internal string RuntimeSkin
		{
			get { return Skin == string.Empty ? WebResourceSkin : Skin; }
		}

		/// <summary>The name of the skin whose stylesheet is embedded in the assembly.</summary>
		internal abstract string WebResourceSkin { get; }

		/// <summary>The file name of the skin's stylesheet.</summary>
		internal abstract string CssFileName { get; }

		/// <summary>The names of the client scripts embedded in the assembly that the control needs.</summary>
		protected internal abstract string[] JavaScriptFiles { get; }

		/// <summary>The client script that starts the control's client objects.</summary>
		protected internal abstract string InitScript { get; }

		/// <summary>The client URLs of the stylesheets that the control links.</summary>
		protected abstract string[] ControlCssFiles { get; }

		/// <summary>
		/// The client URL of the stylesheet of RuntimeSkin: a WebResource.axd URL for the embedded
		/// skin, else SkinsPath + RuntimeSkin + "/" + CssFileName.
		/// </summary>
		protected string SkinUrl
		{
			get
			{
				if (RuntimeSkin == WebResourceSkin)
					return Page.ClientScript.GetWebResourceUrl(typeof(RadSkinnableControl), CssFileName);
				else
					return ResolveClientUrl(SkinFilePath);
			}
		}

		private string SkinFilePath
		{
			get { return EndWithSlash(SkinsPath) + RuntimeSkin + "/" + CssFileName; }
		}
		#endregion

		#region Helpers
		/// <summary>
		/// The request's application path ending with "/". Where there is no request, as at design
		/// time, paths stay relative to the application ("~/").
		/// </summary>
		internal string ApplicationPath
		{
			get
			{
				if (Context == null)
					return "~/";
				return EndWithSlash(Context.Request.ApplicationPath);
			}
		}

		/// <summary>Adds a trailing "/" to a non-empty path that has none.</summary>
		internal static string EndWithSlash(string path)
		{
			if (!string.IsNullOrEmpty(path) && !path.EndsWith("/"))
				return path + "/";
			return path;
		}

		/// <summary>True the first time a key is seen on the page, so a resource is written once.</summary>
		private bool FirstOnPage(string key)
		{
			key = typeof(RadSkinnableControl).FullName + ":" + key;
			if (Page.Items.Contains(key))
				return false;
			Page.Items[key] = true;
			return true;
		}
		#endregion

		#region Rendering
		/// <summary>Writes an HTML comment naming the control's type and the assembly's version.</summary>
		protected void RenderVersionStamp(HtmlTextWriter writer)
		{
			writer.Write("<!-- {0} {1} -->", GetType().FullName, typeof(RadSkinnableControl).Assembly.GetName().Version);
		}

		/// <summary>
		/// Writes a script include of an embedded script through WebResource.axd, once per page
		/// for a key.
		/// </summary>
		protected void RenderScriptFile(HtmlTextWriter writer, string key, string resourceName)
		{
			if (!FirstOnPage("script:" + key))
				return;
			writer.AddAttribute(HtmlTextWriterAttribute.Type, "text/javascript");
			writer.AddAttribute(HtmlTextWriterAttribute.Src, Page.ClientScript.GetWebResourceUrl(typeof(RadSkinnableControl), resourceName));
			writer.RenderBeginTag(HtmlTextWriterTag.Script);
			writer.RenderEndTag();
		}

		/// <summary>Writes a stylesheet link for each of ControlCssFiles, once per page.</summary>
		protected void RenderRuntimeSkin(HtmlTextWriter writer)
		{
			foreach (string cssFile in ControlCssFiles)
			{
				if (!FirstOnPage("css:" + cssFile))
					continue;
				writer.AddAttribute(HtmlTextWriterAttribute.Rel, "stylesheet");
				writer.AddAttribute(HtmlTextWriterAttribute.Type, "text/css");
				writer.AddAttribute(HtmlTextWriterAttribute.Href, cssFile);
				writer.RenderBeginTag(HtmlTextWriterTag.Link);
				writer.RenderEndTag();
			}
		}

		/// <summary>
		/// False, with a warning, when a script of JavaScriptFiles is not embedded in the assembly;
		/// true with a warning when the stylesheet of a skin on disk does not exist.
		/// </summary>
		protected bool CheckWorkingConditions(out string warningMessage)
		{
			Assembly assembly = typeof(RadSkinnableControl).Assembly;
			foreach (string script in JavaScriptFiles)
			{
				if (assembly.GetManifestResourceInfo(script) == null)
				{
					warningMessage = HttpUtility.HtmlEncode(string.Format("{0}: the script {1} is not embedded in {2}.", GetType().Name, script, assembly.GetName().Name));
					return false;
				}
			}

			warningMessage = string.Empty;
			if (RuntimeSkin != WebResourceSkin && Context != null && !File.Exists(Context.Server.MapPath(SkinFilePath)))
				warningMessage = HttpUtility.HtmlEncode(string.Format("{0}: the stylesheet {1} of skin {2} does not exist.", GetType().Name, SkinFilePath, RuntimeSkin));
			return true;
		}
		#endregion
	}
}
