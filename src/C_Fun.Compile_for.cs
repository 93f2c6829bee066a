/*
 * Compiles a FOR statement of a function body. It reads or creates the loop variable, then one of
 * three iteration forms: an enumeration's values in braces, an integer range in square brackets,
 * or the elements of an array with an optional trailing index range. It then reads an optional
 * UNROLL and compiles the body. While the body is compiled, the loop is added to the caller's
 * block and pushed on F_Nesting, so inner loops can reject reuse of its variable and BREAK or
 * CONTINUE can pass the current depth. For an array with a range,
 * M_make_empty_last_square_brackets rewrites the parser's current source line for a moment, and
 * the caller restores it. Objects are held through hard Ref_obj links that are released in finally
 * blocks.
 */
using System;
using AL4;

namespace AL4_project {
	public partial class C_Fun: AL4.AL4_object {

		/// <summary>
		/// Parses one FOR header and body from F_Parse and appends the resulting C_For to X_Block;
		/// errors are reported through M_err or the parser's M_Err.
		/// </summary>
		public virtual void M_compile_for(DynAObj X_Block)
		{
			// Bumps the per-method call counter; the comparison with zero has an empty body, so
			// the increment is its only effect.
			if ((CNT_M_compile_for = CNT_M_compile_for+1) == 0) {
			}
			int i_line = 0;
			string i_nm = "";
			string i_whole_name = "";
			Ref_obj i_cl = C_Type.NoneObj_C_Type.hard_link;
			Ref_obj i_var = C_Var.NoneObj_C_Var.hard_link;
			Ref_obj i_nst = C_Statement.NoneObj_C_Statement.hard_link;
			Ref_obj i_for = C_For.NoneObj_C_For.hard_link;
			string i_s1 = "";
			Ref_obj i_tp1 = C_Type.NoneObj_C_Type.hard_link;
			// Holds two different things in turn: first the result of
			// M_make_empty_last_square_brackets, later whether both bounds are of kind INT.
			bool i_d_r_2 = false;
			string i_saved_src = "";
			Ref_obj i_saved_array;
			int i_saved_line;
			// Set when the loop variable's type does not match the iterated values; it is reported
			// once, after the form-specific parsing.
			bool i_nefor_type = false;
			string i_k = "";
			DynAObj i_b1 = new DynAObj(C_Statement.NoneObj_C_Statement.hard_link);
			Ref_obj i_st = C_Statement.NoneObj_C_Statement.hard_link;
			try {
				try
				{
					// The header line is kept for the closing-semicolon message, and to place the
					// unused-variable warning on the header after the body has moved the parser
					// on.
					i_line = ((C_Parser)F_Parse.Obj).F_Line;
					// A comma in place of the loop variable selects the endless form, which must
					// read INFINITE and is compiled entirely by M_compile_for_infinite.
					if (((C_Parser)F_Parse.Obj).M_Symbol(",")) {
						((C_Parser)F_Parse.Obj).M_Wait("INFINITE");
						M_compile_for_infinite(X_Block);
						return ;
					}
					i_nm = ((C_Parser)F_Parse.Obj).M_Ident();
					i_whole_name = i_nm;
					i_cl = ((C_Compiler)M_comp(F_Parse).Obj).F_Current_class.Obj.Assign_hard(i_cl);
					// An optional second part after the bar is appended without the bar, so i|dx
					// gives the short name i and the whole name idx; without it both names are
					// equal.
					if (((C_Parser)F_Parse.Obj).M_Symbol("|")) {
						i_whole_name = i_nm+((C_Parser)F_Parse.Obj).M_Ident();
					}
					// An existing variable with the short name is reused; otherwise a new
					// loop-only variable owned by this function is created and registered in
					// F_Local_var and F_all_id under both names.
					i_var = M_Search_var(i_nm, true).Obj.Assign_hard(i_var);
					if (AL4_system.Is_none(i_var)) {
						i_var = C_Var.New().Obj.Assign_hard(i_var);
						i_var.Ref_dec_hard();
						((C_Var)i_var.Obj.write).F_In_fun_ = hard_link.Obj.Assign_weak(((C_Var)i_var.Obj.write).F_In_fun_);
						((C_Var)i_var.Obj.write).F_Is_loop = true;
						((C_Var)i_var.Obj.write).F_Line = ((C_Parser)F_Parse.Obj).F_Line;
						((C_Var)i_var.Obj).M__Construct();
						F_Local_var.Add_obj_hard(i_var);
						((C_Var)i_var.Obj.write).F_Names.Add(i_nm);
						F_all_id.Add(i_nm);
						if (!i_whole_name.Equals(i_nm)) {
							// The whole name must not already be an identifier of this function.
							if (F_all_id.Contains(i_whole_name)) {
								((C_Parser)F_Parse.Obj).M_Err("Duplicating name: "+i_whole_name);
							}
							F_all_id.Add(i_whole_name);
							((C_Var)i_var.Obj.write).F_Names.Add(i_whole_name);
						}
						((C_Parser)F_Parse.Obj).M_Check_reserved(((C_Var)i_var.Obj).F_Names);
					}
					// A reused variable must itself have been created by a FOR header.
					if (!((C_Var)i_var.Obj).F_Is_loop) {
						M_err("Variable "+i_nm+" can not be reused as a loop variable");
					}
					// Both names given here must already belong to the variable, so i|dx cannot
					// reuse a loop variable declared as i|ndex.
					if (!((C_Var)i_var.Obj).F_Names.Contains(i_nm) || !((C_Var)i_var.Obj).F_Names.Contains(i_whole_name)) {
						M_err("Wrong re-defining variable "+i_whole_name);
					}
					// Walks the enclosing loops: a variable that drives an outer FOR cannot drive
					// this one. A later sibling loop may reuse it, because the earlier loop has
					// been removed from F_Nesting by then.
					int i_lmt_2 = F_Nesting.Count;
					int i_i_1 = 0;
					for (; i_i_1<i_lmt_2; i_i_1++) {
						i_nst = F_Nesting[i_i_1].Obj.Assign_hard(i_nst);
						if (i_var==((C_For)AL4_system.As_obj(i_nst, C_For.NoneObj_C_For.hard_link).Obj).F_Var) {
							M_err("Re-using loop variable "+((C_Var)i_var.Obj).F_Names[((C_Var)i_var.Obj).F_Names.Count-1]+" in the nested loop");
						}
					}
					((C_Parser)F_Parse.Obj).M_Wait("IN");
					// The FOR object is built before any range is parsed so the variable can point
					// back to it through its weak F_For_ link.
					i_for = C_For.New().Obj.Assign_hard(i_for);
					i_for.Ref_dec_hard();
					((C_For)i_for.Obj.write).F_Var = i_var.Obj.Assign_hard(((C_For)i_for.Obj.write).F_Var);
					((C_For)i_for.Obj.write).F_Line = ((C_Parser)F_Parse.Obj).F_Line;
					((C_For)i_for.Obj.write).F_Function_ = hard_link.Obj.Assign_weak(((C_For)i_for.Obj.write).F_Function_);
					((C_For)i_for.Obj.write).F_Level = F_Current_level;
					((C_Statement)i_for.Obj).M__Construct();
					((C_Var)i_var.Obj.write).F_For_ = i_for.Obj.Assign_weak(((C_Var)i_var.Obj.write).F_For_);
					((C_Parser)F_Parse.Obj).M_Skip_sp();
					// Braces select iteration over an enumeration type looked up in the current
					// class; a class name followed by a dot names a type inside that class, and
					// anything other than ENUM is an error.
					if (((C_Parser)F_Parse.Obj).M_Next_char().Equals("{")) {
						i_s1 = ((C_Parser)F_Parse.Obj).M_Scan_type();
						i_tp1 = ((C_Type)i_cl.Obj).M_Find_type(i_s1).Obj.Assign_hard(i_tp1);
						if (((C_Type)i_tp1.Obj).F_Kind==C_Type.E_kind_type.CLASS) {
							((C_Parser)F_Parse.Obj).M_Wait(".");
							i_s1 = ((C_Parser)F_Parse.Obj).M_Scan_type();
							i_tp1 = ((C_Type)i_tp1.Obj).M_Find_type(i_s1).Obj.Assign_hard(i_tp1);
						}
						if (!(((C_Type)i_tp1.Obj).F_Kind==C_Type.E_kind_type.ENUM)) {
							((C_Parser)F_Parse.Obj).M_Err("Waiting for enumeration type");
						}
						((C_Var)i_var.Obj.write).F_Type_ = i_tp1.Obj.Assign_weak(((C_Var)i_var.Obj.write).F_Type_);
						((C_For)i_for.Obj.write).F_Range1 = C_Expr.New().Obj.Assign_hard(((C_For)i_for.Obj.write).F_Range1);
						((C_For)i_for.Obj).F_Range1.Ref_dec_hard();
						((C_Expr)((C_For)i_for.Obj.write).F_Range1.Obj.write).F_Operation = C_Expr.E_operation.CONST;
						((C_Expr)((C_For)i_for.Obj.write).F_Range1.Obj.write).F_Var_arg = ((C_Compiler)M_comp(F_Parse).Obj).F_N0_c.Obj.Assign_hard(((C_Expr)((C_For)i_for.Obj.write).F_Range1.Obj.write).F_Var_arg);
						// Range1 is the compiler's shared constant F_N0_c and Range2 below is a
						// new integer constant equal to Items.Count-1, so an enumeration with 3
						// items ends at 2; both are CONST, which matters for the UNROLL check.
						F_All_expr.Add_obj_hard(((C_For)i_for.Obj).F_Range1);
						((C_For)i_for.Obj.write).F_Range2 = C_Expr.New().Obj.Assign_hard(((C_For)i_for.Obj.write).F_Range2);
						((C_For)i_for.Obj).F_Range2.Ref_dec_hard();
						((C_Expr)((C_For)i_for.Obj.write).F_Range2.Obj.write).F_Operation = C_Expr.E_operation.CONST;
						((C_Expr)((C_For)i_for.Obj.write).F_Range2.Obj.write).F_Var_arg = C_Var.New().Obj.Assign_hard(((C_Expr)((C_For)i_for.Obj.write).F_Range2.Obj.write).F_Var_arg);
						((C_Expr)((C_For)i_for.Obj).F_Range2.Obj).F_Var_arg.Ref_dec_hard();
						((C_Var)((C_Expr)((C_For)i_for.Obj.write).F_Range2.Obj.write).F_Var_arg.Obj.write).F_Int_c = ((C_Type)i_tp1.Obj).F_Items.Count-1;
						((C_Var)((C_Expr)((C_For)i_for.Obj.write).F_Range2.Obj.write).F_Var_arg.Obj.write).F_Is_const = true;
						((C_Var)((C_Expr)((C_For)i_for.Obj.write).F_Range2.Obj.write).F_Var_arg.Obj.write).F_Type_ = ((C_Compiler)M_comp(F_Parse).Obj).F_TYPE_INT.Obj.Assign_weak(((C_Var)((C_Expr)((C_For)i_for.Obj.write).F_Range2.Obj.write).F_Var_arg.Obj.write).F_Type_);
						((C_Var)((C_Expr)((C_For)i_for.Obj.write).F_Range2.Obj.write).F_Var_arg.Obj.write).F_Line = -1;
						((C_Var)((C_Expr)((C_For)i_for.Obj).F_Range2.Obj).F_Var_arg.Obj).M__Construct();
					} else if (((C_Parser)F_Parse.Obj).M_Next_char().Equals("[")) {
						((C_Parser)F_Parse.Obj).M_Skip_char();
						((C_Var)i_var.Obj.write).F_Type_ = ((C_Compiler)M_comp(F_Parse).Obj).F_TYPE_INT.Obj.Assign_weak(((C_Var)i_var.Obj.write).F_Type_);
						((C_For)i_for.Obj.write).F_Range1 = C_Expr.M_Recognize_typed(F_Parse, 1).Obj.Assign_hard(((C_For)i_for.Obj.write).F_Range1);
						// Each bound is parsed with M_Recognize_typed, kept in F_All_expr and
						// passed to M_extract_new_operations together with X_Block, the block that
						// will receive the FOR.
						F_All_expr.Add_obj_hard(((C_For)i_for.Obj).F_Range1);
						M_extract_new_operations(((C_For)i_for.Obj).F_Range1, X_Block, 0);
						// TO leaves F_Downto false and DOWNTO sets it; any other word is an error
						// quoting the next source text.
						int i_sw_1 = -1;
						i_k = ((C_Parser)F_Parse.Obj).M_Ident();
						if (i_k == "TO") i_sw_1 = 0;
						else if (i_k == "DOWNTO") i_sw_1 = 1;
						switch (i_sw_1) {
							case 0: 
							{
								break;
							}
							case 1: 
							{
								((C_For)i_for.Obj.write).F_Downto = true;
								break;
							}
							default: 
							{
								M_err("Waiting for TO or DOWNTO, but: "+((C_Parser)F_Parse.Obj).M_Next20());
								break;
							}
						}
						((C_For)i_for.Obj.write).F_Range2 = C_Expr.M_Recognize_typed(F_Parse, 1).Obj.Assign_hard(((C_For)i_for.Obj.write).F_Range2);
						F_All_expr.Add_obj_hard(((C_For)i_for.Obj).F_Range2);
						M_extract_new_operations(((C_For)i_for.Obj).F_Range2, X_Block, 0);
						// The upper bound is rejected when it equals MAX_INT for TO, or MIN_INT for
						// DOWNTO, whenever the bound is a constant.
						if (((C_Expr)((C_For)i_for.Obj).F_Range2.Obj).F_Operation==C_Expr.E_operation.CONST) {
							if ((((C_For)i_for.Obj).F_Downto && ((C_Var)((C_Expr)((C_For)i_for.Obj).F_Range2.Obj).F_Var_arg.Obj).F_Int_c==int.MinValue) || (!((C_For)i_for.Obj).F_Downto && ((C_Var)((C_Expr)((C_For)i_for.Obj).F_Range2.Obj).F_Var_arg.Obj).F_Int_c==int.MaxValue)) {
								M_err("Using ...TO MAX_INT] and ...DOWNTO MIN_INT] in a FOR loop is not allowed: "+AL4_system.Str(((C_Var)((C_Expr)((C_For)i_for.Obj).F_Range2.Obj).F_Var_arg.Obj).F_Int_c));
							}
						}
						if (!AL4_system.Is_none(((C_Var)i_var.Obj).F_Type_) && ((C_Type)((C_Var)i_var.Obj).F_Type_.Obj).F_Kind!=C_Type.E_kind_type.INT) {
							M_err("Loop variable type is not compatible with the integer range");
						}
						if (AL4_system.Is_none(((C_Var)i_var.Obj).F_Type_)) {
							((C_Var)i_var.Obj.write).F_Type_ = ((C_Compiler)M_comp(F_Parse).Obj).F_TYPE_INT.Obj.Assign_weak(((C_Var)i_var.Obj.write).F_Type_);
						}
						// A variable type of any kind but INT counts as a mismatch.
						if (!(((C_Type)((C_Var)i_var.Obj).F_Type_.Obj).F_Kind==C_Type.E_kind_type.INT)) {
							i_nefor_type = true;
						}
						((C_Parser)F_Parse.Obj).M_Wait("]");
					} else {
						// Array form: the current source line is saved because
						// M_make_empty_last_square_brackets may rewrite it, and the finally block
						// puts it back even if parsing the array fails.
						i_saved_src = ((C_Parser)F_Parse.Obj).F_Source[((C_Parser)F_Parse.Obj).F_Line];
						try {
							// True only when the last brackets before the colon held text, as in
							// a[2 TO 5]; the array is then parsed from the rewritten a[]: alone.
							i_d_r_2 = M_make_empty_last_square_brackets();
							((C_For)i_for.Obj.write).F_Array = C_Expr.M_Recognize(F_Parse).Obj.Assign_hard(((C_For)i_for.Obj.write).F_Array);
							F_All_expr.Add_obj_hard(((C_For)i_for.Obj).F_Array);
							M_extract_new_operations(((C_For)i_for.Obj).F_Array, X_Block, 0);
						}
						finally {
							((C_Parser)F_Parse.Obj.write).F_Source[((C_Parser)F_Parse.Obj.write).F_Line] = i_saved_src;
						}
						// The expression must be an array, and its M_Type_expr must not be of kind
						// STRUCTURE.
						if (!((C_Expr)((C_For)i_for.Obj).F_Array.Obj).M_Is_array()) {
							M_err("An array must be specified to iterate in it");
						} else if (((C_Type)((C_Expr)((C_For)i_for.Obj).F_Array.Obj).M_Type_expr().Obj).F_Kind==C_Type.E_kind_type.STRUCTURE) {
							M_err("It is not allowed to loop on an array of structures");
						}
						// An untyped variable takes the array expression's type; a typed one must
						// be that same type object, or the mismatch is reported after the
						// branches.
						if (AL4_system.Is_none(((C_Var)i_var.Obj).F_Type_)) {
							((C_Var)i_var.Obj.write).F_Type_ = ((C_Expr)((C_For)i_for.Obj).F_Array.Obj).M_Type_expr().Obj.Assign_weak(((C_Var)i_var.Obj.write).F_Type_);
						}
						if (!(((C_Var)i_var.Obj).F_Type_==((C_Expr)((C_For)i_for.Obj).F_Array.Obj).M_Type_expr())) {
							i_nefor_type = true;
						}
						// The cut bracket contents are parsed now: with the line restored, the
						// position steps back one character into the original bracket text, and
						// the array serves as the compiler's F_Current_array until the finally
						// block puts the previous value back.
						if (i_d_r_2) {
							((C_Parser)F_Parse.Obj.write).F_Pos = ((C_Parser)F_Parse.Obj).F_Pos-1;
							i_saved_array = ((C_Compiler)M_comp(F_Parse).Obj).F_Current_array;
							try {
								((C_Compiler)M_comp(F_Parse).Obj.write).F_Current_array = ((C_For)i_for.Obj).F_Array.Obj.Assign_hard(((C_Compiler)M_comp(F_Parse).Obj.write).F_Current_array);
								((C_For)i_for.Obj.write).F_Range1 = C_Expr.M_Recognize_typed(F_Parse, 1).Obj.Assign_hard(((C_For)i_for.Obj.write).F_Range1);
								F_All_expr.Add_obj_hard(((C_For)i_for.Obj).F_Range1);
								M_extract_new_operations(((C_For)i_for.Obj).F_Range1, X_Block, 0);
								// Same TO or DOWNTO choice as in the integer form, setting
								// F_Downto on DOWNTO.
								int i_sw_2 = -1;
								i_k = ((C_Parser)F_Parse.Obj).M_Ident();
								if (i_k == "TO") i_sw_2 = 0;
								else if (i_k == "DOWNTO") i_sw_2 = 1;
								switch (i_sw_2) {
									case 0: 
									{
										break;
									}
									case 1: 
									{
										((C_For)i_for.Obj.write).F_Downto = true;
										break;
									}
									default: 
									{
										M_err("Waiting for TO or DOWNTO, but: : "+((C_Parser)F_Parse.Obj).M_Next20());
										break;
									}
								}
								((C_For)i_for.Obj.write).F_Range2 = C_Expr.M_Recognize_typed(F_Parse, 1).Obj.Assign_hard(((C_For)i_for.Obj.write).F_Range2);
								F_All_expr.Add_obj_hard(((C_For)i_for.Obj).F_Range2);
								M_extract_new_operations(((C_For)i_for.Obj).F_Range2, X_Block, 0);
							}
							finally {
								((C_Compiler)M_comp(F_Parse).Obj.write).F_Current_array = i_saved_array.Obj.Assign_hard(((C_Compiler)M_comp(F_Parse).Obj).F_Current_array);
							}
							((C_Parser)F_Parse.Obj).M_Wait("]");
						}
					}
					// Whenever Range1 was set, Range2 was set too, and both must be of kind INT;
					// array iteration without bracket contents has no Range1 and skips this.
					if (!AL4_system.Is_none(((C_For)i_for.Obj).F_Range1)) {
						i_d_r_2 = ((C_Type)((C_Expr)((C_For)i_for.Obj).F_Range1.Obj).M_Type_expr().Obj).F_Kind==C_Type.E_kind_type.INT;
						i_d_r_2 = i_d_r_2 && ((C_Type)((C_Expr)((C_For)i_for.Obj).F_Range2.Obj).M_Type_expr().Obj).F_Kind==C_Type.E_kind_type.INT;
						if (!i_d_r_2) {
							M_err("Range for iterations must be specified by two integer values");
						}
					}
					// Reports the deferred mismatch once, naming the variable's type and the array
					// expression's type.
					if (i_nefor_type) {
						i_k = "Type of loop variable";
						i_k = i_k+" ("+((C_Type)((C_Var)i_var.Obj).F_Type_.Obj).M_Whole_name()+") ";
						i_k = i_k+"is not the same as the type of the array";
						i_k = i_k+" ("+((C_Type)((C_Expr)((C_For)i_for.Obj).F_Array.Obj).M_Type_expr().Obj).M_Whole_name()+")";
						((C_Parser)F_Parse.Obj).M_Err(i_k);
					}
					// For the type kinds 5 and 7 of C_Type.E_kind_type, the loop variable's type
					// must be reachable through the current class or its imports.
					if (new FixAInt(new int[2]{5, 7}).Contains(((C_Type)((C_Var)i_var.Obj).F_Type_.Obj).F_Kind)) {
						M_check_type_imported(((C_Var)i_var.Obj).F_Type_, "FOR");
					}
					// Accepts an optional , UNROLL or , UNROLL(n) with n above 1; n may be left
					// out only for a braced or bracketed range whose two bounds are both CONST.
					if (((C_Parser)F_Parse.Obj).M_Symbol(",")) {
						((C_Parser)F_Parse.Obj).M_Wait("UNROLL");
						((C_For)i_for.Obj.write).F_Unroll = true;
						if (((C_Parser)F_Parse.Obj).M_Symbol("(")) {
							((C_For)i_for.Obj.write).F_Unroll_factor = ((C_Parser)F_Parse.Obj).M_Number();
							((C_Parser)F_Parse.Obj).M_Wait(")");
							if (!(((C_For)i_for.Obj).F_Unroll_factor>1)) {
								((C_Parser)F_Parse.Obj).M_Err("Unroll factor should be greater then 1");
							}
						} else if (!AL4_system.Is_none(((C_For)i_for.Obj).F_Array)) {
							((C_Parser)F_Parse.Obj).M_Err("Unroll factor should be specified for an array");
						} else if ((((C_Expr)((C_For)i_for.Obj).F_Range1.Obj).F_Operation!=C_Expr.E_operation.CONST || ((C_Expr)((C_For)i_for.Obj).F_Range2.Obj).F_Operation!=C_Expr.E_operation.CONST)) {
							((C_Parser)F_Parse.Obj).M_Err("Unroll factor should be specified in case when range is specified by not constant values");
						}
						// The compiler's F_Not_unroll switches unrolling off only after the syntax
						// has been checked, so a bad UNROLL clause is still reported.
						if (((C_Compiler)M_comp(F_Parse).Obj).F_Not_unroll) {
							((C_For)i_for.Obj.write).F_Unroll = false;
						}
					}
					// The FOR joins X_Block before its body is compiled, and the body goes into
					// the separate block i_b1.
					X_Block.Add_obj_hard(i_for);
					((C_Parser)F_Parse.Obj).M_Wait(":");
					// Pushing onto F_Nesting and raising F_nesting_level lets inner FOR checks and
					// BREAK or CONTINUE see this loop; both steps are undone after the body.
					F_Nesting.Add_obj_hard(i_for);
					F_nesting_level++;
					i_b1.Clear();
					M_compile_block(i_b1);
					int i_lmt_3 = i_b1.Count;
					int i_i_2 = 0;
					// Body statements are linked weakly from the FOR's F_Block_, while the current
					// function's F_Keep_statements takes the hard references; i_b1 releases its
					// own references in finally.
					for (; i_i_2<i_lmt_3; i_i_2++) {
						i_st = i_b1[i_i_2].Obj.Assign_hard(i_st);
						((C_For)i_for.Obj.write).F_Block_.Add_obj_weak(i_st);
						((C_Fun)((C_Compiler)M_comp(F_Parse).Obj.write).F_Current_fun.Obj.write).F_Keep_statements.Add_obj_hard(i_st);
					}
					F_Nesting.Remove(i_for);
					F_nesting_level--;
					((C_Parser)F_Parse.Obj).M_Want_semicolon("ending FOR started at line "+AL4_system.Str(i_line+1));
					// Warns when the variable is neither read nor written, unless its upper-cased
					// last name contains the parser's F_Dummy_word or F_Syntax_name is non-empty;
					// the parser line is pointed at the header for the warning and then restored.
					if (!((C_Var)i_var.Obj).F_Used_for_r && !((C_Var)i_var.Obj).F_Used_for_w && !C_String_functions.M_Upper(((C_Var)i_var.Obj).F_Names[((C_Var)i_var.Obj).F_Names.Count-1]).Contains(((C_Parser)F_Parse.Obj).F_Dummy_word) && ((C_Parser)F_Parse.Obj).F_Syntax_name.Equals("")) {
						i_saved_line = ((C_Parser)F_Parse.Obj).F_Line;
						try 
						{
							((C_Parser)F_Parse.Obj.write).F_Line = i_line;
							M_warn("Variable "+((C_Var)i_var.Obj).F_Names[((C_Var)i_var.Obj).F_Names.Count-1]+" is not used in the loop but it has not declared 'dummy'");
						}
						finally
						{
							((C_Parser)F_Parse.Obj.write).F_Line = i_saved_line;
						}
					}
				} catch (OutOfMemoryException i_e) {
					// Out of memory is reported; it is rethrown only while Recursion_counter is
					// above 1, otherwise the method returns.
					AL4_system.Any_exception(i_e);
					if (AL4_system.Recursion_counter>1) throw;
					return ;
				}
			}
			finally
			{
				// Each local starts as a None link and is released here on every exit path,
				// including the early INFINITE return.
				i_cl.Ref_dec_hard();
				i_var.Ref_dec_hard();
				i_nst.Ref_dec_hard();
				i_for.Ref_dec_hard();
				i_tp1.Ref_dec_hard();
				i_b1.Release_objects_hard();
				i_st.Ref_dec_hard();
			}
		}
		/// <summary>
		/// Works on the parser's current line. It finds the brackets that close just before the
		/// first colon after F_Pos, cuts the line back to that opening bracket followed by ]:, and
		/// returns true only if the cut contents were non-blank. For example, a[i][2 TO 5]: becomes
		/// a[i][]: and returns true, a[]: stays a[]: and returns false, and b: is left unchanged
		/// with false.
		/// </summary>
		public virtual bool M_make_empty_last_square_brackets()
		{
			if ((CNT_M_make_empty_last_square_brackets = CNT_M_make_empty_last_square_brackets+1) == 0) {
			}
			bool i_result = false;
			string i_src = "";
			bool i_qu = false;
			int i_i = 0;
			int i_b2 = 0;
			int i_ob = 0;
			int i_sb = 0;
			bool i_found = false;
			// Scans a copy of the line; only the final assignment writes back to F_Source.
			i_src = ((C_Parser)F_Parse.Obj).F_Source[((C_Parser)F_Parse.Obj).F_Line];
			i_qu = false;
			int i_lmt_1 = i_src.Length-1;
			i_i = 0;
			// Masks quoted text: each character after an opening quote, up to the closing one,
			// becomes a quote, so brackets or colons inside string literals do not affect the
			// scans below.
			for (; i_i<=i_lmt_1; i_i++) {
				if (AL4_system.Single_symbol(i_src, i_i).Equals("\"")) {
					i_qu = !i_qu;
				}
				if (i_qu) {
					i_src = AL4_system.Substring(i_src, 0, i_i-1)+'"'+AL4_system.Substring(i_src, i_i+1, i_src.Length-1);
				}
			}
			// Scans from F_Pos to the first colon, keeping in i_b2 the last non-whitespace
			// character before it; if that character is not ], the line is left as it is.
			i_b2 = -1;
			int i_lmt_2 = i_src.Length-1;
			i_i = ((C_Parser)F_Parse.Obj).F_Pos;
			for (; i_i<=i_lmt_2; i_i++) {
				if (!AL4_system.Single_symbol(i_src, i_i).Equals(":")) {
					if (!(" \t\r\n").Contains(AL4_system.Single_symbol(i_src, i_i))) {
						i_b2 = i_i;
					}
				} else {
					if (!AL4_system.Single_symbol(i_src, i_b2).Equals("]")) {
						return i_result;
					}
					break;
				}
			}
			// Walks back from just before that ] at depth 1, counting ] up and [ down, and stops
			// at the [ that brings the depth to 0; in a[i][2 TO 5] this is the second [.
			i_sb = 1;
			int i_lmt_3 = ((C_Parser)F_Parse.Obj).F_Pos+1;
			i_i = i_b2-1;
			for (; i_i>=i_lmt_3; i_i--) {
				int i_sw_1 = -1;
				string i_ch = AL4_system.Single_symbol(i_src, i_i);
				if (i_ch == "]") i_sw_1 = 0;
				else if (i_ch == "[") i_sw_1 = 1;
				switch (i_sw_1) {
					case 0: 
					{
						i_sb = i_sb+1;
						break;
					}
					case 1: 
					{
						i_sb = i_sb-1;
						if (!(i_sb>0)) {
							i_ob = i_i;
							i_found = true;
						}
						break;
					}
				}
				if (i_found) {
					break;
				}
			}
			// With no matching [ found, i_ob stays 0; unless F_Pos is also 0, that is below F_Pos
			// and the line is not changed.
			if (i_ob<((C_Parser)F_Parse.Obj).F_Pos) {
				return i_result;
			}
			// The new line keeps the text up to and including the [ and drops everything after it,
			// including whatever followed the colon.
			i_result = !C_String_functions.M_Trim(AL4_system.Substring(i_src, i_ob+1, i_b2-1)).Equals("");
			((C_Parser)F_Parse.Obj.write).F_Source[((C_Parser)F_Parse.Obj.write).F_Line] = AL4_system.Substring(((C_Parser)F_Parse.Obj).F_Source[((C_Parser)F_Parse.Obj).F_Line], 0, i_ob)+"]:";
			return i_result;
		}
		/// <summary>
		/// Accepts X_T when the class it belongs to is the current class: the class itself, or the
		/// holding class for a STRUCTURE. It also accepts a type whose second name is {Object}, or
		/// one imported by the current class, where debug imports also count while debug code is
		/// compiled. A failure reports an error naming the class or the record's class; a success
		/// records the class once in F_Used_imports_.
		/// </summary>
		public virtual void M_check_type_imported(Ref_obj X_T, string X_St)
		{
			if ((CNT_M_check_type_imported = CNT_M_check_type_imported+1) == 0) {
			}
			Ref_obj i_nts = C_Type.NoneObj_C_Type.hard_link;
			Ref_obj i_tun = C_Type.NoneObj_C_Type.hard_link;
			bool i_m = false;
			try {
				try
				{
					i_nts = ((C_Compiler)M_comp(F_Parse).Obj).F_Current_class.Obj.Assign_hard(i_nts);
					i_tun = X_T.Obj.Assign_hard(i_tun);
					if (((C_Type)X_T.Obj).F_Kind==C_Type.E_kind_type.STRUCTURE) {
						i_tun = ((C_Type)X_T.Obj).F_In_class_.Obj.Assign_hard(i_tun);
					}
					if (i_tun==i_nts) {
						return ;
					}
					if (((C_Type)i_tun.Obj).F_Names[1].Equals("{Object}")) {
						return ;
					}
					if (F_Compiling_debug && !((C_Type)i_nts.Obj).F_Debug_import_.Contains(i_tun) && !((C_Type)i_nts.Obj).F_Import_.Contains(i_tun)) {
						i_m = true;
					} else if (!F_Compiling_debug && !((C_Type)i_nts.Obj).F_Import_.Contains(i_tun)) {
						i_m = true;
					}
					if (i_m) {
						if (((C_Type)X_T.Obj).F_Kind==C_Type.E_kind_type.CLASS) {
							M_err("Variable has type of class which is not imported: "+((C_Type)X_T.Obj).M_Whole_name());
						} else {
							M_err("Variable has type of record located in class which is not imported: "+((C_Type)i_tun.Obj).M_Whole_name());
						}
					} else {
						if (!((C_Type)i_nts.Obj).F_Used_imports_.Contains(i_tun)) {
							((C_Type)i_nts.Obj.write).F_Used_imports_.Add_obj_weak(i_tun);
						}
					}
				} catch (OutOfMemoryException i_e) {
					AL4_system.Any_exception(i_e);
					if (AL4_system.Recursion_counter>1) throw;
					return ;
				}
			}
			finally
			{
				i_nts.Ref_dec_hard();
				i_tun.Ref_dec_hard();
			}
		}
		/// <summary>
		/// Marks the function as containing BREAK or CONTINUE and appends the statement built by
		/// M_handle_break_cont from code 4 and the current F_Nesting depth.
		/// </summary>
		public virtual void M_compile_break(DynAObj X_Block)
		{
			if ((CNT_M_compile_break = CNT_M_compile_break+1) == 0) {
			}
			try {
				try
				{
					F_Has_break_cont = true;
					X_Block.Add(M_handle_break_cont(4, F_Nesting.Count));
				} catch (OutOfMemoryException i_e) {
					AL4_system.Any_exception(i_e);
					if (AL4_system.Recursion_counter>1) throw;
					return ;
				}
			}
			finally
			{
			}
		}
		/// <summary>
		/// Same as M_compile_break except that M_handle_break_cont receives code 5.
		/// </summary>
		public virtual void M_compile_continue(DynAObj X_Block)
		{
			if ((CNT_M_compile_continue = CNT_M_compile_continue+1) == 0) {
			}
			try {
				try
				{
					F_Has_break_cont = true;
					X_Block.Add(M_handle_break_cont(5, F_Nesting.Count));
				} catch (OutOfMemoryException i_e) {
					AL4_system.Any_exception(i_e);
					if (AL4_system.Recursion_counter>1) throw;
					return ;
				}
			}
			finally
			{
			}
		}
	}
}
