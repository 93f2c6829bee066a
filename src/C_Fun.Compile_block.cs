/*
 * Compiles a function's block of statements from the parser's source lines and runs structural
 * checks on what was compiled. M_compile_block walks the lines and stops at block terminators. It
 * hands each statement to M_compile_single_statement, then enforces nesting depth, statement
 * amounts, NATIVE placement and assertions. The recursive helpers search statement trees through
 * each statement's F_Block_ for comments, for a given statement, or for assignments listed in
 * F_Assignments_to_RESULT. M_check_all_assignments_to_RESULT_are_last combines these searches. The
 * recursive methods share AL4_system.Recursion_counter, throwing TooDeepRecursionException past
 * 128, and frames above 1 rethrow it so it unwinds to the outermost frame.
 */
namespace AL4_project
{
    using AL4;

    public partial class C_Fun : AL4_object
    {
        /// <summary>
        /// The parser whose source lines, current line and position, and error reporting all the
        /// compiling methods read and move.
        /// </summary>
        public Ref_obj F_Parse;
        public DynAObj F_Block;
        public DynAObj F_Local_var;
        public Ref_obj F_Class_;
        public FixABool F_Modifiers;
        /// <summary>
        /// Statements whose one-based lines are listed in the message when the nesting limit is
        /// exceeded.
        /// </summary>
        public DynAObj F_Nesting;
        /// <summary>
        /// Assignments to RESULT recorded for this function; the checks below decide by membership
        /// in this list, so only statements added here count as RESULT assignments.
        /// </summary>
        public DynAObj F_Assignments_to_RESULT;
        /// <summary>
        /// Names already handed out by M_var_final_name; a name is added the moment it is returned,
        /// so later calls never return it again.
        /// </summary>
        public DynAStr F_all_final;
        /// <summary>
        /// Block depth of the compile in progress: M_compile_block raises it on entry and restores
        /// the old value in a finally, so a value above 1 marks a nested block.
        /// </summary>
        public int F_Current_level;
        /// <summary>
        /// Compared with 3 after a block is compiled to decide whether the nesting message is
        /// raised.
        /// </summary>
        public int F_nesting_level;
        /// <summary>
        /// Together with F_count_compiled_block, the channel for running counts between
        /// M_compile_block and M_compile_single_statement: set before the call, read back after it,
        /// then zeroed.
        /// </summary>
        public int F_count_compiled_simple;
        public int F_count_compiled_block;
        /// <summary>
        /// When set, M_compile_block skips the nesting-depth and statement-amount checks.
        /// </summary>
        public bool F_Compiling_debug;

        static int CNT_M_var_final_name;
        /// <summary>
        /// Returns a unique name made of "X_" plus the letters and digits of the first name. The
        /// bare form is tried first, then that form with "_" and an index appended. The first
        /// candidate not yet in F_all_final is recorded there and returned. Example: if the bare
        /// form and the "_1" form are taken, the "_2" form comes back. If every candidate is taken,
        /// "" is returned. Only X_Names[0] is used.
        /// </summary>
        public virtual string M_var_final_name(DynAStr X_Names)
        {
            // Increments a static per-method call counter; the empty branch does nothing, and
            // every method here starts the same way.
            if ((++CNT_M_var_final_name) == 0)
            {
            }

            string R_ = "";
            int Idx = 0;
            string S = "";
            try
            {
                // The bound is inclusive, so up to F_Local_var.Count + 1 candidates are tried, and
                // an empty F_Local_var still allows the bare candidate.
                for (Idx = 0; Idx <= F_Local_var.Count; Idx++)
                {
                    S = "X_" + ((C_Parser)F_Parse.Obj).M_Only_letters_dig(X_Names[0], false);
                    if (Idx > 0)
                    {
                        S = S + "_" + AL4_system.Str(Idx);
                    }

                    if (!F_all_final.Contains(S))
                    {
                        F_all_final.Add(S);
                        R_ = S;

                        return R_;
                    }
                }

                return R_;
            }
            catch (System.OutOfMemoryException E)
            {
                AL4_system.Any_exception(E);
                if (AL4_system.Recursion_counter > 1)
                {
                    throw;
                }

                return "";
            }
            finally
            {
            }
        }

