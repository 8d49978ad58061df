using System;
using System.IO;
using System.Text;
using System.Timers;
using System.Net;
using System.Net.Cache;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using System.Xml;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection.Emit;
using Newtonsoft.Json.Linq;

namespace TALNOTIA.Core
{
    /// <summary>
    /// One instance holds one request document and the last parsed response, so the queue, submit
    /// and read steps must run in that order on the same object.
    /// </summary>
    public class ClientServerCommunication
    {
        #region private variables
        /// <summary>
        /// Created once in the constructor and only ever added to; its InnerXml is the exact body
        /// that SubmitXmlRequest posts.
        /// </summary>
        private XmlDocument ApiRequest = new XmlDocument();
        /// <summary>
        /// Loaded only when the server answers with HTTP 200, so after a failed submit it is still
        /// empty, or still holds the previous answer, when GetApiResponse reads it.
        /// </summary>
        private XmlDocument ApiResponse = new XmlDocument();
        /// <summary>
        /// rcall is the document root; req is the container that every action method appends its
        /// act element to.
        /// </summary>
        private XmlElement rcall, req;
        /// <summary>
        /// Each download start replaces this reference, so it points only at the most recently
        /// started download.
        /// </summary>
        private WebClientManager wcManager;
        #endregion

        #region public events
        /// <summary>
        /// Raised only after the ad, paywall, upgrade-plan and onboarding sections have each
        /// reported completion in the current round.
        /// </summary>
        public event EventHandler ServerComunicationFinished;
        public delegate void ApplicationUpdateEventHandlerDelegate(object sender, ApplicationUpdateEventArgs e);
        public event ApplicationUpdateEventHandlerDelegate ApplicationUpdateAvailable;
        public delegate void ComponentUpdateEventHandlerDelegate(object sender, ComponentUpdateEventArgs e);
        public event ComponentUpdateEventHandlerDelegate ComponentUpdateAvailable;
        #endregion

        #region private variables

        /// <summary>
        /// The flags start as true so that, on a fresh instance, a section that is never queued
        /// counts as already done and does not block the finish event.
        /// </summary>
        private bool blAdDownloadCompleted = true;
        private bool blPaywallDownloadCompleted = true;
        private bool blUpgradePlanDownloadCompleted = true;
        private bool blOnboardingDownloadCompleted = true;
        #endregion

        /// <summary>
        /// Reads the settings once, at construction, so settings changed afterwards are not
        /// reflected in this instance's request.
        /// </summary>
        public ClientServerCommunication()
        {
            //add xml declaration
            XmlDeclaration xdecl = ApiRequest.CreateXmlDeclaration("1.0", "UTF-8", null);
            // No root element exists yet, so this is null, and InsertBefore with a null reference
            // node appends the declaration as the first child.
            XmlNode rootNode = ApiRequest.DocumentElement;
            ApiRequest.InsertBefore(xdecl, rootNode);

            rcall = ApiRequest.CreateElement(string.Empty, "rcall", string.Empty);
            ApiRequest.AppendChild(rcall);
            XmlElement app = ApiRequest.CreateElement(string.Empty, "app", string.Empty);
            rcall.AppendChild(app);
            
            XmlElement lngid = ApiRequest.CreateElement("lngid");
            lngid.InnerText = Program.Engine.AppSettings.Language.ToString();
            app.AppendChild(lngid);

            XmlElement isn = ApiRequest.CreateElement("isn");
            isn.InnerText = Program.Engine.AppSettings.ISN;
            app.AppendChild(isn);

            XmlElement cid = ApiRequest.CreateElement("cid");
            cid.InnerText = Program.Engine.AppSettings.CID;
            app.AppendChild(cid);

            XmlElement lft = ApiRequest.CreateElement("lft");
            lft.InnerText = Program.Engine.AppSettings.GetLifeTime(false);
            app.AppendChild(lft);


            XmlElement ver = ApiRequest.CreateElement("ver");
            ver.InnerText = Application.ProductVersion;
            app.AppendChild(ver);

            XmlElement showonb = ApiRequest.CreateElement("showonb");
            showonb.InnerText = Program.Engine.AppSettings.ShowOnboarding.ToString().ToLower();
            app.AppendChild(showonb);

            XmlElement uid = ApiRequest.CreateElement("uid");
            uid.InnerText = Program.Engine.AppSettings.UID;
            app.AppendChild(uid);

            XmlElement uc = ApiRequest.CreateElement("uc");
            uc.InnerText = Program.Engine.AppSettings.UC;
            app.AppendChild(uc);

            XmlElement source = ApiRequest.CreateElement("source");
            source.InnerText = Program.Engine.AppSettings.Source;
            app.AppendChild(source);

            // The sn element is left out entirely, rather than sent empty, when no serial number
            // is stored.
            if (!string.IsNullOrEmpty(Program.Engine.AppSettings.SerialNumber))
            {
                XmlElement sn = ApiRequest.CreateElement("sn");
                sn.InnerText = Program.Engine.AppSettings.SerialNumber;
                app.AppendChild(sn);
            }

            XmlElement os = ApiRequest.CreateElement("os");
            os.InnerText = "windows";
            app.AppendChild(os);

            // req comes after app under rcall; the action methods fill it with act children in the
            // order they are called.
            req = ApiRequest.CreateElement(string.Empty, "req", string.Empty);
            rcall.AppendChild(req);
        }

