/*
 * Compiles one simple statement at the top level of a function body and appends the resulting
 * statement objects to X_Block. The leading word is either "..", which reuses the last saved
 * destination, or an identifier. An identifier can be a BASE call, a built-in system function
 * followed by "(", a function of the current class, an existing variable, or a new local variable.
 * Whatever expression results goes through M_Chain_operations and then becomes either a call
 * statement or an assignment through M_Compile_assign, optionally followed by a "==>" return.
 * Parser position, F_Fix_last_dest and F_Left_side are saved and restored around lookahead, error
 * reporting and chain parsing. Every Ref_obj handle is released in the outer finally, so early
 * returns also drop their hard links.
 */
#pragma warning disable
namespace AL4_project
{
	using System;
	using AL4;
	
	/// <summary>
	/// Function
	/// </summary>
	public partial class C_Fun : AL4_object
	{
		/// <summary>
		/// Reads the statement from F_Parse starting at its current position. Errors are reported
		/// through M_Err or M_err, and some paths return early right after building a statement or
		/// reporting an error.
		/// </summary>
		public virtual void M_compile_simple(DynAObj X_Block)
		{   
			CNT_M_compile_simple++;
		   	// build syntax tree for the simple statement at the top level of the function
		   	
			Ref_obj compiler_v = C_Compiler.NoneObj_C_Compiler.hard_link;
		   	
		   	Ref_obj ft1 = NoneObj_C_Fun.hard_link;
		   	
		   	Ref_obj e1 = C_Expr.NoneObj_C_Expr.hard_link;
		   	
		   	Ref_obj e_sys = C_Expr.NoneObj_C_Expr.hard_link;
		     		   	
		   	Ref_obj as1 = C_Assign.NoneObj_C_Assign.hard_link;
		   
		   	Ref_obj vr1 = C_Var.NoneObj_C_Var.hard_link;

		    Ref_obj assign_st7 = C_Assign.NoneObj_C_Assign.hard_link;
			
			Ref_obj f1 = C_Var.NoneObj_C_Var.hard_link;

			Ref_obj assign_st8 = C_Assign.NoneObj_C_Assign.hard_link;

			Ref_obj p1 = C_Expr.NoneObj_C_Expr.hard_link;

		   	Ref_obj el = C_Expr.NoneObj_C_Expr.hard_link;

			Ref_obj b_insert_bool = C_Expr.NoneObj_C_Expr.hard_link;

			Ref_obj assign_st1 = C_Assign.NoneObj_C_Assign.hard_link;

			Ref_obj b_delete_bool = C_Expr.NoneObj_C_Expr.hard_link;

			Ref_obj assign_st4 = C_Assign.NoneObj_C_Assign.hard_link;

			Ref_obj b_clear_long = C_Expr.NoneObj_C_Expr.hard_link;

			Ref_obj assign_st6 = C_Assign.NoneObj_C_Assign.hard_link;

			Ref_obj assign_st9 = C_Case.NoneObj_C_Case.hard_link;

			try
			{
			try
			{
			compiler_v = M_comp(F_Parse).Obj.Assign_hard(compiler_v);
		   		   	
			// b_pos marks the start of the statement. It is passed to the system-function builder
			// and used to point the static-call error at the statement start. It is reassigned
			// before chain parsing.
			int b_pos = ((C_Parser)F_Parse.Obj).F_Pos;
		
			string s;
		
			bool prev_dots = false;
			
			// A leading ".." continues with the last destination. prev_dots keeps the later
			// VAR/FIELD check from overwriting that destination.
			if (((C_Parser)F_Parse.Obj).M_Symbol("..")) 
			{
				s = "..";
				prev_dots = true;
			}
			else
			{    			
				s = ((C_Parser)F_Parse.Obj).M_Ident();
						
				// Only a normal identifier clears F_Fix_last_dest, so the call or variable
				// compiled here may become the new last destination.
				F_Fix_last_dest = false;
			}
		   
		   ((C_Parser)F_Parse.Obj).M_Skip_sp();
		   	
		   	bool is_base = false;

			string s1;

			// s1 is used only for matching against the system-function list. s keeps the spelling
			// as written, so the BASE and NONE comparisons below depend on the exact spelling. For
			// example, "base" with any-case on gives s1 "BASE" but s stays "base".
			if (((C_Parser)F_Parse.Obj).M_Any_case())
		   	{
			   	s1 = C_String_functions.M_Upper(s);
			}
			else
			{
			   	s1 = s;
			}
			
		   	if (s.Equals("BASE"))
		   	{
			   	// A standalone BASE call discards any value, so it is rejected when the current
			   	// function declares a result.
			   	if (!AL4_system.Is_none(F_Result))
			   	{
				   	((C_Parser)F_Parse.Obj).M_Err("It is not allowed to call a base function as a standalone statement if a function is returning a result");
			   	}
			   	
			   	if (F_Modifiers[C_Fun.E_fun_mod.REPLACE]) ((C_Parser)F_Parse.Obj).M_Err("The method declared as replacing the ancestor's can not call the BASE method");
			   	

			   	// The callee becomes this function's ancestor; a NONE ancestor is reported as an
			   	// error.
			   	ft1 = F_Ancestor_.Obj.Assign_hard(ft1);
	
		   		F_Calls_base = true;
		   		
		   		// is_base is never set to true here, so the M_call_base_method branch further down
		   		// is not taken. Instead a BASE call is marked later by setting the operation to
		   		// BASE_FUN.
		   		is_base = false;
		   		
		   		if (AL4_system.Is_none(ft1)) 
		   		{
			   		if (AL4_system.Is_none(ft1)) 
			   		{
				   		((C_Parser)F_Parse.Obj).M_Err("BASE is not applicable: there is no base method for " + M_Whole_name());
			   		}

		   			// Compares this function with the class's construct and destruct methods.
		   			if (hard_link == ((C_Type)M_Class().Obj).F_Construct || hard_link == ((C_Type)M_Class().Obj).F_Destruct) 
		   			{
			   			((C_Parser)F_Parse.Obj).M_Err("Direct call of base CONSTRUCT or DESTRUCT");
		   			}
		   		}
		   	}
		   	
			else if (s.Equals(".."))
		   	{
			   	// e1 takes the saved destination expression while ft1 and vr1 stay NONE. Control
			   	// therefore skips the call block and, because s is "..", also the variable lookup
			   	// and declaration, reaching chain parsing with e1 set.
			   	e1 = M_Last_dest().Obj.Assign_hard(e1);
		   	}

		   	else if 
		   		(((C_Parser)F_Parse.Obj).M_Next_symbol("(") && 
		   		(new FixAStr(new string[]
		   		{
			   		"COUNT", 
			   		"CLEAR", 
			   		"LEN", 
			   		"LENGTH", 
			   		"NAME", 
			   		"INDEX", 
			   		"STR", 
			   		"STRING", 
			   		"INT", 
			   		"INTEGER", 
			   		"NEXT", 
			   		"PREV", 
			   		"PREVIOUS", 
			   		"FIRST", 
			   		"LAST", 
			   		"CLONE", 
			   		"DISMISS", 
			   		"FIND", 
			   		"INSERT", 
			   		"ALLOCATE", 
			   		"DELETE", 
			   		"REMOVE", 
			   		"HEX", 
			   		"HEXADECIMAL", 
			   		"SHIFTL", 
			   		"SHIFT_LEFT", 
			   		"SHIFTLEFT", 
			   		"SHIFTR", 
			   		"SHIFT_RIGHT", 
			   		"SHIFTRIGHT", 
			   		"ROTATEL", 
			   		"ROTATE_LEFT", 
			   		"ROTATELEFT", 
			   		"ROTATER", 
			   		"ROTATE_RIGHT", 
			   		"ROTATERIGHT", 
			   		"SWAP", 
			   		"Count", 
			   		"Clear", 
			   		"Len", 
			   		"Length", 
			   		"Name", 
			   		"Index", 
			   		"Str", 
			   		"String", 
			   		"Int", 
			   		"Integer", 
			   		"Next", 
			   		"Prev", 
			   		"Previous", 
			   		"First", 
			   		"Last", 
			   		"Clone", 
			   		"Dismiss", 
			   		"Find", 
			   		"Insert", 
			   		"Allocate", 
			   		"Delete", 
			   		"Remove", 
			   		"Hex", 
			   		"Hexadecimal", 
			   		"ShiftL", 
			   		"Shift_left", 
			   		"ShiftLeft", 
			   		"ShiftR", 
			   		"Shift_Right", 
			   		"ShiftRight", 
			   		"RotateL", 
			   		"Rotate_Left", 
			   		"RotateLeft", 
			   		"RotateR", 
			   		"Rotate_Right", 
			   		"RotateRight", 
			   		"Swap" 
			   		}).Contains(s1)))
		   	{
			   	// If the traditional system-function builder returns an expression, it is wrapped
			   	// in a C_Assign with no destination and appended, and the statement is complete.
			   	e_sys = C_Expr.M_System_function_traditional(s, F_Parse, b_pos).Obj.Assign_hard(e_sys);
 			   	
			   	F_All_expr.Add_obj_hard(e_sys);
 				
				if (!AL4_system.Is_none(e_sys)) 
				{
			   		as1 = C_Assign.New().Obj.Assign_hard(as1);

			   		// The statement's source, line, owning function and level are filled in before
			   		// M__Construct is called.
			   		as1.Ref_dec_hard();
				   	{
				   		((C_Assign)as1.Obj.write).F_Source = e_sys.Obj.Assign_hard(((C_Assign)as1.Obj.write).F_Source);
				   		((C_Assign)as1.Obj.write).F_Line = ((C_Parser)F_Parse.Obj).F_Line;
				   		((C_Assign)as1.Obj.write).F_Function_ = hard_link.Obj.Assign_weak(((C_Assign)as1.Obj.write).F_Function_);
				   		((C_Assign)as1.Obj.write).F_Level = F_Current_level;
				   		((C_Assign)as1.Obj).M__Construct();

			   		}
			   		X_Block.Add_obj_hard(as1);

			   		return;
				}
				
				// When the builder returns NONE, the name is searched as a function of the current
				// class instead; finding nothing is an error.
				ft1 = ((C_Type)((C_Compiler)compiler_v.Obj).F_Current_class.Obj).M_Search_fun(s, 12, true).Obj.Assign_hard(ft1);
				
				if (AL4_system.Is_none(ft1))
				{
		   			((C_Parser)F_Parse.Obj).M_Err("System function is not applicable: " + s);
				}
			}		
			else  		
			{
				// The case-sensitivity argument is the negation of M_Any_case, so an any-case
				// parser searches case-insensitively.
				vr1 = M_Search_var(s, !((C_Parser)F_Parse.Obj).M_Any_case()).Obj.Assign_hard(vr1);
				
				// A member of a type written directly before "(" is treated as a call, so the
				// variable is dropped and the function search below runs.
				if (!AL4_system.Is_none(((C_Var)vr1.Obj).F_In_type_) && ((C_Parser)F_Parse.Obj).M_Next_char().Equals("("))
				{
					vr1 = C_Var.NoneObj_C_Var.hard_link.Obj.Assign_hard(vr1);
				}
				
				if (AL4_system.Is_none(vr1))
				{
					// attr1 gains 4 only when the parser is case-sensitive, and 8 is always OR-ed
					// in, so the flags passed are 12 or 8.
					int attr1 = 0;
					
					if (!((C_Parser)F_Parse.Obj).F_Case_insensitive)
					{
						attr1 = 4;
					}
					
					ft1 = ((C_Type)((C_Compiler)compiler_v.Obj).F_Current_class.Obj).M_Search_fun(s, attr1 | 8, true).Obj.Assign_hard(ft1);
				}
			}
					
		    // A non-public callee is rejected unless the calling class descends from the callee's
		    // class or appears by its first name in that class's F_Friends.
		    if (!AL4_system.Is_none(ft1) && 
		   		!((C_Fun)ft1.Obj).M_Is_public() && 
		   		!((C_Type)M_Class().Obj).M_Is_descend(((C_Fun)ft1.Obj).M_Class(), compiler_v) &&
		   		!((C_Type)((C_Fun)ft1.Obj).M_Class().Obj).F_Friends.Contains(((C_Type)M_Class().Obj).F_Names[0]))
		   	{
			   		
					string s2 = 
						"Calling non-public function from a non-familiar class" + 
						": " + ((C_Type)((C_Fun)ft1.Obj).M_Class().Obj).M_Whole_name() + 
						"." + ((C_Fun)ft1.Obj).M_Whole_name();
			   	((C_Parser)F_Parse.Obj).M_Err(s2);
		   	}

		    if (!AL4_system.Is_none(ft1))
			{
				int b2_pos = ((C_Parser)F_Parse.Obj).F_Pos;

				// The bookkeeping runs only on the first call to ft1 from this function. That call
				// records it in F_Call_functions_, adds "Class.Function" to F_Call_from and
				// increments F_Count_ref. Later calls to the same function change none of these.
				if (!F_Call_functions_.Contains(ft1))
			   	{
				   	F_Call_functions_.Add_obj_weak(ft1);
				   	
				   	string s3 = ((C_Type)M_Class().Obj).M_Whole_name();
				   	s3 += "." + F_Names[0];
				   	
				   	F_Call_from.Add(s3);
				   
				   	((C_Fun)ft1.Obj.write).F_Count_ref = ((C_Fun)ft1.Obj).F_Count_ref + 1;
				   
			   		// Test functions neither trigger the deprecation warning nor raise the usage
			   		// count.
			   		if (!F_Is_test)
					{
				   		((C_Fun)ft1.Obj).M_Warn_about_deprecated();
				   		
				   		((C_Fun)ft1.Obj.write).F_Usage_count = ((C_Fun)ft1.Obj).F_Usage_count + 1;
					}
			   	}

				// Calling an instance method from a static function is an error. F_Pos is moved to
				// b_pos so the message points at the statement start, and the finally block
				// restores it even if M_Err throws.
				if (!((C_Fun)ft1.Obj).F_Modifiers[C_Fun.E_fun_mod.STATIC] && ((C_Fun)((C_Compiler)compiler_v.Obj).F_Current_fun.Obj).F_Modifiers[C_Fun.E_fun_mod.STATIC])
				{
					int a_pos = ((C_Parser)F_Parse.Obj).F_Pos;
					
					try
					{
						((C_Parser)F_Parse.Obj.write).F_Pos = b_pos;
						
						((C_Parser)F_Parse.Obj).M_Err("Calling non-static method (" + ((C_Fun)ft1.Obj).F_Names[((C_Fun)ft1.Obj).F_Names.Count - 1] + ") from static function without object parameter");
					}
					finally
					{
						((C_Parser)F_Parse.Obj.write).F_Pos = a_pos;
					}
				}
				
				// A non-static callee gets the compiler's THIS expression as its object and marks
				// the current function as using this. A static callee gets NONE as its object.
				if (!((C_Fun)ft1.Obj).F_Modifiers[C_Fun.E_fun_mod.STATIC])
				{
					((C_Fun)((C_Compiler)compiler_v.Obj.write).F_Current_fun.Obj.write).F_This_used = true;
					
					if (is_base) 
					{
						e1 = M_call_base_method().Obj.Assign_hard(e1);
						
						F_All_expr.Add_obj_hard(e1);
					}
					else
					{
					e1 = C_Expr.M_Operation_call_fun(
				   		ft1, 
				   		((C_Compiler)compiler_v.Obj).F_THIS_expr, 
				   		F_Parse).Obj.Assign_hard(e1);
				   		
			   		
				   	F_All_expr.Add_obj_hard(e1);
				   		
					}
					
				
				}
				else
				{
				   	e1 = C_Expr.M_Operation_call_fun(
				   		ft1, 
				   		C_Expr.NoneObj_C_Expr.hard_link, 
				   		F_Parse).Obj.Assign_hard(e1);
				   		
			   		
				   	F_All_expr.Add_obj_hard(e1);
				   		
				}				   		

			   	// Unless the destination is fixed, the call becomes the last destination that a
			   	// following ".." statement reuses.
			   	if (!F_Fix_last_dest)
			   	{
				   	
				   	M_Set_last_dest(e1, false);
				   	
			   	}
			   
			   	// The BASE call is built as an ordinary call first and only then relabelled
			   	// BASE_FUN.
			   	if (s.Equals("BASE"))
			   	{
				   	((C_Expr)e1.Obj.write).F_Operation = C_Expr.E_operation.BASE_FUN;
			   	}
			   
			   	// When the callee returns a value, further chained operations after the call are
			   	// parsed onto it. Otherwise the call itself is stored as the last expression.
			   	if (!AL4_system.Is_none(((C_Fun)ft1.Obj).F_Result))   
			   	{
				   	
			   		e1 = ((C_Expr)e1.Obj).M_Chain_operations(
				   		F_Parse, 
				   		false).Obj.Assign_hard(e1);
				   		
			   		
				   	F_All_expr.Add_obj_hard(e1);
				   	
			   	}
			   	else
			   	{
				   	M_Set_last_expr(e1);
			   	}
			   
				// If chaining ended on a variable or field, the line is an assignment to it. The
				// target is marked assigned and compiled through M_Compile_assign, and the
				// statement ends here.
				if ((new FixAInt(new int[]
					{
						C_Expr.E_operation.VAR, 
						C_Expr.E_operation.FIELD
					})).Contains(((C_Expr)e1.Obj).F_Operation))
				{
					((C_Var)((C_Expr)e1.Obj.write).F_Var_arg.Obj.write).F_Assigned = true;
					
					M_extract_new_operations(e1, X_Block, 0);

					M_check_destination_var(e1);
					
					M_Compile_assign(e1, X_Block);

					
			   		return;
				}

				bool is_rst = false;
				
				// A call whose result is discarded passes silently only when the parser ignores
				// function results and the result type is not a CLASS. Otherwise "<<" must follow
				// or an error is raised. For example, a class-typed result with the ignore flag on
				// still needs "<<".
				if (((C_Expr)e1.Obj).F_Operation == C_Expr.E_operation.FUN &&
					!AL4_system.Is_none(((C_Fun)((C_Expr)e1.Obj).F_Fun_.Obj).F_Result) )
				{
					if (!((C_Parser)F_Parse.Obj).F_Ignore_function_result || 
						((C_Type)((C_Var)((C_Fun)((C_Expr)e1.Obj).F_Fun_.Obj).F_Result.Obj).F_Type_.Obj).F_Kind == C_Type.E_kind_type.CLASS)
					{
						if (((C_Parser)F_Parse.Obj).M_Next_symbol("<<"))
						{
							is_rst = true;
						}
						else
						{
							((C_Parser)F_Parse.Obj).M_Err("Result of function " + ((C_Fun)((C_Expr)e1.Obj).F_Fun_.Obj).M_Whole_name() + " is not assigned");
						}
					}
				}

						

				// Called before the call statement is appended, as on the other paths that append
				// e1.
				M_extract_new_operations(e1, X_Block, 0);
				
		   		// With "<<" pending, no statement is emitted here. e1 continues to the common
		   		// chain parsing below, which compiles the rest of the line as an assignment.
		   		if (!is_rst)
		   		{
				   	assign_st7 = C_Assign.New().Obj.Assign_hard(assign_st7);

				   	assign_st7.Ref_dec_hard();
				   	{
				   		((C_Assign)assign_st7.Obj.write).F_Source = e1.Obj.Assign_hard(((C_Assign)assign_st7.Obj.write).F_Source);
				   		((C_Assign)assign_st7.Obj.write).F_Line = ((C_Parser)F_Parse.Obj).F_Line;
				   		((C_Assign)assign_st7.Obj.write).F_Function_ = hard_link.Obj.Assign_weak(((C_Assign)assign_st7.Obj.write).F_Function_);
				   		((C_Assign)assign_st7.Obj.write).F_Level = F_Current_level;
				   		((C_Assign)assign_st7.Obj).M__Construct();

			   		}

				   	X_Block.Add_obj_hard(assign_st7);
				   	
				   	// Only a plain FUN call to a callee marked FORGET continues past this point.
				   	if (((C_Expr)e1.Obj).F_Operation != C_Expr.E_operation.FUN ||
					    !((C_Fun)ft1.Obj).F_Modifiers[C_Fun.E_fun_mod.FORGET])
					{
						return;
					}
					
					/*	Generating initializing of the cached fields */
					
					int count1 = ((C_Type)M_Class().Obj).F_Field.Count;
				   	
					// After a FORGET call, each field of the current class whose first name starts
					// with "_cache_" is reset to the constant held by its initial expression. For
					// example, a field "_cache_total" initialised to 0 gets "_cache_total = 0"
					// appended after the call.
					for (int i1 = 0; i1 < count1; i1++)
				   	{
					   	f1 = ((C_Type)M_Class().Obj).F_Field[i1].Obj.Assign_hard(f1);
    		   			
					   	if (!C_String_functions.M_Starting(((C_Var)f1.Obj).F_Names[0], "_cache_"))
					   	{
					   		continue;
					   	}
											   	
					   	assign_st8 = C_Assign.New().Obj.Assign_hard(assign_st8);

				   		assign_st8.Obj.Owned_by(hard_link);
					   	
					  
						((C_Assign)assign_st8.Obj.write).F_Line = ((C_Parser)F_Parse.Obj).F_Line;
					   	
					   	((C_Assign)assign_st8.Obj.write).F_Function_ = hard_link.Obj.Assign_weak(((C_Assign)assign_st8.Obj.write).F_Function_);
					   	
					   	((C_Assign)assign_st8.Obj.write).F_Level = F_Current_level;

					   	

					   	((C_Assign)assign_st8.Obj.write).F_Work = C_Statement.E_work.ASSIGN;

					   	((C_Assign)assign_st8.Obj.write).F_Source = C_Expr.New().Obj.Assign_hard(((C_Assign)assign_st8.Obj.write).F_Source);

				   		((C_Assign)assign_st8.Obj.write).F_Source.Ref_dec_hard();
				   		{
				   			((C_Expr)((C_Assign)assign_st8.Obj.write).F_Source.Obj.write).F_Operation = C_Expr.E_operation.CONST;
				   			((C_Expr)((C_Assign)assign_st8.Obj.write).F_Source.Obj.write).F_Var_arg = ((C_Expr)((C_Var)f1.Obj).F_Initial_.Obj).F_Var_arg.Obj.Assign_hard(((C_Expr)((C_Assign)assign_st8.Obj.write).F_Source.Obj.write).F_Var_arg);

				   		}

					   	((C_Assign)assign_st8.Obj.write).F_Dest = C_Expr.New().Obj.Assign_hard(((C_Assign)assign_st8.Obj.write).F_Dest);

				   		((C_Assign)assign_st8.Obj.write).F_Dest.Ref_dec_hard();
				   		{
				   			((C_Expr)((C_Assign)assign_st8.Obj.write).F_Dest.Obj.write).F_Operation = C_Expr.E_operation.VAR;
				   			((C_Expr)((C_Assign)assign_st8.Obj.write).F_Dest.Obj.write).F_Var_arg = f1.Obj.Assign_hard(((C_Expr)((C_Assign)assign_st8.Obj.write).F_Dest.Obj.write).F_Var_arg);

				   		}

					   	((C_Assign)assign_st8.Obj).M__Construct();


					   	X_Block.Add_obj_hard(assign_st8);

					   	
					}
					return;   	
				}			   		
		   	} 
			
			// With no expression yet, the name is looked up as a variable. Use of a class field
			// from a non-static function sets F_This_used, and a bare "NONE" maps to the
			// compiler's NONE constant.
			if (AL4_system.Is_none(e1)) 
			{
				if (AL4_system.Is_none(vr1) && !s.Equals(".."))
				{
					vr1 = M_Search_var(s, !((C_Parser)F_Parse.Obj).F_Case_insensitive).Obj.Assign_hard(vr1);
				}
			
				if (!AL4_system.Is_none(vr1) && !F_Modifiers[C_Fun.E_fun_mod.STATIC] &&
					((C_Type)((C_Compiler)compiler_v.Obj).F_Current_class.Obj).F_Field.Contains(vr1))
				{
					F_This_used = true;
				}
			
				if (AL4_system.Is_none(vr1) && s.Equals("NONE"))
				{
					vr1 = ((C_Compiler)compiler_v.Obj).F_NONE_c.Obj.Assign_hard(vr1);
				}
			}
			
			// An unknown name is treated as a new local variable declaration. It is added to
			// F_Local_var before the declaration syntax is checked.
			if (AL4_system.Is_none(e1) && AL4_system.Is_none(vr1) && !s.Equals(".."))
			{
				vr1 = C_Var.New().Obj.Assign_hard(vr1);

				vr1.Ref_dec_hard();
				{
					((C_Var)vr1.Obj.write).F_Line = ((C_Parser)F_Parse.Obj).F_Line;
					
					((C_Var)vr1.Obj.write).F_In_fun_ = hard_link.Obj.Assign_weak(((C_Var)vr1.Obj.write).F_In_fun_);

					((C_Var)vr1.Obj).M__Construct();

				}


				F_Local_var.Add_obj_hard(vr1);
				
				((C_Var)vr1.Obj.write).F_Names.Add(s);
				
				

				// The plain name s is added to F_all_id without a duplicate check. An alias after
				// "|" is s joined to the next identifier and is checked. For example,
				// "counter|Total" yields the names "counter" and "counterTotal".
				F_all_id.Add(s);
				
				if (((C_Parser)F_Parse.Obj).M_Symbol("|")) 
				{
					((C_Var)vr1.Obj.write).F_Names.Add(s + ((C_Parser)F_Parse.Obj).M_Ident());
					
					if (F_all_id.Contains(((C_Var)vr1.Obj).F_Names[((C_Var)vr1.Obj).F_Names.Count - 1]))
					{
						M_err("Duplicating name: " + ((C_Var)vr1.Obj).F_Names[((C_Var)vr1.Obj).F_Names.Count - 1]);
					}
	
					F_all_id.Add(((C_Var)vr1.Obj).F_Names[((C_Var)vr1.Obj).F_Names.Count - 1]);
				}
			
				
				// The "= {type}" check is lookahead only. The finally block restores F_Pos, so
				// chain parsing and M_Compile_assign read the "=" again, and it also restores
				// F_Pos on the early return after the error.
				int a2_pos = ((C_Parser)F_Parse.Obj).F_Pos;

				try 
				{
					if (((C_Parser)F_Parse.Obj).M_Symbol("=") && ((C_Parser)F_Parse.Obj).M_Next_symbol("{"))
					{
						// The scanned type text is resolved in the current class and then checked
						// with M_Can_be_imported.
						string s3 = ((C_Parser)F_Parse.Obj).M_Scan_type();
				  
						((C_Var)vr1.Obj.write).F_Type_ = ((C_Type)((C_Compiler)compiler_v.Obj).F_Current_class.Obj).M_Find_type(s3).Obj.Assign_weak(((C_Var)vr1.Obj.write).F_Type_);
						
						((C_Type)((C_Compiler)compiler_v.Obj).F_Current_class.Obj).M_Can_be_imported(((C_Var)vr1.Obj).F_Type_, s3);
					}
					else 
					{
						string s3 = "";
						
						// Extra details for the "not defined" message are produced only in verbose
						// mode.
						if (((C_Compiler)compiler_v.Obj).F_Verbose)
						{
							s3 = M_error_details_unknown(s);
						}
						
						((C_Parser)F_Parse.Obj).M_Err("Name " + s + " is not defined" + s3);

						return;
				  }
				}
				finally
				{
					((C_Parser)F_Parse.Obj.write).F_Pos = a2_pos;
				}


				// In case-sensitive mode, a name whose first symbol equals its upper-case form,
				// such as "Total", draws a warning.
				if (C_String_functions.M_Upper(AL4_system.Single_symbol(s, 0)).Equals
					(AL4_system.Single_symbol(s, 0)) &&
			   		!((C_Parser)F_Parse.Obj).F_Case_insensitive)
				{
					M_warn("It is recommended to use names starting from lower case letter for local variables: " + s);
				}
			   		   	
				// The last name, which is the alias if one was given, must be at least 8
				// characters long. "counter" (7) fails, "counters" (8) passes, and for
				// "counter|Total" the name checked is "counterTotal".
				if (((C_Var)vr1.Obj).F_Names[((C_Var)vr1.Obj).F_Names.Count - 1].Length < 8)
			   	{
				   	M_err("Full name of variable should exceed 7 characters length: " + ((C_Var)vr1.Obj).F_Names[((C_Var)vr1.Obj).F_Names.Count - 1]);
			   	}
			   
			   	
			   	
			}
		   	
		   	// Restored in the finally block below, so a ".." seen during this statement fixes the
		   	// destination only until the statement ends.
		   	bool save_fix_last_dest = F_Fix_last_dest;

		   	try 
			{
				// b_pos now marks where the chain after the name begins.
				b_pos = ((C_Parser)F_Parse.Obj).F_Pos;
			   
				if (AL4_system.Is_none(e1))
			   	{
				   	// A field that belongs to a type is accessed through a FIELD expression on
				   	// THIS. THIS carries the owning type, so the enclosing function counts as
				   	// using this.
				   	if (AL4_system.Is_none(((C_Var)vr1.Obj).F_In_type_))
				   	{
					   	e1 = C_Expr.New().Obj.Assign_hard(e1);

				   		e1.Obj.Owned_by(hard_link);
					   	{
						   	((C_Expr)e1.Obj.write).F_Operation = C_Expr.E_operation.VAR;
						   	((C_Expr)e1.Obj.write).F_Var_arg = vr1.Obj.Assign_hard(((C_Expr)e1.Obj.write).F_Var_arg);

					   	}

				   	}
				   	else  
				   	{
					  	p1 = C_Expr.New().Obj.Assign_hard(p1);

				   		p1.Obj.Owned_by(hard_link);
					   	{
						   	((C_Expr)p1.Obj.write).F_Operation = C_Expr.E_operation.VAR;
						   	((C_Expr)p1.Obj.write).F_Var_arg = ((C_Compiler)M_comp(F_Parse).Obj).F_THIS_var.Obj.Assign_hard(((C_Expr)p1.Obj.write).F_Var_arg);
						   	((C_Expr)p1.Obj.write).F_Type_obj_ = ((C_Var)vr1.Obj).F_In_type_.Obj.Assign_weak(((C_Expr)p1.Obj.write).F_Type_obj_);

					   	}

					  	e1 = C_Expr.New().Obj.Assign_hard(e1);

				   		e1.Obj.Owned_by(hard_link);
					   	{
						   	((C_Expr)e1.Obj.write).F_Operation = C_Expr.E_operation.FIELD;
						   	((C_Expr)e1.Obj.write).F_Var_arg = vr1.Obj.Assign_hard(((C_Expr)e1.Obj.write).F_Var_arg);
						   	((C_Expr)e1.Obj.write).F_Arg1_ = p1.Obj.Assign_weak(((C_Expr)e1.Obj.write).F_Arg1_);

					   	}

					   	F_This_used = true;
				   	}				   
				   
				   	// A newly built variable expression clears the last destination. It may be set
				   	// again after chaining.
				   	M_Set_last_dest(C_Expr.NoneObj_C_Expr.hard_link, false);
			   	}
			   	
			   	

			   	// A constant becomes a CONST expression, which the switch below reports as invalid
			   	// unless it is the NONE constant.
			   	if (((C_Var)vr1.Obj).F_Is_const)
			   	{
				   	((C_Expr)e1.Obj.write).F_Operation = C_Expr.E_operation.CONST;
			   	}

			   	bool save_left_side = F_Left_side;
			   
			   	try 
				{
					// F_Left_side is true while the chain is parsed, and the finally block
					// restores the previous value even if parsing throws.
					F_Left_side = true;
					
					// A ".." right after the name fixes e1 as the last destination (second
					// argument true). prev_dots then keeps the check below from replacing it.
					if (((C_Parser)F_Parse.Obj).M_Symbol(".."))
					{
						M_Set_last_dest(e1, true);
						
						prev_dots = true;
					}
					
					e1 = ((C_Expr)e1.Obj).M_Chain_operations(
				   		F_Parse, 
				   		false).Obj.Assign_hard(e1);

					
				   	F_All_expr.Add_obj_hard(e1);


				   	// Otherwise a chain ending on a plain variable or field becomes the unfixed
				   	// last destination.
				   	if (!prev_dots && !F_Fix_last_dest && 
				   		(new FixAInt(new int[]
				   	   	{
					   	   	C_Expr.E_operation.VAR, 
					   	   	C_Expr.E_operation.FIELD
				   	   	})).Contains(((C_Expr)e1.Obj).F_Operation)
				   	)
				   	{
				   		M_Set_last_dest(e1, false);
				   	}
			   	}
			   	finally 
				{
				   	F_Left_side = save_left_side;
			   	}

			   	((C_Var)vr1.Obj.write).F_Used_for_w = true;
			   	
			   	((C_Var)vr1.Obj.write).F_Count_ref = ((C_Var)vr1.Obj).F_Count_ref + 1;
			   	
			   	// Variables declared inside a debug block may be used only while compiling debug
			   	// code.
			   	if (((C_Var)vr1.Obj).F_Declared_in_debug && !F_Compiling_debug)
			   	{
				   	((C_Parser)F_Parse.Obj).M_Err("Variable " + ((C_Var)vr1.Obj).M_Whole_name() + " was declared in debug block and can not be used in regular code");
			   	}

			   	((C_Parser)F_Parse.Obj).M_Skip_sp();

			   	
			   	// No assignment follows (end of line, "==>", ";" or the "." that ends the function),
			   	// so the chain is emitted as a statement of its own. A bare NONE produces no statement.
			   	if (((C_Parser)F_Parse.Obj).M_End_of_line() || ((C_Parser)F_Parse.Obj).M_Next_symbol("==>") ||
			   		((C_Parser)F_Parse.Obj).M_Next_symbol(";") || ((C_Parser)F_Parse.Obj).M_Next_char().Equals("."))
			   	{
				   	if (((C_Expr)e1.Obj).F_Var_arg == ((C_Compiler)compiler_v.Obj).F_NONE_c)
				   	{
					   	return;
				   	}
				   
				   	M_extract_new_operations(e1, X_Block, 0);

				   	assign_st7 = C_Assign.New().Obj.Assign_hard(assign_st7);

				   	assign_st7.Ref_dec_hard();
				   	{
				   		((C_Assign)assign_st7.Obj.write).F_Source = e1.Obj.Assign_hard(((C_Assign)assign_st7.Obj.write).F_Source);
				   		((C_Assign)assign_st7.Obj.write).F_Line = ((C_Parser)F_Parse.Obj).F_Line;
				   		((C_Assign)assign_st7.Obj.write).F_Function_ = hard_link.Obj.Assign_weak(((C_Assign)assign_st7.Obj.write).F_Function_);
				   		((C_Assign)assign_st7.Obj.write).F_Level = F_Current_level;
				   		((C_Assign)assign_st7.Obj).M__Construct();

			   		}

				   	X_Block.Add_obj_hard(assign_st7);


				   	
				   	// el is the object expression of e1's first item: its F_This_ when e1 is VAR,
				   	// otherwise its F_Arg1_.
				   	if (((C_Expr)e1.Obj).F_Operation == C_Expr.E_operation.VAR)
				   	{
					   	el = ((C_Expr)((C_Expr)e1.Obj).F_Items_[0].Obj).F_This_.Obj.Assign_hard(el);
				   	}
				   	else
				   	{
					   	el = ((C_Expr)((C_Expr)e1.Obj).F_Items_[0].Obj).F_Arg1_.Obj.Assign_hard(el);
				   	}
				   	
				   	// For a call whose first item is a variable or field with an F_Trap_add_
				   	// function, a call to that function is generated with el as its object. Insert
				   	// passes TRUE plus the second item. Delete passes FALSE plus the second item.
				   	// Clear passes FALSE plus -1.
				   	if (((C_Expr)e1.Obj).F_Operation == C_Expr.E_operation.FUN &&
				   		(new FixAInt(new int[]
					   	{
						   	C_Expr.E_operation.FIELD, 
						   	C_Expr.E_operation.VAR
					   	})).Contains(((C_Expr)((C_Expr)e1.Obj).F_Items_[0].Obj).F_Operation) &&
				   		!AL4_system.Is_none(((C_Var)((C_Expr)((C_Expr)e1.Obj).F_Items_[0].Obj).F_Var_arg.Obj).F_Trap_add_)
				   	)
				   	{
					   	if (((C_Expr)e1.Obj).F_Fun_ == ((C_Compiler)compiler_v.Obj).F_SYSFUN_Insert)
					   	{
					   		b_insert_bool = C_Expr.New().Obj.Assign_hard(b_insert_bool);

				   			b_insert_bool.Obj.Owned_by(hard_link);
							{
						   		((C_Expr)b_insert_bool.Obj.write).F_Operation = C_Expr.E_operation.CONST;
						   		((C_Expr)b_insert_bool.Obj.write).F_Var_arg = ((C_Compiler)compiler_v.Obj).F_TRUE_c.Obj.Assign_hard(((C_Expr)b_insert_bool.Obj.write).F_Var_arg);

					   		}

					   		assign_st1 = C_Assign.New().Obj.Assign_hard(assign_st1);

				   			assign_st1.Ref_dec_hard();
				   			{
				   				((C_Assign)assign_st1.Obj.write).F_Function_ = hard_link.Obj.Assign_weak(((C_Assign)assign_st1.Obj.write).F_Function_);
				   				((C_Assign)assign_st1.Obj.write).F_Line = ((C_Parser)F_Parse.Obj).F_Line;
				   				((C_Assign)assign_st1.Obj.write).F_Level = F_Current_level;
				   				((C_Assign)assign_st1.Obj.write).F_Source = C_Expr.New().Obj.Assign_hard(((C_Assign)assign_st1.Obj.write).F_Source);

				   				((C_Assign)assign_st1.Obj.write).F_Source.Ref_dec_hard();
				   				{
				   					((C_Expr)((C_Assign)assign_st1.Obj.write).F_Source.Obj.write).F_Operation = C_Expr.E_operation.FUN;
				   					((C_Expr)((C_Assign)assign_st1.Obj.write).F_Source.Obj.write).F_Fun_ = ((C_Var)((C_Expr)((C_Expr)e1.Obj).F_Items_[0].Obj).F_Var_arg.Obj).F_Trap_add_.Obj.Assign_weak(((C_Expr)((C_Assign)assign_st1.Obj.write).F_Source.Obj.write).F_Fun_);
				   					((C_Expr)((C_Assign)assign_st1.Obj.write).F_Source.Obj.write).F_This_ = el.Obj.Assign_weak(((C_Expr)((C_Assign)assign_st1.Obj.write).F_Source.Obj.write).F_This_);
				   					((C_Expr)((C_Assign)assign_st1.Obj.write).F_Source.Obj.write).F_Items_.Add_obj_weak(b_insert_bool);
				   					((C_Expr)((C_Assign)assign_st1.Obj.write).F_Source.Obj.write).F_Items_.Add_obj_weak(((C_Expr)e1.Obj).F_Items_[1]);

				   				}

				   				((C_Assign)assign_st1.Obj).M__Construct();

			   				}

				   			// The Insert trap call is appended after the call statement, so it
				   			// runs after the insertion.
				   			X_Block.Add_obj_hard(assign_st1);

				   	    }
				   	    else if (((C_Expr)e1.Obj).F_Fun_ == ((C_Compiler)compiler_v.Obj).F_SYSFUN_Delete)
				   	    {
				   	    
					   	    b_delete_bool = C_Expr.New().Obj.Assign_hard(b_delete_bool);

				   			b_delete_bool.Obj.Owned_by(hard_link);
							{
						   		((C_Expr)b_delete_bool.Obj.write).F_Operation = C_Expr.E_operation.CONST;
						   		((C_Expr)b_delete_bool.Obj.write).F_Var_arg = ((C_Compiler)compiler_v.Obj).F_FALSE_c.Obj.Assign_hard(((C_Expr)b_delete_bool.Obj.write).F_Var_arg);

					   		}
				   	    
							assign_st4 = C_Assign.New().Obj.Assign_hard(assign_st4);

				   			assign_st4.Obj.Owned_by(hard_link);
				   			{
				   				((C_Assign)assign_st4.Obj.write).F_Function_ = hard_link.Obj.Assign_weak(((C_Assign)assign_st4.Obj.write).F_Function_);
				   				((C_Assign)assign_st4.Obj.write).F_Line = ((C_Parser)F_Parse.Obj).F_Line;
				   				((C_Assign)assign_st4.Obj.write).F_Level = F_Current_level;
				   				((C_Assign)assign_st4.Obj.write).F_Source = C_Expr.New().Obj.Assign_hard(((C_Assign)assign_st4.Obj.write).F_Source);

				   				((C_Assign)assign_st4.Obj.write).F_Source.Ref_dec_hard();
				   				{
				   					((C_Expr)((C_Assign)assign_st4.Obj.write).F_Source.Obj.write).F_Operation = C_Expr.E_operation.FUN;
				   					((C_Expr)((C_Assign)assign_st4.Obj.write).F_Source.Obj.write).F_Fun_ = ((C_Var)((C_Expr)((C_Expr)e1.Obj).F_Items_[0].Obj).F_Var_arg.Obj).F_Trap_add_.Obj.Assign_weak(((C_Expr)((C_Assign)assign_st4.Obj.write).F_Source.Obj.write).F_Fun_);
				   					((C_Expr)((C_Assign)assign_st4.Obj.write).F_Source.Obj.write).F_This_ = el.Obj.Assign_weak(((C_Expr)((C_Assign)assign_st4.Obj.write).F_Source.Obj.write).F_This_);
				   					((C_Expr)((C_Assign)assign_st4.Obj.write).F_Source.Obj.write).F_Items_.Add_obj_weak(b_delete_bool);
				   					((C_Expr)((C_Assign)assign_st4.Obj.write).F_Source.Obj.write).F_Items_.Add_obj_weak(((C_Expr)e1.Obj).F_Items_[1]);

				   				}

				   				((C_Assign)assign_st4.Obj).M__Construct();

			   				}

				   			// X_Block.Count - 1 is the position of the call statement just
				   			// appended, so the Delete trap call is placed before it and runs
				   			// before the deletion.
				   			X_Block.Insert(X_Block.Count - 1, assign_st4);
					   	}
					   	else if (((C_Expr)e1.Obj).F_Fun_ == ((C_Compiler)compiler_v.Obj).F_SYSFUN_Clear)
					   	{
					   	    b_delete_bool = C_Expr.New().Obj.Assign_hard(b_delete_bool);

				   			b_delete_bool.Obj.Owned_by(hard_link);
							{
						   		((C_Expr)b_delete_bool.Obj.write).F_Operation = C_Expr.E_operation.CONST;
						   		((C_Expr)b_delete_bool.Obj.write).F_Var_arg = ((C_Compiler)compiler_v.Obj).F_FALSE_c.Obj.Assign_hard(((C_Expr)b_delete_bool.Obj.write).F_Var_arg);

					   		}

				   	    	// A fresh INT constant -1 with line -1 is built as the second argument
				   	    	// of the Clear trap call.
				   	    	b_clear_long = C_Expr.New().Obj.Assign_hard(b_clear_long);

				   			b_clear_long.Obj.Owned_by(hard_link);
							{
						   		((C_Expr)b_clear_long.Obj.write).F_Operation = C_Expr.E_operation.CONST;
						   		((C_Expr)b_clear_long.Obj.write).F_Var_arg = C_Var.New().Obj.Assign_hard(((C_Expr)b_clear_long.Obj.write).F_Var_arg);

					   		}

				   			((C_Expr)b_clear_long.Obj.write).F_Var_arg.Ref_dec_hard();
				   			{
				   				((C_Var)((C_Expr)b_clear_long.Obj.write).F_Var_arg.Obj.write).F_Is_const = true;
				   				((C_Var)((C_Expr)b_clear_long.Obj.write).F_Var_arg.Obj.write).F_Type_ = ((C_Compiler)compiler_v.Obj).F_TYPE_INT.Obj.Assign_weak(((C_Var)((C_Expr)b_clear_long.Obj.write).F_Var_arg.Obj.write).F_Type_);
				   				((C_Var)((C_Expr)b_clear_long.Obj.write).F_Var_arg.Obj.write).F_Constant_value = "-1";
				   				((C_Var)((C_Expr)b_clear_long.Obj.write).F_Var_arg.Obj.write).F_Int_c = -1;
				   				((C_Var)((C_Expr)b_clear_long.Obj.write).F_Var_arg.Obj.write).F_Line = -1;
				   				((C_Var)((C_Expr)b_clear_long.Obj.write).F_Var_arg.Obj).M__Construct();

			   				}
				   	    
							assign_st6 = C_Assign.New().Obj.Assign_hard(assign_st6);

				   			assign_st6.Obj.Owned_by(hard_link);
				   			{
				   				((C_Assign)assign_st6.Obj.write).F_Function_ = hard_link.Obj.Assign_weak(((C_Assign)assign_st6.Obj.write).F_Function_);
				   				((C_Assign)assign_st6.Obj.write).F_Line = ((C_Parser)F_Parse.Obj).F_Line;
				   				((C_Assign)assign_st6.Obj.write).F_Level = F_Current_level;
				   				((C_Assign)assign_st6.Obj.write).F_Source = C_Expr.New().Obj.Assign_hard(((C_Assign)assign_st6.Obj.write).F_Source);

				   				((C_Assign)assign_st6.Obj.write).F_Source.Ref_dec_hard();
				   				{
				   					((C_Expr)((C_Assign)assign_st6.Obj.write).F_Source.Obj.write).F_Operation = C_Expr.E_operation.FUN;
				   					((C_Expr)((C_Assign)assign_st6.Obj.write).F_Source.Obj.write).F_Fun_ = ((C_Var)((C_Expr)((C_Expr)e1.Obj).F_Items_[0].Obj).F_Var_arg.Obj).F_Trap_add_.Obj.Assign_weak(((C_Expr)((C_Assign)assign_st6.Obj.write).F_Source.Obj.write).F_Fun_);
				   					((C_Expr)((C_Assign)assign_st6.Obj.write).F_Source.Obj.write).F_This_ = el.Obj.Assign_weak(((C_Expr)((C_Assign)assign_st6.Obj.write).F_Source.Obj.write).F_This_);
				   					((C_Expr)((C_Assign)assign_st6.Obj.write).F_Source.Obj.write).F_Items_.Add_obj_weak(b_delete_bool);
				   					((C_Expr)((C_Assign)assign_st6.Obj.write).F_Source.Obj.write).F_Items_.Add_obj_weak(b_clear_long);

				   				}

				   				((C_Assign)assign_st6.Obj).M__Construct();

			   				}

				   			// Like Delete, the Clear trap call is inserted before the call
				   			// statement.
				   			X_Block.Insert(X_Block.Count - 1, assign_st6);
					   	}
				   	} 


				   	// The named and numeric operation codes are grouped exactly as written. Each
				   	// group decides whether an unused value is an error.
				   	switch (((C_Expr)e1.Obj).F_Operation)
				   	{
				   		case C_Expr.E_operation.FUN: 
						case C_Expr.E_operation.BASE_FUN: 
				   		case 4:
					   		// A call or BASE call whose function has a result is an error unless
					   		// the parser ignores function results.
					   		if (!AL4_system.Is_none(((C_Fun)((C_Expr)e1.Obj).F_Fun_.Obj).F_Result) &&
						   		!((C_Parser)F_Parse.Obj).F_Ignore_function_result)
					   		{
						   		M_err("Result of function is not assigned");
					   		}			
					   		
					   		break;
				   		
					   	case C_Expr.E_operation.VAR:
						case 6: 
						case C_Expr.E_operation.FIELD:
						   	// A bare variable or field is reported only when nothing else follows
						   	// on the line.
						   	if (((C_Parser)F_Parse.Obj).M_End_of_line() && 
						   		!((C_Parser)F_Parse.Obj).F_Ignore_function_result)
						   	{
							   	M_err("Result of expression is not assigned");
						   	}

						   	break;
						
						case C_Expr.E_operation.CONST:
						   	// Only the NONE constant may stand alone as a statement.
						   	if (((C_Expr)e1.Obj).F_Var_arg != ((C_Compiler)compiler_v.Obj).F_NONE_c)
						   	{
							   	M_err("Invalid using of constant");
						   	}
						   	
						   
						   	break;
						
					   	case 0: 
						case 1: 
						case 8:
						case 9:
						case 10:
						   	if (!((C_Parser)F_Parse.Obj).F_Ignore_function_result)
						   	{	
							   	M_err("Result of expression is not assigned");
						   	}
					
						   	break;
					}

			   	}
			   	else 
			   	{
				   	((C_Var)((C_Expr)e1.Obj.write).F_Var_arg.Obj.write).F_Assigned = true;
				   
				   	// Text remains after the chain, so it is an assignment to e1's variable, which
				   	// was marked assigned above.
				   	M_check_destination_var(e1);

				   	M_Compile_assign(e1, X_Block);
				}

			   	// A trailing "==>" appends a RETURN statement after the one just compiled and
			   	// records that the function returns.
			   	if (((C_Parser)F_Parse.Obj).M_Symbol("==>"))
			   	{
				   	assign_st9 = C_Case.New().Obj.Assign_hard(assign_st9);

				   	assign_st9.Ref_dec_hard();
				   	{
				   		((C_Case)assign_st9.Obj.write).F_Work = C_Statement.E_work.RETURN;
				   		((C_Case)assign_st9.Obj.write).F_Line = ((C_Parser)F_Parse.Obj).F_Line;
				   		((C_Case)assign_st9.Obj.write).F_Function_ = hard_link.Obj.Assign_weak(((C_Case)assign_st9.Obj.write).F_Function_);
				   		((C_Case)assign_st9.Obj.write).F_Level = F_Current_level;
				   		((C_Case)assign_st9.Obj).M__Construct();

			   		}

				   	X_Block.Add_obj_hard(assign_st9);

				   	F_Has_return = true;
				     	
			   	}
			   	
			   	// Any leftover text other than ";" or "." is an error, and the parser is moved to
			   	// M_Last before M_Fin is called.
			   	if (!((C_Parser)F_Parse.Obj).M_End_of_line() && !";.".Contains(((C_Parser)F_Parse.Obj).M_Next_char()))
			   	{
				   	((C_Parser)F_Parse.Obj).M_Err("Ambiguous characters: " + ((C_Parser)F_Parse.Obj).M_Next20());
				   	((C_Parser)F_Parse.Obj.write).F_Pos = ((C_Parser)F_Parse.Obj).M_Last();
				   	((C_Parser)F_Parse.Obj).M_Fin();
			   	}
			}
			finally
			{
				F_Fix_last_dest = save_fix_last_dest;
			}
			}
			catch(OutOfMemoryException jffrrt1)
		   	{
				// Out-of-memory is reported through Any_exception. It is rethrown only when
				// Recursion_counter exceeds 1, and otherwise the statement is abandoned.
				AL4_system.Any_exception(jffrrt1);
			   	
			   	if (AL4_system.Recursion_counter > 1) throw;
			   
			   	return;
		   	}
			}
		   	finally 
		   	{
				// Releases every handle, including those still holding their initial NONE object.
				compiler_v.Ref_dec_hard();
				ft1.Ref_dec_hard();
				e1.Ref_dec_hard();
				e_sys.Ref_dec_hard();
				as1.Ref_dec_hard();
				vr1.Ref_dec_hard();
				assign_st7.Ref_dec_hard();
				f1.Ref_dec_hard();
				assign_st8.Ref_dec_hard();
				p1.Ref_dec_hard();
				el.Ref_dec_hard();
				b_insert_bool.Ref_dec_hard();
				assign_st1.Ref_dec_hard();
				b_delete_bool.Ref_dec_hard();
				assign_st4.Ref_dec_hard();
				b_clear_long.Ref_dec_hard();
				assign_st6.Ref_dec_hard();
				assign_st9.Ref_dec_hard();
		   	}
		}

	}
}
