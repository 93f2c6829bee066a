/*
 * Emits C# source text for the operand forms of an expression tree: built-in function calls,
 * variables, indexing and slicing, field access, constants, object casts and constant arrays. Most
 * methods read a C_Expr or C_Var through its Ref_obj and call M_gen_expr for subexpressions,
 * building the answer as a string. They share generator state. F_is_left_side marks text that is
 * an assignment target; it is cleared while inner reads are generated and then restored.
 * F_close_br tells the caller that a setter was left open, F_o receives temporary declarations
 * numbered by F_temp_rec, and F_spaces gives the indentation.
 */
using System;
using System.Collections.Generic;
using AL4;
using AL4_project;
namespace AL4_project
{
    public partial class C_Generator : AL4_object
    {
        /// <summary>
        /// Turns a call of a built-in function into C# text by switching on the function's system
        /// code and splicing the generated arguments from F_Items_ into a call, property or
        /// operator. Codes that are not listed leave the result empty without any error.
        /// </summary>
        public virtual string M_gen_system_fun(Ref_obj/*C_Expr*/ X_E)
        {
          CNT_M_gen_system_fun ++;
          string result = "";
          // Holds a hard reference to the FOR loop being examined. The finally block releases
          // whatever it holds when the method exits, including on the early return from the index
          // case.
          Ref_obj/*C_For*//* for*/ NoneObj_C_For = C_For.NoneObj_C_For.hard_link;
          try{
          switch (((C_Fun)((C_Expr)X_E.Obj).F_Fun_.Obj).F_System_fun){
            case 2: //strlen
            {
              result = M_gen_expr(((C_Expr)X_E.Obj).F_Items_[0]) + ".Length";
              break;
            }
            case 4: //otype
            {
              // The name table lives on the base type and is named after the argument's own type:
              // base B and type T give B.Names_T[...], with the argument passed through
              // M_remove_br before it goes inside the brackets.
              result = ((C_Type)((C_Type)((C_Expr)((C_Expr)X_E.Obj).F_Items_[0].Obj).M_Type_expr().Obj).F_Base_.Obj).F_Final_name;
              result = result + ".Names_" + ((C_Type)((C_Expr)((C_Expr)X_E.Obj).F_Items_[0].Obj).M_Type_expr().Obj).F_Final_name;
              result = result + "[" + M_remove_br(M_gen_expr(((C_Expr)X_E.Obj).F_Items_[0])) + "]";
              break;
            }
            case 10: //clear
            {
              result = M_gen_expr(((C_Expr)X_E.Obj).F_Items_[0]) + ".Clear()";
              break;
            }
            case 3: //count
            {
              result = M_gen_expr(((C_Expr)X_E.Obj).F_Items_[0]) + ".Count";
              break;
            }
            case 6: //insert
            {
              result = M_gen_expr(((C_Expr)X_E.Obj).F_Items_[0]);
              result = result + ".Insert(" + M_gen_expr(((C_Expr)X_E.Obj).F_Items_[1]);
              // The inserted value is generated by M_gen_obj_expr with the type of the array
              // expression (item 0), not with the value's own type; remove and search do the same.
              result = result + ", " + M_gen_obj_expr(((C_Expr)X_E.Obj).F_Items_[2], ((C_Expr)((C_Expr)X_E.Obj).F_Items_[0].Obj).M_Type_expr()) + ")";
              break;
            }
            case 8: //new
            {
              result = M_gen_expr(((C_Expr)X_E.Obj).F_Items_[0]);
              result = result + ".Allocate(" + M_gen_expr(((C_Expr)X_E.Obj).F_Items_[1]) + ")";
              break;
            }
            case 7: //delete
            {
              // Three or more arguments select the range form with items 1 and 2 as its bounds;
              // otherwise item 1 goes to Delete. Both forms start with F_spaces, the current
              // indentation, unlike the other cases.
              if (((C_Expr)X_E.Obj).F_Items_.Count > 2)
              {
                result = F_spaces;
                result = result + M_gen_expr(((C_Expr)X_E.Obj).F_Items_[0]);
                result = result + ".Delete_range(" + M_gen_expr(((C_Expr)X_E.Obj).F_Items_[1]);
                result = result + ", " + M_gen_expr(((C_Expr)X_E.Obj).F_Items_[2]) + ")";
              }
              else
              {
                result = F_spaces;
                result = result + M_gen_expr(((C_Expr)X_E.Obj).F_Items_[0]);
                result = result + ".Delete(" + M_gen_expr(((C_Expr)X_E.Obj).F_Items_[1]) + ")";
              }
              break;
            }
            case 9: //remove
            {
              result = M_gen_expr(((C_Expr)X_E.Obj).F_Items_[0]);
              result = result + ".Remove(" + M_gen_obj_expr(((C_Expr)X_E.Obj).F_Items_[1], ((C_Expr)((C_Expr)X_E.Obj).F_Items_[0].Obj).M_Type_expr()) + ")";
              break;
            }
            case 11: //search
            {
              result = M_gen_expr(((C_Expr)X_E.Obj).F_Items_[0]);
              result = result + ".IndexOf(" + M_gen_obj_expr(((C_Expr)X_E.Obj).F_Items_[1], ((C_Expr)((C_Expr)X_E.Obj).F_Items_[0].Obj).M_Type_expr()) + ")";
              break;
            }
            case 1:  //index
            {
              // Scans the enclosing FOR loops from position 0 upward and returns the index
              // variable of the first loop whose loop variable is the argument's variable. If none
              // matches, an error is reported and the result stays empty.
              for (int loop1 = F_nesting_for.Count, i = 0; i < loop1; i ++)
              {
                NoneObj_C_For = F_nesting_for[i].Obj.Assign_hard(NoneObj_C_For);
                if (((C_Expr)((C_Expr)X_E.Obj).F_Items_[0].Obj).F_Var_arg == ((C_For)NoneObj_C_For.Obj).F_Var)
                {
                  result = ((C_For)NoneObj_C_For.Obj).F_Index_var;
                  return result;
                }
              }
              ((C_Compiler)F_Comp.Obj).M_Error("Can not find Index of FOR loop");
              break;
            }
            case 12: //swap
            {
              result = M_gen_expr(((C_Expr)X_E.Obj).F_Items_[0]);
              result = result + ".Swap(" + M_gen_expr(((C_Expr)X_E.Obj).F_Items_[1]);
              result = result + "," + M_gen_expr(((C_Expr)X_E.Obj).F_Items_[2]) + ")";
              break;
            }
            case 20: //min
            {
              // The lowest value is byte 0 whatever the argument is.
              result = "(byte)0";
              break;
            }
            case 23: //max
            {
              // The highest value is the item count of the argument's type minus one: a type with
              // 4 items gives (byte)3.
              result = "(byte)" + AL4_system.Str(((C_Type)((C_Expr)((C_Expr)X_E.Obj).F_Items_[0].Obj).M_Type_expr().Obj).F_Items.Count - 1);
              break;
            }
            case 22: //pred
            {
              // pred clamps at 0: for an argument x the text is (byte)Math.Max(0, x-1), so x equal
              // to 0 still yields 0.
              result = "(byte)Math.Max(0, " + M_gen_expr(((C_Expr)X_E.Obj).F_Items_[0]) + "-1)";
              break;
            }
            case 21: //succ
            {
              // succ clamps at the last item: with 4 items and argument x the text is
              // (byte)Math.Min(3, x+1), so x equal to 3 yields 3.
              result = "(byte)Math.Min(";
              result += AL4_system.Str(((C_Type)((C_Expr)((C_Expr)X_E.Obj).F_Items_[0].Obj).M_Type_expr().Obj).F_Items.Count - 1);
              result = result + ", " + M_gen_expr(((C_Expr)X_E.Obj).F_Items_[0]) + "+1)";
              break;
            }
            case 5: //searchs
            {
              result = M_gen_expr(((C_Expr)X_E.Obj).F_Items_[0]) + ".IndexOf(";
              result = result + M_gen_expr(((C_Expr)X_E.Obj).F_Items_[1]) + ")";
              break;
            }
            case 13: //todecimal
            case 14:
            case 15:
            {
              // Codes 13, 14 and 15 all emit the same ToString call on the argument.
              result = M_gen_expr(((C_Expr)X_E.Obj).F_Items_[0]) + ".ToString()";
              break;
            }
            case 16: //toint
            {
              result = "AL4.Int(" + M_gen_expr(((C_Expr)X_E.Obj).F_Items_[0]) + ")";
              break;
            }
            case 17: //trunc
            {
              result = "(" + M_gen_expr(((C_Expr)X_E.Obj).F_Items_[0]) + ").Trunc()";
              break;
            }
            case 18: //enumint
            {
              // An enumeration value is a byte, which widens to int, so the argument is emitted
              // unchanged, with no call around it.
              result = M_gen_expr(((C_Expr)X_E.Obj).F_Items_[0]);
              break;
            }
            case 19: //tohex
            {
              result = "AL4.hex16(" + M_gen_expr(((C_Expr)X_E.Obj).F_Items_[0]);
              result = result + ", " + M_gen_expr(((C_Expr)X_E.Obj).F_Items_[1]) + ")";
              break;
            }
            case 24: //shl
            {
              result = "(" + M_gen_expr(((C_Expr)X_E.Obj).F_Items_[0]);
              result = result + " << " + M_gen_expr(((C_Expr)X_E.Obj).F_Items_[1]) + ")";
              break;
            }
            case 25: //shr
            {
              result = "AL4.ShiftRight(" + M_gen_expr(((C_Expr)X_E.Obj).F_Items_[0]);
              result = result + ", " + M_gen_expr(((C_Expr)X_E.Obj).F_Items_[1]) + ")";
              break;
            }
            case 26: //rol
            {
              result = "AL4.RotateLeft(" + M_gen_expr(((C_Expr)X_E.Obj).F_Items_[0]);
              result = result + ", " + M_gen_expr(((C_Expr)X_E.Obj).F_Items_[1]);
              result = result + ", " + M_gen_expr(((C_Expr)X_E.Obj).F_Items_[2]) + ")";
              break;
            }
            case 27: //ror
            {
              result = "AL4.RotateRight(" + M_gen_expr(((C_Expr)X_E.Obj).F_Items_[0]);
              result = result + ", " + M_gen_expr(((C_Expr)X_E.Obj).F_Items_[1]);
              result = result + ", " + M_gen_expr(((C_Expr)X_E.Obj).F_Items_[2]) + ")";
              break;
            }
            case 28: //compares
            {
              result = "AL4.CompareSubstrings(" + M_gen_expr(((C_Expr)X_E.Obj).F_Items_[0]);
              result = result + ", " + M_gen_expr(((C_Expr)X_E.Obj).F_Items_[1]);
              result = result + ", " + M_gen_expr(((C_Expr)X_E.Obj).F_Items_[2]);
              result = result + ", " + M_gen_expr(((C_Expr)X_E.Obj).F_Items_[3]);
              result = result + ", " + M_gen_expr(((C_Expr)X_E.Obj).F_Items_[4]);
              result = result + ", " + M_gen_expr(((C_Expr)X_E.Obj).F_Items_[5]) + ")";
              break;
            }
            case 29: //compare1
            {
              result = "AL4.CompareSubstr1(" + M_gen_expr(((C_Expr)X_E.Obj).F_Items_[0]);
              result = result + ", " + M_gen_expr(((C_Expr)X_E.Obj).F_Items_[1]);
              result = result + ", " + M_gen_expr(((C_Expr)X_E.Obj).F_Items_[2]);
              result = result + ", " + M_gen_expr(((C_Expr)X_E.Obj).F_Items_[3]) + ")";
              break;
            }
            case 30: //clone
            {
              // The argument's Obj is cast to Structure_any so that Clone can be called on the
              // object it holds.
              result = "((Structure_any)" + M_gen_expr(((C_Expr)X_E.Obj).F_Items_[0]);
              result += ".Obj).Clone()";
              break;
            }
            case 31: //dismiss_
            {
              // An indexed argument is split into its array (F_Arg1_) and index (F_Arg2_) for
              // Dismiss_array_item. Anything else is passed by ref to Dismiss_structure, so its
              // generated text must be assignable in C#.
              if (((C_Expr)((C_Expr)X_E.Obj).F_Items_[0].Obj).F_Operation == C_Expr.E_operation.INDEX)
              {
                result = "Structure_any.Dismiss_array_item(";
                result += M_gen_expr(((C_Expr)((C_Expr)X_E.Obj).F_Items_[0].Obj).F_Arg1_);
                result = result + " ," + M_gen_expr(((C_Expr)((C_Expr)X_E.Obj).F_Items_[0].Obj).F_Arg2_) + ")";
              }
              else
              {
                result = "Structure_any.Dismiss_structure(";
                result = result + "ref " + M_gen_expr(((C_Expr)X_E.Obj).F_Items_[0]) + ")";
              }
              break;
            }
            // Code 0 reports an error naming the function's first name, and the result stays
            // empty.
            case 0:
            {
              ((C_Compiler)F_Comp.Obj).M_Error("Don\'t know how to call system function: " + ((C_Fun)((C_Expr)X_E.Obj).F_Fun_.Obj).F_Names[0]);
              break;
            }
          }
          return result;
          }
          catch (OutOfMemoryException exc){
            AL4_system.Any_exception(exc);
            if (AL4_system.Recursion_counter > 1)
              throw;
            return "";
          }
          finally{
            NoneObj_C_For.Ref_dec_hard();
          }
        }

