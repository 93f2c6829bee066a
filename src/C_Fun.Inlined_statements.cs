/*
 * Copies a function's statement trees into a caller during inlining, and answers questions about
 * those trees. M_obtain_inlined_function_statements rebuilds assignment, for and case statements
 * one by one and descends into nested blocks. It redirects writes to RESULT onto F_actual_result,
 * tags each copy with an inline index, and uses M_copy_expr and M_copy_before_assign_statements
 * for the expressions. Failure is reported through the shared F_failed_copy_expr flag and the
 * Boolean results. M_all_called_functions_in_import and M_all_expr_in_import check that every
 * called function's class is imported, M_var_present_in_expr looks for a variable in an
 * expression, and M_Has_side_effects caches a side-effect check. The recursive walks share
 * AL4_system.Recursion_counter, which caps nesting at 128 levels.
 */
namespace AL4_project {
using System;
using AL4;


public partial class C_Fun: AL4_object {
    public string F_A_Name_0 = "";
    public string F_whole_name = "";
    public string F_Final_name = "";
    public string F_Native_code = "";
    public string F_Deprecate = "";
    public string F_assign_verb = "";
    public string F_reason_cannot = "";
    /// <summary>
    /// Appends to X_Dest a fresh copy of each statement in X_Source, recursing into nested blocks.
    /// It returns false if any expression copy failed during this call or a nested copy failed.
    /// X_Line is the line number given to a new assignment or loop, but it is overwritten below by
    /// the source statement's own line.
    /// </summary>
    public virtual bool M_obtain_inlined_function_statements(DynAObj X_Dest,
         DynAObj X_Source, int X_Line) {
     if (++CNT_M_obtain_inlined_function_statements==0) {
      }
     // The counter is shared by all recursive methods here, so the limit counts total nesting
     // across them. The counter is raised before the try, which means the finally always lowers it
     // again.
     if (AL4_system.Recursion_counter>128) throw new TooDeepRecursionException();
     AL4_system.Recursion_counter++;
    bool Result = false;
    // Each local starts as a None link of its kind, so the finally block can release all of them
    // whether or not they were ever assigned.
    Ref_obj V_E = C_Statement.NoneObj_C_Statement.hard_link;
    Ref_obj V_Exto = C_Statement.NoneObj_C_Statement.hard_link;
    Ref_obj V_A = C_Assign.NoneObj_C_Assign.hard_link;
    Ref_obj V_As = C_Assign.NoneObj_C_Assign.hard_link;
    Ref_obj V_Ass = C_Assign.NoneObj_C_Assign.hard_link;
    Ref_obj V_F = C_For.NoneObj_C_For.hard_link;
    Ref_obj V_C = C_Case.NoneObj_C_Case.hard_link;
    Ref_obj V_V = C_Var.NoneObj_C_Var.hard_link;
    try {
    // The flag is saved and cleared so the result reflects only failures from this call. It is
    // merged back at the end so callers still see an earlier failure.
    bool V_Was_failed = F_failed_copy_expr;
    F_failed_copy_expr = false;
    int XforLimit1 = X_Source.Count;
    for (int V_Inx=0; V_Inx<XforLimit1; V_Inx++) {
    V_E = X_Source[V_Inx].Obj.Assign_hard(V_E);
      // V_Exto is reset for each statement; it stays None unless one of the three statement kinds
      // below matches.
      V_Exto = C_Statement.NoneObj_C_Statement.hard_link.Obj.Assign_hard(V_Exto);
      if (!(AL4_system.Is_none(AL4_system.As_obj(V_E, 
          C_Assign.NoneObj_C_Assign.hard_link)) )) {
        V_A = AL4_system.As_obj(V_E, 
          C_Assign.NoneObj_C_Assign.hard_link).Obj.Assign_hard(V_A);
        // The new object gets one hard reference here, which is dropped at once; the local and
        // F_Keep_statements then hold it.
        V_As = C_Assign.New().Obj.Assign_hard(V_As);
        V_As.Ref_dec_hard();
        ((C_Assign)V_As.Obj.write).F_Line = X_Line;
      
        ((C_Assign)V_As.Obj.write).F_Work = 
            ((C_Statement)V_E.Obj).F_Work;
      
        ((C_Assign)V_As.Obj.write).F_Function_ = hard_link.Obj.Assign_weak(
          ((C_Assign)V_As.Obj.write).F_Function_);
        ((C_Assign)V_As.Obj.write).F_Level = F_Current_level;
        ((C_Statement)V_As.Obj).M__Construct();
        // The copy is registered in F_Keep_statements before the skip test below, so even a
        // skipped copy remains there.
        F_Keep_statements.Add_obj_hard(V_As);
        // An assignment to the inlined function's RESULT variable is redirected to the caller's
        // target expression F_actual_result; every other destination is copied as it is.
        if (((C_Var)((C_Expr)((C_Assign)V_A.Obj).F_Dest.Obj).F_Var_arg.Obj
            ).M_Final_name().Equals("RESULT")) {
          ((C_Assign)V_As.Obj.write).F_Dest = 
              M_copy_expr(F_actual_result).Obj.Assign_hard(
              ((C_Assign)V_As.Obj.write).F_Dest);
        } else {
        
          ((C_Assign)V_As.Obj.write).F_Dest = 
              M_copy_expr(((C_Assign)V_A.Obj).F_Dest).Obj.Assign_hard(
              ((C_Assign)V_As.Obj.write).F_Dest);
        }
        // When the copied destination is None or is the compiler's NONE_c variable, and the
        // statement is a plain ASSIGN whose source operation is 5, 7 or 11, the statement is
        // dropped. Continue skips adding it to X_Dest and also skips copying its nested block.
        if ((AL4_system.Is_none(((C_Assign)V_As.Obj).F_Dest) || 
        ((C_Expr)((C_Assign)V_As.Obj).F_Dest.Obj).F_Var_arg == 
        ((C_Compiler)M_comp(F_Parse).Obj).F_NONE_c) && 
        ((C_Statement)V_E.Obj).F_Work == C_Statement.E_work.ASSIGN && new FixAInt(new int[3] {5,7,
            11}).Contains(((C_Expr)((C_Assign)V_A.Obj).F_Source.Obj
            ).F_Operation)) {
          continue;
        }
        ((C_Assign)V_As.Obj.write).F_Source = 
            M_copy_expr(((C_Assign)V_A.Obj).F_Source).Obj.Assign_hard(
            ((C_Assign)V_As.Obj.write).F_Source);
        // An assignment with a back link gets a second, line-0 assignment whose destination and
        // source are copies of the original back assignment's. The new statement links to it
        // weakly, and F_Keep_statements holds it hard.
        if (!(AL4_system.Is_none(((C_Assign)V_A.Obj).F_Back_)) ) {
         
          V_Ass = C_Assign.New().Obj.Assign_hard(V_Ass);
          V_Ass.Ref_dec_hard();
          ((C_Assign)V_Ass.Obj.write).F_Line = 0;
          ((C_Assign)V_Ass.Obj.write).F_Function_ = hard_link.Obj.Assign_weak(((C_Assign)V_Ass.Obj.write).F_Function_);
          ((C_Assign)V_Ass.Obj.write).F_Level = F_Current_level;
          ((C_Statement)V_Ass.Obj).M__Construct();
          F_Keep_statements.Add_obj_hard(V_Ass);
          ((C_Assign)V_As.Obj.write).F_Back_ = V_Ass.Obj.Assign_weak(
              ((C_Assign)V_As.Obj.write).F_Back_);
          ((C_Assign)AL4_system.As_obj(((C_Assign)V_As.Obj.write).F_Back_, 
C_Assign.NoneObj_C_Assign.hard_link).Obj.write).F_Dest = 
M_copy_expr(
((C_Assign)AL4_system.As_obj(((C_Assign)AL4_system.As_obj(V_E, 
C_Assign.NoneObj_C_Assign.hard_link).Obj).F_Back_, 
C_Assign.NoneObj_C_Assign.hard_link).Obj).F_Dest).Obj.Assign_hard(
((C_Assign)AL4_system.As_obj(((C_Assign)V_As.Obj.write).F_Back_, 
C_Assign.NoneObj_C_Assign.hard_link).Obj.write).F_Dest);
          ((C_Assign)AL4_system.As_obj(((C_Assign)V_As.Obj.write).F_Back_, 
C_Assign.NoneObj_C_Assign.hard_link).Obj.write).F_Source = 
M_copy_expr(
((C_Assign)AL4_system.As_obj(((C_Assign)AL4_system.As_obj(V_E, 
C_Assign.NoneObj_C_Assign.hard_link).Obj).F_Back_, 
C_Assign.NoneObj_C_Assign.hard_link).Obj).F_Source).Obj.Assign_hard(
((C_Assign)AL4_system.As_obj(((C_Assign)V_As.Obj.write).F_Back_, 
C_Assign.NoneObj_C_Assign.hard_link).Obj.write).F_Source);
        }
        // Statements that must run before the source expression are copied into the new source's
        // own F_Before_assign_ list.
        if (((C_Expr)((C_Assign)V_A.Obj).F_Source.Obj).
            F_Before_assign_.Count>0) {
          M_copy_before_assign_statements(((C_Assign)V_As.Obj).F_Source,
              ((C_Assign)V_A.Obj).F_Source);
        }
      
        V_Exto = V_As.Obj.Assign_hard(V_Exto);
      }
      // Loop direction and the unroll settings are copied by value; the loop variable, array and
      // range expressions are rebuilt below.
      if (!(AL4_system.Is_none(AL4_system.As_obj(V_E, 
          C_For.NoneObj_C_For.hard_link)))) {
         
        V_F = C_For.New().Obj.Assign_hard(V_F);
        V_F.Ref_dec_hard();
        ((C_For)V_F.Obj.write).F_Line = X_Line;
      
        ((C_For)V_F.Obj.write).F_Work = ((C_Statement)V_E.Obj).F_Work;
      
        ((C_For)V_F.Obj.write).F_Function_ = hard_link.Obj.Assign_weak(((C_For)V_F.Obj.write).F_Function_);
        ((C_For)V_F.Obj.write).F_Level = F_Current_level;
        ((C_For)V_F.Obj.write).F_Downto = ((C_For)AL4_system.As_obj(V_E, 
C_For.NoneObj_C_For.hard_link).Obj).F_Downto;
        ((C_For)V_F.Obj.write).F_Total_FOR = ((C_For)AL4_system.As_obj(V_E, 
C_For.NoneObj_C_For.hard_link).Obj).F_Total_FOR;
        ((C_For)V_F.Obj.write).F_Unroll = ((C_For)AL4_system.As_obj(V_E, 
C_For.NoneObj_C_For.hard_link).Obj).F_Unroll;
        ((C_For)V_F.Obj.write).F_Unroll_factor = 
            ((C_For)AL4_system.As_obj(V_E, 
C_For.NoneObj_C_For.hard_link).Obj).F_Unroll_factor;
        ((C_Statement)V_F.Obj).M__Construct();
        F_Keep_statements.Add_obj_hard(V_F);
        // The loop variable is replaced by the original variable's F_Corresponding_ link, not
        // copied. If that link is None, the check below reports a lost variable.
        if (!(AL4_system.Is_none(((C_For)AL4_system.As_obj(V_E, 
C_For.NoneObj_C_For.hard_link).Obj).F_Var)) ) {
          ((C_For)V_F.Obj.write).F_Var = 
              ((C_Var)((C_For)AL4_system.As_obj(V_E, 
              C_For.NoneObj_C_For.hard_link).Obj).F_Var.Obj).
              F_Corresponding_.Obj.Assign_hard(
              ((C_For)V_F.Obj.write).F_Var);
        }
        if (!(AL4_system.Is_none(((C_For)AL4_system.As_obj(V_E, 
C_For.NoneObj_C_For.hard_link).Obj).F_Var)) && AL4_system.Is_none(((C_For
            )V_F.Obj).F_Var)) {
          ((C_Parser)F_Parse.Obj).M_Err(
              "For loop variable was lost while inlining");
        }
        ((C_For)V_F.Obj.write).F_Array = 
            M_copy_expr(((C_For)AL4_system.As_obj(V_E, 
C_For.NoneObj_C_For.hard_link).Obj).F_Array).Obj.Assign_hard(
            ((C_For)V_F.Obj.write).F_Array);
        ((C_For)V_F.Obj.write).F_Range1 = 
            M_copy_expr(((C_For)AL4_system.As_obj(V_E, 
C_For.NoneObj_C_For.hard_link).Obj).F_Range1).Obj.Assign_hard(
            ((C_For)V_F.Obj.write).F_Range1);
        ((C_For)V_F.Obj.write).F_Range2 = 
            M_copy_expr(((C_For)AL4_system.As_obj(V_E, 
C_For.NoneObj_C_For.hard_link).Obj).F_Range2).Obj.Assign_hard(
            ((C_For)V_F.Obj.write).F_Range2);
      
        V_Exto = V_F.Obj.Assign_hard(V_Exto);
      }
      if (!(AL4_system.Is_none(AL4_system.As_obj(V_E, 
          C_Case.NoneObj_C_Case.hard_link)))) {
        
        V_C = C_Case.New().Obj.Assign_hard(V_C);
        V_C.Ref_dec_hard();
        ((C_Case)V_C.Obj.write).F_Line = 0;
        ((C_Case)V_C.Obj.write).F_Work = ((C_Statement)V_E.Obj).F_Work;
        ((C_Case)V_C.Obj.write).F_Top_case = 
            ((C_Case)AL4_system.As_obj(V_E, 
C_Case.NoneObj_C_Case.hard_link).Obj).F_Top_case;
        ((C_Case)V_C.Obj.write).F_Function_ = hard_link.Obj.Assign_weak(
            ((C_Case)V_C.Obj.write).F_Function_);
        ((C_Case)V_C.Obj.write).F_Level = F_Current_level;
        ((C_Statement)V_C.Obj).M__Construct();
        F_Keep_statements.Add_obj_hard(V_C);
        ((C_Case)V_C.Obj.write).F_Condition = 
            M_copy_expr(((C_Case)AL4_system.As_obj(V_E, 
C_Case.NoneObj_C_Case.hard_link).Obj).F_Condition).Obj.Assign_hard(
            ((C_Case)V_C.Obj.write).F_Condition);
        ((C_Case)V_C.Obj.write).F_Range1 = 
            M_copy_expr(((C_Case)AL4_system.As_obj(V_E, 
C_Case.NoneObj_C_Case.hard_link).Obj).F_Range1).Obj.Assign_hard(
            ((C_Case)V_C.Obj.write).F_Range1);
        ((C_Case)V_C.Obj.write).F_Range2 = 
            M_copy_expr(((C_Case)AL4_system.As_obj(V_E, 
C_Case.NoneObj_C_Case.hard_link).Obj).F_Range2).Obj.Assign_hard(
            ((C_Case)V_C.Obj.write).F_Range2);
        // F_Values gets the same C_Var objects as the original case, not copies of them.
        int XforLimit2 = ((C_Case)AL4_system.As_obj(V_E, 
C_Case.NoneObj_C_Case.hard_link).Obj).F_Values.Count;
        for (int V_Vinx=0; V_Vinx<XforLimit2; V_Vinx++) {
          V_V = ((C_Case)AL4_system.As_obj(V_E, 
C_Case.NoneObj_C_Case.hard_link).Obj).F_Values[V_Vinx].Obj.Assign_hard(
              V_V); 
          ((C_Case)V_C.Obj.write).F_Values.Add_obj_hard(V_V);
        }
        V_Exto = V_C.Obj.Assign_hard(V_Exto);
      }
        // The copy is appended before its line and inline index are set and before its block is
        // filled.
        X_Dest.Add_obj_hard(V_Exto);
        ((C_Statement)V_Exto.Obj.write).F_Line = 
            ((C_Statement)V_E.Obj).F_Line;
        ((C_Statement)V_Exto.Obj.write).F_Inline_index = 
            ((C_Statement)V_E.Obj).F_Inline_index;
        C_Statement XwR1 = ((C_Statement)V_Exto.Obj.write); 
              // A per-inlining tag is appended to the inline index. For example, an empty index
              // with F_set_inline_index 3 becomes "i3_", and copying it again with 5 gives
              // "i3_i5_".
              XwR1.F_Inline_index = XwR1.F_Inline_index+"i"+AL4_system.Str(
              F_set_inline_index)+"_";
        // The nested block is copied into the new statement's own F_Block_ and keeps the same
        // X_Line.
        if (((C_Statement)V_E.Obj).F_Block_.Count>0) {
          if (!(M_obtain_inlined_function_statements(
              ((C_Statement)V_Exto.Obj).F_Block_, 
              ((C_Statement)V_E.Obj).F_Block_, X_Line))) {
             // A failed nested copy ends the loop at once with false, and the statements after it
             // are not copied.
             return Result;
          }
        }
        // An error is raised for a statement that is not an assignment, a for loop or a case.
        if (AL4_system.Is_none(V_Exto)) {
          ((C_Parser)F_Parse.Obj).M_Err(
          "Can not copy statement while inlining");
        }
    }
    // Example: with a failure recorded in an earlier call and none in this one, the result is true
    // and the flag is set back to true.
    Result = !(F_failed_copy_expr);
    F_failed_copy_expr = F_failed_copy_expr || V_Was_failed;
    return Result;
    } catch (OutOfMemoryException ex) {
        AL4_system.Any_exception(ex);
        if (AL4_system.Recursion_counter>1) throw;
      return false;
    } catch (TooDeepRecursionException ex) {
        AL4_system.Any_exception(ex);
        if (AL4_system.Recursion_counter>1) throw;
      return false;
    } finally {
     // Every local hard reference taken in the loop is released here on every exit path, including
     // early returns and exceptions.
     AL4_system.Recursion_counter--;
     V_E.Ref_dec_hard();
     V_Exto.Ref_dec_hard();
     V_A.Ref_dec_hard();
     V_As.Ref_dec_hard();
     V_Ass.Ref_dec_hard();
     V_F.Ref_dec_hard();
     V_C.Ref_dec_hard();
     V_V.Ref_dec_hard();
    }
  }


