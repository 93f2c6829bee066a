/*
 * Compiles a ".Name" call applied to a value expression into a FUN or SYSTEM_FUN expression node.
 * It reads the identifier and looks for a matching function in a fixed order: array functions, the
 * value's class or the structure's enclosing class, scalar functions, and the current class. If
 * those fail it tries an underscore localization shortcut, a further class search, and a
 * value-function search with the parser rewound. The value becomes the first item of a static call
 * or This of an instance call. Any remaining arguments are then parsed, wrapped and checked, and
 * overloads are resolved once arguments are known. The function being compiled records the call,
 * its parsed expressions and compatibility checks.
 */
using System;
using AL4;
using AL4_project;


namespace AL4_project
{
    public partial class C_Expr : AL4.AL4_object
    {

        //M_chain_fun_of_val(C_Expr X_V,C_Parser X_Parse)
        //
        public static Ref_obj M_chain_fun_of_val(Ref_obj X_V,Ref_obj X_Parse)
        {
            if (++CNT_M_chain_fun_of_val==0){}
            Ref_obj Result=NoneObj_C_Expr.hard_link;int Ps=0;string Id="";Ref_obj Old=C_Fun.NoneObj_C_Fun.hard_link;Ref_obj Fun=C_Fun.NoneObj_C_Fun.hard_link;int Md=0;bool Has_fun=false;
            Ref_obj Ex=NoneObj_C_Expr.hard_link;bool Mod=false;int Pos=0;int Mp=0;int Mk=0;Ref_obj Arg=NoneObj_C_Expr.hard_link;bool Conv=false;Ref_obj Ae=NoneObj_C_Expr.hard_link;int Kind=0;Ref_obj Par=NoneObj_C_Expr.hard_link;
            try
            {
            ((C_Parser)X_Parse.Obj).M_Wait(".");
            
            // Ps is the position of the identifier, used as the node position and as the rewind
            // point for the value-function search.
            Ps=((C_Parser)X_Parse.Obj).F_Pos;
            Id=((C_Parser)X_Parse.Obj).M_Ident();
            // Old is the function currently being compiled; its parser's case setting, left-side
            // flag and expression list are used throughout.
            Old=((C_Compiler)( M_comp(X_Parse).Obj)).F_Current_fun.Obj.Assign_hard(Old);
            if(((C_Expr)X_V.Obj).M_Is_array())
            {
              Fun=M_array_function(X_V,X_Parse,Id).Obj.Assign_hard(Fun);
              // Deleting from or removing from an array marks the enclosing function as one that
              // deletes objects.
              if(Fun==((C_Compiler)( M_comp(X_Parse).Obj)).F_SYSFUN_Delete || Fun==((C_Compiler)( M_comp(X_Parse).Obj)).F_SYSFUN_Remove)
                ((C_Fun)(((C_Compiler)( M_comp(X_Parse).Obj.write)).F_Current_fun.Obj.write)).F_Is_deleting_obj=true;
            }
            else if(((C_Type)(((C_Expr)X_V.Obj).M_Type_expr().Obj)).F_Kind==C_Type.E_kind_type.CLASS)
            {
              // Md is a search mode; bit 4 is added when the current function's parser is case
              // sensitive, and every search below follows the same pattern.
              Md=2;
              if(!((C_Parser)((C_Fun)Old.Obj).F_Parse.Obj).F_Case_insensitive)
                Md|=4;
              Fun=((C_Type)(((C_Expr)X_V.Obj).M_Type_expr().Obj)).M_Search_fun(Id,Md,true).Obj.Assign_hard(Fun);
            }
            else if(((C_Type)(((C_Expr)X_V.Obj).M_Type_expr().Obj)).F_Kind==C_Type.E_kind_type.STRUCTURE)
            {
              Md=1;
              if(!((C_Parser)((C_Fun)Old.Obj).F_Parse.Obj).F_Case_insensitive)
                Md|=4;
              Fun=((C_Type)(((C_Type)(((C_Expr)X_V.Obj).M_Type_expr().Obj)).F_In_class_.Obj)).M_Search_fun(Id,Md,true).Obj.Assign_hard(Fun);
              // A hit in the enclosing class is kept only if its first parameter has exactly this
              // structure type; otherwise it is dropped so the later searches still run.
              if(!(((C_Var)(((C_Fun)Fun.Obj).F_Param[0].Obj)).F_Type_==((C_Expr)X_V.Obj).M_Type_expr()))
                Fun=C_Fun.NoneObj_C_Fun.hard_link.Obj.Assign_hard(Fun);
              // Has_fun marks a user function that takes the value as its first parameter, which
              // later triggers a compatibility check.
              Has_fun=!(AL4_system.Is_none(Fun));
            }
            if(AL4_system.Is_none(Fun))
            {
              Fun=M_scalar_function(X_V,X_Parse,Id).Obj.Assign_hard(Fun);
            }
            if(AL4_system.Is_none(Fun))
            {
              Md=9;
              if(!((C_Parser)((C_Fun)Old.Obj).F_Parse.Obj).F_Case_insensitive)
                Md|=4;
              Fun=((C_Type)(((C_Compiler)( M_comp(X_Parse).Obj)).F_Current_class.Obj)).M_Search_fun(Id,Md,true).Obj.Assign_hard(Fun);
              Has_fun=!(AL4_system.Is_none(Fun));
            }
            if(AL4_system.Is_none(Fun))
            {
              // An identifier such as "_Caption" localizes the value with the rest of the name,
              // "Caption", and the value itself is returned as the result.
              if(AL4_system.Single_symbol(Id,0).Equals("_"))
              {
                M_make_localizable(X_V,AL4_system.Substring(Id,1,Id.Length-1),X_Parse);
                Result=X_V.Obj.Assign_hard(Result);
                return Result;
              }
              if(((C_Type)(((C_Expr)X_V.Obj).M_Type_expr().Obj)).F_Kind==C_Type.E_kind_type.CLASS)
              {
                Md=8;
                if(!((C_Parser)((C_Fun)Old.Obj).F_Parse.Obj).F_Case_insensitive)
                  Md|=4;
                Fun=((C_Type)(((C_Expr)X_V.Obj).M_Type_expr().Obj)).M_Search_fun(Id,Md,true).Obj.Assign_hard(Fun);
                Has_fun=!(AL4_system.Is_none(Fun));
              }
              if(AL4_system.Is_none(Fun))
              {
                // The value-function search parses from Ps, so the parser is moved back to the
                // identifier and restored in finally, even on an exception.
                int Saved_pos=((C_Parser)X_Parse.Obj).F_Pos;
                try
                
                {
                  ((C_Parser)X_Parse.Obj.write).F_Pos=Ps;
                  Fun=((C_Type)(((C_Compiler)( M_comp(X_Parse).Obj)).F_Current_class.Obj)).M_Find_fun_of_val(Id).Obj.Assign_hard(Fun);
                }
                finally 
                {
                  ((C_Parser)X_Parse.Obj.write).F_Pos=Saved_pos;
                }
                Has_fun=!(AL4_system.Is_none(Fun));
              }
              if(AL4_system.Is_none(Fun))
              {
                ((C_Parser)X_Parse.Obj).M_Err("Undefined function: "+Id);
                // Result is still the none expression here, so the caller receives a none node
                // after the error.
                return Result;
              }
            }
            ((C_Expr)X_V.Obj.write).F_Is_param=true;
            // Assign_hard adds a reference to the new node and Ref_dec_hard drops the extra one,
            // leaving Result as its single holder.
            Result=New().Obj.Assign_hard(Result);Result.Ref_dec_hard();
            
            ((C_Expr)Result.Obj.write).F_Operation=C_Expr.E_operation.FUN;
            ((C_Expr)Result.Obj.write).F_Fun_=Fun.Obj.Assign_weak(((C_Expr)Result.Obj.write).F_Fun_);
            ((C_Expr)Result.Obj.write).F_At_line=((C_Parser)X_Parse.Obj).F_Line;
            ((C_Expr)Result.Obj.write).F_At_pos=Ps;
            // A static function receives the value as its first item, matching parameter 0, while
            // an instance function receives it as This.
            if(((C_Fun)Fun.Obj).F_Modifiers[C_Fun.E_fun_mod.STATIC])
            {
              ((C_Expr)Result.Obj.write).F_Items_.Add_obj_weak(X_V);
              // Passing a fixed array to a dynamic-array parameter is an error. Passing a dynamic
              // array to a fixed-array parameter of a non-system function only warns.
              if(!((C_Var)(((C_Fun)Fun.Obj).F_Param[0].Obj)).F_Is_fixed)
              {
                if(((C_Expr)X_V.Obj).M_Is_fixed())
                  ((C_Parser)X_Parse.Obj).M_Err("Applying method intended for a dynamic array to the fixed array");
              }
              else if(((C_Var)(((C_Fun)Fun.Obj).F_Param[0].Obj)).F_Is_fixed && !(((C_Fun)Fun.Obj).F_Is_system))
              {
                if(!((C_Expr)X_V.Obj).M_Is_fixed())
                  ((C_Parser)X_Parse.Obj).M_Warn("Applying method intended for a fixed array to the dynamic array (it is necessary to specify a range X TO Y to pass a fixed array)");
              }
            }
            else
            {
              ((C_Expr)Result.Obj.write).F_This_=X_V.Obj.Assign_weak(((C_Expr)Result.Obj.write).F_This_);
            }
            // With one parameter the only argument is the value, so overloads can be resolved now;
            // overloads with several parameters are resolved after the argument list.
            if(((C_Fun)(Fun.Obj)).F_Overloaded_.Count>0 && ((C_Fun)Fun.Obj).F_Param.Count==1)
            
              Fun=M_find_matching_overloaded(Result,X_Parse).Obj.Assign_hard(Fun);
            if(!(AL4_system.Is_none(Fun)) && Has_fun)
            {
              // The VAR node for parameter 0 lets the check treat passing the value like an
              // assignment to that parameter. The check is skipped for overloaded functions and in
              // dummy compiles.
              Ex=New().Obj.Assign_hard(Ex);Ex.Ref_dec_hard();
              ((C_Expr)Ex.Obj.write).F_Operation=C_Expr.E_operation.VAR;
              ((C_Expr)Ex.Obj.write).F_Var_arg=((C_Fun)Fun.Obj).F_Param[0].Obj.Assign_hard(((C_Expr)Ex.Obj.write).F_Var_arg);
              ((C_Expr)Ex.Obj.write).F_At_line=((C_Parser)X_Parse.Obj).F_Line;
              ((C_Expr)Ex.Obj.write).F_At_pos=Ps;
              // Mod set to true means the call counts as applicable.
              Mod=true;
              if(!((C_Fun)(Old.Obj)).F_Dummy_compile && ((C_Fun)Fun.Obj).F_Overloaded_.Count==0)
              
                ((C_Fun)(Old.Obj)).M_Assign_check_compat(Ex,X_V);
            }
            // Clone and Dismiss results take the value's own type.
            if(Fun==((C_Compiler)( M_comp(X_Parse).Obj)).F_SYSFUN_Clone || Fun==((C_Compiler)( M_comp(X_Parse).Obj)).F_SYSFUN_Dismiss)
            {
              ((C_Expr)Result.Obj.write).F_Type_obj_=((C_Expr)X_V.Obj).M_Type_expr().Obj.Assign_weak(((C_Expr)Result.Obj.write).F_Type_obj_);
            }
            if(((C_Fun)Fun.Obj).F_Is_system)
            {
              // A system function decides applicability itself and may fold the call into a
              // constant, which is returned at once.
              Mod=((C_Expr)X_V.Obj).M_system_function_param(Fun,X_Parse,Result);
              if(((C_Expr)Result.Obj).F_Operation==C_Expr.E_operation.CONST)
                return Result;
            }
            else if(!((C_Fun)Fun.Obj).F_Modifiers[C_Fun.E_fun_mod.STATIC])
            
              Mod=true;
            // A static non-system function not found through Has_fun leaves Mod false and is
            // reported here.
            if(!(Mod))
              ((C_Parser)X_Parse.Obj).M_Err(Id+" is not applicable");
            ((C_Fun)(Old.Obj.write)).F_Last_fun_=Fun.Obj.Assign_weak(((C_Fun)Old.Obj.write).F_Last_fun_);
            ((C_Fun)Fun.Obj.write).F_Count_ref=((C_Fun)Fun.Obj).F_Count_ref+1;
            // System functions are marked SYSTEM_FUN and returned without the generic argument
            // parsing below.
            if(((C_Fun)Fun.Obj).F_Is_system)
            {
              ((C_Expr)Result.Obj.write).F_Operation=C_Expr.E_operation.SYSTEM_FUN;
              return Result;
            }
            // Explicit arguments exist when a static function has more than one parameter, since
            // parameter 0 is the value, or an instance function has any.
            if(((C_Fun)(Fun.Obj)).F_Modifiers[C_Fun.E_fun_mod.STATIC] && ((C_Fun)Fun.Obj).F_Param.Count>1 || !(((C_Fun)Fun.Obj).F_Modifiers[C_Fun.E_fun_mod.STATIC]) && ((C_Fun)Fun.Obj).F_Param.Count>0)
            {
            
            ((C_Parser)X_Parse.Obj).M_Wait("(");
            
            // The left-side flag is cleared while arguments are parsed and restored in finally
            // afterwards.
            bool Left_side=((C_Fun)(Old.Obj)).F_Left_side;
            try
            
            {
              ((C_Fun)(Old.Obj.write)).F_Left_side=false;
              if(((C_Fun)Fun.Obj).F_Modifiers[C_Fun.E_fun_mod.STATIC])
                Mp=1;
              else
                Mp=0;
              
              // For a static function, index 0 is already filled by the value. With three
              // parameters, arguments are read for indexes 1 and 2, with one comma between them.
              int First=Mp;
              int Last=((C_Fun)Fun.Obj).F_Param.Count-1;
              for(Pos=First;Pos<=Last;Pos++)
              {
                
                // Mk keeps the argument's start so a type error can point there.
                Mk=((C_Parser)X_Parse.Obj).F_Pos;
                Arg=M_Recognize(X_Parse).Obj.Assign_hard(Arg);
                ((C_Fun)Old.Obj).F_All_expr.Add_obj_hard(Arg);
                // A non-array INT argument for a REAL parameter is wrapped in an INT2REAL node
                // typed REAL, and both nodes go into Old's expression list.
                Conv=!(((C_Expr)Arg.Obj).M_Is_array());
                Conv=Conv && ((C_Type)(((C_Expr)Arg.Obj).M_Type_expr().Obj)).F_Kind==C_Type.E_kind_type.INT;
                Conv=Conv && ((C_Type)(((C_Var)(((C_Fun)Fun.Obj).F_Param[Pos].Obj)).F_Type_.Obj)).F_Kind==C_Type.E_kind_type.REAL;
                if(Conv)
                {
                
                Ae=Arg.Obj.Assign_hard(Ae);
                Arg=New().Obj.Assign_hard(Arg);Arg.Ref_dec_hard();
                ((C_Expr)Arg.Obj.write).F_Operation=C_Expr.E_operation.INT2REAL;
                ((C_Expr)Arg.Obj.write).F_Arg1_=Ae.Obj.Assign_weak(((C_Expr)Arg.Obj.write).F_Arg1_);
                ((C_Expr)Arg.Obj.write).F_Is_param=true;
                ((C_Expr)Arg.Obj.write).F_Type_obj_=((C_Compiler)( M_comp(X_Parse).Obj)).F_TYPE_REAL.Obj.Assign_weak(((C_Expr)Arg.Obj.write).F_Type_obj_);
                ((C_Fun)Old.Obj).F_All_expr.Add_obj_hard(Arg);
                }
                ((C_Expr)Result.Obj.write).F_Items_.Add_obj_weak(Arg);
                // Kind is read from the argument after any wrapping.
                Kind=((C_Type)(((C_Expr)Arg.Obj).M_Type_expr().Obj)).F_Kind;
                bool Compatible=true;
                // Kinds are compared only when the parameter has a type that differs from the
                // argument's. They match when the parameter kind is 5, when it is 2 and the
                // argument kind is 1 or 6, or when it is 1 and the argument kind is 6.
                if(!(AL4_system.Is_none(((C_Var)(((C_Fun)Fun.Obj).F_Param[Pos].Obj)).F_Type_)) && ((C_Var)(((C_Fun)Fun.Obj).F_Param[Pos].Obj)).F_Type_!=((C_Expr)Arg.Obj).M_Type_expr())
                {
                  int Par_kind=((C_Type)(((C_Var)(((C_Fun)Fun.Obj).F_Param[Pos].Obj)).F_Type_.Obj)).F_Kind;
                  if(Par_kind==5)
                    Compatible=true;
                  else if(Par_kind==2 && new FixAInt(new int[]{1,6}).Contains(Kind))
                    Compatible=true;
                  else
                    Compatible=Par_kind==1 && Kind==6;
                }
                if(!Compatible)
                {
                  // The parser is moved to Mk so M_Next20 shows the offending argument text, then
                  // the current position is restored.
                  int Cur_pos=((C_Parser)X_Parse.Obj).F_Pos;
                  try
                  {
                    ((C_Parser)X_Parse.Obj.write).F_Pos=Mk;
                    ((C_Parser)X_Parse.Obj).M_Err("Incompatible parameter type: "+((C_Parser)X_Parse.Obj).M_Next20());
                  }
                  finally
                  {
                    ((C_Parser)X_Parse.Obj.write).F_Pos=Cur_pos;
                  }
                }
                // Par is a VAR node for the parameter, checked like an assignment from the
                // argument unless the function is overloaded.
                Par=New().Obj.Assign_hard(Par);Par.Ref_dec_hard();
                ((C_Expr)Par.Obj.write).F_Operation=C_Expr.E_operation.VAR;
                ((C_Expr)Par.Obj.write).F_Var_arg=((C_Fun)Fun.Obj).F_Param[Pos].Obj.Assign_hard(((C_Expr)Par.Obj.write).F_Var_arg);
                if(((C_Fun)Fun.Obj).F_Overloaded_.Count==0)
                
                  ((C_Fun)(Old.Obj)).M_Assign_check_compat(Par,Arg);
                // A comma is required between arguments but not after the last one.
                if(Pos<((C_Fun)Fun.Obj).F_Param.Count-1)
                  ((C_Parser)X_Parse.Obj).M_Wait(",");
              }
            }
            finally 
            {((C_Fun)(Old.Obj.write)).F_Left_side=Left_side;}
            
            ((C_Parser)X_Parse.Obj).M_Wait(")");
            // Multi-parameter overloads are resolved here from the items collected in Result.
            if(((C_Fun)Fun.Obj).F_Overloaded_.Count>0 && ((C_Fun)Fun.Obj).F_Param.Count>1)
            
              Fun=M_find_matching_overloaded(Result,X_Parse).Obj.Assign_hard(Fun);
            }
            else
            {
            ((C_Parser)X_Parse.Obj).M_Skip_sp();
            // With no explicit parameters, a following "(" is rejected when the function's result
            // kind is STR.
            if(((C_Parser)X_Parse.Obj).M_Next_char().Equals("("))
            {
              if(((C_Type)(((C_Var)(((C_Fun)Fun.Obj).F_Result.Obj)).F_Type_.Obj)).F_Kind==C_Type.E_kind_type.STR)
                ((C_Parser)X_Parse.Obj).M_Err("Symbol '(' should not follow the function call if the function returns STR result and has no explicit parameters");
            }
            }
            return Result;
            }
            catch(System.OutOfMemoryException Except3)
            
            {
                // The exception is reported, then rethrown when the recursion counter is above 1;
                // otherwise the none expression is returned.
                AL4_system.Any_exception(Except3);
                if(AL4_system.Recursion_counter>1)throw;
                return NoneObj_C_Expr.hard_link;}
            finally 
            {Old.Ref_dec_hard();Fun.Ref_dec_hard();Ex.Ref_dec_hard();Arg.Ref_dec_hard();Ae.Ref_dec_hard();Par.Ref_dec_hard();}
        }
    }
}
