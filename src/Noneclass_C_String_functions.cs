/*
 * The none form of C_String_functions. Erase does nothing, and Init_none, separate from New, only
 * sets Is_NONE_object.
 */
using AL4;

namespace AL4_project
{
public class Noneclass_C_String_functions : C_String_functions
{
  public override void  Erase()
    {
    }
  
  public static Ref_obj  New()
    {
        var result = new Noneclass_C_String_functions();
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
    }
}
}
