/*
 * Emits C# source lines into F_o for one loop node: either a plain for/while loop or, when
 * unrolling is on, a grouped copy of the body followed by a remainder loop. M_generate_for handles
 * plain loops and hands unrolling to M_unroll_for. M_unroll_for either calls M_unroll_all for a
 * fully constant range, falls back to M_generate_for after clearing F_Unroll, or emits the grouped
 * form itself. Both share F_total_for for unique local names, F_spaces for indentation and
 * F_list_temps_used to learn whether a body used list temporaries. They set F_Index_var and
 * F_Continue_label on the node before M_generate_block runs, so the body can refer to them.
 */
using System;
using AL4;

namespace AL4_project {
public partial class C_Generator:AL4_object {

/// <summary>
/// Appends, in order, the loop header, the element fetch, optional long-operation and profiler
/// lines, the body, and the continue and break labels; X_F must hold a C_For. The loop stays in
/// F_nesting_for while its body is generated.
/// </summary>
public virtual void M_generate_for/*generate_for*/(Ref_obj X_F) {
 // Counts calls; the empty if only performs the increment.
 if ((CNT_M_generate_for=CNT_M_generate_for+1)==0);
int marker_pos =
 0;
 bool is_infinite =
 false;
 string var_name =
 "";
 string cast_prefix =
 "";
 string suffix =
 "";
 string index_var =
 "";
 string from_line =
 "";
 string to_line =
 "";
 string counter_name =
 "";
  int k
   = 0;
 // The caller's flag is saved here and restored in the finally, so only this loop's own body
 // decides whether clear_list_temps is emitted below.
 bool saved_temps_used=F_list_temps_used;
try { try
 { F_list_temps_used= false;
 F_nesting_for.Add_obj_hard/*add_obj_hard*/(X_F);
 // Unrolling needs the node's request, a non-negative factor and "U" among the compiler
 // optimizations. The loop is removed from F_nesting_for here because the early return skips the
 // removal at the end.
 if (((C_For)(X_F.Obj)).F_Unroll
   &&((C_For)(X_F.Obj)).F_Unroll_factor>=0
   &&((C_Compiler)(F_Comp.Obj)).F_Optimizations.Contains/*contains*/("U"))  {
  M_unroll_for/*unroll_for*/(X_F);
  F_nesting_for.Remove/*remove*/(X_F);
  return;
  }
 if (((C_For)(X_F.Obj)).F_Infinite) {
  is_infinite= true;
  F_o.Add/*add*/(F_spaces+"while (true) {");
  }
 else {
  var_name= ((C_Var)(((C_For)(X_F.Obj)).F_Var.Obj)).M_Final_name();
  // For loop variables of kind 6 or 4, the bounds get a "(byte)" cast, used only in the ascending
  // non-array form at the end of the range branch.
  if (new FixAInt(new int[] {6, 4}).Contains/*contains*/(((C_Type)(((C_Var)(((C_For)(X_F.Obj)).F_Var.Obj)).F_Type_.Obj)).F_Kind)) 
   { cast_prefix= "(byte)";
   }
  if (((C_Var)(((C_For)(X_F.Obj)).F_Var.Obj)).F_Replaced)  {
   var_name= ((C_Var)(((C_Var)(((C_For)(X_F.Obj)).F_Var.Obj)).F_Replace_to_.Obj)).M_Final_name();
   }
  // F_total_for keeps every emitted from/to/count/idx name unique in the output; for example,
  // F_Total_stmt 12 on the third loop gives suffix "_12_3" and index variable "idx_12_3_3".
  F_total_for=F_total_for+1;
  suffix= "_"+AL4_system.Str(((C_For)(X_F.Obj)).F_Total_stmt)+"_"+AL4_system.Str(F_total_for
    );
  index_var= "idx"+suffix+"_"+AL4_system.Str(F_total_for);
  ((C_For)(X_F.Obj).write).F_Index_var= index_var;
  // With a range, the emitted code stores both bounds in locals before the loop. When an array is
  // also given, the start is clamped into it: ascending uses imax(start, 0), downto uses
  // imin(start, Count-1).
  if (!AL4_system.Is_none(((C_For)(X_F.Obj)).F_Range1))
    { from_line= "int from"+suffix+" = ";
   if (!AL4_system.Is_none(((C_For)(X_F.Obj)).F_Array)
     &&((C_For)(X_F.Obj)).F_Downto)  {
    from_line=from_line+M_min_max/*min_max*/("imin",M_remove_br/*remove_br*/(M_gen_expr/*gen_expr*/(((C_For)(X_F.Obj)).F_Range1)),
        M_gen_expr/*gen_expr*/(((C_For)(X_F.Obj)).F_Array)+".Count-1")+";";
    }
   else if (!AL4_system.Is_none(((C_For)(X_F.Obj)).F_Array)) {
    from_line=from_line+M_min_max/*min_max*/("imax",M_remove_br/*remove_br*/(M_gen_expr/*gen_expr*/(((C_For)(X_F.Obj)).F_Range1)),
        "0")+";";
    }
   else  {
    from_line=from_line+M_remove_br/*remove_br*/(M_gen_expr/*gen_expr*/(((C_For)(X_F.Obj)).F_Range1))+";";
    }
   F_o.Add/*add*/(F_spaces+from_line);
   // The source end bound is inclusive, so each form moves it one step past the end and then
   // compares strictly.
   to_line= "int to"+suffix+" = ";
   // Downto over an array clamps the end with imax(end, 0) before the decrement, and counts with
   // the index variable rather than the loop variable.
   if (!AL4_system.Is_none(((C_For)(X_F.Obj)).F_Array)
     &&((C_For)(X_F.Obj)).F_Downto)  {
    to_line=to_line+M_min_max/*min_max*/("imax",M_remove_br/*remove_br*/(M_gen_expr/*gen_expr*/(((C_For)(X_F.Obj)).F_Range2)),
        "0")+"; to"+suffix+"--;";
    F_o.Add/*add*/(F_spaces+to_line);
    // Array loops count with the generated index variable and assign the element to the loop
    // variable inside the body; plain ranges count with the loop variable itself.
    F_o.Add/*add*/(F_spaces+"for (int "+index_var+" = from"+suffix+"; "+index_var+" > to"+suffix+"; "+index_var+"--) {");
    }
   else if (((C_For)(X_F.Obj)).F_Downto) {
    to_line=to_line+M_remove_br/*remove_br*/(M_gen_expr/*gen_expr*/(((C_For)(X_F.Obj)).F_Range2))+"; to"+suffix
        +"--;";
    F_o.Add/*add*/(F_spaces+to_line);
    F_o.Add/*add*/(F_spaces+"for ("+var_name+" = from"+suffix+"; "+var_name+" > to"+suffix+"; "+var_name+"--) {");
    }
   else if (!AL4_system.Is_none(((C_For)(X_F.Obj)).F_Array)) {
    to_line=to_line+M_min_max/*min_max*/("imin",M_remove_br/*remove_br*/(M_gen_expr/*gen_expr*/(((C_For)(X_F.Obj)).F_Range2)),
        M_gen_expr/*gen_expr*/(((C_For)(X_F.Obj)).F_Array)+".Count-1")+"; to"+suffix+"++;";
    F_o.Add/*add*/(F_spaces+to_line);
    F_o.Add/*add*/(F_spaces+"for (int "+index_var+" = from"+suffix+"; "+index_var+" < to"+suffix+"; "+index_var+"++) {");
    }
   else  {
    // For 1 to 5 the emitted to is 6, and the loop runs 1 through 5.
    to_line=to_line+M_remove_br/*remove_br*/(M_gen_expr/*gen_expr*/(((C_For)(X_F.Obj)).F_Range2))+"; to"+suffix
        +"++;";
    F_o.Add/*add*/(F_spaces+to_line);
    F_o.Add/*add*/(F_spaces+"for ("+var_name+" = "+cast_prefix+" from"+suffix+"; "+var_name+" < "+cast_prefix+"to"+suffix+"; "
         +var_name+"++) {");
    }
   }
  else {
   // Without a range, the whole array is walked from index 0 up to its Count, which is read once
   // before the loop.
   F_o.Add/*add*/(F_spaces+"int count"+suffix+" = "+M_gen_expr/*gen_expr*/(((C_For)(X_F.Obj)).F_Array)
        +".Count;");
   F_o.Add/*add*/(F_spaces+"for (int "+index_var+" = 0; "+index_var+" < count"+suffix+"; "
        +index_var+"++) {");
   }
  // Copies the element at the index into the loop variable with the accessor for the array's
  // element kind. Kinds 5 and 7 go through Object_assign_hard, and a kind not listed emits no
  // assignment.
  if (!AL4_system.Is_none(((C_For)(X_F.Obj)).F_Array))
    { switch (((C_Type)(((C_Expr)(((C_For)(X_F.Obj)).F_Array.Obj)).M_Type_expr().Obj)).F_Kind
               /*type_expr*/){
    case 5:
    case 7:
     F_o.Add/*add*/(F_spaces+M_sp/*sp*/(4)+"AL4_object.Object_assign_hard(ref "+var_name+", "+M_gen_expr/*gen_expr*/(((C_For)(X_F.Obj)).F_Array)
          +".get_obj("+index_var+").Obj);");
     break;
    case 4:
    case 6:
     F_o.Add/*add*/(F_spaces+M_sp/*sp*/(4)+var_name+" = "+M_gen_expr/*gen_expr*/(((C_For)(X_F.Obj)).F_Array)
          +".get_byte("+index_var+");");
     break;
    case 0:
     F_o.Add/*add*/(F_spaces+M_sp/*sp*/(4)+var_name+" = "+M_gen_expr/*gen_expr*/(((C_For)(X_F.Obj)).F_Array)+
         ".get_bool("+index_var+");");
     break;
    case 1:
     F_o.Add/*add*/(F_spaces+M_sp/*sp*/(4)+var_name+" = "+M_gen_expr/*gen_expr*/(((C_For)(X_F.Obj)).F_Array)+
         ".get_int("+index_var+");");
     break;
    case 2:
     F_o.Add/*add*/(F_spaces+M_sp/*sp*/(4)+var_name+" = "+M_gen_expr/*gen_expr*/(((C_For)(X_F.Obj)).F_Array)+
         ".get_real("+index_var+");");
     break;
    case 3:
     F_o.Add/*add*/(F_spaces+M_sp/*sp*/(4)+var_name+" = "+M_gen_expr/*gen_expr*/(((C_For)(X_F.Obj)).F_Array)+
         ".get_str("+index_var+");");
     break;
    }}
  }

 // Unless $NOLONGOP is defined, every iteration decrements the global activity counter and calls
 // check_long_operation once it drops below zero. The console notice prints once per generator
 // because F_warning_nolongop stays set.
 if (!(((C_Compiler)(F_Comp.Obj)).F_Defined_name.Contains/*contains*/("$NOLONGOP")))
   { if (!(F_warning_nolongop))
    { F_warning_nolongop= true;
     Console.Write/*write*/("Option $NOLONGOP is not set: checking for long operations is provided"
         +'\r'+'\n');
     }
   F_o.Add/*add*/(F_spaces+M_sp/*sp*/(4)+"if (--AL4_system.global_activity_counter < 0)")
      ;
   F_o.Add/*add*/(F_spaces+M_sp/*sp*/(8)+"AL4_system.check_long_operation();");
   }
  // A profiler counter is made only when F_use_profiler is a substring of "LA" and the build is
  // not final. F_spaces is extended only while M_make_cnt runs and is restored even if it throws.
  if ("LA".Contains/*contains*/(F_use_profiler)&&!(((C_Compiler)(F_Comp.Obj)).F_Final))
   { string saved_spaces =F_spaces;
   try {
    F_spaces=F_spaces+"  /**/";
    counter_name= M_make_cnt/*make_cnt*/(((C_For)(X_F.Obj)).F_Line);
    } finally { F_spaces=saved_spaces;}}
  marker_pos= F_o.Count;
  F_o.Add/*add*/("//***");
  ((C_For)(X_F.Obj).write).F_Continue_label= "Cont"+suffix;
  // The continue label was set on the node just before this, so continue statements inside the
  // body can name it.
  M_generate_block/*generate_block*/(((C_For)(X_F.Obj)).F_Block_);
  if (!(counter_name.Equals/*equals*/("")))
    { F_o.Add/*add*/(F_spaces+"  AL4_system.inc_cnt(ref CNT_"+counter_name);
   // The increment call is built in two pieces on one line: first the CNT_ argument, then the
   // CNT1_ argument and the closing.
   F_o[F_o.Count-1]=F_o[F_o.Count-1]+", ref CNT1_"+counter_name+");";
   }
  // Lines inserted above the marker during body generation push it down, so the search starts at
  // the recorded position and moves forward. If the marker is not found, the recorded position is
  // kept.
  for (k= marker_pos;k<=(F_o.Count-1);k++) 
   { if (F_o[k].Equals/*equals*/("//***"))  {
     marker_pos= k;
    break;
     }
   }
  // After the insertion the marker sits one line lower, so marker_pos is advanced to keep pointing
  // at it before it is deleted.
  if (F_list_temps_used)
   { F_o.Insert/*insert*/(marker_pos , F_spaces+"ArrayAny.clear_list_temps(List_temps);");
   marker_pos=marker_pos+1;
   }
  if (F_o[marker_pos].Equals/*equals*/("//***"))
   { if (marker_pos>=0 & marker_pos<F_o.Count)F_o.Delete/*delete*/(marker_pos);}
  // The continue label sits just before the closing brace, so a continue skips the rest of the
  // body but still runs the loop's increment.
  if (!(is_infinite)&((C_For)(X_F.Obj)).F_Continued)
   { F_o.Add/*add*/(F_spaces+M_sp/*sp*/(4)+((C_For)(X_F.Obj)).F_Continue_label+": ;");
  }
  F_o.Add/*add*/(F_spaces+"}");
  // & binds tighter than |, so this reads (not infinite and broken) or infinite. An infinite loop
  // always gets its break label; a counting loop gets one only when a break was seen.
  if (!(is_infinite)&((C_For)(X_F.Obj)).F_Breaked|((C_For)(X_F.Obj)).F_Infinite)
   { F_o.Add/*add*/(F_spaces+"Brk_"+AL4_system.Str(((C_For)(X_F.Obj)).F_Total_stmt)+": ;");
   }
  F_nesting_for.Remove/*remove*/(X_F);}
 finally 
  { F_list_temps_used= saved_temps_used;
  } }
 catch (OutOfMemoryException B_OOM_EXC) { AL4_system.Any_exception/*any_exception*/(B_OOM_EXC
   );
  // Out-of-memory is reported and rethrown only while Recursion_counter is above 1; otherwise the
  // method returns and the emitted loop may be incomplete.
  if (AL4_system.Recursion_counter/*recursion_counter*/>1)throw;
  return;
  }
 }


/// <summary>
/// Returns AL4_system.&lt;X_F&gt;(X_A, X_B), or X_A alone when both argument texts are identical.
/// The comparison is textual: min_max("imax","0","0") gives "0", while
/// min_max("imin","i","a.Count-1") gives "AL4_system.imin(i, a.Count-1)".
/// </summary>
public static string M_min_max/*min_max*/(string X_F , string X_A , string X_B ) {
 if ((CNT_M_min_max=CNT_M_min_max+1)==0);
string I =
 "";
 if (X_A.Equals/*equals*/(X_B))  {
  I= X_A;
  return I;
  }
 I= "AL4_system."+X_F+"("+X_A+", "+X_B+")";
 return I;
 }


/// <summary>
/// Emits a main loop whose body is copied F_Unroll_factor times, then a remainder loop with one
/// copy for the leftover iterations. The break label comes only after the remainder loop, so a
/// break in either loop leaves both.
/// </summary>
public virtual void M_unroll_for/*unroll_for*/(Ref_obj X_F) {
 if ((CNT_M_unroll_for=CNT_M_unroll_for+1)==0);
Ref_obj range_from =
 C_Expr.NoneObj_C_Expr.hard_link;
 Ref_obj range_to =
 C_Expr.NoneObj_C_Expr.hard_link;
 int iterations =
 0;
 string var_name =
 "";
 string suffix =
 "";
 string expr =
 "";
 string index_var =
 "";
 int marker_pos
   = 0;
  int step
   = 0;
 string counter_name
   = "";
 int k
   = 0;
 try { try
 { range_from= ((C_For)(X_F.Obj)).F_Range1.Obj.Assign_hard/*assign_hard*/(range_from);
 // Hard links to both bounds are held for the whole method and released in the outer finally,
 // including on early returns.
 range_to= ((C_For)(X_F.Obj)).F_Range2.Obj.Assign_hard/*assign_hard*/(range_to);
 // With two constant bounds, the count is inclusive: 1 to 8 gives 8-1+1 = 8, and downto 10 to 3
 // gives 10-3+1 = 8.
 if (((C_Expr)(range_from.Obj)).F_Operation==C_Expr.E_operation.CONST
   && ((C_Expr)(range_to.Obj)).F_Operation==C_Expr.E_operation.CONST) 
   { if (((C_For)(X_F.Obj)).F_Downto) 
    { iterations= ((C_Var)(((C_Expr)(range_from.Obj)).F_Var_arg.Obj)).F_Int_c-((C_Var)(((C_Expr)(range_to.Obj)).F_Var_arg.Obj)).F_Int_c+1;
     }
   else  {
    iterations= ((C_Var)(((C_Expr)(range_to.Obj)).F_Var_arg.Obj)).F_Int_c-((C_Var)(((C_Expr)(range_from.Obj)).F_Var_arg.Obj)).F_Int_c+1;
     }
   // Full unrolling needs either a count equal to the factor with the factor at most 1024, or a
   // factor of 0 with a count of at most 1024.
   if (iterations==((C_For)(X_F.Obj)).F_Unroll_factor
           &&((C_For)(X_F.Obj)).F_Unroll_factor<=1024
              || ((C_For)(X_F.Obj)).F_Unroll_factor==0
           &&iterations<=1024) 
    { M_unroll_all/*unroll_all*/(X_F , iterations);
    return;
    }
   }
 // Factor 0 (all) with more than 1024 iterations is not unrolled: the plain loop is generated.
 if (((C_For)(X_F.Obj)).F_Unroll_factor==0) {
  ((C_For)(X_F.Obj).write).F_Unroll= false;
  // Also reached when the bounds are not both constant. F_Unroll is cleared first so
  // M_generate_for emits a plain loop instead of calling back here.
  M_generate_for/*generate_for*/(X_F);
  return;
  }
 var_name= ((C_Var)(((C_For)(X_F.Obj)).F_Var.Obj)).M_Final_name();
 if (((C_Var)(((C_For)(X_F.Obj)).F_Var.Obj)).F_Replaced) 
   { var_name= ((C_Var)(((C_Var)(((C_For)(X_F.Obj)).F_Var.Obj)).F_Replace_to_.Obj)).M_Final_name();
   }
 F_total_for=F_total_for+1;
 suffix= "_"+AL4_system.Str(((C_For)(X_F.Obj)).F_Total_stmt)+"_"+AL4_system.Str(F_total_for)
     ;
 if (!AL4_system.Is_none(((C_For)(X_F.Obj)).F_Range1)) 
   { expr= M_remove_br/*remove_br*/(M_gen_expr/*gen_expr*/(((C_For)(X_F.Obj)).F_Range1));
   F_o.Add/*add*/(F_spaces+"int from"+suffix+" = "+expr+";");
   if (((C_For)(X_F.Obj)).F_Downto)
     { expr= M_remove_br/*remove_br*/(M_gen_expr/*gen_expr*/(((C_For)(X_F.Obj)).F_Range2));
    F_o.Add/*add*/(F_spaces+"int to"+suffix+" = "+expr);
    // The end is shifted so each group can run a whole factor of steps. Downto 10 to 1 with factor
    // 4 gives to = 4: groups 10..7 and 6..3 run, and the loop stops at 2.
    F_o[F_o.Count-1]=F_o[F_o.Count-1]+" + "+AL4_system.Str(((C_For)(X_F.Obj)).F_Unroll_factor
              )+" - 1;";
    // The header has no increment clause; each copied step advances the variable itself.
    F_o.Add/*add*/(F_spaces+"for ("+var_name+" = from"+suffix+"; "+var_name+" > to"+suffix+";) {");
    }
   else  {
    expr= M_remove_br/*remove_br*/(M_gen_expr/*gen_expr*/(((C_For)(X_F.Obj)).F_Range2));
    F_o.Add/*add*/(F_spaces+"int to"+suffix+" = "+expr);
    // Ascending 1 to 10 with factor 4 gives to = 7: groups 1..4 and 5..8 run, and the loop stops
    // at 9.
    F_o[F_o.Count-1]=F_o[F_o.Count-1]+" - "+AL4_system.Str(((C_For)(X_F.Obj)).F_Unroll_factor
              )+" + 1;";
    F_o.Add/*add*/(F_spaces+"for ("+var_name+" = from"+suffix+"; "+var_name+" < to"+suffix+";) {");
    }
   }
  else  {
   index_var= "idx"+suffix+"_"+AL4_system.Str(F_total_for);
   ((C_For)(X_F.Obj).write).F_Index_var= index_var;
   // last_idx starts at 0, so with Count 3 and factor 4 the grouped loop never runs and the
   // remainder covers everything. With Count 10, groups start at 0 and 4, leaving last_idx 8 for
   // the remainder.
   F_o.Add/*add*/(F_spaces+"int last_idx"+suffix+" = 0;");
   expr= M_gen_expr/*gen_expr*/(((C_For)(X_F.Obj)).F_Array);
   F_o.Add/*add*/(F_spaces+"int count"+suffix+" = "+expr+".Count;");
   // The array loop stops factor elements before Count, and the next group's start index is saved
   // so the remainder loop can continue from there.
   F_o.Add/*add*/(F_spaces+"for (int "+index_var+" = 0; "+index_var+" < count"+suffix+" - "+AL4_system.Str(((C_For)(X_F.Obj)
        ).F_Unroll_factor)+";) {");
   F_o.Add/*add*/(F_spaces+M_sp/*sp*/(4)+"last_idx"+suffix+" = "+index_var+" + "+AL4_system.Str(((C_For)(X_F.Obj)).F_Unroll_factor)+";");
   }
  // In the unrolled form this check is emitted once per group, whether or not $NOLONGOP is
  // defined.
  F_o.Add/*add*/(F_spaces+M_sp/*sp*/(4)+"if (--AL4_system.global_activity_counter < 0)")
     ;
  F_o.Add/*add*/(F_spaces+M_sp/*sp*/(8)+"AL4_system.check_long_operation();");
  marker_pos= 0;
  bool saved_temps_used_1=F_list_temps_used;
  try 
   { F_list_temps_used= false;
   ((C_For)(X_F.Obj).write).F_Continue_label= "Cont"+suffix;
   // Each copy gets its own continue label, Cont_<Total_stmt>_<step>, placed before that copy's
   // advance, so a continue skips only the rest of its own copy.
   for (step= 0;step<=(((C_For)(X_F.Obj)).F_Unroll_factor-1);step++) 
     { F_o.Add/*add*/("// step #"+AL4_system.Str(step+1)+" from "+AL4_system.Str(((C_For)(X_F.Obj)).F_Unroll_factor
           ));
     if (!AL4_system.Is_none(((C_For)(X_F.Obj)).F_Array))
       { if (new FixAInt(new int[] {5, 7}).Contains/*contains*/(((C_Type)(((C_Expr)(((C_For)(X_F.Obj)).F_Array.Obj)).M_Type_expr().Obj)).F_Kind))
      { F_o.Add/*add*/(F_spaces+"AL4_object.Object_assign_hard(ref "+var_name+", "+M_gen_expr/*gen_expr*/(((C_For)(X_F.Obj)).F_Array)
           +"["+index_var+"].Obj);");
      }
     else  {
      F_o.Add/*add*/(F_spaces+M_sp/*sp*/(4)+var_name+" = "+M_gen_expr/*gen_expr*/(((C_For)(X_F.Obj)).F_Array)+"["
           +index_var+"];");
      }
     }
   ((C_For)(X_F.Obj).write).F_Continue_label= "Cont_"+AL4_system.Str(((C_For)(X_F.Obj)).F_Total_stmt
        )+"_"+AL4_system.Str(step);
   // The profiler test here uses "BA". counter_name is reset otherwise, so a name from an earlier
   // step is not reused.
   if ("BA".Contains/*contains*/(F_use_profiler)&&!(((C_Compiler)(F_Comp.Obj)).F_Final)) 
     { string saved_spaces =F_spaces;
    try { F_spaces=F_spaces+"/**/";
     counter_name = M_make_cnt/*make_cnt*/(((C_For)(X_F.Obj)).F_Line);
     } finally { F_spaces=saved_spaces;}}
   else  {
      counter_name= "";
     }
   M_generate_block/*generate_block*/(((C_For)(X_F.Obj)).F_Block_);
   if (!(counter_name.Equals/*equals*/(""))) 
     { F_o.Add/*add*/(F_spaces+"  AL4_system.inc_cnt(ref CNT_"+counter_name);
     F_o[F_o.Count-1]=F_o[F_o.Count-1]+", ref CNT1_"+counter_name+");";
     }
   if (((C_For)(X_F.Obj)).F_Continued)
     { F_o.Add/*add*/(F_spaces+((C_For)(X_F.Obj)).F_Continue_label+": ;");
     }
   if (!AL4_system.Is_none(((C_For)(X_F.Obj)).F_Range1))
     { if (((C_For)(X_F.Obj)).F_Downto)
        F_o.Add/*add*/(F_spaces+var_name+"--;");
     else  F_o.Add/*add*/(F_spaces+var_name+"++;");
     }
   else  {
     F_o.Add/*add*/(F_spaces+index_var+"++;");
     }
   }} finally 
  { F_list_temps_used= saved_temps_used_1;
  }
 F_o.Add/*add*/(F_spaces+"}");
 bool saved_temps_used_2=F_list_temps_used;
 try 
  { F_list_temps_used= false;
  // The end is moved back by the factor, undoing the earlier shift. The remainder loop then
  // continues from where grouping stopped up to the inclusive bound: 11 for 1 to 10, and 0 for
  // downto 10 to 1.
  if (!AL4_system.Is_none(((C_For)(X_F.Obj)).F_Range1))
    { if (((C_For)(X_F.Obj)).F_Downto)
     { F_o.Add/*add*/(F_spaces+"to"+suffix+" -= "+AL4_system.Str(((C_For)(X_F.Obj)).F_Unroll_factor)
         +";");
     F_o.Add/*add*/(F_spaces+"for (; "+var_name+" > to"+suffix+"; "+var_name+"--) {");
     }
    else  {
     F_o.Add/*add*/(F_spaces+"to"+suffix+" += "+AL4_system.Str(((C_For)(X_F.Obj)).F_Unroll_factor
         )+";");
     F_o.Add/*add*/(F_spaces+"for (; "+var_name+" < to"+suffix+"; "+var_name+"++) {");
     }
    }
  else  {
    // The remainder loop starts after the last group and finishes any elements the grouped loop
    // did not cover.
    F_o.Add/*add*/(F_spaces+"for (int "+index_var+" = last_idx"+suffix
       +"; "+index_var+" < count"+suffix+"; "+index_var+"++) {");
    if (new FixAInt(new int[] {5, 7}).Contains/*contains*/(((C_Type)(((C_Expr)(((C_For)(X_F.Obj)).F_Array.Obj)).M_Type_expr().Obj)).F_Kind))
      { F_o.Add/*add*/(F_spaces+M_sp/*sp*/(4)+"AL4_object.Object_assign_hard(ref "+var_name
        +", "+M_gen_expr/*gen_expr*/(((C_For)(X_F.Obj)).F_Array)+"["+index_var+"].Obj);");
    }
   else  {
     F_o.Add/*add*/(F_spaces+M_sp/*sp*/(4)+var_name+" = "+M_gen_expr/*gen_expr*/(((C_For)(X_F.Obj)).F_Array)
         +"["+index_var+"];");
     }
   }
 F_o.Add/*add*/(F_spaces+M_sp/*sp*/(4)+"if (--AL4_system.global_activity_counter < 0)")
     ;
 F_o.Add/*add*/(F_spaces+M_sp/*sp*/(8)+"AL4_system.check_long_operation();");
 ((C_For)(X_F.Obj).write).F_Continue_label= "Cont"+suffix;
 // The remainder body goes through the same marker search, clear_list_temps insertion and marker
 // removal as in M_generate_for.
 marker_pos= F_o.Count;
 F_o.Add/*add*/("//***");
 M_generate_block/*generate_block*/(((C_For)(X_F.Obj)).F_Block_);
 for (k= marker_pos;k<=(F_o.Count-1);k++) 
  { if (F_o[k].Equals/*equals*/("//***"))  {
    marker_pos= k;
   break;
    }
  }
 if (F_list_temps_used)
  { F_o.Insert/*insert*/(marker_pos , F_spaces+"ArrayAny.clear_list_temps(List_temps);");
  marker_pos=marker_pos+1;
  }
 if (F_o[marker_pos].Equals/*equals*/("//***"))
  { if (marker_pos>=0 & marker_pos<F_o.Count)F_o.Delete/*delete*/(marker_pos);}
 if (((C_For)(X_F.Obj)).F_Continued)
   { F_o.Add/*add*/(F_spaces+M_sp/*sp*/(4)+((C_For)(X_F.Obj)).F_Continue_label+": ;");
  }
 F_o.Add/*add*/(F_spaces+"}");
 if (((C_For)(X_F.Obj)).F_Breaked)
   { F_o.Add/*add*/(F_spaces+"Brk_"+AL4_system.Str(((C_For)(X_F.Obj)).F_Total_stmt)+": ;");
  }} finally 
 { F_list_temps_used= saved_temps_used_2;
 }}
 catch (OutOfMemoryException B_OOM_EXC) { AL4_system.Any_exception/*any_exception*/(B_OOM_EXC
   );
  if (AL4_system.Recursion_counter/*recursion_counter*/>1)throw;
  return;
  }
 }
 finally 
  { range_from.Ref_dec_hard/*ref_dec_hard*/();
  range_to.Ref_dec_hard/*ref_dec_hard*/();
  }
 }


}}
