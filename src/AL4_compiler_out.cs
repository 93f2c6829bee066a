/*
 * Starts the compiler program and defines the statement, assignment, byte-array and hashing
 * classes on the AL4 object model. Each class has a NONE object and a dummy object, and NONE's
 * write field points at the dummy, so writes made through a NONE object's write land on the dummy.
 * Main creates the NONE and dummy pair for each listed class, then runs Init_none on each pair,
 * then calls M_Main. M_Main builds a C_Compiler, runs it and reports the result on the console.
 * The statement walks share AL4_system.Recursion_counter as a depth limit of 128.
 */
using System;
using AL4;


namespace AL4_project
{
/// <summary>
/// Holds the program entry point and the padding helper used by its console report; it has no
/// instance fields of its own.
/// </summary>
public class C_AL4_compiler : AL4_object
{
 /// <summary>
 /// Stands for "no C_AL4_compiler"; init_class_C_AL4_compiler sets its write to
 /// DummyObj_C_AL4_compiler, so writes made through it go to the dummy.
 /// </summary>
 public  static Noneclass_C_AL4_compiler NoneObj_C_AL4_compiler;
 public  static Noneclass_C_AL4_compiler DummyObj_C_AL4_compiler;
 public  static FixAStr DATA = (new FixAStr(
new string[]{"*/","","",
""}));
 private static int CNT_M_Main;
 private static int CNT_M_repeat;
  /// <summary>
  /// Reads and sets the inherited write field as this type; New sets it to the object itself, so
  /// normal objects are written in place.
  /// </summary>
  public new C_AL4_compiler Write { get { return (C_AL4_compiler) (object) write; } set { write = value; } }
 /// <summary>
 /// Builds the object with its hard and weak Ref_obj links and hands back the hard link, which
 /// callers use to reach the object through Obj.
 /// </summary>
 public  static Ref_obj New()
 {
  C_AL4_compiler res = new C_AL4_compiler();
  res.hard_link = new Ref_obj(res, 2);
  res.weak_link = new Ref_obj(res, 1);
  res.Write = res;
 return res.hard_link;
 }

 /// <summary>
 /// Same as New, then records owner through Owned_by before returning the hard link.
 /// </summary>
 public  static Ref_obj New_owned(Ref_obj owner)
 {
 Ref_obj res = New();
 res.Obj.Owned_by(owner);
 return res;
 }

 /// <summary>
 /// Must run before Init_none on these objects, because Init_none only flags the objects that this
 /// method creates.
 /// </summary>
 public static void init_class_C_AL4_compiler( )
 {
  NoneObj_C_AL4_compiler = (Noneclass_C_AL4_compiler) Noneclass_C_AL4_compiler.New().Obj;
  DummyObj_C_AL4_compiler = (Noneclass_C_AL4_compiler) Noneclass_C_AL4_compiler.New().Obj;
  NoneObj_C_AL4_compiler.write = DummyObj_C_AL4_compiler;
 }

 /// <summary>
 /// Returns null because C_AL4_compiler derives from AL4_object directly; C_Assign, by contrast,
 /// returns C_Statement's NONE object here.
 /// </summary>
 public override AL4_object NONE_base_obj()
 {
  return null;
 }


