/*
 * Reports compiler diagnostics and handles test-build data for C_Compiler. Errors and warnings are
 * located in the source, localized, coloured, and written both to the console and to an HTML log,
 * with duplicate suppression and count limits that can halt compilation. The file also numbers all
 * methods globally and launches the external test-report tool. It reads per-class .constants files
 * under TEST$ and writes their values back into constant expressions, using the string parsers
 * here to decode them. Shared state lives in fields such as the error and warning counters, the
 * last reported class and line, F_path_log and the log colours, and M_Console_color must set
 * F_color_log before M_Write_m logs with it.
 */
namespace AL4_project
{
  using System;
  using AL4;

  public partial class C_Compiler : AL4.AL4_object
  {
    /// <summary>
    /// Gives every method of every class in F_All_classes a consecutive F_Global_n, starting at 1,
    /// in class order and then method order; methods whose F_Final_name is "-" are skipped and keep
    /// whatever number they had.
    /// </summary>
    public virtual void M_renumber_all_functions()
    {
      // Counts calls to this method; the empty if-body does nothing, and the same pattern opens
      // every method here.
      if ((CNT_M_renumber_all_functions = CNT_M_renumber_all_functions + 1) == 0) { }
      int X_Num = 0;
      AL4.Ref_obj X_List = C_Type.NoneObj_C_Type.hard_link;
      AL4.Ref_obj X_Met = C_Fun.NoneObj_C_Fun.hard_link;
      try
      {
        X_Num = 0;
        int stop_15 = F_All_classes.Count;
        for (int X_C = 0; X_C <= stop_15 - 1; X_C ++)
        {
          // The loop locals begin as the None object's link so that the finally block can always
          // call Ref_dec_hard on them, even if no class or method was visited.
          X_List = F_All_classes[X_C].Obj.Assign_hard(X_List);
          int stop_16 = ((C_Type)(X_List.Obj)).F_Method.Count;
          for (int X_M = 0; X_M <= stop_16 - 1; X_M ++)
          {
            X_Met = ((C_Type)(X_List.Obj)).F_Method[X_M].Obj.Assign_hard(X_Met);
            if (((C_Fun)(X_Met.Obj)).F_Final_name.Equals("-"))
            {
            }
            else
            {
              X_Num ++;
              ((C_Fun)(X_Met.Obj.write)).F_Global_n = X_Num;
            }
          }
        }
      }
      finally
      {
        X_List.Ref_dec_hard();
        X_Met.Ref_dec_hard();
      }
    }

    /// <summary>
    /// Left-pads the decimal text of X_N with zeros to at least X_D characters, e.g. M_StrZ(7, 3)
    /// gives "007"; a number already X_D or more characters long is returned unchanged because the
    /// loop range is empty.
    /// </summary>
    public static string M_StrZ(int X_N, int X_D)
    {
      if ((CNT_M_StrZ = CNT_M_StrZ + 1) == 0) { }
      string Result = "";
      int X_I = 0;
      Result = AL4.AL4_system.Str(X_N);
      int start_17 = Result.Length + 1;
      int stop_17 = X_D;
      for(X_I = start_17; X_I <= stop_17; X_I ++)
      {
        Result = "0" + Result;
      }
      return Result;
    }

