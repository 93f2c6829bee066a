/*
 * Compiles one assignment statement whose left side has already been parsed into X_Left and
 * appends the resulting C_Assign node(s) to X_Block. The parser reads and classifies the operator
 * after the left side. A statement with no operator may still be a bare call, or a write to the
 * NONE constant. Otherwise the left side is validated and the right expression is parsed. The
 * right side may be wrapped in a temporary variable, an int-to-real conversion, a setter or
 * trap-write call, or a compound-operator expression. Every hard link taken on the locals is
 * released in the finally block, whichever return path is taken.
 */
using System;
using AL4;
namespace AL4_project { using AInt=FixAInt;
public partial class C_Fun : AL4_object {
public virtual void M_Compile_assign(Ref_obj X_Left, DynAObj X_Block) {
	if((CNT_M_Compile_assign = CNT_M_Compile_assign + 1) == 0) { }
	int start_pos = 0;
	bool has_sign = false;
	string sign = "";
	bool left_is_array = false;
	Ref_obj assign = C_Assign.NoneObj_C_Assign.hard_link;
	int expr_pos = 0;
	int count_ref_before = 0;
	bool was_referenced = false;
	Ref_obj right = C_Expr.NoneObj_C_Expr.hard_link;
	bool ref_increased = false;
	Ref_obj right_type = C_Type.NoneObj_C_Type.hard_link;
	Ref_obj left_type = C_Type.NoneObj_C_Type.hard_link;
	bool need_temp = false;
	Ref_obj temp_var = C_Var.NoneObj_C_Var.hard_link;
	Ref_obj range_expr = C_Expr.NoneObj_C_Expr.hard_link;
	bool left_read_only = false;
	try {
		// Set true when the target is a field, an indexed field, or a variable whose enclosing
		// type is a class. It is set before any parsing, so it reflects this statement's left side
		// even if the statement is later rejected.
		F_has_assignments_to_fields = ((C_Expr)X_Left.Obj).F_Operation == C_Expr.E_operation.FIELD || ((C_Expr)X_Left.Obj).F_Operation == C_Expr.E_operation.INDEX && ((C_Expr)((C_Expr)X_Left.Obj).F_Arg1_.Obj).F_Operation == C_Expr.E_operation.FIELD || ((C_Expr)X_Left.Obj).F_Operation == C_Expr.E_operation.VAR && ((C_Type)((C_Var)((C_Expr)X_Left.Obj).F_Var_arg.Obj).F_In_type_.Obj).F_Kind == C_Type.E_kind_type.CLASS;
		((C_Parser)F_Parse.Obj).M_Skip_sp();
		// start_pos marks where the operator text begins; it is used to extract the sign text and
		// to rewind for the "<<" append path.
		start_pos = ((C_Parser)F_Parse.Obj).F_Pos;
		int Mtch = -1;
		string ops = ((C_Parser)F_Parse.Obj).M_Next_char();
		// Appending '\0' makes an empty string yield '\0' instead of throwing, so no case matches
		// and Mtch stays -1. That leaves has_sign false and sends control to the no-sign branch.
		switch((ops + '\0')[0]) {
		case '<':
			if(ops == "<") Mtch = 0;
		break;
		case '=':
			if(ops == "=") Mtch = 1;
		break;
		case '+':
			if(ops == "+") Mtch = 2;
		break;
		case '-':
			if(ops == "-") Mtch = 3;
		break;
		case '*':
			if(ops == "*") Mtch = 4;
		break;
		case '/':
			if(ops == "/") Mtch = 5;
		break;
		case '%':
			if(ops == "%") Mtch = 6;
		break;
		case '&':
			if(ops == "&") Mtch = 7;
		break;
		case '|':
			if(ops == "|") Mtch = 8;
		break;
		case '^':
			if(ops == "^") Mtch = 9;
		break;
		}
		switch(Mtch) {
		case 0: // <
			has_sign = ((C_Parser)F_Parse.Obj).M_Symbol("<<");
		break;
		case 1: // =
			// "=" counts as assignment only when the next symbol is not "==", so a comparison such
			// as a == b is not consumed as an assignment.
			has_sign = !((C_Parser)F_Parse.Obj).M_Next_symbol("==");
			has_sign = has_sign && ((C_Parser)F_Parse.Obj).M_Symbol("=");
		break;
		case 2: // +
			has_sign = ((C_Parser)F_Parse.Obj).M_Symbol("+=");
		break;
		case 3: // -
			has_sign = ((C_Parser)F_Parse.Obj).M_Symbol("-=");
		break;
		case 4: // *
			has_sign = ((C_Parser)F_Parse.Obj).M_Symbol("*=");
		break;
		case 5: // /
			has_sign = ((C_Parser)F_Parse.Obj).M_Symbol("/=");
		break;
		case 6: // %
			has_sign = ((C_Parser)F_Parse.Obj).M_Symbol("%=");
		break;
		case 7: // &
			has_sign = ((C_Parser)F_Parse.Obj).M_Symbol("&=");
			// has_sign is true if either the single form "&=" or the double form "&&=" matched;
			// the same pattern is used for "|=" and "||=" below.
			has_sign = has_sign || ((C_Parser)F_Parse.Obj).M_Symbol("&&=");
		break;
		case 8: // |
			has_sign = ((C_Parser)F_Parse.Obj).M_Symbol("|=");
			has_sign = has_sign || ((C_Parser)F_Parse.Obj).M_Symbol("||=");
		break;
		case 9: // ^
			has_sign = ((C_Parser)F_Parse.Obj).M_Symbol("^=");
		break;
		} // switch
		// The sign is the trimmed text of the current source line between start_pos and the
		// position after the operator, for example "+=". Later logic compares this string, not
		// Mtch.
		sign = C_String_functions.M_Trim(AL4_system.Substring(((C_Parser)F_Parse.Obj).F_Source[((C_Parser)F_Parse.Obj).F_Line], start_pos, ((C_Parser)F_Parse.Obj).F_Pos - 1));
		left_is_array = ((C_Expr)X_Left.Obj).M_Is_array();
		// Error unless one of these holds: an append "<<" to an array, a writable target, or a
		// plain "=" to a target with a setter when field assignment is allowed. Even then, two
		// exceptions pass silently. One is an INIT-modified variable inside a new-object context.
		// The other is "<<" to a class-typed variable whose type has a "Write" function.
		if(!((sign.Equals("<<") && left_is_array) || !M_is_read_only(X_Left) || !AL4_system.Is_none(((C_Var)((C_Expr)X_Left.Obj).F_Var_arg.Obj).F_Setter_method_) && ((C_Parser)F_Parse.Obj).F_Allow_assign_to_fields && sign.Equals("=") || !AL4_system.Is_none(((C_Fun)((C_Expr)X_Left.Obj).F_Fun_.Obj).F_Setter_) && ((C_Parser)F_Parse.Obj).F_Allow_assign_to_fields && sign.Equals("="))) {
		if(F_In_new_obj && ((C_Var)((C_Expr)X_Left.Obj).F_Var_arg.Obj).F_Modifier[C_Var.E_var_mod.INIT]) { // NEW
		} else if(sign.Equals("<<") && ((C_Type)((C_Var)((C_Expr)X_Left.Obj).F_Var_arg.Obj).F_Type_.Obj).F_Kind == C_Type.E_kind_type.CLASS && !AL4_system.Is_none(((C_Type)((C_Var)((C_Expr)X_Left.Obj).F_Var_arg.Obj).F_Type_.Obj).M_Search_fun("Write", 4/*C_function*/, false))) { // pass
		} else ((C_Parser)F_Parse.Obj).M_Err("Left side of assignment is a read only variable or field");
		} // if
		// Without an operator the statement is only legal in two cases. One is a call to a
		// function with no result, emitted as an assign with only a source and no destination. The
		// other is the NONE constant. Anything else reports an error and calls M_Fin on the
		// parser.
		if(!has_sign) {
		switch(((C_Expr)X_Left.Obj).F_Operation) {
		case 2/*C_function_call*/: case 3/*C_method_call*/: case 4/*C_constructor_call*/:
			if(AL4_system.Is_none(((C_Fun)((C_Expr)X_Left.Obj).F_Fun_.Obj).F_Result)) { // new
			assign = C_Assign.New().Obj.Assign_hard(assign); assign.Ref_dec_hard();
			((C_Assign)assign.Obj.write).F_Source = X_Left.Obj.Assign_hard(((C_Assign)assign.Obj.write).F_Source);// copy
			((C_Assign)assign.Obj.write).F_Function_ = hard_link.Obj.Assign_weak(((C_Assign)assign.Obj.write).F_Function_);// copy
			((C_Assign)assign.Obj.write).F_Line = ((C_Parser)F_Parse.Obj).F_Line;
			((C_Assign)assign.Obj.write).F_Level = F_Current_level;
			((C_Assign)assign.Obj).M__Construct();
			// Any new-object operations nested in the call arguments are extracted into X_Block
			// before the call node is added, so they precede it.
			M_extract_new_operations(((C_Assign)assign.Obj).F_Source, X_Block, 0);
			X_Block.Add_obj_hard(assign);
			return;
			} // if
		break;
		case 11/*C_value_const*/:
			// A left side that is the NONE constant with no operator produces no node at all.
			if(((C_Expr)X_Left.Obj).F_Var_arg == ((C_Compiler)M_comp(F_Parse).Obj).F_NONE_c) {
			return;
			} // if
		break;
		} // switch
		M_err("Waiting for assignment sign, but: " + ((C_Parser)F_Parse.Obj).M_Next20());
		((C_Parser)F_Parse.Obj).M_Fin();
		return;
		} // if !has_sign
		// Rejects left-side kinds that cannot be assigned. Loop variables are accepted unless the
		// loop is driven by an integer range.
		switch(((C_Expr)X_Left.Obj).F_Operation) {
		case 5/*C_value_var*/:
			if(((C_Var)((C_Expr)X_Left.Obj).F_Var_arg.Obj).F_Is_loop && ((C_Type)((C_Var)((C_Expr)X_Left.Obj).F_Var_arg.Obj).F_Type_.Obj).F_Kind == C_Type.E_kind_type.INT && M_loop_by_range(((C_Expr)X_Left.Obj).F_Var_arg)) { // loop controlled by range
		((C_Parser)F_Parse.Obj).M_Err("Assigning a value to a loop variable in case of loop based on range of values");
		} // if
		break;
		case 6/*C_field*/:
		break;
		case 7/*C_function_call_trap_read*/:
		break;
		case 11/*C_value_const*/:
			if( !(((C_Expr)X_Left.Obj).F_Var_arg == ((C_Compiler)M_comp(F_Parse).Obj).F_NONE_c)) {
			M_err("Assigning value to a constant");
			} // if
		break;
		case 2/*C_function_call*/: case 3/*C_method_call*/: case 4/*C_constructor_call*/:
		// A call that is the field's own trap-write function passes. A "." function with a setter
		// (the .[] form) is handled entirely by M_call_setter_of_dot and only accepts "=". Other
		// calls pass only with a trap field, an allowed setter, or "<<".
		if(((C_Var)((C_Fun)((C_Expr)X_Left.Obj).F_Fun_.Obj).F_Trap_field.Obj).F_Trap_write_ == ((C_Expr)X_Left.Obj).F_Fun_) { // pass
		} else if(((C_Fun)((C_Expr)X_Left.Obj).F_Fun_.Obj).F_Names[0].Equals(".") && !AL4_system.Is_none(((C_Fun)((C_Expr)X_Left.Obj).F_Fun_.Obj).F_Setter_)) { // []
		if( !(sign.Equals("="))) {
			((C_Parser)F_Parse.Obj).M_Err("Only = operation is allowed for .[] at the left side");
		}
		M_call_setter_of_dot(X_Left, X_Block);
		return;
		} else if(!AL4_system.Is_none(((C_Fun)((C_Expr)X_Left.Obj).F_Fun_.Obj).F_Trap_field) || (
			!AL4_system.Is_none(((C_Fun)((C_Expr)X_Left.Obj).F_Fun_.Obj).F_Setter_) && ((C_Parser)F_Parse.Obj).F_Allow_assign_to_fields || sign.Equals("<<")
				)) { // pass
		} else {
			M_err("Function can not be at the left side of an assignment");
		} // if
		break;
		case 0/*C_none*/: case 1/*C_NONE*/: case 8/*C_binary_add_log*/: case 9/*C_binary_add_num*/: case 10/*C_value_new_object*/: case 12/*C_value_as*/: case 13/*C_unary_minus*/: case 14/*C_unary_not*/: case 15/*C_array_const_num_stream*/:
			M_err("Left side can not be assigned to");
		break;
		} // switch
		// The parser is rewound to start_pos so that M_compile_append re-reads the "<<" operator
		// itself. The last destination is recorded unless F_Fix_last_dest pins it.
		if(sign.Equals("<<")) { // append
		((C_Parser)F_Parse.Obj.write).F_Pos = start_pos;
		if(!F_Fix_last_dest) {
			M_Set_last_dest(X_Left, false);
		} // if
		M_compile_append(X_Left, X_Block);
		return;
		} // if
		// expr_pos remembers where the right side starts, so error messages can point back at it.
		expr_pos = ((C_Parser)F_Parse.Obj).F_Pos;
		// The reference count is sampled before the right side is parsed. If parsing raises it,
		// the left variable also appears on the right, which is caught below for new objects.
		count_ref_before = ((C_Var)((C_Expr)X_Left.Obj).F_Var_arg.Obj).F_Count_ref;
		was_referenced = count_ref_before > 0;
		((C_Var)((C_Expr)X_Left.Obj.write).F_Var_arg.Obj.write).F_Used_for_w = false;
		right = C_Expr.M_Recognize(F_Parse).Obj.Assign_hard(right); // recognize
		F_All_expr.Add_obj_hard(right); // memorizing
		// Indexed targets pass 1 to M_extract_new_operations and all others pass 0, so new
		// operations in the right side are hoisted into X_Block differently for element stores.
		if(((C_Expr)X_Left.Obj).F_Operation == C_Expr.E_operation.INDEX) { // field
		M_extract_new_operations(right, X_Block, 1);
		}
		else {
			M_extract_new_operations(right, X_Block, 0);
		} // if
		C_Expr.M_Check_structure_clone_dismiss(right, F_Parse); // check
		ref_increased = ((C_Var)((C_Expr)X_Left.Obj).F_Var_arg.Obj).F_Count_ref > count_ref_before;
		if(((C_Expr)right.Obj).M_Is_new()) {
			// For example, x := new T(x) with x referenced on both sides is rejected, because the
			// count rose while the right side was parsed.
			if(ref_increased && ((C_Expr)right.Obj).F_Operation == C_Expr.E_operation.NEW_OBJ) { // binary logic
		((C_Parser)F_Parse.Obj).M_Err("It is not allowed to use the same variable or field in both sides of new object creation statement: " + ((C_Var)((C_Expr)X_Left.Obj).F_Var_arg.Obj).M_Whole_name());
			}
			M_right_side_is_new_object(X_Left, right, expr_pos);
			// When the new object is an array, the target is marked as read and its reference
			// count bumped by one.
			if(!AL4_system.Is_none(((C_Expr)right.Obj).F_Array_)) { // array
		((C_Var)((C_Expr)X_Left.Obj.write).F_Var_arg.Obj.write).F_Used_for_r = true;
		((C_Var)((C_Expr)X_Left.Obj.write).F_Var_arg.Obj.write).F_Count_ref = ((C_Var)((C_Expr)X_Left.Obj).F_Var_arg.Obj).F_Count_ref + 1;
		} // if
		// Assigning a non-structure new object to RESULT marks the function as producing new
		// objects. This requires the NEW modifier unless the object is owned or is an array.
		if(((C_Type)((C_Expr)X_Left.Obj).M_Type_expr().Obj).F_Kind != C_Type.E_kind_type.STRUCTURE && ((C_Var)((C_Expr)X_Left.Obj).F_Var_arg.Obj).F_Names[0].Equals("RESULT")) {
		F_has_new = true;
		if(!F_Modifiers[C_Fun.E_fun_mod.NEW] && AL4_system.Is_none(((C_Expr)right.Obj).F_Owned_) && AL4_system.Is_none(((C_Expr)right.Obj).F_Array_)) {
			((C_Parser)F_Parse.Obj).M_Err("New object is assigned to RESULT, but the function " + F_Names[F_Names.Count - 1] + " has no modifier NEW declared");
		}
		} // if
		} // if
		right_type = ((C_Expr)right.Obj).M_Type_expr().Obj.Assign_hard(right_type);
		left_type = ((C_Expr)X_Left.Obj).M_Type_expr().Obj.Assign_hard(left_type);
		// A temporary is needed only when the right side is a new object, the type links of the
		// two sides differ, a left side exists, and the target is not a constant.
		need_temp = ((C_Expr)right.Obj).M_Is_new();
		if(need_temp) {
			need_temp = need_temp && (right_type != left_type);
			need_temp = need_temp && !AL4_system.Is_none(X_Left);
			need_temp = need_temp && ((C_Expr)X_Left.Obj).F_Operation != C_Expr.E_operation.CONST;
		}
		if(need_temp) { // protection against accessing non initialized fields
		// The temporary is named from F_temp_local, which is then incremented. With F_temp_local
		// at 3 it is "_temp3", and the next one will be "_temp4". It is registered as a local with
		// one reference, already marked as written.
		temp_var = C_Var.New().Obj.Assign_hard(temp_var); temp_var.Ref_dec_hard(); // automatic variable
		((C_Var)temp_var.Obj.write).F_Names.Add("_temp" + AL4_system.Str(F_temp_local));
		((C_Var)temp_var.Obj.write).F_Type_ = ((C_Expr)right.Obj).M_Type_expr().Obj.Assign_weak(((C_Var)temp_var.Obj.write).F_Type_);// copy
		((C_Var)temp_var.Obj.write).F_In_fun_ = hard_link.Obj.Assign_weak(((C_Var)temp_var.Obj.write).F_In_fun_);// copy
		((C_Var)temp_var.Obj.write).F_Line = -1;
		((C_Var)temp_var.Obj.write).F_Count_ref = 1;
		((C_Var)temp_var.Obj.write).F_Used_for_w = true;
		((C_Var)temp_var.Obj).M__Construct();
		F_Local_var.Add_obj_hard(temp_var);
		F_temp_local++;
		assign = C_Assign.New().Obj.Assign_hard(assign); assign.Ref_dec_hard(); // automatic assignment
		((C_Assign)assign.Obj.write).F_Dest = C_Expr.New().Obj.Assign_hard(((C_Assign)assign.Obj.write).F_Dest); ((C_Assign)assign.Obj).F_Dest.Ref_dec_hard();
		((C_Expr)((C_Assign)assign.Obj.write).F_Dest.Obj.write).F_Operation = C_Expr.E_operation.VAR;
		((C_Expr)((C_Assign)assign.Obj.write).F_Dest.Obj.write).F_Var_arg = temp_var.Obj.Assign_hard(((C_Expr)((C_Assign)assign.Obj.write).F_Dest.Obj.write).F_Var_arg); // copy
		((C_Assign)assign.Obj.write).F_Source = right.Obj.Assign_hard(((C_Assign)assign.Obj.write).F_Source); // copy
		((C_Assign)assign.Obj.write).F_Line = ((C_Parser)F_Parse.Obj).F_Line;
		((C_Assign)assign.Obj.write).F_Function_ = hard_link.Obj.Assign_weak(((C_Assign)assign.Obj.write).F_Function_);// copy
		((C_Assign)assign.Obj.write).F_Level = F_Current_level;
		((C_Assign)assign.Obj).M__Construct();
		// The new object is first assigned into the temporary. Then right is replaced by a plain
		// read of that temporary, so the real target receives it in a second assignment.
		X_Block.Add_obj_hard(assign);
		right = C_Expr.New().Obj.Assign_hard(right); right.Ref_dec_hard(); // local var instead of New operator
		((C_Expr)right.Obj.write).F_Operation = C_Expr.E_operation.VAR;
		((C_Expr)right.Obj.write).F_Var_arg = temp_var.Obj.Assign_hard(((C_Expr)right.Obj.write).F_Var_arg); // copy
		F_All_expr.Add_obj_hard(right); // memorizing
		}
		((C_Var)((C_Expr)X_Left.Obj.write).F_Var_arg.Obj.write).F_Used_for_w = ((C_Var)((C_Expr)X_Left.Obj).F_Var_arg.Obj).F_Used_for_w || was_referenced;
		// The parser position is moved to expr_pos only so the error message shows the right-side
		// text. The finally restores the position even if M_Err throws.
		if(((C_Expr)right.Obj).M_Is_array()) {
			int p = ((C_Parser)F_Parse.Obj).F_Pos;
			try {
				((C_Parser)F_Parse.Obj.write).F_Pos = expr_pos;
				((C_Parser)F_Parse.Obj).M_Err("Assigning an array is not allowed: " + ((C_Parser)F_Parse.Obj).M_Next20());
			} finally {
				((C_Parser)F_Parse.Obj.write).F_Pos = p;
			}
		} // if
		// A VAR target without a type takes the right side's type. The first check does this only
		// for class types; the second fills any still-missing type.
		if(AL4_system.Is_none(((C_Expr)X_Left.Obj).M_Type_expr()) && ((C_Expr)X_Left.Obj).F_Operation == C_Expr.E_operation.VAR) { // correcting variable type
			if(((C_Type)((C_Expr)right.Obj).M_Type_expr().Obj).F_Kind == C_Type.E_kind_type.CLASS) {
				((C_Var)((C_Expr)X_Left.Obj.write).F_Var_arg.Obj.write).F_Type_ = ((C_Expr)right.Obj).M_Type_expr().Obj.Assign_weak(((C_Var)((C_Expr)X_Left.Obj.write).F_Var_arg.Obj.write).F_Type_);// copy
			}
		} // if
		if(((C_Expr)X_Left.Obj).F_Operation == C_Expr.E_operation.VAR && AL4_system.Is_none(((C_Var)((C_Expr)X_Left.Obj).F_Var_arg.Obj).F_Type_)) { // correcting variable type
			((C_Var)((C_Expr)X_Left.Obj.write).F_Var_arg.Obj.write).F_Type_ = ((C_Expr)right.Obj).M_Type_expr().Obj.Assign_weak(((C_Var)((C_Expr)X_Left.Obj.write).F_Var_arg.Obj.write).F_Type_);// copy
		} // if
		// An int right side for a real target is wrapped in an INT2REAL node. For example, r := 5
		// becomes r := INT2REAL(5). range_expr holds the original expression while the wrapper is
		// built.
		if(((C_Type)right_type.Obj).F_Kind == C_Type.E_kind_type.INT && ((C_Type)left_type.Obj).F_Kind == C_Type.E_kind_type.REAL) { // convert int to real
			range_expr = right.Obj.Assign_hard(range_expr);
			right = C_Expr.New().Obj.Assign_hard(right); right.Obj.Owned_by(hard_link); // int to real
			((C_Expr)right.Obj.write).F_Operation = C_Expr.E_operation.INT2REAL;
			((C_Expr)right.Obj.write).F_Arg1_ = range_expr.Obj.Assign_weak(((C_Expr)right.Obj.write).F_Arg1_);// copy
			((C_Expr)right.Obj.write).F_Type_obj_ = ((C_Compiler)M_comp(F_Parse).Obj).F_TYPE_REAL.Obj.Assign_weak(((C_Expr)right.Obj.write).F_Type_obj_);// copy
		} // if
		left_read_only = ((C_Expr)X_Left.Obj).M_Is_read_only();
		// A read-only target reached through "=" with an allowed setter becomes a call. The
		// destination is a FUN expression invoking the setter with right as its only item, and the
		// method returns before type-compatibility and array checks.
		if(left_read_only && !AL4_system.Is_none(((C_Var)((C_Expr)X_Left.Obj).F_Var_arg.Obj).F_Setter_method_) && ((C_Parser)F_Parse.Obj).F_Allow_assign_to_fields && sign.Equals("=")) {
		assign = C_Assign.New().Obj.Assign_hard(assign); assign.Ref_dec_hard(); // assign to trap
		((C_Assign)assign.Obj.write).F_Dest = C_Expr.New().Obj.Assign_hard(((C_Assign)assign.Obj.write).F_Dest); ((C_Assign)assign.Obj).F_Dest.Ref_dec_hard();
		((C_Expr)((C_Assign)assign.Obj.write).F_Dest.Obj.write).F_Operation = C_Expr.E_operation.FUN;
		((C_Expr)((C_Assign)assign.Obj.write).F_Dest.Obj.write).F_Fun_ = ((C_Var)((C_Expr)X_Left.Obj).F_Var_arg.Obj).F_Setter_method_.Obj.Assign_weak(((C_Expr)((C_Assign)assign.Obj.write).F_Dest.Obj.write).F_Fun_);
		((C_Expr)((C_Assign)assign.Obj.write).F_Dest.Obj.write).F_Items_.Add_obj_weak(right);
		((C_Expr)((C_Assign)assign.Obj.write).F_Dest.Obj.write).F_This_ = ((C_Expr)X_Left.Obj).F_Arg1_.Obj.Assign_weak(((C_Expr)((C_Assign)assign.Obj.write).F_Dest.Obj.write).F_This_);
		((C_Assign)assign.Obj.write).F_Line = ((C_Parser)F_Parse.Obj).F_Line;
		((C_Assign)assign.Obj.write).F_Function_ = hard_link.Obj.Assign_weak(((C_Assign)assign.Obj.write).F_Function_);// copy
		((C_Assign)assign.Obj.write).F_Level = F_Current_level;
		((C_Assign)assign.Obj).M__Construct();
		X_Block.Add_obj_hard(assign);
		return;
		}
		else if(left_read_only && !AL4_system.Is_none(((C_Fun)((C_Expr)X_Left.Obj).F_Fun_.Obj).F_Setter_) && ((C_Parser)F_Parse.Obj).F_Allow_assign_to_fields && sign.Equals("=")) {
		assign = C_Assign.New().Obj.Assign_hard(assign); assign.Ref_dec_hard(); // assign to trap
		((C_Assign)assign.Obj.write).F_Dest = C_Expr.New().Obj.Assign_hard(((C_Assign)assign.Obj.write).F_Dest); ((C_Assign)assign.Obj).F_Dest.Ref_dec_hard();
		((C_Expr)((C_Assign)assign.Obj.write).F_Dest.Obj.write).F_Operation = C_Expr.E_operation.FUN;
		((C_Expr)((C_Assign)assign.Obj.write).F_Dest.Obj.write).F_Fun_ = ((C_Fun)((C_Expr)X_Left.Obj).F_Fun_.Obj).F_Setter_.Obj.Assign_weak(((C_Expr)((C_Assign)assign.Obj.write).F_Dest.Obj.write).F_Fun_);
		((C_Expr)((C_Assign)assign.Obj.write).F_Dest.Obj.write).F_Items_.Add_obj_weak(right);
		((C_Expr)((C_Assign)assign.Obj.write).F_Dest.Obj.write).F_This_ = ((C_Expr)X_Left.Obj).F_This_.Obj.Assign_weak(((C_Expr)((C_Assign)assign.Obj.write).F_Dest.Obj.write).F_This_);
		((C_Expr)((C_Assign)assign.Obj.write).F_Dest.Obj.write).F_Type_obj_ = ((C_Var)((C_Fun)((C_Fun)((C_Expr)X_Left.Obj).F_Fun_.Obj).F_Setter_.Obj).F_Result.Obj).F_Type_.Obj.Assign_weak(((C_Expr)((C_Assign)assign.Obj.write).F_Dest.Obj.write).F_Type_obj_);// copy
		((C_Assign)assign.Obj.write).F_Line = ((C_Parser)F_Parse.Obj).F_Line;
		((C_Assign)assign.Obj.write).F_Function_ = hard_link.Obj.Assign_weak(((C_Assign)assign.Obj.write).F_Function_);// copy
		((C_Assign)assign.Obj.write).F_Level = F_Current_level;
		((C_Assign)assign.Obj).M__Construct();
		X_Block.Add_obj_hard(assign);
		return;
		}
		// The plain assignment node is added to X_Block now. Compound operators and trap writes
		// below replace its F_Source (and possibly F_Dest) on this same node afterwards.
		assign = C_Assign.New().Obj.Assign_hard(assign); assign.Ref_dec_hard(); // assign
		((C_Assign)assign.Obj.write).F_Dest = X_Left.Obj.Assign_hard(((C_Assign)assign.Obj.write).F_Dest); // copy
		((C_Assign)assign.Obj.write).F_Source = right.Obj.Assign_hard(((C_Assign)assign.Obj.write).F_Source); // copy
		((C_Assign)assign.Obj.write).F_Line = ((C_Parser)F_Parse.Obj).F_Line;
		((C_Assign)assign.Obj.write).F_Function_ = hard_link.Obj.Assign_weak(((C_Assign)assign.Obj.write).F_Function_);// copy
		((C_Assign)assign.Obj.write).F_Level = F_Current_level;
		((C_Assign)assign.Obj).M__Construct();
		X_Block.Add_obj_hard(assign);
		// Array checks. The right side may only be a fixed array, a fixed array target cannot be
		// assigned, and arrays and scalars cannot be mixed in either direction.
		if(((C_Expr)right.Obj).M_Is_array()) {
			if( !(((C_Expr)right.Obj).M_Is_fixed())) {
				M_err("Assigning a dynamic array is not allowed");
			}
		} // if
		if(((C_Expr)X_Left.Obj).M_Is_array()) {
			if(((C_Expr)X_Left.Obj).M_Is_fixed()) {
				M_err("Assigning value to a fixed array is not allowed");
			} // if
			if( !(((C_Expr)right.Obj).M_Is_array())) {
				M_err("Assigning a scalar to an array");
			}
		}
		else {
			if(((C_Expr)right.Obj).M_Is_array()) {
				M_err("Assigning an array to a scalar");
			} // if
		} // if
		// A target whose constant value is "NONE" discards the value, which is forbidden when the
		// right side yields a structure.
		if(((C_Var)((C_Expr)X_Left.Obj).F_Var_arg.Obj).F_Constant_value.Equals("NONE") && ((C_Type)((C_Expr)right.Obj).M_Type_expr().Obj).F_Kind == C_Type.E_kind_type.STRUCTURE) {
			M_err("It is not allowed to omit assigning a result of a function returning a structure");
		} // if
		// Assignments to RESULT in a NEW function are collected in F_Assignments_to_RESULT.
		if(((C_Var)((C_Expr)X_Left.Obj).F_Var_arg.Obj).F_Names[0].Equals("RESULT") && F_Modifiers[C_Fun.E_fun_mod.NEW]) { // NEW
		F_Assignments_to_RESULT.Add_obj_hard(assign);
		} // if
		int opn = -1;
		string ppn = sign;
		// Maps the sign text to an operation index, for example "&&=" gives 8 and "=" gives 10.
		// "<<" has already returned above, and any other text leaves opn at -1 and reaches the
		// default error.
		switch((ppn + '\0')[0]) {
		case '+':
			if(ppn == "+=") opn = 0;
		break;
		case '-':
			if(ppn == "-=") opn = 1;
		break;
		case '*':
			if(ppn == "*=") opn = 2;
		break;
		case '/':
			if(ppn == "/=") opn = 3;
		break;
		case '%':
			if(ppn == "%=") opn = 4;
		break;
		case '&':
			if(ppn == "&=") opn = 5;
				else if(ppn == "&&=") opn = 8;
		break;
		case '|':
			if(ppn == "|=") opn = 6;
				else if(ppn == "||=") opn = 9;
		break;
		case '^':
			if(ppn == "^=") opn = 7;
		break;
		case '=':
			if(ppn == "=") opn = 10;
		break;
		}
		switch(opn) {
		case 0: // +=
			((C_Assign)assign.Obj.write).F_Source = M_binary(X_Left, 0/*C_t_add*/, right).Obj.Assign_hard(((C_Assign)assign.Obj.write).F_Source); // binary add
		break;
		case 1: // -=
			((C_Assign)assign.Obj.write).F_Source = M_binary(X_Left, 1/*C_sub*/, right).Obj.Assign_hard(((C_Assign)assign.Obj.write).F_Source); // binary sub
		break;
		case 2: // *=
			((C_Assign)assign.Obj.write).F_Source = M_binary(X_Left, 2/*C_mul*/, right).Obj.Assign_hard(((C_Assign)assign.Obj.write).F_Source); // binary mul
		break;
		case 3: // /=
			((C_Assign)assign.Obj.write).F_Source = M_binary(X_Left, 3/*C_div*/, right).Obj.Assign_hard(((C_Assign)assign.Obj.write).F_Source); // binary div
		break;
		case 4: // %=
			((C_Assign)assign.Obj.write).F_Source = M_binary(X_Left, 4/*C_mod*/, right).Obj.Assign_hard(((C_Assign)assign.Obj.write).F_Source); // binary %
		break;
		case 5: // &=
			((C_Assign)assign.Obj.write).F_Source = M_binary(X_Left, 5/*C_and_num*/, right).Obj.Assign_hard(((C_Assign)assign.Obj.write).F_Source); // binary and
		break;
		case 6: // |=
			((C_Assign)assign.Obj.write).F_Source = M_binary(X_Left, 6/*C_or_num*/, right).Obj.Assign_hard(((C_Assign)assign.Obj.write).F_Source); // binary or
		break;
		case 7: // ^=
			((C_Assign)assign.Obj.write).F_Source = M_binary(X_Left, 7/*C_xor*/, right).Obj.Assign_hard(((C_Assign)assign.Obj.write).F_Source); // binary xor
		break;
		case 8: // &&=
			((C_Assign)assign.Obj.write).F_Source = M_binary(X_Left, 8/*C_and_log*/, right).Obj.Assign_hard(((C_Assign)assign.Obj.write).F_Source); // logical and
		break;
		case 9: // ||=
			((C_Assign)assign.Obj.write).F_Source = M_binary(X_Left, 9/*C_or_log*/, right).Obj.Assign_hard(((C_Assign)assign.Obj.write).F_Source); // logical or
		break;
		case 10: // =
			// A plain "=" whose right side is a call to a non-trap function with no result is
			// rejected, since there is no value to store.
			if(!AL4_system.Is_none(X_Left) && ((C_Expr)right.Obj).F_Operation == C_Expr.E_operation.FUN && AL4_system.Is_none(((C_Fun)((C_Expr)right.Obj).F_Fun_.Obj).F_Result) && !((C_Fun)((C_Expr)right.Obj).F_Fun_.Obj).F_Modifiers[C_Fun.E_fun_mod.TRAP]) {
			M_err("Expression right to an assignment sign does not return a value");
			} // if
			// Everything below is skipped when the target is the NONE constant.
			if(((C_Expr)X_Left.Obj).F_Operation != C_Expr.E_operation.CONST || ((C_Expr)X_Left.Obj).F_Var_arg != ((C_Compiler)M_comp(F_Parse).Obj).F_NONE_c) {
			// Ensures trap functions exist for a variable or trap-read target, or for the variable
			// being indexed.
			if(new AInt(new int[]{
				 7/*C_function_call_trap_read*/, 5/*C_value_var*/
			}).Contains(((C_Expr)X_Left.Obj).F_Operation)) {
				((C_Var)((C_Expr)X_Left.Obj).F_Var_arg.Obj).M_Provide_traps();// trap read
			}
			else if(((C_Expr)X_Left.Obj).F_Operation == C_Expr.E_operation.INDEX) {
				((C_Var)((C_Expr)((C_Expr)X_Left.Obj).F_Arg1_.Obj).F_Var_arg.Obj).M_Provide_traps();// trap read
			} // if
			// In debugging or test mode, outside trap functions, a write to a field or variable
			// that has a trap-write function becomes a call to that function, with the object and
			// the value as items. Its usage count is incremented, and the destination is set to
			// none so no direct store is emitted. The INDEX form also passes the index.
			if(((C_Expr)X_Left.Obj).F_Operation == C_Expr.E_operation.FIELD && !AL4_system.Is_none(((C_Var)((C_Expr)X_Left.Obj).F_Var_arg.Obj).F_Trap_write_) && !F_Modifiers[C_Fun.E_fun_mod.TRAP] && (((C_Compiler)M_comp(F_Parse).Obj).F_Debugging || ((C_Compiler)M_comp(F_Parse).Obj).F_TEST_value)) {
			((C_Assign)assign.Obj.write).F_Source = C_Expr.New().Obj.Assign_hard(((C_Assign)assign.Obj.write).F_Source); ((C_Assign)assign.Obj).F_Source.Ref_dec_hard(); // synthesize a call to trap write
			((C_Expr)((C_Assign)assign.Obj.write).F_Source.Obj.write).F_Operation = C_Expr.E_operation.FUN;
			((C_Expr)((C_Assign)assign.Obj.write).F_Source.Obj.write).F_Fun_ = ((C_Var)((C_Expr)X_Left.Obj).F_Var_arg.Obj).F_Trap_write_.Obj.Assign_weak(((C_Expr)((C_Assign)assign.Obj.write).F_Source.Obj.write).F_Fun_);
			((C_Expr)((C_Assign)assign.Obj.write).F_Source.Obj.write).F_This_ = ((C_Expr)X_Left.Obj).F_Arg1_.Obj.Assign_weak(((C_Expr)((C_Assign)assign.Obj.write).F_Source.Obj.write).F_This_);
			((C_Expr)((C_Assign)assign.Obj.write).F_Source.Obj.write).F_Items_.Add_obj_weak(right);
			((C_Fun)((C_Var)((C_Expr)X_Left.Obj.write).F_Var_arg.Obj.write).F_Trap_write_.Obj.write).F_Usage_count = ((C_Fun)((C_Var)((C_Expr)X_Left.Obj).F_Var_arg.Obj).F_Trap_write_.Obj).F_Usage_count + 1;
			((C_Assign)assign.Obj.write).F_Dest = C_Expr.NoneObj_C_Expr.hard_link.Obj.Assign_hard(((C_Assign)assign.Obj.write).F_Dest); // does not check trap read or write
			}
			else if(((C_Expr)X_Left.Obj).F_Operation == C_Expr.E_operation.VAR && !AL4_system.Is_none(((C_Var)((C_Expr)X_Left.Obj).F_Var_arg.Obj).F_Trap_write_) && !F_Modifiers[C_Fun.E_fun_mod.TRAP] && (((C_Compiler)M_comp(F_Parse).Obj).F_Debugging || ((C_Compiler)M_comp(F_Parse).Obj).F_TEST_value)) { // variable
			((C_Assign)assign.Obj.write).F_Source = C_Expr.New().Obj.Assign_hard(((C_Assign)assign.Obj.write).F_Source); ((C_Assign)assign.Obj).F_Source.Ref_dec_hard(); // synthesize a call to trap write
			((C_Expr)((C_Assign)assign.Obj.write).F_Source.Obj.write).F_Operation = C_Expr.E_operation.FUN;
			((C_Expr)((C_Assign)assign.Obj.write).F_Source.Obj.write).F_Fun_ = ((C_Var)((C_Expr)X_Left.Obj).F_Var_arg.Obj).F_Trap_write_.Obj.Assign_weak(((C_Expr)((C_Assign)assign.Obj.write).F_Source.Obj.write).F_Fun_);
			((C_Expr)((C_Assign)assign.Obj.write).F_Source.Obj.write).F_This_ = ((C_Expr)X_Left.Obj).F_This_.Obj.Assign_weak(((C_Expr)((C_Assign)assign.Obj.write).F_Source.Obj.write).F_This_);
			((C_Expr)((C_Assign)assign.Obj.write).F_Source.Obj.write).F_Items_.Add_obj_weak(right);
			((C_Fun)((C_Var)((C_Expr)X_Left.Obj.write).F_Var_arg.Obj.write).F_Trap_write_.Obj.write).F_Usage_count = ((C_Fun)((C_Var)((C_Expr)X_Left.Obj).F_Var_arg.Obj).F_Trap_write_.Obj).F_Usage_count + 1;
			((C_Assign)assign.Obj.write).F_Dest = C_Expr.NoneObj_C_Expr.hard_link.Obj.Assign_hard(((C_Assign)assign.Obj.write).F_Dest); // does not check trap read or write
			}
			else if(((C_Expr)X_Left.Obj).F_Operation == C_Expr.E_operation.INDEX && !AL4_system.Is_none(((C_Var)((C_Expr)((C_Expr)X_Left.Obj).F_Arg1_.Obj).F_Var_arg.Obj).F_Trap_write_) && !F_Modifiers[C_Fun.E_fun_mod.TRAP] && (((C_Compiler)M_comp(F_Parse).Obj).F_Debugging || ((C_Compiler)M_comp(F_Parse).Obj).F_TEST_value)) { // field
			((C_Assign)assign.Obj.write).F_Source = C_Expr.New().Obj.Assign_hard(((C_Assign)assign.Obj.write).F_Source); ((C_Assign)assign.Obj).F_Source.Ref_dec_hard(); // synthesize a call to trap write
			((C_Expr)((C_Assign)assign.Obj.write).F_Source.Obj.write).F_Operation = C_Expr.E_operation.FUN;
			((C_Expr)((C_Assign)assign.Obj.write).F_Source.Obj.write).F_Fun_ = ((C_Var)((C_Expr)((C_Expr)X_Left.Obj).F_Arg1_.Obj).F_Var_arg.Obj).F_Trap_write_.Obj.Assign_weak(((C_Expr)((C_Assign)assign.Obj.write).F_Source.Obj.write).F_Fun_);
			((C_Expr)((C_Assign)assign.Obj.write).F_Source.Obj.write).F_This_ = ((C_Expr)((C_Expr)X_Left.Obj).F_Arg1_.Obj).F_Arg1_.Obj.Assign_weak(((C_Expr)((C_Assign)assign.Obj.write).F_Source.Obj.write).F_This_);
			((C_Expr)((C_Assign)assign.Obj.write).F_Source.Obj.write).F_Items_.Add_obj_weak(((C_Expr)X_Left.Obj).F_Arg2_);
			((C_Expr)((C_Assign)assign.Obj.write).F_Source.Obj.write).F_Items_.Add_obj_weak(right);
			((C_Fun)((C_Var)((C_Expr)((C_Expr)X_Left.Obj.write).F_Arg1_.Obj.write).F_Var_arg.Obj.write).F_Trap_write_.Obj.write).F_Usage_count = ((C_Fun)((C_Var)((C_Expr)((C_Expr)X_Left.Obj).F_Arg1_.Obj).F_Var_arg.Obj).F_Trap_write_.Obj).F_Usage_count + 1;
			((C_Assign)assign.Obj.write).F_Dest = C_Expr.NoneObj_C_Expr.hard_link.Obj.Assign_hard(((C_Assign)assign.Obj.write).F_Dest); // does not check trap read or write
			}
			// The "=" path checks compatibility against right itself and returns; compound paths
			// continue below.
			M_Assign_check_compat(X_Left, right);
			return;
			}
		break;
		default:
			// Reached only when the sign text matched none of the known operators.
			M_err("Internal error - forgotten op: [" + sign + "]");
		return;
		} // switch
		if(((C_Expr)X_Left.Obj).F_Operation != C_Expr.E_operation.CONST || ((C_Expr)X_Left.Obj).F_Var_arg != ((C_Compiler)M_comp(F_Parse).Obj).F_NONE_c) {
			// For compound operators, compatibility is checked against the combined expression now
			// held in F_Source.
			M_Assign_check_compat(X_Left, ((C_Assign)assign.Obj).F_Source);
		} // if
		// A compound write to an element of a trap-write field is turned into a trap call after
		// the combination. The combined expression becomes the value item, and the index (F_Arg2_)
		// is passed before it.
		if(((C_Expr)X_Left.Obj).F_Operation == C_Expr.E_operation.INDEX && !AL4_system.Is_none(((C_Var)((C_Expr)((C_Expr)X_Left.Obj).F_Arg1_.Obj).F_Var_arg.Obj).F_Trap_write_) && !F_Modifiers[C_Fun.E_fun_mod.TRAP] && (((C_Compiler)M_comp(F_Parse).Obj).F_Debugging || ((C_Compiler)M_comp(F_Parse).Obj).F_TEST_value)) { // field
			right = ((C_Assign)assign.Obj).F_Source.Obj.Assign_hard(right); // combined value
			F_All_expr.Add_obj_hard(right); // memorizing
			((C_Assign)assign.Obj.write).F_Source = C_Expr.New().Obj.Assign_hard(((C_Assign)assign.Obj.write).F_Source); ((C_Assign)assign.Obj).F_Source.Ref_dec_hard(); // synthesize a call to trap write
			((C_Expr)((C_Assign)assign.Obj.write).F_Source.Obj.write).F_Operation = C_Expr.E_operation.FUN;
			((C_Expr)((C_Assign)assign.Obj.write).F_Source.Obj.write).F_Fun_ = ((C_Var)((C_Expr)((C_Expr)X_Left.Obj).F_Arg1_.Obj).F_Var_arg.Obj).F_Trap_write_.Obj.Assign_weak(((C_Expr)((C_Assign)assign.Obj.write).F_Source.Obj.write).F_Fun_);
			((C_Expr)((C_Assign)assign.Obj.write).F_Source.Obj.write).F_This_ = ((C_Expr)((C_Expr)X_Left.Obj).F_Arg1_.Obj).F_Arg1_.Obj.Assign_weak(((C_Expr)((C_Assign)assign.Obj.write).F_Source.Obj.write).F_This_);
			((C_Expr)((C_Assign)assign.Obj.write).F_Source.Obj.write).F_Items_.Add_obj_weak(((C_Expr)X_Left.Obj).F_Arg2_);
			((C_Expr)((C_Assign)assign.Obj.write).F_Source.Obj.write).F_Items_.Add_obj_weak(right);
			((C_Fun)((C_Var)((C_Expr)((C_Expr)X_Left.Obj.write).F_Arg1_.Obj.write).F_Var_arg.Obj.write).F_Trap_write_.Obj.write).F_Usage_count = ((C_Fun)((C_Var)((C_Expr)((C_Expr)X_Left.Obj).F_Arg1_.Obj).F_Var_arg.Obj).F_Trap_write_.Obj).F_Usage_count + 1;
			((C_Assign)assign.Obj.write).F_Dest = C_Expr.NoneObj_C_Expr.hard_link.Obj.Assign_hard(((C_Assign)assign.Obj.write).F_Dest); // does not check trap read or write
		} // if
	} catch(OutOfMemoryException e) {
		// On out-of-memory the error is reported. It is rethrown when nested deeper than one
		// recursion level; otherwise the statement is abandoned.
		AL4_system.Any_exception(e);
		if(AL4_system.Recursion_counter > 1) throw;
		else return;
	} finally {
		// Every local link starts as a None object, so releasing all six hard links is valid on
		// each exit path, including early returns and exceptions.
		assign.Ref_dec_hard();
		right.Ref_dec_hard();
		right_type.Ref_dec_hard();
		left_type.Ref_dec_hard();
		temp_var.Ref_dec_hard();
		range_expr.Ref_dec_hard();
	} // try
} // M_Compile_assign
} // C_Fun
} // AL4_project
