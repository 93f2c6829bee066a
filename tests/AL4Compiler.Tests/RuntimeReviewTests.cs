/*
 * Runs three small SAFE programs, each checking a runtime edge case: text search that does not
 * treat ß as ss, division of the lowest int by -1, and Delete with an index outside the array.
 */
namespace AL4Compiler.Tests;

/// <summary>
/// Runtime members that generated programs call, each reached by a program built and run with /run.
/// </summary>
public class RuntimeReviewTests
{
    [Fact]
    public void Find_matches_the_characters_as_written()
    {
        var output = Compiler.Run_program("Find_text", """
            /*
            CLASS {Find_text}, SAFE:
            FUN Main|_program:
                STR some_text = "straße"
                << some_text.Find("ss") " " some_text.Find("ße") #NL .
            END
            */
            """);
        // ß is one character, at index 4 of straße, so ss is not found and ße is.
        Assert.Contains("-1 4\r\n", output);
    }

    [Fact]
    public void Lowest_int_divided_by_minus_one_wraps_as_multiplication_does()
    {
        // -2147483647 minus 1 is the lowest 32-bit int; plain C# division of it by -1 throws
        // OverflowException, while the expected output is the wrapped quotient and a remainder of
        // 0.
        var output = Compiler.Run_program("Low_div", """
            /*
            CLASS {Low_div}, SAFE:
            FUN Main|_program:
                INT lowest_num = -2147483647
                lowest_num -= 1
                INT minus_one = -1
                << (lowest_num / minus_one) " " (lowest_num % minus_one) #NL .
            END
            */
            """);
        Assert.Contains("-2147483648 0\r\n", output);
    }

    [Fact]
    public void Delete_outside_an_array_of_values_changes_nothing()
    {
        var output = Compiler.Run_program("Del_values", """
            /*
            CLASS {Del_values}, SAFE:
            FUN Main|_program:
                STR names_list[]
                names_list[] << "ann"
                names_list[].Delete(5)
                REAL reals_list[]
                reals_list[] << 1.5
                reals_list[].Delete(-1)
                << names_list[].Count " " reals_list[].Count #NL .
            END
            */
            """);
        // Index 5 and index -1 both lie outside one-item arrays, so both counts stay 1.
        Assert.Contains("1 1\r\n", output);
    }
}
