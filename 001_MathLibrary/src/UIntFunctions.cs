/*
 * Computes unsigned 64-bit results for a calculator. Operation handles two-operand operators,
 * PreFunction and PostFunction handle one-operand functions, and MemoryFunction derives statistics
 * from a list of stored values. Bitwise work goes through 64-character binary strings built from
 * BitConverter.GetBytes and a BitArray, most significant bit first on a little-endian machine.
 * Failures that throw, such as dividing by zero or converting an out-of-range double, are caught,
 * reported through ShowMessage by a resource key, and replaced by 0. Results computed in double
 * are rounded to the nearest whole number by Convert.ToUInt64.
 */
using System;
using System.Collections;
using MathLibrary;
using Windows.ApplicationModel.Resources;
using Windows.UI.Popups;

namespace MathLibrary
{
    public class UIntFunctions
    {
        //Operation方法:以字串判斷功能作用，輸出兩數運算輸出，不是被呼叫來轉型只需處理兩數存在除法為零情形為可輸出情況
        public static ulong Operation(string operation, ulong operand1, ulong operand2)
        {
            //result宣告初始運算輸出
            ulong result;

            //將運算輸入數字運算轉換轉整數字串(Ex:7→"00000111")
            //for執行轉型位char字串用來判別運算
            var bytes1 = BitConverter.GetBytes(operand1);
            var bitArray1 = new BitArray(bytes1);
            var operandString1 = "";

            // Prepending each bit while walking BitArray from bit 0 puts the most significant bit
            // first; 7 becomes 61 zeros followed by 111, 64 characters in all.
            for (var i = 0; i < bitArray1.Length; i++)
            {
                operandString1 = (bitArray1[i] ? "1" : "0") + operandString1;
            }

            var bytes2 = BitConverter.GetBytes(operand2);
            var bitArray2 = new BitArray(bytes2);
            var operandString2 = "";

            for (var i = 0; i < bitArray2.Length; i++)
            {
                operandString2 = (bitArray2[i] ? "1" : "0") + operandString2;
            }

            //resultString宣告初始位元運算輸出
            var resultString = "";
            switch (operation)
            {
                //判斷並輸出輸入參數一和參數二和或異或的兩數比較值
                case "And":
                    // Both strings have 64 characters, so position i is the same bit in each. For
                    // example, 12 And 10 gives 8, 12 Or 10 gives 14, and 12 Xor 10 gives 6.
                    for (var i = 0; i < 64; i++)
                    {
                        resultString += operandString1.Substring(i, 1) == "1" && operandString2.Substring(i, 1) == "1" ? "1" : "0";
                    }
                    return result = System.Convert.ToUInt64(resultString, 2);
                case "Or":
                    for (var i = 0; i < 64; i++)
                    {
                        resultString += operandString1.Substring(i, 1) == "1" || operandString2.Substring(i, 1) == "1" ? "1" : "0";
                    }
                    return result = System.Convert.ToUInt64(resultString, 2);
                case "Xor":
                    for (var i = 0; i < 64; i++)
                    {
                        resultString += operandString1.Substring(i, 1) == "1" && operandString2.Substring(i, 1) == "0" || operandString1.Substring(i, 1) == "0" && operandString2.Substring(i, 1) == "1" ? "1" : "0";
                    }
                    return result = System.Convert.ToUInt64(resultString, 2);
                case "+":
                    return result = operand1 + operand2;
                case "-":
                    return result = operand1 - operand2;
                case "×":
                    return result = operand1 * operand2;

                //判斷判斷參數二是否大於零
                case "÷":
                    try
                    {
                        // ulong division truncates, so 7 ÷ 2 gives 3. A zero divisor throws
                        // DivideByZeroException, which the catch turns into 0.
                        result = operand1 / operand2;
                    }
                    catch
                    {
                        result = 0;
                        ShowMessage("DivideByZero");
                    }
                    return result;

                //當判斷輸入符號為"xⁿ"時以Pow方法作計算
                case "xⁿ":
                    // Pow returns 0 with a message when the power does not fit in 64 bits.
                    return result = Pow(operand1, operand2);

                //判斷並輸出輸入參數一根號參數二和對數參數二的兩數運算值
                case "root":

                    //判斷參數二是否小於零、參數一是否小於零或參數二是否等於零
                    try
                    {
                        // Raises operand1 to 1/operand2 in double and rounds, so 27 and 3 give 3.
                        // A zero operand2 makes the exponent infinity; for operand1 above 1 the
                        // power is then infinity, and the conversion throws.
                        result = System.Convert.ToUInt64(System.Math.Pow(System.Convert.ToDouble(operand1), 1.0 / System.Convert.ToDouble(operand2)));
                    }
                    catch
                    {
                        result = 0;
                        ShowMessage("Undefined");
                    }

                    return result;

                //判斷參數一是否小於等於零、參數二是否小於等於零或參數二是否等於one
                case "logₓ":
                    try
                    {
                        // operand1 is the value and operand2 the base, so 8 and 2 give 3. A zero
                        // value gives negative infinity and a base of 1 gives NaN, and converting
                        // either throws.
                        result = System.Convert.ToUInt64(System.Math.Log(System.Convert.ToDouble(operand1), System.Convert.ToDouble(operand2)));
                    }
                    catch
                    {
                        result = 0;
                        ShowMessage("Undefined");
                    }

                    return result;

                //判斷參數二是否等於零
                case "mod":
                    try
                    {
                        // 17 mod 5 gives 2; a zero divisor throws DivideByZeroException.
                        result = operand1 % operand2;
                    }
                    catch
                    {
                        result = 0;
                        ShowMessage("Undefined");
                    }

                    return result;

                //判斷參數二是否小於零、參數一是否小於零、參數二是否小於零、參數一是否大於20或參數二是否大於20
                case "ⁿCᵣ":
                    // Operands are ulong, so the "< 0" tests never hold; the limit of 20 keeps the
                    // factorials inside 64 bits.
                    if (operand1 < operand2 || operand1 < 0 || operand2 < 0 || operand1 > 20 || operand2 > 20)
                    {
                        ShowMessage("Undefined");
                        return result = 0;
                    }

                    // For example, 5 and 2 give 120 / (2 × 6) = 10. The check above keeps operand1
                    // at least operand2, so operand1 - operand2 does not wrap.
                    return result = Factorial(operand1) / (Factorial(operand2) * Factorial(operand1 - operand2));
                //判斷參數二是否小於零、參數一是否小於零、參數二是否小於零、參數一是否大於20或參數二是否大於20
                case "ⁿPᵣ":
                    if (operand1 < operand2 || operand1 < 0 || operand2 < 0 || operand1 > 20 || operand2 > 20)
                    {
                        ShowMessage("Undefined");
                        return result = 0;
                    }

                    // 20! is 2432902008176640000, below the ulong maximum of about 1.8 × 10^19; 5
                    // and 2 give 120 / 6 = 20.
                    return result = Factorial(operand1) / Factorial(operand1 - operand2);

                case "ShL":
                case "ShR":
                    //若是向左且向右位移進到量和預設向左且向右位移的數值小於零會執行向右位移
                    if (operation == "ShL" && operand2 > 0 || operation == "ShR" && operand2 < 0)
                    {
                        // Because operand2 is unsigned, ShL with a count above 0 reaches this
                        // branch. The first operand2 characters are dropped and as many zeros
                        // appended, so 3 ShL 2 turns ...011 into ...01100, which is 12.
                        try
                        {
                            // A count above 64 makes Substring throw, and one beyond int range
                            // makes ToInt32 throw; both end in the catch with 0. A count of
                            // exactly 64 leaves 64 zeros, which is 0.
                            operandString1 = operandString1.Substring(Math.Abs(System.Convert.ToInt32(operand2)));
                            for (var i = 0; i < Math.Abs(System.Convert.ToInt32(operand2)); i++)
                            {
                                operandString1 += "0";
                            }
                            result = System.Convert.ToUInt64(operandString1, 2);
                        }
                        catch
                        {
                            result = 0;
                            ShowMessage("Undefined");

                        }
                    }
                    //若是向左且向右位移進到量和預設向左且向右位移的數值小於零會執行向左位移
                    else if (operation == "ShL" && operand2 < 0 || operation == "ShR" && operand2 > 0)
                    {
                        // ShR with a count above 0 reaches here. Remove keeps the first 64 -
                        // operand2 characters and zeros go in front, so 12 ShR 2 gives 3.
                        try
                        {
                            operandString1 = operandString1.Remove(64 - Math.Abs(System.Convert.ToInt32(operand2)));
                            for (var i = 0; i < Math.Abs(System.Convert.ToInt32(operand2)); i++)
                            {
                                operandString1 = "0" + operandString1;
                            }
                            result = System.Convert.ToUInt64(operandString1, 2);
                        }
                        catch
                        {
                            result = 0;
                            ShowMessage("Undefined");

                        }
                    }
                    else
                    {
                        // A count of 0 leaves operand1 unchanged.
                        result = operand1;
                    }

                    return result;

                default:
                    // Any other operation string gives 0.
                    return result = 0;
            }
        }

