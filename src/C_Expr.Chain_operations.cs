/*
 * Parses and checks the postfix chain that follows a primary expression in the compiler: member
 * and function steps after ".", index and subrange steps in "[ ]", and the checks that go with
 * them (actual against formal parameters, choosing an overload, clone-or-dismiss use of
 * structures). M_Chain_operations drives the loop and hands each step to the static helpers,
 * replacing its running result with the expression each one returns. The methods share the parser
 * position and the compiler's current function (F_Left_side, F_Last_arg, F_All_expr, last
 * expression), plus the compiler's F_Current_array. Whenever a method changes one of these
 * temporarily, it restores the value in a finally block. Local Ref_obj variables start as None
 * hard links and are released with Ref_dec_hard in finally, so every exit path releases them.
 */
using System;
using System.Linq;
using AL4;

namespace AL4_project {
	public partial class C_Expr : AL4_object {
		/// <summary>
		/// Joins the first name of each parameter's type with ", ". For two parameters whose types
		/// are named A and B, the result is "A, B"; a function with no parameters gives "".
		/// </summary>
		public static string M_param_types(Ref_obj X_F) {
			CNT_M_param_types++;
			string result = "";
			Ref_obj param_obj = C_Var.NoneObj_C_Var.hard_link;
			try {
				int count = ((C_Fun)X_F.Obj).F_Param.Count;
				for (int idx = 0; idx < count; idx++) {
					param_obj = ((C_Fun)X_F.Obj).F_Param[idx].Obj.Assign_hard(param_obj);
					if (!result.Equals("")) {
						result += ", ";
					}
					result += ((C_Type)((C_Var)param_obj.Obj).F_Type_.Obj).F_Names[0];
				}
				return result;
			}
			catch (OutOfMemoryException ex) {
				// The exception is reported, then rethrown only when a recursion counter above 1
				// shows the call is nested. At the outer level the method returns an empty string
				// instead.
				AL4_system.Any_exception(ex);
				if (AL4_system.Recursion_counter > 1) throw;
				return "";
			}
			finally {
				param_obj.Ref_dec_hard();
			}
		}
		/// <summary>
		/// Always returns an empty string and ignores X_S, so any debug text appended through it
		/// adds nothing to a message.
		/// </summary>
		public static string M_debug(string X_S) {
			CNT_M_debug++;
			string result = "";
			return result;
		}
		/// <summary>
		/// Requires a STRUCTURE-typed expression either to be wrapped in a clone or to fall into
		/// one of the accepted forms. When the parser clones by default, X_E is rewritten in place
		/// into a system-function call whose single item is a copy of the original expression.
		/// Otherwise an error is reported unless one of the exemptions below applies.
		/// </summary>
		public static void M_Check_structure_clone_dismiss(Ref_obj X_E, Ref_obj X_Parse) {
			CNT_M_Check_structure_clone_dismiss++;
			Ref_obj clone_obj = NoneObj_C_Expr.hard_link;
			Ref_obj item_obj = NoneObj_C_Expr.hard_link;
			try {
				try {
					// Expressions of any other type kind need no check.
					if (((C_Type)((C_Expr)X_E.Obj).M_Type_expr().Obj).F_Kind != C_Type.E_kind_type.STRUCTURE) {
						return;
					}
					bool check_;
					if (((C_Expr)X_E.Obj).F_Operation == C_Expr.E_operation.SYSTEM_FUN) {
						// System function calls whose F_System_fun is 30 or 31 are exempt.
						check_ = !new FixAInt(new int[] { 30, 31 }).Contains(((C_Fun)((C_Expr)X_E.Obj).F_Fun_.Obj).F_System_fun);
					}
					else check_ = true;
					if (!check_) {
						return;
					}
					if (((C_Parser)X_Parse.Obj).F_Clone_by_default) {
						// The copy is owned by X_E and takes every field of X_E. Arguments, this,
						// type and function are copied as weak links and the variable as a hard
						// link, so the copy and X_E then refer to the same sub-expressions.
						clone_obj = New().Obj.Assign_hard(clone_obj);
						clone_obj.Obj.Owned_by(X_E);
						((C_Expr)clone_obj.Obj.write).F_Operation = ((C_Expr)X_E.Obj).F_Operation;
						((C_Expr)clone_obj.Obj.write).F_Sign = ((C_Expr)X_E.Obj).F_Sign;
						((C_Expr)clone_obj.Obj.write).F_Arg1_ = ((C_Expr)X_E.Obj).F_Arg1_.Obj.Assign_weak(((C_Expr)clone_obj.Obj.write).F_Arg1_);
						((C_Expr)clone_obj.Obj.write).F_Arg2_ = ((C_Expr)X_E.Obj).F_Arg2_.Obj.Assign_weak(((C_Expr)clone_obj.Obj.write).F_Arg2_);
						((C_Expr)clone_obj.Obj.write).F_Arg3_ = ((C_Expr)X_E.Obj).F_Arg3_.Obj.Assign_weak(((C_Expr)clone_obj.Obj.write).F_Arg3_);
						((C_Expr)clone_obj.Obj.write).F_This_ = ((C_Expr)X_E.Obj).F_This_.Obj.Assign_weak(((C_Expr)clone_obj.Obj.write).F_This_);
						((C_Expr)clone_obj.Obj.write).F_Type_obj_ = ((C_Expr)X_E.Obj).M_Type_expr().Obj.Assign_weak(((C_Expr)clone_obj.Obj.write).F_Type_obj_);
						((C_Expr)clone_obj.Obj.write).F_Var_arg = ((C_Expr)X_E.Obj).F_Var_arg.Obj.Assign_hard(((C_Expr)clone_obj.Obj.write).F_Var_arg);
						((C_Expr)clone_obj.Obj.write).F_Fun_ = ((C_Expr)X_E.Obj).F_Fun_.Obj.Assign_weak(((C_Expr)clone_obj.Obj.write).F_Fun_);
						// Items must be copied into the copy before X_E's item list is cleared
						// below; otherwise the original arguments would be lost.
						int count = ((C_Expr)X_E.Obj).F_Items_.Count;
						for (int idx = 0; idx < count; idx++) {
							item_obj = ((C_Expr)X_E.Obj).F_Items_[idx].Obj.Assign_hard(item_obj);
							((C_Expr)clone_obj.Obj.write).F_Items_.Add_obj_weak(item_obj);
						}
						((C_Expr)X_E.Obj.write).F_Operation = C_Expr.E_operation.SYSTEM_FUN;
						((C_Expr)X_E.Obj.write).F_Fun_ = ((C_Compiler)AL4_system.As_obj(((C_Parser)X_Parse.Obj).F_Compiler_, C_Compiler.NoneObj_C_Compiler.hard_link).Obj).F_SYSFUN_Clone.Obj.Assign_weak(((C_Expr)X_E.Obj.write).F_Fun_);
						((C_Expr)X_E.Obj.write).F_Type_obj_ = ((C_Expr)clone_obj.Obj).F_Type_obj_.Obj.Assign_weak(((C_Expr)X_E.Obj.write).F_Type_obj_);
						((C_Expr)X_E.Obj).F_Items_.Clear();
						((C_Expr)X_E.Obj.write).F_Items_.Add_obj_weak(clone_obj);
						return;
					}
					// Operation codes 2 and 3, object creation, and variables whose first name
					// starts with "_" all count as acceptable structure uses.
					if (new FixAInt(new int[] { 2, 3 }).Contains(((C_Expr)X_E.Obj).F_Operation)) {
						return;
					}
					if (((C_Expr)X_E.Obj).F_Operation == C_Expr.E_operation.NEW_OBJ) {
						return;
					}
					if (AL4_system.Single_symbol(((C_Var)((C_Expr)X_E.Obj).F_Var_arg.Obj).F_Names[0], 0).Equals("_")) {
						return;
					}
					((C_Parser)X_Parse.Obj).M_Err("Using STRUCTURE without .Clone or .Dismiss" + M_debug(" [2] operation=" + Names_E_operation[((C_Expr)X_E.Obj).F_Operation] + " var=" + ((C_Var)((C_Expr)X_E.Obj).F_Var_arg.Obj).M_Whole_name()));
				}
				catch (OutOfMemoryException ex) {
					AL4_system.Any_exception(ex);
					if (AL4_system.Recursion_counter > 1) throw;
					return;
				}
			}
			finally {
				clone_obj.Ref_dec_hard();
				item_obj.Ref_dec_hard();
			}
		}
		/// <summary>
		/// Checks each actual argument against the formal parameter at the same index. X_Pos holds
		/// one source position per argument, and both X_Pos and the function's F_Param must have at
		/// least as many entries as F_Items_.
		/// </summary>
		public static void M_check_actual_parameters(Ref_obj X_Op, Ref_obj X_Parse, DynAInt X_Pos) {
			CNT_M_check_actual_parameters++;
			Ref_obj item_obj = NoneObj_C_Expr.hard_link;
			Ref_obj param_obj = C_Var.NoneObj_C_Var.hard_link;
			Ref_obj formal_obj = NoneObj_C_Expr.hard_link;
			try {
				// When the function has overloads, F_Fun_ is first rebound to the first matching
				// overload, so F_Param below refers to the chosen function.
				if (((C_Fun)((C_Expr)X_Op.Obj).F_Fun_.Obj).F_Overloaded_.Count > 0) {
					M_find_matching_overloaded(X_Op, X_Parse);
				}
				int count = ((C_Expr)X_Op.Obj).F_Items_.Count;
				for (int idx = 0; idx < count; idx++) {
					item_obj = ((C_Expr)X_Op.Obj).F_Items_[idx].Obj.Assign_hard(item_obj);
					int p_pos_ = ((C_Parser)X_Parse.Obj).F_Pos;
					// The parser position is moved to the argument's position so that errors point
					// at that argument. The finally block puts the position back even if a check
					// throws.
					try {
						((C_Parser)X_Parse.Obj.write).F_Pos = X_Pos[idx];
						param_obj = ((C_Fun)((C_Expr)X_Op.Obj).F_Fun_.Obj).F_Param[idx].Obj.Assign_hard(param_obj);
						// A temporary VAR expression wraps the formal parameter, so it can be
						// checked like the left side of an assignment with the actual as the
						// value.
						formal_obj = New().Obj.Assign_hard(formal_obj);
						formal_obj.Ref_dec_hard();
						((C_Expr)formal_obj.Obj.write).F_Operation = C_Expr.E_operation.VAR;
						((C_Expr)formal_obj.Obj.write).F_Var_arg = param_obj.Obj.Assign_hard(((C_Expr)formal_obj.Obj.write).F_Var_arg);
						((C_Fun)((C_Compiler)M_comp(X_Parse).Obj).F_Current_fun.Obj).M_Assign_check_compat(formal_obj, item_obj);
						// An array must be passed for an array parameter and a scalar for a scalar
						// one.
						if (((C_Expr)item_obj.Obj).M_Is_array() != ((C_Var)param_obj.Obj).F_Is_array) {
							((C_Parser)X_Parse.Obj).M_Err("Array is not compatible with scalar: " + ((C_Parser)X_Parse.Obj).M_Next20());
						}
						// A fixed-size actual array may not be passed to a parameter that is a
						// dynamic array.
						if (((C_Var)param_obj.Obj).F_Is_array && !((C_Var)param_obj.Obj).F_Is_fixed && ((C_Expr)item_obj.Obj).M_Is_fixed()) {
							((C_Parser)X_Parse.Obj).M_Err("Passing fixed array as a dynamic array: " + ((C_Parser)X_Parse.Obj).M_Next20());
						}
					}
					finally {
						((C_Parser)X_Parse.Obj.write).F_Pos = p_pos_;
					}
				}
			}
			finally {
				item_obj.Ref_dec_hard();
				param_obj.Ref_dec_hard();
				formal_obj.Ref_dec_hard();
			}
		}
		/// <summary>
		/// Tries the overloads of X_Op's function in list order and picks the first whose
		/// parameters all accept the actual at the same index. For example, with overloads f(int)
		/// then f(str) and one str argument, the first fails at index 0 and the second is chosen.
		/// The chosen function is stored in X_Op.F_Fun_ and returned. If none matches, an error is
		/// reported and a None function link is returned.
		/// </summary>
		public static Ref_obj M_find_matching_overloaded(Ref_obj X_Op, Ref_obj X_Parse) {
			CNT_M_find_matching_overloaded++;
			Ref_obj result_obj = C_Fun.NoneObj_C_Fun.hard_link;
			Ref_obj fun_obj = C_Fun.NoneObj_C_Fun.hard_link;
			Ref_obj param_obj = C_Var.NoneObj_C_Var.hard_link;
			Ref_obj formal_obj = NoneObj_C_Expr.hard_link;
			try {
				int count = ((C_Fun)((C_Expr)X_Op.Obj).F_Fun_.Obj).F_Overloaded_.Count;
				for (int idx = 0; idx < count; idx++) {
					fun_obj = ((C_Fun)((C_Expr)X_Op.Obj).F_Fun_.Obj).F_Overloaded_[idx].Obj.Assign_hard(fun_obj);
					bool matches_ = true;
					int param_count = ((C_Fun)fun_obj.Obj).F_Param.Count;
					// The candidate's own parameter count drives this loop. Actuals beyond that
					// count are not examined here.
					for (int p_idx = 0; p_idx < param_count; p_idx++) {
						param_obj = ((C_Fun)fun_obj.Obj).F_Param[p_idx].Obj.Assign_hard(param_obj);
						formal_obj = New().Obj.Assign_hard(formal_obj);
						formal_obj.Ref_dec_hard();
						((C_Expr)formal_obj.Obj.write).F_Operation = C_Expr.E_operation.VAR;
						((C_Expr)formal_obj.Obj.write).F_Var_arg = param_obj.Obj.Assign_hard(((C_Expr)formal_obj.Obj.write).F_Var_arg);
						// The first incompatible parameter rejects the candidate and moves on to
						// the next overload.
						if (!((C_Fun)fun_obj.Obj).M_Check_compat(formal_obj, ((C_Expr)X_Op.Obj).F_Items_[p_idx])) {
							matches_ = false;
							break;
						}
					}
					if (matches_) {
						((C_Expr)X_Op.Obj.write).F_Fun_ = fun_obj.Obj.Assign_weak(((C_Expr)X_Op.Obj.write).F_Fun_);
						result_obj = fun_obj.Obj.Assign_hard(result_obj);
						return result_obj;
					}
				}
				((C_Parser)X_Parse.Obj).M_Err("There are no compatible overloaded types for such actualparameters passed for the function: " + ((C_Fun)((C_Expr)X_Op.Obj).F_Fun_.Obj).F_Names[0]);
				return result_obj;
			}
			finally {
				fun_obj.Ref_dec_hard();
				param_obj.Ref_dec_hard();
				formal_obj.Ref_dec_hard();
			}
		}
		/// <summary>
		/// Looks up X_Name among the items of the enum type passed as X_E. A hit is wrapped in a
		/// new CONST expression over the item; a miss returns a None expression.
		/// </summary>
		public static Ref_obj M_search_enum_item(string X_Name, Ref_obj X_E) {
			CNT_M_search_enum_item++;
			Ref_obj result_obj = NoneObj_C_Expr.hard_link;
			Ref_obj item_obj = C_Var.NoneObj_C_Var.hard_link;
			try {
				item_obj = ((C_Type)X_E.Obj).M_Search_enum_item(X_Name).Obj.Assign_hard(item_obj);
				if (!AL4_system.Is_none(item_obj)) {
					result_obj = New().Obj.Assign_hard(result_obj);
					result_obj.Ref_dec_hard();
					((C_Expr)result_obj.Obj.write).F_Operation = C_Expr.E_operation.CONST;
					((C_Expr)result_obj.Obj.write).F_Var_arg = item_obj.Obj.Assign_hard(((C_Expr)result_obj.Obj.write).F_Var_arg);
				}
				return result_obj;
			}
			finally {
				item_obj.Ref_dec_hard();
			}
		}
		/// <summary>
		/// Starting from this expression, repeatedly reads "." or "[" steps until another
		/// character, a lone "." at the end of the line, or an error ends the chain. Each step
		/// replaces the running result. Every new expression is added to the current function's
		/// F_All_expr, and the latest one is recorded as its last expression.
		/// </summary>
		public virtual Ref_obj M_Chain_operations(Ref_obj X_Parse, bool X_Br) {
			CNT_M_Chain_operations++;
			// The depth check throws before the counter is incremented and outside the try, so the
			// finally decrement only ever pairs with an increment.
			if (AL4_system.Recursion_counter > 128) throw new TooDeepRecursionException();
			AL4_system.Recursion_counter++;
			Ref_obj result_obj = NoneObj_C_Expr.hard_link;
			bool br_ = false;
			int p_pos_chain = 0;
			Ref_obj last_dest_obj = NoneObj_C_Expr.hard_link;
			Ref_obj indexed_obj = NoneObj_C_Expr.hard_link;
			bool scalar_ = false;
			bool i_fin_ = false;
			try {
				result_obj = hard_link.Obj.Assign_hard(result_obj);
				// Registering the start expression needs a current function. The steps below use
				// F_Current_fun without this test.
				if (!AL4_system.Is_none(((C_Compiler)M_comp(X_Parse).Obj).F_Current_fun)) {
					((C_Fun)((C_Compiler)M_comp(X_Parse).Obj).F_Current_fun.Obj).M_Set_last_expr(result_obj);
					((C_Fun)((C_Compiler)M_comp(X_Parse).Obj.write).F_Current_fun.Obj.write).F_All_expr.Add_obj_hard(result_obj);
				}
				// br_ records whether brackets have already been applied to the current value. It
				// is passed in by the caller or set by an ARRAY operation, so an array value
				// without it is expected to be followed by "[".
				br_ = X_Br || F_Operation == C_Expr.E_operation.ARRAY;
				int p_start = ((C_Parser)X_Parse.Obj).F_Pos;
				int p_last = ((C_Parser)X_Parse.Obj).M_Last();
				bool chain_end_ = false;
				// The loop counter is not a parser position; it only bounds the number of chain
				// steps by the length of the remaining text.
				for (p_pos_chain = p_start; p_pos_chain <= p_last; p_pos_chain++) {
					((C_Parser)X_Parse.Obj).M_Skip_sp();
					if (!br_ && ((C_Expr)result_obj.Obj).M_Is_array() && !((C_Parser)X_Parse.Obj).M_Next_char().Equals("[") && !((C_Parser)X_Parse.Obj).F_Allow_omit_array_brackets) {
						((C_Parser)X_Parse.Obj).M_Wait("[");
					}
					switch (((C_Parser)X_Parse.Obj).M_Next_char()) {
					case ".":
						// A ".." marks the current result as the last destination before the
						// member step is parsed.
						if (((C_Parser)X_Parse.Obj).M_Symbol("..")) {
							((C_Fun)((C_Compiler)M_comp(X_Parse).Obj).F_Current_fun.Obj).M_Set_last_dest(result_obj, true);
						}
						// Peeks at a single "." followed by the end of the line, which ends the
						// chain. The position is restored, so that dot is left for the caller.
						int p_pos_ = ((C_Parser)X_Parse.Obj).F_Pos;
						try {
							if (((C_Parser)X_Parse.Obj).M_Symbol(".") && ((C_Parser)X_Parse.Obj).M_End_of_line()) {
								chain_end_ = true;
							}
						}
						finally {
							((C_Parser)X_Parse.Obj.write).F_Pos = p_pos_;
						}
						if (chain_end_) {
							break;
						}
						// The next step depends on the operation code of the result so far. Codes
						// not listed here consume nothing and leave the result unchanged.
						switch (((C_Expr)result_obj.Obj).F_Operation) {
						case 2:
						case 3:
						case 4:
						case 5:
						case 6:
						case 7:
						case 8:
						case 10:
						case 13:
						case 14:
						case 15:
							// A field or method step is followed by the trapping-scalar wrapper.
							// The chain then continues from that wrapper, and it becomes the last
							// destination.
							result_obj = M_chain_field_or_fun(result_obj, X_Parse).Obj.Assign_hard(result_obj);
							((C_Fun)((C_Compiler)M_comp(X_Parse).Obj).F_Current_fun.Obj).F_All_expr.Add_obj_hard(result_obj);
							last_dest_obj = M_may_be_trapping_scalar(result_obj, X_Parse).Obj.Assign_hard(last_dest_obj);
							((C_Fun)((C_Compiler)M_comp(X_Parse).Obj).F_Current_fun.Obj).F_All_expr.Add_obj_hard(last_dest_obj);
							result_obj = last_dest_obj.Obj.Assign_hard(result_obj);
							((C_Fun)((C_Compiler)M_comp(X_Parse).Obj).F_Current_fun.Obj).M_Set_last_expr(result_obj);
							break;
						case 1:
						case 11:
							result_obj = M_chain_fun_of_val(result_obj, X_Parse).Obj.Assign_hard(result_obj);
							((C_Fun)((C_Compiler)M_comp(X_Parse).Obj).F_Current_fun.Obj).F_All_expr.Add_obj_hard(result_obj);
							((C_Fun)((C_Compiler)M_comp(X_Parse).Obj).F_Current_fun.Obj).M_Set_last_expr(result_obj);
							break;
						// Codes 0 and 9 cannot be continued, so an error is reported and the chain
						// ends.
						case 0:
						case 9:
							((C_Parser)X_Parse.Obj).M_Err("Internal error - can not continue chain: " + ((C_Parser)X_Parse.Obj).M_Next20());
							chain_end_ = true;
							break;
						case 12:
							// Code 12 continues the chain from this expression's own first
							// argument, not from the running result.
							result_obj = ((C_Expr)F_Arg1_.Obj).M_Chain_operations(X_Parse, false).Obj.Assign_hard(result_obj);
							((C_Fun)((C_Compiler)M_comp(X_Parse).Obj).F_Current_fun.Obj).F_All_expr.Add_obj_hard(result_obj);
							break;
						}
						// After a member step, any array the step returns needs its own brackets
						// again.
						br_ = false;
						break;
					case "[":
						// Index text is parsed as a value, not as an assignment target. The
						// caller's left-side flag is restored in finally.
						bool p_left_ = ((C_Fun)((C_Compiler)M_comp(X_Parse).Obj).F_Current_fun.Obj).F_Left_side;
						try {
							((C_Fun)((C_Compiler)M_comp(X_Parse).Obj.write).F_Current_fun.Obj.write).F_Left_side = false;
							indexed_obj = result_obj.Obj.Assign_hard(indexed_obj);
							scalar_ = !((C_Expr)indexed_obj.Obj).M_Is_array();
							// Strings count as indexable even though they are not arrays.
							scalar_ = scalar_ && ((C_Type)((C_Expr)indexed_obj.Obj).M_Type_expr().Obj).F_Kind != C_Type.E_kind_type.STR;
							if (scalar_) {
								((C_Parser)X_Parse.Obj).M_Err("Indexing can not be applied for scalar: " + ((C_Parser)X_Parse.Obj).M_Next20());
							}
							((C_Parser)X_Parse.Obj).M_Skip_char();
							// Empty brackets "[]" build no index expression; they are only valid
							// on an array.
							if (((C_Parser)X_Parse.Obj).M_Symbol("]")) {
								i_fin_ = true;
							}
							else {
								result_obj = M_chain_index(result_obj, X_Parse).Obj.Assign_hard(result_obj);
								((C_Fun)((C_Compiler)M_comp(X_Parse).Obj).F_Current_fun.Obj).F_All_expr.Add_obj_hard(result_obj);
								((C_Fun)((C_Compiler)M_comp(X_Parse).Obj).F_Current_fun.Obj).M_Set_last_expr(result_obj);
								// A real index is built by M_chain_index, which also consumes the
								// "]". It is then wrapped by the trapping-array step.
								result_obj = M_may_be_trapping_array(result_obj, X_Parse).Obj.Assign_hard(result_obj);
								((C_Fun)((C_Compiler)M_comp(X_Parse).Obj).F_Current_fun.Obj).F_All_expr.Add_obj_hard(result_obj);
							}
							if (i_fin_ && !((C_Expr)indexed_obj.Obj).M_Is_array()) {
								((C_Parser)X_Parse.Obj).M_Err("Operation [] is not applicable for a scalar");
							}
						}
						finally {
							((C_Fun)((C_Compiler)M_comp(X_Parse).Obj.write).F_Current_fun.Obj.write).F_Left_side = p_left_;
						}
						br_ = true;
						break;
					default:
						// Reaching any other character ends the chain. An array still lacking its
						// brackets is an error unless the parser allows them to be omitted.
						if (((C_Expr)result_obj.Obj).M_Is_array() && !br_ && !((C_Parser)X_Parse.Obj).F_Allow_omit_array_brackets) {
							((C_Parser)X_Parse.Obj).M_Err("Waiting for '[': " + ((C_Parser)X_Parse.Obj).M_Next20());
						}
						chain_end_ = true;
						break;
					}
					if (chain_end_) {
						break;
					}
				}
				// For a field access, the object whose field was taken is stored as the current
				// function's last argument.
				if (((C_Expr)result_obj.Obj).F_Operation == C_Expr.E_operation.FIELD) {
					((C_Fun)((C_Compiler)M_comp(X_Parse).Obj.write).F_Current_fun.Obj.write).F_Last_arg = ((C_Expr)result_obj.Obj).F_Arg1_.Obj.Assign_hard(((C_Fun)((C_Compiler)M_comp(X_Parse).Obj.write).F_Current_fun.Obj.write).F_Last_arg);
				}
				return result_obj;
			}
			catch (OutOfMemoryException ex) {
				// Both handlers rethrow inside nested calls and return a None expression at the
				// outer level.
				AL4_system.Any_exception(ex);
				if (AL4_system.Recursion_counter > 1) throw;
				return NoneObj_C_Expr.hard_link;
			}
			catch (TooDeepRecursionException ex) {
				AL4_system.Any_exception(ex);
				if (AL4_system.Recursion_counter > 1) throw;
				return NoneObj_C_Expr.hard_link;
			}
			finally {
				AL4_system.Recursion_counter--;
				last_dest_obj.Ref_dec_hard();
				indexed_obj.Ref_dec_hard();
			}
		}
		/// <summary>
		/// Parses one index after "[" has been skipped, and an optional "TO" upper bound, into an
		/// INDEX expression. The closing "]" is demanded only after the compiler and function state
		/// has been restored. For "a[i TO j]" the result has Arg1 a, Arg2 i and Arg3 j.
		/// </summary>
		public static Ref_obj M_chain_index(Ref_obj X_E, Ref_obj X_Parse) {
			CNT_M_chain_index++;
			Ref_obj result_obj = NoneObj_C_Expr.hard_link;
			int pos_ = 0;
			Ref_obj expr_obj = NoneObj_C_Expr.hard_link;
			bool ok_ = false;
			try {
				// While the index is parsed, the compiler's current array is X_E. The previous
				// value is put back in the finally below.
				Ref_obj store_array = ((C_Compiler)M_comp(X_Parse).Obj).F_Current_array;
				try {
					((C_Compiler)M_comp(X_Parse).Obj.write).F_Current_array = X_E.Obj.Assign_hard(((C_Compiler)M_comp(X_Parse).Obj.write).F_Current_array);
					bool store_left = ((C_Fun)((C_Compiler)M_comp(X_Parse).Obj).F_Current_fun.Obj).F_Left_side;
					try {
						((C_Fun)((C_Compiler)M_comp(X_Parse).Obj.write).F_Current_fun.Obj.write).F_Left_side = false;
						// The position where the index starts becomes the INDEX expression's
						// F_At_pos.
						pos_ = ((C_Parser)X_Parse.Obj).F_Pos;
						// For arrays whose size type is an enum, the index must have a type with
						// the same two names and the same base object as that enum.
						if (((C_Type)((C_Var)((C_Expr)X_E.Obj).F_Var_arg.Obj).F_Size_type_.Obj).F_Kind == C_Type.E_kind_type.ENUM) {
							expr_obj = M_Recognize(X_Parse).Obj.Assign_hard(expr_obj);
							((C_Fun)((C_Compiler)M_comp(X_Parse).Obj).F_Current_fun.Obj).F_All_expr.Add_obj_hard(expr_obj);
							if (((C_Type)((C_Var)((C_Expr)X_E.Obj).F_Var_arg.Obj).F_Size_type_.Obj).F_Kind == C_Type.E_kind_type.ENUM) {
								ok_ = ((C_Type)((C_Expr)expr_obj.Obj).M_Type_expr().Obj).F_Names[0].Equals(((C_Type)((C_Var)((C_Expr)X_E.Obj).F_Var_arg.Obj).F_Size_type_.Obj).F_Names[0]) && ((C_Type)((C_Expr)expr_obj.Obj).M_Type_expr().Obj).F_Names[1].Equals(((C_Type)((C_Var)((C_Expr)X_E.Obj).F_Var_arg.Obj).F_Size_type_.Obj).F_Names[1]) && ReferenceEquals(((C_Type)((C_Expr)expr_obj.Obj).M_Type_expr().Obj).F_Base_, ((C_Type)((C_Var)((C_Expr)X_E.Obj).F_Var_arg.Obj).F_Size_type_.Obj).F_Base_);
							}
							else {
								ok_ = ReferenceEquals(((C_Expr)expr_obj.Obj).M_Type_expr(), ((C_Var)((C_Expr)X_E.Obj).F_Var_arg.Obj).F_Size_type_);
							}
							// An index that fails the type test is still accepted when it is a
							// call to the compiler's index system function.
							if (!ok_ && (((C_Expr)expr_obj.Obj).F_Operation != C_Expr.E_operation.FUN || !ReferenceEquals(((C_Expr)expr_obj.Obj).F_Fun_, ((C_Compiler)M_comp(X_Parse).Obj).F_SYSFUN_Index))) {
								((C_Parser)X_Parse.Obj).M_Err("Invalid index type: " + ((C_Type)((C_Expr)expr_obj.Obj).M_Type_expr().Obj).M_Whole_name() + "(required: " + ((C_Type)((C_Var)((C_Expr)X_E.Obj).F_Var_arg.Obj).F_Size_type_.Obj).M_Whole_name() + ")");
							}
						}
						else {
							// Indexes for arrays without an enum size type are parsed with the
							// typed recognizer, using argument 1.
							expr_obj = M_Recognize_typed(X_Parse, 1).Obj.Assign_hard(expr_obj);
							((C_Fun)((C_Compiler)M_comp(X_Parse).Obj).F_Current_fun.Obj).F_All_expr.Add_obj_hard(expr_obj);
						}
						result_obj = New().Obj.Assign_hard(result_obj);
						result_obj.Ref_dec_hard();
						((C_Expr)result_obj.Obj.write).F_Operation = C_Expr.E_operation.INDEX;
						((C_Expr)result_obj.Obj.write).F_Arg1_ = X_E.Obj.Assign_weak(((C_Expr)result_obj.Obj.write).F_Arg1_);
						((C_Expr)result_obj.Obj.write).F_Arg2_ = expr_obj.Obj.Assign_weak(((C_Expr)result_obj.Obj.write).F_Arg2_);
						((C_Expr)result_obj.Obj.write).F_At_line = ((C_Parser)X_Parse.Obj).F_Line;
						((C_Expr)result_obj.Obj.write).F_At_pos = pos_;
						// A subrange is allowed only on arrays and strings. Its upper bound is
						// stored as Arg3 and added to F_All_expr like the other parsed
						// sub-expressions.
						if (((C_Parser)X_Parse.Obj).M_Symbol("TO")) {
							if (((C_Expr)X_E.Obj).M_Is_array() || ((C_Type)((C_Expr)X_E.Obj).M_Type_expr().Obj).F_Kind == C_Type.E_kind_type.STR) {
							}
							else {
								((C_Parser)X_Parse.Obj).M_Err("Subrange is not applicable: " + ((C_Parser)X_Parse.Obj).M_Next20());
							}
							((C_Expr)result_obj.Obj.write).F_Arg3_ = M_Recognize_typed(X_Parse, 1).Obj.Assign_weak(((C_Expr)result_obj.Obj.write).F_Arg3_);
							((C_Fun)((C_Compiler)M_comp(X_Parse).Obj).F_Current_fun.Obj).F_All_expr.Add_obj_hard(((C_Expr)result_obj.Obj).F_Arg3_);
						}
					}
					finally {
						((C_Fun)((C_Compiler)M_comp(X_Parse).Obj.write).F_Current_fun.Obj.write).F_Left_side = store_left;
					}
				}
				finally {
					((C_Compiler)M_comp(X_Parse).Obj.write).F_Current_array = store_array.Obj.Assign_hard(((C_Compiler)M_comp(X_Parse).Obj).F_Current_array);
				}
				((C_Parser)X_Parse.Obj).M_Wait("]");
				return result_obj;
			}
			catch (OutOfMemoryException ex) {
				AL4_system.Any_exception(ex);
				if (AL4_system.Recursion_counter > 1) throw;
				return NoneObj_C_Expr.hard_link;
			}
			finally {
				expr_obj.Ref_dec_hard();
			}
		}
	}
}
