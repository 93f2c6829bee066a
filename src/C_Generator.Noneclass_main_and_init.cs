/*
 * Emits C# source text as lines in the shared list F_o for a translated program. It writes a
 * Noneclass_ subclass per class whose overrides only return a default value, the static Main entry
 * point, an optional leak-report helper, the class initialization sequence, enum name arrays and
 * field declarations. M_generate_main pulls in M_generate_report_leaks and
 * M_generate_init_classes, and the latter uses M_do_init_obj to put nested structures in
 * dependency order. Many steps add a line and then extend F_o[F_o.Count - 1] in place, so the
 * order of Add calls decides which line an edit lands on. Working references start as hard links
 * to None objects and are released in finally blocks.
 */
using System;
using System.Collections.Generic;
using AL4;

namespace AL4_project
{
	public partial class C_Generator : AL4_object
	{
		// 'Generating and constructing, C# code.'

		public virtual void M_generate_Noneclass/*<K>*/( Ref_obj X_Class )
		{
			// Counts calls to this method; the if has an empty body, so only the increment
			// matters.
			if ((CNT_M_generate_Noneclass = CNT_M_generate_Noneclass +1)==0) {}
			string class_name = "";

			
			{
				try
				{
				// X_Class must hold a C_Type. Only OutOfMemoryException is caught below, so a
				// failed cast or any other exception goes to the caller.
				class_name = ((C_Type)X_Class.Obj).F_Final_name;

				// Opens "public class Noneclass_<name>: Methods_<name>" with the brace on the same
				// line. Its constructor only forwards obj_this to the base constructor, and Erase
				// is overridden with an empty body.
				F_o.Add(
					"\r\n"+
					M_sp( 4 )+"public class Noneclass_"+class_name+": Methods_"+class_name + M_sp(4) + "{"+"\r\n"+
					M_sp( 4 )+"    public Noneclass_"+class_name+"("+class_name+" obj_this)"+"\r\n"+
					M_sp( 4 )+"           : base(obj_this)"+"\r\n"+
					M_sp( 4 )+"    {"+"\r\n"+
					M_sp( 4 )+"    "+"\r\n"+
					M_sp( 4 )+"    }"+"\r\n"+
					M_sp( 4 )+"    public override void Erase() { }"+"\r\n"
						);

				// The Init_none text is written as C# comments, so it never compiles into the
				// output. Its closing "//}" is added as a separate line next.
				F_o.Add(
					"\r\n"+
					M_sp( 4 )+"    //public void Init_none()"+"\r\n"+
					M_sp( 4 )+"    //{"+"\r\n"+
					M_sp( 4 )+"    //    Noneclass_"+class_name+" Result = this;"+"\r\n"+
					M_sp( 4 )+"    //    Result.Is_NONE_object = true;"
					);

				F_o.Add(
					M_sp( 4 )+"    //}"+"\r\n"
						);

				// The overrides must be written before the closing brace so that they land inside
				// the Noneclass body.
				M_generate_noneclass_methods( X_Class );
				F_o.Add(
					M_sp( 4 )+"}"+"\r\n"
						);

				}
				catch(OutOfMemoryException G_ex)
				{
					AL4_system.Any_exception(G_ex);
					if (AL4_system.Recursion_counter>1)
						throw;
					// At the outer level (Recursion_counter at most 1) the error is swallowed, and
					// whatever was already added to F_o stays there.
					return;
				}
				finally
				{
				}
			}
		}

