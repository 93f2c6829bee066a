/*
 * Each test compiles and runs one small AL/4 class through Compiler.Run_program and checks one
 * line of its console output, so every expected string ends in \r\n. The classes exercise arrays:
 * slices passed to a FUN and counted, an array parameter changed in place by Insert, Remove and
 * Find, NONE as an item of an object array, and arrays sized by an enumeration.
 */
namespace AL4Compiler.Tests;

/// <summary>
/// Arrays as a generated program uses them: slices, array parameters and the array system
/// functions on each kind of item.
/// </summary>
public class ArrayTests
{
    [Fact]
    public void A_slice_of_a_fixed_structure_array_is_passed_to_a_fun()
    {
        var output = Compiler.Run_program("Point_slices", """
            /*
            CLASS {Point_slices}, BAD:
            STRUCTURE {point_rec}:
                INT Position_x .
            {point_rec} points_fixed[3]
            METHOD Show_slice:
                points_fixed[2].Position_x = 4
                << Sum_of_x(points_fixed[1 TO 2]) #NL .
            FUN Sum_of_x({point_rec} Points_list[*]) ==> INT:
                FOR idx_val IN [0 TO Points_list[].Count - 1]:
                    RESULT += Points_list[idx_val].Position_x ;
                .
            FUN Make_points ==> {Point_slices}, NEW:
                RESULT = {Point_slices} .
            FUN Main|_program:
                {Point_slices} temp_obj = Make_points
                temp_obj.Show_slice
                .
            END
            */
            """);
        // Only item 2 gets Position_x = 4, and the slice [1 TO 2] holds items 1 and 2, so the sum
        // printed is 4 while item 1 keeps 0.
        Assert.Contains("4\r\n", output);
    }

    [Fact]
    public void A_byte_array_parameter_takes_Insert_Remove_and_Find()
    {
        var output = Compiler.Run_program("Byte_params", """
            /*
            CLASS {Byte_params}, BAD, BYTES:
            FUN Change_bytes(BYTE Bytes_list[]):
                Bytes_list[].Insert(0, 6)
                Bytes_list[].Remove(5)
                << Bytes_list[].Find(6) " " .
            FUN Main|_program:
                BYTE bytes_list[]
                bytes_list[] << 5
                bytes_list[] << 7
                Change_bytes(bytes_list[])
                Change_bytes(bytes_list[])
                << bytes_list[].Count " " bytes_list[1] #NL .
            END
            */
            """);
        // Starting from [5, 7], the first call makes [6, 5, 7] and then removes the value 5,
        // giving [6, 7]; the second makes [6, 6, 7], where Remove(5) finds nothing. Each call
        // prints Find(6) = 0, and the caller then sees Count 3 and item 1 = 6, so the edits reach
        // the caller's array.
        Assert.Contains("0 0 3 6\r\n", output);
    }

    [Fact]
    public void None_is_inserted_found_and_removed_in_an_object_array()
    {
        var output = Compiler.Run_program("None_items", """
            /*
            CLASS {None_items}, BAD:
            STRUCTURE {point_rec}:
                INT Position_x .
            FUN Main|_program:
                {point_rec} points_list[]
                {point_rec} new_point
                points_list[] << new_point.Dismiss
                points_list[].Insert(0, NONE)
                << points_list[].Find(NONE) " "
                points_list[].Remove(NONE)
                << points_list[].Count #NL .
            END
            */
            """);
        // NONE inserted at index 0 is found at 0, and after Remove(NONE) one item is left, so
        // Count prints 1.
        Assert.Contains("0 1\r\n", output);
    }

    [Fact]
    public void Count_of_a_slice_is_its_length()
    {
        var output = Compiler.Run_program("Slice_count", """
            /*
            CLASS {Slice_count}, BAD:
            FUN Main|_program:
                INT num_list[]
                FOR idx_val IN [1 TO 5]:
                    num_list[] << idx_val ;
                << num_list[1 TO 3].Count #NL .
            END
            */
            """);
        // Both bounds of a slice are included: [1 TO 3] of the five numbers holds items 1, 2 and
        // 3, so Count is 3.
        Assert.Contains("3\r\n", output);
    }

    [Fact]
    public void Count_of_an_array_sized_by_an_enumeration_is_its_item_count()
    {
        var output = Compiler.Run_program("Enum_sizes", """
            /*
            CLASS {Enum_sizes}, BAD:
            ENUM {colour}: 'RED_COLOUR', 'GREEN_COLOUR', 'BLUE_COLOUR' .
            INT colour_counts[{colour}]
            METHOD Show_counts:
                STR colour_names[{colour}]
                << colour_counts[].Count " " colour_names[].Count #NL .
            FUN Make_sizes ==> {Enum_sizes}, NEW:
                RESULT = {Enum_sizes} .
            FUN Main|_program:
                {Enum_sizes} temp_obj = Make_sizes
                temp_obj.Show_counts
                .
            END
            */
            """);
        // The enumeration has three items, so the field array and the local array in the method
        // both count 3.
        Assert.Contains("3 3\r\n", output);
    }
}
