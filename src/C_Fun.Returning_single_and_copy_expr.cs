/*
 * Supports replacing a call expression with a copy of a callee's body expression, plus queries on
 * functions, statements and expressions that this needs. M_returning_single picks out the single
 * expression a function assigns to F_Result. M_replace_call_fun_with_its_body then fills
 * F_formal_p, F_actual_p and F_actual_this, clears F_failed_copy_expr and calls M_copy_expr.
 * M_copy_expr deep-copies the expression tree, swaps formal-parameter variables for copies of the
 * actual arguments, and sets F_failed_copy_expr when something cannot be copied. The recursive
 * helpers share AL4_system.Recursion_counter as a depth guard, and every method releases its hard
 * links in finally blocks.
 */
using System;
using AL4;

namespace AL4_project{
	#pragma warning disable 169, 219, 612, 618, 1591




					public partial class C_Fun

                    {
	/// <summary>
	/// Memoized: the first call scans F_Call_functions_ once and sets F_found_is_calling_natives,
	/// and later calls only return F_is_calling_natives. The flag is set before the scan, so
	/// entries added to F_Call_functions_ after that first call are not examined.
	/// </summary>
	public virtual Boolean M_Calling_natives()
                    {
	Boolean result=default(Boolean);
	CNT_M_Calling_natives=CNT_M_Calling_natives+1;
	// The link starts as the none hard link so the finally block can always release it. Each
	// Assign_hard call in the loop hands over the previous link.
	Ref_obj fun=C_Fun.NoneObj_C_Fun.hard_link;
	try
	{
	if (!F_found_is_calling_natives)
	{
	F_found_is_calling_natives=true;
	Int32 count=F_Call_functions_.Count;
	Int32 index=0;
	for (; index<count; index++)
	{
	fun=F_Call_functions_[index].Obj.Assign_hard(fun);
	// The scan stops at the first callee that carries the NATIVE modifier.
	if (((C_Fun)fun.Obj).F_Modifiers[C_Fun.E_fun_mod.NATIVE])
	{
	F_is_calling_natives=true;
	break;
	}
	}
	}
	result=F_is_calling_natives;
	return result;
	}
	finally
	{
	fun.Ref_dec_hard();
	}
	}
	
	/// <summary>
	/// Returns the source expression of the only assignment to F_Result in F_Block, or none. For
	/// example, a block of [comment, Result := a+b] yields a+b. A block of [Result := a, Result :=
	/// b] yields none, as does any other non-comment statement.
	/// </summary>
	public virtual Ref_obj M_returning_single()
                    {
	Ref_obj result=C_Expr.NoneObj_C_Expr.hard_link;
	CNT_M_returning_single=CNT_M_returning_single+1;
	Ref_obj expr=C_Expr.NoneObj_C_Expr.hard_link;
	Ref_obj statement=C_Statement.NoneObj_C_Statement.hard_link;
	try
	{
	// A function with no result variable, or a native one, has no body expression to return.
	if (AL4_system.Is_none(F_Result) || F_Modifiers[C_Fun.E_fun_mod.NATIVE])
        return result;
	Int32 count=F_Block.Count;
	Int32 index=0;
	for (; index<count; index++)
	{
	statement=F_Block[index].Obj.Assign_hard(statement);
	if (((C_Statement)statement.Obj).F_Work==C_Statement.E_work.COMMENT)
    {
    continue;
    }
	// The statement qualifies only if it is an assignment whose destination variable is F_Result
	// and whose source has no nested statements or base-function calls.
	if (((C_Statement)statement.Obj).F_Work==C_Statement.E_work.ASSIGN && ((C_Expr)((C_Assign)AL4_system.As_obj(statement, C_Assign.NoneObj_C_Assign.hard_link).Obj).F_Dest.Obj).F_Var_arg==F_Result && !M_nested_statements(((C_Assign)AL4_system.As_obj(statement, C_Assign.NoneObj_C_Assign.hard_link).Obj).F_Source))
	{
	// A second qualifying assignment means the result is not a single expression, so none is
	// returned.
	if (!(AL4_system.Is_none(expr)))
	{
	expr=C_Expr.NoneObj_C_Expr.hard_link.Obj.Assign_hard(expr);
	result=expr;
	return result;
	}
	expr=((C_Assign)AL4_system.As_obj(statement, C_Assign.NoneObj_C_Assign.hard_link).Obj).F_Source.Obj.Assign_hard(expr);
	// A source that carries its own assignments cannot stand alone as the result.
	if (M_has_assignments(expr))
	{
	expr=C_Expr.NoneObj_C_Expr.hard_link.Obj.Assign_hard(expr);
	result=expr;
	return result;
	}
	}
	else
	{
	// Any non-comment statement other than a qualifying assignment makes the function unsuitable.
	expr=C_Expr.NoneObj_C_Expr.hard_link.Obj.Assign_hard(expr);
	result=expr;
	return result;
	}
	}
	// If the block held only comments, expr is still none here.
	result=expr;
	return result;
	}
	finally
	{
	statement.Ref_dec_hard();
	}
	}
	
