/*
 * Finds which functions and classes a compiled program can reach, and runs the optimization rounds
 * that depend on that set. M_do_other_optimizations drives the work: it repeats method-level
 * passes, then starts from Main and the callback methods and walks the call and dependency graph
 * through M_collect_functions_used and M_add_called_to_functions_used. That walk fills the shared
 * sets F_Functions_used, F_observed, F_Classes_used and F_Classes_objects_created, which are
 * cleared before each walk. The sets are then handed to the removal passes, which are limited by
 * flags parsed from F_Optimizations. The same file also loads a new class's header, including an
 * optional leading bracket that sets language or syntax, and resolves class names to source files
 * through a lower-cased directory cache. Temporary changes to F_Current_class, F_Current_fun,
 * F_indent_c, F_level_add and the parser line are undone in finally blocks.
 */
#pragma warning disable 109
namespace AL4_project {
    using AL4;
    
    
    public partial class C_Compiler : AL4_object {
        
        // Function: M_class_just_created
        public virtual Ref_obj M_class_just_created(Ref_obj X_C) {
            CNT_M_class_just_created = (CNT_M_class_just_created + 1);
            Ref_obj V_new_C = C_Type.NoneObj_C_Type.hard_link;
            Ref_obj V_pP = C_Parser.NoneObj_C_Parser.hard_link;
            try {
                // V_new_C holds the link that is returned. Only V_pP is released in the finally,
                // so this reference passes to the caller.
                V_new_C = X_C.Obj.Assign_hard(V_new_C);
                {
                    Ref_obj tmp_V_cc;
                    // The outer current class is saved here and put back in the finally. A nested
                    // class load, or an exception thrown while loading, therefore leaves the
                    // caller's F_Current_class as it was.
                    tmp_V_cc = F_Current_class;
                    try {
                        F_Current_class = V_new_C.Obj.Assign_hard(F_Current_class);
                        ((C_Type)(V_new_C.Obj)).M_Load(hard_link, false);
                        // The parser used below is the one the class holds after M_Load.
                        V_pP = ((C_Type)(V_new_C.Obj)).F_Parse.Obj.Assign_hard(V_pP);
                        // When X_C's path is empty, the parser keeps whatever full path it already
                        // has.
                        if (!((C_Type)(X_C.Obj)).F_Path.Equals("")) {
                            ((C_Parser)(V_pP.Obj.write)).F_Full_path = ((C_Type)(X_C.Obj)).F_Path;
                        }
                        ((C_Parser)(V_pP.Obj.write)).F_Line = 0;
                        ((C_Parser)(V_pP.Obj.write)).F_Pos = 0;
                        if (((C_Parser)(V_pP.Obj)).M_End_of_line()) {
                            ((C_Parser)(V_pP.Obj)).M_Fin();
                        }
                        // Only a '[' at the start opens a language/syntax block.
                        // M_change_language_syntax reads up to and including the closing ']'.
                        if (((C_Parser)(V_pP.Obj)).M_Symbol("[")) {
                            M_change_language_syntax(V_pP);
                        }
                        ((C_Parser)(V_pP.Obj.write)).F_Line = 0;
                        ((C_Parser)(V_pP.Obj.write)).F_Pos = 0;
                        ((C_Type)(V_new_C.Obj)).M_Handle_header();
                    }
                    finally {
                        // Runs on both normal and exceptional exit, so the current class is
                        // restored even if M_Handle_header throws.
                        F_Current_class = tmp_V_cc.Obj.Assign_hard(F_Current_class);
                    }
                }
                return V_new_C;
            }
            finally {
                // Releases the parser reference on every exit path, including the early return of
                // V_new_C.
                V_pP.Ref_dec_hard();
            }
        }
        
