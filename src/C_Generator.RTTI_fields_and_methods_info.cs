/*
 * Generates C# source text for run-time type information and debugging aids from the compiler's
 * model of classes, fields and methods. M_generate_RTTI_fields walks a class's fields, base class
 * first, and appends switch case lines to the shared output list F_o. Its return value is the next
 * free case number, so the base call's result seeds the numbering of the derived fields.
 * M_output_all_function_names also writes into F_o. M_generate_methods_info builds its own list
 * and saves it as debug_functions.txt in the destination folder, looking methods up through
 * M_find_method_by_total_fn, whose cached position F_last_found_method makes ascending lookups
 * cheap. Each method bumps its CNT_ counter on entry, and the static helpers format types, enum
 * items, booleans and version strings.
 */
using AL4;
using System;
using System.Linq;

namespace AL4_project
{
public partial class C_Generator : AL4_object
{
/// <summary>
/// Emits one "case N:" block per field of X_Class into F_o, numbering from X_Case, with the block
/// body chosen by X_What. It returns the case number after the last field, or 0 when an
/// out-of-memory or recursion error is absorbed at the outermost level.
/// </summary>
public virtual int
M_generate_RTTI_fields(Ref_obj X_Class/*: C_Type*/, int X_Case, int X_What) { if((
CNT_M_generate_RTTI_fields=CNT_M_generate_RTTI_fields+1)==0){} 
// Each call, including the recursion into base classes, counts against the 128-level limit shared
// through AL4_system.Recursion_counter, and the finally block undoes the increment.
if(AL4_system.Recursion_counter > 128) throw new TooDeepRecursionException();
AL4_system.Recursion_counter++;
int Result = 0;
int V_i = 0;
Ref_obj V_field = C_Var.NoneObj_C_Var.hard_link;
try
{
V_i = X_Case;
// Base fields are numbered before the class's own fields. For example, with X_Case 0 and a base
// class of two fields, the base fields get cases 0 and 1 and the first own field gets case 2.
if (((C_Type)X_Class.Obj).F_Kind == C_Type.E_kind_type.CLASS && !AL4_system.Is_none(((C_Type)X_Class.Obj).F_Base_))
{
V_i = M_generate_RTTI_fields(((C_Type)X_Class.Obj).F_Base_, V_i, X_What);
}
for (int
Fend_431 = ((C_Type)X_Class.Obj).F_Field.Count, V_0 = 0;
V_0<Fend_431; V_0++)
{
V_field = ((C_Type)X_Class.Obj).F_Field[V_0].Obj.Assign_hard(V_field);
// With X_What 0 nothing is emitted and the call only counts fields, which yields the case number
// that follows the class's fields.
if (X_What == 0)
{
V_i++;
}
else {
F_o.Add(M_sp(12) + "case " + AL4_system.Str(V_i) + ":");
V_i++;
switch(X_What) { case 0: break;
case 1: F_o.Add(M_sp(16) + "return " + '"' + F_RTTI_prefix + ((C_Var)V_field.Obj).F_Names[0] + '"' + ";");
break;
case 4:
case 5: 
case 6:
// The case line gets a trailing comment naming the setter kind and the field, so the generated
// code can be read by field.
F_o[F_o.Count - 1] = F_o[F_o.Count - 1] + "// " + Names_E_what_return[X_What] + ": " + F_RTTI_prefix + ((C_Var)V_field.Obj).M_Final_name();
// Arrays, objects, structures and strings can never be set through a scalar setter, so the
// generated case reports failure.
if(((C_Var)V_field.Obj).F_Is_array || new FixAInt(new[]{C_Type.E_kind_type.CLASS, C_Type.E_kind_type.STRUCTURE, C_Type.E_kind_type.STR}).Contains(((C_Type)((C_Var)V_field.Obj).F_Type_.Obj).F_Kind)) { F_o.Add(M_sp(16) + "return false;");
}
else {
// Each scalar setter accepts only its own kind: 4 takes BOOL, 5 takes BYTE, INT or ENUM, and 6
// takes REAL. For example, an INT field asked for with X_What 6 gets "return false;".
if (((C_Type)((C_Var)V_field.Obj).F_Type_.Obj).F_Kind == C_Type.E_kind_type.BOOL && X_What != 4 || ((C_Type)((C_Var)V_field.Obj).F_Type_.Obj).F_Kind == C_Type.E_kind_type.REAL && X_What != 6 || new FixAInt(new[]{C_Type.E_kind_type.BYTE, C_Type.E_kind_type.INT, C_Type.E_kind_type.ENUM}).Contains(((C_Type)((C_Var)V_field.Obj).F_Type_.Obj).F_Kind) && X_What != 5)
{
F_o.Add(M_sp(16) + "return false;");
}
else {
F_o.Add(M_sp(16) + F_RTTI_prefix + ((C_Var)V_field.Obj).M_Final_name() + " = ");
switch(((C_Type)((C_Var)V_field.Obj).F_Type_.Obj).F_Kind) { case C_Type.E_kind_type.BOOL: case C_Type.E_kind_type.INT: 
case C_Type.E_kind_type.REAL:
F_o[F_o.Count - 1] = F_o[F_o.Count - 1] + "Value;";
break;
case C_Type.E_kind_type.ENUM: 
case C_Type.E_kind_type.BYTE:
// ENUM and BYTE fields are assigned through a (byte) cast of Value, while BOOL, INT and REAL take
// Value as is.
F_o[F_o.Count - 1] = F_o[F_o.Count - 1] + "(byte)Value;";
break;
case C_Type.E_kind_type.STR: case C_Type.E_kind_type.CLASS: case C_Type.E_kind_type.STRUCTURE: F_o[F_o.Count - 1] = M_sp(16) + "return false;";
continue;
 }
F_o.Add(M_sp(16) + "return true;");
}
}break;
// The string getter returns the field only for a single STR field, and every other field returns
// an empty string literal.
case 3:
if(((C_Var)V_field.Obj).F_Is_array || ((C_Type)((C_Var)V_field.Obj).F_Type_.Obj).F_Kind != C_Type.E_kind_type.STR) { F_o.Add(M_sp(16) + "return " + '"' + '"' + ";");
}
else {
F_o.Add(M_sp(16) + "return " + F_RTTI_prefix + ((C_Var)V_field.Obj).M_Final_name() + ";");
}break;
case 8:
// An array of objects or structures is read one element at a time through Index_in_array, while a
// single object field is returned whole.
if(((C_Var)V_field.Obj).F_Is_array && new FixAInt(new[]{C_Type.E_kind_type.CLASS, C_Type.E_kind_type.STRUCTURE}).Contains(((C_Type)((C_Var)V_field.Obj).F_Type_.Obj).F_Kind))
{
F_o.Add(M_sp(16) + "return " + F_RTTI_prefix + ((C_Var)V_field.Obj).M_Final_name() + ".GetObjects(Index_in_array);");
}
else {
if (new FixAInt(new[]{C_Type.E_kind_type.CLASS, C_Type.E_kind_type.STRUCTURE}).Contains(((C_Type)((C_Var)V_field.Obj).F_Type_.Obj).F_Kind)) { F_o.Add(M_sp(16) + "return " + F_RTTI_prefix + ((C_Var)V_field.Obj).M_Final_name() + " ;");
}
else {
F_o.Add(M_sp(16) + "return " + '"' + '"' + ";");
}
}break;
// The string setter ends its case with "break;" after the assignment, unlike the other setters,
// which end with a return statement.
case 7:
F_o[F_o.Count - 1] = F_o[F_o.Count - 1] + "// " + "SET_STRING" + ": " + F_RTTI_prefix + ((C_Var)V_field.Obj).M_Final_name();
if(((C_Var)V_field.Obj).F_Is_array || ((C_Type)((C_Var)V_field.Obj).F_Type_.Obj).F_Kind != C_Type.E_kind_type.STR) { F_o.Add(M_sp(16) + "return false;");
}
else {
F_o.Add(M_sp(16) + F_RTTI_prefix + ((C_Var)V_field.Obj).M_Final_name() + " = Value;");
F_o.Add(M_sp(16) + "break;");
}break;
case 9:
F_o[F_o.Count - 1] = F_o[F_o.Count - 1] + "// SET_OBJECT: " + F_RTTI_prefix + ((C_Var)V_field.Obj).M_Final_name();
// An object setter stores an element of an object or structure array through SetObjects. A single
// object or structure field goes through Object_assign_weak when the field is weak and through
// Object_assign_hard otherwise, and any other field reports false.
if(((C_Var)V_field.Obj).F_Is_array && new FixAInt(new[]{C_Type.E_kind_type.CLASS, C_Type.E_kind_type.STRUCTURE}).Contains(((C_Type)((C_Var)V_field.Obj).F_Type_.Obj).F_Kind)) { F_o.Add(M_sp(16) + F_RTTI_prefix + ((C_Var)V_field.Obj).M_Final_name() + ".SetObjects(Index_in_array, Value);");
F_o.Add(M_sp(16) + "return true;");
}
else {
if (new FixAInt(new[]{C_Type.E_kind_type.CLASS, C_Type.E_kind_type.STRUCTURE}).Contains(((C_Type)((C_Var)V_field.Obj).F_Type_.Obj).F_Kind) && ((C_Var)V_field.Obj).M_Is_weak()) { F_o.Add(M_sp(16) + "Object_assign_weak(" + F_RTTI_prefix + ((C_Var)V_field.Obj).M_Final_name() + ", Value);");
F_o.Add(M_sp(16) + "return true;");
}
else {
if (new FixAInt(new[]{C_Type.E_kind_type.CLASS, C_Type.E_kind_type.STRUCTURE}).Contains(((C_Type)((C_Var)V_field.Obj).F_Type_.Obj).F_Kind)) { F_o.Add(M_sp(16) + "Object_assign_hard(" + F_RTTI_prefix + ((C_Var)V_field.Obj).M_Final_name() + ", Value);");
F_o.Add(M_sp(16) + "return true;");
}
else {
F_o.Add(M_sp(16) + "return false;");
}
}
}break;
case 2:
default:
// X_What 2 and any unlisted value emit a nested switch on What. What 0 returns the type's total
// index, 1 and 2 return the array and fixed flags as 0 or 1, 3 tells whether the name starts with
// a capital, and 4 returns the array count, or 0 for a field that is not an array.
F_o[F_o.Count - 1] = F_o[F_o.Count - 1] + "// " + "FIELD_INFO" + ": " + F_RTTI_prefix + ((C_Var)V_field.Obj).F_Names[0];
F_o.Add(M_sp(16) + "switch(What)");
F_o.Add(M_sp(16) + "{");
F_o.Add(M_sp(20) + "case 0:");
F_o.Add(M_sp(24) + "return " + AL4_system.Str(((C_Type)((C_Var)V_field.Obj).F_Type_.Obj).F_Type_total_index) + ";");
F_o.Add(M_sp(20) + "case 1:");
F_o.Add(M_sp(24) + "return " + AL4_system.Str(M_bool_as_int(((C_Var)V_field.Obj).F_Is_array)) + ";");
F_o.Add(M_sp(20) + "case 2:");
F_o.Add(M_sp(24) + "return " + AL4_system.Str(M_bool_as_int(((C_Var)V_field.Obj).F_Is_fixed)) + ";");
F_o.Add(M_sp(20) + "case 3:");
// Compares the first symbol of the field's first name with its upper-case form. A name like
// "Count" yields 1 and "count" yields 0.
F_o.Add(M_sp(24) + "return " + AL4_system.Str(M_bool_as_int(C_String_functions.M_Upper(AL4_system.Single_symbol(((C_Var)V_field.Obj).F_Names[0], 0)).Equals(AL4_system.Single_symbol(((C_Var)V_field.Obj).F_Names[0], 0)))) + ";");
F_o.Add(M_sp(20) + "case 4:");
if(((C_Var)V_field.Obj).F_Is_array) { F_o.Add(M_sp(24) + "return " + ((C_Var)V_field.Obj).M_Final_name() + ".Count;");
}
else {
F_o.Add(M_sp(24) + "return 0;");
}
F_o.Add(M_sp(16) + "}");
F_o.Add(M_sp(16) + "break;");
break;
 }}}
// V_i now equals X_Case plus the number of fields of the class and all its bases.
Result = V_i;
return Result;}
catch(System.OutOfMemoryException ExceptionObject)
{
AL4_system.Any_exception(ExceptionObject);
// Only the outermost call absorbs the error and returns 0, and nested calls rethrow it so that the
// whole walk stops.
if(AL4_system.Recursion_counter > 1) throw;
Result = 0;
return Result;}
catch(TooDeepRecursionException ExceptionObject)
{
AL4_system.Any_exception(ExceptionObject);
if(AL4_system.Recursion_counter > 1) throw;
Result = 0;
return Result;}
finally
{
AL4_system.Recursion_counter--;
// V_field holds a hard link to the last field visited, and it is released here on every exit path.
V_field.Ref_dec_hard();}}

/// <summary>
/// Maps true to 1 and false to 0, for printing flags as integers in generated code.
/// </summary>
public static int
M_bool_as_int(bool X_Value) { if((CNT_M_bool_as_int=CNT_M_bool_as_int+1)==0){} 
int Result = 0;
try
{
Result = 0;
if(X_Value) { Result= 1;
}
return Result;
}
finally
{}}

/// <summary>
/// Appends each enum item's whole name, quoted, indented by eight spaces and followed by a comma,
/// to X_List as one line of an array initializer.
/// </summary>
public static void
M_add_items_of_enum(DynAStr X_List, Ref_obj X_E/*: C_Type*/) { if((CNT_M_add_items_of_enum=CNT_M_add_items_of_enum+1)==0){} 
Ref_obj V_item = C_Var.NoneObj_C_Var.hard_link;
try
{
for (int
Fend_410 = ((C_Type)X_E.Obj).F_Items.Count, V_0 = 0;
V_0<Fend_410; V_0++)
{
V_item = ((C_Type)X_E.Obj).F_Items[V_0].Obj.Assign_hard(V_item);
X_List.Add(M_sp(8) + '"' + ((C_Var)V_item.Obj).M_Whole_name() + '"' + ",");
}

}
catch(System.OutOfMemoryException ExceptionObject)
{
AL4_system.Any_exception(ExceptionObject);
if(AL4_system.Recursion_counter > 1) throw;
return;}
finally
{
V_item.Ref_dec_hard();}}

/// <summary>
/// Returns false when the compiler is set to no console or when "$Visual" is among its defined
/// names, and true otherwise.
/// </summary>
public virtual bool
M_is_console_app() { if((CNT_M_is_console_app=CNT_M_is_console_app+1)==0){} 
bool Result = false;
if(((C_Compiler)F_Comp.Obj).F_Noconsole) {
return Result;
}
if(((C_Compiler)F_Comp.Obj).F_Defined_name.Contains("$Visual")) {
return Result;
}
Result = true;
// F_no_visual_option_reported is set on the first call that returns true, and the result is the
// same either way.
if(F_no_visual_option_reported) {
return Result;
}
F_no_visual_option_reported = true;
return Result;}

public static bool
M_valid_version(string X_V) { if((CNT_M_valid_version=CNT_M_valid_version+1)==0){} 
bool Result = false;
DynAStr V_items = new DynAStr();
string V_item = "";
int V_p = 0;
try
{
if(X_V.Equals("")) {
Result = true;
return Result;
}
V_items.Clear();
C_String_functions.M_Split(V_items, X_V, ".");
if(!(V_items.Count == 4)) {
return Result;
}
for (int
Fend_387 = V_items.Count, V_1 = 0;
V_1<Fend_387; V_1++)
{
V_item = V_items[V_1];
for (int
Fend_385 = V_item.Length, V_2 = 0;
V_2<Fend_385; V_2++)
{
V_p = V_2;
// A single non-digit anywhere ends the check with false.
if(!"0123456789".Contains(AL4_system.Single_symbol(V_item, V_p))) {
return Result;
}
}
}
Result = true;
return Result;
}
finally
{
V_items.Dispose();}}

/// <summary>
/// Writes every method name, indexed by its global number F_Global_n, as a quoted, comma-separated
/// list into F_o. Numbers that no method fills show as "?".
/// </summary>
public virtual void
M_output_all_function_names() { if((CNT_M_output_all_function_names=CNT_M_output_all_function_names+1)==0){} 
DynAStr V_names = new DynAStr();
Ref_obj V_class = C_Type.NoneObj_C_Type.hard_link;
Ref_obj V_method = C_Fun.NoneObj_C_Fun.hard_link;
string V_name = "";
try
{
V_names.Clear();
for (int
Fend_346 = ((C_Compiler)F_Comp.Obj).F_All_classes.Count, V_3 = 0;
V_3<Fend_346; V_3++)
{
V_class = ((C_Compiler)F_Comp.Obj).F_All_classes[V_3].Obj.Assign_hard(V_class);
for (int
Fend_341 = ((C_Type)V_class.Obj).F_Method.Count, V_4 = 0;
V_4<Fend_341; V_4++)
{
V_method = ((C_Type)V_class.Obj).F_Method[V_4].Obj.Assign_hard(V_method);
// Methods whose final name is "-" get no entry, so their slot stays "?" unless another method
// fills it.
if(((C_Fun)V_method.Obj).F_Final_name.Equals("-")) {
continue;
}
// fill the list with placeholders up to the method's index
for (int V_j = V_names.Count, Fend_340 = ((C_Fun)V_method.Obj).F_Global_n;
V_j <= Fend_340;  V_j++)
{
V_names.Add("?");
}
// The padding loop above first makes the list long enough. For example, with two names already
// present and F_Global_n 4, it adds "?" at indexes 2, 3 and 4, and index 4 is then overwritten
// with "Class.method".
V_names[((C_Fun)V_method.Obj.write).F_Global_n] = M_unique_class_name(V_class) + "." + ((C_Fun)V_method.Obj).F_Names[0];
}
}
for (int
Fend_372 = V_names.Count, V_6 = 0;
V_6<Fend_372; V_6++)
{
V_name = V_names[V_6];
F_o.Add('"' + V_name + '"' + ",");
}
// Only when the last line ends in a comma is it shortened with AL4_system.Substring, so that the
// list does not end with a separator.
if(AL4_system.Single_symbol(F_o[F_o.Count - 1], F_o[F_o.Count - 1].Length - 1).Equals(",")) {
F_o[F_o.Count - 1] = AL4_system.Substring(F_o[F_o.Count - 1], 0, F_o[F_o.Count - 1].Length - 1 - 1);
}
}
catch(System.OutOfMemoryException ExceptionObject)
{
AL4_system.Any_exception(ExceptionObject);
if(AL4_system.Recursion_counter > 1) throw;
return;}
finally
{
V_names.Dispose();
V_class.Ref_dec_hard();
V_method.Ref_dec_hard();}}

/// <summary>
/// Returns the class's short first name unless another class in F_All_classes shares that name. In
/// that case it returns the whole name, so that the two classes can be told apart.
/// </summary>
public virtual string
M_unique_class_name(Ref_obj X_Class/*: C_Type*/) { if((CNT_M_unique_class_name=CNT_M_unique_class_name+1)==0){} 
string Result = "";
Ref_obj V_class = C_Type.NoneObj_C_Type.hard_link;
try
{
for (int
Fend_352 = ((C_Compiler)F_Comp.Obj).F_All_classes.Count, V_7 = 0;
V_7<Fend_352; V_7++)
{
V_class = ((C_Compiler)F_Comp.Obj).F_All_classes[V_7].Obj.Assign_hard(V_class);
if((Object)V_class == (Object)X_Class) {
continue;
}
if(((C_Type)V_class.Obj).F_Names[0].Equals(((C_Type)X_Class.Obj).F_Names[0])) {
Result = ((C_Type)X_Class.Obj).M_Whole_name();
return Result;
}
}
Result = ((C_Type)X_Class.Obj).F_Names[0];
return Result;
}
finally
{
V_class.Ref_dec_hard();}}

/// <summary>
/// Writes one line per method, in order of F_Total_fn, such as "7 Cls.meth(THIS,type a[],type
/// b)==&gt;type:L[...],R[...],o[...].". The line lists parameters, the result type and three groups
/// of locals, each given as index:type name.
/// </summary>
public virtual void
M_generate_methods_info() { if((CNT_M_generate_methods_info=CNT_M_generate_methods_info+1)==0){} 
DynAStr V_o = new DynAStr();
int V_i = 0;
Ref_obj V_method = C_Fun.NoneObj_C_Fun.hard_link;
string V_class_name = "";
string V_method_name = "";
Ref_obj V_var = C_Var.NoneObj_C_Var.hard_link;
string V_type = "";
Ref_obj V_local = C_Var.NoneObj_C_Var.hard_link;
string V_ref = "";
Ref_obj V_file = C_Text_file.NoneObj_C_Text_file.hard_link;
try
{
V_o.Clear();
// The loop runs up to the F_Total_fn of the last entry in F_All_methods, and numbers with no
// method are skipped through the none check.
int Fend_435 = ((C_Fun)F_All_methods[F_All_methods.Count - 1].Obj).F_Total_fn;
for (V_i = 0;
V_i<=Fend_435; V_i++)
{
V_method = M_find_method_by_total_fn(V_i).Obj.Assign_hard(V_method);
if(AL4_system.Is_none(V_method)) {
continue;
}
// Methods with a non-empty F_Overloaded_ list are left out of the file.
if(((C_Fun)V_method.Obj).F_Overloaded_.Count > 0) { continue;
}
V_class_name = ((C_Type)((C_Fun)V_method.Obj).M_Class().Obj).M_Whole_name();
V_method_name = ((C_Fun)V_method.Obj).M_Whole_name();
V_o.Add(AL4_system.Str(V_i) + " " + V_class_name + "." + V_method_name + "(");
// Instance methods list an implicit THIS first.
if(!((C_Fun)V_method.Obj).F_Modifiers[C_Fun.E_fun_mod.STATIC]) {
V_o[V_o.Count - 1] = V_o[V_o.Count - 1] + "THIS,";
}
for (int
Fend_396 = ((C_Fun)V_method.Obj).F_Param.Count, V_j = 0;
V_j<Fend_396; V_j++)
{
V_var = ((C_Fun)V_method.Obj).F_Param[V_j].Obj.Assign_hard(V_var);
V_type = M_type_represent(((C_Var)V_var.Obj).F_Type_);
V_o[V_o.Count - 1] = V_o[V_o.Count - 1] + V_type + " " + ((C_Var)V_var.Obj).M_Whole_name();
// A fixed array with a size shows that size in brackets, a fixed array without one shows [*], and
// a dynamic array shows [].
if(((C_Var)V_var.Obj).F_Is_fixed && !((C_Var)V_var.Obj).F_Size_n.Equals("")) {
V_o[V_o.Count - 1] = V_o[V_o.Count - 1] + "[" + ((C_Var)V_var.Obj).F_Size_n + "]";
}
else if(((C_Var)V_var.Obj).F_Is_fixed) { V_o[V_o.Count - 1] = V_o[V_o.Count - 1] + "[*]";
}
else if(((C_Var)V_var.Obj).F_Is_array) { V_o[V_o.Count - 1] = V_o[V_o.Count - 1] + "[]";
}
V_o[V_o.Count - 1] = V_o[V_o.Count - 1] + ",";
}
// Removes the final separator character from the parameter list and closes it with ")".
V_o[V_o.Count - 1] = AL4_system.Substring(V_o[V_o.Count - 1], 0, V_o[V_o.Count - 1].Length - 1 - 1) + ")";
if(!AL4_system.Is_none(((C_Fun)V_method.Obj).F_Result)) {
V_o[V_o.Count - 1] = V_o[V_o.Count - 1] + "==>" + M_type_represent(((C_Var)((C_Fun)V_method.Obj).F_Result.Obj).F_Type_);
}
V_o[V_o.Count - 1] = V_o[V_o.Count - 1] + ":L[";
for (int
Fend_402 = ((C_Fun)V_method.Obj).F_Local_var.Count, V_j = 0;
V_j<Fend_402; V_j++)
{
V_local = ((C_Fun)V_method.Obj).F_Local_var[V_j].Obj.Assign_hard(V_local);
// L lists the plain scalar locals, R lists the float locals, and o lists the arrays, objects,
// structures and strings, so each local appears in exactly one group.
if(((C_Var)V_local.Obj).F_Is_array || new FixAInt(new[]{C_Type.E_kind_type.CLASS, C_Type.E_kind_type.STRUCTURE, C_Type.E_kind_type.REAL, C_Type.E_kind_type.STR}).Contains(((C_Type)((C_Var)V_local.Obj).F_Type_.Obj).F_Kind)) {
continue;
}
V_type = M_type_represent(((C_Var)V_local.Obj).F_Type_);
V_ref = ((C_Var)V_local.Obj).M_Whole_name();
V_o[V_o.Count - 1] = V_o[V_o.Count - 1] + AL4_system.Str(V_j) + ":" + V_type + " " + V_ref + ",";
}
if(AL4_system.Single_symbol(V_o[V_o.Count - 1], V_o[V_o.Count - 1].Length - 1).Equals(",")) {
V_o[V_o.Count - 1] = AL4_system.Substring(V_o[V_o.Count - 1], 0, V_o[V_o.Count - 1].Length - 1 - 1);
}
V_o[V_o.Count - 1] = V_o[V_o.Count - 1] + "],R[";
for (int
Fend_413 = ((C_Fun)V_method.Obj).F_Local_var.Count, V_j = 0;
V_j<Fend_413; V_j++)
{
V_local = ((C_Fun)V_method.Obj).F_Local_var[V_j].Obj.Assign_hard(V_local);
// Only non-array REAL locals go into R.
if(((C_Var)V_local.Obj).F_Is_array || ((C_Type)((C_Var)V_local.Obj).F_Type_.Obj).F_Kind != C_Type.E_kind_type.REAL) {
continue;
}
V_type = M_type_represent(((C_Var)V_local.Obj).F_Type_);
V_ref = ((C_Var)V_local.Obj).M_Whole_name();
V_o[V_o.Count - 1] = V_o[V_o.Count - 1] + AL4_system.Str(V_j) + ":" + V_type + " " + V_ref + ",";
}
if(AL4_system.Single_symbol(V_o[V_o.Count - 1], V_o[V_o.Count - 1].Length - 1).Equals(",")) {
V_o[V_o.Count - 1] = AL4_system.Substring(V_o[V_o.Count - 1], 0, V_o[V_o.Count - 1].Length - 1 - 1);
}
V_o[V_o.Count - 1] = V_o[V_o.Count - 1] + "],o[";
for (int
Fend_424 = ((C_Fun)V_method.Obj).F_Local_var.Count, V_j = 0;
V_j<Fend_424; V_j++)
{
V_local = ((C_Fun)V_method.Obj).F_Local_var[V_j].Obj.Assign_hard(V_local);
// Arrays and CLASS, STRUCTURE and STR locals go into o.
if(!((C_Var)V_local.Obj).F_Is_array && !new FixAInt(new[]{C_Type.E_kind_type.CLASS, C_Type.E_kind_type.STRUCTURE, C_Type.E_kind_type.STR}).Contains(((C_Type)((C_Var)V_local.Obj).F_Type_.Obj).F_Kind) || V_j < 0) {
continue;
}
V_type = M_type_represent(((C_Var)V_local.Obj).F_Type_);
V_ref = ((C_Var)V_local.Obj).M_Whole_name();
V_o[V_o.Count - 1] = V_o[V_o.Count - 1] + AL4_system.Str(V_j) + ":" + V_type + " " + V_ref + ",";
}
if(AL4_system.Single_symbol(V_o[V_o.Count - 1], V_o[V_o.Count - 1].Length - 1).Equals(",")) {
V_o[V_o.Count - 1] = AL4_system.Substring(V_o[V_o.Count - 1], 0, V_o[V_o.Count - 1].Length - 1 - 1);
}
V_o[V_o.Count - 1] = V_o[V_o.Count - 1] + "].";
}
// print out the list
V_file = C_Text_file.New().Obj.Assign_hard(V_file);
V_file.Ref_dec_hard();
((C_Text_file)V_file.Obj.write).F_Path = C_String_functions.M_Trailing_slash(((C_Compiler)F_Comp.Obj).F_Destination) + "debug_functions.txt";
((C_Text_file)V_file.Obj).M_Save(V_o);
}
catch(System.OutOfMemoryException ExceptionObject)
{
AL4_system.Any_exception(ExceptionObject);
if(AL4_system.Recursion_counter > 1) throw;
return;}
finally
{
V_o.Dispose();
V_method.Ref_dec_hard();
V_var.Ref_dec_hard();
V_local.Ref_dec_hard();
V_file.Ref_dec_hard();}}

/// <summary>
/// Returns a hard link to the method whose F_Total_fn equals X_Index, or the C_Fun none object when
/// no method has it. The search first scans from the last hit to the end of the list and only then
/// scans the whole list.
/// </summary>
public virtual Ref_obj
M_find_method_by_total_fn(int X_Index) { if((CNT_M_find_method_by_total_fn=CNT_M_find_method_by_total_fn+1)==0){} 
Ref_obj Result = C_Fun.NoneObj_C_Fun.hard_link;
Ref_obj V_method = C_Fun.NoneObj_C_Fun.hard_link;
try
{
// search from the last place 
for (int
Fend_458 = F_All_methods.Count - 1, 
V_9 = F_last_found_method;V_9<=Fend_458; V_9++)
{
if(((C_Fun)F_All_methods[V_9].Obj).F_Total_fn == X_Index) {
Result = F_All_methods[V_9].Obj.Assign_hard(Result);
// Caching the hit position makes calls with rising indexes, like those from
// M_generate_methods_info, find the next method after a few steps.
F_last_found_method = V_9;
return Result;
}
}
// Fallback for indexes that lie before the cached position.
for (int
Fend_465 = F_All_methods.Count, V_10 = 0;
V_10<Fend_465; V_10++)
{
V_method = F_All_methods[V_10].Obj.Assign_hard(V_method);
if(((C_Fun)V_method.Obj).F_Total_fn == X_Index) {
Result = V_method.Obj.Assign_hard(Result);
F_last_found_method = V_10;
return Result;
}
}
return Result;
}
finally
{
V_method.Ref_dec_hard();}}

/// <summary>
/// Renders a type for the debug listing. BOOL, INT, REAL, STR and BYTE use their kind name without
/// its first and last characters, ENUM uses Base.Enum, CLASS and STRUCTURE use the whole type name,
/// and any other kind gives an empty string.
/// </summary>
public static string
M_type_represent(Ref_obj X_T/*: C_Type*/) { if((CNT_M_type_represent=CNT_M_type_represent+1)==0){} 
string Result = "";
string V_name = "";
string V_meth_name = "";
try
{
switch(((C_Type)X_T.Obj).F_Kind) { case C_Type.E_kind_type.BOOL: case C_Type.E_kind_type.INT: 
case C_Type.E_kind_type.REAL: 
case C_Type.E_kind_type.STR: 
case C_Type.E_kind_type.BYTE:
Result = C_Type.Names_E_kind_type[((C_Type)X_T.Obj).F_Kind];
Result = AL4_system.Substring(Result, 1, Result.Length - 1 - 1);
break;
case C_Type.E_kind_type.ENUM:
// For an ENUM, F_Base_ supplies the qualifying name that comes before the dot.
V_name = ((C_Type)((C_Type)X_T.Obj).F_Base_.Obj).M_Whole_name();
V_meth_name = ((C_Type)X_T.Obj).M_Whole_name();
Result += V_name + "." + V_meth_name;
break;
case C_Type.E_kind_type.CLASS: case C_Type.E_kind_type.STRUCTURE: Result += ((C_Type)X_T.Obj).M_Whole_name();
break;
 }
return Result;
}
catch(System.OutOfMemoryException ExceptionObject)
{
AL4_system.Any_exception(ExceptionObject);
if(AL4_system.Recursion_counter > 1) throw;
Result = "";
return Result;}
finally
{}}
} // end of class C_Generator
} // end of package AL4_project
