/*
 * Emits C# source lines into the output list F_o for several statement kinds of the compiled
 * language, using F_spaces as the current indentation prefix. M_generate_block is the common
 * entry: it adds four spaces of indent and hands each statement to M_statement_gen, and both the
 * loop unroller and the push generator call it for their bodies. M_generate_push wraps a body in a
 * C# try/finally so that a saved value, a pop call or a push-back is restored after it. To do this
 * it builds temporary assignment and expression objects and renders them with M_generate_assign
 * and M_gen_fun_call. Objects held through Ref_obj locals are hard-linked and released in finally
 * blocks, and every method here that changes F_spaces restores it in a finally block.
 */
using AL4;

namespace AL4_project {

#pragma warning disable 109

    public partial class C_Generator : AL4_object {

        /// <summary>
        /// Emits the loop body X_Count_unroll times in sequence instead of a loop, with the loop
        /// variable fixed to a compile-time constant in each copy. Example: a start value of 5, a
        /// count of 3 and an upward loop produce "i = 5;" plus the body, "i = 6;" plus the body,
        /// then "i = 7;" plus the body. For a downto loop the values run 5, 4, 3. A count of zero
        /// or less emits no copies, only the break label if F_Breaked is set.
        /// </summary>
        public virtual void M_unroll_all(Ref_obj /*C_For*/ X_F, int /*int*/
                                                              X_Count_unroll) {
            // Increments this method's call counter; the comparison has an empty body, so only the
            // increment has an effect.
            if (((++CNT_M_unroll_all)) == (0)) { }
            bool /*B_*/ v___0_dummy = false;
            int /*I_*/ v_Start_no = 0;
            string /*S_Var*/ v_Var = ("");
            /*I_*/
            int v_i_c = 0;
            string /*S_*/ v_cnt = ("");
            try {
                // True when the last entry of the loop variable's name list contains "dummy". Such
                // a variable gets no assignment line in the unrolled copies, though it is still
                // marked constant while each body is generated.
                v___0_dummy =
                    ((C_Var)((C_For)X_F.Obj).F_Var.Obj).F_Names[
                           ((C_Var)((C_For)X_F.Obj).F_Var.Obj).F_Names.Count -
                               (1)].Contains(("dummy"));
                // The first value is read from the integer constant F_Int_c of the variable
                // argument of the range's first bound expression, so this path expects that bound
                // to be a variable expression that carries a constant.
                v_Start_no =
                    ((C_Var)((C_Expr)((C_For)X_F.Obj).F_Range1.Obj)
                                 .F_Var_arg.Obj).F_Int_c;
                v_Var = ((C_Var)((C_For)X_F.Obj).F_Var.Obj)
                            .M_Final_name(); /*S_*/
                // When the loop variable has been replaced by another variable, the emitted
                // assignment targets the replacement's final name instead.
                if (((C_Var)((C_For)X_F.Obj).F_Var.Obj).F_Replaced) {
                    v_Var =
                        ((C_Var)((C_Var)((C_For)X_F.Obj).F_Var.Obj
                                     ).F_Replace_to_.Obj).M_Final_name();
                }
                // Inclusive upper bound for the counter, so v_i_c runs from 0 to X_Count_unroll -
                // 1, which gives X_Count_unroll copies.
                int to_ = (X_Count_unroll) - (1);
                for (v_i_c = 0;
                     v_i_c <= to_; /* 0..<X_Count_unroll*/
                     v_i_c++) {
                    /*foreach_dummy: code is generated one for each iteration of loop (0..X_Count_unroll-1)*/
                    if (!v___0_dummy) {
                        // Sets the real variable to this copy's value, so code that reads it at
                        // run time sees the same number the body was generated with.
                        F_o.Add(
                            F_spaces + v_Var + (" = ") + AL4_system.Str(v_Start_no) +
                            (";")); /*S_*/
                    }
                    // The variable's constant flag is saved here and written back in the finally
                    // below, even if generating the body throws. The variable is therefore treated
                    // as a constant only while this copy's body is generated.
                    bool /*B_*/ v_V_is_const = false;
                    v_V_is_const =
                        ((C_Var)((C_For)X_F.Obj).F_Var.Obj)
                            .F_Is_const;
                    // Each copy gets its own continue label, Cont_<F_Total_stmt>_<value>. For
                    // example, statement total 12 and value 6 give Cont_12_6, so the labels in
                    // different copies do not collide.
                    try {
                        ((C_Var)((C_For)X_F.Obj.write).F_Var.Obj.write).F_Is_const =
                            true;
                        ((C_Var)((C_For)X_F.Obj.write).F_Var.Obj.write).F_Int_c =
                            v_Start_no;
                        ((C_For)X_F.Obj.write).F_Continue_label =
                            "Cont_" + AL4_system.Str(
                                          ((C_For)X_F.Obj).F_Total_stmt) + "_" +
                            AL4_system.Str(v_Start_no);
                        // Profiling counters are made only when F_use_profiler is a substring of
                        // "BA" and the compiler is not in its final mode. Otherwise v_cnt stays
                        // empty and no counter call is emitted after the body.
                        if ((
                             "BA").Contains(
                             F_use_profiler)
                                             && (!((C_Compiler)F_Comp.Obj).F_Final)) {
                            string /*S_*/ v_spaces_backup1 = F_spaces;
                            try {
                                F_spaces += ("  /**/");
                                // v_cnt names the counter pair CNT_<v_cnt> and CNT1_<v_cnt> used
                                // by the call emitted after the body.
                                v_cnt =
                                    M_make_cnt(
                                        ((C_For)X_F.Obj).F_Line); /*S_cnt*/
                            } finally {
                                F_spaces = v_spaces_backup1;
                            }
                        } else {
                            v_cnt = (""); /*S_*/
                        }
                        // Generates the body while the loop variable is still marked constant;
                        // M_generate_block adds its own four-space indent.
                        M_generate_block(((C_For)X_F.Obj).F_Block_); /*--gen_statement_s_block*/
                        // The counter call is built in two steps on the same output entry and ends
                        // as AL4_system.inc_cnt(ref CNT_x, ref CNT1_x); where x is v_cnt.
                        if (!v_cnt.Equals("")) {
                            /* AL4_system.inc_cnt(ref CNT_22_3, ref CNT1_22_3) */
                            F_o.Add(F_spaces + "  AL4_system.inc_cnt(ref CNT_" +
                                    v_cnt);
                            // Completes the last added entry rather than adding a new one.
                            F_o[F_o.Count - (1)] =
                                (F_o[F_o.Count - (1)]) + (", ref CNT1_") +
                                v_cnt + (");");
                        }
                    } finally {
                        ((C_Var)((C_For)X_F.Obj.write).F_Var.Obj.write).F_Is_const =
                            v_V_is_const;
                    }
                    // F_Continued is read only after the body has been generated, and the label is
                    // emitted after this copy's body and before the next copy's assignment.
                    if (((C_For)X_F.Obj).F_Continued) {
                        F_o.Add(F_spaces + ((C_For)X_F.Obj).F_Continue_label + (": ;"));
                    }
                    // Steps the value for the next copy: down for a downto loop, up otherwise.
                    if (((C_For)X_F.Obj).F_Downto /*Is this "downto" version?*/) {
                        v_Start_no--;
                    } else {
                        v_Start_no++;
                    }
                }
                // A single break label, Brk_<F_Total_stmt>, is placed after all the copies, so
                // every copy shares it.
                if (((C_For)X_F.Obj).F_Breaked /*Added "brk" label at end of loop?*/) {
                    F_o.Add(F_spaces + ("Brk_") + AL4_system.Str(
                                                      ((C_For)X_F.Obj)
                                                           .F_Total_stmt) +
                            (": ;"));
                }
            } catch (System.OutOfMemoryException v_ex) {
                // Out-of-memory errors go to AL4_system.Any_exception and are rethrown only when
                // Recursion_counter is above 1. Otherwise generation of this loop stops and the
                // method returns normally, with only part of the copies emitted.
                AL4_system.Any_exception(v_ex); /*System exception*/
                if (AL4_system.Recursion_counter >
                    1) { /* Try to avoid exception recursion. */
                    throw;
                }
            }
        }