		public virtual void M_generate_noneclass_methods/*<K>*/( Ref_obj X_C )
		{
			// Writes one "public override" per method of X_C, with a body that only returns a
			// default. Entries that are None, named "-", or that have modifier flag 3 set are
			// skipped, as are the class's constructor and destructor.
			if ((CNT_M_generate_noneclass_methods = CNT_M_generate_noneclass_methods +1)==0) {}
			// Starting from None links gives the finally block something to release even when the
			// loop body never runs.
			Ref_obj fun =
				C_Fun.NoneObj_C_Fun.hard_link; //As C_Fun
			Ref_obj param =
				C_Var.NoneObj_C_Var.hard_link; //As C_Var

			{
				try
				{
				int method_count = ((C_Type)X_C.Obj).F_Method.Count;
				int method_index = 0;
				for (/**/; method_index<method_count; method_index++)
				{
					// Assign_hard is called on the method's object with the current reference, and
					// its result replaces fun. The single release happens in finally.
					fun = ((C_Type)X_C.Obj).F_Method[ method_index ].Obj.Assign_hard( fun );
					if (AL4_system.Is_none( fun ))
						continue;

					if (!( ((C_Fun)fun.Obj).F_Final_name.Equals( "-" ) ))
						{
						}
					else
						continue;

					if (!( ((C_Fun)fun.Obj).F_Modifiers[ 3 ] ))
						{
						}
					else
						continue;

					// The constructor and destructor are matched by reference identity, not by
					// name.
					if (fun == ((C_Type)X_C.Obj).F_Construct || fun == ((C_Type)X_C.Obj).F_Destruct)
						continue;

					F_o.Add( "" );
					// The header is assembled on this one F_o entry. It becomes "public override
					// ", then the result type from M_type_gen plus a space (or "void "), then the
					// final name and "( ".
					F_o.Add(M_sp( 8 )+"public override ");

					if (!AL4_system.Is_none( ((C_Fun)fun.Obj).F_Result ))
						F_o[ F_o.Count - 1]
							= F_o[ F_o.Count - 1] +
							 M_type_gen(((C_Var)((C_Fun)fun.Obj).F_Result.Obj).F_Type_,"") + " "
							 ;
					else
						F_o[ F_o.Count - 1]
							= F_o[ F_o.Count - 1] + "void ";

					F_o[ F_o.Count - 1] =
					 F_o[ F_o.Count - 1]
						+ ((C_Fun)fun.Obj).F_Final_name
						+ "( ";

					int param_count =
						((C_Fun)fun.Obj).F_Param.Count;
					int param_index = 0;
					for (/**/;param_index<param_count;param_index++)
						{
						param = ((C_Fun)fun.Obj).F_Param[ param_index ].Obj.Assign_hard(param);
						// Each parameter goes on its own line, indented 16. Its type text comes
						// from M_type_gen_A with the array, fixed and weak suffixes, and the line
						// ends with the name and a comma.
						F_o.Add( M_sp( 16 )
							+M_type_gen_A(
								((C_Var)param.Obj).F_Type_,
								M_A_if( ((C_Var)param.Obj).F_Is_array )+
								M_F_if( ((C_Var)param.Obj).F_Is_fixed )+
								M_W_if( ((C_Var)param.Obj).M_Is_weak() ) )
								+ " "
								+ ((C_Var)param.Obj).M_Final_name()
								+ ","
								);
						}

					// With modifier flag 13 set, an extra "ref int <stored param name>," line is
					// added after the regular parameters.
					if (!( ((C_Fun)fun.Obj).F_Modifiers[ 13 ] ))
						{
						}
					else
						F_o.Add( M_sp( 8 )+
							"ref int "+((C_Var)((C_Fun)fun.Obj).F_Stored_param.Obj).M_Final_name()+"," );

					// The last line always ends with one separator: a comma after a parameter, or
					// the space of "( " when there are no parameters. The trim removes it before
					// ")" closes the list.
					F_o[ F_o.Count - 1 ]
						= AL4_system.Substring(
						  F_o[ F_o.Count - 1 ],
						  0,
						  F_o[ F_o.Count - 1 ].Length
						  -1	//'delete ','
						  -1
						) + ")";
					F_o.Add(  M_sp( 8 ) + "{" );

					// Non-void overrides return M_gen_none_val of the result type. Void overrides
					// get an empty body.
					if (!AL4_system.Is_none( ((C_Fun)fun.Obj).F_Result ))
						F_o.Add(  M_sp( 12 ) + "return " + M_gen_none_val(((C_Var)((C_Fun)fun.Obj).F_Result.Obj).F_Type_ ) + ";" );

					F_o.Add(  M_sp( 8 )+"}" );
				}

				}
				catch(OutOfMemoryException G_ex)
				{
					AL4_system.Any_exception(G_ex);
					if (AL4_system.Recursion_counter>1)
						throw;
					return;
				}
				finally
				{
					fun.Ref_dec_hard();
					param.Ref_dec_hard();
				}
			}
		}
		
