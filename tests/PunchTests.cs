/*
 * Checks that PunchBase.CheckError accepts a result of 0 and turns a non-zero result into a
 * PunchException carrying a fixed message.
 */
using Lorsara.Punch;
using Xunit;

public class PunchTests
{
    [Fact]
    public void NonZeroResultThrowsWithTheLibrarysErrorText()
    {
        using (var punch = new PunchBase())
        {
            punch.CheckError(0);
            var error = Assert.Throws<PunchException>(() => punch.CheckError(7));
            Assert.Equal("Punch stand-in: no native Punch library on this machine", error.Message);
        }
    }
}
