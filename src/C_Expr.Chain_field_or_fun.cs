using AL4;

namespace AL4_project
{
	public partial class C_Expr : AL4_object
	{
		/// <summary>
		/// Resolves what follows a dot after X_V: a typecast .{Type}, a dot operator .[], a field,
		/// or a function call. Value kinds and arrays go to M_chain_fun_of_val. The returned Result
		/// carries a hard reference that the caller owns.
		/// </summary>
		public static Ref_obj M_chain_field_or_fun(Ref_obj X_V, Ref_obj X_Parse)
		{ 
			// Call counter; the empty body never runs unless the counter wraps to zero after int
			// overflow.
			if( (CNT_M_chain_field_or_fun = CNT_M_chain_field_or_fun + 1) == 0 )
			{
			}
			Ref_obj Result = NoneObj_C_Expr.hard_link;
			Ref_obj a_Type = C_Type.NoneObj_C_Type.hard_link;
			bool a_Not_obj_op;
			int a_Pos = 0;
			Ref_obj a_Fun = C_Fun.NoneObj_C_Fun.hard_link;
			string a_Name = "";
			Ref_obj a_Var = C_Var.NoneObj_C_Var.hard_link;
			bool a_Pub_detected;
			Ref_obj a_Type2 = C_Type.NoneObj_C_Type.hard_link;
			Ref_obj a_Fun2 = C_Fun.NoneObj_C_Fun.hard_link;
			Ref_obj a_Fun3 = C_Fun.NoneObj_C_Fun.hard_link;
			string a_Str = "";
			try
			{
				// a_Type is the class being compiled. Visibility, friend and import checks below
				// are made from its point of view.
				a_Type = ((C_Compiler)M_comp(X_Parse).Obj).F_Current_class.Obj.Assign_hard(a_Type);
				/*Not a class/structure or an array - handled as a chain of a value*/
				a_Not_obj_op = ((C_Type)((C_Expr)X_V.Obj).M_Type_expr().Obj).F_Kind != C_Type.E_kind_type.CLASS && ((C_Type)((C_Expr)X_V.Obj).M_Type_expr().Obj).F_Kind != C_Type.E_kind_type.STRUCTURE;
				// Arrays take the value path even when the element type is a class.
				a_Not_obj_op = a_Not_obj_op || ((C_Expr)X_V.Obj).M_Is_array();
				if(a_Not_obj_op)
				{
					Result = M_chain_fun_of_val(X_V, X_Parse).Obj.Assign_hard(Result);
					return Result;
				}
				a_Pos = ((C_Parser)X_Parse.Obj).F_Pos;
				((C_Parser)X_Parse.Obj).M_Wait(".");
				if(((C_Parser)X_Parse.Obj).M_Next_symbol("{"))
				{
				if((bool)((C_Expr)X_V.Obj).M_Is_array() || ((C_Type)((C_Expr)X_V.Obj).M_Type_expr().Obj).F_Kind != C_Type.E_kind_type.CLASS)
				{
					((C_Parser)X_Parse.Obj).M_Err("Typecast operation is not applicable: " + ((C_Parser)X_Parse.Obj).M_Next20());
				}
				// Ref_dec_hard after Assign_hard leaves the new cast node with one reference, the
				// one the caller receives.
				Result = New().Obj.Assign_hard(Result);
				Result.Ref_dec_hard();
				((C_Expr)Result.Obj.write).F_Operation = C_Expr.E_operation.AS;
				((C_Expr)Result.Obj.write).F_Arg1_ = X_V.Obj.Assign_weak(((C_Expr)Result.Obj.write).F_Arg1_);
				((C_Expr)Result.Obj.write).F_Type_obj_ = ((C_Type)a_Type.Obj).M_Find_type(((C_Parser)X_Parse.Obj).M_Scan_type()).Obj.Assign_weak(((C_Expr)Result.Obj.write).F_Type_obj_);
				((C_Expr)Result.Obj.write).F_At_line = ((C_Parser)X_Parse.Obj).F_Line;
				((C_Expr)Result.Obj.write).F_At_pos = a_Pos;
				// Casting to a non-class target is reported but still returns the node, so
				// compilation can go on and report more errors.
				if(((C_Type)((C_Expr)Result.Obj).M_Type_expr().Obj).F_Kind != C_Type.E_kind_type.CLASS && ((C_Type)((C_Expr)Result.Obj).M_Type_expr().Obj).F_Kind != C_Type.E_kind_type.STRUCTURE)
				{
					((C_Parser)X_Parse.Obj).M_Err("Typecast not to class/structure type: " + ((C_Type)((C_Expr)Result.Obj).F_Type_obj_.Obj).M_Whole_name() );
				}
				/*if ClassA. |{ ClassB |} .baaaa() then check if ClassB is a descendant of ClassA OR ClassA is a descendant of ClassB*/
				if(! ((C_Type)((C_Expr)Result.Obj).M_Type_expr().Obj).M_Is_descend(((C_Expr)X_V.Obj).M_Type_expr(), M_comp(X_Parse)))
				{
					/*ClassB () is not a descend of ClassA. Check reverse if ClassA is a descendant of ClassB*/
					if(! ((C_Type)((C_Expr)X_V.Obj).M_Type_expr().Obj).M_Is_descend(((C_Expr)Result.Obj).M_Type_expr(), M_comp(X_Parse)))
					{
						((C_Parser)X_Parse.Obj).M_Err("Typecast not to inherited or descendant class: " + ((C_Type)((C_Expr)X_V.Obj).M_Type_expr().Obj).M_Whole_name() + " -> " + ((C_Type)((C_Expr)Result.Obj).M_Type_expr().Obj).M_Whole_name());
					}
				}
				return Result;
				}
				if(((C_Parser)X_Parse.Obj).M_Next_symbol("["))
				{
				/*SCRIPT: <: Fun := :V.M_Type_expr.M_Search_fun(".",Fun_kind_of _[]_):>*/
				a_Fun = ((C_Type)((C_Expr)X_V.Obj).M_Type_expr().Obj).M_Search_fun(".", 6, true).Obj.Assign_hard(a_Fun);
				if(AL4_system.Is_none(a_Fun))
				{
					((C_Parser)X_Parse.Obj).M_Err("Type is not a class or has not a dot method .[]: " + ((C_Type)((C_Expr)X_V.Obj).M_Type_expr().Obj).M_Whole_name());
				}
				else
				{
					((C_Fun)((C_Compiler)M_comp(X_Parse).Obj.write).F_Current_fun.Obj.write).F_This_used = true;
				}
				if((bool)((C_Expr)X_V.Obj).M_Is_array())
				{
					((C_Parser)X_Parse.Obj).M_Err(".[] is not applicable to an array");
				}
				// The name "." also makes the field search below yield nothing, so the code falls
				// through to the function resolution.
				a_Name = ".";
				}
				else
				{
				a_Name = ((C_Parser)X_Parse.Obj).M_Ident();
				}
				/*SCRIPT: <: One-level search of variable - member of the: :V.M_Type_expr :>*/
				if(! ((C_Expr)X_V.Obj).M_Is_array() && AL4_system.Is_none(a_Fun))
				{
				a_Var = ((C_Type)((C_Expr)X_V.Obj).M_Type_expr().Obj).M_Search_field(a_Name).Obj.Assign_hard(a_Var);
				// A field found in a type that is neither X_V's own type nor an ancestor of it is
				// discarded.
				if(((C_Var)a_Var.Obj).F_In_type_ != ((C_Expr)X_V.Obj).M_Type_expr() && ! ((C_Type)((C_Expr)X_V.Obj).M_Type_expr().Obj).M_Is_descend(((C_Var)a_Var.Obj).F_In_type_, M_comp(X_Parse)))
				{
					a_Var = C_Var.NoneObj_C_Var.hard_link.Obj.Assign_hard(a_Var);
				}
				}
				if(! AL4_system.Is_none(a_Var))
				{
				/*SCRIPT: <:Increse counter to keep the field exists:>*/
				((C_Var)a_Var.Obj.write).F_Count_ref = ((C_Var)a_Var.Obj).F_Count_ref + 1;
				/*SCRIPT: * <: Check if the variable can be accessed :>*/
				a_Pub_detected = ((C_Var)a_Var.Obj).M_Is_pub();
				/*SCRIPT: <: :Right of this belongs to the own type or to a descendant or friend : :>*/
				a_Pub_detected = a_Pub_detected || (bool)((C_Type)a_Type.Obj).M_Is_descend(((C_Expr)X_V.Obj).M_Type_expr(), M_comp(X_Parse));
				// F_Names[0] is taken as the name of the current class when matching the friend
				// list, so at least one name is required.
				a_Pub_detected = a_Pub_detected || (bool)((C_Type)((C_Expr)X_V.Obj).M_Type_expr().Obj).F_Friends.Contains(((C_Type)a_Type.Obj).F_Names[0]);
				if(! a_Pub_detected)
				{
					((C_Parser)X_Parse.Obj).M_Err("Field is not public: " + a_Name);
				}
				// The field node is owned by X_V and keeps a hard reference to the field.
				// F_Count_ref was raised above so that the field is kept.
				Result = New().Obj.Assign_hard(Result);
				((C_Expr)Result.Obj).Owned_by(X_V);
				((C_Expr)Result.Obj.write).F_Operation = C_Expr.E_operation.FIELD;
				((C_Expr)Result.Obj.write).F_Arg1_ = X_V.Obj.Assign_weak(((C_Expr)Result.Obj.write).F_Arg1_);
				((C_Expr)Result.Obj.write).F_Var_arg = a_Var.Obj.Assign_hard(((C_Expr)Result.Obj.write).F_Var_arg);
				((C_Expr)Result.Obj.write).F_At_line = ((C_Parser)X_Parse.Obj).F_Line;
				((C_Expr)Result.Obj.write).F_At_pos = a_Pos;
				return Result;
				}
				/*SCRIPT: <: 1-level search for possibly overloaded function field of the type: V.M_Type_expr.M_Full_name :>*/
				if(((C_Type)((C_Expr)X_V.Obj).M_Type_expr().Obj).F_Kind == C_Type.E_kind_type.CLASS)
				{
				a_Fun = ((C_Type)((C_Expr)X_V.Obj).M_Type_expr().Obj).M_Search_fun(a_Name, 6, true).Obj.Assign_hard(a_Fun);
				}
				/*SCRIPT: * <: 
					2-level search for possibly overloaded function - static/member of type/paf 
						- typename.. - static/member of its type
						- variable - member of its type.
					:>*/
				if(AL4_system.Is_none(a_Fun))
				{
				// The second level runs only when the first level found nothing; that includes
				// every structure-typed prefix.
				a_Type2 = ((C_Expr)X_V.Obj).M_Type_expr().Obj.Assign_hard(a_Type2);
				if(((C_Type)a_Type2.Obj).F_Kind == C_Type.E_kind_type.STRUCTURE)
				{
					a_Type2 = ((C_Type)a_Type2.Obj).F_In_class_.Obj.Assign_hard(a_Type2);
				}
				// The second level searches with kind 12 in the class that hosts a structure, so
				// functions declared next to a structure can be called on its values.
				a_Fun = ((C_Type)a_Type2.Obj).M_Search_fun(a_Name, 12, true).Obj.Assign_hard(a_Fun);
				/*If the overloaded functions differ by the first param, pick the one fitting the prefix expression*/
				if(! AL4_system.Is_none(a_Fun) && ((C_Fun)a_Fun.Obj).F_Overloaded_.Count > 0 && (bool)((C_Fun)a_Fun.Obj).M_Overloaded_differ_by_first_param())
				{
					// The pre-selection keeps a_Fun unchanged if no variant fits; the general
					// overload loop below then decides.
					int overload_count = ((C_Fun)a_Fun.Obj).F_Overloaded_.Count;
					int overload_idx = 0;
					for(;overload_idx < overload_count;overload_idx++)
					{
						a_Fun2 = ((C_Fun)a_Fun.Obj).F_Overloaded_[overload_idx].Obj.Assign_hard(a_Fun2);
						// References are compared, so exact type means the same type object.
						if(((C_Expr)X_V.Obj).M_Type_expr() == ((C_Fun)a_Fun2.Obj).M_First_param_type())
						{
							/*Exactly the same type. ok*/
						}
						else if(((C_Type)((C_Expr)X_V.Obj).M_Type_expr().Obj).F_Kind == C_Type.E_kind_type.CLASS && (bool)((C_Type)((C_Expr)X_V.Obj).M_Type_expr().Obj).M_Is_descend(((C_Fun)a_Fun2.Obj).M_First_param_type(), M_comp(X_Parse)))
						{
							/*Descendant object. ok*/
						}
						else
						{
							/*Found overloaded function of Fun is incompatible with the X_V first parameter expression*/
							/*..incompatible - proceed with other overloaded variants*/
							continue;
						}
						a_Fun = a_Fun2.Obj.Assign_hard(a_Fun);
						break;
					}
				}
				}
				/*SCRIPT: <: Last chance - direct operator of ChainExpr. :>*/
				if(AL4_system.Is_none(a_Fun))
				{
				((C_Parser)X_Parse.Obj.write).F_Pos = a_Pos;
				Result = M_chain_fun_of_val(X_V, X_Parse).Obj.Assign_hard(Result);
				return Result;
				}
				/*SCRIPT: <: Find if any overloaded function fits the X_V types - equal or descendant object :>*/
				int overload_count2 = ((C_Fun)a_Fun.Obj).F_Overloaded_.Count;
				int overload_idx2 = 0;
				// Variants are tried in list order and the first match wins. The order of the
				// three tests makes a class descendant match beat an exact structure match and a
				// same-kind match. With no overloads the loop does not run and a_Fun stays as
				// found.
				for(;overload_idx2 < overload_count2;overload_idx2++)
				{
					a_Fun3 = ((C_Fun)a_Fun.Obj).F_Overloaded_[overload_idx2].Obj.Assign_hard(a_Fun3);
					// F_Param[0] is read with no count check, so every overloaded variant is
					// expected to take at least one parameter.
					if(((C_Type)((C_Var)((C_Fun)a_Fun3.Obj).F_Param[0].Obj).F_Type_.Obj).F_Kind == C_Type.E_kind_type.CLASS && (bool)((C_Type)((C_Expr)X_V.Obj).M_Type_expr().Obj).M_Is_descend(((C_Var)((C_Fun)a_Fun3.Obj).F_Param[0].Obj).F_Type_, M_comp(X_Parse)))
					{
						a_Fun = a_Fun3.Obj.Assign_hard(a_Fun);
						break;
					}
					// Structures and kind 4 match only on the exact same type, because descendant
					// matching is applied to classes only.
					if(((C_Type)((C_Var)((C_Fun)a_Fun3.Obj).F_Param[0].Obj).F_Type_.Obj).F_Kind == C_Type.E_kind_type.STRUCTURE || ((C_Type)((C_Var)((C_Fun)a_Fun3.Obj).F_Param[0].Obj).F_Type_.Obj).F_Kind == C_Type.E_kind_type.ENUM)
					{
						if(((C_Expr)X_V.Obj).M_Type_expr() == ((C_Var)((C_Fun)a_Fun3.Obj).F_Param[0].Obj).F_Type_)
						{
							a_Fun = a_Fun3.Obj.Assign_hard(a_Fun);
							break;
						}
					}
					/*SCRIPT: * <: Few C types like char/uint8_t have same names. - any integer can fit - the check above is dummy. No problem, validity is checked in 
						C : :>*/
					if(((C_Type)((C_Var)((C_Fun)a_Fun3.Obj).F_Param[0].Obj).F_Type_.Obj).F_Kind == ((C_Type)((C_Expr)X_V.Obj).M_Type_expr().Obj).F_Kind)
					{
						a_Fun = a_Fun3.Obj.Assign_hard(a_Fun);
						break;
					}
				}
				// Reaching here with F_Overloaded_ still non-empty means no variant was selected,
				// because a chosen variant replaces a_Fun.
				if(((C_Fun)a_Fun.Obj).F_Overloaded_.Count > 0)
				{
					((C_Parser)X_Parse.Obj).M_Err("Could not find an appropriate overloaded version of the function " + ((C_Fun)a_Fun.Obj).M_Whole_name());
				}
				/*SCRIPT: * <: Fun static - the object X_V type and the first parameter type of Fun must be compatible. 
				Object static - X_V can be a type identifier or object. 
				Fun non static - the object of X_V must be instance of the same type as the Fun host :>*/
				if(((C_Fun)a_Fun.Obj).F_Modifiers[C_Fun.E_fun_mod.STATIC] && ((C_Fun)a_Fun.Obj).F_Param.Count == 0)
				{
					((C_Parser)X_Parse.Obj).M_Err("Static function has no parameters: " + ((C_Fun)a_Fun.Obj).M_Whole_name());
				}
				else if(((C_Fun)a_Fun.Obj).F_Modifiers[C_Fun.E_fun_mod.STATIC])
				{
				if(((C_Type)((C_Var)((C_Fun)a_Fun.Obj).F_Param[0].Obj).F_Type_.Obj).F_Kind == C_Type.E_kind_type.CLASS && ((C_Type)((C_Expr)X_V.Obj).M_Type_expr().Obj).F_Kind != C_Type.E_kind_type.CLASS)
				{
					((C_Parser)X_Parse.Obj).M_Err("Static function first parameter is an object but the prefix expression is not an object: " + ((C_Fun)a_Fun.Obj).M_Whole_name());
				}
				else if(((C_Type)((C_Var)((C_Fun)a_Fun.Obj).F_Param[0].Obj).F_Type_.Obj).F_Kind == C_Type.E_kind_type.CLASS && ((C_Type)((C_Expr)X_V.Obj).M_Type_expr().Obj).F_Kind == C_Type.E_kind_type.CLASS)
				{
					if(! ((C_Type)((C_Expr)X_V.Obj).M_Type_expr().Obj).M_Is_descend(((C_Var)((C_Fun)a_Fun.Obj).F_Param[0].Obj).F_Type_, M_comp(X_Parse)))
					{
						((C_Parser)X_Parse.Obj).M_Err("Static function first parameter is not compatible with the prefix object type: " + ((C_Fun)a_Fun.Obj).M_Whole_name());
					}
				}
				}
				else if(((C_Type)((C_Expr)X_V.Obj).M_Type_expr().Obj).F_Kind != C_Type.E_kind_type.CLASS)
				{
				((C_Parser)X_Parse.Obj).M_Err("Calling method of object but the prefix expression is not an object: " + ((C_Fun)a_Fun.Obj).M_Whole_name());
				}
				else if(! ((C_Type)((C_Expr)X_V.Obj).M_Type_expr().Obj).M_Is_descend(((C_Fun)a_Fun.Obj).M_Class(), M_comp(X_Parse)))
				{
					((C_Parser)X_Parse.Obj).M_Err("Method is from class which is not compatible with the prefix object: " + ((C_Fun)a_Fun.Obj).M_Whole_name());
				}
				// A non-public function is callable only from its own class or a descendant, or
				// from a class listed among its friends.
				if(! ((C_Fun)a_Fun.Obj).M_Is_public() && ! ((C_Type)a_Type.Obj).M_Is_descend(((C_Fun)a_Fun.Obj).M_Class(), M_comp(X_Parse)) && ! ((C_Type)((C_Fun)a_Fun.Obj).M_Class().Obj).F_Friends.Contains(((C_Type)a_Type.Obj).F_Names[0]))
				{
					a_Str = "Calling non-public function of the non-familiar class: " + ((C_Type)((C_Fun)a_Fun.Obj).M_Class().Obj).M_Whole_name();
					a_Str = a_Str + "." + ((C_Fun)a_Fun.Obj).M_Whole_name();
					((C_Parser)X_Parse.Obj).M_Err(a_Str);
				}
				// The import check is skipped when the class has no owner, when its names include
				// "{}", or when it is the current class. Otherwise the class must be in the normal
				// or debug imports, or in the test imports while compiling a test function.
				if(! AL4_system.Is_none(((C_Fun)a_Fun.Obj).M_Class()) && ! ((C_Type)((C_Fun)a_Fun.Obj).M_Class().Obj).F_Names.Contains("{}") && ((C_Fun)a_Fun.Obj).M_Class() != a_Type && ! ((C_Type)a_Type.Obj).F_Import_.Contains(((C_Fun)a_Fun.Obj).M_Class()) && ! ((C_Type)a_Type.Obj).F_Debug_import_.Contains(((C_Fun)a_Fun.Obj).M_Class()) && ( ! ((C_Fun)((C_Compiler)M_comp(X_Parse).Obj).F_Current_fun.Obj).F_Is_test || ! ((C_Type)a_Type.Obj).F_Test_import_.Contains(((C_Fun)a_Fun.Obj).M_Class()) ))
				{
					a_Str = "Function " + ((C_Fun)a_Fun.Obj).M_Whole_name() + " ";
					a_Str += "is from class ";
					a_Str += ((C_Type)((C_Fun)a_Fun.Obj).M_Class().Obj).M_Whole_name();
					a_Str += " which is not imported";
					((C_Parser)X_Parse.Obj).M_Err(a_Str);
				}
				else
				{
				// A call that passes the import check records its class once in F_Used_imports_ of
				// the current class. Calls within the current class are never recorded.
				if(((C_Fun)a_Fun.Obj).M_Class() != a_Type && ! ((C_Type)a_Type.Obj).F_Used_imports_.Contains(((C_Fun)a_Fun.Obj).M_Class()))
				{
					((C_Type)a_Type.Obj.write).F_Used_imports_.Add_obj_weak(((C_Fun)a_Fun.Obj).M_Class());
				}
				}
				Result = M_Operation_call_fun(a_Fun, X_V, X_Parse).Obj.Assign_hard(Result);
				return Result;
			}
			catch(System.OutOfMemoryException oom_ex)
			{
				AL4_system.Any_exception(oom_ex);
				// When nested inside another handled call the exception is passed upward; at top
				// level the none expression is returned.
				if(AL4_system.Recursion_counter > 1) throw;
				return NoneObj_C_Expr.hard_link;
			}
			finally
			{
				/*Result is not decref'd here - it is managed by the return*/
				a_Type.Ref_dec_hard();
				// Every local reference is released on every exit path. They were all initialized
				// to none links, so each release is valid even on an early return.
				a_Fun.Ref_dec_hard();
				a_Var.Ref_dec_hard();
				a_Type2.Ref_dec_hard();
				a_Fun2.Ref_dec_hard();
				a_Fun3.Ref_dec_hard();
			}
		}
	}
}
