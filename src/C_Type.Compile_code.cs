/*
 * Compiles one class (C_Type) after parsing. M_Compile_code compiles the base class first, checks
 * and renames fields that clash with base-class fields, and builds the base-creation statement and
 * the synthetic DATA field. It then compiles methods and TEST blocks, turns constant field values
 * into initial expressions, and may add a generated destructor. Finally it emits warnings about
 * unused imports, unqualified outer types, and unreferenced private members. The compiler's
 * current class and function, and the parser's line, position and source text, are shared state:
 * each temporary change to them is undone in a finally block. M_Ensure_table_compiled parses a
 * TABLE declaration the same way, by moving the parser to a saved position.
 */
using System;
using AL4;

namespace AL4_project
{
public partial class C_Type
{
    /// <summary>
    /// Compiles this class at most once, guarded by F_Compiled. It must run before any decision
    /// that depends on reference counts, because those counts are gathered while methods and tests
    /// compile. It is recursive through the base class.
    /// </summary>
    public virtual void M_Compile_code()
    {
        // Counts calls; the empty body means the statement is only the increment.
        if (++CNT_M_Compile_code == 0) {}
        // This check runs before the increment and outside the try, so an exception thrown here
        // skips this call's catch blocks and goes to the caller's handler.
        if (AL4_system.Recursion_counter > 128) throw new TooDeepRecursionException();
        AL4_system.Recursion_counter++;
        // Every Ref_obj local starts as a None object, so the finally block can call Ref_dec_hard
        // on each one whether or not it was ever reassigned.
        Ref_obj cur = C_Var.NoneObj_C_Var.hard_link;
        int first = 0;
        int last = 0;
        Ref_obj field = C_Var.NoneObj_C_Var.hard_link;
        string used_name = "";
        string file_name = "";
        Ref_obj construct = C_Fun.NoneObj_C_Fun.hard_link;
        Ref_obj data = C_Var.NoneObj_C_Var.hard_link;
        Ref_obj method = C_Fun.NoneObj_C_Fun.hard_link;
        DynAObj K_KEEP_ = new DynAObj(C_Type.NoneObj_C_Type.hard_link);
        Ref_obj imported = C_Type.NoneObj_C_Type.hard_link;
        Ref_obj block = C_Fun.NoneObj_C_Fun.hard_link;
        Ref_obj x1 = C_Var.NoneObj_C_Var.hard_link;
        Ref_obj exp = C_Expr.NoneObj_C_Expr.hard_link;
        int count = 0;
        string B_All_names = "";
        bool use_gc = false;
        string B_NOT_Qualified = "";
        Ref_obj sss = C_Type.NoneObj_C_Type.hard_link;
        try
        {
        // A class reached a second time, through a base chain or a repeated request, returns here
        // at once.
        if (this.F_Compiled)
        {
            return;
        }
        // The flag is set before the base class is compiled, so a base chain that leads back to
        // this class stops here instead of recursing until the depth limit.
        this.F_Compiled = true;
        // F_Total_st has just been rounded up to a multiple of 1000, taking Safe_rest as the
        // remainder: 1234 becomes 2233 and then 2233 - 233 = 2000, while 2000 becomes 2999 and
        // then 2000 again.
        if (((C_Compiler) (M_comp().Obj)).F_Verbose)
        {
            Console.Write("Compiling: " + this.F_Names[0] + " (" + ((C_Type) (((C_Parser) (this.F_Parse.Obj)).F_Class_.Obj)).F_Path + ")" + "\r\n");
        }
        ((C_Compiler) (M_comp().Obj.write)).F_Total_st = ((C_Compiler) (M_comp().Obj)).F_Total_st + 999;
        ((C_Compiler) (M_comp().Obj.write)).F_Total_st = ((C_Compiler) (M_comp().Obj)).F_Total_st - AL4_system.Safe_rest(((C_Compiler) (M_comp().Obj)).F_Total_st, 1000);
        cur = C_Var.New().Obj.Assign_hard(cur);
        cur.Ref_dec_hard();
        ((C_Var) (cur.Obj.write)).F_Line = 0;
        ((C_Var) (cur.Obj)).M__Construct();
        // The index of a freshly created C_Var is used as the starting point for padding object
        // indices.
        first = C_System_functions.M_Total_obj_index(cur);
        // last is first plus 999, reduced by its remainder modulo 999. For example, first = 1500
        // gives 2499, then 2499 - 501 = 1998, so indices 1501..1998 get filler objects.
        last = first + 999;
        last -= AL4_system.Safe_rest(last, 999);
        // Each filler C_Var replaces the previous one in cur. Only the last one is still held when
        // the finally block releases cur.
        for (var W1_S = first + 1; W1_S <= last; W1_S ++)
        {
            cur = C_Var.New().Obj.Assign_hard(cur);
            cur.Ref_dec_hard();
            ((C_Var) (cur.Obj.write)).F_Line = 0;
            ((C_Var) (cur.Obj)).M__Construct();
        }
        // Fields are checked against the base chain before anything is compiled. Each name of a
        // field can produce a "hides" warning, and each field's final name is then made distinct
        // from base-class final names.
        for (int w = 0, W2_to = this.F_Field.Count; w < W2_to; w ++)
        {
            field = this.F_Field[w].Obj.Assign_hard(field);
            for (int s = 0, W3_to = ((C_Var) (field.Obj)).F_Names.Count; s < W3_to; s ++)
            {
                used_name = ((C_Var) (field.Obj)).F_Names[s];
                this.M_check_field_hides_defined_in_base_classes(used_name);
            }
            this.M_fix_field_final_name(field);
        }
        // The previous current class is restored in the matching finally, so a nested compile of a
        // base class, or the caller, sees its own value again.
        Ref_obj K_save_ = ((C_Compiler) (M_comp().Obj)).F_Current_class;
        try
        {
            ((C_Compiler) (M_comp().Obj.write)).F_Current_class = this.hard_link.Obj.Assign_hard(((C_Compiler) (M_comp().Obj.write)).F_Current_class);
            // file_name is the class file's name with no directory and an empty extension.
            file_name = C_File_path.M_Change_ext(C_File_path.M_Extract_file_name(this.F_Path), "");
            // The short class name is F_Names[0] without its first and last characters. A mismatch
            // with the start of the file name (compared case-insensitively) is only a warning.
            if (C_String_functions.M_Starting(C_String_functions.M_Lower(file_name), C_String_functions.M_Lower(AL4_system.Substring(this.F_Names[0], 1, (this.F_Names[0].Length - 1) - 1))) == false)
            {
                ((C_Parser) (this.F_Parse.Obj)).M_Warn("Short name of class " + AL4_system.Substring(this.F_Names[0], 1, (this.F_Names[0].Length - 1) - 1) + " should matching starting part of a class file name (" + file_name + ")");
            }
            // The base class is compiled first, so its fields, final names and compiled state are
            // in place before this class uses them.
            if (AL4_system.Is_none(this.F_Base_) == false && !((C_Type) (this.F_Base_.Obj)).F_Compiled)
            {
                ((C_Type) (this.F_Base_.Obj)).M_Compile_code();
            }
            // A positive F_base_line means a BASE CLASS line was recorded. The parser is moved
            // back to that line to build the statement that creates the base object, inside a
            // throwaway function named "temp" owned by this class.
            if (this.F_base_line > 0)
            {
                construct = C_Fun.New().Obj.Assign_hard(construct);
                construct.Obj.Owned_by(this.hard_link);
                ((C_Fun) (construct.Obj.write)).F_Parse = this.F_Parse.Obj.Assign_hard(((C_Fun) (construct.Obj.write)).F_Parse);
                ((C_Fun) (construct.Obj.write)).F_A_Name_0 = "temp";
                ((C_Fun) (construct.Obj)).M__Construct();
                ((C_Parser) (this.F_Parse.Obj.write)).F_Line = this.F_base_line;
                ((C_Parser) (this.F_Parse.Obj.write)).F_Pos = 0;
                ((C_Parser) (this.F_Parse.Obj)).M_Wait("BASE");
                ((C_Parser) (this.F_Parse.Obj)).M_Wait("CLASS");
                // The ':' after CLASS is optional. The result is ignored because M_Symbol consumes
                // it when present.
                if (((C_Parser) (this.F_Parse.Obj)).M_Symbol(":"))
                {}
                ((C_Parser) (this.F_Parse.Obj)).M_Scan_type();
                // During this statement's construction the compiler's current function is the
                // temporary construct. It is restored in the finally even if parsing fails.
                Ref_obj K_save_1 = ((C_Compiler) (M_comp().Obj)).F_Current_fun;
                try
                {
                    ((C_Compiler) (M_comp().Obj.write)).F_Current_fun = construct.Obj.Assign_hard(((C_Compiler) (M_comp().Obj.write)).F_Current_fun);
                    // F_Create_base becomes an assignment at level 0 whose source is a new-object
                    // expression for F_Base_. It points to the temporary construct only through a
                    // weak link.
                    this.F_Create_base = C_Assign.New().Obj.Assign_hard(this.F_Create_base);
                    this.F_Create_base.Ref_dec_hard();
                    ((C_Assign) (this.F_Create_base.Obj.write)).F_Function_ = construct.Obj.Assign_weak(((C_Assign) (this.F_Create_base.Obj.write)).F_Function_);
                    ((C_Assign) (this.F_Create_base.Obj.write)).F_Level = 0;
                    ((C_Assign) (this.F_Create_base.Obj.write)).F_Line = ((C_Parser) (this.F_Parse.Obj)).F_Line;
                    ((C_Assign) (this.F_Create_base.Obj.write)).F_Source = C_Expr.M_Obtain_new(this.F_Parse, this.F_Base_, true).Obj.Assign_hard(((C_Assign) (this.F_Create_base.Obj.write)).F_Source);
                    ((C_Statement) (this.F_Create_base.Obj)).M__Construct();
                }
                finally
                {
                    ((C_Compiler) (M_comp().Obj.write)).F_Current_fun = K_save_1.Obj.Assign_hard(((C_Compiler) (M_comp().Obj)).F_Current_fun);
                }
            }
            // The synthetic DATA field is a fixed-size, READ-modified string array with an int
            // size type. It has one slot per entry in F_Ending_lines and uses line -3 rather than
            // a source line.
            data = C_Var.New().Obj.Assign_hard(data);
            data.Ref_dec_hard();
            ((C_Var) (data.Obj.write)).F_Line = -3;
            ((C_Var) (data.Obj.write)).F_Is_array = true;
            ((C_Var) (data.Obj.write)).F_Is_fixed = true;
            ((C_Var) (data.Obj.write)).F_Size_value = this.F_Ending_lines.Count;
            ((C_Var) (data.Obj.write)).F_Modifier[C_Var.E_var_mod.READ] = true;
            ((C_Var) (data.Obj.write)).F_Names.Add("DATA");
            ((C_Var) (data.Obj.write)).F_In_type_ = this.hard_link.Obj.Assign_weak(((C_Var) (data.Obj.write)).F_In_type_);
            ((C_Var) (data.Obj.write)).F_Type_ = ((C_Compiler) (M_comp().Obj)).F_TYPE_STR.Obj.Assign_weak(((C_Var) (data.Obj.write)).F_Type_);
            ((C_Var) (data.Obj.write)).F_Size_type_ = ((C_Compiler) (M_comp().Obj)).F_TYPE_INT.Obj.Assign_weak(((C_Var) (data.Obj.write)).F_Size_type_);
            ((C_Var) (data.Obj)).M__Construct();
            // DATA is added to the fields before the methods compile, so method bodies can resolve
            // references to it.
            this.F_Field.Add_obj_hard(data);
            ((C_Var) (data.Obj)).M_Set_final_name("DATA");
            // Methods are compiled in declaration order. Reference counts they record on fields
            // and other methods are read by the warnings further below.
            for (int w = 0, W4_to = this.F_Method.Count; w < W4_to; w ++)
            {
                method = this.F_Method[w].Obj.Assign_hard(method);
                ((C_Fun) (method.Obj)).M_Compile();
            }
            // TEST blocks compile with F_TEST_value forced to true. The previous value is restored
            // in the finally.
            bool K_save_2 = ((C_Compiler) (M_comp().Obj)).F_TEST_value;
            try
            {
                ((C_Compiler) (M_comp().Obj.write)).F_TEST_value = true;
                // The current used-imports list is snapshotted into K_KEEP_ (hard links) before
                // the tests compile.
                K_KEEP_.Clear();
                for (int w = 0, W5_to = this.F_Used_imports_.Count; w < W5_to; w ++)
                {
                    imported = this.F_Used_imports_[w].Obj.Assign_hard(imported);
                    K_KEEP_.Add_obj_hard(imported);
                }
                // Compiling TEST blocks may add imports to F_Used_imports_.
                for (int w = 0, W6_to = this.F_Test.Count; w < W6_to; w ++)
                {
                    block = this.F_Test[w].Obj.Assign_hard(block);
                    ((C_Fun) (block.Obj)).M_Compile();
                }
                // The list is reset to the snapshot, so an import used only inside TEST blocks
                // still counts as unused for the warning below.
                this.F_Used_imports_.Clear();
                for (int w = 0, W7_to = K_KEEP_.Count; w < W7_to; w ++)
                {
                    imported = K_KEEP_[w].Obj.Assign_hard(imported);
                    this.F_Used_imports_.Add_obj_weak(imported);
                }
            }
            finally
            {
                ((C_Compiler) (M_comp().Obj.write)).F_TEST_value = K_save_2;
            }
            // Each field with a non-empty F_Constant_value text gets an initial expression, built
            // by parsing that text in place of the field's source line.
            for (int w = 0, W8_to = this.F_Field.Count; w < W8_to; w ++)
            {
                x1 = this.F_Field[w].Obj.Assign_hard(x1);
                if (((C_Var) (x1.Obj)).F_Constant_value.Equals("") == false)
                {
                    // A new temporary "temp" function is made for each such field. It owns the
                    // parsed expression through F_All_expr, while the field refers to the
                    // expression only weakly through F_Initial_.
                    construct = C_Fun.New().Obj.Assign_hard(construct);
                    construct.Obj.Owned_by(this.hard_link);
                    ((C_Fun) (construct.Obj.write)).F_Parse = this.F_Parse.Obj.Assign_hard(((C_Fun) (construct.Obj.write)).F_Parse);
                    ((C_Fun) (construct.Obj.write)).F_A_Name_0 = "temp";
                    ((C_Fun) (construct.Obj)).M__Construct();
                    ((C_Parser) (this.F_Parse.Obj.write)).F_Line = ((C_Var) (x1.Obj)).F_Line;
                    // While the expression is parsed, the current function is this class's
                    // F_Construct, not the temporary function just created.
                    Ref_obj K_save_3 = ((C_Compiler) (M_comp().Obj)).F_Current_fun;
                    try
                    {
                        ((C_Compiler) (M_comp().Obj.write)).F_Current_fun = this.F_Construct.Obj.Assign_hard(((C_Compiler) (M_comp().Obj.write)).F_Current_fun);
                        // The parser's source line is overwritten with the constant text and F_Pos
                        // is reset to 0. The original line is put back in the finally even if
                        // parsing throws.
                        string K_save_4 = ((C_Parser) (this.F_Parse.Obj)).F_Source[((C_Parser) (this.F_Parse.Obj)).F_Line];
                        try
                        {
                            ((C_Parser) (this.F_Parse.Obj.write)).F_Source[((C_Parser) (this.F_Parse.Obj.write)).F_Line] = ((C_Var) (x1.Obj)).F_Constant_value;
                            ((C_Parser) (this.F_Parse.Obj.write)).F_Pos = 0;
                            // For a field of REAL kind, the expression is read with
                            // M_Recognize_typed using argument 2. Any other kind goes through the
                            // temporary function's M_Expr.
                            if (((C_Type) (((C_Var) (x1.Obj)).F_Type_.Obj)).F_Kind == C_Type.E_kind_type.REAL)
                            {
                                exp = C_Expr.M_Recognize_typed(this.F_Parse, 2).Obj.Assign_hard(exp);
                                ((C_Fun) (construct.Obj)).F_All_expr.Add_obj_hard(exp);
                                ((C_Var) (x1.Obj.write)).F_Initial_ = exp.Obj.Assign_weak(((C_Var) (x1.Obj.write)).F_Initial_);
                            }
                            else
                            {
                                ((C_Var) (x1.Obj.write)).F_Initial_ = ((C_Fun) (construct.Obj)).M_Expr().Obj.Assign_weak(((C_Var) (x1.Obj.write)).F_Initial_);
                                ((C_Fun) (construct.Obj)).F_All_expr.Add_obj_hard(((C_Var) (x1.Obj)).F_Initial_);
                            }
                        }
                        finally
                        {
                            ((C_Parser) (this.F_Parse.Obj.write)).F_Source[((C_Parser) (this.F_Parse.Obj.write)).F_Line] = K_save_4;
                        }
                    }
                    finally
                    {
                        ((C_Compiler) (M_comp().Obj.write)).F_Current_fun = K_save_3.Obj.Assign_hard(((C_Compiler) (M_comp().Obj)).F_Current_fun);
                    }
                }
            }
            // An import is reported when the class never used it, when it has at least one method,
            // field or const, and when its F_Anyway flag is off. Names are joined with ", ".
            for (int w = 0, W9_to = this.F_Import_.Count; w < W9_to; w ++)
            {
                imported = this.F_Import_[w].Obj.Assign_hard(imported);
                if (this.F_Used_imports_.Contains(imported) == false)
                {
                    if (((C_Type) (imported.Obj)).F_Method.Count + ((C_Type) (imported.Obj)).F_Field.Count + ((C_Type) (imported.Obj)).F_Const.Count > 0)
                    {
                        if (((C_Type) (imported.Obj)).F_Anyway == false)
                        {
                            count++;
                            B_All_names += ((C_Type) (imported.Obj)).M_Whole_name() + ", ";
                        }
                    }
                }
            }
            if (B_All_names.Equals("") == false)
            {
                ((C_Parser) (this.F_Parse.Obj.write)).F_Line = 0;
                if (((C_Parser) (this.F_Parse.Obj)).F_Syntax_name.Equals("") == false){}
                else
                {
                    // count picks the singular or plural wording. The substring drops the trailing
                    // ", " from the joined names.
                    if (count == 1)
                    {
                        ((C_Parser) (this.F_Parse.Obj)).M_Warn("Class " + AL4_system.Substring(B_All_names, 0, (B_All_names.Length - 1) - 2) + " was imported but it is not used in class " + this.M_Whole_name() + " actually (or used only in TEST functions)");
                    }
                    else
                    {
                        ((C_Parser) (this.F_Parse.Obj)).M_Warn("Classes " + AL4_system.Substring(B_All_names, 0, (B_All_names.Length - 1) - 2) + " were imported but these are not used in the class " + this.M_Whole_name() + " actually (or used only in TEST functions)");
                    }
                }
            }
            // If DATA's F_Used_for_r stayed false through all compilation above, the ending lines
            // are discarded.
            if (((C_Var) (data.Obj)).F_Used_for_r == false)
            {
                this.F_Ending_lines.Clear();
            }
            // A destructor is generated only when none was declared, and only if some field needs
            // one or "$REPORT_LEAKS" is among the defined names.
            if (AL4_system.Is_none(this.F_Destruct))
            {
                for (int w = 0, W10_to = this.F_Field.Count; w < W10_to; w ++)
                {
                    field = this.F_Field[w].Obj.Assign_hard(field);
                    // A non-fixed array field, or a field whose type kind is 5 or 7, sets use_gc.
                    // The first such field ends the scan.
                    if (((C_Var) (field.Obj)).F_Is_array && ((C_Var) (field.Obj)).F_Is_fixed == false)
                    {
                        use_gc = true;
                        break;
                    }
                    int[] ref_kinds = { 5, 7 };
                    if (new FixAInt(ref_kinds).Contains(((C_Type) (((C_Var) (field.Obj)).F_Type_.Obj)).F_Kind))
                    {
                        use_gc = true;
                        break;
                    }
                }
                if (use_gc || ((C_Compiler) (M_comp().Obj)).F_Defined_name.IndexOf("$REPORT_LEAKS") >= 0)
                {
                    this.F_Destruct = C_Fun.New().Obj.Assign_hard(this.F_Destruct);
                    this.F_Destruct.Ref_dec_hard();
                    ((C_Fun) (this.F_Destruct.Obj.write)).F_Parse = this.F_Parse.Obj.Assign_hard(((C_Fun) (this.F_Destruct.Obj.write)).F_Parse);
                    ((C_Fun) (this.F_Destruct.Obj.write)).F_Line_start = 0;
                    ((C_Fun) (this.F_Destruct.Obj.write)).F_Names.Add("_Destruct");
                    ((C_Fun) (this.F_Destruct.Obj.write)).F_Final_name = "DESTRUCT";
                    ((C_Fun) (this.F_Destruct.Obj.write)).F_A_Name_0 = "DESTRUCT";
                    ((C_Fun) (this.F_Destruct.Obj)).M__Construct();
                    // It is added after the method loop above, so it is not compiled there.
                    // Because its name starts with '_', which is unchanged by M_Upper, the
                    // unreferenced-method check below skips it.
                    this.F_Method.Add_obj_hard(this.F_Destruct);
                }
                // With "$REPORT_LEAKS" defined and no constructor, one is supplied as well, but
                // only inside this no-destructor branch.
                if (AL4_system.Is_none(this.F_Construct) && ((C_Compiler) (M_comp().Obj)).F_Defined_name.IndexOf("$REPORT_LEAKS") >= 0)
                {
                    this.M_Provide_construct();
                }
            }
            // Each outer type used but never listed in F_Specified_ is reported as HomeClass.Type,
            // where the home class is taken from that type's F_Base_.
            B_NOT_Qualified = "";
            for (int w = 0, W11_to = this.F_Outer_.Count; w < W11_to; w ++)
            {
                sss = this.F_Outer_[w].Obj.Assign_hard(sss);
                if (this.F_Specified_.Contains(sss))
                {}
                else
                {
                    B_NOT_Qualified += "\r\n" + ((C_Type) (((C_Type) (sss.Obj)).F_Base_.Obj)).M_Whole_name() + "." + ((C_Type) (sss.Obj)).M_Whole_name() + ", ";
                }
            }
            // As with the import warning, the substring removes the trailing ", ", and a non-empty
            // F_Syntax_name suppresses the message.
            if (B_NOT_Qualified.Equals("") == false && ((C_Parser) (this.F_Parse.Obj)).F_Syntax_name.Equals(""))
            {
                ((C_Parser) (this.F_Parse.Obj)).M_Warn("There are structure/enumerations types used from imported classes without specifying its home classes at least once: " + AL4_system.Substring(B_NOT_Qualified, 0, (B_NOT_Qualified.Length - 1) - 2));
            }
            // The PUSH-without-POP check runs before any filter, so it also applies to TEST
            // methods. The error is reported at the method's first line, and the parser line is
            // restored afterwards.
            for (int w = 0, W12_to = this.F_Method.Count; w < W12_to; w ++)
            {
                method = this.F_Method[w].Obj.Assign_hard(method);
                if (((C_Fun) (method.Obj)).F_Modifiers[C_Fun.E_fun_mod.PUSH] && AL4_system.Is_none(((C_Fun) (method.Obj)).F_Pop_method_))
                {
                    int K_save_5 = ((C_Parser) (this.F_Parse.Obj)).F_Line;
                    try
                    {
                        ((C_Parser) (this.F_Parse.Obj.write)).F_Line = ((C_Fun) (method.Obj)).F_Line_start;
                        ((C_Parser) (this.F_Parse.Obj)).M_Err("For PUSH method there is no a POP method corresponding");
                    }
                    finally
                    {
                        ((C_Parser) (this.F_Parse.Obj.write)).F_Line = K_save_5;
                    }
                }
                // The checks from here on skip every method that is exempt from the unused-private
                // warning. Exempt methods are tests, names whose first symbol is unchanged by
                // upper-casing, public, TRAP, SETTER or POP methods, overrides with an ancestor,
                // names containing "local" (any case), getters, and overloads.
                if (((C_Fun) (method.Obj)).F_Is_test)
                {
                    continue;
                }
                // The first symbol of F_Names[0] is compared with its upper-case form. A capital
                // letter, or a symbol with no case such as '_', counts as unchanged and skips the
                // method.
                if (C_String_functions.M_Upper(AL4_system.Single_symbol(((C_Fun) (method.Obj)).F_Names[0], 0)).Equals(AL4_system.Single_symbol(((C_Fun) (method.Obj)).F_Names[0], 0)))
                {
                    continue;
                }
                if (((C_Fun) (method.Obj)).M_Is_public() != false)
                {
                    continue;
                }
                if (((C_Fun) (method.Obj)).F_Modifiers[C_Fun.E_fun_mod.TRAP])
                {
                    continue;
                }
                if (((C_Fun) (method.Obj)).F_Modifiers[C_Fun.E_fun_mod.SETTER])
                {
                    continue;
                }
                if (((C_Fun) (method.Obj)).F_Modifiers[C_Fun.E_fun_mod.POP])
                {
                    continue;
                }
                if (AL4_system.Is_none(((C_Fun) (method.Obj)).F_Ancestor_) == false)
                {
                    continue;
                }
                if (C_String_functions.M_Lower(((C_Fun) (method.Obj)).F_Names[((C_Fun) (method.Obj)).F_Names.Count - 1]).Contains("local"))
                {
                    continue;
                }
                if (AL4_system.Is_none(((C_Fun) (method.Obj)).F_Getter_field_) == false || AL4_system.Is_none(((C_Fun) (method.Obj)).F_Getter_method_) == false)
                {
                    continue;
                }
                if (((C_Fun) (method.Obj)).F_Is_overload)
                {
                    continue;
                }
                // A remaining method with zero references is warned about unless it is DEBUG,
                // CALLBACK or HANDLER, or the parser has a syntax name.
                if (((C_Fun) (method.Obj)).F_Count_ref == 0 && ((C_Fun) (method.Obj)).F_Modifiers[C_Fun.E_fun_mod.DEBUG] == false && ((C_Fun) (method.Obj)).F_Modifiers[C_Fun.E_fun_mod.CALLBACK] == false && ((C_Fun) (method.Obj)).F_Modifiers[C_Fun.E_fun_mod.HANDLER] == false && ((C_Parser) (this.F_Parse.Obj)).F_Syntax_name.Equals(""))
                {
                    int K_save_6 = ((C_Parser) (this.F_Parse.Obj)).F_Line;
                    try
                    {
                        ((C_Parser) (this.F_Parse.Obj.write)).F_Line = ((C_Fun) (method.Obj)).F_Line_start;
                        // STATIC methods are called functions in the message, and all others are
                        // called methods.
                        if (((C_Fun) (method.Obj)).F_Modifiers[C_Fun.E_fun_mod.STATIC])
                        {
                            ((C_Parser) (this.F_Parse.Obj)).M_Warn("Private function is not referenced in the class: " + ((C_Fun) (method.Obj)).M_Whole_name());
                        }
                        else
                        {
                            ((C_Parser) (this.F_Parse.Obj)).M_Warn("Private method is not referenced in the class: " + ((C_Fun) (method.Obj)).M_Whole_name());
                        }
                    }
                    finally
                    {
                        ((C_Parser) (this.F_Parse.Obj.write)).F_Line = K_save_6;
                    }
                }
            }
            // Fields get the same treatment. Public fields, DEBUG_VAR fields, and fields whose
            // last name contains "local" are skipped. Any other field with zero references
            // produces a warning at its own line.
            for (int w = 0, W13_to = this.F_Field.Count; w < W13_to; w ++)
            {
                x1 = this.F_Field[w].Obj.Assign_hard(x1);
                if (((C_Var) (x1.Obj)).M_Is_pub() || ((C_Var) (x1.Obj)).F_Modifier[C_Var.E_var_mod.DEBUG_VAR])
                {
                    continue;
                }
                if (C_String_functions.M_Lower(((C_Var) (x1.Obj)).F_Names[((C_Var) (x1.Obj)).F_Names.Count - 1]).Contains("local"))
                {
                    continue;
                }
                if (((C_Var) (x1.Obj)).F_Count_ref == 0 && ((C_Parser) (this.F_Parse.Obj)).F_Syntax_name.Equals(""))
                {
                    int K_save_7 = ((C_Parser) (this.F_Parse.Obj)).F_Line;
                    try
                    {
                        ((C_Parser) (this.F_Parse.Obj.write)).F_Line = ((C_Var) (x1.Obj)).F_Line;
                        ((C_Parser) (this.F_Parse.Obj)).M_Warn("Private field is not referenced in the class and has no substring 'local' in its name: " + ((C_Var) (x1.Obj)).M_Whole_name());
                    }
                    finally
                    {
                        ((C_Parser) (this.F_Parse.Obj.write)).F_Line = K_save_7;
                    }
                }
            }
        }
        finally
        {
            ((C_Compiler) (M_comp().Obj.write)).F_Current_class = K_save_.Obj.Assign_hard(((C_Compiler) (M_comp().Obj)).F_Current_class);
        }
        }
        catch (OutOfMemoryException x123)
        {
            // The exception is reported, then rethrown only when the counter shows an enclosing
            // compile call. The counter is still raised here, because the finally that lowers it
            // runs after the catch, so the outermost call reports and stops.
            AL4_system.Any_exception(x123);
            if (AL4_system.Recursion_counter > 1) throw;
        }
        catch (TooDeepRecursionException x124)
        {
            AL4_system.Any_exception(x124);
            if (AL4_system.Recursion_counter > 1) throw;
        }
        finally
        {
            // This undoes the increment made before the try. Each local's hard reference is then
            // released, including every import held in K_KEEP_.
            AL4_system.Recursion_counter--;
            cur.Ref_dec_hard();
            field.Ref_dec_hard();
            construct.Ref_dec_hard();
            data.Ref_dec_hard();
            method.Ref_dec_hard();
            K_KEEP_.Release_objects_hard();
            imported.Ref_dec_hard();
            block.Ref_dec_hard();
            x1.Ref_dec_hard();
            exp.Ref_dec_hard();
            sss.Ref_dec_hard();
        }
    }