    /// <summary>
    /// Returns true if variable X_V appears anywhere in expression X_E. It checks F_This_, the
    /// three arguments and then each entry of F_Items_; F_Array_ and F_Owned_ are not searched.
    /// </summary>
    public static bool M_var_present_in_expr(Ref_obj X_E, Ref_obj X_V) {
     if (++CNT_M_var_present_in_expr==0) {
      }
     if (AL4_system.Recursion_counter>128) throw new TooDeepRecursionException();
     AL4_system.Recursion_counter++;
    bool Result = false;
    Ref_obj V_Item = C_Expr.NoneObj_C_Expr.hard_link;
    try {
    // A None expression has no variable, so the answer is false.
    if (AL4_system.Is_none(X_E)) {
      return Result;
    }
    // Variables are compared by reference identity, not by name.
    if (((C_Expr)X_E.Obj).F_Var_arg==X_V) {
      Result = true;
      return Result;
    }
    Result = M_var_present_in_expr(((C_Expr)X_E.Obj).F_This_, X_V);
    Result = Result || M_var_present_in_expr(((C_Expr)X_E.Obj).F_Arg1_, 
        X_V);
    Result = Result || M_var_present_in_expr(((C_Expr)X_E.Obj).F_Arg2_, 
        X_V);
    Result = Result || M_var_present_in_expr(((C_Expr)X_E.Obj).F_Arg3_, 
        X_V);
    // The item list is scanned only when none of the operand subtrees matched.
    if (Result) {
      return Result;
    }
    int XforLimit1 = ((C_Expr)X_E.Obj).F_Items_.Count;
    for (int V_I=0; V_I<XforLimit1; V_I++) {
      V_Item = ((C_Expr)X_E.Obj).F_Items_[V_I].Obj.Assign_hard(V_Item);
      Result = M_var_present_in_expr(V_Item, X_V);
      if (Result) {
        return Result;
      }
    }
    return Result;
    } catch (TooDeepRecursionException ex) {
        AL4_system.Any_exception(ex);
        if (AL4_system.Recursion_counter>1) throw;
return false;
    } finally {
     AL4_system.Recursion_counter--;
     V_Item.Ref_dec_hard();
    }
  }


