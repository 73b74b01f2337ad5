<%@ Page Language="C#" %>
<%@ Import Namespace="System.Data" %>
<%@ Register TagPrefix="rad" Namespace="Telerik.WebControls" Assembly="RadToolbar" %>
<script runat="server">
	void Log(object text) { Out.Text += text + " "; }

	void Page_Load(object sender, EventArgs e)
	{
		Bar.ItemAdded += delegate(object s, RadToolbarItemAddedEventArgs a) { Log("added:" + a.Item.ItemType); };
		Bar.ItemDataBound += delegate(object s, RadToolbarItemDataBoundEventArgs a) { Log("bound:" + a.Button.CommandName); };
		RadToolbarButton a1 = new RadToolbarButton { CommandName = "A" }, b1 = new RadToolbarButton { CommandName = "B" };
		switch (Request["job"])
		{
			case "file":
				Bar.LoadContentFile(Request["path"] == "http" ? new Uri(Request.Url, "items.xml").ToString() : "~/" + (Request["path"] ?? "items.xml"));
				break;
			case "xml":
				Bar.LoadXmlString("<radToolbar><Separator /><Button CommandName=\"X\" Enabled=\"False\"><Note /></Button><ToggleButton CommandName=\"T\" Toggled=\"True\" /><TemplateButton /></radToolbar>");
				break;
			case "table":
			case "set":
				DataTable table = new DataTable("Commands");
				table.Columns.Add("name"); table.Columns.Add("img"); table.Columns.Add("command");
				table.Rows.Add("Copy it", "Copy.gif", "Copy"); table.Rows.Add("Paste it", "Paste.gif", "Paste");
				DataSet set = new DataSet();
				set.Tables.Add(new DataTable("Other")); set.Tables.Add(table);
				Bar.DataSource = Request["job"] == "set" ? (object) set : table;
				Bar.DataMember = "Commands";
				Bar.ButtonTextField = "name"; Bar.ButtonImageField = "img"; Bar.ButtonCommandField = "command";
				Bar.DataBind();
				break;
			case "list":
				Bar.DataSource = new ArrayList { "Undo", "Redo" };
				Bar.DataBind();
				break;
			case "items":
				RadToolbarItemCollection items = Bar.Items;
				items.Add(a1); items.Insert(0, b1); items.Insert(1, new RadToolbarSeparator()); items.Add(new RadToolbarToggleButton { CommandName = "C" });
				try { items.Add(new RadToolbarButton { CommandName = "A" }); } catch (Exception x) { Log(x.Message); }
				try { items.Add("A"); } catch (Exception x) { Log(x.Message); }
				RadToolbarItem[] copy = new RadToolbarItem[items.Count + 1];
				items.CopyTo(copy, 1);
				Log(items.Count + " " + items.Buttons.Count + items.ToggleButtons.Count + items.Separators.Count + items.TemplatedButtons.Count + items.AllItems.Count);
				Log(items.IndexOf(a1) + " " + (items[0] == b1) + (copy[1] == b1) + (items.GetButtonByCommandName("C") == items[4]) + (items.GetButtonByCommandName("Z") == null));
				items.Remove(b1); items.RemoveAt(0);
				Log(items.Count + " " + items.Contains(b1));
				break;
			case "late":
				if (Request["o"] != "h") Bar.Orientation = RadToolbarOrientation.Vertical;
				Bar.DisplayEnds = Request["o"] == "h";
				if (!IsPostBack)
				{
					Bar.Items.Add(a1); Bar.Items.Add(new RadToolbarButton { CommandName = "Invisible", Visible = false }); Bar.Items.Add(b1);
				}
				else
				{
					Log("visible:" + Bar.Items[2].Visible);
					Bar.FindControl("Tpl");
					Bar.Items.Add(new RadToolbarButton { CommandName = "Late" });
				}
				break;
		}
		foreach (RadToolbarItem item in Bar.Items)
			Log(item.ItemType + ":" + (item is RadToolbarButton ? ((RadToolbarButton) item).CommandName + "," + ((RadToolbarButton) item).ButtonText + "," + ((RadToolbarButton) item).ButtonImage + "," + item.Enabled : "")
				+ (item is RadToolbarToggleButton ? "," + ((RadToolbarToggleButton) item).Toggled + "," + ((RadToolbarToggleButton) item).ButtonGroup : ""));
		foreach (RadToolbarItem item in Fixed.Items)
			Log("fixed:" + item.ItemType);
	}
</script>
<!DOCTYPE html>
<html>
<body>
	<form id="Form1" runat="server">
		<rad:RadToolbar ID="Bar" runat="server">
			<Items><rad:RadToolbarTemplateButton ID="Tpl"><ButtonTemplate><b>in template</b></ButtonTemplate></rad:RadToolbarTemplateButton></Items>
		</rad:RadToolbar>
		<rad:RadToolbar ID="Fixed" runat="server" ContentFile="~/items.xml" />
		<p id="out"><asp:Label ID="Out" runat="server" EnableViewState="false" /></p>
	</form>
</body>
</html>
