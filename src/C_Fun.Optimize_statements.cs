/*
 * Simplifies a function's statement tree by acting on statements whose outcome is known at compile
 * time. It prunes or flattens case statements, removes for loops that run once, never, or have no
 * body, and deletes local variables that are neither read nor written. Each rewrite takes a
 * statement list X_B and an index X_Index and edits the list in place, mostly through
 * M_replace_statement, which splices a list of statements over one entry. Rewrites bump counters
 * on the compiler object from M_comp(F_Parse) and log through the M_log_* helpers when F_Verbose2
 * is set. Ref_obj handles are taken with Assign_hard and released with Ref_dec_hard in finally
 * blocks.
 */
using AL4;
using System;


namespace AL4_project {
public partial class C_Fun: AL4_object {


	/// <summary>
	/// Reports whether evaluating the expression may call something. Operation codes 2, 3, 4 and 8
	/// answer true at once, codes 1, 6, 10 and 12 to 15 look into their operands, and every other
	/// code answers false. Depth is counted in the shared AL4_system.Recursion_counter. Past 128
	/// nested levels an exception unwinds the calls, and the frame that sees a counter of 1 answers
	/// false.
	/// </summary>
	public static bool M_functions_called_in_expr( Ref_obj  X_E ) {
		// Bumps this method's call counter; the empty body means the test exists only to evaluate
		// the increment.
		if( ++ CNT_M_functions_called_in_expr == 0 ) { }
		// The check sits before the try, so this throw is handled by the calling frame's catch
		// rather than this one.
		if( AL4_system.Recursion_counter > 128 ) throw new TooDeepRecursionException();
		AL4_system.Recursion_counter++;
		bool i;
		try {
			i = false;
			switch( ( (C_Expr)X_E.Obj).F_Operation ) {
				case /*C_Expr.NoneObj_C_Expr.E_operation*/0: 
					break;
				case /*C_Expr.NoneObj_C_Expr.E_ofsa*/1: 
					i = M_functions_called_in_expr( ( (C_Expr)X_E.Obj).F_Arg1_ );
					// || short-circuits, so the second operand is not visited once the first
					// reports a call.
					i = i || M_functions_called_in_expr( ( (C_Expr)X_E.Obj).F_Arg2_ );
					break;
				case /*C_Expr.NoneObj_C_Expr.E_negation*/2: 
				case /*C_Expr.NoneObj_C_Expr.E_init_array*/3: 
				case /*C_Expr.NoneObj_C_Expr.E_init_instance*/4: 
				case /*C_Expr.NoneObj_C_Expr.E_call*/8: 
					i = true;
					break;
				case /*C_Expr.E_operation.VAR*/5: 
					break;
				case /*C_Expr.E_operation.CONST*/6: 
					// Code 6 carries up to three operands, and all three are examined in order.
					i = M_functions_called_in_expr( ( (C_Expr)X_E.Obj).F_Arg1_ );
					i = i || M_functions_called_in_expr( ( (C_Expr)X_E.Obj).F_Arg2_ );
					i = i || M_functions_called_in_expr( ( (C_Expr)X_E.Obj).F_Arg3_ );
					break;
				case /*C_Expr.E_operation.INDEX*/7: 
					break;
				case /*C_Expr.NoneObj_C_Expr.E_array_op*/9: 
					break;
				case /*C_Expr.NoneObj_C_Expr.E_Cast*/10: 
					i = M_functions_called_in_expr( ( (C_Expr)X_E.Obj).F_Arg1_ );
					break;
				case /*C_Expr.E_operation.CONST*/11: 
					break;
				case /*C_Expr.NoneObj_C_Expr.E_check*/12: 
				case /*C_Expr.NoneObj_C_Expr.E_if*/13: 
				case /*C_Expr.NoneObj_C_Expr.E_length*/14: 
				case /*C_Expr.NoneObj_C_Expr.E_is_empty*/15: 
					i = M_functions_called_in_expr( ( (C_Expr)X_E.Obj).F_Arg1_ );
					break;
			}
		} catch( TooDeepRecursionException T_ ) {
			AL4_system.Any_exception(T_);
			// Deeper frames rethrow so the whole chain unwinds, while each finally still
			// decrements the counter. Trace from a counter of 0: the frame that sees 129 throws,
			// frames 129 down to 2 rethrow, and frame 1 returns false.
			if( AL4_system.Recursion_counter > 1 ) throw;
			return false;
		} finally { AL4_system.Recursion_counter--; }
		return i;
	}

	/// <summary>
	/// True as soon as any argument expression in the call's F_Items_ has a non-empty
	/// F_Before_assign_ list. A call with no items gives false.
	/// </summary>
	public static bool M_before_assigns_in_params( Ref_obj  X_Call ) {
		if( ++ CNT_M_before_assigns_in_params == 0 ) { }
		bool i = false;
		Ref_obj n = C_Expr.NoneObj_C_Expr.hard_link;
		try {
			n = C_Expr.NoneObj_C_Expr.hard_link;
			int t = ( (C_Expr)X_Call.Obj).F_Items_.Count;
			for( int X_I = 0; X_I < t; X_I++ ) {
				// n is rebound to each item in turn, and whichever one it last held is released in
				// finally, including on the early return.
				n = ( (C_Expr)X_Call.Obj).F_Items_[X_I].Obj.Assign_hard( n );
				if( ( (C_Expr)n.Obj).F_Before_assign_.Count > 0 ) {
					i = true;
					return i;
				}
			}
		} finally { n.Ref_dec_hard(); }
		return i;
	}

