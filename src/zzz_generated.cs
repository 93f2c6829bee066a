using AL4;
using System;
namespace AL4_project{
/// <summary>
/// Stands in where no real generator is present: every override does nothing or returns a neutral
/// value, so a caller holding it can run any generation step without a check.
/// </summary>
public class Noneclass_C_Generator : C_Generator {

public override void Erase() {
  
}

/// <summary>
/// Gives the object its own hard and weak Ref_obj and sets Write to the object itself, so writes
/// land on it. Only the hard link is returned, and callers reach the object through its Obj.
/// </summary>
public static Ref_obj New() {

	var i = new Noneclass_C_Generator();
	i.hard_link=new Ref_obj(i,2);
	i.weak_link=new Ref_obj(i,1);

	i.Write=i;
	return i.hard_link;
}

/// <summary>
/// Marks the object as the NONE one and gives every field an empty value: empty strings, empty
/// arrays, and for object fields the hard link of the NONE object of the field's class. The
/// C_Compiler, C_Fun, C_Var, C_For and C_Expr NONE objects must exist first; while one of those
/// static fields is still null, reading its hard_link throws NullReferenceException.
/// </summary>
public void Init_none() {
	Noneclass_C_Generator i=this;
	i.Is_NONE_object = true;

i.F_Rtti_all_types=new DynAInt();
i.F_Comp=C_Compiler.NoneObj_C_Compiler.hard_link;
i.F_o=new DynAStr();
i.F_spaces="";
i.F_LOGGING_RESET="";
i.F_do_not_log_classes=new DynAStr();
i.F_do_not_log_methods=new DynAStr();
i.F_use_profiler="";
i.F_RTTI_prefix="";
i.F_tcl=new DynAInt();
i.F_All_methods=new DynAObj(C_Fun.NoneObj_C_Fun.hard_link);
i.F_do_not_release=new DynAObj(C_Var.NoneObj_C_Var.hard_link);
i.F_current_generated_fun=C_Fun.NoneObj_C_Fun.hard_link;
i.F_nesting_for=new DynAObj(C_For.NoneObj_C_For.hard_link);
i.F_new_init=C_Expr.NoneObj_C_Expr.hard_link;

}

/// <summary>
/// Each override from here to M_gen_new_obj leaves all state alone. The void ones are empty; the
/// others return 0, false (Convert.ToBoolean(0)), an empty string or the NONE C_Fun link, never
/// null.
/// </summary>
public override void M_Delete_cs_files(string X_Path) {
}


public override bool M_skip_class(Ref_obj X_C) {
return Convert.ToBoolean(0);
}


public override int M_renumber(int X_Curr,int X_Next) {
return 0;
}


public override bool M_do_generate_project() {
return Convert.ToBoolean(0);
}


public override void M_copy_file_removing_comments(string X_Src,string X_Dst) {
}


public override void M_generate_project(string X_Exe) {
}


public override void M_output_RTTI_info_tables() {
}


public override void M_generate_RTTI_methods(Ref_obj X_Class) {
}


public override void M_generate_1_RTTI_method(Ref_obj X_Class,string X_Method_name,int X_What) {
}


public override int M_generate_RTTI_fields(Ref_obj X_Class,int X_Case,int X_What) {
return 0;
}


public override bool M_is_console_app() {
return Convert.ToBoolean(0);
}


public override void M_output_all_function_names() {
}


public override string M_unique_class_name(Ref_obj X_Class) {
return "";
}


public override void M_generate_methods_info() {
}


/// <summary>
/// Returns the NONE C_Fun link rather than null, so a caller can use the result the same way as a
/// found method.
/// </summary>
public override Ref_obj M_find_method_by_total_fn(int X_Index) {
return C_Fun.NoneObj_C_Fun.hard_link;
}


public override void M_add_app_icon() {
}


public override void M_add_localize_data() {
}


public override bool M_generate_class(Ref_obj X_Class) {
return Convert.ToBoolean(0);
}


public override void M_implementation_of_trap(Ref_obj X_F,bool X_Read) {
}


public override void M_remove_overridden_method_lines_from_tests_of_base(Ref_obj X_F) {
}


public override int M_calculate_size_value(string X_S) {
return 0;
}


public override void M_split_o_by_NL() {
}


public override void M_comment_unnecessary_parts(DynAStr X_Lines) {
}


public override bool M_class_present(string X_Name) {
return Convert.ToBoolean(0);
}


public override void M_generate_structure_decl(Ref_obj X_Obj) {
}


public override void M_init_object_arrays(DynAStr X_Out,Ref_obj X_Obj,string X_Prefix) {
}


public override void M_generate_ref(Ref_obj X_Class) {
}


public override void M_generate_New(Ref_obj X_Class,string X_N) {
}


public override void M_gen_create_base(Ref_obj X_Class) {
}


public override string M_gen_init_fields(Ref_obj X_Class,bool X_Non) {
return "";
}


public override void M_generate_NONE(Ref_obj X_Class) {
}


public override void M_generate_Noneclass(Ref_obj X_Class) {
}


public override void M_generate_noneclass_methods(Ref_obj X_C) {
}


public override void M_generate_main(Ref_obj X_Class) {
}


public override void M_generate_report_leaks() {
}


public override void M_generate_init_classes() {
}


public override void M_do_init_obj(DynAObj X_Obj,int X_Index) {
}


public override void M_generate_enum(Ref_obj X_E) {
}


public override void M_generate_field(Ref_obj X_V) {
}


public override void M_generate_constant_array(Ref_obj X_C) {
}


public override void M_generate_method(Ref_obj X_F) {
}


public override void M_do_generate_method(Ref_obj X_F) {
}


public override void M_provide_list_temps() {
}


public override void M_gen_unref_class_field_objects(Ref_obj X_Class) {
}


public override void M_gen_dispose_var(Ref_obj X_V) {
}


public override void M_statement_gen(Ref_obj X_St) {
}


public override string M_generate_assign(Ref_obj X_A) {
return "";
}


public override string M_gen_obj_expr(Ref_obj X_E,Ref_obj X_T) {
return "";
}


public override string M_finish_assign_object(Ref_obj X_A) {
return "";
}


public override string M_gen_init_new_obj(Ref_obj X_A) {
return "";
}


public override string M_generate_assign_or_append(Ref_obj X_A) {
return "";
}


public override string M_generate_append(Ref_obj X_A) {
return "";
}


public override void M_generate_output(Ref_obj X_A) {
}


public override void M_generate_input(Ref_obj X_A) {
}


public override void M_generate_break(Ref_obj X_Br) {
}


public override void M_generate_cont(Ref_obj X_Cont) {
}


public override void M_generate_return(Ref_obj X_Ret) {
}


public override void M_gen_sequential_case(Ref_obj X_Sw,int X_Index) {
}


public override string M_make_cnt(int X_line) {
return "";
}


public override void M_gen_case(Ref_obj X_Sw) {
}


public override void M_gen_calc_str_index(Ref_obj X_Sw,string X_T) {
}


public override void M_gen_switch_int_enum_cases(Ref_obj X_Sw) {
}


public override void M_generate_for(Ref_obj X_F) {
}


public override void M_unroll_for(Ref_obj X_F) {
}


public override void M_unroll_all(Ref_obj X_F,int X_Count_unroll) {
}


public override void M_generate_save_variable(Ref_obj X_A,Ref_obj X_S,string X_Temp) {
}


public override void M_generate_push(Ref_obj X_A) {
}


public override void M_generate_stop(Ref_obj X_Stop) {
}


public override void M_generate_assert(Ref_obj X_A) {
}


public override void M_gen_comment_block(Ref_obj X_A) {
}


public override void M_generate_block(DynAObj X_Block) {
}


public override string M_gen_expr(Ref_obj X_E) {
return "";
}


public override string M_gen_binary(Ref_obj X_E) {
return "";
}


public override string M_gen_compare(Ref_obj X_E,string X_S) {
return "";
}


public override string M_gen_fun_call(Ref_obj X_E) {
return "";
}


public override string M_gen_system_fun(Ref_obj X_E) {
return "";
}


public override string M_gen_variable(Ref_obj X_E) {
return "";
}


public override string M_gen_index(Ref_obj X_E) {
return "";
}


public override string M_gen_field(Ref_obj X_E) {
return "";
}


public override string M_gen_const(Ref_obj X_E) {
return "";
}


public override string M_gen_const_value(Ref_obj X_V) {
return "";
}


public override string M_gen_as_obj(Ref_obj X_E) {
return "";
}


public override string M_gen_array(Ref_obj X_E) {
return "";
}


public override string M_gen_const_array(Ref_obj X_E) {
return "";
}


public override string M_gen_new_obj(Ref_obj X_E) {
return "";
}


