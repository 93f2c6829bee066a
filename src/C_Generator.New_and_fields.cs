/*
 * Emits the C# source text for each generated class's factory and placeholder members, appending
 * it chunk by chunk to the shared output list F_o. M_generate_ref writes the Write property and
 * New_owned, and calls M_generate_New for New, Do_init_fields and New_nofields. M_generate_New
 * calls M_gen_create_base, which recurses from the most basic class down, and M_gen_init_fields,
 * which recurses into bases first. M_generate_NONE writes the NoneObj_/DummyObj_ statics, their
 * init_class_ method and the NONE overrides. The recursive methods share
 * AL4_system.Recursion_counter and the generator fields F_new_init, F_total_init_fld and
 * F_total_temp_new_obj.
 */
using System;
using AL4;
namespace AL4_project
{
    public partial class C_Generator : AL4_object
    {
        #region M_generate_ref
        /// <summary>
        /// Emits, in order, a Write property, the New/Do_init_fields/New_nofields block, then
        /// New_owned, all for the class held by X_Class, whose Obj must be a C_Type.
        /// </summary>
        public virtual void M_generate_ref( Ref_obj X_Class )
        {
            // Counts calls to this method; the if has an empty body, so the increment is the only
            // effect.
            if(++C_Generator.CNT_M_generate_ref == 0);
            string C_name__ = "";
            string C_NEW__ = "";
            try
            {
                C_name__ = ( ( C_Type ) X_Class.Obj ).F_Final_name;
                C_NEW__ = "new ";
                // For a class with final name Foo, this emits "public new Foo Write" followed by
                // the accessor block from M_get_set_link, whose getter returns (Foo)write and
                // whose setter assigns write.
                F_o.Add(
                    M_sp( 8 )
                    +"public " +C_NEW__ +C_name__ +" Write" +'\r' +'\n'
                    +  M_get_set_link( "write", C_name__ )
                    + ""
                    );
                // The New block goes between the Write property and New_owned, so the generated
                // class reads in that order.
                this.M_generate_New( X_Class, ( ( C_Type ) X_Class.Obj ).F_Final_name );
                // The generated New_owned builds the object through the generated New(), so it
                // gets the same field and base initialisation, then calls Owned_by(owner) on it
                // and returns its hard link.
                F_o.Add(
                    "\r\n"
                    + M_sp( 8 )
                    +"public static " +C_NEW__ +"Ref_obj New_owned(Ref_obj owner)" 
                    + '\r' +'\n'
                    + M_sp( 8 ) 
                    +"{" 
                    + '\r' +'\n'
                    + M_sp( 8 ) 
                    + "    Ref_obj Result = New();" 
                    + '\r' +'\n'
                    + M_sp( 8 )
                    + "    Result.Obj.Owned_by(owner);"
                    + '\r' +'\n'
                    + M_sp( 8 )
                    + "    return Result;"
                    + '\r' +'\n'
                    + M_sp( 8 )
                    + "}"
                    + '\r' +'\n'
                    );
            }
            catch ( OutOfMemoryException CS_567 )
            {
                // Only OutOfMemoryException is handled: it is reported and rethrown when nested
                // inside another counted call (counter above 1), otherwise generation of this
                // class stops quietly.
                AL4_system.Any_exception( CS_567 );
                if( AL4_system.Recursion_counter > 1 ) throw;
                return;
            }
        }
        #endregion M_generate_ref

