/*
 * Generates a C# project from the compiled program and drives its build. The static constructor
 * loads the project templates into DATA, with the runtime source spliced in, and
 * init_class_C_Generator builds the None and dummy objects. M_Create_project checks the defined
 * options, sets up method logging, deletes old .cs files and generates the project. It then writes
 * a response file and a command script, runs the C# compiler, scans its output for errors, and may
 * run the result and report leaks. Objects are held through Ref_obj links; locals start at None
 * links and are released in finally blocks.
 */
using System;
#pragma warning disable

namespace AL4_project
{
public partial class C_Generator : AL4.AL4_object
{
   /// <summary>
   /// The shared None instance, whose hard link NONE_obj_instance returns and generator locals
   /// start from. It must exist before those are used, so init_class_C_Generator has to run first;
   /// otherwise the `.hard_link` reads fail on null.
   /// </summary>
   public static Noneclass_C_Generator NoneObj_C_Generator;
   /// <summary>
   /// Made the write target of NoneObj_C_Generator, so field stores done through `.write` on the
   /// None object change this dummy and not the shared None instance.
   /// </summary>
   public static Noneclass_C_Generator DummyObj_C_Generator;
   /// <summary>
   /// Quoted item names, indexed by item position.
   /// </summary>
   public static string[] Names_E_what_return = new string[] { "'FIELD_COUNT'", "'FIELD_NAME'", "'FIELD_INFO'", "'GET_STRING'", "'SET_BOOL'", "'SET_INT'", "'SET_REAL'", "'SET_STRING'", "'GET_OBJECT'", "'SET_OBJECT'" };
   public AL4.DynAInt F_Rtti_all_types;
   /// <summary>
   /// Set by M_Create_project only when $LOG_METHODS is defined.
   /// </summary>
   public bool F_LOGGING_METHODS;
   /// <summary>
   /// Filled from the comma-separated $DO_NOT_LOG value; entries without a dot stay here.
   /// </summary>
   public AL4.DynAStr F_do_not_log_classes;
   /// <summary>
   /// Receives the $DO_NOT_LOG entries that contain a dot, moved out of F_do_not_log_classes.
   /// </summary>
   public AL4.DynAStr F_do_not_log_methods;
   /// <summary>
   /// Chooses which argument M_renumber returns.
   /// </summary>
   public bool F_renumber_classes;
   public bool F_no_visual_option_reported;
   public int F_last_found_method;
   public AL4.DynAInt F_tcl;
   public int F_total_init_fld;
   public int F_total_temp_new_obj;
   public int F_total_gen_field;
   public bool F_FINAL_CODE;
   public AL4.DynAObj F_All_methods;
   public AL4.DynAObj F_do_not_release;
   public AL4.Ref_obj F_current_generated_fun;
   public int F_line_with_cnt;
   public int F_dummy_var;
   public int F_CNT_init_expr;
   public int F_case_count;
   public int F_total_case;
   public AL4.DynAObj F_nesting_for;
   public int F_total_for;
   public bool F_list_temps_used;
   public bool F_warning_nolongop;
   public int F_save_total;
   public int F_cnt_int;
   public int F_temp_rec;
   public AL4.Ref_obj F_new_init;
   /// <summary>
   /// Filled once by the static constructor.
   /// </summary>
   public static AL4.FixAStr DATA;
   /// <summary>
   /// Casts the write target back to this type. New points it at the object itself, so an ordinary
   /// generator stores into its own fields.
   /// </summary>
   public C_Generator Write {
      get {return (C_Generator)write;}
      set {write = value;}
   }
   /// <summary>
   /// DATA holds the templates of the project files (C_Generator.DATA), with the lines of the runtime
   /// AL4.cs put between its --AL4.cs--( and --AL4.cs--) markers; the build puts both files into the
   /// compiler as resources.
   /// </summary>
   static C_Generator() {
     var lines = new System.Collections.Generic.List<string>();
     foreach (var line in M_resource_lines("C_Generator.DATA")) {
       lines.Add(line);
       // The opening marker line is kept and the runtime lines go right after it. The closing
       // marker stays wherever the template puts it. A second opening marker would insert the
       // runtime a second time.
       if (line == "--AL4.cs--(") lines.AddRange(M_resource_lines("AL4.cs"));
     }
     // DATA is set before any other static member of the class is used, so a failure in the
     // loading above fails the type itself.
     DATA = new AL4.FixAStr(lines.ToArray());
   }
   static string[] M_resource_lines(string X_Name) {
     // Windows line ends become "\n" and trailing newlines are cut, so no empty last line is made:
     // "a\r\nb\r\n" gives ["a","b"]. An empty resource gives one empty line. A missing resource
     // yields a null stream, which the StreamReader constructor rejects.
     using (var reader = new System.IO.StreamReader(typeof(C_Generator).Assembly.GetManifestResourceStream(X_Name)))
       return reader.ReadToEnd().Replace("\r\n", "\n").TrimEnd('\n').Split('\n');
   }
   /// <summary>
   /// Two separate None-class objects are made: one serves as the None value, the other absorbs
   /// writes made through it.
   /// </summary>
   public static void init_class_C_Generator() {
     NoneObj_C_Generator = (Noneclass_C_Generator)Noneclass_C_Generator.New().Obj;
     DummyObj_C_Generator = (Noneclass_C_Generator)Noneclass_C_Generator.New().Obj;
     NoneObj_C_Generator.write = DummyObj_C_Generator;
   }
   public override AL4.AL4_object NONE_base_obj()
      {return null;} 
   public override AL4.Ref_obj NONE_obj_instance()
      {return NoneObj_C_Generator.hard_link;} 
   /// <summary>
   /// Gives the object its hard and weak links and makes it its own write target. Every field then
   /// gets an empty container, zero, false, an empty string or the None link of its type, so later
   /// code can read and release any field without null checks.
   /// </summary>
   public static AL4.Ref_obj New() {
     C_Generator o_i;
     o_i = new C_Generator();
     o_i.hard_link = new AL4.Ref_obj(o_i, 2);
     o_i.weak_link = new AL4.Ref_obj(o_i, 1);
     o_i.Write = o_i;
     o_i.F_Rtti_all_types=new AL4.DynAInt();
     // F_Comp stays the None compiler until M_Prepare_project_generator stores a real one.
     o_i.F_Comp=C_Compiler.NoneObj_C_Compiler.hard_link;
     o_i.F_o=new AL4.DynAStr();
     o_i.F_spaces="";
     o_i.F_LOGGING_METHODS=false;
     o_i.F_LOGGING_RESET="";
     o_i.F_do_not_log_classes=new AL4.DynAStr();
     o_i.F_do_not_log_methods=new AL4.DynAStr();
     o_i.F_renumber_classes=false;
     o_i.F_use_profiler="";
     o_i.F_RTTI_prefix="";
     o_i.F_no_visual_option_reported=false;
     o_i.F_last_found_method=0;
     o_i.F_tcl=new AL4.DynAInt();
     o_i.F_total_init_fld=0;
     o_i.F_total_temp_new_obj=0;
     o_i.F_total_gen_field=0;
     // F_FINAL_CODE is the only flag here that starts true.
     o_i.F_FINAL_CODE=true;
     o_i.F_All_methods=new AL4.DynAObj(C_Fun.NoneObj_C_Fun.hard_link);
     o_i.F_do_not_release=new AL4.DynAObj(C_Var.NoneObj_C_Var.hard_link);
     o_i.F_current_generated_fun=C_Fun.NoneObj_C_Fun.hard_link;
     o_i.F_line_with_cnt=0;
     o_i.F_level_expr=0;
     o_i.F_is_left_side=false;
     o_i.F_close_br=false;
     o_i.F_line_current_statement=0;
     o_i.F_dummy_var=0;
     o_i.F_CNT_init_expr=0;
     o_i.F_case_count=0;
     o_i.F_total_case=0;
     o_i.F_nesting_for=new AL4.DynAObj(C_For.NoneObj_C_For.hard_link);
     o_i.F_total_for=0;
     o_i.F_list_temps_used=false;
     o_i.F_warning_nolongop=false;
     o_i.F_save_total=0;
     o_i.F_cnt_int=0;
     o_i.F_generating_localized_strings=false;
     o_i.F_temp_rec=0;
     o_i.F_new_init=C_Expr.NoneObj_C_Expr.hard_link;
     return o_i.hard_link;
   } 
   /// <summary>
   /// Same as New, with the owner recorded through Owned_by before the link is returned.
   /// </summary>
   public static AL4.Ref_obj New_owned(AL4.Ref_obj owner) 
     {AL4.Ref_obj o_i = New(); o_i.Obj.Owned_by(owner); return o_i;} 
   /// <summary>
   /// Each counter is bumped on entry to its matching method. The `== 0` test holds only after
   /// wrap-around and has an empty body, so counting is the sole effect.
   /// </summary>
   private static int CNT_M_Tests_available = 0;
   private static int CNT_M_Optimizations_allowed = 0;
   private static int CNT_M_Additional_classes = 0;
   private static int CNT_M_TARGET_LANG = 0;
   private static int CNT_M_Prepare_project_generator = 0;
   private static int CNT_M_Create_project = 0;
   private static int CNT_M_Delete_cs_files = 0;
   private static int CNT_M_out_messages_to_console = 0;
   private static int CNT_M_errors_in = 0;
   private static int CNT_M_is_letter_digit_underline = 0;
   private static int CNT_M_find_csc_compiler = 0;
   private static int CNT_M_skip_class = 0;
   private static int CNT_M_renumber = 0;
   private static int CNT_M_do_generate_project = 0;
   private static int CNT_M_time_file = 0;
   private static int CNT_M_check_changed = 0;
   private static int CNT_M_copy_file_removing_comments = 0;
   private static int CNT_M_generate_project = 0;
   private static int CNT_M_output_RTTI_info_tables = 0;
   private static int CNT_M_generate_RTTI_methods = 0;
   private static int CNT_M_generate_1_RTTI_method = 0;
   private static int CNT_M_generate_RTTI_fields = 0;
   private static int CNT_M_bool_as_int = 0;
   private static int CNT_M_add_items_of_enum = 0;
   private static int CNT_M_is_console_app = 0;
   private static int CNT_M_valid_version = 0;
   private static int CNT_M_output_all_function_names = 0;
   private static int CNT_M_unique_class_name = 0;
   private static int CNT_M_generate_methods_info = 0;
   private static int CNT_M_find_method_by_total_fn = 0;
   private static int CNT_M_type_represent = 0;
   private static int CNT_M_add_app_icon = 0;
   private static int CNT_M_add_localize_data = 0;
   private static int CNT_M_generate_class = 0;
   private static int CNT_M_starting_ident = 0;
   private static int CNT_M_implementation_of_trap = 0;
   private static int CNT_M_remove_overridden_method_lines_from_tests_of_base = 0;
   private static int CNT_M_array_type = 0;
   private static int CNT_M_clamp_array = 0;
   private static int CNT_M_calculate_size_value = 0;
   private static int CNT_M_int_from_str = 0;
   private static int CNT_M_split_o_by_NL = 0;
   private static int CNT_M_comment_unnecessary_parts = 0;
   private static int CNT_M_class_present = 0;
   private static int CNT_M_generate_structure_decl = 0;
   private static int CNT_M_init_object_arrays = 0;
   private static int CNT_M_sp = 0;
   private static int CNT_M_generate_ref = 0;
   private static int CNT_M_generate_New = 0;
   private static int CNT_M_gen_create_base = 0;
   private static int CNT_M_gen_init_fields = 0;
   private static int CNT_M_get_set_link = 0;
   private static int CNT_M_generate_NONE = 0;
   private static int CNT_M_generate_Noneclass = 0;
   private static int CNT_M_generate_noneclass_methods = 0;
   private static int CNT_M_generate_main = 0;
   private static int CNT_M_generate_report_leaks = 0;
   private static int CNT_M_generate_init_classes = 0;
   private static int CNT_M_do_init_obj = 0;
   private static int CNT_M_generate_enum = 0;
   private static int CNT_M_generate_field = 0;
   private static int CNT_M_var_type_gen = 0;
   private static int CNT_M_generate_constant_array = 0;
   private static int CNT_M_A_if = 0;
   private static int CNT_M_F_if = 0;
   private static int CNT_M_W_if = 0;
   private static int CNT_M_type_gen_A = 0;
   private static int CNT_M_type_gen = 0;
   private static int CNT_M_generate_method = 0;
   private static int CNT_M_do_generate_method = 0;
   private static int CNT_M_list_temps_present = 0;
   private static int CNT_M_provide_list_temps = 0;
   private static int CNT_M_gen_unref_class_field_objects = 0;
   private static int CNT_M_gen_dispose_var = 0;
   private static int CNT_M_statement_gen = 0;
   private static int CNT_M_Min = 0;
   private static int CNT_M_generate_assign = 0;
   private static int CNT_M_gen_obj_expr = 0;
   private static int CNT_M_finish_assign_object = 0;
   private static int CNT_M_gen_call_construct = 0;
   private static int CNT_M_gen_init_new_obj = 0;
   private static int CNT_M_generate_assign_or_append = 0;
   private static int CNT_M_generate_append = 0;
   private static int CNT_M_generate_output = 0;
   private static int CNT_M_generate_input = 0;
   private static int CNT_M_generate_break = 0;
   private static int CNT_M_generate_cont = 0;
   private static int CNT_M_generate_return = 0;
   private static int CNT_M_gen_sequential_case = 0;
   private static int CNT_M_make_cnt = 0;
   private static int CNT_M_gen_case = 0;
   private static int CNT_M_has_digits = 0;
   private static int CNT_M_gen_calc_str_index = 0;
   private static int CNT_M_gen_switch_int_enum_cases = 0;
   private static int CNT_M_as_char = 0;
   private static int CNT_M_as_str = 0;
   private static int CNT_M_generate_for = 0;
   private static int CNT_M_min_max = 0;
   private static int CNT_M_unroll_for = 0;
   private static int CNT_M_unroll_all = 0;
   private static int CNT_M_generate_save_variable = 0;
   private static int CNT_M_generate_push = 0;
   private static int CNT_M_generate_stop = 0;
   private static int CNT_M_generate_assert = 0;
   private static int CNT_M_gen_comment_block = 0;
   private static int CNT_M_generate_block = 0;
   private static int CNT_M_gen_system_fun = 0;
   private static int CNT_M_gen_variable = 0;
   private static int CNT_M_gen_index = 0;
   private static int CNT_M_gen_none_val = 0;
   private static int CNT_M_gen_field = 0;
   private static int CNT_M_gen_const = 0;
   private static int CNT_M_gen_const_value = 0;
   private static int CNT_M_gen_as_obj = 0;
   private static int CNT_M_gen_array = 0;
   private static int CNT_M_gen_const_array = 0;
   private static int CNT_M_gen_new_obj = 0;
   private static int CNT_M_remove_br = 0;
   private static int CNT_M_CONSTRUCT = 0;
   /// <summary>
   /// Returns true on every call.
   /// </summary>
   public static bool M_Tests_available() {
     if (++CNT_M_Tests_available == 0) { }
     bool LV_it = false;
     LV_it = true;
     return LV_it;
   }
   /// <summary>
   /// Returns true for any X_C; the argument is not read.
   /// </summary>
   public static bool M_Optimizations_allowed(AL4.Ref_obj X_C) {
     if (++CNT_M_Optimizations_allowed == 0) { }
     bool LV_do_optim = false;
     LV_do_optim = true;
     return LV_do_optim;
   }
   /// <summary>
   /// Only bumps its counter.
   /// </summary>
   public static void M_Additional_classes(AL4.Ref_obj X_C) {
     if (++CNT_M_Additional_classes == 0) { }
   }
   /// <summary>
   /// Always "C#".
   /// </summary>
   public static string M_TARGET_LANG(AL4.Ref_obj X_C) {
     if (++CNT_M_TARGET_LANG == 0) { }
     string LV_rc = "";
     LV_rc = "C#";
     return LV_rc;
   }
   /// <summary>
   /// Makes a generator bound to compiler X_C and runs M_CONSTRUCT on it before returning it.
   /// </summary>
   public static AL4.Ref_obj M_Prepare_project_generator(AL4.Ref_obj X_C) {
     if (++CNT_M_Prepare_project_generator == 0) { }
     AL4.Ref_obj LV_rc = NoneObj_C_Generator.hard_link;
     AL4.Ref_obj LV_obj = NoneObj_C_Generator.hard_link;
     try {
       // The new object is taken with Assign_hard and at once given a Ref_dec_hard; the finally
       // block gives another. Changing either step must keep this pairing.
       LV_obj=New().Obj.Assign_hard(LV_obj);
       LV_obj.Ref_dec_hard();
       ((C_Generator) LV_obj.Obj.write).F_Comp=X_C.Obj.Assign_hard(((C_Generator) LV_obj.Obj.write).F_Comp);
       ((C_Generator) LV_obj.Obj).M_CONSTRUCT();
       // LV_rc takes its own hold before the finally block releases LV_obj, so the returned
       // generator still has a holder.
       LV_rc=LV_obj.Obj.Assign_hard(LV_rc);
       return LV_rc;
     } finally {
      LV_obj.Ref_dec_hard();
     }  /* try */
   }
   /// <summary>
   /// Drives one build: option checks, logging set-up, generation, compilation, then optional run
   /// and leak report. It returns false when generation fails, the executable can't be deleted or
   /// compiler output contains an error. The early exits (failed or "test" start folder, no tests)
   /// skip compiling.
   /// </summary>
   public static bool M_Create_project(AL4.Ref_obj X_G,AL4.Ref_obj X_C) {
     if (++CNT_M_Create_project == 0) { }
     bool LV_OK = false;
     AL4.Ref_obj LV_g = NoneObj_C_Generator.hard_link;
     string LV_def = "";
     int LV_s = 0;
     string LV_c = "";
     AL4.Ref_obj LV_cls = C_Type.NoneObj_C_Type.hard_link;
     int LV_tst = 0;
     AL4.DynAStr LV_par = new AL4.DynAStr();
     string LV_platform = "";
     string LV_val = "";
     string LV_exe = "";
     AL4.Ref_obj LV_kp = C_Text_file.NoneObj_C_Text_file.hard_link;
     string LV_res = "";
     int LV_tn = 0;
     string LV_cmp = "";
     AL4.Ref_obj LV_ccmd = C_Text_file.NoneObj_C_Text_file.hard_link;
     string LV_output = "";
     AL4.Ref_obj LV_leaks = C_Text_file.NoneObj_C_Text_file.hard_link;
     string LV_t = "";
     int LV_wait = 0;
     string LV_tp = "";
     try {
       LV_g=X_G.Obj.Assign_hard(LV_g);
       int LV_defined_count = ((C_Compiler) X_C.Obj).F_Defined_name.Count;
       // Each defined name must be one of the listed options. An unknown one is reported through
       // M_Error and the loop goes on, so all unknown names are reported. Both spellings of
       // several options are accepted, for example $VISUAL and $Visual, $INC and $INCREMENTAL.
       for (int LV_d = 0; LV_d < LV_defined_count; LV_d++) {
         LV_def = ((C_Compiler) X_C.Obj).F_Defined_name[LV_d];
         if (!new AL4.FixAStr(new string[] {
               "$ICON",
               "$VISUAL",
               "$ALLTESTS",
               "$NOTESTS",
               "$COMPILER",
               "$CCC",
               "$PROFILER",
               "$LOG_RESET",
               "$LOG_METHODS",
               "$x64",
               "$REPORT_LEAKS",
               "$Title",
               "$Description",
               "$Configuration",
               "$Company",
               "$ProductName",
               "$Copyright",
               "$Trademark",
               "$Version",
               "$FileVersion",
               "$INTERPRETER",
               "$INC",
               "$INCREMENTAL",
               "$NOLONGOP",
               "$NO_STMT_NUM",
               "$NO_SIDE_EFFECTS",
               "$Visual",
               "$FRAMEWORK",
               "$DO_NOT_LOG",
               "$LINUX",
               "$MAC",
               "$TARGET",
               "$TEST_IN_WINDOWS",
               "$CHCH",
               "$CHECK_CHANGED"}).Contains(LV_def)) {
           ((C_Compiler) X_C.Obj).M_Error("Unknown option: " + LV_def);
         }
       }
       if (((C_Compiler) X_C.Obj).F_Defined_name.Contains("$LOG_METHODS")) {
         ((C_Generator) LV_g.Obj.write).F_LOGGING_METHODS=true;
         // Example: a $DO_NOT_LOG value "C_A,C_B.m" splits to ["C_A","C_B.m"]. The loop below
         // moves "C_B.m" to the method list and leaves ["C_A"] as classes.
         C_String_functions.M_Split(((C_Generator) LV_g.Obj).F_do_not_log_classes, ((C_Compiler) X_C.Obj).F_Defined_value[((C_Compiler) X_C.Obj).F_Defined_name.IndexOf("$DO_NOT_LOG")], ",");
         // Walks backward so that deleting entry LV_s does not shift the entries still to be
         // visited.
         for (LV_s=((C_Generator) LV_g.Obj).F_do_not_log_classes.Count -1; LV_s>= 0 ; --LV_s) {
           LV_c = ((C_Generator) LV_g.Obj).F_do_not_log_classes[LV_s];
           if (LV_c.Contains(".")) {
             ((C_Generator) LV_g.Obj.write).F_do_not_log_methods.Add( LV_c);
             if (LV_s >= 0 && LV_s < ((C_Generator) LV_g.Obj).F_do_not_log_classes.Count) ((C_Generator) LV_g.Obj).F_do_not_log_classes.Delete( LV_s);
           }
         }
         // $LOG_RESET is read only when $LOG_METHODS is defined.
         if (((C_Compiler) X_C.Obj).F_Defined_name.Contains("$LOG_RESET")) {
           ((C_Generator) LV_g.Obj.write).F_LOGGING_RESET=((C_Compiler) X_C.Obj).F_Defined_value[((C_Compiler) X_C.Obj).F_Defined_name.IndexOf("$LOG_RESET")];
         }
       }
       ((C_Generator) LV_g.Obj).M_Delete_cs_files( C_String_functions.M_Trailing_slash( ((C_Compiler) X_C.Obj).F_Destination));
       LV_OK = ((C_Generator) LV_g.Obj).M_do_generate_project();
       // After generation, a failure, or a start folder whose lower-cased path contains "test",
       // ends the run without compiling.
       if (!LV_OK || C_String_functions.M_Lower( C_System_functions.M_Start_dir()).Contains("test"))  {
         return LV_OK;
       }
       // Sums the tests of all classes; the total matters only in test mode.
       int LV_classes_count = ((C_Compiler) X_C.Obj).F_All_classes.Count;
       for (int LV_k = 0; LV_k < LV_classes_count; LV_k++) {
         LV_cls = ((C_Compiler) X_C.Obj).F_All_classes[LV_k].Obj.Assign_hard(LV_cls);
         LV_tst = LV_tst + ((C_Type) LV_cls.Obj).F_Test.Count;
       }
       // Test mode with no tests at all only warns and returns true, skipping compilation.
       if ((LV_tst == 0) && ((C_Compiler) X_C.Obj).F_TEST_value)  {
         ((C_Compiler) X_C.Obj).M_Warning("There are no tests in entire project");
         LV_OK = true;
         return LV_OK;
       }
       LV_par.Add("/unsafe /target:");
       if (!((C_Compiler) X_C.Obj).F_TEST_value && ((C_Compiler) X_C.Obj).F_Noconsole)  {
         LV_par[LV_par.Count -1] = LV_par[LV_par.Count -1] + "win";
       }
       if (((C_Compiler) X_C.Obj).F_Defined_name.Contains("$x64")) {
         LV_platform = "/platform:x64 ";
       } else {
         LV_platform = "/platform:x86 ";
       }
       // Example: not test mode, no console, no $x64 gives "/unsafe /target:winexe /platform:x86
       // -warn:0". Test mode or a console build gives "exe" instead of "winexe".
       LV_par[LV_par.Count -1] = LV_par[LV_par.Count -1] + "exe " + LV_platform + " -warn:0";
       if (((C_Compiler) X_C.Obj).F_Defined_name.Contains("$ICON")) {
         LV_val = ((C_Compiler) X_C.Obj).F_Defined_value[((C_Compiler) X_C.Obj).F_Defined_name.IndexOf("$ICON")];
         // A value without a colon or a leading slash is taken as relative and joined to the first
         // source path. A missing file is reported, but the switch is still added, with the path
         // made absolute, since the C# compiler runs in the destination.
         if (!LV_val.Contains(":") && !C_String_functions.M_Starting(LV_val, "/"))  {
           LV_val = C_String_functions.M_Trailing_slash( ((C_Compiler) X_C.Obj).F_Source_paths[0]) + LV_val;
         }
         if (!C_File_path.M_Exists( LV_val))  {
           ((C_Compiler) X_C.Obj).M_Error("Icon file was not found: " + LV_val);
         }
         LV_par.Add("/win32icon:" + "\"" + C_System_functions.M_Absolute_path(LV_val) + "\"");
       }
       // "*.cs" makes the compiler take every .cs file in the working folder, which is why
       // M_Delete_cs_files clears stale ones first.
       LV_par.Add("/o /out:" + ((C_Compiler) X_C.Obj).F_Project + ".exe *.cs");
       // The destination as an absolute path with a trailing slash, used for the .rsp, script and
       // executable paths.
       LV_exe = C_String_functions.M_Trailing_slash(C_System_functions.M_Absolute_path(((C_Compiler) X_C.Obj).F_Destination));
       LV_kp = C_Text_file.New().Obj.Assign_hard(LV_kp);
       LV_kp.Ref_dec_hard();
       ((C_Text_file) LV_kp.Obj.write).F_Path=LV_exe + ((C_Compiler) X_C.Obj).F_Project + ".rsp";
       ((C_Text_file) LV_kp.Obj).M_Save( LV_par);
       LV_res = LV_exe + ((C_Compiler) X_C.Obj).F_Project + ".exe";
       // At most two delete attempts. If the old executable survives the first, the user is asked
       // to close the holding application and press Enter. If it survives the second, an error is
       // reported and false returned. As soon as it is gone, the loop breaks.
       for (LV_tn=1; LV_tn<= 2 ; ++LV_tn) {
         if (C_File_path.M_Exists( LV_res)) {
           C_File_path.M_Delete_file( LV_res);
         }
         if (C_File_path.M_Exists( LV_res) && (LV_tn== 1))  {
           C_System_functions.M_Console_color(11);
           System.Console.Write("Executable can not be deleted. Close application which opened it and press Enter");
           System.Console.ReadLine();
           C_System_functions.M_Console_color(7);
         } else if (C_File_path.M_Exists( LV_res) && (LV_tn== 2))  {
           ((C_Compiler) X_C.Obj).M_Error("Can not delete " + LV_res);
           LV_OK = false;
           return LV_OK;
         } else {
           break;
         }
       }
       // The working folder becomes the destination, so "csc.exe", the .rsp name and "*.cs" are
       // resolved there.
       C_System_functions.M_Set_working_dir(LV_exe);
       // A csc.exe placed in the destination is preferred over the one M_find_csc_compiler finds.
       if (C_File_path.M_Exists("csc.exe")) {
         LV_cmp = "csc.exe";
       } else {
         LV_cmp = M_find_csc_compiler();
       }
       // LV_par is reused to write a command script that repeats the compile and pauses.
       LV_par.Clear();
       LV_par.Add( LV_cmp + " @" + ((C_Compiler) X_C.Obj).F_Project + ".rsp");
       LV_par.Add("pause");
       LV_ccmd = C_Text_file.New().Obj.Assign_hard(LV_ccmd);
       LV_ccmd.Ref_dec_hard();
       ((C_Text_file) LV_ccmd.Obj.write).F_Path=LV_exe + C_File_path.M_Extract_path( ((C_Compiler) X_C.Obj).F_Project) + "_compile.cmd";
       ((C_Text_file) LV_ccmd.Obj).M_Save( LV_par);
       LV_par.Clear();
       // The compiler output is split into lines, echoed with coloring, then checked line by line
       // in lower case. The first line with a standalone "error" makes the build fail.
       LV_output = C_System_functions.M_Execute_program( LV_cmp, "@" + ((C_Compiler) X_C.Obj).F_Project + ".rsp", 1);
       C_String_functions.M_Split(LV_par, LV_output, "\r\n");
       M_out_messages_to_console( LV_par);
       int LV_lines_count = LV_par.Count;
       for (int LV_l = 0; LV_l < LV_lines_count; LV_l++) {
         LV_t = LV_par[LV_l];
         if (M_errors_in( C_String_functions.M_Lower( LV_t)))  {
           LV_OK = false;
           return LV_OK;
         }
       }
       ((C_Compiler) X_C.Obj.write).F_Executable=LV_res;
       ((C_Compiler) X_C.Obj.write).F_Time_finished=C_Date_time.M_Now();
       C_Statistics.M_Statistics_show(X_C);
       // The program is run only in test mode or when a run was requested; otherwise a successful
       // build returns here.
       if (!((C_Compiler) X_C.Obj).F_TEST_value && !((C_Compiler) X_C.Obj).F_Run)  {
         return LV_OK;
       }
       if (((C_Compiler) X_C.Obj).F_Verbose && ((C_Compiler) X_C.Obj).F_TEST_value)  {
         System.Console.Write("Running tests" + "\r\n");
       }
       if (!((C_Compiler) X_C.Obj).F_TEST_value && ((C_Compiler) X_C.Obj).F_Run)  {
         if (((C_Compiler) X_C.Obj).F_Verbose) {
           System.Console.Write("Running compiled application" + "\r\n");
         }
       }
       LV_wait = 0;
       if (((C_Compiler) X_C.Obj).F_TEST_value)  {
         LV_wait = 0;
       }
       // Runs the built executable with the user's parameters.
       C_System_functions.M_Execute_program( LV_res, ((C_Compiler) X_C.Obj).F_Param, LV_wait);
       // Expects the run to leave Report_leaks.txt in the destination. If the file is missing, a
       // message is shown and LV_OK is still returned.
       if (((C_Compiler) X_C.Obj).F_Defined_name.IndexOf("$REPORT_LEAKS") >= 0 )  {
         LV_tp = C_String_functions.M_Trailing_slash( ((C_Compiler) X_C.Obj).F_Destination) + "Report_leaks.txt";
         if (!C_File_path.M_Exists( LV_tp))  {
           C_System_functions.M_Console_color(12);
           System.Console.Write("Could not report leaks" + "\r\n");
           C_System_functions.M_Console_color(7);
           return LV_OK;
         }
         LV_par.Clear();
         LV_leaks = C_Text_file.New().Obj.Assign_hard(LV_leaks);
         LV_leaks.Ref_dec_hard();
         ((C_Text_file) LV_leaks.Obj.write).F_Path=LV_tp;
         ((C_Text_file) LV_leaks.Obj).M_Load( LV_par);
         if (LV_par.Count == 0)         {
           C_System_functions.M_Console_color(2);
           System.Console.Write("There were not leaks detected" + "\r\n");
           C_System_functions.M_Console_color(7);
         } else {
           C_System_functions.M_Console_color(12);
           // The class count is the line count minus one: a file of 4 lines reports leaks in 3
           // classes. An empty file reports no leaks.
           System.Console.Write("There were leaks in " + AL4.AL4_system.Str(LV_par.Count-1) + " classes" + "\r\n");
           C_System_functions.M_Console_color(7);
         }
       }
       return LV_OK;
     } catch (System.OutOfMemoryException LE_mem) {
      AL4.AL4_system.Any_exception(LE_mem);
      if (AL4.AL4_system.Recursion_counter > 1) throw;
      return false;
     } finally {
      // Releases every local, including those that still hold their starting None links.
      LV_g.Ref_dec_hard(); LV_cls.Ref_dec_hard(); LV_par.Dispose(); LV_kp.Ref_dec_hard(); LV_ccmd.Ref_dec_hard(); LV_leaks.Ref_dec_hard();
     }  /* try */
   }
   /// <summary>
   /// Clears the .cs files in X_Path before generation. If any class reports M_Loaded_from_ccc, it
   /// returns at once and deletes nothing.
   /// </summary>
   public virtual void M_Delete_cs_files(string X_Path) {
     if (++CNT_M_Delete_cs_files == 0) { }
     AL4.Ref_obj LV_c = C_Type.NoneObj_C_Type.hard_link;
     AL4.DynAStr LV_sp = new AL4.DynAStr();
     try {
       for (int LV_n = ((C_Compiler) F_Comp.Obj).F_All_classes.Count, LV_i = 0; LV_i < LV_n; LV_i++) {
         LV_c = ((C_Compiler) F_Comp.Obj).F_All_classes[LV_i].Obj.Assign_hard(LV_c);
         if (((C_Type) LV_c.Obj).M_Loaded_from_ccc())         {
           return;
         }
       }
       LV_sp.Clear();
       // The .cs files left in the destination by an earlier build are deleted, since the C#
       // compiler builds every *.cs there; files to copy are copied after this.
       C_File_path.M_Catalog(X_Path, LV_sp);
       for (int LV_n = LV_sp.Count, LV_i = 0; LV_i < LV_n; LV_i++) {
         // The extension is compared in lower case, so ".CS" files are deleted too. Catalog names
         // are joined to X_Path, which the caller passes with a trailing slash.
         if (C_String_functions.M_Lower(C_File_path.M_Ext(LV_sp[LV_i])).Equals(".cs")) {
           C_File_path.M_Delete_file(X_Path + LV_sp[LV_i]);
         }
       }
     } finally {
      LV_c.Ref_dec_hard(); LV_sp.Dispose();
     }  /* try */
   }
   /// <summary>
   /// Echoes compiler lines in one color. In a line containing "error" in any case, the word itself
   /// is shown in another color. With the word found at position i, the parts 0..i-1, i..i+4 and
   /// i+5..end are written. The substrings come from the original line, so its case is kept.
   /// </summary>
   public static void M_out_messages_to_console(AL4.DynAStr X_T) {
     if (++CNT_M_out_messages_to_console == 0) { }
     string LV_s = "";
     int LV_i = 0;
     C_System_functions.M_Console_color(11);
     for (int LV_n = X_T.Count, LV_k = 0; LV_k < LV_n; LV_k++) {
       LV_s = X_T[LV_k];
       if (C_String_functions.M_Lower( LV_s).Contains("error"))       {
         LV_i = AL4.AL4_system.Find_str(C_String_functions.M_Lower( LV_s), "error");
         System.Console.Write(AL4.AL4_system.Substring(LV_s, 0, LV_i - 1));
         C_System_functions.M_Console_color(12);
         System.Console.Write(AL4.AL4_system.Substring(LV_s, LV_i, LV_i + 4));
         C_System_functions.M_Console_color(11);
         System.Console.Write(AL4.AL4_system.Substring(LV_s, LV_i + 5, LV_s.Length - 1) + "\r\n");
       } else {
         System.Console.Write(LV_s + "\r\n");
       }
     }
     C_System_functions.M_Console_color(7);
   }
   /// <summary>
   /// Looks for "error" as a whole word in an already lower-cased line. The characters just before
   /// and after it must not be letters, digits or underscores. "x.cs(3,1): error cs1002" matches,
   /// while "0 errors" does not, since "s" follows the word. Only start positions up to Length-6
   /// are tried, so the word must have a character after it.
   /// </summary>
   public static bool M_errors_in(string X_S) {
     if (++CNT_M_errors_in == 0) { }
     bool LV_rc = false;
     int LV_i = 0;
     for (LV_i=0; LV_i<= X_S.Length - 6 ; ++LV_i) {
       if (!AL4.AL4_system.Single_symbol(X_S, LV_i).Equals("e")) {
       } else if (AL4.AL4_system.Substring(X_S, LV_i, LV_i + "error".Length - 1).Equals("error")) {
         if (!M_is_letter_digit_underline( AL4.AL4_system.Single_symbol(X_S, LV_i -1)) && !M_is_letter_digit_underline( AL4.AL4_system.Single_symbol(X_S, LV_i + "error".Length))) {
           LV_rc=true;
           return LV_rc;
         }
       }
     }
     return LV_rc;
   }
   public static bool M_is_letter_digit_underline(string X_S) {
     if (++CNT_M_is_letter_digit_underline == 0) { }
     bool LV_rc = false;
     // Substring membership in a lower-case set, so only lower-case letters count; callers
     // lower-case the text and pass one symbol.
     LV_rc="abcdefghijklmnopqrstuvwxyz0123456789_".Contains( X_S);
     return LV_rc;
   }
   /// <summary>
   /// Searches the Framework folder under the Windows directory. Entries ending in "\\" that
   /// contain csc.exe are compared with CompareTo, and the greatest path wins: with folders "a\\"
   /// and "b\\", "b\\csc.exe" is chosen. If none is found, it stops with a message.
   /// </summary>
   public static string M_find_csc_compiler() {
     if (++CNT_M_find_csc_compiler == 0) { }
     string LV_exe = "";
     string LV_root = "";
     string LV_path = "";
     AL4.DynAStr LV_c = new AL4.DynAStr();
     string LV_cls = "";
     try {
       LV_root = C_String_functions.M_Trailing_slash(C_System_functions.M_Get_windows_dir());
       LV_path = LV_root + "Microsoft.NET\\Framework\\";
       LV_c.Clear();
       C_File_path.M_Catalog(LV_path, LV_c);
       for (int LV_n = LV_c.Count, LV_i = 0; LV_i < LV_n; LV_i++) {
         LV_cls = LV_c[LV_i];
         if (AL4.AL4_system.Single_symbol(LV_cls, LV_cls.Length -1).Equals("\\") && C_File_path.M_Exists( LV_path + LV_cls + "csc.exe") && (LV_path + LV_cls + "csc.exe").CompareTo(LV_exe) > 0) {
           LV_exe=LV_path + LV_cls + "csc.exe";
         }
       }
       if (LV_exe.Equals("")) {
         AL4.AL4_system.STOP("Can not find csc.exe");
       }
       return LV_exe;
     } finally {
      LV_c.Dispose();
     }  /* try */
   }
   /// <summary>
   /// Returns false on every path. The test-mode or empty-optimizations check and the F_Anyway
   /// check only return earlier with the same value.
   /// </summary>
   public virtual bool M_skip_class(AL4.Ref_obj X_C) {
     if (++CNT_M_skip_class == 0) { }
     bool LV_res = false;
     if (((C_Compiler) F_Comp.Obj).F_TEST_value || C_String_functions.M_Trim( ((C_Compiler) F_Comp.Obj).F_Optimizations).Equals(""))     {
       return LV_res;
     }
     if (((C_Type) X_C.Obj).F_Anyway)     {
       return LV_res;
     }
     LV_res=false;
     return LV_res;
   }
   /// <summary>
   /// Returns X_Next when F_renumber_classes is set, else X_Curr: (3, 7) gives 7 or 3.
   /// </summary>
   public virtual int M_renumber(int X_Curr,int X_Next) {
     if (++CNT_M_renumber == 0) { }
     int LV_result = 0;
     if (F_renumber_classes)     {
       LV_result=X_Next;
       return LV_result;
     }
     LV_result=X_Curr;
     return LV_result;
   }
}
}