        static int CNT_M_file_to_copy;
        /// <summary>
        /// Registers a file in the compiler's copy list, or in its test copy list when X_test is
        /// set. For a .cpp file it also registers the header with the same name when that header
        /// exists. A name is never added to a list twice.
        /// </summary>
        public static void M_file_to_copy(string X_S, Ref_obj X_The_Compiler, bool X_test)
        {
            if ((++CNT_M_file_to_copy) == 0)
            {
            }

            string Fn = "";
            try
            {
                // Names ending ".*" are resolved by M_Find_source_to_copy over the normal or test
                // source paths, matching X_test; other names are used exactly as given.
                if (C_String_functions.M_Ending(X_S, ".*"))
                {
                    if (!X_test)
                    {
                        Fn = ((C_Compiler)X_The_Compiler.Obj)
                        .M_Find_source_to_copy(X_S, ((C_Compiler)X_The_Compiler.Obj).F_Source_paths);
                    }
                    else
                    {
                        Fn = ((C_Compiler)X_The_Compiler.Obj)
                        .M_Find_source_to_copy(X_S, ((C_Compiler)X_The_Compiler.Obj).F_Source_test_paths);
                    }

                    // A resolved result with no path separator that ends ".cpp" is replaced by the
                    // original requested name.
                    if (!Fn.Contains("\\") && !Fn.Contains("/")
                        && C_String_functions.M_Ending(Fn, ".cpp"))
                    {
                        Fn = X_S;
                    }
                }
                else
                {
                    Fn = X_S;
                }

                if (!X_test)
                {
                    if (!((C_Compiler)X_The_Compiler.Obj).F_Copy_files.Contains(Fn))
                    {
                        ((C_Compiler)X_The_Compiler.Obj.write).F_Copy_files.Add(Fn);
                    }
                }
                else
                {
                    if (!((C_Compiler)X_The_Compiler.Obj).F_Copy_files_test.
                    Contains(Fn))
                    {
                        ((C_Compiler)X_The_Compiler.Obj.write).F_Copy_files_test.Add(Fn);
                    }
                }

                // Only .cpp names go on to the header step; any other name stops after its single
                // registration.
                if (!C_String_functions.M_Ending(Fn, ".cpp"))
                {
                    return;
                }

                // Example: "lib/x.cpp" becomes "lib/x.h", which is added only when it exists on
                // disk and is not listed yet.
                Fn = C_File_path.M_Change_ext(Fn, ".h");
                if (!X_test)
                {
                    if ((!((C_Compiler)X_The_Compiler.Obj).F_Copy_files.Contains(Fn))
                        && C_File_path.M_Exists(Fn))
                    {
                        ((C_Compiler)X_The_Compiler.Obj.write).F_Copy_files.Add(Fn);
                    }
                }
                else
                {
                    if ((!((C_Compiler)X_The_Compiler.Obj).F_Copy_files_test.
                    Contains(Fn)) && C_File_path.M_Exists(Fn))
                    {
                        ((C_Compiler)X_The_Compiler.Obj.write).F_Copy_files_test.Add(Fn);
                    }
                }

                return;
            }

            catch (System.OutOfMemoryException E)
            {
                AL4_system.Any_exception(E);
                if (AL4_system.Recursion_counter > 1)
                {
                    throw;
                }

                return;
            }
            finally
            {
            }
        }

        static int CNT_M_check_all_assignments_to_RESULT_are_last;
        /// <summary>
        /// Reports an error for each recorded RESULT assignment whose source creates a new object,
        /// either a NEW_OBJ expression or a call to a function with the NEW modifier. The error
        /// applies only when the source has no owner (F_Owned_) and no array target (F_Array_). It
        /// also requires M_is_last_assign_to_RESULT to return 0 over the whole F_Block; results 1
        /// and 2 both pass.
        /// </summary>
        public virtual void M_check_all_assignments_to_RESULT_are_last()
        {
            if ((++CNT_M_check_all_assignments_to_RESULT_are_last) == 0)
            {
            }

            // A and St start as hard links to the none objects and are reassigned with Assign_hard
            // in the loop; the finally releases whatever they hold at exit.
            Ref_obj A = C_Assign.NoneObj_C_Assign.hard_link;
            Ref_obj St = C_Expr.NoneObj_C_Expr.hard_link;
            bool Is_new_f = false;
            int X = 0;
            int LC = 0;
            int LL = 0;
            try
            {
                LC = F_Assignments_to_RESULT.Count;
                for (X = 0; X < LC; X++)
                {
                    A = F_Assignments_to_RESULT[X].Obj.Assign_hard(A);
                    St = ((C_Assign)A.Obj).F_Source.Obj.Assign_hard(St);
                    Is_new_f = ((C_Expr)St.Obj).F_Operation == C_Expr.E_operation.NEW_OBJ;
                    // && binds tighter than ||, so the NEW-modifier test applies only when the
                    // operation is FUN.
                    Is_new_f = Is_new_f || ((C_Expr)St.Obj).F_Operation == C_Expr.E_operation.FUN
                                         && ((C_Fun)((C_Expr)St.Obj).F_Fun_.Obj).F_Modifiers[C_Fun.E_fun_mod.NEW];
                    if (Is_new_f && AL4_system.Is_none(((C_Expr)St.Obj).F_Owned_)
                        && AL4_system.Is_none(((C_Expr)St.Obj).F_Array_)
                        && M_is_last_assign_to_RESULT(F_Block, A) == 0)
                    {
                        // The parser line is switched to the assignment's line so M_Err reports
                        // there, and the inner finally restores it even if M_Err throws.
                        LL = ((C_Parser)F_Parse.Obj).F_Line;
                        try
                        {
                            ((C_Parser)F_Parse.Obj.write).F_Line = ((C_Assign)A.Obj).F_Line;
                            ((C_Parser)F_Parse.Obj)
                            .M_Err(
                                "Assignment to RESULT in NEW function is not the last: "
                                + "adding to an array (>>) or setting an owner (OWNED BY) is required");
                        }

                        finally
                        {
                            ((C_Parser)F_Parse.Obj.write).F_Line = LL;
                        }
                    }
                }

                return;
            }

            finally
            {
                // Releases the last objects held by the loop variables, whether the loop finished
                // or threw.
                A.Ref_dec_hard();
                St.Ref_dec_hard();
            }
        }