	/// <summary>
	/// Drops the branches of case X_Cas whose condition is the constant false. If the first
	/// remaining branch is then certain to run (an ELSE or a constant true), the case at
	/// X_B[X_Index] is replaced by that branch's statements.
	/// </summary>
	public virtual void M_optimize_sequential_case( Ref_obj  X_Cas, DynAObj  X_B, int X_Index ) {
		if( ++ CNT_M_optimize_sequential_case == 0 ) { }
		int i = 0;
		Ref_obj n = C_Statement.NoneObj_C_Statement.hard_link;
		try {
			n = C_Statement.NoneObj_C_Statement.hard_link;
			try {
				int t = ( (C_Case)X_Cas.Obj).F_Block_.Count - 1;
				int t2 = 0;
				// Walks from the last branch down so that deleting entry i does not shift the
				// branches still to be visited.
				for( i = t; i >= t2; i-- ) {
					// The else branch, which carries the ELSE work code, is never deleted
					// here.
					if( ( (C_Statement)( (C_Case)X_Cas.Obj).F_Block_[i].Obj).F_Work == C_Statement.E_work.ELSE ) continue;
					// Only a branch whose condition is CONST with F_Bool_c false gets past this
					// test. Non-constant conditions and constant-true ones are kept.
					if( ( (C_Expr)( (C_Case)AL4_system.As_obj( ( (C_Case)X_Cas.Obj).F_Block_[i], C_Case.NoneObj_C_Case.hard_link ).Obj).F_Condition.Obj).F_Operation != C_Expr.E_operation.CONST || ( (C_Var)( (C_Expr)( (C_Case)AL4_system.As_obj( ( (C_Case)X_Cas.Obj).F_Block_[i], C_Case.NoneObj_C_Case.hard_link ).Obj).F_Condition.Obj).F_Var_arg.Obj).F_Bool_c ) continue;
					M_log_op( X_Cas, "[#" + AL4_system.Str( i ) + "]" );
					((C_Compiler)M_comp( F_Parse ).Obj.write).F_Count_C1 = ( (C_Compiler)M_comp( F_Parse ).Obj).F_Count_C1 + 1;
					((C_Compiler)M_comp( F_Parse ).Obj.write).F_Optimizations_count = ( (C_Compiler)M_comp( F_Parse ).Obj).F_Optimizations_count + 1;
					// The bounds check guards the delete. Each removed branch is logged by index,
					// for example "[#2]", and adds one to both F_Count_C1 and
					// F_Optimizations_count.
					if( i >= 0 && i < ( (C_Case)X_Cas.Obj).F_Block_.Count ) ( (C_Case)X_Cas.Obj).F_Block_.Delete( i );
				}
				// Because && binds before ||, this reads as: ELSE, or (CONST and true). It
				// inspects branch 0 as left after pruning.
				if( ( (C_Statement)( (C_Case)X_Cas.Obj).F_Block_[0].Obj).F_Work == C_Statement.E_work.ELSE || ( (C_Expr)( (C_Case)AL4_system.As_obj( ( (C_Case)X_Cas.Obj).F_Block_[0], C_Case.NoneObj_C_Case.hard_link ).Obj).F_Condition.Obj).F_Operation == C_Expr.E_operation.CONST && ( (C_Var)( (C_Expr)( (C_Case)AL4_system.As_obj( ( (C_Case)X_Cas.Obj).F_Block_[0], C_Case.NoneObj_C_Case.hard_link ).Obj).F_Condition.Obj).F_Var_arg.Obj).F_Bool_c ) {
					M_log_op( X_Cas, "C1[ELSE]" );
					((C_Compiler)M_comp( F_Parse ).Obj.write).F_Count_C1 = ( (C_Compiler)M_comp( F_Parse ).Obj).F_Count_C1 + 1;
					((C_Compiler)M_comp( F_Parse ).Obj.write).F_Optimizations_count = ( (C_Compiler)M_comp( F_Parse ).Obj).F_Optimizations_count + 1;
					// The case itself is deleted first. The branch's statements then go in at
					// X_Index, X_Index+1 and so on, so they appear in their original order where
					// the case stood.
					if( X_Index >= 0 && X_Index < X_B.Count ) X_B.Delete( X_Index );
					int t3 = ( (C_Statement)( (C_Case)X_Cas.Obj).F_Block_[0].Obj).F_Block_.Count;
					for( int X_J = 0; X_J < t3; X_J++ ) {
						n = ( (C_Statement)( (C_Case)X_Cas.Obj).F_Block_[0].Obj).F_Block_[X_J].Obj.Assign_hard( n );
						X_B.Insert( X_Index + X_J, n );
					}
				}
			} catch( System.OutOfMemoryException T_ ) {
				AL4_system.Any_exception(T_);
				// An OutOfMemoryException is reported and rethrown when inside a counted
				// recursion; otherwise the method returns with X_B possibly partly edited.
				if( AL4_system.Recursion_counter > 1 ) throw;
				return;
			}
		} finally { n.Ref_dec_hard(); }
	}

