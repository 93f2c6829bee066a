using AL4;

namespace AL4_project
{
/// <summary>
/// Holds statistics reporting; only the none plumbing and the call counter are shown.
/// </summary>
public class C_Statistics : AL4_object
{
  // STATIC CLASS DECLARATION
  //
  // NoneObj is an instance of 'C_Class' representing a none value, but
  // supporting 'C_Class' methods
  //
  // DummyObj is an instance of 'C_Class' representing a none value and should not
  // support any 'C_Class' methods
  public static Noneclass_C_Statistics NoneObj_C_Statistics;
  public static Noneclass_C_Statistics DummyObj_C_Statistics;
  
  // COMMON CLASS DECLARATIONS
  public C_Statistics Write {
      get {
          return (C_Statistics)write;
      }
      set {
          write =  value;
      }
  }
  public static Ref_obj  New()
    {
        var result = new C_Statistics();
        var i =  result;
        i.hard_link = new Ref_obj(i,2);
        i.weak_link = new Ref_obj(i,1);
        i.Write =  i;
        return i.hard_link;
    }
  public static Ref_obj  New_owned(Ref_obj  owner)
    {
        var i =  New();
        i.Obj.Owned_by(owner);
        return i;
    }
  /// <summary>
  /// Must run before NoneObj_C_Statistics is used; writes through the none object go to the dummy.
  /// </summary>
  public static void  init_class_C_Statistics()
    {
        NoneObj_C_Statistics = (Noneclass_C_Statistics)(Noneclass_C_Statistics.New().Obj);
        DummyObj_C_Statistics = (Noneclass_C_Statistics)(Noneclass_C_Statistics.New().Obj);
        NoneObj_C_Statistics.write = DummyObj_C_Statistics;
    }
  
  // INSTANCE CONSTRUCTORS
  
  public static FixAStr  DATA;
  static C_Statistics()
    {
      {
          string[] i = new string[2];
          i[0] = "*/";
          i[1] = "";
        DATA = new FixAStr(i);
      }
    }
  
  public override AL4_object  NONE_base_obj()
    {
        return null;
    }
  
  public override Ref_obj NONE_obj_instance()                                       {
      return NoneObj_C_Statistics.hard_link;
  }
  private static int  CNT_M_Statistics_show;
  
  /// <summary>
  /// Counts calls; nothing else happens here.
  /// </summary>
  public static void  M_Statistics_show(Ref_obj  X_C)
    {
      if ((CNT_M_Statistics_show =  CNT_M_Statistics_show + 1)==0)  {
                                                                    }
    }
}
}