    public virtual void M_do_test_report()
    {
      if ((CNT_M_do_test_report = CNT_M_do_test_report + 1) == 0) { }
      string X_Report_path = "";
      string X_ext = "";
      string X_Report_html_path = "";
      Exception X2EXC0 = null;
      try
      {
        // A non-empty AL4_TEST_REPORT overrides the default tool location; in that case X_ext
        // stays empty, so the path ends in plain "Test_report".
        X_Report_path = C_System_functions.M_Get_environment_var("AL4_TEST_REPORT");

        if (X_Report_path.Equals(""))
        {
          // With $LINUX or $MAC defined, the default directory is derived from %AL%; otherwise it
          // is derived from %AL4% and the .exe extension is added.
          if (F_Defined_name.Contains("$LINUX") || F_Defined_name.Contains("$MAC"))
          {
            X_Report_path = M_Decode_env("%AL%/AL4/Tools/Test_report/");
          }
          else
          {
            X_Report_path = M_Decode_env("%AL4%\\AL4\\Tools\\Test_report\\");
            X_ext = ".exe";
          }

          // If the tool is not directly in the default directory, the Compiled subdirectory is
          // used instead.
          if (!C_File_path.M_Exists(X_Report_path + "Test_report.exe"))
          {
            X_Report_path += "Compiled\\";
          }
        }

        X_Report_path = C_String_functions.M_Trailing_slash(X_Report_path) + "Test_report" + X_ext;

        if (!C_File_path.M_Exists(X_Report_path))
        {
          M_Warning("Application " + X_Report_path + " was not found - report was not created");
          return;
        }

        // In show mode the tool is run on F_Destination and then TEST$\index.html is opened if it
        // exists; otherwise only the tool is run, with a different mode argument.
        if (F_Test_report_show)
        {
          C_System_functions.M_Execute_program(X_Report_path, F_Destination, 1);
          X_Report_html_path = C_String_functions.M_Trailing_slash(F_Destination) + "TEST$\\index.html";
          if (C_File_path.M_Exists(X_Report_html_path))
          {
            C_System_functions.M_Execute_program(X_Report_html_path, "", 0);
          }
        }
        else
        {
          C_System_functions.M_Execute_program(X_Report_path, F_Destination, 0);
        }
      }
      catch (System.OutOfMemoryException X2)
      {
        X2EXC0 = X2;
        AL4.AL4_system.Any_exception(X2EXC0);
        if (AL4.AL4_system.Recursion_counter > 1) throw;

        return;
      }
    }

