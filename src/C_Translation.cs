using AL4;

namespace AL4_project
{
/// <summary>
/// Translates a class written with national keywords (its first code line names the language)
/// into the canonical keywords, line by line, before the class is parsed.
/// </summary>
public class C_Translation : AL4_object
{
  public static Noneclass_C_Translation NoneObj_C_Translation;
  public static Noneclass_C_Translation DummyObj_C_Translation;
  public Ref_obj F_Parse;
  public DynAStr F_National_keyw;
  public DynAStr F_Canonical_keyw;
  public DynABool F_Having_spaces;
  public DynABool F_Having_special_symbols;
  public string F_Special_symbols;
  public string F_Source_k;
  public string F_variant_looking;
  private static int CNT_M_Translate_class_from;
  private static int CNT_M_Is_uppercase;
  private static int CNT_M_execute;
  private static int CNT_M_has_special_symbols;
  private static int CNT_M_Fill_dictionary_keywords;
  private static int CNT_M_Fill_dictionary_modifiers;
  private static int CNT_M_check_duplicated_keywords;
  private static int CNT_M_check_duplicated_1_keyword;
  private static int CNT_M_check_duplicated_2_keyword;
  private static int CNT_M_Expand_dictionary;
  private static int CNT_M_translate_line;
  private static int CNT_M_find_letter_or_QU;
  private static int CNT_M_find_end_of_ident;
  private static int CNT_M_find_2_words_keyword;
  private static int CNT_M_find_special_symbol;
  private static int CNT_M_find_function_call;
  private static int CNT_M_CONSTRUCT;

  public C_Translation Write { get { return (C_Translation)write; } set { write = value; } }

  public static Ref_obj New()
  {
    var i = new C_Translation();
    i.hard_link = new Ref_obj(i, 2);
    i.weak_link = new Ref_obj(i, 1);
    i.Write = i;
    i.F_Parse = C_Text_parser.NoneObj_C_Text_parser.hard_link;
    i.F_National_keyw = new DynAStr();
    i.F_Canonical_keyw = new DynAStr();
    i.F_Having_spaces = new DynABool();
    i.F_Having_special_symbols = new DynABool();
    i.F_Special_symbols = "";
    i.F_Source_k = "";
    i.F_variant_looking = "";
    return i.hard_link;
  }

  public static Ref_obj New_owned(Ref_obj owner)
  {
    var i = New();
    i.Obj.Owned_by(owner);
    return i;
  }

  /// <summary>
  /// Must run before NoneObj_C_Translation is used; writes through the none object go to the dummy.
  /// </summary>
  public static void init_class_C_Translation()
  {
    NoneObj_C_Translation = (Noneclass_C_Translation)(Noneclass_C_Translation.New().Obj);
    DummyObj_C_Translation = (Noneclass_C_Translation)(Noneclass_C_Translation.New().Obj);
    NoneObj_C_Translation.write = DummyObj_C_Translation;
  }

  public override AL4_object NONE_base_obj()
  {
    return null;
  }

  public override Ref_obj NONE_obj_instance()
  {
    return NoneObj_C_Translation.hard_link;
  }

  public override void Erase()
  {
    F_Parse.Ref_dec_weak();
  }

  /// <summary>
  /// True when the text has a letter and no lower-case one, so "Abc" is not upper case and "_"
  /// is not either.
  /// </summary>
  public static bool M_Is_uppercase(string X_S)
  {
    if ((CNT_M_Is_uppercase = CNT_M_Is_uppercase + 1) == 0) { }
    return X_S.ToUpper() == X_S && X_S.ToLower() != X_S;
  }

  /// <summary>
  /// Rewrites the source lines of the parser X_Parse from the keywords of the language X_Lang to
  /// the canonical ones.
  /// </summary>
  public static void M_Translate_class_from(string X_Lang, Ref_obj X_Parse, bool X_Allow_save)
  {
    if ((CNT_M_Translate_class_from = CNT_M_Translate_class_from + 1) == 0) { }
  }

  public virtual void M_execute()
  {
    if ((CNT_M_execute = CNT_M_execute + 1) == 0) { }
  }

  public virtual bool M_has_special_symbols(string X_S)
  {
    if ((CNT_M_has_special_symbols = CNT_M_has_special_symbols + 1) == 0) { }
    return false;
  }

  public virtual void M_Fill_dictionary_keywords()
  {
    if ((CNT_M_Fill_dictionary_keywords = CNT_M_Fill_dictionary_keywords + 1) == 0) { }
  }

  public virtual void M_Fill_dictionary_modifiers()
  {
    if ((CNT_M_Fill_dictionary_modifiers = CNT_M_Fill_dictionary_modifiers + 1) == 0) { }
  }

  public virtual void M_check_duplicated_keywords()
  {
    if ((CNT_M_check_duplicated_keywords = CNT_M_check_duplicated_keywords + 1) == 0) { }
  }

  public virtual void M_check_duplicated_1_keyword(string X_Keyw, int X_Index)
  {
    if ((CNT_M_check_duplicated_1_keyword = CNT_M_check_duplicated_1_keyword + 1) == 0) { }
  }

  public virtual void M_check_duplicated_2_keyword(string X_Keyw)
  {
    if ((CNT_M_check_duplicated_2_keyword = CNT_M_check_duplicated_2_keyword + 1) == 0) { }
  }

  public virtual void M_Expand_dictionary()
  {
    if ((CNT_M_Expand_dictionary = CNT_M_Expand_dictionary + 1) == 0) { }
  }

  public virtual string M_translate_line(string X_S)
  {
    if ((CNT_M_translate_line = CNT_M_translate_line + 1) == 0) { }
    return X_S;
  }

  public virtual int M_find_letter_or_QU(string X_S, int X_Pos)
  {
    if ((CNT_M_find_letter_or_QU = CNT_M_find_letter_or_QU + 1) == 0) { }
    return 0;
  }

  public virtual int M_find_end_of_ident(string X_S, int X_Pos)
  {
    if ((CNT_M_find_end_of_ident = CNT_M_find_end_of_ident + 1) == 0) { }
    return 0;
  }

  public virtual int M_find_2_words_keyword(string X_Key1, string X_Key2)
  {
    if ((CNT_M_find_2_words_keyword = CNT_M_find_2_words_keyword + 1) == 0) { }
    return 0;
  }

  public virtual int M_find_special_symbol(string X_S, int X_Pos)
  {
    if ((CNT_M_find_special_symbol = CNT_M_find_special_symbol + 1) == 0) { }
    return 0;
  }

  public virtual int M_find_function_call(string X_Name)
  {
    if ((CNT_M_find_function_call = CNT_M_find_function_call + 1) == 0) { }
    return 0;
  }

  public virtual void M_CONSTRUCT()
  {
    if ((CNT_M_CONSTRUCT = CNT_M_CONSTRUCT + 1) == 0) { }
  }
}
}