      public override void M_CONSTRUCT() {

        Noneclass_C_Generator i = this;

        
      }

    } // end of class Noneclass_C_Generator
  } // end of namespace AL4_project
namespace AL4_project{


      /// <summary>
      /// Holds only a DATA string table plus the machinery shared with the other classes here:
      /// construction, ownership, and the NONE and dummy objects.
      /// </summary>
      public class C_Import_native_functions : AL4_object {

      public static Noneclass_C_Import_native_functions NoneObj_C_Import_native_functions;

      public static Noneclass_C_Import_native_functions DummyObj_C_Import_native_functions;

      public static  FixAStr DATA=new FixAStr(new string[] {
        "*/",

        ""});

      /// <summary>
      /// Field writes go through Write. New points it at the object itself, but init_class points
      /// the NONE object's write at the dummy, so writes through the NONE object change the dummy
      /// and leave the NONE object as it was.
      /// </summary>
      public C_Import_native_functions Write { get { return (C_Import_native_functions) write; } set { write=value; } }

      public static Ref_obj New(){
          var i = new C_Import_native_functions();
          i.hard_link=new Ref_obj(i,2);
	      i.weak_link=new Ref_obj(i,1);

	      i.Write = i;
	      return i.hard_link;
      }

      /// <summary>
      /// Same as New, then records owner as the owner of the new object through Owned_by; the
      /// returned link is still the hard one.
      /// </summary>
      public static Ref_obj New_owned(Ref_obj owner){
		Ref_obj i =New();
		i.Obj.Owned_by(owner);

		return i;
      }

