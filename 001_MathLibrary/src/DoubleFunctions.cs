/*
 * Evaluates the calculator's floating-point arithmetic, with each kind of work picked by matching
 * a symbol string: two-operand operators, functions written after or before a value, and
 * statistics over a list of stored values. DoubleMath calls Operation and PreFunction while it
 * folds an expression. The private helpers Factorial, Pow, Sin and Cos sit under the public
 * switches. No state is kept between calls, though the median case sorts the list it is given.
 * Unknown symbols reach a default that returns 0 or the argument unchanged.
 */
using System;
using System.Collections.Generic;

namespace MathLibrary
{
    public class DoubleFunctions
    {
        /// <summary>
        /// Applies the binary operator named by operation, with operand1 on its left. Results
        /// follow IEEE double rules, so 1 ÷ 0 gives positive infinity and 0 ÷ 0 gives NaN instead
        /// of throwing.
        /// </summary>
        public static double Operation(string operation, double operand1, double operand2)
        {
            switch (operation)
            {
                // Addition
                case "+":
                    return operand1 + operand2;

                // Subtraction
                case "-":
                    return operand1 - operand2;

                // Multiplication
                case "×":
                    return operand1 * operand2;

                // Division
                case "÷":
                    return operand1 / operand2;

                // Power
                case "xⁿ":
                    // Goes through the private Pow, so a negative base with a fractional odd-root
                    // exponent such as 1/3 keeps its sign instead of giving NaN.
                    return Pow(operand1, operand2);

                // Root
                case "root":
                    // The nth root is computed as x^(1/n) with Math.Pow, so root(27, 3) is
                    // 27^(1/3), about 3. An operand2 of 0 makes the exponent infinite.
                    return Math.Pow(operand1, 1 / operand2);

                // Log base x
                case "logₓ":
                    // Math.Log(a, b) is the log of operand1 in base operand2, so logₓ of 8 and 2
                    // gives 3.
                    return Math.Log(operand1, operand2);

                // Modulus
                case "mod":
                    // The C# remainder keeps the sign of operand1 and also works on fractions: -7
                    // mod 3 gives -1, and 5.5 mod 2 gives 1.5.
                    return operand1 % operand2;

                // nCr
                case "ⁿCᵣ":
                    // Both operands are floored first, so 5.9 C 2.3 is treated as 5 C 2.
                    operand1 = Math.Floor(operand1);
                    operand2 = Math.Floor(operand2);
                    // The tests are written as negated >= so that a NaN operand, which fails every
                    // comparison, lands in the NaN branch along with r > n and negative inputs.
                    if (!(operand1 >= operand2) || !(operand1 >= 0) || !(operand2 >= 0))
                    {
                        return double.NaN;
                    }
                    else
                    {
                        // This is n!/(r!(n−r)!): 5 C 2 gives 120 / (2 × 6) = 10. Factorial returns
                        // infinity above 170, so for such n the quotient comes out as infinity or
                        // NaN.
                        return Factorial(operand1) / (Factorial(operand2) * Factorial(operand1 - operand2));
                    }

                // nPr
                case "ⁿPᵣ":
                    operand1 = Math.Floor(operand1);
                    operand2 = Math.Floor(operand2);
                    if (!(operand1 >= operand2) || !(operand1 >= 0) || !(operand2 >= 0))
                    {
                        return double.NaN;
                    }
                    else
                    {
                        // This is n!/(n−r)!: 5 P 2 gives 120 / 6 = 20.
                        return Factorial(operand1) / Factorial(operand1 - operand2);
                    }
                default:
                    // Unrecognised operator symbols give 0.
                    return 0.0;
            }
        }

        /// <summary>
        /// Applies a function that the calculator writes after its argument. Unknown symbols return
        /// the argument unchanged.
        /// </summary>
        public static double PostFunction(string function, double argument)
        {
            switch (function)
            {
                // Square
                case "x²":
                    return argument * argument;

                // Cube
                case "x³":
                    return Math.Pow(argument, 3);

                // Reciprocal
                case "x⁻¹":
                    // A zero argument gives positive infinity, not an exception.
                    return 1 / argument;

                // Factorial
                case "n!":
                    // The argument is floored first, so 4.7! gives 24. Negative inputs reach
                    // Factorial's n <= 1 branch and give 1.
                    argument = Math.Floor(argument);
                    return argument = Factorial(argument);

                default:
                    return argument;
            }
        }

