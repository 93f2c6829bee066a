/*
 * Runs a whole compilation and then the build of the generated project. Command-line options and
 * the defined names `F_Defined_name`/`F_Defined_value` are read first; then `F_All_classes` goes
 * through a fixed order of whole-list phases, most of them guarded by `F_Errors_count`. A test
 * build follows, with the test sources and a `TEST$` destination swapped in, and then the real
 * build with `F_TEST_value` false. The phases share state through compiler fields such as
 * `F_All_classes`, `F_Current_class` and `F_Errors_count`. `M_cascade_functions_flags` repeats
 * `M_cascade_all_deleting_fun` until no function gains `F_Is_deleting_obj`, so the flag spreads
 * from callees to all their callers.
 */
using System;
using System.Collections.Generic;
using AL4;

namespace AL4_project {
	public partial class C_Compiler : AL4_object {
		/// <summary>
		/// Returns early, with no result, on a bad command line, on errors after the checking
		/// phases, on a failed test or project generation, or when tests are wanted but not
		/// produced. The finally block at the end covers each of these exits.
		/// </summary>
		public virtual void M_Compile () {
			CNT_M_Compile++;
			DynAStr lang_lines = new DynAStr();
			string dir = "";
			string str = "";
			// Each `Ref_obj` local starts as a None object's hard link. Every `Assign_hard` call
			// is given the reference the variable holds now, and its result replaces that
			// reference. The finally block then releases what each variable holds last.
			Ref_obj cls = C_Type.NoneObj_C_Type.hard_link;
			Ref_obj system_class = C_Type.NoneObj_C_Type.hard_link;
			bool first_pass = false;
			int pass = 0;
			int classes_before = 0;
			Ref_obj table = C_Table.NoneObj_C_Table.hard_link;
			DynAStr stop_cycles = new DynAStr();
			int structures_total = 0;
			Ref_obj structure = C_Type.NoneObj_C_Type.hard_link;
			Ref_obj fun = C_Fun.NoneObj_C_Fun.hard_link;
			Ref_obj main_fun = C_Fun.NoneObj_C_Fun.hard_link;
			string err_msg = "";
			Ref_obj expr = C_Expr.NoneObj_C_Expr.hard_link;
			Ref_obj imported = C_Type.NoneObj_C_Type.hard_link;
			Ref_obj system_import = C_Type.NoneObj_C_Type.hard_link;
			bool no_tests = false;
			Ref_obj generator = C_Generator.NoneObj_C_Generator.hard_link;
			DynAStr saved_sources = new DynAStr();
			DynAStr saved_copy_files = new DynAStr();
			string test_file = "";
			int idx = 0;
			bool any_from_ccc = false;
			DynAStr untested = new DynAStr();
			string list = "";
			int count = 0;
			int inner_count = 0;
			int k = 0;
			int j = 0;
			bool saved_test = false;
			string saved_destination = "";
			string saved_path_log = "";
			try {
				F_Time_start0 = C_Date_time.M_Now();
				F_stop_html_log = false;
				// The recursion limit is raised before any parsing or compiling begins.
				C_System_functions.M_Set_maximum_recursion(4096);
				lang_lines.Clear();
				dir = C_System_functions.M_Start_dir();
				// The configuration file is looked for in the start directory, then in its parent.
				// `dir` keeps a trailing slash so the file name can be appended. If the file is in
				// neither place, the localization directory is still set to the parent path.
				if (!( C_File_path.M_Exists((dir + "Compiler_language.cfg")) )) {
					dir = ( dir + C_String_functions.M_Trailing_slash(".."));
				}
				if (C_File_path.M_Exists((dir + "Compiler_language.cfg"))) {
					System.Console.Write((((("Localization configuration: " + dir) + "Compiler_language.cfg") + "\x0d" + "\x0a")));
				}
				C_Localize_str.M_Set_directory_lang(dir);
				M_Console_colors(10, F_Back_color);
				System.Console.Write((((("AL/4 to " + C_Generator.M_TARGET_LANG(this.hard_link)) + " compiler (C) 2016-2021 Alex Sample" + "\x0d" + "\x0a"))));
				M_Console_colors(7, 0);
				// An error count above zero right after command-line parsing is treated as bad
				// usage: the command line and the option summary are printed and compilation
				// stops.
				M_Parse_command_line();
				// Defining `$COMPILER` switches the console background colour to 4 for the rest of
				// the run.
				if (F_Defined_name.Contains("$COMPILER")) {
					F_Back_color = 4;
				}
				M_Console_colors(7, F_Back_color);
				if (F_Errors_count > 0) {
					System.Console.Write((("\x0d" + "\x0a")));
					System.Console.Write((((M_get_command_line() + "\x0d") + "\x0a")));
					System.Console.Write((("Usage: AL4Compiler [/option]... filename" + "\x0d" + "\x0a" + "/err n        | /errors n" + "\x0d" + "\x0a" + "/warn n       | /warnings n" + "\x0d" + "\x0a" + "/warn80       | /warning80" + "\x0d" + "\x0a" + "/src_test path| /source_test path" + "\x0d" + "\x0a" + "/src path     | /source path" + "\x0d" + "\x0a" + "/dst path     | /destination path" + "\x0d" + "\x0a" + "/prj name     | /project name" + "\x0d" + "\x0a" + "/ext ext      | /extension ext" + "\x0d" + "\x0a" + "/ext2 ext" + "\x0d" + "\x0a" + "/ext3 ext" + "\x0d" + "\x0a" + "/v            | /verbose" + "\x0d" + "\x0a" + "/vv           | /verbose2" + "\x0d" + "\x0a" + "/f            | /final" + "\x0d" + "\x0a" + "/d            | /debug" + "\x0d" + "\x0a" + "/op +/-/flags | /optimizations +/-/flags" + "\x0d" + "\x0a" + "/noc          | /noconsole" + "\x0d" + "\x0a" + "/t +/-        | /testreport +/-" + "\x0d" + "\x0a" + "/t+SHOW       | /testreport+SHOW" + "\x0d" + "\x0a" + "/r            | /run" + "\x0d" + "\x0a" + "/param[param] | /parameters [param]" + "\x0d" + "\x0a" + "/@            | /at config" + "\x0d" + "\x0a" + "/ok           | /okwarnings" + "\x0d" + "\x0a" + "/okok         | /okerrors" + "\x0d" + "\x0a" + "/!autoinline" + "\x0d" + "\x0a" + "/!unroll" + "\x0d" + "\x0a" + "/!loc" + "\x09" + "\x09" + "   | /!localize or /do_not_localize" + "\x0d" + "\x0a" + "/!uloc" + "\x09" + "\x09" + "   | /!write_unlocalized" + "\x0d" + "\x0a" + "/!platform    | /!platform_dependent" + "\x0d" + "\x0a")));
					return;
				}
				// Each non-blank line of the configuration file that does not start with `#` names
				// a language. For every such language the E, W and M message groups are localized,
				// so later lines are applied after earlier ones.
				if (!( F_Do_not_localize )) {
					dir = ( dir + "Compiler_language.cfg");
					C_Text_file.M_Text_load(dir, lang_lines);
					count = lang_lines.Count;
					for (j = 0; j < count; j++) {
						str = lang_lines[j];
						if (C_String_functions.M_Trim(str).Equals("") || C_String_functions.M_Starting(str, "#")) {
							continue;
						}
						System.Console.Write((((("Localizing compiler messages, language " + str) + "\x0d" + "\x0a"))));
						C_Localize_str.M_Localize(str, "E", M_Allow_save_unlocalized());
						C_Localize_str.M_Localize(str, "W", M_Allow_save_unlocalized());
						C_Localize_str.M_Localize(str, "M", M_Allow_save_unlocalized());
					}
				}
				if (F_Verbose) {
					System.Console.Write((((("Compiler path: " + C_System_functions.M_Start_dir()) + "\x0d" + "\x0a"))));
				}
				// `F_Defined_name` and `F_Defined_value` are parallel lists matched by `IndexOf`.
				// An explicit `$CCC=no` (any letter case) is left as it is. Otherwise `$ALLTESTS`
				// forces `$CCC` to "no": an existing value is overwritten with a warning, or a new
				// pair is appended.
				if (F_Defined_name.Contains("$CCC") &&  (C_String_functions.M_Lower(F_Defined_value[F_Defined_name.IndexOf("$CCC")])).Equals("no") ) {
				}
				else {
					if (F_Defined_name.Contains("$ALLTESTS")) {
						if (F_Defined_name.Contains("$CCC")) {
							M_Warning("Option $ALLTESTS is not compatible with $CCC except $CCC=no: compiled code cache will not be used");
							F_Defined_value[F_Defined_name.IndexOf("$CCC")] = "no";
						}
						else {
							F_Defined_name.Add("$CCC");
							F_Defined_value.Add("no");
						}
					}
				}
				// Any messages page from an earlier run in the destination directory is deleted
				// first.
				C_File_path.M_Delete_file((C_String_functions.M_Trailing_slash(F_Destination) + "Compiler_messages.html"));
				M_Collect_all_classes();
				count = F_All_classes.Count;
				// `F_Any_class_from_ccc` is set once any single class was loaded from the compiled
				// code cache; the scan stops at the first one.
				for (k = 0; k < count; k++) {
					cls = F_All_classes[k].Obj.Assign_hard(cls);
					if (((C_Type)cls.Obj).M_Loaded_from_ccc()) {
						F_Any_class_from_ccc = true;
						break;
					}
				}
				count = F_All_classes.Count;
				// The class whose names include `{System_functions}` is kept for the import step
				// further down. It stays None if no class has that name.
				for (k = 0; k < count; k++) {
					cls = F_All_classes[k].Obj.Assign_hard(cls);
					if (((C_Type)cls.Obj).F_Names.Contains("{System_functions}")) {
						system_class = cls.Obj.Assign_hard(system_class);
						break;
					}
				}
				if (F_Errors_count == 0) {
					first_pass = true;
					// This is a fixed-point loop with at most 200000 passes. When handling bases
					// appends classes, the pass restarts before precompiling. The first pass that
					// completes both loops also asks the generator for additional classes. The
					// loop ends when a full pass adds nothing. Example: 10 classes become 12 after
					// handling bases, so the pass repeats. The next pass is stable, and additional
					// classes bring the count to 13, so the loop goes on. The following pass adds
					// none and breaks. `count` is read before each loop, so appended classes are
					// visited in the next loop.
					for (pass = 1; pass <= 200000; pass++) {
						classes_before = F_All_classes.Count;
						count = F_All_classes.Count;
						for (k = 0; k < count; k++) {
							cls = F_All_classes[k].Obj.Assign_hard(cls);
							if (((C_Type)cls.Obj).F_Compiled) {
								continue;
							}
							((C_Type)cls.Obj).M_Handle_base();
						}
						if (classes_before < F_All_classes.Count) {
							continue;
						}
						count = F_All_classes.Count;
						for (k = 0; k < count; k++) {
							cls = F_All_classes[k].Obj.Assign_hard(cls);
							if (((C_Type)cls.Obj).F_Compiled) {
								continue;
							}
							((C_Type)cls.Obj).M_Precompile();
						}
						if (first_pass) {
							C_Generator.M_Additional_classes(this.hard_link);
							first_pass = false;
						}
						if (classes_before == F_All_classes.Count) {
							break;
						}
					}
				}
				// This uses the same `$CCC=no` test as above. Unless the cache is off, structure
				// field types are restored first. Then classes flagged for serialization get their
				// second-stage cache load.
				if (F_Defined_name.Contains("$CCC") &&  (C_String_functions.M_Lower(F_Defined_value[F_Defined_name.IndexOf("$CCC")])).Equals("no") ) {
				}
				else {
					C_CCC_load.M_Restore_structure_fields_types(this.hard_link);
					count = F_All_classes.Count;
					for (k = 0; k < count; k++) {
						cls = F_All_classes[k].Obj.Assign_hard(cls);
						if (!( ((C_Type)cls.Obj).F_Need_serialization )) {
							continue;
						}
						((C_Type)cls.Obj).M_Load_ccc_second_stage();
					}
				}
				// The phases run in order, each over every class before the next begins.
				// Correspondence and table compilation come first, then final names, constants,
				// enum checks and code. `stop_cycles` is cleared once and shared by all
				// `M_Make_final_names` calls. `F_Current_class` is set before the calls that
				// follow it.
				if (F_Errors_count == 0) {
					count = F_All_classes.Count;
					for (k = 0; k < count; k++) {
						cls = F_All_classes[k].Obj.Assign_hard(cls);
						((C_Type)cls.Obj).M_Correspond();
					}
					count = F_All_classes.Count;
					for (k = 0; k < count; k++) {
						cls = F_All_classes[k].Obj.Assign_hard(cls);
						inner_count = ((C_Type)cls.Obj).F_Table.Count;
						for (j = 0; j < inner_count; j++) {
							table = ((C_Type)cls.Obj).F_Table[j].Obj.Assign_hard(table);
							((C_Type)cls.Obj).M_Ensure_table_compiled(table);
						}
					}
					stop_cycles.Clear();
					count = F_All_classes.Count;
					for (k = 0; k < count; k++) {
						cls = F_All_classes[k].Obj.Assign_hard(cls);
						F_Current_class = cls.Obj.Assign_hard(F_Current_class);
						((C_Type)cls.Obj).M_Make_final_names(stop_cycles);
					}
					count = F_All_classes.Count;
					for (k = 0; k < count; k++) {
						cls = F_All_classes[k].Obj.Assign_hard(cls);
						// Constants are calculated only for classes that were not loaded from the
						// compiled code cache.
						if (((C_Type)cls.Obj).M_Loaded_from_ccc()) {
							continue;
						}
						F_Current_class = cls.Obj.Assign_hard(F_Current_class);
						((C_Type)cls.Obj).M_Calculate_const();
					}
					count = F_All_classes.Count;
					for (k = 0; k < count; k++) {
						cls = F_All_classes[k].Obj.Assign_hard(cls);
						F_Current_class = cls.Obj.Assign_hard(F_Current_class);
						((C_Type)cls.Obj).M_Check_surnamed_enums();
					}
					count = F_All_classes.Count;
					for (k = 0; k < count; k++) {
						cls = F_All_classes[k].Obj.Assign_hard(cls);
						F_Current_class = cls.Obj.Assign_hard(F_Current_class);
						if (((C_Type)cls.Obj).F_Compiled) {
							continue;
						}
						((C_Type)cls.Obj).M_Compile_code();
					}
				}
				if (F_Errors_count == 0) {
					// The number of structures across all classes is summed and passed to every
					// structure's recursion check. Example: classes holding 2, 0 and 4 structures
					// give 6.
					structures_total = ( 0 );
					count = F_All_classes.Count;
					for (k = 0; k < count; k++) {
						cls = F_All_classes[k].Obj.Assign_hard(cls);
						structures_total = ( structures_total + ((C_Type)cls.Obj).F_Structures_.Count );
					}
					count = F_All_classes.Count;
					for (k = 0; k < count; k++) {
						cls = F_All_classes[k].Obj.Assign_hard(cls);
						F_Current_class = cls.Obj.Assign_hard(F_Current_class);
						inner_count = ((C_Type)cls.Obj).F_Structures_.Count;
						for (j = 0; j < inner_count; j++) {
							structure = ((C_Type)cls.Obj).F_Structures_[j].Obj.Assign_hard(structure);
							((C_Type)cls.Obj).M_Check_structure_recursive(structure, structures_total);
						}
					}
					count = F_All_classes.Count;
					for (k = 0; k < count; k++) {
						cls = F_All_classes[k].Obj.Assign_hard(cls);
						F_Current_class = cls.Obj.Assign_hard(F_Current_class);
						((C_Type)cls.Obj).M_Check_recursive();
					}
					// References are collected from all classes before any class checks them, so
					// each check sees the complete collection.
					count = F_All_classes.Count;
					for (k = 0; k < count; k++) {
						cls = F_All_classes[k].Obj.Assign_hard(cls);
						((C_Type)cls.Obj).M_Collect_ref();
					}
					count = F_All_classes.Count;
					for (k = 0; k < count; k++) {
						cls = F_All_classes[k].Obj.Assign_hard(cls);
						((C_Type)cls.Obj).M_Check_ref();
					}
					count = F_All_classes.Count;
					for (k = 0; k < count; k++) {
						cls = F_All_classes[k].Obj.Assign_hard(cls);
						inner_count = ((C_Type)cls.Obj).F_Method.Count;
						for (j = 0; j < inner_count; j++) {
							fun = ((C_Type)cls.Obj).F_Method[j].Obj.Assign_hard(fun);
							((C_Fun)fun.Obj).M_Check_weak_arrays_passing();
						}
					}
				}
				// Any error from the checking phases stops compilation before the entry point is
				// looked for.
				if (F_Errors_count > 0) {
					return;
				}
				// `Main` is searched for only in the first class of `F_All_classes`. When it is
				// found, that class's parser line is set to the start of `Main` before the static
				// check. There is no return after these errors; the test and project generation
				// below are skipped by the `F_Errors_count` guard.
				F_Current_class = F_All_classes[0].Obj.Assign_hard(F_Current_class);
				count = ((C_Type)F_Current_class.Obj).F_Method.Count;
				for (j = 0; j < count; j++) {
					fun = ((C_Type)F_Current_class.Obj).F_Method[j].Obj.Assign_hard(fun);
					if (((C_Fun)fun.Obj).F_Names.Contains("Main")) {
						main_fun = fun.Obj.Assign_hard(main_fun);
						((C_Parser)((C_Type)F_Current_class.Obj.write).F_Parse.Obj.write).F_Line = ((C_Fun)fun.Obj).F_Line_start;
						break;
					}
				}
				if (AL4_system.Is_none(main_fun)) {
					err_msg = "Function Main is not present in class";
					err_msg = ( err_msg + ((C_Type)F_All_classes[0].Obj).M_Whole_name());
					err_msg = (((err_msg + " (path ") + ((C_Type)F_All_classes[0].Obj).F_Path) + ")");
					err_msg = ((err_msg + ", classes count=") + AL4_system.Str(F_All_classes.Count));
					M_Error(err_msg);
				}
				else {
					if ( !( ((C_Fun)main_fun.Obj).F_Modifiers[C_Fun.E_fun_mod.STATIC] ) ) {
						M_Error("Main function must be static");
					}
				}
				// Non-CONST constant expressions are numbered from 1, continuing across classes in
				// list order. Example: class A holds CONST, `x+1` and `y*2`, which get nothing, 1
				// and 2. The next non-CONST expression in class B gets 3. `F_total_constant_expr`
				// ends one higher than the last number given.
				F_total_constant_expr = 1;
				count = F_All_classes.Count;
				for (k = 0; k < count; k++) {
					cls = F_All_classes[k].Obj.Assign_hard(cls);
					inner_count = ((C_Type)cls.Obj).F_Constant_expr.Count;
					for (j = 0; j < inner_count; j++) {
						expr = ((C_Type)cls.Obj).F_Constant_expr[j].Obj.Assign_hard(expr);
						if ( !( (((C_Expr)expr.Obj).F_Operation == C_Expr.E_operation.CONST) ) ) {
							((C_Expr)expr.Obj.write).F_Total_const = ( F_total_constant_expr );
							F_total_constant_expr = ( F_total_constant_expr + 1 );
						}
					}
					// Only the first name of each import is compared. A class importing no
					// `{System_functions}` class gets a weak import of the class found earlier,
					// before its constants calculation is created.
					system_import = C_Type.NoneObj_C_Type.hard_link.Obj.Assign_hard(system_import);
					inner_count = ((C_Type)cls.Obj).F_Import_.Count;
					for (j = 0; j < inner_count; j++) {
						imported = ((C_Type)cls.Obj).F_Import_[j].Obj.Assign_hard(imported);
						if ( ("{System_functions}").Equals(((C_Type)imported.Obj).F_Names[0]) ) {
							system_import = imported.Obj.Assign_hard(system_import);
							break;
						}
					}
					if (AL4_system.Is_none(system_import)) {
						((C_Type)cls.Obj.write).F_Import_.Add_obj_weak(system_class);
					}
					((C_Type)cls.Obj).M_Create_constants_calc();
				}
				// Functions are renumbered before every method block is checked for side effects.
				// Renumbering runs again before the final build, after classes may have been
				// removed.
				M_renumber_all_functions();
				count = F_All_classes.Count;
				for (k = 0; k < count; k++) {
					cls = F_All_classes[k].Obj.Assign_hard(cls);
					inner_count = ((C_Type)cls.Obj).F_Method.Count;
					for (j = 0; j < inner_count; j++) {
						fun = ((C_Type)cls.Obj).F_Method[j].Obj.Assign_hard(fun);
						M_Check_expressions_for_side_effects(fun, ((C_Fun)fun.Obj).F_Block);
					}
				}
				// The generator is prepared even when errors exist. It is used for both the test
				// build and the final build.
				no_tests = !C_Testing.M_Need_any_tests(this.hard_link);
				generator = C_Generator.M_Prepare_project_generator(this.hard_link).Obj.Assign_hard(generator);
				// Generation is skipped when there are errors, or when test mode is already on and
				// no class needs tests. The test build saves `F_TEST_value`, the source paths and
				// the copy files. It swaps in the test lists, a `TEST$` subdirectory and an empty
				// log path. The nested finally blocks restore the flag, destination and log path
				// on any exit.
				if (F_Errors_count == 0 && !( F_TEST_value && no_tests ) ) {
					F_Current_class = C_Type.NoneObj_C_Type.hard_link.Obj.Assign_hard(F_Current_class);
					saved_test = F_TEST_value;
					try {
						F_TEST_value = true;
						saved_sources.Clear();
						saved_copy_files.Clear();
						count = F_Source_paths.Count;
						for (j = 0; j < count; j++) {
							str = F_Source_paths[j];
							saved_sources.Add(str);
						}
						count = F_Copy_files.Count;
						for (j = 0; j < count; j++) {
							str = F_Copy_files[j];
							saved_copy_files.Add(str);
						}
						F_Source_paths.Clear();
						F_Copy_files.Clear();
						count = F_Source_test_paths.Count;
						for (j = 0; j < count; j++) {
							str = F_Source_test_paths[j];
							F_Source_paths.Add(str);
						}
						count = F_Copy_files_test.Count;
						for (j = 0; j < count; j++) {
							str = F_Copy_files_test[j];
							F_Copy_files.Add(str);
						}
						saved_destination = F_Destination;
						try {
							F_Destination = (C_String_functions.M_Trailing_slash(F_Destination) + "TEST$");
							saved_path_log = F_path_log;
							try {
								F_path_log = "";
								count = F_All_classes.Count;
								for (k = 0; k < count; k++) {
									cls = F_All_classes[k].Obj.Assign_hard(cls);
									// Only classes needing tests are processed, or every class
									// under `$ALLTESTS`. `F_Want_tests` is taken from the
									// generator unless the class is UNTESTED with no tests. Each
									// such class's `.test` file is deleted first, so its presence
									// afterwards reflects this run.
									if ( !( C_Testing.M_Class_needs_testing(cls) || F_Defined_name.Contains("$ALLTESTS") ) ) {
										continue;
									}
									if ( !( ((C_Type)cls.Obj).F_Modifiers[C_Type.E_class_mod.UNTESTED] ) || ( ((C_Type)cls.Obj).F_Test.Count > 0 ) ) {
										F_Want_tests = C_Generator.M_Tests_available();
									}
									test_file = ((C_String_functions.M_Trailing_slash(F_Destination) + ((C_Type)cls.Obj).F_Final_name) + ".test");
									C_File_path.M_Delete_file(test_file);
								}
								// A failed test project records an error and returns. The finally
								// blocks restore the log path, the destination and the test flag.
								if (F_Want_tests || F_Defined_name.Contains("$ALLTESTS")) {
									if ( !( C_Generator.M_Create_project(generator, this.hard_link) ) ) {
										M_Error("Tests generation failed");
										return;
									}
								}
								if ((F_Want_tests || F_Defined_name.Contains("$ALLTESTS"))) {
									count = F_All_classes.Count;
									for (k = 0; k < count; k++) {
										cls = F_All_classes[k].Obj.Assign_hard(cls);
										((C_Type)cls.Obj).M_Check_tested();
									}
								}
							}
							finally { //finally
								F_path_log = saved_path_log;
							}
						}
						finally { //finally
							F_Destination = saved_destination;
						}
						// The production source and copy-file lists are put back from the saved
						// copies after the test build completes.
						F_Source_paths.Clear();
						F_Copy_files.Clear();
						count = saved_sources.Count;
						for (j = 0; j < count; j++) {
							str = saved_sources[j];
							F_Source_paths.Add(str);
						}
						count = saved_copy_files.Count;
						for (j = 0; j < count; j++) {
							str = saved_copy_files[j];
							F_Copy_files.Add(str);
						}
					}
					finally { //finally
						F_TEST_value = saved_test;
					}
					// The test report is produced only when some class needs tests and the report
					// option is on.
					if ( !( no_tests ) && F_Test_report ) {
						M_do_test_report();
					}
					if (F_Errors_count > 0) {
						return;
					}
					// The real build is skipped when tests are needed and available but none were
					// wanted and `$ALLTESTS` is absent.
					if ( !( no_tests ) && ( !( F_Want_tests ) && ( !( F_Defined_name.Contains("$ALLTESTS")) && C_Generator.M_Tests_available()) ) ) {
						return;
					}
					F_Time_start1 = C_Date_time.M_Now();
					count = F_All_classes.Count;
					for (k = 0; k < count; k++) {
						cls = F_All_classes[k].Obj.Assign_hard(cls);
						// Classes compiled in this run are saved to the cache unless `$CCC` is
						// "no" or "load", in any letter case.
						if ( !( ((C_Type)cls.Obj).M_Loaded_from_ccc() ) && ( !( F_Defined_name.Contains("$CCC") ) || !( new FixAStr(new string[] { "no", "load" }).Contains((C_String_functions.M_Lower(F_Defined_value[F_Defined_name.IndexOf("$CCC")]))) ) ) ) {
							((C_Type)cls.Obj).M_Save_ccc(this.hard_link, "");
						}
					}
					// Index 0 is never examined or removed. Any other class from the cache
					// disables class removal altogether.
					for (idx = F_All_classes.Count - 1; idx >= 1; idx--) {
						if (((C_Type)F_All_classes[idx].Obj).M_Loaded_from_ccc()) {
							any_from_ccc = true;
							break;
						}
					}
					// The scan runs backwards so that `Delete(idx)` does not shift entries not yet
					// visited. Removal is also skipped under `$INC` or `$INCREMENTAL`. A class is
					// kept if it, or the class it is a translation of, is not-for-test, or if it
					// is NATIVE. All other classes are deleted.
					for (idx = F_All_classes.Count - 1; idx >= 1; idx--) {
						if (any_from_ccc) {
							break;
						}
						if (( F_Defined_name.Contains("$INC") || F_Defined_name.Contains("$INCREMENTAL") )) {
							continue;
						}
						if ( !( ((C_Type)F_All_classes[idx].Obj).F_Not_for_test || ((C_Type)((C_Type)F_All_classes[idx].Obj).F_Translation_of_.Obj).F_Not_for_test || ((C_Type)F_All_classes[idx].Obj).F_Modifiers[C_Type.E_class_mod.NATIVE] ) ) {
							if (F_Verbose2) {
								System.Console.Write(" -- removing class ");
								System.Console.Write(((C_Type)F_All_classes[idx].Obj).M_Whole_name());
								System.Console.Write((" --> " + ((C_Type)F_All_classes[idx].Obj).F_Final_name));
								System.Console.Write("  still it is used only for tests !!!!!!!!!!!!");
								System.Console.Write((("\x0d" + "\x0a")));
							}
							F_All_classes.Delete(idx);
						}
					}
					// Calculated constants are applied only with optimization flag "a". Other
					// optimizations and the cascade of deletion flags always run afterwards.
					if (F_Optimizations.Contains("a")) {
						M_load_and_apply_constants_calculated();
					}
					M_do_other_optimizations();
					M_cascade_functions_flags();
					if (F_Verbose2) {
						System.Console.Write((("List of classes to compile:" + "\x0d" + "\x0a")));
						count = F_All_classes.Count;
						for (k = 0; k < count; k++) {
							cls = F_All_classes[k].Obj.Assign_hard(cls);
							System.Console.Write((("        " + ((C_Type)cls.Obj).M_Whole_name())));
							System.Console.Write((((" --> " + ((C_Type)cls.Obj).F_Final_name) + "\x0d" + "\x0a")));
						}
					}
					// The final project is built with test mode off, and the previous flag is
					// restored afterwards. With `$TARGET` and `$TEST_IN_WINDOWS` both defined, the
					// method returns right after generation. Otherwise a named executable that
					// does not exist is reported as an error.
					saved_test = F_TEST_value;
					try {
						F_TEST_value = false;
						M_renumber_all_functions();
						if ( !( C_Generator.M_Create_project(generator, this.hard_link) ) ) {
							M_Error("Project generation failed");
							return;
						}
						if (( F_Defined_name.Contains("$TARGET") && F_Defined_name.Contains("$TEST_IN_WINDOWS") ) ) {
							return;
						}
						if (( !( F_Executable.Equals("") ) && !( C_File_path.M_Exists(F_Executable) ) )) {
							M_Error((("Executable file was not created: [" + F_Executable) + "]"));
						}
					}
					finally { //finally
						F_TEST_value = saved_test;
					}
				}
				// This point is also reached when generation was skipped at the guard above, so
				// the class warnings below are still produced.
				System.Console.Write((".............." + "\x0d" + "\x0a"));
				F_Current_class = C_Type.NoneObj_C_Type.hard_link.Obj.Assign_hard(F_Current_class);
				// UNTESTED classes are recorded by the last of their names, while the warning
				// lists their whole names. The list's `", "` tail is cut off before the warning is
				// shown.
				untested.Clear();
				count = F_All_classes.Count;
				for (k = 0; k < count; k++) {
					cls = F_All_classes[k].Obj.Assign_hard(cls);
					if (((C_Type)cls.Obj).F_Modifiers[C_Type.E_class_mod.UNTESTED]) {
						untested.Add(((C_Type)cls.Obj).F_Names[((C_Type)cls.Obj).F_Names.Count - 1]);
						list = ( list + ((C_Type)cls.Obj).M_Whole_name() + ", ");
					}
				}
				if ( !( list.Equals("") ) ) {
					list = AL4_system.Substring(list,0,((list.Length)-(1))-(2));
					M_Warning((("UNTESTED classes are used (" + list) + ")"));
				}
				list = ( "" );
				count = F_All_classes.Count;
				// Classes are warned about as unsafe when they are not SAFE and their last name is
				// not among the UNTESTED names. This list uses last names, not whole names.
				for (k = 0; k < count; k++) {
					cls = F_All_classes[k].Obj.Assign_hard(cls);
					if (untested.Contains(((C_Type)cls.Obj).F_Names[((C_Type)cls.Obj).F_Names.Count - 1])) {
						continue;
					}
					if (( ((C_Type)cls.Obj).F_Modifiers[C_Type.E_class_mod.SAFE] )) {
						continue;
					}
					list = ( list + ((C_Type)cls.Obj).F_Names[((C_Type)cls.Obj).F_Names.Count - 1] + ", ");
				}
				if ( !( list.Equals("") ) ) {
					list = AL4_system.Substring(list,0,((list.Length)-(1))-(2));
					M_Warning((("UNSAFE classes are used (" + list) + ")"));
				}
			}
			catch ( OutOfMemoryException e ){
				AL4_system.Any_exception(e);
				if (AL4_system.Recursion_counter > 1) throw;
			}
			finally {
				lang_lines.Dispose();
				cls.Ref_dec_hard();
				system_class.Ref_dec_hard();
				table.Ref_dec_hard();
				stop_cycles.Dispose();
				structure.Ref_dec_hard();
				fun.Ref_dec_hard();
				main_fun.Ref_dec_hard();
				expr.Ref_dec_hard();
				imported.Ref_dec_hard();
				system_import.Ref_dec_hard();
				generator.Ref_dec_hard();
				saved_sources.Dispose();
				saved_copy_files.Dispose();
				untested.Dispose();
			} //finally
		}
		/// <summary>
		/// Runs at most `F_All_classes.Count + 1` passes, because the loop goes from 0 up to the
		/// count inclusive. It stops at the first pass that flags nothing. Example: A calls B and B
		/// calls C, where only C deletes, with A visited before B. Pass one flags B, pass two flags
		/// A, and pass three returns 0.
		/// </summary>
		public virtual void M_cascade_functions_flags () {
			CNT_M_cascade_functions_flags++;
			int pass = 0;
			int changed = 0;
			int first = 0;
			int last = F_All_classes.Count;
			for (pass = first; pass <= last; pass++) {
				changed = ( M_cascade_all_deleting_fun() );
				if (changed == 0) {
					break;
				}
			}
		}
		/// <summary>
		/// Functions already flagged are skipped, and flags are only ever set, so repeated passes
		/// settle. The result counts deleting callees found, not functions changed. A function with
		/// two deleting callees adds 2 in one pass.
		/// </summary>
		public virtual int M_cascade_all_deleting_fun () {
			CNT_M_cascade_all_deleting_fun++;
			int result = 0;
			Ref_obj cls = C_Type.NoneObj_C_Type.hard_link;
			Ref_obj fun = C_Fun.NoneObj_C_Fun.hard_link;
			Ref_obj callee = C_Fun.NoneObj_C_Fun.hard_link;
			try {
				for (int class_count = F_All_classes.Count, k = 0; k < class_count; k++) {
					cls = F_All_classes[k].Obj.Assign_hard(cls);
					for (int fun_count = ((C_Type)cls.Obj).F_Method.Count, j = 0; j < fun_count; j++) {
						fun = ((C_Type)cls.Obj).F_Method[j].Obj.Assign_hard(fun);
						if ( ((C_Fun)fun.Obj).F_Is_deleting_obj ) {
							continue;
						}
						for (int call_count = ((C_Fun)fun.Obj).F_Call_functions_.Count, c = 0; c < call_count; c++) {
							callee = ((C_Fun)fun.Obj).F_Call_functions_[c].Obj.Assign_hard(callee);
							if ( !( ((C_Fun)callee.Obj).F_Is_deleting_obj ) ) {
								continue;
							}
							((C_Fun)fun.Obj.write).F_Is_deleting_obj = true;
							result = ( result + 1 );
						}
					}
				}
				return ( result );
			}
			finally { //finally
				cls.Ref_dec_hard();
				fun.Ref_dec_hard();
				callee.Ref_dec_hard();
			} //finally
		}
	}; //C_Compiler
}; //AL4_project
