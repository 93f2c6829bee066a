/*
 * Turns a parsed expression tree into C# source text. M_gen_expr is the entry point: it dispatches
 * on the expression's operation code to M_gen_binary, M_gen_fun_call and other generators, which
 * call M_gen_expr again for each operand, so the text is built by recursion over the tree. State
 * shared across calls lives in the generator fields: F_o holds the emitted lines,
 * F_line_current_statement marks where the current statement starts, and F_is_left_side,
 * F_close_br and F_level_expr are changed for a nested call and restored in finally blocks. An
 * empty string returned by a generator signals failure, and M_gen_expr reports it through the
 * compiler with the expression's source position.
 */
namespace AL4_project
{
using System;
using AL4;

public partial class C_Generator : AL4.AL4_object
{
	/// <summary>
	/// Compiler that owns this generator; gives the current class and function, error reporting,
	/// and the NONE constant and THIS expression that operands are compared against.
	/// </summary>
	public Ref_obj F_Comp; /*C_Compiler*/
	/// <summary>
	/// Emitted lines of generated code; M_gen_expr inserts pre-assignment statements into it.
	/// </summary>
	public DynAStr F_o=new DynAStr();
	/// <summary>
	/// Nesting depth of M_gen_expr dispatches; raised around each dispatch and put back afterwards.
	/// </summary>
	public int F_level_expr;
	/// <summary>
	/// Cleared by M_gen_binary and M_gen_fun_call while they generate operands and arguments, and
	/// restored in a finally block, so nested subexpressions never see it set.
	/// </summary>
	public bool F_is_left_side;
	public bool F_close_br;
	/// <summary>
	/// Index in F_o of the first line of the statement being generated; lines from here to the end
	/// are moved after any pre-assignments an expression carries.
	/// </summary>
	public int F_line_current_statement;
	/// <summary>
	/// When true, localized string expressions are not replaced by a lookup into
	/// AL4_system.Localize_str.
	/// </summary>
	public bool F_generating_localized_strings;
	static int CNT_M_gen_expr;
	public virtual string M_gen_expr(Ref_obj X_E /*C_Expr*/)
	{
if(CNT_M_gen_expr++==0){}
		// More than 128 nested generator calls, counted in Recursion_counter, raise
		// TooDeepRecursionException; the check sits before the try, so the counter is incremented
		// and later decremented only when the guard passes.
		if (AL4.AL4_system.Recursion_counter > 128)
		{
			throw new AL4.TooDeepRecursionException();
		}
		AL4.AL4_system.Recursion_counter++;
		string T_S="";
		DynAStr T_o=new DynAStr();
		int T_I=0;
		// Holds hard links to the pre-assignments while the expression's own list is cleared; they
		// are released in the outer finally.
		DynAObj T_as=new DynAObj(C_Assign.NoneObj_C_Assign.hard_link);
		Ref_obj T_x=C_Statement.NoneObj_C_Statement.hard_link;
		Ref_obj T_y=C_Assign.NoneObj_C_Assign.hard_link;
		string T_res="";
		string T_name="";
		Ref_obj T_p=C_Parser.NoneObj_C_Parser.hard_link;
		try
		{
		if(((C_Expr)X_E.Obj).F_Before_assign_.Count>0)
		{
			bool _F_close_br=F_close_br;
			try
			{
			F_close_br=false;
			T_o.Clear();
			int d51,d52;
			d51=F_line_current_statement;
			d52=F_o.Count-1;
			T_I=d51;
			// Copies the lines from the statement start to the end into T_o; if the start is past
			// the end, nothing is copied.
			while(!(T_I>d52))
			{
			if(true)
			{
			T_o.Add(F_o[T_I]) ; }
			T_I++;
			}
			int d54,d55;
			d54=F_o.Count-1;
			d55=F_line_current_statement;
			T_I=d54;
			// Deletes from the end backwards, so indices not yet visited stay valid.
			while(!(T_I<d55))
			{
			if(true)
			{
			if(T_I>=0&&T_I<F_o.Count)F_o.Delete(T_I);
			 }
			T_I--;
			}
			T_as.Clear();
			int d57,d58;
			d57=((C_Expr)X_E.Obj).F_Before_assign_.Count;
			d58=0;
			while(d58<d57)
			{
			if(true)
			{
			T_x=((C_Expr)X_E.Obj).F_Before_assign_[d58].Obj.Assign_hard(T_x);
			T_as.Add_obj_hard(AL4_system.As_obj(T_x,C_Assign.NoneObj_C_Assign.hard_link)) ;
			 }
			d58++;
			}
			((C_Expr)X_E.Obj).F_Before_assign_.Clear() ;
			// Each pre-assignment becomes one line of F_o, in list order.
			int d60,d61;
			d60=T_as.Count;
			d61=0;
			while(d61<d60)
			{
			if(true)
			{
			T_y=T_as[d61].Obj.Assign_hard(T_y);
			F_o.Add(M_generate_assign(T_y)) ; }
			d61++;
			}
			// Moves the statement start past the new assignments, so a later pre-assignment in the
			// same statement lands after them and before the statement's own lines.
			F_line_current_statement=F_o.Count;
			int d64,d65;
			d64=T_o.Count;
			d65=0;
			while(d65<d64)
			{
			if(true)
			{
			T_res=T_o[d65];
			F_o.Add(T_res) ; }
			d65++;
			}
			int d66,d67;
			d66=T_as.Count;
			d67=0;
			// The assignments are put back into F_Before_assign_ as weak links, so the expression
			// still lists them after T_as's hard links are released.
			while(d67<d66)
			{
			if(true)
			{
			T_y=T_as[d67].Obj.Assign_hard(T_y);
			((C_Expr)X_E.Obj.write).F_Before_assign_.Add_obj_weak(T_y) ;
			 }
			d67++;
			}
			}
			finally
			{
			F_close_br=_F_close_br;
			}
		}
		// A localized string becomes an index into AL4_system.Localize_str, offset by the current
		// class's First_localize_item; the replace marker and the dispatch are then skipped.
		if (((C_Expr)X_E.Obj).F_Localize_n.Equals("")==false 
		&& !F_generating_localized_strings)
		{
		T_S="AL4_system.Localize_str["+AL4_system.Str(((C_Expr)X_E.Obj).F_Localize_i)+" + "+((C_Type)((C_Compiler)F_Comp.Obj).F_Current_class.Obj).F_Final_name+".First_localize_item]"; 
		return T_S;
		}
		if (((C_Expr)X_E.Obj).F_Replace_index.Equals("")==false)
		{
		T_S="/*R:"+((C_Expr)X_E.Obj).F_Replace_index+"*/"; 
		}
		int d72;
		d72=F_level_expr;
		try
		{
		F_level_expr++;
		switch(((C_Expr)X_E.Obj).F_Operation)
		{
		case 1: /*binary operation*/
		T_S+=M_gen_binary(X_E); break;
		case 2: case 3: case 4: /*call*/
		T_S+=M_gen_fun_call(X_E); break;
		case 5: /*variable*/
		T_name=M_gen_variable(X_E);
		if (T_name.Equals("this"))
		{
		// The current object is emitted as THIS.hard_link rather than this.
		T_name="THIS.hard_link";
		}
		T_S+=T_name; 
		break;
		case 6: /*index*/
		T_S+=M_gen_index(X_E); break;
		case 7: /*field*/
		T_S+=M_gen_field(X_E); break;
		case 8: /*new obj*/
		T_S+=M_gen_new_obj(X_E); break;
		case 9: /*array*/
		T_S+=M_gen_array(X_E); break;
		case 10: /*as_obj*/
		T_S+=M_gen_as_obj(X_E); break;
		case 11: /*const*/
		T_S+=M_gen_const(X_E); 
		if(((C_Expr)X_E.Obj).F_Calculated)
		{
		T_S+="/*CALC:"+AL4_system.Str(((C_Expr)X_E.Obj).F_Total_const)+"*/";
		}
		break;
		case 12: /*Int2Real()*/
		// The operand is cast, so that an operation whose operands are both Int2Real is done in double.
		T_S="(double)"+M_gen_expr(((C_Expr)X_E.Obj).F_Arg1_); break;
		case 13: /*~*/
		T_S="~"+M_gen_expr(((C_Expr)X_E.Obj).F_Arg1_); break;
		case 14: /*!*/
		T_S="!"+M_gen_expr(((C_Expr)X_E.Obj).F_Arg1_); break;
		case 15: /*-*/
		// The bracket makes the minus apply to the whole operand, such as -(a - b).
		T_S="-("+M_gen_expr(((C_Expr)X_E.Obj).F_Arg1_)+")"; break;
		case 0:
		((C_Compiler)F_Comp.Obj).M_Error("Generating unknown operation");break;
		}
		// An empty result means a generator failed. The parser's Line and Pos are moved to the
		// expression's position so that M_Next20 shows the source text there, and both are
		// restored in nested finally blocks.
		if (T_S.Equals(""))
		{
		T_p=((C_Type)((C_Compiler)F_Comp.Obj).F_Current_class.Obj).F_Parse.Obj.Assign_hard(T_p);
		int d74,d76;
		d74=((C_Parser)T_p.Obj).F_Line;
		try
		{
		((C_Parser)T_p.Obj.write).F_Line=((C_Expr)X_E.Obj).F_At_line;
		d76=((C_Parser)T_p.Obj).F_Pos;
		try
		{
		((C_Parser)T_p.Obj.write).F_Pos=((C_Expr)X_E.Obj).F_At_pos;
		((C_Compiler)F_Comp.Obj).M_Error("Error generating expression ("+M_operation_descr(X_E)+"):"+((C_Parser)T_p.Obj).M_Next20());
		}
		finally
		{
		((C_Parser)T_p.Obj.write).F_Pos=d76;
		}
		}
		finally
		{
		((C_Parser)T_p.Obj.write).F_Line=d74;
		}
		}
		}
		finally
		{
		F_level_expr=d72;
		}
		return T_S;
		}
		catch(System.OutOfMemoryException X_exc)
		{
			// Any_exception is called, then the exception is rethrown to the enclosing generator
			// calls; only the outermost call, with the counter at 1, swallows it and returns "".
			AL4_system.Any_exception(X_exc);
			if(AL4_system.Recursion_counter>1) throw; else return "";
		}
		catch(AL4.TooDeepRecursionException X_exc)
		{
			AL4_system.Any_exception(X_exc);
			if(AL4_system.Recursion_counter>1) throw; else return "";
		}
		finally
		{
			// Runs on every exit, including returns and rethrows, which keeps Recursion_counter
			// balanced with the increment above.
			AL4_system.Recursion_counter--;
			T_o.Dispose();
			T_as.Release_objects_hard();
			T_x.Ref_dec_hard();
			T_y.Ref_dec_hard();
			T_p.Ref_dec_hard();
		}
	}
	static int CNT_M_operation_descr;
	/// <summary>
	/// Builds a one-line diagnostic description of an expression for error messages, recursing into
	/// unary operands under the same depth guard as M_gen_expr.
	/// </summary>
	public static string M_operation_descr(Ref_obj X_E /*C_Expr*/)
	{
if(CNT_M_operation_descr++==0){}
		if (AL4.AL4_system.Recursion_counter > 128)
		{
			throw new AL4.TooDeepRecursionException();
		}
		AL4.AL4_system.Recursion_counter++;
		try
		{
		string T_S="";
		// The operation name is looked up before the NONE check, so a NONE expression still
		// reports its operation's name.
		T_S="Operation="+C_Expr.Names_E_operation[((C_Expr)X_E.Obj).F_Operation];
		if (AL4_system.Is_none(X_E))
		{
		T_S+=", NONE";
		return T_S;
		}
		int d51;
		d51=((C_Expr)X_E.Obj).F_Operation;
		switch(d51)
		{
		case 1:
		T_S+=", Sign="+C_Expr.Names_E_bin[((C_Expr)X_E.Obj).F_Sign];break;
		case 2:
		case 3:
		case 4:
		T_S+=", Fun_="+((C_Fun)((C_Expr)X_E.Obj).F_Fun_.Obj).M_Whole_name();
		break;
		case 11:
		T_S+=", Var_arg=CONST, Value:"; 
		int d52;
		// Constants are printed by their type's kind: 0 as TRUE or FALSE, 1, 4 and 6 as integers,
		// 2 as real, and 3 in double quotes; kinds 5 and 7 add nothing after "Value:".
		d52=((C_Type)((C_Var)((C_Expr)X_E.Obj).F_Var_arg.Obj).F_Type_.Obj).F_Kind;
		switch(d52)
		{
		case 0:
		T_S+=M_bool_to_str(((C_Var)((C_Expr)X_E.Obj).F_Var_arg.Obj).F_Bool_c); break;
		case 1: case 4: case 6:
		T_S+=AL4_system.Str(((C_Var)((C_Expr)X_E.Obj).F_Var_arg.Obj).F_Int_c); break;
		case 2:
		T_S+=AL4_system.Str(((C_Var)((C_Expr)X_E.Obj).F_Var_arg.Obj).F_Real_c); break;
		case 3:
		T_S+="\""+((C_Var)((C_Expr)X_E.Obj).F_Var_arg.Obj).F_Str_c+"\""; break;
		case 5:
		break;
		case 7:
		break;
		}
		break;
		case 5:
		T_S+=", Var_arg="+((C_Var)((C_Expr)X_E.Obj).F_Var_arg.Obj).M_Whole_name();
		T_S+=", Type_.Kind="+C_Type.Names_E_kind_type[((C_Type)((C_Var)((C_Expr)X_E.Obj).F_Var_arg.Obj).F_Type_.Obj).F_Kind];
		break;
		case 12:
		// The operand's description is appended straight after the first part, with no comma,
		// nested inside the sign's brackets.
		T_S+="Int2Real("+M_operation_descr(((C_Expr)X_E.Obj).F_Arg1_)+")"; break;
		case 13:
		T_S+="~("+M_operation_descr(((C_Expr)X_E.Obj).F_Arg1_)+")"; break;
		case 14:
		T_S+="!("+M_operation_descr(((C_Expr)X_E.Obj).F_Arg1_)+")"; break;
		case 15:
		T_S+="-("+M_operation_descr(((C_Expr)X_E.Obj).F_Arg1_)+")"; break;
		case 0:
		break;
		case 6:
		break;
		case 7:
		break;
		case 8:
		break;
		case 9:
		break;
		case 10:
		break;
		}
		return T_S;
		}
		catch(System.OutOfMemoryException X_exc)
		{
			AL4_system.Any_exception(X_exc);
			if(AL4_system.Recursion_counter>1) throw; else return "";
		}
		catch(AL4.TooDeepRecursionException X_exc)
		{
			AL4_system.Any_exception(X_exc);
			if(AL4_system.Recursion_counter>1) throw; else return "";
		}
		finally
		{
			AL4_system.Recursion_counter--;
		}
	}
	static int CNT_M_bool_to_str;
	public static string M_bool_to_str(bool X_V)
	{
if(CNT_M_bool_to_str++==0){}
		string T_S="";
		if(X_V)
		{
		T_S="TRUE";
		return T_S;
		}
		else
		{
		T_S="FALSE";
		return T_S;
		}
	}
	static int CNT_M_gen_binary;
	public virtual string M_gen_binary(Ref_obj X_E /*C_Expr*/)
	{
if(CNT_M_gen_binary++==0){}
		string T_S="";
		Ref_obj T_x=C_Expr.NoneObj_C_Expr.hard_link;
		string T_operation="";
		string T_s="";
		string T_y="";
		try
		{
		bool _F_is_left_side=F_is_left_side;
		try
		{
		F_is_left_side=false;
		// Sign 20 with items joins every item, each generated by M_gen_expr, with " + " inside
		// brackets. With no items, sign 20 falls through to the ordinary two-operand "+".
		if (((C_Expr)X_E.Obj).F_Sign==20
		&& ((C_Expr)X_E.Obj).F_Items_.Count>0)
		{
		T_S="(";
		int d51,d52;
		d51=((C_Expr)X_E.Obj).F_Items_.Count;
		d52=0;
		while(d52<d51)
		{
		T_x=((C_Expr)X_E.Obj).F_Items_[d52].Obj.Assign_hard(T_x);
		T_S=T_S+M_gen_expr(T_x)+" + ";
		d52++;
		}
		// Trims the trailing separator before closing the bracket; the count subtracted is the
		// separator length 3 plus 1, the same pattern as 1+1 for the one-character comma in
		// M_gen_fun_call.
		T_S=AL4_system.Substring(T_S,0,T_S.Length-(1+3))+")";
		return T_S;
		}
		switch(((C_Expr)X_E.Obj).F_Sign)
		{
		case 0: case 20:
		T_operation="+";break;
		case 1:
		T_operation="-";break;
		case 2:
		T_operation="*";break;
		case 3:
		// Division goes through AL4_system.Safe_div, or through Safe_div_int when both operand
		// types are INT. The call is returned unbracketed because it is already a single operand.
		T_S="AL4_system.Safe_div";
		if (((C_Type)((C_Expr)((C_Expr)X_E.Obj).F_Arg1_.Obj).M_Type_expr().Obj).F_Kind==C_Type.E_kind_type.INT 
		&& ((C_Type)((C_Expr)((C_Expr)X_E.Obj).F_Arg2_.Obj).M_Type_expr().Obj).F_Kind==C_Type.E_kind_type.INT)
		{
		T_S+="_int"; 
		}
		T_S=T_S+"("+M_gen_expr(((C_Expr)X_E.Obj).F_Arg1_)+", "+M_gen_expr(((C_Expr)X_E.Obj).F_Arg2_)+")";
		return T_S;
		case 4:
		T_S="AL4_system.Safe_rest("+M_gen_expr(((C_Expr)X_E.Obj).F_Arg1_)+", "+M_gen_expr(((C_Expr)X_E.Obj).F_Arg2_)+")";
		return T_S;
		case 5:
		T_operation="&";break;
		case 6:
		T_operation="|";break;
		case 7:
		T_operation="^";break;
		case 8:
		T_operation="&&";break;
		case 9:
		T_operation="||";break;
		case 16: case 17:
		if (((C_Expr)X_E.Obj).F_Sign==17)
		{
		T_S="!";
		}
		// Membership: sign 17 negates with "!". When the right operand is an ARRAY expression
		// whose type kind is 6, 1, 3 or 4, it becomes a constant array for
		// AL4_system.ArrayContains(array, item); any other right side gets right.Contains(left).
		if (((C_Expr)((C_Expr)X_E.Obj).F_Arg2_.Obj).F_Operation==C_Expr.E_operation.ARRAY
		&& (new FixAInt(new int[]{6,1,3,4}).Contains(((C_Type)((C_Expr)((C_Expr)X_E.Obj).F_Arg2_.Obj).M_Type_expr().Obj).F_Kind)))
		{
		T_S=T_S+"AL4_system.ArrayContains("+M_gen_const_array(((C_Expr)X_E.Obj).F_Arg2_)+", "+M_gen_expr(((C_Expr)X_E.Obj).F_Arg1_)+")"; 
		return T_S;
		}
		T_S=T_S+M_gen_expr(((C_Expr)X_E.Obj).F_Arg2_)+".Contains("+M_gen_expr(((C_Expr)X_E.Obj).F_Arg1_)+")"; 
		return T_S;
		case 18: case 19: /*like*/
		// Like tests call AL4_system.like_str(left, right), and sign 19 negates the call.
		T_S="AL4_system.like_str";
		if (((C_Expr)X_E.Obj).F_Sign==19)
		{
		T_S="!"+T_S;
		}
		T_S=T_S+"("+M_gen_expr(((C_Expr)X_E.Obj).F_Arg1_);
		T_S=T_S+", "+M_gen_expr(((C_Expr)X_E.Obj).F_Arg2_)+")"; 
		return T_S;
		case 10:
		// Comparison signs are handed to M_gen_compare with the matching C# operator text.
		T_S=M_gen_compare(X_E,"=="); /*==*/
		return T_S;
		case 13:
		T_S=M_gen_compare(X_E,"!="); /*!=*/
		return T_S;
		case 11:
		T_S=M_gen_compare(X_E,"<"); /*<*/
		return T_S;
		case 14:
		T_S=M_gen_compare(X_E,"<="); /*<=*/
		return T_S;
		case 12:
		T_S=M_gen_compare(X_E,">"); /*>*/
		return T_S;
		case 15:
		T_S=M_gen_compare(X_E,">="); /*>=*/
		return T_S;
		}
		T_s=M_gen_expr(((C_Expr)X_E.Obj).F_Arg1_);
		T_y=M_gen_expr(((C_Expr)X_E.Obj).F_Arg2_);
		// If either operand produced no text, the whole result is empty, so M_gen_expr reports the
		// failure at this expression.
		if (T_s.Equals("")||T_y.Equals(""))
		{
		T_S="";
		return T_S;
		}
		// The brackets keep the operator's precedence independent of the surroundings, such as (a
		// * (b + c)).
		T_S="("+T_s+" "+T_operation+" "+T_y+")";
		}
		finally
		{
		F_is_left_side=_F_is_left_side;
		}
		return T_S;
		}
		catch(System.OutOfMemoryException X_exc)
		{
			AL4_system.Any_exception(X_exc);
			if(AL4_system.Recursion_counter>1) throw; else return "";
		}
		finally
		{
			T_x.Ref_dec_hard();
		}
	}
	static int CNT_M_gen_compare;
	/// <summary>
	/// Chooses how to compare by the kind of the left operand's type; X_S is the C# operator text.
	/// </summary>
	public virtual string M_gen_compare(Ref_obj X_E /*C_Expr*/,string X_S)
	{
if(CNT_M_gen_compare++==0){}
		string T_S="";
		try
		{
		int l100;
		l100=((C_Type)((C_Expr)((C_Expr)X_E.Obj).F_Arg1_.Obj).M_Type_expr().Obj).F_Kind;
		switch(l100)
		{
		// Kinds 0, 1, 2, 4 and 6, and any kind not listed, use a plain bracketed (left op right).
		case 0: case 1: 
		case 2: case 4: case 6:
		break;
		// For kind 3, which M_operation_descr prints in quotes, == becomes right.Equals(left) and
		// != adds a leading "!". Other operators become (left.CompareTo(right) op 0), where the
		// argument text passes through M_remove_br.
		case 3:
		int l101r;
		int l101t;if(string.Empty+X_S=="==")l101t=0;else
		if(string.Empty+X_S=="!=")l101t=1;else
		l101t=-1;

		l101r=l101t;
		switch(l101r)
		{
		case 0:
		break;
		case 1:
		T_S="!";
		break;
		default:
		T_S="("+M_gen_expr(((C_Expr)X_E.Obj).F_Arg1_);
		T_S=T_S+".CompareTo("+M_remove_br(M_gen_expr(((C_Expr)X_E.Obj).F_Arg2_))+")"+X_S;
		T_S=T_S+"0)"; 
		return T_S;
		}
		T_S=T_S+M_gen_expr(((C_Expr)X_E.Obj).F_Arg2_);
		T_S=T_S+".Equals("+M_remove_br(M_gen_expr(((C_Expr)X_E.Obj).F_Arg1_))+")";
		return T_S;
		// For kinds 5 and 7, NONE on either side turns into an AL4_system.Is_none test of the
		// other side: plain for ==, negated for !=, compared with true for other operators.
		// Otherwise the wrapped .Obj references are compared.
		case 5: case 7:
		if (((C_Expr)((C_Expr)X_E.Obj).F_Arg1_.Obj).F_Var_arg==((C_Compiler)F_Comp.Obj).F_NONE_c)
		{
		int l104r;
		int l104t;if(string.Empty+X_S=="==")l104t=0;else
		if(string.Empty+X_S=="!=")l104t=1;else
		l104t=-1;

		l104r=l104t;
		switch(l104r)
		{
		case 0:
		T_S="AL4_system.Is_none("+M_gen_expr(((C_Expr)X_E.Obj).F_Arg2_)+")"; 
		return T_S;
		case 1:
		T_S="!AL4_system.Is_none("+M_gen_expr(((C_Expr)X_E.Obj).F_Arg2_)+")"; 
		return T_S;
		default:
		T_S="(AL4_system.Is_none("+M_gen_expr(((C_Expr)X_E.Obj).F_Arg2_)+") "+X_S+" true)"; 
		return T_S;
		}
		}
		if (((C_Expr)((C_Expr)X_E.Obj).F_Arg2_.Obj).F_Var_arg==((C_Compiler)F_Comp.Obj).F_NONE_c)
		{
		int l105r;
		int l105t;if(string.Empty+X_S=="==")l105t=0;else
		if(string.Empty+X_S=="!=")l105t=1;else
		l105t=-1;

		l105r=l105t;
		switch(l105r)
		{
		case 0:
		T_S="AL4_system.Is_none("+M_gen_expr(((C_Expr)X_E.Obj).F_Arg1_)+")"; 
		return T_S;
		case 1:
		T_S="!AL4_system.Is_none("+M_gen_expr(((C_Expr)X_E.Obj).F_Arg1_)+")"; 
		return T_S;
		default:
		T_S="(AL4_system.Is_none("+M_gen_expr(((C_Expr)X_E.Obj).F_Arg1_)+")"+X_S+" true)"; 
		return T_S;
		}
		}
		T_S="("+M_gen_expr(((C_Expr)X_E.Obj).F_Arg1_);
		T_S=T_S+".Obj"+X_S+M_gen_expr(((C_Expr)X_E.Obj).F_Arg2_)+".Obj)"; 
		return T_S;
		}
		T_S="("+M_gen_expr(((C_Expr)X_E.Obj).F_Arg1_)+X_S;
		T_S=T_S+M_gen_expr(((C_Expr)X_E.Obj).F_Arg2_)+")";
		return T_S;
		}
		catch(System.OutOfMemoryException X_exc)
		{
			AL4_system.Any_exception(X_exc);
			if(AL4_system.Recursion_counter>1) throw; else return "";
		}
		finally
		{
		}
	}
	static int CNT_M_gen_fun_call;
	/// <summary>
	/// Builds a call as a receiver prefix, the function's name and the argument list.
	/// </summary>
	public virtual string M_gen_fun_call(Ref_obj X_E /*C_Expr*/)
	{
if(CNT_M_gen_fun_call++==0){}
		string T_S="";
		bool T_r=false;
		Ref_obj T_x=C_Var.NoneObj_C_Var.hard_link;
		Ref_obj T_y=C_Expr.NoneObj_C_Expr.hard_link;
		try
		{
		// System functions without a final name are generated entirely by M_gen_system_fun.
		if (((C_Fun)((C_Expr)X_E.Obj).F_Fun_.Obj).F_Final_name.Equals("")&&((C_Fun)((C_Expr)X_E.Obj).F_Fun_.Obj).F_Is_system)
		{
			T_S=M_gen_system_fun(X_E); return T_S;
		}
		else
		if (((C_Fun)((C_Expr)X_E.Obj).F_Fun_.Obj).F_Modifiers[C_Fun.E_fun_mod.STATIC])
		{
		// Static callees are qualified by AL4_system. for system functions or by the declaring
		// class's final name.
		if (((C_Fun)((C_Expr)X_E.Obj).F_Fun_.Obj).F_Is_system)
		{
		T_S="AL4_system."; 
		}
		else
		{
		T_S=T_S+((C_Type)((C_Fun)((C_Expr)X_E.Obj).F_Fun_.Obj).M_Class().Obj).F_Final_name+".";
		}
		}
		else
		if (((C_Expr)X_E.Obj).F_This_!=((C_Compiler)F_Comp.Obj).F_THIS_expr
		&& AL4_system.Is_none(((C_Expr)X_E.Obj).F_This_)==false)
		{
		// Array receivers are called on directly. Other receivers, except in base calls, become
		// THIS. when the variable's first name is THIS, or are otherwise cast from .Obj to their
		// type's final name. T_r records that a receiver was written.
		if (((C_Expr)((C_Expr)X_E.Obj).F_This_.Obj).M_Is_array())
		{
		T_S=M_gen_expr(((C_Expr)X_E.Obj).F_This_)+".";
		}
		else
		if(((C_Expr)X_E.Obj).F_Operation!=C_Expr.E_operation.BASE_FUN)
		{
		if(((C_Var)((C_Expr)((C_Expr)X_E.Obj).F_This_.Obj).F_Var_arg.Obj).F_Names[0].Equals("THIS"))
		{
		T_S="THIS.";
		T_r=true;
		}
		else
		{
		T_S="(("+((C_Type)((C_Expr)((C_Expr)X_E.Obj).F_This_.Obj).M_Type_expr().Obj).F_Final_name;
		T_S=T_S+")("+M_gen_expr(((C_Expr)X_E.Obj).F_This_)+".Obj)).";
		T_r=true;
		}
		}
		}
		// Base calls get "base.". Non-static callees go through Do, with THIS. in front only when
		// the caller is non-static and no receiver was written: an implicit call gives
		// THIS.Do.Name(, and a call on x of type T gives ((T)(x.Obj)).Do.Name(.
		if (((C_Expr)X_E.Obj).F_Operation==C_Expr.E_operation.BASE_FUN)
		{
		T_S+="base.";
		}
		else
		{
		if (((C_Fun)((C_Expr)X_E.Obj).F_Fun_.Obj).F_Modifiers[C_Fun.E_fun_mod.STATIC]==false)
		{
		if (((C_Fun)((C_Compiler)F_Comp.Obj).F_Current_fun.Obj).F_Modifiers[C_Fun.E_fun_mod.STATIC]==false && T_r==false)
		{
		T_S+="THIS."; 
		}
		T_S+="Do.";
		}
		}
		// A trap function is called as Trap_read_ or Trap_write_ plus the field's final name,
		// depending on which trap of its field it is; otherwise it uses its own final name.
		if (((C_Fun)((C_Expr)X_E.Obj).F_Fun_.Obj).F_Modifiers[C_Fun.E_fun_mod.TRAP])
		{
		T_x=((C_Fun)((C_Expr)X_E.Obj).F_Fun_.Obj).F_Trap_field.Obj.Assign_hard(T_x);
		if (((C_Var)T_x.Obj).F_Trap_read_==((C_Expr)X_E.Obj).F_Fun_)
		{
		T_S=T_S+"Trap_read_"+((C_Var)T_x.Obj).M_Final_name()+"(";
		}
		else
		if(((C_Var)T_x.Obj).F_Trap_write_==((C_Expr)X_E.Obj).F_Fun_)
		{
		T_S=T_S+"Trap_write_"+((C_Var)T_x.Obj).M_Final_name()+"(";
		}
		else
		{
		T_S=T_S+((C_Fun)((C_Expr)X_E.Obj).F_Fun_.Obj).F_Final_name+"(";
		}
		}
		else
		{
		T_S=T_S+((C_Fun)((C_Expr)X_E.Obj).F_Fun_.Obj).F_Final_name+"(";
		}
		// Parameter types are read at the argument's position, so F_Param must have an entry for
		// every argument.
		if (((C_Expr)X_E.Obj).F_Items_.Count>0)
		{
		bool _F_is_left_side=F_is_left_side;
		try
		{
		F_is_left_side=false;
		int l106,l107;
		l106=((C_Expr)X_E.Obj).F_Items_.Count;
		l107=0;
		while(l107<l106)
		{
		T_y=((C_Expr)X_E.Obj).F_Items_[l107].Obj.Assign_hard(T_y);
		if (((C_Expr)T_y.Obj).F_Pass_by_ref)
		{
		T_S+="ref ";
		}
		// A NONE argument is replaced by M_gen_none_val of the parameter's type.
		if(((C_Expr)T_y.Obj).F_Var_arg==((C_Compiler)F_Comp.Obj).F_NONE_c)
		{
		T_S+=M_gen_none_val(((C_Var)((C_Fun)((C_Expr)X_E.Obj).F_Fun_.Obj).F_Param[l107].Obj).F_Type_)+",";
		}
		else
		if (((C_Expr)T_y.Obj).F_Operation==C_Expr.E_operation.INDEX && AL4_system.Is_none(((C_Expr)T_y.Obj).F_Arg2_)==false )
		{
		// Index arguments that have a second argument go straight to M_gen_index, without
		// M_gen_expr or M_remove_br.
		T_S+=M_gen_index(T_y)+",";
		}
		else
		if (((C_Expr)T_y.Obj).M_Is_array()==false 
		&& ((C_Type)((C_Var)((C_Fun)((C_Expr)X_E.Obj).F_Fun_.Obj).F_Param[l107].Obj).F_Type_.Obj).F_Kind==C_Type.E_kind_type.BYTE)
		{
		// A non-array value passed to a BYTE parameter is cast with (byte)(...).
		T_S+="(byte)("+M_remove_br(M_gen_expr(T_y))+"),"; 
		}
		else
		{
		T_S+=M_remove_br(M_gen_expr(T_y))+",";
		}
		l107++;
		}
		}
		finally
		{
		F_is_left_side=_F_is_left_side;
		}
		// Trims the trailing comma after the last argument; with no arguments nothing is trimmed,
		// giving "()".
		T_S=AL4_system.Substring(T_S,0,T_S.Length-(1+1)); 
		}
		T_S+=")";
		return T_S;
		}
		catch(System.OutOfMemoryException X_exc)
		{
			AL4_system.Any_exception(X_exc);
			if(AL4_system.Recursion_counter>1) throw; else return "";
		}
		finally
		{
			T_x.Ref_dec_hard();
			T_y.Ref_dec_hard();
		}
	}
}
}
