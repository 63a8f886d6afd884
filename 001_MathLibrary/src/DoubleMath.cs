/*
 * Keeps a pending calculator expression in four parallel lists and folds it from the right as new
 * entries arrive. Entry i pairs Operand[i] with the operator Operation[i] that follows it and with
 * the pending prefix functions in Function[i]; Bracket runs one entry longer. EvaluateExpression
 * compares the newest operator with the one before it and checks the bracket values. While both
 * allow it, it combines the last two operands through DoubleFunctions.Operation and drops the last
 * entry from every list. The caller owns the lists and passes them in.
 */
using System;
using System.Collections.Generic;

namespace MathLibrary
{
    public class DoubleMath
    {
        public DoubleMath(List<int> bracket, List<double> operand, List<string> operation, List<string> function)
        {
            Bracket = bracket;
            Operand = operand;
            Operation = operation;
            Function = function;
        }

        /// <summary>
        /// Leaves all four lists null, so they must be assigned before Reset or EvaluateExpression
        /// is called.
        /// </summary>
        public DoubleMath() { }

        public List<int> Bracket { get; set; }
        public List<double> Operand { get; set; }
        public List<string> Operation { get; set; }
        public List<string> Function { get; set; }

        public void Reset()
        {
            // Each list keeps one seed entry after a reset so indexing count-1 stays valid; Bracket
            // keeps two, as it is one longer than the others.
            this.Bracket.Clear();
            this.Bracket.Add(0);
            this.Bracket.Add(0);
            this.Operand.Clear();
            this.Operand.Add(0.0);
            this.Operation.Clear();
            this.Operation.Add("");
            this.Function.Clear();
            this.Function.Add("");
        }

        /// <summary>
        /// Requires Operation, Operand and Function to hold at least two entries and Bracket one
        /// more, because indexes count − 2 and count are read before the loop. Straight after Reset
        /// there is only one entry, so one must be added first. Example with precedence on: Operand
        /// [2, 3, 4] and Operation [+, ×, =] fold 3 × 4 = 12, then 2 + 12 = 14, leaving [14] and
        /// [=].
        /// </summary>
        public void EvaluateExpression(bool operatorPrecedence, string degMode)
        {
            int count = Operation.Count;
            bool evaluateOperators = CompareOperators(Operation[count - 1], Operation[count - 2], operatorPrecedence);
            bool evaluateBrackets = CompareBrackets(Bracket[count], Bracket[count - 1]);
            // The newest operand's prefix functions are applied before any folding, so it enters
            // the operation as its final value.
            EvaluateFunction(Function[count - 1], Operand[count - 1], degMode, out var evaluatedFunction, out var result);
            Function[count - 1] = evaluatedFunction;
            Operand[count - 1] = result;
            // count >= 2 guards the index count − 2. The flags are refreshed only while two
            // entries remain, and once count reaches 1 the loop ends.
            while (evaluateOperators && evaluateBrackets && count >= 2)
            {
                // The older operand takes the result and inherits the newer operator, so the
                // combined entry waits for the next comparison.
                Operand[count - 2] = DoubleFunctions.Operation(Operation[count - 2], Operand[count - 2], Operand[count - 1]);
                Operation[count - 2] = Operation[count - 1];
                count--;
                Operation.RemoveAt(count);
                Operand.RemoveAt(count);
                // Bracket is indexed one higher than the other lists, so its matching entry is at
                // count + 1.
                Bracket.RemoveAt(count + 1);
                Function.RemoveAt(count);
                // Prefix functions still pending on the entry that absorbed the result are applied
                // to it now.
                EvaluateFunction(Function[count - 1], Operand[count - 1], degMode, out evaluatedFunction, out result);
                Function[count - 1] = evaluatedFunction;
                Operand[count - 1] = result;
                if (count >= 2)
                {
                    evaluateOperators = CompareOperators(Operation[count - 1], Operation[count - 2], operatorPrecedence);
                    evaluateBrackets = CompareBrackets(Bracket[count], Bracket[count - 1]);
                }
            }
        }

        /// <summary>
        /// Applies the space-separated prefix-function tokens in functionIn from the last one
        /// backwards, so " sin √" gives sin(√x). Each token must be preceded by a space. It stops
        /// at an empty string or at text ending in "(", which it returns in functionOut so those
        /// outer tokens wait.
        /// </summary>
        public static void EvaluateFunction(string functionIn, double argument, string degrees, out string functionOut, out double result)
        {
            string function = "";
            functionOut = functionIn;
            while (!functionOut.EndsWith("(") && functionOut != "")
            {
                function = functionOut.Substring(functionOut.LastIndexOf(" ") + 1);
                argument = DoubleFunctions.PreFunction(function, argument, degrees);
                functionOut = functionOut.Substring(0, functionOut.LastIndexOf(" "));
            }
            result = argument;
        }

        /// <summary>
        /// Returns true when operator1, the newest operator, lets the operation before it
        /// (operator2) be carried out now, and false when operator1 binds tighter. Without
        /// precedence the basic operators always return true. root, logₓ, mod, ⁿCᵣ and ⁿPᵣ wait on
        /// the five basic operators in either mode, and unknown symbols return true.
        /// </summary>
        public static bool CompareOperators(string operator1, string operator2, bool operatorPrecedence)
        {
            bool result = true;
            switch (operator1)
            {
                case "+":
                case "-":
                case "=":
                case "×":
                case "÷":
                case "xⁿ":
                    if (operatorPrecedence)
                    {
                        switch (operator1)
                        {
                            case "+":
                            case "-":
                            case "=":
                                result = true;
                                break;
                            case "×":
                            case "÷":
                                if (operator2 == "+" || operator2 == "-")
                                {
                                    result = false;
                                }
                                else
                                {
                                    result = true;
                                }
                                break;
                            case "xⁿ":
                                // xⁿ binds tighter than the four arithmetic operators, so in 2 + 3
                                // xⁿ 2 the power is taken first. Two powers in a row fold left: 2
                                // xⁿ 3 xⁿ 2 gives 8 xⁿ 2 = 64.
                                if (operator2 == "+" || operator2 == "-" || operator2 == "×" || operator2 == "÷")
                                {
                                    result = false;
                                }
                                else
                                {
                                    result = true;
                                }
                                break;
                        }
                    }
                    break;
                case "root":
                case "logₓ":
                case "mod":
                case "ⁿCᵣ":
                case "ⁿPᵣ":
                    if (operator2 == "+" || operator2 == "-" || operator2 == "×" || operator2 == "÷" || operator2 == "xⁿ")
                    {
                        result = false;
                    }
                    else
                    {
                        result = true;
                    }
                    break;
            }
            return result;
        }

        /// <summary>
        /// Returns true only when the two values sum to zero, for example both 0. Any other pair
        /// stops EvaluateExpression from folding.
        /// </summary>
        bool CompareBrackets(int bracket1, int bracket2)
        {
            int comparison;
            if (bracket1 + bracket2 == 0)
            {
                comparison = 0;
            }
            else
            {
                comparison = 1;
            }
            bool result = (comparison != 1);
            return result;
        }
    }
}