	/// <summary>
	/// Writes one log line giving the statement's work name and F_Total_stmt, ended with CR LF.
	/// Nothing happens unless the compiler's F_Verbose2 flag is set.
	/// </summary>
	public virtual void M_log_op( Ref_obj  X_St, string  X_Text ) {
		if( ++ CNT_M_log_op == 0 ) { }
		if( ! ((C_Compiler)M_comp( F_Parse ).Obj).F_Verbose2 ) return;
		C_Log_html.M_Log( X_Text + " Statement: Work = " + C_Statement.Names_E_work[ ( (C_Statement)X_St.Obj).F_Work ] + ", Total_stmt=" + AL4_system.Str( ( (C_Statement)X_St.Obj).F_Total_stmt ) + (char)( 13 ) + (char)( 10 ) );
	}

	public virtual void M_log_expr( Ref_obj  X_E, string  X_Text ) {
		if( ++ CNT_M_log_expr == 0 ) { }
		string i = "";
		if( ! ((C_Compiler)M_comp( F_Parse ).Obj).F_Verbose2 ) return;
		// Only VAR and INDEX expressions carry a variable to name; other operations log just their
		// operation name.
		if( new FixAInt( new int[]{C_Expr.E_operation.VAR, C_Expr.E_operation.INDEX} ).Contains( ( (C_Expr)X_E.Obj).F_Operation ) ) {
			i = ", Variable = " + ( (C_Var)( (C_Expr)X_E.Obj).F_Var_arg.Obj).M_Whole_name();
		}
		C_Log_html.M_Log( X_Text + " Expression: Operation = " + C_Expr.Names_E_operation[ ( (C_Expr)X_E.Obj).F_Operation ] + i );
	}

	public virtual void M_log_var( Ref_obj  X_V, string  X_Text ) {
		if( ++ CNT_M_log_var == 0 ) { }
		if( ! ((C_Compiler)M_comp( F_Parse ).Obj).F_Verbose2 ) return;
		C_Log_html.M_Log( X_Text + " Variable: " + ( (C_Var)X_V.Obj).M_Whole_name() );
	}

	public static string  M_Bool2Str( bool  X_V ) {
		if( ++ CNT_M_Bool2Str == 0 ) { }
		string i = "";
		if( X_V ) {
			i = "TRUE";
			return i;
		}
		i = "FALSE";
		return i;
	}

	/// <summary>
	/// Stores the reason in F_reason_cannot; each call overwrites the reason stored before.
	/// </summary>
	public virtual void M_when_copy_expr_failed( string  X_Reason ) {
		if( ++ CNT_M_when_copy_expr_failed == 0 ) { }
		F_reason_cannot = X_Reason;
	}

	/// <summary>
	/// Two operands count as the same only when their operation codes match and the operation is
	/// VAR or INDEX. For VAR, F_Var_arg must compare equal with ==. For INDEX, both F_Var_arg and
	/// the index expression F_Arg1_ must compare equal with ==. Every other operation answers
	/// false, even for matching shapes.
	/// </summary>
	public static bool M_same_array_operand( Ref_obj  X_A, Ref_obj  X_B ) {
		if( ++ CNT_M_same_array_operand == 0 ) { }
		bool i = false;
		if( ( (C_Expr)X_A.Obj).F_Operation != ( (C_Expr)X_B.Obj).F_Operation ) return i;
		if( ( (C_Expr)X_A.Obj).F_Operation == C_Expr.E_operation.VAR ) {
			i = ( (C_Expr)X_A.Obj).F_Var_arg == ( (C_Expr)X_B.Obj).F_Var_arg;
			return i;
		}
		if( ( (C_Expr)X_A.Obj).F_Operation == C_Expr.E_operation.INDEX ) {
			i = ( (C_Expr)X_A.Obj).F_Var_arg == ( (C_Expr)X_B.Obj).F_Var_arg && ( (C_Expr)X_A.Obj).F_Arg1_ == ( (C_Expr)X_B.Obj).F_Arg1_;
		}
		return i;
	}

