/*
 * Builds a machine id from the network adapters' physical addresses: each distinct non-empty
 * address is MD5-hashed to lowercase hex, and the hashes are joined with underscores in
 * enumeration order. Other helpers hash text to dash-grouped uppercase hex, and read processor,
 * BIOS and baseboard identifiers through WMI from the first instance found. No state is kept
 * between calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace TALNOTIA.Core
{
    static class ComputerID
    {
        private static string fingerPrint = string.Empty;
        /// <summary>
        /// Two adapters hashing to h1 and h2 build "h1_h2_", which is cut at the last underscore to
        /// give "h1_h2".
        /// </summary>
        public static string GetCid()
        {
            List<string> listItems = MacAddresses();
            string s = string.Empty;
            foreach (string item in listItems)
            {
                s += CreateMD5(item) + "_";
            }
            s = s.Substring(0, s.LastIndexOf("_"));
            return s;
        }

        /// <summary>
        /// Takes the MD5 of the ASCII bytes and formats it through GetHexString.
        /// </summary>
        private static string GetHash(string s)
        {
            MD5CryptoServiceProvider cryp = new MD5CryptoServiceProvider();
            ASCIIEncoding encoder = new ASCIIEncoding();
            byte[] bytes = encoder.GetBytes(s);
            return GetHexString(cryp.ComputeHash(bytes));
        }

        /// <summary>
        /// Returns the MD5 digest of the ASCII bytes as 32 lowercase hex digits, two per byte,
        /// using the "x2" format.
        /// </summary>
        public static string CreateMD5(string input)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] inputBytes = System.Text.Encoding.ASCII.GetBytes(input);
                byte[] hashBytes = md5.ComputeHash(inputBytes);

                // Convert the byte array to hexadecimal string
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < hashBytes.Length; i++)
                {
                    sb.Append(hashBytes[i].ToString("x2"));
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// Writes each byte as two uppercase hex digits, high nibble first, and adds a dash after
        /// every second byte except the last; the bytes AB 01 2F become "AB01-2F".
        /// </summary>
        private static string GetHexString(byte[] bt)
        {
            string s = string.Empty;
            for (int i = 0; i < bt.Length; i++)
            {
                byte b = bt[i];
                int n, n1, n2;
                n = (int)b;
                // For 0xAB, n is 171, n1 is 11 and n2 is 10, so 'A' and then 'B' are appended.
                n1 = n & 15;
                n2 = (n >> 4) & 15;
                if (n2 > 9)
                    s += ((char)(n2 - 10 + (int)'A')).ToString();
                else
                    s += n2.ToString();
                if (n1 > 9)
                    s += ((char)(n1 - 10 + (int)'A')).ToString();
                else
                    s += n1.ToString();
                if ((i + 1) != bt.Length && (i + 1) % 2 == 0) s += "-";
            }
            return s;
        }

        /// <summary>
        /// Reads processorID from the first Win32_Processor instance; with no instances the result
        /// stays empty.
        /// </summary>
        private static string cpuId()
        {
            string retVal = "";
            ManagementClass mc = new ManagementClass("win32_processor");
            foreach (ManagementObject mo in mc.GetInstances())
            {
                retVal = mo.Properties["processorID"].Value.ToString();
                break;
            }
            return retVal;
        }

        private static string biosId()
        {
            string retVal = "";
            ManagementClass mc = new ManagementClass("Win32_BIOS");
            foreach (ManagementObject mo in mc.GetInstances())
            {
                // The BIOS serial number and release date are joined with no separator.
                retVal = mo.Properties["SerialNumber"].Value.ToString() + mo.Properties["ReleaseDate"].Value.ToString();
                break;
            }
            return retVal;
        }

        private static string baseId()
        {
            string retVal = "";
            ManagementClass mc = new ManagementClass("Win32_BaseBoard");
            foreach (ManagementObject mo in mc.GetInstances())
            {
                retVal = mo.Properties["SerialNumber"].Value.ToString();
                break;
            }
            return retVal;
        }

        /// <summary>
        /// Concatenates every adapter's address with no separator, so duplicates and order both
        /// show in the result.
        /// </summary>
        private static string macAddresses()
        {
            string retVal = "";
            NetworkInterface[] nice = NetworkInterface.GetAllNetworkInterfaces();

            foreach (NetworkInterface adapter in nice)
            {
                retVal += adapter.GetPhysicalAddress()?.ToString();
            }
            return retVal;
        }

        /// <summary>
        /// Skips adapters that report an empty address and keeps each address once, so the list
        /// holds distinct values in enumeration order.
        /// </summary>
        public static List<string> MacAddresses()
        {
            List<string> listMacs = new List<string>();
            NetworkInterface[] nice = NetworkInterface.GetAllNetworkInterfaces();

            foreach (NetworkInterface adapter in nice)
            {
                string sMacAddress = adapter.GetPhysicalAddress().ToString();

                if (!string.IsNullOrEmpty(sMacAddress) && !listMacs.Contains(sMacAddress))
                    listMacs.Add(sMacAddress);
            }

            return listMacs;
        }
    }
}
