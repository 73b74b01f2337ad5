/*
 * Starts the test web server once for the collection and gives the tests HTTP and browser helpers.
 * The constructor runs serve.sh from the repository root, four folders above the test binaries,
 * and polls Bar.aspx every half second for up to 240 tries, about two minutes. Get and Post share
 * one HttpClient. Browser starts chromium on first use. Dispose quits the browser if one was
 * started and then kills the server process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using OpenQA.Selenium.Chrome;
using Xunit;

namespace RadToolbar.Tests
{
	/// <summary>
	/// Serves tests/site with the repository's serve.sh (fastcgi-mono-server4 behind nginx on
	/// 127.0.0.1), reads its pages with HttpClient and clicks them in Debian's chromium.
	/// </summary>
	public sealed class Site : IDisposable
	{
		/// <summary>
		/// TEST_PORT overrides the default port 8091, and the same port is passed to serve.sh.
		/// </summary>
		public static readonly string Url = "http://127.0.0.1:" + (Environment.GetEnvironmentVariable("TEST_PORT") ?? "8091") + "/";
		public readonly HttpClient Http = new HttpClient { Timeout = TimeSpan.FromSeconds(120) };
		readonly Process server;
		ChromeDriver browser;

		public Site()
		{
			string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));
			server = Process.Start(new ProcessStartInfo("bash", $"\"{root}/serve.sh\" \"{root}/tests/site\" {new Uri(Url).Port}") { UseShellExecute = false });
			// The increment and the sleep run after each failed try. .Result wraps a refused
			// connection in AggregateException while the server is still starting.
			for (int i = 0; i < 240; i++, Thread.Sleep(500))
			{
				try { if (Http.GetAsync(Url + "Bar.aspx").Result.IsSuccessStatusCode) return; }
				catch (AggregateException) { }
			}
			throw new Exception("The test site did not start.");
		}

		/// <summary>The page's HTML, or the error page that it answers with.</summary>
		public string Get(string page)
		{
			return Http.GetAsync(Url + page).Result.Content.ReadAsStringAsync().Result;
		}

		/// <summary>Posts the page's form back with its hidden fields and the given name, value pairs.</summary>
		public string Post(string page, string html, params string[] fields)
		{
			var form = new System.Collections.Generic.Dictionary<string, string>();
			// Only hidden fields whose names start with "__" are copied, such as view state. They
			// are HTML-decoded because they come from attribute values, and the given fields then
			// override them.
			foreach (Match m in Regex.Matches(html, "name=\"(__\\w+)\" id=\"\\w+\" value=\"([^\"]*)\""))
				form[m.Groups[1].Value] = HttpUtility.HtmlDecode(m.Groups[2].Value);
			// Fields come in name, value pairs, so an odd count throws on the missing value.
			for (int i = 0; i < fields.Length; i += 2)
				form[fields[i]] = fields[i + 1];
			HttpResponseMessage response = Http.PostAsync(Url + page, new FormUrlEncodedContent(form)).Result;
			return response.Content.ReadAsStringAsync().Result;
		}

		public ChromeDriver Browser
		{
			get
			{
				if (browser == null)
				{
					ChromeOptions options = new ChromeOptions { BinaryLocation = "/usr/bin/chromium" };
					options.AddArguments("--headless", "--no-sandbox", "--disable-gpu", "--disable-background-networking",
						"--disable-component-update", "--disable-sync", "--no-first-run");
					browser = new ChromeDriver(ChromeDriverService.CreateDefaultService("/usr/bin", "chromedriver"), options);
				}
				return browser;
			}
		}

		public void Dispose()
		{
			browser?.Quit();
			// kill stops the bash process that runs serve.sh. The wait then gives it up to 20
			// seconds to exit.
			Process.Start("kill", server.Id.ToString()).WaitForExit();
			server.WaitForExit(20000);
		}
	}

	[CollectionDefinition("site")]
	public class SiteCollection : ICollectionFixture<Site> { }
}
