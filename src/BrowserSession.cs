/*
 * Holds the state of one PuppeteerSharp browser run: browser and page handles, a user-data
 * directory, a proxy address, running, headless and retry fields, and a static list that every
 * session shares.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Hx.SocksHelper;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PuppeteerSharp;

public class BrowserSession
{
	private SearchFilter filter;
	private IBrowser browser;
	private string userDataDir;
	private IPage page;
	private string proxyAddress;
	private bool isRunning;
	private int retryCount;
	private bool isHeadless;
	public HxSocksHelper SocksHelper;
	private string accountToken;
	private static readonly List<string> blockedResources;
}
