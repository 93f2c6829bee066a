/*
 * Supplies the NONE variant of C_Fun. Each override either does nothing or returns a neutral
 * value: an empty string, 0, false, 0.0 or the hard link of some class's NONE object. As a result,
 * code holding a function reference can call any method on it without first testing for absence.
 * New builds the instance and its two Ref_obj links and hands back the hard link, and Init_none
 * then marks the object as NONE and fills its fields with empty collections, empty strings or NONE
 * links. Init_none reads the NoneObj_ statics of C_Parser, C_Var, C_Fun, C_Statement, C_Expr,
 * C_Type and C_Assign, so those objects must already exist when it runs.
 */
namespace AL4_project {
/// <summary>
/// Every override here answers from constants alone; none reads or changes the fields that
/// Init_none fills.
/// </summary>
public class Noneclass_C_Fun: C_Fun {
  /// <summary>
  /// Nothing is released or reset when the object is erased.
  /// </summary>
  public override void  Erase () {
  }
  
  /// <summary>
  /// Returns the hard link rather than the object itself; the weak link is reachable afterwards
  /// only through the weak_link field.
  /// </summary>
  public static AL4.Ref_obj  New ( ) {
       Noneclass_C_Fun _result_i = new Noneclass_C_Fun();
       // Both links are built around the new instance itself, so the object and its links refer to
       // each other.
       _result_i.hard_link = new AL4.Ref_obj(_result_i, 2);
       _result_i.weak_link = new AL4.Ref_obj(_result_i, 1);
       _result_i.Write = _result_i;
       return _result_i.hard_link;
 }

  
  /// <summary>
  /// Expects to run after New, once the other classes' NONE objects exist. Each field it touches
  /// gets an empty string, a fresh empty array or a NONE hard link, never null.
  /// </summary>
  public void  Init_none ( ) {
      Noneclass_C_Fun C = this;
      // The flag is set before any field is filled; the remaining steps only assign fields.
      C.Is_NONE_object = true;
      
      C.F_Parse = C_Parser.NoneObj_C_Parser.hard_link;
      C.F_A_Name_0 = "";
      C.F_Names = new AL4.DynAStr();
      C.F_whole_name = "";
      C.F_hash_name = new AL4.DynAInt();
      C.F_hash_low = new AL4.DynAInt();
      // Each object array is built with the NONE hard link of the class its elements belong to.
      // For example, F_Param gets C_Var's and F_Block gets C_Statement's, so arrays and single
      // fields draw on the same NONE objects.
      C.F_Param = new AL4.DynAObj(C_Var.NoneObj_C_Var.hard_link);
      C.F_Result = C_Var.NoneObj_C_Var.hard_link;
      // Fields that refer to another function take C_Fun.NoneObj_C_Fun's hard link, so that static
      // must be non-null at this point or the access throws NullReferenceException.
      C.F_Redirect_ = C_Fun.NoneObj_C_Fun.hard_link;
      C.F_Final_name = "";
      C.F_Block = new AL4.DynAObj(C_Statement.NoneObj_C_Statement.hard_link);
      C.F_Local_var = new AL4.DynAObj(C_Var.NoneObj_C_Var.hard_link);
      C.F_Native_code = "";
      C.F_Call_functions_ = new AL4.DynAObj(C_Fun.NoneObj_C_Fun.hard_link);
      C.F_Use_functions_ = new AL4.DynAObj(C_Fun.NoneObj_C_Fun.hard_link);
      C.F_Call_from = new AL4.DynAStr();
      C.F_Ancestor_ = C_Fun.NoneObj_C_Fun.hard_link;
      C.F_Class_ = C_Type.NoneObj_C_Type.hard_link;
      C.F_All_expr = new AL4.DynAObj(C_Expr.NoneObj_C_Expr.hard_link);
      C.F_All_var = new AL4.DynAObj(C_Var.NoneObj_C_Var.hard_link);
      C.F_Keep_statements = new AL4.DynAObj(C_Statement.NoneObj_C_Statement.hard_link);
      C.F_Passing_arrays = new AL4.DynAInt();
      C.F_Weak_arrays_passing = new AL4.DynAObj(C_Var.NoneObj_C_Var.hard_link);
      C.F_Passing_to_function_ = new AL4.DynAObj(C_Fun.NoneObj_C_Fun.hard_link);
      C.F_Passing_as_param = new AL4.DynAInt();
      C.F_Overloaded_ = new AL4.DynAObj(C_Fun.NoneObj_C_Fun.hard_link);
      C.F_Stored_param = C_Var.NoneObj_C_Var.hard_link;
      C.F_Getter_method_ = C_Fun.NoneObj_C_Fun.hard_link;
      C.F_Getter_field_ = C_Var.NoneObj_C_Var.hard_link;
      C.F_Setter_ = C_Fun.NoneObj_C_Fun.hard_link;
      C.F_Wait_names_f = new AL4.DynAStr();
      C.F_Waiting_ = new AL4.DynAObj(C_Fun.NoneObj_C_Fun.hard_link);
      C.F_Lines_waiting = new AL4.DynAInt();
      C.F_Last_expr = C_Expr.NoneObj_C_Expr.hard_link;
      C.F_Last_fun_ = C_Fun.NoneObj_C_Fun.hard_link;
      C.F_Operator_classes_ = new AL4.DynAObj(C_Type.NoneObj_C_Type.hard_link);
      // F_Modifiers is the only field built from FixABool, and it is given 22 as its constructor
      // argument.
      var _o0 = new AL4.FixABool(22);
      C.F_Modifiers = _o0;
      C.F_Deprecate = "";
      C.F_Pop_method_ = C_Fun.NoneObj_C_Fun.hard_link;
      C.F_Depends = new AL4.DynAStr();
      C.F_Trap_field = C_Var.NoneObj_C_Var.hard_link;
      C.F_Nesting = new AL4.DynAObj(C_Statement.NoneObj_C_Statement.hard_link);
      C.F_Assignments_to_RESULT = new AL4.DynAObj(C_Assign.NoneObj_C_Assign.hard_link);
      C.F_all_final = new AL4.DynAStr();
      C.F_all_id = new AL4.DynAStr();
      C.F_Last_arg = C_Expr.NoneObj_C_Expr.hard_link;
      C.F_All_statements = new AL4.DynAObj(C_Statement.NoneObj_C_Statement.hard_link);
      C.F_replace_from = new AL4.DynAStr();
      C.F_replace_to = new AL4.DynAStr();
      C.F_count_replace = new AL4.DynAInt();
      C.F_save_repl = new AL4.DynAStr();
      C.F_Last_destination = C_Expr.NoneObj_C_Expr.hard_link;
      
      // F_assign_verb is the only string field given a non-empty value; every other string field
      // set here starts as "".
      C.F_assign_verb = "ssign";
      C.F_Classes_created_ = new AL4.DynAObj(C_Type.NoneObj_C_Type.hard_link);
      C.F_reason_cannot = "";
      C.F_removing_var = C_Var.NoneObj_C_Var.hard_link;
      C.F_formal_p = new AL4.DynAObj(C_Var.NoneObj_C_Var.hard_link);
      C.F_actual_p = new AL4.DynAObj(C_Expr.NoneObj_C_Expr.hard_link);
      C.F_actual_this = C_Expr.NoneObj_C_Expr.hard_link;
      C.F_inline_fun_ = C_Fun.NoneObj_C_Fun.hard_link;
      C.F_actual_result = C_Expr.NoneObj_C_Expr.hard_link;
      C.F_debug_Expr = C_Expr.NoneObj_C_Expr.hard_link;
  }
  
  
  /// <summary>
  /// Errors reported to this object are discarded without being printed or recorded.
  /// </summary>
  public override void  M_err ( string X_M ) {
  }
  
