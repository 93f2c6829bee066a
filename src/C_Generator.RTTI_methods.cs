/*
 * Generates the runtime type tables and default RTTI method bodies of the emitted C# program,
 * appending every line to the output list F_o. M_output_RTTI_info_tables walks the compiler's
 * class list once. It gives each class, and each of its nested enums and structures, a total type
 * index, and fills parallel lists for type kinds, type descriptions and enum items before writing
 * them out as static arrays followed by base virtual RTTI methods. M_generate_RTTI_methods drives
 * M_generate_1_RTTI_method once per method kind to emit a class's overrides, whose cases come from
 * M_generate_RTTI_fields. Indices written into the descriptions only line up if the kind and info
 * arrays receive their rows in the same order.
 */
using System;
using System.Linq;
using AL4;

namespace AL4_project {
	//A6 C_Generator
	public partial class C_Generator : AL4_object {
		//*************************************************************************
		public virtual void M_output_RTTI_info_tables() {
			CNT_M_output_RTTI_info_tables++;
			//A6 References
			DynAStr I_references=new DynAStr(); 
			// Collects one item line per enum value, in enum order; the ",items:" offset recorded
			// for each enum points into this list, which becomes RTTI_enum_items.
			DynAStr N_obj_items=new DynAStr(); 
			// Holds the kind array lines, written out after the info array is closed so both
			// arrays can be built in a single pass over the classes.
			DynAStr R_all=new DynAStr(); 
			// Kind lines of nested enums and structures, appended to R_all after all class kinds
			// so the kinds keep the same order as the nested info rows in I_references.
			DynAStr S_using=new DynAStr(); 
			// These reference holders start as the none object and are reassigned through
			// Assign_hard in the loops; the finally block releases whatever each holds last.
			Ref_obj X_item  =C_Type.NoneObj_C_Type.hard_link; 
			/*Target_ */ string As_Whole_name =""; 
			Ref_obj Bb_Enum_item  =C_Type.NoneObj_C_Type.hard_link; 
			Ref_obj Bc_Struct_item  =C_Type.NoneObj_C_Type.hard_link; 
			/*Target_ */ string Bd_s =""; 
			/*Target_ */ string Be_s =""; 
			//A6 Code block
			try {
				//A6 i
				I_references.Clear();
				N_obj_items.Clear();
				// Both arrays are indexed by total type index: row 0 is the {|Object} entry with
				// kind 7 and rows 1 to 5 are the five built-in types, so user classes start at
				// index 6.
				R_all.Add(M_sp(4)+"public static int[] RTTI_type_kinds = {");
				S_using.Clear();
				F_o.Add(M_sp(4)+"public static string[] RTTI_type_info = {");
				R_all.Add(M_sp(8)+"7, ");
				F_o.Add(M_sp(8)+"\"{|Object}\","  );        
				// The five built-in types get kinds 0 through 4 on one line, matching the five
				// info rows added below.
				R_all.Add(M_sp(8)+"0, 1, 2, 3, 4, ");
				F_o.Add(M_sp(8)+"\"BOOL|EAN\","   );  
				F_o.Add(M_sp(8)+"\"BYTE\","		  );      
				F_o.Add(M_sp(8)+"\"INT|EGER\","   );  
				F_o.Add(M_sp(8)+"\"REAL\","		  );         
				F_o.Add(M_sp(8)+"\"STR|ING\","    );   
				/*Integer_ */ int T7i=((C_Compiler)F_Comp.Obj).F_All_classes.Count;
				/*Integer_ */ int T8i=0;
				// Class number i gets the result of M_renumber with its old index and 6+i, so its
				// row lands right after the six fixed rows; all classes are indexed before any
				// nested type.
				while ((T8i < T7i)) {
					//A6 Multiple assignment
					X_item=((C_Compiler)F_Comp.Obj).F_All_classes[T8i].Obj.Assign_hard(X_item);
					/*Target_ C_Type */ ((C_Type)X_item.Obj.write).F_Type_total_index = M_renumber(/*Target_ C_Type */ ((C_Type)X_item.Obj).F_Type_total_index,6+T8i);
					R_all.Add(M_sp(8)+"7, // "+/*Target_ C_Type */ ((C_Type)X_item.Obj).F_Names[0]);
					As_Whole_name=/*Target_ C_Type */ ((C_Type)X_item.Obj).M_Whole_name();
					F_o.Add(M_sp(8)+"\""+As_Whole_name);
					if (AL4_system.Is_none(/*Target_ C_Type */ ((C_Type)X_item.Obj).F_Base_)==false) {
						// A base class is referenced by its own total index, its position in
						// F_All_classes plus 6; for example a base at position 2 gives ",base:8".
						F_o[F_o.Count-1]=F_o[F_o.Count-1]+",base:"+AL4_system.Str(((C_Compiler)F_Comp.Obj).F_All_classes.IndexOf(/*Target_ C_Type */ ((C_Type)X_item.Obj).F_Base_)+6);
					}//:If none
					if (/*Target_ C_Type */ ((C_Type)X_item.Obj).F_Enums_.Count+/*Target_ C_Type */ ((C_Type)X_item.Obj).F_Structures_.Count>0) {
						// rec: is the total index the first nested type of this class will get: 6
						// plus the class count plus the nested types already indexed. With 3
						// classes and none indexed yet, a class with 2 enums gets rec:9,count:2
						// and its enums become 9 and 10.
						F_o[F_o.Count-1]=F_o[F_o.Count-1]+",rec:"+AL4_system.Str(6+((C_Compiler)F_Comp.Obj).F_All_classes.Count+I_references.Count);
						F_o[F_o.Count-1]=F_o[F_o.Count-1]+",count:"+AL4_system.Str(/*Target_ C_Type */ ((C_Type)X_item.Obj).F_Enums_.Count+/*Target_ C_Type */ ((C_Type)X_item.Obj).F_Structures_.Count);
						/*Integer_ */ int T9i=/*Target_ C_Type */ ((C_Type)X_item.Obj).F_Enums_.Count;
						/*Integer_ */ int T10i=0;
						while ((T10i < T9i)) {
							//A6 Multiple assignment
							Bb_Enum_item=/*Target_ C_Type */ ((C_Type)X_item.Obj).F_Enums_[T10i].Obj.Assign_hard(Bb_Enum_item);
							/*Target_ C_Type */ ((C_Type)Bb_Enum_item.Obj.write).F_Type_total_index = M_renumber(/*Target_ C_Type */ ((C_Type)Bb_Enum_item.Obj).F_Type_total_index,6+((C_Compiler)F_Comp.Obj).F_All_classes.Count+I_references.Count);
							S_using.Add(M_sp(14)+"5, //"+/*Target_ C_Type */ ((C_Type)Bb_Enum_item.Obj).F_Names[0]);
							// I_references grows by one row per nested type, and its Count drives
							// every later nested index. The enum row stores the offset of its
							// first item in N_obj_items and its item count.
							I_references.Add(M_sp(14)+"\""+/*Target_ C_Type */ ((C_Type)Bb_Enum_item.Obj).M_Whole_name()+",items:"+AL4_system.Str(N_obj_items.Count)+",count:"+AL4_system.Str(/*Target_ C_Type */ ((C_Type)Bb_Enum_item.Obj).F_Items.Count)+"\",");
							// Runs after the row above, so the recorded offset is taken before
							// this enum's items are appended.
							M_add_items_of_enum(N_obj_items,Bb_Enum_item);
							++T10i;
						}//:For each
						/*Integer_ */ int T11i=/*Target_ C_Type */ ((C_Type)X_item.Obj).F_Structures_.Count;
						/*Integer_ */ int T12i=0;
						while ((T12i < T11i)) {
							//A6 Multiple assignment
							Bc_Struct_item=/*Target_ C_Type */ ((C_Type)X_item.Obj).F_Structures_[T12i].Obj.Assign_hard(Bc_Struct_item);
							/*Target_ C_Type */ ((C_Type)Bc_Struct_item.Obj.write).F_Type_total_index = M_renumber(/*Target_ C_Type */ ((C_Type)Bc_Struct_item.Obj).F_Type_total_index,6+((C_Compiler)F_Comp.Obj).F_All_classes.Count+I_references.Count);
							// Structures get kind 7 like classes; the trailing comment shows the
							// outer class name and the structure name.
							S_using.Add(M_sp(14)+"7, //"+/*Target_ C_Type */ ((C_Type)X_item.Obj).F_Names[0]+"."+/*Target_ C_Type */ ((C_Type)Bc_Struct_item.Obj).F_Names[0]);
							// The trailing comment of a structure row shows the total index just
							// assigned to it.
							I_references.Add(M_sp(14)+"\""+/*Target_ C_Type */ ((C_Type)Bc_Struct_item.Obj).M_Whole_name()+"\",// / "+AL4_system.Str(/*Target_ C_Type */ ((C_Type)Bc_Struct_item.Obj).F_Type_total_index));
							++T12i;
						}//:For each
					}//:If structures
					// Closes the class's string literal and appends its total index as a trailing
					// comment in the generated code.
					F_o[F_o.Count-1]=F_o[F_o.Count-1]+"\", // "+AL4_system.Str(/*Target_ C_Type */ ((C_Type)X_item.Obj).F_Type_total_index);
					++T8i;
				}//:For each
				// Nested kind lines follow all class kinds, mirroring how the nested info rows
				// below follow the class rows.
				T7i=S_using.Count;
				T8i=0;
				while ((T8i < T7i)) {
					Bd_s = S_using[T8i];
					R_all.Add(Bd_s);
					++T8i;
				}//:For each
				T7i=I_references.Count;
				T8i=0;
				while ((T8i < T7i)) {
					Bd_s = I_references[T8i];
					F_o.Add(Bd_s);
					++T8i;
				}//:For each
				// -1 ends the kind list and an empty string ends the info list, so both generated
				// arrays close with a sentinel.
				R_all.Add(M_sp(8)+"-1 };");
				R_all.Add("");
				F_o.Add(M_sp(4)+"\"\"};");
				F_o.Add("");
				// The kind array is copied into F_o only after the info array closes, so the
				// generated code declares RTTI_type_info before RTTI_type_kinds.
				T7i=R_all.Count;
				T8i=0;
				while ((T8i < T7i)) {
					Bd_s = R_all[T8i];
					F_o.Add(Bd_s);
					++T8i;
				}//:Next each
				F_o.Add(M_sp(4)+"public static string[] RTTI_enum_items = {");
				T7i=N_obj_items.Count;
				T8i=0;
				while ((T8i < T7i)) {
					Be_s = N_obj_items[T8i];
					F_o.Add(Be_s);
					++T8i;
				}//:Next each
				// The last item line loses its trailing comma before the array closes; with no
				// enum items, the last line is the array's opening line.
				F_o[F_o.Count-1]=C_String_functions.M_Remove_trailing(F_o[F_o.Count-1],",");
				F_o.Add(M_sp(4)+"};");
				F_o.Add("");
				// Base virtual methods return neutral values (0, empty string, false, null or the
				// none object) and do nothing for array changes; per-class overrides come from
				// M_generate_RTTI_methods.
				F_o.Add(M_sp(4)+"public virtual int RTTI_object_field_count()");
				F_o.Add(M_sp(4)+"{");
				F_o.Add(M_sp(8)+"return 0;");
				F_o.Add(M_sp(4)+"}");
				F_o.Add(M_sp(4)+"public virtual string RTTI_object_field_name(int index)");
				F_o.Add(M_sp(4)+"{");
				F_o.Add(M_sp(8)+"return \"\";");
				F_o.Add(M_sp(4)+"}");
				F_o.Add(M_sp(4)+"public virtual int RTTI_object_info_field(int index, int What)");
				F_o.Add(M_sp(4)+"{");
				F_o.Add(M_sp(8)+"return  0;");
				F_o.Add(M_sp(4)+"}");
				F_o.Add(M_sp(4)+"public virtual bool RTTI_object_get_bool(int index, int Index_in_array)");
				F_o.Add(M_sp(4)+"{");
				F_o.Add(M_sp(8)+"return false;");
				F_o.Add(M_sp(4)+"}");
				F_o.Add(M_sp(4)+"public virtual byte RTTI_object_get_byte(int index, int Index_in_array)");
				F_o.Add(M_sp(4)+"{");
				F_o.Add(M_sp(8)+"return 0;");
				F_o.Add(M_sp(4)+"}");
				F_o.Add(M_sp(4)+"public virtual int RTTI_object_get_int(int index, int Index_in_array)");
				F_o.Add(M_sp(4)+"{");
				F_o.Add(M_sp(8)+"return 0;");
				F_o.Add(M_sp(4)+"}");
				F_o.Add(M_sp(4)+"public virtual double RTTI_object_get_real(int index, int Index_in_array)");
				F_o.Add(M_sp(4)+"{");
				F_o.Add(M_sp(8)+"return 0;");
				F_o.Add(M_sp(4)+"}");
				F_o.Add(M_sp(4)+"public virtual ArrayAny RTTI_object_get_array(int index)");
				F_o.Add(M_sp(4)+"{");
				F_o.Add(M_sp(8)+"return null;");
				F_o.Add(M_sp(4)+"}");
				F_o.Add(M_sp(4)+"public virtual bool RTTI_object_set_bool(int index, bool Value, int Index_in_array)");
				F_o.Add(M_sp(4)+"{");
				F_o.Add(M_sp(8)+"return false;");
				F_o.Add(M_sp(4)+"}");
				F_o.Add(M_sp(4)+"public virtual bool RTTI_object_set_byte(int index, int Value, int Index_in_array)");
				F_o.Add(M_sp(4)+"{");
				F_o.Add(M_sp(8)+"return false;");
				F_o.Add(M_sp(4)+"}");
				F_o.Add(M_sp(4)+"public virtual bool RTTI_object_set_int(int index, int Value, int Index_in_array)");
				F_o.Add(M_sp(4)+"{");
				F_o.Add(M_sp(8)+"return false;");
				F_o.Add(M_sp(4)+"}");
				F_o.Add(M_sp(4)+"public virtual bool RTTI_object_set_real(int index, double Value, int Index_in_array)");
				F_o.Add(M_sp(4)+"{");
				F_o.Add(M_sp(8)+"return false;");
				F_o.Add(M_sp(4)+"}");
				F_o.Add(M_sp(4)+"public virtual string RTTI_object_get_string(int index, int Index_in_array)");
				F_o.Add(M_sp(4)+"{");
				F_o.Add(M_sp(8)+"return \"\";");
				F_o.Add(M_sp(4)+"}");
				F_o.Add(M_sp(4)+"public virtual bool RTTI_object_set_string(int index, string Value, int Index_in_array)");
				F_o.Add(M_sp(4)+"{");
				F_o.Add(M_sp(8)+"return false;");
				F_o.Add(M_sp(4)+"}");
				F_o.Add(M_sp(4)+"public virtual Ref_obj RTTI_object_get_object(int index, int Index_in_array)");
				F_o.Add(M_sp(4)+"{");
				F_o.Add(M_sp(8)+"return NoneObj_AL4_object.hard_link;");
				F_o.Add(M_sp(4)+"}");
				F_o.Add(M_sp(4)+"public virtual bool RTTI_object_set_object(int index, Ref_obj Value, int Index_in_array)");
				F_o.Add(M_sp(4)+"{");
				F_o.Add(M_sp(8)+"return false;");
				F_o.Add(M_sp(4)+"}");
				F_o.Add(M_sp(4)+"public virtual void RTTI_object_field_array_insert(int index, int Insert_pos_in_array)");
				F_o.Add(M_sp(4)+"{");
				F_o.Add(M_sp(4)+"}");
				F_o.Add(M_sp(4)+"public virtual void RTTI_object_field_array_delete(int index, int Delete_pos_in_array, int Count_to_delete)");
				F_o.Add(M_sp(4)+"{");
				F_o.Add(M_sp(4)+"}");
				F_o.Add(M_sp(4)+"public virtual void RTTI_object_field_array_allocate(int index, int Count_to_allocate)");
				F_o.Add(M_sp(4)+"{");
				F_o.Add(M_sp(4)+"}");
			}//:Try
			catch (System.OutOfMemoryException E_Out_of_memory_e){AL4_system.Any_exception(E_Out_of_memory_e);if (AL4_system.Recursion_counter>1) {throw;}return ;}
			finally {
				//A6 Finalize
				I_references.Dispose();
				N_obj_items.Dispose();
				R_all.Dispose();
				S_using.Dispose();
				// Releases the references held by the loop variables, also when the out-of-memory
				// handler returns early.
				X_item.Ref_dec_hard();
				Bb_Enum_item.Ref_dec_hard();
				Bc_Struct_item.Ref_dec_hard();
			}//:Final
		}
		//*************************************************************************
		public virtual void M_generate_RTTI_methods(/*Readable_ */ Ref_obj X_Class) {
			// Method kinds 0 to 7 are passed as X_What; each kind selects the parameter list and
			// the default return in M_generate_1_RTTI_method.
			CNT_M_generate_RTTI_methods++;
			//A6 Code block
			M_generate_1_RTTI_method(X_Class,"int RTTI_object_field_count",0);
			M_generate_1_RTTI_method(X_Class,"string RTTI_object_field_name",1);
			M_generate_1_RTTI_method(X_Class,"int RTTI_object_info_field",2);
			M_generate_1_RTTI_method(X_Class,"string RTTI_object_get_string",3);
			M_generate_1_RTTI_method(X_Class,"bool RTTI_object_set_bool",4);
			M_generate_1_RTTI_method(X_Class,"bool RTTI_object_set_int",5);
			M_generate_1_RTTI_method(X_Class,"bool RTTI_object_set_real",6);
			M_generate_1_RTTI_method(X_Class,"bool RTTI_object_set_string",7);
		}
		//*************************************************************************
		public virtual void M_generate_1_RTTI_method(/*Readable_ */ Ref_obj X_Class, /*Constant_ */ string X_Method_name, /*Constant_ */ /*Integer_ */ int X_What) {
			CNT_M_generate_1_RTTI_method++;
			//A6 Locals
			/*Integer_ */ int I=0;
			//A6 References
			/*Target_ */ string n =""; 
			//A6 Code block
			try {
				// The signature is built on one line: kind 0 takes no parameters, and every other
				// kind starts with "int index". For example, kind 5 yields "public override bool
				// RTTI_object_set_int(int index, int Value, int Index_in_array)".
				F_o.Add(M_sp(4)+"public override "+X_Method_name+"(");
				if (X_What!=0) {
					F_o[F_o.Count-1]=F_o[F_o.Count-1]+"int index";
				}//:If
				switch (X_What) {
				case 4: {
					F_o[F_o.Count-1]=F_o[F_o.Count-1]+", bool Value, int Index_in_array";
				}
				break;
				case 5: {
					F_o[F_o.Count-1]=F_o[F_o.Count-1]+", int Value, int Index_in_array";
				}
				break;
				case 6: {
					F_o[F_o.Count-1]=F_o[F_o.Count-1]+", double Value, int Index_in_array";
				}
				break;
				case 7: {
					F_o[F_o.Count-1]=F_o[F_o.Count-1]+", string Value, int Index_in_array";
				}
				break;
				case 3:
				case 8:
				case 9: {
					F_o[F_o.Count-1]=F_o[F_o.Count-1]+", int Index_in_array";
				}
				break;
				case 0:
				case 1: {
				}
				break;
				case 2: {
					F_o[F_o.Count-1]=F_o[F_o.Count-1]+", int What";
				}
				break;
				}
				F_o[F_o.Count-1]=F_o[F_o.Count-1]+")";
				F_o.Add(M_sp(4)+"{");
				// Kind 0 gets a plain block instead of a switch, since it has no index parameter
				// to switch on.
				if (X_What!=0) {
					F_o.Add(M_sp(8)+"switch(index)");
				}
				F_o.Add(M_sp(8)+"{");
				// M_generate_RTTI_fields writes the case lines for the class between these braces.
				I=M_generate_RTTI_fields(X_Class,0,X_What);
				F_o.Add(M_sp(8)+"}");
				switch (X_What) {
				case 0: {
					// For kind 0, the value returned by a second call of M_generate_RTTI_fields is
					// written as the literal the generated method returns.
					n=AL4_system.Str(M_generate_RTTI_fields(X_Class,0,X_What));
					F_o.Add(M_sp(8)+"return "+n+";");
				}
				break;
				case 1:
				case 3: {
					F_o.Add(M_sp(8)+"return \"\";");
				}
				break;
				case 4:
				case 5:
				case 6:
				case 7:
				case 9: {
					// Indices not handled by a generated case reach these defaults, so the setter
					// kinds return false.
					F_o.Add(M_sp(8)+"return false;");
				}
				break;
				case 8: {
					F_o.Add(M_sp(8)+"return NoneObj_AL4_object;");
				}
				break;
				case 2: {
				}
				break;
				}
				// Kind 2 has an empty case in the switch above; its default return of 0 is added
				// here instead.
				if (X_What==2) {
					F_o.Add(M_sp(8)+"return 0;");
				}
				F_o.Add(M_sp(4)+"}");
				F_o.Add("");
			}//:Try
			catch (System.OutOfMemoryException E_Out_of_memory_e){AL4_system.Any_exception(E_Out_of_memory_e);if (AL4_system.Recursion_counter>1) {throw;}return ;}
			finally {
			}//:Final
		}
	}//:Class
}//:Namespace