    /// <summary>
    /// Runs in two passes: first it collects constant values from every class's TEST$\&lt;final
    /// name&gt;.constants file into X_Const_vals, indexed by constant number; then it turns each
    /// matching constant expression into a calculated CONST expression backed by a new C_Var
    /// holding the parsed value.
    /// </summary>
    public virtual void M_load_and_apply_constants_calculated()
    {
      if ((CNT_M_load_and_apply_constants_calculated = CNT_M_load_and_apply_constants_calculated + 1) == 0) { }
      AL4.DynAStr X_Const_vals = new AL4.DynAStr();
      AL4.Ref_obj X_Type_l = C_Type.NoneObj_C_Type.hard_link;
      string X_Const_path = "";
      AL4.Ref_obj X_Const_f = C_Text_file.NoneObj_C_Text_file.hard_link;
      AL4.DynAStr X_Const_lines = new AL4.DynAStr();
      int X_I = 0;
      int X_N = 0;
      int X_J = 0;
      AL4.Ref_obj X_Expr = C_Expr.NoneObj_C_Expr.hard_link;
      string X_Val = "";
      AL4.Ref_obj X_Var = C_Var.NoneObj_C_Var.hard_link;
      Exception X2EXC0 = null;
      try
      {
        try
        {
          X_Const_vals.Clear();

        int stop_18 = F_All_classes.Count;
        for (int X_C = 0; X_C <= stop_18 - 1; X_C ++)
        {
          X_Type_l = F_All_classes[X_C].Obj.Assign_hard(X_Type_l);
          X_Const_path = C_String_functions.M_Trailing_slash(F_Destination) + "TEST$\\" + ((C_Type)(X_Type_l.Obj)).F_Final_name + ".constants";

          X_Const_f = C_Text_file.New().Obj.Assign_hard(X_Const_f);
          X_Const_f.Ref_dec_hard();
          ((C_Text_file)(X_Const_f.Obj.write)).F_Path = X_Const_path;
          X_Const_lines.Clear();
          X_Const_lines.Clear();
          ((C_Text_file)(X_Const_f.Obj)).M_Load(X_Const_lines);

          // The file is read as pairs: an even-indexed line holds the constant number and the next
          // line its value, and stopping at Count - 2 ignores an unpaired last line.
          int start_19 = 0;
          int stop_19 = X_Const_lines.Count - 2;
          for (X_I = start_19; X_I <= stop_19; X_I ++)
          {
            if (AL4.AL4_system.Safe_rest(X_I, 2) == 1) continue;
            X_J = M_string_to_int(X_Const_lines[X_I]);

            // The list is padded with empty strings up to index X_J, e.g. with Count 2 and X_J 3
            // it gains two entries, so the assignment below is always in range.
            int start_20 = X_Const_vals.Count;
            int stop_20 = X_J;
            for (X_N = start_20; X_N <= stop_20; X_N ++)
            {
              X_Const_vals.Add("");
            }

            X_Const_vals[X_J] = "=" + X_Const_lines[X_I + 1];
          }
        }

        int stop_21 = F_All_classes.Count;
        for (int X_C = 0; X_C <= stop_21 - 1; X_C ++)
        {
          X_Type_l = F_All_classes[X_C].Obj.Assign_hard(X_Type_l);

          int stop_22 = ((C_Type)(X_Type_l.Obj)).F_Constant_expr.Count;
          for (int X_E = 0; X_E <= stop_22 - 1; X_E ++)
          {
            X_Expr = ((C_Type)(X_Type_l.Obj)).F_Constant_expr[X_E].Obj.Assign_hard(X_Expr);
            // F_Total_const 0 means the expression has no constant number, and an empty slot means
            // no file supplied a value for it.
            if ((((C_Expr)(X_Expr.Obj)).F_Total_const == 0) || X_Const_vals[((C_Expr)(X_Expr.Obj)).F_Total_const].Equals(""))
            {
              continue;
            }
            X_Val = AL4.AL4_system.Substring(X_Const_vals[((C_Expr)(X_Expr.Obj)).F_Total_const], 1, X_Const_vals[((C_Expr)(X_Expr.Obj)).F_Total_const].Length - 1);
            X_Var = C_Var.New().Obj.Assign_hard(X_Var);
            // The new variable is owned by the class, and F_Line -1 marks that it has no source
            // line; its type must be set before M__Construct is called.
            X_Var.Obj.Owned_by(X_Type_l);
            ((C_Var)(X_Var.Obj.write)).F_Line = -1;
            ((C_Var)(X_Var.Obj.write)).F_Type_ = ((C_Expr)(X_Expr.Obj)).M_Type_expr().Obj.Assign_weak(((C_Var)(X_Var.Obj.write)).F_Type_);
            ((C_Var)(X_Var.Obj)).M__Construct();

            // Kind selects the parser: 0 bool, 1, 4 and 6 int, 2 real, 3 hex-encoded string. Kinds
            // 5 and 7 skip to the next expression and leave it unchanged, while any other kind
            // sets no value but still converts the expression below.
            switch (((C_Type)(((C_Var)(X_Var.Obj)).F_Type_.Obj)).F_Kind)
            {
              case 0:
                ((C_Var)(X_Var.Obj.write)).F_Bool_c = M_string_to_bool(X_Val);
                break;
              case 1:
              case 4:
              case 6:
                ((C_Var)(X_Var.Obj.write)).F_Int_c = M_string_to_int(X_Val);
                break;
              case 2:
                ((C_Var)(X_Var.Obj.write)).F_Real_c = M_string_to_real(X_Val);
                break;
              case 3:
                ((C_Var)(X_Var.Obj.write)).F_Str_c = M_hex_to_string(X_Val);
                break;
              case 5:
              case 7:
                continue;
            }

            ((C_Expr)(X_Expr.Obj.write)).F_Calculated = true;
            ((C_Expr)(X_Expr.Obj.write)).F_Operation = C_Expr.E_operation.CONST;
            ((C_Expr)(X_Expr.Obj.write)).F_Var_arg = X_Var.Obj.Assign_hard(((C_Expr)(X_Expr.Obj.write)).F_Var_arg);
          }
        }
        }
        catch (System.OutOfMemoryException X2)
        {
          X2EXC0 = X2;
          AL4.AL4_system.Any_exception(X2EXC0);
          if (AL4.AL4_system.Recursion_counter > 1) throw;

          return;
        }
      }
      finally
      {
        X_Const_vals.Dispose();
        X_Type_l.Ref_dec_hard();
        X_Const_f.Ref_dec_hard();
        X_Const_lines.Dispose();
        X_Expr.Ref_dec_hard();
        X_Var.Ref_dec_hard();
      }
    }