  /// <summary>
  /// Warnings are dropped in the same way as errors.
  /// </summary>
  public override void  M_warn ( string X_M ) {
  }
  
  /// <summary>
  /// Name queries give empty results: the whole name is "", and both hash lookups below return 0
  /// for any index with no range check.
  /// </summary>
  public override string  M_Whole_name ( ) {
    return "";
  }
  
  public override int  M_Hash_name ( int X_Index ) {
    return 0;
  }
  
  public override int  M_Hash_low ( int X_Index ) {
    return 0;
  }
  
  /// <summary>
  /// Visibility, abstract-ancestor and overload-difference tests all return false for this object.
  /// </summary>
  public override bool  M_Is_public ( ) {
    return false;
  }
  
  /// <summary>
  /// Type and class queries return C_Type's NONE link rather than null, so the result can be used
  /// in further calls.
  /// </summary>
  public override AL4.Ref_obj  M_First_param_type ( ) {
    return C_Type.NoneObj_C_Type.hard_link;
  }
  
  public override void  M_Set_final_name ( string X_New ) {
  }
  
  /// <summary>
  /// C_Compiler's NONE object is read only when this method is called, not during Init_none.
  /// </summary>
  public override AL4.Ref_obj  M_Compiler ( ) {
    return C_Compiler.NoneObj_C_Compiler.hard_link;
  }
  
