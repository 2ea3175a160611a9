using System;
using System.Web;

namespace FT.TradingBL
{
    public static class CommonMethods
    {
        /// <summary>
        /// True when the application cache holds an entry under strCacheName.
        /// </summary>
        public static bool CacheCheck(string strCacheName)
        {
            return HttpContext.Current.Cache[strCacheName] != null;
        }
    }
}
