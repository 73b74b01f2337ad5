/*
 * Exercises the toolbar library in-process, without a server. Controls are built in code, hidden
 * members are reached through reflection, and each test asserts a rule that the page tests depend
 * on. Toolbar gives the control the ID Bar, so names such as Bar_Hidden match the posted data.
 * FindControl is called to make a toolbar create its child controls, and that step runs the checks
 * tied to it.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections.Specialized;
using System.Data;
using System.Drawing.Design;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Runtime.Serialization;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.HtmlControls;
using Telerik.WebControls;
using Xunit;

namespace RadToolbar.Tests
{
	/// <summary>The rules that the jobs rest on, run on the library's own classes.</summary>
	public class RuleTests
	{
		/// <summary>
		/// Binding flags for the private instance members that the tests reach through reflection.
		/// </summary>
		const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Instance;

		static Telerik.WebControls.RadToolbar Toolbar(params RadToolbarItem[] items)
		{
			var toolbar = new Telerik.WebControls.RadToolbar { ID = "Bar" };
			foreach (RadToolbarItem item in items)
				toolbar.Items.Add(item);
			return toolbar;
		}

		[Fact]
		public void Job11_DesignTime()
		{
			var toolbar = Toolbar(new RadToolbarButton { CommandName = "New" }, new RadToolbarSeparator());
			// Mono's System.Design leaves every member of ControlDesigner unimplemented (they throw), and
			// Mono's controls are never in design mode; so the designer that the Designer attribute names
			// is made without its base constructor, is handed the toolbar as Initialize would, and renders
			// it on a page that has no request, as a design surface has none.
			var page = new Page();
			page.Controls.Add(new HtmlForm());
			page.Controls[0].Controls.Add(toolbar);
			// The designer type is looked up by name from the toolbar's Designer attribute, so the
			// attribute is checked along with the designer.
			var attribute = (DesignerAttribute) TypeDescriptor.GetAttributes(toolbar)[typeof(DesignerAttribute)];
			var designer = (ControlDesigner) FormatterServices.GetUninitializedObject(Type.GetType(attribute.DesignerTypeName, true));
			typeof(ComponentDesigner).GetField("_component", Hidden).SetValue(designer, toolbar);
			string html = designer.GetDesignTimeHtml();
			// The image path keeps "~/" because ApplicationPath returns it when there is no
			// Context.
			Assert.Contains("<table id=\"Bartoolbar\"", html);
			Assert.Contains("class=\"default_radbutton_normal\"", html);
			Assert.Contains("src=\"~/RadControls/Toolbar/Skins/default/img/New.gif\"", html);

			// The Items editor must offer exactly button, toggle and separator as new items and
			// must create each of them. It returns null for a template button.
			UITypeEditor editor = (UITypeEditor) TypeDescriptor.GetProperties(toolbar)["Items"].GetEditor(typeof(UITypeEditor));
			var types = (Type[]) editor.GetType().GetMethod("CreateNewItemTypes", Hidden).Invoke(editor, null);
			Assert.Equal(new[] { typeof(RadToolbarButton), typeof(RadToolbarToggleButton), typeof(RadToolbarSeparator) }, types);
			MethodInfo create = editor.GetType().GetMethod("CreateInstance", Hidden, null, new[] { typeof(Type) }, null);
			foreach (Type type in types)
				Assert.IsType(type, create.Invoke(editor, new object[] { type }));
			Assert.Null(create.Invoke(editor, new object[] { typeof(RadToolbarTemplateButton) }));

			using (Stream bitmap = typeof(Telerik.WebControls.RadToolbar).Assembly.GetManifestResourceStream("Telerik.WebControls.RadToolbar.bmp"))
				Assert.Equal((int) 'B', bitmap.ReadByte());
		}
		[Fact]
		public void Items_refuse_what_the_toolbar_cannot_hold()
		{
			var toolbar = Toolbar(new RadToolbarButton { CommandName = "New" });
			// Duplicate command names, objects that are not items, out-of-range removal, and names
			// containing "#" or "," all throw. "#" and "," separate the fields of the client state
			// string. The collection keeps its one item.
			Assert.Throws<Exception>(() => toolbar.Items.Add(new RadToolbarToggleButton { CommandName = "New" }));
			Assert.Throws<Exception>(() => toolbar.Items.Add("New"));
			Assert.Throws<ArgumentOutOfRangeException>(() => toolbar.Items.RemoveAt(1));
			Assert.Throws<Exception>(() => new RadToolbarButton { CommandName = "a#b" });
			Assert.Throws<Exception>(() => new RadToolbarButton { CommandName = "a,b" });
			Assert.Equal(1, toolbar.Items.Count);
		}

		[Fact]
		public void At_most_one_toggled_button_of_a_group()
		{
			Func<string, bool, RadToolbarToggleButton> toggle = (group, toggled) =>
				new RadToolbarToggleButton { CommandName = group + toggled + Guid.NewGuid().ToString("N"), ButtonGroup = group, Toggled = toggled };
			// Toggled buttons in different groups, or in the empty group, may coexist. FindControl
			// makes the toolbar build its children, which is where the rule is checked.
			Toolbar(toggle("A", true), toggle("B", true), toggle("", true), toggle("", true), toggle("A", false)).FindControl("x");
			var clash = Toolbar(toggle("A", true), toggle("B", false), toggle("A", true));
			Assert.Throws<Exception>(() => clash.FindControl("x"));
		}

		[Fact]
		public void DataSource_of_another_type_or_a_missing_DataMember_throws()
		{
			var toolbar = Toolbar();
			// A value of a type that cannot be bound is refused at assignment. A DataSet's
			// DataMember is checked only at DataBind.
			Assert.Throws<ArgumentException>(() => toolbar.DataSource = 5);
			var set = new DataSet();
			set.Tables.Add(new DataTable("Commands"));
			toolbar.DataSource = set;
			toolbar.DataMember = "Other";
			Assert.Equal("Missing DataMember Other", Assert.Throws<Exception>(() => toolbar.DataBind()).Message);
		}

		[Fact]
		public void Xml_of_each_item_kind_loads_back_as_the_same_kind_and_settings()
		{
			// One item of each kind with settings that are not the defaults, serialized through
			// the collection's private SerializeToXml.
			var source = Toolbar(new RadToolbarButton { CommandName = "New", ButtonText = "New file", DisplayType = RadToolbarButton.ButtonDisplayType.TextImage, Enabled = false, Width = 40 },
				new RadToolbarSeparator(), new RadToolbarToggleButton { CommandName = "Bold", Toggled = true, ButtonGroup = "Style", Hidden = true },
				new RadToolbarTemplateButton());
			string xml = (string) typeof(RadToolbarItemCollection).GetMethod("SerializeToXml", Hidden).Invoke(source.Items, null);
			var template = new RadToolbarTemplateButton();
			// The target already holds a template button. Loading must keep that same instance at
			// the template's position instead of creating a new one.
			var target = Toolbar(template);
			target.LoadXmlString(xml);

			Assert.Equal(new[] { RadToolbarItemType.Button, RadToolbarItemType.Separator, RadToolbarItemType.ToggleButton, RadToolbarItemType.TemplateButton },
				new[] { target.Items[0].ItemType, target.Items[1].ItemType, target.Items[2].ItemType, target.Items[3].ItemType });
			var button = (RadToolbarButton) target.Items[0];
			Assert.Equal("New file TextImage False 40px", string.Join(" ", button.ButtonText, button.DisplayType, button.Enabled, button.Width));
			var toggle = (RadToolbarToggleButton) target.Items[2];
			Assert.Equal("Bold True Style True", string.Join(" ", toggle.CommandName, toggle.Toggled, toggle.ButtonGroup, toggle.Hidden));
			Assert.Same(template, target.Items[3]);
			// Malformed XML surfaces as the parser's XmlException.
			Assert.Throws<XmlException>(() => target.LoadXmlString("<radToolbar>"));
		}

		[Fact]
		public void Only_an_onclick_argument_naming_a_button_raises_OnClick()
		{
			var toolbar = Toolbar(new RadToolbarButton { CommandName = "New" });
			toolbar.CausesValidation = false;
			string clicked = "";
			toolbar.OnClick += (sender, e) => clicked += e.Button.CommandName + ";";
			// Only the exact form onclick#CommandName raises OnClick. An extra field, another verb
			// or a missing name are ignored, so four arguments give one click.
			foreach (string argument in new[] { "onclick#New#x", "open#New", "onclick", "onclick#New" })
				((IPostBackEventHandler) toolbar).RaisePostBackEvent(argument);
			Assert.Equal("New;", clicked);
		}

		[Fact]
		public void Post_data_reports_a_change_only_when_the_state_differs()
		{
			var toolbar = Toolbar(new RadToolbarButton { CommandName = "New" });
			IPostBackDataHandler handler = toolbar;
			// The unknown name is skipped, New becomes disabled and hidden, and the orientation
			// becomes Vertical.
			var posted = new NameValueCollection { { "Bar_Hidden", "Vertical#Unknown,0,0,0#New,0,1,0" } };
			Assert.True(handler.LoadPostData("Bar", posted));
			// Posting the same state again reports no change, and so does a post without the
			// field.
			Assert.False(handler.LoadPostData("Bar", posted));
			Assert.False(handler.LoadPostData("Bar", new NameValueCollection()));
			var button = (RadToolbarButton) toolbar.Items[0];
			Assert.Equal("Vertical False True", string.Join(" ", toolbar.Orientation, button.Enabled, button.Hidden));
		}

		[Fact]
		public void A_template_button_without_template_holds_nothing()
		{
			Assert.Null(new RadToolbarTemplateButton().FindControl("Find"));
		}
	}
}