        /// <summary>
        /// Applies a function written before its argument. degrees selects the angle unit: "DEG"
        /// and "GRAD" are recognised, and any other value is treated as radians.
        /// </summary>
        public static double PreFunction(string function, double argument, string degrees)
        {
            // factor is the number of radians per unit of the selected mode. The inverse trig
            // cases divide Math's radian result by it, so asin(1) in DEG mode gives (π/2)/(π/180)
            // = 90.
            double factor;
            switch (degrees)
            {
                case "DEG":
                    factor = Math.PI / 180;
                    break;
                case "GRAD":
                    factor = Math.PI / 200;
                    break;
                default:
                    factor = 1;
                    break;
            }
            switch (function)
            {
                // Sine
                case "sin":
                    // Sin and Cos take the argument in the selected unit and return exact zeros at
                    // their zero crossings.
                    return argument = Sin(argument, degrees);

                // Cosine
                case "cos":
                    return argument = Cos(argument, degrees);

                // Tangent
                case "tan":
                    // Tangent is built from the two helpers. At 90 degrees Cos gives exact 0, so
                    // the result is positive infinity rather than a huge finite number.
                    return argument = Sin(argument, degrees) / Cos(argument, degrees);

                // Arcsine
                case "sin⁻¹":
                    return argument = Math.Asin(argument) / factor;

                // Arccosine
                case "cos⁻¹":
                    return argument = Math.Acos(argument) / factor;

                // Arctangent
                case "tan⁻¹":
                    return argument = Math.Atan(argument) / factor;

                // Cosecant
                case "cosec":
                    return argument = 1 / Sin(argument, degrees);

                // Secant
                case "sec":
                    return argument = 1 / Cos(argument, degrees);

                // Cotangent
                case "cot":
                    return argument = Cos(argument, degrees) / Sin(argument, degrees);

                // Arccosecant
                case "cosec⁻¹":
                    // These use the reciprocal identities: arccosec x = asin(1/x), and likewise
                    // arcsec and arccot. Each is divided by factor to return the selected unit,
                    // and arccot of a negative x gives a negative angle.
                    return argument = (Math.Asin(1 / argument) / factor);

                // Arcsecant
                case "sec⁻¹":
                    return argument = (Math.Acos(1 / argument) / factor);

                // Arccotangent
                case "cot⁻¹":
                    return argument = (Math.Atan(1 / argument) / factor);

                // Hyperbolic sine
                case "sinh":
                    return argument = Math.Sinh(argument);

                // Hyperbolic cosine
                case "cosh":
                    return argument = Math.Cosh(argument);

                // Hyperbolic tangent
                case "tanh":
                    return argument = Math.Tanh(argument);

                // Hyperbolic arcsine
                case "sinh⁻¹":
                    // Uses the logarithmic form ln(x + √(x²+1)), which is defined for every real
                    // x.
                    return argument = Math.Log(argument + Math.Sqrt(argument * argument + 1));

                // Hyperbolic arccosine
                case "cosh⁻¹":
                    // ln(x + √(x²−1)) gives the non-negative branch and is NaN for x below 1.
                    return argument = Math.Log(argument + Math.Sqrt(argument * argument - 1));

                // Hyperbolic arctangent
                case "tanh⁻¹":
                    // Half the difference of two logs, valid for |x| < 1. At x = 1 it gives
                    // infinity.
                    return argument = (Math.Log(1 + argument) - Math.Log(1 - argument)) / 2;

                // Hyperbolic cosecant
                case "cosech":
                    return argument = 1 / Math.Sinh(argument);

                // Hyperbolic secant
                case "sech":
                    return argument = 1 / Math.Cosh(argument);

                // Hyperbolic cotangent
                case "coth":
                    return argument = 1 / Math.Tanh(argument);

                // Hyperbolic arccosecant
                case "cosech⁻¹":
                    // Math.Sign gives the root the sign of x, so the formula
                    // ln((sign(x)·√(x²+1)+1)/x) also covers negative inputs.
                    return argument = Math.Log((Math.Sign(argument) * Math.Sqrt(argument * argument + 1) + 1) / argument);

                // Hyperbolic arcsecant
                case "sech⁻¹":
                    // ln((√(1−x²)+1)/x) is real only for 0 < x ≤ 1.
                    return argument = Math.Log((Math.Sqrt(-argument * argument + 1) + 1) / argument);

                // Hyperbolic arccotangent
                case "coth⁻¹":
                    // Half of ln((x+1)/(x−1)), which is real for |x| > 1.
                    return argument = Math.Log((argument + 1) / (argument - 1)) / 2;

                // Square root
                case "√":
                    // A negative argument gives NaN.
                    return argument = Math.Sqrt(argument);

                // Cube root
                case "³√":
                    // The private Pow treats this exponent as a cube root for negative bases,
                    // because 1 divided by it is 3, which is odd. So ³√(-8) gives about -2 instead
                    // of NaN.
                    return argument = Pow(argument, 0.3333333333333333);

                // Natural exponential function
                case "eⁿ":
                    return argument = Math.Exp(argument);

                // 2 to the power x
                case "2ⁿ":
                    // Calls Math.Pow directly, so a negative exponent gives a fraction: 2ⁿ at -1
                    // gives 0.5.
                    return argument = Math.Pow(2, argument);

                // 8 to the power x
                case "8ⁿ":
                    return argument = Math.Pow(8, argument);

                // 10 to the power x
                case "10ⁿ":
                    return argument = Math.Pow(10, argument);

                // 16 to the power x
                case "16ⁿ":
                    return argument = Math.Pow(16, argument);

                // Natural logarithm
                case "ln":
                    // ln of 0 gives negative infinity, and ln of a negative number gives NaN.
                    return argument = Math.Log(argument);

                // Base-2 logarithm
                case "log₂":
                    return argument = Math.Log(argument, 2);

                // Base-8 logarithm
                case "log₈":
                    return argument = Math.Log(argument, 8);

                // Common logarithm
                case "log₁₀":
                    return argument = Math.Log10(argument);

                // Base-16 logarithm
                case "log₁₆":
                    return argument = Math.Log(argument, 16);

                // Conversion between degrees and radians
                case "d→r":
                    // These two conversions ignore the degrees mode and always apply the fixed
                    // degree–radian factor.
                    return argument = argument * (Math.PI / 180);

                case "r→d":
                    return argument = argument * (180 / Math.PI);

                // Ceiling function
                case "ceil":
                    // Ceiling rounds toward positive infinity and floor toward negative infinity,
                    // so -2.5 gives -2 and -3.
                    return argument = Math.Ceiling(argument);

                // Floor function
                case "floor":
                    return argument = Math.Floor(argument);

                // Fractional part
                case "frac":
                    // x − floor(x) is never negative: frac(-2.25) gives -2.25 − (-3) = 0.75.
                    return argument = argument - Math.Floor(argument);

                // Modulus function
                case "abs":
                    return argument = Math.Abs(argument);

                // Additive inverse function
                case "negate":
                    return argument = -argument;

                default:
                    return argument;
            }
        }

