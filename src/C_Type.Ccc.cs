/*
 * Part of a compiler's type object. It reports fields that form hard reference loops, decides
 * whether destructors are needed anywhere in this type's inheritance line, and reads a
 * concatenated string constant from the parser. It also builds a static test function,
 * "Calculate_constants", that evaluates the type's constant expressions and saves them to a file,
 * optimizes each method, and hands saving and second-stage loading to ccc helper objects. Each
 * method holds its objects in Ref_obj locals that start as a None object's hard_link, and releases
 * them in a finally block. Most methods catch OutOfMemoryException, report it through
 * Any_exception, and rethrow only when Recursion_counter exceeds 1; otherwise they return an empty
 * or None result.
 */
using AL4;
namespace AL4_project {
public partial class C_Type : AL4_object {
  public string F_whole_name = "";
  /// <summary>
  /// M_Create_constants_calc uses F_Final_name as the base of the output file name, so "Foo" yields
  /// "Foo.constants".
  /// </summary>
  public string F_Final_name = "";
  public string F_Deprecate = "";
  public string F_Path = "";
  public string F_Time_source = "";
  public string F_Prefix_f = "";
  static C_Type() {
    Names_E_kind_type = new string[] { "'BOOL'", "'INT'", "'REAL'", "'STR'", "'ENUM'", "'CLASS'", "'BYTE'", "'STRUCTURE'" };
    Names_E_class_mod = new string[] { "'ABSTRACT'", "'NATIVE'", "'BAD'", "'BITWISE'", "'BYTES'", "'DESTRUCTORS'", "'RECURSIVE'", "'INFINITE'", "'UNTESTED'", "'TESTED'", "'STOPPING'", "'OPERATORS'", "'OPERATIONS'", "'DEPRECATED'", "'ABANDONED'", "'SAFE'" };
    DATA = new FixAStr(new string[] { "*/", "", "" });
  }
  public C_Type() {}
  /// <summary>
  /// Reports an error for each field whose type is exactly X_T, compared by reference identity, and
  /// that is not weak. It does not stop at the first such field, so every offending field gets its
  /// own message.
  /// </summary>
  public virtual void M_message_hard_ref(Ref_obj X_T) {
    // Increments the per-method call counter; the branch taken on the first call has an empty
    // body.
    if (CNT_M_message_hard_ref++ == 0) {
    }
    Ref_obj field_obj = C_Var.NoneObj_C_Var.hard_link;
    try {
      int Upper = F_Field.Count;
      for (int index = 0; index < Upper; index++) {
        // The single field_obj local is reassigned for every field, and the finally block releases
        // whichever field it holds last.
        field_obj = F_Field[index].Obj.Assign_hard(field_obj);
        // Fields of another type, or weak fields, cannot close a hard loop back to X_T, so they
        // are skipped.
        if (!ReferenceEquals(((C_Var)field_obj.Obj).F_Type_, X_T) || ((C_Var)field_obj.Obj).M_Is_weak()) {
          continue;
        }
        ((C_Parser)F_Parse.Obj.write).F_Line = ((C_Var)field_obj.Obj).F_Line;
        ((C_Parser)F_Parse.Obj).M_Err("Field " + ((C_Var)field_obj.Obj).F_Names[0] + " is a hard reference creating a hard loop reference. Use weak_ reference instead.");
      }
    }
    finally {
      // Runs even when the loop body raises, so the last field reference is always released.
      field_obj.Ref_dec_hard();
    }
  }
  /// <summary>
  /// Returns true if this type declares a destructor itself. Otherwise it returns true if any class
  /// known to the compiler is related to this type by descent in either direction; if none is, it
  /// returns false.
  /// </summary>
  public virtual bool M_Has_destructors() {
    if (CNT_M_Has_destructors++ == 0) {
    }
    bool Result = false;
    Ref_obj compiler_obj = C_Compiler.NoneObj_C_Compiler.hard_link;
    Ref_obj class_obj = NoneObj_C_Type.hard_link;
    try {
      // A non-None F_Destruct settles the answer without the class scan or the compiler lookup.
      if (!AL4_system.Is_none(F_Destruct)) {
        Result = true;
        return Result;
      }
      compiler_obj = M_comp().Obj.Assign_hard(compiler_obj);
      int Upper = ((C_Compiler)compiler_obj.Obj).F_All_classes.Count;
      for (int index = 0; index < Upper; index++) {
        class_obj = ((C_Compiler)compiler_obj.Obj).F_All_classes[index].Obj.Assign_hard(class_obj);
        // A class is skipped only when neither type descends from the other. The first related
        // class ends the search with true.
        if (!((C_Type)class_obj.Obj).M_Is_descend(hard_link, compiler_obj) && !M_Is_descend(class_obj, compiler_obj)) {
          continue;
        }
        Result = true;
        return Result;
      }
      return Result;
    }
    finally {
      compiler_obj.Ref_dec_hard();
      class_obj.Ref_dec_hard();
    }
  }
  /// <summary>
  /// Reads one string constant from the parser and returns the joined pieces. Pieces are quoted
  /// strings starting with #, a double quote or two single quotes, or names of STR constants,
  /// optionally written as {Type}.NAME. Control characters are dropped, but after an @ symbol CR
  /// and LF are kept in the result.
  /// </summary>
  public virtual string M_Scan_string_const(int X_Where) {
    if (CNT_M_Scan_string_const++ == 0) {
    }
    string Result = "";
    bool keep_newlines = false;
    int position = 0;
    bool is_string = false;
    Ref_obj type_obj = NoneObj_C_Type.hard_link;
    string const_name = "";
    Ref_obj const_obj = C_Var.NoneObj_C_Var.hard_link;
    try {
      keep_newlines = false;
      int Upper = ((C_Parser)F_Parse.Obj).M_Last();
      // The position counter only bounds the number of iterations by the parser's last index;
      // characters are actually consumed by the parser calls in the body.
      for (position = ((C_Parser)F_Parse.Obj).F_Pos; position <= Upper; position++) {
        // Line breaks are copied into the result only once keep_newlines is set; before that they
        // reach the next check and are skipped as control characters.
        if (("\r\n".Contains(((C_Parser)F_Parse.Obj).M_Next_char())) && keep_newlines) {
          Result += ((C_Parser)F_Parse.Obj).M_Next_char();
          ((C_Parser)F_Parse.Obj).M_Skip_char();
          continue;
        }
        // Any character below a space, a line break included while keep_newlines is false, is
        // discarded.
        if (C_String_functions.M_Ord(((C_Parser)F_Parse.Obj).M_Next_char()) < C_String_functions.M_Ord(" ")) {
          ((C_Parser)F_Parse.Obj).M_Skip_char();
          continue;
        }
        if (((C_Parser)F_Parse.Obj).M_Symbol("@")) {
          keep_newlines = true;
          continue;
        }
        is_string = ((C_Parser)F_Parse.Obj).M_Next_symbol("#");
        is_string = (is_string || ((C_Parser)F_Parse.Obj).M_Next_symbol("\"")) || ((C_Parser)F_Parse.Obj).M_Next_symbol("''");
        if (is_string) {
          // M_String_const(true) reads the quoted piece. Spaces after it are skipped so the next
          // iteration starts at the following piece.
          Result += ((C_Parser)F_Parse.Obj).M_String_const(true);
          ((C_Parser)F_Parse.Obj).M_Skip_sp_only();
          continue;
        }
        // The search type is reset to this type on every iteration, so a {Type}. prefix applies
        // only to the one constant that follows it.
        type_obj = hard_link.Obj.Assign_hard(type_obj);
        if (((C_Parser)F_Parse.Obj).M_Next_symbol("{")) {
          // With a brace prefix, the scanned type name chooses which class is searched, and the
          // "." after it is required.
          type_obj = M_Find_type(((C_Parser)F_Parse.Obj).M_Scan_type()).Obj.Assign_hard(type_obj);
          ((C_Parser)F_Parse.Obj).M_Wait(".");
        }
        // Only a character whose lower and upper forms differ, that is a letter, can start a
        // constant name; anything else ends this iteration without reading a name.
        if (C_String_functions.M_Lower(((C_Parser)F_Parse.Obj).M_Next_char()).Equals(C_String_functions.M_Upper(((C_Parser)F_Parse.Obj).M_Next_char()))) {
          continue;
        }
        const_name = ((C_Parser)F_Parse.Obj).M_Ident();
        const_obj = ((C_Type)type_obj.Obj).M_Search_const(const_name, true).Obj.Assign_hard(const_obj);
        if (AL4_system.Is_none(const_obj)) {
          ((C_Parser)F_Parse.Obj).M_Err("Constant " + const_name + " was not found in class " + ((C_Type)type_obj.Obj).M_Whole_name());
        }
        if (((C_Var)const_obj.Obj).F_Is_array) {
          ((C_Parser)F_Parse.Obj).M_Err("Constant " + const_name + " is array, not supported");
        }
        // Only STR constants can be joined into the result, because their F_Str_c value is what
        // gets appended.
        if (((C_Type)((C_Var)const_obj.Obj).F_Type_.Obj).F_Kind != C_Type.E_kind_type.STR) {
          ((C_Parser)F_Parse.Obj).M_Err("Constant " + const_name + " is of type " + Names_E_kind_type[((C_Type)((C_Var)const_obj.Obj).F_Type_.Obj).F_Kind] + ", not 'STR'");
        }
        Result += ((C_Var)const_obj.Obj).F_Str_c;
      }
      return Result;
    }
    catch (System.OutOfMemoryException ex) {
      // Reports the memory failure. At nesting depth 1 the method returns an empty string instead
      // of propagating it.
      AL4_system.Any_exception(ex);
      if (AL4_system.Recursion_counter > 1) {
        throw;
      }
      return "";
    }
    finally {
      type_obj.Ref_dec_hard();
      const_obj.Ref_dec_hard();
    }
  }
  /// <summary>
  /// Builds a static test function, "Calculate_constants", in F_Test. The function assigns each
  /// scalar constant expression to a local, appends its index and its text form to the string array
  /// "Out", and ends with a call to Save_DynAStr_to_file(Out, F_Final_name + ".constants").
  /// </summary>
  public virtual void M_Create_constants_calc() {
    if (CNT_M_Create_constants_calc++ == 0) {
    }
    Ref_obj sysfun_type_obj = NoneObj_C_Type.hard_link;
    Ref_obj fun_obj = C_Fun.NoneObj_C_Fun.hard_link;
    Ref_obj out_var_obj = C_Var.NoneObj_C_Var.hard_link;
    Ref_obj expr_obj = C_Expr.NoneObj_C_Expr.hard_link;
    Ref_obj result_var_obj = C_Var.NoneObj_C_Var.hard_link;
    Ref_obj assign_obj = C_Assign.NoneObj_C_Assign.hard_link;
    Ref_obj out_expr_obj = C_Expr.NoneObj_C_Expr.hard_link;
    Ref_obj file_expr_obj = C_Expr.NoneObj_C_Expr.hard_link;
    Ref_obj save_assign_obj = C_Assign.NoneObj_C_Assign.hard_link;
    try {
      // With no constant expressions, no function is created at all.
      if (F_Constant_expr.Count == 0) {
        return;
      }
      sysfun_type_obj = M_Find_type("{System_functions}").Obj.Assign_hard(sysfun_type_obj);
      // The save call needs Save_DynAStr_to_file from {System_functions}, so without that type
      // only a warning is issued and nothing is generated.
      if (AL4_system.Is_none(sysfun_type_obj)) {
        ((C_Parser)F_Parse.Obj).M_Warn("{System_functions} was not found: could not re-calculate constant expressions");
        return;
      }
      fun_obj = C_Fun.New().Obj.Assign_hard(fun_obj);
      fun_obj.Ref_dec_hard();
      ((C_Fun)fun_obj.Obj.write).F_Line_start = -1;
      ((C_Fun)fun_obj.Obj.write).F_Is_test = true;
      ((C_Fun)fun_obj.Obj.write).F_A_Name_0 = "Calculate_constants";
      ((C_Fun)fun_obj.Obj.write).F_Parse = F_Parse.Obj.Assign_hard(((C_Fun)fun_obj.Obj.write).F_Parse);
      ((C_Fun)fun_obj.Obj.write).F_Modifiers[C_Fun.E_fun_mod.STATIC] = true;
      ((C_Fun)fun_obj.Obj).M__Construct();
      F_Test.Add_obj_hard(fun_obj);
      ((C_Fun)fun_obj.Obj).M_Set_final_name("Calculate_constants");
      // "Out" is a local STR array. It must be in F_Local_var before the loop, because
      // M_gen_save_result finds it with M_Search_var("Out").
      out_var_obj = C_Var.New().Obj.Assign_hard(out_var_obj);
      out_var_obj.Ref_dec_hard();
      ((C_Var)out_var_obj.Obj.write).F_Line = -3;
      ((C_Var)out_var_obj.Obj.write).F_Names.Add("Out");
      ((C_Var)out_var_obj.Obj.write).F_Is_array = true;
      ((C_Var)out_var_obj.Obj.write).F_Type_ = ((C_Compiler)M_comp().Obj).F_TYPE_STR.Obj.Assign_weak(((C_Var)out_var_obj.Obj.write).F_Type_);
      ((C_Var)out_var_obj.Obj).M__Construct();
      ((C_Fun)fun_obj.Obj).F_Local_var.Add_obj_hard(out_var_obj);
      ((C_Var)out_var_obj.Obj).M_Set_final_name("Out");
      // Each statement is appended to F_Block in order, so the generated function assigns and
      // saves one expression at a time, then writes the file last.
      int Upper = F_Constant_expr.Count;
      for (int index = 0; index < Upper; index++) {
        expr_obj = F_Constant_expr[index].Obj.Assign_hard(expr_obj);
        // Expressions with F_Total_const equal to 0, and array-valued expressions, get no
        // statements.
        if (((C_Expr)expr_obj.Obj).F_Total_const == 0 || ((C_Expr)expr_obj.Obj).M_Is_array()) {
          continue;
        }
        // Expressions of the same type share one result variable. That works because each value is
        // appended to Out right after it is assigned, before the next assignment overwrites it.
        result_var_obj = M_result_of_type(((C_Expr)expr_obj.Obj).M_Type_expr(), fun_obj).Obj.Assign_hard(result_var_obj);
        assign_obj = C_Assign.New().Obj.Assign_hard(assign_obj);
        assign_obj.Ref_dec_hard();
        ((C_Assign)assign_obj.Obj.write).F_Line = 0;
        ((C_Assign)assign_obj.Obj.write).F_Function_ = fun_obj.Obj.Assign_weak(((C_Assign)assign_obj.Obj.write).F_Function_);
        ((C_Assign)assign_obj.Obj.write).F_Level = 0;
        ((C_Assign)assign_obj.Obj.write).F_Dest = C_Expr.New().Obj.Assign_hard(((C_Assign)assign_obj.Obj.write).F_Dest);
        ((C_Assign)assign_obj.Obj).F_Dest.Ref_dec_hard();
        ((C_Expr)((C_Assign)assign_obj.Obj.write).F_Dest.Obj.write).F_Operation = C_Expr.E_operation.VAR;
        ((C_Expr)((C_Assign)assign_obj.Obj.write).F_Dest.Obj.write).F_Var_arg = result_var_obj.Obj.Assign_hard(((C_Expr)((C_Assign)assign_obj.Obj.write).F_Dest.Obj.write).F_Var_arg);
        ((C_Assign)assign_obj.Obj.write).F_Source = expr_obj.Obj.Assign_hard(((C_Assign)assign_obj.Obj.write).F_Source);
        ((C_Statement)assign_obj.Obj).M__Construct();
        ((C_Fun)fun_obj.Obj).F_Block.Add_obj_hard(assign_obj);
        // F_Total_const is written to Out as the label for this value.
        M_gen_save_result(((C_Expr)expr_obj.Obj).F_Total_const, result_var_obj, fun_obj);
      }
      out_expr_obj = C_Expr.New().Obj.Assign_hard(out_expr_obj);
      out_expr_obj.Obj.Owned_by(fun_obj);
      ((C_Expr)out_expr_obj.Obj.write).F_Operation = C_Expr.E_operation.VAR;
      ((C_Expr)out_expr_obj.Obj.write).F_Var_arg = out_var_obj.Obj.Assign_hard(((C_Expr)out_expr_obj.Obj.write).F_Var_arg);
      // The file-name argument is a STR constant: for F_Final_name "Foo" it holds "Foo.constants".
      file_expr_obj = C_Expr.New().Obj.Assign_hard(file_expr_obj);
      file_expr_obj.Obj.Owned_by(fun_obj);
      ((C_Expr)file_expr_obj.Obj.write).F_Operation = C_Expr.E_operation.CONST;
      ((C_Expr)file_expr_obj.Obj.write).F_Var_arg = C_Var.New().Obj.Assign_hard(((C_Expr)file_expr_obj.Obj.write).F_Var_arg);
      ((C_Expr)file_expr_obj.Obj).F_Var_arg.Ref_dec_hard();
      ((C_Var)((C_Expr)file_expr_obj.Obj.write).F_Var_arg.Obj.write).F_Line = 0;
      ((C_Var)((C_Expr)file_expr_obj.Obj.write).F_Var_arg.Obj.write).F_Is_const = true;
      ((C_Var)((C_Expr)file_expr_obj.Obj.write).F_Var_arg.Obj.write).F_Type_ = ((C_Compiler)M_comp().Obj).F_TYPE_STR.Obj.Assign_weak(((C_Var)((C_Expr)file_expr_obj.Obj.write).F_Var_arg.Obj.write).F_Type_);
      ((C_Var)((C_Expr)file_expr_obj.Obj.write).F_Var_arg.Obj.write).F_Str_c = F_Final_name + ".constants";
      ((C_Var)((C_Expr)file_expr_obj.Obj).F_Var_arg.Obj).M__Construct();
      // This statement has a source but no destination; its source is the call to
      // Save_DynAStr_to_file with the arguments Out and the file name.
      save_assign_obj = C_Assign.New().Obj.Assign_hard(save_assign_obj);
      save_assign_obj.Ref_dec_hard();
      ((C_Assign)save_assign_obj.Obj.write).F_Line = 0;
      ((C_Assign)save_assign_obj.Obj.write).F_Level = 0;
      ((C_Assign)save_assign_obj.Obj.write).F_Function_ = fun_obj.Obj.Assign_weak(((C_Assign)save_assign_obj.Obj.write).F_Function_);
      ((C_Assign)save_assign_obj.Obj.write).F_Source = C_Expr.New().Obj.Assign_hard(((C_Assign)save_assign_obj.Obj.write).F_Source);
      ((C_Assign)save_assign_obj.Obj).F_Source.Ref_dec_hard();
      ((C_Expr)((C_Assign)save_assign_obj.Obj.write).F_Source.Obj.write).F_Operation = C_Expr.E_operation.FUN;
      ((C_Expr)((C_Assign)save_assign_obj.Obj.write).F_Source.Obj.write).F_Fun_ = ((C_Type)sysfun_type_obj.Obj).M_Find_fun("Save_DynAStr_to_file", true).Obj.Assign_weak(((C_Expr)((C_Assign)save_assign_obj.Obj.write).F_Source.Obj.write).F_Fun_);
      ((C_Expr)((C_Assign)save_assign_obj.Obj.write).F_Source.Obj.write).F_Items_.Add_obj_weak(out_expr_obj);
      ((C_Expr)((C_Assign)save_assign_obj.Obj.write).F_Source.Obj.write).F_Items_.Add_obj_weak(file_expr_obj);
      ((C_Statement)save_assign_obj.Obj).M__Construct();
      ((C_Fun)fun_obj.Obj).F_Block.Add_obj_hard(save_assign_obj);
    }
    catch (System.OutOfMemoryException ex) {
      AL4_system.Any_exception(ex);
      if (AL4_system.Recursion_counter > 1) {
        throw;
      }
      return;
    }
    finally {
      sysfun_type_obj.Ref_dec_hard();
      fun_obj.Ref_dec_hard();
      out_var_obj.Ref_dec_hard();
      expr_obj.Ref_dec_hard();
      result_var_obj.Ref_dec_hard();
      assign_obj.Ref_dec_hard();
      out_expr_obj.Ref_dec_hard();
      file_expr_obj.Ref_dec_hard();
      save_assign_obj.Ref_dec_hard();
    }
  }
  /// <summary>
  /// Finds a non-array local of X_F whose type is exactly X_T, or creates one. A new variable is
  /// named "v" plus the local count after it is added. Example: with only "Out" present, the first
  /// INT request adds "v2", a later INT request reuses v2, and a REAL request adds "v3".
  /// </summary>
  public static AL4.Ref_obj M_result_of_type(AL4.Ref_obj X_T, AL4.Ref_obj X_F) {
    if (CNT_M_result_of_type++ == 0) {
    }
    AL4.Ref_obj Result = C_Var.NoneObj_C_Var.hard_link;
    Ref_obj var_obj = C_Var.NoneObj_C_Var.hard_link;
    try {
      int Upper = ((C_Fun)X_F.Obj).F_Local_var.Count;
      for (int index = 0; index < Upper; index++) {
        var_obj = ((C_Fun)X_F.Obj).F_Local_var[index].Obj.Assign_hard(var_obj);
        // Array locals such as "Out" never match, even when their element type is X_T.
        if (((C_Var)var_obj.Obj).F_Is_array || !ReferenceEquals(((C_Var)var_obj.Obj).F_Type_, X_T)) {
          continue;
        }
        // The matching local is returned with a hard reference; the finally block still releases
        // var_obj.
        Result = var_obj.Obj.Assign_hard(Result);
        return Result;
      }
      Result = C_Var.New().Obj.Assign_hard(Result);
      Result.Ref_dec_hard();
      ((C_Var)Result.Obj.write).F_Line = 0;
      ((C_Var)Result.Obj.write).F_Type_ = X_T.Obj.Assign_weak(((C_Var)Result.Obj.write).F_Type_);
      ((C_Var)Result.Obj).M__Construct();
      ((C_Fun)X_F.Obj).F_Local_var.Add_obj_hard(Result);
      ((C_Var)Result.Obj).M_Set_final_name("v" + AL4_system.Str(((C_Fun)X_F.Obj).F_Local_var.Count));
      return Result;
    }
    catch (System.OutOfMemoryException ex) {
      AL4_system.Any_exception(ex);
      if (AL4_system.Recursion_counter > 1) {
        throw;
      }
      return C_Var.NoneObj_C_Var.hard_link;
    }
    finally {
      var_obj.Ref_dec_hard();
    }
  }
  /// <summary>
  /// Appends two APPEND statements to X_F's block. The first adds X_Index as a string to Out, and
  /// the second adds X_V converted by a function chosen from its type kind. Example: index 7 with
  /// an INT variable v2 adds "7" and then Str(v2).
  /// </summary>
  public virtual void M_gen_save_result(int X_Index, AL4.Ref_obj X_V, AL4.Ref_obj X_F) {
    if (CNT_M_gen_save_result++ == 0) {
    }
    Ref_obj value_expr_obj = C_Expr.NoneObj_C_Expr.hard_link;
    Ref_obj convert_fun_obj = C_Fun.NoneObj_C_Fun.hard_link;
    Ref_obj out_var_obj = C_Var.NoneObj_C_Var.hard_link;
    Ref_obj out_expr_obj = C_Expr.NoneObj_C_Expr.hard_link;
    Ref_obj arg_expr_obj = C_Expr.NoneObj_C_Expr.hard_link;
    Ref_obj assign_obj = C_Assign.NoneObj_C_Assign.hard_link;
    try {
      value_expr_obj = C_Expr.New().Obj.Assign_hard(value_expr_obj);
      value_expr_obj.Obj.Owned_by(X_F);
      ((C_Expr)value_expr_obj.Obj.write).F_Operation = C_Expr.E_operation.VAR;
      ((C_Expr)value_expr_obj.Obj.write).F_Var_arg = X_V.Obj.Assign_hard(((C_Expr)value_expr_obj.Obj.write).F_Var_arg);
      // Kinds 0 BOOL, 1 INT, 4 ENUM, 6 BYTE, 2 REAL and 3 STR each pick a conversion function.
      switch (((C_Type)((C_Var)X_V.Obj).F_Type_.Obj).F_Kind) {
        case 0: {
          convert_fun_obj = ((C_Compiler)M_comp().Obj).F_SYSFUN_BoolStr.Obj.Assign_hard(convert_fun_obj);
          break;
        }
        case 1: case 4: case 6: {
          convert_fun_obj = ((C_Compiler)M_comp().Obj).F_SYSFUN_Str.Obj.Assign_hard(convert_fun_obj);
          break;
        }
        case 2: {
          convert_fun_obj = ((C_Compiler)M_comp().Obj).F_SYSFUN_RealStr.Obj.Assign_hard(convert_fun_obj);
          break;
        }
        case 3: {
          convert_fun_obj = ((C_Compiler)M_comp().Obj).F_SYSFUN_StrHex16.Obj.Assign_hard(convert_fun_obj);
          break;
        }
        // CLASS and STRUCTURE values return here with nothing appended, although the caller has
        // already added the assignment to the variable.
        case 5: case 7: {
          return;
        }
      }
      // The "Out" local created by M_Create_constants_calc receives both appends.
      out_var_obj = ((C_Fun)X_F.Obj).M_Search_var("Out", true).Obj.Assign_hard(out_var_obj);
      out_expr_obj = C_Expr.New().Obj.Assign_hard(out_expr_obj);
      out_expr_obj.Obj.Owned_by(X_F);
      ((C_Expr)out_expr_obj.Obj.write).F_Operation = C_Expr.E_operation.VAR;
      ((C_Expr)out_expr_obj.Obj.write).F_Var_arg = out_var_obj.Obj.Assign_hard(((C_Expr)out_expr_obj.Obj.write).F_Var_arg);
      arg_expr_obj = C_Expr.New().Obj.Assign_hard(arg_expr_obj);
      arg_expr_obj.Obj.Owned_by(X_F);
      ((C_Expr)arg_expr_obj.Obj.write).F_Operation = C_Expr.E_operation.VAR;
      ((C_Expr)arg_expr_obj.Obj.write).F_Var_arg = X_V.Obj.Assign_hard(((C_Expr)arg_expr_obj.Obj.write).F_Var_arg);
      assign_obj = C_Assign.New().Obj.Assign_hard(assign_obj);
      assign_obj.Ref_dec_hard();
      ((C_Assign)assign_obj.Obj.write).F_Function_ = X_F.Obj.Assign_weak(((C_Assign)assign_obj.Obj.write).F_Function_);
      ((C_Assign)assign_obj.Obj.write).F_Work = C_Statement.E_work.APPEND;
      ((C_Assign)assign_obj.Obj.write).F_Line = 0;
      ((C_Assign)assign_obj.Obj.write).F_Level = 0;
      ((C_Assign)assign_obj.Obj.write).F_Dest = out_expr_obj.Obj.Assign_hard(((C_Assign)assign_obj.Obj.write).F_Dest);
      ((C_Assign)assign_obj.Obj.write).F_Source = C_Expr.New().Obj.Assign_hard(((C_Assign)assign_obj.Obj.write).F_Source);
      ((C_Assign)assign_obj.Obj).F_Source.Ref_dec_hard();
      ((C_Expr)((C_Assign)assign_obj.Obj.write).F_Source.Obj.write).F_Operation = C_Expr.E_operation.CONST;
      ((C_Expr)((C_Assign)assign_obj.Obj.write).F_Source.Obj.write).F_Var_arg = C_Var.New().Obj.Assign_hard(((C_Expr)((C_Assign)assign_obj.Obj.write).F_Source.Obj.write).F_Var_arg);
      ((C_Expr)((C_Assign)assign_obj.Obj).F_Source.Obj).F_Var_arg.Ref_dec_hard();
      ((C_Var)((C_Expr)((C_Assign)assign_obj.Obj.write).F_Source.Obj.write).F_Var_arg.Obj.write).F_Line = 0;
      ((C_Var)((C_Expr)((C_Assign)assign_obj.Obj.write).F_Source.Obj.write).F_Var_arg.Obj.write).F_Type_ = ((C_Compiler)M_comp().Obj).F_TYPE_STR.Obj.Assign_weak(((C_Var)((C_Expr)((C_Assign)assign_obj.Obj.write).F_Source.Obj.write).F_Var_arg.Obj.write).F_Type_);
      ((C_Var)((C_Expr)((C_Assign)assign_obj.Obj.write).F_Source.Obj.write).F_Var_arg.Obj.write).F_Str_c = AL4_system.Str(X_Index);
      ((C_Var)((C_Expr)((C_Assign)assign_obj.Obj).F_Source.Obj).F_Var_arg.Obj).M__Construct();
      ((C_Statement)assign_obj.Obj).M__Construct();
      ((C_Fun)X_F.Obj).F_Block.Add_obj_hard(assign_obj);
      // The same local is reused for the second statement, and its earlier statement stays held by
      // F_Block.
      assign_obj = C_Assign.New().Obj.Assign_hard(assign_obj);
      assign_obj.Ref_dec_hard();
      ((C_Assign)assign_obj.Obj.write).F_Function_ = X_F.Obj.Assign_weak(((C_Assign)assign_obj.Obj.write).F_Function_);
      ((C_Assign)assign_obj.Obj.write).F_Work = C_Statement.E_work.APPEND;
      ((C_Assign)assign_obj.Obj.write).F_Line = 0;
      ((C_Assign)assign_obj.Obj.write).F_Level = 0;
      ((C_Assign)assign_obj.Obj.write).F_Dest = out_expr_obj.Obj.Assign_hard(((C_Assign)assign_obj.Obj.write).F_Dest);
      ((C_Assign)assign_obj.Obj.write).F_Source = C_Expr.New().Obj.Assign_hard(((C_Assign)assign_obj.Obj.write).F_Source);
      ((C_Assign)assign_obj.Obj).F_Source.Ref_dec_hard();
      ((C_Expr)((C_Assign)assign_obj.Obj.write).F_Source.Obj.write).F_Operation = C_Expr.E_operation.FUN;
      ((C_Expr)((C_Assign)assign_obj.Obj.write).F_Source.Obj.write).F_Fun_ = convert_fun_obj.Obj.Assign_weak(((C_Expr)((C_Assign)assign_obj.Obj.write).F_Source.Obj.write).F_Fun_);
      ((C_Expr)((C_Assign)assign_obj.Obj.write).F_Source.Obj.write).F_Items_.Add_obj_weak(arg_expr_obj);
      ((C_Statement)assign_obj.Obj).M__Construct();
      ((C_Fun)X_F.Obj).F_Block.Add_obj_hard(assign_obj);
    }
    catch (System.OutOfMemoryException ex) {
      AL4_system.Any_exception(ex);
      if (AL4_system.Recursion_counter > 1) {
        throw;
      }
      return;
    }
    finally {
      value_expr_obj.Ref_dec_hard();
      convert_fun_obj.Ref_dec_hard();
      out_var_obj.Ref_dec_hard();
      out_expr_obj.Ref_dec_hard();
      arg_expr_obj.Ref_dec_hard();
      assign_obj.Ref_dec_hard();
    }
  }
  /// <summary>
  /// Rounds the compiler's statement total up to a multiple of 1000 and creates plain variables up
  /// to an object index that is a multiple of 999. It then optimizes every method from last to
  /// first, making each one the compiler's current function while its block is optimized.
  /// </summary>
  public virtual void M_Optimize() {
    if (CNT_M_Optimize++ == 0) {
    }
    Ref_obj var_obj = C_Var.NoneObj_C_Var.hard_link;
    int first_index = 0;
    int last_index = 0;
    int index = 0;
    int method_index = 0;
    Ref_obj method_obj = C_Fun.NoneObj_C_Fun.hard_link;
    try {
      ((C_Compiler)M_comp().Obj.write).F_Total_st = ((C_Compiler)M_comp().Obj).F_Total_st + 999;
      ((C_Compiler)M_comp().Obj.write).F_Total_st = ((C_Compiler)M_comp().Obj).F_Total_st - AL4_system.Safe_rest(((C_Compiler)M_comp().Obj).F_Total_st, 1000);
      var_obj = C_Var.New().Obj.Assign_hard(var_obj);
      var_obj.Ref_dec_hard();
      ((C_Var)var_obj.Obj.write).F_Line = 0;
      ((C_Var)var_obj.Obj).M__Construct();
      // The index of this first new variable sets the range. For example, 1500 gives 2499 minus
      // 501, so last_index is 1998, using 999 here rather than 1000.
      first_index = C_System_functions.M_Total_obj_index(var_obj);
      last_index = first_index + 999;
      last_index -= AL4_system.Safe_rest(last_index, 999);
      int Upper = last_index;
      // One variable is created for each index from first_index + 1 through last_index; when
      // first_index is already a multiple of 999, none is.
      for (index = first_index + 1; index <= Upper; index++) {
        var_obj = C_Var.New().Obj.Assign_hard(var_obj);
        var_obj.Ref_dec_hard();
        ((C_Var)var_obj.Obj.write).F_Line = 0;
        ((C_Var)var_obj.Obj).M__Construct();
      }
      int Lower = 0;
      for (method_index = F_Method.Count - 1; method_index >= Lower; method_index--) {
        method_obj = F_Method[method_index].Obj.Assign_hard(method_obj);
        // The previous current function is saved so it can be restored after each method.
        Ref_obj saved_fun_obj = ((C_Compiler)M_comp().Obj).F_Current_fun;
        try {
          ((C_Compiler)M_comp().Obj.write).F_Current_fun = method_obj.Obj.Assign_hard(((C_Compiler)M_comp().Obj.write).F_Current_fun);
          ((C_Fun)method_obj.Obj).M_Optimize_now(((C_Fun)method_obj.Obj).F_Block, 0);
        }
        finally {
          ((C_Compiler)M_comp().Obj.write).F_Current_fun = saved_fun_obj.Obj.Assign_hard(((C_Compiler)M_comp().Obj).F_Current_fun);
        }
      }
    }
    finally {
      var_obj.Ref_dec_hard();
      method_obj.Ref_dec_hard();
    }
  }
  /// <summary>
  /// Saving is delegated to a new C_CCC_save that gets a weak reference to the compiler X_C. A type
  /// loaded from ccc is saved again only when a non-empty extension is given.
  /// </summary>
  public virtual void M_Save_ccc(AL4.Ref_obj X_C, string X_Ext) {
    if (CNT_M_Save_ccc++ == 0) {
    }
    Ref_obj saver_obj = C_CCC_save.NoneObj_C_CCC_save.hard_link;
    try {
      if ((!AL4_system.Is_none(F_ccc_load) && X_Ext.Equals(""))) {
        return;
      }
      saver_obj = C_CCC_save.New().Obj.Assign_hard(saver_obj);
      saver_obj.Ref_dec_hard();
      ((C_CCC_save)saver_obj.Obj.write).F_Compiler_ = X_C.Obj.Assign_weak(((C_CCC_save)saver_obj.Obj.write).F_Compiler_);
      ((C_CCC_save)saver_obj.Obj).M_Save_ccc(hard_link, X_Ext);
    }
    finally {
      saver_obj.Ref_dec_hard();
    }
  }
  /// <summary>
  /// This method casts F_ccc_load without checking it, so it applies only when M_Loaded_from_ccc
  /// returns true.
  /// </summary>
  public virtual void M_Load_ccc_second_stage() {
    if (CNT_M_Load_ccc_second_stage++ == 0) {
    }
    ((C_CCC_load)F_ccc_load.Obj).M_Load_ccc_2();
  }
  public virtual bool M_Loaded_from_ccc() {
    if (CNT_M_Loaded_from_ccc++ == 0) {
    }
    bool Result = false;
    Result = !AL4_system.Is_none(F_ccc_load);
    return Result;
  }
  /// <summary>
  /// Returns a hard reference to the loader, which is the None loader for a type that was not
  /// loaded from ccc.
  /// </summary>
  public virtual AL4.Ref_obj M_Get_ccc() {
    if (CNT_M_Get_ccc++ == 0) {
    }
    AL4.Ref_obj Result = C_CCC_load.NoneObj_C_CCC_load.hard_link;
    try {
      Result = F_ccc_load.Obj.Assign_hard(Result);
      return Result;
    }
    finally {
    }
  }
  /// <summary>
  /// Its only effect is counting calls.
  /// </summary>
  public virtual void M_CONSTRUCT() {
    if (CNT_M_CONSTRUCT++ == 0) {
    }
  }
}
}
