/*
 * Parses one function or method header for the current type from the shared parser F_Parse and
 * registers the new C_Fun in F_Method. M_precompile_fun reads, in order: the names (or the single
 * "." of the .[] method), a bracketed parameter list, an optional "==>" result type, comma-led
 * modifiers and the closing ":". It then checks keyword and modifier rules and skips the body
 * through M_skip_to_end_of_fun. When a parameter type lists alternatives separated by commas, the
 * function is cloned once per alternative, and the clones are linked back through F_Overloaded_.
 * The parser position advances as a side effect, and F_Last_fun is left on the new function.
 */
namespace AL4_project {
  using AL4;
  using System;
  public partial class C_Type : AL4_object {
    
    // C_Type.M_precompile_fun
    public virtual void M_precompile_fun(string X_Keyword) {
      // Counts calls to this method.
      CNT_M_precompile_fun = CNT_M_precompile_fun + 1;
      Ref_obj VV_fun;
      Ref_obj VV_first_fun;
      bool VV_method;
      string VV_name;
      bool VV_parameters;
      DynAStr VV_unique_p;
      int VV_i;
      Ref_obj VV_param;
      bool VV_overload;
      int VV_j; int VV_n; int VV_p; int VV_q; int VV_r; int VV_s; int VV_u; int VV_v; 
      Ref_obj VV_par;
      DynAStr VV_types;
      int VV_variants;
      Ref_obj VV_over_fun;
      Ref_obj VV_result;
      
      // Every reference local starts as a None object so that the finally block can call
      // Ref_dec_hard on all of them, even when the try exits early.
      VV_fun=C_Fun.NoneObj_C_Fun.hard_link; VV_first_fun=C_Fun.NoneObj_C_Fun.hard_link; VV_method=false; VV_name="";
      VV_parameters=false; VV_unique_p=new DynAStr();
      VV_j=0; VV_n=0;
      VV_i=0;
      VV_p=0; VV_q=0; VV_r=0;
      VV_param=C_Var.NoneObj_C_Var.hard_link; VV_overload=false;
      VV_s=0; VV_u=0; VV_v=0;
      VV_par=C_Var.NoneObj_C_Var.hard_link; VV_types=new DynAStr(); VV_variants=0;
      VV_over_fun=C_Fun.NoneObj_C_Fun.hard_link; VV_result=C_Var.NoneObj_C_Var.hard_link;
      try{
        // The function is owned by this type and shares its parser; its start and header lines
        // both begin at the parser's current line.
        VV_fun=C_Fun.New().Obj.Assign_hard(VV_fun);
        VV_fun.Obj.Owned_by(this.hard_link);
        ((C_Fun)VV_fun.Obj.write).F_Parse=F_Parse.Obj.Assign_hard(((C_Fun)VV_fun.Obj.write).F_Parse);
        ((C_Fun)VV_fun.Obj.write).F_Line_start=((C_Parser)(F_Parse.Obj)).F_Line;
        ((C_Fun)VV_fun.Obj.write).F_A_Name_0="";
        ((C_Fun)VV_fun.Obj.write).F_Header_line=((C_Parser)(F_Parse.Obj)).F_Line;
        ((C_Fun)VV_fun.Obj).M__Construct();
        // Only FUN and FUNCTION imply STATIC here; other keywords such as METHOD, TEST or OVERRIDE
        // leave it to the modifiers parsed later.
        if(new FixAStr(new string[] {"FUN", "FUNCTION"}).Contains(X_Keyword))
          ((C_Fun)VV_fun.Obj.write).F_Modifiers[C_Fun.E_fun_mod.STATIC]=true;
        // A leading "." declares the .[] method, which takes the single name "." instead of
        // scanned names and must be non-static.
        if(((C_Parser)(F_Parse.Obj)).M_Symbol(".")) {
          if(((C_Fun)VV_fun.Obj).F_Modifiers[C_Fun.E_fun_mod.STATIC])
            ((C_Parser)(F_Parse.Obj)).M_Err("Only METHOD can be used as the .[] method");
          ((C_Fun)VV_fun.Obj.write).F_Names.Add(".");
          // Scans the methods already registered; the first one named "." causes an error that
          // cites its 1-based start line.
          VV_j=F_Method.Count;VV_n=0;
          for(;VV_n<VV_j;VV_n++) {
            VV_first_fun=F_Method[VV_n].Obj.Assign_hard(VV_first_fun);
            if(((C_Fun)VV_first_fun.Obj).F_Names[0].Equals(".")) {
              ((C_Parser)(F_Parse.Obj)).M_Err("Method .[] must be exclusive but another one was already declared at line: " + AL4_system.Str(((C_Fun)VV_first_fun.Obj).F_Line_start+1));
              break;
            }
          }
          // VV_method selects "[...]" instead of "(...)" for parameters and makes a result type
          // mandatory below.
          VV_method=true;
        }else{
          ((C_Parser)(F_Parse.Obj)).M_Scan_names(((C_Fun)VV_fun.Obj).F_Names,"");
          // Checks the scanned names for uniqueness against F_all_field_fun.
          M_check_names_uniq(((C_Fun)VV_fun.Obj).F_Names,F_all_field_fun,true);
          VV_p=((C_Fun)VV_fun.Obj).F_Names.Count;VV_q=0;
          for(;VV_q<VV_p;VV_q++) {
            VV_name=((C_Fun)VV_fun.Obj).F_Names[VV_q];
            // Takes the last character of each name; for example, "get_" produces the warning but
            // "get" does not.
            if(AL4_system.Single_symbol(VV_name,VV_name.Length-1).Equals("_"))
              M_warn("Function name should not be ended with '_'");
          }
          ((C_Parser)(F_Parse.Obj)).M_Check_names(((C_Fun)VV_fun.Obj).F_Names);
          ((C_Parser)(F_Parse.Obj)).M_Check_reserved(((C_Fun)VV_fun.Obj).F_Names);
        }
        ((C_Fun)VV_fun.Obj.write).F_A_Name_0=((C_Fun)VV_fun.Obj).F_Names[0];
        // The function is registered before its parameters are parsed, so later steps and errors
        // work on a listed entry.
        F_Method.Add_obj_hard(VV_fun);
        // The parameter list is opened by "[" for the .[] method and by "(" otherwise; if neither
        // follows, the function has no parameter list.
        VV_parameters=VV_method && ((C_Parser)(F_Parse.Obj)).M_Symbol("[");
        VV_parameters=VV_parameters || !VV_method && ((C_Parser)(F_Parse.Obj)).M_Symbol("(");
        if(VV_parameters) {
          // An end of line right after the opening bracket is passed over with M_Fin, so the list
          // can start on the next line.
          if(((C_Parser)(F_Parse.Obj)).M_End_of_line())
            ((C_Parser)(F_Parse.Obj)).M_Fin();
          VV_unique_p.Clear();
          // The upper bound is the larger of M_Last() and the source line count, and it serves
          // only as an iteration cap; the loop normally ends by the break when no "," follows a
          // parameter.
          VV_j=((C_Parser)(F_Parse.Obj)).M_Last();
          if(VV_j<((C_Parser)(F_Parse.Obj)).F_Source.Count) VV_j=((C_Parser)(F_Parse.Obj)).F_Source.Count;
          VV_p=((C_Parser)(F_Parse.Obj)).F_Pos;
          VV_q=VV_j;
          VV_i=VV_p;
          for(;!(VV_i>VV_q);VV_i++) {
            if(((C_Parser)(F_Parse.Obj)).M_End_of_line())
              ((C_Parser)(F_Parse.Obj)).M_Fin();
            // Each parameter records its owning function, line and scanned type, and is added to
            // the function's F_Param list.
            VV_param=C_Var.New().Obj.Assign_hard(VV_param);
            VV_param.Ref_dec_hard();
            ((C_Var)VV_param.Obj.write).F_In_fun_=VV_fun.Obj.Assign_weak(((C_Var)VV_param.Obj.write).F_In_fun_);
            ((C_Var)VV_param.Obj.write).F_Line=((C_Parser)(F_Parse.Obj)).F_Line;
            ((C_Var)VV_param.Obj.write).F_Type_n=((C_Parser)(F_Parse.Obj)).M_Scan_type();
            ((C_Var)VV_param.Obj.write).F_Is_param=true;
            ((C_Var)VV_param.Obj).M__Construct();
            ((C_Fun)VV_fun.Obj).F_Param.Add_obj_hard(VV_param);
            // A comma inside a type string marks overloading by parameter type. Once set, the flag
            // stays on for all later parameters and for the cloning step at the end.
            if(((C_Var)VV_param.Obj).F_Type_n.Contains(","))
              VV_overload=true;
            // Overloading is rejected for the .[] method and for the TEST and OVERRIDE keywords.
            if(VV_overload && VV_method) {
              ((C_Parser)(F_Parse.Obj)).M_Err(".[...] functions can not be overloading by types of parameters: "+((C_Var)VV_param.Obj).F_Type_n);
            }else if(VV_overload && X_Keyword.Equals("TEST")) {
              ((C_Parser)(F_Parse.Obj)).M_Err("TEST can not be overloading by types of parameters");
            }else if(VV_overload && X_Keyword.Equals("OVERRIDE")) {
              ((C_Parser)(F_Parse.Obj)).M_Err("It is not allowed to override overloaded method or overload a method while overriding it");
            }
            ((C_Parser)(F_Parse.Obj)).M_Scan_names(((C_Var)VV_param.Obj).F_Names,"");
            ((C_Parser)(F_Parse.Obj)).M_Check_names(((C_Var)VV_param.Obj).F_Names);
            ((C_Parser)(F_Parse.Obj)).M_Check_reserved(((C_Var)VV_param.Obj).F_Names);
            // VV_unique_p collects the parameter names of this function, so a name that repeats
            // across parameters is reported.
            M_check_names_uniq(((C_Var)VV_param.Obj).F_Names,VV_unique_p,true);
            // Array-related handling of the parameter is delegated to M_handle_array_param.
            M_handle_array_param(VV_param,F_Parse);
            if(!((C_Parser)(F_Parse.Obj)).M_Symbol(",")) break;
          }
          // The closing bracket must match the opening one.
          if(VV_method)
            ((C_Parser)(F_Parse.Obj)).M_Wait("]");
          else 
            ((C_Parser)(F_Parse.Obj)).M_Wait(")");
        }
        // When the header line ends here, the next non-blank source line is inspected. If it
        // starts with "==>", the parser moves on with M_Fin and F_Line_start is updated, so a
        // result type may sit on its own line.
        if(((C_Parser)(F_Parse.Obj)).M_End_of_line()) {
          VV_p=((C_Parser)(F_Parse.Obj)).F_Line+1;
          VV_q=((C_Parser)(F_Parse.Obj)).F_Source.Count-1;
          VV_j=VV_p;
          for(;!(VV_j>VV_q);VV_j++) {
            // Blank lines are skipped; the first non-blank line ends the search whether or not it
            // starts with "==>".
            if(C_String_functions.M_Trim(((C_Parser)(F_Parse.Obj)).F_Source[VV_j]).Equals("")) continue;
            if(C_String_functions.M_Starting(C_String_functions.M_TrimL(((C_Parser)(F_Parse.Obj)).F_Source[VV_j]),"==>")) {
              ((C_Parser)(F_Parse.Obj)).M_Fin();
              ((C_Fun)VV_fun.Obj.write).F_Line_start=((C_Parser)(F_Parse.Obj)).F_Line;
            }
            break;
          }
        }
        // The result becomes a parameter-like variable named "RESULT", owned by the function, with
        // the type scanned after "==>".
        if(((C_Parser)(F_Parse.Obj)).M_Symbol("==>")) {
          ((C_Fun)VV_fun.Obj.write).F_Result=C_Var.New().Obj.Assign_hard(((C_Fun)VV_fun.Obj.write).F_Result);
          ((C_Fun)VV_fun.Obj).F_Result.Obj.Owned_by(VV_fun);
          ((C_Var)((C_Fun)VV_fun.Obj.write).F_Result.Obj.write).F_In_fun_=VV_fun.Obj.Assign_weak(((C_Var)((C_Fun)VV_fun.Obj.write).F_Result.Obj.write).F_In_fun_);
          ((C_Var)((C_Fun)VV_fun.Obj.write).F_Result.Obj.write).F_Type_n=((C_Parser)(F_Parse.Obj)).M_Scan_type();
          ((C_Var)((C_Fun)VV_fun.Obj.write).F_Result.Obj.write).F_Names.Add("RESULT");
          ((C_Var)((C_Fun)VV_fun.Obj.write).F_Result.Obj.write).F_Is_param=true;
          ((C_Var)((C_Fun)VV_fun.Obj.write).F_Result.Obj.write).F_Line=((C_Parser)(F_Parse.Obj)).F_Line;
          ((C_Var)((C_Fun)VV_fun.Obj).F_Result.Obj).M__Construct();
          ((C_Var)((C_Fun)VV_fun.Obj).F_Result.Obj).M_Set_final_name("RESULT");
          // An optional "RESULT | identifier" part follows the type; it is consumed here with
          // M_Wait and M_Ident.
          if(((C_Parser)(F_Parse.Obj)).M_Symbol("RESULT")) {
            if(((C_Parser)(F_Parse.Obj)).M_End_of_line())
              ((C_Parser)(F_Parse.Obj)).M_Fin();
            ((C_Parser)(F_Parse.Obj)).M_Wait("|");
            ((C_Parser)(F_Parse.Obj)).M_Ident();
          }
        }else{
          // The .[] method must declare a result type.
          if(VV_method)
            ((C_Parser)(F_Parse.Obj)).M_Err("Method .[] should have a result type");
        }
        VV_p=((C_Parser)(F_Parse.Obj)).F_Pos;
        // Bound of M_Last()+1000 only caps the loop; each "," is followed by one modifier, and the
        // loop stops at the first non-comma.
        VV_q=((C_Parser)(F_Parse.Obj)).M_Last()+1000;
        VV_i=VV_p;
        for(;!(VV_i>VV_q);VV_i++) {
          if(((C_Parser)(F_Parse.Obj)).M_Symbol(",")) {
            if(((C_Parser)(F_Parse.Obj)).M_End_of_line())
              ((C_Parser)(F_Parse.Obj)).M_Fin();
            ((C_Fun)VV_fun.Obj).M_Handle_modifier();
          }else
            break;
        }
        // A non-static HANDLER is also marked REPLACE.
        if(!((C_Fun)VV_fun.Obj).F_Modifiers[C_Fun.E_fun_mod.STATIC] && ((C_Fun)VV_fun.Obj).F_Modifiers[C_Fun.E_fun_mod.HANDLER])
          ((C_Fun)VV_fun.Obj.write).F_Modifiers[C_Fun.E_fun_mod.REPLACE]=true;
        if(((C_Fun)VV_fun.Obj).F_Modifiers[C_Fun.E_fun_mod.NATIVE] && !((C_Fun)VV_fun.Obj).F_Modifiers[C_Fun.E_fun_mod.STATIC])
          ((C_Parser)(F_Parse.Obj)).M_Err("Only static functions allowed to be NATIVE");
          
        // The header must end with ":"; F_Pos_start records the position right after it, and the
        // overload clones reuse that value.
        if(((C_Parser)(F_Parse.Obj)).M_End_of_line())
          ((C_Parser)(F_Parse.Obj)).M_Fin();
        ((C_Parser)(F_Parse.Obj)).M_Wait(":");
        ((C_Fun)VV_fun.Obj.write).F_Pos_start=((C_Parser)(F_Parse.Obj)).F_Pos;
        // For public functions, a parameter whose first name starts with a character equal to its
        // own lowercase gets a warning unless M_Any_case() holds. For example, "count" triggers it
        // and "Count" does not.
        VV_p=((C_Fun)VV_fun.Obj).F_Param.Count;
        VV_j=0;
        for(;VV_j<VV_p;VV_j++) {
          VV_par=((C_Fun)VV_fun.Obj).F_Param[VV_j].Obj.Assign_hard(VV_par);
          if(((C_Fun)VV_fun.Obj).M_Is_public() 
           && C_String_functions.M_Lower(AL4_system.Single_symbol(((C_Var)VV_par.Obj).F_Names[0],0)).Equals(AL4_system.Single_symbol(((C_Var)VV_par.Obj).F_Names[0],0))
           && !this.M_Any_case())  M_warn( "It is recommended to use names starting from an upper-case letter for function parameters in case of public functions and methods");
        }
        // The METHOD keyword must not be combined with STATIC, while any other keyword must end up
        // STATIC.
        if(X_Keyword.Equals("METHOD")) {
          if(((C_Fun)VV_fun.Obj).F_Modifiers[C_Fun.E_fun_mod.STATIC])
            ((C_Parser)(F_Parse.Obj)).M_Err("METHOD can not be STATIC");
        }else{
          if(!((C_Fun)VV_fun.Obj).F_Modifiers[C_Fun.E_fun_mod.STATIC])
            ((C_Parser)(F_Parse.Obj)).M_Err("Method should be started with the keyword METHOD");
        }
        // A non-static function whose first name is found in the base type through
        // M_Search_fun(name, 4, false) causes an error.
        if(!AL4_system.Is_none(F_Base_) && !((C_Fun)VV_fun.Obj).F_Modifiers[C_Fun.E_fun_mod.STATIC] && !AL4_system.Is_none(((C_Type)F_Base_.Obj).M_Search_fun(((C_Fun)VV_fun.Obj).F_Names[0],4,false))) {
          // The parser's line is switched to the function's start line so the error points at the
          // header, and it is restored in the finally block.
          VV_p=((C_Parser)(F_Parse.Obj)).F_Line;
          try {((C_Parser)(F_Parse.Obj.write)).F_Line=((C_Fun)VV_fun.Obj).F_Line_start;
            ((C_Parser)(F_Parse.Obj)).M_Err("Method "+((C_Fun)VV_fun.Obj).F_Names[0]+" is overriding an ancestor but OVERRIDE FUNCTION is not specified in the method handle");
          }finally{((C_Parser)(F_Parse.Obj.write)).F_Line=VV_p;}
        }
        ((C_Fun)VV_fun.Obj.write).F_Line_end=this.M_skip_to_end_of_fun(VV_fun);
        // Resets F_Last_var and points F_Last_fun at the new function.
        F_Last_var=C_Var.NoneObj_C_Var.hard_link.Obj.Assign_hard(F_Last_var);F_Last_fun=VV_fun.Obj.Assign_hard(F_Last_fun);
        // The first parameter whose type contains "," sets the number of variants; for example,
        // "INT,STR" gives 2.
        if(VV_overload) {
          VV_j=((C_Fun)VV_fun.Obj).F_Param.Count;
          VV_p=0;
          for(;VV_p<VV_j;VV_p++) {
            VV_par=((C_Fun)VV_fun.Obj).F_Param[VV_p].Obj.Assign_hard(VV_par);
            if(((C_Var)VV_par.Obj).F_Type_n.Contains(",")) {
              VV_types.Clear();
              C_String_functions.M_Split(VV_types,((C_Var)VV_par.Obj).F_Type_n,",");
              VV_variants=VV_types.Count;
              break;
            }
          }
          // No variants found: the error is reported at position 0 of the start line, and the
          // parser's line and position are restored by the nested finally blocks.
          if(VV_variants==0) {
            VV_j=((C_Parser)(F_Parse.Obj)).F_Line;
            try {((C_Parser)(F_Parse.Obj.write)).F_Line=((C_Fun)VV_fun.Obj).F_Line_start;
              VV_p=((C_Parser)(F_Parse.Obj)).F_Pos;
              try {((C_Parser)(F_Parse.Obj.write)).F_Pos=0;
                ((C_Parser)(F_Parse.Obj)).M_Err("Overloaded function error");
              }finally{((C_Parser)(F_Parse.Obj.write)).F_Pos=VV_p;}
            }finally{((C_Parser)(F_Parse.Obj.write)).F_Line=VV_j;}
          }
          VV_p=0; VV_q=VV_variants-1;
          VV_j=VV_p;
          // One clone is made per variant index VV_j. Each clone shares the original's lines,
          // start position, STATIC flag and names, and is marked F_Is_overload.
          for(;!(VV_j>VV_q);VV_j++) {
            VV_over_fun=C_Fun.New().Obj.Assign_hard(VV_over_fun);
            VV_over_fun.Obj.Owned_by(this.hard_link);
            ((C_Fun)VV_over_fun.Obj.write).F_Parse=F_Parse.Obj.Assign_hard(((C_Fun)VV_over_fun.Obj.write).F_Parse);
            ((C_Fun)VV_over_fun.Obj.write).F_Line_start=((C_Fun)VV_fun.Obj).F_Line_start;
            ((C_Fun)VV_over_fun.Obj.write).F_Pos_start=((C_Fun)VV_fun.Obj).F_Pos_start;
            ((C_Fun)VV_over_fun.Obj.write).F_A_Name_0="";
            ((C_Fun)VV_over_fun.Obj.write).F_Header_line=((C_Fun)VV_fun.Obj).F_Header_line;
            ((C_Fun)VV_over_fun.Obj.write).F_Line_end=((C_Fun)VV_fun.Obj).F_Line_end;
            ((C_Fun)VV_over_fun.Obj.write).F_Modifiers[C_Fun.E_fun_mod.STATIC]=((C_Fun)VV_fun.Obj).F_Modifiers[C_Fun.E_fun_mod.STATIC];
            ((C_Fun)VV_over_fun.Obj.write).F_Is_overload=true;
            ((C_Fun)VV_over_fun.Obj).M__Construct();
            VV_r=((C_Fun)VV_fun.Obj).F_Names.Count;
            VV_s=0;
            for(;VV_s<VV_r;VV_s++) {
              VV_name=((C_Fun)VV_fun.Obj).F_Names[VV_s];
              ((C_Fun)VV_over_fun.Obj.write).F_Names.Add(VV_name);
            }
            ((C_Fun)VV_fun.Obj.write).F_Overloaded_.Add_obj_weak(VV_over_fun);
            F_Method.Add_obj_hard(VV_over_fun);
            // Each parameter is copied with its names, type, array and fixed flags; only typed
            // lists with commas are narrowed to their VV_j-th entry.
            VV_u=((C_Fun)VV_fun.Obj).F_Param.Count;
            VV_p=0;
            for(;VV_p<VV_u;VV_p++) {
              VV_par=((C_Fun)VV_fun.Obj).F_Param[VV_p].Obj.Assign_hard(VV_par);
              VV_param=C_Var.New().Obj.Assign_hard(VV_param);
              VV_param.Ref_dec_hard();
              ((C_Var)VV_param.Obj.write).F_In_fun_=VV_fun.Obj.Assign_weak(((C_Var)VV_param.Obj.write).F_In_fun_);
              ((C_Var)VV_param.Obj.write).F_Line=((C_Var)VV_par.Obj).F_Line;
              ((C_Var)VV_param.Obj.write).F_Type_n=((C_Var)VV_par.Obj).F_Type_n;
              ((C_Var)VV_param.Obj.write).F_Type_=((C_Var)VV_par.Obj).F_Type_.Obj.Assign_weak(((C_Var)VV_param.Obj.write).F_Type_);
              ((C_Var)VV_param.Obj.write).F_Is_array=((C_Var)VV_par.Obj).F_Is_array;
              ((C_Var)VV_param.Obj.write).F_Is_fixed=((C_Var)VV_par.Obj).F_Is_fixed;
              ((C_Var)VV_param.Obj.write).F_Is_param=true;
              ((C_Var)VV_param.Obj).M__Construct();
              ((C_Fun)VV_over_fun.Obj).F_Param.Add_obj_hard(VV_param);
              VV_v=((C_Var)VV_par.Obj).F_Names.Count;
              VV_s=0;
              for(;VV_s<VV_v;VV_s++) {
                VV_name=((C_Var)VV_par.Obj).F_Names[VV_s];
                ((C_Var)VV_param.Obj.write).F_Names.Add(VV_name);
              }
              if(!((C_Var)VV_param.Obj).F_Type_n.Contains(","))
                continue;
              VV_types.Clear();
              C_String_functions.M_Split(VV_types,((C_Var)VV_param.Obj).F_Type_n,",");
              // Every comma list must have as many entries as the variant count. For example,
              // "INT,STR" paired with "A,B,C" is reported as parameter #2 with 3 types against 2
              // variants.
              if(VV_types.Count!=VV_variants)
                ((C_Parser)(F_Parse.Obj)).M_Err("Parameters have different amount of variable types: parameter #"+AL4_system.Str(VV_p+1)+" ("+AL4_system.Str(VV_types.Count)+") but variants are: "+AL4_system.Str(VV_variants));
              ((C_Var)VV_param.Obj.write).F_Type_n=VV_types[VV_j];
            }
            // A clone gets a copy of the result only when the original declared one.
            if(AL4_system.Is_none(((C_Fun)VV_fun.Obj).F_Result))
              continue;
            VV_result=C_Var.New().Obj.Assign_hard(VV_result);
            VV_result.Obj.Owned_by(VV_over_fun);
            ((C_Var)VV_result.Obj.write).F_In_fun_=VV_over_fun.Obj.Assign_weak(((C_Var)VV_result.Obj.write).F_In_fun_);
            ((C_Var)VV_result.Obj.write).F_Type_n=((C_Var)((C_Fun)VV_fun.Obj).F_Result.Obj).F_Type_n;
            ((C_Var)VV_result.Obj.write).F_Type_=((C_Var)((C_Fun)VV_fun.Obj).F_Result.Obj).F_Type_.Obj.Assign_weak(((C_Var)VV_result.Obj.write).F_Type_);
            ((C_Var)VV_result.Obj.write).F_Names.Add("RESULT");
            ((C_Var)VV_result.Obj.write).F_Is_param=true;
            ((C_Var)VV_result.Obj.write).F_Line=((C_Var)((C_Fun)VV_fun.Obj).F_Result.Obj).F_Line;
            ((C_Var)VV_result.Obj).M__Construct();
            ((C_Fun)VV_over_fun.Obj.write).F_Result=VV_result.Obj.Assign_hard(((C_Fun)VV_over_fun.Obj.write).F_Result);
            ((C_Var)(((C_Fun)VV_over_fun.Obj).F_Result).Obj).M_Set_final_name("RESULT");
            // A comma-listed result type is narrowed the same way. For example, with variants
            // INT,STR and result "BOOL,STR", clone 0 returns BOOL and clone 1 returns STR.
            if(!((C_Var)((C_Fun)VV_over_fun.Obj).F_Result.Obj).F_Type_n.Contains(","))
              continue;
            VV_types.Clear();
            C_String_functions.M_Split(VV_types,((C_Var)((C_Fun)VV_over_fun.Obj).F_Result.Obj).F_Type_n,",");
            if(VV_types.Count!=VV_variants)
              ((C_Parser)(F_Parse.Obj)).M_Err("Result has another amount of variable types");
            ((C_Var)((C_Fun)VV_over_fun.Obj.write).F_Result.Obj.write).F_Type_n=VV_types[VV_j];
          }
        }
      }catch(OutOfMemoryException VV_e_2){
        // Only OutOfMemoryException is caught. It is reported, then rethrown when
        // Recursion_counter is above 1, and otherwise the method returns.
        AL4.AL4_system.Any_exception(VV_e_2);
        if(AL4.AL4_system.Recursion_counter>1) throw; return;
      }finally{
        // Releases the hard references held by the locals.
        VV_fun.Ref_dec_hard(); VV_first_fun.Ref_dec_hard();
        // The DynAStr buffers are disposed here.
        VV_unique_p.Dispose();
        VV_param.Ref_dec_hard();
        VV_par.Ref_dec_hard();
        VV_types.Dispose();
        VV_over_fun.Ref_dec_hard(); VV_result.Ref_dec_hard();
      }
    }
  }
}
