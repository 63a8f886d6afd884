/*
 * Evaluates the same kinds of calculator operations on 64-bit integers, and adds bitwise
 * operators, shifts, NOT and rotation within a word length. Bitwise work is done on binary
 * strings: values are written with Convert.ToString(value, 2), left-padded to 64 characters, and
 * read back with Convert.ToInt64(text, 2), so negative values use their two's-complement bits.
 * Roots, logarithms, r.m.s. and the spread statistics are computed in double and rounded to the
 * nearest long by Convert.ToInt64. When an input is refused or a try block catches a failure,
 * ShowMessage shows a localised text in a Windows dialog and the method returns 0.
 */
using System;
using System.Collections.Generic;
using Windows.ApplicationModel.Resources;
using Windows.UI.Popups;

namespace MathLibrary
{
    public class IntFunctions
    {
        /// <summary>
        /// operand1 is the left operand. Both operands are converted to 64-digit binary strings
        /// first, even for arithmetic cases that never use the strings.
        /// </summary>
        public static long Operation(string operation, long operand1, long operand2)
        {
            long result;
            // Negative values already come back with 64 digits and a leading 1, so the padding
            // only lengthens non-negative ones.
            string operand1Bin = Convert.ToString(operand1, 2);
            for (int length = operand1Bin.Length; length < 64; length++)
            {
                operand1Bin = "0" + operand1Bin;
            }
            string operand2Bin = Convert.ToString(operand2, 2);
            for (int length = operand2Bin.Length; length < 64; length++)
            {
                operand2Bin = "0" + operand2Bin;
            }
            string resultBin = "";
            switch (operation)
            {
                // Addition
                case "+":
                    // +, − and × use plain long arithmetic with no try block.
                    return result = operand1 + operand2;

                // Subtraction
                case "-":
                    return result = operand1 - operand2;

                // Multiplication
                case "×":
                    return result = operand1 * operand2;

                // Division
                case "÷":
                    // Integer division truncates toward zero: 7 ÷ 2 gives 3 and -7 ÷ 2 gives -3.
                    // Dividing by 0 throws, and the catch reports it.
                    try
                    {
                        result = operand1 / operand2;
                    }
                    catch
                    {
                        result = 0;
                        ShowMessage("DivideByZero");
                    }
                    return result;

                // Power
                case "xⁿ":
                    return result = Pow(operand1, operand2);

                // Root
                case "root":
                    try
                    {
                        // Computed in double and rounded to the nearest long: root(27, 3) gives 3.
                        // A NaN or out-of-range result, such as root(-8, 2), makes Convert.ToInt64
                        // throw, and the catch reports it.
                        result = Convert.ToInt64(Math.Pow(Convert.ToDouble(operand1), 1 / Convert.ToDouble(operand2)));
                    }
                    catch
                    {
                        result = 0;
                        ShowMessage("Undefined");
                    }
                    return result;

                // Log base x
                case "logₓ":
                    try
                    {
                        // The result is rounded, not truncated: logₓ(10, 3) ≈ 2.096 gives 2.
                        // logₓ(0, 10) is negative infinity, which throws and is reported.
                        result = Convert.ToInt64(Math.Log(Convert.ToDouble(operand1), Convert.ToDouble(operand2)));
                    }
                    catch
                    {
                        result = 0;
                        ShowMessage("Undefined");
                    }
                    return result;

                // Modulus
                case "mod":
                    try
                    {
                        // The remainder takes operand1's sign: -7 mod 3 gives -1. mod 0 throws and
                        // is reported.
                        result = operand1 % operand2;
                    }
                    catch
                    {
                        result = 0;
                        ShowMessage("Undefined");
                    }
                    return result;

                // nCr
                case "ⁿCᵣ":
                    // Inputs above 20 are rejected, as a long factorial overflows past 20!.
                    if (operand1 < operand2 || operand1 < 0 || operand2 < 0 || operand1 > 20 || operand2 > 20)
                    {
                        ShowMessage("Undefined");
                        return result = 0;
                    }
                    else
                    {
                        // 5 C 2 gives 120 / (2 × 6) = 10. Every factorial here is at most 20!, and
                        // the denominator never exceeds n!, so none overflows.
                        return result = Factorial(operand1) / (Factorial(operand2) * Factorial(operand1 - operand2));
                    }

                // nPr
                case "ⁿPᵣ":
                    if (operand1 < operand2 || operand1 < 0 || operand2 < 0 || operand1 > 20 || operand2 > 20)
                    {
                        ShowMessage("Undefined");
                        return result = 0;
                    }
                    else
                    {
                        // 5 P 2 gives 120 / 6 = 20.
                        return result = Factorial(operand1) / Factorial(operand1 - operand2);
                    }

                // AND
                case "And":
                    // Compares bit i of both strings, starting at the most significant end. 6 And
                    // 3 compares ...110 with ...011 and gives 2. The 64-character result is read
                    // back as two's complement, so a leading 1 gives a negative value.
                    for (int i = 0; i < 64; i++)
                    {
                        if (operand1Bin.Substring(i, 1) == "1" && operand2Bin.Substring(i, 1) == "1")
                        {
                            resultBin = resultBin + "1";
                        }
                        else
                        {
                            resultBin = resultBin + "0";
                        }
                    }
                    return result = Convert.ToInt64(resultBin, 2);

                // OR
                case "Or":
                    // 6 Or 3 gives ...111 = 7.
                    for (int i = 0; i < 64; i++)
                    {
                        if (operand1Bin.Substring(i, 1) == "1" || operand2Bin.Substring(i, 1) == "1")
                        {
                            resultBin = resultBin + "1";
                        }
                        else
                        {
                            resultBin = resultBin + "0";
                        }
                    }
                    return result = Convert.ToInt64(resultBin, 2);

                // XOR
                case "Xor":
                    // A bit is set when exactly one input has it: 6 Xor 3 gives ...101 = 5.
                    for (int i = 0; i < 64; i++)
                    {
                        if ((operand1Bin.Substring(i, 1) == "1" && operand2Bin.Substring(i, 1) == "0") || (operand1Bin.Substring(i, 1) == "0" && operand2Bin.Substring(i, 1) == "1"))
                        {
                            resultBin = resultBin + "1";
                        }
                        else
                        {
                            resultBin = resultBin + "0";
                        }
                    }
                    return result = Convert.ToInt64(resultBin, 2);

                // Arithmetic shift
                case "ShL":
                case "ShR":
                    // ShL by a negative count acts as a right shift, and ShR by a negative count
                    // as a left shift. A count of 0 leaves operand1 unchanged.
                    if ((operation == "ShL" && operand2 > 0) || (operation == "ShR" && operand2 < 0))
                    {
                        try
                        {
                            // Dropping |n| leading digits and appending |n| zeros shifts left
                            // within 64 bits: 5 ShL 2 turns ...101 into ...10100 = 20. A count
                            // above 64 makes Substring throw, and one beyond int range makes
                            // Convert.ToInt32 throw; the catch reports both.
                            operand1Bin = operand1Bin.Substring(Math.Abs(Convert.ToInt32(operand2)));
                            for (int i = 0; i < Math.Abs(Convert.ToInt32(operand2)); i++)
                            {
                                operand1Bin = operand1Bin + "0";
                            }
                            result = Convert.ToInt64(operand1Bin, 2);
                        }
                        catch
                        {
                            result = 0;
                            ShowMessage("Undefined");
                        }
                    }
                    else if ((operation == "ShL" && operand2 < 0) || (operation == "ShR" && operand2 > 0))
                    {
                        try
                        {
                            // Right shift pads copies of the sign bit on the left, so negative
                            // values stay negative.
                            operand1Bin = operand1Bin.Remove(64 - Math.Abs(Convert.ToInt32(operand2)));
                            // Remove keeps the first 64 − |n| digits. So 8 ShR 2 gives 2, and -8
                            // ShR 1 gives -4 once the sign bits are added back.
                            for (int i = 0; i < Math.Abs(Convert.ToInt32(operand2)); i++)
                            {
                                operand1Bin = (operand1 < 0 ? "1" : "0") + operand1Bin;
                            }
                            result = Convert.ToInt64(operand1Bin, 2);
                        }
                        catch
                        {
                            result = 0;
                            ShowMessage("Undefined");
                        }
                    }
                    else
                    {
                        result = operand1;
                    }
                    return result;

                // Unknown symbols return 0 without a message.
                default:
                    return result = 0;
            }
        }

