/*
 * Each test builds a one-class program with Compiler.Run_program and looks either for what the
 * running program printed or for an ERROR line naming the class and a source line. The last test
 * passes /debug as an extra option.
 */
namespace AL4Compiler.Tests;

/// <summary>
/// Function and field modifiers (PUSH/POP, STORE, ABANDONED, RESTRICT, TRAP), built and run with /run.
/// </summary>
public class ModifierTests
{
    [Fact]
    public void A_call_of_a_PUSH_method_or_a_setter_is_undone_after_the_block()
    {
        // Enter_level(5) copies level_field (0) into saved_field and sets level_field to 5. After
        // the block, Leave_level copies saved_field (0) back into level_field. The Set_saved(7)
        // block likewise leaves saved_field at 0 again.
        var output = Compiler.Run_program("Push_call", """
            /*
            CLASS {Push_call}, BAD:
            INT level_field
            INT saved_field
            METHOD Set_saved(INT New_saved), SETTER FOR saved_field:
                saved_field = New_saved .
            METHOD Enter_level(INT New_level), PUSH:
                saved_field = level_field
                level_field = New_level .
            METHOD Leave_level, POP(Enter_level):
                level_field = saved_field .
            FUN Main|_program:
                {Push_call} temp_obj = {Push_call}
                PUSH temp_obj.Enter_level(5):
                    << "in " temp_obj.level_field #NL ;
                PUSH temp_obj.Set_saved(7):
                    << "set " temp_obj.saved_field #NL ;
                << "after " temp_obj.level_field temp_obj.saved_field #NL .
            END
            */
            """);
        // The two fields are printed with no separator, so "after 00" is level_field 0 followed by
        // saved_field 0.
        Assert.Contains("in 5\r\nset 7\r\nafter 00\r\n", output);
    }

    [Fact]
    public void A_POP_method_may_be_called_in_a_PUSH_statement_header()
    {
        // The argument is worked out before the push. Leave_level sets level_field from 3 to
        // saved_field (0) and returns 0, so Enter_level gets 1. It stores 0 in saved_field and
        // sets level_field to 1, and the POP after the block sets level_field back to 0.
        var output = Compiler.Run_program("Pop_call", """
            /*
            CLASS {Pop_call}, BAD:
            INT level_field
            INT saved_field
            METHOD Enter_level(INT New_level), PUSH:
                saved_field = level_field
                level_field = New_level .
            METHOD Leave_level ==> INT, POP(Enter_level):
                level_field = saved_field
                RESULT = level_field .
            METHOD Show_push:
                level_field = 3
                PUSH Enter_level(Leave_level + 1):
                    << "in " level_field #NL ;
                << "after " level_field #NL .
            FUN Main|_program:
                {Pop_call} temp_obj = {Pop_call}
                temp_obj.Show_push .
            END
            */
            """);
        Assert.Contains("in 1\r\nafter 0\r\n", output);
    }

    [Fact]
    public void A_STORE_method_without_parameters_gets_its_stored_value()
    {
        // Counter_value starts at 10 and keeps its value from one call to the next, so the three
        // calls return 11, 12 and 13.
        var output = Compiler.Run_program("Store_call", """
            /*
            CLASS {Store_call}, BAD:
            METHOD Next_number ==> INT, STORE(Counter_value = 10):
                Counter_value = Counter_value + 1
                RESULT = Counter_value .
            METHOD Run_numbers:
                FOR idx_value IN [1 TO 3]:
                    << Next_number " " ;
                .
            FUN Main|_program:
                {Store_call} temp_obj = {Store_call}
                temp_obj.Run_numbers .
            END
            */
            """);
        Assert.Contains("11 12 13 ", output);
    }

    [Fact]
    public void Calling_an_ABANDONED_function_is_an_error()
    {
        var output = Compiler.Run_program("Gone_call", """
            /*
            CLASS {Gone_call}, BAD:
            FUN Main|_program:
                Gone_show .
            FUN Gone_show, ABANDONED('New_show'):
                << "gone" .
            FUN New_show:
                << "new" .
            END
            */
            """);
        Assert.Contains("ERROR {Gone_call} 4: Function Gone_show is abandoned, use instead: New_show", output);
    }

    [Fact]
    public void A_restriction_after_a_satisfied_OR_alternative_is_still_checked()
    {
        var output = Compiler.Run_program("Or_probe", """
            /*
            CLASS {Or_probe}, BAD:
            FUN Show_level(INT Level_num, INT Other_num),
                RESTRICT Level_num IN [1, 2], OR IN [5, 6], RESTRICT Other_num IN [1]:
                << Level_num " " Other_num #NL .
            FUN Main|_program:
                Show_level(1, 7) .
            END
            */
            """);
        Assert.Contains("ERROR {Or_probe} 7: Restriction is not satisfied for a parameter:  Other_num IN [1]", output);
    }

    [Fact]
    public void A_read_trap_of_an_object_field_is_built_when_debugging()
    {
        // Show_other first writes Other_field_, which adds 1000 through Write_other, and then
        // reads it, which adds 10 through Read_other. That gives the 1010 that is printed.
        var output = Compiler.Run_program("Trap_class", """
            /*
            CLASS {Trap_class}, BAD:
            {Trap_class} Other_field_, TRAP(Read_other, Write_other)
            INT Reads_count
            METHOD Read_other, TRAP:
                Reads_count = Reads_count + 10 .
            METHOD Write_other({Trap_class} Dummy_other), TRAP:
                Reads_count = Reads_count + 1000 .
            METHOD Show_other:
                Other_field_ = THIS
                {Trap_class} other_object = Other_field_
                << other_object.Reads_count #NL .
            FUN Main|_program:
                {Trap_class} temp_obj = {Trap_class}
                temp_obj.Show_other .
            END
            */
            """, "/debug");
        Assert.Contains("1010\r\n", output);
    }
}
