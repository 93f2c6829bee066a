/*
 * Reads the headers of OVERRIDE methods, constructors, destructors and tests while precompiling a
 * class. It builds C_Fun and C_Var objects from the shared parser F_Parse and registers them in
 * this type's F_Method or F_Test lists. For overrides, constructors and destructors it walks the
 * F_Base_ chain to find the matching ancestor function. Each entry point then records F_Pos_start
 * and lets M_skip_to_end_of_fun set F_Line_end, so only the header is parsed here. The helper
 * methods check names for duplicates and parse array brackets in parameter declarations.
 */
using System;
using AL4;

namespace AL4_project
{
    public partial class C_Type : AL4_object
    {
        /// <summary>
        /// Parses an OVERRIDE header: name and aliases, then parameters, result and modifiers, each
        /// of which must mirror the ancestor function it overrides. The new C_Fun is owned by this
        /// type and added to F_Method before the ancestor search, so the duplicate scan below sees
        /// it and has to skip it.
        /// </summary>
        public virtual void M_precompile_override()
        {
            // Only increments the per-method call counter; the empty branch does nothing.
            if ((CNT_M_precompile_override++) == 0) {}
            // Set when FUNCTION or FUN follows OVERRIDE; it only drives the warning below and does
            // not make the method static.
            bool va_is_static = false;
            string va_n = "";
            int va_i = 0;
            Ref_obj va_method = C_Fun.NoneObj_C_Fun.hard_link;
            Ref_obj va_ancest = NoneObj_C_Type.hard_link;
            int va_j = 0;
            Ref_obj va_m = C_Fun.NoneObj_C_Fun.hard_link;
            DynAStr va_all = new DynAStr();
            Ref_obj va_param = C_Var.NoneObj_C_Var.hard_link;
            Ref_obj va_new_param = C_Var.NoneObj_C_Var.hard_link;
            string va_pref = "";
            try {
                // The longer FUNCTION is tested before FUN, so whichever spelling is written gets
                // consumed.
                if (((C_Parser)(F_Parse.Obj)).M_Symbol("FUNCTION")) {
                    va_is_static = true;
                } else if (((C_Parser)(F_Parse.Obj)).M_Symbol("FUN")) {
                    va_is_static = true;
                }
                if (va_is_static) {
                    ((C_Parser)(F_Parse.Obj)).M_Warn("Ambiguous symbol FUN|CTION after OVERRIDE");
                }
                // The first identifier is the name that is searched for in ancestors and stored as
                // F_A_Name_0 and F_Names[0].
                va_n = ((C_Parser)(F_Parse.Obj)).M_Ident();
                // Alias names joined by "|" or "||" are read and discarded. The counter only
                // bounds the loop to M_Last()+1 rounds; it stops at the first token that is not a
                // separator.
                for (va_i = 0; (va_i <= ((C_Parser)(F_Parse.Obj)).M_Last()); va_i++) {
                    if ((((C_Parser)(F_Parse.Obj)).M_Symbol("||") || ((C_Parser)(F_Parse.Obj)).M_Symbol("|"))) {
                        ((C_Parser)(F_Parse.Obj)).M_Ident();
                    } else {
                        break;
                    }
                }
                // The header line is captured before parameters are scanned, so F_Line_start
                // points at the OVERRIDE line even for multi-line headers.
                va_method = C_Fun.New().Obj.Assign_hard(va_method);
                (va_method.Obj).Owned_by(hard_link);
                ((C_Fun)(va_method.Obj.write)).F_Parse = (F_Parse.Obj).Assign_hard((((C_Fun)(va_method.Obj.write)).F_Parse));
                ((C_Fun)(va_method.Obj.write)).F_Line_start = ((C_Parser)(F_Parse.Obj)).F_Line;
                ((C_Fun)(va_method.Obj.write)).F_A_Name_0 = va_n;
                ((C_Fun)(va_method.Obj.write)).F_Names.Add(va_n);
                ((C_Fun)(va_method.Obj)).M__Construct();
                F_Method.Add_obj_hard(va_method);
                // Walks up the base chain starting from the direct base, capped at 1001 levels.
                // The first ancestor whose M_Find_fun returns a function wins, and that function
                // is flagged F_Overridden.
                va_ancest = (F_Base_.Obj).Assign_hard(va_ancest);
                for (va_j = 0; (va_j <= 1000); va_j++) {
                    // Reached when the chain ends with no match; the error includes va_j, the
                    // number of ancestors already checked.
                    if (AL4_system.Is_none(va_ancest)) {
                        ((C_Parser)(F_Parse.Obj)).M_Err((("Method " + va_n) + (" was not found in ancestor classes, x = " + AL4_system.Str(va_j))));
                        break;
                    }
                    ((C_Fun)(va_method.Obj.write)).F_Ancestor_ = (((C_Type)(va_ancest.Obj)).M_Find_fun(va_n,true)).Obj.Assign_weak((((C_Fun)(va_method.Obj.write)).F_Ancestor_));
                    if (!(AL4_system.Is_none((((C_Fun)(va_method.Obj))).F_Ancestor_))) {
                        ((C_Fun)(((C_Fun)(va_method.Obj.write)).F_Ancestor_.Obj.write)).F_Overridden = true;
                        break;
                    }
                    // Steps to the next base; if this base has none, the next round reports the
                    // error above.
                    va_ancest = ((C_Type)(va_ancest.Obj)).F_Base_.Obj.Assign_hard(va_ancest);
                }
                // Two overrides in one class that resolve to the same ancestor function are
                // reported, using the line of the earlier one. The method just added is skipped by
                // reference.
                for (int iNAll=F_Method.Count,i=0; i<iNAll; ++i) {
                    va_m = (F_Method[i].Obj).Assign_hard(va_m);
                    if ((va_m==va_method)) {
                        continue;
                    };
                    if ((((C_Fun)(va_m.Obj)).F_Ancestor_==((C_Fun)(va_method.Obj)).F_Ancestor_)) {
                        ((C_Parser)(F_Parse.Obj)).M_Err((("Duplicated OVERRIDE for method (already defined at line " + AL4_system.Str(((C_Fun)(va_m.Obj)).F_Line_start)) + ")"));
                    }
                }
                // Overriding an ancestor marked UNCOOKED is only a warning; parsing goes on.
                if (((C_Fun)(((C_Fun)(va_method.Obj)).F_Ancestor_.Obj)).F_Modifiers[C_Fun.E_fun_mod.UNCOOKED]) {
                    ((C_Parser)(F_Parse.Obj)).M_Warn((("Overriding function " + ((C_Fun)(((C_Fun)(va_method.Obj)).F_Ancestor_.Obj)).F_Names[0]) + " which is probably not yet supported (marked UNCOOKED)"));
                }
                // A parameter list is required only when the ancestor has parameters. Its length,
                // order and array shapes are taken from the ancestor, while the types and names
                // are read from source.
                if (((C_Fun)(((C_Fun)(va_method.Obj)).F_Ancestor_.Obj)).F_Param.Count > 0) {
                    ((C_Parser)(F_Parse.Obj)).M_Wait("(");
                    // Collects every name of every parameter so that a name repeated across
                    // parameters is reported by M_check_names_uniq.
                    va_all.Clear();
                    for (int iNAll=((C_Fun)(((C_Fun)(va_method.Obj)).F_Ancestor_.Obj)).F_Param.Count,i=0; i<iNAll; ++i) {
                        va_param = (((C_Fun)(((C_Fun)(va_method.Obj)).F_Ancestor_.Obj)).F_Param[i].Obj).Assign_hard(va_param);
                        va_new_param = C_Var.New().Obj.Assign_hard(va_new_param);
                        // Gives up one hard count right after creation; the object is then kept by
                        // F_Param's Add_obj_hard, and the finally block releases the local hold.
                        va_new_param.Ref_dec_hard();
                        ((C_Var)(va_new_param.Obj.write)).F_In_fun_ = (va_method.Obj).Assign_weak((((C_Var)(va_new_param.Obj.write)).F_In_fun_));
                        ((C_Var)(va_new_param.Obj.write)).F_Line = ((C_Parser)(F_Parse.Obj)).F_Line;
                        ((C_Var)(va_new_param.Obj.write)).F_Type_n = ((C_Parser)(F_Parse.Obj)).M_Scan_type();
                        ((C_Var)(va_new_param.Obj.write)).F_Is_param = true;
                        ((C_Var)(va_new_param.Obj)).M__Construct();
                        ((C_Fun)(va_method.Obj)).F_Param.Add_obj_hard(va_new_param);
                        ((C_Parser)(F_Parse.Obj)).M_Scan_names((((C_Var)(va_new_param.Obj)).F_Names), "");
                        ((C_Parser)(F_Parse.Obj)).M_Check_names((((C_Var)(va_new_param.Obj)).F_Names));
                        ((C_Parser)(F_Parse.Obj)).M_Check_reserved((((C_Var)(va_new_param.Obj)).F_Names));
                        // Only the first letter of each name is compared, ignoring case. Ancestor
                        // "Count" with override "cnt" passes; "Size" fails, and the message shows
                        // "ancestor name <-- new name".
                        if (!((((C_String_functions.M_Upper((AL4_system.Single_symbol(((C_Var)(va_new_param.Obj)).F_Names[0],0)))) == (C_String_functions.M_Upper((AL4_system.Single_symbol(((C_Var)(va_param.Obj)).F_Names[0],0))))) ))) {
                            va_pref = "Name of parameter must start from the same letter as name of a correspondent parameter of a function which is override";
                            va_pref = ((va_pref + ": ") + ((C_Var)(va_param.Obj)).M_Whole_name());
                            va_pref = ((va_pref + " <-- ") + ((C_Var)(va_new_param.Obj)).M_Whole_name());
                            ((C_Parser)(F_Parse.Obj)).M_Err(va_pref);
                        }
                        // Appends the names to va_all, so a later parameter reusing one of them
                        // gets "Duplicating name".
                        M_check_names_uniq((((C_Var)(va_new_param.Obj)).F_Names),va_all,true);
                        // The array flag and fixed flag are copied from the ancestor rather than
                        // parsed. M_wait_for_array then only checks that the bracket syntax
                        // matches.
                        if (((C_Var)(va_param.Obj)).F_Is_array) {
                            ((C_Var)(va_new_param.Obj.write)).F_Is_array = true;
                            ((C_Var)(va_new_param.Obj.write)).F_Is_fixed = (((C_Var)(va_param.Obj)).F_Is_fixed);
                            M_wait_for_array(va_param,va_new_param);
                        }
                        // A comma is required after every parameter except the ancestor's last.
                        // With three ancestor parameters, commas are expected after the first and
                        // second only.
                        if ((va_param!=((C_Fun)(((C_Fun)(va_method.Obj)).F_Ancestor_.Obj)).F_Param[((C_Fun)(((C_Fun)(va_method.Obj)).F_Ancestor_.Obj)).F_Param.Count-1])) {
                            ((C_Parser)(F_Parse.Obj)).M_Wait(",");
                        }
                    }
                    ((C_Parser)(F_Parse.Obj)).M_Wait(")");
                }
                // The result must match the ancestor: "==>" and a type are required if the
                // ancestor returns a result, and rejected if it does not. The result variable is
                // always named RESULT.
                if ((!(AL4_system.Is_none((((C_Fun)(((C_Fun)(va_method.Obj)).F_Ancestor_.Obj))).F_Result)))) {
                    ((C_Parser)(F_Parse.Obj)).M_Wait("==>");
                    ((C_Fun)(va_method.Obj.write)).F_Result = C_Var.New().Obj.Assign_hard((((C_Fun)(va_method.Obj.write)).F_Result));
                    ((C_Fun)(va_method.Obj)).F_Result.Obj.Owned_by(va_method);
                    ((C_Var)(((C_Fun)(va_method.Obj.write)).F_Result.Obj.write)).F_In_fun_ = (va_method.Obj).Assign_weak((((C_Var)(((C_Fun)(va_method.Obj.write)).F_Result.Obj.write)).F_In_fun_));
                    ((C_Var)(((C_Fun)(va_method.Obj.write)).F_Result.Obj.write)).F_Type_n = ((C_Parser)(F_Parse.Obj)).M_Scan_type();
                    ((C_Var)(((C_Fun)(va_method.Obj.write)).F_Result.Obj.write)).F_Names.Add("RESULT");
                    ((C_Var)(((C_Fun)(va_method.Obj.write)).F_Result.Obj.write)).F_Is_param = true;
                    ((C_Var)(((C_Fun)(va_method.Obj.write)).F_Result.Obj.write)).F_Line = ((C_Parser)(F_Parse.Obj)).F_Line;
                    ((C_Var)(((C_Fun)(va_method.Obj)).F_Result.Obj)).M__Construct();
                    ((C_Var)(((C_Fun)(va_method.Obj)).F_Result.Obj)).M_Set_final_name("RESULT");
                } else if (((C_Parser)(F_Parse.Obj)).M_Symbol("==>")) {
                    ((C_Parser)(F_Parse.Obj)).M_Err("Ancestor method does not return a result");
                }
                // Reads ", modifier" pairs until no comma follows. Starting from F_Pos only bounds
                // the number of rounds.
                for (va_j = ((C_Parser)(F_Parse.Obj)).F_Pos; (va_j <= ((C_Parser)(F_Parse.Obj)).M_Last()); va_j++) {
                    if (((C_Parser)(F_Parse.Obj)).M_Symbol(",")) {
                        ((C_Fun)(va_method.Obj)).M_Handle_modifier();
                    } else {
                        break;
                    }
                }
                // When the ancestor is marked NEW, the override must also carry NEW. An override
                // may add NEW on its own.
                if ((((((C_Fun)(((C_Fun)(va_method.Obj)).F_Ancestor_.Obj))).F_Modifiers[C_Fun.E_fun_mod.NEW])) && !((((C_Fun)(va_method.Obj))).F_Modifiers[C_Fun.E_fun_mod.NEW])) {
                    ((C_Parser)(F_Parse.Obj)).M_Err("Overriding method with the NEW attribute must also be marked as NEW object creating");
                }
                // NATIVE is rejected on any override, because only static functions may use it.
                if (((C_Fun)(va_method.Obj)).F_Modifiers[C_Fun.E_fun_mod.NATIVE]) {
                    ((C_Parser)(F_Parse.Obj)).M_Err("Only static functions allowed to be NATIVE");
                }
                // Lets the ":" that opens the body sit on the next line.
                if (((C_Parser)(F_Parse.Obj)).M_End_of_line()) {
                    ((C_Parser)(F_Parse.Obj)).M_Fin();
                }
                ((C_Parser)(F_Parse.Obj)).M_Wait(":");
                ((C_Fun)(va_method.Obj.write)).F_Pos_start = ((C_Parser)(F_Parse.Obj)).F_Pos;
                ((C_Fun)(va_method.Obj.write)).F_Line_end = M_skip_to_end_of_fun(va_method);
            } catch (OutOfMemoryException e101) { AL4_system.Any_exception(e101); if (AL4_system.Recursion_counter > 1) throw; return;
            } finally {
                // Releases the local hard holds taken with Assign_hard. The method object stays
                // alive through F_Method.
                va_method.Ref_dec_hard();
                va_ancest.Ref_dec_hard();
                va_m.Ref_dec_hard();
                va_all.Dispose();
                va_param.Ref_dec_hard();
                va_new_param.Ref_dec_hard();
            }
        }

