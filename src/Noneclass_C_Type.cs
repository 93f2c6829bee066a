using AL4;
namespace AL4_project { 
/// <summary>
/// Derives from C_Type and replaces all of its shown behaviour with no-ops, so callers can hold
/// this object wherever a C_Type reference is expected.
/// </summary>
public class Noneclass_C_Type : C_Type {

/// <summary>
/// Erase releases nothing, because Init_none allocates only empty containers and references to
/// shared none objects.
/// </summary>
public override void Erase() {}

/// <summary>
/// New does not call Init_none, so the fields stay unset until a caller runs Init_none on the
/// object reached through the returned link.
/// </summary>
static public Ref_obj New() { // constructor
   Noneclass_C_Type temp = new Noneclass_C_Type();
   // The hard and weak links both wrap this same instance and differ only in the second argument
   // passed to Ref_obj.
   temp.hard_link = new Ref_obj(temp, 2);
   temp.weak_link = new Ref_obj(temp, 1);
   // Write is set to the object itself before any caller can reach it.
   temp.Write = temp;
   // Callers receive the hard link, not the raw object.
   return temp.hard_link;
}

/// <summary>
/// Init_none reads the NoneObj statics of C_Var, C_Type, C_Fun, C_Expr, C_Assign, C_Table, C_Parser
/// and C_CCC_load. Each of them must already be assigned when it runs, or the matching field
/// receives whatever that static holds at that moment, such as null if it is still unset. That
/// includes C_Type.NoneObj_C_Type, which may be this very object.
/// </summary>
public void Init_none() { // constructor
   Noneclass_C_Type temp_obj = this;
   temp_obj.Is_NONE_object = true;
   temp_obj.F_Names = new DynAStr();
   temp_obj.F_Names_low = new DynAStr();
   // The name strings are empty rather than null, so string operations on them yield empty results
   // instead of throwing.
   temp_obj.F_whole_name = "";
   temp_obj.F_Final_name = "";
   temp_obj.F_Deprecate = "";
   // Each DynAObj is given the none object's link for its element kind. Item, constant and field
   // lists get the C_Var one, method lists the C_Fun one, expression lists the C_Expr one, and
   // nested type lists the C_Type one.
   temp_obj.F_Items = new DynAObj(C_Var.NoneObj_C_Var.hard_link);
   temp_obj.F_Sets_constants_ = new DynAObj(C_Type.NoneObj_C_Type.hard_link);
   temp_obj.F_Constant_expr = new DynAObj(C_Expr.NoneObj_C_Expr.hard_link);
   temp_obj.F_Enums_ = new DynAObj(C_Type.NoneObj_C_Type.hard_link);
   temp_obj.F_Structures_ = new DynAObj(C_Type.NoneObj_C_Type.hard_link);
   temp_obj.F_Const = new DynAObj(C_Var.NoneObj_C_Var.hard_link);
   temp_obj.F_Method = new DynAObj(C_Fun.NoneObj_C_Fun.hard_link);
   temp_obj.F_Field = new DynAObj(C_Var.NoneObj_C_Var.hard_link);
   temp_obj.F_Removed_method = new DynAObj(C_Fun.NoneObj_C_Fun.hard_link);
   // Constructor and destructor references point at the shared C_Fun none object instead of null,
   // so they can be dereferenced without a null check.
   temp_obj.F_Construct = C_Fun.NoneObj_C_Fun.hard_link;
   temp_obj.F_Destruct = C_Fun.NoneObj_C_Fun.hard_link;
   temp_obj.F_Specified_ = new DynAObj(C_Type.NoneObj_C_Type.hard_link);
   temp_obj.F_Outer_ = new DynAObj(C_Type.NoneObj_C_Type.hard_link);
   // F_Base_ and F_In_class_ refer to the C_Type none object, which may be this instance itself.
   temp_obj.F_Base_ = C_Type.NoneObj_C_Type.hard_link;
   temp_obj.F_In_class_ = C_Type.NoneObj_C_Type.hard_link;
   temp_obj.F_Create_base = C_Assign.NoneObj_C_Assign.hard_link;
   temp_obj.F_Init = new DynAObj(C_Var.NoneObj_C_Var.hard_link);
   // F_Modifiers and F_Detected are both built with the argument 16.
   temp_obj.F_Modifiers = new FixABool(16);
   temp_obj.F_Detected = new FixABool(16);
   temp_obj.F_Import_ = new DynAObj(C_Type.NoneObj_C_Type.hard_link);
   temp_obj.F_Debug_import_ = new DynAObj(C_Type.NoneObj_C_Type.hard_link);
   temp_obj.F_Friends = new DynAStr();
   temp_obj.F_Back_import_ = new DynAObj(C_Type.NoneObj_C_Type.hard_link);
   temp_obj.F_Used_imports_ = new DynAObj(C_Type.NoneObj_C_Type.hard_link);
   temp_obj.F_Ending_lines = new DynAStr();
   temp_obj.F_Test_import_ = new DynAObj(C_Type.NoneObj_C_Type.hard_link);
   temp_obj.F_Test = new DynAObj(C_Fun.NoneObj_C_Fun.hard_link);
   temp_obj.F_Localize_n = new DynAStr();
   temp_obj.F_Localize_s = new DynAObj(C_Expr.NoneObj_C_Expr.hard_link);
   // F_Localize_line and F_Table_fun are the only DynAInt fields, and both start empty like the
   // string lists.
   temp_obj.F_Localize_line = new DynAInt();
   temp_obj.F_Table = new DynAObj(C_Table.NoneObj_C_Table.hard_link);
   temp_obj.F_Last_fun = C_Fun.NoneObj_C_Fun.hard_link;
   temp_obj.F_Last_var = C_Var.NoneObj_C_Var.hard_link;
   // Translation links in both directions, here and at F_Translated_to_, point at the C_Type none
   // object rather than at a real type.
   temp_obj.F_Translation_of_ = C_Type.NoneObj_C_Type.hard_link;
   temp_obj.F_Enums_structs_ = new DynAObj(C_Type.NoneObj_C_Type.hard_link);
   temp_obj.F_Functions_tr = new DynAObj(C_Fun.NoneObj_C_Fun.hard_link);
   temp_obj.F_Fields_constants_tr = new DynAObj(C_Var.NoneObj_C_Var.hard_link);
   temp_obj.F_Translated_to_ = C_Type.NoneObj_C_Type.hard_link;
   temp_obj.F_Generate_info = new DynAStr();
   temp_obj.F_Ex_info = new DynAStr();
   temp_obj.F_Path = "";
   temp_obj.F_Time_source = "";
   // F_Parse and F_ccc_load hold the parser and loader none objects, matching what M_Get_ccc
   // returns below.
   temp_obj.F_Parse = C_Parser.NoneObj_C_Parser.hard_link;
   temp_obj.F_ccc_load = C_CCC_load.NoneObj_C_CCC_load.hard_link;
   temp_obj.F_all_comment = new DynAStr();
   temp_obj.F_all_field_fun = new DynAStr();
   temp_obj.F_all_enum_structures = new DynAStr();
   temp_obj.F_Table_fun = new DynAInt();
   temp_obj.F_final_n = new DynAStr();
   temp_obj.F_Prefix_f = "";
   temp_obj.F_Enum_items_need_q = new DynAObj(C_Var.NoneObj_C_Var.hard_link);
   temp_obj.F_Structure_fields_need_q = new DynAObj(C_Var.NoneObj_C_Var.hard_link);
   temp_obj.F_Structures_need_q_ = new DynAObj(C_Type.NoneObj_C_Type.hard_link);
   temp_obj.F_all_enum_items = new DynAObj(C_Var.NoneObj_C_Var.hard_link);
   temp_obj.F_all_structure_fields = new DynAObj(C_Var.NoneObj_C_Var.hard_link);
   temp_obj.F_all_enums_ = new DynAObj(C_Type.NoneObj_C_Type.hard_link);
   // F_all_hard_ is the last field set; after this line every field assigned here holds a value.
   temp_obj.F_all_hard_ = new DynAObj(C_Type.NoneObj_C_Type.hard_link);
}

// Common:
public override string M_Name_of_class() { return ""; }
/// <summary>
/// Every void override from here on has an empty body, whatever arguments it receives, null
/// included.
/// </summary>
public override void M_Provide_names_lowered() {}
public override string M_Whole_name() { return ""; }
/// <summary>
/// M_Top_base returns the C_Type none object instead of walking a chain of bases, so the walk stops
/// here.
/// </summary>
public override Ref_obj M_Top_base() { return C_Type.NoneObj_C_Type.hard_link; } // => result 
/// <summary>
/// M_comp and M_Compiler both return the same C_Compiler none object.
/// </summary>
public override Ref_obj M_comp() { return C_Compiler.NoneObj_C_Compiler.hard_link; } // => result 
public override Ref_obj M_Compiler() { return C_Compiler.NoneObj_C_Compiler.hard_link; } // => result 
public override void M_Load(Ref_obj X_C, bool X_Ascii) {}
public override void M_Handle_header() {}
public override void M_interprete_attributes_of_class() {}
public override void M_err(string X_M) {}
public override void M_warn(string X_M) {}
public override void M_handle_modifier(string X_Id) {}
public override void M_Handle_import() {}
/// <summary>
/// M_find_ending returns 0 for any sequence and any start position, without reading either
/// argument.
/// </summary>
public override int M_find_ending(string X_Seq, int X_From) { return 0; } // => result 
public override void M_Handle_base() {}
public override void M_Precompile() {}
public override void M_do_class_translation() {}
public override void M_translate_fields_constants(string X_Section) {}
public override void M_translate_methods_functions(string X_Section) {}
public override void M_translate_fun(Ref_obj X_fun, Ref_obj X_to) {}
public override void M_translate_enums_structures(string X_Section) {}
public override void M_translate_enum1(Ref_obj X_To) {}
public override void M_translate_structure1(Ref_obj X_To) {}
public override void M_collect_Ending() {}
public override void M_precompile_base() {}
public override void M_precompile_const() {}
public override void M_assign_array_of_const(Ref_obj X_c) {}
public override void M_check_constant_not_duplicated(Ref_obj X_C) {}
/// <summary>
/// Each Find and Search override returns the none object of the kind requested. A failed lookup
/// here looks the same as a miss, and callers should compare against the NoneObj link.
/// </summary>
public override Ref_obj M_Find_set_of_constants(string X_Name) { return C_Type.NoneObj_C_Type.hard_link; } // => result 
public override void M_check_new_set_of_const(Ref_obj X_New) {}
public override void M_precompile_var(string X_Type_n) {}
public override void M_precompile_native() {}
public override void M_precompile_todo() {}
public override void M_precompile_table() {}
public override void M_precompile_enum() {}
public override void M_subtype_abandoned_or_deprecated(Ref_obj X_Sub) {}
public override void M_precompile_structure() {}
public override void M_modifier_obj_CLAMP(Ref_obj X_Field) {}
public override void M_precompile_fun(string X_Keyword) {}
public override void M_precompile_override() {}
public override void M_wait_for_array(Ref_obj X_P, Ref_obj X_P2) {}
public override void M_check_names_uniq(DynAStr X_N, DynAStr X_A, bool X_Append) {}
public override void M_precompile_construct() {}
public override void M_precompile_destruct() {}
public override void M_handle_constr_destr(Ref_obj X_F) {}
public override void M_precompile_test() {}
public override void M_precompile_operator() {}
/// <summary>
/// M_skip_to_end_of_fun returns 0 for any function passed in.
/// </summary>
public override int M_skip_to_end_of_fun(Ref_obj X_F) { return 0; } // => result 
public override void M_precompile_history() {}
public override void M_history_created_updated() {}
public override void M_items_added_fixed_changed() {}
public override void M_skip_string() {}
public override void M_Correspond() {}
public override void M_Can_be_imported(Ref_obj X_T, string X_N) {}
public override void M_method_correspond_types(Ref_obj X_F) {}
public override void M_Use_imported(Ref_obj X_C) {}
public override Ref_obj M_Find_type(string X_T) { return C_Type.NoneObj_C_Type.hard_link; } // => result 
/// <summary>
/// M_Find_enum returns the C_Type none object even when X_Error is true, so it reports no error.
/// </summary>
public override Ref_obj M_Find_enum(string X_T, bool X_Structures, bool X_Error) { return C_Type.NoneObj_C_Type.hard_link; } // => result 
public override Ref_obj M_find_enum_or_struct(string X_T, bool X_Structures, bool X_Error) { return C_Type.NoneObj_C_Type.hard_link; } // => result 
public override Ref_obj M_Find_enum_item(string X_N) { return C_Var.NoneObj_C_Var.hard_link; } // => result 
public override Ref_obj M_Search_enum_item(string X_N) { return C_Var.NoneObj_C_Var.hard_link; } // => result 
public override Ref_obj M_Find_table(string X_Name) { return C_Table.NoneObj_C_Table.hard_link; } // => result 
public override Ref_obj M_Find_fun(string X_N, bool X_Usage_inc) { return C_Fun.NoneObj_C_Fun.hard_link; } // => result 
public override Ref_obj M_Find_fun_of_val(string X_N) { return C_Fun.NoneObj_C_Fun.hard_link; } // => result 
public override Ref_obj M_Search_fun(string X_N, int X_Flags, bool X_Usage_inc) { return C_Fun.NoneObj_C_Fun.hard_link; } // => result 
/// <summary>
/// M_Importing returns false for every argument, so this object never counts as importing another
/// type.
/// </summary>
public override bool M_Importing(Ref_obj X_C) { return false; } // => result 
public override void M_provide_hash_table_functions() {}
public override Ref_obj M_do_search_fun(string X_N, int X_Flags, bool X_Usage_inc) { return C_Fun.NoneObj_C_Fun.hard_link; } // => result 
public override Ref_obj M_Search_test(string X_N) { return C_Fun.NoneObj_C_Fun.hard_link; } // => result 
public override Ref_obj M_Search_operator(int X_Op, Ref_obj X_A, Ref_obj X_B) { return C_Fun.NoneObj_C_Fun.hard_link; } // => result 
public override Ref_obj M_Find_field(string X_N) { return C_Var.NoneObj_C_Var.hard_link; } // => result 
public override Ref_obj M_Search_field(string X_Name) { return C_Var.NoneObj_C_Var.hard_link; } // => result 
public override void M_Make_final_names(DynAStr X_All_class_fin) {}
public override void M_Set_method_final_name(Ref_obj X_M) {}
/// <summary>
/// M_ancestor_method_final_name and M_Next_final_name both return an empty string, whatever they
/// receive.
/// </summary>
public override string M_ancestor_method_final_name(Ref_obj X_A) { return ""; } // => result 
public override void M_make_final_name(string X_Pref, DynAStr X_All_class_fin) {}
public override void M_class_having_callback_functions_must_not_conflict() {}
public override string M_Next_final_name(DynAStr X_N) { return ""; } // => result 
/// <summary>
/// M_name_is_used returns false, so no name counts as taken on this object.
/// </summary>
public override bool M_name_is_used(string X_Name) { return false; } // => result 
public override void M_Calculate_const() {}
public override void M_calculate_1_const(Ref_obj X_c) {}
public override void M_Check_surnamed_enums() {}
public override void M_mark_surnamed_enums(DynAObj X_Enums) {}
public override void M_mark_surnamed(Ref_obj X_It, DynAObj X_All) {}
public override void M_Compile_code() {}
public override void M_check_field_hides_defined_in_base_classes(string X_Name) {}
public override void M_fix_field_final_name(Ref_obj X_Field) {}
public override void M_Ensure_table_compiled(Ref_obj X_Table) {}
public override void M_Provide_construct() {}
public override void M_Detect_bad(string X_Text) {}
public override void M_Detect_descr(int X_A, string X_Descr) {}
public override void M_Detect(int X_A) {}
/// <summary>
/// M_Is_descend returns false for any pair, so no relation through this object is reported.
/// </summary>
public override bool M_Is_descend(Ref_obj X_B, Ref_obj X_C) { return false; } // => result 
public override bool M_Any_case() { return false; } // => result 
public override Ref_obj M_Search_const(string X_Name, bool X_Allow_nesting) { return C_Var.NoneObj_C_Var.hard_link; } // => result 
public override void M_Check_recursive() {}
public override void M_Check_structure_recursive(Ref_obj X_St, int X_Total_struc) {}
public override void M_Check_tested() {}
public override void M_analyse_tests(string X_Path, string X_Call) {}
public override void M_Collect_ref() {}
public override void M_Check_ref() {}
/// <summary>
/// M_add_types_ref returns false without touching X_Hard, so the list passed in is left unchanged.
/// </summary>
public override bool M_add_types_ref(DynAObj X_Hard) { return false; } // => result 
public override void M_message_hard_ref(Ref_obj X_T) {}
/// <summary>
/// M_Has_destructors returns false, consistent with F_Destruct pointing at the C_Fun none object.
/// </summary>
public override bool M_Has_destructors() { return false; } // => result 
/// <summary>
/// M_Scan_string_const returns an empty string for any position.
/// </summary>
public override string M_Scan_string_const(int X_Where) { return ""; } // => result 
public override void M_Create_constants_calc() {}
public override void M_gen_save_result(int X_Index, Ref_obj X_V, Ref_obj X_F) {}
public override void M_Optimize() {}
public override void M_Save_ccc(Ref_obj X_C, string X_Ext) {}
public override void M_Load_ccc_second_stage() {}
/// <summary>
/// M_Loaded_from_ccc returns false, and M_Get_ccc returns the loader none object, the same one
/// stored in F_ccc_load.
/// </summary>
public override bool M_Loaded_from_ccc() { return false; } // => result 
public override Ref_obj M_Get_ccc() { return C_CCC_load.NoneObj_C_CCC_load.hard_link; } // => result 
/// <summary>
/// M_CONSTRUCT performs no set-up. The field values come only from Init_none.
/// </summary>
public override void M_CONSTRUCT() {}
}} // AL4_project
