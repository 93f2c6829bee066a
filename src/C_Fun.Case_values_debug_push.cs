/*
 * Parses the values of CASE branches and the bodies of DEBUG and PUSH statements for the compiler.
 * M_collect_values reads one branch's values through M_scan_constant and M_scan_list_const: either
 * an INT range written with TO, or a comma list. M_check_duplicated_case keeps each range it does
 * not find covered as a start/end pair in a shared flat array, so later branches are checked
 * against it. M_compile_debug and M_compile_push each build a C_Assign statement, compile the
 * following block into it and hand the block's statements to the current function's keep list.
 * Temporary parser positions and compiler flags are restored in finally blocks, and an
 * OutOfMemoryException is reported and rethrown only when Recursion_counter exceeds 1.
 */
#pragma warning disable 162, 219

namespace AL4_project	{
  using Iint = System.Int32;
  using Uint = System.UInt32;
  using Sreal = System.Single;
  using AL4;
  using System;
  using System.Runtime.CompilerServices;


  public partial class C_Fun : AL4.AL4_object {

  /// <summary>
  /// Reads the values of one CASE branch for selector type X_T into case X_C and returns a count: 2
  /// for a range, otherwise the number of listed values, e.g. "1, 4, 9" gives 3. A handled
  /// OutOfMemoryException gives 0.
  /// </summary>
  public virtual Iint M_collect_values(
    AL4.Ref_obj X_T,
    AL4.Ref_obj X_C,
    AL4.DynAObj X_All_ranges) {
    // Increments the per-method call counter; the empty if has no other effect.
    if ((CNT_M_collect_values = CNT_M_collect_values + 1) == 0) {}
        Iint r_M_collect_values = 0;

    AL4.Ref_obj first_value = C_Var.NoneObj_C_Var.hard_link;
    bool duplicated = false;
    try {
    // The first value is scanned before it is known whether it starts a range or a list, and it is
    // also kept in F_All_var.
    first_value = M_scan_constant(X_T).Obj.Assign_hard(first_value);
    F_All_var!.Add_obj_hard(first_value);

    // Only an INT selector may use a range; for other kinds the short-circuit means TO is never
    // looked for here.
    if ((X_T.Obj as C_Type)!.F_Kind == C_Type.E_kind_type.INT && ((this.F_Parse!.Obj as C_Parser)!).M_Symbol("TO")) {
      // A range counts as two values whatever its width, e.g. 1 TO 100 adds 2.
      r_M_collect_values += 2;

      ((X_C.Obj.write as C_Case)!).F_Range1 = C_Expr.New().Obj.Assign_hard(((X_C.Obj.write as C_Case)!).F_Range1);
      ((X_C.Obj as C_Case)!).F_Range1!.Obj.Owned_by(X_C);
      (((X_C.Obj.write as C_Case)!.F_Range1!.Obj.write as C_Expr)!).F_Operation = C_Expr.E_operation.CONST;
      (((X_C.Obj.write as C_Case)!.F_Range1!.Obj.write as C_Expr)!).F_Var_arg = first_value.Obj.Assign_hard(((((X_C.Obj.write as C_Case)!.F_Range1!.Obj.write as C_Expr)!).F_Var_arg));

      ((X_C.Obj.write as C_Case)!).F_Range2 = C_Expr.New().Obj.Assign_hard(((X_C.Obj.write as C_Case)!).F_Range2);
      ((X_C.Obj as C_Case)!).F_Range2!.Obj.Owned_by(X_C);
      (((X_C.Obj.write as C_Case)!.F_Range2!.Obj.write as C_Expr)!).F_Operation = C_Expr.E_operation.CONST;
      (((X_C.Obj.write as C_Case)!.F_Range2!.Obj.write as C_Expr)!).F_Var_arg = M_scan_constant(X_T).Obj.Assign_hard(((((X_C.Obj.write as C_Case)!.F_Range2!.Obj.write as C_Expr)!).F_Var_arg));

      // Range bounds are stored as CONST expressions in F_Range1 and F_Range2, and the pair
      // (first, second) is checked against earlier pairs and recorded when new.
      duplicated = M_check_duplicated_case(first_value, ((X_C.Obj as C_Case)!.F_Range2!.Obj as C_Expr)!.F_Var_arg, X_All_ranges);
    } else {
      ((X_C.Obj.write as C_Case)!).F_Values!.Add_obj_hard(first_value);
      // A single value is checked as the range (v, v), so 5 is reported when 1 TO 10 was recorded
      // earlier.
      duplicated = M_check_duplicated_case(first_value, first_value, X_All_ranges);
      // The remaining comma-separated values are appended by M_scan_list_const, which reports
      // their duplicates itself.
      M_scan_list_const(X_C, X_T, X_All_ranges);
      // Counts every value in F_Values after the list scan, including the first one added above.
      r_M_collect_values += ((X_C.Obj as C_Case)!).F_Values!.Count;
    }

    if (duplicated) {
      // The error is reported at F_position_case rather than at the current position, so the
      // position is moved only for M_err and then restored, letting parsing continue after the
      // values.
      Iint saved_pos = ((this.F_Parse!.Obj as C_Parser)!).F_Pos;
      try {
      ((this.F_Parse!.Obj.write as C_Parser)!).F_Pos = this.F_position_case;
      M_err("Duplicated value: " + ((this.F_Parse!.Obj as C_Parser)!).M_Next20());
      } finally {
        ((this.F_Parse!.Obj.write as C_Parser)!).F_Pos = saved_pos;
      }
    }
    } catch(System.OutOfMemoryException error) {
      // Reports the exception; it is rethrown when Recursion_counter exceeds 1, otherwise the
      // method returns 0.
      AL4.AL4_system.Any_exception(error);
      if (AL4.AL4_system.Recursion_counter > 1) throw;
      return 0;
    } finally {
      // Drops this method's own reference; F_All_var and the case hold theirs through hard adds
      // and assignments.
      first_value.Ref_dec_hard();
    }
    return r_M_collect_values;
  }
  /// <summary>
  /// Reads further ", value" items after the first list value, adds each to case X_C and checks it
  /// against the pairs in X_A; it returns at the first place that does not start with a comma.
  /// </summary>
  public virtual void M_scan_list_const(
    AL4.Ref_obj X_C,
    AL4.Ref_obj X_T,
    AL4.DynAObj X_A) {
    if ((CNT_M_scan_list_const = CNT_M_scan_list_const + 1) == 0) {}
    Iint position = 0;
    Iint value_pos = 0;
    AL4.Ref_obj value = C_Var.NoneObj_C_Var.hard_link;
    try {
    Iint start_pos = ((this.F_Parse!.Obj as C_Parser)!).F_Pos;
    Iint last_pos = ((this.F_Parse!.Obj as C_Parser)!).M_Last();
    position = start_pos;
    // The position counter only caps the number of iterations by the length of the remaining text;
    // the parser's own position is advanced by M_Symbol and M_scan_constant.
    for (; position <= last_pos; ++position) {
      if (!(((this.F_Parse!.Obj as C_Parser)!).M_Symbol(","))) {
        return;
      }
      // Saved before scanning so a duplicate is reported at the value itself.
      value_pos = ((this.F_Parse!.Obj as C_Parser)!).F_Pos;
      // Each value is held in the same variable through Assign_hard; the reference left at the end
      // is released in the finally block.
      value = M_scan_constant(X_T).Obj.Assign_hard(value);
      ((X_C!.Obj as C_Case)!).F_Values!.Add_obj_hard(value);
      // A single value is checked as the pair (value, value).
      if (M_check_duplicated_case(value, value, X_A)) {
        // The parser position is restored after the error so the scan continues after the
        // duplicate.
        Iint saved_pos = ((this.F_Parse!.Obj as C_Parser)!).F_Pos;
        try {
        ((this.F_Parse!.Obj.write as C_Parser)!).F_Pos = value_pos;
        M_err("Duplicated value: " + ((this.F_Parse!.Obj as C_Parser)!).M_Next20());
        } finally {
          ((this.F_Parse!.Obj.write as C_Parser)!).F_Pos = saved_pos;
        }
      }
    }
    } catch(System.OutOfMemoryException error) {
      AL4.AL4_system.Any_exception(error);
      if (AL4.AL4_system.Recursion_counter > 1) throw;
      return;
    } finally {
      value.Ref_dec_hard();
    }
  }
  /// <summary>
  /// Parses one constant of selector type X_T and returns a new constant C_Var owned by the current
  /// function, or for ENUM the enumeration item found in X_T. A leading letter selects a named
  /// constant of the current class; otherwise X_T's kind selects the literal form.
  /// </summary>
  public virtual AL4.Ref_obj M_scan_constant(AL4.Ref_obj X_T) {
    if ((CNT_M_scan_constant = CNT_M_scan_constant + 1) == 0) {}
        AL4.Ref_obj r_M_scan_constant = C_Var.NoneObj_C_Var.hard_link;

    AL4.Ref_obj constant = C_Var.NoneObj_C_Var.hard_link;
    string name = "";
    AL4.Ref_obj current_class = C_Type.NoneObj_C_Type.hard_link;
    AL4.Ref_obj found_const = C_Var.NoneObj_C_Var.hard_link;
    bool compatible = false;
    string type_name = "";
    AL4.Ref_obj enum_type = C_Type.NoneObj_C_Type.hard_link;
    string item_name = "";
    try {
    // The result is built before the form is known, with the selector type linked weakly and the
    // current line recorded.
    constant = C_Var.New().Obj.Assign_hard(constant);
    constant.Obj.Owned_by(((M_comp(this.F_Parse).Obj as C_Compiler)!.F_Current_fun));
    ((constant.Obj.write as C_Var)!).F_Is_const = true;
    ((constant.Obj.write as C_Var)!).F_Type_ = X_T!.Obj.Assign_weak(((constant.Obj as C_Var)!.F_Type_));
    ((constant.Obj.write as C_Var)!).F_Line = ((this.F_Parse!.Obj as C_Parser)!).F_Line;
    ((constant.Obj as C_Var)!).M__Construct();
    ((this.F_Parse!.Obj as C_Parser)!).M_Skip_sp();
    // Named constants are searched in the current class, and all four value fields are copied, so
    // the field of the relevant kind is set whatever that kind is.
    if (((this.F_Parse!.Obj as C_Parser)!).M_Is_letter_based_on_precalculated_table(((this.F_Parse!.Obj as C_Parser)!).M_Next_char())) {
      name = ((this.F_Parse!.Obj as C_Parser)!).M_Ident();
      current_class = (M_comp(this.F_Parse).Obj as C_Compiler)!.F_Current_class.Obj.Assign_hard(current_class);
      found_const = (current_class.Obj as C_Type)!.M_Search_const(name, true).Obj.Assign_hard(found_const);
      if (AL4_system.Is_none(found_const)) {
        ((this.F_Parse!.Obj as C_Parser)!).M_Err("Constant " + name + " was not found");
      }
      // A BYTE selector also accepts INT and REAL named constants; any other pair of kinds must
      // match exactly, e.g. an INT constant under a STR selector is reported.
      if ((X_T!.Obj as C_Type)!.F_Kind == C_Type.E_kind_type.BYTE && new FixAInt(new int[]{C_Type.E_kind_type.INT, C_Type.E_kind_type.REAL}).Contains(((found_const.Obj as C_Var)!.F_Type_.Obj as C_Type)!.F_Kind)) {
        compatible = true;
      }
      if (!(compatible) && (X_T!.Obj as C_Type)!.F_Kind != ((found_const.Obj as C_Var)!.F_Type_.Obj as C_Type)!.F_Kind) {
        ((this.F_Parse!.Obj as C_Parser)!).M_Err("Waiting for constant of type " + C_Type.Names_E_kind_type[(X_T!.Obj as C_Type)!.F_Kind] + " but found constant " + name + " of type " + C_Type.Names_E_kind_type[((found_const.Obj as C_Var)!.F_Type_.Obj as C_Type)!.F_Kind]);
      }
      ((constant.Obj.write as C_Var)!).F_Int_c = (found_const.Obj as C_Var)!.F_Int_c;
      ((constant.Obj.write as C_Var)!).F_Real_c = (found_const.Obj as C_Var)!.F_Real_c;
      ((constant.Obj.write as C_Var)!).F_Bool_c = (found_const.Obj as C_Var)!.F_Bool_c;
      ((constant.Obj.write as C_Var)!).F_Str_c = (found_const.Obj as C_Var)!.F_Str_c;
      // Returns early; the finally block still releases the lookup references but not the result.
      r_M_scan_constant = constant;
      return r_M_scan_constant;
    }
    switch ((X_T!.Obj as C_Type)!.F_Kind) {
    case C_Type.E_kind_type.BYTE: 
      ((constant.Obj.write as C_Var)!).F_Int_c = ((this.F_Parse!.Obj as C_Parser)!).M_Integer();
      // Only BYTE literals are range-checked; INT keeps whatever M_Integer returns.
      if ((constant.Obj as C_Var)!.F_Int_c < 0 || (constant.Obj as C_Var)!.F_Int_c > 255) {
        ((this.F_Parse!.Obj as C_Parser)!).M_Err("BYTE constant should be in range [0 TO 255]");
      }
      break;
    case C_Type.E_kind_type.INT: 
      ((constant.Obj.write as C_Var)!).F_Int_c = ((this.F_Parse!.Obj as C_Parser)!).M_Integer();
      break;
    case C_Type.E_kind_type.REAL: 
      ((constant.Obj.write as C_Var)!).F_Real_c = ((this.F_Parse!.Obj as C_Parser)!).M_Real_number();
      break;
    case C_Type.E_kind_type.STR: 
      ((constant.Obj.write as C_Var)!).F_Str_c = M_Scan_string_const(16);
      break;
    case C_Type.E_kind_type.ENUM: 
      // An enumeration label may be qualified by a type name, optionally after a class type name
      // and a dot. The qualifying type must be the selector's own enumeration type.
      if (((this.F_Parse!.Obj as C_Parser)!).M_Next_symbol("{")) {
        // Accepts {Type.'label' or {Class.Type.'label': when the first name is a CLASS type, a dot
        // and a second type name follow, and that name is looked up again in the current class.
        type_name = ((this.F_Parse!.Obj as C_Parser)!).M_Scan_type();
        enum_type = ((M_comp(this.F_Parse).Obj as C_Compiler)!.F_Current_class.Obj as C_Type)!.M_Find_type(type_name).Obj.Assign_hard(enum_type);
        if ((enum_type.Obj as C_Type)!.F_Kind == C_Type.E_kind_type.CLASS) {
          ((this.F_Parse!.Obj as C_Parser)!).M_Wait(".");
          type_name = ((this.F_Parse!.Obj as C_Parser)!).M_Scan_type();
          enum_type = ((M_comp(this.F_Parse).Obj as C_Compiler)!.F_Current_class.Obj as C_Type)!.M_Find_type(type_name).Obj.Assign_hard(enum_type);
        }
        if (!((enum_type.Obj as C_Type)!.F_Kind == C_Type.E_kind_type.ENUM)) {
          ((this.F_Parse!.Obj as C_Parser)!).M_Err("Type is not a enumeration: " + type_name);
        }
        // Compares object references, so the qualifying type must be the very type object X_T.
        if (!(enum_type == X_T)) {
          ((this.F_Parse!.Obj as C_Parser)!).M_Err("Type is not mathcing to type of the CASE expression type: " + type_name);
        }
        ((this.F_Parse!.Obj as C_Parser)!).M_Wait(".");
      }
      ((this.F_Parse!.Obj as C_Parser)!).M_Wait("'");
      // The label is looked up with its surrounding quotes, and '-' is passed to M_Ident_ex.
      item_name = "'" + ((this.F_Parse!.Obj as C_Parser)!).M_Ident_ex("-") + "'";
      ((this.F_Parse!.Obj as C_Parser)!).M_Wait("'");
      // The result is replaced by the item object taken from X_T rather than the fresh variable;
      // ENUM duplicates are found by reference identity in M_check_duplicated_case.
      constant = (X_T!.Obj as C_Type)!.M_Find_enum_item(item_name).Obj.Assign_hard(constant);
      break;
    case C_Type.E_kind_type.BOOL: 
      Iint bool_choice;
      string bool_word;
      bool_choice = -1;
      bool_word = ((this.F_Parse!.Obj as C_Parser)!).M_Ident();
      // Appending '\0' keeps index 0 valid for an empty word; the first letter picks a case and
      // the whole word must then match, so "TRUEX" or "" leave bool_choice at -1 and reach the
      // error.
      switch ((bool_word + '\0')[0]) {
      case 'T': 
        if (bool_word == "TRUE") bool_choice = 0;
        break;
      case 'F': 
        if (bool_word == "FALSE") bool_choice = 1;
        break;
      }
      switch (bool_choice) {
      case (0): 
        ((constant.Obj.write as C_Var)!).F_Bool_c = true;
        break;
      case (1): 
        ((constant.Obj.write as C_Var)!).F_Bool_c = false;
        break;
      default: 
        ((this.F_Parse!.Obj as C_Parser)!).M_Err("Invalid BOOL constant: " + ((this.F_Parse!.Obj as C_Parser)!).M_Next20());
        break;
      }
      break;
    // CLASS and STRUCTURE kinds have no literal form, so reaching this branch is reported as an
    // internal error.
    case C_Type.E_kind_type.CLASS: case C_Type.E_kind_type.STRUCTURE: 
      ((this.F_Parse!.Obj as C_Parser)!).M_Err("Internal error - strange constant needed of kind " + C_Type.Names_E_kind_type[(X_T!.Obj as C_Type)!.F_Kind]);
      break;
    }
    r_M_scan_constant = constant;
    } finally {
      // Releases only the lookup references; the constant goes to the caller with its reference.
      current_class.Ref_dec_hard();
      found_const.Ref_dec_hard();
      enum_type.Ref_dec_hard();
    }
    return r_M_scan_constant;
  }
  /// <summary>
  /// Returns true when the range (X_V1, X_V2) is covered by a pair in X_A, which holds starts at
  /// even and ends at odd indexes; otherwise it appends both values as a new pair and returns
  /// false. A duplicate is never appended.
  /// </summary>
  public virtual bool M_check_duplicated_case(
    AL4.Ref_obj X_V1,
    AL4.Ref_obj X_V2,
    AL4.DynAObj X_A) {
    if ((CNT_M_check_duplicated_case = CNT_M_check_duplicated_case + 1) == 0) {}
        bool r_M_check_duplicated_case = false;

    AL4.Ref_obj range_start = C_Var.NoneObj_C_Var.hard_link;
    bool found = false;
    try {
    for(Iint count = X_A!.Count, index = 0; index < count; index++) {
      range_start = X_A![index].Obj.Assign_hard(range_start);
      // Only even indexes start a pair; the end is read at index + 1.
      if (AL4.AL4_system.Safe_rest(index, 2) == 0) {
        found = false;
        switch ((((X_V1!.Obj as C_Var)!.F_Type_.Obj as C_Type)!.F_Kind)) {
        case C_Type.E_kind_type.INT: case C_Type.E_kind_type.BYTE: 
          // INT and BYTE match when the new range lies inside a recorded one: with [1, 10]
          // recorded, 3 TO 5 and the single value 7 match, while 0 TO 5 does not because 0 < 1.
          found = (X_V1!.Obj as C_Var)!.F_Int_c >= (range_start.Obj as C_Var)!.F_Int_c;
          found = found && (X_V2!.Obj as C_Var)!.F_Int_c <= (X_A![index + 1].Obj as C_Var)!.F_Int_c;
          break;
        case C_Type.E_kind_type.STR: 
          // Strings are compared only with the recorded start, which is the same object as the end
          // for list values.
          found = (X_V1!.Obj as C_Var)!.F_Str_c.Equals((range_start.Obj as C_Var)!.F_Str_c);
          break;
        case C_Type.E_kind_type.BOOL: case C_Type.E_kind_type.ENUM: 
          // Compares object references, not values.
          found = X_V1 == range_start;
          break;
        case C_Type.E_kind_type.REAL: case C_Type.E_kind_type.CLASS: case C_Type.E_kind_type.STRUCTURE: 
          ((this.F_Parse!.Obj as C_Parser)!).M_Err("Internal error - strange CASE condition");
          break;
        }
        if (found) {
          r_M_check_duplicated_case = true;
          return r_M_check_duplicated_case;
        }
      }
    }
    // Reached only when no pair matched; for a single value X_V1 and X_V2 are the same object, so
    // it is added twice.
    X_A!.Add_obj_hard(X_V1);
    X_A!.Add_obj_hard(X_V2);
    } catch(System.OutOfMemoryException error) {
      AL4.AL4_system.Any_exception(error);
      if (AL4.AL4_system.Recursion_counter > 1) throw;
      return false;
    } finally {
      range_start.Ref_dec_hard();
    }
    return r_M_check_duplicated_case;
  }
  /// <summary>
  /// Compiles a DEBUG statement into X_Block, with F_Ignore set when X_Active is false. Debug-only
  /// imports are visible while its body compiles and are taken away afterwards.
  /// </summary>
  public virtual void M_compile_debug(AL4.DynAObj X_Block, bool X_Active) {
    if ((CNT_M_compile_debug = CNT_M_compile_debug + 1) == 0) {}
    AL4.Ref_obj current_class = C_Type.NoneObj_C_Type.hard_link;
    Iint import_count = 0;
    AL4.Ref_obj debug_import = C_Type.NoneObj_C_Type.hard_link;
    AL4.Ref_obj statement = C_Assign.NoneObj_C_Assign.hard_link;
    AL4.DynAObj block = new AL4.DynAObj(C_Statement.NoneObj_C_Statement.hard_link);
    AL4.Ref_obj item = C_Statement.NoneObj_C_Statement.hard_link;
    Iint import_index = 0;
    try {
    current_class = (M_comp(this.F_Parse).Obj as C_Compiler)!.F_Current_class.Obj.Assign_hard(current_class);
    // The import count before the debug imports are added; every import at or after this index is
    // removed at the end.
    import_count = (current_class.Obj as C_Type)!.F_Import_!.Count;
    Iint debug_count = (current_class.Obj as C_Type)!.F_Debug_import_!.Count;
    for(Iint debug_index = 0; debug_index < debug_count; debug_index++) {
      debug_import = (current_class.Obj as C_Type)!.F_Debug_import_![debug_index].Obj.Assign_hard(debug_import);
      // Adds each debug import weakly, skipping those already imported, so no import appears
      // twice.
      if (!((current_class.Obj as C_Type)!.F_Import_!.Contains(debug_import))) {
        ((current_class.Obj.write as C_Type)!).F_Import_!.Add_obj_weak(debug_import);
      }
    }
    // F_Compiling_debug stays true for the whole body and is restored even when compilation
    // throws.
    bool saved_debug = (this.F_Compiling_debug)!;
    try {
      this.F_Compiling_debug = true;
      ((this.F_Parse!.Obj as C_Parser)!).M_Warn("Debug code is not removed");
      // A missing colon only warns, and parsing goes on.
      if (!(((this.F_Parse!.Obj as C_Parser)!).M_Symbol(":"))) {
        ((this.F_Parse!.Obj as C_Parser)!).M_Warn("Waiting for ':' following DEBUG");
      }
      statement = C_Assign.New().Obj.Assign_hard(statement);
      statement.Ref_dec_hard();
      ((statement.Obj.write as C_Assign)!).F_Work = C_Statement.E_work.DEBUG;
      ((statement.Obj.write as C_Assign)!).F_Line = ((this.F_Parse!.Obj as C_Parser)!).F_Line;
      ((statement.Obj.write as C_Assign)!).F_Function_ = hard_link.Obj.Assign_weak(((statement.Obj as C_Assign)!.F_Function_));
      ((statement.Obj.write as C_Assign)!).F_Level = this.F_Current_level;
      ((statement.Obj.write as C_Assign)!).F_Ignore = !X_Active;
      ((statement.Obj as C_Assign)!).M__Construct();
      X_Block!.Add_obj_hard(statement);
      // A double quote right after the colon is taken as output text: M_compile_output compiles
      // it, and its statements enter the DEBUG body before the rest of the block.
      if (((this.F_Parse!.Obj as C_Parser)!).M_Next_char().Equals("\"" + "")) {
        ((this.F_Parse!.Obj as C_Parser)!).M_Warn("Supposing << just following DEBUG:");
        block.Clear();
        block.Clear();
        M_compile_output(block, true);
        // Each statement is linked weakly from the DEBUG body and held hard by the current
        // function's F_Keep_statements.
        for(Iint block_count = block.Count, block_index = 0; block_index < block_count; block_index++) {
          item = block[block_index].Obj.Assign_hard(item);
          ((statement.Obj.write as C_Assign)!).F_Block_!.Add_obj_weak(item);
          (((M_comp(this.F_Parse).Obj.write as C_Compiler)!.F_Current_fun.Obj.write as C_Fun)!).F_Keep_statements!.Add_obj_hard(item);
        }
        // Cleared so M_compile_block starts from an empty list and the output statements are not
        // added a second time.
        block.Clear();
      }
      if (((this.F_Parse!.Obj as C_Parser)!).M_End_of_line()) {
        ((this.F_Parse!.Obj as C_Parser)!).M_Fin();
      }
      // The main body follows, and its statements are distributed the same way.
      M_compile_block(block);
      for(Iint block_count = block.Count, block_index = 0; block_index < block_count; block_index++) {
        item = block[block_index].Obj.Assign_hard(item);
        ((statement.Obj.write as C_Assign)!).F_Block_!.Add_obj_weak(item);
        (((M_comp(this.F_Parse).Obj.write as C_Compiler)!.F_Current_fun.Obj.write as C_Fun)!).F_Keep_statements!.Add_obj_hard(item);
      }
      ((this.F_Parse!.Obj as C_Parser)!).M_Want_semicolon("ending DEBUG statement started at line " + AL4_system.Str((statement.Obj as C_Assign)!.F_Line + 1));
    } finally {
      this.F_Compiling_debug = saved_debug;
    }
    // Deletes from the end down to the saved count: 3 imports plus 2 debug imports gives 5, so
    // indexes 4 and then 3 are deleted. Imports appended while the body compiled are removed the
    // same way.
    Iint last_import = (current_class.Obj as C_Type)!.F_Import_.Count - 1;
    Iint first_removed = import_count;
    for(import_index = last_import; import_index >= first_removed; import_index--) {
      // The bounds check keeps Delete within the list's current length.
      if (import_index >= 0 && import_index < (current_class.Obj as C_Type)!.F_Import_.Count) (current_class.Obj as C_Type)!.F_Import_.Delete(import_index);
    }
    } catch(System.OutOfMemoryException error) {
      AL4.AL4_system.Any_exception(error);
      if (AL4.AL4_system.Recursion_counter > 1) throw;
      return;
    } finally {
      current_class.Ref_dec_hard();
      debug_import.Ref_dec_hard();
      statement.Ref_dec_hard();
      block.Release_objects_hard();
      item.Ref_dec_hard();
    }
  }
  /// <summary>
  /// Compiles "PUSH target [= value]: body;" into a PUSH statement that is added to X_Block and
  /// held in F_Nesting while the body compiles. The target may be a constant, variable, field or
  /// array element, or a call to a PUSH or SETTER method. A read-only field of a class the current
  /// class does not descend from is written through its setter.
  /// </summary>
  public virtual void M_compile_push(AL4.DynAObj X_Block) {
    if ((CNT_M_compile_push = CNT_M_compile_push + 1) == 0) {}
    AL4.Ref_obj target = C_Expr.NoneObj_C_Expr.hard_link;
    AL4.Ref_obj statement = C_Assign.NoneObj_C_Assign.hard_link;
    bool use_setter = false;
    bool is_array_item = false;
    bool saved_fixed = false;
    AL4.Ref_obj current_class = C_Type.NoneObj_C_Type.hard_link;
    AL4.DynAObj block = new AL4.DynAObj(C_Statement.NoneObj_C_Statement.hard_link);
    AL4.Ref_obj item = C_Statement.NoneObj_C_Statement.hard_link;
    try {
    // The target is parsed as a left side with F_Compiling_push set; both flags are restored by
    // nested finally blocks in reverse order.
    bool saved_left_side = (this.F_Left_side)!;
    try {
      this.F_Left_side = true;
      bool saved_push = (this.F_Compiling_push)!;
      try {
        this.F_Compiling_push = true;
        target = M_Expr().Obj.Assign_hard(target);
        statement = C_Assign.New().Obj.Assign_hard(statement);
        statement.Ref_dec_hard();
        ((statement.Obj.write as C_Assign)!).F_Work = C_Statement.E_work.PUSH;
        ((statement.Obj.write as C_Assign)!).F_Dest = target.Obj.Assign_hard(((((statement.Obj as C_Assign)!.F_Dest))));
        ((statement.Obj.write as C_Assign)!).F_Line = ((this.F_Parse!.Obj as C_Parser)!).F_Line;
        ((statement.Obj.write as C_Assign)!).F_Function_ = hard_link.Obj.Assign_weak(((statement.Obj as C_Assign)!.F_Function_));
        ((statement.Obj.write as C_Assign)!).F_Level = this.F_Current_level;
        ((statement.Obj as C_Assign)!).M__Construct();
        // A READ field declared in a type the current class does not descend from needs a setter;
        // without one an error is reported.
        if ((target.Obj as C_Expr)!.F_Operation == C_Expr.E_operation.FIELD && !((M_comp(this.F_Parse).Obj as C_Compiler)!.F_Current_class.Obj as C_Type)!.M_Is_descend((((target.Obj as C_Expr)!.F_Var_arg.Obj as C_Var)!.F_In_type_), M_comp(this.F_Parse)) && (((target.Obj as C_Expr)!.F_Var_arg.Obj as C_Var)!.F_Modifier)![C_Var.E_var_mod.READ]) {
          if (AL4_system.Is_none((((target.Obj as C_Expr)!.F_Var_arg.Obj as C_Var)!.F_Setter_method_))) {
            ((this.F_Parse!.Obj as C_Parser)!).M_Err("Assigning value to a read only field which has no setter: " + ((target.Obj as C_Expr)!.F_Var_arg.Obj as C_Var)!.M_Whole_name());
          } else {
            use_setter = true;
          }
        }
      } finally {
        this.F_Compiling_push = saved_push;
      }
    } finally {
      this.F_Left_side = saved_left_side;
    }
    // A call to a method marked PUSH or SETTER is accepted as a PUSH target. The paired pop
    // method of a PUSH method is counted as used and recorded once in both usage lists.
    if ((target.Obj as C_Expr)!.F_Operation == C_Expr.E_operation.FUN && ((((target.Obj as C_Expr)!.F_Fun_.Obj as C_Fun)!.F_Modifiers)![C_Fun.E_fun_mod.PUSH] || (((target.Obj as C_Expr)!.F_Fun_.Obj as C_Fun)!.F_Modifiers)![C_Fun.E_fun_mod.SETTER])) {
      // A pop method paired with the pushed method becomes used: its usage count rises, and it is
      // added once to the pushed method's F_Use_functions_ and once to this function's.
      if (!AL4_system.Is_none(((target.Obj as C_Expr)!.F_Fun_.Obj as C_Fun)!.F_Pop_method_)) {
        ((((target.Obj.write as C_Expr)!.F_Fun_.Obj.write as C_Fun)!.F_Pop_method_.Obj.write as C_Fun)!).F_Usage_count = (((target.Obj as C_Expr)!.F_Fun_.Obj as C_Fun)!.F_Pop_method_.Obj as C_Fun)!.F_Usage_count + 1;
        if (!((target.Obj as C_Expr)!.F_Fun_.Obj as C_Fun)!.F_Use_functions_!.Contains(((target.Obj as C_Expr)!.F_Fun_.Obj as C_Fun)!.F_Pop_method_)) {
          (((target.Obj.write as C_Expr)!.F_Fun_.Obj.write as C_Fun)!).F_Use_functions_!.Add_obj_weak(((target.Obj as C_Expr)!.F_Fun_.Obj as C_Fun)!.F_Pop_method_);
        }
        if (!this.F_Use_functions_!.Contains(((target.Obj as C_Expr)!.F_Fun_.Obj as C_Fun)!.F_Pop_method_)) {
          this.F_Use_functions_!.Add_obj_weak(((target.Obj as C_Expr)!.F_Fun_.Obj as C_Fun)!.F_Pop_method_);
        }
      }
    } else {
      // Any other target must be a constant, a variable, a field or an array element read.
      if (!new FixAInt(new int[]{C_Expr.E_operation.CONST, C_Expr.E_operation.VAR, C_Expr.E_operation.FIELD, C_Expr.E_operation.INDEX}).Contains((target.Obj as C_Expr)!.F_Operation)) {
        ((this.F_Parse!.Obj as C_Parser)!).M_Err("PUSHed value is not a variable or a method call");
      }
      // CLASS and STRUCTURE targets need their type imported; M_check_type_imported is given the
      // word PUSH.
      if (new FixAInt(new int[]{C_Type.E_kind_type.CLASS, C_Type.E_kind_type.STRUCTURE}).Contains(((target.Obj as C_Expr)!.M_Type_expr().Obj as C_Type)!.F_Kind)) {
        M_check_type_imported((target.Obj as C_Expr)!.M_Type_expr(), "PUSH");
      }
      // An optional "= value" becomes the source; M_extract_new_operations is given X_Block, which
      // the PUSH statement joins only later, so anything it adds there comes first.
      if (((this.F_Parse!.Obj as C_Parser)!).M_Symbol("=")) {
        ((statement.Obj.write as C_Assign)!).F_Source = M_Expr().Obj.Assign_hard(((statement.Obj as C_Assign)!.F_Source));
        this.F_All_expr!.Add_obj_hard(((statement.Obj as C_Assign)!.F_Source));
        M_extract_new_operations((statement.Obj as C_Assign)!.F_Source, X_Block, 0);
        C_Expr.M_Check_structure_clone_dismiss((statement.Obj as C_Assign)!.F_Source, this.F_Parse);
        M_Assign_check_compat(target, (statement.Obj as C_Assign)!.F_Source);
      }
      is_array_item = (target.Obj as C_Expr)!.F_Operation == C_Expr.E_operation.INDEX;
      // The array variable is marked fixed and temporarily fixed while the body compiles; its
      // earlier F_Is_fixed value is put back afterwards.
      if (is_array_item) {
        saved_fixed = ((((target.Obj as C_Expr)!.F_Arg1_.Obj as C_Expr)!.F_Var_arg.Obj as C_Var)!.F_Is_fixed);
        ((((target.Obj.write as C_Expr)!.F_Arg1_.Obj.write as C_Expr)!.F_Var_arg.Obj.write as C_Var)!).F_Is_fixed = is_array_item;
        ((((target.Obj.write as C_Expr)!.F_Arg1_.Obj.write as C_Expr)!.F_Var_arg.Obj.write as C_Var)!).F_Is_temp_fixed = true;
      }
      // The destination becomes a call to the setter, with the field's object as This and the
      // source as its argument; the source is then cleared to none, so the value travels only
      // through the call.
      if (use_setter) {
        ((statement.Obj.write as C_Assign)!).F_Dest = C_Expr.New().Obj.Assign_hard(((statement.Obj as C_Assign)!.F_Dest));
        (statement.Obj as C_Assign)!.F_Dest.Ref_dec_hard();
        (((statement.Obj.write as C_Assign)!.F_Dest.Obj.write as C_Expr)!).F_Operation = C_Expr.E_operation.FUN;
        (((statement.Obj.write as C_Assign)!.F_Dest.Obj.write as C_Expr)!).F_Fun_ = (((target.Obj as C_Expr)!.F_Var_arg.Obj as C_Var)!.F_Setter_method_).Obj.Assign_weak((((statement.Obj.write as C_Assign)!.F_Dest.Obj.write as C_Expr)!).F_Fun_);
        (((statement.Obj.write as C_Assign)!.F_Dest.Obj.write as C_Expr)!).F_This_ = (target.Obj as C_Expr)!.F_Arg1_.Obj.Assign_weak((((statement.Obj.write as C_Assign)!.F_Dest.Obj.write as C_Expr)!).F_This_);
        (((statement.Obj.write as C_Assign)!.F_Dest.Obj.write as C_Expr)!).F_Items_!.Add_obj_weak((statement.Obj as C_Assign)!.F_Source);
        // The setter's class is recorded once in the current class's F_Used_imports_.
        current_class = (M_comp(this.F_Parse).Obj as C_Compiler)!.F_Current_class.Obj.Assign_hard(current_class);
        if (!(current_class.Obj as C_Type)!.F_Used_imports_!.Contains((((statement.Obj as C_Assign)!.F_Dest.Obj as C_Expr)!.F_Fun_.Obj as C_Fun)!.M_Class())) {
          ((current_class.Obj.write as C_Type)!).F_Used_imports_!.Add_obj_weak((((statement.Obj as C_Assign)!.F_Dest.Obj as C_Expr)!.F_Fun_.Obj as C_Fun)!.M_Class());
        }
        ((statement.Obj.write as C_Assign)!).F_Source = C_Expr.NoneObj_C_Expr.hard_link.Obj.Assign_hard(((statement.Obj as C_Assign)!.F_Source));
        if (!this.F_Use_functions_!.Contains((((statement.Obj as C_Assign)!.F_Dest.Obj as C_Expr)!.F_Fun_))) this.F_Use_functions_!.Add_obj_weak((((statement.Obj as C_Assign)!.F_Dest.Obj as C_Expr)!.F_Fun_));
      }
    }
    // The statement stays in F_Nesting only while its body compiles and is removed after the
    // semicolon.
    X_Block!.Add_obj_hard(statement);
    this.F_Nesting!.Add_obj_hard(statement);
    ((this.F_Parse!.Obj as C_Parser)!).M_Wait(":");
    block.Clear();
    M_compile_block(block);
    // The body's statements are linked weakly from the PUSH statement and held hard by the current
    // function's F_Keep_statements.
    for(Iint block_count = block.Count, block_index = 0; block_index < block_count; block_index++) {
      item = block[block_index].Obj.Assign_hard(item);
      ((statement.Obj.write as C_Assign)!).F_Block_!.Add_obj_weak(item);
      (((M_comp(this.F_Parse).Obj.write as C_Compiler)!.F_Current_fun.Obj.write as C_Fun)!).F_Keep_statements!.Add_obj_hard(item);
    }
    ((this.F_Parse!.Obj as C_Parser)!).M_Want_semicolon("ending PUSH statement started at line " + AL4_system.Str((statement.Obj as C_Assign)!.F_Line + 1));
    // Restores the flags through F_Dest, which is still the target here: setter rewriting happens
    // only for FIELD targets, and this path only for INDEX ones.
    if (is_array_item) {
      (((((statement.Obj.write as C_Assign)!.F_Dest.Obj.write as C_Expr)!.F_Arg1_.Obj.write as C_Expr)!.F_Var_arg.Obj.write as C_Var)!).F_Is_fixed = saved_fixed;
      (((((statement.Obj.write as C_Assign)!.F_Dest.Obj.write as C_Expr)!.F_Arg1_.Obj.write as C_Expr)!.F_Var_arg.Obj.write as C_Var)!).F_Is_temp_fixed = false;
    }
    this.F_Nesting!.Remove(statement);
    } catch(System.OutOfMemoryException error) {
      AL4.AL4_system.Any_exception(error);
      if (AL4.AL4_system.Recursion_counter > 1) throw;
      return;
    } finally {
      // Releases this method's references; X_Block and F_Keep_statements keep their own.
      target.Ref_dec_hard();
      statement.Ref_dec_hard();
      current_class.Ref_dec_hard();
      block.Release_objects_hard();
      item.Ref_dec_hard();
    }
  }
}

}
#pragma warning restore 162, 219
