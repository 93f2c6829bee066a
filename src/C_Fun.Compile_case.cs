/*
 * Compiles the CASE statement and the BREAK/CONTINUE statement. Both build statement objects from
 * the parser cursor in F_Parse and link them to the function through F_Nesting, F_Keep_statements
 * and the block lists passed in. M_compile_case makes the top C_Case and parses an optional
 * condition. It then takes one of three paths: a boolean condition gives a TRUE branch and an
 * optional ELSE, "{{" hands off to M_compile_case_overload, and anything else goes to
 * M_compile_cases for "[...]" items. M_compile_case_overload compiles only the branch whose index
 * and type signature (built with M_scan_signature, M_get_signature and M_the_same_type_parameter)
 * match this overload. M_handle_break_cont walks F_Nesting outward to find the labelled loop. Each
 * method keeps its objects in hard-linked locals and releases them in its finally block.
 */
using System;
using AL4;

namespace AL4_project
{
    public partial class C_Fun : AL4.AL4_object
    {
        // Returns a reference to C_Break or C_Continue (depending on X_W) that
        // was recognized in the source
        //
        // called when recognized BREAK or CONTINUE
        //
        // X_W is the worktype either 5 (CONTINUE) or 4 (BREAK)
        // X_From is the index in the F_Nesting list, from which we search the label
        // M_handle_break_cont is called recursively when several labels are listed
        public virtual AL4.Ref_obj M_handle_break_cont(int X_W, int X_From)
        {
            // Counts calls to this method. The statement it returns starts as the none object, so
            // if the recursion guard fires, the caller still has something to release.
            CNT_M_handle_break_cont++;
            AL4.Ref_obj Result = C_For.NoneObj_C_For.hard_link; // C_Statement
            String v_Label_name = "";
            AL4.Ref_obj v_LoopVar = C_Var.NoneObj_C_Var.hard_link; // C_Var
            int v_J = 0;
            AL4.Ref_obj v_N = C_Statement.NoneObj_C_Statement.hard_link; // C_Statement
            // defensive code for recursion:
            if (AL4_system.Recursion_counter > 128) throw new TooDeepRecursionException();
            // The depth check above throws before the try block is entered, so the call that hits
            // the limit neither increments nor decrements the counter. The exception goes to the
            // caller's catch block.
            AL4_system.Recursion_counter++;
            // locals initialization
            try
            {
                // A fresh C_For is made even for BREAK and CONTINUE. F_Work (4 or 5) tells it
                // apart from a real loop, and F_Loop_ later holds a weak link to the loop it
                // targets.
                Result = C_For.New().Obj.Assign_hard(Result);
                Result.Obj.Owned_by(hard_link);
                ((C_For)Result.Obj.write).F_Work = X_W;
                ((C_For)Result.Obj.write).F_Line = ((C_Parser)F_Parse.Obj).F_Line;
                ((C_For)Result.Obj.write).F_Function_ = hard_link.Obj.Assign_weak(((C_For)Result.Obj.write).F_Function_);
                ((C_For)Result.Obj.write).F_Level = F_Current_level;
                ((C_Statement)Result.Obj).M__Construct();
                // getting a label name
                v_Label_name = ((C_Parser)F_Parse.Obj).M_Ident();
                // The label is the name of the loop's control variable, so it is looked up as a
                // variable and must be a local of this function.
                v_LoopVar = M_Search_var(v_Label_name, true).Obj.Assign_hard(v_LoopVar);
                if (!F_Local_var.Contains(v_LoopVar))
                {
                    {
                        M_err(v_Label_name + " is not a local variable");
                    }
                }
                {
                    // Walks the nesting stack from X_From-1 down to 0, which goes from the
                    // innermost enclosing statement outward. X_From is an exclusive upper bound,
                    // so a recursive call starts just outside the loop already matched.
                    for (v_J = X_From - 1; v_J >= 0; v_J--)
                    {
                        v_N = F_Nesting[v_J].Obj.Assign_hard(v_N);
                        // Every PUSH statement crossed on the way out is marked F_Intersect,
                        // because the jump leaves its scope.
                        if (((C_Statement)v_N.Obj).F_Work == C_Statement.E_work.PUSH)
                        {
                            ((C_Assign)AL4_system.As_obj(v_N, C_Assign.NoneObj_C_Assign.hard_link).Obj.write).F_Intersect = true;
                        }
                        // search from the nearest statements down to the toplevel statements
                        if (AL4_system.Is_none(AL4_system.As_obj(v_N, C_For.NoneObj_C_For.hard_link)))
                        {
                            // try next
                        }
                        else
                        {
                            // Only the nearest enclosing C_For is checked. If its variable is not
                            // the label, the message names that loop's variable as the expected
                            // label. So each label in a list must name the next enclosing loop,
                            // working outward.
                            if (((C_For)AL4_system.As_obj(v_N, C_For.NoneObj_C_For.hard_link).Obj).F_Var != v_LoopVar)
                            {
                                if (X_W == 4)
                                {
                                    {
                                        M_err("The BREAK statement label must be " + ((C_Var)((C_For)AL4_system.As_obj(v_N, C_For.NoneObj_C_For.hard_link).Obj).F_Var.Obj).F_Names[0]);
                                    }
                                }
                                else
                                {
                                    {
                                        M_err("The CONTINUE statement label must be " + ((C_Var)((C_For)AL4_system.As_obj(v_N, C_For.NoneObj_C_For.hard_link).Obj).F_Var.Obj).F_Names[0]);
                                    }
                                }
                            }
                            // CONTINUE always ends the list. It links to the loop, marks the loop
                            // as continued and returns.
                            if (X_W == 5)
                            {
                                ((C_For)Result.Obj.write).F_Loop_ = AL4_system.As_obj(v_N, C_For.NoneObj_C_For.hard_link).Obj.Assign_weak(((C_For)Result.Obj.write).F_Loop_);
                                ((C_For)AL4_system.As_obj(v_N, C_For.NoneObj_C_For.hard_link).Obj.write).F_Continued = true;
                                return Result;
                            }
                            else if (((C_Parser)F_Parse.Obj).M_Symbol(","))
                            {
                                // In a list such as "BREAK j, BREAK i", each further item is
                                // handled by a recursive call that starts at v_J. The statement
                                // returned is the one built for the last item in the list.
                                if (((C_Parser)F_Parse.Obj).M_Symbol("CONTINUE"))
                                {
                                    Result = M_handle_break_cont(5, v_J).Obj.Assign_hard(Result);
                                    return Result;
                                }
                                else
                                {
                                    ((C_Parser)F_Parse.Obj).M_Wait("BREAK");
                                    Result = M_handle_break_cont(4, v_J).Obj.Assign_hard(Result);
                                    return Result;
                                }
                            }
                            else
                            {
                                ((C_For)Result.Obj.write).F_Loop_ = AL4_system.As_obj(v_N, C_For.NoneObj_C_For.hard_link).Obj.Assign_weak(((C_For)Result.Obj.write).F_Loop_);
                                ((C_For)AL4_system.As_obj(v_N, C_For.NoneObj_C_For.hard_link).Obj.write).F_Breaked = true;
                                // A plain BREAK links the statement to the loop and sets F_Breaked
                                // on that loop.
                                return Result;
                            }
                        }
                    }
                }
                {
                    // Reached when F_Nesting below X_From holds no C_For at all. The statement is
                    // still returned, with F_Loop_ unset.
                    M_err(v_Label_name + " is not a label of a loop");
                }
                return Result;
            }
            catch (TooDeepRecursionException CatchException)
            {
                // Only the recursion guard's exception is caught here. Nested levels rethrow it,
                // so it goes up to the outermost guarded call, which reports it once and returns
                // the none object.
                AL4_system.Any_exception(CatchException);
                if (AL4_system.Recursion_counter > 1) throw;
                return C_For.NoneObj_C_For.hard_link;
            }
            finally
            {
                // Always undoes the increment made at entry, so the global counter stays balanced
                // whether the call returns or throws.
                AL4_system.Recursion_counter--;
                v_LoopVar.Ref_dec_hard();
                v_N.Ref_dec_hard();
            }
        }

