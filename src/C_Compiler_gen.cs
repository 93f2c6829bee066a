/*
 * Holds three classes of the AL4 object model, each paired with a Noneclass subclass whose shared
 * instances act as "none" placeholders. C_System_functions wraps platform services: console
 * colours, command-line arguments, the working directory, environment variables and child
 * processes. M_Execute_program and M_Start_program call M_TEST first, then build the start details
 * through M_start_info. C_Table carries the fields of a table declaration, but its methods only
 * count calls or return the none expression. C_Testing decides whether a class's tests must run by
 * comparing a hash and size of its parsed source, and of its imports, with values stored in a
 * per-target-language "Testing" configuration; M_Testing_done writes that record and
 * M_Testing_failed deletes it. Each init_class_ method must run before anything reads the matching
 * NoneObj field.
 */
using System;

using System.ComponentModel.Design.Serialization;
using System.IO;
using System.IO.Compression;

using System.Runtime.InteropServices;
using System.Diagnostics;


namespace AL4_project
{
    /// <summary>
    /// Static helpers for the running platform; nearly every method first increments its own static
    /// call counter and then does its work.
    /// </summary>
    public class C_System_functions : AL4.AL4_object
    {
        /// <summary>
        /// Both fields stay null until init_class_C_System_functions runs; that method then points
        /// NoneObj's write field at DummyObj.
        /// </summary>
        public static Noneclass_C_System_functions NoneObj_C_System_functions;
        public static Noneclass_C_System_functions DummyObj_C_System_functions;
        public static AL4.FixAStr DATA = new AL4.FixAStr(new string[] { "*/", "" });
        /// <summary>
        /// Per-method call counters; the surrounding `if (++... == 0) { }` has an empty body, so
        /// the increment is its only effect.
        /// </summary>
        static int CNT_M_Platform_info = 0;
        static int CNT_M_Path_sep = 0;
        static int CNT_M_Power = 0;
        static int CNT_M_TEST = 0;
        static int CNT_M_Maximum_recursion = 0;
        static int CNT_M_Set_maximum_recursion = 0;
        static int CNT_M_Console_color = 0;
        static int CNT_M_Console_colors = 0;
        static int CNT_M_Abs = 0;
        static int CNT_M_Count_param = 0;
        static int CNT_M_Parameter = 0;
        static int CNT_M_Get_command_line = 0;
        static int CNT_M_Change_command_line = 0;
        static int CNT_M_Set_working_dir = 0;
        static int CNT_M_Get_working_dir = 0;
        static int CNT_M_Get_windows_dir = 0;
        static int CNT_M_Execute_program = 0;
        static int CNT_M_execute_program1 = 0;
        static int CNT_M_Start_program = 0;
        static int CNT_M_start_program1 = 0;
        static int CNT_M_Ref_count = 0;
        static int CNT_M_Stop_if_test = 0;
        static int CNT_M_Sleep = 0;
        static int CNT_M_Get_environment_var = 0;
        static int CNT_M_Start_dir = 0;
        static int CNT_M_startup_path = 0;
        static int CNT_M_Total_obj_index = 0;
        static int CNT_M_Absolute_path = 0;
        static int CNT_M_File_size_kbytes = 0;
        static int CNT_M_CONSTRUCT = 0;
        /// <summary>
        /// Casts the inherited write field to this class, so it throws InvalidCastException if
        /// write holds an object of another type.
        /// </summary>
        public new C_System_functions Write{ get { return (C_System_functions)write; } set { write = value; } }
        /// <summary>
        /// Builds the object, wraps it in two Ref_obj links (hard and weak), makes Write point back
        /// at the object and hands the caller the hard link.
        /// </summary>
        public static AL4.Ref_obj New() { C_System_functions i=new C_System_functions(); i.hard_link = new AL4.Ref_obj(i,2); i.weak_link = new AL4.Ref_obj(i,1); i.Write = i; return i.hard_link; }
        /// <summary>
        /// Same as New, then registers the given owner through Owned_by before returning the hard
        /// link.
        /// </summary>
        public static AL4.Ref_obj New_owned(AL4.Ref_obj owner) { AL4.Ref_obj I = New(); I.Obj.Owned_by(owner); return I; }
        /// <summary>
        /// Must run before NONE_obj_instance is called, because that method reads
        /// NoneObj_C_System_functions and would dereference null otherwise.
        /// </summary>
        public static void init_class_C_System_functions() { NoneObj_C_System_functions = (Noneclass_C_System_functions)Noneclass_C_System_functions.New().Obj; DummyObj_C_System_functions = (Noneclass_C_System_functions)Noneclass_C_System_functions.New().Obj; NoneObj_C_System_functions.write = DummyObj_C_System_functions; }
        public override AL4.AL4_object NONE_base_obj() { return null; }
        public override AL4.Ref_obj NONE_obj_instance() { return NoneObj_C_System_functions.hard_link; }
        /// <summary>
        /// Returns "" for every call.
        /// </summary>
        public static string M_Platform_info()
        {
            if (++CNT_M_Platform_info == 0) { }
            string M_Platform_info = "";

            M_Platform_info = "";
            return M_Platform_info;
        }
        public static string M_Path_sep()
        {
            if (++CNT_M_Path_sep == 0) { }
            string M_Path_sep = "";

            // Always a backslash, whatever the OS; M_start_info tests Path.DirectorySeparatorChar
            // instead.
            M_Path_sep = "\\";
            return M_Path_sep;
        }
        /// <summary>
        /// Follows Math.Pow, so for example M_Power(2, 10) gives 1024 and M_Power(-8, 1.0/3) gives
        /// NaN.
        /// </summary>
        public static double M_Power(double X_B, double X_Exp)
        {
            if (++CNT_M_Power == 0) { }
            return Math.Pow(X_B, X_Exp);
        }
        /// <summary>
        /// Always false, so the STOP branches in M_Execute_program, M_Start_program and
        /// M_Stop_if_test are never reached while this holds.
        /// </summary>
        public static bool M_TEST()
        {
            if (++CNT_M_TEST == 0) { }
            bool M_TEST = false;

            M_TEST = false;
            return M_TEST;
        }
        public static int M_Maximum_recursion()
        {
            if (++CNT_M_Maximum_recursion == 0) { }
            int M_Maximum_recursion = 0;

            // A fixed 128; M_Set_maximum_recursion does not change what this returns, because it
            // only increments its counter.
            M_Maximum_recursion = 128;
            return M_Maximum_recursion;
        }
        public static void M_Set_maximum_recursion(int X_Desired)
        {
            if (++CNT_M_Set_maximum_recursion == 0) { }
        }
        public static void M_Console_color(int X_C)
        {
            if (++CNT_M_Console_color == 0) { }
            // The int is cast straight to ConsoleColor, for example 12 gives Red; setting a value
            // that is not a defined ConsoleColor throws ArgumentException.
            Console.ForegroundColor = (ConsoleColor)X_C;
        }
        public static void M_Console_colors(int X_C, int X_B)
        {
            if (++CNT_M_Console_colors == 0) { }
            Console.ForegroundColor = (ConsoleColor)X_C;
            Console.BackgroundColor = (ConsoleColor)X_B;
        }
        public static double M_Abs(double X_X)
        {
            if (++CNT_M_Abs == 0) { }
            return Math.Abs(X_X);
        }
        public static int M_Count_param()
        {
            if (++CNT_M_Count_param == 0) { }
            // Environment.GetCommandLineArgs puts the program path at index 0, so a run with no
            // arguments gives 1.
            return Environment.GetCommandLineArgs().Length;
        }
        public static string M_Parameter(int X_Index)
        {
            if (++CNT_M_Parameter == 0) { }
            // An out-of-range index gives "" rather than an exception; index 0 is the program
            // path.
            if (X_Index < 0 || X_Index >= Environment.GetCommandLineArgs().Length)
                return "";
            else
                return Environment.GetCommandLineArgs()[X_Index];
        }
        public static string M_Get_command_line()
        {
            if (++CNT_M_Get_command_line == 0) { }
            // A non-empty string stored by M_Change_command_line replaces the real command line;
            // storing "" makes this return Environment.CommandLine again.
            if (System_functions.test_command_line != "")
                return System_functions.test_command_line;
            else
                return Environment.CommandLine;
        }
        public static void M_Change_command_line(string X_Val)
        {
            if (++CNT_M_Change_command_line == 0) { }
            System_functions.test_command_line = X_Val;
        }
        public static void M_Set_working_dir(string X_Path)
        {
            if (++CNT_M_Set_working_dir == 0) { }
            // The path is converted by C_File_path.M_OS_path first; SetCurrentDirectory throws if
            // the directory does not exist.
            Directory.SetCurrentDirectory(C_File_path.M_OS_path(X_Path));
        }
        public static string M_Get_working_dir()
        {
            if (++CNT_M_Get_working_dir == 0) { }
            return Directory.GetCurrentDirectory();
        }
        public static string M_Get_windows_dir()
        {
            if (++CNT_M_Get_windows_dir == 0) { }
            // The WINDIR environment variable when it is set, else the parent of the system
            // directory, e.g. C:\Windows\System32 gives C:\Windows; "" when there is no system
            // directory (outside Windows).
            if (!M_Get_environment_var("WINDIR").Equals(""))
                return M_Get_environment_var("WINDIR");
            return Path.GetDirectoryName(Environment.SystemDirectory) ?? "";
        }
        /// <summary>
        /// X_Redirect is a bit set: 1 captures stdout, 2 captures stderr and 0 captures nothing.
        /// The call waits for the child in every case.
        /// </summary>
        public static string M_Execute_program(string X_App, string X_Param, int X_Redirect)
        {
            if (++CNT_M_Execute_program == 0) { }
            string M_Execute_program = "";

            if (M_TEST())
            {
                AL4.AL4_system.STOP("In TEST mode, can not execute external programs");
            }
            M_Execute_program = M_execute_program1(X_App, X_Param, X_Redirect);

            return M_Execute_program;
        }
        /// <summary>
        /// Returns the captured text. For example, X_Redirect 3 gives the stderr text followed by
        /// the stdout text, 1 gives only stdout, and 0 gives "". A failure returns the exception
        /// message after a CRLF instead of throwing.
        /// </summary>
        public static string M_execute_program1(string X_App, string X_Param, int X_Redirect)
        {
            if (++CNT_M_execute_program1 == 0) { }
            string M_execute_program1 = "";

            try
            {
                Process Process = new Process { StartInfo = M_start_info(X_App, X_Param) };
                if (X_Redirect != 0)
                {
                    // Redirection requires UseShellExecute to be false, otherwise .NET refuses to
                    // start the process.
                    Process.StartInfo.UseShellExecute = false;
                    Process.StartInfo.RedirectStandardOutput = ((X_Redirect & 1) != 0);
                    Process.StartInfo.RedirectStandardError = ((X_Redirect & 2) != 0);
                    Process.Start();
                    // Stderr is read in the background while stdout is read, so neither pipe can
                    // fill up and block the child; stderr text still comes first in the result.
                    System.Threading.Tasks.Task<string> X_Err = ((X_Redirect & 2) != 0) ? Process.StandardError.ReadToEndAsync() : null;
                    string X_Out = ((X_Redirect & 1) != 0) ? Process.StandardOutput.ReadToEnd() : "";
                    if (X_Err != null)
                        M_execute_program1 = M_execute_program1 + X_Err.Result;
                    M_execute_program1 = M_execute_program1 + X_Out;

                    // Waits only after both streams have been read to the end, so the result is
                    // complete before the call returns.
                    Process.WaitForExit();
                    return M_execute_program1;
                }
                else
                {
                    // With no capture the call still blocks until the child exits, and any output
                    // goes to the child's own console.
                    Process.Start();
                    Process.WaitForExit();
                    return "";
                }
            }
            catch (Exception e)
            {
                // Catches every exception, including one from Process.Start when the program
                // cannot be found, so callers receive the message as text.
                M_execute_program1 = M_execute_program1 + "\r\n" + e.Message;
                return M_execute_program1;
            }
        }
        /// <summary>
        /// Unlike M_Execute_program, this does not wait for the child and returns no output.
        /// </summary>
        public static void M_Start_program(string X_App, string X_Param)
        {
            if (++CNT_M_Start_program == 0) { }
            if (M_TEST())
            {
                AL4.AL4_system.STOP("In TEST mode, can not start external programs");
            }

            M_start_program1(X_App, X_Param);
        }
        public static void M_start_program1(string X_App, string X_Param)
        {
            if (++CNT_M_start_program1 == 0) { }
            // The Process returned by Process.Start is not kept, so nothing waits for it or reads
            // its exit code.
            Process.Start(M_start_info(X_App, X_Param));
        }
        /// <summary>
        /// How this OS starts the program X_App: where the separator is "/", a Windows program (a
        /// file starting with "MZ") is run by mono, and any other program is started itself.
        /// </summary>
        static ProcessStartInfo M_start_info(string X_App, string X_Param)
        {
            string app = C_File_path.M_OS_path(X_App);
            // The check runs only where the separator is "/" and only when the file exists; a
            // missing file falls through and is started by the name as given.
            if (Path.DirectorySeparatorChar == '/' && File.Exists(app))
            {
                byte[] head = new byte[2];
                // Reads at most two bytes; a file shorter than two bytes leaves zeros in head, so
                // it never matches "MZ".
                using (var f = File.OpenRead(app)) f.Read(head, 0, 2);
                if (head[0] == 'M' && head[1] == 'Z')
                    return new ProcessStartInfo { FileName = "mono", Arguments = "\"" + app + "\" " + X_Param };
            }
            return new ProcessStartInfo { FileName = app, Arguments = X_Param };
        }
        public static int M_Ref_count(AL4.Ref_obj X_Obj)
        {
            if (++CNT_M_Ref_count == 0) { }
            return X_Obj.Count;
        }
        /// <summary>
        /// Stops the program in test mode unless the name or path contains "test" in any letter
        /// case. For example, "D:\Work\MyTests\out.txt" lowercases to contain "test" and passes,
        /// while "D:\Work\out.txt" stops.
        /// </summary>
        public static void M_Stop_if_test(string X_T)
        {
            if (++CNT_M_Stop_if_test == 0) { }
            if (!M_TEST())
                return;
            if (C_String_functions.M_Lower(X_T).Contains("test"))
                return;
            else
                AL4.AL4_system.STOP("In test mode files can not be changed unless these have 'test' substring in a name or a path");
        }
        public static void M_Sleep(int X_M)
        {
            if (++CNT_M_Sleep == 0) { }
            // X_M is in milliseconds; Thread.Sleep treats -1 as an infinite wait and throws
            // ArgumentOutOfRangeException for other negative values.
            System.Threading.Thread.Sleep(X_M);
        }
        public static string M_Get_environment_var(string X_Name)
        {
            if (++CNT_M_Get_environment_var == 0) { }
            return System_functions.Do_Get_environment_var(X_Name);
        }
        public static string M_Start_dir()
        {
            if (++CNT_M_Start_dir == 0) { }
            string M_Start_dir = "";

            // The directory of the program path, with a trailing slash added by M_Trailing_slash.
            M_Start_dir = C_String_functions.M_Trailing_slash(M_startup_path());
            return M_Start_dir;            
        }
        public static string M_startup_path()
        {
            if (++CNT_M_startup_path == 0) { }
            // Directory part of argument 0, for example "C:\Tools\al4.exe" gives "C:\Tools"; a
            // bare file name with no directory gives "".
            return Path.GetDirectoryName(Environment.GetCommandLineArgs()[0]);
        }
        public static int M_Total_obj_index(AL4.Ref_obj X_Obj)
        {
            if (++CNT_M_Total_obj_index == 0) { }
            return X_Obj.Obj.TOTAL_obj_index;
        }
        /// <summary>
        /// GetFullPath resolves a relative path against the current directory, so M_Set_working_dir
        /// changes the result; for example, with working directory C:\Proj, "src\a.txt" gives
        /// C:\Proj\src\a.txt.
        /// </summary>
        public static string M_Absolute_path(string X_Path)
        {
            if (++CNT_M_Absolute_path == 0) { }
            // An empty path (an option with no path after it) stays empty, so the option's own error reports it.
            return X_Path.Equals("") ? "" : (Path.GetFullPath(C_File_path.M_OS_path(X_Path)));
        }
        /// <summary>
        /// Returns 0 for any file name, whether or not the file exists.
        /// </summary>
        public static double M_File_size_kbytes(string X_File_name)
        {
            if (++CNT_M_File_size_kbytes == 0) { }
            double M_File_size_kbytes = 0;

            M_File_size_kbytes = 0;
            return M_File_size_kbytes;
        }
        /// <summary>
        /// Virtual so that the none subclass can override it with an empty body that does not count
        /// calls.
        /// </summary>
        public virtual void M_CONSTRUCT()
        {
            if (++CNT_M_CONSTRUCT == 0) { }
        }
    }