        //當判斷輸入符號為若為"x²"或"n!"時也會繼續判斷輸入數大小做計算(參數小於等於20)
        public static ulong PostFunction(string function, ulong argument)
        {
            // x² squares the argument. n! returns Factorial for 0 to 20, so 0 and 1 give 1 and 5
            // gives 120. Any other name returns the argument unchanged.
            switch (function)
            {
                //增加"x²"的處理
                case "x²":
                    return argument = argument * argument;
                case "n!":
                    // Results from 21! on pass 64 bits, so inputs above 20 are refused.
                    if (argument > 20)
                    {
                        ShowMessage("OutOfScope");
                        return argument = 0;
                    }
                    // Leaves the switch to reach the Factorial call below it.
                    break;
                default:
                    return argument;
            }

            return Factorial(argument);
        }

        //PreFunction方法:以函數字串判斷作為前置函數處理(參數需為正數)
        public static ulong PreFunction(string function, ulong argument, int wordLength)
        {
            // Cases that break go on to the final return of the changed argument, while the power
            // and bit cases return directly. Names not listed return the argument unchanged.
            switch (function)
            {
                //判斷參數是否大於等於零
                case "√":
                    try
                    {
                        // Math.Sqrt works in double and the conversion rounds to nearest, so 10
                        // gives 3 and 8 (about 2.83) also gives 3.
                        argument = System.Convert.ToUInt64(System.Math.Sqrt(argument));
                    }
                    catch
                    {
                        argument = 0;
                        ShowMessage("Undefined");
                    }
                    break;
                //Pow(2,type)
                case "2ⁿ":
                    // 2ⁿ of 10 gives 1024; from 64 on the power no longer fits, and the result is
                    // 0 with a message.
                    return argument = Pow(2, argument);
                //Pow(8,type)
                case "8ⁿ":
                    return argument = Pow(8, argument);
                case "10ⁿ":
                    return argument = Pow(10, argument);
                case "16ⁿ":
                    return argument = Pow(16, argument);
                //判斷參數是否大於零
                case "log₂":
                    try
                    {
                        // A zero argument gives negative infinity, whose conversion throws. Other
                        // results round, so 6 (log₂ about 2.58) gives 3.
                        argument = System.Convert.ToUInt64(System.Math.Log(argument, 2));
                    }
                    catch
                    {
                        argument = 0;
                        ShowMessage("Undefined");
                    }
                    break;
                //判斷參數是否大於零
                case "log₈":
                    try
                    {
                        argument = System.Convert.ToUInt64(System.Math.Log(argument, 8));
                    }
                    catch
                    {
                        argument = 0;
                        ShowMessage("Undefined");
                    }
                    break;
                //判斷參數是否大於零
                case "log₁₀":
                    try
                    {
                        argument = System.Convert.ToUInt64(System.Math.Log10(argument));
                    }
                    catch
                    {
                        argument = 0;
                        ShowMessage("Undefined");
                    }
                    break;
                //判斷參數是否大於零
                case "log₁₆":
                    try
                    {
                        argument = System.Convert.ToUInt64(System.Math.Log(argument, 16));
                    }
                    catch
                    {
                        argument = 0;
                        ShowMessage("Undefined");
                    }
                    break;
                case "abs":
                    // abs and negate leave an unsigned value unchanged.
                    return argument;
                case "negate":
                    return argument;
                case "Not":
                    // Not flips all 64 bits, so 0 becomes the ulong maximum. EvaluateFunction's
                    // CheckWordSize then keeps only the low word bits, giving 255 at word length
                    // 8.
                    var bytes = BitConverter.GetBytes(argument);
                    var bitArray = new BitArray(bytes);
                    var operandString = "";

                    for (var i = 0; i < bitArray.Length; i++)
                    {
                        operandString = (bitArray[i] ? "1" : "0") + operandString;
                    }
                    string tempString = "";
                    for (var i = 0; i < operandString.Length; i++)
                    {
                        tempString += operandString.Substring(i, 1) == "1" ? "0" : "1";
                    }
                    return argument = System.Convert.ToUInt64(tempString, 2);

                case "RoL":
                case "RoR":
                    var bytes1 = BitConverter.GetBytes(argument);
                    var bitArray1 = new BitArray(bytes1);
                    var operandString1 = "";

                    for (var i = 0; i < bitArray1.Length; i++)
                    {
                        operandString1 = (bitArray1[i] ? "1" : "0") + operandString1;
                    }
                    // Only the lowest wordLength characters are kept, so the rotation wraps within
                    // the chosen word. wordLength must be 1 to 64 for Remove and Substring to
                    // succeed.
                    if (wordLength != 64)
                        operandString1 = operandString1.Remove(0, 64 - wordLength);
                    switch (function)
                    {
                        case "RoL":
                            // RoL moves the top bit to the bottom: at word length 8, 129
                            // (10000001) becomes 00000011, which is 3.
                            operandString1 = operandString1.Substring(1) + operandString1.Substring(0, 1);
                            break;
                        case "RoR":
                            // RoR moves the bottom bit to the top: at word length 8, 129 becomes
                            // 11000000, which is 192.
                            operandString1 = operandString1.Substring(wordLength - 1) + operandString1.Substring(0, wordLength - 1);
                            break;

                    }

                    return argument = System.Convert.ToUInt64(operandString1, 2);


            }

            return argument;
        }

