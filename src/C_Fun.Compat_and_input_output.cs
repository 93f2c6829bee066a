/*
 * Checks type compatibility for binary operations, assignments and appends, and compiles chains of
 * '<<' output and '>>' input items into statements of a block. M_binary builds a binary expression
 * node and either validates its operand kinds by operator code or turns it into a call of an
 * operator function. The assignment and append checks move the shared parser position to the right
 * operand so that error text quotes it, and restore it in finally blocks. M_Check_compat holds the
 * rule set shared by the assignment, append and variable checks. Output compilation can hand off
 * to input compilation, and both hand off to return compilation on '==>'.
 */
using AL4;
using static AL4.AL4_system;

namespace AL4_project
{
  public partial class C_Fun : AL4_object
  {

    /// <summary>
    /// Checks a statement whose right side X_R creates a new object, after recording the created
    /// type once in F_Classes_created_. When F_In_init is 0 and a ',' follows, an owner clause is
    /// compiled, and an error is flagged if X_R still has no owner while both its F_Array_ and the
    /// left side pass M_is_local_var_only. Otherwise the left variable's name and the new object's
    /// kind decide. X_Pos_r is the right side's parser position, used only to place weak-field
    /// errors.
    /// </summary>
    public virtual void M_right_side_is_new_object( Ref_obj X_Left, Ref_obj X_R, int X_Pos_r)
    {
      // Counts calls; every method here starts by bumping its own CNT_ counter.
      ++ CNT_M_right_side_is_new_object;
      if (CNT_M_right_side_is_new_object == 0) {};
      // Set by either path below; the single report at the end turns it into one error unless the
      // temp-word rule excuses the variable.
      bool L_Detect_err = false;

      try
      {
        // The Contains test keeps the weak list F_Classes_created_ free of duplicates.
        if (! F_Classes_created_.Contains(((C_Expr) X_R.Obj).M_Type_expr()))
        {
          F_Classes_created_.Add_obj_weak(((C_Expr) X_R.Obj).M_Type_expr());
        }
        // M_Symbol(",") is tried only when F_In_init is 0, because && stops early; during
        // initialisation the else branch runs even if a comma follows.
        if (((C_Compiler) M_comp(F_Parse).Obj).F_In_init == 0 && ((C_Parser) F_Parse.Obj).M_Symbol(","))
        {
          // The owner clause is compiled into X_R, whose F_Owned_ is inspected right after.
          M_compile_owner(X_R, F_Parse);
          if (Is_none(((C_Expr) X_R.Obj).F_Owned_))
                {
            if (M_is_local_var_only(((C_Expr) X_R.Obj).F_Array_))
            {
              if (M_is_local_var_only(X_Left))
              {
                L_Detect_err = true;
              }
            }
          }
        }
        else
        {
          // Tests whether Single_symbol, given the left variable's last name and index Length - 1,
          // yields "_"; such a left side gets one of three errors below, reported with the parser
          // at X_Pos_r.
          if (Single_symbol(((C_Var) ((C_Expr) X_Left.Obj).F_Var_arg.Obj).F_Names[((C_Var) ((C_Expr) X_Left.Obj).F_Var_arg.Obj).F_Names.Count - 1], ((C_Var) ((C_Expr) X_Left.Obj).F_Var_arg.Obj).F_Names[((C_Var) ((C_Expr) X_Left.Obj).F_Var_arg.Obj).F_Names.Count - 1].Length - 1).Equals("_"))
          {
            // Saved so the finally block puts the parser back once the error text has been built
            // from X_Pos_r.
            int L_save_pos = ((C_Parser) F_Parse.Obj).F_Pos;


            try
            {
              ((C_Parser) F_Parse.Obj.write).F_Pos = X_Pos_r;
              // A structure gets its own message; otherwise F_assign_verb picks the assign or
              // append wording, both quoting the field name and the next source text from
              // M_Next20.
              if (((C_Type) ((C_Expr) X_R.Obj).M_Type_expr().Obj).F_Kind == C_Type.E_kind_type.STRUCTURE)
              {
                ((C_Parser) F_Parse.Obj).M_Err("Assigning a structure to a weak reference variable");
              }
              else if (F_assign_verb.Equals("ssign"))
              {
                ((C_Parser) F_Parse.Obj).M_Err("Assigning new object to a weak reference field (" + ((C_Var) ((C_Expr) X_Left.Obj).F_Var_arg.Obj).F_Names[((C_Var) ((C_Expr) X_Left.Obj).F_Var_arg.Obj).F_Names.Count - 1] + ") : " + ((C_Parser) F_Parse.Obj).M_Next20());
              }
              else
              {
                ((C_Parser) F_Parse.Obj).M_Err("Appending new object to a weak reference field (" + ((C_Var) ((C_Expr) X_Left.Obj).F_Var_arg.Obj).F_Names[((C_Var) ((C_Expr) X_Left.Obj).F_Var_arg.Obj).F_Names.Count - 1] + ") : " + ((C_Parser) F_Parse.Obj).M_Next20());
              }
            }
            finally
            {
              ((C_Parser) F_Parse.Obj.write).F_Pos = L_save_pos;
            }
          }
          // Runs even after a weak-field error: a non-structure new object kept only in a local
          // variable is flagged, except when it has an owner, the left variable's first name is
          // RESULT, or ', OWNED BY' follows, which M_follow_owned_by checks without moving the
          // parser.
          if (! (((C_Type) ((C_Expr) X_R.Obj).M_Type_expr().Obj).F_Kind == C_Type.E_kind_type.STRUCTURE))
          {
            if (M_is_local_var_only(X_Left))
            {
              if (Is_none(((C_Expr) X_R.Obj).F_Owned_) && ! ((C_Var) ((C_Expr) X_Left.Obj).F_Var_arg.Obj).F_Names[0].Equals("RESULT") && ! M_follow_owned_by(F_Parse))
              {
                L_Detect_err = true;
              }
            }
          }
        }
        // A local whose last name holds the temp word (as "temp_list") is marked to keep the new
        // object while the function runs, so it is not reported.
        if (L_Detect_err && ! C_String_functions.M_Upper(((C_Var) ((C_Expr) X_Left.Obj).F_Var_arg.Obj).F_Names[((C_Var) ((C_Expr) X_Left.Obj).F_Var_arg.Obj).F_Names.Count - 1]).Contains(((C_Parser) F_Parse.Obj).F_Temp_word))
        {
          // F_assign_verb equal to "ssign" picks the assign message; any other value picks the
          // append message.
          if (F_assign_verb.Equals("ssign"))
          {
            ((C_Parser) F_Parse.Obj).M_Err("New object is assigned only to a local variable and such variable is not marked as a 'temp' variable");
          }
          else
          {
            ((C_Parser) F_Parse.Obj).M_Err("New object is appended only to a local variable and such variable is not marked as a 'temp' variable");
          }
        }
      }
      catch ( System.OutOfMemoryException E_any ) { Any_exception(E_any);
        // An out-of-memory exception goes to Any_exception, is rethrown while Recursion_counter is
        // above 1, and otherwise ends the method quietly; the other methods here use the same
        // pattern.
        if (Recursion_counter > 1) throw;return; }
      finally { }
    }