        /// <summary>
        /// Emits a declaration of the temporary X_Temp, followed by an assignment X_Temp = X_S that
        /// M_generate_assign renders from an assignment object built here. The declared type name
        /// comes from X_S, while the temporary's variable object is given the type of X_A's
        /// destination.
        /// </summary>
        public virtual void M_generate_save_variable(Ref_obj /*C_Assign*/ X_A,
                                                     Ref_obj /*C_Expr*/
                                                         X_S, string /*S_*/
                                                                  X_Temp) {
            // Call counter, as at the start of M_unroll_all.
            if (((++CNT_M_generate_save_variable)) == (0)) { }
            string /*Type_name*/ v_Type_name = ("");
            Ref_obj /*C_Type*/ v_Cast_type_ =
                C_Type.NoneObj_C_Type.hard_link;
            Ref_obj /*C_Assign*/ v_new_ass =
                C_Assign.NoneObj_C_Assign.hard_link;
            string /*S_*/ v_s = ("");
            try {
                // The declared type name is generated from the type of the saved expression X_S.
                v_Type_name = M_type_gen(((C_Expr)X_S.Obj)
                                               .M_Type_expr(), ("")); /*S_null_string*/
                /* Unlike C#, variables must be initialized to correct values when they are declared. */
                if (new FixAInt(new int[] { 5, 7 }).Contains(
                        ((C_Type)((C_Expr)((C_Assign)X_A.Obj).F_Dest
                                      .Obj).M_Type_expr().Obj).F_Kind)) {
                    // When the destination type's kind is 5 or 7, the declaration carries an
                    // initial value from M_gen_none_val. Any other kind gets a bare declaration.
                    F_o.Add(F_spaces + v_Type_name + (" ") + X_Temp + (" = ") +
                            M_gen_none_val(((C_Expr)((C_Assign)X_A.Obj).F_Dest
                                               .Obj).M_Type_expr())
                            + (";"));
                } else {
                    F_o.Add(F_spaces + v_Type_name + (" ") + X_Temp +
                            (";"));
                }
                /*Reuse objects:*/
                v_Cast_type_ =
                    ((C_Expr)((C_Assign)X_A.Obj).F_Dest.Obj)
                        .M_Type_expr()
                        .Obj.Assign_hard(v_Cast_type_); // !Hard link!
                /*Create from collection:*/
                v_new_ass = C_Assign.New().Obj.Assign_hard(
                    v_new_ass); // !Hard link!
                v_new_ass.Ref_dec_hard();
                ((C_Assign)v_new_ass.Obj.write).F_Line =
                    0;
                ((C_Assign)v_new_ass.Obj.write).F_Function_ =
                    ((C_Compiler)F_Comp.Obj).F_Current_fun
                         .Obj
                        .Assign_weak(
                            ((C_Assign)v_new_ass.Obj.write)
                                .F_Function_);
                ((C_Assign)v_new_ass.Obj.write).F_Level =
                    ((C_Assign)X_A.Obj).F_Level;
                ((C_Assign)v_new_ass.Obj.write).F_Dest =
                    C_Expr.New().Obj.Assign_hard(
                        ((C_Assign)v_new_ass.Obj.write)
                        .F_Dest); // !Hard link!
                ((C_Assign)v_new_ass.Obj).F_Dest
                    .Ref_dec_hard();
                ((C_Expr)((C_Assign)v_new_ass.Obj.write).F_Dest
                          .Obj.write).F_Operation =
                    C_Expr.E_operation.VAR; /*iot_C_Expr_s_op_var*/
                ((C_Expr)((C_Assign)v_new_ass.Obj.write).F_Dest
                          .Obj.write).F_Var_arg =
                    C_Var.New().Obj.Assign_hard(
                        ((C_Expr)((C_Assign)v_new_ass.Obj
                                       .write).F_Dest.Obj.write)
                            .F_Var_arg /*C_Var*/); // !Hard link!
                ((C_Expr)((C_Assign)v_new_ass.Obj).F_Dest
                           .Obj).F_Var_arg.Ref_dec_hard(); /*C_Var*/
                ((C_Var)((C_Expr)((C_Assign)v_new_ass.Obj.write)
                              .F_Dest.Obj.write).F_Var_arg
                         .Obj.write).F_Line =
                    0;
                ((C_Var)((C_Expr)((C_Assign)v_new_ass.Obj.write)
                              .F_Dest.Obj.write).F_Var_arg
                         .Obj.write).F_Type_ =
                    v_Cast_type_
                        .Obj
                        .Assign_weak(((C_Var)((C_Expr)((C_Assign)
                                                            v_new_ass.Obj.write)
                                              .F_Dest.Obj.write).
                                          F_Var_arg.Obj.write).F_Type_);
                ((C_Var)((C_Expr)((C_Assign)v_new_ass.Obj).F_Dest
                           .Obj).F_Var_arg.Obj).M__Construct();
                ((C_Assign)v_new_ass.Obj.write).F_Source =
                    X_S.Obj.Assign_hard(
                        ((C_Assign)v_new_ass.Obj.write).F_Source); // !Hard link!
                ((C_Statement)v_new_ass.Obj).M__Construct();
                ((C_Var)((C_Expr)((C_Assign)v_new_ass.Obj).F_Dest
                           .Obj).F_Var_arg.Obj)
                             .M_Set_final_name(X_Temp); /*C_Var*/
                // The synthetic assignment renders as one string, which is added to the output as
                // a single entry.
                v_s = M_generate_assign(
                    v_new_ass); /*--gen_statement_s_assign*/
                F_o.Add(v_s);
            } catch (System.OutOfMemoryException v_ex) {
                AL4_system.Any_exception(v_ex); /*System exception*/
                if (AL4_system.Recursion_counter >
                    1) { /* Try to avoid exception recursion. */
                    throw;
                }
            } finally {
                // Both locals start as hard links to None objects and are released here on every
                // path, including when the catch above returns without rethrowing.
                v_Cast_type_.Ref_dec_hard(); // !Hard link!
                v_new_ass.Ref_dec_hard();    // !Hard link!
            }
        }