        public static long PostFunction(string function, long argument)
        {
            switch (function)
            {
                // Square
                case "x²":
                    return argument * argument;

                // Factorial
                case "n!":
                    // Results overflow a long from 21!, so inputs above 20 are refused.
                    if (argument > 20)
                    {
                        ShowMessage("OutOfScope");
                        return 0;
                    }
                    else
                    {
                        // Negative arguments reach Factorial's n <= 1 branch and give 1.
                        return Factorial(argument);
                    }
                default:
                    return argument;
            }
        }

        /// <summary>
        /// Applies prefix functions to a long. Cases that end in break fall through to the final
        /// return. wordLength is used only by the rotations, whose Substring calls need it to be at
        /// least 1.
        /// </summary>
        public static long PreFunction(string function, long argument, int wordLength)
        {
            switch (function)
            {
                // Square root
                case "√":
                    try
                    {
                        // The square root is rounded to the nearest long: √15 ≈ 3.873 gives 4 and
                        // √10 gives 3. A negative argument gives NaN, which throws and is
                        // reported.
                        argument = Convert.ToInt64(Math.Sqrt(argument));
                    }
                    catch
                    {
                        argument = 0;
                        ShowMessage("Undefined");
                    }
                    break;

                // 2 to the power x
                case "2ⁿ":
                    // Pow takes negative exponents through double: 2ⁿ at -1 is 0.5, which
                    // Convert.ToInt64 rounds to even, giving 0. 10ⁿ at 19 exceeds long's range and
                    // is reported as out of scope.
                    return argument = Pow(2, argument);

                // 8 to the power x
                case "8ⁿ":
                    return argument = Pow(8, argument);

                // 10 to the power x
                case "10ⁿ":
                    return argument = Pow(10, argument);

                // 16 to the power x
                case "16ⁿ":
                    return argument = Pow(16, argument);

                // Base-2 logarithm
                case "log₂":
                    try
                    {
                        // Rounded to nearest: log₂ of 10 (about 3.32) gives 3 and of 12 (about
                        // 3.58) gives 4. 0 gives negative infinity and a negative argument gives
                        // NaN; both throw and are reported.
                        argument = Convert.ToInt64(Math.Log(argument, 2));
                    }
                    catch
                    {
                        argument = 0;
                        ShowMessage("Undefined");
                    }
                    break;

                // Base-8 logarithm
                case "log₈":
                    try
                    {
                        argument = Convert.ToInt64(Math.Log(argument, 8));
                    }
                    catch
                    {
                        argument = 0;
                        ShowMessage("Undefined");
                    }
                    break;

                // Common logarithm
                case "log₁₀":
                    try
                    {
                        argument = Convert.ToInt64(Math.Log10(argument));
                    }
                    catch
                    {
                        argument = 0;
                        ShowMessage("Undefined");
                    }
                    break;

                // Base-16 logarithm
                case "log₁₆":
                    try
                    {
                        argument = Convert.ToInt64(Math.Log(argument, 16));
                    }
                    catch
                    {
                        argument = 0;
                        ShowMessage("Undefined");
                    }
                    break;

                // Modulus function
                case "abs":
                    return argument = Math.Abs(argument);

                // Additive inverse function
                case "negate":
                    return argument = -argument;

                // NOT
                case "Not":
                    // NOT flips each of the 64 digits, so Not 0 gives -1 and Not 5 gives -6.
                    string bin = Convert.ToString(argument, 2);
                    int length = bin.Length;
                    for (int i = 0; i < 64 - length; i++)
                    {
                        bin = "0" + bin;
                    }
                    string not = "";
                    for (int i = 0; i < bin.Length; i++)
                    {
                        not = not + (bin.Substring(i, 1) == "1" ? "0" : "1");
                    }
                    return argument = Convert.ToInt64(not, 2);

                // Rotate left or right
                case "RoL":
                case "RoR":
                    string arg = Convert.ToString(argument, 2);
                    int argLength = arg.Length;
                    // Pads to wordLength; a negative argument has 64 digits and is cut to its low
                    // wordLength bits, so the rotation stays inside the word.
                    for (int i = 0; i < wordLength - argLength; i++)
                    {
                        arg = "0" + arg;
                    }
                    // Keeps the low wordLength digits. With wordLength 8, 129 is 10000001: RoL
                    // moves the top bit to the end, giving 00000011 = 3, and RoR moves the low bit
                    // to the front, giving 11000000 = 192. With wordLength 64, a result that
                    // starts with 1 is read back as negative.
                    arg = arg.Substring(arg.Length - wordLength);
                    switch (function)
                    {
                        case "RoL":
                            arg = arg.Substring(1) + arg.Substring(0, 1);
                            break;
                        case "RoR":
                            arg = arg.Substring(wordLength - 1) + arg.Substring(0, wordLength - 1);
                            break;
                        default:
                            break;
                    }
                    return argument = Convert.ToInt64(arg, 2);

                default:
                    return argument;
            }
            // Reached by the cases that break instead of returning.
            return argument;
        }

