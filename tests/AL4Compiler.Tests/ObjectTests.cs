/*
 * Runs programs with /$REPORT_LEAKS that create objects, either of a small class {Plain_item} or
 * of their own class, and then pass, store and return them. The tests check the printed values
 * and, in two of them, the leak report line after the run.
 */
namespace AL4Compiler.Tests;

/// <summary>
/// Classes and objects: NONE passed to a function and objects returned by a method, built and
/// run with /run.
/// </summary>
public class ObjectTests
{
    /// <summary>
    /// A class with one INT field and no functions, imported by the first two tests; the Item_value
    /// of a new object reads 0.
    /// </summary>
    const string Item = """
        /*
        CLASS {Plain_item}, SAFE:
        INT Item_value
        END
        */
        """;

    [Fact]
    public void A_call_given_NONE_is_built()
    {
        var output = Compiler.Run_files([("None_user.AL4", """
            /*
            CLASS {None_user}, SAFE:
            IMPORT: {Plain_item}.
            FUN Main|_program:
                {Plain_item} temp_item = {Plain_item}
                Check_item(NONE)
                Check_item(temp_item) .
            FUN Check_item({Plain_item} Some_item):
                CASE Some_item == NONE ? << "none " ;
                << Some_item.Item_value " " .
            END
            */
            """), ("Plain_item.AL4", Item)], "/$REPORT_LEAKS");
        // The NONE call prints "none " and then its Item_value, which prints 0 here; the second
        // call prints the new object's 0.
        Assert.Contains("none 0 0 ", output);
    }

    [Fact]
    public void An_object_returned_by_a_method_kept_in_a_variable_or_read_does_not_leak()
    {
        var output = Compiler.Run_files([("Item_owner.AL4", """
            /*
            CLASS {Item_owner}, SAFE:
            IMPORT: {Plain_item}.
            {Plain_item} Owned_item
            METHOD Get_item ==> {Plain_item}:
                RESULT = Owned_item .
            FUN Main|_program:
                {Item_owner} temp_owner = {Item_owner}
                temp_owner.Owned_item = {Plain_item}
                {Plain_item} same_item = temp_owner.Get_item
                << (same_item == temp_owner.Owned_item).S #NL
                << temp_owner.Get_item.Item_value #NL .
            END
            */
            """), ("Plain_item.AL4", Item)], "/$REPORT_LEAKS");
        // Get_item returns the same object held in Owned_item, so the comparison prints TRUE, and
        // that object's field prints 0.
        Assert.Contains("TRUE\r\n0\r\n", output);
        Assert.Contains("There were not leaks detected", output);
    }

    [Fact]
    public void A_new_object_given_to_a_call_is_constructed_and_released()
    {
        var output = Compiler.Run_files([("Made_box.AL4", """
            /*
            CLASS {Made_box}, SAFE:
            INT value_field
            CONSTRUCT:
                value_field = 7 .
            FUN Main|_program:
                {Made_box} boxes_list[]
                boxes_list[].Insert(0, {Made_box})
                << boxes_list[0].value_field #NL .
            END
            */
            """)], "/$REPORT_LEAKS");
        // CONSTRUCT sets value_field to 7 for the object made inside the Insert call.
        Assert.Contains("7\r\n", output);
        Assert.Contains("There were not leaks detected", output);
    }
}
