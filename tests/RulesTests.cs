using System.Linq;
using Xunit;

// The rules the jobs rest on: rhythms.
public class RulesTests
{
    [Fact]
    public void BjorklundSpreadsHitsEvenly()
    {
        int length = 13, hits = 5;
        string rhythm = EuclideanRhytm.Bjorklund(length, hits, "x", ".");
        Assert.Equal(length, rhythm.Length);
        Assert.Equal(hits, rhythm.Count(c => c == 'x'));
        int[] gaps = (rhythm + rhythm).Select((c, i) => c == 'x' ? i : -1).Where(i => i >= 0).Take(hits + 1).Zip((rhythm + rhythm).Select((c, i) => c == 'x' ? i : -1).Where(i => i >= 0).Skip(1), (a, b) => b - a).Take(hits).ToArray();
        Assert.True(gaps.Max() - gaps.Min() <= 1, rhythm);
    }
}
