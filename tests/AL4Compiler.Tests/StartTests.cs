/*
 * Runs the compiler with no arguments in an empty fresh folder and checks the error, the usage
 * line and FAILED.
 */
namespace AL4Compiler.Tests;

public class StartTests
{
    [Fact]
    public void No_source_file_prints_the_error_and_the_usage()
    {
        var r = Compiler.Run(Compiler.NewDir());
        Assert.Contains("There are no source files specified", r.Out);
        Assert.Contains("Usage: AL4Compiler [/option]... filename", r.Out);
        Assert.Contains("FAILED", r.Out);
    }
}