    /// <summary>
    /// Lookahead for the sequence ',' 'OWNED' 'BY' at the current position. The &amp;&amp; chain
    /// stops at the first symbol that does not match, and the finally block always restores F_Pos,
    /// so the parser stays put whether or not the sequence is found. For ", OWNED BY x" the result
    /// is true; for ", x" it is false.
    /// </summary>
    public static bool M_follow_owned_by(Ref_obj X_Parse)
    {
      ++ CNT_M_follow_owned_by;
      if (CNT_M_follow_owned_by == 0) {};
      bool Result = false;

      int L_save_pos = ((C_Parser) X_Parse.Obj).F_Pos;


      try
      {
        if (((C_Parser) X_Parse.Obj).M_Symbol(",") && ((C_Parser) X_Parse.Obj).M_Symbol("OWNED") && ((C_Parser) X_Parse.Obj).M_Symbol("BY"))
        {
          Result = true;
        }
      }
      finally
      {
        ((C_Parser) X_Parse.Obj.write).F_Pos = L_save_pos;
      }    

      return Result;
    }

    /// <summary>
    /// Finds the Write method of type X_W. It is accepted only if found, taking exactly one
    /// parameter of kind STR, and not static. In any other case an error naming the class is
    /// reported, yet Result is still returned, so the caller may receive NoneObj_C_Fun or a Write
    /// with another signature.
    /// </summary>
    public virtual Ref_obj M_search_write(Ref_obj X_W)
    {
      Ref_obj Result = NoneObj_C_Fun.hard_link;

      ++ CNT_M_search_write;
      if (CNT_M_search_write == 0) {};
      
      
      try
      {
        Result = ((C_Type) X_W.Obj).M_Search_fun("Write", 4, true).Obj.Assign_hard(Result);
        // Is_none is tested first so that F_Param and F_Modifiers are read only on a real
        // function.
        if (! Is_none(Result) && ((C_Fun) Result.Obj).F_Param.Count == 1 && ((C_Type) ((C_Var) ((C_Fun) Result.Obj).F_Param[0].Obj).F_Type_.Obj).F_Kind == C_Type.E_kind_type.STR && ! ((C_Fun) Result.Obj).F_Modifiers[C_Fun.E_fun_mod.STATIC])
        {
          return  Result;
        }
        ((C_Parser) F_Parse.Obj).M_Err("Class " + ((C_Type) X_W.Obj).M_Whole_name() + " has no method Write accepting single string parameter");
        return  Result;
      }
      finally { }
    }



    /// <summary>
    /// Records that this function calls X_F; the Contains test keeps the weak list
    /// F_Call_functions_ free of duplicates, so an operator used twice is added once.
    /// </summary>
    public virtual void M_Calls_fun(Ref_obj X_F)
    {
      ++ CNT_M_Calls_fun;
      if (CNT_M_Calls_fun == 0) {};
      

      try
      {
        if (! F_Call_functions_.Contains(X_F))
        {
          F_Call_functions_.Add_obj_weak(X_F);
        }
      }
      catch ( System.OutOfMemoryException E_any ) { Any_exception(E_any);
        if (Recursion_counter > 1) throw;return; }
      finally { }
    }


