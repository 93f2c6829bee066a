/*
 * Emits C# source text into the line list F_o for one compiled class, and also writes the shared
 * localization tables and an application icon's bytes. M_generate_class writes its output in this
 * order: using directives, then a Methods_<name> class holding instance methods and trap
 * accessors, then the data class with RTTI, fields, constants, static methods, an optional test
 * driver and a profiler counter collector, and finally a None class, all inside namespace
 * AL4_project. M_add_localize_data stores each class's first localization index in
 * F_Localize_1st_item, which M_generate_class prints as First_localize_item. Locals taken with
 * Assign_hard are released in finally blocks with Ref_dec_hard. An OutOfMemoryException is
 * reported and is rethrown only when AL4_system.Recursion_counter exceeds 1.
 */
using AL4;
using System;
using System.Collections.Generic;

namespace AL4_project
    {
      public partial class C_Generator : AL4_object
      {
        /// <summary>
        /// Looks up the $ICON value through the compiler's paired F_Defined_name and
        /// F_Defined_value lists, where the value sits at the same index as its name. It then
        /// appends the icon file's bytes to F_o through C_Bytes_array.M_File_as_bytes_array.
        /// </summary>
        public virtual void M_add_app_icon()
        {
          // Counts calls of this method in CNT_M_add_app_icon; the empty statement means only the
          // increment matters.
          if ((CNT_M_add_app_icon = CNT_M_add_app_icon + 1) == 0)
            ;
          string icon_path = ((C_Compiler) this.F_Comp.Obj).F_Defined_value[((C_Compiler) this.F_Comp.Obj).F_Defined_name.IndexOf("$ICON")];
          // A path with no ":" and no leading "/" is treated as relative and resolved against the
          // first source path.
          if (!icon_path.Contains(":") && !C_String_functions.M_Starting(icon_path, "/"))
            icon_path = C_String_functions.M_Trailing_slash(((C_Compiler) this.F_Comp.Obj).F_Source_paths[0]) + icon_path;
          // A missing file is reported through the compiler's M_Error with the resolved path, so
          // for a relative name the message shows where the file was looked up.
          if (!C_File_path.M_Exists(icon_path))
            ((C_Compiler) this.F_Comp.Obj).M_Error("Icon file was not found: " + icon_path);
          C_Bytes_array.M_File_as_bytes_array(this.F_o, icon_path);
        }

        /// <summary>
        /// Builds two index-aligned C# string arrays. Localize_str is written straight to F_o and
        /// holds the generated string expressions. Localize_name is gathered in names and appended
        /// after it, holding each string's key. Every class with localized strings contributes a
        /// marker pair first: an empty string, and its last name in brackets.
        /// </summary>
        public virtual void M_add_localize_data()
        {
          if ((CNT_M_add_localize_data = CNT_M_add_localize_data + 1) == 0)
            ;
          // names holds the whole Localize_name array so it can be appended in one piece after
          // Localize_str is closed.
          DynAStr names = new DynAStr();
          int item_count = 0;
          Ref_obj type_ref = C_Type.NoneObj_C_Type.hard_link;
          Ref_obj expr_ref = C_Expr.NoneObj_C_Expr.hard_link;
          string line = "";
          try
          {
            // These two lines form the Localize_name header; they reach F_o only if at least one
            // class has localized strings.
            names.Add(M_sp(6) + "public static string[]");
            names.Add(" Localize_name = new string[] {");
            // The flag is saved here and restored in the finally block, so it returns to its prior
            // value even if M_gen_expr throws while the flag is true.
            bool saved_generating = this.F_generating_localized_strings;
            try
            {
              this.F_generating_localized_strings = true;
              item_count = 0;
              int class_count = ((C_Compiler) this.F_Comp.Obj).F_All_classes.Count;
              for (int index = 0; index < class_count; ++index)
              {
                type_ref = ((C_Compiler) this.F_Comp.Obj).F_All_classes[index].Obj.Assign_hard(type_ref);
                if (((C_Type) type_ref.Obj).F_Localize_n.Count != 0)
                {
                  if (item_count == 0)
                    this.F_o.Add(M_sp(6) + "public static string[] Localize_str = new string[] {");
                  // Marker entry for the class: an empty string in Localize_str, paired with
                  // "[name]" in Localize_name, where name is the last entry of F_Names.
                  this.F_o.Add(M_sp(10) + '"' + '"' + ",");
                  names.Add(M_sp(10) + '"' + "[" + ((C_Type) type_ref.Obj).F_Names[((C_Type) type_ref.Obj).F_Names.Count - 1] + "]" + '"' + ",");
                  ++item_count;
                  ((C_Type) type_ref.Obj.write).F_Localize_1st_item = item_count;
                  // The loop count comes from F_Localize_s while keys are read from F_Localize_n
                  // at the same index, so the two lists are paired by position.
                  int string_count = ((C_Type) type_ref.Obj).F_Localize_s.Count;
                  for (int index1 = 0; index1 < string_count; ++index1)
                  {
                    expr_ref = ((C_Type) type_ref.Obj).F_Localize_s[index1].Obj.Assign_hard(expr_ref);
                    names.Add(M_sp(10) + '"' + ((C_Type) type_ref.Obj).F_Localize_n[index1] + '"' + ",");
                    this.F_o.Add(M_sp(10) + this.M_gen_expr(expr_ref) + ",");
                    ++item_count;
                  }
                }
              }
            }
            finally
            {
              this.F_generating_localized_strings = saved_generating;
            }
            // When no class had localized strings nothing was written to F_o, and returning here
            // skips both the array closing and the names lines.
            if (item_count == 0)
              return;
            // Keeps the characters up to index Length - 2, which drops the trailing comma of the
            // last entry, and closes the array with "};". The same cut is applied to the last
            // Localize_name entry.
            this.F_o[this.F_o.Count - 1] = AL4_system.Substring(this.F_o[this.F_o.Count - 1], 0, this.F_o[this.F_o.Count - 1].Length - 1 - 1) + "};";
            names[names.Count - 1] = AL4_system.Substring(names[names.Count - 1], 0, names[names.Count - 1].Length - 1 - 1) + "};";
            // The Localize_name lines are placed in F_o directly after the closed Localize_str
            // array.
            int name_count = names.Count;
            for (int index = 0; index < name_count; ++index)
            {
              line = names[index];
              this.F_o.Add(line);
            }
          }
          catch (OutOfMemoryException ex)
          {
            // The exception is reported and propagates only when Recursion_counter is above 1;
            // otherwise the method returns, keeping whatever was already written to F_o.
            AL4_system.Any_exception((Exception) ex);
            if (AL4_system.Recursion_counter > 1)
              throw;
          }
          finally
          {
            // Each reference local started as its None object's hard_link and was replaced through
            // Assign_hard, so there is always one held reference to drop here.
            names.Dispose();
            type_ref.Ref_dec_hard();
            expr_ref.Ref_dec_hard();
          }
        }

        /// <summary>
        /// Generates the complete C# text of one class into F_o. It returns true when the
        /// compiler's F_Errors_count is still zero, and that count includes errors reported before
        /// this class. Instance methods go into Methods_&lt;name&gt;, while static members and data
        /// go into the class itself. The profiler scan at the end reads counter calls emitted above
        /// it, so it must stay last before the output is split.
        /// </summary>
        public virtual bool M_generate_class(Ref_obj X_Class)
        {
          if ((CNT_M_generate_class = CNT_M_generate_class + 1) == 0)
            ;
          bool result = false;
          Ref_obj fun = C_Fun.NoneObj_C_Fun.hard_link;
          string new_modifier = "";
          Ref_obj field = C_Var.NoneObj_C_Var.hard_link;
          bool leading_native = false;
          Ref_obj enum_type = C_Type.NoneObj_C_Type.hard_link;
          Ref_obj structure = C_Type.NoneObj_C_Type.hard_link;
          Ref_obj constant = C_Var.NoneObj_C_Var.hard_link;
          Ref_obj test = C_Fun.NoneObj_C_Fun.hard_link;
          bool has_plain_tests = false;
          int line_number = 0;
          string class_title = "";
          bool in_main_class = false;
          string line = "";
          string ident = "";
          string counter_text = "";
          string counter_name = "";
          try
          {
            // Taking Safe_rest as the remainder by 100, adding 99 and then subtracting it rounds
            // F_total_gen_field up to a multiple of 100. For example, 250 becomes 349 and then
            // 300, while 300 stays 300.
            this.F_total_gen_field += 99;
            this.F_total_gen_field -= AL4_system.Safe_rest(this.F_total_gen_field, 100);
            ((C_Compiler) this.F_Comp.Obj.write).F_Current_class = X_Class.Obj.Assign_hard(((C_Compiler) this.F_Comp.Obj.write).F_Current_class);
            // F_tcl is emptied here and read near the end to size test_lines and fill
            // init_test_lines, so it holds only entries added while this class is generated.
            this.F_tcl.Clear();
            this.F_o.Add("using System;" + '\r' + '\n' + "using System.Collections.Generic;" + '\r' + '\n' + "using System.Linq;" + '\r' + '\n' + "using System.Text;" + '\r' + '\n' + "using AL4;");
            if (!this.F_use_profiler.Equals(""))
              this.F_o.Add("using System.IO;");
            if (((C_Compiler) this.F_Comp.Obj).F_Debugging)
              this.F_o.Add("using System.Runtime.InteropServices;");
            int method_count = ((C_Type) X_Class.Obj).F_Method.Count;
            // Leading methods named "-" hold native code, and those beginning with "using" are
            // emitted here, ahead of the namespace. None entries are skipped, and the scan stops
            // at the first real method.
            for (int index = 0; index < method_count; ++index)
            {
              fun = ((C_Type) X_Class.Obj).F_Method[index].Obj.Assign_hard(fun);
              if (AL4_system.Is_none(fun))
              {
                continue;
              }
              if (((C_Fun) fun.Obj).F_Final_name.Equals("-"))
              {
                if (C_String_functions.M_Starting(((C_Fun) fun.Obj).F_Native_code, "using"))
                  this.F_o.Add(((C_Fun) fun.Obj).F_Native_code);
              }
              else
                break;
            }
            this.F_o.Add("namespace AL4_project");
            if (((C_Compiler) this.F_Comp.Obj).F_TEST_value)
            {
              this.F_o[this.F_o.Count - 1] = this.F_o[this.F_o.Count - 1] + " //Test";
            }
            this.F_o.Add("{");
            // Methods_<name> derives from Methods_<base name>, or from Methods_AL4_object for a
            // class without a base, mirroring the data class hierarchy.
            this.F_o.Add("    public class Methods_" + ((C_Type) X_Class.Obj).F_Final_name + ": Methods_");
            if (AL4_system.Is_none(((C_Type) X_Class.Obj).F_Base_))
            {
              this.F_o[this.F_o.Count - 1] = this.F_o[this.F_o.Count - 1] + "AL4_object";
            }
            else
            {
              this.F_o[this.F_o.Count - 1] = this.F_o[this.F_o.Count - 1] + ((C_Type) ((C_Type) X_Class.Obj).F_Base_.Obj).F_Final_name;
            }
            this.F_o.Add("    {");
            // With a base class, the inherited generated classes already declare THIS and Do, so
            // "new" hides them.
            if (!AL4_system.Is_none(((C_Type) X_Class.Obj).F_Base_))
              new_modifier = "new ";
            // THIS casts the untyped This_obj back to the concrete class. The one-argument
            // constructor sets This_obj; the parameterless one leaves it unset.
            this.F_o.Add("        public " + new_modifier + ((C_Type) X_Class.Obj).F_Final_name + " THIS {" + '\r' + '\n' + "              get {" + '\r' + '\n' + "                  return (" + ((C_Type) X_Class.Obj).F_Final_name + ")This_obj;" + '\r' + '\n' + "              }" + '\r' + '\n' + "          }");
            this.F_o.Add("        public Methods_" + ((C_Type) X_Class.Obj).F_Final_name + "(" + ((C_Type) X_Class.Obj).F_Final_name + " obj_this) { This_obj = obj_this; }");
            this.F_o.Add("        public Methods_" + ((C_Type) X_Class.Obj).F_Final_name + "() { }");
            this.F_o.Add("");
            int field_count = ((C_Type) X_Class.Obj).F_Field.Count;
            for (int index = 0; index < field_count; ++index)
            {
              field = ((C_Type) X_Class.Obj).F_Field[index].Obj.Assign_hard(field);
              // Trap accessors are generated only in debugging or test mode; otherwise the loop
              // exits on its first pass.
              if (!((C_Compiler) this.F_Comp.Obj).F_Debugging && !((C_Compiler) this.F_Comp.Obj).F_TEST_value)
                break;
              if (((C_Var) field.Obj).F_Modifier[C_Var.E_var_mod.TRAP])
              {
                if (!AL4_system.Is_none(((C_Var) field.Obj).F_Trap_read_))
                  this.M_implementation_of_trap(field, true);
                if (!AL4_system.Is_none(((C_Var) field.Obj).F_Trap_write_))
                  this.M_implementation_of_trap(field, false);
              }
            }
            // Leading native "-" blocks were already emitted, so they are skipped until the first
            // real method clears leading_native. Only non-static methods with an empty
            // F_Overloaded_ list go into Methods_; static ones are emitted in the data class
            // later.
            leading_native = true;
            int method_count2 = ((C_Type) X_Class.Obj).F_Method.Count;
            for (int index = 0; index < method_count2; ++index)
            {
              fun = ((C_Type) X_Class.Obj).F_Method[index].Obj.Assign_hard(fun);
              if (AL4_system.Is_none(fun))
              {
                continue;
              }
              if (((C_Fun) fun.Obj).F_Final_name.Equals("-") && leading_native)
                continue;
              leading_native = false;
              if (!((C_Fun) fun.Obj).F_Modifiers[C_Fun.E_fun_mod.STATIC] && ((C_Fun) fun.Obj).F_Overloaded_.Count <= 0)
                this.M_generate_method(fun);
            }
            this.F_o.Add("    }");
            this.F_o.Add("    public ");
            this.F_o[this.F_o.Count - 1] = this.F_o[this.F_o.Count - 1] + "class " + ((C_Type) X_Class.Obj).F_Final_name;
            if (AL4_system.Is_none(((C_Type) X_Class.Obj).F_Base_))
            {
              this.F_o[this.F_o.Count - 1] = this.F_o[this.F_o.Count - 1] + ": AL4_object";
            }
            else
            {
              this.F_o[this.F_o.Count - 1] = this.F_o[this.F_o.Count - 1] + ":" + ((C_Type) ((C_Type) X_Class.Obj).F_Base_.Obj).F_Final_name;
            }
            this.F_o.Add("    {");
            this.F_o.Add("        public static int First_localize_item = ");
            // Prints F_Localize_1st_item, the index M_add_localize_data assigns to the class's
            // first localized string.
            this.F_o[this.F_o.Count - 1] = this.F_o[this.F_o.Count - 1] + AL4_system.Str(((C_Type) X_Class.Obj).F_Localize_1st_item) + ";";
            if (this.M_class_present("{RTTI}"))
            {
              this.F_o.Add(M_sp(8) + "public override int RTTI_object_type() {");
              // RTTI_object_type returns the class's position in F_All_classes plus 7. The first
              // class therefore yields 7 and the third yields 9.
              this.F_o.Add(M_sp(12) + "return " + AL4_system.Str(((C_Compiler) this.F_Comp.Obj).F_All_classes.IndexOf(X_Class) + 7) + ";");
              this.F_o.Add(M_sp(8) + "}");
              this.F_o.Add("");
              this.M_generate_RTTI_methods(X_Class);
            }
            int method_count3 = ((C_Type) X_Class.Obj).F_Method.Count;
            // Leading native blocks not beginning with "using" go inside the data class body; the
            // using blocks were already placed above the namespace.
            for (int index = 0; index < method_count3; ++index)
            {
              fun = ((C_Type) X_Class.Obj).F_Method[index].Obj.Assign_hard(fun);
              if (AL4_system.Is_none(fun))
              {
                continue;
              }
              if (((C_Fun) fun.Obj).F_Final_name.Equals("-"))
              {
                if (!C_String_functions.M_Starting(((C_Fun) fun.Obj).F_Native_code, "using"))
                  this.F_o.Add(((C_Fun) fun.Obj).F_Native_code);
              }
              else
                break;
            }
            this.M_generate_ref(X_Class);
            this.M_generate_NONE(X_Class);
            // Only the first class in F_All_classes receives the output of M_generate_main.
            if (X_Class == ((C_Compiler) this.F_Comp.Obj).F_All_classes[0])
              this.M_generate_main(X_Class);
            int enum_count = ((C_Type) X_Class.Obj).F_Enums_.Count;
            for (int index = 0; index < enum_count; ++index)
            {
              enum_type = ((C_Type) X_Class.Obj).F_Enums_[index].Obj.Assign_hard(enum_type);
              this.M_generate_enum(enum_type);
            }
            int structure_count = ((C_Type) X_Class.Obj).F_Structures_.Count;
            for (int index = 0; index < structure_count; ++index)
            {
              structure = ((C_Type) X_Class.Obj).F_Structures_[index].Obj.Assign_hard(structure);
              this.M_generate_structure_decl(structure);
            }
            int field_count2 = ((C_Type) X_Class.Obj).F_Field.Count;
            for (int index = 0; index < field_count2; ++index)
            {
              field = ((C_Type) X_Class.Obj).F_Field[index].Obj.Assign_hard(field);
              this.M_generate_field(field);
            }
            int const_count = ((C_Type) X_Class.Obj).F_Const.Count;
            for (int index = 0; index < const_count; ++index)
            {
              constant = ((C_Type) X_Class.Obj).F_Const[index].Obj.Assign_hard(constant);
              // Only array constants get a declaration from this pass; other constants produce no
              // output here.
              if (((C_Var) constant.Obj).F_Is_array)
                this.M_generate_constant_array(constant);
            }
            // Do exposes the Methods_ companion typed for this class. The constructor creates that
            // companion with this, so its This_obj points back at the instance.
            this.F_o.Add(M_sp(8) + "public " + new_modifier + "Methods_" + ((C_Type) X_Class.Obj).F_Final_name + " Do" + '\r' + '\n' + M_sp(8) + "{" + '\r' + '\n' + M_sp(8) + "    get { return (Methods_" + ((C_Type) X_Class.Obj).F_Final_name + ")DO; }" + '\r' + '\n' + M_sp(8) + "}" + '\r' + '\n' + M_sp(8) + "public " + ((C_Type) X_Class.Obj).F_Final_name + "() {" + '\r' + '\n' + M_sp(8) + "   DO = new Methods_" + ((C_Type) X_Class.Obj).F_Final_name + "(this);" + '\r' + '\n' + M_sp(8) + "}" + '\r' + '\n');
            // Static pass, with the same skipping of leading native blocks, now emitting static
            // methods whose F_Overloaded_ list is empty.
            leading_native = true;
            int method_count4 = ((C_Type) X_Class.Obj).F_Method.Count;
            for (int index = 0; index < method_count4; ++index)
            {
              fun = ((C_Type) X_Class.Obj).F_Method[index].Obj.Assign_hard(fun);
              if (AL4_system.Is_none(fun))
              {
                continue;
              }
              if (((C_Fun) fun.Obj).F_Final_name.Equals("-") && leading_native)
                continue;
              leading_native = false;
              if (((C_Fun) fun.Obj).F_Overloaded_.Count <= 0 && ((C_Fun) fun.Obj).F_Modifiers[C_Fun.E_fun_mod.STATIC])
                this.M_generate_method(fun);
            }
            if (((C_Compiler) this.F_Comp.Obj).F_TEST_value)
            {
              // Every test method is generated. has_plain_tests records whether any takes no
              // parameters, because only those are called from Do_tests and only then is test data
              // output.
              int test_count = ((C_Type) X_Class.Obj).F_Test.Count;
              for (int index = 0; index < test_count; ++index)
              {
                test = ((C_Type) X_Class.Obj).F_Test[index].Obj.Assign_hard(test);
                if (((C_Fun) test.Obj).F_Param.Count == 0)
                  has_plain_tests = true;
                this.M_generate_method(test);
              }
              this.F_o.Add("\r\n" + "public static ");
              if (!AL4_system.Is_none(((C_Type) X_Class.Obj).F_Base_))
              {
                this.F_o[this.F_o.Count - 1] = this.F_o[this.F_o.Count - 1] + "new ";
              }
              this.F_o[this.F_o.Count - 1] = this.F_o[this.F_o.Count - 1] + "void Do_tests() {";
              this.F_o.Add(M_sp(4) + "AL4_system.Clear_test_data(test_lines_" + ((C_Type) X_Class.Obj).F_Final_name + ", init_test_lines_" + ((C_Type) X_Class.Obj).F_Final_name + ");");
              // When the base class is abstract, its test data is cleared as well. Lines of each
              // method here are then passed to M_remove_overridden_method_lines_from_tests_of_base
              // so they are removed from the base's tests.
              if (((C_Type) ((C_Type) X_Class.Obj).F_Base_.Obj).F_Modifiers[C_Type.E_class_mod.ABSTRACT])
              {
                this.F_o.Add(M_sp(4) + "AL4_system.Clear_test_data(" + ((C_Type) ((C_Type) X_Class.Obj).F_Base_.Obj).F_Final_name + ".test_lines_" + ((C_Type) ((C_Type) X_Class.Obj).F_Base_.Obj).F_Final_name + ", " + ((C_Type) ((C_Type) X_Class.Obj).F_Base_.Obj).F_Final_name + ".init_test_lines_" + ((C_Type) ((C_Type) X_Class.Obj).F_Base_.Obj).F_Final_name + ");");
                int method_count5 = ((C_Type) X_Class.Obj).F_Method.Count;
                for (int index = 0; index < method_count5; ++index)
                {
                  fun = ((C_Type) X_Class.Obj).F_Method[index].Obj.Assign_hard(fun);
                  if (AL4_system.Is_none(fun))
                  {
                    continue;
                  }
                  this.M_remove_overridden_method_lines_from_tests_of_base(fun);
                }
              }
              int test_count2 = ((C_Type) X_Class.Obj).F_Test.Count;
              for (int index = 0; index < test_count2; ++index)
              {
                test = ((C_Type) X_Class.Obj).F_Test[index].Obj.Assign_hard(test);
                // M_Class_needs_testing does not depend on the loop variable, so either every
                // parameterless test is called or the loop stops on its first pass.
                if (C_Testing.M_Class_needs_testing(X_Class))
                {
                  if (((C_Fun) test.Obj).F_Param.Count == 0)
                    this.F_o.Add(M_sp(4) + ((C_Fun) test.Obj).F_Final_name + "();");
                }
                else
                  break;
              }
              if (((C_Compiler) this.F_Comp.Obj).F_Verbose && has_plain_tests)
                this.F_o.Add("    " + "AL4_system.WriteLine(@" + '"' + "Saving test data: " + C_String_functions.M_Trailing_slash(((C_Compiler) this.F_Comp.Obj).F_Destination) + ((C_Type) X_Class.Obj).F_Final_name + ".test" + '"' + ");");
              if (has_plain_tests)
              {
                // Results go to <destination>/<name>.test together with the class's source path.
                // For an abstract base, the base's data goes to <name>.<base>.test with the base's
                // path.
                this.F_o.Add(M_sp(4) + "AL4_system.Output_test_data(test_lines_" + ((C_Type) X_Class.Obj).F_Final_name + ", test_assert_" + ((C_Type) X_Class.Obj).F_Final_name + ", test_assert_failed_text_" + ((C_Type) X_Class.Obj).F_Final_name + ", @" + '"' + C_String_functions.M_Trailing_slash(((C_Compiler) this.F_Comp.Obj).F_Destination) + ((C_Type) X_Class.Obj).F_Final_name + ".test" + '"' + ", @" + '"' + ((C_Type) X_Class.Obj).F_Path + '"' + ");");
                if (((C_Type) ((C_Type) X_Class.Obj).F_Base_.Obj).F_Modifiers[C_Type.E_class_mod.ABSTRACT])
                  this.F_o.Add(M_sp(4) + "AL4_system.Output_test_data(" + ((C_Type) ((C_Type) X_Class.Obj).F_Base_.Obj).F_Final_name + ".test_lines_" + ((C_Type) ((C_Type) X_Class.Obj).F_Base_.Obj).F_Final_name + ", " + ((C_Type) ((C_Type) X_Class.Obj).F_Base_.Obj).F_Final_name + ".test_assert_" + ((C_Type) ((C_Type) X_Class.Obj).F_Base_.Obj).F_Final_name + ", " + ((C_Type) ((C_Type) X_Class.Obj).F_Base_.Obj).F_Final_name + ".test_assert_failed_text_" + ((C_Type) ((C_Type) X_Class.Obj).F_Base_.Obj).F_Final_name + ", @" + '"' + C_String_functions.M_Trailing_slash(((C_Compiler) this.F_Comp.Obj).F_Destination) + ((C_Type) X_Class.Obj).F_Final_name + "." + ((C_Type) ((C_Type) X_Class.Obj).F_Base_.Obj).F_Final_name + ".test" + '"' + ", @" + '"' + ((C_Type) ((C_Type) X_Class.Obj).F_Base_.Obj).F_Path + '"' + ");");
              }
              this.F_o.Add("}");
              this.F_o.Add("");
              // test_lines has one slot per F_tcl entry, while init_test_lines lists the F_tcl
              // values themselves, closed by a -1 entry.
              this.F_o.Add("public static long[] test_lines_" + ((C_Type) X_Class.Obj).F_Final_name + " = new long[" + AL4_system.Str(this.F_tcl.Count) + "];");
              this.F_o.Add("");
              this.F_o.Add("public static long[] init_test_lines_" + ((C_Type) X_Class.Obj).F_Final_name + " = new long[]{");
              int line_count = this.F_tcl.Count;
              for (int index = 0; index < line_count; ++index)
              {
                line_number = this.F_tcl[index];
                // F_Total_lines_in_test ends as one past the index of the last non-negative entry;
                // for F_tcl = [5, -1, 8, -1] it is 3.
                if (line_number >= 0)
                  ((C_Type) X_Class.Obj.write).F_Total_lines_in_test = index + 1;
                this.F_o[this.F_o.Count - 1] = this.F_o[this.F_o.Count - 1] + AL4_system.Str(line_number) + ",";
                // Once the current line reaches 80 characters a new empty line is started, so the
                // value list wraps.
                if (this.F_o[this.F_o.Count - 1].Length >= 80)
                  this.F_o.Add("");
              }
              this.F_o.Add("-1 };");
              this.F_o.Add("");
              this.F_o.Add("public static List<int> test_assert_" + ((C_Type) X_Class.Obj).F_Final_name + " = null;");
              this.F_o.Add("public static List<string> test_assert_failed_text_" + ((C_Type) X_Class.Obj).F_Final_name + " = null;");
            }
            if (!this.F_use_profiler.Equals(""))
            {
              this.F_o.Add("");
              this.F_o.Add("      public static void ");
              this.F_o[this.F_o.Count - 1] = this.F_o[this.F_o.Count - 1] + "Collect_cnt(List<string> all_cnts)";
              this.F_o.Add("      {");
              // The title is the class's whole name followed by its source path.
              class_title = ((C_Type) X_Class.Obj).M_Whole_name();
              class_title = class_title + " " + ((C_Type) X_Class.Obj).F_Path;
              this.F_o.Add(M_sp(8) + "all_cnts.Add(" + '"' + '"' + ");");
              this.F_o.Add(M_sp(8) + "all_cnts.Add(@" + '"' + class_title + '"' + ");");
              // The scan runs backward, so it meets the data class's counters first. Passing a
              // header line beginning "public class C_" switches to the Methods_ class, whose
              // counters need the Methods_ prefix.
              in_main_class = true;
              // last_line is fixed before the loop, so the all_cnts lines appended during the scan
              // are never revisited.
              int last_line = this.F_o.Count - 1;
              for (int index = last_line; index >= 0; --index)
              {
                line = C_String_functions.M_TrimL(this.F_o[index]);
                if (!C_String_functions.M_Starting(line, "if (AL4_system.inc_cnt(ref CNT_") && !C_String_functions.M_Starting(line, "AL4_system.inc_cnt(ref CNT_")) {
                  if (C_String_functions.M_Starting(line, "public class C_"))
                  {
                    in_main_class = false;
                    continue;
                  }
                }
                else
                {
                  // Takes the text after "ref" to the end of the line and keeps its leading
                  // identifier. For example, "AL4_system.inc_cnt(ref CNT_M_run);" yields
                  // CNT_M_run.
                  line = C_String_functions.M_Trim(AL4_system.Substring(line, AL4_system.Find_str(line, "ref") + 3, line.Length - 1));
                  ident = M_starting_ident(line);
                  counter_text = "" + '"' + ident + ":" + '"';
                  counter_text = counter_text + " + ";
                  if (!in_main_class)
                    counter_name = "Methods_";
                  else
                    counter_name = "";
                  counter_name = counter_name + ((C_Type) X_Class.Obj).F_Final_name + "." + ident;
                  counter_text = counter_text + counter_name + ".ToString()";
                  // Each counter contributes a "name:" + value entry and is then reset to 0, so
                  // Collect_cnt reports the counts since the previous collection.
                  this.F_o.Add(M_sp(8) + "all_cnts.Add(" + counter_text + ");");
                  this.F_o.Add(M_sp(8) + counter_name + " = 0;");
                }
              }
              this.F_o.Add("      }");
            }
            this.F_o.Add("    }");
            this.F_o.Add("");
            this.M_split_o_by_NL();
            this.M_comment_unnecessary_parts(this.F_o);
            // The None class is generated after the data class is closed but before the namespace
            // brace, so it lands inside AL4_project.
            this.M_generate_Noneclass(X_Class);
            this.F_o.Add("}");
            // F_Errors_count is the compiler's running total, so errors from earlier classes also
            // make this return false.
            result = ((C_Compiler) this.F_Comp.Obj).F_Errors_count == 0;
            return result;
          }
          catch (OutOfMemoryException ex)
          {
            // Below the recursion threshold an OutOfMemoryException makes the method return false
            // instead of rethrowing.
            AL4_system.Any_exception((Exception) ex);
            if (AL4_system.Recursion_counter > 1)
              throw;
            else
              return false;
          }
          finally
          {
            // Drops the references last taken with Assign_hard; each local started as a None
            // object's hard_link, so every one holds a reference here.
            fun.Ref_dec_hard();
            field.Ref_dec_hard();
            enum_type.Ref_dec_hard();
            structure.Ref_dec_hard();
            constant.Ref_dec_hard();
            test.Ref_dec_hard();
          }
        }

        /// <summary>
        /// Returns the leading run of letters, digits and underscores of X_S, tested on lowercased
        /// characters so capitals also count. The loop goes up to position Length, one past the
        /// last character, so it relies on Single_symbol there to end the run. If no position ends
        /// it, the result stays empty.
        /// </summary>
        public static string M_starting_ident(string X_S)
        {
          if ((CNT_M_starting_ident = CNT_M_starting_ident + 1) == 0)
            ;
          string result = "";
          int length = X_S.Length;
          for (int position = 0; position <= length; ++position)
          {
            if (!C_Generator.M_is_letter_digit_underline(C_String_functions.M_Lower(AL4_system.Single_symbol(X_S, position))))
            {
              // The end index is inclusive: when the first non-identifier character is at position
              // p, characters 0 to p-1 are returned.
              result = AL4_system.Substring(X_S, 0, position - 1);
              return result;
            }
          }
          return result;
        }
      }
    }
