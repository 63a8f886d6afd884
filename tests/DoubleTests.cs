using System.Collections.Generic;
using MathLibrary;
using Xunit;

public class DoubleTests
{
    // Feeds the lists the way a calculator does: after Reset each key sets the last entry's operand
    // and operator, and a new empty entry follows.
    static DoubleMath Calculate(bool precedence, params (double operand, string operation)[] keys)
    {
        var math = new DoubleMath(new List<int>(), new List<double>(), new List<string>(), new List<string>());
        math.Reset();
        foreach (var (operand, operation) in keys)
        {
            math.Operand[^1] = operand;
            math.Operation[^1] = operation;
            if (math.Operation.Count >= 2)
                math.EvaluateExpression(precedence, "DEG");
            math.Bracket.Add(0);
            math.Operand.Add(0);
            math.Operation.Add("");
            math.Function.Add("");
        }
        return math;
    }

    [Fact]
    public void ExpressionFollowsOperatorPrecedence()
    {
        // For 2 + 3 × 4, precedence gives 14, and left to right gives (2 + 3) × 4 = 20.
        Assert.Equal(14, Calculate(true, (2, "+"), (3, "×"), (4, "=")).Operand[0]);
        Assert.Equal(20, Calculate(false, (2, "+"), (3, "×"), (4, "=")).Operand[0]);
    }

    [Fact]
    public void ExpressionDoesNotFoldAcrossAnOpenBracket()
    {
        // The second entry opens a bracket, so 2 + (3 × stays unfolded.
        var math = new DoubleMath(new List<int> { 0, 1, 0 }, new List<double> { 2, 3 }, new List<string> { "+", "×" }, new List<string> { "", " (" });
        math.EvaluateExpression(false, "DEG");
        Assert.Equal(new List<double> { 2, 3 }, math.Operand);
    }

    [Fact]
    public void PendingPrefixFunctionsApplyInnermostFirstUpToABracket()
    {
        // √32400 = 180, then sin 180° = 0, and no function is left pending.
        DoubleMath.EvaluateFunction(" sin √", 32400, "DEG", out var function, out var result);
        Assert.Equal(("", 0.0), (function, result));
        // √4 = 2; the "(" stops the chain and stays pending with sin.
        DoubleMath.EvaluateFunction(" sin ( √", 4, "DEG", out function, out result);
        Assert.Equal((" sin (", 2.0), (function, result));
    }

    [Fact]
    public void PreFunctionUsesTheAngleUnit()
    {
        Assert.Equal(0, DoubleFunctions.PreFunction("sin", 180, "DEG"));
        Assert.Equal(0, DoubleFunctions.PreFunction("cos", 100, "GRAD"));
        Assert.Equal(30, DoubleFunctions.PreFunction("cosec⁻¹", 2, "DEG"), 12);
        Assert.Equal(System.Math.PI / 2, DoubleFunctions.PreFunction("sin⁻¹", 1, "RAD"), 12);
        Assert.Equal(-2, DoubleFunctions.PreFunction("³√", -8, "DEG"), 12);
        // The fraction is taken above the floor: −2.3 − (−3) = 0.7.
        Assert.Equal(0.7, DoubleFunctions.PreFunction("frac", -2.3, "DEG"), 12);
    }

    [Fact]
    public void OperationAndPostFunction()
    {
        // Operands are truncated, so 5C2 = 10; rounding would give 6C2 = 15.
        Assert.Equal(10, DoubleFunctions.Operation("ⁿCᵣ", 5.9, 2.1));
        Assert.True(double.IsNaN(DoubleFunctions.Operation("ⁿCᵣ", 2, 5)));
        Assert.Equal(3, DoubleFunctions.Operation("logₓ", 8, 2), 12);
        Assert.Equal(0.25, DoubleFunctions.Operation("xⁿ", -2, -2));
        Assert.Equal(24, DoubleFunctions.PostFunction("n!", 4.7));
        Assert.True(double.IsNaN(DoubleFunctions.PostFunction("n!", double.NaN)));
    }

    [Fact]
    public void MemoryFunctionStatistics()
    {
        Assert.Equal(2, DoubleFunctions.MemoryFunction("s", new List<double> { 2, 4, 6 }));
        // An even count averages the middle two: (3 + 5) / 2.
        Assert.Equal(4, DoubleFunctions.MemoryFunction("med", new List<double> { 7, 1, 5, 3 }));
        // Harmonic mean: 2 / (1/1 + 1/4) = 1.6.
        Assert.Equal(1.6, DoubleFunctions.MemoryFunction("h.m.", new List<double> { 1, 4 }), 12);
        Assert.True(double.IsNaN(DoubleFunctions.MemoryFunction("med", new List<double>())));
    }
}
