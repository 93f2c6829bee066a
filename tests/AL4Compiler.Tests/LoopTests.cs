/*
 * Each test writes one AL/4 program and builds it with Compiler.Run_files or Compiler.Run_program,
 * both of which add /run. It then looks for the expected printed text in the combined output,
 * which holds both standard output and standard error.
 */
namespace AL4Compiler.Tests;

/// <summary>
/// Loops as the generated program runs them: partial and whole UNROLL, a slice handed to an inlined
/// FUN, a DOWNTO range and a range over an array.
/// </summary>
public class LoopTests
{
    [Fact]
    public void Partial_unroll_visits_each_value_and_item_once_in_order()
    {
        // None of the three counts divides evenly by its factor, so every loop has values left
        // after its last full group. The range 1 to 6 against UNROLL(4) leaves 2, the range 9 down
        // to 3 is 7 values against UNROLL(2) and leaves 1, and the 10 list items against UNROLL(4)
        // leave 2.
        var output = Compiler.Run_files([("Probe_unroll.AL4", """
            /*
            CLASS {Probe_unroll}, BAD:
            FUN Main|_program:
                FOR i IN [1 TO 6], UNROLL(4):
                    << i " " ;
                << #NL
                FOR j IN [9 DOWNTO 3], UNROLL(2):
                    << j " " ;
                << #NL
                INT num_list[]
                FOR k IN [1 TO 10]:
                    num_list[] << k ;
                FOR num_item IN num_list[], UNROLL(4):
                    << num_item " " ;
                << #NL
                .
            END
            */
            """)]);
        // Line ends are turned into \n, so the three printed lines can be matched as one string
        // whatever ending the program writes.
        Assert.Contains("1 2 3 4 5 6 \n9 8 7 6 5 4 3 \n1 2 3 4 5 6 7 8 9 10 \n", output.Replace("\r\n", "\n"));
    }

    [Fact]
    public void Slice_passed_to_an_inlined_fun_is_changed_in_place()
    {
        // Double_items gets only items 1 and 2 of the four-item field, indexed from 0 inside the
        // function, and writes back through them.
        var output = Compiler.Run_files([("Slice_inline.AL4", """
            /*
            CLASS {Slice_inline}, BAD:
            INT fixed_numbers[4]
            METHOD Run_slice:
                fixed_numbers[1] = 5
                fixed_numbers[2] = 6
                Double_items(fixed_numbers[1 TO 2])
                << "after=" fixed_numbers[1] " " fixed_numbers[2] #NL .
            FUN Double_items(INT Numbers_list[*]):
                FOR idx_val IN [0 TO Numbers_list[].Count - 1]:
                    Numbers_list[idx_val] = Numbers_list[idx_val] * 2 ;
                .
            FUN Make_inline ==> {Slice_inline}, NEW:
                RESULT = {Slice_inline} .
            FUN Main|_program:
                {Slice_inline} temp_obj = Make_inline
                temp_obj.Run_slice
                .
            END
            */
            """)]);
        // 5 and 6 doubled give 10 and 12, read back from fixed_numbers itself after the call, so
        // the slice was not a copy.
        Assert.Contains("after=10 12", output);
    }

    [Fact]
    public void A_DOWNTO_loop_runs_down_to_a_constant_minus_one()
    {
        // Both ends of a DOWNTO range are visited, and the lower end comes from a negative
        // constant.
        var output = Compiler.Run_program("Down_probe", """
            /*
            CLASS {Down_probe}, BAD:
            CONST INT:
                MINUS_ONE = -1 .
            FUN Main|_program:
                FOR idx_val IN [2 DOWNTO MINUS_ONE]:
                    << idx_val " " ;
                << "end" #NL .
            END
            */
            """);
        // From 2 down to MINUS_ONE the loop visits four values: 2, 1, 0 and -1.
        Assert.Contains("2 1 0 -1 end\r\n", output);
    }

    [Fact]
    public void An_upward_range_over_an_array_stops_at_its_last_item()
    {
        // num_list holds 10, 20 and 30 at indexes 0 to 2. The range 1 TO 5 asks for three indexes
        // past the last one, so only indexes 1 and 2 are visited.
        var output = Compiler.Run_program("Range_up", """
            /*
            CLASS {Range_up}, BAD:
            FUN Main|_program:
                INT num_list[]
                FOR k IN [1 TO 3]:
                    num_list[] << k * 10 ;
                FOR num_item IN num_list[1 TO 5]:
                    << num_item " " ;
                << "end" #NL .
            END
            */
            """);
        Assert.Contains("20 30 end\r\n", output);
    }

    [Fact]
    public void An_UNROLL_without_factor_over_more_than_1024_values_runs_as_a_plain_loop()
    {
        // 2000 values are more than 1024, so this UNROLL without a factor is run as a plain loop.
        var output = Compiler.Run_program("Unroll_all", """
            /*
            CLASS {Unroll_all}, BAD:
            FUN Main|_program:
                INT total_sum = 0
                FOR idx_val IN [1 TO 2000], UNROLL:
                    total_sum = total_sum + idx_val ;
                << "total_sum=" total_sum #NL .
            END
            */
            """);
        // The sum of 1 to 2000 is 2000 * 2001 / 2 = 2001000.
        Assert.Contains("total_sum=2001000\r\n", output);
    }
}