      /// <summary>
      /// Must run before NONE_obj_instance is used. Both objects come from the subclass's New, so
      /// the casts to the subclass succeed.
      /// </summary>
      public static void init_class_C_Import_native_functions() {
      NoneObj_C_Import_native_functions = (Noneclass_C_Import_native_functions)Noneclass_C_Import_native_functions.New().Obj;
      DummyObj_C_Import_native_functions = (Noneclass_C_Import_native_functions)Noneclass_C_Import_native_functions.New().Obj;
      NoneObj_C_Import_native_functions.write = DummyObj_C_Import_native_functions;
      }

      public override AL4_object NONE_base_obj() {
        return null;
      }

      /// <summary>
      /// Every instance, the NONE one included, reports the shared NONE object's hard link; until
      /// init_class has run, reading it throws NullReferenceException.
      /// </summary>
      public override Ref_obj NONE_obj_instance() {
        return C_Import_native_functions.NoneObj_C_Import_native_functions.hard_link;
      }


    }//end of class C_Import_native_functions

    /// <summary>
    /// The static New is declared with new so that calling it on this subclass builds the subclass
    /// rather than the base class.
    /// </summary>
    public class Noneclass_C_Import_native_functions : C_Import_native_functions {


      public override void Erase() {
        
      }

      public static new Ref_obj New() {
        var i = new Noneclass_C_Import_native_functions();
        i.hard_link=new Ref_obj(i,2);
	    i.weak_link=new Ref_obj(i,1);

	    i.Write = i;
	    return i.hard_link;
      }

      /// <summary>
      /// Only sets the NONE flag, since the class has no instance fields of its own to fill.
      /// </summary>
      public void Init_none() {
        Noneclass_C_Import_native_functions i = this;
        i.Is_NONE_object = true;
        
      }

    }
}
namespace AL4_project{


      /// <summary>
      /// Holds all loaded translations in static lists, so one load serves every later lookup in
      /// the program.
      /// </summary>
      public class C_Localize_str : AL4_object {

      public static Noneclass_C_Localize_str NoneObj_C_Localize_str;

      public static Noneclass_C_Localize_str DummyObj_C_Localize_str;

      public static  FixAStr DATA=new FixAStr(new string[] {
        ""});

      public C_Localize_str Write { get { return (C_Localize_str) write; } set { write=value; } }

      public static Ref_obj New(){
          var i = new C_Localize_str();
          i.hard_link=new Ref_obj(i,2);
	      i.weak_link=new Ref_obj(i,1);

	      i.Write = i;
	      return i.hard_link;
      }

