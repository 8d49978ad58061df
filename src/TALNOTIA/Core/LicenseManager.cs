/*
 * Turns the licence status in a server reply into Pro settings and one matching event. It stores
 * the status and, where relevant, the expiry date or renewal address in the shared AppSettings.
 */
namespace TALNOTIA.Core
{
    public class LicenseManager
    {
        public delegate void LicenseManagerEventHandlerDelegate(object sender, LicenseManagerEventArgs e);
        public event LicenseManagerEventHandlerDelegate LicenseActive;
        public event LicenseManagerEventHandlerDelegate LicenseInvalidOrNotFound;
        public event LicenseManagerEventHandlerDelegate LicenseAlreadyInUse;
        public event LicenseManagerEventHandlerDelegate LicenseSuspended;
        public event LicenseManagerEventHandlerDelegate LicenseWrongFormat;
        public event LicenseManagerEventHandlerDelegate LicenseExpired;
        public event LicenseManagerEventHandlerDelegate LicenseUnknownError;
        public void VerifyLicense(ApiResponseAct apiResponseLicenseInfo)
        {
            string status = apiResponseLicenseInfo.GetParam("status").ToString();
            // Nothing changes, not even the stored status, when no serial number is saved or the
            // reply has no status. Because GetParam matches by substring, any key containing
            // "status" can supply the value.
            if (string.IsNullOrEmpty(Program.Engine.AppSettings.SerialNumber) || string.IsNullOrEmpty(status)) return;

            LicenseManagerEventArgs e = new LicenseManagerEventArgs();

            Program.Engine.AppSettings.LiscenseStatus = status;
            switch (status)
            {
                // Active: saves the current serial with the reply's expiration date through
                // SaveSerialNumber and raises LicenseActive; IsPro is not set here.
                case "0":
                    string expDate = apiResponseLicenseInfo.GetParam("expiration_date").ToString();
                    Program.Engine.AppSettings.SaveSerialNumber(Program.Engine.AppSettings.SerialNumber, expDate, true);
                    LicenseActive?.Invoke(this, e);
                    break;
                case "1":
                    Program.Engine.AppSettings.IsPro = false;
                    LicenseInvalidOrNotFound?.Invoke(this, e);
                    break;
                case "2":
                    Program.Engine.AppSettings.IsPro = false;
                    LicenseAlreadyInUse?.Invoke(this, e);
                    break;
                // Statuses 3 and 4 keep Pro enabled and raise no event.
                case "3":
                    Program.Engine.AppSettings.IsPro = true;
                    break;
                case "4":
                    Program.Engine.AppSettings.IsPro = true;
                    break;
                case "5":
                    Program.Engine.AppSettings.IsPro = false;
                    LicenseSuspended?.Invoke(this, e);
                    break;
                case "6":
                    Program.Engine.AppSettings.IsPro = false;
                    LicenseWrongFormat?.Invoke(this, e);
                    break;
                // Expired: e.Data gets the reply's renew_link when it is non-empty, otherwise the
                // paywall address from GetPaywallURL("21"); the same value is stored as RenewLink.
                // Find needs an exact key, unlike GetParam.
                case "9":
                    Program.Engine.AppSettings.IsPro = false;
                    e.Data = string.IsNullOrEmpty(apiResponseLicenseInfo.Params.Find(el => el.Key == "renew_link").Value.ToString())
                        ? Program.Engine.AppSettings.GetPaywallURL("21")
                        : apiResponseLicenseInfo.Params.Find(el => el.Key == "renew_link").Value.ToString();
                    Program.Engine.AppSettings.RenewLink = e.Data;
                    LicenseExpired?.Invoke(this, e);
                    break;
                // Any other status, such as "7", disables Pro and is passed as e.Data to
                // LicenseUnknownError.
                default:
                    Program.Engine.AppSettings.IsPro = false;
                    e.Data = status;
                    LicenseUnknownError?.Invoke(this, e);
                    break;
            }
        }
    }
}
