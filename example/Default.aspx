<%@ Page Language="C#" %>
<%@ Register TagPrefix="rad" Namespace="Telerik.WebControls" Assembly="RadToolbar" %>
<script runat="server">
	void Toolbar_Click(object sender, RadToolbarClickEventArgs e)
	{
		RadToolbarToggleButton bold = (RadToolbarToggleButton) Toolbar.Items.GetButtonByCommandName("Bold");
		RadToolbarToggleButton italic = (RadToolbarToggleButton) Toolbar.Items.GetButtonByCommandName("Italic");
		TextBox search = (TextBox) Toolbar.FindControl("SearchText");
		Result.Text = Server.HtmlEncode(string.Format("Clicked {0}; Bold toggled: {1}; Italic toggled: {2}; search: {3}",
			e.Button.CommandName, bold.Toggled, italic.Toggled, search.Text));
	}
</script>
<!DOCTYPE html>
<html>
<head><title>RadToolbar example</title></head>
<body>
	<form id="Form1" runat="server">
		<rad:RadToolbar ID="Toolbar" runat="server" AutoPostBack="true" OnOnClick="Toolbar_Click" ImagesDir="~/img/">
			<Items>
				<rad:RadToolbarButton CommandName="New" DisplayType="ImageOnly" ToolTip="New" />
				<rad:RadToolbarButton CommandName="Open" DisplayType="TextOnly" ButtonText="Open" />
				<rad:RadToolbarButton CommandName="Save" DisplayType="TextImage" ButtonText="Save" Width="60px" AccessKey="S" />
				<rad:RadToolbarSeparator />
				<rad:RadToolbarToggleButton CommandName="Bold" ButtonGroup="Style" ToolTip="Bold" />
				<rad:RadToolbarToggleButton CommandName="Italic" ButtonGroup="Style" ToolTip="Italic" />
				<rad:RadToolbarTemplateButton>
					<ButtonTemplate><asp:TextBox ID="SearchText" runat="server" Columns="12" /></ButtonTemplate>
				</rad:RadToolbarTemplateButton>
			</Items>
		</rad:RadToolbar>
		<p><asp:Label ID="Result" runat="server" /></p>
	</form>
</body>
</html>