        // Function: M_change_language_syntax
        public virtual void M_change_language_syntax(Ref_obj X_P) {
            // Reads comma-separated items until end of line or a following ']', then requires the
            // ']'. Each item may start with the keyword language or syntax followed by '='.
            // Without a keyword, the item's position decides its kind. A language item reads an
            // identifier between single quotes into F_Language_keyw and translates the class from
            // that language. A syntax item is skipped up to ']'.
            CNT_M_change_language_syntax = (CNT_M_change_language_syntax + 1);
            // V_cnt counts the items seen so far, including items of no kind. The positional
            // defaults below depend on it.
            int V_cnt = 0;
            string V_what = "";
            // Holds the position before an identifier so that a word that is not a keyword can be
            // put back.
            int V_pos_start = 0;
            V_cnt = 0;
            {
                int V_i_from;
                int V_i_to;
                int V_i;
                V_i_from = ((C_Parser)(X_P.Obj)).F_Pos;
                // The loop counter is not a parser position. It only caps the number of items at
                // the span from the current position to M_Last. The real exits are end of line and
                // a following ']'.
                V_i_to = ((C_Parser)(X_P.Obj)).M_Last();
                V_i = V_i_from;
                for (; (V_i <= V_i_to); V_i = (V_i + 1)) {
                    if (((C_Parser)(X_P.Obj)).M_End_of_line()) {
                        break;
                    }
                    // The loop stops in front of the closing bracket; the M_Wait after the loop
                    // then requires it.
                    if (((C_Parser)(X_P.Obj)).M_Next_symbol("]")) {
                        break;
                    }
                    V_what = "";
                    V_pos_start = ((C_Parser)(X_P.Obj)).F_Pos;
                    ((C_Parser)(X_P.Obj)).M_Skip_sp();
                    // Only a letter can begin one of the two keywords, so other characters skip
                    // the keyword test.
                    if (((C_Parser)(X_P.Obj)).M_Next_is_letter()) {
                        int L_g_C;
                        L_g_C = -1;
                        {
                            string Ltmp_expr_26_16;
                            // Lower-casing makes the keyword test case-insensitive; for example
                            // "Syntax" becomes "syntax" and sets L_g_C to 1.
                            Ltmp_expr_26_16 = C_String_functions.M_Lower(((C_Parser)(X_P.Obj)).M_Ident());
                            // Appending '\0' makes index 0 valid even for an empty identifier. In
                            // that case the first character is '\0', no case matches, and L_g_C
                            // stays -1. The first-character switch narrows the choice before the
                            // full string comparison.
                            switch (((Ltmp_expr_26_16 + '\0')[0])) {
                            case 'l':
                                if (Ltmp_expr_26_16 == "language") L_g_C = 0;
                                break;
                            case 's':
                                if (Ltmp_expr_26_16 == "syntax") L_g_C = 1;
                                break;
                            }
                        }
                        // 0 means language and 1 means syntax; both must be followed by '='.
                        switch (L_g_C) {
                        case 0: 
                            V_what = "L";
                            ((C_Parser)(X_P.Obj)).M_Wait("=");
                            break;
                        case 1: 
                            V_what = "S";
                            ((C_Parser)(X_P.Obj)).M_Wait("=");
                            break;
                        // Any other word is not a prefix. The position is rewound to before it, so
                        // the item is read as if no keyword had been given.
                        default: 
                            ((C_Parser)(X_P.Obj.write)).F_Pos = V_pos_start;
                            break;
                        }
                    }
                    // Positional defaults apply when no keyword was given. The first item is taken
                    // as language and the second as syntax. A third unlabelled item gets no kind:
                    // it is only counted and its optional comma consumed.
                    if (V_what.Equals("") && (V_cnt == 0)) {
                        V_what = "L";
                    }
                    if (V_what.Equals("") && (V_cnt == 1)) {
                        V_what = "S";
                    }
                    ((C_Parser)(X_P.Obj)).M_Skip_sp();
                    // An empty V_what matches neither case, so nothing is read for that item.
                    switch (V_what) {
                    case "L": 
                        ((C_Parser)(X_P.Obj)).M_Wait("'");
                        ((C_Parser)(X_P.Obj.write)).F_Language_keyw = ((C_Parser)(X_P.Obj)).M_Ident();
                        ((C_Parser)(X_P.Obj)).M_Wait("'");
                        {
                            int tmp_L_line;
                            // The line is saved here and the position at the next step. Both are
                            // restored in nested finally blocks, in that order, even if
                            // translation throws.
                            tmp_L_line = ((C_Parser)(X_P.Obj)).F_Line;
                            // Translating can move the parser, so its line and position are
                            // restored afterwards. This lets the header parse continue where it
                            // stopped. Comments were removed when the class was loaded.
                            try {
                                {
                                    int tmp_L_pos_;
                                    tmp_L_pos_ = ((C_Parser)(X_P.Obj)).F_Pos;
                                    try {
                                        // Translates the class using the keyword just read, the
                                        // same parser, and the M_Allow_save_unlocalized setting.
                                        C_Translation.M_Translate_class_from(((C_Parser)(X_P.Obj)).F_Language_keyw, X_P, M_Allow_save_unlocalized());
                                    }
                                    finally {
                                        ((C_Parser)(X_P.Obj.write)).F_Pos = tmp_L_pos_;
                                    }
                                }
                            }
                            finally {
                                ((C_Parser)(X_P.Obj.write)).F_Line = tmp_L_line;
                            }
                        }
                        break;
                    // The syntax value is not interpreted here; the parser only moves to the ']'
                    // that ends the block.
                    case "S": 
                        ((C_Parser)(X_P.Obj)).M_Skip_to("]");
                        break;
                    }
                    // The comma after an item is optional, because M_Symbol is used rather than
                    // M_Wait.
                    V_cnt = (V_cnt + 1);
                    ((C_Parser)(X_P.Obj)).M_Symbol(",");
                }
            }
            ((C_Parser)(X_P.Obj)).M_Wait("]");
        }
        
        // Function: M_exists
        public virtual bool M_exists(string X_path) {
            // Checks whether a path exists. With an empty F_cache_dir it asks the file system.
            // Otherwise it checks only the cache, without touching the disk.
            CNT_M_exists = (CNT_M_exists + 1);
            bool V_result = false;
            if (F_cache_dir.Count == 0) {
                V_result = C_File_path.M_Exists(X_path);
            } else {
                // Cache entries are stored lower-cased by M_find_class_path, so this lookup
                // ignores case; "Dir/Name" and "dir/name" give the same answer.
                V_result = F_cache_dir.Contains(C_String_functions.M_Lower(X_path));
            }
            return V_result;
        }
        
