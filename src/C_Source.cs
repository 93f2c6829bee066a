/*
 * Loads one class's source file into a fresh parser. M_Load points the compiler at the class and
 * gives the class a new C_Parser that links back to the compiler and the class. It reads the file
 * into the parser's F_Source through a C_Text_file, then runs the parser's line passes chosen by
 * this object's flags. M_ext supplies the extension that selects the file encoding.
 */
using System;
using AL4;

namespace AL4_project
{
public class C_Source : AL4_object
{
  // STATIC CLASS DECLARATION
  //
  // NoneObj is an instance of 'C_Class' representing a none value, but
  // supporting 'C_Class' methods
  //
  // DummyObj is an instance of 'C_Class' representing a none value and should not
  // support any 'C_Class' methods
  public static Noneclass_C_Source NoneObj_C_Source;
  public static Noneclass_C_Source DummyObj_C_Source;
  
  // COMMON CLASS DECLARATIONS
  public bool F_Remove_comments;
  public bool F_Check_len;
  public bool F_Encoding_ascii;
  
  public C_Source Write {
      get {
          return (C_Source)write;
      }
      set {
          write =  value;
      }
  }
  public static Ref_obj  New()
    {
        // Callers receive the hard link rather than the object. write points at the object itself,
        // and all three flags start false, so by default M_Load only merges continued lines.
        var result = new C_Source();
        var i =  result;
        i.hard_link = new Ref_obj(i,2);
        i.weak_link = new Ref_obj(i,1);
        i.Write =  i;
        i.F_Remove_comments =  false;
        i.F_Check_len =  false;
        i.F_Encoding_ascii =  false;
        return i.hard_link;
    }
  public static Ref_obj  New_owned(Ref_obj  owner)
    {
        var i =  New();
        i.Obj.Owned_by(owner);
        return i;
    }
  public static void  init_class_C_Source()
    {
        NoneObj_C_Source = (Noneclass_C_Source)(Noneclass_C_Source.New().Obj);
        DummyObj_C_Source = (Noneclass_C_Source)(Noneclass_C_Source.New().Obj);
        // Pointing the none object's write at the dummy sends writes made through NoneObj_C_Source
        // to the dummy. NONE_obj_instance reads NoneObj_C_Source, so this must run before it.
        NoneObj_C_Source.write = DummyObj_C_Source;
    }
  
  // INSTANCE CONSTRUCTORS
  
  public static FixAStr  DATA;
  static C_Source()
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
      return NoneObj_C_Source.hard_link;
  }
  private static int  CNT_M_Load;
  
  public virtual void  M_Load(Ref_obj  X_Class, Ref_obj  X_C)
    {
      if ((CNT_M_Load =  CNT_M_Load + 1)==0)  {
                                              }
        {
          // Starting from the none text file lets the outer finally release i even when a step
          // throws before the real file exists.
          Ref_obj  i =  C_Text_file.NoneObj_C_Text_file.hard_link;
          try {
              int n =  0;
            {
              // r keeps the compiler's current class, and the inner finally puts it back even when
              // loading throws.
              Ref_obj  r =  ((C_Compiler)X_C.Obj).F_Current_class; try{
              ((C_Compiler)X_C.Obj.write).F_Current_class = (X_Class.Obj.Assign_hard(((C_Compiler)X_C.Obj.write).F_Current_class));
              ((C_Type)X_Class.Obj.write).F_Parse = (AL4_project.@C_Parser.New().Obj.Assign_hard(((C_Type)X_Class.Obj.write).F_Parse));
              ((C_Type)X_Class.Obj).F_Parse.Ref_dec_hard();
              ((C_Parser)((C_Type)X_Class.Obj.write).F_Parse.Obj.write).F_Compiler_ = X_C.Obj.Assign_weak((((C_Parser)((C_Type)X_Class.Obj.write).F_Parse.Obj.write).F_Compiler_));
              ((C_Parser)((C_Type)X_Class.Obj.write).F_Parse.Obj.write).F_Class_ = X_Class.Obj.Assign_weak((((C_Parser)((C_Type)X_Class.Obj.write).F_Parse.Obj.write).F_Class_));
              ((C_Parser)((C_Type)X_Class.Obj.write).F_Parse.Obj.write).F_Warning_80 = ((C_Compiler)X_C.Obj).F_Warning_80;
              i = (AL4_project.@C_Text_file.New().Obj.Assign_hard(i));
                  i.Ref_dec_hard();
              ((C_Text_file)i.Obj.write).F_Path = (((C_Type)X_Class.Obj).F_Path);
              ((C_Text_file)i.Obj.write).F_Encoding = 2;
              // Encoding code 2 is the default. An extension equal to .pas in any letter case
              // selects 0; for example Main.PAS gives .PAS, which lowers to .pas.
              if ((C_String_functions.M_Lower(M_ext(((C_Type)X_Class.Obj).F_Path))).Equals(".pas")) {
                  ((C_Text_file)i.Obj.write).F_Encoding = 0;
              }
              ((C_Text_file)i.Obj).M_Load(((C_Parser)((C_Type)X_Class.Obj).F_Parse.Obj).F_Source);
              // n stays 0 unless comment removal runs. The same n is passed to the length check
              // and to M_Merge_continued, which always runs.
              if (F_Remove_comments) {
                  n = ((C_Parser)((C_Type)X_Class.Obj).F_Parse.Obj).M_Remove_comments();
              }
              if (F_Check_len) {
                  ((C_Parser)((C_Type)X_Class.Obj).F_Parse.Obj).M_Check_lines_len(n);
              }
              ((C_Parser)((C_Type)X_Class.Obj).F_Parse.Obj).M_Merge_continued(n);
            } finally {
              ((C_Compiler)X_C.Obj.write).F_Current_class = (r.Obj.Assign_hard(((C_Compiler)X_C.Obj).F_Current_class));
            }
            }
        } finally {
            i.Ref_dec_hard();
        }
        }
    }
  private static int  CNT_M_ext;
  
  /// <summary>
  /// Scans from the last character toward the first and returns the text from the last dot to the
  /// end, dot included, so src\a.PAS gives .PAS. A path with no dot, or an empty path, gives an
  /// empty string.
  /// </summary>
  public static string  M_ext(string  X_Path)
    {
        if ((CNT_M_ext =  CNT_M_ext + 1)==0)  {
                                              }
        var result = @"";
        {
          int n =  0;
          {
            int r =  X_Path.Length - 1; int s =  0;n =  r;for (;!(n<s);n--) {
              if (AL4_system.Single_symbol(X_Path,n).Equals(".")) {
                  result = AL4_system.Substring(X_Path,n,X_Path.Length - 1);
                return result;
              }
            }
            }
        }
        return result;
    }
}
}
