using System;
using System.Web.UI;

namespace FT
{
    /// <summary>
    /// Base of the site's pages.
    /// </summary>
    public class BasePageUI : System.Web.UI.Page
    {
    }
}