        /// <summary>
        /// Emits a variable reference: the variable's final name with a qualifier chosen by where
        /// it is declared.
        /// </summary>
        public virtual string M_gen_variable(Ref_obj/*C_Expr*/ X_E)
        {
          CNT_M_gen_variable ++;
          string result = "";
          Ref_obj/*C_Var*//* var*/ NoneObj_C_Var = C_Var.NoneObj_C_Var.hard_link;
          try{
          // Follows F_Replace_to_ one step when the variable is marked replaced; a replacement
          // that is itself replaced is not followed further.
          NoneObj_C_Var = ((C_Expr)X_E.Obj).F_Var_arg.Obj.Assign_hard(NoneObj_C_Var);
          if (((C_Var)NoneObj_C_Var.Obj).F_Replaced)
          {
            NoneObj_C_Var = ((C_Var)NoneObj_C_Var.Obj).F_Replace_to_.Obj.Assign_hard(NoneObj_C_Var);
          }
          // A variable whose first name is DATA is qualified with the current class's final name.
          // One declared in a type of kind 5 or 7 gets THIS. instead, and the rest stay bare.
          if (((C_Var)NoneObj_C_Var.Obj).F_Names[0].Equals("DATA"))
          {
            result = result + ((C_Type)((C_Compiler)F_Comp.Obj).F_Current_class.Obj).F_Final_name + ".";
          }
          else if (new FixAInt(new int[]{5, 7}).Contains(((C_Type)((C_Var)NoneObj_C_Var.Obj).F_In_type_.Obj).F_Kind))
          {
            result += "THIS.";
          }
          result += ((C_Var)NoneObj_C_Var.Obj).M_Final_name();
          // The fallback to the last entry of F_Names is reached only when no prefix was added and
          // M_Final_name returned empty, since any prefix makes the result non-empty.
          if (!result.Equals(""))
          {
            return result;
          }
          result = ((C_Var)NoneObj_C_Var.Obj).F_Names[((C_Var)NoneObj_C_Var.Obj).F_Names.Count - 1];
          return result;
          }
          catch (OutOfMemoryException exc){
            AL4_system.Any_exception(exc);
            if (AL4_system.Recursion_counter > 1)
              throw;
            return "";
          }
          finally{
            NoneObj_C_Var.Ref_dec_hard();
          }
        }