  public override bool  M_Has_non_abstract_ancestor ( ) {
    return false;
  }
  
  public override AL4.Ref_obj  M_Class ( ) {
    return C_Type.NoneObj_C_Type.hard_link;
  }
  
  public override bool  M_Overloaded_differ_by_first_param ( ) {
    return false;
  }
  
  /// <summary>
  /// Setters ignore their argument, so later queries still return the neutral answers.
  /// </summary>
  public override void  M_Set_last_expr ( AL4.Ref_obj X_E ) {
  }
  
  public override void  M__Construct ( ) {
  }
  
  /// <summary>
  /// Lookup by name returns C_Var's NONE link for any name and either case flag.
  /// </summary>
  public override AL4.Ref_obj  M_Search_var ( string X_Name,  bool X_Case ) {
    return C_Var.NoneObj_C_Var.hard_link;
  }
  
  public override void  M_Check_var_abandoned_deprecated ( AL4.Ref_obj X_V ) {
  }
  
  public override void  M_Warn_about_deprecated ( ) {
  }
  
  public override AL4.Ref_obj  M_Overloaded_on_which_fun ( ) {
    return C_Fun.NoneObj_C_Fun.hard_link;
  }
  
  /// <summary>
  /// Returns C_Fun's NONE link whatever the operator code and operands.
  /// </summary>
  public override AL4.Ref_obj  M_Search_operator ( int X_Op,  AL4.Ref_obj X_A,  AL4.Ref_obj X_B ) {
    return C_Fun.NoneObj_C_Fun.hard_link;
  }
  
  public override AL4.Ref_obj  M_Find_local_var ( string X_Name,  bool X_Case ) {
    return C_Var.NoneObj_C_Var.hard_link;
  }
  
  public override AL4.Ref_obj  M_Push_method ( ) {
    return C_Fun.NoneObj_C_Fun.hard_link;
  }
  
  /// <summary>
  /// The modifier, dependency and restriction-syntax steps perform no checks and raise no errors.
  /// </summary>
  public override void  M_Handle_modifier ( ) {
  }
  
  public override void  M_Operators_modifier ( ) {
  }
  
  public override void  M_handle_list_of_dependances ( ) {
  }
  
  public override void  M_setup_setter ( string X_F ) {
  }
  
  public override void  M_check_restrictions_syntax ( ) {
  }
  
  /// <summary>
  /// The restriction, relation, IN-list and range tests below all return false regardless of their
  /// arguments.
  /// </summary>
  public override bool  M_check_restrictions_AND ( ) {
    return false;
  }
  
  public override void  M_check_restriction_1 ( ) {
  }
  
  public override void  M_check_contained_in_syntax ( AL4.Ref_obj X_P,  bool X_Flags ) {
  }
  
  public override void  M_check_contained_in1 ( AL4.Ref_obj X_P,  bool X_Flags ) {
  }
  
  public override void  M_Check_actual_parameters_restrictions ( AL4.DynAObj X_E ) {
  }
  
  public override void  M_conditional_restrict_param ( AL4.DynAObj X_E ) {
  }
  
  public override void  M_restrict_param ( AL4.DynAObj X_E,  bool X_A ) {
  }
  
  public override bool  M_check_single_restriction ( AL4.DynAObj X_E ) {
    return false;
  }
  
  public override void  M_error_param_not_const ( string X_N,  string X_OName,  int X_Line_restr ) {
  }
  
  public override bool  M_check_relation ( AL4.Ref_obj X_P,  AL4.Ref_obj X_E,  string X_Rel ) {
    return false;
  }
  
  public override bool  M_check_single_IN_list ( AL4.Ref_obj X_P,  AL4.Ref_obj X_E,  bool X_Any ) {
    return false;
  }
  
