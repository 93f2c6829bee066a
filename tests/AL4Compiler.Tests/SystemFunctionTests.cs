namespace AL4Compiler.Tests;

/// <summary>
/// System functions and array operations that generated programs call in the runtime: each
/// program is built and run with /run.
/// </summary>
public class SystemFunctionTests
{
    [Fact]
    public void Hex_index_swap_rotations_and_substring_comparisons()
    {
        var output = Compiler.Run_program("Sys_demo", """
            /*
            CLASS {Sys_demo}, SAFE:
            FUN Main|_program:
                << HEX(255, 4) #NL
                STR names_list[]
                names_list[] << "ann"
                names_list[] << "bob"
                SWAP(names_list[], 0, 1)
                FOR name_item IN names_list[]:
                    << INDEX(name_item) ":" name_item " " ;
                << #NL
                Show_rotations .
            FUN Show_rotations:
                INT minus_two = -2
                INT high_bit = 0x80000000
                << minus_two.RotateL(1) " " high_bit.RotateL(1) " "
                << high_bit.RotateR(1) #NL
                STR capital_text = "B"
                << (capital_text < "a").S " " (capital_text[0 TO 0] < "a").S #NL .
            END
            */
            """);
        // The call forms INDEX() and SWAP() work as the dot forms do; the part that wraps round
        // is shifted without sign; a substring compares as the same text compares as a whole
        // string.
        Assert.Contains("00FF\r\n0:bob 1:ann \r\n-3 1 1073741824\r\nFALSE FALSE\r\n", output);
    }

    [Fact]
    public void Delete_swap_on_a_fixed_array_and_changes_to_an_array_parameter()
    {
        var output = Compiler.Run_program("Array_ops", """
            /*
            CLASS {Array_ops}, BYTES:
            INT fixed_numbers[2]
            METHOD Swap_fixed:
                fixed_numbers[0] = 1
                fixed_numbers[1] = 2
                fixed_numbers[].Swap(0, 1)
                << fixed_numbers[0] " " fixed_numbers[1] #NL .
            FUN Delete_items:
                REAL reals_list[]
                reals_list[] << 1.5
                reals_list[] << 2.5
                reals_list[].Delete(0)
                BOOL flags_list[]
                flags_list[] << TRUE
                flags_list[] << FALSE
                flags_list[].Delete(0)
                Delete_bytes(reals_list[], flags_list[]) .
            FUN Delete_bytes(REAL Reals_list[], BOOL Flags_list[]):
                BYTE bytes_list[]
                bytes_list[] << 3
                bytes_list[] << 4
                bytes_list[].Delete(0)
                << Reals_list[].Count " " Reals_list[0] " " Flags_list[].Count " "
                << Flags_list[0].S " " bytes_list[].Count " " bytes_list[0] #NL .
            FUN Find_seven(INT Numbers_list[]) ==> INT:
                Numbers_list[] << 5
                RESULT = Numbers_list[].Find(7)
                Numbers_list[].Delete(0) .
            FUN Make_ops ==> {Array_ops}, NEW:
                RESULT = {Array_ops} .
            FUN Main|_program:
                {Array_ops} temp_ops = Make_ops
                temp_ops.Swap_fixed
                Delete_items
                INT numbers_list[]
                numbers_list[] << 6
                numbers_list[] << 7
                << Find_seven(numbers_list[]) " " numbers_list[1] #NL .
            END
            */
            """);
        // Delete(0) leaves the second item; the caller's array is the one the parameter found in,
        // appended to and deleted from (a call that ends its function with " .").
        Assert.Contains("2 1\r\n1 2.5 1 FALSE 1 4\r\n1 5\r\n", output);
    }
}