    /// <summary>
    /// Only the exact text "TRUE" yields true, so "true" or "1" give false.
    /// </summary>
    public static bool M_string_to_bool(string X_S)
    {
      if ((CNT_M_string_to_bool = CNT_M_string_to_bool + 1) == 0) { }
      bool Result = false;
      if (X_S.Equals("TRUE"))
      {
        Result = true;
      }
      return Result;
    }

    /// <summary>
    /// Takes an optional leading + or - and then accumulates every decimal digit, silently skipping
    /// any other character; e.g. "-1a2" gives -12, and "" or "-" give 0.
    /// </summary>
    public static int M_string_to_int(string X_S)
    {
      if ((CNT_M_string_to_int = CNT_M_string_to_int + 1) == 0) { }
      int Result = 0;
      bool X_Negative = false;
      int X_I = 0;
      int X_P = 0;
      int MULTIPLE_0 = -1;
      string ALFA_1 = AL4.AL4_system.Single_symbol(X_S, 0);
      switch (((string)ALFA_1 + (char)0)[0])
      {
        case '-': if (ALFA_1 == "-") MULTIPLE_0 = 0; break;
        case '+': if (ALFA_1 == "+") MULTIPLE_0 = 1; break;
      }
      switch (MULTIPLE_0)
      {
        case 0:
          X_Negative = true;
          X_P = 1;
          break;
        case 1: X_P = 1; break;
      }
      int start_23 = X_P;
      int stop_23 = X_S.Length - 1;
      for(X_I = start_23; X_I <= stop_23; X_I ++)
      {
        if (("0123456789").Contains(AL4.AL4_system.Single_symbol(X_S, X_I)))
        {
          Result = Result * 10 + C_String_functions.M_Ord(AL4.AL4_system.Single_symbol(X_S, X_I)) - C_String_functions.M_Ord("0");
        }
      }
      if (X_Negative)
      {
        Result = -Result;
      }
      return Result;
    }

    /// <summary>
    /// Parses a sign, integer digits, an optional "." with fraction digits, and an optional E or e
    /// exponent. X_N marks the first character that was not consumed, e.g. "-12.5E2" stops at "."
    /// (X_N 3), then at "E" (X_N 5), giving 12.5 * 10^2 = -1250 after the sign.
    /// </summary>
    public static double M_string_to_real(string X_S)
    {
      if ((CNT_M_string_to_real = CNT_M_string_to_real + 1) == 0) { }
      double Result = 0d;
      bool X_Negative = false;
      int X_P = 0;
      int X_I = 0;
      int X_N = 0;
      double X_Mnoz = 0d;
      int X_Wyk = 0;
      int MULTIPLE_1 = -1;
      string ALFA_2 = AL4.AL4_system.Single_symbol(X_S, 0);
      switch (((string)ALFA_2 + (char)0)[0])
      {
        case '-': if (ALFA_2 == "-") MULTIPLE_1 = 0; break;
        case '+': if (ALFA_2 == "+") MULTIPLE_1 = 1; break;
      }
      switch (MULTIPLE_1)
      {
        case 0:
          X_Negative = true;
          X_P = 1;
          break;
        case 1: X_P = 1; break;
      }
      // If every character after the sign is a digit, X_N stays at the string length.
      X_N = X_S.Length;

      int start_24 = X_P;
      int stop_24 = X_S.Length - 1;
      for(X_I = start_24; X_I <= stop_24; X_I ++)
      {
        if (("0123456789").Contains(AL4.AL4_system.Single_symbol(X_S, X_I)))
        {
          Result = Result * 10 + C_String_functions.M_Ord(AL4.AL4_system.Single_symbol(X_S, X_I)) - C_String_functions.M_Ord("0");
        }
        else
        {
          X_N = X_I;
          break;
        }
      }

      if (AL4.AL4_system.Single_symbol(X_S, X_N).Equals("."))
      {
        int start_25 = X_N + 1;
        X_N = X_S.Length;
        X_Mnoz = 1d;

        int stop_25 = X_S.Length - 1;
        for(X_I = start_25; X_I <= stop_25; X_I ++)
        {
          if (("0123456789").Contains(AL4.AL4_system.Single_symbol(X_S, X_I)))
          {
            // X_Mnoz shrinks tenfold per fraction digit, so in "0.25" the 2 adds 0.2 and the 5
            // adds 0.05.
            X_Mnoz = AL4.AL4_system.Safe_div(X_Mnoz, 10d);
            Result += (C_String_functions.M_Ord(AL4.AL4_system.Single_symbol(X_S, X_I)) - C_String_functions.M_Ord("0")) * X_Mnoz;
          }
          else
          {
            X_N = X_I;
            break;
          }
        }
      }

      if (("Ee").Contains(AL4.AL4_system.Single_symbol(X_S, X_N)))
      {
        // The text after the E goes through M_string_to_int, so exponents such as "-3" or "+3"
        // keep their sign.
        X_Wyk = M_string_to_int(AL4.AL4_system.Substring(X_S, X_N + 1, X_S.Length - 1));
        Result *= C_Mathematics.M_Power(10d, X_Wyk);
      }

      if (X_Negative)
      {
        Result = -Result;
      }
      return Result;
    }

