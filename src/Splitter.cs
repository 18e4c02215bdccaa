/*
 * Copies an array into two parts split at an index; SplitMidPoint uses Length / 2, so any odd
 * extra element goes to the second part.
 */
using System.Linq;

public class Splitter
{
    public void Split<T>(T[] array, int index, out T[] first, out T[] second)
    {
        first = array.Take(index).ToArray();
        second = array.Skip(index).ToArray();
    }

    public void SplitMidPoint<T>(T[] array, out T[] first, out T[] second)
    {   
       Split(array, array.Length / 2, out first, out second);
    }
}
