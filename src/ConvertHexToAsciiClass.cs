/*
 * Decodes a hex string two digits at a time into one character per pair; a trailing odd digit is
 * dropped, so 25 digits give 12 characters.
 */
using System;

    class ConvertHexToAsciiClass
    {
        public string ConvertHextoAscii(string HexString)
        {
            string sOut = "";
            for (int i = 0; i < HexString.Length; i += 2)
            {
                if (HexString.Length >= i + 2)
                {
                    sOut += Convert.ToChar(Convert.ToUInt32(HexString.Substring(i, 2), 16)).ToString();
                }
            }
            return sOut;
        }
    }