        /// <summary>
        /// Checks the bracket part of an overriding array parameter against the ancestor parameter
        /// X_P; X_P2 only receives a size type. A non-fixed ancestor needs "[]". A fixed one needs
        /// "[*]", or "[" + type + "]" when the ancestor size name starts with "{".
        /// </summary>
        public virtual void M_wait_for_array(Ref_obj X_P, Ref_obj X_P2)
        {
            // Only increments the call counter.
            if ((CNT_M_wait_for_array++) == 0) {}
            ((C_Parser)(F_Parse.Obj)).M_Wait("[");
            // For a non-fixed ancestor nothing is expected between the brackets.
            if (((C_Var)(X_P.Obj)).F_Is_fixed) {
                // A size name starting with "{" is scanned as a type into the new parameter. Any
                // other fixed size must be written as "*".
                if ((AL4_system.Single_symbol((((C_Var)(X_P.Obj)).F_Size_n),0)=="{")) {
                    ((C_Var)(X_P2.Obj.write)).F_Size_n = ((C_Parser)(F_Parse.Obj)).M_Scan_type();
                } else {
                    ((C_Parser)(F_Parse.Obj)).M_Wait("*");
                }
            }
            ((C_Parser)(F_Parse.Obj)).M_Wait("]");
        }

        /// <summary>
        /// Checks each name in X_N against the set X_A and reports any that are already present.
        /// When X_Append is true the names are also added to X_A, so a repeat inside X_N itself,
        /// such as ["A","A"], is caught too. When false, X_A is left unchanged.
        /// </summary>
        public virtual void M_check_names_uniq(DynAStr X_N, DynAStr X_A, bool X_Append)
        {
            // Only increments the call counter.
            if ((CNT_M_check_names_uniq++) == 0) {}
            string va_name = "";
            try {
                for (int iNAll=X_N.Count,i=0; i<iNAll; ++i) {
                    va_name = X_N[i];
                    // The wording depends on the mode: "Duplicating name" when building a set,
                    // "Name is already in use" when only checking against one.
                    if (X_A.Contains(va_name)) {
                        if (X_Append) {
                            M_err("Duplicating name: " + va_name);
                        } else {
                            M_err("Name is already in use: " + va_name);
                        }
                    }
                    if (X_Append) {
                        X_A.Add(va_name);
                    }
                }
            } catch (OutOfMemoryException e101) { AL4_system.Any_exception(e101); if (AL4_system.Recursion_counter > 1) throw; return;
            } finally {
            }
        }