	/// <summary>
	/// Replaces the case at X_B[X_Index] with the statements of the one branch its condition
	/// selects, using the condition's F_Var_arg value as the selector. A BOOL condition takes
	/// branch 0 when true and branch 1 when false. Other kinds scan the branches in order: the
	/// first ELSE, or the first branch M_satisfying_branch accepts, wins. If none matches, the case
	/// is replaced by an empty list, which deletes it.
	/// </summary>
	public static void M_case_to_single_branch( DynAObj  X_B, int X_Index ) {
		if( ++ CNT_M_case_to_single_branch == 0 ) { }
		Ref_obj n = C_Case.NoneObj_C_Case.hard_link;
		Ref_obj t = C_Expr.NoneObj_C_Expr.hard_link;
		Ref_obj t2 = C_Statement.NoneObj_C_Statement.hard_link;
		Ref_obj t3 = C_Case.NoneObj_C_Case.hard_link;
		DynAObj t4 = new DynAObj( C_Statement.NoneObj_C_Statement.hard_link );
		try {
			n = C_Case.NoneObj_C_Case.hard_link;
			// n and t hold the case and its condition across the edits to X_B and are released in
			// finally.
			n = AL4_system.As_obj( X_B[X_Index], C_Case.NoneObj_C_Case.hard_link ).Obj.Assign_hard( n );
			t = C_Expr.NoneObj_C_Expr.hard_link;
			t = ( (C_Case)n.Obj).F_Condition.Obj.Assign_hard( t );
			if( ( (C_Type)( (C_Expr)( (C_Case)n.Obj).F_Condition.Obj).M_Type_expr().Obj).F_Kind == C_Type.E_kind_type.BOOL ) {
				if( ( (C_Var)( (C_Expr)( (C_Case)n.Obj).F_Condition.Obj).F_Var_arg.Obj).F_Bool_c ) {
					M_replace_statement( X_B, X_Index, ( (C_Case)AL4_system.As_obj( ( (C_Case)n.Obj).F_Block_[0], C_Case.NoneObj_C_Case.hard_link ).Obj).F_Block_ );
				} else {
					M_replace_statement( X_B, X_Index, ( (C_Case)AL4_system.As_obj( ( (C_Case)n.Obj).F_Block_[1], C_Case.NoneObj_C_Case.hard_link ).Obj).F_Block_ );
				}
				return;
			}
			t2 = C_Statement.NoneObj_C_Statement.hard_link;
			t3 = C_Case.NoneObj_C_Case.hard_link;
			int t5 = ( (C_Case)n.Obj).F_Block_.Count;
			for( int X_J = 0; X_J < t5; X_J++ ) {
				t2 = ( (C_Case)n.Obj).F_Block_[X_J].Obj.Assign_hard( t2 );
				// An else branch met before any matching branch wins, because the scan stops at
				// the first ELSE entry.
				if( ( (C_Statement)t2.Obj).F_Work == C_Statement.E_work.ELSE ) {
					M_replace_statement( X_B, X_Index, ( (C_Statement)t2.Obj).F_Block_ );
					return;
				}
				// As_obj views the branch as a C_Case so its values and range can be tested.
				t3 = AL4_system.As_obj( t2, C_Case.NoneObj_C_Case.hard_link ).Obj.Assign_hard( t3 );
				if( M_satisfying_branch( t, t3 ) ) {
					M_replace_statement( X_B, X_Index, ( (C_Statement)t2.Obj).F_Block_ );
					return;
				}
			}
			// No branch matched, so splicing an empty list removes the case statement.
			t4 = new DynAObj( C_Statement.NoneObj_C_Statement.hard_link );
			t4.Clear();
			M_replace_statement( X_B, X_Index, t4 );
		} finally {
			n.Ref_dec_hard();
			t.Ref_dec_hard();
			t2.Ref_dec_hard();
			t3.Ref_dec_hard();
			t4.Release_objects_hard();
		}
	}

	/// <summary>
	/// True only when every statement in every branch is a COMMENT. A case with no branches, or
	/// branches with no statements, also counts as empty.
	/// </summary>
	public static bool M_all_branches_empty( Ref_obj  X_Cas ) {
		if( ++ CNT_M_all_branches_empty == 0 ) { }
		bool i = false;
		Ref_obj n = C_Statement.NoneObj_C_Statement.hard_link;
		Ref_obj t = C_Statement.NoneObj_C_Statement.hard_link;
		try {
			n = C_Statement.NoneObj_C_Statement.hard_link;
			t = C_Statement.NoneObj_C_Statement.hard_link;
			int t2 = ( (C_Case)X_Cas.Obj).F_Block_.Count;
			for( int X_J = 0; X_J < t2; X_J++ ) {
				n = ( (C_Case)X_Cas.Obj).F_Block_[X_J].Obj.Assign_hard( n );
				int t3 = ( (C_Case)AL4_system.As_obj( n, C_Case.NoneObj_C_Case.hard_link ).Obj).F_Block_.Count;
				for( int X_L = 0; X_L < t3; X_L++ ) {
					t = ( (C_Case)AL4_system.As_obj( n, C_Case.NoneObj_C_Case.hard_link ).Obj).F_Block_[X_L].Obj.Assign_hard( t );
					if( ( (C_Statement)t.Obj).F_Work != C_Statement.E_work.COMMENT ) return i;
				}
			}
			i = true;
		} finally {
			n.Ref_dec_hard();
			t.Ref_dec_hard();
		}
		return i;
	}

