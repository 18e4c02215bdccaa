/*
 * Reads ECU details from an image held as a hex string, where byte n sits at characters 2n and
 * 2n+1, so every offset here counts hex digits. Results are returned and also kept in public
 * fields for the caller. GetDMEType must run before GetDMEVersion, because the version offset
 * depends on the type. DMESize sets IsFullRead, IsHPDME and FullBinaryPadding, which the version,
 * chassis and transmission lookups read.
 */
using System;
using System.Linq;

public class GetDMEInfoClass
{
    ConvertHexToAsciiClass HexToAscii = new ConvertHexToAsciiClass();

    public int FullBinaryPadding;
    public string GetDMETypeFromBinary;
    public string DMEVersionString;
    public string DMEMinorVersion;
    public string DMEVersionFullString;
    public Boolean IsFullRead;
    public Boolean IsHPDME;
    public string ReadType;
    public string DMEType;
    public string ChassisType;
    public string ChassisTypeEng;
    public string TransmissionType;
    public string TransmissionTypeEng;
    public int TransmissionLocation;
    public string TransText;
    public Boolean IsSMG;
    public Boolean IsManual;

    /// <summary>
    /// Classifies by byte length: 524288 and 1048576 bytes are full reads, with padding set only
    /// for 524288. Any other length above 65536 still returns "Full Read" but leaves the flags as
    /// they were, and 65536 or less counts as partial with zero padding.
    /// </summary>
    public string DMESize(byte[] binary)
    {
        
        if (binary.Length > 65536)
        {
            if (binary.Length == 524288)
            {
                FullBinaryPadding = 32768;
                IsFullRead = true;
                IsHPDME = false;
                ReadType = "Full";
            }
            else if (binary.Length == 1048576)
            {
                IsFullRead = true;
                IsHPDME = true;
                ReadType = "Full";
            }
            return "Full Read";
        }
        else
        {
           FullBinaryPadding = 0;
           IsFullRead = false;
           ReadType = "Partial";
           return "Partial Read";
        }
    }

    /// <summary>
    /// Returns DigitsToReturn characters starting where StringToFind begins, so the match itself is
    /// included. A match at index 0, or no match, yields an empty string, and a match too near the
    /// end makes Substring throw.
    /// </summary>
    public string GetParameter(string StringToRead, string StringToFind, int DigitsToReturn)
    {
        string ReturnValue = "";

        int loc = StringToRead.IndexOf(StringToFind);

        if (loc > 0)
        {
            ReturnValue = StringToRead.Substring(loc, DigitsToReturn);
        }
        else
        {
            ReturnValue = "";
        }

        return ReturnValue;
    }

    public string GetDMEType(string BinaryFileInHex)
    {

        // The search text is ten digits and twelve are taken, so the two digits after it pick the
        // type; a missing match gives an empty string and falls to MSS54HP.
        var MSS52 = GetParameter(BinaryFileInHex, "3231313332", 12);
        switch (MSS52)
        {
            case "323131333231":
            DMEType = "MSS52";
            break;
            case "323131333232":
            DMEType = "MSS54";
            break;
            default:
            DMEType = "MSS54HP";
            break;
        }
            return DMEType;
    }

    // reads the Version number for the binary - for 52/54 we read from 65392, for 54HP we read from 98160 version length = 25 hex characters
    public string GetDMEVersion(string BinaryFileInHex, string DMEType)
    {
        
        int Location;

        if (DMEType == "MSS52" || DMEType == "MSS54")
        {
            Location = 65392;
        }
        else
        {
            Location = 98160;
        }

        // With padding 0 and type MSS52, the 25 digits from 65392 become 12 characters; the 32
        // digits become 16, and DMEMinorVersion takes the last four of those.
        DMEVersionString = HexToAscii.ConvertHextoAscii(BinaryFileInHex.Substring(FullBinaryPadding + Location, 25));
        DMEVersionFullString = HexToAscii.ConvertHextoAscii(BinaryFileInHex.Substring(FullBinaryPadding + Location, 32));
        DMEMinorVersion = DMEVersionFullString.Substring(12, 4);

        return DMEVersionString;
    }
    


    //reads the Chassistype 0x10 or 0x40 is e39, 0x20 is e46
    public string GetChassisType(string BinaryFileInHex)
    {
        
        // A partial read takes the byte at hex offset 12; full reads add 589824 or 1114112 digits
        // to that.
        int Location = 12;

        if (IsFullRead)
        {
            if (IsHPDME)
            {
                Location = 1114124;
            }
            else
            {
                Location = 589836;
            }
        }
        else
        {
            Location = 12;
        }

        ChassisType = BinaryFileInHex.Substring(Location, 2);
        ChassisTypeEng = "";

        if (ChassisType == "10" || ChassisType == "40")
        {
            ChassisTypeEng = "E39";
        }
        else if (ChassisType == "20")
        {
            ChassisTypeEng = "E46";
        }
        else
        {
            ChassisTypeEng = "Unknown";
        }
        return ChassisTypeEng;

    }
    
    //Reads the transmission byte from the binary: 03 = "6 Speed Manual" any other byte is SMG = "6 Speed SMG II"
    public string GetTransmissionType(string BinaryFileInHex)
    {
        // Each offset is the chassis offset plus four digits, i.e. two bytes later: 16, 589840 or
        // 1114128.
        if (IsFullRead) 
        {
            if (IsHPDME)
            {
                TransmissionLocation = 1114128;
            }
            else
            {
                TransmissionLocation = 589840;
            }
        }
        else
        {
            TransmissionLocation = 16;
        }

        TransmissionType = BinaryFileInHex.Substring(TransmissionLocation, 2);
        TransmissionTypeEng = "";

        if (TransmissionType == "03")
        {
            TransmissionTypeEng = "6 Speed Manual";
            TransText = "6 Speed Manual";
            IsSMG = false;
            IsManual = true;
    
        }
        else
        {
            TransmissionTypeEng = "6 Speed SMG II";
            TransText = "SMG II";
            IsSMG = true;
            IsManual = false;
        }
        return TransmissionTypeEng;
    }

}
