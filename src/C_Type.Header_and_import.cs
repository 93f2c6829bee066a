/*
 * Parses the start of a class source file and fills this type's names, modifiers and import lists
 * from it. M_Handle_header skips leading comments, reads an optional bracketed attribute list,
 * then the CLASS {names} declaration and either a TRANSLATION OF base or a comma list of
 * modifiers. It leaves the parser after the header's closing colon. M_Handle_import then starts at
 * that parser line and reads consecutive IMPORT statements until the first line that is neither
 * blank, a comment nor an IMPORT. Both methods move the shared parser cursor (F_Line, F_Pos)
 * through F_Source, and the helper methods report through that parser.
 */
using System;
using AL4;

namespace AL4_project
{
public partial class C_Type: AL4.AL4_object
	{

	public virtual void M_Handle_header( )
		{ CNT_M_Handle_header++;
	int X_Last_done=0;
	bool X_Last_class=false;
	int X_I=0;
	string X_First_two="";
	int X_Brace1=0;
	string X_S="";
	DynAStr X_Ss=new DynAStr();
	string X_N="";
	int X_Brace2=0;
	int X_Attr_end=0;
	int X_Last_line=0;
	bool X_Stop=false;
		try {
		try {
		// A non-empty F_Names means the header was already parsed, so a repeated call does
		// nothing.
		if (F_Names.Count>0)
			return;
		// The compiler's current class points at this type while the header is parsed; the finally
		// block puts the saved value back on every exit, including the translation return.
		Ref_obj LC_old_comp_current_class=((C_Compiler)M_comp().Obj).F_Current_class;
			try {
				((C_Compiler)M_comp().Obj.write).F_Current_class=hard_link.Obj.Assign_hard(((C_Compiler)M_comp().Obj.write).F_Current_class);
				if (((C_Compiler)M_comp().Obj).F_Verbose2)
					Console.Write("handling header for "+F_Path+"\r\n"+": Parse.Line="+AL4_system.Str(((C_Parser)F_Parse.Obj).F_Line)+" ["+((C_Parser)F_Parse.Obj).F_Source[((C_Parser)F_Parse.Obj).F_Line]+"]"+"\r\n");

				((C_Parser)F_Parse.Obj.write).F_Line=0;
				((C_Parser)F_Parse.Obj.write).F_Pos=0;
				X_Last_done=-1;
				if (new FixAStr(new string[]{"(*/","/*)"}).Contains(C_String_functions.M_Trim(((C_Parser)F_Parse.Obj).F_Source[0])))
					X_Last_class=true;
				else
					X_Last_done=M_find_ending("/*",0);

				for (int intLCV=0; intLCV <=((C_Parser)F_Parse.Obj).F_Source.Count-1; intLCV++){
					X_I=intLCV;

					// Lines up to X_Last_done belong to a comment region that was already jumped
					// over.
					if (X_I<=X_Last_done) // skipping initial lines irrespective of process_comments flag
						continue;
					X_S=C_String_functions.M_Trim(((C_Parser)F_Parse.Obj).F_Source[X_I]);
					if (X_S.Equals(""))
						continue;
					((C_Parser)F_Parse.Obj.write).F_Line=X_I;
					((C_Parser)F_Parse.Obj.write).F_Pos=0;
					X_First_two=AL4_system.Single_symbol(X_S,0);
					switch(X_First_two){
						case "-":
							((C_Parser)F_Parse.Obj).M_Skip_sp();
							((C_Parser)F_Parse.Obj).M_Skip_block_comment(F_all_comment);
							continue;
						case "(":
							if (!X_Last_class)
								continue;
							if (X_S.Equals("(*/"))
								continue;
							if (AL4_system.Single_symbol(X_S,1).Equals("*"))
								{
								X_Last_done=M_find_ending("*)",X_I+1);
								continue;
							}
						// A "(" line that opens no comment is taken as the header line.
						break;
						case "/":
							if (!X_Last_class)
								continue;
							if (X_S.Equals("/*)"))
								continue;
							if (AL4_system.Single_symbol(X_S,1).Equals("*"))
								X_Last_done=M_find_ending("*/",X_I+1);
							// Each "/" line is skipped, whether or not it opens a comment.
							continue;
						case "*":
							switch(AL4_system.Single_symbol(X_S,1)){
								case "[":
									X_Last_done=M_find_ending("]*",X_I+1);
								break;
								case "/":
									X_Last_done=M_find_ending("/*",X_I+1);
								break;
							} //switch
							continue;
					} //switch
					((C_Parser)F_Parse.Obj.write).F_Line=X_I;
					// The first line whose first symbol matched no case is the header; the parser
					// is left at position 0 of it.
					break;
				} //FOR

				if (((C_Parser)F_Parse.Obj).M_End_of_line())
					((C_Parser)F_Parse.Obj).M_Fin();

				if (((C_Parser)F_Parse.Obj).M_Symbol("["))
					{
					M_interprete_attributes_of_class();
					((C_Parser)F_Parse.Obj).M_Wait_det("]","after language/syntax attributes");
				}

				// Only the first dot-separated part of the upper-cased syntax name is checked,
				// e.g. "Pascal.Delphi" splits into PASCAL and DELPHI and selects the Pascal
				// conversion. The conversion runs before the CLASS keyword is looked for.
				if (!((C_Parser)F_Parse.Obj).F_Syntax_name.Equals(""))
					{
					X_Ss.Clear();
					C_String_functions.M_Split(X_Ss,C_String_functions.M_Upper(((C_Parser)F_Parse.Obj).F_Syntax_name),".");
					switch(X_Ss[0]){
						case "PASCAL":
							((C_Parser)F_Parse.Obj).M_Convert_from_pascal();
						break;
						case "SEAL":
							((C_Parser)F_Parse.Obj).M_Err("SEAL is not implemented");
						break;
					} //switch
				}

				if (((C_Parser)F_Parse.Obj).M_End_of_line())
					((C_Parser)F_Parse.Obj).M_Fin();

				((C_Parser)F_Parse.Obj).M_Wait("CLASS");
				// Remembers the line of the CLASS keyword.
				F_Line_class=((C_Parser)F_Parse.Obj).F_Line;
				((C_Parser)F_Parse.Obj).M_Wait("{");
				((C_Parser)F_Parse.Obj).M_Scan_names(F_Names,"");
				((C_Parser)F_Parse.Obj).M_Wait("}");
				// Walking backwards lets a duplicate be deleted without shifting names still to be
				// visited. Each name is wrapped in braces, e.g. Foo becomes {Foo}, which is the
				// form looked up in F_All_class_names.
				for (int intLCV1=F_Names.Count-1; intLCV1 >= 0; intLCV1--){
					X_I=intLCV1;

					if (!(C_Translation.M_Is_uppercase(AL4_system.Single_symbol(F_Names[X_I],0))||M_Any_case()))
						((C_Parser)F_Parse.Obj).M_Err("Class name must start from uppercase letter");

					F_Names[X_I]="{"+F_Names[X_I]+"}";

					if (((C_Compiler)M_comp().Obj).F_All_class_names.Contains(F_Names[X_I]))
						{
						M_warn("Duplicating class name: "+F_Names[X_I]);
						if (X_I>=0&&X_I<=F_Names.Count-1) F_Names.Delete(X_I);
					}
				} //FOR
				// E.g. a path ending in Foo.al gives "{foo}", compared case-insensitively with the
				// first two names; a mismatch only warns.
				X_N="{"+C_String_functions.M_Lower(C_File_path.M_Change_ext(C_File_path.M_Extract_file_name(F_Path),""))+"}";
				if (!(X_N.Equals(C_String_functions.M_Lower(F_Names[0]))||X_N.Equals(C_String_functions.M_Lower(F_Names[1]))))
					((C_Parser)F_Parse.Obj).M_Warn("It is desirable to match class name to its file name: "+F_Path+" (not matching "+F_Names[0]+" or "+F_Names[1]+")");

				((C_Parser)F_Parse.Obj).M_Check_names(F_Names);
				// Saved so that the comma consumed by the TRANSLATION probe can be given back when
				// the probe fails.
				X_Brace1=((C_Parser)F_Parse.Obj).F_Pos;
				// The form is ", TRANSLATION OF {Base}:" with OF optional. A translation header
				// takes no further modifiers and ends right after the colon.
				if (((C_Parser)F_Parse.Obj).M_Symbol(",")&&((C_Parser)F_Parse.Obj).M_Symbol("TRANSLATION"))
					{
					((C_Parser)F_Parse.Obj).M_Symbol("OF");
					F_Is_translation=true;
					X_S=((C_Parser)F_Parse.Obj).M_Scan_type();
					// The scanned type loses its first and last characters, e.g. {Base} becomes
					// Base. The base class is created or looked up, added to both import lists,
					// and linked both ways: the base's F_Translation_of_ points here and
					// F_Translated_to_ points at the base.
					F_Base_=((C_Compiler)M_comp().Obj).M_Create_class(AL4_system.Substring(X_S,1,X_S.Length-1-1)).Obj.Assign_weak(F_Base_);
					F_Import_.Add_obj_weak(F_Base_);
					F_Used_imports_.Add_obj_weak(F_Base_);
					((C_Type)F_Base_.Obj.write).F_Translation_of_=hard_link.Obj.Assign_weak(((C_Type)F_Base_.Obj.write).F_Translation_of_);
					F_Translated_to_=F_Base_.Obj.Assign_weak(F_Translated_to_);
					((C_Parser)F_Parse.Obj).M_Wait(":");
					((C_Parser)F_Parse.Obj).M_Fin();
					return;
				}

				((C_Parser)F_Parse.Obj.write).F_Pos=X_Brace1;
				// A modifier list may continue over several lines. The outer loop bounds the
				// lines, the inner one the positions of the current line, and X_Stop ends both as
				// soon as an item is not preceded by a comma.
				X_Brace2=((C_Parser)F_Parse.Obj).F_Line;
				X_Last_line=((C_Parser)F_Parse.Obj).F_Source.Count-1;
				for (int intLCV2=X_Brace2; intLCV2 <=X_Last_line && !X_Stop; intLCV2++){
					X_Attr_end=((C_Parser)F_Parse.Obj).M_Last();
					for (int intLCV3=((C_Parser)F_Parse.Obj).F_Pos; intLCV3 <=X_Attr_end; intLCV3++){
						if (!(((C_Parser)F_Parse.Obj).M_Symbol(",")))
							{
							X_Stop=true;
							break;
						}

						// A comma at the end of a line means the next modifier is on the following
						// line.
						if (((C_Parser)F_Parse.Obj).M_End_of_line())
							((C_Parser)F_Parse.Obj).M_Fin();

						M_handle_modifier(((C_Parser)F_Parse.Obj).M_Ident());
					} //FOR
				} //FOR
				// SAFE excludes seven other modifiers. The TESTED/UNTESTED conflict is only
				// checked when SAFE is also present.
				if (F_Modifiers[C_Type.E_class_mod.SAFE])
					{
					if (F_Modifiers[C_Type.E_class_mod.BAD]||F_Modifiers[C_Type.E_class_mod.BITWISE]||F_Modifiers[C_Type.E_class_mod.DESTRUCTORS]||F_Modifiers[C_Type.E_class_mod.RECURSIVE]||F_Modifiers[C_Type.E_class_mod.UNTESTED]||F_Modifiers[C_Type.E_class_mod.STOPPING]||F_Modifiers[C_Type.E_class_mod.BYTES])
						M_err("Wrong using SAFE modifier");

					if (F_Modifiers[C_Type.E_class_mod.UNTESTED]&&F_Modifiers[C_Type.E_class_mod.TESTED])
						M_err("Modifiers TESTED and UNTESTED are contra versa");
				}
				if (((C_Parser)F_Parse.Obj).M_End_of_line())
					((C_Parser)F_Parse.Obj).M_Fin();

				((C_Parser)F_Parse.Obj).M_Wait(":");
				((C_Parser)F_Parse.Obj).M_Fin();
			} finally
			{
				((C_Compiler)M_comp().Obj.write).F_Current_class=LC_old_comp_current_class.Obj.Assign_hard(((C_Compiler)M_comp().Obj).F_Current_class);
			}
		} catch(OutOfMemoryException ExP) {AL4_system.Any_exception(ExP); if (AL4_system.Recursion_counter>1) throw; return;}
		} finally
			{
			// Released on every exit path, including the early returns.
			X_Ss.Dispose();
		}
	} //M_Handle_header

