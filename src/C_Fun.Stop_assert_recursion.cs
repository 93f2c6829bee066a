/*
 * Compiles STOP and ASSERT statements into C_Case statements and analyses this function's call
 * graph after parsing. M_Check_recursive grows F_Call_functions_ into the transitive set of
 * callees through M_add_calling, caches its verdict, and reports recursion that is unmarked or
 * wrongly marked. The queries about recursive or stopping callees call it first, so they see the
 * full closure. M_Check_weak_arrays_passing follows parameters along their forwarding chains with
 * M_can_be_used_to_add_objects, using a visited set and the shared AL4_system.Recursion_counter.
 * Local references are Ref_obj hard links taken with Assign_hard and released with Ref_dec_hard in
 * finally blocks.
 */
using System;
using AL4;

namespace AL4_project
{
public partial class C_Fun : AL4_object
{
	public static Noneclass_C_Fun NoneObj_C_Fun;
	public DynAStr F_Names;
	public DynAObj F_Param;
	public bool F_Is_test; // local
	public int F_Line_start; // local
	/// <summary>
	/// Starts as the direct callees; M_Check_recursive appends every indirect callee, so after that
	/// call it holds the whole closure.
	/// </summary>
	public DynAObj F_Call_functions_; // local
	/// <summary>
	/// Read by index alongside F_Call_functions_ when the verbose recursion message is built;
	/// M_add_calling appends to both lists together.
	/// </summary>
	public DynAStr F_Call_from; // local
	public bool F_Recursive;
	public bool F_Has_stop;
	public int F_Usage_count;
	public Ref_obj F_Ancestor_;
	/// <summary>
	/// F_Passing_arrays, F_Weak_arrays_passing, F_Passing_to_function_ and F_Passing_as_param are
	/// read by the same index i: source line, array variable, callee and parameter position of one
	/// call.
	/// </summary>
	public DynAInt F_Passing_arrays;
	public DynAObj F_Weak_arrays_passing;
	public DynAObj F_Passing_to_function_;
	public DynAInt F_Passing_as_param;
	public DynAObj F_Overloaded_;
	public int F_assertions;
	/// <summary>
	/// Set on the first M_Check_recursive call so later calls return the cached RECURSIVE modifier
	/// instead of rebuilding the closure.
	/// </summary>
	public bool F_checked_recursive;
	/// <summary>
	/// Visited (function, parameter index) pairs for one M_can_be_used_to_add_objects query.
	/// </summary>
	private System.Collections.Generic.HashSet<Tuple<object, int>> F_params_passed_to_ = new System.Collections.Generic.HashSet<Tuple<object, int>>(); // local
    /// <summary>
    /// Per-method call counters, incremented on each entry; `++X == 0` only increments, its empty
    /// body does nothing.
    /// </summary>
    static int CNT_M_compile_stop;
    static int CNT_M_Scan_string_const;
    static int CNT_M_compile_assert;
    static int CNT_M_Check_recursive;
    static int CNT_M_Calling_any_recursive_fun;
    static int CNT_M_Overrides_any_calling_recursive_fun;
    static int CNT_M_Calling_any_having_stop;
    static int CNT_M_add_calling;
    static int CNT_M_Check_weak_arrays_passing;
    static int CNT_M_can_be_used_to_add_objects;
    static int CNT_M_should_optimize;
public virtual void M_compile_stop( DynAObj X_Block )
{
if( ++CNT_M_compile_stop == 0 ) { };
Ref_obj stmt = C_Case.NoneObj_C_Case.hard_link;
string str = "";
try
{
try
{
// Recorded before anything else so M_Calling_any_having_stop sees callers of this function as
// reaching a STOP.
F_Has_stop = true;
stmt = C_Case.New().Obj.Assign_hard( stmt );
stmt.Ref_dec_hard();
((C_Case)stmt.Obj.write).F_Work = C_Statement.E_work.STOP;//SK_STOP;
((C_Case)stmt.Obj.write).F_Line = ((C_Parser)F_Parse.Obj).F_Line;
((C_Case)stmt.Obj.write).F_Function_ = hard_link.Obj.Assign_weak( ((C_Case)stmt.Obj.write).F_Function_ );
((C_Case)stmt.Obj.write).F_Level = F_Current_level;
((C_Statement)stmt.Obj).M__Construct();
X_Block.Add_obj_hard( stmt );
// The scanned string becomes the constant operand of the STOP statement's condition expression.
str = M_Scan_string_const( 17 );//TYPE_C_STR_PTR
((C_Case)stmt.Obj.write).F_Condition = C_Expr.New().Obj.Assign_hard( ((C_Case)stmt.Obj.write).F_Condition );
((C_Case)stmt.Obj).F_Condition.Ref_dec_hard();
((C_Expr)((C_Case)stmt.Obj.write).F_Condition.Obj.write).F_Operation = C_Expr.E_operation.CONST;//OP_GEN;
((C_Expr)((C_Case)stmt.Obj.write).F_Condition.Obj.write).F_Var_arg = C_Var.New().Obj.Assign_hard( ((C_Expr)((C_Case)stmt.Obj.write).F_Condition.Obj.write).F_Var_arg );
((C_Expr)((C_Case)stmt.Obj).F_Condition.Obj).F_Var_arg.Ref_dec_hard();
((C_Var)((C_Expr)((C_Case)stmt.Obj.write).F_Condition.Obj.write).F_Var_arg.Obj.write).F_Type_ = ((C_Compiler)M_comp( F_Parse ).Obj).F_TYPE_STR.Obj.Assign_weak(((C_Var)((C_Expr)((C_Case)stmt.Obj.write).F_Condition.Obj.write).F_Var_arg.Obj.write).F_Type_ );
((C_Var)((C_Expr)((C_Case)stmt.Obj.write).F_Condition.Obj.write).F_Var_arg.Obj.write).F_Is_const = true;
((C_Var)((C_Expr)((C_Case)stmt.Obj.write).F_Condition.Obj.write).F_Var_arg.Obj.write).F_Str_c = str;
((C_Var)((C_Expr)((C_Case)stmt.Obj.write).F_Condition.Obj.write).F_Var_arg.Obj.write).F_Line = -1;
((C_Var)((C_Expr)((C_Case)stmt.Obj).F_Condition.Obj).F_Var_arg.Obj).M__Construct();
((C_Type)((C_Compiler)M_comp( F_Parse ).Obj).F_Current_class.Obj).M_Detect(C_Type.E_class_mod.STOPPING);
}
catch( OutOfMemoryException ex )
{
	AL4_system.Any_exception( ex );
	// Inside a counted recursion the exception is passed up, so only the outermost level reports
	// it and returns.
	if( AL4_system.Recursion_counter > 1 ) throw;
	return;
}
}
finally
{
	stmt.Ref_dec_hard();
}
}
public virtual string M_Scan_string_const(int X_Where )
{
if( ++CNT_M_Scan_string_const == 0 ) { };
string str = "";
str = ((C_Type)((C_Compiler)M_comp( F_Parse ).Obj).F_Current_class.Obj).M_Scan_string_const( X_Where );
return str;
}
public virtual void M_compile_assert( DynAObj X_Block )
{
if( ++CNT_M_compile_assert == 0 ) { };
Ref_obj for_obj = C_Statement.NoneObj_C_Statement.hard_link;
int sz = 0, i;
Ref_obj expr = C_Expr.NoneObj_C_Expr.hard_link;
Ref_obj stmt = C_Case.NoneObj_C_Case.hard_link;
try
{
try
{
F_assertions++;
if( !((C_Compiler)M_comp( F_Parse ).Obj).M_Generating_test() )
{
((C_Parser)F_Parse.Obj).M_Err( "ASSERT is allowed only in TEST blocks" );
}
// Any C_For anywhere in the enclosing nesting makes ASSERT an error, not only the innermost level.
sz = F_Nesting.Count;
for( i = 0; i < sz; i++ )
{
for_obj = F_Nesting[i].Obj.Assign_hard( for_obj );
if( !AL4_system.Is_none( AL4_system.As_obj( for_obj, C_For.NoneObj_C_For.hard_link ) ) )
{
((C_Parser)F_Parse.Obj).M_Err( "ASSERT is not allowed in FOR loops" );
}
}
// Remembers where the block ended so statements added by M_extract_new_operations can be found
// afterwards.
sz = X_Block.Count;
expr = C_Expr.M_Recognize_typed( F_Parse, 0 ).Obj.Assign_hard( expr );
M_extract_new_operations( expr, X_Block, 0 );
stmt = C_Case.New().Obj.Assign_hard( stmt );
stmt.Ref_dec_hard();
((C_Case)stmt.Obj.write).F_Work = C_Statement.E_work.ASSERT;//SK_ASSERT;
((C_Case)stmt.Obj.write).F_Line = ((C_Parser)F_Parse.Obj).F_Line;
((C_Case)stmt.Obj.write).F_Function_ = hard_link.Obj.Assign_weak( ((C_Case)stmt.Obj.write).F_Function_ );
((C_Case)stmt.Obj.write).F_Level = F_Current_level;
((C_Case)stmt.Obj.write).F_Condition = expr.Obj.Assign_hard( ((C_Case)stmt.Obj.write).F_Condition );
((C_Statement)stmt.Obj).M__Construct();
// An optional comma-separated second expression is parsed as the message; its extracted operations
// also land before the ASSERT.
if( ((C_Parser)F_Parse.Obj).M_Symbol( "," ) )
{
((C_Case)stmt.Obj.write).F_Formatted = C_Expr.M_Recognize_typed( F_Parse, 3 ).Obj.Assign_hard( ((C_Case)stmt.Obj.write).F_Formatted );
M_extract_new_operations( ((C_Case)stmt.Obj).F_Formatted, X_Block, 0 );
}
// Gives the helper statements extracted from the condition and message the ASSERT's line, so
// reports point at the assertion.
for( i = sz; i < X_Block.Count; i++ )
{
((C_Statement)X_Block[i].Obj.write).F_Line = ((C_Parser)F_Parse.Obj).F_Line;
}
// Appended last, so the extracted helper statements run before the assertion is checked.
X_Block.Add_obj_hard( stmt );
}
catch( OutOfMemoryException ex )
{
	AL4_system.Any_exception( ex );
	if( AL4_system.Recursion_counter > 1 ) throw;
	return;
}
}
finally
{
	for_obj.Ref_dec_hard();
	expr.Ref_dec_hard();
	stmt.Ref_dec_hard();
}
}
public virtual bool M_Check_recursive()
{
if( ++CNT_M_Check_recursive == 0 ) { };
bool ret = false;
bool has_recursive = false;
int loop_count = 0, sz = 0;
Ref_obj fcall = NoneObj_C_Fun.hard_link;
bool already = false;
string from = "";
try
{
if( F_checked_recursive )
{
	ret = F_Modifiers[E_fun_mod.RECURSIVE];
	return ret;
}
F_checked_recursive = true;
// Overloaded functions skip the analysis and return false; because the flag is already set, later
// calls return the modifier unchanged.
if( F_Overloaded_.Count > 0 )
{
	return ret;
}
// A direct self-call is recursion already; the closure is still computed for the other queries.
if( F_Call_functions_.Contains( hard_link ) )
{
	has_recursive = true;
}
((C_Parser)F_Parse.Obj.write).F_Line = F_Line_start;
// Fixed-point loop: each pass merges callees of callees, and a pass that adds nothing ends it.
// Example: A calls B, B calls C. Pass one adds C through B and returns 1; pass two finds nothing
// new, sz is 0, and the loop stops.
for( loop_count = 0; loop_count <= int.MaxValue - 1; loop_count++ )
{
	sz = 0;
	// The count is taken at the start of the pass, so functions appended during the pass are
	// expanded on the next pass.
	for( int j = 0, cnt = F_Call_functions_.Count; j < cnt; j++ )
	{
		fcall = F_Call_functions_[j].Obj.Assign_hard( fcall );
		sz += M_add_calling( fcall );
	}
	if( sz == 0 ) break;
}
F_Recursive = F_Call_functions_.Contains( hard_link );
// For indirect recursion, a callee already marked RECURSIVE sets already; the error is then left
// to that callee and this function returns true without marking itself.
if( F_Recursive && !has_recursive )
{
// Some function where this one is called may detect recursive stuff.
// Passing the infomation to those
for( int j = 0, cnt = F_Call_functions_.Count; j < cnt; j++ )
{
	fcall = F_Call_functions_[j].Obj.Assign_hard( fcall );
	if( ((C_Fun)fcall.Obj).F_Modifiers[E_fun_mod.RECURSIVE] )
	{
		already = true;
		break;
	}
}
}
if( F_Recursive )
{
if( F_Modifiers[E_fun_mod.RECURSIVE] || already )
{
	ret = true;
	return ret;
}
// Marked here so the cached answer for later calls is true and the errors below are reported once.
F_Modifiers[E_fun_mod.RECURSIVE] = true;
if( F_Is_test )
{
	((C_Parser)F_Parse.Obj).M_Err( "Test function " + M_Whole_name() + " is recursive. It is not allowed to create recursive test functions" );
}
// In verbose mode the detailed message with the caller chain is reported as well as the plain one
// below.
if( !already && ((C_Compiler)M_comp( F_Parse ).Obj).F_Verbose )
{
for( int i = 0, cnt = F_Call_functions_.Count; i < cnt; i++ )
{
	fcall = F_Call_functions_[i].Obj.Assign_hard( fcall );
	// Each line names a callee and the caller through which it was reached, one line per closure
	// entry.
	from += ((C_Type)((C_Fun)fcall.Obj).M_Class().Obj).F_Names[0] + "." + ((C_Fun)fcall.Obj).M_Whole_name() + " <-- " + F_Call_from[i] + '\r' + '\n';
}
((C_Parser)F_Parse.Obj).M_Err( "Function " + F_Names[F_Names.Count - 1] + " is recursive but it is not marked with the symbol RECURSIVE: " + AL4_system.Substring( from, 0, from.Length - 1 - 2 ) );
}
if( !already )
{
	((C_Parser)F_Parse.Obj).M_Err( "Function " + F_Names[F_Names.Count - 1] + " is recursive but it is not marked with the symbol RECURSIVE" );
}
((C_Type)((C_Compiler)M_comp( F_Parse ).Obj).F_Current_class.Obj).M_Detect(C_Type.E_class_mod.RECURSIVE);
ret = true;
return ret;
}
else if( F_Modifiers[E_fun_mod.RECURSIVE] )
{
((C_Parser)F_Parse.Obj).M_Warn( "Function " + F_Names[F_Names.Count - 1] + " is marked as RECURSIVE but this is not correct" );
}
return ret;
}
catch( OutOfMemoryException ex )
{
	AL4_system.Any_exception( ex );
	if( AL4_system.Recursion_counter > 1 ) throw;
	return false;
}
finally
{
	fcall.Ref_dec_hard();
}
}
public virtual bool M_Calling_any_recursive_fun()
{
if( ++CNT_M_Calling_any_recursive_fun == 0 ) { };
bool ret = false;
Ref_obj fcall = NoneObj_C_Fun.hard_link;
try
{
// Ensures F_Call_functions_ holds the full closure before it is scanned.
M_Check_recursive();
for( int j = 0, sz = F_Call_functions_.Count; j < sz; j++ )
{
fcall = F_Call_functions_[j].Obj.Assign_hard( fcall );
// Reads only the cached flag; a callee whose own M_Check_recursive has not yet run reports false
// here.
if( ((C_Fun)fcall.Obj).F_Recursive )
{
ret = true;
return ret;
}
}
return ret;
}
finally
{
	fcall.Ref_dec_hard();
}
}
public virtual bool M_Overrides_any_calling_recursive_fun()
{
if( ++CNT_M_Overrides_any_calling_recursive_fun == 0 ) { };
bool ret = false;
Ref_obj anc = NoneObj_C_Fun.hard_link;
int i;
try
{
anc = F_Ancestor_.Obj.Assign_hard( anc );
// Walks the ancestor chain for at most 1000 steps, stopping at the first none ancestor; this
// function itself is not checked.
for( i = 1; i <= 1000; i++ )
{
if( AL4_system.Is_none( anc ) )
{
return ret;
}
if( ((C_Fun)anc.Obj).M_Calling_any_recursive_fun() )
{
ret = true;
return ret;
}
anc = ((C_Fun)anc.Obj).F_Ancestor_.Obj.Assign_hard( anc );
}
return ret;
}
finally
{
	anc.Ref_dec_hard();
}
}
public virtual bool M_Calling_any_having_stop()
{
if( ++CNT_M_Calling_any_having_stop == 0 ) { };
bool ret = false;
Ref_obj fcall = NoneObj_C_Fun.hard_link;
try
{
M_Check_recursive();
for( int j = 0, sz = F_Call_functions_.Count; j < sz; j++ )
{
fcall = F_Call_functions_[j].Obj.Assign_hard( fcall );
if( ((C_Fun)fcall.Obj).F_Has_stop )
{
ret = true;
return ret;
}
}
return ret;
}
finally
{
	fcall.Ref_dec_hard();
}
}
/// <summary>
/// Merges X_F's callees into this function's list and returns how many were new; zero means the
/// closure is complete.
/// </summary>
public virtual int M_add_calling(Ref_obj X_F )
{
if( ++CNT_M_add_calling == 0 ) { };
int ret = 0, j, sz;
Ref_obj Fcall = NoneObj_C_Fun.hard_link;
string caller_name = "";
try
{
for( sz = ((C_Fun)X_F.Obj).F_Call_functions_.Count, j = 0; j < sz; j++ )
{
Fcall = ((C_Fun)X_F.Obj).F_Call_functions_[j].Obj.Assign_hard( Fcall );
if( !F_Call_functions_.Contains( Fcall ) )
{
ret++;
F_Call_functions_.Add_obj_weak( Fcall );
caller_name = ((C_Type)((C_Fun)X_F.Obj).M_Class().Obj).M_Whole_name();
caller_name = caller_name + "." + ((C_Fun)X_F.Obj).F_Names[0];
F_Call_from.Add( caller_name );
// Callers that are test functions neither trigger deprecation warnings nor count as uses of the
// callee.
if( !((C_Fun)X_F.Obj).F_Is_test )
{
((C_Fun)Fcall.Obj).M_Warn_about_deprecated();
((C_Fun)Fcall.Obj.write).F_Usage_count = ((C_Fun)Fcall.Obj).F_Usage_count + 1;
}
}
}
return ret;
}
catch( OutOfMemoryException ex )
{
	AL4_system.Any_exception( ex );
	if( AL4_system.Recursion_counter > 1 ) throw;
	return 0;
}
finally
{
	Fcall.Ref_dec_hard();
}
}
public virtual void M_Check_weak_arrays_passing()
{
if( ++CNT_M_Check_weak_arrays_passing == 0 ) { };
Ref_obj var = C_Var.NoneObj_C_Var.hard_link;
try
{
for( int i = 0, sz = F_Weak_arrays_passing.Count; i < sz; i++ )
{
var = F_Weak_arrays_passing[i].Obj.Assign_hard( var );
// Cleared before each query so a pair visited by an earlier array does not suppress its check.
F_params_passed_to_.Clear();
if( M_can_be_used_to_add_objects( F_Passing_to_function_[i], F_Passing_as_param[i] ) )
{
// The current class and parser line are switched to this function's context for the error and
// restored in the finally blocks even if reporting throws.
Ref_obj save_it = ((C_Compiler)M_comp( F_Parse ).Obj).F_Current_class;
try
{
((C_Compiler)M_comp( F_Parse ).Obj.write).F_Current_class = M_Class().Obj.Assign_hard( ((C_Compiler)M_comp( F_Parse ).Obj.write).F_Current_class );
int liei = ((C_Parser)F_Parse.Obj).F_Line;
try
{
((C_Parser)F_Parse.Obj.write).F_Line = F_Passing_arrays[i];
((C_Parser)F_Parse.Obj).M_Err( "Passing weak array " + ((C_Var)var.Obj).M_Whole_name() + " as a parameter to a function where it can be used to add new objects (or to pass to other such functions)" );

}
finally
{
((C_Parser)F_Parse.Obj.write).F_Line = liei;
}
}
finally
{
((C_Compiler)M_comp( F_Parse ).Obj.write).F_Current_class = save_it.Obj.Assign_hard( ((C_Compiler)M_comp( F_Parse ).Obj).F_Current_class );
}
}
}
}
finally
{
	var.Ref_dec_hard();
}
}
public virtual bool M_can_be_used_to_add_objects(Ref_obj X_F, int X_P )
{
if( ++CNT_M_can_be_used_to_add_objects == 0 ) { };
// The depth limit of 128 uses the shared counter, so enclosing counted recursion also counts
// toward it.
if( AL4_system.Recursion_counter > 128 ) throw new TooDeepRecursionException();
AL4_system.Recursion_counter++;
bool ret = false;
Ref_obj F = NoneObj_C_Fun.hard_link;
try
{
// Each function and parameter pair is visited only once per top-level query; without this the walk
// would loop on parameters passed around a cycle of functions. M_Check_weak_arrays_passing clears the set before
// each query.
if( !F_params_passed_to_.Add( Tuple.Create( (object)X_F.Obj, X_P ) ) )
{
return ret;
}
// A parameter flagged as used to add objects answers true at once; otherwise each function it is
// forwarded to is checked at the forwarded parameter position.
if( ((C_Var)((C_Fun)X_F.Obj).F_Param[X_P].Obj).F_Used_to_add_to )
{
ret = true;
return ret;
}
// F_Passed_to_other_ and F_Passed_as_param are read by the same index j.
for( int j = 0, sz = ((C_Var)((C_Fun)X_F.Obj).F_Param[X_P].Obj).F_Passed_to_other_.Count; j < sz; j++ )
{
F = ((C_Var)((C_Fun)X_F.Obj).F_Param[X_P].Obj).F_Passed_to_other_[j].Obj.Assign_hard( F );
ret = M_can_be_used_to_add_objects( F, ((C_Var)((C_Fun)X_F.Obj).F_Param[X_P].Obj).F_Passed_as_param[j] );
if( ret ) return ret;
}
return ret;
}
catch( OutOfMemoryException ex )
{
	AL4_system.Any_exception( ex );
	if( AL4_system.Recursion_counter > 1 ) throw;
	return false;
}
catch( TooDeepRecursionException ex )
{
	AL4_system.Any_exception( ex );
	// Nested levels rethrow so the exception unwinds to the outermost counted call, which reports
	// it and returns false; the finally still decrements the counter.
	if( AL4_system.Recursion_counter > 1 ) throw;
	return false;
}
finally
{
	AL4_system.Recursion_counter--;
	F.Ref_dec_hard();
}
}
public virtual bool M_should_optimize(string X_Flag )
{
if( ++CNT_M_should_optimize == 0 ) { };
bool ret = false;
// Delegates to the compiler, so the answer does not depend on this function.
ret = ((C_Compiler)M_comp( F_Parse ).Obj).M_Should_optimize( X_Flag );
return ret;
}
}
}
