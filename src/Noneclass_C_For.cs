namespace AL4_project
{
using AL4;

/// <summary>
/// NONE object for C_For; Erase does nothing, so the shared instance is never torn down.
/// </summary>
public class Noneclass_C_For : C_For
{
public override void Erase() {
}

public new static AL4.Ref_obj /*>C_For*/ New() {
var Result = new Noneclass_C_For();
Result.hard_link = new AL4.Ref_obj(Result, 2);
Result.weak_link = new AL4.Ref_obj(Result, 1);
Result.Write = Result;
Result.F_Work = E_work.FOR;
return Result.hard_link;
}

/// <summary>
/// Resets the inherited statement fields and the loop links to NONE objects and empty values; this
/// leaves F_Work at 0 even though New set it to E_work.FOR.
/// </summary>
public void  Init_none() {
Noneclass_C_For Result;
Result = this;
Result.Is_NONE_object = true;
Result.F_Function_ = AL4_project.C_Fun.NoneObj_C_Fun.hard_link;
Result.F_Level = 0;
Result.F_Work = C_Statement.E_work.ASSIGN;
Result.F_Block_ = new AL4.DynAObj(AL4_project.C_Statement.NoneObj_C_Statement.hard_link);
Result.F_Line = 0;
Result.F_Index_in_fun = 0;
Result.F_Inline_index = "";
Result.F_Total_stmt = 0;
Result.F_Native_f = 0;
Result.F_Var = AL4_project.C_Var.NoneObj_C_Var.hard_link;
Result.F_Array = AL4_project.C_Expr.NoneObj_C_Expr.hard_link;
Result.F_Range1 = AL4_project.C_Expr.NoneObj_C_Expr.hard_link;
Result.F_Range2 = AL4_project.C_Expr.NoneObj_C_Expr.hard_link;
Result.F_Loop_ = AL4_project.C_For.NoneObj_C_For.hard_link;
Result.F_Continue_label = "";
Result.F_Index_var = "";
}

}

}
