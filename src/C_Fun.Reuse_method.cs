/*
 * Rewrites an assignment in reverse: M_revert_operands makes the C_Assign write X_D into what X_S
 * was. Plain targets simply swap operands, field and method getters become the matching field read
 * or getter call, and setters become setter calls. M_reuse_method records each method it borrows
 * in this function's call lists. M_remap_local_var copies an expression taken from another method
 * and rebinds its free variables to this function's locals, using M_local_vars_used_in to skip
 * untouched subtrees. New expressions stay alive through hard links in F_All_expr while the tree
 * links to them weakly. The recursive helpers share AL4_system.Recursion_counter as a depth limit.
 */
using System;

namespace AL4_project {
// C_Fun:
public partial class C_Fun : AL4.AL4_object {

  // C_Fun.Revert_operands:
  public virtual void M_revert_operands(AL4.Ref_obj X_R, AL4.Ref_obj X_S,
  AL4.Ref_obj X_D) {
    // Counts calls of this method; the empty if body means the comparison has no effect, and every
    // method below opens with the same counter pattern.
    if ((CNT_M_revert_operands = CNT_M_revert_operands + 1) == 0) {/*NOP*/}
    // Both start as hard links to the none expression so the finally block can release them on
    // every path; only the FUN branch replaces them, when it chains a getter's destination into a
    // setter call.
    AL4.Ref_obj reuse_f = C_Expr.NoneObj_C_Expr.hard_link;
    AL4.Ref_obj reuse_expr = C_Expr.NoneObj_C_Expr.hard_link;
    try {
      // X_R is rewritten in place according to the kind of X_S; X_D becomes the value written back
      // and may be none, which the getter cases below require.
      switch (((C_Expr)X_S.Obj).F_Operation) {
        
        // Variable or item.
        case C_Expr.E_operation.VAR:
        // A variable or indexed item can be written directly, so the operands just swap: with X_S
        // = v and X_D = w the assignment becomes v := w.
        case C_Expr.E_operation.INDEX: {
          ((C_Assign)X_R.Obj.write).F_Dest = 
          X_S.Obj.Assign_hard(((C_Assign)X_R.Obj.write).F_Dest);
          ((C_Assign)X_R.Obj.write).F_Source = 
          X_D.Obj.Assign_hard(((C_Assign)X_R.Obj.write).F_Source);
          // Reports an error only when X_D is a field not reachable from a local variable and
          // without an owning type; every other kind of X_D passes.
          M_check_destination_was_simple(X_D);
          break;
        }
        
        // Setter or field.
        case C_Expr.E_operation.FIELD: {
          // Field of local records (including this).
          if (M_is_field_of_variable(((C_Expr)X_S.Obj).F_Arg1_)) {
            ((C_Assign)X_R.Obj.write).F_Dest = 
            X_S.Obj.Assign_hard(((C_Assign)X_R.Obj.write).F_Dest);
            ((C_Assign)X_R.Obj.write).F_Source = 
            X_D.Obj.Assign_hard(((C_Assign)X_R.Obj.write).F_Source);
            M_check_destination_was_simple(X_D);
            break;
          }
          // A field that is not on a local variable and has no F_In_type_ is reported, but
          // execution still continues into the setter test below.
          if (AL4.AL4_system.Is_none(
          ((C_Var)((C_Expr)X_S.Obj).F_Var_arg.Obj).F_In_type_)) {
            ((C_Parser)F_Parse.Obj).M_Err("Field " + 
            ((C_Var)((C_Expr)X_S.Obj).F_Var_arg.Obj).M_Whole_name() + 
            " is not a field of" + " a local record variable and can not" + 
            " be reverted");
          }
          // With a setter method the destination is cleared and the source becomes a FUN
          // expression calling the reused setter with X_D appended as its argument, so the call
          // itself performs the write.
          if (!AL4.AL4_system.Is_none(
          ((C_Var)((C_Expr)X_S.Obj).F_Var_arg.Obj).F_Setter_method_)) {
            // Field of record of "this".
            ((C_Assign)X_R.Obj.write).F_Dest = 
            C_Expr.NoneObj_C_Expr.hard_link.Obj.Assign_hard(
            ((C_Assign)X_R.Obj.write).F_Dest);
            ((C_Assign)X_R.Obj.write).F_Source = C_Expr.New().
            Obj.Assign_hard(((C_Assign)X_R.Obj.write).F_Source);
            ((C_Assign)X_R.Obj).F_Source.Ref_dec_hard();
            ((C_Expr)((C_Assign)X_R.Obj.write).F_Source.Obj.
            write).F_Operation = C_Expr.E_operation.FUN;
            ((C_Expr)((C_Assign)X_R.Obj.write).F_Source.Obj.
            write).F_Fun_ = M_reuse_method(((C_Var)((C_Expr)X_S.Obj).
            F_Var_arg.Obj).F_Setter_method_).Obj.Assign_weak(
            ((C_Expr)((C_Assign)X_R.Obj.write).F_Source.Obj.
            write).F_Fun_);
            ((C_Expr)((C_Assign)X_R.Obj.write).F_Source.Obj.
            write).F_Items_.Add_obj_weak(X_D);
            M_check_destination_was_simple(X_D);
          }
          // Local variable.
          else {
            ((C_Assign)X_R.Obj.write).F_Source = 
            X_D.Obj.Assign_hard(((C_Assign)X_R.Obj.write).F_Source);
          }
          // Without a setter method only F_Source was replaced by X_D, so the destination keeps
          // whatever X_R already held.
          break;
        }
        
        // Call function.
        case C_Expr.E_operation.FUN: 
        // A call is reverted through its accessors. With no X_D, a field getter on f(a) gives a :=
        // receiver.field, and a getter method g on f(a, b) gives b := g(a), since the last item
        // becomes the destination and only Count - 1 items are copied. If both getters are set,
        // the method getter block runs second and its values remain in X_R.
        case C_Expr.E_operation.BASE_FUN: {
          // Field getter,
          if (!AL4.AL4_system.Is_none(((C_Fun)((C_Expr)X_S.Obj).F_Fun_.Obj).
          F_Getter_field_) && AL4.AL4_system.Is_none(X_D)) {
            ((C_Assign)X_R.Obj.write).F_Dest = 
            ((C_Expr)X_S.Obj).F_Items_[0].Obj.Assign_hard(
            ((C_Assign)X_R.Obj.write).F_Dest);
            ((C_Assign)X_R.Obj.write).F_Source = C_Expr.New().
            Obj.Assign_hard(((C_Assign)X_R.Obj.write).F_Source);
            ((C_Assign)X_R.Obj).F_Source.Ref_dec_hard();
            ((C_Expr)((C_Assign)X_R.Obj.write).F_Source.Obj.
            write).F_Operation = C_Expr.E_operation.FIELD;
            ((C_Expr)((C_Assign)X_R.Obj.write).F_Source.Obj.
            write).F_Var_arg = ((C_Fun)((C_Expr)X_S.Obj).F_Fun_.Obj).
            F_Getter_field_.Obj.Assign_hard(((C_Expr)((C_Assign)X_R.Obj.
            write).F_Source.Obj.write).F_Var_arg);
            ((C_Expr)((C_Assign)X_R.Obj.write).F_Source.Obj.
            write).F_Arg1_ = ((C_Expr)X_S.Obj).F_This_.Obj.
            Assign_weak(((C_Expr)((C_Assign)X_R.Obj.write).
            F_Source.Obj.write).F_Arg1_);
          }
          // Method getter,
          if (!AL4.AL4_system.Is_none(((C_Fun)((C_Expr)X_S.Obj).F_Fun_.Obj).
          F_Getter_method_) && AL4.AL4_system.Is_none(X_D)) {
            ((C_Assign)X_R.Obj.write).F_Dest = 
            ((C_Expr)X_S.Obj).F_Items_[((C_Expr)X_S.Obj).F_Items_.Count - 1].
            Obj.Assign_hard(((C_Assign)X_R.Obj.write).F_Dest);
            ((C_Assign)X_R.Obj.write).F_Source = C_Expr.New().
            Obj.Assign_hard(((C_Assign)X_R.Obj.write).F_Source);
            ((C_Assign)X_R.Obj).F_Source.Ref_dec_hard();
            ((C_Expr)((C_Assign)X_R.Obj.write).F_Source.Obj.
            write).F_Operation = C_Expr.E_operation.
            FUN;
            ((C_Expr)((C_Assign)X_R.Obj.write).F_Source.Obj.
            write).F_Fun_ = M_reuse_method(((C_Fun)((C_Expr)X_S.Obj).
            F_Fun_.Obj).F_Getter_method_).Obj.Assign_weak(((C_Expr)
            ((C_Assign)X_R.Obj.write).F_Source.Obj.write).
            F_Fun_);
            ((C_Expr)((C_Assign)X_R.Obj.write).F_Source.Obj.
            write).F_This_ = ((C_Expr)X_S.Obj).F_This_.Obj.
            Assign_weak(((C_Expr)((C_Assign)X_R.Obj.write).
            F_Source.Obj.write).F_This_);
            // Rest of the parameters.
            M_copy_param(((C_Expr)((C_Assign)X_R.Obj).F_Source.Obj).F_Items_,
            ((C_Expr)X_S.Obj).F_Items_, 
            ((C_Expr)X_S.Obj).F_Items_.Count - 1);
          }
          // Setter function.
          if (!AL4.AL4_system.Is_none(X_D) && 
          !AL4.AL4_system.Is_none(((C_Fun)((C_Expr)X_S.Obj).F_Fun_.Obj).
          F_Setter_)) {
            ((C_Assign)X_R.Obj.write).F_Dest = 
            C_Expr.NoneObj_C_Expr.hard_link.Obj.Assign_hard(
            ((C_Assign)X_R.Obj.write).F_Dest);
            ((C_Assign)X_R.Obj.write).F_Source = 
            C_Expr.New().Obj.Assign_hard(
            ((C_Assign)X_R.Obj.write).F_Source);
            ((C_Assign)X_R.Obj).F_Source.Ref_dec_hard();
            ((C_Expr)((C_Assign)X_R.Obj.write).F_Source.Obj.
            write).F_Operation = C_Expr.E_operation.
            FUN;
            ((C_Expr)((C_Assign)X_R.Obj.write).F_Source.Obj.
            write).F_Fun_ = M_reuse_method(((C_Fun)((C_Expr)X_S.Obj).
            F_Fun_.Obj).F_Setter_).Obj.Assign_weak(((C_Expr)
            ((C_Assign)X_R.Obj.write).F_Source.Obj.write).
            F_Fun_);
            ((C_Expr)((C_Assign)X_R.Obj.write).F_Source.Obj.
            write).F_This_ = 
            ((C_Expr)X_S.Obj).F_This_.Obj.Assign_weak(
            ((C_Expr)((C_Assign)X_R.Obj.write).F_Source.Obj.
            write).F_This_);
            // The setter receives every argument of the call and then X_D appended last, with the
            // destination cleared, so f(a) with setter s becomes the call s(a, X_D) on the same
            // receiver.
            M_copy_param(((C_Expr)((C_Assign)X_R.Obj).F_Source.Obj).F_Items_,
            ((C_Expr)X_S.Obj).F_Items_, 
            ((C_Expr)X_S.Obj).F_Items_.Count);
            // This is the original result.
            ((C_Expr)((C_Assign)X_R.Obj.write).F_Source.Obj.
            write).F_Items_.Add_obj_weak(X_D);
            M_check_destination_was_simple(X_D);
            // A setter call is complete, so the second rewrite below is skipped.
            break;
          }
          // No setter applied; if X_R still has neither destination nor source, no getter matched
          // either, and the method stops after reporting.
          if (AL4.AL4_system.Is_none(((C_Assign)X_R.Obj).F_Dest) 
          && AL4.AL4_system.Is_none(((C_Assign)X_R.Obj).F_Source)) {
            ((C_Parser)F_Parse.Obj).M_Err("Function " + 
            ((C_Fun)((C_Expr)X_S.Obj).F_Fun_.Obj).M_Whole_name() + 
            " is not a setter or getter and" + " can not be reverted");
            return;
          }
          // The destination a getter produced may itself need a setter to be written; variables
          // and items are written directly, while setter-backed fields and calls become setter
          // calls taking the getter's result.
          switch (((C_Expr)((C_Assign)X_R.Obj).F_Dest.Obj).F_Operation) {
            case C_Expr.E_operation.VAR:
            case C_Expr.E_operation.INDEX: {
              break;
            }
            case C_Expr.E_operation.FIELD: {
              if (!AL4.AL4_system.Is_none(((C_Var)((C_Expr)((C_Assign)X_R.
              Obj).F_Dest.Obj).F_Var_arg.Obj).F_Setter_method_)) {
                // The old destination and source are held in reuse_f and reuse_expr and added to
                // F_All_expr before X_R's links to them are replaced, because the new call refers
                // to them only through weak links. For destination r.x with setter method sx and
                // getter result e, the statement becomes sx(e) with F_This_ set to r.
                reuse_f = ((C_Assign)X_R.Obj).F_Dest.Obj.
                Assign_hard(reuse_f);
                reuse_expr = ((C_Assign)X_R.Obj).F_Source.Obj.
                Assign_hard(reuse_expr);
                F_All_expr.Add_obj_hard(reuse_expr);
                F_All_expr.Add_obj_hard(reuse_f);
                ((C_Assign)X_R.Obj.write).F_Dest = 
                C_Expr.NoneObj_C_Expr.hard_link.Obj.
                Assign_hard(((C_Assign)X_R.Obj.write).F_Dest);
                ((C_Assign)X_R.Obj.write).F_Source = 
                C_Expr.New().Obj.Assign_hard(
                ((C_Assign)X_R.Obj.write).F_Source);
                ((C_Assign)X_R.Obj).F_Source.Ref_dec_hard();
                ((C_Expr)((C_Assign)X_R.Obj.write).F_Source.Obj.
                write).F_Operation = C_Expr.E_operation.
                FUN;
                ((C_Expr)((C_Assign)X_R.Obj.write).F_Source.Obj.
                write).F_Fun_ = M_reuse_method(((C_Var)((C_Expr)
                reuse_f.Obj).F_Var_arg.Obj).F_Setter_method_).
                Obj.Assign_weak(
                ((C_Expr)((C_Assign)X_R.Obj.write).F_Source.Obj.
                write).F_Fun_);
                ((C_Expr)((C_Assign)X_R.Obj.write).F_Source.Obj.
                write).F_This_ = ((C_Expr)reuse_f.Obj).F_Arg1_.Obj.
                Assign_weak(((C_Expr)((C_Assign)X_R.Obj.write).
                F_Source.Obj.write).F_This_);
                ((C_Expr)((C_Assign)X_R.Obj.write).F_Source.Obj.
                write).F_Items_.Add_obj_weak(reuse_expr);
              }
              break;
            }
            case C_Expr.E_operation.FUN:
            case C_Expr.E_operation.BASE_FUN: {
              // For a destination g(a) whose function has setter s and getter result e, the
              // statement becomes s(a, e) on g's receiver; a destination call without a setter is
              // reported instead.
              if (!AL4.AL4_system.Is_none(((C_Fun)((C_Expr)((C_Assign)
              X_R.Obj).F_Dest.Obj).F_Fun_.Obj).F_Setter_)) {
                reuse_f = ((C_Assign)X_R.Obj).F_Dest.Obj.
                Assign_hard(reuse_f);
                reuse_expr = ((C_Assign)X_R.Obj).F_Source.Obj.
                Assign_hard(reuse_expr);
                F_All_expr.Add_obj_hard(reuse_expr);
                F_All_expr.Add_obj_hard(reuse_f);
                ((C_Assign)X_R.Obj.write).F_Dest = 
                C_Expr.NoneObj_C_Expr.hard_link.Obj.
                Assign_hard(((C_Assign)X_R.Obj.write).F_Dest);
                ((C_Assign)X_R.Obj.write).F_Source = 
                C_Expr.New().Obj.Assign_hard(
                ((C_Assign)X_R.Obj.write).F_Source);
                ((C_Assign)X_R.Obj).F_Source.Ref_dec_hard();
                ((C_Expr)((C_Assign)X_R.Obj.write).F_Source.Obj.
                write).F_Operation = C_Expr.E_operation.
                FUN;
                ((C_Expr)((C_Assign)X_R.Obj.write).F_Source.Obj.
                write).F_Fun_ = M_reuse_method(((C_Fun)((C_Expr)
                reuse_f.Obj).F_Fun_.Obj).F_Setter_).Obj.Assign_weak(
                ((C_Expr)((C_Assign)X_R.Obj.write).F_Source.Obj.
                write).F_Fun_);
                ((C_Expr)((C_Assign)X_R.Obj.write).F_Source.Obj.
                write).F_This_ = ((C_Expr)reuse_f.Obj).F_This_.Obj.
                Assign_weak(((C_Expr)((C_Assign)X_R.Obj.write).
                F_Source.Obj.write).F_This_);
                // Rest of the parameters.
                M_copy_param(((C_Expr)((C_Assign)X_R.Obj).F_Source.Obj).
                F_Items_, 
                ((C_Expr)reuse_f.Obj).F_Items_, ((C_Expr)reuse_f.Obj).
                F_Items_.Count);
                ((C_Expr)((C_Assign)X_R.Obj.write).F_Source.Obj.
                write).F_Items_.Add_obj_weak(reuse_expr);
                break;
              }
              ((C_Parser)F_Parse.Obj).M_Err("Function " + 
              ((C_Fun)((C_Expr)((C_Assign)X_R.Obj).F_Dest.Obj).F_Fun_.Obj).
              M_Whole_name() + " has not a setter so it can not be" + 
              " reverted");
              break;
            }
            // Other destination operations are left as the getter block produced them.
            default: {
              break;
            }
          }
          break;
        }
        // Any other source, such as a constant or a binary expression, has nothing to write into
        // and is reported.
        default: {
          ((C_Parser)F_Parse.Obj).M_Err("Source can not be reverted in the" +
          " assignment");
          break;
        }
      }
    }
    catch (OutOfMemoryException error) {
      // Any_exception reports the failure, and the handler rethrows only when Recursion_counter is
      // above 1, so a call made at depth 0 or 1 returns without finishing the rewrite.
      AL4.AL4_system.Any_exception(error); if
      (AL4.AL4_system.Recursion_counter > 1) throw;
      return;
    }
    finally {
      // Releases the hard links taken in the FUN branch, or the none links they
      // started with.
      reuse_f.Ref_dec_hard(); reuse_expr.Ref_dec_hard(); /*NOP*/
    }
  }