        /// <summary>
        /// Emits an index or slice of an array or, for any other operand, calls to the string
        /// helpers. Array reads and writes become get_/set_ accessor calls chosen by the kind of
        /// the operand's type.
        /// </summary>
        public virtual string M_gen_index(Ref_obj/*C_Expr*/ X_E)
        {
          CNT_M_gen_index ++;
          string result = "";
          string type_name1 = "";
          string prefix = "";
          bool _ref1;
          try{
          if (((C_Expr)((C_Expr)X_E.Obj).F_Arg1_.Obj).M_Is_array())
          {
            // A slice of a fixed array that starts at the integer constant 0 and ends with a star
            // operation covers the whole array, so the array expression is returned unchanged.
            if (((C_Expr)((C_Expr)X_E.Obj).F_Arg1_.Obj).M_Is_fixed() && !AL4_system.Is_none(((C_Expr)X_E.Obj).F_Arg3_) && ((C_Expr)((C_Expr)X_E.Obj).F_Arg2_.Obj).F_Operation == C_Expr.E_operation.CONST && ((C_Type)((C_Var)((C_Expr)((C_Expr)X_E.Obj).F_Arg2_.Obj).F_Var_arg.Obj).F_Type_.Obj).F_Kind == C_Type.E_kind_type.INT && ((C_Var)((C_Expr)((C_Expr)X_E.Obj).F_Arg2_.Obj).F_Var_arg.Obj).F_Int_c == 0 && ((C_Expr)((C_Expr)X_E.Obj).F_Arg3_.Obj).F_Is_star_operation)
            {
              result += M_gen_expr(((C_Expr)X_E.Obj).F_Arg1_);
              return result;
            }
            if (!AL4_system.Is_none(((C_Expr)X_E.Obj).F_Arg3_))
            {
              // Applies the same whole-array shortcut, tested here without checking that the
              // constant's type is INT.
              if (((C_Expr)((C_Expr)X_E.Obj).F_Arg3_.Obj).F_Is_star_operation && ((C_Expr)((C_Expr)X_E.Obj).F_Arg1_.Obj).M_Is_fixed() && (((C_Expr)((C_Expr)X_E.Obj).F_Arg2_.Obj).F_Operation == C_Expr.E_operation.CONST && ((C_Var)((C_Expr)((C_Expr)X_E.Obj).F_Arg2_.Obj).F_Var_arg.Obj).F_Int_c == 0))
              {
                result = M_gen_expr(((C_Expr)X_E.Obj).F_Arg1_);
                return result;
              }
              // A slice becomes a new object built from List_temps, the source array cast to its
              // AFR form when fixed or its AR form otherwise, and the two bounds.
              // M_provide_list_temps is called before List_temps is named in the text.
              M_provide_list_temps();
              type_name1 = M_type_gen(((C_Expr)((C_Expr)X_E.Obj).F_Arg1_.Obj).M_Type_expr(), "AF");
              result = type_name1 + ".new_";
              result += M_type_gen(((C_Expr)((C_Expr)X_E.Obj).F_Arg1_.Obj).M_Type_expr(), "AFR");
              result += "(List_temps, ";
              if (((C_Expr)((C_Expr)X_E.Obj).F_Arg1_.Obj).M_Is_fixed())
              {
                result = result + "(" + M_type_gen(((C_Expr)((C_Expr)X_E.Obj).F_Arg1_.Obj).M_Type_expr(), "AFR") + ")";
              }
              else
              {
                result = result + "(" + M_type_gen(((C_Expr)((C_Expr)X_E.Obj).F_Arg1_.Obj).M_Type_expr(), "AR") + ")";
              }
              result = result + M_gen_expr(((C_Expr)X_E.Obj).F_Arg1_) + ", " + M_gen_expr(((C_Expr)X_E.Obj).F_Arg2_);
              result = result + ", " + M_gen_expr(((C_Expr)X_E.Obj).F_Arg3_) + ")";
              return result;
            }
            // An element of a constant array is read through AL4_system.Array_item_ with the
            // declaring type's static array, its F_Size_value and the index, instead of through an
            // accessor call.
            if (((C_Var)((C_Expr)((C_Expr)X_E.Obj).F_Arg1_.Obj).F_Var_arg.Obj).F_Is_const)
            {
              type_name1 = M_type_gen(((C_Var)((C_Expr)((C_Expr)X_E.Obj).F_Arg1_.Obj).F_Var_arg.Obj).F_Type_, "");
              result += "AL4_system.Array_item_" + type_name1 + "(" + ((C_Type)((C_Var)((C_Expr)((C_Expr)X_E.Obj).F_Arg1_.Obj).F_Var_arg.Obj).F_In_type_.Obj).F_Final_name + "." + ((C_Var)((C_Expr)((C_Expr)X_E.Obj).F_Arg1_.Obj).F_Var_arg.Obj).M_Final_name() + ", " + AL4_system.Str(((C_Var)((C_Expr)((C_Expr)X_E.Obj).F_Arg1_.Obj).F_Var_arg.Obj).F_Size_value) + ", " + M_gen_expr(((C_Expr)X_E.Obj).F_Arg2_) + ")";
              return result;
            }
            result += M_gen_expr(((C_Expr)X_E.Obj).F_Arg1_);
            // An assignment target uses set_ and a read uses get_. The suffix that follows is
            // chosen from the kind of Arg1_'s type.
            if (F_is_left_side)
            {
              prefix = ".set_";
            }
            else
            {
              prefix = ".get_";
            }
            // Kinds 5 and 7 use obj, 4 and 6 use byte, 0 uses bool, 1 int, 2 real and 3 str. Any
            // other kind adds no accessor and no opening bracket.
            switch (((C_Type)((C_Expr)((C_Expr)X_E.Obj).F_Arg1_.Obj).M_Type_expr().Obj).F_Kind){
              case 5: 
              case 7: 
              {
                result = result + prefix + "obj(";
                break;
              }
              case 4: 
              case 6: 
              {
                result = result + prefix + "byte(";
                break;
              }
              case 0: 
              {
                result = result + prefix + "bool(";
                break;
              }
              case 1: 
              {
                result = result + prefix + "int(";
                break;
              }
              case 2: 
              {
                result = result + prefix + "real(";
                break;
              }
              case 3: 
              {
                result = result + prefix + "str(";
                break;
              }
              default:
              {
                break;
              }
            }
            // The index is a read even inside an assignment target, so F_is_left_side is cleared
            // while it is generated and restored in finally, even if generation throws.
            _ref1 = F_is_left_side;
            try{
            F_is_left_side = false;
            result += M_gen_expr(((C_Expr)X_E.Obj).F_Arg2_);
            }
            finally{
              F_is_left_side = _ref1;
            }
            // On the left side the setter is left open after ', ' and F_close_br is set, so the
            // caller must append the value and the closing bracket. With kind 1, a[i] as a target
            // gives a.set_int(i, and as a read gives a.get_int(i).
            if (F_is_left_side)
            {
              result += ", ";
              F_close_br = true;
            }
            else
            {
              result += ")";
            }
            return result;
          }
          // Any other operand goes to the string helpers: with an end bound it becomes
          // AL4_system.Substring, otherwise AL4_system.Single_symbol. Every argument passes
          // through M_remove_br.
          if (!AL4_system.Is_none(((C_Expr)X_E.Obj).F_Arg3_))
          {
            result = "AL4_system.Substring(" + M_remove_br(M_gen_expr(((C_Expr)X_E.Obj).F_Arg1_));
            result = result + ", " + M_remove_br(M_gen_expr(((C_Expr)X_E.Obj).F_Arg2_));
            result = result + ", " + M_remove_br(M_gen_expr(((C_Expr)X_E.Obj).F_Arg3_)) + ")";
            return result;
          }
          result = "AL4_system.Single_symbol(" + M_remove_br(M_gen_expr(((C_Expr)X_E.Obj).F_Arg1_));
          result = result + ", " + M_remove_br(M_gen_expr(((C_Expr)X_E.Obj).F_Arg2_)) + ")";
          return result;
          }
          catch (OutOfMemoryException exc){
            AL4_system.Any_exception(exc);
            if (AL4_system.Recursion_counter > 1)
              throw;
            return "";
          }
          finally{
          }
        }

