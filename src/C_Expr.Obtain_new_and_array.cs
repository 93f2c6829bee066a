/*
 * Parses and checks several expression forms for the compiler: localized string marks, the '*'
 * shorthand inside an index, object construction with field initializers, and constant array
 * literals. Each builder creates a node through C_Expr.New, fills in its operation, type and
 * source position from the parser, and reports problems through the parser's M_Err. Before some
 * errors it briefly moves the parser position so the message points at the offending text.
 * Compiler state reached through M_comp (the current class, function and array, and flags) is read
 * here, and some of it is changed around nested parsing and restored in finally blocks. Locals
 * hold hard links that are released in finally.
 */
namespace AL4_project {
    using System;
    using AL4;

    public partial class C_Expr : AL4.AL4_object {
		/// <summary>
		/// Records a constant string expression as a localizable entry of the current class under
		/// X_Name. It does nothing while F_Compiling_LIKE is set. Otherwise it checks that the
		/// {Localize_str} import is present, that the value is a scalar constant string without
		/// CR/LF, and that the name is new, then appends the entry to three class lists that share
		/// one index.
		/// </summary>
		public static void M_make_localizable(/*C_Expr*/AL4.Ref_obj X_V,string X_Name,/*C_Parser*/AL4.Ref_obj X_Parse) {
if ((CNT_M_make_localizable = CNT_M_make_localizable + 1) == 0) {
}
/*C_Type*/AL4.Ref_obj L_T = C_Type.NoneObj_C_Type.hard_link;
 /*C_Type*/AL4.Ref_obj L_I = C_Type.NoneObj_C_Type.hard_link;
 bool L_Im = false;
 /*C_Type*/AL4.Ref_obj L_Tp = C_Type.NoneObj_C_Type.hard_link;
 bool L_Ok = false;
 int L_I5 = 0;
try {
if (((C_Compiler)M_comp(X_Parse).Obj).F_Compiling_LIKE) {
return;
}
L_T = ((C_Compiler)M_comp(X_Parse).Obj).F_Current_class.Obj.Assign_hard(L_T);
{
// Searches the current class's imports for one whose first name is "{Localize_str}". The first
// match is also added once to F_Used_imports_, and the loop stops there.
int i__Max = ((C_Type)L_T.Obj).F_Import_.Count; L_I5 = 0;
while(L_I5 < i__Max) {
L_I = ((C_Type)L_T.Obj).F_Import_[L_I5].Obj.Assign_hard(L_I);
if ("{Localize_str}".Equals(((C_Type)L_I.Obj).F_Names[0])) {
L_Im = true;
if (!((C_Type)L_T.Obj).F_Used_imports_.Contains(L_I)) {
((C_Type)((C_Type)L_T.Obj).write).F_Used_imports_.Add_obj_weak(L_I);
}
break;
}
L_I5++; }
}
if (!L_Im) {
((C_Parser)X_Parse.Obj).M_Err("To use localized strings, the class {Localize_str} should be imported (and method Localize called).");
}
// A value qualifies only if its type kind is STR, it is a constant, and it is not an array. The
// error message shows the kind name that was found instead.
L_Tp = ((C_Expr)X_V.Obj).M_Type_expr().Obj.Assign_hard(L_Tp);
L_Ok = ((C_Type)L_Tp.Obj).F_Kind == C_Type.E_kind_type.STR
 && ((C_Expr)X_V.Obj).M_Is_constant_expr();
L_Ok = L_Ok && !((C_Expr)X_V.Obj).M_Is_array();
if (!L_Ok) {
((C_Parser)X_Parse.Obj).M_Err("_Localization is not applicable (not a scalar constant string): " + C_Type.Names_E_kind_type[((C_Type)L_Tp.Obj).F_Kind]);
}
// F_Localize_n, F_Localize_s and F_Localize_line are parallel: position k holds the name, the
// expression and the parser line of the same entry. The earlier line is therefore fetched by the
// name's index and is shown plus one.
if (((C_Type)L_T.Obj).F_Localize_n.Contains(X_Name)) {
((C_Parser)X_Parse.Obj).M_Err("Duplicating string name: " + X_Name + " (earlier defined in line " + AL4.AL4_system.Str(((C_Type)L_T.Obj).F_Localize_line[((C_Type)L_T.Obj).F_Localize_n.IndexOf(X_Name)] + 1) + ")");
}
// M_has_CR_LF walks the expression tree. After this check the entry is appended to all three
// lists, and the expression receives the entry's index as Count - 1; for example, it gets 3 when
// it becomes the fourth entry.
if (((C_Expr)X_V.Obj).M_has_CR_LF(X_Parse)) {
((C_Parser)X_Parse.Obj).M_Err("_Localization is not applicable for a string containing symbols #CR/#LF");
}
((C_Type)((C_Type)L_T.Obj).write).F_Localize_n.Add(X_Name);
((C_Type)((C_Type)L_T.Obj).write).F_Localize_s.Add_obj_hard(X_V);
((C_Type)((C_Type)L_T.Obj).write).F_Localize_line.Add(((C_Parser)X_Parse.Obj).F_Line);
((C_Expr)((C_Expr)X_V.Obj).write).F_Localize_n = X_Name;
((C_Expr)((C_Expr)X_V.Obj).write).F_Localize_i = ((C_Type)L_T.Obj).F_Localize_n.Count - 1;
}
catch (System.OutOfMemoryException Exc) {
// An OutOfMemoryException is reported through Any_exception and rethrown only when
// Recursion_counter is above 1; at the outer level the method just returns.
AL4.AL4_system.Any_exception(Exc);
if (AL4.AL4_system.Recursion_counter > 1) throw;
	}
	finally {
// Each local took a hard count through Assign_hard, so each is released here on both normal return
// and exception.
L_T.Ref_dec_hard();
L_I.Ref_dec_hard();
L_Tp.Ref_dec_hard();
}
}
		/// <summary>
		/// Tells whether a string constant expression contains a carriage return or a line feed. A
		/// CONST node checks the text of its F_Var_arg. A BINARY node with F_Sign 20 recurses into
		/// both operands and combines the results with OR. Any other shape is reported as an error.
		/// </summary>
		public virtual bool M_has_CR_LF(/*C_Parser*/AL4.Ref_obj X_Parse) {
if ((CNT_M_has_CR_LF = CNT_M_has_CR_LF + 1) == 0) {
}
// Depth is capped at 128 through the shared AL4_system.Recursion_counter, which is raised here and
// lowered in finally, so every return path restores it.
if (AL4.AL4_system.Recursion_counter > 128) throw new AL4.TooDeepRecursionException();
AL4.AL4_system.Recursion_counter++;
bool L_R = false;
try {
if (F_Operation == C_Expr.E_operation.CONST) {
L_R = ((C_Var)F_Var_arg.Obj).F_Str_c.Contains(""+( '\r'))
 || ((C_Var)F_Var_arg.Obj).F_Str_c.Contains(""+( '\n'));
return L_R;
}
if (F_Operation != C_Expr.E_operation.BINARY || F_Sign != 20) {
((C_Parser)X_Parse.Obj).M_Err("Can not check if CR/LF are in a string constant");
}
L_R = ((C_Expr)F_Arg1_.Obj).M_has_CR_LF(X_Parse);
L_R = L_R || ((C_Expr)F_Arg2_.Obj).M_has_CR_LF(X_Parse);
return L_R;
}
catch (AL4.TooDeepRecursionException Exc) {
AL4.AL4_system.Any_exception(Exc);
// When the depth limit trips, nested frames rethrow so the exception unwinds to the outermost
// call, which answers false.
if (AL4.AL4_system.Recursion_counter > 1) throw;
return false;
}
finally {
AL4.AL4_system.Recursion_counter--;
}
}
		/// <summary>
		/// Builds the expression that '*' stands for inside an index: a BINARY node with sign 1,
		/// typed F_TYPE_INT and flagged F_Is_star_operation. Its first operand is a SYSTEM_FUN call
		/// on the expression being indexed, and its second is the constant F_N1_c.
		/// </summary>
		public static /*C_Expr*/AL4.Ref_obj M_obtain_index_last(/*C_Parser*/AL4.Ref_obj X_Parse) {
if ((CNT_M_obtain_index_last = CNT_M_obtain_index_last + 1) == 0) {
}
/*C_Expr*/AL4.Ref_obj L_R = NoneObj_C_Expr.hard_link;
 int L_St = 0; /*C_Expr*/AL4.Ref_obj L_Ae = NoneObj_C_Expr.hard_link;
 /*C_Expr*/AL4.Ref_obj L_I = NoneObj_C_Expr.hard_link;
try {
// The start position is taken before '*' is consumed, so the resulting node points at the '*'
// itself.
L_St = ((C_Parser)X_Parse.Obj).F_Pos;
((C_Parser)X_Parse.Obj).M_Wait("*");
// F_Current_array is the expression currently being indexed. '*' is rejected when there is none or
// when the target is a function result.
L_Ae = ((C_Compiler)M_comp(X_Parse).Obj).F_Current_array.Obj.Assign_hard(L_Ae);
if (AL4.AL4_system.Is_none(L_Ae)) {
((C_Parser)X_Parse.Obj).M_Err("Operand '*' is not applicable");
}
if (((C_Expr)L_Ae.Obj).F_Operation == C_Expr.E_operation.FUN) {
((C_Parser)X_Parse.Obj).M_Err("Operand '*' can not be used to index function result");
}
// The call node is owned by the current function. It starts as F_SYSFUN_Count and switches to
// F_SYSFUN_Len when the indexed expression is not an array.
L_I = C_Expr.New().Obj.Assign_hard(L_I);
L_I.Obj.Owned_by(((C_Compiler)M_comp(X_Parse).Obj).F_Current_fun);
((C_Expr)((C_Expr)L_I.Obj).write).F_Operation = C_Expr.E_operation.SYSTEM_FUN;
((C_Expr)((C_Expr)L_I.Obj).write).F_Fun_ = ((C_Compiler)M_comp(X_Parse).Obj).F_SYSFUN_Count.Obj.Assign_weak(((C_Expr)((C_Expr)L_I.Obj).write).F_Fun_);
((C_Expr)((C_Expr)L_I.Obj).write).F_Items_.Add_obj_weak(L_Ae);
if (!((C_Expr)L_Ae.Obj).M_Is_array()) {
((C_Expr)((C_Expr)L_I.Obj).write).F_Fun_ = ((C_Compiler)M_comp(X_Parse).Obj).F_SYSFUN_Len.Obj.Assign_weak(((C_Expr)((C_Expr)L_I.Obj).write).F_Fun_);
}
// The hard count taken here is dropped at once, and L_R is left out of the finally releases, so
// the caller receives the node without an extra count from this method.
L_R = C_Expr.New().Obj.Assign_hard(L_R);
L_R.Ref_dec_hard();
((C_Expr)((C_Expr)L_R.Obj).write).F_Operation = C_Expr.E_operation.BINARY;
((C_Expr)((C_Expr)L_R.Obj).write).F_Sign = 1;
((C_Expr)((C_Expr)L_R.Obj).write).F_Arg1_ = L_I.Obj.Assign_weak(((C_Expr)((C_Expr)L_R.Obj).write).F_Arg1_);
((C_Expr)((C_Expr)L_R.Obj).write).F_At_line = ((C_Parser)X_Parse.Obj).F_Line;
((C_Expr)((C_Expr)L_R.Obj).write).F_At_pos = L_St;
((C_Expr)((C_Expr)L_R.Obj).write).F_Type_obj_ = ((C_Compiler)M_comp(X_Parse).Obj).F_TYPE_INT.Obj.Assign_weak(((C_Expr)((C_Expr)L_R.Obj).write).F_Type_obj_);
((C_Expr)((C_Expr)L_R.Obj).write).F_Is_star_operation = true;
((C_Expr)((C_Expr)L_R.Obj).write).F_Arg2_ = C_Expr.New().Obj.Assign_weak(((C_Expr)((C_Expr)L_R.Obj).write).F_Arg2_);
((C_Expr)L_R.Obj).F_Arg2_.Obj.Owned_by(L_R);
((C_Expr)((C_Expr)((C_Expr)L_R.Obj).write).F_Arg2_.Obj.write).F_Operation = C_Expr.E_operation.CONST;
((C_Expr)((C_Expr)((C_Expr)L_R.Obj).write).F_Arg2_.Obj.write).F_Var_arg = ((C_Compiler)M_comp(X_Parse).Obj).F_N1_c.Obj.Assign_hard(((C_Expr)((C_Expr)((C_Expr)L_R.Obj).write).F_Arg2_.Obj.write).F_Var_arg);
// The second operand is a fresh CONST node owned by L_R that holds F_N1_c through a hard link.
return L_R;
}
catch (System.OutOfMemoryException Exc) {
AL4.AL4_system.Any_exception(Exc);
if (AL4.AL4_system.Recursion_counter > 1) throw;
// On OutOfMemory at the outer level, the none expression is returned instead of a partly built
// node.
return NoneObj_C_Expr.hard_link;
	}
	finally {
L_Ae.Ref_dec_hard();
L_I.Ref_dec_hard();
}
}
		/// <summary>
		/// Parses a 'new' expression for type X_T: it checks the type, builds a NEW_OBJ node and
		/// reads an optional "(field ..., field ...)" list. Unless X_Base is set, it then verifies
		/// that every field marked INIT across X_T and its bases has received a value.
		/// </summary>
		public static /*C_Expr*/AL4.Ref_obj M_Obtain_new(/*C_Parser*/AL4.Ref_obj X_Parse,/*C_Type*/AL4.Ref_obj X_T,bool X_Base) {
if ((CNT_M_Obtain_new = CNT_M_Obtain_new + 1) == 0) {
}
/*C_Expr*/AL4.Ref_obj L_R = NoneObj_C_Expr.hard_link;
 AL4.DynAObj/*C_Var*/ L_Au0_Vars = new AL4.DynAObj(C_Var.NoneObj_C_Var.hard_link);
 AL4.DynAObj/*C_Var*/ L_In0_Vars = new AL4.DynAObj(C_Var.NoneObj_C_Var.hard_link);
 int L_I = 0; string L_Nam = ""; /*C_Var*/AL4.Ref_obj L_F = C_Var.NoneObj_C_Var.hard_link;
 /*C_Type*/AL4.Ref_obj L_Tf = C_Type.NoneObj_C_Type.hard_link;
 /*C_Type*/AL4.Ref_obj L_Cls = C_Type.NoneObj_C_Type.hard_link;
 /*C_Type*/AL4.Ref_obj L_C = C_Type.NoneObj_C_Type.hard_link;
 int L_J = 0; /*C_Var*/AL4.Ref_obj L_V = C_Var.NoneObj_C_Var.hard_link;
 string L_Ss = ""; string L_Wa = ""; int L_J5 = 0, L_J6 = 0, L_J8 = 0;
try {
// Only type kinds 5 and 7 are accepted; any other kind is reported with the next source text.
int[] __Head1 = new int[]{5,
 7};
if (!new FixAInt(__Head1).Contains(((C_Type)X_T.Obj).F_Kind)) {
((C_Parser)X_Parse.Obj).M_Err("New object must be of class/structure type: " + ((C_Parser)X_Parse.Obj).M_Next20());
}
// An abstract class can be instantiated only for a base part (X_Base) or inside a function marked
// as a test.
if (((C_Type)X_T.Obj).F_Modifiers[C_Type.E_class_mod.ABSTRACT]
 && !X_Base
 && !((C_Fun)((C_Compiler)M_comp(X_Parse).Obj).F_Current_fun.Obj).F_Is_test) {
((C_Parser)X_Parse.Obj).M_Err("Creating object of abstract class in a function which is not a TEST: " + ((C_Type)X_T.Obj).M_Whole_name());
}
// L_In0_Vars collects the fields initialized in this expression plus those in the F_Init lists of
// the class chain. L_Au0_Vars collects the fields that require initialization.
L_Au0_Vars.Clear();
L_In0_Vars.Clear();
// The node keeps X_T through a weak link, and X_T is flagged F_Has_instances. As in
// M_obtain_index_last, the hard count is dropped right away and L_R is not released in finally.
L_R = C_Expr.New().Obj.Assign_hard(L_R);
L_R.Ref_dec_hard();
((C_Expr)((C_Expr)L_R.Obj).write).F_Operation = C_Expr.E_operation.NEW_OBJ;
((C_Expr)((C_Expr)L_R.Obj).write).F_Type_obj_ = X_T.Obj.Assign_weak(((C_Expr)((C_Expr)L_R.Obj).write).F_Type_obj_);
((C_Expr)((C_Expr)L_R.Obj).write).F_At_line = ((C_Parser)X_Parse.Obj).F_Line;
((C_Expr)((C_Expr)L_R.Obj).write).F_At_pos = ((C_Parser)X_Parse.Obj).F_Pos;
((C_Type)((C_Type)X_T.Obj).write).F_Has_instances = true;
// The parenthesized list is optional; without it, no field is set here.
if (((C_Parser)X_Parse.Obj).M_Symbol("(")) {
{
// F_In_new_obj and F_In_init are saved, changed and restored in finally blocks, so nested parsing
// of initializer values sees them only while this list is read, even if an exception escapes.
// F_In_init is incremented rather than set, so nested 'new' expressions stack.
bool i_be230 = ((C_Fun)((C_Compiler)M_comp(X_Parse).Obj).F_Current_fun.Obj).F_In_new_obj;
try {
((C_Fun)((C_Compiler)M_comp(X_Parse).Obj.write).F_Current_fun.Obj.write).F_In_new_obj = true;
{
int i__be231 = ((C_Compiler)M_comp(X_Parse).Obj).F_In_init;
try {
((C_Compiler)M_comp(X_Parse).Obj.write).F_In_init = ((C_Compiler)M_comp(X_Parse).Obj).F_In_init + 1;
// The bound from M_Last only caps the iterations. The loop really ends on ")" or when no ","
// follows a value.
int i__Min = ((C_Parser)X_Parse.Obj).F_Pos; int i__Max = ((C_Parser)X_Parse.Obj).M_Last(); L_I = i__Min;
while(L_I <= i__Max) {
((C_Parser)X_Parse.Obj).M_Skip_sp();
if (((C_Parser)X_Parse.Obj).M_Next_symbol(")")) {
break;
}
L_Nam = ((C_Parser)X_Parse.Obj).M_Ident();
L_F = ((C_Type)X_T.Obj).M_Find_field(L_Nam).Obj.Assign_hard(L_F);
L_Tf = ((C_Var)L_F.Obj).F_Type_.Obj.Assign_hard(L_Tf);
// An enum-typed field is checked through its base type.
if (((C_Type)L_Tf.Obj).F_Kind == C_Type.E_kind_type.ENUM) {
L_Tf = ((C_Type)L_Tf.Obj).F_Base_.Obj.Assign_hard(L_Tf);
}
L_Cls = ((C_Compiler)M_comp(X_Parse).Obj).F_Current_class.Obj.Assign_hard(L_Cls);
// A class-typed field must be of the current class, of a class named "{}", or of an imported
// class: a normal or debug import, or a test import inside a test function. Otherwise it is an
// error. When the field is allowed and its class is not the current one, that class is added once
// to F_Used_imports_.
if (((C_Type)L_Tf.Obj).F_Kind == C_Type.E_kind_type.CLASS
 && !((C_Type)L_Tf.Obj).F_Names.Contains("{}")
 && (object)L_Tf != (object)L_Cls
 && !((C_Type)L_Cls.Obj).F_Import_.Contains(L_Tf)
 && !((C_Type)L_Cls.Obj).F_Debug_import_.Contains(L_Tf)
 && (!((C_Fun)((C_Compiler)M_comp(X_Parse).Obj).F_Current_fun.Obj).F_Is_test
  || !((C_Type)L_Cls.Obj).F_Test_import_.Contains(L_Tf))) {
((C_Parser)X_Parse.Obj).M_Err("Field type " + ((C_Var)L_F.Obj).M_Whole_name() + " is from class " + ((C_Type)L_Tf.Obj).M_Whole_name() + " which is not imported");
}
else if (((C_Type)L_Tf.Obj).F_Kind == C_Type.E_kind_type.CLASS
 && ((object)L_Tf != (object)L_Cls
   && !((C_Type)L_Cls.Obj).F_Used_imports_.Contains(L_Tf))) {
((C_Type)((C_Type)L_Cls.Obj.write)).F_Used_imports_.Add_obj_weak(L_Tf);
}
// With X_Base set, the field goes into X_T.F_Init, so the later completeness check for X_T or any
// class whose base chain reaches X_T counts it as initialized. Otherwise it counts only for this
// expression.
if (X_Base) {
((C_Type)((C_Type)X_T.Obj.write)).F_Init.Add_obj_hard(L_F);
}
else {
L_In0_Vars.Add_obj_hard(L_F);
}
// M_init_field parses the value and attaches the resulting assignments to L_R.
M_init_field(X_Parse,L_R,L_F);
if (!((C_Parser)X_Parse.Obj).M_Symbol(",")) {
break;
}
L_I++; }
}
finally {
((C_Compiler)M_comp(X_Parse).Obj.write).F_In_init = i__be231;
}
}
}
finally {
((C_Fun)((C_Compiler)M_comp(X_Parse).Obj.write).F_Current_fun.Obj.write).F_In_new_obj = i_be230;
}
}
((C_Parser)X_Parse.Obj).M_Wait(")");
}
// A base part returns before the completeness check, which only the full construction performs.
if (X_Base) {
return L_R;
}
L_C = X_T.Obj.Assign_hard(L_C);
{
// Walks X_T and then F_Base_ upward until none is reached; the very large bound is only a cap.
int i__Min = 0; int i__Max = 2147483646; L_J = i__Min;
while(L_J <= i__Max) {
if (AL4.AL4_system.Is_none(L_C)) {
break;
}
int i__Max5 = ((C_Type)L_C.Obj).F_Field.Count; L_J5 = 0;
while(L_J5 < i__Max5) {
L_V = ((C_Type)L_C.Obj).F_Field[L_J5].Obj.Assign_hard(L_V);
if (((C_Var)L_V.Obj).F_Modifier[C_Var.E_var_mod.INIT]) {
L_Au0_Vars.Add_obj_hard(L_V);
}
L_J5++; }
int i__Max6 = ((C_Type)L_C.Obj).F_Init.Count; L_J6 = 0;
while(L_J6 < i__Max6) {
L_V = ((C_Type)L_C.Obj).F_Init[L_J6].Obj.Assign_hard(L_V);
L_In0_Vars.Add_obj_hard(L_V);
L_J6++; }
L_C = ((C_Type)L_C.Obj).F_Base_.Obj.Assign_hard(L_C);
L_J++; }
}
// Builds a list of every INIT field not found among the initialized ones, each followed by a
// separator.
L_Ss = "";
int i__Max8 = L_Au0_Vars.Count; L_J8 = 0;
while(L_J8 < i__Max8) {
L_V = L_Au0_Vars[L_J8].Obj.Assign_hard(L_V);
if (!L_In0_Vars.Contains(L_V)) {
L_Ss = L_Ss + ((C_Var)L_V.Obj).M_Whole_name() + ", ";
}
L_J8++; }
// An empty list means every required field has a value.
if (L_Ss.Equals("")) {
return L_R;
}
// The trailing separator is cut off. A remaining comma means more than one name, which selects
// "Fields ... are" over "Field ... is"; for example, one missing field a gives "Field a ... is not
// initialized".
L_Ss = AL4.AL4_system.Substring(L_Ss,0,L_Ss.Length - 1 - 2);
{int i__be232 = ((C_Parser)X_Parse.Obj).F_Pos;
// The parser position is moved to the start of the 'new' expression for the message and restored
// afterwards.
try {
((C_Parser)((C_Parser)X_Parse.Obj).write).F_Pos = ((C_Expr)L_R.Obj).F_At_pos;
if (L_Ss.Contains(",")) {
L_Ss = "Fields " + L_Ss;
L_Wa = "are";
}
else {
L_Ss = "Field " + L_Ss;
L_Wa = "is";
}
((C_Parser)X_Parse.Obj).M_Err(L_Ss + " of object of class " + ((C_Type)X_T.Obj).M_Whole_name() + " " + L_Wa + " not initialized: " + ((C_Parser)X_Parse.Obj).M_Next20());
}
finally {
((C_Parser)((C_Parser)X_Parse.Obj).write).F_Pos = i__be232;
}
}
return L_R;
}
catch (System.OutOfMemoryException Exc) {
AL4.AL4_system.Any_exception(Exc);
if (AL4.AL4_system.Recursion_counter > 1) throw;
return NoneObj_C_Expr.hard_link;
	}
	finally {
// Both collections release their hard links here, whatever path the method took.
L_Au0_Vars.Release_objects_hard();
L_In0_Vars.Release_objects_hard();
L_F.Ref_dec_hard();
L_Tf.Ref_dec_hard();
L_Cls.Ref_dec_hard();
L_C.Ref_dec_hard();
L_V.Ref_dec_hard();
}
}
		/// <summary>
		/// Parses the value for one field in a 'new' initializer list and turns it into assignments
		/// on the object expression X_Obj. The target is a FIELD node for X_F. An array field first
		/// needs "[", followed either by "]" at once for the whole array, or by an index expression
		/// and "]", which wraps the target in an INDEX node.
		/// </summary>
		public static void M_init_field(/*C_Parser*/AL4.Ref_obj X_Parse,/*C_Expr*/AL4.Ref_obj X_Obj,/*C_Var*/AL4.Ref_obj X_F) {
if ((CNT_M_init_field = CNT_M_init_field + 1) == 0) {
}
int L_St = 0; /*C_Expr*/AL4.Ref_obj L_G = NoneObj_C_Expr.hard_link;
 /*C_Expr*/AL4.Ref_obj L_Aei = NoneObj_C_Expr.hard_link;
 bool L_Orw = false;
 bool L_Or = false;
 AL4.DynAObj/*C_Assign*/ L_A = new AL4.DynAObj(C_Assign.NoneObj_C_Assign.hard_link);
 /*C_Assign*/AL4.Ref_obj L_Aaa = C_Assign.NoneObj_C_Assign.hard_link;
try {
L_St = ((C_Parser)X_Parse.Obj).F_Pos;
L_G = C_Expr.New().Obj.Assign_hard(L_G);
L_G.Obj.Owned_by(X_Obj);
((C_Expr)((C_Expr)L_G.Obj).write).F_Operation = C_Expr.E_operation.FIELD;
((C_Expr)((C_Expr)L_G.Obj).write).F_Var_arg = X_F.Obj.Assign_hard(((C_Expr)((C_Expr)L_G.Obj).write).F_Var_arg);
((C_Expr)((C_Expr)L_G.Obj).write).F_At_line = ((C_Parser)X_Parse.Obj).F_Line;
((C_Expr)((C_Expr)L_G.Obj).write).F_At_pos = L_St;
if (((C_Var)X_F.Obj).F_Is_array) {
((C_Parser)X_Parse.Obj).M_Wait("[");
if (!((C_Parser)X_Parse.Obj).M_Symbol("]")) {
L_Aei = C_Expr.New().Obj.Assign_hard(L_Aei);
L_Aei.Obj.Owned_by(X_Obj);
((C_Expr)((C_Expr)L_Aei.Obj).write).F_Operation = C_Expr.E_operation.INDEX;
((C_Expr)((C_Expr)L_Aei.Obj).write).F_Arg1_ = L_G.Obj.Assign_weak(((C_Expr)((C_Expr)L_Aei.Obj).write).F_Arg1_);
((C_Expr)((C_Expr)L_Aei.Obj).write).F_At_line = ((C_Parser)X_Parse.Obj).F_Line;
((C_Expr)((C_Expr)L_Aei.Obj).write).F_At_pos = ((C_Parser)X_Parse.Obj).F_Pos;
((C_Expr)((C_Expr)L_Aei.Obj).write).F_Arg2_ = M_Recognize(X_Parse).Obj.Assign_weak(((C_Expr)((C_Expr)L_Aei.Obj).write).F_Arg2_);
((C_Fun)((C_Compiler)M_comp(X_Parse).Obj).F_Current_fun.Obj).F_All_expr.Add_obj_hard(((C_Expr)L_Aei.Obj).F_Arg2_);
L_G = L_Aei.Obj.Assign_hard(L_G);
// When the field declares a size type, the index expression must have exactly that type object.
// The error is shown at the start of the field.
if (!AL4.AL4_system.Is_none(((C_Var)X_F.Obj).F_Size_type_)
 && (object)((C_Expr)((C_Expr)L_Aei.Obj).F_Arg2_.Obj).M_Type_expr() != (object)((C_Var)X_F.Obj).F_Size_type_) {
{
int i__be233 = ((C_Parser)X_Parse.Obj).F_Pos;
try {
((C_Parser)((C_Parser)X_Parse.Obj).write).F_Pos = L_St;
((C_Parser)X_Parse.Obj).M_Err("Waiting for index of type " + ((C_Type)((C_Var)X_F.Obj).F_Size_type_.Obj).M_Whole_name() + ": " + ((C_Parser)X_Parse.Obj).M_Next20());
}
finally {
((C_Parser)((C_Parser)X_Parse.Obj).write).F_Pos = i__be233;
}
}
}
((C_Parser)X_Parse.Obj).M_Wait("]");
}
}
// A non-public field may be set only when the current class is related to the object's type by
// M_Is_descend.
L_Orw = !((C_Var)X_F.Obj).M_Is_pub();
L_Orw = L_Orw && !((C_Type)((C_Compiler)M_comp(X_Parse).Obj).F_Current_class.Obj).M_Is_descend(((C_Expr)X_Obj.Obj).M_Type_expr(), M_comp(X_Parse));
if (L_Orw) {
((C_Parser)X_Parse.Obj).M_Err("Assigning value to the hidden field " + ((C_Var)X_F.Obj).F_Names[((C_Var)X_F.Obj).F_Names.Count - 1]);
}
// A field with READ but not INIT is read only. It may still be set from the class that declares it
// or under the same M_Is_descend relation.
L_Or = !((C_Var)X_F.Obj).F_Modifier[C_Var.E_var_mod.INIT]
 && ((C_Var)X_F.Obj).F_Modifier[C_Var.E_var_mod.READ];
L_Or = L_Or && !((object)((C_Compiler)M_comp(X_Parse).Obj).F_Current_class == (object)((C_Var)X_F.Obj).F_In_type_)
 && !((C_Type)((C_Compiler)M_comp(X_Parse).Obj).F_Current_class.Obj).M_Is_descend(((C_Expr)X_Obj.Obj).M_Type_expr(), M_comp(X_Parse));
if (L_Or) {
((C_Parser)X_Parse.Obj).M_Err("Assigning value to the read only field " + ((C_Var)X_F.Obj).F_Names[((C_Var)X_F.Obj).F_Names.Count - 1]);
}
// M_Compile_assign parses the assigned value for target L_G and fills L_A with the resulting
// assignments. Each assignment goes into X_Obj.F_Assignments_ through a weak link and into the
// function's F_Keep_statements through a hard link, which keeps it alive.
L_A.Clear();
((C_Fun)((C_Compiler)M_comp(X_Parse).Obj).F_Current_fun.Obj).M_Compile_assign(L_G,L_A);
{
int i__Max = L_A.Count; int i__J12 = 0;
while(i__J12 < i__Max) {
L_Aaa = L_A[i__J12].Obj.Assign_hard(L_Aaa);
((C_Expr)((C_Expr)X_Obj.Obj.write)).F_Assignments_.Add_obj_weak(L_Aaa);
((C_Fun)((C_Compiler)M_comp(X_Parse).Obj.write).F_Current_fun.Obj.write).F_Keep_statements.Add_obj_hard(L_Aaa);
i__J12++; }
}
}
catch (System.OutOfMemoryException Exc) {
AL4.AL4_system.Any_exception(Exc);
if (AL4.AL4_system.Recursion_counter > 1) throw;
	}
	finally {
L_G.Ref_dec_hard();
L_Aei.Ref_dec_hard();
L_A.Release_objects_hard();
L_Aaa.Ref_dec_hard();
}
}
		/// <summary>
		/// Parses an array literal "[a, b, ...]" into an ARRAY node. Each item is parsed with
		/// M_Recognize, registered in the current function's F_All_expr, appended to F_Items_ and
		/// required to be a CONST. All items so far are then rechecked by M_check_compat_items,
		/// which also sets the node's type.
		/// </summary>
		public static /*C_Expr*/AL4.Ref_obj M_obtain_array(/*C_Parser*/AL4.Ref_obj X_Parse) {
if ((CNT_M_obtain_array = CNT_M_obtain_array + 1) == 0) {
}
/*C_Expr*/AL4.Ref_obj L_R = NoneObj_C_Expr.hard_link;
 int L_I = 0; /*C_Expr*/AL4.Ref_obj L_Ii = NoneObj_C_Expr.hard_link;
try {
L_R = C_Expr.New().Obj.Assign_hard(L_R);
L_R.Ref_dec_hard();
((C_Expr)((C_Expr)L_R.Obj).write).F_Operation = C_Expr.E_operation.ARRAY;
((C_Expr)((C_Expr)L_R.Obj).write).F_At_line = ((C_Parser)X_Parse.Obj).F_Line;
((C_Expr)((C_Expr)L_R.Obj).write).F_At_pos = ((C_Parser)X_Parse.Obj).F_Pos;
((C_Parser)X_Parse.Obj).M_Wait("[");
{int i__Min = ((C_Parser)X_Parse.Obj).F_Pos; int i__Max = ((C_Parser)X_Parse.Obj).M_Last(); L_I = i__Min;
while(L_I <= i__Max) {
L_Ii = M_Recognize(X_Parse).Obj.Assign_hard(L_Ii);
((C_Fun)((C_Compiler)M_comp(X_Parse).Obj).F_Current_fun.Obj).F_All_expr.Add_obj_hard(L_Ii);
((C_Expr)((C_Expr)L_R.Obj.write)).F_Items_.Add_obj_weak(L_Ii);
if (!(((C_Expr)L_Ii.Obj).F_Operation == C_Expr.E_operation.CONST)) {
((C_Parser)X_Parse.Obj).M_Err("Array construction must contain only constant items");
}
// The check runs after each item, so the error appears at the first item that breaks
// compatibility, and the array type is widened as items arrive.
M_check_compat_items(L_R,X_Parse);
if (!((C_Parser)X_Parse.Obj).M_Symbol(",")) {
break;
}
L_I++; }
}
((C_Parser)X_Parse.Obj).M_Wait("]");
return L_R;
}
catch (System.OutOfMemoryException Exc) {
AL4.AL4_system.Any_exception(Exc);
if (AL4.AL4_system.Recursion_counter > 1) throw;
return NoneObj_C_Expr.hard_link;
	}
	finally {
L_Ii.Ref_dec_hard();
}
}
		/// <summary>
		/// Sets the type of array literal X_A from its first item and checks every later item
		/// against the kind of that first item's type.
		/// </summary>
		public static void M_check_compat_items(/*C_Expr*/AL4.Ref_obj X_A,/*C_Parser*/AL4.Ref_obj X_Parse) {
if ((CNT_M_check_compat_items = CNT_M_check_compat_items + 1) == 0) {
}
/*C_Expr*/AL4.Ref_obj L_I = NoneObj_C_Expr.hard_link;
 bool L_Ok = false;
try {
{
int i__Max = ((C_Expr)X_A.Obj).F_Items_.Count; int i__J16 = 0;
while(i__J16 < i__Max) {
L_I = ((C_Expr)X_A.Obj).F_Items_[i__J16].Obj.Assign_hard(L_I);
// Item 0 defines F_Type_obj_, so there is nothing to compare it with.
if (i__J16 == 0) {
((C_Expr)((C_Expr)X_A.Obj.write)).F_Type_obj_ = ((C_Expr)L_I.Obj).M_Type_expr().Obj.Assign_weak(((C_Expr)((C_Expr)X_A.Obj.write)).F_Type_obj_);
}
else {
switch(((C_Type)((C_Expr)((C_Expr)X_A.Obj).F_Items_[0].Obj).M_Type_expr().Obj).F_Kind) {
// Kinds 0, 3, 4 and 7 require the very same type object as the first item.
case 0:
case 3:
case 4:
L_Ok = false;
L_Ok = (object)((C_Expr)L_I.Obj).M_Type_expr() == (object)((C_Expr)((C_Expr)X_A.Obj).F_Items_[0].Obj).M_Type_expr();
break;
// Kinds 1 and 2 accept each other, and the array type is passed through M_int_or_real. Once a
// REAL-kinded item arrives, the array type becomes that REAL type and stays so.
case 1:
case 2:
int[] __Head1 = new int[]{1,
 2};
L_Ok = new FixAInt(__Head1).Contains(((C_Type)((C_Expr)L_I.Obj).M_Type_expr().Obj).F_Kind);
((C_Expr)((C_Expr)X_A.Obj.write)).F_Type_obj_ = M_int_or_real(((C_Expr)X_A.Obj).F_Type_obj_,((C_Expr)L_I.Obj).M_Type_expr()).Obj.Assign_weak(((C_Expr)((C_Expr)X_A.Obj.write)).F_Type_obj_);
break;
// Kind 6 accepts only BYTE items.
case 6:
L_Ok = ((C_Type)((C_Expr)L_I.Obj).M_Type_expr().Obj).F_Kind == C_Type.E_kind_type.BYTE;
break;
// Kind 5 accepts the array's current type or any type that M_Is_descend relates to it.
case 5:
L_Ok = ((C_Type)((C_Expr)L_I.Obj).M_Type_expr().Obj).M_Is_descend(((C_Expr)X_A.Obj).F_Type_obj_,M_comp(X_Parse)) || (object)((C_Expr)X_A.Obj).F_Type_obj_ == (object)((C_Expr)L_I.Obj).M_Type_expr();
break;
case 7:
L_Ok = (object)((C_Expr)L_I.Obj).M_Type_expr() == (object)((C_Expr)((C_Expr)X_A.Obj).F_Items_[0].Obj).M_Type_expr();
break;
}
// The message points at the item's own position, with items numbered from 0.
if (!L_Ok) {
{
int i__Min = ((C_Parser)X_Parse.Obj).F_Pos;
try {
((C_Parser)((C_Parser)X_Parse.Obj).write).F_Pos = ((C_Expr)L_I.Obj).F_At_pos;
((C_Parser)X_Parse.Obj).M_Err("Item #" + AL4.AL4_system.Str(i__J16) + " is not compatible with all previous items of the array: " + ((C_Parser)X_Parse.Obj).M_Next20());
}
finally {
((C_Parser)((C_Parser)X_Parse.Obj).write).F_Pos = i__Min;
}
}
}
}
i__J16++; }
}
}
finally {
L_I.Ref_dec_hard();
}
}
		/// <summary>
		/// Picks X_T2 when it is REAL-kinded, otherwise X_T1. So (X, REAL) gives the REAL type,
		/// while (REAL, X) keeps X_T1, which is also REAL.
		/// </summary>
		public static /*C_Type*/AL4.Ref_obj M_int_or_real(/*C_Type*/AL4.Ref_obj X_T1,/*C_Type*/AL4.Ref_obj X_T2) {
try {
if ((CNT_M_int_or_real = CNT_M_int_or_real + 1) == 0) {
}
/*C_Type*/AL4.Ref_obj L_R = C_Type.NoneObj_C_Type.hard_link;
 if (((C_Type)X_T2.Obj).F_Kind == C_Type.E_kind_type.REAL) {
L_R = X_T2.Obj.Assign_hard(L_R);
}
else {
L_R = X_T1.Obj.Assign_hard(L_R);
}
return L_R;
}
finally {
}
}
		/// <summary>
		/// Copies the source line and position of X_E onto this expression, so its messages point
		/// at the same place.
		/// </summary>
		public virtual void M_Copy_location(/*C_Expr*/AL4.Ref_obj X_E) {
try {
if ((CNT_M_Copy_location = CNT_M_Copy_location + 1) == 0) {
}
F_At_line = ((C_Expr)X_E.Obj).F_At_line;
F_At_pos = ((C_Expr)X_E.Obj).F_At_pos;
}
finally {
}
}
	}
}