  /// <summary>
  /// The only floating-point result in the class is 0.0.
  /// </summary>
  public override double  M_real_value ( ) {
    return (double)0;
  }
  
  public override void  M_collect_set_names ( AL4.DynAStr X_Set_names ) {
  }
  
  public override bool  M_check_int_range ( int X_N1,  int X_C ) {
    return false;
  }
  
  public override AL4.Ref_obj  M_find_int_const ( ) {
    return C_Var.NoneObj_C_Var.hard_link;
  }
  
  public override void  M_list_of_values ( string X_T,  bool X_Flags ) {
  }
  
  public override void  M_waiting_byte ( ) {
  }
  
  public override void  M_waiting_int ( ) {
  }
  
  /// <summary>
  /// The compile entry points do nothing, so no statement is added to any block passed to them.
  /// </summary>
  public override void  M_Compile ( ) {
  }
  
  public override void  M_check_ambiguous_ret ( bool X_Is_case,  AL4.DynAObj X_B,  bool X_Ending ) {
  }
  
  public override bool  M_calls_base_method ( AL4.DynAObj X_St ) {
    return false;
  }
  
  public override void  M_compile_native_function ( ) {
  }
  
  public override void  M_Interprete_native_code ( AL4.Ref_obj X_Ccomp ) {
  }
  
  public override void  M_compile_function ( ) {
  }
  
  public override void  M_unique_final_names ( ) {
  }
  
  /// <summary>
  /// Returns "" whatever names are passed in.
  /// </summary>
  public override string  M_var_final_name ( AL4.DynAStr X_Names ) {
    return "";
  }
  
  public override void  M_check_all_assignments_to_RESULT_are_last ( ) {
  }
  
  /// <summary>
  /// Returns 0 for any block and assignment.
  /// </summary>
  public override int  M_is_last_assign_to_RESULT ( AL4.DynAObj X_B,  AL4.Ref_obj X_A ) {
    return 0;
  }
  
  public override bool  M_block_contains_assignments_to_RESULT ( AL4.DynAObj X_B ) {
    return false;
  }
  
  public override void  M_compile_block ( AL4.DynAObj X_Block ) {
  }
  
  /// <summary>
  /// Answers with C_Assign's NONE link, while most expression-returning methods here use C_Expr's.
  /// </summary>
  public override AL4.Ref_obj  M_compile_comment ( ) {
    return C_Assign.NoneObj_C_Assign.hard_link;
  }
  
  /// <summary>
  /// Returns false for any statement counts.
  /// </summary>
  public override bool  M_compile_single_statement ( AL4.DynAObj X_Block,  int X_N_simple,  int X_N_block ) {
    return false;
  }
  
  public override void  M_block_statement ( int X_Pos ) {
  }
  
  public override void  M_check_assertions ( AL4.DynAObj X_Block ) {
  }
  
  public override void  M_compile_return ( AL4.DynAObj X_Block ) {
  }
  
  public override void  M_check_amount_simple ( int X_N ) {
  }
  
  public override void  M_check_amount_block ( int X_N ) {
  }
  
  public override AL4.Ref_obj  M_Expr ( ) {
    return C_Expr.NoneObj_C_Expr.hard_link;
  }
  
  public override void  M_compile_for_infinite ( AL4.DynAObj X_Block ) {
  }
  
  public override bool  M_loop_by_range ( AL4.Ref_obj X_V ) {
    return false;
  }
  
  public override void  M_compile_for ( AL4.DynAObj X_Block ) {
  }
  
  public override bool  M_make_empty_last_square_brackets ( ) {
    return false;
  }
  
  public override void  M_check_type_imported ( AL4.Ref_obj X_T,  string X_St ) {
  }
  
  public override void  M_compile_break ( AL4.DynAObj X_Block ) {
  }
  
  public override void  M_compile_continue ( AL4.DynAObj X_Block ) {
  }
  
  /// <summary>
  /// Returns C_For's NONE link, read at call time.
  /// </summary>
  public override AL4.Ref_obj  M_handle_break_cont ( int X_W,  int X_From ) {
    return C_For.NoneObj_C_For.hard_link;
  }
  
  public override void  M_compile_case ( AL4.DynAObj X_Block ) {
  }
  
  public override void  M_compile_case_overload ( AL4.DynAObj X_Block ) {
  }
  
