/*
 * Compiles the << append statement and prepares expression trees for it. M_compile_append parses
 * each right side after <<, and first uses M_extract_new_operations to move object creations and
 * object- or structure-returning calls into numbered temporaries. It then adds to the caller's
 * block a table read when the right side's top base class is {DB}, an APPEND statement for strings
 * and dynamic arrays, or a call to the target's Write method, which M_Call_method_write checks.
 * M_disallow_new_operations walks the same tree but only reports creations. M_Call_method_wait
 * adds groups of waited-for methods to the parallel lists F_Waiting_ and F_Lines_waiting. The
 * recursive walkers share AL4_system.Recursion_counter, which caps nesting at 128 and is restored
 * in their finally blocks.
 */
using System;
using AL4;

namespace AL4_project
{
public partial class C_Fun : AL4_object
{
/// <summary>
/// The new Xpression:          X_Left &lt;&lt; X_Right;
///   (1) if X_Right is a {DB} table we generate a SELECT, fill data into object X_Left and return. 
///   (2) If X_Left is a string, we write/append the string value of X_Right (which can be anything than has a forced string conversion, even an object class
///   (3) if X_Left is a Dynamic Array we append the value of X_Right which must be of same type as the array is.
///   (4) The last case is the object of a class implementing a Write method: the value of X_Right is passed to that method.
/// </summary>
/// <param name="X_Left">
/// </param>/// <param name="X_Block">
/// </param>/// <returns>Nothing</returns>
public virtual  void M_compile_append( AL4.Ref_obj X_Left , AL4.DynAObj X_Block )
{
 // The empty if only increments the per-method call counter; the comparison has no effect on
 // control flow.
 if (++CNT_M_compile_append == 0){}
 // Every reference local starts at the shared none object of its type, so the finally block can
 // release all of them unconditionally, whichever branch ran or returned.
 AL4.Ref_obj  L_Base   = C_Expr.NoneObj_C_Expr.hard_link;
 Int32        L_Step   =0;
 AL4.Ref_obj  L_Witem2    = C_Type.NoneObj_C_Type.hard_link;
 AL4.Ref_obj  L_Witem  = C_Type.NoneObj_C_Type.hard_link;
 Int32        L_Pos   =0;
 AL4.Ref_obj  L_Wd     = C_Expr.NoneObj_C_Expr.hard_link;
 AL4.Ref_obj  L_Met    = NoneObj_C_Fun.hard_link;
 string       L_Tname=    "";
 AL4.Ref_obj  L_T      = C_Table.NoneObj_C_Table.hard_link;
 AL4.Ref_obj  L_InstS_  = C_Assign.NoneObj_C_Assign.hard_link;
 AL4.Ref_obj  L_Exp_jsona_    = C_Expr.NoneObj_C_Expr.hard_link;
 AL4.Ref_obj  L_Jssor_= C_Expr.NoneObj_C_Expr.hard_link;
 AL4.Ref_obj  L_Ass   = C_Expr.NoneObj_C_Expr.hard_link;
 AL4.Ref_obj  L_Read  = C_Expr.NoneObj_C_Expr.hard_link;
 AL4.Ref_obj  L_Eqsz  = C_Expr.NoneObj_C_Expr.hard_link;
 AL4.Ref_obj  L_SInst = C_Assign.NoneObj_C_Assign.hard_link;
 AL4.Ref_obj  L_Mdown    = NoneObj_C_Fun.hard_link;
 try{
 try{
  // Starting from the left side's first argument, the walk descends through F_Arg1_ until it
  // reaches none or an expression of CLASS type; the step limit only bounds the loop.
  L_Base = ((C_Expr)X_Left.Obj).F_Arg1_.Obj.Assign_hard(L_Base) ;
  Int32 lim_step=2147483646;
  for(L_Step=0;L_Step<=lim_step;L_Step++)
  { if (AL4.AL4_system.Is_none( L_Base )) break;
    if (((C_Type)((C_Expr)L_Base.Obj).M_Type_expr().Obj).F_Kind == C_Type.E_kind_type.CLASS) break;
    L_Base = ((C_Expr)L_Base.Obj).F_Arg1_.Obj.Assign_hard(L_Base) ;
  }
  // L_Witem2 is the class found by the walk and L_Witem the class now being compiled; the
  // read-only test below compares the two.
  L_Witem2 = ((C_Expr)L_Base.Obj).M_Type_expr().Obj.Assign_hard(L_Witem2) ;
  L_Witem = ((C_Compiler)((C_Parser)F_Parse.Obj).M_Compiler().Obj).F_Current_class.Obj.Assign_hard(L_Witem) ;
  // A read-only target may still be appended to when the current class descends from the owning
  // class, when the owning class lists the current class's first name among its friends, or when
  // the variable is an object whose class has a Write method found by M_Search_fun; otherwise an
  // error is reported.
  if (!AL4.AL4_system.Is_none(((C_Expr)X_Left.Obj).F_Var_arg) && ((C_Expr)X_Left.Obj).M_Is_read_only() && !((C_Type)L_Witem.Obj).M_Is_descend(  L_Witem2, M_comp(F_Parse) )  && !((C_Type)L_Witem2.Obj).F_Friends.Contains(((C_Type)L_Witem.Obj).F_Names[(Int32)0]))
   { if (!(((C_Type)((C_Var)((C_Expr)X_Left.Obj).F_Var_arg.Obj).F_Type_.Obj).F_Kind == C_Type.E_kind_type.CLASS   && !AL4.AL4_system.Is_none(((C_Type)((C_Var)((C_Expr)X_Left.Obj).F_Var_arg.Obj).F_Type_.Obj).M_Search_fun("Write",4,false))))
     M_err("Appending to a read only target" );
   }
  // Marks this function as containing an append before any right side is parsed.
  F_Has_add = true;
  if (null==F_Parse.Obj) throw new System.NullReferenceException();
  // Each pass consumes one "<< expression", so a chain x << a << b gives one statement per right
  // side, in order; the position bound only limits passes, and the loop ends at the first token
  // that is not <<.
  Int32 first=((C_Parser)F_Parse.Obj).F_Pos;
  int lim=((C_Parser)F_Parse.Obj).M_Last();
  for(L_Pos=first;L_Pos<=lim;L_Pos++)    //  LOOP//
  {if ( !((C_Parser)F_Parse.Obj).M_Symbol("<<") ) break;
    // The parsed right side is registered in F_All_expr and passed to
    // M_Check_structure_clone_dismiss before its type is inspected.
    L_Wd = C_Expr.M_Recognize(F_Parse ).Obj.Assign_hard(L_Wd) ;
   if (null==F_All_expr) throw new System.NullReferenceException();
   F_All_expr.Add_obj_hard(L_Wd);
    C_Expr.M_Check_structure_clone_dismiss( L_Wd , F_Parse ) ;
    if (null==L_Wd.Obj) throw new System.NullReferenceException();
   if ( AL4.AL4_system.Is_none( ((C_Expr)L_Wd.Obj).M_Type_expr()))
    { M_err("Right side has not a value to add" );
    }
   if ( ((C_Expr)L_Wd.Obj).M_Is_array())
    { M_err("Can not append an array" );
    }
   // Level 1 makes the right side itself count as nested, so a creation or an object-returning
   // call directly after << is also moved into a temporary, and its statements enter X_Block ahead
   // of the statement built below.
   M_extract_new_operations( L_Wd , X_Block , 1 ) ;
   if ( /* case */
   ((C_Type)((C_Expr)L_Wd.Obj).M_Type_expr().Obj).F_Kind == C_Type.E_kind_type.CLASS && ((C_Type)((C_Type)((C_Expr)L_Wd.Obj).M_Type_expr().Obj).M_Top_base().Obj).F_Names.Contains("{DB}"))
   { L_Met = ((C_Compiler)((C_Parser)F_Parse.Obj).M_Compiler().Obj).F_Current_fun.Obj.Assign_hard(L_Met) ;
    if (null==L_Met.Obj) throw new System.NullReferenceException();
     // Index 3 of F_Modifiers is treated as the static flag, as the error text says; otherwise the
     // read needs this, so F_This_used is set.
     if (((C_Fun)L_Met.Obj).F_Modifiers[(Int32)3])M_err("Statement << to read data from {DB} can be used only in methods, not in static functions");
    else F_This_used = true;
    // After the right side the syntax ", BY TABLE name" is required, and the name is looked up
    // with M_Find_table in the class being compiled.
    if (null==F_Parse.Obj) throw new System.NullReferenceException();
    ((C_Parser)F_Parse.Obj).M_Wait(",");
    ((C_Parser)F_Parse.Obj).M_Wait("BY");
    ((C_Parser)F_Parse.Obj).M_Wait("TABLE");
     L_Tname = ((C_Parser)F_Parse.Obj).M_Ident();
    if (null==L_Witem) throw new System.NullReferenceException();
     L_T = ((C_Type)L_Witem.Obj).M_Find_table( L_Tname).Obj.Assign_hard(L_T) ;
    if (null==L_T.Obj) throw new System.NullReferenceException();
    ((C_Table)L_T.Obj).M_Translate_read_from_db( X_Left , L_Wd , X_Block ) ;
    // Returning ends the whole chain: no further << is parsed after a table read, and no APPEND
    // statement is built.
    return;
   }
   // The APPEND statement is created and added to X_Block before the target's kind is checked; the
   // Write branch below rewrites this same object instead of making a new one.
   L_InstS_ = C_Assign.New().Obj.Assign_hard(L_InstS_) ;
   L_InstS_.Ref_dec_hard();
   // WRITE ACCESS: L_InstS_.Obj.F_Work ;
   ((C_Assign)L_InstS_.Obj.write).F_Work= C_Statement.E_work.APPEND; 
   // WRITE ACCESS: L_InstS_.Obj.F_Dest ;
   ((C_Assign)L_InstS_.Obj.write).F_Dest=X_Left.Obj.Assign_hard(((C_Assign)L_InstS_.Obj.write).F_Dest); 
   // WRITE ACCESS: L_InstS_.Obj.F_Function_ ;
   ((C_Assign)L_InstS_.Obj.write).F_Function_=hard_link.Obj.Assign_weak(((C_Assign)L_InstS_.Obj.write).F_Function_); 
   // WRITE ACCESS: L_InstS_.Obj.F_Level ;
   ((C_Assign)L_InstS_.Obj.write).F_Level= F_Current_level; 
   // WRITE ACCESS: L_InstS_.Obj.F_Source ;
   ((C_Assign)L_InstS_.Obj.write).F_Source=L_Wd.Obj.Assign_hard(((C_Assign)L_InstS_.Obj.write).F_Source); 
   // WRITE ACCESS: L_InstS_.Obj.F_Line ;
   ((C_Assign)L_InstS_.Obj.write).F_Line= ((C_Parser)F_Parse.Obj).F_Line; 
   ((C_Assign)L_InstS_.Obj).M__Construct() ;
   X_Block.Add_obj_hard( L_InstS_ ) ;
    // For a dynamic array target whose operation code is 7 or 5, M_Provide_traps is called on the
    // variable before its F_Trap_add_ is read below.
    if (((C_Expr)X_Left.Obj).M_Is_array())
   { if ( /* case */
     new AL4.FixAInt(new Int32[]{7, 5,  }).Contains(((C_Expr)X_Left.Obj).F_Operation))
    {
    ((C_Var)((C_Expr)X_Left.Obj).F_Var_arg.Obj).M_Provide_traps();
    }
     // The object the trap is called on is the left side's F_This_, or its first argument when the
     // left side is a FIELD access.
     L_Exp_jsona_ = ((C_Expr)X_Left.Obj).F_This_.Obj.Assign_hard(L_Exp_jsona_) ;
    if ( ((C_Expr)X_Left.Obj).F_Operation == C_Expr.E_operation.FIELD )
    {
    L_Exp_jsona_ = ((C_Expr)X_Left.Obj).F_Arg1_.Obj.Assign_hard(L_Exp_jsona_) ;
    }
    // Only in debugging or test mode, and only when the variable has an add trap, a trap call is
    // emitted with two arguments: the TRUE constant and a BINARY node comparing Count(target) with
    // the N1 constant.
    if ( new AL4.FixAInt(new Int32[]{7, 5,  }).Contains(((C_Expr)X_Left.Obj).F_Operation) && !AL4.AL4_system.Is_none(((C_Var)((C_Expr)X_Left.Obj).F_Var_arg.Obj).F_Trap_add_ ) && (((C_Compiler)M_comp(F_Parse).Obj).F_Debugging  ||  ((C_Compiler)M_comp(F_Parse).Obj).F_TEST_value))
    { L_Jssor_ = C_Expr.New().Obj.Assign_hard(L_Jssor_) ;
      L_Jssor_.Obj.Owned_by(hard_link);
      // WRITE ACCESS: L_Jssor_.Obj.F_Operation ;
      ((C_Expr)L_Jssor_.Obj.write).F_Operation= C_Expr.E_operation.CONST; 
      // WRITE ACCESS: L_Jssor_.Obj.F_Var_arg ;
      ((C_Expr)L_Jssor_.Obj.write).F_Var_arg=((C_Compiler)M_comp(F_Parse).Obj).F_TRUE_c.Obj.Assign_hard(((C_Expr)L_Jssor_.Obj.write).F_Var_arg); 
      // L_Ass applies the Count system function to the target, L_Read holds N1, and L_Eqsz is the
      // BINARY node with sign 1 over them; its operands are weak links because the nodes are
      // already owned.
      L_Ass = C_Expr.New().Obj.Assign_hard(L_Ass) ;
      L_Ass.Obj.Owned_by(hard_link);
      // WRITE ACCESS: L_Ass.Obj.F_Operation ;
      ((C_Expr)L_Ass.Obj.write).F_Operation= C_Expr.E_operation.SYSTEM_FUN; 
      // WRITE ACCESS: L_Ass.Obj.F_Fun_ ;
      ((C_Expr)L_Ass.Obj.write).F_Fun_=((C_Compiler)M_comp(F_Parse).Obj).F_SYSFUN_Count.Obj.Assign_weak(((C_Expr)L_Ass.Obj.write).F_Fun_); 
      ((C_Expr)L_Ass.Obj.write).F_Items_.Add_obj_weak( X_Left ) ;
      L_Read = C_Expr.New().Obj.Assign_hard(L_Read) ;
      L_Read.Obj.Owned_by(hard_link);
      // WRITE ACCESS: L_Read.Obj.F_Operation ;
      ((C_Expr)L_Read.Obj.write).F_Operation= C_Expr.E_operation.CONST; 
      // WRITE ACCESS: L_Read.Obj.F_Var_arg ;
      ((C_Expr)L_Read.Obj.write).F_Var_arg=((C_Compiler)M_comp(F_Parse).Obj).F_N1_c.Obj.Assign_hard(((C_Expr)L_Read.Obj.write).F_Var_arg); 
      L_Eqsz = C_Expr.New().Obj.Assign_hard(L_Eqsz) ;
      L_Eqsz.Obj.Owned_by(hard_link);
      // WRITE ACCESS: L_Eqsz.Obj.F_Operation ;
      ((C_Expr)L_Eqsz.Obj.write).F_Operation= C_Expr.E_operation.BINARY; 
      // WRITE ACCESS: L_Eqsz.Obj.F_Sign ;
      ((C_Expr)L_Eqsz.Obj.write).F_Sign= 1; 
      // WRITE ACCESS: L_Eqsz.Obj.F_Arg1_ ;
      ((C_Expr)L_Eqsz.Obj.write).F_Arg1_=L_Ass.Obj.Assign_weak(((C_Expr)L_Eqsz.Obj.write).F_Arg1_); 
      // WRITE ACCESS: L_Eqsz.Obj.F_Arg2_ ;
      ((C_Expr)L_Eqsz.Obj.write).F_Arg2_=L_Read.Obj.Assign_weak(((C_Expr)L_Eqsz.Obj.write).F_Arg2_); 
      // The trap call is wrapped in an ASSIGN with a none destination, so its result is discarded,
      // and it is placed in X_Block after the APPEND statement.
      L_SInst = C_Assign.New().Obj.Assign_hard(L_SInst) ;
      L_SInst.Ref_dec_hard();
      // WRITE ACCESS: L_SInst.Obj.F_Work ;
      ((C_Assign)L_SInst.Obj.write).F_Work= C_Statement.E_work.ASSIGN; 
      // WRITE ACCESS: L_SInst.Obj.F_Dest ;
      ((C_Assign)L_SInst.Obj.write).F_Dest=C_Expr.NoneObj_C_Expr.hard_link.Obj.Assign_hard(((C_Assign)L_SInst.Obj.write).F_Dest); 
      // WRITE ACCESS: L_SInst.Obj.F_Function_ ;
      ((C_Assign)L_SInst.Obj.write).F_Function_=hard_link.Obj.Assign_weak(((C_Assign)L_SInst.Obj.write).F_Function_); 
      // WRITE ACCESS: L_SInst.Obj.F_Line ;
      ((C_Assign)L_SInst.Obj.write).F_Line= ((C_Parser)F_Parse.Obj).F_Line; 
      // WRITE ACCESS: L_SInst.Obj.F_Level ;
      ((C_Assign)L_SInst.Obj.write).F_Level= F_Current_level; 
      // WRITE ACCESS: L_SInst.Obj.F_Source ;
      ((C_Assign)L_SInst.Obj.write).F_Source=C_Expr.New().Obj.Assign_hard(((C_Assign)L_SInst.Obj.write).F_Source); 
      ((C_Assign)L_SInst.Obj).F_Source.Ref_dec_hard();
      // WRITE ACCESS: L_SInst.Obj.F_Source.Obj.F_Operation ;
      ((C_Expr)((C_Assign)L_SInst.Obj.write).F_Source.Obj.write).F_Operation= C_Expr.E_operation.FUN; 
      // WRITE ACCESS: L_SInst.Obj.F_Source.Obj.F_Fun_ ;
      ((C_Expr)((C_Assign)L_SInst.Obj.write).F_Source.Obj.write).F_Fun_=((C_Var)((C_Expr)X_Left.Obj).F_Var_arg.Obj).F_Trap_add_.Obj.Assign_weak(((C_Expr)((C_Assign)L_SInst.Obj.write).F_Source.Obj.write).F_Fun_); 
      // WRITE ACCESS: L_SInst.Obj.F_Source.Obj.F_This_ ;
      ((C_Expr)((C_Assign)L_SInst.Obj.write).F_Source.Obj.write).F_This_=L_Exp_jsona_.Obj.Assign_weak(((C_Expr)((C_Assign)L_SInst.Obj.write).F_Source.Obj.write).F_This_); 
      if (null==((C_Assign)L_SInst.Obj.write).F_Source.Obj.write) throw new System.NullReferenceException();
      ((C_Expr)((C_Assign)L_SInst.Obj.write).F_Source.Obj.write).F_Items_.Add_obj_weak( L_Jssor_ ) ;
      if (null==((C_Assign)L_SInst.Obj.write).F_Source.Obj.write) throw new System.NullReferenceException();
      ((C_Expr)((C_Assign)L_SInst.Obj.write).F_Source.Obj.write).F_Items_.Add_obj_weak( L_Eqsz ) ;
      ((C_Assign)L_SInst.Obj).M__Construct() ;
      X_Block.Add_obj_hard( L_SInst ) ;
    }
    // The compatibility check and the fixed-array error run after the statements are already in
    // X_Block.
    M_Append_check_compat( X_Left , L_Wd , "<<" ) ;
    if (((C_Expr)X_Left.Obj).M_Is_fixed())M_err("Appending item to fixed array");
   }
   else
   {
   // For an object target, the APPEND statement becomes an ASSIGN with a none destination whose
   // source calls target.Write(right side), using the method found by M_search_write;
   // M_Call_method_write then checks that method.
   if ( ((C_Type)((C_Expr)X_Left.Obj).M_Type_expr().Obj).F_Kind == C_Type.E_kind_type.CLASS)
    {  L_Mdown = M_search_write( ((C_Expr)X_Left.Obj).M_Type_expr()).Obj.Assign_hard(L_Mdown) ;
     // WRITE ACCESS: L_InstS_.Obj.F_Work ;
     ((C_Assign)L_InstS_.Obj.write).F_Work= C_Statement.E_work.ASSIGN; 
     // WRITE ACCESS: L_InstS_.Obj.F_Dest ;
     ((C_Assign)L_InstS_.Obj.write).F_Dest=C_Expr.NoneObj_C_Expr.hard_link.Obj.Assign_hard(((C_Assign)L_InstS_.Obj.write).F_Dest); 
     // WRITE ACCESS: L_InstS_.Obj.F_Source ;
     ((C_Assign)L_InstS_.Obj.write).F_Source=C_Expr.New().Obj.Assign_hard(((C_Assign)L_InstS_.Obj.write).F_Source); 
     ((C_Assign)L_InstS_.Obj).F_Source.Ref_dec_hard();
     // WRITE ACCESS: L_InstS_.Obj.F_Source.Obj.F_Operation ;
     ((C_Expr)((C_Assign)L_InstS_.Obj.write).F_Source.Obj.write).F_Operation= C_Expr.E_operation.FUN; 
     // WRITE ACCESS: L_InstS_.Obj.F_Source.Obj.F_Fun_ ;
     ((C_Expr)((C_Assign)L_InstS_.Obj.write).F_Source.Obj.write).F_Fun_=L_Mdown.Obj.Assign_weak(((C_Expr)((C_Assign)L_InstS_.Obj.write).F_Source.Obj.write).F_Fun_); 
     // WRITE ACCESS: L_InstS_.Obj.F_Source.Obj.F_This_ ;
     ((C_Expr)((C_Assign)L_InstS_.Obj.write).F_Source.Obj.write).F_This_=X_Left.Obj.Assign_weak(((C_Expr)((C_Assign)L_InstS_.Obj.write).F_Source.Obj.write).F_This_); 
     if (null==((C_Assign)L_InstS_.Obj.write).F_Source.Obj.write) throw new System.NullReferenceException();
     ((C_Expr)((C_Assign)L_InstS_.Obj.write).F_Source.Obj.write).F_Items_.Add_obj_weak( L_Wd ) ;
     M_Call_method_write( L_Mdown ) ;
     // This return also ends the chain, so at most one << is compiled into a Write call per
     // invocation.
     return;
    }
   // A STR target keeps the APPEND statement as built; any other kind is reported, though the
   // statement is already in X_Block.
   if ( !(((C_Type)((C_Expr)X_Left.Obj).M_Type_expr().Obj).F_Kind == C_Type.E_kind_type.STR))
    { M_err("Destination for '<<' can be only STRING or dynamic array or an object of a class having a method Write" );
    }
   }
  }
 }
  catch(System.OutOfMemoryException ex) { AL4_system.Any_exception(ex); if (AL4_system.Recursion_counter> 1) throw; return;}
}
finally
{
 // Every local reference is released, including those still holding the none object they started
 // with.
 L_Base.Ref_dec_hard();L_Witem2.Ref_dec_hard();L_Witem.Ref_dec_hard();L_Wd.Ref_dec_hard();L_Met.Ref_dec_hard();
 L_T.Ref_dec_hard();L_InstS_.Ref_dec_hard();L_Exp_jsona_.Ref_dec_hard();L_Jssor_.Ref_dec_hard();L_Ass.Ref_dec_hard();
 L_Read.Ref_dec_hard();L_Eqsz.Ref_dec_hard();L_SInst.Ref_dec_hard();L_Mdown.Ref_dec_hard();

}
}


/// <summary>
/// This function dismantles an expression until left on top levels remais expressions of certains kind .
/// ////// </summary>
/// <param name="X_E">
/// </param>/// <param name="X_Block">
/// </param>/// <param name="X_Level">
/// </param>/// <returns>Nothing</returns>
public virtual  void M_extract_new_operations( AL4.Ref_obj X_E , AL4.DynAObj X_Block , Int32 X_Level )
{
 if (++CNT_M_extract_new_operations == 0){}
 // The depth check runs before the increment and outside the try, so a refusal leaves the counter
 // unchanged; once past it, the finally block undoes the increment on every exit, including the
 // early return for none.
 if (AL4_system.Recursion_counter> 128)throw new AL4.TooDeepRecursionException();
 AL4.AL4_system.Recursion_counter++;
 AL4.Ref_obj  L_Ei_=     C_Expr.NoneObj_C_Expr.hard_link;
 AL4.Ref_obj  L_Tn_=     C_Var.NoneObj_C_Var.hard_link;
 AL4.Ref_obj  L_Ni_=     C_Assign.NoneObj_C_Assign.hard_link;
 AL4.Ref_obj  L_Stat_=   C_Statement.NoneObj_C_Statement.hard_link;
 AL4.Ref_obj  L_Counter_    = C_Expr.NoneObj_C_Expr.hard_link;
 Int32        L_Expr_assign_iterator =0;
 Int32        L_Expr_assign_countdown =0;
 try{
 try{
  if (AL4.AL4_system.Is_none( X_E ))
   {return;
   }
  // Children are handled first (Arg1, Arg2, Arg3, This, then each item), so inner creations and
  // calls become temporaries, and their statements enter X_Block before the statement of the
  // enclosing expression that reads them.
  M_extract_new_operations( ((C_Expr)X_E.Obj).F_Arg1_ , X_Block , X_Level + 1 ) ;
  M_extract_new_operations( ((C_Expr)X_E.Obj).F_Arg2_ , X_Block , X_Level + 1 ) ;
  M_extract_new_operations( ((C_Expr)X_E.Obj).F_Arg3_ , X_Block , X_Level + 1 ) ;
  M_extract_new_operations( ((C_Expr)X_E.Obj).F_This_ , X_Block , X_Level + 1 ) ;
  Int32 lim= ((C_Expr)X_E.Obj).F_Items_.Count;
  for( Int32 L_I=0;L_I<lim;L_I++)
   { L_Ei_ = ((C_Expr)X_E.Obj).F_Items_[L_I].Obj.Assign_hard(L_Ei_) ;
    M_extract_new_operations( L_Ei_ , X_Block , X_Level + 1 ) ;
   }
  // A creation (operation 8) below the top level is hoisted, so that it is constructed and
  // released as an assigned object is. For example, inside a call argument at level 2, "new" with
  // one field assignment becomes _extr_new_N plus an assignment statement.
  if ( ((C_Expr)X_E.Obj).F_Operation==C_Expr.E_operation.NEW_OBJ &&  X_Level> 0 )
   { ((C_Compiler)M_comp(F_Parse).Obj.write).F_Count_extr= ((C_Compiler)M_comp(F_Parse).Obj).F_Count_extr+ 1; 
    // F_Count_extr is kept on the compiler, not on this function, and is incremented before use:
    // if it was 4, this temporary is named _extr_new_5.
    L_Tn_ = C_Var.New().Obj.Assign_hard(L_Tn_) ;
    L_Tn_.Ref_dec_hard();((C_Var)L_Tn_.Obj.write).F_Line= 0; 
    ((C_Var)L_Tn_.Obj.write).F_In_fun_=hard_link.Obj.Assign_weak(((C_Var)L_Tn_.Obj.write).F_In_fun_); 
    ((C_Var)L_Tn_.Obj.write).F_Names.Add("_extr_new_" + AL4.AL4_system.Str(((C_Compiler)M_comp(F_Parse).Obj).F_Count_extr));
    ((C_Var)L_Tn_.Obj.write).F_Type_=((C_Expr)X_E.Obj).M_Type_expr().Obj.Assign_weak(((C_Var)L_Tn_.Obj.write).F_Type_); 
    ((C_Var)L_Tn_.Obj).M__Construct() ;
    // The temporary joins this function's locals, and the generated assignment "temporary = new
    // object of the same type" goes to X_Block.
    F_Local_var.Add_obj_hard( L_Tn_ ) ;
    L_Ni_ = C_Assign.New().Obj.Assign_hard(L_Ni_) ;
    L_Ni_.Ref_dec_hard();((C_Assign)L_Ni_.Obj.write).F_Line= -1; 
    ((C_Assign)L_Ni_.Obj.write).F_Function_=hard_link.Obj.Assign_weak(((C_Assign)L_Ni_.Obj.write).F_Function_); 
    ((C_Assign)L_Ni_.Obj.write).F_Level= 0; 
    ((C_Assign)L_Ni_.Obj.write).F_Source=C_Expr.New().Obj.Assign_hard(((C_Assign)L_Ni_.Obj.write).F_Source); 
    ((C_Assign)L_Ni_.Obj).F_Source.Ref_dec_hard();
    ((C_Expr)((C_Assign)L_Ni_.Obj.write).F_Source.Obj.write).F_Operation= C_Expr.E_operation.NEW_OBJ; 
    ((C_Expr)((C_Assign)L_Ni_.Obj.write).F_Source.Obj.write).F_Type_obj_=((C_Expr)X_E.Obj).F_Type_obj_.Obj.Assign_weak(((C_Expr)((C_Assign)L_Ni_.Obj.write).F_Source.Obj.write).F_Type_obj_); 
    ((C_Assign)L_Ni_.Obj.write).F_Dest=C_Expr.New().Obj.Assign_hard(((C_Assign)L_Ni_.Obj.write).F_Dest); 
    ((C_Assign)L_Ni_.Obj).F_Dest.Ref_dec_hard();
    ((C_Expr)((C_Assign)L_Ni_.Obj.write).F_Dest.Obj.write).F_Operation= C_Expr.E_operation.VAR; 
    ((C_Expr)((C_Assign)L_Ni_.Obj.write).F_Dest.Obj.write).F_Var_arg=L_Tn_.Obj.Assign_hard(((C_Expr)((C_Assign)L_Ni_.Obj.write).F_Dest.Obj.write).F_Var_arg); 
    ((C_Assign)L_Ni_.Obj).M__Construct() ;
    X_Block.Add_obj_hard( L_Ni_ ) ;
    // The field assignments attached to the creation move to the new statement's source, and then
    // X_E is cleared and rewritten in place as a VAR of the temporary, so whatever holds X_E now
    // reads the variable.
    Int32 lim1= (Int32)((C_Expr)X_E.Obj).F_Assignments_.Count;
    for( Int32 L_Global_iterator_assign=0;L_Global_iterator_assign<lim1;L_Global_iterator_assign++)
    {
     L_Stat_ = ((C_Expr)X_E.Obj).F_Assignments_[L_Global_iterator_assign].Obj.Assign_hard(L_Stat_) ;
   ((C_Expr)((C_Assign)L_Ni_.Obj.write).F_Source.Obj.write).F_Assignments_.Add_obj_weak( L_Stat_ );
    }
    ((C_Expr)X_E.Obj).F_Assignments_.Clear();
    ((C_Expr)X_E.Obj.write).F_Operation= C_Expr.E_operation.VAR; 
    ((C_Expr)X_E.Obj.write).F_Var_arg=L_Tn_.Obj.Assign_hard(((C_Expr)X_E.Obj.write).F_Var_arg); 
   }
  // A call below the top level that returns an object or a structure is kept in _extr_tmp_N,
  // which releases the reference the call hands on when the function ends.
  else if (new AL4.FixAInt(new Int32[]{2, 4, 3, }).Contains(((C_Expr)X_E.Obj).F_Operation) && X_Level> 0 && new AL4.FixAInt(new Int32[]{5, 7, }).Contains(((C_Type)((C_Var)((C_Fun)((C_Expr)X_E.Obj).F_Fun_.Obj).F_Result.Obj).F_Type_.Obj).F_Kind) )
   { ((C_Compiler)M_comp(F_Parse).Obj.write).F_Count_extr= ((C_Compiler)M_comp(F_Parse).Obj).F_Count_extr+ 1; 
    // This branch copies the call's operation code, function, type object and This into a fresh
    // source expression, so the call keeps its form but its result is stored in _extr_tmp_N.
    L_Tn_ = C_Var.New().Obj.Assign_hard(L_Tn_) ;
    L_Tn_.Ref_dec_hard();((C_Var)L_Tn_.Obj.write).F_Line= 0; 
    ((C_Var)L_Tn_.Obj.write).F_In_fun_=hard_link.Obj.Assign_weak(((C_Var)L_Tn_.Obj.write).F_In_fun_); 
    ((C_Var)L_Tn_.Obj.write).F_Names.Add("_extr_tmp_" + AL4.AL4_system.Str(((C_Compiler)M_comp(F_Parse).Obj).F_Count_extr));
    ((C_Var)L_Tn_.Obj.write).F_Type_=((C_Expr)X_E.Obj).M_Type_expr().Obj.Assign_weak(((C_Var)L_Tn_.Obj.write).F_Type_); 
    ((C_Var)L_Tn_.Obj).M__Construct() ;
    F_Local_var.Add_obj_hard( L_Tn_ ) ;
    L_Ni_ = C_Assign.New().Obj.Assign_hard(L_Ni_) ;
    L_Ni_.Ref_dec_hard();((C_Assign)L_Ni_.Obj.write).F_Line= -1; 
    ((C_Assign)L_Ni_.Obj.write).F_Function_=hard_link.Obj.Assign_weak(((C_Assign)L_Ni_.Obj.write).F_Function_); 
    ((C_Assign)L_Ni_.Obj.write).F_Level= 0; 
    ((C_Assign)L_Ni_.Obj.write).F_Source=C_Expr.New().Obj.Assign_hard(((C_Assign)L_Ni_.Obj.write).F_Source); 
    ((C_Assign)L_Ni_.Obj).F_Source.Ref_dec_hard();
    ((C_Expr)((C_Assign)L_Ni_.Obj.write).F_Source.Obj.write).F_Operation= ((C_Expr)X_E.Obj).F_Operation; 
    ((C_Expr)((C_Assign)L_Ni_.Obj.write).F_Source.Obj.write).F_Fun_=((C_Expr)X_E.Obj).F_Fun_.Obj.Assign_weak(((C_Expr)((C_Assign)L_Ni_.Obj.write).F_Source.Obj.write).F_Fun_); 
    ((C_Expr)((C_Assign)L_Ni_.Obj.write).F_Source.Obj.write).F_Type_obj_=((C_Expr)X_E.Obj).F_Type_obj_.Obj.Assign_weak(((C_Expr)((C_Assign)L_Ni_.Obj.write).F_Source.Obj.write).F_Type_obj_); 
    ((C_Expr)((C_Assign)L_Ni_.Obj.write).F_Source.Obj.write).F_This_=((C_Expr)X_E.Obj).F_This_.Obj.Assign_weak(((C_Expr)((C_Assign)L_Ni_.Obj.write).F_Source.Obj.write).F_This_); 
    ((C_Assign)L_Ni_.Obj.write).F_Dest=C_Expr.New().Obj.Assign_hard(((C_Assign)L_Ni_.Obj.write).F_Dest); 
    ((C_Assign)L_Ni_.Obj).F_Dest.Ref_dec_hard();
    ((C_Expr)((C_Assign)L_Ni_.Obj.write).F_Dest.Obj.write).F_Operation= C_Expr.E_operation.VAR; 
    ((C_Expr)((C_Assign)L_Ni_.Obj.write).F_Dest.Obj.write).F_Var_arg=L_Tn_.Obj.Assign_hard(((C_Expr)((C_Assign)L_Ni_.Obj.write).F_Dest.Obj.write).F_Var_arg); 
    ((C_Assign)L_Ni_.Obj).M__Construct() ;
    X_Block.Add_obj_hard( L_Ni_ ) ;
    // Arguments are moved, not copied: each is added weakly to the new source and X_E's list is
    // then cleared; they were already processed by the recursion above.
    Int32 lim2= (Int32)((C_Expr)X_E.Obj).F_Items_.Count;
    for( Int32 L_Global_iterator=0;L_Global_iterator<lim2;L_Global_iterator++)
    {
     L_Counter_ = ((C_Expr)X_E.Obj).F_Items_[L_Global_iterator].Obj.Assign_hard(L_Counter_) ;
   ((C_Expr)((C_Assign)L_Ni_.Obj.write).F_Source.Obj.write).F_Items_.Add_obj_weak( L_Counter_ );
    }
    ((C_Expr)X_E.Obj).F_Items_.Clear();
    // Attached assignments follow the same move before X_E becomes a VAR of the temporary.
    L_Expr_assign_countdown = ((C_Expr)X_E.Obj).F_Assignments_.Count; 
    for(L_Expr_assign_iterator=0;L_Expr_assign_iterator<L_Expr_assign_countdown;L_Expr_assign_iterator++)
    {
     L_Stat_ = ((C_Expr)X_E.Obj).F_Assignments_[L_Expr_assign_iterator].Obj.Assign_hard(L_Stat_) ;
   ((C_Expr)((C_Assign)L_Ni_.Obj.write).F_Source.Obj.write).F_Assignments_.Add_obj_weak( L_Stat_ );
    }
    ((C_Expr)X_E.Obj).F_Assignments_.Clear();
    ((C_Expr)X_E.Obj.write).F_Operation= C_Expr.E_operation.VAR; 
    ((C_Expr)X_E.Obj.write).F_Var_arg=L_Tn_.Obj.Assign_hard(((C_Expr)X_E.Obj.write).F_Var_arg); 
   }
 }
  catch(System.OutOfMemoryException ex) { AL4_system.Any_exception(ex); if (AL4_system.Recursion_counter> 1) throw; return;}
  catch(AL4.TooDeepRecursionException ex) { AL4_system.Any_exception(ex); if (AL4_system.Recursion_counter> 1) throw; return;}
}
finally
{
 // Restores the shared depth counter that this call incremented.
 AL4_system.Recursion_counter--;
 L_Ei_.Ref_dec_hard();L_Tn_.Ref_dec_hard();L_Ni_.Ref_dec_hard();L_Stat_.Ref_dec_hard();L_Counter_.Ref_dec_hard();

}
}


/// <summary>
/// Reports an error if the expression, or any part of it, creates a new object or structure.
/// ////// </summary>
/// <param name="X_E">
/// </param>/// <returns>Nothing</returns>
public virtual  void M_disallow_new_operations( AL4.Ref_obj X_E )
{
 if (++CNT_M_disallow_new_operations == 0){}
 // Same depth guard as M_extract_new_operations: the check precedes the increment, and the finally
 // block restores the counter.
 if (AL4_system.Recursion_counter> 128)throw new AL4.TooDeepRecursionException();
 AL4.AL4_system.Recursion_counter++;
 AL4.Ref_obj  L_Ei_=     C_Expr.NoneObj_C_Expr.hard_link;
 try{
 try{
  if (AL4.AL4_system.Is_none( X_E ))
   {return;
   }
  // Each node is checked before its children (Arg1, Arg2, Arg3, This, items), and each creation
  // found is reported through the parser; nothing is rewritten, and a creation at the top is
  // reported too.
  if (((C_Expr)X_E.Obj).F_Operation==C_Expr.E_operation.NEW_OBJ)((C_Parser)F_Parse.Obj).M_Err("Creating new object or structure is not allowed in branch conditions");
  M_disallow_new_operations( ((C_Expr)X_E.Obj).F_Arg1_ ) ;
  M_disallow_new_operations( ((C_Expr)X_E.Obj).F_Arg2_ ) ;
  M_disallow_new_operations( ((C_Expr)X_E.Obj).F_Arg3_ ) ;
  M_disallow_new_operations( ((C_Expr)X_E.Obj).F_This_ ) ;
  Int32 item_count=((C_Expr)X_E.Obj).F_Items_.Count;
  for(Int32 L_I=0;L_I<item_count;L_I++)
   { L_Ei_ = ((C_Expr)X_E.Obj).F_Items_[L_I].Obj.Assign_hard(L_Ei_) ;
    M_disallow_new_operations( L_Ei_ ) ;
   }
 }
  catch(AL4.TooDeepRecursionException ex) { AL4_system.Any_exception(ex); if (AL4_system.Recursion_counter> 1) throw; return;}
}
finally
{
 AL4_system.Recursion_counter--;
 L_Ei_.Ref_dec_hard();
}
}


/// <summary>
/// Check method Write exists an is correct. Method write used for operator '&lt;&lt;'
/// ////// </summary>
/// <param name="X_M">
/// </param>/// <returns>Nothing</returns>
public virtual  void M_Call_method_write( AL4.Ref_obj X_M )
{
 if (++CNT_M_Call_method_write == 0){}
 // Index 3 of F_Modifiers is treated as the static flag, as in M_compile_append.
 if (((C_Fun)X_M.Obj).F_Modifiers[(Int32)3])((C_Parser)F_Parse.Obj).M_Err("Destination object's class function Write is static (not a method), so it can not be replaced with operator <<");
 // Write must take exactly one parameter, of STR kind and not an array, and must return nothing; a
 // method with two parameters, an array parameter or a result is reported.
 if (((C_Fun)X_M.Obj).F_Param.Count != 1 || ((C_Type)((C_Var)((C_Fun)X_M.Obj).F_Param[(Int32)0].Obj).F_Type_.Obj).F_Kind != C_Type.E_kind_type.STR || ((C_Var)((C_Fun)X_M.Obj).F_Param[(Int32)0].Obj).F_Is_array || !AL4.AL4_system.Is_none(((C_Fun)X_M.Obj).F_Result))((C_Parser)F_Parse.Obj).M_Err("Method Write of destination object's class can not be replaced with << operator still it is not a single STR scalar parameter method not returning a value");
 return;
}


/// <summary>
/// Registers the methods named in the wait list of the called function X_M as waiting.
/// ////// </summary>
/// <param name="X_M">
/// </param>/// <returns>Nothing</returns>
public virtual  void M_Call_method_wait( AL4.Ref_obj X_M )
{
 if (++CNT_M_Call_method_wait == 0){}
 string    L_Wname=  "";
 AL4.Ref_obj L_Mw=   NoneObj_C_Fun.hard_link;
 try{
 try{
  if (null==((C_Fun)X_M.Obj).F_Wait_names_f) throw new System.NullReferenceException();
  // A function without wait names adds nothing, not even the group markers.
  if (((C_Fun)X_M.Obj).F_Wait_names_f.Count == 0)return;
  if (null==F_Waiting_) throw new System.NullReferenceException();
  // F_Waiting_ and F_Lines_waiting grow in step, one entry each, so their indexes stay aligned; a
  // group opens with a none marker paired with the next source line.
  F_Waiting_.Add_obj_weak( NoneObj_C_Fun.hard_link );
  if (null==F_Parse.Obj) throw new System.NullReferenceException();
  if (null==F_Lines_waiting) throw new System.NullReferenceException();
  F_Lines_waiting.Add( ((C_Parser)F_Parse.Obj).F_Line + 1 );
  if (null==((C_Fun)X_M.Obj).F_Wait_names_f) throw new System.NullReferenceException();
  Int32 wait_count=((C_Fun)X_M.Obj).F_Wait_names_f.Count;
   for( Int32 L_Wi=0; L_Wi<wait_count; L_Wi++) 
    // Check/add methods
   { // Iterate on method names
    L_Wname = ((C_Fun)X_M.Obj).F_Wait_names_f[L_Wi];
     L_Mw = ((C_Type)((C_Fun)X_M.Obj).M_Class().Obj).M_Find_fun( L_Wname , true).Obj.Assign_hard(L_Mw) ;
     if (null==F_Waiting_) throw new System.NullReferenceException();
    if (!F_Waiting_.Contains( L_Mw ))
     {  F_Waiting_.Add_obj_weak( L_Mw );
      if (null==F_Lines_waiting) throw new System.NullReferenceException();
      F_Lines_waiting.Add( 0 );
     }
   }
   if (null==F_Waiting_) throw new System.NullReferenceException();
  // A second none marker closes the group; if every name was already waiting, the group is just
  // the two markers.
  F_Waiting_.Add_obj_weak( NoneObj_C_Fun.hard_link );
  if (null==F_Lines_waiting) throw new System.NullReferenceException();
  F_Lines_waiting.Add( 0 );
 }
  catch(System.OutOfMemoryException ex) { AL4_system.Any_exception(ex); if (AL4_system.Recursion_counter> 1) throw; return;}
}
finally
{
 L_Mw.Ref_dec_hard();
}
}


}
}
