/*
 * Thin wrappers over .NET's UTF-8 and Base64 conversions, used by HttpClient and HttpResponse.
 */
using System;

namespace Uno.Text
{
    public static class Utf8
    {
        public static string Decode(byte[] value)
        {
            return System.Text.Encoding.UTF8.GetString(value);
        }

        public static byte[] Encode(string value)
        {
            return System.Text.Encoding.UTF8.GetBytes(value);
        }
    }

    public static class Base64 {
        public static byte[] Decode(string value)
        {
            // Throws FormatException for input that is not valid Base64.
            return Convert.FromBase64String(value);
        }

        public static string Encode(byte[] value)
        {
            return Convert.ToBase64String(value);
        }
    }
}