  /// <summary>
  /// Signature scanning and lookup both return "".
  /// </summary>
  public override string  M_scan_signature ( ) {
    return "";
  }
  
  public override string  M_get_signature ( AL4.Ref_obj X_OF ) {
    return "";
  }
  
  public override void  M_compile_cases ( AL4.Ref_obj X_S,  AL4.DynAObj X_Block ) {
  }
  
  /// <summary>
  /// Returns 0 and adds nothing to X_All_ranges.
  /// </summary>
  public override int  M_collect_values ( AL4.Ref_obj X_T,  AL4.Ref_obj X_C,  AL4.DynAObj X_All_ranges ) {
    return 0;
  }
  
  public override void  M_scan_list_const ( AL4.Ref_obj X_C,  AL4.Ref_obj X_T,  AL4.DynAObj X_A ) {
  }
  
  public override AL4.Ref_obj  M_scan_constant ( AL4.Ref_obj X_T ) {
    return C_Var.NoneObj_C_Var.hard_link;
  }
  
  /// <summary>
  /// Returns false for any pair of values, so no duplicate case is ever reported.
  /// </summary>
  public override bool  M_check_duplicated_case ( AL4.Ref_obj X_V1,  AL4.Ref_obj X_V2,  AL4.DynAObj X_A ) {
    return false;
  }
  
  public override void  M_compile_debug ( AL4.DynAObj X_Block,  bool X_Active ) {
  }
  
  public override void  M_compile_push ( AL4.DynAObj X_Block ) {
  }
  
  public override void  M_compile_like ( AL4.DynAObj X_Block ) {
  }
  
  public override void  M_scan_replacements ( ) {
  }
  
  /// <summary>
  /// The replacement methods leave lines unchanged for any starting line.
  /// </summary>
  public override void  M_do_replacements ( int X_from_line ) {
  }
  
  public override string  M_get_first_id ( string X_S ) {
    return "";
  }
  
  public override void  M_restore_replacements ( int X_from_line ) {
  }
  
  public override void  M_compile_revert ( AL4.DynAObj X_Block ) {
  }
  
  /// <summary>
  /// Returns false and writes nothing into X_Dest.
  /// </summary>
  public override bool  M_find_revert_block ( AL4.DynAObj X_Source,  string X_Label,  AL4.DynAObj X_Dest ) {
    return false;
  }
  
  public override void  M_revert_block ( AL4.DynAObj X_Source,  int X_From,  AL4.DynAObj X_Dest ) {
  }
  
  public override void  M_revert_operands ( AL4.Ref_obj X_R,  AL4.Ref_obj X_S,  AL4.Ref_obj X_D ) {
  }
  
  /// <summary>
  /// Returns C_Fun's NONE link whatever function is passed in.
  /// </summary>
  public override AL4.Ref_obj  M_reuse_method ( AL4.Ref_obj X_F ) {
    return C_Fun.NoneObj_C_Fun.hard_link;
  }
  
  public override void  M_check_destination_was_simple ( AL4.Ref_obj X_D ) {
  }
  
  public override AL4.Ref_obj  M_remap_local_var ( AL4.Ref_obj X_E ) {
    return C_Expr.NoneObj_C_Expr.hard_link;
  }
  
  /// <summary>
  /// Returns false for any block.
  /// </summary>
  public override bool  M_compile_declaration ( AL4.DynAObj X_Block ) {
    return false;
  }
  
  public override void  M_make_assign_none ( AL4.Ref_obj X_D,  AL4.DynAObj X_Block ) {
  }
  
  public override void  M_make_assign_new ( AL4.Ref_obj X_D,  AL4.DynAObj X_Block ) {
  }
  
  /// <summary>
  /// Returns C_Expr's NONE link for any type and creates no variable.
  /// </summary>
  public override AL4.Ref_obj  M_new_var ( AL4.Ref_obj X_T ) {
    return C_Expr.NoneObj_C_Expr.hard_link;
  }
  
  public override void  M_check_reusing_field_name ( string X_N ) {
  }
  
  public override AL4.Ref_obj  M_Last_dest ( ) {
    return C_Expr.NoneObj_C_Expr.hard_link;
  }
  
  /// <summary>
  /// Ignores both the value and X_Fix, so M_Last_dest still returns the NONE link afterwards.
  /// </summary>
  public override void  M_Set_last_dest ( AL4.Ref_obj X_Value,  bool X_Fix ) {
  }
  