	/// <summary>
	/// Tests whether the constant condition value falls into branch X_Br. For kinds 1, 4 and 6, a
	/// branch with F_Range1 set matches when Range1 ≤ value ≤ Range2, inclusive at both ends; for
	/// example, value 5 against range 3..5 gives true. Without a range, the value must equal one
	/// entry of F_Values. Kind 3 follows the same steps with strings. Kinds 0, 2, 5 and 7 answer
	/// false.
	/// </summary>
	public static bool M_satisfying_branch( Ref_obj  X_Cond, Ref_obj  X_Br ) {
		if( ++ CNT_M_satisfying_branch == 0 ) { }
		bool i = false;
		Ref_obj n = C_Var.NoneObj_C_Var.hard_link;
		try {
			n = C_Var.NoneObj_C_Var.hard_link;
			switch( ( (C_Type)( (C_Expr)X_Cond.Obj).M_Type_expr().Obj).F_Kind ) {
				case /*C_Type.NoneObj_C_Type.E_type_BOOL*/0: 
					break;
				case /*C_Type.NoneObj_C_Type.E_type_INT*/1: 
				case /*C_Type.NoneObj_C_Type.E_type_ENUM*/4: 
				case /*C_Type.NoneObj_C_Type.E_type_CHAR*/6: 
					if( ! AL4_system.Is_none( ( (C_Case)X_Br.Obj).F_Range1 ) ) {
						i = ( (C_Var)( (C_Expr)X_Cond.Obj).F_Var_arg.Obj).F_Int_c >= ( (C_Var)( (C_Expr)( (C_Case)X_Br.Obj).F_Range1.Obj).F_Var_arg.Obj).F_Int_c && ! ( ( (C_Var)( (C_Expr)X_Cond.Obj).F_Var_arg.Obj).F_Int_c > ( (C_Var)( (C_Expr)( (C_Case)X_Br.Obj).F_Range2.Obj).F_Var_arg.Obj).F_Int_c );
						return i;
					}
					int t = ( (C_Case)X_Br.Obj).F_Values.Count;
					for( int X_I = 0; X_I < t; X_I++ ) {
						n = ( (C_Case)X_Br.Obj).F_Values[X_I].Obj.Assign_hard( n );
						if( ( (C_Var)n.Obj).F_Int_c == ( (C_Var)( (C_Expr)X_Cond.Obj).F_Var_arg.Obj).F_Int_c ) {
							i = true;
							return i;
						}
					}
					break;
				case /*C_Type.NoneObj_C_Type.E_type_STRING*/3: 
					if( ! AL4_system.Is_none( ( (C_Case)X_Br.Obj).F_Range1 ) ) {
						// Range bounds use string.CompareTo, which orders by the current culture,
						// while the listed values below use exact Equals.
						i = ( (C_Var)( (C_Expr)X_Cond.Obj).F_Var_arg.Obj).F_Str_c.CompareTo( ( (C_Var)( (C_Expr)( (C_Case)X_Br.Obj).F_Range1.Obj).F_Var_arg.Obj).F_Str_c ) >= 0 && ! ( ( (C_Var)( (C_Expr)X_Cond.Obj).F_Var_arg.Obj).F_Str_c.CompareTo( ( (C_Var)( (C_Expr)( (C_Case)X_Br.Obj).F_Range2.Obj).F_Var_arg.Obj).F_Str_c ) > 0 );
						return i;
					}
					int t2 = ( (C_Case)X_Br.Obj).F_Values.Count;
					for( int X_I = 0; X_I < t2; X_I++ ) {
						n = ( (C_Case)X_Br.Obj).F_Values[X_I].Obj.Assign_hard( n );
						if( ( (C_Var)n.Obj).F_Str_c.Equals( ( (C_Var)( (C_Expr)X_Cond.Obj).F_Var_arg.Obj).F_Str_c ) ) {
							i = true;
							return i;
						}
					}
					break;
				case /*C_Type.NoneObj_C_Type.E_type_REAL*/2: 
				case /*C_Type.NoneObj_C_Type.E_type_ARRAY*/5: 
				case /*C_Type.NoneObj_C_Type.E_type_OBJECT*/7: 
					break;
			}
		} finally { n.Ref_dec_hard(); }
		return i;
	}

	/// <summary>
	/// Splices X_List over the single entry X_B[X_Index]. Items are inserted at the same index from
	/// last to first, so they keep their order. Example: replacing S in [X, S, Y] with [A, B, C]
	/// deletes S, then inserts C, B and A at 1, giving [X, A, B, C, Y]. An empty X_List just
	/// deletes the entry. An out-of-range index skips the delete, but the inserts still target
	/// X_Index.
	/// </summary>
	public static void M_replace_statement( DynAObj  X_B, int X_Index, DynAObj  X_List ) {
		if( ++ CNT_M_replace_statement == 0 ) { }
		int i = 0;
		try {
			try {
				if( X_Index >= 0 && X_Index < X_B.Count ) X_B.Delete( X_Index );
				int t = X_List.Count - 1;
				int t2 = 0;
				for( i = t; i >= t2; i-- ) {
					X_B.Insert( X_Index, X_List[i] );
				}
			} catch( OutOfMemoryException T_ ) {
				AL4_system.Any_exception(T_);
				if( AL4_system.Recursion_counter > 1 ) throw;
				return;
			}
		} finally {  }
	}

