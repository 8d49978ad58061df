/*
 * Subclasses WebClient and overrides request creation, but the override returns the base request
 * unchanged and rethrows any error as it is.
 */
using System;
using System.Net;

namespace Free_Youtube_Downloader.Classes
{
    public class MyWebClient : WebClient
    {
        protected override WebRequest GetWebRequest(Uri uri)
        {
            try
            {
                return base.GetWebRequest(uri);
            }
            catch { throw; }
        }
    }
}
