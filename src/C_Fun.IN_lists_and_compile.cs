/*
 * Evaluates IN-list tests on constant expressions while parsing, and compiles a function body
 * before running checks on the result. M_check_single_IN_list reads list text from the shared
 * parser F_Parse. The kind of X_P's type decides whether X_E's constant is compared with literals,
 * ranges, enum items, strings or named sets of constants, with help from the range,
 * constant-lookup and flag helpers. M_list_of_values and the byte and int readers only check list
 * syntax. M_Compile saves and restores the compiler's current class and the parser line around
 * M_compile_function. It then checks waiting-call groups, where the base-method call sits and
 * ambiguous returns, using the recursive block walkers that share AL4_system.Recursion_counter as
 * a depth guard.
 */
using System;
using AL4; 

namespace AL4_project {
  public partial class C_Fun: AL4_object {

     /// <summary>
     /// Returns whether X_E's constant matches the list that follows in the parser. The kind of
     /// X_P's type picks the list syntax, and X_Any makes integer matching use
     /// M_number_present_in_flags. After a match, parsing still goes on to the closing bracket, so
     /// the whole list is consumed.
     /// </summary>
     public virtual bool M_check_single_IN_list(Ref_obj X_P,Ref_obj X_E,bool X_Any) {
      CNT_M_check_single_IN_list++;
      bool result = false;
      DynAStr set_names = new DynAStr();
      Ref_obj set_type = C_Type.NoneObj_C_Type.hard_link;
      DynAObj sets = new DynAObj(C_Type.NoneObj_C_Type.hard_link);
      string set_name = "";
      double low = 0.0;
      double high = 0.0;
      double value = 0.0;
      int pos = 0;
      bool bool_value = false;
      int int_value = 0;
      Ref_obj int_const = C_Var.NoneObj_C_Var.hard_link;
      string enum_name = "";
      Ref_obj enum_item = C_Var.NoneObj_C_Var.hard_link;
      string str_value = "";
      try {
        int loop_ub;
        // Kinds 1, 6 and 3 also accept a braced form that names sets of constants instead of a
        // bracketed list of values.
        if (new FixAInt(new int[]{1,6,3}).Contains(((C_Type)((C_Var)X_P.Obj).F_Type_.Obj).F_Kind) && ((C_Parser)F_Parse.Obj).M_Symbol("{")) {
          set_names.Clear();
          M_collect_set_names(set_names);
          ((C_Parser)F_Parse.Obj).M_Wait("}");
          // By default the named sets are looked up in the current class.
          set_type = M_Class().Obj.Assign_hard(set_type);
          // A single name followed by a dot, as in {T}.{A, B}, names a type; the second braced
          // list then names sets inside that type.
          if (set_names.Count == 1 && ((C_Parser)F_Parse.Obj).M_Symbol(".")) {
            set_type = ((C_Type)M_Class().Obj).M_Find_type(set_names[0]).Obj.Assign_hard(set_type);
            set_names.Clear();
            ((C_Parser)F_Parse.Obj).M_Wait("{");
            M_collect_set_names(set_names);
            ((C_Parser)F_Parse.Obj).M_Wait("}");
            }
          sets.Clear();
          loop_ub = set_names.Count;
          for (int loop_i = 0; loop_i < loop_ub; loop_i++) {
            set_name = set_names[loop_i];
            // Set names already carry braces from M_collect_set_names, so they are passed
            // unchanged.
            sets.Add_obj_hard(((C_Type)set_type.Obj).M_Find_set_of_constants(set_name));
            }
          // The braced form needs no closing bracket, so the method returns here.
          result = M_check_const_in_sets(X_E,sets,X_Any);
          return result;
          }
        ((C_Parser)F_Parse.Obj).M_Wait("[");
        // For REAL the list is one inclusive range, low TO high. An integer constant is widened to
        // double first, so 3 against [2.5 TO 3] is true.
        if (((C_Type)((C_Var)X_P.Obj).F_Type_.Obj).F_Kind == C_Type.E_kind_type.REAL) {
          low = M_real_value();
          ((C_Parser)F_Parse.Obj).M_Wait("TO");
          high = M_real_value();
          if (((C_Type)((C_Var)((C_Expr)X_E.Obj).F_Var_arg.Obj).F_Type_.Obj).F_Kind == C_Type.E_kind_type.REAL) value = ((C_Var)((C_Expr)X_E.Obj).F_Var_arg.Obj).F_Real_c; else value = ((C_Var)((C_Expr)X_E.Obj).F_Var_arg.Obj).F_Int_c;
          result = value >= low && value <= high;
          ((C_Parser)F_Parse.Obj).M_Wait("]");
          return result;
          }
        // The bounds come from parser positions and only cap the number of passes. Each pass reads
        // one item, and the loop ends at the first item not followed by a comma.
        int loop_ub2 = ((C_Parser)F_Parse.Obj).F_Pos;
        int loop_ub3 = ((C_Parser)F_Parse.Obj).M_Last();
        bool range_checked = false;
        pos = loop_ub2;
        for (;pos <= loop_ub3;pos++) {
          // Matches are ORed into result, so a later item never clears an earlier match.
          switch (((C_Type)((C_Var)X_P.Obj).F_Type_.Obj).F_Kind) {
            case 0: 
              if (((C_Parser)F_Parse.Obj).M_Symbol("TRUE")) bool_value = true; else {
                ((C_Parser)F_Parse.Obj).M_Wait("FALSE");
                bool_value = false;
                }
              if (((C_Var)((C_Expr)X_E.Obj).F_Var_arg.Obj).F_Bool_c == bool_value) result = true; 
              break;
            case 1: 
            case 6: 
              ((C_Parser)F_Parse.Obj).M_Skip_sp();
              // An item starting with a sign or a digit is read as a literal; anything else is a
              // constant reference resolved by M_find_int_const.
              if ("-+0123456789".Contains(((C_Parser)F_Parse.Obj).M_Next_char())) {
                int_value = ((C_Parser)F_Parse.Obj).M_Integer();
                }
              else {
                int_const = M_find_int_const().Obj.Assign_hard(int_const);
                int_value = ((C_Var)int_const.Obj).F_Int_c;
                }
              // An item followed by TO is a range checked by M_check_int_range, and range_checked
              // then ends the list. For [1, 3 TO 5] with constant 4: item 1 fails, 3 TO 5
              // succeeds, and the result is true.
              if (((C_Parser)F_Parse.Obj).M_Symbol("TO")) {
                result = result|| M_check_int_range(int_value,((C_Var)((C_Expr)X_E.Obj).F_Var_arg.Obj).F_Int_c);
                range_checked = true;
                break;
                }
              // Without X_Any this is plain equality; with X_Any the value is searched among the
              // flag operands of X_E.
              if (!X_Any && int_value == ((C_Var)((C_Expr)X_E.Obj).F_Var_arg.Obj).F_Int_c) result = true; 
              if (X_Any && M_number_present_in_flags(int_value,X_E)) result = true; 
              break;
            case 4: 
              ((C_Parser)F_Parse.Obj).M_Wait("'");
              // Enum item names are looked up with their surrounding quotes included.
              enum_name = "'" + ((C_Parser)F_Parse.Obj).M_Ident() + "'";
              ((C_Parser)F_Parse.Obj).M_Wait("'");
              enum_item = ((C_Type)((C_Var)X_P.Obj).F_Type_.Obj).M_Find_enum_item(enum_name).Obj.Assign_hard(enum_item);
              if (((C_Var)((C_Expr)X_E.Obj).F_Var_arg.Obj).F_Int_c == ((C_Var)enum_item.Obj).F_Int_c) result = true; 
              break;
            case 3: 
              // The string is read by M_Scan_string_const with argument 10 and compared by
              // case-sensitive Equals.
              str_value = M_Scan_string_const(10);
              if (str_value.Equals(((C_Var)((C_Expr)X_E.Obj).F_Var_arg.Obj).F_Str_c)) result = true; 
              break;
            // Kinds 2, 5 and 7 are reported as not usable with IN.
            case 2: 
            case 5: 
            case 7: 
              ((C_Parser)F_Parse.Obj).M_Err("Parameter of type kind " + C_Type.Names_E_kind_type[((C_Type)((C_Var)X_P.Obj).F_Type_.Obj).F_Kind] + " is not applicable for IN operation"); 
              break;
            }
          // The list ends after a range, or when no comma follows the item.
          if (range_checked || !((C_Parser)F_Parse.Obj).M_Symbol(",")) break;
          }
        ((C_Parser)F_Parse.Obj).M_Wait("]");
        return result;
        } catch (OutOfMemoryException e) {
        // The out-of-memory error is reported and rethrown while the recursion counter is above 1;
        // otherwise the method returns false.
        AL4_system.Any_exception(e);
        if (AL4_system.Recursion_counter > 1) throw;
        return false;
        }
       finally {
        // Every Ref_obj local held through Assign_hard is released here, whichever path returned.
        set_names.Dispose();
        set_type.Ref_dec_hard();
        sets.Release_objects_hard();
        int_const.Ref_dec_hard();
        enum_item.Ref_dec_hard();
        }
      }

