/*
 * Evaluates an integer expression held on four parallel stacks. The stacks hold long operands, the
 * operator waiting after each operand, a text of pending prefix function names for each operand,
 * and bracket values in a list one entry longer. EvaluateExpression first applies the top
 * operand's functions through EvaluateFunction. It then folds the two top entries into one with
 * IntFunctions.Operation for as long as CompareOperators allows it by precedence and
 * CompareBrackets finds the two bracket values cancelling. Each fold and function result passes
 * through CheckWordSize, which cuts it to the chosen word length in two's complement. The lists
 * come from the caller and are changed in place.
 */
using System.Collections.Generic;
using MathLibrary;
using Windows.ApplicationModel.Resources;
using Windows.UI.Popups;

namespace MathLibrary
{
    public class IntMath
    {
        /// <summary>
        /// Stores the caller's list references, not copies, so the caller sees each push and pop
        /// made by Reset and EvaluateExpression.
        /// </summary>
        public IntMath(List<int> bracket, List<long> operand, List<string> operation, List<string> function)
        {
            Bracket = bracket;
            Operand = operand;
            Operation = operation;
            Function = function;
        }
        /// <summary>
        /// Leaves all four properties null; they must be assigned before Reset or
        /// EvaluateExpression is called, or those calls throw NullReferenceException.
        /// </summary>
        public IntMath()
        {

        }
        //宣告initial指定List<int> Bracket
        //宣告initial指定List<long> Operand
        //宣告initial指定List<string> Operation
        //宣告initial指定List<string> Function
        public List<int> Bracket { get; set; }
        /// <summary>
        /// Entry i of Operand, Operation and Function describe the same position, while Bracket is
        /// read at i and i + 1 for that position.
        /// </summary>
        public List<long> Operand { get; set; }
        public List<string> Operation { get; set; }
        public List<string> Function { get; set; }

        /// <summary>
        /// Leaves one neutral entry per stack, and two zeros on Bracket so that it stays one longer,
        /// so EvaluateExpression can index the entry below the top without going out of range.
        /// </summary>
        public void Reset()
        {
            Bracket.Clear();
            Bracket.Add(0);
            Bracket.Add(0);
            Operand.Clear();
            Operand.Add(0);
            Operation.Clear();
            Operation.Add("");
            Function.Clear();
            Function.Add("");
        }

        //EvaluateExpression方法:判斷符號優先級及堆疊小括號，僅在條件符合時一次作完含符號優先級及函數的四則運算，回傳符號堆疊和運算元堆疊
        public void EvaluateExpression(bool operatorPrecedence, int wordLength)
        {
            //nCount宣告初始運算元List數並賦予nCount(等同於資料堆疊數)
            int nCount = Operation.Count;

            //functionOut和result宣告初始EvaluateFunction回傳值
            string functionOut;
            long result;

            //evalOperator和evalBracket宣告邏輯判斷以CompareOperators方法和CompareBrackets方法回傳值
            bool evalOperator = CompareOperators(Operation[nCount - 1], Operation[nCount - 2], operatorPrecedence);
            bool evalBracket = CompareBrackets(Bracket[nCount], Bracket[nCount - 1]);

            //以EvaluateFunction方法進行函數處理
            EvaluateFunction(Function[nCount - 1], Operand[nCount - 1], wordLength, out functionOut, out result);

            //functionOut和operand(i)賦予而來EvaluateFunction回傳值functionOut和result
            Function[nCount - 1] = functionOut;
            // The top operand's prefix functions are applied before any fold, so the right-hand
            // value of the next operation already includes them.
            Operand[nCount - 1] = result;

            // Worked case with precedence on: Operand [2, 3], Operation ["×", "+"] and bracket
            // values summing to zero. "+" on top does not outrank "×", so Operand[0] becomes
            // IntFunctions.Operation("×", 2, 3) and Operation shrinks to ["+"]. With Operation
            // ["+", "×"] nothing folds, because "×" still needs its right operand.
            while (evalOperator && evalBracket && nCount >= 2)
            {
                //一次性作完四則運算
                Operand[nCount - 2] = IntFunctions.Operation(Operation[nCount - 2], Operand[nCount - 2], Operand[nCount - 1]);
                // The result is cut to the word length right after each fold, before it can feed
                // another fold.
                Operand[nCount - 2] = CheckWordSize(Operand[nCount - 2], wordLength);
                // The left operator has been used, so the newer operator moves down to wait for
                // the next operand.
                Operation[nCount - 2] = Operation[nCount - 1];
                nCount--;

                //作完後移除兩個運算元及運算符號的資料堆疊
                Operation.RemoveAt(nCount);
                // nCount now indexes the old top, which each stack drops. Bracket drops index
                // nCount + 1, its own old top, so it stays one entry longer than the other lists.
                Operand.RemoveAt(nCount);
                Bracket.RemoveAt(nCount + 1);
                Function.RemoveAt(nCount);

                //以EvaluateFunction方法進行函數處理
                EvaluateFunction(Function[nCount - 1], Operand[nCount - 1], wordLength, out functionOut, out result);

                //functionOut和operand(i)賦予而來EvaluateFunction回傳值functionOut和result
                Function[nCount - 1] = functionOut;
                // The merged operand may carry its own pending functions, and they are applied now
                // so the next comparison sees a finished value.
                Operand[nCount - 1] = result;

                // With one entry left there is nothing below to compare, and the loop ends through
                // its nCount test.
                if (nCount >= 2)
                {
                    evalOperator = CompareOperators(Operation[nCount - 1], Operation[nCount - 2], operatorPrecedence);
                    evalBracket = CompareBrackets(Bracket[nCount], Bracket[nCount - 1]);
                }
            }
        }

