/*
 * Turns the compiler's command line, and any options files it names, into compiler settings, then
 * builds the list of classes to compile. M_Parse_command_line feeds the whole command line to a
 * C_Parser as one source line and reads it token by token: bare or quoted tokens are source files,
 * tokens starting with "/" or "-" are options. An options file named with /@ is loaded, cut down
 * to one section by M_only_one_section, stripped of comments and spliced into the parser's lines,
 * so its options are read in place. The helpers resolve paths through environment variables and
 * the source and test folders. M_Collect_all_classes then starts from the first source file and
 * keeps creating and handling classes through M_Create_class until no new ones appear.
 */
using ApplicationException = System.ApplicationException;
using ArgumentException = System.ArgumentException;
using AssemblyName = System.Reflection.AssemblyName;
using AL4;
using CType = System.Type;
using Exception = System.Exception;
using Environment = System.Environment;
using StackOverflowException = System.StackOverflowException;
using IEnumerable = System.Collections.IEnumerable;
using IEnumerator = System.Collections.IEnumerator;
using OutOfMemoryException = System.OutOfMemoryException;
namespace AL4_project {

    public partial class C_Compiler : AL4.AL4_object {
        public virtual void M_Parse_command_line()
        {
            // Bumps this method's call counter; the comparison with zero has an empty body and
            // changes nothing.
            if ((++CNT_M_Parse_command_line) == 0){}
            Ref_obj LP = C_Parser.NoneObj_C_Parser.hard_link;
            string S_0 = "";
            int I = 0;
            int I2 = 0;
            string S2 = "";
            string S3 = "";
            int I3 = 0;
            bool B = false;
            Ref_obj XC1 = C_Text_file.NoneObj_C_Text_file.hard_link;
            DynAStr XA = new DynAStr();
            string S4 = "";
            int I4 = 0;
            bool B2 = false;
            string S5 = "";
            try {
                // The parser is created here and released in the finally block, so it lives only
                // for this call. It gets a weak link back to this compiler and the current
                // F_Warning_80 setting.
                LP = C_Parser.New().Obj.Assign_hard(LP);
                LP.Ref_dec_hard();
                ((C_Parser)LP.Obj.write).F_Compiler_ = this.hard_link.Obj.Assign_weak(((C_Parser)LP.Obj.write).F_Compiler_);
                ((C_Parser)LP.Obj.write).F_Class_ = C_Type.NoneObj_C_Type.hard_link.Obj.Assign_weak(((C_Parser)LP.Obj.write).F_Class_);
                ((C_Parser)LP.Obj.write).F_Warning_80 = F_Warning_80;
                // With F_USE_PARAMETERS the line is rebuilt from the separate parameters, each
                // followed by a space. If that gives nothing, or the flag is off, the raw process
                // command line is used instead.
                if (F_USE_PARAMETERS) {
                    S_0 = "";
                    for (I = 0; I <= C_System_functions.M_Count_param() - 1; I++) {
                        S_0 = S_0 + C_System_functions.M_Parameter(I) + " ";
                    }
                }
                if (C_String_functions.M_Trim(S_0).Equals("")) {
                    S_0 = M_get_command_line();
                }
                S_0 = C_String_functions.M_Trim(S_0);
                ((C_Parser)LP.Obj.write).F_Source.Add(S_0);
                // The first token is the program's own name, quoted or not, and is skipped without
                // being used.
                if (((C_Parser)LP.Obj).M_Next_char().Equals("" + '"')) {
                    ((C_Parser)LP.Obj).M_String_const(true);
                }
                else {
                    ((C_Parser)LP.Obj).M_Skip_to(" ");
                }
                // Reads one token per pass. The loop is bounded at about a million passes but
                // normally ends at the break below, once the last source line is used up.
                for (I = 0; I <= 1000000; I++) {
                    ((C_Parser)LP.Obj).M_Skip_sp();
                    // At the end of a line M_Fin is called and spaces are skipped again, so a
                    // token on a following spliced line can still be reached before the
                    // end-of-source test.
                    if (((C_Parser)LP.Obj).M_End_of_line()) {
                        ((C_Parser)LP.Obj).M_Fin();
                    }
                    ((C_Parser)LP.Obj).M_Skip_sp();
                    if (((C_Parser)LP.Obj).M_End_of_source()) {
                        break;
                    }
                    S3 = "";
                    S2 = "";
                    // I3 keeps the position where this token starts. Later cases compare it with
                    // F_Pos to tell whether anything was read.
                    I3 = ((C_Parser)LP.Obj).F_Pos;
                    string SW = ((C_Parser)LP.Obj).M_Next_char();
                    int SWI = -1;
                    // Adding '\0' makes an empty next char switch on '\0', which falls to the
                    // default. A '.' also selects nothing, so a token such as ".\file" is read as
                    // a plain file name.
                    switch((SW + '\0')[0]) {
                        case '"':
                            if (SW == "" + '"') SWI = 0;
                            break;
                        case '/':
                            if (SW == "/") SWI = 1;
                            break;
                        case '-':
                            if (SW == "-") SWI = 1;
                            break;
                        case '.':
                            break;
                    }
                    // Case 0 is a quoted file name and case 1 is an option. Otherwise the token up
                    // to the next space is taken as a file name.
                    switch (SWI) {
                    case 0:
                        S3 = ((C_Parser)LP.Obj).M_String_const(true);
                        break;
                    case 1:
                        ((C_Parser)LP.Obj).M_Skip_char();
                        // "/[name]" names the options-file section to use. Only the first one
                        // counts; once F_section is set, a later "/[" is read as an ordinary
                        // option.
                        if (F_section.Equals("") && ((C_Parser)LP.Obj).M_Symbol("[")) {
                            F_section = ((C_Parser)LP.Obj).M_Skip_to("]");
                            ((C_Parser)LP.Obj).M_Wait("]");
                            continue;
                        }
                        // The option name goes into S2, lowercased: "@", "!" plus an identifier,
                        // "$", or a plain identifier. S3 stays empty, which sends control to the
                        // option branch below.
                        if (((C_Parser)LP.Obj).M_Symbol("@")) {
                            S2 = "@";
                        }
                        else if (((C_Parser)LP.Obj).M_Symbol("!")) {
                            S2 = "!" + C_String_functions.M_Lower(((C_Parser)LP.Obj).M_Ident());
                        }
                        if (S2.Equals("") && ((C_Parser)LP.Obj).M_Symbol("$")) {
                            S2 = "$";
                        }
                        if (S2.Equals("")) {
                            S2 = C_String_functions.M_Lower(((C_Parser)LP.Obj).M_Ident());
                        }
                        break;
                    default:
                        S3 = ((C_Parser)LP.Obj).M_Skip_to(" ");
                        break;
                    }
                    // An option leaves S3 empty, so this decoding matters only for file names
                    // starting with "$" or "%".
                    S3 = M_Decode_env(S3);
                    if (! S3.Equals("")) {
                        // A missing file is retried with extension F_Ext, then F_Ext2, then
                        // F_Ext3, then ".AL4". Each try replaces the extension of the previous
                        // name, so "prog" can end up as "prog.AL4".
                        if (! C_File_path.M_Exists(S3)) {
                            S3 = C_File_path.M_Change_ext(S3, F_Ext);
                        }
                        if (! C_File_path.M_Exists(S3)) {
                            S3 = C_File_path.M_Change_ext(S3, F_Ext2);
                        }
                        if (! C_File_path.M_Exists(S3)) {
                            S3 = C_File_path.M_Change_ext(S3, F_Ext3);
                        }
                        if (! C_File_path.M_Exists(S3)) {
                            S3 = C_File_path.M_Change_ext(S3, ".AL4");
                        }
                        if (! C_File_path.M_Exists(S3)) {
                            M_Error("File not found: " + S3);
                        }
                        F_Source_files.Add(S3);
                        // Unless /project gave a name first, the first source file sets the
                        // project name. For example "C:\w\prog.AL4" gives "prog".
                        if (F_Source_files.Count == 1 && F_Project.Equals("")) {
                            F_Project = C_File_path.M_Change_ext(C_File_path.M_Extract_file_name(S3), "");
                        }
                        // The first file that has a folder part also sets the default source
                        // folder and resolves a "Compiled" destination.
                        M_collect_source_paths(S3);
                    }
                    else {
                        ((C_Parser)LP.Obj).M_Skip_sp();
                        I3 = ((C_Parser)LP.Obj).F_Pos;
                        string SW2 = S2;
                        int SW2I = -1;
                        // Option names are matched after lowercasing, so "/SRC" and "/src" are the
                        // same. Several spellings map to one case number, and an unmatched name
                        // gives -1, which reports an unknown option.
                        switch((SW2 + '\0')[0]) {
                            case 's':
                                if (SW2 == "src") SW2I = 0;
                                else if (SW2 == "source") SW2I = 0;
                                else if (SW2 == "src_test") SW2I = 0;
                                else if (SW2 == "source_test") SW2I = 0;
                                break;
                            case 'd':
                                if (SW2 == "dst") SW2I = 1;
                                else if (SW2 == "dest") SW2I = 1;
                                else if (SW2 == "destination") SW2I = 1;
                                else if (SW2 == "d") SW2I = 15;
                                else if (SW2 == "debug") SW2I = 15;
                                else if (SW2 == "do_not_localize") SW2I = 26;
                                break;
                            case 'e':
                                if (SW2 == "err") SW2I = 2;
                                else if (SW2 == "errors") SW2I = 2;
                                else if (SW2 == "ext") SW2I = 7;
                                else if (SW2 == "extension") SW2I = 7;
                                else if (SW2 == "ext2") SW2I = 8;
                                else if (SW2 == "ext3") SW2I = 9;
                                break;
                            case 'w':
                                if (SW2 == "warn") SW2I = 3;
                                else if (SW2 == "warnings") SW2I = 3;
                                else if (SW2 == "warn80") SW2I = 4;
                                else if (SW2 == "warning80") SW2I = 4;
                                break;
                            case 'v':
                                if (SW2 == "v") SW2I = 5;
                                else if (SW2 == "verbose") SW2I = 5;
                                else if (SW2 == "v2") SW2I = 6;
                                else if (SW2 == "vv") SW2I = 6;
                                else if (SW2 == "verbose2") SW2I = 6;
                                break;
                            case 'p':
                                if (SW2 == "prj") SW2I = 10;
                                else if (SW2 == "proj") SW2I = 10;
                                else if (SW2 == "project") SW2I = 10;
                                else if (SW2 == "param") SW2I = 21;
                                else if (SW2 == "parameters") SW2I = 21;
                                break;
                            case '@':
                                if (SW2 == "@") SW2I = 11;
                                break;
                            case 'a':
                                if (SW2 == "at") SW2I = 11;
                                break;
                            case '$':
                                if (SW2 == "$") SW2I = 12;
                                break;
                            case 'c':
                                if (SW2 == "copy") SW2I = 13;
                                break;
                            case 'f':
                                if (SW2 == "f") SW2I = 14;
                                else if (SW2 == "final") SW2I = 14;
                                break;
                            case 'o':
                                if (SW2 == "op") SW2I = 16;
                                else if (SW2 == "optimizations") SW2I = 16;
                                else if (SW2 == "ok") SW2I = 22;
                                else if (SW2 == "okwarnings") SW2I = 22;
                                else if (SW2 == "ok2") SW2I = 23;
                                else if (SW2 == "okok") SW2I = 23;
                                else if (SW2 == "okerrors") SW2I = 23;
                                break;
                            case 'n':
                                if (SW2 == "noc") SW2I = 17;
                                else if (SW2 == "noconsole") SW2I = 17;
                                else if (SW2 == "norun") SW2I = 20;
                                break;
                            case 't':
                                if (SW2 == "t") SW2I = 18;
                                else if (SW2 == "testreport") SW2I = 18;
                                break;
                            case 'r':
                                if (SW2 == "run") SW2I = 19;
                                else if (SW2 == "r") SW2I = 19;
                                break;
                            case '!':
                                if (SW2 == "!autoinline") SW2I = 24;
                                else if (SW2 == "!unroll") SW2I = 25;
                                else if (SW2 == "!loc") SW2I = 26;
                                else if (SW2 == "!localize") SW2I = 26;
                                else if (SW2 == "!uloc") SW2I = 27;
                                else if (SW2 == "!write_unlocalized") SW2I = 27;
                                else if (SW2 == "!platform") SW2I = 28;
                                else if (SW2 == "!platform_dependent") SW2I = 28;
                                break;
                        }
                        switch (SW2I) {
                        case 0:
                            // Names ending in "_test" (/src_test, /source_test) add a test-only
                            // source folder. The other spellings add a normal source folder.
                            B = C_String_functions.M_Ending(S2, "_test");
                            S3 = M_get_path(LP);
                            if (S3.Equals("")) {
                                M_Error("Source path is not specified for /src");
                            }
                            // A path starting with "." is made absolute, and one still starting
                            // with "%" after M_get_path is decoded once more. A missing directory
                            // is retried with a trailing slash before it is reported.
                            if (AL4_system.Single_symbol(S3, 0).Equals(".")) {
                                S3 = C_System_functions.M_Absolute_path(S3);
                            }
                            if (AL4_system.Single_symbol(S3, 0).Equals("%")) {
                                S3 = M_Decode_env(S3);
                            }
                            if (!C_File_path.M_Directory_exists(S3)) {
                                S3 = C_String_functions.M_Trailing_slash(S3);
                            }
                            if (! C_File_path.M_Directory_exists(S3)) {
                                M_Error("Directory not found: " + S3);
                            }
                            if (! (S3.Equals("") || ! B)) {
                                F_Source_test_paths.Add(S3);
                            }
                            else if (! S3.Equals("")) {
                                F_Source_paths.Add(S3);
                            }
                            // Every normal source folder is also copied into the test list
                            // whenever that list is shorter. For "/src A /src_test B" the lists
                            // end as source [A] and test [A, B].
                            if (F_Source_test_paths.Count < F_Source_paths.Count) {
                                F_Source_test_paths.Add(S3);
                            }
                            break;
                        case 1:
                            // The destination is made absolute with a trailing slash. If the
                            // parser has not moved since I3, no path was written and an error is
                            // reported.
                            if (((C_Parser)LP.Obj).M_Next_char().Equals("" + '"')) {
                                F_Destination = M_Decode_env(((C_Parser)LP.Obj).M_String_const(true));
                            }
                            else {
                                F_Destination = M_get_path(LP);
                            }
                            F_Destination = C_String_functions.M_Trailing_slash(C_System_functions.M_Absolute_path(F_Destination));
                            if (I3 == ((C_Parser)LP.Obj).F_Pos) {
                                M_Error("Destination path is not specified");
                            }
                            break;
                        case 2:
                            F_Max_err = ((C_Parser)LP.Obj).M_Number();
                            break;
                        case 3:
                            F_Max_warn = ((C_Parser)LP.Obj).M_Number();
                            break;
                        case 4:
                            F_Warning_80 = true;
                            break;
                        case 5:
                            F_Verbose = true;
                            break;
                        case 6:
                            F_Verbose2 = true;
                            break;
                        case 7:
                            // Extension options take an identifier and prefix the dot, so "/ext
                            // xyz" sets F_Ext to ".xyz".
                            F_Ext = "." + ((C_Parser)LP.Obj).M_Ident();
                            break;
                        case 8:
                            F_Ext2 = "." + ((C_Parser)LP.Obj).M_Ident();
                            break;
                        case 9:
                            F_Ext3 = "." + ((C_Parser)LP.Obj).M_Ident();
                            break;
                        case 10:
                            F_Project = ((C_Parser)LP.Obj).M_Ident();
                            break;
                        case 11:
                            S3 = M_get_path(LP);
                            if (I3 == ((C_Parser)LP.Obj).F_Pos) {
                                M_Error("Options file is not specified for /@");
                            }
                            if (!C_File_path.M_Exists(S3)) {
                                M_Error("File not found: " + S3);
                            }
                            // The options file is read into XA, cut to the chosen section and
                            // cleaned of comments. The comment clean-up blanks lines but keeps
                            // their number.
                            XC1 = C_Text_file.New().Obj.Assign_hard(XC1);
                            XC1.Ref_dec_hard();
                            ((C_Text_file)XC1.Obj.write).F_Path = S3;
                            XA.Clear();
                            ((C_Text_file)XC1.Obj).M_Load(XA);
                            M_only_one_section(XA);
                            M_remove_options_comments(XA);
                            // The file's lines are inserted right after the current line, in
                            // order, and the rest of the current line from F_Pos is appended as a
                            // new last line. The parser then jumps to the first inserted line. As
                            // a result, the file's options are read next, and the options written
                            // after /@ on the command line are read after them.
                            int XPT0 = XA.Count;
                            for (int xi0 = 0; xi0 < XPT0; xi0++) {
                                S4 = XA[xi0];
                                ((C_Parser)LP.Obj).F_Source.Insert(((C_Parser)LP.Obj).F_Line + 1 + xi0, S4);
                            }
                            ((C_Parser)LP.Obj.write).F_Source.Add(AL4_system.Substring(((C_Parser)LP.Obj).F_Source[((C_Parser)LP.Obj).F_Line], ((C_Parser)LP.Obj).F_Pos, (((C_Parser)LP.Obj).F_Source[((C_Parser)LP.Obj).F_Line]).Length - 1));
                            ((C_Parser)LP.Obj.write).F_Line = ((C_Parser)LP.Obj).F_Line + 1;
                            ((C_Parser)LP.Obj.write).F_Pos = 0;
                            // The working folder moves to the options file's folder, so relative
                            // paths read after this point are taken from there.
                            S3 = C_File_path.M_Extract_path(S3);
                            if (! S3.Equals("")) {
                                C_System_functions.M_Set_working_dir(S3);
                            }
                            break;
                        case 12:
                            S3 = ((C_Parser)LP.Obj).M_Ident();
                            I4 = ((C_Parser)LP.Obj).F_Pos;
                            // A repeated definition is warned about but still added.
                            // F_Defined_name and F_Defined_value stay parallel because each branch
                            // below adds exactly one value.
                            if (F_Defined_name.Contains("$" + S3)) {
                                M_Warning("$" + S3 + " is defined more then once: " + ((C_Parser)LP.Obj).M_Next20());
                            }
                            F_Defined_name.Add("$" + S3);
                            // "$NAME=value" stores the value, read like a path with environment
                            // decoding. A plain "$NAME" stores an empty value.
                            if (((C_Parser)LP.Obj).M_Symbol("=")) {
                                F_Defined_value.Add(M_get_path(LP));
                            }
                            else if (((C_Parser)LP.Obj).F_Pos == I4 && ((C_Parser)LP.Obj).M_Symbol(".")) {
                                // Only a "." written right after the name (at I4) makes
                                // "$NAME.suffix", which gets an empty value.
                                F_Defined_name[F_Defined_name.Count - 1] = F_Defined_name[F_Defined_name.Count - 1] + "." + ((C_Parser)LP.Obj).M_Ident();
                                F_Defined_value.Add("");
                            }
                            else {
                                F_Defined_value.Add("");
                            }
                            break;
                        case 13:
                            I4 = ((C_Parser)LP.Obj).F_Pos;
                            // "/copy -binary file" marks the entry with a "<bin>" prefix. In every
                            // other case, including a "-" not followed by "binary", the position
                            // goes back to I4 and the whole token is read as the path.
                            B2 = ((C_Parser)LP.Obj).M_Symbol("-");
                            if (B2) {
                                B2 = ((C_Parser)LP.Obj).M_Symbol("binary");
                                B2 = B2 || ((C_Parser)LP.Obj).M_Symbol("BINARY");
                            }
                            if (B2) {
                                S3 = M_get_path(LP);
                                S5 = "<bin>";
                            }
                            else {
                                ((C_Parser)LP.Obj.write).F_Pos = I4;
                                S3 = M_get_path(LP);
                                S5 = "";
                            }
                            // The same name is resolved twice, once against the source folders for
                            // F_Copy_files and once against the test folders for
                            // F_Copy_files_test. The finally puts back the unresolved name so the
                            // second lookup starts from it.
                            string SWT0 = S3;
                            try {
                                // A name that does not exist as given and has no backslash is
                                // looked up in each source folder in turn. A leading "%NAME%" is
                                // replaced from the environment.
                                if (! C_File_path.M_Exists(S3) && ! S3.Contains("\\")) {
                                    S3 = M_find_in_source(S3);
                                }
                                if (AL4_system.Single_symbol(S3, 0).Equals("%")) {
                                    S3 = M_replace_environment_var(S3);
                                }
                                if (! C_File_path.M_Exists(S3)) {
                                    M_Error("File (to copy) not found: " + S3);
                                }
                                F_Copy_files.Add(S5 + S3);
                            }
                            finally {
                                S3 = SWT0;
                            }
                            // Same resolution as above, but searching the test source folders.
                            if (! C_File_path.M_Exists(S3) && ! S3.Contains("\\")) {
                                S3 = M_find_in_test_source(S3);
                            }
                            if (AL4_system.Single_symbol(S3, 0).Equals("%")) {
                                S3 = M_replace_environment_var(S3);
                            }
                            if (! C_File_path.M_Exists(S3)) {
                                M_Error("File (to copy) not found: " + S3);
                            }
                            F_Copy_files_test.Add(S5 + S3);
                            break;
                        case 14:
                            F_Final = true;
                            break;
                        case 15:
                            F_Debugging = true;
                            break;
                        case 16:
                            // "+" selects all letters A to Z and "-" a single space. The space is
                            // not empty, so the default set at the end does not bring the letters
                            // back.
                            F_Optimizations = C_String_functions.M_Trim(M_get_path(LP));
                            M_check_optimizations_flags();
                            break;
                        case 17:
                            F_Noconsole = true;
                            break;
                        case 18:
                            // "/t-" turns the report off, "/t+" leaves it unchanged, and "/t SHOW"
                            // or "/t+SHOW" also shows it.
                            if (((C_Parser)LP.Obj).M_Symbol("-")) {
                                F_Test_report = false;
                            }
                            else if (((C_Parser)LP.Obj).M_Symbol("+")) {
                                F_Test_report_show = ((C_Parser)LP.Obj).M_Symbol("SHOW") || F_Test_report_show;
                            }
                            else if (((C_Parser)LP.Obj).M_Symbol("SHOW")) {
                                F_Test_report_show = true;
                            }
                            break;
                        case 19:
                            F_Run = true;
                            break;
                        case 20:
                            // /norun also turns on both "ok" flags, as /okok does.
                            F_Run = false;
                            F_Ok = true;
                            F_Ok2 = true;
                            break;
                        case 21:
                            ((C_Parser)LP.Obj).M_Wait("[");
                            // Expects "[...]" and stores everything up to the closing bracket as
                            // F_Param.
                            I3 = ((C_Parser)LP.Obj).F_Pos;
                            F_Param = ((C_Parser)LP.Obj).M_Skip_to("]");
                            ((C_Parser)LP.Obj).M_Wait("]");
                            break;
                        case 22:
                            F_Ok = true;
                            break;
                        case 23:
                            F_Ok = true;
                            F_Ok2 = true;
                            break;
                        case 24:
                            F_Not_auto_inline = true;
                            break;
                        case 25:
                            F_Not_unroll = true;
                            break;
                        case 26:
                            F_Do_not_localize = true;
                            break;
                        case 27:
                            F_Do_not_save_unlocalized = true;
                            break;
                        case 28:
                            F_Do_not_show_platform_dependent = true;
                            break;
                        default:
                            M_Error("Unknown compiler option: " + S2);
                            break;
                        }
                    }
                }
                // With no /op option, all optimization letters A to Z are used. /debug clears them
                // afterwards whatever was set.
                if (F_Optimizations.Equals("")) {
                    F_Optimizations = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
                }
                if (F_Debugging) {
                    F_Optimizations = "";
                }
                if (F_Source_files.Count == 0) {
                    M_Error("There are no source files specified");
                }
                // A destination without a drive colon is placed under the first source folder when
                // that folder has one. For example "out\" with source "C:\w" becomes "C:\w\out\".
                if (! F_Destination.Contains(":") && F_Source_paths[0].Contains(":")) {
                    F_Destination = C_String_functions.M_Trailing_slash(F_Source_paths[0]) + F_Destination;
                }
                if (F_Verbose) {
                    System.Console.Write("" + "Destination: " + F_Destination + (char) 13 + (char) 10);
                }
                // /final cannot be combined with a "$REPORT_LEAKS" definition or with /debug.
                if (F_Final && F_Defined_name.IndexOf("$REPORT_LEAKS") >= 0) {
                    M_Error("Options /final and $REPORT_LEAKS are not compatible");
                }
                if (F_Final && F_Debugging) {
                    M_Error("Options /final and /debug are not compatible");
                }
            }
            catch (OutOfMemoryException XEAny) {
                // Out of memory is reported. It is rethrown only when AL4_system.Recursion_counter
                // shows a nested call; otherwise parsing just ends.
                AL4_system.Any_exception(XEAny);
                if (AL4_system.Recursion_counter > 1) throw ;
                return;
            }
            finally {
                // Releases the parser and the options-file reader and disposes the line buffer on
                // every exit path.
                LP.Ref_dec_hard();
                XC1.Ref_dec_hard();
                XA.Dispose();
            }
        }
        /// <summary>
        /// Keeps only the lines of section F_section in X_Lines: everything up to and including the
        /// "[F_section]" header is deleted, then everything from the next line starting with "["
        /// onward. For lines a, [x], b, [y], c and section x, only b remains. With no section
        /// chosen, only the lines before the first header remain.
        /// </summary>
        public virtual void M_only_one_section(DynAStr X_Lines)
        {
            if ((++CNT_M_only_one_section) == 0){}
            int I = 0;
            string S = "";
            int I2 = 0;
            if (F_section.Equals("")) {
                I = 0;
            }
            else {
                I = X_Lines.Count;
                for (int xi0 = 0; xi0 < X_Lines.Count; xi0++) {
                    S = X_Lines[xi0];
                    // A header is found only when "[" is the first character; the trimmed line
                    // must then equal "[" + F_section + "]".
                    if (AL4_system.Single_symbol(S, 0).Equals("[") && C_String_functions.M_Trim(S).Equals("[" + F_section + "]")) {
                        I = xi0 + 1;
                        break;
                    }
                }
            }
            // Deletes from the end toward the start so the remaining indexes stay valid.
            for (I2 = I - 1; I2 >= 0; I2--) {
                if (I2 >= 0 && I2 < X_Lines.Count) X_Lines.Delete(I2);
            }
            // The first header after the kept part ends the section. The method returns right
            // after cutting, so the message below is shown only when no later header was found.
            for (int xi0 = 0; xi0 < X_Lines.Count; xi0++) {
                S = X_Lines[xi0];
                if (AL4_system.Single_symbol(S, 0).Equals("[")) {
                    for (I2 = X_Lines.Count - 1; I2 >= xi0; I2--) {
                        if (I2 >= 0 && I2 < X_Lines.Count) X_Lines.Delete(I2);
                    }
                    return;
                }
            }
            // An empty result is reported on the console in colour, then the colours are reset and
            // a line break is written.
            if (X_Lines.Count == 0) {
                M_Console_colors(12, 14);
                System.Console.Write("Section [" + F_section + "] was not found");
                M_Console_colors(7, 0);
                System.Console.Write("" + (char) 13 + (char) 10);
            }
        }
        /// <summary>
        /// Expands the shorthand values of F_Optimizations. Any other string is kept as written.
        /// </summary>
        public virtual void M_check_optimizations_flags()
        {
            if ((++CNT_M_check_optimizations_flags) == 0){}
            if (F_Optimizations.Equals("+")) {
                F_Optimizations = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            }
            if (F_Optimizations.Equals("-")) {
                F_Optimizations = " ";
            }
        }
        /// <summary>
        /// Replaces a leading "%NAME%" in X_Path with the value of environment variable NAME, which
        /// must name an existing directory. For example "%T%\lib\a.dll" with T set to "C:\T" gives
        /// "C:\T\lib\a.dll". No separator is added between the value and the rest.
        /// </summary>
        public virtual string M_replace_environment_var(string X_Path)
        {
            if ((++CNT_M_replace_environment_var) == 0){}
            string R = "";
            string S = "";
            int I = 0;
            string S2 = "";
            string S3 = "";
            S = AL4_system.Substring(X_Path, 1, X_Path.Length - 1);
            I = AL4_system.Find_str(S, "%");
            S2 = AL4_system.Substring(S, 0, I - 1);
            S3 = C_System_functions.M_Get_environment_var(S2);
            if (! C_File_path.M_Directory_exists(S3)) {
                M_Error("Directory " + S3 + " (from environment variable %" + S2 + "%) does not exist");
            }
            R = S3 + AL4_system.Substring(S, I + 1, S.Length - 1);
            return R;
        }
        /// <summary>
        /// Blanks every line whose first non-blank character is "#" and right-trims all lines. The
        /// line count stays the same, so each line keeps its index.
        /// </summary>
        public static void M_remove_options_comments(DynAStr X_S)
        {
            if ((++CNT_M_remove_options_comments) == 0){}
            string S = "";
            for (int xi0 = 0, XPT1 = X_S.Count - 1; xi0 <=XPT1; xi0++) {
                S = X_S[xi0];
                if (AL4_system.Single_symbol(C_String_functions.M_TrimL(S), 0).Equals("#")) {
                    X_S[xi0] = "";
                }
                X_S[xi0] = C_String_functions.M_TrimR(X_S[xi0]);
            }
        }
        /// <summary>
        /// Reads one path argument at the parser's position: a quoted string, or everything up to
        /// the next space. A leading "$" or "%" variable is then expanded.
        /// </summary>
        public static string M_get_path(Ref_obj X_P)
        {
            if ((++CNT_M_get_path) == 0){}
            string R = "";
            if (((C_Parser)X_P.Obj).M_Next_char().Equals("" + '"')) {
                R = ((C_Parser)X_P.Obj).M_String_const(true);
            }
            else {
                R = ((C_Parser)X_P.Obj).M_Skip_to(" ");
            }
            R = M_Decode_env(R);
            return R;
        }
        /// <summary>
        /// Returns the first source folder, in F_Source_paths order, that contains X_F, as folder
        /// plus name.
        /// </summary>
        public virtual string M_find_in_source(string X_F)
        {
            if ((++CNT_M_find_in_source) == 0){}
            string R = "";
            string S = "";
            for (int xi0 = 0, XPT2 = F_Source_paths.Count - 1; xi0 <=XPT2; xi0++) {
                S = F_Source_paths[xi0];
                R = C_String_functions.M_Trailing_slash(S) + X_F;
                if (C_File_path.M_Exists(R)) {
                    return R;
                }
            }
            // If no folder has the file, an error is reported and R holds the last combination
            // tried, or "" when there are no source folders.
            M_Error("File not found: " + X_F);
            return R;
        }
        /// <summary>
        /// Same search as M_find_in_source, but over the test source folders, with an error text
        /// that names the test stage.
        /// </summary>
        public virtual string M_find_in_test_source(string X_F)
        {
            if ((++CNT_M_find_in_test_source) == 0){}
            string R = "";
            string S = "";
            for (int xi0 = 0, XPT3 = F_Source_test_paths.Count - 1; xi0 <=XPT3; xi0++) {
                S = F_Source_test_paths[xi0];
                R = C_String_functions.M_Trailing_slash(S) + X_F;
                if (C_File_path.M_Exists(R)) {
                    return R;
                }
            }
            M_Error("File not found: " + X_F + " (for test stage only)");
            return R;
        }
        /// <summary>
        /// Expands a leading "$NAME/rest" or "%NAME%rest" into the variable's value with a trailing
        /// slash, followed by the rest. For example "%HOME%\src" with HOME set to "C:\U" gives
        /// "C:\U\src". Any other path is returned unchanged.
        /// </summary>
        public static string M_Decode_env(string X_Path)
        {
            if ((++CNT_M_Decode_env) == 0){}
            string R = "";
            int I = 0;
            string S = "";
            string S2 = "";
            R = X_Path;
            // For "$" the name ends at the first "/". For "%" it ends at the next "%", searched
            // from index 2.
            if ("$%".Contains(AL4_system.Single_symbol(X_Path, 0))) {
                if (AL4_system.Single_symbol(X_Path, 0).Equals("$")) {
                    I = AL4_system.Find_str(X_Path, "/");
                }
                else {
                    I = C_String_functions.M_Find_from(X_Path, 2, "%");
                }
                S = AL4_system.Substring(X_Path, 1, I - 1);
                S2 = C_System_functions.M_Get_environment_var(S);
                // An unset variable named AL4 falls back to a fixed folder. Any other unset
                // variable gives an empty value, so the rest of the path stands alone.
                if (S.Equals("AL4") && S2.Equals("")) {
                    S2 = "D:\\AL-IV\\";
                }
                else {
                    S2 = C_String_functions.M_Trailing_slash(S2);
                }
                S2 = C_String_functions.M_Trailing_slash(S2);
                // A backslash right after the name is skipped, because the value already ends with
                // a slash. This avoids a doubled separator.
                if (AL4_system.Single_symbol(X_Path, I + 1).Equals("\\")) {
                    I = I + 1;
                }
                R = S2 + AL4_system.Substring(X_Path, I + 1, X_Path.Length - 1);
            }
            return R;
        }
        /// <summary>
        /// Looks for source X_S with extension F_Ext, F_Ext2 or F_Ext3 in each folder of
        /// X_Where_search, folder by folder. It returns only the name with the extension found, not
        /// the folder. A ".*" extension is dropped first, so "unit.*" is tried as "unit" plus each
        /// extension.
        /// </summary>
        public virtual string M_Find_source_to_copy(string X_S, DynAStr X_Where_search)
        {
            if ((++CNT_M_Find_source_to_copy) == 0){}
            string R = "";
            string S = "";
            string S2 = "";
            S = X_S;
            if (C_String_functions.M_Ending(X_S, ".*")) {
                S = C_File_path.M_Change_ext(X_S, "");
            }
            for (int xi0 = 0, XPT4 = X_Where_search.Count - 1; xi0 <=XPT4; xi0++) {
                S2 = X_Where_search[xi0];
                S2 = C_String_functions.M_Trailing_slash(S2);
                if (C_File_path.M_Exists(S2 + S + F_Ext)) {
                    R = S + F_Ext;
                    return R;
                }
                if (C_File_path.M_Exists(S2 + S + F_Ext2)) {
                    R = S + F_Ext2;
                    return R;
                }
                if (C_File_path.M_Exists(S2 + S + F_Ext3)) {
                    R = S + F_Ext3;
                    return R;
                }
            }
            // If no folder has the file, an error is reported and an empty string is returned.
            M_Error("Could not find source to copy: " + X_S);
            return R;
        }
        /// <summary>
        /// Applies a source file's folder to settings that were not given on the command line.
        /// </summary>
        public virtual void M_collect_source_paths(string X_Path)
        {
            if ((++CNT_M_collect_source_paths) == 0){}
            try {
                // Only the first source file with a folder part sets the default source folder. It
                // is also added to the test folders so both lists stay level.
                if (F_Source_paths.Count == 0) {
                    if (X_Path.Contains("\\") || X_Path.Contains("/")) {
                        F_Source_paths.Add(C_File_path.M_Extract_path(X_Path));
                        if (F_Source_test_paths.Count < F_Source_paths.Count) {
                            F_Source_test_paths.Add(C_File_path.M_Extract_path(X_Path));
                        }
                    }
                }
                // Only the exact value "Compiled" is replaced, by a "Compiled" folder beside the
                // source file. Like a /dst path it is made absolute, since the build later works
                // in other folders.
                if (F_Destination.Equals("Compiled")) {
                    F_Destination = C_System_functions.M_Absolute_path(C_String_functions.M_Trailing_slash(C_File_path.M_Extract_path(X_Path)) + "Compiled");
                }
            }
            catch (OutOfMemoryException XEAny) {
                AL4_system.Any_exception(XEAny);
                if (AL4_system.Recursion_counter > 1) throw ;
                return;
            }
            finally {
            }
        }
        /// <summary>
        /// Works through F_All_classes as a queue, starting from the class of the first source
        /// file. Count is read again on every pass, so classes added while a header or import is
        /// handled are processed too. The method returns once the index reaches the end.
        /// </summary>
        public virtual void M_Collect_all_classes()
        {
            if ((++CNT_M_Collect_all_classes) == 0){}
            int I = 0;
            int I2 = 0;
            M_Create_class(F_Source_files[0]);
            I = 0;
            for (int xi0 = 0; xi0 <=2147483646; xi0++) {
                if (! (I < F_All_classes.Count)) {
                    return ;
                }
                // F_Current_class points at the class being handled during its header and import
                // steps, and is put back in the finally even if a step throws.
                Ref_obj Xargcurrent_class0 = F_Current_class;
                try {
                    F_Current_class = F_All_classes[I].Obj.Assign_hard(F_Current_class);
                    ((C_Type)F_Current_class.Obj).M_Handle_header();
                    ((C_Type)F_Current_class.Obj).M_Handle_import();
                }
                finally {
                    F_Current_class = Xargcurrent_class0.Obj.Assign_hard(F_Current_class);
                }
                I++;
            }
        }
        /// <summary>
        /// Returns the class for X_Path, creating it at most once. A bare name is first matched
        /// against known class names written as "{name}". Otherwise the resolved file path is
        /// compared case-insensitively with the paths of known classes, and a new C_Type is made
        /// only when nothing matches.
        /// </summary>
        public virtual Ref_obj M_Create_class(string X_Path)
        {
            if ((++CNT_M_Create_class) == 0){}
            // More than 128 nested calls throw before the try block, so this call's catch and
            // finally do not run and the caller's catch receives it. Otherwise the counter goes up
            // here and comes down in the finally.
            if (AL4_system.Recursion_counter > 128) throw new TooDeepRecursionException();AL4_system.Recursion_counter++;
            Ref_obj R = C_Type.NoneObj_C_Type.hard_link;
            Ref_obj XC1 = C_Type.NoneObj_C_Type.hard_link;
            string S = "";
            string S2 = "";
            Ref_obj XC2 = C_Type.NoneObj_C_Type.hard_link;
            try {
                int XPT5;
                int xi0;
                if (! X_Path.Contains("\\") && ! X_Path.Contains("/")) {
                    XPT5 = F_All_classes.Count;
                    for (xi0 = 0; xi0 < XPT5; xi0++) {
                        XC1 = F_All_classes[xi0].Obj.Assign_hard(XC1);
                        if (((C_Type)XC1.Obj).F_Names.Contains("{" + X_Path + "}")) {
                            R = XC1.Obj.Assign_hard(R);
                            return R;
                        }
                    }
                }
                // The class path is looked up first with the flag true, then with false. A result
                // must both exist and contain a folder separator to be used.
                S = M_find_class_path(X_Path, true);
                if (! C_File_path.M_Exists(S) || ! S.Contains("\\") && ! S.Contains("/")) {
                    S = M_find_class_path(X_Path, false);
                }
                if (! C_File_path.M_Exists(S) || ! S.Contains("\\") && ! S.Contains("/")) {
                    M_Error("File was not found for class: " + X_Path);
                    return R;
                }
                // Paths are compared in lowercase, so the same file reached with different letter
                // case gives the same class.
                S2 = C_String_functions.M_Lower(S);
                int XPT6 = F_All_classes.Count;
                for (xi0 = 0; xi0 < XPT6; xi0++) {
                    XC1 = F_All_classes[xi0].Obj.Assign_hard(XC1);
                    if (S2.Equals(C_String_functions.M_Lower(((C_Type)XC1.Obj).F_Path))) {
                        R = XC1.Obj.Assign_hard(R);
                        return R;
                    }
                }
                if (F_Verbose2) {
                    System.Console.Write("Create new class " + X_Path + ".............." + (char) 13 + (char) 10);
                }
                // A new class gets its path, kind CLASS and an original type index of -1 before
                // M_CONSTRUCT. It is added to F_All_classes, where M_Collect_all_classes will also
                // handle it.
                XC2 = C_Type.New().Obj.Assign_hard(XC2);
                XC2.Ref_dec_hard();
                ((C_Type)XC2.Obj.write).F_Path = S;
                ((C_Type)XC2.Obj.write).F_Kind = C_Type.E_kind_type.CLASS;
                ((C_Type)XC2.Obj.write).F_Original_type_index = -1;
                ((C_Type)XC2.Obj).M_CONSTRUCT();
                F_All_classes.Add_obj_hard(XC2);
                R = XC2.Obj.Assign_hard(R);
                M_class_just_created(R);
                return R;
            }
            catch (OutOfMemoryException XEAny) {
                // Errors are reported, and rethrown while an enclosing call is still counted. The
                // outermost call returns the none object instead.
                AL4_system.Any_exception(XEAny);
                if (AL4_system.Recursion_counter > 1) throw ;
                return C_Type.NoneObj_C_Type.hard_link;
            }
            catch (TooDeepRecursionException XEDeepRec) {
                AL4_system.Any_exception(XEDeepRec);
                if (AL4_system.Recursion_counter > 1) throw ;
                return C_Type.NoneObj_C_Type.hard_link;
            }
            finally {
                AL4_system.Recursion_counter--;
                XC1.Ref_dec_hard();
                XC2.Ref_dec_hard();
            }
        }
    }
}
