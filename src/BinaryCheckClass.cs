/// <summary>
/// Splits the image in half and compares bytes 2 through 6 of each half, or bytes 32770 through
/// 32774 when the first half exceeds 65536 bytes. Returns false if any compared pair differs.
/// </summary>
public class BinaryCheckClass
{
    public bool isBinaryValid(byte[] binary)
    {
        byte[] first;
        byte[] second;
        bool result = true;
        Splitter sp = new Splitter();
        sp.SplitMidPoint(binary, out first, out second);

        if (first.Length <= 65536)
       {
           for (int i = 2; i < 7; i++)
           {
               if (first[i] != second[i])
               {
                   result = false;
               }
           }
       }

       else
       {
           for (int i = 32770; i < 32775; i++)
           {
               if (first[i] != second[i])
               {
                   result = false;
               }
           }
       }
       return result;
    }


}