 public override Ref_obj NONE_obj_instance()
 {
  return NoneObj_C_AL4_compiler.hard_link;
 }


/// <summary>
/// Copies the command-line arguments into AL4_system.System_parameters before any class is set up,
/// then initialises and runs the compiler.
/// </summary>
private static void Main(String[] args)
{
 for (int i = 0; i < args.Length; i++) AL4_system.System_parameters.Add(args[i]);

 // Every init_class call runs before any Init_none call, because an Init_none can read another
 // class's NONE object; Noneclass_C_Assign.Init_none, for example, reads C_Fun, C_Expr and
 // C_Statement NONE objects, which would still be null if the order were mixed.
 init_class_C_AL4_compiler();
 C_Compiler.init_class_C_Compiler();
 C_Console.init_class_C_Console();
 C_Localize_str.init_class_C_Localize_str();
 C_File_path.init_class_C_File_path();
 C_Text_file.init_class_C_Text_file();
 C_String_functions.init_class_C_String_functions();
 C_System_functions.init_class_C_System_functions();
 C_Mathematics.init_class_C_Mathematics();
 C_Date_time.init_class_C_Date_time();
 C_Type.init_class_C_Type();
 C_Text_parser.init_class_C_Text_parser();
 C_Parser.init_class_C_Parser();
 C_Var.init_class_C_Var();
 C_Expr.init_class_C_Expr();
 C_Fun.init_class_C_Fun();
 C_Statement.init_class_C_Statement();
 C_Assign.init_class_C_Assign();
 C_Case.init_class_C_Case();
 C_For.init_class_C_For();
 C_Generator.init_class_C_Generator();
 C_Translation.init_class_C_Translation();
 C_Log_html.init_class_C_Log_html();
 C_Testing.init_class_C_Testing();
 C_Table.init_class_C_Table();
 C_CCC_load.init_class_C_CCC_load();
 C_Source.init_class_C_Source();
 C_CCC_save.init_class_C_CCC_save();
 C_Calc_hash.init_class_C_Calc_hash();
 C_Errors_show.init_class_C_Errors_show();
 C_Bytes_array.init_class_C_Bytes_array();
 C_Statistics.init_class_C_Statistics();
 C_Collect_native_functions.init_class_C_Collect_native_functions();
 C_Import_native_functions.init_class_C_Import_native_functions();
 C_Configuration.init_class_C_Configuration();

 // Second phase: flags each NONE and dummy object as a NONE object, now that all of them exist.
 NoneObj_C_AL4_compiler.Init_none();
 DummyObj_C_AL4_compiler.Init_none();
 C_Compiler.NoneObj_C_Compiler.Init_none();
 C_Compiler.DummyObj_C_Compiler.Init_none();
 C_Console.NoneObj_C_Console.Init_none();
 C_Console.DummyObj_C_Console.Init_none();
 C_Localize_str.NoneObj_C_Localize_str.Init_none();
 C_Localize_str.DummyObj_C_Localize_str.Init_none();
 C_File_path.NoneObj_C_File_path.Init_none();
 C_File_path.DummyObj_C_File_path.Init_none();
 C_Text_file.NoneObj_C_Text_file.Init_none();
 C_Text_file.DummyObj_C_Text_file.Init_none();
 C_String_functions.NoneObj_C_String_functions.Init_none();
 C_String_functions.DummyObj_C_String_functions.Init_none();
 C_System_functions.NoneObj_C_System_functions.Init_none();
 C_System_functions.DummyObj_C_System_functions.Init_none();
 C_Mathematics.NoneObj_C_Mathematics.Init_none();
 C_Mathematics.DummyObj_C_Mathematics.Init_none();
 C_Date_time.NoneObj_C_Date_time.Init_none();
 C_Date_time.DummyObj_C_Date_time.Init_none();
 C_Type.NoneObj_C_Type.Init_none();
 C_Type.DummyObj_C_Type.Init_none();
 C_Text_parser.NoneObj_C_Text_parser.Init_none();
 C_Text_parser.DummyObj_C_Text_parser.Init_none();
 C_Parser.NoneObj_C_Parser.Init_none();
 C_Parser.DummyObj_C_Parser.Init_none();
 C_Var.NoneObj_C_Var.Init_none();
 C_Var.DummyObj_C_Var.Init_none();
 C_Expr.NoneObj_C_Expr.Init_none();
 C_Expr.DummyObj_C_Expr.Init_none();
 C_Fun.NoneObj_C_Fun.Init_none();
 C_Fun.DummyObj_C_Fun.Init_none();
 C_Statement.NoneObj_C_Statement.Init_none();
 C_Statement.DummyObj_C_Statement.Init_none();
 C_Assign.NoneObj_C_Assign.Init_none();
 C_Assign.DummyObj_C_Assign.Init_none();
 C_Case.NoneObj_C_Case.Init_none();
 C_Case.DummyObj_C_Case.Init_none();
 C_For.NoneObj_C_For.Init_none();
 C_For.DummyObj_C_For.Init_none();
 C_Generator.NoneObj_C_Generator.Init_none();
 C_Generator.DummyObj_C_Generator.Init_none();
 C_Translation.NoneObj_C_Translation.Init_none();
 C_Translation.DummyObj_C_Translation.Init_none();
 C_Log_html.NoneObj_C_Log_html.Init_none();
 C_Log_html.DummyObj_C_Log_html.Init_none();
 C_Testing.NoneObj_C_Testing.Init_none();
 C_Testing.DummyObj_C_Testing.Init_none();
 C_Table.NoneObj_C_Table.Init_none();
 C_Table.DummyObj_C_Table.Init_none();
 C_CCC_load.NoneObj_C_CCC_load.Init_none();
 C_CCC_load.DummyObj_C_CCC_load.Init_none();
 C_Source.NoneObj_C_Source.Init_none();
 C_Source.DummyObj_C_Source.Init_none();
 C_CCC_save.NoneObj_C_CCC_save.Init_none();
 C_CCC_save.DummyObj_C_CCC_save.Init_none();
 C_Calc_hash.NoneObj_C_Calc_hash.Init_none();
 C_Calc_hash.DummyObj_C_Calc_hash.Init_none();
 C_Errors_show.NoneObj_C_Errors_show.Init_none();
 C_Errors_show.DummyObj_C_Errors_show.Init_none();
 C_Bytes_array.NoneObj_C_Bytes_array.Init_none();
 C_Bytes_array.DummyObj_C_Bytes_array.Init_none();
 C_Statistics.NoneObj_C_Statistics.Init_none();
 C_Statistics.DummyObj_C_Statistics.Init_none();
 C_Collect_native_functions.NoneObj_C_Collect_native_functions.Init_none();
 C_Collect_native_functions.DummyObj_C_Collect_native_functions.Init_none();
 C_Import_native_functions.NoneObj_C_Import_native_functions.Init_none();
 C_Import_native_functions.DummyObj_C_Import_native_functions.Init_none();
 C_Configuration.NoneObj_C_Configuration.Init_none();
 C_Configuration.DummyObj_C_Configuration.Init_none();

try
 {
  // A Stop thrown anywhere in the run is reported through Any_exception and its Stop_message is
  // printed; ReadLine then keeps the console open until Enter is pressed.
  M_Main();
 }
 catch (Stop lx)
 {
  AL4_system.Any_exception(lx);
  Console.WriteLine("STOP: " + lx.Stop_message);
  Console.ReadLine();
 }
}

/// <summary>
/// Creates the compiler, runs M__Construct and then M_Compile, and prints a result line padded to
/// 80 characters.
/// </summary>
public static  void M_Main( )
{
  if ((CNT_M_Main = CNT_M_Main + 1) == 0) { }
 // V_Comp starts as the NONE compiler's hard link, so the Ref_dec_hard in finally has a reference
 // to release even if creation fails.
 Ref_obj V_Comp = C_Compiler.NoneObj_C_Compiler.hard_link;
 string V_S = "";
 try
 {
  // Assign_hard moves V_Comp onto the new compiler; the Ref_dec_hard that follows releases the
  // reference that came from New, and V_Comp's own reference is released in finally.
  V_Comp = (C_Compiler.New()).Obj.Assign_hard(V_Comp);
  V_Comp.Ref_dec_hard();
  ((C_Compiler) V_Comp.Obj).M__Construct(); 
 ((C_Compiler) V_Comp.Obj).M_Compile(); 
 // When F_Ok2 is set, the method returns at once, with no colours, message or prompt.
 if (((C_Compiler) V_Comp.Obj).F_Ok2)
  return;

 C_Console.M_Console_colors(15, 2);
 // A positive F_Errors_count selects the failure message, which waits for two Enter presses.
 if ((((C_Compiler) V_Comp.Obj).F_Errors_count > 0) || ((C_Compiler) V_Comp.Obj).F_Ok2)
 {
   C_Console.M_Console_colors(14, 12);
   V_S = "";
   V_S = "FAILED - press ENTER (twice)...";
  // The message is padded with spaces to 80 characters: "FAILED - press ENTER (twice)..." has 31
  // characters, so M_repeat adds 49 spaces.
  System.Console.Write(V_S + M_repeat(" ", 80 - V_S.Length));
  Console.ReadLine();
  Console.ReadLine();
 }
  else
   {
   V_S = "OK! press ENTER...";
   // "OK! press ENTER..." has 18 characters, so 62 spaces follow it.
   System.Console.Write(V_S + M_repeat(" ", 80 - V_S.Length));
   // When F_Ok is set, the success line is printed without waiting for Enter.
   if (!((C_Compiler) V_Comp.Obj).F_Ok)
   {
    Console.ReadLine();
   }
   };
 C_Console.M_Console_colors(7, 0);

 }
 finally
 {
  // Runs on every exit, including the early return after F_Ok2.
  V_Comp.Ref_dec_hard();
 };
}

/// <summary>
/// Joins X_Count copies of X_S; a count of zero or less gives "", which also covers messages longer
/// than 80 in M_Main.
/// </summary>
public static  string M_repeat(string X_S, int X_Count)
{
  if ((CNT_M_repeat = CNT_M_repeat + 1) == 0) { }
 string V_Res = "";
 try
 {
  // The loop runs from 1 to X_Count inclusive, so ("ab", 3) gives "ababab".
  for (int V_I = 1, V_Loopend2 = X_Count; V_I <= V_Loopend2; V_I++)
  {
   V_Res = V_Res + X_S;
  }
 return V_Res;
 }
 catch (OutOfMemoryException E)
 {
  // Reports the out-of-memory error; when nested inside a guarded recursive call it rethrows so
  // the outer frames unwind, and at top level it returns "".
  AL4_system.Any_exception(E);
  if (AL4_system.Recursion_counter > 1) throw;
  return "";
 }
 finally
 {
 };
}

