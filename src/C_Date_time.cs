using AL4;

namespace AL4_project
{
    /// <summary>
    /// Runtime class for Date_time. M_Now and M_Milliseconds_diff time the compiler's stages; the
    /// other methods return a fixed value, so callers get no real file or size data from them.
    /// </summary>
    public class C_Date_time : AL4_object
    {
        public static Noneclass_C_Date_time NoneObj_C_Date_time;
        public static Noneclass_C_Date_time DummyObj_C_Date_time;
        public C_Date_time Write
        {
            get { return (C_Date_time)write; }
            set { write = value; }
        }
        public static Ref_obj New()
        {
            C_Date_time O = new C_Date_time ();
            O.hard_link = new Ref_obj (O, 2);
            O.weak_link = new Ref_obj (O, 1);
            O.Write = O;
            return O.hard_link;
        }

        // creates a new object of class Date_time, initializes it and
        // checks its ownership
        public static Ref_obj New_owned (Ref_obj owner)
        {
            Ref_obj O = New ();
            O.Obj.Owned_by (owner);
            return O; // returns hard link to the object just created
        }


        public static void init_class_C_Date_time()
        {
            // Builds the shared NONE instance and a separate dummy, then points the NONE object's
            // write reference at the dummy rather than at itself.
            NoneObj_C_Date_time = (Noneclass_C_Date_time)Noneclass_C_Date_time.New ().Obj;
            DummyObj_C_Date_time = (Noneclass_C_Date_time)Noneclass_C_Date_time.New ().Obj;
            NoneObj_C_Date_time.write = DummyObj_C_Date_time;
        }

        public override AL4_object NONE_base_obj()
        {
            return null;
        }
        public override Ref_obj NONE_obj_instance()
        {
            return NoneObj_C_Date_time.hard_link;
        }

        public static string[] Names_E_date_time = new string[ 1 ]
        { "'DUMMY'"
        };
        public static FixAStr DATA = new FixAStr (new string[ 1 ]
        { ""
        });
        private static int CNT_M_Now;
        /// <summary>
        /// A time stamp in milliseconds (the system's tick count); only the difference of two
        /// stamps means anything, see M_Milliseconds_diff.
        /// </summary>
        public static int M_Now()
        {
            // Counts calls; the empty branch runs only if the counter wraps to zero.
            if ((CNT_M_Now = CNT_M_Now + 1) == 0) { }
            int Result = 0;
            Result = System.Environment.TickCount;
            return Result;
        }

        private static int CNT_M_Milliseconds_diff;
        /// <summary>
        /// The milliseconds from stamp X_B to the later stamp X_A, both taken with M_Now. The int
        /// subtraction wraps, so a tick count that turned over between them still gives the time.
        /// </summary>
        public static double M_Milliseconds_diff(int X_A, int X_B)
        {
            if ((CNT_M_Milliseconds_diff = CNT_M_Milliseconds_diff + 1) == 0) { }
            double Result = 0.0e0;
            Result = X_A - X_B;
            return Result;
        }

        private static int CNT_M_File_info;
        public static Ref_obj M_File_info(string X_File_name)
        {
            if ((CNT_M_File_info = CNT_M_File_info + 1) == 0) { }
            // Always returns the NONE Date_time link, so callers should test the result with
            // Is_none before using it.
            Ref_obj Result = NoneObj_C_Date_time.hard_link;
            try
            {
                return Result;
            }
            finally { }
        }

        private static int CNT_M_Int;
        /// <summary>
        /// Ignores X_R and always returns -1, with no rounding done.
        /// </summary>
        public static int M_Int(double X_R)
        {
            if ((CNT_M_Int = CNT_M_Int + 1) == 0) { }
            int Result = 0;
            Result = -1;
            return Result;
        }

        private static int CNT_M_Size;
        /// <summary>
        /// Returns -1024.0 on a real object; the NONE subclass overrides it to return 0.0.
        /// </summary>
        public virtual double M_Size()
        {
            if ((CNT_M_Size = CNT_M_Size + 1) == 0) { }
            double Result = 0.0e0;
            Result = -1024.0e0;
            return Result;
        }

    }

    public class Noneclass_C_Date_time : C_Date_time
    {
        public override void Erase()
        {
        }

        public static new Ref_obj New()
        {
            Noneclass_C_Date_time O = new Noneclass_C_Date_time ();
            O.hard_link = new Ref_obj (O, 2);
            O.weak_link = new Ref_obj (O, 1);
            O.Write = O;
            return O.hard_link;
        }
        public void Init_none()
        {
            Noneclass_C_Date_time X = this;
            X.Is_NONE_object = true;
        }
        /// <summary>
        /// The NONE object reports a size of zero instead of the base value.
        /// </summary>
        public override double M_Size()
        {
            return 0.0e0;
        }

    }
}
