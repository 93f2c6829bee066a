//
// Anatomy Language - version 4

using System;
using System.Text;
using AL4;
using IO = System.IO;

namespace AL4_project
{
  /// <summary>
  /// Keeps a file path and an encoding code, and moves a file's text to or from a string list one
  /// line per entry. M_Load and M_Save use the object's own fields; M_Text_load, M_do_Load and
  /// M_save_strings are static and can be called with any path.
  /// </summary>
  public class C_Text_file : AL4_object
  {
    /// <summary>
    /// Names_E_encoding is ordered by the encoding codes that M_do_Load switches on, so F_Encoding
    /// indexes it: 0 is 'DEFAULT', 3 is 'UTF16'.
    /// </summary>
    static C_Text_file()
    { DATA = new FixAStr(new string[] { "(*********************************/", "// *)", "" });
      Names_E_encoding = new String[] { "'DEFAULT'", "'ASCII'", "'UTF8'", "'UTF16'", "'UTF16_BIG'", "'UTF7'", "'UTF32'" };
      
    }

    public static string[] Names_E_encoding;

    /// <summary>
    /// NoneObj_C_Text_file and DummyObj_C_Text_file stay null until init_class_C_Text_file runs.
    /// M_Text_load reads NoneObj_C_Text_file.hard_link, so that init must run first.
    /// </summary>
    public static Noneclass_C_Text_file NoneObj_C_Text_file;
    public static Noneclass_C_Text_file DummyObj_C_Text_file;
    public static FixAStr DATA;
    /// <summary>
    /// Call counters, one per method. Each method adds one on entry; the comparison with zero has
    /// an empty body and changes nothing else.
    /// </summary>
    private static int CNT_M_Load;
    private static int CNT_M_Text_load;
    private static int CNT_M_do_Load;
    private static int CNT_M_Save;
    private static int CNT_M_save_strings;
    /// <summary>
    /// New sets Write to the object itself, so fields set through Write and fields read through the
    /// object are the same.
    /// </summary>
    public C_Text_file Write
    { get
      {return (C_Text_file) write;}
      set
      {write = value;}
    }
    public String F_Path = "";
    public int F_Encoding = 0;
    /// <summary>
    /// Both links start unowned. The caller gets the hard link; New_owned then passes that link to
    /// an owner.
    /// </summary>
    public static Ref_obj New()
    { var Result_ = new C_Text_file();
      Result_.hard_link = new Ref_obj( Result_, Ref_obj.State.H_unowned );
      Result_.weak_link = new Ref_obj( Result_, Ref_obj.State.W_unowned );
      Result_.Write = Result_;
      Result_.F_Path = "";
      Result_.F_Encoding = 0;
      return Result_.hard_link ;
    }



    public static Ref_obj New_owned( Ref_obj owner )
    { Ref_obj Result_ = New();
      Result_.Obj.Owned_by( owner );
      return Result_;
    }


    public static void init_class_C_Text_file()
    { NoneObj_C_Text_file = ( Noneclass_C_Text_file ) Noneclass_C_Text_file.New().Obj;
      DummyObj_C_Text_file = ( Noneclass_C_Text_file ) Noneclass_C_Text_file.New().Obj;
      NoneObj_C_Text_file.write = DummyObj_C_Text_file;
    }

    public override AL4_object  NONE_base_obj()
    { return null;
    }