		public virtual void M_generate_main/*<K>*/( Ref_obj X_Class)
		{
			// Writes "static void Main(string[] args)" with [STAThread]. The generated Main copies
			// args into AL4_system.System_parameters and runs the class initialization calls.
			// Then, inside a try, it either runs the tests or calls the class's Main function,
			// followed by optional logging, profiler and leak-report calls. It ends with a catch
			// for Stop.
			if ((CNT_M_generate_main = CNT_M_generate_main +1)==0) {}
			bool report_leaks = false;
			Ref_obj main_fun =
				C_Fun.NoneObj_C_Fun.hard_link; //As C_Fun
			Ref_obj cls =
				C_Type.NoneObj_C_Type.hard_link; //As C_Type

			{
				try
				{

				// $REPORT_LEAKS is found by substring search in the defined names. The helper
				// methods are written into F_o before Main, and report_leaks remembers to add the
				// Report_leaks() call later.
				if (((C_Compiler)F_Comp.Obj).F_Defined_name.IndexOf( "$REPORT_LEAKS" ) >= 0
					)
					{
						M_generate_report_leaks();
						report_leaks = true;
					}
				// M_Find_fun looks up "Main" on the class. Its final name is only used in the
				// non-test branch.
				main_fun = ((C_Type)X_Class.Obj).M_Find_fun( "Main" , true ).Obj.Assign_hard(main_fun);

				F_o.Add(
					"\r\n"+
					M_sp( 8 )+"[STAThread]\r\n"+
					M_sp( 8 )+"static void Main(string[] args)"+"\r\n"+
					M_sp( 8 )+"{"+"\r\n"+
					M_sp( 8 )+	"\t"+"for (int i = 0; i < args.Length; i++)"+"\r\n"+
					M_sp( 8 )+	"\t\t"+"AL4_system.System_parameters.Add(args[i]);"
					);

				// The initialization calls are written before the generated try, so a Stop thrown
				// during initialization is not handled by the generated catch.
				M_generate_init_classes();

				F_o.Add(
					"\r\n"+
					M_sp( 8 )+"    try {"
					);

				if (((C_Compiler)F_Comp.Obj).F_Noconsole)
					F_o.Add(
					M_sp( 8 )+"AL4_system.Need_console = true;"
					);

				// In test mode the generated Main calls its own class's Do_tests first, and then
				// Do_tests on each other class that has tests and that
				// C_Testing.M_Class_needs_testing accepts. The program's Main function is not
				// called in this mode.
				if (((C_Compiler)F_Comp.Obj).F_TEST_value)
					{
						F_o.Add(
					M_sp( 16 )+"Do_tests();"
						);
						int class_count = ((C_Compiler)F_Comp.Obj).F_All_classes.Count;
						int class_index = 0;
						for (/**/; class_index<class_count; class_index++)
						{
							cls = ((C_Compiler)F_Comp.Obj).F_All_classes[ class_index ].Obj.Assign_hard(cls);
							// X_Class is skipped by reference because its Do_tests call was
							// already written above.
							if (cls == X_Class)
								continue;

							if (((C_Type)cls.Obj).F_Test.Count == 0)
								continue;

							if (!(C_Testing.M_Class_needs_testing( cls )))
								continue;

							F_o.Add(
					M_sp( 16 )
					+ ((C_Type)cls.Obj).F_Final_name
					+ ".Do_tests();"
								);
						}

					}
				else
					F_o.Add(
					M_sp( 16 )+((C_Fun)main_fun.Obj).F_Final_name+"();"
					);

				// The logging, profiler-save and leak-report calls sit at the end of the try
				// block. They run only when the program returns normally, not after a Stop.
				if (F_LOGGING_METHODS)
					F_o.Add(
					M_sp( 16 )+"AL4_log_methods.log_method("+'"'+'"'+");"
					);

				if (!F_use_profiler.Equals( "" ))
					F_o.Add(
					M_sp( 16 )+"AL4_system.Profiler_save_reset();"
					);

				if (report_leaks)
					F_o.Add(
					M_sp( 16 )+"Report_leaks();"
					);

				// The generated handler passes S to AL4_system.Any_exception. If Stop_message is
				// not empty, it prints "STOP: " plus the message and waits for Console.ReadLine.
				F_o.Add(
					M_sp( 8 )+"    } catch (Stop S) {"
					);

				F_o.Add(
					M_sp( 8 )+"      AL4_system.Any_exception(S);"
					);

				F_o.Add(
					M_sp( 8 )+"\t\t"+"if (S.Stop_message != "+'"'+'"'+") {"
					);

				F_o.Add(
					M_sp( 8 )+"      "+"\t"+"AL4_system.WriteLine("+'"'+"STOP: "+'"'+" + "
					);

				F_o.Add(
					M_sp( 8 )+"          "+"\t"+"S.Stop_message);"
					);

				F_o.Add(
					M_sp( 8 )+"      "+"\t"+"Console.ReadLine();"
					);

				F_o.Add(
					M_sp( 8 )+"\t"+"\t"+"}"
					);

				F_o.Add(
					M_sp( 8 )+"    }"
					);

				F_o.Add(
					M_sp( 8 )+"}"
					);

				F_o.Add( "" );

		}
				catch(OutOfMemoryException G_ex)
				{
					AL4_system.Any_exception(G_ex);
					if (AL4_system.Recursion_counter>1)
						throw;
					return;
				}
				finally
				{
					main_fun.Ref_dec_hard();
					cls.Ref_dec_hard();
				}
			}
		}
		
