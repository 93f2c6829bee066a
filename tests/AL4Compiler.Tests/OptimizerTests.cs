namespace AL4Compiler.Tests;

/// <summary>
/// Rewrites of the optimizer leave what the program prints as it is without them.
/// </summary>
public class OptimizerTests
{
    [Fact]
    public void An_inlined_fun_reads_the_field_value_passed_before_its_body_changes_it()
    {
        var output = Compiler.Run_files([("Field_arg.AL4", """
            /*
            CLASS {Field_arg}, BAD:
            INT Level_field
            FUN Change_then_show({Field_arg} Target_obj, INT Amount_val):
                Target_obj.Level_field = 100
                << Amount_val " " Target_obj.Level_field #NL .
            FUN Main|_program:
                {Field_arg} temp_some = {Field_arg}
                temp_some.Level_field = 7
                Change_then_show(temp_some, temp_some.Level_field) .
            END
            */
            """)]);
        Assert.Contains("7 100\r\n", output);
    }

    [Fact]
    public void A_dead_store_of_a_fun_that_changes_a_field_still_calls_it()
    {
        var output = Compiler.Run_files([("Dead_store.AL4", """
            /*
            CLASS {Dead_store}, BAD:
            INT Level_field
            FUN Set_level({Dead_store} Target_obj, INT Amount_val) ==> INT:
                Target_obj.Level_field = Amount_val
                RESULT = Amount_val .
            FUN Main|_program:
                {Dead_store} temp_some = {Dead_store}
                INT dead_val = 0
                dead_val = Set_level(temp_some, 4)
                dead_val = 5
                << dead_val " " temp_some.Level_field #NL .
            END
            */
            """)]);
        Assert.Contains("5 4\r\n", output);
    }

    [Fact]
    public void A_real_variable_given_an_int_keeps_real_arithmetic_when_its_assignments_are_joined()
    {
        var output = Compiler.Run_program("Fold_demo", """
            /*
            CLASS {Fold_demo}, BAD:
            FUN Main|_program:
                INT count_num = 100000
                REAL total_value = count_num
                total_value = total_value * count_num
                << "total=" total_value #NL .
            END
            */
            """);
        Assert.Contains("V4 1,", output);
        Assert.Contains("total=10000000000\r\n", output);
    }
}
