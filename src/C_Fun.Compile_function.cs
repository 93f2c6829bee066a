/*
 * Compiles one parsed function of a class. M_compile_function makes this function the compiler's
 * current one and builds its local-variable list. It then reads the body in one of three forms: a
 * "= expression" turned into one RESULT assignment, a native string constant, or a statement
 * block. Afterwards it gives local variables their final names and checks for unused variables, an
 * unused THIS, overrides with no BASE call, and where the header's ':' is placed. Functions whose
 * final name is "-" go through M_compile_native_function and M_Interprete_native_code, which
 * record "///copy" files. Both recursive helpers share the AL4_system.Recursion_counter guard, and
 * every warning sets the shared parser F_Line for a moment and then restores it.
 */
using System;

namespace AL4_project
{

public partial class C_Fun:AL4.AL4_object
{
/// <summary>
/// Does a depth-first search of a statement list and its nested F_Block_ lists, and returns true as
/// soon as any statement's F_Work is RETURN. If nesting goes past 128 levels,
/// TooDeepRecursionException is thrown before the counter is raised and outside the try. Each
/// enclosing level that still sees the counter above 1 rethrows it. The level that sees 1 reports
/// it through Any_exception and returns false.
/// </summary>
public static Boolean M_return_statements_present(AL4.DynAObj X_St)
	{
	if (++(CNT_M_return_statements_present) == -0) {}
	if (AL4.AL4_system.Recursion_counter > 128) {throw new AL4.TooDeepRecursionException();}
	++AL4.AL4_system.Recursion_counter;
	Boolean Result = false;
	// Starts at the none statement so the finally block always has a reference to release, even
	// when the list is empty.
	AL4.Ref_obj R_Statement = C_Statement.NoneObj_C_Statement.hard_link;
	try
	{
	int N_Statements = X_St.Count;
	for (int I_Statement = 0; I_Statement < N_Statements; ++I_Statement)
	{
	// Passes the current reference to Assign_hard so the same slot is reused on every pass; the
	// finally block releases the last one held.
	R_Statement = X_St[I_Statement].Obj.Assign_hard(R_Statement);
	if (((C_Statement)R_Statement.Obj).F_Work == C_Statement.E_work.RETURN)
	{
	Result = true;
	return Result;
	}
	if (((C_Statement)R_Statement.Obj).F_Block_.Count > 0)
	{
	// Goes into a nested block only when it has statements, and stops at the first nested hit, so
	// later siblings are not searched.
	Result = M_return_statements_present( ((C_Statement)R_Statement.Obj).F_Block_ );
	if (Result)
	{
	return Result;
	}
	}
	}

	return Result;
	}
	catch (AL4.TooDeepRecursionException X_Except)
	{
	AL4.AL4_system.Any_exception(X_Except);
	if (AL4.AL4_system.Recursion_counter > 1) {throw;}
	return false;
	}
	finally
	{
	// Runs on every exit, including the early returns, so the counter shared by the recursive
	// helpers stays balanced.
	--AL4.AL4_system.Recursion_counter;
	R_Statement.Ref_dec_hard();
	}
	}

/// <summary>
/// Reads the body of a function marked with final name "-". It moves the shared parser back to the
/// function's start line and position and records F_Line_native there. It scans a string constant
/// only if F_Native_code is still empty, and then lets M_Interprete_native_code act on that text.
/// The closing "." must follow, and F_Line_end records where the function ended.
/// </summary>
public virtual void M_compile_native_function()
	{
	if (++(CNT_M_compile_native_function) == -0) {}
	((C_Parser)(this.F_Parse.Obj.write)).F_Line = this.F_Line_start;
	((C_Parser)(this.F_Parse.Obj.write)).F_Pos = this.F_Pos_start;
	this.F_Line_native = ((C_Parser)(this.F_Parse.Obj)).F_Line;
	if (this.F_Native_code.Equals("") )
	{
	// Argument 12 selects the scanning mode used here; M_compile_function uses 14 and 15 for its
	// own native cases.
	this.F_Native_code = M_Scan_string_const( 12 );
	}
	M_Interprete_native_code( M_comp(this.F_Parse) );
	if (((C_Parser)(this.F_Parse.Obj)).M_End_of_line())
	{
	((C_Parser)(this.F_Parse.Obj)).M_Fin();
	}
	((C_Parser)(this.F_Parse.Obj)).M_Wait(".");
	this.F_Line_end = ((C_Parser)(this.F_Parse.Obj)).F_Line;
	}

/// <summary>
/// Splits the native code at CR LF pairs and acts only on lines that begin with "///copy", ignoring
/// case, but not "///copy-". Every other line is skipped. For each matching line it keeps the
/// compiler's F_Copy_for_class list lined up with F_Copy_files, index for index.
/// </summary>
public virtual void M_Interprete_native_code(AL4.Ref_obj X_Ccomp)
	{
	if (++(CNT_M_Interprete_native_code) == -0) {}
	AL4.DynAStr VV = new AL4.DynAStr();
	String Code_line = "";
	int L1 = 0;
	int L2 = 0;
	AL4.Ref_obj R_Type = C_Type.NoneObj_C_Type.hard_link;
	try
	{
	VV.Clear();
	// Only a CR LF pair separates lines; a lone LF does not split the text.
	C_String_functions.M_Split( VV, this.F_Native_code, ""+((char)13)+((char)10) );
	int N_Lines = VV.Count;
	for (int I_Line = 0; I_Line < N_Lines; ++I_Line)
	{
	Code_line = VV[I_Line];
	if ((C_String_functions.M_Starting( C_String_functions.M_Lower( Code_line ), "///copy" ) && !C_String_functions.M_Starting( C_String_functions.M_Lower( Code_line ), "///copy-" )))
	{
	// Drops the eight characters of "///copy " and trims the rest, leaving the argument passed to
	// M_file_to_copy.
	Code_line = C_String_functions.M_Trim( AL4.AL4_system.Substring( Code_line, "///copy ".Length, Code_line.Length - 1 ) );
	}
	else
	{
	continue;
	}
	L1 = ((C_Compiler)(X_Ccomp.Obj)).F_Copy_files.Count;
	L2 = ((C_Compiler)(X_Ccomp.Obj)).F_Copy_files_test.Count;
	// Resets R_Type to the none type for each matching line; it is used as the filler for copy
	// entries this function did not add.
	R_Type = C_Type.NoneObj_C_Type.hard_link.Obj.Assign_hard(R_Type);
	// Fills F_Copy_for_class with none entries up to the current length of F_Copy_files. For
	// example, with 3 copy files and 1 class entry, indexes 1 and 2 get the none type.
	int I_First_none = ((C_Compiler)(X_Ccomp.Obj)).F_Copy_for_class.Count;
	int I_Last_none = L1 -  1;
	for (int I_Copy= I_First_none;I_Copy<=I_Last_none;++I_Copy)
	{
	((C_Compiler)(X_Ccomp.Obj.write)).F_Copy_for_class.Add_obj_hard(R_Type);
	}
	// Both calls use the same argument, first with false and then with true; which list each fills
	// is decided inside M_file_to_copy.
	M_file_to_copy( Code_line, X_Ccomp, false );
	M_file_to_copy( Code_line, X_Ccomp, true );
	// Entries that M_file_to_copy just appended to F_Copy_files get this function's class.
	// Continuing the example, if a fourth file was added, index 3 gets M_Class().
	int I_First_class = ((C_Compiler)(X_Ccomp.Obj)).F_Copy_for_class.Count;
	int I_Last_class = ((C_Compiler)(X_Ccomp.Obj)).F_Copy_files.Count -  1;
	for (int I_Copy= I_First_class;I_Copy<=I_Last_class;++I_Copy)
	{
	((C_Compiler)(X_Ccomp.Obj.write)).F_Copy_for_class.Add_obj_hard( M_Class() );
	}
	}

	return;
	}
	catch (System.OutOfMemoryException X_Except)
	{
	AL4.AL4_system.Any_exception(X_Except);
	if (AL4.AL4_system.Recursion_counter > 1) {throw;}
	return;
	}
	finally
	{
	VV.Dispose();
	R_Type.Ref_dec_hard();
	}
	}

/// <summary>
/// Drives the compilation of one function. It first handles the "-" native case and picks a final
/// name if none was given. Then it swaps itself in as the compiler's F_Current_fun and builds
/// F_Local_var in a fixed order: RESULT, THIS (if not STATIC), the parameters, then the stored
/// parameter. Next it parses the body and applies the checks that follow. Parse errors go to M_Err
/// and warnings go to M_Warn; none of them stop the method.
/// </summary>
public virtual void M_compile_function()
	{
	if (++(CNT_M_compile_function) == -0) {}
	AL4.Ref_obj R_Class = C_Type.NoneObj_C_Type.hard_link;
	AL4.Ref_obj R_Fun = C_Var.NoneObj_C_Var.hard_link;
	AL4.Ref_obj R_Param = C_Var.NoneObj_C_Var.hard_link;
	String S_Token = "";
	String S1 = "";
	String S2 = "";
	Boolean B_This_Used_difference = false;
	AL4.Ref_obj R_Assign = C_Assign.NoneObj_C_Assign.hard_link;
	Boolean B_New_operators_extracted = false;
	int I_EOL_style_ = 0;
	AL4.Ref_obj R_Block_St = C_Statement.NoneObj_C_Statement.hard_link;
	Boolean B_Needs_internal_call = false;
	AL4.Ref_obj R_L = C_Var.NoneObj_C_Var.hard_link;
	Boolean B_Multiple_lines = false;
	Boolean B_Some_local_variables_are_not_used = false;
	int I_Line_before = 0;
	int I_Line_saved = 0;
	try
	{
	// Reset at the start of each compilation so a value left over from an earlier function is not
	// carried into this one.
	this.F_Fix_last_dest = false;
	if (((C_Compiler)(M_comp(this.F_Parse).Obj)).F_Verbose3)
	{
	System.Console.Write( ""+("compiling function ")+(M_Whole_name())+(", Line_start = ")+(AL4.AL4_system.Str( this.F_Line_start ))+((char)13)+((char)10) );
	}
	R_Class = ((C_Compiler)(M_comp(this.F_Parse).Obj)).F_Current_class.Obj.Assign_hard(R_Class);
	((C_Parser)(this.F_Parse.Obj.write)).F_Line = this.F_Line_start;
	if (this.F_Final_name == "-")
	{
	M_compile_native_function();
	return;
	}
	if (this.F_Final_name == "")
	{
	// Asks the owning class for a name only when none was set, so an explicitly given final name
	// is kept.
	this.F_Final_name = ((C_Type)(R_Class.Obj)).M_Next_final_name( this.F_Names );
	}

	// Saves the enclosing current function; the finally block puts it back, so nested function
	// compilations leave the compiler state as they found it.
	AL4.Ref_obj R_Previous_fun = ((C_Compiler)(M_comp(this.F_Parse).Obj)).F_Current_fun;
	try
	{
	((C_Compiler)(M_comp(this.F_Parse).Obj.write)).F_Current_fun = hard_link.Obj.Assign_hard(((C_Compiler)(M_comp(this.F_Parse).Obj.write)).F_Current_fun);
	// Cleared first, so calling this method again rebuilds the local list instead of appending to
	// it.
	this.F_Local_var.Clear();
	if (!AL4.AL4_system.Is_none(this.F_Result))
	{
	// RESULT starts with a reference count of 1 and marked as read, so the unused-variable scan
	// below never sees it at zero because of this setup.
	this.F_Local_var.Add_obj_hard(this.F_Result);
	((C_Var)(this.F_Result.Obj.write)).F_Count_ref = 1;
	((C_Var)(this.F_Result.Obj.write)).F_Used_for_r = true;
	// This is an else-if chain, so at most one of these three result-type errors is reported per
	// function.
	if ((((C_Type)(((C_Var)(this.F_Result.Obj)).F_Type_.Obj)).F_Kind == C_Type.E_kind_type.STRUCTURE&&this.F_Modifiers[C_Fun.E_fun_mod.NATIVE]))
	{
	((C_Parser)(this.F_Parse.Obj)).M_Err("It is not allowed to return a structure as a result of a native function");
	}
	else if (( !AL4.AL4_system.Is_none(this.F_Ancestor_) && !this.M_Variables_compat(this.F_Result, ((C_Fun)(this.F_Ancestor_.Obj)).F_Result)))
	{
	((C_Parser)(this.F_Parse.Obj)).M_Err("Result type is not compatible with result type of the ancestor method");
	}
	else if ((((C_Type)(((C_Var)(this.F_Result.Obj)).F_Type_.Obj)).F_Kind != C_Type.E_kind_type.CLASS&&this.F_Modifiers[C_Fun.E_fun_mod.NEW]))
	{
	((C_Parser)(this.F_Parse.Obj)).M_Err("Modifier NEW is applicable only for functions returning an object of a class");
	}
	}
	// Instance functions get an implicit variable named THIS, typed with the current class, whose
	// final name is "this".
	if (!this.F_Modifiers[C_Fun.E_fun_mod.STATIC])
	{
	R_Fun = C_Var.New().Obj.Assign_hard(R_Fun);
	R_Fun.Ref_dec_hard();
	((C_Var)(R_Fun.Obj.write)).F_In_fun_ = hard_link.Obj.Assign_weak(((C_Var)(R_Fun.Obj.write)).F_In_fun_);
	((C_Var)(R_Fun.Obj.write)).F_Names.Add("THIS");
	((C_Var)(R_Fun.Obj.write)).F_Type_ = R_Class.Obj.Assign_weak(((C_Var)(R_Fun.Obj.write)).F_Type_);
	((C_Var)(R_Fun.Obj.write)).F_Line = this.F_Line_start;
	((C_Var)(R_Fun.Obj)).M__Construct();
	this.F_Local_var.Add_obj_hard(R_Fun);
	((C_Var)(this.F_Local_var[this.F_Local_var.Count -  1].Obj)).M_Set_final_name("this");
	}
	int N_Params = this.F_Param.Count;
	for (int I_Param = 0; I_Param < N_Params; ++I_Param)
	{
	R_Param = this.F_Param[ I_Param].Obj.Assign_hard(R_Param);
	int N_Names = ((C_Var)(R_Param.Obj)).F_Names.Count;
	for (int I_Name = 0; I_Name < N_Names; ++I_Name)
	{
	S_Token = ((C_Var)(R_Param.Obj)).F_Names[ I_Name];
	// Every parameter name, aliases included, goes into F_all_id.
	this.F_all_id.Add(S_Token);
	}
	this.F_Local_var.Add_obj_hard(R_Param);
	if ((((C_Type)(((C_Var)(R_Param.Obj)).F_Type_.Obj)).F_Kind == C_Type.E_kind_type.STRUCTURE&&this.F_Modifiers[C_Fun.E_fun_mod.NATIVE]))
	{
	((C_Parser)(this.F_Parse.Obj)).M_Err("It is not allowed to pass a structure to a native function");
	}
	// Parameters that are not arrays become read-only inside the body.
	if (!((C_Var)(R_Param.Obj)).F_Is_array)
	{
	((C_Var)(R_Param.Obj.write)).F_Modifier[C_Var.E_var_mod.READ] = true;
	}
	// Parameters are matched to the ancestor's parameters by position. Enum types are printed
	// qualified by their base type so the error message tells the two types apart.
	if (( !AL4.AL4_system.Is_none(this.F_Ancestor_) && !this.M_Variables_compat(R_Param, ((C_Fun)(this.F_Ancestor_.Obj)).F_Param[I_Param])))
	{
	S1 = ((C_Type)(((C_Var)(R_Param.Obj)).F_Type_.Obj)).M_Whole_name();
	if (((C_Type)(((C_Var)(R_Param.Obj)).F_Type_.Obj)).F_Kind == C_Type.E_kind_type.ENUM)
	{
	S1 = ((C_Type)(((C_Type)(((C_Var)(R_Param.Obj)).F_Type_.Obj)).F_Base_.Obj)).M_Whole_name() + "."+(S1);
	}
	S2 = "";
	S2 = ((C_Type)(((C_Var)(((C_Fun)(this.F_Ancestor_.Obj)).F_Param[I_Param].Obj)).F_Type_.Obj)).M_Whole_name();
	if (((C_Type)(((C_Var)(((C_Fun)(this.F_Ancestor_.Obj)).F_Param[I_Param].Obj)).F_Type_.Obj)).F_Kind == C_Type.E_kind_type.ENUM)
	{
	S2 = ((C_Type)(((C_Type)(((C_Var)(((C_Fun)(this.F_Ancestor_.Obj)).F_Param[I_Param].Obj)).F_Type_.Obj)).F_Base_.Obj)).M_Whole_name() + "."+(S2);
	}
	((C_Parser)(this.F_Parse.Obj)).M_Err( ""+("Parameter ")+(((C_Var)(R_Param.Obj)).F_Names[ 0])+(" of type ")+(S1)+(" (")+(C_Type.Names_E_kind_type[((C_Type)(((C_Var)(R_Param.Obj)).F_Type_.Obj)).F_Kind])+(") is not compatible with correspondent parameter ")+(((C_Var)(((C_Fun)(this.F_Ancestor_.Obj)).F_Param[I_Param].Obj)).F_Names[ 0])+(" of type ")+(S2)+(" (")+(C_Type.Names_E_kind_type[((C_Type)(((C_Var)(((C_Fun)(this.F_Ancestor_.Obj)).F_Param[I_Param].Obj)).F_Type_.Obj)).F_Kind])+(")") );
	}
	}
	if (!AL4.AL4_system.Is_none(this.F_Stored_param))
	{
	this.F_Local_var.Add_obj_hard(this.F_Stored_param);
	}
	if (((C_Compiler)(M_comp(this.F_Parse).Obj)).F_Verbose3)
	{
	System.Console.Write( ""+("start compiling ")+(M_Whole_name())+(", Line_start=")+(AL4.AL4_system.Str( this.F_Line_start ))+((char)13)+((char)10) );
	}
	((C_Parser)(this.F_Parse.Obj.write)).F_Line = this.F_Line_start;
	((C_Parser)(this.F_Parse.Obj.write)).F_Pos = this.F_Pos_start;
	// The "= expression" form: it builds an ASSIGN statement at level 0 whose destination is
	// RESULT and whose source is parsed with the result type's kind. Setting
	// B_This_Used_difference turns off the colon-placement warning later on.
	if (( !AL4.AL4_system.Is_none(this.F_Result) && ((C_Parser)(this.F_Parse.Obj)).M_Symbol("=") ))
	{
	B_This_Used_difference = true;
	R_Assign = C_Assign.New().Obj.Assign_hard(R_Assign);
	R_Assign.Obj.Owned_by(hard_link);
	((C_Assign)(R_Assign.Obj.write)).F_Line = ((C_Parser)(this.F_Parse.Obj)).F_Line;
	((C_Assign)(R_Assign.Obj.write)).F_Function_ = hard_link.Obj.Assign_weak(((C_Assign)(R_Assign.Obj.write)).F_Function_);
	((C_Assign)(R_Assign.Obj.write)).F_Work = C_Statement.E_work.ASSIGN;
	((C_Assign)(R_Assign.Obj.write)).F_Level = 0;
	((C_Assign)(R_Assign.Obj.write)).F_Dest = C_Expr.New().Obj.Assign_hard(((C_Assign)(R_Assign.Obj.write)).F_Dest);
	((C_Assign)(R_Assign.Obj)).F_Dest.Ref_dec_hard();
	((C_Expr)(((C_Assign)(R_Assign.Obj.write)).F_Dest.Obj.write)).F_Operation = C_Expr.E_operation.VAR;
	((C_Expr)(((C_Assign)(R_Assign.Obj.write)).F_Dest.Obj.write)).F_Var_arg = M_Search_var("RESULT", !((C_Parser)(this.F_Parse.Obj)).F_Case_insensitive).Obj.Assign_hard(((C_Expr)(((C_Assign)(R_Assign.Obj.write)).F_Dest.Obj.write)).F_Var_arg);
	((C_Statement)(R_Assign.Obj)).M__Construct();
	((C_Var)(((C_Expr)(((C_Assign)(R_Assign.Obj.write)).F_Dest.Obj.write)).F_Var_arg.Obj.write)).F_Used_for_w = true;
	((C_Assign)(R_Assign.Obj.write)).F_Source = C_Expr.M_Recognize_typed( this.F_Parse, ((C_Type)(((C_Var)(this.F_Result.Obj)).F_Type_.Obj)).F_Kind ).Obj.Assign_hard(((C_Assign)(R_Assign.Obj.write)).F_Source);
	// Pulls new-operations out of the source into F_Block before the assignment is added, so they
	// come before it in the block.
	M_extract_new_operations( ((C_Assign)(R_Assign.Obj)).F_Source, this.F_Block, 0 );
	this.F_Block.Add_obj_hard(R_Assign);
	if (((C_Parser)(this.F_Parse.Obj)).M_End_of_line())
	{
	((C_Parser)(this.F_Parse.Obj)).M_Fin();
	}
	((C_Parser)(this.F_Parse.Obj)).M_Wait(".");
	}
	else
	{
	// A function whose start line is 0 or less gets no body parsing here, but the checks that
	// follow still run.
	if (this.F_Line_start > 0)
	{
	if (((C_Parser)(this.F_Parse.Obj)).M_End_of_line())
	{
	((C_Parser)(this.F_Parse.Obj)).M_Fin();
	}
	((C_Parser)(this.F_Parse.Obj)).M_Skip_sp();
	// For a NATIVE function, a body that begins with '"' or '@' is read as a string constant.
	// F_Ending_incl is restored afterwards even if scanning throws.
	if (((this.F_Modifiers[C_Fun.E_fun_mod.NATIVE]) && (""+'"'+"@").Contains( ((C_Parser)(this.F_Parse.Obj)).M_Next_char() )))
	{
	bool B_Ending_incl_saved = ((C_Parser)(this.F_Parse.Obj)).F_Ending_incl;
	try
	{
	this.F_Line_native = ((C_Parser)(this.F_Parse.Obj)).F_Line;
	this.F_Native_code = M_Scan_string_const( 14 );
	}
	finally
	{
	((C_Parser)(this.F_Parse.Obj.write)).F_Ending_incl = B_Ending_incl_saved;
	}
	}
	else
	{
	M_compile_block( this.F_Block );
	this.F_Line_native = ((C_Parser)(this.F_Parse.Obj)).F_Line;
	// Set from the NATIVE modifier. When it is true, the block must be followed by NATIVE, an
	// optional ':' and a string constant scanned with mode 15.
	B_New_operators_extracted = this.F_Modifiers[C_Fun.E_fun_mod.NATIVE];
	}
	if (B_New_operators_extracted)
	{
	((C_Parser)(this.F_Parse.Obj)).M_Wait("NATIVE");
	}
	if (B_New_operators_extracted)
	{
	((C_Parser)(this.F_Parse.Obj)).M_Symbol(":");
	}
	if (B_New_operators_extracted)
	{
	I_EOL_style_ = 15;
	this.F_Native_code = M_Scan_string_const( I_EOL_style_ );
	}
	if (((C_Parser)(this.F_Parse.Obj)).M_End_of_line())
	{
	((C_Parser)(this.F_Parse.Obj)).M_Fin();
	}
	((C_Parser)(this.F_Parse.Obj)).M_Wait(".");
	((C_Parser)(this.F_Parse.Obj)).M_Fin();
	}
	}
	this.F_Line_end = ((C_Parser)(this.F_Parse.Obj)).F_Line;
	// Runs after the body is compiled, so locals declared inside the body also get final names.
	M_unique_final_names();
	int N_Statements = this.F_Block.Count;
	// Only top-level statements are checked. Work values 4, 5, 7, 8 and 9 mark the function as
	// needing an internal call; any other value leaves it trivial.
	for (int I_Statement = 0; I_Statement < N_Statements; ++I_Statement)
	{
	R_Block_St = this.F_Block[ I_Statement].Obj.Assign_hard(R_Block_St);
	switch( ((C_Statement)(R_Block_St.Obj)).F_Work )
	{
	case 0:
	case 1:
	case 2:
	case 3:
	case 6:
	case 10:
	case 11:
	case 12:
	case 13:
	case 14:
	case 15:
	break;
	case 4:
	case 5:
	case 7:
	case 8:
	case 9:
	B_Needs_internal_call = true;
	break;
	}
	}
	if (!B_Needs_internal_call)
	{
	// This only ever sets the flag to true; it never clears it.
	this.F_Is_trivial = true;
	}
	// Native functions stop here, after M_Detect(1) on the current class, so none of the usage and
	// layout checks apply to them.
	if (this.F_Modifiers[C_Fun.E_fun_mod.NATIVE])
	{
	((C_Type)(((C_Compiler)(M_comp(this.F_Parse).Obj)).F_Current_class.Obj)).M_Detect(1);
	return ;
	}
	int N_Locals = this.F_Local_var.Count;
	for (int I_Local = 0; I_Local < N_Locals; ++I_Local)
	{
	R_L = this.F_Local_var[ I_Local].Obj.Assign_hard(R_L);
	// The variable must have a zero reference count, not be THIS, have no dummy word in its last
	// name, not come from LIKE, and the function must not be an overload.
	if (( ((C_Var)(R_L.Obj)).F_Count_ref == 0&&( !((C_Var)(R_L.Obj)).F_Names[ 0].Equals("THIS") &&!C_String_functions.M_Upper( ((C_Var)(R_L.Obj)).F_Names[( ((C_Var)(R_L.Obj)).F_Names.Count -  1)] ).Contains(((C_Parser)(this.F_Parse.Obj)).F_Dummy_word) )&&( !((C_Var)(R_L.Obj)).F_From_LIKE&&!this.F_Is_overload ) ))
	{
	// The first warning is for non-RESULT variables in a non-empty body that were not declared in
	// debug, whose names do not start with '_', and where no syntax name is set. It bumps the
	// count so the variable is no longer at zero.
	if ((!((C_Var)(R_L.Obj)).F_Names[ 0].Equals("RESULT") && ( (this.F_Block.Count > 0)&& ( ( (!((C_Var)(R_L.Obj)).F_Declared_in_debug && !AL4.AL4_system.Single_symbol( ((C_Var)(R_L.Obj)).F_Names[ 0], 0 ).Equals("_") ) && ((C_Parser)(this.F_Parse.Obj)).F_Syntax_name.Equals("") ) ) )))
	{
	// Points the parser at the variable's declaration line so the warning shows there, then
	// restores the parser's line in finally.
	I_Line_before = ((C_Parser)(this.F_Parse.Obj)).F_Line;
	try
	{
	((C_Parser)(this.F_Parse.Obj.write)).F_Line = ((C_Var)(R_L.Obj)).F_Line;
	((C_Parser)(this.F_Parse.Obj)).M_Warn(""+("Variable ")+(((C_Var)(R_L.Obj)).M_Whole_name())+(" was not used in function ")+(this.F_Names[( this.F_Names.Count -  1)])+(" but it has not word 'dummy' in its name"));
	((C_Var)(R_L.Obj.write)).F_Count_ref = ((C_Var)(R_L.Obj)).F_Count_ref +   1;
	}
	finally
	{
	((C_Parser)(this.F_Parse.Obj.write)).F_Line = I_Line_before;
	}
	}
	else if (( this.F_Block.Count > 0 && ( ( !C_String_functions.M_Upper( this.F_Names[( this.F_Names.Count -  1)] ).Contains(((C_Parser)(this.F_Parse.Obj)).F_Dummy_word) &&  AL4.AL4_system.Is_none(this.F_Ancestor_) )&& ( !AL4.AL4_system.Single_symbol( ((C_Var)(R_L.Obj)).F_Names[ 0], 0 ).Equals("_") &&  ((C_Parser)(this.F_Parse.Obj)).F_Syntax_name.Equals("") ) ) ))
	{
	((C_Parser)(this.F_Parse.Obj)).M_Warn( ""+( ((C_Var)(R_L.Obj)).F_Names[ 0])+(" variable was not assigned in function ")+(M_Whole_name())+( " but the function is not marked with key 'dummy'" ));
	}
	}
	else if ((( !((C_Var)(R_L.Obj)).F_Is_loop && ((C_Var)(R_L.Obj)).F_Count_ref > 0 )&&C_String_functions.M_Upper( ((C_Var)(R_L.Obj)).F_Names[( ((C_Var)(R_L.Obj)).F_Names.Count -  1)] ).Contains(((C_Parser)(this.F_Parse.Obj)).F_Dummy_word) && ((C_Parser)(this.F_Parse.Obj)).F_Syntax_name.Equals("") ))
	{
	// This third case warns about the opposite problem: a variable that is not a loop variable, is
	// used, and yet has the dummy word in its name.
	I_Line_saved = ((C_Parser)(this.F_Parse.Obj)).F_Line;
	try
	{
	((C_Parser)(this.F_Parse.Obj.write)).F_Line = ((C_Var)(R_L.Obj)).F_Line;
	((C_Parser)(this.F_Parse.Obj)).M_Warn(""+("Variable ")+(((C_Var)(R_L.Obj)).M_Whole_name())+(" was used in function ")+(this.F_Names[( this.F_Names.Count -  1)])+(" but it has word 'dummy' in its name"));
	}
	finally
	{
	((C_Parser)(this.F_Parse.Obj.write)).F_Line = I_Line_saved;
	}
	}
	}
	// Warns when an instance method never uses THIS. It is skipped for constructors and
	// destructors, "_Construct" and "_Destruct", empty bodies, names with the dummy word or
	// PROTOTYPE, overrides, TRAP functions, and when a syntax name is set.
	if ((( !this.F_Modifiers[C_Fun.E_fun_mod.STATIC]&& !this.F_This_used&& this.hard_link != ((C_Type)(this.M_Class().Obj)).F_Construct&& this.hard_link != ((C_Type)(this.M_Class().Obj)).F_Destruct )&&( !new AL4.FixAStr(new string[] {"_Construct","_Destruct"}).Contains( this.F_Names[( this.F_Names.Count -  1)] ) && ( (this.F_Block.Count > 0)&& ( !C_String_functions.M_Upper( this.F_Names[( this.F_Names.Count -  1)] ).Contains(((C_Parser)(this.F_Parse.Obj)).F_Dummy_word) && ( AL4.AL4_system.Is_none(this.F_Ancestor_)&& ( !this.F_Modifiers[C_Fun.E_fun_mod.TRAP] && (!C_String_functions.M_Upper( this.F_Names[( this.F_Names.Count -  1)] ).Contains("PROTOTYPE") &&  ((C_Parser)(this.F_Parse.Obj)).F_Syntax_name.Equals("")) ) ) )) )))
	{
	I_Line_before = ((C_Parser)(this.F_Parse.Obj)).F_Line;
	try
	{
	((C_Parser)(this.F_Parse.Obj.write)).F_Line = this.F_Line_start;
	((C_Parser)(this.F_Parse.Obj)).M_Warn( ""+("THIS is not used though function is not declared as static FUNCTION: ")+(this.F_Names[( this.F_Names.Count -  1)])+(" (Or mark is a prototype to override it in an inheritance class including word 'PROTOTYPE' into its last name)") );
	}
	finally
	{
	((C_Parser)(this.F_Parse.Obj.write)).F_Line = I_Line_before;
	}
	}
	((C_Parser)(this.F_Parse.Obj.write)).F_Line = this.F_Line_start;
	// Only applies to an override with no result that neither calls BASE nor is marked REPLACE,
	// and that is not a constructor or destructor. It also needs the ancestor to have its own
	// ancestor or a non-empty body, so overriding an empty root method is allowed.
	if ((( ( !AL4.AL4_system.Is_none(this.F_Ancestor_) &&  AL4.AL4_system.Is_none(this.F_Result) )&& ( !this.F_Calls_base &&!this.F_Modifiers[C_Fun.E_fun_mod.REPLACE] )&&this.hard_link != ((C_Type)(this.M_Class().Obj)).F_Construct&&this.hard_link != ((C_Type)(this.M_Class().Obj)).F_Destruct )&&( !AL4.AL4_system.Is_none(((C_Fun)(this.F_Ancestor_.Obj)).F_Ancestor_) ||  (((C_Fun)(this.F_Ancestor_.Obj)).F_Block.Count != 0) )) )
	{
	((C_Parser)(this.F_Parse.Obj)).M_Err( ""+("Function ")+(((C_Fun)(this.hard_link.Obj)).F_Names[ 0])+(" overrides base method ")+(((C_Type)(((C_Fun)(this.F_Ancestor_.Obj)).M_Class().Obj)).F_Names[ 0])+(".")+(((C_Fun)(this.F_Ancestor_.Obj)).F_Names[ 0])+(" but does not call it (BASE) and has not replacing it (REPLACE)") );
	}
	// The colon-layout check runs only when the body has more than one statement, counting nested
	// ones.
	if (M_count_statements( this.F_Block ) > 1)
	{
	// The header counts as multi-line if it holds an LF or if the next non-blank source line
	// starts with "==>". That continuation line is then appended after a CR LF.
	S1 = C_String_functions.M_TrimR( ((C_Parser)(this.F_Parse.Obj)).F_Source[ this.F_Header_line] );
	B_Multiple_lines = S1.Contains( ""+((char)10) );
	int I_First_line = this.F_Header_line +   1;
	int I_Last_line = ((C_Parser)(this.F_Parse.Obj)).F_Source.Count -  1;
	for (int I_Line= I_First_line;I_Line<=I_Last_line;++I_Line)
	{
	S2 = C_String_functions.M_Trim( ((C_Parser)(this.F_Parse.Obj)).F_Source[ I_Line] );
	if (S2.Equals("") )
	{
	continue;
	}
	if (C_String_functions.M_Starting( S2, "==>" ))
	{
	S1 = ""+(S1)+((char)13)+((char)10)+(S2);
	B_Multiple_lines = true;
	}
	break;
	}
	// Walks backwards from the second-to-last character, skipping spaces and tabs. The flag
	// becomes true only if a CR or LF is reached first.
	int I_Last_pos = S1.Length -  2;
	int I_First_pos = 0;
	for (int I_Pos= I_Last_pos;I_Pos>=I_First_pos;--I_Pos)
	{
	if (new AL4.FixAStr(new string[] {""+((char)13),""+((char)10)}).Contains(AL4.AL4_system.Single_symbol( S1, I_Pos )) )
	{
	B_Some_local_variables_are_not_used = true;
	break;
	}
	if (!(""+(" ")+((char)9)).Contains(AL4.AL4_system.Single_symbol( S1, I_Pos )) )
	{
	break;
	}
	}
	// The flag stays true only when the header also ends with ':'. For example, "f(x)\r\n:"
	// passes, while "f(x):" is false, so a multi-line header ending that way is warned about. A
	// header of fewer than two characters leaves the loop unrun and the flag false.
	B_Some_local_variables_are_not_used = (B_Some_local_variables_are_not_used&& AL4.AL4_system.Single_symbol( S1, (S1.Length -  1) ).Equals(":"));
	if ((( B_Multiple_lines&& !B_This_Used_difference&& !B_Some_local_variables_are_not_used )&& !this.F_Modifiers[C_Fun.E_fun_mod.NATIVE] ))
	{
	I_Line_before = ((C_Parser)(this.F_Parse.Obj)).F_Line;
	try
	{
	((C_Parser)(this.F_Parse.Obj.write)).F_Line = this.F_Line_start;
	((C_Parser)(this.F_Parse.Obj)).M_Warn("Symbol ':' should be placed in a separate line if function header contains several lines");
	}
	finally
	{
	((C_Parser)(this.F_Parse.Obj.write)).F_Line = I_Line_before;
	}
	}
	}
	if (this.F_Modifiers[C_Fun.E_fun_mod.NEW])
	{
	// Functions marked NEW get one more check on where RESULT is assigned.
	this.M_check_all_assignments_to_RESULT_are_last();
	}
	}
	finally
	{
	((C_Compiler)(M_comp(this.F_Parse).Obj.write)).F_Current_fun = R_Previous_fun.Obj.Assign_hard(((C_Compiler)(M_comp(this.F_Parse).Obj)).F_Current_fun);
	}
	}
	catch (System.OutOfMemoryException X_Except)
	{
	AL4.AL4_system.Any_exception(X_Except);
	if (AL4.AL4_system.Recursion_counter > 1) {throw;}
	return;
	}
	finally
	{
	// Each local reference is released whatever path the method took, including the early returns.
	R_Class.Ref_dec_hard();
	R_Fun.Ref_dec_hard();
	R_Param.Ref_dec_hard();
	R_Assign.Ref_dec_hard();
	R_Block_St.Ref_dec_hard();
	R_L.Ref_dec_hard();
	}
	}

/// <summary>
/// Gives every local variable a final name in two passes. The first pass records names already set
/// in F_All_final, generates names for the rest, and reports an error if one comes out empty.
/// Replaced variables are skipped in that pass. The second pass copies each replacement's final
/// name, so it works even when the replacement comes later in F_Local_var.
/// </summary>
public virtual void M_unique_final_names()
	{
	if (++(CNT_M_unique_final_names) == -0) {}
	AL4.Ref_obj R_L = C_Var.NoneObj_C_Var.hard_link;
	try
	{
	int N_Locals = this.F_Local_var.Count;
	for (int I_Local = 0; I_Local < N_Locals; ++I_Local)
	{
	R_L = this.F_Local_var[ I_Local].Obj.Assign_hard(R_L);
	if (!((C_Var)(R_L.Obj)).M_Final_name().Equals(""))
	{
	// Adds the name only if it is not already there, so the same name is stored once.
	if (!this.F_all_final.Contains( ((C_Var)(R_L.Obj)).M_Final_name() ))
	{
	this.F_all_final.Add( ((C_Var)(R_L.Obj)).M_Final_name() );
	}
	}
	else
	{
	if (((C_Var)(R_L.Obj)).F_Replaced)
	{
	continue;
	}
	((C_Var)(R_L.Obj)).M_Set_final_name( this.M_var_final_name( ((C_Var)(R_L.Obj)).F_Names ) );
	if (((C_Var)(R_L.Obj)).M_Final_name().Equals(""))
	{
	((C_Parser)(this.F_Parse.Obj)).M_Err("Can not make final name for variable "+( ((C_Var)(R_L.Obj)).F_Names[( ((C_Var)(R_L.Obj)).F_Names.Count -  1)] ));
	}
	}
	}

	int N_Locals_2 = this.F_Local_var.Count;
	for (int I_Local = 0; I_Local < N_Locals_2; ++I_Local)
	{
	R_L = this.F_Local_var[ I_Local].Obj.Assign_hard(R_L);
	if (((C_Var)(R_L.Obj)).F_Replaced)
	{
	((C_Var)(R_L.Obj)).M_Set_final_name( ((C_Var)(((C_Var)(R_L.Obj)).F_Replace_to_.Obj)).M_Final_name() );
	}
	}

	return ;
	}
	catch (System.OutOfMemoryException X_Except)
	{
	AL4.AL4_system.Any_exception(X_Except);
	if (AL4.AL4_system.Recursion_counter > 1) {throw;}
	return;
	}
	finally
	{
	R_L.Ref_dec_hard();
	}
	}

/// <summary>
/// Returns the number of statements in a block, counting every nested level. For example, two
/// statements where the second holds three childless statements give 2 + 0 + 3 = 5. It uses the
/// same 128-level guard and rethrow chain as M_return_statements_present, and the outermost guarded
/// level returns 0 when the guard trips.
/// </summary>
public static int M_count_statements(AL4.DynAObj X_Block)
	{
	if (++(CNT_M_count_statements) == -0) {}
	if (AL4.AL4_system.Recursion_counter > 128) {throw new AL4.TooDeepRecursionException();}
	++AL4.AL4_system.Recursion_counter;
	int Result = 0;
	AL4.Ref_obj R_St = C_Statement.NoneObj_C_Statement.hard_link;
	try
	{
	Result = X_Block.Count;
	int N_Statements = X_Block.Count;
	for (int I_Statement = 0; I_Statement < N_Statements; ++I_Statement)
	{
	R_St = X_Block[I_Statement].Obj.Assign_hard(R_St);
	Result = Result + M_count_statements( ((C_Statement)(R_St.Obj)).F_Block_ );
	}

	return Result;
	}
	catch (AL4.TooDeepRecursionException X_Except)
	{
	AL4.AL4_system.Any_exception(X_Except);
	if (AL4.AL4_system.Recursion_counter > 1) {throw;}
	return 0;
	}
	finally
	{
	--AL4.AL4_system.Recursion_counter;
	R_St.Ref_dec_hard();
	}
	}
}
}