	/// <summary>
	/// Parses items such as language='X', syntax="PASCAL", encoding='ASCII' inside the brackets.
	/// X_I counts every item read, so unnamed items are placed by position: [ 'X', "Pascal" ] sets
	/// the language keyword first and the syntax name second.
	/// </summary>
	public virtual void M_interprete_attributes_of_class( )
		{ CNT_M_interprete_attributes_of_class++;
	int X_I=0;
	int X_I_attr=0;
	string X_S="";
	int X_II=0;
	string X_W="";
	int X_Last_attr=0;
		X_I=0;
		X_I_attr=((C_Parser)F_Parse.Obj).F_Pos;
		// Bounded by the last position of the line; the loop also returns at line end or when "]"
		// comes next, which M_Handle_header then expects.
		X_Last_attr=((C_Parser)F_Parse.Obj).M_Last();
		for (; X_I_attr <=X_Last_attr; X_I_attr++){

			if (((C_Parser)F_Parse.Obj).M_End_of_line())
				return;

			if (((C_Parser)F_Parse.Obj).M_Next_symbol("]"))
				return;

			X_S="";
			X_II=((C_Parser)F_Parse.Obj).F_Pos;
			((C_Parser)F_Parse.Obj).M_Skip_sp();
			// An identifier that is none of the three names is not consumed: the position goes
			// back to X_II so the word is read again as a positional value.
			if (((C_Parser)F_Parse.Obj).M_Next_is_letter())
				switch(C_String_functions.M_Lower(((C_Parser)F_Parse.Obj).M_Ident())){
					case "language":
						X_S="L";
						((C_Parser)F_Parse.Obj).M_Wait("=");
					break;
					case "syntax":
						X_S="S";
						((C_Parser)F_Parse.Obj).M_Wait("=");
					break;
					case "encoding":
						X_S="E";
						((C_Parser)F_Parse.Obj).M_Wait("=");
					break;
					default:
						((C_Parser)F_Parse.Obj.write).F_Pos=X_II;
					break;
				} //switch

			if (X_S.Equals("")&&X_I==0)
				X_S="L";

			if (X_S.Equals("")&&X_I==1)
				X_S="S";

			((C_Parser)F_Parse.Obj).M_Skip_sp();
			switch(X_S){
				case "L":
					((C_Parser)F_Parse.Obj).M_Wait("'");
					((C_Parser)F_Parse.Obj.write).F_Language_keyw=((C_Parser)F_Parse.Obj).M_Ident();
					((C_Parser)F_Parse.Obj).M_Wait("'");
				break;
				case "S":
					((C_Parser)F_Parse.Obj.write).F_Syntax_name=((C_Parser)F_Parse.Obj).M_String_const(true);
					if (!C_String_functions.M_Starting(C_String_functions.M_Upper(((C_Parser)F_Parse.Obj).F_Syntax_name),"PASCAL"))
						((C_Parser)F_Parse.Obj).M_Err("SYNTAX="+"\""+"PASCAL"+"\""+" is supported only");
				break;
				case "E":
					((C_Parser)F_Parse.Obj).M_Wait("'");
					X_W=C_String_functions.M_Upper(((C_Parser)F_Parse.Obj).M_Ident());
					((C_Parser)F_Parse.Obj).M_Wait("'");
					// ASCII clears the source and reloads it with M_Load. The nested finally
					// blocks restore line, position, syntax name and language keyword, so parsing
					// continues where it was. UTF8 is accepted with no action.
					switch(X_W){
						case "ASCII":
							{
							((C_Parser)F_Parse.Obj).F_Source.Clear();
							int LC_old_F_Line=((C_Parser)F_Parse.Obj).F_Line;
							try {
								int LC_old_F_Pos=((C_Parser)F_Parse.Obj).F_Pos;
								try {
									string LC_old_F_Syntax_name=((C_Parser)F_Parse.Obj).F_Syntax_name;
									try {
										string LC_old_F_Language_keyw=((C_Parser)F_Parse.Obj).F_Language_keyw;
										try {
											M_Load(M_comp(),true);
										} finally { ((C_Parser)F_Parse.Obj.write).F_Language_keyw=LC_old_F_Language_keyw; }
									} finally { ((C_Parser)F_Parse.Obj.write).F_Syntax_name=LC_old_F_Syntax_name; }
								} finally { ((C_Parser)F_Parse.Obj.write).F_Pos=LC_old_F_Pos; }
							} finally { ((C_Parser)F_Parse.Obj.write).F_Line=LC_old_F_Line; }
						}
						break;
						case "UTF8":
						break;
						default:
							((C_Parser)F_Parse.Obj).M_Err("Only 'ASCII' and 'UTF8' are supported");
						break;
					} //switch
				break;
			} //switch
			// Counted for named and unnamed items alike; the comma between items is optional.
			X_I++;
			((C_Parser)F_Parse.Obj).M_Symbol(",");
		} //FOR
	} //M_interprete_attributes_of_class