    public override Ref_obj NONE_obj_instance()
    { return NoneObj_C_Text_file.hard_link;
    }
    /// <summary>
    /// Appends to X_Lines without clearing it first. It returns M_do_Load's result for the stored
    /// path and encoding.
    /// </summary>
    public virtual Boolean M_Load( DynAStr X_Lines )
    { if ( ( CNT_M_Load = CNT_M_Load + 1 ) == 0 ) { }
      bool Result_ = false;
      Result_ = M_do_Load( F_Path, X_Lines, F_Encoding );
      return Result_;
    }
    /// <summary>
    /// Clears X_Lines before loading, so a missing or unreadable file leaves the list empty and
    /// nothing else reports the failure. The finally block drops the temporary object's hard
    /// reference even if loading throws.
    /// </summary>
    public static void M_Text_load( string X_Path, DynAStr X_Lines )
    { if ( ( CNT_M_Text_load = CNT_M_Text_load + 1 ) == 0 ) { }
      Ref_obj file = NoneObj_C_Text_file.hard_link;
      try
      { X_Lines.Clear();
        file = New().Obj.Assign_hard( file );
        file.Ref_dec_hard();
        (( C_Text_file ) file.Obj.write).F_Path = X_Path;
        (( C_Text_file ) file.Obj).M_Load( X_Lines );
      }
      finally
      { file.Ref_dec_hard();
      }
    }
    public static Boolean M_do_Load( string X_Path, DynAStr X_Lines, int X_Encoding )
    { if ( ( CNT_M_do_Load = CNT_M_do_Load + 1 ) == 0 ) { }
      // An empty path returns false before any path conversion or file access.
      if ( X_Path == "" )
      { return false;
      }
      X_Path = C_File_path.M_OS_path( X_Path );
      try
      { if ( !IO.File.Exists( X_Path ) ) return false;
        IO.StreamReader Reader;
        System.Text.Encoding enc = null;
        // Codes 1 to 6 pick an encoding. Code 0 or any other value leaves enc null, so the reader
        // uses its default: UTF-8, with byte-order-mark detection.
        switch ( X_Encoding )
        { case 1: enc = System.Text.Encoding.ASCII; break;
          case 2: enc = System.Text.Encoding.UTF8; break;
          case 3: enc = System.Text.Encoding.Unicode; break;
          case 4: enc = System.Text.Encoding.BigEndianUnicode; break;
          case 5: enc = System.Text.Encoding.UTF7; break;
          case 6: enc = System.Text.Encoding.UTF32; break;
        }
        if ( enc == null ) Reader = new IO.StreamReader( X_Path ); else Reader = new IO.StreamReader( X_Path, enc );
        try
        { while ( !Reader.EndOfStream )
          { string S = Reader.ReadLine();
            X_Lines.Add( S );
          }
          return true;
        }
        finally
        { Reader.Close();
        }
      }
      catch
      { return false;
      }
    }
    public virtual Boolean M_Save( DynAStr X_Lines )
    { if ( ( CNT_M_Save = CNT_M_Save + 1 ) == 0 ) { }
      bool Result_ = false;
      C_System_functions.M_Stop_if_test( F_Path );
      Result_ = M_save_strings( F_Path, X_Lines );
      return Result_;
    }
    public static Boolean M_save_strings( string X_Path, DynAStr X_Lines )
    { if ( ( CNT_M_save_strings = CNT_M_save_strings + 1 ) == 0 ) { }
      // A bare file name gives an empty dir and skips the directory steps. Otherwise a missing
      // directory is created, any error is ignored, and a second check returns false if it still
      // does not exist.
      X_Path = C_File_path.M_OS_path( X_Path );
      string dir = IO.Path.GetDirectoryName( X_Path );
      if ( !string.IsNullOrEmpty( dir ) && !IO.Directory.Exists( dir ) )
        try { IO.Directory.CreateDirectory( dir ); } catch { }
      if ( !string.IsNullOrEmpty( dir ) && !IO.Directory.Exists( dir ) ) return false;
      try
      { IO.StreamWriter wr = new IO.StreamWriter( X_Path, false );
        try
        { for ( int i = 0; i < X_Lines.Count; i ++ )
          { string S1 = X_Lines[i];
            // Scanning backward from the second-to-last character puts "\n" after every '\r' that
            // lacks one, without moving characters still to be checked. For example, "a\rb"
            // becomes "a\r\nb" at j=1. A '\r' in the last position is not checked. WriteLine then
            // adds its own line end.
            for ( int j = S1.Length - 2;  j >= 0;  j -- )
            if ( S1[j] == '\r' && S1[j + 1] != '\n' ) S1 = S1.Substring( 0, j + 1) + '\n' + S1.Substring( j + 1 );
            wr.WriteLine( S1 );
          }
          return true;
        }
        finally
        { wr.Close();
        }
      }
      catch
      { return false;
      }
    }
  }


  // Virtual dummy if no class:
  public class Noneclass_C_Text_file : C_Text_file
  { public override void Erase()
    {
    }

    /// <summary>
    /// Sets only the links and Write, not F_Path or F_Encoding; Init_none sets the remaining state.
    /// </summary>
    public static new Ref_obj New()
    { var Result_ = new Noneclass_C_Text_file();
      Result_.hard_link = new Ref_obj( Result_, Ref_obj.State.H_unowned );
      Result_.weak_link = new Ref_obj( Result_, Ref_obj.State.W_unowned );
      Result_.Write = Result_;
      return Result_.hard_link;
    }



    /// <summary>
    /// Marks the object as the none object and empties its path.
    /// </summary>
    public void Init_none()
    { var _= this;
      _.Is_NONE_object = true;
      _.F_Path = "";
    }
    /// <summary>
    /// Loading and saving on the none object return false without touching the file system or
    /// X_Lines.
    /// </summary>
    public override Boolean M_Load( DynAStr X_Lines )
    { return false;
    }
    public override Boolean M_Save( DynAStr X_Lines )
    { return false;
    }
  }
}
