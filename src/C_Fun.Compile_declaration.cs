/*
 * Parses and compiles one local declaration inside a function body. Parsing starts from a type
 * name: either a call to a static function on that type, or one or more names for a new local
 * variable with an optional array suffix and an optional initializer. M_new_var checks each name
 * against local variables, class fields, functions and names already used in the function, and
 * builds the variable expression. When there is no initializer, M_compile_declaration and the two
 * M_make_assign_* helpers append default statements to the block: a NONE or typed zero constant, a
 * new object, or a Delete system call for arrays. F_Fix_last_dest and F_Last_destination are
 * shared state that M_Set_last_dest and M_Last_dest guard and expose.
 */
using System;
using AL4;

namespace AL4_project {
    public partial class C_Fun : AL4_object {
        /// <summary>
        /// Reads a type name from the parser and appends the resulting statements to X_Block. If an
        /// initializer follows, it returns true after M_Compile_assign; on every other path it
        /// returns false. Afterwards, whatever statement is last in X_Block is treated as a
        /// C_Assign and gets F_Is_decl set, so every path is expected to end with an assign
        /// statement at the tail of the block.
        /// </summary>
        public virtual Boolean M_compile_declaration(DynAObj X_Block) {
            // Only counts calls; the comparison has an empty body, so it has no other effect.
            if ((CNT_M_compile_declaration = CNT_M_compile_declaration + 1) == 0) {
            }
            Boolean func_res = false;
            String s_type = "";
            // Every local link starts as the matching None object. The outer finally releases all
            // of them, so each one is always valid to release, even on early exit.
            Ref_obj c_type = C_Type.NoneObj_C_Type.hard_link;
            Ref_obj tmp_expr = C_Expr.NoneObj_C_Expr.hard_link;
            Ref_obj tmpF = NoneObj_C_Fun.hard_link;
            Boolean alloc_here_var = false;
            Ref_obj Assign = C_Assign.NoneObj_C_Assign.hard_link;
            Ref_obj free_row = C_Assign.NoneObj_C_Assign.hard_link;
            try {
                // F_Fix_last_dest is saved here and restored in the inner finally.
                // M_Set_last_dest(…, true) below locks it only for the length of this declaration.
                Boolean d0 = F_Fix_last_dest;
                try {
                    s_type = ((C_Parser) F_Parse.Obj).M_Scan_type();
                    // The type is resolved through the parser's class, and the compiler's current
                    // class then checks that it may be imported under the scanned name.
                    c_type = ((C_Type) ((C_Parser) F_Parse.Obj).F_Class_.Obj).M_Find_type(s_type).Obj.Assign_hard(c_type);
                    ((C_Type) ((C_Compiler) M_comp(F_Parse).Obj).F_Current_class.Obj).M_Can_be_imported(c_type, s_type);
                    ((C_Parser) F_Parse.Obj).M_Skip_sp();
                    // This resets tmp_expr to None; both branches below replace it.
                    tmp_expr = C_Expr.NoneObj_C_Expr.hard_link.Obj.Assign_hard(tmp_expr);
                    // If the scanned type begins with "{" and a "." follows, the declaration is a
                    // call to a static function of that type rather than a variable.
                    if (AL4_system.Single_symbol(s_type, 0).Equals("{") && ((C_Parser) F_Parse.Obj).M_Next_char().Equals(".")) {
                        ((C_Parser) F_Parse.Obj).M_Skip_char();
                        tmpF = ((C_Type) c_type.Obj).M_Find_fun(((C_Parser) F_Parse.Obj).M_Ident(), true).Obj.Assign_hard(tmpF);
                        // The last entry of F_Names is used in the message. Non-static functions
                        // are reported, but compilation continues.
                        if (!((C_Fun) tmpF.Obj).F_Modifiers[C_Fun.E_fun_mod.STATIC]) {
                            M_err("Function " + ((C_Fun) tmpF.Obj).F_Names[((C_Fun) tmpF.Obj).F_Names.Count -1] + " is not static");
                        }
                        // F_Left_side is forced to true only while the call expression is built
                        // and is restored in finally, even if the call throws.
                        Boolean tmp74 = F_Left_side;
                        try {
                            F_Left_side = true;
                            // The call has no receiver object (None), because the function is
                            // static.
                            tmp_expr = C_Expr.M_Operation_call_fun(tmpF, C_Expr.NoneObj_C_Expr.hard_link, F_Parse).Obj.Assign_hard(tmp_expr);
                            F_All_expr.Add_obj_hard(tmp_expr);
                        }
                        finally {
                            F_Left_side = tmp74;
                        }
                    }
                    else {
                        // This is the normal variable path. alloc_here_var is set only here, so
                        // the no-initializer and chain handling below applies only to newly
                        // declared variables.
                        tmp_expr = M_new_var(c_type).Obj.Assign_hard(tmp_expr);
                        F_All_expr.Add_obj_hard(tmp_expr);
                        alloc_here_var = true;
                        // Records the new variable as the last destination and fixes it. A second
                        // fix attempt within the same statement is reported by M_Set_last_dest.
                        M_Set_last_dest(tmp_expr, true);
                    }
                    ((C_Parser) F_Parse.Obj).M_Skip_sp();
                    // A static call gives a non-VAR expression and goes to the final else branch.
                    // A new variable gives VAR.
                    if (((C_Expr) tmp_expr.Obj).F_Operation == C_Expr.E_operation.VAR) {
                        // The next character is ";", "." or "\0", so there is no initializer and a
                        // default-initialisation statement may be needed.
                        if (new FixAStr(new String[] {
                            ";",
                            ".",
                            "\0"
                        }).Contains(((C_Parser) F_Parse.Obj).M_Next_char()) && alloc_here_var) {
                            // Fixed-size arrays get no extra statement.
                            if (((C_Expr) tmp_expr.Obj).M_Is_fixed()) {
                            } else if (((C_Expr) tmp_expr.Obj).M_Is_array()) {
                                // For a dynamic array, this builds a statement with no destination
                                // whose source is a Delete system call with the arguments
                                // (variable, M_E0(), M_Max_int()). The statement is added to the
                                // block.
                                Assign = C_Assign.New().Obj.Assign_hard(Assign);
                                Assign.Ref_dec_hard();
                                ((C_Assign) Assign.Obj.write).F_Function_ = hard_link.Obj.Assign_weak(((C_Assign) Assign.Obj.write).F_Function_);
                                ((C_Assign) Assign.Obj.write).F_Line = ((C_Parser) F_Parse.Obj).F_Line;
                                ((C_Assign) Assign.Obj.write).F_Level = F_Current_level;
                                ((C_Assign) Assign.Obj.write).F_Source = C_Expr.New().Obj.Assign_hard(((C_Assign) Assign.Obj.write).F_Source);
                                ((C_Assign) Assign.Obj).F_Source.Ref_dec_hard();
                                ((C_Expr) ((C_Assign) Assign.Obj.write).F_Source.Obj.write).F_Operation = C_Expr.E_operation.SYSTEM_FUN;
                                ((C_Expr) ((C_Assign) Assign.Obj.write).F_Source.Obj.write).F_Fun_ = ((C_Compiler) M_comp(F_Parse).Obj).F_SYSFUN_Delete.Obj.Assign_weak(((C_Expr) ((C_Assign) Assign.Obj.write).F_Source.Obj.write).F_Fun_);
                                ((C_Expr) ((C_Assign) Assign.Obj.write).F_Source.Obj.write).F_Items_.Add_obj_weak(tmp_expr);
                                ((C_Expr) ((C_Assign) Assign.Obj.write).F_Source.Obj.write).F_Items_.Add_obj_weak(((C_Compiler) M_comp(F_Parse).Obj).M_E0());
                                ((C_Expr) ((C_Assign) Assign.Obj.write).F_Source.Obj.write).F_Items_.Add_obj_weak(((C_Compiler) M_comp(F_Parse).Obj).M_Max_int());
                                ((C_Statement) Assign.Obj).M__Construct();
                                X_Block.Add_obj_hard(Assign);
                            }
                            else if (!new FixAInt(new int[] {
                                6,
                                1,
                                4,
                                0,
                                3
                            }).Contains(((C_Type) ((C_Expr) tmp_expr.Obj).M_Type_expr().Obj).F_Kind)) {
                                // Reached only when the type kind is not one of 6, 1, 4, 0 or 3. A
                                // STRUCTURE gets a new object; any other kind, for example 2, gets
                                // M_make_assign_none, where kind 2 becomes a real 0.0 constant.
                                if (((C_Type) ((C_Expr) tmp_expr.Obj).M_Type_expr().Obj).F_Kind == C_Type.E_kind_type.STRUCTURE) {
                                    M_make_assign_new(tmp_expr, X_Block);
                                }
                                else {
                                    M_make_assign_none(tmp_expr, X_Block);
                                }
                            }
                            // A "." right after the declaration starts a call chain on the new
                            // variable. The chain expression becomes the source of a statement
                            // with no destination, placed after any default initialisation.
                            if (((C_Parser) F_Parse.Obj).M_Next_char().Equals(".") && alloc_here_var) {
                                tmp_expr = ((C_Expr) tmp_expr.Obj).M_Chain_operations(F_Parse, true).Obj.Assign_hard(tmp_expr);
                                F_All_expr.Add_obj_hard(tmp_expr);
                                free_row = C_Assign.New().Obj.Assign_hard(free_row);
                                free_row.Ref_dec_hard();
                                ((C_Assign) free_row.Obj.write).F_Function_ = hard_link.Obj.Assign_weak(((C_Assign) free_row.Obj.write).F_Function_);
                                ((C_Assign) free_row.Obj.write).F_Line = ((C_Parser) F_Parse.Obj).F_Line;
                                ((C_Assign) free_row.Obj.write).F_Level = F_Current_level;
                                ((C_Assign) free_row.Obj.write).F_Source = tmp_expr.Obj.Assign_hard(((C_Assign) free_row.Obj.write).F_Source);
                                ((C_Statement) free_row.Obj).M__Construct();
                                X_Block.Add_obj_hard(free_row);
                            }
                        }
                        else {
                            ((C_Var) ((C_Expr) tmp_expr.Obj.write).F_Var_arg.Obj.write).F_Assigned = true;
                            // An initializer is present. The variable is marked as assigned before
                            // M_Compile_assign parses the right-hand side, and this is the only
                            // path that returns true.
                            func_res = true;
                            if (F_Compiling_like) {
                                ((C_Var) ((C_Expr) tmp_expr.Obj.write).F_Var_arg.Obj.write).F_Used_for_w = true;
                            }
                            // M_Compile_assign is given the variable expression as the destination
                            // and appends its statements to X_Block.
                            M_Compile_assign(tmp_expr, X_Block);
                        }
                    }
                    else {
                        // For the static call, the call expression itself becomes the source of a
                        // statement with no destination.
                        free_row = C_Assign.New().Obj.Assign_hard(free_row);
                        free_row.Ref_dec_hard();
                        ((C_Assign) free_row.Obj.write).F_Source = tmp_expr.Obj.Assign_hard(((C_Assign) free_row.Obj.write).F_Source);
                        ((C_Assign) free_row.Obj.write).F_Line = ((C_Parser) F_Parse.Obj).F_Line;
                        ((C_Assign) free_row.Obj.write).F_Function_ = hard_link.Obj.Assign_weak(((C_Assign) free_row.Obj.write).F_Function_);
                        ((C_Assign) free_row.Obj.write).F_Level = F_Current_level;
                        ((C_Statement) free_row.Obj).M__Construct();
                        X_Block.Add_obj_hard(free_row);
                    }
                    ((C_Assign) AL4_system.As_obj(X_Block[X_Block.Count -1], C_Assign.NoneObj_C_Assign.hard_link).Obj.write).F_Is_decl = true;
                }
                finally {
                    // Restores the caller's fix state on every exit, including when M_err or the
                    // parser throws.
                    F_Fix_last_dest = d0;
                }
                return func_res;
            }
            catch (OutOfMemoryException e_67643) {
                // An out-of-memory error is passed to AL4_system.Any_exception. It is rethrown
                // when Recursion_counter is above 1; otherwise the method returns false.
                AL4_system.Any_exception(e_67643);
                if (AL4_system.Recursion_counter > 1) {
                    throw;
                }
                return false;
            }
            finally {
                // Releases every hard link taken above. Links still holding their None defaults
                // are released as well.
                c_type.Ref_dec_hard();
                tmp_expr.Ref_dec_hard();
                tmpF.Ref_dec_hard();
                Assign.Ref_dec_hard();
                free_row.Ref_dec_hard();
            }
        }
        /// <summary>
        /// Appends "X_D = constant" to X_Block, where the constant depends on the kind of X_D's
        /// type. The source first holds the compiler's NONE_c. For kinds 0 to 3, 4 and 6 it is then
        /// replaced by a fresh typed constant.
        /// </summary>
        public virtual void M_make_assign_none(Ref_obj X_D, DynAObj X_Block) {
            if ((CNT_M_make_assign_none = CNT_M_make_assign_none + 1) == 0) {
            }
            Ref_obj Assign = C_Assign.NoneObj_C_Assign.hard_link;
            try {
                // The statement is created with C_Assign.New(), and Ref_dec_hard follows at once.
                // The same pattern appears in every statement builder here, and the finally block
                // releases the local again after X_Block has taken its own hard link.
                Assign = C_Assign.New().Obj.Assign_hard(Assign);
                Assign.Ref_dec_hard();
                ((C_Assign) Assign.Obj.write).F_Dest = X_D.Obj.Assign_hard(((C_Assign) Assign.Obj.write).F_Dest);
                ((C_Assign) Assign.Obj.write).F_Function_ = hard_link.Obj.Assign_weak(((C_Assign) Assign.Obj.write).F_Function_);
                ((C_Assign) Assign.Obj.write).F_Line = ((C_Parser) F_Parse.Obj).F_Line;
                ((C_Assign) Assign.Obj.write).F_Level = F_Current_level;
                ((C_Assign) Assign.Obj.write).F_Source = C_Expr.New().Obj.Assign_hard(((C_Assign) Assign.Obj.write).F_Source);
                ((C_Assign) Assign.Obj).F_Source.Ref_dec_hard();
                ((C_Expr) ((C_Assign) Assign.Obj.write).F_Source.Obj.write).F_Operation = C_Expr.E_operation.CONST;
                ((C_Expr) ((C_Assign) Assign.Obj.write).F_Source.Obj.write).F_Var_arg = ((C_Compiler) M_comp(F_Parse).Obj).F_NONE_c.Obj.Assign_hard(((C_Expr) ((C_Assign) Assign.Obj.write).F_Source.Obj.write).F_Var_arg);
                ((C_Statement) Assign.Obj).M__Construct();
                // The statement is added before the switch. The switch then changes the source
                // expression that the block already refers to, so the added statement sees the new
                // constant.
                X_Block.Add_obj_hard(Assign);
                // Example: an int-like kind 1 replaces NONE_c with a constant of F_TYPE_INT and
                // value 0; kinds 5 and 7, and any kind not listed, keep NONE_c.
                switch (((C_Type) ((C_Expr) X_D.Obj).M_Type_expr().Obj).F_Kind) {
                    // Kind 0 gets a bool constant false of F_TYPE_BOOL.
                    case 0 : {
                        ((C_Expr) ((C_Assign) Assign.Obj.write).F_Source.Obj.write).F_Var_arg = C_Var.New().Obj.Assign_hard(((C_Expr) ((C_Assign) Assign.Obj.write).F_Source.Obj.write).F_Var_arg);
                        ((C_Expr) ((C_Assign) Assign.Obj).F_Source.Obj).F_Var_arg.Ref_dec_hard();
                        ((C_Var) ((C_Expr) ((C_Assign) Assign.Obj.write).F_Source.Obj.write).F_Var_arg.Obj.write).F_Bool_c = false;
                        ((C_Var) ((C_Expr) ((C_Assign) Assign.Obj.write).F_Source.Obj.write).F_Var_arg.Obj.write).F_Is_const = true;
                        ((C_Var) ((C_Expr) ((C_Assign) Assign.Obj.write).F_Source.Obj.write).F_Var_arg.Obj.write).F_Type_ = ((C_Compiler) M_comp(F_Parse).Obj).F_TYPE_BOOL.Obj.Assign_weak(((C_Var) ((C_Expr) ((C_Assign) Assign.Obj.write).F_Source.Obj.write).F_Var_arg.Obj.write).F_Type_);
                        ((C_Var) ((C_Expr) ((C_Assign) Assign.Obj.write).F_Source.Obj.write).F_Var_arg.Obj.write).F_Line = -3;
                        ((C_Var) ((C_Expr) ((C_Assign) Assign.Obj).F_Source.Obj).F_Var_arg.Obj).M__Construct();
                        break;
                    }
                    // Kinds 1, 4 and 6 share the same integer constant 0 of F_TYPE_INT.
                    case 1 : case 4 : case 6 : {
                        ((C_Expr) ((C_Assign) Assign.Obj.write).F_Source.Obj.write).F_Var_arg = C_Var.New().Obj.Assign_hard(((C_Expr) ((C_Assign) Assign.Obj.write).F_Source.Obj.write).F_Var_arg);
                        ((C_Expr) ((C_Assign) Assign.Obj).F_Source.Obj).F_Var_arg.Ref_dec_hard();
                        ((C_Var) ((C_Expr) ((C_Assign) Assign.Obj.write).F_Source.Obj.write).F_Var_arg.Obj.write).F_Int_c = 0;
                        ((C_Var) ((C_Expr) ((C_Assign) Assign.Obj.write).F_Source.Obj.write).F_Var_arg.Obj.write).F_Is_const = true;
                        ((C_Var) ((C_Expr) ((C_Assign) Assign.Obj.write).F_Source.Obj.write).F_Var_arg.Obj.write).F_Type_ = ((C_Compiler) M_comp(F_Parse).Obj).F_TYPE_INT.Obj.Assign_weak(((C_Var) ((C_Expr) ((C_Assign) Assign.Obj.write).F_Source.Obj.write).F_Var_arg.Obj.write).F_Type_);
                        ((C_Var) ((C_Expr) ((C_Assign) Assign.Obj.write).F_Source.Obj.write).F_Var_arg.Obj.write).F_Line = -3;
                        ((C_Var) ((C_Expr) ((C_Assign) Assign.Obj).F_Source.Obj).F_Var_arg.Obj).M__Construct();
                        break;
                    }
                    // Kind 2 gets a real constant 0.0 of F_TYPE_REAL.
                    case 2 : {
                        ((C_Expr) ((C_Assign) Assign.Obj.write).F_Source.Obj.write).F_Var_arg = C_Var.New().Obj.Assign_hard(((C_Expr) ((C_Assign) Assign.Obj.write).F_Source.Obj.write).F_Var_arg);
                        ((C_Expr) ((C_Assign) Assign.Obj).F_Source.Obj).F_Var_arg.Ref_dec_hard();
                        ((C_Var) ((C_Expr) ((C_Assign) Assign.Obj.write).F_Source.Obj.write).F_Var_arg.Obj.write).F_Real_c = 0.0;
                        ((C_Var) ((C_Expr) ((C_Assign) Assign.Obj.write).F_Source.Obj.write).F_Var_arg.Obj.write).F_Is_const = true;
                        ((C_Var) ((C_Expr) ((C_Assign) Assign.Obj.write).F_Source.Obj.write).F_Var_arg.Obj.write).F_Type_ = ((C_Compiler) M_comp(F_Parse).Obj).F_TYPE_REAL.Obj.Assign_weak(((C_Var) ((C_Expr) ((C_Assign) Assign.Obj.write).F_Source.Obj.write).F_Var_arg.Obj.write).F_Type_);
                        ((C_Var) ((C_Expr) ((C_Assign) Assign.Obj.write).F_Source.Obj.write).F_Var_arg.Obj.write).F_Line = -3;
                        ((C_Var) ((C_Expr) ((C_Assign) Assign.Obj).F_Source.Obj).F_Var_arg.Obj).M__Construct();
                        break;
                    }
                    // Kind 3 gets an empty string constant of F_TYPE_STR.
                    case 3 : {
                        ((C_Expr) ((C_Assign) Assign.Obj.write).F_Source.Obj.write).F_Var_arg = C_Var.New().Obj.Assign_hard(((C_Expr) ((C_Assign) Assign.Obj.write).F_Source.Obj.write).F_Var_arg);
                        ((C_Expr) ((C_Assign) Assign.Obj).F_Source.Obj).F_Var_arg.Ref_dec_hard();
                        ((C_Var) ((C_Expr) ((C_Assign) Assign.Obj.write).F_Source.Obj.write).F_Var_arg.Obj.write).F_Str_c = "";
                        ((C_Var) ((C_Expr) ((C_Assign) Assign.Obj.write).F_Source.Obj.write).F_Var_arg.Obj.write).F_Is_const = true;
                        ((C_Var) ((C_Expr) ((C_Assign) Assign.Obj.write).F_Source.Obj.write).F_Var_arg.Obj.write).F_Type_ = ((C_Compiler) M_comp(F_Parse).Obj).F_TYPE_STR.Obj.Assign_weak(((C_Var) ((C_Expr) ((C_Assign) Assign.Obj.write).F_Source.Obj.write).F_Var_arg.Obj.write).F_Type_);
                        ((C_Var) ((C_Expr) ((C_Assign) Assign.Obj.write).F_Source.Obj.write).F_Var_arg.Obj.write).F_Line = -3;
                        ((C_Var) ((C_Expr) ((C_Assign) Assign.Obj).F_Source.Obj).F_Var_arg.Obj).M__Construct();
                        break;
                    }
                    // Kinds 5 and 7 leave the NONE_c source unchanged.
                    case 5 : {
                        break;
                    }
                    case 7 : {
                        break;
                    }
                }
            }
            catch (OutOfMemoryException e_67643) {
                // Same out-of-memory handling as above, but nothing is returned because the method
                // is void.
                AL4_system.Any_exception(e_67643);
                if (AL4_system.Recursion_counter > 1) {
                    throw;
                }
            }
            finally {
                Assign.Ref_dec_hard();
            }
        }
        /// <summary>
        /// Appends "X_D = new object", where the object's type is the static type of X_D.
        /// M_compile_declaration uses this for STRUCTURE variables with no initializer.
        /// </summary>
        public virtual void M_make_assign_new(Ref_obj X_D, DynAObj X_Block) {
            if ((CNT_M_make_assign_new = CNT_M_make_assign_new + 1) == 0) {
            }
            Ref_obj Assign = C_Assign.NoneObj_C_Assign.hard_link;
            try {
                Assign = C_Assign.New().Obj.Assign_hard(Assign);
                Assign.Ref_dec_hard();
                ((C_Assign) Assign.Obj.write).F_Dest = X_D.Obj.Assign_hard(((C_Assign) Assign.Obj.write).F_Dest);
                ((C_Assign) Assign.Obj.write).F_Function_ = hard_link.Obj.Assign_weak(((C_Assign) Assign.Obj.write).F_Function_);
                ((C_Assign) Assign.Obj.write).F_Line = ((C_Parser) F_Parse.Obj).F_Line;
                ((C_Assign) Assign.Obj.write).F_Level = F_Current_level;
                ((C_Assign) Assign.Obj.write).F_Source = C_Expr.New().Obj.Assign_hard(((C_Assign) Assign.Obj.write).F_Source);
                ((C_Assign) Assign.Obj).F_Source.Ref_dec_hard();
                ((C_Expr) ((C_Assign) Assign.Obj.write).F_Source.Obj.write).F_Operation = C_Expr.E_operation.NEW_OBJ;
                ((C_Expr) ((C_Assign) Assign.Obj.write).F_Source.Obj.write).F_Type_obj_ = ((C_Expr) X_D.Obj).M_Type_expr().Obj.Assign_weak(((C_Expr) ((C_Assign) Assign.Obj.write).F_Source.Obj.write).F_Type_obj_);
                ((C_Statement) Assign.Obj).M__Construct();
                X_Block.Add_obj_hard(Assign);
            }
            catch (OutOfMemoryException e_67643) {
                AL4_system.Any_exception(e_67643);
                if (AL4_system.Recursion_counter > 1) {
                    throw;
                }
            }
            finally {
                Assign.Ref_dec_hard();
            }
        }
        /// <summary>
        /// Scans one or more names for a single new local variable of type X_T and validates each
        /// name. It then reads an optional "[...]" array suffix and returns a VAR expression owned
        /// by this function. On out-of-memory it returns the None expression.
        /// </summary>
        public virtual Ref_obj M_new_var(Ref_obj X_T) {
            if ((CNT_M_new_var = CNT_M_new_var + 1) == 0) {
            }
            Ref_obj func_res = C_Expr.NoneObj_C_Expr.hard_link;
            DynAStr local = new DynAStr();
            String sname = "";
            Ref_obj tmpF = NoneObj_C_Fun.hard_link;
            Ref_obj tt = C_Var.NoneObj_C_Var.hard_link;
            Boolean reused = false;
            Ref_obj new_var = C_Var.NoneObj_C_Var.hard_link;
            try {
                local.Clear();
                ((C_Parser) F_Parse.Obj).M_Scan_names(local, "");
                // Each scanned name is checked independently, and each one may raise its own
                // warning or error.
                int c0 = local.Count;
                int tmp244 = 0;
                while (tmp244 < c0) {
                    sname = local[tmp244];
                    // Looks up a function of that name in the current class; the arguments 4 and
                    // false are passed through as they are.
                    tmpF = ((C_Type) ((C_Compiler) M_comp(F_Parse).Obj).F_Current_class.Obj).M_Search_fun(sname, 4, false).Obj.Assign_hard(tmpF);
                    if (!F_Dummy_compile) {
                        // In a dummy compile the variable lookup is skipped, and the name is not
                        // recorded in F_all_id or the variable in F_Local_var.
                        tt = M_Search_var(sname, true).Obj.Assign_hard(tt);
                    }
                    // A variable was found that is not one of this function's locals, so it is a
                    // field-like variable. Only non-static functions warn and flag the new
                    // variable as reusing a field name.
                    if (!(AL4_system.Is_none(tt))&&!(F_Local_var.Contains(tt))) {
                        if (!(F_Modifiers[C_Fun.E_fun_mod.STATIC])) {
                            M_warn("Local variable has the same name as class field: " + sname);
                            reused = true;
                        }
                    }
                    else {
                        // The checks run in order, and only the first match reports: an existing
                        // local is a duplicate error, which quotes its stored line plus one; a
                        // same-named function is a warning; a name already in F_all_id is an
                        // error.
                        if (!(AL4_system.Is_none(tt))) {
                            M_err("Duplicating name: " + sname + " (already defined in line " + AL4_system.Str(((C_Var) tt.Obj).F_Line + 1) + ")");
                        }
                        else if (!(AL4_system.Is_none(tmpF))) {
                            M_warn("Local variable name: " + sname + " (overrides function name defined in line in class" + ((C_Type) ((C_Fun) tmpF.Obj).M_Class().Obj).M_Whole_name() + " " + AL4_system.Str(((C_Fun) tmpF.Obj).F_Line_start + 1) + ")");
                        }
                        else if (F_all_id.Contains(sname)) {
                            M_err("Duplicating name: " + sname);
                        }
                    }
                    // Also walks the class hierarchy for fields. A name found by M_Search_var
                    // above can therefore be warned about twice.
                    if (!(F_Modifiers[C_Fun.E_fun_mod.STATIC])) {
                        M_check_reusing_field_name(sname);
                    }
                    if (!F_Dummy_compile) {
                        F_all_id.Add(sname);
                    }
                    tmp244++;
                }
                // The variable is created only after all names pass the checks. Its line is the
                // parser line plus the compiler's F_Add_to_line offset.
                new_var = C_Var.New().Obj.Assign_hard(new_var);
                new_var.Obj.Owned_by(hard_link);
                ((C_Var) new_var.Obj.write).F_Line = ((C_Parser) F_Parse.Obj).F_Line + ((C_Compiler) M_comp(F_Parse).Obj).F_Add_to_line;
                ((C_Var) new_var.Obj.write).F_Type_ = X_T.Obj.Assign_weak(((C_Var) new_var.Obj.write).F_Type_);
                ((C_Var) new_var.Obj.write).F_Same_name_as_field = reused;
                ((C_Var) new_var.Obj.write).F_In_fun_ = hard_link.Obj.Assign_weak(((C_Var) new_var.Obj.write).F_In_fun_);
                ((C_Var) new_var.Obj).M__Construct();
                // All scanned names are attached to the one variable, so several names refer to
                // the same C_Var.
                int c1 = local.Count;
                int tmp245 = 0;
                while (tmp245 < c1) {
                    sname = local[tmp245];
                    ((C_Var) new_var.Obj.write).F_Names.Add(sname);
                    tmp245++;
                }
                // Registering the variable in F_Local_var makes later declarations of the same
                // name hit the duplicate error above.
                if (!F_Dummy_compile) {
                    F_Local_var.Add_obj_hard(new_var);
                }
                if (F_Compiling_debug) {
                    ((C_Var) new_var.Obj.write).F_Declared_in_debug = true;
                }
                ((C_Parser) F_Parse.Obj).M_Check_names(((C_Var) new_var.Obj).F_Names);
                ((C_Parser) F_Parse.Obj).M_Check_reserved(((C_Var) new_var.Obj).F_Names);
                ((C_Parser) F_Parse.Obj).M_Check_local_names(((C_Var) new_var.Obj).F_Names);
                // After "[" the variable is an array. If "{" follows, it is also fixed-size, with
                // a scanned type name as its size, which is resolved and import-checked like the
                // declared type. A closing "]" is then required.
                if (((C_Parser) F_Parse.Obj).M_Symbol("[")) {
                    ((C_Var) new_var.Obj.write).F_Is_array = true;
                    if (((C_Parser) F_Parse.Obj).M_Next_char().Equals("{")) {
                        ((C_Var) new_var.Obj.write).F_Is_fixed = true;
                        ((C_Var) new_var.Obj.write).F_Size_n = ((C_Parser) F_Parse.Obj).M_Scan_type();
                        ((C_Var) new_var.Obj.write).F_Size_type_ = ((C_Type) ((C_Parser) F_Parse.Obj).F_Class_.Obj).M_Find_type(((C_Var) new_var.Obj).F_Size_n).Obj.Assign_weak(((C_Var) new_var.Obj.write).F_Size_type_);
                        ((C_Type) ((C_Compiler) M_comp(F_Parse).Obj).F_Current_class.Obj).M_Can_be_imported(((C_Var) new_var.Obj).F_Size_type_, ((C_Var) new_var.Obj).F_Size_n);
                    }
                    ((C_Parser) F_Parse.Obj).M_Wait("]");
                }
                // The returned VAR expression holds a hard link to the variable. Ownership by this
                // function is set explicitly for both objects.
                func_res = C_Expr.New().Obj.Assign_hard(func_res);
                func_res.Obj.Owned_by(hard_link);
                ((C_Expr) func_res.Obj.write).F_Operation = C_Expr.E_operation.VAR;
                ((C_Expr) func_res.Obj.write).F_Var_arg = new_var.Obj.Assign_hard(((C_Expr) func_res.Obj.write).F_Var_arg);
                return func_res;
            }
            catch (OutOfMemoryException e_110475) {
                AL4_system.Any_exception(e_110475);
                if (AL4_system.Recursion_counter > 1) {
                    throw;
                }
                return C_Expr.NoneObj_C_Expr.hard_link;
            }
            finally {
                // Releases the name list and the lookup links. func_res is not released here
                // because it is the value returned to the caller.
                local.Dispose();
                tmpF.Ref_dec_hard();
                tt.Ref_dec_hard();
                new_var.Ref_dec_hard();
            }
        }
        /// <summary>
        /// Warns once if X_N appears among the field names of this function's class or any base
        /// class, then stops at the first match.
        /// </summary>
        public virtual void M_check_reusing_field_name(String X_N) {
            if ((CNT_M_check_reusing_field_name = CNT_M_check_reusing_field_name + 1) == 0) {
            }
            Ref_obj t = C_Type.NoneObj_C_Type.hard_link;
            int tmp80 = 0;
            Ref_obj tt = C_Var.NoneObj_C_Var.hard_link;
            try {
                t = M_Class().Obj.Assign_hard(t);
                int tmp247 = 1;
                // The walk is capped at 100 levels, from the class itself through its base chain.
                // It ends early when F_Base_ is None.
                int ttmp248 = 100;
                tmp80 = tmp247;
                while (tmp80 <= ttmp248) {
                    int c0 = ((C_Type) t.Obj).F_Field.Count;
                    int tmp249 = 0;
                    while (tmp249 < c0) {
                        tt = ((C_Type) t.Obj).F_Field[tmp249].Obj.Assign_hard(tt);
                        if (((C_Var) tt.Obj).F_Names.Contains(X_N)) {
                            M_warn("Name " + X_N + " is used for the class field and it is not good idea to reuse it for a local variable");
                            return ;
                        }
                        tmp249++;
                    }
                    // Moves to the base class. A None base ends the search without a warning.
                    t = ((C_Type) t.Obj).F_Base_.Obj.Assign_hard(t);
                    if (AL4_system.Is_none(t)) {
                        return ;
                    }
                    tmp80++;
                }
            }
            finally {
                t.Ref_dec_hard();
                tt.Ref_dec_hard();
            }
        }
        /// <summary>
        /// Returns a new hard link to the destination recorded by M_Set_last_dest. It returns None
        /// if none has been set.
        /// </summary>
        public virtual Ref_obj M_Last_dest() {
            if ((CNT_M_Last_dest = CNT_M_Last_dest + 1) == 0) {
            }
            Ref_obj func_res = C_Expr.NoneObj_C_Expr.hard_link;
            try {
                func_res = F_Last_destination.Obj.Assign_hard(func_res);
                return func_res;
            }
            finally {
            }
        }
        /// <summary>
        /// Records X_Value as the last destination and sets whether it is fixed.
        /// </summary>
        public virtual void M_Set_last_dest(Ref_obj X_Value, Boolean X_Fix) {
            if ((CNT_M_Set_last_dest = CNT_M_Set_last_dest + 1) == 0) {
            }
            // A second set while a fixed destination is active is reported with the current source
            // line. The new value is still stored afterwards.
            if (F_Fix_last_dest) {
                ((C_Parser) F_Parse.Obj).M_Err("Using '..' several times in a statement: [" + ((C_Parser) F_Parse.Obj).F_Source[((C_Parser) F_Parse.Obj).F_Line] + "]");
            }
            F_Last_destination = X_Value.Obj.Assign_hard(F_Last_destination);
            F_Fix_last_dest = X_Fix;
        }
    }
}