	/// <summary>
	/// Errors are raised through the parser.
	/// </summary>
	public virtual void M_err(string X_M)
		{ CNT_M_err++;
		((C_Parser)F_Parse.Obj).M_Err(X_M);
	} //M_err

	public virtual void M_warn(string X_M)
		{ CNT_M_warn++;
		((C_Parser)F_Parse.Obj).M_Warn(X_M);
	} //M_warn

	/// <summary>
	/// Maps a modifier, compared upper-cased, to its F_Modifiers flag. DESTRUCT and RECURSIONS are
	/// aliases of DESTRUCTORS and RECURSIVE.
	/// </summary>
	public virtual void M_handle_modifier(string X_Id)
		{ CNT_M_handle_modifier++;
	int X_I=0;
	string X_Err="";
		try {
		switch(C_String_functions.M_Upper(X_Id)){
			case "ABSTRACT":
				F_Modifiers[C_Type.E_class_mod.ABSTRACT]=true;
			break;
			case "NATIVE":
				F_Modifiers[C_Type.E_class_mod.NATIVE]=true;
			break;
			case "BAD":
				F_Modifiers[C_Type.E_class_mod.BAD]=true;
			break;
			case "BITWISE":
				F_Modifiers[C_Type.E_class_mod.BITWISE]=true;
			break;
			case "BYTES":
				F_Modifiers[C_Type.E_class_mod.BYTES]=true;
			break;
			case "DESTRUCT":
			case "DESTRUCTORS":
				F_Modifiers[C_Type.E_class_mod.DESTRUCTORS]=true;
			break;
			case "RECURSIVE":
			case "RECURSIONS":
				F_Modifiers[C_Type.E_class_mod.RECURSIVE]=true;
			break;
			case "INFINITE":
				F_Modifiers[C_Type.E_class_mod.INFINITE]=true;
			break;
			case "UNTESTED":
				F_Modifiers[C_Type.E_class_mod.UNTESTED]=true;
			break;
			case "TESTED":
				F_Modifiers[C_Type.E_class_mod.TESTED]=true;
				// TESTED alone sets F_Tested_by to 100; an optional number in parentheses replaces
				// it, e.g. TESTED(80) gives 80.
				F_Tested_by=100;
				if (((C_Parser)F_Parse.Obj).M_Symbol("("))
					{
					F_Tested_by=((C_Parser)F_Parse.Obj).M_Number();
					((C_Parser)F_Parse.Obj).M_Wait(")");
				}
			break;
			case "SAFE":
				F_Modifiers[C_Type.E_class_mod.SAFE]=true;
			break;
			case "STOPPING":
				F_Modifiers[C_Type.E_class_mod.STOPPING]=true;
			break;
			// M_Handle_header only takes TRANSLATION as the first item, so meeting it here is
			// always an error.
			case "TRANSLATION":
				((C_Parser)F_Parse.Obj).M_Err("Modifier TRANSLATION OF {...} should be the first and single");
			break;
			case "OPERATORS":
				F_Modifiers[C_Type.E_class_mod.OPERATORS]=true;
			break;
			case "DEPRECATED":
			case "ABANDONED":
				((C_Parser)F_Parse.Obj).M_Wait("(");
				((C_Parser)F_Parse.Obj).M_Wait(AL4_system.Single_symbol("''",1));
				// X_I marks the start of the text; after M_Skip_to the position is at the closing
				// quote, so the substring ending at F_Pos-1 is the quoted text.
				X_I=((C_Parser)F_Parse.Obj).F_Pos;
				((C_Parser)F_Parse.Obj).M_Skip_to(AL4_system.Single_symbol("''",1));
				X_Err="Class is DEPRECATED, use instead";
				if (C_String_functions.M_Upper(X_Id).Equals("ABANDONED"))
					{
					X_Err="Class is ABANDONED, use instead";
				}

				X_Err=X_Err+": "+AL4_system.Substring(((C_Parser)F_Parse.Obj).F_Source[((C_Parser)F_Parse.Obj).F_Line],X_I,((C_Parser)F_Parse.Obj).F_Pos-1);
				if (C_String_functions.M_Upper(X_Id).Equals("ABANDONED"))
					{
					F_Modifiers[C_Type.E_class_mod.ABANDONED]=true;
					((C_Parser)F_Parse.Obj).M_Err(X_Err);
				}
				 else{
					F_Modifiers[C_Type.E_class_mod.DEPRECATED]=true;
					((C_Parser)F_Parse.Obj).M_Warn(X_Err);
				}

				((C_Parser)F_Parse.Obj).M_Wait(AL4_system.Single_symbol("''",1));
				((C_Parser)F_Parse.Obj).M_Wait(")");
				// Both flags can be set when both modifiers appear in the same header.
				if (F_Modifiers[C_Type.E_class_mod.ABANDONED]&&F_Modifiers[C_Type.E_class_mod.DEPRECATED])
					((C_Parser)F_Parse.Obj).M_Err("Class can be either abandoned or deprecated, not both");

			break;
			default:
				M_err("Unknown modifier: "+X_Id);
			break;
		} //switch
		} catch(OutOfMemoryException ExP) {AL4_system.Any_exception(ExP); if (AL4_system.Recursion_counter>1) throw; return;}
	} //M_handle_modifier

