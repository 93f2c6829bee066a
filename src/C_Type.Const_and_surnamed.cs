/*
 * Works out the boolean, integer, real and string values of a named constant from its text, and
 * finds enum items, structure fields and types whose name lists overlap. M_calculate_1_const swaps
 * the constant's text into the parser's source line and parses it as an expression. It then hands
 * the tree to M_const_expr_value and puts the line back. M_Check_surnamed_enums clears the result
 * and working lists, then calls M_mark_surnamed_enums for its own types and for each import's
 * types. M_mark_surnamed_enums sends items and fields through M_mark_surnamed, which compares
 * names with M_surnamed. The F_all_* working lists are state shared across these calls and are
 * emptied again at the end.
 */
using System;
using AL4;

namespace AL4_project
{
public partial class C_Type: AL4.AL4_object
{
#pragma warning disable 0109
public static Noneclass_C_Type NoneObj_C_Type=new Noneclass_C_Type();
#pragma warning restore 0109
public DynAStr F_Names;
public Int32 F_Kind;
public Int32 F_Line;
public DynAObj F_Items;
public DynAObj F_Enums_;
public DynAObj F_Structures_;
public DynAObj F_Field;
public Ref_obj F_Construct;
public DynAObj F_Import_;
public Ref_obj F_Parse;
/// <summary>
/// Result lists of M_Check_surnamed_enums: enum items, structure fields and types found during one
/// check, each held once.
/// </summary>
public DynAObj F_Enum_items_need_q;
public DynAObj F_Structure_fields_need_q;
public DynAObj F_Structures_need_q_;
/// <summary>
/// Working sets of everything already seen during one check, so each new entry is compared only
/// with earlier ones; they are left empty after M_Check_surnamed_enums.
/// </summary>
public DynAObj F_all_enum_items;
public DynAObj F_all_structure_fields;
public DynAObj F_all_enums_;

public virtual void M_calculate_1_const(Ref_obj X_c)
{//L354:[3.5^AL1_to_CPP.tmp]
if (CNT_M_calculate_1_const++==0){}{//L353:[3.5^AL1_to_CPP.tmp]
// An OutOfMemoryException is passed to Any_exception and rethrown only when Recursion_counter is
// above 1; otherwise the method just returns.
try{{//L360:[3.8^AL1_to_CPP.tmp]
// The expression is parsed through F_Construct and added to its F_All_expr, so the construct must
// exist first.
if(AL4.AL4_system.Is_none(F_Construct))
{//L359:[3.9^AL1_to_CPP.tmp]
M_Provide_construct();
}
((C_Parser)F_Parse.Obj.write).F_Line=((C_Var)X_c.Obj).F_Line;
//L366:[3.10.12^AL1_to_CPP.tmp]
String temp11=((C_Parser)F_Parse.Obj).F_Source[((C_Parser)F_Parse.Obj).F_Line];
try{//L372:[3.12^AL1_to_CPP.tmp]
((C_Parser)F_Parse.Obj.write).F_Source[((C_Parser)F_Parse.Obj.write).F_Line]=((C_Var)X_c.Obj).F_Constant_value;
// The items of a constant array share one line index, so M_Last must not keep the length of the
// previous item's text.
((C_Parser)F_Parse.Obj).M_Reset_cache_last_pos();
((C_Parser)F_Parse.Obj.write).F_Pos=0;
// REAL constants are parsed by M_Recognize_typed with argument 2, others by the construct's
// M_Expr; either tree is kept in F_All_expr.
if(((C_Type)((C_Var)X_c.Obj).F_Type_.Obj).F_Kind==C_Type.E_kind_type.REAL)
{//L371:[3.13^AL1_to_CPP.tmp]
((C_Var)X_c.Obj.write).F_Initial_=(C_Expr.M_Recognize_typed(F_Parse,2).Obj.Assign_weak(((C_Var)X_c.Obj.write).F_Initial_));
((C_Fun)F_Construct.Obj).F_All_expr.Add_obj_hard(((C_Var)X_c.Obj).F_Initial_);
}
else
{//L373:[3.14^AL1_to_CPP.tmp]
((C_Var)X_c.Obj.write).F_Initial_=(((C_Fun)F_Construct.Obj).M_Expr().Obj.Assign_weak(((C_Var)X_c.Obj.write).F_Initial_));
((C_Fun)F_Construct.Obj).F_All_expr.Add_obj_hard(((C_Var)X_c.Obj).F_Initial_);
}
//L377:[3.12^AL1_to_CPP.tmp]
C_Var c_var=(C_Var)X_c.Obj.write;
// The computed values go straight into the variable's fields through the ref arguments.
M_const_expr_value(c_var.F_Initial_,ref c_var.F_Bool_c,ref c_var.F_Int_c,ref c_var.F_Real_c,ref c_var.F_Str_c);
}
finally {//L370:[3.12^AL1_to_CPP.tmp]
((C_Parser)F_Parse.Obj.write).F_Source[((C_Parser)F_Parse.Obj.write).F_Line]=temp11;}
}
}catch(System.OutOfMemoryException e_){AL4.AL4_system.Any_exception(e_);if(AL4.AL4_system.Recursion_counter>1)throw;return ;
//L379:[3.12.8^AL1_to_CPP.tmp]
}finally {
//L381:[3.12^AL1_to_CPP.tmp]
}
}

} // M_calculate_1_const

// The value of a constant expression: a literal or a named constant, a negation (- or !), INT to
// REAL, the arithmetic of such operands, or the concatenation of its items. A value of kind INT,
// ENUM or BYTE is also given as REAL, so that it mixes with REAL operands.
public static void M_const_expr_value(Ref_obj X_E,ref bool X_B,ref int X_I,ref double X_R,ref string X_S)
{
C_Expr e=(C_Expr)X_E.Obj;
bool b2=false;int i2=0;double r2=0;string s2="";
// For the operation codes in this set the left operand F_Arg1_ is evaluated first into the
// outputs; any other expression is a leaf whose values are copied from the variable it names.
if(new FixAInt(new int[]{1,12,14,15}).Contains(e.F_Operation))
{
M_const_expr_value(e.F_Arg1_,ref X_B,ref X_I,ref X_R,ref X_S);
}
else
{
C_Var v=(C_Var)e.F_Var_arg.Obj;
X_B=v.F_Bool_c;X_I=v.F_Int_c;X_R=v.F_Real_c;X_S=v.F_Str_c;
}
if(e.F_Operation==C_Expr.E_operation.NOT){X_B=!X_B;}
// Both numeric parts are negated, so the result holds whether it is later read as integer or real.
if(e.F_Operation==C_Expr.E_operation.NEG){X_I=-X_I;X_R=-X_R;}
if(e.F_Operation==C_Expr.E_operation.BINARY)
{
M_const_expr_value(e.F_Arg2_,ref b2,ref i2,ref r2,ref s2);
// The arithmetic cases combine the integer and real parts side by side, and case 4 changes only
// the integer part. For 7 - 2 of kind INT, X_I becomes 5 and X_R becomes 5.0.
switch(e.F_Sign)
{
case 0: X_I+=i2;X_R+=r2;break;
case 1: X_I-=i2;X_R-=r2;break;
case 2: X_I*=i2;X_R*=r2;break;
case 3: X_I=AL4.AL4_system.Safe_div_int(X_I,i2);X_R=AL4.AL4_system.Safe_div(X_R,r2);break;
case 4: X_I=AL4.AL4_system.Safe_rest(X_I,i2);break;
// The left operand's string is dropped and each item's string is appended in order; an empty
// F_Items_ gives "".
case 20: X_S="";for(int k=0;k<e.F_Items_.Count;k++){M_const_expr_value(e.F_Items_[k],ref b2,ref i2,ref r2,ref s2);X_S+=s2;}break;
}
}
// This runs after every case. So for an integer-kind division, X_R ends up as the integer quotient
// and not the value from Safe_div.
if(new FixAInt(new int[]{1,4,6}).Contains(((C_Type)e.M_Type_expr().Obj).F_Kind)){X_R=X_I;}
}

public virtual void M_Check_surnamed_enums()
{//L386:[3.2^AL1_to_CPP.tmp]
if (CNT_M_Check_surnamed_enums++==0){}{//L385:[3.2^AL1_to_CPP.tmp]
Ref_obj temp12=NoneObj_C_Type.hard_link;
try{{//L396:[3.9^AL1_to_CPP.tmp]
// All six lists are emptied first, so nothing from an earlier check carries over.
F_Enum_items_need_q.Clear();
F_Structures_need_q_.Clear();
F_Structure_fields_need_q.Clear();
F_all_enum_items.Clear();
F_all_structure_fields.Clear();
F_all_enums_.Clear();
M_mark_surnamed_enums(F_Enums_);
// F_all_enums_ keeps growing across these calls, so imported types are compared with the local
// ones and with those of earlier imports.
M_mark_surnamed_enums(F_Structures_);
//L402:[3.11^AL1_to_CPP.tmp]
int temp25=F_Import_.Count;
for(int cou17=0;cou17<temp25;++cou17){//L406:[3.13^AL1_to_CPP.tmp]
temp12=F_Import_[cou17].Obj.Assign_hard(temp12);
//L407:[3.13^AL1_to_CPP.tmp]
M_mark_surnamed_enums(((C_Type)temp12.Obj).F_Enums_);
//L408:[3.13^AL1_to_CPP.tmp]
M_mark_surnamed_enums(((C_Type)temp12.Obj).F_Structures_);
}
//L413:[3.9^AL1_to_CPP.tmp]
F_all_enum_items.Clear();
F_all_structure_fields.Clear();
F_all_enums_.Clear();
}
}finally {
//L423:[3.9^AL1_to_CPP.tmp]
temp12.Ref_dec_hard();}
}
} // M_Check_surnamed_enums

public virtual void M_mark_surnamed_enums(DynAObj X_Enums)
{//L428:[3.2^AL1_to_CPP.tmp]
if (CNT_M_mark_surnamed_enums++==0){}{//L427:[3.2^AL1_to_CPP.tmp]
// The temporaries start on the none objects' hard links and are released in the finally block,
// whether the loops finish or throw.
Ref_obj temp13=NoneObj_C_Type.hard_link;
Ref_obj temp14=NoneObj_C_Type.hard_link;
Ref_obj temp15=C_Var.NoneObj_C_Var.hard_link;
Ref_obj temp16=C_Var.NoneObj_C_Var.hard_link;
try{try{//L444:[3.9^AL1_to_CPP.tmp]
int temp26=X_Enums.Count;
for(int cou20=0;cou20<temp26;++cou20){//L447:[3.11^AL1_to_CPP.tmp]
temp13=X_Enums[cou20].Obj.Assign_hard(temp13);
// A type already in F_all_enums_ is skipped, so a type listed twice is handled once.
if(!F_all_enums_.Contains(temp13))
{//L448:[3.12^AL1_to_CPP.tmp]
int temp27=F_all_enums_.Count;
for(int cou21=0;cou21<temp27;++cou21){//L452:[3.13.12^AL1_to_CPP.tmp]
temp14=F_all_enums_[cou21].Obj.Assign_hard(temp14);
// Two types sharing any name both go into F_Structures_need_q_, each only once.
if(M_surnamed(((C_Type)temp13.Obj).F_Names,((C_Type)temp14.Obj).F_Names))
{//L458:[3.16^AL1_to_CPP.tmp]
if(!F_Structures_need_q_.Contains(temp13))
{//L460:[3.19^AL1_to_CPP.tmp]
F_Structures_need_q_.Add_obj_weak(temp13);
}
if(!F_Structures_need_q_.Contains(temp14))
{//L465:[3.19^AL1_to_CPP.tmp]
F_Structures_need_q_.Add_obj_weak(temp14);
}
}
}
//L475:[3.14^AL1_to_CPP.tmp]
F_all_enums_.Add_obj_weak(temp13);//468:[3.14^AL1_to_CPP.tmp]
//L478:[3.15^AL1_to_CPP.tmp]
int temp28=((C_Type)temp13.Obj).F_Items.Count;
for(int cou22=0;cou22<temp28;++cou22){//L480:[3.17^AL1_to_CPP.tmp]
temp15=((C_Type)temp13.Obj).F_Items[cou22].Obj.Assign_hard(temp15);
if(F_all_enum_items.Contains(temp15))
{//L481:[3.18^AL1_to_CPP.tmp]
}
else
{//L482:[3.18^AL1_to_CPP.tmp]
// The item is compared before it joins F_all_enum_items, so it is never matched against itself.
M_mark_surnamed(temp15,F_all_enum_items);
//L508:[3.19^AL1_to_CPP.tmp]
F_all_enum_items.Add_obj_hard(temp15);
}
}
//L513:[3.15^AL1_to_CPP.tmp]
int temp29=((C_Type)temp13.Obj).F_Field.Count;
for(int cou23=0;cou23<temp29;++cou23){//L515:[3.17^AL1_to_CPP.tmp]
temp16=((C_Type)temp13.Obj).F_Field[cou23].Obj.Assign_hard(temp16);
if(F_all_structure_fields.Contains(temp16))
{//L516:[3.18^AL1_to_CPP.tmp]
}
else
{//L517:[3.18^AL1_to_CPP.tmp]
// Every field not seen before goes into a need list whether or not its names clash. Fields of an
// ENUM type go to F_Enum_items_need_q and all others to F_Structure_fields_need_q; clashes with
// earlier fields are then marked too.
if(((C_Type)temp13.Obj).F_Kind==C_Type.E_kind_type.ENUM)
{//L519:[3.20^AL1_to_CPP.tmp]
if(!F_Enum_items_need_q.Contains(temp16))
{//L520:[3.21^AL1_to_CPP.tmp]
F_Enum_items_need_q.Add_obj_hard(temp16);
}
}
else
{//L523:[3.20^AL1_to_CPP.tmp]
if(!F_Structure_fields_need_q.Contains(temp16))
{//L524:[3.21^AL1_to_CPP.tmp]
F_Structure_fields_need_q.Add_obj_hard(temp16);
}
}
M_mark_surnamed(temp16,F_all_structure_fields);
//L548:[3.19^AL1_to_CPP.tmp]
F_all_structure_fields.Add_obj_hard(temp16);
}
}
}
}
}catch(System.OutOfMemoryException e_){AL4.AL4_system.Any_exception(e_);if(AL4.AL4_system.Recursion_counter>1)throw;return ;
//L561:[3.10.8^AL1_to_CPP.tmp]
}
}finally {
//L563:[3.10^AL1_to_CPP.tmp]
temp13.Ref_dec_hard();//L563:[3.10^AL1_to_CPP.tmp]
temp14.Ref_dec_hard();//L563:[3.10^AL1_to_CPP.tmp]
temp15.Ref_dec_hard();//L563:[3.10^AL1_to_CPP.tmp]
temp16.Ref_dec_hard();}
}
} // M_mark_surnamed_enums

/// <summary>
/// Compares X_It with each element of X_All, and on a shared name puts both into one need list.
/// </summary>
public virtual void M_mark_surnamed(Ref_obj X_It, DynAObj X_All)
{//L568:[3.2^AL1_to_CPP.tmp]
if (CNT_M_mark_surnamed++==0){}{//L567:[3.2^AL1_to_CPP.tmp]
Ref_obj temp17=C_Var.NoneObj_C_Var.hard_link;
try{try{//L577:[3.9^AL1_to_CPP.tmp]
int temp30=X_All.Count;
for(int cou24=0;cou24<temp30;++cou24){//L579:[3.10^AL1_to_CPP.tmp]
temp17=X_All[cou24].Obj.Assign_hard(temp17);
if(M_surnamed(((C_Var)X_It.Obj).F_Names,((C_Var)temp17.Obj).F_Names))
{//L580:[3.12.12^AL1_to_CPP.tmp]
// Only the first name of the X_All element decides the list: "'" selects F_Enum_items_need_q,
// anything else selects F_Structure_fields_need_q.
if(((C_Var)temp17.Obj).F_Names[0].Equals("\'"))
{//L581:[3.16^AL1_to_CPP.tmp]
if(!F_Enum_items_need_q.Contains(temp17))
{//L582:[3.18^AL1_to_CPP.tmp]
F_Enum_items_need_q.Add_obj_hard(temp17);
}
if(!F_Enum_items_need_q.Contains(X_It))
{//L585:[3.18^AL1_to_CPP.tmp]
F_Enum_items_need_q.Add_obj_hard(X_It);
}
}
else
{//L587:[3.16^AL1_to_CPP.tmp]
if(!F_Structure_fields_need_q.Contains(temp17))
{//L588:[3.18^AL1_to_CPP.tmp]
F_Structure_fields_need_q.Add_obj_hard(temp17);
}
if(!F_Structure_fields_need_q.Contains(X_It))
{//L591:[3.18^AL1_to_CPP.tmp]
F_Structure_fields_need_q.Add_obj_hard(X_It);
}
}
}
}
}catch(System.OutOfMemoryException e_){AL4.AL4_system.Any_exception(e_);if(AL4.AL4_system.Recursion_counter>1)throw;return ;
//L598:[3.9.8^AL1_to_CPP.tmp]
}
}finally {
//L600:[3.9^AL1_to_CPP.tmp]
temp17.Ref_dec_hard();}
}
} // M_mark_surnamed

/// <summary>
/// Returns true as soon as any name of X_X also appears in X_Y, and false for an empty X_X. For
/// {"a","b"} and {"b","c"} it stops at "b" and returns true.
/// </summary>
public static Boolean M_surnamed(DynAStr X_X, DynAStr X_Y)
{//L606:[2.2^AL1_to_CPP.tmp]
if (CNT_M_surnamed++==0){}{//L605:[2.2^AL1_to_CPP.tmp]
Boolean temp18=false;
String temp19="";
//L608:[3.2.3^AL1_to_CPP.tmp]
int temp31=X_X.Count;
for(int cou25=0;cou25<temp31;++cou25){//L610:[3.4^AL1_to_CPP.tmp]
temp19=X_X[cou25];
//L611:[3.5^AL1_to_CPP.tmp]
if(X_Y.Contains(temp19))
{//L613:[3.7^AL1_to_CPP.tmp]
temp18=true;
return temp18;
//L615:[3.7^AL1_to_CPP.tmp]
}
}
return temp18;
}
} // M_surnamed

/// <summary>
/// Call counters, each incremented on entry to the method of the same name.
/// </summary>
private static Int32 CNT_M_calculate_1_const;//137
private static Int32 CNT_M_Check_surnamed_enums;//143
private static Int32 CNT_M_mark_surnamed_enums;//145
private static Int32 CNT_M_mark_surnamed;//150
private static Int32 CNT_M_surnamed;//152



} // C_Type

} // AL4_project
