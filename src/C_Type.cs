/*
 * Describes one type known to the compiler, either a built-in scalar or one loaded from a source
 * file, and holds the state the compiler fills in for it. New() builds an instance whose lists
 * start empty and whose single references start at None objects. It dereferences NoneObj_C_Type
 * and the None objects of C_Var, C_Fun, C_Expr and other classes, so those must exist before New()
 * is called. M_Init_system_types creates the built-in types on a C_Compiler. M_Load fills a type
 * either from a CCC cache through C_CCC_load or by parsing F_Path through C_Source. M_Top_base and
 * M_Compiler reach other types and the compiler through F_Base_ and F_Parse.
 */
using System;

namespace AL4_project {

// class
public partial class C_Type : AL4.AL4_object {
/// <summary>
/// Receives the stores made through NoneObj_C_Type.write once init_class_C_Type has linked the two,
/// so writes aimed at the None object leave it unchanged.
/// </summary>
public static Noneclass_C_Type DummyObj_C_Type;
/// <summary>
/// Eight slots for kind names; the built-in types use kinds 0 to 7, with 6 for BYTE and 7 for STRUCTURE.
/// </summary>
public static string[] Names_E_kind_type = new string[8];
/// <summary>
/// Display names of the class modifiers, indexed by the E_class_mod constants in the same way as
/// F_Modifiers and F_Detected.
/// </summary>
public static string[] Names_E_class_mod;
/// <summary>The values of F_Kind, in the order of Names_E_kind_type.</summary>
public static class E_kind_type { public const int BOOL = 0, INT = 1, REAL = 2, STR = 3, ENUM = 4, CLASS = 5, BYTE = 6, STRUCTURE = 7; }
/// <summary>The indices of the class modifiers F_Modifiers, in the order of Names_E_class_mod.</summary>
public static class E_class_mod { public const int ABSTRACT = 0, NATIVE = 1, BAD = 2, BITWISE = 3, BYTES = 4, DESTRUCTORS = 5, RECURSIVE = 6, INFINITE = 7, UNTESTED = 8, TESTED = 9, STOPPING = 10, OPERATORS = 11, OPERATIONS = 12, DEPRECATED = 13, ABANDONED = 14, SAFE = 15; }
/// <summary>
/// Lower-cased copy of F_Names built by M_Provide_names_lowered; when filled from empty, entry i is
/// the lowered form of F_Names[i].
/// </summary>
public AL4.DynAStr F_Names_low;
public bool F_Compiled;
public bool F_Is_precompiled;
public AL4.DynAObj F_Sets_constants_;
public AL4.DynAObj F_Constant_expr;
public AL4.DynAObj F_Const;
public AL4.DynAObj F_Method;
public AL4.DynAObj F_Removed_method;
public AL4.Ref_obj F_Destruct;
public AL4.DynAObj F_Specified_;
public AL4.DynAObj F_Outer_;
public int F_base_line;
/// <summary>
/// Direct base type; M_Top_base follows this link upward until it reaches a type whose F_Base_ is a
/// None object.
/// </summary>
public AL4.Ref_obj F_Base_;
public AL4.Ref_obj F_In_class_;
public AL4.Ref_obj F_Create_base;
public AL4.DynAObj F_Init;
public bool F_Has_descendant;
public bool F_Has_instances;
/// <summary>
/// Fixed array of seven name strings, shared by every instance because it is static.
/// </summary>
public static AL4.FixAStr DATA = new AL4.FixAStr(new String[]{"ADVICE_TO_SKIP_ALTERED_INTERFACE", "ADVICE_TO_CALL_NOT_COLLECT", "ADVICE_TO_CHECK_NOT_COLLECT", "PARAMETR", "RESULTOF", "THISOF", "THISOF_CONSTRUCT"});
public AL4.FixABool F_Modifiers;
public AL4.FixABool F_Detected;
public int F_Tested_by;
public double F_Tested_actually;
public bool F_Anyway;
public AL4.DynAObj F_Debug_import_;
public AL4.DynAStr F_Friends;
public AL4.DynAObj F_Back_import_;
public AL4.DynAObj F_Used_imports_;
public AL4.DynAStr F_Ending_lines;
public AL4.DynAObj F_Test_import_;
public AL4.DynAObj F_Test;
public bool F_Tested;
public bool F_Was_changed;
public int F_Total_lines_in_test;
public int F_Localize_1st_item;
public AL4.DynAStr F_Localize_n;
public AL4.DynAObj F_Localize_s;
public AL4.DynAInt F_Localize_line;
public int F_Cached_parameters;
public AL4.DynAObj F_Table;
public AL4.Ref_obj F_Last_fun;
public AL4.Ref_obj F_Last_var;
public bool F_Is_translation;
public AL4.Ref_obj F_Translation_of_;
public AL4.DynAObj F_Enums_structs_;
public AL4.DynAObj F_Functions_tr;
public AL4.DynAObj F_Fields_constants_tr;
public bool F_Translated;
public AL4.Ref_obj F_Translated_to_;
public AL4.DynAStr F_Generate_info;
public bool F_Not_for_test;
/// <summary>
/// M_Init_system_types sets this to 1 through 5 for BOOL, BYTE, INT, REAL and STR; the object and
/// enumeration built-ins keep the 0 set in New().
/// </summary>
public int F_Type_total_index;
/// <summary>
/// For the five scalar built-ins this matches F_Type_total_index; M_Init_system_types sets 0 for
/// the object type and -1 for the enumeration type.
/// </summary>
public int F_Original_type_index;
public int F_Line_continue;
public int F_Pos_cont;
public AL4.DynAStr F_Ex_info;
public int F_Count_stored;
/// <summary>
/// Keeps the loader after a successful cache load in M_Load; after a skipped or failed one, M_Load
/// sets it back to the None object.
/// </summary>
public AL4.Ref_obj F_ccc_load;
public int F_Line_class;
public AL4.DynAStr F_all_comment;
public AL4.DynAStr F_all_field_fun;
public AL4.DynAStr F_all_enum_structures;
public bool F_History_present;
public bool F_corresponded;
public bool F_Disable_collecting_call;
public AL4.DynAInt F_Table_fun;
public int F_Amount_of_known;
public AL4.DynAStr F_final_n;
public bool F_made_final_names;
public bool F_Force_any_case;
public int F_tested_lines;
public int F_total;
public int F_untested;
public AL4.DynAObj F_all_hard_;
public bool F_Need_serialization;

//C_Type ( )
public static AL4.Ref_obj New() {
  // Each single reference below starts at a None object rather than null, and each DynAObj list is
  // created with a None hard link, so code reading a fresh type can test for None instead of null.
  C_Type NewObj = new C_Type();
  // Both links wrap the new object; New() hands out hard_link, which New_owned and
  // M_Init_system_types then pass on.
  NewObj.hard_link = new AL4.Ref_obj(NewObj, 2);
  NewObj.weak_link = new AL4.Ref_obj(NewObj, 1);
  // An ordinary instance writes to itself; only the None object has its write target redirected,
  // to DummyObj_C_Type.
  NewObj.Write = NewObj;
  NewObj.F_Names = new AL4.DynAStr();
  NewObj.F_Names_low = new AL4.DynAStr();
  NewObj.F_whole_name = "";
  NewObj.F_Kind = C_Type.E_kind_type.BOOL;
  NewObj.F_Final_name = "";
  NewObj.F_Compiled = false;
  NewObj.F_Is_precompiled = false;
  NewObj.F_Line = 0;
  NewObj.F_Deprecate = "";
  NewObj.F_Items = new AL4.DynAObj(C_Var.NoneObj_C_Var.hard_link);
  NewObj.F_Sets_constants_ = new AL4.DynAObj(NoneObj_C_Type.hard_link);
  NewObj.F_Constant_expr = new AL4.DynAObj(C_Expr.NoneObj_C_Expr.hard_link);
  NewObj.F_Enums_ = new AL4.DynAObj(NoneObj_C_Type.hard_link);
  NewObj.F_Structures_ = new AL4.DynAObj(NoneObj_C_Type.hard_link);
  NewObj.F_Const = new AL4.DynAObj(C_Var.NoneObj_C_Var.hard_link);
  NewObj.F_Method = new AL4.DynAObj(C_Fun.NoneObj_C_Fun.hard_link);
  NewObj.F_Field = new AL4.DynAObj(C_Var.NoneObj_C_Var.hard_link);
  NewObj.F_Removed_method = new AL4.DynAObj(C_Fun.NoneObj_C_Fun.hard_link);
  NewObj.F_Construct = C_Fun.NoneObj_C_Fun.hard_link;
  NewObj.F_Destruct = C_Fun.NoneObj_C_Fun.hard_link;
  NewObj.F_Specified_ = new AL4.DynAObj(NoneObj_C_Type.hard_link);
  NewObj.F_Outer_ = new AL4.DynAObj(NoneObj_C_Type.hard_link);
  NewObj.F_base_line = 0;
  NewObj.F_Base_ = NoneObj_C_Type.hard_link;
  NewObj.F_In_class_ = NoneObj_C_Type.hard_link;
  NewObj.F_Create_base = C_Assign.NoneObj_C_Assign.hard_link;
  NewObj.F_Init = new AL4.DynAObj(C_Var.NoneObj_C_Var.hard_link);
  NewObj.F_Has_descendant = false;
  NewObj.F_Has_instances = false;
  // Modifier and detection flags both hold 16 entries, indexed by the values of E_class_mod.
  NewObj.F_Modifiers = new AL4.FixABool(16);
  NewObj.F_Detected = new AL4.FixABool(16);
  // F_Tested_by is the only field that New() starts at a non-zero number.
  NewObj.F_Tested_by = 100;
  NewObj.F_Tested_actually = 0.0d;
  NewObj.F_Anyway = false;
  NewObj.F_Import_ = new AL4.DynAObj(NoneObj_C_Type.hard_link);
  NewObj.F_Debug_import_ = new AL4.DynAObj(NoneObj_C_Type.hard_link);
  NewObj.F_Friends = new AL4.DynAStr();
  NewObj.F_Back_import_ = new AL4.DynAObj(NoneObj_C_Type.hard_link);
  NewObj.F_Used_imports_ = new AL4.DynAObj(NoneObj_C_Type.hard_link);
  NewObj.F_Ending_lines = new AL4.DynAStr();
  NewObj.F_Test_import_ = new AL4.DynAObj(NoneObj_C_Type.hard_link);
  NewObj.F_Test = new AL4.DynAObj(C_Fun.NoneObj_C_Fun.hard_link);
  NewObj.F_Tested = false;
  NewObj.F_Was_changed = false;
  NewObj.F_Total_lines_in_test = 0;
  NewObj.F_Localize_1st_item = 0;
  NewObj.F_Localize_n = new AL4.DynAStr();
  NewObj.F_Localize_s = new AL4.DynAObj(C_Expr.NoneObj_C_Expr.hard_link);
  NewObj.F_Localize_line = new AL4.DynAInt();
  NewObj.F_Cached_parameters = 0;
  NewObj.F_Table = new AL4.DynAObj(C_Table.NoneObj_C_Table.hard_link);
  NewObj.F_Last_fun = C_Fun.NoneObj_C_Fun.hard_link;
  NewObj.F_Last_var = C_Var.NoneObj_C_Var.hard_link;
  NewObj.F_Is_translation = false;
  NewObj.F_Translation_of_ = NoneObj_C_Type.hard_link;
  NewObj.F_Enums_structs_ = new AL4.DynAObj(NoneObj_C_Type.hard_link);
  NewObj.F_Functions_tr = new AL4.DynAObj(C_Fun.NoneObj_C_Fun.hard_link);
  NewObj.F_Fields_constants_tr = new AL4.DynAObj(C_Var.NoneObj_C_Var.hard_link);
  NewObj.F_Translated = false;
  NewObj.F_Translated_to_ = NoneObj_C_Type.hard_link;
  NewObj.F_Generate_info = new AL4.DynAStr();
  NewObj.F_Not_for_test = false;
  NewObj.F_Type_total_index = 0;
  NewObj.F_Original_type_index = 0;
  NewObj.F_Line_continue = 0;
  NewObj.F_Pos_cont = 0;
  NewObj.F_Ex_info = new AL4.DynAStr();
  NewObj.F_Count_stored = 0;
  NewObj.F_Path = "";
  NewObj.F_Time_source = "";
  NewObj.F_Parse = C_Parser.NoneObj_C_Parser.hard_link;
  NewObj.F_ccc_load = C_CCC_load.NoneObj_C_CCC_load.hard_link;
  NewObj.F_Line_class = 0;
  NewObj.F_all_comment = new AL4.DynAStr();
  NewObj.F_all_field_fun = new AL4.DynAStr();
  NewObj.F_all_enum_structures = new AL4.DynAStr();
  NewObj.F_History_present = false;
  NewObj.F_corresponded = false;
  NewObj.F_Disable_collecting_call = false;
  NewObj.F_Table_fun = new AL4.DynAInt();
  NewObj.F_Amount_of_known = 0;
  NewObj.F_final_n = new AL4.DynAStr();
  NewObj.F_Prefix_f = "";
  NewObj.F_made_final_names = false;
  NewObj.F_Enum_items_need_q = new AL4.DynAObj(C_Var.NoneObj_C_Var.hard_link);
  NewObj.F_Structure_fields_need_q = new AL4.DynAObj(C_Var.NoneObj_C_Var.hard_link);
  NewObj.F_Structures_need_q_ = new AL4.DynAObj(NoneObj_C_Type.hard_link);
  NewObj.F_all_enum_items = new AL4.DynAObj(C_Var.NoneObj_C_Var.hard_link);
  NewObj.F_all_structure_fields = new AL4.DynAObj(C_Var.NoneObj_C_Var.hard_link);
  NewObj.F_all_enums_ = new AL4.DynAObj(NoneObj_C_Type.hard_link);
  NewObj.F_Force_any_case = false;
  NewObj.F_tested_lines = 0;
  NewObj.F_total = 0;
  NewObj.F_untested = 0;
  NewObj.F_all_hard_ = new AL4.DynAObj(NoneObj_C_Type.hard_link);
  NewObj.F_Need_serialization = false;
  // Returns the hard link, not the object; callers reach the instance through Obj.
  return NewObj.hard_link;
}

//C_Type (Ref_obj owner )
public static AL4.Ref_obj New_owned(AL4.Ref_obj owner) {
  // Builds the type through New(), registers it with owner via Owned_by and returns the same hard
  // link.
  AL4.Ref_obj R = New();
  R.Obj.Owned_by(owner);
  return R;
}

//init_class( )
public static void init_class_C_Type() {
  // Must run before any call to New(), which reads NoneObj_C_Type.hard_link for many of its
  // fields.
  NoneObj_C_Type = (Noneclass_C_Type)(Noneclass_C_Type.New().Obj);
  DummyObj_C_Type = (Noneclass_C_Type)(Noneclass_C_Type.New().Obj);
  // Points the None object's write target at the dummy, so stores made through
  // NoneObj_C_Type.write change DummyObj_C_Type instead.
  NoneObj_C_Type.write = DummyObj_C_Type;
}

/// <summary>
/// Typed view of the inherited write target. M_Init_system_types stores through .write and reads
/// through .Obj. The getter's cast throws if write holds an object that is not a C_Type.
/// </summary>
public C_Type Write {
  get {//return in C_Type
    return (C_Type)write;
  }
  set {
    write = value;
  }
}


public override AL4.AL4_object NONE_base_obj() {
  return null;
}

/// <summary>
/// Supplies the shared NoneObj_C_Type hard link as the None value for this class.
/// </summary>
public override AL4.Ref_obj NONE_obj_instance() {
  return NoneObj_C_Type.hard_link;
}

private static int CNT_M_Name_of_class=0; //Name_of_class C_Type
/// <summary>
/// With names present this returns M_Whole_name. A type with empty F_Names is instead named by its
/// source file: the file name from F_Path, passed through M_Change_ext with an empty extension and
/// wrapped in braces.
/// </summary>
public virtual String M_Name_of_class() {//return C_Type
  // Counts calls to this method. The comparison has an empty body, so only the increment takes
  // effect; the other M_ methods here open the same way with their own CNT_ counter.
  if ((++CNT_M_Name_of_class)==unchecked((int)0)) { }
  String R = "";
  if (F_Names.Count>0) {
    R=this.M_Whole_name(); return R;
  }else{
    R="{"+C_File_path.M_Change_ext(C_File_path.M_Extract_file_name(F_Path),"")+"}"; return R;
  }
}

private static int CNT_M_Provide_names_lowered=0; //Provide_names_lowered C_Type
/// <summary>
/// Fills F_Names_low only while it is empty, so the copy is made once. Names added to F_Names later
/// are not lowered. A type with no names leaves the list empty, and the next call tries again.
/// </summary>
public virtual void M_Provide_names_lowered() {
  if ((++CNT_M_Provide_names_lowered)==unchecked((int)0)) { }
  String Q_n_0 = "";
  try {
    if (F_Names_low.Count>0) {
      return;
    }
    // Q_i captures F_Names.Count before the loop, so the count is read once.
    for (int Q_i=F_Names.Count, i=0; i<Q_i; i++) {
      Q_n_0=F_Names[i];
      F_Names_low.Add(C_String_functions.M_Lower(Q_n_0));
    } // for
  } catch (System.OutOfMemoryException Q_err ) {
    AL4.AL4_system.Any_exception(Q_err);
    if (AL4.AL4_system.Recursion_counter>1) throw;
    return ;
  }
  return ;
}

private static int CNT_M_Whole_name=0; //Whole_name C_Type
/// <summary>
/// Caches the text built by C_Text_parser.M_Whole_name_of(F_Names) in F_whole_name, and an empty
/// cache counts as not yet built. An empty result is therefore rebuilt on every call, while a
/// non-empty one ignores names added afterwards.
/// </summary>
public virtual String M_Whole_name() {//return C_Type
  if ((++CNT_M_Whole_name)==unchecked((int)0)) { }
  String R = "";
  if (!F_whole_name.Equals("")) {
    R=F_whole_name; return R;
  }
  F_whole_name=C_Text_parser.M_Whole_name_of(F_Names);
  R=F_whole_name; return R;
}

private static int CNT_M_Top_base=0; //Top_base C_Type
/// <summary>
/// Walks F_Base_ from this type to its topmost ancestor. A type with no base returns itself. If A's
/// base is B and B's base is None, pass 0 moves R from A to B and pass 1 returns B.
/// </summary>
public virtual AL4.Ref_obj M_Top_base() {//return C_Type
  if ((++CNT_M_Top_base)==unchecked((int)0)) { }
  AL4.Ref_obj R = NoneObj_C_Type.hard_link;
  int Q_3_2 = 0;
  R=hard_link.Obj.Assign_hard(R);
  {
    int Do_from=0;
    // Do_to is inclusive, so the loop makes at most the compiler's class count plus one passes. A
    // base chain that loops back on itself therefore ends instead of running forever.
    int Do_to=((C_Compiler)M_Compiler().Obj).F_All_classes.Count;
    Q_3_2= Do_from;
    for(; Q_3_2 <= Do_to; Q_3_2++)
    {
      // Stops when R itself is None or R has no base.
      if (AL4.AL4_system.Is_none(R) || AL4.AL4_system.Is_none(((C_Type)R.Obj).F_Base_)) {
        return R;
      }
      R=((C_Type)R.Obj).F_Base_.Obj.Assign_hard(R);
    } // for
  }
  // Reached only when the bounded passes end without finding a type that has no base, as on a
  // cyclic chain; R is then whichever type the last step reached.
  return R;
}

private static int CNT_M_Init_system_types=0; //Init_system_types C_Type
/// <summary>
/// Creates the built-in types on compiler X_C in a fixed order, setting names, kind, final name and
/// indices before calling M_CONSTRUCT on each. They are BOOL (kind 0, BOOL/BOOLEAN, bool, 1), BYTE
/// (6, byte, 2), INT (1, INT/INTEGER, int, 3), REAL (2, double, 4), STR (3, STR/STRING, string, 5),
/// the object type (5, "{}" and "{Object}", AL4_object) and the enumeration type (4, "{}"); the
/// kind numbers match E_kind_type.
/// </summary>
public static void M_Init_system_types(AL4.Ref_obj X_C)
 {//C_Compiler//P_Compilation P_Any_case
  if ((++CNT_M_Init_system_types)==unchecked((int)0)) { }
  // Each new type is stored through X_C.Obj.write and then given Ref_dec_hard. M_Load uses the
  // same pairing for Assign_hard on a fresh New() result.
  try {
    ((C_Compiler) X_C.Obj.write).F_TYPE_BOOL=New().Obj.Assign_hard(((C_Compiler) X_C.Obj.write).F_TYPE_BOOL);
    ((C_Compiler) X_C.Obj).F_TYPE_BOOL.Ref_dec_hard();
    ((C_Type) ((C_Compiler) X_C.Obj.write).F_TYPE_BOOL.Obj.write).F_Names.Add("BOOL");
    ((C_Type) ((C_Compiler) X_C.Obj.write).F_TYPE_BOOL.Obj.write).F_Names.Add("BOOLEAN");
    ((C_Type) ((C_Compiler) X_C.Obj.write).F_TYPE_BOOL.Obj.write).F_Kind=(int)0;
    ((C_Type) ((C_Compiler) X_C.Obj.write).F_TYPE_BOOL.Obj.write).F_Final_name="bool";
    ((C_Type) ((C_Compiler) X_C.Obj.write).F_TYPE_BOOL.Obj.write).F_Type_total_index=(int)1;
    ((C_Type) ((C_Compiler) X_C.Obj.write).F_TYPE_BOOL.Obj.write).F_Original_type_index=(int)1;
    ((C_Type) ((C_Compiler) X_C.Obj).F_TYPE_BOOL.Obj).M_CONSTRUCT(); // SP_dot_call
    ((C_Compiler) X_C.Obj.write).F_TYPE_BYTE=New().Obj.Assign_hard(((C_Compiler) X_C.Obj.write).F_TYPE_BYTE);
    ((C_Compiler) X_C.Obj).F_TYPE_BYTE.Ref_dec_hard();
    ((C_Type) ((C_Compiler) X_C.Obj.write).F_TYPE_BYTE.Obj.write).F_Names.Add("BYTE");
    ((C_Type) ((C_Compiler) X_C.Obj.write).F_TYPE_BYTE.Obj.write).F_Kind=(int)6;
    ((C_Type) ((C_Compiler) X_C.Obj.write).F_TYPE_BYTE.Obj.write).F_Final_name="byte";
    ((C_Type) ((C_Compiler) X_C.Obj.write).F_TYPE_BYTE.Obj.write).F_Type_total_index=(int)2;
    ((C_Type) ((C_Compiler) X_C.Obj.write).F_TYPE_BYTE.Obj.write).F_Original_type_index=(int)2;
    ((C_Type) ((C_Compiler) X_C.Obj).F_TYPE_BYTE.Obj).M_CONSTRUCT(); // SP_dot_call
    ((C_Compiler) X_C.Obj.write).F_TYPE_INT=New().Obj.Assign_hard(((C_Compiler) X_C.Obj.write).F_TYPE_INT);
    ((C_Compiler) X_C.Obj).F_TYPE_INT.Ref_dec_hard();
    ((C_Type) ((C_Compiler) X_C.Obj.write).F_TYPE_INT.Obj.write).F_Names.Add("INT");
    ((C_Type) ((C_Compiler) X_C.Obj.write).F_TYPE_INT.Obj.write).F_Names.Add("INTEGER");
    ((C_Type) ((C_Compiler) X_C.Obj.write).F_TYPE_INT.Obj.write).F_Kind=(int)1;
    ((C_Type) ((C_Compiler) X_C.Obj.write).F_TYPE_INT.Obj.write).F_Final_name="int";
    ((C_Type) ((C_Compiler) X_C.Obj.write).F_TYPE_INT.Obj.write).F_Type_total_index=(int)3;
    ((C_Type) ((C_Compiler) X_C.Obj.write).F_TYPE_INT.Obj.write).F_Original_type_index=(int)3;
    ((C_Type) ((C_Compiler) X_C.Obj).F_TYPE_INT.Obj).M_CONSTRUCT(); // SP_dot_call
    ((C_Compiler) X_C.Obj.write).F_TYPE_REAL=New().Obj.Assign_hard(((C_Compiler) X_C.Obj.write).F_TYPE_REAL);
    ((C_Compiler) X_C.Obj).F_TYPE_REAL.Ref_dec_hard();
    ((C_Type) ((C_Compiler) X_C.Obj.write).F_TYPE_REAL.Obj.write).F_Names.Add("REAL");
    ((C_Type) ((C_Compiler) X_C.Obj.write).F_TYPE_REAL.Obj.write).F_Kind=(int)2;
    ((C_Type) ((C_Compiler) X_C.Obj.write).F_TYPE_REAL.Obj.write).F_Final_name="double";
    ((C_Type) ((C_Compiler) X_C.Obj.write).F_TYPE_REAL.Obj.write).F_Type_total_index=(int)4;
    ((C_Type) ((C_Compiler) X_C.Obj.write).F_TYPE_REAL.Obj.write).F_Original_type_index=(int)4;
    ((C_Type) ((C_Compiler) X_C.Obj).F_TYPE_REAL.Obj).M_CONSTRUCT(); // SP_dot_call
    ((C_Compiler) X_C.Obj.write).F_TYPE_STR=New().Obj.Assign_hard(((C_Compiler) X_C.Obj.write).F_TYPE_STR);
    ((C_Compiler) X_C.Obj).F_TYPE_STR.Ref_dec_hard();
    ((C_Type) ((C_Compiler) X_C.Obj.write).F_TYPE_STR.Obj.write).F_Names.Add("STR");
    ((C_Type) ((C_Compiler) X_C.Obj.write).F_TYPE_STR.Obj.write).F_Names.Add("STRING");
    ((C_Type) ((C_Compiler) X_C.Obj.write).F_TYPE_STR.Obj.write).F_Kind=(int)3;
    ((C_Type) ((C_Compiler) X_C.Obj.write).F_TYPE_STR.Obj.write).F_Final_name="string";
    ((C_Type) ((C_Compiler) X_C.Obj.write).F_TYPE_STR.Obj.write).F_Type_total_index=(int)5;
    ((C_Type) ((C_Compiler) X_C.Obj.write).F_TYPE_STR.Obj.write).F_Original_type_index=(int)5;
    ((C_Type) ((C_Compiler) X_C.Obj).F_TYPE_STR.Obj).M_CONSTRUCT(); // SP_dot_call
    ((C_Compiler) X_C.Obj.write).F_TYPE_OBJ=New().Obj.Assign_hard(((C_Compiler) X_C.Obj.write).F_TYPE_OBJ);
    ((C_Compiler) X_C.Obj).F_TYPE_OBJ.Ref_dec_hard();
    ((C_Type) ((C_Compiler) X_C.Obj.write).F_TYPE_OBJ.Obj.write).F_Names.Add("{}");
    ((C_Type) ((C_Compiler) X_C.Obj.write).F_TYPE_OBJ.Obj.write).F_Names.Add("{Object}");
    ((C_Type) ((C_Compiler) X_C.Obj.write).F_TYPE_OBJ.Obj.write).F_Kind=(int)5;
    ((C_Type) ((C_Compiler) X_C.Obj.write).F_TYPE_OBJ.Obj.write).F_Final_name="AL4_object";
    ((C_Type) ((C_Compiler) X_C.Obj.write).F_TYPE_OBJ.Obj.write).F_Original_type_index=(int)0;
    ((C_Type) ((C_Compiler) X_C.Obj).F_TYPE_OBJ.Obj).M_CONSTRUCT(); // SP_dot_call
    ((C_Compiler) X_C.Obj.write).F_TYPE_ENUM=New().Obj.Assign_hard(((C_Compiler) X_C.Obj.write).F_TYPE_ENUM);
    ((C_Compiler) X_C.Obj).F_TYPE_ENUM.Ref_dec_hard();
    ((C_Type) ((C_Compiler) X_C.Obj.write).F_TYPE_ENUM.Obj.write).F_Names.Add("{}");
    ((C_Type) ((C_Compiler) X_C.Obj.write).F_TYPE_ENUM.Obj.write).F_Kind=(int)4;
    ((C_Type) ((C_Compiler) X_C.Obj.write).F_TYPE_ENUM.Obj.write).F_Original_type_index=(int)-1;
    ((C_Type) ((C_Compiler) X_C.Obj).F_TYPE_ENUM.Obj).M_CONSTRUCT(); // SP_dot_call
  } catch (System.OutOfMemoryException Q_err ) {
    // An out-of-memory failure part way leaves the types already created on the compiler and the
    // later ones unassigned. It is rethrown only when Recursion_counter exceeds 1.
    AL4.AL4_system.Any_exception(Q_err);
    if (AL4.AL4_system.Recursion_counter>1) throw;
    return ;
  }
  return ;
}

private static int CNT_M_comp=0; //comp C_Type
/// <summary>
/// Reads the compiler from F_Parse's F_Compiler_, giving As_obj NoneObj_C_Compiler as its fallback
/// value.
/// </summary>
public virtual AL4.Ref_obj M_comp() {//return C_Type
  if ((++CNT_M_comp)==unchecked((int)0)) { }
  AL4.Ref_obj R = C_Compiler.NoneObj_C_Compiler.hard_link;
  try {
    R=AL4.AL4_system.As_obj((AL4.Ref_obj) ((C_Parser) F_Parse.Obj).F_Compiler_,C_Compiler.NoneObj_C_Compiler.hard_link).Obj.Assign_hard(R);
    return R;
  } finally { }
}

private static int CNT_M_Compiler=0; //Compiler C_Type
/// <summary>
/// Gives the same result as M_comp; M_Top_base reads the class count through this method.
/// </summary>
public virtual AL4.Ref_obj M_Compiler() {//C_Compiler//return C_Type
  if ((++CNT_M_Compiler)==unchecked((int)0)) { }
  AL4.Ref_obj R = C_Compiler.NoneObj_C_Compiler.hard_link;
  try {
    R=this.M_comp().Obj.Assign_hard(R);
    return R;
  } finally { }
}

private static int CNT_M_Load=0; //Load C_Type
/// <summary>
/// Fills this type from F_Path for compiler X_C. A CCC cache load is tried first unless the
/// compiler defines $CCC as no or save, in any letter case. After a skipped or failed cache load,
/// the source is parsed through C_Source with X_Ascii as its ASCII encoding flag.
/// </summary>
public virtual void M_Load(AL4.Ref_obj X_C,bool X_Ascii)
 {//C_Compiler,bool//P_Compilation
  if ((++CNT_M_Load)==unchecked((int)0)) { }
  AL4.Ref_obj Q_src_0 = C_Source.NoneObj_C_Source.hard_link;
  try {
    // Recorded on every call, whether the type then comes from the cache or from the source.
    F_Time_source=C_File_path.M_Get_file_modified_time_formatted(F_Path);
    // The || short-circuits, so the IndexOf lookup into F_Defined_value runs only when $CCC is
    // defined. With $CCC=Save the lowered value save is in the list, so the cache is skipped. Any
    // other value, or no $CCC at all, tries the cache.
    if (!((C_Compiler)X_C.Obj).F_Defined_name.Contains("$CCC") || !new AL4.FixAStr(new String[]{"no","save"}).Contains(C_String_functions.M_Lower(((C_Compiler) X_C.Obj).F_Defined_value[(((C_Compiler)X_C.Obj).F_Defined_name.IndexOf("$CCC"))]))) {
      // The loader gets a weak reference to the compiler and this type's hard link; a true result
      // from M_Load_ccc ends the load without reading the source.
      F_ccc_load=C_CCC_load.New().Obj.Assign_hard(F_ccc_load);
      F_ccc_load.Ref_dec_hard();
      ((C_CCC_load)F_ccc_load.Obj.write).F_Compiler_=X_C.Obj.Assign_weak(((C_CCC_load)F_ccc_load.Obj.write).F_Compiler_);
      if (((C_CCC_load)F_ccc_load.Obj).M_Load_ccc(hard_link)) {
        // The finally block runs on this return as well.
        return;
      }
    }
    // Drops any loader kept from a failed attempt, so F_ccc_load is the None object whenever the
    // type comes from source.
    F_ccc_load=C_CCC_load.NoneObj_C_CCC_load.hard_link.Obj.Assign_hard(F_ccc_load);
    // The temporary C_Source takes comment removal from the compiler's F_Merge_continued_lines. It
    // checks line length for every extension except .pas, compared in lower case, and loads with
    // this type's hard link and X_C.
    Q_src_0=C_Source.New().Obj.Assign_hard(Q_src_0);
    Q_src_0.Ref_dec_hard();
    ((C_Source)Q_src_0.Obj.write).F_Remove_comments=((C_Compiler)X_C.Obj).F_Merge_continued_lines;
    ((C_Source)Q_src_0.Obj.write).F_Check_len=!C_String_functions.M_Lower(C_File_path.M_Ext(F_Path)).Equals(".pas");
    ((C_Source)Q_src_0.Obj.write).F_Encoding_ascii=X_Ascii;
    ((C_Source)Q_src_0.Obj).M_Load(hard_link,X_C); // SP_dot_call
  } finally { Q_src_0.Ref_dec_hard(); }
  return ;
}

/// <summary>
/// Call counters for the remaining C_Type methods, each a static int starting at zero, following
/// the pattern of CNT_M_Name_of_class.
/// </summary>
static int CNT_M_Handle_header=0; //Handle_header C_Type
static int CNT_M_interprete_attributes_of_class=0; //Interprete_attributes_of_class C_Type
static int CNT_M_err=0; //err C_Type
static int CNT_M_warn=0; //warn C_Type
static int CNT_M_handle_modifier=0; //Handle_modifier C_Type
static int CNT_M_Handle_import=0; //Handle_import C_Type
static int CNT_M_find_ending=0; //find_ending C_Type
static int CNT_M_Handle_base=0; //Handle_base C_Type
static int CNT_M_Precompile=0; //Precompile C_Type
static int CNT_M_do_class_translation=0; //do_class_translation C_Type
static int CNT_M_translate_fields_constants=0; //translate_fields_constants C_Type
static int CNT_M_translate_methods_functions=0; //translate_methods_functions C_Type
static int CNT_M_translate_fun=0; //translate_fun C_Type
static int CNT_M_translate_enums_structures=0; //translate_enums_structures C_Type
static int CNT_M_translate_enum1=0; //translate_enum1 C_Type
static int CNT_M_translate_structure1=0; //translate_structure1 C_Type
static int CNT_M_collect_Ending=0; //collect_Ending C_Type
static int CNT_M_precompile_base=0; //precompile_base C_Type
static int CNT_M_precompile_const=0; //precompile_const C_Type
static int CNT_M_assign_array_of_const=0; //assign_array_of_const C_Type
static int CNT_M_check_constant_not_duplicated=0; //check_constant_not_duplicated C_Type
static int CNT_M_Find_set_of_constants=0; //Find_set_of_constants C_Type
static int CNT_M_check_new_set_of_const=0; //check_new_set_of_const C_Type
static int CNT_M_precompile_var=0; //precompile_var C_Type
static int CNT_M_field_defined_in_base_class=0; //field_defined_in_base_class C_Type
static int CNT_M_precompile_native=0; //precompile_native C_Type
static int CNT_M_precompile_todo=0; //precompile_todo C_Type
static int CNT_M_precompile_table=0; //precompile_table C_Type
static int CNT_M_precompile_enum=0; //precompile_enum C_Type
static int CNT_M_subtype_abandoned_or_deprecated=0; //subtype_abandoned_or_deprecated C_Type
static int CNT_M_is_power_of_two=0; //is_power_of_two C_Type
static int CNT_M_precompile_structure=0; //precompile_structure C_Type
static int CNT_M_modifier_obj_CLAMP=0; //modifier_obj_CLAMP C_Type
static int CNT_M_modifier_obj_INIT=0; //modifier_obj_INIT C_Type
static int CNT_M_precompile_fun=0; //precompile_fun C_Type
static int CNT_M_precompile_override=0; //precompile_override C_Type
static int CNT_M_wait_for_array=0; //wait_for_array C_Type
static int CNT_M_check_names_uniq=0; //check_names_uniq C_Type
static int CNT_M_handle_array_param=0; //handle_array_param C_Type
static int CNT_M_precompile_construct=0; //precompile_construct C_Type
static int CNT_M_precompile_destruct=0; //precompile_destruct C_Type
static int CNT_M_handle_constr_destr=0; //handle_constr_destr C_Type
static int CNT_M_precompile_test=0; //precompile_test C_Type
static int CNT_M_precompile_operator=0; //precompile_operator C_Type
static int CNT_M_skip_to_end_of_fun=0; //skip_to_end_of_fun C_Type
static int CNT_M_precompile_history=0; //precompile_history C_Type
static int CNT_M_history_created_updated=0; //history_created_updated C_Type
static int CNT_M_items_added_fixed_changed=0; //items_added_fixed_changed C_Type
static int CNT_M_skip_string=0; //skip_string C_Type
static int CNT_M_Correspond=0; //Correspond C_Type
static int CNT_M_Can_be_imported=0; //Can_be_imported C_Type
static int CNT_M_method_correspond_types=0; //method_correspond_types C_Type
static int CNT_M_Use_imported=0; //Use_imported C_Type
static int CNT_M_Find_type=0; //Find_type C_Type
static int CNT_M_name_in_nocase=0; //name_in_nocase C_Type
static int CNT_M_Find_enum=0; //Find_enum C_Type
static int CNT_M_find_enum_or_struct=0; //find_enum_or_struct C_Type
static int CNT_M_Find_enum_item=0; //Find_enum_item C_Type
static int CNT_M_Search_enum_item=0; //Search_enum_item C_Type
static int CNT_M_Find_table=0; //Find_table C_Type
static int CNT_M_Find_fun=0; //Find_fun C_Type
static int CNT_M_Find_fun_of_val=0; //Find_fun_of_val C_Type
static int CNT_M_Search_fun=0; //Search_fun C_Type
static int CNT_M_Importing=0; //Importing C_Type
static int CNT_M_provide_hash_table_functions=0; //provide_hash_table_functions C_Type
static int CNT_M_do_search_fun=0; //do_search_fun C_Type
static int CNT_M_Search_test=0; //Search_test C_Type
static int CNT_M_Search_operator=0; //Search_operator C_Type
static int CNT_M_Find_field=0; //Find_field C_Type
static int CNT_M_Search_field=0; //Search_field C_Type
static int CNT_M_Make_final_names=0; //Make_final_names C_Type
static int CNT_M_Set_method_final_name=0; //Set_method_final_name C_Type
static int CNT_M_ancestor_method_final_name=0; //ancestor_method_final_name C_Type
static int CNT_M_make_final_name=0; //make_final_name C_Type
static int CNT_M_class_having_callback_functions_must_not_conflict=0; //class_having_callback_functions_must_not_conflict C_Type
static int CNT_M_Next_final_name=0; //Next_final_name C_Type
static int CNT_M_name_is_used=0; //name_is_used C_Type
static int CNT_M_Calculate_const=0; //Calculate_const C_Type
static int CNT_M_Compile_code=0; //Compile_code C_Type
static int CNT_M_check_field_hides_defined_in_base_classes=0; //check_field_hides_defined_in_base_classes C_Type
static int CNT_M_fix_field_final_name=0; //fix_field_final_name C_Type
static int CNT_M_remove_ending_index=0; //remove_ending_index C_Type
static int CNT_M_Ensure_table_compiled=0; //Ensure_table_compiled C_Type
static int CNT_M_Provide_construct=0; //Provide_construct C_Type
static int CNT_M_Detect_bad=0; //Detect_bad C_Type
static int CNT_M_Detect_descr=0; //Detect_descr C_Type
static int CNT_M_Detect=0; //Detect C_Type
static int CNT_M_Is_descend=0; //Is_descend C_Type
static int CNT_M_Any_case=0; //Any_case C_Type
static int CNT_M_Search_const=0; //Search_const C_Type
static int CNT_M_Check_recursive=0; //Check_recursive C_Type
static int CNT_M_Check_structure_recursive=0; //Check_structure_recursive C_Type
static int CNT_M_add_types_of_struc=0; //add_types_of_struc C_Type
static int CNT_M_Check_tested=0; //Check_tested C_Type
static int CNT_M_color_depending_on_percentage=0; //color_depending_on_percentage C_Type
static int CNT_M_analyse_tests=0; //analyse_tests C_Type
static int CNT_M_Collect_ref=0; //Collect_ref C_Type
static int CNT_M_Check_ref=0; //Check_ref C_Type
static int CNT_M_add_types_ref=0; //add_types_ref C_Type
static int CNT_M_message_hard_ref=0; //message_hard_ref C_Type
static int CNT_M_Has_destructors=0; //Has_destructors C_Type
static int CNT_M_Scan_string_const=0; //Scan_string_const C_Type
static int CNT_M_Create_constants_calc=0; //Create_constants_calc C_Type
static int CNT_M_result_of_type=0; //result_of_type C_Type
static int CNT_M_gen_save_result=0; //gen_save_result C_Type
static int CNT_M_Optimize=0; //Optimize C_Type
static int CNT_M_Save_ccc=0; //Save_ccc C_Type
static int CNT_M_Load_ccc_second_stage=0; //Load_ccc_second_stage C_Type
static int CNT_M_Loaded_from_ccc=0; //Loaded_from_ccc C_Type
static int CNT_M_Get_ccc=0; //Get_ccc C_Type
/// <summary>
/// Counter for M_CONSTRUCT, which M_Init_system_types calls on each built-in type after setting its
/// fields.
/// </summary>
static int CNT_M_CONSTRUCT=0; //CONSTRUCT C_Type
} // end of class C_Type
}
