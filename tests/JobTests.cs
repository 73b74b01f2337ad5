/*
 * Drives the served test pages two ways: plain HTTP gets and posts through the shared Site
 * fixture, and clicks and key presses in the headless browser that Site starts. Each test loads a
 * page with query-string switches, then asserts on fragments of the returned markup, on element
 * classes in the browser, or on the text that the page writes into its Out span. Out reads that
 * span from raw HTML, and Button finds a button's element through the client object Bar, so both
 * need the page to render a span with id Out and a toolbar with ID Bar. All tests share one Site
 * through the "site" collection, so xUnit runs them one after another against one server and one
 * browser.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using OpenQA.Selenium;
using OpenQA.Selenium.Interactions;
using OpenQA.Selenium.Support.UI;
using Xunit;

namespace RadToolbar.Tests
{
	/// <summary>One test a job of ../shared/JOBS.md, through the pages of tests/site as served.</summary>
	[Collection("site")]
	public class JobTests
	{
		readonly Site site;
		/// <summary>
		/// xUnit hands the single Site of the "site" collection to this constructor for every test.
		/// </summary>
		public JobTests(Site site) { this.site = site; }

		static string Out(string html)
		{
			// The non-greedy group stops at the first closing span after the Out opening tag. A
			// page without that span gives an empty group, so the assertion then fails on the
			// content instead of throwing here.
			return Regex.Match(html, "<span id=\"Out\">(.*?)</span>").Groups[1].Value;
		}

		IWebElement Button(string commandName)
		{
			// Filters the client toolbar's Buttons by CommandName and returns the first match's
			// Element, which Selenium turns into an IWebElement. With no match, [0] is undefined
			// and the script throws, so the test fails at this call.
			return (IWebElement) site.Browser.ExecuteScript("var c = arguments[0]; return Bar.Buttons.filter(function (b) { return b.CommandName == c; })[0].Element;", commandName);
		}

		[Fact]
		public void Job01_MarkupToolbarRenders()
		{
			string html = site.Get("Bar.aspx");
			// This is the comment that RenderVersionStamp writes: the control's full type name
			// followed by a four-part assembly version.
			Assert.Matches("<!-- Telerik.WebControls.RadToolbar \\d+\\.\\d+\\.\\d+\\.\\d+ -->", html);
			// Each fragment stands for one rendered piece: the hidden state field, the
			// skin-prefixed classes of the ends, table, buttons and separator, button images and
			// texts, a control inside the template button, and the client start-up script.
			foreach (string part in new[] { "name=\"Bar_Hidden\" id=\"Bar_Hidden\"", "class=\"default_radtoolbar_left\"", "class=\"default_radtoolbar_right\"",
				"class=\"default_radtoolbar_horizontal\"", "class=\"default_radbutton_normal\"", "src=\"img/New.gif\"", "Open file</span>",
				"class=\"default_radbutton_text_normal\"", "src=\"img/Save.gif\"", "Save</span>", "class=\"default_radseparator_h\"",
				"class=\"default_radtbutton_normal\"", "name=\"Bar$Tpl$ctl00$Find\"", "window[\"Bar\"] = new RadToolbar('Bar');", "window[\"Bar\"].Start();" })
				Assert.Contains(part, html);
			// Only resources after the toolbar's div are taken, and the first three are expected
			// in order to be the toolbar script, the button script and the default stylesheet.
			// &amp; is decoded because the URLs come from HTML attributes.
			string[] resources = Regex.Matches(html.Substring(html.IndexOf("<div id=\"Bar\">")), "(?:src|href)=\"/(WebResource.axd[^\"]+)\"")
				.Cast<Match>().Select(m => m.Groups[1].Value.Replace("&amp;", "&")).Take(3).ToArray();
			Assert.Contains("function RadToolbar(", site.Get(resources[0]));
			Assert.Contains("function RadToolbarButton(", site.Get(resources[1]));
			Assert.Contains(".default_radbutton_normal", site.Get(resources[2]));

			// With these switches, the page must render top and bottom end cells, the vertical
			// table and separator classes, and an image URL resolved against the application root.
			string vertical = site.Get("Bar.aspx?o=v&img=&dir=~/RadControls/Toolbar/Skins");
			foreach (string part in new[] { "default_radtoolbar_top", "default_radtoolbar_bot", "default_radtoolbar_vertical", "default_radseparator_v", "src=\"/RadControls/Toolbar/Skins/default/img/New.gif\"" })
				Assert.Contains(part, vertical);
			// With ends=0, the vertical toolbar must render no end cells.
			Assert.DoesNotContain("default_radtoolbar_top", site.Get("Bar.aspx?o=v&ends=0"));

			// A skin whose stylesheet is not on disk still renders. CheckWorkingConditions returns
			// true with its warning, the link points into the skin folder, and classes take the
			// skin name as their prefix.
			string skin = site.Get("Bar.aspx?skin=Office");
			Assert.Contains("RadToolbar: the stylesheet ~/RadControls/Toolbar/Skins/Office/Office.css of skin Office does not exist.", skin);
			Assert.Contains("href=\"RadControls/Toolbar/Skins/Office/Office.css\"", skin);
			Assert.Contains("class=\"Office_radbutton_normal\"", skin);
			Assert.Contains("Property CommandName must have a value.", site.Get("Bar.aspx?add="));
			Assert.Contains("No two toggle buttons of the same button group may be toggled at the same time.", site.Get("Bar.aspx?tog=2"));
		}

		[Fact]
		public void Job02_ClientBehaviour()
		{
			IWebDriver browser = site.Browser;
			browser.Navigate().GoToUrl(Site.Url + "Bar.aspx?apb=0");
			// ExecuteScript returns script numbers as long, hence 7L.
			Assert.Equal(7L, ((IJavaScriptExecutor) browser).ExecuteScript("return Bar.Buttons.length;"));
			IWebElement newButton = Button("New"), bold = Button("Bold"), italic = Button("Italic"), under = Button("Under");
			// Hover, press and release are separate actions so that the class can be read between
			// them.
			new Actions(browser).MoveToElement(newButton).Perform();
			Assert.Equal("default_radbutton_hover", newButton.GetAttribute("class"));
			new Actions(browser).ClickAndHold(newButton).Perform();
			Assert.Equal("default_radbutton_pressed", newButton.GetAttribute("class"));
			new Actions(browser).Release(newButton).Perform();

			// Clicking Italic and then Bold must untoggle Italic, so the two must share a button
			// group. Under stays disabled after a click, and Gone is rendered but not displayed.
			italic.Click();
			bold.Click();
			Assert.Equal("default_radtbutton_pressed", bold.GetAttribute("class"));
			Assert.Equal("default_radtbutton_normal", italic.GetAttribute("class"));
			under.Click();
			Assert.Equal("default_radtbutton_disabled", under.GetAttribute("class"));
			Assert.False(Button("Gone").Displayed);
			new Actions(browser).KeyDown(Keys.Alt).SendKeys("b").KeyUp(Keys.Alt).Perform();
			Assert.Equal("default_radtbutton_normal", bold.GetAttribute("class"));
			// The state string is the orientation, then for each button its CommandName and three
			// flags: enabled, hidden and toggled. Under,0,0,0 is disabled, and Gone,1,1,0 is
			// hidden. The Alt+b press has already untoggled Bold, so no button shows a toggled
			// flag.
			Assert.Equal("Horizontal#New,1,0,0#Open,1,0,0#Save,1,0,0#Bold,1,0,0#Italic,1,0,0#Under,0,0,0#Gone,1,1,0",
				browser.FindElement(By.Id("Bar_Hidden")).GetAttribute("value"));
		}

		[Fact]
		public void Access_keys_take_the_ShortcutKey_modifier()
		{
			IWebDriver browser = site.Browser;
			// With key=c, access keys must use Control: Alt+b leaves Bold untoggled and Ctrl+b
			// toggles it.
			browser.Navigate().GoToUrl(Site.Url + "Bar.aspx?apb=0&key=c");
			new Actions(browser).KeyDown(Keys.Alt).SendKeys("b").KeyUp(Keys.Alt).Perform();
			Assert.Equal("default_radtbutton_normal", Button("Bold").GetAttribute("class"));
			new Actions(browser).KeyDown(Keys.Control).SendKeys("b").KeyUp(Keys.Control).Perform();
			Assert.Equal("default_radtbutton_pressed", Button("Bold").GetAttribute("class"));
		}

		[Fact]
		public void Job03_ClickReachesServer()
		{
			IWebDriver browser = site.Browser;
			browser.Navigate().GoToUrl(Site.Url + "Bar.aspx");
			// Text typed into the template's text box before the click must arrive with the
			// postback.
			browser.FindElement(By.Name("Bar$Tpl$ctl00$Find")).SendKeys("abc");
			Button("Bold").Click();
			// The click reloads the page, so elements go stale meanwhile. The wait ignores that
			// and polls until Out reports a click.
			var wait = new WebDriverWait(browser, TimeSpan.FromSeconds(60));
			wait.IgnoreExceptionTypes(typeof(StaleElementReferenceException));
			wait.Until(b => b.FindElement(By.Id("Out")).Text.StartsWith("click:"));
			Assert.StartsWith("click:Bold valid:False find:abc/abc bubble:Bold/ New Open Save Bold-toggled Italic", browser.FindElement(By.Id("Out")).Text);

			// Quotes in a command name stay inside the script strings that carry it.
			browser.Navigate().GoToUrl(Site.Url + "Bar.aspx?add=It's \"x\"");
			// The name is passed as a script argument, so the quotes need no escaping here, only
			// in the page's own scripts.
			Button("It's \"x\"").Click();
			wait.Until(b => b.FindElement(By.Id("Out")).Text.StartsWith("click:"));
			Assert.StartsWith("click:It's \"x\" ", browser.FindElement(By.Id("Out")).Text);
		}

		[Fact]
		public void Job04_ClientStateReachesServer()
		{
			// Posts a state string straight to the server: Open is disabled and hidden, Italic is
			// toggled, Under is enabled and the orientation is Vertical. Buttons that are not
			// named keep the state they were rendered with.
			string html = site.Post("Bar.aspx", site.Get("Bar.aspx"), "Bar_Hidden", "Vertical#Open,0,1,0#Italic,1,0,1#Under,1,0,0");
			// Under loses the disabled mark it has in the markup, because the posted flag enables
			// it.
			Assert.StartsWith("New Open-disabled-hidden Save Bold Italic-toggled Under Gone-hidden Vertical", Out(html));
			Assert.Contains("default_radtoolbar_vertical", html);
		}

		[Fact]
		public void Job05_ItemsSurvivePostbacks()
		{
			// The post carries no add switch, so Extra in the output must come back from the
			// page's saved state, as must the text typed into the box.
			string html = site.Post("Bar.aspx", site.Get("Bar.aspx?add=Extra"), "Bar$Tpl$ctl00$Find", "kept");
			Assert.StartsWith("New Open Save Bold Italic Under-disabled Gone-hidden Extra ", Out(html));
			Assert.Contains(".CommandName = 'Extra';", html);
			Assert.Contains("value=\"kept\"", html);
		}

		[Fact]
		public void Job06_ContentFile()
		{
			const string items = "Button:Cut,Cut it,Cut.gif,True Separator: ToggleButton:Wrap,Wrap,Wrap.gif,True,True,W ";
			// The same item listing is expected whether the content file is named by path or by
			// http URL.
			Assert.Contains("TemplateButton: " + items + "fixed:Button fixed:Separator fixed:ToggleButton", Out(site.Get("Code.aspx?job=file")));
			Assert.Contains("TemplateButton: " + items, Out(site.Get("Code.aspx?job=file&path=http")));
			// With dtd.xml, the response must mention DTD.
			Assert.Contains("DTD", site.Get("Code.aspx?job=file&path=dtd.xml"));
		}

		[Fact]
		public void Job07_XmlString()
		{
			string html = site.Get("Code.aspx?job=xml");
			Assert.Contains(" Separator: Button:X,X,X.gif,False ToggleButton:T,T,T.gif,True,True, TemplateButton: fixed", Out(html));
			Assert.Contains("<b>in template</b>", html);
		}

		[Fact]
		public void Job08_DataBinding()
		{
			// A table, a DataSet and a list must give the same pattern: each row first adds a
			// Button and then reports its bound command, and the listed items follow the template
			// button.
			const string bound = "added:Button bound:Copy added:Button bound:Paste TemplateButton: Button:Copy,Copy it,Copy.gif,True Button:Paste,Paste it,Paste.gif,True fixed";
			Assert.StartsWith(bound, Out(site.Get("Code.aspx?job=table")));
			Assert.StartsWith(bound, Out(site.Get("Code.aspx?job=set")));
			Assert.StartsWith("added:Button bound:Undo added:Button bound:Redo TemplateButton: Button:Undo,Undo,Undo,True Button:Redo", Out(site.Get("Code.aspx?job=list")));
		}

		[Fact]
		public void Job09_ItemsInCode()
		{
			Assert.StartsWith("added:Button added:Button added:Separator added:ToggleButton No two buttons may have the same CommandName property Invalid ToolbarItem type. "
				+ "5 31115 3 TrueTrueTrueTrue 3 False TemplateButton: Button:A,A,A.gif,True ToggleButton:C,C,C.gif,True,False, fixed", Out(site.Get("Code.aspx?job=items")));

			// On a postback, a button added after the table is built comes after the others, an invisible one among them, and before
			// the end: vertical without ends, horizontal with them.
			foreach (string o in new[] { "v", "h" })
			{
				// Each orientation is first fetched with a GET and then posted back, so the late
				// button is added on a postback.
				string html = site.Post("Code.aspx?job=late&o=" + o, site.Get("Code.aspx?job=late&o=" + o));
				// The markup before the Fixed element is scanned for client command names and the
				// bottom-right end cell, so their order can be compared.
				Assert.Equal(o == "v" ? "A B Late " : "A B Late _botright ", string.Concat(Regex.Matches(html.Remove(html.IndexOf("id=\"Fixed\"")), "CommandName = '(\\w+)'|Bar(_botright)")
					.Cast<Match>().Select(m => m.Groups[1].Value + m.Groups[2].Value + " ")));
				Assert.StartsWith("visible:False ", Out(html));
			}
		}

		[Fact]
		public void Job10_TemplateButtons()
		{
			// A raw post with __EVENTTARGET Bar and __EVENTARGUMENT onclick#Save raises the server
			// click without a browser. This is the argument form that RuleTests accepts for
			// RaisePostBackEvent.
			string html = site.Post("Bar.aspx", site.Get("Bar.aspx"), "__EVENTTARGET", "Bar", "__EVENTARGUMENT", "onclick#Save", "Bar$Tpl$ctl00$Find", "found");
			Assert.StartsWith("click:Save valid:True find:found/found ", Out(html));
		}

		[Fact]
		public void Job12_WebPart()
		{
			// Out must end with the web part values that the page reports, separated by "|".
			Assert.EndsWith(" part:Tools|My Subtitle|Edit tools|~/Bar.aspx|~/img/New.gif|~/img/Save.gif", Out(site.Get("Bar.aspx")));
		}
	}
}
