/*
 * Tests how DME images are identified, converted and checked: byte images are built in memory,
 * turned into hex text and passed to GetDMEInfoClass to read type, version, chassis and gearbox.
 * HexToBinaryClass and BinaryCheckClass cover the trip back to bytes and the comparison of halves.
 * In the hex text each byte takes two characters, so byte 6 sits at characters 12 and 13.
 * GetDMEInfoClass keeps state between calls: DMESize sets the offsets that later chassis and
 * gearbox reads use, and GetDMEVersion fills DMEVersionString and DMEMinorVersion.
 */
using System;
using System.Text;
using Xunit;

public class JobTests
{
    // A 64 KiB data area in its final order: chassis at byte 6, gearbox at byte 8, the type marker
    // "21132" and its sixth byte at byte 16, the version text at byte 32696.
    static byte[] Image(byte chassis, byte gearbox, char typeByte)
    {
        // 64 KiB is the size DMESize reports as a partial read, which reads chassis and gearbox at
        // bytes 6 and 8.
        var image = new byte[65536];
        image[6] = chassis;
        image[8] = gearbox;
        Encoding.ASCII.GetBytes("21132" + typeByte).CopyTo(image, 16);
        Encoding.ASCII.GetBytes("0401AB1234567890").CopyTo(image, 32696);
        return image;
    }

    [Fact]
    public void LoadedImageIsIdentifiedAsTheWindowShowsIt()
    {
        string hex = Convert.ToHexString(Image(0x20, 0x03, '2'));
        var info = new GetDMEInfoClass();

        string type = info.GetDMEType(hex);
        // The return value is ignored here, but the call is still needed because it sets the two
        // properties checked below.
        info.GetDMEVersion(hex, type);
        string gearbox = info.GetTransmissionType(hex);
        string chassis = info.GetChassisType(hex);

        Assert.Equal("MSS54", type);
        // The 16-character version text is split into its first 12 characters and its last 4.
        Assert.Equal("0401AB123456-7890", info.DMEVersionString + "-" + info.DMEMinorVersion);
        Assert.Equal("6 Speed Manual", gearbox);
        Assert.Equal("E46", chassis);
    }

    [Fact]
    public void SavedBinaryHoldsTheImageAsRawBytes()
    {
        byte[] image = Image(0x10, 0x05, '1');

        Assert.Equal(image, new HexToBinaryClass().ConvertHexToBinary(Convert.ToHexString(image)));
    }

    [Fact]
    public void HalvesThatAgreeAreValidAndOnesThatDifferAreNot()
    {
        var binary = new byte[131072];
        // The same value goes into byte 4 of each 64 KiB half, so the halves agree.
        binary[4] = binary[65536 + 4] = 0x55;
        Assert.True(new BinaryCheckClass().isBinaryValid(binary));

        binary[65536 + 4] = 0x66;
        Assert.False(new BinaryCheckClass().isBinaryValid(binary));
    }

    [Fact]
    public void FullReadIsSizedThenItsChassisAndGearboxRead()
    {
        var binary = new byte[524288];
        // 294918 is 294912 + 6, and 294912 is 262144 + 32768, so this is the image's byte 6 moved
        // into a full read.
        binary[294918] = 0x40;
        binary[294920] = 0x07;
        var info = new GetDMEInfoClass();

        // DMESize must run first, because it sets the offsets that GetChassisType and
        // GetTransmissionType read below.
        Assert.Equal("Full Read", info.DMESize(binary));
        string hex = new BinaryToHexConvertClass().ConvertBinaryToHex(binary);
        Assert.Equal("E39", info.GetChassisType(hex));
        Assert.Equal("6 Speed SMG II", info.GetTransmissionType(hex));
    }

    [Theory]
    [InlineData('1', "MSS52")]
    [InlineData('2', "MSS54")]
    [InlineData('3', "MSS54HP")]
    public void TypeIsPickedBySixthMarkerByte(char typeByte, string type)
    {
        Assert.Equal(type, new GetDMEInfoClass().GetDMEType(Convert.ToHexString(Image(0, 0, typeByte))));
    }

    [Fact]
    public void MissingMarkerGivesNoParameterAndTypeMSS54HPWhoseVersionLiesFurtherIn()
    {
        var image = new byte[65536];
        // When there is no type marker, the HP version text is placed at byte 49080 rather than
        // 32696.
        Encoding.ASCII.GetBytes("HP0401AB12345678").CopyTo(image, 49080);
        string hex = Convert.ToHexString(image);
        var info = new GetDMEInfoClass();

        // With no marker written, the lookup returns an empty string.
        Assert.Equal("", info.GetParameter(hex, "3231313332", 12));
        Assert.Equal("MSS54HP", info.GetDMEType(hex));
        Assert.Equal("HP0401AB1234", info.GetDMEVersion(hex, "MSS54HP"));
        Assert.Equal("5678", info.DMEMinorVersion);
    }

    [Theory]
    [InlineData(0x10, 0x03, "E39", "6 Speed Manual")]
    [InlineData(0x40, 0x00, "E39", "6 Speed SMG II")]
    [InlineData(0x20, 0x03, "E46", "6 Speed Manual")]
    [InlineData(0x30, 0x03, "Unknown", "6 Speed Manual")]
    public void ChassisAndGearboxBytesAreNamed(byte chassis, byte gearbox, string chassisName, string gearboxName)
    {
        string hex = Convert.ToHexString(Image(chassis, gearbox, '1'));
        var info = new GetDMEInfoClass();

        Assert.Equal(chassisName, info.GetChassisType(hex));
        Assert.Equal(gearboxName, info.GetTransmissionType(hex));
    }

    [Fact]
    public void SizeSetsTheOffsetsThatChassisAndGearboxAreReadAt()
    {
        var info = new GetDMEInfoClass();
        var hp = new byte[1048576];
        // 557056 is 524288 + 32768, the 1 MiB counterpart of the 294912 base used for 512 KiB.
        hp[557062] = 0x20;
        hp[557064] = 0x03;
        Assert.Equal("Full Read", info.DMESize(hp));
        string hex = new BinaryToHexConvertClass().ConvertBinaryToHex(hp);
        Assert.Equal("E46", info.GetChassisType(hex));
        Assert.Equal("6 Speed Manual", info.GetTransmissionType(hex));

        // The same instance is reused here, so sizing a 64 KiB image moves the offsets back to
        // bytes 6 and 8.
        Assert.Equal("Partial Read", info.DMESize(new byte[65536]));
        hex = Convert.ToHexString(Image(0x20, 0x03, '1'));
        Assert.Equal("E46", info.GetChassisType(hex));
        Assert.Equal("6 Speed Manual", info.GetTransmissionType(hex));
    }

    [Fact]
    public void LargeHalvesAreComparedAtBytes32770To32774()
    {
        var binary = new byte[524288];
        binary[4] = 0x55;
        // At 512 KiB, setting byte 4 alone leaves the binary valid, but a change at byte 32774
        // makes it invalid.
        Assert.True(new BinaryCheckClass().isBinaryValid(binary));

        binary[32774] = 0x55;
        Assert.False(new BinaryCheckClass().isBinaryValid(binary));
    }
}
