/*
 * Turns one parsed assignment node into C# statement text, picking the form from the destination's
 * shape and type. Indexed object elements get set_obj calls, object variables get
 * AL4_object.Object_assign_*, string characters are rewritten with Change_single_symbol, arrays
 * are cast, cleared or sliced, and anything else becomes "dest = source;". After an object store,
 * M_finish_assign_object adds pending field initialisation, then a constructor call found up the
 * base chain. M_gen_init_new_obj feeds that initialisation back through
 * M_generate_assign_or_append, with its targets pointed at the new object. F_is_left_side is set
 * around destination text and restored in finally blocks, and F_close_br is cleared after use.
 */
namespace AL4_project {
	using System;
	using AL4;
	public partial class C_Generator: AL4.AL4_object {
		/// <summary>
		/// Tests the cases in a fixed order and returns at the first match, so the more specific
		/// destination shapes win. The order is indexed object element, object variable, doubly
		/// indexed string character, string character, string array element, then the general path.
		/// Ignored assignments and the trap case below give empty text.
		/// </summary>
		public virtual string M_generate_assign (AL4.Ref_obj X_A) {
			if ((CNT_M_generate_assign = CNT_M_generate_assign + 1) == 0) {/* Next line for debugging */}
			// The check runs before the try, so a throw here is not caught by this call and does
			// not decrement. Every call that gets past it increments here and decrements in the
			// finally block, leaving the shared counter as it found it.
			if (AL4.AL4_system.Recursion_counter > 128) throw new AL4.TooDeepRecursionException();
			AL4.AL4_system.Recursion_counter++;
			// Both type references start as hard links to the NONE type, so the finally block can
			// release them whether or not a branch reassigned them.
			AL4.Ref_obj LC_type_dest = C_Type.NoneObj_C_Type.hard_link;
			AL4.Ref_obj LC_type_left = C_Type.NoneObj_C_Type.hard_link;
			try {
				string R_out = "";
				if (((C_Assign) X_A.Obj).F_Ignore) {
					return R_out;
				}
				// Outside test and debugging modes, an assignment whose source calls a TRAP
				// function is dropped when that function's trap field names this same function as
				// its trap add.
				if (!((C_Compiler) F_Comp.Obj).F_TEST_value && !((C_Compiler) F_Comp.Obj).F_Debugging && ((C_Fun) ((C_Expr) ((C_Assign) X_A.Obj).F_Source.Obj).F_Fun_.Obj).F_Modifiers[C_Fun.E_fun_mod.TRAP] && ((C_Var) ((C_Fun) ((C_Expr) ((C_Assign) X_A.Obj).F_Source.Obj).F_Fun_.Obj).F_Trap_field.Obj).F_Trap_add_ == ((C_Expr) ((C_Assign) X_A.Obj).F_Source.Obj).F_Fun_) {
					return R_out;
				}
				// Requires a real destination that is not the NONE constant. Otherwise only
				// indentation is emitted and the source stands as a bare expression statement.
				if (!AL4.AL4_system.Is_none(((C_Assign) X_A.Obj).F_Dest) && ((C_Expr) ((C_Assign) X_A.Obj).F_Dest.Obj).F_Var_arg != ((C_Compiler) F_Comp.Obj).F_NONE_c) {
					// Storing into an object element of an array or fixed array becomes a set_obj(index,
					// value) call on the array, not a C# assignment.
					if (new AL4.FixAInt (new int[]{C_Type.E_kind_type.CLASS,C_Type.E_kind_type.STRUCTURE}).Contains(((C_Type) ((C_Expr) ((C_Assign) X_A.Obj).F_Dest.Obj).M_Type_expr().Obj).F_Kind) && ((C_Expr) ((C_Assign) X_A.Obj).F_Dest.Obj).F_Operation == C_Expr.E_operation.INDEX) {
						// Destination text is generated with F_is_left_side set. The saved value
						// is put back in finally, so an exception cannot leave the flag changed
						// for later expressions.
						bool LC_isleft_saved = F_is_left_side;
						try {
							F_is_left_side = true;
							// For destination items[k] and source call f(), this and the next line
							// emit "items.set_obj(k, f());".
							R_out += F_spaces + M_gen_expr (((C_Expr) ((C_Assign) X_A.Obj).F_Dest.Obj).F_Arg1_)+".set_obj("; 
						} finally { 
							F_is_left_side = LC_isleft_saved;
						}
						R_out += M_gen_expr (((C_Expr) ((C_Assign) X_A.Obj).F_Dest.Obj).F_Arg2_)+", "+M_gen_obj_expr (((C_Assign) X_A.Obj).F_Source,((C_Expr) ((C_Assign) X_A.Obj).F_Dest.Obj).M_Type_expr())+");";
						// After set_obj, the stored call result is released once more: with
						// Ref_dec_hard for a hard destination and Ref_dec_weak for a weak one.
						// Sources that are not calls get no release line.
						if (((C_Expr) ((C_Assign) X_A.Obj).F_Source.Obj).F_Operation == C_Expr.E_operation.FUN && !((C_Expr) ((C_Assign) X_A.Obj).F_Dest.Obj).M_Is_weak()) {
							R_out += "\r\n"+F_spaces+M_gen_expr (((C_Assign) X_A.Obj).F_Dest)+".Ref_dec_hard();";
						}
						if (((C_Expr) ((C_Assign) X_A.Obj).F_Source.Obj).F_Operation == C_Expr.E_operation.FUN && ((C_Expr) ((C_Assign) X_A.Obj).F_Dest.Obj).M_Is_weak()) {
							R_out += "\r\n"+F_spaces+M_gen_expr (((C_Assign) X_A.Obj).F_Dest)+".Ref_dec_weak();";
						}
						R_out += M_finish_assign_object (X_A);
						return R_out;
					}
					//dest obj
					bool N_new_type = !((C_Expr) ((C_Assign) X_A.Obj).F_Dest.Obj).M_Is_array();
					// The destination type stays in LC_type_dest for the rest of the method,
					// because the string and field cases below test its kind too. It is released
					// in the outer finally.
					LC_type_dest =((C_Expr) ((C_Assign) X_A.Obj).F_Dest.Obj).M_Type_expr().Obj.Assign_hard(LC_type_dest);
					// This path is taken only when the destination expression is not an array and
					// its type kind is CLASS or STRUCTURE. Such values go through
					// Object_assign_hard or Object_assign_weak, which do the reference counting.
					N_new_type = N_new_type && new AL4.FixAInt (new int[]{C_Type.E_kind_type.CLASS,C_Type.E_kind_type.STRUCTURE}).Contains(((C_Type) LC_type_dest.Obj).F_Kind);
					if (N_new_type) {
						// With hard destination x and source call f(), this builds
						// "AL4_object.Object_assign_hard_noincref(ref x, f().Obj);". A weak
						// destination with a call to a function without NEW gets
						// Object_assign_weak with no suffix.
						R_out += F_spaces + (("AL4_object.Object_assign_"));
						if (((C_Expr) ((C_Assign) X_A.Obj).F_Dest.Obj).M_Is_weak()) {
							R_out += "weak";
						} else {
							R_out += "hard";
						}
						// A call hands its RESULT's reference on (as the set_obj path above takes
						// it), so a hard destination and any NEW function take the _noincref
						// variant, which does not add a reference.
						if (((C_Expr) ((C_Assign) X_A.Obj).F_Source.Obj).F_Operation == C_Expr.E_operation.FUN && (((C_Fun) ((C_Expr) ((C_Assign) X_A.Obj).F_Source.Obj).F_Fun_.Obj).F_Modifiers[C_Fun.E_fun_mod.NEW] || !((C_Expr) ((C_Assign) X_A.Obj).F_Dest.Obj).M_Is_weak())) {
							R_out += "_noincref";
						}
						bool LC_isleft_saved = F_is_left_side;
						try {
							F_is_left_side = true;
							R_out += "(ref " + M_gen_expr (((C_Assign) X_A.Obj).F_Dest);
						} finally { 
							F_is_left_side = LC_isleft_saved;
						}
						// M_gen_obj_expr gets the destination type so that a NONE source becomes
						// that type's none value and BYTE values get a cast.
						R_out += ", " + M_gen_obj_expr (((C_Assign) X_A.Obj).F_Source, LC_type_dest);
						R_out += ".Obj);" + M_finish_assign_object (X_A);
						return R_out;
					}
					//dest string
					if (((C_Expr) ((C_Assign) X_A.Obj).F_Dest.Obj).F_Operation == C_Expr.E_operation.INDEX && ((C_Expr) ((C_Expr) ((C_Assign) X_A.Obj).F_Dest.Obj).F_Arg1_.Obj).F_Operation == C_Expr.E_operation.INDEX) {
						//array obj
						bool LC_isleft_saved = F_is_left_side;
						try {
							F_is_left_side = true;
							R_out += F_spaces + M_gen_expr (((C_Expr) ((C_Expr) ((C_Assign) X_A.Obj).F_Dest.Obj).F_Arg1_.Obj).F_Arg1_);
							R_out += ".set_str(" + M_gen_expr (((C_Expr) ((C_Expr) ((C_Assign) X_A.Obj).F_Dest.Obj).F_Arg1_.Obj).F_Arg2_);
						} finally { 
							F_is_left_side = LC_isleft_saved;
						}
						R_out += ", AL4_system.Change_single_symbol(" + M_gen_expr (((C_Expr) ((C_Expr) ((C_Assign) X_A.Obj).F_Dest.Obj).F_Arg1_.Obj).F_Arg1_);
						R_out += ".get_str(" + M_gen_expr (((C_Expr) ((C_Expr) ((C_Assign) X_A.Obj).F_Dest.Obj).F_Arg1_.Obj).F_Arg2_) + ")";
						R_out += ", " + M_gen_expr (((C_Expr) ((C_Assign) X_A.Obj).F_Dest.Obj).F_Arg2_);
						R_out += ", " + M_gen_expr (((C_Assign) X_A.Obj).F_Source) + "));";
						return R_out;
					}
					// A character s[j] of a single string becomes "s =
					// AL4_system.Change_single_symbol(s, j, src);", where only the first s is
					// generated as a left side.
					if (((C_Expr) ((C_Assign) X_A.Obj).F_Dest.Obj).F_Operation == C_Expr.E_operation.INDEX && !((C_Expr) ((C_Expr) ((C_Assign) X_A.Obj).F_Dest.Obj).F_Arg1_.Obj).M_Is_array() && ((C_Type) LC_type_dest.Obj).F_Kind == C_Type.E_kind_type.STR) {
						//fixed / dynamic string
						bool LC_isleft_saved = F_is_left_side;
						try {
							F_is_left_side = true;
							R_out += F_spaces + M_gen_expr (((C_Expr) ((C_Assign) X_A.Obj).F_Dest.Obj).F_Arg1_);
							R_out += " = AL4_system.Change_single_symbol(";
						} finally { 
							F_is_left_side = LC_isleft_saved;
						}
						R_out += M_gen_expr (((C_Expr) ((C_Assign) X_A.Obj).F_Dest.Obj).F_Arg1_);
						R_out += ", " + M_gen_expr (((C_Expr) ((C_Assign) X_A.Obj).F_Dest.Obj).F_Arg2_);
						R_out += ", " + M_gen_expr (((C_Assign) X_A.Obj).F_Source) + ");";
						return R_out;
					}
					// An element of a string array. With F_close_br unset this emits "dest =
					// src;". With it set, the source is appended directly and closed with ");",
					// and the flag is cleared so it affects only this statement.
					if (((C_Expr) ((C_Assign) X_A.Obj).F_Dest.Obj).F_Operation == C_Expr.E_operation.INDEX && ((C_Type) LC_type_dest.Obj).F_Kind == C_Type.E_kind_type.STR && ((C_Expr) ((C_Expr) ((C_Assign) X_A.Obj).F_Dest.Obj).F_Arg1_.Obj).M_Is_array()) {
						bool LC_isleft_saved = F_is_left_side;
						try {
							F_is_left_side = true;
							R_out += F_spaces + M_gen_expr (((C_Assign) X_A.Obj).F_Dest);
						} finally { 
							F_is_left_side = LC_isleft_saved;
						}
						if (!F_close_br) {
							R_out += " = " + M_gen_expr (((C_Assign) X_A.Obj).F_Source) + ";";
						} else {
							R_out += M_gen_expr (((C_Assign) X_A.Obj).F_Source) + ");";
							F_close_br = false;
						}
						return R_out;
					}
					
					LC_type_left = ((C_Expr) ((C_Expr) ((C_Assign) X_A.Obj).F_Dest.Obj).F_Arg1_.Obj).M_Type_expr().Obj.Assign_hard(LC_type_left);
					bool C_found = ((C_Expr) ((C_Assign) X_A.Obj).F_Dest.Obj).F_Operation == C_Expr.E_operation.FIELD;
					C_found = C_found && new AL4.FixAInt (new int[]{C_Type.E_kind_type.CLASS,C_Type.E_kind_type.STRUCTURE}).Contains(((C_Type) LC_type_dest.Obj).F_Kind);
					C_found = C_found && ((C_Type) LC_type_left.Obj).F_Kind == C_Type.E_kind_type.CLASS;
					C_found = C_found && ((C_Type) LC_type_left.Obj).M_Has_destructors();
					// For an object field of a class object whose type has destructors, the assignment
					// is guarded so it runs only when the owner is not the NONE object.
					if (C_found) {
						// Builds an unbraced if that governs the next generated line. For owner p
						// the text is "if (!(p).Obj.Is_NONE_object)". When the text so far ends
						// with "(Result)", .Obj is left out.
						R_out += F_spaces + "if (!(";
						R_out += M_gen_expr (((C_Expr) ((C_Assign) X_A.Obj).F_Dest.Obj).F_Arg1_) + ")";
						if (!C_String_functions.M_Ending(R_out, "(Result)") && !C_String_functions.M_Ending(R_out, "Result")) {
							R_out += ".Obj";
						}
						R_out += ".Is_NONE_object)";
						R_out += "\r\n";
					}
					
					bool LC_isleft_saved3 = F_is_left_side;
					try {
						F_is_left_side = true;
						// For fixed destination d and source a[from..to], this emits
						// "d.Dispose();" and then "d = new " plus the M_type_gen text plus "(a,
						// from, to);".
						if (((C_Expr) ((C_Assign) X_A.Obj).F_Dest.Obj).M_Is_fixed() && ((C_Expr) ((C_Assign) X_A.Obj).F_Source.Obj).F_Operation == C_Expr.E_operation.INDEX && !AL4.AL4_system.Is_none(((C_Expr) ((C_Assign) X_A.Obj).F_Source.Obj).F_Arg3_)) {
							//dest fixed and dest := fixed[from..to]
							R_out += F_spaces + M_gen_expr (((C_Assign) X_A.Obj).F_Dest) + ".Dispose();" + "\r\n";
							R_out += F_spaces + M_gen_expr (((C_Assign) X_A.Obj).F_Dest) + " = ";
							bool LC_isleft_saved = F_is_left_side;
	try {
		// The constructor arguments are right-side expressions, so the flag is cleared here. This
		// inner finally restores it before the outer one runs.
		F_is_left_side = false;
							R_out += "new " + M_type_gen (LC_type_dest, "AF");
							R_out += "(" + M_gen_expr (((C_Expr) ((C_Assign) X_A.Obj).F_Source.Obj).F_Arg1_);
							R_out += ", " + M_gen_expr (((C_Expr) ((C_Assign) X_A.Obj).F_Source.Obj).F_Arg2_);
							R_out += ", " + M_gen_expr (((C_Expr) ((C_Assign) X_A.Obj).F_Source.Obj).F_Arg3_) + ");";
							return R_out;
} finally {
	
	F_is_left_side = LC_isleft_saved;
}
						}
						
						// An array set to NONE, by a missing source or the NONE constant, is
						// emptied in place instead of being reassigned: Nullify for fixed arrays,
						// Clear for dynamic ones. The variable is also added to F_do_not_release.
						if (((C_Expr) ((C_Assign) X_A.Obj).F_Dest.Obj).M_Is_array() && (AL4.AL4_system.Is_none(((C_Assign) X_A.Obj).F_Source) || ((C_Var) ((C_Expr) ((C_Assign) X_A.Obj).F_Source.Obj).F_Var_arg.Obj).F_Constant_value.Equals("NONE"))) {
							F_do_not_release.Add_obj_hard(((C_Expr) ((C_Assign) X_A.Obj).F_Dest.Obj).F_Var_arg);
							if (((C_Expr) ((C_Assign) X_A.Obj).F_Dest.Obj).M_Is_fixed()) {
								R_out += F_spaces + M_gen_expr (((C_Assign) X_A.Obj).F_Dest) + ".Nullify();";
							} else {
								R_out += F_spaces + M_gen_expr (((C_Assign) X_A.Obj).F_Dest) + ".Clear();";
							}
							return R_out;
						}
						if (((C_Expr) ((C_Assign) X_A.Obj).F_Dest.Obj).M_Is_array()) {
							// Other array stores cast the source to the destination's array type
							// text, "d = (type)src;". The suffix passed to M_type_gen depends on
							// whether the destination is fixed.
							R_out += F_spaces + M_gen_expr (((C_Assign) X_A.Obj).F_Dest) + " = (";
							bool LC_isleft_saved_array_fixed = ((C_Expr) ((C_Assign) X_A.Obj).F_Dest.Obj).M_Is_fixed();
							bool LC_isleft_saved = F_is_left_side;
							try {
								F_is_left_side = false;
							R_out += M_type_gen (LC_type_dest, "A" + M_F_if (LC_isleft_saved_array_fixed));
							R_out += ")" + M_gen_expr (((C_Assign) X_A.Obj).F_Source) + ";";
							return R_out;
} finally {
							F_is_left_side = LC_isleft_saved;
						}
						}
						// General case: only the destination text is emitted here. " = " follows
						// unless F_close_br is set or there is no source.
						R_out += F_spaces + M_gen_expr (((C_Assign) X_A.Obj).F_Dest);
					} finally { 
						F_is_left_side = LC_isleft_saved3;
					}
					if (! F_close_br && ! AL4.AL4_system.Is_none (((C_Assign) X_A.Obj).F_Source)) {
						R_out += " = ";
					}
				} else {
					// Without a destination the line holds only indentation, which the
					// dummy-variable test below detects by trimming.
					R_out += F_spaces;
				}
				// With no source, the statement is just the destination text, or nothing, followed
				// by a semicolon.
				if (!AL4.AL4_system.Is_none(((C_Assign) X_A.Obj).F_Source)) {
					// The original destination is kept here and put back in the finally block. The
					// dummy path below replaces F_Dest on the shared node, and
					// M_finish_assign_object must see that temporary.
					Ref_obj X_new_dest=((C_Assign) X_A.Obj).F_Dest;
					try {
						// A bare expression that is not a call (plain, base or system function) or new
						// cannot stand as a C# statement. It is wrapped as "var dummyN = ..." with a
						// fresh counter value, and a temporary destination variable is created for
						// later steps. The original destination is restored in the finally block.
						if (C_String_functions.M_Trim(R_out).Equals("") && ! new FixAInt(new int[]{C_Expr.E_operation.FUN, C_Expr.E_operation.NEW_OBJ, C_Expr.E_operation.BASE_FUN, C_Expr.E_operation.SYSTEM_FUN}).Contains(((C_Expr) ((C_Assign) X_A.Obj).F_Source.Obj).F_Operation)) {
							// C_statement is not allowed in this place
							F_dummy_var = F_dummy_var + 1;
							// With F_dummy_var previously 2, this emits "var dummy3 = ". The
							// replacement destination is a new VAR expression over a new C_Var
							// that is weakly typed with the source's type, given F_Line 0,
							// constructed and named to match. Each New() result is released once
							// after Assign_hard stores it.
							R_out = "var dummy" + AL4.AL4_system.Str(F_dummy_var) + " = ";
							( (C_Assign) X_A.Obj.write).F_Dest = C_Expr.New().Obj.Assign_hard( ( (C_Assign) X_A.Obj.write).F_Dest);
							( (C_Assign) X_A.Obj).F_Dest.Ref_dec_hard();
							( (C_Expr) ( (C_Assign) X_A.Obj.write).F_Dest.Obj.write).F_Operation = C_Expr.E_operation.VAR;
							( (C_Expr) ( (C_Assign) X_A.Obj.write).F_Dest.Obj.write).F_Var_arg = C_Var.New().Obj.Assign_hard( ( (C_Expr) ( (C_Assign) X_A.Obj.write).F_Dest.Obj.write).F_Var_arg);
							((C_Expr) ((C_Assign) X_A.Obj).F_Dest.Obj).F_Var_arg.Ref_dec_hard();
							( (C_Var) ( (C_Expr) ( (C_Assign) X_A.Obj.write).F_Dest.Obj.write).F_Var_arg.Obj.write).F_Line = 0;
							( (C_Var) ( (C_Expr) ( (C_Assign) X_A.Obj.write).F_Dest.Obj.write).F_Var_arg.Obj.write).F_Type_ = ( (C_Expr) ( (C_Assign) X_A.Obj).F_Source.Obj).M_Type_expr().Obj.Assign_weak( ( (C_Var) ( (C_Expr) ( (C_Assign) X_A.Obj.write).F_Dest.Obj.write).F_Var_arg.Obj.write).F_Type_);
							( (C_Var) ((C_Expr) ((C_Assign) X_A.Obj).F_Dest.Obj).F_Var_arg.Obj).M__Construct();
							( (C_Var) ((C_Expr) ((C_Assign) X_A.Obj).F_Dest.Obj).F_Var_arg.Obj).M_Set_final_name("dummy" + AL4.AL4_system.Str(F_dummy_var));
						}
						// A NONE source becomes the none value of the destination type. With no
						// destination, LC_type_dest is still the NONE type here.
						if (((C_Expr) ((C_Assign) X_A.Obj).F_Source.Obj).F_Var_arg == ((C_Compiler) F_Comp.Obj).F_NONE_c) {
							R_out += M_gen_none_val (LC_type_dest);
						} else {
							string LC_res2 = M_remove_br (M_gen_expr (((C_Assign) X_A.Obj).F_Source));
							// Destinations of enum or byte kind always get a (byte)(...) cast
							// around the source.
							if (new FixAInt(new int[]{C_Type.E_kind_type.ENUM, C_Type.E_kind_type.BYTE}).Contains(((C_Type) LC_type_dest.Obj).F_Kind)) {
								// For example, source "x + 1" becomes "(byte)(x + 1)".
								LC_res2 = "(byte)("+LC_res2+")";
							}
							R_out += LC_res2;
						}
						// When F_close_br is set, a closing bracket follows the source. The flag
						// is then cleared either way, so the next statement starts without it.
						if (F_close_br) {
							R_out += ")";
						}
						F_close_br = false;
						R_out += ";" + M_finish_assign_object (X_A);
						return R_out;
					} finally { 
						( (C_Assign)X_A.Obj.write).F_Dest = X_new_dest.Obj.Assign_hard( ( (C_Assign)X_A.Obj).F_Dest);
					}
				}
				R_out += ";";
				F_close_br = false;
				return R_out;
			}
			catch (System.OutOfMemoryException e) {
				AL4.AL4_system.Any_exception(e);
				// The counter still counts this call, since the finally block has not run yet. The
				// outermost call therefore sees 1, reports and returns empty text, while nested
				// calls rethrow to it.
				if (AL4.AL4_system.Recursion_counter > 1) throw;
				return "";
			} catch (AL4.TooDeepRecursionException e) {
				AL4.AL4_system.Any_exception(e);
				if (AL4.AL4_system.Recursion_counter > 1) throw;
				return "";
			} finally {
				AL4.AL4_system.Recursion_counter--;
				// Releases whatever the type locals hold, including values the branches above
				// reassigned.
				LC_type_dest.Ref_dec_hard();
				LC_type_left.Ref_dec_hard();
			}
		}
		/// <summary>
		/// Builds the value text for an object stored into a destination of type X_T. For source
		/// f() owned by p it gives "f().Owned_by(p)". It does not touch the recursion counter, so
		/// its catch relies on the callers' count.
		/// </summary>
		public virtual string M_gen_obj_expr (AL4.Ref_obj X_E, AL4.Ref_obj X_T) {
			if ((CNT_M_gen_obj_expr = CNT_M_gen_obj_expr + 1) == 0) {/* Next line for debugging */}
			string R_out = "";
			try {
				if (((C_Expr) X_E.Obj).F_Var_arg == ((C_Compiler) F_Comp.Obj).F_NONE_c) {
					R_out = M_gen_none_val (X_T);
				} else {
					R_out = M_gen_expr (X_E);
				}
				// An item of a BYTE array (Insert, Remove, Find) is cast to byte, as an appended one is.
				if (((C_Type) X_T.Obj).F_Kind == C_Type.E_kind_type.BYTE) R_out = "(byte)(" + M_remove_br (R_out) + ")";
				if (!AL4.AL4_system.Is_none(((C_Expr) X_E.Obj).F_Owned_)) {
					R_out += ".Owned_by(" + M_gen_expr (((C_Expr) X_E.Obj).F_Owned_) + ")";
				}
				return R_out;
			}
			catch (System.OutOfMemoryException e) {
				AL4.AL4_system.Any_exception(e);
				if (AL4.AL4_system.Recursion_counter > 1) throw;
				return "";
			} finally {
			}
		}
		/// <summary>
		/// Produces the text that follows an object store. A pending F_new_init first gives its
		/// field lines, then a constructor call on the destination. If the source names a
		/// collecting array, "arr.Add(dest);" is added last. It reads F_Source unconditionally, so
		/// the assignment must have a source.
		/// </summary>
		public virtual string M_finish_assign_object (AL4.Ref_obj X_A) {
			if ((CNT_M_finish_assign_object = CNT_M_finish_assign_object + 1) == 0) {/* Next line for debugging */}
			string R_out = "";
			AL4.Ref_obj E_LC_type_of_new_var = C_Type.NoneObj_C_Type.hard_link;
			string LC_new_init = "";
			try {
				if (! AL4.AL4_system.Is_none(F_new_init)) {
					// The source expression's type decides which constructor M_gen_call_construct
					// finds.
					E_LC_type_of_new_var = ((C_Expr) ((C_Assign) X_A.Obj).F_Source.Obj).M_Type_expr().Obj.Assign_hard(E_LC_type_of_new_var);
					R_out += "\r\n" + M_gen_init_new_obj (X_A);
					if (! AL4.AL4_system.Is_none(((C_Assign) X_A.Obj).F_Dest)) {
						LC_new_init = M_gen_call_construct (E_LC_type_of_new_var, M_gen_expr (((C_Assign) X_A.Obj).F_Dest));
					}
					// Empty when no type in the base chain has a constructor, and then no line is
					// added.
					if (! LC_new_init.Equals("")) {
						R_out += "\r\n" + F_spaces + LC_new_init;
					}
				}
				if (! AL4.AL4_system.Is_none(((C_Expr) ((C_Assign) X_A.Obj).F_Source.Obj).F_Array_))  {
					R_out += "\r\n" + F_spaces;
					R_out += M_gen_expr (((C_Expr) ((C_Assign) X_A.Obj).F_Source.Obj).F_Array_);
					R_out += ".Add(" + M_gen_expr (((C_Assign) X_A.Obj).F_Dest) + ");";
				}
				return R_out;
			}
			catch (System.OutOfMemoryException e) {
				AL4.AL4_system.Any_exception(e);
				if (AL4.AL4_system.Recursion_counter > 1) throw;
				return "";
			} finally {
				E_LC_type_of_new_var.Ref_dec_hard();
			}
		}
		/// <summary>
		/// Walks from X_C through its F_Base_ chain and returns the call for the first constructor
		/// found. That gives "((T)(p.Obj)).Do.Init();" for X_Th "p", or "((T)(this)).Do.Init();"
		/// when X_Th is "this". Returns empty text when the chain reaches NONE without a
		/// constructor.
		/// </summary>
		public static string M_gen_call_construct (AL4.Ref_obj X_C, string X_Th) {
			if ((CNT_M_gen_call_construct = CNT_M_gen_call_construct + 1) == 0) {/* Next line for debugging */}
			string R_out = "";
			AL4.Ref_obj E_LC_T = C_Type.NoneObj_C_Type.hard_link;
			int LC_cnt;
			try {
				E_LC_T = X_C.Obj.Assign_hard(E_LC_T);
				LC_cnt = 0;
				int A_33 = 0;
				int F_33 = 2147483647-1;
				for (LC_cnt = A_33; LC_cnt <= F_33; LC_cnt++) {
					if (AL4.AL4_system.Is_none(E_LC_T)) {
						break;
					}
					if (! AL4.AL4_system.Is_none(((C_Type) E_LC_T.Obj).F_Construct)) {
						R_out = "((" + ((C_Type) E_LC_T.Obj).F_Final_name + ")(" + X_Th;
						if (! X_Th.Equals("this")) {
							R_out += ".Obj";
						}
						R_out += ")).Do." + ((C_Fun) ((C_Type) E_LC_T.Obj).F_Construct.Obj).F_Final_name + "();";
						return R_out;
					}
					E_LC_T = ((C_Type) E_LC_T.Obj).F_Base_.Obj.Assign_hard(E_LC_T);
				}
				return R_out;
			}
			catch (System.OutOfMemoryException e) {
				AL4.AL4_system.Any_exception(e);
				if (AL4.AL4_system.Recursion_counter > 1) throw;
				return "";
			} finally {
				E_LC_T.Ref_dec_hard();
			}
		}
		/// <summary>
		/// Generates the initialisation statements of the pending F_new_init expression for the
		/// object just stored in X_A's destination. Each statement is temporarily pointed at that
		/// destination through a field's owner, a call's this, or an indexed field's owner. The old
		/// link is restored in finally, so the shared init tree is unchanged afterwards.
		/// </summary>
		public virtual string M_gen_init_new_obj (AL4.Ref_obj X_A) {
			if ((CNT_M_gen_init_new_obj = CNT_M_gen_init_new_obj + 1) == 0) {/* Next line for debugging */}
			string R_out = "";
			AL4.Ref_obj E_LC_last_source = C_Expr.NoneObj_C_Expr.hard_link;
			AL4.Ref_obj E_LC_statement = C_Statement.NoneObj_C_Statement.hard_link;
			AL4.Ref_obj E_LC_ass_init = C_Assign.NoneObj_C_Assign.hard_link;
			try {
				E_LC_last_source = F_new_init.Obj.Assign_hard(E_LC_last_source);
				// F_new_init is cleared before any statement is generated. M_finish_assign_object,
				// reached again through the nested assignments, then does not reapply the same
				// initialiser.
				F_new_init = C_Expr.NoneObj_C_Expr.hard_link.Obj.Assign_hard(F_new_init);
				int A_34 = 0;
				// The bound is read once. With no assignments it is -1, the loop does not run, and
				// the result is empty text.
				int F_34 = ((C_Expr) E_LC_last_source.Obj).F_Assignments_.Count-1;
				for (int LC_i = A_34; LC_i <= F_34; LC_i++) {
					E_LC_statement = ((C_Expr) E_LC_last_source.Obj).F_Assignments_[LC_i].Obj.Assign_hard(E_LC_statement);
					E_LC_ass_init = AL4.AL4_system.As_obj (E_LC_statement, C_Assign.NoneObj_C_Assign.hard_link).Obj.Assign_hard(E_LC_ass_init);
					// Only the destination operation decides the handling; operations with no case
					// emit nothing.
					switch (((C_Expr) ((C_Assign) E_LC_ass_init.Obj).F_Dest.Obj).F_Operation) {
						case C_Expr.E_operation.FIELD:
							// The field's owner is swapped for the outer destination while it is
							// generated, so the field is set on the new object.
							AL4.Ref_obj LC_history = ((C_Expr) ((C_Assign) E_LC_ass_init.Obj).F_Dest.Obj).F_Arg1_;
							try {
								( (C_Expr) ( (C_Assign) E_LC_ass_init.Obj.write).F_Dest.Obj.write).F_Arg1_ =((C_Assign) X_A.Obj).F_Dest.Obj.Assign_weak(( (C_Expr) ( (C_Assign) E_LC_ass_init.Obj.write).F_Dest.Obj.write).F_Arg1_);
								
							R_out += "\r\n" + M_generate_assign_or_append (E_LC_ass_init);
							} finally { 
								( (C_Expr) ( (C_Assign) E_LC_ass_init.Obj.write).F_Dest.Obj.write).F_Arg1_ =LC_history.Obj.Assign_weak(((C_Expr) ((C_Assign) E_LC_ass_init.Obj).F_Dest.Obj).F_Arg1_);
							}
						break;
						case C_Expr.E_operation.UNKNOWN:
							// A call with no destination gets the new object as its this; other
							// sources are generated unchanged. Both go straight to
							// M_generate_assign, not through the assign-or-append switch.
							if (((C_Expr) ((C_Assign) E_LC_ass_init.Obj).F_Source.Obj).F_Operation == C_Expr.E_operation.FUN) {
								AL4.Ref_obj LC_history2 = ((C_Expr) ((C_Assign) E_LC_ass_init.Obj).F_Source.Obj).F_This_;
								try {
									( (C_Expr) ( (C_Assign) E_LC_ass_init.Obj.write).F_Source.Obj.write).F_This_ =((C_Assign) X_A.Obj).F_Dest.Obj.Assign_weak(( (C_Expr) ( (C_Assign) E_LC_ass_init.Obj.write).F_Source.Obj.write).F_This_);
									
								R_out += "\r\n" + M_generate_assign (E_LC_ass_init);
								} finally { 
									( (C_Expr) ( (C_Assign) E_LC_ass_init.Obj.write).F_Source.Obj.write).F_This_ =LC_history2.Obj.Assign_weak(((C_Expr) ((C_Assign) E_LC_ass_init.Obj).F_Source.Obj).F_This_);
								}
							} else {
								R_out += "\r\n" + M_generate_assign (E_LC_ass_init);
							}
						break;
						case C_Expr.E_operation.INDEX:
							// Only an indexed field, such as arr[k] where arr is a field, can be
							// redirected. Any other indexed target is reported as an error.
							if (((C_Expr) ((C_Expr) ((C_Assign) E_LC_ass_init.Obj).F_Dest.Obj).F_Arg1_.Obj).F_Operation == C_Expr.E_operation.FIELD) {
								//Array of this example
								AL4.Ref_obj LC_history3 = ((C_Expr) ((C_Expr) ((C_Assign) E_LC_ass_init.Obj).F_Dest.Obj).F_Arg1_.Obj).F_Arg1_;
								try {
									( (C_Expr) ( (C_Expr) ( (C_Assign) E_LC_ass_init.Obj.write).F_Dest.Obj.write).F_Arg1_.Obj.write).F_Arg1_ = ((C_Assign) X_A.Obj).F_Dest.Obj.Assign_weak(( (C_Expr) ( (C_Expr) ( (C_Assign) E_LC_ass_init.Obj.write).F_Dest.Obj.write).F_Arg1_.Obj.write).F_Arg1_);
									
								R_out += "\r\n" + M_generate_assign_or_append (E_LC_ass_init);
								} finally { 
									( (C_Expr) ( (C_Expr) ( (C_Assign) E_LC_ass_init.Obj.write).F_Dest.Obj.write).F_Arg1_.Obj.write).F_Arg1_ = LC_history3.Obj.Assign_weak(( (C_Expr) ( (C_Expr) ( (C_Assign) E_LC_ass_init.Obj).F_Dest.Obj).F_Arg1_.Obj).F_Arg1_);
								}
							} else {
								((C_Compiler) F_Comp.Obj).M_Error ("Init indexed " + C_Expr.Names_E_operation[((C_Expr) ((C_Expr) ((C_Assign) E_LC_ass_init.Obj).F_Dest.Obj).F_Arg1_.Obj).F_Operation] + "?");
							}
						break;
						case C_Expr.E_operation.VAR:
							// A plain variable target is generated with E_LC_last_source set to
							// NONE. It must be restored afterwards, because the loop reads its
							// assignment list on every pass.
							AL4.Ref_obj LC_history4 = E_LC_last_source;
							try {
								E_LC_last_source = C_Expr.NoneObj_C_Expr.hard_link.Obj.Assign_hard(E_LC_last_source);
								
							R_out += "\r\n" + M_generate_assign_or_append (E_LC_ass_init);
							} finally { 
								E_LC_last_source = LC_history4.Obj.Assign_hard(E_LC_last_source);
							}
						break;
						case C_Expr.E_operation.FUN:
						case C_Expr.E_operation.NEW_OBJ:
						case C_Expr.E_operation.BASE_FUN:
						case C_Expr.E_operation.SYSTEM_FUN:
						// Call, new, base, system and binary targets cannot be initialised and are
						// reported instead.
						case C_Expr.E_operation.BINARY:
							((C_Compiler) F_Comp.Obj).M_Error ("Unknown init of " + C_Expr.Names_E_operation[((C_Expr) ((C_Assign) E_LC_ass_init.Obj).F_Dest.Obj).F_Operation]);
						break;
					}
				}
				return R_out;
			}
			catch (System.OutOfMemoryException e) {
				AL4.AL4_system.Any_exception(e);
				if (AL4.AL4_system.Recursion_counter > 1) throw;
				return "";
			} finally {
				E_LC_last_source.Ref_dec_hard();
				E_LC_statement.Ref_dec_hard();
				E_LC_ass_init.Ref_dec_hard();
			}
		}
		/// <summary>
		/// Field initialisation supports only simple assignment and append. Every other statement
		/// kind is reported as an error and yields empty text.
		/// </summary>
		public virtual string M_generate_assign_or_append (AL4.Ref_obj X_A) {
			if ((CNT_M_generate_assign_or_append = CNT_M_generate_assign_or_append + 1) == 0) {/* Next line for debugging */}
			string R_out = "";
			try {
				switch (((C_Assign) X_A.Obj).F_Work) {
					case C_Statement.E_work.ASSIGN:
						R_out += M_generate_assign (X_A);
					break;
					case C_Statement.E_work.APPEND:
						R_out += M_generate_append (X_A);
					break;
					default:
						((C_Compiler) F_Comp.Obj).M_Error ("Invalid field initialization operation");
					break;
				}
				return R_out;
			}
			catch (System.OutOfMemoryException e) {
				// As in the other helpers, a failure is rethrown when nested and becomes empty
				// text at the outermost level.
				AL4.AL4_system.Any_exception(e);
				if (AL4.AL4_system.Recursion_counter > 1) throw;
				return "";
			} finally {
			}
		}
	}
}