	/// <summary>
	/// True if X_E or any subexpression reached through This, Arg1–Arg3 or Items has pending
	/// assignments or before-assign statements. Unlike M_nested_statements, it does not descend
	/// into Array or Owned.
	/// </summary>
	public static Boolean M_has_assignments(Ref_obj X_E)
                    {
	Boolean result=default(Boolean);
	CNT_M_has_assignments=CNT_M_has_assignments+1;
	// The depth guard is shared across all recursive helpers. The throw happens before the
	// increment and outside the try, so the caller's catch handles it. Each level rethrows while
	// the counter exceeds 1, and the outermost level returns false after reporting.
	if (AL4_system.Recursion_counter>128)
    throw new TooDeepRecursionException()
    ;
	AL4_system.Recursion_counter++;
	Ref_obj item=C_Expr.NoneObj_C_Expr.hard_link;
	try
	{
	// A none expression has no assignments, so the result stays false.
	if (AL4_system.Is_none(X_E))
	{
	return result;
	}
	result=((C_Expr)X_E.Obj).F_Assignments_.Count>0;
	result=result || ((C_Expr)X_E.Obj).F_Before_assign_.Count>0;
	if (result)
	{
	return result;
	}
	result=M_has_assignments(((C_Expr)X_E.Obj).F_This_);
	result=result || M_has_assignments(((C_Expr)X_E.Obj).F_Arg1_);
	result=result || M_has_assignments(((C_Expr)X_E.Obj).F_Arg2_);
	result=result || M_has_assignments(((C_Expr)X_E.Obj).F_Arg3_);
	if (result)
	{
	return result;
	}
	Int32 count=((C_Expr)X_E.Obj).F_Items_.Count;
	Int32 index=0;
	for (; index<count; index++)
	{
	item=((C_Expr)X_E.Obj).F_Items_[index].Obj.Assign_hard(item);
	if (M_has_assignments(item))
	{
	result=true;
	return result;
	}
	}
	return result;
	}
	catch (TooDeepRecursionException x)
	{
	AL4_system.Any_exception(x);
	if (AL4_system.Recursion_counter>1)
	throw;
	else
	return default(Boolean);
	}
	finally
	{
	// Decrementing here balances the increment for every path, including early returns and
	// rethrows.
	AL4_system.Recursion_counter--;
	item.Ref_dec_hard();
	}
	}
	
	/// <summary>
	/// True if X_E or any subexpression has assignments or before-assign statements, or is a
	/// BASE_FUN operation. It checks Arg1–Arg3, This, Array and Owned first, then each entry of
	/// Items.
	/// </summary>
	public static Boolean M_nested_statements(Ref_obj X_E)
                    {
	Boolean result=default(Boolean);
	CNT_M_nested_statements=CNT_M_nested_statements+1;
	if (AL4_system.Recursion_counter>128)
    throw new TooDeepRecursionException()
    ;
	AL4_system.Recursion_counter++;
	Ref_obj item=C_Expr.NoneObj_C_Expr.hard_link;
	try
	{
	if (AL4_system.Is_none(X_E))
	{
	return result;
	}
	if (((C_Expr)X_E.Obj).F_Assignments_.Count+((C_Expr)X_E.Obj).F_Before_assign_.Count>0)
	{
	result=true;
	return result;
	}
	if (((C_Expr)X_E.Obj).F_Operation==C_Expr.E_operation.BASE_FUN)
	{
	result=true;
	return result;
	}
	result=M_nested_statements(((C_Expr)X_E.Obj).F_Arg1_);
	result=result || M_nested_statements(((C_Expr)X_E.Obj).F_Arg2_);
	result=result || M_nested_statements(((C_Expr)X_E.Obj).F_Arg3_);
	result=result || M_nested_statements(((C_Expr)X_E.Obj).F_This_);
	result=result || M_nested_statements(((C_Expr)X_E.Obj).F_Array_);
	result=result || M_nested_statements(((C_Expr)X_E.Obj).F_Owned_);
	if (result)
	{
	return result;
	}
	Int32 count=((C_Expr)X_E.Obj).F_Items_.Count;
	Int32 index=0;
	for (; index<count; index++)
	{
	item=((C_Expr)X_E.Obj).F_Items_[index].Obj.Assign_hard(item);
	if (M_nested_statements(item))
	{
	result=true;
	return result;
	}
	}
	return result;
	}
	catch (TooDeepRecursionException x)
	{
	AL4_system.Any_exception(x);
	if (AL4_system.Recursion_counter>1)
	throw;
	else
	return default(Boolean);
	}
	finally
	{
	AL4_system.Recursion_counter--;
	item.Ref_dec_hard();
	}
	}
	
