/*
 * Runs two programs with /run. One checks that PUSH sets an object's field only for the length of
 * its block and puts the old value back after it. The other checks that a parameter whose type
 * list starts with a class accepts both an object and an INT, and that it picks the matching CASE
 * branch for each.
 */
namespace AL4Compiler.Tests;

/// <summary>
/// Statements of functions and methods, built and run with /run.
/// </summary>
public class FunctionTests
{
    [Fact]
    public void A_field_is_pushed_and_restored_after_the_block()
    {
        var output = Compiler.Run_files([("Push_field.AL4", """
            /*
            CLASS {Push_field}, BAD:
            INT Level_field
            FUN Main|_program:
                {Push_field} temp_obj = {Push_field}
                temp_obj.Level_field = 1
                PUSH temp_obj.Level_field = 5:
                    << "in " temp_obj.Level_field #NL ;
                << "after " temp_obj.Level_field #NL .
            END
            */
            """)]);
        // The field is 1 before PUSH, 5 inside the block and 1 again after it.
        Assert.Contains("in 5\r\nafter 1\r\n", output);
    }

    [Fact]
    public void A_parameter_overloaded_by_types_may_list_a_class_first()
    {
        var output = Compiler.Run_files([("Over_first.AL4", """
            /*
            CLASS {Over_first}, BAD:
            FUN Main|_program:
                {Over_first} temp_obj = {Over_first}
                Show_value(temp_obj)
                Show_value(5) .
            FUN Show_value({{Over_first},INT} Some_value):
                CASE ? {{1/{Over_first}}}: << "obj "
                {{2/INT}}: << "int " ;
                .
            END
            */
            """)]);
        // The call with the object takes the {Over_first} branch, and the call with 5 takes the
        // INT branch.
        Assert.Contains("obj int ", output);
    }
}
