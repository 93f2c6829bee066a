/*
 * Supplies a placeholder variant of C_Collect_native_functions whose other overridden methods do
 * nothing and whose derivation check always returns false. New builds the instance with its hard
 * and weak reference wrappers and returns the hard one. Init_none then marks it as the none object
 * and fills its fields with empty arrays or other classes' none objects.
 */
namespace AL4_project {
    //! AL4 Class: Collect native functions.

    public class Noneclass_C_Collect_native_functions : C_Collect_native_functions {

        // Destructor of AL4 Class.
        public override void Erase () {
        }


        //! Allocate, assign 0 (to created), and return.

        public static AL4.Ref_obj New () {
            Noneclass_C_Collect_native_functions i = new Noneclass_C_Collect_native_functions ();
            i.hard_link = new AL4.Ref_obj (i, 2);
            i.weak_link = new AL4.Ref_obj (i, 1);
            i.Write = i;
            // Callers receive the hard link, while the weak link stays stored on the instance.
            return i.hard_link;
        }

        //! Init AL4 Class: Collect native functions.

        public void Init_none () {
            Noneclass_C_Collect_native_functions i = this;
            i.Is_NONE_object = true;
            i.F_Generator_ = C_Generator.NoneObj_C_Generator.hard_link;
            i.F_Code = new AL4.DynAStr ();
            i.F_Table_native_f = 
                new AL4.DynAObj (C_Fun.NoneObj_C_Fun.hard_link);
            i.F_Decl = new AL4.DynAStr ();
            i.F_Back = new AL4.DynAStr ();
            i.F_Table_callback_f = 
                new AL4.DynAObj (C_Fun.NoneObj_C_Fun.hard_link);
            i.F_Callback_decl = new AL4.DynAStr ();
        }

        // Constructor of AL4 Class.

        public override void M__Construct () {
        }

        public override void M_build_tables () {
        }

        public override bool M_derived_from (AL4.Ref_obj X_Class,
                                             string X_From) {
            // For the none object no class counts as derived, whatever X_Class and X_From hold.
            return false;
        }

        public override void M_body_function (AL4.Ref_obj X_F) {
        }

        public override void M_update_fields_shadow_obj (AL4.Ref_obj X_Class,
                                                        bool X_Top) {
        }

        public override void M_code_call_native (AL4.Ref_obj X_F) {
        }

        public override void M_call_get_shadow_nested (string X_V,
                                                       AL4.Ref_obj X_T) {
        }
    }
}
