/*
 * Compiles the Tested program with its TEST block, using a test-report program from the stubs
 * folder and a store folder that remembers results between compiles. The tests check what a
 * passing test prints and remembers, and that a failing assertion stops the build and is checked
 * again each time.
 */
namespace AL4Compiler.Tests;

/// <summary>TEST functions built and run before the program, and their results remembered (job 6).</summary>
public class TestingTests
{
    /// <summary>
    /// The TEST calls only Twice_value, one of the two functions, matching the 50 % expected below.
    /// </summary>
    const string Tested = "/*\nCLASS {Tested_demo}, TESTED(50):\n\nFUN Twice_value(INT Some_value) ==> INT: = Some_value * 2.\n\n"
        + "TEST Twice_works:\n    ASSERT Twice_value(2) == 4\n    ASSERT Twice_value(-3) == -6, \"negative values\" .\n\n"
        + "FUN Main|_program:\n    << Twice_value(21) #NL .\nEND\n";

    /// <summary>
    /// Options follow the source argument, which Prepend puts first.
    /// </summary>
    static Compiler.Result Compile(string dir, string store, params string[] options) =>
        Compiler.Run(dir, new Dictionary<string, string> { ["XDG_CONFIG_HOME"] = store,
            ["AL4_TEST_REPORT"] = Path.Combine(Compiler.Root, "stubs", "Test_report") },
            options.Prepend(Compiler.Source(dir, "Tested_demo.AL4")).ToArray());

    [Fact]
    public void Tested_class_is_reported_remembered_and_tested_again_with_ALLTESTS()
    {
        var dir = Compiler.Program(("Tested_demo.AL4", Tested));
        var store = Path.Combine(dir, "store");
        var first = Compile(dir, store);
        Assert.Contains("Class {Tested_demo} was tested on 50 % (proclaimed: 50 %)", first.Out);
        Assert.Contains("OK!", first.Out);
        Assert.Contains("Tested_demo", File.ReadAllText(Path.Combine(dir, "Compiled", "TEST$", "index.html")));
        // A second compile with the same store prints no test line; /$ALLTESTS brings it back.
        Assert.DoesNotContain("was tested on", Compile(dir, store).Out);
        Assert.Contains("was tested on 50 %", Compile(dir, store, "/$ALLTESTS").Out);
    }

    [Fact]
    public void Failed_assertion_is_reported_with_its_line_stops_the_build_and_is_not_remembered()
    {
        var dir = Compiler.Program(("Tested_demo.AL4", Tested.Replace("== -6", "== 6")));
        foreach (var compile in new[] { 1, 2 })
        {
            var r = Compile(dir, Path.Combine(dir, "store"));
            Assert.Contains("ERROR {Tested_demo} 8: Assertion failed : negative values", r.Out);
            Assert.False(File.Exists(Path.Combine(dir, "Compiled", "C_Tested_demo.cs")));
        }
        Assert.Contains("line 8: negative values", File.ReadAllText(Path.Combine(dir, "Compiled", "TEST$", "index.html")));
    }
}