     /// <summary>
     /// Reads one bound of a REAL range: text after the 0x check goes to M_Integer, any other text
     /// to M_Real_number.
     /// </summary>
     public virtual double M_real_value() {
      CNT_M_real_value++;
      double result = 0.0;
      if (((C_Parser)F_Parse.Obj).M_Next_symbol("0x")) {
        result = ((C_Parser)F_Parse.Obj).M_Integer();
        return result;
        }
      result = ((C_Parser)F_Parse.Obj).M_Real_number();
      return result;
      }

     /// <summary>
     /// Returns true at the first item of any set whose integer value equals X_E's constant, or,
     /// with X_Any, appears among X_E's flag operands. An empty set list gives false.
     /// </summary>
     public static bool M_check_const_in_sets(Ref_obj X_E,DynAObj X_Sets_of_const,bool X_Any) {
      CNT_M_check_const_in_sets++;
      bool result = false;
      Ref_obj set_type = C_Type.NoneObj_C_Type.hard_link;
      Ref_obj item = C_Var.NoneObj_C_Var.hard_link;
      int item_value = 0;
      try {
        int loop_ub = X_Sets_of_const.Count;
        for (int loop_i = 0; loop_i < loop_ub; loop_i++) {
          set_type = X_Sets_of_const[loop_i].Obj.Assign_hard(set_type);
          int loop_ub2 = ((C_Type)set_type.Obj).F_Items.Count;
          for (int loop_i2 = 0; loop_i2 < loop_ub2; loop_i2++) {
            item = ((C_Type)set_type.Obj).F_Items[loop_i2].Obj.Assign_hard(item);
            item_value = ((C_Var)item.Obj).F_Int_c;
            if (!X_Any && item_value == ((C_Var)((C_Expr)X_E.Obj).F_Var_arg.Obj).F_Int_c) {
              result = true;
              return result;
              }
            if (X_Any && M_number_present_in_flags(item_value,X_E)) {
              result = true;
              return result;
              }
            }
          }
        return result;
        }
       finally {
        set_type.Ref_dec_hard();
        item.Ref_dec_hard();
        }
      }