        public static ulong MemoryFunction(string function, System.Collections.Generic.List<ulong> memory)
        {
            ulong result = 0;
            // An empty memory gives numOfData = 0. The ulong division in μ then throws, and the
            // double divisions give NaN, so their conversions throw; the catches report both.
            var numOfData = Convert.ToUInt32(memory.Count);
            // sum and variance are doubles, so the σ, σ², s and s² cases compute the mean and
            // squared deviations without integer truncation.
            double sum = 0;
            double variance = 0;

            switch (function)
            {
                //若功能函式為"μ"輸出統計平均算值
                case "μ":
                    for (var i = 0; i < numOfData; i++)
                    {
                        result += memory[i];
                    }

                    try
                    {
                        // Integer division truncates the mean, so [1, 2] gives 3 / 2 = 1.
                        result = result / numOfData;
                    }
                    catch
                    {
                        result = 0;
                        ShowMessage("DivideByZero");
                    }
                    return result;
                //若功能函式為"r.m.s."輸出統計均方根算值
                case "r.m.s.":
                    for (var i = 0; i < numOfData; i++)
                    {
                        result += memory[i] * memory[i];
                    }

                    try
                    {
                        // The mean square is divided in double, so it is not truncated before
                        // Sqrt; the sum of squares can still wrap.
                        result = Convert.ToUInt64(System.Math.Sqrt((double)result / numOfData));
                    }
                    catch
                    {
                        result = 0;
                        ShowMessage("DivideByZero");
                    }
                    return result;
                //若功能函式為"σ"輸出統計母體標準差算值
                case "σ":
                    // Population standard deviation: for [2, 4] the mean is 3, the squared
                    // deviations sum to 2, 2 / 2 = 1, and its root is 1.
                    for (var i = 0; i < numOfData; i++)
                    {
                        sum += memory[i];
                    }
                    sum /= numOfData;
                    for (var i = 0; i < numOfData; i++)
                    {
                        variance += System.Math.Pow(memory[i] - sum, 2);
                    }

                    try
                    {
                        result = Convert.ToUInt64(System.Math.Sqrt(variance / numOfData));
                    }
                    catch
                    {
                        result = 0;
                        ShowMessage("DivideByZero");
                    }
                    return result;
                //若功能函式為"σ²"輸出統計母體變異數算值
                case "σ²":
                    for (var i = 0; i < numOfData; i++)
                    {
                        sum += memory[i];
                    }
                    sum /= numOfData;
                    for (var i = 0; i < numOfData; i++)
                    {
                        variance += System.Math.Pow(memory[i] - sum, 2);
                    }

                    try
                    {
                        // The same sum over N without the root, so [2, 4] gives 1.
                        result = Convert.ToUInt64(variance / numOfData);
                    }
                    catch
                    {
                        result = 0;
                        ShowMessage("DivideByZero");
                    }
                    return result;
                //若功能函式為"s"輸出統計標準差算值
                case "s":
                    for (var i = 0; i < numOfData; i++)
                    {
                        sum += memory[i];
                    }
                    sum /= numOfData;
                    for (var i = 0; i < numOfData; i++)
                    {
                        variance += System.Math.Pow(memory[i] - sum, 2);
                    }
                    try
                    {
                        // Divides by N - 1, so [2, 4] gives √2 ≈ 1.41, rounded to 1. With one
                        // entry the divisor is 0, 0 / 0 is NaN, and the conversion throws into the
                        // catch.
                        result = Convert.ToUInt64(System.Math.Sqrt(variance / (numOfData - 1)));
                    }
                    catch
                    {
                        result = 0;
                        ShowMessage("DivideByZero");

                    }

                    return result;
                //若功能函式為"s²"輸出統計變異數算值
                case "s²":
                    for (var i = 0; i < numOfData; i++)
                    {
                        sum += memory[i];
                    }
                    sum /= numOfData;
                    for (var i = 0; i < numOfData; i++)
                    {
                        variance += System.Math.Pow(memory[i] - sum, 2);
                    }
                    try
                    {
                        // For [2, 4] this gives 2 / 1 = 2.
                        result = Convert.ToUInt64(variance / (numOfData - 1));
                    }
                    catch
                    {
                        result = 0;
                        ShowMessage("DivideByZero");

                    }
                    return result;
                //若功能函式為"N"輸出資料筆數
                case "N":
                    return result = numOfData;
                //若功能函式為"N-1"輸出資料筆數減一
                case "N-1":
                    return result = numOfData - 1;
                //若功能函式為"∑x"輸出統計資料總和算值
                case "∑x":
                    for (var i = 0; i < numOfData; i++)
                    {
                        result += memory[i];
                    }

                    return result;
                //若功能函式為"∑x²"輸出統計資料平方總和算值
                case "∑x²":
                    for (var i = 0; i < numOfData; i++)
                    {
                        result += memory[i] * memory[i];
                    }

                    return result;
                //若功能函式為"med"輸出統計資料中位數算值
                case "med":
                    // Sort reorders the caller's list in place, so the stored values stay sorted
                    // after this call.
                    memory.Sort();
                    // An empty list has no median.
                    if (numOfData == 0)
                    {
                        ShowMessage("Undefined");
                        return result = 0;
                    }
                    if (numOfData % 2 == 0)
                    {
                        // An even count averages the two middle values with integer division, so
                        // [1, 2, 4, 7] gives (2 + 4) / 2 = 3 and [1, 2] gives 1.
                        result = (memory[Convert.ToInt32(numOfData) / 2 - 1] + memory[Convert.ToInt32(numOfData) / 2]) / 2;
                    }
                    else
                    {
                        // An odd count takes the middle value: [5, 1, 9] sorts to [1, 5, 9] and
                        // gives 5.
                        result = memory[Convert.ToInt32(numOfData) / 2];
                    }

                    return result;
            }

            // A function name not listed returns 0.
            return result;
        }

