using AL4;

namespace AL4_project
{
/// <summary>
/// Holds statistics reporting: M_Statistics_show prints the times and totals of a build.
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
  /// Shows, after a successful build, the time taken from the compiler's start to its second
  /// stage (generating the project) and on to the end of the build, the compiler's count of
  /// variables, and how often each optimization was applied. Functions and statements are
  /// numbered from the next thousand in each class, so their numbers are not counts and are not
  /// shown.
  /// </summary>
  public static void  M_Statistics_show(Ref_obj  X_C)
    {
      if ((CNT_M_Statistics_show =  CNT_M_Statistics_show + 1)==0)  {
                                                                    }
      C_Compiler c = (C_Compiler) X_C.Obj;
      // The build of the tests comes before the second stage is stamped; all its time counts as
      // compiling.
      int start1 = c.F_Time_start1 != 0 ? c.F_Time_start1 : c.F_Time_finished;
      System.Console.Write("Time: " + AL4_system.Str(C_Date_time.M_Milliseconds_diff(c.F_Time_finished, c.F_Time_start0)) + " ms (compiling "
        + AL4_system.Str(C_Date_time.M_Milliseconds_diff(start1, c.F_Time_start0)) + " ms, generating and building "
        + AL4_system.Str(C_Date_time.M_Milliseconds_diff(c.F_Time_finished, start1)) + " ms)" + "\r\n");
      System.Console.Write("Totals: variables " + AL4_system.Str(c.F_Total_var) + "\r\n");
      System.Console.Write("Optimizations: C0 " + AL4_system.Str(c.F_Count_C0) + ", C1 " + AL4_system.Str(c.F_Count_C1) + ", C2 " + AL4_system.Str(c.F_Count_C2)
        + ", E0 " + AL4_system.Str(c.F_Count_E0) + ", E1 " + AL4_system.Str(c.F_Count_E1) + ", E2 " + AL4_system.Str(c.F_Count_E2)
        + ", F0 " + AL4_system.Str(c.F_Count_F0) + ", F1 " + AL4_system.Str(c.F_Count_F1) + ", F2 " + AL4_system.Str(c.F_Count_F2)
        + ", I1 " + AL4_system.Str(c.F_Count_I1) + ", I2 " + AL4_system.Str(c.F_Count_I2) + ", P0 " + AL4_system.Str(c.F_Count_P0)
        + ", R0 " + AL4_system.Str(c.F_Count_R0) + ", R1 " + AL4_system.Str(c.F_Count_R1) + ", R2 " + AL4_system.Str(c.F_Count_R2)
        + ", R3 " + AL4_system.Str(c.F_Count_R3) + ", R4 " + AL4_system.Str(c.F_Count_R4) + ", V0 " + AL4_system.Str(c.F_Count_V0)
        + ", V2 " + AL4_system.Str(c.F_Count_V2) + ", V3 " + AL4_system.Str(c.F_Count_V3) + ", V4 " + AL4_system.Str(c.F_Count_V4)
        + ", V5 " + AL4_system.Str(c.F_Count_V5) + "\r\n");
    }
}
}
