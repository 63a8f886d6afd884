using System;
using System.Collections.Generic;
using System.IO;
using MathLibrary;
using Xunit;

[Collection("Console")]
public class IntegerTests
{
    // Two entries fed as a calculator feeds them after Reset: "a op b =" at a word size.
    static long Signed(long a, string operation, long b, int wordLength)
    {
        var math = new IntMath(new List<int>(), new List<long>(), new List<string>(), new List<string>());
        math.Reset();
        (math.Operand[0], math.Operation[0]) = (a, operation);
        math.Bracket.Add(0);
        math.Operand.Add(b);
        math.Operation.Add("=");
        math.Function.Add("");
        math.EvaluateExpression(true, wordLength);
        return math.Operand[0];
    }

    static ulong Unsigned(ulong a, string operation, ulong b, int wordLength)
    {
        var math = new UIntMath(new List<int>(), new List<ulong>(), new List<string>(), new List<string>());
        math.Reset();
        (math.Operand[0], math.Operation[0]) = (a, operation);
        math.Bracket.Add(0);
        math.Operand.Add(b);
        math.Operation.Add("=");
        math.Function.Add("");
        math.EvaluateExpression(true, wordLength);
        return math.Operand[0];
    }

    /// <summary>
    /// Errors are written to standard error; Trim drops the line ending.
    /// </summary>
    static string ErrorOutput(Action action)
    {
        var error = new StringWriter();
        var stderr = Console.Error;
        Console.SetError(error);
        try
        {
            action();
        }
        finally
        {
            Console.SetError(stderr);
        }
        return error.ToString().Trim();
    }

    [Fact]
    public void SignedResultsAreCutToTheWordSize()
    {
        // 200 does not fit 8 signed bits: 200 − 256 = −56.
        Assert.Equal(-56, Signed(100, "+", 100, 8));
        Assert.Equal(8, Signed(12, "And", 10, 16));
        // ShR keeps the sign: −128 >> 1 = −64 in 8 bits.
        Assert.Equal(-64, Signed(-128, "ShR", 1, 8));
        Assert.Equal(-4, Signed(-8, "ShR", 1, 64));
    }

    [Fact]
    public void SignedRotationStaysInsideTheWord()
    {
        // −127 in 8 bits is 1000 0001. Rotating left gives 0000 0011 = 3, and rotating right gives
        // 1100 0000 = −64.
        IntMath.EvaluateFunction(" RoL", -127, 8, out _, out var left);
        IntMath.EvaluateFunction(" RoR", -127, 8, out _, out var right);
        Assert.Equal((3L, -64L), (left, right));
    }

    [Fact]
    public void UnsignedResultsAreCutToTheWordSize()
    {
        Assert.Equal(44UL, Unsigned(200, "+", 100, 8));
        // Not of 0 fills only the 8 bits, giving 255, not ulong.MaxValue.
        UIntMath.EvaluateFunction(" Not", 0, 8, out _, out var not);
        Assert.Equal(255UL, not);
        UIntMath.EvaluateFunction(" RoR", 1, 8, out _, out var right);
        Assert.Equal(128UL, right);
    }

    [Fact]
    public void IntegerStatistics()
    {
        Assert.Equal(5, IntFunctions.MemoryFunction("μ", new List<long> { 2, 4, 9 }));
        // The integer median truncates: (1 + 4) / 2 = 2.
        Assert.Equal(2, IntFunctions.MemoryFunction("med", new List<long> { 4, 1 }));
        Assert.Equal(5UL, UIntFunctions.MemoryFunction("μ", new List<ulong> { 2, 4, 9 }));
        Assert.Equal(5UL, UIntFunctions.MemoryFunction("med", new List<ulong> { 9, 2, 5 }));
    }

    [Fact]
    public void ErrorsReturnZeroAndShowTheirMessage()
    {
        long result = 1;
        // Errors return 0 instead of throwing.
        Assert.Equal("Cannot divide by zero.", ErrorOutput(() => result = IntFunctions.Operation("÷", 7, 0)));
        Assert.Equal(0, result);
        ulong unsignedResult = 1;
        Assert.Equal("Cannot divide by zero.", ErrorOutput(() => unsignedResult = UIntFunctions.Operation("÷", 7, 0)));
        Assert.Equal(0UL, unsignedResult);
        Assert.Equal("The result is undefined.", ErrorOutput(() => result = IntFunctions.PreFunction("√", -4, 8)));
        Assert.Equal(0, result);
        // One value leaves n − 1 = 0 for the sample deviation.
        Assert.Equal("Cannot divide by zero.", ErrorOutput(() => result = IntFunctions.MemoryFunction("s", new List<long> { 3 })));
    }

    [Fact]
    public void FactorialsPastTwentyAreRefusedInsteadOfWrapping()
    {
        long result = 1;
        Assert.Equal("The result is out of scope.", ErrorOutput(() => result = IntFunctions.PostFunction("n!", 21)));
        Assert.Equal(0, result);
        // Both results would fit (70 × 69 = 4830), yet inputs past 20 are refused as undefined.
        Assert.Equal("The result is undefined.", ErrorOutput(() => result = IntFunctions.Operation("ⁿPᵣ", 70, 2)));
        Assert.Equal(0, result);
        ulong unsignedResult = 1;
        Assert.Equal("The result is undefined.", ErrorOutput(() => unsignedResult = UIntFunctions.Operation("ⁿCᵣ", 50, 25)));
        Assert.Equal(0UL, unsignedResult);
        // 20! is the largest factorial a ulong holds.
        Assert.Equal(2432902008176640000UL, UIntFunctions.PostFunction("n!", 20));
    }

    [Fact]
    public void StatisticsOfAnEmptyMemoryReturnZeroWithAMessage()
    {
        long result = 1;
        Assert.Equal("Cannot divide by zero.", ErrorOutput(() => result = IntFunctions.MemoryFunction("μ", new List<long>())));
        Assert.Equal(0, result);
        ulong unsignedResult = 1;
        Assert.Equal("Cannot divide by zero.", ErrorOutput(() => unsignedResult = UIntFunctions.MemoryFunction("σ", new List<ulong>())));
        Assert.Equal(0UL, unsignedResult);
        // An empty median is undefined, while an empty mean or σ divides by zero.
        Assert.Equal("The result is undefined.", ErrorOutput(() => unsignedResult = UIntFunctions.MemoryFunction("med", new List<ulong>())));
        Assert.Equal(0UL, unsignedResult);
    }
}