    /// <summary>
    /// Decodes groups of four hex digits into one character each, e.g. "0041" gives 4*16 + 1 = 65
    /// passed to M_Char. Any non-digit is counted from "A" as 10, and characters beyond the last
    /// full group of four are ignored, so a 10-character input yields 2 characters.
    /// </summary>
    public static string M_hex_to_string(string X_Hex)
    {
      if ((CNT_M_hex_to_string = CNT_M_hex_to_string + 1) == 0) { }
      string X_S = "";
      int X_I = 0;
      int X_N = 0;
      int X_J = 0;
      Exception X2EXC0 = null;
      try
      {
      int start_26 = 0;
      int stop_26 = AL4.AL4_system.Safe_div_int(X_Hex.Length, 4) - 1;
      for(X_I = start_26; X_I <= stop_26; X_I ++)
      {
        X_N = 0;

        int start_27 = X_I * 4;
        int stop_27 = X_I * 4 + 4 - 1;
        for(X_J = start_27; X_J <= stop_27; X_J ++)
        {
          if ("0123456789".Contains(AL4.AL4_system.Single_symbol(X_Hex, X_J)))
          {
            X_N = X_N * 16 + C_String_functions.M_Ord(AL4.AL4_system.Single_symbol(X_Hex, X_J)) - C_String_functions.M_Ord("0");
          }
          else
          {
            X_N = X_N * 16 + C_String_functions.M_Ord(AL4.AL4_system.Single_symbol(X_Hex, X_J)) - C_String_functions.M_Ord("A") + 10;
          }
        }
        X_S += C_String_functions.M_Char(X_N);
      }
        return X_S;
      }
      catch (System.OutOfMemoryException X2)
      {
        X2EXC0 = X2;
        AL4.AL4_system.Any_exception(X2EXC0);
        if (AL4.AL4_system.Recursion_counter > 1) throw;

        return "";
      }
    }

    /// <summary>
    /// Reports whether the function being compiled is a test function; F_Current_fun must already
    /// be set.
    /// </summary>
    public virtual bool M_Generating_test()
    {
      if ((CNT_M_Generating_test = CNT_M_Generating_test + 1) == 0) { }
      bool Result = false;
      Result = ((C_Fun)(F_Current_fun.Obj)).F_Is_test;
      return Result;
    }

