/*
 * Packs a hex string back into bytes, two digits per byte; an odd final digit makes Substring
 * throw.
 */
using System;

public class HexToBinaryClass
{
   public byte[] ConvertHexToBinary(string hex)
    {
        int count = hex.Length;   
        byte[] data = new byte[count / 2];       

        for (int i = 0; i < count; i += 2)      
            data[i / 2] = Convert.ToByte(hex.Substring(i, 2), 16);
                return data;
    }
}