 public C_AL4_compiler() {
 }

}

/// <summary>
/// The NONE and dummy type for C_AL4_compiler; it exists only as the two static objects.
/// </summary>
public class Noneclass_C_AL4_compiler : C_AL4_compiler
{
 /// <summary>
 /// Does nothing, so erasing a NONE or dummy object never tears it down.
 /// </summary>
 public override void Erase()
 {
 }
 public new  static Ref_obj New()
 {
  Noneclass_C_AL4_compiler res = new Noneclass_C_AL4_compiler();
  res.hard_link = new Ref_obj(res, 2);
  res.weak_link = new Ref_obj(res, 1);
  res.Write = res;
 return res.hard_link;
 }
 /// <summary>
 /// Only sets Is_NONE_object, because this class has no fields to fill.
 /// </summary>
 public void Init_none()
 {
  Noneclass_C_AL4_compiler V_Obj = this;
  V_Obj.Is_NONE_object = true;

 }
}

/// <summary>
/// A statement node in a compiled function: F_Work picks the kind of statement, and F_Block_ holds
/// the nested statements that the recursive walks below go through.
/// </summary>
public class C_Statement : AL4_object
{
 public    static Noneclass_C_Statement NoneObj_C_Statement;
 public    static Noneclass_C_Statement DummyObj_C_Statement;

