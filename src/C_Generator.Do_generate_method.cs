/*
 * Turns one parsed function object (C_Fun) into C# source text by appending lines to the shared
 * output list F_o, with F_spaces as the current indent. M_do_generate_method writes the signature,
 * an entry prologue, local declarations, the body via M_statement_gen, and matching catch and
 * finally blocks that release locals and undo counters. While the body is generated,
 * M_provide_list_temps can add a List_temps local to the compiler's current function and insert
 * its declaration into lines already written. M_list_temps_present lets the epilogue and
 * M_provide_list_temps check whether that local exists. The compiler's F_Current_fun must be set
 * to the method being generated before any statement code runs, which M_do_generate_method does
 * first.
 */
using System;
using Exception = System.Exception;
using AL4;

namespace AL4_project
{
    public partial class C_Generator : AL4_object
    {
        public virtual void M_do_generate_method ( Ref_obj X_F )
        {
            // Counts calls to this generator method; the empty if has no effect.
            if ( (CNT_M_do_generate_method = CNT_M_do_generate_method + 1) == 0 ) { }
            // Object locals start as hard links to a NoneObj and are reassigned through
            // Assign_hard, which receives the previous link; the outer finally drops whatever each
            // holds at exit.
            Ref_obj V_F = C_Fun.NoneObj_C_Fun.hard_link;
            string V_prefix = "";
            Ref_obj V_p = C_Var.NoneObj_C_Var.hard_link;
            bool V_need_var_log = false;
            bool V_need_debug_try = false;
            bool V_need_try = false;
            bool V_need_if = false;
            Ref_obj V_v = C_Var.NoneObj_C_Var.hard_link;
            bool V_has_fixed_or_temps = false;
            bool V_need_release_all_links = false;
            string V_init = "";
            bool V_is_ref_type_after_array = false;
            string V_class_name = "";
            string V_incr_this_count = "";
            bool V_need_decr_this_count = false;
            Ref_obj V_s = C_Statement.NoneObj_C_Statement.hard_link;
            int V_i;
            int V_count;
            int V_test_calls_ = 0;
            string V_lock_path = "";
            string V_test_calls_varN = "";
            bool V_use_list_temps = false;

            try
            {
                // A final name of "-" means the function's native code is emitted as is, with no
                // signature or wrapper.
                if ( ((C_Fun)X_F.Obj).F_Final_name.Equals("-") )
                {
                    
                    F_o.Add(((C_Fun)X_F.Obj).F_Native_code);
                    return;
                }
                
                // Later stages read F_All_methods; F_do_not_release is cleared here so exclusions
                // from the previous function do not leak into this one's cleanup.
                F_All_methods.Add_obj_hard(X_F);
                F_do_not_release.Clear();

                ((C_Compiler)F_Comp.Obj.write).F_Current_fun = X_F.Obj.Assign_hard( ((C_Compiler)F_Comp.Obj.write).F_Current_fun);
                ((C_Parser)((C_Type)((C_Compiler)F_Comp.Obj.write).F_Current_class.Obj.write).F_Parse.Obj.write).F_Line = ((C_Fun)X_F.Obj).F_Line_start;
                F_o.Add("");
                F_o.Add("// fun: " + AL4_system.Str(((C_Fun)X_F.Obj).F_Total_fn) + " " + ((C_Fun)X_F.Obj).F_Names[0]);
                F_spaces = "";
                // Overrides, constructors and destructors share a name with a base-class member
                // (the destructor later calls base with the same name), so their counter fields
                // would hide inherited ones and get the "new" modifier.
                if ( !AL4_system.Is_none(((C_Fun)X_F.Obj).F_Ancestor_) || X_F == ((C_Type)((C_Fun)X_F.Obj).M_Class().Obj).F_Destruct || X_F == ((C_Type)((C_Fun)X_F.Obj).M_Class().Obj).F_Construct )
                {
                    
                    V_prefix = "new ";
                }

                if ( ! F_FINAL_CODE )
                {
                    // F_line_with_cnt remembers where the counter declarations begin in F_o.
                    F_line_with_cnt = F_o.Count;
                    F_o.Add("public static " + V_prefix + "long CNT_" + ((C_Fun)X_F.Obj).F_Final_name + ";");
                    F_o.Add("public static " + V_prefix + "long CNT1_" + ((C_Fun)X_F.Obj).F_Final_name + ";");
                    F_o.Add("");
                }

                F_o.Add("public ");
                // The modifier is appended to the "public " entry just added, so modifier and
                // return type sit on separate entries of F_o.
                if ( !AL4_system.Is_none(((C_Fun)X_F.Obj).F_Ancestor_) || X_F == ((C_Type)((C_Fun)X_F.Obj).M_Class().Obj).F_Destruct || X_F == ((C_Type)((C_Fun)X_F.Obj).M_Class().Obj).F_Construct)
                {
                    
                    if ( ((C_Fun)X_F.Obj).F_Modifiers[C_Fun.E_fun_mod.STATIC] )
                    {
                        ((C_Compiler)F_Comp.Obj).M_Error("Internal error: static function can not be override");
                    }

                    else
                    {
                        
                        F_o[F_o.Count - 1] = F_o[F_o.Count - 1] + "override ";
                    }

                }

                else
                {
                    
                    if ( ((C_Fun)X_F.Obj).F_Modifiers[C_Fun.E_fun_mod.STATIC] )
                    {
                        F_o[F_o.Count - 1] = F_o[F_o.Count - 1] + "static ";
                    }

                    else
                    {
                        F_o[F_o.Count - 1] = F_o[F_o.Count - 1] + "virtual ";
                    }

                }

                // A fresh entry holds return type, name and "(" followed by M_sp(1); parameters
                // then follow one per entry.
                F_o.Add("");
                if ( AL4_system.Is_none(((C_Fun)X_F.Obj).F_Result) )
                {
                    F_o[F_o.Count - 1] = F_o[F_o.Count - 1] + "void ";
                }

                else
                {
                    F_o[F_o.Count - 1] = F_o[F_o.Count - 1] + M_type_gen(((C_Var)((C_Fun)X_F.Obj).F_Result.Obj).F_Type_, "") + " ";
                }

                F_o[F_o.Count - 1] = F_o[F_o.Count - 1] + ((C_Fun)X_F.Obj).F_Final_name + "(" + M_sp(1);
                for ( V_i = 0; V_i <= ((C_Fun)X_F.Obj).F_Param.Count - 1; V_i++ )
                {
                    
                    V_p = ((C_Fun)X_F.Obj).F_Param[V_i].Obj.Assign_hard(V_p);
                    // Each parameter's type comes from M_type_gen_A with suffixes from M_A_if,
                    // M_F_if and M_W_if for the array, fixed and weak flags, and every parameter
                    // line ends in a comma.
                    F_o.Add(M_sp(8) + M_type_gen_A(((C_Var)V_p.Obj).F_Type_, M_A_if(((C_Var)V_p.Obj).F_Is_array) + M_F_if(((C_Var)V_p.Obj).F_Is_fixed) + M_W_if(((C_Var)V_p.Obj).M_Is_weak())) + " " + ((C_Var)V_p.Obj).M_Final_name() + ",");
                }

                // STORE functions get an extra trailing ref int parameter named after
                // F_Stored_param.
                if ( ((C_Fun)X_F.Obj).F_Modifiers[C_Fun.E_fun_mod.STORE] )
                {
                    F_o.Add(M_sp(8) + "ref int " + ((C_Var)((C_Fun)X_F.Obj).F_Stored_param.Obj).M_Final_name() + ",");
                }

                // Closes the parameter list by trimming the end of the last entry, which ends
                // either with a parameter's comma or with the text written after "(".
                F_o[F_o.Count - 1] = AL4_system.Substring(F_o[F_o.Count - 1], 0, F_o[F_o.Count - 1].Length - 1 - 1) + ")";
                F_o.Add("{");
                F_spaces = M_sp(4);
                if ( ! F_FINAL_CODE )
                {
                    // Logging code goes only into non-final output; the method whose last name
                    // equals F_LOGGING_RESET resets logging instead of logging itself.
                    if ( F_LOGGING_METHODS )
                    {
                        if ( ((C_Fun)X_F.Obj).F_Names[((C_Fun)X_F.Obj).F_Names.Count - 1].Equals(F_LOGGING_RESET) )
                        {
                            F_o.Add("AL4_log_methods.reset_logging();");
                        }

                        else
                        {
                                if ( F_do_not_log_classes.Contains(((C_Type)((C_Fun)X_F.Obj).M_Class().Obj).F_Names[0]) || F_do_not_log_methods.Contains(((C_Type)((C_Fun)X_F.Obj).M_Class().Obj).F_Names[0] + "." + ((C_Fun)X_F.Obj).F_Names[0]) )
                            {
                                // disable_log(1) is paired with disable_log(-1) in the generated
                                // finally; V_need_var_log also forces that try so the pair always
                                // runs together.
                                if ( !((C_Fun)X_F.Obj).F_Modifiers[C_Fun.E_fun_mod.NATIVE] )
                                {
                                    F_o.Add("AL4_log_methods.disable_log(1);");
                                    V_need_var_log = true;
                                }

                            }

                            else
                            {
                                F_o.Add("AL4_log_methods.log_method(" + '"' + ((C_Type)((C_Fun)X_F.Obj).M_Class().Obj).F_Names[0] + "." + ((C_Fun)X_F.Obj).F_Names[0] + '"' + ");");
                            }

                        }

                    }

                    // One F_o entry may hold several output lines joined by CR LF; inc_cnt runs
                    // once on entry and again in the generated finally.
                    F_o.Add("    if (AL4_system.inc_cnt(ref CNT_" + ((C_Fun)X_F.Obj).F_Final_name + ", ref CNT1_" + ((C_Fun)X_F.Obj).F_Final_name + ") == 0 )" + '\r' + '\n' + "    { }");
                    F_o.Add('\t' + " long local_CNT_" + ((C_Fun)X_F.Obj).F_Final_name + " = CNT_" + ((C_Fun)X_F.Obj).F_Final_name + ";");
                    F_o.Add("" + '\t' + " if (local_CNT_" + ((C_Fun)X_F.Obj).F_Final_name + " == 0)" + '\r' + '\n' + '\t' + " { }");
                    // In debugging mode two values are pushed onto AL4_system.Stack_functions; the
                    // closing finally emitted near the end pops them with SP_fun -= 2, so both
                    // pushes must stay in step with it.
                    if ( ((C_Compiler)F_Comp.Obj).F_Debugging )
                        {
                        V_need_debug_try = true;
                        F_o.Add('\t' + "try");
                        F_o.Add('\t' + "{");
                        F_o.Add("" + '\t' + '\t' + "AL4_system.Stack_functions[AL4_system.SP_fun++] = " + AL4_system.Str(((C_Fun)X_F.Obj).F_Global_n) + ";");
                        F_o.Add("" + '\t' + '\t' + "AL4_system.Stack_functions[AL4_system.SP_fun++] = CNT_" + ((C_Fun)X_F.Obj).F_Final_name + ";");
                        F_spaces = F_spaces + M_sp(4);
                    }

                }

                // A constructor starts its body by calling base.CONSTRUCT().
                if ( X_F == ((C_Type)((C_Compiler)F_Comp.Obj).F_Current_class.Obj).F_Construct )
                {
                    
                    F_o.Add(F_spaces + M_sp(4) + "base.CONSTRUCT();");
                }

                // Recursive and overriding methods get a depth guard that throws
                // TooDeepRecursionException; the counter raised here is lowered in the generated
                // finally.
                V_need_try = ((C_Fun)X_F.Obj).F_Modifiers[C_Fun.E_fun_mod.RECURSIVE] || !AL4_system.Is_none(((C_Fun)X_F.Obj).F_Ancestor_);
                if ( V_need_try )
                {
                    
                    F_o.Add(F_spaces + "if (AL4_system.Recursion_counter > AL4_system.Max_recursion_deep)" + '\r' + '\n' + F_spaces + M_sp(4) + "throw new TooDeepRecursionException();");
                    F_o.Add(F_spaces + "AL4_system.Recursion_counter++;");
                }

                // V_count is taken once here, so locals added later by M_provide_list_temps are
                // not declared by this loop; they get their declaration inserted separately.
                V_count = ((C_Fun)X_F.Obj).F_Local_var.Count;
                V_i = 0;
                for ( ; V_i <= V_count - 1; V_i++ )
                {

                    V_v = ((C_Fun)X_F.Obj).F_Local_var[V_i].Obj.Assign_hard(V_v);
                    if ( ((C_Var)V_v.Obj).F_Is_fixed || ((C_Var)V_v.Obj).M_Final_name().Equals("List_temps"))
                    {
                        V_has_fixed_or_temps = true;
                    }


                    if ( ((C_Var)V_v.Obj).F_Replaced )
                    {
                        continue;
                    }

                    // Declares RESULT and every local that is neither a parameter nor THIS; for
                    // example a parameter x or a local THIS is skipped, while RESULT is declared
                    // even when it is a parameter.
                    if ( ! ((C_Var)V_v.Obj).F_Names[0].Equals("RESULT") && ! ( ! ((C_Var)V_v.Obj).F_Is_param && ! ((C_Var)V_v.Obj).F_Names[((C_Var)V_v.Obj).F_Names.Count - 1].Equals("THIS") ) )
                    {
                        continue;
                    }

                    F_o.Add(F_spaces + M_type_gen(((C_Var)V_v.Obj).F_Type_, M_A_if(((C_Var)V_v.Obj).F_Is_array) + M_F_if(((C_Var)V_v.Obj).F_Is_fixed) + M_W_if(((C_Var)V_v.Obj).M_Is_weak())) + " ");
                    // Uses the variable's final name when set, otherwise its last source name.
                    if ( ! ((C_Var)V_v.Obj).M_Final_name().Equals("") )
                    {
                        F_o[F_o.Count - 1] = F_o[F_o.Count - 1] + ((C_Var)V_v.Obj).M_Final_name() + " = ";
                    }

                    else
                    {
                        F_o[F_o.Count - 1] = F_o[F_o.Count - 1] + ((C_Var)V_v.Obj).F_Names[((C_Var)V_v.Obj).F_Names.Count - 1] + " = ";
                    }

                    // The default value depends on the type's kind: false, 0 or an empty string
                    // for kinds 0, 1 to 4 and 6, a fresh New() of the type qualified by its
                    // enclosing class for kind 7, and the type's NoneObj hard link for kind 5.
                    switch (((C_Type)((C_Var)V_v.Obj).F_Type_.Obj).F_Kind)
                    {
                        case 0 :
                            
                            V_init = "false";
                            break;
                        case 1 :
                        case 2 :
                        case 4 :
                        case 6 :
                            
                            V_init = "0";
                            break;
                        case 3 :
                            
                            V_init = "" + '"' + '"';
                            break;
                        case 7 :
                            
                            V_init = ((C_Type)((C_Type)((C_Var)V_v.Obj).F_Type_.Obj).F_In_class_.Obj).F_Final_name + "." + ((C_Type)((C_Var)V_v.Obj).F_Type_.Obj).F_Final_name + ".New()";
                            // Kinds 5 and 7 hold references, so the method needs a try whose
                            // finally releases them.
                            V_need_release_all_links = true;
                            break;
                        case 5 :
                            
                            V_init = ((C_Type)((C_Var)V_v.Obj).F_Type_.Obj).F_Final_name;
                            V_init = V_init + ".NoneObj_" + V_init + ".hard_link";
                            V_need_release_all_links = true;
                            break;
                    }

                    // Arrays replace the scalar default with a constructor call whose first
                    // argument is the element's none value for class or structure elements.
                    if ( ((C_Var)V_v.Obj).F_Is_array )
                    {
                        V_init = "new " + M_type_gen(((C_Var)V_v.Obj).F_Type_, "A" + M_F_if(((C_Var)V_v.Obj).F_Is_fixed) + M_W_if(((C_Var)V_v.Obj).M_Is_weak())) + "(";
                        V_class_name = ((C_Type)((C_Var)V_v.Obj).F_Type_.Obj).F_Final_name;
                        if ( ((C_Type)((C_Var)V_v.Obj).F_Type_.Obj).F_Kind == C_Type.E_kind_type.CLASS )
                        {
                            
                            V_init = V_init+ V_class_name+ ".NoneObj_"+ V_class_name+ ".hard_link";
                        }

                        else if ( ((C_Type)((C_Var)V_v.Obj).F_Type_.Obj).F_Kind == C_Type.E_kind_type.STRUCTURE )
                        {
                            
                            V_init = V_init+ ((C_Type)((C_Type)((C_Var)V_v.Obj).F_Type_.Obj).F_In_class_.Obj).F_Final_name+ "."+ V_class_name+ ".NoneObj_"+ V_class_name+ ".hard_link";
                        }

                        // A fixed array sized by an enum passes the enum's item count; for example
                        // a class C with a three-item enum gives new ...(C.NoneObj_C.hard_link,
                        // 3).
                        if ( ((C_Var)V_v.Obj).F_Is_fixed && ((C_Type)((C_Var)V_v.Obj).F_Size_type_.Obj).F_Kind == C_Type.E_kind_type.ENUM )
                        {
                            
                            V_init = V_init + (((C_Type)((C_Var)V_v.Obj).F_Type_.Obj).F_Kind == C_Type.E_kind_type.CLASS ? ", " : "") + AL4_system.Str(((C_Type)((C_Var)V_v.Obj).F_Size_type_.Obj).F_Items.Count);
                        }

                        else if ( ((C_Var)V_v.Obj).F_Is_fixed && !(new AL4.FixAInt(new int[] { 5, 7 })).Contains(((C_Type)((C_Var)V_v.Obj).F_Type_.Obj).F_Kind) )
                        {
                            
                            V_init = V_init + "0";
                        }

                        V_init = V_init + ")";
                        // A non-fixed array holds references and likewise forces the try and
                        // finally.
                        if ( ! ((C_Var)V_v.Obj).F_Is_fixed )
                        {
                            
                            V_is_ref_type_after_array = true;
                        }

                    }

                    F_o[F_o.Count - 1] = F_o[F_o.Count - 1] + V_init + ";";
                }
                // Non-static methods that delete objects, other than the destructor, raise THIS's
                // hard count by two for the call; the generated finally lowers it again with
                // Ref_dec_hard.
                if ( ! ((C_Fun)X_F.Obj).F_Modifiers[C_Fun.E_fun_mod.STATIC] && ((C_Fun)X_F.Obj).F_Is_deleting_obj && ((C_Type)((C_Fun)X_F.Obj).M_Class().Obj).F_Destruct != X_F )
                {
                    
                    V_need_decr_this_count = true;
                    F_o.Add(F_spaces + "THIS.hard_link.Count += 2;");
                }

                // A real try is emitted when something needs cleanup, counting or catching;
                // outside final code it is always emitted because the finally must call inc_cnt.
                if ( ((C_Fun)X_F.Obj).F_Has_add || V_need_try ||V_need_release_all_links|| V_is_ref_type_after_array || V_has_fixed_or_temps || X_F == ((C_Type)((C_Compiler)F_Comp.Obj).F_Current_class.Obj).F_Destruct || V_need_var_log || V_need_decr_this_count || ! F_FINAL_CODE)
                {
                    F_o.Add(F_spaces + "try {//start try");
                    V_need_if = true;
                    F_spaces = F_spaces + M_sp(4);
                }

                else
                {
                    
                    // Without cleanup, the try is only a comment and a plain block, keeping braces
                    // balanced with the shared closing lines below.
                    F_o.Add(F_spaces + "//try");
                    F_o.Add(F_spaces + "{//start try");
                }

                V_count = ((C_Fun)X_F.Obj).F_Block.Count;
                V_i = 0;
                for ( ; V_i <= V_count - 1; V_i++ )
                {

                    V_s = ((C_Fun)X_F.Obj).F_Block[V_i].Obj.Assign_hard(V_s);
                    M_statement_gen(V_s);
                }

                // For native functions under test in a class marked TESTED, a per-line coverage
                // slot is prepared and the native code is appended raw after the generated
                // statements.
                if ( ((C_Fun)X_F.Obj).F_Modifiers[C_Fun.E_fun_mod.NATIVE] )
                {
                    if ( ((C_Compiler)F_Comp.Obj).F_TEST_value && ((C_Type)((C_Compiler)F_Comp.Obj).F_Current_class.Obj).F_Modifiers[C_Type.E_class_mod.TESTED] )
                    {
                        // Pads F_tcl with -1 up to index F_Line_native; with 5 entries and
                        // F_Line_native 8, indices 5 to 8 are added; an already longer list gains
                        // nothing.
                        V_test_calls_ = F_tcl.Count;
                        for ( V_i = V_test_calls_; V_i <= ((C_Fun)X_F.Obj).F_Line_native; V_i++ )
                        { F_tcl.Add(-1); }

                        // The slot is set to 0 unless the function is trivial inside a native
                        // class, in which case it stays -1.
                        if ( ! ((C_Fun)((C_Compiler)F_Comp.Obj).F_Current_fun.Obj).F_Is_trivial || ! ((C_Type)((C_Compiler)F_Comp.Obj).F_Current_class.Obj).F_Modifiers[C_Type.E_class_mod.NATIVE] )
                        {
                            
                            F_tcl[((C_Fun)X_F.Obj).F_Line_native] = 0;
                        }

                        V_lock_path = "";
                        // The test_lines_ array is qualified with the class name only for
                        // non-static functions.
                        if ( ! ((C_Fun)((C_Compiler)F_Comp.Obj).F_Current_fun.Obj).F_Modifiers[C_Fun.E_fun_mod.STATIC] )
                        {
                            
                            V_lock_path = ((C_Type)((C_Compiler)F_Comp.Obj).F_Current_class.Obj).F_Final_name + ".";
                        }

                        V_test_calls_varN = V_lock_path + "test_lines_" + ((C_Type)((C_Compiler)F_Comp.Obj).F_Current_class.Obj).F_Final_name + "[" + AL4_system.Str(((C_Fun)X_F.Obj).F_Line_native) + "]";
                        // The generated line stores Test_caller in the slot only while the slot is
                        // not yet positive.
                        F_o.Add(F_spaces + "if (" + V_test_calls_varN + " <= 0) " + V_test_calls_varN + " = AL4_system.Test_caller;");
                    }
                    F_o.Add("//native code added:");
                    F_o.Add(((C_Fun)X_F.Obj).F_Native_code);
                }

                // Reads the last statement of F_Block, so the body must hold at least one
                // statement.
                if ( ((C_Statement)((C_Fun)X_F.Obj).F_Block[((C_Fun)X_F.Obj).F_Block.Count - 1].Obj).M_Is_jump() )
                {
                    
                    F_o.Add(F_spaces + "// last block was ended with a jump");
                }

                // A result-returning function whose body does not end in a jump returns RESULT
                // explicitly.
                if ( ! AL4_system.Is_none(((C_Fun)X_F.Obj).F_Result) && ! ((C_Statement)((C_Fun)X_F.Obj).F_Block[((C_Fun)X_F.Obj).F_Block.Count - 1].Obj).M_Is_jump() )
                {
                    
                    F_o.Add(F_spaces + "return RESULT;");
                }

                F_o.Add(AL4_system.Substring(F_spaces,0,F_spaces.Length-1) + "}//end of try");
                // Functions with F_Has_add catch OutOfMemoryException, report it, rethrow when
                // nested deeper than one recursion level, and otherwise return the none value of
                // the result type from M_gen_none_val.
                if ( ((C_Fun)X_F.Obj).F_Has_add )
                {
                    
                    F_o.Add(F_spaces + "catch (OutOfMemoryException E) {"+'\r'+'\n'+F_spaces+"  AL4_system.Any_exception(E);"+'\r'+'\n'+F_spaces+"  if (AL4_system.Recursion_counter > 1)"+'\r'+'\n'+F_spaces+"     throw;"+'\r'+'\n'+F_spaces+"  return");
                    if ( ! AL4_system.Is_none(((C_Fun)X_F.Obj).F_Result) )
                    {
                        F_o[F_o.Count - 1] = F_o[F_o.Count - 1] + " " + M_gen_none_val(((C_Var)((C_Fun)X_F.Obj).F_Result.Obj).F_Type_);
                    }

                    F_o[F_o.Count - 1] = F_o[F_o.Count - 1] + ";";
                    F_o.Add(F_spaces + "}");
                }

                if ( V_need_try )
                {

                // Handles the depth-guard exception the same way, at an indent reduced by four.
                F_o.Add(AL4_system.Substring(F_spaces,0,F_spaces.Length-1-4)+"catch (TooDeepRecursionException E) {");
                    F_o.Add(F_spaces + "  AL4_system.Any_exception(E);"+'\r'+'\n'+F_spaces+"  if (AL4_system.Recursion_counter > 1)"+'\r'+'\n'+F_spaces+"     throw;"+'\r'+'\n'+F_spaces+"  return");
                    if ( ! AL4_system.Is_none(((C_Fun)X_F.Obj).F_Result) )
                    {
                        F_o[F_o.Count - 1] = F_o[F_o.Count - 1] + " " + M_gen_none_val(((C_Var)((C_Fun)X_F.Obj).F_Result.Obj).F_Type_);
                    }

                    F_o[F_o.Count - 1] = F_o[F_o.Count - 1] + ";";
                    F_o.Add(F_spaces + "}");
                }


                if ( V_need_if )
                {
                    
                    // Steps back to the try's indent before opening finally.
                    F_spaces = AL4_system.Substring(F_spaces, 0, F_spaces.Length - 1 - 4);
                    F_o.Add(F_spaces + "finally {");
                    if ( ! F_FINAL_CODE )
                    {
                        F_o.Add(F_spaces + "  AL4_system.inc_cnt(ref CNT_" + ((C_Fun)X_F.Obj).F_Final_name + ", ref CNT1_" + ((C_Fun)X_F.Obj).F_Final_name + ");");
                    }

                    F_spaces = F_spaces + M_sp(4);
                    if ( V_need_decr_this_count )
                    {
                        // Undoes the earlier raise of THIS's hard count by two.
                        F_o.Add(F_spaces + "THIS.hard_link.Ref_dec_hard();");
                    }

                    if ( V_need_try )
                    {
                        F_o.Add(F_spaces + "  AL4_system.Recursion_counter--;");
                    }

                    // V_incr_this_count saves the indent so the inner finally restores it even if
                    // disposal generation throws.
                    V_incr_this_count = F_spaces;
                    try
                    {
                        F_spaces = F_spaces + M_sp(4);
                        V_i = 0;
                        for ( ; V_i <= ((C_Fun)X_F.Obj).F_Local_var.Count - 1; V_i++ )
                        {

                            V_v = ((C_Fun)X_F.Obj).F_Local_var[V_i].Obj.Assign_hard(V_v);
                            // Replaced variables, parameters, THIS and RESULT are never released
                            // here.
                            if ( ((C_Var)V_v.Obj).F_Replaced || ((C_Fun)X_F.Obj).F_Param.Contains(V_v) || (new AL4.FixAStr(new string[] { "THIS", "RESULT" })).Contains(((C_Var)V_v.Obj).F_Names[0]) )
                            {
                                continue;
                            }

                            // List_temps is handed back with release_temp_lists, and
                            // V_use_list_temps stops a second release below.
                            if ( ((C_Var)V_v.Obj).M_Final_name().Equals("List_temps") )
                            {
                                
                                V_use_list_temps = true;
                                F_o.Add(F_spaces + "ArrayAny.release_temp_lists(List_temps);");
                            }

                            else if ( F_do_not_release.Contains(V_v) )
                            {
                                continue;
                            }

                            else if ( C_String_functions.M_Starting(((C_Var)V_v.Obj).F_Names[0], "temp_inline") )
                            {
                                continue;
                            }

                            else
                            {
                                
                                M_gen_dispose_var(V_v);
                            }
                        }
                    }

                    finally
                    {
                        F_spaces = V_incr_this_count;
                    }

                    // The destructor also unreferences the class's field objects and then calls
                    // the base destructor of the same name.
                    if ( X_F == ((C_Type)((C_Compiler)F_Comp.Obj).F_Current_class.Obj).F_Destruct )
                    {
                        
                        M_gen_unref_class_field_objects(((C_Compiler)F_Comp.Obj).F_Current_class);
                        F_o.Add(F_spaces + M_sp(4) + "base." + ((C_Fun)X_F.Obj).F_Final_name + "();");
                    }

                    if ( V_need_var_log )
                    {
                        F_o.Add("AL4_log_methods.disable_log(-1);");
                    }

                    F_spaces = AL4_system.Substring(F_spaces, 0, F_spaces.Length - 1 - 4);
                }

                else
                {
                    
                    // The commented finally opens a plain block so the shared "} //end of finally"
                    // line closes it.
                    F_o.Add(F_spaces + "//finally");
                    F_o.Add(F_spaces + "{ //begin finally2");
                }

                // Releases List_temps when the release loop did not run or did not see it, for
                // example when no try was emitted.
                if ( !V_use_list_temps && M_list_temps_present(X_F) )
                {
                    F_o.Add(F_spaces + "ArrayAny.release_temp_lists(List_temps);");
                     F_o.Add(F_spaces + "} //end of finally");
                }
                else
                {
                    F_o.Add(F_spaces + "} //end of finally");
                }

                // need to return to caller for test purposes:
                if ( ((C_Compiler)F_Comp.Obj).F_TEST_value && ((C_Compiler)F_Comp.Obj).M_Generating_test() &&  ! ((C_Type)((C_Compiler)F_Comp.Obj).F_Current_class.Obj).F_Modifiers[C_Type.E_class_mod.ABSTRACT] )
                {
                    // Generated code clears Test_caller when it is below one million in magnitude;
                    // 42 becomes 0, while 3000005 divides to 3 and is kept.
                    F_o.Add(F_spaces + "if (AL4_system.Test_caller / 1000000L == 0) AL4_system.Test_caller = 0;");
                }

                // Closes the debugging try opened at entry and pops its two stack entries.
                if ( ! F_FINAL_CODE && V_need_debug_try )
                {
                    
                    F_spaces = AL4_system.Substring(F_spaces, 0, F_spaces.Length - 1 - 4);
                    F_o.Add('\t' + "} finally ");
                    F_o.Add('\t' + "{");
                    F_o.Add("" + '\t' + '\t' + "AL4_system.SP_fun -= 2;");
                    F_o.Add('\t' + "}");
                }

                F_o.Add("}");
            }


        catch ( System.OutOfMemoryException SS)
        {
            
            // An out-of-memory error during generation is reported and rethrown only inside a
            // recursion deeper than one level; otherwise the method returns with F_o holding
            // whatever was written so far.
            AL4_system.Any_exception(SS);
            if ( AL4_system.Recursion_counter > 1 )
            {
                throw;
            }

            return;
        }

            finally
            {
                // Drops the hard links held by the object locals.
                V_F.Ref_dec_hard();
                V_p.Ref_dec_hard();
                V_v.Ref_dec_hard();
                V_s.Ref_dec_hard();
            }
        }