  // C_Fun.Reuse_method:
  public virtual AL4.Ref_obj M_reuse_method(AL4.Ref_obj X_F) {
    if ((CNT_M_reuse_method = CNT_M_reuse_method + 1) == 0) {/*NOP*/}
    AL4.Ref_obj result = NoneObj_C_Fun.hard_link;
    string caller = "";
    try {
      // The first time X_F is seen, it is added weakly to F_Call_functions_ and one caller label
      // is added to F_Call_from, so both lists grow by one entry together; later calls with the
      // same X_F only return the link.
      if (!F_Call_functions_.Contains(X_F)) {
        F_Call_functions_.Add_obj_weak(X_F);
        // The label reads as this function's class whole name, a dot, its own whole name, then "
        // (reuse|reverted)", naming the borrowing function rather than X_F.
        caller = ((C_Type)M_Class().Obj).M_Whole_name();
        caller = caller + "." + M_Whole_name();
        caller = caller + " (reuse|reverted)";
        F_Call_from.Add(caller);
        
        // Don't call M_Compile_if_required, because the original method,
        // its setter method, or its getter method are called and thus 
        // compiled.
      }
      // Returns X_F itself under a hard link, whether or not it was already recorded.
      result = X_F.Obj.Assign_hard(result);
      return result;
    }
    catch (OutOfMemoryException error) {
      AL4.AL4_system.Any_exception(error); if
      (AL4.AL4_system.Recursion_counter > 1) throw;
      // On out-of-memory at the outermost level, the none function is returned instead of X_F.
      return NoneObj_C_Fun.hard_link;
    }
    finally {
      /*NOP*/
    }
  }

