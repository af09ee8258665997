/*
 * Holds an immutable labelled amount band whose lower bound is inclusive and upper bound
 * exclusive, where either bound may be null.
 */
namespace ExcelToTally
{
    public sealed class AmountRange
    {
        public AmountRange(string label, decimal? minInclusive, decimal? maxExclusive)
        {
            Label = label;
            MinInclusive = minInclusive;
            MaxExclusive = maxExclusive;
        }

        public string Label { get; }
        public decimal? MinInclusive { get; }
        public decimal? MaxExclusive { get; }
    }
}
