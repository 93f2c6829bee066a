/*
 * Compiles one statement of a function body. It first looks at the next character to pick out
 * comments, declarations, returns, output, input, dotted simple statements and parenthesized
 * assignments. Otherwise it reads an identifier to pick out type declarations and keyword
 * statements, and anything else becomes a simple statement. F_count_compiled_simple and
 * F_count_compiled_block count the statements compiled since the last comment line, and a comment
 * line resets both. F_Nesting holds the enclosing statements, which lets RETURN and
 * M_loop_by_range look outward through them. Ref_obj locals are released in finally blocks, so
 * each path out of a method drops its hard references.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AL4;

namespace AL4_project {
	public partial class C_Fun: AL4_object {
		/// <summary>
		/// Returns true in only two cases: a comment line reached when F_block_until_comment equals
		/// F_Current_level, which returns before the comment is compiled, and NATIVE, where the
		/// parser is rewound to the keyword. Every other path returns false.
		/// </summary>
		public virtual bool M_compile_single_statement(DynAObj X_Block, int X_N_simple, int X_N_block) {
			if ((CNT_M_compile_single_statement = (CNT_M_compile_single_statement + 1)) == 0) {
			}
			bool result = false;
			// Locals start as none objects so the finally block can release all of them on any
			// path, including early returns.
			Ref_obj comment = C_Assign.NoneObj_C_Assign.hard_link;
			Ref_obj expr = C_Expr.NoneObj_C_Expr.hard_link;
			int pos = 0;
			string ident = "";
			Ref_obj prevAssign = C_Assign.NoneObj_C_Assign.hard_link;
			Ref_obj lastAssign = C_Assign.NoneObj_C_Assign.hard_link;
			try {
				// Clears F_Last_arg to the none expression before each statement is compiled.
				F_Last_arg = C_Expr.NoneObj_C_Expr.hard_link.Obj.Assign_hard(F_Last_arg);
				// A statement after a jump can never run, so it draws a warning unless the next
				// symbol is "--".
				if (((C_Statement) X_Block[X_Block.Count - 1].Obj).M_Is_jump()) {
					if (!((C_Parser) F_Parse.Obj).M_Next_symbol("--")) {
						((C_Parser) F_Parse.Obj).M_Warn("Unreacheable statement");
					}
				}
				((C_Compiler) M_comp(F_Parse).Obj).F_Incremented.Clear();
				// A charCase of -1 means the leading character is not one of those listed, so
				// control falls through to identifier parsing.
				int charCase = -1;
				string nextChar = ((C_Parser) F_Parse.Obj).M_Next_char();
				bool savedLeftSide;
				int identCase;
				string identText;
				switch (nextChar) {
				// The "\0" character finishes the line through M_Fin without compiling anything.
				case "\0": charCase = 0;
					break;
				case "-": charCase = 1;
					break;
				case "{": charCase = 2;
					break;
				case "=": charCase = 3;
					break;
				case "<": charCase = 4;
					break;
				case ">": charCase = 5;
					break;
				case ".": charCase = 6;
					break;
				case "(": charCase = 7;
					break;
				}
				switch (charCase) {
				case 0: ((C_Parser) F_Parse.Obj).M_Fin();
					return result;
				// A comment line closes a section. Outside debug compiling, the caller's counts
				// are checked against the limits, assertions are checked, and both counters reset
				// so the next section counts from zero.
				case 1: if (!F_Compiling_debug) {
						M_check_amount_simple(X_N_simple);
						M_check_amount_block(X_N_block);
					};
					M_check_assertions(X_Block);
					if (F_block_until_comment == F_Current_level) {
						result = true;
						return result;
					};
					comment = M_compile_comment().Obj.Assign_hard(comment);
					X_Block.Add_obj_hard(comment);
					F_count_compiled_simple = 0;
					F_count_compiled_block = 0;
					((C_Parser) F_Parse.Obj).M_Fin();
					return result;
				case 2: if (M_compile_declaration(X_Block)) {
						F_count_compiled_simple += 1;
					};
					return result;
				// The pieces join to "==>", and only that symbol compiles a RETURN. Any other "="
				// returns false with nothing compiled or counted.
				case 3: if (((C_Parser) F_Parse.Obj).M_Symbol("=" + "=>")) {
						M_compile_return(X_Block);
						F_count_compiled_simple += 1;
					};
					return result;
				case 4: M_compile_output(X_Block, false);
					F_count_compiled_simple += 1;
					return result;
				case 5: M_compile_input(X_Block);
					F_count_compiled_simple += 1;
					return result;
				// ".." starts a simple statement. A single "." breaks out to identifier parsing.
				case 6: if (((C_Parser) F_Parse.Obj).M_Next_symbol(".."+"")) {
						M_compile_simple(X_Block);
						return result;
					};
					break;
				// F_Left_side is forced true while the parenthesized expression is recognized as
				// an assignment target. The finally block restores it even if recognition throws.
				case 7: savedLeftSide = F_Left_side;
					try {
						F_Left_side = true;
						expr = C_Expr.M_Recognize(F_Parse).Obj.Assign_hard(expr);
						F_All_expr.Add_obj_hard(expr);
					}
					finally {
						F_Left_side = savedLeftSide;
					}
					;
					M_Compile_assign(expr, X_Block);
					F_count_compiled_simple += 1;
					return result;
				}
				// The position before the identifier is saved so declarations, NATIVE and simple
				// statements can rewind and re-read the word.
				pos = ((C_Parser) F_Parse.Obj).F_Pos;
				ident = ((C_Parser) F_Parse.Obj).M_Ident();
				identCase = -1;
				identText = ident;
				switch (identText) {
				case "BOOL":
				case "BOOLEAN":
				case "BYTE":
				case "INT":
				case "INTEGER":
				case "REAL":
				case "STR":
				case "STRING":
					identCase = 0;
					break;
				case "FOR":
					identCase = 1;
					break;
				case "CASE":
					identCase = 2;
					break;
				case "PUSH":
					identCase = 3;
					break;
				case "BREAK":
					identCase = 4;
					break;
				case "CONTINUE":
					identCase = 5;
					break;
				case "STOP":
					identCase = 6;
					break;
				case "ASSERT":
					identCase = 7;
					break;
				case "DEBUG":
					identCase = 8;
					break;
				case "NATIVE":
					identCase = 9;
					break;
				case "LIKE":
					identCase = 10;
					break;
				case "REVERT":
					identCase = 11;
					break;
				case "UNCOOKED":
					identCase = 12;
					break;
				}
				switch (identCase) {
				// The parser rewinds so that M_compile_declaration sees the type name itself.
				case 0: ((C_Parser) F_Parse.Obj.write).F_Pos = pos;
					if (M_compile_declaration(X_Block)) {
						F_count_compiled_simple += 1;
					};
					break;
				// FOR, CASE and PUSH must begin their line, and each counts as a block statement.
				case 1: M_block_statement(pos);
					M_compile_for(X_Block);
					F_count_compiled_block += 1;
					break;
				case 2: M_block_statement(pos);
					M_compile_case(X_Block);
					F_count_compiled_block += 1;
					break;
				case 3: M_block_statement(pos);
					M_compile_push(X_Block);
					F_count_compiled_block += 1;
					break;
				case 4: M_compile_break(X_Block);
					F_count_compiled_simple += 1;
					break;
				case 5: M_compile_continue(X_Block);
					F_count_compiled_simple += 1;
					break;
				case 6: M_compile_stop(X_Block);
					F_count_compiled_simple += 1;
					break;
				// ASSERT is compiled without adding to either counter.
				case 7: M_compile_assert(X_Block);
					break;
				// DEBUG must begin its line but is not counted.
				case 8: M_block_statement(pos);
					M_compile_debug(X_Block, true);
					break;
				case 9: ((C_Parser) F_Parse.Obj.write).F_Pos = pos;
					result = true;
					return result;
				case 10: M_compile_like(X_Block);
					F_count_compiled_simple += 1;
					break;
				case 11: M_compile_revert(X_Block);
					F_count_compiled_simple += 1;
					break;
				// UNCOOKED is accepted only when F_Modifiers[9] is set. Otherwise the error text
				// depends on whether a LIKE/REVERT block is being compiled. Either way it counts
				// as simple.
				case 12: if (!F_Modifiers [9]) {
						if (F_Compiling_like) {
							((C_Parser) F_Parse.Obj).M_Err("It is not allowed to use UNCOOKED statement in a block called in LIKE/REVERT statements");
						}
						else {
							((C_Parser) F_Parse.Obj).M_Err("Function also must be marked as UNCOOKED");
						}
					};
					F_count_compiled_simple += 1;
					break;
				// Fallback for any other identifier: the parser rewinds to it and compiles it as a
				// simple statement.
				default: F_count_compiled_simple += 1;
					((C_Parser) F_Parse.Obj.write).F_Pos = pos;
					M_compile_simple(X_Block);
					// As_obj turns non-assignments into the none C_Assign. If the last two
					// statements assign the same non-none variable, the increment is undone, so "a
					// = 1" followed by "a = a + 1" counts as one simple statement.
					prevAssign = AL4_system.As_obj(X_Block[X_Block.Count - 1 - 1], C_Assign.NoneObj_C_Assign.hard_link).Obj.Assign_hard(prevAssign);
					lastAssign = AL4_system.As_obj(X_Block[X_Block.Count - 1], C_Assign.NoneObj_C_Assign.hard_link).Obj.Assign_hard(lastAssign);
					if (!AL4_system.Is_none(((C_Expr) ((C_Assign) prevAssign.Obj).F_Dest.Obj).F_Var_arg) && ((C_Expr) ((C_Assign) prevAssign.Obj).F_Dest.Obj).F_Var_arg == ((C_Expr) ((C_Assign) lastAssign.Obj).F_Dest.Obj).F_Var_arg) {
						F_count_compiled_simple -= 1;
					}
					;
					break;
				}
				// After a statement that did not return early, a finished line is closed with
				// M_Fin.
				if (((C_Parser) F_Parse.Obj).M_End_of_line()) {
					((C_Parser) F_Parse.Obj).M_Fin();
				}
				;
				return result;
			}
			catch (OutOfMemoryException ex) {
				AL4_system.Any_exception(ex);
				if (AL4_system.Recursion_counter > 1) throw;
				return false;
			}
			finally {
				comment.Ref_dec_hard();
				expr.Ref_dec_hard();
				prevAssign.Ref_dec_hard();
				lastAssign.Ref_dec_hard();
			}
		}
		public virtual void M_block_statement(int X_Pos) {
			if ((CNT_M_block_statement = (CNT_M_block_statement + 1)) == 0) {
			}
			string prefix = "";
			// Takes the characters of the current source line before X_Pos and trims them. Any
			// remaining text means the keyword does not begin its line.
			prefix = C_String_functions.M_Trim(AL4_system.Substring(((C_Parser) F_Parse.Obj).F_Source[((C_Parser) F_Parse.Obj).F_Line], 0, X_Pos - 1));
			if (!prefix.Equals("")) {
				((C_Parser) F_Parse.Obj).M_Err("Block statement must start from a new line");
			}
			;
		}
		public virtual void M_check_assertions(DynAObj X_Block) {
			if ((CNT_M_check_assertions = (CNT_M_check_assertions + 1)) == 0) {
			}
			// Only sections at level 1 are checked.
			if (!(F_Current_level == 1)) {
				return;
			}
			;
			// When generating a test, a non-empty section with no ASSERT since the last check
			// warns, unless its last statement is a comment. F_assertions then restarts from zero.
			if (((C_Compiler) M_comp(F_Parse).Obj).M_Generating_test() && X_Block.Count > 0 && F_assertions == 0 && ((C_Statement) X_Block[X_Block.Count - 1].Obj).F_Work != C_Statement.E_work.COMMENT) {
				((C_Parser) F_Parse.Obj).M_Warn("In TEST block, section should contain ASSERT");
			}
			;
			F_assertions = 0;
		}
		public virtual void M_compile_return(DynAObj X_Block) {
			if ((CNT_M_compile_return = (CNT_M_compile_return + 1)) == 0) {
			}
			Ref_obj statement = C_Case.NoneObj_C_Case.hard_link;
			int idx = 0;
			Ref_obj nested = C_Statement.NoneObj_C_Statement.hard_link;
			try {
				// Marks this function as having a RETURN.
				F_Has_return = true;
				statement = C_Case.New().Obj.Assign_hard(statement);
				statement.Ref_dec_hard();
				((C_Case) statement.Obj.write).F_Work = C_Statement.E_work.RETURN;
				((C_Case) statement.Obj.write).F_Line = ((C_Parser) F_Parse.Obj).F_Line;
				((C_Case) statement.Obj.write).F_Function_ = hard_link.Obj.Assign_weak(((C_Case) statement.Obj.write).F_Function_);
				((C_Case) statement.Obj.write).F_Level = F_Current_level;
				((C_Statement) statement.Obj).M__Construct();
				X_Block.Add_obj_hard(statement);
				int last = F_Nesting.Count - 1;
				int first = 0;
				idx = last;
				// Walks the enclosing statements from innermost outward and sets F_Intersect on
				// every PUSH, so each PUSH knows a RETURN occurs inside it.
				for (; idx >= first; idx--) {
					nested = F_Nesting[idx].Obj.Assign_hard(nested);
					if (((C_Statement) nested.Obj).F_Work == C_Statement.E_work.PUSH) {
						((C_Assign) AL4_system.As_obj(nested, C_Assign.NoneObj_C_Assign.hard_link).Obj.write).F_Intersect = true;
					}
				}
				;
				((C_Parser) F_Parse.Obj).M_Skip_sp();
				// If the next character is ";" or ".", the method returns without M_Fin. Any other
				// character closes the line.
				int endCase = -1;
				string nextChar = ((C_Parser) F_Parse.Obj).M_Next_char();
				switch (nextChar) {
				case ";": endCase = 0;
					break;
				case ".": endCase = 0;
					break;
				}
				int kind = endCase;
				if (kind == 0) return;
				((C_Parser) F_Parse.Obj).M_Fin();
				return;
			}
			catch (OutOfMemoryException ex) {
				AL4_system.Any_exception(ex);
				if (AL4_system.Recursion_counter > 1) throw;
				return;
			}
			finally {
				statement.Ref_dec_hard();
				nested.Ref_dec_hard();
			}
		}
		public virtual void M_check_amount_simple(int X_N) {
			if ((CNT_M_check_amount_simple = (CNT_M_check_amount_simple + 1)) == 0) {
			}
			// The limit is seven: a count of 8 or more reports the block through M_Detect_bad.
			if (X_N > 7) {
				((C_Type) ((C_Parser) F_Parse.Obj).F_Class_.Obj).M_Detect_bad("More then 7 simple statements in block");
			}
			;
		}
		public virtual void M_check_amount_block(int X_N) {
			if ((CNT_M_check_amount_block = (CNT_M_check_amount_block + 1)) == 0) {
			}
			// Same limit of seven, applied to block statements.
			if (X_N > 7) {
				((C_Type) ((C_Parser) F_Parse.Obj).F_Class_.Obj).M_Detect_bad("More then 7 block statements in a block");
			}
			;
		}
		/// <summary>
		/// Recognizes one expression and hands the hard reference to the caller. The empty finally
		/// releases nothing.
		/// </summary>
		public virtual Ref_obj M_Expr() {
			if ((CNT_M_Expr = (CNT_M_Expr + 1)) == 0) {
			}
			Ref_obj expr = C_Expr.NoneObj_C_Expr.hard_link;
			try {
				expr = C_Expr.M_Recognize(F_Parse).Obj.Assign_hard(expr);
				return expr;
			}
			finally {
			}
		}
		public virtual void M_compile_for_infinite(DynAObj X_Block) {
			if ((CNT_M_compile_for_infinite = (CNT_M_compile_for_infinite + 1)) == 0) {
			}
			Ref_obj loop = C_For.NoneObj_C_For.hard_link;
			DynAObj block = new DynAObj(C_Statement.NoneObj_C_Statement.hard_link);
			Ref_obj statement = C_Statement.NoneObj_C_Statement.hard_link;
			try {
				// Infinite loops are rejected when the function being compiled is a test.
				if (((C_Fun) ((C_Compiler) M_comp(F_Parse).Obj).F_Current_fun.Obj).F_Is_test) {
					((C_Parser) F_Parse.Obj).M_Err("It is not allowed to use infinite loops in tests");
				}
				;
				((C_Type) ((C_Parser) F_Parse.Obj).F_Class_.Obj).M_Detect(7);
				((C_Parser) F_Parse.Obj).M_Wait(":");
				loop = C_For.New().Obj.Assign_hard(loop);
				loop.Ref_dec_hard();
				((C_For) loop.Obj.write).F_Work = C_Statement.E_work.FOR;
				((C_For) loop.Obj.write).F_Line = ((C_Parser) F_Parse.Obj).F_Line;
				((C_For) loop.Obj.write).F_Function_ = hard_link.Obj.Assign_weak(((C_For) loop.Obj.write).F_Function_);
				((C_For) loop.Obj.write).F_Level = F_Current_level;
				((C_For) loop.Obj.write).F_Infinite = true;
				((C_Statement) loop.Obj).M__Construct();
				X_Block.Add_obj_hard(loop);
				// The loop stays on F_Nesting and raises F_nesting_level while its body compiles,
				// so RETURN and M_loop_by_range inside it can see it. It is removed afterwards.
				F_Nesting.Add_obj_hard(loop);
				F_nesting_level += 1;
				block.Clear();
				M_compile_block(block);
				// Body statements are linked weakly into the loop's block, and their hard
				// references are kept in the current function's F_Keep_statements.
				for (int count = block.Count, k = 0; k < count; k++) {
					statement = block[k].Obj.Assign_hard(statement);
					((C_For) loop.Obj.write).F_Block_.Add_obj_weak(statement);
					((C_Fun) ((C_Compiler) M_comp(F_Parse).Obj.write).F_Current_fun.Obj.write).F_Keep_statements.Add_obj_hard(statement);
				}
				;
				F_Nesting.Remove(loop);
				F_nesting_level -= 1;
				((C_Parser) F_Parse.Obj).M_Want_semicolon("ending infinite FOR at " + AL4_system.Str(((C_For) loop.Obj).F_Line + 1));
			}
			catch (OutOfMemoryException ex) {
				AL4_system.Any_exception(ex);
				if (AL4_system.Recursion_counter > 1) throw;
				return;
			}
			finally {
				loop.Ref_dec_hard();
				block.Release_objects_hard();
				statement.Ref_dec_hard();
			}
		}
		/// <summary>
		/// Searches F_Nesting from innermost outward for a FOR whose F_Var is X_V, and returns true
		/// at the first such loop with no F_Array. Entries that are not FOR become the none C_For.
		/// A match that has an array does not stop the search, and false means no range loop was
		/// found.
		/// </summary>
		public virtual bool M_loop_by_range(Ref_obj X_V) {
			if ((CNT_M_loop_by_range = (CNT_M_loop_by_range + 1)) == 0) {
			}
			bool result = false;
			int idx = 0;
			Ref_obj loop = C_For.NoneObj_C_For.hard_link;
			try {
				int last = F_Nesting.Count - 1;
				int first = 0;
				idx = last;
				for (; idx >= first; idx--) {
					loop = AL4_system.As_obj(F_Nesting[idx], C_For.NoneObj_C_For.hard_link).Obj.Assign_hard(loop);
					if (((C_For) loop.Obj).F_Var == X_V) {
						result = AL4_system.Is_none(((C_For) loop.Obj).F_Array);
						if (result) {
							return result;
						}
						;
					}
				}
				;
				return result;
			}
			finally {
				loop.Ref_dec_hard();
			}
		}
	}
}
