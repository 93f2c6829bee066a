/*
 * Builds two classes from inline sources and runs them with leak reporting, checking that arrays
 * indexed by an enumeration hold objects and structures, both as fields of {Side_holder} and as a
 * local array in Main.
 */
namespace AL4Compiler.Tests;

/// <summary>
/// Pieces of a small program of several classes, built and run as a user runs it.
/// </summary>
public class ProgramTests
{
    [Fact]
    public void Object_and_structure_arrays_sized_by_an_enumeration_are_built()
    {
        var output = Compiler.Run_files([("Side_holder.AL4", """
            /*
            CLASS {Side_holder}, BAD:
            IMPORT: {Leaf_thing}.
            ENUM {side_kind}: 'LEFT_SIDE', 'RIGHT_SIDE' .
            STRUCTURE {pos_rec}:
                INT Pos_value .
            {Leaf_thing} Side_leaves[{side_kind}]
            {pos_rec} Side_recs[{side_kind}]
            FUN Main|_program:
                {Side_holder} temp_holder = {Side_holder}
                temp_holder.Side_leaves['RIGHT_SIDE'] = {Leaf_thing}
                temp_holder.Side_recs['RIGHT_SIDE'].Pos_value = 5
                {Leaf_thing} local_leaves[{side_kind}]
                local_leaves['LEFT_SIDE'] = temp_holder.Side_leaves['RIGHT_SIDE']
                << temp_holder.Side_recs['RIGHT_SIDE'].Pos_value " "
                << temp_holder.Side_recs['LEFT_SIDE'].Pos_value " "
                << (local_leaves['RIGHT_SIDE'] == NONE).S " "
                << (local_leaves['LEFT_SIDE'] == NONE).S #NL .
            END
            */
            """), ("Leaf_thing.AL4", """
            /*
            CLASS {Leaf_thing}, BAD:
            INT Leaf_value
            END
            */
            """)], "/$REPORT_LEAKS");
        // Trace: the RIGHT_SIDE record was set to 5 and the LEFT_SIDE one never set, so it reads
        // 0; local_leaves['RIGHT_SIDE'] was never assigned and stays NONE, while LEFT_SIDE got the
        // leaf, hence TRUE FALSE.
        Assert.Contains("5 0 TRUE FALSE\r\n", output);
        Assert.Contains("There were not leaks detected", output);
    }
}
