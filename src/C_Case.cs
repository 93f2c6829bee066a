/*
 * Represents a statement whose work kind is CASE, holding a condition, a list of C_Var values, two
 * range expressions, a formatted expression and a top-case flag. M_Provide_int_values and
 * M_Provide_str_values each build a cached list from the constant entries of F_Values, copying
 * F_Int_c or F_Str_c; the two caches fill independently. New sets every inherited statement field
 * to a none or zero default before the case fields. The none subclass overrides both provide
 * methods with empty bodies, so its caches stay empty.
 */
namespace AL4_project
{
	using AL4;

	public class C_Case : C_Statement
	{
		public static Noneclass_C_Case NoneObj_C_Case;
		public static Noneclass_C_Case DummyObj_C_Case;
		public AL4.Ref_obj F_Condition;
		public AL4.DynAObj F_Values;
		public AL4.Ref_obj F_Range1;
		public AL4.Ref_obj F_Range2;
		public AL4.Ref_obj F_Formatted;
		public bool F_Top_case;
		public AL4.DynAInt F_Int_values;
		public AL4.DynAStr F_Str_values;
		public static AL4.FixAStr DATA = new AL4.FixAStr(new string[3] {"*/", "", ""});
		private static int CNT_M_Provide_int_values;
		private static int CNT_M_Provide_str_values;

		public new C_Case Write
		{
			get { return (C_Case) write; }
			set { write = value; }
		}

		public static AL4.Ref_obj New()
		{
			C_Case NEW__ = new C_Case();
			NEW__.hard_link = new AL4.Ref_obj(NEW__, 2);
			NEW__.weak_link = new AL4.Ref_obj(NEW__, 1);
			NEW__.Write = NEW__;
			NEW__.F_Function_ = C_Fun.NoneObj_C_Fun.hard_link;
			NEW__.F_Level = 0;
			NEW__.F_Work = C_Statement.E_work.ASSIGN;
			NEW__.F_Block_ = new AL4.DynAObj(C_Statement.NoneObj_C_Statement.hard_link);
			NEW__.F_Line = 0;
			NEW__.F_Index_in_fun = 0;
			NEW__.F_Inline_index = "";
			NEW__.F_Total_stmt = 0;
			NEW__.F_Native_f = 0;
			NEW__.F_Condition = C_Expr.NoneObj_C_Expr.hard_link;
			NEW__.F_Values = new AL4.DynAObj(C_Var.NoneObj_C_Var.hard_link);
			NEW__.F_Range1 = C_Expr.NoneObj_C_Expr.hard_link;
			NEW__.F_Range2 = C_Expr.NoneObj_C_Expr.hard_link;
			NEW__.F_Formatted = C_Expr.NoneObj_C_Expr.hard_link;
			NEW__.F_Top_case = false;
			NEW__.F_Int_values = new AL4.DynAInt();
			NEW__.F_Str_values = new AL4.DynAStr();
			// Overrides the ASSIGN set above, so every new case ends with F_Work equal to CASE.
			NEW__.F_Work = C_Statement.E_work.CASE;
			return NEW__.hard_link;
		} // End of New

		public static AL4.Ref_obj New_owned(AL4.Ref_obj owner)
		{
			AL4.Ref_obj i = New();
			i.Obj.Owned_by(owner);
			return i;
		} // End of New_owned

		public static void init_class_C_Case()
		{
			NoneObj_C_Case = (Noneclass_C_Case) (Noneclass_C_Case.New().Obj);
			DummyObj_C_Case = (Noneclass_C_Case) (Noneclass_C_Case.New().Obj);
			NoneObj_C_Case.write = DummyObj_C_Case;
		} // End of init_class_C_Case

