/*
 * Part of a generator class that turns parsed expressions into C# source text. It builds constant
 * array literals from the expression's item list and `new` calls for object creation. It also
 * strips one pair of enclosing brackets from generated text. `M_gen_new_obj` also records the
 * expression in `F_new_init` for later use by the generator.
 */
using System;

using AL4;

namespace AL4_project {
	public partial class C_Generator : AL4_object {
		public string F_spaces = "";
		public string F_LOGGING_RESET = "";
		public string F_use_profiler = "";
		public string F_RTTI_prefix = "";

		public virtual string M_gen_const_array(Ref_obj X_E) {
			// Each method first increments its own call counter; the empty branch does nothing.
			if (++CNT_M_gen_const_array == 0) {
			}
			string Result = "";
			DynAStr Types = new DynAStr();
			// A reusable hard reference holding the current item. Each `Assign_hard` replaces it,
			// and `finally` releases the last one.
			Ref_obj Old_next_arr = C_Expr.NoneObj_C_Expr.hard_link;
			try {
				switch (((C_Type)((C_Expr)X_E.Obj).M_Type_expr().Obj).F_Kind) {
					case 0:
						Types.Add("Bool");
						Types.Add("bool");
						break;
					case 4:
					case 6:
						Types.Add("Byte");
						Types.Add("byte");
						break;
					case 1:
						Types.Add("Int");
						Types.Add("int");
						break;
					case 2:
						Types.Add("Real");
						Types.Add("double");
						break;
					case 3:
						Types.Add("Str");
						Types.Add("string");
						break;
					case 5:
					case 7:
						((C_Compiler)F_Comp.Obj).M_Error("Constant array of objects?");
						break;
				}
				// `Types[1]` is the C# element keyword chosen above, for example `int` for kind 1.
				Result = "new " + Types[1] + "[]{";
				for(int I = ((C_Expr)X_E.Obj).F_Items_.Count, Stop_0 = I, i = 0; i < Stop_0; i=i+1) {
					Old_next_arr = ((C_Expr)X_E.Obj).F_Items_[i].Obj.Assign_hard(Old_next_arr);
					Result = Result + this.M_gen_expr(Old_next_arr) + ", ";
				}
				// Drops the trailing ", " before closing. For example, items a and b give "new
				// int[]{a, b, " and then "new int[]{a, b}".
				Result = AL4_system.Substring(Result, 0, Result.Length-1 - 2) + "}";
				return Result;
			}
			catch(OutOfMemoryException AL4_drop_var) {
				AL4_system.Any_exception(AL4_drop_var);
				// Below the outermost recursion level, the out-of-memory error is rethrown rather
				// than swallowed.
				if (AL4_system.Recursion_counter > 1) throw;
				return "";
			}
			finally {
				Types.Dispose();
				Old_next_arr.Ref_dec_hard();
			}
		}

		public virtual string M_gen_new_obj(Ref_obj X_E) {
			if (++CNT_M_gen_new_obj == 0) {
			}
			string Result = "";
			this.F_new_init = X_E.Obj.Assign_hard(this.F_new_init);
			Result = ((C_Type)((C_Expr)X_E.Obj).F_Type_obj_.Obj).F_Final_name + ".New()";
			// Structures are created through their enclosing class, as in "Outer.Inner.New()".
			if (((C_Type)((C_Expr)X_E.Obj).F_Type_obj_.Obj).F_Kind == C_Type.E_kind_type.STRUCTURE) {
				Result = ((C_Type)((C_Type)((C_Expr)X_E.Obj).F_Type_obj_.Obj).F_In_class_.Obj).F_Final_name + "." + Result;
			}
			return Result;
		}

		public static string M_remove_br(string X_S) {
			if (++CNT_M_remove_br == 0) {
			}
			string Result = "";
			string AL4_10_tmp = "";
			bool AL4_11_tmp = false;
			int AL4_12_tmp = 0;
			int Count = 0;
			// Only text starting with "(" can lose brackets.
			if (!AL4_system.Single_symbol(X_S, 0).Equals("(")) {
				Result = X_S;
				return Result;
			}
			AL4_10_tmp = X_S;
			AL4_11_tmp = false;
			AL4_12_tmp = 0;
			int Start_13_tmp = 0;
			int Stop_14_tmp = AL4_10_tmp.Length-1;
			Count = Start_13_tmp;
			for(; !(Count > Stop_14_tmp); Count=Count+1) {
				// Inside a quoted string, characters are masked as "*" in the copy, so brackets
				// inside literals are not counted.
				if (AL4_11_tmp) {
					if (AL4_system.Single_symbol(AL4_10_tmp, Count).Equals("\""+"")) {
						AL4_11_tmp = false;
					}
					AL4_10_tmp = AL4_system.Replace_symbol(AL4_10_tmp, Count, "*");
				}
				if (!AL4_11_tmp && (AL4_system.Single_symbol(AL4_10_tmp, Count).Equals("\""+""))) {
					AL4_11_tmp = true;
				}
				int AL4_15_tmp = -1;
				string AL4_16_tmp = AL4_system.Single_symbol(AL4_10_tmp, Count);
				switch(($"{AL4_16_tmp}"+"\0")[0]) {
					case '(':
						if (AL4_16_tmp == "(") AL4_15_tmp = 0;
						break;
					case ')':
						if (AL4_16_tmp == ")") AL4_15_tmp = 1;
						break;
				}
				switch(AL4_15_tmp) {
					case 0:
						AL4_12_tmp = AL4_12_tmp+1;
						break;
					case 1:
						AL4_12_tmp = AL4_12_tmp-1;
						if (AL4_12_tmp != 0) {
							break;
						}
						// Brackets are stripped only when the first "(" closes at the last
						// character. "((a))" becomes "(a)", while "(a)+(b)" closes early and is
						// returned unchanged.
						if (Count == AL4_10_tmp.Length-1) {
							Result = AL4_system.Substring(X_S, 1, X_S.Length-1 - 1);
							return Result;
						}
						Result = X_S;
						return Result;
				}
			}
			Result = X_S;
			return Result;
		}

		public virtual void M_CONSTRUCT() {
			if (++CNT_M_CONSTRUCT == 0) {
			}
		}
	}
}