        #region public methods
        /// <summary>
        /// Each action method appends an act element holding only a name; calling the same method
        /// twice sends that action twice.
        /// </summary>
        public void GetLastAppVerRequest()
        {
            XmlElement act = ApiRequest.CreateElement(string.Empty, "act", string.Empty);
            req.AppendChild(act);
            XmlElement name = ApiRequest.CreateElement("name");
            name.InnerText = "get_last_app_ver";
            act.AppendChild(name);
        }
        public void GetLastYTDLHash()
        {
            XmlElement act = ApiRequest.CreateElement(string.Empty, "act", string.Empty);
            req.AppendChild(act);
            XmlElement name = ApiRequest.CreateElement("name");
            name.InnerText = "get_last_ytdl_hash";
            act.AppendChild(name);
        }
        public void GetExtractorConfig()
        {
            XmlElement act = ApiRequest.CreateElement(string.Empty, "act", string.Empty);
            req.AppendChild(act);
            XmlElement name = ApiRequest.CreateElement("name");
            name.InnerText = "get_extractor_config";
            act.AppendChild(name);
        }
        /// <summary>
        /// Scans every act element anywhere in the response and takes the first one whose name
        /// child matches. It copies status and name, then turns each params child into an entry. A
        /// child with more than one node becomes a list of name/text pairs, for example an
        /// engine_config holding elements a=1 and b=2 gives [(a,1),(b,2)]. Any other child becomes
        /// its inner text, so a group with a single child element yields that child's text, not a
        /// one-item list. With no match, the returned act keeps its default values.
        /// </summary>
        public ApiResponseAct GetApiResponse(string action)
        {
            ApiResponseAct apiResponseAct = new ApiResponseAct();

            foreach (XmlNode actNode in ApiResponse.GetElementsByTagName("act"))
            {

                // An act that has no name child makes this throw; the CallApi* methods catch that
                // and skip the rest of their processing.
                XmlNode name = actNode.SelectSingleNode("name");

                if (name.InnerText == action)
                {
                    XmlNode parameters = actNode.SelectSingleNode("params");
                    XmlNode status = actNode.SelectSingleNode("status");
                    apiResponseAct.Status = status.InnerText;
                    apiResponseAct.Name = name.InnerText;

                    // Without a params element the result carries only status and name, with an
                    // empty parameter list.
                    if (parameters == null) break;

                    foreach (XmlNode param in parameters.ChildNodes)
                    {
                        if (param.ChildNodes.Count > 1)
                        {
                            List<KeyValuePair<string, string>> paramList = new List<KeyValuePair<string, string>>();
                            foreach (XmlNode childParam in param.ChildNodes)
                            {
                                paramList.Add(new KeyValuePair<string, string>(childParam.Name, childParam.InnerText));
                            }

                            apiResponseAct.Params.Add(new KeyValuePair<string, object>(param.Name, paramList));
                        }
                        else
                        {
                            apiResponseAct.Params.Add(new KeyValuePair<string, object>(param.Name, param.InnerText));
                        }
                    }
                    // Only the first matching act is used; later acts with the same name are
                    // ignored.
                    break;
                }
            }

            return apiResponseAct;
        }
        public void GetLastScriptVer()
        {
            XmlElement act = ApiRequest.CreateElement(string.Empty, "act", string.Empty);
            req.AppendChild(act);
            XmlElement name = ApiRequest.CreateElement("name");
            name.InnerText = "get_last_script_ver";
            act.AppendChild(name);

        }
        public void GetLicenseInfo()
        {
            XmlElement act = ApiRequest.CreateElement(string.Empty, "act", string.Empty);
            req.AppendChild(act);
            XmlElement name = ApiRequest.CreateElement("name");
            name.InnerText = "get_license_info";
            act.AppendChild(name);
        }
        /// <summary>
        /// Same act shape as the plain actions, plus a params element holding the serial_number to
        /// activate.
        /// </summary>
        public void ActivateLicense(string SerialNumber)
        {
            XmlElement act = ApiRequest.CreateElement(string.Empty, "act", string.Empty);
            req.AppendChild(act);
            XmlElement name = ApiRequest.CreateElement("name");
            name.InnerText = "activate_license";
            act.AppendChild(name);
            XmlElement parameters = ApiRequest.CreateElement(string.Empty, "params", string.Empty);
            act.AppendChild(parameters);
            XmlElement param = ApiRequest.CreateElement("serial_number");
            param.InnerText = SerialNumber;
            parameters.AppendChild(param);
        }
        public void GetUpdateCheckInterval()
        {
            XmlElement act = ApiRequest.CreateElement(string.Empty, "act", string.Empty);
            req.AppendChild(act);
            XmlElement name = ApiRequest.CreateElement("name");
            name.InnerText = "get_update_check_interval";
            act.AppendChild(name);
        }

        public void LicenseTransfer()
        {
            XmlElement act = ApiRequest.CreateElement(string.Empty, "act", string.Empty);
            req.AppendChild(act);
            XmlElement name = ApiRequest.CreateElement("name");
            name.InnerText = "license_transfer";
            act.AppendChild(name);
        }

        /// <summary>
        /// Clearing the ad flag here makes the finish event wait until SetDisplayAd, or its
        /// download callback, marks the ad section done.
        /// </summary>
        public void DisplayAds()
        {
            XmlElement act = ApiRequest.CreateElement(string.Empty, "act", string.Empty);
            req.AppendChild(act);
            XmlElement name = ApiRequest.CreateElement("name");
            name.InnerText = "display_ads";
            act.AppendChild(name);
            this.blAdDownloadCompleted = false;
        }