     /// <summary>
     /// Appends each comma-separated identifier wrapped in braces, the form M_Find_type lookups use
     /// here. It stops at the first identifier not followed by a comma.
     /// </summary>
     public virtual void M_collect_set_names(DynAStr X_Set_names) {
      CNT_M_collect_set_names++;
      int pos = 0;
      try {
        int loop_ub = ((C_Parser)F_Parse.Obj).F_Pos;
        int loop_ub2 = ((C_Parser)F_Parse.Obj).M_Last();
        pos = loop_ub;
        for (;pos<= loop_ub2;pos++) {
          X_Set_names.Add("{" + ((C_Parser)F_Parse.Obj).M_Ident() + "}");
          if (!((C_Parser)F_Parse.Obj).M_Symbol(",")) break;
          }
        } catch (OutOfMemoryException e) {
        AL4_system.Any_exception(e);
        if (AL4_system.Recursion_counter > 1) throw;
        return;
        }
      }

     /// <summary>
     /// Reads the upper bound after TO, either a literal or a constant, and tests X_N1 &lt;= X_C
     /// &lt;= high inclusively. For 3 TO 7, X_C 5 gives true and 8 gives false; a reversed range
     /// such as 7 TO 3 matches nothing.
     /// </summary>
     public virtual bool M_check_int_range(int X_N1,int X_C) {
      CNT_M_check_int_range++;
      bool result = false;
      int high = 0;
      Ref_obj int_const = C_Var.NoneObj_C_Var.hard_link;
      try {
        if ("-+0123456789".Contains(((C_Parser)F_Parse.Obj).M_Next_char())) {
          high = ((C_Parser)F_Parse.Obj).M_Integer();
          }
        else {
          int_const = M_find_int_const().Obj.Assign_hard(int_const);
          high = ((C_Var)int_const.Obj).F_Int_c;
          }
        result = X_C >= X_N1 && X_C <= high;
        return result;
        }
       finally {
        int_const.Ref_dec_hard();
        }
      }

