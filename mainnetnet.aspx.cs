/*
 * Decides, on a page's first request only, whether to send the request to another page or to
 * render a login chooser. Page_Load classifies the device as tablet, mobile or desktop and reads
 * that device's direct-login URL from appSettings. It transfers there unless the setting is empty
 * or names this page, in which case it calls ShowMainNetNetPage. That method builds redirect
 * buttons from the device entries in NetNetLogin.xml and fills the top and bottom divs through
 * LoadLoginDivs, which takes HTML fragments from the ASP.NET cache or from disk.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Xml.Linq;
using System.Collections.Generic;
using FT;
using FT.TradingBL;
using System.IO;

/// <summary>
/// Implementing IRequiresSessionState gives the page read-write access to session state.
/// </summary>
public class MainNetnet : FT.BasePageUI, System.Web.SessionState.IRequiresSessionState
{
    protected HtmlGenericControl divTop;
    /// <summary>
    /// Receives the redirect buttons that ShowMainNetNetPage creates, one per qualifying device
    /// entry.
    /// </summary>
    protected HtmlGenericControl divRedirectButtons;
    protected HtmlGenericControl divBottom;
    protected HtmlForm frmMainNetNet;

    public MainNetnet()
    {
    }
    protected void Page_Load(object sender, System.EventArgs e)
    {

        // Any exception, including one from a missing XML element or file, is passed on to
        // ASP.NET's error handling, so the request fails rather than render a half-built page.
        try
        {
            if (!IsPostBack)
            {
                this.strCSS = FT.Utility.IncludeCSS("Login");
                // Tablet detection runs first and mobile detection only when it fails, so a device
                // that matches both is treated as a tablet.
                bTabletRequest = FT.Utility.DetectTabletDevice();
                if (!bTabletRequest) bMobileRequest = FT.Utility.DetectMobileDevice();

                // strDevice always ends up as one of the three names handled by the switch below.
                if (bTabletRequest)
                    strDevice = "Tablet";
                else if (bMobileRequest)
                    strDevice = "Mobile";
                else
                    strDevice = "Desktop";

                if (!String.IsNullOrEmpty(this.strDevice))
                {
                    switch (this.strDevice)
                    {
                        case "Desktop":
                            strDirectLoginUrl = System.Configuration.ConfigurationManager.AppSettings["DesktopDirectLoginURL"];
                            // The suffix check uses the lowercased URL, so a setting such as
                            // ~/MainNetNet.aspx falls through to ShowMainNetNetPage instead of
                            // transferring the request back to this page. Passing false to
                            // Server.Transfer drops the form and query string collections.
                            if (!String.IsNullOrEmpty(strDirectLoginUrl) && !strDirectLoginUrl.ToLower().EndsWith("mainnetnet.aspx"))
                                Server.Transfer(strDirectLoginUrl, false);
                            else
                                ShowMainNetNetPage();
                            break;
                        case "Tablet":
                            strDirectLoginUrl = System.Configuration.ConfigurationManager.AppSettings["TabletDirectLoginURL"];
                            if (!String.IsNullOrEmpty(strDirectLoginUrl) && !strDirectLoginUrl.ToLower().EndsWith("mainnetnet.aspx"))
                                Server.Transfer(strDirectLoginUrl, false);
                            else
                                ShowMainNetNetPage();
                            break;
                        case "Mobile":
                            // Mobile devices read the LBSDirectLoginURL key.
                            strDirectLoginUrl = System.Configuration.ConfigurationManager.AppSettings["LBSDirectLoginURL"];
                            if (!String.IsNullOrEmpty(strDirectLoginUrl) && !strDirectLoginUrl.ToLower().EndsWith("mainnetnet.aspx"))
                                Server.Transfer(strDirectLoginUrl, false);
                            else
                                ShowMainNetNetPage();
                            break;
                        default:
                            ShowMainNetNetPage();
                            break;
                    }
                }
                else
                    ShowMainNetNetPage();
            }
        }
        catch (Exception)
        {
            throw;
        }
    }

    protected void ShowMainNetNetPage()
    {

        // The XML file is loaded and parsed again on every call, and nothing here caches the
        // parsed document.
        xdoc = XDocument.Load(Server.MapPath("~/Files/NetNetLogin.xml"));
        var devices = xdoc.Element("DeviceInfo").Element("Devices").Elements("Device");

        var subSystemItems = from x in devices
                             select new
                             {
                                 // Every Device must carry an id attribute and all four child
                                 // elements, or Value is read on null and the request fails.
                                 ID = x.Attribute("id").Value,
                                 DirectLoginURL = x.Element("DirectLoginURL").Value,
                                 Text = x.Element("Text").Value,
                                 Description = x.Element("Description").Value,
                                 Css = x.Element("Css").Value
                             };

        System.Web.UI.WebControls.Button btnRedirectButton;
        foreach (var item in subSystemItems)
        {
            // An entry whose DirectLoginURL is empty produces no button.
            if (item.DirectLoginURL != String.Empty)
            {
                btnRedirectButton = new System.Web.UI.WebControls.Button();
                btnRedirectButton.ID = item.ID;
                btnRedirectButton.Text = item.Text;
                btnRedirectButton.ToolTip = item.Description;
                btnRedirectButton.CssClass = item.Css;
                btnRedirectButton.Width = 100;
                btnRedirectButton.Visible = true;
                // Returning false keeps the click on the client, so the button never posts the
                // form back and only the page's PageRedirect script runs.
                btnRedirectButton.OnClientClick = "javascript:PageRedirect('" + item.DirectLoginURL + "');return false;";
                divRedirectButtons.Controls.Add(btnRedirectButton);
            }
        }


        // Removing the divTop entry forces MemTopDetails.htm to be reread on each first load. The
        // bottom fragment can still be served from the cache for up to 20 minutes.
        HttpContext.Current.Cache.Remove("divTop");
        divTop.InnerHtml = LoadLoginDivs("~/Files/MemTopDetails.htm", "divTop");
        divBottom.InnerHtml = LoadLoginDivs("~/Files/MemBottomDetails.htm", "divBottom");

    }

    /// <summary>
    /// Returns the cached text stored under strCacheName when CommonMethods.CacheCheck reports
    /// true. Otherwise it reads the file at strFilePath, caches the text and returns it. A missing
    /// file yields an empty string and caches nothing. Any exception is swallowed, and the method
    /// returns the text held at that point, usually empty.
    /// </summary>
    protected string LoadLoginDivs(string strFilePath, string strCacheName)
    {
        StreamReader objReader = null;
        String strDetails = "";
        try
        {
            if (!CommonMethods.CacheCheck(strCacheName))
            {
                if (File.Exists(HttpContext.Current.Server.MapPath(strFilePath)))
                {
                    string strPath = HttpContext.Current.Server.MapPath(strFilePath);
                    objReader = new StreamReader(strPath);
                    strDetails = objReader.ReadToEnd();

                    // The entry expires 20 minutes after it is added, and later reads do not
                    // extend its lifetime.
                    HttpContext.Current.Cache.Add(strCacheName, strDetails, null, DateTime.Now.AddMinutes(20), System.Web.Caching.Cache.NoSlidingExpiration, System.Web.Caching.CacheItemPriority.Normal, null);
                }
            }
            else
                strDetails = (String)HttpContext.Current.Cache[strCacheName];
        }
        catch { }
        finally
        {
            // The reader exists only when the file was found, so this check covers both the cached
            // path and the missing-file path.
            if (objReader != null)
            {
                objReader.Close();
                objReader.Dispose();
            }
        }
        return strDetails;
    }


    private bool bTabletRequest;
    private bool bMobileRequest;
    private string strDevice = string.Empty;
    private string strDirectLoginUrl;
    protected string strCSS = string.Empty;

    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
    /// <summary>
    /// Holds the document most recently parsed by ShowMainNetNetPage.
    /// </summary>
    private XDocument xdoc;
}