	/// <summary>
	/// Overwrites call expression X_E with a copy of X_Body_of, where X_Calling supplies the formal
	/// parameters. It returns true only if the copy succeeded and X_E was rewritten. On every false
	/// return, X_E is left unchanged.
	/// </summary>
	public virtual Boolean M_replace_call_fun_with_its_body(Ref_obj X_E, Ref_obj X_Body_of, Ref_obj X_Calling)
                    {
	Boolean result=default(Boolean);
	Int32 saved_level_expr;
	CNT_M_replace_call_fun_with_its_body=CNT_M_replace_call_fun_with_its_body+1;
	Ref_obj param=C_Var.NoneObj_C_Var.hard_link;
	Ref_obj item=C_Expr.NoneObj_C_Expr.hard_link;
	Ref_obj body=C_Expr.NoneObj_C_Expr.hard_link;
	Int32 counter=0;
	Int32 item_index=0;
	try
    {

	// Limits nested replacements to a depth of 10. Deeper calls return false without touching X_E.
	if (F_level_expr>10)
	{
	return result;
	}
	saved_level_expr=F_level_expr;
	try
	{
	F_level_expr=F_level_expr+1;
	// F_formal_p and F_actual_p are filled in parallel: entry i of F_formal_p pairs with entry i
	// of F_actual_p. M_copy_expr relies on this pairing when it looks up a variable by index.
	F_formal_p.Clear();
	F_actual_p.Clear();
	Int32 param_count=((C_Fun)X_Calling.Obj).F_Param.Count;
	counter=0;
	for (; counter<param_count; counter++)
	{
	param=((C_Fun)X_Calling.Obj).F_Param[counter].Obj.Assign_hard(param);
	F_formal_p.Add_obj_hard(param);
	}
	counter=((C_Expr)X_E.Obj).F_Items_.Count;
	item_index=0;
	for (; item_index<counter; item_index++)
	{
	item=((C_Expr)X_E.Obj).F_Items_[item_index].Obj.Assign_hard(item);
	// If M_is_field_of_variable is true for any argument, the whole replacement is abandoned
	// before copying.
	if (M_is_field_of_variable(item))
    {
	return result;
    }
	this.F_actual_p.Add_obj_hard(item);
	}
	// M_copy_expr uses F_actual_this to rewrite references to this in the body.
	F_actual_this=((C_Expr)X_E.Obj).F_This_.Obj.Assign_hard(F_actual_this);
	// The flag must be cleared before copying, because M_copy_expr only ever sets it and the check
	// below reads it afterwards.
	F_failed_copy_expr=false;
	body=M_copy_expr(X_Body_of).Obj.Assign_hard(body);
	// A body that is itself a call on an explicit receiver other than the compiler's this
	// expression is rejected.
	if (((C_Expr)body.Obj).F_Operation==C_Expr.E_operation.FUN && !(AL4_system.Is_none(((C_Expr)body.Obj).F_This_)) && ((C_Expr)body.Obj).F_This_!=((C_Compiler)M_comp(F_Parse).Obj).F_THIS_expr)
	{
	return result;
	}
	// Copy failures do not stop M_copy_expr from finishing, so they are detected only here.
	if (F_failed_copy_expr)
    {
	return result;
    }
	((C_Expr)X_E.Obj.write).F_Replace_index+= "iRepl"+AL4_system.Str(((C_Compiler)M_comp(F_Parse).Obj).F_Total_replace_index)+"_";
	((C_Compiler)M_comp(F_Parse).Obj.write).F_Total_replace_index=((C_Compiler)M_comp(F_Parse).Obj).F_Total_replace_index+1;
	((C_Expr)X_E.Obj.write).F_This_=((C_Expr)body.Obj).F_This_.Obj.Assign_weak(((C_Expr)X_E.Obj.write).F_This_);
	((C_Expr)X_E.Obj.write).F_Operation=((C_Expr)body.Obj).F_Operation;
	((C_Expr)X_E.Obj.write).F_Sign=((C_Expr)body.Obj).F_Sign;
	((C_Expr)X_E.Obj.write).F_Type_obj_=((C_Expr)body.Obj).F_Type_obj_.Obj.Assign_weak(((C_Expr)X_E.Obj.write).F_Type_obj_);
	((C_Expr)X_E.Obj.write).F_Arg1_=((C_Expr)body.Obj).F_Arg1_.Obj.Assign_weak(((C_Expr)X_E.Obj.write).F_Arg1_);
	((C_Expr)X_E.Obj.write).F_Arg2_=((C_Expr)body.Obj).F_Arg2_.Obj.Assign_weak(((C_Expr)X_E.Obj.write).F_Arg2_);
	((C_Expr)X_E.Obj.write).F_Arg3_=((C_Expr)body.Obj).F_Arg3_.Obj.Assign_weak(((C_Expr)X_E.Obj.write).F_Arg3_);
	((C_Expr)X_E.Obj.write).F_Fun_=((C_Expr)body.Obj).F_Fun_.Obj.Assign_weak(((C_Expr)X_E.Obj.write).F_Fun_);
	((C_Expr)X_E.Obj).F_Items_.Clear();
	// Body items are copied again through M_copy_expr rather than shared with the body copy.
	Int32 body_count=((C_Expr)body.Obj).F_Items_.Count;
	item_index=0;
	for (; item_index<body_count; item_index++)
	{
	// item is reused as the loop link, and the outer finally releases its last value.
	item=((C_Expr)body.Obj).F_Items_[item_index].Obj.Assign_hard(item);
	((C_Expr)X_E.Obj.write).F_Items_.Add_obj_weak(M_copy_expr(item));
	}
	((C_Expr)X_E.Obj.write).F_Var_arg=((C_Expr)body.Obj).F_Var_arg.Obj.Assign_hard(((C_Expr)X_E.Obj.write).F_Var_arg);
	// A non-static callee needs a receiver. When the copied body has none, a VAR expression named
	// THIS is built with constant value "this", line -1 and the current class as its type.
	if (AL4_system.Is_none(((C_Expr)X_E.Obj).F_This_) && !(((C_Fun)X_Calling.Obj).F_Modifiers[C_Fun.E_fun_mod.STATIC]))
	{
	((C_Expr)X_E.Obj.write).F_This_=C_Expr.New().Obj.Assign_weak(((C_Expr)X_E.Obj.write).F_This_);
	((C_Expr)X_E.Obj).F_This_.Obj.Owned_by(X_E);
	((C_Expr)((C_Expr)X_E.Obj.write).F_This_.Obj.write).F_Operation=C_Expr.E_operation.VAR;
	((C_Expr)((C_Expr)X_E.Obj.write).F_This_.Obj.write).F_Var_arg=C_Var.New().Obj.Assign_hard(((C_Expr)((C_Expr)X_E.Obj.write).F_This_.Obj.write).F_Var_arg);
	((C_Expr)((C_Expr)X_E.Obj).F_This_.Obj).F_Var_arg.Ref_dec_hard();
	((C_Var)((C_Expr)((C_Expr)X_E.Obj.write).F_This_.Obj.write).F_Var_arg.Obj.write).F_Names.Add("THIS");
	((C_Var)((C_Expr)((C_Expr)X_E.Obj.write).F_This_.Obj.write).F_Var_arg.Obj.write).F_Constant_value="this";
	((C_Var)((C_Expr)((C_Expr)X_E.Obj.write).F_This_.Obj.write).F_Var_arg.Obj.write).F_Line=-1;
	((C_Var)((C_Expr)((C_Expr)X_E.Obj.write).F_This_.Obj.write).F_Var_arg.Obj.write).F_Type_=((C_Compiler)M_comp(F_Parse).Obj).F_Current_class.Obj.Assign_weak(((C_Var)((C_Expr)((C_Expr)X_E.Obj.write).F_This_.Obj.write).F_Var_arg.Obj.write).F_Type_);
	((C_Var)((C_Expr)((C_Expr)X_E.Obj).F_This_.Obj).F_Var_arg.Obj).M__Construct();
	((C_Var)((C_Expr)((C_Expr)X_E.Obj).F_This_.Obj).F_Var_arg.Obj).M_Set_final_name("this");
	}
	((C_Expr)X_E.Obj.write).F_Is_const=((C_Expr)body.Obj).F_Is_const;
	// Reached only after every field of X_E has been replaced from the body copy.
	result=true;
	}
	finally
	{
	// Restores the depth on every path, including the early returns above.
	F_level_expr=saved_level_expr;
	}
	return result;
	}
	catch (OutOfMemoryException x)
	{
	// As with the recursion guard, the exception is rethrown while deeper guarded calls are active
	// and swallowed at the outermost level.
	AL4_system.Any_exception((Exception)x);
	if (AL4_system.Recursion_counter>1)
	throw;
	else
	return default(Boolean);
	}
	finally
	{
	param.Ref_dec_hard();
	item.Ref_dec_hard();
	body.Ref_dec_hard();
	}
	}
	