    /// <summary>
    /// Copies the statements that run before source expression X_Source into the F_Before_assign_
    /// list of X_Dest. The line number of the first such statement is passed as X_Line for the new
    /// copies. This method has no recursion guard of its own; the guard in
    /// M_obtain_inlined_function_statements applies.
    /// </summary>
    public virtual void M_copy_before_assign_statements(Ref_obj X_Dest, 
        Ref_obj X_Source) {
     if (++CNT_M_copy_before_assign_statements==0) {
      }
    Ref_obj V_E = C_Statement.NoneObj_C_Statement.hard_link;
    try {
    int XforLimit1 = ((C_Expr)X_Source.Obj).F_Before_assign_.Count;
    // An empty list needs no copying, and index 0 is read only when the list has at least one
    // entry.
    if (XforLimit1>0) {
      V_E = ((C_Expr)X_Source.Obj).F_Before_assign_[0].Obj.
          Assign_hard(V_E);
      if (!(M_obtain_inlined_function_statements(((C_Expr)X_Dest.Obj).F_Before_assign_,
          ((C_Expr)X_Source.Obj).F_Before_assign_, ((C_Statement)V_E.Obj).F_Line))) {
        return;
      }
      if (F_failed_copy_expr) {
        return;
      }
    }
    } finally {
     V_E.Ref_dec_hard();
    }
  }