        /// <summary>
        /// Clears the paywall flag so the finish event waits for SetPaywall to complete that
        /// section.
        /// </summary>
        public void GetPaywall()
        {
            XmlElement act = ApiRequest.CreateElement(string.Empty, "act", string.Empty);
            req.AppendChild(act);
            XmlElement name = ApiRequest.CreateElement("name");
            name.InnerText = "get_paywall";
            act.AppendChild(name);
            this.blPaywallDownloadCompleted = false;
        }

        public void GetInterstitialAds()
        {
            XmlElement act = ApiRequest.CreateElement(string.Empty, "act", string.Empty);
            req.AppendChild(act);
            XmlElement name = ApiRequest.CreateElement("name");
            name.InnerText = "get_ads_config";
            act.AppendChild(name);
        }

        /// <summary>
        /// Clears the upgrade-plan flag so the finish event waits for SetUpgradePlan to complete
        /// that section.
        /// </summary>
        public void GetUpgradePlan()
        {
            XmlElement act = ApiRequest.CreateElement(string.Empty, "act", string.Empty);
            req.AppendChild(act);
            XmlElement name = ApiRequest.CreateElement("name");
            name.InnerText = "get_upgrade_plan";
            act.AppendChild(name);
            this.blUpgradePlanDownloadCompleted = false;
        }
        /// <summary>
        /// Builds the params element fully, with sn and tier, before attaching it to the act; no
        /// completion flag is involved.
        /// </summary>
        public void UpgradePlan(string SerialNumber, string tier)
        {
            XmlElement act = ApiRequest.CreateElement(string.Empty, "act", string.Empty);
            req.AppendChild(act);
            XmlElement name = ApiRequest.CreateElement("name");
            name.InnerText = "upgr_plan";
            act.AppendChild(name);
            XmlElement parameters = ApiRequest.CreateElement(string.Empty, "params", string.Empty);
            XmlElement sn = ApiRequest.CreateElement("sn");
            sn.InnerText = SerialNumber;
            parameters.AppendChild(sn);
            XmlElement tierel = ApiRequest.CreateElement("tier");
            tierel.InnerText = tier;
            parameters.AppendChild(tierel);
            act.AppendChild(parameters);

        }
        /// <summary>
        /// Clears the onboarding flag so the finish event waits for SetOnboarding to complete that
        /// section.
        /// </summary>
        public void GetOnboarding()
        {
            XmlElement act = ApiRequest.CreateElement(string.Empty, "act", string.Empty);
            req.AppendChild(act);
            XmlElement name = ApiRequest.CreateElement("name");
            name.InnerText = "get_onboarding";
            act.AppendChild(name);
            this.blOnboardingDownloadCompleted = false;
        }
        
        public void GetClientMapping()
        {
            XmlElement act = ApiRequest.CreateElement(string.Empty, "act", string.Empty);
            req.AppendChild(act);
            XmlElement name = ApiRequest.CreateElement("name");
            name.InnerText = "get_client_mapping";
            act.AppendChild(name);
        }

        public void GetAdsFeed()
        {
            XmlElement act = ApiRequest.CreateElement(string.Empty, "act", string.Empty);
            req.AppendChild(act);
            XmlElement name = ApiRequest.CreateElement("name");
            name.InnerText = "get_ads_feed";
            act.AppendChild(name);

        }
        /// <summary>
        /// Returns the serialized request as it stands, without sending it.
        /// </summary>
        public string CreateXML()
        {
            return ApiRequest.InnerXml;
        }
        /// <summary>
        /// Posts the whole queued request in one call and swallows every exception, so callers can
        /// detect failure only through the response lookups that follow.
        /// </summary>
        public void SubmitXmlRequest()
        {
           
            // ServicePointManager settings are process-wide, so forcing TLS 1.2 here also applies
            // to every later HttpWebRequest in the process.
            ServicePointManager.Expect100Continue = true;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            // The TALNOTIA_SERVER_URL environment variable, when set, replaces the built-in
            // endpoint.
            HttpWebRequest webRequest = (HttpWebRequest)HttpWebRequest.Create(Environment.GetEnvironmentVariable("TALNOTIA_SERVER_URL") ?? "https://www.service-host.example/api/rcsvc.php?v=2");

            // ASCII encoding turns each non-ASCII character into a single '?' byte, so the byte
            // count equals the character count of InnerXml.
            Byte[] bytes = Encoding.ASCII.GetBytes(ApiRequest.InnerXml);

            webRequest.ContentType = "text/xml; encoding=utf-8";
            webRequest.ContentLength = bytes.Length;
            webRequest.Method = "POST";

            try
            {
                Stream requestStream = webRequest.GetRequestStream();
                requestStream.Write(bytes, 0, bytes.Length);
                requestStream.Close();


                // HttpWebRequest throws WebException for error status codes, so those land in the
                // catch and leave ApiResponse unchanged.
                HttpWebResponse webResponse = (HttpWebResponse)webRequest.GetResponse();

                if (webResponse.StatusCode == HttpStatusCode.OK)
                {
                    StreamReader sr = new StreamReader(webResponse.GetResponseStream());
                    string responseString = sr.ReadToEnd();
                    // LoadXml replaces the whole previous response document.
                    ApiResponse.LoadXml(responseString);
                    
                }
                webResponse.Close();
            }
            catch (Exception ex)
            {
                //no log
            }
        }
       
