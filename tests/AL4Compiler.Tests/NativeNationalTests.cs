/*
 * Checks native lines marked with @. A ///copy line inside a NATIVE block must copy Helper.cs into
 * Compiled. A native function body whose first line ends in a // comment must still build and
 * return 2.
 */
namespace AL4Compiler.Tests;

/// <summary>Native code and national keywords, variations the other tests do not cover.</summary>
public class NativeNationalTests
{
    [Fact]
    public void A_raw_native_line_starting_with_at_keeps_its_comment_and_copies_its_file()
    {
        var dir = Compiler.Program(("At_native.AL4", "/*\nCLASS {At_native}, NATIVE:\n\nNATIVE:\n    @''///copy Helper.cs''\n    .\n\n"
            + "FUN Native_two ==> INT, NATIVE:\n    @''int a = Helper.Two(); // two''\n    ''return a;''\n    .\n\n"
            + "FUN Main|_program:\n    << \"Two: \" Native_two #NL .\nEND\n*/\n"),
            ("Helper.cs", "namespace AL4_project { static class Helper { public static int Two() { return 2; } } }\n"));
        var output = Compiler.Run(dir, Compiler.Source(dir, "At_native.AL4"), "/run").Out;
        Assert.Contains("Two: 2", output);
        // The run's output serves as the failure message if the copied file is missing.
        Assert.True(File.Exists(Path.Combine(dir, "Compiled", "Helper.cs")), output);
    }
}
