/*
 * Checks three things the compiler does with its output folder, Compiled. Compiling a second
 * program into the same folder must leave no generated class of the first. The $ICON option must
 * accept an icon path given either relative or absolute. The /copy -binary option must copy a file
 * byte for byte under its own name. Each test writes its sources with Compiler.Program and runs
 * the shared compiler copy through Compiler.Run.
 */
namespace AL4Compiler.Tests;

/// <summary>The destination folder: old .cs files, $ICON paths, /copy -binary.</summary>
public class DestinationTests
{
    /// <summary>
    /// Builds a minimal program whose class is named name and whose Main prints "Run " followed by
    /// that name. The doubled braces of the interpolated string come out as single braces, so
    /// Prog("Prog_one") declares CLASS {Prog_one}.
    /// </summary>
    static string Prog(string name) => $"/*\nCLASS {{{name}}}:\n\nFUN Main|_program:\n    << \"Run {name}\" #NL .\nEND\n";

    [Fact]
    public void Second_program_in_the_same_folder_builds_without_the_first_ones_code()
    {
        var dir = Compiler.Program(("Prog_one.AL4", Prog("Prog_one")), ("Prog_two.AL4", Prog("Prog_two")));
        Assert.Contains("Run Prog_one", Compiler.Run(dir, Compiler.Source(dir, "Prog_one.AL4"), "/run").Out);
        var output = Compiler.Run(dir, Compiler.Source(dir, "Prog_two.AL4"), "/run").Out;
        Assert.Contains("Run Prog_two", output);
        // Once the second program is built into the same Compiled folder, the file generated for
        // the first program's class must be gone.
        Assert.False(File.Exists(Path.Combine(dir, "Compiled", "C_Prog_one.cs")));
    }

    [Fact]
    public void Icon_builds_with_a_relative_and_with_an_absolute_path()
    {
        // A 1x1 icon: header, one entry, a 32-bit bitmap with its mask.
        var icon = new byte[] { 0, 0, 1, 0, 1, 0, 1, 1, 0, 0, 1, 0, 32, 0, 48, 0, 0, 0, 22, 0, 0, 0,
            40, 0, 0, 0, 1, 0, 0, 0, 2, 0, 0, 0, 1, 0, 32, 0 }.Concat(new byte[32]).ToArray();
        var dir = Compiler.Program(("Icon_prog.AL4", Prog("Icon_prog")));
        File.WriteAllBytes(Path.Combine(dir, "app.ico"), icon);
        // The same build runs twice: first with the bare file name, resolved in the working folder
        // dir, then with the full path.
        foreach (var value in new[] { "app.ico", Path.Combine(dir, "app.ico") })
            Assert.Contains("Run Icon_prog", Compiler.Run(dir, "./Icon_prog.AL4", "/$ICON=" + value, "/run").Out);
    }

    [Fact]
    public void Binary_copy_lands_under_its_file_name_from_an_absolute_path_and_from_a_source_folder()
    {
        var dir = Compiler.Program(("Copy_prog.AL4", Prog("Copy_prog")));
        File.WriteAllBytes(Path.Combine(dir, "first.bin"), new byte[] { 0, 47, 10, 255 });
        File.WriteAllBytes(Path.Combine(dir, "second.bin"), new byte[] { 13, 10, 0 });
        // The run starts in a separate fresh folder, so the relative name second.bin can only be
        // found next to the source; the copies are still expected in Compiled beside the source.
        Compiler.Run(Compiler.NewDir(), Compiler.Source(dir, "Copy_prog.AL4"),
            "/copy", "-binary", Path.Combine(dir, "first.bin"), "/copy", "-binary", "second.bin");
        // Each copy must equal its original byte for byte, including the zero, carriage-return,
        // newline and 255 bytes.
        foreach (var name in new[] { "first.bin", "second.bin" })
            Assert.Equal(File.ReadAllBytes(Path.Combine(dir, name)), File.ReadAllBytes(Path.Combine(dir, "Compiled", name)));
    }
}
