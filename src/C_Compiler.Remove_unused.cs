/*
 * Dead-code pass of the compiler. It removes methods that are neither used nor overridden, counted
 * under rule "R3", and classes nothing refers to, counted under "R4". Each removal is capped by
 * M_Maximum_op limits for its rule and for the "R" total, and is reported to the console. Method
 * removal snapshots F_Functions_used, lets a second pass feed the live methods to
 * M_collect_functions_used, removes the candidates still missing from the set, then restores the
 * snapshot. Removing a method blanks its slot in F_Method, stores it at the same index in
 * F_Removed_method and empties the methods that call or use it. The remaining methods form a
 * recursive side-effect scan over statement blocks and expressions, plus a counter for
 * copy-variable indexes.
 */
using System;

namespace AL4_project
{
    public partial class C_Compiler : AL4.AL4_object{
		/// <summary>
		/// Runs three passes over all classes: collect final candidates, extend F_Functions_used
		/// from the non-candidate live methods, then remove the candidates that stay unused.
		/// </summary>
		public virtual  void M_remove_unused_final_methods (){
			++CNT_M_remove_unused_final_methods;

			// Copy of F_Functions_used taken before the passes and written back at the end, so the
			// set holds the same entries after this call as before it.
			AL4.DynAObj    t_hold_final_methods = new AL4.DynAObj(C_Fun.NoneObj_C_Fun.hard_link);
			AL4.Ref_obj    X_M = C_Fun.NoneObj_C_Fun.hard_link;
			// Removal candidates found by the first pass; the third pass removes only methods
			// listed here.
			AL4.DynAObj    t_final_methods = new AL4.DynAObj(C_Fun.NoneObj_C_Fun.hard_link);
			AL4.Ref_obj    X_C = C_Type.NoneObj_C_Type.hard_link;
			int    i_M=0;
			AL4.Ref_obj    t_func = C_Fun.NoneObj_C_Fun.hard_link;
			AL4.DynAStr    t_except = new AL4.DynAStr();
			 try{
			t_hold_final_methods .Clear();{
				int  _i_=this.F_Functions_used.Count;
				for(int i=0;i<_i_;i++)
				{
				t_func = this.F_Functions_used[i].Obj.Assign_hard(t_func);
					t_hold_final_methods.Add_obj_hard( t_func);
				};
			}
			t_final_methods .Clear();{
				int  _i_=this.F_All_classes.Count;
				for(int i=0;i<_i_;i++)
				{
				X_C = this.F_All_classes[i].Obj.Assign_hard(X_C);
					// Classes flagged F_Anyway are skipped in all three passes, so none of their
					// methods is ever a candidate or removed.
					if (((C_Type)X_C.Obj).F_Anyway ) continue ;
					for(i_M= ((C_Type)X_C.Obj).F_Method.Count- 1;i_M >= 0;i_M--)
					{
						X_M = ((C_Type)X_C.Obj).F_Method[i_M].Obj.Assign_hard(X_M);
						if ( M_is_callback ( X_M )  )continue ;
						// A method whose final name is "-" is never a candidate and is not passed
						// on in the second pass either.
						if (((C_Fun)X_M.Obj).F_Final_name.Equals("-")  )continue ;
						// Constructors and destructors of the method's own class are kept.
						if ( X_M == ((C_Type)((C_Fun)X_M.Obj).M_Class().Obj).F_Construct  ||  X_M == ((C_Type)((C_Fun)X_M.Obj).M_Class().Obj).F_Destruct   )continue ;
						if (((C_Fun)X_M.Obj).F_Modifiers[C_Fun.E_fun_mod.TRAP] )continue ;
						// Static and native methods stay, and so does any method already in
						// F_Functions_used.
						if ( ((C_Fun)X_M.Obj).F_Modifiers[C_Fun.E_fun_mod.STATIC]  ||  ((C_Fun)X_M.Obj).F_Modifiers[C_Fun.E_fun_mod.NATIVE]  ||  this.F_Functions_used.Contains( X_M )  )continue ;
						// A method whose getter field is written, or whose getter method is in
						// use, stays.
						if ( ((C_Var)((C_Fun)X_M.Obj).F_Getter_field_.Obj).F_Used_for_w  ||  ( ! ( AL4.AL4_system.Is_none( (  (  ((C_Fun)X_M.Obj).F_Getter_method_ ) ))) && ( this.F_Functions_used.Contains( ((C_Fun)X_M.Obj).F_Getter_method_ ) ) )  )continue ;
						// not override
						t_except .Clear();
						// Only a method with no ancestor that no descendant of this class
						// redeclares under the same first name becomes a candidate. t_except is
						// cleared just before, so M_Overridden excludes no class here.
						if ( ! ( AL4.AL4_system.Is_none( (  (  ((C_Fun)X_M.Obj).F_Ancestor_ ) )))  || this.M_Overridden(  ((C_Fun)X_M.Obj).F_Names[0] ,   ((C_Type)X_C.Obj).F_Names[0] ,   t_except  )  )continue ;
						t_final_methods.Add_obj_hard( X_M);
					};
				};
			}
			{
				// Second pass: each method that is not a callback, not named "-", not removed and
				// has nonzero usage and reference counts goes to M_collect_functions_used, except
				// first-pass candidates.
				int  _i_=this.F_All_classes.Count;
				for(int i=0;i<_i_;i++)
				{
				X_C = this.F_All_classes[i].Obj.Assign_hard(X_C);
					if (((C_Type)X_C.Obj).F_Anyway ) continue ;
					for(i_M= ((C_Type)X_C.Obj).F_Method.Count- 1;i_M >= 0;i_M--)
					{
						X_M = ((C_Type)X_C.Obj).F_Method[i_M].Obj.Assign_hard(X_M);
						if ( M_is_callback ( X_M )  )continue ;
						if (((C_Fun)X_M.Obj).F_Final_name.Equals("-")  )continue ;
						if (((C_Fun)X_M.Obj).F_Removed  )continue ;
						if ( ( ((C_Fun)X_M.Obj).F_Usage_count == 0 ) ||  ( ((C_Fun)X_M.Obj).F_Count_ref == 0 )  )continue ;
						if ( ! t_final_methods.Contains( X_M ) ) M_collect_functions_used(X_M);
					};
				};
			}
			{
				// Third pass: a candidate is removed only if F_Functions_used still lacks it and
				// both caps have room. For example, with M_Maximum_op("R3") = 2, the first two
				// candidates are removed and every later one is skipped.
				int  _i_=this.F_All_classes.Count;
				for(int i=0;i<_i_;i++)
				{
				X_C = this.F_All_classes[i].Obj.Assign_hard(X_C);
					if (((C_Type)X_C.Obj).F_Anyway ) continue ;
					for(i_M= ((C_Type)X_C.Obj).F_Method.Count- 1;i_M >= 0;i_M--)
					{
						X_M = ((C_Type)X_C.Obj).F_Method[i_M].Obj.Assign_hard(X_M);
						if ( this.F_Functions_used.Contains( X_M )  )continue ;
						if ( ! t_final_methods.Contains( X_M ) )continue ;
						// Constructor and destructor are checked again before removal.
						if ( X_M == ((C_Type)((C_Fun)X_M.Obj).M_Class().Obj).F_Construct  ||  X_M == ((C_Type)((C_Fun)X_M.Obj).M_Class().Obj).F_Destruct  ) continue ;
						if ( this.F_Count_R3 >= M_Maximum_op("R3")  )continue ;
						if (  this.F_Count_R0 + this.F_Count_R1 + this.F_Count_R2 + this.F_Count_R3 + this.F_Count_R4 >= M_Maximum_op("R")  )continue ;
						((C_Fun)X_M.Obj.write).F_Removed =  true ;
						// Colour 6 frames the report. M_report_remove_method resets to 7 only when
						// it prints, so the reset after the call restores the colour either way.
						M_Console_color(6);
						M_report_remove_method(X_M, "R3", this.F_Count_R3);
						M_Console_color(7);
						// The counter is raised after the report, so the first removal is reported
						// with count 0.
						this.F_Count_R3 += 1;
						this.F_Optimizations_count += 1;
						// Callers of the removed method lose their bodies here.
						M_remove_references_to_method(X_M);
					};
				};
			}
			// Restores the snapshot, dropping whatever the second pass added to F_Functions_used.
			F_Functions_used .Clear();{
				int  _i_=t_hold_final_methods.Count;
				for(int i=0;i<_i_;i++)
				{
				t_func = t_hold_final_methods[i].Obj.Assign_hard(t_func);
					this.F_Functions_used.Add_obj_hard( t_func);
				};
			}
			}catch( OutOfMemoryException e_ ){ AL4.AL4_system.Any_exception(  e_ ); if( AL4.AL4_system.Recursion_counter>1)throw;
			}
			finally{ t_hold_final_methods.Release_objects_hard(); X_M.Ref_dec_hard(); t_final_methods.Release_objects_hard(); X_C.Ref_dec_hard(); t_func.Ref_dec_hard(); t_except.Dispose();}
		}
		/// <summary>
		/// Empties the block and both call/use lists of every method, in any class, that calls or
		/// uses X_M, unless that method has the POP modifier.
		/// </summary>
		public virtual  void M_remove_references_to_method (AL4.Ref_obj  X_M ){
			++CNT_M_remove_references_to_method;

			AL4.Ref_obj    X_C = C_Type.NoneObj_C_Type.hard_link;
			int    r = 0;
			AL4.Ref_obj    X_Func = C_Fun.NoneObj_C_Fun.hard_link;
			 try{
			{
				int  _i_=this.F_All_classes.Count;
				for(int i=0;i<_i_;i++)
				{
				X_C = this.F_All_classes[i].Obj.Assign_hard(X_C);
					{
						int  _n_=((C_Type)X_C.Obj).F_Method.Count;
						for( r=0; r < _n_; r++)
					{
						X_Func = ((C_Type)X_C.Obj).F_Method[r].Obj.Assign_hard(X_Func);
						// A method that neither calls nor uses X_M, or that is marked POP, is left
						// untouched.
						if ( ! ( ((C_Fun)X_Func.Obj).F_Call_functions_.Contains(  X_M )   ||  ((C_Fun)X_Func.Obj).F_Use_functions_.Contains(  X_M )   )   || ((C_Fun)X_Func.Obj).F_Modifiers[C_Fun.E_fun_mod.POP] ) continue ;
						((C_Fun)X_Func.Obj).F_Block.Clear();
						((C_Fun)X_Func.Obj).F_Call_functions_.Clear();
						((C_Fun)X_Func.Obj).F_Use_functions_.Clear();
					};
					}
				};
			}
			}finally{ X_C.Ref_dec_hard(); X_Func.Ref_dec_hard();}
		}
		/// <summary>
		/// Walks F_All_classes from last to first, so Delete(i) only shifts entries that were
		/// already visited.
		/// </summary>
		public virtual  void M_remove_unused_classes (){
			++CNT_M_remove_unused_classes;

			int    i = 0;
			AL4.Ref_obj    X_C = C_Type.NoneObj_C_Type.hard_link;
			AL4.Ref_obj    X_C2 = C_Type.NoneObj_C_Type.hard_link;
			 try{int  _start_ = (int)((this.F_All_classes.Count - 1)),_finish_ = (int)(0);for(i=_start_;i >= _finish_; i += -1){
				X_C = this.F_All_classes[i].Obj.Assign_hard(X_C);
				// A native class that has structures is kept.
				if (((C_Type)X_C.Obj).F_Modifiers[C_Type.E_class_mod.NATIVE] &&  ((C_Type)X_C.Obj).F_Structures_.Count > 0  ) continue ;
				if (((C_Type)X_C.Obj).F_Is_translation ) continue ;
				// Translation classes, F_Anyway classes and classes with a used descendant are
				// kept.
				if (((C_Type)X_C.Obj).F_Anyway  ||  this.M_has_used_descendant(X_C)  ) continue ;
				bool    t_used = false;
				// Scans every class, X_C itself included, so a class whose own methods call its
				// own functions counts as used.
				for(int j=0,_count_=((this.F_All_classes.Count)-1);j <= _count_;j++){
					X_C2 = this.F_All_classes[j].Obj.Assign_hard(X_C2);
					if (  M_class_methods_call_functions_of_class(X_C2, X_C) ) { t_used = true; break ; }
					if (  M_class_methods_use_types_of_class(X_C2, X_C)  ) { t_used = true; break ; }	}
				if ( t_used ) continue ;
				// Only a class absent from F_Classes_used and without structures is deleted. Each
				// deletion counts toward the R4 cap and the R total cap.
				if (  ! this.F_Classes_used.Contains( X_C )  ) {
					if (  this.F_Count_R4 >= this.M_Maximum_op("R4")  )continue ;
					if (  this.F_Count_R0 + this.F_Count_R1 + this.F_Count_R2 + this.F_Count_R3 + this.F_Count_R4 >= this.M_Maximum_op("R")  )continue ;
					if (((C_Type)X_C.Obj).F_Structures_.Count <= 0  ) {
						M_Console_color(12);System.Console.Write(" removing unused class: " + ((C_Type)X_C.Obj).M_Whole_name() + "\r\n"); M_Console_color(7);
						this.F_Count_R4 += 1;
						this.F_Optimizations_count += 1;
						// The class goes into F_Removed_classes before it is deleted from
						// F_All_classes.
						this.F_Removed_classes.Add_obj_hard( this.F_All_classes[i]);
						if ( i >= 0 &&  i < this.F_All_classes.Count ) this.F_All_classes.Delete(i) ; 
					};
				};
			}
			}catch( OutOfMemoryException e_ ){ AL4.AL4_system.Any_exception(  e_ ); if( AL4.AL4_system.Recursion_counter>1)throw;
			}
			finally{ X_C.Ref_dec_hard(); X_C2.Ref_dec_hard();}
		}
		/// <summary>
		/// Returns true as soon as one method of X_From calls a function whose M_Class() is X_To. A
		/// class with no methods or no calls gives false.
		/// </summary>
		public static bool M_class_methods_call_functions_of_class (AL4.Ref_obj  X_From , AL4.Ref_obj  X_To ){
			++CNT_M_class_methods_call_functions_of_class;

			bool    r = false;
			int    meth=0;
			AL4.Ref_obj    c = C_Fun.NoneObj_C_Fun.hard_link;
			AL4.Ref_obj    X_Called = C_Fun.NoneObj_C_Fun.hard_link;
			 try{
			{
				int  _i_=((C_Type)X_From.Obj).F_Method.Count;
				for( meth=0; meth < _i_; meth++)
				{
				c = ((C_Type)X_From.Obj).F_Method[meth].Obj.Assign_hard(c);
					{
						int  _n_=((C_Fun)c.Obj).F_Call_functions_.Count;
						for(int i=0;i<_n_;i++)
				{
				X_Called = ((C_Fun)c.Obj).F_Call_functions_[i].Obj.Assign_hard(X_Called);
						if (((C_Fun)X_Called.Obj).M_Class() == X_To ) {
							r = true;
							return r;
						};
				};
					}
				}
			}
			return r;
			}finally{ c.Ref_dec_hard(); X_Called.Ref_dec_hard();}
		}
		/// <summary>
		/// Returns true when some method of X_From has a local variable typed X_To, or typed as a
		/// STRUCTURE whose F_In_class_ is X_To. The &amp;&amp; binds before ||.
		/// </summary>
		public static bool M_class_methods_use_types_of_class (AL4.Ref_obj  X_From , AL4.Ref_obj  X_To ){
			++CNT_M_class_methods_use_types_of_class;

			bool    r = false;
			int    meth=0;
			AL4.Ref_obj    F = C_Fun.NoneObj_C_Fun.hard_link;
			int    l=0;
			AL4.Ref_obj    v = C_Var.NoneObj_C_Var.hard_link;
			 try{
			{
				int  _i_=((C_Type)X_From.Obj).F_Method.Count;
				for( meth=0; meth < _i_; meth++)
				{
				F = ((C_Type)X_From.Obj).F_Method[meth].Obj.Assign_hard(F);
					{
						int  _n_=((C_Fun)F.Obj).F_Local_var.Count;
						for( l=0;l<_n_;l++)
				{
				v = ((C_Fun)F.Obj).F_Local_var[l].Obj.Assign_hard(v);
						if (((C_Var)v.Obj).F_Type_ == X_To || ((C_Type)((C_Var)v.Obj).F_Type_.Obj).F_Kind == C_Type.E_kind_type.STRUCTURE &&  ((C_Type)((C_Var)v.Obj).F_Type_.Obj).F_In_class_ == X_To ) {
							r = true;
							return r;
						};
				};
					}
				}
			}
			return r;
			}finally{ F.Ref_dec_hard(); v.Ref_dec_hard();}
		}
		/// <summary>
		/// Returns true when some class in F_Classes_used, other than X_C, descends from X_C.
		/// </summary>
		public virtual  bool M_has_used_descendant (AL4.Ref_obj  X_C ){
			++CNT_M_has_used_descendant;

			bool    r = false;
			int    i=0;
			AL4.Ref_obj    X_C2 = C_Type.NoneObj_C_Type.hard_link;
			 try{
			{
				int  _i_=this.F_Classes_used.Count;
				for( i=0; i < _i_; i++)
				{
				X_C2 = this.F_Classes_used[i].Obj.Assign_hard(X_C2);
					if (  X_C2 != X_C  &&  ((C_Type)X_C2.Obj).M_Is_descend( X_C ,  hard_link )   ) {
						r = true;
						return r;
					}
				}
			}
			return r;
			}finally{ X_C2.Ref_dec_hard();}
		}
		/// <summary>
		/// Moves X_M from its class's F_Method list into F_Removed_method at the same index, marks
		/// it removed, then prints a line unless printing is suppressed.
		/// </summary>
		public virtual  void M_report_remove_method (AL4.Ref_obj  X_M , string  X_Rule , int  X_Count ){
			++CNT_M_report_remove_method;

			int    t = 0;
			int    i=0;
			 // The slot is overwritten with the none link rather than deleted, so the indexes of
			 // the other methods in F_Method stay the same.
			 try{t = ((C_Type)((C_Fun)X_M.Obj).M_Class().Obj).F_Method.IndexOf(X_M);
			((C_Type)((C_Fun)X_M.Obj).M_Class().Obj.write).F_Method[t] = C_Fun.NoneObj_C_Fun.hard_link.Obj.Assign_hard(((C_Type)((C_Fun)X_M.Obj).M_Class().Obj.write).F_Method[t]);
			{
				// Pads F_Removed_method with none links up to index t. With Count 2 and t 4,
				// indexes 2, 3 and 4 are added, then index 4 gets X_M. When Count already exceeds
				// t, nothing is added.
				int  _start_ = (int)(((C_Type)((C_Fun)X_M.Obj).M_Class().Obj).F_Removed_method.Count),_finish_ = (int)(t);for(i=_start_;i <= _finish_; i += 1){ ((C_Type)((C_Fun)X_M.Obj).M_Class().Obj.write).F_Removed_method.Add_obj_hard( C_Fun.NoneObj_C_Fun.hard_link);}
			}	((C_Type)((C_Fun)X_M.Obj).M_Class().Obj.write).F_Removed_method[t] = X_M.Obj.Assign_hard(((C_Type)((C_Fun)X_M.Obj).M_Class().Obj.write).F_Removed_method[t]);
			((C_Fun)X_M.Obj.write).F_Removed =  true ;
			// Without F_Verbose2, nothing is printed when both the rule's limit and the limit for
			// its symbol at position 0 equal int.MaxValue.
			if (  ( ! ( this.F_Verbose2 ) ) )if (  M_Maximum_op( X_Rule ) == int.MaxValue  &&  M_Maximum_op( AL4.AL4_system.Single_symbol( X_Rule , 0 ) ) == int.MaxValue  ) return;
			System.Console.Write("removing function: " + ((C_Type)((C_Fun)X_M.Obj).M_Class().Obj).F_Names[0] + "." + ((C_Fun)X_M.Obj).M_Whole_name() + " (rule: " + X_Rule + ", usage:" + AL4.AL4_system.Str(((C_Fun)X_M.Obj).F_Usage_count) + ") count_removed: " + AL4.AL4_system.Str(X_Count) + "\r\n");
			M_Console_color(7);
			}catch( OutOfMemoryException e_ ){ AL4.AL4_system.Any_exception(  e_ ); if( AL4.AL4_system.Recursion_counter>1)throw;
			}
		}
		/// <summary>
		/// Returns true when a class descending from the class whose first name is X_Base_class,
		/// and not named in X_Except, has a method whose first name equals the trimmed X_Method.
		/// </summary>
		public virtual  bool M_Overridden (string  X_Method , string  X_Base_class , AL4.DynAStr  X_Except ){
			++CNT_M_Overridden;

			bool    r = false;
			AL4.Ref_obj    c = C_Type.NoneObj_C_Type.hard_link;
			AL4.Ref_obj    X_C = C_Type.NoneObj_C_Type.hard_link;
			AL4.Ref_obj    F = C_Fun.NoneObj_C_Fun.hard_link;
			 try{
			{
				int  _i_=this.F_All_classes.Count;
				for(int i=0;i<_i_;i++)
				{
				c = this.F_All_classes[i].Obj.Assign_hard(c);
					// The first class whose first name matches is taken as the base. If none
					// matches, X_C stays none and the result is false.
					if ( ((C_Type)c.Obj).F_Names[0].Equals(X_Base_class) ) {
						X_C = c.Obj.Assign_hard(X_C);
						break ;
					}
				};
			}
			if (  AL4.AL4_system.Is_none( X_C )  ) {
				return r;
			};
			{
				int  _i_=this.F_All_classes.Count;
				for(int i=0;i<_i_;i++)
				{
				c = this.F_All_classes[i].Obj.Assign_hard(c);
					// A class named in X_Except is skipped even if it descends from the base.
					if (  X_Except.Contains(((C_Type)c.Obj).F_Names[0]) ) {
					} else if (  c != X_C  &&  ((C_Type)c.Obj).M_Is_descend( X_C ,  hard_link )   ) {
						{
							int  _n_=((C_Type)c.Obj).F_Method.Count;
							for(int j=0;j<_n_;j++)
				{
				F = ((C_Type)c.Obj).F_Method[j].Obj.Assign_hard(F);
							// Only X_Method is trimmed; the method names it is compared against
							// are not.
							if (((C_Fun)F.Obj).F_Names[0].Equals(C_String_functions.M_Trim( X_Method )) ) {
								r = true;
								return r;
							};
				};
						}
					};
				}
			}
			return r;
			}finally{ c.Ref_dec_hard(); X_C.Ref_dec_hard(); F.Ref_dec_hard();}
		}
		/// <summary>
		/// Returns the current counter as a string, then advances it: counter 0 gives "0" and
		/// leaves 1.
		/// </summary>
		public virtual  string  M_Next_copy_var_idx (){
			++CNT_M_Next_copy_var_idx;

			string    r = "";
			r = AL4.AL4_system.Str(this.F_total_copy_var);
			this.F_total_copy_var += 1;
			return r;
		}
		/// <summary>
		/// Returns true when any statement in X_B, including nested blocks, has an expression with
		/// side effects. Along the way, conflicting cases are passed to M_side_effects_in_expr.
		/// </summary>
		public virtual  bool M_Check_expressions_for_side_effects (AL4.Ref_obj  X_F , AL4.DynAObj  X_B ){
			++CNT_M_Check_expressions_for_side_effects;

			// This method and M_check_expressions_of_statement call each other and share
			// Recursion_counter, so the depth limit of 128 counts both.
			if (AL4.AL4_system.Recursion_counter > 128) throw new AL4.TooDeepRecursionException();
			AL4.AL4_system.Recursion_counter++; 
			bool    r = false;
			bool    result = false;
			AL4.Ref_obj    st = C_Statement.NoneObj_C_Statement.hard_link;
			AL4.Ref_obj    a = C_Assign.NoneObj_C_Assign.hard_link;
			bool    dest_has_side_effect = false;
			 try{
			// Defining $NO_SIDE_EFFECTS turns the whole scan off and makes it return false.
			if (  this.F_Defined_name.Contains("$NO_SIDE_EFFECTS")  ){
				return r;
			}
			result =  false ;
			{int  _start_ = (int)(0),_finish_ = (int)(((X_B.Count)-1));for(int i=_start_;i <= _finish_; i += 1){
				st = X_B[i].Obj.Assign_hard(st);
				switch ( ((C_Statement)st.Obj).F_Work ) {
					// These work codes are handled as C_Assign: both destination and source are
					// checked. The source's result is held in dest_has_side_effect.
					case 0: case 1: case 2: case 3: case 10: case 11:
						a = AL4.AL4_system.As_obj(st , C_Assign.NoneObj_C_Assign.hard_link).Obj.Assign_hard(a);
						r = M_check_expressions_of_statement(X_F , st , ((C_Assign)a.Obj).F_Dest );
						dest_has_side_effect = M_check_expressions_of_statement(X_F , st , ((C_Assign)a.Obj).F_Source );
						r = r  ||  dest_has_side_effect ;
						// For APPEND into a field, or into an index of a field, a source with side
						// effects sends the destination to M_side_effects_in_expr.
						if (  ( ((C_Statement)st.Obj).F_Work == C_Statement.E_work.APPEND  &&  ((C_Expr)((C_Assign)a.Obj).F_Dest.Obj).F_Operation == C_Expr.E_operation.FIELD)  &&  dest_has_side_effect  ){
							M_side_effects_in_expr(  X_F ,  st ,  ((C_Assign)a.Obj).F_Dest );
						} else if ( ((C_Statement)st.Obj).F_Work == C_Statement.E_work.APPEND  &&  ((C_Expr)((C_Assign)a.Obj).F_Dest.Obj).F_Operation == C_Expr.E_operation.INDEX  &&  ((C_Expr)((C_Expr)((C_Assign)a.Obj).F_Dest.Obj).F_Arg1_.Obj).F_Operation == C_Expr.E_operation.FIELD  &&  dest_has_side_effect  ){
							M_side_effects_in_expr(  X_F ,  st ,  ((C_Assign)a.Obj).F_Dest );
						}
						// A plain store into a field of an expression of CLASS kind counts as a
						// side effect even when neither side has one.
						if (  ( r == false )  &&  ( ((C_Expr)((C_Assign)a.Obj).F_Dest.Obj).F_Operation == C_Expr.E_operation.FIELD )  ){
							r = ((C_Type)((C_Expr)((C_Expr)((C_Assign)a.Obj).F_Dest.Obj).F_Arg1_.Obj).M_Type_expr().Obj).F_Kind == C_Type.E_kind_type.CLASS ;
						}
						break;
					// These codes are handled as C_Case: the condition is checked, then the nested
					// block recursively.
					case 7: case 8: case 13: case 14:
						r = M_check_expressions_of_statement(  X_F ,  st ,  ((C_Case)AL4.AL4_system.As_obj(st , C_Case.NoneObj_C_Case.hard_link).Obj).F_Condition  );
						r = r  ||  M_Check_expressions_for_side_effects( X_F , ((C_Statement)st.Obj).F_Block_) ;
						break;
					// Handled as C_For: the array, both range ends and the nested block are
					// checked.
					case 9:
						r = M_check_expressions_of_statement(  X_F ,  st ,  ((C_For)AL4.AL4_system.As_obj(st , C_For.NoneObj_C_For.hard_link).Obj).F_Array  );
						r = r  ||  M_check_expressions_of_statement(  X_F ,  st ,  ((C_For)AL4.AL4_system.As_obj(st , C_For.NoneObj_C_For.hard_link).Obj).F_Range1  );
						r = r || M_check_expressions_of_statement(  X_F ,  st ,  ((C_For)AL4.AL4_system.As_obj(st , C_For.NoneObj_C_For.hard_link).Obj).F_Range2  );
						r = r  ||  M_Check_expressions_for_side_effects( X_F , ((C_Statement)st.Obj).F_Block_) ;
						break;
					// These codes contribute no new result for their statement.
					case 4: case 5: case 6: case 12: case 15:
						break;
				}
				// The result accumulates, so one statement with side effects makes the whole block
				// true.
				result = result  ||  r ;
			}}
			r = result;
			return r;
			}catch( AL4.TooDeepRecursionException e_ ){ AL4.AL4_system.Any_exception(  e_ ); if( AL4.AL4_system.Recursion_counter>1)throw;
					// Nested levels rethrow until the level whose Recursion_counter is 1 returns
					// false. That is the outermost call if it began at zero. The finally decrement
					// runs after this handler.
					return false; }
			finally{ AL4.AL4_system.Recursion_counter--; st.Ref_dec_hard(); a.Ref_dec_hard();}
		}
		/// <summary>
		/// Returns whether X_E, or the statements in its F_Before_assign_, has side effects.
		/// Operands with side effects and operands that read fields are counted to detect
		/// conflicts.
		/// </summary>
		public virtual  bool M_check_expressions_of_statement (AL4.Ref_obj  X_F , AL4.Ref_obj  X_St , AL4.Ref_obj  X_E ){
			++CNT_M_check_expressions_of_statement;

			if (AL4.AL4_system.Recursion_counter > 128) throw new AL4.TooDeepRecursionException();
			AL4.AL4_system.Recursion_counter++; 
			bool    r = false;
			bool    result = false;
			int    arg_count = 0;
			int    accessing_count = 0;
			AL4.Ref_obj    E2 = C_Expr.NoneObj_C_Expr.hard_link;
			 try{
			// A none expression gives false.
			if (  AL4.AL4_system.Is_none( X_E )  ) return(r);
			// Statements attached before the expression are checked first, and their result is
			// merged into most cases below.
			result =  M_Check_expressions_for_side_effects( X_F , ((C_Expr)X_E.Obj).F_Before_assign_);
			switch ( ((C_Expr)X_E.Obj).F_Operation ) {
				// With no items, the two operands are checked. An operand without side effects
				// that reads a field counts toward accessing_count instead.
				case 1:
					arg_count = 0;
					accessing_count = 0;
					if (((C_Expr)X_E.Obj).F_Items_.Count == 0) {
						if (  M_check_expressions_of_statement(  X_F ,  X_St ,  ((C_Expr)X_E.Obj).F_Arg1_ )  ) {
							arg_count++;
						} else if (  M_accessing_fields(((C_Expr)X_E.Obj).F_Arg1_)  ) {
							accessing_count++;
						}
						if (  M_check_expressions_of_statement(  X_F ,  X_St ,  ((C_Expr)X_E.Obj).F_Arg2_ )  ) {
							arg_count++;
						} else if (  M_accessing_fields(((C_Expr)X_E.Obj).F_Arg2_)  ) {
							accessing_count++;
						}
						// Two operands with side effects always trigger the report. One with side
						// effects plus one reading a field triggers it only for the listed signs.
						if (  arg_count > 0 && accessing_count > 0 && new AL4.FixAInt(new int[]{20,0 ,1 ,2 ,3 ,4 , 8,9, 5,6, 7}).Contains( ((C_Expr)X_E.Obj).F_Sign ) ||  arg_count >= 2  ){
							M_side_effects_in_expr(  X_F ,  X_St ,  X_E );
						}
						r =  arg_count > 0  ||  result ;
						return(r);
					}
					{int  _start_ = (int)(0),_finish_ = (int)(((((C_Expr)X_E.Obj).F_Items_.Count)-1));for(int i=_start_;i <= _finish_; i += 1){
						E2 = ((C_Expr)X_E.Obj).F_Items_[i].Obj.Assign_hard(E2);
						if (  M_check_expressions_of_statement(  X_F ,  X_St ,  E2 )  ) {
							arg_count ++;
						} else if (  M_accessing_fields(E2)  ) {
							accessing_count ++;
						}
						if (  arg_count > 0 && accessing_count > 0 ||  arg_count >= 2  ){
							M_side_effects_in_expr(  X_F ,  X_St ,  E2 );
							return(r);
						}
					}}
					r =  arg_count > 0  ||  result ;
					break;
				// Items are counted as in the list case, but field access is not counted. A second
				// item with side effects reports the whole expression and stops.
				case 2: case 3: case 4:
					arg_count = 0;
					{int  _start_ = (int)(0),_finish_ = (int)(((((C_Expr)X_E.Obj).F_Items_.Count)-1));for(int i=_start_;i <= _finish_; i += 1){
						E2 = ((C_Expr)X_E.Obj).F_Items_[i].Obj.Assign_hard(E2);
						if (  M_check_expressions_of_statement(  X_F ,  X_St ,  E2 )  ) {
							arg_count ++;
						}
						if (  arg_count >= 2  ){
							M_side_effects_in_expr(  X_F ,  X_St ,  X_E );
							return(r);
						}
					}}
					r =  arg_count > 0;
					r = r  ||  M_check_expressions_of_statement(  X_F ,  X_St ,  ((C_Expr)X_E.Obj).F_This_ );
					r = r  ||  result ;
					// The expression also counts as having side effects when the function in
					// F_Fun_ has them.
					r = r  ||  ((C_Fun)((C_Expr)X_E.Obj).F_Fun_.Obj).M_Has_side_effects();
					break;
				// Three operands are checked, using the same conflict rule as the item list.
				case 6:
					if (  M_check_expressions_of_statement(  X_F ,  X_St ,  ((C_Expr)X_E.Obj).F_Arg1_ )  ) {
						arg_count++;
					} else if (  M_accessing_fields(((C_Expr)X_E.Obj).F_Arg1_)  ) {
						accessing_count++;
					}
					if (  M_check_expressions_of_statement(  X_F ,  X_St ,  ((C_Expr)X_E.Obj).F_Arg2_ )  ) {
						arg_count++;
					} else if (  M_accessing_fields(((C_Expr)X_E.Obj).F_Arg2_)  ) {
						accessing_count++;
					}
					if (  M_check_expressions_of_statement(  X_F ,  X_St ,  ((C_Expr)X_E.Obj).F_Arg3_ )  ) {
						arg_count++;
					} else if (  M_accessing_fields(((C_Expr)X_E.Obj).F_Arg3_)  ) {
						accessing_count++;
					}
					if (  arg_count > 0 && accessing_count > 0 ||  arg_count >= 2  ){
						M_side_effects_in_expr(  X_F ,  X_St ,  X_E );
					}
					r =  arg_count > 0  ||  result ;
					break;
				// Only the first operand is checked.
				case 5: case 7:
					r = M_check_expressions_of_statement(  X_F ,  X_St ,  ((C_Expr)X_E.Obj).F_Arg1_ )  ||  result ;
					break;
				// The assignments attached to this expression are scanned as a statement block.
				case 8:
					r = M_Check_expressions_for_side_effects( X_F , ((C_Expr)X_E.Obj).F_Assignments_) || result;
					break;
				// Only the first operand is checked.
				case 10: case 12: case 13: case 14: case 15:
					r = M_check_expressions_of_statement(  X_F ,  X_St ,  ((C_Expr)X_E.Obj).F_Arg1_ )  ||  result ;
					break;
			}
			return(r);
			}catch( AL4.TooDeepRecursionException e_ ){ AL4.AL4_system.Any_exception(  e_ ); if( AL4.AL4_system.Recursion_counter>1)throw;
					return false; }
			finally{ AL4.AL4_system.Recursion_counter--; E2.Ref_dec_hard();}
		}
		/// <summary>
		/// Returns true for a field access, or for a VAR expression that has a non-none first
		/// operand.
		/// </summary>
		public static bool M_accessing_fields (AL4.Ref_obj  X_E ){
			++CNT_M_accessing_fields;

			bool    r = false;
			r =  ((C_Expr)X_E.Obj).F_Operation == C_Expr.E_operation.FIELD  ;
			r = r ||  ((C_Expr)X_E.Obj).F_Operation == C_Expr.E_operation.VAR  &&   ! ( AL4.AL4_system.Is_none(  ((C_Expr)X_E.Obj).F_Arg1_  ))  ;
			return r;
		}
    }
}
