<%@ Page Language="C#" %>
<%@ Register TagPrefix="rad" Namespace="Telerik.WebControls" Assembly="RadToolbar" %>
<script runat="server">
	void Page_Load(object sender, EventArgs e)
	{
		if (Request["o"] == "v") Bar.Orientation = RadToolbarOrientation.Vertical;
		if (Request["ends"] == "0") Bar.DisplayEnds = false;
		if (Request["img"] != null) Bar.ImagesDir = Request["img"];
		if (Request["dir"] != null) Bar.SkinsDir = Request["dir"];
		if (Request["apb"] == "0") Bar.AutoPostBack = false;
		if (Request["skin"] != null) Bar.Skin = Request["skin"];
		if (Request["key"] == "c") Bar.ShortcutKey = ShortcutKeyButton.Control;
		if (Request["tog"] == "2") ((RadToolbarToggleButton) Bar.Items[4]).Toggled = ((RadToolbarToggleButton) Bar.Items[5]).Toggled = true;
		if (!IsPostBack && Request["add"] != null) Bar.Items.Add(new RadToolbarButton { CommandName = Request["add"] });
	}

	void Bar_Click(object sender, RadToolbarClickEventArgs e)
	{
		Out.Text += string.Format("click:{0} valid:{1} find:{2}/{3} ", e.Button.CommandName, Need.IsValid,
			((TextBox) Bar.FindControl("Find")).Text, ((TextBox) Bar.FindControl("Tpl").FindControl("Find")).Text);
	}

	protected override bool OnBubbleEvent(object source, EventArgs e)
	{
		CommandEventArgs command = (CommandEventArgs) e;
		Out.Text += string.Format("bubble:{0}/{1} ", command.CommandName, command.CommandArgument);
		return true;
	}

	protected override void OnPreRender(EventArgs e)
	{
		base.OnPreRender(e);
		foreach (RadToolbarButton b in Bar.Items.Buttons)
			Out.Text += b.CommandName + (b.Enabled ? "" : "-disabled") + (b.Hidden ? "-hidden" : "") + (b is RadToolbarToggleButton && ((RadToolbarToggleButton) b).Toggled ? "-toggled" : "") + " ";
		System.Web.UI.WebControls.WebParts.IWebPart part = Bar;
		Out.Text += string.Format("{0} part:{1}|{2}|{3}|{4}|{5}|{6}", Bar.Orientation, part.Title, part.Subtitle, part.Description, part.TitleUrl, part.TitleIconImageUrl, part.CatalogIconImageUrl);
	}
</script>
<!DOCTYPE html>
<html>
<body>
	<form id="Form1" runat="server">
		<rad:RadToolbar ID="Bar" runat="server" AutoPostBack="true" OnOnClick="Bar_Click" ImagesDir="~/img" ValidationGroup="G"
			Title="Tools" Description="Edit tools" TitleUrl="~/Bar.aspx" TitleIconImageUrl="~/img/New.gif" CatalogIconImageUrl="~/img/Save.gif">
			<Items>
				<rad:RadToolbarButton CommandName="New" CommandArgument="arg1" ToolTip="New file" />
				<rad:RadToolbarButton CommandName="Open" DisplayType="TextOnly" ButtonText="Open file" />
				<rad:RadToolbarButton CommandName="Save" DisplayType="TextImage" CausesValidation="false" />
				<rad:RadToolbarSeparator />
				<rad:RadToolbarToggleButton CommandName="Bold" ButtonGroup="Style" AccessKey="B" />
				<rad:RadToolbarToggleButton CommandName="Italic" ButtonGroup="Style" />
				<rad:RadToolbarToggleButton CommandName="Under" Enabled="false" />
				<rad:RadToolbarButton CommandName="Gone" Hidden="true" />
				<rad:RadToolbarTemplateButton ID="Tpl">
					<ButtonTemplate><asp:TextBox ID="Find" runat="server" /></ButtonTemplate>
				</rad:RadToolbarTemplateButton>
			</Items>
		</rad:RadToolbar>
		<asp:TextBox ID="Req" runat="server" />
		<asp:RequiredFieldValidator ID="Need" runat="server" ControlToValidate="Req" ValidationGroup="G" EnableClientScript="false" Text="required" />
		<p id="out"><asp:Label ID="Out" runat="server" EnableViewState="false" /></p>
	</form>
</body>
</html>