		public virtual void M_generate_report_leaks/*<K>*/()
		{
			// Writes two static helpers into the generated class, add_report and Report_leaks.
			// Report_leaks compares the CNT_CONSTRUCT and CNT_DESTRUCT counters of each qualifying
			// class and saves the differences as tab-separated lines.
			if ((CNT_M_generate_report_leaks = CNT_M_generate_report_leaks +1)==0) {}
			Ref_obj cls =
				C_Type.NoneObj_C_Type.hard_link; //As C_Type

			{
				try
				{
				// add_report keeps a class only when its construct and destruct counts differ. For
				// example, 5 and 3 for class Foo gives "5<tab>3<tab>Foo". The '\\t' in this source
				// becomes a '\t' char literal in the generated code.
				F_o.Add(
					"\r\n"+
					"    static void add_report(String class_nm,"+"\r\n"+
					"         long n_constr, long n_destr, List<String> RL)"+"\r\n"+
					"    {"+"\r\n"+
					"        if (n_constr == n_destr) return;"+"\r\n"+
					"        RL.Add(n_constr.ToString() + '\\t' +"+"\r\n"+
					"          n_destr.ToString() + '\\t' + class_nm);"+"\r\n"+
					"    }"+"\r\n"+
					"\r\n"+
					"    static void Report_leaks()"+"\r\n"+
					"    {"+"\r\n"+
					"        List<String> RL = new List<String>();"
					);

				int class_count = ((C_Compiler)F_Comp.Obj).F_All_classes.Count;
				int class_index = 0;
				for (/**/;class_index<class_count; class_index++)
					{
						cls = ((C_Compiler)F_Comp.Obj).F_All_classes[ class_index ].Obj.Assign_hard(cls);
						if (((C_Type)cls.Obj).F_Is_translation
							)
							continue;

						// Only classes with both a constructor and a destructor have counters to
						// compare, so translation classes, classes missing either one, and classes
						// rejected by M_skip_class are left out.
						if (AL4_system.Is_none( ((C_Type)cls.Obj).F_Construct )
						|| AL4_system.Is_none( ((C_Type)cls.Obj).F_Destruct ))
							continue;

						if (M_skip_class( cls ))
							continue;

						F_o.Add(
							M_sp( 8 )+"add_report("+'"'+((C_Type)cls.Obj).F_Final_name+'"'
							+", Methods_"
							+((C_Type)cls.Obj).F_Final_name+".CNT_CONSTRUCT, Methods_"
							+((C_Type)cls.Obj).F_Final_name+".CNT_DESTRUCT, RL);"
							);

						}

				// The header row "constr destr class" is inserted only when at least one class is
				// listed, but Save_strings is called either way. The destination goes into a
				// verbatim @"..." string, so backslashes in the path need no escaping.
				F_o.Add(
					"        if (RL.Count() > 0)"+"\r\n"+
					"        {"+"\r\n"+
					"           RL.Insert(0, "+'"'+"constr"+'"'+" + '\\t' + "+"\r\n"+
					"               "+'"'+"destr"+'"'+" + '\\t' + "+'"'+"class"+'"'+");"+"\r\n"+
					"        }"+"\r\n"+
					"        AL4_system.Save_strings(RL, "+"\r\n"+
					"@"+'"'
						+ C_String_functions.M_Trailing_slash( ((C_Compiler)F_Comp.Obj).F_Destination )+
						"Report_leaks.txt"+'"'+"\r\n"+
					"        );"+"\r\n"+
					"    }"+"\r\n"
						);

				}
				catch(OutOfMemoryException G_ex)
				{
					AL4_system.Any_exception(G_ex);
					if (AL4_system.Recursion_counter>1)
						throw;
					return;
				}
				finally
				{
					cls.Ref_dec_hard();
				}}
		}