    /// <summary>
    /// Only error-side state is reset: F_Warnings_count and the warning duplicate trackers keep
    /// their values.
    /// </summary>
    public virtual void M_Reset_err()
    {
      if ((CNT_M_Reset_err = CNT_M_Reset_err + 1) == 0) { }
      F_prev_class_ = C_Type.NoneObj_C_Type.hard_link.Obj.Assign_weak(F_prev_class_);
      F_prev_line = -1;
      F_Error_prefix = "";
      F_Errors_count = 0;
    }

    public virtual void M_Console_color(int X_C)
    {
      if ((CNT_M_Console_color = CNT_M_Console_color + 1) == 0) { }
      // The console gets the index itself, while the HTML log gets the mapped value stored in
      // F_color_log.
      C_Console.M_Console_color(X_C);

      // Maps a console colour index 0-15 to the integer used in the HTML log, whose low 24 bits
      // are a Windows RGB value, 0x00BBGGRR. For example, -16776961 is 0xFF0000FF, which is red.
      // Any other index leaves F_color_log unchanged.
      switch (X_C)
      {
        case 0:
          F_color_log = -12566464;
          break;
        case 15:
          F_color_log = -1;
          break;
        case 1:
        case 9:
        case 11:
          F_color_log = -65536;
          break;
        case 2:
          F_color_log = -16744448;
          break;
        case 10:
          F_color_log = -16711936;
          break;
        case 3:
          F_color_log = -8355840;
          break;
        case 4:
          F_color_log = -16777088;
          break;
        case 5:
          F_color_log = -8388480;
          break;
        case 13:
          F_color_log = -65281;
          break;
        case 6:
          F_color_log = -16744320;
          break;
        case 14:
          F_color_log = -16711681;
          break;
        case 7:
        case 8:
          F_color_log = -12566464;
          break;
        case 12:
          F_color_log = -16776961;
          break;
      }
    }

    public virtual void M_Console_colors(int X_F, int X_B)
    {
      if ((CNT_M_Console_colors = CNT_M_Console_colors + 1) == 0) { }
      // The background is set first so that its mapped value can be copied to F_back_color_log;
      // the foreground call then leaves F_color_log as the foreground value, and reversing the
      // order would swap the two log colours.
      M_Console_color(X_B);
      F_back_color_log = F_color_log;
      M_Console_color(X_F);
      C_Console.M_Console_colors(X_F, X_B);
    }

    public virtual void M_Write_m(string X_Text, string X_Flag)
    {
      if ((CNT_M_Write_m = CNT_M_Write_m + 1) == 0) { }
      string X_Err_path = "";
      string X_S = "";
      // Text always reaches the console; the HTML log is skipped once F_stop_html_log is set.
      System.Console.Write(X_Text);

      if (F_stop_html_log) return;

      // The log path is worked out once and cached in F_path_log. It uses F_Destination, or the
      // start directory if F_Destination does not exist, and outside test runs a trailing TEST$
      // folder, compared in upper case, is removed so the log sits in the parent directory.
      if (F_path_log.Equals(""))
      {
        X_Err_path = F_Destination;
        if (!C_File_path.M_Directory_exists(X_Err_path))
        {
          X_Err_path = C_System_functions.M_Start_dir();
        }
        X_Err_path = C_String_functions.M_Trailing_slash(X_Err_path);

        if (C_System_functions.M_TEST())
        {
        }
        else
        if (C_String_functions.M_Ending(C_String_functions.M_Upper(X_Err_path), C_String_functions.M_Trailing_slash("TEST$")))
        {
          X_Err_path = C_String_functions.M_Remove_trailing(X_Err_path, C_String_functions.M_Trailing_slash("TEST$"));
          X_Err_path = C_String_functions.M_Trailing_slash(X_Err_path);
        }

        F_path_log = X_Err_path + "Compiler_messages.html";
      }
      C_Log_html.M_Log_path(F_path_log);

      X_S = X_Text;
      // The [E] and [W] tags are added only to the logged text, not to the console output.
      if (X_Flag.Equals("E"))
      {
        X_S = "[E]" + X_Text;
      }
      else
      if (X_Flag.Equals("W"))
      {
        X_S = "[W]" + X_Text;
      }

      C_Log_html.M_Log_colored2(F_color_log, F_back_color_log, X_S);
    }

