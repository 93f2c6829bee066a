/*
 * Builds one small program, whose Main prints Twice_value(21), with the given compiler options,
 * then checks the build report and the App_icon byte array written into Compiled/AL4.cs. Build can
 * put an icon file into the project folder before the compiler runs, and App_icon reads the array
 * back out of the generated code with a regular expression.
 */
using System.Text.RegularExpressions;

namespace AL4Compiler.Tests;

/// <summary>Statistics and timing after a successful build, and $ICON.</summary>
public class BuildInfoTests
{
    static (string dir, string output) Build(byte[] icon, params string[] options)
    {
        var dir = Compiler.Program(("Build_info.AL4", "/*\nCLASS {Build_info}:\n\nFUN Main|_program:\n"
            + "    << Twice_value(21) #NL .\n\nFUN Twice_value(INT Some_value) ==> INT: = Some_value * 2.\nEND\n"));
        if (icon != null) File.WriteAllBytes(Path.Combine(dir, "app.ico"), icon);
        return (dir, Compiler.Run(dir, options.Append(Compiler.Source(dir, "Build_info.AL4")).ToArray()).Out);
    }

    static byte[] App_icon(string dir)
    {
        var array = Regex.Match(File.ReadAllText(Path.Combine(dir, "Compiled", "AL4.cs")), @"App_icon = new byte\[\] \{([^}]*)\}");
        Assert.True(array.Success);
        // TrimEntries also strips the line breaks of an array that spans lines, and
        // RemoveEmptyEntries turns an empty initializer into an empty array rather than a
        // byte.Parse failure.
        return array.Groups[1].Value.Split(',', StringSplitOptions.TrimEntries | StringSplitOptions.RemoveEmptyEntries)
            .Select(byte.Parse).ToArray();
    }

    [Fact]
    public void Successful_build_shows_its_times_and_the_totals_of_the_program()
    {
        var (_, output) = Build(null);
        var time = Regex.Match(output, @"Time: (\d+) ms \(compiling (\d+) ms, generating and building (\d+) ms\)");
        Assert.True(time.Success, output);
        int total = int.Parse(time.Groups[1].Value), compiling = int.Parse(time.Groups[2].Value);
        // Compiling must take some time and the second phase adds to it, so the total is strictly
        // greater; the next line requires it to be exactly the two parts added.
        Assert.True(compiling > 0 && total > compiling, time.Value);
        Assert.Equal(total, compiling + int.Parse(time.Groups[3].Value));
        // Functions and statements are numbered from the next thousand in each class, not counted,
        // so only the variables are totalled.
        Assert.Contains("Totals: variables 3\r\n", output);
    }

    [Fact]
    public void Icon_file_bytes_become_App_icon()
    {
        // 40 bytes, so that the array runs over more than one line.
        var icon = Enumerable.Range(0, 40).Select(i => (byte)(i * 13)).ToArray();
        // i * 13 wraps in the byte cast, so i = 20 gives 260 - 256 = 4, and the bytes spread over
        // the whole range.
        var (dir, _) = Build(icon, "/$ICON=app.ico");
        Assert.Equal(icon, App_icon(dir));
    }

    [Fact]
    public void Missing_icon_file_is_reported_and_App_icon_is_empty()
    {
        var (dir, output) = Build(null, "/$ICON=app.ico");
        Assert.Contains("Icon file was not found", output);
        Assert.Empty(App_icon(dir));
    }
}
