/*
 * Each test compiles an owner class together with {Owned_leaf}, whose destructor prints "gone" and
 * the leaf's name, and runs it with /$REPORT_LEAKS. The expected order of the output lines shows
 * that a leaf made OWNED BY an object is destroyed as soon as that object is set to NONE, before
 * "end" is printed, and the last check requires the leak report to find nothing.
 */
namespace AL4Compiler.Tests;

/// <summary>
/// Classes in depth: new objects OWNED BY their owner live as long as the owner, built and run
/// with /run and /$REPORT_LEAKS.
/// </summary>
public class ClassTests
{
    const string Leaf = """
        /*
        CLASS {Owned_leaf}, SAFE:
        STR Leaf_name
        DESTRUCT:
            << "gone " Leaf_name #NL .
        END
        */
        """;

    [Fact]
    public void A_new_object_owned_by_THIS_is_built_and_dies_with_its_owner()
    {
        // After the comma that follows the new object, OWNED BY THIS names its owner; here that is
        // the {Leaf_owner} that Make_leaf runs on, so the leaf is tied to temp_owner.
        var output = Compiler.Run_files([("Leaf_owner.AL4", """
            /*
            CLASS {Leaf_owner}, SAFE:
            IMPORT: {Owned_leaf}.
            {Owned_leaf} Kept_leaf_
            FUN Main|_program:
                {Leaf_owner} temp_owner = {Leaf_owner}
                temp_owner.Make_leaf("a")
                << "kept " temp_owner.Kept_leaf_.Leaf_name #NL
                temp_owner = NONE
                << "end" #NL .
            METHOD Make_leaf(STR Leaf_text):
                Kept_leaf_ = {Owned_leaf}, OWNED BY THIS
                Kept_leaf_.Leaf_name = Leaf_text .
            END
            */
            """), ("Owned_leaf.AL4", Leaf)], "/$REPORT_LEAKS");
        // Setting temp_owner to NONE releases the owner, and the leaf's destructor prints "gone a"
        // right then, before "end".
        Assert.Contains("kept a\r\ngone a\r\nend\r\n", output);
        Assert.Contains("There were not leaks detected", output);
    }

    [Fact]
    public void An_inlined_method_keeps_the_owner_of_the_object_it_makes()
    {
        // THIS in Made_leaf is the keeper being constructed, so the leaf that leaves through the
        // local new_leaf and RESULT still dies with the keeper.
        var output = Compiler.Run_files([("Leaf_keeper.AL4", """
            /*
            CLASS {Leaf_keeper}, SAFE:
            IMPORT: {Owned_leaf}.
            {Owned_leaf} Kept_leaf_
            CONSTRUCT:
                Kept_leaf_ = Made_leaf("b") .
            FUN Main|_program:
                {Leaf_keeper} temp_keeper = {Leaf_keeper}
                << "kept " temp_keeper.Kept_leaf_.Leaf_name #NL
                temp_keeper = NONE
                << "end" #NL .
            METHOD Made_leaf(STR Leaf_text) ==> {Owned_leaf}:
                {Owned_leaf} new_leaf = {Owned_leaf}, OWNED BY THIS
                new_leaf.Leaf_name = Leaf_text
                RESULT = new_leaf .
            END
            */
            """), ("Owned_leaf.AL4", Leaf)], "/$REPORT_LEAKS");
        // Made_leaf is inlined into CONSTRUCT; the leaf still belongs to the keeper.
        Assert.Contains("kept b\r\ngone b\r\nend\r\n", output);
        Assert.Contains("There were not leaks detected", output);
    }
}
