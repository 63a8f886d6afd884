/*
 * Reads numbers separated by spaces or tabs from standard input until input ends, keeping a
 * running count, sum and sum of squares, then prints the sample standard deviation computed from
 * those three totals using the Mathematics helpers.
 */
using MathLibrary;

namespace SampleStandardDeviation
{
	/// <summary>
	/// <include file="../../../../documents/xmlDocsForTextEditors.xml" path="Tests/TestsMethodComment/DeviationMethod"/>
	/// </summary>
	class Deviation
	{
		private static void Main()
		{
			try
			{
				double numberOfSetNumbers = 0, setsSum = 0, sumOfSquaredSetNumbers = 0;
				string? numbers;

				while ((numbers = Console.ReadLine()) != null)
				{
					// Consecutive separators produce empty entries, which the check below skips.
					string[] numberArray = numbers.Split([' ', '\t']);

					foreach (string stringNumber in numberArray)
					{
						if (stringNumber != "")
						{
							if (double.TryParse(stringNumber, out double doubleNumber))
							{
								numberOfSetNumbers = Mathematics.Addition(numberOfSetNumbers, 1);
								setsSum = Mathematics.Addition(setsSum, doubleNumber);
								sumOfSquaredSetNumbers = Mathematics.Addition(sumOfSquaredSetNumbers, Mathematics.Exponentiation(doubleNumber, 2));
							}
							else
							{
								Console.Write("Vstupní data jsou v nesprávném formátu.");
								// One token that fails to parse stops the whole run without
								// printing a result.
								return;
							}
						}
					}
				}

				if (numberOfSetNumbers == 0)
				{
					Console.Write("Žádná vstupní data k určení výběrové směrodatné odchylky.");
					return;
				}

				// Computes sqrt((sumSq - n*mean^2)/(n-1)); for inputs 2 and 4, the mean is 3,
				// squared 9, times 2 is 18, 20-18 is 2, divided by 1 is 2, and its root is about
				// 1.414.
				double deviation = Mathematics.Division(setsSum, numberOfSetNumbers);
				deviation = Mathematics.Exponentiation(deviation, 2);
				deviation = Mathematics.Multiplication(numberOfSetNumbers, deviation);
				deviation = Mathematics.Subtraction(sumOfSquaredSetNumbers, deviation);
				deviation = Mathematics.Division(deviation, Mathematics.Subtraction(numberOfSetNumbers, 1));
				deviation = Mathematics.RootExtraction(deviation, 2);
				Console.Write(deviation);
			}
			catch (System.Exception)
			{
				Console.Write("Během určování výběrové směrodatné odchylky došlo k mezivýpočtu, jehož výsledná hodnota byla mimo rozsah");
			}
		}
	}
}
