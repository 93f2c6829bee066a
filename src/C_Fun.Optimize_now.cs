/*
 * Runs a peephole optimization pass over one statement block of this function. It walks the block
 * from the last statement to the first and optimizes each statement's nested block before the
 * statement itself. For each statement that is not a non-top case branch, it finds the next
 * non-comment statement and tries a fixed sequence of rewrites identified by short codes. Every
 * rewrite is capped by a per-code counter on the compiler object and M_Maximum_op, and most
 * successful ones log themselves and clear F_Optimizations_G. After the block, whole-function
 * passes run while that flag is false and then set it again. The compiler's current class and
 * function, the parser line and F_inline_fun_ are changed around the work and restored in finally
 * blocks, and a shared recursion counter bounds the nesting depth.
 */
using System;

namespace AL4_project
{
	using AL4;

	public partial class C_Fun: AL4_object
	{
		// name: Optimize_now
		public virtual void M_Optimize_now(DynAObj  X_B, int  X_Level_op)
		{
			CNT_M_Optimize_now++;
			// The depth check runs before the increment and outside the try. A call that throws
			// here leaves Recursion_counter unchanged, and the exception is handled by the catch
			// of the calling level.
			if (AL4_system.Recursion_counter > 128) throw new TooDeepRecursionException();
			AL4_system.Recursion_counter++;
			// Each Ref_obj local starts as the none object of its type instead of null, so the
			// finally below has a target for every Ref_dec_hard whatever point an exception stops
			// at.
			Ref_obj i = C_Compiler.NoneObj_C_Compiler.hard_link;
			int n = 0;
			Ref_obj r = C_Statement.NoneObj_C_Statement.hard_link;
			Ref_obj s = C_Statement.NoneObj_C_Statement.hard_link;
			int x = 0;
			Ref_obj @as = C_Assign.NoneObj_C_Assign.hard_link;
			Ref_obj bb = C_Assign.NoneObj_C_Assign.hard_link;
			Ref_obj bc = C_Expr.NoneObj_C_Expr.hard_link;
			Ref_obj bd = C_Expr.NoneObj_C_Expr.hard_link;
			Ref_obj be = C_Assign.NoneObj_C_Assign.hard_link;
			Ref_obj bf = C_Assign.NoneObj_C_Assign.hard_link;
			bool bg = false;
			Ref_obj bh = NoneObj_C_Fun.hard_link;
			bool bi = false;
			bool bj = false;
			int bk = 0;
			bool bl = false;
			try {
				try {
					// i is the compiler object for this function's parser. It holds the per-code
					// counters, the limits given by M_Maximum_op, and the current class and
					// function.
					i = M_comp(F_Parse).Obj.Assign_hard(i);
					
					// The compiler's current class is saved here and set to this function's class
					// for the whole pass. The matching finally restores it even when a rewrite
					// throws.
					Ref_obj bm = ((C_Compiler)i.Obj).F_Current_class;
					try {
						((C_Compiler)i.Obj.write).F_Current_class = M_Class().Obj.Assign_hard(((C_Compiler)i.Obj.write).F_Current_class);
						
						// Statements are visited from the last index down to 0. Deleting or
						// replacing the statement at n, or any statement after it, leaves the
						// indices below n unchanged, so the statements still to visit keep their
						// positions. For 3 statements n takes 2, 1, 0; an empty block gives bn =
						// -1 and no iteration.
						int bn = X_B.Count - 1;
						int bo = 0;
						n = bn;
						for (; !(n < bo); n--) {
							r = X_B[n].Obj.Assign_hard(r);
							// Nested blocks are optimized first, at level X_Level_op + 1, so the
							// emptiness and size checks below see the already rewritten inner
							// statements. Level 0 is the function's own top block, which R0 relies
							// on.
							if (((C_Statement)r.Obj).F_Block_.Count > 0) {
								M_Optimize_now(((C_Statement)r.Obj).F_Block_, X_Level_op + 1);
							}
							
							// Case branches (a case that is not a top case) get no following-statement
							// scan and no rewrites. For such a statement, this branch is empty.
							if (!AL4_system.Is_none(AL4_system.As_obj(r, C_Case.NoneObj_C_Case.hard_link)) && !((C_Case)AL4_system.As_obj(r, C_Case.NoneObj_C_Case.hard_link).Obj).F_Top_case) {
							} else {
								// s becomes the first non-comment statement after r: starting at n
								// + 1, the loop advances while s is a COMMENT. With comments at
								// n+1 and n+2 and an assignment at n+3, s ends at n+3. If only
								// comments follow, s ends at the last statement, still a comment,
								// so V2 and V4, which need s to be ASSIGN, do not match.
								s = X_B[n + 1].Obj.Assign_hard(s);
								
								int bp = n + 2;
								int bq = X_B.Count - 1;
								x = bp;
								for (; !(x > bq); x++) {
									if (!(((C_Statement)s.Obj).F_Work == C_Statement.E_work.COMMENT)) {
										break;
									}
									s = X_B[x].Obj.Assign_hard(s);
								}
								
								// C1: a top case whose condition is a constant with an empty
								// F_Localize_n is reduced by M_case_to_single_branch. The continue
								// then skips every other rule for this n.
								if (M_should_optimize("C1") && ((C_Statement)r.Obj).F_Work == C_Statement.E_work.CASE && ((C_Case)AL4_system.As_obj(r, C_Case.NoneObj_C_Case.hard_link).Obj).F_Top_case && ((C_Compiler)i.Obj).F_Count_C1 < ((C_Compiler)i.Obj).M_Maximum_op("C1") && ((C_Expr)((C_Case)AL4_system.As_obj(r, C_Case.NoneObj_C_Case.hard_link).Obj).F_Condition.Obj).F_Operation == C_Expr.E_operation.CONST && ((C_Expr)((C_Case)AL4_system.As_obj(r, C_Case.NoneObj_C_Case.hard_link).Obj).F_Condition.Obj).F_Localize_n.Equals("")) {
									M_log_op(r, "C1[" + AL4_system.Str(((C_Compiler)i.Obj).F_Count_C1) + "]");
									((C_Compiler)i.Obj.write).F_Count_C1 = ((C_Compiler)i.Obj).F_Count_C1 + 1;
									F_Optimizations_G = false;
									((C_Compiler)i.Obj.write).F_Optimizations_count = ((C_Compiler)i.Obj).F_Optimizations_count + 1;
									M_case_to_single_branch(X_B, n);
									continue;
								} else if (M_should_optimize("C1") && ((C_Statement)r.Obj).F_Work == C_Statement.E_work.CASE && ((C_Case)AL4_system.As_obj(r, C_Case.NoneObj_C_Case.hard_link).Obj).F_Top_case && AL4_system.Is_none(((C_Case)AL4_system.As_obj(r, C_Case.NoneObj_C_Case.hard_link).Obj).F_Condition) && ((C_Compiler)i.Obj).F_Count_C1 < ((C_Compiler)i.Obj).M_Maximum_op("C1")) {
									// A top case with no condition goes to
									// M_optimize_sequential_case. On this path no counter changes,
									// F_Optimizations_G stays as it is, and the remaining rules
									// still run for r.
									M_optimize_sequential_case(AL4_system.As_obj(r, C_Case.NoneObj_C_Case.hard_link), X_B, n);
								}
								
								// C0: a top case whose branches are all empty and whose condition
								// is simple is replaced by the block of its first branch. There is
								// no continue, so the later rules still test r, the case object,
								// not what now sits at n.
								if (M_should_optimize("C0") && ((C_Statement)r.Obj).F_Work == C_Statement.E_work.CASE && ((C_Case)AL4_system.As_obj(r, C_Case.NoneObj_C_Case.hard_link).Obj).F_Top_case && ((C_Compiler)i.Obj).F_Count_C0 < ((C_Compiler)i.Obj).M_Maximum_op("C0")) {
									if (M_all_branches_empty(AL4_system.As_obj(r, C_Case.NoneObj_C_Case.hard_link)) && M_is_simple_expr(((C_Case)AL4_system.As_obj(r, C_Case.NoneObj_C_Case.hard_link).Obj).F_Condition)) {
										M_log_op(r, "C0");
										F_Optimizations_G = false;
										((C_Compiler)i.Obj.write).F_Count_C0 = ((C_Compiler)i.Obj).F_Count_C0 + 1;
										((C_Compiler)i.Obj.write).F_Optimizations_count = ((C_Compiler)i.Obj).F_Optimizations_count + 1;
										M_replace_statement(X_B, n, ((C_Case)AL4_system.As_obj(((C_Case)AL4_system.As_obj(r, C_Case.NoneObj_C_Case.hard_link).Obj).F_Block_[0], C_Case.NoneObj_C_Case.hard_link).Obj).F_Block_);
									}
								}
								
								// P0: a PUSH whose block holds no statements is deleted. Because
								// the nested block was optimized first, this also catches blocks
								// that inner rewrites emptied. The rules below still test r.
								if (M_should_optimize("P0") && ((C_Statement)r.Obj).F_Work == C_Statement.E_work.PUSH && ((C_Compiler)i.Obj).F_Count_P0 < ((C_Compiler)i.Obj).M_Maximum_op("P0")) {
									if (!M_has_statements(((C_Statement)r.Obj).F_Block_)) {
										M_log_op(r, "P0");
										F_Optimizations_G = false;
										((C_Compiler)i.Obj.write).F_Count_P0 = ((C_Compiler)i.Obj).F_Count_P0 + 1;
										((C_Compiler)i.Obj.write).F_Optimizations_count = ((C_Compiler)i.Obj).F_Optimizations_count + 1;
										if (n >= 0 && n < X_B.Count) X_B.Delete(n);
									}
								}
								
								// F0, F2 and F1, tried in that order, each hand the FOR at n to a
								// helper that performs the rewrite itself and reports whether it
								// did. Only on true are the counters changed and the remaining
								// rules skipped.
								if (M_should_optimize("F0") && ((C_Statement)r.Obj).F_Work == C_Statement.E_work.FOR && ((C_Compiler)i.Obj).F_Count_F0 < ((C_Compiler)i.Obj).M_Maximum_op("F0")) {
									if (M_for_remove_loop_not_having_body(X_B, n)) {
										M_log_op(r, "F0");
										F_Optimizations_G = false;
										((C_Compiler)i.Obj.write).F_Count_F0 = ((C_Compiler)i.Obj).F_Count_F0 + 1;
										((C_Compiler)i.Obj.write).F_Optimizations_count = ((C_Compiler)i.Obj).F_Optimizations_count + 1;
										continue;
									}
								}
								
								if (M_should_optimize("F2") && ((C_Statement)r.Obj).F_Work == C_Statement.E_work.FOR && ((C_Compiler)i.Obj).F_Count_F2 < ((C_Compiler)i.Obj).M_Maximum_op("F2")) {
									if (M_for_remove_loop_not_executing(X_B, n)) {
										M_log_op(r, "F2");
										F_Optimizations_G = false;
										((C_Compiler)i.Obj.write).F_Count_F2 = ((C_Compiler)i.Obj).F_Count_F2 + 1;
										((C_Compiler)i.Obj.write).F_Optimizations_count = ((C_Compiler)i.Obj).F_Optimizations_count + 1;
										continue;
									}
								}
								
								if (M_should_optimize("F1") && ((C_Statement)r.Obj).F_Work == C_Statement.E_work.FOR && ((C_Compiler)i.Obj).F_Count_F1 < ((C_Compiler)i.Obj).M_Maximum_op("F1")) {
									if (M_for_remove_header_for_once_executing(X_B, n)) {
										M_log_op(r, "F1");
										F_Optimizations_G = false;
										((C_Compiler)i.Obj.write).F_Count_F1 = ((C_Compiler)i.Obj).F_Count_F1 + 1;
										((C_Compiler)i.Obj.write).F_Optimizations_count = ((C_Compiler)i.Obj).F_Optimizations_count + 1;
										continue;
									}
								}
								
								// R0: when r is a jump, the statements after it in the same block
								// are removed. The condition n < X_B.Count - 1 requires at least
								// one such statement.
								if (M_should_optimize("R0") && n < X_B.Count - 1 && ((C_Statement)r.Obj).M_Is_jump() && ((C_Compiler)i.Obj).F_Count_R0 < ((C_Compiler)i.Obj).M_Maximum_op("R0")) {
									M_log_op(r, "R0 at " + AL4_system.Str(n));
									((C_Compiler)i.Obj.write).F_Count_R0 = ((C_Compiler)i.Obj).F_Count_R0 + 1;
									((C_Compiler)i.Obj.write).F_Optimizations_count = ((C_Compiler)i.Obj).F_Optimizations_count + 1;
									F_Optimizations_G = false;
									int br = X_B.Count - 1;
									int bs = n + 1;
									x = br;
									// Deletion runs from the end back to n + 1. With Count 6 and n
									// 2, indices 5, 4 and 3 are deleted, leaving the jump as the
									// last statement.
									for (; !(x < bs); x--) {
										if (x >= 0 && x < X_B.Count) X_B.Delete(x);
									}
									
									// The deletions do not move index n, so X_B[n] is still the
									// jump. Only in the function's top block is a RETURN at that
									// position deleted as well.
									if (X_Level_op == 0 && ((C_Statement)X_B[n].Obj).F_Work == C_Statement.E_work.RETURN) if (n >= 0 && n < X_B.Count) X_B.Delete(n);
								}
								
								// E0: a standalone call, meaning an assignment without a
								// destination, is considered here. It must target a static,
								// non-native, non-system function with an empty body, and the call
								// must have no block of its own and no F_Back_.
								if (M_should_optimize("E0") && ((C_Statement)r.Obj).F_Work == C_Statement.E_work.ASSIGN && ((C_Compiler)i.Obj).F_Count_E0 < ((C_Compiler)i.Obj).M_Maximum_op("E0")) {
									@as = AL4_system.As_obj(r, C_Assign.NoneObj_C_Assign.hard_link).Obj.Assign_hard(@as);
									// When all of these hold, the call is swapped for a COMMENT
									// statement that names the removed function.
									if (AL4_system.Is_none(((C_Assign)@as.Obj).F_Dest) && ((C_Expr)((C_Assign)@as.Obj).F_Source.Obj).F_Operation == C_Expr.E_operation.FUN && !M_has_statements(((C_Fun)((C_Expr)((C_Assign)@as.Obj).F_Source.Obj).F_Fun_.Obj).F_Block) && !((C_Fun)((C_Expr)((C_Assign)@as.Obj).F_Source.Obj).F_Fun_.Obj).F_Modifiers[C_Fun.E_fun_mod.NATIVE] && !((C_Fun)((C_Expr)((C_Assign)@as.Obj).F_Source.Obj).F_Fun_.Obj).F_Is_system && ((C_Fun)((C_Expr)((C_Assign)@as.Obj).F_Source.Obj).F_Fun_.Obj).F_Modifiers[C_Fun.E_fun_mod.STATIC] && ((C_Assign)@as.Obj).F_Block_.Count == 0 && AL4_system.Is_none(((C_Assign)@as.Obj).F_Back_)) {
										M_log_op(r, "E0");
										F_Optimizations_G = false;
										((C_Compiler)i.Obj.write).F_Count_E0 = ((C_Compiler)i.Obj).F_Count_E0 + 1;
										((C_Compiler)i.Obj.write).F_Optimizations_count = ((C_Compiler)i.Obj).F_Optimizations_count + 1;
										// The new C_Assign is built as a COMMENT. Its source is a
										// constant string expression of the compiler's string
										// type, it is tied to this function, and it carries the
										// original call's line.
										bb = C_Assign.New().Obj.Assign_hard(bb);
										bb.Ref_dec_hard();
										
										((C_Assign)bb.Obj.write).F_Work = C_Statement.E_work.COMMENT;
										((C_Assign)bb.Obj.write).F_Function_ = (hard_link).Obj.Assign_weak(((C_Assign)bb.Obj.write).F_Function_);
										((C_Assign)bb.Obj.write).F_Line = ((C_Assign)@as.Obj).F_Line;
										((C_Assign)bb.Obj.write).F_Level = F_Current_level;
										((C_Assign)bb.Obj.write).F_Source = C_Expr.New().Obj.Assign_hard(((C_Assign)bb.Obj.write).F_Source);
										((C_Assign)bb.Obj).F_Source.Ref_dec_hard();
										((C_Expr)((C_Assign)bb.Obj.write).F_Source.Obj.write).F_Operation = C_Expr.E_operation.CONST;
										((C_Expr)((C_Assign)bb.Obj.write).F_Source.Obj.write).F_Var_arg = C_Var.New().Obj.Assign_hard(((C_Expr)((C_Assign)bb.Obj.write).F_Source.Obj.write).F_Var_arg);
										((C_Expr)((C_Assign)bb.Obj).F_Source.Obj).F_Var_arg.Ref_dec_hard();
										((C_Var)((C_Expr)((C_Assign)bb.Obj.write).F_Source.Obj.write).F_Var_arg.Obj.write).F_Line = 0;
										((C_Var)((C_Expr)((C_Assign)bb.Obj.write).F_Source.Obj.write).F_Var_arg.Obj.write).F_Is_const = true;
										((C_Var)((C_Expr)((C_Assign)bb.Obj.write).F_Source.Obj.write).F_Var_arg.Obj.write).F_Type_ = ((C_Compiler)M_Compiler().Obj).F_TYPE_STR.Obj.Assign_weak(((C_Var)((C_Expr)((C_Assign)bb.Obj.write).F_Source.Obj.write).F_Var_arg.Obj.write).F_Type_);
										((C_Var)((C_Expr)((C_Assign)bb.Obj).F_Source.Obj).F_Var_arg.Obj).M__Construct();
										((C_Statement)bb.Obj).M__Construct();
										// The statement is kept in F_Keep_statements with a hard
										// link before its text is filled in from the callee's
										// M_Whole_name. It then takes the call's slot at n, so the
										// block keeps its length.
										F_Keep_statements.Add_obj_hard(bb);
										((C_Var)((C_Expr)((C_Assign)bb.Obj.write).F_Source.Obj.write).F_Var_arg.Obj.write).F_Str_c = "Removed call to function " + ((C_Fun)((C_Expr)((C_Assign)@as.Obj).F_Source.Obj).F_Fun_.Obj).M_Whole_name();
										X_B[n] = bb.Obj.Assign_hard(X_B[n]);
										continue;
									}
								}
								
								// V2: r assigns a simple expression to a variable, and s assigns
								// to the same variable object, compared by reference rather than
								// by name, from a non-none source.
								if (M_should_optimize("V2") && !AL4_system.Is_none(((C_Assign)AL4_system.As_obj(r, C_Assign.NoneObj_C_Assign.hard_link).Obj).F_Dest) && ((C_Statement)r.Obj).F_Work == C_Statement.E_work.ASSIGN && ((C_Statement)s.Obj).F_Work == C_Statement.E_work.ASSIGN && ((C_Expr)((C_Assign)AL4_system.As_obj(r, C_Assign.NoneObj_C_Assign.hard_link).Obj).F_Dest.Obj).F_Operation == C_Expr.E_operation.VAR && ((C_Expr)((C_Assign)AL4_system.As_obj(s, C_Assign.NoneObj_C_Assign.hard_link).Obj).F_Dest.Obj).F_Operation == C_Expr.E_operation.VAR && (object)((C_Expr)((C_Assign)AL4_system.As_obj(r, C_Assign.NoneObj_C_Assign.hard_link).Obj).F_Dest.Obj).F_Var_arg == (object)((C_Expr)((C_Assign)AL4_system.As_obj(s, C_Assign.NoneObj_C_Assign.hard_link).Obj).F_Dest.Obj).F_Var_arg && !AL4_system.Is_none(((C_Assign)AL4_system.As_obj(s, C_Assign.NoneObj_C_Assign.hard_link).Obj).F_Source) && ((C_Compiler)i.Obj).F_Count_V2 < ((C_Compiler)i.Obj).M_Maximum_op("V2") && M_is_simple_expr(((C_Assign)AL4_system.As_obj(r, C_Assign.NoneObj_C_Assign.hard_link).Obj).F_Source)) {
									// r is deleted only if s does not read the variable. For a = 1
									// followed by a = b + 2, r goes; for a = 1 followed by a = a +
									// 2, r stays.
									if (!M_variable_used_in_st(s, ((C_Expr)((C_Assign)AL4_system.As_obj(r, C_Assign.NoneObj_C_Assign.hard_link).Obj).F_Dest.Obj).F_Var_arg)) {
										M_log_op(r, "V2: " + ((C_Var)((C_Expr)((C_Assign)AL4_system.As_obj(r, C_Assign.NoneObj_C_Assign.hard_link).Obj).F_Dest.Obj).F_Var_arg.Obj).M_Whole_name());
										F_Optimizations_G = false;
										((C_Compiler)i.Obj.write).F_Count_V2 = ((C_Compiler)i.Obj).F_Count_V2 + 1;
										((C_Compiler)i.Obj.write).F_Optimizations_count = ((C_Compiler)i.Obj).F_Optimizations_count + 1;
										if (n >= 0 && n < X_B.Count) X_B.Delete(n);
										continue;
									}
								}
								
								// V3: r and s are both standalone function calls, and n <
								// X_B.Count - 1 requires a statement after r.
								if (M_should_optimize("V3") && AL4_system.Is_none(((C_Assign)AL4_system.As_obj(r, C_Assign.NoneObj_C_Assign.hard_link).Obj).F_Dest) && n < X_B.Count - 1 && AL4_system.Is_none(((C_Assign)AL4_system.As_obj(s, C_Assign.NoneObj_C_Assign.hard_link).Obj).F_Dest) && ((C_Expr)((C_Assign)AL4_system.As_obj(r, C_Assign.NoneObj_C_Assign.hard_link).Obj).F_Source.Obj).F_Operation == C_Expr.E_operation.FUN && ((C_Expr)((C_Assign)AL4_system.As_obj(s, C_Assign.NoneObj_C_Assign.hard_link).Obj).F_Source.Obj).F_Operation == C_Expr.E_operation.FUN && ((C_Compiler)i.Obj).F_Count_V3 < ((C_Compiler)i.Obj).M_Maximum_op("V3")) {
									bc = ((C_Assign)AL4_system.As_obj(r, C_Assign.NoneObj_C_Assign.hard_link).Obj).F_Source.Obj.Assign_hard(bc);
									bd = ((C_Assign)AL4_system.As_obj(s, C_Assign.NoneObj_C_Assign.hard_link).Obj).F_Source.Obj.Assign_hard(bd);
									
									// When both calls are the system Clear function on the same
									// array operand, the first call is deleted and the second is
									// kept.
									if ((object)((C_Expr)bc.Obj).F_Fun_ == (object)((C_Compiler)M_comp(F_Parse).Obj).F_SYSFUN_Clear && (object)((C_Expr)bd.Obj).F_Fun_ == (object)((C_Expr)bc.Obj).F_Fun_ && M_same_array_operand(((C_Expr)bc.Obj).F_Items_[0], ((C_Expr)bd.Obj).F_Items_[0])) {
										M_log_op(r, "V3");
										F_Optimizations_G = false;
										((C_Compiler)i.Obj.write).F_Count_V3 = ((C_Compiler)i.Obj).F_Count_V3 + 1;
										((C_Compiler)i.Obj.write).F_Optimizations_count = ((C_Compiler)i.Obj).F_Optimizations_count + 1;
										if (n >= 0 && n < X_B.Count) X_B.Delete(n);
										continue;
									}
								}
								
								// V4: r sets a variable, and s sets the same variable from a
								// binary expression whose left operand is that variable.
								if (M_should_optimize("V4") && !AL4_system.Is_none(((C_Assign)AL4_system.As_obj(r, C_Assign.NoneObj_C_Assign.hard_link).Obj).F_Dest) && ((C_Statement)r.Obj).F_Work == C_Statement.E_work.ASSIGN && ((C_Statement)s.Obj).F_Work == C_Statement.E_work.ASSIGN && ((C_Compiler)i.Obj).F_Count_V4 < ((C_Compiler)i.Obj).M_Maximum_op("V4")) {
									be = AL4_system.As_obj(r, C_Assign.NoneObj_C_Assign.hard_link).Obj.Assign_hard(be);
									bf = AL4_system.As_obj(s, C_Assign.NoneObj_C_Assign.hard_link).Obj.Assign_hard(bf);
									
									// The right operand must not use the variable, and s's source
									// must call no functions. Then r's source becomes the left
									// operand of s and r is deleted. For example, x = a * 2
									// followed by x = x + 1 becomes x = a * 2 + 1.
									if (((C_Expr)((C_Assign)be.Obj).F_Dest.Obj).F_Operation == C_Expr.E_operation.VAR && ((C_Expr)((C_Assign)bf.Obj).F_Dest.Obj).F_Operation == C_Expr.E_operation.VAR && (object)((C_Expr)((C_Assign)be.Obj).F_Dest.Obj).F_Var_arg == (object)((C_Expr)((C_Assign)bf.Obj).F_Dest.Obj).F_Var_arg && ((C_Expr)((C_Assign)bf.Obj).F_Source.Obj).F_Operation == C_Expr.E_operation.BINARY && ((C_Expr)((C_Expr)((C_Assign)bf.Obj).F_Source.Obj).F_Arg1_.Obj).F_Operation == C_Expr.E_operation.VAR && (object)((C_Expr)((C_Expr)((C_Assign)bf.Obj).F_Source.Obj).F_Arg1_.Obj).F_Var_arg == (object)((C_Expr)((C_Assign)be.Obj).F_Dest.Obj).F_Var_arg && !M_variable_used_in_expr(((C_Expr)((C_Assign)bf.Obj).F_Source.Obj).F_Arg2_, ((C_Expr)((C_Assign)bf.Obj).F_Dest.Obj).F_Var_arg) && !M_functions_called_in_expr(((C_Assign)bf.Obj).F_Source)) {
										M_log_op(r, "V4: " + ((C_Var)((C_Expr)((C_Assign)be.Obj).F_Dest.Obj).F_Var_arg.Obj).M_Whole_name());
										F_Optimizations_G = false;
										((C_Compiler)i.Obj.write).F_Count_V4 = ((C_Compiler)i.Obj).F_Count_V4 + 1;
										((C_Compiler)i.Obj.write).F_Optimizations_count = ((C_Compiler)i.Obj).F_Optimizations_count + 1;
										((C_Expr)((C_Assign)bf.Obj.write).F_Source.Obj.write).F_Arg1_ = ((C_Assign)be.Obj).F_Source.Obj.Assign_weak(((C_Expr)((C_Assign)bf.Obj.write).F_Source.Obj.write).F_Arg1_);
										// s refers to the moved expression only through a weak
										// link, so F_All_expr is given a hard link to it before r
										// is removed.
										F_All_expr.Add_obj_hard(((C_Assign)be.Obj).F_Source);
										if (n >= 0 && n < X_B.Count) X_B.Delete(n);
										continue;
									}
								}
								
								bg = false;
								// bg is true when the call targets a function marked both INLINE
								// and STATIC. Such a call is tried even when
								// M_should_optimize("I1") is false.
								bg = ((C_Expr)((C_Assign)AL4_system.As_obj(r, C_Assign.NoneObj_C_Assign.hard_link).Obj).F_Source.Obj).F_Operation == C_Expr.E_operation.FUN && ((C_Fun)((C_Expr)((C_Assign)AL4_system.As_obj(r, C_Assign.NoneObj_C_Assign.hard_link).Obj).F_Source.Obj).F_Fun_.Obj).F_Modifiers[C_Fun.E_fun_mod.INLINE] && ((C_Fun)((C_Expr)((C_Assign)AL4_system.As_obj(r, C_Assign.NoneObj_C_Assign.hard_link).Obj).F_Source.Obj).F_Fun_.Obj).F_Modifiers[C_Fun.E_fun_mod.STATIC];
								// I1 inlines static calls. It takes either an explicit INLINE
								// STATIC call or, when I1 is enabled, any call whose parameters
								// have no before-assigns. The I1 limit applies to both.
								if ((bg || M_should_optimize("I1") && ((C_Statement)r.Obj).F_Work == C_Statement.E_work.ASSIGN && ((C_Expr)((C_Assign)AL4_system.As_obj(r, C_Assign.NoneObj_C_Assign.hard_link).Obj).F_Source.Obj).F_Operation == C_Expr.E_operation.FUN && !M_before_assigns_in_params(((C_Assign)AL4_system.As_obj(r, C_Assign.NoneObj_C_Assign.hard_link).Obj).F_Source)) && ((C_Compiler)i.Obj).F_Count_I1 < ((C_Compiler)i.Obj).M_Maximum_op("I1")) {
									bh = ((C_Expr)((C_Assign)AL4_system.As_obj(r, C_Assign.NoneObj_C_Assign.hard_link).Obj).F_Source.Obj).F_Fun_.Obj.Assign_hard(bh);
									// Functions not marked INLINE are skipped when the compiler
									// has F_Not_auto_inline set. This continue also leaves the I2
									// check for this statement untried.
									if (!((C_Fun)bh.Obj).F_Modifiers[C_Fun.E_fun_mod.INLINE] && ((C_Compiler)M_comp(F_Parse).Obj).F_Not_auto_inline) {
										continue;
									}
									
									// bj records whether the callee is static, for the error
									// below. bi then gathers further conditions: the statement has
									// no inline index, and the callee is not system, native or
									// NEW, not RECURSIVE, and does not call itself.
									bi = ((C_Fun)bh.Obj).F_Modifiers[C_Fun.E_fun_mod.STATIC];
									if (bi) {
										bj = true;
									} else {
										bj = false;
									}
									bi = bi && ((C_Statement)r.Obj).F_Inline_index.Equals("");
									bi = bi && !((C_Fun)bh.Obj).F_Is_system;
									bi = bi && !((C_Fun)bh.Obj).F_Modifiers[C_Fun.E_fun_mod.NATIVE];
									bi = bi && !((C_Fun)bh.Obj).F_Modifiers[C_Fun.E_fun_mod.NEW];
									bi = bi && (!((C_Fun)bh.Obj).F_Modifiers[C_Fun.E_fun_mod.RECURSIVE] && !((C_Fun)bh.Obj).F_Call_functions_.Contains(bh));
									bk = M_statements_count(((C_Fun)bh.Obj).F_Block);
									
									// bk is the callee's statement count. The call is refused only
									// when bk > 3, bk times F_Usage_count exceeds 100, and usage
									// exceeds 3. Thus bk 10 with usage 20 gives 200 and is
									// refused, bk 10 with usage 3 passes, and bk 3 passes this
									// limit. The limit applies to explicit INLINE functions too.
									bi = bi && (!(bk > 3 && bk * ((C_Fun)bh.Obj).F_Usage_count > 100) || !(((C_Fun)bh.Obj).F_Usage_count > 3));
									bi = bi && (!((C_Fun)bh.Obj).F_Has_return && !((C_Fun)bh.Obj).F_Has_break_cont);
									// Callees with ==>, BREAK or CONTINUE are refused. So are
									// callees whose body fails M_all_called_functions_in_import.
									if (bi && !M_all_called_functions_in_import(((C_Fun)bh.Obj).F_Block)) {
										bi = false;
									}
									
									((C_Compiler)M_comp(F_Parse).Obj.write).F_I1_optimizations = ((C_Compiler)M_comp(F_Parse).Obj).F_I1_optimizations + 1;
									// F_I1_optimizations has just been increased for every attempt
									// that reached this point, inlined or not.
									// M_replace_call_fun_with_its_body2 does the inlining and may
									// still fail.
									if (bi && M_replace_call_fun_with_its_body2(X_B, n)) {
										F_Inlined_calls++;
										M_log_op(r, "I1: " + ((C_Type)((C_Fun)bh.Obj).M_Class().Obj).F_Names[0] + "." + ((C_Fun)bh.Obj).M_Whole_name());
										F_Optimizations_G = false;
										((C_Compiler)i.Obj.write).F_Count_I1 = ((C_Compiler)i.Obj).F_Count_I1 + 1;
										((C_Compiler)i.Obj.write).F_Optimizations_count = ((C_Compiler)i.Obj).F_Optimizations_count + 1;
										continue;
									}
									
									// A static callee that must be inlined but was not produces a
									// parser error. Non-static callees get no error here.
									if (bj && ((C_Fun)bh.Obj).F_Error_if_not_inlined) {
										((C_Parser)F_Parse.Obj).M_Err("Function can not be inlined though it is marked as necessary to be inlined: " + ((C_Type)((C_Fun)bh.Obj).M_Class().Obj).M_Whole_name() + "." + ((C_Fun)bh.Obj).F_Names[0]);
									}
								}
								
								// bg now flags an explicit INLINE call to a non-static method,
								// which bypasses M_should_optimize("I2"). Any I2 candidate also
								// needs a callee without assignments to fields.
								bg = ((C_Expr)((C_Assign)AL4_system.As_obj(r, C_Assign.NoneObj_C_Assign.hard_link).Obj).F_Source.Obj).F_Operation == C_Expr.E_operation.FUN && ((C_Fun)((C_Expr)((C_Assign)AL4_system.As_obj(r, C_Assign.NoneObj_C_Assign.hard_link).Obj).F_Source.Obj).F_Fun_.Obj).F_Modifiers[C_Fun.E_fun_mod.INLINE] && !((C_Fun)((C_Expr)((C_Assign)AL4_system.As_obj(r, C_Assign.NoneObj_C_Assign.hard_link).Obj).F_Source.Obj).F_Fun_.Obj).F_Modifiers[C_Fun.E_fun_mod.STATIC];
								if ((bg || M_should_optimize("I2") && ((C_Statement)r.Obj).F_Work == C_Statement.E_work.ASSIGN && ((C_Expr)((C_Assign)AL4_system.As_obj(r, C_Assign.NoneObj_C_Assign.hard_link).Obj).F_Source.Obj).F_Operation == C_Expr.E_operation.FUN) && !((C_Fun)((C_Expr)((C_Assign)AL4_system.As_obj(r, C_Assign.NoneObj_C_Assign.hard_link).Obj).F_Source.Obj).F_Fun_.Obj).F_has_assignments_to_fields && ((C_Compiler)i.Obj).F_Count_I2 < ((C_Compiler)i.Obj).M_Maximum_op("I2")) {
									bh = ((C_Expr)((C_Assign)AL4_system.As_obj(r, C_Assign.NoneObj_C_Assign.hard_link).Obj).F_Source.Obj).F_Fun_.Obj.Assign_hard(bh);
									if (!((C_Fun)bh.Obj).F_Modifiers[C_Fun.E_fun_mod.INLINE] && ((C_Compiler)M_comp(F_Parse).Obj).F_Not_auto_inline) {
										continue;
									}
									
									// For an explicit INLINE callee, bi starts true. Otherwise the
									// callee must be non-static, the statement must have no inline
									// index, and this calling function must be non-static.
									bi = true;
									if (!bg) {
										bi = !((C_Fun)bh.Obj).F_Modifiers[C_Fun.E_fun_mod.STATIC];
										bi = bi && ((C_Statement)r.Obj).F_Inline_index.Equals("");
										bi = bi && !F_Modifiers[C_Fun.E_fun_mod.STATIC];
									}
									
									// Both paths then require a non-recursive callee of the same
									// class, called on the THIS variable. The callee must not be
									// system, native or NEW, and must not be the class constructor
									// or destructor.
									bi = bi && (!((C_Fun)bh.Obj).F_Modifiers[C_Fun.E_fun_mod.RECURSIVE] && !((C_Fun)bh.Obj).F_Call_functions_.Contains(bh));
									bi = bi && ((object)((C_Fun)bh.Obj).M_Class() == (object)M_Class());
									be = AL4_system.As_obj(r, C_Assign.NoneObj_C_Assign.hard_link).Obj.Assign_hard(be);
									
									bi = bi && ((C_Expr)((C_Expr)((C_Assign)be.Obj).F_Source.Obj).F_This_.Obj).F_Operation == C_Expr.E_operation.VAR;
									bi = bi && (object)((C_Expr)((C_Expr)((C_Assign)be.Obj).F_Source.Obj).F_This_.Obj).F_Var_arg == (object)((C_Compiler)M_comp(F_Parse).Obj).F_THIS_var;
									bi = bi && !((C_Fun)bh.Obj).F_Is_system;
									bi = bi && !((C_Fun)bh.Obj).F_Modifiers[C_Fun.E_fun_mod.NATIVE];
									bi = bi && !((C_Fun)bh.Obj).F_Modifiers[C_Fun.E_fun_mod.NEW];
									bi = bi && !((object)bh == (object)((C_Type)((C_Fun)bh.Obj).M_Class().Obj).F_Construct);
									bi = bi && !((object)bh == (object)((C_Type)((C_Fun)bh.Obj).M_Class().Obj).F_Destruct);
									// An explicit request that fails these checks is demoted
									// silently by clearing bg. The checks below warn only while bg
									// is still true.
									if (!(bi || !bg)) {
										bg = false;
									}
									
									bi = bi && !((C_Fun)bh.Obj).F_Overridden;
									// For an explicit request to an overridden callee, a warning
									// is issued and INLINE is removed from the callee's modifiers.
									// Later calls to it are then no longer explicit. A callee that
									// calls its BASE method is handled the same way just below.
									if (!(!((C_Fun)bh.Obj).F_Overridden || !bg)) {
										((C_Parser)F_Parse.Obj).M_Warn("The function is overridden somewhere so it can not be inlined: " + ((C_Fun)bh.Obj).M_Whole_name());
										bg = false;
										((C_Fun)bh.Obj.write).F_Modifiers[C_Fun.E_fun_mod.INLINE] = false;
									}
									
									bi = bi && !((C_Fun)bh.Obj).F_Calls_base;
									if (!(!((C_Fun)bh.Obj).F_Calls_base || !bg)) {
										((C_Parser)F_Parse.Obj).M_Warn("The function is calling BASE method so it can not be inlined: " + ((C_Fun)bh.Obj).M_Whole_name());
										bg = false;
										((C_Fun)bh.Obj.write).F_Modifiers[C_Fun.E_fun_mod.INLINE] = false;
									}
									
									bi = bi && (!((C_Fun)bh.Obj).F_Has_return && !((C_Fun)bh.Obj).F_Has_break_cont);
									// !(bi || !bg) means bi is false while bg is true. Earlier
									// failures have already cleared bg, so this fires only for
									// ==>, BREAK or CONTINUE.
									if (!(bi || !bg)) {
										((C_Parser)F_Parse.Obj).M_Warn("The function has ==>, BREAK or CONTINUE statements so it can not be inlined: " + ((C_Fun)bh.Obj).M_Whole_name());
										bg = false;
										((C_Fun)bh.Obj.write).F_Modifiers[C_Fun.E_fun_mod.INLINE] = false;
									}
									
									if (bi && !bg) { // function isn't inlined explicitly -> we must check whole size of called function
										// With bk 5 and usage 21 the product is 105 and usage
										// exceeds 3, so the call is refused. The threshold here is
										// 4, not I1's 3.
										bk = M_statements_count(((C_Fun)bh.Obj).F_Block);
										bi = bi && (!(bk > 4 && bk * ((C_Fun)bh.Obj).F_Usage_count > 100) || !(((C_Fun)bh.Obj).F_Usage_count > 3));
									}
									
									// The error covers a required inline that failed any check;
									// the continue then skips this statement.
									if (!bi && ((C_Fun)bh.Obj).F_Error_if_not_inlined) {
										((C_Parser)F_Parse.Obj).M_Err("Function can not be inlined though it is marked as necessary to be inlined: " + ((C_Type)((C_Fun)bh.Obj).M_Class().Obj).M_Whole_name() + "." + ((C_Fun)bh.Obj).F_Names[0]);
									}
									
									if (!bi) {
										continue;
									}
									
									// Before inlining, F_inline_fun_, the compiler's current class
									// and function, and the parser line are saved. They are then
									// set to this function's class, this function and the call's
									// line. Each is restored by its own finally in reverse order,
									// also when the continue after a success leaves these blocks.
									Ref_obj bt = F_inline_fun_;
									try {
										Ref_obj bu = ((C_Compiler)M_comp(F_Parse).Obj).F_Current_class;
										try {
											((C_Compiler)M_comp(F_Parse).Obj.write).F_Current_class = M_Class().Obj.Assign_hard(((C_Compiler)M_comp(F_Parse).Obj.write).F_Current_class);
											Ref_obj bv = ((C_Compiler)M_comp(F_Parse).Obj).F_Current_fun;
											try {
												((C_Compiler)M_comp(F_Parse).Obj.write).F_Current_fun = (hard_link).Obj.Assign_hard(((C_Compiler)M_comp(F_Parse).Obj.write).F_Current_fun);
												int bw = ((C_Parser)F_Parse.Obj).F_Line;
												try {
													((C_Parser)F_Parse.Obj.write).F_Line = ((C_Statement)X_B[n].Obj).F_Line;
													// F_inline_fun_ is set to the callee only for
													// explicit requests; otherwise it keeps its saved
													// value.
													if (bg) {
														F_inline_fun_ = (bh).Obj.Assign_weak(F_inline_fun_);
													}
													
													// If inlining fails, a required inline gives an
													// error. Otherwise a warning with F_reason_cannot is
													// issued whenever F_inline_fun_ is not none, which
													// includes every explicit request.
													if (M_replace_call_fun_with_its_body2(X_B, n)) {
														F_Inlined_calls++;
														M_log_op(r, "I2: " + ((C_Fun)bh.Obj).M_Whole_name());
														F_Optimizations_G = false;
														((C_Compiler)i.Obj.write).F_Count_I2 = ((C_Compiler)i.Obj).F_Count_I2 + 1;
														((C_Compiler)i.Obj.write).F_Optimizations_count = ((C_Compiler)i.Obj).F_Optimizations_count + 1;
														continue;
													} else if (((C_Fun)bh.Obj).F_Error_if_not_inlined) {
														((C_Parser)F_Parse.Obj).M_Err("Function can not be inlined though it is marked as necessary to be inlined: " + ((C_Type)((C_Fun)bh.Obj).M_Class().Obj).M_Whole_name() + "." + ((C_Fun)bh.Obj).F_Names[0]);
													} else if (!AL4_system.Is_none(F_inline_fun_)) {
														((C_Parser)F_Parse.Obj).M_Warn("Could not inline function " + ((C_Fun)F_inline_fun_.Obj).M_Whole_name() + " (" + F_reason_cannot + ")");
													}
												} finally {
													((C_Parser)F_Parse.Obj.write).F_Line = bw;
												}
											} finally {
												((C_Compiler)M_comp(F_Parse).Obj.write).F_Current_fun = bv.Obj.Assign_hard(((C_Compiler)M_comp(F_Parse).Obj).F_Current_fun);
											}
										} finally {
											((C_Compiler)M_comp(F_Parse).Obj.write).F_Current_class = bu.Obj.Assign_hard(((C_Compiler)M_comp(F_Parse).Obj).F_Current_class);
										}
									} finally {
										F_inline_fun_ = bt.Obj.Assign_weak(F_inline_fun_);
									}
								}
							}
						}
						
						// F_Optimizations_G is a field shared with recursive calls, so here it is
						// false if any rewrite cleared it and no whole-function pass has reset it
						// since. E1/E2 then run M_replace_calls_to_functions over the function's
						// whole F_Block, not only X_B.
						if (!F_Optimizations_G && (M_should_optimize("E1") || M_should_optimize("E2"))) {
							bl = true;
							M_replace_calls_to_functions(F_Block);
						}
						
						// V0 removes unused variables unless this function is NATIVE. bl is set
						// even when nothing is removed, but the V0 counters grow only when
						// M_remove_unused_vars reports a change.
						if (M_should_optimize("V0") && !F_Optimizations_G && !F_Modifiers[C_Fun.E_fun_mod.NATIVE] && ((C_Compiler)i.Obj).F_Count_V0 < ((C_Compiler)i.Obj).M_Maximum_op("V0")) {
							bl = true;
							if (M_remove_unused_vars()) {
								((C_Compiler)i.Obj.write).F_Count_V0 = ((C_Compiler)i.Obj).F_Count_V0 + 1;
								((C_Compiler)i.Obj.write).F_Optimizations_count = ((C_Compiler)i.Obj).F_Optimizations_count + 1;
							}
						}
						
						// Once a whole-function pass has run, the flag is set true. A nested call
						// that gets here therefore keeps its callers from repeating these passes
						// unless they make further rewrites.
						if (bl) {
							F_Optimizations_G = true;
						}
					} finally {
						((C_Compiler)i.Obj.write).F_Current_class = bm.Obj.Assign_hard(((C_Compiler)i.Obj).F_Current_class);
					}
				} catch (System.OutOfMemoryException bx) {
					// Running out of memory or recursion depth is reported through Any_exception
					// at every level the exception passes. Recursion_counter still counts this
					// call, so above 1 the exception is rethrown to the caller; at 1 it is
					// absorbed and the method returns.
					AL4_system.Any_exception((System.Exception)bx);
					if (AL4_system.Recursion_counter > 1) throw;
					return;
				} catch (TooDeepRecursionException by) {
					AL4_system.Any_exception((System.Exception)by);
					if (AL4_system.Recursion_counter > 1) throw;
					return;
				}
			} finally {
				// The finally undoes the increment and releases every hard-held local, including
				// those still on their none object.
				AL4_system.Recursion_counter--;
				i.Ref_dec_hard();
				r.Ref_dec_hard();
				s.Ref_dec_hard();
				@as.Ref_dec_hard();
				bb.Ref_dec_hard();
				bc.Ref_dec_hard();
				bd.Ref_dec_hard();
				be.Ref_dec_hard();
				bf.Ref_dec_hard();
				bh.Ref_dec_hard();
			}
		}
	}
}