  public override void  M_compile_simple ( AL4.DynAObj X_Block ) {
  }
  
  public override void  M_check_destination_var ( AL4.Ref_obj X_left ) {
  }
  
  public override string  M_last_ident ( ) {
    return "";
  }
  
  public override AL4.Ref_obj  M_call_base_method ( ) {
    return C_Expr.NoneObj_C_Expr.hard_link;
  }
  
  public override string  M_error_details_unknown ( string X_Id ) {
    return "";
  }
  
  public override void  M_Compile_assign ( AL4.Ref_obj X_Left,  AL4.DynAObj X_Block ) {
  }
  
  public override void  M_call_setter_of_dot ( AL4.Ref_obj X_Left,  AL4.DynAObj X_Block ) {
  }
  
  /// <summary>
  /// Both the read-only test and the local-only test return false.
  /// </summary>
  public override bool  M_is_read_only ( AL4.Ref_obj X_V ) {
    return false;
  }
  
  public override bool  M_is_local_var_only ( AL4.Ref_obj X_L ) {
    return false;
  }
  
  public override void  M_compile_owner ( AL4.Ref_obj X_E,  AL4.Ref_obj X_Parse ) {
  }
  
  public override void  M_compile_append ( AL4.Ref_obj X_Left,  AL4.DynAObj X_Block ) {
  }
  
  /// <summary>
  /// Leaves X_E and X_Block exactly as they were passed in.
  /// </summary>
  public override void  M_extract_new_operations ( AL4.Ref_obj X_E,  AL4.DynAObj X_Block,  int X_Level ) {
  }
  
  public override void  M_disallow_new_operations ( AL4.Ref_obj X_E ) {
  }
  
  public override void  M_Call_method_write ( AL4.Ref_obj X_M ) {
  }
  
  public override void  M_Call_method_wait ( AL4.Ref_obj X_M ) {
  }
  
  public override void  M_right_side_is_new_object ( AL4.Ref_obj X_Left,  AL4.Ref_obj X_R,  int X_Pos_r ) {
  }
  
  public override AL4.Ref_obj  M_search_write ( AL4.Ref_obj X_W ) {
    return C_Fun.NoneObj_C_Fun.hard_link;
  }
  
  public override void  M_Calls_fun ( AL4.Ref_obj X_F ) {
  }
  
  /// <summary>
  /// Builds no expression and returns C_Expr's NONE link for any operands and operator code.
  /// </summary>
  public override AL4.Ref_obj  M_binary ( AL4.Ref_obj X_L,  int X_B,  AL4.Ref_obj X_R ) {
    return C_Expr.NoneObj_C_Expr.hard_link;
  }
  
  public override void  M_Assign_check_compat ( AL4.Ref_obj X_L,  AL4.Ref_obj X_Right ) {
  }
  
  public override void  M_Append_check_compat ( AL4.Ref_obj X_L,  AL4.Ref_obj X_R,  string X_Op ) {
  }
  
  /// <summary>
  /// The compatibility tests return false for any pair, while the void Assign and Append checks
  /// report nothing.
  /// </summary>
  public override bool  M_Check_compat ( AL4.Ref_obj X_L,  AL4.Ref_obj X_R ) {
    return false;
  }
  
  public override bool  M_Check_types_compat ( AL4.Ref_obj X_L,  AL4.Ref_obj X_R ) {
    return false;
  }
  
  public override bool  M_Variables_compat ( AL4.Ref_obj X_L,  AL4.Ref_obj X_R ) {
    return false;
  }
  
  public override void  M_compile_output ( AL4.DynAObj X_Block,  bool X_Skip_f ) {
  }
  
  public override void  M_compile_input ( AL4.DynAObj X_Block ) {
  }
  
  public override void  M_array_can_not_be_input ( AL4.Ref_obj X_Dest ) {
  }
  
  public override void  M_compile_stop ( AL4.DynAObj X_Block ) {
  }
  
  /// <summary>
  /// Returns "" for any position.
  /// </summary>
  public override string  M_Scan_string_const ( int X_Where ) {
    return "";
  }
  
  public override void  M_compile_assert ( AL4.DynAObj X_Block ) {
  }
  
  /// <summary>
  /// The recursion and stop queries return false, and M_add_calling returns 0 without recording the
  /// function.
  /// </summary>
  public override bool  M_Check_recursive ( ) {
    return false;
  }
  