	/// <summary>
	/// Deep-copies X_Source into a new expression owned by this function. Fun, type and variable
	/// links are shared, while Array, Owned, Arg1–Arg3, Items, This and assignments are copied
	/// recursively. Problems set F_failed_copy_expr but copying continues, so callers must test the
	/// flag.
	/// </summary>
	public virtual Ref_obj M_copy_expr(Ref_obj X_Source)
                    {
	Ref_obj result=C_Expr.NoneObj_C_Expr.hard_link;
	Boolean saved_final_replace_var;
	CNT_M_copy_expr=CNT_M_copy_expr+1;
	if (AL4_system.Recursion_counter>128)
    throw new TooDeepRecursionException()
    ;
	AL4_system.Recursion_counter++;
	Ref_obj copy=C_Expr.NoneObj_C_Expr.hard_link;
	Ref_obj item=C_Expr.NoneObj_C_Expr.hard_link;
	Ref_obj current_fun=C_Fun.NoneObj_C_Fun.hard_link;
	Ref_obj statement=C_Statement.NoneObj_C_Statement.hard_link;
	Ref_obj assign=C_Assign.NoneObj_C_Assign.hard_link;
	Int32 param_index=0;
	Boolean replaced=false;
	try
    {

	// Copying none yields none without setting the failure flag.
	if (AL4_system.Is_none(X_Source))
	{
	return result;
	}
	// A constant of class kind cannot be copied unless its value is "NONE". This case sets
	// F_reason_cannot and the failure flag and returns none.
	if (((C_Expr)X_Source.Obj).F_Operation==C_Expr.E_operation.CONST && ((C_Type)((C_Var)((C_Expr)X_Source.Obj).F_Var_arg.Obj).F_Type_.Obj).F_Kind==C_Type.E_kind_type.CLASS && !(((C_Var)((C_Expr)X_Source.Obj).F_Var_arg.Obj).F_Constant_value.Equals("NONE")))
	{
	F_reason_cannot="Can not copy not a NONE object constant";
	F_failed_copy_expr=true;
	return result;
	}
	Int32 saved_level_copy=F_level_copy;
	try
	{
	F_level_copy=F_level_copy+1;
	copy=C_Expr.New().Obj.Assign_hard(copy);
	// The copy is owned by this function's object, not by the expression it is later attached to.
	copy.Obj.Owned_by(hard_link);
	((C_Expr)copy.Obj.write).F_Operation=((C_Expr)X_Source.Obj).F_Operation;
	((C_Expr)copy.Obj.write).F_Sign=((C_Expr)X_Source.Obj).F_Sign;
	((C_Expr)copy.Obj.write).F_Fun_=((C_Expr)X_Source.Obj).F_Fun_.Obj.Assign_weak(((C_Expr)copy.Obj.write).F_Fun_);
	((C_Expr)copy.Obj.write).F_Type_obj_=((C_Expr)X_Source.Obj).F_Type_obj_.Obj.Assign_weak(((C_Expr)copy.Obj.write).F_Type_obj_);
	((C_Expr)copy.Obj.write).F_Var_arg=((C_Expr)X_Source.Obj).F_Var_arg.Obj.Assign_hard(((C_Expr)copy.Obj.write).F_Var_arg);
	((C_Expr)copy.Obj.write).F_Pass_by_ref=((C_Expr)X_Source.Obj).F_Pass_by_ref;
	// A variable marked F_Replaced is redirected to its F_Replace_to_ target in the copy.
	if (((C_Var)((C_Expr)copy.Obj).F_Var_arg.Obj).F_Replaced)
	{
	((C_Expr)copy.Obj.write).F_Var_arg=((C_Var)((C_Expr)copy.Obj).F_Var_arg.Obj).F_Replace_to_.Obj.Assign_hard(((C_Expr)copy.Obj.write).F_Var_arg);
	}
	// Only the outermost copy (F_level_copy equal to 1) is tagged. For example, with
	// F_Total_replace_index at 3, it gets "iCopy3_" appended and the counter becomes 4.
	if (F_level_copy==1)
	{
	((C_Expr)copy.Obj.write).F_Replace_index+= "iCopy"+AL4_system.Str(((C_Compiler)M_comp(F_Parse).Obj).F_Total_replace_index)+"_";
	((C_Compiler)M_comp(F_Parse).Obj.write).F_Total_replace_index=((C_Compiler)M_comp(F_Parse).Obj).F_Total_replace_index+1;
	}
	result=copy.Obj.Assign_hard(result);
	// Failure 1: before-assign statements are not copied, so their presence fails the copy.
	if (((C_Expr)X_Source.Obj).F_Before_assign_.Count>0)
	{
	M_when_copy_expr_failed("1 - before assign required");
	F_failed_copy_expr=true;
	}
	if (!(AL4_system.Is_none(((C_Expr)X_Source.Obj).F_Array_)))
	{
	((C_Expr)copy.Obj.write).F_Array_=M_copy_expr(((C_Expr)X_Source.Obj).F_Array_).Obj.Assign_weak(((C_Expr)copy.Obj.write).F_Array_);
	}
	((C_Expr)copy.Obj.write).F_Owned_=M_copy_expr(((C_Expr)X_Source.Obj).F_Owned_).Obj.Assign_weak(((C_Expr)copy.Obj.write).F_Owned_);
	((C_Expr)copy.Obj.write).F_Localize_n=((C_Expr)X_Source.Obj).F_Localize_n;
	((C_Expr)copy.Obj.write).F_Localize_i=((C_Expr)X_Source.Obj).F_Localize_i;
	if (!(AL4_system.Is_none(((C_Expr)X_Source.Obj).F_Arg1_)))
	{
	((C_Expr)copy.Obj.write).F_Arg1_=M_copy_expr(((C_Expr)X_Source.Obj).F_Arg1_).Obj.Assign_weak(((C_Expr)copy.Obj.write).F_Arg1_);
	}
	if (!(AL4_system.Is_none(((C_Expr)X_Source.Obj).F_Arg2_)))
	{
	((C_Expr)copy.Obj.write).F_Arg2_=M_copy_expr(((C_Expr)X_Source.Obj).F_Arg2_).Obj.Assign_weak(((C_Expr)copy.Obj.write).F_Arg2_);
	}
	if (!(AL4_system.Is_none(((C_Expr)X_Source.Obj).F_Arg3_)))
	{
	((C_Expr)copy.Obj.write).F_Arg3_=M_copy_expr(((C_Expr)X_Source.Obj).F_Arg3_).Obj.Assign_weak(((C_Expr)copy.Obj.write).F_Arg3_);
	}
	Int32 item_count=((C_Expr)X_Source.Obj).F_Items_.Count;
	Int32 item_index=0;
	for (; item_index<item_count; item_index++)
	{
	item=((C_Expr)X_Source.Obj).F_Items_[item_index].Obj.Assign_hard(item);
	((C_Expr)copy.Obj.write).F_Items_.Add_obj_weak(M_copy_expr(item));
	}
	((C_Expr)copy.Obj.write).F_This_=M_copy_expr(((C_Expr)X_Source.Obj).F_This_).Obj.Assign_weak(((C_Expr)copy.Obj.write).F_This_);
	// Failure 2: the expression's class type is neither this function's class nor in its imports.
	// Checks 2–4 are skipped once the flag is set, so at most one of these reasons is reported per
	// copy.
	if (!F_failed_copy_expr && !(AL4_system.Is_none(((C_Expr)X_Source.Obj).F_Type_obj_)) && ((C_Type)((C_Expr)X_Source.Obj).F_Type_obj_.Obj).F_Kind==C_Type.E_kind_type.CLASS && ((C_Expr)X_Source.Obj).F_Type_obj_!=M_Class() && !(((C_Type)M_Class().Obj).F_Import_.Contains(((C_Expr)X_Source.Obj).F_Type_obj_)))
	{
	M_when_copy_expr_failed("2 - class unavailable: "+((C_Type)((C_Expr)X_Source.Obj).F_Type_obj_.Obj).M_Whole_name());
	F_failed_copy_expr=true;
	}
	// Failure 3: a call to a non-system function whose class is neither this class nor imported.
	if (!F_failed_copy_expr && ((C_Expr)X_Source.Obj).F_Operation==C_Expr.E_operation.FUN && !(((C_Fun)((C_Expr)X_Source.Obj).F_Fun_.Obj).F_Is_system) && !(AL4_system.Is_none(((C_Fun)((C_Expr)X_Source.Obj).F_Fun_.Obj).M_Class())) && ((C_Fun)((C_Expr)X_Source.Obj).F_Fun_.Obj).M_Class()!=M_Class() && !(((C_Type)M_Class().Obj).F_Import_.Contains(((C_Fun)((C_Expr)X_Source.Obj).F_Fun_.Obj).M_Class())))
	{
	M_when_copy_expr_failed("3 - function class is not in import");
	F_failed_copy_expr=true;
	}
	// Failure 4: a variable of a class type that is neither this class, the compiler's F_TYPE_OBJ,
	// nor imported.
	if (!F_failed_copy_expr && !(AL4_system.Is_none(((C_Expr)X_Source.Obj).F_Var_arg)) && ((C_Type)((C_Var)((C_Expr)X_Source.Obj).F_Var_arg.Obj).F_Type_.Obj).F_Kind==C_Type.E_kind_type.CLASS && ((C_Var)((C_Expr)X_Source.Obj).F_Var_arg.Obj).F_Type_!=M_Class() && ((C_Var)((C_Expr)X_Source.Obj).F_Var_arg.Obj).F_Type_!=((C_Compiler)M_comp(F_Parse).Obj).F_TYPE_OBJ && !(((C_Type)M_Class().Obj).F_Import_.Contains(((C_Var)((C_Expr)X_Source.Obj).F_Var_arg.Obj).F_Type_)))
	{
	M_when_copy_expr_failed("4 - variable class is not in import: "+((C_Type)((C_Var)((C_Expr)X_Source.Obj).F_Var_arg.Obj).F_Type_.Obj).M_Whole_name()+" "+((C_Var)((C_Expr)X_Source.Obj).F_Var_arg.Obj).M_Whole_name()+", in function "+((C_Fun)this.hard_link.Obj).M_Whole_name());
	F_failed_copy_expr=true;
	}
	if (((C_Expr)X_Source.Obj).F_Operation==C_Expr.E_operation.FUN)
	{
	// The copied call is recorded among the compiler's current function's callees, without
	// duplicates.
	current_fun=((C_Compiler)M_comp(F_Parse).Obj).F_Current_fun.Obj.Assign_hard(current_fun);
	if (!(((C_Fun)current_fun.Obj).F_Call_functions_.Contains(((C_Expr)X_Source.Obj).F_Fun_)))
	{
	((C_Fun)current_fun.Obj.write).F_Call_functions_.Add_obj_weak(((C_Expr)X_Source.Obj).F_Fun_);
	}
	if (!(AL4_system.Is_none(((C_Expr)X_Source.Obj).F_This_)))
	{
	// A call on the plain this variable is redirected to the actual receiver of the replaced call.
	if (((C_Expr)((C_Expr)X_Source.Obj).F_This_.Obj).F_Operation==C_Expr.E_operation.VAR && !(AL4_system.Is_none(F_actual_this)) && ((C_Expr)((C_Expr)X_Source.Obj).F_This_.Obj).F_Var_arg==((C_Compiler)M_comp(F_Parse).Obj).F_THIS_var)
	{
	((C_Expr)copy.Obj.write).F_This_=F_actual_this.Obj.Assign_weak(((C_Expr)copy.Obj.write).F_This_);
	}
	}
	}
	Int32 assign_count=((C_Expr)X_Source.Obj).F_Assignments_.Count;
	Int32 assign_index=0;
	for (; assign_index<assign_count; assign_index++)
	{
	statement=((C_Expr)X_Source.Obj).F_Assignments_[assign_index].Obj.Assign_hard(statement);
	// A non-assignment entry only triggers a parser error, and copying then proceeds.
	if (AL4_system.Is_none(AL4_system.As_obj(statement, C_Assign.NoneObj_C_Assign.hard_link)))
	{
	((C_Parser)F_Parse.Obj).M_Err("Wrong source statement while copy");
	}
	assign=C_Assign.New().Obj.Assign_hard(assign);
	assign.Ref_dec_hard();
	((C_Assign)assign.Obj.write).F_Line=-1;
	((C_Assign)assign.Obj.write).F_Function_=this.hard_link.Obj.Assign_weak(((C_Assign)assign.Obj.write).F_Function_);
	((C_Assign)assign.Obj.write).F_Level=((C_Statement)statement.Obj).F_Level;
	((C_Assign)assign.Obj.write).F_Work=((C_Statement)statement.Obj).F_Work;
	((C_Statement)assign.Obj).M__Construct();
	// The copy's F_Assignments_ holds the new statement weakly, so F_Keep_statements holds it hard
	// to keep it alive.
	F_Keep_statements.Add_obj_hard(assign);
	((C_Expr)copy.Obj.write).F_Assignments_.Add_obj_weak(assign);
	((C_Assign)assign.Obj.write).F_Dest=this.M_copy_expr(((C_Assign)AL4_system.As_obj(statement, C_Assign.NoneObj_C_Assign.hard_link).Obj).F_Dest).Obj.Assign_hard(((C_Assign)assign.Obj.write).F_Dest);
	((C_Assign)assign.Obj.write).F_Source=this.M_copy_expr(((C_Assign)AL4_system.As_obj(statement, C_Assign.NoneObj_C_Assign.hard_link).Obj).F_Source).Obj.Assign_hard(((C_Assign)assign.Obj.write).F_Source);
	}
	// F_final_replace_var blocks substitution inside an argument that was itself just substituted
	// in.
	if (((C_Expr)X_Source.Obj).F_Operation==C_Expr.E_operation.VAR && !F_final_replace_var)
	{
	// IndexOf returns -1 for non-parameters. For example, with formals (a, b) and call f(x+1, y),
	// a VAR for b gives index 1 and a copy of y.
	param_index=F_formal_p.IndexOf(((C_Expr)X_Source.Obj).F_Var_arg);
	if (param_index>=0 && !(AL4_system.Is_none(F_actual_p[param_index])))
	{
	saved_final_replace_var=F_final_replace_var;
	try
	{
	F_final_replace_var=true;
	// The substituted argument replaces the result, and the copy built above is released in the
	// finally block.
	result=M_copy_expr(F_actual_p[param_index]).Obj.Assign_hard(result);
	replaced=true;
	}
	finally
	{
	F_final_replace_var=saved_final_replace_var;
	}
	}
	// A variable with F_In_type_ that was not substituted becomes a FIELD access on a copy of the
	// actual receiver, typed as F_In_type_.
	if (!replaced && !(AL4_system.Is_none(((C_Var)((C_Expr)X_Source.Obj).F_Var_arg.Obj).F_In_type_)) && !(AL4_system.Is_none(F_actual_this)))
	{
	((C_Expr)result.Obj.write).F_Operation=C_Expr.E_operation.FIELD;
	((C_Expr)result.Obj.write).F_Var_arg=((C_Expr)X_Source.Obj).F_Var_arg.Obj.Assign_hard(((C_Expr)result.Obj.write).F_Var_arg);
	((C_Expr)result.Obj.write).F_Arg1_=M_copy_expr(this.F_actual_this).Obj.Assign_weak(((C_Expr)result.Obj.write).F_Arg1_);
	((C_Expr)((C_Expr)result.Obj.write).F_Arg1_.Obj.write).F_Type_obj_=((C_Var)((C_Expr)X_Source.Obj).F_Var_arg.Obj).F_In_type_.Obj.Assign_weak(((C_Expr)((C_Expr)result.Obj.write).F_Arg1_.Obj.write).F_Type_obj_);
	}
	}
	}
	finally
	{
	// The copy depth is restored on every exit so that F_level_copy equal to 1 again marks the
	// outermost copy.
	F_level_copy=saved_level_copy;
	}
	return result;
	}
	catch (OutOfMemoryException x)
	{
	AL4_system.Any_exception((Exception)x);
	if (AL4_system.Recursion_counter>1)
	throw;
	else
	return C_Expr.NoneObj_C_Expr.hard_link;
	}
	catch (TooDeepRecursionException x)
	{
	AL4_system.Any_exception(x);
	if (AL4_system.Recursion_counter>1)
	throw;
	else
	return C_Expr.NoneObj_C_Expr.hard_link;
	}
	finally
	{
	AL4_system.Recursion_counter--;
	copy.Ref_dec_hard();
	item.Ref_dec_hard();
	current_fun.Ref_dec_hard();
	statement.Ref_dec_hard();
	assign.Ref_dec_hard();
	}
	}
	
