/*
 * Looks up functions, operator functions and fields on a compiler type, and assigns the unique
 * generated names used for the type and its members. Function lookup checks the type's own
 * methods, then its tests, its base type and its imports, narrowing each step with flag bits.
 * Field lookup walks the base chain and follows redirects. Naming fills the shared used-name list
 * F_final_n, and M_Next_final_name reads the prefix that M_Make_final_names stores in F_Prefix_f
 * before each group of members. Recursive methods share the global Recursion_counter guard, and
 * every Ref_obj local is released with Ref_dec_hard in a finally block.
 */
using System;

namespace AL4_project
{
    public partial class C_Type : AL4.AL4_object
    {
        /// <summary>
        /// Returns the first function named X_N, or the none function. Bit 1 of X_Flags keeps only
        /// STATIC functions and bit 2 keeps only non-static ones. Bit 4 asks for an exact-case
        /// match; without it names are compared lower-cased. Bit 8 lets the search go on into
        /// imports. The search order is: hash table, own methods, tests, base type, imports, then
        /// case-insensitive tests.
        /// </summary>
        public virtual AL4.Ref_obj M_do_search_fun(string X_N, int X_Flags, bool X_Usage_inc)
        {
            if ((CNT_M_do_search_fun = CNT_M_do_search_fun + 1) == 0) { }
            // The recursion counter is shared by all guarded methods. Past 128 nested calls the
            // guard throws, and the finally block undoes this increment on every exit path.
            if (AL4.AL4_system.Recursion_counter > 128) throw new AL4.TooDeepRecursionException();
            AL4.AL4_system.Recursion_counter++;

            AL4.Ref_obj R = C_Fun.NoneObj_C_Fun.hard_link;
            AL4.Ref_obj X = NoneObj_C_Type.hard_link;
            bool X_Check_public = false;
            bool X_Check_not_public = false;
            int X_Hash = 0;
            AL4.Ref_obj X_Fun = C_Fun.NoneObj_C_Fun.hard_link;
            int X_Hash_32 = 0;
            int X_Hash_low = 0;
            AL4.Ref_obj X_Fun_2 = C_Fun.NoneObj_C_Fun.hard_link;
            int X_I = 0;
            int X_I_2 = 0;
            bool X_Not_test = false;
            int X_Flags_2 = 0;
            AL4.Ref_obj X_Imp2 = NoneObj_C_Type.hard_link;
            string X_Err_msg = "";
            
            try {
            // X is the class currently being compiled, not necessarily this type. It drives the
            // second base search and the access check on functions found through imports.
            X = ((C_Compiler)M_comp().Obj).F_Current_class.Obj.Assign_hard(X);
            X_Check_public = (X_Flags & 1) != 0;
            X_Check_not_public = (X_Flags & 2) != 0;
            /* Search in .Method */
            if ((X_Flags & 4) != 0)
            {
                // The hash table must exist before F_Table_fun is indexed.
                M_provide_hash_table_functions();
                X_Hash = C_Calc_hash.M_Calc_hash12(X_N);
                // A table entry is an index into F_Method, and 0 is treated as an empty slot. A
                // method stored at index 0 is therefore only reached by the linear scan below.
                if (F_Table_fun[X_Hash] > 0)
                {
                    X_Fun = F_Method[F_Table_fun[X_Hash]].Obj.Assign_hard(X_Fun);
                    // The empty branch drops a candidate rejected by the static/non-static filter.
                    // Such a candidate, or a hash hit whose F_Names lacks X_N, falls through to
                    // the full scan.
                    if ((((C_Fun)X_Fun.Obj).F_Modifiers[C_Fun.E_fun_mod.STATIC] && X_Check_not_public) || (!((C_Fun)X_Fun.Obj).F_Modifiers[C_Fun.E_fun_mod.STATIC] && X_Check_public))
                    {
                    }
                    else if (((C_Fun)X_Fun.Obj).F_Names.Contains(X_N))
                    {
                        R = X_Fun.Obj.Assign_hard(R);
                        return R;
                    }
                }
            }
            // Both hashes are computed once and used as cheap pre-checks. The exact path compares
            // M_Hash_name against X_Hash_32, the case-insensitive path compares M_Hash_low against
            // X_Hash_low, and the strings are compared only on a hash match.
            X_Hash_32 = C_Calc_hash.M_Calc_hash32(X_N);
            X_Hash_low = C_Calc_hash.M_Calc_hash32(C_String_functions.M_Lower(X_N));
            for (X_I = 0; X_I< F_Method.Count; X_I++)
            {
                X_Fun_2 = F_Method[X_I].Obj.Assign_hard(X_Fun_2);
                // Applies the same bit 1 and bit 2 filter as the table lookup, before any name
                // comparison.
                if (((C_Fun)X_Fun_2.Obj).F_Modifiers[C_Fun.E_fun_mod.STATIC])
                {
                    if (X_Check_not_public) continue;
                }
                else
                {
                    if (X_Check_public) continue;
                }
                if ((X_Flags & 4) != 0)
                {
                    for (X_I_2 = 0; X_I_2 < ((C_Fun)X_Fun_2.Obj).F_Names.Count; X_I_2++)
                    if (X_Hash_32 == ((C_Fun)X_Fun_2.Obj).M_Hash_name(X_I_2) && X_N.Equals(((C_Fun)X_Fun_2.Obj).F_Names[X_I_2]))
                    {
                        R = X_Fun_2.Obj.Assign_hard(R);
                        return R;
                    }
                }
                else
                {
                    for (X_I_2 = 0; X_I_2 < ((C_Fun)X_Fun_2.Obj).F_Names.Count; X_I_2++)
                    if (X_Hash_low == ((C_Fun)X_Fun_2.Obj).M_Hash_low(X_I_2) && (C_String_functions.M_Lower(X_N).Equals(C_String_functions.M_Lower(((C_Fun)X_Fun_2.Obj).F_Names[X_I_2]))))
                    {
                        R = X_Fun_2.Obj.Assign_hard(R);
                        return R;
                    }
                }
            }
            // Test functions are visible only while the current function is itself a test. At this
            // step they are matched by exact case only, whatever bit 4 says.
            if (((C_Fun)((C_Compiler)M_comp().Obj).F_Current_fun.Obj).F_Is_test)
            {
                for (X_I = 0; X_I< F_Test.Count; X_I++)
                {
                    X_Fun_2 = F_Test[X_I].Obj.Assign_hard(X_Fun_2);
                    for (X_I_2 = 0; X_I_2 < ((C_Fun)X_Fun_2.Obj).F_Names.Count; X_I_2++)
                    if (X_Hash_32 == ((C_Fun)X_Fun_2.Obj).M_Hash_name(X_I_2) && X_N.Equals(((C_Fun)X_Fun_2.Obj).F_Names[X_I_2]))
                    {
                        R = X_Fun_2.Obj.Assign_hard(R);
                        return R;
                    }
                }
            }
            if (!AL4.AL4_system.Is_none(F_Base_))
            {
                // The base search keeps bits 1 and 4 and drops bits 2 and 8, so the base's imports
                // are not searched. For example, X_Flags 15 becomes 5.
                X_Flags_2 = (X_Flags & 1) | (X_Flags & 4);
                R = ((C_Type)F_Base_.Obj).M_Search_fun(X_N, X_Flags_2, X_Usage_inc).Obj.Assign_hard(R);
                if (!AL4.AL4_system.Is_none(R))
                {
                    return R;
                }
            }
            // This repeats the base search with bit 8 kept, which lets the base's imports be
            // searched too. It happens only inside a test function of the class being compiled.
            // For example, X_Flags 15 becomes 13.
            if (!AL4.AL4_system.Is_none(F_Base_) && ((C_Fun)((C_Compiler)M_comp().Obj).F_Current_fun.Obj).F_Is_test && X == hard_link)
            {
                X_Flags_2 = (X_Flags & 1) | (X_Flags & 4) | (X_Flags & 8);
                R = ((C_Type)F_Base_.Obj).M_Search_fun(X_N, X_Flags_2, X_Usage_inc).Obj.Assign_hard(R);
                if (!AL4.AL4_system.Is_none(R))
                {
                    return R;
                }
            }
            // Without bit 8 the search stops after own members and the base, and R is still the
            // none function here.
            X_Not_test = (X_Flags & 8) != 0;
            if (!X_Not_test)
            {
                return R;
            }
            // One index runs over F_Import_ and then F_Test_import_. With 3 imports and 2 test
            // imports, X_I 0..2 picks imports and X_I 3..4 picks test imports 0..1. Test imports
            // are skipped by the break unless the current function is a test.
            for (X_I = 0; X_I< F_Import_.Count + F_Test_import_.Count; X_I++)
            {
                if (X_I < F_Import_.Count)
                {
                    X_Imp2 = F_Import_[X_I].Obj.Assign_hard(X_Imp2);
                }
                else
                {
                    if (!((C_Fun)((C_Compiler)M_comp().Obj).F_Current_fun.Obj).F_Is_test)
                    {
                        break;
                    }
                    X_Imp2 = F_Test_import_[X_I - F_Import_.Count].Obj.Assign_hard(X_Imp2);
                
                }
                // Inside an import, bit 1 is forced so only STATIC functions match, and the
                // exact-case bit is kept. Bits 2 and 8 are dropped, so the import's own imports
                // are not searched.
                X_Flags_2 = 1 | (X_Flags & 4);
                R = ((C_Type)X_Imp2.Obj).M_Search_fun(X_N, X_Flags_2, X_Usage_inc).Obj.Assign_hard(R);
                if (!AL4.AL4_system.Is_none(R))
                {
                    // A non-public function is reported unless it belongs to the current class or
                    // its class lists the current class's first name in F_Friends. R is returned
                    // even after the error.
                    if (!((C_Fun)R.Obj).M_Is_public() && (((C_Fun)R.Obj).M_Class() != X) && (!((C_Type)((C_Fun)R.Obj).M_Class().Obj).F_Friends.Contains(((C_Type)X.Obj).F_Names[0])))
                    {
                        X_Err_msg = "Function ";
                        X_Err_msg = X_Err_msg + ((C_Fun)R.Obj).M_Whole_name() + "(found in class";
                        X_Err_msg = X_Err_msg + " " + ((C_Type)((C_Fun)R.Obj).M_Class().Obj).M_Whole_name();
                        X_Err_msg += ") is not PUBLIC, current ";
                        X_Err_msg = X_Err_msg + "class is " + ((C_Type)((C_Compiler)M_comp().Obj).F_Current_class.Obj).M_Whole_name();
                        ((C_Parser)F_Parse.Obj).M_Err(X_Err_msg);
                    }
                    // Each import that resolved a name is recorded once, as a weak reference.
                    if (!F_Used_imports_.Contains(X_Imp2))
                    {
                        F_Used_imports_.Add_obj_weak(X_Imp2);
                    }
                    return R;
                }
            }
            // The last fallback runs only for a case-insensitive search made inside a test
            // function.
            if ((X_Flags & 4) != 0 || !((C_Fun)((C_Compiler)M_comp().Obj).F_Current_fun.Obj).F_Is_test)
            {
                return R;
            }
            for (X_I = 0; X_I< F_Test.Count; X_I++)
            {
                X_Fun_2 = F_Test[X_I].Obj.Assign_hard(X_Fun_2);
                for (X_I_2 = 0; X_I_2 < ((C_Fun)X_Fun_2.Obj).F_Names.Count; X_I_2++)
                {
                    if (X_Hash_low == ((C_Fun)X_Fun_2.Obj).M_Hash_low(X_I_2) && (C_String_functions.M_Lower(X_N).Equals(C_String_functions.M_Lower(((C_Fun)X_Fun_2.Obj).F_Names[X_I_2])))) {
                        R = X_Fun_2.Obj.Assign_hard(R);
                        return R;
                    }
                }
            }
            return R;
            } catch (System.OutOfMemoryException System_OutOfMemoryException_0) {
            AL4.AL4_system.Any_exception(System_OutOfMemoryException_0);
            if (AL4.AL4_system.Recursion_counter > 1) throw;
            return  C_Fun.NoneObj_C_Fun.hard_link;
            } catch (AL4.TooDeepRecursionException AL4_TooDeepRecursionException_0) {
            AL4.AL4_system.Any_exception(AL4_TooDeepRecursionException_0);
            if (AL4.AL4_system.Recursion_counter > 1) throw;
            return C_Fun.NoneObj_C_Fun.hard_link;
        } finally { AL4.AL4_system.Recursion_counter--; X.Ref_dec_hard(); X_Fun.Ref_dec_hard(); X_Fun_2.Ref_dec_hard(); X_Imp2.Ref_dec_hard(); }
        }
        /// <summary>
        /// Returns the first test function whose F_Names contains X_N exactly, or the none
        /// function. Neither the base type nor imports are searched.
        /// </summary>
        public virtual AL4.Ref_obj M_Search_test(string X_N)
        {
            if ((CNT_M_Search_test = CNT_M_Search_test + 1) == 0) { }
            AL4.Ref_obj R = C_Fun.NoneObj_C_Fun.hard_link;
            int X_I = 0;
            AL4.Ref_obj X_Fun = C_Fun.NoneObj_C_Fun.hard_link;
            try {
            for (X_I = 0; X_I < F_Test.Count; X_I++)
            {
                X_Fun = F_Test[X_I].Obj.Assign_hard(X_Fun);
                if (((C_Fun)X_Fun.Obj).F_Names.Contains(X_N))
                {
                    R = X_Fun.Obj.Assign_hard(R);
                    return R;
                }
            }
            return R;
            } finally { X_Fun.Ref_dec_hard(); }
        }
        /// <summary>
        /// Finds an operator method of this type for operator code X_Op applied to X_A and, when it
        /// is not none, to X_B. Candidates must be operators whose first name matches the code,
        /// whose parameters accept the operands, and whose parameter count agrees with the operand
        /// count. The first candidate that passes is returned.
        /// </summary>
        public virtual AL4.Ref_obj M_Search_operator(int X_Op, AL4.Ref_obj X_A, AL4.Ref_obj X_B)
        {
            if ((CNT_M_Search_operator = CNT_M_Search_operator + 1) == 0) { }
            AL4.Ref_obj R = C_Fun.NoneObj_C_Fun.hard_link;
            int X_I = 0;
            AL4.Ref_obj X_Fun = C_Fun.NoneObj_C_Fun.hard_link;
            string X_Name = "";
            AL4.Ref_obj X_Ca = C_Expr.NoneObj_C_Expr.hard_link;
            bool X_Ok = false;
            AL4.Ref_obj X_Ta = NoneObj_C_Type.hard_link;
            bool X_A_is_array = false;
            AL4.Ref_obj X_Cb = C_Expr.NoneObj_C_Expr.hard_link;
            bool X_Okb = false;
            AL4.Ref_obj X_Tb = NoneObj_C_Type.hard_link;
            bool X_B_is_array = false;
            try {
            for (X_I = 0; X_I< F_Method.Count; X_I++)
            {
                X_Fun = F_Method[X_I].Obj.Assign_hard(X_Fun);
                if (!((C_Fun)X_Fun.Obj).F_Is_operator) continue; 
                // Codes 0 to 3 map to _Plus, _Minus, _Multiply and _Divide. For any other code
                // X_Name stays empty.
                if ((X_Op == 0))
                {
                    X_Name = "_Plus";
                }
                else if ((X_Op == 1))
                {
                    X_Name = "_Minus";
                }
                else if ((X_Op == 2))
                {
                    X_Name = "_Multiply";
                }
                else if ((X_Op == 3))
                {
                    X_Name = "_Divide";
                }
                if (!((C_Fun)X_Fun.Obj).F_Names[0].Equals(X_Name)) continue; 
                // A fresh VAR expression wraps the operator's first parameter, so the current
                // function's M_Check_compat can test it against X_A as a parameter/argument pair.
                X_Ca = C_Expr.New().Obj.Assign_hard(X_Ca); X_Ca.Ref_dec_hard();
                ((C_Expr)X_Ca.Obj.write).F_Operation = C_Expr.E_operation.VAR;
                ((C_Expr)X_Ca.Obj.write).F_Var_arg = ((C_Fun)X_Fun.Obj).F_Param[0].Obj.Assign_hard(((C_Expr)X_Ca.Obj.write).F_Var_arg);
                X_Ok = ((C_Fun)((C_Compiler)M_comp().Obj).F_Current_fun.Obj).M_Check_compat(X_Ca, X_A);
                X_Ta = ((C_Expr)X_A.Obj).M_Type_expr().Obj.Assign_hard(X_Ta);
                X_A_is_array = ((C_Expr)X_A.Obj).M_Is_array();
                // If the plain check fails, INT and REAL get some leeway when neither side is an
                // array. With an INT argument, the parameter type is checked against F_TYPE_REAL.
                // With an INT parameter, F_TYPE_REAL is checked against the argument's type.
                if (!X_Ok && ((C_Type)X_Ta.Obj).F_Kind == C_Type.E_kind_type.INT && !((C_Expr)X_Ca.Obj).M_Is_array() && !X_A_is_array)
                {
                    X_Ok = ((C_Fun)((C_Compiler)M_comp().Obj).F_Current_fun.Obj).M_Check_types_compat(((C_Var)((C_Expr)X_Ca.Obj).F_Var_arg.Obj).F_Type_, ((C_Compiler)M_comp().Obj).F_TYPE_REAL);
                }
                else if (!X_Ok && ((C_Type)((C_Var)((C_Expr)X_Ca.Obj).F_Var_arg.Obj).F_Type_.Obj).F_Kind == C_Type.E_kind_type.INT)
                {
                    X_Ok = !((C_Expr)X_Ca.Obj).M_Is_array() && !X_A_is_array;
                    X_Ok = X_Ok && ((C_Fun)((C_Compiler)M_comp().Obj).F_Current_fun.Obj).M_Check_types_compat(((C_Compiler)M_comp().Obj).F_TYPE_REAL, ((C_Expr)X_A.Obj).M_Type_expr());
                }
                if (!X_Ok)
                {
                    continue;
                }
                // A unary use (X_B none) skips two-parameter operators, and a binary use skips
                // one-parameter operators.
                if (AL4.AL4_system.Is_none(X_B) && ((C_Fun)X_Fun.Obj).F_Param.Count == 2)
                {
                    continue;
                }
                if (!AL4.AL4_system.Is_none(X_B) && ((C_Fun)X_Fun.Obj).F_Param.Count == 1)
                {
                    continue;
                }
                // The second parameter is checked against X_B with the same INT/REAL leeway as the
                // first.
                X_Cb = C_Expr.New().Obj.Assign_hard(X_Cb); X_Cb.Ref_dec_hard();
            
                ((C_Expr)X_Cb.Obj.write).F_Operation = C_Expr.E_operation.VAR;
                ((C_Expr)X_Cb.Obj.write).F_Var_arg = ((C_Fun)X_Fun.Obj).F_Param[1].Obj.Assign_hard(((C_Expr)X_Cb.Obj.write).F_Var_arg);
            
                X_Okb = ((C_Fun)((C_Compiler)M_comp().Obj).F_Current_fun.Obj).M_Check_compat(X_Cb, X_B);
                X_Tb = ((C_Expr)X_B.Obj).M_Type_expr().Obj.Assign_hard(X_Tb);
                X_B_is_array = ((C_Expr)X_B.Obj).M_Is_array();
                if (!X_Okb && ((C_Type)X_Tb.Obj).F_Kind == C_Type.E_kind_type.INT && !((C_Expr)X_Cb.Obj).M_Is_array() && !X_B_is_array)
                {
                    X_Okb = ((C_Fun)((C_Compiler)M_comp().Obj).F_Current_fun.Obj).M_Check_types_compat(((C_Expr)X_Cb.Obj).M_Type_expr(), ((C_Compiler)M_comp().Obj).F_TYPE_REAL);
                }
                else if (!X_Okb && ((C_Type)((C_Expr)X_Cb.Obj).M_Type_expr().Obj).F_Kind == C_Type.E_kind_type.INT)
                {
                    X_Okb = !((C_Expr)X_Cb.Obj).M_Is_array() && !X_B_is_array;
                    X_Okb = X_Okb && ((C_Fun)((C_Compiler)M_comp().Obj).F_Current_fun.Obj).M_Check_types_compat(((C_Compiler)M_comp().Obj).F_TYPE_REAL, ((C_Expr)X_B.Obj).M_Type_expr());
                }
                if (!X_Okb)
                {
                    continue;
                }
                R = X_Fun.Obj.Assign_hard(R);
                return R;
            }
            return R;
            } finally { X_Fun.Ref_dec_hard(); X_Ca.Ref_dec_hard(); X_Ta.Ref_dec_hard(); X_Cb.Ref_dec_hard(); X_Tb.Ref_dec_hard(); }
        }
        /// <summary>
        /// Returns the field named X_N, or the none variable after reporting an error. For a class,
        /// the error suggests a field whose name differs only by a trailing underscore when one
        /// exists.
        /// </summary>
        public virtual AL4.Ref_obj M_Find_field(string X_N)
        {
            if ((CNT_M_Find_field = CNT_M_Find_field + 1) == 0) { }
            AL4.Ref_obj R = C_Var.NoneObj_C_Var.hard_link;
            string X_Nc = "";
            AL4.Ref_obj X_Nv = C_Var.NoneObj_C_Var.hard_link;
            string X_Msg = "";
            try {
            R = M_Search_field(X_N).Obj.Assign_hard(R);
            if (AL4.AL4_system.Is_none(R))
            {
                if ((F_Kind == C_Type.E_kind_type.CLASS))
                {
                    // A name ending in "_" is cut with AL4_system.Substring up to index Length-2;
                    // any other name gets "_" appended. For example, "count" is retried as
                    // "count_".
                    X_Nc = X_N;
                    if (AL4.AL4_system.Single_symbol(X_N, X_N.Length - 1).Equals("_"))
                    {
                        X_Nc = AL4.AL4_system.Substring(X_N, 0, X_N.Length - 1 - 1);
                    }
                    else
                    {
                        X_Nc += "_";
                    }
                    X_Nv = M_Search_field(X_Nc).Obj.Assign_hard(X_Nv);
                }
                // X_Nv is set only in the CLASS branch, so a suggestion can appear only for
                // classes.
                if (!AL4.AL4_system.Is_none(X_Nv))
                {
                    X_Msg = "Field " + X_N;
                    X_Msg += " is not found in class";
                    X_Msg = X_Msg + " " + M_Whole_name();
                    X_Msg += ", may be you mean";
                    X_Msg = X_Msg + " " + ((C_Var)X_Nv.Obj).M_Whole_name() + "?";
                    M_err(X_Msg);
                    return R;
                }
                if ((F_Kind == C_Type.E_kind_type.CLASS))
                {
                    M_err("Field " + X_N + " is not found in class " + M_Whole_name());
                    return R;
                }
                // For a structure, the message prints the whole name of F_Base_, then a dot, then
                // this structure's own whole name.
                if ((F_Kind == C_Type.E_kind_type.STRUCTURE))
                {
                    X_Msg = "Field " + X_N;
                    X_Msg += " is not found in structure";
                    X_Msg = X_Msg + " " + ((C_Type)F_Base_.Obj).M_Whole_name();
                    X_Msg = X_Msg + "." + M_Whole_name();
                    M_err(X_Msg);
                    return R;
                }
                M_err("Field " + X_N + " was not found in an erroneous type");
            }
            return R;
            } catch (System.OutOfMemoryException System_OutOfMemoryException_0) {
            AL4.AL4_system.Any_exception(System_OutOfMemoryException_0);
            if (AL4.AL4_system.Recursion_counter > 1) throw;
            return  C_Var.NoneObj_C_Var.hard_link;
             } finally { X_Nv.Ref_dec_hard(); }
        }
        /// <summary>
        /// Returns the first field whose names match, following its redirect, or else the result of
        /// the same search in the base type, or the none variable. Case folding depends on the
        /// compiler's current class, not on this type.
        /// </summary>
        public virtual AL4.Ref_obj M_Search_field(string X_Name)
        {
            if ((CNT_M_Search_field = CNT_M_Search_field + 1) == 0) { }
            if (AL4.AL4_system.Recursion_counter > 128) throw new AL4.TooDeepRecursionException();
            AL4.AL4_system.Recursion_counter++;
        
            AL4.Ref_obj R = C_Var.NoneObj_C_Var.hard_link;
            bool X_Any_case = false;
            string X_Lowered = "";
            AL4.Ref_obj X_Var = C_Var.NoneObj_C_Var.hard_link;
            
            try {
            // The compiler comes from the parser's F_Compiler_, read through As_obj with the none
            // compiler as fallback.
            if (((C_Type)((C_Compiler)AL4.AL4_system.As_obj(((C_Parser)F_Parse.Obj).F_Compiler_, C_Compiler.NoneObj_C_Compiler.hard_link).Obj).F_Current_class.Obj).M_Any_case())
            {
                X_Any_case = true;
                X_Lowered = C_String_functions.M_Lower(X_Name);
            }
            for (int X_Count = F_Field.Count, X_Idx = 0; X_Idx < X_Count; X_Idx++)
            {
                X_Var = F_Field[X_Idx].Obj.Assign_hard(X_Var);
                // Lower-cased names are prepared lazily, and only when a case-insensitive search
                // needs them.
                if (X_Any_case)
                {
                    ((C_Var)X_Var.Obj).M_Provide_names_lowered();
                }
                if ((!X_Any_case && ((C_Var)X_Var.Obj).F_Names.Contains(X_Name)) || (X_Any_case && ((C_Var)X_Var.Obj).F_Names_low.Contains(X_Lowered)))
                {
                    R = X_Var.Obj.Assign_hard(R);
                    // A redirect is followed one step. The redirect target, not the matched field,
                    // is what gets checked and returned.
                    if (!AL4.AL4_system.Is_none(((C_Var)R.Obj).F_Redirect_))
                    {
                        R = ((C_Var)R.Obj).F_Redirect_.Obj.Assign_hard(R);
                    }
                    ((C_Fun)((C_Compiler)M_comp().Obj).F_Current_fun.Obj).M_Check_var_abandoned_deprecated(R);
                    return R;
                }
            }
            if (!AL4.AL4_system.Is_none(F_Base_))
            {
                R = ((C_Type)F_Base_.Obj).M_Search_field(X_Name).Obj.Assign_hard(R);
            }
        
            return R;
            } catch (AL4.TooDeepRecursionException AL4_TooDeepRecursionException_0) {
            AL4.AL4_system.Any_exception(AL4_TooDeepRecursionException_0);
            if (AL4.AL4_system.Recursion_counter > 1) throw;
            return C_Var.NoneObj_C_Var.hard_link;
        } finally { AL4.AL4_system.Recursion_counter--; X_Var.Ref_dec_hard(); }
        }
        /// <summary>
        /// Assigns generated names to this type and all its members once, after its base type. Each
        /// group gets its own prefix, and names are made unique through F_final_n and the base
        /// chain.
        /// </summary>
        public virtual void M_Make_final_names(AL4.DynAStr X_All_class_fin)
        {
            if ((CNT_M_Make_final_names = CNT_M_Make_final_names + 1) == 0) { }
            if (AL4.AL4_system.Recursion_counter > 128) throw new AL4.TooDeepRecursionException();
            AL4.AL4_system.Recursion_counter++;
        
            AL4.Ref_obj X_Enum = NoneObj_C_Type.hard_link;
            AL4.Ref_obj X_Struct = NoneObj_C_Type.hard_link;
            AL4.Ref_obj X_Field = C_Var.NoneObj_C_Var.hard_link;
            AL4.Ref_obj X_Fun = C_Fun.NoneObj_C_Fun.hard_link;
            
            try {
            // An empty used-name list is seeded with the lower-cased "F_OK", so that name is never
            // handed out.
            if ((F_final_n.Count == 0))
            {
                F_final_n.Add(C_String_functions.M_Lower("F_OK"));
            }
            if (F_made_final_names)
            {
                return;
            }
            // The base is named first, so its used names are visible to M_name_is_used when this
            // type picks its names.
            if (!AL4.AL4_system.Is_none(F_Base_) && !((C_Type)F_Base_.Obj).F_made_final_names)
            {
                ((C_Type)F_Base_.Obj).M_Make_final_names(X_All_class_fin);
            }
            // The flag is set before any work, so a repeated or re-entrant call returns at the
            // check above.
            F_made_final_names = true;
            // The class name is made unique against the shared X_All_class_fin list. Enums and
            // structures below are named against this type's own F_final_n, the same list its
            // members use.
            M_make_final_name("C_", X_All_class_fin);
            for (int X_Count = F_Enums_.Count, X_Idx = 0; X_Idx < X_Count; X_Idx++)
            {
                X_Enum = F_Enums_[X_Idx].Obj.Assign_hard(X_Enum);
                ((C_Type)X_Enum.Obj).M_make_final_name("E_", F_final_n);
            }
            F_Prefix_f = "f_";
            for (int X_Count = F_Structures_.Count, X_Idx = 0; X_Idx < X_Count; X_Idx++)
            {
                X_Struct = F_Structures_[X_Idx].Obj.Assign_hard(X_Struct);
                ((C_Type)X_Struct.Obj).M_make_final_name("St_", F_final_n);
                for (int X_Count2 = ((C_Type)X_Struct.Obj).F_Field.Count, X_Idx2 = 0; X_Idx2 < X_Count2; X_Idx2++)
                {
                    X_Field = ((C_Type)X_Struct.Obj).F_Field[X_Idx2].Obj.Assign_hard(X_Field);
                    // Only fields without a name are named. M_Next_final_name reads F_Prefix_f
                    // from the type it runs on, so the structure gets this type's "f_" prefix just
                    // before the call.
                    if (((C_Var)X_Field.Obj).M_Final_name().Equals(""))
                    {
                        ((C_Type)X_Struct.Obj.write).F_Prefix_f = F_Prefix_f;
                        ((C_Var)X_Field.Obj).M_Set_final_name(((C_Type)X_Struct.Obj).M_Next_final_name(((C_Var)X_Field.Obj).F_Names));
                    }
                }
            }
            // Fields, constants, methods and tests get the prefixes F_, K_, M_ and m_. Each prefix
            // must be set before its loop because M_Next_final_name reads it.
            F_Prefix_f = "F_";
            for (int X_Count = F_Field.Count, X_Idx = 0; X_Idx < X_Count; X_Idx++)
            {
                X_Field = F_Field[X_Idx].Obj.Assign_hard(X_Field);
                if (((C_Var)X_Field.Obj).M_Final_name().Equals(""))
                {
                    ((C_Var)X_Field.Obj).M_Set_final_name(M_Next_final_name(((C_Var)X_Field.Obj).F_Names));
                }
            }
            F_Prefix_f = "K_";
            for (int X_Count = F_Const.Count, X_Idx = 0; X_Idx < X_Count; X_Idx++)
            {
                X_Field = F_Const[X_Idx].Obj.Assign_hard(X_Field);
                if (((C_Var)X_Field.Obj).M_Final_name().Equals(""))
                {
                    ((C_Var)X_Field.Obj).M_Set_final_name(M_Next_final_name(((C_Var)X_Field.Obj).F_Names));
                }
            }
            F_Prefix_f = "M_";
            for (int X_Count = F_Method.Count, X_Idx = 0; X_Idx < X_Count; X_Idx++)
            {
                X_Fun = F_Method[X_Idx].Obj.Assign_hard(X_Fun);
                M_Set_method_final_name(X_Fun);
            }
            F_Prefix_f = "m_";
            for (int X_Count = F_Test.Count, X_Idx = 0; X_Idx < X_Count; X_Idx++)
            {
                X_Fun = F_Test[X_Idx].Obj.Assign_hard(X_Fun);
                M_Set_method_final_name(X_Fun);
            }
            } catch (System.OutOfMemoryException System_OutOfMemoryException_0) {
            AL4.AL4_system.Any_exception(System_OutOfMemoryException_0);
            if (AL4.AL4_system.Recursion_counter > 1) throw;
            return;
            } catch (AL4.TooDeepRecursionException AL4_TooDeepRecursionException_0) {
            AL4.AL4_system.Any_exception(AL4_TooDeepRecursionException_0);
            if (AL4.AL4_system.Recursion_counter > 1) throw;
            return;
        } finally { AL4.AL4_system.Recursion_counter--; X_Enum.Ref_dec_hard(); X_Struct.Ref_dec_hard(); X_Field.Ref_dec_hard(); X_Fun.Ref_dec_hard(); }
        }
        /// <summary>
        /// Overloaded methods and methods that already have a final name are left alone. An
        /// overriding method copies its ancestor's name, so overrides share one generated name; any
        /// other method gets a new one.
        /// </summary>
        public virtual void M_Set_method_final_name(AL4.Ref_obj X_M)
        {
            if ((CNT_M_Set_method_final_name = CNT_M_Set_method_final_name + 1) == 0) { }
            if (((C_Fun)X_M.Obj).F_Overloaded_.Count > 0)
            {
                return;
            }
            if (!((C_Fun)X_M.Obj).F_Final_name.Equals(""))
            {
                return;
            }
            if (!AL4.AL4_system.Is_none(((C_Fun)X_M.Obj).F_Ancestor_))
            {
                ((C_Fun)X_M.Obj.write).F_Final_name = M_ancestor_method_final_name(((C_Fun)X_M.Obj).F_Ancestor_);
            }
            else
            {
                ((C_Fun)X_M.Obj.write).F_Final_name = M_Next_final_name(((C_Fun)X_M.Obj).F_Names);
            }
        }
        /// <summary>
        /// Walks up the ancestor chain and names unnamed ancestors on the way down. For example, if
        /// C overrides B, which overrides A, and none is named, A gets a new name and B and C copy
        /// it. New names come from this type's M_Next_final_name, so they use this type's current
        /// prefix and used-name list.
        /// </summary>
        public virtual string M_ancestor_method_final_name(AL4.Ref_obj X_A)
        {
            if ((CNT_M_ancestor_method_final_name = CNT_M_ancestor_method_final_name + 1) == 0) { }
            if (AL4.AL4_system.Recursion_counter > 128) throw new AL4.TooDeepRecursionException();
            AL4.AL4_system.Recursion_counter++;
        
            string R = "";
            try {
            if (((C_Fun)X_A.Obj).F_Final_name.Equals(""))
            {
                if (!AL4.AL4_system.Is_none(((C_Fun)X_A.Obj).F_Ancestor_))
                {
                    ((C_Fun)X_A.Obj.write).F_Final_name = M_ancestor_method_final_name(((C_Fun)X_A.Obj).F_Ancestor_);
                }
                else
                {
                    ((C_Fun)X_A.Obj.write).F_Final_name = M_Next_final_name(((C_Fun)X_A.Obj).F_Names);
                }
            }
            R = ((C_Fun)X_A.Obj).F_Final_name;
            return R;
            } catch (AL4.TooDeepRecursionException AL4_TooDeepRecursionException_0) {
            AL4.AL4_system.Any_exception(AL4_TooDeepRecursionException_0);
            if (AL4.AL4_system.Recursion_counter > 1) throw;
            return "";
        } finally { AL4.AL4_system.Recursion_counter--; }
        }
        /// <summary>
        /// Makes the candidate X_Pref plus the name's letters and digits, trying each alias in turn
        /// with no suffix and then suffixes 1 up to the number of all classes. The first candidate
        /// not in X_All_class_fin is recorded and becomes F_Final_name. For example, if "C_Point"
        /// is taken, "C_Point1" is tried next. If every candidate is taken, F_Final_name is left
        /// unchanged.
        /// </summary>
        public virtual void M_make_final_name(string X_Pref, AL4.DynAStr X_All_class_fin)
        {
            if ((CNT_M_make_final_name = CNT_M_make_final_name + 1) == 0) { }
            int X_I = 0;
            string X_N = "";
            string X_G = "";
            
            try {
            for (X_I = 0; X_I<= ((C_Compiler)M_comp().Obj).F_All_classes.Count; X_I++)
            {
                for (int X_Count = F_Names.Count, X_Idx = 0; X_Idx < X_Count; X_Idx++)
                {
                    X_N = F_Names[X_Idx];
                    X_G = X_Pref + ((C_Parser)F_Parse.Obj).M_Only_letters_dig(X_N, false);
                    if ((X_I > 0))
                    {
                        X_G += AL4.AL4_system.Str(X_I);
                    }
                    if (!X_All_class_fin.Contains(X_G))
                    {
                        X_All_class_fin.Add(X_G);
                        F_Final_name = X_G;
                        return;
                    }
                    // This runs after every taken candidate, so a class with SETTER methods gets
                    // one error for each collision.
                    M_class_having_callback_functions_must_not_conflict();
                }
            }
            } catch (System.OutOfMemoryException System_OutOfMemoryException_0) {
            AL4.AL4_system.Any_exception(System_OutOfMemoryException_0);
            if (AL4.AL4_system.Recursion_counter > 1) throw;
            return;
        } finally {  }
        }
        /// <summary>
        /// Reports an error when any method has the SETTER modifier. The method is called only
        /// after a class-name collision.
        /// </summary>
        public virtual void M_class_having_callback_functions_must_not_conflict()
        {
            if ((CNT_M_class_having_callback_functions_must_not_conflict = CNT_M_class_having_callback_functions_must_not_conflict + 1) == 0) { }
            AL4.Ref_obj X_Fun = C_Fun.NoneObj_C_Fun.hard_link;
            bool X_Has_callbacks = false;
            try {
            for (int X_Count = F_Method.Count, X_Idx = 0; X_Idx < X_Count; X_Idx++)
            {
                X_Fun = F_Method[X_Idx].Obj.Assign_hard(X_Fun);
                if (((C_Fun)X_Fun.Obj).F_Modifiers[C_Fun.E_fun_mod.SETTER])
                {
                    X_Has_callbacks = true;
                }
            }
            if (X_Has_callbacks)
            {
                ((C_Parser)F_Parse.Obj).M_Err("Class " + M_Whole_name() + " has callback functions, but it is conflicting by names with another class");
            }
            } finally { X_Fun.Ref_dec_hard(); }
        }
        /// <summary>
        /// Returns a new name from F_Prefix_f, an alias's letters and digits, and a round number
        /// X_I for rounds after 0. All aliases are tried in each round. Uniqueness is
        /// case-insensitive because lower-cased names are stored and compared. For example, with
        /// prefix "F_", name "size" and "f_size" already used, round 1 gives "F_size1". If no
        /// candidate is free, an error is reported and the last candidate is returned.
        /// </summary>
        public virtual string M_Next_final_name(AL4.DynAStr X_N)
        {
            if ((CNT_M_Next_final_name = CNT_M_Next_final_name + 1) == 0) { }
            string R = "";
            int X_I = 0;
            string X_Cur = "";
            string X_L = "";
            
            try {
            for (X_I = 0; X_I<= F_final_n.Count + 10000; X_I++)
            {
                for (int X_Count = X_N.Count, X_Idx = 0; X_Idx < X_Count; X_Idx++)
                {
                    X_Cur = X_N[X_Idx];
                    X_L = ((C_Parser)F_Parse.Obj).M_Only_letters_dig(X_Cur, false);
                    R = F_Prefix_f + X_L;
                    if ((X_I != 0))
                    {
                        R += AL4.AL4_system.Str(X_I);
                    }
                    // A name used anywhere in the base chain is skipped, even though this type's
                    // own list might not contain it.
                    if (((C_Type)F_Base_.Obj).M_name_is_used(C_String_functions.M_Lower(R)))
                    {
                        continue;
                    }
                    if (!F_final_n.Contains(C_String_functions.M_Lower(R)))
                    {
                        F_final_n.Add(C_String_functions.M_Lower(R));
                        return R;
                    }
                }
            }
            ((C_Parser)F_Parse.Obj).M_Err("Could not create unique name for " + C_Text_parser.M_Whole_name_of(X_N) + " in class " + F_Names[0]);
            return R;
            } catch (System.OutOfMemoryException System_OutOfMemoryException_0) {
            AL4.AL4_system.Any_exception(System_OutOfMemoryException_0);
            if (AL4.AL4_system.Recursion_counter > 1) throw;
            return "";
        } finally {  }
        }
        /// <summary>
        /// Reports whether the lower-cased X_Name is in this type's F_final_n or in any base type's
        /// list, checking this type first.
        /// </summary>
        public virtual bool M_name_is_used(string X_Name)
        {
            if ((CNT_M_name_is_used = CNT_M_name_is_used + 1) == 0) { }
            if (AL4.AL4_system.Recursion_counter > 128) throw new AL4.TooDeepRecursionException();
            AL4.AL4_system.Recursion_counter++;
        
            bool R = false;
            try {
            if (F_final_n.Contains(X_Name))
            {
                R = true;
                return R;
            }
            if (!AL4.AL4_system.Is_none(F_Base_))
            {
                R = ((C_Type)F_Base_.Obj).M_name_is_used(X_Name);
            }
            return R;
            } catch (AL4.TooDeepRecursionException AL4_TooDeepRecursionException_0) {
            AL4.AL4_system.Any_exception(AL4_TooDeepRecursionException_0);
            if (AL4.AL4_system.Recursion_counter > 1) throw;
            return false;
        } finally { AL4.AL4_system.Recursion_counter--; }
        }
        /// <summary>
        /// Calculates the value of each constant, item by item for array constants. Types with
        /// F_Is_translation set are skipped entirely.
        /// </summary>
        public virtual void M_Calculate_const()
        {
            if ((CNT_M_Calculate_const = CNT_M_Calculate_const + 1) == 0) { }
            AL4.Ref_obj X_V = C_Var.NoneObj_C_Var.hard_link;
            AL4.Ref_obj X_Item = C_Var.NoneObj_C_Var.hard_link;
            try {
            if (F_Is_translation)
            {
                return;
            }
            for (int X_Count = F_Const.Count, X_Idx = 0; X_Idx < X_Count; X_Idx++)
            {
                X_V = F_Const[X_Idx].Obj.Assign_hard(X_V);
                if (!((C_Var)X_V.Obj).F_Is_array)
                {
                    M_calculate_1_const(X_V);
                }
                else
                {
                    for (int X_Count2 = ((C_Var)X_V.Obj).F_Items_.Count, X_Idx2 = 0; X_Idx2 < X_Count2; X_Idx2++)
                    {
                        X_Item = ((C_Var)X_V.Obj).F_Items_[X_Idx2].Obj.Assign_hard(X_Item);
                        M_calculate_1_const(X_Item);
                    }
                }
            }
            } finally { X_V.Ref_dec_hard(); X_Item.Ref_dec_hard(); }
        }
    }
}