        /// <summary>
        /// Generates a push statement. The old value of X_A's destination is kept, X_A's assignment
        /// and body are emitted inside a C# try, and the finally part restores the value. There are
        /// three restore forms: calling the destination function's pop method, calling the
        /// destination function again with the saved temporary as its first item, or assigning the
        /// temporary back to the destination.
        /// </summary>
        public virtual void M_generate_push(
            Ref_obj /*C_Assign*/
                                                           X_A) {
            if (((++CNT_M_generate_push)) == (0)) { }
            string /*S_*/ v_Temp = ("");
            Ref_obj /*C_Expr*/
                v_nu_assign = C_Expr.NoneObj_C_Expr.hard_link;
            Ref_obj
                /*C_Fun*/
                v_P_fun =
                    C_Fun
                        .NoneObj_C_Fun
                        .hard_link; /*pop_method or NoneObj_C_Fun*/
            string /*S_*/ v_s_push = ("");
            Ref_obj /*C_Expr*/
                v_alt_call = C_Expr.NoneObj_C_Expr.hard_link;
            Ref_obj /*C_Expr*/
                v_alt_call2 = C_Expr.NoneObj_C_Expr.hard_link;
            Ref_obj /*C_Assign*/
                v_new_ass = C_Assign.NoneObj_C_Assign.hard_link;
            try {
                v_Temp = ("save") +
                         AL4_system.Str(
                             ((C_Assign)X_A.Obj).F_Line) +
                         ("_") + AL4_system.Str(F_save_total); /*S_*/
                F_save_total++;
                // In the operation-2 case the destination's F_Fun_ and F_This_ are used: the saved
                // value is taken through that function's getter, and the destination call itself
                // is emitted as the push.
                if ((((C_Expr)((C_Assign)X_A.Obj).F_Dest.Obj)
                         .F_Operation) == (2)) {
                    // When a pop method exists, no temporary is declared here and restoring is
                    // left to the pop call in the finally part, although the name counter was
                    // still advanced above.
                    if (AL4_system.Is_none(
                            ((C_Fun)((C_Expr)((C_Assign)X_A.Obj).F_Dest.Obj)
                                    .F_Fun_.Obj).F_Pop_method_)) {
                        // A getter field is read through a FIELD expression on the destination's
                        // F_This_ object, and that value is saved into the temporary.
                        if (!AL4_system.Is_none(
                                ((C_Fun)((C_Expr)((C_Assign)X_A.Obj).F_Dest.Obj)
                                        .F_Fun_.Obj)
                                    .F_Getter_field_ /*e.g. idx*/)) {
                            /* Replace "push(idx)" with "var i_return173:=idx" */
                            v_nu_assign =
                                C_Expr.New().Obj.Assign_hard(
                                    v_nu_assign);
                            // Matches the extra hard reference from New; v_nu_assign's own link is
                            // released in the finally block.
                            v_nu_assign.Ref_dec_hard(
                                ); /*C_Expr*/ // !Hard link!
                            ((C_Expr)v_nu_assign.Obj.write)
                                          .F_Operation = C_Expr.E_operation.FIELD; /*iot_C_Expr_s_op_name_field_get_ref*/
                            ((C_Expr)v_nu_assign.Obj.write)
                                .F_Var_arg =
                                ((C_Fun)((C_Expr)((C_Assign)X_A.Obj)
                                              .F_Dest.Obj).F_Fun_.Obj)
                                             .F_Getter_field_
                                     .Obj.Assign_hard(
                                     ((C_Expr)v_nu_assign.Obj.write)
                                         .F_Var_arg); /*C_Var*/
                                                      // !Hard link!
                            ((C_Expr)v_nu_assign.Obj.write)
                                .F_Arg1_ =
                                ((C_Expr)((C_Assign)X_A.Obj).F_Dest.Obj).F_This_
                                    .Obj
                                    .Assign_weak(
                                        ((C_Expr)v_nu_assign.Obj
                                                       .write).F_Arg1_); /*C_Expr*/
                            M_generate_save_variable(
                                X_A /*C_Assign*/, v_nu_assign /*C_Expr*/,
                                v_Temp); /*S_*/
                        } else if (!AL4_system.Is_none(
                                       ((C_Fun)((C_Expr)((C_Assign)X_A.Obj).F_Dest.Obj)
                                               .F_Fun_.Obj)
                                               .F_Getter_method_ /*e.g. peek*/)) {
                            /* Replace "push(a.top())" with "var i_return12:=a.top" */
                            v_nu_assign =
                                C_Expr.New().Obj.Assign_hard(
                                    v_nu_assign);
                            // Without a getter field, a getter method is called as a FUN
                            // expression on the same F_This_, and its result is saved instead. If
                            // neither exists, nothing is saved here.
                            v_nu_assign.Ref_dec_hard(
                                ); /*C_Expr*/ // !Hard link!
                            ((C_Expr)v_nu_assign.Obj.write)
                                          .F_Operation = C_Expr.E_operation.FUN; /*iot_C_Expr_s_op_method*/
                            ((C_Expr)v_nu_assign.Obj.write)
                                .F_Fun_ =
                                ((C_Fun)((C_Expr)((C_Assign)X_A.Obj)
                                              .F_Dest.Obj).F_Fun_.Obj)
                                             .F_Getter_method_
                                     .Obj.Assign_weak(
                                     ((C_Expr)v_nu_assign.Obj.write)
                                         .F_Fun_); /*C_Fun*/
                            ((C_Expr)v_nu_assign.Obj.write)
                                .F_This_ =
                                ((C_Expr)((C_Assign)X_A.Obj).F_Dest
                                          .Obj).F_This_
                                          .Obj
                                          .Assign_weak(
                                              ((C_Expr)v_nu_assign.Obj
                                                          .write).F_This_); /*C_Expr*/
                            M_generate_save_variable(
                                X_A /*C_Assign*/, v_nu_assign /*C_Expr*/,
                                v_Temp); /*S_*/
                        }
                    }
                    // v_P_fun holds the pop method, or the None object when there is none; the
                    // finally part picks its restore form from it.
                    v_P_fun =
                        ((C_Fun)((C_Expr)((C_Assign)X_A.Obj).F_Dest.Obj)
                                 .F_Fun_.Obj).F_Pop_method_
                             .Obj
                             .Assign_hard(v_P_fun); // !Hard link!
                    // Emits the destination call itself as the push statement, after the save
                    // lines above.
                    v_s_push = M_gen_fun_call(
                        ((C_Assign)X_A.Obj).F_Dest); /*S_*/
                    F_o.Add(
                        F_spaces + v_s_push + (";")); /*--gen_statement_s_push*/
                } else {
                    /* Replace "foo(x) := v" with "v_return12:=v" as statement. */
                    M_generate_save_variable(
                        X_A /*C_Assign*/, ((C_Assign)X_A.Obj).F_Dest,
                        v_Temp); /*S_*/
                }
                // Opens the C# try. The assignment and the body go inside it at four more spaces,
                // and the body's statements end up four beyond that because M_generate_block
                // indents again.
                F_o.Add(F_spaces + ("try {"));
                string /*S_*/ v_spaces_backup1 = F_spaces;
                try {
                    F_spaces += M_sp(4); /*S_*/
                    // The assignment from X_A's source is emitted only when there is a source, so
                    // a push without one simply runs the body under the try.
                    if (!AL4_system.Is_none(
                            ((C_Assign)X_A.Obj).F_Source)) {
                        F_o.Add(M_generate_assign(
                            X_A /*C_Assign*/)); /*--gen_statement_s_assign*/
                    }
                    M_generate_block(((C_Assign)X_A.Obj).F_Block_); /*--gen_statement_s_block*/
                } finally {
                    F_spaces = v_spaces_backup1;
                }
                F_o.Add(
                    F_spaces + ("} finally { "));
                // Restore form one is a call to the pop method on the destination's F_This_, built
                // as a FUN expression.
                if (!AL4_system.Is_none(v_P_fun)) {
                    /* Finalize pop(a,b) */
                    v_alt_call =
                        C_Expr.New().Obj.Assign_hard(
                            v_alt_call);
                    v_alt_call.Ref_dec_hard(
                        ); /*C_Expr*/ // !Hard link!
                    ((C_Expr)v_alt_call.Obj.write)
                                  .F_Operation = C_Expr.E_operation.FUN; /*iot_C_Expr_s_op_method*/
                    ((C_Expr)v_alt_call.Obj.write).F_Fun_ =
                        v_P_fun
                            .Obj
                            .Assign_weak(
                                ((C_Expr)v_alt_call.Obj.write)
                                    .F_Fun_); /*C_Expr*/
                    ((C_Expr)v_alt_call.Obj.write).F_This_ =
                        ((C_Expr)((C_Assign)X_A.Obj).F_Dest.Obj)
                                      .F_This_
                            .Obj
                            .Assign_weak(
                                ((C_Expr)v_alt_call.Obj.write)
                                     .F_This_); /*C_Expr*/
                    ((C_Fun)((C_Compiler)F_Comp.Obj)
                         .F_Current_fun.Obj).F_All_expr.Add_obj_hard(
                             v_alt_call); // !Hard link!
                    // The pop call expression is kept in the current function's F_All_expr list by
                    // a hard link, and the pop method is recorded in F_Call_functions_ by a weak
                    // link, but only if it is not already listed.
                    if (!((C_Fun)((C_Compiler)F_Comp.Obj)
                                            .F_Current_fun
                                            .Obj).F_Call_functions_
                              .Contains(v_P_fun) /*None/some*/) {
                        ((C_Fun)((C_Compiler)F_Comp.Obj.write)
                             .F_Current_fun.Obj.write).F_Call_functions_
                            .Add_obj_weak(
                                v_P_fun); /*C_BasicList*/ // !Weak link!
                    }
                    v_s_push = M_gen_fun_call(v_alt_call); /*S_*/
                    // The pop call is indented four spaces past the finally line.
                    F_o.Add(F_spaces + M_sp(4) + v_s_push + (";"));
                } else if (!AL4_system.Is_none(
                               ((C_Expr)((C_Assign)X_A.Obj).F_Dest.Obj).F_Fun_)) {
                    /* Finalize a.push; */
                    v_alt_call2 =
                        C_Expr.New().Obj.Assign_hard(
                            v_alt_call2);
                    // Restore form two applies when there is no pop method but the destination has
                    // a function. A VAR expression naming the temporary, typed like the
                    // destination, is built to stand in for the call's first item.
                    v_alt_call2.Ref_dec_hard(
                        ); /*C_Expr*/ // !Hard link!
                    ((C_Expr)v_alt_call2.Obj.write)
                                  .F_Operation = C_Expr.E_operation.VAR; /*iot_C_Expr_s_op_var*/
                    ((C_Expr)v_alt_call2.Obj.write).F_Var_arg =
                        C_Var.New().Obj.Assign_hard(
                            ((C_Expr)v_alt_call2.Obj.write)
                                .F_Var_arg /*C_Var*/); // !Hard link!
                    ((C_Expr)v_alt_call2.Obj)
                         .F_Var_arg
                        .Ref_dec_hard(); /*C_Var*/
                    ((C_Var)((C_Expr)v_alt_call2.Obj.write)
                                 .F_Var_arg.Obj.write).F_Line =
                        0;
                    ((C_Var)((C_Expr)v_alt_call2.Obj.write)
                                 .F_Var_arg.Obj.write).F_Type_ =
                        ((C_Expr)((C_Assign)X_A.Obj).F_Dest.Obj)
                            .M_Type_expr()
                            .Obj.Assign_weak(
                                ((C_Var)((C_Expr)v_alt_call2.Obj
                                           .write).F_Var_arg.Obj
                                           .write).F_Type_); /*C_Var*/
                    ((C_Var)((C_Expr)v_alt_call2.Obj)
                                  .F_Var_arg.Obj).M__Construct(
                        ); /*C_Var*/
                    ((C_Var)((C_Expr)v_alt_call2.Obj)
                                  .F_Var_arg.Obj)
                                 .M_Set_final_name(v_Temp); /*C_Var*/
                    // The destination call's first item is swapped for the temporary only while
                    // the call is rendered, and the original is put back in finally, so X_A's
                    // expression tree ends unchanged. Example: a call whose first item is v is
                    // rendered with save42_3 in its place.
                    Ref_obj /*C_Expr*/
                        aa_arg1_backup1 = ((C_Expr)((C_Assign)X_A.Obj)
                                               .F_Dest.Obj)
                                               .F_Items_
                                              [(0)]; /* Backup for "a.push(v)" */
                    try {
                        ((C_Expr)((C_Assign)X_A.Obj.write).F_Dest
                             .Obj.write)
                            .F_Items_[(0)] =
                            v_alt_call2
                                .Obj
                                .Assign_weak(
                                    ((C_Expr)((C_Assign)X_A.Obj.write)
                                         .F_Dest.Obj.write)
                                        .F_Items_[0]);
                        // This call is emitted at the current indentation, not four spaces further
                        // like the other two restore forms.
                        F_o.Add(F_spaces +
                                M_gen_fun_call(((C_Assign)X_A.Obj)
                                                    .F_Dest) +
                                (";"));
                    } finally {
                        ((C_Expr)((C_Assign)X_A.Obj.write).F_Dest
                             .Obj.write)
                            .F_Items_[(0)] =
                            aa_arg1_backup1
                                .Obj
                                .Assign_weak(
                                    ((C_Expr)((C_Assign)X_A.Obj).F_Dest
                                         .Obj)
                                         .F_Items_[0]);
                    }
                } else {
                    v_new_ass =
                        C_Assign.New().Obj.Assign_hard(
                            v_new_ass);
                    v_new_ass.Ref_dec_hard(
                        ); /*C_Assign*/ // !Hard link!
                    ((C_Assign)v_new_ass.Obj.write).F_Dest =
                        ((C_Assign)X_A.Obj).F_Dest
                            .Obj
                            .Assign_hard(
                                ((C_Assign)v_new_ass.Obj.write).F_Dest);
                    ((C_Assign)v_new_ass.Obj.write).F_Line = 0;
                    ((C_Assign)v_new_ass.Obj.write).F_Function_ = ((C_Assign)X_A.Obj).F_Function_.Obj.Assign_weak(((C_Assign)v_new_ass.Obj.write).F_Function_);
                    ((C_Assign)v_new_ass.Obj.write).F_Level = ((C_Assign)X_A.Obj).F_Level;
                    ((C_Assign)v_new_ass.Obj.write).F_Source = C_Expr.New().Obj.Assign_hard(((C_Assign)v_new_ass.Obj.write).F_Source); // !Hard link!
                    ((C_Assign)v_new_ass.Obj).F_Source
                        .Ref_dec_hard(); /*C_Expr*/ // !Hard link!
                    ((C_Expr)((C_Assign)v_new_ass.Obj.write)
                                  .F_Source.Obj.write)
                                  .F_Operation = C_Expr.E_operation.VAR; /*iot_C_Expr_s_op_var*/
                    ((C_Expr)((C_Assign)v_new_ass.Obj.write)
                                  .F_Source.Obj.write)
                                  .F_Var_arg =
                                  C_Var.New().Obj.Assign_hard(
                                      ((C_Expr)((C_Assign)v_new_ass.Obj
                                                     .write)
                                                    .F_Source.Obj.write)
                                      .F_Var_arg /*C_Var*/);
                    ((C_Expr)((C_Assign)v_new_ass.Obj)
                                  .F_Source.Obj).F_Var_arg.Ref_dec_hard(); /*C_Var*/
                    ((C_Var)((C_Expr)((C_Assign)v_new_ass.Obj
                              .write).F_Source.Obj
                                       .write).F_Var_arg.Obj
                                 .write).F_Line =
                        0;
                    ((C_Var)((C_Expr)((C_Assign)v_new_ass.Obj
                               .write)
                                   .F_Source
                                   .Obj.write).F_Var_arg.Obj
                      .write).F_Type_ =
                        ((C_Expr)((C_Assign)X_A.Obj).F_Dest.Obj)
                            .M_Type_expr()
                            .Obj.Assign_weak(
                                ((C_Var)((C_Expr)((C_Assign)v_new_ass
                                                                    .Obj
                                         .write).F_Source.Obj
                                         .write).F_Var_arg.Obj
                            .write).F_Type_); /*C_Type*/
                    ((C_Var)((C_Expr)((C_Assign)v_new_ass.Obj)
                                           .F_Source.Obj).F_Var_arg
                                           .Obj)
                                 .M__Construct(); /*C_Var*/
                    ((C_Statement)v_new_ass.Obj).M__Construct();
                    ((C_Var)((C_Expr)((C_Assign)v_new_ass.Obj)
                                           .F_Source.Obj
                                           /*e.g. time*/).F_Var_arg.Obj)
                                 .M_Set_final_name(v_Temp); /*C_Var*/
                    // The restoring assignment is rendered at four extra spaces, and the
                    // indentation is put back in finally.
                    string /*S_*/ v_spaces_backup2 =
                        F_spaces; /*S_save_before_indent*/
                    try {
                        F_spaces +=
                            M_sp(4); /*S_*/
                        F_o.Add(M_generate_assign(
                            v_new_ass)); /*--gen_statement_s_assign*/
                    } finally {
                        F_spaces = v_spaces_backup2;
                    }
                }
                // Closes the C# finally block on every path that gets this far.
                F_o.Add(F_spaces + (("}"))); /*S_*/
            } catch (System.OutOfMemoryException v_ex) {
                AL4_system.Any_exception(v_ex); /*System exception*/
                if (AL4_system.Recursion_counter >
                    1) { /* Try to avoid exception recursion. */
                    throw;
                }
            } finally {
                // Each of these five locals starts as a hard link to a None object, so all of them
                // are released here whichever branches ran.
                v_nu_assign.Ref_dec_hard(); // !Hard link!
                v_P_fun.Ref_dec_hard();     // !Hard link!
                v_alt_call.Ref_dec_hard();  // !Hard link!
                v_alt_call2.Ref_dec_hard(); // !Hard link!
                v_new_ass.Ref_dec_hard();   // !Hard link!
            }
        }

