using System;
using MathLibrary;
using Xunit;

public class MathematicsTests
{
    [Fact]
    public void AddWrapsOnOverflowAndSubtractSubtracts()
    {
        Assert.Equal(int.MinValue, Mathematics.Add(int.MaxValue, 1));
        Assert.Equal(-3, Mathematics.Subtract(2, 5));
    }

    [Fact]
    public void RandomExcludesTheUpperBound()
    {
        // Draws are random, so 200 passes make a returned 6 unlikely, not impossible.
        for (int i = 0; i < 200; i++)
            Assert.InRange(Mathematics.Random(1, 6), 1, 5);
    }

    [Fact]
    public void ReplaceSpecialCharRemovesSeparatorsAndBraces()
    {
        Assert.Equal("A B", Mathematics.ReplaceSpecialChar("{A} |B|"));
    }

    [Fact]
    public void NonFiniteResultsThrow()
    {
        Assert.Throws<ArithmeticException>(() => Mathematics.Division(1, 0));
        Assert.Throws<ArithmeticException>(() => Mathematics.RootExtraction(-4, 2));
        // An odd root goes through the magnitude: −∛8 = −2, not NaN.
        Assert.Equal(-2, Mathematics.RootExtraction(-8, 3), 12);
    }
}