        /// <summary>
        /// Static parser for an optional array suffix on a declared parameter; nothing happens
        /// unless "[" is present. "[*]" makes a fixed array. "[{...}]" is parsed but reported as
        /// not allowed. Any other character leaves the parameter as a plain array, and the closing
        /// "]" is still required.
        /// </summary>
        public static void M_handle_array_param(Ref_obj X_P, Ref_obj X_Parse)
        {
            // Only increments the call counter.
            if ((CNT_M_handle_array_param++) == 0) {}
            if (((C_Parser)(X_Parse.Obj)).M_Symbol("[")) {
                ((C_Var)(X_P.Obj.write)).F_Is_array = true;
                // The character is only peeked here; the "*" case skips it explicitly afterwards,
                // and the "{" case scans it as part of a type.
                string va_next = ((C_Parser)(X_Parse.Obj)).M_Next_char();
                switch (va_next) {
                    case "*":
                        ((C_Var)(X_P.Obj.write)).F_Is_fixed = true;
                        ((C_Parser)(X_Parse.Obj)).M_Skip_char();
                        break;
                    // The size type is still stored after the error, so the parameter stays fully
                    // formed.
                    case "{":
                        ((C_Var)(X_P.Obj.write)).F_Is_fixed = true;
                        ((C_Var)(X_P.Obj.write)).F_Size_n = ((C_Parser)(X_Parse.Obj)).M_Scan_type();
                        ((C_Parser)(X_Parse.Obj)).M_Err("It is not allowed to use as parameters arrays which size is ENUMERATION-based");
                        break;
                }
                ((C_Parser)(X_Parse.Obj)).M_Wait("]");
            }
        }

