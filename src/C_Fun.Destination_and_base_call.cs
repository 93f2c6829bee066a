/*
 * Parser-side helpers of C_Fun, run while a function body is being compiled. One rejects an
 * assignment to a local variable whose name matches a field of the current class. To find that
 * name it reads the identifier that ends just before the parser's position in the current source
 * line. Another builds the expression for calling the ancestor's method, with this and each of the
 * function's parameters as arguments, and a third builds hint text for an unknown-identifier
 * error. All of them use the parser in F_Parse and the compiler reached through M_comp(F_Parse),
 * and each releases its hard-linked locals in finally.
 */
namespace AL4_project
{
    using System;
    public partial class C_Fun : AL4.AL4_object
    {
        /// <summary>
        /// Checks only variables flagged F_Same_name_as_field; it reports an error through the
        /// parser when the current class really has a field with the name just parsed, and
        /// otherwise returns quietly.
        /// </summary>
        public virtual void M_check_destination_var(AL4.Ref_obj X_left)
        {
            if (CNT_M_check_destination_var++ == 0) ;

            AL4.Ref_obj Li_Comp = C_Compiler.NoneObj_C_Compiler.hard_link;
            try
            {
                // Called subroutine performs only the check of possible simultaneous use of a local variable name
                // with a class field name. This is forbidden in AL4-code.

                if (!((C_Var)((C_Expr)X_left.Obj).F_Var_arg.Obj).F_Same_name_as_field) return;

                // Li_Comp starts as a hard link to the None compiler, so the release in finally
                // stays balanced whether the method returns early or after this reassignment.
                Li_Comp = M_comp(F_Parse).Obj.Assign_hard(Li_Comp);
                // The field lookup uses the identifier just read from the source line, not a name
                // stored in the variable object.
                if (AL4.AL4_system.Is_none(((C_Type)((C_Compiler)Li_Comp.Obj).F_Current_class.Obj).M_Search_field(M_last_ident()))) return;
                else ((C_Parser)F_Parse.Obj).M_Err("It is not allowed to asign a variable via its name identical to a field of class");
            }
            finally
            {
                Li_Comp.Ref_dec_hard();
            }
        }

        /// <summary>
        /// Example: for the line "x.foo  =" with F_Pos 7, the first loop skips the blanks at 6 and
        /// 5 and stops at 4. The second loop walks back over "oof" and stops at the '.' at 1, so
        /// the span starts at 2. That span ends at F_Pos-1 and still holds the trailing blanks,
        /// which TrimR strips.
        /// </summary>
        public virtual string M_last_ident()
        {
            if (CNT_M_last_ident++ == 0) ;

            string M_last_ident = "";
            string L_S = "";
            int L_I = 0;
            int L_J = 0;

            // Returns name of an identifier, being read immediately before the end of previous parsing.
            L_S = ((C_Parser)F_Parse.Obj).F_Source[((C_Parser)F_Parse.Obj).F_Line];
            { int DO_START = ((C_Parser)F_Parse.Obj).F_Pos - 1;
              int DO_END = -1;
              for (L_I = DO_START; L_I >= DO_END; L_I--)
              { L_J = L_I;
                 if (!(" " + ((char)9)).Contains(AL4.AL4_system.Single_symbol(L_S, L_I)))
                    break; } }
            { int DO_START = L_J;
              int DO_END = -1;
              // The L_I < 0 test is evaluated first, so an identifier starting at column 0 is
              // still returned without reading a symbol at index -1.
              for (L_I = DO_START; L_I >= DO_END; L_I--)
              { if (L_I < 0 || !((C_Parser)F_Parse.Obj).M_Is_letter_based_on_precalculated_table(AL4.AL4_system.Single_symbol(L_S, L_I))
                     && !"_0123456789".Contains(AL4.AL4_system.Single_symbol(L_S, L_I)))
                  { M_last_ident = C_String_functions.M_TrimR(AL4.AL4_system.Substring(L_S, (L_I + 1), ((C_Parser)F_Parse.Obj).F_Pos - 1));
                    return M_last_ident; } } }

            return M_last_ident;
        }