    /// <summary>
    /// Builds the node for X_L op X_R, where X_B is the operator code named by
    /// C_Expr.Names_E_bin[X_B]. The node starts as BINARY with the left operand's type; the switch
    /// then validates the operand type kinds and may change the result type to BOOL or to the right
    /// type, or rewrite the node into a call of an operator function. After a failed check an error
    /// is reported but the node is still returned.
    /// </summary>
    public virtual Ref_obj M_binary(Ref_obj X_L, int X_B, Ref_obj X_R)
    {
      Ref_obj Result = C_Expr.NoneObj_C_Expr.hard_link;

      ++ CNT_M_binary;
      if (CNT_M_binary == 0) {};

      Ref_obj L_TYPE_l = C_Type.NoneObj_C_Type.hard_link;
      Ref_obj L_TYPE_r = C_Type.NoneObj_C_Type.hard_link;
      int L_TYPE_kind_l = 0;
      int L_TYPE_kind_r = 0;
      Ref_obj L_Fun = NoneObj_C_Fun.hard_link;
      bool L_Fun_ok = false;
      
      try
      {
        Result = C_Expr.New().Obj.Assign_hard(Result);Result.Ref_dec_hard();
        ((C_Expr) Result.Obj.write).F_Operation = C_Expr.E_operation.BINARY;
        ((C_Expr) Result.Obj.write).F_Sign = X_B;
        ((C_Expr) Result.Obj.write).F_Arg1_ = X_L.Obj.Assign_weak(((C_Expr) Result.Obj.write).F_Arg1_);
        ((C_Expr) Result.Obj.write).F_Arg2_ = X_R.Obj.Assign_weak(((C_Expr) Result.Obj.write).F_Arg2_);
        ((C_Expr) Result.Obj.write).F_Type_obj_ = ((C_Expr) X_L.Obj).M_Type_expr().Obj.Assign_weak(((C_Expr) Result.Obj.write).F_Type_obj_);


        ((C_Expr) Result.Obj).M_Copy_location(X_L);
        // An array on either side is an error for every operator code.
        bool L_Arr_L = ((C_Expr) X_L.Obj).M_Is_array();


        L_Arr_L = L_Arr_L || ((C_Expr) X_R.Obj).M_Is_array();


        if (L_Arr_L)
        {
          M_err("Arithmetic operations with arrays are not allowed");
        }
        L_TYPE_l = ((C_Expr) X_L.Obj).M_Type_expr().Obj.Assign_hard(L_TYPE_l);
        L_TYPE_r = ((C_Expr) X_R.Obj).M_Type_expr().Obj.Assign_hard(L_TYPE_r);
        L_TYPE_kind_l = ((C_Type) L_TYPE_l.Obj).F_Kind;
        L_TYPE_kind_r = ((C_Type) L_TYPE_r.Obj).F_Kind;
        // Type kinds are compared as plain numbers from F_Kind; an X_B not listed leaves L_Fun_ok
        // false and so always ends in the incompatible-types error.
        switch (X_B)
        {
          case 0 : case 1 : case 2 : case 3 :
            // Codes 0 to 3: if either side has kind 5 or 7, the operation goes through
            // M_Search_operator. A found function gets its reference and usage counts raised, is
            // recorded as called by the current function, and the node becomes a FUN call with X_L
            // and X_R as its two items. If none is found, L_Fun_ok stays false.
            if (new FixAInt(new int[] {5, 7}).Contains(L_TYPE_kind_l) || new FixAInt(new int[] {5, 7}).Contains(L_TYPE_kind_r))
            {
              L_Fun = M_Search_operator(X_B, X_L, X_R).Obj.Assign_hard(L_Fun);
              if (! Is_none(L_Fun))
              {
              
                ((C_Fun) L_Fun.Obj.write).F_Count_ref = ((C_Fun) L_Fun.Obj).F_Count_ref + 1;
                ((C_Fun) L_Fun.Obj.write).F_Usage_count = ((C_Fun) L_Fun.Obj).F_Usage_count + 1;
                ((C_Fun) ((C_Compiler) M_comp(F_Parse).Obj).F_Current_fun.Obj).M_Calls_fun(L_Fun);
                ((C_Expr) Result.Obj.write).F_Operation = C_Expr.E_operation.FUN;
                ((C_Expr) Result.Obj.write).F_Fun_ = L_Fun.Obj.Assign_weak(((C_Expr) Result.Obj.write).F_Fun_);
                ((C_Expr) Result.Obj.write).F_Items_.Add_obj_weak(X_L);
                ((C_Expr) Result.Obj.write).F_Items_.Add_obj_weak(X_R);
                L_Fun_ok = true;
              }
            }
            else
            {
              // Otherwise both kinds must be 6, 1 or 2. When the left type is of kind INT the node
              // takes the right operand's type, so a left INT with a right of another accepted
              // kind gives the right type; in every other case the left type stays.
              L_Fun_ok = new FixAInt(new int[] {6, 1, 2}).Contains(L_TYPE_kind_l) && new FixAInt(new int[] {6, 1, 2}).Contains(L_TYPE_kind_r);
              if (((C_Type) ((C_Expr) Result.Obj).F_Type_obj_.Obj).F_Kind == C_Type.E_kind_type.INT)
              {
                ((C_Expr) Result.Obj.write).F_Type_obj_ = L_TYPE_r.Obj.Assign_weak(((C_Expr) Result.Obj.write).F_Type_obj_);
              }
            }
            break;
          case 4 :
            // Code 4 needs kind 1 on both sides and keeps the left type.
            L_Fun_ok = L_TYPE_kind_l == 1 && L_TYPE_kind_r == 1;
            break;
          case 5 : case 6 : case 7 :
            // Codes 5 to 7 need kind 1 or 6 on both sides; M_Detect(3) is called on the current
            // class whether or not the kinds match, and the left type is kept.
            if (new FixAInt(new int[] {1, 6}).Contains(L_TYPE_kind_l) && new FixAInt(new int[] {1, 6}).Contains(L_TYPE_kind_r))
            {
              L_Fun_ok = true;
            }
            ((C_Type) ((C_Compiler) M_comp(F_Parse).Obj).F_Current_class.Obj).M_Detect(3);
            break;
          case 8 : case 9 :
            // Codes 8 and 9 need kind 0 on both sides; from here on every case except 20 sets the
            // result type to the compiler's BOOL type.
            L_Fun_ok = L_TYPE_kind_l == 0 && L_TYPE_kind_r == 0;
            ((C_Expr) Result.Obj.write).F_Type_obj_ = ((C_Compiler) M_comp(F_Parse).Obj).F_TYPE_BOOL.Obj.Assign_weak(((C_Expr) Result.Obj.write).F_Type_obj_);
            break;
          case 10 : case 13 :
            // Codes 10 and 13 accept both kinds in 1 and 2, the very same type object on both
            // sides, or both kind 5 with one type descending from the other, M_Is_descend being
            // tried both ways. Because && binds tighter than ||, the kind-5 test forms one
            // alternative.
            if (new FixAInt(new int[] {1, 2}).Contains(L_TYPE_kind_l) && new FixAInt(new int[] {1, 2}).Contains(L_TYPE_kind_r) || L_TYPE_l == L_TYPE_r || L_TYPE_kind_l == 5 && L_TYPE_kind_r == 5 && (((C_Type) L_TYPE_l.Obj).M_Is_descend(L_TYPE_r, M_comp(F_Parse)) || ((C_Type) L_TYPE_r.Obj).M_Is_descend(L_TYPE_l, M_comp(F_Parse))))
            {
              L_Fun_ok = true;
            }
            ((C_Expr) Result.Obj.write).F_Type_obj_ = ((C_Compiler) M_comp(F_Parse).Obj).F_TYPE_BOOL.Obj.Assign_weak(((C_Expr) Result.Obj.write).F_Type_obj_);
            break;
          case 11 : case 12 : case 14 : case 15 :
            // Codes 11, 12, 14 and 15 accept both kinds in 1 and 2, or equal kinds that are 0 or
            // 3; unlike 10 and 13 there is no identity or descent rule.
            if (new FixAInt(new int[] {1, 2}).Contains(L_TYPE_kind_l) && new FixAInt(new int[] {1, 2}).Contains(L_TYPE_kind_r) || L_TYPE_kind_l == L_TYPE_kind_r && new FixAInt(new int[] {0, 3}).Contains(L_TYPE_kind_l))
            {
              L_Fun_ok = true;
            }
            ((C_Expr) Result.Obj.write).F_Type_obj_ = ((C_Compiler) M_comp(F_Parse).Obj).F_TYPE_BOOL.Obj.Assign_weak(((C_Expr) Result.Obj.write).F_Type_obj_);
            break;
          case 16 : case 17 :
            // Codes 16 and 17 first need related kind-5 types or one identical type, then either
            // kind 3 on both sides or an array on the right, and never an array on the left.
            // Example: identical kind-3 scalars pass; identical kind-5 types pass only when X_R is
            // an array.
            if (L_TYPE_kind_l == 5 && L_TYPE_kind_r == 5 && (((C_Type) L_TYPE_l.Obj).M_Is_descend(L_TYPE_r, M_comp(F_Parse)) || ((C_Type) L_TYPE_r.Obj).M_Is_descend(L_TYPE_l, M_comp(F_Parse))) || L_TYPE_l == L_TYPE_r)
            {
              L_Fun_ok = true;
            }
            L_Fun_ok = L_Fun_ok && (! (L_TYPE_kind_l != L_TYPE_kind_r || L_TYPE_kind_l != 3) || ((C_Expr) X_R.Obj).M_Is_array());
            L_Fun_ok = L_Fun_ok && ! ((C_Expr) X_L.Obj).M_Is_array();
            ((C_Expr) Result.Obj.write).F_Type_obj_ = ((C_Compiler) M_comp(F_Parse).Obj).F_TYPE_BOOL.Obj.Assign_weak(((C_Expr) Result.Obj.write).F_Type_obj_);
            break;
          case 18 : case 19 :
            // Codes 18 and 19 need kind 3 on both sides and no array on either side.
            L_Fun_ok = L_TYPE_kind_l == L_TYPE_kind_r && L_TYPE_kind_l == 3;
            L_Fun_ok = L_Fun_ok && ! ((C_Expr) X_R.Obj).M_Is_array();
            L_Fun_ok = L_Fun_ok && ! ((C_Expr) X_L.Obj).M_Is_array();
            ((C_Expr) Result.Obj.write).F_Type_obj_ = ((C_Compiler) M_comp(F_Parse).Obj).F_TYPE_BOOL.Obj.Assign_weak(((C_Expr) Result.Obj.write).F_Type_obj_);
            break;
          case 20 :
            // Code 20 needs kind 3 on both sides and keeps the left type.
            L_Fun_ok = L_TYPE_kind_l == L_TYPE_kind_r && L_TYPE_kind_l == 3;
            break;
        }
        // Result is returned whether or not this error is reported.
        if (! L_Fun_ok)
        {
          M_err("Incompatible argument types for operation " + C_Expr.Names_E_bin[X_B]);
        }
        return  Result;
      }
      catch ( System.OutOfMemoryException E_any ) { Any_exception(E_any);
        // On the swallowed out-of-memory path the none expression is returned instead of the
        // partly built node.
        if (Recursion_counter > 1) throw;return C_Expr.NoneObj_C_Expr.hard_link;}
      finally
      {
        // The hard links taken on both types and on the operator function are released on every
        // exit.
        L_TYPE_l.Ref_dec_hard();
        L_TYPE_r.Ref_dec_hard();
        L_Fun.Ref_dec_hard();
      }
    }


