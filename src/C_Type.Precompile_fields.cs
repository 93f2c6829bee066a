using AL4;

namespace AL4_project
{
using static AL4.AL4_system;
using AL4_project;

public partial class C_Type : AL4_object
{
/// <summary>
/// Reads a comma-separated list of constant expressions starting at the parser position and makes
/// one constant C_Var per element, copying line and type from X_c. For input 1, 2, 3 this gives
/// three items whose F_Constant_value is "1", "2" and "3".
/// </summary>
public virtual void M_assign_array_of_const(Ref_obj X_c)
{
// Only the increment matters here: it counts calls to this method, and the if has no body.
if(CNT_M_assign_array_of_const++ == 0);
int i = 0;
string n = "";
Ref_obj r = C_Var.NoneObj_C_Var.hard_link;
try
{
    int s=((C_Parser)F_Parse.Obj).F_Pos;
    int x=((C_Parser)F_Parse.Obj).M_Last();
    // The position range from F_Pos to M_Last only caps the number of rounds; the loop really ends
    // at the break when no comma follows an element.
    i = s;
    for (; !(i > x); (i)++)
    {
        n = ((C_Parser)F_Parse.Obj).M_Scan_expr();
        // Assigning into r replaces the previous element, so the finally block has only the last
        // element left to release.
        r = C_Var.New().Obj.Assign_hard(r);
        // X_c becomes the owner of each element, and F_Items_ below gets only a weak link to it.
        r.Obj.Owned_by(X_c);
        ((C_Var)r.Obj.write).F_Line = ((C_Var)X_c.Obj).F_Line;
        ((C_Var)r.Obj.write).F_Is_const = true;
        ((C_Var)r.Obj.write).F_Constant_value = n;
        ((C_Var)r.Obj.write).F_Type_n = ((C_Var)X_c.Obj).F_Type_n;
        ((C_Var)r.Obj.write).F_Type_ = ((C_Var)X_c.Obj).F_Type_.Obj.Assign_weak(((C_Var)r.Obj.write).F_Type_);
        ((C_Var)r.Obj).M__Construct();
        ((C_Var)X_c.Obj.write).F_Items_.Add_obj_weak(r);
        if (!((C_Parser)F_Parse.Obj).M_Symbol(","))
        {
            break;
        }
    }
}
catch (System.OutOfMemoryException exception)
{
    AL4.AL4_system.Any_exception(exception);
    // A nested call passes the out-of-memory failure upward; only the outermost call swallows it
    // and returns.
    if (AL4.AL4_system.Recursion_counter > 1) throw;
    
    return;
    
}
finally
{
    r.Ref_dec_hard();
}
}
/// <summary>
/// Checks X_C against every other constant in F_Const that shares one of its names. If the last
/// name of X_C contains "again" in any case, the repeat is accepted when the trimmed values match,
/// and an error is reported when they differ. Without "again" any shared name is an error. For
/// names pi, pi_again with value 3.14 after an earlier pi = 3.14 nothing is reported, while 3.15
/// reports a redefined value.
/// </summary>
public virtual void M_check_constant_not_duplicated(Ref_obj X_C)
{
if(CNT_M_check_constant_not_duplicated++ == 0);
Ref_obj i = C_Var.NoneObj_C_Var.hard_link;
string n = "";
bool r = false;
bool s = false;
try
{
    int x=F_Const.Count;
    for (int @as = 0; @as < x; @as++)
    {
        i = F_Const[@as].Obj.Assign_hard(i);
        // The comparison is on the reference, so X_C itself is skipped while it sits in F_Const.
        if (i == X_C)
        {
        }
        else
        {
            int bb=((C_Var)X_C.Obj).F_Names.Count;
            for (int bc = 0; bc < bb; bc++)
            {
                n = ((C_Var)X_C.Obj).F_Names[bc];
                r = ((C_Var)i.Obj).F_Names.Contains(n);
                // The "again" test looks at the last name of X_C, not at the shared name n, and it
                // is only true when a shared name was found.
                s = r && C_String_functions.M_Lower(((C_Var)X_C.Obj).F_Names[((C_Var)X_C.Obj).F_Names.Count - 1]).Contains("again");
                if (r && s != false && !C_String_functions.M_Trim(((C_Var)X_C.Obj).F_Constant_value).Equals(C_String_functions.M_Trim(((C_Var)i.Obj).F_Constant_value)))
                {
                    C_Parser bi=(C_Parser)F_Parse.Obj;
                    bi.M_Err("Duplicated constant " + n + " with redefined value " + ((C_Var)X_C.Obj).F_Constant_value + " (earlier it was defined as " + ((C_Var)i.Obj).F_Constant_value + ")");
                }
                if (r && !s)
                {
                    ((C_Parser)F_Parse.Obj).M_Err("Constant " + n + " is redefined but has no a specifier AGAIN in its name");
                }
            }
        }
    }
}
finally
{
    i.Ref_dec_hard();
}
}
/// <summary>
/// Returns the first set of constants in F_Sets_constants_ whose names include X_Name. When this
/// type is the compiler's current class, imports and then test imports are searched as well. The
/// recursive call lands on an imported type that is not the current class, so it searches only that
/// type's own sets. In that case the lookup reaches one level into imports.
/// </summary>
public virtual Ref_obj M_Find_set_of_constants(string X_Name)
{
if(CNT_M_Find_set_of_constants++ == 0);
// Recursion_counter is shared by all guarded methods, so the limit of 128 counts nesting across
// them.
if (AL4.AL4_system.Recursion_counter > 128) throw new AL4.TooDeepRecursionException();
    AL4.AL4_system.Recursion_counter++;
Ref_obj i = NoneObj_C_Type.hard_link;
Ref_obj n = NoneObj_C_Type.hard_link;
int r = 0;
Ref_obj s = NoneObj_C_Type.hard_link;
try
{
    int x=F_Sets_constants_.Count;
    for (int @as = 0; @as < x; @as++)
    {
        n = F_Sets_constants_[@as].Obj.Assign_hard(n);
        if (((C_Type)n.Obj).F_Names.Contains(X_Name))
        {
            i = n.Obj.Assign_hard(i);
            // The finally block still runs after this return, lowering the counter and releasing n
            // and s, but not the returned i.
            return i;
        }
    }
    if (((C_Compiler)M_comp().Obj).F_Current_class == hard_link)
    {
        int bb=0;
        // The range covers both lists at once; with two imports and one test import, r runs 0 to
        // 2, and r = 2 maps to F_Test_import_[0].
        int bc=F_Import_.Count + F_Test_import_.Count - 1;
        r = bb;
        for (; !(r > bc); (r)++)
        {
            if (r < F_Import_.Count)
            {
                s = F_Import_[r].Obj.Assign_hard(s);
            }
            else
            {
                // Test imports are searched only while compiling a test function; otherwise the
                // search stops after the plain imports.
                if (!((C_Fun)((C_Compiler)M_comp().Obj).F_Current_fun.Obj).F_Is_test)
                {
                    break;
                }
                s = F_Test_import_[r - F_Import_.Count].Obj.Assign_hard(s);
            }
            i = ((C_Type)s.Obj).M_Find_set_of_constants(X_Name).Obj.Assign_hard(i);
            if (!AL4.AL4_system.Is_none(i))
            {
                return i;
            }
        }
        ((C_Parser)F_Parse.Obj).M_Err("Set of constants " + X_Name + " is not defined");
    }
    // If nothing matched, i still holds None, and for a type other than the current class no error
    // is reported.
    return i;
}
catch (AL4.TooDeepRecursionException exception)
{
    AL4.AL4_system.Any_exception(exception);
    if (AL4.AL4_system.Recursion_counter > 1) throw;
    return NoneObj_C_Type.hard_link;
    
}
finally
{
    AL4.AL4_system.Recursion_counter--;
    n.Ref_dec_hard();
    s.Ref_dec_hard();
}
}
/// <summary>
/// Reports the first name of X_New that an existing set of constants already uses, quoting that
/// set's line. It then stops both loops, so at most one duplicate error is given.
/// </summary>
public virtual void M_check_new_set_of_const(Ref_obj X_New)
{
if(CNT_M_check_new_set_of_const++ == 0);
Ref_obj i = NoneObj_C_Type.hard_link;
string n = "";
bool found = false;
try
{
    int r=F_Sets_constants_.Count;
    for (int s = 0; s < r; s++)
    {
        i = F_Sets_constants_[s].Obj.Assign_hard(i);
        int x=((C_Type)X_New.Obj).F_Names.Count;
        for (int @as = 0; @as < x; @as++)
        {
            n = ((C_Type)X_New.Obj).F_Names[@as];
            if (((C_Type)i.Obj).F_Names.Contains(n))
            {
                C_Parser be=(C_Parser)F_Parse.Obj;
                be.M_Err("Duplicated name of a constants set: " + n + " (was defined in line " + Str(((C_Type)i.Obj).F_Line) + " earlier)");
                found = true;
                break;
            }
        }
        if (found)
        {
            break;
        }
    }
    // Tests the symbol at index 1 of the first name, which is the first letter when the name is
    // stored wrapped in braces as enumeration names are below. A symbol with no case also equals
    // its upper form and gets the warning.
    if (C_String_functions.M_Upper(AL4.AL4_system.Single_symbol(((C_Type)X_New.Obj).F_Names[0], 1)).Equals(AL4.AL4_system.Single_symbol(((C_Type)X_New.Obj).F_Names[0], 1)) && !M_Any_case())
    {
        ((C_Parser)F_Parse.Obj).M_Warn("It is recommended to use names starting from a lower case letter to name sets of constants");
    }
}
finally
{
    i.Ref_dec_hard();
}
}
/// <summary>
/// Declares one field of type X_Type_n and then reads, in order: names, an optional array suffix,
/// an optional initializer, and comma-led modifiers to the end of the line. The field is added to
/// F_Field before its names are checked, so an erroneous field is still kept.
/// </summary>
public virtual void M_precompile_var(string X_Type_n)
{
if(CNT_M_precompile_var++ == 0);
Ref_obj i = C_Var.NoneObj_C_Var.hard_link;
int n = 0;
try
{
    i = C_Var.New().Obj.Assign_hard(i);
    i.Ref_dec_hard();
    ((C_Var)i.Obj.write).F_Type_n = X_Type_n;
    ((C_Var)i.Obj.write).F_In_type_ = hard_link.Obj.Assign_weak(((C_Var)i.Obj.write).F_In_type_);
    ((C_Var)i.Obj.write).F_Line = ((C_Parser)F_Parse.Obj).F_Line;
    ((C_Var)i.Obj).M__Construct();
    F_Field.Add_obj_hard(i);
    ((C_Parser)F_Parse.Obj).M_Scan_names(((C_Var)i.Obj).F_Names, "");
    // Only ancestors are searched here; clashes within this class are left to M_check_names_uniq.
    if (M_field_defined_in_base_class(F_Base_, ((C_Var)i.Obj).F_Names))
    {
        ((C_Parser)F_Parse.Obj).M_Err("Field was already defined in an ancestor class, use another names: " + ((C_Var)i.Obj).M_Whole_name());
    }
    // A name ending in "_" marks a weak reference, which is refused when the type is braced and
    // starts with a lowercase letter. For example, a field origin_ of type {point} is an error
    // unless the parser is case-insensitive.
    if (AL4.AL4_system.Single_symbol(((C_Var)i.Obj).F_Type_n, 0).Equals("{") && C_String_functions.M_Lower(AL4.AL4_system.Single_symbol(((C_Var)i.Obj).F_Type_n, 1)).Equals(AL4.AL4_system.Single_symbol(((C_Var)i.Obj).F_Type_n, 1)) && AL4.AL4_system.Single_symbol(((C_Var)i.Obj).F_Names[0], ((C_Var)i.Obj).F_Names[0].Length - 1).Equals("_") && !((C_Parser)F_Parse.Obj).F_Case_insensitive)
    {
        ((C_Parser)F_Parse.Obj).M_Err("Weak references are allowed only onto objects of classes, not structures or enumerations");
    }
    M_check_names_uniq(((C_Var)i.Obj).F_Names, F_all_field_fun, true);
    ((C_Parser)F_Parse.Obj).M_Check_names(((C_Var)i.Obj).F_Names);
    ((C_Parser)F_Parse.Obj).M_Check_reserved(((C_Var)i.Obj).F_Names);
    // Array forms: [] is dynamic, [*] is fixed with size "*", [{T}] is fixed with a type as size,
    // and [10] is fixed with F_Size_value 10 and F_Size_n "10".
    if (((C_Parser)F_Parse.Obj).M_Symbol("["))
    {
        ((C_Var)i.Obj.write).F_Is_array = true;
        if (((C_Parser)F_Parse.Obj).M_Symbol("*"))
        {
            ((C_Var)i.Obj.write).F_Is_fixed = true;
            ((C_Var)i.Obj.write).F_Size_n = "*";
        }
        else
        {
            if (((C_Parser)F_Parse.Obj).M_Next_char().Equals("{"))
            {
                ((C_Var)i.Obj.write).F_Is_fixed = true;
                ((C_Var)i.Obj.write).F_Size_n = ((C_Parser)F_Parse.Obj).M_Scan_type();
            }
            else
            {
                if (!((C_Parser)F_Parse.Obj).M_Next_symbol("]"))
                {
                    ((C_Var)i.Obj.write).F_Is_fixed = true;
                    ((C_Var)i.Obj.write).F_Size_value = ((C_Parser)F_Parse.Obj).M_Number();
                    ((C_Var)i.Obj.write).F_Size_n = AL4.AL4_system.Str(((C_Var)i.Obj).F_Size_value);
                }
            }
        }
        ((C_Parser)F_Parse.Obj).M_Wait("]");
    }
    // An initializer is read only if the type is not braced, or if the symbol after its brace has
    // no case. For {Point} or {color} the '=' is not taken here.
    if ((!AL4.AL4_system.Single_symbol(((C_Var)i.Obj).F_Type_n, 0).Equals("{") || C_String_functions.M_Upper(AL4.AL4_system.Single_symbol(((C_Var)i.Obj).F_Type_n, 1)).Equals(C_String_functions.M_Lower(AL4.AL4_system.Single_symbol(((C_Var)i.Obj).F_Type_n, 1)))) && ((C_Parser)F_Parse.Obj).M_Symbol("="))
    {
        if (((C_Var)i.Obj).F_Is_array)
        {
            ((C_Var)i.Obj.write).F_Constant_value = ((C_Parser)F_Parse.Obj).M_Scan_array();
        }
        else
        {
            ((C_Var)i.Obj.write).F_Constant_value = ((C_Parser)F_Parse.Obj).M_Scan_expr();
        }
    }
    ((C_Parser)F_Parse.Obj).M_Skip_sp();
    int r=((C_Parser)F_Parse.Obj).F_Pos;
    int s=((C_Parser)F_Parse.Obj).M_Last();
    n = r;
    // Each modifier must follow a comma, and the loop ends once the line is used up; the position
    // range only caps the rounds.
    for (; !(n > s); (n)++)
    {
        ((C_Parser)F_Parse.Obj).M_Wait(",");
        ((C_Var)i.Obj).M_Handle_modifier();
        ((C_Parser)F_Parse.Obj).M_Skip_sp();
        if (((C_Parser)F_Parse.Obj).M_End_of_line())
        {
            break;
        }
    }
    ((C_Parser)F_Parse.Obj).M_Fin();
    // Marks this field as the latest declaration, with the last function reset to None.
    F_Last_fun = C_Fun.NoneObj_C_Fun.hard_link.Obj.Assign_hard(F_Last_fun);
    F_Last_var = i.Obj.Assign_hard(F_Last_var);
}
catch (System.OutOfMemoryException exception)
{
    AL4.AL4_system.Any_exception(exception);
    if (AL4.AL4_system.Recursion_counter > 1) throw;
    
    return;
    
}
finally
{
    i.Ref_dec_hard();
}
}
/// <summary>
/// Walks up the F_Base_ chain and returns true as soon as any field of an ancestor shares any name
/// in X_Names. With C deriving from B and B from A, declaring x in C calls this with B, finds
/// nothing, recurses to A and returns true if A has a field x.
/// </summary>
public static bool M_field_defined_in_base_class(Ref_obj X_B, DynAStr X_Names)
{
if(CNT_M_field_defined_in_base_class++ == 0);
if (AL4.AL4_system.Recursion_counter > 128) throw new AL4.TooDeepRecursionException();
    AL4.AL4_system.Recursion_counter++;
bool i = false;
Ref_obj n = C_Var.NoneObj_C_Var.hard_link;
string r = "";
try
{
    // A None base ends the recursion with false.
    if (AL4.AL4_system.Is_none(X_B))
    {
        return i;
    }
    int s=((C_Type)X_B.Obj).F_Field.Count;
    for (int x = 0; x < s; x++)
    {
        n = ((C_Type)X_B.Obj).F_Field[x].Obj.Assign_hard(n);
        int @as=X_Names.Count;
        for (int bb = 0; bb < @as; bb++)
        {
            r = X_Names[bb];
            if (((C_Var)n.Obj).F_Names.Contains(r))
            {
                i = true;
                return i;
            }
        }
    }
    i = M_field_defined_in_base_class(((C_Type)X_B.Obj).F_Base_, X_Names);
    return i;
}
catch (AL4.TooDeepRecursionException exception)
{
    AL4.AL4_system.Any_exception(exception);
    if (AL4.AL4_system.Recursion_counter > 1) throw;
    return false;
    
}
finally
{
    AL4.AL4_system.Recursion_counter--;
    n.Ref_dec_hard();
}
}
/// <summary>
/// Registers a native block as a C_Fun marked NATIVE with the placeholder names "-", and records
/// where its body starts. It then lets M_skip_to_end_of_fun pass over that body.
/// </summary>
public virtual void M_precompile_native()
{
if(CNT_M_precompile_native++ == 0);
Ref_obj i = C_Fun.NoneObj_C_Fun.hard_link;
int n = 0;
try
{
    ((C_Parser)F_Parse.Obj).M_Wait(":");
    // M_Fin is called only when nothing follows ':' on the line, and only then are the start line
    // and position recorded.
    if (((C_Parser)F_Parse.Obj).M_End_of_line())
    {
        ((C_Parser)F_Parse.Obj).M_Fin();
    }
    i = C_Fun.New().Obj.Assign_hard(i);
    i.Ref_dec_hard();
    ((C_Fun)i.Obj.write).F_Line_start = ((C_Parser)F_Parse.Obj).F_Line;
    ((C_Fun)i.Obj.write).F_Pos_start = ((C_Parser)F_Parse.Obj).F_Pos;
    ((C_Fun)i.Obj.write).F_Modifiers[C_Fun.E_fun_mod.NATIVE] = true;
    ((C_Fun)i.Obj.write).F_A_Name_0 = "-";
    ((C_Fun)i.Obj.write).F_Final_name = "-";
    ((C_Fun)i.Obj.write).F_Parse = F_Parse.Obj.Assign_hard(((C_Fun)i.Obj.write).F_Parse);
    ((C_Fun)i.Obj).M__Construct();
    F_Method.Add_obj_hard(i);
    n = M_skip_to_end_of_fun(i);
}
catch (System.OutOfMemoryException exception)
{
    AL4.AL4_system.Any_exception(exception);
    if (AL4.AL4_system.Recursion_counter > 1) throw;
    
    return;
    
}
finally
{
    i.Ref_dec_hard();
}
}
public virtual void M_precompile_todo()
{
if(CNT_M_precompile_todo++ == 0);
int i = 0;
string n = "";
i = ((C_Parser)F_Parse.Obj).F_Line;
((C_Parser)F_Parse.Obj).M_Wait(":");
((C_Parser)F_Parse.Obj).M_Skip_sp();
n = ((C_Parser)F_Parse.Obj).M_String_const(false);
((C_Parser)F_Parse.Obj).M_Wait(".");
((C_Parser)F_Parse.Obj).M_Fin();
int r=((C_Parser)F_Parse.Obj).F_Line;
try
{
    ((C_Parser)F_Parse.Obj.write).F_Line = i;
    bool s=((C_Compiler)M_comp().Obj).F_Todo_warn;
    try
    {
        ((C_Compiler)M_comp().Obj.write).F_Todo_warn = true;
        ((C_Parser)F_Parse.Obj).M_Warn("TODO: " + n);
    }
    finally
    {
        ((C_Compiler)M_comp().Obj.write).F_Todo_warn = s;
    }
}
finally
{
    ((C_Parser)F_Parse.Obj.write).F_Line = r;
}
}
/// <summary>
/// Registers a table by its names and remembers the line and position after ':'. The body is then
/// skipped without a function, and table names share the F_all_field_fun uniqueness check with
/// fields and functions.
/// </summary>
public virtual void M_precompile_table()
{
if(CNT_M_precompile_table++ == 0);
Ref_obj i = C_Table.NoneObj_C_Table.hard_link;
int n = 0;
try
{
    i = C_Table.New().Obj.Assign_hard(i);
    i.Ref_dec_hard();
    F_Table.Add_obj_hard(i);
    ((C_Parser)F_Parse.Obj).M_Scan_names(((C_Table)i.Obj).F_Names, "");
    ((C_Parser)F_Parse.Obj).M_Check_names(((C_Table)i.Obj).F_Names);
    M_check_names_uniq(((C_Table)i.Obj).F_Names, F_all_field_fun, true);
    ((C_Parser)F_Parse.Obj).M_Wait(":");
    ((C_Table)i.Obj.write).F_Line = ((C_Parser)F_Parse.Obj).F_Line;
    ((C_Table)i.Obj.write).F_Pos = ((C_Parser)F_Parse.Obj).F_Pos;
    n = M_skip_to_end_of_fun(C_Fun.NoneObj_C_Fun.hard_link);
}
catch (System.OutOfMemoryException exception)
{
    AL4.AL4_system.Any_exception(exception);
    if (AL4.AL4_system.Recursion_counter > 1) throw;
    
    return;
    
}
finally
{
    i.Ref_dec_hard();
}
}
/// <summary>
/// Parses an enumeration of the form {name}, optionally followed by a DEPRECATED or ABANDONED
/// modifier, then ':' with quoted items and a final '.'. It is built as a new ENUM type owned by
/// this type, with this type as its base. For {color}: 'red', 'green', 'blue'. the items get
/// F_Int_c 0, 1 and 2, and their names are stored as 'red', 'green' and 'blue'.
/// </summary>
public virtual void M_precompile_enum()
{
if(CNT_M_precompile_enum++ == 0);
Ref_obj i = NoneObj_C_Type.hard_link;
string n = "";
int r = 0;
int s = 0;
Ref_obj x = C_Var.NoneObj_C_Var.hard_link;
try
{
    i = New().Obj.Assign_hard(i);
    i.Obj.Owned_by(hard_link);
    ((C_Type)i.Obj.write).F_Parse = F_Parse.Obj.Assign_hard(((C_Type)i.Obj.write).F_Parse);
    ((C_Type)i.Obj.write).F_Base_ = hard_link.Obj.Assign_weak(((C_Type)i.Obj.write).F_Base_);
    ((C_Type)i.Obj.write).F_Kind = C_Type.E_kind_type.ENUM;
    ((C_Type)i.Obj.write).F_Line = ((C_Parser)F_Parse.Obj).F_Line;
    ((C_Type)i.Obj.write).F_Original_type_index = -1;
    ((C_Type)i.Obj).M_CONSTRUCT();
    F_Enums_.Add_obj_weak(i);
    ((C_Parser)F_Parse.Obj).M_Wait("{");
    ((C_Parser)F_Parse.Obj).M_Scan_names(((C_Type)i.Obj).F_Names, "");
    int @as=((C_Type)i.Obj).F_Names.Count;
    int bb = 0;
    for (; bb < @as; bb++)
    {
        n = ((C_Type)i.Obj).F_Names[bb];
        ((C_Type)i.Obj.write).F_Names[bb] = "{" + n + "}";
        // The lowercase check uses the bare name, before the braces were added.
        if (!C_String_functions.M_Lower(AL4.AL4_system.Single_symbol(n, 0)).Equals(AL4.AL4_system.Single_symbol(n, 0)))
        {
            ((C_Parser)F_Parse.Obj).M_Err("Enumeration name must start from lowercase letter");
        }
    }
    ((C_Parser)F_Parse.Obj).M_Wait("}");
    if (((C_Parser)F_Parse.Obj).M_Symbol(","))
    {
        M_subtype_abandoned_or_deprecated(i);
    }
    ((C_Parser)F_Parse.Obj).M_Wait(":");
    if (((C_Parser)F_Parse.Obj).M_End_of_line())
    {
        ((C_Parser)F_Parse.Obj).M_Fin();
    }
    ((C_Parser)F_Parse.Obj).M_Check_names(((C_Type)i.Obj).F_Names);
    // Enumeration names are checked against F_all_enum_structures, while item names further down
    // are checked against F_all_field_fun.
    M_check_names_uniq(((C_Type)i.Obj).F_Names, F_all_enum_structures, true);
    r = 0;
    int bc=((C_Parser)F_Parse.Obj).F_Pos;
    int bd=((C_Parser)F_Parse.Obj).M_Last();
    s = bc;
    for (; !(s > bd); (s)++)
    {
        // A "--" line is skipped to its end and takes no ordinal, and the loop goes on with the
        // next line.
        if (((C_Parser)F_Parse.Obj).M_Symbol("--"))
        {
            ((C_Parser)F_Parse.Obj.write).F_Pos = ((C_Parser)F_Parse.Obj).M_Last() + 1;
            ((C_Parser)F_Parse.Obj).M_Fin();
        }
        else
        {
            ((C_Parser)F_Parse.Obj).M_Wait("'");
            x = C_Var.New().Obj.Assign_hard(x);
            x.Ref_dec_hard();
            ((C_Var)x.Obj.write).F_In_type_ = hard_link.Obj.Assign_weak(((C_Var)x.Obj.write).F_In_type_);
            ((C_Var)x.Obj.write).F_Type_ = i.Obj.Assign_weak(((C_Var)x.Obj.write).F_Type_);
            ((C_Var)x.Obj.write).F_Line = ((C_Parser)F_Parse.Obj).F_Line;
            ((C_Var)x.Obj.write).F_Is_const = true;
            ((C_Var)x.Obj.write).F_Int_c = r;
            ((C_Var)x.Obj).M__Construct();
            ((C_Type)i.Obj).F_Items.Add_obj_hard(x);
            (r)++;
            ((C_Parser)F_Parse.Obj).M_Scan_names(((C_Var)x.Obj).F_Names, "-");
            ((C_Parser)F_Parse.Obj).M_Wait("'");
            int be=((C_Var)x.Obj).F_Names.Count;
            bb = 0;
            for (; bb < be; bb++)
            {
                n = ((C_Var)x.Obj).F_Names[bb];
                n = "'" + n + "'";
                ((C_Var)x.Obj.write).F_Names[bb] = n;
            }
            M_check_names_uniq(((C_Var)x.Obj).F_Names, F_all_field_fun, true);
            ((C_Parser)F_Parse.Obj).M_Check_names(((C_Var)x.Obj).F_Names);
            // An item without a following comma is the last one.
            if (!((C_Parser)F_Parse.Obj).M_Symbol(","))
            {
                break;
            }
        }
    }
    if (((C_Parser)F_Parse.Obj).M_End_of_line())
    {
        ((C_Parser)F_Parse.Obj).M_Fin();
    }
    // Up to 256 items, with ordinals 0 to 255, are accepted; the 257th brings the error.
    if (((C_Type)i.Obj).F_Items.Count > 256)
    {
        ((C_Parser)F_Parse.Obj).M_Err("Enumeration contains more then 256 items");
    }
    ((C_Parser)F_Parse.Obj).M_Wait(".");
    ((C_Parser)F_Parse.Obj).M_Fin();
}
catch (System.OutOfMemoryException exception)
{
    AL4.AL4_system.Any_exception(exception);
    if (AL4.AL4_system.Recursion_counter > 1) throw;
    
    return;
    
}
finally
{
    i.Ref_dec_hard();
    x.Ref_dec_hard();
}
}
/// <summary>
/// Reads a modifier name and its quoted reason in parentheses. Appending '\0' gives an empty name
/// the key '\0', which falls to the default and reports "Unknown modifier". After that error the
/// parenthesised text is still parsed.
/// </summary>
public virtual void M_subtype_abandoned_or_deprecated(Ref_obj X_Sub)
{
if(CNT_M_subtype_abandoned_or_deprecated++ == 0);
int i = 0;
int n = -1;
string r = ((C_Parser)F_Parse.Obj).M_Ident();
switch ((r + '\0')[0])
{
    case 'D':
    if (r == "DEPRECATED") n = 0;
    break;
    case 'A':
    if (r == "ABANDONED") n = 1;
    break;
}

switch (n)
{
    case 0:
    ((C_Type)X_Sub.Obj.write).F_Modifiers[C_Type.E_class_mod.DEPRECATED] = true;
    break;
    case 1:
    ((C_Type)X_Sub.Obj.write).F_Modifiers[C_Type.E_class_mod.ABANDONED] = true;
    break;
    default:
    ((C_Parser)F_Parse.Obj).M_Err("Unknown modifier");
    break;
}

((C_Parser)F_Parse.Obj).M_Wait("(");
((C_Parser)F_Parse.Obj).M_Wait("'");
// F_Deprecate is cut from the current source line alone, starting just after the opening quote and
// ending by F_Pos after M_Skip_to, so the text is expected on one line.
i = ((C_Parser)F_Parse.Obj).F_Pos;
((C_Parser)F_Parse.Obj).M_Skip_to("'");
((C_Type)X_Sub.Obj.write).F_Deprecate = AL4.AL4_system.Substring(((C_Parser)F_Parse.Obj).F_Source[((C_Parser)F_Parse.Obj).F_Line], i, ((C_Parser)F_Parse.Obj).F_Pos - 1);
((C_Parser)F_Parse.Obj).M_Wait("'");
((C_Parser)F_Parse.Obj).M_Wait(")");
}
/// <summary>
/// Tells whether X_N is a positive power of two by halving while the value stays even; for 8 the
/// values run 8, 4, 2, 1 and the result is true.
/// </summary>
public static bool M_is_power_of_two(int X_N)
{
if(CNT_M_is_power_of_two++ == 0);
bool i = false;
int n = 0;
int r = 0;
n = X_N;
int s=0;
int x=1000;
r = s;
// The bound of 1000 halvings is far above the at most 31 halvings an int needs, so the loop always
// returns from inside. Zero gives false and one gives true. For 12 the values run 12, 6, 3, and
// the odd value 3 makes it return false.
for (; !(r > x); (r)++)
{
    if (n == 0)
    {
        return i;
    }
    if (n == 1)
    {
        i = true;
        return i;
    }
    if (n % 2 != 0)
    {
        return i;
    }
    // The value is even at this point, so dividing by 2 drops no remainder.
    n = AL4.AL4_system.Safe_div_int(n, 2);
}
return i;
}
}
}
