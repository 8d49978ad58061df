/*
 * Holds the application's user settings and license state, keeping most of them as values under
 * one per-user registry key and falling back to defaults when the key or value cannot be read.
 * Property getters go through private registry helpers, either on every access or once into a
 * backing field, and setters write the registry first and then the field. License data is
 * encrypted once per machine identifier and stored as one binary value, which the constructor
 * decrypts to recover the serial number. Feature limits are a JSON list of name/value pairs that
 * drive the ad, speed, parallelism and upgrade-label decisions. Many of those members read the
 * global Program.Engine.AppSettings instance rather than this one.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.Win32;

namespace TALNOTIA.Core
{
    public class AppSettings
	{
		private readonly int DefaultLanguage = 1033;

		/// <summary>
		/// The Personal folder is the fallback for both the download and convert directories, and
		/// it is written back to the registry whenever it is used.
		/// </summary>
		private readonly string DownloadDefaultPath =
			Environment.GetFolderPath(Environment.SpecialFolder.Personal);

		private readonly string ConvertDefaultPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

		/// <summary>
		/// Used when the stored download quality is missing, zero or unparsable; a stored zero is
		/// overwritten with this value.
		/// </summary>
		private readonly int DownloadQualityDefault = 6;

		/// <summary>
		/// Filled by the constructor from the decrypted license record and by SaveSerialNumber;
		/// stays empty when no valid license segment decrypts.
		/// </summary>
		public string SerialNumber { get; set; } = "";

		public string CID {
			get {
                return ComputerID.GetCid();

            }
			set {
				// the CID is computed from the network adapters on every read; nothing is stored
			}
		}

		/// <summary>
		/// Zero means not yet loaded; the Language getter treats a stored zero the same as a
		/// missing value.
		/// </summary>
		private int language;

		private string downloadPath;

		private string convertPath;

		private bool autoConvert;

		private readonly bool autoConvertDefault = false;

		private bool deleteAfterConversion;

		private readonly bool deleteAfterConversionDefault = false;

		private bool deleteOriginalFile;

		private readonly bool deleteOriginalFileDefault = false;

		private int conversionType;

		private readonly int ConversionTypeDefault = 3;

		private int conversionQuality;

		private readonly int ConversionQualityDefault = 3;

		private int downloadQuality;

		private int conversionTypeDlnd;

		private readonly int ConversionTypeDlndDefault = 0;

		private int conversionQualityDnld;

		private readonly int ConversionQualityDnldDefault = 3;

		/// <summary>
		/// Most-recently-used directories, loaded lazily by playDir from MruDir1 to MruDir4 and
		/// rewritten by AddPlayDirSet; entries are null where the registry value is missing.
		/// </summary>
		private List<string> playdir = new List<string>();

		private string isn;

		private readonly string isndefault = "";

		private string kitType;

		/// <summary>
		/// Returned only when reading the registry key throws; a missing value alone gives null.
		/// </summary>
		private readonly string kitTypeDefault = "ytdd";

		private string displayTime;

		private readonly string defaultDisplayTime = "";

		private int lastId;

		private readonly int defaultLastId = 0;

		private string machineGuid;

		private readonly string defaultmachineGuid = "";

		private string expirationDate;

		private bool isPro;

		private readonly bool isprodefault = false;

		private string uc;

		private readonly string ucdefault = "";

		private string uid;

		private readonly string uiddefault = "";

		private string source;

		private readonly string sourcedefault = "";

		private string dwdurl;

		private readonly string dwdurldefault = "";

		private bool showAd1;

		private bool showAd2;

		private string tier;

        /// <summary>
        /// Null until first read; after that FeaturesLimits keeps either the loaded list or a
        /// fallback, so registry changes are not seen until the setter runs.
        /// </summary>
        private List<KeyValuePair<string, string>> featuresLimits;

		public bool ShowPaywallInBrowser { get; set; } = true;

		public bool ShowUpgradePlanInBrowser { get; set; } = true;

		/// <summary>
		/// Each entry whose key matches a feature name counts as one recorded use in
		/// AllowFeatureUse.
		/// </summary>
		public List<KeyValuePair<string, string>> FeaturesUsed { get; set; } = new List<KeyValuePair<string, string>>();

		public AppSettings()
		{
			try {
				string license = this.GetLicenseInfo();
				// The serial number is the text before the first '|' of the decrypted record, and
				// the greater-than-zero check rejects a record that starts with '|'. Any failure,
				// including a missing registry key, is swallowed and leaves SerialNumber empty.
				if (!string.IsNullOrEmpty(license) && license.IndexOf("|") > 0)
					this.SerialNumber = license.Substring(0, license.IndexOf("|"));
			} catch (Exception) {
			}
		}


		public int Language {
			get {
				try {
					if (language == 0) {
						// A missing or non-numeric value makes TryParse write 0, which the next
						// check turns into the default.
						int.TryParse(GetAppRegistryKeyString("Language"), out language);
					}

					if (language == 0) {
						try {
							SetRegistryKeyString("Language", DefaultLanguage.ToString());
						} catch (Exception) {
						} finally {
							// The finally block sets the default even when the registry write
							// throws, so this getter never returns 0.
							language = DefaultLanguage;
						}
					}
				} catch (Exception) {
					language = DefaultLanguage;
				}

				return language;
			}
			set {
				try {
					SetRegistryKeyString("Language", value.ToString());
				} catch (Exception) {
				}

				// The field is updated even when the registry write fails, and in that case the
				// value lasts only for this session.
				language = value;
			}
		}

		public string DownloadPath {
			get {
				try {
					// The path is loaded once; after a successful load it is returned without
					// checking again whether the directory still exists.
					if (downloadPath == null) {
						downloadPath = GetAppRegistryKeyString("DownloadDirectory");
						if (downloadPath == null || !Directory.Exists(downloadPath)) {
							// Throwing here sends a missing key, a missing value or a vanished
							// directory into the same fallback, which writes the Personal folder
							// back to the registry.
							throw new Exception("No Download directory in registry. Fallback on My Documents");
						}
					}
				} catch (Exception) {
					// This write sits outside any try, so a registry failure here propagates out
					// of the getter.
					SetRegistryKeyString("DownloadDirectory", DownloadDefaultPath);
					downloadPath = DownloadDefaultPath;
				}

				return downloadPath;
			}
			set {
				try {
					SetRegistryKeyString("DownloadDirectory", value);
					// Unlike ConvertPath, the field changes only when the registry write succeeds.
					downloadPath = value;
				} catch (Exception) {
				}
			}
		}

		public string ConvertPath {
			get {
				try {
					if (convertPath == null) {
						convertPath = GetAppRegistryKeyString("ConvertDirectory");
						if (convertPath == null || !Directory.Exists(convertPath)) {
							throw new Exception("No Convert path fownd in registry. Fallback on My documents");
						}
					}
				} catch (Exception) {
					SetRegistryKeyString("ConvertDirectory", ConvertDefaultPath);
					convertPath = ConvertDefaultPath;
				}

				return convertPath;
			}
			set {
				try {
					SetRegistryKeyString("ConvertDirectory", value);
				} catch (Exception) {
				}

				convertPath = value;
			}
		}

		public bool AutoConvert {
			get {
				try {
					// GetAppRegistryKeyBoolean returns false for a missing value, so the default
					// is used only when the key cannot be opened or the value cannot be converted.
					autoConvert = GetAppRegistryKeyBoolean("AutoConvert");
				} catch (Exception) {
					autoConvert = autoConvertDefault;
				}

				return autoConvert;
			}
			set {
				try {
					SetRegistryKeyBool("AutoConvert", value);
				} catch (Exception) {
				}

				autoConvert = value;
			}
		}

		public bool DeleteAfterConversion {
			get {
				try {
					deleteAfterConversion = GetAppRegistryKeyBoolean("DeleteAfterConversion");
				} catch (Exception) {
					deleteAfterConversion = deleteAfterConversionDefault;
				}

				return deleteAfterConversion;
			}
			set {
				try {
					SetRegistryKeyBool("DeleteAfterConversion", value);
				} catch (Exception) {
				}

				deleteAfterConversion = value;
			}
		}

		public bool DeleteOriginalFile {
			get {
				try {
					deleteOriginalFile = GetAppRegistryKeyBoolean("DeleteOriginalFile");
				} catch (Exception) {
					deleteOriginalFile = deleteOriginalFileDefault;
				}

				return deleteOriginalFile;
			}
			set {
				try {
					SetRegistryKeyBool("DeleteOriginalFile", value);
				} catch (Exception) {
				}

				deleteOriginalFile = value;
			}
		}

		public int ConversionType {
			get {
				try {
					// Convert.ToInt32 returns 0 for a null string, so a missing value yields 0
					// here rather than ConversionTypeDefault. The default comes only from an
					// exception, such as a missing key or non-numeric text.
					conversionType = Convert.ToInt32(GetAppRegistryKeyString("ConversionType"));
				} catch (Exception) {
					conversionType = ConversionTypeDefault;
				}

				return conversionType;
			}
			set {
				try {
					SetRegistryKeyString("ConversionType", value.ToString());
				} catch (Exception) {
				}

				conversionType = value;
			}
		}

		public int ConversionQuality {
			get {
				try {
					conversionQuality = Convert.ToInt32(GetAppRegistryKeyString("ConvertQuality"));
				} catch (Exception) {
					conversionQuality = ConversionQualityDefault;
				}

				return conversionQuality;
			}
			set {
				try {
					SetRegistryKeyString("ConvertQuality", value.ToString());
				} catch (Exception) {
				}

				conversionQuality = value;
			}
		}


		public int DownloadQuality {
			get {
				try {
					downloadQuality = Convert.ToInt32(GetAppRegistryKeyString("DownloadQuality"));
					// A missing value converts to 0, which counts as unset: the default 6 is
					// written back and returned.
					if (downloadQuality == 0)
						try {
							SetRegistryKeyString("DownloadQuality", DownloadQualityDefault.ToString());
						} catch (Exception) {
						} finally {
							downloadQuality = DownloadQualityDefault;
						}
				} catch (Exception) {
					downloadQuality = DownloadQualityDefault;
				}

				return downloadQuality;
			}
			set {
				try {
					SetRegistryKeyString("DownloadQuality", value.ToString());
				} catch (Exception) {
				}

				downloadQuality = value;
			}
		}



		public int ConversionTypeDlnd {
			get {
				try {
					// The registry name differs from the property name, so the getter and the
					// setter must both keep using ConversionTypeDwnld.
					conversionTypeDlnd = Convert.ToInt32(GetAppRegistryKeyString("ConversionTypeDwnld"));
				} catch (Exception) {
					conversionTypeDlnd = ConversionTypeDlndDefault;
				}

				return conversionTypeDlnd;
			}
			set {
				try {
					SetRegistryKeyString("ConversionTypeDwnld", value.ToString());
				} catch (Exception) {
				}

				conversionTypeDlnd = value;
			}
		}

		public int ConversionQualityDnld {
			get {
				try {
					conversionQualityDnld = Convert.ToInt32(GetAppRegistryKeyString("ConvertQualityDwnld"));
				} catch (Exception) {
					conversionQualityDnld = ConversionQualityDnldDefault;
				}

				return conversionQualityDnld;
			}
			set {
				try {
					SetRegistryKeyString("ConvertQualityDwnld", value.ToString());
				} catch (Exception) {
				}

				conversionQualityDnld = value;
			}
		}

		public List<string> playDir {
			get {
				try {
					// The four MRU values are loaded only while the list is empty; once loaded,
					// the list is returned as it is, null entries included.
					if (playdir.Count <= 0) {
						playdir.Add(GetAppRegistryKeyString("MruDir" + 1.ToString()));
						playdir.Add(GetAppRegistryKeyString("MruDir" + 2.ToString()));
						playdir.Add(GetAppRegistryKeyString("MruDir" + 3.ToString()));
						playdir.Add(GetAppRegistryKeyString("MruDir" + 4.ToString()));
					}
				} catch (Exception) {
				}


				return playdir;
			}
		}

		/// <summary>
		/// Puts dir first and keeps the other entries in order, dropping any equal to dir. When the
		/// list already holds four entries, entries equal to the current last one are dropped too,
		/// so it never grows past four. Example: [A,B,C,D] plus E gives [E,A,B,C]; plus B gives
		/// [B,A,C]. It works on the field directly, so read playDir first, or the stored entries
		/// are replaced by dir alone.
		/// </summary>
		public void AddPlayDirSet(string dir)
		{
			List<string> tmp = new List<string>();
			tmp.Add(dir);

			foreach (string set in playdir) {
				if ((playdir.Count < 4 || playdir.Last() != set) && set != dir)
					tmp.Add(set);
			}

			playdir = tmp;
			for (int i = 0; i < playdir.Count(); i++) {
				// Entries are written to MruDir1 onward, one registry value per list position.
				SetRegistryKeyString("MruDir" + (i + 1).ToString(), playdir[i]);
			}

		}

		public string ISN {
			get {
				try {
					// The value is kept once it is non-null. A missing value returns null and is
					// read again on the next access, while an unreadable key keeps the empty
					// default.
					if (isn == null) {
						isn = GetAppRegistryKeyString("ISN");
					}
				} catch (Exception) {
					isn = isndefault;
				}

				return isn;
			}
			set {
				try {
					SetRegistryKeyString("ISN", value);
				} catch (Exception) {
				}

				isn = value;
			}
		}

		public string KitType {
			get {
				try {
					if (kitType == null) {
						// Same caching as ISN: the default applies only when the registry read
						// throws, and a missing value returns null.
						kitType = GetAppRegistryKeyString("kitType");
					}
				} catch (Exception) {
					kitType = kitTypeDefault;
				}

				return kitType;
			}
			set {
				try {
					SetRegistryKeyString("kitType", value);
				} catch (Exception) {
				}

				kitType = value;
			}
		}

		public string OfferDisplayTime {
			get {
				try {
					if (displayTime == null) {
						displayTime = GetAppRegistryKeyString("OfferDisplayTime");
					}
				} catch (Exception) {
					displayTime = defaultDisplayTime;
				}

				return displayTime;
			}
			set {
				try {
					SetRegistryKeyString("OfferDisplayTime", value);
				} catch (Exception) {
				}

				displayTime = value;
			}
		}

		public int OfferLastId {
			get {
				try {
					// Read from the registry on every access rather than cached.
					lastId = Convert.ToInt32(GetAppRegistryKeyString("OfferLastId"));
				} catch (Exception) {
					lastId = defaultLastId;
				}

				return lastId;
			}
			set {
				try {
					SetRegistryKeyString("OfferLastId", value.ToString());
				} catch (Exception) {
				}

				lastId = value;
			}
		}

		public string MachineGuid {
			get {
				try {
					if (machineGuid == null) {
						// Read from the system cryptography key in the local-machine hive, not
						// from the application's own key.
						machineGuid = GetMachineGuid("MachineGuid");
					}
				} catch (Exception) {
					machineGuid = defaultmachineGuid;
				}

				return machineGuid;
			}
		}

		public string InstallerLicense {
			get {
				try {
					// Returns null both for a missing value and for any read failure.
					return GetAppRegistryKeyString("instkey");
				} catch {
					return null;
				}
			}
		}

		public string ExpirationDate {
			get {
				try {
					// Read on every access, so any change to the registry value is seen.
					expirationDate = GetAppRegistryKeyString("ExpirationDate");
				} catch (Exception) {
					expirationDate = string.Empty;
				}

				return expirationDate;
			}
			set {
				try {
					SetRegistryKeyString("ExpirationDate", value);
				} catch (Exception) {
				}

				expirationDate = value;
			}
		}

		/// <summary>
		/// Builds one encrypted record per identifier, covering every MAC address from ComputerID
		/// plus the machine GUID, so the license can later be recovered through any of them. Each
		/// record holds the key, the application file version, the CID and a type digit ('3' for
		/// the machine GUID, '1' for a MAC). It is encrypted with Blowfish in ECB mode under a key
		/// derived from that identifier's MD5 text. The records, each followed by "###", are then
		/// encrypted again under a fixed key and written as the binary Info value.
		/// </summary>
		public void SetLicenseInfo(string licenseKey)
		{
			string result = "";
			List<string> macAddresses = ComputerID.MacAddresses();
			string machineGuid = this.MachineGuid;
			macAddresses.Add(machineGuid);
			string cid = ComputerID.GetCid();
			string strVersion = GetApplicationVersion();

			foreach (string macAddress in macAddresses) {
				string computerSecret = ComputerID.CreateMD5(macAddress);
				string key = Encoding.Default.GetString(ObfuscatePassword(Encoding.Default.GetBytes(computerSecret)));
				var encryptInfo = new BlowFishCS.BlowFish(Encoding.Default.GetBytes(key));
				encryptInfo.NonStandard = true;

				string lic_type = macAddress == machineGuid ? "3" : "1";

				string info = licenseKey + "|" + strVersion + "|" + cid + "|" + lic_type; //3: MID, 1:MAC
				byte[] inf = Encoding.Default.GetBytes(info);
				byte[] enc = encryptInfo.Encrypt_ECB(inf);

				// Ciphertext bytes are turned into text with Encoding.Default so the records can
				// be joined with the separator; GetLicenseInfo converts them back with the same
				// encoding.
				result += Encoding.Default.GetString(enc) + "###";
			}
			// This outer key must match the one in GetLicenseInfo, or the stored Info value can no
			// longer be read.
			string kk = Encoding.Default.GetString(ObfuscatePassword(Encoding.Default.GetBytes("<license-encryption-key>")));
			var encryptLic = new BlowFishCS.BlowFish(Encoding.Default.GetBytes(kk));
			encryptLic.NonStandard = true;
			byte[] toEnc = Encoding.Default.GetBytes(result);
			byte[] encoded = encryptLic.Encrypt_ECB(toEnc);

			SetAppRegistryKeyBytes("Info", encoded);
		}

		public void SaveSerialNumber(string serialNumber, string expirationDate, bool isPro = true)
		{
			// Writes through the global Program.Engine.AppSettings instance, not this one;
			// SetLicenseInfo runs last so the record uses the trimmed serial number.
			Program.Engine.AppSettings.SerialNumber = serialNumber.Trim();
			Program.Engine.AppSettings.ExpirationDate = expirationDate;
			Program.Engine.AppSettings.IsPro = isPro;
			Program.Engine.AppSettings.SetLicenseInfo(Program.Engine.AppSettings.SerialNumber);
		}

		/// <summary>
		/// Reverses SetLicenseInfo: it decrypts Info with the fixed key, splits the text on "###",
		/// and tries every segment against every current identifier key. The first decryption whose
		/// text before the first '|' is a valid license returns the whole record
		/// (key|version|cid|type). It returns an empty string when the value is missing or nothing
		/// matches, so a record is not recovered once all of the machine's adapters and its GUID
		/// differ from those used to write it.
		/// </summary>
		private string GetLicenseInfo()
		{
			string result = "";
			byte[] crypted = GetAppRegistryKeyBytes("Info");
			if (crypted != null) {
				string kk = Encoding.Default.GetString(ObfuscatePassword(Encoding.Default.GetBytes("<license-encryption-key>")));
				var encryptLic = new BlowFishCS.BlowFish(Encoding.Default.GetBytes(kk));
				encryptLic.NonStandard = true;
				byte[] decrypted = encryptLic.Decrypt_ECB(crypted);

				var split = Encoding.Default.GetString(decrypted).Split(new string[] { "###" }, StringSplitOptions.None);
				if (split != null && split.Length > 0) {
					List<string> macAddresses = ComputerID.MacAddresses();
					macAddresses.Add(MachineGuid);
					for (int i = 0; i < split.Length; i++) {
						foreach (string macAddress in macAddresses) {
							string computerSecret = ComputerID.CreateMD5(macAddress);
							string key = Encoding.Default.GetString(ObfuscatePassword(Encoding.Default.GetBytes(computerSecret)));
							var encryptInfo = new BlowFishCS.BlowFish(Encoding.Default.GetBytes(key));
							encryptInfo.NonStandard = true;

							byte[] Tmp = Encoding.Default.GetBytes(split[i]);
							byte[] EncTmp = encryptInfo.Decrypt_ECB(Tmp);
							string output = Encoding.Default.GetString(EncTmp);

							int index = output.IndexOf('|');
							// index > 0 rejects decrypted text that has no '|' or starts with one.
							if (index > 0) {
								string liscense = output.Substring(0, index).Trim();
								if (IsValidLicense(liscense)) {
									return output;
								}
							}
						}
					}
				}
			}
			return result;
		}

		private string GetApplicationVersion()
		{
			// Reads the file version of the running assembly; this string becomes part of each
			// license record.
			FileVersionInfo fileInfo = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
			string strVersion = fileInfo.FileVersion;
			return strVersion;
		}

		/// <summary>
		/// Adds 1 to bytes at even positions and subtracts 1 at odd positions, wrapping through the
		/// byte cast (0xFF becomes 0x00, 0x00 becomes 0xFF). Example: 0x41,0x42 becomes 0x42,0x41.
		/// The input array itself is changed and returned, so callers pass a fresh array from
		/// GetBytes.
		/// </summary>
		private byte[] ObfuscatePassword(byte[] password)
		{
			byte[] pass = password;
			for (int i = 0; i < pass.Length; i++) {
				if (i % 2 == 0) {
					pass[i] = (byte)(pass[i] + 1);
				} else {
					pass[i] = (byte)(pass[i] - 1);
				}
			}

			return pass;
		}

		/// <summary>
		/// Accepts only a string that is exactly 36 characters of hex digits and hyphens, the
		/// length of a GUID in hyphenated form, though hyphens may sit anywhere. The first match
		/// must equal the whole input, so a longer or padded string fails.
		/// </summary>
		public bool IsValidLicense(string input)
		{
			string text = "[A-Fa-f0-9\\-]{36}";
			RegexOptions options = RegexOptions.Singleline;

			Match matchResult = Regex.Match(input, text, options);
			if (String.IsNullOrEmpty(input)) {
				return false;
			}

			return matchResult.Value == input;
		}


		public void DeleteRegistryKey(string regValue, bool currentUser = true)
		{
			// The key is opened writable; a missing value and a missing key both end in an
			// exception that is swallowed.
			RegistryKey keyUser = currentUser ? Microsoft.Win32.Registry.CurrentUser : Microsoft.Win32.Registry.LocalMachine;
			RegistryKey key = keyUser.OpenSubKey(@"SOFTWARE\Galrivik Software\TALNOTIA", true);
			try {
				key.DeleteValue(regValue);
			} catch {
			}
		}

		private byte[] GetAppRegistryKeyBytes(string regValue, bool currentUser = true)
		{
			RegistryKey keyUser = currentUser ? Microsoft.Win32.Registry.CurrentUser : Microsoft.Win32.Registry.LocalMachine;
			// Same null-key behavior as GetAppRegistryKeyString; a present value is cast to
			// byte[], so a value of another type throws.
			RegistryKey key = keyUser.OpenSubKey(@"SOFTWARE\Galrivik Software\TALNOTIA");
			object objVal = key.GetValue(regValue);
			if (objVal != null)
				return (byte[])objVal;
			return null;
		}

		private void SetAppRegistryKeyBytes(string valueName, byte[] regValue, bool currentUser = true)
		{
			RegistryKey keyUser = currentUser ? Microsoft.Win32.Registry.CurrentUser : Microsoft.Win32.Registry.LocalMachine;
			// CreateSubKey opens the key or creates it, so writes also work when nothing has been
			// stored yet.
			RegistryKey key = keyUser.CreateSubKey(@"SOFTWARE\Galrivik Software\TALNOTIA");
			key.SetValue(valueName, regValue);
		}

		private string GetAppRegistryKeyString(string regValue, bool currentUser = true)
		{
			RegistryKey keyUser = currentUser ? Microsoft.Win32.Registry.CurrentUser : Microsoft.Win32.Registry.LocalMachine;
			// OpenSubKey returns null when the key does not exist, so GetValue then throws; the
			// property getters rely on that exception to fall back to their defaults.
			RegistryKey key = keyUser.OpenSubKey(@"SOFTWARE\Galrivik Software\TALNOTIA");
			object objVal = key.GetValue(regValue);
			if (objVal != null)
				return objVal.ToString();
			return null;
		}

		private void SetRegistryKeyString(string valueName, string regValue, bool currentUser = true)
		{
			RegistryKey keyUser = currentUser ? Microsoft.Win32.Registry.CurrentUser : Microsoft.Win32.Registry.LocalMachine;
			RegistryKey key = keyUser.CreateSubKey(@"SOFTWARE\Galrivik Software\TALNOTIA");
			key.SetValue(valueName, regValue);
		}

		/// <summary>
		/// Reads a value from a fixed GUID-named key in the local-machine hive and returns null
		/// when the value is absent.
		/// </summary>
		private string GetTimeStamp(string regValue)
		{
			if (Environment.Is64BitOperatingSystem) {
				// On 64-bit Windows the 64-bit registry view is opened, so a 32-bit process reads
				// the real key instead of a redirected one.
				RegistryKey hkcu64 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
				var subFolder = hkcu64.OpenSubKey(@"SOFTWARE\{DAF8B7E5-449D-4180-8281-10E536E597F2}");
				string objVal = (string)subFolder.GetValue(regValue);

				if (objVal != null) {
					return objVal.ToString();
				}
			} else {
				RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\{DAF8B7E5-449D-4180-8281-10E536E597F2}");
				object objVal = key.GetValue(regValue);
				if (objVal != null)
					return objVal.ToString();
			}

			return null;
		}

		private string GetMachineGuid(string regValue)
		{
			if (Environment.Is64BitOperatingSystem) {
				// Same 64-bit view handling as GetTimeStamp, used so the system MachineGuid value
				// is read.
				RegistryKey hkcu64 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
				var subFolder = hkcu64.OpenSubKey(@"SOFTWARE\Microsoft\Cryptography");
				return (string)subFolder.GetValue("MachineGuid");
			} else {
				RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Cryptography");
				object objVal = key.GetValue(regValue);
				if (objVal != null)
					return objVal.ToString();
				return "";
			}
		}

		private void SetRegistryKeyBool(string valueName, bool regValue, bool currentUser = true)
		{
			RegistryKey keyUser = currentUser ? Microsoft.Win32.Registry.CurrentUser : Microsoft.Win32.Registry.LocalMachine;
			RegistryKey key = keyUser.CreateSubKey(@"SOFTWARE\Galrivik Software\TALNOTIA");
			// Booleans are stored as DWORD 0 or 1.
			key.SetValue(valueName, Convert.ToInt32(regValue));
		}

		private bool GetAppRegistryKeyBoolean(string regValue, bool currentUser = true)
		{
			RegistryKey keyUser = currentUser ? Microsoft.Win32.Registry.CurrentUser : Microsoft.Win32.Registry.LocalMachine;
			RegistryKey key = keyUser.OpenSubKey(@"SOFTWARE\Galrivik Software\TALNOTIA");
			object objVal = key.GetValue(regValue);
			// Convert.ToBoolean treats any nonzero number as true; a missing value gives false
			// rather than an exception.
			return objVal != null && Convert.ToBoolean(objVal);
		}
		public string LiscenseStatus
		{
			get;
			set;
		}

		public string RenewLink
		{
			get;
			set;
		}

		public bool IsPro {
			get {
				try {
					isPro = GetAppRegistryKeyBoolean("ispro");
				}
				catch (Exception) {
					isPro = isprodefault;
				}

				return isPro;
			}
			set {
				try {
					SetRegistryKeyBool("ispro", value);
				}
				catch (Exception) {
				}

				isPro = value;
			}
		}

		public bool ShowOnboarding {
			get {
				// Defaults to true for a missing, empty or unparsable value. The setter stores
				// "True" or "False" text, which Convert.ToBoolean reads back, and no value is
				// cached.
				bool showOnboarding = true;
				try {
					var value = GetAppRegistryKeyString("ShowOnboarding");
					if (string.IsNullOrEmpty(value))
						showOnboarding = true;
					else
						showOnboarding = Convert.ToBoolean(value);
				}
				catch (Exception) {

					showOnboarding = true;
				}

				return showOnboarding;
			}
			set {
				try {
					SetRegistryKeyString("ShowOnboarding", value.ToString());
				}
				catch (Exception) {
				}
			}
		}

		public string OnboardingDocumentText
		{
			get;
			set;
		}

		public string UC {
			get {
				try {
					if (uc == null) {
						uc = GetAppRegistryKeyString("UC");
					}
				}
				catch (Exception) {
					uc = ucdefault;
				}

				return uc;
			}
			set {
				try {
					SetRegistryKeyString("UC", value);
				}
				catch (Exception) {
				}

				uc = value;
			}
		}

		public string UID {
			get {
				try {
					if (uid == null) {
						uid = GetAppRegistryKeyString("UID");
					}
				}
				catch (Exception) {
					uid = uiddefault;
				}

				return uid;
			}
			set {
				try {
					SetRegistryKeyString("UID", value);
				}
				catch (Exception) {
				}

				uid = value;
			}
		}

		public string Source {
			get {
				try {
					if (source == null) {
						source = GetAppRegistryKeyString("Source");
					}
				}
				catch (Exception) {
					source = sourcedefault;
				}

				return source;
			}
			set {
				try {
					SetRegistryKeyString("Source", value);
				}
				catch (Exception) {
				}

				source = value;
			}
		}

		public string DwdUrl {
			get {
				try {
					if (dwdurl == null) {
						dwdurl = GetAppRegistryKeyString("DwdUrl");
					}
				}
				catch (Exception) {
					dwdurl = dwdurldefault;
				}

				return dwdurl;
			}
			set {
				try {
					SetRegistryKeyString("DwdUrl", value);
				}
				catch (Exception) {
				}

				dwdurl = value;
			}
		}

		public string AdLink
		{
			get;
			set;
		}

		public string AdDocumentText
		{
			get;
			set;
		}

		public bool ShowAd1 {
			get {
				// Only the exact limit text "1" enables the ad. A missing entry or any other value
				// gives false, and a value given to the setter is replaced on the next read.
				if (Program.Engine.AppSettings.HasFeatureLimit("show_ad_1"))
					showAd1 = this.GetFeatureLimit("show_ad_1") == "1" ? true : false;
				else
					showAd1 = false;
				return showAd1;
			}
			set {
				showAd1 = value;
			}
		}

		public bool ShowAd2 {
			get {
				if (Program.Engine.AppSettings.HasFeatureLimit("show_ad_2"))
					showAd2 = this.GetFeatureLimit("show_ad_2") == "1" ? true : false;
				else
					showAd2 = false;
				return showAd2;
			}
			set {
				showAd2 = value;
			}
		}

		public string AdsPlacementUrl1
		{
			get;
			set;
		}

		public string AdsPlacement1DocumentText
		{
			get;
			set;
		}

		public string AdsPlacementUrl2
		{
			get;
			set;
		}

		public string AdsPlacement2DocumentText
		{
			get;
			set;
		}

		public string InterstitialLink
		{
			get;
			set;
		}

		public int InterstitialWidth
		{
			get;
			set;
		}

		public int InterstitialHeight
		{
			get;
			set;
		}

		public string InterstitialAdsDocumentText
		{
			get;
			set;
		}

		public string GetInterstitialAdsURL(string ft)
		{
			// Falls back to a built-in template with placeholder tokens when no link is set. The
			// ft value is added to the parameter list from Utilities, and
			// Utilities.AddTemplateParamsValues then fills in the template.
			string @default = string.IsNullOrEmpty(Program.Engine.AppSettings.InterstitialLink) ? "https://www.video-app.example/premium.html?lngid=__LNGID__&lt=__LT__&isn=__ISN__&av=__AV__&ft=__FT__&kt=__KT__&user_class=__USER_CLASS__&uid=__UID__&source=__SOURCE__" : Program.Engine.AppSettings.InterstitialLink;
			var templateValues = Utilities.InitializeTemplateParamsList();
			templateValues.Add(new KeyValuePair<string, string>(Utilities.FT, ft));
			return Utilities.AddTemplateParamsValues(@default, templateValues);
		}

		public string PaywallLink
		{
			get;
			set;
		}

		public string PaywallDocumentText
		{
			get;
			set;
		}

		public string TypeInPitchLink
		{
			get;
			set;
		}

		public int TypeInPitchWidth
		{
			get;
			set;
		}

		public int TypeInPitchHeight
		{
			get;
			set;
		}

		public string TypeInPitchDocumentText
		{
			get;
			set;
		}

		public string GetTypeInPitchURL(string ft)
		{
			// Same template handling as GetInterstitialAdsURL.
			string @default = string.IsNullOrEmpty(Program.Engine.AppSettings.TypeInPitchLink) ? "https://www.video-app.example/premium.html?lngid=__LNGID__&lt=__LT__&isn=__ISN__&av=__AV__&ft=__FT__&kt=__KT__&user_class=__USER_CLASS__&uid=__UID__&source=__SOURCE__" : Program.Engine.AppSettings.TypeInPitchLink;
			var templateValues = Utilities.InitializeTemplateParamsList();
			templateValues.Add(new KeyValuePair<string, string>(Utilities.FT, ft));
			return Utilities.AddTemplateParamsValues(@default, templateValues);
		}

		public bool HadAutomaticDownload
		{
			get;
			set;
		}

		public string UpgradePlanLink
		{
			get;
			set;
		}

		public string UpdatePaymentDetailsLink
		{
			get;
			set;
		}

		public string UpgradePlanDocumentText
		{
			get;
			set;
		}

		public string Tier {
			get {
				// Computed once from IsPro ("Ultimate" or "Free") and then cached; assigning null
				// or empty makes the next read compute it again.
				if (String.IsNullOrEmpty(tier))
					tier = Program.Engine.AppSettings.IsPro ? "Ultimate" : "Free";
				return tier;
			}
			set {
				tier = value;
			}
		}

		public string DisplayAppName {
			get {
				return "TALNOTIA Video Downloader " + Program.Engine.AppSettings.Tier;
			}
		}

		/// <summary>
		/// The list is stored as UTF-8 JSON bytes under ftrslim. A missing value gives GetString a
		/// null array, which throws, so the fallback below runs and is cached like a loaded list.
		/// </summary>
		public List<KeyValuePair<string, string>> FeaturesLimits {
			get {
				try {
					if (featuresLimits == null) {
						featuresLimits = Newtonsoft.Json.JsonConvert.DeserializeObject<List<KeyValuePair<string, string>>>(System.Text.Encoding.UTF8.GetString(GetAppRegistryKeyBytes("ftrslim")));
					}
				} catch (Exception) {
					// free user as default
					if (Program.Engine.AppSettings.IsPro) {
						// Pro users fall back to no limits at all; other users fall back to three
						// entries, each limited to "2".
						featuresLimits = new List<KeyValuePair<string, string>>();
					} else {
						featuresLimits = new List<KeyValuePair<string, string>>() { new KeyValuePair<string, string>("pornhub", "2"), new KeyValuePair<string, string>("ffmpeg", "2"), new KeyValuePair<string, string>("youtube", "2") };
					}
				}

				return featuresLimits;
			}
			set {
				try {
					SetAppRegistryKeyBytes("ftrslim", System.Text.Encoding.UTF8.GetBytes(Newtonsoft.Json.JsonConvert.SerializeObject(value)));
				} catch (Exception) {
				}

				featuresLimits = value;
			}
		}

		/// <summary>
		/// Denies the feature once recorded uses plus the pending one reach the limit. With limit
		/// "2": no recorded uses gives 0+1 = 1, allowed; one recorded use gives 1+1 = 2, denied. A
		/// limit of "1" or "0" always denies. A feature with no entry or a null value is allowed,
		/// and a non-numeric limit makes int.Parse throw.
		/// </summary>
		public bool AllowFeatureUse(string featureName)
		{
			bool result = true;
			var feature = Program.Engine.AppSettings.FeaturesLimits.FirstOrDefault(n => n.Key == featureName);
			if (feature.Key != null && feature.Value != null) {
				int featureLimit = int.Parse(feature.Value);
				if (Program.Engine.AppSettings.FeaturesUsed.Where(n => n.Key == featureName).Count() + 1 >= featureLimit)
					result = false;

			}

			return result;
		}

		/// <summary>
		/// True when any of the four download-related features is denied by AllowFeatureUse; every
		/// check runs even after one has set the result.
		/// </summary>
		public bool ShowDownloadUpgradeLabel()
		{
			bool result = false;
			if (!Program.Engine.AppSettings.AllowFeatureUse("ffmpeg")) {
				result = true;
			}
			if (!Program.Engine.AppSettings.AllowFeatureUse("subtitles")) {
				result = true;
			}
			if (!Program.Engine.AppSettings.AllowFeatureUse("download8k")) {
				result = true;
			}
			if (!Program.Engine.AppSettings.AllowFeatureUse("download4k")) {
				result = true;
			}
			return result;
		}

		public bool ShowConvertUpgradeLabel()
		{
			bool result = false;
			if (!Program.Engine.AppSettings.AllowFeatureUse("ffmpeg")) {
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Checks only that the name is present; its value can still be null or non-numeric.
		/// </summary>
		public bool HasFeatureLimit(string featureName)
		{
			bool result = false;
			var limitIndex = Program.Engine.AppSettings.FeaturesLimits.FindIndex(n => n.Key == featureName);
			if (limitIndex >= 0) {
				result = true;
			}
			return result;
		}

		public string GetFeatureLimit(string featureName)
		{
			// List.Find returns a default pair when nothing matches, so a missing feature yields
			// null.
			var limit = Program.Engine.AppSettings.FeaturesLimits.Find(n => n.Key == featureName).Value;
			return limit;
		}

		private long downloadLimitRate;

		/// <summary>
		/// Non-Pro users get speed times the 1MB size from Utilities.GetBytesSize, and
		/// decimal.Parse allows fractions ("0.5" gives half of it); with no speed entry they get
		/// the 100KB size. Pro users need a whole number because long.Parse is used, and with no
		/// speed entry they get long.MaxValue.
		/// </summary>
		public long DownloadLimitRate
		{
			get {
				// Reads the isPro field of the global instance, not the IsPro property, so it
				// matches the registry only after IsPro has been read or set on that instance.
				if (!Program.Engine.AppSettings.isPro) {
					if (Program.Engine.AppSettings.HasFeatureLimit("speed")) {
						downloadLimitRate = (long)Math.Round(decimal.Parse(this.GetFeatureLimit("speed")) * Utilities.GetBytesSize("1MB"));
					} else {
						downloadLimitRate = Utilities.GetBytesSize("100KB");
					}
				} else {
					if (Program.Engine.AppSettings.HasFeatureLimit("speed")) {
						downloadLimitRate = long.Parse(this.GetFeatureLimit("speed")) * Utilities.GetBytesSize("1MB");
					} else {
						downloadLimitRate = long.MaxValue;
					}
				}

				return downloadLimitRate;
			}
			set {
				downloadLimitRate = value;
			}
		}
		private bool writeSubtitles;

		private readonly bool writeSubtitlesDefault = false;
		public bool WriteSubtitles {
			get {
				try {
					writeSubtitles = GetAppRegistryKeyBoolean("WriteSubtitles");
				} catch (Exception) {
					writeSubtitles = writeSubtitlesDefault;
				}

				return writeSubtitles;
			}
			set {
				try {
					SetRegistryKeyBool("WriteSubtitles", value);
				} catch (Exception) {
				}

				writeSubtitles = value;
			}
		}


		/// <summary>
		/// Returns the seconds elapsed since a start time, as uppercase hex when isHexa is set (255
		/// seconds gives "FF") or as decimal text otherwise. The start comes from UC, parsed by
		/// DateTime.Parse and reformatted as yyyyMMddHHmmss, or else from the "it" value read by
		/// GetTimeStamp. It returns null when neither gives any text.
		/// </summary>
		public string GetLifeTime(bool isHexa)
		{
			int total_life_time_sec = 0;
			String total = "";

			string ts;
			string timestamp;
			if (!string.IsNullOrEmpty(Program.Engine.AppSettings.UC)) {
				var dt = DateTime.Parse(Program.Engine.AppSettings.UC);
				ts = dt.ToString("yyyyMMddHHmmss");

			} else {
				ts = GetTimeStamp("it");
			}

			timestamp = ts;
			if (string.IsNullOrEmpty(timestamp)) {
				return null;
			}

			// Fields are sliced by position. A 14-character stamp splits as 4-2-2-2-2-2; a shorter
			// one is read with a one-digit hour at position 8, minutes at 9 and seconds at 11.
			// Out-of-range parts are replaced: a year below 2007 becomes 2007, a month or day out
			// of range becomes 1, and an hour, minute or second out of range becomes 0.
			int year = int.Parse(timestamp.Substring(0, 4)) >= 2007 ? int.Parse(timestamp.Substring(0, 4)) : 2007;
			int month = int.Parse(timestamp.Substring(4, 2)) >= 1 && int.Parse(timestamp.Substring(4, 2)) <= 12 ? int.Parse(timestamp.Substring(4, 2)) : 1;
			int day = int.Parse(timestamp.Substring(6, 2)) >= 1 && int.Parse(timestamp.Substring(6, 2)) <= 31 ? int.Parse(timestamp.Substring(6, 2)) : 1;
			int hour = int.Parse(timestamp.Substring(8, (timestamp.Length < 14) ? 1 : 2)) >= 0 && int.Parse(timestamp.Substring(8, (timestamp.Length < 14) ? 1 : 2)) <= 23 ? int.Parse(timestamp.Substring(8, (timestamp.Length < 14) ? 1 : 2)) : 0;
			int minute = int.Parse(timestamp.Substring((timestamp.Length < 14) ? 9 : 10, 2)) >= 0 && int.Parse(timestamp.Substring((timestamp.Length < 14) ? 9 : 10, 2)) <= 59 ? int.Parse(timestamp.Substring((timestamp.Length < 14) ? 9 : 10, 2)) : 0;
			int second = int.Parse(timestamp.Substring((timestamp.Length < 14) ? 11 : 12, 2)) >= 0 && int.Parse(timestamp.Substring((timestamp.Length < 14) ? 11 : 12, 2)) <= 59 ? int.Parse(timestamp.Substring((timestamp.Length < 14) ? 11 : 12, 2)) : 0;

			DateTime start = new DateTime(year, month, day, hour, minute, second, DateTimeKind.Local);
			int ts_sec = Convert.ToInt32((DateTime.Now - start).TotalSeconds);
			// A start time in the future gives 0 rather than a negative count.
			total_life_time_sec = ts_sec >= 0 ? ts_sec : 0;

			total = total_life_time_sec.ToString("X");
			if (isHexa)
				return total;

			return total_life_time_sec.ToString();
		}

		/// <summary>
		/// Non-Pro, non-automatic downloads get 1 fragment. Otherwise, with a speed entry and not
		/// automatic, the count follows DownloadLimitRate in GetBytesSize units: up to 1MB gives 1,
		/// up to 2MB gives 2, up to 4MB gives 4, up to 8MB gives 8, and above that 16. Example:
		/// speed "3" for a Pro user gives 3MB, hence 4. Automatic downloads, or no speed entry,
		/// give 16.
		/// </summary>
		public int GetDownloadCouncurentFragments(bool isPro, bool isAutomaticDownload = false)
		{
			int result = 1;
			// The non-short-circuit | evaluates both flags; for booleans the outcome is the same
			// as ||.
			if (isPro | isAutomaticDownload) {
				if (Program.Engine.AppSettings.HasFeatureLimit("speed") && !isAutomaticDownload) {
					if (Program.Engine.AppSettings.DownloadLimitRate <= Utilities.GetBytesSize("1MB")) {
						result = 1;
					} else if (Program.Engine.AppSettings.DownloadLimitRate <= Utilities.GetBytesSize("2MB")) {
						result = 2;
					} else if (Program.Engine.AppSettings.DownloadLimitRate <= Utilities.GetBytesSize("4MB")) {
						result = 4;
					} else if (Program.Engine.AppSettings.DownloadLimitRate <= Utilities.GetBytesSize("8MB")) {
						result = 8;
					} else {
						result = 16;
					}
				} else {
					result = 16;
				}
			}

			return result;
		}

		/// <summary>
		/// Pro users get the "multiple" limit parsed as a byte, 1 if that text does not parse, or 4
		/// when there is no entry; everyone else gets 1. A stored "0" parses and is returned as 0.
		/// </summary>
		public byte GetNbrDownloadProcesses(bool isPro)
		{
			byte result = 1;
			if (isPro) {
				if (Program.Engine.AppSettings.HasFeatureLimit("multiple")) {
					if (!byte.TryParse(Program.Engine.AppSettings.GetFeatureLimit("multiple"), out result))
						result = 1;
				} else {
					result = 4;
				}
			}

			return result;
		}

		public string GetPaywallURL(string ft)
		{
			// Same template handling as GetInterstitialAdsURL.
			string @default = string.IsNullOrEmpty(Program.Engine.AppSettings.PaywallLink) ? "https://www.video-app.example/premium.html?lngid=__LNGID__&lt=__LT__&isn=__ISN__&av=__AV__&ft=__FT__&kt=__KT__&user_class=__USER_CLASS__&uid=__UID__&source=__SOURCE__" : Program.Engine.AppSettings.PaywallLink;
			var templateValues = Utilities.InitializeTemplateParamsList();
			templateValues.Add(new KeyValuePair<string, string>(Utilities.FT, ft));
			return Utilities.AddTemplateParamsValues(@default, templateValues);
		}

		public string GetUpdatePaymentDetailsURL(string ft, string upgradeToTier)
		{
			// Same template handling as GetPaywallURL, with the target tier added under
			// Utilities.UPGRADETIER.
			string @default = string.IsNullOrEmpty(Program.Engine.AppSettings.UpdatePaymentDetailsLink) ? "https://www.video-app.example/premium.html?lngid=__LNGID__&lt=__LT__&isn=__ISN__&av=__AV__&ft=__FT__&kt=__KT__&user_class=__USER_CLASS__&uid=__UID__&source=__SOURCE__" : Program.Engine.AppSettings.UpdatePaymentDetailsLink;
			var templateValues = Utilities.InitializeTemplateParamsList();
			templateValues.Add(new KeyValuePair<string, string>(Utilities.FT, ft));
			templateValues.Add(new KeyValuePair<string, string>(Utilities.UPGRADETIER, upgradeToTier));
			return Utilities.AddTemplateParamsValues(@default, templateValues);
		}

		public string GetUpgradePlanURL(string ft)
		{
			// Same template handling as GetInterstitialAdsURL.
			string @default = string.IsNullOrEmpty(Program.Engine.AppSettings.UpgradePlanLink) ? "https://www.video-app.example/premium.html?lngid=__LNGID__&lt=__LT__&isn=__ISN__&av=__AV__&ft=__FT__&kt=__KT__&user_class=__USER_CLASS__&uid=__UID__&source=__SOURCE__" : Program.Engine.AppSettings.UpgradePlanLink;
			var templateValues = Utilities.InitializeTemplateParamsList();
			templateValues.Add(new KeyValuePair<string, string>(Utilities.FT, ft));
			return Utilities.AddTemplateParamsValues(@default, templateValues);
		}
		public static bool AppOpenedWithArgument(string arg, string[] args)
		{
			// Takes the first argument that contains arg and then requires it to equal arg
			// exactly. Example: args ["/ab", "/a"] with arg "/a" gives false, because "/ab" is
			// found first.
			return args.Where(x => x.Contains(arg)).FirstOrDefault() == arg;
		}

        public static String GetApplicationName()
		{
			// Picks the PRO or plain product name from the IsPro registry flag and puts it into
			// the localized about-menu text at %AppName%.
			if (Program.Engine.AppSettings.IsPro) {
				return Program.Engine.Localization.GetKey("menu.item.help.about", "")
					.Replace("%AppName%", "TALNOTIA Video Downloader PRO");
			}

			return Program.Engine.Localization.GetKey("menu.item.help.about", "")
				.Replace("%AppName%", "TALNOTIA Video Downloader");
		}

		/// <summary>
		/// Returns the MD5 of the file's contents as 32 uppercase hex digits without hyphens, or an
		/// empty string if the file cannot be opened or read.
		/// </summary>
		public static string GetHashFile(string filename)
		{
			string hashMD5 = string.Empty;

			try {
				var md5 = System.Security.Cryptography.MD5.Create();
				using (FileStream stream = File.OpenRead(filename)) {
					hashMD5 = BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", "");
					return hashMD5;
				}
			}
			catch (Exception ) {

			}

			return hashMD5;
		}

		/// <summary>
		/// Adds only file names, not paths, from the top level of path. The extension checks are
		/// case-sensitive, so a name ending in ".MP4" is skipped, and a missing directory makes
		/// GetFiles throw to the caller.
		/// </summary>
		public void GetFilesItems(string path, ListBox li)
		{
			var dir = new DirectoryInfo(path);
			foreach (var file in dir.GetFiles("*.*")) {
				string name = file.Name;
				if (name.EndsWith(".mp4") || name.EndsWith(".mov") || name.EndsWith(".3gp") || name.EndsWith(".wmv") || name.EndsWith(".mp3") || name.EndsWith(".webm")) {
					li.Items.Add(name);
				}
			}
		}
	}
}