    /// <summary>
    /// Validates assigning X_Right to X_L: at most one type error, and only when the types match,
    /// the fixed and array checks. Nothing is checked while F_Dummy_compile is set.
    /// </summary>
    public virtual void M_Assign_check_compat(Ref_obj X_L, Ref_obj X_Right)
    {
      ++ CNT_M_Assign_check_compat;
      if (CNT_M_Assign_check_compat == 0) {};  
      Ref_obj L_Right = C_Expr.NoneObj_C_Expr.hard_link;

      try
      {
        if (F_Dummy_compile)
        {
        return;
        }
        L_Right = X_Right.Obj.Assign_hard(L_Right);
        // For a call to a function with the TRAP modifier, compatibility is judged on its
        // F_Original_variable_expr_ instead of on the call.
        if (((C_Expr) L_Right.Obj).F_Operation == C_Expr.E_operation.FUN && ((C_Fun) ((C_Expr) L_Right.Obj).F_Fun_.Obj).F_Modifiers[C_Fun.E_fun_mod.TRAP])
        {
          L_Right = ((C_Expr) L_Right.Obj).F_Original_variable_expr_.Obj.Assign_hard(L_Right);
        }

        // The parser moves to the right side's F_At_pos so that M_Next20 in the messages quotes
        // the source at the right operand; the finally block puts it back.
        int L_save_pos = ((C_Parser) F_Parse.Obj).F_Pos;


        try
        {
          ((C_Parser) F_Parse.Obj.write).F_Pos = ((C_Expr) L_Right.Obj).F_At_pos;
          if (! M_Check_compat(X_L, L_Right))
          {
                // A VAR expression with no variable gets its own message; other mismatches quote
                // the kind names of both sides, plus the whole type name for kinds 5, 7 and 4 via
                // M_complex_type_name.
                if (((C_Expr) X_L.Obj).F_Operation == C_Expr.E_operation.VAR && Is_none(((C_Expr) X_L.Obj).F_Var_arg))
            {
              M_err("Destination is NONE and can not be assigned this way");
            }
            else
            {
              M_err("Source and destination types are not compatible: " + ((C_Parser) F_Parse.Obj).M_Next20() + " (left:" + C_Type.Names_E_kind_type[((C_Type) ((C_Expr) X_L.Obj).M_Type_expr().Obj).F_Kind] + M_complex_type_name(((C_Expr) X_L.Obj).M_Type_expr()) + ", right: " + C_Type.Names_E_kind_type[((C_Type) ((C_Expr) L_Right.Obj).M_Type_expr().Obj).F_Kind] + M_complex_type_name(((C_Expr) L_Right.Obj).M_Type_expr()) + ")");
            }
            // After a type mismatch the fixed and array checks are skipped, so only one error is
            // reported.
            return;
          }
          // A fixed left side with a non-fixed right side is only a warning; the two array checks
          // that follow are errors, and at most one of them can fire.
          if (((C_Expr) X_L.Obj).M_Is_fixed() && ! ((C_Expr) L_Right.Obj).M_Is_fixed())
          {
            M_warn("Waiting for fixed array operand: " + ((C_Parser) F_Parse.Obj).M_Next20());
          }
          if (((C_Expr) X_L.Obj).M_Is_array() && ! ((C_Expr) L_Right.Obj).M_Is_array())
          {
            M_err("Waiting for an array operand: " + ((C_Parser) F_Parse.Obj).M_Next20());
          }
          if (! ((C_Expr) X_L.Obj).M_Is_array() && ((C_Expr) L_Right.Obj).M_Is_array())
          {
            M_err("Waiting for a scalar operand: " + ((C_Parser) F_Parse.Obj).M_Next20());
          }
        }
        finally
        {
          ((C_Parser) F_Parse.Obj.write).F_Pos = L_save_pos;
        }
      }
      finally 
      {
            // Releases the hard link, which may point to the trap's original expression rather
            // than X_Right.
            L_Right.Ref_dec_hard();
      }
    }



