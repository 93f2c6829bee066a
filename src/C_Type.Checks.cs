/*
 * Runs a class's semantic checks during compilation: creating a default constructor, reporting
 * attributes a class must declare, walking base chains, finding constants through imports,
 * detecting recursion in functions and structure types, reading test-coverage reports, and finding
 * chains of hard references between class types. Many methods set the compiler's F_Current_class
 * to the type being checked and restore it in a finally block, so error locations and
 * case-sensitivity lookups refer to that type. Each Ref_obj local starts as a None link, is
 * reassigned with Assign_hard and is released with Ref_dec_hard in finally. M_Check_ref and
 * M_add_types_ref read F_all_hard_, which only M_Collect_ref fills, so collection must run on the
 * types first.
 */
namespace AL4_project {
using System;
using AL4;
public partial class C_Type : AL4_object {
/// <summary>
/// Creates the CONSTRUCT function only when F_Construct is still None, so repeated calls leave an
/// existing constructor untouched.
/// </summary>
public virtual void M_Provide_construct() {
if ((++CNT_M_Provide_construct)==0) { }
 try{
{
if(AL4_system.Is_none(F_Construct)) {
F_Construct=C_Fun.New().Obj.Assign_hard(F_Construct);
// Ref_dec_hard right after the hard assignment is the pairing used for every New() in this file;
// dropping it changes the new object's reference count.
F_Construct.Ref_dec_hard();
((C_Fun)F_Construct.Obj.write).F_Parse=F_Parse.Obj.Assign_hard(((C_Fun)F_Construct.Obj.write).F_Parse);
((C_Fun)F_Construct.Obj.write).F_Line_start=-1;
 ((C_Fun)F_Construct.Obj.write).F_Names.Add("CONSTRUCT");
((C_Fun)F_Construct.Obj.write).F_A_Name_0="CONSTRUCT";
((C_Fun)F_Construct.Obj.write).F_Final_name="CONSTRUCT";
((C_Fun)F_Construct.Obj).M__Construct();
// Adding the constructor to F_Method means it counts in F_Method.Count, which M_Check_tested and
// M_analyse_tests use to decide whether there is anything to test.
F_Method.Add_obj_hard(F_Construct); };}
}catch(System.OutOfMemoryException e) {
 AL4_system.Any_exception(e);
 // Out-of-memory is reported through Any_exception and rethrown only when Recursion_counter shows
 // a nested call; otherwise the method returns quietly.
 if(AL4_system.Recursion_counter>1) throw; return ; }finally{}}
public virtual void M_Detect_bad(String X_Text) {
if ((++CNT_M_Detect_bad)==0) { }
 // F_Detected[2] makes this a one-shot check: the flag is set before the modifier test, so after
 // the first call nothing happens, whether or not an error was reported.
 if(F_Detected[2]){ } else {F_Detected[2]=true;
{
// A class carrying the BAD modifier accepts the bad style silently.
if(F_Modifiers[C_Type.E_class_mod.BAD]) {
return ; } };
M_err("Bad code style detected but the class is not marked with 'BAD' modifier: "+X_Text);
 }}
/// <summary>
/// Same one-shot pattern as M_Detect_bad, but for any modifier index X_A, which selects the flag in
/// F_Detected, the modifier in F_Modifiers and the name in Names_E_class_mod. M_Check_tested calls
/// it with index 8.
/// </summary>
public virtual void M_Detect_descr(int X_A,String X_Descr) {
if ((++CNT_M_Detect_descr)==0) { }
 if(F_Detected[X_A]){ } else {F_Detected[X_A]=true;
{
if(F_Modifiers[X_A]) {
return ; } };
M_err("Attribute "+Names_E_class_mod[X_A]+" must be present in the class "+M_Whole_name()+" header: "+X_Descr);
 }}
/// <summary>
/// Like M_Detect_descr but without the extra description in the message.
/// </summary>
public virtual void M_Detect(int X_A) {
if ((++CNT_M_Detect)==0) { }
 if(F_Detected[X_A]){ } else {F_Detected[X_A]=true;
{
if(F_Modifiers[X_A]) {
return ; } };
M_err("Attribute "+Names_E_class_mod[X_A]+" must be present in the class "+M_Whole_name()+" header");
 }}
/// <summary>
/// Returns true when X_B is this type or one of its bases along F_Base_ links; X_C must be the
/// compiler, whose F_TYPE_OBJ counts as an ancestor of every type.
/// </summary>
public virtual bool M_Is_descend(Ref_obj X_B,Ref_obj X_C) {
if ((++CNT_M_Is_descend)==0) { }
 bool Result=false;
Ref_obj ty=NoneObj_C_Type.hard_link;
int cnt2 = 0;
 try{
ty=hard_link.Obj.Assign_hard(ty);
{
if(X_B==((C_Compiler)X_C.Obj).F_TYPE_OBJ) {
Result=true;
return Result; } };
// The walk is capped at 1001 steps; reaching the cap returns false.
for(cnt2 = 0 ; cnt2 <= 1000 ; ++cnt2) {
{
if(AL4_system.Is_none(ty)) {
return Result; } };
{
if(ty==X_B) {
Result=true;
return Result; } };
{
// The walk stops with false when the base has a different F_Kind. Example: for C : B : A, all of
// the same kind, C.M_Is_descend(A) visits C, then B, then A and returns true at A.
if(((C_Type)ty.Obj).F_Kind!=((C_Type)((C_Type)ty.Obj).F_Base_.Obj).F_Kind) {
return Result; } };
ty=((C_Type)ty.Obj).F_Base_.Obj.Assign_hard(ty); }
return Result;
}finally{ty.Ref_dec_hard();}}
/// <summary>
/// Returns true when names in this class may be matched case-insensitively: forced by
/// F_Force_any_case, or when either this class's parser or the current class's parser is
/// case-insensitive.
/// </summary>
public virtual bool M_Any_case() {
if ((++CNT_M_Any_case)==0) { }
 bool Result=false;
Ref_obj Txt=NoneObj_C_Type.hard_link;
 try{{
{
if(F_Force_any_case) {
Result=true;
return Result; } };
// As_obj falls back to the None compiler when F_Compiler_ is not a compiler.
Txt=((C_Compiler)AL4_system.As_obj(((C_Parser)F_Parse.Obj).F_Compiler_, C_Compiler.NoneObj_C_Compiler.hard_link).Obj).F_Current_class.Obj.Assign_hard(Txt);
Result=((C_Parser)F_Parse.Obj).F_Case_insensitive||((C_Parser)((C_Type)Txt.Obj).F_Parse.Obj).F_Case_insensitive;
return Result; }
}finally{Txt.Ref_dec_hard();}}
/// <summary>
/// Looks up a constant by name among this type's F_Const, then, if allowed, in its imports; returns
/// the None variable when nothing matches.
/// </summary>
public virtual Ref_obj M_Search_const(String X_Name,bool X_Allow_nesting) {
if ((++CNT_M_Search_const)==0) { }
 // Recursion_counter is shared across calls; more than 128 nested calls raise
 // TooDeepRecursionException.
 if(AL4_system.Recursion_counter>128) throw new TooDeepRecursionException(); AL4_system.Recursion_counter++;
Ref_obj Result=C_Var.NoneObj_C_Var.hard_link;
Ref_obj cur=NoneObj_C_Type.hard_link;
Ref_obj cons=C_Var.NoneObj_C_Var.hard_link;
bool found=false;
int cnt = 0;
Ref_obj imo=NoneObj_C_Type.hard_link;
 try{
cur=((C_Compiler)M_comp().Obj).F_Current_class.Obj.Assign_hard(cur);
int cnt1 = F_Const.Count;
for(int cnt1a = 0 ; cnt1a < cnt1 ; ++cnt1a) {
cons=F_Const[cnt1a].Obj.Assign_hard(cons);
{
// When either this type or the current class allows any case, both the constant's names and X_Name
// are lowered before comparing; M_Provide_names_lowered fills F_Names_low first.
if(M_Any_case()||((C_Type)cur.Obj).M_Any_case()) {
((C_Var)cons.Obj).M_Provide_names_lowered();
{
if(((C_Var)cons.Obj).F_Names_low.Contains(C_String_functions.M_Lower(X_Name))) {
found=true; } }; } else {
 {
if(((C_Var)cons.Obj).F_Names.Contains(X_Name)) {
found=true; } };
 } };
{
// A constant with a redirect yields the redirect target rather than itself.
if(found&&!AL4_system.Is_none(((C_Var)cons.Obj).F_Redirect_)) {
 Result=((C_Var)cons.Obj).F_Redirect_.Obj.Assign_hard(Result);
return Result; } };
{
if(found){
Result=cons.Obj.Assign_hard(Result);
return Result; } }; }
{
// Imports are searched only when nesting is allowed and the lookup starts from this class; calls
// into imports pass false, so imports of imports are never searched.
if(!X_Allow_nesting||cur!=hard_link) {
return Result; } };
// Regular and test imports share one index. Example: 2 imports and 1 test import give cnt2 = 2;
// indexes 0 and 1 read F_Import_, index 2 reads F_Test_import_[0].
int cnt2 = F_Import_.Count+F_Test_import_.Count-1;
for(cnt = 0 ; cnt <= cnt2 ; ++cnt) {
{
if(cnt<F_Import_.Count) {
imo=F_Import_[cnt].Obj.Assign_hard(imo); } else {
 {
// Test imports are visible only inside a test function; since they come after all regular imports,
// break ends the search.
if(!((C_Fun)((C_Compiler)M_comp().Obj).F_Current_fun.Obj).F_Is_test) {
break;} };
imo=F_Test_import_[cnt-F_Import_.Count].Obj.Assign_hard(imo); } };
Result=((C_Type)imo.Obj).M_Search_const(X_Name,false).Obj.Assign_hard(Result);
{
if(!AL4_system.Is_none(Result)) {
{
// Records, weakly and without duplicates, which import supplied a constant.
if(!F_Used_imports_.Contains(imo)) {
F_Used_imports_.Add_obj_weak(imo); } };
return Result; } }; }
return Result;
}catch(System.OutOfMemoryException ex0) {
 AL4_system.Any_exception(ex0);
 if(AL4_system.Recursion_counter>1) throw; return C_Var.NoneObj_C_Var.hard_link; }catch(TooDeepRecursionException ex1) {
 AL4_system.Any_exception(ex1);
 if(AL4_system.Recursion_counter>1) throw; return C_Var.NoneObj_C_Var.hard_link; }finally{AL4_system.Recursion_counter--;cur.Ref_dec_hard();cons.Ref_dec_hard();imo.Ref_dec_hard();}}
/// <summary>
/// Reports a test that is recursive as an error, and warns when the class is marked RECURSIVE but
/// no method, constructor or destructor is recursive.
/// </summary>
public virtual void M_Check_recursive() {
if ((++CNT_M_Check_recursive)==0) { }
 bool found=false;
Ref_obj fun=C_Fun.NoneObj_C_Fun.hard_link;
 try{
Ref_obj prev_class_ = ((C_Compiler)M_comp().Obj).F_Current_class;
try {
((C_Compiler)M_comp().Obj.write).F_Current_class=hard_link.Obj.Assign_hard(((C_Compiler)M_comp().Obj.write).F_Current_class);
found=false;
int cnt1 = F_Method.Count;
for(int cnt1a = 0 ; cnt1a < cnt1 ; ++cnt1a) {
fun=F_Method[cnt1a].Obj.Assign_hard(fun);
{
// Every method is checked without stopping at the first recursive one.
if(((C_Fun)fun.Obj).M_Check_recursive()) {
found=true; } }; }
int cnt2 = F_Test.Count;
for(int cnt2a = 0 ; cnt2a < cnt2 ; ++cnt2a) {
fun=F_Test[cnt2a].Obj.Assign_hard(fun);
{
// A recursive test is an error at the test's start line but does not set found, so it does not
// justify the RECURSIVE modifier.
if(((C_Fun)fun.Obj).M_Check_recursive()) {
((C_Parser)F_Parse.Obj.write).F_Line=((C_Fun)fun.Obj).F_Line_start;
((C_Parser)F_Parse.Obj).M_Err("Test must not be recursive"); } }; }
{
if(!AL4_system.Is_none(F_Construct)&&((C_Fun)F_Construct.Obj).M_Check_recursive()) {
found=true; } };
{
if(!AL4_system.Is_none(F_Destruct)&&((C_Fun)F_Destruct.Obj).M_Check_recursive()) {
found=true; } };
{
if(!found&&F_Modifiers[C_Type.E_class_mod.RECURSIVE]) {
((C_Parser)F_Parse.Obj.write).F_Line=1;
((C_Parser)F_Parse.Obj).M_Warn("Class "+M_Whole_name()+" is marked as RECURSIVE but this is not correct"); } }; } finally {((C_Compiler)M_comp().Obj.write).F_Current_class=prev_class_.Obj.Assign_hard(((C_Compiler)M_comp().Obj).F_Current_class);}
}finally{fun.Ref_dec_hard();}}
/// <summary>
/// Reports an error when structure X_St contains itself through field types, directly or through
/// nested structures; error positions use X_St's enclosing class and line.
/// </summary>
public virtual void M_Check_structure_recursive(Ref_obj X_St,int X_Total_struc) {
if ((++CNT_M_Check_structure_recursive)==0) { }
 DynAObj Inspected=new DynAObj(NoneObj_C_Type.hard_link);
int cnt = 0;
int s2 = 0;
Ref_obj st=NoneObj_C_Type.hard_link;
 try{
{
if(((C_Type)X_St.Obj).F_Is_translation) {
return ; } };
Ref_obj prev_class_ = ((C_Compiler)M_comp().Obj).F_Current_class;
try {
((C_Compiler)M_comp().Obj.write).F_Current_class=((C_Type)X_St.Obj).F_In_class_.Obj.Assign_hard(((C_Compiler)M_comp().Obj.write).F_Current_class);
((C_Parser)F_Parse.Obj.write).F_Line=((C_Type)X_St.Obj).F_Line;
Inspected.Clear();
M_add_types_of_struc(X_St,Inspected);
// At most X_Total_struc*2 expansion rounds are run.
int cnt2 = X_Total_struc*2;
for(cnt = 1 ; cnt <= cnt2 ; ++cnt) {
s2=Inspected.Count;
// The count is taken before the inner loop, so types added in this round are expanded in the next
// round.
int cnt3 = Inspected.Count;
for(int cnt3a = 0 ; cnt3a < cnt3 ; ++cnt3a) {
st=Inspected[cnt3a].Obj.Assign_hard(st);
{
if(!(((C_Type)st.Obj).F_Kind==C_Type.E_kind_type.STRUCTURE)) {
continue; } };
M_add_types_of_struc(st,Inspected); }
{
if(Inspected.Contains(X_St)) {
((C_Parser)F_Parse.Obj).M_Err("Recursive definition of the structure type: "+((C_Type)X_St.Obj).M_Whole_name());
return ; } };
{
// When a round adds nothing new, no cycle exists. Example: S has field of type T, T has a field of
// type S; the first round adds S from T and the check above reports S.
if(s2==Inspected.Count) {
break; } }; }
} finally {((C_Compiler)M_comp().Obj.write).F_Current_class=prev_class_.Obj.Assign_hard(((C_Compiler)M_comp().Obj).F_Current_class);}
}finally{Inspected.Release_objects_hard();st.Ref_dec_hard();}}
/// <summary>
/// Appends the type of each field of X_St to X_All_t, skipping types already present; only direct
/// fields are read, and the caller decides which added types to expand further.
/// </summary>
public static void M_add_types_of_struc(Ref_obj X_St,DynAObj X_All_t) {
if ((++CNT_M_add_types_of_struc)==0) { }
 Ref_obj fiel=C_Var.NoneObj_C_Var.hard_link;
 try{
{
{
int cnt1 = ((C_Type)X_St.Obj).F_Field.Count; for(int cnt1a =0 ; cnt1a<cnt1 ;++cnt1a) {
fiel=((C_Type)X_St.Obj).F_Field[cnt1a].Obj.Assign_hard(fiel);
{
if(!X_All_t.Contains(((C_Var)fiel.Obj).F_Type_)) {
X_All_t.Add_obj_hard(((C_Var)fiel.Obj).F_Type_); } };
}}; }
{}
;}catch(System.OutOfMemoryException ex2) {
 AL4_system.Any_exception(ex2);
 if(AL4_system.Recursion_counter>1) throw; return ; }finally{fiel.Ref_dec_hard();}}
/// <summary>
/// Reads this class's coverage report, prints the tested percentage, reports failed assertions and
/// coverage below the proclaimed F_Tested_by, and records success or failure with C_Testing.
/// </summary>
public virtual void M_Check_tested() {
if ((++CNT_M_Check_tested)==0) { }
 String path="";
Ref_obj fun=C_Fun.NoneObj_C_Fun.hard_link;
Ref_obj fun2=C_Fun.NoneObj_C_Fun.hard_link;
bool found=false;
Ref_obj prev_class_;
int start_line = 0;
int errors_before = 0;
Ref_obj prev_class_a;
 try{
{
if(!C_Testing.M_Class_needs_testing(hard_link)) {
return ; } };
{
// Classes already tested, or with no methods and no tests, are skipped.
if(F_Tested||F_Method.Count+F_Test.Count==0) {
return ; } };
{
if(((C_Compiler)M_comp().Obj).F_Verbose) {
Console.Write("Analysing if class "+M_Whole_name()+" tested"+'\r'+'\n'); } };
prev_class_=((C_Compiler)M_comp().Obj).F_Current_class;
try {
((C_Compiler)M_comp().Obj.write).F_Current_class=hard_link.Obj.Assign_hard(((C_Compiler)M_comp().Obj.write).F_Current_class);
path=((C_Compiler)M_comp().Obj).F_Destination;
// The report path is the destination directory with a trailing separator, then F_Final_name and
// ".test".
path=C_String_functions.M_Trailing_slash(path)+F_Final_name+".test";
{
if(C_File_path.M_Exists(path)) {
{
if(F_Modifiers[C_Type.E_class_mod.UNTESTED]) {
start_line=((C_Parser)F_Parse.Obj).F_Line;
try {
((C_Parser)F_Parse.Obj.write).F_Line=F_Line_class;
M_warn("Class is marked UNTESTED");
 } finally {((C_Parser)F_Parse.Obj.write).F_Line=start_line;} } };
// The error count before analysis decides later whether this class is recorded as failed.
errors_before=((C_Compiler)M_comp().Obj).F_Errors_count;
M_analyse_tests(path,"");
{
// For a class with an abstract base, a second report named after both classes covers the base's
// code as run through this class; its counts are added to this class's totals.
if(((C_Type)F_Base_.Obj).F_Modifiers[C_Type.E_class_mod.ABSTRACT]) {
path=C_String_functions.M_Trailing_slash(((C_Compiler)M_comp().Obj).F_Destination)+F_Final_name+"."+((C_Type)F_Base_.Obj).F_Final_name+".test";
{
if(C_File_path.M_Exists(path)&&F_total>0) {
prev_class_a=((C_Compiler)M_comp().Obj).F_Current_class;
try {
((C_Compiler)M_comp().Obj.write).F_Current_class=F_Base_.Obj.Assign_hard(((C_Compiler)M_comp().Obj.write).F_Current_class);
((C_Type)F_Base_.Obj).M_analyse_tests(path," (call from "+M_Whole_name()+")");
F_total+=((C_Type)F_Base_.Obj).F_total;
F_tested_lines+=((C_Type)F_Base_.Obj).F_tested_lines;
} finally {((C_Compiler)M_comp().Obj.write).F_Current_class=prev_class_a.Obj.Assign_hard(((C_Compiler)M_comp().Obj).F_Current_class);} } }; } };
{
if(F_total>0) {
C_Console.M_Console_color(M_color_depending_on_percentage(F_tested_lines,F_total));
// Example: 45 tested lines out of 50 give 90; with F_Tested_by 100, 90 < 95, so the message is
// printed in the alarm color.
F_Tested_actually=AL4_system.Safe_div_int(F_tested_lines*100,F_total);
{
if(F_Tested_actually<F_Tested_by-5) {
C_Console.M_Console_color(12); } };
Console.Write("Class "+M_Whole_name()+" was tested on "+AL4_system.Str(F_Tested_actually)+" %");
{
if(F_Tested_by<100) {
Console.Write(" (proclaimed: "+AL4_system.Str(F_Tested_by)+" %)"); } };
Console.Write("\r\n");
C_Console.M_Console_color(7);
} };
{
// Coverage more than 5 points below the proclaimed value is reported through M_Detect_descr with
// index 8, once per class and not for abstract classes.
if(F_Tested_actually<F_Tested_by-5&&!F_Modifiers[C_Type.E_class_mod.ABSTRACT]&&F_total>0) {
M_Detect_descr(8,"tested lines:"+AL4_system.Str(F_tested_lines)+", total:"+AL4_system.Str(F_total)+" (Base:"+AL4_system.Str(((C_Type)F_Base_.Obj).F_tested_lines)+"/"+AL4_system.Str(((C_Type)F_Base_.Obj).F_total)+"), percents tested actually: "+AL4_system.Str(F_Tested_actually)+" though at least was proclaimed: "+AL4_system.Str(F_Tested_by)); } };
{
// A class whose check reported an error (failed assertion, coverage below the proclaimed) is
// recorded as failed, so it is tested again on the next compile.
if(((C_Compiler)M_comp().Obj).F_Errors_count>errors_before) {
C_Testing.M_Testing_failed(hard_link); } else {
C_Testing.M_Testing_done(hard_link,F_Tested_actually); } };
return ; } };
// No report file was found, so the class is recorded as failed.
C_Testing.M_Testing_failed(hard_link);
{
if(((C_Compiler)M_comp().Obj).F_Verbose) {
Console.Write("- file "+path+" was not created.\r\n"); } };
{
// Without a report, a non-abstract class with at least one non-empty method is reported once
// through M_Detect_descr with index 8.
if(!F_Modifiers[C_Type.E_class_mod.ABSTRACT]) {
int cnt1 = F_Method.Count;
for(int cnt1a = 0 ; cnt1a < cnt1 ; ++cnt1a) {
fun=F_Method[cnt1a].Obj.Assign_hard(fun);
{
if(((C_Fun)fun.Obj).F_Block.Count>0) {
M_Detect_descr(8,"Method "+((C_Fun)fun.Obj).M_Whole_name()+" is not empty");
break; } }; } } };
int cnt2 = F_Test.Count;
for(int cnt2a = 0 ; cnt2a < cnt2 ; ++cnt2a) {
fun2=F_Test[cnt2a].Obj.Assign_hard(fun2);
{
// Only tests without parameters count as runnable for the "Tests failed" error.
if(((C_Fun)fun2.Obj).F_Param.Count==0) {
found=true; } }; }
{
if(found&&C_Generator.M_Tests_available()) {
((C_Parser)F_Parse.Obj).M_Err("Tests failed"); } };
 } finally {((C_Compiler)M_comp().Obj.write).F_Current_class=prev_class_.Obj.Assign_hard(((C_Compiler)M_comp().Obj).F_Current_class);}
}finally{fun.Ref_dec_hard();fun2.Ref_dec_hard();}}
/// <summary>
/// Returns 2 when every counted line was tested (X_Tested &gt;= X_Total) and 6 otherwise;
/// M_Check_tested passes the value to C_Console.M_Console_color.
/// </summary>
public static int M_color_depending_on_percentage(int X_Tested,int X_Total) {
if ((++CNT_M_color_depending_on_percentage)==0) { }
 int Result=0;
{
{
if(!(X_Tested<X_Total)) {
Result=2;
return Result; } };
Result=6;
return Result; } }
/// <summary>
/// Parses a coverage report: before a line starting with "*", each integer is one class line's hit
/// count; after it, each line names a failed assertion. F_total, F_tested_lines and F_untested are
/// recomputed from scratch.
/// </summary>
public virtual void M_analyse_tests(String X_Path,String X_Call) {
if ((++CNT_M_analyse_tests)==0) { }
 Ref_obj txt=C_Text_file.NoneObj_C_Text_file.hard_link;
Ref_obj ps=C_Parser.NoneObj_C_Parser.hard_link;
int line_no = 0;
int cnt1 = 0;
int line_test = 0;
int cnt2 = 0;
int cnt5 = 0;
int line_assert = 0;
String message="";
 try{
{
// A class without methods has nothing to measure, and the counters keep their previous values.
if(F_Method.Count==0) {
return ; } };
txt=C_Text_file.New().Obj.Assign_hard(txt);
txt.Ref_dec_hard();
((C_Text_file)txt.Obj.write).F_Path=X_Path;
ps=C_Parser.New().Obj.Assign_hard(ps);
ps.Ref_dec_hard();
((C_Parser)ps.Obj.write).F_Compiler_=M_comp().Obj.Assign_weak(((C_Parser)ps.Obj.write).F_Compiler_);
((C_Parser)ps.Obj.write).F_Class_=hard_link.Obj.Assign_weak(((C_Parser)ps.Obj.write).F_Class_);
((C_Parser)ps.Obj.write).F_Warning_80=((C_Compiler)M_comp().Obj).F_Warning_80;
((C_Text_file)txt.Obj).M_Load(((C_Parser)ps.Obj).F_Source);
cnt1 = 0;
F_tested_lines=0;
F_untested=0;
F_total=0;
int cnt1c = ((C_Parser)ps.Obj).F_Source.Count-1;
for(line_no = 0 ; line_no <= cnt1c ; ++line_no) {
((C_Parser)ps.Obj.write).F_Line=line_no;
((C_Parser)ps.Obj.write).F_Pos=0;
((C_Parser)ps.Obj).M_Skip_sp();
{
if(((C_Parser)ps.Obj).M_End_of_line()) {
((C_Parser)ps.Obj).M_Fin(); continue;} };
{
// A "source:" header on the first line is skipped.
if(((C_Parser)ps.Obj).F_Line==0&&((C_Parser)ps.Obj).M_Symbol("source")&&((C_Parser)ps.Obj).M_Symbol(":")) {
 continue; } };
{
// A leading "*" ends the counts and starts the assertion section.
if(((C_Parser)ps.Obj).M_Next_symbol("*")) {
break;} };
int cnt2c = ((C_Parser)ps.Obj).M_Last();
for(line_test = 0 ; line_test <= cnt2c ; ++line_test) {
((C_Parser)ps.Obj).M_Skip_sp();
{
if(((C_Parser)ps.Obj).M_End_of_line()) {
break;} };
cnt1 = cnt1+1;
cnt2 = ((C_Parser)ps.Obj).M_Integer();
{
// Negative counts mark lines that are not counted at all.
if(cnt2<0) {
continue; } };
F_total=F_total+1;
{
// Only the first 5 untested lines are warned about; all are still counted in F_total.
if(cnt2==0&&F_untested<5) {
F_untested=F_untested+1;
((C_Parser)F_Parse.Obj.write).F_Line=cnt1-1;
M_warn("Untested line "+X_Call); } };
{
if(cnt2>0) {
F_tested_lines=F_tested_lines+1; } }; } }
{
// A report with entries expected by F_Total_lines_in_test but none read is an error.
if(F_total==0&&F_Total_lines_in_test>0) {
M_err("Too low lines in test report ("+AL4_system.Str(F_total)+" instead of "+AL4_system.Str(F_Total_lines_in_test)+")"); } };
cnt5 = 0;
{
if(((C_Parser)ps.Obj).M_Symbol("*")) {
((C_Parser)ps.Obj.write).F_Pos=((C_Parser)ps.Obj).M_Last()+1;
((C_Parser)ps.Obj).M_Fin();
int cnt5b = ((C_Parser)ps.Obj).F_Line;
int cnt5c = ((C_Parser)ps.Obj).F_Source.Count-1;
for(line_assert = cnt5b ; line_assert <= cnt5c ; ++line_assert) {
((C_Parser)ps.Obj.write).F_Line=line_assert;
((C_Parser)ps.Obj.write).F_Pos=0;
{
if(((C_Parser)ps.Obj).M_End_of_line()) {
continue; } };
// Each assertion line holds a class line number followed by an optional message, which gets a ": "
// prefix.
line_no=((C_Parser)ps.Obj).M_Number();
((C_Parser)ps.Obj).M_Skip_sp();
message=C_String_functions.M_Trim(AL4_system.Substring(((C_Parser)ps.Obj).F_Source[((C_Parser)ps.Obj).F_Line],((C_Parser)ps.Obj).F_Pos,((C_Parser)ps.Obj).F_Source[((C_Parser)ps.Obj).F_Line].Length-1));
{
if(!message.Equals("")) {
message=": "+message; } };
cnt5=cnt5+1;
{
// At most 10 failed assertions are reported; the rest are ignored.
if(cnt5<=10) {
((C_Parser)F_Parse.Obj.write).F_Line=line_no;
((C_Parser)F_Parse.Obj).M_Err("Assertion failed "+X_Call+message); } else {
 break;}; } } } };
}finally{txt.Ref_dec_hard();ps.Ref_dec_hard();}}
/// <summary>
/// Fills F_all_hard_ with the type of each class-typed field plus all of that type's bases,
/// skipping fields whose first name ends with "_".
/// </summary>
public virtual void M_Collect_ref() {
if ((++CNT_M_Collect_ref)==0) { }
 Ref_obj fiel=C_Var.NoneObj_C_Var.hard_link;
Ref_obj df=NoneObj_C_Type.hard_link;
int cnt3 = 0;
 try{
{
int cnt1 = F_Field.Count; for(int cnt1a =0 ; cnt1a<cnt1 ;++cnt1a) {
fiel=F_Field[cnt1a].Obj.Assign_hard(fiel);
{
if(!(((C_Type)((C_Var)fiel.Obj).F_Type_.Obj).F_Kind==C_Type.E_kind_type.CLASS)) {
continue; } };
{
if(AL4_system.Single_symbol(((C_Var)fiel.Obj).F_Names[0],((C_Var)fiel.Obj).F_Names[0].Length-1).Equals("_")) {
continue; } };
df=((C_Var)fiel.Obj).F_Type_.Obj.Assign_hard(df);
// The base-chain walk is capped at 10000 steps and stops at the first None base, so None is never
// added.
for(cnt3 = 1 ; cnt3 <= 10000 ; ++cnt3) {
{
if(!F_all_hard_.Contains(df)) {
F_all_hard_.Add_obj_weak(df); } };
df=((C_Type)df.Obj).F_Base_.Obj.Assign_hard(df);
{
if(AL4_system.Is_none(df)) {
break;} };}
 }; }
{}
;}catch(System.OutOfMemoryException ex4) {
 AL4_system.Any_exception(ex4);
 if(AL4_system.Recursion_counter>1) throw; return ; }finally{fiel.Ref_dec_hard();df.Ref_dec_hard();}}
/// <summary>
/// For each type in F_all_hard_, grows a set of types reachable through hard references and calls
/// M_message_hard_ref when this type appears in it.
/// </summary>
public virtual void M_Check_ref() {
if ((++CNT_M_Check_ref)==0) { }
 DynAObj Hard=new DynAObj(NoneObj_C_Type.hard_link);
Ref_obj df=NoneObj_C_Type.hard_link;
Ref_obj df2=NoneObj_C_Type.hard_link;
int cnt = 0;
Ref_obj prev_class_;
 try{ try {
prev_class_=((C_Compiler)M_comp().Obj).F_Current_class;
try {
((C_Compiler)M_comp().Obj.write).F_Current_class=hard_link.Obj.Assign_hard(((C_Compiler)M_comp().Obj.write).F_Current_class);
Hard.Clear();
int cnt1 = F_all_hard_.Count; for(int cnt1a =0 ; cnt1a<cnt1 ;++cnt1a) {
df=F_all_hard_[cnt1a].Obj.Assign_hard(df);
// The set is rebuilt for each collected type, seeded with it and every compiler class that
// descends from it or is one of its bases.
Hard.Clear();
Hard.Add_obj_hard(df);
int cnt3 = ((C_Compiler)M_comp().Obj).F_All_classes.Count;
for(int cnt3a = 0 ; cnt3a < cnt3 ; ++cnt3a) {
df2=((C_Compiler)M_comp().Obj).F_All_classes[cnt3a].Obj.Assign_hard(df2);
{
if(!Hard.Contains(df2)&&(((C_Type)df2.Obj).M_Is_descend(df,M_comp())||((C_Type)df.Obj).M_Is_descend(df2,M_comp()))) {
Hard.Add_obj_hard(df2); } }; }
int cnt2 = ((C_Compiler)M_comp().Obj).F_All_classes.Count;
// At most F_All_classes.Count+1 rounds; containment is tested before each expansion.
for(cnt = 0 ; cnt <= cnt2 ; ++cnt) {
{
if(Hard.Contains(hard_link)) {
M_message_hard_ref(df); } };
{
// Stops when a round adds no new type.
if(!M_add_types_ref(Hard)) {
break;} };} }
 } finally {((C_Compiler)M_comp().Obj.write).F_Current_class=prev_class_.Obj.Assign_hard(((C_Compiler)M_comp().Obj).F_Current_class);} ;
}catch(System.OutOfMemoryException ex5) {
 AL4_system.Any_exception(ex5);
 if(AL4_system.Recursion_counter>1) throw; return ; } }finally{Hard.Release_objects_hard();df.Ref_dec_hard();df2.Ref_dec_hard();}}
/// <summary>
/// Adds the F_all_hard_ entries of each type in X_Hard, except this type, that are not yet present;
/// returns true if anything was added. Only entries present at the start are expanded, so new ones
/// wait for the next call.
/// </summary>
public virtual bool M_add_types_ref(DynAObj X_Hard) {
if ((++CNT_M_add_types_ref)==0) { }
 bool Result=false;
Ref_obj Ndf=NoneObj_C_Type.hard_link;
Ref_obj df=NoneObj_C_Type.hard_link;
 try{
int cnt1 = X_Hard.Count; for(int cnt1a =0 ; cnt1a<cnt1 ;++cnt1a) {
Ndf=X_Hard[cnt1a].Obj.Assign_hard(Ndf);
{
if(Ndf==hard_link) {
continue; } };
int cnt2 = ((C_Type)Ndf.Obj).F_all_hard_.Count;
for(int cnt2a = 0 ; cnt2a < cnt2 ; ++cnt2a) {
df=((C_Type)Ndf.Obj).F_all_hard_[cnt2a].Obj.Assign_hard(df);
{
if(X_Hard.Contains(df)) {
continue; } };
X_Hard.Add_obj_hard(df);
Result=true; } }
return Result;
}catch(System.OutOfMemoryException ex6) {
 AL4_system.Any_exception(ex6);
 if(AL4_system.Recursion_counter>1) throw; return false ; }finally{Ndf.Ref_dec_hard();df.Ref_dec_hard();}}
}
}