        static int CNT_M_has_section_comments;
        /// <summary>
        /// Depth-first search that returns true as soon as any statement in X_B, or in any nested
        /// F_Block_ at any depth, has work COMMENT; an empty block gives false.
        /// </summary>
        public static bool M_has_section_comments(DynAObj X_B)
        {
            if ((++CNT_M_has_section_comments) == 0)
            {
            }

            // Above 128 the call throws TooDeepRecursionException; the finally decrements the
            // shared counter on every exit, so the increment and decrement stay balanced.
            if (AL4_system.Recursion_counter > 128)
            {
                throw new TooDeepRecursionException();
            }

            AL4_system.Recursion_counter++;
            bool R_ = false;
            int X = 0;
            int LC = 0;
            Ref_obj St = C_Statement.NoneObj_C_Statement.hard_link;
            try
            {
                LC = X_B.Count;
                for (X = 0; X < LC; X++)
                {
                    St = X_B[X].Obj.Assign_hard(St);
                    if (((C_Statement)St.Obj).F_Work == C_Statement.E_work.COMMENT)
                    {
                        R_ = true;
                        return R_;
                    }

                    // Every statement's nested block is searched in order before moving to the
                    // next sibling, and the first hit returns at once.
                    R_ = M_has_section_comments(((C_Statement)St.Obj).F_Block_);
                    if (R_)
                    {
                        return R_;
                    }
                }

                return R_;
            }
            catch (TooDeepRecursionException E)
            {
                AL4_system.Any_exception(E);
                if (AL4_system.Recursion_counter > 1)
                {
                    throw;
                }

                return false;
            }
            finally
            {
                AL4_system.Recursion_counter--;
                St.Ref_dec_hard();
            }
        }