    /// <summary>
    /// Extra text for type-mismatch messages: for kinds 5, 7 and 4 it is a space and the type's
    /// whole name, so the message reads kind name then type name; for other kinds it is empty and
    /// only the kind name shows.
    /// </summary>
    public static string M_complex_type_name(Ref_obj X_T)
    {
      ++ CNT_M_complex_type_name;
      if (CNT_M_complex_type_name == 0) {};
      string L_Res = "";

      if (new FixAInt(new int[] {5, 7, 4}).Contains(((C_Type) X_T.Obj).F_Kind))
      {
        L_Res = " " + ((C_Type) X_T.Obj).M_Whole_name();
      }
      return  L_Res;
    }


    /// <summary>
    /// Append counterpart of the assignment check; X_Op is only quoted in the message. The right
    /// side must be compatible and scalar, and a type mismatch returns before the scalar test.
    /// There is no dummy-compile skip, no TRAP substitution and no array test on X_L.
    /// </summary>
    public virtual void M_Append_check_compat(Ref_obj X_L, Ref_obj X_R, string X_Op)
    {
      ++ CNT_M_Append_check_compat;
      if (CNT_M_Append_check_compat == 0) {};
      

      int L_save_pos = ((C_Parser) F_Parse.Obj).F_Pos;


      try
      {
        ((C_Parser) F_Parse.Obj.write).F_Pos = ((C_Expr) X_R.Obj).F_At_pos;
        if (! M_Check_compat(X_L, X_R))
        {
          M_err("Source and destination types of the append operation " + X_Op + " are not compatible: " + ((C_Parser) F_Parse.Obj).M_Next20());
          return;
        }
        if (((C_Expr) X_R.Obj).M_Is_array())
        {
          M_err("Waiting for a scalar operand: " + ((C_Parser) F_Parse.Obj).M_Next20());
        }
      }
      finally
      {
        ((C_Parser) F_Parse.Obj.write).F_Pos = L_save_pos;
      }
    }

