/*
 * Compiles the README example, which Example copies into a fresh folder, and checks the generated
 * C# project files, checker errors, options files with sections, the /warn80 switch and unknown
 * options. RunTests uses Example too. Each test makes its changes in its own copy, so the examples
 * folder is never edited.
 */
namespace AL4Compiler.Tests;

/// <summary>Options, and compiling a program into its C# project (jobs 1 to 3).</summary>
public class ProjectTests
{
    /// <summary>The example of the README, copied into a fresh folder.</summary>
    public static string Example()
    {
        var dir = Compiler.NewDir();
        // Directory.GetFiles lists only the top level of examples; subfolders are not copied.
        foreach (var f in Directory.GetFiles(Path.Combine(Compiler.Root, "examples")))
            File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));
        return dir;
    }

    [Fact]
    public void Example_compiles_into_its_classes_and_the_project_files()
    {
        var dir = Example();
        // As the README starts it: the options file first; its folder becomes the working folder.
        var r = Compiler.Run(dir, "/@", Path.Combine(dir, "Calendar_demo.cfg"), "./Calendar_demo.AL4");
        Assert.DoesNotContain("ERROR", r.Out);
        Assert.DoesNotContain("WARNING", r.Out);
        Assert.Contains("OK!", r.Out);
        // The file name is the assertion message, so a failure names the missing file.
        foreach (var f in new[] { "C_Calendar_demo.cs", "C_Weekdays.cs", "Calendar_demo.csproj", "AssemblyInfo.cs", "AL4.cs", "app.config" })
            Assert.True(File.Exists(Path.Combine(dir, "Compiled", f)), f);
        Assert.Contains("[assembly: AssemblyTitle(\"Calendar_demo\")]", File.ReadAllText(Path.Combine(dir, "Compiled", "AssemblyInfo.cs")));
    }

    [Fact]
    public void Checker_error_is_shown_with_class_and_line_and_nothing_is_generated()
    {
        var dir = Example();
        var root = Path.Combine(dir, "Calendar_demo.AL4");
        // Replace renames every Show_day to the four-letter Show, which the checker refuses as too
        // short a name.
        File.WriteAllText(root, File.ReadAllText(root).Replace("Show_day", "Show"));
        var r = Compiler.Run(dir, Compiler.Source(dir, "Calendar_demo.AL4"));
        Assert.Contains("ERROR {Calendar_demo} 12: Full name length must exceed 7 characters: Show", r.Out);
        Assert.False(File.Exists(Path.Combine(dir, "Compiled", "C_Calendar_demo.cs")));
    }

    [Fact]
    public void Options_file_takes_its_chosen_section_and_skips_comments()
    {
        var dir = Example();
        // Title=First sits before any section and NOSUCH_OPTION only under [slow]; with [fast]
        // chosen, neither may be applied or reported, while the Version under [fast] must reach
        // AssemblyInfo.cs.
        File.WriteAllText(Path.Combine(dir, "opt.cfg"),
            "# a comment line\n/$Title=First\n[slow]\n/$NOSUCH_OPTION\n[fast]\n/$Version=2.3.4.5\n");
        // The section choice is given before the /@ options file it applies to.
        var r = Compiler.Run(dir, "/[fast]", "/@", Path.Combine(dir, "opt.cfg"), "./Calendar_demo.AL4");
        Assert.DoesNotContain("NOSUCH_OPTION", r.Out);
        var info = File.ReadAllText(Path.Combine(dir, "Compiled", "AssemblyInfo.cs"));
        Assert.Contains("AssemblyVersion(\"2.3.4.5\")", info);
        Assert.DoesNotContain("First", info);
    }

    [Fact]
    public void Warn80_makes_a_long_line_a_warning()
    {
        var dir = Example();
        var root = Path.Combine(dir, "Weekdays.AL4");
        File.WriteAllText(root, File.ReadAllText(root).Replace("\"Monday\"", "\"Monday" + new string('.', 60) + "\""));
        var source = Compiler.Source(dir, "Calendar_demo.AL4");
        // The pattern leaves the class part of the message open; without /warn80 the long line is
        // an error.
        Assert.Matches("ERROR.* 7: Line length exceeds 80 characters", Compiler.Run(dir, source).Out);
        var r = Compiler.Run(dir, "/warn80", source);
        Assert.Matches("WARNING.* 7: Line length exceeds 80 characters", r.Out);
        Assert.DoesNotContain("ERROR", r.Out);
    }

    [Fact]
    public void Unknown_option_prints_the_error_and_the_usage()
    {
        var r = Compiler.Run(Example(), "/nosuch", "./Calendar_demo.AL4");
        Assert.Contains("Unknown compiler option: nosuch", r.Out);
        Assert.Contains("Usage: AL4Compiler", r.Out);
    }
}
