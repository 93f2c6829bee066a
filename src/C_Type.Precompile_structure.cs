/*
 * Parses a structure declaration and builds a STRUCTURE-kind C_Type owned by the current type. It
 * reads one or more brace-wrapped names, then ":", then one member line per field until a "." ends
 * the structure. The same parser object F_Parse is shared by every step and advanced in strict
 * order. For each member it creates a C_Var holding the type, names, optional array size and up to
 * two modifiers. Problems are reported through M_Err and parsing continues.
 */
namespace AL4_project
{
    // Types of structures
    public partial class C_Type : AL4.AL4_object
    {
        // Scan structure which is not a class. Lexical item(s)
        public virtual void M_precompile_structure()
        {
            // Counts calls to this method; the empty branch does nothing.
            if ((CNT_M_precompile_structure = (CNT_M_precompile_structure + 1)) == 0)
            {
            }
            // Declaration
            AL4.Ref_obj Result_obj = NoneObj_C_Type.hard_link;
            string Name_n = "";
            AL4.DynAStr Already_types = new AL4.DynAStr();
            int IN = 0;
            // Next field object
            AL4.Ref_obj Field_obj = C_Var.NoneObj_C_Var.hard_link;
            // Type name entry for array type check
            int B_arr = 0;
            bool Fixed_success = false;
            int A1 = 0;
            string Modifier_n = "";
            try
            {
                // Only OutOfMemoryException is caught here; the finally block below still releases
                // the locals on every exit path.
                try
                {
                    // Create structure object
                    // In which class it is described
                    // Line of structure definition
                    Result_obj = New().Obj.Assign_hard(Result_obj);
                    // The new structure is owned by the type being compiled, while F_Structures_
                    // below holds only a weak link to it.
                    Result_obj.Obj.Owned_by(hard_link);
                    ((C_Type)Result_obj.Obj.write).F_Parse = F_Parse.Obj.Assign_hard(((C_Type)Result_obj.Obj.write).F_Parse);
                    ((C_Type)Result_obj.Obj.write).F_Base_ = NoneObj_C_Type.hard_link.Obj.Assign_weak(((C_Type)Result_obj.Obj.write).F_Base_);
                    ((C_Type)Result_obj.Obj.write).F_Kind = C_Type.E_kind_type.STRUCTURE;
                    ((C_Type)Result_obj.Obj.write).F_In_class_ = hard_link.Obj.Assign_weak(((C_Type)Result_obj.Obj.write).F_In_class_);
                    ((C_Type)Result_obj.Obj.write).F_Line = ((C_Parser)F_Parse.Obj).F_Line;
                    ((C_Type)Result_obj.Obj.write).F_Original_type_index = -1;
                    // Construct
                    ((C_Type)Result_obj.Obj).M_CONSTRUCT();
                    // Adding it to the current structures list
                    F_Structures_.Add_obj_weak(Result_obj);
                    // Scanning of structure name
                    ((C_Parser)F_Parse.Obj).M_Wait("{");
                    ((C_Parser)F_Parse.Obj).M_Scan_names(((C_Type)Result_obj.Obj).F_Names, "");
                    // Additional name
                    int FOR_LIMIT_1 = ((C_Type)Result_obj.Obj).F_Names.Count;
                    // Each scanned name is rewritten in place with braces, so "point" is stored as
                    // "{point}".
                    for (IN = 0; IN < FOR_LIMIT_1; IN++)
                    {
                        Name_n = ((C_Type)Result_obj.Obj).F_Names[IN];
                        ((C_Type)Result_obj.Obj.write).F_Names[IN] = "{" + Name_n + "}";
                        // The name of the structure must start with a lowercase letter
                        if (!C_String_functions.M_Lower(AL4.AL4_system.Single_symbol(Name_n, 0)).Equals(AL4.AL4_system.Single_symbol(Name_n, 0)))
                        {
                            ((C_Parser)F_Parse.Obj).M_Err("Structure type name must start from lowercase letter");
                        }
                    }
                    ((C_Parser)F_Parse.Obj).M_Wait("}");
                    // A comma after the closing brace hands the new structure to
                    // M_subtype_abandoned_or_deprecated before the colon is expected.
                    if (((C_Parser)F_Parse.Obj).M_Symbol(","))
                    {
                        M_subtype_abandoned_or_deprecated(Result_obj);
                    }
                    ((C_Parser)F_Parse.Obj).M_Wait(":");
                    // Name of structure type cannot match any other class-level name
                    ((C_Parser)F_Parse.Obj).M_Check_names(((C_Type)Result_obj.Obj).F_Names);
                    // If nothing follows the colon, the line is finished so that member parsing
                    // starts on the next source line.
                    if (((C_Parser)F_Parse.Obj).M_End_of_line())
                    {
                        ((C_Parser)F_Parse.Obj).M_Fin();
                    }
                    // Declaration of structure members
                    Already_types.Clear();
                    // The loop bound allows at most one pass per remaining source line; in
                    // practice it exits on a "." read at the start of a line or after a member.
                    int FOR_LIMIT_2 = ((C_Parser)F_Parse.Obj).F_Line;
                    int FOR_LIMIT_3 = ((C_Parser)F_Parse.Obj).F_Source.Count;
                    for (IN = FOR_LIMIT_2; IN <= FOR_LIMIT_3; IN += 1)
                    {
                        if (((C_Parser)F_Parse.Obj).M_Symbol("."))
                        {
                            break;
                        }
                        // A "--" line is skipped whole by moving the parser to column 0 of the
                        // next line, without creating a field.
                        if (((C_Parser)F_Parse.Obj).M_Symbol("--"))
                        {
                            // Comment this line
                            ((C_Parser)F_Parse.Obj.write).F_Line = ((C_Parser)F_Parse.Obj).F_Line + 1;
                            ((C_Parser)F_Parse.Obj.write).F_Pos = 0;
                        }
                        else
                        {
                            // Create field object
                            // Check that field does not match any other field
                            // Check that field does not match class-level name
                            // Write initialization modifier
                            // Init modifier
                            // CLAMPing modifier
                            // Wrong modifier
                            Field_obj = C_Var.New().Obj.Assign_hard(Field_obj);
                            Field_obj.Ref_dec_hard();
                            ((C_Var)Field_obj.Obj.write).F_Line = ((C_Parser)F_Parse.Obj).F_Line;
                            ((C_Var)Field_obj.Obj.write).F_In_type_ = Result_obj.Obj.Assign_weak(((C_Var)Field_obj.Obj.write).F_In_type_);
                            ((C_Var)Field_obj.Obj).M__Construct();
                            ((C_Type)Result_obj.Obj).F_Field.Add_obj_hard(Field_obj);
                            ((C_Var)Field_obj.Obj.write).F_Type_n = ((C_Parser)F_Parse.Obj).M_Scan_type();
                            ((C_Parser)F_Parse.Obj).M_Scan_names(((C_Var)Field_obj.Obj).F_Names, "");
                            // Array check
                            B_arr = C_String_functions.M_Find_last(((C_Var)Field_obj.Obj).F_Type_n, "{");
                            // Reads the character after the last "{" in the field type; an
                            // uppercase letter marks a class type. Such a field must have a first
                            // name ending in "_". For type "{Node}", name "next" is reported and
                            // "next_" passes.
                            if (B_arr >= 0 && (C_String_functions.M_Upper(AL4.AL4_system.Single_symbol(((C_Var)Field_obj.Obj).F_Type_n, (B_arr + 1))).Equals(AL4.AL4_system.Single_symbol(((C_Var)Field_obj.Obj).F_Type_n, (B_arr + 1))) && (!AL4.AL4_system.Single_symbol(((C_Var)Field_obj.Obj).F_Names[0], (((C_Var)Field_obj.Obj).F_Names[0].Length - 1)).Equals("_"))))
                            {
                                ((C_Parser)F_Parse.Obj).M_Err("Structure can have only weak references onto objects of classes");
                            }
                            int FOR_LIMIT_4 = ((C_Var)Field_obj.Obj).F_Names.Count;
                            for (int Name_index = 0; Name_index < FOR_LIMIT_4; Name_index++)
                            {
                                Name_n = ((C_Var)Field_obj.Obj).F_Names[Name_index];
                                // Already_types is cleared once per structure, so a name repeated
                                // in any two members of the same structure is reported.
                                if (Already_types.Contains(Name_n))
                                {
                                    ((C_Parser)F_Parse.Obj).M_Err("Duplicating name: " + Name_n);
                                }
                                Already_types.Add(Name_n);
                            }
                            ((C_Parser)F_Parse.Obj).M_Check_names(((C_Var)Field_obj.Obj).F_Names);
                            // "[]" gives a dynamic array; "[{n}]" gives a fixed array sized by a
                            // name; "[8]" gives a fixed array sized by an integer.
                            if (((C_Parser)F_Parse.Obj).M_Symbol("["))
                            {
                                Fixed_success = false;
                                ((C_Var)Field_obj.Obj.write).F_Is_array = true;
                                // An immediate "]" marks success, so none of the fixed-size
                                // branches below run.
                                if (((C_Parser)F_Parse.Obj).M_Symbol("]"))
                                {
                                    Fixed_success = true;
                                }
                                // Only VAR at index
                                if (!Fixed_success && ((C_Parser)F_Parse.Obj).M_Next_symbol("{"))
                                {
                                    ((C_Var)Field_obj.Obj.write).F_Is_fixed = true;
                                    ((C_Var)Field_obj.Obj.write).F_Size_n = ((C_Parser)F_Parse.Obj).M_Scan_type();
                                    // The name branch consumes its own closing bracket, so
                                    // Fixed_success skips the integer branch and the final wait.
                                    Fixed_success = true;
                                    ((C_Parser)F_Parse.Obj).M_Wait("]");
                                }
                                ((C_Parser)F_Parse.Obj).M_Skip_sp();
                                // Only value at index
                                if (!Fixed_success && !((C_Parser)F_Parse.Obj).M_Next_symbol("]"))
                                {
                                    ((C_Var)Field_obj.Obj.write).F_Is_fixed = true;
                                    ((C_Var)Field_obj.Obj.write).F_Size_value = ((C_Parser)F_Parse.Obj).M_Integer();
                                }
                                // No TRUE
                                if (!Fixed_success)
                                {
                                    ((C_Parser)F_Parse.Obj).M_Wait("]");
                                }
                                // Only integer sizes are range-checked; they must lie in
                                // 1..1048576, so "[0]" or "[2000000]" is reported, while a
                                // name-sized array is not checked here.
                                if ((((C_Var)Field_obj.Obj).F_Is_fixed && ((C_Var)Field_obj.Obj).F_Size_n.Equals("") && (((C_Var)Field_obj.Obj).F_Size_value <= 0 || ((C_Var)Field_obj.Obj).F_Size_value > 1048576)))
                                {
                                    ((C_Parser)F_Parse.Obj).M_Err("Fixed array size invalid");
                                }
                            }
                            // Modifiers
                            int FOR_LIMIT_5 = 1;
                            int FOR_LIMIT_6 = 2;
                            // At most two modifiers are read, each introduced by a comma; a third
                            // comma is left for the following steps.
                            for (A1 = FOR_LIMIT_5; A1 <= FOR_LIMIT_6; A1 += 1)
                            {
                                if (!((C_Parser)F_Parse.Obj).M_Symbol(",")) break;

                                Modifier_n = ((C_Parser)F_Parse.Obj).M_Ident();
                                // "INIT" and "INITIALIZE" are the same modifier; any other
                                // identifier is reported as incorrect.
                                switch (Modifier_n)
                                {
                                    case "CLAMP":
                                        M_modifier_obj_CLAMP(Field_obj);
                                        break;
                                    case "INIT":
                                    case "INITIALIZE":
                                        M_modifier_obj_INIT(Field_obj);
                                        break;
                                    default:
                                        ((C_Parser)F_Parse.Obj).M_Err("Incorrect modifier: " + Modifier_n);
                                        break;
                                }
                            }
                            // A "." right after a member ends the structure; the M_Fin after the
                            // loop then finishes that line.
                            if (((C_Parser)F_Parse.Obj).M_Symbol("."))
                            {
                                break;
                            }
                            ((C_Parser)F_Parse.Obj).M_Fin();
                        }
                    }
                    ((C_Parser)F_Parse.Obj).M_Fin();
                }
                catch (System.OutOfMemoryException Exeption)
                {
                    AL4.AL4_system.Any_exception(Exeption);
                    // The exception is logged and passed to the caller only when Recursion_counter
                    // exceeds 1; otherwise the method returns without finishing the structure.
                    if (AL4.AL4_system.Recursion_counter > 1) throw;
                    return;
                }
            }
            finally
            {
                // Releases the hard references held by the locals and disposes the name list,
                // whether parsing ended normally or by exception.
                Result_obj.Ref_dec_hard();
                Already_types.Dispose();
                Field_obj.Ref_dec_hard();
            }
        }
        // CLAMPing modifier
        public virtual void M_modifier_obj_CLAMP(AL4.Ref_obj X_Field)
        {
            // Counts calls to this method; the empty branch does nothing.
            if ((CNT_M_modifier_obj_CLAMP = (CNT_M_modifier_obj_CLAMP + 1)) == 0)
            {
            }
            // Declaration
            int I = 0;
            ((C_Var)X_Field.Obj.write).F_Modifier[C_Var.E_var_mod.CLAMP] = true;
            // Only fixed array which size is power of two can be initialized
            I = ((C_Var)X_Field.Obj).F_Size_value;
            // The zero test comes before the power-of-two test, so a size of 0 is reported; a size
            // of 8 passes, and 6 is reported with the value in the message.
            if (I == 0 || !M_is_power_of_two(I))
            {
                ((C_Parser)F_Parse.Obj).M_Err("Only fixed array which size is power of two, can be CLAMPing (" + AL4.AL4_system.Str(I) + ")");
            }
        }
        // Init modifier
        public static void M_modifier_obj_INIT(AL4.Ref_obj X_Field)
        {
            // Counts calls to this static method; the empty branch does nothing.
            if ((CNT_M_modifier_obj_INIT = (CNT_M_modifier_obj_INIT + 1)) == 0)
            {
            }
            ((C_Var)X_Field.Obj.write).F_Modifier[C_Var.E_var_mod.INIT] = true;
        }
    }
}
