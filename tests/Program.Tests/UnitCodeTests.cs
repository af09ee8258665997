using Xunit;

namespace ExcelToTally.Tests
{
    /// <summary>
    /// Unit names typed in a sheet become Tally's unit quantity codes when new units are created.
    /// </summary>
    public class UnitCodeTests
    {
        [Fact]
        public void KnownAliasesMapAfterTrimmingAndUnknownNamesGiveNull()
        {
            Assert.Equal("KGS-KILOGRAMS", UqcMapper.AutoDetect(" Kgs. "));
            Assert.Null(UqcMapper.AutoDetect("Sq.  Ft"));
            Assert.Null(UqcMapper.AutoDetect(""));
        }
    }
}
