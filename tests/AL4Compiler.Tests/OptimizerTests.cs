/*
 * Each test runs a program whose output would differ if an optimizer rewrite changed its meaning.
 * The cases are: inlining a FUN whose body writes a field that was also passed as an argument;
 * dropping a store whose FUN changes a field; joining the assignments of a REAL first set from an
 * INT; inlining calls whose argument has side effects; and passing a slice of a field array to a
 * FUN of another class. The expected lines are traced from the source as written.
 */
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
        // Amount_val was read as 7 at the call; the body then sets the field to 100, so the line
        // shows 7 and 100.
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
        // The 4 stored from Set_level is overwritten by 5, but Set_level must still run, which
        // leaves Level_field at 4.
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
        // Computed as a REAL, 100000 * 100000 prints as 10000000000.
        Assert.Contains("total=10000000000\r\n", output);
    }

    [Fact]
    public void An_argument_with_side_effects_runs_once_when_its_call_is_inlined()
    {
        var output = Compiler.Run_program("Side_effect", """
            /*
            CLASS {Side_effect}, BAD:
            INT Level_field
            FUN Sum_twice(INT Some_value) ==> INT:
                RESULT = Some_value + Some_value .
            FUN Ignore_value(INT Some_value) ==> INT:
                RESULT = 4 .
            METHOD Next_number ==> INT:
                Level_field = Level_field + 1
                RESULT = Level_field .
            METHOD Show_method:
                Level_field = 10
                INT sum_value = Sum_twice(Next_number)
                << sum_value " " Level_field #NL
                INT other_value = Ignore_value(Next_number)
                << other_value " " Level_field #NL .
            FUN Main|_program:
                {Side_effect} temp_obj = {Side_effect}
                temp_obj.Show_method .
            END
            */
            """);
        // Level_field starts at 10. Next_number runs once for each call: Sum_twice gets 11 and
        // returns 22. Ignore_value still makes the call, so the field becomes 12 while 4 is
        // returned.
        Assert.Contains("22 11\r\n4 12\r\n", output);
    }

    [Fact]
    public void A_function_given_a_slice_of_a_field_is_not_inlined_and_sums_it()
    {
        var output = Compiler.Run_files([("Slice_user.AL4", """
            /*
            CLASS {Slice_user}, BAD:
            IMPORT: {Pair_helper}.
            INT fix_nums[4]
            FUN Show_sum({Slice_user} Some_user):
                INT total_val = 0
                total_val = {Pair_helper}.Sum_items(Some_user.fix_nums[1 TO 2])
                << total_val #NL .
            FUN Make_user ==> {Slice_user}, NEW:
                RESULT = {Slice_user} .
            FUN Main|_program:
                {Slice_user} temp_user = Make_user
                temp_user.fix_nums[1] = 2
                temp_user.fix_nums[2] = 3
                Show_sum(temp_user) .
            END
            */
            """), ("Pair_helper.AL4", """
            /*
            CLASS {Pair_helper}, BAD:
            FUN Sum_items(INT Items_list[*]) ==> INT:
                CASE Items_list[].Count == 0 ? ==> ;
                FOR idx_val IN [0 TO Items_list[].Count - 1]:
                    RESULT += Items_list[idx_val] ;
                .
            END
            */
            """)]);
        // fix_nums[1 TO 2] holds 2 and 3, which sum to 5.
        Assert.Contains("5\r\n", output);
        // The run's output must not contain the text EXCEPTION.
        Assert.DoesNotContain("EXCEPTION", output);
    }
}