    /// <summary>
    /// Returns true only when every expression in the statement list X_B and in all nested blocks
    /// passes M_all_expr_in_import. An empty list returns true.
    /// </summary>
    public virtual bool M_all_called_functions_in_import(DynAObj X_B) {
     if (++CNT_M_all_called_functions_in_import==0) {
      }
     if (AL4_system.Recursion_counter>128) throw new TooDeepRecursionException();
     AL4_system.Recursion_counter++;
    bool Result = false;
    Ref_obj V_E = C_Statement.NoneObj_C_Statement.hard_link;
    Ref_obj V_A = C_Assign.NoneObj_C_Assign.hard_link;
    Ref_obj V_C = C_Case.NoneObj_C_Case.hard_link;
    Ref_obj V_F = C_For.NoneObj_C_For.hard_link;
    try {
    int XforLimit1 = X_B.Count;
    for (int V_Inx=0; V_Inx<XforLimit1; V_Inx++) {
      V_E = X_B[V_Inx].Obj.Assign_hard(V_E);
      if (!(AL4_system.Is_none(AL4_system.As_obj(V_E, 
          C_Assign.NoneObj_C_Assign.hard_link)) )) {
        V_A = AL4_system.As_obj(V_E, 
          C_Assign.NoneObj_C_Assign.hard_link).Obj.Assign_hard(V_A);
        // For an assignment, the destination is checked only if the source passes, because &&
        // short-circuits.
        Result = M_all_expr_in_import(((C_Assign)V_A.Obj).F_Source);
        Result = Result && M_all_expr_in_import(((C_Assign)V_A.Obj).F_Dest);
      } else if (!(AL4_system.Is_none(AL4_system.As_obj(V_E, C_Case.NoneObj_C_Case.hard_link)) )) {
        V_C = AL4_system.As_obj(V_E, C_Case.NoneObj_C_Case.hard_link).Obj.Assign_hard(V_C);
        Result = M_all_expr_in_import(((C_Case)V_C.Obj).F_Condition);
        Result = Result && M_all_expr_in_import(((C_Case)V_C.Obj).F_Range1);
        Result = Result && M_all_expr_in_import(((C_Case)V_C.Obj).F_Range2);
        // Case statements also check F_Formatted, which the inlining copy above does not copy.
        Result = Result && M_all_expr_in_import(((C_Case)V_C.Obj).F_Formatted);
      } else if (!(AL4_system.Is_none(AL4_system.As_obj(V_E, 
          C_For.NoneObj_C_For.hard_link)) )) {
        V_F = AL4_system.As_obj(V_E, 
          C_For.NoneObj_C_For.hard_link).Obj.Assign_hard(V_F);
        Result = M_all_expr_in_import(((C_For)V_F.Obj).F_Array);
        Result = Result && M_all_expr_in_import(((C_For)V_F.Obj).F_Range1);
        Result = Result && M_all_expr_in_import(((C_For)V_F.Obj).F_Range2);
      }
      // The first failing statement stops the walk, and its nested block is not visited.
      if (!(Result)) {
        return Result;
      }
      // The nested block is checked only after the statement's own expressions pass.
      if (((C_Statement)V_E.Obj).F_Block_.Count>0 && !(M_all_called_functions_in_import(((C_Statement)V_E.Obj).F_Block_))) {
        Result = false;
        return Result;
      }
    }
    Result = true;
    return Result;
    } catch (TooDeepRecursionException ex) {
        AL4_system.Any_exception(ex);
        if (AL4_system.Recursion_counter>1) throw;
return false;
    } finally {
     AL4_system.Recursion_counter--;
     V_E.Ref_dec_hard();
     V_A.Ref_dec_hard();
     V_C.Ref_dec_hard();
     V_F.Ref_dec_hard();
    }
  }