        /// <summary>
        /// Emits the default literal for a type's kind; kinds not listed give an empty string.
        /// </summary>
        public static string M_gen_none_val(Ref_obj/*C_Type*/ X_T)
        {
          CNT_M_gen_none_val ++;
          string result = "";
          switch (((C_Type)X_T.Obj).F_Kind){
            case 0: 
            {
              result = "false";
              break;
            }
            case 1: 
            case 2: 
            case 4: 
            case 6: 
            {
              result = "0";
              break;
            }
            case 3: 
            {
              // Builds the two-quote-mark C# literal for kind 3.
              result = "" + '"' + '"' + "";
              break;
            }
            case 5: 
            {
              // Kind 5 gives the type's shared none object, for example Foo.NoneObj_Foo.hard_link.
              // Kind 7 qualifies the same text with the enclosing class, as in
              // Outer.Foo.NoneObj_Foo.hard_link.
              result = ((C_Type)X_T.Obj).F_Final_name + ".NoneObj_" + ((C_Type)X_T.Obj).F_Final_name + ".hard_link";
              break;
            }
            case 7: 
            {
              result = ((C_Type)((C_Type)X_T.Obj).F_In_class_.Obj).F_Final_name + ".";
              result = result + ((C_Type)X_T.Obj).F_Final_name + ".NoneObj_";
              result = result + ((C_Type)X_T.Obj).F_Final_name + ".hard_link";
              break;
            }
            default:
            {
              break;
            }
          }
          return result;
        }