	/// <summary>
	/// Replaces a for loop at X_B[X_Index] that runs exactly once with its body, returning true
	/// when it does so. Loops with a break or continue, and loops over an array (F_Array set), are
	/// left alone. A single pass is recognised when both bounds are the same VAR or both are CONST
	/// with equal F_Int_c.
	/// </summary>
	public virtual bool M_for_remove_header_for_once_executing( DynAObj  X_B, int X_Index ) {
		if( ++ CNT_M_for_remove_header_for_once_executing == 0 ) { }
		bool i = false;
		Ref_obj n = C_For.NoneObj_C_For.hard_link;
		int t = 0;
		Ref_obj t2 = C_Assign.NoneObj_C_Assign.hard_link;
		try {
			n = C_For.NoneObj_C_For.hard_link;
			t2 = C_Assign.NoneObj_C_Assign.hard_link;
			n = AL4_system.As_obj( X_B[X_Index], C_For.NoneObj_C_For.hard_link ).Obj.Assign_hard( n );
			if( ( (C_For)n.Obj).F_Breaked || ( (C_For)n.Obj).F_Continued || ! AL4_system.Is_none( ( (C_For)n.Obj).F_Array ) ) return i;
			// && binds tighter than ||, so this reads as: same variable on both sides, or equal
			// integer constants.
			if( ( (C_Expr)( (C_For)n.Obj).F_Range1.Obj).F_Operation == C_Expr.E_operation.VAR && ( (C_Expr)( (C_For)n.Obj).F_Range2.Obj).F_Operation == C_Expr.E_operation.VAR && ( (C_Expr)( (C_For)n.Obj).F_Range1.Obj).F_Var_arg == ( (C_Expr)( (C_For)n.Obj).F_Range2.Obj).F_Var_arg || ( (C_Expr)( (C_For)n.Obj).F_Range1.Obj).F_Operation == C_Expr.E_operation.CONST && ( (C_Expr)( (C_For)n.Obj).F_Range2.Obj).F_Operation == C_Expr.E_operation.CONST && ( (C_Var)( (C_Expr)( (C_For)n.Obj).F_Range1.Obj).F_Var_arg.Obj).F_Int_c == ( (C_Var)( (C_Expr)( (C_For)n.Obj).F_Range2.Obj).F_Var_arg.Obj).F_Int_c ) {
				i = true;
				t = X_Index;
				// When the loop variable is read elsewhere, an assignment of Range1 to it is
				// built, so the variable still holds the value the single pass would have given
				// it.
				if( ( (C_Var)( (C_For)n.Obj).F_Var.Obj).F_Used_for_r ) {
					t2 = C_Assign.New().Obj.Assign_hard( t2 );
					t2.Ref_dec_hard();
					((C_Assign)t2.Obj.write).F_Line = ( (C_For)n.Obj).F_Line;
					((C_Assign)t2.Obj.write).F_Function_ = hard_link.Obj.Assign_weak( ( (C_Assign)t2.Obj).F_Function_ );
					((C_Assign)t2.Obj.write).F_Level = F_Current_level;
					((C_Assign)t2.Obj.write).F_Work = C_Statement.E_work.ASSIGN;
					((C_Assign)t2.Obj.write).F_Dest = C_Expr.New().Obj.Assign_hard( ( (C_Assign)t2.Obj).F_Dest );
					((C_Assign)t2.Obj).F_Dest.Ref_dec_hard();
					((C_Expr)((C_Assign)t2.Obj.write).F_Dest.Obj.write).F_Operation = C_Expr.E_operation.VAR;
					((C_Expr)((C_Assign)t2.Obj.write).F_Dest.Obj.write).F_Var_arg = ( (C_For)n.Obj).F_Var.Obj.Assign_hard( ( (C_Expr)((C_Assign)t2.Obj.write).F_Dest.Obj.write).F_Var_arg );
					((C_Assign)t2.Obj.write).F_Source = ( (C_For)n.Obj).F_Range1.Obj.Assign_hard( ( (C_Assign)t2.Obj).F_Source );
					((C_Statement)t2.Obj).M__Construct();
					// The assignment is also recorded in F_Keep_statements. Inserting it at t and
					// then advancing t makes the splice below replace the loop, not the new
					// assignment.
					F_Keep_statements.Add_obj_hard( t2 );
					X_B.Insert( t, t2 );
					t++;
				}
				M_replace_statement( X_B, t, ( (C_For)n.Obj).F_Block_ );
			}
		} catch( System.OutOfMemoryException T_ ) {
			AL4_system.Any_exception(T_);
			if( AL4_system.Recursion_counter > 1 ) throw;
			return false;
		} finally {
			n.Ref_dec_hard();
			t2.Ref_dec_hard();
		}
		return i;
	}