    /// <summary>
    /// Checks one expression tree: it returns true when each function call in it belongs to no
    /// class or to a class in the current class's F_Import_ list. A None expression counts as
    /// passing.
    /// </summary>
    public virtual bool M_all_expr_in_import(Ref_obj X_E) {
     if (++CNT_M_all_expr_in_import==0) {
      }
     if (AL4_system.Recursion_counter>128) throw new TooDeepRecursionException();
     AL4_system.Recursion_counter++;
    bool Result = false;
    Ref_obj V_Item = C_Expr.NoneObj_C_Expr.hard_link;
    try {
    if (AL4_system.Is_none(X_E)) {
      Result = true;
      return Result;
    }
    // Operands are checked before the call itself, and the first failure ends the chain through
    // &&.
    Result = M_all_expr_in_import(((C_Expr)X_E.Obj).F_Arg1_);
    Result = Result && M_all_expr_in_import(((C_Expr)X_E.Obj).F_Arg2_);
    Result = Result && M_all_expr_in_import(((C_Expr)X_E.Obj).F_Arg3_);
    Result = Result && M_all_expr_in_import(((C_Expr)X_E.Obj).F_This_);
    Result = Result && M_all_expr_in_import(((C_Expr)X_E.Obj).F_Array_);
    Result = Result && M_all_expr_in_import(((C_Expr)X_E.Obj).F_Owned_);
    if (!(Result)) {
      return Result;
    }
    int XforLimit1 = ((C_Expr)X_E.Obj).F_Items_.Count;
    for (int V_I=0; V_I<XforLimit1; V_I++) {
      V_Item = ((C_Expr)X_E.Obj).F_Items_[V_I].Obj.Assign_hard(V_Item);
      if (!(M_all_expr_in_import(V_Item))) {
        Result = false;
        return Result;
      }
    }
    // A node that is not a FUN call, or a call whose function has no class, passes once its
    // operands and items have passed.
    if (((C_Expr)X_E.Obj).F_Operation!=C_Expr.E_operation.FUN || AL4_system.Is_none(((C_Fun
        )((C_Expr)X_E.Obj).F_Fun_.Obj).M_Class())) {
      return Result;
    }
    // Example: a call to a function of class T returns true only if T is in the import list of the
    // compiler's current class.
    Result = ((C_Type)((C_Compiler)M_comp(F_Parse).Obj).F_Current_class.
        Obj).F_Import_.Contains(((C_Fun)((C_Expr)X_E.Obj).F_Fun_.Obj).
        M_Class());
    return Result;
    } catch (TooDeepRecursionException ex) {
        AL4_system.Any_exception(ex);
        if (AL4_system.Recursion_counter>1) throw;
return false;
    } finally {
     AL4_system.Recursion_counter--;
     V_Item.Ref_dec_hard();
    }
  }


  /// <summary>
  /// Reports whether this function may have side effects and caches only a positive answer; a false
  /// answer is computed again on each call.
  /// </summary>
  public virtual bool M_Has_side_effects() {
      if (++CNT_M_Has_side_effects==0) {
      }
    bool Result = false;
    // F_checking_now guards against cycles. If the function is reached again while its own check
    // is running, for example through recursion, it is treated as having side effects.
    if (F_checking_now) {
      Result = true;
      return Result;
    }
    // At this point the flag is always false, because a true flag returned above; restoring it in
    // the finally clears the guard.
    bool V_Was_checking_now = F_checking_now;
    try {
      F_checking_now = true;
      if (F_has_side_effects) {
        Result = true;
        return Result;
      }
      // The compiler examines this function's body F_Block, and its answer is stored in
      // F_has_side_effects.
      Result = ((C_Compiler)((C_Type)M_Class().Obj).
          M_Compiler().Obj).M_Check_expressions_for_side_effects(hard_link, 
          F_Block);
      F_has_side_effects = Result;
    } finally {
      F_checking_now = V_Was_checking_now;
    }
    return Result;
  }
}
}