     /// <summary>
     /// Walks X_E. A CONST node matches when its integer equals X_N; a BINARY node with sign 6
     /// matches when either operand does, so a chain of such nodes is searched leaf by leaf. Any
     /// other node gives false.
     /// </summary>
     public static bool M_number_present_in_flags(int X_N,Ref_obj X_E) {
      CNT_M_number_present_in_flags++;
      // Nesting deeper than 128 throws TooDeepRecursionException, which the calling frame catches.
      if (AL4_system.Recursion_counter>128) throw new TooDeepRecursionException();
      AL4_system.Recursion_counter++;
      bool result = false;
      try {
        if (((C_Expr)X_E.Obj).F_Operation == C_Expr.E_operation.CONST) {
          result = X_N == ((C_Var)((C_Expr)X_E.Obj).F_Var_arg.Obj).F_Int_c;
          return result;
          }
        if (((C_Expr)X_E.Obj).F_Operation == C_Expr.E_operation.BINARY) {
          result = ((C_Expr)X_E.Obj).F_Sign == 6;
          if (result) {
            result = M_number_present_in_flags(X_N,((C_Expr)X_E.Obj).F_Arg1_);
            result = result|| M_number_present_in_flags(X_N,((C_Expr)X_E.Obj).F_Arg2_);
            }
          }
        return result;
        } catch (TooDeepRecursionException e) {
        AL4_system.Any_exception(e);
        // Rethrown while an enclosing frame still counts toward the depth, so only a frame at
        // counter 1 reports and returns false.
        if (AL4_system.Recursion_counter > 1) throw;
        return false;
        }
       finally {
        AL4_system.Recursion_counter--;
        }
      }

     /// <summary>
     /// Parses a constant reference. {Type}.Name is searched in that type with flag false; a bare
     /// Name is searched from the current class with flag true. The found link is returned, and it
     /// may be None.
     /// </summary>
     public virtual Ref_obj M_find_int_const() {
      CNT_M_find_int_const++;
      Ref_obj result = C_Var.NoneObj_C_Var.hard_link;
      string type_name = "";
      Ref_obj const_type = C_Type.NoneObj_C_Type.hard_link;
      string const_name = "";
      try {
        if (((C_Parser)F_Parse.Obj).M_Symbol("{")) {
          type_name = "{" + ((C_Parser)F_Parse.Obj).M_Ident() + "}";
          ((C_Parser)F_Parse.Obj).M_Wait("}");
          const_type = ((C_Type)M_Class().Obj).M_Find_type(type_name).Obj.Assign_hard(const_type);
          ((C_Parser)F_Parse.Obj).M_Wait(".");
          const_name = ((C_Parser)F_Parse.Obj).M_Ident();
          result = ((C_Type)const_type.Obj).M_Search_const(const_name,false).Obj.Assign_hard(result);
          }
        else {
          const_name = ((C_Parser)F_Parse.Obj).M_Ident();
          result = ((C_Type)M_Class().Obj).M_Search_const(const_name,true).Obj.Assign_hard(result);
          }
        // The not-defined error is reported at line F_line_restr, and the parser line is restored
        // afterwards.
        if (AL4_system.Is_none(result)) {
          int saved_Line = ((C_Parser)F_Parse.Obj).F_Line;
          try {
            ((C_Parser)F_Parse.Obj.write).F_Line = F_line_restr;
            if (!type_name.Equals("")) ((C_Parser)F_Parse.Obj).M_Err("Constant " + type_name + "." + const_name + " is not defined"); else ((C_Parser)F_Parse.Obj).M_Err("Constant " + const_name + " is not defined"); 
            } finally {
            ((C_Parser)F_Parse.Obj.write).F_Line = saved_Line;
            }
          }
        return result;
        }
       finally {
        const_type.Ref_dec_hard();
        }
      }