  public override bool  M_Calling_any_recursive_fun ( ) {
    return false;
  }
  
  public override bool  M_Overrides_any_calling_recursive_fun ( ) {
    return false;
  }
  
  public override bool  M_Calling_any_having_stop ( ) {
    return false;
  }
  
  public override int  M_add_calling ( AL4.Ref_obj X_F ) {
    return 0;
  }
  
  public override void  M_Check_weak_arrays_passing ( ) {
  }
  
  public override bool  M_can_be_used_to_add_objects ( AL4.Ref_obj X_F,  int X_P ) {
    return false;
  }
  
  /// <summary>
  /// Returns false for every flag, and the optimization passes that follow change nothing in the
  /// blocks they receive.
  /// </summary>
  public override bool  M_should_optimize ( string X_Flag ) {
    return false;
  }
  
  public override void  M_Optimize_now ( AL4.DynAObj X_B,  int X_Level_op ) {
  }
  
  public override void  M_optimize_sequential_case ( AL4.Ref_obj X_Cas,  AL4.DynAObj X_B,  int X_Index ) {
  }
  
  /// <summary>
  /// Logging calls write nothing.
  /// </summary>
  public override void  M_log_op ( AL4.Ref_obj X_St,  string X_Text ) {
  }
  
  public override void  M_log_expr ( AL4.Ref_obj X_E,  string X_Text ) {
  }
  
  public override void  M_log_var ( AL4.Ref_obj X_V,  string X_Text ) {
  }
  
  public override void  M_when_copy_expr_failed ( string X_Reason ) {
  }
  
  public override bool  M_for_remove_header_for_once_executing ( AL4.DynAObj X_B,  int X_Index ) {
    return false;
  }
  
  /// <summary>
  /// Returns false and removes no variables.
  /// </summary>
  public override bool  M_remove_unused_vars ( ) {
    return false;
  }
  
  public override void  M_walk_statements_removing_dest ( AL4.DynAObj X_B ) {
  }
  
  public override void  M_replace_calls_to_functions ( AL4.DynAObj X_B ) {
  }
  
  public override void  M_replace_in_expr ( AL4.Ref_obj X_E ) {
  }
  
  /// <summary>
  /// Requests for a constant or a single returned expression get C_Expr's NONE link.
  /// </summary>
  public override AL4.Ref_obj  M_returning_const ( ) {
    return C_Expr.NoneObj_C_Expr.hard_link;
  }
  
  public override bool  M_Calling_natives ( ) {
    return false;
  }
  
  public override AL4.Ref_obj  M_returning_single ( ) {
    return C_Expr.NoneObj_C_Expr.hard_link;
  }
  
  /// <summary>
  /// The inlining methods return false and leave blocks, expressions and destinations unchanged.
  /// </summary>
  public override bool  M_replace_call_fun_with_its_body ( AL4.Ref_obj X_E,  AL4.Ref_obj X_Body_of,  AL4.Ref_obj X_Calling ) {
    return false;
  }
  
  /// <summary>
  /// Returns C_Expr's NONE link instead of a copy of X_Source.
  /// </summary>
  public override AL4.Ref_obj  M_copy_expr ( AL4.Ref_obj X_Source ) {
    return C_Expr.NoneObj_C_Expr.hard_link;
  }
  
  public override bool  M_replace_call_fun_with_its_body2 ( AL4.DynAObj X_B,  int X_Line ) {
    return false;
  }
  
  public override bool  M_obtain_inlined_function_statements ( AL4.DynAObj X_Dest,  AL4.DynAObj X_Source,  int X_Line ) {
    return false;
  }
  
  public override void  M_copy_before_assign_statements ( AL4.Ref_obj X_Dest,  AL4.Ref_obj X_Source ) {
  }
  
  /// <summary>
  /// The import checks return false for any block or expression.
  /// </summary>
  public override bool  M_all_called_functions_in_import ( AL4.DynAObj X_B ) {
    return false;
  }
  
  public override bool  M_all_expr_in_import ( AL4.Ref_obj X_E ) {
    return false;
  }
  
  /// <summary>
  /// Reports that this object has no side effects.
  /// </summary>
  public override bool  M_Has_side_effects ( ) {
    return false;
  }
}
}
