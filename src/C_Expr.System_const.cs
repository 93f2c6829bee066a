/*
 * Turns built-in names met while parsing into expression nodes: M_system_const maps NONE, TRUE,
 * FALSE, INF/INFINITY and NAN to constant nodes and TEST to a call node, and
 * M_System_function_traditional parses the call forms NAME(a), NAME(a, b) and SWAP(a, b, c) of the
 * system functions. Both take the parser object, reach the compiler through M_comp and record call
 * nodes in the current function's F_All_expr. Type checks on the parsed arguments fold into one
 * flag; when they fail, the call node is dropped and the parser position restored, so the caller
 * can read the text another way. M_loop_variable_is_out tells whether a variable is the control
 * variable of any enclosing for statement.
 */
using System;
using AL4;

namespace AL4_project
{
	public partial class C_Expr : AL4_object
	{
		// FUNCTION  System_const ($id,$Parse,$pos->Expr)
		public static Ref_obj M_system_const(string X_id, Ref_obj X_Parse, int X_pos)
		{
			// Counts calls to this function.
			CNT_M_system_const = CNT_M_system_const + 1;
			// START OF VARIABLE DECLARATIONS:

			Ref_obj result = NoneObj_C_Expr.hard_link;
			// Holds the compiler's shared constant chosen below; it stays the none variable for an
			// unknown id, and the finally block releases this local reference on every exit.
			Ref_obj const_var = C_Var.NoneObj_C_Var.hard_link;
			try
			{
				int index = -1;
				// Matching is case-sensitive, and INF and INFINITY share index 3. Any other id
				// leaves index at -1, which no case of the next switch handles.
				switch (X_id)
				{
					case ("NONE"):
						{
							index = 0; break;
						}
					case ("NAN"):
						{
							index = 4; break;
						}
					case ("TRUE"):
						{
							index = 1; break;
						}
					case ("TEST"):
						{
							index = 5; break;
						}
					case ("FALSE"):
						{
							index = 2; break;
						}
					case ("INF"):
						{
							index = 3; break;
						}
					case ("INFINITY"):
						{
							index = 3; break;
						}
				}
				// Cases 0 to 4 only pick the constant; case 5 builds and returns its own node.
				switch (index)
				{
					case (0):
						{
							const_var = ((C_Compiler)M_comp(X_Parse).Obj).F_NONE_c.Obj.Assign_hard(const_var); break;
						}
					case (1):
						{
							const_var = ((C_Compiler)M_comp(X_Parse).Obj).F_TRUE_c.Obj.Assign_hard(const_var); break;
						}
					case (2):
						{
							const_var = ((C_Compiler)M_comp(X_Parse).Obj).F_FALSE_c.Obj.Assign_hard(const_var); break;
						}
					case (3):
						{
							const_var = ((C_Compiler)M_comp(X_Parse).Obj).F_INFINITY_c.Obj.Assign_hard(const_var); break;
						}
					case (4):
						{
							const_var = ((C_Compiler)M_comp(X_Parse).Obj).F_NAN_c.Obj.Assign_hard(const_var); break;
						}
					case (5):
						{
							{
								// TEST is not a constant: it becomes a call of the compiler's TEST
								// function. As with every new node in this file, New() is assigned
								// with Assign_hard and then given Ref_dec_hard.
								result = (New()).Obj.Assign_hard(result);
								result.Ref_dec_hard();
								((C_Expr)result.Obj.write).F_Operation = (int)E_operation.FUN;
								((C_Expr)result.Obj.write).F_Fun_ = ((C_Compiler)M_comp(X_Parse).Obj).F_TEST_f.Obj.Assign_weak(((C_Expr)result.Obj.write).F_Fun_);
								((C_Expr)result.Obj.write).F_At_line = ((C_Parser)X_Parse.Obj).F_Line;
								((C_Expr)result.Obj.write).F_At_pos = X_pos;
								((C_Fun)((C_Compiler)M_comp(X_Parse).Obj).F_Current_fun.Obj).F_All_expr.Add_obj_hard(result);
								// Leaves early; the finally block still runs, releasing const_var,
								// which is still the none variable here.
								return result;
							}
						}
				}
				// NONE, TRUE, FALSE, INFINITY and NAN become a constant node that points at the
				// compiler's shared constant variable, as every other use of these constants does.
				if (!(AL4_system.Is_none(const_var)))
				{
					{
						result = (New()).Obj.Assign_hard(result);
						result.Ref_dec_hard();
						((C_Expr)result.Obj.write).F_Operation = (int)E_operation.CONST;
						((C_Expr)result.Obj.write).F_Var_arg = const_var.Obj.Assign_hard(((C_Expr)result.Obj.write).F_Var_arg);
						((C_Expr)result.Obj.write).F_At_line = ((C_Parser)X_Parse.Obj).F_Line;
						((C_Expr)result.Obj.write).F_At_pos = X_pos;
					}
				}
				// For an unknown id this is still the none expression, which callers can test with
				// Is_none.
				return result;
			}
			catch (System.OutOfMemoryException ex)
			{
				// On out-of-memory the exception is reported, rethrown while Recursion_counter
				// exceeds 1 so outer levels unwind too, and only the outermost level returns the
				// none expression.
				AL4_system.Any_exception(ex);
				if (AL4_system.Recursion_counter > 1) throw; // recurse up
				return NoneObj_C_Expr.hard_link;
			}
			finally
			{
				// Releases only the local reference; the constant node keeps its own through
				// F_Var_arg.
				const_var.Ref_dec_hard();
			}
		}
		// FUNCTION  System_function_traditional($Id,$Parse,$Pos->Expr)
		public static Ref_obj M_System_function_traditional(string X_Id, Ref_obj X_Parse, int X_Pos)
		{
			// Counts calls to this function.
			CNT_M_System_function_traditional = CNT_M_System_function_traditional + 1;
			// START OF VARIABLE DECLARATIONS:

			Ref_obj result = NoneObj_C_Expr.hard_link;
			// Parser position on entry, before any "(" or argument is consumed; restored when the
			// checks below reject the call.
			int saved_pos = 0;
			// Each of these Ref_obj locals holds a hard reference that the finally block releases,
			// whichever branch ran.
			Ref_obj arg1 = NoneObj_C_Expr.hard_link;
			bool ok = false;
			Ref_obj fun = C_Fun.NoneObj_C_Fun.hard_link;
			Ref_obj call = NoneObj_C_Expr.hard_link;
			Ref_obj arg2 = NoneObj_C_Expr.hard_link;
			Ref_obj type1 = C_Type.NoneObj_C_Type.hard_link;
			Ref_obj type2 = C_Type.NoneObj_C_Type.hard_link;
			Ref_obj arg3 = NoneObj_C_Expr.hard_link;
			Ref_obj type3 = C_Type.NoneObj_C_Type.hard_link;
			try
			{
				saved_pos = ((C_Parser)X_Parse.Obj).F_Pos;
				// The name is upper-cased first, so cases differ freely, and because &&
				// short-circuits, M_Symbol("(") is tried only for a listed name and leaves the
				// text alone otherwise.
				if ((new FixAStr(new string[]{"COUNT", "CLEAR", "LEN", "LENGTH", "NAME", "INDEX", "STR", "STRING", "INT", "INTEGER", "NEXT", "PREV", "PREVIOUS", "FIRST", "LAST", "CLONE", "DISMISS"}).Contains(C_String_functions.M_Upper(X_Id)) && ((C_Parser)X_Parse.Obj).M_Symbol("(")))
				{
					int fun_index = -1;
					// Aliases share an index: LEN and LENGTH give 2, STR and STRING 5, INT and
					// INTEGER 6, PREV and PREVIOUS 8.
					switch (C_String_functions.M_Upper(X_Id))
					{
						case ("COUNT"):
							{
								fun_index = 0; break;
							}
						case ("LEN"):
							{
								fun_index = 2; break;
							}
						case ("NAME"):
							{
								fun_index = 3; break;
							}
						case ("INDEX"):
							{
								fun_index = 4; break;
							}
						case ("STR"):
							{
								fun_index = 5; break;
							}
						case ("INT"):
							{
								fun_index = 6; break;
							}
						case ("NEXT"):
							{
								fun_index = 7; break;
							}
						case ("PREV"):
							{
								fun_index = 8; break;
							}
						case ("FIRST"):
							{
								fun_index = 9; break;
							}
						case ("LAST"):
							{
								fun_index = 10; break;
							}
						case ("CLEAR"):
							{
								fun_index = 1; break;
							}
						case ("CLONE"):
							{
								fun_index = 11; break;
							}
						case ("DISMISS"):
							{
								fun_index = 12; break;
							}
						case ("LENGTH"):
							{
								fun_index = 2; break;
							}
						case ("STRING"):
							{
								fun_index = 5; break;
							}
						case ("INTEGER"):
							{
								fun_index = 6; break;
							}
						case ("PREVIOUS"):
							{
								fun_index = 8; break;
							}
					}
					// M_Recognize reads the single argument, which is recorded in the current
					// function's F_All_expr even if the call is later rejected.
					arg1 = M_Recognize(X_Parse).Obj.Assign_hard(arg1);
					((C_Fun)((C_Compiler)M_comp(X_Parse).Obj).F_Current_fun.Obj).F_All_expr.Add_obj_hard(arg1);
					((C_Parser)X_Parse.Obj).M_Wait(")");
					// Default rule for every one-argument built-in: the argument must not be an
					// array. COUNT and CLEAR replace it with the opposite rule; STR and INT
					// keep it, and STR and INT report their own type errors through M_Err instead
					// of failing the check.
					ok = !(((C_Expr)arg1.Obj).M_Is_array());
					// Each case picks the system function and, for most names, narrows ok further
					// with a kind test on the argument's type.
					switch (fun_index)
					{
						case (0):
							{
								fun = ((C_Compiler)M_comp(X_Parse).Obj).F_SYSFUN_Count.Obj.Assign_hard(fun);
								ok = ((C_Expr)arg1.Obj).M_Is_array(); break;
							}
						case (1):
							{
								fun = ((C_Compiler)M_comp(X_Parse).Obj).F_SYSFUN_Clear.Obj.Assign_hard(fun);
								ok = ((C_Expr)arg1.Obj).M_Is_array(); break;
							}
						case (2):
							{
								fun = ((C_Compiler)M_comp(X_Parse).Obj).F_SYSFUN_Len.Obj.Assign_hard(fun);
								// LEN(s) passes only when s is not an array and its type kind is
								// STR; a string array fails the first part.
								ok = (ok && (((C_Type)((C_Expr)arg1.Obj).M_Type_expr().Obj).F_Kind) == ((int)C_Type.E_kind_type.STR)); break;
							}
						case (3):
							{
								fun = ((C_Compiler)M_comp(X_Parse).Obj).F_SYSFUN_Name.Obj.Assign_hard(fun);
								ok = (ok && (((C_Type)((C_Expr)arg1.Obj).M_Type_expr().Obj).F_Kind) == ((int)C_Type.E_kind_type.ENUM)); break;
							}
						case (4):
							{
								// The INDEX check reads F_Var_arg and its F_For_ loop, so the
								// argument must be a plain variable reference.
								fun = ((C_Compiler)M_comp(X_Parse).Obj).F_SYSFUN_Index.Obj.Assign_hard(fun);
								// INDEX takes the Index system function, as the dot form does; its
								// argument must be the variable of a loop over an array, read
								// through F_Var_arg.
								ok = (ok && (((C_Var)((C_Expr)arg1.Obj).F_Var_arg.Obj).F_Is_loop) && !AL4_system.Is_none(((C_For)((C_Var)((C_Expr)arg1.Obj).F_Var_arg.Obj).F_For_.Obj).F_Array)); break;
							}
						case (5):
							{
								// STR picks its implementation by argument kind: BOOL gives
								// BoolStr, REAL gives RealStr, kinds 1 and 6 give Str.
								if ((((C_Type)((C_Expr)arg1.Obj).M_Type_expr().Obj).F_Kind) == ((int)C_Type.E_kind_type.BOOL))
								{
									fun = ((C_Compiler)M_comp(X_Parse).Obj).F_SYSFUN_BoolStr.Obj.Assign_hard(fun);
								}
								else
								{
									if ((((C_Type)((C_Expr)arg1.Obj).M_Type_expr().Obj).F_Kind) == ((int)C_Type.E_kind_type.REAL))
									{
										fun = ((C_Compiler)M_comp(X_Parse).Obj).F_SYSFUN_RealStr.Obj.Assign_hard(fun);
									}
									else
									{
										if ((new FixAInt(new Int32[] {1, 6}).Contains(((C_Type)((C_Expr)arg1.Obj).M_Type_expr().Obj).F_Kind)))
										{
											fun = ((C_Compiler)M_comp(X_Parse).Obj).F_SYSFUN_Str.Obj.Assign_hard(fun);
										}
										else
										{
											((C_Parser)X_Parse.Obj).M_Err((("Function STRING() is not applicable to the type: ") + (C_Type.Names_E_kind_type[((C_Type)((C_Expr)arg1.Obj).M_Type_expr().Obj).F_Kind])));
										}
									}
								}
								break;
							}
						case (6):
							{
								// INT picks by kind too: REAL gives RealInt, ENUM gives EnumInt,
								// STR gives StrInt; other kinds are reported below.
								if ((((C_Type)((C_Expr)arg1.Obj).M_Type_expr().Obj).F_Kind) == ((int)C_Type.E_kind_type.REAL))
								{
									fun = ((C_Compiler)M_comp(X_Parse).Obj).F_SYSFUN_RealInt.Obj.Assign_hard(fun);
								}
								else
								{
									if ((((C_Type)((C_Expr)arg1.Obj).M_Type_expr().Obj).F_Kind) == ((int)C_Type.E_kind_type.ENUM))
									{
										fun = ((C_Compiler)M_comp(X_Parse).Obj).F_SYSFUN_EnumInt.Obj.Assign_hard(fun);
									}
									else
									{
										if ((((C_Type)((C_Expr)arg1.Obj).M_Type_expr().Obj).F_Kind) == ((int)C_Type.E_kind_type.STR))
										{
											fun = ((C_Compiler)M_comp(X_Parse).Obj).F_SYSFUN_StrInt.Obj.Assign_hard(fun);
										}
										else
										{
											((C_Parser)X_Parse.Obj).M_Err((("Function INTEGER() is not applicable to the type: ") + (C_Type.Names_E_kind_type[((C_Type)((C_Expr)arg1.Obj).M_Type_expr().Obj).F_Kind])));
										}
									}
								}
								break;
							}
						case (7):
							{
								fun = ((C_Compiler)M_comp(X_Parse).Obj).F_SYSFUN_Next.Obj.Assign_hard(fun);
								// NEXT, PREVIOUS, FIRST and LAST each need a non-array ENUM
								// argument.
								ok = (ok && (((C_Type)((C_Expr)arg1.Obj).M_Type_expr().Obj).F_Kind) == ((int)C_Type.E_kind_type.ENUM)); break;
							}
						case (8):
							{
								fun = ((C_Compiler)M_comp(X_Parse).Obj).F_SYSFUN_Previous.Obj.Assign_hard(fun);
								ok = (ok && (((C_Type)((C_Expr)arg1.Obj).M_Type_expr().Obj).F_Kind) == ((int)C_Type.E_kind_type.ENUM)); break;
							}
						case (9):
							{
								fun = ((C_Compiler)M_comp(X_Parse).Obj).F_SYSFUN_First.Obj.Assign_hard(fun);
								ok = (ok && (((C_Type)((C_Expr)arg1.Obj).M_Type_expr().Obj).F_Kind) == ((int)C_Type.E_kind_type.ENUM)); break;
							}
						case (10):
							{
								fun = ((C_Compiler)M_comp(X_Parse).Obj).F_SYSFUN_Last.Obj.Assign_hard(fun);
								ok = (ok && (((C_Type)((C_Expr)arg1.Obj).M_Type_expr().Obj).F_Kind) == ((int)C_Type.E_kind_type.ENUM)); break;
							}
						case (11):
							{
								fun = ((C_Compiler)M_comp(X_Parse).Obj).F_SYSFUN_Clone.Obj.Assign_hard(fun);
								// CLONE and DISMISS each need a non-array CLASS argument.
								ok = (ok && (((C_Type)((C_Expr)arg1.Obj).M_Type_expr().Obj).F_Kind) == ((int)C_Type.E_kind_type.CLASS)); break;
							}
						case (12):
							{
								fun = ((C_Compiler)M_comp(X_Parse).Obj).F_SYSFUN_Dismiss.Obj.Assign_hard(fun);
								ok = (ok && (((C_Type)((C_Expr)arg1.Obj).M_Type_expr().Obj).F_Kind) == ((int)C_Type.E_kind_type.CLASS)); break;
							}
					}
					// The call node holds the function and its argument through weak links; the
					// hard reference to the argument is the one added to F_All_expr above.
					call = (New()).Obj.Assign_hard(call);
					call.Ref_dec_hard();
					((C_Expr)call.Obj.write).F_Operation = (int)E_operation.FUN;
					((C_Expr)call.Obj.write).F_Fun_ = fun.Obj.Assign_weak(((C_Expr)call.Obj.write).F_Fun_);
					((C_Expr)call.Obj.write).F_At_line = ((C_Parser)X_Parse.Obj).F_Line;
					((C_Expr)call.Obj.write).F_At_pos = X_Pos;
					((C_Expr)call.Obj.write).F_Items_.Add_obj_weak(arg1);
					((C_Fun)((C_Compiler)M_comp(X_Parse).Obj).F_Current_fun.Obj).F_All_expr.Add_obj_hard(call);
				}
				else
				{
					// Same short-circuit as above: "(" is consumed only for one of these
					// two-argument names.
					if ((new FixAStr(new string[]{"FIND", "INSERT", "ALLOCATE", "DELETE", "REMOVE", "HEX", "HEXADECIMAL", "SHIFTL", "SHIFT_LEFT", "SHIFTLEFT", "SHIFTR", "SHIFT_RIGHT", "SHIFTRIGHT", "ROTATEL", "ROTATE_LEFT", "ROTATELEFT", "ROTATER", "ROTATE_RIGHT", "ROTATERIGHT"}).Contains(C_String_functions.M_Upper(X_Id)) && ((C_Parser)X_Parse.Obj).M_Symbol("(")))
					{
						int fun_index2 = -1;
						// Spellings with and without underscores map to one index, e.g. SHIFTL,
						// SHIFT_LEFT and SHIFTLEFT all give 6.
						switch (C_String_functions.M_Upper(X_Id))
						{
							case ("FIND"):
							{
								fun_index2 = 0; break;
							}
							case ("INSERT"):
							{
								fun_index2 = 1; break;
							}
							case ("REMOVE"):
							{
								fun_index2 = 2; break;
							}
							case ("ALLOCATE"):
							{
								fun_index2 = 3; break;
							}
							case ("DELETE"):
							{
								fun_index2 = 4; break;
							}
							case ("HEX"):
							{
								fun_index2 = 5; break;
							}
							case ("SHIFTL"):
							{
								fun_index2 = 6; break;
							}
							case ("SHIFTR"):
							{
								fun_index2 = 7; break;
							}
							case ("ROTATEL"):
							{
								fun_index2 = 8; break;
							}
							case ("ROTATER"):
							{
								fun_index2 = 9; break;
							}
							case ("HEXADECIMAL"):
							{
								fun_index2 = 5; break;
							}
							case ("SHIFT_LEFT"):
							{
								fun_index2 = 6; break;
							}
							case ("SHIFT_RIGHT"):
							{
								fun_index2 = 7; break;
							}
							case ("SHIFTLEFT"):
							{
								fun_index2 = 6; break;
							}
							case ("SHIFTRIGHT"):
							{
								fun_index2 = 7; break;
							}
							case ("ROTATE_LEFT"):
							{
								fun_index2 = 8; break;
							}
							case ("ROTATE_RIGHT"):
							{
								fun_index2 = 9; break;
							}
							case ("ROTATELEFT"):
							{
								fun_index2 = 8; break;
							}
							case ("ROTATERIGHT"):
							{
								fun_index2 = 9; break;
							}
						}
						// Both arguments are recorded in F_All_expr before any check, separated by
						// "," and closed by ")".
						arg1 = M_Recognize(X_Parse).Obj.Assign_hard(arg1);
						((C_Fun)((C_Compiler)M_comp(X_Parse).Obj).F_Current_fun.Obj).F_All_expr.Add_obj_hard(arg1);
						((C_Parser)X_Parse.Obj).M_Wait(",");
						arg2 = M_Recognize(X_Parse).Obj.Assign_hard(arg2);
						((C_Fun)((C_Compiler)M_comp(X_Parse).Obj).F_Current_fun.Obj).F_All_expr.Add_obj_hard(arg2);
						((C_Parser)X_Parse.Obj).M_Wait(")");
						// FIND, INSERT, ALLOCATE, DELETE and REMOVE form the container group.
						if ((new FixAStr(new string[]{"FIND", "INSERT", "ALLOCATE", "DELETE", "REMOVE"}).Contains(C_String_functions.M_Upper(X_Id))))
						{
							if (((((C_Type)((C_Expr)arg1.Obj).M_Type_expr().Obj).F_Kind) == ((int)C_Type.E_kind_type.CLASS) && (new FixAStr(new string[]{"DELETE", "REMOVE"}).Contains(C_String_functions.M_Upper(X_Id)))))
							{
								((C_Fun)((C_Compiler)M_comp(X_Parse).Obj.write).F_Current_fun.Obj.write).F_Is_deleting_obj = true;
							}
							// FIND, INSERT, ALLOCATE, DELETE and REMOVE take an array first; all
							// other two-argument built-ins take a plain value of kind 1, 4 or 6
							// first. In every case the second argument must be a non-array of kind
							// 1 or 6. FIND, INSERT and REMOVE then overwrite ok with their own
							// checks.
							ok = ((C_Expr)arg1.Obj).M_Is_array();
						}
						else
						{
							// For example SHIFTL(x, 3) with x a non-array of kind 1 gives true
							// here, and the tests that follow keep it true.
							ok = !(((C_Expr)arg1.Obj).M_Is_array()) && (new FixAInt(new Int32[] {1, 4, 6}).Contains(((C_Type)((C_Expr)arg1.Obj).M_Type_expr().Obj).F_Kind));
						}
						ok = ok && !(((C_Expr)arg2.Obj).M_Is_array());
						ok = ok && (new FixAInt(new Int32[] {1, 6}).Contains(((C_Type)((C_Expr)arg2.Obj).M_Type_expr().Obj).F_Kind));
						// Cached for the INSERT and REMOVE checks, which compare both kinds and,
						// for ENUM, the type objects themselves.
						type1 = ((C_Expr)arg1.Obj).M_Type_expr().Obj.Assign_hard(type1);
						type2 = ((C_Expr)arg2.Obj).M_Type_expr().Obj.Assign_hard(type2);
						switch (fun_index2)
						{
							case (0):
								{
									// FIND has two forms chosen by the first argument: an array
									// search or a substring search.
									if ((((C_Expr)arg1.Obj).M_Is_array()))
									{
										fun = ((C_Compiler)M_comp(X_Parse).Obj).F_SYSFUN_Find_item.Obj.Assign_hard(fun);
										// Replaces the earlier flag: the kinds must match, or arg2
										// must be of kind 1 or 6 while arg1 is of kind 2, 1 or 6.
										ok = ((((C_Type)((C_Expr)arg2.Obj).M_Type_expr().Obj).F_Kind) == (((C_Type)((C_Expr)arg1.Obj).M_Type_expr().Obj).F_Kind))
|| ((new FixAInt(new Int32[] {1, 6}).Contains(((C_Type)((C_Expr)arg2.Obj).M_Type_expr().Obj).F_Kind)) && (new FixAInt(new Int32[] {2, 1, 6}).Contains(((C_Type)((C_Expr)arg1.Obj).M_Type_expr().Obj).F_Kind)));
										// An ENUM element type passes only when both arguments
										// give the same type object, compared with ==.
										ok = ok && ((((C_Type)((C_Expr)arg1.Obj).M_Type_expr().Obj).F_Kind) != ((int)C_Type.E_kind_type.ENUM) || (((C_Expr)arg1.Obj).M_Type_expr() == ((C_Expr)arg2.Obj).M_Type_expr()));
										ok = ok && !(((C_Expr)arg2.Obj).M_Is_array());
									}
									else
									{
										fun = ((C_Compiler)M_comp(X_Parse).Obj).F_SYSFUN_Find_str.Obj.Assign_hard(fun);
										// Here both arguments must be non-array values of kind
										// STR; the group check, which failed because arg1 is not
										// an array, is replaced.
										ok = !(((C_Expr)arg1.Obj).M_Is_array()) && !(((C_Expr)arg2.Obj).M_Is_array()) && (((C_Type)((C_Expr)arg1.Obj).M_Type_expr().Obj).F_Kind) == ((int)C_Type.E_kind_type.STR) && (((C_Type)((C_Expr)arg2.Obj).M_Type_expr().Obj).F_Kind) == ((int)C_Type.E_kind_type.STR);
									}
									break;
								}
							case (1):
								{
									fun = ((C_Compiler)M_comp(X_Parse).Obj).F_SYSFUN_Insert.Obj.Assign_hard(fun);
									ok = ((C_Expr)arg1.Obj).M_Is_array();
									ok = ok && !(((C_Expr)arg2.Obj).M_Is_array());
									// INSERT and REMOVE use the same element rule as array FIND,
									// read from the cached types.
									ok = ok && ((((C_Type)type2.Obj).F_Kind) == (((C_Type)type1.Obj).F_Kind) || ((new FixAInt(new Int32[] {1, 6, 2}).Contains(((C_Type)type1.Obj).F_Kind)) && (new FixAInt(new Int32[] {1, 6}).Contains(((C_Type)type2.Obj).F_Kind))));
									ok = ok && ((((C_Type)type1.Obj).F_Kind) != ((int)C_Type.E_kind_type.ENUM) || (type1 == type2));
									break;
								}
							case (2):
								{
									fun = ((C_Compiler)M_comp(X_Parse).Obj).F_SYSFUN_Remove.Obj.Assign_hard(fun);
									ok = ((C_Expr)arg1.Obj).M_Is_array();
									ok = ok && !(((C_Expr)arg2.Obj).M_Is_array());
									ok = ok && ((((C_Type)type2.Obj).F_Kind) == (((C_Type)type1.Obj).F_Kind) || ((new FixAInt(new Int32[] {1, 6, 2}).Contains(((C_Type)type1.Obj).F_Kind)) && (new FixAInt(new Int32[] {1, 6}).Contains(((C_Type)type2.Obj).F_Kind))));
									ok = ok && ((((C_Type)type1.Obj).F_Kind) != ((int)C_Type.E_kind_type.ENUM) || (type1 == type2));
									break;
								}
							case (3):
								{
									// ALLOCATE, DELETE, HEX and the shift and rotate functions
									// keep the flag from the shared checks above.
									fun = ((C_Compiler)M_comp(X_Parse).Obj).F_SYSFUN_Allocate.Obj.Assign_hard(fun); break;
								}
							case (4):
								{
									fun = ((C_Compiler)M_comp(X_Parse).Obj).F_SYSFUN_Delete.Obj.Assign_hard(fun); break;
								}
							case (5):
								{
									fun = ((C_Compiler)M_comp(X_Parse).Obj).F_SYSFUN_StrHex16.Obj.Assign_hard(fun); break;
								}
							case (6):
								{
									fun = ((C_Compiler)M_comp(X_Parse).Obj).F_SYSFUN_Shl.Obj.Assign_hard(fun); break;
								}
							case (7):
								{
									fun = ((C_Compiler)M_comp(X_Parse).Obj).F_SYSFUN_Shr.Obj.Assign_hard(fun); break;
								}
							case (8):
								{
									fun = ((C_Compiler)M_comp(X_Parse).Obj).F_SYSFUN_Rol.Obj.Assign_hard(fun); break;
								}
							case (9):
								{
									fun = ((C_Compiler)M_comp(X_Parse).Obj).F_SYSFUN_Ror.Obj.Assign_hard(fun); break;
								}
						}
						// Same construction as the one-argument call, with both arguments as weak
						// items in order.
						call = (New()).Obj.Assign_hard(call);
						call.Ref_dec_hard();
						((C_Expr)call.Obj.write).F_Operation = (int)E_operation.FUN;
						((C_Expr)call.Obj.write).F_Fun_ = fun.Obj.Assign_weak(((C_Expr)call.Obj.write).F_Fun_);
						((C_Expr)call.Obj.write).F_At_line = ((C_Parser)X_Parse.Obj).F_Line;
						((C_Expr)call.Obj.write).F_At_pos = X_Pos;
						((C_Expr)call.Obj.write).F_Items_.Add_obj_weak(arg1);
						((C_Expr)call.Obj.write).F_Items_.Add_obj_weak(arg2);
						((C_Fun)((C_Compiler)M_comp(X_Parse).Obj).F_Current_fun.Obj).F_All_expr.Add_obj_hard(call);
					}
					else
					{
						// SWAP is matched separately because it takes three arguments.
						if ((((C_String_functions.M_Upper(X_Id))).Equals("SWAP") && ((C_Parser)X_Parse.Obj).M_Symbol("(")))
						{
							arg1 = M_Recognize(X_Parse).Obj.Assign_hard(arg1);
							((C_Fun)((C_Compiler)M_comp(X_Parse).Obj).F_Current_fun.Obj).F_All_expr.Add_obj_hard(arg1);
							((C_Parser)X_Parse.Obj).M_Wait(",");
							arg2 = M_Recognize(X_Parse).Obj.Assign_hard(arg2);
							((C_Fun)((C_Compiler)M_comp(X_Parse).Obj).F_Current_fun.Obj).F_All_expr.Add_obj_hard(arg2);
							((C_Parser)X_Parse.Obj).M_Wait(",");
							arg3 = M_Recognize(X_Parse).Obj.Assign_hard(arg3);
							((C_Fun)((C_Compiler)M_comp(X_Parse).Obj).F_Current_fun.Obj).F_All_expr.Add_obj_hard(arg3);
							((C_Parser)X_Parse.Obj).M_Wait(")");
							// Only the two index types are needed; arg1 is checked through
							// M_Is_array alone.
							type2 = ((C_Expr)arg2.Obj).M_Type_expr().Obj.Assign_hard(type2);
							type3 = ((C_Expr)arg3.Obj).M_Type_expr().Obj.Assign_hard(type3);
							// SWAP takes an array and two non-array indexes of kind 1 or 6, and the
							// Swap system function, as the dot form does.
							fun = ((C_Compiler)M_comp(X_Parse).Obj).F_SYSFUN_Swap.Obj.Assign_hard(fun);
							ok = ((C_Expr)arg1.Obj).M_Is_array();
							ok = ok && !(((C_Expr)arg2.Obj).M_Is_array());
							ok = ok && !(((C_Expr)arg3.Obj).M_Is_array());
							ok = ok && (new FixAInt(new Int32[] {1, 6}).Contains(((C_Type)type2.Obj).F_Kind));
							ok = ok && (new FixAInt(new Int32[] {1, 6}).Contains(((C_Type)type3.Obj).F_Kind));
							call = (New()).Obj.Assign_hard(call);
							call.Ref_dec_hard();
							((C_Expr)call.Obj.write).F_Operation = (int)E_operation.FUN;
							((C_Expr)call.Obj.write).F_Fun_ = fun.Obj.Assign_weak(((C_Expr)call.Obj.write).F_Fun_);
							((C_Expr)call.Obj.write).F_At_line = ((C_Parser)X_Parse.Obj).F_Line;
							((C_Expr)call.Obj.write).F_At_pos = X_Pos;
							((C_Expr)call.Obj.write).F_Items_.Add_obj_weak(arg1);
							((C_Expr)call.Obj.write).F_Items_.Add_obj_weak(arg2);
							((C_Expr)call.Obj.write).F_Items_.Add_obj_weak(arg3);
							((C_Fun)((C_Compiler)M_comp(X_Parse).Obj).F_Current_fun.Obj).F_All_expr.Add_obj_hard(call);
						}
					}
				}
				// As in the dot form, a function on a dynamic array refuses a fixed one.
				if ((!(AL4_system.Is_none(call)) && ok && !(((C_Var)((C_Fun)fun.Obj).F_Param[0].Obj).F_Is_fixed) && ((C_Expr)arg1.Obj).M_Is_fixed()))
				{
					((C_Parser)X_Parse.Obj).M_Err("Applying method intended for a dynamic array to the fixed array");
				}
				// A rejected call returns the none expression and rewinds the parser; arguments
				// already put into F_All_expr and any F_Is_deleting_obj flag set above are left as
				// they are.
				if ((!(AL4_system.Is_none(call)) && !(ok)))
				{
					call = (NoneObj_C_Expr.hard_link).Obj.Assign_hard(call);
					((C_Parser)X_Parse.Obj.write).F_Pos = saved_pos;
				}
				// A name from none of the lists, or a name not followed by "(", leaves call as
				// none, so the result is the none expression.
				result = call.Obj.Assign_hard(result);
				return result;
			}
			catch (System.OutOfMemoryException ex)
			{
				// Same out-of-memory handling as in M_system_const.
				AL4_system.Any_exception(ex);
				if (AL4_system.Recursion_counter > 1) throw; // recurse up
				return NoneObj_C_Expr.hard_link;
			}
			finally
			{
				// Releases every local; the caller keeps the call node through result.
				arg1.Ref_dec_hard();
				fun.Ref_dec_hard();
				call.Ref_dec_hard();
				arg2.Ref_dec_hard();
				type1.Ref_dec_hard();
				type2.Ref_dec_hard();
				arg3.Ref_dec_hard();
				type3.Ref_dec_hard();
			}
		}
		// FUNCTION  M_loop_variable_is_out($Parse,$V->$Success)
		/// It is possible to assign to the for-loop variable in the loop itself.
		/// It is not possible to assing to the for-loop variable out of the loop.
		public static bool M_loop_variable_is_out(Ref_obj X_Parse, Ref_obj X_V)
		{
			// Counts calls to this function.
			CNT_M_loop_variable_is_out = CNT_M_loop_variable_is_out + 1;
			// START OF VARIABLE DECLARATIONS:

			bool result = false;
			Ref_obj statement = C_Statement.NoneObj_C_Statement.hard_link;
			try
			{
				// The nesting count is read once before the loop.
				int[] count = new int[]{((C_Fun)((C_Compiler)M_comp(X_Parse).Obj).F_Current_fun.Obj).F_Nesting.Count};
				for (int index = 0; index < count[0]; index++)
				{
					// Walks the statements that enclose the current point, outermost first in list
					// order.
					statement = ((C_Fun)((C_Compiler)M_comp(X_Parse).Obj).F_Current_fun.Obj).F_Nesting[index].Obj.Assign_hard(statement);
					// As_obj views each statement as a C_For, with C_For's none object as the
					// fallback, and its F_Var is compared with X_V by reference.
					if ((X_V == ((C_For)AL4_system.As_obj(statement, C_For.NoneObj_C_For.hard_link).Obj).F_Var))
					{
						// X_V is the variable of an enclosing for, so false is returned, e.g.
						// nesting [if, for i] with X_V = i stops at index 1.
						return result;
					}
				}
				// No enclosing for uses X_V, and an empty nesting also ends here, so the answer is
				// true.
				result = true;
				return result;
			}
			finally
			{
				statement.Ref_dec_hard();
			}
		}
	}
}