	/// <summary>
	/// Reads statements of the form IMPORT, DEBUG: {A}, {B}. starting at the parser's current line.
	/// Every class listed is created or looked up through the compiler and added to exactly one of
	/// the debug, test or regular import lists.
	/// </summary>
	public virtual void M_Handle_import( )
		{ CNT_M_Handle_import++;
	int X_Last_done=0;
	int X_I=0;
	string X_S="";
	bool X_Anyway=false;
	bool X_Debug=false;
	bool X_Testing=false;
	bool X_Friends=false;
	int X_Brace1=0;
	int X_Brace2=0;
	string X_Class_name="";
	Ref_obj X_Z=NoneObj_C_Type.hard_link;
		try {
		try {
			// F_Class_level only counts nesting depth for the verbose trace; it is lowered again
			// at the end when verbose output is on.
			if (((C_Compiler)M_comp().Obj).F_Verbose2)
				{
				((C_Compiler)M_comp().Obj.write).F_Class_level=((C_Compiler)M_comp().Obj).F_Class_level+1;
				Console.Write("Handling import for class "+M_Whole_name()+"------->"+AL4_system.Str(((C_Compiler)M_comp().Obj).F_Class_level)+"\r\n");
			}

			// The error prefix carries a 1-based line number and this class's name; it is restored
			// in the finally block.
			string LC_old_comp_error_prefix=((C_Compiler)M_comp().Obj).F_Error_prefix;
			try {
				((C_Compiler)M_comp().Obj.write).F_Error_prefix="(Handling import at line "+AL4_system.Str(((C_Parser)F_Parse.Obj).F_Line+1)+", class is "+M_Whole_name()+"), ";
				X_Last_done=-1;
				for (int intLCV5=((C_Parser)F_Parse.Obj).F_Line; intLCV5 <=((C_Parser)F_Parse.Obj).F_Source.Count; intLCV5++){
					X_I=intLCV5;

					if (X_I<=X_Last_done) // skipping initial lines irrespective of process_comments flag
						continue;
					X_S=C_String_functions.M_Trim(((C_Parser)F_Parse.Obj).F_Source[X_I]);
					if (X_S.Equals(""))
						continue;
					((C_Parser)F_Parse.Obj.write).F_Line=X_I;
					((C_Parser)F_Parse.Obj.write).F_Pos=0;
					// Comment handling as in the header, but "(*" is always recognised and each
					// "/" line is skipped. A "(" line that opens no comment goes on to the IMPORT
					// check.
					switch(AL4_system.Single_symbol(X_S,0)){
						case "-":
							((C_Parser)F_Parse.Obj).M_Skip_sp();
							((C_Parser)F_Parse.Obj).M_Skip_block_comment(F_all_comment);
							continue;
						case "(":
							if (AL4_system.Single_symbol(X_S,1).Equals("*"))
								{
								X_Last_done=M_find_ending("*)",X_I+1);
								continue;
							}
						break;
						case "/":
							if (AL4_system.Single_symbol(X_S,1).Equals("*"))
								X_Last_done=M_find_ending("*/",X_I+1);
							continue;
					} //switch
					// The first remaining line that does not start with IMPORT ends the import
					// section.
					if (!(((C_Parser)F_Parse.Obj).M_Symbol("IMPORT")))
						break;
					// Modifier flags are reset for each IMPORT statement.
					X_Anyway=false;
					X_Debug=false;
					X_Testing=false;
					X_Friends=false;
					X_Brace2=((C_Parser)F_Parse.Obj).M_Last();
					for (X_Brace1=((C_Parser)F_Parse.Obj).F_Pos; X_Brace1 <=X_Brace2; X_Brace1++){
						if (!(((C_Parser)F_Parse.Obj).M_Symbol(",")))
							break;

						if (((C_Parser)F_Parse.Obj).M_Symbol("ANYWAY"))
							X_Anyway=true;
						 else if (((C_Parser)F_Parse.Obj).M_Symbol("DEBUG"))
							X_Debug=true;
						 else if (((C_Parser)F_Parse.Obj).M_Symbol("TEST"))
							X_Testing=true;
						 else if (((C_Parser)F_Parse.Obj).M_Symbol("FRIENDS"))
							X_Friends=true;
						 else{
							((C_Parser)F_Parse.Obj).M_Err("Unknown IMPORT modifier: "+((C_Parser)F_Parse.Obj).M_Next20());
							break;
						}
					} //FOR

					((C_Parser)F_Parse.Obj).M_Symbol(":");
					// ANYWAY together with DEBUG while the compiler is not debugging drops the
					// rest of the line, so no class on it is imported.
					if (X_Anyway&&X_Debug&&!(((C_Compiler)M_comp().Obj).F_Debugging))
						{
						X_Anyway=false;
						((C_Parser)F_Parse.Obj.write).F_Pos=((C_Parser)F_Parse.Obj).M_Last()+1;
						((C_Parser)F_Parse.Obj).M_Fin();
					}
					 else{
						X_Brace1=((C_Parser)F_Parse.Obj).F_Pos;
						// The million-step bound is only a limit; the loop really ends when no
						// comma follows a class name.
						X_Brace2=((C_Parser)F_Parse.Obj).F_Pos+1000000;
						for (int intLCV7=X_Brace1; intLCV7 <=X_Brace2; intLCV7++){
							X_Class_name=((C_Parser)F_Parse.Obj).M_Class_name();
							// Strips the outer characters, e.g. {Lib} becomes Lib.
							X_Class_name=AL4_system.Substring(X_Class_name,1,X_Class_name.Length-1-1);
							X_Z=((C_Compiler)M_comp().Obj).M_Create_class(X_Class_name).Obj.Assign_hard(X_Z);
							// Getting back this type's own hard_link means the class imports
							// itself.
							if (ReferenceEquals(X_Z,hard_link))
								M_err("Importing class itself");

							((C_Type)X_Z.Obj.write).F_Not_for_test=true;
							if (X_Anyway)
								((C_Type)X_Z.Obj.write).F_Anyway=true;

							if (((C_Compiler)M_comp().Obj).F_Verbose2)
								Console.Write("added: "+((C_Type)X_Z.Obj).M_Whole_name()+"\r\n");

							// Duplicates are detected only against the regular import list.
							if (F_Import_.Contains(X_Z))
								M_err("Already imported: "+X_Class_name);

							// DEBUG takes precedence over TEST, so a class goes into only one
							// list.
							if (X_Debug)
								F_Debug_import_.Add_obj_weak(X_Z);
							 else if (X_Testing)
								F_Test_import_.Add_obj_weak(X_Z);
							 else
								F_Import_.Add_obj_weak(X_Z);

							if (X_Friends)
								F_Friends.Add(((C_Type)X_Z.Obj).F_Names[0]);

							// Compared with the whole lower-cased F_Path without extension, not
							// just the file name.
							if (C_String_functions.M_Lower(X_Class_name).Equals(C_String_functions.M_Lower(C_File_path.M_Change_ext(F_Path,""))))
								M_err("Recursively importing self");

							if (!(((C_Parser)F_Parse.Obj).M_Symbol(",")))
								break;

							if (((C_Parser)F_Parse.Obj).M_End_of_line())
								((C_Parser)F_Parse.Obj).M_Fin();

							// A comma at the end of a line continues the list on the next line.
							X_Last_done=X_I;
						} //FOR
						if (!(((C_Parser)F_Parse.Obj).M_Symbol(".")))
							((C_Parser)F_Parse.Obj).M_Wait(";");

						((C_Parser)F_Parse.Obj).M_Fin();
						X_Last_done=((C_Parser)F_Parse.Obj).F_Line-1;
					}
				} //FOR
			} finally
				{
				((C_Compiler)M_comp().Obj.write).F_Error_prefix=LC_old_comp_error_prefix;
			}
			if (((C_Compiler)M_comp().Obj).F_Verbose2)
				{
				Console.Write("end of handling import of class "+M_Whole_name()+"<-------"+AL4_system.Str(((C_Compiler)M_comp().Obj).F_Class_level)+"\r\n");
				((C_Compiler)M_comp().Obj.write).F_Class_level=((C_Compiler)M_comp().Obj).F_Class_level-1;
			}
		} catch(OutOfMemoryException ExP) {AL4_system.Any_exception(ExP); if (AL4_system.Recursion_counter>1) throw; return;}
		} finally
			{
			// Releases the hard reference X_Z holds on the last imported class, or on the initial
			// none object when nothing was imported.
			X_Z.Ref_dec_hard();
		}
	} //M_Handle_import
} //class C_Type
} //ns:AL4_project