        /// <summary>
        /// Emits a single AL4_system.STOP(&lt;condition&gt;); line, with the condition rendered by
        /// M_gen_expr.
        /// </summary>
        public virtual void M_generate_stop(Ref_obj /*C_Case*/ X_Stop) {
            if (((++CNT_M_generate_stop)) == (0)) { }
            string /*S_*/ v_Cond = ("");
            try {
                v_Cond = M_gen_expr(((C_Case)X_Stop.Obj).F_Condition); /*S_*/
                F_o.Add(F_spaces + ("AL4_system.STOP(") + v_Cond +
                        (");"));
            } catch (System.OutOfMemoryException v_ex) {
                AL4_system.Any_exception(v_ex); /*System exception*/
                if (AL4_system.Recursion_counter >
                    1) { /* Try to avoid exception recursion. */
                    throw;
                }
            }
        }

        /// <summary>
        /// Emits an if that calls AL4_system.Assertion_failed when the condition is false. It
        /// passes the statement line, two ref fields named test_assert_ and
        /// test_assert_failed_text_ followed by the current class's final name, and the formatted
        /// message.
        /// </summary>
        public virtual void M_generate_assert(Ref_obj /*C_Case*/ X_A) {
            if (((++CNT_M_generate_assert)) == (0)) { }
            string /*S_*/ v_s_exp = ("");
            string /*S_*/ v_Formatted = ("");
            try {
                v_s_exp = M_gen_expr(
                    ((C_Case)X_A.Obj).F_Condition); /*S_*/
                F_o.Add(F_spaces + ("if (!") + v_s_exp + (") {")); /*S_*/
                // Without an F_Formatted expression, the message argument is two quote characters,
                // which form an empty string literal in the emitted C#.
                if (!AL4_system.Is_none(((C_Case)X_A.Obj).F_Formatted)) {
                    v_Formatted = M_gen_expr(((C_Case)X_A.Obj)
                                                               .F_Formatted); /*S_*/
                } else {
                    v_Formatted = "\"\""; /*S_*/
                }
                // The closing brace goes on the same entry as the call, so each assert yields two
                // output entries.
                F_o.Add(F_spaces + ("   AL4_system.Assertion_failed(") +
                        AL4_system.Str(
                            ((C_Case)X_A.Obj).F_Line) +
                        (", ref test_assert_") +
                        ((C_Type)((C_Compiler)F_Comp.Obj).F_Current_class
                               .Obj).F_Final_name +
                        (", ref test_assert_failed_text_") +
                        ((C_Type)((C_Compiler)F_Comp.Obj).F_Current_class
                                       .Obj).F_Final_name +
                        (", ") + v_Formatted +
                        ("); }"));
            } catch (System.OutOfMemoryException v_ex) {
                AL4_system.Any_exception(v_ex); /*System exception*/
                if (AL4_system.Recursion_counter >
                    1) { /* Try to avoid exception recursion. */
                    throw;
                }
            }
        }

