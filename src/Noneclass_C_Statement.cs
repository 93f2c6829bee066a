/*
 * The none form of C_Statement, whose overrides do nothing or return false. Init_none, separate
 * from New, marks it as a none object and sets its function to the none function, its block to a
 * list built with the none statement's link, and its inline index to an empty string.
 */
using AL4;

namespace AL4_project
{
public class Noneclass_C_Statement : C_Statement
{
  public override void  Erase()
    {
    }
  
  public static Ref_obj  New()
    {
        var result = new Noneclass_C_Statement();
        var i =  result;
        i.hard_link = new Ref_obj(i,2);
        i.weak_link = new Ref_obj(i,1);
        i.Write =  i;
        return i.hard_link;
    }
  
  public void Init_none()
    {
      var i = this;
        i.Is_NONE_object = true;
        i.F_Function_ =  AL4_project.@C_Fun.NoneObj_C_Fun.hard_link;
        i.F_Block_ =  new AL4.DynAObj(@C_Statement.NoneObj_C_Statement.hard_link);
        i.F_Inline_index =  "";
    }
  
  public override void  M__Construct()
    {
    }
  
  public override bool  M_Is_jump()
    {
        return false;
    }
  
  public override bool  M_Has_function_calls()
    {
        return false;
    }
  
  public override void  M_Test_output()
    {
    }
}
}
