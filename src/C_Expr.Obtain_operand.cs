/*
 * Builds and inspects expression nodes while source is parsed. M_Obtain_operand reads one operand:
 * either a '.field' taken from the current function's last argument, or one parsed within the
 * current class. The result passes through M_may_be_trapping_scalar, which for a debugging or test
 * build may swap a read of a TRAP variable for a call to its trap-read function, handing indexed
 * reads to M_may_be_trapping_array. M_apply_S wraps an expression in a Str call so it yields text.
 * The constness checks and M_calculate_type recurse through the tree and share
 * AL4_system.Recursion_counter as a depth limit.
 */
using AL4;
namespace AL4_project {
	public partial class C_Expr: AL4_object {
		/// <summary>
		/// Returns X_E wrapped in a FUN node calling a Str converter, or X_E itself when no
		/// converter is found. Candidates are tried in order: the expression's own type, the
		/// current class with a parameter-kind check, a compiler built-in chosen by kind, then any
		/// Str the current class can find.
		/// </summary>
		public static Ref_obj M_apply_S(Ref_obj X_E, Ref_obj X_Parse) {
			// Counts calls; the empty body only runs if the counter wraps around to zero.
			if ((CNT_M_apply_S = (CNT_M_apply_S + 1)) == 0) {
			}
			Ref_obj R_Result = NoneObj_C_Expr.hard_link;
			Ref_obj L_SYSFUN_ = NoneObj_C_Expr.hard_link;
			Ref_obj L_SYSFUN__D2_obj = C_Fun.NoneObj_C_Fun.hard_link;
			try {
				// The previous F_Suppress_err is kept so the inner finally can restore it, even on
				// the early returns. Failed Str lookups below then report no errors.
				bool L_Err = ((C_Compiler)(M_comp(X_Parse).Obj)).F_Suppress_err;
				try {
					((C_Compiler)(M_comp(X_Parse).Obj.write)).F_Suppress_err=true;
					// A call of a function without a result has no value to convert: it is left
					// as it is, for the concatenation check to refuse.
					if (AL4_system.Is_none(((C_Expr)(X_E.Obj)).M_Type_expr())) return X_E;
					// A class type is searched for its own Str, first with argument 6 and then
					// with 12.
					if (((C_Type)(((C_Expr)(X_E.Obj)).M_Type_expr().Obj)).F_Kind == C_Type.E_kind_type.CLASS) {
						L_SYSFUN__D2_obj = ((C_Type)(((C_Expr)(X_E.Obj)).M_Type_expr().Obj)).M_Search_fun("Str", 6, true).Obj.Assign_hard(L_SYSFUN__D2_obj);
						if (AL4_system.Is_none(L_SYSFUN__D2_obj)) {
							L_SYSFUN__D2_obj = ((C_Type)(((C_Expr)(X_E.Obj)).M_Type_expr().Obj)).M_Search_fun("Str", 12, true).Obj.Assign_hard(L_SYSFUN__D2_obj);
						}
					}
					else if (((C_Type)(((C_Expr)(X_E.Obj)).M_Type_expr().Obj)).F_Kind == C_Type.E_kind_type.STRUCTURE) {
						// For a structure, the first search goes to the type in F_In_class_ with
						// argument 5. Only then is the structure type itself searched with 12.
						L_SYSFUN__D2_obj = ((C_Type)(((C_Type)(((C_Expr)(X_E.Obj)).M_Type_expr().Obj)).F_In_class_.Obj)).M_Search_fun("Str", 5, true).Obj.Assign_hard(L_SYSFUN__D2_obj);
						if (AL4_system.Is_none(L_SYSFUN__D2_obj)) {
							L_SYSFUN__D2_obj = ((C_Type)(((C_Expr)(X_E.Obj)).M_Type_expr().Obj)).M_Search_fun("Str", 12, true).Obj.Assign_hard(L_SYSFUN__D2_obj);
						}
					}
					// A Str found in the current class is kept only if its first parameter has the
					// same kind as the expression. For example, one taking an INT parameter is
					// dropped for a BYTE expression.
					if (AL4_system.Is_none(L_SYSFUN__D2_obj)) {
						L_SYSFUN__D2_obj = ((C_Type)(((C_Compiler)(M_comp(X_Parse).Obj)).F_Current_class.Obj)).M_Search_fun("Str", 12, true).Obj.Assign_hard(L_SYSFUN__D2_obj);
						if (!(((C_Type)(((C_Var)(((C_Fun)(L_SYSFUN__D2_obj.Obj)).F_Param[0].Obj)).F_Type_.Obj)).F_Kind == ((C_Type)(((C_Expr)(X_E.Obj)).M_Type_expr().Obj)).F_Kind)) {
							L_SYSFUN__D2_obj = C_Fun.NoneObj_C_Fun.hard_link.Obj.Assign_hard(L_SYSFUN__D2_obj);
						}
					}
					if (AL4_system.Is_none(L_SYSFUN__D2_obj)) {
						// Falls back to a compiler built-in picked by kind number. Kinds 1, 4 and
						// 6 share F_SYSFUN_Str. Kinds 3, 5 and 7 get nothing here and fall through
						// to the last search.
						switch (((C_Type)(((C_Expr)(X_E.Obj)).M_Type_expr().Obj)).F_Kind) {
						case 1:
						case 6:
							L_SYSFUN__D2_obj = ((C_Compiler)(M_comp(X_Parse).Obj)).F_SYSFUN_Str.Obj.Assign_hard(L_SYSFUN__D2_obj);
							break;
						case 2:
							L_SYSFUN__D2_obj = ((C_Compiler)(M_comp(X_Parse).Obj)).F_SYSFUN_RealStr.Obj.Assign_hard(L_SYSFUN__D2_obj);
							break;
						case 0:
							L_SYSFUN__D2_obj = ((C_Compiler)(M_comp(X_Parse).Obj)).F_SYSFUN_BoolStr.Obj.Assign_hard(L_SYSFUN__D2_obj);
							break;
						case 4:
							L_SYSFUN__D2_obj = ((C_Compiler)(M_comp(X_Parse).Obj)).F_SYSFUN_Str.Obj.Assign_hard(L_SYSFUN__D2_obj);
							break;
						case 3:
							break;
						case 5:
							break;
						case 7:
							break;
						}
					}
					if (AL4_system.Is_none(L_SYSFUN__D2_obj)) {
						L_SYSFUN__D2_obj = ((C_Type)(((C_Compiler)(M_comp(X_Parse).Obj)).F_Current_class.Obj)).M_Find_fun("Str", true).Obj.Assign_hard(L_SYSFUN__D2_obj);
					}
					// With no converter at all, the expression is handed back unconverted.
					if (AL4_system.Is_none(L_SYSFUN__D2_obj)) {
						R_Result = X_E.Obj.Assign_hard(R_Result);
						return R_Result;
					}
					{
						// Builds the call node. Its F_Fun_ and its single argument are weak links.
						// The node's only hard link from outside this method is the one added to
						// the current function's F_All_expr.
						L_SYSFUN_ = New().Obj.Assign_hard(L_SYSFUN_);
						L_SYSFUN_.Ref_dec_hard();
					}
					((C_Expr)(L_SYSFUN_.Obj.write)).F_Operation = C_Expr.E_operation.FUN;
					/*weak:*/ ((C_Expr)(L_SYSFUN_.Obj.write)).F_Fun_ = L_SYSFUN__D2_obj.Obj.Assign_weak(((C_Expr)(L_SYSFUN_.Obj.write)).F_Fun_);
					/*weak:*/ ((C_Expr)(L_SYSFUN_.Obj.write)).F_Items_.Add_obj_weak(X_E);
					((C_Fun)(((C_Compiler)(M_comp(X_Parse).Obj)).F_Current_fun.Obj)).F_All_expr.Add_obj_hard(L_SYSFUN_);
					R_Result = L_SYSFUN_.Obj.Assign_hard(R_Result);
				} finally {
					((C_Compiler)(M_comp(X_Parse).Obj.write)).F_Suppress_err=L_Err;
				}
				return R_Result;
			}
			catch (System.OutOfMemoryException L_Exc) {
				// An out-of-memory error is reported through Any_exception. It is rethrown when
				// Recursion_counter is above 1, and otherwise turns into the none expression.
				AL4.AL4_system.Any_exception(L_Exc);
				if (AL4.AL4_system.Recursion_counter > 1) throw;
				return NoneObj_C_Expr.hard_link;
			}
			finally {
				// Releases the locals' hard links on every exit path, including the early returns.
				L_SYSFUN__D2_obj.Ref_dec_hard();
				L_SYSFUN_.Ref_dec_hard();
			}
		}
		/// <summary>
		/// Decides whether the node can be treated as constant: a set F_Is_const flag answers at
		/// once, otherwise the answer depends on the operation number. Any operation number not
		/// listed leaves the result false.
		/// </summary>
		public virtual bool M_Is_constant_expr() {
			if ((CNT_M_Is_constant_expr = (CNT_M_Is_constant_expr + 1)) == 0) {
			}
			// Depth guard. The call that would pass 128 throws before its own try. Each enclosing
			// frame whose counter is still above 1 rethrows, so only a frame entered at counter 1
			// turns the error into false.
			if (AL4_system.Recursion_counter > 128) throw new TooDeepRecursionException();
			AL4_system.Recursion_counter++;
			bool R_Result = false;
			try {
				if (F_Is_const) {
					R_Result = true;
					return R_Result;
				}
				switch (F_Operation) {
				case 0:
					break;
				case 1:
				case 6:
					// Operations 1 and 6 need both operands constant. The third operand counts
					// only when present.
					R_Result = ((C_Expr)(F_Arg1_.Obj)).M_Is_constant_expr();
					R_Result = R_Result && ((C_Expr)(F_Arg2_.Obj)).M_Is_constant_expr();
					if (!(AL4_system.Is_none(F_Arg3_))) {
						R_Result = R_Result && ((C_Expr)(F_Arg3_.Obj)).M_Is_constant_expr();
					}
					break;
				case 2:
				case 3:
				case 4:
					// A call is constant only when its function is STATIC, is not NATIVE, gets
					// only constant arguments, and calls no natives itself.
					R_Result = ((C_Fun)(F_Fun_.Obj)).F_Modifiers[C_Fun.E_fun_mod.STATIC];
					R_Result = R_Result && !(((C_Fun)(F_Fun_.Obj)).F_Modifiers[C_Fun.E_fun_mod.NATIVE]);
					R_Result = R_Result && C_Expr.M_all_arguments_const(F_Items_);
					R_Result = R_Result && !(((C_Fun)(F_Fun_.Obj)).M_Calling_natives());
					break;
				case 5:
					// A variable operand is constant exactly when the variable is declared
					// constant.
					R_Result = ((C_Var)(F_Var_arg.Obj)).F_Is_const;
					break;
				case 7:
				case 8:
				case 10:
					break;
				case 9:
					R_Result = true;
					break;
				case 11:
					R_Result = F_Localize_n.Equals("");
					break;
				case 12:
					// Operation 12 reads the first operand's flag only and does not recurse into
					// it.
					R_Result = ((C_Expr)(F_Arg1_.Obj)).F_Is_const;
					break;
				case 13:
				case 14:
				case 15:
					R_Result = false;
					break;
				}
				return R_Result;
			}
			catch (TooDeepRecursionException L_Exc) {
				AL4_system.Any_exception(L_Exc);
				if (AL4_system.Recursion_counter > 1) throw;
				return false;
			}
			finally {
				AL4_system.Recursion_counter--;
			}
		}
		/// <summary>
		/// True when every expression in X_Arg is constant, so an empty list gives true. Returns
		/// false at the first non-constant item without looking further.
		/// </summary>
		public static bool M_all_arguments_const(DynAObj X_Arg) {
			if ((CNT_M_all_arguments_const = (CNT_M_all_arguments_const + 1)) == 0) {
			}
			bool R_Result = false;
			Ref_obj L_Expr = NoneObj_C_Expr.hard_link;
			try {
				int L_DynAObj_Iterator;
				// The count is read once, before the loop starts.
				int L_Loop_limit = X_Arg.Count;
				for (L_DynAObj_Iterator = 0; L_DynAObj_Iterator < L_Loop_limit; L_DynAObj_Iterator++) {
					L_Expr = X_Arg[L_DynAObj_Iterator].Obj.Assign_hard(L_Expr);
					if (!(((C_Expr)(L_Expr.Obj)).M_Is_constant_expr())) {
						return R_Result;
					}
				}
				R_Result = true;
				return R_Result;
			}
			finally {
				L_Expr.Ref_dec_hard();
			}
		}
		/// <summary>
		/// Takes each constant direct child (Arg1, Arg2, Arg3 and each item) out of X_Class's
		/// constant-expression list and clears its flag. Grandchildren are left alone because
		/// M_remove_from_const_expr does not recurse.
		/// </summary>
		public virtual void M_remove_children_from_const_expr(Ref_obj X_Class) {
			if ((CNT_M_remove_children_from_const_expr = (CNT_M_remove_children_from_const_expr + 1)) == 0) {
			}
			Ref_obj L_Item = NoneObj_C_Expr.hard_link;
			try {
				if (((C_Expr)(F_Arg1_.Obj)).M_Is_constant_expr()) {
					((C_Expr)(F_Arg1_.Obj)).M_remove_from_const_expr(X_Class);
				}
				if (((C_Expr)(F_Arg2_.Obj)).M_Is_constant_expr()) {
					((C_Expr)(F_Arg2_.Obj)).M_remove_from_const_expr(X_Class);
				}
				if (((C_Expr)(F_Arg3_.Obj)).M_Is_constant_expr()) {
					((C_Expr)(F_Arg3_.Obj)).M_remove_from_const_expr(X_Class);
				}
				int L_DynAObj_Iterator;
				int L_Loop_limit = F_Items_.Count;
				for (L_DynAObj_Iterator = 0; L_DynAObj_Iterator < L_Loop_limit; L_DynAObj_Iterator++) {
					L_Item = F_Items_[L_DynAObj_Iterator].Obj.Assign_hard(L_Item);
					if (((C_Expr)(L_Item.Obj)).M_Is_constant_expr()) {
						((C_Expr)(L_Item.Obj)).M_remove_from_const_expr(X_Class);
					}
				}
			}
			finally {
				L_Item.Ref_dec_hard();
			}
		}
		/// <summary>
		/// Removes this node's hard_link from X_Class.F_Constant_expr and clears F_Is_const.
		/// M_Is_constant_expr may still return true afterwards, from the node's structure.
		/// </summary>
		public virtual void M_remove_from_const_expr(Ref_obj X_Class) {
			if ((CNT_M_remove_from_const_expr = (CNT_M_remove_from_const_expr + 1)) == 0) {
			}
			((C_Type)(X_Class.Obj)).F_Constant_expr.Remove(hard_link);
			F_Is_const = false;
		}
		/// <summary>
		/// Returns the result type of a binary expression by its sign. On the way it refreshes the
		/// cached F_Type_obj_ of binary children. Non-binary nodes just report M_Type_expr. A sign
		/// outside the listed cases gives the none type.
		/// </summary>
		public virtual Ref_obj M_calculate_type(Ref_obj X_C) {
			if ((CNT_M_calculate_type = (CNT_M_calculate_type + 1)) == 0) {
			}
			if (AL4_system.Recursion_counter > 128) throw new TooDeepRecursionException();
			AL4_system.Recursion_counter++;
			Ref_obj R_Result = C_Type.NoneObj_C_Type.hard_link;
			try {
				// Called on the none expression, the answer is the none type.
				if (AL4_system.Is_none(hard_link)) {
					return R_Result;
				}
				if (F_Operation == C_Expr.E_operation.BINARY) {
					// Sign 20 is decided before the operands are examined, so its children's
					// caches are not refreshed.
					if (F_Sign == 20) {
						R_Result = ((C_Compiler)(X_C.Obj)).F_TYPE_STR.Obj.Assign_hard(R_Result);
						return R_Result;
					}
				}
				else {
					R_Result = M_Type_expr().Obj.Assign_hard(R_Result);
					return R_Result;
				}
				// Child types are recomputed first and stored as weak links, so later M_Type_expr
				// calls on the children see current types.
				if (((C_Expr)(F_Arg1_.Obj)).F_Operation == C_Expr.E_operation.BINARY) {
					/*weak:*/ ((C_Expr)(F_Arg1_.Obj.write)).F_Type_obj_ = ((C_Expr)(F_Arg1_.Obj)).M_calculate_type(X_C).Obj.Assign_weak(((C_Expr)(F_Arg1_.Obj.write)).F_Type_obj_);
				}
				if (((C_Expr)(F_Arg2_.Obj)).F_Operation == C_Expr.E_operation.BINARY) {
					/*weak:*/ ((C_Expr)(F_Arg2_.Obj.write)).F_Type_obj_ = ((C_Expr)(F_Arg2_.Obj)).M_calculate_type(X_C).Obj.Assign_weak(((C_Expr)(F_Arg2_.Obj.write)).F_Type_obj_);
				}
				switch (F_Sign) {
				case 8:
				case 9:
				case 10:
				case 11:
				case 12:
				case 13:
				case 14:
				case 15:
				case 16:
				case 17:
				case 18:
				case 19:
					// Signs 8 to 19 yield BOOL and signs 4 to 7 yield INT, whatever the operand
					// types are.
					R_Result = ((C_Compiler)(X_C.Obj)).F_TYPE_BOOL.Obj.Assign_hard(R_Result);
					break;
				case 20:
					R_Result = ((C_Compiler)(X_C.Obj)).F_TYPE_STR.Obj.Assign_hard(R_Result);
					break;
				case 4:
				case 5:
				case 6:
				case 7:
					R_Result = ((C_Compiler)(X_C.Obj)).F_TYPE_INT.Obj.Assign_hard(R_Result);
					break;
				case 0:
				case 1:
				case 2:
				case 3:
					// Signs 0 to 3 take a type from the operands, preferring the wider one. INT
					// and REAL gives REAL. INT and BYTE gives BYTE, then Arg1's INT. BYTE and INT
					// gives Arg2's INT. BYTE and BYTE stays BYTE.
					R_Result = ((C_Expr)(F_Arg1_.Obj)).M_Type_expr().Obj.Assign_hard(R_Result);
					if (((C_Type)(R_Result.Obj)).F_Kind == C_Type.E_kind_type.INT) {
						R_Result = ((C_Expr)(F_Arg2_.Obj)).M_Type_expr().Obj.Assign_hard(R_Result);
					}
					if (((C_Type)(R_Result.Obj)).F_Kind == C_Type.E_kind_type.BYTE) {
						R_Result = ((C_Expr)(F_Arg2_.Obj)).M_Type_expr().Obj.Assign_hard(R_Result);
					}
					if (((C_Type)(R_Result.Obj)).F_Kind == C_Type.E_kind_type.BYTE) {
						R_Result = ((C_Expr)(F_Arg1_.Obj)).M_Type_expr().Obj.Assign_hard(R_Result);
					}
					break;
				}
				return R_Result;
			}
			catch (TooDeepRecursionException L_Exc) {
				AL4_system.Any_exception(L_Exc);
				if (AL4_system.Recursion_counter > 1) throw;
				return C_Type.NoneObj_C_Type.hard_link;
			}
			finally {
				AL4_system.Recursion_counter--;
			}
		}
		/// <summary>
		/// Public entry point; it returns whatever M_obtain_operand1 produces.
		/// </summary>
		public static Ref_obj M_Obtain_operand(Ref_obj X_Parse) {
			if ((CNT_M_Obtain_operand = (CNT_M_Obtain_operand + 1)) == 0) {
			}
			Ref_obj R_Result = NoneObj_C_Expr.hard_link;
			try {
				R_Result = C_Expr.M_obtain_operand1(X_Parse).Obj.Assign_hard(R_Result);
				return R_Result;
			}
			finally {
			}
		}
		/// <summary>
		/// Parses one operand and passes it through the trap check. It returns the none expression
		/// after a reported syntax error, or when the depth guard trips in the outermost frame.
		/// </summary>
		public static Ref_obj M_obtain_operand1(Ref_obj X_Parse) {
			if ((CNT_M_obtain_operand1 = (CNT_M_obtain_operand1 + 1)) == 0) {
			}
			if (AL4.AL4_system.Recursion_counter > 128) throw new TooDeepRecursionException();
			AL4.AL4_system.Recursion_counter++;
			Ref_obj R_Result = NoneObj_C_Expr.hard_link;
			Ref_obj L_Fun = C_Fun.NoneObj_C_Fun.hard_link;
			string L_Field_name = "";
			Ref_obj L_Type = C_Type.NoneObj_C_Type.hard_link;
			Ref_obj L_Field = C_Var.NoneObj_C_Var.hard_link;
			Ref_obj L_Field_expr = NoneObj_C_Expr.hard_link;
			try {
				// A leading '.' means a field of the previous argument of the function being
				// compiled, F_Last_arg.
				if (((C_Parser)(X_Parse.Obj)).M_Symbol(".")) {
					L_Fun = ((C_Compiler)(M_comp(X_Parse).Obj)).F_Current_fun.Obj.Assign_hard(L_Fun);
					if (((C_Parser)(X_Parse.Obj)).M_End_of_line()) {
						((C_Parser)(X_Parse.Obj)).M_Err("Waiting for expression but '.' found");
						return R_Result;
					}
					if (AL4_system.Is_none(((C_Fun)(L_Fun.Obj)).F_Last_arg)) {
						((C_Parser)(X_Parse.Obj)).M_Err("There is no previous argument to use .field operands");
						return R_Result;
					}
					// The field is looked up in the static type of that last argument.
					L_Field_name = ((C_Parser)(X_Parse.Obj)).M_Ident();
					L_Type = ((C_Expr)(((C_Fun)(L_Fun.Obj)).F_Last_arg.Obj)).M_Type_expr().Obj.Assign_hard(L_Type);
					L_Field = ((C_Type)(L_Type.Obj)).M_Find_field(L_Field_name).Obj.Assign_hard(L_Field);
					// A missing field is reported, but the FIELD node is still built, holding the
					// none variable.
					if (AL4_system.Is_none(L_Field)) {
						((C_Parser)(X_Parse.Obj)).M_Err(("Field did not found: " + L_Field_name));
					}
					{
						// The FIELD node links its object weakly and its variable hard.
						L_Field_expr = C_Expr.New().Obj.Assign_hard(L_Field_expr);
						L_Field_expr.Ref_dec_hard();
					}
					((C_Expr)(L_Field_expr.Obj.write)).F_Operation = C_Expr.E_operation.FIELD;
					/*weak:*/ ((C_Expr)(L_Field_expr.Obj.write)).F_Arg1_ = ((C_Fun)(L_Fun.Obj)).F_Last_arg.Obj.Assign_weak(((C_Expr)(L_Field_expr.Obj.write)).F_Arg1_);
					((C_Expr)(L_Field_expr.Obj.write)).F_Var_arg = L_Field.Obj.Assign_hard(((C_Expr)(L_Field_expr.Obj.write)).F_Var_arg);
				}
				else {
					// Any other operand is parsed in the context of the current class.
					L_Field_expr = M_obtain_operand_in_c(X_Parse, ((C_Compiler)(M_comp(X_Parse).Obj)).F_Current_class).Obj.Assign_hard(L_Field_expr);
				}
				R_Result = C_Expr.M_may_be_trapping_scalar(L_Field_expr, X_Parse).Obj.Assign_hard(R_Result);
				return R_Result;
			}
			catch (TooDeepRecursionException L_Exc) {
				AL4.AL4_system.Any_exception(L_Exc);
				if (AL4.AL4_system.Recursion_counter > 1) throw;
				return NoneObj_C_Expr.hard_link;
			}
			finally {
				AL4.AL4_system.Recursion_counter--;
				L_Fun.Ref_dec_hard();
				L_Type.Ref_dec_hard();
				L_Field.Ref_dec_hard();
				L_Field_expr.Ref_dec_hard();
			}
		}
		/// <summary>
		/// Returns X_Ex unchanged unless it reads a TRAP variable with a trap-read function during
		/// a debugging or test build. In that case a FUN node calling that reader replaces it.
		/// </summary>
		public static Ref_obj M_may_be_trapping_scalar(Ref_obj X_Ex, Ref_obj X_Parse) {
			if ((CNT_M_may_be_trapping_scalar = (CNT_M_may_be_trapping_scalar + 1)) == 0) {
			}
			Ref_obj R_Result = NoneObj_C_Expr.hard_link;
			Ref_obj L_Self = NoneObj_C_Expr.hard_link;
			Ref_obj L_This_obj = NoneObj_C_Expr.hard_link;
			try {
				R_Result = X_Ex.Obj.Assign_hard(R_Result);
				// Code inside a TRAP function keeps the plain reads of variables.
				if (((C_Fun)(((C_Compiler)(M_comp(X_Parse).Obj)).F_Current_fun.Obj)).F_Modifiers[C_Fun.E_fun_mod.TRAP]) {
					return R_Result;
				}
				// A direct call of a TRAP function is reported, but the expression is still
				// returned.
				if (((C_Expr)(X_Ex.Obj)).F_Operation == C_Expr.E_operation.FUN && ((C_Fun)(((C_Expr)(X_Ex.Obj)).F_Fun_.Obj)).F_Modifiers[C_Fun.E_fun_mod.TRAP]) {
					((C_Parser)(X_Parse.Obj)).M_Err(("It is not allowed to call TRAP function directly: " + ((C_Fun)(((C_Expr)(X_Ex.Obj)).F_Fun_.Obj)).M_Whole_name()));
				}
				// Expressions compiled for a left-side function keep the plain variable.
				if (((C_Fun)(((C_Compiler)(M_comp(X_Parse).Obj)).F_Current_fun.Obj)).F_Left_side) {
					return R_Result;
				}
				if (!(((C_Compiler)(M_comp(X_Parse).Obj)).F_Debugging) && !(((C_Compiler)(M_comp(X_Parse).Obj)).F_TEST_value)) {
					return R_Result;
				}
				// Indexed reads go to the array variant, which checks the indexed variable instead
				// of this node.
				if (((C_Expr)(R_Result.Obj)).F_Operation == C_Expr.E_operation.INDEX) {
					R_Result = C_Expr.M_may_be_trapping_array(R_Result, X_Parse).Obj.Assign_hard(R_Result);
					return R_Result;
				}
				// Only operations 5 and 7 are variable reads that can be trapped. Array variables
				// are left to the indexed path.
				if (!((new AL4.FixAInt(new int[] { 7, 5 })).Contains(((C_Expr)(R_Result.Obj)).F_Operation))) {
					return R_Result;
				}
				if (((C_Var)(((C_Expr)(R_Result.Obj)).F_Var_arg.Obj)).F_Is_array) {
					return R_Result;
				}
				if (!(((C_Var)(((C_Expr)(R_Result.Obj)).F_Var_arg.Obj)).F_Modifier[C_Var.E_var_mod.TRAP])) {
					return R_Result;
				}
				if (AL4_system.Is_none(((C_Var)(((C_Expr)(R_Result.Obj)).F_Var_arg.Obj)).F_Trap_read_) || (!(((C_Compiler)(M_comp(X_Parse).Obj)).F_Debugging) && !(((C_Compiler)(M_comp(X_Parse).Obj)).F_TEST_value))) {
					return R_Result;
				}
				if (((C_Fun)(((C_Compiler)(M_comp(X_Parse).Obj)).F_Current_fun.Obj)).F_Modifiers[C_Fun.E_fun_mod.TRAP]) {
					return R_Result;
				}
				L_Self = R_Result.Obj.Assign_hard(L_Self);
				// The reader's object is the field's owner for a FIELD node, and the node's
				// F_This_ otherwise.
				if (((C_Expr)(R_Result.Obj)).F_Operation == C_Expr.E_operation.FIELD) {
					L_This_obj = ((C_Expr)(L_Self.Obj)).F_Arg1_.Obj.Assign_hard(L_This_obj);
				}
				else {
					L_This_obj = ((C_Expr)(L_Self.Obj)).F_This_.Obj.Assign_hard(L_This_obj);
				}
				{
					// The new call node keeps a weak link back to the original read in
					// F_Original_variable_expr_. The reader's usage count is raised by one.
					R_Result = C_Expr.New().Obj.Assign_hard(R_Result);
					R_Result.Ref_dec_hard();
				}
				((C_Expr)(R_Result.Obj.write)).F_Operation = C_Expr.E_operation.FUN;
				/*weak:*/ ((C_Expr)(R_Result.Obj.write)).F_Fun_ = ((C_Var)(((C_Expr)(L_Self.Obj)).F_Var_arg.Obj)).F_Trap_read_.Obj.Assign_weak(((C_Expr)(R_Result.Obj.write)).F_Fun_);
				/*weak:*/ ((C_Expr)(R_Result.Obj.write)).F_This_ = L_This_obj.Obj.Assign_weak(((C_Expr)(R_Result.Obj.write)).F_This_);
				/*weak:*/ ((C_Expr)(R_Result.Obj.write)).F_Original_variable_expr_ = L_Self.Obj.Assign_weak(((C_Expr)(R_Result.Obj.write)).F_Original_variable_expr_);
				((C_Fun)(((C_Var)(((C_Expr)(L_Self.Obj.write)).F_Var_arg.Obj.write)).F_Trap_read_.Obj.write)).F_Usage_count = (((C_Fun)(((C_Var)(((C_Expr)(L_Self.Obj)).F_Var_arg.Obj)).F_Trap_read_.Obj)).F_Usage_count + 1);
				return R_Result;
			}
			finally {
				L_Self.Ref_dec_hard();
				L_This_obj.Ref_dec_hard();
			}
		}
		/// <summary>
		/// For an INDEX node X_Ex whose indexed variable (Arg1) has a TRAP reader, it builds a FUN
		/// node calling that reader. The call's object comes from Arg1 and its single argument is
		/// the index (Arg2). It also applies the same TRAP-function and debugging/test conditions
		/// as the scalar case.
		/// </summary>
		public static Ref_obj M_may_be_trapping_array(Ref_obj X_Ex, Ref_obj X_Parse) {
			if ((CNT_M_may_be_trapping_array = (CNT_M_may_be_trapping_array + 1)) == 0) {
			}
			Ref_obj R_Result = NoneObj_C_Expr.hard_link;
			Ref_obj L_Self = NoneObj_C_Expr.hard_link;
			try {
				R_Result = X_Ex.Obj.Assign_hard(R_Result);
				if (((C_Fun)(((C_Compiler)(M_comp(X_Parse).Obj)).F_Current_fun.Obj)).F_Modifiers[C_Fun.E_fun_mod.TRAP]) {
					return R_Result;
				}
				// Only operations 5 and 7 on the indexed operand qualify.
				if (!((new AL4.FixAInt(new int[] { 7, 5 })).Contains(((C_Expr)(((C_Expr)(R_Result.Obj)).F_Arg1_.Obj)).F_Operation))) {
					return R_Result;
				}
				if (!(((C_Var)(((C_Expr)(((C_Expr)(R_Result.Obj)).F_Arg1_.Obj)).F_Var_arg.Obj)).F_Modifier[C_Var.E_var_mod.TRAP])) {
					return R_Result;
				}
				if (AL4_system.Is_none(((C_Var)(((C_Expr)(((C_Expr)(R_Result.Obj)).F_Arg1_.Obj)).F_Var_arg.Obj)).F_Trap_read_) || (!(((C_Compiler)(M_comp(X_Parse).Obj)).F_Debugging) && !(((C_Compiler)(M_comp(X_Parse).Obj)).F_TEST_value))) {
					return R_Result;
				}
				// The object is the field owner for a FIELD operand, and the operand's F_This_
				// otherwise.
				if (((C_Expr)(((C_Expr)(R_Result.Obj)).F_Arg1_.Obj)).F_Operation == C_Expr.E_operation.FIELD) {
					L_Self = ((C_Expr)(((C_Expr)(R_Result.Obj)).F_Arg1_.Obj)).F_Arg1_.Obj.Assign_hard(L_Self);
				}
				else {
					L_Self = ((C_Expr)(((C_Expr)(R_Result.Obj)).F_Arg1_.Obj)).F_This_.Obj.Assign_hard(L_Self);
				}
				{
					// The index expression becomes the reader's only argument. Each rewrite raises
					// the reader's usage count by one.
					R_Result = C_Expr.New().Obj.Assign_hard(R_Result);
					R_Result.Ref_dec_hard();
				}
				((C_Expr)(R_Result.Obj.write)).F_Operation = C_Expr.E_operation.FUN;
				/*weak:*/ ((C_Expr)(R_Result.Obj.write)).F_Fun_ = ((C_Var)(((C_Expr)(((C_Expr)(X_Ex.Obj)).F_Arg1_.Obj)).F_Var_arg.Obj)).F_Trap_read_.Obj.Assign_weak(((C_Expr)(R_Result.Obj.write)).F_Fun_);
				/*weak:*/ ((C_Expr)(R_Result.Obj.write)).F_This_ = L_Self.Obj.Assign_weak(((C_Expr)(R_Result.Obj.write)).F_This_);
				/*weak:*/ ((C_Expr)(R_Result.Obj.write)).F_Items_.Add_obj_weak(((C_Expr)(X_Ex.Obj)).F_Arg2_);
				/*weak:*/ ((C_Expr)(R_Result.Obj.write)).F_Original_variable_expr_ = X_Ex.Obj.Assign_weak(((C_Expr)(R_Result.Obj.write)).F_Original_variable_expr_);
				((C_Fun)(((C_Var)(((C_Expr)(((C_Expr)(X_Ex.Obj.write)).F_Arg1_.Obj.write)).F_Var_arg.Obj.write)).F_Trap_read_.Obj.write)).F_Usage_count = (((C_Fun)(((C_Var)(((C_Expr)(((C_Expr)(X_Ex.Obj)).F_Arg1_.Obj)).F_Var_arg.Obj)).F_Trap_read_.Obj)).F_Usage_count + 1);
				return R_Result;
			}
			catch (System.OutOfMemoryException L_Exc) {
				AL4.AL4_system.Any_exception(L_Exc);
				if (AL4.AL4_system.Recursion_counter > 1) throw;
				return NoneObj_C_Expr.hard_link;
			}
			finally {
				L_Self.Ref_dec_hard();
			}
		}
		/// <summary>
		/// Returns the parser's compiler through As_obj, with the none compiler passed as the
		/// fallback value. Every method here calls this again rather than keeping the result.
		/// </summary>
		public static Ref_obj M_comp(Ref_obj X_P) {
			if ((CNT_M_comp = (CNT_M_comp + 1)) == 0) {
			}
			Ref_obj R_Result = C_Compiler.NoneObj_C_Compiler.hard_link;
			try {
				R_Result = AL4.AL4_system.As_obj(((C_Parser)(X_P.Obj)).F_Compiler_, C_Compiler.NoneObj_C_Compiler.hard_link).Obj.Assign_hard(R_Result);
				return R_Result;
			}
			finally {
			}
		}
	}
}
