/*
 * Parses one operand of an expression at the parser's current position and returns the expression
 * node built for it. The first non-space character picks the path: a parenthesised expression, a
 * unary operator, a number, string, enumeration item, type-qualified member, array, defined name,
 * or an identifier. An identifier is looked up in order as a variable, a method, a system
 * constant, a class constant and a traditional system function. New nodes go into the current
 * function's F_All_expr list or are owned by the parser. Every path runs inside a guard that
 * limits recursion depth and restores the current function's operand nesting level.
 */
using System;
using AL4;
namespace AL4_project
{
public partial class C_Expr : AL4.AL4_object
{
/// <summary>
/// X_C is the type whose names are searched for type names and constants; the '{' path calls this
/// method again with the found type in its place. More than 128 nested calls throw before the
/// counter is incremented, so the finally block below never decrements a count it did not add.
/// </summary>
public static Ref_obj/*::C_Expr*/ M_obtain_operand_in_c(Ref_obj/*::C_Parser*/ X_Parse,Ref_obj/*::C_Type*/ X_C) { if((++C_Expr.CNT_M_obtain_operand_in_c)==0){} if(AL4.AL4_system.Recursion_counter>128) throw new AL4.TooDeepRecursionException(); ++AL4.AL4_system.Recursion_counter;
// Each reference local starts as its class's None hard link, so the finally block can release all
// of them whichever branch ran.
Ref_obj/*::C_Expr*/ expr=C_Expr.NoneObj_C_Expr.hard_link;
Ref_obj/*::C_Fun*/ cur_fun=C_Fun.NoneObj_C_Fun.hard_link;
int start_pos=0;
Ref_obj/*::C_Fun*/ op_fun=C_Fun.NoneObj_C_Fun.hard_link;
Ref_obj/*::C_Expr*/ operand=C_Expr.NoneObj_C_Expr.hard_link;
bool not_applicable=false;
Ref_obj/*::C_Expr*/ neg_arg=C_Expr.NoneObj_C_Expr.hard_link;
Ref_obj/*::C_Expr*/ inner_arg=C_Expr.NoneObj_C_Expr.hard_link;
string type_name="";
Ref_obj/*::C_Type*/ type_obj=C_Type.NoneObj_C_Type.hard_link;
bool qualified=false;
int saved_pos=0;
Ref_obj/*::C_Var*/ const_var=C_Var.NoneObj_C_Var.hard_link;
string def_name="";
int def_index=0;
string ident="";
bool is_base=false;
Ref_obj/*::C_Var*/ found_var=C_Var.NoneObj_C_Var.hard_link;
Ref_obj/*::C_Expr*/ this_expr=C_Expr.NoneObj_C_Expr.hard_link;
Ref_obj/*::C_Fun*/ called_fun=C_Fun.NoneObj_C_Fun.hard_link;
int search_flags=0;
try
{
// cur_fun is fetched once, and its F_Level_operand is raised for this call and put back in the
// inner finally, even on early returns.
cur_fun=((C_Compiler)M_comp(X_Parse).Obj).F_Current_fun.Obj.Assign_hard(cur_fun);
int precedent_recall=((C_Fun)cur_fun.Obj).F_Level_operand;
try
{
((C_Fun)cur_fun.Obj.write).F_Level_operand=((C_Fun)cur_fun.Obj).F_Level_operand+1;
((C_Parser)X_Parse.Obj).M_Skip_sp();
start_pos=((C_Parser)X_Parse.Obj).F_Pos;
int tmp=-1;
string next_char=((C_Parser)X_Parse.Obj).M_Next_char();
// Appending "\0" keeps an empty next_char from indexing past the end: it falls to '\0', no case
// matches, tmp stays -1 and the default identifier path runs.
switch((next_char+"\0")[0])
{
case '(': if(next_char.Equals("(")) tmp=0; break;
case '-': if(next_char.Equals("-")) tmp=1; break;
case '+': if(next_char.Equals("+")) tmp=2; break;
case '!': if(next_char.Equals("!")) tmp=3; break;
case '~': if(next_char.Equals("~")) tmp=4; break;
case '0': if(next_char.Equals("0")) tmp=5; break;
case '1': if(next_char.Equals("1")) tmp=5; break;
case '2': if(next_char.Equals("2")) tmp=5; break;
case '3': if(next_char.Equals("3")) tmp=5; break;
case '4': if(next_char.Equals("4")) tmp=5; break;
case '5': if(next_char.Equals("5")) tmp=5; break;
case '6': if(next_char.Equals("6")) tmp=5; break;
case '7': if(next_char.Equals("7")) tmp=5; break;
case '8': if(next_char.Equals("8")) tmp=5; break;
case '9': if(next_char.Equals("9")) tmp=5; break;
case '"': if(next_char.Equals(""+((char)34))) tmp=6; break;
case '#': if(next_char.Equals("#")) tmp=6; break;
case '@': if(next_char.Equals("@")) tmp=6; break;
case '\'': if(next_char.Equals("'")) tmp=7; break;
case '{': if(next_char.Equals("{")) tmp=8; break;
case '[': if(next_char.Equals("[")) tmp=9; break;
case '*': if(next_char.Equals("*")) tmp=10; break;
case '$': if(next_char.Equals("$")) tmp=11; break;
}
switch(tmp)
{
case 0: /* '(' */
{
((C_Parser)X_Parse.Obj).M_Skip_char();
// The parentheses are consumed here, but the inner expression is parsed in full by M_Recognize,
// not by this method.
expr=(M_Recognize(X_Parse)).Obj.Assign_hard(expr);
((C_Parser)X_Parse.Obj).M_Wait(")");
return expr;
}
case 1: /* '-' */
{
((C_Parser)X_Parse.Obj).M_Skip_char();
// Only the operand and the operations chained after it are negated; for "-a.b" the chain on a is
// parsed first, then negated.
expr=M_obtain_operand1(X_Parse).Obj.Assign_hard(expr);
((C_Fun)((C_Compiler)M_comp(X_Parse).Obj).F_Current_fun.Obj).F_All_expr.Add_obj_hard(expr);
expr=(((C_Expr)expr.Obj).M_Chain_operations(X_Parse,false)).Obj.Assign_hard(expr);
((C_Fun)((C_Compiler)M_comp(X_Parse).Obj).F_Current_fun.Obj).F_All_expr.Add_obj_hard(expr);
// For kinds 5 and 7 the minus needs an operator method found by M_Search_operator; when one exists
// the result is a FUN call node with the operand as its single parameter, not a NEG node.
if((new AL4.FixAInt(new int[]{5,7})).Contains(((C_Type)((C_Expr)expr.Obj).M_Type_expr().Obj).F_Kind))
{
op_fun=((C_Fun)((C_Compiler)M_comp(X_Parse).Obj).F_Current_fun.Obj).M_Search_operator(1,expr,C_Expr.NoneObj_C_Expr.hard_link).Obj.Assign_hard(op_fun);
if(!AL4.AL4_system.Is_none(op_fun))
{
((C_Fun)op_fun.Obj.write).F_Count_ref=((C_Fun)op_fun.Obj).F_Count_ref+1;
((C_Fun)op_fun.Obj.write).F_Usage_count=((C_Fun)op_fun.Obj).F_Usage_count+1;
((C_Fun)((C_Compiler)M_comp(X_Parse).Obj).F_Current_fun.Obj).M_Calls_fun(op_fun);
// The FUN node refers weakly to op_fun and the operand; the hard links in F_All_expr are what hold
// these nodes.
operand=expr.Obj.Assign_hard(operand);
((C_Expr)operand.Obj.write).F_Is_param=true;
((C_Fun)((C_Compiler)M_comp(X_Parse).Obj.write).F_Current_fun.Obj.write).F_All_expr.Add_obj_hard(operand);
expr=(C_Expr.New()).Obj.Assign_hard(expr);
expr.Ref_dec_hard();
((C_Expr)expr.Obj.write).F_Operation=C_Expr.E_operation.FUN;
((C_Expr)expr.Obj.write).F_Fun_=op_fun.Obj.Assign_weak(((C_Expr)expr.Obj.write).F_Fun_);
((C_Expr)expr.Obj.write).F_Items_.Add_obj_weak(operand);
((C_Fun)((C_Compiler)M_comp(X_Parse).Obj).F_Current_fun.Obj).F_All_expr.Add_obj_hard(expr);
return expr;
}else
{
not_applicable=true;
}
}else if(!(new AL4.FixAInt(new int[]{1,2})).Contains(((C_Type)((C_Expr)expr.Obj).M_Type_expr().Obj).F_Kind))
{
not_applicable=true;
}
if(not_applicable)
{
// The error is reported with the position moved back to start_pos, so the message quotes text from
// the start of the operand; the finally block moves it back to where parsing stopped.
int err_pos=((C_Parser)X_Parse.Obj).F_Pos;
try
{
((C_Parser)X_Parse.Obj.write).F_Pos=start_pos;
((C_Parser)X_Parse.Obj).M_Err("Operation '-' is not applicable to "+C_Type.Names_E_kind_type[((C_Type)((C_Expr)expr.Obj).M_Type_expr().Obj).F_Kind]+": "+((C_Parser)X_Parse.Obj).M_Next20());
}
finally
{
((C_Parser)X_Parse.Obj.write).F_Pos=err_pos;
}
}
// The NEG node is built even after an error was reported for the operand's type.
neg_arg=expr.Obj.Assign_hard(neg_arg);
expr=(C_Expr.New()).Obj.Assign_hard(expr);
expr.Ref_dec_hard();
((C_Expr)expr.Obj.write).F_Operation=C_Expr.E_operation.NEG;
((C_Expr)expr.Obj.write).F_Arg1_=neg_arg.Obj.Assign_weak(((C_Expr)expr.Obj.write).F_Arg1_);
((C_Fun)((C_Compiler)M_comp(X_Parse).Obj).F_Current_fun.Obj).F_All_expr.Add_obj_hard(expr);
return expr;
}
case 2: /* '+' */
{
((C_Parser)X_Parse.Obj).M_Skip_char();
expr=M_obtain_operand1(X_Parse).Obj.Assign_hard(expr);
((C_Fun)((C_Compiler)M_comp(X_Parse).Obj).F_Current_fun.Obj).F_All_expr.Add_obj_hard(expr);
expr=(((C_Expr)expr.Obj).M_Chain_operations(X_Parse,false)).Obj.Assign_hard(expr);
// Unary plus builds no node and returns the operand itself once its type kind is 1 or 2.
if(!(new AL4.FixAInt(new int[]{1,2})).Contains(((C_Type)((C_Expr)expr.Obj).M_Type_expr().Obj).F_Kind))
{
int err_pos=((C_Parser)X_Parse.Obj).F_Pos;
try
{
((C_Parser)X_Parse.Obj.write).F_Pos=start_pos;
((C_Parser)X_Parse.Obj).M_Err("Operation '+' is not applicable: "+((C_Parser)X_Parse.Obj).M_Next20());
}
finally
{
((C_Parser)X_Parse.Obj.write).F_Pos=err_pos;
}
}
return expr;
}
case 3: /* '!' */
{
((C_Parser)X_Parse.Obj).M_Skip_char();
expr=M_obtain_operand1(X_Parse).Obj.Assign_hard(expr);
((C_Fun)((C_Compiler)M_comp(X_Parse).Obj).F_Current_fun.Obj).F_All_expr.Add_obj_hard(expr);
expr=(((C_Expr)expr.Obj).M_Chain_operations(X_Parse,false)).Obj.Assign_hard(expr);
((C_Fun)((C_Compiler)M_comp(X_Parse).Obj).F_Current_fun.Obj).F_All_expr.Add_obj_hard(expr);
// The type is checked for None before its kind is read; a NOT node is built only for BOOL, and on
// error the operand is returned unwrapped.
if(!AL4.AL4_system.Is_none(((C_Expr)expr.Obj).M_Type_expr())&&((C_Type)((C_Expr)expr.Obj).M_Type_expr().Obj).F_Kind==C_Type.E_kind_type.BOOL)
{
inner_arg=expr.Obj.Assign_hard(inner_arg);
expr=(C_Expr.New()).Obj.Assign_hard(expr);
expr.Ref_dec_hard();
((C_Expr)expr.Obj.write).F_Operation=C_Expr.E_operation.NOT;
((C_Expr)expr.Obj.write).F_Arg1_=inner_arg.Obj.Assign_weak(((C_Expr)expr.Obj.write).F_Arg1_);
((C_Fun)((C_Compiler)M_comp(X_Parse).Obj).F_Current_fun.Obj).F_All_expr.Add_obj_hard(expr);
}else
{
int err_pos=((C_Parser)X_Parse.Obj).F_Pos;
try
{
((C_Parser)X_Parse.Obj.write).F_Pos=start_pos;
((C_Parser)X_Parse.Obj).M_Err("Operation '!' is not applicable: "+((C_Parser)X_Parse.Obj).M_Next20());
}
finally
{
((C_Parser)X_Parse.Obj.write).F_Pos=err_pos;
}
}
return expr;
}
case 4: /* '~' */
{
((C_Parser)X_Parse.Obj).M_Skip_char();
expr=M_obtain_operand1(X_Parse).Obj.Assign_hard(expr);
((C_Fun)((C_Compiler)M_comp(X_Parse).Obj).F_Current_fun.Obj).F_All_expr.Add_obj_hard(expr);
expr=(((C_Expr)expr.Obj).M_Chain_operations(X_Parse,false)).Obj.Assign_hard(expr);
((C_Fun)((C_Compiler)M_comp(X_Parse).Obj).F_Current_fun.Obj).F_All_expr.Add_obj_hard(expr);
// Kinds 1 and 6 are accepted; the current class is notified through M_Detect before the NOT_B node
// wraps the operand.
if((new AL4.FixAInt(new int[]{1,6})).Contains(((C_Type)((C_Expr)expr.Obj).M_Type_expr().Obj).F_Kind))
{
((C_Type)((C_Compiler)M_comp(X_Parse).Obj).F_Current_class.Obj).M_Detect(3);
}else
{
int err_pos=((C_Parser)X_Parse.Obj).F_Pos;
try
{
((C_Parser)X_Parse.Obj.write).F_Pos=start_pos;
((C_Parser)X_Parse.Obj).M_Err("Operation '~' is not applicable: "+((C_Parser)X_Parse.Obj).M_Next20());
}
finally
{
((C_Parser)X_Parse.Obj.write).F_Pos=err_pos;
}
}
inner_arg=expr.Obj.Assign_hard(inner_arg);
expr=(C_Expr.New()).Obj.Assign_hard(expr);
expr.Ref_dec_hard();
((C_Expr)expr.Obj.write).F_Operation=C_Expr.E_operation.NOT_B;
((C_Expr)expr.Obj.write).F_Arg1_=inner_arg.Obj.Assign_weak(((C_Expr)expr.Obj.write).F_Arg1_);
((C_Fun)((C_Compiler)M_comp(X_Parse).Obj).F_Current_fun.Obj).F_All_expr.Add_obj_hard(expr);
return expr;
}
case 5: /* '0123456789' */
{
// The digit is not skipped here; M_obtain_num_const reads the whole number starting from it.
expr=M_obtain_num_const(X_Parse).Obj.Assign_hard(expr);
return expr;
}
case 6: /* '"#@' */
{
// A string literal becomes a CONST node over a fresh constant variable of the compiler's string
// type; line and position are recorded before M_String_const consumes the literal.
expr=(C_Expr.New()).Obj.Assign_hard(expr);
expr.Ref_dec_hard();
((C_Expr)expr.Obj.write).F_Operation=C_Expr.E_operation.CONST;
((C_Expr)expr.Obj.write).F_At_line=((C_Parser)X_Parse.Obj).F_Line;
((C_Expr)expr.Obj.write).F_At_pos=((C_Parser)X_Parse.Obj).F_Pos;
((C_Expr)expr.Obj.write).F_Var_arg=C_Var.New().Obj.Assign_hard(((C_Expr)expr.Obj.write).F_Var_arg);
((C_Expr)expr.Obj).F_Var_arg.Ref_dec_hard();
((C_Var)((C_Expr)expr.Obj.write).F_Var_arg.Obj.write).F_Is_const=true;
((C_Var)((C_Expr)expr.Obj.write).F_Var_arg.Obj.write).F_Line=((C_Parser)X_Parse.Obj).F_Line;
((C_Var)((C_Expr)expr.Obj.write).F_Var_arg.Obj.write).F_Type_=((C_Compiler)M_comp(X_Parse).Obj).F_TYPE_STR.Obj.Assign_weak(((C_Var)((C_Expr)expr.Obj.write).F_Var_arg.Obj.write).F_Type_);
((C_Var)((C_Expr)expr.Obj.write).F_Var_arg.Obj.write).F_Str_c=((C_Parser)X_Parse.Obj).M_String_const(false);
((C_Var)((C_Expr)expr.Obj).F_Var_arg.Obj).M__Construct();
return expr;
}
case 7: /* '\'' */
{
// The enumeration type used is the compiler's F_Enumeration_wait, not X_C.
expr=M_obtain_enum_item(X_Parse,((C_Compiler)M_comp(X_Parse).Obj).F_Enumeration_wait).Obj.Assign_hard(expr);
return expr;
}
case 8: /* '{' */
{
type_name=((C_Parser)X_Parse.Obj).M_Scan_type();
// The found type must also pass M_Can_be_imported for the current class before it is used.
type_obj=((C_Type)X_C.Obj).M_Find_type(type_name).Obj.Assign_hard(type_obj);
((C_Type)((C_Compiler)M_comp(X_Parse).Obj).F_Current_class.Obj).M_Can_be_imported(type_obj,type_name);
// When the type has kind 5 and is searched outside the current class, a '.' must follow, and the
// rest is parsed by a nested call with that type as X_C.
if((new AL4.FixAInt(new int[]{5})).Contains(((C_Type)type_obj.Obj).F_Kind)&&X_C!=((C_Compiler)M_comp(X_Parse).Obj).F_Current_class)
{
((C_Parser)X_Parse.Obj).M_Wait(".");
qualified=true;
expr=M_obtain_operand_in_c(X_Parse,type_obj).Obj.Assign_hard(expr);
return expr;
}
// A type listed in F_Structure_fields_need_q of the current class must be written in the "}.{"
// qualified form.
if(((C_Type)X_C.Obj).F_Structure_fields_need_q.Contains(type_obj)&&X_C==((C_Compiler)M_comp(X_Parse).Obj).F_Current_class&&!qualified&&!type_name.Contains("}.{"))
{
((C_Parser)X_Parse.Obj).M_Err("Enumeration "+type_name+" is defined in several classes, so it must be qualified");
}
((C_Parser)X_Parse.Obj).M_Skip_sp();
if(((C_Parser)X_Parse.Obj).M_Next_char().Equals("."))
{
// saved_pos keeps the position of the dot: a dot at the end of the line is not read as member
// access, so the dot is put back and the type goes to M_Obtain_new.
saved_pos=((C_Parser)X_Parse.Obj).F_Pos;
((C_Parser)X_Parse.Obj).M_Skip_char();
if(((C_Parser)X_Parse.Obj).M_End_of_line())
{
((C_Parser)X_Parse.Obj.write).F_Pos=saved_pos;
expr=M_Obtain_new(X_Parse,type_obj,false).Obj.Assign_hard(expr);
return expr;
}
((C_Parser)X_Parse.Obj).M_Skip_sp();
if(((C_Parser)X_Parse.Obj).M_Next_char().Equals("'"))
{
expr=M_obtain_enum_item(X_Parse,type_obj).Obj.Assign_hard(expr);
return expr;
}
// M_Ident consumes the name; if the type has no constant of that name, the position goes back so
// M_obtain_static_fun can read the same name as a static method.
saved_pos=((C_Parser)X_Parse.Obj).F_Pos;
const_var=((C_Type)type_obj.Obj).M_Search_const(((C_Parser)X_Parse.Obj).M_Ident(),false).Obj.Assign_hard(const_var);
if(!AL4.AL4_system.Is_none(const_var))
{
expr=(C_Expr.New()).Obj.Assign_hard(expr);
expr.Ref_dec_hard();
((C_Expr)expr.Obj.write).F_Operation=C_Expr.E_operation.CONST;
((C_Expr)expr.Obj.write).F_Var_arg=const_var.Obj.Assign_hard(((C_Expr)expr.Obj.write).F_Var_arg);
((C_Fun)((C_Compiler)M_comp(X_Parse).Obj).F_Current_fun.Obj).F_All_expr.Add_obj_hard(expr);
return expr;
}
((C_Parser)X_Parse.Obj.write).F_Pos=saved_pos;
expr=M_obtain_static_fun(X_Parse,type_obj).Obj.Assign_hard(expr);
return expr;
}
// A type name not followed by a dot is handed to M_Obtain_new.
expr=M_Obtain_new(X_Parse,type_obj,false).Obj.Assign_hard(expr);
return expr;
}
case 9: /* '[' */
{
// Like the '*' case below, the opening character is left for the called method to consume.
expr=M_obtain_array(X_Parse).Obj.Assign_hard(expr);
return expr;
}
case 10: /* '*' */
{
expr=M_obtain_index_last(X_Parse).Obj.Assign_hard(expr);
return expr;
}
case 11: /* '$' */
{
((C_Parser)X_Parse.Obj).M_Skip_char();
// The '$' is part of the stored key, so "$X" is looked up as "$X" in F_Defined_name, and its value
// is taken from F_Defined_value at the same index.
def_name="$"+((C_Parser)X_Parse.Obj).M_Ident();
def_index=((C_Compiler)M_comp(X_Parse).Obj).F_Defined_name.IndexOf(def_name);
if(def_index<0)
{
((C_Parser)X_Parse.Obj).M_Warn("Variable "+def_name+" is not defined");
}
expr=M_New_str(X_Parse,((C_Compiler)M_comp(X_Parse).Obj).F_Defined_value[def_index]).Obj.Assign_hard(expr);
return expr;
}
default:
ident=((C_Parser)X_Parse.Obj).M_Ident();
// A name with exactly one leading underscore wraps a parenthesised expression for localisation;
// for "_Title" the key passed is "Title". A name starting with "__" is not matched.
if(AL4.AL4_system.Single_symbol(ident,0).Equals("_")&&!AL4.AL4_system.Single_symbol(ident,1).Equals("_"))
{
((C_Parser)X_Parse.Obj).M_Wait("(");
expr=M_Recognize_typed(X_Parse,3).Obj.Assign_hard(expr);
((C_Parser)X_Parse.Obj).M_Wait(")");
M_make_localizable(expr,AL4.AL4_system.Substring(ident,1,ident.Length-1),X_Parse);
return expr;
}
// The comparison is exact, so only the upper-case keywords start an SQL statement.
if((new AL4.FixAStr(new string[]{"SELECT","INSERT","UPDATE","DELETE"})).Contains(ident))
{
expr=C_Table.M_Recognize_SQL(ident,X_Parse).Obj.Assign_hard(expr);
return expr;
}
// BASE is never looked up as a variable; it resolves to the current function's ancestor below.
is_base=ident.Equals("BASE");
if(!is_base&&!AL4.AL4_system.Is_none(cur_fun))
{
// The second argument makes the variable search case-sensitive unless the parser is
// case-insensitive.
found_var=((C_Fun)cur_fun.Obj).M_Search_var(ident,!((C_Parser)X_Parse.Obj).F_Case_insensitive).Obj.Assign_hard(found_var);
}
if(!AL4.AL4_system.Is_none(found_var))
{
// An array variable must be followed by '[' unless F_Allow_omit_array_brackets is set.
if(((C_Var)found_var.Obj).F_Is_array&&!((C_Parser)X_Parse.Obj).M_Next_symbol("[")&&!((C_Parser)X_Parse.Obj).F_Allow_omit_array_brackets)
{
((C_Parser)X_Parse.Obj).M_Err("Using array without []");
}
// Only an operand at nesting level 1 on the left side marks the variable as written; for "a[i] =
// x", a is written while i, reached at a deeper level, is marked as read.
if(((C_Fun)((C_Compiler)M_comp(X_Parse).Obj).F_Current_fun.Obj).F_Left_side&&((C_Fun)cur_fun.Obj).F_Level_operand==1)
{
((C_Var)found_var.Obj.write).F_Used_for_w=true;
}else
{
((C_Var)found_var.Obj.write).F_Used_for_r=true;
}
((C_Var)found_var.Obj.write).F_Count_ref=((C_Var)found_var.Obj).F_Count_ref+1;
((C_Var)found_var.Obj).M_Provide_traps();
if(((C_Var)found_var.Obj).F_Declared_in_debug&&!((C_Fun)((C_Compiler)M_comp(X_Parse).Obj).F_Current_fun.Obj).F_Compiling_debug)
{
((C_Parser)X_Parse.Obj).M_Err("Variable "+((C_Var)found_var.Obj).M_Whole_name()+" was declared in debug block and can not be used in regular code");
}
if(((C_Var)found_var.Obj).F_Modifier[C_Var.E_var_mod.ABANDONED_FIELD])
{
((C_Parser)X_Parse.Obj).M_Err("Field "+((C_Var)found_var.Obj).M_Whole_name()+" is abandoned, use: "+((C_Var)found_var.Obj).F_Deprecate);
}
if(((C_Var)found_var.Obj).F_Modifier[C_Var.E_var_mod.DEPRECATED_FIELD])
{
((C_Parser)X_Parse.Obj).M_Warn("Field "+((C_Var)found_var.Obj).M_Whole_name()+" is deprecated, use: "+((C_Var)found_var.Obj).F_Deprecate);
}
if(((C_Var)found_var.Obj).M_Final_name().Equals("this"))
{
((C_Fun)cur_fun.Obj.write).F_This_used=true;
}
// In a non-static function, using a variable that is not one of its locals counts as using this.
if(!((C_Fun)cur_fun.Obj).F_Modifiers[C_Fun.E_fun_mod.STATIC]&&!((C_Fun)((C_Compiler)M_comp(X_Parse).Obj).F_Current_fun.Obj).F_Local_var.Contains(found_var))
{
((C_Fun)cur_fun.Obj.write).F_This_used=true;
}
// A loop variable may only be assigned through a following '.', must not carry the READ modifier,
// and must be used inside its loop.
if(((C_Var)found_var.Obj).F_Is_loop)
{
if(((C_Fun)cur_fun.Obj).F_Left_side&&!((C_Parser)X_Parse.Obj).M_Next_symbol("."))
{
((C_Parser)X_Parse.Obj).M_Err("Assigning value to a loop variable: "+((C_Var)found_var.Obj).M_Whole_name());
}
if(((C_Var)found_var.Obj).F_Modifier[C_Var.E_var_mod.READ])
{
((C_Parser)X_Parse.Obj).M_Err("Assigning value to a read only variable");
}
if(M_loop_variable_is_out(X_Parse,found_var))
{
((C_Parser)X_Parse.Obj).M_Err("Using loop variable out of a loop: "+((C_Var)found_var.Obj).F_Names[((C_Var)found_var.Obj).F_Names.Count-1]);
}
}
// A variable that belongs to no type becomes a plain VAR node; one that has a type becomes a FIELD
// node read through the implicit this.
if(AL4.AL4_system.Is_none(((C_Var)found_var.Obj).F_In_type_))
{
expr=(C_Expr.New()).Obj.Assign_hard(expr);
expr.Obj.Owned_by(X_Parse);
((C_Expr)expr.Obj.write).F_Operation=C_Expr.E_operation.VAR;
((C_Expr)expr.Obj.write).F_Var_arg=found_var.Obj.Assign_hard(((C_Expr)expr.Obj.write).F_Var_arg);
((C_Expr)expr.Obj.write).F_At_line=((C_Parser)X_Parse.Obj).F_Line;
((C_Expr)expr.Obj.write).F_At_pos=start_pos;
return expr;
}
// The implicit object is a VAR node over the compiler's F_THIS_var, typed with the class of the
// current function; for a field count this gives FIELD(count, VAR this).
this_expr=(C_Expr.New()).Obj.Assign_hard(this_expr);
this_expr.Obj.Owned_by(X_Parse);
((C_Expr)this_expr.Obj.write).F_Operation=C_Expr.E_operation.VAR;
((C_Expr)this_expr.Obj.write).F_Var_arg=((C_Compiler)M_comp(X_Parse).Obj).F_THIS_var.Obj.Assign_hard(((C_Expr)this_expr.Obj.write).F_Var_arg);
((C_Expr)this_expr.Obj.write).F_Type_obj_=((C_Fun)((C_Compiler)M_comp(X_Parse).Obj).F_Current_fun.Obj).M_Class().Obj.Assign_weak(((C_Expr)this_expr.Obj.write).F_Type_obj_);
expr=(C_Expr.New()).Obj.Assign_hard(expr);
expr.Obj.Owned_by(X_Parse);
((C_Expr)expr.Obj.write).F_Operation=C_Expr.E_operation.FIELD;
((C_Expr)expr.Obj.write).F_Var_arg=found_var.Obj.Assign_hard(((C_Expr)expr.Obj.write).F_Var_arg);
((C_Expr)expr.Obj.write).F_At_line=((C_Parser)X_Parse.Obj).F_Line;
((C_Expr)expr.Obj.write).F_At_pos=start_pos;
((C_Expr)expr.Obj.write).F_Arg1_=this_expr.Obj.Assign_weak(((C_Expr)expr.Obj.write).F_Arg1_);
return expr;
}
if(is_base)
{
((C_Fun)cur_fun.Obj.write).F_Calls_base=true;
// BASE calls the method that the current function overrides; reaching it from the class's
// constructor or destructor is reported as an error.
called_fun=((C_Fun)cur_fun.Obj).F_Ancestor_.Obj.Assign_hard(called_fun);
if(AL4.AL4_system.Is_none(called_fun))
{
((C_Parser)X_Parse.Obj).M_Err("BASE is not applicable: there is no base method for "+((C_Fun)cur_fun.Obj).M_Whole_name());
}
if(cur_fun==((C_Type)((C_Compiler)M_comp(X_Parse).Obj).F_Current_class.Obj).F_Construct||cur_fun==((C_Type)((C_Compiler)M_comp(X_Parse).Obj).F_Current_class.Obj).F_Destruct)
{
((C_Parser)X_Parse.Obj).M_Err("Direct call of base CONSTRUCT or DESTRUCT");
}
}else if(AL4.AL4_system.Is_none(called_fun)&&!AL4.AL4_system.Is_none(((C_Compiler)M_comp(X_Parse).Obj).F_Current_class))
{
// Flag 4 is added only for case-sensitive parsing.
search_flags=8;
if(!((C_Parser)X_Parse.Obj).F_Case_insensitive)
{
search_flags|=4/*CHECK_HEAD_CASE*/;
}
// The third argument of M_Search_fun is passed as true.
called_fun=((C_Type)((C_Compiler)M_comp(X_Parse).Obj).F_Current_class.Obj).M_Search_fun(ident,search_flags,true).Obj.Assign_hard(called_fun);
}
if(!AL4.AL4_system.Is_none(called_fun))
{
if(((C_Fun)called_fun.Obj).F_Modifiers[C_Fun.E_fun_mod.POP]&&!((C_Fun)((C_Compiler)M_comp(X_Parse).Obj).F_Current_fun.Obj).F_Compiling_push)
{
((C_Parser)X_Parse.Obj).M_Err("Calling function having modifier POP not in a PUSH statement header");
}
// Outside a PUSH statement header a call to a POP method is also reported as a direct call; inside
// the header both checks are skipped.
if(((C_Fun)called_fun.Obj).F_Modifiers[C_Fun.E_fun_mod.POP]&&!((C_Fun)((C_Compiler)M_comp(X_Parse).Obj).F_Current_fun.Obj).F_Compiling_push)
{
((C_Parser)X_Parse.Obj).M_Err("Direct call of a POP-method "+((C_Fun)called_fun.Obj).M_Whole_name());
}
// A static function has no this to pass, so it cannot call an instance method by its bare name.
if(!((C_Fun)called_fun.Obj).F_Modifiers[C_Fun.E_fun_mod.STATIC]&&((C_Fun)cur_fun.Obj).F_Modifiers[C_Fun.E_fun_mod.STATIC])
{
((C_Parser)X_Parse.Obj).M_Err("Calling non-static method from static function without object implicit parameter");
}
if(!((C_Fun)called_fun.Obj).F_Modifiers[C_Fun.E_fun_mod.STATIC])
{
// An instance method is called on the compiler's F_THIS_expr; for BASE only the operation is
// changed afterwards to BASE_FUN, so the argument list parsed by M_Operation_call_fun stays the
// same.
expr=M_Operation_call_fun(called_fun,((C_Compiler)M_comp(X_Parse).Obj).F_THIS_expr,X_Parse).Obj.Assign_hard(expr);
if(is_base)
{
((C_Expr)expr.Obj.write).F_Operation=C_Expr.E_operation.BASE_FUN;
}
((C_Fun)((C_Compiler)M_comp(X_Parse).Obj.write).F_Current_fun.Obj.write).F_This_used=true;
return expr;
}
// A static method is called with the None expression as its object.
expr=M_Operation_call_fun(called_fun,C_Expr.NoneObj_C_Expr.hard_link,X_Parse).Obj.Assign_hard(expr);
return expr;
}
// System constants are checked before the constants of X_C, so a system constant of the same name
// wins.
expr=M_system_const(ident,X_Parse,start_pos).Obj.Assign_hard(expr);
((C_Fun)((C_Compiler)M_comp(X_Parse).Obj).F_Current_fun.Obj).F_All_expr.Add_obj_hard(expr);
if(!AL4.AL4_system.Is_none(expr))
{
return expr;
}
// A constant of X_C is found here only when no variable, method or system constant has that name.
found_var=((C_Type)X_C.Obj).M_Search_const(ident,true).Obj.Assign_hard(found_var);
if(!AL4.AL4_system.Is_none(found_var))
{
expr=(C_Expr.New()).Obj.Assign_hard(expr);
expr.Ref_dec_hard();
((C_Expr)expr.Obj.write).F_Operation=C_Expr.E_operation.CONST;
((C_Expr)expr.Obj.write).F_Var_arg=found_var.Obj.Assign_hard(((C_Expr)expr.Obj.write).F_Var_arg);
((C_Expr)expr.Obj.write).F_At_line=((C_Parser)X_Parse.Obj).F_Line;
((C_Expr)expr.Obj.write).F_At_pos=start_pos;
return expr;
}
// Traditional system functions are the last lookup before the "Name not defined" error.
expr=M_System_function_traditional(ident,X_Parse,start_pos).Obj.Assign_hard(expr);
if(!AL4.AL4_system.Is_none(expr))
{
return expr;
}
((C_Parser)X_Parse.Obj).M_Err("Name not defined: "+ident+" (May be it should be STATIC?)");
break;
}
}
finally
{
((C_Fun)cur_fun.Obj.write).F_Level_operand=precedent_recall;
}
// expr at this point is still the None link unless a branch above assigned it.
return expr;
}
catch(System.OutOfMemoryException memory_ex){ AL4.AL4_system.Any_exception(memory_ex); if(AL4.AL4_system.Recursion_counter>1) throw; return C_Expr.NoneObj_C_Expr.hard_link; }
catch(AL4.TooDeepRecursionException recursion_ex){ AL4.AL4_system.Any_exception(recursion_ex); if(AL4.AL4_system.Recursion_counter>1) throw; return C_Expr.NoneObj_C_Expr.hard_link; }
finally
{
// The counter is decremented here and not in the catch blocks: the catch blocks still see this
// call counted, so only the outermost call, with a count of 1, returns None instead of rethrowing.
--AL4.AL4_system.Recursion_counter;
// expr is left out of the release list, so the hard reference it holds goes back with the returned
// value.
cur_fun.Ref_dec_hard();
op_fun.Ref_dec_hard();
operand.Ref_dec_hard();
neg_arg.Ref_dec_hard();
inner_arg.Ref_dec_hard();
type_obj.Ref_dec_hard();
const_var.Ref_dec_hard();
found_var.Ref_dec_hard();
this_expr.Ref_dec_hard();
called_fun.Ref_dec_hard();
}
}
}
}
