/*
 * Generates C# source text that links interpreted objects to native code, reading every class of
 * the compiler reached through F_Generator_. M__Construct calls M_build_tables, which first
 * numbers the fields of every class and then fills F_Code with tables and switch dispatchers:
 * class names, shadow creation, field copying in both directions, native call dispatch and
 * declaration strings. It also fills F_Back with shadow subclasses whose callback methods call
 * back into the interpreter. The helpers below only append lines to F_Code or F_Back, or return
 * text. F_update_from_shadow_obj selects which direction M_update_fields_shadow_obj writes.
 */
namespace AL4_project {
  public class C_Collect_native_functions : AL4.AL4_object {
    /// <summary>
    /// The getter casts base.write back to this class. New points it at the object itself, and
    /// init_class points the NONE object's write at the dummy object.
    /// </summary>
    public new C_Collect_native_functions Write {
      get {
        return (C_Collect_native_functions)base.write;
      }
      set {
        base.write = value;
      }
    }
    /// <summary>
    /// Starts as the NONE generator link. Every pass of M_build_tables and M_derived_from casts its
    /// Obj to C_Generator and reads F_Comp, so a real generator must be set before M__Construct
    /// runs.
    /// </summary>
    public AL4.Ref_obj F_Generator_;
    /// <summary>
    /// Output lines for the static tables and dispatch methods. M_build_tables clears it first, and
    /// many steps append to or rewrite its last entry.
    /// </summary>
    public AL4.DynAStr F_Code;
    /// <summary>
    /// Native functions in the order their F_Native_index values were given, so each function's
    /// index equals its position here when it was added.
    /// </summary>
    public AL4.DynAObj F_Table_native_f;
    /// <summary>
    /// Declaration text of each native function, kept parallel to F_Table_native_f and written out
    /// as the Native_functions_declarations array.
    /// </summary>
    public AL4.DynAStr F_Decl;
    /// <summary>
    /// Output lines for the shadow classes that carry callback methods. M_build_tables clears it
    /// and starts it with a heading line.
    /// </summary>
    public AL4.DynAStr F_Back;
    /// <summary>
    /// Callback functions in the order their code was emitted: for each class, the static callbacks
    /// first, then the instance callbacks.
    /// </summary>
    public AL4.DynAObj F_Table_callback_f;
    /// <summary>
    /// Declaration text of each callback, kept parallel to F_Table_callback_f.
    /// </summary>
    public AL4.DynAStr F_Callback_decl;
    /// <summary>
    /// When false, M_update_fields_shadow_obj emits code that copies interpreter fields into the
    /// shadow object. When true, it emits the reverse copy. M_build_tables sets it only for the
    /// Update_from_shadow pass and restores it afterwards.
    /// </summary>
    public bool F_update_from_shadow_obj;
    public static Noneclass_C_Collect_native_functions NoneObj_C_Collect_native_functions;
    public static Noneclass_C_Collect_native_functions DummyObj_C_Collect_native_functions;
    public static string[] Names_E_rtti_type_info = { "'Dummy'" };
    public static AL4.FixAStr DATA = new AL4.FixAStr(new string[] { "*/", "" });
    /// <summary>
    /// Every reference field starts as a NONE link and every list starts empty, so later code can
    /// dereference them without null checks. The caller gets the hard link.
    /// </summary>
    public static AL4.Ref_obj New() {
      C_Collect_native_functions i = new C_Collect_native_functions();
      i.hard_link = new AL4.Ref_obj(i, 2);
      i.weak_link = new AL4.Ref_obj(i, 1);
      i.Write = i;
      i.F_Generator_ = C_Generator.NoneObj_C_Generator.hard_link;
      i.F_Code = new AL4.DynAStr();
      i.F_Table_native_f = new AL4.DynAObj(C_Fun.NoneObj_C_Fun.hard_link);
      i.F_Decl = new AL4.DynAStr();
      i.F_Back = new AL4.DynAStr();
      i.F_Table_callback_f = new AL4.DynAObj(C_Fun.NoneObj_C_Fun.hard_link);
      i.F_Callback_decl = new AL4.DynAStr();
      i.F_update_from_shadow_obj = false;
      return i.hard_link;
    }
    /// <summary>
    /// Same as New, but the new object is also registered as owned by owner.
    /// </summary>
    public static AL4.Ref_obj New_owned(AL4.Ref_obj owner) {
      AL4.Ref_obj i = C_Collect_native_functions.New();
      i.Obj.Owned_by(owner);
      return i;
    }
    /// <summary>
    /// Must run before the NONE instance is used. Writes through the NONE object are redirected to
    /// a separate dummy object, so the NONE instance itself keeps its state.
    /// </summary>
    public static void init_class_C_Collect_native_functions() {
      NoneObj_C_Collect_native_functions = (Noneclass_C_Collect_native_functions)Noneclass_C_Collect_native_functions.New().Obj;
      DummyObj_C_Collect_native_functions = (Noneclass_C_Collect_native_functions)Noneclass_C_Collect_native_functions.New().Obj;
      NoneObj_C_Collect_native_functions.write = DummyObj_C_Collect_native_functions;
    }
    public override AL4.AL4_object NONE_base_obj() {
      return null;
    }
    public override AL4.Ref_obj NONE_obj_instance() {
      return NoneObj_C_Collect_native_functions.hard_link;
    }
    private static int CNT_M__Construct;
    /// <summary>
    /// Construction consists only of building all tables, which needs F_Generator_ to be set
    /// already.
    /// </summary>
    public virtual void M__Construct() {
      if ((CNT_M__Construct = (CNT_M__Construct + 1)) == 0) {
      }
      M_build_tables();
    }
    private static int CNT_M_build_tables;
    /// <summary>
    /// Runs several passes over F_All_classes, each emitting one section of code. The renumbering
    /// pass must run first, because the later passes write F_Field_index values into the emitted
    /// Fields[...] accesses. Native indices are handed out in class and method order during the
    /// dispatch pass.
    /// </summary>
    public virtual void M_build_tables() {
      if ((CNT_M_build_tables = (CNT_M_build_tables + 1)) == 0) {
      }
      // Each reference local starts as a NONE hard link, so the finally block can release all of
      // them whichever path leaves the method.
      AL4.Ref_obj Type;
      Type = C_Type.NoneObj_C_Type.hard_link;
      int Tot_index;
      Tot_index = 0;
      string Name;
      Name = "";
      AL4.Ref_obj Enum_;
      Enum_ = C_Type.NoneObj_C_Type.hard_link;
      string Ename;
      Ename = "";
      AL4.Ref_obj Struct_;
      Struct_ = C_Type.NoneObj_C_Type.hard_link;
      string Struct_name;
      Struct_name = "";
      string Shadow_prefix;
      Shadow_prefix = "";
      AL4.Ref_obj Sub_struct;
      Sub_struct = C_Type.NoneObj_C_Type.hard_link;
      AL4.Ref_obj F;
      F = C_Fun.NoneObj_C_Fun.hard_link;
      string Fun_name;
      Fun_name = "";
      string Decl;
      Decl = "";
      AL4.Ref_obj V;
      V = C_Var.NoneObj_C_Var.hard_link;
      string Obj_type;
      Obj_type = "";
      try {
        int i;
        int Count;
        int j;
        int j_count;
        int k;
        int k_count;
        F_Code.Clear();
        // First pass: renumbers the fields of each class, bases included. The returned count is
        // not needed here, because Tot_index is reset to 6 before the name table is written.
        Count = ((C_Compiler)((C_Generator)F_Generator_.Obj).F_Comp.Obj).F_All_classes.Count;
        for (i = 0; i < Count; i++) {
          Type = ((C_Compiler)((C_Generator)F_Generator_.Obj).F_Comp.Obj).F_All_classes[i].Obj.Assign_hard(Type);
          Tot_index = (M_Renumber_class_fields(Type));
        }
        // Original_classes lists the six built-in names first, then every class, then every enum
        // and structure, each tagged with its running index. Example: with classes A and B, A gets
        // 6 and B gets 7, and an enum of A then gets 8.
        F_Code.Add("public static string[] Original_classes = {");
        F_Code.Add(('\t') + "\"" + "{Object}" + "\"" + "," + "\"" + "BOOL|EAN" + "\"" + "," + "\"" + "BYTE" + "\"" + "," + "\"" + "INT|EGER" + "\"" + "," + "\"" + "REAL" + "\"" + "," + "\"" + "STR|ING" + "\"" + ",");
        // Starts at 6 because six built-in entries were just written.
        Tot_index = 6;
        Count = ((C_Compiler)((C_Generator)F_Generator_.Obj).F_Comp.Obj).F_All_classes.Count;
        for (i = 0; i < Count; i++) {
          Type = ((C_Compiler)((C_Generator)F_Generator_.Obj).F_Comp.Obj).F_All_classes[i].Obj.Assign_hard(Type);
          Name = ((C_Type)Type.Obj).M_Whole_name();
          F_Code.Add(('\t') + "\"" + Name + "\"" + " /*" + AL4.AL4_system.Str(Tot_index) + "*/ ,");
          Tot_index++;
        }
        // Enums and structures are listed after all classes, qualified by their owner's whole
        // name, such as "A.Color". Per class, enums come before structures.
        Count = ((C_Compiler)((C_Generator)F_Generator_.Obj).F_Comp.Obj).F_All_classes.Count;
        for (i = 0; i < Count; i++) {
          Type = ((C_Compiler)((C_Generator)F_Generator_.Obj).F_Comp.Obj).F_All_classes[i].Obj.Assign_hard(Type);
          j_count = ((C_Type)Type.Obj).F_Enums_.Count;
          for (j = 0; j < j_count; j++) {
            Enum_ = ((C_Type)Type.Obj).F_Enums_[j].Obj.Assign_hard(Enum_);
            Name = ((C_Type)Type.Obj).M_Whole_name();
            Ename = ((C_Type)Enum_.Obj).M_Whole_name();
            F_Code.Add("\t\t\"" + Name + "." + Ename + "\"" + " /*" + AL4.AL4_system.Str(Tot_index) + "*/,");
            Tot_index++;
          }
          j_count = ((C_Type)Type.Obj).F_Structures_.Count;
          for (j = 0; j < j_count; j++) {
            Struct_ = ((C_Type)Type.Obj).F_Structures_[j].Obj.Assign_hard(Struct_);
            Name = ((C_Type)Type.Obj).M_Whole_name();
            Struct_name = ((C_Type)Struct_.Obj).M_Whole_name();
            F_Code.Add("\t\t\"" + Name + "." + Struct_name + "\"" + " /*" + AL4.AL4_system.Str(Tot_index) + "*/,");
            Tot_index++;
          }
        }
        // Drops the comma after the last entry. If there are no classes, enums or structures, this
        // is the built-in line.
        F_Code[F_Code.Count - 1] = (C_String_functions.M_Remove_trailing(F_Code[F_Code.Count - 1], ","));
        F_Code.Add("};");
        F_Code.Add("");
        // The emitted set_Original_to_new_type pads the list with -1 until the original index
        // fits, then stores the new one. Example: on an empty list, orig 3 adds four -1 entries
        // and then sets entry 3.
        F_Code.Add(("public static List<int> Table_original_types_to_new_types = ") + ('\t') + ('\t') + "new List<int>();");
        F_Code.Add("");
        F_Code.Add("public static void set_Original_to_new_type(int orig, int new_t)");
        F_Code.Add("{");
        F_Code.Add(('\t') + "while (orig >= Table_original_types_to_new_types.Count)");
        F_Code.Add("\t\tTable_original_types_to_new_types.Add(-1);");
        F_Code.Add(('\t') + "Table_original_types_to_new_types[orig] = new_t;");
        F_Code.Add("}");
        // Emits a switch keyed by F_Type_total_index that builds a mirror or shadow object owned
        // by the interpreted object and links it back through Origin_. An index with no case
        // returns null.
        F_Code.Add("public static Ref_obj Create_shadow_object(int type_index, Ref_obj i_obj)");
        F_Code.Add("{");
        F_Code.Add("\t\tswitch(type_index)");
        F_Code.Add("\t\t{");
        Count = ((C_Compiler)((C_Generator)F_Generator_.Obj).F_Comp.Obj).F_All_classes.Count;
        for (i = 0; i < Count; i++) {
          Type = ((C_Compiler)((C_Generator)F_Generator_.Obj).F_Comp.Obj).F_All_classes[i].Obj.Assign_hard(Type);
          // Classes with any CALLBACK method get the shadow_ subclass written into F_Back, so
          // their case creates that subclass. Other classes create the plain class.
          Shadow_prefix = "shadow_";
          if (!(M_has_callback_functions(Type))) {
            Shadow_prefix = "";
          }
          F_Code.Add(('\t') + "case " + AL4.AL4_system.Str(((C_Type)Type.Obj).F_Type_total_index) + ": ");
          // {Form} is matched only by its own first name. The others are matched through the whole
          // base chain and tested in a fixed order, so a class whose chain contains two of these
          // names gets the mirror of whichever is tested first.
          if (((C_Type)Type.Obj).F_Names[0].Equals("{Form}")) {
            F_Code.Add("\t\tRef_obj ff = C_Mirror_form.New_owned(i_obj);");
            F_Code.Add("\t\t((C_Mirror_form)ff.Obj).Origin_ = i_obj;");
            F_Code.Add("\t\treturn ff;");
          }
          else {
            if (M_derived_from(Type, "{Separator}")) {
              F_Code.Add("\t\t{");
              F_Code.Add("\t\t\tRef_obj cc = C_Mirror_separator.New_owned(i_obj);");
              F_Code.Add("\t\t\tcc.Obj.Origin_ = i_obj;");
              F_Code.Add("\t\t\treturn cc;");
              F_Code.Add("\t\t}");
            }
            else {
              if (M_derived_from(Type, "{Paint_turtle}")) {
                F_Code.Add("\t\t{");
                F_Code.Add("\t\t\tRef_obj cc = C_Mirror_paint_turtle.New_owned(i_obj);");
                F_Code.Add("\t\t\tcc.Obj.Origin_ = i_obj;");
                F_Code.Add("\t\t\treturn cc;");
                F_Code.Add("\t\t}");
              }
              else {
                if (M_derived_from(Type, "{Paint_lines}")) {
                  F_Code.Add("\t\t{");
                  F_Code.Add("\t\t\tRef_obj cc = C_Mirror_paint_lines.New_owned(i_obj);");
                  F_Code.Add("\t\t\tcc.Obj.Origin_ = i_obj;");
                  F_Code.Add("\t\t\treturn cc;");
                  F_Code.Add("\t\t}");
                }
                else {
                  if (M_derived_from(Type, "{Paint_tabs}")) {
                    F_Code.Add("\t\t{");
                    F_Code.Add("\t\t\tRef_obj cc = C_Mirror_paint_tabs.New_owned(i_obj);");
                    F_Code.Add("\t\t\tcc.Obj.Origin_ = i_obj;");
                    F_Code.Add("\t\t\treturn cc;");
                    F_Code.Add("\t\t}");
                  }
                  else {
                    if (M_derived_from(Type, "{Paintbox}")) {
                      F_Code.Add("\t\t{");
                      F_Code.Add("\t\t\tRef_obj cc = C_Mirror_paint_box.New_owned(i_obj);");
                      F_Code.Add("\t\t\tcc.Obj.Origin_ = i_obj;");
                      F_Code.Add("\t\t\treturn cc;");
                      F_Code.Add("\t\t}");
                    }
                    else {
                      F_Code.Add("\t\t{");
                      F_Code.Add("\t\t\tRef_obj cc = " + Shadow_prefix + ((C_Type)Type.Obj).F_Final_name + ".New_owned(i_obj);");
                      F_Code.Add("\t\t\tcc.Obj.Origin_ = i_obj;");
                      F_Code.Add("\t\t\treturn cc;");
                      F_Code.Add("\t\t}");
                    }
                  }
                }
              }
            }
          }
        }
        F_Code.Add("\t\t}");
        F_Code.Add("\t\treturn null;");
        F_Code.Add("}");
        F_Code.Add("");
        // One case per class, plus one per structure. Each case writes the object's interpreter
        // fields into its shadow, including base class fields, which the recursive helper adds
        // into the same case.
        F_Code.Add("public static void Update_shadow_object(Ref_obj Obj_i)");
        F_Code.Add("{");
        F_Code.Add("\t\tRef_obj shadow = ((AL4_object_interpreted)Obj_i.Obj).shadow_;");
        F_Code.Add("\t\tswitch(((AL4_object_interpreted)Obj_i.Obj).original_object_type)");
        F_Code.Add("\t\t{");
        Count = ((C_Compiler)((C_Generator)F_Generator_.Obj).F_Comp.Obj).F_All_classes.Count;
        for (i = 0; i < Count; i++) {
          Type = ((C_Compiler)((C_Generator)F_Generator_.Obj).F_Comp.Obj).F_All_classes[i].Obj.Assign_hard(Type);
          M_update_fields_shadow_obj(Type, true);
          j_count = ((C_Type)Type.Obj).F_Structures_.Count;
          for (j = 0; j < j_count; j++) {
            Sub_struct = ((C_Type)Type.Obj).F_Structures_[j].Obj.Assign_hard(Sub_struct);
            M_update_fields_shadow_obj(Sub_struct, true);
          }
        }
        F_Code.Add("\t\t}");
        F_Code.Add("}");
        F_Code.Add("public static void Update_from_shadow(Ref_obj Obj_i)");
        F_Code.Add("{");
        F_Code.Add("\t\tRef_obj shadow = ((AL4_object_interpreted)Obj_i.Obj).shadow_;");
        // In the emitted code, an object without a shadow is left unchanged.
        F_Code.Add("\t\tif (shadow.Obj.Is_NONE_object) return;");
        F_Code.Add("\t\tswitch(((AL4_object_interpreted)Obj_i.Obj).original_object_type)");
        F_Code.Add("\t\t{");
        // The flag is switched only for this pass and restored in finally, so an exception still
        // leaves it as it was.
        bool save_I;
        save_I = F_update_from_shadow_obj;
        try {
          F_update_from_shadow_obj = true;
          Count = ((C_Compiler)((C_Generator)F_Generator_.Obj).F_Comp.Obj).F_All_classes.Count;
          for (i = 0; i < Count; i++) {
            Type = ((C_Compiler)((C_Generator)F_Generator_.Obj).F_Comp.Obj).F_All_classes[i].Obj.Assign_hard(Type);
            M_update_fields_shadow_obj(Type, true);
            j_count = ((C_Type)Type.Obj).F_Structures_.Count;
            for (j = 0; j < j_count; j++) {
              Sub_struct = ((C_Type)Type.Obj).F_Structures_[j].Obj.Assign_hard(Sub_struct);
              M_update_fields_shadow_obj(Sub_struct, true);
            }
          }
        } finally {
          F_update_from_shadow_obj = save_I;
        }
        F_Code.Add("\t\t}");
        F_Code.Add("}");
        // Only classes with the NATIVE class modifier are scanned, and within them only NATIVE
        // methods whose first name is not "-". Each one gets the next index, its declaration and
        // one case that unpacks the stack and calls it.
        F_Code.Add("public static void Call_native_function(int Native_index)");
        F_Code.Add("{");
        F_Code.Add(('\t') + "switch(Native_index)");
        F_Code.Add("\t{");
        Count = ((C_Compiler)((C_Generator)F_Generator_.Obj).F_Comp.Obj).F_All_classes.Count;
        for (i = 0; i < Count; i++) {
          Type = ((C_Compiler)((C_Generator)F_Generator_.Obj).F_Comp.Obj).F_All_classes[i].Obj.Assign_hard(Type);
          if (!(((C_Type)Type.Obj).F_Modifiers[C_Type.E_class_mod.NATIVE])) {
            continue;
          }
          j_count = ((C_Type)Type.Obj).F_Method.Count;
          for (j = 0; j < j_count; j++) {
            F = ((C_Type)Type.Obj).F_Method[j].Obj.Assign_hard(F);
            if (!(((C_Fun)F.Obj).F_Modifiers[C_Fun.E_fun_mod.NATIVE])) {
              continue;
            }
            // The index is written through write and equals the table's current count. Example:
            // the first three accepted methods get 0, 1 and 2, in class order and then method
            // order.
            if (((C_Fun)F.Obj).F_A_Name_0.Equals("-")) {
              continue;
            }
            ((C_Fun)F.Obj.write).F_Native_index = F_Table_native_f.Count;
            F_Table_native_f.Add_obj_hard(F);
            F_Decl.Add(M_method_decl(F));
            F_Code.Add(('\t') + "case " + AL4.AL4_system.Str(((C_Fun)F.Obj).F_Native_index) + ":");
            Fun_name = ((C_Fun)F.Obj).M_Whole_name();
            F_Code.Add("\t\t// call function " + ((C_Type)((C_Fun)F.Obj).M_Class().Obj).F_Names[0] + "." + Fun_name);
            M_code_call_native(F);
            F_Code.Add("\t\tbreak;");
          }
        }
        F_Code.Add("\t}");
        F_Code.Add("}");
        F_Code.Add("");
        // The declarations are written as string literals in native index order, so entry n
        // describes case n of Call_native_function.
        F_Code.Add("public static string[] Native_functions_declarations ");
        F_Code.Add(('\t') + "= new string[]{");
        j_count = F_Decl.Count;
        for (j = 0; j < j_count; j++) {
          Decl = F_Decl[j];
          F_Code.Add("\t\"" + Decl + "\"" + ",");
        }
        // Removes the last comma. With no native functions, the last line is the array opener,
        // which has no trailing comma.
        F_Code[F_Code.Count - 1] = (C_String_functions.M_Remove_trailing(F_Code[F_Code.Count - 1], ","));
        F_Code.Add("};");
        F_Code.Add("");
        // Second output: for each class with callbacks, a shadow_ subclass holding the static
        // callbacks, then a Methods_shadow_ class holding the instance callbacks as overrides.
        F_Back.Clear();
        F_Back.Add("// ------------ 'code to call CALLBACK functions'");
        Count = ((C_Compiler)((C_Generator)F_Generator_.Obj).F_Comp.Obj).F_All_classes.Count;
        for (i = 0; i < Count; i++) {
          Type = ((C_Compiler)((C_Generator)F_Generator_.Obj).F_Comp.Obj).F_All_classes[i].Obj.Assign_hard(Type);
          if (!(M_has_callback_functions(Type))) {
            continue;
          }
          // The shadow class derives from the generated class of the same name, and its Do
          // property casts DO to the matching Methods_shadow_ type that its constructor creates.
          F_Back.Add("public class shadow_" + ((C_Type)Type.Obj).F_Final_name + ": " + ((C_Type)Type.Obj).F_Final_name);
          F_Back.Add("{");
          F_Back.Add("\tpublic Methods_shadow_" + ((C_Type)Type.Obj).F_Final_name + " Do");
          F_Back.Add("\t{");
          F_Back.Add("\t get { return (Methods_shadow_" + ((C_Type)Type.Obj).F_Final_name + ")DO; }");
          F_Back.Add("\t}");
          F_Back.Add("");
          F_Back.Add("\tpublic shadow_" + ((C_Type)Type.Obj).F_Final_name + "() {");
          F_Back.Add("\t DO = new Methods_shadow_" + ((C_Type)Type.Obj).F_Final_name + "(this);");
          F_Back.Add("\t}");
          F_Back.Add("");
          // Only methods that are both CALLBACK and STATIC are emitted here. Instance callbacks
          // are emitted in the Methods_shadow_ loop below.
          j_count = ((C_Type)Type.Obj).F_Method.Count;
          for (j = 0; j < j_count; j++) {
            F = ((C_Type)Type.Obj).F_Method[j].Obj.Assign_hard(F);
            if (!(((C_Fun)F.Obj).F_Modifiers[C_Fun.E_fun_mod.CALLBACK])) {
              continue;
            }
            if (!(((C_Fun)F.Obj).F_Modifiers[C_Fun.E_fun_mod.STATIC])) {
              continue;
            }
            if (((C_Fun)F.Obj).F_A_Name_0.Equals("-")) {
              continue;
            }
            F_Table_callback_f.Add_obj_hard(F);
            F_Callback_decl.Add(M_method_decl(F));
            // The signature is built on one line: return type, name, then every parameter followed
            // by ", ".
            F_Back.Add("\tpublic static ");
            if (AL4.AL4_system.Is_none(((C_Fun)F.Obj).F_Result)) {
              F_Back[F_Back.Count - 1] += "void ";
            }
            else {
              F_Back[F_Back.Count - 1] += M_type_name(((C_Var)((C_Fun)F.Obj).F_Result.Obj).F_Type_, false, false) + " ";
            }
            F_Back[F_Back.Count - 1] += ((C_Fun)F.Obj).F_Final_name + "(";
            k_count = ((C_Fun)F.Obj).F_Param.Count;
            for (k = 0; k < k_count; k++) {
              V = ((C_Fun)F.Obj).F_Param[k].Obj.Assign_hard(V);
              F_Back[F_Back.Count - 1] += M_type_name(((C_Var)V.Obj).F_Type_, ((C_Var)V.Obj).F_Is_array, ((C_Var)V.Obj).F_Is_fixed) + " " + ((C_Var)V.Obj).M_Final_name() + ", ";
            }
            // Trims the trailing space, then removes the last comma and closes the list. Example:
            // "Foo(int a, String s, " becomes "Foo(int a, String s)". With no parameters, "Foo("
            // becomes "Foo()".
            F_Back[F_Back.Count - 1] = C_String_functions.M_Remove_trailing(C_String_functions.M_TrimR(F_Back[F_Back.Count - 1]), ",") + ")";
            F_Back.Add("\t{");
            // M_body_function appends the body that forwards the call to the interpreted method.
            M_body_function(F);
            F_Back.Add("\t}");
            F_Back.Add("");
          }
          F_Back.Add("}");
          F_Back.Add("");
          // The methods class derives from the class's Methods_ class. Its constructor stores the
          // shadow object in This_obj, and an empty constructor is emitted too.
          F_Back.Add("public class Methods_shadow_" + ((C_Type)Type.Obj).F_Final_name + " : Methods_" + ((C_Type)Type.Obj).F_Final_name);
          F_Back.Add("{");
          F_Back.Add("\tpublic Methods_shadow_" + ((C_Type)Type.Obj).F_Final_name + "(shadow_" + ((C_Type)Type.Obj).F_Final_name + " obj_this) { This_obj = obj_this; }");
          F_Back.Add("\tpublic Methods_shadow_" + ((C_Type)Type.Obj).F_Final_name + "() { }");
          F_Back.Add("");
          j_count = ((C_Type)Type.Obj).F_Method.Count;
          for (j = 0; j < j_count; j++) {
            F = ((C_Type)Type.Obj).F_Method[j].Obj.Assign_hard(F);
            if (!(((C_Fun)F.Obj).F_Modifiers[C_Fun.E_fun_mod.CALLBACK])) {
              continue;
            }
            // Static callbacks were already emitted in the shadow class, so they are skipped here.
            if (((C_Fun)F.Obj).F_Modifiers[C_Fun.E_fun_mod.STATIC]) {
              continue;
            }
            if (((C_Fun)F.Obj).F_A_Name_0.Equals("-")) {
              continue;
            }
            F_Table_callback_f.Add_obj_hard(F);
            F_Callback_decl.Add(M_method_decl(F));
            F_Back.Add("\tpublic override ");
            if (AL4.AL4_system.Is_none(((C_Fun)F.Obj).F_Result)) {
              F_Back[F_Back.Count - 1] += "void ";
            }
            else {
              F_Back[F_Back.Count - 1] += M_type_name(((C_Var)((C_Fun)F.Obj).F_Result.Obj).F_Type_, false, false) + " ";
            }
            F_Back[F_Back.Count - 1] += ((C_Fun)F.Obj).F_Final_name + "(";
            k_count = ((C_Fun)F.Obj).F_Param.Count;
            for (k = 0; k < k_count; k++) {
              V = ((C_Fun)F.Obj).F_Param[k].Obj.Assign_hard(V);
              Obj_type = M_type_name(((C_Var)V.Obj).F_Type_, ((C_Var)V.Obj).F_Is_array, ((C_Var)V.Obj).F_Is_fixed);
              // Object array parameters of both kinds are declared as ArrayObjHard in the override
              // signature, while the static signature keeps the name M_type_name returns.
              switch (Obj_type) {
                case "DynAObjHard":
                case "FixAObj":
                  Obj_type = "ArrayObjHard";
                  break;
              }
              F_Back[F_Back.Count - 1] += Obj_type + " " + ((C_Var)V.Obj).M_Final_name() + ", ";
            }
            F_Back[F_Back.Count - 1] = C_String_functions.M_Remove_trailing(C_String_functions.M_Trim(F_Back[F_Back.Count - 1]), ",") + ")";
            F_Back.Add("\t{");
            M_body_function(F);
            F_Back.Add("\t}");
            F_Back.Add("");
          }
          F_Back.Add("}");
          F_Back.Add("");
        }
      } catch (System.OutOfMemoryException x){
        AL4.AL4_system.Any_exception(x);
        if (AL4.AL4_system.Recursion_counter > 1) throw;
        return;
      } finally {
        // Each reference local is released exactly once here, on every exit path.
        Type.Ref_dec_hard();
        Enum_.Ref_dec_hard();
        Struct_.Ref_dec_hard();
        Sub_struct.Ref_dec_hard();
        F.Ref_dec_hard();
        V.Ref_dec_hard();
      }
    }
    private static int CNT_M_derived_from;
    /// <summary>
    /// Walks from X_Class up through F_Base_, comparing each type's first name with X_From, so the
    /// class itself counts as a match. Example: chain C, B, {Paintbox} matches on the third step.
    /// The walk stops when it reaches NONE, and the class count limits the number of steps.
    /// </summary>
    public virtual bool M_derived_from(AL4.Ref_obj X_Class, string X_From) {
      if ((CNT_M_derived_from = (CNT_M_derived_from + 1)) == 0) {
      }
      bool Is_derived_from;
      Is_derived_from = false;
      AL4.Ref_obj T;
      T = C_Type.NoneObj_C_Type.hard_link;
      int i;
      i = 0;
      try {
        T = X_Class.Obj.Assign_hard(T);
        int Count;
        Count = ((C_Compiler)((C_Generator)F_Generator_.Obj).F_Comp.Obj).F_All_classes.Count;
        // At most Count + 1 types are visited, which covers a chain running through every class.
        for (i = 0; i <= Count; i++) {
          if (((C_Type)T.Obj).F_Names[0].Equals(X_From)) {
            Is_derived_from = true;
            return Is_derived_from;
          }
          T = ((C_Type)T.Obj).F_Base_.Obj.Assign_hard(T);
          if (AL4.AL4_system.Is_none(T)) {
            break;
          }
        }
        // No match was found before the chain ended or the step limit was reached.
        return Is_derived_from;
      } finally {
        T.Ref_dec_hard();
      }
    }
    private static int CNT_M_has_callback_functions;
    /// <summary>
    /// Returns true at the first method carrying the CALLBACK modifier, static or not. A class with
    /// no methods returns false.
    /// </summary>
    public static bool M_has_callback_functions(AL4.Ref_obj X_C) {
      if ((CNT_M_has_callback_functions = (CNT_M_has_callback_functions + 1)) == 0) {
      }
      bool Has_callback;
      Has_callback = false;
      AL4.Ref_obj F;
      F = C_Fun.NoneObj_C_Fun.hard_link;
      try {
        int Count;
        Count = ((C_Type)X_C.Obj).F_Method.Count;
        for (int i = 0; i < Count; i++) {
          F = ((C_Type)X_C.Obj).F_Method[i].Obj.Assign_hard(F);
          if (((C_Fun)F.Obj).F_Modifiers[C_Fun.E_fun_mod.CALLBACK]) {
            Has_callback = true;
            return Has_callback;
          }
        }
        return Has_callback;
      } finally {
        F.Ref_dec_hard();
      }
    }
    private static int CNT_M_body_function;
    /// <summary>
    /// Appends to F_Back a body that saves RP and sets RP to SP, then pushes a result slot, the
    /// method name, this for instance methods, and each argument. It then looks up the class and
    /// method in the interpreter's compiler, calls the method, sets SP back and restores RP.
    /// </summary>
    public virtual void M_body_function(AL4.Ref_obj X_F) {
      if ((CNT_M_body_function = (CNT_M_body_function + 1)) == 0) {
      }
      string Invalue;
      Invalue = "";
      AL4.Ref_obj P;
      P = C_Var.NoneObj_C_Var.hard_link;
      try {
        F_Back.Add("\t\tint save_RP = NATIVE_interprete.RP;");
        F_Back.Add("\t\tNATIVE_interprete.RP = NATIVE_interprete.SP;");
        int i;
        int Count;
        // The first slot pushed holds a default of the result's kind: false, 0, 0, an empty
        // string, or the NONE object of the result class. For a structure, that is the NONE object
        // qualified by its owner class.
        if (!AL4.AL4_system.Is_none(((C_Fun)X_F.Obj).F_Result)) {
          switch (((C_Type)((C_Var)((C_Fun)X_F.Obj).F_Result.Obj).F_Type_.Obj).F_Kind) {
            case C_Type.E_kind_type.BOOL:
              Invalue = "push_bool(false)";
              break;
            case C_Type.E_kind_type.BYTE:
            case C_Type.E_kind_type.ENUM:
              Invalue = "push_int(0)";
              break;
            case C_Type.E_kind_type.INT:
              Invalue = "push_int(0)";
              break;
            case C_Type.E_kind_type.REAL:
              Invalue = "push_real(0)";
              break;
            case C_Type.E_kind_type.STR:
              Invalue = "push_str(" + '"' + '"' + ")";
              break;
            case C_Type.E_kind_type.CLASS:
              Invalue = "push_object(" + ((C_Type)((C_Var)((C_Fun)X_F.Obj).F_Result.Obj).F_Type_.Obj).F_Final_name + ".NoneObj_" + ((C_Type)((C_Var)((C_Fun)X_F.Obj).F_Result.Obj).F_Type_.Obj).F_Final_name + ")";
              break;
            case C_Type.E_kind_type.STRUCTURE:
              Invalue = "push_object(" + ((C_Type)((C_Type)((C_Var)((C_Fun)X_F.Obj).F_Result.Obj).F_Type_.Obj).F_In_class_.Obj).F_Final_name + "." + ((C_Type)((C_Var)((C_Fun)X_F.Obj).F_Result.Obj).F_Type_.Obj).F_Final_name + ".NoneObj_" + ((C_Type)((C_Var)((C_Fun)X_F.Obj).F_Result.Obj).F_Type_.Obj).F_Final_name + ")";
              break;
          }
          F_Back.Add("\t\tNATIVE_interprete." + Invalue + ";");
        }
        else {
          // With no result, the marker string "--->" takes the first slot instead.
          F_Back.Add("\t\tNATIVE_interprete.push_str(" + '"' + "--->" + '"' + ");");
        }
        F_Back.Add("\t\tNATIVE_interprete.push_str(" + '"' + ((C_Fun)X_F.Obj).F_Final_name + '"' + ");");
        if (!(((C_Fun)X_F.Obj).F_Modifiers[C_Fun.E_fun_mod.STATIC])) {
          F_Back.Add("\t\tNATIVE_interprete.push_object(THIS.hard_link);");
        }
        // Array parameters are pushed as objects. Scalars use the push method that M_push_name
        // picks for their kind.
        Count = ((C_Fun)X_F.Obj).F_Param.Count;
        for (i = 0; i < Count; i++) {
          P = ((C_Fun)X_F.Obj).F_Param[i].Obj.Assign_hard(P);
          if (((C_Var)P.Obj).F_Is_array) {
            F_Back.Add("\t\tNATIVE_interprete.push_object(" + ((C_Var)P.Obj).M_Final_name() + ");");
          }
          else {
            F_Back.Add("\t\t" + M_push_name(((C_Type)((C_Var)P.Obj).F_Type_.Obj).F_Kind) + "(" + ((C_Var)P.Obj).M_Final_name() + ");");
          }
        }
        F_Back.Add("\t\t\tC_Compiler c = (C_Compiler) NATIVE_interprete.Interpreter.F_Comp.Obj;");
        // The callee is found by position: the class by its F_Type_total_index in F_All_classes,
        // and the method by its F_Internal_index in that class's F_Method.
        F_Back.Add("\t\t\tC_Type t = (C_Type)c.F_All_classes.get_obj(" + AL4.AL4_system.Str(((C_Type)((C_Fun)X_F.Obj).M_Class().Obj).F_Type_total_index) + ").Obj;");
        F_Back.Add("\t\tNATIVE_interprete.Interpreter.Do.M_call_fun(t.F_Method.get_obj(" + AL4.AL4_system.Str(((C_Fun)X_F.Obj).F_Internal_index) + "));");
        // With a result, one slot above RP is kept so the pop below reads it. Without a result,
        // everything pushed from RP onward is dropped.
        if (!AL4.AL4_system.Is_none(((C_Fun)X_F.Obj).F_Result)) {
          F_Back.Add("\t\tNATIVE_interprete.SP = NATIVE_interprete.RP+1;");
        }
        else {
          F_Back.Add("\t\tNATIVE_interprete.SP = NATIVE_interprete.RP;");
        }
        F_Back.Add("\t\tNATIVE_interprete.RP = save_RP;");
        if (AL4.AL4_system.Is_none(((C_Fun)X_F.Obj).F_Result)) {
          return;
        }
        // The return value is popped with M_pop_name, which adds a (byte) or (Ref_obj) cast for
        // those kinds.
        F_Back.Add("\t\treturn " + M_pop_name(((C_Var)((C_Fun)X_F.Obj).F_Result.Obj).F_Type_) + "();");
      } catch (System.OutOfMemoryException x){
        AL4.AL4_system.Any_exception(x);
        if (AL4.AL4_system.Recursion_counter > 1) throw;
        return;
      } finally {
        P.Ref_dec_hard();
      }
    }
    private static int CNT_M_update_fields_shadow_obj;
    /// <summary>
    /// Emits code copying one type's fields between an interpreted object's Fields list and its
    /// shadow. X_Top decides whether the case label and break are written, so base types, reached
    /// recursively with X_Top false, add their fields into the caller's case. Depth is limited to
    /// 128.
    /// </summary>
    public virtual void M_update_fields_shadow_obj(AL4.Ref_obj X_Class, bool X_Top) {
      if ((CNT_M_update_fields_shadow_obj = (CNT_M_update_fields_shadow_obj + 1)) == 0) {
      }
      if (AL4.AL4_system.Recursion_counter > 128) throw new AL4.TooDeepRecursionException();
      AL4.AL4_system.Recursion_counter++;
      string Full_name;
      Full_name = "";
      AL4.Ref_obj Data;
      Data = C_Var.NoneObj_C_Var.hard_link;
      string Ename;
      Ename = "";
      string EArrayname;
      EArrayname = "";
      string EFixedname;
      EFixedname = "";
      string Type;
      Type = "";
      int i;
      i = 0;
      string Link_type;
      Link_type = "";
      try {
        if ((X_Top)) {
          F_Code.Add(('\t') + "case " + AL4.AL4_system.Str(((C_Type)X_Class.Obj).F_Type_total_index) + ":");
        }
        if (!AL4.AL4_system.Is_none(((C_Type)X_Class.Obj).F_Base_)) {
          // Base fields are emitted before the type's own fields, matching the order
          // M_Renumber_class_fields numbers them in.
          M_update_fields_shadow_obj(((C_Type)X_Class.Obj).F_Base_, false);
        }
        Full_name = ((C_Type)X_Class.Obj).F_Final_name;
        // A structure's generated class is nested in its owner's, so the cast name becomes
        // Owner.Struct.
        if (((C_Type)X_Class.Obj).F_Kind == C_Type.E_kind_type.STRUCTURE) {
          Full_name = ((C_Type)((C_Type)X_Class.Obj).F_In_class_.Obj).F_Final_name + "." + Full_name;
        }
        int Field_count;
        Field_count = ((C_Type)X_Class.Obj).F_Field.Count;
        for (int f = 0; f < Field_count; f++) {
          Data = ((C_Type)X_Class.Obj).F_Field[f].Obj.Assign_hard(Data);
          // Maps the field's kind to the accessor suffix, the array class, the fixed array class
          // and the scalar C# type. Byte and enum share the byte names, and class and structure
          // share the object names.
          switch (((C_Type)((C_Var)Data.Obj).F_Type_.Obj).F_Kind) {
            case C_Type.E_kind_type.BOOL:
              Ename = "bool";
              EArrayname = "ArrayBool";
              EFixedname = "FixABool";
              Type = "bool";
              break;
            case C_Type.E_kind_type.BYTE:
            case C_Type.E_kind_type.ENUM:
              Ename = "byte";
              EArrayname = "ArrayByte";
              EFixedname = "FixAByte";
              Type = "byte";
              break;
            case C_Type.E_kind_type.INT:
              Ename = "int";
              EArrayname = "ArrayInt";
              EFixedname = "FixAInt";
              Type = "int";
              break;
            case C_Type.E_kind_type.REAL:
              Ename = "real";
              EArrayname = "ArrayReal";
              EFixedname = "FixAReal";
              Type = "double";
              break;
            case C_Type.E_kind_type.STR:
              Ename = "str";
              EArrayname = "ArrayStr";
              EFixedname = "FixAStr";
              Type = "String";
              break;
            case C_Type.E_kind_type.CLASS:
            case C_Type.E_kind_type.STRUCTURE:
              Ename = "obj";
              Type = "Ref_obj";
              EArrayname = "ArrayObjHard";
              break;
          }
          // A fixed array sized by an enum (its size text starts with "{") is copied element by
          // element, one emitted line per enum item. Example: an enum with three items yields
          // indices 0, 1 and 2.
          if (((C_Var)Data.Obj).F_Is_fixed && AL4.AL4_system.Single_symbol(((C_Var)Data.Obj).F_Size_n, 0).Equals("{") && !(F_update_from_shadow_obj)) {
            int Last_item;
            Last_item = ((C_Type)((C_Var)Data.Obj).F_Size_type_.Obj).F_Items.Count - 1;
            for (i = 0; i <= Last_item; i++) {
              F_Code.Add("\t\t((" + Full_name + ")shadow.Obj)." + ((C_Var)Data.Obj).M_Final_name() + ".set_" + Ename + "(" + AL4.AL4_system.Str(i) + ", ((" + EArrayname + ")(((AL4_object_interpreted)Obj_i.Obj).Fields[" + AL4.AL4_system.Str(((C_Var)Data.Obj).F_Field_index) + "])).get_" + Ename + "(" + AL4.AL4_system.Str(i) + "));/*a1*/");
            }
          }
          else if (((C_Var)Data.Obj).F_Is_fixed && AL4.AL4_system.Single_symbol(((C_Var)Data.Obj).F_Size_n, 0).Equals("{") && F_update_from_shadow_obj) {
            int Last_item;
            Last_item = ((C_Type)((C_Var)Data.Obj).F_Size_type_.Obj).F_Items.Count - 1;
            for (i = 0; i <= Last_item; i++) {
              F_Code.Add("\t\t((" + EArrayname + ")(((AL4_object_interpreted)Obj_i.Obj).Fields[" + AL4.AL4_system.Str(((C_Var)Data.Obj).F_Field_index) + "])).set_" + Ename + "(" + AL4.AL4_system.Str(i) + ", ((" + Full_name + ")shadow.Obj)." + ((C_Var)Data.Obj).M_Final_name() + ".get_" + Ename + "(" + AL4.AL4_system.Str(i) + "));/*a2*/");
            }
          }
          else if (((C_Var)Data.Obj).F_Is_array && !(F_update_from_shadow_obj)
                   && !AL4.AL4_system.Single_symbol(((C_Var)Data.Obj).F_Names[0], ((C_Var)Data.Obj).F_Names[0].Length - 1).Equals("_")
                   && new AL4.FixAInt(new int[] { C_Type.E_kind_type.CLASS, C_Type.E_kind_type.STRUCTURE }).Contains(((C_Type)((C_Var)Data.Obj).F_Type_.Obj).F_Kind)) {
            F_Code.Add("\t\tif (((AL4_object_interpreted)Obj_i.Obj).Fields.Count > " + AL4.AL4_system.Str(((C_Var)Data.Obj).F_Field_index) + ")");
            F_Code.Add("\t\tfor (int j = 0; j < ((" + EArrayname + ")(((AL4_object_interpreted)Obj_i.Obj)).Fields[" + AL4.AL4_system.Str(((C_Var)Data.Obj).F_Field_index) + "]).Count; j++)");
            F_Code.Add("\t\t{");
            F_Code.Add("\t\t\tRef_obj x = ((" + EArrayname + ")(((AL4_object_interpreted)Obj_i.Obj)).Fields[" + AL4.AL4_system.Str(((C_Var)Data.Obj).F_Field_index) + "]).get_obj(j);/*a3*/");
            F_Code.Add("\t\t\tif (x.Obj is AL4_object_interpreted)");
            F_Code.Add("\t\t\t\t((AL4_object_interpreted)x.Obj).get_Shadow();/*a4*/");
            F_Code.Add("\t\t}");
          }
          else if (((C_Var)Data.Obj).F_Is_fixed && !(F_update_from_shadow_obj)
                   && !new AL4.FixAInt(new int[] { C_Type.E_kind_type.CLASS, C_Type.E_kind_type.STRUCTURE }).Contains(((C_Type)((C_Var)Data.Obj).F_Type_.Obj).F_Kind)
                   && !((C_Var)Data.Obj).F_Names[0].Equals("DATA")) {
            F_Code.Add("\t\tif (((AL4_object_interpreted)Obj_i.Obj).Fields.Count > " + AL4.AL4_system.Str(((C_Var)Data.Obj).F_Field_index) + ")");
            F_Code.Add("\t\t\t((" + Full_name + ")shadow.Obj)." + ((C_Var)Data.Obj).M_Final_name() + " = (" + EFixedname + ")(((AL4_object_interpreted)Obj_i.Obj).Fields[" + AL4.AL4_system.Str(((C_Var)Data.Obj).F_Field_index) + "]);/*a5*/");
          }
          else if (((C_Var)Data.Obj).F_Is_fixed && F_update_from_shadow_obj
                   && !new AL4.FixAInt(new int[] { C_Type.E_kind_type.CLASS, C_Type.E_kind_type.STRUCTURE }).Contains(((C_Type)((C_Var)Data.Obj).F_Type_.Obj).F_Kind)
                   && !((C_Var)Data.Obj).F_Names[0].Equals("DATA")) {
            F_Code.Add("\t\tif (((AL4_object_interpreted)Obj_i.Obj).Fields.Count > " + AL4.AL4_system.Str(((C_Var)Data.Obj).F_Field_index) + ")");
            F_Code.Add("\t\t\t(((AL4_object_interpreted)Obj_i.Obj).Fields[" + AL4.AL4_system.Str(((C_Var)Data.Obj).F_Field_index) + "]) = ((" + Full_name + ")shadow.Obj)." + ((C_Var)Data.Obj).M_Final_name() + ";/*a6*/");
          }
          else {
            // Any array field that matched none of the cases above is skipped in both directions.
            if (((C_Var)Data.Obj).F_Is_array) {
              continue;
            }
            if (!(F_update_from_shadow_obj)) {
              // A name ending in "_" marks the field to be assigned with Object_assign_weak. All
              // other names use Object_assign_hard.
              if (AL4.AL4_system.Single_symbol(((C_Var)Data.Obj).F_Names[0], ((C_Var)Data.Obj).F_Names[0].Length - 1).Equals("_")) {
                Link_type = "weak";
              }
              else {
                Link_type = "hard";
              }
              // Byte and enum values go through Convert.ToInt32 and then a byte cast, so a boxed
              // value of another integer type still converts.
              if ((Type.Equals("byte"))) {
                F_Code.Add("\t\tif (((AL4_object_interpreted)Obj_i.Obj).Fields.Count > " + AL4.AL4_system.Str(((C_Var)Data.Obj).F_Field_index) + ")");
                F_Code.Add("\t\t{");
                F_Code.Add("\t\t\tobject x = (((AL4_object_interpreted)Obj_i.Obj).Fields[" + AL4.AL4_system.Str(((C_Var)Data.Obj).F_Field_index) + "]);/*a7*/");
                F_Code.Add("\t\t\tint i = Convert.ToInt32(x);/*a8*/");
                F_Code.Add("\t\t\t((" + Full_name + ")shadow.Obj)." + ((C_Var)Data.Obj).M_Final_name() + " = (byte)i;/*a9*/");
                F_Code.Add("\t\t}");
              }
              else if (new AL4.FixAInt(new int[] { C_Type.E_kind_type.CLASS, C_Type.E_kind_type.STRUCTURE }).Contains(((C_Type)((C_Var)Data.Obj).F_Type_.Obj).F_Kind)) {
                F_Code.Add("\t\tif (((AL4_object_interpreted)Obj_i.Obj).Fields.Count > " + AL4.AL4_system.Str(((C_Var)Data.Obj).F_Field_index) + ")");
                F_Code.Add("\t\t{");
                F_Code.Add("\t\t\tRef_obj rFld = (Ref_obj)((AL4_object_interpreted)Obj_i.Obj).Fields[" + AL4.AL4_system.Str(((C_Var)Data.Obj).F_Field_index) + "];/*b1*/");
                F_Code.Add("\t\t\tif (!rFld.Obj.Is_NONE_object)");
                F_Code.Add("\t\t\t{");
                F_Code.Add("\t\t\t\tAL4_object_interpreted iFld = (AL4_object_interpreted)rFld.Obj;/*b2*/");
                F_Code.Add("\t\t\t\tif (iFld.shadow_ != null)");
                F_Code.Add("\t\t\t\t\tAL4_object.Object_assign_" + Link_type + "(ref  ((" + Full_name + ")shadow.Obj)." + ((C_Var)Data.Obj).M_Final_name() + ", iFld.shadow_.Obj);/*b3*/");
                F_Code.Add("\t\t\t}");
                F_Code.Add("\t\t}");
              }
              else {
                F_Code.Add("\t\t");
                F_Code.Add("\t\tif (((AL4_object_interpreted)Obj_i.Obj).Fields.Count > " + AL4.AL4_system.Str(((C_Var)Data.Obj).F_Field_index) + ")");
                F_Code.Add("   ((" + Full_name + ")shadow.Obj)." + ((C_Var)Data.Obj).M_Final_name() + " = (" + Type + ")(((AL4_object_interpreted)Obj_i.Obj).Fields[" + AL4.AL4_system.Str(((C_Var)Data.Obj).F_Field_index) + "]);/*b4*/");
              }
            }
            else if ((F_update_from_shadow_obj)) {
              if (AL4.AL4_system.Single_symbol(((C_Var)Data.Obj).F_Names[0], ((C_Var)Data.Obj).F_Names[0].Length - 1).Equals("_")) {
                Link_type = "weak";
              }
              else {
                Link_type = "hard";
              }
              // Copying back, an object field is pointed at the Origin_ of the shadow's referenced
              // object and then stored back into Fields. It is reassigned only when that Origin_
              // is not null.
              if (new AL4.FixAInt(new int[] { C_Type.E_kind_type.CLASS, C_Type.E_kind_type.STRUCTURE }).Contains(((C_Type)((C_Var)Data.Obj).F_Type_.Obj).F_Kind)) {
                F_Code.Add("\t\tif (((AL4_object_interpreted)Obj_i.Obj).Fields.Count > " + AL4.AL4_system.Str(((C_Var)Data.Obj).F_Field_index) + ")");
                F_Code.Add("\t\t{");
                F_Code.Add("\t\t\tRef_obj rFld = (Ref_obj)((AL4_object_interpreted)Obj_i.Obj).Fields[" + AL4.AL4_system.Str(((C_Var)Data.Obj).F_Field_index) + "];/*b5*/");
                F_Code.Add("\t\t\tif (((" + Full_name + ")shadow.Obj)." + ((C_Var)Data.Obj).M_Final_name() + ".Obj.Origin_ != null)");
                F_Code.Add("\t\t\t\tAL4_object.Object_assign_" + Link_type + "(ref rFld, ((" + Full_name + ")shadow.Obj)." + ((C_Var)Data.Obj).M_Final_name() + ".Obj.Origin_.Obj);/*b6*/");
                F_Code.Add("\t\t\t((AL4_object_interpreted)Obj_i.Obj).Fields[" + AL4.AL4_system.Str(((C_Var)Data.Obj).F_Field_index) + "] = rFld;/*b7*/");
                F_Code.Add("\t\t}");
              }
              else {
                // Every emitted access first checks that Fields.Count exceeds the field index, so
                // an object with fewer stored fields skips the rest.
                F_Code.Add("\t\tif (((AL4_object_interpreted)Obj_i.Obj).Fields.Count > " + AL4.AL4_system.Str(((C_Var)Data.Obj).F_Field_index) + ")");
                F_Code.Add("\t\t\t(((AL4_object_interpreted)Obj_i.Obj).Fields[" + AL4.AL4_system.Str(((C_Var)Data.Obj).F_Field_index) + "]) = ((" + Full_name + ")shadow.Obj)." + ((C_Var)Data.Obj).M_Final_name() + ";/*b8*/");
              }
            }
          }
        }
        if ((X_Top)) {
          F_Code.Add("\t\tbreak;/*b9*/");
        }
      } catch (System.OutOfMemoryException x){
        AL4.AL4_system.Any_exception(x);
        if (AL4.AL4_system.Recursion_counter > 1) throw;
        return;
      } catch (AL4.TooDeepRecursionException x){
        AL4.AL4_system.Any_exception(x);
        if (AL4.AL4_system.Recursion_counter > 1) throw;
        return;
      } finally {
        AL4.AL4_system.Recursion_counter--;
        Data.Ref_dec_hard();
      }
    }
    private static int CNT_M_type_name;
    /// <summary>
    /// Builds the C# type name for a value of kind X_T. Arrays are "FixA" or "DynA" plus a kind
    /// suffix, and dynamic object arrays add "Hard". Examples: dynamic int gives "DynAInt", fixed
    /// object gives "FixAObj", dynamic structure gives "DynAObjHard", scalar real gives "Double".
    /// An unmatched kind leaves just the prefix or an empty string.
    /// </summary>
    public static string M_type_name(AL4.Ref_obj X_T, bool X_A, bool X_Fix) {
      if ((CNT_M_type_name = (CNT_M_type_name + 1)) == 0) {
      }
      string Result;
      Result = "";
      string Type;
      Type = "";
      try {
        if ((X_A)) {
          if ((X_Fix)) {
            Type = "FixA";
          }
          else {
            Type = "DynA";
          }
          switch (((C_Type)X_T.Obj).F_Kind) {
            case C_Type.E_kind_type.BOOL:
              Type += "Bool";
              break;
            case C_Type.E_kind_type.BYTE:
            case C_Type.E_kind_type.ENUM:
              Type += "Byte";
              break;
            case C_Type.E_kind_type.INT:
              Type += "Int";
              break;
            case C_Type.E_kind_type.REAL:
              Type += "Real";
              break;
            case C_Type.E_kind_type.STR:
              Type += "Str";
              break;
            case C_Type.E_kind_type.CLASS:
            case C_Type.E_kind_type.STRUCTURE:
              Type += "Obj";
              if (!(X_Fix)) {
                Type += "Hard";
              }
              break;
          }
          Result = Type;
          return Result;
        }
        switch (((C_Type)X_T.Obj).F_Kind) {
          case C_Type.E_kind_type.BOOL:
            Type = "Boolean";
            break;
          case C_Type.E_kind_type.BYTE:
          case C_Type.E_kind_type.ENUM:
            Type = "byte";
            break;
          case C_Type.E_kind_type.INT:
            Type = "int";
            break;
          case C_Type.E_kind_type.REAL:
            Type = "Double";
            break;
          case C_Type.E_kind_type.STR:
            Type = "String";
            break;
          case C_Type.E_kind_type.CLASS:
          case C_Type.E_kind_type.STRUCTURE:
            Type = "Ref_obj";
            break;
        }
        Result = Type;
        return Result;
      } catch (System.OutOfMemoryException x){
        AL4.AL4_system.Any_exception(x);
        if (AL4.AL4_system.Recursion_counter > 1) throw;
        return "";
      } finally {
      }
    }
    private static int CNT_M_push_name;
    /// <summary>
    /// Byte, enum and int all map to push_int. An unmatched kind yields just "NATIVE_interprete.".
    /// </summary>
    public static string M_push_name(int X_K) {
      if ((CNT_M_push_name = (CNT_M_push_name + 1)) == 0) {
      }
      string Result;
      Result = "";
      string Obj_name;
      Obj_name = "";
      switch (X_K) {
        case C_Type.E_kind_type.BOOL:
          Obj_name = "push_bool";
          break;
        case C_Type.E_kind_type.BYTE:
        case C_Type.E_kind_type.ENUM:
          Obj_name = "push_int";
          break;
        case C_Type.E_kind_type.INT:
          Obj_name = "push_int";
          break;
        case C_Type.E_kind_type.REAL:
          Obj_name = "push_real";
          break;
        case C_Type.E_kind_type.STR:
          Obj_name = "push_str";
          break;
        case C_Type.E_kind_type.CLASS:
        case C_Type.E_kind_type.STRUCTURE:
          Obj_name = "push_object";
          break;
      }
      Result = "NATIVE_interprete." + Obj_name;
      return Result;
    }
    private static int CNT_M_pop_name;
    /// <summary>
    /// Returns the pop call text with any cast it needs. Example: BYTE gives
    /// "(byte)NATIVE_interprete.pop_int" and CLASS gives "(Ref_obj)NATIVE_interprete.pop_object".
    /// Other kinds get no cast.
    /// </summary>
    public static string M_pop_name(AL4.Ref_obj X_T) {
      if ((CNT_M_pop_name = (CNT_M_pop_name + 1)) == 0) {
      }
      string Result;
      Result = "";
      string Obj_name;
      Obj_name = "";
      string Obj_name2;
      Obj_name2 = "";
      switch (((C_Type)X_T.Obj).F_Kind) {
        case C_Type.E_kind_type.BOOL:
          Obj_name = "pop_bool";
          break;
        case C_Type.E_kind_type.BYTE:
        case C_Type.E_kind_type.ENUM:
          Obj_name = "pop_int";
          Obj_name2 = "(byte)";
          break;
        case C_Type.E_kind_type.INT:
          Obj_name = "pop_int";
          break;
        case C_Type.E_kind_type.REAL:
          Obj_name = "pop_real";
          break;
        case C_Type.E_kind_type.STR:
          Obj_name = "pop_str";
          break;
        case C_Type.E_kind_type.CLASS:
        case C_Type.E_kind_type.STRUCTURE:
          Obj_name = "pop_object";
          Obj_name2 = "(Ref_obj)";
          break;
      }
      Result = Obj_name2 + "NATIVE_interprete." + Obj_name;
      return Result;
    }
    private static int CNT_M_code_call_native;
    /// <summary>
    /// Emits one dispatch block: it reads each argument from the stack, swaps object arguments for
    /// their shadows, calls the native method, pushes any result, and then refreshes object
    /// arguments from their shadows.
    /// </summary>
    public virtual void M_code_call_native(AL4.Ref_obj X_F) {
      if ((CNT_M_code_call_native = (CNT_M_code_call_native + 1)) == 0) {
      }
      int i;
      i = 0;
      AL4.Ref_obj P;
      P = C_Var.NoneObj_C_Var.hard_link;
      string Type;
      Type = "";
      string Outvalue;
      Outvalue = "";
      string Invalue;
      Invalue = "";
      string Res_out;
      Res_out = "";
      AL4.Ref_obj V;
      V = C_Var.NoneObj_C_Var.hard_link;
      try {
        F_Code.Add("\t\t{");
        int Last_param;
        Last_param = ((C_Fun)X_F.Obj).F_Param.Count - 1;
        // Parameter i (from 0) is read from Stack[RP + i + 2]. Example: for (INT, object) the
        // block emits p1 = Convert.ToInt32(Stack[RP+2]) and p2 = (Ref_obj)Stack[RP+3].
        for (i = 0; i <= Last_param; i++) {
          P = ((C_Fun)X_F.Obj).F_Param[i].Obj.Assign_hard(P);
          Type = M_type_name(((C_Var)P.Obj).F_Type_, ((C_Var)P.Obj).F_Is_array, ((C_Var)P.Obj).F_Is_fixed);
          Outvalue = "";
          if (!(((C_Var)P.Obj).F_Is_array)) {
            Invalue = "";
            switch (((C_Type)((C_Var)P.Obj).F_Type_.Obj).F_Kind) {
              case C_Type.E_kind_type.BOOL:
                Outvalue = "(Boolean)";
                break;
              case C_Type.E_kind_type.BYTE:
              case C_Type.E_kind_type.ENUM:
                Outvalue = "(byte)Convert.ToInt32(";
                Invalue = ")";
                break;
              case C_Type.E_kind_type.INT:
                Outvalue = "Convert.ToInt32(";
                Invalue = ")";
                break;
              case C_Type.E_kind_type.REAL:
                Outvalue = "Convert.ToDouble(";
                Invalue = ")";
                break;
              case C_Type.E_kind_type.STR:
                Outvalue = "(String)";
                break;
              case C_Type.E_kind_type.CLASS:
              case C_Type.E_kind_type.STRUCTURE:
                Outvalue = "(Ref_obj)";
                break;
            }
            F_Code.Add("\t\t\t" + Type + " p" + AL4.AL4_system.Str(i + 1) + " = " + Outvalue + "NATIVE_interprete.Stack[NATIVE_interprete.RP + " + AL4.AL4_system.Str(i + 2) + "]" + Invalue + ";/*c1*/");
            // A non-array object argument also gets P{n}, its shadow, or the NONE object when the
            // argument is NONE. The call passes P{n}, so native code sees shadows rather than
            // interpreted objects.
            if (new AL4.FixAInt(new int[] { C_Type.E_kind_type.CLASS, C_Type.E_kind_type.STRUCTURE }).Contains(((C_Type)((C_Var)P.Obj).F_Type_.Obj).F_Kind) && !(((C_Var)P.Obj).F_Is_array)) {
              F_Code.Add("\t\t\tRef_obj P" + AL4.AL4_system.Str(i + 1) + " = AL4_object.NoneObj_AL4_object.hard_link;/*c2*/");
              F_Code.Add("\t\t\tif (!p" + AL4.AL4_system.Str(i + 1) + ".Obj.Is_NONE_object)");
              F_Code.Add("\t\t\t\tP" + AL4.AL4_system.Str(i + 1) + " = ((AL4_object_interpreted)p" + AL4.AL4_system.Str(i + 1) + ".Obj).get_Shadow();/*c3*/");
              // The object fields of the argument's type are also given shadows.
              M_call_get_shadow_nested("((AL4_object_interpreted)p" + AL4.AL4_system.Str(i + 1) + ".Obj)", ((C_Var)P.Obj).F_Type_);
            }
          }
          else {
            // Array arguments are cast directly to the type name from M_type_name, with no
            // conversion.
            F_Code.Add("\t\t\t" + Type + " p" + AL4.AL4_system.Str(i + 1) + " = (" + Type + ")NATIVE_interprete.Stack[NATIVE_interprete.RP + " + AL4.AL4_system.Str(i + 2) + "];/*c4*/");
          }
        }
        // For instance methods, the receiver is popped from the stack and cast to the declaring
        // class.
        if (!(((C_Fun)X_F.Obj).F_Modifiers[C_Fun.E_fun_mod.STATIC])) {
          F_Code.Add("\t\t\t" + ((C_Type)((C_Fun)X_F.Obj).M_Class().Obj).F_Final_name + " _This = (" + ((C_Type)((C_Fun)X_F.Obj).M_Class().Obj).F_Final_name + ")" + '\t' + "((Ref_obj)NATIVE_interprete.pop_object()).Obj;/*c5*/");
        }
        // With a result, SP is set to RP before the call, and the "Type Result = " line is left
        // open so the call expression is appended to it.
        if (!AL4.AL4_system.Is_none(((C_Fun)X_F.Obj).F_Result)) {
          F_Code.Add("\t\t\tNATIVE_interprete.SP = NATIVE_interprete.RP;/*c6*/");
          Type = M_type_name(((C_Var)((C_Fun)X_F.Obj).F_Result.Obj).F_Type_, false, false);
          Res_out = M_push_name(((C_Type)((C_Var)((C_Fun)X_F.Obj).F_Result.Obj).F_Type_.Obj).F_Kind);
          F_Code.Add("\t\t\t" + Type + " Result = ");
        }
        else {
          F_Code.Add("\t\t\t");
        }
        if (!(((C_Fun)X_F.Obj).F_Modifiers[C_Fun.E_fun_mod.STATIC])) {
          F_Code[F_Code.Count - 1] += "_This.Do." + ((C_Fun)X_F.Obj).F_Final_name + "(";
        }
        else {
          F_Code[F_Code.Count - 1] += ((C_Type)((C_Fun)X_F.Obj).M_Class().Obj).F_Final_name + "." + ((C_Fun)X_F.Obj).F_Final_name + "(";
        }
        int Param_count;
        Param_count = ((C_Fun)X_F.Obj).F_Param.Count;
        // Object arguments pass the shadow P{n}. Arrays and scalars pass p{n} unchanged.
        for (int j = 0; j < Param_count; j++) {
          V = ((C_Fun)X_F.Obj).F_Param[j].Obj.Assign_hard(V);
          if (!(((C_Var)V.Obj).F_Is_array) && new AL4.FixAInt(new int[] { C_Type.E_kind_type.CLASS, C_Type.E_kind_type.STRUCTURE }).Contains(((C_Type)((C_Var)V.Obj).F_Type_.Obj).F_Kind)) {
            F_Code[F_Code.Count - 1] += "P" + AL4.AL4_system.Str(j + 1) + ", ";
          }
          else {
            F_Code[F_Code.Count - 1] += "p" + AL4.AL4_system.Str(j + 1) + ", ";
          }
        }
        // Removes the trailing ", " and closes the call. Example: "Foo(p1, P2, " becomes "Foo(p1,
        // P2);".
        F_Code[F_Code.Count - 1] = C_String_functions.M_Remove_trailing(C_String_functions.M_TrimR(F_Code[F_Code.Count - 1]), ",") + ");/*c5*/";
        // An object result is a native object, so the block creates an interpreted object of the
        // mapped type, attaches the native result as its shadow, copies its fields in and pushes
        // it. Other results are pushed as they are.
        if (new AL4.FixAInt(new int[] { C_Type.E_kind_type.CLASS, C_Type.E_kind_type.STRUCTURE }).Contains(((C_Type)((C_Var)((C_Fun)X_F.Obj).F_Result.Obj).F_Type_.Obj).F_Kind)) {
          F_Code.Add("\t\t\tRef_obj result = NATIVE_interprete.New_object(AL4_system.Table_original_types_to_new_types[" + AL4.AL4_system.Str(((C_Type)((C_Var)((C_Fun)X_F.Obj).F_Result.Obj).F_Type_.Obj).F_Type_total_index) + "], " + AL4.AL4_system.Str(((C_Type)((C_Var)((C_Fun)X_F.Obj).F_Result.Obj).F_Type_.Obj).F_Type_total_index) + ");/*c7*/");
          F_Code.Add("\t\t\t((AL4_object_interpreted)result.Obj).shadow_ = Result;/*c8*/");
          F_Code.Add("\t\t\t((AL4_object_interpreted)result.Obj).update_from_Shadow();/*c9*/");
          F_Code.Add("\t\t\t" + Res_out + "(result);/*d1*/");
        }
        else if (!AL4.AL4_system.Is_none(((C_Fun)X_F.Obj).F_Result)) {
          F_Code.Add("\t\t\t" + Res_out + "(Result);/*d2*/");
        }
        // After the call, every non-array object parameter is refreshed from its shadow, so
        // changes the native code made are seen by the interpreter. OBJ and STE parameters are both
        // checked for NONE first.
        Last_param = ((C_Fun)X_F.Obj).F_Param.Count - 1;
        // Example: for a single object parameter, the emitted code checks that p1 is not NONE and
        // then calls update_from_Shadow on it.
        for (i = 0; i <= Last_param; i++) {
          P = ((C_Fun)X_F.Obj).F_Param[i].Obj.Assign_hard(P);
          if (new AL4.FixAInt(new int[] { C_Type.E_kind_type.CLASS }).Contains(((C_Type)((C_Var)P.Obj).F_Type_.Obj).F_Kind) && !(((C_Var)P.Obj).F_Is_array)) {
            F_Code.Add("\t\t\tif (!p" + AL4.AL4_system.Str(i + 1) + ".Obj.Is_NONE_object)");
            F_Code.Add("\t\t\t\t((AL4_object_interpreted)p" + AL4.AL4_system.Str(i + 1) + ".Obj).update_from_Shadow();/*d4*/");
          }
          else if (new AL4.FixAInt(new int[] { C_Type.E_kind_type.STRUCTURE }).Contains(((C_Type)((C_Var)P.Obj).F_Type_.Obj).F_Kind) && !(((C_Var)P.Obj).F_Is_array)) {
            F_Code.Add("\t\t\tif (!p" + AL4.AL4_system.Str(i + 1) + ".Obj.Is_NONE_object)");
            F_Code.Add("\t\t\t\t((AL4_object_interpreted)p" + AL4.AL4_system.Str(i + 1) + ".Obj).update_from_Shadow();/*d5*/");
          }
        }
        F_Code.Add("\t\t}");
      } catch (System.OutOfMemoryException x){
        AL4.AL4_system.Any_exception(x);
        if (AL4.AL4_system.Recursion_counter > 1) throw;
        return;
      } finally {
        P.Ref_dec_hard();
        V.Ref_dec_hard();
      }
    }
    private static int CNT_M_call_get_shadow_nested;
    /// <summary>
    /// For each object field of X_T whose name does not end in "_", emits code asking the
    /// referenced interpreted object for its shadow. Only X_T's own fields are scanned, not base
    /// fields, and nested fields are not followed further.
    /// </summary>
    public virtual void M_call_get_shadow_nested(string X_V, AL4.Ref_obj X_T) {
      if ((CNT_M_call_get_shadow_nested = (CNT_M_call_get_shadow_nested + 1)) == 0) {
      }
      AL4.Ref_obj F;
      F = C_Var.NoneObj_C_Var.hard_link;
      string Tmp;
      Tmp = "";
      try {
        int Count;
        Count = ((C_Type)X_T.Obj).F_Field.Count;
        for (int i = 0; i < Count; i++) {
          F = ((C_Type)X_T.Obj).F_Field[i].Obj.Assign_hard(F);
          if (new AL4.FixAInt(new int[] { C_Type.E_kind_type.CLASS, C_Type.E_kind_type.STRUCTURE }).Contains(((C_Type)((C_Var)F.Obj).F_Type_.Obj).F_Kind)
              && !AL4.AL4_system.Single_symbol(((C_Var)F.Obj).F_Names[0], ((C_Var)F.Obj).F_Names[0].Length - 1).Equals("_")) {
            if (!(((C_Var)F.Obj).F_Is_array)) {
              Tmp = "";
              // Removing the cast gives the plain expression used in the NONE test. Example:
              // "((AL4_object_interpreted)p1.Obj)" becomes "(p1.Obj)".
              Tmp = C_String_functions.M_Replace(X_V, "(AL4_object_interpreted)", "");
              F_Code.Add("\t\t\tif (!" + Tmp + ".Is_NONE_object");
              // The emitted test checks that the owner is not NONE, that Fields is long enough,
              // and that the field itself is not NONE before get_Shadow.
              F_Code[F_Code.Count - 1] += " && " + X_V + ".Fields.Count > " + AL4.AL4_system.Str(((C_Var)F.Obj).F_Field_index) + " && !((Ref_obj)" + X_V + ".Fields[" + AL4.AL4_system.Str(((C_Var)F.Obj).F_Field_index) + "]).Obj.Is_NONE_object)";
              F_Code.Add("\t\t\t\t((AL4_object_interpreted)((Ref_obj)" + X_V + ".Fields[" + AL4.AL4_system.Str(((C_Var)F.Obj).F_Field_index) + "]).Obj).get_Shadow();/*e1*/");
            }
            else {
              // For an object array field, every element that is an interpreted object is asked
              // for its shadow.
              F_Code.Add("\t\t\tif (!" + C_String_functions.M_Replace(X_V, "(AL4_object_interpreted)", "") + ".Is_NONE_object && " + X_V + ".Fields.Count > " + AL4.AL4_system.Str(((C_Var)F.Obj).F_Field_index) + ")");
              F_Code.Add("\t\t\tfor (int i=0; i < ((ArrayObjHard)" + X_V + ".Fields[" + AL4.AL4_system.Str(((C_Var)F.Obj).F_Field_index) + "]).Count; i++)");
              F_Code.Add("\t\t\t\tif (((ArrayObjHard)" + X_V + ".Fields[" + AL4.AL4_system.Str(((C_Var)F.Obj).F_Field_index) + "]).get_obj(i).Obj is AL4_object_interpreted)");
              F_Code.Add("\t\t\t\t\t((AL4_object_interpreted)(((ArrayObjHard)" + X_V + ".Fields[" + AL4.AL4_system.Str(((C_Var)F.Obj).F_Field_index) + "]).get_obj(i)).Obj).get_Shadow();/*e2*/");
            }
          }
        }
      } catch (System.OutOfMemoryException x){
        AL4.AL4_system.Any_exception(x);
        if (AL4.AL4_system.Recursion_counter > 1) throw;
        return;
      } finally {
        F.Ref_dec_hard();
      }
    }
    private static int CNT_M_method_decl;
    /// <summary>
    /// Rebuilds a method's declaration from its class's parsed source. Starting at F_Line_start, it
    /// joins lines with comments removed until a colon appears, cuts the text at that colon,
    /// collapses whitespace, and prefixes the class's first name. An out-of-memory error gives ""
    /// at top level.
    /// </summary>
    public static string M_method_decl(AL4.Ref_obj X_M) {
      if ((CNT_M_method_decl = (CNT_M_method_decl + 1)) == 0) {
      }
      string Ret_val;
      Ret_val = "";
      int i;
      i = 0;
      string S;
      S = "";
      int Sp;
      Sp = 0;
      int j;
      j = 0;
      string Old_val;
      Old_val = "";
      try {
        int Last_line;
        Last_line = ((C_Parser)((C_Type)((C_Fun)X_M.Obj).M_Class().Obj).F_Parse.Obj).F_Source.Count - 1;
        // Each line is joined with a leading space, so the result starts with whitespace that the
        // final trim removes.
        for (i = ((C_Fun)X_M.Obj).F_Line_start; i <= Last_line; i++) {
          S = ((C_Parser)((C_Type)((C_Fun)X_M.Obj).M_Class().Obj).F_Parse.Obj).F_Source[i];
          Ret_val = Ret_val + " " + M_remove_comment_ending(S);
          Sp = AL4.AL4_system.Find_str(Ret_val, ":");
          if (!(Sp < 0)) {
            Ret_val = AL4.AL4_system.Substring(Ret_val, 0, Sp - 1);
            break;
          }
        }
        int Len;
        Len = Ret_val.Length;
        // Each pass turns CR, LF and tab into spaces and halves runs of spaces, stopping once a
        // pass changes nothing. Example: "a\t\t\tb" becomes "a   b", then "a  b", then "a b". At
        // most length + 1 passes run.
        for (j = 0; j <= Len; j++) {
          Old_val = Ret_val;
          Ret_val = C_String_functions.M_Replace(Ret_val, "\r", " ");
          Ret_val = C_String_functions.M_Replace(Ret_val, "\n", " ");
          Ret_val = C_String_functions.M_Replace(Ret_val, "\t", " ");
          Ret_val = C_String_functions.M_Replace(Ret_val, "  ", " ");
          if (Old_val.Equals(Ret_val)) {
            break;
          }
        }
        Ret_val = ((C_Type)((C_Fun)X_M.Obj).M_Class().Obj).F_Names[0] + "." + C_String_functions.M_Trim(Ret_val);
        return Ret_val;
      } catch (System.OutOfMemoryException x){
        AL4.AL4_system.Any_exception(x);
        if (AL4.AL4_system.Recursion_counter > 1) throw;
        return "";
      } finally {
      }
    }
    private static int CNT_M_remove_comment_ending;
    /// <summary>
    /// Returns the text before the first "//". A line without one comes back unchanged.
    /// </summary>
    public static string M_remove_comment_ending(string X_S) {
      if ((CNT_M_remove_comment_ending = (CNT_M_remove_comment_ending + 1)) == 0) {
      }
      string Ret_val;
      Ret_val = "";
      int i;
      i = 0;
      i = AL4.AL4_system.Find_str(X_S, "//");
      if ((i < 0)) {
        Ret_val = (X_S);
        return Ret_val;
      }
      Ret_val = (AL4.AL4_system.Substring(X_S, 0, i - 1));
      return Ret_val;
    }
    private static int CNT_M_Compare_native_functions;
    public static void M_Compare_native_functions(AL4.Ref_obj X_Comp, AL4.DynAStr X_Decl) {
      if ((CNT_M_Compare_native_functions = (CNT_M_Compare_native_functions + 1)) == 0) {
      }
    }
    private static int CNT_M_Renumber_class_fields;
    /// <summary>
    /// Gives each field its F_Field_index. Base fields are numbered first, recursively, so a
    /// class's own fields follow them. The method returns the total count. Example: a base with 2
    /// fields gets 0 and 1, and a derived class with 3 gets 2, 3 and 4, returning 5.
    /// </summary>
    public static int M_Renumber_class_fields(AL4.Ref_obj X_Class) {
      if ((CNT_M_Renumber_class_fields = (CNT_M_Renumber_class_fields + 1)) == 0) {
      }
      if (AL4.AL4_system.Recursion_counter > 128) throw new AL4.TooDeepRecursionException();
      AL4.AL4_system.Recursion_counter++;
      int i;
      i = 0;
      int Count;
      Count = 0;
      AL4.Ref_obj F;
      F = C_Var.NoneObj_C_Var.hard_link;
      AL4.Ref_obj S;
      S = C_Type.NoneObj_C_Type.hard_link;
      try {
        if (!(AL4.AL4_system.Is_none(((C_Type)X_Class.Obj).F_Base_))) {
          Count = (M_Renumber_class_fields(((C_Type)X_Class.Obj).F_Base_));
        }
        int Field_count;
        Field_count = ((C_Type)X_Class.Obj).F_Field.Count;
        int j;
        for (j = 0; j < Field_count; j++) {
          // Indices are written through write, in declaration order, continuing from the base's
          // count.
          F = ((C_Type)X_Class.Obj).F_Field[j].Obj.Assign_hard(F);
          ((C_Var)F.Obj.write).F_Field_index = Count;
          Count++;
        }
        i = (Count);
        int Struct_count;
        // Each structure's fields are numbered from 0 on their own, and they do not change the
        // count returned for the class.
        Struct_count = ((C_Type)X_Class.Obj).F_Structures_.Count;
        for (int k = 0; k < Struct_count; k++) {
          S = ((C_Type)X_Class.Obj).F_Structures_[k].Obj.Assign_hard(S);
          Field_count = ((C_Type)S.Obj).F_Field.Count;
          for (j = 0; j < Field_count; j++) {
            F = ((C_Type)S.Obj).F_Field[j].Obj.Assign_hard(F);
            ((C_Var)F.Obj.write).F_Field_index = j;
          }
        }
        return i;
      } catch (AL4.TooDeepRecursionException x){
        AL4.AL4_system.Any_exception(x);
        if (AL4.AL4_system.Recursion_counter > 1) throw;
        return 0;
      } finally {
        AL4.AL4_system.Recursion_counter--;
        F.Ref_dec_hard();
        S.Ref_dec_hard();
      }
    }
  }
}