    /// <summary>
    /// Compatibility of two expressions, keyed on the right type's kind. When both sides are arrays
    /// and the left type is not a CLASS, equal kinds suffice. Array against scalar is not rejected
    /// here; callers test that separately. A right kind outside the listed cases gives false.
    /// </summary>
    public virtual bool M_Check_compat(Ref_obj X_L, Ref_obj X_R)
    {
      ++ CNT_M_Check_compat;
      if (CNT_M_Check_compat == 0) {};
      bool Result = false;
      Ref_obj L_TYPE_R = C_Type.NoneObj_C_Type.hard_link;
      Ref_obj L_TYPE_L = C_Type.NoneObj_C_Type.hard_link;
      bool L_fixed_ok = false;
      
      try
      {
        L_TYPE_L = ((C_Expr) X_L.Obj).M_Type_expr().Obj.Assign_hard(L_TYPE_L);
        L_TYPE_R = ((C_Expr) X_R.Obj).M_Type_expr().Obj.Assign_hard(L_TYPE_R);

        L_fixed_ok = ((C_Expr) X_L.Obj).M_Is_array();
        L_fixed_ok = L_fixed_ok && ((C_Expr) X_R.Obj).M_Is_array();
        // Example: two array expressions with different types of the same kind 3 pass at once,
        // while arrays of kind CLASS go on to the switch.
        L_fixed_ok = L_fixed_ok && ! (((C_Type) L_TYPE_L.Obj).F_Kind == C_Type.E_kind_type.CLASS);
        if (L_fixed_ok)
        {
          Result = ((C_Type) L_TYPE_L.Obj).F_Kind == ((C_Type) L_TYPE_R.Obj).F_Kind;
          return  Result;
        }
        switch (((C_Type) L_TYPE_R.Obj).F_Kind)
        {
          case 0 : case 2 : case 3 :
            Result = L_TYPE_L == L_TYPE_R;
            // Kinds 0, 2 and 3 need the same type object, unless the left side's variable is the
            // compiler's F_NONE_c.
            Result = Result || ((C_Expr) X_L.Obj).F_Var_arg == ((C_Compiler) M_comp(F_Parse).Obj).F_NONE_c;
            break;
          case 1 :
            // Right kinds 1 and 6 share one rule: the left kind must be 6, 1 or 2.
            Result = new FixAInt(new int[] {6, 1, 2}).Contains(((C_Type) L_TYPE_L.Obj).F_Kind);
            break;
          case 6 :
            Result = new FixAInt(new int[] {6, 1, 2}).Contains(((C_Type) L_TYPE_L.Obj).F_Kind);
            break;
          case 4 : case 7 :
            Result = ((C_Type) L_TYPE_L.Obj).F_Kind == ((C_Type) L_TYPE_R.Obj).F_Kind;
            // Kinds 4 and 7 compare by content: same kind, equal first two F_Names entries and the
            // same F_Base_, so two distinct type objects built alike pass; F_Names must hold at
            // least two entries on both types.
            Result = Result && ((C_Type) L_TYPE_L.Obj).F_Names[0].Equals(((C_Type) L_TYPE_R.Obj).F_Names[0]);
            Result = Result && ((C_Type) L_TYPE_L.Obj).F_Names[1].Equals(((C_Type) L_TYPE_R.Obj).F_Names[1]);
            Result = Result && ((C_Type) L_TYPE_L.Obj).F_Base_ == ((C_Type) L_TYPE_R.Obj).F_Base_;
            break;
          case 5 :
            // Kind 5 passes when the right type descends from the left, or when either side's
            // variable is F_NONE_c.
            Result = ((C_Type) L_TYPE_R.Obj).M_Is_descend(L_TYPE_L, M_comp(F_Parse));
            Result = Result || ((C_Expr) X_L.Obj).F_Var_arg == ((C_Compiler) M_comp(F_Parse).Obj).F_NONE_c;
            Result = Result || ((C_Expr) X_R.Obj).F_Var_arg == ((C_Compiler) M_comp(F_Parse).Obj).F_NONE_c;
            break;
        }
        return  Result;
      }
      finally
      {
        L_TYPE_R.Ref_dec_hard();
        L_TYPE_L.Ref_dec_hard();
      }
    }

