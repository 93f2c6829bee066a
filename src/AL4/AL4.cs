namespace AL4
{
using System;
using System.Runtime.InteropServices;
using System.IO;
using System.Collections.Generic;
using AL4_project;

public static class AL4_system
{
public delegate void RedirectWrite( string S );

// The generator writes the data of the program in place of the lines "//#..." below.
//#native_functions_table
//#app_icon
//#localize

/// <summary>
/// The names of the functions by their global numbers, as the debug stack holds them.
/// </summary>
public static string[] Function_names = new string[] {
//#function_names
};

/// <summary>
/// A program built with $PROFILER saves the call counts of all classes here and starts them again.
/// </summary>
public static void Profiler_save_reset()
{
//#profiler_save_reset
}
public static int Recursion_counter = 0;
public const int Max_recursion_deep = 128;
public static List<string> System_parameters = new List<string>();
public static bool Need_console = false;

[DllImport("kernel32.dll")]
static extern bool AllocConsole();

public static void Any_exception( System.Exception E )
{
}

public static void Any_exception()
{
}

/// <summary>
/// A position outside the string yields a one-character string holding the NUL character, never an
/// exception.
/// </summary>
public static string Single_symbol( string S, int Pos )
{
    if ( Pos >= 0 && S.Length > Pos )
        return "" + S[Pos];

    else return "\0";
}

/// <summary>
/// Both bounds are inclusive and clamped: ("hello", 1, 3) gives "ell", ("hello", -2, 9) gives
/// "hello", and to &lt; from or from past the end gives "".
/// </summary>
public static string Substring( string S, int from, int to )
{

    if ( to < from || S.Length <= from )
        return "";
        
    if ( from < 0 )
        from = 0;

    if ( S.Length <= to )
        to = S.Length-1;

    return S.Substring( from, to - from + 1 );
}

/// <summary>
/// An index outside the string returns S unchanged; otherwise one character is replaced by r, which
/// may be longer or empty: ("abc", 1, "XY") gives "aXYc".
/// </summary>
public static string Replace_symbol( string S, int i, string r )
{
    if ( i < 0 || i >= S.Length )
        return S;

    return S.Substring( 0, i ) + r + S.Substring( i+1 );
}

public static string Str( int x )
{
    return x.ToString();
}

/// <summary>The value in hexadecimal, padded with zeros to at least Digits digits: 255, 4 gives 00FF.</summary>
public static string StrHex16( int x, int Digits ) { return x.ToString( "X" + Digits ); }

/// <summary>
/// The decimal comma some cultures produce is turned into a point, so 1,5 and 1.5 both print as
/// "1.5".
/// </summary>
public static string Str( double x )
{
    return x.ToString().Replace( ',', '.' );
}

public static string Str( bool x )
{
    return x? "TRUE" : "FALSE";
}

/// <summary>
/// A leading '-' makes the result negative and a leading '+' is skipped; underscores are ignored as
/// digit separators and the first other character ends parsing, so "-1_000x" gives -1000 and ""
/// gives 0.
/// </summary>
public static int Int( string s )
{
    int v = 0;
    bool negative = false;

    if ( s == "" )
        return v;

    int i = 0;
    if ( s[i] == '-' )
    {
        i ++;
        negative = true;
    }
    else if ( s[i] == '+' )
        i ++;

    for ( int j = i; j < s.Length; j ++ )
    {
        if ( s[j] == '_' )
        {
        }
        else if ( s[j] >= '0' && s[j] <= '9' )
            v = v*10 + (int) (s[j] - '0');
        else
            break;
    }

    return negative ? -v : v;
}

public static int RealAsInt( double X )
{
    return (int) X;
}

/// <summary>
/// The .Int of an enumeration item: its number, counted from 0.
/// </summary>
public static int EnumAsInt( byte X )
{
    return X;
}

/// <summary>
/// S[From TO To] compared with T, both bounds clamped as in Substring: less than 0, 0 or greater
/// than 0 as the substring sorts before, equal to or after T.
/// </summary>
public static int CompareSubstrWithStr( string S, int From, int To, string T )
{
    return Substring( S, From, To ).CompareTo( T );
}

/// <summary>
/// X[F1 TO L1] compared with Y[F2 TO L2], as CompareSubstrWithStr.
/// </summary>
public static int CompareSubstrings( string X, string Y, int F1, int L1, int F2, int L2 )
{
    return Substring( X, F1, L1 ).CompareTo( Substring( Y, F2, L2 ) );
}

/// <summary>
/// An item of a constant array of Size items read with a variable index; an index outside the
/// array gives the type's empty value, as the DynA indexers do.
/// </summary>
public static int Array_item_int( int[] A, int Size, int i ) { return i >= 0 && i < Size ? A[i] : 0; }
public static double Array_item_double( double[] A, int Size, int i ) { return i >= 0 && i < Size ? A[i] : 0; }
public static string Array_item_string( string[] A, int Size, int i ) { return i >= 0 && i < Size ? A[i] : ""; }
public static bool Array_item_bool( bool[] A, int Size, int i ) { return i >= 0 && i < Size ? A[i] : false; }
public static byte Array_item_byte( byte[] A, int Size, int i ) { return i >= 0 && i < Size ? A[i] : (byte)0; }

/// <summary>
/// The bounds of a FOR loop over an array: the start is kept inside the array.
/// </summary>
public static int imax( int A, int B ) { return Math.Max( A, B ); }
public static int imin( int A, int B ) { return Math.Min( A, B ); }

public static int ShiftLeft( int i, int n )
{
    return i << n;
}


public static int ShiftRight( int i, int n )
{
    return i >> n;
}


public static int RotateLeft( int i, int n )
{
    return (i << n) | (int)((uint)i >> (32-n));
}


public static int RotateRight( int i, int n )
{
    return (int)((uint)i >> n) | (i << (32-n));
}


public static int Find_str( string S, string Pattern )
{
    int res = S.IndexOf( Pattern, StringComparison.Ordinal );
    
    return res;
}

/// <summary>
/// A null reference and a reference to the NONE object both count as none.
/// </summary>
public static bool Is_none( Ref_obj obj )
{
    return obj == null || obj.Obj.Is_NONE_object;
}

/// <summary>
/// A zero divisor gives +Infinity for a positive X and -Infinity otherwise, including when X is 0.
/// </summary>
public static double Safe_div( double X, double Y )
{
    if ( Y == 0.0 )
        return X > 0 ? double.PositiveInfinity : double.NegativeInfinity;

    try
    {
        return X / Y;
    }
    catch { }

    return Double.NaN;
}


/// <summary>
/// Division by zero returns Int32.MaxValue for positive X and Int32.MinValue for zero or negative X
/// instead of throwing.
/// </summary>
public static int Safe_div_int( int X, int Y )
{
    if ( Y == 0 )
        return X > 0 ? Int32.MaxValue : Int32.MinValue;

    return (int)( (long)X / Y );
}


/// <summary>
/// A zero divisor returns X unchanged, so (7, 0) gives 7.
/// </summary>
public static int Safe_rest( int X, int Y )
{
    if ( Y == 0 )
        return X;

    return (int)( (long)X % Y );
}

public static void STOP( string message )
{
    throw new Stop( message );
}

/// <summary>
/// Walks X's base chain; if any level has the same NONE instance as None_y, X is of that type and
/// is returned, otherwise None_y stands in as the failed cast result.
/// </summary>
public static Ref_obj As_obj( Ref_obj X, Ref_obj None_y )
{
    if ( X != null )
    {
        for ( AL4_object Scan = X.Obj;  Scan != null; Scan = Scan.NONE_base_obj() )
            if ( Scan.NONE_obj_instance().Obj == None_y.Obj )
                return X;
    }

    return None_y;
}

public static string Start_dir()
{
    return Startup_path();
}

/// <summary>
/// The executable path is the first token of the command line, taken up to the closing quote when
/// quoted, otherwise up to the first space; the directory is returned with a trailing backslash.
/// </summary>
public static string Startup_path()
{
    string S;
    
    S = Environment.CommandLine;

    if ( S[0] == '"' )
    {
        S = S.Substring( 1 );
        int j = S.IndexOf( '"' );
        S = S.Substring( 0, j );
    }
    else
    {
        int j = S.IndexOf( ' ' );
        if ( j > 0 )
            S = S.Substring( 0, j );
    }

    S = Path.GetDirectoryName( S );
    
    if ( S[S.Length-1] != '\\' )
        S += '\\';

    return S;
}


/// <summary>
/// Negative entries are kept as they are; only non-negative counters are reset to 0.
/// </summary>
public static void Clear_test_data( long[] test_lines ) 
{ 
    for ( int i = 0; i < test_lines.Length; i ++ ) 
    { 
        if ( test_lines[i] < 0 )
        {
        }
        else test_lines[i] = 0; 
    }
}

/// <summary>
/// Counters are written space-separated, a line being flushed once it reaches 75 characters; the
/// assertion section appears only when at least one assertion failure created the list.
/// </summary>
public static void Output_test_data( long[] test_lines, List<int> test_assert, string Class_test_file ) 
{ 
    string F = Class_test_file;
    string S = "";
    StreamWriter SW = new StreamWriter( F );
    try
    { 
        for ( int L = 0; L < test_lines.Length; L ++ ) 
        { 
            S += test_lines[L].ToString() + ' '; 
            if ( S.Length >= 75 )
            {
                SW.WriteLine( S );
                S = "";
            }
        }

        if ( S != "" )
            SW.WriteLine( S );

        if ( test_assert != null )
        {
            SW.WriteLine( "* assertions failed in lines:" );
            for ( int L = 0; L < test_assert.Count; L++ ) 
                SW.WriteLine( test_assert[L].ToString() );
        }
    }
    finally
    {
        // Closing in finally keeps the file from staying open when a write throws.
        SW.Close(); 
    }
}


/// <summary>
/// The list is passed by reference so one created here on the first failure reaches the caller.
/// </summary>
public static void Assertion_failed( int line, ref List<int> test_assert ) 
{ 
    if ( test_assert == null )
        test_assert = new List<int>();

    test_assert.Add( line ); 
}

/// <summary>
/// The form a generated test calls: the failed condition's line and its formatted text, kept in
/// the class's lists for Output_test_data.
/// </summary>
public static void Assertion_failed( int line, ref List<int> test_assert, ref List<string> test_assert_failed_text, string Text )
{
    Assertion_failed( line, ref test_assert );

    if ( test_assert_failed_text == null )
        test_assert_failed_text = new List<string>();

    test_assert_failed_text.Add( Text );
}

/// <summary>
/// Before a class's tests run: lines that are no code (negative in init_test_lines) keep their
/// negative mark, all others start uncovered (0).
/// </summary>
public static void Clear_test_data( long[] test_lines, long[] init_test_lines )
{
    for ( int i = 0; i < test_lines.Length; i ++ )
        test_lines[i] = init_test_lines[i] < 0 ? init_test_lines[i] : 0;
}

/// <summary>
/// The test results of a class as the compiler reads them back: a "source:" line naming the class
/// file, the counters, and after a "*" line each failed assertion as its line and text.
/// </summary>
public static void Output_test_data( long[] test_lines, List<int> test_assert, List<string> test_assert_failed_text, string Class_test_file, string Class_source )
{
    Class_test_file = OS_path( Class_test_file );
    Output_test_data( test_lines, null, Class_test_file );
    List<string> lines = new List<string>( File.ReadAllLines( Class_test_file ) );
    lines.Insert( 0, "source: " + Class_source );

    if ( test_assert != null )
    {
        lines.Add( "* assertions failed in lines:" );
        for ( int L = 0; L < test_assert.Count; L++ )
            lines.Add( test_assert[L].ToString() + " " + ( test_assert_failed_text != null && L < test_assert_failed_text.Count ? test_assert_failed_text[L] : "" ) );
    }

    File.WriteAllLines( Class_test_file, lines.ToArray() );
}

/// <summary>
/// Marks the lines X_From to X_To of a base class's test data as no code, so lines of a method
/// that the tested class overrides do not count as untested.
/// </summary>
public static void Remove_test_data( long[] test_lines, int X_From, int X_To )
{
    for ( int i = Math.Max( X_From, 0 ); i <= X_To && i < test_lines.Length; i ++ )
        test_lines[i] = -1;
}

/// <summary>
/// The line (in millions) and the test call of the statement running now; a covered line keeps
/// the value it had when it was first reached.
/// </summary>
public static long Test_caller = 0;

/// <summary>
/// Counts a pass through a function or statement: Cnt is the count, Cnt1 counts the times Cnt
/// wrapped around.
/// </summary>
public static long inc_cnt( ref long Cnt, ref long Cnt1 )
{
    Cnt ++;
    if ( Cnt == 0 )
        Cnt1 ++;

    return Cnt;
}

/// <summary>
/// Loops count this down; at zero check_long_operation runs and starts the count again.
/// </summary>
public static int global_activity_counter = 1000000;

public static void check_long_operation()
{
    global_activity_counter = 1000000;
}

/// <summary>
/// The debug stack of a program built with /debug: for each running function its number and its
/// call count.
/// </summary>
public static long[] Stack_functions = new long[2 * 4096];
public static int SP_fun = 0;

/// <summary>
/// Console.ReadLine gives null at the end of the input; it is read as the end-of-file character.
/// </summary>
public static string Null_to_EOF( string S )
{
    return S == null ? "\x1a" : S;
}

/// <summary>
/// The string S with the character at i replaced by the string r.
/// </summary>
public static string Change_single_symbol( string S, int i, string r )
{
    return Replace_symbol( S, i, r );
}

/// <summary>
/// The LIKE operation: the pattern P matches S where "*" stands for any run of characters and "?"
/// for any one character.
/// </summary>
public static bool like_str( string S, string P )
{
    return System.Text.RegularExpressions.Regex.IsMatch( S, "^" + System.Text.RegularExpressions.Regex.Escape( P ).Replace( "\\*", ".*" ).Replace( "\\?", "." ) + "$", System.Text.RegularExpressions.RegexOptions.Singleline );
}

public static bool ArrayContains( int[] A, int X ) { return Array.IndexOf( A, X ) >= 0; }
public static bool ArrayContains( byte[] A, byte X ) { return Array.IndexOf( A, X ) >= 0; }
public static bool ArrayContains( string[] A, string X ) { return Array.IndexOf( A, X ) >= 0; }

public static void Save_strings( IEnumerable<string> Lines, string Path )
{
    File.WriteAllLines( OS_path( Path ), new List<string>( Lines ).ToArray() );
}

/// <summary>
/// The path as this OS takes it: the compiler writes Windows paths into a program, and where the
/// separator is "/" each backslash becomes "/".
/// </summary>
public static string OS_path( string P )
{
    return System.IO.Path.DirectorySeparatorChar == '/' ? P.Replace( '\\', '/' ) : P;
}

public static void Write_direct( string S )
{
    Console.Write( S );
}


/// <summary>
/// All output goes through this delegate; replacing it redirects Write and WriteLine without
/// touching callers.
/// </summary>
public static RedirectWrite Redirect_write = Write_direct;

/// <summary>
/// The console is allocated at most once, on the first write after Need_console is set; the flag is
/// cleared before AllocConsole so later writes skip it.
/// </summary>
public static void Write( string S )
{
    if ( Need_console )
    {
        Need_console = false;

        // A Windows program built without a console gets one here; other systems have it already.
        if ( Environment.OSVersion.Platform == PlatformID.Win32NT )
            AllocConsole();
    }

    Redirect_write( S );
}


public static void WriteLine( string S )
{
    Write( S + "\n" );
}

}

public class AL4_object
{
static int total_obj_counter = 0;
public int TOTAL_obj_index;
Ref_obj h_link;
public bool Is_NONE_object = false;
public Ref_obj weak_link;
public AL4_object write;
protected static Ref_obj None_obj;
protected static Ref_obj dummy_obj;
protected List<Ref_obj> children = null;

public AL4_object() 
{ 
    TOTAL_obj_index = total_obj_counter = total_obj_counter + 1;

    if ( TOTAL_obj_index == 488 )
    {
    }
}

public Ref_obj hard_link 
{
    get
    {
        return h_link;
    }

    set
    {
        if ( TOTAL_obj_index == 197 )
        {
        }

        h_link = value;
    }
}


public virtual Ref_obj NONE_obj_instance()
{
    return None_obj;
}

public static Ref_obj Dummy_obj
{
    get
    {
        return dummy_obj;
    }
}

public virtual AL4_object NONE_base_obj()
{
    return null;
}

/// <summary>
/// Owned children are erased first, then both links are redirected to the NONE object, so every
/// holder of those links sees NONE instead of a dead object.
/// </summary>
public virtual void Erase()
{
    if ( TOTAL_obj_index == 37 )
    {
    }

    // In a generated program the class's destructor runs first.
    if ( DO != null )
        DO.DESTRUCT();

    if ( children != null )
    {
        foreach ( Ref_obj obj in children )
            obj.Obj.Erase();

        children.Clear();
    }

    children = null;
    
    Ref_obj NONE = NONE_obj_instance();

    // The shared link objects are changed in place before the fields are replaced, because other
    // holders keep the same link instances.
    weak_link.Obj = NONE.Obj;
    hard_link.Obj = NONE.Obj;

    write = NONE.Obj.write;

    hard_link = NONE;
    weak_link = NONE;
}

public virtual Ref_obj Assign_hard( Ref_obj Dest )
{
    if ( Dest == null )
        return hard_link;

    Ref_obj DestObj = Dest;

    // The own count is raised before Dest is released, so when Dest refers to this same object the
    // count never passes through zero and the object is not erased in between.
    hard_link.Count += 2;
    DestObj.Ref_dec_hard();

    return hard_link;
}


public virtual Ref_obj Assign_weak( Ref_obj Dest )
{
    if ( Dest == null )
        return hard_link;

    Ref_obj DestObj = Dest;

    weak_link.Count += 2;
    DestObj.Ref_dec_weak();

    return hard_link;
}

/// <summary>
/// Owning into the NONE object does nothing, so NONE never gathers children.
/// </summary>
public void Owned_by( Ref_obj owner )
{
    if ( owner.Obj.Is_NONE_object )
        return;

    if ( owner.Obj.children == null )
        owner.Obj.children = new List<Ref_obj>();

    owner.Obj.children.Add( hard_link );
    // Counts move in steps of 2, which leaves bit 0 free as an "owned" flag; with it set, a hard
    // count can never fall to exactly 0, so Ref_dec_hard will not erase an owned object and only
    // the owner's Erase removes it.
    hard_link.Count |= 1;
}


public virtual int Int_value( string Name_value ) { return 0; }
public virtual string Str_value( string Name_value ) { return ""; }
public virtual bool Bool_value( string Name_value ) { return false; }

/// <summary>
/// In a generated program the methods of an object are those of its DO object, a Methods_ class
/// of the object's class, or of its Noneclass_ class for the NONE and Dummy objects.
/// </summary>
public Methods_AL4_object DO;
//#RTTI_type_info

public static AL4_object NoneObj_AL4_object;

/// <summary>
/// Run first of all classes' init_class_ methods by a generated program's Main: the NONE object of
/// AL4_object itself, whose count (odd) never reaches 0.
/// </summary>
public static void init_class_AL4_object()
{
    NoneObj_AL4_object = new AL4_object();
    NoneObj_AL4_object.hard_link = new Ref_obj( NoneObj_AL4_object, -1 );
    NoneObj_AL4_object.weak_link = new Ref_obj( NoneObj_AL4_object, -1 );
    NoneObj_AL4_object.Is_NONE_object = true;
    NoneObj_AL4_object.write = NoneObj_AL4_object;
    NoneObj_AL4_object.DO = new Methods_AL4_object( NoneObj_AL4_object );
    None_obj = NoneObj_AL4_object.hard_link;
}

/// <summary>
/// Stores in Dest the link that a NEW function handed over, without counting it again.
/// </summary>
public static void Object_assign_hard_noincref( ref Ref_obj Dest, AL4_object Value )
{
    Ref_obj Old = Dest;
    Dest = Value.hard_link;
    Old.Ref_dec_hard();
}

/// <summary>
/// Stores a hard link to Value in the field Dest, counting it and releasing what Dest held.
/// </summary>
public static void Object_assign_hard( ref Ref_obj Dest, AL4_object Value )
{
    Dest = Value.Assign_hard( Dest );
}

public static void Object_assign_weak( ref Ref_obj Dest, AL4_object Value )
{
    Dest = Value.Assign_weak( Dest );
}
}

/// <summary>
/// The base of every generated STRUCTURE class. x.Clone copies a structure; x.Dismiss moves it:
/// the receiver gets the structure and x is left holding a new empty one.
/// </summary>
public abstract class Structure_any : AL4_object
{
/// <summary>
/// The generated class returns a copy whose hard count is 0, so the assignment that receives it
/// counts the only link.
/// </summary>
public abstract Ref_obj Clone();

/// <summary>
/// The structure in X, its count lowered by X's link (without erasing it) so that the receiver
/// takes that link over; X gets a copy of the type's NONE structure, whose fields hold their
/// starting values.
/// </summary>
public static Ref_obj Dismiss_structure( ref Ref_obj X )
{
    Ref_obj Result = X;
    X = ( (Structure_any)X.Obj.NONE_obj_instance().Obj ).Clone();
    X.Obj.hard_link.Count += 2;
    Result.Obj.hard_link.Count -= 2;
    return Result;
}

/// <summary>
/// arr[i].Dismiss: the item is moved out as by Dismiss_structure and an empty structure takes its
/// place. Structure arrays are always hard.
/// </summary>
public static Ref_obj Dismiss_array_item( ArrayObjHard A, int i )
{
    Ref_obj X = A[i];
    Ref_obj Result = Dismiss_structure( ref X );
    A[i] = X;
    return Result;
}
}

/// <summary>
/// The methods of AL4_object, the base of every generated Methods_ class; This_obj is the object
/// they work on.
/// </summary>
public class Methods_AL4_object
{
public AL4_object This_obj;

public Methods_AL4_object() { }

public Methods_AL4_object( AL4_object obj_this ) { This_obj = obj_this; }

public virtual void Erase() { This_obj.Erase(); }

/// <summary>
/// The constructor and destructor of a class override these; their call counters tell the leak
/// report how many objects were made and erased.
/// </summary>
public static long CNT_CONSTRUCT, CNT1_CONSTRUCT, CNT_DESTRUCT, CNT1_DESTRUCT;

public virtual void CONSTRUCT() { }

public virtual void DESTRUCT() { }
}

/// <summary>
/// The log of a program built with $LOG_METHODS=file: each call of a logged method adds its name
/// as a line to the file; a method given by $LOG_RESET starts the log anew, and disable_log(1)
/// ... disable_log(-1) around a method not to be logged leaves out what it calls.
/// </summary>
public static class AL4_log_methods
{
public static string LOG_METHODS_PATH;
static int disabled = 0;

public static void log_method( string Name )
{
    if ( disabled == 0 && Name != "" && !string.IsNullOrEmpty( LOG_METHODS_PATH ) )
        File.AppendAllText( AL4_system.OS_path( LOG_METHODS_PATH ), Name + Environment.NewLine );
}

public static void reset_logging()
{
    if ( !string.IsNullOrEmpty( LOG_METHODS_PATH ) )
        File.WriteAllText( AL4_system.OS_path( LOG_METHODS_PATH ), "" );
}

public static void disable_log( int Delta )
{
    disabled += Delta;
}
}


public class Ref_obj
{
public AL4_object Obj;
public int Count;
public Ref_obj( AL4_object obj, int count ) { Obj = obj; Count = count; }
/// <summary>A new object given an owner (x = {Class}, OWNED BY owner) as the generator writes it.</summary>
public Ref_obj Owned_by( Ref_obj owner ) { Obj.Owned_by( owner ); return this; }
/// <summary>The starting counts of a new object's links: 2 for the hard link, 1 for the weak one.</summary>
public static class State { public const int H_unowned = 2, W_unowned = 1; }

public void Ref_dec_weak()
{
    // Weak references are counted but never trigger Erase.
    Obj.weak_link.Count -= 2;
}

public void Ref_dec_hard()
{
    // Each hard reference adds 2; reaching exactly 0 means the last unowned reference is gone and
    // the object is erased.
    Obj.hard_link.Count -= 2;

    if ( Obj.hard_link.Count == 0 )
    { 
        Obj.Erase(); 
    }
}
}


public static class Handle_list<T>
{
public static int Count( List<T> list ) { return list.Count; }
}


/// <summary>
/// The arrays of a generated program as the RTTI functions hand them out. A method that makes
/// temporary lists keeps them in its List_temps, emptied at each loop turn and at its end.
/// </summary>
public class ArrayAny
{
public static List<object> allocate_list_temps() { return new List<object>(); }
public static void clear_list_temps( List<object> List_temps ) { List_temps.Clear(); }
public static void release_temp_lists( List<object> List_temps ) { List_temps.Clear(); }
}

public class DynAObj : List<Ref_obj>, ArrayObj
{
public DynAObj( Ref_obj none ) { none_obj = none; }
public Ref_obj none_obj;

/// <summary>
/// Reading out of range yields none_obj rather than throwing, and writing out of range is silently
/// ignored.
/// </summary>
public new Ref_obj this[int index] 
{
    get 
    {
        if ( index < 0 || index >= Count )
            return none_obj;
                   
        return base[index];
    }
    
    set
    {
        if ( index < 0 || index >= Count )
            return;

        base[index] = value;
    }
}

/// <summary>
/// Adding records a reference by raising the count by 2, the same step Ref_dec_weak takes back.
/// </summary>
public void Add_obj_weak( Ref_obj X )
{
    Add( X );
    X.Obj.weak_link.Count += 2;
}

public void Add_obj_hard( Ref_obj X )
{
    Add( X );
    X.Obj.hard_link.Count += 2;
}

/// <summary>
/// Only the count is lowered; the element itself stays in the list.
/// </summary>
public void Ref_dec_last()
{
    if ( Count == 0 )
        return;

    Ref_obj X = this[Count-1];

    X.Ref_dec_hard();
}

/// <summary>
/// Every element gives up one hard reference before the list is emptied, so objects with no other
/// holders are erased here.
/// </summary>
public void Release_objects_hard() 
{ 
    foreach ( Ref_obj i in this ) 
    { 
        i.Ref_dec_hard(); 
    } 
    
    Clear(); 
}

public void Delete( int IndexAt ) 
{ 
    RemoveAt( IndexAt ); 
}
}

/// <summary>
/// The object arrays of a generated program: a hard array holds its objects, a weak one only sees
/// them; adding, inserting, storing (set_obj) and deleting count the links of that kind.
/// </summary>
public class DynAObjHard : DynAObj, ArrayObjHard
{
public DynAObjHard( Ref_obj none ) : base( none ) { }
public new void Add( Ref_obj X ) { Add_obj_hard( X ); }
public new void Insert( int i, Ref_obj X ) { base.Insert( i, X ); X.Obj.hard_link.Count += 2; }
public new void Delete( int i ) { Delete_range( i, i ); }
public void Delete_range( int From, int To ) { for ( int i = To; i >= From; i -- ) if ( i >= 0 && i < Count ) { Ref_obj X = this[i]; RemoveAt( i ); X.Ref_dec_hard(); } }
public new void Remove( Ref_obj X ) { Delete( IndexOf( X ) ); }
public new void Clear() { Release_objects_hard(); }
public DynAObjHard Clone_array() { DynAObjHard R = new DynAObjHard( none_obj ); foreach ( Ref_obj X in this ) R.Add( X ); return R; }
/// <summary>The items of a structure array are cloned, not shared.</summary>
public DynAObjHard Clone_struct_array() { DynAObjHard R = new DynAObjHard( none_obj ); foreach ( Ref_obj X in this ) R.Add( ( (Structure_any)X.Obj ).Clone() ); return R; }
}

public class DynAObjWeak : DynAObj, ArrayObjWeak
{
public DynAObjWeak( Ref_obj none ) : base( none ) { }
public new void Add( Ref_obj X ) { Add_obj_weak( X ); }
public new void Insert( int i, Ref_obj X ) { base.Insert( i, X ); X.Obj.weak_link.Count += 2; }
public new void Delete( int i ) { Delete_range( i, i ); }
public void Delete_range( int From, int To ) { for ( int i = To; i >= From; i -- ) if ( i >= 0 && i < Count ) { Ref_obj X = this[i]; RemoveAt( i ); X.Ref_dec_weak(); } }
public new void Remove( Ref_obj X ) { Delete( IndexOf( X ) ); }
public new void Clear() { foreach ( Ref_obj i in this ) i.Ref_dec_weak(); base.Clear(); }
public DynAObjWeak Clone_array() { DynAObjWeak R = new DynAObjWeak( none_obj ); foreach ( Ref_obj X in this ) R.Add( X ); return R; }
}

/// <summary>
/// The element access and the system functions a generated program uses on its arrays, with the
/// out-of-range rules of the indexers: get_<kind>(i), set_<kind>(i, v), Allocate, Delete_range,
/// Swap, Nullify.
/// </summary>
public static class Array_access
{
public static int get_int( this ArrayInt A, int i ) { return A[i]; }
public static double get_real( this ArrayReal A, int i ) { return A[i]; }
public static bool get_bool( this ArrayBool A, int i ) { return A[i]; }
public static byte get_byte( this ArrayByte A, int i ) { return A[i]; }
public static string get_str( this ArrayStr A, int i ) { return A[i]; }
public static Ref_obj get_obj( this ArrayObj A, int i ) { return A[i]; }
public static void set_int( this ArrayInt A, int i, int v ) { A[i] = v; }
public static void set_real( this ArrayReal A, int i, double v ) { A[i] = v; }
public static void set_bool( this ArrayBool A, int i, bool v ) { A[i] = v; }
public static void set_byte( this ArrayByte A, int i, byte v ) { A[i] = v; }
public static void set_str( this ArrayStr A, int i, string v ) { A[i] = v; }
public static void set_obj( this ArrayObjHard A, int i, Ref_obj X ) { if ( i < 0 || i >= A.Count ) return; Ref_obj Old = A[i]; A[i] = X; X.Obj.hard_link.Count += 2; Old.Ref_dec_hard(); }
public static void set_obj( this ArrayObjWeak A, int i, Ref_obj X ) { if ( i < 0 || i >= A.Count ) return; Ref_obj Old = A[i]; A[i] = X; X.Obj.weak_link.Count += 2; Old.Ref_dec_weak(); }

/// <summary>A fixed object array is seen as both kinds; storing into it counts a hard link.</summary>
public static void set_obj( this FixAObj A, int i, Ref_obj X ) { set_obj( (ArrayObjHard)A, i, X ); }

/// <summary>Adds N items of the type's empty value.</summary>
public static void Allocate<T>( this ArrayOf<T> A, int N )
{
    T Empty = A is DynAStr ? (T)(object)"" : A is DynAObj ? (T)(object)( (DynAObj)(object)A ).none_obj : default( T );
    for ( int i = 0; i < N; i ++ )
        ( (List<T>)A ).Add( Empty );
}

/// <summary>Deletes the items From to To; the range is cut to the items there are.</summary>
public static void Delete_range<T>( this ArrayOf<T> A, int From, int To )
{
    From = Math.Max( From, 0 );
    To = Math.Min( To, A.Count - 1 );
    if ( To >= From )
        ( (List<T>)A ).RemoveRange( From, To - From + 1 );
}

/// <summary>Swaps two items of a dynamic or a fixed array.</summary>
public static void Swap<T>( this ArrayOf<T> A, int I, int J )
{
    if ( I < 0 || J < 0 || I >= A.Count || J >= A.Count )
        return;

    T X = A[I];
    A[I] = A[J];
    A[J] = X;
}

/// <summary>Assigning NONE to an array empties it.</summary>
public static void Nullify<T>( this ArrayOf<T> A )
{
    ( (List<T>)A ).Clear();
}

/// <summary>
/// The changes and the search on an array parameter: the argument is the caller's DynA list, an
/// object list counting its links as its own Add, Insert, Delete, Remove and Clear do.
/// </summary>
public static void Add<T>( this ArrayOf<T> A, T X ) { ( (List<T>)A ).Add( X ); }
public static void Insert<T>( this ArrayOf<T> A, int i, T X ) { ( (List<T>)A ).Insert( i, X ); }
public static void Delete<T>( this ArrayOf<T> A, int i ) { Delete_range( A, i, i ); }
public static void Remove<T>( this ArrayOf<T> A, T X ) { ( (List<T>)A ).Remove( X ); }
public static int IndexOf<T>( this ArrayOf<T> A, T X ) { for ( int i = 0; i < A.Count; i ++ ) if ( Equals( A[i], X ) ) return i; return -1; }
public static void Clear<T>( this ArrayOf<T> A ) { ( (List<T>)A ).Clear(); }
public static void Add( this ArrayByte A, byte X ) { ( (List<byte>)A ).Add( X ); }
public static void Insert( this ArrayByte A, int i, byte X ) { ( (List<byte>)A ).Insert( i, X ); }
public static void Remove( this ArrayByte A, byte X ) { ( (List<byte>)A ).Remove( X ); }
public static int IndexOf( this ArrayByte A, byte X ) { return IndexOf<byte>( A, X ); }
public static void Add( this ArrayObjHard A, Ref_obj X ) { ( (DynAObjHard)A ).Add( X ); }
public static void Insert( this ArrayObjHard A, int i, Ref_obj X ) { ( (DynAObjHard)A ).Insert( i, X ); }
public static void Delete( this ArrayObjHard A, int i ) { ( (DynAObjHard)A ).Delete( i ); }
public static void Remove( this ArrayObjHard A, Ref_obj X ) { ( (DynAObjHard)A ).Remove( X ); }
public static void Clear( this ArrayObjHard A ) { ( (DynAObjHard)A ).Clear(); }
public static void Add( this ArrayObjWeak A, Ref_obj X ) { ( (DynAObjWeak)A ).Add( X ); }
public static void Insert( this ArrayObjWeak A, int i, Ref_obj X ) { ( (DynAObjWeak)A ).Insert( i, X ); }
public static void Delete( this ArrayObjWeak A, int i ) { ( (DynAObjWeak)A ).Delete( i ); }
public static void Remove( this ArrayObjWeak A, Ref_obj X ) { ( (DynAObjWeak)A ).Remove( X ); }
public static void Clear( this ArrayObjWeak A ) { ( (DynAObjWeak)A ).Clear(); }
}

public class DynAInt : List<int>, ArrayInt
{
/// <summary>
/// Out-of-range reads return 0 and out-of-range writes are dropped, matching the other DynA lists.
/// </summary>
public new int this[int index] 
{
    get 
    {
        if ( index < 0 || index >= Count )
            return 0;
                   
        return base[index];
    }
    
    set
    {
        if ( index < 0 || index >= Count )
            return;

        base[index] = value;
    }
}

public void Dispose()
{
    Clear();
}

/// <summary>
/// The copy that the Clone of a structure makes of its array field.
/// </summary>
public DynAInt Clone_array() { DynAInt R = new DynAInt(); R.AddRange( this ); return R; }

public void Delete( int IndexAt ) 
{ 
    this.Delete_range( IndexAt, IndexAt ); 
}
}

public class DynAReal : List<double>, ArrayReal
{
public new double this[int index] 
{
    get 
    {
        if ( index < 0 || index >= Count )
            return 0;
                   
        return base[index];
    }
    
    set
    {
        if ( index < 0 || index >= Count )
            return;

        base[index] = value;
    }
}

public void Dispose()
{
    Clear();
}

public DynAReal Clone_array() { DynAReal R = new DynAReal(); R.AddRange( this ); return R; }
}

public class DynABool : List<bool>, ArrayBool
{
public new bool this[int index] 
{
    get 
    {
        if ( index < 0 || index >= Count )
            return false;
                   
        return base[index];
    }
    
    set
    {
        if ( index < 0 || index >= Count )
            return;

        base[index] = value;
    }
}

public void Dispose()
{
    Clear();
}

public DynABool Clone_array() { DynABool R = new DynABool(); R.AddRange( this ); return R; }
}

public class DynAByte : List<byte>, ArrayByte
{
public new byte this[int index] 
{
    get 
    {
        if ( index < 0 || index >= Count )
            return 0;
                   
        return base[index];
    }
    
    set
    {
        if ( index < 0 || index >= Count )
            return;

        base[index] = value;
    }
}

public void Dispose()
{
    Clear();
}

public DynAByte Clone_array() { DynAByte R = new DynAByte(); R.AddRange( this ); return R; }
#pragma warning disable 0108
public List<byte> BaseList = new List<byte>();
#pragma warning restore 0108
}

/// <summary>
/// The types of array parameters: the argument is a DynA or a FixA array of the kind, which the
/// function reads with Count and get_<kind>(i) and finds in and changes through Array_access.
/// </summary>
public interface ArrayOf<T> { int Count { get; } T this[int index] { get; set; } }
public interface ArrayByte : ArrayOf<byte> { }
public interface ArrayInt : ArrayOf<int> { }
public interface ArrayReal : ArrayOf<double> { }
public interface ArrayBool : ArrayOf<bool> { }
public interface ArrayStr : ArrayOf<string> { }
public interface ArrayObj : ArrayOf<Ref_obj> { }
public interface ArrayObjHard : ArrayObj { }
public interface ArrayObjWeak : ArrayObj { }

public class DynAStr : List<string>, ArrayStr
{
public new string this[int index] 
{
    get 
    {
        if ( index < 0 || index >= Count ) 
            return "";

        return base[index];
    }
    
    set
    {
        if ( index < 0 || index >= Count )
            return;

        base[index] = value;
    }
}

public void Dispose()
{
    Clear();
}

public DynAStr Clone_array() { DynAStr R = new DynAStr(); R.AddRange( this ); return R; }

public void Delete( int IndexAt ) 
{ 
    this.Delete_range( IndexAt, IndexAt ); 
}

}

public class DynARec<T> : List<T>, ArrayOf<T> where T:struct
{
protected T none_rec;

public DynARec()
{
    none_rec = default( T );
}
public new T this[int index] 
{
    get 
    {
        if ( index < 0 || index >= Count )
            return none_rec;
                   
        return base[index];
    }
    
    set
    {
        if ( index < 0 || index >= Count )
            return;

        base[index] = value;
    }
}

public virtual void Dispose() { Clear(); }
}

public class FixARec<T> where T:struct
{
protected DynARec<T> BaseList;
public int Starting;
public int Count_items;
public bool Is_slice;
protected T none_rec;

/// <summary>
/// The array's elements are copied into a new list that this object owns.
/// </summary>
public FixARec( T[] A )
{
    BaseList = new DynARec<T>();
    BaseList.Capacity = A.Length;
    foreach ( T i in A )
        BaseList.Add( i );

    Count_items = BaseList.Count;
}

/// <summary>
/// A slice shares the parent's list instead of copying it; Is_slice stops the finalizer and Dispose
/// from clearing storage the parent still uses.
/// </summary>
public FixARec( DynARec<T> base_list, int From_idx, int To_idx ) { Is_slice = true;  BaseList = base_list; Count_items = To_idx + 1 - From_idx; Starting = From_idx; }

/// <summary>
/// Only an array that owns its list clears it when collected.
/// </summary>
~FixARec() { if ( !Is_slice ) BaseList.Clear(); }

public T this[int index] 
{
    get 
    {
        if ( index < Starting || index >= Starting+Count_items )
            return none_rec;
                   
        return BaseList[Starting+index];
    }
    
    set
    {
        if ( index < Starting || index >= Starting+Count_items )
            return;

        BaseList[Starting+index] = value;
    }
}

public int Count { get { return Count_items; } }
public void Dispose() { if ( !Is_slice ) BaseList.Dispose(); Count_items = 0; }
}

public class FixAObj : ArrayObjHard, ArrayObjWeak
{
protected DynAObj BaseList;
public Ref_obj none_obj { get { return BaseList.none_obj; } }
public int Starting;
public int Count_items;
public bool Is_slice;

public FixAObj( Ref_obj none )
{
    BaseList = new DynAObj( none );
}

/// <summary>A fixed array of N items, each the none object until an item is stored.</summary>
public FixAObj( Ref_obj none, int N ) : this( none ) { BaseList.Allocate( N ); Count_items = N; }

public FixAObj( DynAObj base_list, int From_idx, int To_idx ) { Is_slice = true;  BaseList = base_list; Starting = From_idx; Count_items = To_idx + 1 - From_idx; }

~FixAObj() { if ( !Is_slice ) BaseList.Clear(); BaseList = null; }

public FixAObj( FixAObj A, int From_idx, int To_idx ) : this( A.BaseList, A.Starting + From_idx, A.Starting + To_idx ) { }
public static FixAObj new_FixAObj( List<object> List_temps, FixAObj A, int From_idx, int To_idx ) { FixAObj R = new FixAObj( A, From_idx, To_idx ); List_temps.Add( R ); return R; }
public static FixAObj new_FixAObj( List<object> List_temps, DynAObj A, int From_idx, int To_idx ) { FixAObj R = new FixAObj( A, From_idx, To_idx ); List_temps.Add( R ); return R; }

/// <summary>
/// Releasing the field of a destroyed object: a list of its own gives up its hard links, a slice
/// leaves the list it shares.
/// </summary>
public void Clear() { if ( !Is_slice ) BaseList.Release_objects_hard(); Count_items = 0; }
public void Dispose() { Clear(); }

public Ref_obj this[int index] 
{
    get 
    {
        if ( index < 0 || index >= Count_items )
            return none_obj;
                   
        return BaseList[index+Starting];
    }
    
    set
    {
        if ( index < 0 || index >= Count_items )
            return;

        BaseList[index+Starting] = value;
    }
}

public int Count { get { return Count_items; } }

public int IndexOf( Ref_obj Obj )
{
    for ( int i = Starting; i < Starting+Count_items; i ++ )
        if ( BaseList[i] == Obj )
            return i - Starting;

    return -1;
}

public bool Contains( Ref_obj Obj ) { return IndexOf( Obj ) >= 0; }
public FixAObj Clone_array() { DynAObjHard R = new DynAObjHard( none_obj ); for ( int i = 0; i < Count_items; i ++ ) R.Add( this[i] ); return new FixAObj( R, 0, R.Count - 1 ); }
/// <summary>The items of a fixed structure array are cloned into a list of the clone's own.</summary>
public FixAObj Clone_struct_array() { DynAObjHard R = new DynAObjHard( none_obj ); for ( int i = 0; i < Count_items; i ++ ) R.Add( ( (Structure_any)this[i].Obj ).Clone() ); return new FixAObj( R, 0, R.Count - 1 ); }
}

public class FixAInt : ArrayInt
{
protected DynAInt BaseList;
public int Starting;
public int Count_items;
public bool Is_slice;

/// <summary>
/// The list is filled with N zeros, so every index from 0 to N-1 exists from the start.
/// </summary>
public FixAInt( int N )
{
    BaseList = new DynAInt();
    BaseList.Capacity = N;
    for ( int i = 0; i < N; i ++ )
        BaseList.Add( 0 );

    Count_items = BaseList.Count;
}

public FixAInt( int[] A )
{
    BaseList = new DynAInt();
    BaseList.Capacity = A.Length;
    foreach ( int i in A )
        BaseList.Add( i );

    Count_items = BaseList.Count;
}

/// <summary>
/// The bounds are inclusive, so From_idx 2 and To_idx 5 give Count_items 4.
/// </summary>
public FixAInt( DynAInt base_list, int From_idx, int To_idx ) { Is_slice = true;  BaseList = base_list; Count_items = To_idx + 1 - From_idx; Starting = From_idx; }

~FixAInt() { if ( !Is_slice ) BaseList.Clear(); }

/// <summary>
/// A slice of a fixed array, or of a slice, shares the same list; new_FixA<kind> makes the slice
/// a[x TO y] in an expression and keeps it in the method's List_temps.
/// </summary>
public FixAInt( FixAInt A, int From_idx, int To_idx ) : this( A.BaseList, A.Starting + From_idx, A.Starting + To_idx ) { }
public static FixAInt new_FixAInt( List<object> List_temps, FixAInt A, int From_idx, int To_idx ) { FixAInt R = new FixAInt( A, From_idx, To_idx ); List_temps.Add( R ); return R; }
public static FixAInt new_FixAInt( List<object> List_temps, DynAInt A, int From_idx, int To_idx ) { FixAInt R = new FixAInt( A, From_idx, To_idx ); List_temps.Add( R ); return R; }

/// <summary>
/// Releasing a local fixed array (Dispose before a slice is assigned to it, Clear at the end of
/// its method) empties only a list it owns, never the list of the array it is a slice of.
/// </summary>
public void Dispose() { if ( !Is_slice ) BaseList.Clear(); Count_items = 0; }
public void Clear() { Dispose(); }
public FixAInt Clone_array() { return new FixAInt( BaseList.GetRange( Starting, Count_items ).ToArray() ); }

public int this[int index] 
{
    get 
    {
        if ( index < 0 || index >= Count_items )
            return 0;
                   
        return BaseList[Starting+index];
    }
    
    set
    {
        if ( index < 0 || index >= Count_items )
            return;

        BaseList[Starting+index] = value;
    }
}

public int Count { get { return Count_items; } }

public int IndexOf( int Value )
{
    for ( int i = Starting; i < Starting+Count_items; i ++ )
        if ( BaseList[i] == Value )
            return i - Starting;

    return -1;
}

public bool Contains( int Value ) { return IndexOf( Value ) >= 0; }
}

public class FixAReal : ArrayReal
{
protected DynAReal BaseList;
public int Starting;
public int Count_items;
public bool Is_slice;

public FixAReal( int N )
{
    BaseList = new DynAReal();
    BaseList.Capacity = N;
    for ( int i = 0; i < N; i ++ )
        BaseList.Add( 0 );

    Count_items = BaseList.Count;
}

public FixAReal( double[] A )
{
    BaseList = new DynAReal();
    BaseList.Capacity = A.Length;
    foreach ( double i in A )
        BaseList.Add( i );

    Count_items = BaseList.Count;
}

public FixAReal( DynAReal base_list, int From_idx, int To_idx ) { Is_slice = true;  BaseList = base_list; Count_items = To_idx + 1 - From_idx; Starting = From_idx; }

~FixAReal() { if ( !Is_slice ) BaseList.Clear(); }

public FixAReal( FixAReal A, int From_idx, int To_idx ) : this( A.BaseList, A.Starting + From_idx, A.Starting + To_idx ) { }
public static FixAReal new_FixAReal( List<object> List_temps, FixAReal A, int From_idx, int To_idx ) { FixAReal R = new FixAReal( A, From_idx, To_idx ); List_temps.Add( R ); return R; }
public static FixAReal new_FixAReal( List<object> List_temps, DynAReal A, int From_idx, int To_idx ) { FixAReal R = new FixAReal( A, From_idx, To_idx ); List_temps.Add( R ); return R; }

public void Dispose() { if ( !Is_slice ) BaseList.Clear(); Count_items = 0; }
public void Clear() { Dispose(); }
public FixAReal Clone_array() { return new FixAReal( BaseList.GetRange( Starting, Count_items ).ToArray() ); }

public double this[int index] 
{
    get 
    {
        if ( index < 0 || index >= Count_items )
            return 0;
                   
        return BaseList[Starting+index];
    }
    
    set
    {
        if ( index < 0 || index >= Count_items )
            return;

        BaseList[Starting+index] = value;
    }
}

public int Count { get { return Count_items; } }

public int IndexOf( double Value )
{
    for ( int i = Starting; i < Starting+Count_items; i ++ )
        if ( BaseList[i] == Value )
            return i - Starting;

    return -1;
}

public bool Contains( double Value ) { return IndexOf( Value ) >= 0; }
}

public class FixAByte : ArrayByte
{
protected DynAByte BaseList;
public int Starting;
public int Count_items;
public bool Is_slice;

public FixAByte( int N )
{
    BaseList = new DynAByte();
    BaseList.Capacity = N;
    for ( int i = 0; i < N; i ++ )
        BaseList.Add( 0 );

    Count_items = BaseList.Count;
}

public FixAByte( byte[] A )
{
    BaseList = new DynAByte();
    BaseList.Capacity = A.Length;
    foreach ( byte i in A )
        BaseList.Add( i );

    Count_items = BaseList.Count;
}

public FixAByte( DynAByte base_list, int From_idx, int To_idx ) { Is_slice = true;  BaseList = base_list; Count_items = To_idx + 1 - From_idx; Starting = From_idx; }

~FixAByte() { if ( !Is_slice ) BaseList.Clear(); }

public FixAByte( FixAByte A, int From_idx, int To_idx ) : this( A.BaseList, A.Starting + From_idx, A.Starting + To_idx ) { }
public static FixAByte new_FixAByte( List<object> List_temps, FixAByte A, int From_idx, int To_idx ) { FixAByte R = new FixAByte( A, From_idx, To_idx ); List_temps.Add( R ); return R; }
public static FixAByte new_FixAByte( List<object> List_temps, DynAByte A, int From_idx, int To_idx ) { FixAByte R = new FixAByte( A, From_idx, To_idx ); List_temps.Add( R ); return R; }

public void Dispose() { if ( !Is_slice ) BaseList.Clear(); Count_items = 0; }
public void Clear() { Dispose(); }
public FixAByte Clone_array() { return new FixAByte( BaseList.GetRange( Starting, Count_items ).ToArray() ); }

public byte this[int index] 
{
    get 
    {
        if ( index < 0 || index >= Count_items )
            return 0;
                   
        return BaseList[Starting+index];
    }
    
    set
    {
        if ( index < 0 || index >= Count_items )
            return;

        BaseList[Starting+index] = value;
    }
}

public int Count { get { return Count_items; } }

public int IndexOf( byte Value )
{
    for ( int i = Starting; i < Starting+Count_items; i ++ )
        if ( BaseList[i] == Value )
            return i - Starting;

    return -1;
}

public bool Contains( byte Value ) { return IndexOf( Value ) >= 0; }
}

public class FixABool : ArrayBool
{
protected DynABool BaseList;
public int Starting;
public int Count_items;
public bool Is_slice;

public FixABool( int N )
{
    BaseList = new DynABool();
    BaseList.Capacity = N;
    for ( int i = 0; i < N; i ++ )
        BaseList.Add( false );

    Count_items = BaseList.Count;
}

public FixABool( bool[] A )
{
    BaseList = new DynABool();
    BaseList.Capacity = A.Length;
    foreach ( bool i in A )
        BaseList.Add( i );

    Count_items = BaseList.Count;
}

public FixABool( DynABool base_list, int From_idx, int To_idx ) { Is_slice = true;  BaseList = base_list; Count_items = To_idx + 1 - From_idx; Starting = From_idx; }

~FixABool() { if ( !Is_slice ) BaseList.Clear(); }

public FixABool( FixABool A, int From_idx, int To_idx ) : this( A.BaseList, A.Starting + From_idx, A.Starting + To_idx ) { }
public static FixABool new_FixABool( List<object> List_temps, FixABool A, int From_idx, int To_idx ) { FixABool R = new FixABool( A, From_idx, To_idx ); List_temps.Add( R ); return R; }
public static FixABool new_FixABool( List<object> List_temps, DynABool A, int From_idx, int To_idx ) { FixABool R = new FixABool( A, From_idx, To_idx ); List_temps.Add( R ); return R; }

public void Dispose() { if ( !Is_slice ) BaseList.Clear(); Count_items = 0; }
public void Clear() { Dispose(); }
public FixABool Clone_array() { return new FixABool( BaseList.GetRange( Starting, Count_items ).ToArray() ); }

public bool this[int index] 
{
    get 
    {
        if ( index < 0 || index >= Count_items )
            return false;
                   
        return BaseList[Starting+index];
    }
    
    set
    {
        if ( index < 0 || index >= Count_items )
            return;

        BaseList[Starting+index] = value;
    }
}

public int Count { get { return Count_items; } }

public int IndexOf( bool Value )
{
    for ( int i = Starting; i < Starting+Count_items; i ++ )
        if ( BaseList[i] == Value )
            return i - Starting;

    return -1;
}

public bool Contains( bool Value ) { return IndexOf( Value ) >= 0; }
}

public class FixAStr : ArrayStr
{
protected DynAStr BaseList;
public int Starting;
public int Count_items;
public bool Is_slice;

public FixAStr( int N )
{
    BaseList = new DynAStr();
    BaseList.Capacity = N;
    for ( int i = 0; i < N; i ++ )
        BaseList.Add( "" );

    Count_items = BaseList.Count;
}

public FixAStr( string[] A )
{
    BaseList = new DynAStr();
    BaseList.Capacity = A.Length;
    foreach ( string i in A )
        BaseList.Add( i );

    Count_items = BaseList.Count;
}

public FixAStr( DynAStr base_list, int From_idx, int To_idx ) { Is_slice = true;  BaseList = base_list; Count_items = To_idx + 1 - From_idx; Starting = From_idx; }

~FixAStr() { if ( !Is_slice ) BaseList.Clear(); }

public FixAStr( FixAStr A, int From_idx, int To_idx ) : this( A.BaseList, A.Starting + From_idx, A.Starting + To_idx ) { }
public static FixAStr new_FixAStr( List<object> List_temps, FixAStr A, int From_idx, int To_idx ) { FixAStr R = new FixAStr( A, From_idx, To_idx ); List_temps.Add( R ); return R; }
public static FixAStr new_FixAStr( List<object> List_temps, DynAStr A, int From_idx, int To_idx ) { FixAStr R = new FixAStr( A, From_idx, To_idx ); List_temps.Add( R ); return R; }

public void Dispose() { if ( !Is_slice ) BaseList.Clear(); Count_items = 0; }
public void Clear() { Dispose(); }
public FixAStr Clone_array() { return new FixAStr( BaseList.GetRange( Starting, Count_items ).ToArray() ); }

public string this[int index] 
{
    get 
    {
        if ( index < 0 || index >= Count_items )
            return "";
                   
        return BaseList[Starting+index];
    }
    
    set
    {
        if ( index < 0 || index >= Count_items )
            return;

        BaseList[Starting+index] = value;
    }
}

public int Count { get { return Count_items; } }

public int IndexOf( string Value )
{
    for ( int i = Starting; i < Starting+Count_items; i ++ )
        if ( BaseList[i] == Value )
            return i - Starting;

    return -1;
}

public bool Contains( string Value ) { return IndexOf( Value ) >= 0; }
}

/// <summary>
/// The message is kept in its own field, since the base Exception message is not set.
/// </summary>
public class Stop : Exception
{
public string Stop_message;

public Stop( string message )
{
    Stop_message = message;
}

}

public class TooDeepRecursionException : Exception
{
public TooDeepRecursionException()
{
}

}

//#shadow_classes
}