    /// <summary>
    /// Reports an error with its location, unless it repeats the last error's class and parser
    /// line, and may stop compilation when there are too many errors.
    /// </summary>
    public virtual void M_Error(string X_Text)
    {
      if ((CNT_M_Error = CNT_M_Error + 1) == 0) { }
      bool X_Dup = false;
      string X_S1 = "";
      AL4.Ref_obj X_P = C_Parser.NoneObj_C_Parser.hard_link;
      string X_S_pos = "";
      int X_I = 0;
      int X_N = 0;
      int X_Line = 0;
      Exception X2EXC0 = null;
      try
      {
        try
        {
          X_Dup = (F_prev_class_ == F_Current_class) && (!AL4.AL4_system.Is_none(F_Current_class)) && (F_prev_line == ((C_Parser)(((C_Type)(F_Current_class.Obj)).F_Parse.Obj)).F_Line);
          if (X_Dup)
          {
            return;
          }

          F_prev_class_ = F_Current_class.Obj.Assign_weak(F_prev_class_);
          F_prev_line = ((C_Parser)(((C_Type)(F_Current_class.Obj)).F_Parse.Obj)).F_Line;
          X_S1 = F_Additional_text;
          if (!AL4.AL4_system.Is_none(F_Current_class))
          {
            X_P = ((C_Type)(F_Current_class.Obj)).F_Parse.Obj.Assign_hard(X_P);

            // F_Source[F_Line] can span several physical lines, so newlines before F_Pos are
            // counted and added, e.g. text "a\nb\nc" with the position on c adds 2 to the line
            // number.
            X_S_pos = AL4.AL4_system.Substring(((C_Parser)(X_P.Obj)).F_Source[((C_Parser)(X_P.Obj)).F_Line], 0, ((C_Parser)(X_P.Obj)).F_Pos - 1);
            int start_28 = 0;
            int stop_28 = X_S_pos.Length - 1;
            for(X_I = start_28; X_I <= stop_28; X_I ++)
            {
              if (AL4.AL4_system.Single_symbol(X_S_pos, X_I).Equals("\n"))
              {
                X_N ++;
              }
            }

            X_S1 += " " + ((C_Type)(F_Current_class.Obj)).M_Whole_name() + " ";
            X_Line = ((C_Parser)(X_P.Obj)).M_Line_number(((C_Parser)(X_P.Obj)).F_Line) + F_Add_to_line + X_N;
            X_S1 += AL4.AL4_system.Str(X_Line);
          }

          // Here and in M_Warning the loaded translations are applied (C_Localize_str): the
          // message to its E or W set, the words ERROR and WARNING to the M set.
          M_Console_color(14);
          M_Write_m(C_Localize_str.M_Localized("M", "ERROR"), "E");
          M_Console_color(12);
          // The error prefix is left out when F_Error_Called_from_line is the line just before
          // this error; with no current class, X_Line stays 0 and the comparison is against -1.
          if (!(F_Error_Called_from_line == X_Line - 1))
          {
            M_Write_m(F_Error_prefix, "");
          }
          M_Console_color(14);
          M_Write_m(X_S1 + ": " + C_Localize_str.M_Localized("E", X_Text) + '\r' + '\n' + '\r' + '\n', "");
          M_Console_color(7);

          // The check runs before the increment: the 1002nd error is still logged and then sets
          // F_stop_html_log, so later errors reach only the console.
          if (F_Errors_count > 1000)
          {
            F_stop_html_log = true;
          }

          F_Errors_count ++;
          // Stopping needs more than F_Max_err errors, at least 5 errors, F_Do_not_stop false, and
          // neither $INC nor $INCREMENTAL defined.
          if ((F_Errors_count > F_Max_err) && (F_Errors_count >= 5) && (!F_Do_not_stop))
          {
            if (!F_Defined_name.Contains("$INC") && !F_Defined_name.Contains("$INCREMENTAL"))
            {
              AL4.AL4_system.STOP("Too many errors, compiler will stop");
            }
          }
        }
        catch (System.OutOfMemoryException X2)
        {
          X2EXC0 = X2;
          AL4.AL4_system.Any_exception(X2EXC0);
          if (AL4.AL4_system.Recursion_counter > 1) throw;

          return;
        }
      }
      finally
      {
        X_P.Ref_dec_hard();
      }
    }

