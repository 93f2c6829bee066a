/*
 * Compiles the one-class program in Squared and checks how options and its TEST block show to a
 * user: a remembered test result after an edit, the printed tested percentage, and /dst given no
 * path. Compile keeps each test's store inside that test's own folder, so remembered results come
 * only from its own earlier compiles.
 */
namespace AL4Compiler.Tests;

/// <summary>Options and the tests in the source, as a user gives them (jobs 1, 2, 6).</summary>
public class OptionTests
{
    const string Squared = "/*\nCLASS {Squared_demo}, TESTED(60):\n\nFUN Square_value(INT Some_value) ==> INT:\n"
        + "    RESULT = Some_value * Some_value .\n\nFUN Twice_value(INT Some_value) ==> INT:\n    RESULT = Some_value * 2 .\n\n"
        + "TEST Square_works:\n    ASSERT Square_value(3) == 9\n    ASSERT Twice_value(3) == 6 .\n\n"
        + "FUN Main|_program:\n    << Square_value(4) #NL .\nEND\n*/\n";

    static Compiler.Result Compile(string dir) =>
        Compiler.Run(dir, new Dictionary<string, string> { ["XDG_CONFIG_HOME"] = Path.Combine(dir, "store"), ["AL4_TEST_REPORT"] = "" },
            Compiler.Source(dir, "Squared_demo.AL4"), "/t", "-");

    [Fact]
    public void A_class_changed_far_from_its_end_with_the_same_size_is_tested_again()
    {
        var dir = Compiler.Program(("Squared_demo.AL4", Squared));
        Assert.Contains("was tested on", Compile(dir).Out);
        File.WriteAllText(Path.Combine(dir, "Squared_demo.AL4"), Squared.Replace("\n", "\r\n").Replace("Some_value * Some_value", "Some_value + Some_value"));
        Assert.Contains("ERROR {Squared_demo} 11: Assertion failed", Compile(dir).Out);
    }

    [Fact]
    public void Tested_percentage_is_shown_truncated()
    {
        var dir = Compiler.Program(("Squared_demo.AL4", Squared));
        // The TEST calls two of the three functions, and the figure expected is 66, not 67.
        Assert.Contains("Class {Squared_demo} was tested on 66 % (proclaimed: 60 %)", Compile(dir).Out);
    }

    [Fact]
    public void Destination_option_without_a_path_is_an_error_with_the_usage_text()
    {
        var dir = Compiler.Program(("Squared_demo.AL4", Squared));
        // /dst comes last, so no path follows it.
        var r = Compiler.Run(dir, Compiler.Source(dir, "Squared_demo.AL4"), "/dst").Out;
        Assert.Contains("ERROR: Destination path is not specified", r);
        Assert.Contains("Usage: AL4Compiler", r);
    }
}
