/*
 * Checks that option values and paths holding characters special to C# strings or XML come out
 * escaped in the generated AssemblyInfo.cs and .csproj, by running a small one-class program with
 * /run and reading the written files back.
 */
using System.Xml.Linq;

namespace AL4Compiler.Tests;

/// <summary>The project files written into the destination: AssemblyInfo.cs, AL4.cs, the .csproj.</summary>
public class ProjectFileTests
{
    static string Prog() => Compiler.Program(("Files_demo.AL4", "/*\nCLASS {Files_demo}:\n\nFUN Main|_program:\n    << \"Run Files_demo\" #NL .\nEND\n*/\n"));

    [Fact]
    public void Quotes_and_backslashes_in_option_values_are_escaped_in_the_CSharp_strings()
    {
        var dir = Prog();
        var output = Compiler.Run(dir, "/$Title=My\"Quoted\"App", "/$Configuration=Back\\slash\\", "/$LOG_METHODS=.\\calls.txt",
            Compiler.Source(dir, "Files_demo.AL4"), "/run").Out;
        Assert.Contains("Run Files_demo", output);
        var info = File.ReadAllText(Path.Combine(dir, "Compiled", "AssemblyInfo.cs"));
        Assert.Contains("AssemblyTitle(\"My\\\"Quoted\\\"App\")", info);
        // The trailing backslash is doubled as well; left single, it would escape the closing
        // quote of the C# string.
        Assert.Contains("AssemblyConfiguration(\"Back\\\\slash\\\\\")", info);
        // The relative log path .\calls.txt lands in the Compiled folder.
        Assert.Contains("{Files_demo}.Main", File.ReadAllText(Path.Combine(dir, "Compiled", "calls.txt")));
    }

    [Fact]
    public void Ampersand_in_the_destination_and_in_a_copied_file_name_keeps_the_csproj_well_formed()
    {
        var dir = Prog();
        File.WriteAllText(Path.Combine(dir, "A&B.cs"), "namespace AL4_project { static class Extra_one { } }\n");
        var dst = Path.Combine(dir, "out&x");
        var output = Compiler.Run(dir, "/dst", $"\"{dst}\"", "/copy", Compiler.Source(dir, "A&B.cs"),
            Compiler.Source(dir, "Files_demo.AL4"), "/run").Out;
        Assert.Contains("Run Files_demo", output);
        // XDocument.Load throws on a bare ampersand, so loading at all shows the escaping took
        // place.
        var project = XDocument.Load(Path.Combine(dst, "Files_demo.csproj"));
        // Attribute values are read back unescaped, so the Include must equal the plain file name.
        Assert.Contains("A&B.cs", project.Descendants().Where(e => e.Name.LocalName == "Compile").Select(e => (string)e.Attribute("Include")));
        Assert.Equal(dst + "\\", project.Descendants().Single(e => e.Name.LocalName == "OutputPath").Value);
    }
}