        //EvaluateFunction方法:以運算式包含的函數字串和第一個堆疊運算元計算，回傳傳出的函數字串和計算後的第一個堆疊運算元
        public static void EvaluateFunction(string functionIn, long argument, int wordLength, out string functionOut, out long result)
        {
            string tempString = "";
            // Names are split off at the last space and applied right to left, so the name nearest
            // the operand runs first. Each name needs a space before it. The loop stops at an
            // empty text or at one ending in "(", which leaves the names before an open bracket
            // for a later call.
            functionOut = functionIn;

            //直到不是一個尚未完成的後置函數時才結束迴圈
            while (!functionOut.EndsWith("(") && functionOut != "")
            {
                tempString = functionOut.Substring(functionOut.LastIndexOf(" ") + 1);
                argument = IntFunctions.PreFunction(tempString, argument, wordLength);
                // Each step is trimmed to the word length before the next name uses it.
                argument = CheckWordSize(argument, wordLength);
                functionOut = functionOut.Substring(0, functionOut.LastIndexOf(" "));
            }

            // functionOut keeps whatever text was not consumed, so the caller writes it back onto
            // the Function stack.
            result = argument;
        }

        //CompareOperators方法:以兩個運算符號判斷符號優先級作為邏輯誤輸出
        public static bool CompareOperators(string operator1, string operator2, bool operatorPrecedence)
        {
            // true means the top operator (operator1) does not outrank the lower one (operator2),
            // so the lower one may be applied now. Any operator1 not listed, such as "", keeps
            // this true.
            bool evalOperator = true;
            switch (operator1)
            {
                case "root":
                case "logₓ":
                case "mod":
                case "ⁿCᵣ":
                case "ⁿPᵣ":
                    // These wait only when the lower operator is one of + - × ÷ xⁿ, and they do so
                    // even with operatorPrecedence off.
                    evalOperator = !(operator2 == "+" || operator2 == "-" || operator2 == "×" || operator2 == "÷" || operator2 == "xⁿ");
                    break;
                case "And":
                case "Or":
                case "Xor":
                case "=":
                case "+":
                case "-":
                case "×":
                case "÷":
                case "xⁿ":
                    // With operatorPrecedence off, each operator in this group leaves true, so
                    // entries fold strictly from left to right.
                    if (operatorPrecedence)
                    {
                        switch (operator1)
                        {
                            case "And":
                            case "Or":
                            case "Xor":
                            case "=":
                                // These rank lowest, so the operator below them is applied first.
                                evalOperator = true;
                                break;
                            case "+":
                            case "-":
                                evalOperator = !(operator2 == "And" || operator2 == "Or" || operator2 == "Xor");
                                break;
                            case "×":
                            case "÷":
                                evalOperator = !(operator2 == "And" || operator2 == "Or" || operator2 == "Xor" || operator2 == "+" || operator2 == "-");
                                break;
                            case "xⁿ":
                                // xⁿ waits below any of And, Or, Xor, +, -, × and ÷; for example,
                                // in 2 + 3 xⁿ the + stays pending.
                                evalOperator = !(operator2 == "And" || operator2 == "Or" || operator2 == "Xor" || operator2 == "+" || operator2 == "-" || operator2 == "×" || operator2 == "÷");
                                break;
                        }

                    }
                    break;

            }

            return evalOperator;
        }

        //CompareBrackets方法:以堆疊是否存在小括號作為邏輯狀態值輸出
        private bool CompareBrackets(int bracket1, int bracket2)
        {
            // true only when the two values cancel, e.g. 0 and 0 or 1 and -1; any other pair stops
            // folding at this position.
            bool evalBracket = bracket1 + bracket2 == 0;

            return evalBracket;
        }

        //CheckWordSize方法:將2進位數字檢查去頭(比所選定字組大小多數位)再轉成所選定字組大小的運算元值
        public static long CheckWordSize(long operand, int wordLength)
        {
            // Convert.ToString(long, 2) writes a negative value as its full 64-bit two's
            // complement pattern, so -1 becomes sixty-four ones.
            string operandString = System.Convert.ToString(operand, 2);

            if (operandString.Length > wordLength)
            {
                // Keeps only the lowest wordLength bits: at word length 8, 300 is 100101100, and
                // dropping the top bit leaves 00101100, which is 44.
                operandString = operandString.Remove(0, operandString.Length - wordLength);
            }

            //透過判斷傳入的字組大小設定後續轉型輸出的資料型態
            switch (wordLength)
            {
                // Parsing base 2 reads the top kept bit as the sign: sixty-four ones cut to 32
                // bits give -1, and 200 (11001000) at 8 bits gives -56 through ToSByte.
                case 64:
                    return operand = System.Convert.ToInt64(operandString, 2);
                case 32:
                    return operand = System.Convert.ToInt32(operandString, 2);
                case 16:
                    return operand = System.Convert.ToInt16(operandString, 2);
                case 8:
                    return operand = System.Convert.ToSByte(operandString, 2);
                default:
                    //default case 不轉換回傳operand適合所有情形
                    return operand;
            }
        }
    }
}
