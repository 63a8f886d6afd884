/*
 * Evaluates an unsigned expression the same way IntMath does, but on ulong operands, with
 * UIntFunctions providing the operators and prefix functions. Four parallel lists act as stacks:
 * operands, the operator waiting after each operand, a space-separated text of prefix function
 * names for each operand, and bracket values in a list one entry longer. EvaluateExpression first
 * applies the top operand's functions, then folds the two top entries into one while the newer
 * operator does not outrank the older one and the bracket values cancel. Each fold and function
 * result is trimmed by CheckWordSize, which keeps its lowest bits.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MathLibrary;
using Windows.ApplicationModel.Resources;
using Windows.UI.Popups;

namespace MathLibrary
{
    public class UIntMath
    {
        /// <summary>
        /// Stores the caller's list references, not copies, so Reset and EvaluateExpression change
        /// the caller's own lists.
        /// </summary>
        public UIntMath(List<int> bracket, List<ulong> operand, List<string> operation, List<string> function)
        {
            Bracket = bracket;
            Operand = operand;
            Operation = operation;
            Function = function;
        }
        /// <summary>
        /// Leaves all four properties null; they must be assigned before Reset or
        /// EvaluateExpression is called.
        /// </summary>
        public UIntMath()
        {

        }
        //宣告initial指定List<int> Bracket
        //宣告initial指定List<ulong> Operand
        //宣告initial指定List<string> Operation
        //宣告initial指定List<string> Function
        public List<int> Bracket { get; set; }
        /// <summary>
        /// Entry i of Operand, Operation and Function describe one position, and Bracket is read at
        /// i and i + 1 for it.
        /// </summary>
        public List<ulong> Operand { get; set; }
        public List<string> Operation { get; set; }
        public List<string> Function { get; set; }

        /// <summary>
        /// Leaves one neutral entry on each stack, and two zeros on Bracket so that it stays one
        /// longer, so indexing below the top works right after a reset.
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
            ulong result;

            //evalOperator和evalBracket宣告邏輯判斷以CompareOperators方法和CompareBrackets方法回傳值
            bool evalOperator = CompareOperators(Operation[nCount - 1], Operation[nCount - 2], operatorPrecedence);
            bool evalBracket = CompareBrackets(Bracket[nCount], Bracket[nCount - 1]);

            //以EvaluateFunction方法進行函數處理
            EvaluateFunction(Function[nCount - 1], Operand[nCount - 1], wordLength, out functionOut, out result);

            //functionOut和operand(i)賦予而來EvaluateFunction回傳值functionOut和result
            Function[nCount - 1] = functionOut;
            // The top operand's functions are applied first, so the right-hand value of the next
            // fold already includes them.
            Operand[nCount - 1] = result;

            // Worked case with precedence on and bracket values of 0: Operand [2, 3] and Operation
            // ["×", "+"] fold into Operand [6] and Operation ["+"]. Operation ["+", "×"] would not
            // fold, because "×" outranks "+".
            while (evalOperator && evalBracket && nCount >= 2)
            {
                //一次性作完四則運算
                Operand[nCount - 2] = UIntFunctions.Operation(Operation[nCount - 2], Operand[nCount - 2], Operand[nCount - 1]);
                // Each fold result is trimmed to the word length before it can feed another fold.
                Operand[nCount - 2] = CheckWordSize(Operand[nCount - 2], wordLength);
                // The left operator has been used, so the newer one moves down to wait for the
                // next operand.
                Operation[nCount - 2] = Operation[nCount - 1];
                nCount--;

                //作完後移除兩個運算元及運算符號的資料堆疊
                Operation.RemoveAt(nCount);
                // The old top leaves each stack. Bracket drops index nCount + 1, its own old top,
                // which keeps it one entry longer.
                Operand.RemoveAt(nCount);
                Bracket.RemoveAt(nCount + 1);
                Function.RemoveAt(nCount);

                //以EvaluateFunction方法進行函數處理
                EvaluateFunction(Function[nCount - 1], Operand[nCount - 1], wordLength, out functionOut, out result);

                //functionOut和operand(i)賦予而來EvaluateFunction回傳值functionOut和result
                Function[nCount - 1] = functionOut;
                // The merged operand's pending functions run now, so the next comparison sees a
                // finished value.
                Operand[nCount - 1] = result;

                // With one entry left, nothing lies below to compare and the loop ends through its
                // nCount test.
                if (nCount >= 2)
                {
                    evalOperator = CompareOperators(Operation[nCount - 1], Operation[nCount - 2], operatorPrecedence);
                    evalBracket = CompareBrackets(Bracket[nCount], Bracket[nCount - 1]);
                }
            }
        }
        
        //EvaluateFunction方法:以運算式包含的函數字串和第一個堆疊運算元計算，回傳傳出的函數字串和計算後的第一個堆疊運算元
        public static void EvaluateFunction(string functionIn, ulong argument, int wordLength, out string functionOut, out ulong result)
        {
            string tempString = "";
            // Names are split off at the last space and applied right to left. For " √ 2ⁿ" with 4,
            // 2ⁿ gives 16, then √ gives 4, and the text is empty. A text ending in "(" stops the
            // loop and keeps those names for a later call.
            functionOut = functionIn;

            //直到不是一個尚未完成的後置函數時才結束迴圈
            while (!functionOut.EndsWith("(") && functionOut != "")
            {
                tempString = functionOut.Substring(functionOut.LastIndexOf(" ") + 1);
                argument = UIntFunctions.PreFunction(tempString, argument, wordLength);
                // Each step is trimmed to the word length before the next name uses it.
                argument = CheckWordSize(argument, wordLength);
                functionOut = functionOut.Substring(0, functionOut.LastIndexOf(" "));
            }

            result = argument;
        }

        //CompareOperators方法:以兩個運算符號判斷符號優先級作為邏輯誤輸出
        public static bool CompareOperators(string operator1, string operator2, bool operatorPrecedence)
        {
            // true means the top operator (operator1) does not outrank the lower one, so the lower
            // one may be applied now. An operator1 not listed, such as "" or "ShL", keeps this
            // true.
            bool evalOperator = true;
            switch (operator1)
            {
                case "root":
                case "logₓ":
                case "mod":
                case "ⁿCᵣ":
                case "ⁿPᵣ":
                    // These wait only below + - × ÷ xⁿ, whether or not operatorPrecedence is set.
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
                    // With operatorPrecedence off, this group leaves true, so entries fold
                    // strictly from left to right.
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
                                // xⁿ waits below any of And, Or, Xor, +, -, × and ÷.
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
            // true only when the two values cancel, e.g. 0 and 0 or 1 and -1.
            bool evalBracket = bracket1 + bracket2 == 0;

            return evalBracket;
        }

        //CheckWordSize方法:將2進位數字檢查去頭(比所選定字組大小多數位)再轉成所選定字組大小的運算元值
        public static ulong CheckWordSize(ulong operand, int wordLength)
        {
            var bytes = BitConverter.GetBytes(operand);
            var bitArray = new BitArray(bytes);
            var operandString = "";

            // Builds the 64 bits most significant first, then strips leading zeros and keeps "0"
            // for a zero value.
            for (var i = 0; i < bitArray.Length; i++)
            {
                operandString = (bitArray[i] ? "1" : "0") + operandString;
            }
            while (operandString.StartsWith("0"))
            {
                operandString = operandString.Remove(0, 1);
            }
            if (operandString == "")
            {
                operandString = "0";
            }
            if (operandString.Length > wordLength)
            {
                // At word length 8, 300 is 100101100; dropping the top bit leaves 00101100, which
                // is 44.
                operandString = operandString.Remove(0, operandString.Length - wordLength);
            }


            //透過判斷傳入的字組大小設定後續轉型輸出的資料型態
            switch (wordLength)
            {
                // Unsigned parsing has no sign bit, so the kept bits are read as they are: eight
                // ones at word length 8 give 255.
                case 64:
                    return operand = System.Convert.ToUInt64(operandString, 2);
                case 32:
                    return operand = System.Convert.ToUInt32(operandString, 2);
                case 16:
                    return operand = System.Convert.ToUInt16(operandString, 2);
                case 8:
                    return operand = System.Convert.ToByte(operandString, 2);
                default:
                    //default case 不轉換回傳operand適合所有情形
                    return operand;
            }
        }

    }
}
