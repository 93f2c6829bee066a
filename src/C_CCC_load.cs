/*
 * Defines an object that holds a compiler reference and a path string, and sets up shared none and
 * dummy placeholder instances that stand in for an absent object. New builds a live instance whose
 * Write points at itself, with none or empty field defaults. init_class_C_CCC_load must run before
 * NoneObj_C_CCC_load is used, and C_Compiler's none object must exist before New runs. The load
 * methods here only count their calls, and the none subclass overrides them so they do nothing.
 */
namespace AL4_project
{
	using AL4;

	public class C_CCC_load : AL4.AL4_object
	{
		public static Noneclass_C_CCC_load NoneObj_C_CCC_load;
		public static Noneclass_C_CCC_load DummyObj_C_CCC_load;
		public AL4.Ref_obj F_Compiler_;
		public string F_Path_ccc = "";
		public static AL4.FixAStr DATA = new AL4.FixAStr(new string[2] {"*/", ""});
		private static int CNT_M_Load_ccc;
		private static int CNT_M_Load_ccc_2;
		private static int CNT_M_Restore_structure_fields_types;
		private static int CNT_M_Renew_file_time;

		public new C_CCC_load Write
		{
			get { return (C_CCC_load) write; }
			set { write = value; }
		}

		/// <summary>
		/// Write starts out pointing at the object itself. F_Compiler_ gets C_Compiler's none link
		/// rather than null, so C_Compiler.NoneObj_C_Compiler must already be set or this throws.
		/// </summary>
		public static AL4.Ref_obj New()
		{
			C_CCC_load NEW__ = new C_CCC_load();
			NEW__.hard_link = new AL4.Ref_obj(NEW__, 2);
			NEW__.weak_link = new AL4.Ref_obj(NEW__, 1);
			NEW__.Write = NEW__;
			NEW__.F_Compiler_ = C_Compiler.NoneObj_C_Compiler.hard_link;
			NEW__.F_Path_ccc = "";
			return NEW__.hard_link;
		} // End of New

		public static AL4.Ref_obj New_owned(AL4.Ref_obj owner)
		{
			AL4.Ref_obj i = New();
			i.Obj.Owned_by(owner);
			return i;
		} // End of New_owned

		public static void init_class_C_CCC_load()
		{
			NoneObj_C_CCC_load = (Noneclass_C_CCC_load) (Noneclass_C_CCC_load.New().Obj);
			DummyObj_C_CCC_load = (Noneclass_C_CCC_load) (Noneclass_C_CCC_load.New().Obj);
			// The none object's write target is the dummy, so writes made through
			// NoneObj_C_CCC_load go to a separate instance instead of changing the shared none
			// object.
			NoneObj_C_CCC_load.write = DummyObj_C_CCC_load;
		} // End of init_class_C_CCC_load

		public override AL4.AL4_object NONE_base_obj() { return null; }
		public override AL4.Ref_obj NONE_obj_instance() { return NoneObj_C_CCC_load.hard_link; }
		public virtual bool M_Load_ccc(AL4.Ref_obj X_C)
		{
			if((CNT_M_Load_ccc += 1) == 0) { }
			bool RESULT_ = false;
			return RESULT_;
		} // End of M_Load_ccc

		public virtual void M_Load_ccc_2()
		{
			if((CNT_M_Load_ccc_2 += 1) == 0) { }
		} // End of M_Load_ccc_2

		public static void M_Restore_structure_fields_types(AL4.Ref_obj X_Comp)
		{
			if((CNT_M_Restore_structure_fields_types += 1) == 0) { }
		} // End of M_Restore_structure_fields_types

		public static void M_Renew_file_time(string X_F1, string X_F2)
		{
			if((CNT_M_Renew_file_time += 1) == 0) { }
		} // End of M_Renew_file_time

	} // End of C_CCC_load


	public class Noneclass_C_CCC_load : C_CCC_load
	{
		/// <summary>
		/// Unlike C_CCC_load.New, this leaves F_Compiler_ null; Init_none supplies it and sets
		/// Is_NONE_object.
		/// </summary>
		public new static AL4.Ref_obj New()
		{
			Noneclass_C_CCC_load NEW__ = new Noneclass_C_CCC_load();
			NEW__.hard_link = new AL4.Ref_obj(NEW__, 2);
			NEW__.weak_link = new AL4.Ref_obj(NEW__, 1);
			NEW__.Write = NEW__;
			return NEW__.hard_link;
		} // End of New

		public override void Erase() { }
		public new void Init_none()
		{
			Noneclass_C_CCC_load i = this;
			i.Is_NONE_object = true;
			i.F_Compiler_ = C_Compiler.NoneObj_C_Compiler.hard_link;
			i.F_Path_ccc = "";
		} // End of Init_none

		public override bool M_Load_ccc(AL4.Ref_obj X_C) { return false; }
		public override void M_Load_ccc_2()
		{}

	} // End of Noneclass_C_CCC_load

} // End of namespace AL4_project