        /// <summary>
        /// Emits access to a field of the object in F_Arg1_, with the form chosen by the DATA name,
        /// the kind of the object's type, or whether the object is an index expression.
        /// </summary>
        public virtual string M_gen_field(Ref_obj/*C_Expr*/ X_E)
        {
          CNT_M_gen_field ++;
          string result = "";
          string comma = "";
          Ref_obj/*C_Type*//* t*/ NoneObj_C_Type = C_Type.NoneObj_C_Type.hard_link;
          try{
          // A field whose first name is DATA is reached through the owner type's final name rather
          // than through an object.
          if (((C_Var)((C_Expr)X_E.Obj).F_Var_arg.Obj).F_Names[0].Equals("DATA"))
          {
            result = ((C_Type)((C_Expr)((C_Expr)X_E.Obj).F_Arg1_.Obj).M_Type_expr().Obj).F_Final_name + ".";
            result = result + ((C_Var)((C_Expr)X_E.Obj).F_Var_arg.Obj).M_Final_name();
          }
          else if (((C_Type)((C_Expr)((C_Expr)X_E.Obj).F_Arg1_.Obj).M_Type_expr().Obj).F_Kind == C_Type.E_kind_type.CLASS)
          {
            // The object expression is a read even when the field is being assigned, so
            // F_is_left_side is cleared while it is generated and restored afterwards.
            bool _ref1 = F_is_left_side;
            try{
            F_is_left_side = false;
            result = "((" + ((C_Type)((C_Expr)((C_Expr)X_E.Obj).F_Arg1_.Obj).M_Type_expr().Obj).F_Final_name + ")" + M_gen_expr(((C_Expr)X_E.Obj).F_Arg1_);
            }
            finally{
              F_is_left_side = _ref1;
            }
            // If the object text ends with ', ', that separator is cut off (end index Length - 3)
            // and put back after the field name, so an open setter argument list keeps its place
            // after the field access.
            if (C_String_functions.M_Ending(result, ", "))
            {
              comma = ", ";
              result = AL4_system.Substring(result, 0, result.Length - 1 - 2);
            }
            // Text ending in )Result is used as is; anything else gets .Obj, and .write is added
            // when the field is assigned. Object x of class C with field f gives ((C)x.Obj).f as a
            // read and ((C)x.Obj.write).f as a target.
            if (!C_String_functions.M_Ending(result, ")Result"))
            {
              result += ".Obj";
            }
            if (F_is_left_side)
            {
              result += ".write";
            }
            result = result + ")." + ((C_Var)((C_Expr)X_E.Obj).F_Var_arg.Obj).M_Final_name() + comma;
          }
          else if (((C_Type)((C_Expr)((C_Expr)X_E.Obj).F_Arg1_.Obj).M_Type_expr().Obj).F_Kind == C_Type.E_kind_type.STRUCTURE)
          {
            bool _ref2 = F_is_left_side;
            try{
            F_is_left_side = false;
            // Follows the same steps as the class case, but the cast names the type through its
            // enclosing class, as in ((Outer.S)x.Obj).f.
            result = "((" + ((C_Type)((C_Type)((C_Expr)((C_Expr)X_E.Obj).F_Arg1_.Obj).M_Type_expr().Obj).F_In_class_.Obj).F_Final_name + "." + ((C_Type)((C_Expr)((C_Expr)X_E.Obj).F_Arg1_.Obj).M_Type_expr().Obj).F_Final_name + ")" + M_gen_expr(((C_Expr)X_E.Obj).F_Arg1_);
            }
            finally{
              F_is_left_side = _ref2;
            }
            if (C_String_functions.M_Ending(result, ", "))
            {
              comma = ", ";
              result = AL4_system.Substring(result, 0, result.Length - 1 - 2);
            }
            if (!C_String_functions.M_Ending(result, ")Result"))
            {
              result += ".Obj";
            }
            if (F_is_left_side)
            {
              result += ".write";
            }
            result = result + ")." + ((C_Var)((C_Expr)X_E.Obj).F_Var_arg.Obj).M_Final_name() + comma;
          }
          else if (((C_Expr)((C_Expr)X_E.Obj).F_Arg1_.Obj).F_Operation == C_Expr.E_operation.INDEX)
          {
            // An array element of any other kind is first copied into a new local. A declaration
            // line with the indentation, the qualified type name and tmpN is appended to F_o, and
            // the field is then read from tmpN. With F_temp_rec at 3 the local is tmp3 and the
            // counter moves to 4, so each use gets its own name.
            result = "tmp" + AL4_system.Str(F_temp_rec);
            F_temp_rec ++;
            NoneObj_C_Type = ((C_Expr)((C_Expr)X_E.Obj).F_Arg1_.Obj).M_Type_expr().Obj.Assign_hard(NoneObj_C_Type);
            F_o.Add(F_spaces + ((C_Type)((C_Type)NoneObj_C_Type.Obj).F_Base_.Obj).F_Final_name);
            F_o[F_o.Count - 1] = F_o[F_o.Count - 1] + "." + ((C_Type)NoneObj_C_Type.Obj).F_Final_name + " " + result + " = ";
            bool _ref3 = F_is_left_side;
            try{
            F_is_left_side = false;
            F_o[F_o.Count - 1] = F_o[F_o.Count - 1] + M_gen_expr(((C_Expr)X_E.Obj).F_Arg1_) + ";";
            }
            finally{
              F_is_left_side = _ref3;
            }
            result = result + "." + ((C_Var)((C_Expr)X_E.Obj).F_Var_arg.Obj).M_Final_name();
          }
          else
          {
            // All remaining object expressions take the field with a plain dot.
            result = M_gen_expr(((C_Expr)X_E.Obj).F_Arg1_) + "." + ((C_Var)((C_Expr)X_E.Obj).F_Var_arg.Obj).M_Final_name();
          }
          return result;
          }
          catch (OutOfMemoryException exc){
            AL4_system.Any_exception(exc);
            if (AL4_system.Recursion_counter > 1)
              throw;
            return "";
          }
          finally{
            NoneObj_C_Type.Ref_dec_hard();
          }
        }