        // Function: M_find_class_path
        public virtual string M_find_class_path(string X_Path, bool X_Sub) {
            // Resolves a class reference to a file path. The directory cache is filled on first
            // use, and both kinds of slash are turned into the platform separator. A name with a
            // folder part that exists is returned at once. Otherwise each source folder is tried,
            // first with the name as given and then with each extension in turn. If nothing is
            // found, the normalized input is returned.
            CNT_M_find_class_path = (CNT_M_find_class_path + 1);
            string V_result = "";
            int V_i = 0;
            DynAStr V_files = new DynAStr();
            string V_s = "";
            string V_p = "";
            string V_found = "";
            string V_src_path_continue = "";
            try {
                // The cache is filled only while it is empty. Once it holds entries, M_exists
                // stops asking the file system, so files that appear later are not seen.
                if (F_cache_dir.Count == 0) {
                    for (V_i = 0; (V_i <= (F_Source_paths.Count - 1)); V_i = (V_i + 1)) {
                        V_files.Clear();
                        C_File_path.M_Catalog(F_Source_paths[V_i], V_files);
                        for (int V_k = 0; (V_k < V_files.Count); V_k = (V_k + 1)) {
                            V_s = V_files[V_k];
                            // Catalog entries ending in the path separator are excluded. Only
                            // entries passing the extension test are cached, lower-cased.
                            if (!C_String_functions.M_Ending(V_s, C_System_functions.M_Path_sep()) 
                                        && (V_s.Equals(F_Ext) || V_s.Equals(F_Ext2) || V_s.Equals(F_Ext3))) {
                                F_cache_dir.Add(C_String_functions.M_Lower(V_s));
                            }
                        }
                    }
                }
                // Both replacements are needed because either slash may appear; for example
                // "a\b/c" becomes "a", sep, "b", sep, "c".
                V_result = C_String_functions.M_Replace_all(X_Path, "\\", C_System_functions.M_Path_sep());
                V_result = C_String_functions.M_Replace_all(V_result, "/", C_System_functions.M_Path_sep());
                // A name that already carries a folder part is first tried as a direct path.
                if ((V_result.Contains("\\") || V_result.Contains("/")) && M_exists(V_result)) {
                    if (F_Verbose) {
                        System.Console.Write("Found path: "+V_result+"\r\n");
                    }
                    return V_result;
                }
                // V_found is the lower-cased folder of the current class's file. It is used only
                // when X_Sub restricts the search.
                V_found = C_String_functions.M_Lower(C_File_path.M_Extract_path(((C_Type)(F_Current_class.Obj)).F_Path));
                // The loop runs one step past the last source path. When V_i equals the count, the
                // folder of the first source file is used instead.
                for (V_i = 0; (V_i <= F_Source_paths.Count); V_i = (V_i + 1)) {
                    V_src_path_continue = F_Source_paths[V_i];
                    if (V_i == F_Source_paths.Count) {
                        V_src_path_continue = C_File_path.M_Extract_path(F_Source_files[0]);
                    }
                    V_src_path_continue = C_String_functions.M_Replace_all(V_src_path_continue, "/", C_System_functions.M_Path_sep());
                    V_src_path_continue = C_String_functions.M_Replace_all(V_src_path_continue, "\\", C_System_functions.M_Path_sep());
                    // With X_Sub set, a non-empty source folder whose lower-cased prefix does not
                    // match V_found falls into the empty branch and is skipped.
                    if (X_Sub 
                                && !C_String_functions.M_Lower(AL4_system.Substring(V_src_path_continue, 0, (V_found.Length - 1))).Equals(V_found) 
                                && !V_src_path_continue.Equals("")) {
                    } else {
                        // The candidate is the source folder, with a trailing separator ensured,
                        // followed by the name.
                        V_p = (C_String_functions.M_Trailing_slash(V_src_path_continue) + V_result);
                        // The name as given is tried only when it already has an extension, that
                        // is when removing the extension changes it. For example "Foo.x" differs
                        // from "Foo", so it is tried, while a bare "Foo" goes straight to the
                        // extension list.
                        if ((V_p.Contains("\\") || V_p.Contains("/")) && !C_File_path.M_Change_ext(V_result, "").Equals(V_result) && M_exists(V_p)) {
                            V_result = V_p;
                            return V_result;
                        }
                        // Extensions are tried in the fixed order F_Ext, F_Ext2, F_Ext3, then
                        // ".AL4", and the first existing file wins. Each M_Change_ext replaces the
                        // extension set by the previous step.
                        V_p = C_File_path.M_Change_ext(V_p, F_Ext);
                        if (M_exists(V_p)) {
                            V_result = V_p;
                            return V_result;
                        }
                        V_p = C_File_path.M_Change_ext(V_p, F_Ext2);
                        if (M_exists(V_p)) {
                            V_result = V_p;
                            return V_result;
                        }
                        V_p = C_File_path.M_Change_ext(V_p, F_Ext3);
                        if (M_exists(V_p)) {
                            V_result = V_p;
                            return V_result;
                        }
                        V_p = C_File_path.M_Change_ext(V_p, ".AL4");
                        if (M_exists(V_p)) {
                            V_result = V_p;
                            return V_result;
                        }
                    }
                }
                // Nothing matched, so the separator-normalized input is returned unchanged.
                return V_result;
            }
            catch (System.OutOfMemoryException OutOfMemoryException_V_e) {
                // Out-of-memory is reported through Any_exception. It is rethrown when more than
                // one level of tracked recursion is active; otherwise the method gives up with an
                // empty path.
                AL4_system.Any_exception(OutOfMemoryException_V_e);
                if (AL4_system.Recursion_counter > 1) throw;
                return "";
            }
            finally {
                // V_files is disposed on every exit, including the early returns and the
                // out-of-memory path.
                V_files.Dispose();
            }
        }
        
        // Function: M_Should_optimize
        public virtual bool M_Should_optimize(string X_Flag) {
            // Decides whether optimization flag X_Flag is on. The result is false when the
            // generator disallows optimizations, and true when F_Optimizations contains the flag
            // literally. A one-character flag that is not found literally gives false. For a
            // longer flag, the result is true when some character of F_Optimizations equals the
            // flag's first letter and is not followed by a digit.
            CNT_M_Should_optimize = (CNT_M_Should_optimize + 1);
            bool V_result = false;
            int V_i = 0;
            if (!C_Generator.M_Optimizations_allowed(hard_link)) {
                return V_result;
            } else if (F_Optimizations.Contains(X_Flag)) {
                V_result = true;
                return V_result;
            } else if (!(X_Flag.Length > 1)) {
                return V_result;
            }
            // A bare letter turns on its whole family. With "R,S", flag "R1" finds 'R' followed by
            // ',' and returns true. With only "R2", flag "R1" finds 'R' followed by '2', a digit,
            // and returns false.
            for (V_i = 0; (V_i <= (F_Optimizations.Length - 1)); V_i = (V_i + 1)) {
                if (AL4_system.Single_symbol(F_Optimizations, V_i).Equals(AL4_system.Single_symbol(X_Flag, 0)) 
                            && !"0123456789".Contains(AL4_system.Single_symbol(F_Optimizations, (V_i + 1)))) {
                    V_result = true;
                    return V_result;
                }
            }
            return V_result;
        }
        
        // Function: M_Maximum_op
        public virtual int M_Maximum_op(string X_Flag) {
            // Reads the pass limit written as the flag, then '<', then decimal digits. The result
            // is int.MaxValue when no limit is written, so the caller's count comparison never
            // stops the pass.
            CNT_M_Maximum_op = (CNT_M_Maximum_op + 1);
            int V_result = 0;
            int V_p = 0;
            V_p = AL4_system.Find_str(F_Optimizations, (X_Flag + "<"));
            if (V_p < 0) {
                V_result = int.MaxValue;
                return V_result;
            } else {
                // Skips the flag and the '<'. For "x,R1<12," with flag "R1", the match is at index
                // 2 and V_p becomes 2+1+2=5, the index of '1'.
                V_p = (V_p + (1 + X_Flag.Length));
            }
            {
                int V_i_from;
                int V_i_to;
                int V_i;
                V_i_from = V_p;
                V_i_to = (F_Optimizations.Length - 1);
                V_i = V_i_from;
                for (; (V_i <= V_i_to); V_i = (V_i + 1)) {
                    if ("0123456789".Contains(AL4_system.Single_symbol(F_Optimizations, V_i))) {
                        // Accumulates digits in base 10. Tracing "12", the value becomes 1 and
                        // then 1*10+2=12; the ',' after it ends the loop. "R1<" followed by no
                        // digit gives 0.
                        V_result = ((V_result * 10) 
                                    + (C_String_functions.M_Ord(AL4_system.Single_symbol(F_Optimizations, V_i)) - C_String_functions.M_Ord("0")));
                    } else {
                        return V_result;
                    }
                }
            }
            return V_result;
        }
        
