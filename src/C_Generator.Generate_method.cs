/*
 * Emits generated C# source lines into the shared output list F_o and maps language type kinds to
 * C# type names. M_generate_constant_array writes a static array declaration, wrapping its items
 * across lines. M_type_gen and M_type_gen_A turn a type's kind code and an option string into a
 * scalar or array-class name; the option letters they test for with Contains are the same letters
 * M_A_if, M_F_if and M_W_if return. M_generate_method sets F_current_generated_fun for the
 * duration of generation and restores it in a finally block. After generating, it edits its own
 * newly appended lines in place, either activating or removing the commented try/finally markers
 * depending on whether the method has temporaries.
 */
using System;
using AL4;
namespace AL4_project {
public partial class C_Generator: AL4_object {
/// <summary>
/// Appends a blank line, then "public static T[] name = {", then the items on lines indented by 12
/// spaces, and closes the last line with "};". Items are taken in F_Items_ order and each is
/// rendered by M_gen_const_value. With no items, the 12-space line trims to empty and becomes just
/// "};".
/// </summary>
public virtual void M_generate_constant_array(Ref_obj X_C)
{
            // Per-method call counter; every method in this file bumps its own counter on entry.
            ++CNT_M_generate_constant_array;
                                // Starts as the None object's hard link so the finally block
                                // always has a reference to release with Ref_dec_hard, even if the
                                // loop never runs or an exception occurs early.
                                Ref_obj I_c_Val = C_Var.NoneObj_C_Var.hard_link;
                                string I_val_s;
                                try
                                {
                                                                                // The blank line separates this declaration from
                                                                                // whatever was emitted before it.
                                                                                F_o.Add("");
                                                                                                                                                                                                                                                                                                    {
                                                                                                // The element type comes from M_type_gen with an
                                                                                                // empty option string, which contains no "A", so it
                                                                                                // is always the scalar name (for example "int" or
                                                                                                // "Ref_obj"), and "[]" is appended here.
                                                                                                F_o.Add((M_sp((((8))))+"public static "+M_type_gen(((C_Var)X_C.Obj).F_Type_,"")+"[] "+((C_Var)X_C.Obj).M_Final_name()+" = {"));
                                                                                                                                                                                          // Opens the first item line with 12 spaces of
                                                                                                                                                                                          // indent; the loop below always appends to F_o's
                                                                                                                                                                                          // last element, so this line must exist before the
                                                                                                                                                                                          // first item.
                                                                                                                                                                                          F_o.Add(M_sp((((12)))));
                                                                                                }
                                                                                                                                                        int I_l;
                                                                                                                                                        int I_i;
                                                                                                                                                        {
                                                                                                                                                                            // The item count is read once before the loop; the
                                                                                                                                                                            // loop reads F_Items_ only by index.
                                                                                                                                                                            I_l=((C_Var)X_C.Obj).F_Items_.Count;I_i=0;
                                                                                                                                                        for(;I_i<I_l;I_i++)
                                                                                                                                                        {
                                                                                                                                                                            // Re-points I_c_Val at the current item through
                                                                                                                                                                            // Assign_hard, passing the previously held value in,
                                                                                                                                                                            // so the single variable tracks the item being
                                                                                                                                                                            // rendered.
                                                                                                                                                                            I_c_Val=((C_Var)X_C.Obj).F_Items_[I_i].Obj.Assign_hard(I_c_Val);
                                                                                                                                                                // I_val_s is the source text of one item, without
                                                                                                                                                                // the separator.
                                                                                                                                                                I_val_s = M_gen_const_value(I_c_Val);
                                                                                                                                                                    // Wraps only when the line is already at least 50
                                                                                                                                                                    // characters and adding the value would reach 79 or
                                                                                                                                                                    // more. Example: a 60-character line plus a
                                                                                                                                                                    // 20-character value gives 80, so a fresh 12-space
                                                                                                                                                                    // line is started. A 40-character line always
                                                                                                                                                                    // receives the value even if the total exceeds 79,
                                                                                                                                                                    // so very long values can produce long lines.
                                                                                                                                                                    if (F_o[F_o.Count - 1].Length >= 50 && F_o[F_o.Count - 1].Length + I_val_s.Length >= 79){
                                                                                                                                                                                                                                                                F_o.Add(M_sp(12));
                                                                                                                                                                    }
                                                                                                                                                                                                    // Each value is followed by ", ", so the last line
                                                                                                                                                                                                    // always ends with a comma and space after at least
                                                                                                                                                                                                    // one item.
                                                                                                                                                                                                    F_o[F_o.Count - 1] = F_o[F_o.Count - 1] + I_val_s + ", ";
                                                                                                                                                        }}
                                                                                                                                                        // Trims trailing spaces, drops the final comma and
                                                                                                                                                        // closes the initializer. Example: "            1,
                                                                                                                                                        // 2, " becomes "            1, 2};".
                                                                                                                                                        F_o[F_o.Count - 1] = C_String_functions.M_Remove_trailing(C_String_functions.M_TrimR(F_o[F_o.Count - 1]),",") + "};";
                                                }catch(System.OutOfMemoryException I_Evariable){AL4_system.Any_exception(I_Evariable);if(AL4_system.Recursion_counter>1) throw;}finally
                                {
                                                                                // Releases the hard reference held in I_c_Val on
                                                                                // every exit path.
                                                                                I_c_Val.Ref_dec_hard();
                                }
}
/// <summary>
/// Returns "A" when the flag is set and "" otherwise. "A" is the letter M_type_gen and M_type_gen_A
/// test for to select an array type instead of a scalar.
/// </summary>
public static string M_A_if(bool X_A)
{
            ++CNT_M_A_if;
                                // An empty default means that concatenating the outputs of the
                                // three flag helpers yields only the letters whose flags are true.
                                string I_op = "";
                                                    if (X_A)
                                                    {
                                                                        I_op = "A";
                                                    }
                                return I_op;
}
/// <summary>
/// Returns "F" or "". M_type_gen tests for this letter, together with "A", to choose the FixA*
/// names instead of the DynA* names.
/// </summary>
public static string M_F_if(bool X_F)
{
            ++CNT_M_F_if;
                                string I_op = "";
                                                    if (X_F)
                                                    {
                                                                        I_op = "F";
                                                    }
                                return I_op;
}
/// <summary>
/// Returns "W" or "". The type helpers test for this letter to append "Weak" rather than "Hard" to
/// object array names.
/// </summary>
public static string M_W_if(bool X_W)
{
            ++CNT_M_W_if;
                                string I_op = "";
                                                    if (X_W)
                                                    {
                                                                        I_op = "W";
                                                    }
                                return I_op;
}
public static string M_type_gen_A(Ref_obj X_T, string X_Op)
{
            ++CNT_M_type_gen_A;
                                string I_type_name = "";
                try
                {
                                                                                // The letter tests use Contains, so letter order and
                                                                                // any extra characters in X_Op do not matter.
                                                                                if (!X_Op.Contains("A"))
                                                                                {
                                                                                                    return M_type_gen(X_T,X_Op);
                                                                                }
                                                                                                // Kind codes share names the same way M_type_gen
                                                                                                // does: 4 and 6 both give the byte array, and 5 and
                                                                                                // 7 both give the object array. A kind not listed
                                                                                                // leaves I_type_name as "".
                                                                                                switch (((C_Type)X_T.Obj).F_Kind)
                                                                                {
                                                                                                case 0 :
                                                                                                                                I_type_name ="ArrayBool";
                                                                                                break ;
                                                                                                case 4 :
                                                                                                case 6 :
                                                                                                                                I_type_name ="ArrayByte";
                                                                                                break ;
                                                                                                case 1 :
                                                                                                                                I_type_name ="ArrayInt";
                                                                                                break ;
                                                                                                case 2 :
                                                                                                                                I_type_name ="ArrayReal";
                                                                                                break ;
                                                                                                case 3 :
                                                                                                                                I_type_name ="ArrayStr";
                                                                                                break ;
                                                                                                case 5 :
                                                                                                case 7 :
                                                                                                                                I_type_name ="ArrayObj";
                                                                                                // Only object arrays carry a reference strength.
                                                                                                // Example: kind 7 with "AW" gives "ArrayObjWeak",
                                                                                                // and with "A" alone it gives "ArrayObjHard".
                                                                                                if (X_Op.Contains("W"))
                                                                                                {
                                                                                                                    I_type_name=I_type_name+"Weak";
                                                                                                }
                                                                                                else
                                                                                                {
                                                                                                                    I_type_name=I_type_name+"Hard";
                                                                                                }
                                                                                                break ;
                                                                                                }
                                                                                                // Unknown kinds reach this line with the empty
                                                                                                // string.
                                                                                                return I_type_name;
                }catch(System.OutOfMemoryException I_Evariable){AL4_system.Any_exception(I_Evariable);if(AL4_system.Recursion_counter>1) throw;
                        // When an out-of-memory exception is reported and not rethrown, the caller
                        // receives an empty type name.
                        return "";
                }finally
                {
                }
}
/// <summary>
/// Maps F_Kind to a C# scalar name first: 0 bool, 1 int, 2 double, 3 string, 4 and 6 byte, 5 and 7
/// Ref_obj. With "A" in X_Op, the scalar name is then replaced by a dynamic-array (DynA*) or
/// fixed-array (FixA*) class name, depending on "F".
/// </summary>
public static string M_type_gen(Ref_obj X_T, string X_Op)
{
            ++CNT_M_type_gen;
                                string I_type_name = "";
                try
                {
                                                                                // This first switch always runs, so the scalar name
                                                                                // is ready for the early return. An unlisted kind
                                                                                // leaves "".
                                                                                switch (((C_Type)X_T.Obj).F_Kind)
                                                                                {
                                                                                case 0 :
                                                                                                                I_type_name = "bool";
                                                                                break ;
                                                                                case 4 :
                                                                                case 6 :
                                                                                                                /*fall through*/
                                                                                                                I_type_name = "byte";
                                                                                break ;
                                                                                case 1 :
                                                                                                                I_type_name = "int";
                                                                                break ;
                                                                                case 2 :
                                                                                                                I_type_name = "double";
                                                                                break ;
                                                                                case 3 :
                                                                                                                I_type_name = "string";
                                                                                break ;
                                                                                case 5 :
                                                                                case 7 :
                                                                                                                /*fall through*/
                                                                                                                I_type_name = "Ref_obj";
                                                                                break ;
                                                                                }
                                                                                                // Without "A" the other letters are irrelevant.
                                                                                                // Example: kind 2 with option "F" still returns
                                                                                                // "double".
                                                                                                if (!X_Op.Contains("A"))
                                                                                {
                                                                                                    return I_type_name;
                                                                                }
                                                                                // No "F" selects the DynA* family.
                                                                                if (!X_Op.Contains("F"))
                                                                                {
                                                                                                // Example: kind 5 with "AW" gives "DynAObjWeak", and
                                                                                                // kind 5 with "A" gives "DynAObjHard". Unlisted
                                                                                                // kinds keep "" because the first switch also
                                                                                                // produced "".
                                                                                                switch (((C_Type)X_T.Obj).F_Kind)
                                                                                                {
                                                                                                case 0 :
                                                                                                                                I_type_name ="DynABool";
                                                                                                break ;
                                                                                                case 4 :
                                                                                                case 6 :
                                                                                                                                I_type_name ="DynAByte";
                                                                                                break ;
                                                                                                case 1 :
                                                                                                                                I_type_name ="DynAInt";
                                                                                                break ;
                                                                                                case 2 :
                                                                                                                                I_type_name ="DynAReal";
                                                                                                break ;
                                                                                                case 3 :
                                                                                                                                I_type_name ="DynAStr";
                                                                                                break ;
                                                                                                case 5 :
                                                                                                case 7 :
                                                                                                                                // The Weak/Hard suffix exists only for object arrays
                                                                                                                                // in the DynA* family.
                                                                                                                                I_type_name ="DynAObj";
                                                                                                if (X_Op.Contains("W"))
                                                                                                {
                                                                                                                    I_type_name=I_type_name+"Weak";
                                                                                                }
                                                                                                else
                                                                                                {
                                                                                                                    I_type_name=I_type_name+"Hard";
                                                                                                }
                                                                                                break ;
                                                                                                }
                                                                                }
                                                                                else
                                                                                {
                                                                                                // "A" together with "F" selects the FixA* family.
                                                                                                switch (((C_Type)X_T.Obj).F_Kind)
                                                                                                {
                                                                                                case 0 :
                                                                                                                                I_type_name ="FixABool";
                                                                                                break ;
                                                                                                case 4 :
                                                                                                case 6 :
                                                                                                                                I_type_name ="FixAByte";
                                                                                                break ;
                                                                                                case 1 :
                                                                                                                                I_type_name ="FixAInt";
                                                                                                break ;
                                                                                                case 2 :
                                                                                                                                I_type_name ="FixAReal";
                                                                                                break ;
                                                                                                case 3 :
                                                                                                                                I_type_name ="FixAStr";
                                                                                                break ;
                                                                                                case 5 :
                                                                                                case 7 :
                                                                                                                                // Unlike the DynA* and Array* object names, FixAObj
                                                                                                                                // gets no Weak or Hard suffix, so "W" has no effect
                                                                                                                                // here. Example: kind 7 with "AFW" gives "FixAObj".
                                                                                                                                I_type_name ="FixAObj";
                                                                                                break ;
                                                                                                }
                                                                                }
                                                                                                // Returns the array class name, or "" for an
                                                                                                // unlisted kind.
                                                                                                return I_type_name;
                }catch(System.OutOfMemoryException I_Evariable){AL4_system.Any_exception(I_Evariable);if(AL4_system.Recursion_counter>1) throw;
                        // An out-of-memory exception that is only reported yields an empty type
                        // name.
                        return "";
                }finally
                {
                }
}
/// <summary>
/// Generates one function through M_do_generate_method and then post-processes the lines it
/// appended to F_o. Local variables marked with F_Line -2 are dropped from the function's list.
/// Among the last output lines, the "//try" and "//finally" markers are either uncommented or
/// removed, depending on whether temporaries are present.
/// </summary>
public virtual void M_generate_method(Ref_obj X_F)
{
            ++CNT_M_generate_method;
                                int I_tries_start_pos = 0;
                                bool I_there_are_temps = false;
                                int I_i = 0;
                                int I_cnt = 0;
                                string I_s = "";
                // A None function produces no output and leaves F_current_generated_fun untouched.
                if(AL4_system.Is_none(X_F))
                {
                                    return ;
                }
                                // The previous current function is saved so that nested generation
                                // can restore it; the finally block puts it back.
                                Ref_obj I_old_method = F_current_generated_fun;
                try
                {
                                                    // F_current_generated_fun is shared state that the
                                                    // generation code can read while this function is
                                                    // being emitted.
                                                    F_current_generated_fun = X_F.Obj.Assign_hard(F_current_generated_fun);
                                                    // Resets F_new_init to the None expression before
                                                    // each method. It is not restored in the finally
                                                    // block.
                                                    F_new_init = C_Expr.NoneObj_C_Expr.hard_link.Obj.Assign_hard(F_new_init);
                                                                        // Remembers where this method's output begins, so
                                                                        // the marker scan below never looks at lines emitted
                                                                        // before this call.
                                                                        I_tries_start_pos = F_o.Count;
                                                                        M_do_generate_method(X_F);
                                                                        // Temporaries are checked after generation, so
                                                                        // anything M_do_generate_method adds to the function
                                                                        // is already counted.
                                                                        I_there_are_temps = M_list_temps_present(X_F);
                                                                        // Iterates backward so that each Delete shifts only
                                                                        // indices already visited.
                                                                        for (I_i=((C_Fun)X_F.Obj).F_Local_var.Count - 1;I_i >= 0;I_i--)
                                                                        {
                                                                                    // Locals whose F_Line is -2 are removed from
                                                                                    // F_Local_var after generation; other locals stay.
                                                                                    if (((C_Var)((C_Fun)X_F.Obj).F_Local_var[I_i].Obj).F_Line == -2)
                                                                                    {
                                                                                                        ((C_Fun)X_F.Obj).F_Local_var.Delete(I_i);
                                                                                    }
                                                                        }
                                                                        // I_cnt counts the marker lines handled, capped at
                                                                        // two by the check inside the loop.
                                                                        I_cnt = 0;
                                                                                    // Scans from the last output line backward, down to
                                                                                    // one line past the method's first emitted line.
                                                                                    // That first line is never inspected.
                                                                                    for (I_i=F_o.Count - 1;I_i >= I_tries_start_pos + 1;I_i--)
                                                                                    {
                                                                                                    // Stops after two markers. Only the two markers
                                                                                                    // nearest the end of the output are changed; any
                                                                                                    // earlier ones stay as they are.
                                                                                                    if (I_cnt >= 2)
                                                                                                    {
                                                                                                                         break ;
                                                                                                    }
                                                                                                    // Trimming lets the match ignore indentation.
                                                                                                    I_s = C_String_functions.M_Trim(F_o[I_i]);
                                                                                                    // A line matches only if its whole trimmed text is
                                                                                                    // exactly "//try" or "//finally".
                                                                                                    if (new FixAStr(new string[] {"//try", "//finally"}).Contains(I_s))
                                                                                                    {
                                                                                                                    // With temporaries, the try/finally structure is
                                                                                                                    // kept by activating the commented markers.
                                                                                                                    if (I_there_are_temps)
                                                                                                                    {
                                                                                                                                        // Removing "//" turns "//try" into "try" and
                                                                                                                                        // "//finally" into "finally", keeping the original
                                                                                                                                        // indentation.
                                                                                                                                        F_o[I_i]=C_String_functions.M_Replace(F_o[I_i],"//","");
                                                                                                                                        I_cnt++;
                                                                                                                    }
                                                                                                                    else
                                                                                                                    {
                                                                                                                                        // Without temporaries the marker line is deleted.
                                                                                                                                        // The lines after it move up one index, so F_o[I_i]
                                                                                                                                        // now holds the line that followed the marker.
                                                                                                                                        F_o.Delete(I_i);
                                                                                                                                        I_cnt++;
                                                                                                                                        // After a deleted "//finally", checks whether the
                                                                                                                                        // next two lines are exactly "{ //begin finally2"
                                                                                                                                        // and "} //end of finally", which means the finally
                                                                                                                                        // block is empty.
                                                                                                                                        if (I_s.Equals("//finally") && C_String_functions.M_Trim(F_o[I_i + 1]).Equals("} //end of finally") && C_String_functions.M_Trim(F_o[I_i]).Equals("{ //begin finally2"))
                                                                                                                                        {
                                                                                                                                                            // Deletes the higher index first, so the lower index
                                                                                                                                                            // still points at "{ //begin finally2" when it is
                                                                                                                                                            // removed. This drops the empty finally block
                                                                                                                                                            // entirely.
                                                                                                                                                            F_o.Delete(I_i + 1);
                                                                                                                                                            F_o.Delete(I_i);
                                                                                                                                        }
                                                                                                                    }
                                                                                                    }
                                                                                    }
                }finally
                {
                                                    // Restores the function saved on entry, even when
                                                    // generation throws.
                                                    F_current_generated_fun = I_old_method.Obj.Assign_hard(F_current_generated_fun);
                }
}
}
}