        /// <summary>
        /// Emits a constant operand by passing its variable to M_gen_const_value.
        /// </summary>
        public virtual string M_gen_const(Ref_obj/*C_Expr*/ X_E)
        {
          CNT_M_gen_const ++;
          string result = "";
          result = M_gen_const_value(((C_Expr)X_E.Obj).F_Var_arg);
          return result;
        }

        /// <summary>
        /// Emits the C# literal for a constant variable, choosing the form from the kind of its
        /// type.
        /// </summary>
        public virtual string M_gen_const_value(Ref_obj/*C_Var*/ X_V)
        {
          CNT_M_gen_const_value ++;
          string result = "";
          try{
          // A whole constant array is a fixed array of its items, built on the static array of
          // the class that declares it.
          if (((C_Var)X_V.Obj).F_Is_array)
          {
            result = "new " + M_type_gen(((C_Var)X_V.Obj).F_Type_, "AF") + "(" + ((C_Type)((C_Var)X_V.Obj).F_In_type_.Obj).F_Final_name + "." + ((C_Var)X_V.Obj).M_Final_name() + ")";
            return result;
          }
          // Kinds 1, 4 and 6 share the integer text; kind 3 goes through M_as_str.
          switch (((C_Type)((C_Var)X_V.Obj).F_Type_.Obj).F_Kind){
            case 0: 
            {
              if (((C_Var)X_V.Obj).F_Bool_c)
              {
                result = "true";
              }
              else
              {
                result = "false";
              }
              break;
            }
            case 1: 
            case 4: 
            case 6: 
            {
              result = AL4_system.Str(((C_Var)X_V.Obj).F_Int_c);
              break;
            }
            case 2: 
            {
              // The plain real text is produced first. The checks below replace it for the
              // INFINITY and NAN constants and for any infinite or NaN value, which have no plain
              // literal form.
              result = AL4_system.Str(((C_Var)X_V.Obj).F_Real_c);
              if (X_V == ((C_Compiler)F_Comp.Obj).F_INFINITY_c)
              {
                result = "double.PositiveInfinity";
                return result;
              }
              if (C_Mathematics.M_Is_INF(((C_Var)X_V.Obj).F_Real_c))
              {
                if (((C_Var)X_V.Obj).F_Real_c < 0)
                {
                  result = "double.NegativeInfinity";
                }
                else
                {
                  result = "double.PositiveInfinity";
                }
                return result;
              }
              if (X_V == ((C_Compiler)F_Comp.Obj).F_NAN_c || C_Mathematics.M_Is_NAN(((C_Var)X_V.Obj).F_Real_c))
              {
                result = "double.NaN";
                return result;
              }
              // A value written without a point or an exponent gets .0 so that C# reads it as a
              // double: 3 becomes 3.0, while 2.5 and 1E+20 stay as they are.
              if (!result.Contains(".") && !C_String_functions.M_Lower(result).Contains("e"))
              {
                result += ".0";
              }
              break;
            }
            case 3: 
            {
              result = M_as_str(((C_Var)X_V.Obj).F_Str_c);
              break;
            }
            case 5: 
            case 7: 
            {
              ((C_Parser)((C_Type)((C_Compiler)F_Comp.Obj.write).F_Current_class.Obj.write).F_Parse.Obj.write).F_Line = ((C_Var)X_V.Obj).F_Line;
              // The parser's current line was just set to the constant's line, so the error below
              // points there. Only the THIS constant is accepted, and it becomes THIS.
              if (X_V == ((C_Expr)((C_Compiler)F_Comp.Obj).F_THIS_expr.Obj).F_Var_arg)
              {
                result = "THIS";
              }
              else
              {
                ((C_Compiler)F_Comp.Obj).M_Error("Generating class constant!");
              }
              break;
            }
            default:
            {
              break;
            }
          }
          return result;
          }
          catch (OutOfMemoryException exc){
            AL4_system.Any_exception(exc);
            if (AL4_system.Recursion_counter > 1)
              throw;
            return "";
          }
          finally{
          }
        }