        /// <summary>
        /// Emits a separator comment that carries the string constant of X_A's source variable.
        /// Outside final-code mode it also adds a per-block execution counter for the current
        /// generated function.
        /// </summary>
        public virtual void M_gen_comment_block(
            Ref_obj /*C_Assign*/
                                                           X_A) {
            if (((++CNT_M_gen_comment_block)) == (0)) { }
            Ref_obj /*C_Fun*/
                v_Fun =
                    C_Fun
                        .NoneObj_C_Fun
                        .hard_link; /*Try to use current generated fun*/
            string /*S_*/ v_cnt = ("");
            try {
                F_o.Add(
                    F_spaces + ("//-----------------------") + (" ") +
                    ((C_Var)((C_Expr)((C_Assign)X_A.Obj)
                                           .F_Source.Obj)
                                           .F_Var_arg
                                 .Obj).F_Str_c);
                // Counter code is generated only when F_FINAL_CODE is false; the separator comment
                // is emitted either way.
                if (!F_FINAL_CODE) {
                    v_Fun =
                        F_current_generated_fun.Obj.Assign_hard(
                            v_Fun);
                    F_cnt_int++; /*Count each block*/
                    v_cnt = ("_Line") + AL4_system.Str(
                                            ((C_Assign)X_A.Obj)
                                                  .F_Line +
                                                  (
                                                      1)) +
                            ("__") + AL4_system.Str(
                                         F_cnt_int); /*S_*/
                    // Both field declarations are inserted at index F_line_with_cnt, earlier in
                    // F_o, instead of being appended. Because CNT_ is inserted second at the same
                    // index, it ends up above CNT1_, and each insertion shifts every later entry
                    // down by one.
                    F_o.Insert(
                        F_line_with_cnt,
                        ("public static long CNT1_") + ((C_Fun)v_Fun.Obj)
                               .F_Final_name +
                            (v_cnt) +
                            (";")); /* First time counter */
                    F_o.Insert(
                        F_line_with_cnt,
                        ("public static long CNT_") + ((C_Fun)v_Fun.Obj)
                               .F_Final_name +
                            (v_cnt) +
                            (";")); /* Counted in statement */
                    // The emitted line resets CNT1_ to 0 each time the block's code runs, before
                    // inc_cnt is called.
                    F_o.Add(F_spaces +
                            (("CNT1_")) +
                            ((C_Fun)v_Fun.Obj)
                                 .F_Final_name +
                            (v_cnt) +
                            (" = 0;"));
                    F_o.Add(
                        F_spaces +
                        (("if (AL4_system.inc_cnt(ref CNT_"))
                        );
                    // The if line is built in three steps on the same entry, ending as if
                    // (AL4_system.inc_cnt(ref CNT_x, ref CNT1_x) == 0 ) followed by an empty
                    // block.
                    F_o[F_o.Count - 1] =
                        F_o[
                            F_o.Count - 1]
                        +
                        ((C_Fun)v_Fun.Obj)
                            .F_Final_name
                        +
                        v_cnt
                        + (", ref CNT1_") +
                        ((C_Fun)v_Fun.Obj)
                            .F_Final_name
                        +
                        v_cnt;
                    // The CR LF pair puts the empty { } block on a second text line inside the
                    // same F_o entry, at the current indentation.
                    F_o[F_o.Count - 1] =
                        F_o[F_o.Count - 1]
                        + (") == 0 )") + '\r' + '\n' +
                        F_spaces + ("{ }");
                }
            } catch (System.OutOfMemoryException v_ex) {
                AL4_system.Any_exception(v_ex); /*System exception*/
                if (AL4_system.Recursion_counter >
                    1) { /* Try to avoid exception recursion. */
                    throw;
                }
            } finally {
                v_Fun.Ref_dec_hard(); // !Hard link!
            }
        }