        /// <summary>
        /// Starts a CONSTRUCTION block. An existing constructor with F_Line_start of -1 and an
        /// empty F_Block is removed from F_Method and cleared, so that source code can supply a
        /// real one. Any other existing constructor is reported as a duplicate.
        /// </summary>
        public virtual void M_precompile_construct()
        {
            // Only increments the call counter.
            if ((CNT_M_precompile_construct++) == 0) {}
            if ((((!((AL4_system.Is_none(F_Construct) ))) && ((((C_Fun)(F_Construct.Obj))).F_Line_start == (- 1)))) && ((C_Fun)(F_Construct.Obj)).F_Block.Count == 0) {
                F_Method.Remove(F_Construct);
                F_Construct = (C_Fun.NoneObj_C_Fun.hard_link.Obj).Assign_hard(F_Construct);
            }
            if ((!(AL4_system.Is_none(F_Construct)))) {
                M_err("Duplicating CONSTRUCTION");
            }
            // After this call F_Construct must be set, because the next line writes through it.
            M_Provide_construct();
            ((C_Fun)(F_Construct.Obj.write)).F_Line_start = ((C_Parser)(F_Parse.Obj)).F_Line;
            M_handle_constr_destr(F_Construct);
        }

        /// <summary>
        /// Starts a DESTRUCTION block. A duplicate is reported, but a new destructor is still
        /// created and replaces F_Destruct.
        /// </summary>
        public virtual void M_precompile_destruct()
        {
            // Only increments the call counter.
            if ((CNT_M_precompile_destruct++) == 0) {}
            try {
                if ((!(AL4_system.Is_none(F_Destruct)))) {
                    M_err("Duplicating DESTRUCTION");
                }
                F_Destruct = C_Fun.New().Obj.Assign_hard(F_Destruct);
                // Balances the extra hard count from creation; the object is then held by
                // F_Destruct and F_Method.
                F_Destruct.Ref_dec_hard();
                ((C_Fun)(F_Destruct.Obj.write)).F_Parse = (F_Parse.Obj).Assign_hard((((C_Fun)(F_Destruct.Obj.write)).F_Parse));
                ((C_Fun)(F_Destruct.Obj.write)).F_Line_start = ((C_Parser)(F_Parse.Obj)).F_Line;
                ((C_Fun)(F_Destruct.Obj.write)).F_Names.Add("_Destruct");
                ((C_Fun)(F_Destruct.Obj.write)).F_Final_name = "DESTRUCT";
                ((C_Fun)(F_Destruct.Obj.write)).F_A_Name_0 = "DESTRUCT";
                ((C_Fun)(F_Destruct.Obj)).M__Construct();
                F_Method.Add_obj_hard(F_Destruct);
                // Added to F_Method before the shared handler runs, which reads ":" and links the
                // ancestor destructor.
                M_handle_constr_destr(F_Destruct);
            } catch (OutOfMemoryException e101) { AL4_system.Any_exception(e101); if (AL4_system.Recursion_counter > 1) throw; return;
            } finally {
            }
        }

