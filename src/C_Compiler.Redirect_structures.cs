/*
 * Compares two structure types field by field, and repoints type links inside a structure's fields
 * from one type to another. M_structure_match and M_redirect_structure both recurse into nested
 * STRUCTURE fields. They share AL4_system.Recursion_counter as a depth guard: each call raises it
 * and lowers it again in finally. M_redirect_structure hands every non-structure field to
 * M_redirect_var_class, and hard links held on loop variables are dropped in finally blocks.
 */
using System;
using AL4;

namespace AL4_project {
  public partial class C_Compiler : AL4_object {

    private static int CNT_M_structure_match;
    /// <summary>
    /// Returns true only when both types have equal field counts and each same-index field pair has
    /// equal first names and equal kinds. Class-typed pairs must also share the same type
    /// reference, and structure-typed pairs must match recursively.
    /// </summary>
    public static Boolean M_structure_match (Ref_obj X_R1, Ref_obj X_R2) {
      CNT_M_structure_match = CNT_M_structure_match + 1;

      // This throw sits before the try, so the caller's catch handles it; that catch rethrows
      // while the counter exceeds 1, and the frame that sees 1 or less returns false.
      if (AL4_system.Recursion_counter > 128) throw new TooDeepRecursionException();
      AL4_system.Recursion_counter++;
      Boolean V_structure_match; V_structure_match = false; Ref_obj V_V_1; V_V_1 = C_Var.NoneObj_C_Var.hard_link; Ref_obj V_V_2; V_V_2 = C_Var.NoneObj_C_Var.hard_link; 
      try
      {
        if ((((C_Type)X_R1.Obj).F_Field).Count.Equals((((C_Type)X_R2.Obj).F_Field).Count))
        {
          for (int V_i = ((((C_Type)X_R1.Obj).F_Field).Count), V_ii = 0; V_ii < V_i; V_ii++)
          {
            // Each pass reassigns V_V_1 through Assign_hard, passing its current value; finally
            // drops the last hard link.
            V_V_1 = (((C_Type)X_R1.Obj).F_Field[V_ii].Obj.Assign_hard(V_V_1));
            V_V_2 = (((C_Type)X_R2.Obj).F_Field[V_ii].Obj.Assign_hard(V_V_2));
            if (!((((C_Var)V_V_1.Obj).F_Names[0]).Equals(((C_Var)V_V_2.Obj).F_Names[0])))
            return V_structure_match;
            if (!(((C_Type)((C_Var)V_V_1.Obj).F_Type_.Obj).F_Kind == ((C_Type)((C_Var)V_V_2.Obj).F_Type_.Obj).F_Kind))
            return V_structure_match;
            if (((C_Type)((C_Var)V_V_1.Obj).F_Type_.Obj).F_Kind == C_Type.E_kind_type.CLASS)
            {
              // Class fields compare by identity of the type link, not by content.
              if (!(Object.ReferenceEquals(((C_Var)V_V_1.Obj).F_Type_, ((C_Var)V_V_2.Obj).F_Type_)))
              return V_structure_match;
            }
            if (((C_Type)((C_Var)V_V_1.Obj).F_Type_.Obj).F_Kind == C_Type.E_kind_type.STRUCTURE)
            {
              if (!(M_structure_match(((C_Var)V_V_1.Obj).F_Type_, ((C_Var)V_V_2.Obj).F_Type_)))
              return V_structure_match;
            }
          }
          // Reached only if no pair differed; unequal counts leave false.
          V_structure_match = true;
        }
        return V_structure_match;
      }
      catch (TooDeepRecursionException XF_cxcx) {
        AL4_system.Any_exception(XF_cxcx);
        if (AL4_system.Recursion_counter > 1) throw;
        return false;
      }
      finally {
        AL4_system.Recursion_counter--;
        V_V_1.Ref_dec_hard();
        V_V_2.Ref_dec_hard();
      }
    }

    private static int CNT_M_redirect_var_class;
    /// <summary>
    /// A variable typed directly as X_Old gets its weak type link moved to X_New. Otherwise, for
    /// kinds in the {7, 4} set whose base is X_Old, the base becomes the type X_New finds under the
    /// old base's first name.
    /// </summary>
    public static void M_redirect_var_class (Ref_obj X_V, Ref_obj X_Old, Ref_obj X_New) {
      CNT_M_redirect_var_class = CNT_M_redirect_var_class + 1;

      Ref_obj V_V_s; V_V_s = C_Type.NoneObj_C_Type.hard_link; 
      try
      {
        if (Object.ReferenceEquals(((C_Var)X_V.Obj).F_Type_, X_Old))
        {
          ((C_Var)X_V.Obj.write).F_Type_ = (X_New.Obj.Assign_weak(((C_Var)X_V.Obj.write).F_Type_));
        }
        else if ((new FixAInt(new int[] { 7, 4 })).Contains(((C_Type)((C_Var)X_V.Obj).F_Type_.Obj).F_Kind))
        {
          if (Object.ReferenceEquals(((C_Type)((C_Var)X_V.Obj).F_Type_.Obj).F_Base_, X_Old))
          {
            V_V_s = (((C_Type)X_New.Obj).M_Find_type(((C_Type)((C_Type)((C_Var)X_V.Obj).F_Type_.Obj).F_Base_.Obj).F_Names[0]).Obj.Assign_hard(V_V_s));
            ((C_Type)((C_Var)X_V.Obj.write).F_Type_.Obj.write).F_Base_ = (V_V_s.Obj.Assign_weak(((C_Type)((C_Var)X_V.Obj.write).F_Type_.Obj.write).F_Base_));
          }
        }
      }
      finally {
        V_V_s.Ref_dec_hard();
      }
    }

    private static int CNT_M_redirect_structure;
    public virtual void M_redirect_structure (Ref_obj X_St, Ref_obj X_Old, Ref_obj X_New) {
      CNT_M_redirect_structure = CNT_M_redirect_structure + 1;

      if (AL4_system.Recursion_counter > 128) throw new TooDeepRecursionException();
      AL4_system.Recursion_counter++;
      Ref_obj V_V; V_V = C_Var.NoneObj_C_Var.hard_link; 
      try
      {
        for (int V_i = ((((C_Type)X_St.Obj).F_Field).Count), V_ii = 0; V_ii < V_i; V_ii++)
        {
          V_V = (((C_Type)X_St.Obj).F_Field[V_ii].Obj.Assign_hard(V_V));
          if (((C_Type)((C_Var)V_V.Obj).F_Type_.Obj).F_Kind == C_Type.E_kind_type.STRUCTURE)
          {
            // Nested structures are rewritten in place before the next field.
            M_redirect_structure(((C_Var)V_V.Obj).F_Type_, X_Old, X_New);
          }
          else
          {
            M_redirect_var_class(V_V, X_Old, X_New);
          }
        }
      }
      catch (TooDeepRecursionException XF_cxcx) {
        AL4_system.Any_exception(XF_cxcx);
        // As in M_structure_match, nested frames rethrow and the outermost returns with the
        // remaining fields unvisited.
        if (AL4_system.Recursion_counter > 1) throw;
        return ;
      }
      finally {
        AL4_system.Recursion_counter--;
        V_V.Ref_dec_hard();
      }
    }
  }
}
