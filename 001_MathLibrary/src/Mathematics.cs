using System;
using System.Diagnostics;

namespace MathLibrary
{
    public class Mathematics
    {
        //Subtract number
        public static int Subtract(int num1, int num2)
        {
            return num1 - num2;
        }
        //Add number
        public static int Add(int num1, int num2)
        {

            // Overflow wraps silently in unchecked context.
            return num1 + num2;
        }
        //Random number
        public static int Random(int min, int max)
        {
            System.Random rnd = new System.Random();
            // Upper bound is exclusive: Random(1, 6) returns 1 to 5. Throws
            // ArgumentOutOfRangeException if min > max; min == max returns min.
            return rnd.Next(min, max);
        }
        //Addition of numbers
        public static double Addition(double num1, double num2)
        {
            return CheckRange(num1 + num2);
        }
        //Subtraction of numbers
        public static double Subtraction(double num1, double num2)
        {
            return CheckRange(num1 - num2);
        }
        //Multiplication of numbers
        public static double Multiplication(double num1, double num2)
        {
            return CheckRange(num1 * num2);
        }
        //Division of numbers
        public static double Division(double num1, double num2)
        {
            // A division by zero gives an infinity or NaN, which CheckRange turns into an exception.
            return CheckRange(num1 / num2);
        }
        //Number to a whole power
        public static double Exponentiation(double num, int power)
        {
            return CheckRange(Math.Pow(num, power));
        }
        //n-th root of a number
        public static double RootExtraction(double num, int degree)
        {
            // An odd root of a negative number is real; an even one is NaN and throws.
            if (num < 0 && degree % 2 != 0)
                return -CheckRange(Math.Pow(-num, 1.0 / degree));
            return CheckRange(Math.Pow(num, 1.0 / degree));
        }
        //Throw when the result is not a finite number
        private static double CheckRange(double result)
        {
            if (!double.IsFinite(result))
                throw new ArithmeticException("The result is out of range.");
            return result;
        }
        //List all Window processes
        public static string ListProcesses()
        {
            Process[] processlist = Process.GetProcesses();
            string winTitleList = "";
            foreach (Process process in processlist)
            {
                // Skips processes without a visible main window, whose title is empty.
                if (!String.IsNullOrEmpty(process.MainWindowTitle))
                {
                    string winTitle = ReplaceSpecialChar(process.MainWindowTitle);
                    // Each title ends with "|", so "A|B|" splitting leaves an empty last entry; no
                    // windows gives "".
                    winTitleList += winTitle + "|";
                }
            }
            return winTitleList;
        }

        //Remove " | " , "{" and "}" sign
        public static string ReplaceSpecialChar(string windowTitle)
        {

            if (windowTitle.Contains("|"))
                windowTitle = windowTitle.Replace("|", "");

            if (windowTitle.Contains("{"))
                windowTitle = windowTitle.Replace("{", "");

            if (windowTitle.Contains("}"))
                windowTitle = windowTitle.Replace("}", "");

            return windowTitle;
        }
    }
}