  // C_Fun.Copy_param:
  public static void M_copy_param(AL4.DynAObj X_Dest, AL4.DynAObj X_Source, 
  int X_Count) {
    if ((CNT_M_copy_param = CNT_M_copy_param + 1) == 0) {/*NOP*/}
    int i = 0;
    try {
      // Appends the first X_Count items of X_Source by hard link after whatever X_Dest already
      // holds; for X_Count = 2 the items at 0 and 1 are added, and a count of 0 or less adds
      // nothing.
      for (i = 0; i <= X_Count - 1; i++) {
        X_Dest.Add_obj_hard(X_Source[i]);
      }
    }
    catch (OutOfMemoryException error) {
      AL4.AL4_system.Any_exception(error); if
      (AL4.AL4_system.Recursion_counter > 1) throw;
      return;
    }
    finally {
      /*NOP*/
    }
  }

  // C_Fun.Check_destination_was_simple:
  public virtual void M_check_destination_was_simple(AL4.Ref_obj X_D) {
    if ((CNT_M_check_destination_was_simple = 
    CNT_M_check_destination_was_simple + 1) == 0) {/*NOP*/}
    // Only FIELD destinations are checked; variables, items and all other operations are accepted
    // as they are.
    switch (((C_Expr)X_D.Obj).F_Operation) {
      case C_Expr.E_operation.VAR:
      case C_Expr.E_operation.INDEX: {
        break;
      }
      case C_Expr.E_operation.FIELD: {
        // Set field of variable,
        if (M_is_field_of_variable(((C_Expr)X_D.Obj).F_Arg1_)) {
          break;
        }
        // A field off a non-variable base is reported only when it also has no owning type; one
        // with an owning type passes silently.
        if (AL4.AL4_system.Is_none(
        ((C_Var)((C_Expr)X_D.Obj).F_Var_arg.Obj).F_In_type_)) {
          ((C_Parser)F_Parse.Obj).M_Err("Field " + 
          ((C_Var)((C_Expr)X_D.Obj).F_Var_arg.Obj).M_Whole_name() + 
          " is not a filed of a local record variable and can not" + 
          " be reverted");
        }
        break;
      }
      default: {
        break;
      }
    }
  }