        /// <summary>
        /// Generates each statement of X_Block in order, at four more spaces than the caller's
        /// indentation. An empty block emits nothing.
        /// </summary>
        public virtual void M_generate_block(AL4.DynAObj
                                                 X_Block) {
            if (((++CNT_M_generate_block)) == (0)) { }
            Ref_obj /*C_Statement*/ v_S = C_Statement.NoneObj_C_Statement
                                              .hard_link;
            try {
                string /*S_*/ v_spaces_backup1 =
                    F_spaces; /*S_save_before_indent*/
                try {
                    F_spaces += M_sp(4); /*S_*/
                    // The statement local is re-linked on each pass, and the link to the last
                    // statement is released in the outer finally.
                    for (int /*I_*/ v_i = 0,
                         to_ = (X_Block.Count) - (1);
                         v_i <= to_; /*0..<X_Block.obj_length*/
                         v_i++) {
                        /*C_Statement*/
                        v_S = X_Block[
                               v_i].Obj
                                  .Assign_hard(
                                      v_S); // !Hard link!
                        M_statement_gen(v_S);
                    }
                } finally {
                    // Restores the indentation even if a statement's generation throws. Unlike the
                    // other methods here, this one has no catch, so errors pass on to the caller.
                    F_spaces = v_spaces_backup1;
                }
            } finally {
                v_S.Ref_dec_hard(); // !Hard link!
            }
        }
    }
}