     /// <summary>
     /// Checks the syntax of a value list for the type named X_T and discards the values. Type
     /// names not in the switch fall to the default branch, which expects a quoted identifier.
     /// </summary>
     public virtual void M_list_of_values(string X_T,bool X_Flags) {
      CNT_M_list_of_values++;
      int item_no = 0;
      int pos = 0;
      item_no = 0;
      int loop_ub = ((C_Parser)F_Parse.Obj).F_Pos;
      int loop_ub2 = ((C_Parser)F_Parse.Obj).M_Last();
      pos = loop_ub;
      for (;pos<= loop_ub2;pos++) {
        item_no++;
        int J = -1;
        switch (X_T) {
          case "BOOL": J = 0; break;
          case "BOOLEAN": J = 0; break;
          case "BYTE": J = 1; break;
          case "INT": J = 2; break;
          case "INTEGER": J = 2; break;
          case "STR": J = 3; break;
          case "STRING": J = 3; break;
          }
        switch (J) {
          case 0: 
            if (!((C_Parser)F_Parse.Obj).M_Symbol("TRUE")) ((C_Parser)F_Parse.Obj).M_Wait("FALSE"); 
            break;
          case 1: 
            M_waiting_byte();
            // Only the first item may start a range; after its upper bound the list ends without
            // reading a comma.
            if (item_no == 1 && ((C_Parser)F_Parse.Obj).M_Symbol("TO")) {
              M_waiting_byte();
              return;
              }
            break;
          case 2: 
            M_waiting_int();
            if (item_no == 1 && ((C_Parser)F_Parse.Obj).M_Symbol("TO")) {
              M_waiting_int();
              return;
              }
            break;
          case 3: 
            M_Scan_string_const(11);
            break;
          default:
            ((C_Parser)F_Parse.Obj).M_Wait("'");
            ((C_Parser)F_Parse.Obj).M_Ident();
            ((C_Parser)F_Parse.Obj).M_Wait("'");
            break;
          }
        // The list ends at the first item not followed by a comma.
        if (!((C_Parser)F_Parse.Obj).M_Symbol(",")) return;
        }
      }

     /// <summary>
     /// Byte values must lie within 0 to 255 inclusive, so -1 or 256 is reported out of bounds.
     /// </summary>
     public virtual void M_waiting_byte() {
      CNT_M_waiting_byte++;
      int value = 0;
      value = ((C_Parser)F_Parse.Obj).M_Number();
      if (value<0 || value>255) ((C_Parser)F_Parse.Obj).M_Err("Value " + AL4_system.Str(value) + " is out of bounds"); 
      }

     /// <summary>
     /// Accepts an integer literal, or a constant name that may carry a {Type}. prefix; the braced
     /// type is looked up before the name is read, and no value is returned.
     /// </summary>
     public virtual void M_waiting_int() {
      CNT_M_waiting_int++;
      string type_name = "";
      ((C_Parser)F_Parse.Obj).M_Skip_sp();
      if ("-+0123456789".Contains(((C_Parser)F_Parse.Obj).M_Next_char())) {
        ((C_Parser)F_Parse.Obj).M_Integer();
        }
      else {
        if (((C_Parser)F_Parse.Obj).M_Symbol("{")) {
          type_name = "{" + ((C_Parser)F_Parse.Obj).M_Ident() + "}";
          ((C_Parser)F_Parse.Obj).M_Wait("}");
          ((C_Type)M_Class().Obj).M_Find_type(type_name);
          ((C_Parser)F_Parse.Obj).M_Wait(".");
          }
        ((C_Parser)F_Parse.Obj).M_Ident();
        }
      }