  // C_Fun.Is_field_of_variable:
  public static bool M_is_field_of_variable(AL4.Ref_obj X_A) {
    if ((CNT_M_is_field_of_variable = CNT_M_is_field_of_variable + 1) == 0) {
      /*NOP*/
    }
    bool result = false;
    AL4.Ref_obj out_X_A = C_Expr.NoneObj_C_Expr.hard_link;
    int i = 0;
    try {
      // Walks down through FIELD and INDEX by way of F_Arg1_ until a variable, meaning a
      // field of a local record, or any other operation, meaning no field.
      out_X_A = X_A.Obj.Assign_hard(out_X_A);
      // Es gibt immer eine Grenze.
      for (i = 1; i <= 1000000; i++) {
        // The single-element set makes this a plain test for VAR, so a chain ending in a variable
        // proves the field sits on a local record.
        if (new AL4.FixAInt(new int[] {
             (int)C_Expr.E_operation.VAR
        }).Contains(((C_Expr)out_X_A.Obj).F_Operation)) {
          result = true;
          return result;
        }
        // Example: starting from a.b[2], INDEX steps to a.b, FIELD steps to a, and VAR returns
        // true; a chain ending in a call or constant returns false at the else.
        if (((C_Expr)out_X_A.Obj).F_Operation == 
        C_Expr.E_operation.FIELD) {
          out_X_A = ((C_Expr)out_X_A.Obj).F_Arg1_.Obj.
          Assign_hard(out_X_A);
        }
        // Field object.
        else if (((C_Expr)out_X_A.Obj).F_Operation == 
        C_Expr.E_operation.INDEX) {
          out_X_A = ((C_Expr)out_X_A.Obj).F_Arg1_.Obj.
          Assign_hard(out_X_A);
        }
        // Not a field.
        else  {
          return result;
        }
      }
      // The loop ends only after a million steps without reaching a variable or another operation,
      // and the result is then false.
      return result;
    }
    finally {
      // out_X_A is released on every return, including the early ones inside the loop.
      out_X_A.Ref_dec_hard(); /*NOP*/
    }
  }

