/*
 * Builds and queries the expression nodes of the compiled language. Each C_Expr is tagged by
 * F_Operation, and its operands sit in F_Arg1_..F_Arg3_, F_Items_ or F_Var_arg. M_Recognize_typed
 * and M_Recognize parse from a C_Parser: they read operands and binary operators, apply postfix
 * chains, reduce the operand list by operator priority and register every node in the current
 * function's F_All_expr. Query methods such as M_Is_array, M_Type_expr, M_Is_read_only and
 * M_Has_function_calls dispatch on F_Operation and recurse into operands. Links are Ref_obj
 * values, and None singletons replace null, so init_class_C_Expr must run before New. Most
 * recursive methods share the AL4_system.Recursion_counter guard, which rejects nesting deeper
 * than 128.
 */
using System;
using AL4;

namespace AL4_project
{
	public partial class C_Expr : AL4.AL4_object
	{
																										/// <summary>
																										/// Shared placeholder meaning "no expression". Link
																										/// fields point at its hard link instead of holding
																										/// null, so calls on an absent operand still reach an
																										/// object.
																										/// </summary>
																										public static Noneclass_C_Expr NoneObj_C_Expr;
																										/// <summary>
																										/// Receives the writes aimed at NoneObj_C_Expr,
																										/// because init_class_C_Expr points the None object's
																										/// write at it.
																										/// </summary>
																										public static Noneclass_C_Expr DummyObj_C_Expr;
																										public static string[] Names_E_operation;
																										public static string[] Names_E_bin;
/// <summary>The values of F_Operation, in the order of Names_E_operation.</summary>
public static class E_operation { public const int UNKNOWN = 0, BINARY = 1, FUN = 2, BASE_FUN = 3, SYSTEM_FUN = 4, VAR = 5, INDEX = 6, FIELD = 7, NEW_OBJ = 8, ARRAY = 9, AS = 10, CONST = 11, INT2REAL = 12, NOT_B = 13, NOT = 14, NEG = 15; }
/// <summary>The binary operators of a BINARY operation (F_Sign), in the order of Names_E_bin.</summary>
public static class E_bin { public const int PLUS = 0, MINUS = 1, MULT = 2, DIV = 3, REST = 4, AND_B = 5, OR_B = 6, XOR_B = 7, AND = 8, OR = 9, EQUAL = 10, LESS = 11, GREATER = 12, NOT_EQ = 13, LESS_OR_EQ = 14, GREATER_OR_EQ = 15, IN = 16, NOT_IN = 17, LIKE = 18, UNLIKE = 19, CONCAT = 20; }
																										/// <summary>
																										/// Chooses which other fields are meaningful. The
																										/// switches below test its raw values from
																										/// E_operation, so for example case 5 is VAR, 7
																										/// FIELD, 11 CONST, 9 ARRAY, 6 INDEX and 12 INT2REAL.
																										/// </summary>
																										public int F_Operation;
																										public Ref_obj F_Arg1_;
																										public Ref_obj F_Arg2_;
																										public Ref_obj F_Arg3_;
																										public int F_Sign;
																										/// <summary>
																										/// The called function for FUN, BASE_FUN and
																										/// SYSTEM_FUN nodes. M_Type_expr reads its result
																										/// variable, and M_Is_new reads its NEW modifier
																										/// whenever the node is not NEW_OBJ.
																										/// </summary>
																										public Ref_obj F_Fun_;
																										public Ref_obj F_This_;
																										/// <summary>
																										/// The variable behind VAR, FIELD and CONST nodes.
																										/// Its flags answer M_Is_array, M_Is_fixed and
																										/// M_Is_read_only for those operations.
																										/// </summary>
																										public Ref_obj F_Var_arg;
																										/// <summary>
																										/// Sub-expressions of the node. M_Has_function_calls
																										/// and M_has_clone_in_chain walk them, and
																										/// M_Type_expr reads item 0 for Prev, Next, First and
																										/// Last calls.
																										/// </summary>
																										public DynAObj F_Items_;
																										public bool F_Is_param;
																										public DynAInt F_Int_items;
																										public DynAStr F_Str_items;
																										/// <summary>
																										/// An explicit or computed type. When it is set,
																										/// M_Type_expr returns it before looking at the
																										/// operation, and M_Recognize stores the computed
																										/// type of a BINARY root here.
																										/// </summary>
																										public Ref_obj F_Type_obj_;
																										/// <summary>
																										/// Statements of a NEW_OBJ node; M_Has_function_calls
																										/// scans them in order.
																										/// </summary>
																										public DynAObj F_Assignments_;
																										public DynAObj F_Before_assign_;
																										public Ref_obj F_Array_;
																										public Ref_obj F_Owned_;
																										public int F_At_line;
																										/// <summary>
																										/// Set by M_Recognize to the parser position just
																										/// before the operand was read.
																										/// </summary>
																										public int F_At_pos;
																										/// <summary>
																										/// Set by M_Recognize when the whole expression
																										/// qualifies as a class-level constant under
																										/// optimization "a".
																										/// </summary>
																										public bool F_Is_const;
																										public int F_Total_const;
																										public bool F_Calculated;
																										public Ref_obj F_Original_variable_expr_;
																										public int F_Localize_i;
																										public bool F_Pass_by_ref;
																										public bool F_Is_star_operation;
																										public static FixAStr DATA;
																										/// <summary>
																										/// Each CNT_M_ counter is incremented on entry to the
																										/// method of the same name, so it counts that
																										/// method's calls.
																										/// </summary>
																										private static int CNT_M_Is_array;
																										private static int CNT_M_Is_fixed;
																										private static int CNT_M_Is_temp_fixed;
																										private static int CNT_M_Type_expr;
																										private static int CNT_M_From_type;
																										private static int CNT_M_Is_read_only;
																										private static int CNT_M_Is_new;
																										private static int CNT_M_Has_function_calls;
																										private static int CNT_M_Recognize_typed;
																										private static int CNT_M_has_clone_in_chain;
																										private static int CNT_M_Recognize;
																										private static int CNT_M_apply_S;
																										private static int CNT_M_Is_constant_expr;
																										private static int CNT_M_all_arguments_const;
																										private static int CNT_M_remove_children_from_const_expr;
																										private static int CNT_M_remove_from_const_expr;
																										private static int CNT_M_calculate_type;
																										private static int CNT_M_Obtain_operand;
																										private static int CNT_M_obtain_operand1;
																										private static int CNT_M_may_be_trapping_scalar;
																										private static int CNT_M_may_be_trapping_array;
																										private static int CNT_M_comp;
																										private static int CNT_M_obtain_operand_in_c;
																										private static int CNT_M_system_const;
																										private static int CNT_M_System_function_traditional;
																										private static int CNT_M_loop_variable_is_out;
																										private static int CNT_M_obtain_num_const;
																										private static int CNT_M_obtain_enum_item;
																										private static int CNT_M_list_classes_defining_const;
																										private static int CNT_M_obtain_static_fun;
																										private static int CNT_M_Operation_call_fun;
																										private static int CNT_M_param_types;
																										private static int CNT_M_debug;
																										private static int CNT_M_Check_structure_clone_dismiss;
																										private static int CNT_M_check_actual_parameters;
																										private static int CNT_M_find_matching_overloaded;
																										private static int CNT_M_search_enum_item;
																										private static int CNT_M_Chain_operations;
																										private static int CNT_M_chain_index;
																										private static int CNT_M_chain_field_or_fun;
																										private static int CNT_M_chain_fun_of_val;
																										private static int CNT_M_system_function_param;
																										private static int CNT_M_array_function;
																										private static int CNT_M_scalar_function;
																										private static int CNT_M_not_applicable;
																										private static int CNT_M_make_localizable;
																										private static int CNT_M_has_CR_LF;
																										private static int CNT_M_obtain_index_last;
																										private static int CNT_M_Obtain_new;
																										private static int CNT_M_init_field;
																										private static int CNT_M_obtain_array;
																										private static int CNT_M_check_compat_items;
																										private static int CNT_M_int_or_real;
																										private static int CNT_M_Copy_location;
																										private static int CNT_M_Is_weak;
																										private static int CNT_M_New_str;
																										private static int CNT_M_Test_output;
																										private static int CNT_M__Destruct;
																										/// <summary>
																										/// Creates a node with operation UNKNOWN, every link
																										/// at a None object and empty dynamic arrays, so
																										/// readers never meet null. Write is set to the
																										/// object itself, so writes through .write land on
																										/// it; the method returns the hard link.
																										/// </summary>
																										public static AL4.Ref_obj New()
																										{
																											C_Expr local_result = new C_Expr();local_result.hard_link=new Ref_obj(local_result,2);local_result.weak_link=new Ref_obj(local_result,1);local_result.Write=local_result; local_result.F_Operation=C_Expr.E_operation.UNKNOWN;
		local_result.F_Arg1_=NoneObj_C_Expr.hard_link;
		local_result.F_Arg2_=NoneObj_C_Expr.hard_link;
		local_result.F_Arg3_=NoneObj_C_Expr.hard_link;
		local_result.F_Sign=0;
		local_result.F_Fun_=C_Fun.NoneObj_C_Fun.hard_link;
		local_result.F_This_=NoneObj_C_Expr.hard_link;
		local_result.F_Var_arg=C_Var.NoneObj_C_Var.hard_link;
		local_result.F_Items_=new DynAObj(NoneObj_C_Expr.hard_link);
		local_result.F_Is_param=false;
		local_result.F_Int_items=new DynAInt();
		local_result.F_Str_items=new DynAStr();
		local_result.F_Type_obj_=C_Type.NoneObj_C_Type.hard_link;
		local_result.F_Assignments_=new DynAObj(C_Statement.NoneObj_C_Statement.hard_link);
		local_result.F_Before_assign_=new DynAObj(C_Statement.NoneObj_C_Statement.hard_link);
		local_result.F_Array_=NoneObj_C_Expr.hard_link;
		local_result.F_Owned_=NoneObj_C_Expr.hard_link;
		local_result.F_At_line=0;
		local_result.F_At_pos=0;
		local_result.F_Is_const=false;
		local_result.F_Total_const=0;
		local_result.F_Calculated=false;
		local_result.F_Replace_index="";
		local_result.F_Original_variable_expr_=NoneObj_C_Expr.hard_link;
		local_result.F_Localize_n="";
		local_result.F_Localize_i=0;
		local_result.F_Pass_by_ref=false;
		local_result.F_Is_star_operation=false;return local_result.hard_link;
																}
																										/// <summary>
																										/// Same as New, with the new object then registered
																										/// as owned by owner.
																										/// </summary>
																										public static AL4.Ref_obj New_owned(AL4.Ref_obj owner)
																										{
																												Ref_obj local_result=New();local_result.Obj.Owned_by(owner);return local_result;
																										}
																										/// <summary>
																										/// Must run before New or New_owned, because both
																										/// read NoneObj_C_Expr.hard_link for their defaults.
																										/// </summary>
																										public static void init_class_C_Expr()
																										{
																											C_Expr.NoneObj_C_Expr=(Noneclass_C_Expr)Noneclass_C_Expr.New().Obj;
		C_Expr.DummyObj_C_Expr=(Noneclass_C_Expr)Noneclass_C_Expr.New().Obj;
		// After this, a write through the None object's write, as in x.Obj.write.F_At_pos, changes
		// the dummy and leaves the shared None unchanged.
		C_Expr.NoneObj_C_Expr.write=C_Expr.DummyObj_C_Expr;
		}
																										public override AL4.AL4_object NONE_base_obj()
																										{
																											return null;
																										}
																										public override AL4.Ref_obj NONE_obj_instance()
																										{
																											return C_Expr.NoneObj_C_Expr.hard_link;
																										}
		public C_Expr Write {set{write=value;}get{return (C_Expr )write;}}
		/// <summary>
		/// VAR, FIELD and CONST take the variable's F_Is_array, and an ARRAY literal is always an
		/// array. INDEX yields an array only when its base is an array and F_Arg3_ is set. Every
		/// other operation gives false.
		/// </summary>
		public virtual bool M_Is_array()
		{
			CNT_M_Is_array++;
			// The check comes before the increment and outside try, so throwing here leaves the
			// counter unchanged. Each guarded frame's catch passes the exception to Any_exception
			// and rethrows while the counter exceeds 1, so only the outermost guarded frame
			// returns the default.
			if(AL4_system.Recursion_counter>128)throw new TooDeepRecursionException();
			AL4_system.Recursion_counter++;
			bool local_result=false;
			try
			{
				switch(F_Operation)
				{
					case 5:
					case 7:
					case 11:
						local_result = ((C_Var)F_Var_arg.Obj).F_Is_array;
						break;
					case 9:
						local_result = true;
						break;
					case 0:
					case 1:
					case 2:
					case 3:
					case 4:
					case 8:
					case 10:
					case 13:
					case 14:
					case 15:
						local_result = false;
						break;
					case 6:
						// Example: indexing an array variable with F_Arg3_ set gives true, and
						// with F_Arg3_ None gives false.
						local_result = ((C_Expr)F_Arg1_.Obj).M_Is_array(); local_result = local_result&&!AL4_system.Is_none(F_Arg3_);
						break;
					case 12:
						local_result = false;
						break;
				}return local_result;
			}catch(TooDeepRecursionException x){AL4_system.Any_exception(x);if(AL4_system.Recursion_counter>1)throw;return false;}finally{
				AL4_system.Recursion_counter--;
			}
		}
		/// <summary>
		/// Mirrors M_Is_array, except that VAR, FIELD and CONST also need the variable's
		/// F_Is_fixed. It has no recursion guard of its own; the INDEX branch recurses through the
		/// guarded M_Is_array.
		/// </summary>
		public virtual bool M_Is_fixed()
		{
			CNT_M_Is_fixed++;
			bool local_result=false;
			switch(F_Operation)
			{
				case 5:
				case 7:
				case 11:
					local_result = (((C_Var)F_Var_arg.Obj).F_Is_array && ((C_Var)F_Var_arg.Obj).F_Is_fixed);
					break;
				case 9:
					local_result = true;
					break;
				case 0:
				case 1:
				case 2:
				case 3:
				case 4:
				case 8:
				case 10:
				case 13:
				case 14:
				case 15:
					local_result = false;
					break;
				case 6:
					local_result = ((C_Expr)F_Arg1_.Obj).M_Is_array(); local_result = local_result&&!AL4_system.Is_none(F_Arg3_);
					break;
				case 12:
					local_result = false;
					break;
			}return local_result;
		}
		/// <summary>
		/// VAR, CONST and FIELD need an array variable with F_Is_temp_fixed, and INDEX defers to
		/// M_Is_fixed. Every other operation stays false.
		/// </summary>
		public virtual bool M_Is_temp_fixed()
		{
			CNT_M_Is_temp_fixed++;
			bool local_result=false;
			if(new FixAInt(new int[]
			{
				5,
				11,
				7
			}).Contains(F_Operation))
			{
				local_result = ((C_Var)F_Var_arg.Obj).F_Is_array && ((C_Var)F_Var_arg.Obj).F_Is_temp_fixed;
			}else if(F_Operation==C_Expr.E_operation.INDEX)
			{
				local_result = M_Is_fixed();
			}return local_result;
		}
		/// <summary>
		/// A set F_Type_obj_ wins. Otherwise the type comes from the operation: a call uses its
		/// result variable, a variable node uses the variable's F_Type_, and INDEX, NOT_B, NOT and
		/// NEG use their first operand's type.
		/// </summary>
		public virtual Ref_obj M_Type_expr()
		{
			CNT_M_Type_expr++;
			if(AL4_system.Recursion_counter>128)throw new TooDeepRecursionException();
			AL4_system.Recursion_counter++;
			Ref_obj local_result=C_Type.NoneObj_C_Type.hard_link;
			try
			{
				if(!AL4_system.Is_none(F_Type_obj_))
				{
					local_result = F_Type_obj_.Obj.Assign_hard(local_result); return local_result;
				}
				switch(F_Operation)
				{
					case 2:
					case 3:
					case 4:
						// With the TRAP modifier the trap field's type replaces the result type.
						// The enum check that follows then applies to whichever type was chosen.
						local_result = ((C_Var)((C_Fun)F_Fun_.Obj).F_Result.Obj).F_Type_.Obj.Assign_hard(local_result); if(((C_Fun)F_Fun_.Obj).F_Modifiers[C_Fun.E_fun_mod.TRAP])
						{
							local_result = ((C_Var)((C_Fun)F_Fun_.Obj).F_Trap_field.Obj).F_Type_.Obj.Assign_hard(local_result);
						}if(((C_Type)local_result.Obj).F_Kind==C_Type.E_kind_type.ENUM && ((C_Type)local_result.Obj).F_Names[0].Equals("{}"))
						{
							// A result of the enum kind whose first name is "{}" is resolved from
							// the first argument for these four functions. For example, Next on a
							// value of some concrete enum type yields that enum type.
							if(new FixAStr(new string[]
							{
								"Prev",
								"Next",
								"First",
								"Last"
							}).Contains(((C_Fun)F_Fun_.Obj).F_Names[0]))
							{
								local_result = ((C_Expr)F_Items_[0].Obj).M_Type_expr().Obj.Assign_hard(local_result);
							}
						}break;
					case 7:
					case 11:
						local_result = ((C_Var)F_Var_arg.Obj).F_Type_.Obj.Assign_hard(local_result); break;
					case 5:
						local_result = ((C_Var)F_Var_arg.Obj).F_Type_.Obj.Assign_hard(local_result); break;
					case 9:
						// These branches are reached only when F_Type_obj_ is None because of the
						// early return above, so they yield None. For BINARY, M_Recognize stores
						// the type beforehand.
						local_result = F_Type_obj_.Obj.Assign_hard(local_result); break;
					case 6:
						local_result = ((C_Expr)F_Arg1_.Obj).M_Type_expr().Obj.Assign_hard(local_result); break;
					case 12:
						local_result = F_Type_obj_.Obj.Assign_hard(local_result); break;
					case 1:
					case 8:
					case 10:
						local_result = F_Type_obj_.Obj.Assign_hard(local_result); break;
					case 13:
					case 14:
					case 15:
						local_result = ((C_Expr)F_Arg1_.Obj).M_Type_expr().Obj.Assign_hard(local_result); break;
					case 0:
						local_result = C_Type.NoneObj_C_Type.hard_link.Obj.Assign_hard(local_result); break;
				}return local_result;
			}catch(TooDeepRecursionException x){AL4_system.Any_exception(x);if(AL4_system.Recursion_counter>1)throw;return C_Type.NoneObj_C_Type.hard_link;}finally{
				AL4_system.Recursion_counter--;
			}
		}
		/// <summary>
		/// Compares Ref_obj links by reference, not by content. VAR checks the variable's declaring
		/// type and FIELD checks its object's expression type; every other operation gives false.
		/// </summary>
		public virtual bool M_From_type(Ref_obj X_T)
		{
			CNT_M_From_type++;
			bool local_result=false;
			if(F_Operation==C_Expr.E_operation.VAR)
			{
				local_result = object.ReferenceEquals(((C_Var)F_Var_arg.Obj).F_In_type_,X_T); 
			}
			else if(F_Operation==C_Expr.E_operation.FIELD)
			{
				local_result = object.ReferenceEquals(((C_Expr)F_Arg1_.Obj).M_Type_expr(),X_T); 
			}return local_result;
		}
		/// <summary>
		/// Dispatches on the operation: INDEX and INT2REAL inherit from their operand, and every
		/// other listed operation that is not a variable or field counts as read-only.
		/// </summary>
		public virtual bool M_Is_read_only()
		{
			CNT_M_Is_read_only++;
			// Both locals start at None links so that the finally block can release them whatever
			// path the method takes.
			Ref_obj v_in_class =C_Parser.NoneObj_C_Parser.hard_link;
			Ref_obj mytype=C_Type.NoneObj_C_Type.hard_link;
			if(AL4_system.Recursion_counter>128)throw new TooDeepRecursionException();
			AL4_system.Recursion_counter++;
			bool local_result=false;
			try
			{
				switch(F_Operation)
				{
					case 5:
						// A loop variable whose for statement has a None F_Array is also
						// read-only.
						local_result = ((C_Var)F_Var_arg.Obj).F_Modifier[C_Var.E_var_mod.READ];
						local_result = local_result || (((C_Var)F_Var_arg.Obj).F_Is_loop && AL4_system.Is_none(((C_For)((C_Var)F_Var_arg.Obj).F_For_.Obj).F_Array));
						break;
					case 7:
						// The compiler is reached through the parser of the field's declaring
						// type, and its F_Current_class is the class now being compiled. A field
						// is read-only if it carries READ, or if it is not public and that class
						// does not descend from the declaring type.
						v_in_class = ((C_Type)((C_Var)F_Var_arg.Obj).F_In_type_.Obj).F_Parse.Obj.Assign_hard(v_in_class); mytype = ((C_Compiler)M_comp(v_in_class).Obj).F_Current_class.Obj.Assign_hard(mytype); local_result = ((C_Var)F_Var_arg.Obj).F_Modifier[C_Var.E_var_mod.READ];
						local_result = local_result || (!((C_Var)F_Var_arg.Obj).M_Is_pub() && !((C_Type)mytype.Obj).M_Is_descend(((C_Var)F_Var_arg.Obj).F_In_type_,M_comp(v_in_class)));
						break;
					case 6:
						local_result = ((C_Expr)F_Arg1_.Obj).M_Is_read_only(); break;
					case 12:
						local_result = ((C_Expr)F_Arg1_.Obj).M_Is_read_only(); break;
					case 0:
					case 1:
					case 2:
					case 3:
					case 4:
					case 8:
					case 9:
					case 10:
					case 11:
					case 13:
					case 14:
					case 15:
						local_result = true;
						break;
				}return local_result;
			}catch(TooDeepRecursionException x){AL4_system.Any_exception(x);if(AL4_system.Recursion_counter>1)throw;return false;}finally{
				AL4_system.Recursion_counter--;v_in_class.Ref_dec_hard();mytype.Ref_dec_hard();
			}
		}
		public virtual bool M_Is_new()
		{
			CNT_M_Is_new++;
			bool local_result=false;
			local_result = F_Operation==C_Expr.E_operation.NEW_OBJ; if(local_result==false)
			{
				local_result = ((C_Fun)F_Fun_.Obj).F_Modifiers[C_Fun.E_fun_mod.NEW];
			}return local_result;
		}
		/// <summary>
		/// Calls give true, while UNKNOWN, VAR, AS and CONST give false. BINARY, INDEX, FIELD and
		/// ARRAY combine all three args and every item, and NEW_OBJ scans its assignment
		/// statements. INT2REAL and the unary operations ask their operand.
		/// </summary>
		public virtual bool M_Has_function_calls()
		{
			CNT_M_Has_function_calls++;
			if(AL4_system.Recursion_counter>128)throw new TooDeepRecursionException();
			AL4_system.Recursion_counter++;
			bool local_result=false;
			Ref_obj v_xe =NoneObj_C_Expr.hard_link;
			Ref_obj v_xs=C_Statement.NoneObj_C_Statement.hard_link;
			try
			{
				switch(F_Operation)
				{
					case 0:
					case 5:
					case 10:
					case 11:
						break;
					case 1:
					case 6:
					case 7:
					case 9:
						// The || stops calling further operands once one reports a call, but the
						// item loop still runs to its end.
						local_result = ((C_Expr)F_Arg1_.Obj).M_Has_function_calls(); local_result = local_result || ((C_Expr)F_Arg2_.Obj).M_Has_function_calls(); local_result = local_result || ((C_Expr)F_Arg3_.Obj).M_Has_function_calls();
						for(int _lvto=F_Items_.Count,v_i=0; v_i<_lvto; v_i++)
						{
							v_xe = F_Items_[v_i].Obj.Assign_hard(v_xe); local_result = local_result || ((C_Expr)v_xe.Obj).M_Has_function_calls();
						}break;
					case 2:
					case 3:
					case 4:
						local_result = true;
						break;
					case 8:
						for(int _lvto2=F_Assignments_.Count,v_i=0; v_i<_lvto2; v_i++)
						{
							v_xs = F_Assignments_[v_i].Obj.Assign_hard(v_xs); local_result = ((C_Statement)v_xs.Obj).M_Has_function_calls(); if(local_result)
							{
								// Returning inside try still runs the finally, which releases v_xe
								// and v_xs and decrements the counter.
								return local_result; 
							}
						}break;
					case 12:
					case 13:
					case 14:
					case 15:
						local_result = ((C_Expr)F_Arg1_.Obj).M_Has_function_calls();
						break;
				}return local_result;
			}catch(TooDeepRecursionException x){AL4_system.Any_exception(x);if(AL4_system.Recursion_counter>1)throw;return false;}finally{
				AL4_system.Recursion_counter--;v_xe.Ref_dec_hard();v_xs.Ref_dec_hard();
			}
		}
		/// <summary>
		/// Parses one expression through M_Recognize, applies postfix chains, then checks its type
		/// kind against X_K. Type errors are suppressed while the current function is
		/// F_Dummy_compile.
		/// </summary>
		public static Ref_obj M_Recognize_typed(Ref_obj X_Parse,int X_K)
		{
			CNT_M_Recognize_typed++;
			Ref_obj v_e =NoneObj_C_Expr.hard_link;
			int v_pos_save=0;
			try
			{
				// The start position is kept so errors can point at the beginning of the
				// expression rather than where parsing stopped.
				v_pos_save = ((C_Parser)X_Parse.Obj).F_Pos;
				v_e = M_Recognize(X_Parse).Obj.Assign_hard(v_e); ((C_Fun)((C_Compiler)M_comp(X_Parse).Obj).F_Current_fun.Obj).F_All_expr.Add_obj_hard(v_e);
				v_e = ((C_Expr)v_e.Obj).M_Chain_operations(X_Parse,false).Obj.Assign_hard(v_e);
				if(AL4_system.Is_none(((C_Expr)v_e.Obj).M_Type_expr())&&!((C_Fun)((C_Compiler)((C_Parser)X_Parse.Obj).M_Compiler().Obj).F_Current_fun.Obj).F_Dummy_compile)
				{
					// F_Pos is rewound only while the error is reported, and the finally restores
					// it, so parsing continues after the expression.
					int v_xpos=((C_Parser)X_Parse.Obj).F_Pos;
					try
					{
						((C_Parser)X_Parse.Obj.write).F_Pos=v_pos_save;((C_Parser)X_Parse.Obj).M_Err("Waiting expression of type "+C_Type.Names_E_kind_type[X_K]+" but there is no value found: "+((C_Parser)X_Parse.Obj).M_Next20());return v_e;
					}
					finally
					{
						((C_Parser)X_Parse.Obj.write).F_Pos=v_xpos;
					}
				}
				// A BYTE-kind expression is accepted when X_K is 1.
				if(X_K==1&&((C_Type)((C_Expr)v_e.Obj).M_Type_expr().Obj).F_Kind==C_Type.E_kind_type.BYTE)
				{
					return v_e; 
				}
				// An INT-kind expression is accepted when X_K is 2. A constant is converted in
				// place: for example, constant 3 gets F_Real_c 3 and the type F_TYPE_REAL.
				if(X_K==2&&((C_Type)((C_Expr)v_e.Obj).M_Type_expr().Obj).F_Kind==C_Type.E_kind_type.INT)
				{
					if(((C_Expr)v_e.Obj).F_Operation==C_Expr.E_operation.CONST)
					{
						((C_Var)((C_Expr)v_e.Obj.write).F_Var_arg.Obj.write).F_Real_c = ((C_Var)((C_Expr)v_e.Obj).F_Var_arg.Obj).F_Int_c; ((C_Var)((C_Expr)v_e.Obj.write).F_Var_arg.Obj.write).F_Type_ = ((C_Compiler)((C_Parser)X_Parse.Obj).M_Compiler().Obj).F_TYPE_REAL.Obj.Assign_weak(((C_Var)((C_Expr)v_e.Obj.write).F_Var_arg.Obj.write).F_Type_);
					}return v_e;
				}
				// A kind mismatch is reported, but v_e is still returned so parsing can go on.
				if(((C_Type)((C_Expr)v_e.Obj).M_Type_expr().Obj).F_Kind!=X_K&&!((C_Fun)((C_Compiler)((C_Parser)X_Parse.Obj).M_Compiler().Obj).F_Current_fun.Obj).F_Dummy_compile)
				{
					int v_xpos2=((C_Parser)X_Parse.Obj).F_Pos;
					try
					{
						((C_Parser)X_Parse.Obj.write).F_Pos=v_pos_save;((C_Parser)X_Parse.Obj).M_Err("Waiting expression of type "+C_Type.Names_E_kind_type[X_K]+" but expression of type "+C_Type.Names_E_kind_type[((C_Type)((C_Expr)v_e.Obj).M_Type_expr().Obj).F_Kind]+" is found: "+((C_Parser)X_Parse.Obj).M_Next20());
					}
					finally
					{
						((C_Parser)X_Parse.Obj.write).F_Pos=v_xpos2;
					}
				}return v_e;
			}catch(System.OutOfMemoryException x){AL4_system.Any_exception(x);if(AL4_system.Recursion_counter>1)throw;return C_Expr.NoneObj_C_Expr.hard_link;}
		}
		/// <summary>
		/// Searches F_Items_ recursively for a SYSTEM_FUN node whose function has F_System_fun
		/// equal to 30. It returns true as soon as an item itself is such a call, and otherwise
		/// recurses into each item.
		/// </summary>
		public virtual bool M_has_clone_in_chain()
		{
			CNT_M_has_clone_in_chain++;
			if(AL4_system.Recursion_counter>128)throw new TooDeepRecursionException();
			AL4_system.Recursion_counter++;
			bool local_result=false;
			Ref_obj v_e=NoneObj_C_Expr.hard_link;
			try
			{
				for(int _lvto=F_Items_.Count,v_i=0; v_i<_lvto; v_i++)
				{
					v_e = F_Items_[v_i].Obj.Assign_hard(v_e); if(((C_Expr)v_e.Obj).F_Operation==C_Expr.E_operation.SYSTEM_FUN && ((C_Fun)((C_Expr)v_e.Obj).F_Fun_.Obj).F_System_fun==30)
					{
						local_result = true;
						return local_result;
					}local_result = ((C_Expr)v_e.Obj).M_has_clone_in_chain();
				}return local_result;
			}catch(TooDeepRecursionException x){AL4_system.Any_exception(x);if(AL4_system.Recursion_counter>1)throw;return false;}finally{
				AL4_system.Recursion_counter--;v_e.Ref_dec_hard();
			}
		}
		/// <summary>
		/// Reads operands and binary operators in turn, so v_x always holds one more entry than
		/// v_int_items, then has M_Do_priorities reduce them to a single node. Example: "a + b * c"
		/// gives v_x [a, b, c] and v_int_items [PLUS, MULT] before reduction. Returns None when no
		/// operand is found.
		/// </summary>
		public static Ref_obj M_Recognize(Ref_obj X_Parse)
		{
			CNT_M_Recognize++;
			if(AL4_system.Recursion_counter>128)throw new TooDeepRecursionException();
			AL4_system.Recursion_counter++;
			Ref_obj local_result=NoneObj_C_Expr.hard_link;
			Ref_obj v_m=C_Fun.NoneObj_C_Fun.hard_link;
			DynAObj v_x =new DynAObj(NoneObj_C_Expr.hard_link);
			DynAInt v_int_items =new DynAInt();
			bool v_has_string=false;
			int v_i=0;
			int v_j=0;
			Ref_obj v_e=NoneObj_C_Expr.hard_link;
			try
			{
				v_m = ((C_Compiler)M_comp(X_Parse).Obj).F_Current_fun.Obj.Assign_hard(v_m);
				// F_Ending_incl is restored in the inner finally, so nothing done while parsing
				// this expression leaves it changed for the caller.
				bool v_save_ending=((C_Parser)X_Parse.Obj).F_Ending_incl;
				try
				{
					v_x.Clear();v_int_items.Clear();((C_Parser)X_Parse.Obj).M_Skip_sp();
					// A leading double quote or '#' marks the expression as a string candidate;
					// the concatenation check below confirms it.
					if((Convert.ToString('"')+"#").Contains(((C_Parser)X_Parse.Obj).M_Next_char()))
					{
						v_has_string = true; 
					}
					int v_save_pos=((C_Parser)X_Parse.Obj).F_Pos;
					int v_last=((C_Parser)X_Parse.Obj).M_Last();
					// The loop is bounded by the number of characters left, so it cannot run
					// forever if a step consumes no input. It actually stops at a None operand or
					// at the end of the expression.
					for(v_i=v_save_pos; v_i<=v_last; v_i++)
					{
						// v_j is taken before the operand is read, so F_At_pos is its start.
						// F_At_pos is written before the None check; on a None operand the write
						// lands on DummyObj_C_Expr.
						v_j = ((C_Parser)X_Parse.Obj).F_Pos; v_e = M_obtain_operand1(X_Parse).Obj.Assign_hard(v_e); ((C_Fun)v_m.Obj).F_All_expr.Add_obj_hard(v_e);
						((C_Expr)v_e.Obj.write).F_At_pos=v_j;
						if(AL4_system.Is_none(v_e))
						{
							break; 
						}
						v_e = ((C_Expr)v_e.Obj).M_Chain_operations(X_Parse,false).Obj.Assign_hard(v_e); ((C_Fun)v_m.Obj).F_All_expr.Add_obj_hard(v_e);
						if(((C_Expr)v_e.Obj).M_has_clone_in_chain())
						{
							((C_Parser)X_Parse.Obj).M_Err("Any operations or functions should not be applied to a cloned structure and a clone of a structure should not be passed as a parameter"); 
						}
						// Outside the left side of an assignment, a single "=" that is not "==" is
						// reported as a likely mistyped comparison.
						v_x.Add_obj_hard(v_e); if(((C_Fun)v_m.Obj).F_Left_side==false && (((C_Parser)X_Parse.Obj).M_Next_symbol("==")==false && ((C_Parser)X_Parse.Obj).M_Next_symbol("=")))
						{
							((C_Parser)X_Parse.Obj).M_Err("Invalid operation = . May be == should be there: "+((C_Parser)X_Parse.Obj).M_Next20());
						}
						if(((C_Parser)X_Parse.Obj).M_End_of_expr())
						{
							break; 
						}
						// AND_B, OR_B and XOR_B make the current class run M_Detect(3), while AND
						// and OR flag the compiler's F_And_or_operations_present.
						v_int_items.Add(((C_Parser)X_Parse.Obj).M_Binary_op());
						if(new FixAInt(new int[]
						{
							5,
							6,
							7
						}).Contains(v_int_items[v_int_items.Count - 1]))
						{
							((C_Type)((C_Compiler)M_comp(X_Parse).Obj).F_Current_class.Obj).M_Detect(3);
						}
						else if(new FixAInt(new int[]
						{
							8,
							9
						}).Contains(v_int_items[v_int_items.Count - 1]))
						{
							((C_Compiler)M_comp(X_Parse).Obj.write).F_And_or_operations_present = true;
						}
					}if(v_x.Count==0)
					{
						((C_Parser)X_Parse.Obj).M_Err("Waiting for expression but: "+((C_Parser)X_Parse.Obj).M_Next20());return local_result;
					}
					// Only a warning: the expression is still compiled.
					if(v_x.Count >= 100)
					{
						((C_Parser)X_Parse.Obj).M_Warn("Too many operands in an expression (can cause problems compiling it due to a too deep recursion)");
					}
					// The string flag survives only if every operator is CONCAT. With no operators
					// at all, it stays true.
					if(v_has_string)
					{
						for(v_i=0; v_i<=v_int_items.Count - 1; v_i++)
						{
							if(!(v_int_items[v_i]==20))
							{
								v_has_string = false; break;
							}
						}
					}
					// Operator i sits between v_x[i] and v_x[i+1], so each non-STR operand on
					// either side of a CONCAT is wrapped by M_apply_S. This happens in output or
					// test functions and in all-concatenation string expressions.
					if(((C_Fun)v_m.Obj).F_Compiling_output || ((C_Fun)v_m.Obj).F_Is_test || v_has_string)
					{
						for(v_i=0; v_i<=v_int_items.Count - 1; v_i++)
						{
							if(v_int_items[v_i]==20 && ((C_Type)((C_Expr)v_x[v_i].Obj).M_Type_expr().Obj).F_Kind != C_Type.E_kind_type.STR)
							{
								v_x[v_i] = M_apply_S(v_x[v_i],X_Parse).Obj.Assign_hard(v_x[v_i]);
							}
							if(v_int_items[v_i]==20 && ((C_Type)((C_Expr)v_x[v_i + 1].Obj).M_Type_expr().Obj).F_Kind != C_Type.E_kind_type.STR)
							{
								v_x[v_i + 1] = M_apply_S(v_x[v_i + 1],X_Parse).Obj.Assign_hard(v_x[v_i + 1]);
							}
						}
					}
					// Errors during reduction are suppressed for dummy compiles, and the finally
					// restores the previous setting even if reduction throws.
					bool v_save_ignores=((C_Parser)X_Parse.Obj).F_Ignore_errors;
					try
					{
						((C_Parser)X_Parse.Obj.write).F_Ignore_errors = ((C_Fun)v_m.Obj).F_Dummy_compile;
						((C_Parser)X_Parse.Obj).M_Do_priorities(new FixAStr(new string[]
						{
							" ",
							"*",
							"+",
							"^",
							"|",
							"I",
							"<",
							"L",
							"&&",
							"||"
						}),v_x,v_int_items);
					}
					finally
					{
						((C_Parser)X_Parse.Obj.write).F_Ignore_errors = v_save_ignores;
					}
				
					// A correct reduction leaves exactly one node; more than one is reported as an
					// internal error.
					if(v_x.Count >= 2)
					{
						((C_Parser)X_Parse.Obj).M_Err("Internal error: expression is not reduced");
					}
					// Only a BINARY root gets its type computed here; other roots carry their type
					// already.
					local_result = v_x[0].Obj.Assign_hard(local_result); if(((C_Expr)local_result.Obj).F_Operation==C_Expr.E_operation.BINARY)
					{
						((C_Expr)local_result.Obj.write).F_Type_obj_ = ((C_Expr)local_result.Obj).M_calculate_type(M_comp(X_Parse)).Obj.Assign_weak(((C_Expr)local_result.Obj.write).F_Type_obj_);
					}
				}
				finally
				{
					((C_Parser)X_Parse.Obj.write).F_Ending_incl = v_save_ending;
				}

				
				// Under optimization "a", a constant expression outside test functions has its
				// child nodes removed from the class's constant list, and the root is added to
				// F_Constant_expr with F_Is_const set.
				if(((C_Fun)v_m.Obj).F_Is_test==false && ((C_Compiler)M_comp(X_Parse).Obj).F_Optimizations.Contains("a") && ((C_Expr)local_result.Obj).M_Is_constant_expr())
				{
					((C_Expr)local_result.Obj).M_remove_children_from_const_expr(((C_Compiler)M_comp(X_Parse).Obj).F_Current_class); ((C_Expr)local_result.Obj.write).F_Is_const = true; ((C_Type)((C_Compiler)M_comp(X_Parse).Obj.write).F_Current_class.Obj.write).F_Constant_expr.Add_obj_hard(local_result);
				}


				return local_result;
			}catch(System.OutOfMemoryException x){AL4_system.Any_exception(x);if(AL4_system.Recursion_counter>1)throw;return C_Expr.NoneObj_C_Expr.hard_link;}
			catch(TooDeepRecursionException x){AL4_system.Any_exception(x);if(AL4_system.Recursion_counter>1)throw;return C_Expr.NoneObj_C_Expr.hard_link;}
			finally
			{
				// Releases every local reference whatever the exit path, including the early None
				// return when no operand was found.
				AL4_system.Recursion_counter--;v_m.Ref_dec_hard();v_x.Release_objects_hard();v_int_items.Dispose();v_e.Ref_dec_hard();
			}
		}
	}
}