    /// <summary>
    /// Walks up the base-class chain and warns if any base field has X_Name among its names. The
    /// walk stops at the first match, so one name yields at most one warning.
    /// </summary>
    public virtual void M_check_field_hides_defined_in_base_classes(string X_Name)
    {
        if (++CNT_M_check_field_hides_defined_in_base_classes == 0) {}
        Ref_obj K_CLASS_ = C_Type.NoneObj_C_Type.hard_link;
        Ref_obj field = C_Var.NoneObj_C_Var.hard_link;
        try
        {
            K_CLASS_ = this.hard_link.Obj.Assign_hard(K_CLASS_);
            // The walk is capped at 100 levels. It normally ends earlier, when F_Base_ is a None
            // object.
            for (int w = 1, W16_to = 100; w <= W16_to; w ++)
            {
                // The step to F_Base_ comes first, so this class's own fields are never compared.
                K_CLASS_ = ((C_Type) (K_CLASS_.Obj)).F_Base_.Obj.Assign_hard(K_CLASS_);
                if (AL4_system.Is_none(K_CLASS_))
                {
                    return;
                }
                for (int k = 0, W17_to = ((C_Type) (K_CLASS_.Obj)).F_Field.Count; k < W17_to; k ++)
                {
                    field = ((C_Type) (K_CLASS_.Obj)).F_Field[k].Obj.Assign_hard(field);
                    if (((C_Var) (field.Obj)).F_Names.Contains(X_Name))
                    {
                        ((C_Parser) (this.F_Parse.Obj)).M_Warn("Field " + X_Name + " hides same named field from the base class " + ((C_Type) (K_CLASS_.Obj)).M_Whole_name());
                        return;
                    }
                }
            }
        }
        finally
        {
            K_CLASS_.Ref_dec_hard();
            field.Ref_dec_hard();
        }
    }