  // C_Fun.Remap_local_var:
  public virtual AL4.Ref_obj M_remap_local_var(AL4.Ref_obj X_E) {
    if ((CNT_M_remap_local_var = CNT_M_remap_local_var + 1) == 0) {/*NOP*/}
    // Depth guard shared with the other recursive helpers: past 128 it throws before the increment
    // and outside the try, so this frame's finally does not run and the counter stays balanced.
    if (AL4.AL4_system.Recursion_counter > 128) throw 
    new AL4.TooDeepRecursionException(); AL4.AL4_system.
    Recursion_counter++;
    AL4.Ref_obj result = C_Expr.NoneObj_C_Expr.hard_link;
    AL4.Ref_obj out_E = C_Expr.NoneObj_C_Expr.hard_link;
    AL4.Ref_obj q = C_Expr.NoneObj_C_Expr.hard_link;
    AL4.Ref_obj variable = C_Var.NoneObj_C_Var.hard_link;
    string mesg = "";
    try {
      // A subtree with no free local variables is returned as is, shared with X_E rather than
      // copied.
      if (!M_local_vars_used_in(X_E)) {
        result = X_E.Obj.Assign_hard(result);
        return result;
      }
      // Otherwise X_E is copied field by field: F_Fun_ is linked weakly and F_Var_arg hard, and
      // the copy and each remapped child go into F_All_expr so the weak links from the copy keep a
      // live target.
      result = C_Expr.New().Obj.Assign_hard(result); result.Ref_dec_hard();
      ((C_Expr)result.Obj.write).F_Operation = ((C_Expr)X_E.Obj).
      F_Operation;
      ((C_Expr)result.Obj.write).F_Sign = ((C_Expr)X_E.Obj).F_Sign;
      ((C_Expr)result.Obj.write).F_Fun_ = ((C_Expr)X_E.Obj).F_Fun_.Obj.
      Assign_weak(((C_Expr)result.Obj.write).F_Fun_);
      ((C_Expr)result.Obj.write).F_Var_arg = ((C_Expr)X_E.Obj).
      F_Var_arg.Obj.Assign_hard(((C_Expr)result.Obj.write).F_Var_arg);
      F_All_expr.Add_obj_hard(result);
      ((C_Expr)result.Obj.write).F_Arg1_ = M_remap_local_var(((C_Expr)
      X_E.Obj).F_Arg1_).Obj.Assign_weak(
      ((C_Expr)result.Obj.write).F_Arg1_);
      F_All_expr.Add_obj_hard(((C_Expr)result.Obj).F_Arg1_);
      ((C_Expr)result.Obj.write).F_Arg2_ = 
      M_remap_local_var(((C_Expr)X_E.Obj).F_Arg2_).Obj.Assign_weak(
      ((C_Expr)result.Obj.write).F_Arg2_);
      F_All_expr.Add_obj_hard(((C_Expr)result.Obj).F_Arg2_);
      ((C_Expr)result.Obj.write).F_Arg3_ = 
      M_remap_local_var(((C_Expr)X_E.Obj).F_Arg3_).Obj.Assign_weak(
      ((C_Expr)result.Obj.write).F_Arg3_);
      F_All_expr.Add_obj_hard(((C_Expr)result.Obj).F_Arg3_);
      ((C_Expr)result.Obj.write).F_This_ = M_remap_local_var(((C_Expr)
      X_E.Obj).F_This_).Obj.Assign_weak(((C_Expr)result.Obj.
      write).F_This_);
      F_All_expr.Add_obj_hard(((C_Expr)result.Obj).F_This_);
      // Items are remapped in order; q and out_E each reuse one hard link across iterations,
      // released in finally.
      for (int i_fa2f31c2 = 0; i_fa2f31c2 < ((C_Expr)X_E.Obj).F_Items_.Count; 
      i_fa2f31c2++) {
        q = ((C_Expr)X_E.Obj).F_Items_[i_fa2f31c2].Obj.Assign_hard(q);
        out_E = M_remap_local_var(q).Obj.Assign_hard(out_E);
        F_All_expr.Add_obj_hard(out_E);
        ((C_Expr)result.Obj.write).F_Items_.Add_obj_weak(out_E);
      }
      // Only a VAR node is replaced; every other node is returned as the copy with remapped
      // children.
      if (((C_Expr)X_E.Obj).F_Operation != C_Expr.E_operation.VAR) {
        return result;
      }
      // A variable with an owning type is a member, not a local, and keeps its copy.
      if (!AL4.AL4_system.Is_none(((C_Var)((C_Expr)X_E.Obj).F_Var_arg.Obj).
      F_In_type_)) {
        return result;
      }
      // Replace the variable.
      variable = M_Find_local_var(((C_Var)((C_Expr)X_E.Obj).F_Var_arg.Obj).
      F_Names[0], true).Obj.Assign_hard(variable);
      // The local was looked up by its first name in this function; if none is found, the error is
      // reported and the unreplaced copy is returned.
      if (AL4.AL4_system.Is_none(variable)) {
        ((C_Parser)F_Parse.Obj).M_Err("Could not remap local variable " + 
        ((C_Var)((C_Expr)X_E.Obj).F_Var_arg.Obj).F_Names[0] + 
        " from another method");
        return result;
      }
      // A differing F_Names[1] is reported, but the remap still goes ahead.
      if (!((C_Var)((C_Expr)X_E.Obj).F_Var_arg.Obj).F_Names[1].Equals(
      ((C_Var)variable.Obj).F_Names[1])) {
        mesg = "";
        mesg = "Remapped variables names should match";
        mesg = mesg + ": " + ((C_Var)((C_Expr)X_E.Obj).F_Var_arg.Obj).
        M_Whole_name();
        mesg = mesg + " -> " + ((C_Var)variable.Obj).M_Whole_name();
        ((C_Parser)F_Parse.Obj).M_Err(mesg);
      }
      // Check for datatypes.
      if (!object.ReferenceEquals(((C_Var)((C_Expr)X_E.Obj).F_Var_arg.Obj).
      F_Type_, ((C_Var)variable.Obj).F_Type_) && 
      !((C_Type)((C_Var)((C_Expr)X_E.Obj).F_Var_arg.Obj).F_Type_.
      Obj).F_Names[0].Equals("{}")) {
        // Reached when the two variables hold different type objects and the remapped variable's
        // type is not named {}; the mismatch is reported, and the remap still proceeds.
        mesg = "Remapping variable";
        mesg = mesg + " " + ((C_Var)((C_Expr)X_E.Obj).F_Var_arg.Obj).
        M_Whole_name();
        mesg = mesg + " data type is not matching to data type of the" + 
        " correspondent local variable";
        mesg = mesg + ": " + ((C_Type)((C_Var)((C_Expr)X_E.Obj).F_Var_arg.
        Obj).F_Type_.Obj).M_Whole_name();
        mesg = mesg + " != " + ((C_Type)((C_Var)variable.Obj).F_Type_.
        Obj).M_Whole_name();
        ((C_Parser)F_Parse.Obj).M_Err(mesg);
      }
      // Successfull replace.
      result = C_Expr.New().Obj.Assign_hard(result); result.Ref_dec_hard();
      ((C_Expr)result.Obj.write).F_Operation = C_Expr.E_operation.
      VAR;
      ((C_Expr)result.Obj.write).F_Var_arg = variable.Obj.
      Assign_hard(((C_Expr)result.Obj.write).F_Var_arg);
      // Used_for_w to be used for write.
      ((C_Var)variable.Obj.write).F_Used_for_w = true;
      // The fresh VAR node on the local replaces the copy made earlier, whose remapped children
      // stay held by F_All_expr.
      return result;
    }
    catch (OutOfMemoryException error) {
      AL4.AL4_system.Any_exception(error); if
      (AL4.AL4_system.Recursion_counter > 1) throw;
      return C_Expr.NoneObj_C_Expr.hard_link;
    }
    catch (AL4.TooDeepRecursionException error1) {
      // Deeper frames rethrow after Any_exception, so a failure unwinds to the frame running at
      // counter 1, which returns the none expression.
      AL4.AL4_system.Any_exception(error1); if
      (AL4.AL4_system.Recursion_counter > 1) throw;
      return C_Expr.NoneObj_C_Expr.hard_link;
    }
    finally {
      // The decrement pairs with the increment at the top, and the temporaries release the hard
      // links taken in the loop and the lookup.
      AL4.AL4_system.Recursion_counter--; out_E.Ref_dec_hard(); q.Ref_dec_hard(); 
      variable.Ref_dec_hard();
    }
  }