        // Function: M_method_level_optimizations
        public virtual void M_method_level_optimizations() {
            // Runs one method-level optimization pass over every class in three separate loops.
            // The first clears F_Has_descendant, the second marks the base of each non-translation
            // class, and the third calls M_Optimize. Keeping the loops separate means every
            // class's flag is settled before the first M_Optimize call.
            CNT_M_method_level_optimizations = (CNT_M_method_level_optimizations + 1);
            Ref_obj V_cc = C_Type.NoneObj_C_Type.hard_link;
            try {
                {
                    int V_i_from;
                    int V_i_to;
                    int V_i;
                    V_i_from = 0;
                    V_i_to = (F_All_classes.Count - 1);
                    V_i = V_i_from;
                    for (; (V_i <= V_i_to); V_i = (V_i + 1)) {
                        V_cc = F_All_classes[V_i].Obj.Assign_hard(V_cc);
                        ((C_Type)(V_cc.Obj.write)).F_Has_descendant = false;
                    }
                }
                {
                    int V_i_from;
                    int V_i_to;
                    int V_i;
                    V_i_from = 0;
                    V_i_to = (F_All_classes.Count - 1);
                    V_i = V_i_from;
                    for (; (V_i <= V_i_to); V_i = (V_i + 1)) {
                        V_cc = F_All_classes[V_i].Obj.Assign_hard(V_cc);
                        // Translation classes do not mark their base as having a descendant.
                        if (((C_Type)(V_cc.Obj)).F_Is_translation) {
                        } else {
                            if (!AL4_system.Is_none(((C_Type)(V_cc.Obj)).F_Base_)) {
                                ((C_Type)(((C_Type)(V_cc.Obj.write)).F_Base_.Obj.write)).F_Has_descendant = true;
                            }
                        }
                    }
                }
                {
                    int V_i_from;
                    int V_i_to;
                    int V_i;
                    V_i_from = 0;
                    V_i_to = (F_All_classes.Count - 1);
                    V_i = V_i_from;
                    for (; (V_i <= V_i_to); V_i = (V_i + 1)) {
                        V_cc = F_All_classes[V_i].Obj.Assign_hard(V_cc);
                        ((C_Type)(V_cc.Obj)).M_Optimize();
                    }
                }
            }
            finally {
                // V_cc keeps a reference to the last class visited until this release.
                V_cc.Ref_dec_hard();
            }
        }
        
        // Function: M_do_other_optimizations
        public virtual void M_do_other_optimizations() {
            // Does nothing when F_Optimizations is blank or the defined names mention $INC.
            // Otherwise it repeats method-level passes, up to 100, until one reports no
            // optimizations. It then runs up to 100 rounds. Each round recomputes what Main and
            // the callbacks reach and reports calls to unsupported functions. If any of R1 to R4
            // is on, it recollects, runs the allowed removal passes and one more method-level
            // pass. The rounds stop once a round changes nothing.
            CNT_M_do_other_optimizations = (CNT_M_do_other_optimizations + 1);
            bool V_incremental = false;
            int V_i = 0;
            int V_j = 0;
            int V_count = 0;
            Ref_obj V_m = C_Fun.NoneObj_C_Fun.hard_link;
            Ref_obj V_cc = C_Type.NoneObj_C_Type.hard_link;
            Ref_obj V_f = C_Fun.NoneObj_C_Fun.hard_link;
            int V_Optimizations_count_save = 0;
            try {
                if (C_String_functions.M_Trim(F_Optimizations).Equals("")) {
                    return;
                }
                // Incremental builds skip the whole optimization stage; "$INCREMENTAL" also
                // contains "$INC".
                V_incremental = F_Defined_name.Contains("$INC");
                V_incremental = (V_incremental || F_Defined_name.Contains("$INCREMENTAL"));
                if (V_incremental) {
                    return;
                }
                // F_Optimizations_count is reset before each pass and read after it, so a pass
                // that counts zero ends the loop.
                for (V_i = 1; (V_i <= 100); V_i = (V_i + 1)) {
                    F_Optimizations_count = 0;
                    M_method_level_optimizations();
                    if (F_Optimizations_count == 0) {
                        break;
                    }
                }
                // V_m is reset to the none function before the rounds begin.
                V_m = C_Fun.NoneObj_C_Fun.hard_link.Obj.Assign_hard(V_m);
                for (V_i = 1; (V_i <= 100); V_i = (V_i + 1)) {
                    // The sets are cleared each round so that the reachability result reflects the
                    // classes and methods left after earlier removals.
                    F_Functions_used.Clear();
                    F_observed.Clear();
                    F_Classes_used.Clear();
                    {
                        Ref_obj tmp_V_cc;
                        tmp_V_cc = F_Current_class;
                        try {
                            // The first class in F_All_classes is searched for Main, with the
                            // current class temporarily set to it and restored right after.
                            F_Current_class = F_All_classes[0].Obj.Assign_hard(F_Current_class);
                            V_m = ((C_Type)(F_All_classes[0].Obj)).M_Search_fun("Main", 5, false).Obj.Assign_hard(V_m);
                        }
                        finally {
                            F_Current_class = tmp_V_cc.Obj.Assign_hard(F_Current_class);
                        }
                    }
                    // An error is reported through M_Error when Main is not found, with the first
                    // class as the current class.
                    if (AL4_system.Is_none(V_m)) {
                        F_Current_class = F_All_classes[0].Obj.Assign_hard(F_Current_class);
                        M_Error("Main function was not found");
                    }
                    V_count = F_All_classes.Count;
                    // Callback methods are seeded first, then everything reachable from Main is
                    // added, and the used-class set is finished last.
                    for (V_j = 0; (V_j < V_count); V_j = (V_j + 1)) {
                        V_cc = F_All_classes[V_j].Obj.Assign_hard(V_cc);
                        M_collect_callback_functions(V_cc);
                    }
                    M_collect_functions_used(V_m);
                    M_finish_collecting_classes_used();
                    V_count = F_Functions_used.Count;
                    for (V_j = 0; (V_j < V_count); V_j = (V_j + 1)) {
                        V_f = F_Functions_used[V_j].Obj.Assign_hard(V_f);
                        // Each reachable function marked UNSUPPORTED is reported. During the
                        // report the current class, the current function and the parser line are
                        // set to that function and its start line. All three are restored
                        // afterwards, even if M_Error throws.
                        if (((C_Fun)(V_f.Obj)).F_Modifiers[C_Fun.E_fun_mod.UNSUPPORTED]) {
                            Ref_obj tmp_V_cc;
                            tmp_V_cc = F_Current_class;
                            try {
                                F_Current_class = ((C_Fun)(V_f.Obj)).M_Class().Obj.Assign_hard(F_Current_class);
                                {
                                    Ref_obj tmp_V_fun;
                                    tmp_V_fun = F_Current_fun;
                                    try {
                                        F_Current_fun = V_f.Obj.Assign_hard(F_Current_fun);
                                        {
                                            int tmp_94_36;
                                            tmp_94_36 = ((C_Parser)(((C_Type)(F_Current_class.Obj)).F_Parse.Obj)).F_Line;
                                            try {
                                                ((C_Parser)(((C_Type)(F_Current_class.Obj.write)).F_Parse.Obj.write)).F_Line = ((C_Fun)(V_f.Obj)).F_Line_start;
                                                M_Error(("Unsupported function is called: " + ((C_Fun)(V_f.Obj)).F_Deprecate));
                                            }
                                            finally {
                                                ((C_Parser)(((C_Type)(F_Current_class.Obj.write)).F_Parse.Obj.write)).F_Line = tmp_94_36;
                                            }
                                        }
                                    }
                                    finally {
                                        F_Current_fun = tmp_V_fun.Obj.Assign_hard(F_Current_fun);
                                    }
                                }
                            }
                            finally {
                                F_Current_class = tmp_V_cc.Obj.Assign_hard(F_Current_class);
                            }
                        }
                    }
                    // With no removal flag on, the method returns after this first round. The
                    // unsupported-function check has still been run once.
                    if (!(M_Should_optimize("R1") || (M_Should_optimize("R2") || (M_Should_optimize("R3") || M_Should_optimize("R4"))))) {
                        return;
                    }
                    // A second, fresh collection is made, and the count is reset so that the
                    // removal passes below are counted for this round.
                    F_Optimizations_count = 0;
                    F_Functions_used.Clear();
                    F_observed.Clear();
                    F_Classes_used.Clear();
                    V_count = F_All_classes.Count;
                    for (V_j = 0; (V_j < V_count); V_j = (V_j + 1)) {
                        V_cc = F_All_classes[V_j].Obj.Assign_hard(V_cc);
                        M_collect_callback_functions(V_cc);
                    }
                    M_collect_functions_used(V_m);
                    M_finish_collecting_classes_used();
                    // Methods with final name "-" in used classes are added only now, after the
                    // walk, which skips them.
                    M_add_native_directives();
                    // When any class comes from a CCC file, no removal pass runs. A warning is
                    // given only if the flag "R" appears literally, because a single-letter flag
                    // is matched only literally.
                    if (!F_Any_class_from_ccc) {
                        // Each removal pass runs only while its own counter is below the limit
                        // written after the flag, for example "R4<2" allows it while F_Count_R4 is
                        // 0 or 1.
                        if (M_Should_optimize("R4") && (F_Count_R4 < M_Maximum_op("R4"))) {
                            M_remove_unused_classes();
                        }
                        if (M_Should_optimize("R1") && (F_Count_R1 < M_Maximum_op("R1"))) {
                            M_remove_unused_static_functions();
                        }
                        if (M_Should_optimize("R2") && (F_Count_R2 < M_Maximum_op("R2"))) {
                            M_remove_unused_native_functions();
                        }
                        if (M_Should_optimize("R3") && (F_Count_R3 < M_Maximum_op("R3"))) {
                            M_remove_unused_final_methods();
                        }
                    } else {
                        if (M_Should_optimize("R")) {
                            M_Warning("While CCC files are used to speed up compiling, some optimizations are not applied even when specified explicitly. Use $CCC=no to stop using CCC" +
                                        " if you need optimiztions working.");
                        }
                    }
                    // The removal passes' count is kept before the method-level pass resets the
                    // counter, so a change in either keeps the rounds going.
                    V_Optimizations_count_save = F_Optimizations_count;
                    F_Optimizations_count = 0;
                    M_method_level_optimizations();
                    if ((F_Optimizations_count + V_Optimizations_count_save) == 0) {
                        break;
                    }
                }
            }
            finally {
                // The three reference holders are released on every exit path, including the early
                // returns.
                V_m.Ref_dec_hard();
                V_cc.Ref_dec_hard();
                V_f.Ref_dec_hard();
            }
        }
        