 /// <summary>
 /// Display names indexed by F_Work; M_Test_output prints Names_E_work[F_Work], so the order must
 /// match the E_work constants.
 /// </summary>
 public   static string[] Names_E_work = new string[]{"'ASSIGN'","'APPEND'","'OUTPUT'","'INPUT'","'BREAK'",
"'CONTINUE'","'RETURN'","'CASE'","'ELSE'","'FOR'",
"'PUSH'","'STOP'","'CALL_NATIVE'","'ASSERT'","'DEBUG'",
"'COMMENT'"};
 /// <summary>The values of F_Work, in the order of Names_E_work.</summary>
 public static class E_work { public const int ASSIGN = 0, APPEND = 1, OUTPUT = 2, INPUT = 3, BREAK = 4, CONTINUE = 5, RETURN = 6, CASE = 7, ELSE = 8, FOR = 9, PUSH = 10, STOP = 11, CALL_NATIVE = 12, ASSERT = 13, DEBUG = 14, COMMENT = 15; }
 /// <summary>
 /// The function that owns this statement; M__Construct goes through it to reach the compiler.
 /// </summary>
 public    Ref_obj F_Function_;
 public    int F_Level;
 public    int F_Work;
 /// <summary>
 /// Child statements. For CASE these are the branches, and M_Is_jump reads the last entry of the
 /// block as the ELSE branch and as each branch's final statement.
 /// </summary>
 public    DynAObj F_Block_;
 public    int F_Line;
 public    int F_Index_in_fun;
 public    string F_Inline_index = "";
 /// <summary>
 /// The statement's number, taken from the compiler's F_Total_st counter in M__Construct.
 /// </summary>
 public    int F_Total_stmt;
 public    int F_Native_f;
 private static int CNT_M__Construct;
 private static int CNT_M_Is_jump;
 private static int CNT_M_Has_function_calls;
 private static int CNT_M_Test_output;
  public new C_Statement Write { get { return (C_Statement) (object) write; } set { write = value; } }
 public  static Ref_obj New()
 {
  C_Statement res = new C_Statement();
  res.hard_link = new Ref_obj(res, 2);
  res.weak_link = new Ref_obj(res, 1);
  res.Write = res;
  // Every field starts at a default, and references start as NONE objects rather than null, so
  // later reads through Obj always have a target.
  res.F_Function_ = C_Fun.NoneObj_C_Fun.hard_link;  res.F_Level = 0;  res.F_Work = C_Statement.E_work.ASSIGN;  res.F_Block_ = new DynAObj(NoneObj_C_Statement.hard_link);  res.F_Line = 0;  res.F_Index_in_fun = 0;  res.F_Inline_index = "";  res.F_Total_stmt = 0;  res.F_Native_f = 0; 
 return res.hard_link;
 }

 public  static Ref_obj New_owned(Ref_obj owner)
 {
 Ref_obj res = New();
 res.Obj.Owned_by(owner);
 return res;
 }

 public static void init_class_C_Statement( )
 {
  NoneObj_C_Statement = (Noneclass_C_Statement) Noneclass_C_Statement.New().Obj;
  DummyObj_C_Statement = (Noneclass_C_Statement) Noneclass_C_Statement.New().Obj;
  NoneObj_C_Statement.write = DummyObj_C_Statement;
 }

 public override AL4_object NONE_base_obj()
 {
  return null;
 }