		public virtual void M_generate_init_classes/*<K>*/()
		{

			// Writes the class initialization sequence in three phases. First it writes
			// AL4_object.init_class_AL4_object() and init_class_<name>() for each class that is
			// not a translation and not skipped by M_skip_class, while collecting those classes'
			// structures. Next come the structures' init_class calls, in dependency order. Last
			// come Do_init_fields calls for the NoneObj_ and DummyObj_ of each class and each of
			// its structures.
			if ((CNT_M_generate_init_classes = CNT_M_generate_init_classes +1)==0) {}

			int first
				= 0;
			int last
				= 0;
			// structures holds hard references to the collected C_Type objects, which
			// Release_objects_hard frees in finally.
			DynAObj structures
				= new DynAObj( //As DynAObj
				C_Type.NoneObj_C_Type.hard_link); //As C_Type
			Ref_obj cls =
				C_Type.NoneObj_C_Type.hard_link; //As C_Type
			Ref_obj structure =
				C_Type.NoneObj_C_Type.hard_link; //As C_Type

			string name
				= "";

			int index
				= 0;

			Ref_obj inner =
				C_Type.NoneObj_C_Type.hard_link; //As C_Type

			{
				try
				{
				F_o.Add( M_sp( 8 ) + "    // init classes");

				F_o.Add(
					M_sp( 12 ) + "AL4_object.init_class_AL4_object();"
					);


				structures.Clear();

				int class_count =
					((C_Compiler)F_Comp.Obj).F_All_classes.Count;
				int class_index = 0;
				for (/**/;class_index<class_count;class_index++)
					{
						cls = ((C_Compiler)F_Comp.Obj).F_All_classes[ class_index ].Obj.Assign_hard(cls);
						if (((C_Type)cls.Obj).F_Is_translation)
							continue;

						if (M_skip_class( cls ))
							continue;

						int structure_count
							= ((C_Type)cls.Obj).F_Structures_.Count;
						int structure_index= 0;
						for (/**/;structure_index < structure_count; structure_index++)
						{
							structure = ((C_Type)cls.Obj).F_Structures_[ structure_index ].Obj.Assign_hard(structure);
							structures.Add_obj_hard(structure);
						}

						name = ((C_Type)cls.Obj).F_Final_name;
						F_o.Add(
							M_sp( 12 ) + name
							+ ".init_class_" + name + "();"
							);

						}

				first = 0;
				last = structures.Count - 1;

				// M_do_init_obj overwrites every structure it writes with None, so the None check
				// skips entries already written through a dependency. For example, if A (index 0)
				// has a field of structure B (index 1), index 0 writes B and then A, and index 1
				// is skipped.
				for (index = first; index <= last; index = index + 1)
				{
					if (AL4_system.Is_none( structures[ index ] ))
						continue;

					M_do_init_obj( structures,  index );
				}

				int all_count
					= ((C_Compiler)F_Comp.Obj).F_All_classes.Count;
				int all_index = 0;
				for (/**/;all_index<all_count;all_index++)
				{
					// The fields of each class are initialized only after every init_class call
					// has been written.
					cls = ((C_Compiler)F_Comp.Obj).F_All_classes[ all_index ].Obj.Assign_hard(cls);
					if (((C_Type)cls.Obj).F_Is_translation)
						continue;

					if (M_skip_class( cls ))
						continue;

					name = ((C_Type)cls.Obj).F_Final_name;
					F_o.Add(
						M_sp( 12 ) + name
						+ ".Do_init_fields(" + name + ".NoneObj_" + name + ");"
						);
					F_o.Add(
						M_sp( 12 ) + name
						+ ".Do_init_fields(" + name + ".DummyObj_" + name + ");"
						);

					int inner_count
						= ((C_Type)cls.Obj).F_Structures_.Count;
					int inner_index= 0;
					for (/**/;inner_index<inner_count;inner_index++)
					{
						inner = ((C_Type)cls.Obj).F_Structures_[ inner_index ].Obj.Assign_hard(inner);
						// Nested structures are qualified with their class. For class Foo and
						// structure Bar this gives "Foo.Bar.Do_init_fields(Foo.Bar.NoneObj_Bar);".
						name = ((C_Type)cls.Obj).F_Final_name
							+ "." + ((C_Type)inner.Obj).F_Final_name;
						F_o.Add(
							M_sp( 12 ) + name
							+ ".Do_init_fields(" + name +".NoneObj_" + ((C_Type)inner.Obj).F_Final_name + ");"
							);
						F_o.Add(
							M_sp( 12 ) + name
							+ ".Do_init_fields(" + name +".DummyObj_" + ((C_Type)inner.Obj).F_Final_name + ");"
							);
					}
				}
				}
				catch(OutOfMemoryException G_ex)
				{
					AL4_system.Any_exception(G_ex);
					if (AL4_system.Recursion_counter>1)
						throw;
					return;
				}
				finally
				{
					structures.Release_objects_hard();
					cls.Ref_dec_hard();
					structure.Ref_dec_hard();
					inner.Ref_dec_hard();
				}
			}
		}

