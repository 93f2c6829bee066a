/*
 * Defines the NONE variable object, which C_Var.init_class_C_Var creates twice, once as the NONE
 * object and once as its dummy. Each C_Var M_ method is overridden to do nothing or to return an
 * empty string, false, zero, or the NONE parser or compiler. Calls on NONE therefore never reach
 * parsing or compiler state.
 */
#pragma warning disable

using AL4;

namespace AL4_project
{
public class Noneclass_C_Var : C_Var
  {
    public override void Erase ()
        {
        }
    /// <summary>
    /// Sets only the links and the write target; every other field keeps its language default, so
    /// reference fields stay null until Init_none runs.
    /// </summary>
    public new static Ref_obj New () //#GEN-3
      {
      Noneclass_C_Var R = new Noneclass_C_Var ();
      R.hard_link = new Ref_obj (R, 2);
      R.weak_link = new Ref_obj (R, 1);
      R.Write = R;
      return R.hard_link;
      }
    /// <summary>
    /// Marks the object as NONE and gives its reference fields NONE objects and empty collections.
    /// Fields that point to C_Var.NoneObj_C_Var take whatever that static holds when this runs.
    /// </summary>
    public void Init_none ()
        {
        Noneclass_C_Var X = this;
        X.Is_NONE_object = true;
        X.F_Names = new DynAStr ();
        X.F_Names_low = new DynAStr ();
        X.F_whole_name = "";
        X.F_In_type_ = C_Type.NoneObj_C_Type.hard_link;
        X.F_In_fun_ = C_Fun.NoneObj_C_Fun.hard_link;
        X.F_For_ = C_For.NoneObj_C_For.hard_link;
        X.F_Setter_method_ = C_Fun.NoneObj_C_Fun.hard_link;
        X.F_Redirect_ = C_Var.NoneObj_C_Var.hard_link;
        X.F_First_st_ = C_Statement.NoneObj_C_Statement.hard_link;
        X.F_Replace_to_ = C_Var.NoneObj_C_Var.hard_link;
        X.F_Original_name = "";
        X.F_Corresponding_ = C_Var.NoneObj_C_Var.hard_link;
        X.F_Trap_read_ = C_Fun.NoneObj_C_Fun.hard_link;
        X.F_Trap_write_ = C_Fun.NoneObj_C_Fun.hard_link;
        X.F_Trap_add_ = C_Fun.NoneObj_C_Fun.hard_link;
        X.F_Trap_fun = new DynAStr ();
        X.F_Type_ = C_Type.NoneObj_C_Type.hard_link;
        X.F_Type_n = "";
        X.F_Modifier = new FixABool (7);
        X.F_Deprecate = "";
        X.F_Size_n = "";
        X.F_Size_type_ = C_Type.NoneObj_C_Type.hard_link;
        X.F_Passed_to_other_ = new DynAObj (C_Fun.NoneObj_C_Fun.hard_link);
        X.F_Passed_as_param = new DynAInt ();
        X.F_Constant_value = "";
        X.F_Initial_ = C_Expr.NoneObj_C_Expr.hard_link;
        X.F_Str_c = "";
        X.F_Items_ = new DynAObj (C_Var.NoneObj_C_Var.hard_link);
        X.F_fFinal_name = "";
        X.F_Function_param_ = C_Fun.NoneObj_C_Fun.hard_link;
        }
    public override void M_Provide_names_lowered ()
        {
        }
    public override string M_Whole_name ()
        {
        return "";
        }
    public override void M__Construct ()
        {
        }
    /// <summary>
    /// Returns the NONE parser, so M_comp and any other route to the parser through NONE end at
    /// NONE objects.
    /// </summary>
    public override Ref_obj M_Parse ()
        {
        return C_Parser.NoneObj_C_Parser.hard_link;
        }
    public override Ref_obj M_comp ()
        {
        return C_Compiler.NoneObj_C_Compiler.hard_link;
        }
    public override bool M_Is_pub ()
        {
        return false;
        }
    public override bool M_Is_weak ()
        {
        return false;
        }
    public override int M_Provide_size_value ()
        {
        return 0;
        }
    public override int M_calculate_size_value (string X_S)
        {
        return 0;
        }
    public override string M_Final_name ()
        {
        return "";
        }
    public override void M_Set_final_name (string X_New)
        {
        }
    public override void M_Handle_modifier ()
        {
        }
    public override void M_Provide_traps ()
        {
        }
  }
} // package AL4_project