        /// <summary>
        /// Computes integer statistics over the stored values. Sums stay in long, while averages
        /// and squared deviations use double and are rounded to nearest on conversion. μ, r.m.s., σ
        /// and σ² on an empty list, and s and s² on a single value, end in a division by zero; the
        /// resulting exception or NaN is caught and reported.
        /// </summary>
        public static long MemoryFunction(string function, List<long> memory)
        {
            long result = 0;
            int memoryCount = memory.Count;
            double average = 0;
            double sumOfSquares = 0;

            switch (function)
            {
                // Mean
                case "μ":
                    for (int i = 0; i < memoryCount; i++)
                    {
                        result = result + memory[i];
                    }
                    // Integer division truncates toward zero; an empty list throws
                    // DivideByZeroException, which the catch reports.
                    try
                    {
                        result = result / memoryCount;
                    }
                    catch
                    {
                        result = 0;
                        ShowMessage("DivideByZero");
                    }
                    return result;

                // Root mean square
                case "r.m.s.":
                    for (int i = 0; i < memoryCount; i++)
                    {
                        // The squares are summed in long before the division.
                        result = result + memory[i] * memory[i];
                    }
                    try
                    {
                        // The mean square is divided in double, so it is not truncated before the
                        // root; an empty list gives NaN and the conversion throws.
                        result = Convert.ToInt64(Math.Sqrt((double)result / memoryCount));
                    }
                    catch
                    {
                        result = 0;
                        ShowMessage("DivideByZero");
                    }
                    return result;

                // Standard deviation
                case "σ":
                    for (int i = 0; i < memoryCount; i++)
                    {
                        average = average + memory[i];
                    }
                    // The mean stays in double, so the deviations are not shifted by truncation.
                    // For {2,4,4,4,5,5,7,9}, σ = √(32/8) = 2 and σ² = 4.
                    average /= memoryCount;
                    for (int i = 0; i < memoryCount; i++)
                    {
                        sumOfSquares = sumOfSquares + Math.Pow(memory[i] - average, 2);
                    }
                    try
                    {
                        // An empty list gives NaN, and the conversion throws.
                        result = Convert.ToInt64(Math.Sqrt(sumOfSquares / memoryCount));
                    }
                    catch
                    {
                        result = 0;
                        ShowMessage("DivideByZero");
                    }
                    return result;

                // Variance
                case "σ²":
                    for (int i = 0; i < memoryCount; i++)
                    {
                        average = average + memory[i];
                    }
                    average /= memoryCount;
                    for (int i = 0; i < memoryCount; i++)
                    {
                        sumOfSquares = sumOfSquares + Math.Pow(memory[i] - average, 2);
                    }
                    try
                    {
                        result = Convert.ToInt64(sumOfSquares / memoryCount);
                    }
                    catch
                    {
                        result = 0;
                        ShowMessage("DivideByZero");
                    }
                    return result;

                // Estimated standard deviation
                case "s":
                    for (int i = 0; i < memoryCount; i++)
                    {
                        average = average + memory[i];
                    }
                    average /= memoryCount;
                    for (int i = 0; i < memoryCount; i++)
                    {
                        sumOfSquares = sumOfSquares + Math.Pow(memory[i] - average, 2);
                    }
                    try
                    {
                        // For the same list with N − 1, s = √(32/7) ≈ 2.14, which rounds to 2.
                        result = Convert.ToInt64(Math.Sqrt(sumOfSquares / (memoryCount - 1)));
                    }
                    catch
                    {
                        result = 0;
                        ShowMessage("DivideByZero");
                    }
                    return result;

                // Estimated variance
                case "s²":
                    for (int i = 0; i < memoryCount; i++)
                    {
                        average = average + memory[i];
                    }
                    average /= memoryCount;
                    for (int i = 0; i < memoryCount; i++)
                    {
                        sumOfSquares = sumOfSquares + Math.Pow(memory[i] - average, 2);
                    }
                    try
                    {
                        // For the same list, s² = 32/7 ≈ 4.57, which rounds to 5.
                        result = Convert.ToInt64(sumOfSquares / (memoryCount - 1));
                    }
                    catch
                    {
                        result = 0;
                        ShowMessage("DivideByZero");
                    }
                    return result;

                // Sample size
                case "N":
                    return result = memoryCount;

                // Effective sample size
                case "N-1":
                    // Gives -1 for an empty list.
                    return result = memoryCount - 1;

                // Sum
                case "∑x":
                    for (int i = 0; i < memoryCount; i++)
                    {
                        result = result + memory[i];
                    }
                    return result;

                // Sum of squares
                case "∑x²":
                    for (int i = 0; i < memoryCount; i++)
                    {
                        result = result + memory[i] * memory[i];
                    }
                    return result;

                // Median
                case "med":
                    // Sort reorders the caller's list in place.
                    memory.Sort();
                    // An empty list has no median.
                    if (memoryCount == 0)
                    {
                        ShowMessage("Undefined");
                        return result = 0;
                    }
                    if ((memoryCount / 2) * 2 == memoryCount)
                    {
                        // The middle pair is averaged with integer division, which truncates
                        // toward zero: {1, 2} gives 1.
                        result = (memory[memoryCount / 2 - 1] + memory[memoryCount / 2]) / 2;
                    }
                    else
                    {
                        result = memory[memoryCount / 2];
                    }
                    return result;

                default:
                    return result;
            }
        }

