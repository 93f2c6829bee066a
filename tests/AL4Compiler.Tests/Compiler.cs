using System.Diagnostics;
using System.Text;

namespace AL4Compiler.Tests;

/// <summary>
/// Starts the compiler the way the README does: `dotnet AL4Compiler.dll ...` from the compiler's
/// folder, with an empty standard input for the Enter prompts. It runs a copy of the built
/// compiler in a temporary folder: the compiler builds nothing when its own path holds "test".
/// </summary>
public static class Compiler
{
    public static readonly string Root = FindRoot();
#if DEBUG
    const string Config = "Debug";
#else
    const string Config = "Release";
#endif
    static readonly Lazy<string> Shared = new(Copy_of_compiler);

    static string FindRoot()
    {
        var d = new DirectoryInfo(AppContext.BaseDirectory);
        while (d != null && !File.Exists(Path.Combine(d.FullName, "AL4Compiler.csproj"))) d = d.Parent;
        return d?.FullName ?? throw new InvalidOperationException("AL4Compiler.csproj not found");
    }

    /// <summary>A copy of the built compiler, in the folder "compiler" of a fresh folder.</summary>
    public static string Copy_of_compiler()
    {
        var from = Path.Combine(Root, "bin", Config, "net10.0");
        var to = Path.Combine(NewDir(), "compiler");
        foreach (var f in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
        {
            var d = Path.Combine(to, Path.GetRelativePath(from, f));
            Directory.CreateDirectory(Path.GetDirectoryName(d)!);
            File.Copy(f, d);
        }
        return to;
    }

    public record Result(int Code, string Out);

    /// <summary>Runs the compiler with the arguments as given on a command line.</summary>
    public static Result Run(string workDir, IDictionary<string, string> env, params string[] args) =>
        Run_in(Shared.Value, workDir, env, args);

    public static Result Run(string workDir, params string[] args) => Run(workDir, null, args);

    /// <summary>Runs the compiler in the folder compilerDir (a Copy_of_compiler).</summary>
    public static Result Run_in(string compilerDir, string workDir, IDictionary<string, string> env, params string[] args)
    {
        var psi = new ProcessStartInfo("dotnet") { WorkingDirectory = workDir, RedirectStandardInput = true,
            RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false };
        psi.ArgumentList.Add(Path.Combine(compilerDir, "AL4Compiler.dll"));
        foreach (var a in args) psi.ArgumentList.Add(a);
        psi.Environment["WINDIR"] = Path.Combine(Root, "stubs", "Windows");
        if (env != null) foreach (var kv in env) psi.Environment[kv.Key] = kv.Value;
        using var p = Process.Start(psi)!;
        p.StandardInput.Close();
        var err = p.StandardError.ReadToEndAsync();
        var output = p.StandardOutput.ReadToEnd();
        if (!p.WaitForExit(600_000)) { p.Kill(true); throw new TimeoutException(output); }
        return new Result(p.ExitCode, output + err.Result);
    }

    /// <summary>
    /// A source file as a command line names it: a double-quoted token, since a bare "/path"
    /// reads as an option.
    /// </summary>
    public static string Source(string dir, string file) => $"\"{Path.Combine(dir, file)}\"";

    /// <summary>A fresh folder for one test, outside any path that holds the word "test".</summary>
    public static string NewDir()
    {
        var d = Path.Combine(Path.GetTempPath(), "al4run", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(d);
        return d;
    }

    /// <summary>
    /// Writes a program's files into a fresh folder and compiles the first one with /run and the
    /// options given; returns what the compiler printed.
    /// </summary>
    public static string Run_files((string name, string text)[] files, params string[] options)
    {
        var dir = Program(files);
        return Run(dir, [Source(dir, files[0].name), "/run", .. options]).Out;
    }

    /// <summary>Run_files for a program of one file, name.AL4.</summary>
    public static string Run_program(string name, string source, params string[] options) =>
        Run_files([($"{name}.AL4", source)], options);

    /// <summary>Writes the files of a source program into a fresh folder.</summary>
    public static string Program(params (string name, string text)[] files)
    {
        var d = NewDir();
        foreach (var (name, text) in files) File.WriteAllText(Path.Combine(d, name), text.Replace("\n", "\r\n"), Encoding.UTF8);
        return d;
    }
}