        /// <summary>
        /// Shared tail for constructors and destructors. It expects ":", records where the body
        /// starts, and links X_F to the nearest base-class function with the same first name. It
        /// then skips to the end of the body.
        /// </summary>
        public virtual void M_handle_constr_destr(Ref_obj X_F)
        {
            // Only increments the call counter.
            if ((CNT_M_handle_constr_destr++) == 0) {}
            Ref_obj va_a = NoneObj_C_Type.hard_link;
            int i = 0;
            try {
                ((C_Parser)(F_Parse.Obj)).M_Wait(":");
                ((C_Fun)(X_F.Obj.write)).F_Pos_start = ((C_Parser)(F_Parse.Obj)).F_Pos;
                va_a = (F_Base_.Obj).Assign_hard(va_a);
                // Searches at most 1001 levels of bases. Finding no ancestor is not an error, so
                // the loop simply ends.
                for (i = 0; (i <= 1000); i++) {
                    if (AL4_system.Is_none(va_a)) {
                        break;
                    }
                    {
                        // Compiler errors are muted during M_Search_fun so a missing ancestor
                        // stays silent. The previous flag is restored in finally, even if the
                        // search throws.
                        bool E_handle_constr_destr_13 = ((((C_Compiler)(M_comp().Obj))).F_Suppress_err);
                        try {
                            ((C_Compiler)(M_comp().Obj.write)).F_Suppress_err = true;
                            ((C_Fun)(X_F.Obj.write)).F_Ancestor_ = (((C_Type)(va_a.Obj)).M_Search_fun((((C_Fun)(X_F.Obj))).F_Names[0],4/*exact name, no imports*/,false)).Obj.Assign_weak((((C_Fun)(X_F.Obj.write)).F_Ancestor_));
                        } finally {
                            ((C_Compiler)(M_comp().Obj.write)).F_Suppress_err = E_handle_constr_destr_13;
                        }
                    }
                    // The nearest match wins; higher bases are not searched.
                    if (!(AL4_system.Is_none(((C_Fun)(X_F.Obj)).F_Ancestor_))) {
                        break;
                    }
                    va_a = ((C_Type)(va_a.Obj)).F_Base_.Obj.Assign_hard(va_a);
                }
                ((C_Fun)(X_F.Obj.write)).F_Line_end = M_skip_to_end_of_fun(X_F);
            } finally {
                va_a.Ref_dec_hard();
            }
        }