	/// <summary>
	/// Deletes a for loop with constant bounds that can never run, returning true. A downward loop
	/// runs when Range1 ≥ Range2 and an upward one when Range1 ≤ Range2; only the remaining cases
	/// are removed, for example an upward loop from 5 to 3. Non-constant bounds leave the loop
	/// untouched.
	/// </summary>
	public static bool M_for_remove_loop_not_executing( DynAObj  X_B, int X_Index ) {
		if( ++ CNT_M_for_remove_loop_not_executing == 0 ) { }
		bool i = false;
		Ref_obj n = C_For.NoneObj_C_For.hard_link;
		DynAObj t = new DynAObj( C_Statement.NoneObj_C_Statement.hard_link );
		try {
			n = C_For.NoneObj_C_For.hard_link;
			n = AL4_system.As_obj( X_B[X_Index], C_For.NoneObj_C_For.hard_link ).Obj.Assign_hard( n );
			if( ( (C_Expr)( (C_For)n.Obj).F_Range1.Obj).F_Operation == C_Expr.E_operation.CONST && ( (C_Expr)( (C_For)n.Obj).F_Range2.Obj).F_Operation == C_Expr.E_operation.CONST ) {
				if( ( (C_For)n.Obj).F_Downto && ( (C_Var)( (C_Expr)( (C_For)n.Obj).F_Range1.Obj).F_Var_arg.Obj).F_Int_c >= ( (C_Var)( (C_Expr)( (C_For)n.Obj).F_Range2.Obj).F_Var_arg.Obj).F_Int_c ) return i;
				if( ! ((C_For)n.Obj).F_Downto && ( (C_Var)( (C_Expr)( (C_For)n.Obj).F_Range1.Obj).F_Var_arg.Obj).F_Int_c <= ( (C_Var)( (C_Expr)( (C_For)n.Obj).F_Range2.Obj).F_Var_arg.Obj).F_Int_c ) return i;
				i = true;
				t = new DynAObj( C_Statement.NoneObj_C_Statement.hard_link );
				t.Clear();
				M_replace_statement( X_B, X_Index, t );
			}
		} finally {
			n.Ref_dec_hard();
			t.Release_objects_hard();
		}
		return i;
	}

	/// <summary>
	/// Deletes a for loop whose body is empty and whose bounds are each a constant, variable or
	/// indexed operand, returning true. Bounds built from any other operation keep the loop.
	/// </summary>
	public static bool M_for_remove_loop_not_having_body( DynAObj  X_B, int X_Index ) {
		if( ++ CNT_M_for_remove_loop_not_having_body == 0 ) { }
		bool i = false;
		Ref_obj n = C_For.NoneObj_C_For.hard_link;
		DynAObj t = new DynAObj( C_Statement.NoneObj_C_Statement.hard_link );
		try {
			n = C_For.NoneObj_C_For.hard_link;
			n = AL4_system.As_obj( X_B[X_Index], C_For.NoneObj_C_For.hard_link ).Obj.Assign_hard( n );
			if( new FixAInt( new int[]{C_Expr.E_operation.CONST, C_Expr.E_operation.VAR, C_Expr.E_operation.INDEX, C_Expr.E_operation.CONST} ).Contains( ( (C_Expr)( (C_For)n.Obj).F_Range1.Obj).F_Operation ) && new FixAInt( new int[]{C_Expr.E_operation.CONST, C_Expr.E_operation.VAR, C_Expr.E_operation.INDEX, C_Expr.E_operation.CONST} ).Contains( ( (C_Expr)( (C_For)n.Obj).F_Range2.Obj).F_Operation ) ) {
				if( ( (C_For)n.Obj).F_Block_.Count > 0 ) return i;
				i = true;
				t = new DynAObj( C_Statement.NoneObj_C_Statement.hard_link );
				t.Clear();
				M_replace_statement( X_B, X_Index, t );
			}
		} finally {
			n.Ref_dec_hard();
			t.Release_objects_hard();
		}
		return i;
	}

