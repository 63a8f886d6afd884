using System;
using System.Diagnostics;

namespace MathLibrary
{
    public class Math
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