        #region M_generate_New
        /// <summary>
        /// The generated New() creates an X_N, links hard_link (tag 0) and weak_link (tag 1) to it,
        /// runs Do_init_fields and the base-init lines, and returns hard_link; New_nofields does
        /// the same with tag 2 for hard_link but skips both kinds of initialisation.
        /// </summary>
        public virtual void M_generate_New( Ref_obj X_Class, string X_N )
        {
            if(++C_Generator.CNT_M_generate_New == 0);
            string C_NEW__ = "";
            bool C_b = false;
            string C_s = "";
            try
            {
                C_NEW__ = "new ";
                F_o.Add(
                    M_sp( 8 )
                    +"public static " +C_NEW__ +"	Ref_obj New()" 
                    + '\r' +'\n'
                    + M_sp( 8 ) 
                    +"{" 
                    + '\r' +'\n'
                    + M_sp( 8 ) 
                    + "    " + X_N + " Result = new " + X_N +"();" 
                    + '\r' +'\n'
                    + M_sp( 8 )
                    + "    Result.hard_link = new Ref_obj(Result, 0);"
                    + '\r' +'\n'
                    + M_sp( 8 )
                    + "    Result.weak_link = new Ref_obj(Result, 1);"
                    + '\r' +'\n'
                    + M_sp( 8 )
                    + "    Result.Write = Result;"
					);
                // Names that contain "Noneclass_" get neither the Do_init_fields call nor the
                // Do_init_fields method, because C_b stays false.
                if( AL4_system.Find_str( X_N, "Noneclass_" ) < 0 )
                {
                    F_o.Add(
                        M_sp( 12 )
                        + "Do_init_fields(Result);");
                    C_b = true;
                }
                // Base-initialisation lines are added here, inside New() after the field call, so
                // they run after the fields are set.
                this.M_gen_create_base( X_Class );
                F_o.Add(
                    "\r\n"
                    + M_sp( 8 )
                    +"    return Result.hard_link;"
                    + '\r' +'\n'
                    + M_sp( 8 )
                    + "}" + '\r' +'\n'
                );
                 
                // The Do_init_fields method follows the closing brace of New(), and its body is
                // the whole field text built for this class and all its bases.
                if ( C_b )
                {
                    F_o.Add(M_sp( 8 ) 
                    + "public static void Do_init_fields(" 
                    + X_N 
                    + " Result)");   
                    F_o.Add(M_sp( 8 ) + "{");
                    // X_Non is false, so every non-array field is initialised, scalar ones
                    // included.
                    C_s = this.M_gen_init_fields( X_Class, false );
                    F_o.Add(
                        C_s
                        + '\r' +'\n'
                        );
                    F_o.Add(M_sp( 8 ) + "}");
                    
                    F_o.Add("");
                }
                // New_nofields gets neither Do_init_fields nor the base-init lines;
                // M_generate_NONE uses it to build the placeholder objects.
                F_o.Add(
                    M_sp( 8 )
                    +"public static " +C_NEW__ +"Ref_obj New_nofields()" 
                    + '\r' +'\n'
                    + M_sp( 8 ) 
                    +"{" 
                    + '\r' +'\n'
                    + M_sp( 8 ) 
                    + "    " + X_N + " Result = new " + X_N +"();" 
                    + '\r' +'\n'
                    + M_sp( 8 )
                    + "    Result.hard_link = new Ref_obj(Result, 2);"
                    + '\r' +'\n'
                    + M_sp( 8 )
                    + "    Result.weak_link = new Ref_obj(Result, 1);"
                    + '\r' +'\n'
                    + M_sp( 8 )
                    + "    Result.Write = Result;"
					+ '\r' +'\n'
					+ M_sp( 8 )
					+ "    return Result.hard_link;"
                    + '\r' +'\n'
                    + M_sp( 8 )
                    + "}" 
                    + '\r' +'\n');
            }
            catch ( OutOfMemoryException CS_568 )
            {
                AL4_system.Any_exception( CS_568 );
                if( AL4_system.Recursion_counter > 1 ) throw;
                return;
            }
        }
        #endregion M_generate_New