        static int CNT_M_is_last_assign_to_RESULT;
        /// <summary>
        /// Decides whether assignment X_A is the last RESULT assignment in X_B and its nested
        /// blocks. It returns 0 when another recorded RESULT assignment follows X_A, and 2 when a
        /// statement whose work is 6 or 11 is met first. Otherwise it returns 1. The first phase
        /// handles X_A sitting directly in X_B; the second finds the statement whose nested block
        /// holds X_A and recurses into it.
        /// </summary>
        public virtual int M_is_last_assign_to_RESULT(DynAObj X_B, Ref_obj X_A)
        {
            if ((++CNT_M_is_last_assign_to_RESULT) == 0)
            {
            }

            if (AL4_system.Recursion_counter > 128)
            {
                throw new TooDeepRecursionException();
            }

            AL4_system.Recursion_counter++;
            int R_ = 0;
            int A = 0;
            int LC = 0;
            int LC_0 = 0;
            int LC_1 = 0;
            int Y = 0;
            Ref_obj St = C_Statement.NoneObj_C_Statement.hard_link;
            try
            {
                // When X_A sits directly in X_B, only its later siblings are scanned; finding
                // nothing there does not return, and the second loop still runs.
                A = X_B.IndexOf(X_A);
                if (A >= 0)
                {
                    LC = A + 1;
                    LC_0 = X_B.Count - 1;
                    for (Y = LC; Y <= LC_0; Y++)
                    {
                        // Work values 6 and 11 end the scan with 2, taking precedence over any
                        // RESULT assignment further on.
                        if (new FixAInt(new int[]{6, 11}).Contains(((C_Statement)X_B[Y].Obj).F_Work))
                        {
                            R_ = 2;
                            return R_;
                        }

                        // A later sibling that is itself a recorded RESULT assignment, or holds
                        // one anywhere in its nested block, makes the answer 0.
                        if (!AL4_system.Is_none(AL4_system.As_obj(X_B[Y], C_Assign.NoneObj_C_Assign.hard_link))
                            && F_Assignments_to_RESULT.Contains(AL4_system.As_obj(X_B[Y], C_Assign.NoneObj_C_Assign.hard_link)))
                        {
                            return R_;
                        }

                        if (((C_Statement)X_B[Y].Obj).F_Block_.Count > 0
                            && M_block_contains_assignments_to_RESULT(((C_Statement)X_B[Y].Obj).F_Block_))
                        {
                            return R_;
                        }
                    }
                }

                LC = X_B.Count;
                for (A = 0; A < LC; A++)
                {
                    St = X_B[A].Obj.Assign_hard(St);
                    // Only statements whose nested block contains X_A at some depth are followed.
                    if (((C_Statement)St.Obj).F_Block_.Count == 0 
                    || !M_block_contains_statement(((C_Statement)St.Obj).F_Block_, X_A))
                    {
                        continue;
                    }

                    // The nested result is taken first: 0 or 2 from inside is final, while 1 falls
                    // through to scan what follows the enclosing statement here. Example: X_A is
                    // last inside statement S's block, and a recorded assignment follows S in X_B;
                    // inside gives 1, and this level then returns 0.
                    switch (M_is_last_assign_to_RESULT(((C_Statement)St.Obj).F_Block_, X_A))
                    {
                        case 0:
                            return R_;
                        case 2:
                            R_ = 2;
                            return R_;
                    }

                    LC_0 = A + 1;
                    LC_1 = X_B.Count - 1;
                    for (Y = LC_0; Y <= LC_1; Y++)
                    {
                        if (new FixAInt(new int[]{6, 11}).Contains(((C_Statement)X_B[Y].Obj).F_Work))
                        {
                            R_ = 2;
                            return R_;
                        }

                        if (!AL4_system.Is_none(AL4_system.As_obj(X_B[Y], C_Assign.NoneObj_C_Assign.hard_link))
                            && F_Assignments_to_RESULT.Contains(AL4_system.As_obj(X_B[Y], C_Assign.NoneObj_C_Assign.hard_link)))
                        {
                            return R_;
                        }

                        if (((C_Statement)X_B[Y].Obj).F_Block_.Count == 0)
                        {
                            continue;
                        }

                        if (M_block_contains_assignments_to_RESULT(((C_Statement)X_B[Y].Obj).F_Block_))
                        {
                            return R_;
                        }
                    }
                }

                // No later RESULT assignment and no work 6 or 11 statement was met on any path, so
                // X_A counts as last.
                R_ = 1;
                return R_;
            }
            catch (TooDeepRecursionException E)
            {
                AL4_system.Any_exception(E);
                if (AL4_system.Recursion_counter > 1)
                {
                    throw;
                }

                return 0;
            }
            finally
            {
                AL4_system.Recursion_counter--;
                St.Ref_dec_hard();
            }
        }

        static int CNT_M_block_contains_statement;
        /// <summary>
        /// Returns true when X_St is an element of X_B or of any nested F_Block_ at any depth,
        /// checking the direct elements before descending.
        /// </summary>
        public static bool M_block_contains_statement(DynAObj X_B, Ref_obj X_St)
        {
            if ((++CNT_M_block_contains_statement) == 0)
            {
            }

            if (AL4_system.Recursion_counter > 128)
            {
                throw new TooDeepRecursionException();
            }

            AL4_system.Recursion_counter++;
            bool R_ = false;
            int A = 0;
            int LC = 0;
            Ref_obj St = C_Statement.NoneObj_C_Statement.hard_link;
            try
            {
                if (X_B.Contains(X_St))
                {
                    R_ = true;
                    return R_;
                }

                LC = X_B.Count;
                for (A = 0; A < LC; A++)
                {
                    St = X_B[A].Obj.Assign_hard(St);
                    if (((C_Statement)St.Obj).F_Block_.Count > 0
                        && M_block_contains_statement(((C_Statement)St.Obj).F_Block_, X_St))
                    {
                        R_ = true;
                        return R_;
                    }
                }

                return R_;
            }
            catch (TooDeepRecursionException E)
            {
                AL4_system.Any_exception(E);
                if (AL4_system.Recursion_counter > 1)
                {
                    throw;
                }

                return false;
            }
            finally
            {
                AL4_system.Recursion_counter--;
                St.Ref_dec_hard();
            }
        }

        static int CNT_M_block_contains_assignments_to_RESULT;
        /// <summary>
        /// Returns true when any statement in X_B, or in any nested block at any depth, is an
        /// assignment recorded in F_Assignments_to_RESULT.
        /// </summary>
        public virtual bool M_block_contains_assignments_to_RESULT(DynAObj X_B)
        {
            if ((++CNT_M_block_contains_assignments_to_RESULT) == 0)
            {
            }

            if (AL4_system.Recursion_counter > 128)
            {
                throw new TooDeepRecursionException();
            }

            AL4_system.Recursion_counter++;
            bool R_ = false;
            int A = 0;
            int LC = 0;
            Ref_obj St = C_Statement.NoneObj_C_Statement.hard_link;
            try
            {
                LC = X_B.Count;
                for (A = 0; A < LC; A++)
                {
                    St = X_B[A].Obj.Assign_hard(St);
                    // The statement must be a C_Assign and must itself be in the list.
                    if (!AL4_system.Is_none(AL4_system.As_obj(St, C_Assign.NoneObj_C_Assign.hard_link))
                        && F_Assignments_to_RESULT.Contains(St))
                    {
                        R_ = true;
                        return R_;
                    }

                    if (((C_Statement)St.Obj).F_Block_.Count > 0
                        && M_block_contains_assignments_to_RESULT(((C_Statement)St.Obj).F_Block_))
                    {
                        R_ = true;
                        return R_;
                    }
                }

                return R_;
            }
            catch (TooDeepRecursionException E)
            {
                AL4_system.Any_exception(E);
                if (AL4_system.Recursion_counter > 1)
                {
                    throw;
                }

                return false;
            }
            finally
            {
                AL4_system.Recursion_counter--;
                St.Ref_dec_hard();
            }
        }

