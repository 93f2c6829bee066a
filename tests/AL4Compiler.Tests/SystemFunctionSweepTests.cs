/*
 * Compiles small programs that use system functions in both dot form and call form. Two build, run
 * and check printed values; the other three expect the checker's error, showing that a call form
 * refuses the same argument kinds its dot form refuses.
 */
namespace AL4Compiler.Tests;

/// <summary>
/// System functions in their dot and call forms on arrays and values of each kind: each program
/// is compiled as a user runs it, with /run.
/// </summary>
public class SystemFunctionSweepTests
{
    [Fact]
    public void Clear_and_append_of_a_number_on_array_parameters_build()
    {
        var output = Compiler.Run_program("Clear_param", """
            /*
            CLASS {Clear_param}, BYTES:
            FUN Main|_program:
                STR texts_list[]
                BYTE bytes_list[]
                texts_list[] << "s"
                Change_lists(texts_list[], bytes_list[])
                << texts_list[].Count " " bytes_list[].Count bytes_list[0] #NL .
            FUN Change_lists(STR Texts_list[], BYTE Bytes_list[]):
                CLEAR(Texts_list[])
                Bytes_list[] << 4 .
            END
            */
            """);
        // Trace: CLEAR through the parameter empties the caller's one-item texts_list, printing 0;
        // the appended 4 gives bytes_list a count of 1, and with no separator between count and
        // item the output reads 14.
        Assert.Contains("0 14\r\n", output);
    }

    [Fact]
    public void Insert_remove_and_find_of_an_int_value_on_a_byte_array_build()
    {
        var output = Compiler.Run_program("Byte_items", """
            /*
            CLASS {Byte_items}, BYTES:
            FUN Main|_program:
                INT int_value = 7
                BYTE bytes_list[]
                bytes_list[] << 9
                bytes_list[].Insert(0, int_value)
                << FIND(bytes_list[], int_value + 2) " "
                bytes_list[].Remove(int_value)
                << bytes_list[].Count bytes_list[0] #NL .
            END
            */
            """);
        // Trace: Insert puts 7 before 9, so FIND for 9 gives 1; Remove takes out the value 7,
        // leaving one item, 9, printed straight after the count as 19.
        Assert.Contains("1 19\r\n", output);
    }

    [Theory]
    [InlineData("SHIFTL(real_value, 1)", "SHIFTL")]
    [InlineData("PREV(text_value)", "PREV")]
    public void Call_forms_refuse_the_kinds_their_dot_forms_refuse(string call, string name)
    {
        // $$ makes {{call}} the interpolation, so single braces such as {Call_kinds} stay literal.
        var output = Compiler.Run_files([("Call_kinds.AL4", $$"""
            /*
            CLASS {Call_kinds}, SAFE:
            FUN Main|_program:
                REAL real_value = 2.5
                STR text_value = "abc"
                << {{call}} #NL .
            END
            */
            """)]);
        Assert.Contains($"ERROR {{Call_kinds}} 6: Name not defined: {name}", output);
        // The checker's refusal must come before any C# build is tried.
        Assert.DoesNotContain("Project generation failed", output);
    }

    [Fact]
    public void Call_forms_of_dynamic_array_functions_refuse_a_fixed_array()
    {
        // Change_items is never called from Main, yet the checker still refuses DELETE on its [*]
        // parameter, a fixed array.
        var output = Compiler.Run_files([("Call_fixed.AL4", """
            /*
            CLASS {Call_fixed}, SAFE:
            FUN Main|_program:
                << "x" .
            FUN Change_items(INT Items_list[*]):
                DELETE(Items_list[], 0) .
            END
            */
            """)]);
        Assert.Contains("ERROR {Call_fixed} 6: Applying method intended for a dynamic array to the fixed array", output);
    }

    [Fact]
    public void Index_call_form_refuses_the_variable_of_a_loop_over_a_range()
    {
        var output = Compiler.Run_files([("Index_range.AL4", """
            /*
            CLASS {Index_range}, SAFE:
            FUN Main|_program:
                FOR idx_val IN [5 TO 6]:
                    << INDEX(idx_val) " " ;
                << #NL .
            END
            */
            """)]);
        Assert.Contains("ERROR {Index_range} 5: Name not defined: INDEX", output);
        Assert.DoesNotContain("Project generation failed", output);
    }
}