        // called when CASE is found
        //
        // compiles the source starting right after CASE
        // adds all items into X_Block
        public virtual void M_compile_case(AL4.DynAObj X_Block)
        {
            CNT_M_compile_case++;
            AL4.Ref_obj v_Top = C_Case.NoneObj_C_Case.hard_link; // C_Generic
            String v_Skipped = "";
            String v_Line = "";
            AL4.Ref_obj v_Res = C_Case.NoneObj_C_Case.hard_link;
            AL4.DynAObj v_S = new AL4.DynAObj(C_Statement.NoneObj_C_Statement.hard_link); // C_Statement
            AL4.Ref_obj v_St = C_Statement.NoneObj_C_Statement.hard_link; // C_Statement
            AL4.Ref_obj v_R = C_Case.NoneObj_C_Case.hard_link;
            // locals initialization
            try
            {
                try
                {
                    // The top CASE object is the one that goes into X_Block and F_Nesting.
                    // F_Top_case tells it apart from the per-branch C_Case items created below.
                    v_Top = C_Case.New().Obj.Assign_hard(v_Top);
                    v_Top.Ref_dec_hard();
                    ((C_Case)v_Top.Obj.write).F_Line = ((C_Parser)F_Parse.Obj).F_Line;
                    ((C_Case)v_Top.Obj.write).F_Top_case = true;
                    ((C_Case)v_Top.Obj.write).F_Function_ = hard_link.Obj.Assign_weak(((C_Case)v_Top.Obj.write).F_Function_);
                    ((C_Case)v_Top.Obj.write).F_Level = F_Current_level;
                    ((C_Statement)v_Top.Obj).M__Construct();
                    // at this point the F_Parse points right after "CASE" word
                    if (!((C_Parser)F_Parse.Obj).M_Symbol("?"))
                    {
                        ((C_Case)v_Top.Obj.write).F_Condition = M_Expr().Obj.Assign_hard(((C_Case)v_Top.Obj.write).F_Condition);
                        // Object creations inside the condition are pulled out into X_Block before
                        // the CASE itself is appended. This way they are placed ahead of the
                        // statement that uses them.
                        M_extract_new_operations(((C_Case)v_Top.Obj).F_Condition, X_Block, 0);
                        // A REAL or CLASS condition is only reported as an error. Parsing
                        // continues with the condition in place.
                        if (((C_Type)((C_Expr)((C_Case)v_Top.Obj).F_Condition.Obj).M_Type_expr().Obj).F_Kind == C_Type.E_kind_type.REAL)
                        {
                            ((C_Parser)F_Parse.Obj).M_Err("CASE expression can not have REAL type");
                        }
                        else if (((C_Type)((C_Expr)((C_Case)v_Top.Obj).F_Condition.Obj).M_Type_expr().Obj).F_Kind == C_Type.E_kind_type.CLASS)
                        {
                            ((C_Parser)F_Parse.Obj).M_Err("CASE expression can not have object type");
                        }
                        ((C_Parser)F_Parse.Obj).M_Spaces_back();
                        // The position is saved so that the scan to "?" is only a lookahead. The
                        // finally block puts the cursor back before M_Wait("?") consumes the mark.
                        int _S3_pos = ((C_Parser)F_Parse.Obj).F_Pos;
                        try
                        {
                            v_Skipped = ((C_Parser)F_Parse.Obj).M_Skip_to("?");
                            // Takes the text of the current source line up to the cursor. The
                            // warning below fires when this text contains a line break but the
                            // span skipped to reach "?" does not.
                            v_Line = AL4_system.Substring(((C_Parser)F_Parse.Obj).F_Source[((C_Parser)F_Parse.Obj).F_Line], 0, ((C_Parser)F_Parse.Obj).F_Pos);
                            if (v_Line.Contains("\r\n") && !v_Skipped.Contains("\r\n"))
                            {
                                ((C_Parser)F_Parse.Obj).M_Warn("In CASE statements having conditions containing several lines a question mark should be placed in a separate line");
                            }
                        }
                        finally
                        {
                            ((C_Parser)F_Parse.Obj.write).F_Pos = _S3_pos;
                        }
                        ((C_Parser)F_Parse.Obj).M_Wait("?");
                    }
                    // An end of line after the condition or the "?" is consumed here, and again
                    // after the overload check. This lets the first item or statement start on the
                    // next line.
                    if (((C_Parser)F_Parse.Obj).M_End_of_line())
                    {
                        ((C_Parser)F_Parse.Obj).M_Fin();
                    }
                    // The "{{" form hands the whole CASE to M_compile_case_overload and returns.
                    // In that case v_Top is never added to X_Block or F_Nesting.
                    if (((C_Parser)F_Parse.Obj).M_Next_symbol("{{"))
                    {
                        M_compile_case_overload(X_Block);
                        return;
                    }
                    // From here the CASE is an enclosing statement. F_Nesting and F_nesting_level
                    // are restored below after the closing semicolon.
                    X_Block.Add_obj_hard(v_Top);
                    F_Nesting.Add_obj_hard(v_Top);
                    F_nesting_level++;
                    if (((C_Parser)F_Parse.Obj).M_End_of_line())
                    {
                        ((C_Parser)F_Parse.Obj).M_Fin();
                    }
                    ((C_Parser)F_Parse.Obj).M_Skip_sp();
                    // A BOOL condition is compiled as a single item whose value list holds the
                    // compiler's TRUE constant, followed by an optional ELSE item. "CASE ?" has no
                    // condition, so it always takes the M_compile_cases path.
                    if (!AL4_system.Is_none(((C_Case)v_Top.Obj).F_Condition) && ((C_Type)((C_Expr)((C_Case)v_Top.Obj).F_Condition.Obj).M_Type_expr().Obj).F_Kind == C_Type.E_kind_type.BOOL)
                    {
                        // we consider the simple case (IF-THEN-ELSE) again
                        // the code after the ? is now only one case item
                        v_Res = C_Case.New().Obj.Assign_hard(v_Res);
                        // Each branch is owned by the top CASE and listed in its F_Block_ through
                        // a weak link only.
                        v_Res.Obj.Owned_by(v_Top);
                        ((C_Case)v_Res.Obj.write).F_Line = ((C_Parser)F_Parse.Obj).F_Line;
                        ((C_Case)v_Res.Obj.write).F_Function_ = hard_link.Obj.Assign_weak(((C_Case)v_Res.Obj.write).F_Function_);
                        ((C_Case)v_Res.Obj.write).F_Level = F_Current_level;
                        ((C_Statement)v_Res.Obj).M__Construct();
                        ((C_Case)v_Top.Obj.write).F_Block_.Add_obj_weak(v_Res);
                        ((C_Case)v_Res.Obj.write).F_Values.Add_obj_hard(((C_Compiler)M_comp(F_Parse).Obj).F_TRUE_c);
                        v_S.Clear();
                        v_S.Clear();
                        M_compile_block(v_S);
                        // Each compiled statement is put into the branch's F_Block_ through a weak
                        // link. The hard reference that keeps it alive is held by the current
                        // function's F_Keep_statements.
                        int _S4_cnt = v_S.Count;
                        int v_J = 0;
                        for (; v_J < _S4_cnt; v_J++)
                        {
                            v_St = v_S[v_J].Obj.Assign_hard(v_St);
                            ((C_Case)v_Res.Obj.write).F_Block_.Add_obj_weak(v_St);
                            ((C_Fun)((C_Compiler)M_comp(F_Parse).Obj.write).F_Current_fun.Obj.write).F_Keep_statements.Add_obj_hard(v_St);
                        }
                        // The ELSE item has no values. Its F_Work of ELSE is what marks it as the
                        // fallback branch.
                        if (((C_Parser)F_Parse.Obj).M_Symbol("ELSE"))
                        {
                            // add an ElseCase
                            v_R = C_Case.New().Obj.Assign_hard(v_R);
                            // The ELSE item is marked by the worktype E_work.ELSE and has no values.
                            v_R.Obj.Owned_by(v_Top);
                            ((C_Case)v_R.Obj.write).F_Work = C_Statement.E_work.ELSE;
                            ((C_Case)v_R.Obj.write).F_Function_ = hard_link.Obj.Assign_weak(((C_Case)v_R.Obj.write).F_Function_);
                            ((C_Case)v_R.Obj.write).F_Line = ((C_Parser)F_Parse.Obj).F_Line;
                            ((C_Case)v_R.Obj.write).F_Level = F_Current_level;
                            ((C_Statement)v_R.Obj).M__Construct();
                            ((C_Case)v_Top.Obj.write).F_Block_.Add_obj_weak(v_R);
                            v_S.Clear();
                            M_compile_block(v_S);
                            int _S5_cnt = v_S.Count;
                            v_J = 0;
                            for (; v_J < _S5_cnt; v_J++)
                            {
                                v_St = v_S[v_J].Obj.Assign_hard(v_St);
                                ((C_Case)v_R.Obj.write).F_Block_.Add_obj_weak(v_St);
                                ((C_Fun)((C_Compiler)M_comp(F_Parse).Obj.write).F_Current_fun.Obj.write).F_Keep_statements.Add_obj_hard(v_St);
                            }
                        }
                    }
                    else
                    {
                        // Conditions of any other type, and "CASE ?", are compiled as "[...]"
                        // items by M_compile_cases.
                        M_compile_cases(v_Top, X_Block); // compile case labels
                    }
                    ((C_Parser)F_Parse.Obj).M_Want_semicolon("ending CASE started at line " + AL4_system.Str(((C_Case)v_Top.Obj).F_Line + 1));
                    // Pops the CASE pushed above so that later BREAK/CONTINUE searches no longer
                    // see it.
                    F_Nesting.Remove(v_Top);
                    F_nesting_level--;
                    return;
                }
                catch (OutOfMemoryException CatchException)
                {
                    AL4_system.Any_exception(CatchException);
                    // An out-of-memory error is reported once at the outermost guarded level and
                    // rethrown from any deeper level.
                    if (AL4_system.Recursion_counter > 1) throw;
                    return;
                }
            }
            finally
            {
                v_Top.Ref_dec_hard();
                v_Res.Ref_dec_hard();
                v_S.Release_objects_hard();
                v_St.Ref_dec_hard();
                v_R.Ref_dec_hard();
            }
        }

