using System;
using System.Collections.Generic;
using MathLibrary;

// A calculator's part: 2 + 3 × 4 = fed to DoubleMath key by key, with operator precedence.
var math = new DoubleMath(new List<int>(), new List<double>(), new List<string>(), new List<string>());
math.Reset();
foreach (var (operand, operation) in new[] { (2.0, "+"), (3.0, "×"), (4.0, "=") })
{
    math.Operand[^1] = operand;
    math.Operation[^1] = operation;
    if (math.Operation.Count >= 2)
        math.EvaluateExpression(true, "DEG");
    math.Bracket.Add(0);
    math.Operand.Add(0);
    math.Operation.Add("");
    math.Function.Add("");
}
Console.WriteLine(math.Operand[0]);

// An integer error: the result is 0 and the message of DivideByZero is shown.
Console.WriteLine(IntFunctions.Operation("÷", 7, 0));