        // Factorial
        static long Factorial(long n)
        {
            // Wraps silently beyond 20!; callers cap the input at 20.
            if (n > 1)
            {
                // 5 gives 5 × 4 × 3 × 2 × 1 = 120, while 0, 1 and negative values give 1.
                return n * Factorial(n - 1);
            }
            else
            {
                return 1;
            }
        }

        // General power function
        static long Pow(long x, long y)
        {
            // Checked first, so the 1 / y test below never divides by zero.
            if (y == 0)
            {
                return 1;
            }
            else
            {
                try
                {
                    // Here y is negative, and long division makes 1 / y zero except at y = -1. So
                    // the sign-keeping branch serves only x^-1 with negative x. Everything else
                    // goes through Math.Pow and is rounded; results beyond long's range throw and
                    // are reported as out of scope.
                    return (y < 1 && ((1 / y) % 2) != 0 && x < 0 ? Convert.ToInt64(-Math.Pow(Math.Abs(x), y)) : Convert.ToInt64(Math.Pow(x, y)));
                }
                catch
                {
                    ShowMessage("OutOfScope");
                    return 0;
                }
            }
        }

        // Message box
        private static async void ShowMessage(string message)
        {
            // ShowMessage is async void, so callers cannot await it and return their fallback
            // value before the dialog is dismissed. message is a key looked up in the
            // MathLibrary/MathResources resource map.
            ResourceLoader loader = new ResourceLoader("MathLibrary/MathResources");
            var messageDialog = new MessageDialog(loader.GetString(message));
            await messageDialog.ShowAsync();
        }
    }
}