 public override Ref_obj NONE_obj_instance()
 {
  return NoneObj_C_Statement.hard_link;
 }


/// <summary>
/// Numbers the statement: if the compiler's F_Total_st is 7, this statement gets 7 and the counter
/// becomes 8. The write goes through the compiler's write field.
/// </summary>
public virtual  void M__Construct()
{
  if ((CNT_M__Construct = CNT_M__Construct + 1) == 0) { }
 F_Total_stmt = ((C_Compiler) ((C_Fun) F_Function_.Obj).M_Compiler().Obj).F_Total_st;
  ((C_Compiler) ((C_Fun) F_Function_.Obj).M_Compiler().Obj.write).F_Total_st = ((C_Compiler) ((C_Fun) F_Function_.Obj).M_Compiler().Obj).F_Total_st + 1;
}
/// <summary>
/// True when control cannot fall through the statement. BREAK, CONTINUE and RETURN always qualify.
/// A CASE qualifies when each branch's last statement is itself a jump, and when it has an ELSE
/// branch or an ENUM condition.
/// </summary>
public virtual  bool M_Is_jump()
{
  if ((CNT_M_Is_jump = CNT_M_Is_jump + 1) == 0) { }
 // Depth guard shared with the other recursive walks: past 128 nested calls it throws, and the
 // exception reaches the caller's catch, since the throw comes before the try.
 if (AL4_system.Recursion_counter > 128)
  {
   throw new TooDeepRecursionException();
  }
 AL4_system.Recursion_counter++;

 bool V_Res = false;
 Ref_obj V_St = NoneObj_C_Statement.hard_link;
 try
 {
 // The values 4, 5 and 6 are BREAK, CONTINUE and RETURN.
 if ((new FixAInt(new int[]{4, 5, 6})).Contains(F_Work))
 {
  V_Res = true;
  return V_Res;
 }
 if (F_Work == C_Statement.E_work.CASE)
 {
  // With no ELSE as the last branch, the CASE can only qualify when its condition's type kind is
  // ENUM; any other kind returns false.
  if (((C_Statement) F_Block_[F_Block_.Count - 1].Obj).F_Work != C_Statement.E_work.ELSE)
  {
   if (((C_Type) ((C_Expr) ((C_Case) AL4_system.As_obj(hard_link, C_Case.NoneObj_C_Case.hard_link).Obj).F_Condition.Obj).M_Type_expr().Obj).F_Kind != C_Type.E_kind_type.ENUM)
   {
    return V_Res;
   }
  }
  // Each branch is checked by the last statement of its own block, recursively, so a CASE nested
  // as a branch's last statement must qualify too; the first branch that fails returns false.
  for (int V_I = 0, V_Loopend2 = F_Block_.Count; V_I < V_Loopend2; V_I++)
  {
   V_St = F_Block_[V_I].Obj.Assign_hard(V_St);
   if (!((C_Statement) ((C_Statement) V_St.Obj).F_Block_[((C_Statement) V_St.Obj).F_Block_.Count - 1].Obj).M_Is_jump())
   {
    return V_Res;
   }
  }
  V_Res = true;
 }
 return V_Res;
 }
 catch(TooDeepRecursionException E)
 {
  // Each level reports the error; levels where the counter is above 1 rethrow, and the outermost
  // level returns false.
  AL4_system.Any_exception(E);
  if (AL4_system.Recursion_counter > 1) throw;
  return false;
 }
 finally
 {
  // Undoes this level's increment on every exit, so the counter is back to its entry value once
  // the walk ends.
  AL4_system.Recursion_counter--;
  V_St.Ref_dec_hard();
 };
}
/// <summary>
/// True when this statement or any statement nested in its block calls a function; it stops at the
/// first call found.
/// </summary>
public virtual  bool M_Has_function_calls()
{
  if ((CNT_M_Has_function_calls = CNT_M_Has_function_calls + 1) == 0) { }
 if (AL4_system.Recursion_counter > 128)
  {
   throw new TooDeepRecursionException();
  }
 AL4_system.Recursion_counter++;

 bool V_Res = false;
 Ref_obj V_St = NoneObj_C_Statement.hard_link;
 try
 {
 // Case numbers are the E_work values: 0 to 3 and 10 are ASSIGN, APPEND, OUTPUT, INPUT and PUSH,
 // which are read as C_Assign.
 switch(F_Work) {
 case (0):
 case (1):
 case (2):
 case (3):
 case (10):
  // Checks both sides of the assignment; the || skips the source once the destination has a call.
  V_Res = ((C_Expr) ((C_Assign) AL4_system.As_obj(hard_link, C_Assign.NoneObj_C_Assign.hard_link).Obj).F_Dest.Obj).M_Has_function_calls();
  V_Res = V_Res || ((C_Expr) ((C_Assign) AL4_system.As_obj(hard_link, C_Assign.NoneObj_C_Assign.hard_link).Obj).F_Source.Obj).M_Has_function_calls();
 break;
 // CASE checks only its condition here, and its branches are reached through the block walk below.
 case (7):
  V_Res = ((C_Expr) ((C_Case) AL4_system.As_obj(hard_link, C_Case.NoneObj_C_Case.hard_link).Obj).F_Condition.Obj).M_Has_function_calls();
 break;
 // FOR checks its array expression and both range bounds.
 case (9):
  V_Res = ((C_Expr) ((C_For) AL4_system.As_obj(hard_link, C_For.NoneObj_C_For.hard_link).Obj).F_Array.Obj).M_Has_function_calls();
  V_Res = V_Res || ((C_Expr) ((C_For) AL4_system.As_obj(hard_link, C_For.NoneObj_C_For.hard_link).Obj).F_Range1.Obj).M_Has_function_calls();
  V_Res = V_Res || ((C_Expr) ((C_For) AL4_system.As_obj(hard_link, C_For.NoneObj_C_For.hard_link).Obj).F_Range2.Obj).M_Has_function_calls();
 break;
 // CALL_NATIVE counts as a call without any expression being looked at.
 case (12):
  V_Res = true;
 break;
 // The remaining kinds have no expression of their own, so only their blocks are searched.
 case (4):
 break;
 case (5):
 break;
 case (6):
 break;
 case (8):
 break;
 case (11):
 break;
 case (13):
 break;
 case (14):
 break;
 case (15):
 break;
 };
 if (V_Res)
 {
  return V_Res;
 }
  // Searches the nested statements in order and returns on the first one that reports a call.
  for (int V_I = 0, V_Loopend2 = ((C_Statement) hard_link.Obj).F_Block_.Count; V_I < V_Loopend2; V_I++)
  {
   V_St = ((C_Statement) hard_link.Obj).F_Block_[V_I].Obj.Assign_hard(V_St);
   V_Res = ((C_Statement) V_St.Obj).M_Has_function_calls();
   if (V_Res)
   {
    return V_Res;
   }
  }
 return V_Res;
 }
 catch(TooDeepRecursionException E)
 {
  AL4_system.Any_exception(E);
  if (AL4_system.Recursion_counter > 1) throw;
  return false;
 }
 finally
 {
  AL4_system.Recursion_counter--;
  V_St.Ref_dec_hard();
 };
}
/// <summary>
/// Prints the statement's number and kind, then the CASE condition if there is one, and waits for a
/// line of input.
/// </summary>
public virtual  void M_Test_output()
{
  if ((CNT_M_Test_output = CNT_M_Test_output + 1) == 0) { }
 string V_S = "";
  // Characters 13 and 10 end the line with a carriage return and line feed.
  System.Console.Write((((("------------------- " + AL4_system.Str(F_Total_stmt)) + " Work == ") + Names_E_work[F_Work]) + ((char) 13)) + ((char) 10));
 V_S = "";
 // The condition is printed only when the statement is a C_Case and its F_Condition is not NONE.
 if (!(AL4_system.Is_none((AL4_system.As_obj(hard_link, C_Case.NoneObj_C_Case.hard_link))) || AL4_system.Is_none(((C_Case) (AL4_system.As_obj(hard_link, C_Case.NoneObj_C_Case.hard_link).Obj)).F_Condition)))
 {
  ((C_Expr) (((C_Case) (AL4_system.As_obj(hard_link, C_Case.NoneObj_C_Case.hard_link).Obj)).F_Condition.Obj)).M_Test_output("  ");
 }
 V_S = System.Console.ReadLine();
}

