/*
 * Adds a Reverse extension that returns the string's UTF-16 characters in reverse order.
 */
using System.Linq;

public static class StringExtension
{
    public static string Reverse (this string str)
    {
        char[] charArray = str.ToCharArray();
        System.Array.Reverse(charArray);
        return new string(charArray);
    }
}