        /// <summary>
        /// Emits AL4_system.As_obj with the operand and the target type's none object. A type T
        /// gives As_obj(x, T.NoneObj_T.hard_link); a STRUCTURE type also carries its enclosing
        /// class, as in Outer.T.NoneObj_T.hard_link.
        /// </summary>
        public virtual string M_gen_as_obj(Ref_obj/*C_Expr*/ X_E)
        {
          CNT_M_gen_as_obj ++;
          string result = "";
          string ty = "";
          string in_class1 = "";
          ty = ((C_Type)((C_Expr)X_E.Obj).M_Type_expr().Obj).F_Final_name;
          if (((C_Type)((C_Expr)X_E.Obj).M_Type_expr().Obj).F_Kind == C_Type.E_kind_type.STRUCTURE)
          {
            in_class1 = ((C_Type)((C_Type)((C_Expr)X_E.Obj).M_Type_expr().Obj).F_In_class_.Obj).F_Final_name + ".";
          }
          result = "AL4_system.As_obj(" + M_gen_expr(((C_Expr)X_E.Obj).F_Arg1_) + ", " + in_class1 + ty;
          result = result + ".NoneObj_" + ty + ".hard_link)";
          return result;
        }

        /// <summary>
        /// Emits a constant array literal wrapped in the FixA type that matches the element kind.
        /// </summary>
        public virtual string M_gen_array(Ref_obj/*C_Expr*/ X_E)
        {
          CNT_M_gen_array ++;
          string result = "";
          DynAStr t = new DynAStr();
          Ref_obj/*C_Expr*//* e*/ NoneObj_C_Expr = C_Expr.NoneObj_C_Expr.hard_link;
          try{
          switch (((C_Type)((C_Expr)X_E.Obj).M_Type_expr().Obj).F_Kind){
            case 0: 
            {
              t.Add("Bool");
              t.Add("bool");
              break;
            }
            case 4: 
            case 6: 
            {
              t.Add("Byte");
              t.Add("byte");
              break;
            }
            case 1: 
            {
              t.Add("Int");
              t.Add("int");
              break;
            }
            case 2: 
            {
              t.Add("Real");
              t.Add("double");
              break;
            }
            case 3: 
            {
              t.Add("Str");
              t.Add("string");
              break;
            }
            case 5: 
            case 7: 
            {
              ((C_Compiler)F_Comp.Obj).M_Error("Constant array of objects?");
              break;
            }
            default:
            {
              break;
            }
          }
          // t[0] names the FixA wrapper and t[1] the C# element type: items 1 and 2 of kind 1 give
          // new FixAInt(new int[]{1, 2}).
          result = "new FixA" + t[0] + "(new " + t[1] + "[]{";
          int loop1 = ((C_Expr)X_E.Obj).F_Items_.Count;
          for (int i = 0; i < loop1; i ++)
          {
            NoneObj_C_Expr = ((C_Expr)X_E.Obj).F_Items_[i].Obj.Assign_hard(NoneObj_C_Expr);
            result = result + M_gen_expr(NoneObj_C_Expr) + ", ";
          }
          // Every item is followed by ', ', so the last separator is cut off before the closing
          // brackets are added.
          result = AL4_system.Substring(result, 0, result.Length - 1 - 2) + "})";
          return result;
          }
          catch (OutOfMemoryException exc){
            AL4_system.Any_exception(exc);
            if (AL4_system.Recursion_counter > 1)
              throw;
            return "";
          }
          finally{
            // t is disposed and the item's hard reference is released whether or not generation
            // succeeded.
            t.Dispose();
            NoneObj_C_Expr.Ref_dec_hard();
          }
        }
    }
}
