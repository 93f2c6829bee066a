namespace AL4Compiler.Tests;

/// <summary>
/// Constant arrays: their items are read back from the source one after another on one line.
/// </summary>
public class ConstantTests
{
    [Fact]
    public void Str_and_bool_constant_arrays_are_read_with_a_variable_index()
    {
        var output = Compiler.Run_files([("Const_demo.AL4", """
            /*
            CLASS {Const_demo}, SAFE:
            CONST STR:
                NAMES_LIST[*] = ["one", "two", "three"] .
            CONST BOOL:
                FLAGS_LIST[*] = [TRUE, FALSE] .
            FUN Main|_program:
                FOR idx_val IN [0 TO 2]:
                    << NAMES_LIST[idx_val] " " FLAGS_LIST[idx_val].S " " ;
                .
            END
            */
            """)]);
        // Each item is longer than the one before it; an index past the array reads FALSE.
        Assert.Contains("one TRUE two FALSE three FALSE ", output);
    }
}
