/*
 * Holds the per-function record the parser builds and the compiler works on, together with small
 * query helpers. New fills every field with an empty collection, zero, false, an empty string or
 * the None object of the related class, so later code tests references with Is_none rather than
 * against null. Shared state is reached through F_Parse: the parser object supplies error
 * reporting, the current class and the compiler whose F_Total_fun counter numbers each function.
 * init_class_C_Fun has to run before New, because New reads NoneObj_C_Fun.hard_link. References
 * are swapped with Assign_hard, and methods that hold temporary references release them with
 * Ref_dec_hard in finally blocks.
 */
using System;

namespace AL4_project {


public partial class C_Fun : global::AL4.AL4_object {
  /// <summary>
  /// Second none-class instance that init_class_C_Fun installs as the write target of
  /// NoneObj_C_Fun.
  /// </summary>
  public static Noneclass_C_Fun DummyObj_C_Fun;
  public static String[] Names_E_system_fun;
  /// <summary>
  /// Printable modifier names, quoted as they appear in messages; each position matches the
  /// E_fun_mod constant below, so Names_E_fun_mod[E_fun_mod.STATIC] is "'STATIC'".
  /// </summary>
  public static String[] Names_E_fun_mod = new String[] { "'RECURSIVE'", "'NEW'", "'NATIVE'", "'STATIC'", "'REPLACE'", "'CALLBACK'", "'HANDLER'", "'SETTER'", "'OPERATORS'", "'UNCOOKED'", "'PUBLIC'", "'PUSH'", "'POP'", "'STORE'", "'FORGET'", "'DEPRECATED'", "'ABANDONED'", "'WAIT'", "'TRAP'", "'INLINE'", "'DEBUG'", "'UNSUPPORTED'" };
  /// <summary>The indices of the function modifiers F_Modifiers, in the order of Names_E_fun_mod.</summary>
  public static class E_fun_mod { public const int RECURSIVE = 0, NEW = 1, NATIVE = 2, STATIC = 3, REPLACE = 4, CALLBACK = 5, HANDLER = 6, SETTER = 7, OPERATORS = 8, UNCOOKED = 9, PUBLIC = 10, PUSH = 11, POP = 12, STORE = 13, FORGET = 14, DEPRECATED = 15, ABANDONED = 16, WAIT = 17, TRAP = 18, INLINE = 19, DEBUG = 20, UNSUPPORTED = 21; }
  public static String[] Names_E_is_last;
  /// <summary>
  /// Class-wide constant data, shared by all instances.
  /// </summary>
  public static global::AL4.FixAStr DATA;
  /// <summary>
  /// Creates a function record with every field at its default and returns the hard reference.
  /// Related-object fields start at the None object of their class and list fields start empty, so
  /// no field is left null.
  /// </summary>
  public static AL4.Ref_obj New() {
    C_Fun i = new C_Fun();
    // The object gets two wrappers around itself, a hard and a weak one, and callers receive the
    // hard one.
    i.hard_link = new global::AL4.Ref_obj(i, 2);
    i.weak_link = new global::AL4.Ref_obj(i, 1);
    // A fresh object is its own write target; only the none instance is redirected elsewhere, by
    // init_class_C_Fun.
    i.Write = i;
    // No parser is attached yet, so this points at the None parser. M_err, M_warn, M_Class and
    // M_comp all go through F_Parse, so it must be set to a real parser before they are called.
    i.F_Parse = ((AL4.Ref_obj)(C_Parser.NoneObj_C_Parser.hard_link));
    i.F_A_Name_0 = "";
    i.F_Names = new global::AL4.DynAStr();
    i.F_whole_name = "";
    i.F_hash_name = new global::AL4.DynAInt();
    i.F_hash_low = new global::AL4.DynAInt();
    // The element argument is the None value used for this list, here the None variable.
    i.F_Param = new global::AL4.DynAObj(((AL4.Ref_obj)(C_Var.NoneObj_C_Var.hard_link)));
    i.F_Result = ((AL4.Ref_obj)(C_Var.NoneObj_C_Var.hard_link));
    i.F_Is_test = false;
    i.F_Is_trivial = false;
    // Self-typed references read NoneObj_C_Fun.hard_link, which is null until init_class_C_Fun has
    // run.
    i.F_Redirect_ = ((AL4.Ref_obj)(NoneObj_C_Fun.hard_link));
    i.F_Header_line = 0;
    i.F_Line_start = 0;
    i.F_Pos_start = 0;
    i.F_Line_end = 0;
    i.F_Line_native = 0;
    i.F_Final_name = "";
    i.F_Block = new global::AL4.DynAObj(((AL4.Ref_obj)(C_Statement.NoneObj_C_Statement.hard_link)));
    i.F_Local_var = new global::AL4.DynAObj(((AL4.Ref_obj)(C_Var.NoneObj_C_Var.hard_link)));
    i.F_Native_code = "";
    i.F_Is_system = false;
    i.F_System_fun = 0;
    i.F_Call_functions_ = new global::AL4.DynAObj(((AL4.Ref_obj)(NoneObj_C_Fun.hard_link)));
    i.F_Use_functions_ = new global::AL4.DynAObj(((AL4.Ref_obj)(NoneObj_C_Fun.hard_link)));
    i.F_Call_from = new global::AL4.DynAStr();
    i.F_Recursive = false;
    i.F_Has_stop = false;
    i.F_Usage_count = 0;
    i.F_Count_ref = 0;
    i.F_Removed = false;
    i.F_Ancestor_ = ((AL4.Ref_obj)(NoneObj_C_Fun.hard_link));
    i.F_Is_operator = false;
    i.F_Level_operand = 0;
    i.F_Class_ = ((AL4.Ref_obj)(C_Type.NoneObj_C_Type.hard_link));
    i.F_Overridden = false;
    i.F_All_expr = new global::AL4.DynAObj(((AL4.Ref_obj)(C_Expr.NoneObj_C_Expr.hard_link)));
    i.F_All_var = new global::AL4.DynAObj(((AL4.Ref_obj)(C_Var.NoneObj_C_Var.hard_link)));
    i.F_Keep_statements = new global::AL4.DynAObj(((AL4.Ref_obj)(C_Statement.NoneObj_C_Statement.hard_link)));
    i.F_This_used = false;
    i.F_Has_add = false;
    i.F_Has_return = false;
    i.F_Has_break_cont = false;
    i.F_Total_fn = 0;
    i.F_Global_n = 0;
    i.F_Passing_arrays = new global::AL4.DynAInt();
    i.F_Weak_arrays_passing = new global::AL4.DynAObj(((AL4.Ref_obj)(C_Var.NoneObj_C_Var.hard_link)));
    i.F_Passing_to_function_ = new global::AL4.DynAObj(((AL4.Ref_obj)(NoneObj_C_Fun.hard_link)));
    i.F_Passing_as_param = new global::AL4.DynAInt();
    i.F_Overloaded_ = new global::AL4.DynAObj(((AL4.Ref_obj)(NoneObj_C_Fun.hard_link)));
    i.F_Is_overload = false;
    i.F_Stored_param = ((AL4.Ref_obj)(C_Var.NoneObj_C_Var.hard_link));
    i.F_Stored_initial_value = 0;
    i.F_Calls_stored_fun = false;
    i.F_Getter_method_ = ((AL4.Ref_obj)(NoneObj_C_Fun.hard_link));
    i.F_Getter_field_ = ((AL4.Ref_obj)(C_Var.NoneObj_C_Var.hard_link));
    i.F_Setter_ = ((AL4.Ref_obj)(NoneObj_C_Fun.hard_link));
    i.F_Wait_names_f = new global::AL4.DynAStr();
    i.F_Waiting_ = new global::AL4.DynAObj(((AL4.Ref_obj)(NoneObj_C_Fun.hard_link)));
    i.F_Lines_waiting = new global::AL4.DynAInt();
    i.F_Internal_index = 0;
    i.F_Native_index = 0;
    i.F_Virtual_index = 0;
    i.F_Last_expr = ((AL4.Ref_obj)(C_Expr.NoneObj_C_Expr.hard_link));
    i.F_Wait_var = false;
    i.F_Wait_field = false;
    i.F_Wait_fun = false;
    i.F_Optimizations_G = false;
    i.F_Inlined_calls = 0;
    i.F_Is_deleting_obj = false;
    i.F_Last_fun_ = ((AL4.Ref_obj)(NoneObj_C_Fun.hard_link));
    i.F_Operator_classes_ = new global::AL4.DynAObj(((AL4.Ref_obj)(C_Type.NoneObj_C_Type.hard_link)));
    // One flag per modifier: 22 entries, indexed 0 to 21 by the E_fun_mod constants.
    i.F_Modifiers = new global::AL4.FixABool(22);
    i.F_Deprecate = "";
    i.F_Restricts = 0;
    i.F_Warned_about_deprecated = false;
    i.F_Pop_method_ = ((AL4.Ref_obj)(NoneObj_C_Fun.hard_link));
    i.F_Depends = new global::AL4.DynAStr();
    i.F_Trap_field = ((AL4.Ref_obj)(C_Var.NoneObj_C_Var.hard_link));
    i.F_Error_if_not_inlined = false;
    i.F_line_restr = 0;
    i.F_actually_restrict = false;
    i.F_Nesting = new global::AL4.DynAObj(((AL4.Ref_obj)(C_Statement.NoneObj_C_Statement.hard_link)));
    i.F_has_new = false;
    i.F_Calls_base = false;
    i.F_Assignments_to_RESULT = new global::AL4.DynAObj(((AL4.Ref_obj)(C_Assign.NoneObj_C_Assign.hard_link)));
    i.F_all_final = new global::AL4.DynAStr();
    i.F_Current_level = 0;
    i.F_all_id = new global::AL4.DynAStr();
    i.F_nesting_level = 0;
    i.F_block_until_comment = 0;
    i.F_count_compiled_simple = 0;
    i.F_count_compiled_block = 0;
    i.F_Last_arg = ((AL4.Ref_obj)(C_Expr.NoneObj_C_Expr.hard_link));
    i.F_All_statements = new global::AL4.DynAObj(((AL4.Ref_obj)(C_Statement.NoneObj_C_Statement.hard_link)));
    i.F_position_case = 0;
    i.F_Compiling_debug = false;
    i.F_Compiling_push = false;
    i.F_nesting_LIKE = false;
    i.F_Compiling_like = false;
    i.F_replace_from = new global::AL4.DynAStr();
    i.F_replace_to = new global::AL4.DynAStr();
    i.F_count_replace = new global::AL4.DynAInt();
    i.F_save_repl = new global::AL4.DynAStr();
    i.F_Left_side = false;
    i.F_Dummy_compile = false;
    i.F_Fix_last_dest = false;
    i.F_Last_destination = ((AL4.Ref_obj)(C_Expr.NoneObj_C_Expr.hard_link));
    i.F_temp_local = 0;
    i.F_has_assignments_to_fields = false;
    i.F_In_new_obj = false;
    i.F_assign_verb = "ssign";
    i.F_Classes_created_ = new global::AL4.DynAObj(((AL4.Ref_obj)(C_Type.NoneObj_C_Type.hard_link)));
    i.F_Compiling_output = false;
    i.F_assertions = 0;
    i.F_checked_recursive = false;
    i.F_Union_done = false;
    i.F_reason_cannot = "";
    i.F_removing_var = ((AL4.Ref_obj)(C_Var.NoneObj_C_Var.hard_link));
    i.F_level_expr = 0;
    i.F_is_calling_natives = false;
    i.F_found_is_calling_natives = false;
    i.F_formal_p = new global::AL4.DynAObj(((AL4.Ref_obj)(C_Var.NoneObj_C_Var.hard_link)));
    i.F_actual_p = new global::AL4.DynAObj(((AL4.Ref_obj)(C_Expr.NoneObj_C_Expr.hard_link)));
    i.F_actual_this = ((AL4.Ref_obj)(C_Expr.NoneObj_C_Expr.hard_link));
    i.F_level_copy = 0;
    i.F_final_replace_var = false;
    i.F_failed_copy_expr = false;
    i.F_set_inline_index = 0;
    i.F_inline_fun_ = ((AL4.Ref_obj)(NoneObj_C_Fun.hard_link));
    i.F_actual_result = ((AL4.Ref_obj)(C_Expr.NoneObj_C_Expr.hard_link));
    i.F_temp_inline = 0;
    i.F_debug_Expr = ((AL4.Ref_obj)(C_Expr.NoneObj_C_Expr.hard_link));
    i.F_has_side_effects = false;
    i.F_checking_now = false;
    // Callers get the hard link; the weak link stays inside the object.
    return (AL4.Ref_obj)(i.hard_link);
  }
  /// <summary>
  /// Same as New, then records owner as the owner of the new object through Owned_by. The returned
  /// reference is the same one New produced.
  /// </summary>
  public static AL4.Ref_obj New_owned(AL4.Ref_obj owner) {
    AL4.Ref_obj i = New();
    i.Obj.Owned_by(owner);
    return i;
  }
  /// <summary>
  /// Builds the class's none and dummy singletons. It must run before any ordinary New call,
  /// because New reads NoneObj_C_Fun.hard_link.
  /// </summary>
  public static void init_class_C_Fun() {
    NoneObj_C_Fun = (Noneclass_C_Fun)(Noneclass_C_Fun.New().Obj);
    DummyObj_C_Fun = (Noneclass_C_Fun)(Noneclass_C_Fun.New().Obj);
    // Points the none object's write link at the dummy, so writes made through NoneObj_C_Fun.write
    // land on the separate dummy instance and not on the shared none object.
    NoneObj_C_Fun.write = DummyObj_C_Fun;
  }
  /// <summary>
  /// Returns null, so this class reports no base none object.
  /// </summary>
  public override global::AL4.AL4_object NONE_base_obj() {
    return null;
  }
  /// <summary>
  /// Returns the hard link of the class's none singleton.
  /// </summary>
  public override global::AL4.Ref_obj NONE_obj_instance() {
    return NoneObj_C_Fun.hard_link;
  }
  /// <summary>
  /// Forwards the message to the parser in F_Parse, so the error is reported through the parser's
  /// own error handling.
  /// </summary>
  public virtual void M_err(String X_M) {
    // Adds one to the static call counter for this method; the empty branch runs only when the
    // count wraps to zero.
    if ((CNT_M_err = CNT_M_err + 1) == 0) {
    }
    ((C_Parser)(F_Parse.Obj)).M_Err(X_M);
  }
  /// <summary>
  /// Forwards the message to the parser in F_Parse as a warning.
  /// </summary>
  public virtual void M_warn(String X_M) {
    if ((CNT_M_warn = CNT_M_warn + 1) == 0) {
    }
    ((C_Parser)(F_Parse.Obj)).M_Warn(X_M);
  }
  /// <summary>
  /// Returns the joined form of F_Names, built by C_Text_parser.M_Whole_name_of and cached in
  /// F_whole_name.
  /// </summary>
  public virtual String M_Whole_name() {
    if ((CNT_M_Whole_name = CNT_M_Whole_name + 1) == 0) {
    }
    String i_0 = "";
    // An empty cache means "not computed yet". If the joined name itself comes out empty, it is
    // rebuilt on every call.
    if (!(F_whole_name.Equals(""))) {
      i_0 = F_whole_name;
      return i_0;
    }
    F_whole_name = C_Text_parser.M_Whole_name_of(F_Names);
    i_0 = F_whole_name;
    return i_0;
  }
  /// <summary>
  /// Returns the 32-bit hash of F_Names[X_Index]. All name hashes are computed together on the
  /// first call and kept in F_hash_name, which runs parallel to F_Names.
  /// </summary>
  public virtual int M_Hash_name(int X_Index) {
    if ((CNT_M_Hash_name = CNT_M_Hash_name + 1) == 0) {
    }
    int i_0 = 0;
    String n_0 = "";
    try {
      // The cache is filled only while it is empty, so names appended to F_Names after the first
      // call get no hash. An empty F_Names leaves the cache empty, and it is rebuilt on each call.
      if (0 == F_hash_name.Count) {
        int k_0 = F_Names.Count;
        int j_0 = 0;
        while (j_0 < k_0) {
          n_0 = F_Names[j_0];
          F_hash_name.Add(C_Calc_hash.M_Calc_hash32(n_0));
          j_0++;
        }
      }
      // X_Index must be a valid index into F_Names, because the cache holds exactly one entry per
      // name.
      i_0 = F_hash_name[X_Index];
      return i_0;
    } catch (OutOfMemoryException x) {
      AL4.AL4_system.Any_exception(x);
      if (global::AL4.AL4_system.Recursion_counter > 1) throw;
      return 0;
    } finally {
    }
  }
  /// <summary>
  /// Like M_Hash_name, but hashes the M_Lower form of each name and caches the results in
  /// F_hash_low. A name that differs only in letter case then gets the same value here.
  /// </summary>
  public virtual int M_Hash_low(int X_Index) {
    if ((CNT_M_Hash_low = CNT_M_Hash_low + 1) == 0) {
    }
    int i_0 = 0;
    String n_0 = "";
    try {
      if (0 == F_hash_low.Count) {
        int k_0 = F_Names.Count;
        int j_0 = 0;
        while (j_0 < k_0) {
          n_0 = F_Names[j_0];
          F_hash_low.Add(C_Calc_hash.M_Calc_hash32(C_String_functions.M_Lower(n_0)));
          j_0++;
        }
      }
      i_0 = F_hash_low[X_Index];
      return i_0;
    } catch (OutOfMemoryException x) {
      AL4.AL4_system.Any_exception(x);
      if (global::AL4.AL4_system.Recursion_counter > 1) throw;
      return 0;
    } finally {
    }
  }
  /// <summary>
  /// Treats the function as public when the first symbol of its first name is unchanged by M_Upper,
  /// or when the PUBLIC modifier is set. For example, a name starting "F" passes, while one
  /// starting "f" passes only with PUBLIC. F_Names must hold at least one name.
  /// </summary>
  public virtual bool M_Is_public() {
    if ((CNT_M_Is_public = CNT_M_Is_public + 1) == 0) {
    }
    bool i_0 = false;
    i_0 = (C_String_functions.M_Upper(AL4.AL4_system.Single_symbol(F_Names[0], 0)).Equals(AL4.AL4_system.Single_symbol(F_Names[0], 0)));
    i_0 = (i_0 || (F_Modifiers[C_Fun.E_fun_mod.PUBLIC]));
    return i_0;
  }
  /// <summary>
  /// Gives the type the function's first argument will have. A STATIC function uses the declared
  /// type of its first parameter; any other function uses its class, which acts as the receiver.
  /// </summary>
  public virtual AL4.Ref_obj M_First_param_type() {
    if ((CNT_M_First_param_type = CNT_M_First_param_type + 1) == 0) {
    }
    AL4.Ref_obj i_0 = C_Type.NoneObj_C_Type.hard_link;
    try {
      // A STATIC function is expected to have at least one parameter here, because F_Param[0] is
      // read without a count check.
      if (F_Modifiers[C_Fun.E_fun_mod.STATIC]) {
        // The result is returned still held, so the finally block deliberately releases nothing.
        i_0 = ((C_Var)(F_Param[0].Obj)).F_Type_.Obj.Assign_hard(i_0);
      } else {
        i_0 = M_Class().Obj.Assign_hard(i_0);
      }
      return i_0;
    } finally {
    }
  }
  public virtual void M_Set_final_name(String X_New) {
    if ((CNT_M_Set_final_name = CNT_M_Set_final_name + 1) == 0) {
    }
    F_Final_name = X_New;
  }
  /// <summary>
  /// Static helper that takes the parser's F_Compiler_ as a compiler, falling back to the None
  /// compiler through As_obj.
  /// </summary>
  public static AL4.Ref_obj M_comp(AL4.Ref_obj X_P) {
    if ((CNT_M_comp = CNT_M_comp + 1) == 0) {
    }
    AL4.Ref_obj i_0 = C_Compiler.NoneObj_C_Compiler.hard_link;
    try {
      i_0 = global::AL4.AL4_system.As_obj(((C_Parser)(X_P.Obj)).F_Compiler_, C_Compiler.NoneObj_C_Compiler.hard_link).Obj.Assign_hard(i_0);
      return i_0;
    } finally {
    }
  }
  /// <summary>
  /// Asks the function's class, as returned by M_Class, for its compiler, rather than going through
  /// the parser as M_comp does.
  /// </summary>
  public virtual AL4.Ref_obj M_Compiler() {
    if ((CNT_M_Compiler = CNT_M_Compiler + 1) == 0) {
    }
    AL4.Ref_obj i_0 = C_Compiler.NoneObj_C_Compiler.hard_link;
    try {
      i_0 = ((C_Type)(M_Class().Obj)).M_Compiler().Obj.Assign_hard(i_0);
      return i_0;
    } finally {
    }
  }
  /// <summary>
  /// Walks the ancestor chain starting at F_Ancestor_ and returns true at the first ancestor whose
  /// class lacks the ABSTRACT modifier. It returns false once the chain reaches None. The function
  /// itself is not checked.
  /// </summary>
  public virtual bool M_Has_non_abstract_ancestor() {
    if ((CNT_M_Has_non_abstract_ancestor = CNT_M_Has_non_abstract_ancestor + 1) == 0) {
    }
    bool i_0 = false;
    AL4.Ref_obj n_0 = NoneObj_C_Fun.hard_link;
    int r_0 = 0;
    try {
      n_0 = F_Ancestor_.Obj.Assign_hard(n_0);
      int s_0 = 0;
      // The walk stops after at most the number of known classes plus one steps (r_0 runs from 0
      // to x_0 inclusive), so a cyclic ancestor chain still ends. With 3 classes, at most 4
      // ancestors are visited, and then the method returns false.
      int x_0 = ((C_Compiler)(M_comp(F_Parse).Obj)).F_All_classes.Count;
      r_0 = s_0;
      while (r_0 <= x_0) {
        if (AL4.AL4_system.Is_none(n_0)) {
          return i_0;
        }
        if (!(((C_Type)(((C_Fun)(n_0.Obj)).M_Class().Obj)).F_Modifiers[C_Type.E_class_mod.ABSTRACT])) {
          i_0 = true;
          return i_0;
        }
        n_0 = ((C_Fun)(n_0.Obj)).F_Ancestor_.Obj.Assign_hard(n_0);
        r_0 = r_0 + 1;
      }
      return i_0;
    } finally {
      // Releases the hard reference n_0 holds to the last ancestor visited.
      n_0.Ref_dec_hard();
    }
  }
  /// <summary>
  /// Returns the class recorded in F_Class_. When that is None, it returns the parser's current
  /// class instead, so a function still being parsed belongs to the class that encloses it.
  /// </summary>
  public virtual AL4.Ref_obj M_Class() {
    if ((CNT_M_Class = CNT_M_Class + 1) == 0) {
    }
    AL4.Ref_obj i_0 = C_Type.NoneObj_C_Type.hard_link;
    try {
      if (!AL4.AL4_system.Is_none(F_Class_)) {
        i_0 = F_Class_.Obj.Assign_hard(i_0);
      } else {
        i_0 = ((C_Parser)(F_Parse.Obj)).F_Class_.Obj.Assign_hard(i_0);
      }
      return i_0;
    } finally {
    }
  }
  /// <summary>
  /// Reports whether the functions in F_Overloaded_ differ in the type their first argument takes,
  /// as given by M_First_param_type. The first entry sets the reference type, and the method
  /// returns true at the first later entry whose type is a different reference. An empty list or a
  /// single entry gives false.
  /// </summary>
  public virtual bool M_Overloaded_differ_by_first_param() {
    if ((CNT_M_Overloaded_differ_by_first_param = CNT_M_Overloaded_differ_by_first_param + 1) == 0) {
    }
    bool i_0 = false;
    AL4.Ref_obj n_0 = NoneObj_C_Fun.hard_link;
    AL4.Ref_obj r_0 = C_Type.NoneObj_C_Type.hard_link;
    try {
      if (0 == F_Overloaded_.Count) {
        return i_0;
      }
      int s_0 = F_Overloaded_.Count;
      int x_0 = 0;
      while (x_0 < s_0) {
        n_0 = F_Overloaded_[x_0].Obj.Assign_hard(n_0);
        if (0 == x_0) {
          r_0 = ((C_Fun)(n_0.Obj)).M_First_param_type().Obj.Assign_hard(r_0);
        } else if (!object.ReferenceEquals(((C_Fun)(n_0.Obj)).M_First_param_type(), r_0)) {
          i_0 = true;
          return i_0;
        }
        x_0++;
      }
      return i_0;
    } finally {
      // Releases both temporary references, whichever return path was taken.
      n_0.Ref_dec_hard();
      r_0.Ref_dec_hard();
    }
  }
  /// <summary>
  /// Keeps in F_Last_expr the expression found furthest into the source that matches a pending
  /// wait. A candidate positioned before the stored one is ignored; one at the same line and
  /// position replaces it.
  /// </summary>
  public virtual void M_Set_last_expr(AL4.Ref_obj X_E) {
    if ((CNT_M_Set_last_expr = CNT_M_Set_last_expr + 1) == 0) {
    }
    if (!AL4.AL4_system.Is_none(F_Last_expr)) {
      if (((C_Expr)(F_Last_expr.Obj)).F_At_line > ((C_Expr)(X_E.Obj)).F_At_line) {
        return;
      }
      if ((((C_Expr)(F_Last_expr.Obj)).F_At_line == ((C_Expr)(X_E.Obj)).F_At_line && (((C_Expr)(F_Last_expr.Obj)).F_At_pos > ((C_Expr)(X_E.Obj)).F_At_pos))) {
        return;
      }
    }
    int op_0 = ((C_Expr)(X_E.Obj)).F_Operation;
    // s_0 is false only when the operation code matches a set wait flag: 5 with F_Wait_var, 7 with
    // F_Wait_field, 2 with F_Wait_fun. Only then is the expression stored.
    bool s_0 = !(((5 == op_0) && (F_Wait_var)) || ((7 == op_0) && (F_Wait_field)) || ((2 == op_0) && (F_Wait_fun)));
    if (!s_0) {
      F_Last_expr = X_E.Obj.Assign_hard(F_Last_expr);
    }
  }
  /// <summary>
  /// Numbers each new function in order: it copies the compiler's F_Total_fun into F_Total_fn and
  /// increments the counter. If F_Total_fun is 7, this function gets 7 and the counter becomes 8.
  /// </summary>
  public virtual void M__Construct() {
    if ((CNT_M__Construct = CNT_M__Construct + 1) == 0) {
    }
    // The counter is read through the compiler object but updated through its write link,
    // following the object's read/write split.
    F_Total_fn = ((C_Compiler)(M_comp(F_Parse).Obj)).F_Total_fun;
    ((C_Compiler)(M_comp(F_Parse).Obj.write)).F_Total_fun = ((C_Compiler)(M_comp(F_Parse).Obj)).F_Total_fun + 1;
  }
  /// <summary>
  /// Typed view of the write target. It is the object itself unless the write link was redirected,
  /// as init_class_C_Fun does for the none object.
  /// </summary>
  public C_Fun Write {
    get {
      return (C_Fun)(write);
    }
    set {
      write = value;
    }
  }
  /// <summary>
  /// Static call counters, one per method, shared by all instances. Each method shown increments
  /// its own counter on entry.
  /// </summary>
  private static int CNT_M_err;
  private static int CNT_M_warn;
  private static int CNT_M_Whole_name;
  private static int CNT_M_Hash_name;
  private static int CNT_M_Hash_low;
  private static int CNT_M_Is_public;
  private static int CNT_M_First_param_type;
  private static int CNT_M_Set_final_name;
  private static int CNT_M_comp;
  private static int CNT_M_Compiler;
  private static int CNT_M_Has_non_abstract_ancestor;
  private static int CNT_M_Class;
  private static int CNT_M_Overloaded_differ_by_first_param;
  private static int CNT_M_Set_last_expr;
  private static int CNT_M__Construct;
  private static int CNT_M_Search_var;
  private static int CNT_M_Check_var_abandoned_deprecated;
  private static int CNT_M_Warn_about_deprecated;
  private static int CNT_M_Overloaded_on_which_fun;
  private static int CNT_M_Search_operator;
  private static int CNT_M_Find_local_var;
  private static int CNT_M_Push_method;
  private static int CNT_M_Handle_modifier;
  private static int CNT_M_Operators_modifier;
  private static int CNT_M_handle_list_of_dependances;
  private static int CNT_M_setup_setter;
  private static int CNT_M_check_restrictions_syntax;
  private static int CNT_M_check_restrictions_AND;
  private static int CNT_M_check_restriction_1;
  private static int CNT_M_check_contained_in_syntax;
  private static int CNT_M_check_contained_in1;
  private static int CNT_M_Check_actual_parameters_restrictions;
  private static int CNT_M_conditional_restrict_param;
  private static int CNT_M_is_parameter_constant;
  private static int CNT_M_restrict_param;
  private static int CNT_M_check_single_restriction;
  private static int CNT_M_error_param_not_const;
  private static int CNT_M_check_relation;
  private static int CNT_M_check_single_IN_list;
  private static int CNT_M_real_value;
  private static int CNT_M_check_const_in_sets;
  private static int CNT_M_collect_set_names;
  private static int CNT_M_check_int_range;
  private static int CNT_M_number_present_in_flags;
  private static int CNT_M_find_int_const;
  private static int CNT_M_list_of_values;
  private static int CNT_M_waiting_byte;
  private static int CNT_M_waiting_int;
  private static int CNT_M_Compile;
  private static int CNT_M_check_ambiguous_ret;
  private static int CNT_M_calls_base_method;
  private static int CNT_M_return_statements_present;
  private static int CNT_M_compile_native_function;
  private static int CNT_M_Interprete_native_code;
  private static int CNT_M_compile_function;
  private static int CNT_M_unique_final_names;
  private static int CNT_M_count_statements;
  private static int CNT_M_compile_single_statement;
  private static int CNT_M_block_statement;
  private static int CNT_M_check_assertions;
  private static int CNT_M_compile_return;
  private static int CNT_M_check_amount_simple;
  private static int CNT_M_check_amount_block;
  private static int CNT_M_Expr;
  private static int CNT_M_compile_for_infinite;
  private static int CNT_M_loop_by_range;
  private static int CNT_M_compile_for;
  private static int CNT_M_make_empty_last_square_brackets;
  private static int CNT_M_check_type_imported;
  private static int CNT_M_compile_break;
  private static int CNT_M_compile_continue;
  private static int CNT_M_handle_break_cont;
  private static int CNT_M_compile_case;
  private static int CNT_M_compile_case_overload;
  private static int CNT_M_scan_signature;
  private static int CNT_M_get_signature;
  private static int CNT_M_the_same_type_parameter;
  private static int CNT_M_compile_cases;
  private static int CNT_M_collect_values;
  private static int CNT_M_scan_list_const;
  private static int CNT_M_scan_constant;
  private static int CNT_M_check_duplicated_case;
  private static int CNT_M_compile_debug;
  private static int CNT_M_compile_push;
  private static int CNT_M_compile_like;
  private static int CNT_M_scan_replacements;
  private static int CNT_M_do_replacements;
  private static int CNT_M_get_first_id;
  private static int CNT_M_restore_replacements;
  private static int CNT_M_compile_revert;
  private static int CNT_M_find_revert_block;
  private static int CNT_M_revert_block;
  private static int CNT_M_revert_operands;
  private static int CNT_M_reuse_method;
  private static int CNT_M_copy_param;
  private static int CNT_M_check_destination_was_simple;
  private static int CNT_M_is_field_of_variable;
  private static int CNT_M_remap_local_var;
  private static int CNT_M_local_vars_used_in;
  private static int CNT_M_is_class_level;
  private static int CNT_M_compile_declaration;
  private static int CNT_M_make_assign_none;
  private static int CNT_M_make_assign_new;
  private static int CNT_M_new_var;
  private static int CNT_M_check_reusing_field_name;
  private static int CNT_M_Last_dest;
  private static int CNT_M_Set_last_dest;
  private static int CNT_M_compile_simple;
  private static int CNT_M_check_destination_var;
  private static int CNT_M_last_ident;
  private static int CNT_M_call_base_method;
  private static int CNT_M_error_details_unknown;
  private static int CNT_M_Compile_assign;
  private static int CNT_M_call_setter_of_dot;
  private static int CNT_M_is_read_only;
  private static int CNT_M_is_local_var_only;
  private static int CNT_M_compile_owner;
  private static int CNT_M_compile_append;
  private static int CNT_M_extract_new_operations;
  private static int CNT_M_disallow_new_operations;
  private static int CNT_M_Call_method_write;
  private static int CNT_M_Call_method_wait;
  private static int CNT_M_right_side_is_new_object;
  private static int CNT_M_follow_owned_by;
  private static int CNT_M_search_write;
  private static int CNT_M_Calls_fun;
  private static int CNT_M_binary;
  private static int CNT_M_Assign_check_compat;
  private static int CNT_M_complex_type_name;
  private static int CNT_M_Append_check_compat;
  private static int CNT_M_Check_compat;
  private static int CNT_M_Check_types_compat;
  private static int CNT_M_Variables_compat;
  private static int CNT_M_compile_output;
  private static int CNT_M_compile_input;
  private static int CNT_M_array_can_not_be_input;
  private static int CNT_M_Optimize_now;
  private static int CNT_M_functions_called_in_expr;
  private static int CNT_M_before_assigns_in_params;
  private static int CNT_M_optimize_sequential_case;
  private static int CNT_M_log_op;
  private static int CNT_M_log_expr;
  private static int CNT_M_log_var;
  private static int CNT_M_Bool2Str;
  private static int CNT_M_when_copy_expr_failed;
  private static int CNT_M_same_array_operand;
  private static int CNT_M_case_to_single_branch;
  private static int CNT_M_all_branches_empty;
  private static int CNT_M_satisfying_branch;
  private static int CNT_M_replace_statement;
  private static int CNT_M_for_remove_header_for_once_executing;
  private static int CNT_M_for_remove_loop_not_executing;
  private static int CNT_M_for_remove_loop_not_having_body;
  private static int CNT_M_remove_unused_vars;
  private static int CNT_M_variable_used_in_st;
  private static int CNT_M_variable_used_in_expr;
  private static int CNT_M_walk_statements_marking_vars_used;
  private static int CNT_M_walk_statements_removing_dest;
  private static int CNT_M_is_fun;
  private static int CNT_M_mark_used_variables;
  private static int CNT_M_has_statements;
  private static int CNT_M_replace_calls_to_functions;
  private static int CNT_M_replace_in_expr;
  private static int CNT_M_returning_const;
  private static int CNT_M_is_simple_expr;
  private static int CNT_M_Calling_natives;
  private static int CNT_M_returning_single;
  private static int CNT_M_has_assignments;
  private static int CNT_M_nested_statements;
  private static int CNT_M_replace_call_fun_with_its_body;
  private static int CNT_M_copy_expr;
  private static int CNT_M_statements_count;
  private static int CNT_M_ToInt;
  private static int CNT_M_replace_call_fun_with_its_body2;
  private static int CNT_M_None_const;
  private static int CNT_M_has_fields_not_objects;
  private static int CNT_M_obtain_inlined_function_statements;
  private static int CNT_M_var_present_in_expr;
  private static int CNT_M_copy_before_assign_statements;
  private static int CNT_M_all_called_functions_in_import;
  private static int CNT_M_all_expr_in_import;
  private static int CNT_M_Has_side_effects;
  /// <summary>
  /// Cache of name hashes, parallel to F_Names. It is filled by M_Hash_name only while empty.
  /// </summary>
  public global::AL4.DynAInt F_hash_name;
  /// <summary>
  /// Cache of hashes of the M_Lower form of each name, parallel to F_Names, filled by M_Hash_low.
  /// </summary>
  public global::AL4.DynAInt F_hash_low;
  public AL4.Ref_obj F_Result;
  public bool F_Is_trivial;
  public AL4.Ref_obj F_Redirect_;
  public int F_Header_line;
  public int F_Pos_start;
  public int F_Line_end;
  public int F_Line_native;
  public bool F_Is_system;
  public int F_System_fun;
  public global::AL4.DynAObj F_Use_functions_;
  public int F_Count_ref;
  public bool F_Removed;
  public bool F_Is_operator;
  public int F_Level_operand;
  public bool F_Overridden;
  public global::AL4.DynAObj F_All_expr;
  public global::AL4.DynAObj F_All_var;
  public global::AL4.DynAObj F_Keep_statements;
  public bool F_This_used;
  public bool F_Has_add;
  public bool F_Has_return;
  public bool F_Has_break_cont;
  /// <summary>
  /// Sequence number assigned by M__Construct from the compiler's F_Total_fun counter.
  /// </summary>
  public int F_Total_fn;
  public int F_Global_n;
  public bool F_Is_overload;
  public AL4.Ref_obj F_Stored_param;
  public int F_Stored_initial_value;
  public bool F_Calls_stored_fun;
  public AL4.Ref_obj F_Getter_method_;
  public AL4.Ref_obj F_Getter_field_;
  public AL4.Ref_obj F_Setter_;
  public global::AL4.DynAStr F_Wait_names_f;
  public global::AL4.DynAObj F_Waiting_;
  public global::AL4.DynAInt F_Lines_waiting;
  public int F_Internal_index;
  public int F_Native_index;
  public int F_Virtual_index;
  /// <summary>
  /// Expression found furthest into the source that matched a pending wait flag. It is kept by
  /// M_Set_last_expr and stays None until the first match.
  /// </summary>
  public AL4.Ref_obj F_Last_expr;
  /// <summary>
  /// Together with F_Wait_field and F_Wait_fun, selects which operation codes M_Set_last_expr
  /// accepts. With all three false, nothing is stored.
  /// </summary>
  public bool F_Wait_var;
  public bool F_Wait_field;
  public bool F_Wait_fun;
  public bool F_Optimizations_G;
  public int F_Inlined_calls;
  public bool F_Is_deleting_obj;
  public AL4.Ref_obj F_Last_fun_;
  public global::AL4.DynAObj F_Operator_classes_;
  public int F_Restricts;
  public bool F_Warned_about_deprecated;
  public AL4.Ref_obj F_Pop_method_;
  public global::AL4.DynAStr F_Depends;
  public AL4.Ref_obj F_Trap_field;
  public bool F_Error_if_not_inlined;
  public int F_line_restr;
  public bool F_actually_restrict;
  public bool F_has_new;
  public bool F_Calls_base;
  public global::AL4.DynAStr F_all_id;
  public int F_block_until_comment;
  public AL4.Ref_obj F_Last_arg;
  public global::AL4.DynAObj F_All_statements;
  public int F_position_case;
  public bool F_Compiling_push;
  public bool F_nesting_LIKE;
  public bool F_Compiling_like;
  public global::AL4.DynAStr F_replace_from;
  public global::AL4.DynAStr F_replace_to;
  public global::AL4.DynAInt F_count_replace;
  public global::AL4.DynAStr F_save_repl;
  public bool F_Left_side;
  public bool F_Dummy_compile;
  public bool F_Fix_last_dest;
  public AL4.Ref_obj F_Last_destination;
  public int F_temp_local;
  public bool F_has_assignments_to_fields;
  public bool F_In_new_obj;
  public global::AL4.DynAObj F_Classes_created_;
  public bool F_Compiling_output;
  public bool F_Union_done;
  public AL4.Ref_obj F_removing_var;
  public int F_level_expr;
  public bool F_is_calling_natives;
  public bool F_found_is_calling_natives;
  public global::AL4.DynAObj F_formal_p;
  public global::AL4.DynAObj F_actual_p;
  public AL4.Ref_obj F_actual_this;
  public int F_level_copy;
  public bool F_final_replace_var;
  public bool F_failed_copy_expr;
  public int F_set_inline_index;
  public AL4.Ref_obj F_inline_fun_;
  public AL4.Ref_obj F_actual_result;
  public int F_temp_inline;
  public AL4.Ref_obj F_debug_Expr;
  public bool F_has_side_effects;
  public bool F_checking_now;
}


}