     /// <summary>
     /// Compiles this function's body with M_compile_function, then runs the checks that need the
     /// finished block; a function with a nonempty F_Overloaded_ is skipped.
     /// </summary>
     public virtual void M_Compile() {
      CNT_M_Compile++;
      int idx = 0;
      Ref_obj comp = C_Compiler.NoneObj_C_Compiler.hard_link;
      Ref_obj cls = C_Type.NoneObj_C_Type.hard_link;
      string wait_name = "";
      string dep = "";
      string dep_type_name = "";
      Ref_obj dep_type = C_Type.NoneObj_C_Type.hard_link;
      string dep_fun_name = "";
      Ref_obj dep_fun = NoneObj_C_Fun.hard_link;
      int import_count = 0;
      Ref_obj debug_import = C_Type.NoneObj_C_Type.hard_link;
      Ref_obj waiting = NoneObj_C_Fun.hard_link;
      int waiting_line = 0;
      string waiting_list = "";
      try {
        if (F_Overloaded_.Count>0) return;
        F_Block.Clear();
        F_all_id.Clear();
        F_Last_expr = C_Expr.NoneObj_C_Expr.hard_link.Obj.Assign_hard(F_Last_expr);
        F_Last_fun_ = NoneObj_C_Fun.hard_link.Obj.Assign_weak(F_Last_fun_);
        // Removes locals that are not parameters and have F_Line -1 before compiling. Walking
        // backward keeps the indexes still to visit valid after Delete.
        for (idx=F_Local_var.Count-1;idx>= 0;idx--) {
          if (((C_Var)F_Local_var[idx].Obj).F_Is_param) continue;
          if (((C_Var)F_Local_var[idx].Obj).F_Line == -1) {
            if (idx >= 0 && idx < F_Local_var.Count) F_Local_var.Delete(idx);
            }
          }
        comp = M_comp(F_Parse).Obj.Assign_hard(comp);
        // The compiler's current class is swapped to this function's class and restored in the
        // finally block, even on error.
        Ref_obj saved_Current_class = ((C_Compiler)comp.Obj).F_Current_class;
        try {
          ((C_Compiler)comp.Obj.write).F_Current_class = M_Class().Obj.Assign_hard(((C_Compiler)comp.Obj.write).F_Current_class);
          int saved_Line = ((C_Parser)F_Parse.Obj).F_Line;
          try {
            ((C_Parser)F_Parse.Obj.write).F_Line = F_Line_start;
            cls = ((C_Compiler)M_comp(F_Parse).Obj).F_Current_class.Obj.Assign_hard(cls);
            if (((C_Compiler)comp.Obj).F_Verbose2) Console.Write("compiling fun: " + ((C_Type)cls.Obj).F_Names[0] + "." + M_Whole_name() + ", Line_start = " + AL4_system.Str(F_Line_start) + ", Line_end = " + AL4_system.Str(F_Line_end) + ", Total_fn = " + AL4_system.Str(F_Total_fn) + "\r\n"); 
            // Each awaited function name is resolved in the class before compiling.
            int loop_ub = F_Wait_names_f.Count;
            for (int loop_i = 0; loop_i < loop_ub; loop_i++) {
              wait_name = F_Wait_names_f[loop_i];
              ((C_Type)M_Class().Obj).M_Find_fun(wait_name,true);
              }
            loop_ub = F_Depends.Count;
            for (int loop_i = 0; loop_i < loop_ub; loop_i++) {
              dep = F_Depends[loop_i];
              // Only qualified names of the form Type.fun are checked. The type part is resolved,
              // the function is looked up in it, and an error is reported when the function found
              // belongs to another class.
              if (!dep.Contains(".")) continue;
              dep_type_name = AL4_system.Substring(dep,0,AL4_system.Find_str(dep,".")-1);
              dep_type = ((C_Type)M_Class().Obj).M_Find_type(dep_type_name).Obj.Assign_hard(dep_type);
              dep_fun_name = AL4_system.Substring(dep,AL4_system.Find_str(dep,".")+1,dep.Length-1);
              dep_fun = ((C_Type)dep_type.Obj).M_Find_fun(dep_fun_name,true).Obj.Assign_hard(dep_fun);
              if (!object.ReferenceEquals(((C_Fun)dep_fun.Obj).M_Class(),dep_type)) ((C_Parser)F_Parse.Obj).M_Err("Function is located not in the class specified: " + ((C_Type)((C_Fun)dep_fun.Obj).M_Class().Obj).F_Names[0] + "." + ((C_Fun)dep_fun.Obj).M_Whole_name()); 
              }
            // The import count is recorded so that debug imports added for a DEBUG function can be
            // removed afterwards.
            import_count = ((C_Type)cls.Obj).F_Import_.Count;
            if (F_Modifiers[C_Fun.E_fun_mod.DEBUG]) {
              loop_ub = ((C_Type)cls.Obj).F_Debug_import_.Count;
              for (int loop_i = 0; loop_i < loop_ub; loop_i++) {
                debug_import = ((C_Type)cls.Obj).F_Debug_import_[loop_i].Obj.Assign_hard(debug_import);
                ((C_Type)cls.Obj.write).F_Import_.Add_obj_weak(debug_import); 
                }
              }
            M_compile_function();
            // Deletes every import added after import_count, walking backward, so the class's
            // import list returns to its earlier length.
            for (idx=((C_Type)cls.Obj).F_Import_.Count-1;idx>= import_count;idx--) {
              if (idx >= 0 && idx < ((C_Type)cls.Obj).F_Import_.Count) ((C_Type)cls.Obj).F_Import_.Delete(idx); 
              }
            // F_Waiting_ holds groups separated by None entries. A None followed by a function
            // starts a group whose names run to the next None, and its line comes from
            // F_Lines_waiting at the None's index. Any such group still present is reported.
            loop_ub = F_Waiting_.Count;
            for (int loop_i = 0; loop_i < loop_ub; loop_i++) {
              waiting = F_Waiting_[loop_i].Obj.Assign_hard(waiting);
              if (AL4_system.Is_none(waiting) && !AL4_system.Is_none(F_Waiting_[loop_i+1])) {
                waiting_line = F_Lines_waiting[loop_i];
                waiting_list = "";
                int loop_ub3 = F_Waiting_.Count-1;
                for (idx = loop_i+1; idx <= loop_ub3; idx++) {
                  if (AL4_system.Is_none(F_Waiting_[idx])) break;
                  waiting_list = waiting_list + ((C_Fun)F_Waiting_[idx].Obj).M_Whole_name() + ", "; 
                  }
                // The trailing separator is cut, and the message is singular when no comma
                // remains.
                waiting_list = AL4_system.Substring(waiting_list,0,waiting_list.Length-1-2);
                if (waiting_list.Contains(",")) ((C_Parser)F_Parse.Obj).M_Err("It was waiting for call of a function from list: " + waiting_list + " in the " + M_Whole_name() + " (from line " + AL4_system.Str(waiting_line) + ")"); else ((C_Parser)F_Parse.Obj).M_Err("It was waiting for call of the function " + waiting_list + " in the " + M_Whole_name() + " (from line " + AL4_system.Str(waiting_line) + ")"); 
                }
              }
            F_Waiting_.Clear();
            F_Lines_waiting.Clear();
            // If there is an ancestor and the body calls it somewhere, but the first statement is
            // not an assignment whose destination calls F_Ancestor_, the body may not contain
            // return statements.
            if (!AL4_system.Is_none(F_Ancestor_) && M_calls_base_method(F_Block) && (((C_Statement)F_Block[0].Obj).F_Work != C_Statement.E_work.ASSIGN || ((C_Expr)((C_Assign)AL4_system.As_obj(F_Block[0],C_Assign.NoneObj_C_Assign.hard_link).Obj).F_Dest.Obj).F_Operation != C_Expr.E_operation.FUN || !object.ReferenceEquals(((C_Expr)((C_Assign)AL4_system.As_obj(F_Block[0],C_Assign.NoneObj_C_Assign.hard_link).Obj).F_Dest.Obj).F_Fun_,F_Ancestor_))) {
              if (M_return_statements_present(F_Block)) ((C_Parser)F_Parse.Obj).M_Err("Method calling its ancestor method not in the first statement, can not use return statements ==> in its body"); 
              }
            // The ambiguous-return check starts on the top block in ending position and is skipped
            // for NATIVE functions.
            if (!F_Modifiers[C_Fun.E_fun_mod.NATIVE]) M_check_ambiguous_ret(false,F_Block,true); 
            if (((C_Compiler)comp.Obj).F_Verbose2) Console.Write("end compiling: " + ((C_Type)cls.Obj).F_Names[0] + "." + M_Whole_name() + "\r\n"); 
            } finally {
            ((C_Parser)F_Parse.Obj.write).F_Line = saved_Line;
            }
          } finally {
          ((C_Compiler)comp.Obj.write).F_Current_class = saved_Current_class.Obj.Assign_hard(((C_Compiler)comp.Obj).F_Current_class);
          }
        } catch (OutOfMemoryException e) {
        // Same out-of-memory handling as above: report, then rethrow while the counter is above 1.
        AL4_system.Any_exception(e);
        if (AL4_system.Recursion_counter > 1) throw;
        return;
        }
       finally {
        comp.Ref_dec_hard();
        cls.Ref_dec_hard();
        dep_type.Ref_dec_hard();
        dep_fun.Ref_dec_hard();
        debug_import.Ref_dec_hard();
        waiting.Ref_dec_hard();
        }
      }

