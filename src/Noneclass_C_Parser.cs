/*
 * Gives the none form of C_Parser, whose overrides do nothing or return neutral values such as 0,
 * false or the none compiler, so calls on a none parser have no effect. New only builds the object
 * and its links. Init_none, called separately, marks the object as a none object and resets its
 * fields to empty collections, zeros, false, empty strings or none links, with fixed dummy and
 * temp words and a last line of -1.
 */
using AL4;

namespace AL4_project
{
public class Noneclass_C_Parser : @C_Parser
{
  public override void  Erase()
    {
    }
  
  public static Ref_obj  New()
    {
        var result = new Noneclass_C_Parser();
        var i =  result;
        i.hard_link = new Ref_obj(i,2);
        i.weak_link = new Ref_obj(i,1);
        i.Write =  i;
        return i.hard_link;
    }
  
  public void Init_none()
    {
      var i = this;
        i.Is_NONE_object = true;
        i.F_Full_path =  "";
        i.F_Source =  new AL4.DynAStr();
        i.F_Line =  0;
        i.F_Pos =  0;
        i.F_Recognizing_param =  0;
        i.F_Line_numbers =  new AL4.DynAInt();
        i.F_Translated =  false;
        i.F_Language_keyw =  "";
        i.F_Dummy_word =  "DUMMY";
        i.F_Temp_word =  "TEMP";
        i.F_Compiler_ =  AL4_object.None_obj;
        i.F_last_last_line =  -1;
        i.F_last_last_length =  0;
        i.F_Ending_incl =  false;
        i.F_Warning_80 =  false;
        i.F_Errors_count =  0;
        i.F_Warnings_count =  0;
        i.F_table_is_letter =  new AL4.DynABool();
        i.F_Class_ =  AL4_project.@C_Type.NoneObj_C_Type.hard_link;
        i.F_Syntax_name =  "";
    }
  
  public override void  M_Convert_from_pascal()
    {
    }
  
  /// <summary>
  /// Returns the none compiler instead of reading F_Compiler_.
  /// </summary>
  public override Ref_obj  M_Compiler()
    {
        return AL4_project.@C_Compiler.NoneObj_C_Compiler.hard_link;
    }
  
  public override int  M_Binary_op()
    {
        return 0;
    }
  
  public override void  M_check_operation(Ref_obj  X_E)
    {
    }
  
  public override void  M_Do_priorities(FixAStr  X_Sets, DynAObj  X_Operands, DynAInt  X_Signs)
    {
    }
  
  public override bool  M_priority(string  X_Set, DynAObj  X_Operands, DynAInt  X_Signs)
    {
        return false;
    }
  
  public override void  M_optimize_comparing_substring(Ref_obj  X_C)
    {
    }
}
}