        // Function: M_add_native_directives
        public virtual void M_add_native_directives() {
            // Adds to F_Functions_used every method of each used class whose F_Final_name is "-",
            // skipping ones already present. M_collect_functions_used returns early for exactly
            // these methods, so this is where they enter the set.
            CNT_M_add_native_directives = (CNT_M_add_native_directives + 1);
            Ref_obj V_c = C_Type.NoneObj_C_Type.hard_link;
            Ref_obj V_f = C_Fun.NoneObj_C_Fun.hard_link;
            try {
                try {
                    {
                        int V_i_from;
                        int V_i_to;
                        int V_i;
                        V_i_from = 0;
                        V_i_to = (F_Classes_used.Count - 1);
                        V_i = V_i_from;
                        for (; (V_i <= V_i_to); V_i = (V_i + 1)) {
                            V_c = F_Classes_used[V_i].Obj.Assign_hard(V_c);
                            {
                                int V_j_from;
                                int V_j_to;
                                int V_j;
                                V_j_from = 0;
                                V_j_to = (((C_Type)(V_c.Obj)).F_Method.Count - 1);
                                V_j = V_j_from;
                                for (; (V_j <= V_j_to); V_j = (V_j + 1)) {
                                    V_f = ((C_Type)(V_c.Obj)).F_Method[V_j].Obj.Assign_hard(V_f);
                                    if (((C_Fun)(V_f.Obj)).F_Final_name.Equals("-") && !F_Functions_used.Contains(V_f)) {
                                        F_Functions_used.Add_obj_hard(V_f);
                                    }
                                }
                            }
                        }
                    }
                }
                catch (System.OutOfMemoryException OutOfMemoryException_V_e) {
                    // The out-of-memory handling matches M_find_class_path: the error is rethrown
                    // when nested, and otherwise the method simply returns.
                    AL4_system.Any_exception(OutOfMemoryException_V_e);
                    if (AL4_system.Recursion_counter > 1) throw;
                    return;
                }
            }
            finally {
                V_c.Ref_dec_hard();
                V_f.Ref_dec_hard();
            }
        }
        