      public static Ref_obj New_owned(Ref_obj owner){
		Ref_obj i =New();
		i.Obj.Owned_by(owner);

		return i;
      }

      public static void init_class_C_Localize_str() {
      NoneObj_C_Localize_str = (Noneclass_C_Localize_str)Noneclass_C_Localize_str.New().Obj;
      DummyObj_C_Localize_str = (Noneclass_C_Localize_str)Noneclass_C_Localize_str.New().Obj;
      NoneObj_C_Localize_str.write = DummyObj_C_Localize_str;
      }

      public override AL4_object NONE_base_obj() {
        return null;
      }

      public override Ref_obj NONE_obj_instance() {
        return C_Localize_str.NoneObj_C_Localize_str.hard_link;
      }


      private static int CNT_M_Localize;
      private static int CNT_M_Set_directory_lang;
      private static int CNT_M_Get_directory_lang;
      private static int CNT_M_Save_untranslated;
      private static int CNT_M_List_languages;
      private static int CNT_M_Localized;

      /// <summary>
      /// The language folder, as M_Set_directory_lang was given it.
      /// </summary>
      private static string F_Directory_lang = "";
      /// <summary>
      /// The loaded messages as set letter, tab, original text; F_Translated holds each one's
      /// translation at the same index.
      /// </summary>
      private static DynAStr F_Original = new DynAStr();
      private static DynAStr F_Translated = new DynAStr();
      /// <summary>
      /// Set letter, tab, language: the sets whose untranslated messages are saved for that
      /// language.
      /// </summary>
      private static DynAStr F_Save_for = new DynAStr();

      /// <summary>
      /// Loads the X_Prefix set (E errors, W warnings, M other) of language X_Lang from
      /// Messages_X_Lang.txt in the language folder: each line set letter, tab, message as the
      /// compiler writes it, tab, translation. Other lines are skipped.
      /// </summary>
      public static void M_Localize(string X_Lang,string X_Prefix,bool X_Allow_save) {
        if (CNT_M_Localize++==0) {
        }
        // The file name is the folder string followed directly by Messages_, so the folder needs a
        // trailing separator: "lang/" and "fr" give lang/Messages_fr.txt.
        var lines = new DynAStr();
        C_Text_file.M_Text_load(F_Directory_lang + "Messages_" + X_Lang + ".txt", lines);
        foreach (var line in lines) {
          // Example: with prefix E, the line "E\tUnknown name\tNom inconnu" adds "E\tUnknown name"
          // to F_Original and "Nom inconnu" to F_Translated. A line with more or fewer than two
          // tabs, or with prefix W, is skipped. Keeping the prefix in the key keeps the same text
          // in two sets apart.
          var parts = line.Split('\t');
          if (parts.Length == 3 && parts[0].Equals(X_Prefix)) {
            F_Original.Add(X_Prefix + "\t" + parts[1]);
            F_Translated.Add(parts[2]);
          }
        }
        // Each call adds an entry, so a set registered for two languages has each miss saved into
        // both Untranslated_ files.
        if (X_Allow_save) F_Save_for.Add(X_Prefix + "\t" + X_Lang);
      }

      /// <summary>
      /// The first loaded translation of message X_Text of set X_Prefix, or X_Text itself. A
      /// message of one line that has none is saved for each language that allows it.
      /// </summary>
      public static string M_Localized(string X_Prefix,string X_Text) {
        if (CNT_M_Localized++==0) {
        }
        // A linear search for the key built as prefix, tab, text; M_Localized("E", "Unknown name")
        // searches for "E\tUnknown name".
        var i = F_Original.IndexOf(X_Prefix + "\t" + X_Text);
        if (i >= 0) return F_Translated[i];
        // The prefix test includes the tab, so prefix E matches "E\tfr" but not an entry of a set
        // named EX. Substring(X_Prefix.Length + 1) drops prefix and tab, so "E\tfr" gives "fr".
        // Texts with a line break are not saved, since each saved entry must fit on one line of
        // the file.
        foreach (var s in F_Save_for) {
          if (s.StartsWith(X_Prefix + "\t") && !X_Text.Contains("\n")) M_Save_untranslated(s.Substring(X_Prefix.Length + 1), X_Prefix + "\t" + X_Text);
        }
        // A miss returns the text unchanged, so a missing or empty translation file leaves
        // messages in their original wording.
        return X_Text;
      }