	/// <summary>
	/// Type of the shared none and dummy placeholders; Erase does nothing for it, and Init_none
	/// sets Is_NONE_object.
	/// </summary>
	public class Noneclass_C_System_functions : C_System_functions
	{
		public override void Erase() { }
		public static AL4.Ref_obj New() { Noneclass_C_System_functions i=new Noneclass_C_System_functions(); i.hard_link = new AL4.Ref_obj(i,2); i.weak_link = new AL4.Ref_obj(i,1); i.Write = i; return i.hard_link; }
		public void Init_none() { var i = this; i.Is_NONE_object = true; }
		public override void M_CONSTRUCT()
        {
        }
	}


    /// <summary>
    /// Holds one table declaration: a base type, an actual name, a list of names, a source line and
    /// position, and a compiled flag. Its methods only count calls, apart from M_Recognize_SQL.
    /// </summary>
    public class C_Table : AL4.AL4_object
    {
        public static Noneclass_C_Table NoneObj_C_Table;
        public static Noneclass_C_Table DummyObj_C_Table;
        public AL4.Ref_obj F_Base_;
        public string F_Name_actual = "";
        public AL4.DynAStr F_Names;
        public int F_Line;
        public int F_Pos;
        public bool F_Compiled;
        public static AL4.FixAStr DATA = new AL4.FixAStr(new string[] { "*/", "" });
        static int CNT_M_Check_table_base_structure_field_type = 0;
        static int CNT_M_Handle_specification = 0;
        static int CNT_M_Recognize_SQL = 0;
        static int CNT_M_Translate_read_from_db = 0;
        public new C_Table Write{ get { return (C_Table)write; } set { write = value; } }
        /// <summary>
        /// Sets F_Base_ from C_Type.NoneObj_C_Type, so C_Type's init_class must have run before the
        /// first C_Table is created.
        /// </summary>
        public static AL4.Ref_obj New() { C_Table i=new C_Table(); i.hard_link = new AL4.Ref_obj(i,2); i.weak_link = new AL4.Ref_obj(i,1); i.Write = i; i.F_Base_ = C_Type.NoneObj_C_Type.hard_link; i.F_Name_actual = ""; i.F_Names = new AL4.DynAStr(); i.F_Line = 0; i.F_Pos = 0; i.F_Compiled = false; return i.hard_link; }
        public static AL4.Ref_obj New_owned(AL4.Ref_obj owner) { AL4.Ref_obj I = New(); I.Obj.Owned_by(owner); return I; }
        public static void init_class_C_Table() { NoneObj_C_Table = (Noneclass_C_Table)Noneclass_C_Table.New().Obj; DummyObj_C_Table = (Noneclass_C_Table)Noneclass_C_Table.New().Obj; NoneObj_C_Table.write = DummyObj_C_Table; }
        public override AL4.AL4_object NONE_base_obj() { return null; }
        public override AL4.Ref_obj NONE_obj_instance() { return NoneObj_C_Table.hard_link; }
        public static void M_Check_table_base_structure_field_type(AL4.Ref_obj X_Field, AL4.Ref_obj X_Parse)
        {
            if (++CNT_M_Check_table_base_structure_field_type == 0) { }
        }
        public virtual void M_Handle_specification(AL4.Ref_obj X_Parse)
        {
            if (++CNT_M_Handle_specification == 0) { }
        }
        /// <summary>
        /// Returns the none expression for any key and parser.
        /// </summary>
        public static AL4.Ref_obj M_Recognize_SQL(string X_Key, AL4.Ref_obj X_Parse)
        {
            if (++CNT_M_Recognize_SQL == 0) { }
            AL4.Ref_obj M_Recognize_SQL = C_Expr.NoneObj_C_Expr.hard_link;
            return M_Recognize_SQL;
        }
        public virtual void M_Translate_read_from_db(AL4.Ref_obj X_Left, AL4.Ref_obj X_Right, AL4.DynAObj X_Block)
        {
            if (++CNT_M_Translate_read_from_db == 0) { }
        }
    }