        #region M_gen_create_base
        // Used in M_generate_New
        public virtual void M_gen_create_base( Ref_obj X_Class )
        {
            if(++C_Generator.CNT_M_gen_create_base == 0);
            // The limit check comes before the try, so a throw here skips this call's handlers and
            // finally; the counter is raised only after the check, which keeps it balanced by the
            // finally below.
            if( AL4_system.Recursion_counter > 128 ) throw new TooDeepRecursionException();
            AL4_system.Recursion_counter++;
            int CV_start = 0;
            Ref_obj C_function_ = C_Fun.NoneObj_C_Fun.hard_link;
            Ref_obj C_assign_ = C_Assign.NoneObj_C_Assign.hard_link;
            int C_i = 0;
            string C_s = "";
            int C_n = 0;
            try
            {
                // if
                if( ( ( C_Type ) X_Class.Obj ).F_Kind == C_Type.E_kind_type.CLASS && !AL4_system.Is_none( ( ( C_Type ) X_Class.Obj ).F_Base_ ) )
                {
                    // Recursing before anything is emitted puts the base class's init lines ahead
                    // of this class's lines, down to the root class that has no base.
                    this.M_gen_create_base( ( ( C_Type ) X_Class.Obj ).F_Base_ );
                }
                // Marks where this level's output starts, so the rewrite loop below touches only
                // lines added here; the base's lines were already rewritten by the recursive call.
                CV_start = F_o.Count;
                // F_new_init is shared state; the old value is kept in TCV_5 so the inner finally
                // can put it back even on the early return.
                Ref_obj TCV_5 = this.F_new_init;
                try
                {
                    // Uses the source of the class's create-base assignment; when that is a none
                    // object, nothing is emitted for this level, but the outer finally still
                    // lowers the counter.
                    this.F_new_init = ( ( C_Assign ) ( ( C_Type ) X_Class.Obj ).F_Create_base.Obj ).F_Source.Obj.Assign_hard( F_new_init );
                    if ( AL4_system.Is_none( this.F_new_init ) ) return;
                    F_o.Add(
                            M_sp( 12 )
                            + "// init base: " + ( ( C_Type ) X_Class.Obj ).M_Whole_name()
                        );
                    // A nameless synthetic function that shares the class's parse context gives
                    // the synthetic assignment a function to belong to.
                    C_function_ = C_Fun.New().Obj.Assign_hard(C_function_);
                    C_function_.Ref_dec_hard();
                    ( ( C_Fun ) C_function_.Obj.write ).F_Parse = ( ( C_Type ) X_Class.Obj ).F_Parse.Obj.Assign_hard( ( ( C_Fun ) C_function_.Obj.write ).F_Parse );
                    ( ( C_Fun ) C_function_.Obj.write ).F_A_Name_0 = "";
                    ( ( C_Fun ) C_function_.Obj ).M__Construct();
                    // Builds an assignment whose target is a variable of type X_Class named
                    // "Result", so M_gen_init_new_obj generates code aimed at the object being
                    // created in New().
                    C_assign_ = C_Assign.New().Obj.Assign_hard(C_assign_);
                    C_assign_.Ref_dec_hard();
                    ( ( C_Assign ) C_assign_.Obj.write ).F_Line = 0;
                    ( ( C_Assign ) C_assign_.Obj.write ).F_Function_ = C_function_.Obj.Assign_weak( ( ( C_Assign ) C_assign_.Obj.write ).F_Function_ );
                    ( ( C_Assign ) C_assign_.Obj.write ).F_Level = 0;
                    ( ( C_Assign ) C_assign_.Obj.write ).F_Dest = C_Expr.New().Obj.Assign_hard( ( ( C_Assign ) C_assign_.Obj.write ).F_Dest );
                    ( ( C_Assign ) C_assign_.Obj ).F_Dest.Ref_dec_hard();
                    ( ( C_Expr ) ( ( C_Assign ) C_assign_.Obj.write ).F_Dest.Obj.write ).F_Operation = C_Expr.E_operation.VAR;
                    ( ( C_Expr ) ( ( C_Assign ) C_assign_.Obj.write ).F_Dest.Obj.write ).F_Var_arg = C_Var.New().Obj.Assign_hard( ( ( C_Expr ) ( ( C_Assign ) C_assign_.Obj.write ).F_Dest.Obj.write ).F_Var_arg );
                    ( ( C_Expr ) ( ( C_Assign ) C_assign_.Obj ).F_Dest.Obj ).F_Var_arg.Ref_dec_hard();
                    ( ( C_Var ) ( ( C_Expr ) ( ( C_Assign ) C_assign_.Obj.write ).F_Dest.Obj.write ).F_Var_arg.Obj.write ).F_Line = 0;
                    ( ( C_Var ) ( ( C_Expr ) ( ( C_Assign ) C_assign_.Obj.write ).F_Dest.Obj.write ).F_Var_arg.Obj.write ).F_Type_ = X_Class.Obj.Assign_weak( ( ( C_Var ) ( ( C_Expr ) ( ( C_Assign ) C_assign_.Obj.write ).F_Dest.Obj.write ).F_Var_arg.Obj.write ).F_Type_ );
                    ( ( C_Var ) ( ( C_Expr ) ( ( C_Assign ) C_assign_.Obj ).F_Dest.Obj ).F_Var_arg.Obj ).M__Construct();
                    ( ( C_Statement ) C_assign_.Obj ).M__Construct();
                    ( ( C_Var ) ( ( C_Expr ) ( ( C_Assign ) C_assign_.Obj ).F_Dest.Obj ).F_Var_arg.Obj ).M_Set_final_name( "Result" );
                    // The text returned here is one of the lines the loop below may rewrite.
                    F_o.Add(this.M_gen_init_new_obj( C_assign_ ));
                }
                finally
                {
                    // Restores F_new_init, which is swapped for this level only, so a caller's
                    // later use of it is not affected.
                    F_new_init = TCV_5.Obj.Assign_hard( F_new_init );
                }
                // This runs after the restore and also covers the header line added above, which
                // the check below skips.
                for( C_i = CV_start; C_i <= F_o.Count - 1; C_i++ )
                {
                    C_s = F_o[C_i];
                    // if
                    if( AL4_system.Substring( C_s, 0, 1 ).Equals( "//" ) )
                    {
                        continue;
                    }
                    // A line such as "((C_X)something.Obj.write).F_a = v;" is rebuilt as the
                    // 12-space indent, then "Result", then the text from offset C_n + 7, the last
                    // dot of the eight-character ".write)." marker, onward.
                    C_n = AL4_system.Find_str( C_s, ".write)." );
                    // if
                    if( C_n > 0 )
                    {
                        F_o[C_i] = M_sp( 12 ) + "Result" 
                                + AL4_system.Substring( C_s,( C_n + 7 ),( C_s.Length - 1) );
                    }
                }
            }
            catch ( OutOfMemoryException CS_569 )
            {
                AL4_system.Any_exception( CS_569 );
                if( AL4_system.Recursion_counter > 1 ) throw;
                return;
            }
            catch ( TooDeepRecursionException CS_570 )
            {
                AL4_system.Any_exception( CS_570 );
                if( AL4_system.Recursion_counter > 1 ) throw;
                return;
            }
            finally
            {
                AL4_system.Recursion_counter--;
                // Releases the two synthetic objects on every exit path, including the early
                // return and a rethrow.
                C_function_.Ref_dec_hard();
                C_assign_.Ref_dec_hard();
            }
        }
        #endregion M_gen_create_base

