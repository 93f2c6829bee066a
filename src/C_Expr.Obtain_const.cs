/*
 * Parses literal operands for expressions: numeric constants in decimal, real, hex, binary and
 * octal form, quoted enumeration items, and static function calls on a type. Each method reads
 * from the parser passed as X_Parse, moving or rewinding its F_Pos, and reaches the compiler
 * through M_comp for the current class, current function and built-in types. Reference-counted
 * locals are taken with Assign_hard and released in finally blocks. Results have their extra hard
 * count dropped right after assignment. Lookup problems are reported through the parser's M_Err.
 */
using System;
using AL4;
namespace AL4_project
{
	public partial class C_Expr : AL4_object
	{
		/// <summary>
		/// Builds a CONST expression whose C_Var starts as INT with the value from M_Integer, then
		/// peeks one character to decide whether to rewind and reparse as a real or read a radix
		/// number. For '3.14', 3 is read, the dot is followed by a digit, the position goes back to
		/// the start and M_Real_number reads 3.14. For '0x1F', 0 is read, 'x' is skipped and
		/// M_Radix_number(16) yields 31. For '12x', 12 is returned with 'x' left unread.
		/// </summary>
		public static Ref_obj M_obtain_num_const(Ref_obj X_Parse)
		{
			if ((CNT_M_obtain_num_const = CNT_M_obtain_num_const + 1) == 0)
			{
			}
			Ref_obj Result = NoneObj_C_Expr.hard_link;
			int Old_pos = 0;
			int Old_pos_2 = 0;
			try{
			Old_pos = ((C_Parser)X_Parse.Obj).F_Pos;
			(Result = New().Obj.Assign_hard(Result)).Ref_dec_hard();
			((C_Expr)Result.Obj.write).F_Operation = C_Expr.E_operation.CONST;
			((C_Expr)Result.Obj.write).F_At_line = ((C_Parser)X_Parse.Obj).F_Line;
			((C_Expr)Result.Obj.write).F_At_pos = Old_pos;
			((C_Expr)Result.Obj.write).F_Var_arg = C_Var.New().Obj.Assign_hard(((C_Expr)Result.Obj.write).F_Var_arg);
			((C_Expr)Result.Obj).F_Var_arg.Ref_dec_hard();
			((C_Var)((C_Expr)Result.Obj.write).F_Var_arg.Obj.write).F_Is_const = true;
			((C_Var)((C_Expr)Result.Obj.write).F_Var_arg.Obj.write).F_Line = ((C_Parser)X_Parse.Obj).F_Line;
			((C_Var)((C_Expr)Result.Obj.write).F_Var_arg.Obj.write).F_Type_ = ((C_Compiler)M_comp(X_Parse).Obj).F_TYPE_INT.Obj.Assign_weak(((C_Var)((C_Expr)Result.Obj.write).F_Var_arg.Obj.write).F_Type_);
			((C_Var)((C_Expr)Result.Obj.write).F_Var_arg.Obj.write).F_Int_c = ((C_Parser)X_Parse.Obj).M_Integer();
			((C_Var)((C_Expr)Result.Obj).F_Var_arg.Obj).M__Construct();
			int swt = -1;
			string swt_label = ((C_Parser)X_Parse.Obj).M_Next_char();
			// Appending '\0' gives a first character even when M_Next_char returns an empty
			// string, which matches no case and leaves swt at -1, so the integer stands as parsed.
			switch((swt_label+'\0')[0]){
				case '.': if(swt_label == ".") swt = 0; break;
				case 'e': if(swt_label == "e") swt = 1; break;
				case 'E': if(swt_label == "E") swt = 1; break;
				case 'x': if(swt_label == "x") swt = 2; break;
				case 'X': if(swt_label == "X") swt = 2; break;
				case 'b': if(swt_label == "b") swt = 3; break;
				case 'B': if(swt_label == "B") swt = 3; break;
				case 'o': if(swt_label == "o") swt = 4; break;
				case 'O': if(swt_label == "O") swt = 4; break;
			}
			if(swt == 0)//"."
			{
				Old_pos_2 = ((C_Parser)X_Parse.Obj).F_Pos;
				((C_Parser)X_Parse.Obj).M_Skip_char();
				// A dot not followed by a digit is not part of the number, as in '3.foo': the
				// position is put back on the dot for the caller and the integer 3 is returned.
				if(!("0123456789".Contains(((C_Parser)X_Parse.Obj).M_Next_char())))
				{
					((C_Parser)X_Parse.Obj.write).F_Pos = Old_pos_2;
					return Result;
				}
				((C_Parser)X_Parse.Obj.write).F_Pos = Old_pos;
				((C_Var)((C_Expr)Result.Obj.write).F_Var_arg.Obj.write).F_Type_ = ((C_Compiler)M_comp(X_Parse).Obj).F_TYPE_REAL.Obj.Assign_weak(((C_Var)((C_Expr)Result.Obj.write).F_Var_arg.Obj.write).F_Type_);
				((C_Var)((C_Expr)Result.Obj.write).F_Var_arg.Obj.write).F_Real_c = ((C_Parser)X_Parse.Obj).M_Real_number();
			}
			else if(swt == 1)//"e" || "E"
			{
				((C_Parser)X_Parse.Obj.write).F_Pos = Old_pos;
				((C_Var)((C_Expr)Result.Obj.write).F_Var_arg.Obj.write).F_Type_ = ((C_Compiler)M_comp(X_Parse).Obj).F_TYPE_REAL.Obj.Assign_weak(((C_Var)((C_Expr)Result.Obj.write).F_Var_arg.Obj.write).F_Type_);
				((C_Var)((C_Expr)Result.Obj.write).F_Var_arg.Obj.write).F_Real_c = ((C_Parser)X_Parse.Obj).M_Real_number();
			}
			else if(swt == 2)//"x" || "X"
			{
				// A radix letter is only taken as a prefix after a leading integer of 0, as in
				// '0x'. Otherwise the letter is left unread for the caller.
				if(((C_Var)((C_Expr)Result.Obj).F_Var_arg.Obj).F_Int_c != 0)
				{
					return Result;
				}
				((C_Parser)X_Parse.Obj).M_Skip_char();
				((C_Var)((C_Expr)Result.Obj.write).F_Var_arg.Obj.write).F_Int_c = ((C_Parser)X_Parse.Obj).M_Radix_number(16);
			}
			else if(swt == 3)//"b" || "B"
			{
				if(((C_Var)((C_Expr)Result.Obj).F_Var_arg.Obj).F_Int_c != 0)
				{
					return Result;
				}
				((C_Parser)X_Parse.Obj).M_Skip_char();
				((C_Var)((C_Expr)Result.Obj.write).F_Var_arg.Obj.write).F_Int_c = ((C_Parser)X_Parse.Obj).M_Radix_number(2);
			}
			else if(swt == 4)//"o" || "O"
			{
				if(((C_Var)((C_Expr)Result.Obj).F_Var_arg.Obj).F_Int_c != 0)
				{
					return Result;
				}
				((C_Parser)X_Parse.Obj).M_Skip_char();
				((C_Var)((C_Expr)Result.Obj.write).F_Var_arg.Obj.write).F_Int_c = ((C_Parser)X_Parse.Obj).M_Radix_number(8);
			}
			return Result;
			}finally{}
		}
		/// <summary>
		/// Reads an item between single quotes, allowing '-' in the identifier, and keeps the
		/// quotes in Name for the search. With X_From given, only that type is searched. Otherwise
		/// the current class's own enums are searched first, then its imports, and its test imports
		/// only while compiling a test function.
		/// </summary>
		public static Ref_obj M_obtain_enum_item(Ref_obj X_Parse, Ref_obj X_From)
		{
			if ((CNT_M_obtain_enum_item = CNT_M_obtain_enum_item + 1) == 0)
			{
			}
			Ref_obj Result = NoneObj_C_Expr.hard_link;
			string Name = "";
			string All_names = "";
			int I = 0;
			Ref_obj Classes = C_Type.NoneObj_C_Type.hard_link;
			Ref_obj T = C_Type.NoneObj_C_Type.hard_link;
			string Classes_defining_const = "";
			int AL4_temp = 0;
			Ref_obj Imp = C_Type.NoneObj_C_Type.hard_link;
			try{
			((C_Parser)X_Parse.Obj).M_Wait("\'");
			Name = "\'" + ((C_Parser)X_Parse.Obj).M_Ident_ex("-") + "\'";
			((C_Parser)X_Parse.Obj).M_Wait("\'");
			int AL4_temp_2;
			int AL4_temp_3;
			int AL4_temp_4;
			int AL4_temp_6;
			int AL4_temp_7;
			int AL4_temp_8;
			if(!AL4_system.Is_none(X_From))
			{
				if(!(((C_Type)X_From.Obj).F_Kind == C_Type.E_kind_type.ENUM))
				{
					((C_Parser)X_Parse.Obj).M_Err("Type " + ((C_Type)X_From.Obj).F_Names[((C_Type)X_From.Obj).F_Names.Count - 1] + " is not a enumeration");
				}
				(Result = M_search_enum_item(Name, X_From).Obj.Assign_hard(Result)).Ref_dec_hard();
				if(AL4_system.Is_none(Result))
				{
					// Lists the valid names for the error message: items A, B, C give "A, B, C",
					// starting from the first item and prefixing each further one with a comma.
					All_names = ((C_Var)((C_Type)X_From.Obj).F_Items[0].Obj).F_Names[0];
					AL4_temp_2 = 1;
					AL4_temp_3 = ((C_Type)X_From.Obj).F_Items.Count - 1;
					I = AL4_temp_2;
					for(; I <= AL4_temp_3;I++)
					{
						All_names = All_names + ", " + ((C_Var)((C_Type)X_From.Obj).F_Items[I].Obj).F_Names[0];
					}
					((C_Parser)X_Parse.Obj).M_Err("Enumeration " + ((C_Type)X_From.Obj).F_Names[((C_Type)X_From.Obj).F_Names.Count - 1] + " does not contain item " + Name + " (should be one of: " + All_names + ")");
				}
				else
				{
					((C_Type)((C_Compiler)((C_Parser)X_Parse.Obj).M_Compiler().Obj).F_Current_class.Obj).M_Use_imported(((C_Type)X_From.Obj).F_Base_);
				}
				return Result;
			}
			Classes = ((C_Compiler)M_comp(X_Parse).Obj).F_Current_class.Obj.Assign_hard(Classes);
			AL4_temp_4 = ((C_Type)Classes.Obj).F_Enums_.Count;
			AL4_temp = 0;
			for(; AL4_temp < AL4_temp_4;AL4_temp++)
			{
				T = ((C_Type)Classes.Obj).F_Enums_[AL4_temp].Obj.Assign_hard(T);
				(Result = M_search_enum_item(Name, T).Obj.Assign_hard(Result)).Ref_dec_hard();
				if(!AL4_system.Is_none(Result))
				{
					// F_Enum_items_need_q marks items whose bare name needs qualification. A
					// non-empty list from M_list_classes_defining_const then raises the ambiguity
					// error. An empty list lets the item through.
					if(((C_Type)Classes.Obj).F_Enum_items_need_q.Contains(((C_Expr)Result.Obj).F_Var_arg))
					{
						Classes_defining_const = M_list_classes_defining_const(Name, X_Parse);
					}
					if(!Classes_defining_const.Equals(""))
					{
						((C_Parser)X_Parse.Obj).M_Err("Constant " + Name + " is defined in several imported classes, so it must be qualified (" + Classes_defining_const + ")");
					}
					return Result;
				}
			}
			AL4_temp_6 = 0;
			// One index runs over F_Import_ followed by F_Test_import_. With 2 imports and 1 test
			// import it takes the values 0 to 2, and index 2 maps to test import 0.
			AL4_temp_7 = ((C_Type)Classes.Obj).F_Import_.Count + ((C_Type)Classes.Obj).F_Test_import_.Count - 1;
			AL4_temp = AL4_temp_6;
			for(; AL4_temp <= AL4_temp_7;AL4_temp++)
			{
				if(AL4_temp < ((C_Type)Classes.Obj).F_Import_.Count)
				{
					Imp = ((C_Type)Classes.Obj).F_Import_[AL4_temp].Obj.Assign_hard(Imp);
				}
				else
				{
					// Test imports come after all regular imports, so leaving the loop here skips
					// every one of them outside test functions.
					if(!((C_Fun)((C_Compiler)M_comp(X_Parse).Obj).F_Current_fun.Obj).F_Is_test)
					{
						break;
					}
					Imp = ((C_Type)Classes.Obj).F_Test_import_[AL4_temp - ((C_Type)Classes.Obj).F_Import_.Count].Obj.Assign_hard(Imp);
				}
				AL4_temp_8 = ((C_Type)Imp.Obj).F_Enums_.Count;
				AL4_temp_4 = 0;
				for(; AL4_temp_4 < AL4_temp_8;AL4_temp_4++)
				{
					T = ((C_Type)Imp.Obj).F_Enums_[AL4_temp_4].Obj.Assign_hard(T);
					(Result = M_search_enum_item(Name, T).Obj.Assign_hard(Result)).Ref_dec_hard();
					if(!AL4_system.Is_none(Result))
					{
						// Records the import once in F_Used_imports_, as a weak reference, when
						// one of its enums supplies the item.
						if(!((C_Type)Classes.Obj).F_Used_imports_.Contains(Imp))
						{
							((C_Type)Classes.Obj.write).F_Used_imports_.Add_obj_weak(Imp);
						}
						if(((C_Type)Classes.Obj).F_Enum_items_need_q.Contains(((C_Expr)Result.Obj).F_Var_arg))
						{
							((C_Parser)X_Parse.Obj).M_Err("Constant " + Name + " is defined in several imported classes, so it must be qualified");
						}
						return Result;
					}
				}
			}
			((C_Parser)X_Parse.Obj).M_Err("Enumeration item " + Name + " was not found");
			return Result;
			}catch(OutOfMemoryException E){
			AL4_system.Any_exception(E);
			if(AL4_system.Recursion_counter > 1)throw;
			return NoneObj_C_Expr.hard_link;
			}finally{
			// Result is not released here, because its extra hard count was dropped when it was
			// assigned.
			Classes.Ref_dec_hard();
			T.Ref_dec_hard();
			Imp.Ref_dec_hard();
			}
		}
		/// <summary>
		/// Collects the first name of each imported class that has an enum containing X_Name,
		/// joined by ', ', for the ambiguity message in M_obtain_enum_item. Test imports are
		/// included only in test functions. A class with two enums defining the name appears twice.
		/// </summary>
		public static string M_list_classes_defining_const(string X_Name, Ref_obj X_Parse)
		{
			if ((CNT_M_list_classes_defining_const = CNT_M_list_classes_defining_const + 1) == 0)
			{
			}
			string Result = "";
			Ref_obj Classes = C_Type.NoneObj_C_Type.hard_link;
			int I = 0;
			Ref_obj Imp = C_Type.NoneObj_C_Type.hard_link;
			Ref_obj T = C_Type.NoneObj_C_Type.hard_link;
			try{
			Classes = ((C_Compiler)M_comp(X_Parse).Obj).F_Current_class.Obj.Assign_hard(Classes);
			int AL4_temp = 0;
			int AL4_temp_2 = ((C_Type)Classes.Obj).F_Import_.Count + ((C_Type)Classes.Obj).F_Test_import_.Count - 1;
			I = AL4_temp;
			for(; I <= AL4_temp_2;I++)
			{
				if(I < ((C_Type)Classes.Obj).F_Import_.Count)
				{
					Imp = ((C_Type)Classes.Obj).F_Import_[I].Obj.Assign_hard(Imp);
				}
				else
				{
					if(!((C_Fun)((C_Compiler)M_comp(X_Parse).Obj).F_Current_fun.Obj).F_Is_test)
					{
						break;
					}
					Imp = ((C_Type)Classes.Obj).F_Test_import_[I - ((C_Type)Classes.Obj).F_Import_.Count].Obj.Assign_hard(Imp);
				}
				for(int AL4_temp_3 = ((C_Type)Imp.Obj).F_Enums_.Count, J = 0; J < AL4_temp_3;J++)
				{
					T = ((C_Type)Imp.Obj).F_Enums_[J].Obj.Assign_hard(T);
					if(!AL4_system.Is_none(M_search_enum_item(X_Name, T)))
					{
						Result = Result + ((C_Type)Imp.Obj).F_Names[0] + ", ";
					}
				}
			}
			// The end bound subtracts the two-character ', ' left after the last appended name.
			Result = AL4_system.Substring(Result, 0, Result.Length - 1 - 2);
			return Result;
			}catch(OutOfMemoryException E){
			AL4_system.Any_exception(E);
			if(AL4_system.Recursion_counter > 1)throw;
			return "";
			}finally{
			Classes.Ref_dec_hard();
			Imp.Ref_dec_hard();
			T.Ref_dec_hard();
			}
		}
		/// <summary>
		/// Reads a function name after type X_T and finds it with M_Find_fun. A function without
		/// the STATIC modifier is reported as an error. The call expression is built with a none
		/// expression where an object receiver would go.
		/// </summary>
		public static Ref_obj M_obtain_static_fun(Ref_obj X_Parse, Ref_obj X_T)
		{
			if ((CNT_M_obtain_static_fun = CNT_M_obtain_static_fun + 1) == 0)
			{
			}
			Ref_obj Result = NoneObj_C_Expr.hard_link;
			string Name = "";
			Ref_obj F = C_Fun.NoneObj_C_Fun.hard_link;
			try{
			Name = ((C_Parser)X_Parse.Obj).M_Ident();
			(F = ((C_Type)X_T.Obj).M_Find_fun(Name, true).Obj.Assign_hard(F)).Ref_dec_hard();
			if(!((C_Fun)F.Obj).F_Modifiers[C_Fun.E_fun_mod.STATIC])
			{
				((C_Parser)X_Parse.Obj).M_Err("Calling regular function as a static method: " + Name);
			}
			(Result = M_Operation_call_fun(F, NoneObj_C_Expr.hard_link, X_Parse).Obj.Assign_hard(Result)).Ref_dec_hard();
			return Result;
			}finally{
			F.Ref_dec_hard();
			}
		}
	}
}
