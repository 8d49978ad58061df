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
                WebRequest request = base.GetWebRequest(uri);
                return request;
            }
            catch { throw; }
        }
    }
}
