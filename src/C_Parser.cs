/*
 * Turns operator text into numeric sign codes, folds flat operand and sign lists into binary
 * expression nodes by precedence set, and type-checks each node as it is built. M_Do_priorities
 * calls M_priority once per set until nothing more folds. M_priority links two neighbouring
 * operands into a BINARY node and has M_check_operation set its result type, inserting INT2REAL
 * wrappers or redirecting to an operator function. For comparisons it may then hand the node to
 * M_optimize_comparing_substring, which swaps substring operands for system-function calls
 * compared against a constant node. All of these read the compiler held in F_Compiler_ for system
 * types, the current function, system functions and constants; hard references held in locals are
 * dropped in finally blocks, while each new node gets an owner so the weak links stored to it stay
 * valid. M_Test_parser assembles a parser with a compiler, a class type and a dummy current
 * function, so these methods have that state to read.
 */
using AL4;
using System;

namespace AL4_project
{
	/// <summary>
	/// Inherits from C_Text_parser the text-reading and error helpers used below (M_Skip_sp,
	/// M_Next_char, M_Symbol, M_Skip_char, M_Err, M_Next20) and the F_Pos position.
	/// </summary>
	public class C_Parser : C_Text_parser
	{
public C_Parser() {}
/// <summary>
/// Class-wide placeholder objects set by init_class_C_Parser. Because the none object's write
/// target is the dummy, a field store made through .write on the none object lands on the dummy
/// instead.
/// </summary>
public static Noneclass_C_Parser NoneObj_C_Parser;
public static Noneclass_C_Parser DummyObj_C_Parser;
/// <summary>
/// New sets this to the none type; M_Test_parser points it weakly at the class type it builds.
/// </summary>
public Ref_obj F_Class_;
public string F_Syntax_name = "";
/// <summary>
/// Option flags, all false after New; among them only F_Ignore_errors is read by the methods of
/// this class.
/// </summary>
public bool F_Case_insensitive;
public bool F_Allow_omit_array_brackets;
public bool F_Allow_assign_to_fields;
public bool F_Ignore_function_result;
public bool F_Not_restrict_nesting;
public bool F_Remove_ending;
public bool F_Clone_by_default;
/// <summary>
/// When true, M_check_operation returns before checking or typing the node, and M_priority does not
/// report non-string concatenation operands.
/// </summary>
public bool F_Ignore_errors;
public static FixAStr DATA = new FixAStr(new string[] {"*/","","",""});
			
/// <summary>
/// Typed access to the write target: New sets it to the object itself, while on the none object it
/// is the dummy.
/// </summary>
public C_Parser Write { get { return (C_Parser) write; } set { write = value; } }

/// <summary>
/// Builds a parser whose hard and weak links both refer to itself and makes it its own write
/// target. It resets the inherited text-parser state (path, source, line and position, counters,
/// error tallies) and its own fields, and the caller receives the hard link. F_Compiler_ starts as
/// the generic none object, not a compiler.
/// </summary>
public static Ref_obj New() {var var_obj = new C_Parser(); var_obj.hard_link = new Ref_obj(var_obj, 2); var_obj.weak_link = new Ref_obj(var_obj, 1); var_obj.Write = var_obj; var_obj.F_Full_path = ""; var_obj.F_Source = new DynAStr(); var_obj.F_Line = 0; var_obj.F_Pos = 0; var_obj.F_Recognizing_param = 0; var_obj.F_Line_numbers = new DynAInt(); var_obj.F_Translated = false; var_obj.F_Language_keyw = ""; var_obj.F_Dummy_word = "DUMMY"; var_obj.F_Temp_word = "TEMP"; var_obj.F_Compiler_ = AL4_object.None_obj; var_obj.F_last_last_line = -1; var_obj.F_last_last_length = 0; var_obj.F_Ending_incl = false; var_obj.F_Warning_80 = false; var_obj.F_Errors_count = 0; var_obj.F_Warnings_count = 0; var_obj.F_table_is_letter = new DynABool(); var_obj.F_Class_ = C_Type.NoneObj_C_Type.hard_link; var_obj.F_Syntax_name = ""; var_obj.F_Case_insensitive = false; var_obj.F_Allow_omit_array_brackets = false; var_obj.F_Allow_assign_to_fields = false; var_obj.F_Ignore_function_result = false; var_obj.F_Not_restrict_nesting = false; var_obj.F_Remove_ending = false; var_obj.F_Clone_by_default = false; var_obj.F_Ignore_errors = false; return var_obj.hard_link; }
/// <summary>
/// Same as New, then registers owner as the new parser's owner.
/// </summary>
public static Ref_obj New_owned( Ref_obj owner ) {var var_obj = New(); var_obj.Obj.Owned_by(owner); return var_obj;}
/// <summary>
/// Must run before NoneObj_C_Parser is read, for example by NONE_obj_instance or M_Test_parser,
/// which would otherwise dereference a null static.
/// </summary>
public static void init_class_C_Parser() { NoneObj_C_Parser = (Noneclass_C_Parser) Noneclass_C_Parser.New().Obj; DummyObj_C_Parser = (Noneclass_C_Parser) Noneclass_C_Parser.New().Obj; NoneObj_C_Parser.write = DummyObj_C_Parser;}
/// <summary>
/// Supplies the none objects used as defaults: the base class's one here, this class's one in
/// NONE_obj_instance.
/// </summary>
public override AL4_object NONE_base_obj() {return C_Text_parser.NoneObj_C_Text_parser;}
public override Ref_obj NONE_obj_instance() {return NoneObj_C_Parser.hard_link;}
/// <summary>
/// Each method bumps a static call counter like this on entry; the attached == 0 test has an empty
/// body, so it changes nothing.
/// </summary>
static int CNT_M_Convert_from_pascal;
public virtual void M_Convert_from_pascal(){
if( (CNT_M_Convert_from_pascal = CNT_M_Convert_from_pascal+1) == 0){};}
static int CNT_M_Compiler;
/// <summary>
/// Returns F_Compiler_ viewed as a compiler through As_obj, which is also given the compiler none
/// object. Result starts as that none object and is replaced by hard assignment.
/// </summary>
public virtual Ref_obj M_Compiler(){
if( (CNT_M_Compiler = CNT_M_Compiler+1) == 0){};
Ref_obj Result = C_Compiler.NoneObj_C_Compiler.hard_link;
try
{
   Result = AL4_system.As_obj(F_Compiler_, C_Compiler.NoneObj_C_Compiler.hard_link).Obj.Assign_hard(Result);
   return Result;
}finally{}}
static int CNT_M_Binary_op;
/// <summary>
/// Peeks the next non-space character and maps it to a sign code: + 0, - 1, * 2, / 3, % 4, &amp; 5,
/// | 6, ^ 7, &amp;&amp; 8, || 9, == 10, &lt; 11, &gt; 12, != 13, &lt;= 14, &gt;= 15, IN 16, !IN 17.
/// Result 20 means no operator starts here, and then nothing is consumed.
/// </summary>
public virtual int M_Binary_op(){
if( (CNT_M_Binary_op = CNT_M_Binary_op+1) == 0){};
int Result = 0;
bool Err = false;
M_Skip_sp();
Err = false;
Result = 20;
int _126_temp__4 = -1;
string _124_temp__3 = M_Next_char();
// Appending '\0' keeps index 0 valid even when M_Next_char returns an empty string; '\0' matches
// no case, so the index stays -1 and Result stays 20. Each case also re-checks that the whole
// string is that one character.
switch( (int)(_124_temp__3 + '\0')[0] )
{
 case (int)('&'):
  if( _124_temp__3 == "&") _126_temp__4 = 0; 
 break;
 case (int)('|'):
  if( _124_temp__3 == "|") _126_temp__4 = 1; 
 break;
 case (int)('+'):
  if( _124_temp__3 == "+") _126_temp__4 = 2; 
 break;
 case (int)('-'):
  if( _124_temp__3 == "-") _126_temp__4 = 3; 
 break;
 case (int)('*'):
  if( _124_temp__3 == "*") _126_temp__4 = 4; 
 break;
 case (int)('/'):
  if( _124_temp__3 == "/") _126_temp__4 = 5; 
 break;
 case (int)('%'):
  if( _124_temp__3 == "%") _126_temp__4 = 6; 
 break;
 case (int)('^'):
  if( _124_temp__3 == "^") _126_temp__4 = 7; 
 break;
 case (int)('!'):
  if( _124_temp__3 == "!") _126_temp__4 = 8; 
 break;
 case (int)('='):
  if( _124_temp__3 == "=") _126_temp__4 = 9; 
 break;
 case (int)('<'):
  if( _124_temp__3 == "<") _126_temp__4 = 10; 
 break;
 case (int)('>'):
  if( _124_temp__3 == ">") _126_temp__4 = 11; 
 break;
 case (int)('I'):
  if( _124_temp__3 == "I") _126_temp__4 = 12; 
 break;
 
}
// Two-character operators are tried first with M_Symbol, and a match returns at once, before the
// single M_Skip_char at the end. Otherwise the one-character code is kept and that character is
// skipped below.
switch( _126_temp__4 )
{
 case 0:
  if( M_Symbol("&&")) {Result = 8; return Result;}
  Result = 5;
 break;
 case 1:
  if( M_Symbol("||")) {Result = 9; return Result;}
  Result = 6;
 break;
 case 2:
  Result = 0;
 break;
 case 3:
  Result = 1;
 break;
 case 4:
  Result = 2;
 break;
 case 5:
  Result = 3;
 break;
 case 6:
  Result = 4;
 break;
 case 7:
  Result = 7;
 break;
 case 8:
  if( M_Symbol("!=")) {Result = 13; return Result;}
  if( M_Symbol("!IN")) {Result = 17; return Result;}
  // A lone '!' is not an operator: the code is still 13, but Err makes the error below fire, and
  // the character is skipped so reading moves on.
  Result = 13; Err = true;
 break;
 case 9:
  // A single '=' is handled the same way, as code 10 with an error, since only '==' is accepted
  // for equality.
  Result = 10;
  if( M_Symbol("==")) {return Result;}
  Err = true;
 break;
 case 10:
  if( M_Symbol("<=")) {Result = 14; return Result;}
  Result = 11;
 break;
 case 11:
  if( M_Symbol(">=")) {Result = 15; return Result;}
  Result = 12;
 break;
 case 12:
  // Without a match Result stays 20, so an 'I' that does not begin IN is left unread.
  if( M_Symbol("IN")) {Result = 16; return Result;}
 break;
 
}
if( Err){M_Err("Unknown operation: " + M_Next20());}
// Consumes the one operator character that was only peeked; nothing is skipped when no operator
// was recognised.
if( Result != 20) { M_Skip_char();}
return Result;}
static int CNT_M_check_operation;
/// <summary>
/// Checks the operand kinds and array flags of binary node X_E against its sign, sets X_E's result
/// type, and reports an inapplicable operation at the first operand's position when the pair does
/// not fit. Kinds are compared as raw numbers: 1 is the kind INT2REAL converts from, 2 the kind it
/// converts to, 3 the string kind and 0 the kind that &amp;&amp; and || require.
/// </summary>
public virtual void M_check_operation(Ref_obj X_E){
if( (CNT_M_check_operation = CNT_M_check_operation+1) == 0){};
int _163_t1 = 0;
int _163_t2 = 0;
bool _163_arr1 = false;
bool _163_arr2 = false;
Ref_obj _163_add_op = C_Expr.NoneObj_C_Expr.hard_link;
bool _163_ok = false;
Ref_obj _163_fun1 = C_Fun.NoneObj_C_Fun.hard_link;
Ref_obj _163_type1 = C_Type.NoneObj_C_Type.hard_link;
Ref_obj _163_type2 = C_Type.NoneObj_C_Type.hard_link;
string _163_t_name1 = "";
string _163_t_name2 = "";
Ref_obj _163_base_1 = C_Type.NoneObj_C_Type.hard_link;
Ref_obj _163_base_2 = C_Type.NoneObj_C_Type.hard_link;
string _163_err_mes = "";
try
{
   // Returns before any typing, so with errors ignored X_E's F_Type_obj_ keeps whatever it already
   // held.
   if( F_Ignore_errors){ return;}
   _163_t1 = ((C_Type)(((C_Expr)(((C_Expr)(X_E.Obj)).F_Arg1_.Obj)).M_Type_expr().Obj)).F_Kind;
   _163_t2 = ((C_Type)(((C_Expr)(((C_Expr)(X_E.Obj)).F_Arg2_.Obj)).M_Type_expr().Obj)).F_Kind;
   _163_arr1 = ((C_Expr)(((C_Expr)(X_E.Obj)).F_Arg1_.Obj)).M_Is_array();
   _163_arr2 = ((C_Expr)(((C_Expr)(X_E.Obj)).F_Arg2_.Obj)).M_Is_array();
   // For the arithmetic signs 0-3 and the six comparisons, an int/real mix is unified first. The
   // kind-1 operand is wrapped in an INT2REAL node typed F_TYPE_REAL and its local kind becomes 2.
   // E.g. kinds (1, 2) under '+' become (2, 2), with Arg1 replaced by the wrapper.
   if( new FixAInt(new int[] {0,1,2,3,11,14,12,15,10,13}).Contains(((C_Expr)(X_E.Obj)).F_Sign))
   { 

    if( _163_t1 == 1 && _163_t2 == 2)
    { 

     _163_add_op = C_Expr.New().Obj.Assign_hard(_163_add_op);
     // X_E links the wrapper only weakly, so X_E's ownership is what keeps it alive once the hard
     // local is released in finally.
     _163_add_op.Obj.Owned_by(X_E);
     ((C_Expr)(_163_add_op.Obj.write)).F_Arg1_ = ((C_Expr)(X_E.Obj)).F_Arg1_.Obj.Assign_weak(((C_Expr)(_163_add_op.Obj.write)).F_Arg1_);
     ((C_Expr)(_163_add_op.Obj.write)).F_Operation = C_Expr.E_operation.INT2REAL;
     ((C_Expr)(_163_add_op.Obj.write)).F_Type_obj_ = ((C_Compiler)(AL4_system.As_obj(F_Compiler_, C_Compiler.NoneObj_C_Compiler.hard_link).Obj)).F_TYPE_REAL.Obj.Assign_weak(((C_Expr)(_163_add_op.Obj.write)).F_Type_obj_);
     ((C_Expr)(X_E.Obj.write)).F_Arg1_ = _163_add_op.Obj.Assign_weak(((C_Expr)(X_E.Obj.write)).F_Arg1_);
     _163_t1 = 2;
    }
    else
    {
       if( _163_t1 == 2 && _163_t2 == 1)
    { 

     _163_add_op = C_Expr.New().Obj.Assign_hard(_163_add_op);
     _163_add_op.Obj.Owned_by(X_E);
     ((C_Expr)(_163_add_op.Obj.write)).F_Arg1_ = ((C_Expr)(X_E.Obj)).F_Arg2_.Obj.Assign_weak(((C_Expr)(_163_add_op.Obj.write)).F_Arg1_);
     ((C_Expr)(_163_add_op.Obj.write)).F_Operation = C_Expr.E_operation.INT2REAL;
     ((C_Expr)(_163_add_op.Obj.write)).F_Type_obj_ = ((C_Compiler)(AL4_system.As_obj(F_Compiler_, C_Compiler.NoneObj_C_Compiler.hard_link).Obj)).F_TYPE_REAL.Obj.Assign_weak(((C_Expr)(_163_add_op.Obj.write)).F_Type_obj_);
     ((C_Expr)(X_E.Obj.write)).F_Arg2_ = _163_add_op.Obj.Assign_weak(((C_Expr)(X_E.Obj.write)).F_Arg2_);
     _163_t2 = 2;
    }
    }
   }

   // A sign that matches no case leaves ok false and is reported as inapplicable below.
   switch( ((C_Expr)(X_E.Obj)).F_Sign)
   { 
    case 0: case 1: case 2: case 3: // * / + -
     _163_ok = _163_arr1 == false && _163_arr2 == false;
     // If either kind is 5 or 7, the current function's operator search looks for a user operator
     // matching this sign and argument pair. When one is found, X_E becomes a FUN call with both
     // arguments as Items, typed by that function's result variable; the function's reference and
     // usage counts rise, and the call is recorded on the current function.
     if( new FixAInt(new int[] {5,7}).Contains(_163_t1) ||
      new FixAInt(new int[] {5,7}).Contains(_163_t2))
     { 
      _163_fun1 = ((C_Fun)(((C_Compiler)(AL4_system.As_obj(F_Compiler_, C_Compiler.NoneObj_C_Compiler.hard_link).Obj)).F_Current_fun.Obj)).M_Search_operator(((C_Expr)(X_E.Obj)).F_Sign, ((C_Expr)(X_E.Obj)).F_Arg1_, ((C_Expr)(X_E.Obj)).F_Arg2_).Obj.Assign_hard(_163_fun1);
      _163_ok = AL4_system.Is_none(_163_fun1) == false;
      if( _163_ok)
      { 

       ((C_Fun)(_163_fun1.Obj.write)).F_Count_ref = ((C_Fun)(_163_fun1.Obj)).F_Count_ref+1;
       ((C_Fun)(_163_fun1.Obj.write)).F_Usage_count = ((C_Fun)(_163_fun1.Obj)).F_Usage_count+1;
       ((C_Fun)(((C_Compiler)(AL4_system.As_obj(F_Compiler_, C_Compiler.NoneObj_C_Compiler.hard_link).Obj)).F_Current_fun.Obj)).M_Calls_fun(_163_fun1);
   
       ((C_Expr)(X_E.Obj.write)).F_Operation = C_Expr.E_operation.FUN;
       ((C_Expr)(X_E.Obj.write)).F_Fun_ = _163_fun1.Obj.Assign_weak(((C_Expr)(X_E.Obj.write)).F_Fun_);
       ((C_Expr)(X_E.Obj.write)).F_Items_.Add_obj_weak(((C_Expr)(X_E.Obj)).F_Arg1_);
       ((C_Expr)(X_E.Obj.write)).F_Items_.Add_obj_weak(((C_Expr)(X_E.Obj)).F_Arg2_);
       ((C_Expr)(X_E.Obj.write)).F_Type_obj_ = ((C_Var)(((C_Fun)(_163_fun1.Obj)).F_Result.Obj)).F_Type_.Obj.Assign_weak(((C_Expr)(X_E.Obj.write)).F_Type_obj_);
      }
     }
     else
     { 
      // Plain arithmetic needs both kinds in {6, 1, 2}. The type comes from Arg1 unless that is
      // INT, in which case it comes from Arg2. So kinds (1, 6) give Arg2's type and (6, 1) give
      // Arg1's, while (1, 2), after the INT2REAL step, gives REAL.
      _163_ok = _163_ok && new FixAInt(new int[] {6,1,2}).Contains(_163_t1);
      _163_ok = _163_ok && new FixAInt(new int[] {6,1,2}).Contains(_163_t2);
      ((C_Expr)(X_E.Obj.write)).F_Type_obj_ = ((C_Expr)(((C_Expr)(X_E.Obj)).F_Arg1_.Obj)).M_Type_expr().Obj.Assign_weak(((C_Expr)(X_E.Obj.write)).F_Type_obj_);
      if( ((C_Type)(((C_Expr)(X_E.Obj)).F_Type_obj_.Obj)).F_Kind == C_Type.E_kind_type.INT)
      { 
       ((C_Expr)(X_E.Obj.write)).F_Type_obj_ = ((C_Expr)(((C_Expr)(X_E.Obj)).F_Arg2_.Obj)).M_Type_expr().Obj.Assign_weak(((C_Expr)(X_E.Obj.write)).F_Type_obj_);
      }
     }
    break;
    
    case 4: case 5: case 6: case 7: // % and or xor
     // %, &, | and ^ accept only kinds 1 and 6, without arrays, and the node is typed INT whatever
     // the outcome.
     _163_ok = new FixAInt(new int[] {1,6}).Contains(_163_t1) && new FixAInt(new int[] {1,6}).Contains(_163_t2) &&
      _163_arr1 == false && _163_arr2 == false;
     ((C_Expr)(X_E.Obj.write)).F_Type_obj_ = ((C_Compiler)(AL4_system.As_obj(F_Compiler_, C_Compiler.NoneObj_C_Compiler.hard_link).Obj)).F_TYPE_INT.Obj.Assign_weak(((C_Expr)(X_E.Obj.write)).F_Type_obj_);
    break;
    
    case 11: case 12: case 14: case 15: // > >= < <=
     // Ordering comparisons accept two kinds from {6, 1, 2} or two strings, never arrays; the node
     // is typed BOOL either way.
     _163_ok = new FixAInt(new int[] {6,1,2}).Contains(_163_t1) && new FixAInt(new int[] {6,1,2}).Contains(_163_t2) ||
      _163_t1 == _163_t2 && _163_t1 == 3;
     _163_ok = _163_ok && _163_arr1 == false && _163_arr2 == false;
     ((C_Expr)(X_E.Obj.write)).F_Type_obj_ = ((C_Compiler)(AL4_system.As_obj(F_Compiler_, C_Compiler.NoneObj_C_Compiler.hard_link).Obj)).F_TYPE_BOOL.Obj.Assign_weak(((C_Expr)(X_E.Obj.write)).F_Type_obj_);
    break;
    
    case 10: case 13: // = <>
     // Equality accepts kinds 6 and 1 in any mix, or any two equal kinds.
     _163_ok = new FixAInt(new int[] {6,1}).Contains(_163_t1) && new FixAInt(new int[] {6,1}).Contains(_163_t2) ||
      _163_t1 == _163_t2;
     // A further exception allows a kind 5 or 7 value to be compared with a CONST node of kind 5
     // whose variable's constant value is the text NONE. Such an ok is still subject to the array
     // and kind-2 tests that follow.
     if( _163_ok == false && new FixAInt(new int[] {5,7}).Contains(_163_t1) &&
      _163_t2 == 5 && 
      ((C_Expr)(((C_Expr)(X_E.Obj)).F_Arg2_.Obj)).F_Operation == C_Expr.E_operation.CONST && // only for NONE 
      ((C_Var)(((C_Expr)(((C_Expr)(X_E.Obj)).F_Arg2_.Obj)).F_Var_arg.Obj)).F_Constant_value.Equals("NONE")) 
     { 
      _163_ok = true; // NIL/NONE
     }
     _163_ok = _163_ok && _163_arr1 == false && _163_arr2 == false; // no array yet
     // Arrays and kind 2 are rejected even when the kinds matched above, so == and != on two
     // kind-2 values fail.
     _163_ok = _163_ok && _163_t1 != 2 && _163_t2 != 2;
     // For kind 4, both operand types must agree on their first two names and share the same base
     // reference. This reads F_Names[1], so such types need at least two names.
     if( _163_t1 == 4)
     { 
      _163_type1 = ((C_Expr)(((C_Expr)(X_E.Obj)).F_Arg1_.Obj)).M_Type_expr().Obj.Assign_hard(_163_type1);
      _163_type2 = ((C_Expr)(((C_Expr)(X_E.Obj)).F_Arg2_.Obj)).M_Type_expr().Obj.Assign_hard(_163_type2);
      _163_ok = _163_ok && ((C_Type)(_163_type1.Obj)).F_Names[0].Equals(((C_Type)(_163_type2.Obj)).F_Names[0]);
      _163_ok = _163_ok && ((C_Type)(_163_type1.Obj)).F_Names[1].Equals(((C_Type)(_163_type2.Obj)).F_Names[1]);
      _163_ok = _163_ok && ((C_Type)(_163_type1.Obj)).F_Base_ == ((C_Type)(_163_type2.Obj)).F_Base_;
     }
     ((C_Expr)(X_E.Obj.write)).F_Type_obj_ = ((C_Compiler)(AL4_system.As_obj(F_Compiler_, C_Compiler.NoneObj_C_Compiler.hard_link).Obj)).F_TYPE_BOOL.Obj.Assign_weak(((C_Expr)(X_E.Obj.write)).F_Type_obj_);
    break;
    
    case 16: case 17:
     // IN and !IN allow a string in a string, a non-array in an array of the same kind other than
     // 2, or a kind-6 value in an array of kind 6 or 1.
     _163_ok = _163_t1 == 3 && _163_t1 == _163_t2 && _163_arr1 == false && _163_arr2 == false; // string IN string
     _163_ok = _163_ok || _163_arr1 == false && _163_arr2 != false && _163_t1 == _163_t2 && _163_t1 != 2; // non-array IN array
     _163_ok = _163_ok || (_163_t1 == 6 && new FixAInt(new int[] {6,1}).Contains(_163_t2) && _163_arr1 == false && _163_arr2 != false);
     // A string tested against a one-item array literal gets its own message, independent of ok.
     if( _163_t1 == 3 && _163_arr2 != false && ((C_Expr)(((C_Expr)(X_E.Obj)).F_Arg2_.Obj)).F_Operation == C_Expr.E_operation.ARRAY && // String IN [x]
      ((C_Expr)(((C_Expr)(X_E.Obj)).F_Arg2_.Obj)).F_Items_.Count == 1 ) M_Err("Don't use IN/!IN to check a string for a certain value, use ==/!= in such case");
     // For kind 4, the last names of both types and their base references must match as well.
     if( _163_t1 == 4 )
     { 
      _163_t_name1 = ((C_Type)(((C_Expr)(((C_Expr)(X_E.Obj)).F_Arg1_.Obj)).M_Type_expr().Obj)).F_Names[((C_Type)(((C_Expr)(((C_Expr)(X_E.Obj)).F_Arg1_.Obj)).M_Type_expr().Obj)).F_Names.Count-1];
      _163_t_name2 = ((C_Type)(((C_Expr)(((C_Expr)(X_E.Obj)).F_Arg2_.Obj)).M_Type_expr().Obj)).F_Names[((C_Type)(((C_Expr)(((C_Expr)(X_E.Obj)).F_Arg2_.Obj)).M_Type_expr().Obj)).F_Names.Count-1];
      _163_ok = _163_ok && _163_t_name1.Equals(_163_t_name2);
      if( _163_ok)
      { 
       _163_base_1 = ((C_Type)(((C_Expr)(((C_Expr)(X_E.Obj)).F_Arg1_.Obj)).M_Type_expr().Obj)).F_Base_.Obj.Assign_hard(_163_base_1);
       _163_base_2 = ((C_Type)(((C_Expr)(((C_Expr)(X_E.Obj)).F_Arg2_.Obj)).M_Type_expr().Obj)).F_Base_.Obj.Assign_hard(_163_base_2);
       _163_ok = _163_ok && _163_base_1 == _163_base_2;
      }
     }
     ((C_Expr)(X_E.Obj.write)).F_Type_obj_ = ((C_Compiler)(AL4_system.As_obj(F_Compiler_, C_Compiler.NoneObj_C_Compiler.hard_link).Obj)).F_TYPE_BOOL.Obj.Assign_weak(((C_Expr)(X_E.Obj.write)).F_Type_obj_);
    break;
    
    case 18: case 19:
     // Signs 18 and 19 accept only two non-array strings.
     _163_ok = _163_t1 == 3 && _163_t1 == _163_t2 && _163_arr1 == false && _163_arr2 == false;
     ((C_Expr)(X_E.Obj.write)).F_Type_obj_ = ((C_Compiler)(AL4_system.As_obj(F_Compiler_, C_Compiler.NoneObj_C_Compiler.hard_link).Obj)).F_TYPE_BOOL.Obj.Assign_weak(((C_Expr)(X_E.Obj.write)).F_Type_obj_);
    break;
    
    case 8: case 9:// && ||
     // && and || need two non-array operands of kind 0.
     _163_ok = _163_t1 == _163_t2 && _163_t1 == 0 && _163_arr1 == false && _163_arr2 == false;
     ((C_Expr)(X_E.Obj.write)).F_Type_obj_ = ((C_Compiler)(AL4_system.As_obj(F_Compiler_, C_Compiler.NoneObj_C_Compiler.hard_link).Obj)).F_TYPE_BOOL.Obj.Assign_weak(((C_Expr)(X_E.Obj.write)).F_Type_obj_);
    break;
    
    case 20: // &
     // Sign 20 joins two non-array strings into a string. The message suffix names the first
     // operand if it is not a string, and otherwise the second.
     _163_ok = _163_t1 == _163_t2 && _163_t1 == 3 && _163_arr1 == false && _163_arr2 == false;
     ((C_Expr)(X_E.Obj.write)).F_Type_obj_ = ((C_Compiler)(AL4_system.As_obj(F_Compiler_, C_Compiler.NoneObj_C_Compiler.hard_link).Obj)).F_TYPE_STR.Obj.Assign_weak(((C_Expr)(X_E.Obj.write)).F_Type_obj_);
     if (_163_ok == false && _163_t1 != 3) _163_err_mes = ", concatenation of not string argument";
     if( _163_ok == false && _163_err_mes.Equals("") && _163_t2 != 3) _163_err_mes = ", concatenation with not string argument";
    break;
   }
   // A call of a function without a result has the none type, whose kind reads as BOOL's.
   _163_ok = _163_ok && !AL4_system.Is_none(((C_Expr)(((C_Expr)(X_E.Obj)).F_Arg1_.Obj)).M_Type_expr()) && !AL4_system.Is_none(((C_Expr)(((C_Expr)(X_E.Obj)).F_Arg2_.Obj)).M_Type_expr());
   if( _163_ok == false)
   {
    // F_Pos is moved to the first operand's recorded position, so that M_Err and M_Next20 report
    // from there. It is restored in finally even if M_Err throws.
    int _158_prevPos = F_Pos;
    try
    {
     F_Pos = ((C_Expr)(((C_Expr)(X_E.Obj)).F_Arg1_.Obj)).F_At_pos;
     if( _163_err_mes.Equals("") == false) {M_Err("Inapplicable operation(" + _163_err_mes + "): " + M_Next20());} else {M_Err("Inapplicable operation: " + M_Next20());}
    }
    finally
    {
     F_Pos = _158_prevPos;
    }
   }
  }catch(OutOfMemoryException _svGuardEx)
  	{AL4_system.Any_exception(_svGuardEx); if( AL4_system.Recursion_counter > 1) throw; return;}
  finally
  {
   // Each local hard reference, whether still the none object or a node taken above, is released
   // once on every exit path.
   _163_add_op.Ref_dec_hard();
   _163_fun1.Ref_dec_hard();
   _163_type1.Ref_dec_hard();
   _163_type2.Ref_dec_hard();
   _163_base_1.Ref_dec_hard();
   _163_base_2.Ref_dec_hard();
  }}
static int CNT_M_bool2str;
/// <summary>
/// Renders a bool as the upper-case words TRUE or FALSE.
/// </summary>
public static string M_bool2str(bool X_B){
if( (CNT_M_bool2str = CNT_M_bool2str+1) == 0){};
string Result = "";
if( X_B)
{
   Result = "TRUE"; return Result;
}
else
{ 
   Result = "FALSE"; return Result;
}
}
static int CNT_M_Do_priorities;
/// <summary>
/// Applies the precedence sets in array order, calling M_priority for each set until it reports
/// that nothing folded. E.g. operands [a, b, c] with signs [+, *] and sets ['*', '+'] become [a,
/// b*c] with [+], and then [a + (b*c)] with no signs.
/// </summary>
public virtual void M_Do_priorities(FixAStr X_Sets, DynAObj X_Operands, DynAInt X_Signs){
if( (CNT_M_Do_priorities = CNT_M_Do_priorities+1) == 0){};
string _137_set = "";
int _138_n_2 = 0;
_137_set = "";
int _140_t2 = X_Sets.Count;
for( int _137_s2 = 0; _137_s2 < _140_t2; _137_s2++)
{
   _137_set = X_Sets[_137_s2];
   int _142_t1 = X_Operands.Count;
   // Each successful fold removes one operand and one sign, so the bound of Operands.Count + 1,
   // read once before the loop, covers one fold per sign plus the final call that fails.
   for( _138_n_2 = 0; _138_n_2 <= _142_t1; _138_n_2++)
   {
      if( M_priority(_137_set, X_Operands, X_Signs) == false){break;}
   }
}
}
static int CNT_M_priority;
/// <summary>
/// Scans the signs left to right, folds the first one that belongs to X_Set with its two
/// neighbouring operands into one node, and returns true; false means no sign of the set is left.
/// Set codes: '*' {2, 3, 4}, '+' {0, 1}, '^' {5, 7}, '|' {6}, 'I' {16, 17}, 'L' {18, 19}, '&lt;'
/// the six comparisons, '&amp;&amp;' {8}, '||' {9}, and any other string matches only sign 20.
/// </summary>
public virtual bool M_priority(string X_Set, DynAObj X_Operands, DynAInt X_Signs){
if( (CNT_M_priority = CNT_M_priority+1) == 0){};
bool Result = false;
int _143_n_2 = 0;
bool _144_set_match = false;
Ref_obj _144_add_op = C_Expr.NoneObj_C_Expr.hard_link;
Ref_obj _144_N1 = C_Expr.NoneObj_C_Expr.hard_link;
Ref_obj _144_E1 = C_Expr.NoneObj_C_Expr.hard_link;
Ref_obj _144_E2 = C_Expr.NoneObj_C_Expr.hard_link;
bool _144_optim = false;
bool _144_ok = false;
int _150_n_3 = 0;
try
{
int _146_t2 = X_Signs.Count;
for( int _143_s2 = 0; _143_s2 < _146_t2; _143_s2++)
{
   _143_n_2 = X_Signs[_143_s2];
   _144_set_match = false;
   int _149_sel1 = -1;
   if( X_Set == "*") { _149_sel1 = 0; }
   if( X_Set == "+") { _149_sel1 = 1; }
   if( X_Set == "^") { _149_sel1 = 2; }
   if( X_Set == "|") { _149_sel1 = 3; }
   if( X_Set == "I") { _149_sel1 = 4; }
   if( X_Set == "L") { _149_sel1 = 5; }
   if( X_Set == "<") { _149_sel1 = 6; }
   if( X_Set == "&&") { _149_sel1 = 7; }
   if( X_Set == "||") { _149_sel1 = 8; }
   switch( _149_sel1 )
   {
    case 0:
     _144_set_match = new FixAInt(new int[] {2,3,4}).Contains(_143_n_2);
    break;
    case 1:
     _144_set_match = new FixAInt(new int[] {0,1}).Contains(_143_n_2);
    break;
    case 2:
     _144_set_match = new FixAInt(new int[] {5,7}).Contains(_143_n_2);
    break;
    case 3:
     _144_set_match = new FixAInt(new int[] {6}).Contains(_143_n_2);
    break;
    case 4:
     _144_set_match = new FixAInt(new int[] {16,17}).Contains(_143_n_2);
    break;
    case 5:
     _144_set_match = new FixAInt(new int[] {18,19}).Contains(_143_n_2);
    break;
    case 6:
     _144_set_match = new FixAInt(new int[] {11,14,12,15,10,13}).Contains(_143_n_2);
    break;
    case 7:
     _144_set_match = new FixAInt(new int[] {8}).Contains(_143_n_2);
    break;
    case 8:
     _144_set_match = new FixAInt(new int[] {9}).Contains(_143_n_2);
    break;
    default:
     _144_set_match = _143_n_2 == 20;
    break;
    
   }
   if( _144_set_match == false) {continue;}
     _144_E1 = X_Operands[_143_s2].Obj.Assign_hard(_144_E1);
     _144_add_op = C_Expr.New().Obj.Assign_hard(_144_add_op);
     // The node is owned by this parser rather than by an expression, while the operand list takes
     // a hard reference to it below.
     _144_add_op.Obj.Owned_by(hard_link);
     ((C_Expr)(_144_add_op.Obj.write)).F_Operation = C_Expr.E_operation.BINARY;
     ((C_Expr)(_144_add_op.Obj.write)).F_Arg1_ = _144_E1.Obj.Assign_weak(((C_Expr)(_144_add_op.Obj.write)).F_Arg1_);
     ((C_Expr)(_144_add_op.Obj.write)).F_Arg2_ = X_Operands[_143_s2+1].Obj.Assign_weak(((C_Expr)(_144_add_op.Obj.write)).F_Arg2_);
     ((C_Expr)(_144_add_op.Obj.write)).F_Sign = X_Signs[_143_s2];
     ((C_Expr)(_144_add_op.Obj.write)).F_At_line = ((C_Expr)(_144_E1.Obj)).F_At_line;
     ((C_Expr)(_144_add_op.Obj.write)).F_At_pos = ((C_Expr)(_144_E1.Obj)).F_At_pos;
     // Typing runs before the substring check below, so that check sees Arg1 and Arg2 as
     // M_check_operation left them.
     M_check_operation(_144_add_op);
      _144_N1 = ((C_Expr)(_144_add_op.Obj)).F_Arg1_.Obj.Assign_hard(_144_N1);
      _144_E2 = ((C_Expr)(_144_add_op.Obj)).F_Arg2_.Obj.Assign_hard(_144_E2);
      _144_optim = false;
      // For comparisons, a left operand that is a non-array string INDEX with a third argument
      // turns the node into a substring comparison; failing that, the right operand is tested the
      // same way. Either way, M_optimize_comparing_substring is only reached with at least one
      // indexed side that has its Arg3.
      if( X_Set == "<" && ((C_Expr)(_144_N1.Obj)).F_Operation == C_Expr.E_operation.INDEX )
      { 
       _144_ok = ((C_Type)(((C_Expr)(_144_N1.Obj)).M_Type_expr().Obj)).F_Kind == C_Type.E_kind_type.STR;
       _144_ok = _144_ok && ((C_Expr)(_144_N1.Obj)).M_Is_array() == false;
       _144_ok = _144_ok && AL4_system.Is_none(((C_Expr)(_144_N1.Obj)).F_Arg3_) == false;
       if( _144_ok)
       { 
        M_optimize_comparing_substring(_144_add_op);
        _144_optim = true;
       }
      }
      if( _144_optim == false && X_Set == "<")
      { 
      _144_ok = ((C_Expr)(_144_E2.Obj)).M_Is_array() == false;
      _144_ok = _144_ok && ((C_Expr)(_144_E2.Obj)).F_Operation == C_Expr.E_operation.INDEX;
      _144_ok = _144_ok && ((C_Type)(((C_Expr)(_144_E2.Obj)).M_Type_expr().Obj)).F_Kind == C_Type.E_kind_type.STR;
      _144_ok = _144_ok && AL4_system.Is_none(((C_Expr)(_144_E2.Obj)).F_Arg3_) == false;
      if( _144_ok)
      { 
         M_optimize_comparing_substring(_144_add_op);
      }
      }
    // Operand i is replaced by the new node, and operand i+1 and sign i are removed, keeping
    // Operands one longer than Signs.
    X_Operands[_143_s2] = _144_add_op.Obj.Assign_hard(X_Operands[_143_s2]);
    if( _143_s2+1 >= 0 && _143_s2+1 < X_Operands.Count)X_Operands.Delete(_143_s2+1);
    if( _143_s2 >= 0 && _143_s2 < X_Signs.Count)X_Signs.Delete(_143_s2);
    Result = true;
    // Any sign other than 20 is finished after one fold. For 20, the node becomes a list: both
    // operands move to Items and Arg1 and Arg2 are cleared to the none node, so the node holds its
    // parts only in Items.
    if( ((C_Expr)(_144_add_op.Obj)).F_Sign != 20) return Result;  // &
      // there are multi-& in a row
    ((C_Expr)(_144_add_op.Obj.write)).F_Items_.Add_obj_weak(((C_Expr)(_144_add_op.Obj)).F_Arg1_);
    ((C_Expr)(_144_add_op.Obj.write)).F_Items_.Add_obj_weak(((C_Expr)(_144_add_op.Obj)).F_Arg2_);
    ((C_Expr)(_144_add_op.Obj.write)).F_Arg1_ = C_Expr.NoneObj_C_Expr.hard_link.Obj.Assign_weak(((C_Expr)(_144_add_op.Obj.write)).F_Arg1_);
    ((C_Expr)(_144_add_op.Obj.write)).F_Arg2_ = C_Expr.NoneObj_C_Expr.hard_link.Obj.Assign_weak(((C_Expr)(_144_add_op.Obj.write)).F_Arg2_);
    // Following operands joined by sign 20 are then taken into the same Items list. E.g. for a & b
    // & c, after the first fold Operands is [n, c] with Signs [20]; the loop adds c, leaving [n],
    // no signs and Items [a, b, c]. The first different sign ends the merge with true.
    int _151_f2 = _143_s2+1;
    int _152_t2 = X_Operands.Count- 1;
    for( _150_n_3 = _151_f2; _150_n_3 <= _152_t2; _150_n_3++)
    {
     if( X_Signs[_143_s2] != 20) return Result;
     // A non-string or array operand is reported at its own position, with F_Pos restored
     // afterwards, but it is still added to Items.
     if( (((C_Type)(((C_Expr)(X_Operands[_143_s2+1].Obj)).M_Type_expr().Obj)).F_Kind != C_Type.E_kind_type.STR || ((C_Expr)(X_Operands[_143_s2+1].Obj)).M_Is_array()) && F_Ignore_errors == false)
        {
         int _153_prevPos = F_Pos;
         try
         {
          F_Pos = ((C_Expr)(X_Operands[_143_s2+1].Obj)).F_At_pos;
          M_Err("Concatenation is not applicable for a not string operand: " + M_Next20());
         }
         finally
         {
          F_Pos = _153_prevPos;
         }
        }
      ((C_Expr)(_144_add_op.Obj.write)).F_Items_.Add_obj_weak(X_Operands[_143_s2+1]);
      if( _143_s2+1 >= 0 && _143_s2+1 < X_Operands.Count)X_Operands.Delete(_143_s2+1);
      if( _143_s2 >= 0 && _143_s2 < X_Signs.Count)X_Signs.Delete(_143_s2);
    }
}
return Result;
}  catch(OutOfMemoryException _svGuardEx)
  	{AL4_system.Any_exception(_svGuardEx); if( AL4_system.Recursion_counter > 1) throw; return false;}
  finally
  {
   _144_add_op.Ref_dec_hard();
   _144_N1.Ref_dec_hard();
   _144_E1.Ref_dec_hard();
   _144_E2.Ref_dec_hard();
  }}
static int CNT_M_Test_parser;
/// <summary>
/// Builds a ready parser for tests. Its F_Compiler_ is a constructed compiler that the parser owns,
/// and its class type has the parser as F_Parse and holds a variable. System types and constants
/// are set up on the compiler, and a Dummy method on the type is made the compiler's current
/// function. Returns the none parser if memory runs out.
/// </summary>
public static Ref_obj M_Test_parser(){
if( (CNT_M_Test_parser = CNT_M_Test_parser+1) == 0){};
Ref_obj Result = NoneObj_C_Parser.hard_link;
Ref_obj _154_comp = C_Compiler.NoneObj_C_Compiler.hard_link;
Ref_obj _154_type_1 = C_Type.NoneObj_C_Type.hard_link;
Ref_obj _154_var_i = C_Var.NoneObj_C_Var.hard_link;
Ref_obj _154_fun = C_Fun.NoneObj_C_Fun.hard_link;
try
{
 // This first compiler is constructed and then replaced by the owned one created below, so only
 // the second remains the parser's F_Compiler_.
 _154_comp = C_Compiler.New().Obj.Assign_hard(_154_comp);_154_comp.Ref_dec_hard();
 ((C_Compiler)(_154_comp.Obj.write)).M__Construct();
 _154_type_1 = C_Type.New().Obj.Assign_hard(_154_type_1);_154_type_1.Ref_dec_hard();
 ((C_Type)(_154_type_1.Obj.write)).M_CONSTRUCT();
   Result = New().Obj.Assign_hard(Result);Result.Ref_dec_hard();
 ((C_Parser)(Result.Obj.write)).F_Compiler_ = ((C_Compiler)(_154_comp.Obj)).hard_link.Obj.Assign_weak(((C_Parser)(Result.Obj.write)).F_Compiler_);
 ((C_Parser)(Result.Obj.write)).F_Class_ = ((C_Type)(_154_type_1.Obj)).hard_link.Obj.Assign_weak(((C_Parser)(Result.Obj.write)).F_Class_);
 _154_comp = C_Compiler.New().Obj.Assign_hard(_154_comp);
 _154_comp.Obj.Owned_by(Result);
 ((C_Compiler)(_154_comp.Obj.write)).M__Construct();
 ((C_Parser)(Result.Obj.write)).F_Compiler_ = ((C_Compiler)(_154_comp.Obj)).hard_link.Obj.Assign_weak(((C_Parser)(Result.Obj.write)).F_Compiler_);
 ((C_Type)(_154_type_1.Obj.write)).F_Parse = Result.Obj.Assign_hard(((C_Type)(_154_type_1.Obj.write)).F_Parse);
 _154_var_i = C_Var.New().Obj.Assign_hard(_154_var_i);_154_var_i.Ref_dec_hard();
 ((C_Var)(_154_var_i.Obj.write)).F_Line = -1;
 ((C_Var)(_154_var_i.Obj.write)).F_In_type_ = ((C_Type)(_154_type_1.Obj)).hard_link.Obj.Assign_weak(((C_Var)(_154_var_i.Obj.write)).F_In_type_);
   ((C_Var)(_154_var_i.Obj.write)).M__Construct();
 // System types are set up before the constants, which receive the type's F_Parse, that is, this
 // parser.
 C_Type.M_Init_system_types(_154_comp);
 ((C_Compiler)(_154_comp.Obj)).M_Init_const(((C_Type)(_154_type_1.Obj)).F_Parse);
 ((C_Compiler)(_154_comp.Obj.write)).F_Current_class = _154_type_1.Obj.Assign_hard(((C_Compiler)(_154_comp.Obj.write)).F_Current_class);
 // The Dummy function becomes F_Current_fun, which M_check_operation uses for the operator search
 // and for recording calls.
 _154_fun = C_Fun.New().Obj.Assign_hard(_154_fun);_154_fun.Ref_dec_hard();
 ((C_Fun)(_154_fun.Obj.write)).F_Names.Add("Dummy");
 ((C_Fun)(_154_fun.Obj.write)).F_A_Name_0 = "Dummy"; 
 ((C_Fun)(_154_fun.Obj.write)).F_Parse = Result.Obj.Assign_hard(((C_Fun)(_154_fun.Obj.write)).F_Parse);
 ((C_Fun)(_154_fun.Obj.write)).M__Construct();
 ((C_Type)(_154_type_1.Obj)).F_Method.Add_obj_hard(_154_fun);
 ((C_Compiler)(_154_comp.Obj.write)).F_Current_fun = _154_fun.Obj.Assign_hard(((C_Compiler)(_154_comp.Obj.write)).F_Current_fun);
return Result;
}  catch(OutOfMemoryException _svGuardEx)
  	{AL4_system.Any_exception(_svGuardEx); if( AL4_system.Recursion_counter > 1) throw; return NoneObj_C_Parser.hard_link;}
  finally
  {
   _154_comp.Ref_dec_hard();
   _154_type_1.Ref_dec_hard();
   _154_var_i.Ref_dec_hard();
   _154_fun.Ref_dec_hard();
  }}
static int CNT_M_optimize_comparing_substring;
/// <summary>
/// Rewrites comparison X_C whose side or sides are string INDEX expressions. Arg1 becomes a
/// SYSTEM_FUN call taking the strings and their bounds, and Arg2 becomes a new CONST node holding
/// the compiler's F_N0_c, so the sign then compares the call result with that constant. Both new
/// nodes are owned by X_C, which links them weakly.
/// </summary>
public virtual void M_optimize_comparing_substring(Ref_obj X_C){
if( (CNT_M_optimize_comparing_substring = CNT_M_optimize_comparing_substring+1) == 0){};
Ref_obj _155_E1_s = C_Expr.NoneObj_C_Expr.hard_link;
Ref_obj _155_E2_s = C_Expr.NoneObj_C_Expr.hard_link;
Ref_obj _155_add_op = C_Expr.NoneObj_C_Expr.hard_link;
try
{
   _155_E1_s = ((C_Expr)(X_C.Obj)).F_Arg1_.Obj.Assign_hard(_155_E1_s);
   _155_E2_s = ((C_Expr)(X_C.Obj)).F_Arg2_.Obj.Assign_hard(_155_E2_s);
   // With both sides indexed, F_SYSFUN_Compare_substrings gets six items. For a side without Arg3,
   // M_ensure_2nd passes that side's Arg2 in the end slot too.
   if( ((C_Expr)(_155_E1_s.Obj)).F_Operation == C_Expr.E_operation.INDEX && ((C_Expr)(_155_E2_s.Obj)).F_Operation == C_Expr.E_operation.INDEX) // substr < substr
   { 
    _155_add_op = C_Expr.New().Obj.Assign_hard(_155_add_op);
    _155_add_op.Obj.Owned_by(X_C);
    ((C_Expr)(_155_add_op.Obj.write)).F_Operation = C_Expr.E_operation.SYSTEM_FUN; // function
    ((C_Expr)(_155_add_op.Obj.write)).F_At_line = ((C_Expr)(_155_E1_s.Obj)).F_At_line;
    ((C_Expr)(_155_add_op.Obj.write)).F_At_pos = ((C_Expr)(_155_E1_s.Obj)).F_At_pos;
    ((C_Expr)(_155_add_op.Obj.write)).F_Fun_ = ((C_Compiler)(AL4_system.As_obj(F_Compiler_, C_Compiler.NoneObj_C_Compiler.hard_link).Obj)).F_SYSFUN_Compare_substrings.Obj.Assign_weak(((C_Expr)(_155_add_op.Obj.write)).F_Fun_);
    // Arg1: X = E1_s.Arg1
    ((C_Expr)(_155_add_op.Obj.write)).F_Items_.Add_obj_weak(((C_Expr)(_155_E1_s.Obj)).F_Arg1_);
    // Arg2: Y = E2_s.Arg1
    ((C_Expr)(_155_add_op.Obj.write)).F_Items_.Add_obj_weak(((C_Expr)(_155_E2_s.Obj)).F_Arg1_);
    // Arg3: F1 = E1_s.Arg2
    ((C_Expr)(_155_add_op.Obj.write)).F_Items_.Add_obj_weak(((C_Expr)(_155_E1_s.Obj)).F_Arg2_);
    // Arg4: L1 = E1_s.Arg3/E1_s.Arg2
    ((C_Expr)(_155_add_op.Obj.write)).F_Items_.Add_obj_weak(M_ensure_2nd(((C_Expr)(_155_E1_s.Obj)).F_Arg3_, ((C_Expr)(_155_E1_s.Obj)).F_Arg2_));
    // Arg5: F2 = E2_s.Arg2
    ((C_Expr)(_155_add_op.Obj.write)).F_Items_.Add_obj_weak(((C_Expr)(_155_E2_s.Obj)).F_Arg2_);
    // Arg6: L2 = E2_s.Arg3/E2_s.Arg2
    ((C_Expr)(_155_add_op.Obj.write)).F_Items_.Add_obj_weak(M_ensure_2nd(((C_Expr)(_155_E2_s.Obj)).F_Arg3_, ((C_Expr)(_155_E2_s.Obj)).F_Arg2_));
    ((C_Expr)(X_C.Obj.write)).F_Arg1_ = _155_add_op.Obj.Assign_weak(((C_Expr)(X_C.Obj.write)).F_Arg1_);
    ((C_Expr)(X_C.Obj.write)).F_Arg2_ = C_Expr.New().Obj.Assign_weak(((C_Expr)(X_C.Obj.write)).F_Arg2_);
    ((C_Expr)(X_C.Obj)).F_Arg2_.Obj.Owned_by(X_C);
    ((C_Expr)(((C_Expr)(X_C.Obj.write)).F_Arg2_.Obj.write)).F_Operation = C_Expr.E_operation.CONST;
    ((C_Expr)(((C_Expr)(X_C.Obj.write)).F_Arg2_.Obj.write)).F_Var_arg = ((C_Compiler)(AL4_system.As_obj(F_Compiler_, C_Compiler.NoneObj_C_Compiler.hard_link).Obj)).F_N0_c.Obj.Assign_hard(((C_Expr)(((C_Expr)(X_C.Obj.write)).F_Arg2_.Obj.write)).F_Var_arg);
    return;
   }
   // With only the left side indexed, F_SYSFUN_Compare_substr1 gets the string, both bounds and
   // the whole right operand, and the sign stays as it was. Arg3 is passed directly here because
   // M_priority only reaches this case after checking that it is present.
   if( ((C_Expr)(_155_E1_s.Obj)).F_Operation == C_Expr.E_operation.INDEX) // substr < str
   { 
     _155_add_op = C_Expr.New().Obj.Assign_hard(_155_add_op);
     _155_add_op.Obj.Owned_by(X_C);
     ((C_Expr)(_155_add_op.Obj.write)).F_Operation = C_Expr.E_operation.SYSTEM_FUN; // function
     ((C_Expr)(_155_add_op.Obj.write)).F_At_line = ((C_Expr)(_155_E1_s.Obj)).F_At_line;
     ((C_Expr)(_155_add_op.Obj.write)).F_At_pos = ((C_Expr)(_155_E1_s.Obj)).F_At_pos;
     ((C_Expr)(_155_add_op.Obj.write)).F_Fun_ = ((C_Compiler)(AL4_system.As_obj(F_Compiler_, C_Compiler.NoneObj_C_Compiler.hard_link).Obj)).F_SYSFUN_Compare_substr1.Obj.Assign_weak(((C_Expr)(_155_add_op.Obj.write)).F_Fun_);
     // Arg1: X = E1_s.Arg1
     ((C_Expr)(_155_add_op.Obj.write)).F_Items_.Add_obj_weak(((C_Expr)(_155_E1_s.Obj)).F_Arg1_);
     // Arg2: F1 = E1_s.Arg2
     // Arg3: L1 = E1_s.Arg3
     ((C_Expr)(_155_add_op.Obj.write)).F_Items_.Add_obj_weak(((C_Expr)(_155_E1_s.Obj)).F_Arg2_);
     ((C_Expr)(_155_add_op.Obj.write)).F_Items_.Add_obj_weak(((C_Expr)(_155_E1_s.Obj)).F_Arg3_);
     // Arg4: Y = E2
     ((C_Expr)(_155_add_op.Obj.write)).F_Items_.Add_obj_weak(_155_E2_s);
     ((C_Expr)(X_C.Obj.write)).F_Arg1_ = _155_add_op.Obj.Assign_weak(((C_Expr)(X_C.Obj.write)).F_Arg1_);
     ((C_Expr)(X_C.Obj.write)).F_Arg2_ = C_Expr.New().Obj.Assign_weak(((C_Expr)(X_C.Obj.write)).F_Arg2_);
     ((C_Expr)(X_C.Obj)).F_Arg2_.Obj.Owned_by(X_C);
     ((C_Expr)(((C_Expr)(X_C.Obj.write)).F_Arg2_.Obj.write)).F_Operation = C_Expr.E_operation.CONST;
     ((C_Expr)(((C_Expr)(X_C.Obj.write)).F_Arg2_.Obj.write)).F_Var_arg = ((C_Compiler)(AL4_system.As_obj(F_Compiler_, C_Compiler.NoneObj_C_Compiler.hard_link).Obj)).F_N0_c.Obj.Assign_hard(((C_Expr)(((C_Expr)(X_C.Obj.write)).F_Arg2_.Obj.write)).F_Var_arg);
    return;
   }
    // With only the right side indexed, the same function is called with the substring first and
    // the left operand last, so the sign must be mirrored.
    _155_add_op = C_Expr.New().Obj.Assign_hard(_155_add_op);
    _155_add_op.Obj.Owned_by(X_C);
    ((C_Expr)(_155_add_op.Obj.write)).F_Operation = C_Expr.E_operation.SYSTEM_FUN; // function
    ((C_Expr)(_155_add_op.Obj.write)).F_At_line = ((C_Expr)(_155_E1_s.Obj)).F_At_line;
    ((C_Expr)(_155_add_op.Obj.write)).F_At_pos = ((C_Expr)(_155_E1_s.Obj)).F_At_pos;
    ((C_Expr)(_155_add_op.Obj.write)).F_Fun_ = ((C_Compiler)(AL4_system.As_obj(F_Compiler_, C_Compiler.NoneObj_C_Compiler.hard_link).Obj)).F_SYSFUN_Compare_substr1.Obj.Assign_weak(((C_Expr)(_155_add_op.Obj.write)).F_Fun_);
    // Arg1: X = E2_s.Arg1
    ((C_Expr)(_155_add_op.Obj.write)).F_Items_.Add_obj_weak(((C_Expr)(_155_E2_s.Obj)).F_Arg1_);
    // Arg2: F = E2_s.Arg2
    ((C_Expr)(_155_add_op.Obj.write)).F_Items_.Add_obj_weak(((C_Expr)(_155_E2_s.Obj)).F_Arg2_);
    // Arg3: L = E2_s.Arg3
    ((C_Expr)(_155_add_op.Obj.write)).F_Items_.Add_obj_weak(((C_Expr)(_155_E2_s.Obj)).F_Arg3_);
    // Arg4: Y = E1_s
    ((C_Expr)(_155_add_op.Obj.write)).F_Items_.Add_obj_weak(_155_E1_s);

   // The mirror is chosen by the sign's name: LESS becomes 12, GREATER 11, LESS_OR_EQ 15 and
   // GREATER_OR_EQ 14, and any other name keeps its sign. E.g. s < (t indexed from i to j) becomes
   // Compare_substr1(t, i, j, s) > constant.
   int _156_sel1 = -1;
   string _156_op = C_Expr.Names_E_bin[((C_Expr)(X_C.Obj)).F_Sign];
   if( _156_op == "'LESS'") { _156_sel1 = 0; }
   if( _156_op == "'GREATER'") { _156_sel1 = 1; }
   if( _156_op == "'LESS_OR_EQ'") { _156_sel1 = 2; }
   if( _156_op == "'GREATER_OR_EQ'") { _156_sel1 = 3; }
   switch( _156_sel1 )
   {
    case 0:
     ((C_Expr)(X_C.Obj.write)).F_Sign = 12; // >
    break;
    case 1:
     ((C_Expr)(X_C.Obj.write)).F_Sign = 11; // <
    break;
    case 2:
     ((C_Expr)(X_C.Obj.write)).F_Sign = 15; // >=
    break;
    case 3:
     ((C_Expr)(X_C.Obj.write)).F_Sign = 14; // <=
    break;
    
   }
    ((C_Expr)(X_C.Obj.write)).F_Arg1_ = _155_add_op.Obj.Assign_weak(((C_Expr)(X_C.Obj.write)).F_Arg1_);
    ((C_Expr)(X_C.Obj.write)).F_Arg2_ = C_Expr.New().Obj.Assign_weak(((C_Expr)(X_C.Obj.write)).F_Arg2_);
    ((C_Expr)(X_C.Obj)).F_Arg2_.Obj.Owned_by(X_C);
    ((C_Expr)(((C_Expr)(X_C.Obj.write)).F_Arg2_.Obj.write)).F_Operation = C_Expr.E_operation.CONST;
    ((C_Expr)(((C_Expr)(X_C.Obj.write)).F_Arg2_.Obj.write)).F_Var_arg = ((C_Compiler)(AL4_system.As_obj(F_Compiler_, C_Compiler.NoneObj_C_Compiler.hard_link).Obj)).F_N0_c.Obj.Assign_hard(((C_Expr)(((C_Expr)(X_C.Obj.write)).F_Arg2_.Obj.write)).F_Var_arg);
}  catch(OutOfMemoryException _svGuardEx)
  	{AL4_system.Any_exception(_svGuardEx); if( AL4_system.Recursion_counter > 1) throw; return;}
  finally
  {
   _155_E1_s.Ref_dec_hard();
   _155_E2_s.Ref_dec_hard();
   _155_add_op.Ref_dec_hard();
  }}
static int CNT_M_ensure_2nd;
/// <summary>
/// Returns X_A2 unless it is the none object, and X_A3 otherwise, so with both none the result is
/// X_A3. Substring rewriting uses it to supply an end bound, falling back to the start bound.
/// </summary>
public static Ref_obj M_ensure_2nd(Ref_obj X_A2, Ref_obj X_A3){
if( (CNT_M_ensure_2nd = CNT_M_ensure_2nd+1) == 0){};
Ref_obj Result = C_Expr.NoneObj_C_Expr.hard_link;
try
{
 if( AL4_system.Is_none(X_A2) == false) {
   Result = X_A2.Obj.Assign_hard(Result); return Result;}
   Result = X_A3.Obj.Assign_hard(Result);
return Result;
}finally{}}
	}
}
