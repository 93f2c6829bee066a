/*
 * Works out which classes and functions the compiled program reaches, and drops static functions
 * that nothing reaches. Two shared collections, F_Classes_used and F_Functions_used, only grow
 * during collection. M_collect_class_type_used adds a class and pulls in its constructor,
 * destructor, class and enum field types, declared dependencies and, when debugging, trap
 * accessors. M_finish_collecting_classes_used repeats its passes until F_Classes_used stops
 * growing. The two removal methods decide by membership in F_Functions_used, so what they remove
 * depends on how far collection has filled it. The marker added to F_indent_c and
 * AL4_system.Recursion_counter are restored by each method before it returns or throws.
 */
using System;
using AL4;

namespace AL4_project {
public partial class C_Compiler : AL4_object {
     /// <summary>
     /// Looks through the methods of class X_C for the first one whose first name equals the first
     /// name of X_F. If that method is not yet in F_Functions_used, it is collected through
     /// M_collect_functions_used. The search stops at the first name match even when that method
     /// was already collected.
     /// </summary>
     public virtual void M_add_ancesting_method(Ref_obj X_F, Ref_obj X_C) {
         if ((CNT_M_add_ancesting_method = CNT_M_add_ancesting_method + 1) == 0) {
         };
         // Starts as a hard link to the none object, so the finally block has a reference to
         // release even when X_C has no methods.
         Ref_obj method = C_Fun.NoneObj_C_Fun.hard_link;
         try {
            // The method count is read once, before the loop starts.
            for (int count = ((C_Type)X_C.Obj).F_Method.Count, index = 0; index < count; index++) {
                method = ((C_Type)X_C.Obj).F_Method[index].Obj.Assign_hard(method);
                // Only index 0 of F_Names is compared, so two methods that differ only in later
                // names count as a match.
                if (((C_Fun)method.Obj).F_Names[0].Equals(((C_Fun)X_F.Obj).F_Names[0])) {
                    if (!F_Functions_used.Contains(method)) {
                        M_collect_functions_used(method);
                    };
                    return;
                };
            };
         } finally  {
            // Releases the hard reference still held on the last method the loop visited.
            method.Ref_dec_hard();
         };
     }
     /// <summary>
     /// Records the classes that method X_F needs: its own class, and the class types of its
     /// parameters, local variables and result. Parameter, local and result types are added
     /// straight to F_Classes_used without scanning their members. M_finish_collecting_classes_used
     /// scans them on a later pass. An enum type adds the class that encloses it, not the enum
     /// itself.
     /// </summary>
     public virtual void M_add_classes_from_method(Ref_obj X_F) {
         if ((CNT_M_add_classes_from_method = CNT_M_add_classes_from_method + 1) == 0) {
         };
         Ref_obj variable = C_Var.NoneObj_C_Var.hard_link;
         try {
             try {
                 string savedIndent = F_indent_c;
                 try {
                     // The marker is added to F_indent_c for the duration of this method, and the
                     // inner finally puts the saved value back.
                     F_indent_c = F_indent_c + "c  ";
                     // A class whose F_Path is empty is not collected. M_collect_class_type_used
                     // would return at once for such a class anyway.
                     if (!F_Classes_used.Contains(((C_Fun)X_F.Obj).M_Class()) && !((C_Type)((C_Fun)X_F.Obj).M_Class().Obj).F_Path.Equals("")) {
                         M_collect_class_type_used(((C_Fun)X_F.Obj).M_Class());
                     };
                     {
                        int paramCount = ((C_Fun)X_F.Obj).F_Param.Count;
                        int index = 0;
                        for (; index < paramCount; index++) {
                            variable = ((C_Fun)X_F.Obj).F_Param[index].Obj.Assign_hard(variable);
                            // Example: a parameter of an enum type declared inside class K adds K,
                            // if K is not already present. A parameter of a plain value kind adds
                            // nothing.
                            if (((C_Type)((C_Var)variable.Obj).F_Type_.Obj).F_Kind == (int) C_Type.E_kind_type.CLASS && !F_Classes_used.Contains(((C_Var)variable.Obj).F_Type_)) {
                                F_Classes_used.Add_obj_hard(((C_Var)variable.Obj).F_Type_);
                            } else if (((C_Type)((C_Var)variable.Obj).F_Type_.Obj).F_Kind == (int) C_Type.E_kind_type.ENUM && !F_Classes_used.Contains(((C_Type)((C_Var)variable.Obj).F_Type_.Obj).F_In_class_)) {
                                F_Classes_used.Add_obj_hard(((C_Type)((C_Var)variable.Obj).F_Type_.Obj).F_In_class_);
                            };
                        };
                     };
                     {
                        int localCount = ((C_Fun)X_F.Obj).F_Local_var.Count;
                        int index = 0;
                        for (; index < localCount; index++) {
                            variable = ((C_Fun)X_F.Obj).F_Local_var[index].Obj.Assign_hard(variable);
                            if (((C_Type)((C_Var)variable.Obj).F_Type_.Obj).F_Kind == (int) C_Type.E_kind_type.CLASS && !F_Classes_used.Contains(((C_Var)variable.Obj).F_Type_)) {
                                F_Classes_used.Add_obj_hard(((C_Var)variable.Obj).F_Type_);
                            } else if (((C_Type)((C_Var)variable.Obj).F_Type_.Obj).F_Kind == (int) C_Type.E_kind_type.ENUM && !F_Classes_used.Contains(((C_Type)((C_Var)variable.Obj).F_Type_.Obj).F_In_class_)) {
                                F_Classes_used.Add_obj_hard(((C_Type)((C_Var)variable.Obj).F_Type_.Obj).F_In_class_);
                            };
                        };
                     };
                     // The result variable follows the same rule as the parameters and locals.
                     // When its type is a class that is already used, the enum branch is tested
                     // but cannot match.
                     if (((C_Type)((C_Var)((C_Fun)X_F.Obj).F_Result.Obj).F_Type_.Obj).F_Kind == (int) C_Type.E_kind_type.CLASS && !F_Classes_used.Contains(((C_Var)((C_Fun)X_F.Obj).F_Result.Obj).F_Type_)) {
                         F_Classes_used.Add_obj_hard(((C_Var)((C_Fun)X_F.Obj).F_Result.Obj).F_Type_);
                     } else if (((C_Type)((C_Var)((C_Fun)X_F.Obj).F_Result.Obj).F_Type_.Obj).F_Kind == (int) C_Type.E_kind_type.ENUM && !F_Classes_used.Contains(((C_Type)((C_Var)((C_Fun)X_F.Obj).F_Result.Obj).F_Type_.Obj).F_In_class_)) {
                         F_Classes_used.Add_obj_hard(((C_Type)((C_Var)((C_Fun)X_F.Obj).F_Result.Obj).F_Type_.Obj).F_In_class_);
                     };
                 } finally  {
                    F_indent_c = savedIndent;
                 };
             } catch (OutOfMemoryException e) {
                // This method does not raise Recursion_counter, so the check reads its caller's
                // depth. At depth 0 or 1 the error is reported and swallowed; deeper, it is passed
                // up.
                AL4_system.Any_exception(e);
                if (AL4_system.Recursion_counter > 1) {
                    throw;
                };
                return;
             };
         } finally  {
            variable.Ref_dec_hard();
         };
     }
     /// <summary>
     /// Repeats a fixed-point pass over F_Classes_used. First it seeds the set with every
     /// non-translation class marked F_Anyway. Then it pulls in each used class's F_Anyway imports,
     /// its base or enclosing class, its constructor and destructor, its field types, its callback
     /// methods, and its method signature types. It calls itself again while the set keeps growing.
     /// It also recomputes F_Has_descendant for every class.
     /// </summary>
     public virtual void M_finish_collecting_classes_used() {
         if ((CNT_M_finish_collecting_classes_used = CNT_M_finish_collecting_classes_used + 1) == 0) {
         };
         // Caps the nesting of this method and M_collect_class_type_used, which share the counter,
         // at 128 levels. Going deeper throws, and the throw is caught below.
         if (AL4_system.Recursion_counter > 128) {
         throw new TooDeepRecursionException();
         };
         AL4_system.Recursion_counter++;
         Ref_obj type = C_Type.NoneObj_C_Type.hard_link;
         int usedCount = 0;
         Ref_obj imported = C_Type.NoneObj_C_Type.hard_link;
         Ref_obj field = C_Var.NoneObj_C_Var.hard_link;
         Ref_obj method = C_Fun.NoneObj_C_Fun.hard_link;
         Ref_obj param = C_Var.NoneObj_C_Var.hard_link;
         try {
             try {
                 string savedIndent = F_indent_c;
                 try {
                     F_indent_c = F_indent_c + "d  ";
                     {
                        // Every flag is cleared before any is set, so a class that has lost all
                        // its descendants reads false afterwards.
                        int classCount = F_All_classes.Count;
                        int classIndex = 0;
                        for (; classIndex < classCount; classIndex++) {
                            type = F_All_classes[classIndex].Obj.Assign_hard(type);
                            ((C_Type)type.Obj.write).F_Has_descendant = false;
                        };
                     };
                     {
                        int classCount = F_All_classes.Count;
                        int classIndex = 0;
                        for (; classIndex < classCount; classIndex++) {
                            type = F_All_classes[classIndex].Obj.Assign_hard(type);
                            // Translation classes neither mark their base as having a descendant
                            // nor seed the used set.
                            if (((C_Type)type.Obj).F_Is_translation) {
                                continue;
                            };
                            if (!AL4_system.Is_none(((C_Type)type.Obj).F_Base_)) {
                                ((C_Type)((C_Type)type.Obj.write).F_Base_.Obj.write).F_Has_descendant = true;
                            };
                            // F_Anyway classes are collected even when nothing refers to them.
                            if (((C_Type)type.Obj).F_Anyway && !F_Classes_used.Contains(type)) {
                                M_collect_class_type_used(type);
                            };
                        };
                     };
                     // Count taken before the scan. Anything the scan adds makes the count larger
                     // than this, which triggers another pass at the end.
                     usedCount = F_Classes_used.Count;
                     {
                        // The bound is fixed here, so classes appended during this loop are not
                        // visited in this pass. They are visited in the recursive pass.
                        int classCount = F_Classes_used.Count;
                        int classIndex = 0;
                        for (; classIndex < classCount; classIndex++) {
                            type = F_Classes_used[classIndex].Obj.Assign_hard(type);
                            string classIndent = F_indent_c;
                            try {
                                // The class name is added to the marker while this class is
                                // handled, and the outer finally restores it.
                                F_indent_c = F_indent_c + ((C_Type)type.Obj).F_Names[0];
                                {
                                    int importCount = ((C_Type)type.Obj).F_Import_.Count;
                                    int importIndex = 0;
                                    for (; importIndex < importCount; importIndex++) {
                                        imported = ((C_Type)type.Obj).F_Import_[importIndex].Obj.Assign_hard(imported);
                                        // Only imports marked F_Anyway are pulled in. Other
                                        // imports are collected only when something refers to
                                        // them.
                                        if (!((C_Type)imported.Obj).F_Anyway) {
                                            continue;
                                        };
                                        string importIndent = F_indent_c;
                                        try {
                                            F_indent_c = F_indent_c + "A";
                                            M_collect_class_type_used(imported);
                                        } finally  {
                                            F_indent_c = importIndent;
                                        };
                                    };
                                };
                                // The enclosing class is added only when there is no base class,
                                // or the base is already present. Both are added directly, without
                                // scanning their members, so their members are reached on the next
                                // pass.
                                if (!AL4_system.Is_none(((C_Type)type.Obj).F_Base_) && !F_Classes_used.Contains(((C_Type)type.Obj).F_Base_)) {
                                    F_Classes_used.Add_obj_hard(((C_Type)type.Obj).F_Base_);
                                } else if (!AL4_system.Is_none(((C_Type)type.Obj).F_In_class_) && !F_Classes_used.Contains(((C_Type)type.Obj).F_In_class_)) {
                                    F_Classes_used.Add_obj_hard(((C_Type)type.Obj).F_In_class_);
                                };
                                string constructIndent = F_indent_c;
                                try {
                                    F_indent_c = F_indent_c + "1";
                                    // The constructor and destructor are collected for every used
                                    // class, whether or not any code calls them.
                                    M_collect_functions_used(((C_Type)type.Obj).F_Construct);
                                } finally  {
                                    F_indent_c = constructIndent;
                                };
                                string destructIndent = F_indent_c;
                                try {
                                    F_indent_c = F_indent_c + "2";
                                    M_collect_functions_used(((C_Type)type.Obj).F_Destruct);
                                } finally  {
                                    F_indent_c = destructIndent;
                                };
                                {
                                    int fieldCount = ((C_Type)type.Obj).F_Field.Count;
                                    int fieldIndex = 0;
                                    for (; fieldIndex < fieldCount; fieldIndex++) {
                                        field = ((C_Type)type.Obj).F_Field[fieldIndex].Obj.Assign_hard(field);
                                        // Only class, string and enum field types are passed on.
                                        // Other kinds are skipped.
                                        if (!new FixAInt(new int[]{(int) C_Type.E_kind_type.CLASS, (int) C_Type.E_kind_type.STR, (int) C_Type.E_kind_type.ENUM}).Contains(((C_Type)((C_Var)field.Obj).F_Type_.Obj).F_Kind)) {
                                            continue;
                                        };
                                        M_collect_class_type_used(((C_Var)field.Obj).F_Type_);
                                    };
                                };
                                {
                                    int methodCount = ((C_Type)type.Obj).F_Method.Count;
                                    int methodIndex = 0;
                                    for (; methodIndex < methodCount; methodIndex++) {
                                        method = ((C_Type)type.Obj).F_Method[methodIndex].Obj.Assign_hard(method);
                                        // A method that is a callback itself or through any
                                        // ancestor is kept, because nothing in the program's own
                                        // calls may reach it.
                                        if (M_is_callback(method)) {
                                            M_collect_functions_used(method);
                                        };
                                        // Result and parameter types are passed to
                                        // M_collect_class_type_used for every method, used or not,
                                        // so classes appearing only in signatures are still
                                        // collected.
                                        M_collect_class_type_used(((C_Var)((C_Fun)method.Obj).F_Result.Obj).F_Type_);
                                        {
                                            int paramCount = ((C_Fun)method.Obj).F_Param.Count;
                                            int paramIndex = 0;
                                            for (; paramIndex < paramCount; paramIndex++) {
                                                param = ((C_Fun)method.Obj).F_Param[paramIndex].Obj.Assign_hard(param);
                                                M_collect_class_type_used(((C_Var)param.Obj).F_Type_);
                                            };
                                        };
                                    };
                                };
                                // Non-F_Anyway classes finish here. F_Anyway classes are also
                                // passed to M_collect_class_type_used under the marker "3".
                                if (!((C_Type)type.Obj).F_Anyway) {
                                    continue;
                                };
                                string anywayIndent = F_indent_c;
                                try {
                                    F_indent_c = F_indent_c + "3";
                                    M_collect_class_type_used(type);
                                } finally  {
                                    F_indent_c = anywayIndent;
                                };
                            } finally  {
                                F_indent_c = classIndent;
                            };
                        };
                     };
                     // Example: the scan starts with 5 classes, and a base class and a field type
                     // are added, so the count becomes 7. 7 > 5, so another full pass runs from
                     // index 0. The recursion ends once a pass adds nothing.
                     if (F_Classes_used.Count > usedCount) {
                         M_finish_collecting_classes_used();
                     };
                 } finally  {
                     F_indent_c = savedIndent;
                 };
             } catch (OutOfMemoryException e) {
                // The counter has not yet been lowered when a catch runs, so the outermost call
                // sees 1. It reports the error and returns. Nested calls see more than 1 and
                // rethrow, so a deep overflow unwinds to the outermost call.
                AL4_system.Any_exception(e);
                if (AL4_system.Recursion_counter > 1) {
                    throw;
                };
                return;
             } catch (TooDeepRecursionException e) {
                AL4_system.Any_exception(e);
                if (AL4_system.Recursion_counter > 1) {
                    throw;
                };
                return;
             };
         } finally  {
             // Runs on every exit, including the early returns in the catch blocks, so the counter
             // always returns to its value on entry.
             AL4_system.Recursion_counter--;
            type.Ref_dec_hard();
            imported.Ref_dec_hard();
            field.Ref_dec_hard();
            method.Ref_dec_hard();
            param.Ref_dec_hard();
         };
     }
     /// <summary>
     /// Reports whether X_M, or any method in its F_Ancestor_ chain, carries the CALLBACK modifier.
     /// It stops at the first match or at the first none link.
     /// </summary>
     public static bool M_is_callback(Ref_obj X_M) {
         if ((CNT_M_is_callback = CNT_M_is_callback + 1) == 0) {
         };
         bool result = false;
         Ref_obj fun = C_Fun.NoneObj_C_Fun.hard_link;
         int step;
         try {
             fun = X_M.Obj.Assign_hard(fun);
             {
                int first = 0;
                // The bound only keeps the loop finite. In practice the walk ends when the
                // ancestor chain reaches none.
                int last = int.MaxValue - 1;
                step = first;
                for (; step <= last; step++) {
                    if (AL4_system.Is_none(fun)) {
                        return result;
                    };
                    if (((C_Fun)fun.Obj).F_Modifiers[(int) C_Fun.E_fun_mod.CALLBACK]) {
                        result = true;
                        return result;
                    };
                    // Moves to the overridden ancestor. The root method's ancestor is the none
                    // object, which ends the walk on the next step.
                    fun = ((C_Fun)fun.Obj).F_Ancestor_.Obj.Assign_hard(fun);
                };
             };
         } finally  {
             fun.Ref_dec_hard();
         };
         return result;
     }
     /// <summary>
     /// Adds class X_T to F_Classes_used and pulls in what it needs: constructor, destructor, class
     /// and enum field types, the targets named in its methods' F_Depends lists and, when
     /// debugging, trap accessors. For an enum it adds the enclosing class instead. Other kinds,
     /// and types with an empty F_Path, add nothing.
     /// </summary>
     public virtual void M_collect_class_type_used(Ref_obj X_T) {
         if ((CNT_M_collect_class_type_used = CNT_M_collect_class_type_used + 1) == 0) {
         };
         if (AL4_system.Recursion_counter > 128) {
         throw new TooDeepRecursionException();
         };
         AL4_system.Recursion_counter++;
         Ref_obj field = C_Var.NoneObj_C_Var.hard_link;
         Ref_obj method = C_Fun.NoneObj_C_Fun.hard_link;
         string dependency = "";
         try {
             try {
                 // Returning here still passes through the outer finally, so Recursion_counter is
                 // lowered again.
                 if (((C_Type)X_T.Obj).F_Path.Equals("")) {
                     return;
                 };
                 string savedIndent = F_indent_c;
                 try {
                     F_indent_c = F_indent_c + "e  ";
                     if (((C_Type)X_T.Obj).F_Kind == (int) C_Type.E_kind_type.CLASS && !F_Classes_used.Contains(X_T)) {
                         // The class is added before its members are scanned. A field whose type
                         // refers back to X_T then finds it present, and the recursion stops.
                         F_Classes_used.Add_obj_hard(X_T);
                         string constructIndent = F_indent_c;
                         try {
                             F_indent_c = F_indent_c + "1";
                             M_collect_functions_used(((C_Type)X_T.Obj).F_Construct);
                         } finally  {
                             F_indent_c = constructIndent;
                         };
                         string destructIndent = F_indent_c;
                         try {
                             F_indent_c = F_indent_c + "2";
                             M_collect_functions_used(((C_Type)X_T.Obj).F_Destruct);
                         } finally  {
                             F_indent_c = destructIndent;
                         };
                         string fieldIndent = F_indent_c;
                         try {
                             F_indent_c = F_indent_c + "3";
                             {
                                int fieldCount = ((C_Type)X_T.Obj).F_Field.Count;
                                int fieldIndex = 0;
                                for (; fieldIndex < fieldCount; fieldIndex++) {
                                    field = ((C_Type)X_T.Obj).F_Field[fieldIndex].Obj.Assign_hard(field);
                                    // Only class and enum field types are followed. String fields
                                    // are not, unlike in M_finish_collecting_classes_used.
                                    if (new FixAInt(new int[]{(int) C_Type.E_kind_type.CLASS, (int) C_Type.E_kind_type.ENUM}).Contains(((C_Type)((C_Var)field.Obj).F_Type_.Obj).F_Kind)) {
                                        M_collect_class_type_used(((C_Var)field.Obj).F_Type_);
                                    };
                                };
                             };
                         } finally  {
                             F_indent_c = fieldIndent;
                         };
                         string methodIndent = F_indent_c;
                         try {
                             F_indent_c = F_indent_c + "4";
                             {
                                int methodCount = ((C_Type)X_T.Obj).F_Method.Count;
                                int methodIndex = 0;
                                for (; methodIndex < methodCount; methodIndex++) {
                                    method = ((C_Type)X_T.Obj).F_Method[methodIndex].Obj.Assign_hard(method);
                                    // Methods without declared dependencies are skipped before the
                                    // current class and parser line are swapped.
                                    if (((C_Fun)method.Obj).F_Depends.Count == 0) {
                                        continue;
                                    };
                                    // F_Current_class and its parser's F_Line are set to this
                                    // class and the method's start line while the dependencies are
                                    // resolved. Each is put back in its own finally, the line
                                    // before the class, so the restored line is written to the
                                    // parser of X_T.
                                    Ref_obj savedClass = F_Current_class;
                                    try {
                                        F_Current_class = X_T.Obj.Assign_hard(F_Current_class);
                                        int savedLine = ((C_Parser)((C_Type)F_Current_class.Obj).F_Parse.Obj).F_Line;
                                        try {
                                            ((C_Parser)((C_Type)F_Current_class.Obj.write).F_Parse.Obj.write).F_Line = ((C_Fun)method.Obj).F_Line_start;
                                            {
                                               int dependCount = ((C_Fun)method.Obj).F_Depends.Count;
                                               int dependIndex = 0;
                                               for (; dependIndex < dependCount; dependIndex++) {
                                                   dependency = ((C_Fun)method.Obj).F_Depends[dependIndex];
                                                   // Each entry is a type name, or a type and function
                                                   // separated by a dot, resolved from X_T.
                                                   M_collect_class_depending_on(dependency, X_T);
                                               };
                                            };
                                        } finally  {
                                            ((C_Parser)((C_Type)F_Current_class.Obj.write).F_Parse.Obj.write).F_Line = savedLine;
                                        };
                                    } finally  {
                                        // Puts the previous current class back even if resolving a
                                        // dependency throws.
                                        F_Current_class = savedClass.Obj.Assign_hard(F_Current_class);
                                    };
                                };
                             };
                         } finally  {
                             F_indent_c = methodIndent;
                         };
                         string trapIndent = F_indent_c;
                         try {
                             F_indent_c = F_indent_c + "5";
                             {
                                int fieldCount = ((C_Type)X_T.Obj).F_Field.Count;
                                int fieldIndex = 0;
                                for (; fieldIndex < fieldCount; fieldIndex++) {
                                    field = ((C_Type)X_T.Obj).F_Field[fieldIndex].Obj.Assign_hard(field);
                                    // Without debugging, the loop exits on its first field, so no
                                    // trap accessor is collected.
                                    if (!F_Debugging) {
                                        break;
                                    };
                                    // Only TRAP fields have read and write accessors to collect,
                                    // and each accessor is collected only when it is set.
                                    if (!((C_Var)field.Obj).F_Modifier[(int) C_Var.E_var_mod.TRAP]) {
                                        continue;
                                    };
                                    if (!AL4_system.Is_none(((C_Var)field.Obj).F_Trap_read_)) {
                                        M_collect_functions_used(((C_Var)field.Obj).F_Trap_read_);
                                    };
                                    if (!AL4_system.Is_none(((C_Var)field.Obj).F_Trap_write_)) {
                                        M_collect_functions_used(((C_Var)field.Obj).F_Trap_write_);
                                    };
                                };
                             };
                         } finally  {
                             F_indent_c = trapIndent;
                         };
                     };
                     // An enum is never added itself. Its enclosing class is added directly, and
                     // its members are scanned by the next pass of
                     // M_finish_collecting_classes_used.
                     if (((C_Type)X_T.Obj).F_Kind == (int) C_Type.E_kind_type.ENUM && !F_Classes_used.Contains(((C_Type)X_T.Obj).F_In_class_)) {
                         F_Classes_used.Add_obj_hard(((C_Type)X_T.Obj).F_In_class_);
                     };
                 } finally  {
                     F_indent_c = savedIndent;
                 };
             } catch (OutOfMemoryException e) {
                AL4_system.Any_exception(e);
                if (AL4_system.Recursion_counter > 1) {
                    throw;
                };
                return;
             } catch (TooDeepRecursionException e) {
                // Same rule as in M_finish_collecting_classes_used: rethrow while nested, report
                // and stop at the outermost level.
                AL4_system.Any_exception(e);
                if (AL4_system.Recursion_counter > 1) {
                    throw;
                };
                return;
             };
         } finally  {
             AL4_system.Recursion_counter--;
            field.Ref_dec_hard();
            method.Ref_dec_hard();
         };
     }
     /// <summary>
     /// Resolves one dependency string X_D as seen from class X_Search_in. It collects the named
     /// type and, when X_D also names a function after a dot, that function too.
     /// </summary>
     public virtual void M_collect_class_depending_on(string X_D, Ref_obj X_Search_in) {
         if ((CNT_M_collect_class_depending_on = CNT_M_collect_class_depending_on + 1) == 0) {
         };
         string typeName = "";
         int dotPos = 0;
         string funName = "";
         Ref_obj type = C_Type.NoneObj_C_Type.hard_link;
         Ref_obj fun = C_Fun.NoneObj_C_Fun.hard_link;
         try {
            string savedIndent = F_indent_c;
            try {
               F_indent_c = F_indent_c + "g  ";
               typeName = X_D;
               // The text before the dot becomes the type name and the text after it the function
               // name. For example, "A.f" gives type "A" and function "f". Without a dot, the
               // whole string is the type name and funName stays empty.
               if (X_D.Contains(".")) {
                  dotPos = AL4_system.Find_str(X_D, ".");
                  funName = AL4_system.Substring(X_D, dotPos + 1, X_D.Length - 1);
                  typeName = AL4_system.Substring(X_D, 0, dotPos - 1);
               };
               // The type name is looked up through M_Find_type on X_Search_in, so names are
               // resolved as seen from that class.
               type = ((C_Type)X_Search_in.Obj).M_Find_type(typeName).Obj.Assign_hard(type);
               M_collect_class_type_used(type);
               // A bare type dependency needs no function lookup.
               if (funName.Equals("")) {
                  return;
               };
               // The function is looked up on the resolved type, with true passed as M_Find_fun's
               // second argument.
               fun = ((C_Type)type.Obj).M_Find_fun(funName, true).Obj.Assign_hard(fun);
               M_collect_functions_used(fun);
            } finally  {
               F_indent_c = savedIndent;
            };
         } finally  {
            type.Ref_dec_hard();
            fun.Ref_dec_hard();
         };
     }
     /// <summary>
     /// Removes every static, non-native, non-callback method that is absent from F_Functions_used.
     /// It stops removing once the R1 count or the combined R0 to R4 count reaches the limit
     /// M_Maximum_op returns. Each removal is counted, reported and has its references removed.
     /// </summary>
     public virtual void M_remove_unused_static_functions() {
         if ((CNT_M_remove_unused_static_functions = CNT_M_remove_unused_static_functions + 1) == 0) {
         };
         Ref_obj type = C_Type.NoneObj_C_Type.hard_link;
         int methodIndex = 0;
         Ref_obj method = C_Fun.NoneObj_C_Fun.hard_link;
         try {
            {
               int classCount = F_All_classes.Count;
               int classIndex = 0;
               for (; classIndex < classCount; classIndex++) {
                  type = F_All_classes[classIndex].Obj.Assign_hard(type);
                  {
                     int last = ((C_Type)type.Obj).F_Method.Count - 1;
                     int first = 0;
                     methodIndex = last;
                     // Methods are visited from the last index to the first.
                     for (; methodIndex >= first; methodIndex--) {
                        method = ((C_Type)type.Obj).F_Method[methodIndex].Obj.Assign_hard(method);
                        // Methods whose F_Final_name is "-" are skipped before any other test.
                        if (((C_Fun)method.Obj).F_Final_name.Equals("-")) {
                            continue;
                        };
                        // Example: with an R1 limit of 3 and two removals already done, one more
                        // is allowed. After it F_Count_R1 is 3, and no further method passes this
                        // test in any class.
                        if (((C_Fun)method.Obj).F_Modifiers[(int) C_Fun.E_fun_mod.STATIC] && !((C_Fun)method.Obj).F_Modifiers[(int) C_Fun.E_fun_mod.NATIVE] && !F_Functions_used.Contains(method) && !((C_Fun)method.Obj).F_Modifiers[(int) C_Fun.E_fun_mod.CALLBACK] && F_Count_R1 < M_Maximum_op("R1") && F_Count_R0 + F_Count_R1 + F_Count_R2 + F_Count_R3 + F_Count_R4 < M_Maximum_op("R")) {
                            F_count_removed_static_f = F_count_removed_static_f + 1;
                            M_Console_color(0 + 11);
                            M_report_remove_method(method, "R1", F_Count_R1);
                            F_Count_R1++;
                            F_Optimizations_count++;
                            // This method counts the removal and leaves reference removal to
                            // M_remove_references_to_method. It does not set F_Removed.
                            M_remove_references_to_method(method);
                        };
                     };
                  };
               };
            };
         } finally  {
            type.Ref_dec_hard();
            method.Ref_dec_hard();
         };
     }
     /// <summary>
     /// Removes unused static native methods in three phases over the non-F_Anyway classes. First
     /// it picks candidates, then it collects everything reachable from methods still in use, then
     /// it removes the candidates nothing reached. F_Functions_used is copied first and restored at
     /// the end, so the collection in the middle phase does not last beyond this call.
     /// </summary>
     public virtual void M_remove_unused_native_functions() {
         if ((CNT_M_remove_unused_native_functions = CNT_M_remove_unused_native_functions + 1) == 0) {
         };
         DynAObj savedUsed = new DynAObj(C_Fun.NoneObj_C_Fun.hard_link);
         Ref_obj fun = C_Fun.NoneObj_C_Fun.hard_link;
         DynAObj toRemove = new DynAObj(C_Fun.NoneObj_C_Fun.hard_link);
         Ref_obj type = C_Type.NoneObj_C_Type.hard_link;
         int methodIndex = 0;
         Ref_obj method = C_Fun.NoneObj_C_Fun.hard_link;
         try {
           try {
             {
                // The copy lets the functions the middle phase adds to F_Functions_used be
                // discarded afterwards.
                savedUsed.Clear();
                int usedCount = F_Functions_used.Count;
                int usedIndex = 0;
                for (; usedIndex < usedCount; usedIndex++) {
                    fun = F_Functions_used[usedIndex].Obj.Assign_hard(fun);
                    savedUsed.Add_obj_hard(fun);
                };
             };
             toRemove.Clear();
             {
                int classCount = F_All_classes.Count;
                int classIndex = 0;
                for (; classIndex < classCount; classIndex++) {
                    type = F_All_classes[classIndex].Obj.Assign_hard(type);
                    // Methods of F_Anyway classes are never removed here.
                    if (((C_Type)type.Obj).F_Anyway) {
                        continue;
                    };
                    {
                       int last = ((C_Type)type.Obj).F_Method.Count - 1;
                       int first = 0;
                       methodIndex = last;
                       for (; methodIndex >= first; methodIndex--) {
                           method = ((C_Type)type.Obj).F_Method[methodIndex].Obj.Assign_hard(method);
                           if (((C_Fun)method.Obj).F_Final_name.Equals("-")) {
                               continue;
                           };
                           // Methods with declared dependencies, methods already removed, methods
                           // with a positive usage count, and methods already chosen are not
                           // candidates.
                           if (((C_Fun)method.Obj).F_Depends.Count > 0) {
                               continue;
                           };
                           if (((C_Fun)method.Obj).F_Removed) {
                               continue;
                           };
                           if (((C_Fun)method.Obj).F_Usage_count > 0) {
                               continue;
                           };
                           if (toRemove.Contains(method)) {
                               continue;
                           };
                           // F_Count_R2 is only raised in the third phase, so every candidate in
                           // this phase is tested against the count as it stood on entry.
                           if (((C_Fun)method.Obj).F_Modifiers[(int) C_Fun.E_fun_mod.STATIC] && ((C_Fun)method.Obj).F_Modifiers[(int) C_Fun.E_fun_mod.NATIVE] && !F_Functions_used.Contains(method) && !((C_Fun)method.Obj).F_Final_name.Equals("-") && F_Count_R2 < M_Maximum_op("R2") && F_Count_R0 + F_Count_R1 + F_Count_R2 + F_Count_R3 + F_Count_R4 < M_Maximum_op("R")) {
                               toRemove.Add_obj_hard(method);
                           };
                       };
                    };
                };
             };
             {
                int classCount = F_All_classes.Count;
                int classIndex = 0;
                for (; classIndex < classCount; classIndex++) {
                    type = F_All_classes[classIndex].Obj.Assign_hard(type);
                    if (((C_Type)type.Obj).F_Anyway) {
                        continue;
                    };
                    {
                       int last = ((C_Type)type.Obj).F_Method.Count - 1;
                       int first = 0;
                       methodIndex = last;
                       for (; methodIndex >= first; methodIndex--) {
                           method = ((C_Type)type.Obj).F_Method[methodIndex].Obj.Assign_hard(method);
                           if (((C_Fun)method.Obj).F_Removed) {
                               continue;
                           };
                           // Only methods that are still present and both used and referenced are
                           // followed. Whatever they reach is added to F_Functions_used, which
                           // protects those candidates in the next phase.
                           if (((C_Fun)method.Obj).F_Usage_count == 0 || ((C_Fun)method.Obj).F_Count_ref == 0) {
                               continue;
                           };
                           // Candidates are not followed, so a candidate reached only from another
                           // candidate can still be removed.
                           if (!toRemove.Contains(method)) {
                               M_collect_functions_used(method);
                           };
                       };
                    };
                };
             };
             {
                int classCount = F_All_classes.Count;
                int classIndex = 0;
                for (; classIndex < classCount; classIndex++) {
                    type = F_All_classes[classIndex].Obj.Assign_hard(type);
                    if (((C_Type)type.Obj).F_Anyway) {
                        continue;
                    };
                    {
                       int last = ((C_Type)type.Obj).F_Method.Count - 1;
                       int first = 0;
                       methodIndex = last;
                       for (; methodIndex >= first; methodIndex--) {
                           method = ((C_Type)type.Obj).F_Method[methodIndex].Obj.Assign_hard(method);
                           // A candidate is removed only if the middle phase did not reach it.
                           if (F_Functions_used.Contains(method) || !toRemove.Contains(method)) {
                               continue;
                           };
                           ((C_Fun)method.Obj.write).F_Removed = true;
                           // Marks the removal so the method is skipped later, then counts it,
                           // reports it and removes its references.
                           M_Console_color(0 + 14);
                           M_report_remove_method(method, "R2", F_Count_R2);
                           F_Count_R2++;
                           F_Optimizations_count++;
                           M_remove_references_to_method(method);
                       };
                    };
                };
             };
             // Restores the copy taken on entry, discarding the functions the middle phase added.
             F_Functions_used.Clear();
             {
                int savedCount = savedUsed.Count;
                int savedIndex = 0;
                for (; savedIndex < savedCount; savedIndex++) {
                    fun = savedUsed[savedIndex].Obj.Assign_hard(fun);
                    F_Functions_used.Add_obj_hard(fun);
                };
             };
           } catch (OutOfMemoryException e) {
              AL4_system.Any_exception(e);
              if (AL4_system.Recursion_counter > 1) {
                  throw;
              };
              return;
           };
         } finally  {
            // Runs on every exit, including the early return after an out-of-memory error. It
            // releases the hard references held by both temporary lists and the loop variables.
            savedUsed.Release_objects_hard();
            fun.Ref_dec_hard();
            toRemove.Release_objects_hard();
            type.Ref_dec_hard();
            method.Ref_dec_hard();
         };
     }
}
}