        // Function: M_collect_functions_used
        public virtual void M_collect_functions_used(Ref_obj X_F) {
            // Adds X_F and everything it depends on to the used sets. Each F_Depends entry names a
            // type, optionally followed by a member. The type is collected as a used class, and
            // the member is found and added. X_F then enters F_Functions_used once, together with
            // its overloads and pop method. Its class and the classes from the method are
            // collected, its called and used functions are added, and the classes it creates are
            // recorded.
            CNT_M_collect_functions_used = (CNT_M_collect_functions_used + 1);
            // The depth check comes before the increment and before the try. When it throws, this
            // call's finally does not run, so the counter stays balanced, and the caller's catch
            // handles the exception.
            if (AL4_system.Recursion_counter > 128) throw new TooDeepRecursionException();
            AL4_system.Recursion_counter++;
            string V_indent_save = "";
            string V_nm = "";
            DynAStr V_tp = new DynAStr();
            Ref_obj V_c = C_Type.NoneObj_C_Type.hard_link;
            Ref_obj V_m = C_Fun.NoneObj_C_Fun.hard_link;
            Ref_obj V_mo = C_Fun.NoneObj_C_Fun.hard_link;
            Ref_obj V_call = C_Fun.NoneObj_C_Fun.hard_link;
            Ref_obj V_cnew = C_Type.NoneObj_C_Type.hard_link;
            try {
                try {
                    // A none function, or one with final name "-", is skipped here. Those methods
                    // are added by M_add_native_directives.
                    if (AL4_system.Is_none(X_F) || ((C_Fun)(X_F.Obj)).F_Final_name.Equals("-")) {
                        return;
                    }
                    // F_indent_c is extended with "a  " for the whole call and with "x" while
                    // dependencies are read. Each value is restored in its own finally.
                    V_indent_save = F_indent_c;
                    try {
                        F_indent_c = (F_indent_c + "a  ");
                        {
                            string V_indent_2;
                            int V_j_from;
                            int V_j_to;
                            int V_j;
                            V_indent_2 = F_indent_c;
                            try {
                                F_indent_c = (F_indent_c + "x");
                                V_j_from = 0;
                                V_j_to = (((C_Fun)(X_F.Obj)).F_Depends.Count - 1);
                                V_j = V_j_from;
                                for (; (V_j <= V_j_to); V_j = (V_j + 1)) {
                                    // An entry "X.y" splits into ["X","y"]. "X" is looked up as a
                                    // type from X_F's class, and "y" is looked up only when a
                                    // second part exists.
                                    V_nm = ((C_Fun)(X_F.Obj)).F_Depends[V_j];
                                    V_tp.Clear();
                                    C_String_functions.M_Split(V_tp, V_nm, ".");
                                    V_c = ((C_Type)(((C_Fun)(X_F.Obj)).M_Class().Obj)).M_Find_type(V_tp[0]).Obj.Assign_hard(V_c);
                                    if (!F_Classes_used.Contains(V_c)) {
                                        M_collect_class_type_used(V_c);
                                    }
                                    // The member is looked up with the current class and its
                                    // parser line set to X_F's class and start line. Messages
                                    // raised during the lookup therefore refer to X_F's position.
                                    // Both values are restored afterwards.
                                    if (V_tp.Count > 1) {
                                        Ref_obj tmp_V_cc;
                                        tmp_V_cc = F_Current_class;
                                        try {
                                            F_Current_class = ((C_Fun)(X_F.Obj)).M_Class().Obj.Assign_hard(F_Current_class);
                                            {
                                                int tmp_3103_48;
                                                tmp_3103_48 = ((C_Parser)(((C_Type)(F_Current_class.Obj)).F_Parse.Obj)).F_Line;
                                                try {
                                                    ((C_Parser)(((C_Type)(F_Current_class.Obj.write)).F_Parse.Obj.write)).F_Line = ((C_Fun)(X_F.Obj)).F_Line_start;
                                                    V_m = ((C_Type)(V_c.Obj)).M_Find_fun(V_tp[1], true).Obj.Assign_hard(V_m);
                                                    M_add_called_to_functions_used(V_m);
                                                }
                                                finally {
                                                    ((C_Parser)(((C_Type)(F_Current_class.Obj.write)).F_Parse.Obj.write)).F_Line = tmp_3103_48;
                                                }
                                            }
                                        }
                                        finally {
                                            F_Current_class = tmp_V_cc.Obj.Assign_hard(F_Current_class);
                                        }
                                    }
                                }
                            }
                            finally {
                                F_indent_c = V_indent_2;
                            }
                        }
                        // The containment check lets callers such as M_collect_callback_functions
                        // add X_F themselves and still have its dependencies walked here.
                        if (!F_Functions_used.Contains(X_F)) {
                            F_Functions_used.Add_obj_hard(X_F);
                            {
                                int V_j_from;
                                int V_j_to;
                                int V_j;
                                V_j_from = 0;
                                V_j_to = (((C_Fun)(X_F.Obj)).F_Overloaded_.Count - 1);
                                V_j = V_j_from;
                                for (; (V_j <= V_j_to); V_j = (V_j + 1)) {
                                    V_mo = ((C_Fun)(X_F.Obj)).F_Overloaded_[V_j].Obj.Assign_hard(V_mo);
                                    F_Functions_used.Add_obj_hard(V_mo);
                                }
                            }
                            if (!AL4_system.Is_none(((C_Fun)(X_F.Obj)).F_Pop_method_) 
                                        && !F_Functions_used.Contains(((C_Fun)(X_F.Obj)).F_Pop_method_)) {
                                F_Functions_used.Add_obj_hard(((C_Fun)(X_F.Obj)).F_Pop_method_);
                            }
                        }
                        // X_F's own class is collected even when X_F was already in the set.
                        M_collect_class_type_used(((C_Fun)(X_F.Obj)).M_Class());
                        M_add_classes_from_method(X_F);
                        {
                            int V_j_from;
                            int V_j_to;
                            int V_j;
                            V_j_from = 0;
                            V_j_to = (((C_Fun)(X_F.Obj)).F_Call_functions_.Count - 1);
                            V_j = V_j_from;
                            for (; (V_j <= V_j_to); V_j = (V_j + 1)) {
                                // Called and used functions go through
                                // M_add_called_to_functions_used. That method recurses only into
                                // called functions and uses F_observed to avoid revisiting them.
                                V_call = ((C_Fun)(X_F.Obj)).F_Call_functions_[V_j].Obj.Assign_hard(V_call);
                                M_add_called_to_functions_used(V_call);
                            }
                        }
                        {
                            int V_j_from;
                            int V_j_to;
                            int V_j;
                            V_j_from = 0;
                            V_j_to = (((C_Fun)(X_F.Obj)).F_Use_functions_.Count - 1);
                            V_j = V_j_from;
                            for (; (V_j <= V_j_to); V_j = (V_j + 1)) {
                                V_call = ((C_Fun)(X_F.Obj)).F_Use_functions_[V_j].Obj.Assign_hard(V_call);
                                M_add_called_to_functions_used(V_call);
                            }
                        }
                        {
                            int V_j_from;
                            int V_j_to;
                            int V_j;
                            V_j_from = 0;
                            V_j_to = (((C_Fun)(X_F.Obj)).F_Classes_created_.Count - 1);
                            V_j = V_j_from;
                            for (; (V_j <= V_j_to); V_j = (V_j + 1)) {
                                // Each created class is recorded once in
                                // F_Classes_objects_created.
                                V_cnew = ((C_Fun)(X_F.Obj)).F_Classes_created_[V_j].Obj.Assign_hard(V_cnew);
                                if (!F_Classes_objects_created.Contains(V_cnew)) {
                                    F_Classes_objects_created.Add_obj_hard(V_cnew);
                                }
                            }
                        }
                    }
                    finally {
                        F_indent_c = V_indent_save;
                    }
                }
                catch (System.OutOfMemoryException OutOfMemoryException_V_e) {
                    AL4_system.Any_exception(OutOfMemoryException_V_e);
                    // The catch handles a depth exception thrown by a deeper call. Rethrowing
                    // while still nested unwinds the whole walk; only the outermost level returns
                    // quietly.
                    if (AL4_system.Recursion_counter > 1) throw;
                    return;
                }
                catch (TooDeepRecursionException TooDeepRecursionException_V_e) {
                    AL4_system.Any_exception(TooDeepRecursionException_V_e);
                    if (AL4_system.Recursion_counter > 1) throw;
                    return;
                }
            }
            finally {
                // The decrement pairs with the increment above and runs on every exit after it.
                AL4_system.Recursion_counter--;
                V_tp.Dispose();
                V_c.Ref_dec_hard();
                V_m.Ref_dec_hard();
                V_mo.Ref_dec_hard();
                V_call.Ref_dec_hard();
                V_cnew.Ref_dec_hard();
            }
        }
        