  // C_Fun.Local_vars_used_in:
  public static bool M_local_vars_used_in(AL4.Ref_obj X_X) {
    if ((CNT_M_local_vars_used_in = CNT_M_local_vars_used_in + 1) == 0) {
      /*NOP*/
    }
    // Same 128-level guard. A top-level call entering with counter 0 runs at 1, so when a deeper
    // frame throws, each frame above 1 rethrows and the top one returns false.
    if (AL4.AL4_system.Recursion_counter > 128) throw 
    new AL4.TooDeepRecursionException(); AL4.AL4_system.
    Recursion_counter++;
    bool result = false;
    AL4.Ref_obj out_X = C_Expr.NoneObj_C_Expr.hard_link;
    try {
      // Answers whether X_X contains a VAR whose variable has no F_In_type_, that is, a local
      // rather than a member.
      switch (((C_Expr)X_X.Obj).F_Operation) {
        case C_Expr.E_operation.CONST: {
          break;
        }
        
        // Parameters (maybe with receiver).
        case C_Expr.E_operation.BINARY: case 
        C_Expr.E_operation.FUN: case 
        C_Expr.E_operation.BASE_FUN: case 
        C_Expr.E_operation.INDEX: case 
        C_Expr.E_operation.FIELD: {
          // The || chain stops recursing once any operand uses a local, so later operands are not
          // visited; the item loop still steps through every item but evaluates none after a hit.
          result = M_local_vars_used_in(((C_Expr)X_X.Obj).F_Arg1_);
          result = result || M_local_vars_used_in(((C_Expr)X_X.Obj).F_Arg2_);
          result = result || M_local_vars_used_in(((C_Expr)X_X.Obj).F_Arg3_);
          result = result || M_local_vars_used_in(((C_Expr)X_X.Obj).F_This_);
          for (int i_fa2f31c9 = 0; i_fa2f31c9 < 
          ((C_Expr)X_X.Obj).F_Items_.Count; i_fa2f31c9++) {
            out_X = ((C_Expr)X_X.Obj).F_Items_[i_fa2f31c9].Obj.
            Assign_hard(out_X);
            result = result || M_local_vars_used_in(out_X);
          }
          break;
        }
        case C_Expr.E_operation.VAR: {
          result = AL4.AL4_system.Is_none(((C_Var)((C_Expr)X_X.Obj).F_Var_arg.
          Obj).F_In_type_);
          break;
        }
        
        // Unit operations (own expr).
        case C_Expr.E_operation.INT2REAL: case 
        C_Expr.E_operation.NOT_B: case 
        C_Expr.E_operation.NOT: case 
        C_Expr.E_operation.NEG: {
          // Unary operations look only at their single operand.
          result = M_local_vars_used_in(((C_Expr)X_X.Obj).F_Arg1_);
          break;
        }
        // Cast operations always count as not using locals.
        case C_Expr.E_operation.AS: {
          break;
        }
        // Operations not listed report no locals.
        default: {
          break;
        }
      }
      return result;
    }
    catch (AL4.TooDeepRecursionException error) {
      AL4.AL4_system.Any_exception(error); if
      (AL4.AL4_system.Recursion_counter > 1) throw;
      return false;
    }
    finally {
      AL4.AL4_system.Recursion_counter--; out_X.Ref_dec_hard(); /*NOP*/
    }
  }

