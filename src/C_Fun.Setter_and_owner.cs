using AL4;

namespace AL4_project
{
  public partial class C_Fun : AL4_object
  {
    /// <summary>
    /// "x.[i, ...] = v" where the ".[]" function has a setter: the right side is parsed and the
    /// statement becomes a call of the setter with the index items followed by v, on the same
    /// object.
    /// </summary>
    public virtual void M_call_setter_of_dot(Ref_obj X_Left, DynAObj X_Block)
    {
      if ((CNT_M_call_setter_of_dot = CNT_M_call_setter_of_dot + 1) == 0) { }
      Ref_obj right = C_Expr.NoneObj_C_Expr.hard_link;
      Ref_obj assign = C_Assign.NoneObj_C_Assign.hard_link;
      try
      {
        right = C_Expr.M_Recognize(F_Parse).Obj.Assign_hard(right);
        F_All_expr.Add_obj_hard(right);
        M_extract_new_operations(right, X_Block, 0);
        assign = C_Assign.New().Obj.Assign_hard(assign); assign.Ref_dec_hard();
        ((C_Assign)assign.Obj.write).F_Dest = C_Expr.New().Obj.Assign_hard(((C_Assign)assign.Obj.write).F_Dest); ((C_Assign)assign.Obj).F_Dest.Ref_dec_hard();
        ((C_Expr)((C_Assign)assign.Obj.write).F_Dest.Obj.write).F_Operation = C_Expr.E_operation.FUN;
        ((C_Expr)((C_Assign)assign.Obj.write).F_Dest.Obj.write).F_Fun_ = ((C_Fun)((C_Expr)X_Left.Obj).F_Fun_.Obj).F_Setter_.Obj.Assign_weak(((C_Expr)((C_Assign)assign.Obj.write).F_Dest.Obj.write).F_Fun_);
        for (int i = 0; i < ((C_Expr)X_Left.Obj).F_Items_.Count; i++)
        {
          ((C_Expr)((C_Assign)assign.Obj.write).F_Dest.Obj.write).F_Items_.Add_obj_weak(((C_Expr)X_Left.Obj).F_Items_[i]);
        }
        ((C_Expr)((C_Assign)assign.Obj.write).F_Dest.Obj.write).F_Items_.Add_obj_weak(right);
        ((C_Expr)((C_Assign)assign.Obj.write).F_Dest.Obj.write).F_This_ = ((C_Expr)X_Left.Obj).F_This_.Obj.Assign_weak(((C_Expr)((C_Assign)assign.Obj.write).F_Dest.Obj.write).F_This_);
        ((C_Assign)assign.Obj.write).F_Line = ((C_Parser)F_Parse.Obj).F_Line;
        ((C_Assign)assign.Obj.write).F_Function_ = hard_link.Obj.Assign_weak(((C_Assign)assign.Obj.write).F_Function_);
        ((C_Assign)assign.Obj.write).F_Level = F_Current_level;
        ((C_Assign)assign.Obj).M__Construct();
        X_Block.Add_obj_hard(assign);
      }
      finally
      {
        right.Ref_dec_hard();
        assign.Ref_dec_hard();
      }
    }

    /// <summary>
    /// Whether the left side of an assignment may not be written: the rules of the expression
    /// itself (READ variables and fields, range loop variables, private fields of other classes).
    /// </summary>
    public virtual bool M_is_read_only(Ref_obj X_V)
    {
      if ((CNT_M_is_read_only = CNT_M_is_read_only + 1) == 0) { }
      return ((C_Expr)X_V.Obj).M_Is_read_only();
    }

    /// <summary>
    /// True when the expression is just a local variable (or parameter) of a function, not a
    /// field and not anything built from it.
    /// </summary>
    public virtual bool M_is_local_var_only(Ref_obj X_L)
    {
      if ((CNT_M_is_local_var_only = CNT_M_is_local_var_only + 1) == 0) { }
      return ((C_Expr)X_L.Obj).F_Operation == C_Expr.E_operation.VAR && AL4_system.Is_none(((C_Var)((C_Expr)X_L.Obj).F_Var_arg.Obj).F_In_type_);
    }

    /// <summary>
    /// Reads "OWNED BY owner" after the comma that follows a new object, and keeps the owner
    /// expression in the new object's expression.
    /// </summary>
    public virtual void M_compile_owner(Ref_obj X_E, Ref_obj X_Parse)
    {
      if ((CNT_M_compile_owner = CNT_M_compile_owner + 1) == 0) { }
      ((C_Parser)X_Parse.Obj).M_Wait("OWNED");
      ((C_Parser)X_Parse.Obj).M_Wait("BY");
      ((C_Expr)X_E.Obj.write).F_Owned_ = C_Expr.M_Recognize(X_Parse).Obj.Assign_hard(((C_Expr)X_E.Obj.write).F_Owned_);
      F_All_expr.Add_obj_hard(((C_Expr)X_E.Obj).F_Owned_);
    }
  }
}