     /// <summary>
     /// Walks the ending path of a block. Every RETURN in the block is reported as ambiguous at its
     /// own line, then the check goes down into the last statement's block, in case mode when that
     /// statement is CASE.
     /// </summary>
     public virtual void M_check_ambiguous_ret(bool X_Is_case,DynAObj X_B,bool X_Ending) {
      CNT_M_check_ambiguous_ret++;
      if (AL4_system.Recursion_counter>128) throw new TooDeepRecursionException();
      AL4_system.Recursion_counter++;
      Ref_obj statement = C_Statement.NoneObj_C_Statement.hard_link;
      try {
        // Nothing is checked outside an ending position or in an empty block.
        if (!X_Ending || X_B.Count == 0) return;
        int loop_ub;
        int loop_i;
        if (X_Is_case) {
          loop_ub = X_B.Count;
          loop_i = 0;
          for (; loop_i < loop_ub; loop_i++) {
            statement = X_B[loop_i].Obj.Assign_hard(statement);
            // In case mode each statement is a branch, and its block is checked unless the branch
            // has work 9 or 14 with a nonempty block.
            if (!(new FixAInt(new int[]{9,14}).Contains(((C_Statement)statement.Obj).F_Work) && ((C_Statement)statement.Obj).F_Block_.Count>0)) M_check_ambiguous_ret(false,((C_Statement)statement.Obj).F_Block_,true); 
            }
          return;
          }
        loop_ub = X_B.Count;
        loop_i = 0;
        for (; loop_i < loop_ub; loop_i++) {
          statement = X_B[loop_i].Obj.Assign_hard(statement);
          if (((C_Statement)statement.Obj).F_Work == C_Statement.E_work.RETURN && X_Ending) {
            // The parser line is moved to the statement so the error points at it, then restored.
            int saved_Line = ((C_Parser)F_Parse.Obj).F_Line;
            try {
              ((C_Parser)F_Parse.Obj.write).F_Line = ((C_Statement)statement.Obj).F_Line;
              ((C_Parser)F_Parse.Obj).M_Err("Ambiguous ==> statement");
              } finally {
              ((C_Parser)F_Parse.Obj.write).F_Line = saved_Line;
              }
            }
          }
        // A last statement of work 9 or 14 stops the descent.
        if (new FixAInt(new int[]{9,14}).Contains(((C_Statement)X_B[X_B.Count-1].Obj).F_Work)) return;
        M_check_ambiguous_ret(((C_Statement)X_B[X_B.Count-1].Obj).F_Work == C_Statement.E_work.CASE,((C_Statement)X_B[X_B.Count-1].Obj).F_Block_,true);
        } catch (TooDeepRecursionException e) {
        AL4_system.Any_exception(e);
        if (AL4_system.Recursion_counter > 1) throw;
        return;
        }
       finally {
        AL4_system.Recursion_counter--;
        statement.Ref_dec_hard();
        }
      }