      /// <summary>
      /// Only stores the string; loads, saves and listings append file names straight onto it, so
      /// it needs a trailing separator unless it is empty.
      /// </summary>
      public static void M_Set_directory_lang(string X_Dir) {
        if (CNT_M_Set_directory_lang++==0) {
        }
        F_Directory_lang = X_Dir;
      }

      public static string M_Get_directory_lang() {
        if (CNT_M_Get_directory_lang++==0) {
        }
        var Result = F_Directory_lang;
        return Result;
      }

      /// <summary>
      /// Adds the line (set letter, tab, message) to Untranslated_X_Lang.txt in the language folder
      /// unless it is there: the translator adds a tab and the translation and moves the line to
      /// Messages_X_Lang.txt.
      /// </summary>
      public static void M_Save_untranslated(string X_Lang,string X_Line) {
        if (CNT_M_Save_untranslated++==0) {
        }
        // Each call reads and rewrites the whole file, so the cost grows with the file. The
        // Contains test keeps a message that M_Localized misses many times from being listed more
        // than once.
        var path = F_Directory_lang + "Untranslated_" + X_Lang + ".txt";
        var lines = new DynAStr();
        C_Text_file.M_Text_load(path, lines);
        if (lines.Contains(X_Line)) return;
        lines.Add(X_Line);
        C_Text_file.M_save_strings(path, lines);
      }

      /// <summary>
      /// The languages that have a Messages_ file in the language folder, separated by ", ".
      /// </summary>
      public static string M_List_languages() {
        if (CNT_M_List_languages++==0) {
        }
        var Result = "";
        var files = new DynAStr();
        C_File_path.M_Catalog(F_Directory_lang, files);
        foreach (var f in files) {
          // Substring(9, Length - 13) drops the 9 characters of Messages_ and the 4 of .txt.
          // Messages_fr.txt (15 characters) yields fr, and with Messages_de.txt the result is "fr,
          // de" in catalog order. Messages_.txt yields an empty name; no match gives "".
          if (f.StartsWith("Messages_") && f.EndsWith(".txt")) Result += (Result.Equals("") ? "" : ", ") + f.Substring(9, f.Length - 13);
        }
        return Result;
      }

    }//end of class C_Localize_str

    public class Noneclass_C_Localize_str : C_Localize_str {


      public override void Erase() {
        
      }

      public static new Ref_obj New() {
        var i = new Noneclass_C_Localize_str();
        i.hard_link=new Ref_obj(i,2);
	    i.weak_link=new Ref_obj(i,1);

	    i.Write = i;
	    return i.hard_link;
      }

      public void Init_none() {
        Noneclass_C_Localize_str i = this;
        i.Is_NONE_object = true;
        
      }

    }
}
namespace AL4_project{


      /// <summary>
      /// Appends messages to one HTML file set by M_Log_path; the path is static and applies to
      /// every later call.
      /// </summary>
      public class C_Log_html : AL4_object {

      public static Noneclass_C_Log_html NoneObj_C_Log_html;

      public static Noneclass_C_Log_html DummyObj_C_Log_html;

      public static  FixAStr DATA=new FixAStr(new string[] {
        ""});

      public C_Log_html Write { get { return (C_Log_html) write; } set { write=value; } }

      public static Ref_obj New(){
          var i = new C_Log_html();
          i.hard_link=new Ref_obj(i,2);
	      i.weak_link=new Ref_obj(i,1);

	      i.Write = i;
	      return i.hard_link;
      }

      public static Ref_obj New_owned(Ref_obj owner){
		Ref_obj i =New();
		i.Obj.Owned_by(owner);

		return i;
      }

      public static void init_class_C_Log_html() {
      NoneObj_C_Log_html = (Noneclass_C_Log_html)Noneclass_C_Log_html.New().Obj;
      DummyObj_C_Log_html = (Noneclass_C_Log_html)Noneclass_C_Log_html.New().Obj;
      NoneObj_C_Log_html.write = DummyObj_C_Log_html;
      }

      public override AL4_object NONE_base_obj() {
        return null;
      }