        // Function: M_collect_callback_functions
        public virtual void M_collect_callback_functions(Ref_obj X_C) {
            // Seeds F_Functions_used with the callback methods of class X_C. Static methods are
            // skipped, as are methods that M_is_callback rejects. Each new callback is added with
            // its overloads and pop method and then walked by M_collect_functions_used.
            CNT_M_collect_callback_functions = (CNT_M_collect_callback_functions + 1);
            Ref_obj V_m = C_Fun.NoneObj_C_Fun.hard_link;
            Ref_obj V_mo = C_Fun.NoneObj_C_Fun.hard_link;
            try {
                try {
                    {
                        int V_j_from;
                        int V_j_to;
                        int V_j;
                        V_j_from = 0;
                        V_j_to = (((C_Type)(X_C.Obj)).F_Method.Count - 1);
                        V_j = V_j_from;
                        for (; (V_j <= V_j_to); V_j = (V_j + 1)) {
                            V_m = ((C_Type)(X_C.Obj)).F_Method[V_j].Obj.Assign_hard(V_m);
                            if (((C_Fun)(V_m.Obj)).F_Modifiers[C_Fun.E_fun_mod.STATIC] || !M_is_callback(V_m)) {
                                continue;
                            }
                            if (!F_Functions_used.Contains(V_m)) {
                                // A callback's usage count is raised from 0 to 1. The caller can
                                // be found through a callback mechanism rather than a direct call,
                                // so it still counts as used.
                                if (((C_Fun)(V_m.Obj)).F_Usage_count == 0) {
                                    ((C_Fun)(V_m.Obj.write)).F_Usage_count = 1;
                                }
                                F_Functions_used.Add_obj_hard(V_m);
                                {
                                    int V_k_from;
                                    int V_k_to;
                                    int V_k;
                                    V_k_from = 0;
                                    V_k_to = (((C_Fun)(V_m.Obj)).F_Overloaded_.Count - 1);
                                    V_k = V_k_from;
                                    for (; (V_k <= V_k_to); V_k = (V_k + 1)) {
                                        V_mo = ((C_Fun)(V_m.Obj)).F_Overloaded_[V_k].Obj.Assign_hard(V_mo);
                                        F_Functions_used.Add_obj_hard(V_mo);
                                    }
                                }
                                if (!AL4_system.Is_none(((C_Fun)(V_m.Obj)).F_Pop_method_) 
                                            && !F_Functions_used.Contains(((C_Fun)(V_m.Obj)).F_Pop_method_)) {
                                    F_Functions_used.Add_obj_hard(((C_Fun)(V_m.Obj)).F_Pop_method_);
                                }
                                // The method is already in the set here, so
                                // M_collect_functions_used skips re-adding it but still walks its
                                // dependencies.
                                M_collect_functions_used(V_m);
                            }
                        }
                    }
                }
                catch (System.OutOfMemoryException OutOfMemoryException_V_e) {
                    AL4_system.Any_exception(OutOfMemoryException_V_e);
                    if (AL4_system.Recursion_counter > 1) throw;
                    return;
                }
            }
            finally {
                V_m.Ref_dec_hard();
                V_mo.Ref_dec_hard();
            }
        }
        
