/*
 * Defines an object that holds one compiler reference and has a save method taking an object
 * reference and an extra string, plus shared none and dummy placeholders. init_class_C_CCC_save
 * creates both placeholders and points the none object's write target at the dummy. C_Compiler's
 * none object must exist before New runs. M_Save_ccc here only counts calls, and the none subclass
 * overrides it with an empty body.
 */
namespace AL4_project
{
	using AL4;

	public class C_CCC_save : AL4.AL4_object
	{
		public static Noneclass_C_CCC_save NoneObj_C_CCC_save;
		public static Noneclass_C_CCC_save DummyObj_C_CCC_save;
		public AL4.Ref_obj F_Compiler_;
		public static AL4.FixAStr DATA = new AL4.FixAStr(new string[2] {"*/", ""});
		private static int CNT_M_Save_ccc;

		public new C_CCC_save Write
		{
			get { return (C_CCC_save) write; }
			set { write = value; }
		}

		public static AL4.Ref_obj New()
		{
			C_CCC_save NEW__ = new C_CCC_save();
			NEW__.hard_link = new AL4.Ref_obj(NEW__, 2);
			NEW__.weak_link = new AL4.Ref_obj(NEW__, 1);
			NEW__.Write = NEW__;
			NEW__.F_Compiler_ = C_Compiler.NoneObj_C_Compiler.hard_link;
			return NEW__.hard_link;
		} // End of New

		/// <summary>
		/// Creates the object through New, then registers owner via Owned_by, returning the same
		/// hard link that New produced.
		/// </summary>
		public static AL4.Ref_obj New_owned(AL4.Ref_obj owner)
		{
			AL4.Ref_obj i = New();
			i.Obj.Owned_by(owner);
			return i;
		} // End of New_owned

		public static void init_class_C_CCC_save()
		{
			NoneObj_C_CCC_save = (Noneclass_C_CCC_save) (Noneclass_C_CCC_save.New().Obj);
			DummyObj_C_CCC_save = (Noneclass_C_CCC_save) (Noneclass_C_CCC_save.New().Obj);
			NoneObj_C_CCC_save.write = DummyObj_C_CCC_save;
		} // End of init_class_C_CCC_save

		public override AL4.AL4_object NONE_base_obj() { return null; }
		public override AL4.Ref_obj NONE_obj_instance() { return NoneObj_C_CCC_save.hard_link; }
		public virtual void M_Save_ccc(AL4.Ref_obj X_C, string X_Add_ext)
		{
			if((CNT_M_Save_ccc += 1) == 0) { }
		} // End of M_Save_ccc

	} // End of C_CCC_save


	public class Noneclass_C_CCC_save : C_CCC_save
	{
		public new static AL4.Ref_obj New()
		{
			Noneclass_C_CCC_save NEW__ = new Noneclass_C_CCC_save();
			NEW__.hard_link = new AL4.Ref_obj(NEW__, 2);
			NEW__.weak_link = new AL4.Ref_obj(NEW__, 1);
			NEW__.Write = NEW__;
			return NEW__.hard_link;
		} // End of New

		/// <summary>
		/// Erase on the shared none object does nothing, so the placeholder survives any attempt to
		/// erase it.
		/// </summary>
		public override void Erase() { }
		public new void Init_none()
		{
			Noneclass_C_CCC_save i = this;
			i.Is_NONE_object = true;
			i.F_Compiler_ = C_Compiler.NoneObj_C_Compiler.hard_link;
		} // End of Init_none

		public override void M_Save_ccc(AL4.Ref_obj X_C, string X_Add_ext)
		{}

	} // End of Noneclass_C_CCC_save

} // End of namespace AL4_project