    /// <summary>
    /// Works like M_Error but keeps its own duplicate trackers, and it reports nothing at all once
    /// any error has been counted.
    /// </summary>
    public virtual void M_Warning(string X_Text)
    {
      if ((CNT_M_Warning = CNT_M_Warning + 1) == 0) { }
      bool X_Dup = false;
      string X_S1 = "";
      AL4.Ref_obj X_P = C_Parser.NoneObj_C_Parser.hard_link;
      string X_S_pos = "";
      int X_I = 0;
      int X_N = 0;
      Exception X2EXC0 = null;
      try
      {
        try
        {
          if (F_Errors_count > 0) return;

          X_Dup = (F_prev_class_w_ == F_Current_class) && (!AL4.AL4_system.Is_none(F_Current_class));
          X_Dup = X_Dup && (F_prev_line_w == ((C_Parser)(((C_Type)(F_Current_class.Obj)).F_Parse.Obj)).F_Line);
          if (X_Dup)
          {
            return;
          }

          F_prev_class_w_ = F_Current_class.Obj.Assign_weak(F_prev_class_w_);
          F_prev_line_w = ((C_Parser)(((C_Type)(F_Current_class.Obj)).F_Parse.Obj)).F_Line;
          X_S1 = F_Additional_text;
          if (!AL4.AL4_system.Is_none(F_Current_class))
          {
            X_P = ((C_Type)(F_Current_class.Obj)).F_Parse.Obj.Assign_hard(X_P);

            X_S_pos = AL4.AL4_system.Substring(((C_Parser)(X_P.Obj)).F_Source[((C_Parser)(X_P.Obj)).F_Line], 0, ((C_Parser)(X_P.Obj)).F_Pos - 1);
            int start_29 = 0;
            int stop_29 = X_S_pos.Length - 1;
            for(X_I = start_29; X_I <= stop_29; X_I ++)
            {
              if (AL4.AL4_system.Single_symbol(X_S_pos, X_I).Equals("\n"))
              {
                X_N ++;
              }
            }

            X_S1 += " " + ((C_Type)(F_Current_class.Obj)).M_Whole_name() + " ";
            X_S1 += AL4.AL4_system.Str(((C_Parser)(X_P.Obj)).M_Line_number(((C_Parser)(X_P.Obj)).F_Line) + X_N + F_Add_to_line);
          }

          M_Console_color(15);
          M_Write_m(C_Localize_str.M_Localized("M", "WARNING") + F_Error_prefix + X_S1 + ": ", "W");

          // With F_Todo_warn set, the warning text is written in colours 11 on 6; afterwards
          // colour 7 on F_Back_color is restored.
          if (F_Todo_warn)
          {
            M_Console_colors(11, 6);
          }

          M_Write_m(C_Localize_str.M_Localized("W", X_Text) + '\r' + '\n' + '\r' + '\n', "");

          M_Console_colors(7, F_Back_color);

          F_Warnings_count ++;
          if ((F_Warnings_count > F_Max_warn) && !F_Do_not_stop)
          {
            M_Error("Number of warnings: " + AL4.AL4_system.Str(F_Warnings_count) + ", max: " + AL4.AL4_system.Str(F_Max_warn));
            if (!F_Defined_name.Contains("$INC") && !F_Defined_name.Contains("$INCREMENTAL"))
            {
              AL4.AL4_system.STOP("Too many warnings, compiler will stop");
            }
          }
        }
        catch (System.OutOfMemoryException X2)
        {
          X2EXC0 = X2;
          AL4.AL4_system.Any_exception(X2EXC0);
          if (AL4.AL4_system.Recursion_counter > 1) throw;

          return;
        }
      }
      finally
      {
        X_P.Ref_dec_hard();
      }
    }
  }
}
