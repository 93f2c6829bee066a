/*
 * Writes generated C# source lines into the shared output list F_o, each prefixed with the current
 * indentation F_spaces. It covers three jobs: resetting a class's fields, disposing a single
 * variable, and emitting a single statement. Statement emission first writes a marker comment and
 * optional test-coverage code, then hands the statement to a per-kind generator. Each method
 * catches only OutOfMemoryException, reports it, and rethrows when AL4_system.Recursion_counter
 * exceeds 1.
 */
namespace AL4_project {
using AL4;
public partial class C_Generator: AL4_object{
public virtual void M_gen_unref_class_field_objects(Ref_obj X_Class){
if(++CNT_M_gen_unref_class_field_objects == 0){};
// V_v begins holding the none object; each Assign_hard swaps in the next field, and the finally
// block releases whichever link is held last.
Ref_obj V_v = C_Var.NoneObj_C_Var.hard_link;
try{try{
// The field count is read once, before the loop starts.
for(int V_n = ((C_Type)X_Class.Obj).F_Field.Count,
 V_m = 0; V_m < V_n; V_m++){
V_v = ((C_Type)X_Class.Obj).F_Field[V_m].Obj.Assign_hard(V_v);
// The branches are tested in order and the first match wins. Non-fixed arrays and arrays with
// element kind 5 or 7 are cleared. Fields matching no branch get no line.
if(((C_Var)V_v.Obj).F_Is_array && !((C_Var)V_v.Obj).F_Is_fixed){
F_o.Add(F_spaces + "    THIS." + ((C_Var)V_v.Obj).M_Final_name() + ".Clear();");
}
else{if( ((C_Var)V_v.Obj).F_Is_array && new FixAInt(new int[]{5, 7}).Contains(((C_Type)((C_Var)V_v.Obj).F_Type_.Obj).F_Kind))  {
F_o.Add(F_spaces + "    THIS." + ((C_Var)V_v.Obj).M_Final_name() + ".Clear();");
}
else{if(new FixAInt(new int[]{5, 7}).Contains(((C_Type)((C_Var)V_v.Obj).F_Type_.Obj).F_Kind) && ((C_Var)V_v.Obj).M_Is_weak() ){
// Weak fields of kind 5 or 7 are reset to their type's NoneObj through Object_assign_weak rather
// than the hard assignment below.
F_o.Add(F_spaces + "    AL4_object.Object_assign_weak(ref THIS." + ((C_Var)V_v.Obj).M_Final_name() + ", " + ((C_Type)((C_Var)V_v.Obj).F_Type_.Obj).F_Final_name + ".NoneObj_" + ((C_Type)((C_Var)V_v.Obj).F_Type_.Obj).F_Final_name + ");");
}
else{if(((C_Type)((C_Var)V_v.Obj).F_Type_.Obj).F_Kind == C_Type.E_kind_type.CLASS){
F_o.Add(F_spaces + "    AL4_object.Object_assign_hard(ref THIS." + ((C_Var)V_v.Obj).M_Final_name() + ", " + ((C_Type)((C_Var)V_v.Obj).F_Type_.Obj).F_Final_name + ".NoneObj_" + ((C_Type)((C_Var)V_v.Obj).F_Type_.Obj).F_Final_name + ");");
}
else{if(((C_Type)((C_Var)V_v.Obj).F_Type_.Obj).F_Kind == C_Type.E_kind_type.STRUCTURE){
// A structure's none object is qualified by its enclosing class, for example
// Outer.Inner.NoneObj_Inner.
F_o.Add(F_spaces + "    AL4_object.Object_assign_hard(ref THIS." + ((C_Var)V_v.Obj).M_Final_name() + ", " + ((C_Type)((C_Type)((C_Var)V_v.Obj).F_Type_.Obj).F_In_class_.Obj).F_Final_name + "." + ((C_Type)((C_Var)V_v.Obj).F_Type_.Obj).F_Final_name + ".NoneObj_" + ((C_Type)((C_Var)V_v.Obj).F_Type_.Obj).F_Final_name + ");");
}}}}}}
}//try
catch(System.OutOfMemoryException E_Any){AL4_system.Any_exception(E_Any); if(AL4_system.Recursion_counter > 1)throw;}
}
finally{V_v.Ref_dec_hard();}//try
}
public virtual void M_gen_dispose_var(Ref_obj X_V){
if(++CNT_M_gen_dispose_var == 0){};
try{try{
if(((C_Var)X_V.Obj).F_Is_array){
// An array with no final name takes the last entry of F_Names before its Clear line is written.
if(((C_Var)X_V.Obj).M_Final_name().Equals("")){
((C_Var)X_V.Obj).M_Set_final_name(((C_Var)X_V.Obj).F_Names[((C_Var)X_V.Obj).F_Names.Count - 1]);
}
F_o.Add(F_spaces + ((C_Var)X_V.Obj).M_Final_name() + ".Clear();");
return;
}
// Non-array variables of kind 5 or 7 get a Ref_dec_hard line; any other variable produces no
// output.
if(new FixAInt(new int[]{5, 7}).Contains(((C_Type)((C_Var)X_V.Obj).F_Type_.Obj).F_Kind)){
F_o.Add(F_spaces + ((C_Var)X_V.Obj).M_Final_name() + ".Ref_dec_hard();");
return;
}
}//try
catch(System.OutOfMemoryException E_Any){AL4_system.Any_exception(E_Any); if(AL4_system.Recursion_counter > 1)throw;}
}
finally{}
}
public virtual void M_statement_gen(Ref_obj X_St){
if(++CNT_M_statement_gen == 0){};
int V_j = 0;
string V_jmptlock = "";
string V_ctl = "";
string V_sassign = "";
string V_sappend = "";
try{try{
// F_close_br is reset for each statement.
F_close_br = false;
// The marker shows F_Line + 1, so an F_Line of 9 appears as "Line:10".
F_o.Add(F_spaces + "// stmt: " + AL4_system.Str(((C_Statement)X_St.Obj).F_Total_stmt) + " (Line:" + AL4_system.Str(((C_Statement)X_St.Obj).F_Line + 1) + ")");
if(!((C_Statement)X_St.Obj).F_Inline_index.Equals("")){
F_o[F_o.Count - 1] = F_o[F_o.Count - 1] + " INLINE: " + ((C_Statement)X_St.Obj).F_Inline_index + " (" + AL4_system.Str(((C_Statement)X_St.Obj).F_Total_stmt) + ")";
}
if(((C_Compiler)F_Comp.Obj).F_TEST_value && ((C_Compiler)F_Comp.Obj).M_Generating_test()  && ((C_Statement)X_St.Obj).F_Line > 0){
F_o.Add(F_spaces + "AL4_system.Test_caller = ");
if(((C_Type)((C_Compiler)F_Comp.Obj).F_Current_class.Obj).F_Modifiers[C_Type.E_class_mod.ABSTRACT]){
F_o[F_o.Count - 1] = F_o[F_o.Count - 1] + "AL4_system.Test_caller % 1000000L + " + AL4_system.Str(((C_Statement)X_St.Obj).F_Line) + " * 1000000L;";
}
else{
F_o[F_o.Count - 1] = F_o[F_o.Count - 1] + AL4_system.Str(((C_Statement)X_St.Obj).F_Line) + ";";
}
}
if(((C_Compiler)F_Comp.Obj).F_TEST_value && !((C_Compiler)F_Comp.Obj).M_Generating_test()  && ((C_Statement)X_St.Obj).F_Line > 0 && ((C_Statement)X_St.Obj).F_Work != C_Statement.E_work.CASE && ((C_Statement)X_St.Obj).F_Work != C_Statement.E_work.COMMENT){
V_j = F_tcl.Count;
// F_tcl is padded with -1 up to index F_Line. With Count 3 and F_Line 5, this adds three entries,
// at indices 3, 4 and 5.
for(; V_j <= ((C_Statement)X_St.Obj).F_Line; V_j++){
F_tcl.Add(-1);
}
// The line is marked 0 in F_tcl unless the current function is trivial and its class is native.
if(! ( ((C_Fun)((C_Compiler)F_Comp.Obj).F_Current_fun.Obj).F_Is_trivial && ((C_Type)((C_Compiler)F_Comp.Obj).F_Current_class.Obj).F_Modifiers[C_Type.E_class_mod.NATIVE])){
F_tcl[((C_Statement)X_St.Obj.write).F_Line] = 0;
}
// Non-static functions qualify the test_lines array with the class name.
if(! ( ((C_Fun)((C_Compiler)F_Comp.Obj).F_Current_fun.Obj).F_Modifiers[C_Fun.E_fun_mod.STATIC]) ){
V_jmptlock = ((C_Type)((C_Compiler)F_Comp.Obj).F_Current_class.Obj).F_Final_name + ".";
}
V_jmptlock = V_jmptlock + "test_lines_" + ((C_Type)((C_Compiler)F_Comp.Obj).F_Current_class.Obj).F_Final_name + "[" + AL4_system.Str(((C_Statement)X_St.Obj).F_Line) + "]";
V_ctl = V_jmptlock;
// The emitted code records the caller only while the line's slot is still 0, so only the first
// visit is stored.
F_o.Add(F_spaces + "if (" + V_ctl + " == 0) " + V_ctl + " = AL4_system.Test_caller;");
}
// This records the output index where the statement's own generated code starts.
F_line_current_statement = F_o.Count;
// Cases 7 and 8 share M_gen_case. Case 12 and any unlisted value emit nothing beyond the header
// lines.
switch(((C_Statement)X_St.Obj).F_Work){
case 0:
V_sassign = M_generate_assign(AL4_system.As_obj(X_St, C_Assign.NoneObj_C_Assign.hard_link));
F_o.Add(V_sassign);
break;
case 1:
V_sappend = M_generate_append(AL4_system.As_obj(X_St, C_Assign.NoneObj_C_Assign.hard_link));
F_o.Add(V_sappend);
break;
case 2:
M_generate_output(AL4_system.As_obj(X_St, C_Assign.NoneObj_C_Assign.hard_link));
break;
case 3:
M_generate_input(AL4_system.As_obj(X_St, C_Assign.NoneObj_C_Assign.hard_link));
break;
case 4:
M_generate_break(AL4_system.As_obj(X_St, C_For.NoneObj_C_For.hard_link));
break;
case 5:
M_generate_cont(AL4_system.As_obj(X_St, C_For.NoneObj_C_For.hard_link));
break;
case 6:
M_generate_return(AL4_system.As_obj(X_St, C_Case.NoneObj_C_Case.hard_link));
break;
case 7:
case 8:
M_gen_case(AL4_system.As_obj(X_St, C_Case.NoneObj_C_Case.hard_link));
break;
case 9:
M_generate_for(AL4_system.As_obj(X_St, C_For.NoneObj_C_For.hard_link));
break;
case 10:
M_generate_push(AL4_system.As_obj(X_St, C_Assign.NoneObj_C_Assign.hard_link));
break;
case 11:
M_generate_stop(AL4_system.As_obj(X_St, C_Case.NoneObj_C_Case.hard_link));
break;
case 13:
M_generate_assert(AL4_system.As_obj(X_St, C_Case.NoneObj_C_Case.hard_link));
break;
case 14:
// A nested block is generated only when the compiler is not in final mode and the statement is not
// marked ignored.
if(! ((C_Compiler)F_Comp.Obj).F_Final && !((C_Assign)AL4_system.As_obj(X_St, C_Assign.NoneObj_C_Assign.hard_link).Obj).F_Ignore){
M_generate_block(((C_Statement)X_St.Obj).F_Block_);
}
break;
case 15:
M_gen_comment_block(AL4_system.As_obj(X_St, C_Assign.NoneObj_C_Assign.hard_link));
break;
case 12:
break;
}
}//try
catch(System.OutOfMemoryException E_Any){AL4_system.Any_exception(E_Any); if(AL4_system.Recursion_counter > 1)throw;}
}
finally{}
}
public static int M_Min(int X_A, int X_B){
if(++CNT_M_Min == 0){};
int V_Result = 0;
// When the two values are equal, X_B is returned, which is the same value.
if(X_A < X_B){
V_Result = X_A;
}
else{
V_Result = X_B;
}
return V_Result;
}
}//class
}//package
