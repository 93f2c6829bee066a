using System;
using System.Diagnostics;
using System.IO;
using System.Collections.Generic;



namespace AL4_project
{    
    public class System_functions
    {
        public static string test_command_line = "";
        public static List<string> Parameters = new List<string>();

        public static double Power(double B, double Exp)
        {
            return (Math.Pow(B, Exp));
        }

        public static string Get_command_line()
        {
            return (Environment.CommandLine);
        }

        public static void Set_working_dir(string Path_dir)
        {
            Directory.SetCurrentDirectory(Path_dir);
        }

        public static String Get_windows_dir()
        {
            // The system folder sits directly inside the Windows folder, so its parent is
            // returned.
            return (Path.GetDirectoryName(Environment.SystemDirectory));
        }

        public static string Execute_program(string App, string Param, bool Redirect)
        {
            // Execute program. App is the application name and Param are the parameters of the 
            // program. If redirect is set to true, the application program output is placed
            // in a string.
            Process program_process = new Process()
            {
                StartInfo = new ProcessStartInfo()
                {
                    FileName = App,
                    Arguments = Param
                }
            };

            if (Redirect)
            {
                // To get program output, the output needs to be redirected.
                program_process.StartInfo.RedirectStandardOutput = true;
                // And this parameter is needed to redirect the output, otherwise it
                // is not possible to read the standard output.
                program_process.StartInfo.UseShellExecute = false;

                // Start the program...
                program_process.Start();

                // Read all output before waiting for exit; if the child fills the output pipe
                // while we wait, neither side can go on.
                string app_out_string = program_process.StandardOutput.ReadToEnd();
                program_process.WaitForExit();
                return app_out_string;
            }
            else
            {
                // Start the program...
                program_process.Start();
                // Without redirection the call still blocks until the program exits and returns an
                // empty string.
                program_process.WaitForExit();
                return "";
            }
            
        }

        /// <summary>
        /// Unlike Execute_program, this does not wait for the program to finish.
        /// </summary>
        public static void Start_program(string App, string Param)
        {
            Process.Start(App, Param);
        }

        public static string Do_Get_environment_var(string Name)
        {
            string Ret_val;

            Ret_val = Environment.GetEnvironmentVariable(Name);
            // A missing variable gives an empty string instead of null, so callers need no null
            // check.
            if (Ret_val == null) Ret_val = "";

            return Ret_val;
        }

        public static string Start_dir()
        {
            // The first argument is the program path, so its folder is the start folder; a bare
            // file name gives an empty string here.
            string Full_path = Path.GetDirectoryName(Environment.GetCommandLineArgs()[0]);

            // A trailing backslash is added so callers can append a file name directly; an empty
            // path stays empty.
            if ((Full_path != "") && (Full_path[Full_path.Length - 1] != '\\'))
                Full_path = Full_path + "\\";

            return Full_path;
        }

    }
}