  // C_Fun.Is_class_level:
  public static bool M_is_class_level(AL4.Ref_obj X_Parse) {
    if ((CNT_M_is_class_level = CNT_M_is_class_level + 1) == 0) {/*NOP*/}
    bool result = false;
    string name = "";
    // The start position is saved before anything is consumed, and the finally restores it on
    // every path, so the call only peeks at the next word.
    int pos_1 = ((C_Parser)X_Parse.Obj).F_Pos;
    try {
      ((C_Parser)X_Parse.Obj).M_Skip_sp();
      // Without a letter next, no identifier can follow, and the result is false.
      if (!((C_Parser)X_Parse.Obj).M_Next_is_letter()) {
        return result;
      }
      name = ((C_Parser)X_Parse.Obj).M_Ident();
      // The result is true only when the word just read is one of these twelve entries.
      if (new AL4.FixAStr(new string[] {
           "FUN", "FUNCTION", "OVERRIDE", "METHOD", "CONST", 
           "CONSTANT", "ENUM", "ENUMERASTION", 
           "RECORD", "OBJECT", "TABLE", "END"
      }).Contains(name)) {
        result = true;
      }
      return result;
    }
    finally {
      ((C_Parser)X_Parse.Obj.write).F_Pos = pos_1;
    }
  }
}
} // End of namespace AL4_project