 public static FixAStr DATA = (new FixAStr(
new string[]{"*/","",
""}));

 public C_Statement() {
 }

}


/// <summary>
/// A statement with a destination and a source expression; C_Statement.M_Has_function_calls reads
/// it this way for the assigning kinds and for OUTPUT, INPUT and PUSH.
/// </summary>
public class C_Assign : C_Statement
{
  new public static Noneclass_C_Assign NoneObj_C_Assign;
  new public static Noneclass_C_Assign DummyObj_C_Assign;
 /// <summary>
 /// Both expressions start as the NONE expression.
 /// </summary>
 public  Ref_obj F_Dest;
 public  Ref_obj F_Source;
 public  bool F_Ignore;
 public  bool F_Reused;
 public  bool F_Is_decl;
 public  Ref_obj F_Back_;
 public  bool F_Intersect;
  public new C_Assign Write { get { return (C_Assign) (object) write; } set { write = value; } }
 new public  static Ref_obj New()
 {
  C_Assign res = new C_Assign();
  res.hard_link = new Ref_obj(res, 2);
  res.weak_link = new Ref_obj(res, 1);
  res.Write = res;
  // Sets the inherited C_Statement defaults as well as its own, and sets F_Work to ASSIGN.
  res.F_Function_ = C_Fun.NoneObj_C_Fun.hard_link;  res.F_Level = 0;  res.F_Work = C_Statement.E_work.ASSIGN;  res.F_Block_ = new DynAObj(C_Statement.NoneObj_C_Statement.hard_link);  res.F_Line = 0;  res.F_Index_in_fun = 0;  res.F_Inline_index = "";  res.F_Total_stmt = 0;  res.F_Native_f = 0;  res.F_Dest = C_Expr.NoneObj_C_Expr.hard_link;  res.F_Source = C_Expr.NoneObj_C_Expr.hard_link;  res.F_Ignore = false;  res.F_Reused = false;  res.F_Is_decl = false;  res.F_Back_ = C_Statement.NoneObj_C_Statement.hard_link;  res.F_Intersect = false;  res.F_Work = C_Statement.E_work.ASSIGN; 
 return res.hard_link;
 }

 new public  static Ref_obj New_owned(Ref_obj owner)
 {
 Ref_obj res = New();
 res.Obj.Owned_by(owner);
 return res;
 }

 new public static void init_class_C_Assign( )
 {
  NoneObj_C_Assign = (Noneclass_C_Assign) Noneclass_C_Assign.New().Obj;
  DummyObj_C_Assign = (Noneclass_C_Assign) Noneclass_C_Assign.New().Obj;
  NoneObj_C_Assign.write = DummyObj_C_Assign;
 }

 /// <summary>
 /// Points to the base class's NONE object, one level up in the type tree.
 /// </summary>
 public override AL4_object NONE_base_obj()
 {
  return C_Statement.NoneObj_C_Statement;
 }