        /// <summary>
        /// Computes a statistic over the stored values in memory. Sums start from 0, and divisions
        /// by the count follow double rules, so an empty list gives NaN for μ, r.m.s., σ and σ². σ
        /// and σ² divide by N, while s and s² divide by N − 1.
        /// </summary>
        public static double MemoryFunction(string function, List<double> memory)
        {
            double result = 0;
            int memoryCount = memory.Count;
            double average = 0;

            switch (function)
            {
                // Mean
                case "μ":
                    for (int i = 0; i < memoryCount; i++)
                    {
                        result = result + memory[i];
                    }
                    return result = result / memoryCount;

                // Root mean square
                case "r.m.s.":
                    for (int i = 0; i < memoryCount; i++)
                    {
                        result = result + memory[i] * memory[i];
                    }
                    return result = Math.Sqrt(result / memoryCount);

                // Standard deviation
                case "σ":
                    // Works in two passes, the mean first and then the sum of squared deviations.
                    // For {2,4,4,4,5,5,7,9} the mean is 5 and the squares sum to 32, so σ =
                    // √(32/8) = 2 and σ² = 4.
                    for (int i = 0; i < memoryCount; i++)
                    {
                        average = average + memory[i];
                    }
                    average /= memoryCount;
                    for (int i = 0; i < memoryCount; i++)
                    {
                        result = result + Math.Pow(memory[i] - average, 2);
                    }
                    return result = Math.Sqrt(result / memoryCount);

                // Variance
                case "σ²":
                    for (int i = 0; i < memoryCount; i++)
                    {
                        average = average + memory[i];
                    }
                    average /= memoryCount;
                    for (int i = 0; i < memoryCount; i++)
                    {
                        result = result + Math.Pow(memory[i] - average, 2);
                    }
                    return result = result / memoryCount;

                // Estimated standard deviation
                case "s":
                    for (int i = 0; i < memoryCount; i++)
                    {
                        average = average + memory[i];
                    }
                    average /= memoryCount;
                    for (int i = 0; i < memoryCount; i++)
                    {
                        result = result + Math.Pow(memory[i] - average, 2);
                    }
                    // Dividing by N − 1 gives the sample estimate. The same list gives s =
                    // √(32/7), about 2.14, while a single value gives 0/0, which is NaN.
                    return result = Math.Sqrt(result / (memoryCount - 1));

                // Estimated variance
                case "s²":
                    for (int i = 0; i < memoryCount; i++)
                    {
                        average = average + memory[i];
                    }
                    average /= memoryCount;
                    for (int i = 0; i < memoryCount; i++)
                    {
                        result = result + Math.Pow(memory[i] - average, 2);
                    }
                    return result = result / (memoryCount - 1);

                // Sample size
                case "N":
                    // The count is returned as a double. N-1 gives -1 for an empty list.
                    return result = memoryCount;

                // Effective sample size
                case "N-1":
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

                // Harmonic sum
                case "∑x⁻¹":
                    for (int i = 0; i < memoryCount; i++)
                    {
                        // A zero entry adds an infinite term to the sum.
                        result = result + 1 / memory[i];
                    }
                    return result;

                // Product
                case "∏x":
                    // The product starts at 1, so an empty list gives 1.
                    result = 1;
                    for (int i = 0; i < memoryCount; i++)
                    {
                        result = result * memory[i];
                    }
                    return result;

                // Median
                case "med":
                    // Sort reorders the caller's list in place, so the stored values stay sorted
                    // after this call.
                    memory.Sort();
                    if (memoryCount == 0)
                    {
                        // An empty list has no median, like the means above.
                        result = double.NaN;
                    }
                    else if ((memoryCount / 2) * 2 == memoryCount)
                    {
                        // (N / 2) * 2 == N tests for an even count through integer division. For
                        // {3,1,2,5}, the sorted middle pair 2 and 3 gives 2.5.
                        result = (memory[memoryCount / 2 - 1] + memory[memoryCount / 2]) / 2;
                    }
                    else
                    {
                        // For an odd count, N / 2 is the middle index; for three values that is
                        // index 1.
                        result = memory[memoryCount / 2];
                    }
                    return result;

                // Geometric mean
                case "g.m.":
                    result = 1;
                    for (int i = 0; i < memoryCount; i++)
                    {
                        result = result * memory[i];
                    }
                    // Takes the N-th root of the product through the private Pow. {-2, -4, -1} has
                    // product -8, and 1 / (1.0/3) is 3, so the result is about -2.
                    return result = Pow(result, 1.0 / memoryCount);

                // Harmonic mean
                case "h.m.":
                    for (int i = 0; i < memoryCount; i++)
                    {
                        result = result + 1 / memory[i];
                    }
                    // Divides N by the sum of reciprocals: {1, 2, 4} gives 3 / 1.75, about 1.714.
                    return result = memoryCount / result;

                default:
                    return result;
            }
        }

