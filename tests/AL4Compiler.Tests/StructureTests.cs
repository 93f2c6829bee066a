namespace AL4Compiler.Tests;

/// <summary>
/// Structures and enumerations as a generated program uses them: fixed arrays of objects inside a
/// structure, and arrays sized by an enumeration of an imported class.
/// </summary>
public class StructureTests
{
    [Fact]
    public void Fixed_object_arrays_in_a_structure_are_built_and_cloned()
    {
        var output = Compiler.Run_files([("Poly_demo.AL4", """
            /*
            CLASS {Poly_demo}, BAD:
            STRUCTURE {vertex_rec}:
                INT Vertex_x .
            STRUCTURE {poly_rec}:
                {vertex_rec} Poly_fixed[2]
                {Poly_demo} Poly_owners_[2] .
            INT demo_value
            FUN Make_demo ==> {Poly_demo}, NEW:
                RESULT = {Poly_demo}
                RESULT.demo_value = 5 .
            FUN Main|_program:
                {Poly_demo} temp_demo = Make_demo
                {poly_rec} first_poly
                first_poly.Poly_fixed[1].Vertex_x = 4
                first_poly.Poly_owners_[0] = temp_demo
                {poly_rec} second_poly = first_poly.Clone
                first_poly.Poly_fixed[1].Vertex_x = 9
                << second_poly.Poly_fixed[1].Vertex_x " "
                << second_poly.Poly_owners_[0].demo_value #NL .
            END
            */
            """)]);
        // The clone has its own structure items and shares the class objects.
        Assert.Contains("4 5\r\n", output);
    }

    [Fact]
    public void An_array_sized_by_an_imported_enumeration_is_indexed_by_items_again()
    {
        var output = Compiler.Run_files([("Tally_user.AL4", """
            /*
            CLASS {Tally_user}, BAD:
            IMPORT: {Shade_host}.
            FUN Main|_program:
                INT shade_counts[{shade_kind}]
                shade_counts['LIGHT_SHADE'] = 3
                << shade_counts['LIGHT_SHADE'] " " shade_counts['DARK_SHADE'] #NL .
            END
            */
            """), ("Shade_host.AL4", """
            /*
            CLASS {Shade_host}, BAD:
            ENUM {shade_kind}: 'DARK_SHADE', 'LIGHT_SHADE' .
            END
            */
            """)]);
        Assert.Contains("3 0\r\n", output);
    }
}