        /// <summary>
        /// Builds a FUN expression whose function is F_Ancestor_ and whose target is the
        /// this-variable typed as the base class of the current class. Each parameter of this
        /// function is passed on in order as a VAR argument.
        /// </summary>
        public virtual AL4.Ref_obj M_call_base_method()
        {
            if (CNT_M_call_base_method++ == 0) ;

            AL4.Ref_obj M_call_base_method = C_Expr.NoneObj_C_Expr.hard_link;
            AL4.Ref_obj Li_EXP = C_Expr.NoneObj_C_Expr.hard_link;
            AL4.Ref_obj Li_param = C_Var.NoneObj_C_Var.hard_link;
            AL4.Ref_obj Li_A_EXP = C_Expr.NoneObj_C_Expr.hard_link;
            try
            {
                Li_EXP = C_Expr.New().Obj.Assign_hard(Li_EXP);
                Li_EXP.Ref_dec_hard();
                ((C_Expr)Li_EXP.Obj.write).F_Operation = C_Expr.E_operation.VAR;
                ((C_Expr)Li_EXP.Obj.write).F_Var_arg = ((C_Compiler)M_comp(F_Parse).Obj).F_THIS_var.Obj.Assign_hard(((C_Expr)Li_EXP.Obj.write).F_Var_arg);
                ((C_Expr)Li_EXP.Obj.write).F_Type_obj_ = ((C_Type)((C_Fun)((C_Compiler)M_comp(F_Parse).Obj).F_Current_fun.Obj).M_Class().Obj).F_Base_.Obj.Assign_weak(((C_Expr)Li_EXP.Obj.write).F_Type_obj_);
                // F_All_expr keeps the hard links that hold these expressions alive; F_This_ and
                // F_Items_ of the call only refer to them weakly.
                F_All_expr.Add_obj_hard(Li_EXP);
                M_call_base_method = C_Expr.New().Obj.Assign_hard(M_call_base_method);
                M_call_base_method.Ref_dec_hard();
                ((C_Expr)M_call_base_method.Obj.write).F_Operation = C_Expr.E_operation.FUN;
                ((C_Expr)M_call_base_method.Obj.write).F_Fun_ = F_Ancestor_.Obj.Assign_weak(((C_Expr)M_call_base_method.Obj.write).F_Fun_);
                ((C_Expr)M_call_base_method.Obj.write).F_This_ = Li_EXP.Obj.Assign_weak(((C_Expr)M_call_base_method.Obj.write).F_This_);
                { int DO_END = F_Param.Count;
                  // Each argument expression is registered in F_All_expr before it is added to the
                  // argument list, which keeps the parameters' order.
                  for (int DO_I = 0; DO_I < DO_END; DO_I++)
                  { Li_param = F_Param[DO_I].Obj.Assign_hard(Li_param);
                    Li_A_EXP = C_Expr.New().Obj.Assign_hard(Li_A_EXP);
                    Li_A_EXP.Ref_dec_hard();
                    ((C_Expr)Li_A_EXP.Obj.write).F_Operation = C_Expr.E_operation.VAR;
                    ((C_Expr)Li_A_EXP.Obj.write).F_Var_arg = Li_param.Obj.Assign_hard(((C_Expr)Li_A_EXP.Obj.write).F_Var_arg);
                    F_All_expr.Add_obj_hard(Li_A_EXP);
                    ((C_Expr)M_call_base_method.Obj.write).F_Items_.Add_obj_weak(Li_A_EXP); } }

                // The call expression itself is not added to F_All_expr or released in finally, so
                // the caller receives its hard link.
                return M_call_base_method;
            }
            catch (System.OutOfMemoryException E1)
            {
                AL4.AL4_system.Any_exception(E1);
                // After Any_exception has reported the out-of-memory error, it is rethrown when
                // Recursion_counter exceeds 1; otherwise the None expression is returned.
                if (AL4.AL4_system.Recursion_counter > 1) throw;
                return C_Expr.NoneObj_C_Expr.hard_link;
            }
            finally
            {
                Li_EXP.Ref_dec_hard();
                Li_param.Ref_dec_hard();
                Li_A_EXP.Ref_dec_hard();
            }
        }

        /// <summary>
        /// Example: if the current class has no function X_Id but a variable of that name is found,
        /// the result is " (if there is a new function, check if it is STATIC, may be you mean
        /// variable &lt;its whole name&gt; ?)".
        /// </summary>
        public virtual string M_error_details_unknown(string X_Id)
        {
            if (CNT_M_error_details_unknown++ == 0) ;

            string M_error_details_unknown = "";
            AL4.Ref_obj Li_Fun = NoneObj_C_Fun.hard_link;
            AL4.Ref_obj Li_var = C_Var.NoneObj_C_Var.hard_link;
            try
            {
                M_error_details_unknown = "if there is a new function, check if it is STATIC";
                Li_Fun = ((C_Type)((C_Compiler)M_comp(F_Parse).Obj).F_Current_class.Obj).M_Search_fun(X_Id, 8, false).Obj.Assign_hard(Li_Fun);
                if (!AL4.AL4_system.Is_none(Li_Fun))
                {
                    M_error_details_unknown += ", may be you mean function ";
                    M_error_details_unknown += ((C_Type)((C_Fun)Li_Fun.Obj).M_Class().Obj).M_Whole_name();
                    M_error_details_unknown += "." + ((C_Fun)Li_Fun.Obj).M_Whole_name() + " ?";
                }
                else
                {
                    // A variable is looked up only when no function matched and the next symbol is
                    // not "(", so an identifier that is being called never gets a variable hint.
                    if (!((C_Parser)F_Parse.Obj).M_Next_symbol("(")) Li_var = M_Search_var(X_Id, false).Obj.Assign_hard(Li_var);
                }

                if (!AL4.AL4_system.Is_none(Li_var)) M_error_details_unknown += ", may be you mean variable " + ((C_Var)Li_var.Obj).M_Whole_name() + " ?";
                M_error_details_unknown = " (" + M_error_details_unknown + ")";

                return M_error_details_unknown;
            }
            catch (System.OutOfMemoryException E1)
            {
                AL4.AL4_system.Any_exception(E1);
                if (AL4.AL4_system.Recursion_counter > 1) throw;
                return "";
            }
            finally
            {
                Li_Fun.Ref_dec_hard();
                Li_var.Ref_dec_hard();
            }
        }
    }
}