	/// <summary>
	/// Finds local variables that nothing refers to, assigns, reads or writes, and deletes them,
	/// returning true if any was removed. Flags are reset first: parameters are marked written so
	/// they never look unused, and all other variables are cleared.
	/// M_walk_statements_marking_vars_used then sets the flags from F_Block before the scan.
	/// </summary>
	public virtual bool M_remove_unused_vars() {
		if( ++ CNT_M_remove_unused_vars == 0 ) { }
		bool i = false;
		Ref_obj n = C_Var.NoneObj_C_Var.hard_link;
		int t = 0;
		Ref_obj t2 = C_Var.NoneObj_C_Var.hard_link;
		try {
			n = C_Var.NoneObj_C_Var.hard_link;
			int t3 = F_Local_var.Count;
			for( int X_I = 0; X_I < t3; X_I++ ) {
				n = F_Local_var[X_I].Obj.Assign_hard( n );
				if( ( (C_Var)n.Obj).F_Is_param ) {
					((C_Var)n.Obj.write).F_Used_for_w = true;
				} else {
					((C_Var)n.Obj.write).F_Used_for_r = false;
					((C_Var)n.Obj.write).F_Used_for_w = false;
				}
			}
			M_walk_statements_marking_vars_used( F_Block );
			int t4 = F_Local_var.Count - 1;
			int t5 = 0;
			t = t4;
			// Scans from the end so that Delete(t) does not move variables still to be checked.
			for( ; !( t < t5 ); t-- ) {
				t2 = F_Local_var[t].Obj.Assign_hard( t2 );
				// Skips replaced variables, none entries, variables with a negative F_Line,
				// arrays, and names starting with "_" or "X__extr".
				if( ( (C_Var)t2.Obj).F_Replaced ) continue;
				if( AL4_system.Is_none( t2 ) ) continue;
				if( ( (C_Var)t2.Obj).F_Line < 0 ) continue;
				if( ( (C_Var)t2.Obj).F_Is_array ) continue;
				if( AL4_system.Single_symbol( ( (C_Var)t2.Obj).F_Names[0], 0 ).Equals( "_" ) || C_String_functions.M_Starting( ( (C_Var)t2.Obj).F_Names[0], "X__extr" ) ) continue;
				// All four must hold: F_Count_ref is 0, F_Assigned is false, and the walk set
				// neither the read nor the write flag.
				if( ( (C_Var)t2.Obj).F_Count_ref == 0 && ! ((C_Var)t2.Obj).F_Assigned && ! ((C_Var)t2.Obj).F_Used_for_r && ! ((C_Var)t2.Obj).F_Used_for_w ) {
					M_log_var( t2, "V0" );
					((C_Compiler)M_comp( F_Parse ).Obj.write).F_Count_remove_local_var = ( (C_Compiler)M_comp( F_Parse ).Obj).F_Count_remove_local_var + 1;
					// The console color is switched for the report line and set back to 7 after
					// it. The line shows the running removal count, the variable and the function
					// name.
					C_System_functions.M_Console_color( 12 );
					Console.Write( AL4_system.Str( ( (C_Compiler)M_comp( F_Parse ).Obj).F_Count_remove_local_var ) );
					Console.Write( " removing: " + ( (C_Var)t2.Obj).M_Whole_name() );
					Console.Write( " in function: " + M_Whole_name() + (char)( 13 ) + (char)( 10 ) );
					C_System_functions.M_Console_color( 7 );
					// F_removing_var must be set before M_walk_statements_removing_dest runs over
					// F_Block, since that walk is given no other argument naming the variable.
					F_removing_var = t2.Obj.Assign_hard( F_removing_var );
					M_walk_statements_removing_dest( F_Block );
					i = true;
					if( t >= 0 && t < F_Local_var.Count ) F_Local_var.Delete( t );
				}
			}
		} finally {
			n.Ref_dec_hard();
			t2.Ref_dec_hard();
		}
		return i;
	}

	/// <summary>
	/// Answers whether statement X_St reads or writes X_V. It clears the variable's two flags,
	/// walks a one-element list holding X_St, and reads the flags back. Nested finally blocks
	/// restore the saved flags on every exit, so the caller's earlier marking of X_V is unchanged.
	/// </summary>
	public static bool M_variable_used_in_st( Ref_obj  X_St, Ref_obj  X_V ) {
		if( ++ CNT_M_variable_used_in_st == 0 ) { }
		bool i = false;
		DynAObj n = new DynAObj( C_Statement.NoneObj_C_Statement.hard_link );
		try {
			n = new DynAObj( C_Statement.NoneObj_C_Statement.hard_link );
			bool t = ( (C_Var)X_V.Obj).F_Used_for_r;
			try {
				((C_Var)X_V.Obj.write).F_Used_for_r = false;
				bool t2 = ( (C_Var)X_V.Obj).F_Used_for_w;
				try {
					((C_Var)X_V.Obj.write).F_Used_for_w = false;
					n.Add_obj_hard( X_St );
					M_walk_statements_marking_vars_used( n );
					i = ( (C_Var)X_V.Obj).F_Used_for_r || ( (C_Var)X_V.Obj).F_Used_for_w;
				} finally { ((C_Var)X_V.Obj.write).F_Used_for_w = t2; }
			} finally { ((C_Var)X_V.Obj.write).F_Used_for_r = t; }
		} catch( System.OutOfMemoryException T_ ) {
			AL4_system.Any_exception(T_);
			if( AL4_system.Recursion_counter > 1 ) throw;
			// On OutOfMemoryException the answer is false unless the call is inside a counted
			// recursion, in which case the exception is rethrown. The flags are restored either
			// way.
			return false;
		} finally { n.Release_objects_hard(); }
		return i;
	}

	/// <summary>
	/// Follows the same save, clear, mark and restore sequence as M_variable_used_in_st, but marks
	/// through M_mark_used_variables on the single expression X_E.
	/// </summary>
	public static bool M_variable_used_in_expr( Ref_obj  X_E, Ref_obj  X_V ) {
		if( ++ CNT_M_variable_used_in_expr == 0 ) { }
		bool i = false;
		bool t = ( (C_Var)X_V.Obj).F_Used_for_r;
		try {
			((C_Var)X_V.Obj.write).F_Used_for_r = false;
			bool t2 = ( (C_Var)X_V.Obj).F_Used_for_w;
			try {
				((C_Var)X_V.Obj.write).F_Used_for_w = false;
				M_mark_used_variables( X_E );
				i = ( (C_Var)X_V.Obj).F_Used_for_r || ( (C_Var)X_V.Obj).F_Used_for_w;
			} finally { ((C_Var)X_V.Obj.write).F_Used_for_w = t2; }
		} finally { ((C_Var)X_V.Obj.write).F_Used_for_r = t; }
		return i;
	}

} //C_Fun
} //ns
