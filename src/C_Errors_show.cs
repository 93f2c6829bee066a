/*
 * Passes error and warning messages to a compiler object, and skips the call when
 * AL4_system.Is_none reports the given compiler as none. Each object is made by New with a hard
 * and a weak link back to itself. init_class_C_Errors_show builds the shared none and dummy
 * objects and must run before NONE_obj_instance is used.
 */
using AL4;

namespace AL4_project
{
    public class C_Errors_show : AL4_object
    {
        public static Noneclass_C_Errors_show NoneObj_C_Errors_show;
        public static Noneclass_C_Errors_show DummyObj_C_Errors_show;
        public C_Errors_show Write
        {
            get { return (C_Errors_show)write; }
            set { write = value; }
        }
        public static Ref_obj New()
        {
            C_Errors_show O = new C_Errors_show ();
            // The hard link is made with 2 and the weak link with 1; New hands back the hard link,
            // so callers reach the object through it.
            O.hard_link = new Ref_obj (O, 2);
            O.weak_link = new Ref_obj (O, 1);
            O.Write = O;
            return O.hard_link;
        }

        // creates a new object of class Errors_show, initializes it and
        // checks its ownership
        public static Ref_obj New_owned (Ref_obj owner)
        {
            Ref_obj O = New ();
            O.Obj.Owned_by (owner);
            return O; // returns hard link to the object just created
        }


        /// <summary>
        /// Until this runs, NoneObj_C_Errors_show is null and NONE_obj_instance throws a
        /// NullReferenceException.
        /// </summary>
        public static void init_class_C_Errors_show()
        {
            NoneObj_C_Errors_show = (Noneclass_C_Errors_show)Noneclass_C_Errors_show.New ().Obj;
            DummyObj_C_Errors_show = (Noneclass_C_Errors_show)Noneclass_C_Errors_show.New ().Obj;
            // Unlike New, which points write at the object itself, the none object's write points
            // at the separate dummy object.
            NoneObj_C_Errors_show.write = DummyObj_C_Errors_show;
        }

        public override AL4_object NONE_base_obj()
        {
            return null;
        }
        public override Ref_obj NONE_obj_instance()
        {
            return NoneObj_C_Errors_show.hard_link;
        }

        public static FixAStr DATA = new FixAStr (new string[ 4 ]
        { "*/",
          "",
          "",
          ""
        });
        private static int CNT_M_Err;
        public static void M_Err(Ref_obj X_C, string X_M)
        {
            // The empty if only counts calls; the counter is an int and wraps on overflow.
            if ((CNT_M_Err = CNT_M_Err + 1) == 0) { }
            if (!(AL4_system.Is_none (X_C)))
            {
                ((C_Compiler)AL4_system.As_obj (X_C, C_Compiler.NoneObj_C_Compiler.hard_link).Obj).M_Error (X_M);
            }
        }

        private static int CNT_M_Warn;
        public static void M_Warn(Ref_obj X_C, string X_M)
        {
            if ((CNT_M_Warn = CNT_M_Warn + 1) == 0) { }
            // Same flow as M_Err, but routed to the compiler's M_Warning instead of M_Error.
            if (!(AL4_system.Is_none (X_C)))
            {
                ((C_Compiler)AL4_system.As_obj (X_C, C_Compiler.NoneObj_C_Compiler.hard_link).Obj).M_Warning (X_M);
            }
        }

    }

    public class Noneclass_C_Errors_show : C_Errors_show
    {
        public override void Erase()
        {
        }

        public static new Ref_obj New()
        {
            Noneclass_C_Errors_show O = new Noneclass_C_Errors_show ();
            O.hard_link = new Ref_obj (O, 2);
            O.weak_link = new Ref_obj (O, 1);
            O.Write = O;
            return O.hard_link;
        }
        public void Init_none()
        {
            Noneclass_C_Errors_show X = this;
            X.Is_NONE_object = true;
        }

    }
}
