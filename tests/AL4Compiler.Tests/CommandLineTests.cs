namespace AL4Compiler.Tests;

/// <summary>Short forms of options and defined names on the command line (job 2).</summary>
public class CommandLineTests
{
    [Fact]
    public void Short_debug_option_test_report_show_and_a_defined_name_before_a_relative_source()
    {
        var dir = Compiler.Program(("Tested_demo.AL4", "/*\nCLASS {Tested_demo}, TESTED(50):\n\n"
            + "FUN Twice_value(INT Some_value) ==> INT: = Some_value * 2.\n\nTEST Twice_works:\n    ASSERT Twice_value(2) == 4 .\n\n"
            + "FUN Main|_program:\n    << Twice_value(21) #NL .\nEND\n"));
        var r = Compiler.Run(dir, new Dictionary<string, string> { ["XDG_CONFIG_HOME"] = Path.Combine(dir, "store"),
            ["AL4_TEST_REPORT"] = Path.Combine(Compiler.Root, "stubs", "Test_report") },
            "/d", "/t+SHOW", "/$ALLTESTS", "./Tested_demo.AL4").Out;
        Assert.Contains("Class {Tested_demo} was tested on", r);
        Assert.Contains("OK!", r);
        // With SHOW the report tool's output is taken in, and its page is opened.
        Assert.DoesNotContain("Test report:", r);
        Assert.True(File.Exists(Path.Combine(dir, "Compiled", "TEST$", "index.html")));
        // Only a debug build names this namespace in each class.
        Assert.Contains("using System.Runtime.InteropServices;", File.ReadAllText(Path.Combine(dir, "Compiled", "C_Tested_demo.cs")));
    }

    [Fact]
    public void Dotted_defined_name_keeps_the_values_of_the_names_after_it()
    {
        var dir = ProjectTests.Example();
        var r = Compiler.Run(dir, "/$A.B", "/$Title=X", "./Calendar_demo.AL4").Out;
        Assert.Contains("Unknown option: $A.B", r);
        Assert.Contains("AssemblyTitle(\"X\")", File.ReadAllText(Path.Combine(dir, "Compiled", "AssemblyInfo.cs")));
    }
}