        /// <summary>
        /// Queues the full action set, sends it once, then applies each result in a fixed order.
        /// Because one try covers every step, an exception in any handler skips all the handlers
        /// after it. For example, a malformed version string in Checkforupdate means the ads,
        /// paywall, plan and onboarding results are not applied.
        /// </summary>
        public void CallApi(bool checkInstallerLicense)
        {
            try
            {
                
                this.DisplayAds();
                this.GetPaywall();
                this.GetUpgradePlan();
                this.GetOnboarding();
                this.GetLastAppVerRequest();
                this.GetExtractorConfig();
                this.GetLastYTDLHash();
                // Client mapping is requested only while no UID is stored; the same check guards
                // its processing below.
                if (string.IsNullOrEmpty(Program.Engine.AppSettings.UID))
                {
                    this.GetClientMapping();
                }

                string licenseNumber = string.Empty;
                // An installer license takes precedence only when the caller asks for it. The
                // registry key is deleted before the request is sent, so later calls fall back to
                // SerialNumber even if this one fails.
                if (checkInstallerLicense && !string.IsNullOrEmpty(Program.Engine.AppSettings.InstallerLicense))
                {
                    licenseNumber = Program.Engine.AppSettings.InstallerLicense;
                    Program.Engine.AppSettings.DeleteRegistryKey("instkey", true);
                }
                else
                {
                    licenseNumber = Program.Engine.AppSettings.SerialNumber;
                }

                if (!string.IsNullOrEmpty(licenseNumber))
                {
                    this.ActivateLicense(licenseNumber);
                }

                // A single POST carries every action queued above.
                this.SubmitXmlRequest();

                ApiResponseAct apiResponse = new ApiResponseAct();
                // The activation result is processed first, before the update check and the other
                // handlers.
                if (!string.IsNullOrEmpty(licenseNumber))
                {
                    apiResponse = this.GetApiResponse("activate_license");
                    Program.Engine.LicenseManager.VerifyLicense(apiResponse);
                }

                apiResponse = this.GetApiResponse("get_last_app_ver");
                this.Checkforupdate(apiResponse);
                
                apiResponse = this.GetApiResponse("get_extractor_config");
                this.SetEngineConfig(apiResponse);

                apiResponse = this.GetApiResponse("get_last_ytdl_hash");
                this.CheckforYTDLupdate(apiResponse);
                
                // The four Set calls below can start asynchronous downloads, so
                // ServerComunicationFinished may fire after this method has returned.
                apiResponse = this.GetApiResponse("display_ads");
                this.SetDisplayAd(apiResponse);

                apiResponse = this.GetApiResponse("get_paywall");
                this.SetPaywall(apiResponse);

                apiResponse = this.GetApiResponse("get_upgrade_plan");
                this.SetUpgradePlan(apiResponse);

                apiResponse = this.GetApiResponse("get_onboarding");
                this.SetOnboarding(apiResponse);

                if (string.IsNullOrEmpty(Program.Engine.AppSettings.UID))
                {
                    apiResponse = this.GetApiResponse("get_client_mapping");
                    this.ClientMapping(apiResponse);
                }
                

            }
            catch (Exception ex)
            {
                //no log
            }
        }

        /// <summary>
        /// Skips licensing and the upgrade plan but adds the interstitial config. The upgrade-plan
        /// flag keeps its current value (true on a fresh instance), so the finish event depends on
        /// the ad, paywall and onboarding sections.
        /// </summary>
        public void CallApiFree()
        {
            try
            {
                this.DisplayAds();
                
                this.GetPaywall();
                this.GetOnboarding();
                this.GetLastAppVerRequest();

                this.GetExtractorConfig();
                this.GetLastYTDLHash();
                this.GetInterstitialAds();

                this.SubmitXmlRequest();

                ApiResponseAct apiResponse = new ApiResponseAct();

                apiResponse = this.GetApiResponse("get_last_app_ver");
                this.Checkforupdate(apiResponse);

                apiResponse = this.GetApiResponse("get_extractor_config");
                this.SetEngineConfig(apiResponse);

                apiResponse = this.GetApiResponse("get_last_ytdl_hash");
                this.CheckforYTDLupdate(apiResponse);

                apiResponse = this.GetApiResponse("get_ads_config");
                this.SetInterstitialAds(apiResponse);

                apiResponse = this.GetApiResponse("display_ads");
                this.SetDisplayAd(apiResponse);

                apiResponse = this.GetApiResponse("get_paywall");
                this.SetPaywall(apiResponse);

                apiResponse = this.GetApiResponse("get_onboarding");
                this.SetOnboarding(apiResponse);

            }
            catch (Exception ex)
            {
                //no log
            }
        }
        /// <summary>
        /// Activates the given license instead of a stored one and leaves out the paywall. On a
        /// fresh instance the paywall flag stays true, so the finish event waits for the ad,
        /// upgrade-plan and onboarding sections.
        /// </summary>
        public void CallApiPaid(string license)
        {
            try
            {
                this.ActivateLicense(license);
                this.GetUpgradePlan();
                this.GetOnboarding();
                this.GetLastAppVerRequest();
                this.GetExtractorConfig();
                this.GetLastYTDLHash();
                this.GetInterstitialAds();
                this.DisplayAds();

                this.SubmitXmlRequest();

                ApiResponseAct apiResponse = new ApiResponseAct();
                apiResponse = this.GetApiResponse("activate_license");
                Program.Engine.LicenseManager.VerifyLicense(apiResponse);

                apiResponse = this.GetApiResponse("get_last_app_ver");
                this.Checkforupdate(apiResponse);

                apiResponse = this.GetApiResponse("get_extractor_config");
                this.SetEngineConfig(apiResponse);

                apiResponse = this.GetApiResponse("get_last_ytdl_hash");
                this.CheckforYTDLupdate(apiResponse);

                apiResponse = this.GetApiResponse("get_ads_config");
                this.SetInterstitialAds(apiResponse);

                apiResponse = this.GetApiResponse("display_ads");
                this.SetDisplayAd(apiResponse);

                apiResponse = this.GetApiResponse("get_upgrade_plan");
                this.SetUpgradePlan(apiResponse);

                apiResponse = this.GetApiResponse("get_onboarding");
                this.SetOnboarding(apiResponse);

            }
            catch (Exception ex)
            {
                
            }
        }

