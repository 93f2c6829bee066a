/*
 * Parses three kinds of class-level text and then links the names found there to types. The first
 * is an operator declaration, built into a C_Fun with parameters A and optionally B and a RESULT.
 * Its header is checked against the class's existing operators, and its body is skipped up to the
 * line that ends in ".". The second is a HISTORY block of CREATED/UPDATED records, whose item
 * names are checked against the class's functions and fields. The third, in M_Correspond, turns
 * each stored type name (F_Type_n) into a type link (F_Type_) for structure fields, fields,
 * constants, methods and tests. All of it moves the shared parser's F_Line and F_Pos. M_Correspond
 * and M_method_correspond_types set the compiler's current class or function and restore it
 * afterwards.
 */
using AL4;
namespace AL4_project
{
public partial class C_Type: AL4_object
{
	public virtual void M_precompile_operator()
	{
		if ((C_Type.CNT_M_precompile_operator += 1) == 0) { ; }
		// Every local link starts as a None link, so the finally block at the end has something to
		// release on each of them, however far the try block got.
		Ref_obj N_Fun = C_Fun.NoneObj_C_Fun.hard_link;
		string N_Type_A = "";
		string N_Type_B = "";
		Ref_obj N_Var = C_Var.NoneObj_C_Var.hard_link;
		Ref_obj N_Param__ = C_Var.NoneObj_C_Var.hard_link;
		Ref_obj N_ALFun = C_Fun.NoneObj_C_Fun.hard_link;
		int i = 0;
		try
		{
		// The fresh C_Fun replaces the None link through Assign_hard. It is then owned by this
		// type and marked static, inline, public and operator, with its header line taken from the
		// parser's current line.
		N_Fun = (((C_Fun)(C_Fun.New().Obj)).Assign_hard(N_Fun));
		((C_Fun)(N_Fun.Obj)).Owned_by(hard_link);
		((C_Fun)((C_Fun)N_Fun.Obj.write)).F_Parse = F_Parse.Obj.Assign_hard(((C_Fun)(N_Fun.Obj.write)).F_Parse);
		((C_Fun)((C_Fun)N_Fun.Obj.write)).F_Modifiers[C_Fun.E_fun_mod.STATIC] = true;
		((C_Fun)((C_Fun)N_Fun.Obj.write)).F_Modifiers[C_Fun.E_fun_mod.INLINE] = true;
		((C_Fun)((C_Fun)N_Fun.Obj.write)).F_Line_start = ((C_Parser)F_Parse.Obj).F_Line;
		((C_Fun)((C_Fun)N_Fun.Obj.write)).F_Header_line = ((C_Parser)F_Parse.Obj).F_Line;
		((C_Fun)((C_Fun)N_Fun.Obj.write)).F_Modifiers[C_Fun.E_fun_mod.PUBLIC] = true;
		((C_Fun)((C_Fun)N_Fun.Obj.write)).F_Is_operator = true;
		((C_Fun)((C_Fun)N_Fun.Obj.write)).F_A_Name_0 = "OPERATOR ";
		((C_Fun)N_Fun.Obj).M__Construct();
		M_Detect(11);
		// Unary form, e.g. "- T": only one type is read, so N_Type_B stays empty and only
		// parameter A is created below.
		if (((C_Parser)F_Parse.Obj).M_Symbol("-"))
		{
		((C_Fun)N_Fun.Obj.write).F_Names.Add("_Minus");
		N_Type_A = ((C_Parser)F_Parse.Obj).M_Scan_type();
		}
		else
		{
		N_Type_A = ((C_Parser)F_Parse.Obj).M_Scan_type();
		((C_Parser)F_Parse.Obj).M_Skip_sp();
		int N_Operator_code = -1;
		string op = ((C_Parser)F_Parse.Obj).M_Next_char();
		 // Appending '\0' makes index 0 valid even when op is empty. An empty op matches no case,
		 // so N_Operator_code stays -1 and the default branch below reports it. Each inner switch
		 // has only a default, so the code is set only when op is exactly that one character.
		 switch ((op+'\0')[0])
		{
		case '+':
		{
		if (op == "+") switch(N_Operator_code)
		{
		default:{N_Operator_code = 0;break;}
		}break;
		}
		case '-':
		{
		if (op == "-") switch(N_Operator_code)
		{
		default:{N_Operator_code = 1;break;}
		}break;
		}
		case '*':
		{
		if (op == "*") switch(N_Operator_code)
		{
		default:{N_Operator_code = 2;break;}
		}break;
		}
		case '/':
		{
		if (op == "/") switch(N_Operator_code)
		{
		default:{N_Operator_code = 3;break;}
		}break;
		}
		}
		// The code picks the name suffix, e.g. "+" gives 0 and "_Plus". That name becomes
		// F_Names[0] and is appended to "OPERATOR ", giving "OPERATOR _Plus", and it is also the
		// key for the duplicate check below.
		switch (N_Operator_code)
		{
		case 0:
		{
		((C_Fun)N_Fun.Obj.write).F_Names.Add("_Plus");
		break;
		}
		case 1:
		{
		((C_Fun)N_Fun.Obj.write).F_Names.Add("_Minus");
		break;
		}
		case 2:
		{
		((C_Fun)N_Fun.Obj.write).F_Names.Add("_Multiply");
		break;
		}
		case 3:
		{
		((C_Fun)N_Fun.Obj.write).F_Names.Add("_Divide");
		break;
		}
		default:
		{
		((C_Parser)F_Parse.Obj).M_Err("Unknown operator: " + op);
		((C_Fun)N_Fun.Obj.write).F_Names.Add("_Unknown");
		break;
		}
		}
		((C_Parser)F_Parse.Obj.write).F_Pos = ((C_Parser)F_Parse.Obj).F_Pos + 1;
		// F_Pos has just been moved one place to step over the operator character, so the right
		// operand's type is scanned from after it.
		N_Type_B = ((C_Parser)F_Parse.Obj).M_Scan_type();
		}
		((C_Fun)N_Fun.Obj.write).F_A_Name_0 += (((C_Fun)N_Fun.Obj).F_Names[0]);
		// Parameter A always exists, so F_Param[0] of the new function is always present for the
		// duplicate check.
		N_Var = (((C_Var)(C_Var.New().Obj)).Assign_hard(N_Var));
		N_Var.Ref_dec_hard();
		((C_Var)(N_Var.Obj.write)).F_In_fun_ = N_Fun.Obj.Assign_weak(((C_Var)(N_Var.Obj.write)).F_In_fun_);
		((C_Var)(N_Var.Obj.write)).F_Line = ((C_Parser)F_Parse.Obj).F_Line;
		((C_Var)(N_Var.Obj.write)).F_Type_n = N_Type_A;
		((C_Var)(N_Var.Obj.write)).F_Is_param = true;
		((C_Var)(N_Var.Obj.write)).F_Names.Add("A");
		((C_Var)N_Var.Obj).M__Construct();
		((C_Fun)(N_Fun.Obj.write)).F_Param.Add_obj_hard(N_Var);
		// B is created only for the binary form, so the parameter count is 2 for binary operators
		// and 1 for unary minus.
		if (!N_Type_B.Equals(""))
		{
		N_Param__ = (((C_Var)(C_Var.New().Obj)).Assign_hard(N_Param__));
		N_Param__.Ref_dec_hard();
		((C_Var)(N_Param__.Obj.write)).F_In_fun_ = N_Fun.Obj.Assign_weak(((C_Var)(N_Param__.Obj.write)).F_In_fun_);
		((C_Var)(N_Param__.Obj.write)).F_Line = ((C_Parser)F_Parse.Obj).F_Line;
		((C_Var)(N_Param__.Obj.write)).F_Type_n = N_Type_B;
		((C_Var)(N_Param__.Obj.write)).F_Is_param = true;
		((C_Var)(N_Param__.Obj.write)).F_Names.Add("B");
		((C_Var)N_Param__.Obj).M__Construct();
		((C_Fun)(N_Fun.Obj.write)).F_Param.Add_obj_hard(N_Param__);
		}
		// Two operators count as duplicates when both are operators with the same name, the same
		// type for A, the same parameter count and, for binary ones, the same type for B. For
		// example, _Plus(INT, REAL) and _Plus(INT, INT) differ at B, so both are kept.
		int N_102 = F_Method.Count;
		for(int m = 0; m < N_102; m += 1)
		{
		N_ALFun = (((C_Fun)(F_Method[m].Obj)).Assign_hard(N_ALFun));
		if (!((C_Fun)N_ALFun.Obj).F_Is_operator)
		{
		continue;
		}
		if (!(((C_Fun)N_ALFun.Obj).F_Names[0]).Equals(((C_Fun)N_Fun.Obj).F_Names[0]))
		{
		continue;
		}
		if (!(((C_Var)((C_Fun)N_ALFun.Obj).F_Param[0].Obj).F_Type_n).Equals(((C_Var)((C_Fun)N_Fun.Obj).F_Param[0].Obj).F_Type_n))
		{
		continue;
		}
		if (!(((C_Fun)N_ALFun.Obj).F_Param.Count == (((C_Fun)N_Fun.Obj).F_Param.Count)))
		{
		continue;
		}
		// The counts are already known to be equal here, so F_Param[1] exists in both functions
		// whenever the count is not 1.
		if ((((C_Fun)N_ALFun.Obj).F_Param.Count != 1) && (!(((C_Var)((C_Fun)N_ALFun.Obj).F_Param[1].Obj).F_Type_n).Equals(((C_Var)((C_Fun)N_Fun.Obj).F_Param[1].Obj).F_Type_n)))
		{
		continue;
		}
		((C_Parser)F_Parse.Obj).M_Err("Duplicated operator, defined earalier in line " + AL4_system.Str(((C_Fun)N_ALFun.Obj).F_Line_start + 1));
		// Only the first duplicate is reported. The new function is still added to F_Method on the
		// next line.
		break;
		}
		F_Method.Add_obj_hard(N_Fun);
		// When the header line is used up, M_Fin is called before waiting for "==>", so the arrow
		// can follow on from there.
		if (((C_Parser)F_Parse.Obj).M_End_of_line())
		{
		((C_Parser)F_Parse.Obj).M_Fin();
		}
		((C_Parser)F_Parse.Obj).M_Wait("==>");
		((C_Fun)N_Fun.Obj.write).F_Result = (((C_Var)(C_Var.New().Obj)).Assign_hard(((C_Fun)(N_Fun.Obj.write)).F_Result));
		((C_Fun)N_Fun.Obj).F_Result.Obj.Owned_by(N_Fun);
		((C_Var)(((C_Fun)N_Fun.Obj.write).F_Result.Obj.write)).F_In_fun_ = N_Fun.Obj.Assign_weak(((C_Var)(((C_Fun)N_Fun.Obj.write).F_Result.Obj.write)).F_In_fun_);
		((C_Var)(((C_Fun)N_Fun.Obj.write).F_Result.Obj.write)).F_Type_n = ((C_Parser)F_Parse.Obj).M_Scan_type();
		((C_Var)(((C_Fun)N_Fun.Obj.write).F_Result.Obj.write)).F_Names.Add("RESULT");
		((C_Var)(((C_Fun)N_Fun.Obj.write).F_Result.Obj.write)).F_Is_param = true;
		((C_Var)(((C_Fun)N_Fun.Obj.write).F_Result.Obj.write)).F_Line = ((C_Parser)F_Parse.Obj).F_Line;
		((C_Var)((C_Fun)N_Fun.Obj).F_Result.Obj).M__Construct();
		((C_Var)((C_Fun)N_Fun.Obj).F_Result.Obj).M_Set_final_name("RESULT");
		// Each pass needs a leading comma followed by OPERATORS or NEW. Any other word after a
		// comma is passed over without an error. The loop stops at the first place without a
		// comma, and it runs at most as many times as there are positions left on the line.
		int N_154 = ((C_Parser)F_Parse.Obj).F_Pos;
		int N_155 = ((C_Parser)F_Parse.Obj).M_Last();
		for(i = N_154; i <= N_155; i += 1)
		{
		if (!((C_Parser)F_Parse.Obj).M_Symbol(","))
		{
		break;
		}
		if (((C_Parser)F_Parse.Obj).M_Symbol("OPERATORS"))
		{
		((C_Fun)N_Fun.Obj).M_Operators_modifier();
		}
		else if (((C_Parser)F_Parse.Obj).M_Symbol("NEW"))
		{
		((C_Fun)(N_Fun.Obj.write)).F_Modifiers[C_Fun.E_fun_mod.NEW] = true;
		}
		}
		((C_Parser)F_Parse.Obj).M_Wait(":");
		// The body's start line and position are recorded after the ":". F_Line_end comes from the
		// line that ends in ".", or is 0 when the body is not properly closed.
		if (((C_Parser)F_Parse.Obj).M_End_of_line())
		{
		((C_Parser)F_Parse.Obj).M_Fin();
		}
		((C_Fun)N_Fun.Obj.write).F_Line_start = ((C_Parser)F_Parse.Obj).F_Line;
		((C_Fun)N_Fun.Obj.write).F_Pos_start = ((C_Parser)F_Parse.Obj).F_Pos;
		((C_Fun)N_Fun.Obj.write).F_Line_end = M_skip_to_end_of_fun(N_Fun);
		}
		catch(System.OutOfMemoryException e)
		{
		// An out-of-memory error is passed on only when Recursion_counter is above 1; otherwise
		// the method returns, leaving the operator partly built.
		AL4_system.Any_exception(e);
		if (AL4_system.Recursion_counter > 1) throw;
		return;
		}
		finally
		{
		// Each local link is released here whether the method finished, returned early or threw.
		N_Fun.Ref_dec_hard();
		N_Var.Ref_dec_hard();
		N_Param__.Ref_dec_hard();
		N_ALFun.Ref_dec_hard();
	}
	}
	/// <summary>
	/// Scans from the parser's current line for the line that ends in ".". It returns that line's
	/// index and leaves the parser past it, via M_Fin. If a line first starts with a declaration
	/// keyword such as FUN, END or ENUM, the body was never closed: an error naming X_F (or a
	/// general message when X_F is None) is reported and 0 is returned. On the first line the scan
	/// starts at the current F_Pos; every later line starts at position 0. Running out of source
	/// also gives 0.
	/// </summary>
	public virtual int M_skip_to_end_of_fun(Ref_obj X_F)
	{
		if ((C_Type.CNT_M_skip_to_end_of_fun += 1) == 0) { ; }
		int ret_val = 0;
		int line = 0;
		bool closed = false;
		line = ((C_Parser)F_Parse.Obj).F_Line;
		int N_223 = ((C_Parser)F_Parse.Obj).F_Source.Count - 1;
		for(line = line; line <= N_223; line += 1)
		{
		((C_Parser)F_Parse.Obj.write).F_Line = line;
		((C_Parser)F_Parse.Obj).M_Skip_sp();
		if (((C_Parser)F_Parse.Obj).M_Next_is_letter() && (new FixAStr(new string[]{"FUN","FUNCTION","METHOD","CONSTRUCT","DESTRUCT","CONST","CONSTANT","OVERRIDE","TABLE","STRUCTURE","ENUM","ENUMERATION","END","TODO"})).Contains(((C_Parser)F_Parse.Obj).M_Ident()))
		{
		if (!AL4_system.Is_none(X_F))
		{
		M_err("Function " + ((C_Fun)X_F.Obj).M_Whole_name() + " started at line " + AL4_system.Str(((C_Fun)X_F.Obj).F_Line_start + 1) + " was not properly finished");
		}
		else
		{
		M_err("Previous declaration was not properly finished");
		}
		return ret_val;
		}
		if (((C_Parser)F_Parse.Obj).M_Ending("."))
		{
		ret_val = ((C_Parser)F_Parse.Obj).F_Line;
		((C_Parser)F_Parse.Obj.write).F_Pos = ((C_Parser)F_Parse.Obj).M_Last() + 1;
		((C_Parser)F_Parse.Obj).M_Fin();
		return ret_val;
		}
		((C_Parser)(F_Parse.Obj.write)).F_Pos = 0;
		}
		return ret_val;
	}
	/// <summary>
	/// Does nothing unless the next word is HISTORY; the colon after it is optional. The loop reads
	/// one record per pass until "HISTORY ENDED" or the end of the source. At most F_Source.Count +
	/// 1 passes are made, counted from the current line.
	/// </summary>
	public virtual void M_precompile_history()
	{
		if ((C_Type.CNT_M_precompile_history += 1) == 0) { ; }
		bool tag_created = false;
		int i = 0;
		string tag = "";
		if (!((C_Parser)F_Parse.Obj).M_Symbol("HISTORY"))
		{
		return;
		}
		F_History_present = true;
		if (((C_Parser)F_Parse.Obj).M_Symbol(":"))
		{
		}
		tag_created = false;
		int N_300 = ((C_Parser)F_Parse.Obj).F_Line;
		int N_301 = ((C_Parser)F_Parse.Obj).F_Source.Count;
		for(i = N_300; i <= N_301; i += 1)
		{
		if (((C_Parser)F_Parse.Obj).M_End_of_source())
		{
		return;
		}
		if (((C_Parser)F_Parse.Obj).M_End_of_line())
		{
		((C_Parser)F_Parse.Obj).M_Fin();
		}
		if (((C_Parser)F_Parse.Obj).M_Symbol("HISTORY"))
		{
		((C_Parser)F_Parse.Obj).M_Wait("ENDED");
		((C_Parser)F_Parse.Obj).M_Fin();
		return ;
		}
		tag = ((C_Parser)F_Parse.Obj).M_Ident();
		 switch (tag)
		{
		// A second CREATED only gives a warning; its record is still parsed like any other.
		case "CREATED":
		{
		if (tag_created)
		{
		((C_Parser)F_Parse.Obj).M_Warn("Duplicating tag CREATED in HISTORY");
		}
		tag_created = true;
		M_history_created_updated();
		break;
		}
		case "UPDATED":
		{
		M_history_created_updated();
		break;
		}
		default:
		{
		((C_Parser)F_Parse.Obj).M_Err("Unknown HISTORY tag: " + tag);
		break;
		}
		}
		}
	}
	/// <summary>
	/// Parses one record header such as "(2017-3-15), VERSION "x" BY "y":", then the record's work
	/// lines, until a "." or the end of the source. The date parts, version and author are only
	/// checked here; nothing in this method stores them.
	/// </summary>
	public virtual void M_history_created_updated()
	{
		if ((C_Type.CNT_M_history_created_updated += 1) == 0) { ; }
		int year = 0;
		int month = 0;
		int day = 0;
		string version_name = "";
		string autor = "";
		int line = 0;
		string tag = "";
		((C_Parser)F_Parse.Obj).M_Wait("(");
		// Each part may be separated by "/" or "-". Range errors are reported but parsing goes on,
		// so "(2015/13/1)" yields two errors and still reads the day.
		year = ((C_Parser)F_Parse.Obj).M_Number();
		if (year < 2016)
		{
		((C_Parser)F_Parse.Obj).M_Err("Year should be >= 2016: " + AL4_system.Str(year));
		}
		if (!((C_Parser)F_Parse.Obj).M_Symbol("/"))
		{
		((C_Parser)F_Parse.Obj).M_Wait("-");
		}
		month = ((C_Parser)F_Parse.Obj).M_Number();
		if (month < 1 || month > 12)
		{
		((C_Parser)F_Parse.Obj).M_Err("Month should be in range [1 TO 12]: " + AL4_system.Str(month));
		}
		// The day is optional: with "(2017/3)" the ")" follows at once and day stays 0, so no day
		// check is made.
		if (!((C_Parser)F_Parse.Obj).M_Next_symbol(")"))
		{
		if (!((C_Parser)F_Parse.Obj).M_Symbol("/"))
		{
		((C_Parser)F_Parse.Obj).M_Wait("-");
		}
		day = ((C_Parser)F_Parse.Obj).M_Number();
		if (day < 1 || day > 31)
		{
		((C_Parser)F_Parse.Obj).M_Err("Day number should be in range [1 TO 31]: " + AL4_system.Str(day));
		}
		}
		((C_Parser)F_Parse.Obj).M_Wait(")");
		// After a comma at least one of VERSION/VER or BY must follow, otherwise the next text is
		// quoted in the error.
		if (((C_Parser)F_Parse.Obj).M_Symbol(","))
		{
		if (((C_Parser)F_Parse.Obj).M_Symbol("VERSION") || ((C_Parser)F_Parse.Obj).M_Symbol("VER"))
		{
		version_name = ((C_Parser)F_Parse.Obj).M_String_const(true);
		}
		if (((C_Parser)F_Parse.Obj).M_Symbol("BY"))
		{
		autor = ((C_Parser)F_Parse.Obj).M_String_const(true);
		}
		if ((version_name).Equals("") && (autor).Equals(""))
		{
		((C_Parser)F_Parse.Obj).M_Err("Waiting for version and/or author but: " + ((C_Parser)F_Parse.Obj).M_Next20());
		}
		}
		((C_Parser)F_Parse.Obj).M_Wait(":");
		int N_407 = ((C_Parser)F_Parse.Obj).F_Line;
		int N_408 = ((C_Parser)F_Parse.Obj).F_Source.Count;
		for(line = N_407; line <= N_408; line += 1)
		{
		if (((C_Parser)F_Parse.Obj).M_End_of_line())
		{
		((C_Parser)F_Parse.Obj).M_Fin();
		}
		if (((C_Parser)F_Parse.Obj).M_End_of_source())
		{
		return;
		}
		// A "." ends the whole record. Each other line must start with one of the four work words
		// and a ":", followed by an item list.
		if (((C_Parser)F_Parse.Obj).M_Symbol("."))
		{
		((C_Parser)F_Parse.Obj).M_Fin();
		return ;
		}
		tag = ((C_Parser)F_Parse.Obj).M_Ident();
		if (!(new FixAStr(new string[]{"ADDED","FIXED","CHANGED","REMOVED"})).Contains(tag))
		{
		((C_Parser)F_Parse.Obj).M_Err("Unknown work for HISTORY record: " + tag);
		}
		((C_Parser)F_Parse.Obj).M_Wait(":");
		if (((C_Parser)F_Parse.Obj).M_End_of_line())
		{
		((C_Parser)F_Parse.Obj).M_Fin();
		}
		M_items_added_fixed_changed();
		}
	}
	/// <summary>
	/// Reads a comma-separated item list, such as "M_Foo, F_Bar, "old name";". Quoted items are
	/// skipped. Each other identifier is looked up first as a function and then as a field, with a
	/// warning when neither exists. A ";" ends the list and moves on with M_Fin. A "." is left
	/// unread so that M_history_created_updated sees it and ends the record.
	/// </summary>
	public virtual void M_items_added_fixed_changed()
	{
		if ((C_Type.CNT_M_items_added_fixed_changed += 1) == 0) { ; }
		int i = 0;
		string N_Identifier = "";
		Ref_obj N_Functions = C_Fun.NoneObj_C_Fun.hard_link;
		Ref_obj N_Vars = C_Var.NoneObj_C_Var.hard_link;
		try
		{
		int N_449 = ((C_Parser)F_Parse.Obj).F_Pos;
		// This bound only needs to exceed any real number of items; the list actually ends through
		// one of the returns or the break.
		int N_450 = ((C_Parser)F_Parse.Obj).M_Last() + ((C_Parser)F_Parse.Obj).F_Source.Count;
		for(i = N_449; i <= N_450; i += 1)
		{
		if (((C_Parser)F_Parse.Obj).M_End_of_line())
		{
		((C_Parser)F_Parse.Obj).M_Fin();
		}
		if (((C_Parser)F_Parse.Obj).M_Next_symbol("."))
		{
		return;
		}
		if (((C_Parser)F_Parse.Obj).M_Symbol(";"))
		{
		((C_Parser)F_Parse.Obj).M_Fin();
		return;
		}
		if (((C_Parser)F_Parse.Obj).M_End_of_line())
		{
		return;
		}
		((C_Parser)F_Parse.Obj).M_Skip_sp();
		if (((C_Parser)F_Parse.Obj).M_Next_symbol("\""))
		{
		M_skip_string();
		}
		else
		{
		N_Identifier = ((C_Parser)F_Parse.Obj).M_Ident();
		N_Functions = (M_Search_fun(N_Identifier, 4, false).Obj.Assign_hard(N_Functions));
		// N_Vars is reset for each item so that a field found for an earlier item cannot hide the
		// warning for this one.
		N_Vars = (C_Var.NoneObj_C_Var.hard_link.Obj.Assign_hard(N_Vars));
		if (AL4_system.Is_none(N_Functions))
		{
		N_Vars = (M_Search_field(N_Identifier).Obj.Assign_hard(N_Vars));
		}
		if (AL4_system.Is_none(N_Vars) && AL4_system.Is_none(N_Functions))
		{
		((C_Parser)F_Parse.Obj).M_Warn("Neither function nor field found: " + N_Identifier + "(if it is obsolete, quote it)");
		}
		}
		// An item without a following comma ends the list. After the loop, "." is left for the
		// caller; otherwise a ";" is required.
		if (!((C_Parser)F_Parse.Obj).M_Symbol(","))
		{
		break;
		}
		if (((C_Parser)F_Parse.Obj).M_End_of_line())
		{
		((C_Parser)F_Parse.Obj).M_Fin();
		}
		}
		if (((C_Parser)F_Parse.Obj).M_Next_symbol("."))
		{
		return;
		}
		((C_Parser)F_Parse.Obj).M_Wait(";");
		((C_Parser)F_Parse.Obj).M_Fin();

		}
		finally
		{
		N_Functions.Ref_dec_hard();
		N_Vars.Ref_dec_hard();
	}
	}
	/// <summary>
	/// Skips a string constant that may continue on later lines. After each part, if the line is
	/// used up and the next source line, once trimmed, starts with a double quote, the parser moves
	/// there and reads another part. Otherwise it stops.
	/// </summary>
	public virtual void M_skip_string()
	{
		if ((C_Type.CNT_M_skip_string += 1) == 0) { ; }
		int line = 0;
		string k = "";
		line = ((C_Parser)F_Parse.Obj).F_Line;
		int N_503 = ((C_Parser)F_Parse.Obj).F_Source.Count;
		for(line = line; line <= N_503; line += 1)
		{
		((C_Parser)F_Parse.Obj).M_String_const(false);
		if (!((C_Parser)F_Parse.Obj).M_End_of_line())
		{
		break;
		}
		k = C_String_functions.M_Trim(((C_Parser)F_Parse.Obj).F_Source[((C_Parser)F_Parse.Obj).F_Line+1]);
		if (!(AL4_system.Single_symbol(k, 0)).Equals("" + '"'))
		{
		return;
		}
		((C_Parser)F_Parse.Obj).M_Fin();
		}
	}
	/// <summary>
	/// Translations are skipped. F_corresponded is set before any work, so a second or nested call
	/// for the same type returns at once.
	/// </summary>
	public virtual void M_Correspond()
	{
		if ((C_Type.CNT_M_Correspond += 1) == 0) { ; }
		Ref_obj N_Str = NoneObj_C_Type.hard_link;
		Ref_obj N_Member = C_Var.NoneObj_C_Var.hard_link;
		Ref_obj N_Var = C_Var.NoneObj_C_Var.hard_link;
		Ref_obj N_Fun = C_Fun.NoneObj_C_Fun.hard_link;
		try
		{
		if (F_Is_translation)
		{
		return;
		}
		if (F_corresponded)
		{
		return;
		}
		F_corresponded = true;
		// The compiler's current class is switched to this type while its names are resolved. The
		// finally block restores the saved value even if resolution throws.
		Ref_obj X_Saved_current_class = ((C_Compiler)M_comp().Obj).F_Current_class;
		try
		{
		((C_Compiler)(M_comp().Obj.write)).F_Current_class = hard_link.Obj.Assign_hard(((C_Compiler)M_comp().Obj.write).F_Current_class);
		// The base class is resolved by re-reading its declaration at the stored line, "BASE CLASS
		// [:] name". A value of 0 means there is no base line.
		if (F_base_line > 0)
		{
		((C_Parser)(F_Parse.Obj.write)).F_Line = F_base_line;
		((C_Parser)(F_Parse.Obj.write)).F_Pos = 0;
		((C_Parser)F_Parse.Obj).M_Wait("BASE");
		((C_Parser)F_Parse.Obj).M_Wait("CLASS");
		if (((C_Parser)F_Parse.Obj).M_Symbol(":"))
		{
		}
		F_Base_ = M_Find_type(((C_Parser)F_Parse.Obj).M_Scan_type()).Obj.Assign_weak(F_Base_);
		}
		int N_560 = F_Structures_.Count;
		for(int j = 0; j < N_560; j += 1)
		{
		N_Str = (((C_Type)(F_Structures_[j].Obj)).Assign_hard(N_Str));
		int N_561 = ((C_Type)N_Str.Obj).F_Field.Count;
		for(int l = 0; l < N_561; l += 1)
		{
		N_Member = (((C_Var)(((C_Type)N_Str.Obj).F_Field[l].Obj)).Assign_hard(N_Member));
		if (!AL4_system.Is_none(((C_Var)N_Member.Obj).F_Type_))
		{
		continue;
		}
		((C_Parser)(F_Parse.Obj.write)).F_Line = ((C_Var)N_Member.Obj).F_Line;
		((C_Var)(N_Member.Obj.write)).F_Type_ = M_Find_type(((C_Var)N_Member.Obj).F_Type_n).Obj.Assign_weak(((C_Var)(N_Member.Obj.write)).F_Type_);
		if (((C_Var)N_Member.Obj).F_Is_fixed && !(((C_Var)N_Member.Obj).F_Size_n).Equals(""))
		{
		((C_Var)(N_Member.Obj.write)).F_Size_type_ = M_Find_enum(((C_Var)N_Member.Obj).F_Size_n, false, true).Obj.Assign_weak(((C_Var)(N_Member.Obj.write)).F_Size_type_);
		}
		}
		}
		int N_569 = F_Field.Count;
		for(int j = 0; j < N_569; j += 1)
		{
		N_Member = (((C_Var)(F_Field[j].Obj)).Assign_hard(N_Member));
		if (!AL4_system.Is_none(((C_Var)N_Member.Obj).F_Type_))
		{
		continue;
		}
		((C_Parser)(F_Parse.Obj.write)).F_Line = ((C_Var)N_Member.Obj).F_Line;
		((C_Var)(N_Member.Obj.write)).F_Type_ = M_Find_type(((C_Var)N_Member.Obj).F_Type_n).Obj.Assign_weak(((C_Var)(N_Member.Obj.write)).F_Type_);
		M_Can_be_imported(((C_Var)N_Member.Obj).F_Type_, ((C_Var)N_Member.Obj).F_Type_n);
		// Fixed sizes that start with a digit or "*" are used as written; any other size text,
		// e.g. an enum name, is looked up as an enum. Inner structure fields above skip this digit
		// test.
		if (((C_Var)N_Member.Obj).F_Is_fixed && !(((C_Var)N_Member.Obj).F_Size_n).Equals("") && !("0123456789*").Contains(AL4_system.Single_symbol(((C_Var)N_Member.Obj).F_Size_n, 0)))
		{
		((C_Var)(N_Member.Obj.write)).F_Size_type_ = M_Find_enum(((C_Var)N_Member.Obj).F_Size_n, false, true).Obj.Assign_weak(((C_Var)(N_Member.Obj.write)).F_Size_type_);
		}
		// Placed after the type lookup so that F_Kind is read from the resolved type.
		if (((C_Var)N_Member.Obj).M_Is_weak() && ((C_Type)((C_Var)N_Member.Obj).F_Type_.Obj).F_Kind == C_Type.E_kind_type.STRUCTURE)
		{
		((C_Parser)F_Parse.Obj).M_Err("Structures can not referenced with weak links");
		}
		}
		int N_584 = F_Const.Count;
		for(int j = 0; j < N_584; j += 1)
		{
		N_Var = (((C_Var)(F_Const[j].Obj)).Assign_hard(N_Var));
		((C_Parser)(F_Parse.Obj.write)).F_Line = ((C_Var)N_Var.Obj).F_Line;
		if (!AL4_system.Is_none(((C_Var)N_Var.Obj).F_Type_))
		{
		continue;
		}
		((C_Var)(N_Var.Obj.write)).F_Type_ = M_Find_type(((C_Var)N_Var.Obj).F_Type_n).Obj.Assign_weak(((C_Var)(N_Var.Obj.write)).F_Type_);
		}
		// Methods and then tests go through M_method_correspond_types, which handles parameters
		// and the result in the same way as fields.
		int N_590 = F_Method.Count;
		for(int j = 0; j < N_590; j += 1)
		{
		N_Fun = (((C_Fun)(F_Method[j].Obj)).Assign_hard(N_Fun));
		M_method_correspond_types(N_Fun);
		}
		int N_593 = F_Test.Count;
		for(int j = 0; j < N_593; j += 1)
		{
		N_Fun = (((C_Fun)(F_Test[j].Obj)).Assign_hard(N_Fun));
		M_method_correspond_types(N_Fun);
		}

		}
		finally
		{
		((C_Compiler)(M_comp().Obj.write)).F_Current_class = X_Saved_current_class.Obj.Assign_hard(((C_Compiler)M_comp().Obj).F_Current_class);
		}
		}
		finally
		{
		N_Str.Ref_dec_hard();
		N_Member.Ref_dec_hard();
		N_Var.Ref_dec_hard();
		N_Fun.Ref_dec_hard();
	}
	}
	/// <summary>
	/// Records a used type at most once in each list. A dotted name such as "Other.T" goes into
	/// F_Specified_. An enum whose F_Base_ is not this type, or a structure whose F_In_class_ is
	/// not this type, goes into F_Outer_. Both lists hold weak links.
	/// </summary>
	public virtual void M_Can_be_imported(Ref_obj X_T, string X_N)
	{
		if ((C_Type.CNT_M_Can_be_imported += 1) == 0) { ; }
		try
		{
		if ((X_N).Contains(".") && !F_Specified_.Contains(X_T))
		{
		F_Specified_.Add_obj_weak(X_T);
		}
		if ((((C_Type)(X_T.Obj)).F_Kind == C_Type.E_kind_type.ENUM && ((C_Type)(X_T.Obj)).F_Base_ != hard_link || ((C_Type)(X_T.Obj)).F_Kind == C_Type.E_kind_type.STRUCTURE && ((C_Type)(X_T.Obj)).F_In_class_ != hard_link) && !F_Outer_.Contains(X_T))
		{
		F_Outer_.Add_obj_weak(X_T);
		}

		}
		catch(System.OutOfMemoryException e)
		{
		AL4_system.Any_exception(e);
		if (AL4_system.Recursion_counter > 1) throw;
		return;
		}
		finally
		{
	}
	}
	/// <summary>
	/// Functions with any entries in F_Overloaded_ are skipped. Otherwise the compiler's current
	/// function is set to X_F and the parser to its start line, so lookup errors point at the
	/// header. Both are restored afterwards by the inner finally block.
	/// </summary>
	public virtual void M_method_correspond_types(Ref_obj X_F)
	{
		if ((C_Type.CNT_M_method_correspond_types += 1) == 0) { ; }
		Ref_obj N_Var = C_Var.NoneObj_C_Var.hard_link;
		try
		{
		 if (((C_Fun)(X_F.Obj)).F_Overloaded_.Count > 0)
		return;
		Ref_obj X_Saved_current_method = ((C_Compiler)M_comp().Obj).F_Current_fun;
		try
		{
		((C_Compiler)(M_comp().Obj.write)).F_Current_fun = X_F.Obj.Assign_hard(((C_Compiler)M_comp().Obj.write).F_Current_fun);
		((C_Parser)(F_Parse.Obj.write)).F_Line = ((C_Fun)X_F.Obj).F_Line_start;
		int N_634 = ((C_Fun)X_F.Obj).F_Param.Count;
		for(int j = 0; j < N_634; j += 1)
		{
		N_Var = (((C_Var)(((C_Fun)X_F.Obj).F_Param[j].Obj)).Assign_hard(N_Var));
		if (!AL4_system.Is_none(((C_Var)N_Var.Obj).F_Type_))
		{
		continue;
		}
		((C_Var)(N_Var.Obj.write)).F_Type_ = M_Find_type(((C_Var)N_Var.Obj).F_Type_n).Obj.Assign_weak(((C_Var)(N_Var.Obj.write)).F_Type_);
		M_Can_be_imported(((C_Var)N_Var.Obj).F_Type_, ((C_Var)N_Var.Obj).F_Type_n);
		if (((C_Var)N_Var.Obj).F_Is_fixed && !(((C_Var)N_Var.Obj).F_Size_n).Equals(""))
		{
		((C_Var)(N_Var.Obj.write)).F_Size_type_ = M_Find_enum(((C_Var)N_Var.Obj).F_Size_n, false, true).Obj.Assign_weak(((C_Var)(N_Var.Obj.write)).F_Size_type_);
		}
		}
		// The result is resolved only when the function has one and its type is still unset, and
		// is then recorded through M_Can_be_imported like the parameters.
		if (!AL4_system.Is_none(((C_Fun)X_F.Obj).F_Result) && AL4_system.Is_none(((C_Var)((C_Fun)X_F.Obj).F_Result.Obj).F_Type_))
		{
		((C_Var)(((C_Fun)X_F.Obj.write).F_Result.Obj.write)).F_Type_ = M_Find_type(((C_Var)((C_Fun)X_F.Obj).F_Result.Obj).F_Type_n).Obj.Assign_weak(((C_Var)(((C_Fun)X_F.Obj.write).F_Result.Obj.write)).F_Type_);
		M_Can_be_imported(((C_Var)((C_Fun)X_F.Obj).F_Result.Obj).F_Type_, ((C_Var)((C_Fun)X_F.Obj).F_Result.Obj).F_Type_n);
		}

		}
		finally
		{
		((C_Compiler)(M_comp().Obj.write)).F_Current_fun = X_Saved_current_method.Obj.Assign_hard(((C_Compiler)M_comp().Obj).F_Current_fun);
		}
		}
		finally
		{
		N_Var.Ref_dec_hard();
	}
	}
}
}