	public class Noneclass_C_Table : C_Table
	{
		public override void Erase() { }
		public static AL4.Ref_obj New() { Noneclass_C_Table i=new Noneclass_C_Table(); i.hard_link = new AL4.Ref_obj(i,2); i.weak_link = new AL4.Ref_obj(i,1); i.Write = i; return i.hard_link; }
		/// <summary>
		/// Puts the none object's fields back to their starting values, giving it a fresh empty
		/// F_Names list.
		/// </summary>
		public void Init_none() { var i = this; i.Is_NONE_object = true; i.F_Base_ = C_Type.NoneObj_C_Type.hard_link; i.F_Name_actual = ""; i.F_Names = new AL4.DynAStr(); }
		public override void M_Handle_specification(AL4.Ref_obj X_Parse)
        {
        }
		public override void M_Translate_read_from_db(AL4.Ref_obj X_Left, AL4.Ref_obj X_Right, AL4.DynAObj X_Block)
        {
        }
	}


    /// <summary>
    /// Works out whether tests must run and records their outcome in the "Testing\&lt;target
    /// language&gt;" configuration, keyed by each class's whole name.
    /// </summary>
    public class C_Testing : AL4.AL4_object
    {
        public static Noneclass_C_Testing NoneObj_C_Testing;
        public static Noneclass_C_Testing DummyObj_C_Testing;
        public static AL4.FixAStr DATA = new AL4.FixAStr(new string[] { "*/", "" });
        static int CNT_M_Need_any_tests = 0;
        static int CNT_M_Int = 0;
        static int CNT_M_Class_needs_testing = 0;
        static int CNT_M_hash_calc = 0;
        static int CNT_M_size_calc = 0;
        static int CNT_M_Testing_done = 0;
        static int CNT_M_Testing_failed = 0;
        static int CNT_M_CONSTRUCT = 0;
        public new C_Testing Write{ get { return (C_Testing)write; } set { write = value; } }
        public static AL4.Ref_obj New() { C_Testing i=new C_Testing(); i.hard_link = new AL4.Ref_obj(i,2); i.weak_link = new AL4.Ref_obj(i,1); i.Write = i; return i.hard_link; }
        public static AL4.Ref_obj New_owned(AL4.Ref_obj owner) { AL4.Ref_obj I = New(); I.Obj.Owned_by(owner); return I; }
        public static void init_class_C_Testing() { NoneObj_C_Testing = (Noneclass_C_Testing)Noneclass_C_Testing.New().Obj; DummyObj_C_Testing = (Noneclass_C_Testing)Noneclass_C_Testing.New().Obj; NoneObj_C_Testing.write = DummyObj_C_Testing; }
        public override AL4.AL4_object NONE_base_obj() { return null; }
        public override AL4.Ref_obj NONE_obj_instance() { return NoneObj_C_Testing.hard_link; }
        /// <summary>
        /// X_C must hold a C_Compiler, otherwise the cast throws. "$ALLTESTS" among the defined
        /// names answers true at once. Otherwise the first class that needs testing ends the scan
        /// with true, and an empty class list gives false.
        /// </summary>
        public static bool M_Need_any_tests(AL4.Ref_obj X_C)
        {
            if (++CNT_M_Need_any_tests == 0) { }
            bool M_Need_any_tests = false;
            AL4.Ref_obj X_Class = C_Type.NoneObj_C_Type.hard_link;
            try
            {

                if (((C_Compiler)X_C.Obj).F_Defined_name.Contains("$ALLTESTS"))
                {
                    M_Need_any_tests = true;
                    return M_Need_any_tests;
                }
                for (var X_Ix_F_All_classes = 0; X_Ix_F_All_classes < ((C_Compiler)X_C.Obj).F_All_classes.Count; X_Ix_F_All_classes++)
                {
                    // Each pass takes a hard reference through Assign_hard, passing the previous
                    // one; the finally block releases the last reference held.
                    X_Class = ((C_Compiler)X_C.Obj).F_All_classes[X_Ix_F_All_classes].Obj.Assign_hard(X_Class);
                    if (M_Class_needs_testing(X_Class))
                    {
                        M_Need_any_tests = true;
                        return M_Need_any_tests;
                    }
                }
                return M_Need_any_tests;
            }
            finally
            {
                X_Class.Ref_dec_hard();
            }
        }
        /// <summary>
        /// A lenient integer parser. Digits accumulate, "_" and every other character are skipped,
        /// and a "-" anywhere makes the result negative. For example, "1_024" gives 1024, "12-3"
        /// gives -123, and "" or "abc" gives 0.
        /// </summary>
        public static int M_Int(string X_S)
        {
            if (++CNT_M_Int == 0) { }
            int M_Int = 0;

            int X_V = 0;
            int Ix1 = 0;

            bool X_Minus = false;
            string X_Si = "";
            for (int X_Ix1 = 0; X_Ix1 <= X_S.Length - 1; X_Ix1++)
            {
                Ix1 = X_Ix1;

                {
                    switch (X_Si = AL4.AL4_system.Single_symbol(X_S, Ix1))
                    {
                        case "-":
                            X_Minus = true;
                            break;
                        case "_":
                            break;
                        case "0":
                        case "1":
                        case "2":
                        case "3":
                        case "4":
                        case "5":
                        case "6":
                        case "7":
                        case "8":
                        case "9":
                            X_V = X_V * 10 + C_String_functions.M_Ord(AL4.AL4_system.Single_symbol(X_S, Ix1)) - C_String_functions.M_Ord("0");
                            break;
                    }
                }
            }
            if (X_Minus)
                X_V = -X_V;
            M_Int = X_V;
            return M_Int;
        }
        /// <summary>
        /// Checks in a fixed order. No tests gives false; "$ALLTESTS" gives true; "$NOTESTS" gives
        /// false; no stored record gives true; a changed hash or size gives true. The class's
        /// imports are then checked the same way.
        /// </summary>
        public static bool M_Class_needs_testing(AL4.Ref_obj X_C)
        {
            if (++CNT_M_Class_needs_testing == 0) { }
            bool M_Class_needs_testing = false;

            int X_Hash = 0;
            int X_Size = 0;
            AL4.Ref_obj X_Conf = C_Configuration.NoneObj_C_Configuration.hard_link;
            AL4.DynAStr X_Test_results = new AL4.DynAStr();
            AL4.Ref_obj X_Import = C_Type.NoneObj_C_Type.hard_link;
            bool X_Import_flag = false;
            try
            {
                if (((C_Type)X_C.Obj).F_Test.Count == 0)
                    return M_Class_needs_testing;
                if (((C_Compiler)((C_Type)X_C.Obj).M_Compiler().Obj).F_Defined_name.Contains("$ALLTESTS"))
                {
                    M_Class_needs_testing = true;
                    return M_Class_needs_testing;
                }
                if (((C_Compiler)((C_Type)X_C.Obj).M_Compiler().Obj).F_Defined_name.Contains("$NOTESTS"))
                {
                    M_Class_needs_testing = false;
                    return M_Class_needs_testing;
                }
                X_Hash = M_hash_calc(((C_Parser)((C_Type)X_C.Obj).F_Parse.Obj).F_Source);
                X_Size = M_size_calc(((C_Parser)((C_Type)X_C.Obj).F_Parse.Obj).F_Source);
                // Reads the record that M_Testing_done writes: "hash size P" under the class's
                // whole name, in a file chosen by the target language.
                X_Conf = C_Configuration.M_New_read_config("AL-IV", 0, "Testing\\" + C_Generator.M_TARGET_LANG(((C_Type)X_C.Obj).M_Compiler())).Obj.Assign_hard(X_Conf);
                if (!((C_Configuration)X_Conf.Obj).M_Present(((C_Type)X_C.Obj).M_Whole_name()))
                {
                    M_Class_needs_testing = true;
                    return M_Class_needs_testing;
                }
                X_Test_results.Clear();
                C_String_functions.M_Split(X_Test_results, ((C_Configuration)X_Conf.Obj).M_Str(((C_Type)X_C.Obj).M_Whole_name()), " ");
                // Only the first two space-separated parts are compared. A negative hash stored as
                // "-5" parses back to -5 through M_Int, so it still matches.
                if (M_Int(X_Test_results[0]) != X_Hash || M_Int(X_Test_results[1]) != X_Size)
                {
                    M_Class_needs_testing = true;
                    return M_Class_needs_testing;
                }
                // An import with no record and no tests is skipped, an import with no record but
                // with tests forces testing, and a recorded import must still match its own hash
                // and size.
                for (var X_Ix_F_Import_ = 0; X_Ix_F_Import_ < ((C_Type)X_C.Obj).F_Import_.Count; X_Ix_F_Import_++)
                {
                    X_Import = ((C_Type)X_C.Obj).F_Import_[X_Ix_F_Import_].Obj.Assign_hard(X_Import);
                    X_Import_flag = ((C_Configuration)X_Conf.Obj).M_Present(((C_Type)X_Import.Obj).M_Whole_name());
                    if (!X_Import_flag && ((C_Type)X_Import.Obj).F_Test.Count == 0)
                        continue;
                    if (!X_Import_flag)
                    {
                        M_Class_needs_testing = true;
                        return M_Class_needs_testing;
                    }
                    X_Hash = M_hash_calc(((C_Parser)((C_Type)X_Import.Obj).F_Parse.Obj).F_Source);
                    X_Size = M_size_calc(((C_Parser)((C_Type)X_Import.Obj).F_Parse.Obj).F_Source);
                    // Cleared so the split fills X_Test_results from index 0, as before the loop.
                    X_Test_results.Clear();
                    C_String_functions.M_Split(X_Test_results, ((C_Configuration)X_Conf.Obj).M_Str(((C_Type)X_Import.Obj).M_Whole_name()), " ");
                    if (M_Int(X_Test_results[0]) != X_Hash || M_Int(X_Test_results[1]) != X_Size)
                    {
                        M_Class_needs_testing = true;
                        return M_Class_needs_testing;
                    }
                }
                return M_Class_needs_testing;
            }
            finally
            {
                // Releases the configuration and import references and disposes the split list on
                // every return path.
                X_Conf.Ref_dec_hard();
                X_Test_results.Dispose();
                X_Import.Ref_dec_hard();
            }
        }
        /// <summary>
        /// Over all lines, shifts the value left by one bit with wrap-around and XORs in each
        /// character code. With codes 65 and 66, ["AB"] gives 65, then 130 ^ 66 = 192. Lines are
        /// joined without a separator, so ["A","B"] hashes the same; M_size_calc tells them apart.
        /// </summary>
        public static int M_hash_calc(AL4.DynAStr X_Text)
        {
            if (++CNT_M_hash_calc == 0) { }
            int M_hash_calc = 0;

            int X_Val = 0;
            string X_S = "";
            int X_Sign = 0;
            int X_Excess = 0;
            for (var X_Ix_X_Text = 0; X_Ix_X_Text < X_Text.Count; X_Ix_X_Text++)
            {
                X_S = X_Text[X_Ix_X_Text];
                for (int Ix_X_S = 0; Ix_X_S <= X_S.Length - 1; Ix_X_S++)
                {
                    X_Sign = X_Val * 2;
                    // The bit shifted out at the top is fed back at the bottom (a rotation), so
                    // every character of the source counts, not only the last 32.
                    X_Excess = (int)((uint)X_Val >> 31);
                    X_Val = (X_Sign | X_Excess) ^ C_String_functions.M_Ord(AL4.AL4_system.Single_symbol(X_S, Ix_X_S));
                }
            }
            M_hash_calc = X_Val;
            return M_hash_calc;
        }
        /// <summary>
        /// Each line counts its length plus one, for example ["ab","c"] gives 3 + 2 = 5, and an
        /// empty list gives 0.
        /// </summary>
        public static int M_size_calc(AL4.DynAStr X_Text)
        {
            if (++CNT_M_size_calc == 0) { }
            int M_size_calc = 0;

            int X_Val = 0;

            string X_S = "";
            for (var X_Ix_X_Text = 0; X_Ix_X_Text < X_Text.Count; X_Ix_X_Text++)
            {
                X_S = X_Text[X_Ix_X_Text];
                X_Val += X_S.Length + 1;
            }
            M_size_calc = X_Val;
            return M_size_calc;
        }
        /// <summary>
        /// Stores "hash size X_P" under the class's whole name, so the next M_Class_needs_testing
        /// finds a matching record and answers false while the source is unchanged.
        /// </summary>
        public static void M_Testing_done(AL4.Ref_obj X_C, double X_P)
        {
            if (++CNT_M_Testing_done == 0) { }
            AL4.Ref_obj X_Conf = C_Configuration.NoneObj_C_Configuration.hard_link;
            try
            {
                X_Conf = C_Configuration.M_New_write_config("AL-IV", 0, "Testing\\" + C_Generator.M_TARGET_LANG(((C_Type)X_C.Obj).M_Compiler())).Obj.Assign_hard(X_Conf);
                ((C_Configuration)X_Conf.Obj).M_Set_s(((C_Type)X_C.Obj).M_Whole_name(), AL4.AL4_system.Str(M_hash_calc(((C_Parser)((C_Type)X_C.Obj).F_Parse.Obj).F_Source)) + " " + AL4.AL4_system.Str(M_size_calc(((C_Parser)((C_Type)X_C.Obj).F_Parse.Obj).F_Source)) + " " + AL4.AL4_system.Str(X_P));
            }
            finally
            {
                X_Conf.Ref_dec_hard();
            }
        }
        /// <summary>
        /// Deletes the class's record, so the next M_Class_needs_testing finds no record and
        /// answers true.
        /// </summary>
        public static void M_Testing_failed(AL4.Ref_obj X_C)
        {
            if (++CNT_M_Testing_failed == 0) { }
            AL4.Ref_obj X_Conf = C_Configuration.NoneObj_C_Configuration.hard_link;
            try
            {
                X_Conf = C_Configuration.M_New_write_config("AL-IV", 0, "Testing\\" + C_Generator.M_TARGET_LANG(((C_Type)X_C.Obj).M_Compiler())).Obj.Assign_hard(X_Conf);
                ((C_Configuration)X_Conf.Obj).M_Delete_value(((C_Type)X_C.Obj).M_Whole_name());
            }
            finally
            {
                X_Conf.Ref_dec_hard();
            }
        }
        /// <summary>
        /// Virtual so that Noneclass_C_Testing can replace it with an empty body.
        /// </summary>
        public virtual void M_CONSTRUCT()
        {
            if (++CNT_M_CONSTRUCT == 0) { }
        }
    }

	/// <summary>
	/// Shared none and dummy placeholder type for C_Testing; Erase does nothing for it.
	/// </summary>
	public class Noneclass_C_Testing : C_Testing
	{
		public override void Erase() { }
		public static AL4.Ref_obj New() { Noneclass_C_Testing i=new Noneclass_C_Testing(); i.hard_link = new AL4.Ref_obj(i,2); i.weak_link = new AL4.Ref_obj(i,1); i.Write = i; return i.hard_link; }
		public void Init_none() { var i = this; i.Is_NONE_object = true; }
		public override void M_CONSTRUCT()
        {
        }
	}


}