      public override Ref_obj NONE_obj_instance() {
        return C_Log_html.NoneObj_C_Log_html.hard_link;
      }


      private static int CNT_M_Log_path;
      private static int CNT_M_Log_colored;
      private static int CNT_M_Log_colored2;
      private static int CNT_M_Log;

      /// <summary>
      /// The file that the messages are appended to.
      /// </summary>
      private static string F_Path = "";

      /// <summary>
      /// Stores the path as given; M_append converts it with M_OS_path on each write, and an empty
      /// string turns logging off.
      /// </summary>
      public static void M_Log_path(string X_Path) {
        if (CNT_M_Log_path++==0) {
        }
        F_Path = X_Path;
      }

      public static void M_Log_colored(int X_Color,string X_Text) {
        if (CNT_M_Log_colored++==0) {
        }
      }

      public static void M_Log_colored2(int X_Color,int X_Back_color,string X_Text) {
        if (CNT_M_Log_colored2++==0) {
        }
        // Example: X_Color 0x00FF00 and X_Back_color 0 give <span
        // style="color:#00FF00;background-color:#000000"> around the encoded text. No line break
        // is added, so several coloured pieces share one line until M_Log ends it.
        M_append("<span style=\"color:" + M_html_color(X_Color) + ";background-color:" + M_html_color(X_Back_color) + "\">" + System.Net.WebUtility.HtmlEncode(X_Text) + "</span>");
      }

      /// <summary>
      /// Appends the text uncoloured, as a line of its own.
      /// </summary>
      public static void M_Log(string X_Text) {
        if (CNT_M_Log++==0) {
        }
        // Trailing CR and LF are trimmed first so exactly one CRLF ends the entry: "done\n\n" is
        // written as "done\r\n". HtmlEncode turns characters such as < and & into entities, so a
        // message cannot break the markup.
        M_append(System.Net.WebUtility.HtmlEncode(X_Text.TrimEnd('\r', '\n')) + "\r\n");
      }

      /// <summary>
      /// The low 24 bits of a colour are a Windows RGB value, 0x00BBGGRR, as C_Compiler.M_Console_color
      /// sets them (console red 12 is 0x0000FF); HTML writes #RRGGBB.
      /// </summary>
      private static string M_html_color(int X_C) {
        // Each byte is printed as two upper-case hex digits in the order red, green, blue:
        // 0x0080FF gives #FF8000. Bits above 23 fall outside every mask and are ignored.
        return "#" + (X_C & 255).ToString("X2") + ((X_C >> 8) & 255).ToString("X2") + ((X_C >> 16) & 255).ToString("X2");
      }

      /// <summary>
      /// A new file starts with the HTML head and a pre block, so the line breaks of the messages
      /// end the lines; the tags stay open for the next message. Nothing is logged before a path
      /// is set.
      /// </summary>
      private static void M_append(string X_Html) {
        if (F_Path.Equals("")) return;
        var path = C_File_path.M_OS_path(F_Path);
        // The header is added only when the file does not exist yet, so an existing file, whoever
        // wrote it, gets no second header.
        if (!System.IO.File.Exists(path)) X_Html = "<html><head><meta charset=\"utf-8\"><title>Compiler messages</title></head><body><pre>\r\n" + X_Html;
        // AppendAllText creates the file when missing and writes UTF-8 without a byte order mark,
        // which matches the charset in the header.
        System.IO.File.AppendAllText(path, X_Html);
      }



    }//end of class C_Log_html

    public class Noneclass_C_Log_html : C_Log_html {


      public override void Erase() {
        
      }

      public static new Ref_obj New() {
        var i = new Noneclass_C_Log_html();
        i.hard_link=new Ref_obj(i,2);
	    i.weak_link=new Ref_obj(i,1);

	    i.Write = i;
	    return i.hard_link;
      }

      public void Init_none() {
        Noneclass_C_Log_html i = this;
        i.Is_NONE_object = true;
        
      }

    }
}
namespace AL4_project{


      /// <summary>
      /// Static numeric helpers: thin wrappers over System.Math and the double tests for NaN and
      /// infinity.
      /// </summary>
      public class C_Mathematics : AL4_object {

      public static Noneclass_C_Mathematics NoneObj_C_Mathematics;

      public static Noneclass_C_Mathematics DummyObj_C_Mathematics;