        /// <summary>
        /// Parses a TEST header into a static C_Fun stored in F_Test, not F_Method. Its display
        /// name is "TEST " followed by the first scanned name. It accepts optional parameters, an
        /// optional result and an optional ", OPERATORS" clause before the ":".
        /// </summary>
        public virtual void M_precompile_test()
        {
            // Only increments the call counter.
            if ((CNT_M_precompile_test++) == 0) {}
            Ref_obj va_f = C_Fun.NoneObj_C_Fun.hard_link;
            DynAStr va_all = new DynAStr();
            int va_i = 0;
            Ref_obj va_param = C_Var.NoneObj_C_Var.hard_link;
            try {
                va_f = C_Fun.New().Obj.Assign_hard(va_f);
                // Balances the creation count; the test is then held by F_Test after Add_obj_hard.
                va_f.Ref_dec_hard();
                ((C_Fun)(va_f.Obj.write)).F_Parse = (F_Parse.Obj).Assign_hard((((C_Fun)(va_f.Obj.write)).F_Parse));
                ((C_Fun)(va_f.Obj.write)).F_Modifiers[C_Fun.E_fun_mod.STATIC] = true;
                ((C_Fun)(va_f.Obj.write)).F_Is_test = true;
                ((C_Fun)(va_f.Obj.write)).F_Line_start = ((C_Parser)(F_Parse.Obj)).F_Line;
                ((C_Fun)(va_f.Obj.write)).F_Header_line = ((C_Parser)(F_Parse.Obj)).F_Line;
                ((C_Fun)(va_f.Obj.write)).F_Is_test = true;
                ((C_Fun)(va_f.Obj.write)).F_A_Name_0 = "TEST ";
                ((C_Fun)(va_f.Obj)).M__Construct();
                // Registered before its names are scanned, so the F_Names read below are filled in
                // place on the stored object.
                F_Test.Add_obj_hard(va_f);
                ((C_Parser)(F_Parse.Obj)).M_Scan_names((((C_Fun)(va_f.Obj)).F_Names), "");
                ((C_Fun)(va_f.Obj.write)).F_A_Name_0 = (((C_Fun)(va_f.Obj.write)).F_A_Name_0) + ((((C_Fun)(va_f.Obj))).F_Names[0]);
                // Test names go into the class-wide field and function name set, so a test cannot
                // reuse a field or function name.
                M_check_names_uniq((((C_Fun)(va_f.Obj)).F_Names),F_all_field_fun,true);
                ((C_Parser)(F_Parse.Obj)).M_Check_reserved((((C_Fun)(va_f.Obj)).F_Names));
                if (((C_Parser)(F_Parse.Obj)).M_Symbol("(")) {
                    va_all.Clear();
                    // Unlike an override, the parameter list is open-ended: it reads parameters
                    // until no comma follows. F_Pos up to M_Last() only caps the number of rounds.
                    for (va_i = ((C_Parser)(F_Parse.Obj)).F_Pos; (va_i <= ((C_Parser)(F_Parse.Obj)).M_Last()); va_i++) {
                        va_param = C_Var.New().Obj.Assign_hard(va_param);
                        va_param.Ref_dec_hard();
                        ((C_Var)(va_param.Obj.write)).F_Line = ((C_Parser)(F_Parse.Obj)).F_Line;
                        ((C_Var)(va_param.Obj.write)).F_Is_param = true;
                        ((C_Var)(va_param.Obj.write)).F_Type_n = ((C_Parser)(F_Parse.Obj)).M_Scan_type();
                        ((C_Var)(va_param.Obj.write)).F_In_fun_ = (va_f.Obj).Assign_weak((((C_Var)(va_param.Obj.write)).F_In_fun_));
                        ((C_Var)(va_param.Obj)).M__Construct();
                        ((C_Fun)(va_f.Obj)).F_Param.Add_obj_hard(va_param);
                        ((C_Parser)(F_Parse.Obj)).M_Scan_names((((C_Var)(va_param.Obj)).F_Names), "");
                        ((C_Parser)(F_Parse.Obj)).M_Check_names((((C_Var)(va_param.Obj)).F_Names));
                        ((C_Parser)(F_Parse.Obj)).M_Check_reserved((((C_Var)(va_param.Obj)).F_Names));
                        // A first character that lowercasing leaves unchanged, such as "x" or "_",
                        // triggers the warning unless M_Any_case allows it. "X" does not.
                        if ((((((C_String_functions.M_Lower((AL4_system.Single_symbol(((C_Var)(va_param.Obj)).F_Names[0],0)))) == (AL4_system.Single_symbol(((C_Var)(va_param.Obj)).F_Names[0],0)))) && !(M_Any_case())))) {
                            M_warn("It is recommended to name parameters starting uppercased: " + ((C_Var)(va_param.Obj)).F_Names[0]);
                        }
                        M_check_names_uniq((((C_Var)(va_param.Obj)).F_Names),va_all,true);
                        // Array brackets follow the names here, whereas overrides take the array
                        // shape from the ancestor.
                        M_handle_array_param(va_param,F_Parse);
                        if (!(((C_Parser)(F_Parse.Obj)).M_Symbol(","))) {
                            break;
                        }
                    }
                    ((C_Parser)(F_Parse.Obj)).M_Wait(")");
                }
                // More than three parameters is flagged through M_Detect_bad on the parser's
                // current class, not as an error.
                if (((C_Fun)(va_f.Obj)).F_Param.Count > 3) {
                    ((C_Type)(((C_Parser)(F_Parse.Obj)).F_Class_.Obj)).M_Detect_bad("More then 3 parameters");
                }
                if (((C_Parser)(F_Parse.Obj)).M_Symbol("==>")) {
                    ((C_Fun)(va_f.Obj.write)).F_Result = C_Var.New().Obj.Assign_hard((((C_Fun)(va_f.Obj.write)).F_Result));
                    ((C_Fun)(va_f.Obj)).F_Result.Ref_dec_hard();
                    ((C_Var)(((C_Fun)(va_f.Obj.write)).F_Result.Obj.write)).F_Line = ((C_Parser)(F_Parse.Obj)).F_Line;
                    ((C_Var)(((C_Fun)(va_f.Obj.write)).F_Result.Obj.write)).F_Type_n = ((C_Parser)(F_Parse.Obj)).M_Scan_type();
                    ((C_Var)(((C_Fun)(va_f.Obj.write)).F_Result.Obj.write)).F_Names.Add("RESULT");
                    ((C_Var)(((C_Fun)(va_f.Obj)).F_Result.Obj)).M__Construct();
                    ((C_Var)(((C_Fun)(va_f.Obj)).F_Result.Obj)).M_Set_final_name("RESULT");
                }
                // Only the OPERATORS modifier may follow a comma in a test header.
                if (((C_Parser)(F_Parse.Obj)).M_Symbol(",")) {
                    ((C_Parser)(F_Parse.Obj)).M_Wait("OPERATORS");
                    ((C_Fun)(va_f.Obj)).M_Operators_modifier();
                }
                ((C_Parser)(F_Parse.Obj)).M_Wait(":");
                // The ":" is consumed first, so this moves past a line break that comes after it.
                if (((C_Parser)(F_Parse.Obj)).M_End_of_line()) {
                    ((C_Parser)(F_Parse.Obj)).M_Fin();
                }
                ((C_Fun)(va_f.Obj.write)).F_Line_start = ((C_Parser)(F_Parse.Obj)).F_Line;
                ((C_Fun)(va_f.Obj.write)).F_Pos_start = ((C_Parser)(F_Parse.Obj)).F_Pos;
                ((C_Fun)(va_f.Obj.write)).F_Line_end = M_skip_to_end_of_fun(va_f);
            } catch (OutOfMemoryException e101) { AL4_system.Any_exception(e101); if (AL4_system.Recursion_counter > 1) throw; return;
            } finally {
                // Releases the local holds; the test stays alive through F_Test.
                va_f.Ref_dec_hard();
                va_all.Dispose();
                va_param.Ref_dec_hard();
            }
        }
    }
}