        /// <summary>
        /// Scans the function's locals in order and returns true at the first one whose final name
        /// is List_temps, false when none matches or the list is empty.
        /// </summary>
        public static bool M_list_temps_present ( Ref_obj X_F )
        {
            if ( (CNT_M_list_temps_present = CNT_M_list_temps_present + 1) == 0 ) { }
            bool V_ret = false;
            Ref_obj V_v = C_Var.NoneObj_C_Var.hard_link;
            int V_i;

            try
            {
                V_i = 0;
                for ( ; V_i <= ((C_Fun)X_F.Obj).F_Local_var.Count - 1; V_i++ )
                {
                    
                    V_v = ((C_Fun)X_F.Obj).F_Local_var[V_i].Obj.Assign_hard(V_v);
                    if ( ((C_Var)V_v.Obj).M_Final_name().Equals("List_temps") )
                    {
                        V_ret = true;
                        
                        return V_ret;
                    }

                }

                return V_ret;
            }


            finally
            {
                V_v.Ref_dec_hard();
            }

        }
        /// <summary>
        /// Marks list temps as used, then, unless the current function already has List_temps,
        /// creates an array variable with line -2, weakly linked to the current function, adds it
        /// to that function's locals and names it List_temps. Its declaration is inserted after the
        /// nearest earlier F_o entry that is exactly "{", at the current indent; the release is
        /// generated by M_do_generate_method's finally. If no such entry exists the variable is
        /// registered but no declaration is written.
        /// </summary>
        public virtual void M_provide_list_temps (  )
        {
            if ( (CNT_M_provide_list_temps = CNT_M_provide_list_temps + 1) == 0 ) { }
            Ref_obj V_new_inl_v = C_Var.NoneObj_C_Var.hard_link;
            int V_i;
            string V_str="";

            try
            {
                F_list_temps_used = true;
                if ( M_list_temps_present(((C_Compiler)F_Comp.Obj).F_Current_fun) )
                {
                    return;
                }

                V_new_inl_v =  C_Var.New().Obj.Assign_hard(V_new_inl_v);
                V_new_inl_v.Ref_dec_hard();
                ((C_Var)V_new_inl_v.Obj.write).F_Line = -2;
                ((C_Var)V_new_inl_v.Obj.write).F_In_fun_ = ((C_Compiler)F_Comp.Obj).F_Current_fun.Obj.Assign_weak(((C_Var)V_new_inl_v.Obj.write).F_In_fun_);
                ((C_Var)V_new_inl_v.Obj.write).F_Is_array = true;
                ((C_Var)V_new_inl_v.Obj).M__Construct();
                ((C_Fun)((C_Compiler)F_Comp.Obj).F_Current_fun.Obj).F_Local_var.Add_obj_hard(V_new_inl_v);
                ((C_Var)V_new_inl_v.Obj).M_Set_final_name("List_temps");
                // Searches backwards so the most recently opened bare brace, such as the method's
                // own opening "{", is found first; entries like "try {//start try" do not match.
                for ( V_i = F_o.Count - 1; V_i >= 0; V_i-- )
                {
                    
                    if ( F_o[V_i].Equals("{") )
                    {
                        
                        V_str = "var List_temps = ArrayAny.allocate_list_temps();";
                        F_o.Insert(V_i + 1, F_spaces + V_str);
                        return;
                    }

                }
            }


            catch ( System.OutOfMemoryException SS)
            {
                
                AL4_system.Any_exception(SS);
                if ( AL4_system.Recursion_counter > 1 )
                {
                    throw;
                }

                return;
            }

            finally
            {
                V_new_inl_v.Ref_dec_hard();
            }

        }
    }
}
