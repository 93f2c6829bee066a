/*
 * Resolves names and reads function modifiers while the compiler parses a function. Variable
 * lookup tries the function's locals first, then walks the fields of the compiler's current class
 * and its base chain, and raises abandoned or deprecated diagnostics when a field matches.
 * M_Handle_modifier reads one modifier word from the parser, sets its flag in F_Modifiers, parses
 * any bracketed arguments and re-checks conflicting pairs; OPERATORS and NATIVE hand their lists
 * to M_Operators_modifier and M_handle_list_of_dependances. Links made here are read back later:
 * POP stores itself in the PUSH method's F_Pop_method_, which M_Push_method searches for, and
 * F_Operator_classes_ drives M_Search_operator.
 */
namespace AL4_project {
using System;
using AL4;

public partial class C_Fun : AL4_object {
	/// <summary>
	/// Text given inside DEPRECATED, ABANDONED or UNSUPPORTED ('...'); it is shown in the warning
	/// as the replacement or reason.
	/// </summary>
	/// <summary>
	/// Resolves a name to a local variable of this function or to a field of the current class or
	/// its ancestors; returns the none variable if nothing matches.
	/// </summary>
	public virtual Ref_obj M_Search_var( string X_Name, bool X_Case ){
	// Each method bumps its own CNT_ counter on entry.
	CNT_M_Search_var++;
	// result starts as the none variable, so callers test the outcome with Is_none.
	Ref_obj result = C_Var.NoneObj_C_Var.hard_link;
	Ref_obj t = C_Type.NoneObj_C_Type.hard_link;
	var lead = "";
	int j;
	Ref_obj v = C_Var.NoneObj_C_Var.hard_link;
	try{
	// Locals come first, so a local with the same name hides a field of the class or of any
	// ancestor.
	result = M_Find_local_var( X_Name, X_Case ).Obj.Assign_hard( result );
	if( !AL4_system.Is_none( result ) ) return result;
	// A STATIC function sees no fields: for any name other than DATA the search stops here with
	// the none result, so a field x used inside a static method is not found.
	if( F_Modifiers[ ((int)E_fun_mod.STATIC) ] && X_Name.Equals( "DATA" ) == false ) return result;
	// The class searched is the compiler's F_Current_class, which M_Handle_modifier points at the
	// parser's class while it reads modifiers.
	t = ((C_Compiler)(M_comp(F_Parse).Obj)).F_Current_class.Obj.Assign_hard( t );
	// The name is lowered once, and only for a case-insensitive search; with X_Case true, lead
	// stays empty and is not used.
	if( !X_Case ) lead = C_String_functions.M_Lower( X_Name );
	// The walk covers at most 1001 levels of F_Base_ links and stops earlier when t becomes the
	// none type.
	for( j = 0; j <= 1000; j++ ) { 
		if( AL4_system.Is_none( t ) == true ) break;
		for( int M  = ((C_Type)(t.Obj)).F_Field.Count, i_save211  = 0; i_save211 < M ; i_save211++ ){
			v = ((C_Type)(t.Obj)).F_Field[ i_save211 ].Obj.Assign_hard( v );
			if( !X_Case ) ((C_Var)(v.Obj)).M_Provide_names_lowered();
			if( ( !X_Case && ((C_Var)(v.Obj)).F_Names_low.Contains( lead ) ) ||
				( X_Case && ((C_Var)(v.Obj)).F_Names.Contains( X_Name ) ) ) {
				result = v.Obj.Assign_hard( result );
				// Only field matches get the ABANDONED or DEPRECATED check, and unlike
				// M_Find_local_var this path leaves F_Count_ref unchanged.
				M_Check_var_abandoned_deprecated( v );
				return result;
			}	
		}
		t = ((C_Type)(t.Obj)).F_Base_.Obj.Assign_hard( t );
	}
	return result;
	} finally{ t.Ref_dec_hard(); v.Ref_dec_hard(); }
	}
	/// <summary>
	/// ABANDONED_FIELD gives an error and DEPRECATED_FIELD a warning, each naming the field by its
	/// first name and quoting F_Deprecate; a field with both flags gets both messages.
	/// </summary>
	public virtual void M_Check_var_abandoned_deprecated( Ref_obj X_V ){
	CNT_M_Check_var_abandoned_deprecated++;
	if( ((C_Var)(X_V.Obj)).F_Modifier[ ((int)C_Var.E_var_mod.ABANDONED_FIELD) ] ) 
		((C_Parser)(F_Parse.Obj)).M_Err( "Field " + ((C_Var)(X_V.Obj)).F_Names[ 0 ] + " is abandoned, use: " + ((C_Var)(X_V.Obj)).F_Deprecate );
	if( ((C_Var)(X_V.Obj)).F_Modifier[ ((int)C_Var.E_var_mod.DEPRECATED_FIELD) ] ) 
		((C_Parser)(F_Parse.Obj)).M_Warn( "Field " + ((C_Var)(X_V.Obj)).F_Names[ 0 ] + " is deprecated, use: " + ((C_Var)(X_V.Obj)).F_Deprecate );
	}
	/// <summary>
	/// Warns that this function is DEPRECATED, at most once per function.
	/// </summary>
	public virtual void M_Warn_about_deprecated(){
	CNT_M_Warn_about_deprecated++;
	var msg = "";
	// An OutOfMemoryException goes to AL4_system.Any_exception; it is rethrown while
	// Recursion_counter is above 1 and otherwise the method returns.
	try{
		if( !F_Modifiers[ ((int)E_fun_mod.DEPRECATED) ] ) return;
		// A call made from inside a different function that is itself deprecated is not reported;
		// when the current function is this one, the check is skipped.
		if( ((C_Compiler)(M_comp(F_Parse).Obj)).F_Current_fun != hard_link &&
			 ((C_Fun)(((C_Compiler)(M_comp(F_Parse).Obj)).F_Current_fun.Obj)).F_Modifiers[ ((int)E_fun_mod.DEPRECATED) ] )
			return;
		// The flag is set before the platform filter, so a warning suppressed there does not
		// appear on a later call either.
		if( F_Warned_about_deprecated ) return;
		F_Warned_about_deprecated = true;
		// With F_Do_not_show_platform_dependent on, any text containing platform, in any letter
		// case, is silenced.
		if( ((C_Compiler)(M_comp(F_Parse).Obj)).F_Do_not_show_platform_dependent &&
			C_String_functions.M_Lower( F_Deprecate ).Contains( "platform" ) )
			return;
		// Text containing a space is treated as a reason: DEPRECATED('no longer needed') gives
		// Function is deprecated: no longer needed -- followed by M_Whole_name().
		if( F_Deprecate.Contains( " " ) ) {
			msg = "Function is deprecated";
			msg = msg + ": " + F_Deprecate + " -- ";
			msg += M_Whole_name();
			((C_Parser)(F_Parse.Obj)).M_Warn( msg );
			return;
			}
		// Text without a space is treated as a replacement: DEPRECATED('Other') gives Function is
		// deprecated, use: Other -- followed by the whole name.
		msg = "Function is deprecated, use";
		msg = msg + ": " + F_Deprecate + " -- ";
		msg += M_Whole_name();
		((C_Parser)(F_Parse.Obj)).M_Warn( msg );
	} catch( OutOfMemoryException exc ) { AL4_system.Any_exception( exc ); if( AL4_system.Recursion_counter > 1 ) throw; {return;} }
	}
	/// <summary>
	/// Scans the class's F_Method list backwards from this method's index and returns the nearest
	/// earlier method whose F_Overloaded_ list is not empty. With [A (list filled), B, this], j
	/// visits B, then A, and returns A. If nothing qualifies, or IndexOf gives -1, the none
	/// function is returned.
	/// </summary>
	public virtual Ref_obj M_Overloaded_on_which_fun(){
	CNT_M_Overloaded_on_which_fun++;
	Ref_obj result = NoneObj_C_Fun.hard_link;
	int t;
	int j;
	t = ((C_Type)(M_Class().Obj)).F_Method.IndexOf( hard_link );
	for( j = t - 1; j >= 0; j-- ) {
		if( ((C_Fun)(((C_Type)(M_Class().Obj)).F_Method[ j ].Obj)).F_Overloaded_.Count > 0 ) {
			result = ((C_Type)(M_Class().Obj)).F_Method[ j ].Obj.Assign_hard( result );
			return result;
	} }
	return result;
	}
	/// <summary>
	/// Looks up operator X_Op for operands X_A and X_B in the classes named by OPERATORS(...); an
	/// overload uses the list of the method found by M_Overloaded_on_which_fun instead of its own.
	/// </summary>
	public virtual Ref_obj M_Search_operator( int X_Op, Ref_obj X_A,
		Ref_obj X_B ){
	CNT_M_Search_operator++;
	Ref_obj result = NoneObj_C_Fun.hard_link;
	Ref_obj fun = NoneObj_C_Fun.hard_link;
	Ref_obj c = C_Type.NoneObj_C_Type.hard_link;
	try{
	fun = hard_link.Obj.Assign_hard( fun );
	if( F_Is_overload ) { fun = M_Overloaded_on_which_fun().Obj.Assign_hard( fun ); }
	// Classes are tried in the order they were listed, and the first non-none result from
	// C_Type.M_Search_operator is returned.
	for( int M  = ((C_Fun)(fun.Obj)).F_Operator_classes_.Count, i_save236  = 0; i_save236 < M ; i_save236++ ){
		c = ((C_Fun)(fun.Obj)).F_Operator_classes_[ i_save236 ].Obj.Assign_hard( c );
		result = ((C_Type)(c.Obj)).M_Search_operator( X_Op, X_A, X_B ).Obj.Assign_hard( result );
		if( AL4_system.Is_none( result ) != true ) return result;
	}
	return result;
	} finally{ fun.Ref_dec_hard(); c.Ref_dec_hard(); }
	}
	/// <summary>
	/// Returns the first entry of F_Local_var, in list order, that has the name among its names: an
	/// exact match when X_Case is true, otherwise a match of lowered forms. Returns the none
	/// variable if nothing matches.
	/// </summary>
	public virtual Ref_obj M_Find_local_var( string X_Name, bool X_Case ){
	CNT_M_Find_local_var++;
	Ref_obj result = C_Var.NoneObj_C_Var.hard_link;
	var name_low = "";
	Ref_obj v = C_Var.NoneObj_C_Var.hard_link;
	try{
	if( !X_Case ) name_low = C_String_functions.M_Lower( X_Name );
	for( int M  = F_Local_var.Count, i_save254  = 0; i_save254 < M ; i_save254++ ){
		v = F_Local_var[ i_save254 ].Obj.Assign_hard( v );
		// A match increments the variable's F_Count_ref through Obj.write, so every successful
		// lookup is counted.
		if( X_Case && ((C_Var)(v.Obj)).F_Names.Contains( X_Name ) ) {
			((C_Var)(v.Obj.write)).F_Count_ref = ((C_Var)(v.Obj)).F_Count_ref + 1;
			result = v.Obj.Assign_hard( result );
			return result;
		}	
		// A case-sensitive search never builds or reads the lowered names.
		if( X_Case ) continue;
		((C_Var)(v.Obj)).M_Provide_names_lowered();
		if( ((C_Var)(v.Obj)).F_Names_low.Contains( name_low ) ) {
			((C_Var)(v.Obj.write)).F_Count_ref = ((C_Var)(v.Obj)).F_Count_ref + 1;
			result = v.Obj.Assign_hard( result );
			return result;
		}	
	}
	return result;
	} finally{ v.Ref_dec_hard(); }
	}
	/// <summary>
	/// Returns the method of this class whose F_Pop_method_ is this function, that is, the PUSH
	/// method that a POP(name) modifier linked to it. Returns none if no method points here.
	/// </summary>
	public virtual Ref_obj M_Push_method(){
	CNT_M_Push_method++;
	Ref_obj result = NoneObj_C_Fun.hard_link;
	Ref_obj fun = NoneObj_C_Fun.hard_link;
	try{
	for( int M  = ((C_Type)(M_Class().Obj)).F_Method.Count, i_save264  = 0; i_save264 < M ; i_save264++ ){
		fun = ((C_Type)(M_Class().Obj)).F_Method[ i_save264 ].Obj.Assign_hard( fun );
		if( ((C_Fun)(fun.Obj)).F_Pop_method_ == hard_link ) {
			result = fun.Obj.Assign_hard( result );
			return result;
		}	
	}
	return result;
	} finally{ fun.Ref_dec_hard(); }
	}
	/// <summary>
	/// Reads one modifier word and applies it to this function. The argument forms parsed include
	/// NATIVE(deps), DEPRECATED('text'), POP(name), STORE(names = int), SETTER FOR name or FOR .[],
	/// OPERATORS(classes), WAIT(names) and INLINE(TRUE).
	/// </summary>
	public virtual void M_Handle_modifier(){
	CNT_M_Handle_modifier++;
	int was_pos;
	string name;
	int j;
	int mod;
	Ref_obj lo_save1 = NoneObj_C_Fun.hard_link;
	string s;
	bool ok;
	var restrict = false;
	try{	{
		// Save the pointer to the current class evaluation
		var lo_save3 = ((C_Compiler)(M_comp(F_Parse).Obj)).F_Current_class;
		// While modifiers are read, lookups through F_Current_class resolve in the parser's class;
		// the finally restores the saved value on every exit, including the early returns.
		try{
		((C_Compiler)(M_comp(F_Parse).Obj.write)).F_Current_class = ((C_Parser)(F_Parse.Obj)).F_Class_.Obj.Assign_hard( ((C_Compiler)(M_comp(F_Parse).Obj.write)).F_Current_class );
		if( ((C_Parser)(F_Parse.Obj)).M_End_of_line() ) ((C_Parser)(F_Parse.Obj)).M_Fin();
		// was_pos keeps the start of the word so the parser can be rewound for RESTRICT and IF.
		was_pos = ((C_Parser)(F_Parse.Obj)).F_Pos;
		name = ((C_Parser)(F_Parse.Obj)).M_Ident();
		mod = -1;
		// Appending a NUL makes an empty name safe to index: '\0' matches no case, mod stays -1,
		// and Unknown modifier is reported.
		switch( ( name + '\0' )[ 0 ] ) {
			case 'R':
				if( name.Equals( "RECURSIVE" ) ) mod = ((int)E_fun_mod.RECURSIVE);
				else if( name.Equals( "REPLACE" ) ) mod = ((int)E_fun_mod.REPLACE);
				else if( name.Equals( "RESTRICT" ) ) restrict = true;
				break;
			case 'N':
				if( name.Equals( "NEW" ) )  mod = ((int)E_fun_mod.NEW);
				else if( name.Equals( "NATIVE" ) ) {
					mod = ((int)E_fun_mod.NATIVE);
					if( ((C_Parser)(F_Parse.Obj)).M_Symbol( "(" ) ) {
						M_handle_list_of_dependances();
						((C_Parser)(F_Parse.Obj)).M_Wait( ")" );
					}
				}
				break;
			case 'S':
				if( name.Equals( "STATIC" ) )  mod = ((int)E_fun_mod.STATIC);
				else if( name.Equals( "STORE" ) )  mod = ((int)E_fun_mod.STORE);
				else if( name.Equals( "SETTER" ) ) {
					mod = ((int)E_fun_mod.SETTER);
					// A second SETTER reports this error and also the duplicate warning below,
					// because the flag is already set.
					if( F_Modifiers[ mod ] ) {
						((C_Parser)(F_Parse.Obj)).M_Err( "Method can not be a setter more then for one field" );
					}
				}
				break;
			case 'D':
				if( name.Equals( "DEPRECATED" ) ) mod = ((int)E_fun_mod.DEPRECATED);
				else if( name.Equals( "DEBUG" )  ) mod = ((int)E_fun_mod.DEBUG);
				break;
			case 'A':
				if( name.Equals( "ABANDONED" ) ) mod = ((int)E_fun_mod.ABANDONED);
				break;
			case 'C':
				if( name.Equals( "CALLBACK" ) ) mod = ((int)E_fun_mod.CALLBACK);
				break;
			case 'H':
				if( name.Equals( "HANDLER" ) ) mod = ((int)E_fun_mod.HANDLER);
				break;
			case 'U':
				if( name.Equals( "UNCOOKED" ) ) mod = ((int)E_fun_mod.UNCOOKED);
				else if( name.Equals( "UNSUPPORTED" ) ) mod = ((int)E_fun_mod.UNSUPPORTED);
				break;
			case 'P':
				if( name.Equals( "PUBLIC" ) ) {
					mod = ((int)E_fun_mod.PUBLIC);
					if( M_Is_public() ) {
						((C_Parser)(F_Parse.Obj)).M_Warn( "Ambiguous PUBLIC: already is public" );
					}	
				}
				else if( name.Equals( "PUSH" ) ) mod = ((int)E_fun_mod.PUSH);
				else if( name.Equals( "POP" ) ) mod = ((int)E_fun_mod.POP);
				break;
			case 'I':
				// IF and RESTRICT set no flag; they only lead to the restrictions parser.
				if( name.Equals( "IF" ) ) restrict = true;
				else if( name.Equals( "INLINE" ) ) mod = ((int)E_fun_mod.INLINE);
				break;
			case 'F':
				if( name.Equals( "FORGET" ) ) mod = ((int)E_fun_mod.FORGET);
				break;
			case 'O':
				if( name.Equals( "OPERATORS" ) ) mod = ((int)E_fun_mod.OPERATORS);
				break;
			case 'W':
				if( name.Equals( "WAIT" ) ) mod = ((int)E_fun_mod.WAIT);
				break;
			case 'T':
				if( name.Equals( "TRAP" ) ) mod = ((int)E_fun_mod.TRAP);
				break;
		}
		// Rewinding to was_pos lets M_check_restrictions_syntax read the keyword itself; no flag
		// is set and no pair check runs.
		if( restrict ) {
			((C_Parser)(F_Parse.Obj.write)).F_Pos = was_pos;
			M_check_restrictions_syntax();
			return;
		}
		if( mod < 0 ) {
			((C_Parser)(F_Parse.Obj)).M_Err( "Unknown modifier: " + name );
			return;
		}
		// A repeated modifier only warns: the flag is set again and its arguments are parsed
		// again.
		if( F_Modifiers[ mod ] ) {
			((C_Parser)(F_Parse.Obj)).M_Warn( "Duplicating modifier " + Names_E_fun_mod[ mod ] );
		}
		F_Modifiers[ mod ] = true;
		switch( mod ) {
			case ((int)E_fun_mod.RECURSIVE):
				((C_Type)(M_Class().Obj)).M_Detect( 6 );
				break;
			case ((int)E_fun_mod.NATIVE):
				break;
			case ((int)E_fun_mod.NEW):
				break;
			case ((int)E_fun_mod.PUBLIC):
				break;
			case ((int)E_fun_mod.CALLBACK):
				break;
			case ((int)E_fun_mod.HANDLER):
				break;
			case ((int)E_fun_mod.STATIC):
				// STATIC is refused when F_Ancestor_ is not none, while REPLACE below requires
				// F_Ancestor_.
				if( AL4_system.Is_none( F_Ancestor_ ) != true ) {
					((C_Parser)(F_Parse.Obj)).M_Err( "It is not possible to OVERRIDE a static function" );
				}
				break;
			case ((int)E_fun_mod.REPLACE):
				if( AL4_system.Is_none( F_Ancestor_ ) ) {
					((C_Parser)(F_Parse.Obj)).M_Err( "Defining REPLACE for a function without prototype in ancestor classes" );
				}
				break;
			case ((int)E_fun_mod.DEPRECATED):
			case ((int)E_fun_mod.ABANDONED):
			case ((int)E_fun_mod.UNSUPPORTED):
				((C_Parser)(F_Parse.Obj)).M_Wait( "(" );
				((C_Parser)(F_Parse.Obj)).M_Wait( "'" );
				// was_pos now points just after the opening quote; after M_Skip_to, F_Deprecate is
				// cut from the current source line using was_pos and F_Pos - 1, and
				// M_Warn_about_deprecated quotes it later.
				was_pos = ((C_Parser)(F_Parse.Obj)).F_Pos;
				((C_Parser)(F_Parse.Obj)).M_Skip_to( "'" );
				F_Deprecate = AL4_system.Substring( ((C_Parser)(F_Parse.Obj)).F_Source[ ((C_Parser)(F_Parse.Obj)).F_Line ], was_pos, ((C_Parser)(F_Parse.Obj)).F_Pos - 1 );
				((C_Parser)(F_Parse.Obj)).M_Wait( "'" );
				((C_Parser)(F_Parse.Obj)).M_Wait( ")" );
				// The current flag is already set, so j counts it too: DEPRECATED followed by
				// ABANDONED gives j = 2 and the exclusivity error.
				j = 0;
				if( F_Modifiers[ ((int)E_fun_mod.DEPRECATED) ] ) j++;
				if( F_Modifiers[ ((int)E_fun_mod.ABANDONED) ] ) j++;
				if( F_Modifiers[ ((int)E_fun_mod.UNSUPPORTED) ] ) j++;
				if( j > 1 ) {
					((C_Parser)(F_Parse.Obj)).M_Err( "Function can be either abandoned or deprecated or unsupported, exclusively" );
				}
				break;
			case ((int)E_fun_mod.POP):
				((C_Parser)(F_Parse.Obj)).M_Wait( "(" );
				s = ((C_Parser)(F_Parse.Obj)).M_Ident();
				// The named method must be F_Last_fun of the current class, the function declared
				// just before this one, and must carry PUSH; it then receives a weak F_Pop_method_
				// link back to this function.
				lo_save1 = ((C_Type)(M_Class().Obj)).M_Find_fun( s, true ).Obj.Assign_hard( lo_save1 );
				if( ((C_Type)(((C_Compiler)(M_comp(F_Parse).Obj)).F_Current_class.Obj)).F_Last_fun != lo_save1 ) {
					((C_Parser)(F_Parse.Obj)).M_Err( "POP-method should be declared just following a correspondent PUSH-method" );
				}	
				if( ((C_Fun)(lo_save1.Obj)).F_Modifiers[ ((int)E_fun_mod.PUSH) ] == false ) {
					((C_Parser)(F_Parse.Obj)).M_Err( "Method " + ((C_Fun)(lo_save1.Obj)).M_Whole_name() + " is not marked with a modifier PUSH" );
				}	
				((C_Fun)(lo_save1.Obj.write)).F_Pop_method_ = hard_link.Obj.Assign_weak( ((C_Fun)(lo_save1.Obj.write)).F_Pop_method_ );
				((C_Parser)(F_Parse.Obj)).M_Wait( ")" );
				// F_Param is checked as it stands at the moment POP is read.
				if( F_Param.Count > 0 ) {
					((C_Parser)(F_Parse.Obj)).M_Err( "POP-method must not have parameters" );
				}	
				break;
			case ((int)E_fun_mod.PUSH):
				break;
			case ((int)E_fun_mod.STORE):
				// STORE creates F_Stored_param, an INT variable owned by this function and flagged
				// as both a parameter and a stored parameter, named by the identifiers inside the
				// brackets.
				if( AL4_system.Is_none( F_Stored_param ) != true ) M_err( "Only one STORE parameter is allowed" );
				((C_Parser)(F_Parse.Obj)).M_Wait( "(" );
				F_Stored_param = C_Var.New().Obj.Assign_hard( F_Stored_param );
				F_Stored_param.Ref_dec_hard();
				((C_Var)(F_Stored_param.Obj.write)).F_Line = ((C_Parser)(F_Parse.Obj)).F_Line;
				((C_Var)(F_Stored_param.Obj.write)).F_Type_ = ((C_Compiler)(M_comp(F_Parse).Obj)).F_TYPE_INT.Obj.Assign_weak( ((C_Var)(F_Stored_param.Obj.write)).F_Type_ );
				((C_Var)(F_Stored_param.Obj.write)).F_In_fun_ = hard_link.Obj.Assign_weak( ((C_Var)(F_Stored_param.Obj.write)).F_In_fun_ );
				((C_Var)(F_Stored_param.Obj.write)).F_Is_param = true;
				((C_Var)(F_Stored_param.Obj.write)).F_Is_stored_param = true;
				((C_Var)(F_Stored_param.Obj)).M__Construct();
				((C_Parser)(F_Parse.Obj)).M_Scan_names( ((C_Var)(F_Stored_param.Obj)).F_Names, "" );
				// Each listed name is checked against F_all_id before the general name and
				// reserved-word checks.
				for( int M  = ((C_Var)(F_Stored_param.Obj)).F_Names.Count, i  = 0; i < M ; i++ ){
					s = ((C_Var)(F_Stored_param.Obj)).F_Names[ i ];
					if( F_all_id.Contains( s ) ) {
						M_err( "Duplicating parameter name: " + s );
						F_all_id.Add( s );
					}	
				}
				((C_Parser)(F_Parse.Obj)).M_Check_names( ((C_Var)(F_Stored_param.Obj)).F_Names );
				((C_Parser)(F_Parse.Obj)).M_Check_reserved( ((C_Var)(F_Stored_param.Obj)).F_Names );
				// An optional = integer sets F_Stored_initial_value, as in STORE(n = 5).
				if( ((C_Parser)(F_Parse.Obj)).M_Symbol( "=" ) ) {
					F_Stored_initial_value = ((C_Parser)(F_Parse.Obj)).M_Integer();
				}	
				((C_Parser)(F_Parse.Obj)).M_Wait( ")" );
				break;
			case ((int)E_fun_mod.FORGET):
				if( AL4_system.Is_none( F_Result ) != true ) {
					M_err( "Function returning results should not have the FORGET modifier" );
				}	
				break;
			case ((int)E_fun_mod.SETTER):
				((C_Parser)(F_Parse.Obj)).M_Wait( "FOR" );
				// SETTER FOR .[] passes "." to M_setup_setter; otherwise the identifier after FOR
				// is passed.
				if( ((C_Parser)(F_Parse.Obj)).M_Symbol( "." ) ) {
					((C_Parser)(F_Parse.Obj)).M_Wait( "[" );
					((C_Parser)(F_Parse.Obj)).M_Wait( "]" );
					M_setup_setter( "." );
				}	else {
					M_setup_setter( ((C_Parser)(F_Parse.Obj)).M_Ident() );
				}	
				break;
			case ((int)E_fun_mod.OPERATORS):
				M_Operators_modifier();
				break;
			case ((int)E_fun_mod.TRAP):
				// TRAP rules: no result and at most two parameters; with two, the first must be
				// INT, or the first BOOL and the second INT, and the message shows both
				// parameters' kinds.
				if( AL4_system.Is_none( F_Result ) != true ) {
					M_err( "TRAP function should not return any result" );
				}	
				else if( F_Param.Count > 2 ) {
					M_err( "TRAP function can not accept more then 2 parameters" );
				}	
				else if( F_Param.Count == 2 ) {
					ok = ((C_Var)(F_Param[ 0 ].Obj)).F_Type_n.Equals( "INT" );
					ok = ok || ((C_Var)(F_Param[ 0 ].Obj)).F_Type_n.Equals( "BOOL" ) && ((C_Var)(F_Param[ 1 ].Obj)).F_Type_n.Equals( "INT" );
					ok = ok && AL4_system.Is_none( F_Result );
					if( !ok ) {
						M_err( "TRAP function accepting two parameters should have either the first parameter of type INT (used as an index in an array) or the first BOOL and the second INT but:(" +
							C_Type.Names_E_kind_type[ ((C_Type)(((C_Var)(F_Param[ 0 ].Obj)).F_Type_.Obj)).F_Kind ] + ", " +
							C_Type.Names_E_kind_type[ ((C_Type)(((C_Var)(F_Param[ 1 ].Obj)).F_Type_.Obj)).F_Kind ] + ")" );
					}
				}	
				break;
			case ((int)E_fun_mod.WAIT):
				((C_Parser)(F_Parse.Obj)).M_Wait( "(" );
				// Comma-separated identifiers are appended to F_Wait_names_f; the count is capped
				// by M_Last() - F_Pos + 1, and the list ends at the first identifier without a
				// following comma.
				j = ((C_Parser)(F_Parse.Obj)).F_Pos;
				int last  = ((C_Parser)(F_Parse.Obj)).M_Last();
				for( int i = j; i <= last; i++ ){
					F_Wait_names_f.Add( ((C_Parser)(F_Parse.Obj)).M_Ident() );
					if( ((C_Parser)(F_Parse.Obj)).M_Symbol( "," ) == false ) break;
				}
				((C_Parser)(F_Parse.Obj)).M_Wait( ")" );
				break;
			case ((int)E_fun_mod.DEBUG):
				break;
			case ((int)E_fun_mod.INLINE):
				// INLINE(TRUE) also sets F_Error_if_not_inlined; plain INLINE only sets the flag.
				if( ((C_Parser)(F_Parse.Obj)).M_Symbol( "(" ) ) {
					((C_Parser)(F_Parse.Obj)).M_Wait( "TRUE" );
					((C_Parser)(F_Parse.Obj)).M_Wait( ")" );
					F_Error_if_not_inlined = true;
				}	
				break;
		}
		// Check restrictions
		if( F_Modifiers[ ((int)E_fun_mod.NATIVE) ] &&
			 F_Modifiers[ ((int)E_fun_mod.RECURSIVE) ] ) {
			M_err( "Native function recursion can not be controlled" );
		}
		if( F_Modifiers[ ((int)E_fun_mod.POP) ] &&
			 F_Modifiers[ ((int)E_fun_mod.STATIC) ] ) {
			((C_Parser)(F_Parse.Obj)).M_Err( "Static function can not have modifier POP" );
		}	
		if( F_Modifiers[ ((int)E_fun_mod.STORE) ] &&
			 F_Modifiers[ ((int)E_fun_mod.STATIC) ] ) {
			((C_Parser)(F_Parse.Obj)).M_Err( "Static function can not have STOREd parameters" );
		}	
		if( F_Modifiers[ ((int)E_fun_mod.FORGET) ] &&
			 F_Modifiers[ ((int)E_fun_mod.STATIC) ] ) {
			((C_Parser)(F_Parse.Obj)).M_Err( "Static function can not be used to FORGET STOREd parameters of an object" );
		}	
		if( F_Modifiers[ ((int)E_fun_mod.FORGET) ] &&
			 F_Modifiers[ ((int)E_fun_mod.REPLACE) ] ) {
			((C_Parser)(F_Parse.Obj)).M_Err( "Method which REPLACEs its ancestor can not be used to FORGET STOREd parameters" );
		}	
		if( F_Modifiers[ ((int)E_fun_mod.STATIC) ] &&
			 F_Modifiers[ ((int)E_fun_mod.SETTER) ] ) {
			((C_Parser)(F_Parse.Obj)).M_Err( "Static function can be declared as a setter" );
		}	
		if( F_Modifiers[ ((int)E_fun_mod.INLINE) ] &&
			 F_Modifiers[ ((int)E_fun_mod.RECURSIVE) ] ) {
			((C_Parser)(F_Parse.Obj)).M_Err( "Recursive function can not be INLINE" );
		}	
		if( F_Modifiers[ ((int)E_fun_mod.INLINE) ] &&
			 F_Modifiers[ ((int)E_fun_mod.NATIVE) ] ) {
			((C_Parser)(F_Parse.Obj)).M_Err( "Native function can be declared INLINE" );
		}	
		if( F_Modifiers[ ((int)E_fun_mod.INLINE) ] &&
			 F_Modifiers[ ((int)E_fun_mod.NEW) ] ) {
			((C_Parser)(F_Parse.Obj)).M_Err( "NEW function (returning new objects created) can not be declared INLINE" );
		}	
		} finally{
		// Restore the pointer to the class evaluation
		((C_Compiler)(M_comp(F_Parse).Obj.write)).F_Current_class = lo_save3.Obj.Assign_hard( ((C_Compiler)(M_comp(F_Parse).Obj)).F_Current_class );
		}
	}
	}catch( OutOfMemoryException exc ) { AL4_system.Any_exception( exc ); if( AL4_system.Recursion_counter > 1 ) throw; {return;} }
	finally{lo_save1.Ref_dec_hard();}
	}
	/// <summary>
	/// Reads OPERATORS(T1, T2, ...): each type name is resolved through the compiler's current
	/// class and appended weakly to F_Operator_classes_, the list that M_Search_operator walks in
	/// order. A type that is not a CLASS is reported and still appended.
	/// </summary>
	public virtual void M_Operators_modifier(){
	CNT_M_Operators_modifier++;
	int i;
	string n;
	Ref_obj t = C_Type.NoneObj_C_Type.hard_link;
	// List all classes which are containers for the operation defined here
	try{	{
		((C_Parser)(F_Parse.Obj)).M_Wait( "(" );
		int j  = ((C_Parser)(F_Parse.Obj)).F_Pos, last  = ((C_Parser)(F_Parse.Obj)).M_Last();
		// The item count is capped by M_Last() - F_Pos + 1, and a missing comma ends the list.
		for( i = j; i <= last; i++ ){
			n = ((C_Parser)(F_Parse.Obj)).M_Scan_type();
			t = ((C_Type)(((C_Compiler)(M_comp(F_Parse).Obj)).F_Current_class.Obj)).M_Find_type( n ).Obj.Assign_hard( t );
			if( ( ((C_Type)(t.Obj)).F_Kind != ((int)C_Type.E_kind_type.CLASS) ) ) {
				((C_Parser)(F_Parse.Obj)).M_Err( "Only classes should be listed in the OPERATORS(...)" );
			}	
			F_Operator_classes_.Add_obj_weak( t );
			if( ((C_Parser)(F_Parse.Obj)).M_Symbol( "," ) == false ) break;
		}
		((C_Parser)(F_Parse.Obj)).M_Wait( ")" );
	}
	}catch( OutOfMemoryException exc ) { AL4_system.Any_exception( exc ); if( AL4_system.Recursion_counter > 1 ) throw; {return;} }
	finally{t.Ref_dec_hard();}
	}
	/// <summary>
	/// Reads the list after NATIVE(: each entry is a class name, optionally followed by .member,
	/// and is stored as text in F_Depends, so NATIVE(Lib.init, Util) adds Lib.init and Util.
	/// Returns at end of line or after the first entry without a comma, leaving the closing bracket
	/// to M_Handle_modifier.
	/// </summary>
	public virtual void M_handle_list_of_dependances(){
	CNT_M_handle_list_of_dependances++;
	int i;
	string type_n;
	Ref_obj type = C_Type.NoneObj_C_Type.hard_link;
	string ident;
	try{	{
		int i0  = 0, last  = ((C_Parser)(F_Parse.Obj)).M_Last();
		for( i = i0; i <= last; i++ ){
			if( ((C_Parser)(F_Parse.Obj)).M_End_of_line() ) return;
			type_n = ((C_Parser)(F_Parse.Obj)).M_Scan_type();
			// Names here are resolved through M_Class(), not through the compiler's current class
			// as in M_Operators_modifier.
			type = ((C_Type)(M_Class().Obj)).M_Find_type( type_n ).Obj.Assign_hard( type );
			if( ((C_Type)(type.Obj)).F_Kind != ((int)C_Type.E_kind_type.CLASS) ) {
				((C_Parser)(F_Parse.Obj)).M_Err( "Waiting for class name: " + type_n );
			}	
			if( ((C_Parser)(F_Parse.Obj)).M_Symbol( "." ) ) {
				ident = ((C_Parser)(F_Parse.Obj)).M_Ident();
				// The member part is only appended to the text; it is not looked up.
				type_n = type_n + "." + ident;
			}	
			F_Depends.Add( type_n );
			if( ((C_Parser)(F_Parse.Obj)).M_Symbol( "," ) == false ) return;
		}
	}
	}catch( OutOfMemoryException exc ) { AL4_system.Any_exception( exc ); if( AL4_system.Recursion_counter > 1 ) throw; {return;} }
	finally{type.Ref_dec_hard();}
	}
}
}
