/*
 * Checks parameter restrictions and links setters for functions being compiled. M_setup_setter
 * ties a setter to the field or function declared just before it in the same class and checks that
 * their signatures agree. M_check_restrictions_syntax and its helpers parse the RESTRICT / IF ...
 * THEN clause at declaration time and store its start position in F_Restricts. For each call,
 * M_Check_actual_parameters_restrictions moves the parser back to that position and reads the same
 * text again, this time testing each restriction against the call's actual parameter expressions.
 * Errors go through the parser's M_Err, and the parser line is switched to the call-site line kept
 * in F_line_restr while they are reported.
 */
namespace AL4_project {
    using AL4;
    public partial class C_Fun : AL4.AL4_object {
        /// <summary>
        /// X_F is the name that follows the setter keyword. The setter binds to the class's last
        /// declared variable if there is one; only when none is recorded does it try the last
        /// declared function. Either way the target must carry X_F among its names.
        /// </summary>
        public virtual void M_setup_setter(string X_F) {
            if ((CNT_M_setup_setter = CNT_M_setup_setter + 1) == 0) {
            }
            int i = 0;
            // In the field case the setter must take exactly one non-array parameter whose type
            // name equals the field's type name.
            if (!(AL4.AL4_system.Is_none(((C_Type)M_Class().Obj).F_Last_var))) {
                if (!(F_Param.Count == 1)) {
                    ((C_Parser)F_Parse.Obj).M_Err("Setter for a field should have single parameter");
                }
                // Assign_weak keeps only a weak link from this function to the field it sets.
                F_Getter_field_ = ((C_Type)M_Class().Obj).F_Last_var.Obj.Assign_weak(F_Getter_field_);
                if (!(((C_Var)F_Getter_field_.Obj).F_Names.Contains(X_F))) {
                    ((C_Parser)F_Parse.Obj).M_Err((("Last declared field " + ((C_Var)F_Getter_field_.Obj).M_Whole_name()) + " is not matching to ") + X_F);
                }
                if (!(((C_Var)F_Getter_field_.Obj).F_Type_n.Equals(((C_Var)F_Param[0].Obj).F_Type_n))) {
                    ((C_Parser)F_Parse.Obj).M_Err(((("Setter of type " + ((C_Var)F_Param[0].Obj).F_Type_n) + " is not applicable to a field of type ") + ((C_Var)F_Getter_field_.Obj).F_Type_n));
                }
                // The back link is written into the field through .write, so the field records
                // this function (hard_link) as its setter.
                if (((C_Var)F_Param[0].Obj).F_Is_array) {
                    ((C_Parser)F_Parse.Obj).M_Err("Setter for a field can not handle an array as a parameter");
                }
                ((C_Var)F_Getter_field_.Obj.write).F_Setter_method_ = hard_link.Obj.Assign_weak(((C_Var)F_Getter_field_.Obj.write).F_Setter_method_);
            } else {
                // In the function case the setter mirrors the getter's parameters and adds one
                // more for the value. For example, a getter (INT a, STR b) returning REAL needs a
                // setter (INT a, STR b, REAL v).
                if (!(AL4.AL4_system.Is_none(((C_Type)M_Class().Obj).F_Last_fun))) {
                    F_Getter_method_ = ((C_Type)M_Class().Obj).F_Last_fun.Obj.Assign_weak(F_Getter_method_);
                    if (!(((C_Fun)F_Getter_method_.Obj).F_Names.Contains(X_F))) {
                        ((C_Parser)F_Parse.Obj).M_Err((("Last declared method " + ((C_Fun)F_Getter_method_.Obj).M_Whole_name()) + " is not matching to ") + X_F);
                    }
                    // The parameter count is checked before the type loop below, which indexes the
                    // getter's parameters up to F_Param.Count - 2.
                    if (!(F_Param.Count == (((C_Fun)F_Getter_method_.Obj).F_Param.Count + 1))) {
                        ((C_Parser)F_Parse.Obj).M_Err("Setter should have number of parameters equal to number of parameters of a getter plus one");
                    }
                    if (AL4.AL4_system.Is_none(((C_Fun)F_Getter_method_.Obj).F_Result)) {
                        ((C_Parser)F_Parse.Obj).M_Err(("Getter method " + X_F) + " has not a result");
                    }
                    // The setter's last parameter carries the assigned value, so its type name
                    // must equal the getter's result type name.
                    if (!(((C_Var)((C_Fun)F_Getter_method_.Obj).F_Result.Obj).F_Type_n.Equals(((C_Var)F_Param[F_Param.Count - 1].Obj).F_Type_n))) {
                        ((C_Parser)F_Parse.Obj).M_Err((("Getter method result type " + ((C_Var)((C_Fun)F_Getter_method_.Obj).F_Result.Obj).F_Type_n) + " is not matching setter last parameter type ") + ((C_Var)F_Param[F_Param.Count - 1].Obj).F_Type_n);
                    }
                    if (((C_Var)F_Param[F_Param.Count - 1].Obj).F_Is_array) {
                        ((C_Parser)F_Parse.Obj).M_Err("Setter should not handle an array as the last parameter");
                    }
                    int n = 0;
                    // r is the index of the setter's second-to-last parameter. With a single
                    // setter parameter, r = -1 and the loop does not run.
                    int r = F_Param.Count - 2;
                    i = n;
                    // Pairs the parameters by position only. Names are not compared.
                    for (;(i <= r); i++) {
                        if (!(((C_Var)F_Param[i].Obj).F_Type_n.Equals(((C_Var)((C_Fun)F_Getter_method_.Obj).F_Param[i].Obj).F_Type_n))) {
                            ((C_Parser)F_Parse.Obj).M_Err("All the parameters of a getter and a setter should have the same data types (except the last setter parameter)");
                        }
                    }
                    ((C_Fun)F_Getter_method_.Obj.write).F_Setter_ = hard_link.Obj.Assign_weak(((C_Fun)F_Getter_method_.Obj.write).F_Setter_);
                }
                else {
                    ((C_Parser)F_Parse.Obj).M_Err("Setter must be declared just after the field / function to which it is used as a setter");
                }
            }
        }
        /// <summary>
        /// Runs once at declaration and only checks syntax, so no actual values exist yet. The
        /// accepted shape is a comma-separated list such as "RESTRICT p IS CONST, IF q &gt; 0, AND
        /// r &lt; 5, THEN s IN [1 TO 9]". The variable i is true while an IF condition waits for
        /// its THEN.
        /// </summary>
        public virtual void M_check_restrictions_syntax() {
            if ((CNT_M_check_restrictions_syntax = CNT_M_check_restrictions_syntax + 1) == 0) {
            }
            bool i = false;
            int n = 0;
            string r = "";
            bool s = false;
            // Saves where the restriction text starts. M_Check_actual_parameters_restrictions
            // later moves the parser back here for every call it checks.
            F_Restricts = ((C_Parser)F_Parse.Obj).F_Pos;
            i = false;
            int x = ((C_Parser)F_Parse.Obj).F_Pos;
            int @as = ((C_Parser)F_Parse.Obj).M_Last();
            n = x;
            // The bound from the current position to M_Last only caps the number of passes. The
            // loop ends through the returns below.
            for (;(n <= @as); n++) {
                // After an IF condition and its AND chain, the next item must start with THEN.
                // That keyword is awaited here instead of being read as an identifier.
                if (i) {
                    ((C_Parser)F_Parse.Obj).M_Wait("THEN");
                    i = false;
                }
                else {
                    r = ((C_Parser)F_Parse.Obj).M_Ident();
                    int bb = -1;
                    string bc = r;
                    // The switch tests the first character and then compares the whole word.
                    // Appending '\0' makes an empty identifier give '\0' instead of an index
                    // error.
                    switch ((("" + bc) + '\0')[0]) {
                        case 'R':
                            if (bc == "RESTRICT") bb = 0;
                            break;
                        case 'T':
                            if (bc == "THEN") bb = 0;
                            break;
                        case 'I':
                            if (bc == "IF") bb = 1;
                            break;
                        case 'S':
                            // Words starting with S, and any other words, leave bb at -1 and reach
                            // the error below.
                            break;
                    }
                    switch (bb) {
                        case 0:
                            i = false;
                            break;
                        case 1:
                            i = true;
                            break;
                        default:
                            ((C_Parser)F_Parse.Obj).M_Err("RESTRICT modifiers should be the last in a list of function modifiers");
                            break;
                    }
                }
                // Each item, whether RESTRICT, IF or THEN, is followed by exactly one restriction
                // "param op value".
                M_check_restriction_1();
                // A missing comma means the restriction list is finished.
                if (!(((C_Parser)F_Parse.Obj).M_Symbol(","))) {
                    return;
                }
                // After an IF condition: if an AND chain was parsed and no comma follows it, the
                // clause ended without THEN and parsing stops. Otherwise the loop continues and
                // waits for THEN.
                if (i) {
                    s = M_check_restrictions_AND();
                    s = s && !(((C_Parser)F_Parse.Obj).M_Symbol(","));
                    if (s) {
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// Reads consecutive "AND restriction" pairs and stops at the first position without AND.
        /// The result is true only when at least one AND was consumed.
        /// </summary>
        public virtual bool M_check_restrictions_AND() {
            if ((CNT_M_check_restrictions_AND = CNT_M_check_restrictions_AND + 1) == 0) {
            }
            bool a1 = (false);
            int i = 0;
            int x = ((C_Parser)F_Parse.Obj).F_Pos;
            int @as = ((C_Parser)F_Parse.Obj).M_Last();
            i = x;
            for (;(i <= @as); i++) {
                if (!(((C_Parser)F_Parse.Obj).M_Symbol("AND"))) {
                    break;
                }
                a1 = true;
                M_check_restriction_1();
            }
            return a1;
        }
        /// <summary>
        /// Parses one restriction at declaration time. It finds the named parameter, rejects arrays
        /// and the excluded type kinds, and then reads one of these forms: "IS CONSTANT" (or
        /// CONST), a relation followed by a number, or "IN [FLAGS] set", which may be followed by
        /// ", OR IN ..." alternatives.
        /// </summary>
        public virtual void M_check_restriction_1() {
            if ((CNT_M_check_restriction_1 = CNT_M_check_restriction_1 + 1) == 0) {
            }
            string i = "";
            // Both locals start as hard links to the None C_Var. Every later Assign_hard into them
            // is balanced by Ref_dec_hard in the finally block.
            AL4.Ref_obj n = C_Var.NoneObj_C_Var.hard_link;
            AL4.Ref_obj r = C_Var.NoneObj_C_Var.hard_link;
            bool s = false;
            try {
                i = ((C_Parser)F_Parse.Obj).M_Ident();
                n = C_Var.NoneObj_C_Var.hard_link.Obj.Assign_hard(n);
                // Takes the first parameter whose name list contains the identifier. If none
                // matches, n stays None.
                for (int x = F_Param.Count, @as = 0;(@as < x); @as++) {
                    r = F_Param[@as].Obj.Assign_hard(r);
                    if (((C_Var)r.Obj).F_Names.Contains(i)) {
                        n = r.Obj.Assign_hard(n);
                        break;
                    }
                }
                if (AL4.AL4_system.Is_none(n)) {
                    ((C_Parser)F_Parse.Obj).M_Err(("Parameter " + i) + " was not defined");
                }
                if (((C_Var)n.Obj).F_Is_array) {
                    ((C_Parser)F_Parse.Obj).M_Err(("Array parameter " + i) + " can not be restricted or used for restrictions");
                }
                // Kinds 5 and 7 are rejected. The other listed kinds pass, and any kind not listed
                // here falls through unchecked.
                switch (((C_Type)((C_Var)n.Obj).F_Type_.Obj).F_Kind) {
                    case 0:
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                    case 6:
                        break;
                    case 5:
                    case 7:
                        ((C_Parser)F_Parse.Obj).M_Err((("Parameter " + ((C_Var)n.Obj).M_Whole_name()) + " can not be restricted or used to restrict other parameters"));
                        break;
                }
                // Two-character operators are tried before "<" and ">" so that their one-character
                // prefix is not matched first. At this stage the bound is always read with
                // M_real_value, whatever the parameter type.
                if (((C_Parser)F_Parse.Obj).M_Symbol("IS")) {
                    if (!(((C_Parser)F_Parse.Obj).M_Symbol("CONSTANT"))) {
                        ((C_Parser)F_Parse.Obj).M_Wait("CONST");
                    }
                }
                else if (((C_Parser)F_Parse.Obj).M_Symbol("<=")) {
                    M_real_value();
                }
                else if (((C_Parser)F_Parse.Obj).M_Symbol(">=")) {
                    M_real_value();
                }
                else if (((C_Parser)F_Parse.Obj).M_Symbol("==")) {
                    M_real_value();
                }
                else if (((C_Parser)F_Parse.Obj).M_Symbol("!=")) {
                    M_real_value();
                }
                else if (((C_Parser)F_Parse.Obj).M_Symbol("<")) {
                    M_real_value();
                }
                else if (((C_Parser)F_Parse.Obj).M_Symbol(">")) {
                    M_real_value();
                }
                else {
                    ((C_Parser)F_Parse.Obj).M_Wait("IN");
                    // FLAGS is optional after IN. When it is present, the parameter's type name
                    // must be INT, INTEGER or BYTE.
                    if (((C_Parser)F_Parse.Obj).M_Symbol("FLAGS")) {
                        s = true;
                    }
                    else {
                        s = false;
                    }
                    if ((s && !((FixAStr) (new FixAStr(new string[] { "INT", "INTEGER", "BYTE" }))).Contains(((C_Var)n.Obj).F_Type_n))) {
                        ((C_Parser)F_Parse.Obj).M_Err(("FLAGS is applicable only to INT or BYTE parameter, but " + ((C_Var)n.Obj).M_Whole_name()) + " type kind is " + C_Type.Names_E_kind_type[((C_Type)((C_Var)n.Obj).F_Type_.Obj).F_Kind]);
                    }
                    // The FLAGS choice is passed on because M_list_of_values receives it when
                    // reading the bracketed list.
                    M_check_contained_in_syntax(n, s);
                }
            }
            finally {
                // These run on every exit path, so the hard references taken above are released
                // even when parsing ends early.
                n.Ref_dec_hard();
                r.Ref_dec_hard();
            }
        }
        /// <summary>
        /// Reads the first IN set and then any number of ", OR IN set" alternatives. M_Next_char is
        /// used as a one-character lookahead for the comma, so that nothing is consumed when no
        /// alternative follows.
        /// </summary>
        public virtual void M_check_contained_in_syntax(AL4.Ref_obj X_P, bool X_Flags) {
            if ((CNT_M_check_contained_in_syntax = CNT_M_check_contained_in_syntax + 1) == 0) {
            }
            int i = 0;
            int n = 0;
            bool r = false;
            // The first set has no OR in front of it. Its IN was already consumed by the caller.
            M_check_contained_in1(X_P, X_Flags);
            ((C_Parser)F_Parse.Obj).M_Skip_sp();
            if (!(((C_Parser)F_Parse.Obj).M_Next_char().Equals(","))) {
            }
            else {
                int s = ((C_Parser)F_Parse.Obj).F_Pos;
                int x = ((C_Parser)F_Parse.Obj).M_Last();
                i = s;
                // Each pass saves the position, then needs both "," and "OR". If either is
                // missing, the position is restored so that the comma stays for the outer list
                // parser.
                for (;(i <= x); i++) {
                    n = ((C_Parser)F_Parse.Obj).F_Pos;
                    r = ((C_Parser)F_Parse.Obj).M_Symbol(",");
                    r = r && ((C_Parser)F_Parse.Obj).M_Symbol("OR");
                    if (r) {
                        ((C_Parser)F_Parse.Obj).M_Wait("IN");
                        M_check_contained_in1(X_P, X_Flags);
                    }
                    else {
                        ((C_Parser)F_Parse.Obj.write).F_Pos = n;
                    }
                }
            }
        }
        /// <summary>
        /// Reads one set. INT, INTEGER, BYTE, STR and STRING parameters may use a braced name,
        /// "{name}", optionally followed by ".{name}". Any other set is bracketed.
        /// </summary>
        public virtual void M_check_contained_in1(AL4.Ref_obj X_P, bool X_Flags) {
            if ((CNT_M_check_contained_in1 = CNT_M_check_contained_in1 + 1) == 0) {
            }
            if ((((FixAStr) (new FixAStr(new string[] { "INT", "INTEGER", "BYTE", "STR", "STRING" }))).Contains(((C_Var)X_P.Obj).F_Type_n) && ((C_Parser)F_Parse.Obj).M_Symbol("{"))) {
                ((C_Parser)F_Parse.Obj).M_Ident();
                ((C_Parser)F_Parse.Obj).M_Wait("}");
                if (((C_Parser)F_Parse.Obj).M_Symbol(".")) {
                    ((C_Parser)F_Parse.Obj).M_Wait("{");
                    ((C_Parser)F_Parse.Obj).M_Ident();
                    ((C_Parser)F_Parse.Obj).M_Wait("}");
                }
            }
            else {
                ((C_Parser)F_Parse.Obj).M_Wait("[");
                // A REAL parameter, recognized either by its type kind or by its type name, takes
                // a range "[low TO high]". Every other type takes a value list read by
                // M_list_of_values.
                if (((((C_Type)((C_Var)X_P.Obj).F_Type_.Obj).F_Kind == C_Type.E_kind_type.REAL) || ((C_Var)X_P.Obj).F_Type_n.Equals("REAL"))) {
                    M_real_value();
                    ((C_Parser)F_Parse.Obj).M_Wait("TO");
                    M_real_value();
                }
                else {
                    M_list_of_values(((C_Var)X_P.Obj).F_Type_n, X_Flags);
                }
                ((C_Parser)F_Parse.Obj).M_Wait("]");
            }
        }
        /// <summary>
        /// Checks one call. X_E holds the call's actual parameter expressions, indexed the same way
        /// as F_Param. The parser's line, position and the compiler's current class are changed
        /// here and restored in nested finally blocks, in reverse order, so that parsing of the
        /// call site continues unchanged afterwards.
        /// </summary>
        public virtual void M_Check_actual_parameters_restrictions(AL4.DynAObj X_E) {
            if ((CNT_M_Check_actual_parameters_restrictions = CNT_M_Check_actual_parameters_restrictions + 1) == 0) {
            }
            int i = 0;
            // F_line_restr keeps the call-site line, so that restriction errors point at the call
            // rather than at the declaration.
            F_line_restr = ((C_Parser)F_Parse.Obj).F_Line;
            int n = ((C_Parser)F_Parse.Obj).F_Line;
            try {
                ((C_Parser)F_Parse.Obj.write).F_Line = F_Line_start;
                // The position is moved to F_Restricts, which M_check_restrictions_syntax recorded
                // at declaration.
                int r = ((C_Parser)F_Parse.Obj).F_Pos;
                try {
                    ((C_Parser)F_Parse.Obj.write).F_Pos = F_Restricts;
                    // The current class is set to the parser's class while the restriction text is
                    // read again, and the previous value s is put back afterwards.
                    AL4.Ref_obj s = ((C_Compiler)((C_Parser)F_Parse.Obj).M_Compiler().Obj).F_Current_class;
                    try {
                        ((C_Compiler)((C_Parser)F_Parse.Obj).M_Compiler().Obj.write).F_Current_class = ((C_Parser)F_Parse.Obj).F_Class_.Obj.Assign_hard(((C_Compiler)((C_Parser)F_Parse.Obj).M_Compiler().Obj.write).F_Current_class);
                        int x = ((C_Parser)F_Parse.Obj).F_Pos;
                        int @as = ((C_Parser)F_Parse.Obj).M_Last();
                        i = x;
                        // Each item starts with RESTRICT or IF. Any other leading word is reported
                        // as an internal error, together with the next text.
                        for (;(i <= @as); i++) {
                            int bb = -1;
                            string bc = ((C_Parser)F_Parse.Obj).M_Ident();
                            switch ((("" + bc) + '\0')[0]) {
                                case 'R':
                                    if (bc == "RESTRICT") bb = 0;
                                    break;
                                case 'I':
                                    if (bc == "IF") bb = 1;
                                    break;
                            }
                            // A RESTRICT item is always enforced (X_A = true). An IF item is
                            // enforced only if its conditions hold.
                            switch (bb) {
                                case 0:
                                    M_restrict_param(X_E, true);
                                    break;
                                case 1:
                                    M_conditional_restrict_param(X_E);
                                    break;
                                default:
                                    ((C_Parser)F_Parse.Obj).M_Err(("Internal error - while scanning restrictions for parameters: " + ((C_Parser)F_Parse.Obj).M_Next20()));
                                    break;
                            }
                            // Items are separated by commas. M_check_single_restriction leaves a
                            // trailing comma unconsumed when no OR follows it, so that the comma
                            // is found here.
                            if (!(((C_Parser)F_Parse.Obj).M_Symbol(","))) {
                                break;
                            }
                        }
                    }
                    finally {
                        ((C_Compiler)((C_Parser)F_Parse.Obj).M_Compiler().Obj.write).F_Current_class = s.Obj.Assign_hard(((C_Compiler)((C_Parser)F_Parse.Obj).M_Compiler().Obj).F_Current_class);
                    }
                }
                finally {
                    ((C_Parser)F_Parse.Obj.write).F_Pos = r;
                }
            }
            finally {
                ((C_Parser)F_Parse.Obj.write).F_Line = n;
            }
        }
        /// <summary>
        /// Evaluates "IF cond, AND cond, ... THEN restriction". The conditions are combined with
        /// AND into i. Every condition is still parsed after one fails, so that the parser reaches
        /// THEN.
        /// </summary>
        public virtual void M_conditional_restrict_param(AL4.DynAObj X_E) {
            if ((CNT_M_conditional_restrict_param = CNT_M_conditional_restrict_param + 1) == 0) {
            }
            bool i = false;
            int n = 0;
            i = M_check_single_restriction(X_E);
            int r = ((C_Parser)F_Parse.Obj).F_Pos;
            int s = ((C_Parser)F_Parse.Obj).M_Last();
            n = r;
            // Each further condition must be preceded by ",". A comma without AND ends the chain,
            // and THEN is then required.
            for (;(n <= s); n++) {
                ((C_Parser)F_Parse.Obj).M_Wait(",");
                if (!(((C_Parser)F_Parse.Obj).M_Symbol("AND"))) {
                    break;
                }
                if (!(M_check_single_restriction(X_E))) {
                    i = false;
                }
            }
            ((C_Parser)F_Parse.Obj).M_Wait("THEN");
            // Passing i as X_A means that when a condition fails, the THEN restriction is still
            // parsed but not reported as an error.
            M_restrict_param(X_E, i);
        }
        /// <summary>
        /// Returns true for a CONST expression, or for a BINARY expression whose two operands are
        /// both constant, checked recursively. Every other operation gives false.
        /// </summary>
        public static bool M_is_parameter_constant(AL4.Ref_obj X_E) {
            if ((CNT_M_is_parameter_constant = CNT_M_is_parameter_constant + 1) == 0) {
            }
            // Uses the shared AL4_system recursion counter. A call entered with the counter above
            // 128 throws before incrementing it, so the enclosing call catches the exception.
            if (AL4.AL4_system.Recursion_counter > 128) throw new TooDeepRecursionException();
            AL4.AL4_system.Recursion_counter++;
            bool result = false;
            try {
                if (((C_Expr)X_E.Obj).F_Operation == C_Expr.E_operation.CONST) {
                    result = true;
                    return result;
                }
                else if (((C_Expr)X_E.Obj).F_Operation == C_Expr.E_operation.BINARY) {
                    result = M_is_parameter_constant(((C_Expr)X_E.Obj).F_Arg1_);
                    result = result && M_is_parameter_constant(((C_Expr)X_E.Obj).F_Arg2_);
                }
                return result;
            } catch (TooDeepRecursionException _e) {
                AL4.AL4_system.Any_exception(_e);
                if (AL4.AL4_system.Recursion_counter > 1) throw;
                return false;
            }
            finally {
                // Decrements on every exit, balancing the increment made before try.
                AL4.AL4_system.Recursion_counter--;
            }
        }
        /// <summary>
        /// Checks one restriction for the current call. X_A decides whether a failed or
        /// non-constant restriction is an error; when it is false, the text is only parsed.
        /// F_actually_restrict is set to X_A for nested checks and restored in the finally block.
        /// </summary>
        public virtual void M_restrict_param(AL4.DynAObj X_E, bool X_A) {
            if ((CNT_M_restrict_param = CNT_M_restrict_param + 1) == 0) {
            }
            int i = 0;
            bool n = false;
            string r = "";
            bool s = F_actually_restrict;
            try {
                F_actually_restrict = X_A;
                // Keeps the start of the restriction text so that the error message can quote it.
                i = ((C_Parser)F_Parse.Obj).F_Pos;
                n = M_check_single_restriction(X_E);
                // On failure the parser is moved back to that start to take up to 20 characters of
                // the text. The line is set to the call-site line for the report, and both are
                // restored, so parsing continues after the restriction.
                if ((X_A && !(n))) {
                    int x = ((C_Parser)F_Parse.Obj).F_Pos;
                    try {
                        ((C_Parser)F_Parse.Obj.write).F_Pos = i;
                        r = ((C_Parser)F_Parse.Obj).M_Next20();
                        int @as = ((C_Parser)F_Parse.Obj).F_Line;
                        try {
                            ((C_Parser)F_Parse.Obj.write).F_Line = F_line_restr;
                            ((C_Parser)F_Parse.Obj).M_Err("Restriction is not satisfied for a parameter: " + r);
                        }
                        finally {
                            ((C_Parser)F_Parse.Obj.write).F_Line = @as;
                        }
                    }
                    finally {
                        ((C_Parser)F_Parse.Obj.write).F_Pos = x;
                    }
                }
            }
            finally {
                // Restoring the field lets an outer caller's mode stay in effect after a nested
                // call returns.
                F_actually_restrict = s;
            }
        }
        /// <summary>
        /// Reads one restriction and evaluates it against the actual expression X_E[s] of the named
        /// parameter. The result is true only when the actual value satisfies it. Errors about
        /// non-constant arguments are raised only while F_actually_restrict is set.
        /// </summary>
        public virtual bool M_check_single_restriction(AL4.DynAObj X_E) {
            if ((CNT_M_check_single_restriction = CNT_M_check_single_restriction + 1) == 0) {
            }
            bool i = false;
            string n = "";
            AL4.Ref_obj r = C_Var.NoneObj_C_Var.hard_link;
            int s = 0;
            AL4.Ref_obj x = C_Var.NoneObj_C_Var.hard_link;
            bool a1 = false;
            int be = 0;
            string bf = "";
            bool bg = false;
            int bh = 0;
            try {
                // s becomes the index of the first parameter whose names contain n. That index
                // selects the matching actual expression in X_E.
                n = ((C_Parser)F_Parse.Obj).M_Ident();
                int bi = F_Param.Count;
                int bj = 0;
                for (;(bj < bi); bj++) {
                    r = F_Param[bj].Obj.Assign_hard(r);
                    if (((C_Var)r.Obj).F_Names.Contains(n)) {
                        s = bj;
                        x = r.Obj.Assign_hard(x);
                        break;
                    }
                }
                if (AL4.AL4_system.Is_none(x)) {
                    ((C_Parser)F_Parse.Obj).M_Err(n + " is not a parameter to restrict it");
                }
                int bk, bl, bm;
                // "IS CONST" holds exactly when the actual argument is a CONST expression. Any
                // other expression returns false, and is reported only when enforcing.
                if (((C_Parser)F_Parse.Obj).M_Symbol("IS")) {
                    if (!(((C_Parser)F_Parse.Obj).M_Symbol("CONSTANT"))) {
                        ((C_Parser)F_Parse.Obj).M_Wait("CONST");
                    }
                    if (((C_Expr)X_E[s].Obj).F_Operation == C_Expr.E_operation.CONST) {
                        i = true;
                        return i;
                    }
                    else if (F_actually_restrict) {
                        bk = ((C_Parser)F_Parse.Obj).F_Line;
                        try {
                            ((C_Parser)F_Parse.Obj.write).F_Line = F_line_restr;
                            ((C_Parser)F_Parse.Obj).M_Err(("Parameter " + n + " is restricted but not a constant was passed in place (") + C_Expr.Names_E_operation[((C_Expr)X_E[s].Obj).F_Operation] + ")");
                        }
                        finally {
                            ((C_Parser)F_Parse.Obj.write).F_Line = bk;
                        }
                    }
                    return i;
                }
                else {
                    // The alternatives are joined by ", OR". a1 carries the result of the earlier
                    // alternatives. For example, "p < 0, OR p > 100" with p = 150 gives false and
                    // then true.
                    a1 = false;
                    bl = ((C_Parser)F_Parse.Obj).F_Pos;
                    bm = ((C_Parser)F_Parse.Obj).M_Last();
                    be = bl;
                    for (;(be <= bm); be++) {
                        // Two-character operators are tried before "<" and ">" so that "<=" is not
                        // read as "<". If none matches, bf stays empty and the IN form is
                        // expected.
                        if (((C_Parser)F_Parse.Obj).M_Symbol("<=")) {
                            bf = "<=";
                        }
                        else if (((C_Parser)F_Parse.Obj).M_Symbol(">=")) {
                            bf = ">=";
                        }
                        else if (((C_Parser)F_Parse.Obj).M_Symbol("<")) {
                            bf = "<";
                        }
                        else if (((C_Parser)F_Parse.Obj).M_Symbol(">")) {
                            bf = ">";
                        }
                        else if (((C_Parser)F_Parse.Obj).M_Symbol("!=")) {
                            bf = "!=";
                        }
                        else if (((C_Parser)F_Parse.Obj).M_Symbol("==")) {
                            bf = "==";
                        }
                        if (!(bf.Equals(""))) {
                            // A relation compares the constant stored in the argument. A
                            // non-constant argument is therefore reported when enforcing.
                            if ((F_actually_restrict && (((C_Expr)X_E[s].Obj).F_Operation != C_Expr.E_operation.CONST))) {
                                M_error_param_not_const(n, C_Expr.Names_E_operation[((C_Expr)X_E[s].Obj).F_Operation], F_line_restr);
                            }
                            // a1 holds the result of the earlier OR alternatives. Once it is true
                            // the check no longer decides the result, but the text still has to be
                            // parsed to move past it.
                            i = M_check_relation(x, X_E[s], bf) || a1;
                        }
                        else {
                            ((C_Parser)F_Parse.Obj).M_Wait("IN");
                            if (((C_Parser)F_Parse.Obj).M_Symbol("FLAGS")) {
                                bg = true;
                            }
                            // With FLAGS the non-constant check is skipped here, and the argument
                            // goes to M_check_single_IN_list.
                            if (((!(bg) && F_actually_restrict) && (((C_Expr)X_E[s].Obj).F_Operation != C_Expr.E_operation.CONST))) {
                                M_error_param_not_const(n, C_Expr.Names_E_operation[((C_Expr)X_E[s].Obj).F_Operation], F_line_restr);
                            }
                            i = M_check_single_IN_list(x, X_E[s], bg) || a1;
                        }
                        ((C_Parser)F_Parse.Obj).M_Skip_sp();
                        // A lookahead on the next character decides whether another alternative
                        // may follow. Without a comma, the restriction ends.
                        if (!(((C_Parser)F_Parse.Obj).M_Next_char().Equals(","))) {
                            return i;
                        }
                        else {
                            // bh is the position of the comma. If the comma is not followed by OR,
                            // the position is rewound to bh so that the caller sees the comma as
                            // the separator between items.
                            bh = ((C_Parser)F_Parse.Obj).F_Pos;
                            if (((C_Parser)F_Parse.Obj).M_Symbol(",")) {
                                if (((C_Parser)F_Parse.Obj).M_Symbol("OR")) {
                                    a1 = i;
                                }
                                else {
                                    ((C_Parser)F_Parse.Obj.write).F_Pos = bh;
                                    return i;
                                }
                            }
                            else {
                                ((C_Parser)F_Parse.Obj.write).F_Pos = bh;
                                return i;
                            }
                        }
                    }
                    // Reached only when the pass limit from F_Pos to M_Last is used up.
                    return i;
                }
            }
            finally {
                // Releases the hard references taken by Assign_hard in the search loop. This
                // happens on every return path.
                r.Ref_dec_hard();
                x.Ref_dec_hard();
            }
        }
        /// <summary>
        /// Reports a non-constant argument at X_Line_restr, the call-site line. The parser's own
        /// line is restored afterwards.
        /// </summary>
        public virtual void M_error_param_not_const(string X_N, string X_OName, int X_Line_restr) {
            if ((CNT_M_error_param_not_const = CNT_M_error_param_not_const + 1) == 0) {
            }
            int i = ((C_Parser)F_Parse.Obj).F_Line;
            try {
                ((C_Parser)F_Parse.Obj.write).F_Line = X_Line_restr;
                ((C_Parser)F_Parse.Obj).M_Err(("Parameter " + X_N + " is restricted but not a constant was passed in place (") + X_OName + ")");
            }
            finally {
                ((C_Parser)F_Parse.Obj.write).F_Line = i;
            }
        }
        /// <summary>
        /// Compares the constant argument X_E against the literal that follows in the text. The
        /// literal is read before the operator is examined, so the parser moves past it in both
        /// numeric branches. Unknown operators leave the result false.
        /// </summary>
        public virtual bool M_check_relation(AL4.Ref_obj X_P, AL4.Ref_obj X_E, string X_Rel) {
            if ((CNT_M_check_relation = CNT_M_check_relation + 1) == 0) {
            }
            bool i = false;
            double n = 0.0;
            double r = 0.0;
            int s = 0;
            int x = 0;
            // For REAL parameters, F_Real_c of the argument's variable is compared with the value
            // from M_real_value.
            if (((C_Type)((C_Var)X_P.Obj).F_Type_.Obj).F_Kind == C_Type.E_kind_type.REAL) {
                n = ((C_Var)((C_Expr)X_E.Obj).F_Var_arg.Obj).F_Real_c;
                r = M_real_value();
                int @as = -1;
                string bb = X_Rel;
                // "==" and "!=" both map to case 4, which is reported as an error because real
                // values may not be compared for equality.
                switch ((("" + bb) + '\0')[0]) {
                    case '<':
                        if (bb == "<") @as = 0;
                        else if (bb == "<=") @as = 1;
                        break;
                    case '>':
                        if (bb == ">") @as = 2;
                        else if (bb == ">=") @as = 3;
                        break;
                    case '=':
                        if (bb == "==") @as = 4;
                        break;
                    case '!':
                        if (bb == "!=") @as = 4;
                        break;
                }
                switch (@as) {
                    case 0:
                        i = n < r;
                        break;
                    case 1:
                        i = n <= r;
                        break;
                    case 2:
                        i = n > r;
                        break;
                    case 3:
                        i = n >= r;
                        break;
                    case 4:
                        ((C_Parser)F_Parse.Obj).M_Err("It is not allowed to compare real values using == and != operations");
                        break;
                }
                return i;
            }
            else if ((new FixAInt(new int[] { 1, 6 })).Contains(((C_Type)((C_Var)X_P.Obj).F_Type_.Obj).F_Kind)) {
                s = ((C_Var)((C_Expr)X_E.Obj).F_Var_arg.Obj).F_Int_c;
                x = ((C_Parser)F_Parse.Obj).M_Integer();
                int bc = -1;
                string bd = X_Rel;
                switch ((("" + bd) + '\0')[0]) {
                    case '<':
                        if (bd == "<") bc = 0;
                        else if (bd == "<=") bc = 1;
                        break;
                    case '>':
                        if (bd == ">") bc = 2;
                        else if (bd == ">=") bc = 3;
                        break;
                    case '=':
                        if (bd == "==") bc = 4;
                        break;
                    case '!':
                        if (bd == "!=") bc = 5;
                        break;
                }
                switch (bc) {
                    case 0:
                        i = s < x;
                        break;
                    case 1:
                        i = s <= x;
                        break;
                    case 2:
                        i = s > x;
                        break;
                    case 3:
                        i = s >= x;
                        break;
                    case 4:
                        i = s == x;
                        break;
                    case 5:
                        i = !(s == x);
                        break;
                }
                return i;
            }
            else {
                ((C_Parser)F_Parse.Obj).M_Err(("Parameter of type kind " + C_Type.Names_E_kind_type[((C_Type)((C_Var)X_P.Obj).F_Type_.Obj).F_Kind]) + " is not applicable for operation: '" + X_Rel + "'");
                // No literal is consumed for other type kinds, and the result stays false.
                return i;
            }
        }
    }
}