        static int CNT_M_compile_block;
        /// <summary>
        /// Compiles statements from the parser's current line into X_Block until a block terminator
        /// is seen or M_compile_single_statement returns true, then checks the block.
        /// F_Current_level, F_count_compiled_simple and F_count_compiled_block are saved on entry.
        /// Nested finally blocks restore them in reverse order, so an inner call leaves the
        /// caller's values intact even when it throws.
        /// </summary>
        public virtual void M_compile_block(DynAObj X_Block)
        {
            if ((++CNT_M_compile_block) == 0)
            {
            }

            if (AL4_system.Recursion_counter > 128)
            {
                throw new TooDeepRecursionException();
            }

            AL4_system.Recursion_counter++;
            int Num_compiled_simple = 0;
            int Num_compiled_block = 0;
            int X = 0;
            int Max_depth = 0;
            string Sym = "";
            string S_0 = "";
            int N = 0;
            string Nxt = "";
            int Kind = 0;
            bool Done = false;
            Ref_obj Work = C_Statement.NoneObj_C_Statement.hard_link;
            string Str_W = "";
            try
            {
                int OLD_F_Current_level = F_Current_level;
                try
                {
                    F_Current_level++;
                    int OLD_F_count_compiled_simple = F_count_compiled_simple;
                    try
                    {
                        F_count_compiled_simple = 0;
                        int OLD_F_count_compiled_block = F_count_compiled_block;
                        try
                        {
                            F_count_compiled_block = 0;
                            Num_compiled_simple = 0;
                            Num_compiled_block = 0;
                            // Max_depth is the number of source lines left from the current one,
                            // and the loop allows twice that plus one iterations as an upper
                            // bound. Example: 100 lines with F_Line 40 give Max_depth 60 and at
                            // most 121 iterations.
                            Max_depth = ((C_Parser)F_Parse.Obj).F_Source.Count
                                        - ((C_Parser)F_Parse.Obj).F_Line;
                            ((C_Parser)F_Parse.Obj).M_Skip_sp();
                            // An empty remainder of the current line is finished with M_Fin before
                            // the loop begins.
                            if (((C_Parser)F_Parse.Obj).M_End_of_line())
                            {
                                ((C_Parser)F_Parse.Obj).M_Fin();
                            }

                            for (X = 0; X <= Max_depth * 2; X++)
                            {
                                // Sym is the whole current source entry, which can span several
                                // text lines; it is tested for line feeds below.
                                Sym = ((C_Parser)F_Parse.Obj).F_Source[((C_Parser)F_Parse.Obj).F_Line];
                                // A trailing "==>" is removed before the layout check.
                                if (C_String_functions.M_Ending(
                                                               C_String_functions.M_TrimR(Sym), "==>"))
                                {
                                    Sym = C_String_functions.M_Remove_trailing(
                                                                               C_String_functions.M_TrimR(Sym), "==>");
                                }

                                // Layout check for a statement spread over more than one text
                                // line. It applies only after the first iteration. It skips
                                // entries beginning with NATIVE once spaces and tabs are removed,
                                // and entries ending with "?" or ";".
                                if (C_String_functions.M_Trim(Sym)
                                    .Contains(C_String_functions.M_Char(10))
                                    && X > 0
                                    && !C_String_functions.M_Starting(
                                                                      C_String_functions.M_Remove_all(
                                                                                                      C_String_functions.M_Remove_all(
                                                                                                                                      C_String_functions.M_Trim(
                                                                                                                                                                Sym),
                                                                                                                                      " "),
                                                                                                      C_String_functions.M_Char(
                                                                                                                               9)),
                                                                      "NATIVE")
                                    && !C_String_functions.M_Ending(
                                                                    C_String_functions.M_Trim(Sym),
                                                                    "?")
                                    && !C_String_functions.M_Ending(
                                                                    C_String_functions.M_Trim(Sym),
                                                                    ";"))
                                {
                                    // S_0 is the source entry just before the current one.
                                    S_0 = C_String_functions.M_Trim(
                                                                    ((C_Parser)F_Parse.Obj)
                                                                    .F_Source[((C_Parser)F_Parse.Obj)
                                                                     .F_Line
                                                                     - 1]);
                                    if (!C_String_functions.M_Trim(S_0).Equals(""))
                                    {
                                        // N counts the line feeds in the current entry, so the
                                        // next line is read at F_Line + N + 1.
                                        N = M_count_ch(Sym, C_String_functions.M_Char(10));
                                    }

                                    Nxt = C_String_functions.M_Trim(
                                                                    ((C_Parser)F_Parse.Obj)
                                                                    .F_Source[((C_Parser)F_Parse.Obj)
                                                                     .F_Line
                                                                     + N
                                                                     + 1]);
                                    // Warns when the previous line is not blank and does not start
                                    // with "--", and either of two cases holds. In the first, the
                                    // previous line does not end with ":", "?" or "," and is not
                                    // "ELSE" or ";". In the second, the next line, with spaces and
                                    // tabs removed, is none of "", ";", ";.", ".", "ELSE" and ":".
                                    // It must also not start with "--" or "..", and the current
                                    // line must not end with ":".
                                    if (!C_String_functions.M_Trim(S_0).Equals("")
                                        && !C_String_functions.M_Starting(S_0, "--")
                                        && (!(C_String_functions.M_Ending(S_0, ":")
                                              || C_String_functions.M_Ending(S_0, "?")
                                              || C_String_functions.M_Ending(S_0, ",")
                                              || new FixAStr(new string[]{"ELSE", ";"}).
                                              Contains(S_0))
                                            || !new FixAStr(new string[]{"", ";", ";.", ".", "ELSE", ":"}).
                                            Contains(
                                                     C_String_functions.M_Remove_all(
                                                                                     C_String_functions.M_Remove_all(
                                                                                                                     Nxt,
                                                                                                                     " "),
                                                                                     C_String_functions.M_Char(
                                                                                                              9)))
                                            && !C_String_functions.M_Starting(Nxt, "--")
                                            && !C_String_functions.M_Starting(Nxt, "..")
                                            && !C_String_functions.M_Ending(
                                                                            C_String_functions.M_Trim(
                                                                                                      Sym),
                                                                            ":")))
                                    {
                                        M_warn(
                                               "Line of code which is not fit one line"
                                               + " of text should be separated from other lines with empty lines"
                                               + C_String_functions.M_Char(13)
                                               + C_String_functions.M_Char(10) + "prev:[" + S_0
                                               + "]" + C_String_functions.M_Char(13)
                                               + C_String_functions.M_Char(10) + "next:[" + Nxt
                                               + "]" + C_String_functions.M_Char(13)
                                               + C_String_functions.M_Char(10) + "cLF="
                                               + AL4_system.Str(N) + C_String_functions.M_Char(13)
                                               + C_String_functions.M_Char(10));
                                    }
                                }

                                ((C_Parser)F_Parse.Obj).M_Skip_sp();
                                // An empty remainder just finishes the line; otherwise the next
                                // character decides which terminator to test.
                                if (((C_Parser)F_Parse.Obj).M_End_of_line())
                                {
                                    ((C_Parser)F_Parse.Obj).M_Fin();
                                }
                                else
                                {
                                    Kind = -1;
                                    Nxt = ((C_Parser)F_Parse.Obj).M_Next_char();
                                    // Appending "\0" lets an empty Nxt reach the switch without
                                    // indexing past its end; no case matches it, so Kind stays -1.
                                    switch ((Nxt + "\0")[0])
                                    {
                                        case '.':
                                            if (Nxt == ".")
                                            {
                                                Kind = 0;
                                            }

                                            break;

                                        case ';':
                                            if (Nxt == ";")
                                            {
                                                Kind = 1;
                                            }

                                            break;

                                        case '[':
                                            if (Nxt == "[")
                                            {
                                                Kind = 1;
                                            }

                                            break;

                                        case '{':
                                            if (Nxt == "{")
                                            {
                                                Kind = 2;
                                            }

                                            break;

                                        case 'E':
                                            if (Nxt == "E")
                                            {
                                                Kind = 3;
                                            }

                                            break;
                                    }

                                    // Kind 0 ends the block on "." unless ".." follows; kind 1
                                    // ends it at once on ";" or "["; kind 2 ends it on "{{"; kind
                                    // 3 ends it on "ELSE". Kind -1, or a test that fails, leaves
                                    // Done false and a statement is compiled.
                                    switch (Kind)
                                    {
                                        case 0:
                                            Done = !((C_Parser)F_Parse.Obj).M_Next_symbol("..");
                                            break;

                                        case 1:
                                            Done = true;
                                            break;

                                        case 2:
                                            Done = ((C_Parser)F_Parse.Obj).M_Next_symbol("{{");
                                            break;

                                        case 3:
                                            Done = ((C_Parser)F_Parse.Obj).M_Next_symbol("ELSE");
                                            break;
                                    }

                                    if (Done)
                                    {
                                        break;
                                    }

                                    Done = false;
                                    // Running counts go to M_compile_single_statement through the
                                    // fields and are read back afterward. The fields are then
                                    // zeroed again, and a true result stops the loop.
                                    F_count_compiled_simple = Num_compiled_simple;
                                    F_count_compiled_block = Num_compiled_block;
                                    Done = M_compile_single_statement(X_Block, Num_compiled_simple,
                                                                      Num_compiled_block);
                                    Num_compiled_simple = F_count_compiled_simple;
                                    Num_compiled_block = F_count_compiled_block;
                                    F_count_compiled_simple = 0;
                                    F_count_compiled_block = 0;
                                    if (Done)
                                    {
                                        break;
                                    }
                                }
                            }

                            // Outside debug compiles, nesting deeper than 3 is reported through
                            // M_Detect_bad with the F_Nesting statements' one-based lines, unless
                            // the parser's F_Not_restrict_nesting is set. Level 4 is let through
                            // when the block compiled no block statements and at most one simple
                            // statement.
                            if (F_nesting_level > 3 && !F_Compiling_debug)
                            {
                                if (F_nesting_level != 4 || Num_compiled_block != 0
                                    || Num_compiled_simple > 1)
                                {
                                    for (X = 0; X < F_Nesting.Count; X++)
                                    {
                                        Work = F_Nesting[X].Obj.Assign_hard(Work);
                                        Str_W = Str_W
                                                + AL4_system.Str(
                                                                 ((C_Statement)Work.Obj).F_Line
                                                                 + 1) + ", ";
                                    }

                                    if (!((C_Parser)F_Parse.Obj).F_Not_restrict_nesting)
                                    {
                                        ((C_Type)((C_Parser)F_Parse.Obj).F_Class_.Obj)
                                        .M_Detect_bad(
                                                      "More then 3 nesting levels of work statements"
                                                      + " (in lines: "
                                                      + AL4_system.Substring(Str_W,
                                                                             0,
                                                                             Str_W.Length - 1 - 2)
                                                      + ")");
                                    }
                                }
                            }

                            // A NATIVE directive after the statements is an error when the
                            // function lacks the NATIVE modifier, or when F_Current_level is above
                            // 1, meaning a nested block.
                            if (((C_Parser)F_Parse.Obj).M_Next_symbol("NATIVE"))
                            {
                                if (!F_Modifiers[C_Fun.E_fun_mod.NATIVE])
                                {
                                    ((C_Parser)F_Parse.Obj)
                                    .M_Err(
                                           "Invalid directive NATIVE: function is not native: "
                                           + M_Whole_name());
                                }
                                else if (F_Current_level > 1)
                                {
                                    ((C_Parser)F_Parse.Obj)
                                    .M_Err(
                                           "Invalid directive NATIVE position: "
                                           + "can be only the last in a native function");
                                }
                            }

                            // Statement-amount limits are skipped for debug compiles; assertions
                            // are checked in every case.
                            if (!F_Compiling_debug)
                            {
                                M_check_amount_simple(Num_compiled_simple);
                                M_check_amount_block(Num_compiled_block);
                            }

                            M_check_assertions(X_Block);
                        }

                        finally
                        {
                            F_count_compiled_block = OLD_F_count_compiled_block;
                        }
                    }

                    finally
                    {
                        F_count_compiled_simple = OLD_F_count_compiled_simple;
                    }
                }

                finally
                {
                    // Restored last, after both counts, undoing the saves in reverse order.
                    F_Current_level = OLD_F_Current_level;
                }

                return;
            }
            catch (System.OutOfMemoryException E)
            {
                AL4_system.Any_exception(E);
                if (AL4_system.Recursion_counter > 1)
                {
                    throw;
                }

                return;
            }
            catch (TooDeepRecursionException E)
            {
                AL4_system.Any_exception(E);
                if (AL4_system.Recursion_counter > 1)
                {
                    throw;
                }

                return;
            }
            finally
            {
                AL4_system.Recursion_counter--;
                Work.Ref_dec_hard();
            }
        }