        /// <summary>
        /// A reduced set: ads, paywall, engine config and interstitial config only. The
        /// upgrade-plan and onboarding flags keep their current values, so on a fresh instance the
        /// finish event depends on ads and paywall.
        /// </summary>
        public void CallApiAfterTransfer()
        {
            try
            {
                this.DisplayAds();
                this.GetPaywall();
                this.GetExtractorConfig();
                this.GetInterstitialAds();
                this.SubmitXmlRequest();

                ApiResponseAct apiResponse = new ApiResponseAct();

                apiResponse = this.GetApiResponse("get_extractor_config");
                this.SetEngineConfig(apiResponse);

                apiResponse = this.GetApiResponse("get_ads_config");
                this.SetInterstitialAds(apiResponse);

                apiResponse = this.GetApiResponse("display_ads");
                this.SetDisplayAd(apiResponse);

                apiResponse = this.GetApiResponse("get_paywall");
                this.SetPaywall(apiResponse);

            }
            catch (Exception ex)
            {
                //no log
            }
        }
        /// <summary>
        /// Only the upgrade-plan flag is cleared here, so on a fresh instance the finish event
        /// fires as soon as SetUpgradePlan completes that section.
        /// </summary>
        public void CallApiAfterActivate()
        {
            try
            {
                this.GetUpgradePlan();
                this.GetExtractorConfig();
                this.GetInterstitialAds();

                this.SubmitXmlRequest();

                ApiResponseAct apiResponse = new ApiResponseAct();

                apiResponse = this.GetApiResponse("get_extractor_config");
                this.SetEngineConfig(apiResponse);

                apiResponse = this.GetApiResponse("get_ads_config");
                this.SetInterstitialAds(apiResponse);

                apiResponse = this.GetApiResponse("get_upgrade_plan");
                this.SetUpgradePlan(apiResponse);

            }
            catch (Exception ex)
            {
                //no log
            }
        }

        /// <summary>
        /// SubmitXmlRequest swallows its own exceptions, so this catch sees only failures from
        /// reading or applying the mapping. It then generates local identity values instead.
        /// </summary>
        public void CallClientMaapping()
        {
            try
            {
                this.GetClientMapping();
                this.SubmitXmlRequest();

                ApiResponseAct apiResponse = new ApiResponseAct();
                apiResponse = this.GetApiResponse("get_client_mapping");
                this.ClientMapping(apiResponse);
            }
            catch (Exception ex)
            {
                // Stored as year-month-day text from the local clock.
                Program.Engine.AppSettings.UC = DateTime.Now.ToString("yyyy-MM-dd");
                Program.Engine.AppSettings.UID = Utilities.GenerateUniqId();
                Program.Engine.AppSettings.Source = "-app00-";
            }
        }

        /// <summary>
        /// Sends the plan change for the stored serial number. It returns true only when the
        /// upgr_plan act's status is exactly "success"; a missing act, a failed submit or any
        /// exception gives false.
        /// </summary>
        public bool CallUpgradePlan(string tier)
        {
            bool ret = false;
            try
            {
                UpgradePlan(Program.Engine.AppSettings.SerialNumber, tier);
                SubmitXmlRequest();
                ApiResponseAct apiResponse = new ApiResponseAct();
                apiResponse = this.GetApiResponse("upgr_plan");
                if(apiResponse.Status == "success")
                {
                    ret = true;
                }
            }
            catch (Exception ex)
            {
                ret = false;
            }
            return ret;
        }