    /// <summary>
    /// The same rules applied to two types instead of expressions, with no array shortcut and no
    /// F_NONE_c exceptions. Kinds 4 and 7 need the same type object here, whereas M_Check_compat
    /// compares names and base. Unlisted kinds give false.
    /// </summary>
    public virtual bool M_Check_types_compat(Ref_obj X_L, Ref_obj X_R)
    {
      ++ CNT_M_Check_types_compat;
      if (CNT_M_Check_types_compat == 0) {};
      bool Result = false;

      switch (((C_Type) X_R.Obj).F_Kind)
      {
        case 0 : case 2 : case 3 : case 4 :
          Result = X_L == X_R;
          break;
        case 1 :
          Result = new FixAInt(new int[] {6, 1, 2}).Contains(((C_Type) X_L.Obj).F_Kind);
          break;
        case 6 :
          Result = new FixAInt(new int[] {6, 1, 2}).Contains(((C_Type) X_L.Obj).F_Kind);
          break;
        case 7 :
          Result = X_L == X_R;
          break;
        case 5 :
          Result = ((C_Type) X_R.Obj).M_Is_descend(X_L, M_comp(F_Parse));
          break;
      }
      return  Result;
    }

    /// <summary>
    /// Compares two variables by wrapping each in a new VAR expression and passing both to
    /// M_Check_compat, so its array and F_NONE_c rules apply; both wrappers are released in
    /// finally.
    /// </summary>
    public virtual bool M_Variables_compat(Ref_obj X_L, Ref_obj X_R)
    {
      ++ CNT_M_Variables_compat;
      if (CNT_M_Variables_compat == 0) {};
      bool Result = false;
      Ref_obj L_Expr_l = C_Expr.NoneObj_C_Expr.hard_link;
      Ref_obj L_Expr_r = C_Expr.NoneObj_C_Expr.hard_link;
      
      try
      {
        L_Expr_l = C_Expr.New().Obj.Assign_hard(L_Expr_l);L_Expr_l.Ref_dec_hard();
        ((C_Expr) L_Expr_l.Obj.write).F_Operation = C_Expr.E_operation.VAR;
        ((C_Expr) L_Expr_l.Obj.write).F_Var_arg = X_L.Obj.Assign_hard(((C_Expr) L_Expr_l.Obj.write).F_Var_arg);
        L_Expr_r = C_Expr.New().Obj.Assign_hard(L_Expr_r);L_Expr_r.Ref_dec_hard();
        ((C_Expr) L_Expr_r.Obj.write).F_Operation = C_Expr.E_operation.VAR;
        ((C_Expr) L_Expr_r.Obj.write).F_Var_arg = X_R.Obj.Assign_hard(((C_Expr) L_Expr_r.Obj.write).F_Var_arg);
        Result = M_Check_compat(L_Expr_l, L_Expr_r);
        return  Result;
      }
      finally
      {
        L_Expr_l.Ref_dec_hard();
        L_Expr_r.Ref_dec_hard();
      }
    }

    /// <summary>
    /// Turns a chain of '&lt;&lt;' items into OUTPUT statements in X_Block. X_Skip_f set means the
    /// first item is taken without matching '&lt;&lt;'; the flag is cleared after it. Each item's
    /// source is parsed with C_Expr.M_Recognize_typed and passed to M_extract_new_operations before
    /// its statement is added. The first symbol that is not '&lt;&lt;' ends the chain: '&gt;&gt;'
    /// hands over to input compilation, '==&gt;' to return compilation, and either way this method
    /// returns.
    /// </summary>
    public virtual void M_compile_output(DynAObj X_Block, bool X_Skip_f)
    {
      ++ CNT_M_compile_output;
      if (CNT_M_compile_output == 0) {};
      bool L_Skip_f = false;
      int L_pos = 0;
      Ref_obj L_Work = C_Assign.NoneObj_C_Assign.hard_link;
      
      try
      {
        L_Skip_f = X_Skip_f;
        int L_start_pos = ((C_Parser) F_Parse.Obj).F_Pos;
        int L_finish_1_pos = ((C_Parser) F_Parse.Obj).M_Last();


        L_pos = L_start_pos;
        // L_pos only bounds the loop to M_Last() - F_Pos + 1 passes from the start, for example 6
        // passes from position 10 with last position 15; each pass handles one item.
        for (; ! (L_pos > L_finish_1_pos); L_pos++)
        {
        if (L_Skip_f || ((C_Parser) F_Parse.Obj).M_Symbol("<<"))
          {
            L_Skip_f = false;
            bool L_save_co = F_Compiling_output;


            try
            {
              // F_Compiling_output is true only while one item is compiled; the finally block
              // restores the earlier value even if parsing throws.
              F_Compiling_output = true;
              L_Work = C_Assign.New().Obj.Assign_hard(L_Work);L_Work.Ref_dec_hard();
              ((C_Assign) L_Work.Obj.write).F_Work = C_Statement.E_work.OUTPUT;
              ((C_Assign) L_Work.Obj.write).F_Line = ((C_Parser) F_Parse.Obj).F_Line;
              ((C_Assign) L_Work.Obj.write).F_Function_ = hard_link.Obj.Assign_weak(((C_Assign) L_Work.Obj.write).F_Function_);
              ((C_Assign) L_Work.Obj.write).F_Level = F_Current_level;
              ((C_Assign) L_Work.Obj).M__Construct();
              ((C_Assign) L_Work.Obj.write).F_Source = C_Expr.M_Recognize_typed(F_Parse, 3).Obj.Assign_hard(((C_Assign) L_Work.Obj.write).F_Source);
              M_extract_new_operations(((C_Assign) L_Work.Obj).F_Source, X_Block, 0);
              X_Block.Add_obj_hard(L_Work);
            }
            finally
            {
              F_Compiling_output = L_save_co;
            }
          }
          else
          {
            // M_compile_input matches '>>' itself with M_Symbol at the start of its loop.
            if (((C_Parser) F_Parse.Obj).M_Next_symbol(">>"))
            {
              M_compile_input(X_Block);
              return ;
            }
            if (((C_Parser) F_Parse.Obj).M_Symbol("==>"))
            {
              M_compile_return(X_Block);
              return ;
            }
            // Any other symbol ends the output chain.
            break;         
          }
        }
      
      }
      catch ( System.OutOfMemoryException E_any ) { Any_exception(E_any);
        if (Recursion_counter > 1) throw;return; }
      finally
      {
        L_Work.Ref_dec_hard();
      }
    }

