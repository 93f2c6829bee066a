/*
 * Models one declared variable, parameter or field for the AL4 compiler, along with the parsing
 * and checking steps tied to it. New or New_owned creates the variable with every reference field
 * pointing at a NONE object; it is then bound to its enclosing type or function. M_Parse and
 * M_comp reach the parser and compiler through that binding, so most methods need it set first.
 * M_Handle_modifier reads one modifier from the source into F_Modifier and, for TRAP, collects
 * method names in F_Trap_fun. M_Provide_traps later turns those names into read, write and add
 * traps. Size, whole name and lowered names are computed on demand and cached in fields.
 */
#pragma warning disable

using AL4;

namespace AL4_project
{
public class C_Var : AL4.AL4_object
  {
    /// <summary>
    /// The NONE object of this class; writes made through it are sent to DummyObj_C_Var.
    /// </summary>
    public new static Noneclass_C_Var NoneObj_C_Var;
    public new static Noneclass_C_Var DummyObj_C_Var;
    /// <summary>
    /// Filled by the static constructor with the quoted modifier names.
    /// </summary>
    public static string[] Names_E_var_mod;
    /// <summary>The indices of the variable modifiers, in the order of Names_E_var_mod.</summary>
    public static class E_var_mod { public const int READ = 0, INIT = 1, TRAP = 2, CLAMP = 3, DEBUG_VAR = 4, DEPRECATED_FIELD = 5, ABANDONED_FIELD = 6; }
    public bool F_Is_const;
    public int F_Line;
    public AL4.DynAStr F_Names;
    /// <summary>
    /// Lower-cased copies of F_Names, filled once by M_Provide_names_lowered; empty means not
    /// filled yet.
    /// </summary>
    public AL4.DynAStr F_Names_low;
    /// <summary>
    /// Cache for M_Whole_name; empty means it has not been computed.
    /// </summary>
    public string F_whole_name = "";
    public AL4.Ref_obj F_In_type_;
    public AL4.Ref_obj F_In_fun_;
    public bool F_Is_loop;
    public AL4.Ref_obj F_For_;
    public int F_Local_offset;
    public int F_Field_index;
    public AL4.Ref_obj F_Setter_method_;
    public AL4.Ref_obj F_Redirect_;
    public AL4.Ref_obj F_First_st_;
    public int F_First_index;
    public int F_Last_index;
    public bool F_Cannot_union;
    public bool F_Replaced;
    public AL4.Ref_obj F_Replace_to_;
    public string F_Original_name = "";
    public AL4.Ref_obj F_Corresponding_;
    public bool F_Is_inline_param;
    public bool F_Really_temp;
    /// <summary>
    /// Serial number given by M__Construct from the compiler's F_Total_var counter.
    /// </summary>
    public int F_Total_i;
    public bool F_Declared_in_debug;
    /// <summary>
    /// Read, write and add/delete trap methods, held as weak references and set by M_Provide_traps;
    /// NONE when the field has no trap of that kind.
    /// </summary>
    public AL4.Ref_obj F_Trap_read_;
    public AL4.Ref_obj F_Trap_write_;
    public AL4.Ref_obj F_Trap_add_;
    /// <summary>
    /// Method names from the TRAP(...) modifier, one or two per modifier, resolved to methods later
    /// by M_Provide_traps.
    /// </summary>
    public AL4.DynAStr F_Trap_fun;
    public bool F_Same_name_as_field;
    public bool F_From_LIKE;
    public bool F_Is_param;
    public AL4.Ref_obj F_Type_;
    public string F_Type_n = "";
    /// <summary>
    /// One flag per E_var_mod index, set by M_Handle_modifier.
    /// </summary>
    public AL4.FixABool F_Modifier;
    /// <summary>
    /// Quoted text given to a DEPRECATED or ABANDONED modifier.
    /// </summary>
    public string F_Deprecate = "";
    public bool F_Is_array;
    public bool F_Is_fixed;
    public bool F_Is_temp_fixed;
    public string F_Size_n = "";
    public AL4.Ref_obj F_Size_type_;
    /// <summary>
    /// Cached array size; zero means not computed yet (see M_Provide_size_value).
    /// </summary>
    public int F_Size_value;
    public bool F_Is_native_array;
    public bool F_Used_to_add_to;
    public AL4.DynAObj F_Passed_to_other_;
    public AL4.DynAInt F_Passed_as_param;
    public string F_Constant_value = "";
    public AL4.Ref_obj F_Initial_;
    public bool F_Bool_c;
    public int F_Int_c;
    public double F_Real_c;
    public string F_Str_c = "";
    public AL4.DynAObj F_Items_;
    /// <summary>
    /// Backing field of M_Final_name and M_Set_final_name.
    /// </summary>
    public string F_fFinal_name = "";
    public bool F_Used_for_r;
    public bool F_Used_for_w;
    public int F_Count_ref;
    public bool F_Assigned;
    public AL4.Ref_obj F_Function_param_;
    public bool F_Is_stored_param;
    public static AL4.FixAStr DATA;
    static int CNT_M_Provide_names_lowered = 0;
    static int CNT_M_Whole_name = 0;
    static int CNT_M__Construct = 0;
    static int CNT_M_Parse = 0;
    static int CNT_M_comp = 0;
    static int CNT_M_Is_pub = 0;
    static int CNT_M_Is_weak = 0;
    static int CNT_M_Provide_size_value = 0;
    static int CNT_M_calculate_size_value = 0;
    static int CNT_M_Final_name = 0;
    static int CNT_M_Set_final_name = 0;
    static int CNT_M_Handle_modifier = 0;
    static int CNT_M_Provide_traps = 0;
    static C_Var ()
        {
        Names_E_var_mod = new string[] {
              "'READ'",
              "'INIT'",
              "'TRAP'",
              "'CLAMP'",
              "'DEBUG_VAR'",
              "'DEPRECATED_FIELD'",
              "'ABANDONED_FIELD'"};
        DATA = new FixAStr (new string[] {
              "*/",
              "",
              ""});
        }
    /// <summary>
    /// Typed access to the object that writes go to; for the NONE object this is the dummy set by
    /// init_class_C_Var, so writes through NONE land on the dummy.
    /// </summary>
    public new C_Var Write
      {
      get { return (C_Var)write; }
      set { write = value; }
      }
    /// <summary>
    /// Creates a variable with default field values and returns its hard link. Reference fields
    /// point to their class's NONE object instead of null, so callers test them with
    /// AL4_system.Is_none. New reads the NONE objects of C_Var, C_Type, C_Fun, C_For, C_Statement
    /// and C_Expr, so those classes must be initialised first.
    /// </summary>
    public static Ref_obj New () //#GEN-3
      {
      C_Var R = new C_Var ();
      R.hard_link = new Ref_obj (R, 2);
      R.weak_link = new Ref_obj (R, 1);
      R.Write = R;
      R.F_Is_const = false;
      R.F_Line = 0;
      R.F_Names = new DynAStr ();
      R.F_Names_low = new DynAStr ();
      R.F_whole_name = "";
      R.F_In_type_ = C_Type.NoneObj_C_Type.hard_link;
      R.F_In_fun_ = C_Fun.NoneObj_C_Fun.hard_link;
      R.F_Is_loop = false;
      R.F_For_ = C_For.NoneObj_C_For.hard_link;
      R.F_Local_offset = 0;
      R.F_Field_index = 0;
      R.F_Setter_method_ = C_Fun.NoneObj_C_Fun.hard_link;
      R.F_Redirect_ = C_Var.NoneObj_C_Var.hard_link;
      R.F_First_st_ = C_Statement.NoneObj_C_Statement.hard_link;
      R.F_First_index = 0;
      R.F_Last_index = 0;
      R.F_Cannot_union = false;
      R.F_Replaced = false;
      R.F_Replace_to_ = C_Var.NoneObj_C_Var.hard_link;
      R.F_Original_name = "";
      R.F_Corresponding_ = C_Var.NoneObj_C_Var.hard_link;
      R.F_Is_inline_param = false;
      R.F_Really_temp = false;
      R.F_Total_i = 0;
      R.F_Declared_in_debug = false;
      R.F_Trap_read_ = C_Fun.NoneObj_C_Fun.hard_link;
      R.F_Trap_write_ = C_Fun.NoneObj_C_Fun.hard_link;
      R.F_Trap_add_ = C_Fun.NoneObj_C_Fun.hard_link;
      R.F_Trap_fun = new DynAStr ();
      R.F_Same_name_as_field = false;
      R.F_From_LIKE = false;
      R.F_Is_param = false;
      R.F_Type_ = C_Type.NoneObj_C_Type.hard_link;
      R.F_Type_n = "";
      // Seven flags, one per E_var_mod constant from READ to ABANDONED_FIELD.
      R.F_Modifier = new FixABool (7);
      R.F_Deprecate = "";
      R.F_Is_array = false;
      R.F_Is_fixed = false;
      R.F_Is_temp_fixed = false;
      R.F_Size_n = "";
      R.F_Size_type_ = C_Type.NoneObj_C_Type.hard_link;
      R.F_Size_value = 0;
      R.F_Is_native_array = false;
      R.F_Used_to_add_to = false;
      R.F_Passed_to_other_ = new DynAObj (C_Fun.NoneObj_C_Fun.hard_link);
      R.F_Passed_as_param = new DynAInt ();
      R.F_Constant_value = "";
      R.F_Initial_ = C_Expr.NoneObj_C_Expr.hard_link;
      R.F_Bool_c = false;
      R.F_Int_c = 0;
      R.F_Real_c = 0.0;
      R.F_Str_c = "";
      R.F_Items_ = new DynAObj (C_Var.NoneObj_C_Var.hard_link);
      R.F_fFinal_name = "";
      R.F_Used_for_r = false;
      R.F_Used_for_w = false;
      R.F_Count_ref = 0;
      R.F_Assigned = false;
      R.F_Function_param_ = C_Fun.NoneObj_C_Fun.hard_link;
      R.F_Is_stored_param = false;
      return R.hard_link;
      }
    /// <summary>
    /// Same as New, then hands the new object to owner through Owned_by.
    /// </summary>
    public static Ref_obj New_owned (Ref_obj owner) //#GEN-3
      {
      Ref_obj R;
      R = New ();
      R.Obj.Owned_by (owner);
      return R;
      }
    /// <summary>
    /// Builds the NONE and dummy objects and routes writes on NONE to the dummy. Must run before
    /// C_Var.New, which copies NoneObj_C_Var.hard_link into several fields.
    /// </summary>
    public static void init_class_C_Var ()
        {
        NoneObj_C_Var = (Noneclass_C_Var)Noneclass_C_Var.New ().Obj;
        DummyObj_C_Var = (Noneclass_C_Var)Noneclass_C_Var.New ().Obj;
        NoneObj_C_Var.write = DummyObj_C_Var;
        }
    public override AL4_object NONE_base_obj ()
        {
        return null;
        }
    public override Ref_obj NONE_obj_instance ()
        {
        return NoneObj_C_Var.hard_link;
        }
    /// <summary>
    /// Fills F_Names_low with the lower-cased form of each name in F_Names, in the same order, so
    /// ["Foo","Bar"] gives ["foo","bar"]. It returns at once if the list already holds any entry,
    /// so later changes to F_Names are not reflected.
    /// </summary>
    public virtual void M_Provide_names_lowered () //#GEN-3
      {
      if (++CNT_M_Provide_names_lowered == 0)
        {
        // #place[D AL4/A4l_compiler C_Var Provide_names_lowered]
        }
      string I_S;
      I_S = "";
      try{
        if (F_Names_low.Count > 0)
          return;
        for (int I = 0, fmax_6 = F_Names.Count; I < fmax_6; I++)
          {
          I_S = F_Names[I];
          F_Names_low.Add (C_String_functions.M_Lower (I_S));
          }
        }
      catch (System.OutOfMemoryException e)
        {
        // Out-of-memory is reported through Any_exception. It is rethrown only when
        // Recursion_counter exceeds 1; otherwise the method returns with the list possibly only
        // partly filled.
        AL4_system.Any_exception (e);
        if (AL4_system.Recursion_counter > 1)
          throw;
        return;
        }
      finally
        {
        }
      }
    /// <summary>
    /// Joins F_Names through C_Text_parser.M_Whole_name_of and caches the result in F_whole_name.
    /// An empty cache means not computed, so a name that joins to an empty string is recomputed on
    /// each call.
    /// </summary>
    public virtual string M_Whole_name () //#GEN-3
      {
      if (++CNT_M_Whole_name == 0)
        {
        // #place[D AL4/A4l_compiler C_Var Whole_name]
        }
      string R;
      R = "";
      if (!F_whole_name.Equals (""))
        {
        R = F_whole_name;
        return R;
        }
      F_whole_name = C_Text_parser.M_Whole_name_of (F_Names);
      R = F_whole_name;
      return R;
      }
    /// <summary>
    /// Numbers variables consecutively in construction order. F_Total_i takes the compiler's
    /// current F_Total_var, which is then raised by one. The compiler is found through M_Parse, so
    /// F_In_type_ or F_In_fun_ must be set before this runs.
    /// </summary>
    public virtual void M__Construct () //#GEN-3
      {
      if (++CNT_M__Construct == 0)
        {
        // #place[D AL4/A4l_compiler C_Var _Construct]
        }
      F_Total_i = ((C_Compiler)(M_comp ().Obj)).F_Total_var;
      ((C_Compiler)(M_comp ().Obj.write)).F_Total_var =
            ((C_Compiler)(M_comp ().Obj)).F_Total_var + 1;
      // A variable created while its function has F_Compiling_like set is marked F_From_LIKE.
      if (!AL4_system.Is_none (F_In_fun_) &&
            ((C_Fun)(F_In_fun_.Obj)).F_Compiling_like)
        F_From_LIKE = true;
      }
    /// <summary>
    /// Chooses the parser for this variable. A field of a class uses that class's parser, and a
    /// field of a structure uses the parser of the class that holds the structure. Any other kind
    /// of F_In_type_ falls back to the parser of F_In_fun_.
    /// </summary>
    public virtual Ref_obj M_Parse () //#GEN-3
      {
      if (++CNT_M_Parse == 0)
        {
        // #place[D AL4/A4l_compiler C_Var Parse]
        }
      Ref_obj R;
      R = C_Parser.NoneObj_C_Parser.hard_link;
      try{
        if (((C_Type)(F_In_type_.Obj)).F_Kind == C_Type.E_kind_type.CLASS)
          R = ((C_Parser)(((C_Type)(F_In_type_.Obj)).F_Parse.Obj)).
                    Assign_hard (R);
        else if (((C_Type)(F_In_type_.Obj)).F_Kind == C_Type.E_kind_type.STRUCTURE)
          R = ((C_Parser)(((C_Type)(((C_Type)(F_In_type_.Obj)).F_In_class_.Obj)).F_Parse.Obj)).
                    Assign_hard (R);
        else
          R = ((C_Parser)(((C_Fun)(F_In_fun_.Obj)).F_Parse.Obj)).
                    Assign_hard (R);
        return R;
        }
      finally
        {
        }
      }
    /// <summary>
    /// Reaches the compiler through the chosen parser's F_Compiler_, cast with As_obj to
    /// C_Compiler, with the NONE compiler as fallback.
    /// </summary>
    public virtual Ref_obj M_comp () //#GEN-3
      {
      if (++CNT_M_comp == 0)
        {
        // #place[D AL4/A4l_compiler C_Var comp]
        }
      Ref_obj R;
      R = C_Compiler.NoneObj_C_Compiler.hard_link;
      try{
        R = ((C_Compiler)(AL4_system.As_obj (((C_Parser)(M_Parse ().Obj)).F_Compiler_, C_Compiler.NoneObj_C_Compiler.hard_link).Obj)).
                  Assign_hard (R);
        return R;
        }
      finally
        {
        }
      }
    /// <summary>UP<br />
    /// routine decides if the name is PUBLIC or PRIVATE<br />
    ///  PUBLIC indentifiers must begin from upper case</summary>
    public virtual bool M_Is_pub () //#GEN-3
      {
      if (++CNT_M_Is_pub == 0)
        {
        // #place[D AL4/A4l_compiler C_Var Is_pub]
        }
      bool R;
      R = false;
      // Compares the first symbol of the first name with the first symbol of its upper-cased form.
      // "Count" gives "C" against "C" and is public; "count" gives "c" against "C" and is private.
      // F_Names must hold at least one name.
      R = AL4_system.Single_symbol (F_Names[0], 0).Equals (AL4_system.Single_symbol (C_String_functions.M_Upper (F_Names[0]), 0));
      return R;
      }
    /// <summary>UP<br />
    /// routine decides if the field is weak</summary>
    public virtual bool M_Is_weak () //#GEN-3
      {
      if (++CNT_M_Is_weak == 0)
        {
        // #place[D AL4/A4l_compiler C_Var Is_weak]
        }
      bool R;
      R = false;
      // True when the last symbol of the first name is an underscore, so "Owner_" is weak and
      // "Owner" is not.
      R = AL4_system.Single_symbol (F_Names[0], F_Names[0].Length - 1).Equals ("_");
      return R;
      }
    /// <summary>
    /// Returns F_Size_value, computing it from F_Size_n on first use. Zero doubles as "not
    /// computed", so a size that computes to zero is recalculated on every call.
    /// </summary>
    public virtual int M_Provide_size_value () //#GEN-3
      {
      if (++CNT_M_Provide_size_value == 0)
        {
        // #place[D AL4/A4l_compiler C_Var Provide_size_value]
        }
      int R;
      R = 0;
      if (F_Size_value == 0)
        {
        F_Size_value = M_calculate_size_value (F_Size_n);
        }
      R = F_Size_value;
      return R;
      }
    /// <summary>
    /// Turns a size text into a count. Text beginning with "{" names an enumeration, and the size
    /// is its item count, so an enumeration with three items gives 3. Other text goes through
    /// C_Fun.M_ToInt, so "8" gives 8. A result not above zero, such as from "0", is reported as an
    /// error and returned as is.
    /// </summary>
    public virtual int M_calculate_size_value (string X_S) //#GEN-3
      {
      if (++CNT_M_calculate_size_value == 0)
        {
        // #place[D AL4/A4l_compiler C_Var calculate_size_value]
        }
      int R;
      Ref_obj cl;
      Ref_obj enum_type;
      R = 0;
      cl = C_Type.NoneObj_C_Type.hard_link;
      enum_type = C_Type.NoneObj_C_Type.hard_link;
      try{
        if (AL4_system.Single_symbol (X_S, 0).Equals ("{"))
          {
          cl = C_Type.NoneObj_C_Type.hard_link.Obj.Assign_hard(cl);
          cl = F_In_type_.Obj.Assign_hard(cl);
          // A local array has no F_In_type_; its enumeration is found in its function's class.
          if (AL4_system.Is_none (cl))
            cl = ((C_Fun)(F_In_fun_.Obj)).M_Class().Obj.Assign_hard(cl);
          // Enumerations are looked up in a class, so a structure is replaced by the class that
          // holds it.
          if (((C_Type)(cl.Obj)).F_Kind == C_Type.E_kind_type.STRUCTURE)
            cl = ((C_Type)(((C_Type)(cl.Obj)).F_In_class_.Obj)).
                      Assign_hard (cl);
          // M_Find_type receives the whole size text, opening brace included.
          enum_type = ((C_Type)(((C_Type)(cl.Obj)).M_Find_type (X_S).Obj)).
                     Assign_hard (enum_type);
          // Both checks report through the class parser's M_Err.
          if (AL4_system.Is_none (enum_type))
            ((C_Parser)(((C_Type)(cl.Obj)).F_Parse.Obj)).M_Err ("Enumeration type was not found: " + X_S);
          if (!(((C_Type)(enum_type.Obj)).F_Kind == C_Type.E_kind_type.ENUM))
            ((C_Parser)(((C_Type)(cl.Obj)).F_Parse.Obj)).M_Err ("Type is not a enumeration: " + X_S);
          R = ((C_Type)(enum_type.Obj)).F_Items.Count;
          return R;
          }
        R = C_Fun.M_ToInt (X_S);
        if (!(R > 0))
          {
          // The error is reported through the parser of the field's class, or of the structure's
          // owning class.
          cl = F_In_type_.Obj.Assign_hard(cl);
          if (((C_Type)(cl.Obj)).F_Kind == C_Type.E_kind_type.STRUCTURE)
            cl = ((C_Type)(((C_Type)(cl.Obj)).F_In_class_.Obj)).
                      Assign_hard (cl);
          ((C_Parser)(((C_Type)(cl.Obj)).F_Parse.Obj)).M_Err ("Array size value must be greater then 0");
          }
        return R;
        }
      finally
        {
        // Ref_dec_hard is called on both local references whichever way the method is left.
        cl.Ref_dec_hard ();
        enum_type.Ref_dec_hard ();
        }
      }
    public virtual string M_Final_name () //#GEN-3
      {
      if (++CNT_M_Final_name == 0)
        {
        // #place[D AL4/A4l_compiler C_Var Final_name]
        }
      string R;
      R = "";
      R = F_fFinal_name;
      return R;
      }
    public virtual void M_Set_final_name (string X_New) //#GEN-3
      {
      if (++CNT_M_Set_final_name == 0)
        {
        // #place[D AL4/A4l_compiler C_Var Set_final_name]
        }
      F_fFinal_name = X_New;
      }
    /// <summary>
    /// Reads one modifier identifier from the parser and records it in F_Modifier. Names are
    /// upper-cased and aliased: INITIALIZY or INIT, READONLY or READ, DEPRECATED to
    /// DEPRECATED_FIELD, ABANDONED to ABANDONED_FIELD, DEBUG to DEBUG_VAR. TRAP, DEPRECATED and
    /// ABANDONED then read their parenthesised arguments from the same parser, so the arguments
    /// must follow the name in the source.
    /// </summary>
    public virtual void M_Handle_modifier () //#GEN-3
      {
      if (++CNT_M_Handle_modifier == 0)
        {
        // #place[D AL4/A4l_compiler C_Var Handle_modifier]
        }
      string mod_name;
      int I;
      string S;
      int P;
      mod_name = "";
      I = 0;
      S = "";
      P = 0;
      try{
        mod_name = C_String_functions.M_Upper (((C_Parser)(M_Parse ().Obj)).M_Ident ());
        switch (mod_name)
          {
          case "INITIALIZY": case "INIT":
            I = (int)E_var_mod.INIT;
            break;
          case "READONLY": case "READ":
            I = (int)E_var_mod.READ;
            break;
          case "TRAP":
            I = (int)E_var_mod.TRAP;
            break;
          case "CLAMP":
            I = (int)E_var_mod.CLAMP;
            break;
          case "DEPRECATED":
            I = (int)E_var_mod.DEPRECATED_FIELD;
            break;
          case "ABANDONED":
            I = (int)E_var_mod.ABANDONED_FIELD;
            break;
          case "DEBUG":
            I = (int)E_var_mod.DEBUG_VAR;
            break;
          // An unknown name is reported through the compiler's M_Error and leaves F_Modifier
          // unchanged.
          default:
            ((C_Compiler)(M_comp ().Obj)).M_Error ("Unknown variable modifier: " + mod_name);
            return;
          }
        F_Modifier[I] = true;
        // TRAP, DEPRECATED and ABANDONED need a field, that is a variable whose F_In_type_ is set.
        if (new FixAInt (new int[] {
              (int)E_var_mod.TRAP,
              (int)E_var_mod.DEPRECATED_FIELD,
              (int)E_var_mod.ABANDONED_FIELD}).Contains (I))
          {
          if (AL4_system.Is_none (F_In_type_))
            ((C_Parser)(M_Parse ().Obj)).M_Err (mod_name + " is applicable only to fields");
          }
        switch (I)
          {
          // INIT and READ take no arguments; the flag alone records them.
          case (int)E_var_mod.INIT: case (int)E_var_mod.READ:
            break;
          // Parses TRAP(name) or TRAP(name, name), appending each name to F_Trap_fun; the names
          // become methods only in M_Provide_traps.
          case (int)E_var_mod.TRAP:
            ((C_Parser)(M_Parse ().Obj)).M_Wait ("(");
            S = ((C_Parser)(M_Parse ().Obj)).M_Ident ();
            F_Trap_fun.Add (S);
            if (((C_Parser)(M_Parse ().Obj)).M_Symbol (","))
              {
              S = ((C_Parser)(M_Parse ().Obj)).M_Ident ();
              F_Trap_fun.Add (S);
              }
            ((C_Parser)(M_Parse ().Obj)).M_Wait (")");
            break;
          case (int)E_var_mod.CLAMP:
            // F_Is_fixed must already be set, so the array part of the declaration has to be
            // parsed before a CLAMP modifier.
            if (!F_Is_fixed)
              ((C_Parser)(M_Parse ().Obj)).M_Err ("Only fixed array can be clamping");
            break;
          // Parses ('text'). P marks the position after the opening quote and M_Skip_to moves to
          // the closing one. F_Deprecate is then cut from the single source line F_Source[F_Line]
          // between those positions, so DEPRECATED('use Size') stores use Size.
          case (int)E_var_mod.DEPRECATED_FIELD: case (int)E_var_mod.ABANDONED_FIELD:
            ((C_Parser)(M_Parse ().Obj)).M_Wait ("(");
            ((C_Parser)(M_Parse ().Obj)).M_Wait ("'");
            P = ((C_Parser)(M_Parse ().Obj)).F_Pos;
            ((C_Parser)(M_Parse ().Obj)).M_Skip_to ("'");
            F_Deprecate = AL4_system.Substring (((C_Parser)(M_Parse ().Obj)).F_Source[((C_Parser)(M_Parse ().Obj)).F_Line], P, ((C_Parser)(M_Parse ().Obj)).F_Pos - 1);
            ((C_Parser)(M_Parse ().Obj)).M_Wait ("'");
            ((C_Parser)(M_Parse ().Obj)).M_Wait (")");
            // The flag was set above, so the second of DEPRECATED and ABANDONED on one field
            // triggers this error.
            if (F_Modifier[(int)E_var_mod.ABANDONED_FIELD] && F_Modifier[(int)E_var_mod.DEPRECATED_FIELD])
              ((C_Parser)(M_Parse ().Obj)).M_Err ("Field can be either abandoned or deprecated, not both");
            break;
          case (int)E_var_mod.DEBUG_VAR:
            break;
          }
        }
      catch (System.OutOfMemoryException e)
        {
        AL4_system.Any_exception (e);
        if (AL4_system.Recursion_counter > 1)
          throw;
        return;
        }
      finally
        {
        }
      }
    /// <summary>
    /// Resolves the names in F_Trap_fun to methods of the field's class and sorts each into the
    /// read, write or add/delete trap by its parameters. It returns at once without names or once
    /// any trap is set, so a second call does nothing. While it runs, the compiler's current class
    /// and the parser's line are switched to the field's, so errors point at the field's
    /// declaration; each is restored in a finally block.
    /// </summary>
    public virtual void M_Provide_traps () //#GEN-3
      {
      if (++CNT_M_Provide_traps == 0)
        {
        // #place[D AL4/A4l_compiler C_Var Provide_traps]
        }
      Ref_obj cl;
      string I_S;
      Ref_obj fun;
      Ref_obj one;
      Ref_obj two;
      Ref_obj three;
      Ref_obj use;
      cl = C_Type.NoneObj_C_Type.hard_link;
      I_S = "";
      fun = C_Fun.NoneObj_C_Fun.hard_link;
      one = C_Fun.NoneObj_C_Fun.hard_link;
      two = C_Fun.NoneObj_C_Fun.hard_link;
      three = C_Fun.NoneObj_C_Fun.hard_link;
      use = C_Fun.NoneObj_C_Fun.hard_link;
      try{
        if (F_Trap_fun.Count == 0)
          {
            return;
          }
        if (!AL4_system.Is_none (F_Trap_read_) ||
              !AL4_system.Is_none (F_Trap_write_) ||
              !AL4_system.Is_none (F_Trap_add_))
          {
            return;
          }
        Ref_obj saved_class = ((C_Compiler)(M_comp ().Obj)).F_Current_class;
        try{
          ((C_Compiler)(M_comp ().Obj.write)).F_Current_class =
                    F_In_type_.Obj.Assign_hard(((C_Compiler)(M_comp ().Obj.write)).F_Current_class);
          int saved_line = ((C_Parser)(M_Parse ().Obj)).F_Line;
          try{
            ((C_Parser)(M_Parse ().Obj.write)).F_Line = F_Line;
            cl = F_In_type_.Obj.Assign_hard(cl);
            // Trap methods live in a class, so a structure is replaced by the class that holds it.
            if (((C_Type)(cl.Obj)).F_Kind == C_Type.E_kind_type.STRUCTURE)
              cl = ((C_Type)(((C_Type)(cl.Obj)).F_In_class_.Obj)).
                        Assign_hard (cl);
            for (int
                    fcnt_7 = F_Trap_fun.Count,
                    n = 0;
                  n < fcnt_7;
                  n++
                )
              {
              I_S =  F_Trap_fun[n];
              // The compiler's current function is cleared to NONE for the lookup and restored
              // afterwards.
              Ref_obj saved_fun = ((C_Compiler)(M_comp ().Obj)).F_Current_fun;
              try{
                ((C_Compiler)(M_comp ().Obj.write)).F_Current_fun = C_Fun.NoneObj_C_Fun.hard_link.Obj.Assign_hard(((C_Compiler)(M_comp ().Obj.write)).F_Current_fun);
                fun = ((C_Type)(cl.Obj)).M_Find_fun (I_S, false).Obj.
                          Assign_hard (fun);
                if (!((C_Fun)(fun.Obj)).F_Modifiers[C_Fun.E_fun_mod.TRAP])
                  ((C_Parser)(M_Parse ().Obj)).M_Err ("Method specified in TRAP modifier for a variable must have the modifier TRAP too");
                }
              finally
                {
                ((C_Compiler)(M_comp ().Obj.write)).F_Current_fun = saved_fun.Obj.Assign_hard(((C_Compiler)(M_comp ().Obj)).F_Current_fun);
                }
              // For the per-method checks the current class is cl, the owning class, rather than
              // the structure.
              Ref_obj saved_class_2 = ((C_Compiler)(M_comp ().Obj)).F_Current_class;
              try{
                ((C_Compiler)(M_comp ().Obj.write)).F_Current_class = cl.Obj.Assign_hard(((C_Compiler)(M_comp ().Obj.write)).F_Current_class);
                int saved_line_2 = ((C_Parser)(M_Parse ().Obj)).F_Line;
                try{
                  ((C_Parser)(M_Parse ().Obj.write)).F_Line = F_Line;
                  // The method must belong to the same class as the field and must not be static.
                  if ((((C_Fun)(fun.Obj)).M_Class () != cl))
                    ((C_Parser)(M_Parse ().Obj)).M_Err ("Trap method should be in the same class as a trapped field");
                  if (((C_Fun)(fun.Obj)).F_Modifiers[C_Fun.E_fun_mod.STATIC])
                    ((C_Parser)(M_Parse ().Obj)).M_Err ("Trap function should be the method rather then the static function");
                  // Reset on each pass so only the current method's signature decides its kind.
                  one = C_Fun.NoneObj_C_Fun.hard_link.Obj.Assign_hard(one);
                  two = C_Fun.NoneObj_C_Fun.hard_link.Obj.Assign_hard(two);
                  three = C_Fun.NoneObj_C_Fun.hard_link.Obj.Assign_hard(three);
                  // The signature selects the trap kind. For an array field, (INT) reads, (INT,
                  // field type) writes and (BOOL, INT) adds or deletes. For a scalar field, ()
                  // reads and (field type) writes, with the field's type object compared by
                  // reference. A scalar with TRAP(Get, Set), where Get has no parameters and Set
                  // takes one of the field's type, gets Get as read and Set as write.
                  if (F_Is_array &&
                        ((C_Fun)(fun.Obj)).F_Param.Count == 1 &&
                        ((C_Type)(((C_Var)(((C_Fun)(fun.Obj)).F_Param[0].Obj)).F_Type_.Obj)).F_Kind == C_Type.E_kind_type.INT)
                    one = fun.Obj.Assign_hard(one);
                  else if (F_Is_array &&
                             ((C_Fun)(fun.Obj)).F_Param.Count == 2 &&
                             ((C_Type)(((C_Var)(((C_Fun)(fun.Obj)).F_Param[0].Obj)).F_Type_.Obj)).F_Kind == C_Type.E_kind_type.INT &&
                             ((C_Var)(((C_Fun)(fun.Obj)).F_Param[1].Obj)).F_Type_ == F_Type_)
                    two = fun.Obj.Assign_hard(two);
                  else if (!F_Is_array &&
                             ((C_Fun)(fun.Obj)).F_Param.Count == 0)
                    one = fun.Obj.Assign_hard(one);
                  else if (!F_Is_array &&
                             ((C_Fun)(fun.Obj)).F_Param.Count == 1 &&
                             ((C_Var)(((C_Fun)(fun.Obj)).F_Param[0].Obj)).F_Type_ == F_Type_)
                    two = fun.Obj.Assign_hard(two);
                  else if (F_Is_array &&
                             ((C_Fun)(fun.Obj)).F_Param.Count == 2 &&
                             ((C_Type)(((C_Var)(((C_Fun)(fun.Obj)).F_Param[0].Obj)).F_Type_.Obj)).F_Kind == C_Type.E_kind_type.BOOL &&
                             ((C_Type)(((C_Var)(((C_Fun)(fun.Obj)).F_Param[1].Obj)).F_Type_.Obj)).F_Kind == C_Type.E_kind_type.INT)
                    three = fun.Obj.Assign_hard(three);
                  if (AL4_system.Is_none (one) && AL4_system.Is_none (two) &&
                        AL4_system.Is_none (three))
                    {
                    if (F_Is_array)
                      ((C_Parser)(M_Parse ().Obj)).M_Err ("Trap function for an array must have either a single INT parameter or two parameters the first INT and the second the same type as the field or the first BOOL and the second INT");
                    else
                      ((C_Parser)(M_Parse ().Obj)).M_Err ("Trap function for a scalar must have either no parameters or a single parameter of the same type as the field");
                    }
                  // Each trap kind may be set once per field. In debugging mode the method's
                  // F_Usage_count is raised by one, and use keeps a hard link to the method for
                  // the single-field check below.
                  if (!AL4_system.Is_none (one))
                    {
                    if (!AL4_system.Is_none (F_Trap_read_))
                      ((C_Parser)(M_Parse ().Obj)).M_Err ("Read trap method is set more then once for a field " +
                               F_Names[0]);
                    // The field keeps only a weak reference to its trap method.
                    F_Trap_read_ = one.Obj.Assign_weak(F_Trap_read_);
                    if (((C_Compiler)(M_comp ().Obj)).F_Debugging)
                      ((C_Fun)(F_Trap_read_.Obj.write)).F_Usage_count =
                            ((C_Fun)(F_Trap_read_.Obj)).F_Usage_count + 1;
                    use = one.Obj.Assign_hard(use);
                    }
                  else if (!AL4_system.Is_none (two))
                    {
                    if (!AL4_system.Is_none (F_Trap_write_))
                      ((C_Parser)(M_Parse ().Obj)).M_Err ("Write trap method is set more then once for a field " +
                               F_Names[0]);
                    F_Trap_write_ = two.Obj.Assign_weak(F_Trap_write_);
                    if (((C_Compiler)(M_comp ().Obj)).F_Debugging)
                      ((C_Fun)(F_Trap_write_.Obj.write)).F_Usage_count =
                            ((C_Fun)(F_Trap_write_.Obj)).F_Usage_count + 1;
                    use = two.Obj.Assign_hard(use);
                    }
                  else if (!AL4_system.Is_none (three))
                    {
                    if (!AL4_system.Is_none (F_Trap_add_))
                      ((C_Parser)(M_Parse ().Obj)).M_Err ("Add/delete trap method is set more then once for a field " +
                               F_Names[0]);
                    F_Trap_add_ = three.Obj.Assign_weak(F_Trap_add_);
                    if (((C_Compiler)(M_comp ().Obj)).F_Debugging)
                      ((C_Fun)(F_Trap_add_.Obj.write)).F_Usage_count =
                            ((C_Fun)(F_Trap_add_.Obj)).F_Usage_count + 1;
                    use = three.Obj.Assign_hard(use);
                    }
                  // A trap method may serve one field only: its F_Trap_field must be NONE or this
                  // variable, and it is then set to this variable.
                  if (((C_Fun)(use.Obj)).F_Trap_field != hard_link &&
                        !AL4_system.Is_none (((C_Fun)(use.Obj)).F_Trap_field))
                    ((C_Parser)(M_Parse ().Obj)).M_Err ("Trap function can be used to trap only a single field");
                  ((C_Fun)(use.Obj.write)).F_Trap_field =
                        hard_link.Obj.Assign_hard (((C_Fun)(use.Obj.write)).F_Trap_field);
                  }
                finally
                  {
                  ((C_Parser)(M_Parse ().Obj.write)).F_Line = saved_line_2;
                  }
                }
              finally
                {
                ((C_Compiler)(M_comp ().Obj.write)).F_Current_class = saved_class_2.Obj.Assign_hard(((C_Compiler)(M_comp ().Obj)).F_Current_class);
                }
              }
            }
          finally
            {
            ((C_Parser)(M_Parse ().Obj.write)).F_Line = saved_line;
            }
          }
        finally
          {
          ((C_Compiler)(M_comp ().Obj.write)).F_Current_class = saved_class.Obj.Assign_hard(((C_Compiler)(M_comp ().Obj)).F_Current_class);
          }
        }
      finally
        {
        // Every local reference is released with Ref_dec_hard, including on early returns.
        cl.Ref_dec_hard ();
        fun.Ref_dec_hard ();
        one.Ref_dec_hard ();
        two.Ref_dec_hard ();
        three.Ref_dec_hard ();
        use.Ref_dec_hard ();
        }
      }
  }
} // package AL4_project
