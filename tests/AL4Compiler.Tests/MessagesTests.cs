/*
 * Checks the message log Compiled/Compiler_messages.html and the translation of messages. The log
 * tests compile a source holding a mistake or a warning and read the HTML. The translation tests
 * use their own compiler copy from Compiler_copy, whose Compiler_language.cfg names the language
 * Xx and whose Messages_Xx.txt holds tab-separated lines. Run_copy then compiles a one-line class
 * whose name is too short, which gives the error Error_text. The options /!loc and /!uloc turn off
 * translating and the saving of untranslated messages.
 */
namespace AL4Compiler.Tests;

/// <summary>
/// Compiler_messages.html and the localised messages (Compiler_language.cfg).
/// </summary>
public class MessagesTests
{
    /// <summary>
    /// The error given for class {Hello}; Translated is its Xx form. A Messages_Xx.txt line made of
    /// "E", a tab, Error_text, a tab and Translated maps one to the other.
    /// </summary>
    const string Error_text = "Full name length must exceed 7 characters: {Hello}";
    const string Translated = "Der volle Name muss mehr als 7 Zeichen haben: {Hello}";

    static string Log(string dir) => File.ReadAllText(Path.Combine(dir, "Compiled", "Compiler_messages.html"));

    [Fact]
    public void An_error_is_logged_escaped_in_its_colour()
    {
        var dir = Compiler.Program(("Hello_world.AL4", "CLASS {Hello_world}\n"));
        // The Compiled folder is made before the run, and the log is read from it afterwards.
        Directory.CreateDirectory(Path.Combine(dir, "Compiled"));
        Compiler.Run(dir, Compiler.Source(dir, "Hello_world.AL4"));
        var html = Log(dir);
        // The error is written in its colour, and the < of the source marker comes out escaped as
        // &lt;.
        Assert.Contains("color:#FFFF00", html);
        Assert.Contains("[E]ERROR", html);
        Assert.Contains("Waiting for :", html);
        Assert.Contains("1: &lt;------", html);
    }

    [Fact]
    public void A_warning_without_errors_is_logged()
    {
        var dir = Compiler.Program(("Greeter.AL4",
            "Demo program\n/*\nCLASS {Greeter|_demo}:\n\nFUN Main|_program, STATIC, STATIC:\n  << \"Hello\" .\nEND\n*/\n"));
        Directory.CreateDirectory(Path.Combine(dir, "Compiled"));
        Compiler.Run(dir, Compiler.Source(dir, "Greeter.AL4"));
        var html = Log(dir);
        Assert.Contains("[W]WARNING", html);
        // The second STATIC on Main gives a warning, and the quotes around it are written as &#39;
        // in the HTML.
        Assert.Contains("Duplicating modifier &#39;STATIC&#39;", html);
    }

    [Fact]
    public void A_translated_error_comes_out_translated()
    {
        var c = Compiler_copy("E\t" + Error_text + "\t" + Translated);
        var output = Run_copy(c);
        Assert.Contains(Translated, output);
        Assert.DoesNotContain(Error_text, output);
    }

    [Fact]
    public void With_not_localize_the_error_comes_out_as_written()
    {
        var c = Compiler_copy("E\t" + Error_text + "\t" + Translated);
        var output = Run_copy(c, "/!loc");
        Assert.Contains(Error_text, output);
        Assert.DoesNotContain(Translated, output);
    }

    [Fact]
    public void An_untranslated_error_is_saved_for_the_translator()
    {
        var c = Compiler_copy();
        Run_copy(c);
        // With no translation listed in Messages_Xx.txt, the error is saved to Untranslated_Xx.txt
        // in the compiler's own folder as "E", a tab and the text.
        Assert.Contains("E\t" + Error_text, File.ReadAllLines(Path.Combine(c, "Untranslated_Xx.txt")));
    }

    [Fact]
    public void With_not_write_unlocalized_nothing_is_saved()
    {
        var c = Compiler_copy();
        Run_copy(c, "/!uloc");
        // With /!uloc, Untranslated_Xx.txt is not written at all.
        Assert.False(File.Exists(Path.Combine(c, "Untranslated_Xx.txt")));
    }

    /// <summary>
    /// A copy of the built compiler in a fresh folder, so that its Compiler_language.cfg (language
    /// Xx) and Messages_Xx.txt (the given lines) reach no other test.
    /// </summary>
    static string Compiler_copy(params string[] messages)
    {
        var c = Compiler.Copy_of_compiler();
        File.WriteAllText(Path.Combine(c, "Compiler_language.cfg"), "# languages\nXx\n");
        File.WriteAllLines(Path.Combine(c, "Messages_Xx.txt"), messages);
        return c;
    }

    /// <summary>
    /// Compiles a program with the one error Error_text by the compiler copy in folder c.
    /// </summary>
    static string Run_copy(string c, params string[] options)
    {
        var dir = Compiler.Program(("Hello.AL4", "CLASS {Hello}:\n"));
        // The options come first on the command line and the quoted source path last.
        return Compiler.Run_in(c, dir, null, options.Append(Compiler.Source(dir, "Hello.AL4")).ToArray()).Out;
    }
}