        #region M_gen_init_fields
        /// <summary>
        /// Returns the text of the field assignments for X_Class, base classes first, each preceded
        /// by a "// init fld: n" header; X_Non true skips non-array fields whose type kind is 0, 1,
        /// 2 or 4, and the empty string means nothing was emitted.
        /// </summary>
        public virtual string M_gen_init_fields( Ref_obj X_Class, bool X_Non )
        {
            if(++C_Generator.CNT_M_gen_init_fields == 0);
            // Same recursion guard as M_gen_create_base: the throw comes before the try, so this
            // call's own handlers and finally never see it.
            if( AL4_system.Recursion_counter > 128 ) throw new TooDeepRecursionException();
            AL4_system.Recursion_counter++;
            string C_Result = "";
            Ref_obj C_var_ = C_Var.NoneObj_C_Var.hard_link;
            string C_s0 = "";
            string C_s = "";
            string C_name = "";
            try
            {
                int CV_31 = ( ( C_Type ) X_Class.Obj ).F_Field.Count;
                int CV_30 = 0;
				object[] CS_571;
                for(; CV_30 < CV_31; CV_30++ )
                {
                    // C_var_ holds a hard link to the current field and is released once in the
                    // finally after the loop.
                    C_var_ = ( ( C_Type ) X_Class.Obj ).F_Field[CV_30].Obj.Assign_hard(C_var_);
                    // Fields named DATA get neither a header nor a number.
                    if ( ( ( C_Var ) C_var_.Obj ).M_Final_name().Equals("DATA") ) continue;
                    // The header number is taken before F_total_init_fld is incremented, and
                    // fields skipped later by the X_Non check still use up a number.
                    CS_571 = new object[]{
                        "\r\n"
                        +   M_sp(12)
                        + "// init fld: " + AL4_system.Str( F_total_init_fld ) + '\r' +'\n'
                        +   M_sp(12)+"Result."+ ( ( C_Var ) C_var_.Obj ).M_Final_name() + " = "
                    };
var CS_572=string.Concat(CS_571);
C_s0= CS_572;
                    F_total_init_fld++;
                    if( ( ( C_Var ) C_var_.Obj ).F_Is_array )
                    {
                        // Maps the element type kind to the suffix of the array class name, for
                        // example kind 1 gives FixAInt or DynAInt, and kinds 5 and 7 both give the
                        // Obj family.
                        switch( ( ( C_Type ) ( ( C_Var ) C_var_.Obj ).F_Type_.Obj ).F_Kind )
                        {
                        case (int) 0:
                            C_s=( "Bool" );
                            break;
                        case (int) 4:
                        case (int) 6:
                            C_s=( "Byte" );
                            break;
                        case (int) 1:
                            C_s=( "Int" );
                            break;
                        case (int) 2:
                            C_s=( "Real" );
                            break;
                        case (int) 3:
                            C_s=( "Str" );
                            break;
                        case (int) 5:
                        case (int) 7:
                            C_s=( "Obj" );
                            break;
                        }
                        // if
                        if( C_s.Equals("Obj") && ( ( C_Var ) C_var_.Obj ).M_Is_weak() && !( ( C_Var ) C_var_.Obj ).F_Is_fixed )
                        {
                            // A non-fixed object array over weak references becomes DynAObjWeak.
                            C_s += "Weak";
                        }
                        // else
                        else
                        {
                            // if
                            if( 
                                (      C_s.Equals("Obj") 
                                   && !( ( C_Var ) C_var_.Obj ).F_Is_fixed 
                                   && ( new FixAInt( new int[]{5, 7} ) ).Contains(( ( C_Type ) ( ( C_Var ) C_var_.Obj ).F_Type_.Obj ).F_Kind)
                                )
                            )
                            {
                                // Other non-fixed arrays of kind 5 or 7 elements hold hard
                                // references, so they become DynAObjHard.
                                C_s += "Hard";
                            }
                        }
                        // A fixed array of objects or structures sized by an enumeration takes
                        // the item count as its size and is built below as one of a literal size.
                        if( ( ( C_Var ) C_var_.Obj ).F_Is_fixed && AL4_system.Single_symbol( ( ( C_Var ) C_var_.Obj ).F_Size_n, 0 ).Equals( "{" ) && C_s.Equals( "Obj" ) )
                        {
                            ( ( C_Var ) C_var_.Obj.write ).F_Size_value = ( ( C_Type ) ( ( C_Var ) C_var_.Obj ).F_Size_type_.Obj ).F_Items.Count;
                        }
                        else if( ( ( C_Var ) C_var_.Obj ).F_Is_fixed && AL4_system.Single_symbol( ( ( C_Var ) C_var_.Obj ).F_Size_n, 0 ).Equals( "{" ) )
                        {
                            // For an enumeration-sized fixed array of values, the size is the
                            // enumeration's item count; an enumeration of 4 items gives "new
                            // FixA<suffix><clamp>(4);".
                            CS_571 = new object[]{
                                C_Result
                                +   C_s0
                                +   "new FixA" + C_s
                                + M_clamp_array( C_var_ )
                                + "(" 
                                +   AL4_system.Str( ( ( C_Type ) ( ( C_Var ) C_var_.Obj ).F_Size_type_.Obj ).F_Items.Count )
                                +   ");" 
                                +   '\r' +'\n'
                                };
var CS_573=string.Concat(CS_571);
C_Result= CS_573;
                            // continue
                            continue;
                        }
                        // if
                        if(  ( ( C_Var ) C_var_.Obj ).F_Is_fixed
                            && ( new FixAInt( new int[]{5, 7} ) ).Contains(( ( C_Type ) ( ( C_Var ) C_var_.Obj ).F_Type_.Obj ).F_Kind) == false
                          )
                        {
                            // Fixed arrays whose element kind is neither 5 nor 7: the size
                            // argument is 0 for "*", the number for a positive F_Size_value, and
                            // otherwise the F_Size_n text as written, so a size value of 10 gives
                            // "(10);".
                            C_Result = C_Result
                                +   C_s0
                                +   "new FixA" + C_s
                                + M_clamp_array( C_var_ )
                                + "(";
                            // if
                            if( ( ( C_Var ) C_var_.Obj ).F_Size_n.Equals( "*" ) )
                            {
                                C_Result += "0";
                            }
                            // if
                            else if( ( ( C_Var ) C_var_.Obj ).F_Size_value > 0 )
                            {
                                C_Result += AL4_system.Str( ( ( C_Var ) C_var_.Obj ).F_Size_value );
                            }
                            // else
                            else
                            {
                                C_Result += ( ( C_Var ) C_var_.Obj ).F_Size_n;
                            }
                            CS_571 = new object[]{
                                C_Result
                                +   ");"
                                +   '\r' +'\n'
                                };
var CS_574=string.Concat(CS_571);
C_Result= CS_574;
                            // continue
                            continue;
                        }
                        // if
                        if( ( ( C_Var ) C_var_.Obj ).F_Is_fixed && ( ( C_Type ) ( ( C_Var ) C_var_.Obj ).F_Type_.Obj ).F_Kind == C_Type.E_kind_type.STRUCTURE 
                           && ( 
                               !( ( C_Var ) C_var_.Obj ).F_Size_n.Equals("")  
                               || ( ( C_Var ) C_var_.Obj ).F_Size_value > 0 
                           )
                        )
                        {
                            // if
                            if( ( ( C_Var ) C_var_.Obj ).F_Size_n.Equals("") )
                            {
                                ( ( C_Var ) C_var_.Obj.write ).F_Size_n = AL4_system.Str( ( ( C_Var ) C_var_.Obj ).F_Size_value );
                            }
                            // Each structure array gets a new temporary name, built from the
                            // incremented counter, so two in one class don't clash.
                            F_total_temp_new_obj++;
                            C_name = "temp__" + AL4_system.Str( F_total_temp_new_obj );
                            CS_571 = new object[]{
                                C_Result 
                                +   F_spaces 
                                +   "DynAObjHard " + C_name + " = new DynAObjHard(" 
                                +   ( ( C_Type ) ( ( C_Type ) ( ( C_Var ) C_var_.Obj ).F_Type_.Obj ).F_In_class_.Obj ).F_Final_name + "." 
                                +   ( ( C_Type ) ( ( C_Var ) C_var_.Obj ).F_Type_.Obj ).F_Final_name 
                                +   ".NoneObj_"
                                +   ( ( C_Type ) ( ( C_Var ) C_var_.Obj ).F_Type_.Obj ).F_Final_name + ".hard_link);"
                                +   '\r' +'\n'
                            };
var CS_575=string.Concat(CS_571);
C_Result= CS_575;
// The temporary DynAObjHard is filled with F_Size_value new structure instances before the fixed
// array is built over it.
C_Result += 
                                    F_spaces + "for (int k=0; k < " + AL4_system.Str( ( ( C_Var ) C_var_.Obj ).F_Size_value ) + "; k++)"
                                +   F_spaces + "  " + C_name + ".Add(" 
                                            + ( ( C_Type ) ( ( C_Var ) C_var_.Obj ).F_Type_.Obj ).F_Final_name + ".New());";
                            // The fixed array is built over the temporary's whole range, from 0 to
                            // Count-1.
                            C_s0 = C_s0
                                +   "new FixA" + C_s
                                + M_clamp_array( C_var_ )
                                + "(" + C_name +", 0, " + C_name + ".Count-1);";
                            C_Result += C_s0 + ";";
                            // continue
                            continue;
                        }
                        // if
                        if( ( ( C_Var ) C_var_.Obj ).F_Is_fixed )
                        {
                            // The rest of this branch handles non-fixed arrays and fixed arrays of
                            // kind 5 or 7 elements that are not sized by an enumeration.
                            C_s0 += "new FixA" + C_s + M_clamp_array( C_var_ );
                        }
                        // else
                        else
                        {
                            C_s0 += "new DynA" + C_s;
                        }
                        // if
                        if( ( ( C_Type ) ( ( C_Var ) C_var_.Obj ).F_Type_.Obj ).F_Kind == C_Type.E_kind_type.CLASS )
                        {
                            // Class arrays are given the class's NoneObj hard link as their
                            // constructor argument; a non-fixed weak array of class Foo yields
                            // "new DynAObjWeak(Foo.NoneObj_Foo.hard_link)".
                            CS_571 = new object[]{
                                C_s0
                                +   "(" 
                                +   ( ( C_Type ) ( ( C_Var ) C_var_.Obj ).F_Type_.Obj ).F_Final_name 
                                +   ".NoneObj_"
                                +   ( ( C_Type ) ( ( C_Var ) C_var_.Obj ).F_Type_.Obj ).F_Final_name + ".hard_link"
                                // A fixed array gets its size, as the fixed arrays of values above.
                                +   ( ( ( C_Var ) C_var_.Obj ).F_Is_fixed ? ", " + ( ( ( C_Var ) C_var_.Obj ).F_Size_value > 0 ? AL4_system.Str( ( ( C_Var ) C_var_.Obj ).F_Size_value ) : ( ( C_Var ) C_var_.Obj ).F_Size_n ) : "" ) + ")"
                            };
var CS_577=string.Concat(CS_571);
C_s0= CS_577;
                        }
                        // else if
                        else if( ( ( C_Type ) ( ( C_Var ) C_var_.Obj ).F_Type_.Obj ).F_Kind == C_Type.E_kind_type.STRUCTURE )
                        {
                            // Structure types are named through their enclosing class
                            // (F_In_class_), as Outer.S.NoneObj_S.hard_link; unlike the class
                            // case, no size argument is added.
                            CS_571 = new object[]{
                                C_s0+ "(" 
                                +   ( ( C_Type ) ( ( C_Type ) ( ( C_Var ) C_var_.Obj ).F_Type_.Obj ).F_In_class_.Obj ).F_Final_name + "." 
                                +   ( ( C_Type ) ( ( C_Var ) C_var_.Obj ).F_Type_.Obj ).F_Final_name 
                                +   ".NoneObj_"
                                +   ( ( C_Type ) ( ( C_Var ) C_var_.Obj ).F_Type_.Obj ).F_Final_name + ".hard_link)"};
var CS_578=string.Concat(CS_571);
C_s0= CS_578;
                        }
                        // else
                        else
                        {
                            // Arrays of value kinds need no constructor argument.
                            C_s0 += "()";
                        }
                    }
                    // else
                    else
                    {
                        // With X_Non true, scalar fields of kinds 0, 1, 2 and 4 are left out; the
                        // header text in C_s0 is dropped with them.
                        if( 
                           X_Non 
                           && (new FixAInt( new int[]{0, 1, 2, 4} )).Contains( ( ( C_Type ) ( ( C_Var ) C_var_.Obj ).F_Type_.Obj ).F_Kind )
                        )
                        {
                            // Continue:
                            continue;
                        }
                        // if
                        if( !AL4_system.Is_none( ( ( C_Var ) C_var_.Obj ).F_Initial_ ) )
                        {
                            // A declared initial value takes precedence over the structure and
                            // none-value defaults.
                            C_s0 += this.M_gen_expr( ( ( C_Var ) C_var_.Obj ).F_Initial_ );
                        }
                        // else if
                        else if( ( ( C_Type ) ( ( C_Var ) C_var_.Obj ).F_Type_.Obj ).F_Kind == C_Type.E_kind_type.STRUCTURE )
                        {
                            // A structure field without an initial value gets a fresh instance
                            // through Outer.S.New(), not a shared placeholder.
                            CS_571 = new object[]{
                                C_s0
                                +    ( ( C_Type ) ( ( C_Type ) ( ( C_Var ) C_var_.Obj ).F_Type_.Obj ).F_In_class_.Obj ).F_Final_name 
                                +   "." + ( ( C_Type ) ( ( C_Var ) C_var_.Obj ).F_Type_.Obj ).F_Final_name 
                                +   ".New()"};
var CS_579=string.Concat(CS_571);
C_s0= CS_579;
                        }
                        // else
                        else
                        {
                            // M_gen_none_val supplies the default text for the field's type.
                            C_s0 += M_gen_none_val( ( ( C_Var ) C_var_.Obj ).F_Type_ );
                        }
                    }
                    // Every field that reaches here adds its header plus "Result.name = value;" to
                    // the result.
                    C_Result+= C_s0+";";
                }

                // if
                if( !C_Result.Equals( "" ) )
                {
                            // The class-name header is added only when at least one field produced
                            // text, so a class with no fields, or only DATA fields, contributes
                            // nothing of its own.
                            CS_571 = new object[]{
                        "\r\n"
                        + M_sp(12) + "// init fields: " + ( ( C_Type ) X_Class.Obj ).F_Final_name
                        +   '\r' +'\n'
                        +   C_Result
                        +   ""
                    };
var CS_580=string.Concat(CS_571);
C_Result= CS_580;
                }
                // if
                if( !AL4_system.Is_none( ( ( C_Type ) X_Class.Obj ).F_Base_ ) )
                {
                    // The base's text goes before this class's text, so the root class's fields
                    // come first; the base is always called with X_Non false, whatever this call's
                    // X_Non is.
                    CS_571 = new object[]{
                        this.M_gen_init_fields( ( ( C_Type ) X_Class.Obj ).F_Base_, false )
                        +   '\r' +'\n'
                        +   C_Result
                    };
var CS_581=string.Concat(CS_571);
C_Result= CS_581;
                }
                return C_Result;
            }
            catch ( OutOfMemoryException CS_582 )
            {
                // On a handled exception an empty string is returned, which callers treat as
                // having no fields.
                AL4_system.Any_exception( CS_582 );
                if( AL4_system.Recursion_counter > 1 ) throw;
                return "";
            }
            catch ( TooDeepRecursionException CS_583 )
            {
                AL4_system.Any_exception( CS_583 );
                if( AL4_system.Recursion_counter > 1 ) throw;
                return "";
            }
            finally
            {
                // Lowers the counter that was raised after the limit check and drops the last
                // field reference held in C_var_.
                AL4_system.Recursion_counter--;
                C_var_.Ref_dec_hard();
            }
        }
        #endregion M_gen_init_fields

