using System;
using System.IO;
using System.Reflection;
using Xunit;

[Collection("Console")]
public class DeviationTests
{
    static string Run(string input)
    {
        var main = Assembly.Load("SampleStandardDeviation").GetType("SampleStandardDeviation.Deviation")
            .GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
        var output = new StringWriter();
        var (stdin, stdout) = (Console.In, Console.Out);
        Console.SetIn(new StringReader(input));
        Console.SetOut(output);
        try
        {
            // Main must take no parameters.
            main.Invoke(null, null);
        }
        finally
        {
            Console.SetIn(stdin);
            Console.SetOut(stdout);
        }
        return output.ToString();
    }

    [Fact]
    public void NumbersOverSeveralLinesGiveTheSampleStandardDeviation()
    {
        // 2, 4 and 6 have mean 4 and sample variance (4 + 0 + 4) / 2 = 4, so 2. Spaces, tabs and
        // newlines all separate numbers.
        Assert.Equal("2", Run(" 2\t 4  \n6\n"));
    }

    [Fact]
    public void BadInputPrintsItsMessage()
    {
        Assert.Equal("Vstupní data jsou v nesprávném formátu.", Run("1 x"));
        Assert.Equal("Žádná vstupní data k určení výběrové směrodatné odchylky.", Run(""));
    }

    [Fact]
    public void IntermediateValuesOutOfRangePrintTheCatchMessage()
    {
        const string outOfRange = "Během určování výběrové směrodatné odchylky došlo k mezivýpočtu, jehož výsledná hodnota byla mimo rozsah";
        // One value leaves n − 1 = 0, and squaring 1e200 overflows a double.
        Assert.Equal(outOfRange, Run("5"));
        Assert.Equal(outOfRange, Run("1e200 2"));
    }
}