	/// <summary>
	/// Counts non-comment statements in X_B, including those in their nested blocks. For example,
	/// [statement with a two-statement block, comment] gives 1 + 2 = 3. A comment's own block is
	/// never visited.
	/// </summary>
	public static Int32 M_statements_count(DynAObj X_B)
                    {
	Int32 result=default(Int32);
	CNT_M_statements_count=CNT_M_statements_count+1;
	if (AL4_system.Recursion_counter>128)
    throw new TooDeepRecursionException()
    ;
	AL4_system.Recursion_counter++;
	Ref_obj statement=C_Statement.NoneObj_C_Statement.hard_link;
	try
	{
	Int32 count=X_B.Count;
	Int32 index=0;
	for (; index<count; index++)
	{
	statement=X_B[index].Obj.Assign_hard(statement);
	if (((C_Statement)statement.Obj).F_Work==C_Statement.E_work.COMMENT)
    {
	continue;
    }
	result=result+1;
	// Recursion happens only for non-empty blocks, and each level passes through the shared depth
	// guard.
	if (((C_Statement)statement.Obj).F_Block_.Count>0)
    {
	result=result+M_statements_count(((C_Statement)statement.Obj).F_Block_);
    }
	}
	return result;
	}
	catch (TooDeepRecursionException x)
	{
	AL4_system.Any_exception(x);
	if (AL4_system.Recursion_counter>1)
	throw;
	else
	return default(Int32);
	}
	finally
	{
	AL4_system.Recursion_counter--;
	statement.Ref_dec_hard();
	}
	}
	
	/// <summary>
	/// Parses the leading decimal digits of X_S and stops at the first non-digit. So "12ab" gives
	/// 12, and "", "x5" and "-5" give 0. A null X_S throws at X_S.Length.
	/// </summary>
	public static Int32 M_ToInt(String X_S)
                    {
	Int32 result=default(Int32);
	CNT_M_ToInt=CNT_M_ToInt+1;
	Int32 pos=0;
	Int32 start=0;
	Int32 last=X_S.Length-1;
	pos=start;
	while (!(pos>last))
	{
	if ("0123456789".Contains(AL4_system.Single_symbol(X_S, pos)))
	{
	// Adds the digit's value as the difference from the code of "0". For "42" this gives 0*10+4 =
	// 4, then 4*10+2 = 42.
	result=result*10+C_String_functions.M_Ord(AL4_system.Single_symbol(X_S, pos))-C_String_functions.M_Ord("0");
	}
	else
	{
	return result;
	}
	pos++;
	}
	return result;
	}
	
}

}
