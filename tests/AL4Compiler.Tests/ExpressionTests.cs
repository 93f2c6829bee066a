/*
 * Builds and runs small one-class programs through Compiler.Run_program, which adds /run, and
 * checks the printed line. The programs cover conversion of a string to a number, joining mixed
 * items into a STR, string constants made of joined items, the #DEL character code and unary
 * minus. Each expected text ends in \r\n, the line end that #NL prints in these runs.
 */
namespace AL4Compiler.Tests;

/// <summary>
/// Expressions as a user writes them: string conversions, concatenation and character codes, each
/// program built and run with /run.
/// </summary>
public class ExpressionTests
{
    [Fact]
    public void Int_of_a_string_with_a_minus_sign_is_negative()
    {
        var output = Compiler.Run_program("Minus_demo", """
            /*
            CLASS {Minus_demo}, SAFE:
            FUN Main|_program:
                STR num_text = "-7"
                << (num_text.Int * 2) #NL .
            END
            */
            """);
        // "-7".Int is -7, and -7 * 2 gives -14.
        Assert.Contains("-14\r\n", output);
    }

    [Fact]
    public void Concatenation_that_starts_with_a_string_converts_the_other_items()
    {
        var output = Compiler.Run_program("Join_demo", """
            /*
            CLASS {Join_demo}, SAFE:
            FUN Main|_program:
                INT five_val = 5
                STR joined_text = "n=" five_val " r=" 2.5 " " TRUE
                << joined_text #NL .
            END
            */
            """);
        // 5, 2.5 and TRUE are all turned into text, because the join begins with the string "n=".
        Assert.Contains("n=5 r=2.5 TRUE\r\n", output);
    }

    [Fact]
    public void Named_string_constant_joined_from_items_holds_them_all()
    {
        var output = Compiler.Run_program("Joined_const", """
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
        // JOINED_TEXT is HELLO_TEXT followed by " there", so the brackets enclose "hello there".
        Assert.Contains("[hello there]\r\n", output);
    }

    [Fact]
    public void Del_character_code_is_127()
    {
        var output = Compiler.Run_program("Del_demo", """
            /*
            CLASS {Del_demo}, SAFE:
            FUN Main|_program:
                STR del_text = #DEL
                << (del_text == #127).S #NL .
            END
            */
            """);
        // #DEL and #127 must give the same one-character string, so the comparison prints TRUE.
        Assert.Contains("TRUE\r\n", output);
    }

    [Fact]
    public void Minus_before_a_negative_operand_negates_it()
    {
        var output = Compiler.Run_program("Neg_forms", """
            /*
            CLASS {Neg_forms}, SAFE:
            CONST INT:
                MINUS_FIVE = -5 .
            FUN Main|_program:
                INT minus_seven = -7
                << (-MINUS_FIVE) " " (-(-minus_seven)) " " minus_seven #NL .
            END
            */
            """);
        // -MINUS_FIVE is -(-5) = 5; -(-minus_seven) is -(-(-7)) = -7; minus_seven alone is -7.
        Assert.Contains("5 -7 -7\r\n", output);
    }
}
