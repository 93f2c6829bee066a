/*
 * Adds to the expression class a weak-name test, a factory for string constant expressions, a
 * recursive console dump and the static name tables that the dump reads. M_Is_weak and
 * M_Test_output share the depth guard in AL4_system.Recursion_counter. Each checks the counter
 * against 128, increments it on entry and decrements it in finally. On overflow the exception is
 * rethrown up the nested calls until the outermost one, which reports it through Any_exception and
 * returns. M_Test_output looks up kind and operator names by the enum values, so the static
 * constructor must have filled Names_E_operation and Names_E_bin in enum order.
 */
namespace AL4_project
{
using System;
using AL4;

public partial class C_Expr : AL4.AL4_object
{
/// <summary>
/// An expression is weak when it is a VAR or FIELD whose first name ends in an underscore. An INDEX
/// takes the answer of the expression it indexes, and every other kind is not weak. The name test
/// compares the symbol at position Length - 1 with "_". For example, a VAR named "Node_" gives true
/// and one named "Node" gives false.
/// </summary>
public virtual bool M_Is_weak() {
CNT_M_Is_weak++;
var Result_1 = false;

// The depth check sits before the try, so a refused call neither increments nor decrements the
// counter, and its exception lands in the caller's catch.
if (AL4.AL4_system.Recursion_counter > 128) throw new AL4.TooDeepRecursionException();
AL4.AL4_system.Recursion_counter++;
try {
switch (F_Operation)
{
case E_operation.VAR :
case E_operation.FIELD :
Result_1 = AL4.AL4_system.Single_symbol((((C_Var)(F_Var_arg.Obj)).F_Names[0]),(((C_Var)(F_Var_arg.Obj)).F_Names[0]).Length - 1).Equals("_")
  ;
break;

case E_operation.INDEX :
// For example, a[i] is weak exactly when a is weak.
Result_1 = ((C_Expr)(F_Arg1_.Obj)).M_Is_weak()
  ;
break;

case E_operation.UNKNOWN :
case E_operation.BINARY :
case E_operation.FUN :
case E_operation.BASE_FUN :
case E_operation.SYSTEM_FUN :
case E_operation.NEW_OBJ :
case E_operation.ARRAY :
case E_operation.AS :
case E_operation.CONST :
case E_operation.INT2REAL :
case E_operation.NOT_B :
case E_operation.NOT :
case E_operation.NEG :
Result_1 = false;
break;
};
return Result_1;
}
catch (AL4.TooDeepRecursionException e) {
  AL4_system.Any_exception(e);
  if (AL4_system.Recursion_counter > 1) throw;
  return false;
}
finally {
AL4.AL4_system.Recursion_counter--;
}
}

/// <summary>
/// Builds a CONST expression owned by the compiler's current function, which is reached through
/// X_Parse. Its argument is a fresh C_Var carrying the parser's current line, the compiler's string
/// type, the const flag and X_Value. M__Construct on that C_Var runs only after all of these fields
/// are set.
/// </summary>
public static AL4.Ref_obj /*>C_Expr*/ M_New_str(AL4.Ref_obj /*>C_Parse_unit*/ X_Parse, string X_Value) {
CNT_M_New_str++;
// Result_2 starts as the NONE expression's hard link; it is passed to Assign_hard as the value
// being replaced.
var Result_2 = NoneObj_C_Expr.hard_link;
Result_2 = C_Expr.New().Obj.Assign_hard(Result_2); 
// The string type is stored with Assign_weak, while the new C_Var is stored with Assign_hard
// followed by one Ref_dec_hard.
Result_2.Obj.Owned_by(((C_Compiler)(M_comp(X_Parse).Obj)).F_Current_fun); ((C_Expr)(Result_2.Obj.write)).F_Operation = E_operation.CONST; ((C_Expr)(Result_2.Obj.write)).F_Var_arg = C_Var.New().Obj.Assign_hard((((C_Expr)(Result_2.Obj.write)).F_Var_arg)); (((C_Expr)(Result_2.Obj)).F_Var_arg).Ref_dec_hard(); ((C_Var)(((C_Expr)(Result_2.Obj.write)).F_Var_arg.Obj.write)).F_Line = ((C_Parser)(X_Parse.Obj)).F_Line; ((C_Var)(((C_Expr)(Result_2.Obj.write)).F_Var_arg.Obj.write)).F_Type_ = ((C_Compiler)(M_comp(X_Parse).Obj)).F_TYPE_STR.Obj.Assign_weak((((C_Var)(((C_Expr)(Result_2.Obj.write)).F_Var_arg.Obj.write)).F_Type_)); ((C_Var)(((C_Expr)(Result_2.Obj.write)).F_Var_arg.Obj.write)).F_Is_const = true; ((C_Var)(((C_Expr)(Result_2.Obj.write)).F_Var_arg.Obj.write)).F_Str_c = X_Value; ((C_Var)(((C_Expr)(Result_2.Obj)).F_Var_arg.Obj)).M__Construct(); 
  return Result_2;
}

/// <summary>
/// Prints the expression tree to the console, one node per line, each starting with X_Level. Every
/// child is printed with X_Level plus two spaces, so depth shows as indentation. For example, a
/// BINARY PLUS prints its node with op='PLUS', then "Arg1_=" and "Arg2_=", each followed by the
/// child's own EXPRESSION line.
/// </summary>
public virtual void M_Test_output(string X_Level) {
CNT_M_Test_output++;
if (AL4.AL4_system.Recursion_counter > 128) throw new AL4.TooDeepRecursionException();
AL4.AL4_system.Recursion_counter++;
// Holds a hard reference to the list item being printed. Each Assign_hard replaces the previous
// item, and the finally releases the last one with Ref_dec_hard.
var Result_2 = NoneObj_C_Expr.hard_link;
try {
System.Console.Write(X_Level + "EXPRESSION Total_obj_index=" + AL4.AL4_system.Str(C_System_functions.M_Total_obj_index(hard_link)) + " Kind=" + Names_E_operation[F_Operation]);
if (M_Is_array()) {
System.Console.Write(" Is_array");
if (M_Is_fixed()) {
System.Console.Write(" Is_fixed");
}
}
switch (F_Operation)
{
case E_operation.UNKNOWN :
System.Console.Write("" + (char)13 + (char)10)
  ;
break;

case E_operation.BINARY :
System.Console.Write(" op=" + Names_E_bin[F_Sign] + (char)13 + (char)10)
  ;
// A BINARY node has either two operands in F_Arg1_ and F_Arg2_ or, when F_Arg1_ is NONE, a list in
// F_Items_ printed as item[0], item[1] and so on.
if (!AL4.AL4_system.Is_none((F_Arg1_)))
{
System.Console.Write(X_Level + "Arg1_=")
  ;
((C_Expr)(F_Arg1_.Obj)).M_Test_output((X_Level + "  "))
  ;
System.Console.Write(X_Level + "Arg2_=")
  ;
((C_Expr)(F_Arg2_.Obj)).M_Test_output((X_Level + "  "))
  ;
}
else
{
var X_Len = F_Items_.Count;
var Li_2 = 0;
var Fin_1 = (X_Len) - 1;
// Fin_1 is -1 for an empty list, so this test keeps the do-while from running once on an empty
// list.
if (Li_2 <= Fin_1)
do
{
Result_2 = (((C_Expr)(F_Items_[Li_2].Obj)).Assign_hard(Result_2)); 
System.Console.Write(X_Level + "item[" + AL4.AL4_system.Str(Li_2) + "]=")
  ;
((C_Expr)(Result_2.Obj)).M_Test_output((X_Level + "  "))
  ;
Li_2++;
} while (Li_2<=Fin_1);
}
break;

case E_operation.FUN :
case E_operation.BASE_FUN :
case E_operation.SYSTEM_FUN :
System.Console.Write(" fun=" + ((C_Fun)(F_Fun_.Obj)).F_Names[0] + (char)13 + (char)10)
  ;
var X_Len_2 = F_Items_.Count;
var Li_3 = 0;
var Fin_2 = (X_Len_2) - 1;
if (Li_3 <= Fin_2)
do
{
Result_2 = (((C_Expr)(F_Items_[Li_3].Obj)).Assign_hard(Result_2)); 
System.Console.Write(X_Level + "param[" + AL4.AL4_system.Str(Li_3) + "]=")
  ;
((C_Expr)(Result_2.Obj)).M_Test_output((X_Level + "  "))
  ;
Li_3++;
} while (Li_3<=Fin_2);
break;

case E_operation.VAR :
System.Console.Write(" var=" + ((C_Var)(F_Var_arg.Obj)).F_Names[0] + (char)13 + (char)10)
  ;
break;

case E_operation.FIELD :
System.Console.Write(" field=" + ((C_Var)(F_Var_arg.Obj)).F_Names[0] + (char)13 + (char)10)
  ;
System.Console.Write(X_Level + "Arg1_=")
  ;
((C_Expr)(F_Arg1_.Obj)).M_Test_output((X_Level + "  "))
  ;
break;

case E_operation.NEW_OBJ :
System.Console.Write("" + (char)13 + (char)10)
  ;
break;

case E_operation.ARRAY :
var X_Len_3 = F_Items_.Count;
var Li_1 = 0;
var Fin_3 = (X_Len_3) - 1;
if (Li_1 <= Fin_3)
do
{
Result_2 = (((C_Expr)(F_Items_[Li_1].Obj)).Assign_hard(Result_2)); 
System.Console.Write(X_Level + "item[" + AL4.AL4_system.Str(Li_1) + "]=")
  ;
((C_Expr)(Result_2.Obj)).M_Test_output((X_Level + "  "))
  ;
Li_1++;
} while (Li_1<=Fin_3);
break;

case E_operation.INDEX :
System.Console.Write("" + (char)13 + (char)10)
  ;
System.Console.Write(X_Level + "Arg1_=")
  ;
((C_Expr)(F_Arg1_.Obj)).M_Test_output((X_Level + "  "))
  ;
System.Console.Write(X_Level + "Arg2_=")
  ;
((C_Expr)(F_Arg2_.Obj)).M_Test_output((X_Level + "  "))
  ;
// The third index operand is optional and printed only when present.
if (!AL4.AL4_system.Is_none((F_Arg3_)))
{
System.Console.Write(X_Level + "Arg3_=")
  ;
((C_Expr)(F_Arg3_.Obj)).M_Test_output((X_Level + "  "))
  ;
}
break;

case E_operation.AS :
System.Console.Write("" + (char)13 + (char)10)
  ;
break;

case E_operation.CONST :
// Constants print their value according to the type kind; CLASS and STRUCTURE constants print no value
// and no line break.
switch (((C_Type)(((C_Var)(F_Var_arg.Obj)).F_Type_.Obj)).F_Kind)
{
case C_Type.E_kind_type.BOOL :
if (((C_Var)(F_Var_arg.Obj)).F_Bool_c)
{
System.Console.Write("TRUE" + (char)13 + (char)10)
  ;
}
else
{
System.Console.Write("FALSE" + (char)13 + (char)10)
  ;
}break;

case C_Type.E_kind_type.INT :
case C_Type.E_kind_type.ENUM :
case C_Type.E_kind_type.BYTE :
System.Console.Write(AL4.AL4_system.Str(((C_Var)(F_Var_arg.Obj)).F_Int_c) + (char)13 + (char)10)
  ;
break;

case C_Type.E_kind_type.REAL :
System.Console.Write(AL4.AL4_system.Str(((C_Var)(F_Var_arg.Obj)).F_Real_c) + (char)13 + (char)10)
  ;
break;

case C_Type.E_kind_type.STR :
System.Console.Write((((C_Var)(F_Var_arg.Obj)).F_Str_c) + (char)13 + (char)10)
  ;
break;

case C_Type.E_kind_type.CLASS :
break;

case C_Type.E_kind_type.STRUCTURE :
break;
}
break;

case E_operation.INT2REAL :
// The operand's lines are framed by "(REAL)(" and ")" lines.
System.Console.Write("(REAL)(" + (char)13 + (char)10)
  ;
((C_Expr)(F_Arg1_.Obj)).M_Test_output((X_Level + "  "))
  ;
System.Console.Write(")" + (char)13 + (char)10)
  ;
break;

case E_operation.NOT_B :
// Unary operators print their sign with no line break, so the child's EXPRESSION line continues
// right after it, with its own level prefix.
System.Console.Write("(~")
  ;
((C_Expr)(F_Arg1_.Obj)).M_Test_output((X_Level + "  "))
  ;
System.Console.Write(")" + (char)13 + (char)10)
  ;
break;

case E_operation.NOT :
System.Console.Write("(!")
  ;
((C_Expr)(F_Arg1_.Obj)).M_Test_output((X_Level + "  "))
  ;
System.Console.Write(")" + (char)13 + (char)10)
  ;
break;

case E_operation.NEG :
System.Console.Write("(-")
  ;
((C_Expr)(F_Arg1_.Obj)).M_Test_output((X_Level + "  "))
  ;
System.Console.Write(")" + (char)13 + (char)10)
  ;
break;
}
}
catch (AL4.TooDeepRecursionException e) {
  AL4.AL4_system.Any_exception(e);
  if (AL4.AL4_system.Recursion_counter > 1) throw;
  return;
}
finally {
AL4.AL4_system.Recursion_counter--;
Result_2.Ref_dec_hard();
}
}

/// <summary>
/// Only counts the call; the NONE subclass overrides it with an empty body.
/// </summary>
public virtual void M__Destruct() {
CNT_M__Destruct++;
}

/// <summary>
/// Reset to "" by the NONE object's Init_none, as is F_Localize_n.
/// </summary>
public string F_Replace_index = ""
;
public string F_Localize_n = "";
static C_Expr() {
// Entries are quoted, so a dump reads Kind='BINARY'. The position of each name must equal its enum
// value.
Names_E_operation = new string[] {
"'UNKNOWN'",
"'BINARY'",
"'FUN'",
"'BASE_FUN'",
"'SYSTEM_FUN'",
"'VAR'",
"'INDEX'",
"'FIELD'",
"'NEW_OBJ'",
"'ARRAY'",
"'AS'",
"'CONST'",
"'INT2REAL'",
"'NOT_B'",
"'NOT'",
"'NEG'"
}; 
Names_E_bin = new string[] {
"'PLUS'",
"'MINUS'",
"'MULT'",
"'DIV'",
"'REST'",
"'AND_B'",
"'OR_B'",
"'XOR_B'",
"'AND'",
"'OR'",
"'EQUAL'",
"'LESS'",
"'GREATER'",
"'NOT_EQ'",
"'LESS_OR_EQ'",
"'GREATER_OR_EQ'",
"'IN'",
"'NOT_IN'",
"'LIKE'",
"'UNLIKE'",
"'CONCAT'"
}; 
DATA = new AL4.FixAStr(new string[] { "*/", "", "" });
}

}

}
