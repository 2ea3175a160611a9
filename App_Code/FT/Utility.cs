using System;
using System.Web;

namespace FT
{
    public static class Utility
    {
        /// <summary>
        /// Returns the link tag of the site's style sheet ~/Css/strName.css.
        /// </summary>
        public static string IncludeCSS(string strName)
        {
            return "<link rel=\"stylesheet\" type=\"text/css\" href=\"" + VirtualPathUtility.ToAbsolute("~/Css/" + strName + ".css") + "\" />";
        }

        /// <summary>
        /// True when the current request's user agent is a tablet's.
        /// </summary>
        public static bool DetectTabletDevice()
        {
            string strAgent = UserAgent();
            return AgentHas(strAgent, "ipad", "tablet", "kindle", "silk") || (AgentHas(strAgent, "android") && !AgentHas(strAgent, "mobile"));
        }

        /// <summary>
        /// True when the current request's user agent is a phone's.
        /// </summary>
        public static bool DetectMobileDevice()
        {
            return AgentHas(UserAgent(), "mobi", "iphone", "ipod", "android", "blackberry", "windows phone", "opera mini");
        }

        private static string UserAgent()
        {
            return (HttpContext.Current.Request.UserAgent ?? String.Empty).ToLower();
        }

        private static bool AgentHas(string strAgent, params string[] arrNames)
        {
            foreach (string strName in arrNames)
            {
                if (strAgent.Contains(strName))
                    return true;
            }
            return false;
        }
    }
}