        // Factorial
        static double Factorial(double n)
        {
            // 171! exceeds double's range, so anything above 170 returns infinity at once instead
            // of recursing.
            if (n > 170)
            {
                return n = double.PositiveInfinity;
            }
            else if (double.IsNaN(n))
            {
                // NaN fails every comparison, so it is returned as it is instead of recursing.
                return n;
            }
            else if (n <= 1)
            {
                // Both 0! and 1! are 1, and this branch is also where the recursion stops.
                return 1;
            }
            else
            {
                return n * Factorial(n - 1);
            }
        }

        // General power function
        static double Pow(double x, double y)
        {
            // Checked first because for y = 0 the next test would see 1/y as infinity, and a
            // negative base would then get -1.
            if (y == 0)
            {
                return 1;
            }
            else if (Math.Abs(y) < 1 && ((1 / y) % 2) != 0 && x < 0)
            {
                // Negative base with an exponent between -1 and 1 whose reciprocal is not an even
                // number is treated as an odd root: (-27)^(1/3) gives -3. Whole exponents go to
                // Math.Pow, so (-2)^-2 gives 0.25.
                return -Math.Pow(Math.Abs(x), y);
            }
            else
            {
                return Math.Pow(x, y);
            }
        }

        // Sine function with special cases
        static double Sin(double x, string mode)
        {
            // floor is half a period in the mode's unit (180 degrees, 200 grad or π radians), and
            // x·π/floor converts x to radians.
            double floor;
            switch (mode)
            {
                case "DEG":
                    floor = 180;
                    break;
                case "GRAD":
                    floor = 200;
                    break;
                default:
                    floor = Math.PI;
                    break;
            }

            // Exact multiples of half a period return exactly 0, so sin(180) in DEG gives 0 rather
            // than Math.Sin(π), which is about 1.2e-16.
            if (x % floor == 0)
            {
                return 0;
            }
            else
            {
                return Math.Sin(x * Math.PI / floor);
            }
        }

        // Cosine function with special cases
        static double Cos(double x, string mode)
        {
            double floor;
            switch (mode)
            {
                case "DEG":
                    floor = 180;
                    break;
                case "GRAD":
                    floor = 200;
                    break;
                default:
                    floor = Math.PI;
                    break;
            }

            // Shifting x by a quarter period turns the zeros of cosine into multiples of floor. In
            // DEG, 90 gives (90 + 90) % 180 = 0 and 270 gives 360 % 180 = 0, so both return exact
            // 0.
            if ((x + floor / 2) % floor == 0)
            {
                return 0;
            }
            else
            {
                return Math.Cos(x * Math.PI / floor);
            }
        }
    }
}
