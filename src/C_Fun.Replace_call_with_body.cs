/*
 * Replaces a call statement with the called function's body. M_replace_call_fun_with_its_body2
 * takes an assignment whose source is a call and checks limits and preconditions. It then collects
 * in V_CODE the statements that must run before the body, pairs the callee's formals and locals
 * with actual expressions in F_formal_p and F_actual_p, and passes these with the callee's block
 * to M_obtain_inlined_function_statements. On success, V_CODE is spliced in after the call and the
 * call statement is deleted. M_None_const gives the default constant that fresh local copies start
 * with, and M_has_fields_not_objects decides which arguments get a temporary. F_Current_level,
 * F_set_inline_index and F_level_expr are saved and restored around the work, while the compiler
 * object's counters keep their increments.
 */
namespace AL4_project {
	using System;
	public partial class C_Fun : AL4.AL4_object {
		/// <summary>
		/// Returns true only when X_B[X_Line] was replaced by inlined statements; each early return
		/// leaves X_B untouched and yields false. X_B[X_Line] must be a statement, since its
		/// F_Level is read before any check.
		/// </summary>
		public virtual bool M_replace_call_fun_with_its_body2(AL4.DynAObj X_B, int X_Line) {
			// Counts calls of this method in CNT_M_replace_call_fun_with_its_body2.
			if ((CNT_M_replace_call_fun_with_its_body2 = CNT_M_replace_call_fun_with_its_body2 + 1) == 0) {
			}
			bool V_done = false;
			int V_new_position = 0;
			// Every reference local starts as a none object and is released with Ref_dec_hard in
			// the outer finally, whichever path the method leaves by.
			AL4.Ref_obj V_comp = C_Compiler.NoneObj_C_Compiler.hard_link;
			AL4.Ref_obj V_statement = C_Statement.NoneObj_C_Statement.hard_link;
			AL4.Ref_obj V_expr_call = C_Expr.NoneObj_C_Expr.hard_link;
			AL4.Ref_obj V_called_fun = NoneObj_C_Fun.hard_link;
			AL4.Ref_obj V_local_var = C_Var.NoneObj_C_Var.hard_link;
			// Statements gathered here are inserted right after the call, in order, and run ahead
			// of the inlined body.
			AL4.DynAObj V_CODE = new AL4.DynAObj(C_Statement.NoneObj_C_Statement.hard_link);
			AL4.Ref_obj V_actual = C_Expr.NoneObj_C_Expr.hard_link;
			AL4.Ref_obj V_formal_var = C_Var.NoneObj_C_Var.hard_link;
			AL4.Ref_obj V_new_expr = C_Expr.NoneObj_C_Expr.hard_link;
			AL4.Ref_obj V_copy_param = C_Assign.NoneObj_C_Assign.hard_link;
			AL4.Ref_obj V_param = C_Var.NoneObj_C_Var.hard_link;
			int V_old_local_var_count = 0;
			AL4.Ref_obj V_temp_inline = C_Var.NoneObj_C_Var.hard_link;
			string V_nn = "";
			AL4.Ref_obj V_Expr_none = C_Expr.NoneObj_C_Expr.hard_link;
			AL4.Ref_obj V_Assign_none = C_Assign.NoneObj_C_Assign.hard_link;
			bool V_empty_body = false;
			AL4.Ref_obj V_Expr_result = C_Expr.NoneObj_C_Expr.hard_link;
			AL4.Ref_obj V_Assign_result = C_Assign.NoneObj_C_Assign.hard_link;
			AL4.Ref_obj V_R = C_Statement.NoneObj_C_Statement.hard_link;
			int V_j = 0;
			try {
				// F_Current_level becomes the call's level so the new assignments get the same
				// F_Level; it is put back in the matching finally.
				int V_old_level = F_Current_level;
				try {
					F_Current_level = ((C_Statement)(X_B[X_Line].Obj)).F_Level;
					V_new_position = X_Line + 1;
					V_comp = M_comp(F_Parse).Obj.Assign_hard(V_comp);
					// A limit below -1 has not been resolved yet. It becomes -1 (no limit) when
					// $MAXI2 is not defined, or the converted defined value when it is, so this
					// lookup runs once.
					if (((C_Compiler)(V_comp.Obj)).F_Max_count_call_replacements < -1) {
						if (!((C_Compiler)(V_comp.Obj)).F_Defined_name.Contains("$MAXI2")) {
							((C_Compiler)(V_comp.Obj.write)).F_Max_count_call_replacements = -1;
						} else {
							((C_Compiler)(V_comp.Obj.write)).F_Max_count_call_replacements = M_ToInt(((C_Compiler)(V_comp.Obj)).F_Defined_value[((C_Compiler)(V_comp.Obj)).F_Defined_name.IndexOf("$MAXI2")]);
						}
					}
					// With a limit of 20, the 21st attempt and every later one returns false. The
					// counter is raised after this check but before the remaining ones, so it
					// counts attempts rather than successful replacements.
					if (((C_Compiler)(V_comp.Obj)).F_Max_count_call_replacements >= 0 && ((C_Compiler)(V_comp.Obj)).F_Count_call_replacements >= ((C_Compiler)(V_comp.Obj)).F_Max_count_call_replacements) {
						return V_done;
					}
					((C_Compiler)(V_comp.Obj.write)).F_Count_call_replacements = ((C_Compiler)(V_comp.Obj)).F_Count_call_replacements + 1;
					((C_Compiler)(M_comp(F_Parse).Obj.write)).F_Total_inline_fun = ((C_Compiler)(M_comp(F_Parse).Obj)).F_Total_inline_fun + 1;
					// Each attempt takes the new F_Total_inline_fun value as its index. That index
					// goes into the names of the local copies, so copies made by different
					// inlinings do not clash.
					int V_old_set_inline_index = F_set_inline_index;
					try {
						F_set_inline_index = ((C_Compiler)(M_comp(F_Parse).Obj)).F_Total_inline_fun;
						int V_i;
						int V_max_i;
						// Guards nesting depth: F_level_expr is raised while a call is being
						// inlined, and beyond 10 levels the call is left as it is, with a message
						// when F_inline_fun_ is set.
						if (F_level_expr > 10) {
							if (!AL4.AL4_system.Is_none(F_inline_fun_)) {
								System.Console.Write("level expr = " + AL4.AL4_system.Str(F_level_expr) + " > 10, function is not inlined:" + ((C_Fun)(F_inline_fun_.Obj)).F_Names[0] + '\r' + '\n');
							}
							return V_done;
						}
						V_statement = X_B[X_Line].Obj.Assign_hard(V_statement);
						/*
						COPY-PASTE-ABLE REPLACEMENT OF CALL OF SUB-ROUTINE BY ITS BODY
						*/
						if (new AL4.FixAInt(new int[]{0, 1}).Contains(((C_Statement)(V_statement.Obj)).F_Work) && new AL4.FixAInt(new int[]{5, 7}).Contains(((C_Expr)(((C_Assign)(AL4.AL4_system.As_obj(V_statement, C_Assign.NoneObj_C_Assign.hard_link).Obj)).F_Dest.Obj)).F_Operation) && M_var_present_in_expr(((C_Assign)(AL4.AL4_system.As_obj(V_statement, C_Assign.NoneObj_C_Assign.hard_link).Obj)).F_Source, ((C_Expr)(((C_Assign)(AL4.AL4_system.As_obj(V_statement, C_Assign.NoneObj_C_Assign.hard_link).Obj)).F_Dest.Obj)).F_Var_arg)) {
							return V_done;
						}
						// Declarations and statements other than ASSIGN are left alone; only a
						// plain assignment whose source is the call is handled.
						if (((C_Assign)(AL4.AL4_system.As_obj(V_statement, C_Assign.NoneObj_C_Assign.hard_link).Obj)).F_Is_decl) {
							return V_done;
						}
						if (((C_Statement)(V_statement.Obj)).F_Work != C_Statement.E_work.ASSIGN) {
							return V_done;
						}
						// The assignment's source is treated as the call expression, and its
						// F_Fun_ is the function whose body is copied.
						V_expr_call = ((C_Assign)(AL4.AL4_system.As_obj(V_statement, C_Assign.NoneObj_C_Assign.hard_link).Obj)).F_Source.Obj.Assign_hard(V_expr_call);
						V_called_fun = ((C_Expr)(V_expr_call.Obj)).F_Fun_.Obj.Assign_hard(V_called_fun);
						int V_old_level_expr = F_level_expr;
						try {
							// Raised for the rest of the attempt and restored in the finally,
							// whatever the outcome, so nested inlining sees the depth.
							F_level_expr++;
							/*
							TEST CONDITIONS TO PERFORM SUB-ROUTINE INLINING
							*/
							for (V_i = 0, V_max_i = ((C_Fun)(V_called_fun.Obj)).F_Local_var.Count; V_i < V_max_i; V_i++) {
								V_local_var = ((C_Fun)(V_called_fun.Obj)).F_Local_var[V_i].Obj.Assign_hard(V_local_var);
								// A class-kind local of the callee blocks inlining unless its type
								// is this function's class or one that class imports, because its
								// declaration moves into this function.
								if (((C_Type)(((C_Var)(V_local_var.Obj)).F_Type_.Obj)).F_Kind == C_Type.E_kind_type.CLASS && !object.ReferenceEquals(((C_Var)(V_local_var.Obj)).F_Type_, M_Class()) && !((C_Type)(M_Class().Obj)).F_Import_.Contains(((C_Var)(V_local_var.Obj)).F_Type_)) {
									if (!AL4.AL4_system.Is_none(F_inline_fun_)) {
										System.Console.Write("Parameter " + ((C_Var)(V_local_var.Obj)).F_Names[0] + " type is not imported, function can not be replaced: " + ((C_Fun)(F_inline_fun_.Obj)).F_Names[0] + '\r' + '\n');
									}
									return V_done;
								}
							}
							// Records the call being tried and counts the attempt in
							// F_Debug_Attempt.
							F_debug_Expr = V_expr_call.Obj.Assign_hard(F_debug_Expr);
							((C_Compiler)(M_comp(F_Parse).Obj.write)).F_Debug_Attempt = ((C_Compiler)(M_comp(F_Parse).Obj)).F_Debug_Attempt + 1;
							// These lists are fields shared by every attempt, so they are emptied
							// first; index i of F_formal_p pairs with index i of F_actual_p.
							F_formal_p.Clear();
							F_actual_p.Clear();
							V_CODE.Clear();
							// What the call must run before it (the copy of a slice into its
							// Tempfixed_N) goes first, since the call statement is removed.
							for (V_i = 0, V_max_i = ((C_Expr)(V_expr_call.Obj)).F_Before_assign_.Count; V_i < V_max_i; V_i++) {
								V_CODE.Add_obj_hard(((C_Expr)(V_expr_call.Obj)).F_Before_assign_[V_i]);
							}
							// Actuals are added in argument order, so F_actual_p[i] lines up with
							// the callee's F_Param[i], which is added to F_formal_p by the loop
							// below.
							for (V_i = 0, V_max_i = ((C_Expr)(V_expr_call.Obj)).F_Items_.Count; V_i < V_max_i; V_i++) {
								V_actual = ((C_Expr)(V_expr_call.Obj)).F_Items_[V_i].Obj.Assign_hard(V_actual);
								// A NONE argument has no class to be generated as in the body
								// (compared, its field read), so such a call is not inlined.
								if (((C_Expr)(V_actual.Obj)).F_Var_arg == ((C_Compiler)(V_comp.Obj)).F_NONE_c) {
									return V_done;
								}
								// Non-array arguments with operation 5 or 11 are copied as they
								// are. Other non-array arguments for which
								// M_has_fields_not_objects is true are evaluated once into a new
								// temp_inline variable through an assignment placed in V_CODE, and
								// the body then reads that variable. Everything else is copied.
								if (!((C_Expr)(V_actual.Obj)).M_Is_array() && new AL4.FixAInt(new int[]{5, 11}).Contains(((C_Expr)(V_actual.Obj)).F_Operation)) {
									F_actual_p.Add_obj_hard(M_copy_expr(V_actual));
								} else if (!((C_Expr)(V_actual.Obj)).M_Is_array() && M_has_fields_not_objects(V_actual)) {
									(V_formal_var = C_Var.New().Obj.Assign_hard(V_formal_var)).Ref_dec_hard();
									((C_Var)(V_formal_var.Obj.write)).F_Line = 0;
									((C_Var)(V_formal_var.Obj.write)).F_Type_ = ((C_Expr)(V_actual.Obj)).M_Type_expr().Obj.Assign_weak(((C_Var)(V_formal_var.Obj.write)).F_Type_);
									((C_Var)(V_formal_var.Obj.write)).F_Is_array = ((C_Expr)(V_actual.Obj)).M_Is_array();
									((C_Var)(V_formal_var.Obj.write)).F_Is_fixed = ((C_Expr)(V_actual.Obj)).M_Is_fixed();
									((C_Var)(V_formal_var.Obj.write)).F_In_fun_ = hard_link.Obj.Assign_weak(((C_Var)(V_formal_var.Obj.write)).F_In_fun_);
									((C_Var)(V_formal_var.Obj.write)).F_Is_inline_param = true;
									((C_Var)(V_formal_var.Obj.write)).F_Really_temp = true;
									((C_Var)(V_formal_var.Obj.write)).F_Names.Add("temp_inline" + AL4.AL4_system.Str(F_temp_inline));
									((C_Var)(V_formal_var.Obj)).M__Construct();
									// The temporary is added to this function's locals.
									// F_temp_inline makes each name unique: with F_temp_inline 2
									// it is temp_inline2, and the next one is temp_inline3.
									F_Local_var.Add_obj_hard(V_formal_var);
									F_temp_inline++;
									((C_Var)(V_formal_var.Obj)).M_Set_final_name(M_var_final_name(((C_Var)(V_formal_var.Obj)).F_Names));
									(V_new_expr = C_Expr.New().Obj.Assign_hard(V_new_expr)).Obj.Owned_by(hard_link);
									((C_Expr)(V_new_expr.Obj.write)).F_Operation = C_Expr.E_operation.VAR;
									((C_Expr)(V_new_expr.Obj.write)).F_Var_arg = V_formal_var.Obj.Assign_hard(((C_Expr)(V_new_expr.Obj.write)).F_Var_arg);
									(V_copy_param = C_Assign.New().Obj.Assign_hard(V_copy_param)).Obj.Owned_by(hard_link);
									((C_Assign)(V_copy_param.Obj.write)).F_Function_ = hard_link.Obj.Assign_weak(((C_Assign)(V_copy_param.Obj.write)).F_Function_);
									((C_Assign)(V_copy_param.Obj.write)).F_Line = 0;
									((C_Assign)(V_copy_param.Obj.write)).F_Level = F_Current_level;
									((C_Assign)(V_copy_param.Obj.write)).F_Dest = V_new_expr.Obj.Assign_hard(((C_Assign)(V_copy_param.Obj.write)).F_Dest);
									((C_Assign)(V_copy_param.Obj.write)).F_Source = M_copy_expr(V_actual).Obj.Assign_hard(((C_Assign)(V_copy_param.Obj.write)).F_Source);
									((C_Statement)(V_copy_param.Obj)).M__Construct();
									// The assignment of the copied actual into the temporary runs
									// before the body, and the body reads the temporary through
									// V_new_expr; the argument is therefore evaluated only once.
									V_CODE.Add_obj_hard(V_copy_param);
									F_actual_p.Add_obj_hard(V_new_expr);
								} else {
									F_actual_p.Add_obj_hard(M_copy_expr(V_actual));
								}
							}
							// Formals are paired by position only; the counts of F_Param and
							// F_Items_ are not compared here.
							for (V_i = 0, V_max_i = ((C_Fun)(V_called_fun.Obj)).F_Param.Count; V_i < V_max_i; V_i++) {
								V_param = ((C_Fun)(V_called_fun.Obj)).F_Param[V_i].Obj.Assign_hard(V_param);
								F_formal_p.Add_obj_hard(V_param);
							}
							// The call's this expression replaces the callee's this locals, and
							// the statement's destination replaces its result variable.
							F_actual_this = ((C_Expr)(V_expr_call.Obj)).F_This_.Obj.Assign_hard(F_actual_this);
							F_actual_result = ((C_Assign)(AL4.AL4_system.As_obj(V_statement, C_Assign.NoneObj_C_Assign.hard_link).Obj)).F_Dest.Obj.Assign_hard(F_actual_result);
							// The local count saved here marks where rollback starts on failure.
							// Temporaries made for arguments above were added before this point.
							V_old_local_var_count = F_Local_var.Count;
							for (V_i = 0, V_max_i = ((C_Fun)(V_called_fun.Obj)).F_Local_var.Count; V_i < V_max_i; V_i++) {
								V_local_var = ((C_Fun)(V_called_fun.Obj)).F_Local_var[V_i].Obj.Assign_hard(V_local_var);
								// The callee's result variable is mapped onto the caller's
								// destination, so assignments to the result in the copied body
								// write the caller's target directly.
								if (object.ReferenceEquals(V_local_var, ((C_Fun)(V_called_fun.Obj)).F_Result)) {
									F_formal_p.Add_obj_hard(V_local_var);
									F_actual_p.Add_obj_hard(F_actual_result);
								} else if (new AL4.FixAStr(new string[]{"THIS", "this", "List_temps"}).Contains(((C_Var)(V_local_var.Obj)).M_Final_name())) {
									F_formal_p.Add_obj_hard(V_local_var);
									F_actual_p.Add_obj_hard(F_actual_this);
								} else {
									// Parameters were already paired from F_Param and are skipped
									// here.
									if (((C_Var)(V_local_var.Obj)).F_Is_param) {
										continue;
									}
									(V_temp_inline = C_Var.New().Obj.Assign_hard(V_temp_inline)).Ref_dec_hard();
									((C_Var)(V_temp_inline.Obj.write)).F_Line = 0;
									((C_Var)(V_temp_inline.Obj.write)).F_Type_ = ((C_Var)(V_local_var.Obj)).F_Type_.Obj.Assign_weak(((C_Var)(V_temp_inline.Obj.write)).F_Type_);
									((C_Var)(V_temp_inline.Obj.write)).F_Is_array = ((C_Var)(V_local_var.Obj)).F_Is_array;
									((C_Var)(V_temp_inline.Obj.write)).F_Is_fixed = ((C_Var)(V_local_var.Obj)).F_Is_fixed;
									((C_Var)(V_temp_inline.Obj.write)).F_In_fun_ = hard_link.Obj.Assign_weak(((C_Var)(V_temp_inline.Obj.write)).F_In_fun_);
									((C_Var)(V_temp_inline.Obj.write)).F_Is_loop = ((C_Var)(V_local_var.Obj)).F_Is_loop;
									((C_Var)(V_temp_inline.Obj.write)).F_Really_temp = true;
									((C_Var)(V_temp_inline.Obj.write)).F_Declared_in_debug = ((C_Var)(V_local_var.Obj)).F_Declared_in_debug;
									((C_Var)(V_temp_inline.Obj.write)).F_Count_ref = ((C_Var)(V_local_var.Obj)).F_Count_ref;
									((C_Var)(V_temp_inline.Obj)).M__Construct();
									// A fresh copy of the callee's local goes into this function,
									// and the original points to it through F_Corresponding_.
									F_Local_var.Add_obj_hard(V_temp_inline);
									((C_Var)(V_local_var.Obj.write)).F_Corresponding_ = V_temp_inline.Obj.Assign_weak(((C_Var)(V_local_var.Obj.write)).F_Corresponding_);
									if ((((C_Var)(V_local_var.Obj)).M_Final_name()).Equals("List_temps")) {
										((C_Var)(V_temp_inline.Obj)).M_Set_final_name("List_temps");
									} else {
										((C_Var)(V_temp_inline.Obj)).M_Set_final_name("i" + AL4.AL4_system.Str(F_set_inline_index) + "_" + ((C_Var)(V_local_var.Obj)).M_Final_name() + "_" + ((C_Compiler)(M_comp(F_Parse).Obj)).M_Next_copy_var_idx());
										int V_k;
										int V_l;
										for (V_k = 0, V_l = ((C_Var)(V_local_var.Obj)).F_Names.Count; V_k < V_l; V_k++) {
											V_nn = ((C_Var)(V_local_var.Obj)).F_Names[V_k];
											((C_Var)(V_temp_inline.Obj.write)).F_Names.Add(V_nn + "_i" + AL4.AL4_system.Str(F_set_inline_index));
										}
									}
									// The callee's local is paired with a VAR expression for its
									// copy, so uses in the body are redirected to the copy.
									F_formal_p.Add_obj_hard(V_local_var);
									(V_Expr_none = C_Expr.New().Obj.Assign_hard(V_Expr_none)).Obj.Owned_by(hard_link);
									((C_Expr)(V_Expr_none.Obj.write)).F_Operation = C_Expr.E_operation.VAR;
									((C_Expr)(V_Expr_none.Obj.write)).F_Var_arg = V_temp_inline.Obj.Assign_hard(((C_Expr)(V_Expr_none.Obj.write)).F_Var_arg);
									F_actual_p.Add_obj_hard(V_Expr_none);
									// Non-loop copies are reset to the default constant from
									// M_None_const at the start of V_CODE's work. Each inlined
									// instance therefore starts from the same value rather than
									// one left by an earlier run.
									if (!((C_Var)(V_temp_inline.Obj)).F_Is_loop && !(((C_Var)(V_temp_inline.Obj)).M_Final_name()).Equals("List_temps")) {
										(V_Assign_none = C_Assign.New().Obj.Assign_hard(V_Assign_none)).Obj.Owned_by(hard_link);
										((C_Assign)(V_Assign_none.Obj.write)).F_Function_ = hard_link.Obj.Assign_weak(((C_Assign)(V_Assign_none.Obj.write)).F_Function_);
										((C_Assign)(V_Assign_none.Obj.write)).F_Line = 0;
										((C_Assign)(V_Assign_none.Obj.write)).F_Level = F_Current_level;
										((C_Assign)(V_Assign_none.Obj.write)).F_Dest = C_Expr.New().Obj.Assign_hard(((C_Assign)(V_Assign_none.Obj.write)).F_Dest);
										((C_Assign)(V_Assign_none.Obj)).F_Dest.Ref_dec_hard();
										((C_Expr)(((C_Assign)(V_Assign_none.Obj.write)).F_Dest.Obj.write)).F_Operation = C_Expr.E_operation.VAR;
										((C_Expr)(((C_Assign)(V_Assign_none.Obj.write)).F_Dest.Obj.write)).F_Var_arg = V_temp_inline.Obj.Assign_hard(((C_Expr)(((C_Assign)(V_Assign_none.Obj.write)).F_Dest.Obj.write)).F_Var_arg);
										((C_Assign)(V_Assign_none.Obj.write)).F_Source = M_None_const(V_temp_inline, M_comp(F_Parse)).Obj.Assign_hard(((C_Assign)(V_Assign_none.Obj.write)).F_Source);
										((C_Statement)(V_Assign_none.Obj)).M__Construct();
										V_CODE.Add_obj_hard(V_Assign_none);
									}
								}
							}
							/*
							MAKING RESULT UP EMPTY AS FUNCTION BODY OF-WHICH COME TO BE EMPTY
							*/
							V_empty_body = ((C_Fun)(V_called_fun.Obj)).F_Block.Count == 0;
							// For an empty body with a result, a single assignment of a default
							// constant (chosen by result type kind, as in M_None_const) to a new
							// RESULT variable is added to the callee's block for this attempt. The
							// block is emptied again below; a kind not listed adds nothing.
							if (V_empty_body && (!AL4.AL4_system.Is_none(((C_Fun)(V_called_fun.Obj)).F_Result))) {
								(V_Expr_result = C_Expr.New().Obj.Assign_hard(V_Expr_result)).Obj.Owned_by(V_called_fun);
								((C_Expr)(V_Expr_result.Obj.write)).F_Operation = C_Expr.E_operation.VAR;
								((C_Expr)(V_Expr_result.Obj.write)).F_Var_arg = C_Var.New().Obj.Assign_hard(((C_Expr)(V_Expr_result.Obj.write)).F_Var_arg);
								((C_Expr)(V_Expr_result.Obj)).F_Var_arg.Ref_dec_hard();
								((C_Var)(((C_Expr)(V_Expr_result.Obj.write)).F_Var_arg.Obj.write)).F_Names.Add("RESULT");
								((C_Var)(((C_Expr)(V_Expr_result.Obj.write)).F_Var_arg.Obj.write)).F_Line = 0;
								((C_Var)(((C_Expr)(V_Expr_result.Obj.write)).F_Var_arg.Obj.write)).F_Type_ = ((C_Var)(((C_Fun)(V_called_fun.Obj)).F_Result.Obj)).F_Type_.Obj.Assign_weak(((C_Var)(((C_Expr)(V_Expr_result.Obj.write)).F_Var_arg.Obj.write)).F_Type_);
								((C_Var)(((C_Expr)(V_Expr_result.Obj)).F_Var_arg.Obj)).M__Construct();
								((C_Var)(((C_Expr)(V_Expr_result.Obj)).F_Var_arg.Obj)).M_Set_final_name("RESULT");
								switch (((C_Type)(((C_Var)(((C_Fun)(V_called_fun.Obj)).F_Result.Obj)).F_Type_.Obj)).F_Kind) {
								case 0:
									(V_Assign_result = C_Assign.New().Obj.Assign_hard(V_Assign_result)).Ref_dec_hard();
									((C_Assign)(V_Assign_result.Obj.write)).F_Function_ = V_called_fun.Obj.Assign_weak(((C_Assign)(V_Assign_result.Obj.write)).F_Function_);
									((C_Assign)(V_Assign_result.Obj.write)).F_Line = 0;
									((C_Assign)(V_Assign_result.Obj.write)).F_Level = F_Current_level;
									((C_Assign)(V_Assign_result.Obj.write)).F_Dest = V_Expr_result.Obj.Assign_hard(((C_Assign)(V_Assign_result.Obj.write)).F_Dest);
									((C_Assign)(V_Assign_result.Obj.write)).F_Source = C_Expr.New().Obj.Assign_hard(((C_Assign)(V_Assign_result.Obj.write)).F_Source);
									((C_Assign)(V_Assign_result.Obj)).F_Source.Ref_dec_hard();
									((C_Expr)(((C_Assign)(V_Assign_result.Obj.write)).F_Source.Obj.write)).F_Operation = C_Expr.E_operation.CONST;
									((C_Expr)(((C_Assign)(V_Assign_result.Obj.write)).F_Source.Obj.write)).F_Var_arg = ((C_Compiler)(M_comp(F_Parse).Obj)).F_FALSE_c.Obj.Assign_hard(((C_Expr)(((C_Assign)(V_Assign_result.Obj.write)).F_Source.Obj.write)).F_Var_arg);
									((C_Statement)(V_Assign_result.Obj)).M__Construct();
									((C_Fun)(V_called_fun.Obj)).F_Block.Add_obj_hard(V_Assign_result);
									break;
								case 1:
								case 2:
								case 4:
								case 6:
									(V_Assign_result = C_Assign.New().Obj.Assign_hard(V_Assign_result)).Ref_dec_hard();
									((C_Assign)(V_Assign_result.Obj.write)).F_Function_ = V_called_fun.Obj.Assign_weak(((C_Assign)(V_Assign_result.Obj.write)).F_Function_);
									((C_Assign)(V_Assign_result.Obj.write)).F_Line = 0;
									((C_Assign)(V_Assign_result.Obj.write)).F_Level = F_Current_level;
									((C_Assign)(V_Assign_result.Obj.write)).F_Dest = V_Expr_result.Obj.Assign_hard(((C_Assign)(V_Assign_result.Obj.write)).F_Dest);
									((C_Assign)(V_Assign_result.Obj.write)).F_Source = C_Expr.New().Obj.Assign_hard(((C_Assign)(V_Assign_result.Obj.write)).F_Source);
									((C_Assign)(V_Assign_result.Obj)).F_Source.Ref_dec_hard();
									((C_Expr)(((C_Assign)(V_Assign_result.Obj.write)).F_Source.Obj.write)).F_Operation = C_Expr.E_operation.CONST;
									((C_Expr)(((C_Assign)(V_Assign_result.Obj.write)).F_Source.Obj.write)).F_Var_arg = ((C_Compiler)(M_comp(F_Parse).Obj)).F_N0_c.Obj.Assign_hard(((C_Expr)(((C_Assign)(V_Assign_result.Obj.write)).F_Source.Obj.write)).F_Var_arg);
									((C_Statement)(V_Assign_result.Obj)).M__Construct();
									((C_Fun)(V_called_fun.Obj)).F_Block.Add_obj_hard(V_Assign_result);
									break;
								case 3:
									(V_Assign_result = C_Assign.New().Obj.Assign_hard(V_Assign_result)).Ref_dec_hard();
									((C_Assign)(V_Assign_result.Obj.write)).F_Function_ = V_called_fun.Obj.Assign_weak(((C_Assign)(V_Assign_result.Obj.write)).F_Function_);
									((C_Assign)(V_Assign_result.Obj.write)).F_Line = 0;
									((C_Assign)(V_Assign_result.Obj.write)).F_Level = F_Current_level;
									((C_Assign)(V_Assign_result.Obj.write)).F_Dest = V_Expr_result.Obj.Assign_hard(((C_Assign)(V_Assign_result.Obj.write)).F_Dest);
									((C_Assign)(V_Assign_result.Obj.write)).F_Source = C_Expr.New().Obj.Assign_hard(((C_Assign)(V_Assign_result.Obj.write)).F_Source);
									((C_Assign)(V_Assign_result.Obj)).F_Source.Ref_dec_hard();
									((C_Expr)(((C_Assign)(V_Assign_result.Obj.write)).F_Source.Obj.write)).F_Operation = C_Expr.E_operation.CONST;
									((C_Expr)(((C_Assign)(V_Assign_result.Obj.write)).F_Source.Obj.write)).F_Var_arg = ((C_Compiler)(M_comp(F_Parse).Obj)).F_EMPTY_str.Obj.Assign_hard(((C_Expr)(((C_Assign)(V_Assign_result.Obj.write)).F_Source.Obj.write)).F_Var_arg);
									((C_Statement)(V_Assign_result.Obj)).M__Construct();
									((C_Fun)(V_called_fun.Obj)).F_Block.Add_obj_hard(V_Assign_result);
									break;
								case 5:
								case 7:
									(V_Assign_result = C_Assign.New().Obj.Assign_hard(V_Assign_result)).Ref_dec_hard();
									((C_Assign)(V_Assign_result.Obj.write)).F_Function_ = V_called_fun.Obj.Assign_weak(((C_Assign)(V_Assign_result.Obj.write)).F_Function_);
									((C_Assign)(V_Assign_result.Obj.write)).F_Line = 0;
									((C_Assign)(V_Assign_result.Obj.write)).F_Level = F_Current_level;
									((C_Assign)(V_Assign_result.Obj.write)).F_Dest = V_Expr_result.Obj.Assign_hard(((C_Assign)(V_Assign_result.Obj.write)).F_Dest);
									((C_Assign)(V_Assign_result.Obj.write)).F_Source = C_Expr.New().Obj.Assign_hard(((C_Assign)(V_Assign_result.Obj.write)).F_Source);
									((C_Assign)(V_Assign_result.Obj)).F_Source.Ref_dec_hard();
									((C_Expr)(((C_Assign)(V_Assign_result.Obj.write)).F_Source.Obj.write)).F_Operation = C_Expr.E_operation.CONST;
									((C_Expr)(((C_Assign)(V_Assign_result.Obj.write)).F_Source.Obj.write)).F_Var_arg = ((C_Compiler)(M_comp(F_Parse).Obj)).F_NONE_c.Obj.Assign_hard(((C_Expr)(((C_Assign)(V_Assign_result.Obj.write)).F_Source.Obj.write)).F_Var_arg);
									((C_Statement)(V_Assign_result.Obj)).M__Construct();
									((C_Fun)(V_called_fun.Obj)).F_Block.Add_obj_hard(V_Assign_result);
									break;
								}
							}
							// Combines V_CODE with the callee's block through the
							// F_formal_p/F_actual_p pairing and reports whether inlining could be
							// done; only then is X_B modified.
							if (M_obtain_inlined_function_statements(V_CODE, ((C_Fun)(V_called_fun.Obj)).F_Block, X_Line)) {
								for (V_i = 0, V_max_i = V_CODE.Count; V_i < V_max_i; V_i++) {
									V_R = V_CODE[V_i].Obj.Assign_hard(V_R);
									// Inserting at an increasing position keeps V_CODE's order.
									X_B.Insert(V_new_position, V_R);
									V_new_position++;
								}
								// The call statement is still at X_Line because every insertion
								// went after it.
								if (X_Line >= 0 && X_Line < X_B.Count) X_B.Delete(X_Line);
								V_done = true;
							} else {
								// Rollback walks from the end down to the saved count. For
								// example, with a saved count of 5 and 8 locals, it deletes
								// indexes 7, 6 and 5 and keeps the earlier ones.
								for (V_j = F_Local_var.Count - 1; !(V_j < V_old_local_var_count); V_j--) {
									if (V_j >= 0 && V_j < F_Local_var.Count) F_Local_var.Delete(V_j);
								}
							}
							// Takes out the temporary RESULT assignment so the callee's block is
							// empty again.
							if (V_empty_body) {
								((C_Fun)(V_called_fun.Obj)).F_Block.Clear();
							}
						} finally {
							// Restores the nesting depth on every exit, including the early
							// returns inside this try.
							F_level_expr = V_old_level_expr;
						}
					} finally {
						// Restores the previous inline index so an enclosing attempt keeps its own
						// naming.
						F_set_inline_index = V_old_set_inline_index;
					}
				} finally {
					// Restores the level that was saved before the call's level was taken.
					F_Current_level = V_old_level;
				}
				return V_done;
			} catch (System.OutOfMemoryException _ex) {
				// Out-of-memory is reported through Any_exception; it is rethrown while
				// Recursion_counter exceeds 1, and otherwise the attempt returns false.
				AL4.AL4_system.Any_exception(_ex);
				if (AL4.AL4_system.Recursion_counter > 1) throw;
				return false;
			} finally {
				// Releases every hard reference held in locals, and the objects left in V_CODE, on
				// all exit paths.
				V_comp.Ref_dec_hard();
				V_statement.Ref_dec_hard();
				V_expr_call.Ref_dec_hard();
				V_called_fun.Ref_dec_hard();
				V_local_var.Ref_dec_hard();
				V_CODE.Release_objects_hard();
				V_actual.Ref_dec_hard();
				V_formal_var.Ref_dec_hard();
				V_new_expr.Ref_dec_hard();
				V_copy_param.Ref_dec_hard();
				V_param.Ref_dec_hard();
				V_temp_inline.Ref_dec_hard();
				V_Expr_none.Ref_dec_hard();
				V_Assign_none.Ref_dec_hard();
				V_Expr_result.Ref_dec_hard();
				V_Assign_result.Ref_dec_hard();
				V_R.Ref_dec_hard();
			}
		}
		/// <summary>
		/// Builds a CONST expression, owned by X_Dest, holding X_Comp's default for X_Dest's type
		/// kind. Kind 0 gives F_FALSE_c; kinds 1, 2, 4 and 6 give F_N0_c; kind 3 gives F_EMPTY_str;
		/// kinds 5 and 7 give F_NONE_c. Arrays and any other kind get the none expression.
		/// </summary>
		public static AL4.Ref_obj M_None_const(AL4.Ref_obj X_Dest, AL4.Ref_obj X_Comp) {
			if ((CNT_M_None_const = CNT_M_None_const + 1) == 0) {
			}
			AL4.Ref_obj V_result = C_Expr.NoneObj_C_Expr.hard_link;
			// Arrays get no default constant, and the caller receives the none expression.
			if (((C_Var)(X_Dest.Obj)).F_Is_array) {
				return V_result;
			}
			switch (((C_Type)(((C_Var)(X_Dest.Obj)).F_Type_.Obj)).F_Kind) {
			case 0:
				(V_result = C_Expr.New().Obj.Assign_hard(V_result)).Obj.Owned_by(X_Dest);
				((C_Expr)(V_result.Obj.write)).F_Operation = C_Expr.E_operation.CONST;
				((C_Expr)(V_result.Obj.write)).F_Var_arg = ((C_Compiler)(X_Comp.Obj)).F_FALSE_c.Obj.Assign_hard(((C_Expr)(V_result.Obj.write)).F_Var_arg);
				break;
			case 1:
			case 2:
			case 4:
			case 6:
				(V_result = C_Expr.New().Obj.Assign_hard(V_result)).Obj.Owned_by(X_Dest);
				((C_Expr)(V_result.Obj.write)).F_Operation = C_Expr.E_operation.CONST;
				((C_Expr)(V_result.Obj.write)).F_Var_arg = ((C_Compiler)(X_Comp.Obj)).F_N0_c.Obj.Assign_hard(((C_Expr)(V_result.Obj.write)).F_Var_arg);
				break;
			case 3:
				(V_result = C_Expr.New().Obj.Assign_hard(V_result)).Obj.Owned_by(X_Dest);
				((C_Expr)(V_result.Obj.write)).F_Operation = C_Expr.E_operation.CONST;
				((C_Expr)(V_result.Obj.write)).F_Var_arg = ((C_Compiler)(X_Comp.Obj)).F_EMPTY_str.Obj.Assign_hard(((C_Expr)(V_result.Obj.write)).F_Var_arg);
				break;
			case 5:
			case 7:
				(V_result = C_Expr.New().Obj.Assign_hard(V_result)).Obj.Owned_by(X_Dest);
				((C_Expr)(V_result.Obj.write)).F_Operation = C_Expr.E_operation.CONST;
				((C_Expr)(V_result.Obj.write)).F_Var_arg = ((C_Compiler)(X_Comp.Obj)).F_NONE_c.Obj.Assign_hard(((C_Expr)(V_result.Obj.write)).F_Var_arg);
				break;
			}
			return V_result;
		}
		/// <summary>
		/// Tells whether the expression X_E must be evaluated once into a temporary before
		/// inlining. It decides by operation code, recursing into arguments where the code needs
		/// it; operations not listed give false.
		/// </summary>
		public static bool M_has_fields_not_objects(AL4.Ref_obj X_E) {
			if ((CNT_M_has_fields_not_objects = CNT_M_has_fields_not_objects + 1) == 0) {
			}
			// Depth guard shared through Recursion_counter; past 128 nested calls a
			// TooDeepRecursionException is thrown and handled below.
			if (AL4.AL4_system.Recursion_counter > 128) throw new AL4.TooDeepRecursionException();
			AL4.AL4_system.Recursion_counter++;
			bool V_result = false;
			try {
				switch (((C_Expr)(X_E.Obj)).F_Operation) {
				case 5:
				case 7:
					// Operations 5 and 7 give true unless the expression's type kind is 5 or 7.
					V_result = !new AL4.FixAInt(new int[]{5, 7}).Contains(((C_Type)(((C_Expr)(X_E.Obj)).M_Type_expr().Obj)).F_Kind);
					break;
				case 0:
				case 9:
				case 11:
					V_result = false;
					break;
				case 10:
					V_result = false;
					break;
				case 1:
				case 6:
					// The result is true if any argument gives true. The || skips the remaining
					// arguments once one gives true.
					V_result = M_has_fields_not_objects(((C_Expr)(X_E.Obj)).F_Arg1_);
					V_result = V_result || M_has_fields_not_objects(((C_Expr)(X_E.Obj)).F_Arg2_);
					V_result = V_result || M_has_fields_not_objects(((C_Expr)(X_E.Obj)).F_Arg3_);
					break;
				case 12:
				case 13:
				case 14:
				case 15:
					// These operations depend only on their first argument.
					V_result = M_has_fields_not_objects(((C_Expr)(X_E.Obj)).F_Arg1_);
					break;
				case 2:
				case 3:
				case 4:
					// Operations 2, 3, 4 and 8 always give true.
					V_result = true;
					break;
				case 8:
					V_result = true;
					break;
				}
				return V_result;
			} catch (AL4.TooDeepRecursionException _ex) {
				AL4.AL4_system.Any_exception(_ex);
				// The exception is rethrown while outer levels are still counted, so it unwinds
				// them; at the outermost level it ends with false.
				if (AL4.AL4_system.Recursion_counter > 1) throw;
				return false;
			} finally {
				// The decrement runs on every exit and balances the increment above, so the depth
				// count stays correct after an exception.
				AL4.AL4_system.Recursion_counter--;
			}
		}
	}
}
