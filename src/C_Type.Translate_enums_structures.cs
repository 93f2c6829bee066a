/*
 * Parses the translation and constants parts of a class source for a C_Type, driving the shared
 * parser in F_Parse and building new C_Type and C_Var objects. A section of enumeration or
 * structure translations is walked entry by entry. Each entry names an existing type found through
 * F_Base_, whose kind must match the section, and gets a new translated type whose items or fields
 * redirect to the originals under new names, with checks for duplicate and unrenamed members.
 * Constants are read into F_Const, optionally grouped into a new enumeration-kind set type, with
 * built-in types resolved through the compiler and array sizes checked. All methods consume the
 * same parser position, so each relies on where the previous step left it; for example, the
 * translation helpers stop in front of the ';' that their caller then consumes.
 */
using System;
using AL4;
namespace AL4_project
{
public partial class C_Type : AL4.AL4_object {
	/// <summary>
	/// Reads a section shaped as ': {Name} = &lt;translation&gt;; ... .' where X_Section,
	/// 'ENUMERATIONS' or 'STRUCTURES', selects the lookup, the kind check and the helper used for
	/// each entry. For any other value no kind check and no helper runs.
	/// </summary>
	public virtual void M_translate_enums_structures( string X_Section ) {
		// Bumps this method's own call counter on entry, as every method here does.
		if( ( CNT_M_translate_enums_structures= CNT_M_translate_enums_structures+ 1 ) == 0 ) {
			}
		int start_line= 0;
		int line_index= 0;
		string name= "";
		// Starts at the C_Type none link; each lookup replaces it, and finally releases the last
		// one.
		AL4.Ref_obj target= NoneObj_C_Type.hard_link;
		bool kind_ok= false;
		try {
			( ( C_Parser) F_Parse.Obj ).M_Wait(  ":"  );
			// A line break right after the ':' moves the parser to the next line before the first
			// entry.
			if( ( ( C_Parser) F_Parse.Obj ).M_End_of_line(  )) {
				( ( C_Parser) F_Parse.Obj ).M_Fin(  );
				}
			start_line = ( ( C_Parser) F_Parse.Obj ).F_Line+ 1;
			int first_line= ( ( C_Parser) F_Parse.Obj ).F_Line;
			int last_line= ( ( C_Parser) F_Parse.Obj ).F_Source.Count;
			// The counter only caps the iterations at one more than the remaining line count; the
			// loop really ends on a '.' or at the end of source.
			for( line_index= first_line; line_index <= last_line; line_index ++ ) {
				// A '.' ends the section, even directly after the ':', so an empty section is
				// accepted.
				if( ( ( C_Parser) F_Parse.Obj ).M_Symbol(  ".")) {
					return;
					}
				if( ( ( C_Parser) F_Parse.Obj ).M_End_of_source(  )) {
					( ( C_Parser) F_Parse.Obj ).M_Err(  X_Section+  " section was not finished properly (started in line  "+ AL4.AL4_system.Str( start_line  )+  ")");
					return;
					}
				( ( C_Parser) F_Parse.Obj ).M_Wait(  "{"  );
				// Type names are looked up with their braces, so Color in the source is searched
				// as '{Color}'.
				name = "{"+  ( ( C_Parser) F_Parse.Obj ).M_Ident(  ) +  "}";
				( ( C_Parser) F_Parse.Obj ).M_Wait(  "}"  );
				( ( C_Parser) F_Parse.Obj ).M_Wait(  "="  );
				// The second argument asks for a structure only in the STRUCTURES section; the
				// hard link taken here replaces the one from the previous entry.
				target = ( ( C_Type) F_Base_.Obj ).M_find_enum_or_struct(  name, X_Section.Equals( "STRUCTURES" ), true ).Obj.Assign_hard( target );
				switch( X_Section ) {
				case "ENUMERATIONS": {
					kind_ok = ( ( C_Type) target.Obj ).F_Kind == C_Type.E_kind_type.ENUM;
					}
					break;
				case "STRUCTURES": {
					kind_ok = ( ( C_Type) target.Obj ).F_Kind == C_Type.E_kind_type.STRUCTURE;
					}
					break;
				}
				// A kind mismatch is reported, but the entry still goes on to the helper below.
				if( !( kind_ok )) {
					switch( X_Section ) {
					case "ENUMERATIONS": {
						( ( C_Parser) F_Parse.Obj ).M_Err(  "Waiting for enumeration, but structure found: "+  name );
						}
						break;
					case "STRUCTURES": {
						( ( C_Parser) F_Parse.Obj ).M_Err(  "Waiting for a structure, but a enumeration found: "+  name );
						}
						break;
					}
					}
				// Each helper parses the text after '=' and stops in front of the entry's ';'.
				switch( X_Section ) {
				case "ENUMERATIONS": {
					M_translate_enum1(  target );
					}
					break;
				case "STRUCTURES": {
					M_translate_structure1(  target );
					}
					break;
				}
				( ( C_Parser) F_Parse.Obj ).M_Wait(  ";"  );
				// Unless the closing '.' follows, M_Fin ends the current line before the next
				// entry.
				if( !( ( C_Parser) F_Parse.Obj ).M_Next_symbol(  ".")) {
					( ( C_Parser) F_Parse.Obj ).M_Fin(  );
					}
				}
			}
		finally {
			// Runs on every exit, including the early returns inside the loop.
			target.Ref_dec_hard();
			}
		}
	/// <summary>
	/// Builds one translated enumeration for X_To from text like '{NewName}: 'Red' = 'Rouge',
	/// 'Green' = 'Vert'', storing type names in braces and item names in single quotes, and leaves
	/// the parser in front of the closing ';'.
	/// </summary>
	public virtual void M_translate_enum1( AL4.Ref_obj X_To ) {
		if( ( CNT_M_translate_enum1= CNT_M_translate_enum1+ 1 ) == 0 ) {
			}
		int start_line= 0;
		AL4.Ref_obj new_type= NoneObj_C_Type.hard_link;
		string name= "";
		int line_index= 0;
		string item_name= "";
		AL4.Ref_obj original_item= C_Var.NoneObj_C_Var.hard_link;
		AL4.Ref_obj new_item= C_Var.NoneObj_C_Var.hard_link;
		string missing= "";
		AL4.Ref_obj listed_item= C_Var.NoneObj_C_Var.hard_link;
		try {
			try {
				start_line = ( ( C_Parser) F_Parse.Obj ).F_Line+ 1;
				// The new type is owned by this type through Owned_by. F_Enums_ keeps only a weak
				// link, and the local hard link is dropped in finally. Its F_Base_ weakly points
				// back at X_To, and it copies X_To's original type index.
				new_type = New().Obj.Assign_hard( new_type );
				new_type.Obj.Owned_by(  hard_link );
				( ( C_Type) new_type.Obj.write ).F_Kind = C_Type.E_kind_type.ENUM;
				( ( C_Type) new_type.Obj.write ).F_Is_translation = true;
				( ( C_Type) new_type.Obj.write ).F_Base_ = X_To.Obj.Assign_weak( ( ( C_Type) new_type.Obj.write ).F_Base_ );
				( ( C_Type) new_type.Obj.write ).F_Original_type_index = ( ( C_Type) X_To.Obj ).F_Original_type_index;
				( ( C_Type) new_type.Obj ).M_CONSTRUCT(  );
				F_Enums_.Add_obj_weak(  new_type );
				( ( C_Parser) F_Parse.Obj ).M_Wait(  "{"  );
				( ( C_Parser) F_Parse.Obj ).M_Scan_names(  ( ( C_Type) new_type.Obj ).F_Names, "" );
				( ( C_Parser) F_Parse.Obj ).M_Wait(  "}"  );
				// Every scanned name is wrapped in braces, so Couleur becomes '{Couleur}', the
				// same form the outer loop looks up.
				int name_count= ( ( C_Type) new_type.Obj ).F_Names.Count;
				for( int k= 0; k < name_count; k ++ ) {
					name = ( ( C_Type) new_type.Obj ).F_Names[k];
					( ( C_Type) new_type.Obj.write ).F_Names[k] = "{"+ name +"}";
					}
				// New type names are checked against this type's enums and structures (flag true)
				// and against the base type's (flag false).
				M_check_names_uniq(  ( ( C_Type) new_type.Obj ).F_Names, F_all_enum_structures, true );
				M_check_names_uniq(  ( ( C_Type) new_type.Obj ).F_Names, ( ( C_Type) F_Base_.Obj ).F_all_enum_structures, false );
				( ( C_Parser) F_Parse.Obj ).M_Check_names(  ( ( C_Type) new_type.Obj ).F_Names );
				( ( C_Parser) F_Parse.Obj ).M_Wait(  ":"  );
				int first_line= ( ( C_Parser) F_Parse.Obj ).F_Line;
				int last_line=  ( ( C_Parser) F_Parse.Obj ).F_Source.Count;
				// Entries run until a ';', an entry not followed by ',', or the end of source; a
				// line break before an entry is skipped first.
				for( line_index = first_line; line_index <= last_line; line_index ++ ) {
					if( ( ( C_Parser) F_Parse.Obj ).M_End_of_line(  )) {
						( ( C_Parser) F_Parse.Obj ).M_Fin(  );
						}
					if( ( ( C_Parser) F_Parse.Obj ).M_Next_symbol(  ";")) {
						break;
						}
					if( ( ( C_Parser) F_Parse.Obj ).M_End_of_source(  )) {
						( ( C_Parser) F_Parse.Obj ).M_Err(  "Translation of a enumeration was not finished (started in line "+  AL4.AL4_system.Str( start_line  )+  ")");
						break;
						}
					( ( C_Parser) F_Parse.Obj ).M_Wait(  "'"  );
					// The original item name keeps its quotes, so Red is searched in X_To as
					// "'Red'".
					item_name = "'"+  ( ( C_Parser) F_Parse.Obj ).M_Ident(  ) +  "'";
					( ( C_Parser) F_Parse.Obj ).M_Wait(  "'"  );
					( ( C_Parser) F_Parse.Obj ).M_Wait(  "="  );
					// The new item takes the new enum as its type, is marked constant and weakly
					// redirects to this original item.
					original_item = ( ( C_Type) X_To.Obj ).M_Find_enum_item(  item_name ).Obj.Assign_hard( original_item );
					new_item = C_Var.New().Obj.Assign_hard( new_item );
					new_item.Ref_dec_hard();
					( ( C_Var) new_item.Obj.write ).F_Line = ( ( C_Parser) F_Parse.Obj ).F_Line;
					( ( C_Var) new_item.Obj.write ).F_Type_ = new_type.Obj.Assign_weak( ( ( C_Var) new_item.Obj.write ).F_Type_ );
					( ( C_Var) new_item.Obj.write ).F_Is_const = true;
					( ( C_Var) new_item.Obj.write ).F_Redirect_ = original_item.Obj.Assign_weak( ( ( C_Var) new_item.Obj.write ).F_Redirect_ );
					( ( C_Var) new_item.Obj ).M__Construct(  );
					( ( C_Type) new_type.Obj ).F_Items.Add_obj_hard(  new_item );
					( ( C_Parser) F_Parse.Obj ).M_Wait(  "'"  );
					( ( C_Parser) F_Parse.Obj ).M_Scan_names(  ( ( C_Var) new_item.Obj ).F_Names, "" );
					( ( C_Parser) F_Parse.Obj ).M_Wait(  "'"  );
					// New names are read between quotes and then wrapped in them again, so 'Rouge'
					// in the source is stored as "'Rouge'".
					int item_name_count= ( ( C_Var) new_item.Obj ).F_Names.Count;
					for( int k= 0; k < item_name_count; k ++ ) {
						name = ( ( C_Var) new_item.Obj ).F_Names[k];
						( ( C_Var) new_item.Obj.write ).F_Names[k] = "'"+ name +"'";
						}
					( ( C_Parser) F_Parse.Obj ).M_Check_names(  ( ( C_Var) new_item.Obj ).F_Names );
					// Item names must not clash with field and function names of this type or of
					// the base type.
					M_check_names_uniq(  ( ( C_Var) new_item.Obj ).F_Names, F_all_field_fun, true );
					M_check_names_uniq(  ( ( C_Var) new_item.Obj ).F_Names, ( ( C_Type) F_Base_.Obj ).F_all_field_fun, false );
					// A missing ',' ends the list, leaving the ';' for the code after the loop.
					if( !( ( ( C_Parser) F_Parse.Obj ).M_Symbol(  ","))) {
						break;
						}
					}
				// Only a shortfall in count starts the search for unrenamed items. For each
				// original item, the new enum is searched by the first name of the item it
				// redirects to, and each miss is appended as ', name'.
				if( ( ( C_Type) new_type.Obj ).F_Items.Count < ( ( C_Type) X_To.Obj ).F_Items.Count ) {
					missing = "";
					int total= ( ( C_Type) X_To.Obj ).F_Items.Count;
					for( int k= 0; k < total; k ++ ) {
						listed_item = ( ( C_Type) X_To.Obj ).F_Items[k].Obj.Assign_hard( listed_item );
						if( AL4.AL4_system.Is_none( ( ( C_Type) new_type.Obj ).M_Search_enum_item(  ( ( C_Var) ( ( C_Var) listed_item.Obj ).F_Redirect_.Obj ).F_Names[0] ))) {
							// Two misses give ', A, B'; the Substring in the message drops the
							// leading ', ' to report 'A, B'.
							missing = missing+  ", "+  ( ( C_Var) listed_item.Obj ).M_Whole_name();
							}
						}
					( ( C_Parser) F_Parse.Obj ).M_Err(  "Not all enumeration items are renamed: "+  AL4.AL4_system.Substring(  missing, 2, missing.Length - 1 ));
					}
				// Stops in front of a ';' so the caller can consume it; otherwise M_Fin ends the
				// line.
				if( !( ( C_Parser) F_Parse.Obj ).M_Next_symbol(  ";")) {
					( ( C_Parser) F_Parse.Obj ).M_Fin(  );
					}
				}
			catch( OutOfMemoryException exc ) {
				// Out of memory is reported through Any_exception and rethrown only when
				// Recursion_counter is above 1, so at the outermost level the method just returns.
				AL4_system.Any_exception(exc);
				if( AL4.AL4_system.Recursion_counter > 1 ) { throw; }
				}
			}
		finally {
			// Releases every local hard link, whether or not it was reassigned from its none
			// value.
			new_type.Ref_dec_hard();
			original_item.Ref_dec_hard();
			new_item.Ref_dec_hard();
			listed_item.Ref_dec_hard();
			}
		}
	/// <summary>
	/// Builds one translated structure for X_To: a braced name list and ':', then one entry per
	/// line of 'field = new names', followed by '[]' for array fields, with the list ended by ';'.
	/// The parser is left in front of that ';'.
	/// </summary>
	public virtual void M_translate_structure1( AL4.Ref_obj X_To ) {
		if( ( CNT_M_translate_structure1= CNT_M_translate_structure1+ 1 ) == 0 ) {
			}
		int start_line= 0;
		AL4.Ref_obj new_type= NoneObj_C_Type.hard_link;
		string name= "";
		// Plain string lists for the field-name uniqueness checks, disposed in finally.
		AL4.DynAStr new_names= new AL4.DynAStr();
		AL4.DynAStr original_names= new AL4.DynAStr();
		AL4.Ref_obj field= C_Var.NoneObj_C_Var.hard_link;
		int line_index= 0;
		string field_name= "";
		AL4.Ref_obj original_field= C_Var.NoneObj_C_Var.hard_link;
		AL4.Ref_obj new_field= C_Var.NoneObj_C_Var.hard_link;
		string missing= "";
		AL4.Ref_obj listed_field= C_Var.NoneObj_C_Var.hard_link;
		try {
			try {
				start_line = ( ( C_Parser) F_Parse.Obj ).F_Line+ 1;
				new_type = New().Obj.Assign_hard( new_type );
				new_type.Obj.Owned_by(  hard_link );
				( ( C_Type) new_type.Obj.write ).F_Kind = C_Type.E_kind_type.STRUCTURE;
				( ( C_Type) new_type.Obj.write ).F_Is_translation = true;
				( ( C_Type) new_type.Obj.write ).F_Base_ = X_To.Obj.Assign_weak( ( ( C_Type) new_type.Obj.write ).F_Base_ );
				( ( C_Type) new_type.Obj.write ).F_Original_type_index = ( ( C_Type) X_To.Obj ).F_Original_type_index;
				( ( C_Type) new_type.Obj ).M_CONSTRUCT(  );
				F_Structures_.Add_obj_weak(  new_type );
				( ( C_Parser) F_Parse.Obj ).M_Wait(  "{"  );
				( ( C_Parser) F_Parse.Obj ).M_Scan_names(  ( ( C_Type) new_type.Obj ).F_Names, "" );
				( ( C_Parser) F_Parse.Obj ).M_Wait(  "}"  );
				int name_count= ( ( C_Type) new_type.Obj ).F_Names.Count;
				for( int k= 0; k < name_count; k ++ ) {
					name = ( ( C_Type) new_type.Obj ).F_Names[k];
					( ( C_Type) new_type.Obj.write ).F_Names[k] = "{"+ name +"}";
					}
				M_check_names_uniq(  ( ( C_Type) new_type.Obj ).F_Names, F_all_enum_structures, true );
				M_check_names_uniq(  ( ( C_Type) new_type.Obj ).F_Names, ( ( C_Type) F_Base_.Obj ).F_all_enum_structures, false );
				( ( C_Parser) F_Parse.Obj ).M_Check_names(  ( ( C_Type) new_type.Obj ).F_Names );
				( ( C_Parser) F_Parse.Obj ).M_Wait(  ":"  );
				new_names.Clear();
				original_names.Clear();
				// Gathers every name of every original field, so new field names are checked
				// against all of X_To's field names.
				int field_count= ( ( C_Type) X_To.Obj ).F_Field.Count;
				for( int f= 0; f < field_count; f ++ ) {
					field = ( ( C_Type) X_To.Obj ).F_Field[f].Obj.Assign_hard( field );
					int field_name_count= ( ( C_Var) field.Obj ).F_Names.Count;
					for( int k= 0; k < field_name_count; k ++ ) {
						name = ( ( C_Var) field.Obj ).F_Names[k];
						original_names.Add(  name );
						}
					}
				int first_line= ( ( C_Parser) F_Parse.Obj ).F_Line;
				int last_line=  ( ( C_Parser) F_Parse.Obj ).F_Source.Count;
				for( line_index = first_line; line_index <= last_line; line_index ++ ) {
					if( ( ( C_Parser) F_Parse.Obj ).M_End_of_line(  )) {
						( ( C_Parser) F_Parse.Obj ).M_Fin(  );
						}
					if( ( ( C_Parser) F_Parse.Obj ).M_Next_symbol(  ";")) {
						break;
						}
					if( ( ( C_Parser) F_Parse.Obj ).M_End_of_source(  )) {
						( ( C_Parser) F_Parse.Obj ).M_Err(  "Translation of a structure was not finished (started in line "+  AL4.AL4_system.Str( start_line  )+  ")");
						break;
						}
					// Field names are bare identifiers, unlike the quoted enum item names.
					field_name = ( ( C_Parser) F_Parse.Obj ).M_Ident(  );
					( ( C_Parser) F_Parse.Obj ).M_Wait(  "="  );
					// The new field copies type, type name, array and fixed flags and field index
					// from the original, is marked constant and weakly redirects to it.
					original_field = ( ( C_Type) X_To.Obj ).M_Find_field(  field_name ).Obj.Assign_hard( original_field );
					new_field = C_Var.New().Obj.Assign_hard( new_field );
					new_field.Ref_dec_hard();
					( ( C_Var) new_field.Obj.write ).F_Line = ( ( C_Parser) F_Parse.Obj ).F_Line;
					( ( C_Var) new_field.Obj.write ).F_Type_ = ( ( C_Var) original_field.Obj ).F_Type_.Obj.Assign_weak( ( ( C_Var) new_field.Obj.write ).F_Type_ );
					( ( C_Var) new_field.Obj.write ).F_Type_n = ( ( C_Var) original_field.Obj ).F_Type_n;
					( ( C_Var) new_field.Obj.write ).F_Is_const = true;
					( ( C_Var) new_field.Obj.write ).F_Redirect_ = original_field.Obj.Assign_weak( ( ( C_Var) new_field.Obj.write ).F_Redirect_ );
					( ( C_Var) new_field.Obj.write ).F_Is_array = ( ( C_Var) original_field.Obj ).F_Is_array;
					( ( C_Var) new_field.Obj.write ).F_Is_fixed = ( ( C_Var) original_field.Obj ).F_Is_fixed;
					( ( C_Var) new_field.Obj.write ).F_Field_index = ( ( C_Var) original_field.Obj ).F_Field_index;
					( ( C_Var) new_field.Obj ).M__Construct(  );
					( ( C_Type) new_type.Obj ).F_Field.Add_obj_hard(  new_field );
					( ( C_Parser) F_Parse.Obj ).M_Scan_names(  ( ( C_Var) new_field.Obj ).F_Names, "" );
					( ( C_Parser) F_Parse.Obj ).M_Check_names(  ( ( C_Var) new_field.Obj ).F_Names );
					// Checked against new_names (flag true) and against all original field names
					// (flag false).
					M_check_names_uniq(  ( ( C_Var) new_field.Obj ).F_Names, new_names, true );
					M_check_names_uniq(  ( ( C_Var) new_field.Obj ).F_Names, original_names, false );
					// A field that is an array must be written with '[]' after its new names, as
					// in 'items = elements[]'.
					if( ( ( C_Var) new_field.Obj ).F_Is_array ) {
						( ( C_Parser) F_Parse.Obj ).M_Wait(  "["  );
						( ( C_Parser) F_Parse.Obj ).M_Wait(  "]"  );
						}
					// Each entry ends its line unless ';' follows, which the check at the top of
					// the loop then sees.
					if( !( ( C_Parser) F_Parse.Obj ).M_Next_symbol(  ";")) {
						( ( C_Parser) F_Parse.Obj ).M_Fin(  );
						}
					}
				// Same shortfall check as for enumerations, searching fields by the first name of
				// each original field's redirect target.
				if( ( ( C_Type) new_type.Obj ).F_Field.Count < ( ( C_Type) X_To.Obj ).F_Field.Count ) {
					missing = "";
					int total= ( ( C_Type) X_To.Obj ).F_Field.Count;
					for( int f= 0; f < total; f ++ ) {
						listed_field = ( ( C_Type) X_To.Obj ).F_Field[f].Obj.Assign_hard( listed_field );
						if( AL4.AL4_system.Is_none( ( ( C_Type) new_type.Obj ).M_Search_field(  ( ( C_Var) ( ( C_Var) listed_field.Obj ).F_Redirect_.Obj ).F_Names[0] ))) {
							missing = missing+  ", "+  ( ( C_Var) listed_field.Obj ).M_Whole_name();
							}
						}
					( ( C_Parser) F_Parse.Obj ).M_Err(  "Not all fields of object are renamed: "+  AL4.AL4_system.Substring(  missing, 2, missing.Length - 1 ));
					}
				if( !( ( C_Parser) F_Parse.Obj ).M_Next_symbol(  ";")) {
					( ( C_Parser) F_Parse.Obj ).M_Fin(  );
					}
				}
			catch( OutOfMemoryException exc ) {
				AL4_system.Any_exception(exc);
				if( AL4.AL4_system.Recursion_counter > 1 ) { throw; }
				}
			}
		finally {
			new_type.Ref_dec_hard();
			new_names.Dispose();
			original_names.Dispose();
			field.Ref_dec_hard();
			original_field.Ref_dec_hard();
			new_field.Ref_dec_hard();
			listed_field.Ref_dec_hard();
			}
		}
	/// <summary>
	/// Copies every source line from the current parser line to the end into F_Ending_lines. It
	/// then strips line-break characters from the end of each line and drops blank lines from the
	/// end of the list.
	/// </summary>
	public virtual void M_collect_Ending() {
		if( ( CNT_M_collect_Ending= CNT_M_collect_Ending+ 1 ) == 0 ) {
			}
		int index= 0;
		string line= "";
		try {
			try {
				int first_line= ( ( C_Parser) F_Parse.Obj ).F_Line;
				// Count - 1 is the last valid index here, unlike the Count bounds in the parsing
				// loops.
				int last_line=  ( ( C_Parser) F_Parse.Obj ).F_Source.Count - 1;
				for( index = first_line; index <= last_line; index ++ ) {
					F_Ending_lines.Add(  ( ( C_Parser) F_Parse.Obj ).F_Source[index] );
					}
				int count= F_Ending_lines.Count;
				for( int k= 0; k < count; k ++ ) {
					line = F_Ending_lines[k];
					int last_pos= line.Length - 1;
					int first_pos= 0;
					// Walks back from the last character and stops at the first one that is not CR
					// or LF, so 'abc\r\n' loses '\n', then '\r', and becomes 'abc'. An empty line
					// skips the loop.
					for( index = last_pos; index >= first_pos; index -- ) {
						if( string.Concat( '\r', '\n').Contains( AL4.AL4_system.Single_symbol(  line, index ))) {
							line = AL4.AL4_system.Substring(  line, 0, index - 1 );
							}
						else {
							break;
							}
						}
					F_Ending_lines[k] = line;
					}
				int last_index= F_Ending_lines.Count - 1;
				int first_index=  0;
				// Removes lines that are empty after M_Trim, walking back from the end and
				// stopping at the first line with content; blank lines in the middle stay.
				for( index = last_index; index >= first_index; index -- ) {
					if( C_String_functions.M_Trim(  F_Ending_lines[index] ).Equals(  "")) {
						if( index >= 0 && index < F_Ending_lines.Count ) {
							F_Ending_lines.Delete(	index );
							}
						}
					else {
						break;
						}
					}
				}
			catch( OutOfMemoryException exc ) {
				AL4_system.Any_exception(exc);
				if( AL4.AL4_system.Recursion_counter > 1 ) { throw; }
				}
			}
		finally {
			}
		}
	/// <summary>
	/// Reads a base class header: 'CLASS', an optional ':', '{' and the base name, recording the
	/// header line in F_base_line. The parser position then jumps to one past M_Last() before an
	/// optional '.' and the end of the line.
	/// </summary>
	public virtual void M_precompile_base() {
		if( ( CNT_M_precompile_base= CNT_M_precompile_base+ 1 ) == 0 ) {
			}
		string base_name= "";
		F_base_line = ( ( C_Parser) F_Parse.Obj ).F_Line;
		( ( C_Parser) F_Parse.Obj ).M_Wait(  "CLASS"  );
		if( ( ( C_Parser) F_Parse.Obj ).M_Symbol(  ":")) {
			}
		( ( C_Parser) F_Parse.Obj ).M_Wait(  "{"  );
		base_name = ( ( C_Parser) F_Parse.Obj ).M_Ident(  );
		// Unless M_Any_case allows any case, the name's first character must equal its uppercase
		// form, so 'Base' passes and 'base' is reported.
		if( !( C_String_functions.M_Upper(  AL4.AL4_system.Single_symbol(  base_name, 0 )).Equals(  AL4.AL4_system.Single_symbol(  base_name, 0 ))) && !( M_Any_case(  ) ) ) {
			( ( C_Parser) F_Parse.Obj ).M_Err(  "Base class name must start from uppercase letter");
			}
		( ( C_Parser) F_Parse.Obj.write ).F_Pos = ( ( C_Parser) F_Parse.Obj ).M_Last() + 1;
		if( ( ( C_Parser) F_Parse.Obj ).M_Symbol(  ".")) {
			}
		( ( C_Parser) F_Parse.Obj ).M_Fin(  );
		}
	/// <summary>
	/// Reads a constants section: a type name, bare or braced, an optional '{names}' that groups
	/// the constants into a new set type, then ':' and one constant per line until '.'.
	/// </summary>
	public virtual void M_precompile_const() {
		if( ( CNT_M_precompile_const= CNT_M_precompile_const+ 1 ) == 0 ) {
			}
		string type_name= "";
		AL4.Ref_obj set_type= NoneObj_C_Type.hard_link;
		string name= "";
		int line_index= 0;
		AL4.Ref_obj constant= C_Var.NoneObj_C_Var.hard_link;
		try {
			try {
				// A braced type name keeps its braces, as in '{Color}'.
				if( ( ( C_Parser) F_Parse.Obj ).M_Symbol(  "{")) {
					type_name = "{"+  ( ( C_Parser) F_Parse.Obj ).M_Ident(  ) +  "}";
					( ( C_Parser) F_Parse.Obj ).M_Wait(  "}"  );
					}
				else {
					type_name = ( ( C_Parser) F_Parse.Obj ).M_Ident(  );
					}
				// A second '{' opens a set of constants: a new ENUM-kind type owned by this type,
				// with original index -1. Its names are wrapped in braces, it is only weakly
				// listed in F_Sets_constants_, and its items are the constants read below.
				if( ( ( C_Parser) F_Parse.Obj ).M_Symbol(  "{")) {
					set_type = New().Obj.Assign_hard( set_type );
					set_type.Obj.Owned_by(  hard_link );
					( ( C_Type) set_type.Obj.write ).F_Kind = C_Type.E_kind_type.ENUM;
					( ( C_Type) set_type.Obj.write ).F_Line = ( ( C_Parser) F_Parse.Obj ).F_Line;
					( ( C_Type) set_type.Obj.write ).F_Original_type_index = -1;
					( ( C_Type) set_type.Obj ).M_CONSTRUCT(  );
					( ( C_Parser) F_Parse.Obj ).M_Scan_names(  ( ( C_Type) set_type.Obj ).F_Names, "" );
					int name_count= ( ( C_Type) set_type.Obj ).F_Names.Count;
					for( int k= 0; k < name_count; k ++ ) {
						name = ( ( C_Type) set_type.Obj ).F_Names[k];
						( ( C_Type) set_type.Obj.write ).F_Names[k] = "{"+ name +"}";
						}
					M_check_new_set_of_const(  set_type );
					F_Sets_constants_.Add_obj_weak(  set_type );
					( ( C_Parser) F_Parse.Obj ).M_Wait(  "}"  );
					}
				( ( C_Parser) F_Parse.Obj ).M_Wait(  ":"  );
				if( ( ( C_Parser) F_Parse.Obj ).M_End_of_line(  )) {
					( ( C_Parser) F_Parse.Obj ).M_Fin(  );
					}
				int first_line= ( ( C_Parser) F_Parse.Obj ).F_Line;
				int last_line=  ( ( C_Parser) F_Parse.Obj ).F_Source.Count;
				for( line_index = first_line; line_index <= last_line; line_index ++ ) {
					// Each constant is marked constant, gets the declared type name and line, and
					// is added to F_Const.
					constant = C_Var.New().Obj.Assign_hard( constant );
					constant.Ref_dec_hard();
					( ( C_Var) constant.Obj.write ).F_Is_const = true;
					( ( C_Var) constant.Obj.write ).F_Type_n = type_name;
					( ( C_Var) constant.Obj.write ).F_Line = ( ( C_Parser) F_Parse.Obj ).F_Line;
					( ( C_Var) constant.Obj ).M__Construct(  );
					F_Const.Add_obj_hard(  constant );
					// Built-in type names map to the compiler's type objects, with INT and INTEGER
					// as synonyms; any other name is only kept in F_Type_n here.
					switch( ( ( C_Var) constant.Obj ).F_Type_n ) {
					case "INT":
					case "INTEGER": {
						( ( C_Var) constant.Obj.write ).F_Type_ = ( ( C_Compiler) M_comp().Obj ).F_TYPE_INT.Obj.Assign_weak( ( ( C_Var) constant.Obj.write ).F_Type_ );
						}
						break;
					case "REAL": {
						( ( C_Var) constant.Obj.write ).F_Type_ = ( ( C_Compiler) M_comp().Obj ).F_TYPE_REAL.Obj.Assign_weak( ( ( C_Var) constant.Obj.write ).F_Type_ );
						}
						break;
					case "STR": {
						( ( C_Var) constant.Obj.write ).F_Type_ = ( ( C_Compiler) M_comp().Obj ).F_TYPE_STR.Obj.Assign_weak( ( ( C_Var) constant.Obj.write ).F_Type_ );
						}
						break;
					case "BOOL": {
						( ( C_Var) constant.Obj.write ).F_Type_ = ( ( C_Compiler) M_comp().Obj ).F_TYPE_BOOL.Obj.Assign_weak( ( ( C_Var) constant.Obj.write ).F_Type_ );
						}
						break;
					case "BYTE": {
						( ( C_Var) constant.Obj.write ).F_Type_ = ( ( C_Compiler) M_comp().Obj ).F_TYPE_BYTE.Obj.Assign_weak( ( ( C_Var) constant.Obj.write ).F_Type_ );
						}
						break;
					}
					// Constants join the set's items only when a set was opened above.
					if( !( AL4.AL4_system.Is_none(  set_type ) )) {
						( ( C_Type) set_type.Obj.write ).F_Items.Add_obj_hard(  constant );
						}
					( ( C_Parser) F_Parse.Obj ).M_Scan_names(  ( ( C_Var) constant.Obj ).F_Names, "" );
					// Only the first name is tested, and only a warning is issued: 'MAX' passes,
					// while 'Max' warns unless M_Any_case allows it.
					if( !( C_String_functions.M_Upper(  ( ( C_Var) constant.Obj ).F_Names[0] ).Equals(  ( ( C_Var) constant.Obj ).F_Names[0] )) && !( M_Any_case(  ) ) ) {
						M_warn(  "Constant name is not uppercased");
						}
					( ( C_Parser) F_Parse.Obj ).M_Check_names(  ( ( C_Var) constant.Obj ).F_Names );
					( ( C_Parser) F_Parse.Obj ).M_Check_reserved(  ( ( C_Var) constant.Obj ).F_Names );
					// '[n]' or '[*]' marks a fixed array constant of this type; n must be at least
					// 1, while '*' takes the size from the values given.
					if( ( ( C_Parser) F_Parse.Obj ).M_Symbol(  "[")) {
						( ( C_Var) constant.Obj.write ).F_Is_array = true;
						( ( C_Var) constant.Obj.write ).F_Is_fixed = true;
						( ( C_Var) constant.Obj.write ).F_In_type_ = hard_link.Obj.Assign_weak( ( ( C_Var) constant.Obj.write ).F_In_type_ );
						if( ( ( C_Parser) F_Parse.Obj ).M_Symbol(  "*")) {
							( ( C_Var) constant.Obj.write ).F_Size_n = "*";
							}
						else {
							( ( C_Var) constant.Obj.write ).F_Size_value = ( ( C_Parser) F_Parse.Obj ).M_Number();
							( ( C_Var) constant.Obj.write ).F_Size_n = AL4.AL4_system.Str(  ( ( C_Var) constant.Obj ).F_Size_value );
							}
						( ( C_Parser) F_Parse.Obj ).M_Wait(  "]"  );
						if( !( ( C_Var) constant.Obj ).F_Size_n.Equals(  "*") && ( ( C_Var) constant.Obj ).F_Size_value < 1 ) {
							( ( C_Parser) F_Parse.Obj ).M_Err(  "Size of a constant array must be either a number > 0 or '*' character");
							}
						}
					( ( C_Parser) F_Parse.Obj ).M_Wait(  "="  );
					// Array values are read between '[' and ']' by M_assign_array_of_const. With
					// '*', four values give size 4 and F_Size_n '4'; '[3]' needs exactly 3 values.
					if( ( ( C_Var) constant.Obj ).F_Is_array ) {
						( ( C_Parser) F_Parse.Obj ).M_Wait(  "["  );
						M_assign_array_of_const(  constant );
						( ( C_Parser) F_Parse.Obj ).M_Wait(  "]"  );
						if( ( ( C_Var) constant.Obj ).F_Size_n.Equals(  "*") ) {
							( ( C_Var) constant.Obj.write ).F_Size_value = ( ( C_Var) constant.Obj ).F_Items_.Count;
							( ( C_Var) constant.Obj.write ).F_Size_n = AL4.AL4_system.Str(  ( ( C_Var) constant.Obj ).F_Size_value );
							}
						else if( !( ( ( C_Var) constant.Obj ).F_Size_value == ( ( C_Var) constant.Obj ).F_Items_.Count) ) {
							( ( C_Parser) F_Parse.Obj ).M_Err(  "Actual array size does not match to the size in the constant array specification");
							}
						}
					else {
						( ( C_Var) constant.Obj.write ).F_Constant_value = ( ( C_Parser) F_Parse.Obj ).M_Scan_expr();
						}
					// The duplicate check runs once the names and value are complete.
					M_check_constant_not_duplicated(  constant );
					( ( C_Parser) F_Parse.Obj ).M_Skip_sp(  );
					// A line end moves to the next line; a '.' there ends the loop without being
					// consumed, and the M_Wait after the loop takes it.
					if( ( ( C_Parser) F_Parse.Obj ).M_End_of_line(  )) {
						( ( C_Parser) F_Parse.Obj ).M_Fin(  );
						}
					if( ( ( C_Parser) F_Parse.Obj ).M_Next_symbol(  ".")) {
						break;
						}
					}
				( ( C_Parser) F_Parse.Obj ).M_Wait(  "."  );
				( ( C_Parser) F_Parse.Obj ).M_Fin(  );
				}
			catch( OutOfMemoryException exc ) {
				AL4_system.Any_exception(exc);
				if( AL4.AL4_system.Recursion_counter > 1 ) { throw; }
				}
			}
		finally {
			// Releases the set type and the last constant on every exit.
			set_type.Ref_dec_hard();
			constant.Ref_dec_hard();
			}
		}
	}
}