        // called by M_compile_case when "CASE ? {{" is found
        //
        // adds all items into X_Block
        public virtual void M_compile_case_overload(AL4.DynAObj X_Block)
        {
            CNT_M_compile_case_overload++;
            int v_Overload_id = 0;
            int v_N = 0;
            AL4.Ref_obj v_Overloaded = NoneObj_C_Fun.hard_link; // C_Fun
            AL4.Ref_obj v_Param = C_Var.NoneObj_C_Var.hard_link; // C_Var
            DynAInt v_Found_signatures = new DynAInt();
            int v_J = 0;
            bool v_OnMyOwn = false;
            int v_Number = 0;
            int v_I = 0;
            String v_Signature = "";
            AL4.DynAObj v_L = new AL4.DynAObj(C_Statement.NoneObj_C_Statement.hard_link); // C_Statement
            // locals initialization
            try
            {
                // Only reports when the function is not overloaded. The rest of the method still
                // runs.
                if (!F_Is_overload)
                {
                    {
                        ((C_Parser)F_Parse.Obj).M_Err("Function is not overloaded, so it can not have CASE statements in such form");
                    }
                }
                // determine our overload id
                v_Overload_id = ((C_Type)M_Class().Obj).F_Method.IndexOf(hard_link);
                {
                    // Searches backward for the nearest earlier method that has a non-empty
                    // F_Overloaded_ list. That method is taken as the group head, and the overload
                    // id is replaced by this function's 0-based position in the head's list.
                    for (v_N = v_Overload_id - 1; v_N >= 0; v_N--)
                    {
                        if (((C_Fun)((C_Type)M_Class().Obj).F_Method[v_N].Obj).F_Overloaded_.Count > 0)
                        {
                            v_Overloaded = ((C_Type)M_Class().Obj).F_Method[v_N].Obj.Assign_hard(v_Overloaded);
                            v_Overload_id = ((C_Fun)v_Overloaded.Obj).F_Overloaded_.IndexOf(hard_link);
                            break;
                        }
                    }
                }
                // IndexOf gives -1 when this function is not in the head's overload list.
                if (v_Overload_id < 0)
                {
                    ((C_Parser)F_Parse.Obj).M_Err("Internal error: overloading index was not found");
                }
                {
                    int _B2_I = 0;
                    // Every parameter of the group head gets F_Used_for_r set.
                    int _B2_cnt = ((C_Fun)v_Overloaded.Obj).F_Param.Count;
                    for (; _B2_I < _B2_cnt; _B2_I++)
                    {
                        v_Param = ((C_Fun)v_Overloaded.Obj).F_Param[_B2_I].Obj.Assign_hard(v_Param);
                        ((C_Var)v_Param.Obj.write).F_Used_for_r = true;
                    }
                }
                // The set of indexes found is shared by all branches, so an index may appear only
                // once in the whole CASE, not only once per branch.
                v_Found_signatures.Clear();
                {
                    int _B3_I = ((C_Parser)F_Parse.Obj).F_Line;
                    int _B3_cnt = ((C_Parser)F_Parse.Obj).F_Source.Count;
                    // The line range is only a bound on the number of loop passes. The real exit
                    // is the break when no further "{{" follows.
                    for (v_I = _B3_I; v_I <= _B3_cnt; v_I++)
                    {
                        ((C_Parser)F_Parse.Obj).M_Wait("{{"); // here we are in the {{ index / signature, ... }} : code statement
                        v_OnMyOwn = false;
                        int _B4_F_End = ((C_Parser)F_Parse.Obj).M_Last();
                        // Reads a comma-separated list of "index/signature" entries. The position
                        // range only bounds the loop, and the break on a missing comma ends it.
                        for (v_J = ((C_Parser)F_Parse.Obj).F_Pos; v_J <= _B4_F_End; v_J++)
                        {
                            v_Number = ((C_Parser)F_Parse.Obj).M_Number();
                            // Indexes are 1-based. With three overloads, 1 to 3 are accepted, and
                            // 0 or 4 are reported as errors.
                            if (v_Number < 1 || v_Number > ((C_Fun)v_Overloaded.Obj).F_Overloaded_.Count)
                            {
                                ((C_Parser)F_Parse.Obj).M_Err("Type signature index should be between 1 and " + AL4_system.Str(((C_Fun)v_Overloaded.Obj).F_Overloaded_.Count));
                            }
                            else if (v_Found_signatures.Contains(v_Number))
                            {
                                ((C_Parser)F_Parse.Obj).M_Err("Duplicating signature index: " + AL4_system.Str(v_Number));
                            }
                            // The number is recorded even after an error is reported, so later
                            // duplicates are still detected.
                            v_Found_signatures.Add(v_Number);
                            // The id is 0-based and the index 1-based. For example, the second
                            // overload has id 1 and claims the branch that lists index 2.
                            if (v_Number == v_Overload_id + 1) v_OnMyOwn = true; // we found ourselves connected to the current {{}} block
                            ((C_Parser)F_Parse.Obj).M_Wait("/");
                            v_Signature = M_scan_signature();
                            // The scanned signature must equal the one built from the parameters
                            // whose types differ across the overload group, for example "STR" when
                            // only the second parameter varies.
                            if (v_OnMyOwn && v_Signature != M_get_signature(v_Overloaded))
                            {
                                ((C_Parser)F_Parse.Obj).M_Err("Signature does not correspond to the index: " + AL4_system.Str(v_Number)
                                 + "/" + v_Signature + " but waiting for " + AL4_system.Str(v_Number) + "/" + M_get_signature(v_Overloaded));
                            }
                            if (!((C_Parser)F_Parse.Obj).M_Symbol(","))
                            {
                                break;
                            }
                        }
                        ((C_Parser)F_Parse.Obj).M_Wait("}}");
                        ((C_Parser)F_Parse.Obj).M_Wait(":");
                        // Only the branch listing this overload adds statements to X_Block.
                        if (v_OnMyOwn)
                        {
                            // compiling the code into X_Block
                            M_compile_block(X_Block);
                        }
                        else
                        {
                            // dummy compile code
                            bool _S2_dummy_compile = F_Dummy_compile;
                            // Every other branch is still parsed and checked in dummy mode, and
                            // its statements go into the throwaway list v_L. The previous
                            // F_Dummy_compile value is restored even if compilation throws.
                            try
                            {
                                F_Dummy_compile = true;
                                v_L.Clear();
                                M_compile_block(v_L);
                            }
                            finally
                            {
                                F_Dummy_compile = _S2_dummy_compile;
                            }
                        }
                        // A branch not followed by "{{" is the last one, and the CASE must then be
                        // closed with ";".
                        if (!((C_Parser)F_Parse.Obj).M_Next_symbol("{{"))
                        {
                            break;
                        }
                    }
                }
                ((C_Parser)F_Parse.Obj).M_Wait(";");
                return;
            }
            catch (OutOfMemoryException CatchException)
            {
                AL4_system.Any_exception(CatchException);
                if (AL4_system.Recursion_counter > 1) throw;
                return;
            }
            finally
            {
                v_Overloaded.Ref_dec_hard();
                v_Param.Ref_dec_hard();
                v_Found_signatures.Dispose();
                v_L.Release_objects_hard();
            }
        }

