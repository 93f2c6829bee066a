/*
 * Generates C# source text by appending lines to the list F_o, or to a list the caller passes in,
 * indented with M_sp. Traps on fields become Trap_read_ and Trap_write_ methods: each calls the
 * user's trap function, then reads or stores the field. Structures become classes derived from
 * Structure_any, each with a constructor, fields and a Clone override. Fixed-array sizes are
 * computed on first use and cached in F_Size_value. Other helpers split F_o entries that hold CRLF
 * and comment out "//?" regions.
 */
using System;
using AL4;
//------------------------
namespace AL4_project {
public partial class C_Generator : AL4_object {
//---- Instance subroutines
public virtual void M_implementation_of_trap(Ref_obj X_F, bool X_Read) {
   if (++CNT_M_implementation_of_trap == 0){}
   try {
      if (X_Read) {
         // A read trap returns the field's type; for an array it takes an int Index.
         // Class references and structures are stored as Ref_obj, so the trap returns Ref_obj for them.
         F_o.Add("public "+((Array.IndexOf(new int[] {C_Type.E_kind_type.CLASS, C_Type.E_kind_type.STRUCTURE}, ((C_Type)(((C_Var)(X_F.Obj)).F_Type_.Obj)).F_Kind)>=0) ? "Ref_obj" : ((C_Type)(((C_Var)(X_F.Obj)).F_Type_.Obj)).F_Final_name)+" Trap_read_"+((C_Var)(X_F.Obj)).M_Final_name()+"(");
         if (((C_Var)(X_F.Obj)).F_Is_array) {
            F_o[F_o.Count-1] += "int Index";
         }
         F_o[F_o.Count-1] += ")";
      } else {
         F_o.Add("public void Trap_write_"+((C_Var)(X_F.Obj)).M_Final_name()+"(");
         if (((C_Var)(X_F.Obj)).F_Is_array) {
            F_o[F_o.Count-1] += "int Index, ";
         }
         // Class references and structures are passed as Ref_obj rather than by their own type name.
         if (((C_Type)(((C_Var)(X_F.Obj)).F_Type_.Obj)).F_Kind == C_Type.E_kind_type.CLASS || ((C_Type)(((C_Var)(X_F.Obj)).F_Type_.Obj)).F_Kind == C_Type.E_kind_type.STRUCTURE) {
            F_o[F_o.Count-1] += "Ref_obj Value)";
         } else {
            F_o[F_o.Count-1] += ((C_Type)(((C_Var)(X_F.Obj)).F_Type_.Obj)).F_Final_name+" Value)";
         }
      }
      F_o.Add("{");
//--- Read trap
      if (X_Read) {
         // The user's read trap runs before the value is fetched. It gets only Index for arrays
         // and no arguments for plain fields.
         F_o.Add(M_sp(4)+((C_Fun)(((C_Var)(X_F.Obj)).F_Trap_read_.Obj)).F_Final_name+"(");
         if (((C_Var)(X_F.Obj)).F_Is_array) {
            F_o[F_o.Count-1] += "Index";
         }
         F_o[F_o.Count-1] += ");";
         F_o.Add(M_sp(4)+"return THIS."+((C_Var)(X_F.Obj)).M_Final_name());
         // Arrays are read through typed getters. An INT array field X gives "return
         // THIS.X.get_int(Index);", while a plain field gives "return THIS.X;".
         if (((C_Var)(X_F.Obj)).F_Is_array) {
            switch (((C_Type)(((C_Var)(X_F.Obj)).F_Type_.Obj)).F_Kind) {
               case C_Type.E_kind_type.STR: F_o[F_o.Count-1] += ".get_str"; break;
               case C_Type.E_kind_type.BOOL: F_o[F_o.Count-1] += ".get_bool"; break;
               // Enumerations are stored as bytes, so they share get_byte with BYTE.
               case C_Type.E_kind_type.BYTE:
               case C_Type.E_kind_type.ENUM: F_o[F_o.Count-1] += ".get_byte"; break;
               case C_Type.E_kind_type.INT: F_o[F_o.Count-1] += ".get_int"; break;
               case C_Type.E_kind_type.CLASS:
               case C_Type.E_kind_type.STRUCTURE: F_o[F_o.Count-1] += ".get_obj"; break;
               case C_Type.E_kind_type.REAL: F_o[F_o.Count-1] += ".get_real"; break;
            }
            F_o[F_o.Count-1] += "(Index)";
         }
         F_o[F_o.Count-1] += ";";
//--- Write trap
      } else {
         // The write trap is called with Value before the field changes, so at that point THIS
         // still holds the old value.
         F_o.Add(M_sp(4)+((C_Fun)(((C_Var)(X_F.Obj)).F_Trap_write_.Obj)).F_Final_name+"(");
         if (((C_Var)(X_F.Obj)).F_Is_array) {
            F_o[F_o.Count-1] += "Index, ";
         }
         F_o[F_o.Count-1] += "Value";
         F_o[F_o.Count-1] += ");";
         int[] Object_kinds = new int[] {C_Type.E_kind_type.STRUCTURE, C_Type.E_kind_type.CLASS};
         // A single class or structure reference is stored with Object_assign_weak or
         // Object_assign_hard, chosen by M_Is_weak. Arrays of objects and all value kinds use a
         // plain assignment, indexed with [Index] for arrays.
         if ((Array.IndexOf(Object_kinds, ((C_Type)(((C_Var)(X_F.Obj)).F_Type_.Obj)).F_Kind)>=0) && !(((C_Var)(X_F.Obj)).F_Is_array)) {
            F_o.Add(M_sp(4)+"AL4_object.Object_assign_");
            if (((C_Var)(X_F.Obj)).M_Is_weak()) {
               F_o[F_o.Count-1] += "weak";
            } else {
               F_o[F_o.Count-1] += "hard";
            }
            F_o[F_o.Count-1] += "(ref THIS."+((C_Var)(X_F.Obj)).M_Final_name()+", Value.Obj);";
         } else {
            F_o.Add(M_sp(4)+"THIS."+((C_Var)(X_F.Obj)).M_Final_name());
            if (((C_Var)(X_F.Obj)).F_Is_array) {
               F_o[F_o.Count-1] += "[Index]";
            }
            F_o[F_o.Count-1] += " = Value";
            F_o[F_o.Count-1] += ";";
         }
      }
      F_o.Add("}");
      F_o.Add("");
   } catch (OutOfMemoryException ex) {
      AL4_system.Any_exception(ex);
      if (AL4_system.Recursion_counter > 1) {
         throw;
      }
   }
}
/// <summary>
/// Emits a call that removes the base class's test lines for the ancestor method that X_F
/// overrides. Nothing is written unless X_F has an ancestor and that ancestor belongs to the
/// immediate base (F_Base_) of X_F's class. The call passes the base's test_lines_ member and the
/// ancestor's F_Line_start and F_Line_end, after a comment line.
/// </summary>
public virtual void M_remove_overridden_method_lines_from_tests_of_base(Ref_obj X_F) {
   if (++CNT_M_remove_overridden_method_lines_from_tests_of_base == 0){}
Ref_obj X_Any_base = C_Fun.NoneObj_C_Fun.hard_link;
string Base_name = "";
string Cname = "";
string Fname = "";
   try {
      X_Any_base = ((C_Fun)(X_F.Obj)).F_Ancestor_.Obj.Assign_hard(X_Any_base);
      if (AL4_system.Is_none(X_Any_base) || ((C_Fun)(X_Any_base.Obj)).M_Class() != ((C_Type)(((C_Fun)(X_F.Obj)).M_Class().Obj)).F_Base_) {
         return;
      }
      Base_name = ((C_Fun)(X_Any_base.Obj)).M_Whole_name();
      F_o.Add(M_sp(4)+"//--- remove ancestor method "+Base_name);
      Cname = ((C_Type)(((C_Type)(((C_Fun)(X_F.Obj)).M_Class().Obj)).F_Base_.Obj)).M_Whole_name();
      F_o[F_o.Count-1] += " from test data of class "+Cname;
      Fname = ((C_Fun)(X_F.Obj)).M_Whole_name();
      F_o[F_o.Count-1] += " (method "+Fname+")";
      F_o.Add(M_sp(4)+"AL4_system.Remove_test_data("+((C_Type)(((C_Type)(((C_Fun)(X_F.Obj)).M_Class().Obj)).F_Base_.Obj)).F_Final_name);
      F_o[F_o.Count-1] += ".test_lines_"+((C_Type)(((C_Type)(((C_Fun)(X_F.Obj)).M_Class().Obj)).F_Base_.Obj)).F_Final_name;
      F_o[F_o.Count-1] += ", "+AL4_system.Str(((C_Fun)(X_Any_base.Obj)).F_Line_start)+", "+AL4_system.Str(((C_Fun)(X_Any_base.Obj)).F_Line_end)+");";
   } catch (OutOfMemoryException ex) {
      AL4_system.Any_exception(ex);
      if (AL4_system.Recursion_counter > 1) {
         throw;
      }
   } finally {
      // Ref_dec_hard runs on every exit, including the early return at the top.
      X_Any_base.Ref_dec_hard();
   }
}
/// <summary>
/// Maps a type kind to the suffix used in array class names such as FixAInt or DynAObjHard. BYTE
/// and ENUM both give "Byte", CLASS and STRUCTURE both give "Obj", and any other kind gives "".
/// </summary>
public static string M_array_type(Ref_obj X_Type) {
   if (++CNT_M_array_type == 0){}
string Result = "";
string Cls = "";
      switch (((C_Type)(X_Type.Obj)).F_Kind) {
         case C_Type.E_kind_type.BOOL: Cls = "Bool"; break;
         case C_Type.E_kind_type.BYTE:
         case C_Type.E_kind_type.ENUM: Cls = "Byte"; break;
         case C_Type.E_kind_type.INT: Cls = "Int"; break;
         case C_Type.E_kind_type.STR: Cls = "Str"; break;
         case C_Type.E_kind_type.REAL: Cls = "Real"; break;
         case C_Type.E_kind_type.CLASS:
         case C_Type.E_kind_type.STRUCTURE: Cls = "Obj"; break;
      }
      Result = Cls;
   return Result;
}
/// <summary>
/// The result goes after the element suffix, as in FixAInt_clamp.
/// </summary>
public static string M_clamp_array(Ref_obj X_Field) {
   if (++CNT_M_clamp_array == 0){}
string Result = "";
   if (!((C_Var)(X_Field.Obj)).F_Modifier[C_Var.E_var_mod.CLAMP]) {
      return Result;
   }
   Result = "_clamp";
   return Result;
}
/// <summary>
/// Text starting with "{" names an enumeration type, and the size is its item count. Other text is
/// read as leading digits: "16" gives 16, while "0" or "abc" give 0 and report an error through
/// M_Error.
/// </summary>
public virtual int M_calculate_size_value(string X_S) {
   if (++CNT_M_calculate_size_value == 0){}
int Result = 0;
Ref_obj X_Type = C_Type.NoneObj_C_Type.hard_link;
   try {
      if (AL4_system.Single_symbol(X_S,0).Equals("{")) {
         X_Type = ((C_Type)(((C_Compiler)(F_Comp.Obj)).F_Current_class.Obj)).M_Find_type(X_S).Obj.Assign_hard(X_Type);
         if (AL4_system.Is_none(X_Type)) {
            ((C_Compiler)(F_Comp.Obj)).M_Error("Enumeration type was not found: "+X_S);
         }
         if (((C_Type)(X_Type.Obj)).F_Kind != C_Type.E_kind_type.ENUM) {
            ((C_Compiler)(F_Comp.Obj)).M_Error("Type is not a enumeration: "+X_S);
         }
         Result = ((C_Type)(X_Type.Obj)).F_Items.Count;
         return Result;
      }
      Result = M_int_from_str(X_S);
      if (!(Result > 0)) {
         ((C_Compiler)(F_Comp.Obj)).M_Error("Array size value must be greater then 0");
      }
      return Result;
   } finally {
      X_Type.Ref_dec_hard();
   }
}
/// <summary>
/// Stops at the first non-digit. "12ab" gives 1, then 12, and returns at 'a'; "", "-5" or " 7" give
/// 0.
/// </summary>
public static int M_int_from_str(string X_S) {
   if (++CNT_M_int_from_str == 0){}
int Result = 0;
int I = 0;
   for (I = 0; I <= X_S.Length-1; I++) {
      if ("0123456789".Contains(AL4_system.Single_symbol(X_S,I))) {
         Result = Result*10+C_String_functions.M_Ord(AL4_system.Single_symbol(X_S,I))-C_String_functions.M_Ord("0");
      } else {
         return Result;
      }
   }
   return Result;
}
public virtual void M_split_o_by_NL() {
   if (++CNT_M_split_o_by_NL == 0){}
int I = 0;
string S = "";
DynAStr Tokens = new DynAStr();
string S2 = "";
   try {
      // Walking backwards keeps the indexes of unvisited lines valid as one entry becomes several.
      // If entry 5 is "a\r\nb", "a" goes in at 5 and "b" at 6, which shifts only lines already
      // processed.
      for (I = F_o.Count-1; I >= 0; I += -1) {
         S = F_o[I];
         if (!(S.Contains("\r\n"))) {
            continue;
         }
         Tokens.Clear();
         C_String_functions.M_Split(Tokens,S,"\r\n");
         F_o.Delete(I);
         for (int tv27 = Tokens.Count, tv28 = 0; tv28 < tv27; tv28++) {
            S2 = Tokens[tv28];
            F_o.Insert(I+tv28,S2);
         }
      }
   } catch (OutOfMemoryException ex) {
      AL4_system.Any_exception(ex);
      if (AL4_system.Recursion_counter > 1) {
         throw;
      }
   } finally {
      Tokens.Dispose();
   }
}
/// <summary>
/// Prefixes "//--&gt;" to lines between a "//?" marker and its "//." line. Extract is a stack of
/// dots. A marker pushes one when its class is not compiled or M_Overridden returns false, and each
/// "//." pops one while the stack is not empty. Marker lines and "//." lines are never prefixed.
/// </summary>
public virtual void M_comment_unnecessary_parts(DynAStr X_Lines) {
   if (++CNT_M_comment_unnecessary_parts == 0){}
string Extract = "";
string S = "";
DynAStr Tokens = new DynAStr();
string S2 = "";
string M = "";
string Method_path = "";
   try {
      Extract = "";
      for (int tv10 = X_Lines.Count, tv11 = 0; tv11 < tv10; tv11++) {
         S = X_Lines[tv11];
         if (C_String_functions.M_Starting(S,"//?")) {
//---           //? C_Class_part.M_take_methods, 133, 429;
            Tokens.Clear();
            // In the example above, Tokens[0] is the class name and Tokens[1] holds the text after
            // the dot.
            C_String_functions.M_Split(Tokens,AL4_system.Substring(S,3,S.Length-1),".");
            S2 = C_String_functions.M_Trim(Tokens[0]);
            if (!(M_class_present(S2))) {
               Extract = Extract+".";
               continue;
            }
            // A present class with no method part pushes nothing, so the lines after it stay
            // active.
            if (Tokens.Count <= 1) {
//---               //? some_class, some_line, line;
               continue;
            }
            M = C_String_functions.M_Trim(Tokens[1]);
            // Method_path is the class name. After both deletions, Tokens holds any further
            // dot-separated parts for M_Overridden.
            Method_path = C_String_functions.M_Trim(Tokens[0]);
            Tokens.Delete(1);
            Tokens.Delete(0);
            if (!(((C_Compiler)(F_Comp.Obj)).M_Overridden(M,Method_path,Tokens))) {
               Extract = Extract+".";
            }
         } else if (!(Extract.Equals(""))) {
            if (C_String_functions.M_Starting(S,"//.") && C_String_functions.M_Trim(S).Equals("//.")) {
//---               //.
               Extract = AL4_system.Substring(Extract,0,Extract.Length-1-1);
               continue;
            }
            X_Lines[tv11] = "//-->"+S;
         }
      }
   } finally {
      Tokens.Dispose();
   }
}
/// <summary>
/// Compares X_Name only with F_Names[0] of each class in F_All_classes, stopping at the first
/// match.
/// </summary>
public virtual bool M_class_present(string X_Name) {
   if (++CNT_M_class_present == 0){}
bool Result = false;
Ref_obj X_Class = C_Type.NoneObj_C_Type.hard_link;
   try {
      for (int tv18 = ((C_Compiler)(F_Comp.Obj)).F_All_classes.Count, tv19 = 0; tv19 < tv18; tv19++) {
         X_Class = ((C_Compiler)(F_Comp.Obj)).F_All_classes[tv19].Obj.Assign_hard(X_Class);
         if (X_Name.Equals(((C_Type)(X_Class.Obj)).F_Names[0])) {
            Result = true;
            return Result;
         }
      }
      return Result;
   } finally {
      X_Class.Ref_dec_hard();
   }
}
/// <summary>
/// Emits a class for structure X_Obj, derived from Structure_any. M_init_object_arrays writes the
/// constructor body before the field loop runs, so fixed-array sizes are already cached for the
/// declarations. Clone creates a fresh instance with its own hard_link and weak_link. It then
/// copies each field: arrays through Clone_array, or Clone_struct_array for structure elements;
/// value kinds by assignment; class references by weak or hard assignment; nested structures
/// through their own Clone.
/// </summary>
public virtual void M_generate_structure_decl(Ref_obj X_Obj) {
   if (++CNT_M_generate_structure_decl == 0){}
Ref_obj Field = C_Var.NoneObj_C_Var.hard_link;
   try {
      F_o.Add(M_sp(4)+"public class "+((C_Type)(X_Obj.Obj)).F_Final_name+" : Structure_any");
      F_o.Add(M_sp(4)+"{");
      F_o.Add(M_sp(8)+"public "+((C_Type)(X_Obj.Obj)).F_Final_name+"() {");
      M_init_object_arrays(F_o,X_Obj,M_sp(12));
      F_o.Add(M_sp(8)+"}");
      for (int tv35 = ((C_Type)(X_Obj.Obj)).F_Field.Count, tv36 = 0; tv36 < tv35; tv36++) {
         Field = ((C_Type)(X_Obj.Obj)).F_Field[tv36].Obj.Assign_hard(Field);
         F_o.Add(M_sp(8)+"public ");
         if (((C_Var)(Field.Obj)).F_Is_fixed) {
            // A zero size means it has not been computed yet. The result is stored through
            // Field.Obj.write so that later passes reuse it.
            if (((C_Var)(Field.Obj)).F_Size_value == 0) {
               ((C_Var)(Field.Obj.write)).F_Size_value = M_calculate_size_value(((C_Var)(Field.Obj)).F_Size_n);
            }
            F_o[F_o.Count-1] += "FixA"+M_array_type(((C_Var)(Field.Obj)).F_Type_)+M_clamp_array(Field)+" "+((C_Var)(Field.Obj)).M_Final_name()+"; // size array: "+AL4_system.Str(((C_Var)(Field.Obj)).F_Size_value);
         } else {
            F_o[F_o.Count-1] += M_var_type_gen(Field)+" "+((C_Var)(Field.Obj)).M_Final_name()+";";
         }
      }
      F_o.Add(M_sp(8)+"public override Ref_obj Clone() {");
      F_o.Add(M_sp(12)+((C_Type)(X_Obj.Obj)).F_Final_name+" result = new "+((C_Type)(X_Obj.Obj)).F_Final_name+"();");
      F_o.Add(M_sp(12)+"result.hard_link = new Ref_obj(result, 0);");
      F_o.Add(M_sp(12)+"result.weak_link = new Ref_obj(result, 1);");
      F_o.Add(M_sp(12)+"result.Write = result;");
      F_o.Add(M_sp(12)+"//------------------- fields:");
      for (int tv42 = ((C_Type)(X_Obj.Obj)).F_Field.Count, tv43 = 0; tv43 < tv42; tv43++) {
         Field = ((C_Type)(X_Obj.Obj)).F_Field[tv43].Obj.Assign_hard(Field);
         if (((C_Var)(Field.Obj)).F_Is_array) {
            // The cast type name is built from "A", the M_F_if and M_W_if markers for fixed and
            // weak arrays, and "_clamp" when needed.
            F_o.Add(M_sp(12)+"result."+((C_Var)(Field.Obj)).M_Final_name()+" = ("+M_type_gen(((C_Var)(Field.Obj)).F_Type_,"A"+M_F_if(((C_Var)(Field.Obj)).F_Is_fixed)+M_W_if(((C_Var)(Field.Obj)).M_Is_weak())));
            if (((C_Var)(Field.Obj)).F_Modifier[C_Var.E_var_mod.CLAMP]) {
               F_o[F_o.Count-1] += "_clamp";
            }
            F_o[F_o.Count-1] += ")"+((C_Var)(Field.Obj)).M_Final_name();
            if (((C_Type)(((C_Var)(Field.Obj)).F_Type_.Obj)).F_Kind == C_Type.E_kind_type.STRUCTURE) {
               F_o[F_o.Count-1] += ".Clone_struct_array();";
            } else {
               F_o[F_o.Count-1] += ".Clone_array();";
            }
         } else {
            switch (((C_Type)(((C_Var)(Field.Obj)).F_Type_.Obj)).F_Kind) {
               case C_Type.E_kind_type.BOOL:
               case C_Type.E_kind_type.INT:
               case C_Type.E_kind_type.REAL:
               case C_Type.E_kind_type.STR:
               case C_Type.E_kind_type.BYTE:
               case C_Type.E_kind_type.ENUM: F_o.Add(M_sp(12)+"result."+((C_Var)(Field.Obj)).M_Final_name()+" = "+((C_Var)(Field.Obj)).M_Final_name()+";"); break;
               // A class reference in the copy starts as the type's NONE_obj_instance. It is then
               // assigned from the source field, weakly or hard to match the field.
               case C_Type.E_kind_type.CLASS: F_o.Add(M_sp(12)+"result."+((C_Var)(Field.Obj)).M_Final_name()+" = (("+((C_Type)(((C_Var)(Field.Obj)).F_Type_.Obj)).F_Final_name+")"+((C_Var)(Field.Obj)).M_Final_name()+".Obj).NONE_obj_instance();");
                  if (((C_Var)(Field.Obj)).M_Is_weak()) {
                     F_o.Add(M_sp(12)+"Object_assign_weak(");
                  } else {
                     F_o.Add(M_sp(12)+"Object_assign_hard(");
                  }
                  F_o[F_o.Count-1] += "ref result."+((C_Var)(Field.Obj)).M_Final_name()+", "+((C_Var)(Field.Obj)).M_Final_name()+".Obj);"; break;
               case C_Type.E_kind_type.STRUCTURE: F_o.Add(M_sp(12)+"result."+((C_Var)(Field.Obj)).M_Final_name()+" = ((Structure_any)"+((C_Var)(Field.Obj)).M_Final_name()+".Obj).Clone();"); break;
            }
         }
      }
      F_o.Add(M_sp(12)+"return result.hard_link;");
      F_o.Add(M_sp(8)+"}");
      M_generate_ref(X_Obj);
      M_generate_NONE(X_Obj);
      F_o.Add(M_sp(4)+"}");
      F_o.Add("");
   } catch (OutOfMemoryException ex) {
      AL4_system.Any_exception(ex);
      if (AL4_system.Recursion_counter > 1) {
         throw;
      }
   } finally {
      Field.Ref_dec_hard();
   }
}
/// <summary>
/// Appends initializers, prefixed with X_Prefix, for fixed arrays, dynamic arrays and plain string
/// fields of X_Obj. Other fields get no line.
/// </summary>
public virtual void M_init_object_arrays(DynAStr X_Out, Ref_obj X_Obj, string X_Prefix) {
   if (++CNT_M_init_object_arrays == 0){}
Ref_obj Field = C_Var.NoneObj_C_Var.hard_link;
string T = "";
   try {
      for (int tv12 = ((C_Type)(X_Obj.Obj)).F_Field.Count, tv13 = 0; tv13 < tv12; tv13++) {
         Field = ((C_Type)(X_Obj.Obj)).F_Field[tv13].Obj.Assign_hard(Field);
         if (((C_Var)(Field.Obj)).F_Is_fixed) {
            if (((C_Var)(Field.Obj)).F_Size_value == 0) {
               ((C_Var)(Field.Obj.write)).F_Size_value = M_calculate_size_value(((C_Var)(Field.Obj)).F_Size_n);
            }
            T = M_array_type(((C_Var)(Field.Obj)).F_Type_);
            // A fixed array of 10 ints gives "X = new FixAInt(10);". For object arrays, the
            // element type's NONE value comes before the size.
            X_Out.Add(X_Prefix+((C_Var)(Field.Obj)).M_Final_name()+" = new FixA"+T+M_clamp_array(Field)+"("+(T.Equals("Obj") ? M_gen_none_val(((C_Var)(Field.Obj)).F_Type_)+", " : "")+AL4_system.Str(((C_Var)(Field.Obj)).F_Size_value)+");");
         } else if (((C_Var)(Field.Obj)).F_Is_array) {
            T = M_array_type(((C_Var)(Field.Obj)).F_Type_);
            int[] Object_kinds = new int[] {C_Type.E_kind_type.CLASS, C_Type.E_kind_type.STRUCTURE};
            int[] Object_kinds_2 = new int[] {C_Type.E_kind_type.CLASS, C_Type.E_kind_type.STRUCTURE};
            // Object_kinds and Object_kinds_2 hold the same kinds. So class or structure elements
            // give DynAObjWeak for weak fields and DynAObjHard otherwise, while value kinds get a
            // plain DynA<suffix>().
            if (Array.IndexOf(Object_kinds, ((C_Type)(((C_Var)(Field.Obj)).F_Type_.Obj)).F_Kind)>=0 && ((C_Var)(Field.Obj)).M_Is_weak()) {
               T = T+"Weak";
            } else if (Array.IndexOf(Object_kinds_2, ((C_Type)(((C_Var)(Field.Obj)).F_Type_.Obj)).F_Kind)>=0) {
               T = T+"Hard";
            } else {
               X_Out.Add(X_Prefix+((C_Var)(Field.Obj)).M_Final_name()+" = new DynA"+T+"();");
               continue;
            }
            X_Out.Add(X_Prefix+((C_Var)(Field.Obj)).M_Final_name()+" = new DynA"+T+"(");
            // Structure element types are qualified by their enclosing class, F_In_class_, in the
            // NoneObj_ argument.
            if (((C_Type)(((C_Var)(Field.Obj)).F_Type_.Obj)).F_Kind == C_Type.E_kind_type.STRUCTURE) {
               X_Out[X_Out.Count-1] += ((C_Type)(((C_Type)(((C_Var)(Field.Obj)).F_Type_.Obj)).F_In_class_.Obj)).F_Final_name+".";
            }
            X_Out[X_Out.Count-1] += ((C_Type)(((C_Var)(Field.Obj)).F_Type_.Obj)).F_Final_name+".NoneObj_"+((C_Type)(((C_Var)(Field.Obj)).F_Type_.Obj)).F_Final_name+".hard_link";
            X_Out[X_Out.Count-1] += ");";
         } else if (((C_Type)(((C_Var)(Field.Obj)).F_Type_.Obj)).F_Kind == C_Type.E_kind_type.STR) {
            X_Out.Add(X_Prefix+((C_Var)(Field.Obj)).M_Final_name()+" = "+"\""+"\""+";");
         }
      }
   } catch (OutOfMemoryException ex) {
      AL4_system.Any_exception(ex);
      if (AL4_system.Recursion_counter > 1) {
         throw;
      }
   } finally {
      Field.Ref_dec_hard();
   }
}
/// <summary>
/// Indentation prefix for emitted lines, taken from C_Text_parser.M_Sp.
/// </summary>
public static string M_sp(int X_Count) {
   if (++CNT_M_sp == 0){}
string Result = "";
   Result = C_Text_parser.M_Sp(X_Count);
   return Result;
}
} // End of C_Generator
}
