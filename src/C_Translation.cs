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
  /// the canonical ones. The dictionary is the file Keywords_X_Lang.txt in the language folder of
  /// C_Localize_str; a line CANONICAL=national gives the national word of one keyword, other
  /// lines are ignored. With X_Allow_save, the keywords the dictionary has no line for are
  /// appended to it as CANONICAL= for a translator to fill in.
  /// </summary>
  public static void M_Translate_class_from(string X_Lang, Ref_obj X_Parse, bool X_Allow_save)
  {
    if ((CNT_M_Translate_class_from = CNT_M_Translate_class_from + 1) == 0) { }
    Ref_obj V_tr = NoneObj_C_Translation.hard_link;
    DynAStr V_lines = new DynAStr();
    string V_path = C_Localize_str.M_Get_directory_lang() + "Keywords_" + X_Lang + ".txt";
    int V_i;
    int V_n;
    try {
      // Without a dictionary the class is parsed as it is written.
      if (!C_File_path.M_Exists(V_path)) {
        ((C_Text_parser)X_Parse.Obj).M_Err("No dictionary of keywords for language '" + X_Lang + "': " + V_path);
        return;
      }
      V_tr = New().Obj.Assign_hard(V_tr);
      V_tr.Ref_dec_hard();
      ((C_Translation)V_tr.Obj.write).F_Parse = X_Parse.Obj.Assign_weak(((C_Translation)V_tr.Obj.write).F_Parse);
      C_Text_file.M_Text_load(V_path, V_lines);
      for (V_i = 0; V_i < V_lines.Count; V_i++) {
        V_n = AL4_system.Find_str(V_lines[V_i], "=");
        if (V_n > 0) {
          ((C_Translation)V_tr.Obj).F_Canonical_keyw.Add(C_String_functions.M_Trim(AL4_system.Substring(V_lines[V_i], 0, V_n - 1)));
          ((C_Translation)V_tr.Obj).F_National_keyw.Add(C_String_functions.M_Trim(AL4_system.Substring(V_lines[V_i], V_n + 1, V_lines[V_i].Length - 1)));
        }
      }
      // The fills append each keyword that has no line yet, with no national word; those are the
      // ones saved.
      V_n = ((C_Translation)V_tr.Obj).F_Canonical_keyw.Count;
      ((C_Translation)V_tr.Obj).M_Fill_dictionary_keywords();
      ((C_Translation)V_tr.Obj).M_Fill_dictionary_modifiers();
      if (X_Allow_save && ((C_Translation)V_tr.Obj).F_Canonical_keyw.Count > V_n) {
        for (V_i = V_n; V_i < ((C_Translation)V_tr.Obj).F_Canonical_keyw.Count; V_i++) {
          V_lines.Add(((C_Translation)V_tr.Obj).F_Canonical_keyw[V_i] + "=");
        }
        C_Text_file.M_save_strings(V_path, V_lines);
      }
      ((C_Translation)V_tr.Obj).M_Expand_dictionary();
      ((C_Translation)V_tr.Obj).M_check_duplicated_keywords();
      ((C_Translation)V_tr.Obj).M_execute();
    }
    finally {
      V_tr.Ref_dec_hard();
    }
  }

  /// <summary>
  /// Translates every line of the parser's source in place.
  /// </summary>
  public virtual void M_execute()
  {
    if ((CNT_M_execute = CNT_M_execute + 1) == 0) { }
    for (int V_k = 0; V_k < ((C_Text_parser)F_Parse.Obj).F_Source.Count; V_k++) {
      ((C_Text_parser)F_Parse.Obj).F_Source[V_k] = M_translate_line(((C_Text_parser)F_Parse.Obj).F_Source[V_k]);
    }
  }

  /// <summary>
  /// True when X_S holds a character other than a letter, a digit, _ or a space.
  /// </summary>
  public virtual bool M_has_special_symbols(string X_S)
  {
    if ((CNT_M_has_special_symbols = CNT_M_has_special_symbols + 1) == 0) { }
    for (int V_i = 0; V_i < X_S.Length; V_i++) {
      if (!C_Text_parser.M_is_letter(AL4_system.Single_symbol(X_S, V_i)) && !"0123456789_ ".Contains(AL4_system.Single_symbol(X_S, V_i))) {
        return true;
      }
    }
    return false;
  }

  /// <summary>
  /// Adds the keywords of statements, declarations, types and values that the dictionary has no
  /// line for.
  /// </summary>
  public virtual void M_Fill_dictionary_keywords()
  {
    if ((CNT_M_Fill_dictionary_keywords = CNT_M_Fill_dictionary_keywords + 1) == 0) { }
    string[] V_keyw = new string[] { "CLASS", "BASE", "IMPORT", "FRIENDS", "TRANSLATION", "OF", "END", "HISTORY",
      "ENDED", "VERSION", "VER", "ANYWAY", "CONST", "CONSTANT", "CONSTANTS", "TEST", "ENUM", "ENUMERATION",
      "ENUMERATIONS", "STRUCTURE", "STRUCTURES", "FIELDS", "FUN", "FUNCTION", "FUNCTIONS", "METHOD", "METHODS",
      "OVERRIDE", "CONSTRUCT", "CONSTRUCTION", "DESTRUCT", "DESTRUCTION", "OPERATOR", "NATIVE", "TODO", "TABLE",
      "BOOL", "BOOLEAN", "BYTE", "INT", "INTEGER", "REAL", "STR", "STRING", "FOR", "IN", "TO", "DOWNTO",
      "INFINITE", "UNROLL", "CASE", "ELSE", "PUSH", "BREAK", "CONTINUE", "STOP", "ASSERT", "DEBUG", "LIKE",
      "REVERT", "UNCOOKED", "TRUE", "FALSE", "NONE", "THIS", "RESULT", "DATA", "INF", "INFINITY", "NAN", "IF",
      "THEN", "AND", "OR", "IS", "FLAGS", "BUT", "OWNED", "BY", "REUSED" };
    for (int V_i = 0; V_i < V_keyw.Length; V_i++) {
      if (!F_Canonical_keyw.Contains(V_keyw[V_i])) {
        F_Canonical_keyw.Add(V_keyw[V_i]);
        F_National_keyw.Add("");
      }
    }
  }

  /// <summary>
  /// Adds the modifiers of functions, classes and fields that the dictionary has no line for.
  /// </summary>
  public virtual void M_Fill_dictionary_modifiers()
  {
    if ((CNT_M_Fill_dictionary_modifiers = CNT_M_Fill_dictionary_modifiers + 1) == 0) { }
    string[] V_mods = new string[] { "RECURSIVE", "REPLACE", "RESTRICT", "NEW", "NATIVE", "STATIC", "STORE",
      "SETTER", "DEPRECATED", "DEBUG", "ABANDONED", "CALLBACK", "HANDLER", "UNCOOKED", "UNSUPPORTED", "PUBLIC",
      "PUSH", "POP", "INLINE", "FORGET", "OPERATORS", "WAIT", "TRAP", "ABSTRACT", "BAD", "BITWISE", "BYTES",
      "DESTRUCTORS", "RECURSIONS", "UNTESTED", "TESTED", "SAFE", "STOPPING", "INIT", "INITIALIZY", "READ",
      "READONLY", "CLAMP" };
    for (int V_i = 0; V_i < V_mods.Length; V_i++) {
      if (!F_Canonical_keyw.Contains(V_mods[V_i])) {
        F_Canonical_keyw.Add(V_mods[V_i]);
        F_National_keyw.Add("");
      }
    }
  }

  /// <summary>
  /// Reports each national word that stands for more than one keyword.
  /// </summary>
  public virtual void M_check_duplicated_keywords()
  {
    if ((CNT_M_check_duplicated_keywords = CNT_M_check_duplicated_keywords + 1) == 0) { }
    for (int V_i = 0; V_i < F_National_keyw.Count; V_i++) {
      M_check_duplicated_1_keyword(F_National_keyw[V_i], V_i);
    }
  }

  /// <summary>
  /// Reports X_Keyw, the national word of entry X_Index, when a later entry gives it to another
  /// keyword. Only the first entry of a word looks, so each word is reported once.
  /// </summary>
  public virtual void M_check_duplicated_1_keyword(string X_Keyw, int X_Index)
  {
    if ((CNT_M_check_duplicated_1_keyword = CNT_M_check_duplicated_1_keyword + 1) == 0) { }
    if (F_National_keyw.IndexOf(X_Keyw) != X_Index) {
      return;
    }
    for (int V_j = X_Index + 1; V_j < F_National_keyw.Count; V_j++) {
      if (F_National_keyw[V_j].Equals(X_Keyw) && !F_Canonical_keyw[V_j].Equals(F_Canonical_keyw[X_Index])) {
        M_check_duplicated_2_keyword(X_Keyw);
        return;
      }
    }
  }

  /// <summary>
  /// The error lists every keyword the word X_Keyw is given to.
  /// </summary>
  public virtual void M_check_duplicated_2_keyword(string X_Keyw)
  {
    if ((CNT_M_check_duplicated_2_keyword = CNT_M_check_duplicated_2_keyword + 1) == 0) { }
    string V_list = "";
    for (int V_i = 0; V_i < F_National_keyw.Count; V_i++) {
      if (F_National_keyw[V_i].Equals(X_Keyw)) {
        V_list = V_list + (V_list.Equals("") ? "" : ", ") + F_Canonical_keyw[V_i];
      }
    }
    ((C_Text_parser)F_Parse.Obj).M_Err("National keyword " + X_Keyw + " is given to more than one keyword: " + V_list);
  }

  /// <summary>
  /// Makes one entry of each national variant ("A|B" gives A and B for the same keyword) and drops
  /// the keywords without a national word. Marks the entries of two words and those with special
  /// symbols; the latter are gathered in F_Special_symbols.
  /// </summary>
  public virtual void M_Expand_dictionary()
  {
    if ((CNT_M_Expand_dictionary = CNT_M_Expand_dictionary + 1) == 0) { }
    DynAStr V_nat = new DynAStr();
    DynAStr V_can = new DynAStr();
    DynAStr V_variants = new DynAStr();
    for (int V_i = 0; V_i < F_National_keyw.Count; V_i++) {
      V_variants.Clear();
      C_String_functions.M_Split(V_variants, F_National_keyw[V_i], "|");
      for (int V_j = 0; V_j < V_variants.Count; V_j++) {
        F_variant_looking = C_String_functions.M_Trim(V_variants[V_j]);
        if (!F_variant_looking.Equals("")) {
          V_nat.Add(F_variant_looking);
          V_can.Add(F_Canonical_keyw[V_i]);
          F_Having_spaces.Add(F_variant_looking.Contains(" "));
          F_Having_special_symbols.Add(M_has_special_symbols(F_variant_looking));
          if (F_Having_special_symbols[V_nat.Count - 1]) {
            F_Special_symbols = F_Special_symbols + F_variant_looking;
          }
        }
      }
    }
    F_National_keyw = V_nat;
    F_Canonical_keyw = V_can;
  }

  /// <summary>
  /// Replaces the national keywords of one line by the canonical ones. F_Source_k holds the part
  /// of the line not yet looked at. Strings, character constants, a // comment and a word
  /// written as a function call stay as they are; a word of letters, digits and _ is translated
  /// only as a whole.
  /// </summary>
  public virtual string M_translate_line(string X_S)
  {
    if ((CNT_M_translate_line = CNT_M_translate_line + 1) == 0) { }
    string V_done = "";
    string V_w = "";
    string V_q = "";
    int V_p;
    int V_e;
    int V_k;
    F_Source_k = X_S;
    while (!F_Source_k.Equals("")) {
      V_p = M_find_letter_or_QU(F_Source_k, 0);
      V_done = V_done + AL4_system.Substring(F_Source_k, 0, V_p - 1);
      F_Source_k = AL4_system.Substring(F_Source_k, V_p, F_Source_k.Length - 1);
      V_k = M_find_special_symbol(F_Source_k, 0);
      V_e = M_find_end_of_ident(F_Source_k, 0);
      V_w = AL4_system.Substring(F_Source_k, 0, V_e - 1);
      if (V_k >= 0) {
        V_e = F_National_keyw[V_k].Length;
      }
      else if (V_w.Equals("")) {
        // A quote runs to its closing quote ('' to ''), or to the line end when it is not closed.
        V_q = C_String_functions.M_Starting(F_Source_k, "''") ? "''" : AL4_system.Single_symbol(F_Source_k, 0);
        V_e = 1;
        if (V_q.Equals("\"") || V_q.Equals("'") || V_q.Equals("''")) {
          V_e = C_String_functions.M_Find_from(F_Source_k, V_q.Length, V_q);
          V_e = (V_e < 0) ? F_Source_k.Length : V_e + V_q.Length;
        }
      }
      else {
        V_p = V_e;
        while (AL4_system.Single_symbol(F_Source_k, V_p).Equals(" ")) {
          V_p = V_p + 1;
        }
        V_k = M_find_2_words_keyword(V_w, AL4_system.Substring(F_Source_k, V_p, M_find_end_of_ident(F_Source_k, V_p) - 1));
        if (V_k >= 0) {
          V_e = M_find_end_of_ident(F_Source_k, V_p);
        }
        else if (M_find_function_call(V_w) != 0) {
          V_k = F_National_keyw.IndexOf(V_w);
        }
      }
      V_done = V_done + ((V_k >= 0) ? F_Canonical_keyw[V_k] : AL4_system.Substring(F_Source_k, 0, V_e - 1));
      F_Source_k = AL4_system.Substring(F_Source_k, V_e, F_Source_k.Length - 1);
    }
    return V_done;
  }

  /// <summary>
  /// Position of the first letter, digit, _, quote or character of a special national keyword
  /// from X_Pos on; the length of X_S when there is none or a // comment comes first.
  /// </summary>
  public virtual int M_find_letter_or_QU(string X_S, int X_Pos)
  {
    if ((CNT_M_find_letter_or_QU = CNT_M_find_letter_or_QU + 1) == 0) { }
    for (int V_i = X_Pos; V_i < X_S.Length; V_i++) {
      if (AL4_system.Substring(X_S, V_i, V_i + 1).Equals("//")) {
        break;
      }
      if (C_Text_parser.M_is_letter(AL4_system.Single_symbol(X_S, V_i)) || "0123456789_\"'".Contains(AL4_system.Single_symbol(X_S, V_i)) || F_Special_symbols.Contains(AL4_system.Single_symbol(X_S, V_i))) {
        return V_i;
      }
    }
    return X_S.Length;
  }

  /// <summary>
  /// Position after the letters, digits and _ that start at X_Pos; X_Pos when there are none.
  /// </summary>
  public virtual int M_find_end_of_ident(string X_S, int X_Pos)
  {
    if ((CNT_M_find_end_of_ident = CNT_M_find_end_of_ident + 1) == 0) { }
    while (C_Text_parser.M_is_letter(AL4_system.Single_symbol(X_S, X_Pos)) || "0123456789_".Contains(AL4_system.Single_symbol(X_S, X_Pos))) {
      X_Pos = X_Pos + 1;
    }
    return X_Pos;
  }

  /// <summary>
  /// Index of the national keyword of two words X_Key1 X_Key2, or -1.
  /// </summary>
  public virtual int M_find_2_words_keyword(string X_Key1, string X_Key2)
  {
    if ((CNT_M_find_2_words_keyword = CNT_M_find_2_words_keyword + 1) == 0) { }
    for (int V_i = 0; V_i < F_National_keyw.Count; V_i++) {
      if (F_Having_spaces[V_i] && F_National_keyw[V_i].Equals(X_Key1 + " " + X_Key2)) {
        return V_i;
      }
    }
    return -1;
  }

  /// <summary>
  /// Index of the national keyword with special symbols written in X_S at X_Pos where the word
  /// ends (no letter, digit or _ follows it), or -1.
  /// </summary>
  public virtual int M_find_special_symbol(string X_S, int X_Pos)
  {
    if ((CNT_M_find_special_symbol = CNT_M_find_special_symbol + 1) == 0) { }
    for (int V_i = 0; V_i < F_National_keyw.Count; V_i++) {
      if (F_Having_special_symbols[V_i] && AL4_system.Substring(X_S, X_Pos, X_Pos + F_National_keyw[V_i].Length - 1).Equals(F_National_keyw[V_i])
        && M_find_end_of_ident(X_S, X_Pos + F_National_keyw[V_i].Length) == X_Pos + F_National_keyw[V_i].Length) {
        return V_i;
      }
    }
    return -1;
  }

  /// <summary>
  /// Where the call X_Name( stands in the rest of the line F_Source_k; 0 when the rest starts
  /// with it, -1 when it is not there.
  /// </summary>
  public virtual int M_find_function_call(string X_Name)
  {
    if ((CNT_M_find_function_call = CNT_M_find_function_call + 1) == 0) { }
    return AL4_system.Find_str(F_Source_k, X_Name + "(");
  }

  public virtual void M_CONSTRUCT()
  {
    if ((CNT_M_CONSTRUCT = CNT_M_CONSTRUCT + 1) == 0) { }
  }
}
}