      public static  FixAStr DATA=new FixAStr(new string[] {
        "(*******************************/",

        "// *)",

        ""});

      public C_Mathematics Write { get { return (C_Mathematics) write; } set { write=value; } }

      public static Ref_obj New(){
          var i = new C_Mathematics();
          i.hard_link=new Ref_obj(i,2);
	      i.weak_link=new Ref_obj(i,1);

	      i.Write = i;
	      return i.hard_link;
      }

      public static Ref_obj New_owned(Ref_obj owner){
		Ref_obj i =New();
		i.Obj.Owned_by(owner);

		return i;
      }

      public static void init_class_C_Mathematics() {
      NoneObj_C_Mathematics = (Noneclass_C_Mathematics)Noneclass_C_Mathematics.New().Obj;
      DummyObj_C_Mathematics = (Noneclass_C_Mathematics)Noneclass_C_Mathematics.New().Obj;
      NoneObj_C_Mathematics.write = DummyObj_C_Mathematics;
      }

      public override AL4_object NONE_base_obj() {
        return null;
      }

      public override Ref_obj NONE_obj_instance() {
        return C_Mathematics.NoneObj_C_Mathematics.hard_link;
      }


      private static int CNT_M_Power;
      private static int CNT_M_Sqrt;
      private static int CNT_M_Is_NAN;
      private static int CNT_M_Abs;
      private static int CNT_M_Sign;
      private static int CNT_M_Is_INF;

      /// <summary>
      /// Follows Math.Pow: M_Power(2, 10) is 1024, and M_Power(-8, 1.0/3) is NaN, because a
      /// negative base with a non-integer exponent has no real result.
      /// </summary>
      public static double M_Power(double X_B,double X_Exp){
        if (CNT_M_Power++==0) {
        }
        return System.Math.Pow(X_B,X_Exp);
      }

      public static double M_Sqrt(double X_X) {
        if (CNT_M_Sqrt++==0) {
        }
        try {
        // Math.Sqrt returns NaN for negative input (-4 gives NaN) and +Infinity for +Infinity. An
        // exception caught here is passed to AL4_system.Any_exception, and NaN is returned.
        return System.Math.Sqrt(X_X);
        } catch (Exception e) {
        AL4.AL4_system.Any_exception(e);
        return double.NaN;
        }
      }

      public static bool M_Is_NAN(double X_V) {
        if (CNT_M_Is_NAN++==0) {
        }
        // NaN is unequal to every value, itself included, so comparing with == cannot detect it
        // and this test is needed.
        return double.IsNaN(X_V);
      }

      public static double M_Abs(double X_X) {
        if (CNT_M_Abs++==0) {
        }
        return System.Math.Abs(X_X);
      }

      /// <summary>
      /// Returns -1, 0 or 1: -3.5 gives -1 and 1e-300 gives 1. NaN fails both comparisons, so it
      /// gives 0, as do 0.0 and -0.0.
      /// </summary>
      public static int M_Sign(double X_X) {
        if (CNT_M_Sign++==0) {
        }
        var Result = 0;
          if (X_X<0) {
            Result=-1;
            return Result;
          }
          else if (X_X>0) {
            Result=1;
          }
          return Result;

      }

      public static bool M_Is_INF(double X_V) {
        if (CNT_M_Is_INF++==0) {
        }
        // True for both positive and negative infinity, e.g. M_Power(10, 400) overflows to
        // +Infinity; NaN gives false.
        var Result = double.IsInfinity(X_V);
              return Result;
      }

    }//end of class C_Mathematics

    /// <summary>
    /// The NONE subclass: Erase is empty, and New is hidden so it builds this subclass.
    /// </summary>
    public class Noneclass_C_Mathematics : C_Mathematics {


      public override void Erase() {
        
      }

      public static new Ref_obj New() {
        var i = new Noneclass_C_Mathematics();
        i.hard_link=new Ref_obj(i,2);
	    i.weak_link=new Ref_obj(i,1);

	    i.Write = i;
	    return i.hard_link;
      }

      /// <summary>
      /// Only sets the NONE flag; all of the class's state is static, so there is no field to fill.
      /// </summary>
      public void Init_none() {
        Noneclass_C_Mathematics i = this;
        i.Is_NONE_object = true;
        
      }

    }
}