        // scans a type signature like INT/Person/STR
        //
        // called by M_compile_case_overload
        public virtual String M_scan_signature()
        {
            CNT_M_scan_signature++;
            String Result = ""; // String
            String v_Res = "";
            int v_J = 0;
            try
            {
                int _B1_stop = ((C_Parser)F_Parse.Obj).M_Last();
                // The position range only bounds the loop. The scan ends at the first type not
                // followed by "/".
                for (v_J = ((C_Parser)F_Parse.Obj).F_Pos; v_J <= _B1_stop; v_J++)
                {
                    v_Res += ((C_Parser)F_Parse.Obj).M_Scan_type();
                    // For "INT/STR }}", INT is read and "/" consumed. Then STR is read, no "/"
                    // follows, and the result is "INT/STR".
                    if (!((C_Parser)F_Parse.Obj).M_Symbol("/"))
                    {
                        break;
                    }
                    // The separator is added only after a "/" was consumed, so the result never
                    // ends with "/".
                    v_Res += "/";
                }
                Result = v_Res;
                return Result;
            }
            catch (OutOfMemoryException CatchException)
            {
                AL4_system.Any_exception(CatchException);
                if (AL4_system.Recursion_counter > 1) throw;
                return Result;
            }
        }

        // return the type signature of the parameters
        // whose types differ between the overloaded functions
        public virtual String M_get_signature(AL4.Ref_obj X_OF)
        {
            CNT_M_get_signature++;
            String Result = ""; // String
            String v_Res = "";
            AL4.Ref_obj v_P = C_Var.NoneObj_C_Var.hard_link; // C_Var
            try
            {
                {
                    int _B1_I = 0;
                    int _B1_cnt = F_Param.Count;
                    // Loops over this function's own parameters by position. Position _B1_I is
                    // compared across the overload group given by X_OF.
                    for (; _B1_I < _B1_cnt; _B1_I++)
                    {
                        v_P = F_Param[_B1_I].Obj.Assign_hard(v_P);
                        // Parameters that have the same type in every overload are left out, so
                        // the signature only lists positions that tell the overloads apart.
                        if (M_the_same_type_parameter(X_OF, _B1_I))
                        {
                            continue;
                        }
                        // Each kept parameter adds "/" and its kind name. For a CLASS or ENUM it
                        // adds the type's first name instead.
                        switch (((C_Type)((C_Var)v_P.Obj).F_Type_.Obj).F_Kind)
                        {
                            case C_Type.E_kind_type.BOOL:
                                v_Res = v_Res + "/BOOL";
                                break;
                            case C_Type.E_kind_type.BYTE:
                                v_Res = v_Res + "/BYTE";
                                break;
                            case C_Type.E_kind_type.INT:
                                v_Res = v_Res + "/INT";
                                break;
                            case C_Type.E_kind_type.REAL:
                                v_Res = v_Res + "/REAL";
                                break;
                            case C_Type.E_kind_type.STR:
                                v_Res = v_Res + "/STR";
                                break;
                            case C_Type.E_kind_type.CLASS:
                            case C_Type.E_kind_type.ENUM:
                                // For CLASS and ENUM the kind alone is not enough, so the
                                // type's first name is used.
                                v_Res = v_Res + "/" + ((C_Type)((C_Var)v_P.Obj).F_Type_.Obj).F_Names[0];
                                break;
                            // Kinds not listed here add nothing to the signature.
                            default:
                                break;
                        }
                    }
                }
                // Every part was written with a leading "/", so the first character is dropped.
                // For example, "/INT/Person" becomes "INT/Person", matching what M_scan_signature
                // reads.
                v_Res = AL4_system.Substring(v_Res, 1, v_Res.Length - 1); // the first symbol is additional
                Result = v_Res;
                return Result;
            }
            catch (OutOfMemoryException CatchException)
            {
                AL4_system.Any_exception(CatchException);
                if (AL4_system.Recursion_counter > 1) throw;
                return Result;
            }
            finally
            {
                v_P.Ref_dec_hard();
            }
        }

