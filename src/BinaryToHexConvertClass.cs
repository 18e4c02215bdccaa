/*
 * Turns bytes into one uppercase hex string, two digits per byte.
 */
using System;

public class BinaryToHexConvertClass
{
   public string ConvertBinaryToHex(byte[] BinaryFile)
    {
        return BitConverter.ToString(BinaryFile).Replace("-", string.Empty);
    }
}