		public virtual void M_do_init_obj/*<K>*/( DynAObj X_Obj, int X_Index )
		{
			// Depth-first ordering of structure initialization. For each field of the structure at
			// X_Index whose type is a STRUCTURE, is not the structure itself, and is still in
			// X_Obj, it first recurses on that type. Then it writes "<outer
			// class>.<name>.init_class_<name>();" and replaces the slot with None.
			if ((CNT_M_do_init_obj = CNT_M_do_init_obj +1)==0) {}
		//'Topological sorting, iteratively over reduced objects'
		if (AL4_system.Recursion_counter>128) throw new TooDeepRecursionException();
		// The counter is raised only after the depth check (more than 128 throws
		// TooDeepRecursionException) and lowered in finally, so it tracks the current nesting of
		// these calls.
		AL4_system.Recursion_counter++;
			Ref_obj field =
				C_Var.NoneObj_C_Var.hard_link; //As C_Var

			int type_index
				= 0;

			string name
				= "";

			{
				try
				{
				int field_count
					= ((C_Type)X_Obj[ X_Index ].Obj).F_Field.Count;
				int field_no = 0;
				for (/**/;field_no<field_count;field_no++)
				{
					field = ((C_Type)X_Obj[ X_Index ].Obj).F_Field[ field_no ].Obj.Assign_hard(field);
					if (((C_Type)((C_Var)field.Obj).F_Type_.Obj).F_Kind == C_Type.E_kind_type.STRUCTURE)
						{
						}
					else
						continue;

					if ((X_Obj[ X_Index ] !=
							((C_Var)field.Obj).F_Type_)
							)
						{
						}
					else
						continue;

					// A field type that is not in the list is skipped. This covers structures of
					// skipped classes and structures already written, whose slots now hold None.
					if (X_Obj.Contains( ((C_Var)field.Obj).F_Type_ ))
						{
						}
					else
						continue;

					// IndexOf finds the field type's slot, and the recursion writes that structure
					// before the current one.
					type_index = X_Obj.IndexOf( ((C_Var)field.Obj).F_Type_ );
					M_do_init_obj( X_Obj, type_index );
				}

				name = ((C_Type)X_Obj[ X_Index ].Obj).F_Final_name;
				F_o.Add(
					M_sp( 12 ) + ((C_Type)((C_Type)X_Obj[ X_Index ].Obj).F_In_class_.Obj).F_Final_name
					+ "." + name + ".init_class_" + name + "();"
					);

				// Replacing the slot with None marks the structure as written. Both the Contains
				// test and the outer loop's None check rely on this.
				X_Obj[ X_Index ]= C_Type.NoneObj_C_Type.hard_link.Obj.Assign_hard( X_Obj[ X_Index ] );

				}
				catch(OutOfMemoryException G_ex)
				{
					AL4_system.Any_exception(G_ex);
					if (AL4_system.Recursion_counter>1)
						throw;
					return;
				}
				catch(TooDeepRecursionException G_ex)
				{
					// A too-deep recursion is rethrown through the nested calls and stops at the
					// outermost one.
					AL4_system.Any_exception(G_ex);
					if (AL4_system.Recursion_counter>1)
						throw;
					return;
				}
				finally
				{
		AL4_system.Recursion_counter--;
					field.Ref_dec_hard();
				}
			}
		}
		
