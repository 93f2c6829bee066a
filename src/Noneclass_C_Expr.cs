/*
 * The NONE variant of an expression. Each query override returns false or a NONE link, the
 * remaining overrides have empty bodies, and Erase is empty. Callers can therefore invoke these
 * methods on a NONE expression without checking for it first. Init_none sets the NONE flag, points
 * every link at a shared NONE object and gives each list a new empty array. It needs the NONE
 * objects of C_Expr, C_Fun, C_Var, C_Type and C_Statement to exist first.
 */
namespace AL4_project
{
using AL4;

public class Noneclass_C_Expr : C_Expr
{
public override void Erase() {
}

/// <summary>
/// Sets only the two links and the write target; every other field keeps its default until
/// Init_none runs.
/// </summary>
public new static AL4.Ref_obj /*>C_Expr*/ New() {
var Result = new Noneclass_C_Expr();
Result.hard_link = new AL4.Ref_obj(Result, 2);
Result.weak_link = new AL4.Ref_obj(Result, 1);
Result.Write = Result;
return Result.hard_link;
}

public void  Init_none() {
Noneclass_C_Expr Result;
Result = this;
Result.Is_NONE_object = true;
Result.F_Arg1_ = AL4_project.C_Expr.NoneObj_C_Expr.hard_link;
Result.F_Arg2_ = AL4_project.C_Expr.NoneObj_C_Expr.hard_link;
Result.F_Arg3_ = AL4_project.C_Expr.NoneObj_C_Expr.hard_link;
Result.F_Fun_ = AL4_project.C_Fun.NoneObj_C_Fun.hard_link;
Result.F_This_ = AL4_project.C_Expr.NoneObj_C_Expr.hard_link;
Result.F_Var_arg = AL4_project.C_Var.NoneObj_C_Var.hard_link;
// Lists get fresh empty arrays, so a NONE expression reports zero items instead of failing on a
// null list.
Result.F_Items_ = new AL4.DynAObj(AL4_project.C_Expr.NoneObj_C_Expr.hard_link);
Result.F_Int_items = new AL4.DynAInt();
Result.F_Str_items = new AL4.DynAStr();
Result.F_Type_obj_ = AL4_project.C_Type.NoneObj_C_Type.hard_link;
Result.F_Assignments_ = new AL4.DynAObj(AL4_project.C_Statement.NoneObj_C_Statement.hard_link);
Result.F_Before_assign_ = new AL4.DynAObj(AL4_project.C_Statement.NoneObj_C_Statement.hard_link);
Result.F_Array_ = AL4_project.C_Expr.NoneObj_C_Expr.hard_link;
Result.F_Owned_ = AL4_project.C_Expr.NoneObj_C_Expr.hard_link;
Result.F_Replace_index = "";
Result.F_Original_variable_expr_ = AL4_project.C_Expr.NoneObj_C_Expr.hard_link;
Result.F_Localize_n = "";
}

public override bool M_Is_array() {
var Result_1 = false;
return Result_1;
}

public override bool M_Is_fixed() {
var Result_2 = false;
return Result_2;
}

public override bool M_Is_temp_fixed() {
var Result_3 = false;
return Result_3;
}

public override AL4.Ref_obj /*>C_Type*/ M_Type_expr() {
var Result_4 = AL4_project.C_Type.NoneObj_C_Type.hard_link;
return Result_4;
}

public override bool M_From_type(AL4.Ref_obj /*>C_Type*/ X_T) {
var Result_5 = false;
return Result_5;
}

public override bool M_Is_read_only() {
var Result_6 = false;
return Result_6;
}

public override bool M_Is_new() {
var Result_7 = false;
return Result_7;
}

public override bool M_Has_function_calls() {
var Result_8 = false;
return Result_8;
}

public override bool M_has_clone_in_chain() {
var Result_9 = false;
return Result_9;
}

public override bool M_Is_constant_expr() {
var Result_10 = false;
return Result_10;
}

public override void M_remove_children_from_const_expr(AL4.Ref_obj /*>C_Expr*/ X_Class) {
}

public override void M_remove_from_const_expr(AL4.Ref_obj /*>C_Expr*/ X_Class) {
}

public override AL4.Ref_obj /*>C_Type*/ M_calculate_type(AL4.Ref_obj /*>C_Expr*/ X_C) {
var Result_11 = AL4_project.C_Type.NoneObj_C_Type.hard_link;
return Result_11;
}

public override AL4.Ref_obj /*>C_Expr*/ M_Chain_operations(AL4.Ref_obj /*>C_Parse_unit*/ X_Parse, bool X_Br) {
var Result_12 = C_Expr.NoneObj_C_Expr.hard_link;
return Result_12;
}

public override bool M_system_function_param(AL4.Ref_obj /*>C_Fun*/ X_System_f, AL4.Ref_obj /*>C_Parse_unit*/ X_Parse, AL4.Ref_obj /*>C_Call*/ X_Call) {
var Result_13 = false;
return Result_13;
}

public override bool M_has_CR_LF(AL4.Ref_obj /*>C_Parse_unit*/ X_Parse) {
var Result_14 = false;
return Result_14;
}

public override void M_Copy_location(AL4.Ref_obj /*>C_Expr*/ X_E) {
}

/// <summary>
/// Unlike C_Expr.M_Is_weak, this neither counts the call nor touches the recursion counter.
/// </summary>
public override bool M_Is_weak() {
var Result = false;
return Result;
}

public override void M_Test_output(string X_Level) {
}

public override void M__Destruct() {
}

}

}
