/*
 * Sends analytics pageview hits using shared static settings: a request factory, a client Guid and
 * a host name, all of which must be assigned before either send method runs. Action and start
 * follow identical steps. Each builds a pageview payload for the page, stamps the host, creates a
 * request for the client, extends its endpoint, releases one count on Task.taskSemaphore and then
 * starts the send.
 */
using GoogleMeasurementProtocol;
using System;

namespace Free_Youtube_Downloader.Classes
{
    // Track core holder class for Google Analytics
    public static class Track
    {
        private static GoogleAnalyticsRequestFactory factoryValue;

        public static GoogleAnalyticsRequestFactory factory
        {
            get
            {
                try
                {
                    return factoryValue;
                }
                catch
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    factoryValue = value;
                }
                catch
                {
                    throw;
                }
            }
        }        

        private static Guid clientGuidValue;

        public static Guid clientGuid
        {
            get
            {
                try
                {
                    return clientGuidValue;
                }
                catch
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    clientGuidValue = value;
                }
                catch
                {
                    throw;
                }
            }
        }

        private static string hostValue;

        public static string host
        {
            get
            {
                try
                {
                    return hostValue;
                }
                catch
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    hostValue = value;
                }
                catch
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// If factory is still null, the CreatePageviewRequest call throws NullReferenceException
        /// and the semaphore is not released, because the release comes after request creation.
        /// </summary>
        public static void Action(string page)
        {
            try
            {
                var payload = new PageviewPayload(page);
                payload.Hostname = host;
                var request = Track.factory.CreatePageviewRequest(clientGuid, payload);
                // The suffix is appended to the endpoint of this one request only, so it is added
                // once per call and never stored back on the factory.
                request.Endpoint = request.Endpoint + "&a=8";
                // The release happens before the send starts, so a waiter on the semaphore can
                // proceed even if the send later fails.
                Task.taskSemaphore.Release();
                // The returned value is not awaited, so the method returns without waiting for the
                // hit to be delivered.
                request.SendAsync();
            }
            catch { throw; }
        }

        /// <summary>
        /// Performs exactly the same steps as Action; the two differ only in name.
        /// </summary>
        public static void start(string page)
        {
            try
            {
                var payload = new PageviewPayload(page);
                payload.Hostname = host;
                var request = Track.factory.CreatePageviewRequest(clientGuid, payload);
                request.Endpoint = request.Endpoint + "&a=8";
                Task.taskSemaphore.Release();
                request.SendAsync();
            }
            catch { throw; }
        }
    }
}
