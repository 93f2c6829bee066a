namespace AL4Compiler.Tests;

/// <summary>
/// Loops as the generated program runs them: partial UNROLL, a slice handed to an inlined FUN, and
/// a DOWNTO range.
/// </summary>
public class LoopTests
{
    [Fact]
    public void Partial_unroll_visits_each_value_and_item_once_in_order()
    {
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
        Assert.Contains("1 2 3 4 5 6 \n9 8 7 6 5 4 3 \n1 2 3 4 5 6 7 8 9 10 \n", output.Replace("\r\n", "\n"));
    }

    [Fact]
    public void Slice_passed_to_an_inlined_fun_is_changed_in_place()
    {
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
        Assert.Contains("after=10 12", output);
    }

    [Fact]
    public void A_DOWNTO_loop_runs_down_to_a_constant_minus_one()
    {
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
        Assert.Contains("2 1 0 -1 end\r\n", output);
    }
}