    /// <summary>
    /// Makes X_Field's final name differ from every final name in the base chain. On a clash it
    /// renames the field and rescans the whole chain from the start.
    /// </summary>
    public virtual void M_fix_field_final_name(Ref_obj X_Field)
    {
        if (++CNT_M_fix_field_final_name == 0) {}
        int a = 0;
        Ref_obj K_CLASS_ = C_Type.NoneObj_C_Type.hard_link;
        Ref_obj field = C_Var.NoneObj_C_Var.hard_link;
        try
        {
            a = 1;
            K_CLASS_ = this.hard_link.Obj.Assign_hard(K_CLASS_);
            // Each step either climbs one level or restarts after a rename, and the loop allows
            // 10000 steps. Reaching the end means no unique name was found, which is reported as
            // an internal error.
            for (int w = 1, W18_to = 10000; w <= W18_to; w ++)
            {
                K_CLASS_ = ((C_Type) (K_CLASS_.Obj)).F_Base_.Obj.Assign_hard(K_CLASS_);
                if (AL4_system.Is_none(K_CLASS_))
                {
                    return;
                }
                for (int k = 0, W19_to = ((C_Type) (K_CLASS_.Obj)).F_Field.Count; k < W19_to; k ++)
                {
                    field = ((C_Type) (K_CLASS_.Obj)).F_Field[k].Obj.Assign_hard(field);
                    // For example, a field "x" that meets a base field "x" becomes "x_1". If a
                    // base also has "x_1", the base name's numeric suffix is removed and the field
                    // becomes "x_2".
                    if (((C_Var) (X_Field.Obj)).M_Final_name().Equals(((C_Var) (field.Obj)).M_Final_name()))
                    {
                        ((C_Var) (X_Field.Obj)).M_Set_final_name(M_remove_ending_index(((C_Var) (field.Obj)).M_Final_name()) + "_" + AL4_system.Str(a));
                        a++;
                        // Resetting to this class and breaking means the next step goes to this
                        // class's F_Base_ again, so the new name is checked against the whole
                        // chain.
                        K_CLASS_ = this.hard_link.Obj.Assign_hard(K_CLASS_);
                        break;
                    }
                }
            }
            ((C_Parser) (this.F_Parse.Obj)).M_Err("Internal error: can not fix field final name: " + ((C_Var) (X_Field.Obj)).M_Whole_name());
        }
        finally
        {
            K_CLASS_.Ref_dec_hard();
            field.Ref_dec_hard();
        }
    }

