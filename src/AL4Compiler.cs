using System;
using AL4;
using System.Runtime.CompilerServices;

namespace AL4_project
{
public partial class C_Compiler : AL4_object
{
    /// <summary>
    /// Reports a side-effect ordering error at the exact place of expression X_E. It temporarily
    /// points the compiler's current class and function at X_F's class and X_F, and the parser's
    /// line and position at X_St and X_E. It then calls M_Error and restores all four values. The
    /// compiler and the parser are both reached through X_F's class, so X_F must belong to a class
    /// that has a compiler and a parser.
    /// </summary>
    public static void M_side_effects_in_expr(AL4.Ref_obj X_F, AL4.Ref_obj X_St, AL4.Ref_obj X_E)
    {
        // Counts calls of this method; the branch body is empty, so only the increment has any
        // effect.
        if((++CNT_M_side_effects_in_expr) == 0)
        {
        }
        // The current class is saved before the try so that the finally can put it back even when
        // M_Error throws. Reads go through .Obj while every assignment goes through .Obj.write.
        AL4.Ref_obj COMP = ((C_Compiler)((C_Type) ((C_Fun) X_F.Obj).M_Class().Obj).M_Compiler().Obj).F_Current_class;
        // Assign_hard receives the field's previous reference, and its result becomes the new
        // field value. The restore in the finally uses the same pattern with the saved COMP.
        try
        {
            ((C_Compiler)((C_Type) ((C_Fun) X_F.Obj).M_Class().Obj).M_Compiler().Obj.write).F_Current_class = ((C_Fun) X_F.Obj).M_Class().Obj.Assign_hard(((C_Compiler)((C_Type) ((C_Fun) X_F.Obj).M_Class().Obj).M_Compiler().Obj.write).F_Current_class);
            // The current function is saved one level deeper, so the restores run in reverse
            // order: position, line, function, then class.
            AL4.Ref_obj COMP_fun = ((C_Compiler)((C_Type) ((C_Fun) X_F.Obj).M_Class().Obj).M_Compiler().Obj).F_Current_fun;
            try
            {
                ((C_Compiler)((C_Type) ((C_Fun) X_F.Obj).M_Class().Obj).M_Compiler().Obj.write).F_Current_fun = X_F.Obj.Assign_hard(((C_Compiler)((C_Type) ((C_Fun) X_F.Obj).M_Class().Obj).M_Compiler().Obj.write).F_Current_fun);
                // The parser line is saved as an int, and the outer finally writes it back after
                // the nested finally has restored the position.
                int line = (int)((C_Parser)((C_Type) ((C_Fun) X_F.Obj).M_Class().Obj).F_Parse.Obj).F_Line;
                try
                {
                    ((C_Parser)((C_Type) ((C_Fun) X_F.Obj).M_Class().Obj.write).F_Parse.Obj.write).F_Line = ((C_Statement) X_St.Obj).F_Line;
                    // The parser position is saved and replaced by the expression's start, so
                    // M_Next20 quotes source text from the point where X_E begins.
                    int pos = (int)((C_Parser)((C_Type) ((C_Fun) X_F.Obj).M_Class().Obj).F_Parse.Obj).F_Pos;
                    try
                    {
                        ((C_Parser)((C_Type) ((C_Fun) X_F.Obj).M_Class().Obj.write).F_Parse.Obj.write).F_Pos = ((C_Expr) X_E.Obj).F_At_pos;
                        if(((C_Expr) X_E.Obj).F_At_line > 0)
                        {
                            ((C_Parser)((C_Type) ((C_Fun) X_F.Obj).M_Class().Obj.write).F_Parse.Obj.write).F_Line = ((C_Expr) X_E.Obj).F_At_line;
                        }
                        ((C_Compiler)((C_Type) ((C_Fun) X_F.Obj).M_Class().Obj).M_Compiler().Obj).M_Error("Expression operands are calling functions having side effects (or recursive) so order of calculation can be important. It is necessary to separate the statement onto several sequent statements to specify the calculation order explicitly.: " + ((C_Parser)((C_Type) ((C_Fun) X_F.Obj).M_Class().Obj).F_Parse.Obj).M_Next20());
                    }
                    finally
                    {
                        ((C_Parser)((C_Type) ((C_Fun) X_F.Obj).M_Class().Obj.write).F_Parse.Obj.write).F_Pos = pos;
                    }
                }
                finally
                {
                    ((C_Parser)((C_Type) ((C_Fun) X_F.Obj).M_Class().Obj.write).F_Parse.Obj.write).F_Line = line;
                }
            }
            finally
            {
                ((C_Compiler)((C_Type) ((C_Fun) X_F.Obj).M_Class().Obj).M_Compiler().Obj.write).F_Current_fun = COMP_fun.Obj.Assign_hard(((C_Compiler)((C_Type) ((C_Fun) X_F.Obj).M_Class().Obj).M_Compiler().Obj).F_Current_fun);
            }
        }
        finally
        {
            ((C_Compiler)((C_Type) ((C_Fun) X_F.Obj).M_Class().Obj).M_Compiler().Obj.write).F_Current_class = COMP.Obj.Assign_hard(((C_Compiler)((C_Type) ((C_Fun) X_F.Obj).M_Class().Obj).M_Compiler().Obj).F_Current_class);
        }
    }
    /// <summary>
    /// These string settings all start empty for a real compiler. The none compiler sets each of
    /// them again in Init_none, giving the three extensions ".AL4".
    /// </summary>
    public string F_Executable = "", F_Ext = "", F_Ext2 = "", F_Ext3 = "", 
		F_Optimizations = "", F_Param = "", F_Destination = "", F_Project = "", F_Error_prefix = "", 
		F_path_log = "", F_Additional_text = "", F_section = "", F_indent_c = "";
}
/// <summary>
/// The NONE form of the compiler. Every override either does nothing or returns a NONE object,
/// false, 0 or "", so calls through a NONE compiler reference never reach real compiler logic.
/// </summary>
public class Noneclass_C_Compiler : C_Compiler
{
    /// <summary>
    /// Erasing the NONE compiler does nothing.
    /// </summary>
    public override void Erase()
    {
    }
    /// <summary>
    /// Each object gets two Ref_obj handles onto itself. hard_link is returned, and Write points at
    /// the object itself until init code redirects it.
    /// </summary>
    public static new AL4.Ref_obj New()
    {
        Noneclass_C_Compiler __o = new Noneclass_C_Compiler();
        __o.hard_link = new AL4.Ref_obj(__o, 0 + 2);
        __o.weak_link = new AL4.Ref_obj(__o, 0 + 1);
        __o.Write = __o;
        return __o.hard_link;
    }
    /// <summary>
    /// Marks this object as NONE and fills every field with a NONE or empty value. It reads the
    /// NONE instances of C_Type, C_Var, C_Expr and C_Fun, so those classes must be initialised
    /// first; otherwise the .hard_link reads fail with a NullReferenceException.
    /// </summary>
    public void Init_none()
    {
        Noneclass_C_Compiler __Self = this;
        {
            Is_NONE_object = true;
            // All seven type fields, including BOOL, INT and STR, share the single NONE type
            // rather than distinct types.
            F_TYPE_BOOL = C_Type.NoneObj_C_Type.hard_link;
            F_TYPE_BYTE = C_Type.NoneObj_C_Type.hard_link;
            F_TYPE_INT = C_Type.NoneObj_C_Type.hard_link;
            F_TYPE_REAL = C_Type.NoneObj_C_Type.hard_link;
            F_TYPE_STR = C_Type.NoneObj_C_Type.hard_link;
            F_TYPE_OBJ = C_Type.NoneObj_C_Type.hard_link;
            F_TYPE_ENUM = C_Type.NoneObj_C_Type.hard_link;
            // The constant fields all point at the same NONE variable, so TRUE, FALSE and the
            // numeric constants cannot be told apart on a NONE compiler.
            F_TRUE_c = C_Var.NoneObj_C_Var.hard_link;
            F_FALSE_c = C_Var.NoneObj_C_Var.hard_link;
            F_NONE_c = C_Var.NoneObj_C_Var.hard_link;
            F_N0_c = C_Var.NoneObj_C_Var.hard_link;
            F_N1_c = C_Var.NoneObj_C_Var.hard_link;
            F_M1_c = C_Var.NoneObj_C_Var.hard_link;
            // The four cached expressions are NONE here and match what the M_E0, M_E1, M_EM1 and
            // M_Max_int overrides below return.
            F_e0 = C_Expr.NoneObj_C_Expr.hard_link;
            F_e1 = C_Expr.NoneObj_C_Expr.hard_link;
            F_em1 = C_Expr.NoneObj_C_Expr.hard_link;
            F_e_Max_int = C_Expr.NoneObj_C_Expr.hard_link;
            F_EMPTY_str = C_Var.NoneObj_C_Var.hard_link;
            // Every SYSFUN entry and the test function refer to the one NONE function.
            F_TEST_f = C_Fun.NoneObj_C_Fun.hard_link;
            F_THIS_var = C_Var.NoneObj_C_Var.hard_link;
            F_THIS_expr = C_Expr.NoneObj_C_Expr.hard_link;
            F_INFINITY_c = C_Var.NoneObj_C_Var.hard_link;
            F_NAN_c = C_Var.NoneObj_C_Var.hard_link;
            F_SYSFUN_Index = C_Fun.NoneObj_C_Fun.hard_link;
            F_SYSFUN_Len = C_Fun.NoneObj_C_Fun.hard_link;
            F_SYSFUN_Count = C_Fun.NoneObj_C_Fun.hard_link;
            F_SYSFUN_Name = C_Fun.NoneObj_C_Fun.hard_link;
            F_SYSFUN_Find_str = C_Fun.NoneObj_C_Fun.hard_link;
            F_SYSFUN_Clear = C_Fun.NoneObj_C_Fun.hard_link;
            F_SYSFUN_Insert = C_Fun.NoneObj_C_Fun.hard_link;
            F_SYSFUN_Delete = C_Fun.NoneObj_C_Fun.hard_link;
            F_SYSFUN_Allocate = C_Fun.NoneObj_C_Fun.hard_link;
            F_SYSFUN_Remove = C_Fun.NoneObj_C_Fun.hard_link;
            F_SYSFUN_Find_item = C_Fun.NoneObj_C_Fun.hard_link;
            F_SYSFUN_Swap = C_Fun.NoneObj_C_Fun.hard_link;
            F_SYSFUN_Str = C_Fun.NoneObj_C_Fun.hard_link;
            F_SYSFUN_RealStr = C_Fun.NoneObj_C_Fun.hard_link;
            F_SYSFUN_BoolStr = C_Fun.NoneObj_C_Fun.hard_link;
            F_SYSFUN_StrInt = C_Fun.NoneObj_C_Fun.hard_link;
            F_SYSFUN_RealInt = C_Fun.NoneObj_C_Fun.hard_link;
            F_SYSFUN_EnumInt = C_Fun.NoneObj_C_Fun.hard_link;
            F_SYSFUN_StrHex16 = C_Fun.NoneObj_C_Fun.hard_link;
            F_SYSFUN_First = C_Fun.NoneObj_C_Fun.hard_link;
            F_SYSFUN_Next = C_Fun.NoneObj_C_Fun.hard_link;
            F_SYSFUN_Previous = C_Fun.NoneObj_C_Fun.hard_link;
            F_SYSFUN_Last = C_Fun.NoneObj_C_Fun.hard_link;
            F_SYSFUN_Shl = C_Fun.NoneObj_C_Fun.hard_link;
            F_SYSFUN_Shr = C_Fun.NoneObj_C_Fun.hard_link;
            F_SYSFUN_Rol = C_Fun.NoneObj_C_Fun.hard_link;
            F_SYSFUN_Ror = C_Fun.NoneObj_C_Fun.hard_link;
            F_SYSFUN_Compare_substrings = C_Fun.NoneObj_C_Fun.hard_link;
            F_SYSFUN_Compare_substr1 = C_Fun.NoneObj_C_Fun.hard_link;
            F_SYSFUN_Clone = C_Fun.NoneObj_C_Fun.hard_link;
            F_SYSFUN_Dismiss = C_Fun.NoneObj_C_Fun.hard_link;
            F_Enumeration_wait = C_Type.NoneObj_C_Type.hard_link;
            // Unlike the other strings, the three extensions below get ".AL4" instead of "".
            F_Executable = "";
            // Each object list is constructed with the NONE link matching the kind of object it is
            // listed for, and each string list starts empty.
            F_Changed_classes = new DynAObj(C_Type.NoneObj_C_Type.hard_link);
            F_Ext = ".AL4";
            F_Ext2 = ".AL4";
            F_Ext3 = ".AL4";
            F_Optimizations = "";
            F_Defined_name = new DynAStr();
            F_Defined_value = new DynAStr();
            F_Param = "";
            F_Source_files = new DynAStr();
            F_Source_paths = new DynAStr();
            F_Source_test_paths = new DynAStr();
            F_Destination = "";
            F_Project = "";
            F_Copy_files = new DynAStr();
            F_Copy_for_class = new DynAObj(C_Type.NoneObj_C_Type.hard_link);
            F_Copy_files_test = new DynAStr();
            F_All_classes = new DynAObj(C_Type.NoneObj_C_Type.hard_link);
            F_Removed_classes = new DynAObj(C_Type.NoneObj_C_Type.hard_link);
            F_All_class_names = new DynAStr();
            F_Incremented = new DynAObj(C_Var.NoneObj_C_Var.hard_link);
            // The current class, function and array start as NONE. M_side_effects_in_expr saves
            // and restores the class and function on a real compiler.
            F_Current_class = C_Type.NoneObj_C_Type.hard_link;
            F_Current_fun = C_Fun.NoneObj_C_Fun.hard_link;
            F_Current_array = C_Expr.NoneObj_C_Expr.hard_link;
            F_prev_class_ = C_Type.NoneObj_C_Type.hard_link;
            F_Error_prefix = "";
            F_path_log = "";
            F_Additional_text = "";
            F_prev_class_w_ = C_Type.NoneObj_C_Type.hard_link;
            F_section = "";
            F_cache_dir = new DynAStr();
            F_Functions_used = new DynAObj(C_Fun.NoneObj_C_Fun.hard_link);
            F_observed = new DynAObj(C_Fun.NoneObj_C_Fun.hard_link);
            F_Classes_objects_created = new DynAObj(C_Type.NoneObj_C_Type.hard_link);
            F_Classes_used = new DynAObj(C_Type.NoneObj_C_Type.hard_link);
            F_indent_c = "";
        }
    }
    /// <summary>
    /// Returns the NONE expression instead of an expression for zero; the same holds for one, minus
    /// one and the maximum int below.
    /// </summary>
    public override AL4.Ref_obj M_E0()
    {
        return C_Expr.NoneObj_C_Expr.hard_link;
    }
    public override AL4.Ref_obj M_E1()
    {
        return C_Expr.NoneObj_C_Expr.hard_link;
    }
    public override AL4.Ref_obj M_EM1()
    {
        return C_Expr.NoneObj_C_Expr.hard_link;
    }
    public override AL4.Ref_obj M_Max_int()
    {
        return C_Expr.NoneObj_C_Expr.hard_link;
    }
    public override void M__Construct()
    {
    }
    /// <summary>
    /// A NONE compiler never allows saving unlocalized output.
    /// </summary>
    public override bool M_Allow_save_unlocalized()
    {
        return false;
    }
    /// <summary>
    /// Compiling through a NONE compiler does nothing and reports nothing.
    /// </summary>
    public override void M_Compile()
    {
    }
    public override void M_cascade_functions_flags()
    {
    }
    /// <summary>
    /// Reports zero deleted functions.
    /// </summary>
    public override int M_cascade_all_deleting_fun()
    {
        return 0;
    }
    public override void M_redirect_structure(AL4.Ref_obj X_St, AL4.Ref_obj X_Old, AL4.Ref_obj X_New)
    {
    }
    public override void M_Init_const(AL4.Ref_obj X_Parse)
    {
    }
    public override void M_renumber_all_functions()
    {
    }
    public override void M_do_test_report()
    {
    }
    public override void M_load_and_apply_constants_calculated()
    {
    }
    /// <summary>
    /// The NONE compiler is never generating tests.
    /// </summary>
    public override bool M_Generating_test()
    {
        return false;
    }
    public override void M_Reset_err()
    {
    }
    public override void M_Console_color(int X_C)
    {
    }
    public override void M_Console_colors(int X_F, int X_B)
    {
    }
    public override void M_Write_m(string X_Text, string X_Flag)
    {
    }
    /// <summary>
    /// Errors and warnings sent to the NONE compiler are dropped, because M_Error and M_Warning
    /// have empty bodies.
    /// </summary>
    public override void M_Error(string X_Text)
    {
    }
    public override void M_Warning(string X_Text)
    {
    }
    public override void M_Parse_command_line()
    {
    }
    public override void M_only_one_section(AL4.DynAStr X_Lines)
    {
    }
    public override void M_check_optimizations_flags()
    {
    }
    /// <summary>
    /// Every path lookup below answers "", so callers see "not found" rather than a path.
    /// </summary>
    public override string M_replace_environment_var(string X_Path)
    {
        return "";
    }
    public override string M_find_in_source(string X_F)
    {
        return "";
    }
    public override string M_find_in_test_source(string X_F)
    {
        return "";
    }
    public override string M_Find_source_to_copy(string X_S, AL4.DynAStr X_Where_search)
    {
        return "";
    }
    public override void M_collect_source_paths(string X_Path)
    {
    }
    public override void M_Collect_all_classes()
    {
    }
    /// <summary>
    /// Class creation yields the NONE type, never a new class.
    /// </summary>
    public override AL4.Ref_obj M_Create_class(string X_Path)
    {
        return C_Type.NoneObj_C_Type.hard_link;
    }
    public override AL4.Ref_obj M_class_just_created(AL4.Ref_obj X_C)
    {
        return C_Type.NoneObj_C_Type.hard_link;
    }
    public override void M_change_language_syntax(AL4.Ref_obj X_P)
    {
    }
    /// <summary>
    /// No path exists as far as the NONE compiler is concerned.
    /// </summary>
    public override bool M_exists(string X_path)
    {
        return false;
    }
    public override string M_find_class_path(string X_Path, bool X_Sub)
    {
        return "";
    }
    /// <summary>
    /// No optimization flag is active, and M_Maximum_op gives 0 for every flag.
    /// </summary>
    public override bool M_Should_optimize(string X_Flag)
    {
        return false;
    }
    public override int M_Maximum_op(string X_Flag)
    {
        return 0;
    }
    public override void M_method_level_optimizations()
    {
    }
    public override void M_do_other_optimizations()
    {
    }
    public override void M_add_native_directives()
    {
    }
    public override void M_collect_functions_used(AL4.Ref_obj X_F)
    {
    }
    public override void M_collect_callback_functions(AL4.Ref_obj X_C)
    {
    }
    public override void M_add_called_to_functions_used(AL4.Ref_obj X_F)
    {
    }
    public override void M_add_all_ancestors_and_descendants_of_method(AL4.Ref_obj X_F)
    {
    }
    public override void M_add_descending_method(AL4.Ref_obj X_F, AL4.Ref_obj X_C)
    {
    }
    public override void M_add_ancesting_method(AL4.Ref_obj X_F, AL4.Ref_obj X_C)
    {
    }
    public override void M_add_classes_from_method(AL4.Ref_obj X_F)
    {
    }
    public override void M_finish_collecting_classes_used()
    {
    }
    public override void M_collect_class_type_used(AL4.Ref_obj X_T)
    {
    }
    public override void M_collect_class_depending_on(string X_D, AL4.Ref_obj X_Search_in)
    {
    }
    public override void M_remove_unused_static_functions()
    {
    }
    public override void M_remove_unused_native_functions()
    {
    }
    public override void M_remove_unused_final_methods()
    {
    }
    public override void M_remove_references_to_method(AL4.Ref_obj X_M)
    {
    }
    public override void M_remove_unused_classes()
    {
    }
    /// <summary>
    /// No class counts as having a used descendant.
    /// </summary>
    public override bool M_has_used_descendant(AL4.Ref_obj X_C)
    {
        return false;
    }
    public override void M_report_remove_method(AL4.Ref_obj X_M, string X_Rule, int X_Count)
    {
    }
    /// <summary>
    /// Nothing counts as overridden, whatever X_Except holds.
    /// </summary>
    public override bool M_Overridden(string X_Method, string X_Base_class, AL4.DynAStr X_Except)
    {
        return false;
    }
    public override string M_Next_copy_var_idx()
    {
        return "";
    }
    /// <summary>
    /// Both side-effect checks answer false without walking X_B or the expression.
    /// </summary>
    public override bool M_Check_expressions_for_side_effects(AL4.Ref_obj X_F, AL4.DynAObj X_B)
    {
        return false;
    }
    public override bool M_check_expressions_of_statement(AL4.Ref_obj X_F, AL4.Ref_obj X_St, AL4.Ref_obj X_E)
    {
        return false;
    }
}
/// <summary>
/// Per-user store of named string values. Each name and path pair is one plain file of
/// "name=value" lines under the user's application-data folder; every change is saved at once.
/// </summary>
public class C_Configuration : AL4_object
{
    /// <summary>
    /// The shared NONE configuration, set up by init_class_C_Configuration.
    /// </summary>
    public static Noneclass_C_Configuration NoneObj_C_Configuration;
    /// <summary>
    /// The dummy receives writes aimed at the NONE configuration, because
    /// init_class_C_Configuration points NONE's write at it.
    /// </summary>
    public static Noneclass_C_Configuration DummyObj_C_Configuration;
    /// <summary>
    /// Names of the F_Area values by index: 0 is 'USER' and 1 is 'MACHINE'.
    /// </summary>
    public static string[] Names_E_area = new string[]{"'USER'", "'MACHINE'"};
    /// <summary>
    /// New sets this to 0, which is 'USER' in Names_E_area.
    /// </summary>
    public int F_Area;
    /// <summary>
    /// New sets F_Read to false and F_Can_create to true; nothing shown here reads them.
    /// </summary>
    public bool F_Read,
	 F_Can_create;
    /// <summary>
    /// The "name=value" lines of the file at F_Path.
    /// </summary>
    public AL4.DynAStr F_Lines;
    public static AL4.FixAStr DATA = new AL4.FixAStr(new string[]{""});
    /// <summary>
    /// Per-method call counters; each one is only ever incremented.
    /// </summary>
    private static int CNT_M_New_read_config=0;
    private static int CNT_M_New_write_config=0;
    private static int CNT_M_Str=0;
    private static int CNT_M_Set_s=0;
    private static int CNT_M_Present=0;
    private static int CNT_M_Delete_value=0;
    private static int CNT_M_find=0;
    /// <summary>
    /// Typed view of the object that receives writes. It is the object itself, except for the NONE
    /// instance, where it is the dummy.
    /// </summary>
    public new C_Configuration Write
    {
        get
        {
            return (C_Configuration)write;
        }
        set
        {
            write = value;
        }
    }
    /// <summary>
    /// Builds an empty configuration with area 0, an empty path and an empty line list. No file is
    /// read until M_New_read_config sets F_Path and loads it.
    /// </summary>
    public static new AL4.Ref_obj New()
    {
        C_Configuration __o = new C_Configuration();
        __o.hard_link = new AL4.Ref_obj(__o, 0 + 2);
        __o.weak_link = new AL4.Ref_obj(__o, 0 + 1);
        __o.Write = __o;
        __o.F_Area = 0;
        __o.F_Path = "";
        __o.F_Read = false;
        __o.F_Can_create = true;
        __o.F_Lines = new AL4.DynAStr();
        return __o.hard_link;
    }
    /// <summary>
    /// Same as New, then records owner as the owner of the new object.
    /// </summary>
    public static AL4.Ref_obj New_owned(AL4.Ref_obj owner)
    {
        AL4.Ref_obj __o = C_Configuration.New();
        __o.Obj.Owned_by(owner);
        return __o;
    }
    /// <summary>
    /// Must run before NoneObj_C_Configuration or DummyObj_C_Configuration is used, since both
    /// start as null. The last step makes writes through NONE's write land on the dummy, leaving
    /// the NONE object unchanged.
    /// </summary>
    public static void init_class_C_Configuration()
    {
        NoneObj_C_Configuration = (Noneclass_C_Configuration)Noneclass_C_Configuration.New().Obj;
        DummyObj_C_Configuration = (Noneclass_C_Configuration)Noneclass_C_Configuration.New().Obj;
        NoneObj_C_Configuration.write = DummyObj_C_Configuration;
    }
    /// <summary>
    /// A configuration has no NONE base object.
    /// </summary>
    public override AL4_object NONE_base_obj()
    {
        return null;
    }
    /// <summary>
    /// Returns the shared NONE instance set up by init_class_C_Configuration.
    /// </summary>
    public override AL4.Ref_obj NONE_obj_instance()
    {
        return NoneObj_C_Configuration.hard_link;
    }
    /// <summary>
    /// A configuration holding the values stored in the file X_Name\X_Path.cfg under the user's
    /// application-data folder, or no values while that file does not exist. Example: ("AL-IV",
    /// 0, "Testing\C#") reads ~/.config/AL-IV/Testing/C#.cfg on Linux. The callers ask for the
    /// USER area (0) only, so X_Area picks nothing else. The folder's path is taken even while the
    /// folder does not exist (on Linux .NET gives "" for it then); saving creates it.
    /// </summary>
    public static AL4.Ref_obj M_New_read_config(string X_Name, int X_Area, string X_Path)
    {
        if((++CNT_M_New_read_config) == 0)
        {
        }
        // The result starts as the NONE link, so __ is never null. It is replaced by a fresh
        // configuration before the path is built from the application-data folder, X_Name and
        // X_Path joined with backslashes, plus ".cfg". Example: X_Name "App" and X_Path "Sub" give
        // the folder followed by \App\Sub.cfg. X_Area is not used.
        AL4.Ref_obj __ = NoneObj_C_Configuration.hard_link;
        __ = New().Obj.Assign_hard(__);
        __.Ref_dec_hard();
        ((C_Configuration)__.Obj.write).F_Path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData, System.Environment.SpecialFolderOption.DoNotVerify) + "\\" + X_Name + "\\" + X_Path + ".cfg";
        // Fills F_Lines from the file at F_Path, one entry per "name=value" line.
        C_Text_file.M_do_Load(((C_Configuration)__.Obj).F_Path, ((C_Configuration)__.Obj).F_Lines, 0);
        {
            return __;
        }
    }
    /// <summary>
    /// The same configuration as M_New_read_config; M_Set_s and M_Delete_value save it.
    /// </summary>
    public static AL4.Ref_obj M_New_write_config(string X_Name, int X_Area, string X_Path)
    {
        if((++CNT_M_New_write_config) == 0)
        {
        }
        // Delegates entirely, so a write config also starts from the file's current lines, and the
        // first save writes them back together with the change.
        AL4.Ref_obj __ = M_New_read_config(X_Name, X_Area, X_Path);
        {
            return __;
        }
    }
    /// <summary>
    /// Full path of the backing file. M_Set_s and M_Delete_value save to it; it is "" for the NONE
    /// configuration.
    /// </summary>
    public string F_Path = "";
    /// <summary>
    /// Index in F_Lines of the line of X_Name, or -1 when the name is not stored.
    /// </summary>
    private int M_find(string X_Name)
    {
        if((++CNT_M_find) == 0)
        {
        }
        // Matches on name plus "=" as an ordinal, case-sensitive prefix, so "Col" does not match
        // "Color=red". The first matching line wins when a name is stored twice, and an empty name
        // matches the first line that starts with "=".
        return F_Lines.FindIndex(X_L => X_L.StartsWith(X_Name + "=", System.StringComparison.Ordinal));
    }
    /// <summary>
    /// The value stored under X_Name, or "" when the name is not stored.
    /// </summary>
    public virtual string M_Str(string X_Name)
    {
        if((++CNT_M_Str) == 0)
        {
        }
        string __;
        int X_I = M_find(X_Name);
        // Cuts off the name and the "=" only. Example: name "Color" on line "Color=red" gives
        // Substring(6), which is "red", while a line "K=a=b" gives "a=b" for name "K".
        __ = X_I < 0 ? "" : F_Lines[X_I].Substring(X_Name.Length + 1);
        return __;
    }
    /// <summary>
    /// Stores X_Value under X_Name, replacing an earlier value, and saves the file.
    /// </summary>
    public virtual void M_Set_s(string X_Name, string X_Value)
    {
        if((++CNT_M_Set_s) == 0)
        {
        }
        // Only the first line for the name is replaced; a new name is appended after all existing
        // lines.
        int X_I = M_find(X_Name);
        if (X_I < 0)
            F_Lines.Add(X_Name + "=" + X_Value);
        else
            F_Lines[X_I] = X_Name + "=" + X_Value;
        // The whole line list is written on every call, so each change costs a full file save.
        C_Text_file.M_save_strings(F_Path, F_Lines);
    }
    public virtual bool M_Present(string X_Name)
    {
        if((++CNT_M_Present) == 0)
        {
        }
        bool __;
        // True exactly when M_Str would find a stored line, even one whose value is "".
        __ = M_find(X_Name) >= 0;
        return __;
    }
    /// <summary>
    /// Removes X_Name and its value and saves the file; a name that is not stored changes nothing.
    /// </summary>
    public virtual void M_Delete_value(string X_Name)
    {
        if((++CNT_M_Delete_value) == 0)
        {
        }
        int X_I = M_find(X_Name);
        // An absent name returns before saving, so the file is not rewritten.
        if (X_I < 0)
            return;
        // Removes only the first line for the name; a second line with the same name stays and is
        // found next time.
        F_Lines.Delete(X_I);
        C_Text_file.M_save_strings(F_Path, F_Lines);
    }
}
/// <summary>
/// None configuration: it has no file, reads give "" and false, and writes and deletes do
/// nothing.
/// </summary>
public class Noneclass_C_Configuration : C_Configuration
{
    /// <summary>
    /// Erasing the NONE configuration does nothing.
    /// </summary>
    public override void Erase()
    {
    }
    /// <summary>
    /// Unlike C_Configuration.New, this sets no fields, so F_Lines stays null. None of the
    /// overrides below touch it.
    /// </summary>
    public static new AL4.Ref_obj New()
    {
        Noneclass_C_Configuration __o = new Noneclass_C_Configuration();
        __o.hard_link = new AL4.Ref_obj(__o, 0 + 2);
        __o.weak_link = new AL4.Ref_obj(__o, 0 + 1);
        __o.Write = __o;
        return __o.hard_link;
    }
    /// <summary>
    /// Marks the object as NONE and empties F_Path; it is not called from the code shown here.
    /// </summary>
    public void Init_none()
    {
        Noneclass_C_Configuration __Self = this;
        {
            Is_NONE_object = true;
            F_Path = "";
        }
    }
    /// <summary>
    /// Ignores X_Name and F_Lines, giving "" for every name.
    /// </summary>
    public override string M_Str(string X_Name)
    {
        return "";
    }
    /// <summary>
    /// Discards the value without touching F_Lines or any file.
    /// </summary>
    public override void M_Set_s(string X_Name, string X_Value)
    {
    }
    /// <summary>
    /// Never reports a stored name.
    /// </summary>
    public override bool M_Present(string X_Name)
    {
        return false;
    }
    /// <summary>
    /// Deletes nothing and saves nothing.
    /// </summary>
    public override void M_Delete_value(string X_Name)
    {
    }
}
/// <summary>
/// Console helper. Only M_Console_color and M_Console_colors touch the real console. Every other
/// member is a stub returning zero, false or an empty string.
/// </summary>
public class C_Console : AL4_object
{
    /// <summary>
    /// The NONE and dummy consoles, linked by init_class_C_Console the same way as the
    /// configuration pair.
    /// </summary>
    public static Noneclass_C_Console NoneObj_C_Console;
    public static Noneclass_C_Console DummyObj_C_Console;
    /// <summary>
    /// Index order matches System.ConsoleColor, so M_Console_color can cast the index directly.
    /// Example: 12 is 'RED' and becomes ConsoleColor.Red, and 8 is 'GRAY', which becomes
    /// ConsoleColor.DarkGray.
    /// </summary>
    public static string[] Names_E_colors = new string[]{"'BLACK'", "'BLUE'", "'GREEN'", "'TEAL'", "'MAROON'", "'MAGENTA'", "'OLIVE'", "'SILVER'", "'GRAY'", "'LIGHT_BLUE'", "'LIME'", "'CYAN'", "'RED'", "'FUCHSIA'", "'YELLOW'", "'WHITE'"};
    /// <summary>
    /// Names of the special codes taken by M_Con, which returns "" for every one of them.
    /// </summary>
    public static string[] Names_E_special_con = new string[]{"'RESET'", "'HI'", "'SAVE'", "'PREV'", "'INVERSE'"};
    public static AL4.FixAStr DATA = new AL4.FixAStr(new string[]{"*/", ""});
    /// <summary>
    /// Per-method call counters, only ever incremented.
    /// </summary>
    private static int CNT_M_Console_color=0;
    private static int CNT_M_Console_colors=0;
    private static int CNT_M_Get_console_color=0;
    private static int CNT_M_Console_ANSI_colors=0;
    private static int CNT_M_Support_console_ANSI_colors=0;
    private static int CNT_M_Fg=0;
    private static int CNT_M_Bg=0;
    private static int CNT_M_Con=0;
    private static int CNT_M_scan_to_m=0;
    private static int CNT_M_Extended_write=0;
    private static int CNT_M_Write_direct=0;
    private static int CNT_M_apply_color_ansi=0;
    private static int CNT_M_Input_ready=0;
    private static int CNT_M_Get_char=0;
    private static int CNT_M_Key_pressed=0;
    private static int CNT_M_Cursor_X=0;
    private static int CNT_M_Cursor_Y=0;
    private static int CNT_M_Set_cursor_pos=0;
    private static int CNT_M_Console_height=0;
    private static int CNT_M_Console_width=0;
    private static int CNT_M_Set_console_size=0;
    public new C_Console Write
    {
        get
        {
            return (C_Console)write;
        }
        set
        {
            write = value;
        }
    }
    /// <summary>
    /// Creates a console object; every method of the class is static, so an instance carries no
    /// console state.
    /// </summary>
    public static new AL4.Ref_obj New()
    {
        C_Console __o = new C_Console();
        __o.hard_link = new AL4.Ref_obj(__o, 0 + 2);
        __o.weak_link = new AL4.Ref_obj(__o, 0 + 1);
        __o.Write = __o;
        return __o.hard_link;
    }
    /// <summary>
    /// Same as New, then records owner as its owner.
    /// </summary>
    public static AL4.Ref_obj New_owned(AL4.Ref_obj owner)
    {
        AL4.Ref_obj __o = C_Console.New();
        __o.Obj.Owned_by(owner);
        return __o;
    }
    /// <summary>
    /// Must run before NoneObj_C_Console or DummyObj_C_Console is read.
    /// </summary>
    public static void init_class_C_Console()
    {
        NoneObj_C_Console = (Noneclass_C_Console)Noneclass_C_Console.New().Obj;
        DummyObj_C_Console = (Noneclass_C_Console)Noneclass_C_Console.New().Obj;
        NoneObj_C_Console.write = DummyObj_C_Console;
    }
    public override AL4_object NONE_base_obj()
    {
        return null;
    }
    public override AL4.Ref_obj NONE_obj_instance()
    {
        return NoneObj_C_Console.hard_link;
    }
    /// <summary>
    /// Casts X_C straight to System.ConsoleColor. Setting ForegroundColor with a value outside 0 to
    /// 15 throws ArgumentException instead of being clamped.
    /// </summary>
    public static void M_Console_color(int X_C)
    {
        if((++CNT_M_Console_color) == 0)
        {
        }
        System.Console.ForegroundColor = (System.ConsoleColor)X_C;
    }
    /// <summary>
    /// Sets the foreground colour X_F and the background colour X_B, as M_Console_color sets one.
    /// </summary>
    public static void M_Console_colors(int X_F, int X_B)
    {
        if((++CNT_M_Console_colors) == 0)
        {
        }
        // The foreground is set first, so an invalid X_F throws before the background changes.
        M_Console_color(X_F);
        System.Console.BackgroundColor = (System.ConsoleColor)X_B;
    }
    /// <summary>
    /// Always returns 0, which is 'BLACK' in Names_E_colors, whatever X_Which asks for and whatever
    /// the console currently shows.
    /// </summary>
    public static int M_Get_console_color(int X_Which)
    {
        if((++CNT_M_Get_console_color) == 0)
        {
        }
        int __;
        __ = 0;
        return __;
    }
    /// <summary>
    /// Neither adds nor removes ANSI colour handling, whatever X_Add is.
    /// </summary>
    public static void M_Console_ANSI_colors(bool X_Add)
    {
        if((++CNT_M_Console_ANSI_colors) == 0)
        {
        }
    }
    /// <summary>
    /// Reports no ANSI colour support.
    /// </summary>
    public static bool M_Support_console_ANSI_colors()
    {
        if((++CNT_M_Support_console_ANSI_colors) == 0)
        {
        }
        bool __;
        __ = false;
        return __;
    }
    /// <summary>
    /// M_Fg and M_Bg return "" for every colour, so text built from them carries no colour codes.
    /// </summary>
    public static string M_Fg(int X_C)
    {
        if((++CNT_M_Fg) == 0)
        {
        }
        string __;
        __ = "";
        return __;
    }
    public static string M_Bg(int X_C)
    {
        if((++CNT_M_Bg) == 0)
        {
        }
        string __;
        __ = "";
        return __;
    }
    public static string M_Con(int X_Sp)
    {
        if((++CNT_M_Con) == 0)
        {
        }
        string __;
        __ = "";
        return __;
    }
    /// <summary>
    /// Always answers 0, whatever X_S and X_Index are.
    /// </summary>
    public static int M_scan_to_m(string X_S, int X_Index)
    {
        if((++CNT_M_scan_to_m) == 0)
        {
        }
        int __;
        __ = 0;
        return __;
    }
    /// <summary>
    /// Neither write method outputs anything; X_S is dropped.
    /// </summary>
    public static void M_Extended_write(string X_S)
    {
        if((++CNT_M_Extended_write) == 0)
        {
        }
    }
    public static void M_Write_direct(string X_S)
    {
        if((++CNT_M_Write_direct) == 0)
        {
        }
    }
    /// <summary>
    /// Applies no colour for any X_Param.
    /// </summary>
    public static void M_apply_color_ansi(int X_Param)
    {
        if((++CNT_M_apply_color_ansi) == 0)
        {
        }
    }
    /// <summary>
    /// Never reports pending input, so a loop waiting for it never sees a key.
    /// </summary>
    public static bool M_Input_ready()
    {
        if((++CNT_M_Input_ready) == 0)
        {
        }
        bool __;
        __ = false;
        return __;
    }
    /// <summary>
    /// Returns "" without reading a key.
    /// </summary>
    public static string M_Get_char()
    {
        if((++CNT_M_Get_char) == 0)
        {
        }
        string __;
        __ = "";
        return __;
    }
    /// <summary>
    /// No key ever counts as pressed.
    /// </summary>
    public static bool M_Key_pressed(int X_Key)
    {
        if((++CNT_M_Key_pressed) == 0)
        {
        }
        bool __;
        __ = false;
        return __;
    }
    /// <summary>
    /// Both cursor coordinates read as 0, and M_Set_cursor_pos moves nothing.
    /// </summary>
    public static int M_Cursor_X()
    {
        if((++CNT_M_Cursor_X) == 0)
        {
        }
        int __;
        __ = 0;
        return __;
    }
    public static int M_Cursor_Y()
    {
        if((++CNT_M_Cursor_Y) == 0)
        {
        }
        int __;
        __ = 0;
        return __;
    }
    public static void M_Set_cursor_pos(int X_X, int X_Y)
    {
        if((++CNT_M_Set_cursor_pos) == 0)
        {
        }
    }
    /// <summary>
    /// Height and width both read as 0, and M_Set_console_size changes nothing.
    /// </summary>
    public static int M_Console_height()
    {
        if((++CNT_M_Console_height) == 0)
        {
        }
        int __;
        __ = 0;
        return __;
    }
    public static int M_Console_width()
    {
        if((++CNT_M_Console_width) == 0)
        {
        }
        int __;
        __ = 0;
        return __;
    }
    public static void M_Set_console_size(int X_W, int X_H)
    {
        if((++CNT_M_Set_console_size) == 0)
        {
        }
    }
}
/// <summary>
/// The NONE console. C_Console's methods are all static, so this class overrides only Erase and
/// adds its own New and Init_none.
/// </summary>
public class Noneclass_C_Console : C_Console
{
    public override void Erase()
    {
    }
    /// <summary>
    /// Builds the object with both links and Write pointing at itself; init_class_C_Console later
    /// redirects NONE's write to the dummy.
    /// </summary>
    public static new AL4.Ref_obj New()
    {
        Noneclass_C_Console __o = new Noneclass_C_Console();
        __o.hard_link = new AL4.Ref_obj(__o, 0 + 2);
        __o.weak_link = new AL4.Ref_obj(__o, 0 + 1);
        __o.Write = __o;
        return __o.hard_link;
    }
    /// <summary>
    /// Only marks the object as NONE; there are no fields to reset.
    /// </summary>
    public void Init_none()
    {
        Noneclass_C_Console __Self = this;
        {
            Is_NONE_object = true;
        }
    }
}
}
