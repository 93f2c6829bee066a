namespace AL4Compiler.Tests;

/// <summary>
/// Expressions as a user writes them: string conversions, concatenation and character codes, each
/// program built and run with /run.
/// </summary>
public class ExpressionTests
{
    static string Run(string name, string source)
    {
        var dir = Compiler.Program(($"{name}.AL4", source));
        return Compiler.Run(dir, [Compiler.Source(dir, $"{name}.AL4"), "/run"]).Out;
    }

    [Fact]
    public void Int_of_a_string_with_a_minus_sign_is_negative()
    {
        var output = Run("Minus_demo", """
            /*
            CLASS {Minus_demo}, SAFE:
            FUN Main|_program:
                STR num_text = "-7"
                << (num_text.Int * 2) #NL .
            END
            */
            """);
        Assert.Contains("-14\r\n", output);
    }

    [Fact]
    public void Concatenation_that_starts_with_a_string_converts_the_other_items()
    {
        var output = Run("Join_demo", """
            /*
            CLASS {Join_demo}, SAFE:
            FUN Main|_program:
                INT five_val = 5
                STR joined_text = "n=" five_val " r=" 2.5 " " TRUE
                << joined_text #NL .
            END
            */
            """);
        Assert.Contains("n=5 r=2.5 TRUE\r\n", output);
    }

    [Fact]
    public void Named_string_constant_joined_from_items_holds_them_all()
    {
        var output = Run("Joined_const", """
            /*
            CLASS {Joined_const}, SAFE:
            CONST STR:
                HELLO_TEXT = "hello"
                JOINED_TEXT = HELLO_TEXT " there" .
            FUN Main|_program:
                << "[" JOINED_TEXT "]" #NL .
            END
            */
            """);
        Assert.Contains("[hello there]\r\n", output);
    }

    [Fact]
    public void Del_character_code_is_127()
    {
        var output = Run("Del_demo", """
            /*
            CLASS {Del_demo}, SAFE:
            FUN Main|_program:
                STR del_text = #DEL
                << (del_text == #127).S #NL .
            END
            */
            """);
        Assert.Contains("TRUE\r\n", output);
    }
}
