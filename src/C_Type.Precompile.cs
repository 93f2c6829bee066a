/*
 * Runs a first pass over one class's source lines, which are held by the parser. M_Handle_base
 * looks ahead for a BASE CLASS clause, links the base type and then puts the parser back where it
 * was. M_Precompile precompiles the base type first, then reads class-level keywords and hands
 * each one to its section method. A class flagged for translation is passed instead to
 * M_do_class_translation, which reads FIELDS, CONSTANTS, METHODS and FUNCTIONS sections that give
 * new names to members of the base type. Each entry point sets the compiler's current class to
 * this type and restores the previous one in a finally block.
 */
using System;
using AL4;

namespace AL4_project
{
public partial class C_Type : AL4.AL4_object
{//cd
public virtual int M_find_ending(string X_Seq, int X_From)
		{
			// Counts calls to this method. The comparison has an empty body, so only the increment
			// has any effect.
			if((CNT_M_find_ending = CNT_M_find_ending + 1) == 0) {}//AL4:
			int Result = 0;
			int n_ = 0;
			String s_ = "";
			int start = X_From;
			// The scan runs from X_From to the last source index. If X_From is past the end, the
			// loop body never runs.
			int until = ((C_Parser)F_Parse.Obj).F_Source.Count - 1;
			for(n_ = start; n_ <= until; n_ ++ )//for2
			{s_ = C_String_functions.M_Trim(((C_Parser)F_Parse.Obj).F_Source[n_]);
				// Returns the index of the first line that passes M_Ending once trimmed.
				if(C_String_functions.M_Ending(s_, X_Seq))
				{Result = n_;return Result;
				}
			}//endfor2
			// Count serves as the "not found" result, one past the last index. For example, with
			// 10 lines and no match, the method returns 10.
			Result = ((C_Parser)F_Parse.Obj).F_Source.Count;
			return Result;
		}
public virtual void M_Handle_base()
		{
			if((CNT_M_Handle_base = CNT_M_Handle_base + 1) == 0) {}//AL4:
			string an_idt = "";
			AL4.Ref_obj old_ = ((C_Compiler)M_comp().Obj).F_Current_class;
try
{
((C_Compiler)M_comp().Obj.write).F_Current_class = hard_link.Obj.Assign_hard(((C_Compiler)M_comp().Obj.write).F_Current_class);//hardening
			// Imports are handled only while F_Import_ is still empty. Any parser movement they
			// cause is kept and is recorded in F_Line_continue below.
			if(((long)F_Import_.Count) == ((long)0))
			{M_Handle_import();
			}
			// The base is looked up only once. Line and position are saved so that the finally
			// blocks undo the lookahead, whether or not a BASE clause is found.
			if(AL4_system.Is_none(F_Base_))
			{int line = ((C_Parser)F_Parse.Obj).F_Line;
try
{
				int pos_ = ((C_Parser)F_Parse.Obj).F_Pos;
try
{
				if(((C_Parser)F_Parse.Obj).M_Symbol("BASE"))
				{((C_Parser)F_Parse.Obj).M_Wait("CLASS");
					if(((C_Parser)F_Parse.Obj).M_Symbol(":"))
					{}
					an_idt = ((C_Parser)F_Parse.Obj).M_Scan_type();
					if(((C_Parser)F_Parse.Obj).M_Symbol("."))
					{}
					// The type text must have "{" at index 0, and its symbol at index 1 must be
					// unchanged by M_Upper. For example, "{Node}" passes and "{node}" is rejected.
					if(!AL4_system.Single_symbol(an_idt, 0).Equals("{") || !C_String_functions.M_Upper(AL4_system.Single_symbol(an_idt, 1)).Equals(AL4_system.Single_symbol(an_idt, 1)))
					{((C_Parser)F_Parse.Obj).M_Err("Base class name must be enclosed in {} and first letter must be uppercased");
						// The finally blocks still restore the parser and the current class, but
						// F_Line_continue and F_Pos_cont are left unchanged on this path.
						return ;
					}
					// The base is held by a weak reference and is marked as having a descendant.
					F_Base_ = M_Find_type(an_idt).Obj.Assign_weak(F_Base_);//weak assignment
					((C_Type)F_Base_.Obj.write).F_Has_descendant = true;
				}
}
finally {((C_Parser)F_Parse.Obj.write).F_Pos = pos_;}
}
finally {((C_Parser)F_Parse.Obj.write).F_Line = line;}
			}
}
finally {((C_Compiler)M_comp().Obj.write).F_Current_class = old_.Obj.Assign_hard(((C_Compiler)M_comp().Obj).F_Current_class);}
			// This is read after the finally blocks have run, so it is the restored position plus
			// any movement from import handling. M_Precompile resumes from here.
			F_Line_continue = ((C_Parser)F_Parse.Obj).F_Line;
			F_Pos_cont = ((C_Parser)F_Parse.Obj).F_Pos;
		}
public virtual void M_Precompile()
		{
			if((CNT_M_Precompile = CNT_M_Precompile + 1) == 0) {}//AL4:
			// A shared depth counter limits nested precompilation, including the recursive
			// base-first calls below, to 128 levels. It is decremented in the outer finally.
			if(AL4_system.Recursion_counter > 128) throw new AL4.TooDeepRecursionException();
			AL4_system.Recursion_counter ++;
try
{
			int cc_ = 0;
			bool no_wrd = false;
			int n_ = 0;
			bool end_found = false;
			AL4.Ref_obj old_ = ((C_Compiler)M_comp().Obj).F_Current_class;
try
{
((C_Compiler)M_comp().Obj.write).F_Current_class = hard_link.Obj.Assign_hard(((C_Compiler)M_comp().Obj.write).F_Current_class);//hardening
			// The base type is precompiled before this one. Because this class's own flag is set
			// only afterwards, the depth guard is what bounds the length of the chain.
			if(!AL4_system.Is_none(F_Base_) && !((C_Type)F_Base_.Obj).F_Is_precompiled)
			{((C_Type)F_Base_.Obj).M_Precompile();
			}
			// A repeat call returns here after its base check, so a class body is processed at
			// most once.
			if(F_Is_precompiled)
			{return ;
			}
			F_Is_precompiled = true;
			((C_Compiler)M_comp().Obj.write).F_Total_fun = ((C_Compiler)M_comp().Obj).F_Total_fun + 999;
			((C_Compiler)M_comp().Obj.write).F_Total_fun = ((C_Compiler)M_comp().Obj).F_Total_fun - AL4_system.Safe_rest(((C_Compiler)M_comp().Obj).F_Total_fun, 1000);
			// Translation classes skip the keyword loop entirely. The flag has already been set,
			// so they are not processed again.
			if(F_Is_translation)
			{M_do_class_translation();
				return ;
			}
			if(((C_Compiler)M_comp().Obj).F_Verbose)
			{System.Console.Write("Precompiling: " + F_Names[F_Names.Count - 1] + " (" + ((C_Type)((C_Parser)F_Parse.Obj).F_Class_.Obj).F_Path + ")" + '\r' + '\n');
			}
			// cc_ counts variable declarations since the last block comment or FUN/OVERRIDE. More
			// than 7 triggers a warning.
			cc_ = 0;//declaration counter
			// A positive saved line means M_Handle_base has already run, so parsing resumes where
			// it finished.
			if(F_Line_continue > 0)//continue after AL4:IMPORT
			{((C_Parser)F_Parse.Obj.write).F_Line = F_Line_continue;
				((C_Parser)F_Parse.Obj.write).F_Pos = F_Pos_cont;
			}
			if(((C_Parser)F_Parse.Obj).M_Symbol("BASE"))
			{M_precompile_base();//BASE read
			}
			else if(((C_Parser)F_Parse.Obj).M_Next_symbol("IMPORT"))
			{M_Handle_import();
			}
			if(((long)((C_Parser)F_Parse.Obj).F_Line) == ((long)0) && ((long)((C_Parser)F_Parse.Obj).F_Pos) == ((long)0))
			{no_wrd = true;
			}
			// The loop counter is not tied to the parser's line. It only caps the number of
			// iterations at Count - start + 1, and the normal exit is the break on END.
			int start = ((C_Parser)F_Parse.Obj).F_Line;
			int until = ((C_Parser)F_Parse.Obj).F_Source.Count;
			for(n_ = start; n_ <= until; n_ ++ )//for1
			{((C_Parser)F_Parse.Obj).M_Skip_sp();
				if(((C_Parser)F_Parse.Obj).M_End_of_line())
				{((C_Parser)F_Parse.Obj).M_Fin();
				}
				else
				{string next_ = ((C_Parser)F_Parse.Obj).M_Next_char();
					// A "{" starts a declaration with a braced type. It counts toward cc_ and
					// continues before the reset at the bottom, so F_Last_fun and F_Last_var are
					// kept.
					if(next_ == "{")
					{M_precompile_var(((C_Parser)F_Parse.Obj).M_Scan_type());
						cc_++;
						continue;
					}
					// A "-" starts a block comment. The count since the previous comment is
					// checked before reset, and the last function and variable are cleared.
					if(next_ == "-")
					{if(cc_ > 7)//more than 7 declarations between block comments
						{M_warn("Amount of declarations between block comments should not exceed 7");
						}
						((C_Parser)F_Parse.Obj).M_Skip_block_comment(F_all_comment);
						cc_ = 0;
						F_Last_fun = C_Fun.NoneObj_C_Fun.hard_link.Obj.Assign_hard(F_Last_fun);
						F_Last_var = C_Var.NoneObj_C_Var.hard_link.Obj.Assign_hard(F_Last_var);
						continue;
					}
					String name_ = ((C_Parser)F_Parse.Obj).M_Ident();
					// While no_wrd holds, any of these five header keywords drops the rest of its
					// line. The first other word switches this skipping off for good.
					if(no_wrd && new AL4.FixAStr(new string[] {"CLASS", "BASE", "IMPORT", "DEBUG", "FRIENDS"}).Contains(name_))//skip first line (while compiling AL4:IMPORTed classes)
					{((C_Parser)F_Parse.Obj.write).F_Line = ((C_Parser)F_Parse.Obj).F_Line + 1;
						((C_Parser)F_Parse.Obj.write).F_Pos = 0;
					}
					else
					{no_wrd = false;
						switch(name_)//instructions
						{
						case "CONST":
						case "CONSTANT":
							M_precompile_const();//CONST SECTION
							break;
						case "TEST":
							M_precompile_test();
							break;
						case "ENUM":
						case "ENUMERATION":
							M_precompile_enum();
							break;
						case "STRUCTURE":
							M_precompile_structure();//STRUCTURE SECTION
							break;
						case "FUN":
						case "FUNCTION":
						case "METHOD":
							M_precompile_fun(name_);//FUN
							// FUN-type and OVERRIDE entries reset the declaration counter, and
							// they do not count as declarations themselves.
							cc_ = 0;
							break;
						case "OVERRIDE":
							M_precompile_override();//OVERRIDE
							cc_ = 0;
							break;
						case "CONSTRUCT":
						case "CONSTRUCTION":
							M_precompile_construct();//CONSTRUCT
							break;
						case "DESTRUCT":
						case "DESTRUCTION":
							M_precompile_destruct();//DESTRUCT
							break;
						case "OPERATOR":
							M_precompile_operator();//OPERATOR
							break;
						case "BOOL":
						case "BYTE":
						case "INT":
						case "REAL":
						case "STR":
							M_precompile_var(name_);
							cc_ ++;
							break;
						case "NATIVE":
							M_precompile_native();//NATIVE
							break;
						case "TODO":
							M_precompile_todo();
							break;
						case "TABLE":
							M_precompile_table();//TABLE:
							break;
						case "END":
							((C_Parser)F_Parse.Obj).M_Skip_sp();
							((C_Parser)F_Parse.Obj).M_Fin();
							// end_found makes the loop break right after this switch.
							// M_collect_Ending runs with the line restored afterwards, so
							// M_precompile_history starts from the line after END.
							end_found = true;
							{
								int old_line =((C_Parser)F_Parse.Obj).F_Line;
								try {
									M_collect_Ending();
								}
								finally {((C_Parser)F_Parse.Obj.write).F_Line=old_line;}
							}
							M_precompile_history();
							break;
						default:
							// An unknown keyword is reported and its line is skipped, so the loop
							// can go on with the next line.
							M_err("Unknown keyword: " + name_ + " (on a class level)");
							((C_Parser)F_Parse.Obj.write).F_Line = ((C_Parser)F_Parse.Obj).F_Line + 1;
							break;
						}
						if(end_found)
						{break;
						}
						// Only function, override and simple-typed variable entries leave
						// F_Last_fun and F_Last_var set. Every other keyword resets them to the
						// None objects.
						if(!new AL4.FixAStr(new string[] {"FUN", "FUNCTION", "METHOD", "OVERRIDE", "BOOL", "BYTE", "INT", "REAL", "STR"}).Contains(name_))
						{F_Last_fun = C_Fun.NoneObj_C_Fun.hard_link.Obj.Assign_hard(F_Last_fun);
							F_Last_var = C_Var.NoneObj_C_Var.hard_link.Obj.Assign_hard(F_Last_var);
						}
					}
				}
			}
			// If the iteration cap is reached without END, this error is reported. The trailing
			// check below still warns when more than 7 declarations are pending.
			if(!end_found)
			{M_err("Class must be ended with END");
			}
			if(((long)cc_) > ((long)7))//more than 7 declarations between block comments
			{M_warn("Amount of declarations between block comments should not exceed 7");
			}
}
finally {((C_Compiler)M_comp().Obj.write).F_Current_class = old_.Obj.Assign_hard(((C_Compiler)M_comp().Obj).F_Current_class);}
}//AL4:try
catch(TooDeepRecursionException too_deep_exc)
{AL4_system.Any_exception(too_deep_exc);
	// The exception is reported through Any_exception. It is rethrown while nested and swallowed
	// at the outermost level; the finally still decrements the counter.
	if(AL4_system.Recursion_counter > 1) throw ; else return;
}
finally{AL4_system.Recursion_counter--;}
		}
public virtual void M_do_class_translation()
		{
			if((CNT_M_do_class_translation = CNT_M_do_class_translation + 1) == 0) {}//AL4:
			int i = 0;
			String s_ = "";
			AL4.Ref_obj old_ = ((C_Compiler)M_comp().Obj).F_Current_class;
try
{
((C_Compiler)M_comp().Obj.write).F_Current_class = hard_link.Obj.Assign_hard(((C_Compiler)M_comp().Obj.write).F_Current_class);//hardening
			int start = 0;
			int until = ((C_Parser)F_Parse.Obj).F_Source.Count;
			// Each iteration handles one section marker or one empty line. Leaving the loop
			// without END reaches the "not finished properly" error after it.
			for(i = start; i <= until; i ++ )//for1
			{if(((C_Parser)F_Parse.Obj).M_End_of_line())
				{((C_Parser)F_Parse.Obj).M_Fin();
				}
				else
				{s_ = ((C_Parser)F_Parse.Obj).M_Ident();
					switch(s_)
					{
					case "FIELDS":
					case "CONSTANTS":
						M_translate_fields_constants(s_);//FIELDS & CONSTS
						break;
					case "FUNCTIONS":
					case "METHODS":
						M_translate_methods_functions(s_);//METHODS & FUNS
						break;
					case "ENUMERATIONS":
					case "STRUCTURES":
						M_translate_enums_structures(s_);//ENUMS & STRUCTURES
						break;
					case "END":
						if(((C_Parser)F_Parse.Obj).M_Symbol("*/"))//optional comment
						{}
						((C_Parser)F_Parse.Obj).M_Fin();
						if(((C_Parser)F_Parse.Obj).M_Symbol("*/"))//optional comment
						{}
						((C_Parser)F_Parse.Obj).M_Skip_sp();
						if(!((C_Parser)F_Parse.Obj).M_End_of_source())//sth is left
						{((C_Parser)F_Parse.Obj).M_Err("Ambiguous characters after END: " + ((C_Parser)F_Parse.Obj).M_Rest_of_line() + '\r' + '\n' + AL4_system.Str(((C_Parser)F_Parse.Obj).F_Line) + ":" + AL4_system.Str(((C_Parser)F_Parse.Obj).F_Pos));
						}
						return ;
					// On an unexpected word, the error shows the next 20 characters. The position
					// is then moved with M_Last and the line is finished, so scanning goes on.
					default:
						((C_Parser)F_Parse.Obj).M_Err("Waiting for section marker (FIELDS, CONSTANTS, METHODS, FUNCTIONS, ENUMERATIONS, STRUCTURES or END, but: " + ((C_Parser)F_Parse.Obj).M_Next20());
						((C_Parser)F_Parse.Obj.write).F_Pos = ((C_Parser)F_Parse.Obj).M_Last();
						((C_Parser)F_Parse.Obj).M_Fin();
						break;
					}
				}
			}
			((C_Parser)F_Parse.Obj).M_Err("Class was not finished properly (END)");
}
finally {((C_Compiler)M_comp().Obj.write).F_Current_class = old_.Obj.Assign_hard(((C_Compiler)M_comp().Obj).F_Current_class);}
		}
public virtual void M_translate_fields_constants(string X_Section)
		{
			if((CNT_M_translate_fields_constants = CNT_M_translate_fields_constants + 1) == 0) {}//AL4:
			int i = 0;
			String s_ = "";
			// Both references start as the None objects and are released in the finally, whichever
			// way the method exits.
			AL4.Ref_obj fd_from = C_Var.NoneObj_C_Var.hard_link;
			AL4.Ref_obj vr_ = C_Var.NoneObj_C_Var.hard_link;
try
{
			((C_Parser)F_Parse.Obj).M_Wait(":");
			// The section header may stand alone on its line, with its entries on the lines that
			// follow.
			if(((C_Parser)F_Parse.Obj).M_End_of_line())
			{((C_Parser)F_Parse.Obj).M_Fin();
			}
			int start = ((C_Parser)F_Parse.Obj).F_Line;
			int until = ((C_Parser)F_Parse.Obj).F_Source.Count;
			for(i = start; i <= until; i ++ )//for1
			{if(((C_Parser)F_Parse.Obj).M_Symbol("."))//end of section?
				{return ;
				}
				// Each entry has the form "baseName = newName(s)", optionally with "[]" for
				// arrays. The section ends at ".".
				s_ = ((C_Parser)F_Parse.Obj).M_Ident();
				((C_Parser)F_Parse.Obj).M_Wait("=");
				switch(X_Section)
				{
				case "FIELDS":
					// Fields are looked up on the base type. For constants, a failed lookup is
					// reported, but the entry is still processed.
					fd_from = ((C_Type)F_Base_.Obj).M_Find_field(s_).Obj.Assign_hard(fd_from);
					break;
				case "CONSTANTS":
					fd_from = ((C_Type)F_Base_.Obj).M_Search_const(s_, false).Obj.Assign_hard(fd_from);
					if(AL4_system.Is_none(fd_from))
					{((C_Parser)F_Parse.Obj).M_Err("Constant was not found: " + s_);
					}
					break;
				}
				// The new variable takes the base member's type, size, array and fixed flags, and
				// keeps a weak redirect to that member.
				vr_ = C_Var.New().Obj.Assign_hard(vr_);
				vr_.Obj.Owned_by(hard_link);
				((C_Var)vr_.Obj.write).F_Line = ((C_Parser)F_Parse.Obj).F_Line;
				((C_Var)vr_.Obj.write).F_Type_ = ((C_Var)fd_from.Obj).F_Type_.Obj.Assign_weak(((C_Var)vr_.Obj.write).F_Type_);
				((C_Var)vr_.Obj.write).F_Redirect_ = fd_from.Obj.Assign_weak(((C_Var)vr_.Obj.write).F_Redirect_);
				((C_Var)vr_.Obj.write).F_Size_n = ((C_Var)fd_from.Obj).F_Size_n;
				((C_Var)vr_.Obj.write).F_Size_value = ((C_Var)fd_from.Obj).F_Size_value;
				((C_Var)vr_.Obj.write).F_Is_array = ((C_Var)fd_from.Obj).F_Is_array;
				((C_Var)vr_.Obj.write).F_Is_fixed = ((C_Var)fd_from.Obj).F_Is_fixed;
				((C_Var)vr_.Obj).M__Construct();
				((C_Parser)F_Parse.Obj).M_Scan_names(((C_Var)vr_.Obj).F_Names, "");
				((C_Parser)F_Parse.Obj).M_Check_reserved(((C_Var)vr_.Obj).F_Names);
				((C_Parser)F_Parse.Obj).M_Check_names(((C_Var)vr_.Obj).F_Names);
				// Passing true checks the names against this class's own members. Passing false on
				// the next line checks them against the base type's members.
				M_check_names_uniq(((C_Var)vr_.Obj).F_Names, F_all_field_fun, true);//check only fields in class [fields from baseclasse can be redefined]
				M_check_names_uniq(((C_Var)vr_.Obj).F_Names, ((C_Type)F_Base_.Obj).F_all_field_fun, false);
				switch(X_Section)
				{
				case "FIELDS":
					F_Field.Add_obj_hard(vr_);
					break;
				case "CONSTANTS":
					F_Const.Add_obj_hard(vr_);
					break;
				}
				// An array member has to be written with "[]" after its new names, matching the
				// base declaration.
				if(((C_Var)fd_from.Obj).F_Is_array)
				{((C_Parser)F_Parse.Obj).M_Wait("[");
					((C_Parser)F_Parse.Obj).M_Wait("]");
				}
				// If the next symbol is not the closing ".", the rest of this line is finished so
				// the next entry starts on a fresh line.
				if(!((C_Parser)F_Parse.Obj).M_Next_symbol("."))//parser has read common part
				{((C_Parser)F_Parse.Obj).M_Fin();
				}
			}
}//AL4:try
catch(System.OutOfMemoryException out_of_memory_err)
{AL4_system.Any_exception(out_of_memory_err);
	// On OutOfMemoryException, the error is reported, then rethrown only when the shared depth
	// counter is above 1.
	if(AL4_system.Recursion_counter > 1) throw ; else return;
}
finally{fd_from.Ref_dec_hard();vr_.Ref_dec_hard();}
		}
public virtual void M_translate_methods_functions(string X_Section)
		{
			if((CNT_M_translate_methods_functions = CNT_M_translate_methods_functions + 1) == 0) {}//AL4:
			int i = 0;
			int j = 0;
			String s_ = "";
			AL4.Ref_obj fn_from = C_Fun.NoneObj_C_Fun.hard_link;
			bool is_right_key = false;
			AL4.Ref_obj fn_ = C_Fun.NoneObj_C_Fun.hard_link;
try
{
			((C_Parser)F_Parse.Obj).M_Wait(":");
			if(((C_Parser)F_Parse.Obj).M_End_of_line())
			{((C_Parser)F_Parse.Obj).M_Fin();
			}
			// i keeps the section's first content line, which is used only in the "not finished
			// properly" message.
			i = ((C_Parser)F_Parse.Obj).F_Line + 1;
			int start = ((C_Parser)F_Parse.Obj).F_Line;
			int until = ((C_Parser)F_Parse.Obj).F_Source.Count;
			for(j = start; j <= until; j ++ )//for1
			{if(((C_Parser)F_Parse.Obj).M_Symbol("."))//end of section?
				{return ;
				}
				// Running out of source before the closing "." reports the section's start line
				// and stops.
				if(((C_Parser)F_Parse.Obj).M_End_of_source())
				{((C_Parser)F_Parse.Obj).M_Err(X_Section + " section was not finished properly (started in line  " + AL4_system.Str(i) + ")");
					return ;
				}
				s_ = ((C_Parser)F_Parse.Obj).M_Ident();
				((C_Parser)F_Parse.Obj).M_Wait("=");
				fn_from = ((C_Type)F_Base_.Obj).M_Find_fun(s_, false).Obj.Assign_hard(fn_from);
				switch(X_Section)
				{
				case "METHODS":
					// METHODS entries must map to non-static base functions, and FUNCTIONS entries
					// to static ones. A mismatch is reported, but the entry is still built.
					is_right_key = !((C_Fun)fn_from.Obj).F_Modifiers[C_Fun.E_fun_mod.STATIC];
					break;
				case "FUNCTIONS":
					is_right_key = ((C_Fun)fn_from.Obj).F_Modifiers[C_Fun.E_fun_mod.STATIC];
					break;
				}
				if(!is_right_key)
				{if(X_Section.Equals("METHODS"))
					{((C_Parser)F_Parse.Obj).M_Err("Functions should be placed in section FUNCTIONS");
					}
					else
					{((C_Parser)F_Parse.Obj).M_Err("Methods should be placed in section METHODS");
					}
				}
				// The new function shares this class's parser, redirects weakly to the base
				// function and copies its F_A_Name_0 and result.
				fn_ = C_Fun.New().Obj.Assign_hard(fn_);
				fn_.Ref_dec_hard();
				((C_Fun)fn_.Obj.write).F_Parse = F_Parse.Obj.Assign_hard(((C_Fun)fn_.Obj.write).F_Parse);
				((C_Fun)fn_.Obj.write).F_Redirect_ = fn_from.Obj.Assign_weak(((C_Fun)fn_.Obj.write).F_Redirect_);
				((C_Fun)fn_.Obj.write).F_A_Name_0 = ((C_Fun)fn_from.Obj).F_A_Name_0;
				((C_Fun)fn_.Obj.write).F_Result = ((C_Fun)fn_from.Obj).F_Result.Obj.Assign_hard(((C_Fun)fn_.Obj.write).F_Result);
				((C_Fun)fn_.Obj).M__Construct();
				F_Method.Add_obj_hard(fn_);
				// Entries in the FUNCTIONS section are marked STATIC after construction, whatever
				// the modifiers of the base function are.
				if(X_Section.Equals("FUNCTIONS"))//set modifier for function
				{((C_Fun)fn_.Obj.write).F_Modifiers[C_Fun.E_fun_mod.STATIC] = true;
				}
				// Reads the new names and any renamed parameter list for this entry.
				M_translate_fun(fn_, fn_from);
				if(!((C_Parser)F_Parse.Obj).M_Next_symbol("."))
				{((C_Parser)F_Parse.Obj).M_Fin();
				}
			}
}//AL4:try
catch(System.OutOfMemoryException out_of_memory_err)
{AL4_system.Any_exception(out_of_memory_err);
	if(AL4_system.Recursion_counter > 1) throw ; else return;
}
finally{fn_from.Ref_dec_hard();fn_.Ref_dec_hard();}
		}
public virtual void M_translate_fun(AL4.Ref_obj X_fun, AL4.Ref_obj X_to)
		{
			if((CNT_M_translate_fun = CNT_M_translate_fun + 1) == 0) {}//AL4:
			AL4.DynAStr all_pars = new AL4.DynAStr();
			AL4.Ref_obj to_par = C_Var.NoneObj_C_Var.hard_link;
			AL4.Ref_obj par_ = C_Var.NoneObj_C_Var.hard_link;
try
{
			((C_Parser)F_Parse.Obj).M_Scan_names(((C_Fun)X_fun.Obj).F_Names, "");
			((C_Parser)F_Parse.Obj).M_Check_reserved(((C_Fun)X_fun.Obj).F_Names);
			((C_Parser)F_Parse.Obj).M_Check_names(((C_Fun)X_fun.Obj).F_Names);
			M_check_names_uniq(((C_Fun)X_fun.Obj).F_Names, F_all_field_fun, true);//check only fields in class [fields from baseclasse can be redefined]
			M_check_names_uniq(((C_Fun)X_fun.Obj).F_Names, ((C_Type)F_Base_.Obj).F_all_field_fun, false);
			// Parameters are read only when the base function has some and a "(" follows.
			// Otherwise the entry ends after its names.
			if(((long)((C_Fun)X_to.Obj).F_Param.Count) == ((long)0) || !((C_Parser)F_Parse.Obj).M_Symbol("("))
			{return ;
			}
			all_pars.Clear();
			int len = ((C_Fun)X_to.Obj).F_Param.Count;
			// Reading stops at the first missing comma. For example, if the base has 3 parameters
			// and the source has "(a, b)", two are created and then ")" is expected. With "(a, b,
			// c, d)", the loop stops after c and M_Wait(")") meets d.
			for(int i=0;i<len;i++)
			{to_par = ((C_Fun)X_to.Obj).F_Param[i].Obj.Assign_hard(to_par);//from which copy
				par_ = C_Var.New().Obj.Assign_hard(par_);
				par_.Ref_dec_hard();
				((C_Var)par_.Obj.write).F_Line = ((C_Parser)F_Parse.Obj).F_Line;
				((C_Var)par_.Obj.write).F_Is_array = ((C_Var)to_par.Obj).F_Is_array;
				((C_Var)par_.Obj.write).F_Is_fixed = ((C_Var)to_par.Obj).F_Is_fixed;
				((C_Var)par_.Obj.write).F_Redirect_ = to_par.Obj.Assign_weak(((C_Var)par_.Obj.write).F_Redirect_);
				((C_Var)par_.Obj).M__Construct();
				((C_Fun)X_fun.Obj).F_Param.Add_obj_hard(par_);
				((C_Parser)F_Parse.Obj).M_Scan_names(((C_Var)par_.Obj).F_Names, "");//names may differ from function definition
				((C_Parser)F_Parse.Obj).M_Check_reserved(((C_Var)par_.Obj).F_Names);
				((C_Parser)F_Parse.Obj).M_Check_names(((C_Var)par_.Obj).F_Names);
				// The names are checked for uniqueness against all_pars, which is cleared before
				// the loop.
				M_check_names_uniq(((C_Var)par_.Obj).F_Names, all_pars, true);
				// Array parameters must be followed by "[]", the same as array fields.
				if(((C_Var)to_par.Obj).F_Is_array)
				{((C_Parser)F_Parse.Obj).M_Wait("[");
					((C_Parser)F_Parse.Obj).M_Wait("]");
				}
				if(!((C_Parser)F_Parse.Obj).M_Symbol(","))
				{break;}
			};
			((C_Parser)F_Parse.Obj).M_Wait(")");
}//AL4:try
catch(System.OutOfMemoryException out_of_memory_err)
{AL4_system.Any_exception(out_of_memory_err);
	// On OutOfMemoryException, the error is reported, then rethrown only when the depth counter is
	// above 1. all_pars is disposed in the finally.
	if(AL4_system.Recursion_counter > 1) throw ; else return;
}
finally{all_pars.Dispose();to_par.Ref_dec_hard();par_.Ref_dec_hard();}
		}
}//cd
}//namespace
