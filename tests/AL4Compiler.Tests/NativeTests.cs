/*
 * Builds a class with native C# blocks: a using line, a method with a ///copy line for Helper.cs,
 * and a FUN whose body is one native line calling that method. The first test checks that the
 * program runs and where the native lines land in the generated C_Native_demo.cs. The second
 * checks that /copy copies a text file with its comment line replaced and a binary file unchanged.
 * The third checks that a build with $INTERPRETER and a copied interpreter file puts a call table
 * and a shadow class into the generated AL4.cs.
 */
namespace AL4Compiler.Tests;

/// <summary>Native code, copied files and $INTERPRETER.</summary>
public class NativeTests
{
    // A using block, a native block naming a file to copy, and a native function that uses both.
    const string Native_demo = "/*\nCLASS {Native_demo}, NATIVE:\n\nNATIVE:\n    ''using System.IO;''\n    .\n\n"
        + "NATIVE:\n    @''public static int Triple_value(int X)''\n    ''{ return X * 3 + Path.GetFileName(Helper.Name()).Length; }''\n"
        + "    ''///copy Helper.cs''\n    .\n\n"
        + "FUN Tripled_value(INT Some_value) ==> INT, NATIVE:\n    \"return Triple_value(X_Some_value);\" .\n\n"
        + "FUN Main|_program:\n    << \"Result: \" Tripled_value(13) #NL .\nEND\n";
    /// <summary>
    /// Helper.Name gives "a/bcd", whose file-name part "bcd" has length 3.
    /// </summary>
    const string Helper = "namespace AL4_project { static class Helper { public static string Name() { return \"a/bcd\"; } } }\n";

    static string Generated(string dir, string file) => File.ReadAllText(Path.Combine(dir, "Compiled", file));

    [Fact]
    public void Native_code_reaches_the_class_and_runs()
    {
        var dir = Compiler.Program(("Native_demo.AL4", Native_demo), ("Helper.cs", Helper));
        var output = Compiler.Run(dir, Compiler.Source(dir, "Native_demo.AL4"), "/run").Out;
        // Triple_value(13) is 13 * 3 + 3 = 42.
        Assert.Contains("Result: 42", output);
        var code = Generated(dir, "C_Native_demo.cs");
        // The FUN's native line reaches the generated class unchanged.
        Assert.Contains("return Triple_value(X_Some_value);", code);
        // The using line must come before the namespace of the generated class so that it applies
        // to the class.
        Assert.True(code.IndexOf("using System.IO;") < code.IndexOf("namespace AL4_project"), code);
    }

    [Fact]
    public void Copy_option_copies_text_without_its_comments_and_binary_as_it_is()
    {
        var dir = Compiler.Program(("Copy_demo.AL4", "/*\nCLASS {Copy_demo}:\n\nFUN Main|_program:\n    << \"x\" #NL .\nEND\n"),
            ("notes.txt", "kept line\n  // a comment\n"));
        var bytes = new byte[] { 0, 47, 47, 10, 255 };
        File.WriteAllBytes(Path.Combine(dir, "data.bin"), bytes);
        // The options may come before the source: a text copy of notes.txt, then a binary copy of
        // data.bin.
        Compiler.Run(dir, "/copy", "notes.txt", "/copy", "-binary", "data.bin", Compiler.Source(dir, "Copy_demo.AL4"));
        var notes = File.ReadAllLines(Path.Combine(dir, "Compiled", "notes.txt"));
        Assert.Equal("kept line", notes[0]);
        // The comment line of notes.txt is not kept as written; its place holds a line starting
        // with "//-this is a copy only".
        Assert.StartsWith("//-this is a copy only", notes[1]);
        Assert.Equal(bytes, File.ReadAllBytes(Path.Combine(dir, "Compiled", "data.bin")));
    }

    [Fact]
    public void Interpreter_build_gets_the_native_table_and_shadow_classes_and_compiles()
    {
        var dir = Compiler.Program(("Native_demo.AL4", Native_demo.Replace("FUN Main|_program:",
            "METHOD Called_back(INT Some_value), CALLBACK:\n    << Some_value #NL .\n\nFUN Main|_program:")), ("Helper.cs", Helper));
        var output = Compiler.Run(dir, "/$INTERPRETER", "/copy", Path.Combine(Compiler.Root, "stubs", "Interpreter", "Interpreter_standin.cs"),
            Compiler.Source(dir, "Native_demo.AL4"), "/run").Out;
        Assert.Contains("Result: 42", output);
        var runtime = Generated(dir, "AL4.cs");
        // The table calls the native FUN through the generated static method
        // C_Native_demo.M_Tripled_value, with the argument p1.
        Assert.Contains("int Result = C_Native_demo.M_Tripled_value(p1);", runtime);
        // A shadow class deriving from C_Native_demo must also be generated.
        Assert.Contains("public class shadow_C_Native_demo: C_Native_demo", runtime);
    }
}