		//'Generate enum string array for _to_str methods.'
		public virtual void M_generate_enum/*<K>*/( Ref_obj X_E )
		{
			// Writes "public static string[] Names_<enum> = new string[]{" followed by one quoted
			// line per item, using the item's first name. For items Red and Green the lines are
			// "Red", and "Green", and the trim turns the last one into "Green"};.
			if ((CNT_M_generate_enum = CNT_M_generate_enum +1)==0) {}
			Ref_obj item =
				C_Var.NoneObj_C_Var.hard_link; //As C_Var

			{
				try
				{
				F_o.Add(
					M_sp( 8 ) + "public static string[] Names_"
					+ ((C_Type)X_E.Obj).F_Final_name + " = new string[]{"
					);

				int item_count
					= ((C_Type)X_E.Obj).F_Items.Count;
				int item_index = 0;
				for (/**/;item_index<item_count;item_index++)
					{
						item = ((C_Type)X_E.Obj).F_Items[ item_index ].Obj.Assign_hard(item);
						F_o.Add(
							M_sp( 12 ) + '"' + ((C_Var)item.Obj).F_Names[ 0 ] + '"' + ","
							);
					}

				F_o[ F_o.Count - 1]
					= AL4_system.Substring(
					F_o[ F_o.Count - 1],
					0,
					F_o[ F_o.Count - 1].Length
					-1	//'delete ','
					-1
					) + "};";

				F_o.Add( ""
					);

				}
				catch(OutOfMemoryException G_ex)
				{
					AL4_system.Any_exception(G_ex);
					if (AL4_system.Recursion_counter>1)
						throw;
					return;
				}
				finally
				{
					item.Ref_dec_hard();
				}}
		}

