/*
 * Declares the FOR statement node: a C_Statement with work kind FOR. It carries the loop variable,
 * an array expression, two range expressions, direction and infinite flags, a link F_Loop_ to
 * another C_For, break and continue flags, index bounds within the function and unroll settings.
 * New fills every field with a NONE link, zero, false or an empty string, so no reference field
 * starts as null. The NONE objects of C_Fun, C_Statement, C_Var, C_Expr and C_For must exist
 * before New is called, since it copies their hard links.
 */
namespace AL4_project
{
using AL4;

public class C_For : AL4_project.C_Statement
{
public static AL4_project.Noneclass_C_For NoneObj_C_For;
public static AL4_project.Noneclass_C_For DummyObj_C_For;
public AL4.Ref_obj /*>C_Var*/ F_Var;
public AL4.Ref_obj /*>C_Expr*/ F_Array;
public AL4.Ref_obj /*>C_Expr*/ F_Range1;
public AL4.Ref_obj /*>C_Expr*/ F_Range2;
public bool F_Downto;
public bool F_Infinite;
public AL4.Ref_obj /*>C_For*/ F_Loop_;
public bool F_Breaked;
public bool F_Continued;
public int F_First_index_in_fun;
public int F_Last_index_in_fun;
public bool F_Unroll;
public int F_Unroll_factor;
public int F_Index_value_offset;
public int F_Total_FOR;
public static AL4.FixAStr DATA;
  /// <summary>
  /// Casts the write target, which New sets to the object itself.
  /// </summary>
  public C_For Write { get { return (C_For)write; } set { write = value; } }
  public static AL4.Ref_obj New() {
    C_For Result = new C_For();
    Result.hard_link = new AL4.Ref_obj(Result, 2);
    Result.weak_link = new AL4.Ref_obj(Result, 1);
    Result.Write = Result;
    Result.F_Function_ = C_Fun.NoneObj_C_Fun.hard_link;
    Result.F_Level = 0;
    Result.F_Work = C_Statement.E_work.ASSIGN;
    Result.F_Block_ = new AL4.DynAObj(C_Statement.NoneObj_C_Statement.hard_link);
    Result.F_Line = 0;
    Result.F_Index_in_fun = 0;
    Result.F_Inline_index = "";
    Result.F_Total_stmt = 0;
    Result.F_Native_f = 0;
    Result.F_Var = C_Var.NoneObj_C_Var.hard_link;
    Result.F_Array = C_Expr.NoneObj_C_Expr.hard_link;
    Result.F_Range1 = C_Expr.NoneObj_C_Expr.hard_link;
    Result.F_Range2 = C_Expr.NoneObj_C_Expr.hard_link;
    Result.F_Downto = false;
    Result.F_Infinite = false;
    Result.F_Loop_ = NoneObj_C_For.hard_link;
    Result.F_Breaked = false;
    Result.F_Continued = false;
    Result.F_First_index_in_fun = 0;
    Result.F_Last_index_in_fun = 0;
    Result.F_Unroll = false;
    Result.F_Unroll_factor = 0;
    Result.F_Continue_label = "";
    Result.F_Index_var = "";
    Result.F_Index_value_offset = 0;
    Result.F_Total_FOR = 0;
    // Overrides the F_Work = C_Statement.E_work.ASSIGN set above; the later assignment is the one that takes effect.
    Result.F_Work = E_work.FOR;
    return Result.hard_link;
  }

  public static AL4.Ref_obj New_owned(AL4.Ref_obj owner) {
    AL4.Ref_obj result = New();
    result.Obj.Owned_by(owner);
    return result;
  }
  /// <summary>
  /// Noneclass_C_For declares its own static New, so building the NONE objects does not read
  /// NoneObj_C_For while it is still unset.
  /// </summary>
  public static void init_class_C_For() {
    NoneObj_C_For = (Noneclass_C_For)(Noneclass_C_For.New().Obj);
    DummyObj_C_For = (Noneclass_C_For)(Noneclass_C_For.New().Obj);
    NoneObj_C_For.write = DummyObj_C_For;
  }

  /// <summary>
  /// The NONE base is C_Statement's NONE object, matching the class's base type.
  /// </summary>
  public override AL4.AL4_object NONE_base_obj() {
    return AL4_project.C_Statement.NoneObj_C_Statement;
  }

  public override AL4.Ref_obj NONE_obj_instance() {
    return NoneObj_C_For.hard_link;
  }
public string F_Continue_label = ""
;
public string F_Index_var = "";
static C_For() {
DATA = new AL4.FixAStr(new string[] { "*/", "", "" });
}

}

}
