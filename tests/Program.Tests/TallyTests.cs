using System.Linq;
using Xunit;

namespace ExcelToTally.Tests
{
    /// <summary>
    /// The program's own Tally classes against the Tally stand-in.
    /// </summary>
    public class TallyTests : IClassFixture<TallyStandInFixture>
    {
        private readonly TallyStandInFixture tally;

        public TallyTests(TallyStandInFixture tally)
        {
            this.tally = tally;
            tally.SelectCompany();
        }

        [Fact]
        public void CompanyListComesBackForServerAndPort()
        {
            var companies = TallyConnectionManager.GetCompaniesFromConnection("127.0.0.1", tally.Port, true);

            Assert.Equal(new[] { "Demo Traders", "Second Company" }, companies.Select(c => c.Name));
            Assert.All(companies, c => Assert.Equal(tally.Port, c.TallyPort));
            Assert.Equal("27AAAPA1234A1Z5", companies[0].GSTNo);
            // The selection is left as it was.
            Assert.Equal(TallyStandInFixture.CompanyName, AppInfo.CurrentSelection.Company.Name);
        }
    }
}
