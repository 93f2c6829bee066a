/*
 * Builds the call-expression node for a call to function X_F on receiver X_Obj while the parser
 * X_Parse sits just after the function name, and returns it. It first checks the callee against
 * the current function and class taken from the compiler, and reports debug, static, abandoned and
 * uncooked problems. It then trims the current function's waiting list and records weak or
 * parameter arrays being passed. Next it creates Result_expr, parses the bracketed argument list,
 * and checks, rewrites or wraps each argument before adding it to F_Items_. For modifier 13
 * callees it finally appends a hidden per-class cache field as an extra by-reference argument.
 * Parser position and several compiler flags are changed for a while and always restored in
 * finally blocks.
 */
using System;
namespace AL4_project
{
public partial class C_Expr:AL4.AL4_object{
public static AL4.Ref_obj M_Operation_call_fun(AL4.Ref_obj X_F,AL4.Ref_obj X_Obj,AL4.Ref_obj X_Parse){
// Counts calls to this method; nothing here reads the counter.
CNT_M_Operation_call_fun=CNT_M_Operation_call_fun+1;
AL4.Ref_obj Result_expr=NoneObj_C_Expr.hard_link;
AL4.Ref_obj TC=C_Fun.NoneObj_C_Fun.hard_link;
AL4.Ref_obj cur_t=C_Type.NoneObj_C_Type.hard_link;
string N="";
int wait_i=0;
 int TEMP_774;
int i=0;
AL4.Ref_obj Par_v=NoneObj_C_Expr.hard_link;
string LC="";
string RC="";
AL4.DynAInt par_ps=new AL4.DynAInt();
bool LOUD_wait=false;
int noisy_pars=0;
AL4.Ref_obj V=C_Var.NoneObj_C_Var.hard_link;
int ps=0;
bool named=false;
string nm="";
AL4.Ref_obj Par_e=NoneObj_C_Expr.hard_link;
int par_nr=0;
bool E1=false;
bool E2=false;
bool E3=false;
bool E5=false;
AL4.Ref_obj L_e=C_Var.NoneObj_C_Var.hard_link;
AL4.Ref_obj L_a=C_Assign.NoneObj_C_Assign.hard_link;
bool expr_ok1_6=false;
AL4.Ref_obj L_E=NoneObj_C_Expr.hard_link;
AL4.Ref_obj L_v=C_Var.NoneObj_C_Var.hard_link;
AL4.Ref_obj This_e=NoneObj_C_Expr.hard_link;
 try{
 // TC and cur_t hold hard references to the current function and class for the whole call; the
 // outer finally releases them.
 TC=((C_Compiler)M_comp(X_Parse).Obj).F_Current_fun.Obj.Assign_hard(TC);
cur_t=((C_Compiler)M_comp(X_Parse).Obj).F_Current_class.Obj.Assign_hard(cur_t);
((C_Fun)X_F.Obj).M_Warn_about_deprecated();
((C_Fun)X_F.Obj.write).F_Count_ref=((C_Fun)X_F.Obj).F_Count_ref+(1);
// A callee with modifier 20 may only be called while compiling debug code or from a function that
// itself has modifier 20; otherwise this is an error.
if((((C_Fun)X_F.Obj).F_Modifiers[(20)])&&(!(((C_Fun)TC.Obj).F_Compiling_debug))&&(!(((C_Fun)((C_Compiler)M_comp(X_Parse).Obj).F_Current_fun.Obj).F_Modifiers[(20)])))
((C_Parser)X_Parse.Obj).M_Err((@"Calling DEBUG function from not a DEBUG block or DEBUG function: "+((C_Fun)X_F.Obj).F_Names[(0)]));
else{
}
// Calling a function that has stored parameters is rejected from a function with modifier 3, and
// in every case it marks the current function as using THIS.
if(!(AL4.AL4_system.Is_none(((C_Fun)X_F.Obj).F_Stored_param))){
if(((C_Fun)((C_Compiler)((C_Parser)X_Parse.Obj).M_Compiler().Obj).F_Current_fun.Obj).F_Modifiers[(3)])
((C_Parser)X_Parse.Obj).M_Err(@"Calling method with stored parameters from a static function");
((C_Fun)((C_Compiler)((C_Parser)X_Parse.Obj).M_Compiler().Obj.write).F_Current_fun.Obj.write).F_This_used=(true);
}
else{
}
// When F_Deprecate is set and modifier 16 is present, a text containing a space is shown as a
// reason, and a single word is shown as the name to use instead.
if(!((((C_Fun)X_F.Obj).F_Deprecate.Equals(@"")))&&(((C_Fun)X_F.Obj).F_Modifiers[(16)])){
 N=(@"Function "+((C_Fun)X_F.Obj).M_Whole_name());
if(((C_Fun)X_F.Obj).F_Modifiers[(16)])
{
if(((C_Fun)X_F.Obj).F_Deprecate.Contains(@" "))
((C_Parser)X_Parse.Obj).M_Err((N+(@" is abandoned: "+((C_Fun)X_F.Obj).F_Deprecate)));
else
((C_Parser)X_Parse.Obj).M_Err((N+(@" is abandoned, use instead: "+((C_Fun)X_F.Obj).F_Deprecate)));
}
else{
}
}
else{
}
if((!(((C_Fun)((C_Compiler)M_comp(X_Parse).Obj).F_Current_fun.Obj).F_Modifiers[(7)]))&&(!((X_F==((C_Fun)((C_Compiler)M_comp(X_Parse).Obj).F_Current_fun.Obj).F_Ancestor_)))&&(((C_Fun)X_F.Obj).F_Modifiers[(7)])&&(!((((C_Compiler)M_comp(X_Parse).Obj).F_Current_class==((C_Fun)X_F.Obj).M_Class())))&&(((C_Fun)X_F.Obj).M_Is_public())&&(!(((C_Fun)((C_Compiler)M_comp(X_Parse).Obj).F_Current_fun.Obj).F_Modifiers[(8)]))&&(!(((C_Fun)X_F.Obj).M_Is_public())))
((C_Parser)X_Parse.Obj).M_Warn(((@"Calling non-public function which is for CALLBACK only not from the class itself: "+((C_Fun)X_F.Obj).M_Whole_name())));
else{
}
// Only a warning, so compilation goes on.
if(((C_Fun)X_F.Obj).F_Modifiers[(9)])
((C_Parser)X_Parse.Obj).M_Warn(@"Calling function "+((C_Fun)X_F.Obj).M_Whole_name()+@" which seems is not yet ready (UNCOOKED)");
else{
}
// Removes from TC's waiting list the run of entries that contains X_F, bounded by none entries.
// Example: [A, none, B, X_F, C, none, D] with X_F at 3: the forward scan finds none at 5, so
// wait_i becomes 4. The backward loop then deletes 4, 3 and 2 and stops at the none at 1, leaving
// [A, none, none, D].
if(((C_Fun)TC.Obj).F_Waiting_.Contains(X_F)){
 wait_i=((C_Fun)TC.Obj).F_Waiting_.IndexOf(X_F);
 TEMP_774=wait_i+(1);
 int TO_774=((C_Fun)TC.Obj).F_Waiting_.Count;
 i=TEMP_774;
for(;!(((i)>(TO_774)));++i){
if(AL4.AL4_system.Is_none(((C_Fun)TC.Obj).F_Waiting_[i])){
 wait_i=i-(1);
break;
}
else{
}
}
int TEMP_808=wait_i;
int TO_808=0;
 i=TEMP_808;
// Deletion runs from high to low index, so the shift caused by each Delete never touches entries
// still to be visited; F_Lines_waiting is kept index-parallel.
for(;!(((i)<(TO_808)));--i){
if(!(AL4.AL4_system.Is_none(((C_Fun)TC.Obj).F_Waiting_[i]))){
if((i>=(0))&&(i<((C_Fun)TC.Obj).F_Waiting_.Count))((C_Fun)TC.Obj).F_Waiting_.Delete(i);;
if((i>=(0))&&(i<((C_Fun)TC.Obj).F_Lines_waiting.Count))((C_Fun)TC.Obj).F_Lines_waiting.Delete(i);;
}
else{
break;
}
}
}
else{
}
((C_Fun)TC.Obj).M_Call_method_wait(X_F);
// A parameter array used as the receiver is recorded as passed to X_F at position 0, because the
// receiver binds to the first parameter.
if(((((C_Var)((C_Expr)X_Obj.Obj).F_Var_arg.Obj).F_Is_param)&&(((C_Var)((C_Fun)X_F.Obj).F_Param[(0)].Obj).F_Is_array)))
{
((C_Var)((C_Expr)X_Obj.Obj.write).F_Var_arg.Obj.write).F_Passed_to_other_.Add_obj_weak(X_F);
((C_Var)((C_Expr)X_Obj.Obj.write).F_Var_arg.Obj.write).F_Passed_as_param.Add((0));
}
else{
}
// Weak array receivers are logged on the current function with the parser line, the variable, the
// callee and parameter position 0.
if((((C_Var)((C_Expr)X_Obj.Obj).F_Var_arg.Obj).F_Is_array)&&(((C_Var)((C_Expr)X_Obj.Obj).F_Var_arg.Obj).M_Is_weak()))
{
((C_Fun)TC.Obj.write).F_Passing_arrays.Add(((C_Parser)X_Parse.Obj).F_Line);
((C_Fun)TC.Obj.write).F_Weak_arrays_passing.Add_obj_hard(((C_Expr)X_Obj.Obj).F_Var_arg);
((C_Fun)TC.Obj.write).F_Passing_to_function_.Add_obj_weak(X_F);
((C_Fun)TC.Obj.write).F_Passing_as_param.Add((0));
}
else{
}
((C_Fun)TC.Obj.write).F_Last_fun_=X_F.Obj.Assign_weak(((C_Fun)TC.Obj.write).F_Last_fun_);
// The New, Assign_hard, Ref_dec_hard sequence is used for every fresh node in this method;
// Result_expr is the only hard local left out of the final release because it is returned.
Result_expr=New().Obj.Assign_hard(Result_expr);
Result_expr.Ref_dec_hard();
((C_Expr)Result_expr.Obj.write).F_Operation=(2);
((C_Expr)Result_expr.Obj.write).F_Fun_=X_F.Obj.Assign_weak(((C_Expr)Result_expr.Obj.write).F_Fun_);
((C_Expr)Result_expr.Obj.write).F_This_=X_Obj.Obj.Assign_weak(((C_Expr)Result_expr.Obj.write).F_This_);
((C_Expr)Result_expr.Obj.write).F_At_line=((C_Parser)X_Parse.Obj).F_Line;
((C_Expr)Result_expr.Obj.write).F_At_pos=((C_Parser)X_Parse.Obj).F_Pos;
((C_Fun)TC.Obj).F_All_expr.Add_obj_hard(Result_expr);
// System functions get operation 4 instead of 2.
if(((C_Fun)X_F.Obj).F_Is_system)
((C_Expr)Result_expr.Obj.write).F_Operation=(4);
else{
}
// A receiver written as THIS is replaced by a new operation-5 node on the compiler's THIS
// variable, typed with the current function's class.
if(((C_Var)((C_Expr)X_Obj.Obj).F_Var_arg.Obj).F_Names[(0)].Equals(@"THIS"))
{
((C_Expr)Result_expr.Obj.write).F_This_=New().Obj.Assign_weak(((C_Expr)Result_expr.Obj.write).F_This_);
((C_Expr)Result_expr.Obj).F_This_.Obj.Owned_by(Result_expr);
((C_Expr)((C_Expr)Result_expr.Obj.write).F_This_.Obj.write).F_Operation=(5);
((C_Expr)((C_Expr)Result_expr.Obj.write).F_This_.Obj.write).F_Var_arg=((C_Compiler)M_comp(X_Parse).Obj).F_THIS_var.Obj.Assign_hard(((C_Expr)((C_Expr)Result_expr.Obj.write).F_This_.Obj.write).F_Var_arg);
((C_Expr)((C_Expr)Result_expr.Obj.write).F_This_.Obj.write).F_Type_obj_=((C_Fun)((C_Compiler)M_comp(X_Parse).Obj).F_Current_fun.Obj).M_Class().Obj.Assign_weak(((C_Expr)((C_Expr)Result_expr.Obj.write).F_This_.Obj.write).F_Type_obj_);
}
else{
}
// For a callee with modifier 3 the receiver is not kept as F_This_ but becomes the first argument.
// That is why the parameter loop below starts at F_Items_.Count, which is 1 here.
if(!(AL4.AL4_system.Is_none(X_Obj))&&(((C_Fun)X_F.Obj).F_Modifiers[(3)]))
{
((C_Expr)Result_expr.Obj.write).F_This_=NoneObj_C_Expr.hard_link.Obj.Assign_weak(((C_Expr)Result_expr.Obj.write).F_This_);
((C_Expr)Result_expr.Obj.write).F_Items_.Add_obj_weak(X_Obj);
((C_Expr)X_Obj.Obj.write).F_Is_param=(true);
// The error is reported but the code goes on, so F_Param[0] below assumes at least one parameter.
if((((C_Fun)X_F.Obj).F_Param.Count)==((0)))
((C_Parser)X_Parse.Obj).M_Err((@"Function "+((C_Fun)X_F.Obj).M_Whole_name())+@" has no parameters");
else{
}
Par_v=New().Obj.Assign_hard(Par_v);
Par_v.Ref_dec_hard();
((C_Expr)Par_v.Obj.write).F_Operation=(5);
((C_Expr)Par_v.Obj.write).F_Var_arg=((C_Fun)X_F.Obj).F_Param[(0)].Obj.Assign_hard(((C_Expr)Par_v.Obj.write).F_Var_arg);
// The receiver is checked against the first parameter's type only when the callee has no
// overloads.
if((((C_Fun)X_F.Obj).F_Overloaded_.Count)==((0)))
((C_Fun)TC.Obj).M_Assign_check_compat(Par_v,X_Obj);
else{
}
}
else{
}
// Arguments are parsed only while declared parameters outnumber the items already present;
// otherwise the else branch handles an optional empty pair of brackets.
if((((C_Fun)X_F.Obj).F_Param.Count)>(((C_Expr)Result_expr.Obj).F_Items_.Count))
{
// A callee named "." takes its arguments in square brackets and every other callee takes them in
// parentheses; RC is the closer expected after the list.
if(((C_Fun)X_F.Obj).F_Names[(0)].Equals(@"."))
{
 LC=(@"[");
 RC=(@"]");
}
else{
 LC=(@"(");
 RC=(@")");
}
((C_Parser)X_Parse.Obj).M_Wait_det(LC,((@"function has parameters: "+((C_Fun)X_F.Obj).M_Whole_name())+@"("+M_param_types(X_F))+@")");
par_ps.Clear();
 LOUD_wait=(false);
noisy_pars=(0);
 TEMP_774=((C_Expr)Result_expr.Obj).F_Items_.Count;
 int TO_774=((C_Fun)X_F.Obj).F_Param.Count-((1));
 i=TEMP_774;
// From the fourth argument parsed in this call onward, named form is required unless the callee
// has modifier 2. Example: with five parameters, arguments 0 to 2 may be positional and 3 and 4
// must be "Name = expr". Once one argument is named, LOUD_wait stays true for the rest.
for(;!(((i)>(TO_774)));++i){
noisy_pars=noisy_pars+(1);
if(((((noisy_pars)>((3)))&&(!(((C_Fun)X_F.Obj).F_Modifiers[(2)])))))
LOUD_wait=(true);
else{
}
V=((C_Fun)X_F.Obj).F_Param[i].Obj.Assign_hard(V);
// Pads par_ps with the current position until it has i+1 entries, so par_ps[i] is where argument i
// starts; it is used in error positions and by M_check_actual_parameters.
while(true)
{
if(!(((par_ps.Count)<((i)+(1)))))break;
par_ps.Add(((C_Parser)X_Parse.Obj).F_Pos);
}
// Looks ahead for "identifier =" but not "==". The finally restores the position because M_Ident
// consumes input even when the test fails.
int TEMP_744=((C_Parser)X_Parse.Obj).F_Pos;
try
{
 named=(false);
if((((C_Parser)X_Parse.Obj).M_Next_is_letter())&&(!(((C_Parser)X_Parse.Obj).M_Ident().Equals(@"")))&&(!(((C_Parser)X_Parse.Obj).M_Next_symbol(@"==")))&&(((C_Parser)X_Parse.Obj).M_Next_symbol(@"=")))
{
 named=(true);
 LOUD_wait=(true);
}
else{
}
}
finally{
((C_Parser)X_Parse.Obj.write).F_Pos=(TEMP_744);}
if((LOUD_wait)&&(!(named)))
((C_Parser)X_Parse.Obj).M_Err(@"Parameter should be passed in form Name = expression: "+((C_Parser)X_Parse.Obj).M_Next20()+@" (parameter is: "+((C_Var)((C_Fun)X_F.Obj).F_Param[i].Obj).F_Names[(0)]+@")");
else{
}
// The name is read again for real this time, followed by the "=".
if(named){
 nm=((C_Parser)X_Parse.Obj).M_Ident();
((C_Parser)X_Parse.Obj).M_Wait(@"=");
}
else{
}
// Lowered names must exist before F_Names_low is searched below.
if(((C_Parser)X_Parse.Obj).F_Case_insensitive)
((C_Var)V.Obj).M_Provide_names_lowered();
else{
}
// A named argument must match one of the parameter's names, compared case by case according to the
// parser setting. The error is reported at the argument's start and the position is then restored.
if((named)&&(((!(((C_Parser)X_Parse.Obj).F_Case_insensitive))&&(!(((C_Var)V.Obj).F_Names.Contains(nm))))||((((C_Parser)X_Parse.Obj).F_Case_insensitive)&&(!(((C_Var)V.Obj).F_Names_low.Contains(C_String_functions.M_Lower(nm)))))))
{
 TEMP_744=((C_Parser)X_Parse.Obj).F_Pos;
try
{
((C_Parser)X_Parse.Obj.write).F_Pos=(par_ps[((par_ps.Count)-((1)))]);
((C_Parser)X_Parse.Obj).M_Err(@"Waiting parameter: "+((C_Var)V.Obj).F_Names[(0)]+@", but found: "+((C_Parser)X_Parse.Obj).M_Next20());
}
finally{
((C_Parser)X_Parse.Obj.write).F_Pos=(TEMP_744);}
}
else{
}
 // ps marks where the argument expression starts, for the type error further down.
 ps=((C_Parser)X_Parse.Obj).F_Pos;
 // While an argument is parsed, the current function is not on a left side and the parser's
 // parameter depth is one higher; both values are restored even if parsing throws.
 bool Left_side_0=(((C_Fun)((C_Compiler)M_comp(X_Parse).Obj).F_Current_fun.Obj).F_Left_side);
try
{
((C_Fun)((C_Compiler)M_comp(X_Parse).Obj.write).F_Current_fun.Obj.write).F_Left_side=(false);
 int Recognizing_0=(((C_Parser)X_Parse.Obj).F_Recognizing_param);
try
{
((C_Parser)X_Parse.Obj.write).F_Recognizing_param=(((C_Parser)X_Parse.Obj).F_Recognizing_param)+(1);
// For a parameter whose type kind is 4, that type is installed as the compiler's
// F_Enumeration_wait during recognition, then the previous value is put back.
if(((C_Type)((C_Var)V.Obj).F_Type_.Obj).F_Kind==(4))
{
 AL4.Ref_obj Enumeration_0=(((C_Compiler)M_comp(X_Parse).Obj).F_Enumeration_wait);
try
{
((C_Compiler)M_comp(X_Parse).Obj.write).F_Enumeration_wait=((C_Var)V.Obj).F_Type_.Obj.Assign_hard(((C_Compiler)M_comp(X_Parse).Obj.write).F_Enumeration_wait);
Par_e=M_Recognize(X_Parse).Obj.Assign_hard(Par_e);
((C_Fun)TC.Obj).F_All_expr.Add_obj_hard(Par_e);
}
finally{
((C_Compiler)M_comp(X_Parse).Obj.write).F_Enumeration_wait=Enumeration_0.Obj.Assign_hard(((C_Compiler)M_comp(X_Parse).Obj).F_Enumeration_wait);}
}
else
{
Par_e=M_Recognize(X_Parse).Obj.Assign_hard(Par_e);
((C_Fun)TC.Obj).F_All_expr.Add_obj_hard(Par_e);
}
((C_Expr)Par_e.Obj.write).F_Is_param=(true);
}
finally{
((C_Parser)X_Parse.Obj.write).F_Recognizing_param=Recognizing_0;}
}
finally{
((C_Fun)((C_Compiler)M_comp(X_Parse).Obj.write).F_Current_fun.Obj.write).F_Left_side=Left_side_0;}
 // Differing types are accepted when the parameter kind is 5, when kind 2 receives kind 1 or 6, or
 // when kind 1 receives kind 6; anything else is an error shown from the argument's start.
 par_nr=((C_Type)((C_Expr)Par_e.Obj).M_Type_expr().Obj).F_Kind;
if((!(AL4.AL4_system.Is_none(((C_Var)((C_Fun)X_F.Obj).F_Param[i].Obj).F_Type_)))&&(!((((C_Var)((C_Fun)X_F.Obj).F_Param[i].Obj).F_Type_==((C_Expr)Par_e.Obj).M_Type_expr())))){
if((((C_Type)((C_Var)((C_Fun)X_F.Obj).F_Param[i].Obj).F_Type_.Obj).F_Kind!=(5))&&(!(((((C_Type)((C_Var)((C_Fun)X_F.Obj).F_Param[i].Obj).F_Type_.Obj).F_Kind==(2))&&(new AL4.FixAInt(new int[]{(1),(6)}).Contains(par_nr)))||((((C_Type)((C_Var)((C_Fun)X_F.Obj).F_Param[i].Obj).F_Type_.Obj).F_Kind==(1))&&(par_nr==(6))))))
{
 int Pos_0=(((C_Parser)X_Parse.Obj).F_Pos);
try
{
((C_Parser)X_Parse.Obj.write).F_Pos=(ps);
((C_Parser)X_Parse.Obj).M_Err(@"Incompatible parameter type: "+((C_Parser)X_Parse.Obj).M_Next20());
}
finally{
((C_Parser)X_Parse.Obj.write).F_Pos=(Pos_0);}
}
else{
}
}
else{
}
 // A parameter array passed on is recorded on its variable, with the callee and position i.
 E1=((C_Var)((C_Expr)Par_e.Obj).F_Var_arg.Obj).F_Is_param;
 E1=(E1)&&(((C_Expr)Par_e.Obj).M_Is_array());
if(E1)
{
((C_Var)((C_Expr)Par_e.Obj.write).F_Var_arg.Obj.write).F_Passed_to_other_.Add_obj_weak(X_F);
((C_Var)((C_Expr)Par_e.Obj.write).F_Var_arg.Obj.write).F_Passed_as_param.Add(i);
}
else{
}
 E2=((C_Var)((C_Expr)Par_e.Obj).F_Var_arg.Obj).F_Is_array;
 E2=(E2)&&(((C_Var)((C_Expr)Par_e.Obj).F_Var_arg.Obj).M_Is_weak());
if(E2)
{
((C_Fun)TC.Obj.write).F_Passing_arrays.Add(((C_Parser)X_Parse.Obj).F_Line);
((C_Fun)TC.Obj.write).F_Weak_arrays_passing.Add_obj_hard(((C_Expr)Par_e.Obj).F_Var_arg);
((C_Fun)TC.Obj.write).F_Passing_to_function_.Add_obj_weak(X_F);
((C_Fun)TC.Obj.write).F_Passing_as_param.Add(i);
}
else{
}
 // A read-only array (modifier 0) may be passed only from a class that descends from its declaring
 // type or is listed in that type's F_Friends.
 E3=((C_Var)((C_Expr)Par_e.Obj).F_Var_arg.Obj).F_Is_array;
 E3=(E3)&&(((C_Var)((C_Expr)Par_e.Obj).F_Var_arg.Obj).F_Modifier[(0)]);
 E3=(E3)&&(!(((C_Type)cur_t.Obj).M_Is_descend(((C_Var)((C_Expr)Par_e.Obj).F_Var_arg.Obj).F_In_type_,M_comp(X_Parse))));
 E3=(E3)&&(!(((C_Type)((C_Var)((C_Expr)Par_e.Obj).F_Var_arg.Obj).F_In_type_.Obj).F_Friends.Contains(((C_Type)cur_t.Obj).F_Names[(0)])));
if(E3)
((C_Parser)X_Parse.Obj).M_Err((@"Passing read only array as a parameter"));
else{
}
// Fixed arrays whose size text begins with "{" cannot be passed.
if((((C_Expr)Par_e.Obj).M_Is_fixed())&&(AL4.AL4_system.Single_symbol(((C_Var)((C_Expr)Par_e.Obj).F_Var_arg.Obj).F_Size_n,(0)).Equals(@"{")))
((C_Parser)X_Parse.Obj).M_Err((@"Passing fixed array which size is based on ENUMERATION"));
else{
}
if((((C_Expr)Par_e.Obj).M_Is_array())&&(!(((C_Var)V.Obj).F_Is_array)))
((C_Parser)X_Parse.Obj).M_Err(@"Passing an array in place of a scalar parameter ("+AL4.AL4_system.Str(i)+@": "+((C_Var)((C_Fun)X_F.Obj).F_Param[i].Obj).M_Whole_name()+@")");
else{
}
if(((((((C_Expr)Par_e.Obj).M_Is_array())&&(((C_Var)V.Obj).F_Is_fixed))&&(!(((C_Expr)Par_e.Obj).M_Is_fixed())))&&(!(((C_Fun)X_F.Obj).F_Is_system))))
((C_Parser)X_Parse.Obj).M_Warn(@"Passing a dynamic array in place on a fixed array (forget [x TO y] cutting operation ?)("+AL4.AL4_system.Str(i)+@": "+((C_Var)((C_Fun)X_F.Obj).F_Param[i].Obj).M_Whole_name()+@")");
else{
}
 E5=(!(((C_Expr)Par_e.Obj).M_Is_array()));
 E5=(E5)&&(((C_Var)V.Obj).F_Is_array);
if(E5)
((C_Parser)X_Parse.Obj).M_Err(@"Passing a scalar in place of an array parameter ("+AL4.AL4_system.Str(i)+@": "+((C_Var)((C_Fun)X_F.Obj).F_Param[i].Obj).M_Whole_name()+@")");
else{
}
// Unless the argument has the plain form checked here (Arg2 an operation-11 kind-1 constant 0 and
// Arg3 a star operation), a fixed operation-6 argument with a third operand is first copied into a
// new fixed local "Tempfixed_N". N is the local count at that moment. The copy assignment is
// queued in Result_expr's F_Before_assign_ and the argument becomes a plain reference to that
// local.
if((((C_Expr)Par_e.Obj).M_Is_fixed())&&(((C_Expr)Par_e.Obj).F_Operation==(6))&&(!(AL4.AL4_system.Is_none(((C_Expr)Par_e.Obj).F_Arg3_)))&&((((C_Expr)((C_Expr)Par_e.Obj).F_Arg2_.Obj).F_Operation!=(11))||(((C_Type)((C_Var)((C_Expr)((C_Expr)Par_e.Obj).F_Arg2_.Obj).F_Var_arg.Obj).F_Type_.Obj).F_Kind!=(1))||(((C_Var)((C_Expr)((C_Expr)Par_e.Obj).F_Arg2_.Obj).F_Var_arg.Obj).F_Int_c!=(0))||(!(((C_Expr)((C_Expr)Par_e.Obj).F_Arg3_.Obj).F_Is_star_operation))))
{
 L_e=C_Var.New().Obj.Assign_hard(L_e);
L_e.Ref_dec_hard();
((C_Var)L_e.Obj.write).F_Line=((C_Parser)X_Parse.Obj).F_Line;
((C_Var)L_e.Obj.write).F_Used_for_w=(true);
((C_Var)L_e.Obj.write).F_Count_ref=(1);
((C_Var)L_e.Obj.write).F_Names.Add(@"Tempfixed_"+AL4.AL4_system.Str(((C_Fun)TC.Obj).F_Local_var.Count));
((C_Var)L_e.Obj.write).F_Type_=((C_Expr)Par_e.Obj).M_Type_expr().Obj.Assign_weak(((C_Var)L_e.Obj.write).F_Type_);
((C_Var)L_e.Obj.write).F_Is_array=(true);
((C_Var)L_e.Obj.write).F_Is_fixed=(true);
((C_Var)L_e.Obj).M__Construct();
((C_Fun)TC.Obj).F_Local_var.Add_obj_hard(L_e);
L_a=C_Assign.New().Obj.Assign_hard(L_a);
L_a.Obj.Owned_by(TC);
((C_Assign)L_a.Obj.write).F_Line=((C_Parser)X_Parse.Obj).F_Line;
((C_Assign)L_a.Obj.write).F_Function_=((C_Compiler)M_comp(X_Parse).Obj).F_Current_fun.Obj.Assign_weak(((C_Assign)L_a.Obj.write).F_Function_);
((C_Assign)L_a.Obj.write).F_Level=((C_Fun)((C_Compiler)M_comp(X_Parse).Obj).F_Current_fun.Obj).F_Current_level;
((C_Assign)L_a.Obj.write).F_Dest=New().Obj.Assign_hard(((C_Assign)L_a.Obj.write).F_Dest);
((C_Assign)L_a.Obj).F_Dest.Ref_dec_hard();
((C_Expr)((C_Assign)L_a.Obj.write).F_Dest.Obj.write).F_Operation=(5);
((C_Expr)((C_Assign)L_a.Obj.write).F_Dest.Obj.write).F_Var_arg=L_e.Obj.Assign_hard(((C_Expr)((C_Assign)L_a.Obj.write).F_Dest.Obj.write).F_Var_arg);
((C_Assign)L_a.Obj.write).F_Source=Par_e.Obj.Assign_hard(((C_Assign)L_a.Obj.write).F_Source);
((C_Statement)L_a.Obj).M__Construct();
((C_Expr)Result_expr.Obj.write).F_Before_assign_.Add_obj_weak(L_a);
Par_e=New().Obj.Assign_hard(Par_e);
Par_e.Obj.Owned_by(TC);
((C_Expr)Par_e.Obj.write).F_Operation=(5);
((C_Expr)Par_e.Obj.write).F_Var_arg=L_e.Obj.Assign_hard(((C_Expr)Par_e.Obj.write).F_Var_arg);
}
else{
}
 // A scalar of kind 1 or 6 passed to a kind-2 parameter is wrapped in an operation-12 node typed
 // TYPE_REAL, with the original kept as Arg1.
 expr_ok1_6=(!(((C_Expr)Par_e.Obj).M_Is_array()));
 expr_ok1_6=(expr_ok1_6)&&(new AL4.FixAInt(new int[]{(1),(6)}).Contains(((C_Type)((C_Expr)Par_e.Obj).M_Type_expr().Obj).F_Kind));
 expr_ok1_6=(expr_ok1_6)&&(((C_Type)((C_Var)V.Obj).F_Type_.Obj).F_Kind==(2));
if(expr_ok1_6)
{
 L_E=Par_e.Obj.Assign_hard(L_E);
Par_e=New().Obj.Assign_hard(Par_e);
Par_e.Obj.Owned_by(TC);
((C_Expr)Par_e.Obj.write).F_Operation=(12);
((C_Expr)Par_e.Obj.write).F_Arg1_=L_E.Obj.Assign_weak(((C_Expr)Par_e.Obj.write).F_Arg1_);
((C_Expr)Par_e.Obj.write).F_Type_obj_=((C_Compiler)M_comp(X_Parse).Obj).F_TYPE_REAL.Obj.Assign_weak(((C_Expr)Par_e.Obj.write).F_Type_obj_);
}
else{
}
((C_Expr)Result_expr.Obj.write).F_Items_.Add_obj_weak(Par_e);
// A comma is required between arguments but not after the last one.
if((i)<((((C_Fun)X_F.Obj).F_Param.Count)-((1))))
((C_Parser)X_Parse.Obj).M_Wait_det(@",",@"not enough parameters: "+((C_Fun)X_F.Obj).M_Whole_name());
else{
}
}
// A comma left after the last parameter means too many arguments; modifier 3 only chooses the word
// "function" or "method" in the message.
if(((C_Parser)X_Parse.Obj).M_Next_symbol(@","))
if(((C_Fun)X_F.Obj).F_Modifiers[(3)])
((C_Parser)X_Parse.Obj).M_Err((@"Too many parameters to call function: "+((C_Fun)X_F.Obj).M_Whole_name()));
else
((C_Parser)X_Parse.Obj).M_Err((@"Too many parameters to call method: "+((C_Fun)X_F.Obj).M_Whole_name()));
else{
}
((C_Parser)X_Parse.Obj).M_Wait_det(RC,(@"too many parameters to call function: "+((C_Fun)X_F.Obj).M_Whole_name()));
// Whole-list checks run only after the closer is consumed, using the recorded start positions.
M_check_actual_parameters(Result_expr,X_Parse,par_ps);
if(((C_Fun)X_F.Obj).F_Restricts>((0)))
((C_Fun)X_F.Obj).M_Check_actual_parameters_restrictions(((C_Expr)Result_expr.Obj).F_Items_);
else{
}
}
else{
((C_Parser)X_Parse.Obj).M_Skip_sp();
// Without parameters, a following "()" is consumed. If the result type kind is 3 this is first
// reported as an error, but the brackets are still read.
if(((C_Parser)X_Parse.Obj).M_Next_char().Equals(@"(")){
if(((C_Type)((C_Var)((C_Fun)X_F.Obj).F_Result.Obj).F_Type_.Obj).F_Kind==(3))
((C_Parser)X_Parse.Obj).M_Err((@"Symbol '(' should not follow the function call if the function returns STR result and has no explicit parameters"));
((C_Parser)X_Parse.Obj).M_Wait(@"(");
((C_Parser)X_Parse.Obj).M_Wait(@")");
}
else{
}
}
// For a modifier 13 callee, a hidden INT field "_cache_K" is added to cur_t, where K is the
// class's incremented counter, so the first is _cache_1. It is then passed by reference as an
// extra trailing argument.
if(((C_Fun)X_F.Obj).F_Modifiers[(13)])
{
((C_Fun)TC.Obj.write).F_Calls_stored_fun=(true);
((C_Type)cur_t.Obj.write).F_Cached_parameters=((C_Type)cur_t.Obj).F_Cached_parameters+(1);
L_v=C_Var.New().Obj.Assign_hard(L_v);
L_v.Ref_dec_hard();
((C_Var)L_v.Obj.write).F_Line=((C_Parser)X_Parse.Obj).F_Line;
((C_Var)L_v.Obj.write).F_Is_param=(true);
((C_Var)L_v.Obj.write).F_Is_stored_param=(true);
((C_Var)L_v.Obj.write).F_Names.Add(@"_cache_"+AL4.AL4_system.Str(((C_Type)cur_t.Obj).F_Cached_parameters));
((C_Var)L_v.Obj.write).F_Type_=((C_Compiler)M_comp(X_Parse).Obj).F_TYPE_INT.Obj.Assign_weak(((C_Var)L_v.Obj.write).F_Type_);
((C_Var)L_v.Obj.write).F_In_type_=cur_t.Obj.Assign_weak(((C_Var)L_v.Obj.write).F_In_type_);
((C_Var)L_v.Obj).M__Construct();
((C_Type)cur_t.Obj).F_Field.Add_obj_hard(L_v);
 // N is reused to save the class prefix; the prefix "i" applies only while the final name is
 // generated.
 N=(((C_Type)((C_Fun)TC.Obj).M_Class().Obj).F_Prefix_f);
try
{
((C_Type)((C_Fun)TC.Obj).M_Class().Obj.write).F_Prefix_f=(@"i");
((C_Var)L_v.Obj).M_Set_final_name(((C_Type)((C_Fun)TC.Obj).M_Class().Obj).M_Next_final_name(((C_Var)L_v.Obj).F_Names));
}
finally{
((C_Type)((C_Fun)TC.Obj).M_Class().Obj.write).F_Prefix_f=N;}
// A non-zero F_Stored_initial_value becomes a constant INT initializer for the field; zero leaves
// it with no initializer.
if(((C_Fun)X_F.Obj).F_Stored_initial_value!=((0)))
{
((C_Var)L_v.Obj.write).F_Initial_=New().Obj.Assign_weak(((C_Var)L_v.Obj.write).F_Initial_);
((C_Var)L_v.Obj).F_Initial_.Obj.Owned_by(L_v);
((C_Expr)((C_Var)L_v.Obj.write).F_Initial_.Obj.write).F_Operation=(11);
((C_Expr)((C_Var)L_v.Obj.write).F_Initial_.Obj.write).F_Var_arg=C_Var.New().Obj.Assign_hard(((C_Expr)((C_Var)L_v.Obj.write).F_Initial_.Obj.write).F_Var_arg);
((C_Expr)((C_Var)L_v.Obj).F_Initial_.Obj).F_Var_arg.Ref_dec_hard();
((C_Var)((C_Expr)((C_Var)L_v.Obj.write).F_Initial_.Obj.write).F_Var_arg.Obj.write).F_Line=((C_Parser)X_Parse.Obj).F_Line;
((C_Var)((C_Expr)((C_Var)L_v.Obj.write).F_Initial_.Obj.write).F_Var_arg.Obj.write).F_Is_const=(true);
((C_Var)((C_Expr)((C_Var)L_v.Obj.write).F_Initial_.Obj.write).F_Var_arg.Obj.write).F_Type_=((C_Compiler)M_comp(X_Parse).Obj).F_TYPE_INT.Obj.Assign_weak(((C_Var)((C_Expr)((C_Var)L_v.Obj.write).F_Initial_.Obj.write).F_Var_arg.Obj.write).F_Type_);
((C_Var)((C_Expr)((C_Var)L_v.Obj.write).F_Initial_.Obj.write).F_Var_arg.Obj.write).F_Int_c=((C_Fun)X_F.Obj).F_Stored_initial_value;
((C_Var)((C_Expr)((C_Var)L_v.Obj).F_Initial_.Obj).F_Var_arg.Obj).M__Construct();
}
else{
}
// The field is reached through THIS typed as cur_t, as Arg1 of an operation-7 node.
This_e=New().Obj.Assign_hard(This_e);
This_e.Obj.Owned_by(L_v);
((C_Expr)This_e.Obj.write).F_Operation=(5);
((C_Expr)This_e.Obj.write).F_Var_arg=((C_Compiler)M_comp(X_Parse).Obj).F_THIS_var.Obj.Assign_hard(((C_Expr)This_e.Obj.write).F_Var_arg);
((C_Expr)This_e.Obj.write).F_Type_obj_=cur_t.Obj.Assign_weak(((C_Expr)This_e.Obj.write).F_Type_obj_);
Par_e=New().Obj.Assign_hard(Par_e);
Par_e.Obj.Owned_by(TC);
((C_Expr)Par_e.Obj.write).F_Operation=(7);
((C_Expr)Par_e.Obj.write).F_Var_arg=L_v.Obj.Assign_hard(((C_Expr)Par_e.Obj.write).F_Var_arg);
((C_Expr)Par_e.Obj.write).F_Pass_by_ref=(true);
((C_Expr)Par_e.Obj.write).F_Is_param=(true);
((C_Expr)Par_e.Obj.write).F_Arg1_=This_e.Obj.Assign_weak(((C_Expr)Par_e.Obj.write).F_Arg1_);
((C_Expr)Result_expr.Obj.write).F_Items_.Add_obj_weak(Par_e);
}
else{
}
// On success the caller receives Result_expr with its single remaining hard reference.
return Result_expr;
} catch (System.OutOfMemoryException CX){AL4.AL4_system.Any_exception(CX);
// Out-of-memory is reported, then rethrown inside nested recursion; only the outermost level
// returns the none expression.
if(AL4.AL4_system.Recursion_counter>1)throw;
return NoneObj_C_Expr.hard_link;
} finally{
// Releases every local hard reference, including the nodes replaced during rewriting, on both
// normal and exceptional exit.
TC.Ref_dec_hard();
cur_t.Ref_dec_hard();
Par_v.Ref_dec_hard();
par_ps.Dispose();
V.Ref_dec_hard();
Par_e.Ref_dec_hard();
L_e.Ref_dec_hard();
L_a.Ref_dec_hard();
L_E.Ref_dec_hard();
L_v.Ref_dec_hard();
This_e.Ref_dec_hard();
}
}
}
}