        // Function: M_add_called_to_functions_used
        public virtual void M_add_called_to_functions_used(Ref_obj X_F) {
            // Adds X_F to the used functions, walking the functions it calls. On first sight it
            // also adds X_F's overloads and pop method. For a non-static method it adds the
            // matching methods in related classes. X_F's class is marked used. Each called
            // function then contributes its classes and is recursed into once, while used
            // functions contribute only their classes. The depth is bounded by the shared
            // recursion counter.
            CNT_M_add_called_to_functions_used = (CNT_M_add_called_to_functions_used + 1);
            if (AL4_system.Recursion_counter > 128) throw new TooDeepRecursionException();
            AL4_system.Recursion_counter++;
            string V_indent_save = "";
            Ref_obj V_mo = C_Fun.NoneObj_C_Fun.hard_link;
            Ref_obj V_f = C_Fun.NoneObj_C_Fun.hard_link;
            try {
                try {
                    V_indent_save = F_indent_c;
                    try {
                        // F_indent_c and F_level_add are raised for the duration of this call and
                        // restored in finally blocks.
                        F_indent_c = (F_indent_c + "b  ");
                        {
                            int V_level_save;
                            V_level_save = F_level_add;
                            try {
                                F_level_add = (F_level_add + 1);
                                if (!F_Functions_used.Contains(X_F)) {
                                    F_Functions_used.Add_obj_hard(X_F);
                                    {
                                        int V_i_from;
                                        int V_i_to;
                                        int V_i;
                                        V_i_from = 0;
                                        V_i_to = (((C_Fun)(X_F.Obj)).F_Overloaded_.Count - 1);
                                        V_i = V_i_from;
                                        for (; (V_i <= V_i_to); V_i = (V_i + 1)) {
                                            V_mo = ((C_Fun)(X_F.Obj)).F_Overloaded_[V_i].Obj.Assign_hard(V_mo);
                                            F_Functions_used.Add_obj_hard(V_mo);
                                        }
                                    }
                                    if (!AL4_system.Is_none(((C_Fun)(X_F.Obj)).F_Pop_method_) 
                                                && !F_Functions_used.Contains(((C_Fun)(X_F.Obj)).F_Pop_method_)) {
                                        F_Functions_used.Add_obj_hard(((C_Fun)(X_F.Obj)).F_Pop_method_);
                                    }
                                    // Only non-static methods pull in matching methods from
                                    // ancestor and descendant classes.
                                    if (!((C_Fun)(X_F.Obj)).F_Modifiers[C_Fun.E_fun_mod.STATIC]) {
                                        M_add_all_ancestors_and_descendants_of_method(X_F);
                                    }
                                }
                                if (!F_Classes_used.Contains(((C_Fun)(X_F.Obj)).M_Class())) {
                                    F_Classes_used.Add_obj_hard(((C_Fun)(X_F.Obj)).M_Class());
                                }
                                {
                                    int V_i_from;
                                    int V_i_to;
                                    int V_i;
                                    V_i_from = 0;
                                    V_i_to = (((C_Fun)(X_F.Obj)).F_Call_functions_.Count - 1);
                                    V_i = V_i_from;
                                    for (; (V_i <= V_i_to); V_i = (V_i + 1)) {
                                        V_f = ((C_Fun)(X_F.Obj)).F_Call_functions_[V_i].Obj.Assign_hard(V_f);
                                        M_add_classes_from_method(V_f);
                                        // F_observed stops cycles. Suppose A calls B and B calls
                                        // A. A marks B and recurses into it, B marks A and
                                        // recurses into A, and that inner A finds B already
                                        // observed and stops. F_observed is shared across the
                                        // whole walk and cleared only at the start of each round.
                                        if (!F_observed.Contains(V_f)) {
                                            F_observed.Add_obj_hard(V_f);
                                            M_add_called_to_functions_used(V_f);
                                        }
                                    }
                                }
                                {
                                    int V_i_from;
                                    int V_i_to;
                                    int V_i;
                                    V_i_from = 0;
                                    V_i_to = (((C_Fun)(X_F.Obj)).F_Use_functions_.Count - 1);
                                    V_i = V_i_from;
                                    for (; (V_i <= V_i_to); V_i = (V_i + 1)) {
                                        V_f = ((C_Fun)(X_F.Obj)).F_Use_functions_[V_i].Obj.Assign_hard(V_f);
                                        // Used functions are not recursed into here; only their
                                        // classes are collected.
                                        M_add_classes_from_method(V_f);
                                    }
                                }
                            }
                            finally {
                                F_level_add = V_level_save;
                            }
                        }
                    }
                    finally {
                        F_indent_c = V_indent_save;
                    }
                }
                catch (System.OutOfMemoryException OutOfMemoryException_V_e) {
                    AL4_system.Any_exception(OutOfMemoryException_V_e);
                    if (AL4_system.Recursion_counter > 1) throw;
                    return;
                }
                catch (TooDeepRecursionException TooDeepRecursionException_V_e) {
                    AL4_system.Any_exception(TooDeepRecursionException_V_e);
                    if (AL4_system.Recursion_counter > 1) throw;
                    // Same pattern as in M_collect_functions_used: a depth exception propagates
                    // while nested and is swallowed at the outermost level.
                    return;
                }
            }
            finally {
                AL4_system.Recursion_counter--;
                V_mo.Ref_dec_hard();
                V_f.Ref_dec_hard();
            }
        }
        
        // Function: M_add_all_ancestors_and_descendants_of_method
        public virtual void M_add_all_ancestors_and_descendants_of_method(Ref_obj X_F) {
            // Visits every class and compares it with X_F's class. When V_cc.M_Is_descend holds
            // for X_F's class, the matching method is taken from V_cc through
            // M_add_descending_method. Otherwise, when the reverse test holds, it goes through
            // M_add_ancesting_method. A class for which neither test holds is ignored.
            CNT_M_add_all_ancestors_and_descendants_of_method = (CNT_M_add_all_ancestors_and_descendants_of_method + 1);
            Ref_obj V_cc = C_Type.NoneObj_C_Type.hard_link;
            try {
                {
                    int V_i_from;
                    int V_i_to;
                    int V_i;
                    V_i_from = 0;
                    V_i_to = (F_All_classes.Count - 1);
                    V_i = V_i_from;
                    for (; (V_i <= V_i_to); V_i = (V_i + 1)) {
                        V_cc = F_All_classes[V_i].Obj.Assign_hard(V_cc);
                        if (((C_Type)(V_cc.Obj)).M_Is_descend(((C_Fun)(X_F.Obj)).M_Class(), hard_link)) {
                            M_add_descending_method(X_F, V_cc);
                        } else {
                            if (((C_Type)(((C_Fun)(X_F.Obj)).M_Class().Obj)).M_Is_descend(V_cc, hard_link)) {
                                M_add_ancesting_method(X_F, V_cc);
                            }
                        }
                    }
                }
            }
            finally {
                V_cc.Ref_dec_hard();
            }
        }
        
        // Function: M_add_descending_method
        public virtual void M_add_descending_method(Ref_obj X_F, Ref_obj X_C) {
            // Looks in class X_C for the first method whose first name equals X_F's first name.
            // That method is collected if it is not yet used. The search then stops, so only the
            // first method with a matching first name is considered.
            CNT_M_add_descending_method = (CNT_M_add_descending_method + 1);
            Ref_obj V_m = C_Fun.NoneObj_C_Fun.hard_link;
            try {
                {
                    int V_i_from;
                    int V_i_to;
                    int V_i;
                    V_i_from = 0;
                    V_i_to = (((C_Type)(X_C.Obj)).F_Method.Count - 1);
                    V_i = V_i_from;
                    for (; (V_i <= V_i_to); V_i = (V_i + 1)) {
                        V_m = ((C_Type)(X_C.Obj)).F_Method[V_i].Obj.Assign_hard(V_m);
                        if (((C_Fun)(V_m.Obj)).F_Names[0].Equals(((C_Fun)(X_F.Obj)).F_Names[0])) {
                            if (!F_Functions_used.Contains(V_m)) {
                                // Collecting here, rather than only adding, also walks the
                                // matching method's own dependencies and calls.
                                M_collect_functions_used(V_m);
                            }
                            return;
                        }
                    }
                }
            }
            finally {
                V_m.Ref_dec_hard();
            }
        }
    }
}
