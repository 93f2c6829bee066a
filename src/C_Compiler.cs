/*
 * Holds the options, counters and shared object links of one compiler object and builds its
 * starting state. New sets each Ref_obj field to the none object of its kind and fills in default
 * options and counter values. M__Construct then builds a type and parser bound to this object, has
 * C_Type set up system types and passes the parser to M_Init_const. The M_E0, M_E1, M_EM1 and
 * M_Max_int getters each build a constant expression on first call and cache it.
 * init_class_C_Compiler must run before NONE_obj_instance is called, because it creates the shared
 * none and dummy instances; the M_ methods shown each bump their own static call counter on entry.
 */
namespace AL4_project;
#pragma warning disable 435
using AL4;

public partial class C_Compiler 
    : AL4.AL4_object
{
	/// <summary>
	/// Shared none instance and its dummy; both stay null until init_class_C_Compiler creates them.
	/// </summary>
	public static Noneclass_C_Compiler NoneObj_C_Compiler;
	public static Noneclass_C_Compiler DummyObj_C_Compiler;
	/// <summary>
	/// Links to the built-in types; New points them all at the none type, and M_Max_int stamps its
	/// constant with whatever F_TYPE_INT holds at its first call.
	/// </summary>
	public Ref_obj F_TYPE_BOOL;
	public Ref_obj F_TYPE_BYTE;
	public Ref_obj F_TYPE_INT;
	public Ref_obj F_TYPE_REAL;
	public Ref_obj F_TYPE_STR;
	public Ref_obj F_TYPE_OBJ;
	public Ref_obj F_TYPE_ENUM;
	/// <summary>
	/// Constant variables; F_N0_c, F_N1_c and F_M1_c become the value of the expressions that M_E0,
	/// M_E1 and M_EM1 build, so they must be set before those getters first run.
	/// </summary>
	public Ref_obj F_TRUE_c;
	public Ref_obj F_FALSE_c;
	public Ref_obj F_NONE_c;
	public Ref_obj F_N0_c;
	public Ref_obj F_N1_c;
	public Ref_obj F_M1_c;
	/// <summary>
	/// Caches for the constant-expression getters; a none value means "not built yet", and once
	/// built the expression is reused and never rebuilt.
	/// </summary>
	public Ref_obj F_e0;
	public Ref_obj F_e1;
	public Ref_obj F_em1;
	public Ref_obj F_e_Max_int;
	public Ref_obj F_EMPTY_str;
	public Ref_obj F_TEST_f;
	public Ref_obj F_THIS_var;
	public Ref_obj F_THIS_expr;
	public Ref_obj F_INFINITY_c;
	public Ref_obj F_NAN_c;
	/// <summary>
	/// System function links, all set to the none function by New.
	/// </summary>
	public Ref_obj F_SYSFUN_Index;
	public Ref_obj F_SYSFUN_Len;
	public Ref_obj F_SYSFUN_Count;
	public Ref_obj F_SYSFUN_Name;
	public Ref_obj F_SYSFUN_Find_str;
	public Ref_obj F_SYSFUN_Clear;
	public Ref_obj F_SYSFUN_Insert;
	public Ref_obj F_SYSFUN_Delete;
	public Ref_obj F_SYSFUN_Allocate;
	public Ref_obj F_SYSFUN_Remove;
	public Ref_obj F_SYSFUN_Find_item;
	public Ref_obj F_SYSFUN_Swap;
	public Ref_obj F_SYSFUN_Str;
	public Ref_obj F_SYSFUN_RealStr;
	public Ref_obj F_SYSFUN_BoolStr;
	public Ref_obj F_SYSFUN_StrInt;
	public Ref_obj F_SYSFUN_RealInt;
	public Ref_obj F_SYSFUN_EnumInt;
	public Ref_obj F_SYSFUN_StrHex16;
	public Ref_obj F_SYSFUN_First;
	public Ref_obj F_SYSFUN_Next;
	public Ref_obj F_SYSFUN_Previous;
	public Ref_obj F_SYSFUN_Last;
	public Ref_obj F_SYSFUN_Shl;
	public Ref_obj F_SYSFUN_Shr;
	public Ref_obj F_SYSFUN_Rol;
	public Ref_obj F_SYSFUN_Ror;
	public Ref_obj F_SYSFUN_Compare_substrings;
	public Ref_obj F_SYSFUN_Compare_substr1;
	public Ref_obj F_SYSFUN_Clone;
	public Ref_obj F_SYSFUN_Dismiss;
	public Ref_obj F_Enumeration_wait;
	public bool F_And_or_operations_present;
	public bool F_Want_tests;
	public int F_Debug_Attempt;
	public int F_Total_temp_var;
	public int F_total_constant_expr;
	public int F_Time_start0;
	public int F_Time_start1;
	public int F_Time_finished;
	public int F_Back_color;
	public bool F_Any_class_from_ccc;
	public DynAObj F_Changed_classes;
	/// <summary>
	/// Error and warning limits; New starts them at 5 and 100.
	/// </summary>
	public int F_Max_err;
	public int F_Max_warn;
	public bool F_Warning_80;
	public bool F_Final;
	public bool F_Debugging;
	public bool F_Test_report;
	public bool F_Test_report_show;
	public DynAStr F_Defined_name;
	public DynAStr F_Defined_value;
	public bool F_Verbose;
	public bool F_Verbose2;
	public bool F_Verbose3;
	public bool F_Noconsole;
	public bool F_Ok;
	public bool F_Ok2;
	public bool F_Do_not_show_platform_dependent;
	public bool F_Do_not_localize;
	public bool F_Do_not_save_unlocalized;
	public bool F_Run;
	public DynAStr F_Source_files;
	public DynAStr F_Source_paths;
	public DynAStr F_Source_test_paths;
	public DynAStr F_Copy_files;
	public DynAObj F_Copy_for_class;
	public DynAStr F_Copy_files_test;
	public DynAObj F_All_classes;
	public DynAObj F_Removed_classes;
	public DynAStr F_All_class_names;
	public int F_In_init;
	public DynAObj F_Incremented;
	public bool F_Not_auto_inline;
	public bool F_Not_unroll;
	public bool F_TEST_value;
	public bool F_Precompiling_test;
	public Ref_obj F_Current_class;
	public Ref_obj F_Current_fun;
	public Ref_obj F_Current_array;
	/// <summary>
	/// Running totals; New starts F_Total_fun and F_Total_st at 1 but F_Total_var at 0, so the
	/// first two do not count from zero.
	/// </summary>
	public int F_Errors_count;
	public int F_Warnings_count;
	public int F_Total_fun;
	public int F_Total_var;
	public int F_Total_st;
	public bool F_Compiling_LIKE;
	public Ref_obj F_prev_class_;
	public int F_prev_line;
	/// <summary>
	/// New starts this at -1, not 0, unlike the line fields around it.
	/// </summary>
	public int F_Error_Called_from_line;
	public bool F_Do_not_stop;
	public int F_color_log;
	public int F_back_color_log;
	public bool F_stop_html_log;
	public int F_Add_to_line;
	public bool F_Suppress_err;
	public Ref_obj F_prev_class_w_;
	public int F_prev_line_w;
	public bool F_Todo_warn;
	/// <summary>
	/// Starts true in New while the other warning flags start false.
	/// </summary>
	public bool F_First_warn;
	public bool F_USE_PARAMETERS;
	public bool F_Merge_continued_lines;
	public int F_Class_level;
	public DynAStr F_cache_dir;
	public int F_Optimizations_count;
	public DynAObj F_Functions_used;
	public DynAObj F_observed;
	public DynAObj F_Classes_objects_created;
	public DynAObj F_Classes_used;
	public int F_Count_C0;
	public int F_Count_C1;
	public int F_Count_C2;
	public int F_Count_E0;
	public int F_Count_E1;
	public int F_Count_E2;
	public int F_Count_F0;
	public int F_Count_F1;
	public int F_Count_F2;
	public int F_Count_I1;
	public int F_Count_I2;
	public int F_Count_call_replacements;
	/// <summary>
	/// New starts this at -2, while the other counters in this group start at 0.
	/// </summary>
	public int F_Max_count_call_replacements;
	public int F_Count_P0;
	public int F_Count_R0;
	public int F_Count_R1;
	public int F_Count_R2;
	public int F_Count_R3;
	public int F_Count_R4;
	public int F_Count_V0;
	public int F_Count_V2;
	public int F_Count_V3;
	public int F_Count_V4;
	public int F_Count_V5;
	/// <summary>
	/// New starts this at 1 rather than 0.
	/// </summary>
	public int F_Total_replace_index;
	public int F_Total_inline_fun;
	public int F_Total_optimizations_n;
	public int F_C1_optimizations;
	public int F_I1_optimizations;
	public int F_Optimize_E2_counter;
	public int F_Count_remove_local_var;
	public int F_Count_union_local_var;
	public int F_level_add;
	public int F_count_removed_static_f;
	public int F_cnt_remove_ref;
	public int F_total_copy_var;
	public int F_Count_extr;
	public static FixAStr DATA;
	/// <summary>
	/// Per-method call counters; static, so calls from every C_Compiler instance add to the same
	/// count.
	/// </summary>
	static int CNT_M_E0;
	static int CNT_M_E1;
	static int CNT_M_EM1;
	static int CNT_M_Max_int;
	static int CNT_M_get_command_line;
	static int CNT_M__Construct;
	static int CNT_M_Allow_save_unlocalized;
	static int CNT_M_Compile;
	static int CNT_M_cascade_functions_flags;
	static int CNT_M_cascade_all_deleting_fun;
	static int CNT_M_Init_const;
	static int CNT_M_renumber_all_functions;
	static int CNT_M_StrZ;
	static int CNT_M_do_test_report;
	static int CNT_M_load_and_apply_constants_calculated;
	static int CNT_M_string_to_bool;
	static int CNT_M_string_to_int;
	static int CNT_M_string_to_real;
	static int CNT_M_hex_to_string;
	static int CNT_M_Generating_test;
	static int CNT_M_Reset_err;
	static int CNT_M_Console_color;
	static int CNT_M_Console_colors;
	static int CNT_M_Write_m;
	static int CNT_M_Error;
	static int CNT_M_Warning;
	static int CNT_M_Parse_command_line;
	static int CNT_M_only_one_section;
	static int CNT_M_check_optimizations_flags;
	static int CNT_M_replace_environment_var;
	static int CNT_M_remove_options_comments;
	static int CNT_M_get_path;
	static int CNT_M_find_in_source;
	static int CNT_M_find_in_test_source;
	static int CNT_M_Decode_env;
	static int CNT_M_Find_source_to_copy;
	static int CNT_M_collect_source_paths;
	static int CNT_M_Collect_all_classes;
	static int CNT_M_Create_class;
	static int CNT_M_class_just_created;
	static int CNT_M_change_language_syntax;
	static int CNT_M_exists;
	static int CNT_M_find_class_path;
	static int CNT_M_Should_optimize;
	static int CNT_M_Maximum_op;
	static int CNT_M_method_level_optimizations;
	static int CNT_M_do_other_optimizations;
	static int CNT_M_add_native_directives;
	static int CNT_M_collect_functions_used;
	static int CNT_M_collect_callback_functions;
	static int CNT_M_add_called_to_functions_used;
	static int CNT_M_add_all_ancestors_and_descendants_of_method;
	static int CNT_M_add_descending_method;
	static int CNT_M_add_ancesting_method;
	static int CNT_M_add_classes_from_method;
	static int CNT_M_finish_collecting_classes_used;
	static int CNT_M_is_callback;
	static int CNT_M_collect_class_type_used;
	static int CNT_M_collect_class_depending_on;
	static int CNT_M_remove_unused_static_functions;
	static int CNT_M_remove_unused_native_functions;
	static int CNT_M_remove_unused_final_methods;
	static int CNT_M_remove_references_to_method;
	static int CNT_M_remove_unused_classes;
	static int CNT_M_class_methods_call_functions_of_class;
	static int CNT_M_class_methods_use_types_of_class;
	static int CNT_M_has_used_descendant;
	static int CNT_M_report_remove_method;
	static int CNT_M_Overridden;
	static int CNT_M_Next_copy_var_idx;
	static int CNT_M_Check_expressions_for_side_effects;
	static int CNT_M_check_expressions_of_statement;
	static int CNT_M_accessing_fields;
	static int CNT_M_side_effects_in_expr;
	/// <summary>
	/// Creates a compiler with hard and weak links to itself and Write pointing at itself, then
	/// sets each Ref_obj field to the none object of its kind (C_Type, C_Var, C_Expr or C_Fun),
	/// each list to a new empty list, each string to empty text except the extensions which become
	/// ".AL4", and the counters and flags to their defaults; it returns the hard link, and
	/// M__Construct is not called here, so the type and constant links stay none until that runs.
	/// </summary>
	public static Ref_obj New(){ var ret_val = new C_Compiler(); ret_val.hard_link = new Ref_obj(ret_val, 2); ret_val.weak_link = new Ref_obj(ret_val, 1); ret_val.Write = ret_val; ret_val.F_TYPE_BOOL = C_Type.NoneObj_C_Type.hard_link; ret_val.F_TYPE_BYTE = C_Type.NoneObj_C_Type.hard_link; ret_val.F_TYPE_INT = C_Type.NoneObj_C_Type.hard_link; ret_val.F_TYPE_REAL = C_Type.NoneObj_C_Type.hard_link; ret_val.F_TYPE_STR = C_Type.NoneObj_C_Type.hard_link; ret_val.F_TYPE_OBJ = C_Type.NoneObj_C_Type.hard_link; ret_val.F_TYPE_ENUM = C_Type.NoneObj_C_Type.hard_link; ret_val.F_TRUE_c = C_Var.NoneObj_C_Var.hard_link; ret_val.F_FALSE_c = C_Var.NoneObj_C_Var.hard_link; ret_val.F_NONE_c = C_Var.NoneObj_C_Var.hard_link; ret_val.F_N0_c = C_Var.NoneObj_C_Var.hard_link; ret_val.F_N1_c = C_Var.NoneObj_C_Var.hard_link; ret_val.F_M1_c = C_Var.NoneObj_C_Var.hard_link; ret_val.F_e0 = C_Expr.NoneObj_C_Expr.hard_link; ret_val.F_e1 = C_Expr.NoneObj_C_Expr.hard_link; ret_val.F_em1 = C_Expr.NoneObj_C_Expr.hard_link; ret_val.F_e_Max_int = C_Expr.NoneObj_C_Expr.hard_link; ret_val.F_EMPTY_str = C_Var.NoneObj_C_Var.hard_link; ret_val.F_TEST_f = C_Fun.NoneObj_C_Fun.hard_link; ret_val.F_THIS_var = C_Var.NoneObj_C_Var.hard_link; ret_val.F_THIS_expr = C_Expr.NoneObj_C_Expr.hard_link; ret_val.F_INFINITY_c = C_Var.NoneObj_C_Var.hard_link; ret_val.F_NAN_c = C_Var.NoneObj_C_Var.hard_link; ret_val.F_SYSFUN_Index = C_Fun.NoneObj_C_Fun.hard_link; ret_val.F_SYSFUN_Len = C_Fun.NoneObj_C_Fun.hard_link; ret_val.F_SYSFUN_Count = C_Fun.NoneObj_C_Fun.hard_link; ret_val.F_SYSFUN_Name = C_Fun.NoneObj_C_Fun.hard_link; ret_val.F_SYSFUN_Find_str = C_Fun.NoneObj_C_Fun.hard_link; ret_val.F_SYSFUN_Clear = C_Fun.NoneObj_C_Fun.hard_link; ret_val.F_SYSFUN_Insert = C_Fun.NoneObj_C_Fun.hard_link; ret_val.F_SYSFUN_Delete = C_Fun.NoneObj_C_Fun.hard_link; ret_val.F_SYSFUN_Allocate = C_Fun.NoneObj_C_Fun.hard_link; ret_val.F_SYSFUN_Remove = C_Fun.NoneObj_C_Fun.hard_link; ret_val.F_SYSFUN_Find_item = C_Fun.NoneObj_C_Fun.hard_link; ret_val.F_SYSFUN_Swap = C_Fun.NoneObj_C_Fun.hard_link; ret_val.F_SYSFUN_Str = C_Fun.NoneObj_C_Fun.hard_link; ret_val.F_SYSFUN_RealStr = C_Fun.NoneObj_C_Fun.hard_link; ret_val.F_SYSFUN_BoolStr = C_Fun.NoneObj_C_Fun.hard_link; ret_val.F_SYSFUN_StrInt = C_Fun.NoneObj_C_Fun.hard_link; ret_val.F_SYSFUN_RealInt = C_Fun.NoneObj_C_Fun.hard_link; ret_val.F_SYSFUN_EnumInt = C_Fun.NoneObj_C_Fun.hard_link; ret_val.F_SYSFUN_StrHex16 = C_Fun.NoneObj_C_Fun.hard_link; ret_val.F_SYSFUN_First = C_Fun.NoneObj_C_Fun.hard_link; ret_val.F_SYSFUN_Next = C_Fun.NoneObj_C_Fun.hard_link; ret_val.F_SYSFUN_Previous = C_Fun.NoneObj_C_Fun.hard_link; ret_val.F_SYSFUN_Last = C_Fun.NoneObj_C_Fun.hard_link; ret_val.F_SYSFUN_Shl = C_Fun.NoneObj_C_Fun.hard_link; ret_val.F_SYSFUN_Shr = C_Fun.NoneObj_C_Fun.hard_link; ret_val.F_SYSFUN_Rol = C_Fun.NoneObj_C_Fun.hard_link; ret_val.F_SYSFUN_Ror = C_Fun.NoneObj_C_Fun.hard_link; ret_val.F_SYSFUN_Compare_substrings = C_Fun.NoneObj_C_Fun.hard_link; ret_val.F_SYSFUN_Compare_substr1 = C_Fun.NoneObj_C_Fun.hard_link; ret_val.F_SYSFUN_Clone = C_Fun.NoneObj_C_Fun.hard_link; ret_val.F_SYSFUN_Dismiss = C_Fun.NoneObj_C_Fun.hard_link; ret_val.F_Enumeration_wait = C_Type.NoneObj_C_Type.hard_link; ret_val.F_And_or_operations_present = false; ret_val.F_Want_tests = false; ret_val.F_Debug_Attempt = 0; ret_val.F_Total_temp_var = 0; ret_val.F_total_constant_expr = 0; ret_val.F_Time_start0 = 0; ret_val.F_Time_start1 = 0; ret_val.F_Executable = ""; ret_val.F_Time_finished = 0; ret_val.F_Back_color = 0; ret_val.F_Any_class_from_ccc = false; ret_val.F_Changed_classes = new DynAObj(C_Type.NoneObj_C_Type.hard_link); ret_val.F_Ext = ".AL4"; ret_val.F_Ext2 = ".AL4"; ret_val.F_Ext3 = ".AL4"; ret_val.F_Max_err = 5; ret_val.F_Max_warn = 100; ret_val.F_Warning_80 = false; ret_val.F_Final = false; ret_val.F_Debugging = false; ret_val.F_Test_report = true; ret_val.F_Test_report_show = false; ret_val.F_Optimizations = ""; ret_val.F_Defined_name = new DynAStr(); ret_val.F_Defined_value = new DynAStr(); ret_val.F_Verbose = false; ret_val.F_Verbose2 = false; ret_val.F_Verbose3 = false; ret_val.F_Noconsole = false; ret_val.F_Ok = false; ret_val.F_Ok2 = false; ret_val.F_Do_not_show_platform_dependent = false; ret_val.F_Do_not_localize = false; ret_val.F_Do_not_save_unlocalized = false; ret_val.F_Run = false; ret_val.F_Param = ""; ret_val.F_Source_files = new DynAStr(); ret_val.F_Source_paths = new DynAStr(); ret_val.F_Source_test_paths = new DynAStr(); ret_val.F_Destination = ""; ret_val.F_Project = ""; ret_val.F_Copy_files = new DynAStr(); ret_val.F_Copy_for_class = new DynAObj(C_Type.NoneObj_C_Type.hard_link); ret_val.F_Copy_files_test = new DynAStr(); ret_val.F_All_classes = new DynAObj(C_Type.NoneObj_C_Type.hard_link); ret_val.F_Removed_classes = new DynAObj(C_Type.NoneObj_C_Type.hard_link); ret_val.F_All_class_names = new DynAStr(); ret_val.F_In_init = 0; ret_val.F_Incremented = new DynAObj(C_Var.NoneObj_C_Var.hard_link); ret_val.F_Not_auto_inline = false; ret_val.F_Not_unroll = false; ret_val.F_TEST_value = false; ret_val.F_Precompiling_test = false; ret_val.F_Current_class = C_Type.NoneObj_C_Type.hard_link; ret_val.F_Current_fun = C_Fun.NoneObj_C_Fun.hard_link; ret_val.F_Current_array = C_Expr.NoneObj_C_Expr.hard_link; ret_val.F_Errors_count = 0; ret_val.F_Warnings_count = 0; ret_val.F_Total_fun = 1; ret_val.F_Total_var = 0; ret_val.F_Total_st = 1; ret_val.F_Compiling_LIKE = false; ret_val.F_prev_class_ = C_Type.NoneObj_C_Type.hard_link; ret_val.F_prev_line = 0; ret_val.F_Error_prefix = ""; ret_val.F_Error_Called_from_line = -1; ret_val.F_Do_not_stop = false; ret_val.F_color_log = 0xffffff; ret_val.F_back_color_log = 0x000000; ret_val.F_path_log = ""; ret_val.F_stop_html_log = false; ret_val.F_Add_to_line = 0; ret_val.F_Additional_text = ""; ret_val.F_Suppress_err = false; ret_val.F_prev_class_w_ = C_Type.NoneObj_C_Type.hard_link; ret_val.F_prev_line_w = 0; ret_val.F_Todo_warn = false; ret_val.F_First_warn = true; ret_val.F_USE_PARAMETERS = true; ret_val.F_section = ""; ret_val.F_Merge_continued_lines = true; ret_val.F_Class_level = 0; ret_val.F_cache_dir = new DynAStr(); ret_val.F_Optimizations_count = 0; ret_val.F_Functions_used = new DynAObj(C_Fun.NoneObj_C_Fun.hard_link); ret_val.F_observed = new DynAObj(C_Fun.NoneObj_C_Fun.hard_link); ret_val.F_Classes_objects_created = new DynAObj(C_Type.NoneObj_C_Type.hard_link); ret_val.F_Classes_used = new DynAObj(C_Type.NoneObj_C_Type.hard_link); ret_val.F_Count_C0 = 0; ret_val.F_Count_C1 = 0; ret_val.F_Count_C2 = 0; ret_val.F_Count_E0 = 0; ret_val.F_Count_E1 = 0; ret_val.F_Count_E2 = 0; ret_val.F_Count_F0 = 0; ret_val.F_Count_F1 = 0; ret_val.F_Count_F2 = 0; ret_val.F_Count_I1 = 0; ret_val.F_Count_I2 = 0; ret_val.F_Count_call_replacements = 0; ret_val.F_Max_count_call_replacements = -2; ret_val.F_Count_P0 = 0; ret_val.F_Count_R0 = 0; ret_val.F_Count_R1 = 0; ret_val.F_Count_R2 = 0; ret_val.F_Count_R3 = 0; ret_val.F_Count_R4 = 0; ret_val.F_Count_V0 = 0; ret_val.F_Count_V2 = 0; ret_val.F_Count_V3 = 0; ret_val.F_Count_V4 = 0; ret_val.F_Count_V5 = 0; ret_val.F_Total_replace_index = 1; ret_val.F_Total_inline_fun = 0; ret_val.F_Total_optimizations_n = 0; ret_val.F_C1_optimizations = 0; ret_val.F_I1_optimizations = 0; ret_val.F_Optimize_E2_counter = 0; ret_val.F_Count_remove_local_var = 0; ret_val.F_Count_union_local_var = 0; ret_val.F_indent_c = ""; ret_val.F_level_add = 0; ret_val.F_count_removed_static_f = 0; ret_val.F_cnt_remove_ref = 0; ret_val.F_total_copy_var = 0; ret_val.F_Count_extr = 0; return ret_val.hard_link; }
	
	/// <summary>
	/// Same object as New, then placed under owner through Owned_by; the returned hard link is the
	/// one New made.
	/// </summary>
	public static Ref_obj New_owned(Ref_obj owner){Ref_obj ret_val; ret_val=New(); ret_val.Obj.Owned_by(owner); return ret_val;}
	
	/// <summary>
	/// Must run before NONE_obj_instance or any code that reads NoneObj_C_Compiler, since both
	/// statics are null until here.
	/// </summary>
	public static void init_class_C_Compiler(){
		NoneObj_C_Compiler=(Noneclass_C_Compiler)Noneclass_C_Compiler.New().Obj;
		DummyObj_C_Compiler=(Noneclass_C_Compiler)Noneclass_C_Compiler.New().Obj;
		// Points the none instance's write reference at the dummy, so code that writes through
		// write on the none instance changes the dummy, not the shared none object.
		NoneObj_C_Compiler.write=DummyObj_C_Compiler;
	}

	/// <summary>
	/// Returns null: this class reports no none base object.
	/// </summary>
	public override AL4_object NONE_base_obj(){ return null;}

	/// <summary>
	/// Returns the shared none instance's hard link; init_class_C_Compiler has to have run first.
	/// </summary>
	public override Ref_obj NONE_obj_instance(){ return NoneObj_C_Compiler.hard_link;}

	/// <summary>
	/// Returns the cached constant expression built from F_N0_c, building it on the first call; the
	/// result is handed back through Assign_hard, so the caller holds its own hard link to the
	/// shared expression.
	/// </summary>
	public virtual Ref_obj M_E0(){CNT_M_E0++;
		Ref_obj result = C_Expr.NoneObj_C_Expr.hard_link;
		// Only a none cache triggers the build, so a later change to F_N0_c does not alter an
		// expression already made.
		if(AL4_system.Is_none(F_e0))
		{
			// The link New returns is released with Ref_dec_hard right after the field takes it
			// through Assign_hard, so the cache field is the expression's holder; the same pairing
			// is used in each getter here.
			F_e0=C_Expr.New().Obj.Assign_hard(F_e0);F_e0.Ref_dec_hard();
			((C_Expr)(F_e0.Obj.write)).F_Operation=C_Expr.E_operation.CONST;
			((C_Expr)(F_e0.Obj.write)).F_Var_arg=F_N0_c.Obj.Assign_hard(((C_Expr)(F_e0.Obj.write)).F_Var_arg);
		}
		// Assign_hard receives the old result (the none expression) and returns the link to store,
		// which is how every reference assignment in this class is written.
		result=F_e0.Obj.Assign_hard(result);
		return result;}
	
	/// <summary>
	/// Same lazy build as M_E0 but from F_N1_c, cached in F_e1.
	/// </summary>
	public virtual Ref_obj M_E1(){CNT_M_E1++;
		Ref_obj result = C_Expr.NoneObj_C_Expr.hard_link;
		if(AL4_system.Is_none(F_e1))
		{
			F_e1=C_Expr.New().Obj.Assign_hard(F_e1);F_e1.Ref_dec_hard();
			((C_Expr)(F_e1.Obj.write)).F_Operation=C_Expr.E_operation.CONST;
			((C_Expr)(F_e1.Obj.write)).F_Var_arg=F_N1_c.Obj.Assign_hard(((C_Expr)(F_e1.Obj.write)).F_Var_arg);
		}
		result=F_e1.Obj.Assign_hard(result);
		return result;}
	
	/// <summary>
	/// Same lazy build as M_E0 but from F_M1_c, cached in F_em1.
	/// </summary>
	public virtual Ref_obj M_EM1(){CNT_M_EM1++;
		Ref_obj result = C_Expr.NoneObj_C_Expr.hard_link;
		if(AL4_system.Is_none(F_em1))
		{
			F_em1=C_Expr.New().Obj.Assign_hard(F_em1);F_em1.Ref_dec_hard();
			((C_Expr)(F_em1.Obj.write)).F_Operation=C_Expr.E_operation.CONST;
			((C_Expr)(F_em1.Obj.write)).F_Var_arg=F_M1_c.Obj.Assign_hard(((C_Expr)(F_em1.Obj.write)).F_Var_arg);
		}
		result=F_em1.Obj.Assign_hard(result);
		return result;}
	
	/// <summary>
	/// Unlike the other getters, this one makes its own constant variable rather than using a
	/// field: a new C_Var set as an int constant holding int.MaxValue (2147483647), cached in
	/// F_e_Max_int.
	/// </summary>
	public virtual Ref_obj M_Max_int(){CNT_M_Max_int++;
		Ref_obj result = C_Expr.NoneObj_C_Expr.hard_link;
		// Built once; later calls return the same expression even if F_TYPE_INT has changed since.
		if(AL4_system.Is_none(F_e_Max_int))
		{
			// Creates the expression, drops the New link once the field holds it, then marks it
			// CONST.
			F_e_Max_int=C_Expr.New().Obj.Assign_hard(F_e_Max_int);F_e_Max_int.Ref_dec_hard();
			((C_Expr)(F_e_Max_int.Obj.write)).F_Operation=C_Expr.E_operation.CONST;
			((C_Expr)(F_e_Max_int.Obj.write)).F_Var_arg=C_Var.New().Obj.Assign_hard(((C_Expr)(F_e_Max_int.Obj.write)).F_Var_arg);
			((C_Expr)(F_e_Max_int.Obj)).F_Var_arg.Ref_dec_hard();
			((C_Var)((C_Expr)(F_e_Max_int.Obj.write)).F_Var_arg.Obj.write).F_Line=0;
			((C_Var)((C_Expr)(F_e_Max_int.Obj.write)).F_Var_arg.Obj.write).F_Type_=F_TYPE_INT.Obj.Assign_weak(((C_Var)((C_Expr)(F_e_Max_int.Obj.write)).F_Var_arg.Obj.write).F_Type_);
			((C_Var)((C_Expr)(F_e_Max_int.Obj.write)).F_Var_arg.Obj.write).F_Int_c=int.MaxValue;
			((C_Var)((C_Expr)(F_e_Max_int.Obj.write)).F_Var_arg.Obj.write).F_Is_const=true;
			((C_Var)((C_Expr)(F_e_Max_int.Obj)).F_Var_arg.Obj).M__Construct();
		}
		// Returns a hard link to the cached expression, the same way as M_E0.
		result=F_e_Max_int.Obj.Assign_hard(result);
		return result;}
	
	/// <summary>
	/// Joins all program parameters into one string with single spaces; for parameters "a" and "b"
	/// the loop gives "a b " and TrimR removes the last space, giving "a b".
	/// </summary>
	public static string M_get_command_line(){CNT_M_get_command_line++;
		string result = "";
		int i = 0;
		// With no parameters the loop body never runs and the result is the trimmed empty string;
		// on OutOfMemoryException the error goes to Any_exception and the method returns "",
		// unless Recursion_counter is above 1, in which case the exception is rethrown.
		try{
			// Bounds run from 0 to Count_param() - 1 inclusive, so each parameter is read once and
			// a count of 0 skips the loop.
			for(i=0;i<=C_System_functions.M_Count_param()-1;i++){
				result=result+C_System_functions.M_Parameter(i)+" ";}
			// Drops the separator left after the last parameter; parameters that contain spaces
			// are joined as they are, with no quoting.
			result=C_String_functions.M_TrimR(result);
			return result;
		}catch(System.OutOfMemoryException e){AL4_system.Any_exception(e);if(AL4_system.Recursion_counter>1) throw; return "";}
	}
	
	/// <summary>
	/// Builds the starting state in a fixed order: a type with its own parser, then system types,
	/// then constants, then console colours and the default destination "Compiled"; the finally
	/// block releases the local type link even if a step throws.
	/// </summary>
	public virtual void  M__Construct(){CNT_M__Construct++;
		Ref_obj cl_C_Type = C_Type.NoneObj_C_Type.hard_link;
		try{
			// The link from New is released once the local variable holds it; the parser created
			// next is handled the same way, so the type's F_Parse is its holder.
			cl_C_Type=C_Type.New().Obj.Assign_hard(cl_C_Type);cl_C_Type.Ref_dec_hard();
			((C_Type)(cl_C_Type.Obj.write)).F_Parse=C_Parser.New().Obj.Assign_hard(((C_Type)(cl_C_Type.Obj.write)).F_Parse);((C_Type)(cl_C_Type.Obj)).F_Parse.Ref_dec_hard();
			((C_Parser)(((C_Type)(cl_C_Type.Obj.write)).F_Parse.Obj.write)).F_Compiler_=hard_link.Obj.Assign_weak(((C_Parser)(((C_Type)(cl_C_Type.Obj.write)).F_Parse.Obj.write)).F_Compiler_);
			((C_Parser)(((C_Type)(cl_C_Type.Obj.write)).F_Parse.Obj.write)).F_Class_=C_Type.NoneObj_C_Type.hard_link.Obj.Assign_weak(((C_Parser)(((C_Type)(cl_C_Type.Obj.write)).F_Parse.Obj.write)).F_Class_);
			((C_Parser)(((C_Type)(cl_C_Type.Obj.write)).F_Parse.Obj.write)).F_Warning_80=F_Warning_80;
			((C_Type)(cl_C_Type.Obj.write)).F_Original_type_index=-1;
			((C_Type)(cl_C_Type.Obj)).M_CONSTRUCT();
			((C_Parser)(((C_Type)(cl_C_Type.Obj.write)).F_Parse.Obj.write)).F_Class_=cl_C_Type.Obj.Assign_weak(((C_Parser)(((C_Type)(cl_C_Type.Obj.write)).F_Parse.Obj.write)).F_Class_);
			// System types are set up before M_Init_const runs, so the constant setup that follows
			// can use them.
			C_Type.M_Init_system_types(hard_link);
			// The constants are set up through the parser of the type built above.
			M_Init_const(((C_Type)(cl_C_Type.Obj)).F_Parse);
			// Console colours are set before ANSI colour output is switched on; F_Destination is
			// overwritten with "Compiled" only after everything above has succeeded.
			M_Console_colors(7,0);
			C_Console.M_Console_ANSI_colors(true);F_Destination="Compiled";
		}finally{cl_C_Type.Ref_dec_hard();}
	}
	
	/// <summary>
	/// Returns true unless the do-not-save flag is set; since New sets that flag false, the default
	/// answer is true.
	/// </summary>
	public virtual bool M_Allow_save_unlocalized(){CNT_M_Allow_save_unlocalized++;
		bool result = false;
		result=!F_Do_not_save_unlocalized;
		return result;}


	/// <summary>
	/// Typed view of write; for an instance from New it is the instance itself, while for the none
	/// instance init_class_C_Compiler points it at the dummy.
	/// </summary>
	public C_Compiler Write { get { return (C_Compiler)write; }  set { write = value; } }
}