        // returns true if the X_P parameter type is the same for all overloaded functions
        // X_OF is any overloaded function, X_P is the index of the parameter in C_Fun.F_Param[]
        // such parameters are omitted from the type signature of a {{ }} branch
        public static bool M_the_same_type_parameter(AL4.Ref_obj X_OF, int X_P)
        {
            CNT_M_the_same_type_parameter++;
            bool Result = false;
            AL4.Ref_obj v_Type0 = C_Type.NoneObj_C_Type.hard_link; // C_Type
            AL4.Ref_obj v_Func = NoneObj_C_Fun.hard_link; // C_Fun
                                                          // locals initialization
            try
            {
                // The first overload's parameter type is the reference. The code expects a
                // non-empty F_Overloaded_ list and at least X_P+1 parameters in every overload.
                v_Type0 = ((C_Var)((C_Fun)((C_Fun)X_OF.Obj).F_Overloaded_[0].Obj).F_Param[X_P].Obj).F_Type_.Obj.Assign_hard(v_Type0);
                {
                    int _B1_I = 0;
                    int _B1_cnt = ((C_Fun)X_OF.Obj).F_Overloaded_.Count;
                    // With only one overload, the loop finds nothing to compare and the result is
                    // true.
                    for (; _B1_I < _B1_cnt; _B1_I++)
                    {
                        v_Func = ((C_Fun)X_OF.Obj).F_Overloaded_[_B1_I].Obj.Assign_hard(v_Func);
                        // The first overload is the reference, so it is not compared with itself.
                        if (_B1_I == 0)
                        {
                            continue;
                        }
                        // A different kind at this position means the parameter tells overloads
                        // apart. For example, INT in one overload and STR in another gives false.
                        if (((C_Type)((C_Var)((C_Fun)v_Func.Obj).F_Param[X_P].Obj).F_Type_.Obj).F_Kind != ((C_Type)v_Type0.Obj).F_Kind)
                        {
                            Result = false;
                            return Result;
                        }
                        // For ENUM and CLASS the same kind is not enough; the type object
                        // itself must be the same.
                        if (new FixAInt(new int[] { C_Type.E_kind_type.ENUM, C_Type.E_kind_type.CLASS }).Contains(((C_Type)v_Type0.Obj).F_Kind)
                         && ((C_Var)((C_Fun)v_Func.Obj).F_Param[X_P].Obj).F_Type_ != v_Type0)
                        {
                            Result = false;
                            return Result;
                        }
                    }
                }
                // Reached only when every overload has the same kind at X_P, and for ENUM/CLASS
                // the same type object.
                Result = true;
                return Result;
            }
            finally
            {
                v_Type0.Ref_dec_hard();
                v_Func.Ref_dec_hard();
            }
        }