        public bool Checkforupdate(ApiResponseAct apiResponse)
        {

            string lastversion = apiResponse.GetParam("ver").ToString();
            string releaseNotes = apiResponse.GetParam("release_notes").ToString();

            if (!string.IsNullOrEmpty(lastversion))
            {
                // A version string that System.Version cannot parse throws here, and the caller's
                // catch then skips the remaining handlers.
                Version checkForVersion = new Version(lastversion);
                Version localVersion = new Version(Application.ProductVersion);


                if (localVersion.CompareTo(checkForVersion) < 0)
                {

                    ApplicationUpdateEventArgs e = new ApplicationUpdateEventArgs();
                    e.Url = apiResponse.GetParam("url").ToString();
                    e.ReleaseNotes = apiResponse.GetParam("release_notes").ToString();
                    e.Version = apiResponse.GetParam("ver").ToString();

                    if (ApplicationUpdateAvailable != null)
                    {
                        ApplicationUpdateAvailable(this, e);
                    }
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// List&lt;T&gt;.ToString returns the type name, so a grouped engine_config passes this
        /// test and is cast to a list. It replaces FeaturesLimits and resets FeaturesUsed. A
        /// non-empty plain-text value fails the cast and leaves both settings untouched. An empty
        /// value clears both.
        /// </summary>
        public void SetEngineConfig(ApiResponseAct apiResponseLicenseInfo)
        {
            if (!string.IsNullOrEmpty(apiResponseLicenseInfo.GetParam("engine_config").ToString()))
            {
                try
                {
                    List<KeyValuePair<string, string>> featureLimits = (List<KeyValuePair<string, string>>)apiResponseLicenseInfo.GetParam("engine_config");
                    Program.Engine.AppSettings.FeaturesLimits = featureLimits;
                    Program.Engine.AppSettings.FeaturesUsed = new List<KeyValuePair<string, string>>();

                }
                catch (Exception ex)
                {
                    //no logs
                }
            }
            else
            {
                Program.Engine.AppSettings.FeaturesLimits = new List<KeyValuePair<string, string>>();
                Program.Engine.AppSettings.FeaturesUsed = new List<KeyValuePair<string, string>>();
            }
        }

        /// <summary>
        /// Hashes the locally stored helper executable under the common application data folder and
        /// compares the result with the server's hash. The comparison is case-sensitive, and any
        /// difference raises ComponentUpdateAvailable with the download url. An empty server hash
        /// never triggers an update.
        /// </summary>
        public bool CheckforYTDLupdate(ApiResponseAct apiResponse)
        {
            string hash = apiResponse.GetParam("ytdl_hash").ToString();
            
            string downloadedHash = AppSettings.GetHashFile(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TALNOTIA Video Downloader\\yt-dlp.exe"));
            if (!string.IsNullOrEmpty(hash) && hash.CompareTo(downloadedHash) != 0)
            {

                ComponentUpdateEventArgs e = new ComponentUpdateEventArgs();
                e.Url = apiResponse.GetParam("url").ToString();

                if (ComponentUpdateAvailable != null)
                {
                    ComponentUpdateAvailable(this, e);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Loads the bundled default page first, so the ad text has content even when there is no
        /// url or the download fails. A non-empty url is stored and downloaded asynchronously;
        /// otherwise the ad section completes immediately.
        /// </summary>
        public void SetDisplayAd(ApiResponseAct apiResponse)
        {
            this.blAdDownloadCompleted = false;

            Program.Engine.AppSettings.AdDocumentText = Utilities.GetDefaultResource("win_default.html");

            string url = apiResponse.GetParam("url").ToString();

            if (!string.IsNullOrEmpty(url))
            {
                Program.Engine.AppSettings.AdLink = url;
                wcManager = new WebClientManager();
                wcManager.Url = url;
                // The handler marks the ad section done whether the download succeeds or fails.
                wcManager.DownloadDataComplete += new EventHandler(this.Ad_DownloadDataComplete);
                wcManager.StartDataDownload();
            }
            else
            {
                this.blAdDownloadCompleted = true;
                // Resetting all four flags before raising the event makes it fire once per round.
                // Every flag then starts the next round cleared, so each of the four sections must
                // report again before the event repeats.
                if (this.blPaywallDownloadCompleted && this.blOnboardingDownloadCompleted && this.blUpgradePlanDownloadCompleted)
                {
                    this.blAdDownloadCompleted = false;
                    this.blPaywallDownloadCompleted = false;
                    this.blOnboardingDownloadCompleted = false;
                    this.blUpgradePlanDownloadCompleted = false;
                    this.ServerComunicationFinished?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Runs when the ad download ends. Only an error-free result replaces the default page; the
        /// text is decoded with Encoding.Default.
        /// </summary>
        private void Ad_DownloadDataComplete(object sender, EventArgs e)
        {
            try
            {
                if (((DownloadDataCompletedEventArgs)e).Error == null)
                {
                    Program.Engine.AppSettings.AdDocumentText = Encoding.Default.GetString(((DownloadDataCompletedEventArgs)e).Result); ;
                }

            }
            catch (Exception ex)
            {
                //no log
            }
            finally
            {
                // Placed in finally so the section still completes when the cast or decode throws,
                // which keeps the finish event reachable.
                this.blAdDownloadCompleted = true;
                if (this.blPaywallDownloadCompleted && this.blOnboardingDownloadCompleted && this.blUpgradePlanDownloadCompleted)
                {
                    this.blAdDownloadCompleted = false;
                    this.blPaywallDownloadCompleted = false;
                    this.blOnboardingDownloadCompleted = false;
                    this.blUpgradePlanDownloadCompleted = false;
                    this.ServerComunicationFinished?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// show_in_browser is parsed as an integer, and any non-zero value means true. A missing
        /// url forces "1", so nothing is downloaded. Example: url set and "0" starts a download,
        /// whose callback completes the section; "2" counts as true and completes it at once.
        /// Non-numeric text makes int.Parse throw to the caller, leaving the paywall flag false.
        /// </summary>
        public void SetPaywall(ApiResponseAct apiResponse)
        {
            this.blPaywallDownloadCompleted = false;
            
            string showInBrowser = apiResponse.GetParam("show_in_browser").ToString();
            string url = apiResponse.GetParam("url").ToString();

            if (!string.IsNullOrEmpty(url))
            {
                
                Program.Engine.AppSettings.PaywallLink = url;
            }
            else
            {
                showInBrowser = "1";
            }

            if (!string.IsNullOrEmpty(showInBrowser))
            {
                // Convert.ToBoolean on an int is true for any non-zero value.
                Program.Engine.AppSettings.ShowPaywallInBrowser = Convert.ToBoolean(int.Parse(showInBrowser));

                if (!Program.Engine.AppSettings.ShowPaywallInBrowser)
                {
                    // PaywallLink was just set from a non-empty url on this path, because an empty
                    // url forced the browser branch.
                    if (!string.IsNullOrEmpty(Program.Engine.AppSettings.PaywallLink))
                    {
                        wcManager = new WebClientManager();
                        wcManager.Url = url;
                        wcManager.DownloadDataComplete += new EventHandler(this.Paywall_DownloadDataComplete);
                        wcManager.StartDataDownload();
                    }
                }
                else
                {
                    this.blPaywallDownloadCompleted = true;
                    if (this.blAdDownloadCompleted && this.blOnboardingDownloadCompleted && this.blUpgradePlanDownloadCompleted)
                    {
                        this.blAdDownloadCompleted = false;
                        this.blPaywallDownloadCompleted = false;
                        this.blOnboardingDownloadCompleted = false;
                        this.blUpgradePlanDownloadCompleted = false;
                        this.ServerComunicationFinished?.Invoke(this, EventArgs.Empty);
                    }
                }
            }
            else
            {
                // Reached only when show_in_browser is empty while a url is present; the section
                // then completes without a download.
                this.blPaywallDownloadCompleted = true;
                if (this.blAdDownloadCompleted && this.blOnboardingDownloadCompleted && this.blUpgradePlanDownloadCompleted)
                {
                    this.blAdDownloadCompleted = false;
                    this.blPaywallDownloadCompleted = false;
                    this.blOnboardingDownloadCompleted = false;
                    this.blUpgradePlanDownloadCompleted = false;
                    this.ServerComunicationFinished?.Invoke(this, EventArgs.Empty);
                }
            }
        }
        /// <summary>
        /// Applies tier, payment-details link and upgrade-plan page settings. It uses the same
        /// show_in_browser rules as SetPaywall, and its own completion flag is checked against the
        /// other three.
        /// </summary>
        public void SetUpgradePlan(ApiResponseAct apiResponse)
        {
            this.blUpgradePlanDownloadCompleted = false;

            string showInBrowser = apiResponse.GetParam("show_in_browser").ToString();
            string url = apiResponse.GetParam("url").ToString();
            string tier = apiResponse.GetParam("tier").ToString();
            string updatePaymentDetailsLink = apiResponse.GetParam("update_details_url").ToString();

            if (!string.IsNullOrEmpty(tier))
            {
                Program.Engine.AppSettings.Tier = tier;
            }
            else
            {
                // Without a tier from the server, the tier is derived from IsPro: "Ultimate" when
                // true, otherwise "Free".
                Program.Engine.AppSettings.Tier = Program.Engine.AppSettings.IsPro ? "Ultimate" : "Free";
            }
            if (!string.IsNullOrEmpty(updatePaymentDetailsLink))
            {

                Program.Engine.AppSettings.UpdatePaymentDetailsLink = updatePaymentDetailsLink;
            }
            else
            {
                // An absent link clears any stored payment-details link rather than keeping the
                // old one.
                Program.Engine.AppSettings.UpdatePaymentDetailsLink = "";
            }
            if (!string.IsNullOrEmpty(url))
            {

                Program.Engine.AppSettings.UpgradePlanLink = url;
            }
            else
            {
                showInBrowser = "1";
            }

            if (!string.IsNullOrEmpty(showInBrowser))
            {
                Program.Engine.AppSettings.ShowUpgradePlanInBrowser = Convert.ToBoolean(int.Parse(showInBrowser));

                if (!Program.Engine.AppSettings.ShowUpgradePlanInBrowser)
                {
                    if (!string.IsNullOrEmpty(Program.Engine.AppSettings.UpgradePlanLink))
                    {
                        wcManager = new WebClientManager();
                        wcManager.Url = url;
                        wcManager.DownloadDataComplete += new EventHandler(this.UpgradePlan_DownloadDataComplete);
                        wcManager.StartDataDownload();
                    }
                }
                else
                {
                    this.blUpgradePlanDownloadCompleted = true;
                    if (this.blAdDownloadCompleted && this.blOnboardingDownloadCompleted && this.blPaywallDownloadCompleted)
                    {
                        this.blAdDownloadCompleted = false;
                        this.blPaywallDownloadCompleted = false;
                        this.blOnboardingDownloadCompleted = false;
                        this.blUpgradePlanDownloadCompleted = false;
                        this.ServerComunicationFinished?.Invoke(this, EventArgs.Empty);
                    }
                }
            }
            else
            {
                // Reached when show_in_browser is empty while a url is present; the section
                // completes without a download.
                this.blUpgradePlanDownloadCompleted = true;
                if (this.blAdDownloadCompleted && this.blOnboardingDownloadCompleted && this.blPaywallDownloadCompleted)
                {
                    this.blAdDownloadCompleted = false;
                    this.blPaywallDownloadCompleted = false;
                    this.blOnboardingDownloadCompleted = false;
                    this.blUpgradePlanDownloadCompleted = false;
                    this.ServerComunicationFinished?.Invoke(this, EventArgs.Empty);
                }
            }
        }
        /// <summary>
        /// Same pattern as the ad callback: store the page only on success, then complete the
        /// paywall section in finally.
        /// </summary>
        private void Paywall_DownloadDataComplete(object sender, EventArgs e)
        {
            try
            {
                if (((DownloadDataCompletedEventArgs)e).Error == null)
                {
                    Program.Engine.AppSettings.PaywallDocumentText = Encoding.Default.GetString(((DownloadDataCompletedEventArgs)e).Result); ;
                }

            }
            catch (Exception ex)
            {

                //no log
            }
            finally
            {
                this.blPaywallDownloadCompleted = true;
                if (this.blAdDownloadCompleted && this.blOnboardingDownloadCompleted && this.blUpgradePlanDownloadCompleted)
                {
                    this.blAdDownloadCompleted = false;
                    this.blPaywallDownloadCompleted = false;
                    this.blOnboardingDownloadCompleted = false;
                    this.blUpgradePlanDownloadCompleted = false;
                    this.ServerComunicationFinished?.Invoke(this, EventArgs.Empty);
                }
            }
        }
        /// <summary>
        /// Stores the upgrade-plan page only on success and always completes that section in
        /// finally.
        /// </summary>
        private void UpgradePlan_DownloadDataComplete(object sender, EventArgs e)
        {
            try
            {
                if (((DownloadDataCompletedEventArgs)e).Error == null)
                {
                    Program.Engine.AppSettings.UpgradePlanDocumentText = Encoding.Default.GetString(((DownloadDataCompletedEventArgs)e).Result); ;
                }

            }
            catch (Exception ex)
            {

                //no log
            }
            finally
            {
                this.blUpgradePlanDownloadCompleted = true;
                if (this.blAdDownloadCompleted && this.blOnboardingDownloadCompleted && this.blPaywallDownloadCompleted)
                {
                    this.blAdDownloadCompleted = false;
                    this.blPaywallDownloadCompleted = false;
                    this.blOnboardingDownloadCompleted = false;
                    this.blUpgradePlanDownloadCompleted = false;
                    this.ServerComunicationFinished?.Invoke(this, EventArgs.Empty);
                }
            }
        }
        /// <summary>
        /// Clears the onboarding text first, so a round without a url or with a failed download
        /// leaves it empty rather than holding an earlier page.
        /// </summary>
        public void SetOnboarding(ApiResponseAct apiResponse)
        {
            this.blOnboardingDownloadCompleted = false;

            Program.Engine.AppSettings.OnboardingDocumentText = string.Empty;
            
            string url = apiResponse.GetParam("url").ToString();

            if (!string.IsNullOrEmpty(url))
            {
                wcManager = new WebClientManager();
                wcManager.Url = url;
                wcManager.DownloadDataComplete += new EventHandler(this.Onboarding_DownloadDataComplete);
                wcManager.StartDataDownload();
            }
            else
            {
                this.blOnboardingDownloadCompleted = true; 
                if (this.blAdDownloadCompleted && this.blPaywallDownloadCompleted && this.blUpgradePlanDownloadCompleted)
                {
                    this.blAdDownloadCompleted = false;
                    this.blPaywallDownloadCompleted = false;
                    this.blOnboardingDownloadCompleted = false;
                    this.blUpgradePlanDownloadCompleted = false;
                    this.ServerComunicationFinished?.Invoke(this, EventArgs.Empty);
                }
            }
        }
        /// <summary>
        /// Stores the onboarding page only on success and always completes that section in finally.
        /// </summary>
        private void Onboarding_DownloadDataComplete(object sender, EventArgs e)
        {
            try
            {
                if (((DownloadDataCompletedEventArgs)e).Error == null)
                {
                    Program.Engine.AppSettings.OnboardingDocumentText = Encoding.Default.GetString(((DownloadDataCompletedEventArgs)e).Result); ;
                }

            }
            catch (Exception ex)
            {
                //no log
            }
            finally
            {
                this.blOnboardingDownloadCompleted = true;
                if (this.blAdDownloadCompleted && this.blPaywallDownloadCompleted && this.blUpgradePlanDownloadCompleted)
                {
                    this.blAdDownloadCompleted = false;
                    this.blPaywallDownloadCompleted = false;
                    this.blOnboardingDownloadCompleted = false;
                    this.blUpgradePlanDownloadCompleted = false;
                    this.ServerComunicationFinished?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Overwrites UC, UID and Source with whatever the server returned. DwdUrl changes only
        /// when the server sends a non-empty value.
        /// </summary>
        public void ClientMapping(ApiResponseAct apiResponse)
        {
            Program.Engine.AppSettings.UC = apiResponse.GetParam("uc").ToString();
            Program.Engine.AppSettings.UID = apiResponse.GetParam("uid").ToString();
            Program.Engine.AppSettings.Source = apiResponse.GetParam("source").ToString();

            if (!string.IsNullOrEmpty(apiResponse.GetParam("dwdurl").ToString()))
            {
                Program.Engine.AppSettings.DwdUrl = apiResponse.GetParam("dwdurl").ToString();
            }
        }

        /// <summary>
        /// Link and placement URLs are overwritten every call. Width and height use TryParse, so
        /// non-numeric values keep the previous numbers. The type-in pitch sizes use int.Parse and
        /// throw on non-numeric text when its url is present, which ends the caller's processing.
        /// </summary>
        public void SetInterstitialAds(ApiResponseAct apiResponse)
        {
            Program.Engine.AppSettings.InterstitialLink = apiResponse.GetParam("interstitial_url").ToString();
            if (int.TryParse(apiResponse.GetParam("interstitial_width").ToString(), out int interstitialWidth))
            {
                Program.Engine.AppSettings.InterstitialWidth = interstitialWidth;
            }
            if (int.TryParse(apiResponse.GetParam("interstitial_height").ToString(), out int interstitialHeight))
            {
                Program.Engine.AppSettings.InterstitialHeight = interstitialHeight;
            }
            Program.Engine.AppSettings.AdsPlacementUrl1 = apiResponse.GetParam("ads_placement_url_1").ToString();
            Program.Engine.AppSettings.AdsPlacementUrl2 = apiResponse.GetParam("ads_placement_url_2").ToString();
            if (!string.IsNullOrEmpty(apiResponse.GetParam("typeinpitch_url").ToString()))
            {
                Program.Engine.AppSettings.TypeInPitchLink = apiResponse.GetParam("typeinpitch_url").ToString();
                Program.Engine.AppSettings.TypeInPitchWidth = int.Parse(apiResponse.GetParam("typeinpitch_width").ToString());
                Program.Engine.AppSettings.TypeInPitchHeight = int.Parse(apiResponse.GetParam("typeinpitch_height").ToString());
            }
        }
        #endregion
    }
}