 public override Ref_obj NONE_obj_instance()
 {
  return NoneObj_C_Assign.hard_link;
 }


 new public static FixAStr DATA = (new FixAStr(
new string[]{"*/","","",
""}));


 public C_Assign() {
 }

}

/// <summary>
/// NONE and dummy type for C_Assign; New sets only F_Work, and Init_none fills the rest once all
/// NONE objects exist.
/// </summary>
public class Noneclass_C_Assign : C_Assign
{
 public override void Erase()
 {
 }
 new public  static Ref_obj New()
 {
  Noneclass_C_Assign res = new Noneclass_C_Assign();
  res.hard_link = new Ref_obj(res, 2);
  res.weak_link = new Ref_obj(res, 1);
  res.Write = res;
  res.F_Work = C_Statement.E_work.ASSIGN;
 return res.hard_link;
 }
 /// <summary>
 /// Sets the fields to other classes' NONE objects, so it must run after every init_class call, as
 /// Main does.
 /// </summary>
 public new void Init_none()
 {
  Noneclass_C_Assign V_Obj = this;
  V_Obj.Is_NONE_object = true;
  V_Obj.F_Function_ = C_Fun.NoneObj_C_Fun.hard_link;  V_Obj.F_Level = 0;  V_Obj.F_Work = C_Statement.E_work.ASSIGN;  V_Obj.F_Block_ = new DynAObj(C_Statement.NoneObj_C_Statement.hard_link);  V_Obj.F_Line = 0;  V_Obj.F_Index_in_fun = 0;  V_Obj.F_Inline_index = "";  V_Obj.F_Total_stmt = 0;  V_Obj.F_Native_f = 0;  V_Obj.F_Dest = C_Expr.NoneObj_C_Expr.hard_link;  V_Obj.F_Source = C_Expr.NoneObj_C_Expr.hard_link;  V_Obj.F_Back_ = C_Statement.NoneObj_C_Statement.hard_link; 
 }
}


/// <summary>
/// Writes a file's bytes as a C# array declaration into a line list.
/// </summary>
public class C_Bytes_array : AL4_object
{
 public  static Noneclass_C_Bytes_array NoneObj_C_Bytes_array;
 public  static Noneclass_C_Bytes_array DummyObj_C_Bytes_array;
 public  static FixAStr DATA = (new FixAStr(
new string[]{"*/",
""}));
 private static int CNT_M_File_as_bytes_array;
  public new C_Bytes_array Write { get { return (C_Bytes_array) (object) write; } set { write = value; } }
 public  static Ref_obj New()
 {
  C_Bytes_array res = new C_Bytes_array();
  res.hard_link = new Ref_obj(res, 2);
  res.weak_link = new Ref_obj(res, 1);
  res.Write = res;
 return res.hard_link;
 }

 public  static Ref_obj New_owned(Ref_obj owner)
 {
 Ref_obj res = New();
 res.Obj.Owned_by(owner);
 return res;
 }

 public static void init_class_C_Bytes_array( )
 {
  NoneObj_C_Bytes_array = (Noneclass_C_Bytes_array) Noneclass_C_Bytes_array.New().Obj;
  DummyObj_C_Bytes_array = (Noneclass_C_Bytes_array) Noneclass_C_Bytes_array.New().Obj;
  NoneObj_C_Bytes_array.write = DummyObj_C_Bytes_array;
 }

 public override AL4_object NONE_base_obj()
 {
  return null;
 }


 public override Ref_obj NONE_obj_instance()
 {
  return NoneObj_C_Bytes_array.hard_link;
 }


/// <summary>
/// Adds to X_Ou the C# field App_icon holding the bytes of the file X_Path, 32 to a line. A missing
/// file (the caller has reported it) gives an empty array.
/// </summary>
public static  void M_File_as_bytes_array(DynAStr X_Ou, string X_Path)
{
  if ((CNT_M_File_as_bytes_array = CNT_M_File_as_bytes_array + 1) == 0) { }
  // Reads the whole file at once through the OS form of the path.
  byte[] bytes = C_File_path.M_Exists(X_Path) ? System.IO.File.ReadAllBytes(C_File_path.M_OS_path(X_Path)) : new byte[0];
  X_Ou.Add("public static byte[] App_icon = new byte[] {");
  // Each line holds up to 32 bytes in decimal, each followed by a comma. For 70 bytes the lines
  // hold 32, 32 and 6 values, and the trailing comma is accepted in a C# array initializer.
  for (int i = 0; i < bytes.Length; i += 32)
    X_Ou.Add(string.Join(",", new System.ArraySegment<byte>(bytes, i, System.Math.Min(32, bytes.Length - i))) + ",");
  X_Ou.Add("};");
}

