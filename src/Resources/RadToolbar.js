// Client object of RadToolbar. The server's start-up script (RadToolbar.InitScriptInitiliazer)
// creates it after the buttons, sets its fields and calls Start().
function RadToolbar(id)
{
	this.Buttons = [];
}

// Joins the buttons, writes the state into the hidden input and listens for access keys.
RadToolbar.prototype.Start = function ()
{
	var toolbar = this;
	for (var i = 0; i < this.ButtonIDArray.length; i++)
	{
		var button = window[this.ButtonIDArray[i]];
		if (this.UseFadeEffect)
			button.Element.style.transition = "background-color .3s, border-color .3s";
		this.Buttons.push(button);
	}
	this.SaveState();
	document.addEventListener("keydown", function (e) { toolbar.KeyDown(e); });
};

// Toggles a toggle button, saves the state and, with AutoPostBack, posts the click back.
RadToolbar.prototype.ButtonClick = function (button)
{
	if (button.IsToggle)
		this.Toggle(button, !button.Toggled);
	this.SaveState();
	if (!this.AutoPostBack)
		return;
	// Quotes and backslashes are escaped for the script string that the argument is placed in.
	var argument = ("onclick#" + button.CommandName).replace(/[\\'"]/g, "\\$&");
	if (this.CausesValidation && button.CausesValidation)
		eval(this.PostBackEventOptions.replace("@@argument@@", argument));
	else
		eval(this.PostBackFunction.replace("@@arguments@@", argument));
};

// Sets a toggle button's state; toggling one on releases the others of its ButtonGroup.
RadToolbar.prototype.Toggle = function (button, toggled)
{
	for (var i = 0; toggled && button.ButtonGroup && i < this.Buttons.length; i++)
	{
		var other = this.Buttons[i];
		if (other != button && other.IsToggle && other.ButtonGroup == button.ButtonGroup && other.Toggled)
		{
			other.Toggled = false;
			other.ShowState();
		}
	}
	button.Toggled = toggled;
	button.ShowState();
};

// Writes "Orientation#CommandName,enabled,hidden,toggled#..." for RadToolbar.ProcessPostData.
RadToolbar.prototype.SaveState = function ()
{
	var state = this.Orientation;
	for (var i = 0; i < this.Buttons.length; i++)
	{
		var b = this.Buttons[i];
		state += "#" + [b.CommandName, b.Enabled ? 1 : 0, b.Hidden ? 1 : 0, b.Toggled ? 1 : 0].join(",");
	}
	document.getElementById(this.HiddenInputID).value = state;
};

// An AccessKey pressed with the ShortcutKey modifier clicks its button.
RadToolbar.prototype.KeyDown = function (e)
{
	if (!(this.ShortcutKey == "Control" ? e.ctrlKey : e.altKey))
		return;
	var key = String.fromCharCode(e.keyCode).toUpperCase();
	for (var i = 0; i < this.Buttons.length; i++)
	{
		if (this.Buttons[i].AccessKey.toUpperCase() == key)
		{
			e.preventDefault();
			this.Buttons[i].Click();
			return;
		}
	}
};