    /// <summary>
    /// Turns a chain of '&gt;&gt;' items into INPUT statements in X_Block. Each statement is added
    /// as soon as '&gt;&gt;' matches, before its destination is read. 'STRING' or 'STR' makes a new
    /// string variable the destination; otherwise an expression is parsed. A following '==&gt;'
    /// passes control to return compilation.
    /// </summary>
    public virtual void M_compile_input(DynAObj X_Block)
    {
      ++ CNT_M_compile_input;
      if (CNT_M_compile_input == 0) {};
      int L_pos_1 = 0;
      Ref_obj L_Work = C_Assign.NoneObj_C_Assign.hard_link;
      
      try
      {
        int L_start_pos = ((C_Parser) F_Parse.Obj).F_Pos;
        int L_finish_2_pos = ((C_Parser) F_Parse.Obj).M_Last();


        L_pos_1 = L_start_pos;
        for (; ! (L_pos_1 > L_finish_2_pos); L_pos_1++)
        {
          if (((C_Parser) F_Parse.Obj).M_Symbol(">>"))
          {
            // Position just after '>>', kept so an error message can quote the destination's text.
            int L_save_pos = ((C_Parser) F_Parse.Obj).F_Pos;
            L_Work = C_Assign.New().Obj.Assign_hard(L_Work);L_Work.Ref_dec_hard();
            ((C_Assign) L_Work.Obj.write).F_Work = C_Statement.E_work.INPUT;
            ((C_Assign) L_Work.Obj.write).F_Function_ = hard_link.Obj.Assign_weak(((C_Assign) L_Work.Obj.write).F_Function_);
            ((C_Assign) L_Work.Obj.write).F_Line = ((C_Parser) F_Parse.Obj).F_Line;
            ((C_Assign) L_Work.Obj.write).F_Level = F_Current_level;
            ((C_Assign) L_Work.Obj).M__Construct();
            X_Block.Add_obj_hard(L_Work);
            // Nothing follows this '>>', so the statement stays without F_Dest and the loop looks
            // for the next '>>'.
            if (((C_Parser) F_Parse.Obj).M_End_of_expr())
            {
              continue;
            }

            if (((C_Parser) F_Parse.Obj).M_Symbol("STRING") || ((C_Parser) F_Parse.Obj).M_Symbol("STR"))
            {
              ((C_Assign) L_Work.Obj.write).F_Dest = M_new_var(((C_Compiler) M_comp(F_Parse).Obj).F_TYPE_STR).Obj.Assign_hard(((C_Assign) L_Work.Obj.write).F_Dest);
              M_array_can_not_be_input(((C_Assign) L_Work.Obj).F_Dest);
            }
            else
            {
              ((C_Assign) L_Work.Obj.write).F_Dest = C_Expr.M_Recognize_typed(F_Parse, 3).Obj.Assign_hard(((C_Assign) L_Work.Obj.write).F_Dest);
            }
            // The destination needs an operation code of 5, 6 or 7 and must not be an array;
            // otherwise the parser goes back to just after '>>' for the message and is then
            // restored to where parsing stopped.
            if (! new FixAInt(new int[] {5, 6, 7}).Contains(((C_Expr) ((C_Assign) L_Work.Obj).F_Dest.Obj).F_Operation) || ((C_Expr) ((C_Assign) L_Work.Obj).F_Dest.Obj).M_Is_array())
            {
            
              int L_cur_pos = ((C_Parser) F_Parse.Obj).F_Pos;


              
              try
              {
                ((C_Parser) F_Parse.Obj.write).F_Pos = L_save_pos;
                ((C_Parser) F_Parse.Obj).M_Err("Destination for '>>' is not a scalar variable: " + ((C_Parser) F_Parse.Obj).M_Next20());
              }
              finally
              {
                ((C_Parser) F_Parse.Obj.write).F_Pos = L_cur_pos;
              }
            }
          }
          else if (((C_Parser) F_Parse.Obj).M_Symbol("==>"))
            {
              M_compile_return(X_Block);
              return ;
            }
            else
            {
              // Any symbol other than '>>' or '==>' ends the input chain.
              break;
            }
        }
      
      }
      catch ( System.OutOfMemoryException E_any ) { Any_exception(E_any);
        if (Recursion_counter > 1) throw;return; }
      finally
      {
        L_Work.Ref_dec_hard();
      }
    }

    /// <summary>
    /// Reports an error when X_Dest is an array; here it is applied to the new string variable
    /// created for 'STRING' or 'STR' input.
    /// </summary>
    public virtual void M_array_can_not_be_input(Ref_obj X_Dest)
    {
      ++ CNT_M_array_can_not_be_input;
      if (CNT_M_array_can_not_be_input == 0) {};
      

      if (((C_Expr) X_Dest.Obj).M_Is_array())
      {
        ((C_Parser) F_Parse.Obj).M_Err("Array can not be used in an input statement");
      }
    }


  } // end of class C_Fun
} // end of namespace AL4_project