		public virtual void M_generate_field/*<K>*/( Ref_obj X_V )
		{
			// Writes a numbered "// declare: n" comment, where F_total_gen_field counts fields
			// across calls. Then it writes "public <type> <name>" and ends the line according to
			// the field's kind.
			if ((CNT_M_generate_field = CNT_M_generate_field +1)==0) {}
			string line = "";

			{
				try
				{
				F_o.Add( M_sp( 8 ) + "// declare: " + AL4_system.Str( F_total_gen_field ) );
				F_total_gen_field++;

				F_o.Add(
					M_sp( 8 ) + "public " );

				// A field named DATA becomes static. When the current class has a base, "new" is
				// added to hide the base's static member of the same name.
				if (((C_Var)X_V.Obj).M_Final_name().Equals( "DATA" ))
				{
					F_o[ F_o.Count - 1] = F_o[ F_o.Count - 1] + "static ";
					if (!AL4_system.Is_none( ((C_Type)((C_Compiler)F_Comp.Obj).F_Current_class.Obj).F_Base_ ))
						F_o[ F_o.Count - 1 ] = F_o[ F_o.Count - 1 ] + "new ";
				}

				F_o[ F_o.Count - 1] = F_o[ F_o.Count - 1]
					+ M_var_type_gen( X_V )
					+ " "
					+ ((C_Var)X_V.Obj).M_Final_name()
					;


				if (((C_Var)X_V.Obj).F_Is_array
				)
					{
						if (((C_Var)X_V.Obj).M_Final_name().Equals( "DATA" ))
						{
							// An array named DATA is initialized with a FixAStr built from the
							// current class's F_Ending_lines. Each ending line is turned into a
							// literal by M_as_str and placed on its own line with a comma.
							F_o[ F_o.Count - 1] = F_o[ F_o.Count - 1] + " = new FixAStr(new string[]{";
							int line_count
								= ((C_Type)((C_Compiler)F_Comp.Obj).F_Current_class.Obj).F_Ending_lines.Count;
							int line_index = 0;
							for (/**/;line_index<line_count;line_index++)
							{
								line = ((C_Type)((C_Compiler)F_Comp.Obj).F_Current_class.Obj).F_Ending_lines[ line_index ];
								F_o.Add( M_as_str( line ) + "," );
							}

							// The closing "" element takes the comma after the last ending line,
							// so no trim is needed. With two ending lines the list reads line1,
							// line2, "".
							F_o.Add( "" + '"' + '"' + "})" );
						}

				// Every array field, DATA or not, ends with ";" on whatever line was added last.
				F_o[ F_o.Count - 1 ] = F_o[ F_o.Count - 1 ] + ";";

				}
				else if (((C_Type)((C_Var)X_V.Obj).F_Type_.Obj).F_Kind==C_Type.E_kind_type.STR)
					F_o[ F_o.Count - 1 ] = F_o[ F_o.Count - 1 ] + " = " + '"' + '"' + ";";
				else
				if (((C_Type)((C_Var)X_V.Obj).F_Type_.Obj).F_Kind==C_Type.E_kind_type.BOOL)
					F_o[ F_o.Count - 1 ] = F_o[ F_o.Count - 1 ] + ";";
				else
				if (((C_Type)((C_Var)X_V.Obj).F_Type_.Obj).F_Kind==C_Type.E_kind_type.INT)
					F_o[ F_o.Count - 1 ] = F_o[ F_o.Count - 1 ] + ";";
				else
				if (((C_Type)((C_Var)X_V.Obj).F_Type_.Obj).F_Kind==C_Type.E_kind_type.REAL)
					F_o[ F_o.Count - 1 ] = F_o[ F_o.Count - 1 ] + ";";
				else
				if (((C_Type)((C_Var)X_V.Obj).F_Type_.Obj).F_Kind==C_Type.E_kind_type.ENUM)
					F_o[ F_o.Count - 1 ] = F_o[ F_o.Count - 1 ] + ";";
				else
				if (((C_Type)((C_Var)X_V.Obj).F_Type_.Obj).F_Kind==C_Type.E_kind_type.CLASS)
					F_o[ F_o.Count - 1 ] = F_o[ F_o.Count - 1 ] + ";";
				else
				if (((C_Type)((C_Var)X_V.Obj).F_Type_.Obj).F_Kind==C_Type.E_kind_type.BYTE)
					F_o[ F_o.Count - 1 ] = F_o[ F_o.Count - 1 ] + ";";
				else
				if (((C_Type)((C_Var)X_V.Obj).F_Type_.Obj).F_Kind==C_Type.E_kind_type.STRUCTURE)
					F_o[ F_o.Count - 1 ] = F_o[ F_o.Count - 1 ] + ";";
				}
				catch(OutOfMemoryException G_ex)
				{
					AL4_system.Any_exception(G_ex);
					if (AL4_system.Recursion_counter>1)
						throw;
					return;
				}
				finally
				{
				}
			}
		}

		public static string M_var_type_gen/*<K>*/( Ref_obj X_V )
		{
			// Builds a variable's C# type text: M_type_gen with suffixes chosen by the array,
			// fixed and weak flags, followed by one trailing space. It is static, so it does not
			// use the generator's state.
			if ((CNT_M_var_type_gen = CNT_M_var_type_gen +1)==0) {}
			string result = "";

			result = M_type_gen(((C_Var)X_V.Obj).F_Type_,
				M_A_if( ((C_Var)X_V.Obj).F_Is_array ) +
				M_F_if( ((C_Var)X_V.Obj).F_Is_fixed ) +
				M_W_if( ((C_Var)X_V.Obj).M_Is_weak() ) ) + " "
						;

			return result;
		}
		
		}

}