        #region M_get_set_link
        /// <summary>
        /// Builds a three-line accessor block indented 8 spaces; X_Link "write" and X_Cl "Foo" give
        /// get { return (Foo)write; } and set { write = value; } inside braces.
        /// </summary>
        public static string M_get_set_link( string X_Link, string X_Cl )
        {
            if(++C_Generator.CNT_M_get_set_link == 0);
            string Local_result_variable_C_get_set_link = "";
            string[] CS_584 = new string[]{
                    M_sp( 8 ),
                    "{",
                    "\r\n" 
                    + M_sp( 8 ),
                    "    get { return (",
                    X_Cl,
                    ")",
                    X_Link,
                    "; }",
                    "\r\n" 
                    + M_sp( 8 ),
                    "    set { ",
                    X_Link,
                    " = value; }",
                    "\r\n" 
                    + M_sp( 8 ),
                    "}"
                };
var CS_585=string.Concat(CS_584);
            Local_result_variable_C_get_set_link= CS_585;
            return Local_result_variable_C_get_set_link;
        }
        #endregion M_get_set_link

        #region M_generate_NONE
        /// <summary>
        /// Emits the per-class placeholder machinery: the NoneObj_ and DummyObj_ statics, an
        /// init_class_ method that builds them, and the NONE_base_obj and NONE_obj_instance
        /// overrides.
        /// </summary>
        public virtual void M_generate_NONE( Ref_obj X_Class )
        {
            if(++C_Generator.CNT_M_generate_NONE == 0);
            string C_name = "";
            try
            {
                // As in the other generators, X_Class.Obj is cast to C_Type with no check.
                C_name = ( ( C_Type ) X_Class.Obj ).F_Final_name;
                // Both statics are built through New_nofields, so they never run field or base
                // initialisation; NoneObj's hard-link count is set to -1, it is flagged
                // Is_NONE_object, and its write is pointed at DummyObj.
                F_o.Add
					(
						"\r\n" 
						+	M_sp( 8 ) 
						+	"public static " 
						+	C_name + " NoneObj_" + C_name
						+	";" 
						+	'\r' +'\n' 
						+	M_sp( 8 ) 
						+	"public static " 
						+	C_name + " DummyObj_" + C_name
						+	";"
                        + '\r' +'\n'
                        + '\r' +'\n'
						+	M_sp( 8 )
						+	"public static void init_class_" + C_name + "()" 
						+	'\r' +'\n' 
						+	M_sp( 8 ) 
						+	"{" 
						+	'\r' +'\n' 
						+	M_sp( 8 ) 
						+	"    NoneObj_" + C_name
						+	" = (" + C_name + ")" + C_name + ".New_nofields().Obj;" 
						+	'\r' +'\n' 
						+	M_sp( 8 ) 
						+	'\t' 
						+	"  NoneObj_" + C_name + ".hard_link.Count = -1;" 
						+	'\r' +'\n' 
						+	M_sp( 8 ) 
						+	"    NoneObj_" + C_name + ".Is_NONE_object = true;" 
						+	'\r' +'\n' 
						+	M_sp( 8 ) 
						+	"    DummyObj_" + C_name
						+	" = (" + C_name + ")" + C_name + ".New_nofields().Obj;" 
						+	'\r' +'\n' 
						+	M_sp( 8 ) 
						+	"    NoneObj_" + C_name + ".write = DummyObj_" + C_name 
						+	";"
					);
                // Structures don't get the Noneclass_ DO wrappers; for other kinds these lines
                // must be added before the next chunk, which closes init_class_.
                if( !( ( ( C_Type ) X_Class.Obj ).F_Kind == C_Type.E_kind_type.STRUCTURE ) )
                {
                    F_o.Add(
                    "\r\n" 
						+	M_sp( 8 ) 
						+	"    NoneObj_" + C_name + ".DO = new Noneclass_" + C_name + "(" 
						+	'\r' +'\n' 
						+	M_sp( 8 ) 
						+	"          NoneObj_" + C_name
						+	");" 
						+	'\r' +'\n' 
						+	M_sp( 8 ) 
						+	"    DummyObj_" + C_name + ".DO = new Noneclass_" + C_name + "(" 
						+	'\r' +'\n' 
						+	M_sp( 8 ) 
						+	"          DummyObj_" + C_name
						+	");"
                        );
                }
                // This chunk ends with "return " and is completed by the two appends below.
                F_o.Add
					(
						M_sp( 8 ) 
						+	"}" 
						+	'\r' +'\n' 
						+	'\r' +'\n' 
						+	M_sp( 8 ) 
						+	"public override AL4_object NONE_base_obj()" 
						+	'\r' +'\n' 
						+	M_sp( 8 ) 
						+	"{" 
						+	'\r' +'\n' 
						+	M_sp( 8 ) 
						+	"    return "
					);
                // if
                if( AL4_system.Is_none( ( ( C_Type ) X_Class.Obj ).F_Base_ ) )
                {
                    // A class with no base returns null from NONE_base_obj.
                    F_o[F_o.Count-1] += "null";
                }
                // else
                else
                {
                    // With a base, NONE_base_obj returns the base's NoneObj_ static, qualified by
                    // the base's final name.
                    F_o[F_o.Count-1] += ( ( C_Type ) ( ( C_Type ) X_Class.Obj ).F_Base_.Obj ).F_Final_name + ".NoneObj_" + ( ( C_Type ) ( ( C_Type ) X_Class.Obj ).F_Base_.Obj ).F_Final_name;
                }
                F_o[F_o.Count-1] += ";";
                // NONE_obj_instance returns the hard link of this class's NoneObj_, which
                // init_class_ must have set first.
                F_o.Add(
						M_sp( 8 ) 
						+	"}" 
						+	'\r' +'\n' 
						+	'\r' +'\n' 
						+	M_sp( 8 ) 
						+	"public override Ref_obj NONE_obj_instance()" 
						+	'\r' +'\n' 
						+	M_sp( 8 ) 
						+	"{" 
						+	'\r' +'\n' 
						+	M_sp( 8 ) 
						+	"    return NoneObj_" + C_name + ".hard_link;" 
						+	'\r' +'\n' 
						+	M_sp( 8 ) 
						+	"}" 
						+	'\r' +'\n'
					);
            }
            catch ( OutOfMemoryException CS_586 )
            {
                // As elsewhere, out-of-memory is reported and rethrown only inside a nested
                // counted call; otherwise the output for this class may be left partly written.
                AL4_system.Any_exception( CS_586 );
                if( AL4_system.Recursion_counter > 1 ) throw;
                return;
            }
        }
        #endregion M_generate_NONE
    }
}