		/// <summary>
		/// The base none object is C_Statement's none object, which ties this placeholder to its
		/// parent class's placeholder.
		/// </summary>
		public override AL4.AL4_object NONE_base_obj() { return C_Statement.NoneObj_C_Statement; }
		public override AL4.Ref_obj NONE_obj_instance() { return NoneObj_C_Case.hard_link; }
		public virtual void M_Provide_int_values()
		{
			if((CNT_M_Provide_int_values += 1) == 0) { }
			AL4.Ref_obj VAL_ = C_Var.NoneObj_C_Var.hard_link;

			try
			{
	//------------ LOC ----------------------For loop with INC 1
				if(F_Int_values.Count > 0) { return; }
				int ii__ = F_Values.Count;
				for(int i = 0; i < ii__; i += 1)
				{	// FOR start of body part
					VAL_ = F_Values[i].Obj.Assign_hard(VAL_);
					// Non-constant values are skipped, so positions in F_Int_values do not line up
					// with F_Values: for values const 3, variable x, const 7 the list becomes 3,
					// 7.
					if(!((C_Var) VAL_.Obj).F_Is_const) { continue; }
					F_Int_values.Add(((C_Var) VAL_.Obj).F_Int_c);
				}	// End of for
			}
			catch(System.OutOfMemoryException Used_exception)
			{
				AL4.AL4_system.Any_exception(Used_exception);
				// At the outermost level the out-of-memory error is reported and swallowed,
				// leaving F_Int_values with whatever entries were added before it.
				if(AL4.AL4_system.Recursion_counter > 1) { throw; }
			}
			finally { VAL_.Ref_dec_hard(); }
		} // End of M_Provide_int_values

		public virtual void M_Provide_str_values()
		{
			if((CNT_M_Provide_str_values += 1) == 0) { }
			AL4.Ref_obj VAL_ = C_Var.NoneObj_C_Var.hard_link;

			try
			{
	//------------ LOC ----------------------For loop with INC 1
				if(F_Str_values.Count > 0) { return; }
				int ii__ = F_Values.Count;
				for(int i = 0; i < ii__; i += 1)
				{	// FOR start of body part
					VAL_ = F_Values[i].Obj.Assign_hard(VAL_);
					if(!((C_Var) VAL_.Obj).F_Is_const) { continue; }
					// This is the same scan as M_Provide_int_values but copies F_Str_c. Each
					// element of F_Values is cast to C_Var, so a non-C_Var entry throws
					// InvalidCastException, which this handler does not catch.
					F_Str_values.Add(((C_Var) VAL_.Obj).F_Str_c);
				}	// End of for
			}
			catch(System.OutOfMemoryException Used_exception)
			{
				AL4.AL4_system.Any_exception(Used_exception);
				if(AL4.AL4_system.Recursion_counter > 1) { throw; }
			}
			finally { VAL_.Ref_dec_hard(); }
		} // End of M_Provide_str_values

	} // End of C_Case


	public class Noneclass_C_Case : C_Case
	{
		public new static AL4.Ref_obj New()
		{
			Noneclass_C_Case NEW__ = new Noneclass_C_Case();
			NEW__.hard_link = new AL4.Ref_obj(NEW__, 2);
			NEW__.weak_link = new AL4.Ref_obj(NEW__, 1);
			NEW__.Write = NEW__;
			NEW__.F_Work = C_Statement.E_work.CASE;
			return NEW__.hard_link;
		} // End of New

		public override void Erase() { }
		public new void Init_none()
		{
			Noneclass_C_Case i = this;
			i.Is_NONE_object = true;
			i.F_Function_ = C_Fun.NoneObj_C_Fun.hard_link;
			i.F_Level = 0;
			i.F_Work = C_Statement.E_work.ASSIGN;
			i.F_Block_ = new AL4.DynAObj(C_Statement.NoneObj_C_Statement.hard_link);
			i.F_Line = 0;
			i.F_Index_in_fun = 0;
			i.F_Inline_index = "";
			i.F_Total_stmt = 0;
			i.F_Native_f = 0;
			i.F_Condition = C_Expr.NoneObj_C_Expr.hard_link;
			i.F_Values = new AL4.DynAObj(C_Var.NoneObj_C_Var.hard_link);
			i.F_Range1 = C_Expr.NoneObj_C_Expr.hard_link;
			i.F_Range2 = C_Expr.NoneObj_C_Expr.hard_link;
			i.F_Formatted = C_Expr.NoneObj_C_Expr.hard_link;
			i.F_Int_values = new AL4.DynAInt();
			i.F_Str_values = new AL4.DynAStr();
		} // End of Init_none

		public override void M_Provide_int_values()
		{}

		public override void M_Provide_str_values()
		{}

	} // End of Noneclass_C_Case

} // End of namespace AL4_project
