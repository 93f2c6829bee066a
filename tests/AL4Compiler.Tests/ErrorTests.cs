namespace AL4Compiler.Tests;

/// <summary>
/// Mistakes in a program: each is reported with its class and line, and the compile stops.
/// </summary>
public class ErrorTests
{
    [Fact]
    public void A_function_without_result_is_refused_as_a_value()
    {
        var output = Compiler.Run_files([("Void_value.AL4", """
            /*
            CLASS {Void_value}, SAFE:
            FUN Main|_program:
                << Do_thing #NL
                BOOL flag_item = TRUE && Do_thing
                << flag_item.S .
            FUN Do_thing:
                << "x" .
            END
            */
            """)]);
        Assert.Contains("ERROR {Void_value} 4: Inapplicable operation", output);
        Assert.Contains("ERROR {Void_value} 5: Inapplicable operation: TRUE && Do_thing", output);
        // Both mistakes must come out as these ERROR lines, not as a failure of project
        // generation.
        Assert.DoesNotContain("Project generation failed", output);
    }

    [Fact]
    public void An_error_in_the_first_line_of_an_imported_file_names_the_import()
    {
        var dir = Compiler.Program(("Importer1.AL4", """
            /*
            CLASS {Importer1}, SAFE:
            IMPORT: {Empty_one}.
            FUN Main|_program:
                << {Empty_one}.Give_text #NL .
            END
            */
            """), ("Empty_one.AL4", ""));
        // No /run is given here; the compile stops on the error, and the output is checked for
        // FAILED.
        var output = Compiler.Run(dir, [Compiler.Source(dir, "Importer1.AL4")]).Out;
        Assert.Contains("ERROR(Handling import at line 3, class is {Importer1}),   1: Waiting for CLASS", output);
        Assert.Contains("FAILED", output);
    }

    [Fact]
    public void Comparing_two_enumeration_arrays_is_refused()
    {
        var output = Compiler.Run_program("Enum_cmp", """
            /*
            CLASS {Enum_cmp}, BAD:
            ENUM {colour}: 'RED_COLOUR', 'GREEN_COLOUR', 'BLUE_COLOUR' .
            FUN Main|_program:
                {colour} first_colours[]
                {colour} second_colours[]
                first_colours[] << 'RED_COLOUR'
                second_colours[] << 'RED_COLOUR'
                CASE first_colours[] == second_colours[] ? << "same " ;
                << "end" #NL .
            END
            */
            """);
        Assert.Contains("ERROR {Enum_cmp} 9: Inapplicable operation: first_colours[] == se", output);
    }
}
