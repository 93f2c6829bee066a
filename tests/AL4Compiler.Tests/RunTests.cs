/*
 * Runs generated programs through /run: the README example, a program reading its command-line
 * parameters, one whose native C# code the C# compiler refuses, and one checked for object leaks
 * across dynamic and fixed arrays. Assertions read the captured output and the Compiled folder.
 */
namespace AL4Compiler.Tests;

/// <summary>/run: the generated project built by the C# compiler and run (job 5).</summary>
public class RunTests
{
    [Fact]
    public void Run_builds_the_example_and_shows_its_output()
    {
        var dir = ProjectTests.Example();
        var r = Compiler.Run(dir, "/@", Path.Combine(dir, "Calendar_demo.cfg"), "./Calendar_demo.AL4", "/run");
        Assert.Contains("Monday\r\nTuesday", r.Out);
        Assert.Contains("Sunday - weekend", r.Out);
        Assert.True(File.Exists(Path.Combine(dir, "Compiled", "Calendar_demo.exe")));
    }

    [Fact]
    public void Parameters_reach_the_program()
    {
        // The NATIVE function's quoted lines are C# code: it returns the first parameter, or null
        // when there is none.
        var dir = Compiler.Program(("Param_echo.AL4", "/*\nCLASS {Param_echo}, NATIVE:\n\nFUN First_parameter ==> STR, NATIVE:\n"
            + "    \"var p = AL4_system.System_parameters;\"\n    \"return p.Count > 0 ? p[0] : null;\" .\n\n"
            + "FUN Main|_program:\n    << \"Parameter: \" First_parameter #NL .\nEND\n"));
        // /param[hello] is placed after /run.
        var r = Compiler.Run(dir, Compiler.Source(dir, "Param_echo.AL4"), "/run", "/param[hello]");
        Assert.Contains("Parameter: hello", r.Out);
    }

    [Fact]
    public void Code_the_C_sharp_compiler_rejects_fails_the_build()
    {
        // return 42 in a function declared to give STR is C# code that cannot convert int to
        // string.
        var dir = Compiler.Program(("Bad_native.AL4", "/*\nCLASS {Bad_native}, NATIVE:\n\nFUN Broken_text ==> STR, NATIVE:\n"
            + "    \"return 42;\" .\n\nFUN Main|_program:\n    << Broken_text #NL .\nEND\n"));
        var r = Compiler.Run(dir, Compiler.Source(dir, "Bad_native.AL4"), "/run");
        // CS0029 is the C# compiler's own error, passed through to the output.
        Assert.Contains("error CS0029", r.Out);
        Assert.Contains("ERROR {Bad_native} 7: Project generation failed", r.Out);
        Assert.False(File.Exists(Path.Combine(dir, "Compiled", "Bad_native.exe")));
    }

    [Fact]
    public void Objects_in_dynamic_and_fixed_arrays_are_counted_and_none_leak()
    {
        // Trace: both list boxes start at Size_value 2; item 1 becomes 5 and Swap(0, 1) moves it
        // first, so the loop prints 5 2; Delete(0) leaves a count of 1, and boxes_pair[1] holds 7.
        var dir = Compiler.Program(("Box_holder.AL4", "/*\nCLASS {Box_holder}:\nIMPORT: {Small_box}.\n\n{Small_box} boxes_list[]\n{Small_box} boxes_pair[2]\n\n"
            + "METHOD Fill_boxes:\n    boxes_list[] << {Small_box}\n    boxes_list[] << {Small_box}\n"
            + "    boxes_pair[1] = {Small_box}\n    boxes_pair[1].Size_value = 7\n"
            + "    boxes_list[1].Size_value = 5\n    boxes_list[].Swap(0, 1)\n    .\n\n"
            + "METHOD Show_boxes:\n    FOR box_item IN boxes_list[]:\n        << box_item.Size_value \" \" ;\n"
            + "    boxes_list[].Delete(0)\n    << boxes_list[].Count \" \" boxes_pair[1].Size_value #NL .\n\n"
            + "FUN Make_holder ==> {Box_holder}, NEW:\n    RESULT = {Box_holder} .\n\n"
            + "FUN Main|_program:\n    {Box_holder} temp_holder = Make_holder\n    temp_holder.Fill_boxes\n"
            + "    temp_holder.Show_boxes\n    .\nEND\n"),
            ("Small_box.AL4", "/*\nCLASS {Small_box}:\n\nINT Size_value = 2\nEND\n"));
        // /$REPORT_LEAKS adds the leak line checked below.
        var r = Compiler.Run(dir, Compiler.Source(dir, "Box_holder.AL4"), "/run", "/$REPORT_LEAKS");
        Assert.Contains("5 2 1 7", r.Out);
        Assert.Contains("There were not leaks detected", r.Out);
    }
}