        static int CNT_M_count_ch;
        /// <summary>
        /// Counts the positions of X_S whose single symbol equals X_C; an empty X_S gives 0.
        /// Example: "a" LF "b" LF "c" with X_C a line feed gives 2.
        /// </summary>
        public static int M_count_ch(string X_S, string X_C)
        {
            if ((++CNT_M_count_ch) == 0)
            {
            }

            int R_ = 0;
            int Y = 0;
            int LC = 0;
            LC = X_S.Length - 1;
            for (Y = 0; Y <= LC; Y++)
            {
                if (AL4_system.Single_symbol(X_S, Y).Equals(X_C))
                {
                    R_++;
                }
            }

            return R_;
        }

        static int CNT_M_compile_comment;
        /// <summary>
        /// Parses a comment at the parser position and returns it as a new C_Assign with work
        /// COMMENT, owned by this function. Its source is a CONST expression over a string constant
        /// holding the quoted text. The text stays empty when no quote follows the dashes. A
        /// following "," must be followed by REUSED, which sets F_Reused.
        /// </summary>
        public virtual Ref_obj M_compile_comment()
        {
            if ((++CNT_M_compile_comment) == 0)
            {
            }

            Ref_obj R_ = C_Assign.NoneObj_C_Assign.hard_link;
            int X = 0;
            int LC = 0;
            int LC_0 = 0;
            string S = "";
            try
            {
                // Leading "-" symbols are matched one at a time, at most one per position up to
                // M_Last, stopping at the first non-dash.
                LC = ((C_Parser)F_Parse.Obj).F_Pos;
                LC_0 = ((C_Parser)F_Parse.Obj).M_Last();
                for (X = LC; X <= LC_0; X++)
                {
                    if (!((C_Parser)F_Parse.Obj).M_Symbol("-"))
                    {
                        break;
                    }
                }

                if (((C_Parser)F_Parse.Obj).M_Symbol("'"))
                {
                    // The text up to the closing quote is kept with both quotes around it; M_Wait
                    // then expects the closing quote itself.
                    S = "'" + ((C_Parser)F_Parse.Obj).M_Skip_to("'") + "'";
                    ((C_Parser)F_Parse.Obj).M_Wait("'");
                }

                // Line and level are taken from the parser and F_Current_level at the moment the
                // comment is parsed.
                R_ = C_Assign.New().Obj.Assign_hard(R_);
                // The constant is typed with the compiler's F_TYPE_STR, and both the constant and
                // the statement run M__Construct only after every field is filled.
                R_.Obj.Owned_by(hard_link);
                ((C_Assign)R_.Obj.write).F_Line = ((C_Parser)F_Parse.Obj).F_Line;
                ((C_Assign)R_.Obj.write).F_Level = F_Current_level;
                ((C_Assign)R_.Obj.write).F_Function_ = hard_link.Obj.
                                                       Assign_weak(((C_Assign)R_.Obj.write).
                                                                   F_Function_);
                ((C_Assign)R_.Obj.write).F_Work = C_Statement.E_work.COMMENT;
                ((C_Assign)R_.Obj.write).F_Source = C_Expr.New().Obj.Assign_hard(
                                                                                 ((C_Assign)R_.
                                                                                  Obj.write).
                                                                                 F_Source);
                ((C_Assign)R_.Obj).F_Source.Ref_dec_hard();
                ((C_Expr)((C_Assign)R_.Obj.write).F_Source.Obj.write).F_Operation = C_Expr.E_operation.CONST;
                ((C_Expr)((C_Assign)R_.Obj.write).F_Source.Obj.write).F_Var_arg = C_Var.New().Obj.
                                                                                  Assign_hard(
                                                                                              ((C_Expr)
                                                                                               ((C_Assign)
                                                                                                R_.Obj
                                                                                                .write)
                                                                                               .
                                                                                               F_Source
                                                                                               .Obj
                                                                                               .
                                                                                               write).
                                                                                              F_Var_arg);
                ((C_Expr)((C_Assign)R_.Obj).F_Source.Obj).F_Var_arg.Ref_dec_hard();
                ((C_Var)((C_Expr)((C_Assign)R_.Obj.write).F_Source.Obj.write).F_Var_arg.Obj.write
                ).F_Line = 0;
                ((C_Var)((C_Expr)((C_Assign)R_.Obj.write).F_Source.Obj.write).F_Var_arg.Obj.write
                ).F_Str_c = S;
                ((C_Var)((C_Expr)((C_Assign)R_.Obj.write).F_Source.Obj.write).F_Var_arg.Obj.write
                ).F_Is_const = true;
                ((C_Var)((C_Expr)((C_Assign)R_.Obj.write).F_Source.Obj.write).F_Var_arg.Obj.write
                ).F_Type_ = ((C_Compiler)((C_Parser)F_Parse.Obj).M_Compiler().Obj).F_TYPE_STR.Obj.
                            Assign_weak(((C_Var)((C_Expr)((C_Assign)R_.Obj.write).F_Source.Obj.
                                                 write).F_Var_arg.Obj.write).F_Type_);
                ((C_Var)((C_Expr)((C_Assign)R_.Obj).F_Source.Obj).F_Var_arg.Obj)
                .M__Construct();
                ((C_Statement)R_.Obj)
                .M__Construct();
                // After a comma the REUSED keyword is required through M_Wait before the flag is
                // set.
                if (((C_Parser)F_Parse.Obj).M_Symbol(","))
                {
                    ((C_Parser)F_Parse.Obj).M_Wait("REUSED");
                    ((C_Assign)R_.Obj.write).F_Reused = true;
                }

                return R_;
            }
            finally
            {
            }
        }
    }
}
