/*
 * Blowfish in ECB mode over the BouncyCastle engine, as AppSettings uses it for the licence blob
 * kept in the registry. Input is padded with zero bytes to whole 8-byte blocks; decryption drops
 * the trailing zero bytes again. The callers turn the cipher text into strings through
 * Encoding.Default and back (UTF-8 under Mono), which raw cipher bytes do not survive: with
 * NonStandard set, the cipher text is its Base64 text in ASCII bytes instead.
 */
using System;
using System.Text;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Parameters;

namespace BlowFishCS
{
    public class BlowFish
    {
        private readonly byte[] key;

        public BlowFish(byte[] key)
        {
            this.key = key;
        }

        /// <summary>
        /// Encrypt_ECB gives, and Decrypt_ECB takes, the cipher text as Base64 text (ASCII bytes).
        /// </summary>
        public bool NonStandard { get; set; }

        public byte[] Encrypt_ECB(byte[] data)
        {
            byte[] output = Process(true, data);
            return NonStandard ? Encoding.ASCII.GetBytes(Convert.ToBase64String(output)) : output;
        }

        public byte[] Decrypt_ECB(byte[] data)
        {
            byte[] output = Process(false, NonStandard ? Convert.FromBase64String(Encoding.ASCII.GetString(data)) : data);
            int length = output.Length;
            while (length > 0 && output[length - 1] == 0)
            {
                length--;
            }
            Array.Resize(ref output, length);
            return output;
        }

        private byte[] Process(bool encrypt, byte[] data)
        {
            var engine = new BlowfishEngine();
            engine.Init(encrypt, new KeyParameter(key));
            byte[] output = new byte[(data.Length + 7) / 8 * 8];
            Array.Copy(data, output, data.Length);
            for (int i = 0; i < output.Length; i += 8)
            {
                engine.ProcessBlock(output, i, output, i);
            }
            return output;
        }
    }
}
