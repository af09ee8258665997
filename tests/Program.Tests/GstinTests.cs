/*
 * Checks StateManager's GST number helpers with xUnit facts. Validation reports a single
 * GstinProblem, a valid number gives a state and a PAN, typed input is normalized or cleaned, and
 * state names are matched to the spelling of its state list.
 */
using Xunit;

namespace ExcelToTally.Tests
{
    /// <summary>
    /// GST numbers typed in a sheet are checked before posting, tidied, and give the party's
    /// state and PAN.
    /// </summary>
    public class GstinTests
    {
        [Fact]
        public void ProblemsAreFoundByFormatThenStateCodeThenCheckCharacter()
        {
            // Lower case passes, so the check does not depend on case.
            Assert.Equal(GstinProblem.None, StateManager.FindGSTINProblem("27aapfu0939f1zv"));
            Assert.Equal(GstinProblem.WrongFormat, StateManager.FindGSTINProblem("27AAPFU0939F1Z"));
            // Each bad number differs from the valid one in one part: its length, its first two
            // characters, or its last character.
            Assert.Equal(GstinProblem.UnknownStateCode, StateManager.FindGSTINProblem("99AAPFU0939F1ZV"));
            Assert.Equal(GstinProblem.WrongCheckDigit, StateManager.FindGSTINProblem("27AAPFU0939F1ZA"));

            Assert.Equal("Maharashtra", StateManager.GetStateNameFromGSTIN("27AAPFU0939F1ZV"));
            Assert.Equal("AAPFU0939F", StateManager.ExtractPANFromGSTIN("27AAPFU0939F1ZV"));
            // A number whose check character fails gives no state name.
            Assert.Equal("", StateManager.GetStateNameFromGSTIN("27AAPFU0939F1ZA"));
        }

        [Fact]
        public void CleaningKeepsMistypedNumbersButEmptiesPlaceholders()
        {
            Assert.Equal("27AAPFU0939F1ZV", StateManager.NormalizeGSTIN(" 27aapfu 0939-f1zv "));
            Assert.Equal("", StateManager.NormalizeGSTIN(null));
            // A 14-character number is upper-cased but kept, while placeholders such as "N/A" and
            // "0" become empty.
            Assert.Equal("27AAPFU0939F1Z", StateManager.CleanGSTIN("27aapfu0939f1z"));
            Assert.Equal("", StateManager.CleanGSTIN("N/A"));
            Assert.Equal("", StateManager.CleanGSTIN("0"));
        }

        [Fact]
        public void StateNamesTakeTheSpellingOfTheStateLists()
        {
            Assert.Equal("Jammu & Kashmir", StateManager.ToKnownStateName("jammu and kashmir"));
            Assert.Equal("Maharashtra", StateManager.ToKnownStateName("27-MAHARASHTRA"));
            // An unknown name is only trimmed.
            Assert.Equal("Atlantis", StateManager.ToKnownStateName(" Atlantis "));
            Assert.Equal(37, StateManager.GetAllStateNames().Count);
        }
    }
}
