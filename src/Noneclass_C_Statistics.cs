/*
 * The none form of C_Statistics. Erase does nothing, and Init_none, which New does not call, only
 * marks the object as a none object.
 */
using AL4;

namespace AL4_project
{
public class Noneclass_C_Statistics : C_Statistics
{
  public override void  Erase()
    {
    }

  public static Ref_obj  New()
    {
        var result = new Noneclass_C_Statistics();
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
