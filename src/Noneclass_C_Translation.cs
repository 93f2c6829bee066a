namespace AL4_project
	{
	/// <summary>
	/// Null-object form of C_Translation: each override does nothing or returns a neutral value, so
	/// callers can hold it in place of a real translator.
	/// </summary>
	public class Noneclass_C_Translation: C_Translation
		{
		
		public override void Erase()
			{
			}
		/// <summary>
		/// Attaches both Ref_obj links and sets Write to the instance itself, then hands back the
		/// hard link rather than the object.
		/// </summary>
		public static AL4.Ref_obj New()
			{
			Noneclass_C_Translation  i= new Noneclass_C_Translation();i.hard_link = new AL4.Ref_obj(i,2);i.weak_link = new AL4.Ref_obj(i,1);i.Write = i;return i.hard_link;
			}
		/// <summary>
		/// Marks the NONE object and gives each field an empty value instead of null, pointing
		/// parsing at the shared NONE parser.
		/// </summary>
		public void Init_none()
			{
			Noneclass_C_Translation  i = this;i.Is_NONE_object = true;i.F_Parse = C_Text_parser.NoneObj_C_Text_parser.hard_link;i.F_National_keyw = new AL4.DynAStr();i.F_Canonical_keyw = new AL4.DynAStr();i.F_Having_spaces = new AL4.DynABool();i.F_Having_special_symbols = new AL4.DynABool();i.F_Special_symbols = "";i.F_Source_k = "";i.F_variant_looking = "";
			}
		public override void M_execute()
			{
			}
		public override bool M_has_special_symbols(string X_S)
			{
			return false;
			}
		public override void M_Fill_dictionary_keywords()
			{
			}
		public override void M_Fill_dictionary_modifiers()
			{
			}
		public override void M_check_duplicated_keywords()
			{
			}
		public override void M_check_duplicated_1_keyword(string X_Keyw, int X_Index)
			{
			}
		public override void M_check_duplicated_2_keyword(string X_Keyw)
			{
			}
		public override void M_Expand_dictionary()
			{
			}
		/// <summary>
		/// Returns an empty string rather than the input, so a translated line comes back blank.
		/// </summary>
		public override string M_translate_line(string X_S)
			{
			return "";
			}
		/// <summary>
		/// Every find method below returns 0 whatever its input.
		/// </summary>
		public override int M_find_letter_or_QU(string X_S, int X_Pos)
			{
			return 0;
			}
		public override int M_find_end_of_ident(string X_S, int X_Pos)
			{
			return 0;
			}
		public override int M_find_2_words_keyword(string X_Key1, string X_Key2)
			{
			return 0;
			}
		public override int M_find_special_symbol(string X_S, int X_Pos)
			{
			return 0;
			}
		public override int M_find_function_call(string X_Name)
			{
			return 0;
			}
		public override void M_CONSTRUCT()
			{
			}
		
		}
	
	}
