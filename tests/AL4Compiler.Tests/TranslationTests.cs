namespace AL4Compiler.Tests;

/// <summary>
/// National keywords. The dictionary Keywords_XX.txt is found through the compiler's start folder:
/// without a Compiler_language.cfg beside the compiler, its language folder is the parent. So these
/// tests run a copy of the built compiler and put their dictionaries one folder above it, each
/// test with its own language.
/// </summary>
public class TranslationTests
{
    static readonly Lazy<string> Copy = new(Compiler.Copy_of_compiler);

    static string Dictionary(string lang, string lines)
    {
        var path = Path.Combine(Path.GetDirectoryName(Copy.Value)!, $"Keywords_{lang}.txt");
        File.WriteAllText(path, lines.Replace("\n", "\r\n"));
        return path;
    }

    /// <summary>Compiles Hello_world.AL4 in a fresh folder with the copied compiler; Dir is that folder.</summary>
    static (string Out, string Dir) Compile(string source)
    {
        var dir = Compiler.Program(("Hello_world.AL4", source));
        return (Compiler.Run_in(Copy.Value, dir, null, Compiler.Source(dir, "Hello_world.AL4")).Out, dir);
    }

    static string Generated(string dir) => File.ReadAllText(Path.Combine(dir, "Compiled", "C_Hello_world.cs"));

    [Fact]
    public void A_class_in_national_keywords_compiles_as_the_same_class_in_canonical_keywords()
    {
        // A variant (FUNK|FUNKTION), a keyword of two words and one with a special symbol, which
        // is not taken from the start of a longer word (GANZ-ZAHLEN_WERT).
        var dictionary = Dictionary("DE", "CLASS=KLASSE\nUNTESTED=UNGETESTET\nFUN=FUNK|FUNKTION\nINT=GANZ-ZAHL\n" +
            "FOR=FÜR\nTO=BIS ZU\nCASE=FALL\nELSE=SONST\nEND=ENDE\n");
        var national = Compile("""
            ['DE']
            KLASSE {Hello_world}, UNGETESTET:
            CONST GANZ-ZAHL:
              GANZ|_FUENF = 5
              ZAHLEN_WERT = 3 .
            FUNKTION Main|_program:
              GANZ-ZAHL k|_counter = GANZ-ZAHLEN_WERT
              FÜR i IN [0 BIS ZU 3]:
                 k = k + i ;
              FALL k > 3 ? << "big" // FALL
              SONST << "small" ;
              .
            ENDE
            """);
        // The blank first line keeps the line numbers of the two classes alike.
        var canonical = Compile("""

            CLASS {Hello_world}, UNTESTED:
            CONST INT:
              GANZ|_FUENF = 5
              ZAHLEN_WERT = 3 .
            FUN Main|_program:
              INT k|_counter = GANZ-ZAHLEN_WERT
              FOR i IN [0 TO 3]:
                 k = k + i ;
              CASE k > 3 ? << "big"
              ELSE << "small" ;
              .
            END
            """);
        Assert.Equal(Generated(canonical.Dir), Generated(national.Dir));
        // A keyword the dictionary has no word for is added to it for a translator.
        Assert.Contains("BASE=", File.ReadAllLines(dictionary));
    }

    [Fact]
    public void A_string_holding_a_national_keyword_is_not_translated()
    {
        Dictionary("DS", "CLASS=KLASSE\nFUN=FUNKTION\nCASE=FALL\nELSE=SONST\nEND=ENDE\n");
        var r = Compile("['DS']\nKLASSE {Hello_world}:\nFUNKTION Main|_program:\n  << \"FALL SONST\"\n  .\nENDE\n");
        Assert.Contains("Write(\"FALL SONST\")", Generated(r.Dir));
    }

    [Fact]
    public void A_national_word_given_to_two_keywords_is_reported()
    {
        Dictionary("DD", "CLASS=KLASSE\nCASE=FALL\nFOR=FALL\n");
        var r = Compile("[language='DD']\nKLASSE {Hello_world}:\nEND\n");
        Assert.Contains("National keyword FALL is given to more than one keyword: CASE, FOR", r.Out);
    }

    [Fact]
    public void A_language_without_a_dictionary_is_reported()
    {
        var r = Compile("['QQ']\nCLASS {Hello_world}:\nEND\n");
        Assert.Contains("No dictionary of keywords for language 'QQ'", r.Out);
        Assert.Contains("FAILED", r.Out);
    }
}
