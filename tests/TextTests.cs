/*
 * Checks that Uno.Text's Utf8 and Base64 carry non-ASCII text through encoding and decoding
 * unchanged, and that Base64.Decode rejects a character outside its alphabet.
 */
using System;
using Uno.Text;
using Xunit;

public class TextTests
{
    [Fact]
    public void Utf8AndBase64RoundTripNonAscii()
    {
        var text = "Grüße, 世界";
        var bytes = Utf8.Encode(text);
        Assert.Equal(text, Utf8.Decode(bytes));
        Assert.Equal(text, Utf8.Decode(Base64.Decode(Base64.Encode(bytes))));
    }

    [Fact]
    public void MalformedBase64Throws()
    {
        Assert.Throws<FormatException>(() => Base64.Decode("a*b"));
    }
}
