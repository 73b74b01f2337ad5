// Client object of a RadToolbar button. The server's start-up script
// (RadToolbarButton.InitScriptInitiliazer) creates it, sets its fields and calls Start().
function RadToolbarButton(id, toolbarId)
{
	this.ID = id;
	this.ToolbarID = toolbarId;
	this.AccessKey = "";
}

// Finds the button's element and gives it its look and its mouse handlers.
RadToolbarButton.prototype.Start = function ()
{
	var button = this;
	this.Element = document.getElementById(this.ID);
	// The server writes the skin class ending in "_normal"; the other looks swap that end.
	this.BaseClass = this.Element.className.replace(/_normal$/, "");
	if (this.Hidden)
		this.Element.style.display = "none";
	this.Element.onmouseover = function () { button.SetLook("hover"); };
	this.Element.onmouseout = function () { button.ShowState(); };
	this.Element.onmousedown = function () { button.SetLook("pressed"); return false; };
	this.Element.onmouseup = function () { button.SetLook("hover"); };
	this.Element.onclick = function () { button.Click(); };
	this.ShowState();
};

// Shows a passing look (hover, pressed) on an enabled button that is not toggled.
RadToolbarButton.prototype.SetLook = function (look)
{
	if (this.Enabled && !this.Toggled)
		this.Element.className = this.BaseClass + "_" + look;
};

// Shows the lasting look: disabled, pressed while toggled, else normal.
RadToolbarButton.prototype.ShowState = function ()
{
	var look = !this.Enabled ? "disabled" : (this.Toggled ? "pressed" : "normal");
	this.Element.className = this.BaseClass + "_" + look;
};

// Hands a click on an enabled button to its toolbar.
RadToolbarButton.prototype.Click = function ()
{
	if (this.Enabled)
		window[this.ToolbarID].ButtonClick(this);
};