        //Factorial方法:計算一個輸入數字的階乘
        private static ulong Factorial(ulong n)
        {
            // Recurses down to 1, and 0 and 1 both give 1. Callers keep n at most 20 so the
            // product fits in 64 bits.
            if (n > 1)
            {
                return n * Factorial(n - 1);
            }
            else
            {
                return n = 1;
            }
        }

        //Pow方法:計算x底y的數值(以double特性計算)
        private static ulong Pow(ulong x, ulong y)
        {
            // Any base to the power 0 gives 1, including 0.
            if (y == 0)
            {
                return 1;
            }
            // Otherwise the result is Math.Pow in double, rounded to the nearest whole number. A
            // result above the ulong maximum, such as Pow(10, 20), throws on conversion and gives
            // 0 with OutOfScope.
            try
            {
                //x為負且y為負奇數分式
                return y < 1 && 1 / y % 2 != 0 && x < 0 ? System.Convert.ToUInt64(-System.Math.Pow(x, y)) : (System.Convert.ToUInt64(System.Math.Pow(x, y)));
            }
            catch
            {
                ShowMessage("OutOfScope");
                return 0;
            }
        }

        /// <summary>
        /// Looks the key up in the MathLibrary/MathResources resource map and shows its text in a
        /// dialog. Being async void, it returns to its caller at the first await, so the caller
        /// returns its 0 without waiting for the dialog to close.
        /// </summary>
        private static async void ShowMessage(string message)
        {
            ResourceLoader resourceLoader = new ResourceLoader("MathLibrary/MathResources");
            var messageDialog = new MessageDialog(resourceLoader.GetString(message));
            await messageDialog.ShowAsync();
        }


    }

}
