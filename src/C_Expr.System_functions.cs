/*
 * Maps built-in function names to the compiler's system-function objects, then parses and checks
 * the arguments of such a call against the expression it is applied to. M_array_function and
 * M_scalar_function normalise the name's letter case, turn it into a selector number and return
 * the matching F_SYSFUN_* object from the compiler, or the shared none function if nothing fits.
 * M_system_function_param runs on the subject expression and switches on the chosen function's
 * F_System_fun code. It reads any parenthesised arguments through the parser, stores each argument
 * hard in the current function's F_All_expr and weakly in the call's F_Items_, and returns a flag
 * built from the per-code checks. M_not_applicable is the common error helper.
 */
using System;
using AL4;

namespace AL4_project
	{
	public partial class C_Expr : AL4_object
	{
		
		/// <summary>
		/// Called on the subject expression (this) after the system function X_System_f has been
		/// picked for call node X_Call. Returns the flag the matching case computes; in every case
		/// shown it is true when the subject and arguments fit the function. Parse errors are
		/// reported through the parser, so the method still returns normally after them.
		/// </summary>
		public virtual  bool M_system_function_param(
			Ref_obj X_System_f,
			Ref_obj X_Parse,
			Ref_obj X_Call)
		{
			// Counts calls; the empty body means only the increment matters.
			if(++CNT_M_system_function_param == 0) {}
			
			bool RES = false;

			// Each local starts as the shared none object and is replaced through Assign_hard, so
			// the finally block can release every one unconditionally.
			Ref_obj V_E01 = C_Expr.NoneObj_C_Expr.hard_link;
			Ref_obj V_Sf = C_Fun.NoneObj_C_Fun.hard_link;
			int V_Size = 0;
			bool V_InvalidType = false;
			Ref_obj V_Expr = C_Expr.NoneObj_C_Expr.hard_link;
			Ref_obj V_Expr2 = C_Expr.NoneObj_C_Expr.hard_link;
			Ref_obj V_Expr3 = C_Expr.NoneObj_C_Expr.hard_link;

			try
			{
				// The subject is this expression itself, held hard for the whole call.
				V_E01 = 
					hard_link.
						Obj.Assign_hard(V_E01);

				// V_Sf is the function currently being compiled, not the system function; parsed
				// arguments are owned by its F_All_expr.
				V_Sf = 
					((C_Compiler)M_comp(X_Parse).
						Obj).F_Current_fun.
						Obj.Assign_hard(V_Sf);

				switch(((C_Fun)X_System_f.
					Obj).F_System_fun)
				{
				// When the subject is a fixed-size array that is not temporary, not a parameter
				// and not sized "*", the call is folded into an integer constant: X_Call becomes a
				// CONST expression whose new constant variable carries the array size, and the
				// method returns true at once without reading any argument list.
				case 3: 
					if(
					((C_Expr)V_E01.
						Obj).M_Is_fixed()
					&&
					!((C_Expr)V_E01.
						Obj).M_Is_temp_fixed()
					&&
					!((C_Var)((C_Expr)V_E01.
						Obj).F_Var_arg.
						Obj).F_Is_param
					&&
					!((C_Var)((C_Expr)V_E01.
						Obj).F_Var_arg.
						Obj).F_Size_n.Equals("*"))
					{
						if(
						AL4_system.Is_none(
							((C_Expr)V_E01.
								Obj).F_Var_arg))
						{
							((C_Parser)X_Parse.
								Obj).M_Err("-- internal-- Fixed array w/o variable");
						}

						// Size is read from the subject's variable before X_Call is rewritten,
						// because the rewrite replaces X_Call's own F_Var_arg.
						V_Size = 
						((C_Var)((C_Expr)V_E01.
							Obj).F_Var_arg.
							Obj).M_Provide_size_value();
						
						((C_Expr)X_Call.
							Obj.write).F_Operation = 
							C_Expr.E_operation.CONST;
							
						((C_Expr)X_Call.
							Obj.write).F_Fun_ = 
							C_Fun.NoneObj_C_Fun.hard_link.Obj.Assign_weak(((C_Expr)X_Call.
								Obj.write).F_Fun_);
									
						((C_Expr)X_Call.
							Obj.write).F_Var_arg = 
							C_Var.New().Obj.Assign_hard(((C_Expr)X_Call.
								Obj.write).F_Var_arg);
						((C_Expr)X_Call.
							Obj).F_Var_arg.
							Ref_dec_hard();
	
						((C_Var)((C_Expr)X_Call.
							Obj.write).F_Var_arg.
							Obj.write).F_Line = 
							-1;
									
						((C_Var)((C_Expr)X_Call.
							Obj.write).F_Var_arg.
							Obj.write).F_Is_const = 
							true;
											
						((C_Var)((C_Expr)X_Call.
							Obj.write).F_Var_arg.
							Obj.write).F_Type_ = 
							((C_Compiler)M_comp(X_Parse).
								Obj).F_TYPE_INT.
								Obj.Assign_weak(((C_Var)((C_Expr)X_Call.
									Obj.write).F_Var_arg.
									Obj.write).F_Type_);
							
						((C_Var)((C_Expr)X_Call.
							Obj.write).F_Var_arg.
							Obj.write).F_Int_c = V_Size;

						((C_Var)((C_Expr)X_Call.
							Obj).F_Var_arg.
							Obj).M__Construct();

						// Early return; the finally block still releases the locals.
						RES = true;
						return RES;
					}
					
					// Any other subject only has to be an array for this code.
					V_InvalidType = 
					((C_Expr)V_E01.
						Obj).M_Is_array();
					break;
				// Needs no argument list; valid only when the subject is an array.
				case 10: 
					V_InvalidType = 
					((C_Expr)V_E01.
						Obj).M_Is_array();
					break;
				// Marks the current function with F_Has_add, then reads two arguments, "(typed,
				// value)". Result is true only when the subject is an array and the second
				// argument is not; an array value is also reported as an error.
				case 6: 
					((C_Fun)V_Sf.
						Obj.write).F_Has_add = 
						true;

					((C_Parser)X_Parse.
						Obj).M_Wait("(");
					
					// Left-side mode is switched off while the arguments are parsed and restored
					// in finally, so an exception inside M_Recognize cannot leave the current
					// function stuck in the wrong mode.
					bool TMP_3 = 
					((C_Fun)V_Sf.
						Obj).F_Left_side;

					try
					{
						((C_Fun)V_Sf.
							Obj.write).F_Left_side = 
							false;
					
						// The second parameter of M_Recognize_typed is passed through unchanged
						// from what each case needs; this case and several others use 1.
						V_Expr = 
						M_Recognize_typed(
							X_Parse,
							1).
							Obj.Assign_hard(V_Expr);

						((C_Fun)V_Sf.
							Obj).F_All_expr.Add_obj_hard(V_Expr);
						   
						((C_Parser)X_Parse.
							Obj).M_Wait(",");
						
						// The value argument is read untyped, unlike the first one.
						V_Expr2 = 
						M_Recognize(X_Parse).
							Obj.Assign_hard(V_Expr2);

						((C_Fun)V_Sf.
							Obj).F_All_expr.Add_obj_hard(V_Expr2);
					}
					finally
					{
					    ((C_Fun)V_Sf.
					    	Obj.write).F_Left_side = 
					    	TMP_3;
					}

					((C_Parser)X_Parse.
						Obj).M_Wait(")");
					
					// Two steps: first the subject must be an array, then the inserted value must
					// not be one.
					V_InvalidType = 
					((C_Expr)V_E01.
						Obj).M_Is_array();
					
					V_InvalidType =
						V_InvalidType &&
						!((C_Expr)V_Expr2.
							Obj).M_Is_array();

					// Reported separately from the flag so the user sees why the call fails.
					if(
					((C_Expr)V_Expr2.
						Obj).M_Is_array())
					{
						// M_not_applicable adds the "Not applicable. " prefix.
						C_Expr.M_not_applicable(
							X_Parse,
							"Inserting value is not a scalar");
					}
					   
					((C_Fun)V_Sf.
						Obj).M_Append_check_compat(
							V_E01,
							V_Expr2,
							"Insert");
					// M_Append_check_compat has checked that the value fits the subject's items
					// before leaving this case.
					break;
				// Codes 7 and 8 share one path: one typed argument in parentheses.
				case 7: 
				case 8: 
					// The subject check runs before the parenthesis is read, so it does not depend
					// on the argument.
					V_InvalidType = 
					((C_Expr)V_E01.
						Obj).M_Is_array();
					   
					((C_Parser)X_Parse.
						Obj).M_Wait("(");
						   
					// Same save and restore of F_Left_side as the other argument-reading cases.
					bool TMP_4 = 
					((C_Fun)V_Sf.
						Obj).F_Left_side;

					try
					{
						((C_Fun)V_Sf.
							Obj.write).F_Left_side = 
							false;
					
						V_Expr = 
						M_Recognize_typed(
							X_Parse,
							1).
							Obj.Assign_hard(V_Expr);

						((C_Fun)V_Sf.
							Obj).F_All_expr.Add_obj_hard(V_Expr);
					}
					finally
					{
					    ((C_Fun)V_Sf.
					    	Obj.write).F_Left_side = 
					    	TMP_4;
					}

					((C_Parser)X_Parse.
						Obj).M_Wait(")");
					
					// Example: array subject and scalar argument give true; a scalar subject gives
					// false whatever the argument is.
					V_InvalidType = 
						V_InvalidType &&
						!((C_Expr)V_Expr.
							Obj).M_Is_array();
						
					break;
				// One untyped argument that must be compatible with the subject, checked by
				// M_Check_compat.
				case 9: 
					V_InvalidType = 
					((C_Expr)V_E01.
						Obj).M_Is_array();

					((C_Parser)X_Parse.
						Obj).M_Wait("(");
					
					// Same save and restore of F_Left_side as the other argument-reading cases.
					bool TMP_5 = 
					((C_Fun)V_Sf.
						Obj).F_Left_side;

					try
					{
						((C_Fun)V_Sf.
							Obj.write).F_Left_side = 
							false;
					
						V_Expr = 
						M_Recognize(X_Parse).
							Obj.Assign_hard(V_Expr);

						((C_Fun)V_Sf.
							Obj).F_All_expr.Add_obj_hard(V_Expr);
					}
					finally
					{
					    ((C_Fun)V_Sf.
					    	Obj.write).F_Left_side = 
					    	TMP_5;
					}

					((C_Parser)X_Parse.
						Obj).M_Wait(")");
						
					// Incompatibility is reported here, but the flag computed below does not take
					// it into account.
					if(
					!((C_Fun)V_Sf.
						Obj).M_Check_compat(V_E01, V_Expr))
					{
						((C_Parser)X_Parse.
							Obj).M_Err("Invalid parameter for Remove");
					}
					
					// True only for an array subject and a scalar argument.
					V_InvalidType = 
						V_InvalidType &&
						!((C_Expr)V_Expr.
							Obj).M_Is_array();
				  
					// Unlike cases 7 and 8, a failed check is also reported as an error here.
					if(
					!V_InvalidType)
					{
						C_Expr.M_not_applicable(
							X_Parse,
							"Removing value is not a scalar");
					}
					break;
				// Two typed arguments, both of which must be scalars, on an array subject.
				case 12: 
					V_InvalidType = 
					((C_Expr)V_E01.
						Obj).M_Is_array();

					((C_Parser)X_Parse.
						Obj).M_Wait("(");
					
					// Same save and restore of F_Left_side as the other argument-reading cases.
					bool TMP_6 = 
					((C_Fun)V_Sf.
						Obj).F_Left_side;

					try
					{
						((C_Fun)V_Sf.
							Obj.write).F_Left_side = 
							false;
					
						V_Expr = 
						M_Recognize_typed(
							X_Parse,
							1).
							Obj.Assign_hard(V_Expr);

						((C_Fun)V_Sf.
							Obj).F_All_expr.Add_obj_hard(V_Expr);

						((C_Parser)X_Parse.
							Obj).M_Wait(",");
						
						// Both arguments go into F_All_expr before ")" is checked, so they stay
						// owned even if the closing parenthesis is missing.
						V_Expr2 = 
						M_Recognize_typed(
							X_Parse,
							1).
							Obj.Assign_hard(V_Expr2);

						((C_Fun)V_Sf.
							Obj).F_All_expr.Add_obj_hard(V_Expr2);
					}
					finally
					{
					    ((C_Fun)V_Sf.
					    	Obj.write).F_Left_side = 
					    	TMP_6;
					}

					((C_Parser)X_Parse.
						Obj).M_Wait(")");
					
					// Result narrows step by step: subject is an array, then the first argument is
					// a scalar, then the second is.
					V_InvalidType = 
						V_InvalidType &&				
						!((C_Expr)V_Expr.
							Obj).M_Is_array();

					V_InvalidType = 
						V_InvalidType &&		
						!((C_Expr)V_Expr2.
							Obj).M_Is_array();
					break;
				// Takes no arguments; the result is the loop-variable flag of the subject's
				// variable.
				case 1: 
					V_InvalidType = 
					((C_Var)((C_Expr)V_E01.
						Obj).F_Var_arg.
						Obj).F_Is_loop;
					break;
				// Valid only for a string subject that is not an array; otherwise an error is
				// reported.
				case 2: 
					V_InvalidType = 
					((C_Type)((C_Expr)V_E01.
						Obj).M_Type_expr().
						Obj).F_Kind == 
					C_Type.E_kind_type.STR;
					  
					V_InvalidType = 
						V_InvalidType &&
						!((C_Expr)V_E01.
							Obj).M_Is_array();
							  
					// The flag reads true when the call fits, so the error fires on false.
					if(
					!V_InvalidType)
					{
						C_Expr.M_not_applicable(
							X_Parse,
							"Subject is not a string");
					}
					break;
				// Enumeration subjects only; array-ness is not checked in this case.
				case 4: 
					V_InvalidType = 
					((C_Type)((C_Expr)V_E01.
						Obj).M_Type_expr().
						Obj).F_Kind == 
					C_Type.E_kind_type.ENUM;
					  
					if(
					!V_InvalidType)
					{
						C_Expr.M_not_applicable(
							X_Parse,
							"Subject is not an enumeration");
					}
					break;
				// Starts from "not an array", then also requires a string kind, and reads one
				// argument typed with mode 3.
				case 5: 
					V_InvalidType = 
					!((C_Expr)V_E01.
						Obj).M_Is_array();
					
					V_InvalidType =
						V_InvalidType &&
						((C_Type)((C_Expr)V_E01.
							Obj).M_Type_expr().
							Obj).F_Kind == 
						C_Type.E_kind_type.STR;
						
					((C_Parser)X_Parse.
						Obj).M_Wait("(");
						
					// Same save and restore of F_Left_side as the other argument-reading cases.
					bool TMP_7 = 
					((C_Fun)V_Sf.
						Obj).F_Left_side;

					try
					{
						((C_Fun)V_Sf.
							Obj.write).F_Left_side = 
							false;
					
						V_Expr = 
						M_Recognize_typed(
							X_Parse,
							3).
							Obj.Assign_hard(V_Expr);

						((C_Fun)V_Sf.
							Obj).F_All_expr.Add_obj_hard(V_Expr);
					}
					finally
					{
					    ((C_Fun)V_Sf.
					    	Obj.write).F_Left_side = 
					    	TMP_7;
					}

					((C_Parser)X_Parse.
						Obj).M_Wait(")");					   
					// The flag depends only on the subject; the argument is parsed but not checked
					// here.
					break;
				// Array subject with one untyped argument, which is checked against a synthetic
				// variable expression typed like the subject.
				case 11: 
					V_InvalidType = 
					((C_Expr)V_E01.
						Obj).M_Is_array();
					   
					((C_Parser)X_Parse.
						Obj).M_Wait("(");
						
					// Same save and restore of F_Left_side as the other argument-reading cases.
					bool TMP_8 = 
					((C_Fun)V_Sf.
						Obj).F_Left_side;

					try
					{
						((C_Fun)V_Sf.
							Obj.write).F_Left_side = 
							false;
					
						V_Expr = 
						M_Recognize(X_Parse).
							Obj.Assign_hard(V_Expr);
   
						((C_Fun)V_Sf.
							Obj).F_All_expr.Add_obj_hard(V_Expr);
   
						// V_Expr3 is never attached to X_Call; after this case it is owned only
						// through F_All_expr.
						V_Expr3 = 
						C_Expr.New().
							Obj.Assign_hard(V_Expr3);
						   
						// The hard count is lowered once right after the new expression is stored.
						V_Expr3.
							Ref_dec_hard();

						((C_Expr)V_Expr3.
							Obj.write).F_Operation = 
							C_Expr.E_operation.VAR;

						((C_Expr)V_Expr3.
							Obj.write).F_Var_arg = 
							((C_Fun)X_System_f.
								Obj).F_Param[0].
								Obj.Assign_hard(((C_Expr)V_Expr3.
									Obj.write).F_Var_arg);
						
						((C_Fun)V_Sf.
							Obj).F_All_expr.Add_obj_hard(V_Expr3);
									   
						((C_Var)((C_Expr)V_Expr3.
							Obj.write).F_Var_arg.
							Obj.write).F_Type_ = 
							((C_Expr)V_E01.
								Obj).M_Type_expr().
								Obj.Assign_weak(((C_Var)((C_Expr)V_Expr3.
									Obj.write).F_Var_arg.
									Obj.write).F_Type_);
						
						((C_Fun)V_Sf.
							Obj).M_Append_check_compat(
							V_Expr3,
							V_Expr,
							"");
					}
					finally
					{
					    ((C_Fun)V_Sf.
					    	Obj.write).F_Left_side = 
					    	TMP_8;
					}

					((C_Parser)X_Parse.
						Obj).M_Wait(")");
					break;
				case 13: 
					V_InvalidType =
						(new FixAInt(new int[]{6, 1})).Contains(
						((C_Type)((C_Expr)V_E01.
							Obj).M_Type_expr().
							Obj).F_Kind);
						
					V_InvalidType =
						V_InvalidType &&
						!((C_Expr)V_E01.
							Obj).M_Is_array();
					break;
				// Codes 15, 14, 17 and 16 each accept one non-array subject kind (BOOL, REAL,
				// REAL, STR) and read no arguments.
				case 15: 
					V_InvalidType = 
					((C_Type)((C_Expr)V_E01.
						Obj).M_Type_expr().
						Obj).F_Kind == 
					C_Type.E_kind_type.BOOL;
					  
					V_InvalidType = 
						V_InvalidType &&
						!((C_Expr)V_E01.
							Obj).M_Is_array();
					break;
				case 14: 
					V_InvalidType = 
					((C_Type)((C_Expr)V_E01.
						Obj).M_Type_expr().
						Obj).F_Kind == 
					C_Type.E_kind_type.REAL;
					  
					V_InvalidType = 
						V_InvalidType &&		
						!((C_Expr)V_E01.
							Obj).M_Is_array();
					break;
				case 17: 
					V_InvalidType = 
					((C_Type)((C_Expr)V_E01.
						Obj).M_Type_expr().
						Obj).F_Kind == 
					C_Type.E_kind_type.REAL;
					  
					V_InvalidType = 
						V_InvalidType &&
						!((C_Expr)V_E01.
							Obj).M_Is_array();
					break;
				case 16: 
					V_InvalidType = 
					((C_Type)((C_Expr)V_E01.
						Obj).M_Type_expr().
						Obj).F_Kind == 
					C_Type.E_kind_type.STR;
					  
					V_InvalidType = 
						V_InvalidType &&
						!((C_Expr)V_E01.
							Obj).M_Is_array();
					break;
				// Integer subject, not an array, plus one typed argument that is parsed but not
				// checked.
				case 19: 
					V_InvalidType = 
					((C_Type)((C_Expr)V_E01.
						Obj).M_Type_expr().
						Obj).F_Kind == 
					C_Type.E_kind_type.INT;
						
					V_InvalidType = 
						V_InvalidType &&
						!((C_Expr)V_E01.
							Obj).M_Is_array();
											
					((C_Parser)X_Parse.
						Obj).M_Wait("(");
										
					// Same save and restore of F_Left_side as the other argument-reading cases.
					bool TMP_9 = 
					((C_Fun)V_Sf.
						Obj).F_Left_side;

					try
					{
						((C_Fun)V_Sf.
							Obj.write).F_Left_side = 
							false;
					
						V_Expr = 
						M_Recognize_typed(
							X_Parse,
							1).
							Obj.Assign_hard(V_Expr);
					  
						((C_Fun)V_Sf.
							Obj).F_All_expr.Add_obj_hard(V_Expr);
					}
					finally
					{
					    ((C_Fun)V_Sf.
					    	Obj.write).F_Left_side = 
					    	TMP_9;
					}
					 
					((C_Parser)X_Parse.
						Obj).M_Wait(")");
					   
					break;
				// Non-array enumeration subject, no argument list.
				case 18: 
					V_InvalidType = 
					((C_Type)((C_Expr)V_E01.
						Obj).M_Type_expr().
						Obj).F_Kind == 
					C_Type.E_kind_type.ENUM;
					  
					V_InvalidType = 
						V_InvalidType &&
						!((C_Expr)V_E01.
							Obj).M_Is_array();
					break;
				// Four codes share one rule: the subject kind is in the same two-value set as code
				// 13, it is not an array, and the single typed argument is not an array either.
				case 24: 
				case 25: 
				case 26: 
				case 27: 
					V_InvalidType =
						(new FixAInt(new int[]{1, 6})).Contains(
						((C_Type)((C_Expr)V_E01.
							Obj).M_Type_expr().
							Obj).F_Kind);	
						
					V_InvalidType =
						V_InvalidType &&
						!((C_Expr)V_E01.
							Obj).M_Is_array();
							
					((C_Parser)X_Parse.
						Obj).M_Wait("(");
						
					// Same save and restore of F_Left_side as the other argument-reading cases.
					bool TMP_10 = 
					((C_Fun)V_Sf.
						Obj).F_Left_side;

					try
					{
						((C_Fun)V_Sf.
							Obj.write).F_Left_side = 
							false;
					
						V_Expr = 
						M_Recognize_typed(
							X_Parse,
							1).
							Obj.Assign_hard(V_Expr);
					  
						((C_Fun)V_Sf.
							Obj).F_All_expr.Add_obj_hard(V_Expr);
					}
					finally
					{
					    ((C_Fun)V_Sf.
					    	Obj.write).F_Left_side = 
					    	TMP_10;
					}
						
					((C_Parser)X_Parse.
						Obj).M_Wait(")");
							
					V_InvalidType = 
						V_InvalidType &&		
						!((C_Expr)V_Expr.
							Obj).M_Is_array();
					break;
				// Four codes needing a non-array enumeration subject and no arguments.
				case 20: 
				case 21: 
				case 22: 
				case 23: 
					V_InvalidType = 
					((C_Type)((C_Expr)V_E01.
						Obj).M_Type_expr().
						Obj).F_Kind == 
					C_Type.E_kind_type.ENUM;
					   
					V_InvalidType = 
						V_InvalidType &&
						!((C_Expr)V_E01.
							Obj).M_Is_array();
					break;
				// Non-array structure subjects only.
				case 30: 
				case 31: 
					V_InvalidType = 
					((C_Type)((C_Expr)V_E01.
						Obj).M_Type_expr().
						Obj).F_Kind == 
					C_Type.E_kind_type.STRUCTURE;
					  
					V_InvalidType = 
						V_InvalidType &&
						!((C_Expr)V_E01.
							Obj).M_Is_array();
					break;
				// Accepted for any subject without checks.
				case 28: 
				case 29: 
					V_InvalidType = true;
					break;
				// Code 0 means no real function was resolved; the error is reported and the flag
				// stays false.
				case 0: 
					((C_Parser)X_Parse.
						Obj).M_Err("Undefined system function");
					break;
				}
				
				// Arguments are attached to the call only weakly, since F_All_expr already holds
				// them hard; codes without arguments leave V_Expr as the none object and skip
				// this.
				if(
				!AL4_system.Is_none(V_Expr))
				{
					((C_Expr)X_Call.
						Obj.write).F_Items_.Add_obj_weak(V_Expr);
				
					((C_Expr)V_Expr.
						Obj.write).F_Is_param = 
						true;
				}

				if(
				!AL4_system.Is_none(V_Expr2))
				{
					((C_Expr)X_Call.
						Obj.write).F_Items_.Add_obj_weak(V_Expr2);
				
					((C_Expr)V_Expr2.
						Obj.write).F_Is_param = 
						true;
				}

				// Codes not listed in the switch fall through to here with the flag still false.
				RES = V_InvalidType;
				return RES;
			}
			catch(OutOfMemoryException CS_ex_1) 
			{
				AL4_system.Any_exception(CS_ex_1);
				
				// Out-of-memory is logged, rethrown while the recursion counter is above one, and
				// otherwise turned into a false result.
				if(AL4_system.Recursion_counter > 1) throw;
	            
				return false;
			}
			finally
			{
				// Runs on every exit, including the early return of code 3 and the caught
				// exception, so each local drops exactly the hold it took.
				V_E01.Ref_dec_hard();
				V_Sf.Ref_dec_hard();
				V_Expr.Ref_dec_hard();
				V_Expr2.Ref_dec_hard();
				V_Expr3.Ref_dec_hard();
			}
		}

		/// <summary>
		/// Resolves one of eight array operations by name. An unknown name leaves the selector at
		/// -1, so the shared none function is returned and the caller must test for it.
		/// </summary>
		public static Ref_obj M_array_function(
			Ref_obj X_V,
			Ref_obj X_Parse,
			string X_Name)
		{
			if(++CNT_M_array_function == 0) {}
			
			Ref_obj RES = C_Fun.NoneObj_C_Fun.hard_link;

			string V_Name = "";
			Ref_obj V_Sf = C_Fun.NoneObj_C_Fun.hard_link;

			try
			{
				// In case-insensitive mode the name is rewritten to a leading capital and
				// lower-case rest, for example "iNsErT" becomes "Insert", so the mixed-case labels
				// below match.
				if(
				((C_Parser)X_Parse.
					Obj).F_Case_insensitive)
				{
					V_Name = 
						C_String_functions.M_Upper(
								AL4_system.Single_symbol(X_Name, 0))
							+
						C_String_functions.M_Lower(
							AL4_system.Substring(
								X_Name,
								1,
								X_Name.Length - 1));
				}
				else
				{
					V_Name = X_Name;
				}

				// Two steps: the string switch turns the name into a selector, then the numeric
				// switch picks the compiler field.
				int V_CASEselect = -1;
				switch(V_Name)
				{
				// Each upper-case label only matters in case-sensitive mode, where the user wrote
				// the name that way.
				case "Clear": 
				case "CLEAR": 
					V_CASEselect = 0;
					break;
				case "Count": 
				case "COUNT": 
					V_CASEselect = 1;
					break;
				case "Find": 
				case "FIND": 
					V_CASEselect = 2;
					break;
				case "Insert": 
				case "INSERT": 
					V_CASEselect = 3;
					break;
				case "Allocate": 
				case "ALLOCATE": 
					V_CASEselect = 4;
					break;
				case "Delete": 
				case "DELETE": 
					V_CASEselect = 5;
					break;
				case "Remove": 
				case "REMOVE": 
					V_CASEselect = 6;
					break;
				case "Swap": 
				case "SWAP": 
					V_CASEselect = 7;
					break;
				}
				switch(V_CASEselect)
				{
				case 0: 
					V_Sf = 
						((C_Compiler)M_comp(X_Parse).
							Obj).F_SYSFUN_Clear.
							Obj.Assign_hard(V_Sf);
					break;
				case 1: 
					V_Sf = 
						((C_Compiler)M_comp(X_Parse).
							Obj).F_SYSFUN_Count.
							Obj.Assign_hard(V_Sf);
					break;
				case 2: 
					V_Sf = 
						((C_Compiler)M_comp(X_Parse).
							Obj).F_SYSFUN_Find_item.
							Obj.Assign_hard(V_Sf);
					break;
				case 3: 
					V_Sf = 
						((C_Compiler)M_comp(X_Parse).
							Obj).F_SYSFUN_Insert.
							Obj.Assign_hard(V_Sf);
					break;
				case 4: 
					V_Sf = 
						((C_Compiler)M_comp(X_Parse).
							Obj).F_SYSFUN_Allocate.
							Obj.Assign_hard(V_Sf);
					break;
				case 5: 
					V_Sf = 
						((C_Compiler)M_comp(X_Parse).
							Obj).F_SYSFUN_Delete.
							Obj.Assign_hard(V_Sf);
					break;
				case 6: 
					V_Sf = 
						((C_Compiler)M_comp(X_Parse).
							Obj).F_SYSFUN_Remove.
							Obj.Assign_hard(V_Sf);
					break;
				case 7: 
					V_Sf = 
						((C_Compiler)M_comp(X_Parse).
							Obj).F_SYSFUN_Swap.
							Obj.Assign_hard(V_Sf);
					break;
				}
				// Result gets its own hard hold before the finally releases V_Sf.
				RES = V_Sf.
					Obj.Assign_hard(RES);
				return RES;
			}
			finally
			{
				V_Sf.Ref_dec_hard();
			}
		}

		/// <summary>
		/// Resolves the scalar built-ins. Some names lead to different functions depending on the
		/// subject's type kind, and an unmatched name or kind returns the none function.
		/// </summary>
		public static Ref_obj M_scalar_function(
			Ref_obj X_V,
			Ref_obj X_Parse,
			string X_Name)
		{
			if(++CNT_M_scalar_function == 0) {}
			
			Ref_obj RES = C_Fun.NoneObj_C_Fun.hard_link;

			string V_Name = "";
			Ref_obj V_Sf = C_Fun.NoneObj_C_Fun.hard_link;

			try
			{
				// Here case-insensitive mode upper-cases the whole name, so only the upper-case
				// labels can match; the mixed-case labels serve case-sensitive code.
				if(
				((C_Parser)X_Parse.
					Obj).F_Case_insensitive)
				{
					V_Name = 
					C_String_functions.M_Upper(X_Name);
				}
				else
				{
					V_Name = X_Name;
				}

				int V_CASEselect = -1;
				switch(V_Name)
				{
				case "Index": 
				case "INDEX": 
					V_CASEselect = 0;
					break;
				case "Len": 
				case "Length": 
				case "LEN": 
				case "LENGTH": 
					V_CASEselect = 1;
					break;
				case "Name": 
				case "NAME": 
					V_CASEselect = 2;
					break;
				case "Find": 
				case "FIND": 
					V_CASEselect = 3;
					break;
				case "Str": 
				// In case-insensitive mode a name such as "str" or "s" ends up here, because
				// upper-casing gives "STR" or "S".
				case "S": 
				case "STR": 
				case "STRING": 
					V_CASEselect = 4;
					break;
				case "Int": 
				case "Integer": 
				case "INT": 
				case "INTEGER": 
					V_CASEselect = 5;
					break;
				// All spellings of shift and rotate share selector 6 and are told apart again
				// further down.
				case "ShiftL": 
				case "ShiftLeft": 
				case "Shift_left": 
				case "ShiftR": 
				case "ShiftRight": 
				case "Shift_right": 
				case "SHIFTL": 
				case "SHIFTLEFT": 
				case "SHIFT_LEFT": 
				case "SHIFTR": 
				case "SHIFTRIGHT": 
				case "SHIFT_RIGHT": 
				case "RotateL": 
				case "RotateLeft": 
				case "Rotate_left": 
				case "RotateR": 
				case "RotateRight": 
				case "Rotate_right": 
				case "ROTATEL": 
				case "ROTATELEFT": 
				case "ROTATE_LEFT": 
				case "ROTATER": 
				case "ROTATERIGHT": 
				case "ROTATE_RIGHT": 
					V_CASEselect = 6;
					break;
				case "Next": 
				case "Prev": 
				case "Previous": 
				case "First": 
				case "Last": 
				case "NEXT": 
				case "PREV": 
				case "PREVIOUS": 
				case "FIRST": 
				case "LAST": 
					V_CASEselect = 7;
					break;
				case "Clone": 
				case "CLONE": 
					V_CASEselect = 8;
					break;
				case "Dismiss": 
				case "DISMISS": 
					V_CASEselect = 9;
					break;
				}
				int TMP_11;
				int TMP_13;
				string TMP_14;
				switch(V_CASEselect)
				{
				// The Index function is returned even when one of the errors below is reported.
				case 0: 
					V_Sf = 
						((C_Compiler)M_comp(X_Parse).
							Obj).F_SYSFUN_Index.
							Obj.Assign_hard(V_Sf);
					
					// Index needs a loop variable whose loop runs over an array; each failure is
					// reported with the variable's full name.
					if(
					!((C_Var)((C_Expr)X_V.
						Obj).F_Var_arg.
						Obj).F_Is_loop)
					{
						((C_Parser)X_Parse.
							Obj).M_Err("Index is not applicable, variable is not a loop variable: "
								+
								((C_Var)((C_Expr)X_V.
									Obj).F_Var_arg.
									Obj).M_Whole_name());
					}
					else if(
					AL4_system.Is_none(
						((C_For)((C_Var)((C_Expr)X_V.
							Obj).F_Var_arg.
							Obj).F_For_.
							Obj).F_Array))
					{
						((C_Parser)X_Parse.
							Obj).M_Err("Index is not applicable, variable is not an array items enumerator: "
								+
								((C_Var)((C_Expr)X_V.
									Obj).F_Var_arg.
									Obj).M_Whole_name());
					}
					break;
				case 1: 
					V_Sf = 
						((C_Compiler)M_comp(X_Parse).
							Obj).F_SYSFUN_Len.
							Obj.Assign_hard(V_Sf);
					break;
				case 2: 
					V_Sf = 
						((C_Compiler)M_comp(X_Parse).
							Obj).F_SYSFUN_Name.
							Obj.Assign_hard(V_Sf);
					break;
				case 3: 
					V_Sf = 
						((C_Compiler)M_comp(X_Parse).
							Obj).F_SYSFUN_Find_str.
							Obj.Assign_hard(V_Sf);
					break;
				case 4: 
					// Str picks a conversion function from the subject's type kind.
					TMP_11 = 
						((C_Type)((C_Expr)X_V.
							Obj).M_Type_expr().
							Obj).F_Kind;
					switch(TMP_11)
					{
					case 0: 
						V_Sf = 
						((C_Compiler)M_comp(X_Parse).
							Obj).F_SYSFUN_BoolStr.
							Obj.Assign_hard(V_Sf);
						break;
					case 1: 
					case 6: 
						V_Sf = 
						((C_Compiler)M_comp(X_Parse).
							Obj).F_SYSFUN_Str.
							Obj.Assign_hard(V_Sf);
						break;
					case 2: 
						V_Sf = 
						((C_Compiler)M_comp(X_Parse).
							Obj).F_SYSFUN_RealStr.
							Obj.Assign_hard(V_Sf);
						break;
					case 3: 
					case 4: 
					case 5: 
					// For these kinds an error is reported and the none function is returned.
					case 7: 
						((C_Parser)X_Parse.
							Obj).M_Err("Str is not applicable to data type of kind "
									+
									C_Type.Names_E_kind_type[
									((C_Type)((C_Expr)X_V.
										Obj).M_Type_expr().
										Obj).F_Kind]);
						break;
					}
					break;
				case 5: 
					TMP_11 = 
						((C_Type)((C_Expr)X_V.
							Obj).M_Type_expr().
							Obj).F_Kind;
					// Int casts likewise depend on kind; the listed kinds without a conversion
					// report "Invalid Int cast".
					switch(TMP_11)
					{
					case 3: 
						V_Sf = 
						((C_Compiler)M_comp(X_Parse).
							Obj).F_SYSFUN_StrInt.
							Obj.Assign_hard(V_Sf);
						break;
					case 2: 
						V_Sf = 
						((C_Compiler)M_comp(X_Parse).
							Obj).F_SYSFUN_RealInt.
							Obj.Assign_hard(V_Sf);
						break;
					case 4: 
						V_Sf = 
						((C_Compiler)M_comp(X_Parse).
							Obj).F_SYSFUN_EnumInt.
							Obj.Assign_hard(V_Sf);
						break;
					case 0: 
					case 1: 
					case 5: 
					case 6: 
					case 7: 
						((C_Parser)X_Parse.
							Obj).M_Err("Invalid Int cast");
						break;
					}
					break;
				case 6: 
					int TMP_15 = -1;
					// The original name is upper-cased again so every spelling collapses to one
					// label, for example "Shift_left" becomes "SHIFT_LEFT" and selects Shl.
					TMP_14 = C_String_functions.M_Upper(X_Name);
					switch(TMP_14)
					{
					case "SHIFTL": 
					case "SHIFTLEFT": 
					case "SHIFT_LEFT": 
						TMP_15 = 0;
						break;
					case "SHIFTR": 
					case "SHIFTRIGHT": 
					case "SHIFT_RIGHT": 
						TMP_15 = 1;
						break;
					case "ROTATEL": 
					case "ROTATELEFT": 
					case "ROTATE_LEFT": 
						TMP_15 = 2;
						break;
					case "ROTATER": 
					case "ROTATERIGHT": 
					case "ROTATE_RIGHT": 
						TMP_15 = 3;
						break;
					}
					TMP_11 = TMP_15;
					switch(TMP_11)
					{
					case 0: 
						V_Sf = 
							((C_Compiler)M_comp(X_Parse).
								Obj).F_SYSFUN_Shl.
								Obj.Assign_hard(V_Sf);
						break;
					case 1: 
						V_Sf = 
							((C_Compiler)M_comp(X_Parse).
								Obj).F_SYSFUN_Shr.
								Obj.Assign_hard(V_Sf);
						break;
					case 2: 
						V_Sf = 
							((C_Compiler)M_comp(X_Parse).
								Obj).F_SYSFUN_Rol.
								Obj.Assign_hard(V_Sf);
						break;
					case 3: 
						V_Sf = 
							((C_Compiler)M_comp(X_Parse).
								Obj).F_SYSFUN_Ror.
								Obj.Assign_hard(V_Sf);
						break;
					default: 
						((C_Parser)X_Parse.
							Obj).M_Err("Internal error -- function not found: "
								+
								X_Name);
						break;
					}
					break;
				case 7: 
					int TMP_16 = -1;
					// Same collapsing for navigation names; "Prev" and "Previous" both map to the
					// Previous function.
					TMP_14 = C_String_functions.M_Upper(X_Name);
					switch(TMP_14)
					{
					case "NEXT": 
						TMP_16 = 0;
						break;
					case "PREV": 
					case "PREVIOUS": 
						TMP_16 = 1;
						break;
					case "FIRST": 
						TMP_16 = 2;
						break;
					case "LAST": 
						TMP_16 = 3;
						break;
					}
					TMP_13 = TMP_16;
					switch(TMP_13)
					{
					case 0: 
						V_Sf = 
							((C_Compiler)M_comp(X_Parse).
								Obj).F_SYSFUN_Next.
								Obj.Assign_hard(V_Sf);
						break;
					case 1: 
						V_Sf = 
							((C_Compiler)M_comp(X_Parse).
								Obj).F_SYSFUN_Previous.
								Obj.Assign_hard(V_Sf);
						break;
					case 2: 
						V_Sf = 
							((C_Compiler)M_comp(X_Parse).
								Obj).F_SYSFUN_First.
								Obj.Assign_hard(V_Sf);
						break;
					case 3: 
						V_Sf = 
							((C_Compiler)M_comp(X_Parse).
								Obj).F_SYSFUN_Last.
								Obj.Assign_hard(V_Sf);
						break;
					}
						
					break;
				case 8: 
					// Clone and Dismiss resolve only for structure subjects; any other kind
					// silently returns the none function with no error.
					if(
					((C_Type)((C_Expr)X_V.
						Obj).M_Type_expr().
						Obj).F_Kind == 
					C_Type.E_kind_type.STRUCTURE)
					{
						V_Sf = 
						((C_Compiler)M_comp(X_Parse).
							Obj).F_SYSFUN_Clone.
							Obj.Assign_hard(V_Sf);
					}
					break;
				case 9: 
					if(
					((C_Type)((C_Expr)X_V.
						Obj).M_Type_expr().
						Obj).F_Kind == 
					C_Type.E_kind_type.STRUCTURE)
					{
						V_Sf = 
						((C_Compiler)M_comp(X_Parse).
							Obj).F_SYSFUN_Dismiss.
							Obj.Assign_hard(V_Sf);
					}
					break;
				}
				// Same hand-off as in M_array_function: RES takes a hard hold before V_Sf is
				// released.
				RES = V_Sf.
					Obj.Assign_hard(RES);
				return RES;
			}
			finally
			{
				V_Sf.Ref_dec_hard();
			}
		}

		/// <summary>
		/// Shared error helper; prefixes every message with "Not applicable. ".
		/// </summary>
		public static void M_not_applicable(
			Ref_obj X_Parse,
			string X_Text)
		{
			// Counts calls; the empty body means only the increment matters.
			if(++CNT_M_not_applicable == 0) {}
			
			((C_Parser)X_Parse.
				Obj).M_Err("Not applicable. " + X_Text);
		}

	}
}