        // compile body of C_Case when it contains case indexes like:
        //
        // CASE X
        //   1 : do something;
        //
        // X_S is the object as yet without any case of type C_Case
        // this function fills all the object's blocks with the code
        //
        // called by M_compile_case
        public virtual void M_compile_cases(AL4.Ref_obj X_S, AL4.DynAObj X_Block)
        {
            CNT_M_compile_cases++;
            DynAObj v_Found_items = new DynAObj(C_Var.NoneObj_C_Var.hard_link);
            AL4.Ref_obj v_TCond = C_Type.NoneObj_C_Type.hard_link; // C_Type
            int v_Amount = 0;
            int v_Fixed_line = 0;
            AL4.DynAObj v_Skipped = new AL4.DynAObj(C_Assign.NoneObj_C_Assign.hard_link); // C_Statement
            int v_N = 0;
            AL4.Ref_obj v_Com2 = C_Assign.NoneObj_C_Assign.hard_link; // C_Statement
            AL4.Ref_obj v_Item = C_Case.NoneObj_C_Case.hard_link; // C_Case
            AL4.Ref_obj v_Com = C_Assign.NoneObj_C_Assign.hard_link; // C_Statement
            AL4.Ref_obj v_Stat = C_Statement.NoneObj_C_Statement.hard_link; // C_Statement
            AL4.DynAObj v_S = new AL4.DynAObj(C_Statement.NoneObj_C_Statement.hard_link); // C_Statement
            AL4.Ref_obj v_St = C_Statement.NoneObj_C_Statement.hard_link; // C_Statement
            int v_No_whole_numeric = 0;
            int v_CkF_line = 0;
            int v_J = 0;
            AL4.Ref_obj v_N3 = C_Var.NoneObj_C_Var.hard_link; // C_Var
            // locals initialization
            try
            {
                // Collects the enumeration items already covered by item values. It is checked
                // after the loop so that an ENUM CASE lists them all.
                v_Found_items.Clear(); // to check if the whole object is listed
                v_TCond = ((C_Expr)((C_Case)X_S.Obj).F_Condition.Obj).M_Type_expr().Obj.Assign_hard(v_TCond);
                // Sums what M_collect_values returns for each item. A total of 0 for a non-BOOL
                // condition triggers the warning at the end.
                v_Amount = 0; // to count the number of whole branches with time of compilation values
                // The line where the items start is kept so the low-amount warning can point to it
                // instead of the end of the CASE.
                v_Fixed_line = ((C_Parser)F_Parse.Obj).F_Line;
                v_Skipped.Clear();
                {
                    int _B1_I = ((C_Parser)F_Parse.Obj).F_Line;
                    int _B1_cnt = ((C_Parser)F_Parse.Obj).F_Source.Count;
                    // The line range is only a bound on the number of passes. Each pass handles
                    // one item, comment or ELSE, and breaks end the loop.
                    for (v_J = _B1_I; v_J <= _B1_cnt; v_J++)
                    {
                        ((C_Parser)F_Parse.Obj).M_Skip_sp();
                        // The peeked character picks the path: 0 means ".", 1 means end (";" or
                        // NUL), 2 means "-", 3 means "[". Any other character leaves -1, which
                        // goes to the ELSE path.
                        v_No_whole_numeric = -1;
                        String _S3_S = ((C_Parser)F_Parse.Obj).M_Next_char();
                        // Appending a NUL guarantees index 0 exists. Each arm also requires the
                        // whole peeked string to equal that single character.
                        char _S3_c = (_S3_S + "\x00")[0];
                        if (_S3_c == '\x00') { if (_S3_S == "\x00") v_No_whole_numeric = 1; }
                        else if (_S3_c == '-') { if (_S3_S == "-") v_No_whole_numeric = 2; }
                        else if (_S3_c == '.') { if (_S3_S == ".") v_No_whole_numeric = 0; }
                        else if (_S3_c == ';') { if (_S3_S == ";") v_No_whole_numeric = 1; }
                        else if (_S3_c == '[') { if (_S3_S == "[") v_No_whole_numeric = 3; }
                        // A "." ends the items unless it starts "..". With "..", this arm does
                        // nothing and the block compile below follows.
                        if (v_No_whole_numeric == 0)
                        {
                            if (!((C_Parser)F_Parse.Obj).M_Next_symbol(".."))
                            {
                                break;
                            }
                        }
                        else if (v_No_whole_numeric == 1)
                        {
                            // The items stop at ";" or NUL. The caller then waits for the closing
                            // semicolon.
                            break; // its an endline: a ";" or EOF in block
                        }
                        else if (v_No_whole_numeric == 2)
                        {
                            // A "--" comment between items is compiled, kept alive by
                            // F_Keep_statements, and held in v_Skipped until the next item is
                            // created.
                            if (((C_Parser)F_Parse.Obj).M_Next_symbol("--"))
                            {
                                // compile comment
                                v_Com2 = M_compile_comment().Obj.Assign_hard(v_Com2);
                                F_Keep_statements.Add_obj_hard(v_Com2);
                                v_Skipped.Add_obj_hard(v_Com2);
                            }
                        }
                        else if (v_No_whole_numeric == 3)
                        {
                            // compile case item
                            v_Item = C_Case.New().Obj.Assign_hard(v_Item);
                            // Each item is owned by the top CASE and listed in its F_Block_
                            // through a weak link, like the branches of the boolean form.
                            v_Item.Obj.Owned_by(X_S);
                            ((C_Case)v_Item.Obj.write).F_Line = ((C_Parser)F_Parse.Obj).F_Line;
                            ((C_Case)v_Item.Obj.write).F_Function_ = hard_link.Obj.Assign_weak(((C_Case)v_Item.Obj.write).F_Function_);
                            ((C_Case)v_Item.Obj.write).F_Level = F_Current_level;
                            ((C_Statement)v_Item.Obj).M__Construct();
                            {
                                // Comments seen since the last item are placed at the start of
                                // this item's block, then the list is emptied.
                                int _B4_cnt = v_Skipped.Count;
                                for (v_N = 0; v_N < _B4_cnt; v_N++)
                                {
                                    v_Com = v_Skipped[v_N].Obj.Assign_hard(v_Com);
                                    ((C_Case)v_Item.Obj.write).F_Block_.Add_obj_weak(v_Com);
                                }
                            }
                            v_Skipped.Clear();
                            ((C_Case)X_S.Obj.write).F_Block_.Add_obj_weak(v_Item);
                            ((C_Parser)F_Parse.Obj).M_Wait("[");
                            // F_position_case is saved and restored around the item so that a
                            // nested CASE compiled inside it does not leave a changed value
                            // behind.
                            v_CkF_line = F_position_case;
                            try
                            {
                                F_position_case = ((C_Parser)F_Parse.Obj).F_Pos; // argument for M_compile_block
                                // With "CASE ?" the top CASE has no condition, so each item
                                // "[expr] ?" carries its own typed condition.
                                if (AL4_system.Is_none(((C_Case)X_S.Obj).F_Condition))
                                {
                                    // condition is not recognized yet,
                                    // we may recognize this here
                                    ((C_Case)v_Item.Obj.write).F_Condition = C_Expr.M_Recognize_typed(F_Parse, 0).Obj.Assign_hard(((C_Case)v_Item.Obj.write).F_Condition);
                                    // the last statement in X_Block is taken out so that the new operations
                                    // of the condition are placed before it
                                    v_Stat = X_Block[X_Block.Count - 1].Obj.Assign_hard(v_Stat);
                                    // The last entry in X_Block is taken out, because
                                    // M_compile_case appended this CASE there. The condition's
                                    // extracted operations are added, and then the CASE is added
                                    // back after them.
                                    if (X_Block.Count - 1 >= 0 && X_Block.Count - 1 < X_Block.Count) X_Block.Delete(X_Block.Count - 1);
                                    M_extract_new_operations(((C_Case)v_Item.Obj).F_Condition, X_Block, 0);
                                    X_Block.Add_obj_hard(v_Stat);
                                    // New operations in the item condition are no longer allowed
                                    // once they have been extracted.
                                    M_disallow_new_operations(((C_Case)v_Item.Obj).F_Condition);
                                    ((C_Parser)F_Parse.Obj).M_Wait("]");
                                    ((C_Parser)F_Parse.Obj).M_Wait("?");
                                }
                                else
                                {
                                    // Without "CASE ?", the item lists values of the condition's
                                    // type, as in "[1, 2] :". M_collect_values records enum items
                                    // in v_Found_items and returns an amount added to v_Amount.
                                    v_Amount += M_collect_values(v_TCond, v_Item, v_Found_items);
                                    ((C_Parser)F_Parse.Obj).M_Wait("]");
                                    ((C_Parser)F_Parse.Obj).M_Wait(":");
                                }
                            }
                            finally
                            {
                                F_position_case = v_CkF_line;
                            }
                        }
                        else
                        {
                            // ELSE branch
                            v_Item = C_Case.New().Obj.Assign_hard(v_Item);
                            v_Item.Obj.Owned_by(X_S);
                            ((C_Case)v_Item.Obj.write).F_Work = C_Statement.E_work.ELSE;
                            ((C_Case)v_Item.Obj.write).F_Line = ((C_Parser)F_Parse.Obj).F_Line;
                            ((C_Case)v_Item.Obj.write).F_Function_ = hard_link.Obj.Assign_weak(((C_Case)v_Item.Obj.write).F_Function_);
                            ((C_Case)v_Item.Obj.write).F_Level = F_Current_level;
                            ((C_Statement)v_Item.Obj).M__Construct();
                            ((C_Case)X_S.Obj.write).F_Block_.Add_obj_weak(v_Item);
                            ((C_Parser)F_Parse.Obj).M_Wait("ELSE");
                            // In "CASE ?", ELSE is reported as an error when it is the only item.
                            // The count of 1 is the ELSE item just added.
                            if (AL4_system.Is_none(((C_Case)X_S.Obj).F_Condition)
                             && ((C_Case)X_S.Obj).F_Block_.Count == 1)
                            {
                                M_err("ELSE only branch has no sense for CASE ?");
                            }

                            // prohibit else if whole numeric is used in the conditions
                            if (((C_Type)((C_Expr)((C_Case)X_S.Obj).F_Condition.Obj).M_Type_expr().Obj).F_Kind == C_Type.E_kind_type.ENUM)
                            {
                                // An ENUM CASE must list every item explicitly, so ELSE is
                                // reported as an error.
                                M_err("Using ELSE in CASE statement with enumeration in condition is not allowed");
                            }
                        }
                        // Every path that does not break, including a comment or "-", then
                        // compiles a block. The block's statements are attached to v_Item, the
                        // most recently created item.
                        v_S.Clear();
                        v_S.Clear();
                        M_compile_block(v_S);
                        int _S3_cnt = v_S.Count;
                        int v_J2 = 0;
                        for (; v_J2 < _S3_cnt; v_J2++)
                        {
                            v_St = v_S[v_J2].Obj.Assign_hard(v_St);
                            ((C_Case)v_Item.Obj.write).F_Block_.Add_obj_weak(v_St);
                            ((C_Fun)((C_Compiler)M_comp(F_Parse).Obj.write).F_Current_fun.Obj.write).F_Keep_statements.Add_obj_hard(v_St);
                        }
                        // ELSE must be the last item, so the loop ends after its block.
                        if (((C_Case)v_Item.Obj).F_Work == C_Statement.E_work.ELSE)
                        {
                            break; // no chance for supplementary cases
                        }
                    }
                }
                // condition is a enumeration, so we must test for all items are listed
                if (((C_Type)((C_Expr)((C_Case)X_S.Obj).F_Condition.Obj).M_Type_expr().Obj).F_Kind == C_Type.E_kind_type.ENUM)
                {
                    {
                        // Checks the enumeration's items in order. Only the first missing item is
                        // reported, then the loop stops.
                        int _B2_F_End = ((C_Type)((C_Expr)((C_Case)X_S.Obj).F_Condition.Obj).M_Type_expr().Obj).F_Items.Count;
                        for (v_J = 0; v_J < _B2_F_End; v_J++)
                        {
                            v_N3 = ((C_Type)((C_Expr)((C_Case)X_S.Obj).F_Condition.Obj).M_Type_expr().Obj).F_Items[v_J].Obj.Assign_hard(v_N3);
                            if (!v_Found_items.Contains(v_N3))
                            {
                                M_err("Not all enumeration items are listed in cases: " + ((C_Var)v_N3.Obj).M_Whole_name());
                                break;
                            }
                        }
                    }
                }
                // no warnings about low amount of cases on empty boolean statements
                if (v_Amount == 0 && ((C_Type)v_TCond.Obj).F_Kind != C_Type.E_kind_type.BOOL)
                {
                    // F_Line is set to the line where the items started only while the warning is
                    // issued, then restored. The warning names that line without moving the
                    // parser.
                    v_CkF_line = ((C_Parser)F_Parse.Obj).F_Line;
                    try
                    {
                        ((C_Parser)F_Parse.Obj.write).F_Line = v_Fixed_line;
                        {
                            M_warn("Amount of cases is too low for such condition type");
                        }
                    }
                    finally
                    {
                        ((C_Parser)F_Parse.Obj.write).F_Line = v_CkF_line;
                    }
                }
            }
            catch (OutOfMemoryException CatchException)
            {
                AL4_system.Any_exception(CatchException);
                if (AL4_system.Recursion_counter > 1) throw;
                return;
            }
            finally
            {
                v_Found_items.Release_objects_hard();
                v_TCond.Ref_dec_hard();
                v_Skipped.Release_objects_hard();
                v_Com2.Ref_dec_hard();
                v_Item.Ref_dec_hard();
                v_Com.Ref_dec_hard();
                v_Stat.Ref_dec_hard();
                v_S.Release_objects_hard();
                v_St.Ref_dec_hard();
                v_N3.Ref_dec_hard();
            }
        }
    }
}