 public C_Bytes_array() {
 }

}

public class Noneclass_C_Bytes_array : C_Bytes_array
{
 public override void Erase()
 {
 }
 public new  static Ref_obj New()
 {
  Noneclass_C_Bytes_array res = new Noneclass_C_Bytes_array();
  res.hard_link = new Ref_obj(res, 2);
  res.weak_link = new Ref_obj(res, 1);
  res.Write = res;
 return res.hard_link;
 }
 public void Init_none()
 {
  Noneclass_C_Bytes_array V_Obj = this;
  V_Obj.Is_NONE_object = true;

 }
}


/// <summary>
/// Folds names into 32-bit and 12-bit hash values and grows integer arrays that are filled with
/// zeros.
/// </summary>
public class C_Calc_hash : AL4_object
{
 public  static Noneclass_C_Calc_hash NoneObj_C_Calc_hash;
 public  static Noneclass_C_Calc_hash DummyObj_C_Calc_hash;
 public  static FixAStr DATA = (new FixAStr(
new string[]{"*/",
""}));
 private static int CNT_M_Calc_hash32;
 private static int CNT_M_Calc_hash12;
 private static int CNT_M_Allocate_capacity;
  public new C_Calc_hash Write { get { return (C_Calc_hash) (object) write; } set { write = value; } }
 public  static Ref_obj New()
 {
  C_Calc_hash res = new C_Calc_hash();
  res.hard_link = new Ref_obj(res, 2);
  res.weak_link = new Ref_obj(res, 1);
  res.Write = res;
 return res.hard_link;
 }

 public  static Ref_obj New_owned(Ref_obj owner)
 {
 Ref_obj res = New();
 res.Obj.Owned_by(owner);
 return res;
 }

 public static void init_class_C_Calc_hash( )
 {
  NoneObj_C_Calc_hash = (Noneclass_C_Calc_hash) Noneclass_C_Calc_hash.New().Obj;
  DummyObj_C_Calc_hash = (Noneclass_C_Calc_hash) Noneclass_C_Calc_hash.New().Obj;
  NoneObj_C_Calc_hash.write = DummyObj_C_Calc_hash;
 }

 public override AL4_object NONE_base_obj()
 {
  return null;
 }


 public override Ref_obj NONE_obj_instance()
 {
  return NoneObj_C_Calc_hash.hard_link;
 }


/// <summary>
/// For "ab" the hash is 97, then 97 * 31 + 98 = 3105; an empty name gives 0.
/// </summary>
public static  int M_Calc_hash32(string X_Name)
{
  if ((CNT_M_Calc_hash32 = CNT_M_Calc_hash32 + 1) == 0) { }
 int V_Hash = 0;
 // Each character is folded in as V_Hash * 31 + code, wrapping around at 32 bits.
 for (int V_I = 0; V_I < X_Name.Length; V_I++) V_Hash = unchecked(V_Hash * 31 + X_Name[V_I]);
 return V_Hash;
}
/// <summary>
/// The mask keeps the result in range even for negative 32-bit hashes; "ab" gives 3105 &amp; 4095 =
/// 3105.
/// </summary>
public static  int M_Calc_hash12(string X_Name)
{
  if ((CNT_M_Calc_hash12 = CNT_M_Calc_hash12 + 1) == 0) { }
 int V_Hash = 0;
 // The low 12 bits of the 32-bit hash, so 0 to 4095.
 V_Hash = M_Calc_hash32(X_Name) & 4095;
 return V_Hash;
}
/// <summary>
/// Adds zeros to X_A until index X_New_cap exists; shorter arrays are never shrunk.
/// </summary>
public static  void M_Allocate_capacity(DynAInt X_A, int X_New_cap)
{
  if ((CNT_M_Allocate_capacity = CNT_M_Allocate_capacity + 1) == 0) { }
 int V_I = 0;
 try
 {
 // Returns with no change when Count is already X_New_cap or more.
 if (!(X_A.Count < X_New_cap))
  return;

 int V_Loopend = 0;
 // The loop runs from Count up to X_New_cap inclusive: with Count 3 and X_New_cap 5 it adds three
 // zeros, leaving Count at 6.
 for (V_I = X_A.Count, V_Loopend = X_New_cap; V_I <= V_Loopend; V_I++)
 {
  X_A.Add(0);
 }
 }
 catch(OutOfMemoryException E)
 {
  AL4_system.Any_exception(E);
  if (AL4_system.Recursion_counter > 1) throw;
  return;
 }
 finally
 {
 };
}

 public C_Calc_hash() {
 }

}

/// <summary>
/// NONE and dummy type for C_Calc_hash, flagged by Init_none and left intact by its empty Erase.
/// </summary>
public class Noneclass_C_Calc_hash : C_Calc_hash
{
 public override void Erase()
 {
 }
 public new  static Ref_obj New()
 {
  Noneclass_C_Calc_hash res = new Noneclass_C_Calc_hash();
  res.hard_link = new Ref_obj(res, 2);
  res.weak_link = new Ref_obj(res, 1);
  res.Write = res;
 return res.hard_link;
 }
 public void Init_none()
 {
  Noneclass_C_Calc_hash V_Obj = this;
  V_Obj.Is_NONE_object = true;

 }
}


}