    /// <summary>
    /// Removes a trailing "_digits" suffix. "count_12" becomes "count", while "count_a" and "abc"
    /// come back unchanged.
    /// </summary>
    public static string M_remove_ending_index(string X_Name)
    {
        if (++CNT_M_remove_ending_index == 0) {}
        string result = "";
        int x = 0;
        result = X_Name;
        // A negative result means there is no '_' anywhere, so the name is returned as is.
        x = C_String_functions.M_Find_last(X_Name, "_");
        if (x < 0)
        {
            return result;
        }
        // Every character after the last '_' must be a digit. For a name ending in '_' the loop
        // body never runs, so "name_" becomes "name".
        for (int w = x + 1, W20_to = X_Name.Length - 1; w <= W20_to; w ++)
        {
            if ("0123456789".Contains(AL4_system.Single_symbol(X_Name, w)) == false)
            {
                return result;
            }
        }
        // The third argument works as an inclusive end index: x = 5 in "count_12" keeps characters
        // 0..4.
        result = AL4_system.Substring(X_Name, 0, x - 1);
        return result;
    }

    /// <summary>
    /// Parses a TABLE declaration once, guarded by F_Compiled. It checks that the table is based on
    /// a STRUCTURE whose field types are allowed, then hands each following specification to the
    /// table until a '.' is met.
    /// </summary>
    public virtual void M_Ensure_table_compiled(Ref_obj X_Table)
    {
        if (++CNT_M_Ensure_table_compiled == 0) {}
        Ref_obj field = C_Var.NoneObj_C_Var.hard_link;
        int counter = 0;
        try
        {
            // F_Compiled is set before parsing, so a later call returns here even if this one
            // reported errors.
            if (((C_Table) (X_Table.Obj)).F_Compiled)
            {
                return;
            }
            ((C_Table) (X_Table.Obj.write)).F_Compiled = true;
            ((C_Table) (X_Table.Obj.write)).F_Name_actual = ((C_Table) (X_Table.Obj)).F_Names[0];
            // The current class and the parser's line and position are changed and restored in
            // nested finally blocks, in reverse order. An early return from the loop below still
            // restores all three.
            Ref_obj K_save_ = ((C_Compiler) (M_comp().Obj)).F_Current_class;
            try
            {
                ((C_Compiler) (M_comp().Obj.write)).F_Current_class = this.hard_link.Obj.Assign_hard(((C_Compiler) (M_comp().Obj.write)).F_Current_class);
                int K_save_1 = ((C_Parser) (this.F_Parse.Obj)).F_Line;
                try
                {
                    ((C_Parser) (this.F_Parse.Obj.write)).F_Line = ((C_Table) (X_Table.Obj)).F_Line;
                    int K_save_2 = ((C_Parser) (this.F_Parse.Obj)).F_Pos;
                    try
                    {
                        ((C_Parser) (this.F_Parse.Obj.write)).F_Pos = ((C_Table) (X_Table.Obj)).F_Pos;
                        // If the saved position is at the end of a line, M_Fin is called before
                        // '{' is expected.
                        if (((C_Parser) (this.F_Parse.Obj)).M_End_of_line())
                        {
                            ((C_Parser) (this.F_Parse.Obj)).M_Fin();
                        }
                        ((C_Parser) (this.F_Parse.Obj)).M_Wait("{");
                        ((C_Table) (X_Table.Obj.write)).F_Base_ = M_Find_type("{" + ((C_Parser) (this.F_Parse.Obj)).M_Ident() + "}").Obj.Assign_weak(((C_Table) (X_Table.Obj.write)).F_Base_);
                        ((C_Parser) (this.F_Parse.Obj)).M_Wait("}");
                        // A base type that is not a STRUCTURE is reported with its kind's name,
                        // but the field checks below still run on it.
                        if (((C_Type) (((C_Table) (X_Table.Obj)).F_Base_.Obj)).F_Kind != C_Type.E_kind_type.STRUCTURE)
                        {
                            ((C_Parser) (this.F_Parse.Obj)).M_Err("TABLE must be based on a STRUCTURE, not on " + Names_E_kind_type[((C_Type) (((C_Table) (X_Table.Obj)).F_Base_.Obj)).F_Kind]);
                        }
                        // Each field of the base structure is passed to C_Table's type check,
                        // along with this class's parser for error reporting.
                        for (int k = 0, W21_to = ((C_Type) (((C_Table) (X_Table.Obj)).F_Base_.Obj)).F_Field.Count; k < W21_to; k ++)
                        {
                            field = ((C_Type) (((C_Table) (X_Table.Obj)).F_Base_.Obj)).F_Field[k].Obj.Assign_hard(field);
                            C_Table.M_Check_table_base_structure_field_type(field, this.F_Parse);
                        }
                        if (((C_Parser) (this.F_Parse.Obj)).M_End_of_line())
                        {
                            ((C_Parser) (this.F_Parse.Obj)).M_Fin();
                        }
                        // The loop allows at most one pass per remaining source line. counter only
                        // limits the number of passes, and the parser decides which line it is on.
                        int W22_to = ((C_Parser) (this.F_Parse.Obj)).F_Source.Count - 1;
                        for (counter = ((C_Parser) (this.F_Parse.Obj)).F_Line; counter <= W22_to; counter ++)
                        {
                            // A '.' either before or after a specification ends the table, and the
                            // method returns from inside the try blocks.
                            if (((C_Parser) (this.F_Parse.Obj)).M_Symbol("."))
                            {
                                return;
                            }
                            ((C_Table) (X_Table.Obj)).M_Handle_specification(this.F_Parse);
                            if (((C_Parser) (this.F_Parse.Obj)).M_Symbol("."))
                            {
                                return;
                            }
                            ((C_Parser) (this.F_Parse.Obj)).M_Fin();
                        }
                    }
                    finally
                    {
                        ((C_Parser) (this.F_Parse.Obj.write)).F_Pos = K_save_2;
                    }
                }
                finally
                {
                    ((C_Parser) (this.F_Parse.Obj.write)).F_Line = K_save_1;
                }
            }
            finally
            {
                ((C_Compiler) (M_comp().Obj.write)).F_Current_class = K_save_.Obj.Assign_hard(((C_Compiler) (M_comp().Obj)).F_Current_class);
            }
        }
        finally
        {
            // Releases the last base-structure field held while checking field types.
            field.Ref_dec_hard();
        }
    }
}
}