     /// <summary>
     /// Searches statements and nested blocks depth-first for an assignment whose destination is a
     /// FUN expression calling F_Ancestor_, and returns true at the first hit.
     /// </summary>
     public virtual bool M_calls_base_method(DynAObj X_St) {
      CNT_M_calls_base_method++;
      if (AL4_system.Recursion_counter>128) throw new TooDeepRecursionException();
      AL4_system.Recursion_counter++;
      bool result = false;
      Ref_obj statement = C_Statement.NoneObj_C_Statement.hard_link;
      try {
        int loop_ub = X_St.Count;
        for (int loop_i = 0; loop_i < loop_ub; loop_i++) {
          statement = X_St[loop_i].Obj.Assign_hard(statement);
          if (((C_Statement)statement.Obj).F_Work == C_Statement.E_work.ASSIGN && ((C_Expr)((C_Assign)AL4_system.As_obj(statement,C_Assign.NoneObj_C_Assign.hard_link).Obj).F_Dest.Obj).F_Operation == C_Expr.E_operation.FUN && object.ReferenceEquals(((C_Expr)((C_Assign)AL4_system.As_obj(statement,C_Assign.NoneObj_C_Assign.hard_link).Obj).F_Dest.Obj).F_Fun_,F_Ancestor_)) {
            result = true;
            return result;
            }
          if (((C_Statement)statement.Obj).F_Block_.Count>0) {
            // Returns as soon as a nested block contains the call; otherwise the scan of this
            // level goes on.
            result = M_calls_base_method(((C_Statement)statement.Obj).F_Block_);
            if (result) {
              return result;
              }
            }
          }
        return result;
        } catch (TooDeepRecursionException e) {
        AL4_system.Any_exception(e);
        if (AL4_system.Recursion_counter > 1) throw;
        return false;
        }
       finally {
        AL4_system.Recursion_counter--;
        statement.Ref_dec_hard();
        }
      }
   }
  }
