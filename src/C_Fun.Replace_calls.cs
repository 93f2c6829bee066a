/*
 * Walks a parsed program's statement lists and expression trees for three jobs: marking variables
 * as used, clearing assignments to one chosen variable, and replacing calls to functions with a
 * constant or with the function's single returned expression. The walkers recurse through nested
 * statement blocks, each assignment's F_Back_ statement, and, inside expressions, the
 * F_Assignments_ and F_Before_assign_ statement lists, so statement walks and expression walks
 * call each other. Each recursive walker raises the shared AL4_system.Recursion_counter and throws
 * past 128. A too-deep or out-of-memory failure climbs to the outermost guarded call, which
 * swallows it and returns. Replacement also keeps counts on the compiler object reached through
 * M_comp(F_Parse), with a cap for each kind of rewrite.
 */
using System;
using AL4;
namespace AL4_project
{
public partial class C_Fun : AL4.AL4_object
{
/*SP*/public static void M_walk_statements_marking_vars_used(AL4.DynAObj X_B)
// simulated parameter: B
{if(++CNT_M_walk_statements_marking_vars_used==0) {}
// args: par:X_B
   if (AL4_system.Recursion_counter>128) throw new AL4.TooDeepRecursionException();
   // Sets F_Used_for_r on every variable read by the statements in X_B and, recursively, in their
   // nested blocks and F_Back_ statements. The depth check above runs before this increment, so
   // the call that throws TooDeepRecursionException never counts itself; its caller, whose
   // increment is already in place, catches it.
   AL4_system.Recursion_counter++;
   AL4.Ref_obj s = C_Statement.NoneObj_C_Statement.hard_link;
   // cl is a scratch one-item list: a lone F_Back_ statement is wrapped in it because the walk
   // takes a statement list, and it is cleared before each reuse.
   AL4.DynAObj cl = new AL4.DynAObj(C_Statement.NoneObj_C_Statement.hard_link);
   try
   {
   for(int I=X_B.Count, ElC_5=0; ElC_5<I; ElC_5++)
   {
      s=X_B[ElC_5].Obj.Assign_hard(s);
      // Work kinds are grouped by how the statement is read: the first group as C_Assign, the next
      // as C_For, the third as C_Case. The last listed kind and any unlisted value touch no
      // expression, but their F_Block_ is still walked below.
      switch (((C_Statement)s.Obj).F_Work)
      {
         case 0:
         case 1:
         case 2:
         case 3:
         case 10:
         case 13:
         case 14:
         case 15:
            // A destination that is a plain VAR expression is not marked. Any other destination
            // expression is walked, so the variables inside it are marked.
            if (((C_Expr)((C_Assign)(AL4.AL4_system.As_obj(s,C_Assign.NoneObj_C_Assign.hard_link)).Obj).F_Dest.Obj).F_Operation == C_Expr.E_operation.VAR) {} 
            else
            {
               M_mark_used_variables(((C_Assign)(AL4.AL4_system.As_obj(s,C_Assign.NoneObj_C_Assign.hard_link)).Obj).F_Dest);
            }

            M_mark_used_variables(((C_Assign)(AL4.AL4_system.As_obj(s,C_Assign.NoneObj_C_Assign.hard_link)).Obj).F_Source);
            // F_Back_ is an optional single statement; when it exists it is wrapped in cl and
            // walked like a one-statement block.
            if (!(AL4.AL4_system.Is_none(((C_Assign)(AL4.AL4_system.As_obj(s,C_Assign.NoneObj_C_Assign.hard_link)).Obj).F_Back_)))
            {
               cl.Clear();
               cl.Add_obj_hard(((C_Assign)(AL4.AL4_system.As_obj(s,C_Assign.NoneObj_C_Assign.hard_link)).Obj).F_Back_);
               M_walk_statements_marking_vars_used(cl);
            }

            break;
         case 4:
         case 5:
         case 9:
            ((C_Var)(((C_For)(AL4.AL4_system.As_obj(s,C_For.NoneObj_C_For.hard_link)).Obj.write).F_Var.Obj.write)).F_Used_for_r=true;
            // The loop variable is marked on the line above before its array and range bounds,
            // whether or not the loop body reads it.
            M_mark_used_variables(((C_For)(AL4.AL4_system.As_obj(s,C_For.NoneObj_C_For.hard_link)).Obj).F_Array);
            M_mark_used_variables(((C_For)(AL4.AL4_system.As_obj(s,C_For.NoneObj_C_For.hard_link)).Obj).F_Range1);
            M_mark_used_variables(((C_For)(AL4.AL4_system.As_obj(s,C_For.NoneObj_C_For.hard_link)).Obj).F_Range2);
            break;
         case 6:
         case 7:
         case 8:
         case 11:
            // For this group the condition, both range ends and the formatted expression are all
            // walked; M_mark_used_variables returns at once for any that is none.
            M_mark_used_variables(((C_Case)(AL4.AL4_system.As_obj(s,C_Case.NoneObj_C_Case.hard_link)).Obj).F_Condition);
            M_mark_used_variables(((C_Case)(AL4.AL4_system.As_obj(s,C_Case.NoneObj_C_Case.hard_link)).Obj).F_Range1);
            M_mark_used_variables(((C_Case)(AL4.AL4_system.As_obj(s,C_Case.NoneObj_C_Case.hard_link)).Obj).F_Range2);
            M_mark_used_variables(((C_Case)(AL4.AL4_system.As_obj(s,C_Case.NoneObj_C_Case.hard_link)).Obj).F_Formatted);
            break;
         case 12:
            break;
      }

      // Every statement's nested block is walked after its own expressions, whatever its work
      // kind.
      M_walk_statements_marking_vars_used(((C_Statement)(s.Obj)).F_Block_);
   }
   }
   catch(System.OutOfMemoryException ex)
   {
      // ignore
      AL4.AL4_system.Any_exception(ex);
      // Recursion_counter still includes this call here, because finally runs after the catch. A
      // value above 1 means a guarded caller exists, so the exception is rethrown and unwinds to
      // the outermost call. At 1 that call swallows it and returns, with the marking left partial.
      if(AL4_system.Recursion_counter>1)throw;
      return;
   }
   catch(TooDeepRecursionException ex)
   {
      // ignore
      AL4.AL4_system.Any_exception(ex);
      if(AL4_system.Recursion_counter>1)throw;
      return;
   }
   finally
   {
      // Decrementing here balances the increment on every exit path, including return and rethrow.
      AL4_system.Recursion_counter--;
      s.Ref_dec_hard();
      cl.Release_objects_hard();
   }
}


/*SP*/public virtual void M_walk_statements_removing_dest(AL4.DynAObj X_B)
// simulated parameter: B
{if(++CNT_M_walk_statements_removing_dest==0) {}
// args: par:X_B
   if (AL4_system.Recursion_counter>128) throw new AL4.TooDeepRecursionException();
   // Clears every assignment whose destination is the plain variable F_removing_var, in X_B and in
   // nested blocks and F_Back_ statements, and deletes such statements where the rule below
   // allows.
   AL4_system.Recursion_counter++;
   int I = 0;
   AL4.Ref_obj s = C_Statement.NoneObj_C_Statement.hard_link;
   AL4.Ref_obj a = C_Assign.NoneObj_C_Assign.hard_link;
   bool ok = false;
   AL4.DynAObj cl = new AL4.DynAObj(C_Statement.NoneObj_C_Statement.hard_link);
   try
   {
   for(I=X_B.Count - 1; I>=0; I--)
   {
      s=X_B[I].Obj.Assign_hard(s);
      switch (((C_Statement)s.Obj).F_Work)
      {
         case 0:
         case 1:
         case 2:
         case 3:
         case 10:
         case 13:
         case 14:
         case 15:
            a=(AL4.AL4_system.As_obj(s,C_Assign.NoneObj_C_Assign.hard_link)).Obj.Assign_hard(a);
            ok = false;
            // Only a destination that is exactly a VAR expression for F_removing_var matches; any
            // other destination form is left alone. A match sets the destination to the None
            // expression.
            if (((C_Expr)(((C_Assign)(a.Obj)).F_Dest.Obj)).F_Operation == C_Expr.E_operation.VAR && ((C_Expr)(((C_Assign)(a.Obj)).F_Dest.Obj)).F_Var_arg == F_removing_var)
            {
               ((C_Assign)(a.Obj.write)).F_Dest = C_Expr.NoneObj_C_Expr.hard_link.Obj.Assign_hard(((C_Assign)(a.Obj.write)).F_Dest);
               ok = true;
            }

            // The statement itself is deleted only when its work kind is not 3 and its source is
            // not a call to a non-system function, as judged by M_is_fun. Otherwise it stays with
            // an empty destination, so such a source call stays in the code.
            if (ok && !(new FixAInt(new int[]{3}).Contains(((C_Statement)s.Obj).F_Work)) && !(M_is_fun(((C_Assign)(a.Obj)).F_Source)))
            {
               C_System_functions.M_Console_color(14);
               Console.Write("delete stmt: " + AL4_system.Str(((C_Statement)(s.Obj)).F_Total_stmt) + " obj: " + AL4_system.Str(C_System_functions.M_Total_obj_index(s)) + " (line: " + AL4_system.Str(((C_Statement)(s.Obj)).F_Line + 1) + ")\r\n");
               C_System_functions.M_Console_color(7);
               if (I>=0 && I<X_B.Count) X_B.Delete(I);
            }

            // s still holds a hard link to the statement even after its deletion, so its F_Back_
            // and F_Block_ are still walked.
            if (!(AL4.AL4_system.Is_none(((C_Assign)(AL4.AL4_system.As_obj(s,C_Assign.NoneObj_C_Assign.hard_link)).Obj).F_Back_)))
            {
               cl.Clear();
               cl.Add_obj_hard(((C_Assign)(AL4.AL4_system.As_obj(s,C_Assign.NoneObj_C_Assign.hard_link)).Obj).F_Back_);
               M_walk_statements_removing_dest(cl);
            }

            break;
         // Loop, case and remaining kinds hold no assignment to clear; only their nested block is
         // walked below.
         case 4:
            break;
         case 5:
            break;
         case 6:
            break;
         case 7:
            break;
         case 8:
            break;
         case 9:
            break;
         case 11:
            break;
         case 12:
            break;
      }

      M_walk_statements_removing_dest(((C_Statement)(s.Obj)).F_Block_);
   }
   }
   catch(System.OutOfMemoryException ex)
   {
      // ignore
      AL4.AL4_system.Any_exception(ex);
      if(AL4_system.Recursion_counter>1)throw;
      return;
   }
   catch(TooDeepRecursionException ex)
   {
      // ignore
      AL4.AL4_system.Any_exception(ex);
      if(AL4_system.Recursion_counter>1)throw;
      return;
   }
   finally
   {
      // a is released as well, because the assignment branch takes a hard link to it.
      AL4_system.Recursion_counter--;
      s.Ref_dec_hard();
      a.Ref_dec_hard();
      cl.Release_objects_hard();
   }
}


/*SP*/public static bool M_is_fun(AL4.Ref_obj X_E)
// simulated parameter: E
{if(++CNT_M_is_fun==0) {}
// args: par:X_E
// locals: R
   bool R = false;
   // True only for a FUN expression whose called function does not have F_Is_system set. Every
   // other operation gives false without reading F_Fun_.
   R = ((C_Expr)(X_E.Obj)).F_Operation == C_Expr.E_operation.FUN;
   if (!R) { return R;}

   if (((C_Fun)(((C_Expr)(X_E.Obj)).F_Fun_.Obj)).F_Is_system) { R = false;}

   return R;
}


/*SP*/public static void M_mark_used_variables(AL4.Ref_obj X_E)
// simulated parameter: E
{if(++CNT_M_mark_used_variables==0) {}
// args: par:X_E
   if (AL4_system.Recursion_counter>128) throw new AL4.TooDeepRecursionException();
   // Walks expression X_E depth first: the operands, this, the items, then the array and owner
   // subexpressions, and finally the statement lists attached to the expression, marking each VAR
   // it reaches. A none X_E returns at once, which ends every branch of the recursion.
   AL4_system.Recursion_counter++;
   AL4.Ref_obj q = C_Expr.NoneObj_C_Expr.hard_link;
   AL4.DynAObj cl = new AL4.DynAObj(C_Statement.NoneObj_C_Statement.hard_link);
   AL4.Ref_obj s = C_Statement.NoneObj_C_Statement.hard_link;
   try
   {
   if (AL4_system.Is_none(X_E))
   {
      return;
   }

   M_mark_used_variables(((C_Expr)(X_E.Obj)).F_Arg1_);
   M_mark_used_variables(((C_Expr)(X_E.Obj)).F_Arg2_);
   M_mark_used_variables(((C_Expr)(X_E.Obj)).F_Arg3_);
   M_mark_used_variables(((C_Expr)(X_E.Obj)).F_This_);
   for(int I=((C_Expr)(X_E.Obj)).F_Items_.Count, ElC_2=0; ElC_2<I; ElC_2++)
   {
      q=((C_Expr)(X_E.Obj)).F_Items_[ElC_2].Obj.Assign_hard(q);
      M_mark_used_variables(q);
   }

   // For a VAR, F_Used_for_r is set on the variable. When F_Replaced is set, it is also set on the
   // variable in F_Replace_to_, so a replacement target counts as used too.
   if (((C_Expr)(X_E.Obj)).F_Operation == C_Expr.E_operation.VAR)
   {
      if (((C_Var)(((C_Expr)(X_E.Obj)).F_Var_arg.Obj)).F_Replaced)
      {
         ((C_Var)(((C_Var)(((C_Expr)(X_E.Obj.write)).F_Var_arg.Obj.write)).F_Replace_to_.Obj.write)).F_Used_for_r = true;
      }

      ((C_Var)(((C_Expr)(X_E.Obj.write)).F_Var_arg.Obj.write)).F_Used_for_r = true;
   }

   M_mark_used_variables(((C_Expr)(X_E.Obj)).F_Array_);
   M_mark_used_variables(((C_Expr)(X_E.Obj)).F_Owned_);
   // F_Assignments_ is walked as a statement list, so the statement walk and the expression walk
   // recurse into each other here.
   M_walk_statements_marking_vars_used(((C_Expr)(X_E.Obj)).F_Assignments_);
   // F_Before_assign_ is copied into cl with hard links, cleared, walked through cl, and refilled
   // from cl with weak links in the same order; statements [p, q] come back as [p, q]. cl holds
   // hard links to them while the list is empty.
   if (((C_Expr)(X_E.Obj)).F_Before_assign_.Count>0)
   {
      cl.Clear();
      for(int I_1=((C_Expr)(X_E.Obj)).F_Before_assign_.Count, ElC_3=0; ElC_3<I_1; ElC_3++)
      {
         s=((C_Expr)(X_E.Obj)).F_Before_assign_[ElC_3].Obj.Assign_hard(s);
         cl.Add_obj_hard(s);
      }

      ((C_Expr)(X_E.Obj)).F_Before_assign_.Clear();
      M_walk_statements_marking_vars_used(cl);
      for(int I_2=cl.Count, ElC_4=0; ElC_4<I_2; ElC_4++)
      {
         s=cl[ElC_4].Obj.Assign_hard(s);
         ((C_Expr)(X_E.Obj.write)).F_Before_assign_.Add_obj_weak(s);
      }

   }

   }
   catch(System.OutOfMemoryException ex)
   {
      // ignore
      AL4.AL4_system.Any_exception(ex);
      if(AL4_system.Recursion_counter>1)throw;
      return;
   }
   catch(TooDeepRecursionException ex)
   {
      // ignore
      AL4.AL4_system.Any_exception(ex);
      if(AL4_system.Recursion_counter>1)throw;
      return;
   }
   finally
   {
      // cl drops its hard links only here, after the weak links have been re-added to
      // F_Before_assign_.
      AL4_system.Recursion_counter--;
      q.Ref_dec_hard();
      cl.Release_objects_hard();
      s.Ref_dec_hard();
   }
}


/*SP*/public static bool M_has_statements(AL4.DynAObj X_B)
// simulated parameter: B
{if(++CNT_M_has_statements==0) {}
// args: par:X_B
// locals: R
   bool R = false;
   // Returns true at the first statement whose work kind is not COMMENT. An empty list, or one
   // with only comments, gives false. It does not recurse, so it has no depth guard.
   AL4.Ref_obj s = C_Statement.NoneObj_C_Statement.hard_link;
   try
   {
   for(int I=X_B.Count, ElC_2=0; ElC_2<I; ElC_2++)
   {
      s=X_B[ElC_2].Obj.Assign_hard(s);
      if (!(((C_Statement)(s.Obj)).F_Work == C_Statement.E_work.COMMENT))
      {
         R = true;
         return R;
      }

   }

   return R;
   }
   finally
   {
      s.Ref_dec_hard();
   }
}


/*SP*/public virtual void M_replace_calls_to_functions(AL4.DynAObj X_B)
// simulated parameter: B
{if(++CNT_M_replace_calls_to_functions==0) {}
// args: par:X_B
   if (AL4_system.Recursion_counter>128) throw new AL4.TooDeepRecursionException();
   // Rewrites calls inside every expression of the statements in X_B. A statement's nested block
   // is handled before the statement's own expressions, so inner blocks are rewritten first.
   AL4_system.Recursion_counter++;
   AL4.Ref_obj s = C_Statement.NoneObj_C_Statement.hard_link;
   AL4.DynAObj cl = new AL4.DynAObj(C_Statement.NoneObj_C_Statement.hard_link);
   AL4.Ref_obj a = C_Assign.NoneObj_C_Assign.hard_link;
   try
   {
   for(int I=X_B.Count, ElC_5=0; ElC_5<I; ElC_5++)
   {
      s=X_B[ElC_5].Obj.Assign_hard(s);
      if (((C_Statement)(s.Obj)).F_Block_.Count > 0)
      {
         M_replace_calls_to_functions(((C_Statement)(s.Obj)).F_Block_);
      }

      switch (((C_Statement)s.Obj).F_Work)
      {
         case 0:
         case 1:
         case 2:
         case 3:
         case 10:
         case 13:
         case 14:
         case 15:
            // Destination and source are both rewritten, then the F_Back_ statement through cl,
            // all before the constant check below.
            M_replace_in_expr(((C_Assign)(AL4.AL4_system.As_obj(s,C_Assign.NoneObj_C_Assign.hard_link)).Obj).F_Dest);
            M_replace_in_expr(((C_Assign)(AL4.AL4_system.As_obj(s,C_Assign.NoneObj_C_Assign.hard_link)).Obj).F_Source);
            if (!AL4.AL4_system.Is_none(((C_Assign)(AL4.AL4_system.As_obj(s,C_Assign.NoneObj_C_Assign.hard_link)).Obj).F_Back_))
            {
               cl.Clear();
               cl.Add_obj_hard(((C_Assign)(AL4.AL4_system.As_obj(s,C_Assign.NoneObj_C_Assign.hard_link)).Obj).F_Back_);
               M_replace_calls_to_functions(cl);
            }

            a=(AL4.AL4_system.As_obj(s,C_Assign.NoneObj_C_Assign.hard_link)).Obj.Assign_hard(a);
            // An ASSIGN whose destination is a CONST bound to the compiler's F_NONE_c and whose
            // source is also a CONST is turned into a COMMENT statement. The source constant's
            // variable gets F_Str_c set to the marker text.
            if (((C_Statement)s.Obj).F_Work == C_Statement.E_work.ASSIGN && ((C_Expr)(((C_Assign)(a.Obj)).F_Dest.Obj)).F_Operation == C_Expr.E_operation.CONST && ((C_Expr)(((C_Assign)(a.Obj)).F_Dest.Obj)).F_Var_arg == ((C_Compiler)(M_comp(F_Parse).Obj)).F_NONE_c && ((C_Expr)(((C_Assign)(a.Obj)).F_Source.Obj)).F_Operation == C_Expr.E_operation.CONST)
            {
               ((C_Statement)(s.Obj.write)).F_Work = C_Statement.E_work.COMMENT;
               ((C_Var)(((C_Expr)(((C_Assign)(a.Obj.write)).F_Source.Obj.write)).F_Var_arg.Obj.write)).F_Str_c = "removed const";
            }

            break;
         case 4:
         case 5:
         case 9:
            ((C_Var)(((C_For)(AL4.AL4_system.As_obj(s,C_For.NoneObj_C_For.hard_link)).Obj.write).F_Var.Obj.write)).F_Used_for_r=true;
            // As in the marking walk, the loop variable gets F_Used_for_r before its array and
            // ranges are rewritten.
            M_replace_in_expr(((C_For)(AL4.AL4_system.As_obj(s,C_For.NoneObj_C_For.hard_link)).Obj).F_Array);
            M_replace_in_expr(((C_For)(AL4.AL4_system.As_obj(s,C_For.NoneObj_C_For.hard_link)).Obj).F_Range1);
            M_replace_in_expr(((C_For)(AL4.AL4_system.As_obj(s,C_For.NoneObj_C_For.hard_link)).Obj).F_Range2);
            break;
         case 6:
         case 7:
         case 8:
         case 11:
            M_replace_in_expr(((C_Case)(AL4.AL4_system.As_obj(s,C_Case.NoneObj_C_Case.hard_link)).Obj).F_Condition);
            M_replace_in_expr(((C_Case)(AL4.AL4_system.As_obj(s,C_Case.NoneObj_C_Case.hard_link)).Obj).F_Range1);
            M_replace_in_expr(((C_Case)(AL4.AL4_system.As_obj(s,C_Case.NoneObj_C_Case.hard_link)).Obj).F_Range2);
            M_replace_in_expr(((C_Case)(AL4.AL4_system.As_obj(s,C_Case.NoneObj_C_Case.hard_link)).Obj).F_Formatted);
            break;
         case 12:
            break;
      }
   }
   }
   catch(System.OutOfMemoryException ex)
   {
      // ignore
      AL4.AL4_system.Any_exception(ex);
      if(AL4_system.Recursion_counter>1)throw;
      return;
   }
   catch(TooDeepRecursionException ex)
   {
      // ignore
      AL4.AL4_system.Any_exception(ex);
      if(AL4_system.Recursion_counter>1)throw;
      return;
   }
   finally
   {
      AL4_system.Recursion_counter--;
      s.Ref_dec_hard();
      cl.Release_objects_hard();
      a.Ref_dec_hard();
   }
}


/*SP*/public virtual void M_replace_in_expr(AL4.Ref_obj X_E)
// simulated parameter: E
{if(++CNT_M_replace_in_expr==0) {}
// args: par:X_E
// locals: c_R, argument, cl, a, single_expr, const_expr
   if (AL4_system.Recursion_counter>128) throw new AL4.TooDeepRecursionException();
   // Rewrites subexpressions first. Then, for a FUN expression, it tries in order: E1 with a
   // constant, E1 with the callee's single returned expression, and E2 for calls on this within
   // the same class. The first replacement that succeeds ends the method.
   AL4_system.Recursion_counter++;
   AL4.Ref_obj c_R = C_Compiler.NoneObj_C_Compiler.hard_link;
   AL4.Ref_obj argument = C_Expr.NoneObj_C_Expr.hard_link;
   AL4.DynAObj cl = new AL4.DynAObj(C_Statement.NoneObj_C_Statement.hard_link);
   AL4.Ref_obj a = C_Statement.NoneObj_C_Statement.hard_link;
   AL4.Ref_obj single_expr = C_Expr.NoneObj_C_Expr.hard_link;
   AL4.Ref_obj const_expr = C_Expr.NoneObj_C_Expr.hard_link;
   bool bl = false;
   try
   {
   // F_level_expr counts nesting across recursive calls on this instance. With the check above 10,
   // levels 0 to 10 are processed, so an expression reached at level 11 is left as it is.
   if (AL4_system.Is_none(X_E) || F_level_expr > 10)
   {
      return;
   }

   c_R=M_comp(F_Parse).Obj.Assign_hard(c_R);
   // The saved level is restored in the inner finally, so the counter returns to its entry value
   // after any return or exception, including the early returns below.
   int level_expr_save = F_level_expr;
   try{
   F_level_expr++;
   // Children are rewritten before this node is examined, so an inner call may already have become
   // a constant or an inlined body when the outer call's arguments are checked.
   M_replace_in_expr(((C_Expr)(X_E.Obj)).F_Arg1_);
   M_replace_in_expr(((C_Expr)(X_E.Obj)).F_Arg2_);
   M_replace_in_expr(((C_Expr)(X_E.Obj)).F_Arg3_);
   M_replace_in_expr(((C_Expr)(X_E.Obj)).F_This_);
   for(int I=((C_Expr)(X_E.Obj)).F_Items_.Count, ElC_3=0; ElC_3<I; ElC_3++)
   {
      argument=((C_Expr)(X_E.Obj)).F_Items_[ElC_3].Obj.Assign_hard(argument);
      M_replace_in_expr(argument);
   }

   M_replace_in_expr(((C_Expr)(X_E.Obj)).F_Array_);
   M_replace_in_expr(((C_Expr)(X_E.Obj)).F_Owned_);
   M_replace_calls_to_functions(((C_Expr)(X_E.Obj)).F_Assignments_);
   // The same copy, clear, walk and weak refill of F_Before_assign_ as in M_mark_used_variables,
   // keeping the statements in order.
   if (((C_Expr)(X_E.Obj)).F_Before_assign_.Count>0)
   {
      cl.Clear();
      for(int I_1=((C_Expr)(X_E.Obj)).F_Before_assign_.Count, ElC_4=0; ElC_4<I_1; ElC_4++)
      {
         a=((C_Expr)(X_E.Obj)).F_Before_assign_[ElC_4].Obj.Assign_hard(a);
         cl.Add_obj_hard(a);
      }

      ((C_Expr)(X_E.Obj)).F_Before_assign_.Clear();
      M_replace_calls_to_functions(cl);
      for(int I_2=cl.Count, ElC_5=0; ElC_5<I_2; ElC_5++)
      {
         a=cl[ElC_5].Obj.Assign_hard(a);
         ((C_Expr)(X_E.Obj.write)).F_Before_assign_.Add_obj_weak(a);
      }

   }

   if (((C_Expr)(X_E.Obj)).F_Operation == C_Expr.E_operation.FUN)
   {
      for(int I_3=((C_Expr)(X_E.Obj)).F_Items_.Count, ElC_6=0; ElC_6<I_3; ElC_6++)
      {
         argument=((C_Expr)(X_E.Obj)).F_Items_[ElC_6].Obj.Assign_hard(argument);
         // A call that has any argument passing a field of a variable, or an argument that is not
         // simple (it may have side effects), is left as it is; no replacement of any kind is tried
         // for it: a replacement would run such an argument once per use of its parameter, or not
         // at all.
         if (M_is_field_of_variable(argument) || !M_is_simple_expr(argument))
         {
            return;
         }

      }

      // The constant rewrite needs optimization E1 enabled, a static non-native callee, and
      // F_Count_E1 below M_Maximum_op("E1"). With a maximum of 5 and a count of 5, no further E1
      // rewrite is made.
      if (M_should_optimize("E1") && ((C_Fun)(((C_Expr)(X_E.Obj)).F_Fun_.Obj)).F_Modifiers[C_Fun.E_fun_mod.STATIC] && !((C_Fun)(((C_Expr)(X_E.Obj)).F_Fun_.Obj)).F_Modifiers[C_Fun.E_fun_mod.NATIVE] && ((C_Compiler)(c_R.Obj)).F_Count_E1 < ((C_Compiler)(c_R.Obj)).M_Maximum_op("E1"))
      {
         // M_returning_const gives a CONST only when the callee's first non-comment statement
         // assigns a constant to its result. The call node is then changed in place into a CONST
         // that shares that constant's F_Var_arg, and both the E1 count and the total count rise
         // by one.
         const_expr=((C_Fun)(((C_Expr)(X_E.Obj)).F_Fun_.Obj)).M_returning_const().Obj.Assign_hard(const_expr);
         if (!AL4.AL4_system.Is_none(const_expr))
         {
            M_log_expr(X_E, "E1");
            ((C_Compiler)(c_R.Obj.write)).F_Count_E1 = ((C_Compiler)(c_R.Obj)).F_Count_E1 + 1;
            ((C_Compiler)(c_R.Obj.write)).F_Optimizations_count = ((C_Compiler)(c_R.Obj)).F_Optimizations_count + 1;
            ((C_Expr)(X_E.Obj.write)).F_Operation = C_Expr.E_operation.CONST;
            ((C_Expr)(X_E.Obj.write)).F_Var_arg = ((C_Expr)(const_expr.Obj)).F_Var_arg.Obj.Assign_hard(((C_Expr)(X_E.Obj.write)).F_Var_arg);
            return;
         }

      }

      // The same E1 conditions are checked again when no constant was found. This attempt hands
      // the callee's single returned expression to M_replace_call_fun_with_its_body and counts
      // only when that returns true.
      if (M_should_optimize("E1") && ((C_Fun)(((C_Expr)(X_E.Obj)).F_Fun_.Obj)).F_Modifiers[C_Fun.E_fun_mod.STATIC] && !((C_Fun)(((C_Expr)(X_E.Obj)).F_Fun_.Obj)).F_Modifiers[C_Fun.E_fun_mod.NATIVE] && ((C_Compiler)(c_R.Obj)).F_Count_E1 < ((C_Compiler)(c_R.Obj)).M_Maximum_op("E1"))
      {
         single_expr=C_Expr.NoneObj_C_Expr.hard_link.Obj.Assign_hard(single_expr);
         single_expr=((C_Fun)(((C_Expr)(X_E.Obj)).F_Fun_.Obj)).M_returning_single().Obj.Assign_hard(single_expr);
         if (!AL4.AL4_system.Is_none(single_expr) && M_replace_call_fun_with_its_body(X_E, single_expr, ((C_Expr)(X_E.Obj)).F_Fun_))
         {
            M_log_expr(X_E, "E1");
            ((C_Compiler)(c_R.Obj.write)).F_Count_E1 = ((C_Compiler)(c_R.Obj)).F_Count_E1 + 1;
            ((C_Compiler)(c_R.Obj.write)).F_Optimizations_count = ((C_Compiler)(c_R.Obj)).F_Optimizations_count + 1;
            return;
         }

      }

      // E2 covers callees that are neither static nor native, whose class has no descendant, that
      // do not call base, and only while F_Count_E2 is under its cap.
      if (M_should_optimize("E2") && !((C_Fun)(((C_Expr)(X_E.Obj)).F_Fun_.Obj)).F_Modifiers[C_Fun.E_fun_mod.STATIC] && !((C_Fun)(((C_Expr)(X_E.Obj)).F_Fun_.Obj)).F_Modifiers[C_Fun.E_fun_mod.NATIVE] && !((C_Type)(((C_Fun)(((C_Expr)(X_E.Obj)).F_Fun_.Obj)).M_Class().Obj)).F_Has_descendant && !((C_Fun)(((C_Expr)(X_E.Obj)).F_Fun_.Obj)).F_Calls_base && ((C_Compiler)(c_R.Obj)).F_Count_E2 < ((C_Compiler)(c_R.Obj)).M_Maximum_op("E2"))
      {
         // M_Class of the callee must equal M_Class of this function, and the call must be made on
         // a VAR bound to the compiler's F_THIS_var. Otherwise the method returns without trying
         // E2.
         bl = ((C_Fun)(((C_Expr)(X_E.Obj)).F_Fun_.Obj)).M_Class() == M_Class();
         bl = bl && (((C_Expr)(((C_Expr)(X_E.Obj)).F_This_.Obj)).F_Operation == C_Expr.E_operation.VAR && ((C_Expr)(((C_Expr)(X_E.Obj)).F_This_.Obj)).F_Var_arg == ((C_Compiler)(M_comp(F_Parse).Obj)).F_THIS_var);
         if (!bl)
         {
            return;
         }

         single_expr=((C_Fun)(((C_Expr)(X_E.Obj)).F_Fun_.Obj)).M_returning_single().Obj.Assign_hard(single_expr);
         if (!AL4.AL4_system.Is_none(single_expr) && M_replace_call_fun_with_its_body(X_E, single_expr, ((C_Expr)(X_E.Obj)).F_Fun_))
         {
            M_log_expr(X_E, "E2");
            ((C_Compiler)(c_R.Obj.write)).F_Count_E2 = ((C_Compiler)(c_R.Obj)).F_Count_E2 + 1;
            ((C_Compiler)(c_R.Obj.write)).F_Optimizations_count = ((C_Compiler)(c_R.Obj)).F_Optimizations_count + 1;
         }

      }

   }

   }
   finally
   {F_level_expr=level_expr_save;}
   }
   catch(System.OutOfMemoryException ex)
   {
      // ignore
      AL4.AL4_system.Any_exception(ex);
      if(AL4_system.Recursion_counter>1)throw;
      return;
   }
   catch(TooDeepRecursionException ex)
   {
      // ignore
      AL4.AL4_system.Any_exception(ex);
      if(AL4_system.Recursion_counter>1)throw;
      return;
   }
   finally
   {
      AL4_system.Recursion_counter--;
      c_R.Ref_dec_hard();
      argument.Ref_dec_hard();
      cl.Release_objects_hard();
      a.Ref_dec_hard();
      single_expr.Ref_dec_hard();
      const_expr.Ref_dec_hard();
   }
}


/*SP*/public virtual AL4.Ref_obj M_returning_const()
// simulated returns: R
{if(++CNT_M_returning_const==0) {}
   // Scans F_Block, skipping comments, and decides on the first other statement. It returns that
   // statement's source when it is an ASSIGN of a CONST to the plain variable F_Result, and the
   // None expression otherwise. An empty block, or one with only comments, also gives None.
   AL4.Ref_obj M_r = C_Expr.NoneObj_C_Expr.hard_link;
// locals: s
   AL4.Ref_obj s = C_Statement.NoneObj_C_Statement.hard_link;
   try
   {
   for(int I=F_Block.Count, ElC_2=0; ElC_2<I; ElC_2++)
   {
      s=F_Block[ElC_2].Obj.Assign_hard(s);
      if (((C_Statement)(s.Obj)).F_Work == C_Statement.E_work.COMMENT)
      {
         continue;
      }

      if (((C_Statement)s.Obj).F_Work == C_Statement.E_work.ASSIGN && ((C_Expr)(((C_Assign)((AL4.AL4_system.As_obj(s,C_Assign.NoneObj_C_Assign.hard_link)).Obj)).F_Dest.Obj)).F_Operation == C_Expr.E_operation.VAR && ((C_Expr)(((C_Assign)((AL4.AL4_system.As_obj(s,C_Assign.NoneObj_C_Assign.hard_link)).Obj)).F_Dest.Obj)).F_Var_arg == F_Result && ((C_Expr)(((C_Assign)((AL4.AL4_system.As_obj(s,C_Assign.NoneObj_C_Assign.hard_link)).Obj)).F_Source.Obj)).F_Operation == C_Expr.E_operation.CONST)
      {
         M_r = ((C_Assign)((AL4.AL4_system.As_obj(s,C_Assign.NoneObj_C_Assign.hard_link)).Obj)).F_Source.Obj.Assign_hard(M_r);
         return M_r;
      }

      // Any other first statement ends the search; later statements are never examined.
      M_r = C_Expr.NoneObj_C_Expr.hard_link.Obj.Assign_hard(M_r);
      return M_r;
   }

   return M_r;
   }
   finally
   {
      s.Ref_dec_hard();
   }
}


/*SP*/public static bool M_is_simple_expr(AL4.Ref_obj X_E)
// simulated parameter: E
{if(++CNT_M_is_simple_expr==0) {}
// args: par:X_E
   if (AL4_system.Recursion_counter>128) throw new AL4.TooDeepRecursionException();
   // Decides by operation kind whether X_E is simple. The first listed kinds are simple outright,
   // the last listed are never simple, and the rest depend on their operands. An operation value
   // not listed leaves R false.
   AL4_system.Recursion_counter++;
// locals: R, argument
   bool R = false;
   AL4.Ref_obj argument = C_Expr.NoneObj_C_Expr.hard_link;
   try
   {
   switch (((C_Expr)(X_E.Obj)).F_Operation)
   {
      case 0:
      case 5:
      case 11:
         R = true;
         break;
      case 1:
         // Both operands must be simple; && skips the second check when the first already failed.
         R = M_is_simple_expr(((C_Expr)(X_E.Obj)).F_Arg1_);
         R = R && M_is_simple_expr(((C_Expr)(X_E.Obj)).F_Arg2_);
         break;
      case 2:
      case 3:
      case 4:
         // A call is simple only when its function has modifier 3 set and modifier 2 clear, calls
         // no natives, has no side effects, and every argument is simple itself.
         R = ((C_Fun)(((C_Expr)(X_E.Obj)).F_Fun_.Obj)).F_Modifiers[C_Fun.E_fun_mod.STATIC] && !((C_Fun)(((C_Expr)(X_E.Obj)).F_Fun_.Obj)).F_Modifiers[C_Fun.E_fun_mod.NATIVE] && !((C_Fun)(((C_Expr)(X_E.Obj)).F_Fun_.Obj)).M_Calling_natives() && !((C_Fun)(((C_Expr)(X_E.Obj)).F_Fun_.Obj)).M_Has_side_effects();
         if (!R)
         {
            return R;
         }

         for(int I=((C_Expr)(X_E.Obj)).F_Items_.Count, ElC_3=0; ElC_3<I; ElC_3++)
         {
            argument=((C_Expr)(X_E.Obj)).F_Items_[ElC_3].Obj.Assign_hard(argument);
            R = M_is_simple_expr(argument);
            if (!R)
            {
               return R;
            }

         }

         break;
      case 6:
         // The second operand must be simple, and the third must be either none or simple.
         R = M_is_simple_expr(((C_Expr)(X_E.Obj)).F_Arg2_);
         if (R)
         {
            R = AL4.AL4_system.Is_none(((C_Expr)(X_E.Obj)).F_Arg3_);
            R = R || M_is_simple_expr(((C_Expr)(X_E.Obj)).F_Arg3_);
         }

         break;
      case 12:
      case 13:
      case 14:
      case 15:
         R = M_is_simple_expr(((C_Expr)(X_E.Obj)).F_Arg1_);
         break;
      case 7:
         R = M_is_simple_expr(((C_Expr)(X_E.Obj)).F_Arg1_);
         break;
      case 8:
      case 9:
      case 10:
         R = false;
         break;
   }

   return R;
   }
   catch(AL4.TooDeepRecursionException e1)
   {
      // ignore
      AL4.AL4_system.Any_exception(e1);
      // This guard catches only the recursion exception. At the outermost call, a too-deep
      // expression is reported as not simple.
      if(AL4_system.Recursion_counter>1)throw;
      return false;
   }
   finally
   {
      AL4_system.Recursion_counter--;
      argument.Ref_dec_hard();
   }
}


}
}
