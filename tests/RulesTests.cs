using System.Linq;
using Xunit;

// The rules the levels rest on: rhythms.
public class RulesTests
{
    // 13/3 is one of the level generator's own draws, 8/5 has more hits than rests.
    [Theory]
    [InlineData(13, 5)]
    [InlineData(13, 3)]
    [InlineData(8, 5)]
    public void BjorklundSpreadsHitsAndRestsEvenly(int length, int hits)
    {
        string rhythm = EuclideanRhytm.Bjorklund(length, hits, "x", ".");
        Assert.Equal(length, rhythm.Length);
        Assert.Equal(hits, rhythm.Count(c => c == 'x'));
        foreach (char beat in "x.")
        {
            int[] at = Enumerable.Range(0, length).Where(i => rhythm[i] == beat).ToArray();
            int[] gaps = at.Select((i, n) => (at[(n + 1) % at.Length] - i + length - 1) % length + 1).ToArray();
            Assert.True(gaps.Max() - gaps.Min() <= 1, rhythm);
        }
    }

    [Fact]
    public void RhythmBinaryGivesTheGreatestCommonDivisor()
    {
        Assert.Equal(4, EuclideanRhytm.RhythmBinary(12, 8));
    }
}
