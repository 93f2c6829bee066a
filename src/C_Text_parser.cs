/*
 * Scans and preprocesses source text held as a list of lines in F_Source, using one shared cursor
 * made of F_Line (line index) and F_Pos (character index). The preprocessing passes, such as
 * M_Remove_comments, M_Check_lines_len and M_Merge_continued, rewrite F_Source in place, blanking
 * comment lines and joining continued lines with embedded "\r\n". The token readers then read from
 * the cursor and leave it advanced: M_Symbol is the basic matcher, M_Next_symbol peeks by
 * restoring F_Pos, and identifier, number, string, type and expression readers build on both.
 * M_Last caches the current line's length by line index, so the cache must be reset when the text
 * under an already-cached index changes. Every error and warning is counted and forwarded with
 * F_Compiler_ to C_Errors_show.
 */
using System;
using System.Runtime;
using System.Linq;
using System.Collections.Concurrent;
using AL4;

namespace AL4_project {
	/// <summary>
	/// A parser instance owns its line list and cursor, so scanning methods on one instance must
	/// not be interleaved between unrelated sources.
	/// </summary>
	public class C_Text_parser : AL4.AL4_object {
		/// <summary>
		/// Shared placeholder instance of this class, created by init_class_C_Text_parser and
		/// returned by NONE_obj_instance.
		/// </summary>
		public static Noneclass_C_Text_parser NoneObj_C_Text_parser;
		/// <summary>
		/// Second placeholder created together with NoneObj_C_Text_parser; the None object's write
		/// link is pointed at it.
		/// </summary>
		public static Noneclass_C_Text_parser DummyObj_C_Text_parser;
		/// <summary>
		/// Typed view of the inherited write link; New points it back at the new object itself.
		/// </summary>
		public C_Text_parser Write { get { return (C_Text_parser)write; } set { write = value; } }
		/// <summary>
		/// Creates an instance, sets every field to its starting value and returns the hard
		/// reference; the weak reference is created alongside it.
		/// </summary>
		public static AL4.Ref_obj New() {
			C_Text_parser X = new C_Text_parser();
			X.hard_link = new AL4.Ref_obj(X, 2);
			X.weak_link = new AL4.Ref_obj(X, 1);
			X.Write = X;
			X.F_Full_path = "";
			X.F_Source = new AL4.DynAStr();
			X.F_Line = 0;
			X.F_Pos = 0;
			X.F_Recognizing_param = 0;
			X.F_Line_numbers = new AL4.DynAInt();
			X.F_Translated = false;
			X.F_Language_keyw = "";
			X.F_Dummy_word = "DUMMY";
			X.F_Temp_word = "TEMP";
			X.F_Compiler_ = AL4.AL4_object.None_obj;
			// -1 matches no line index, so the first M_Last call always measures the line instead
			// of using a stale length.
			X.F_last_last_line = -1;
			X.F_last_last_length = 0;
			X.F_Ending_incl = false;
			X.F_Warning_80 = false;
			X.F_Errors_count = 0;
			X.F_Warnings_count = 0;
			// Starts empty; M_Is_letter_based_on_precalculated_table fills it from DATA on its
			// first lookup.
			X.F_table_is_letter = new AL4.DynABool();
			return X.hard_link;
		}
		/// <summary>
		/// Same as New, then registers the new object as owned by the given owner.
		/// </summary>
		public static AL4.Ref_obj New_owned(AL4.Ref_obj owner) {
			AL4.Ref_obj ret_val = New(); ret_val.Obj.Owned_by(owner); return ret_val;
		}
		/// <summary>
		/// Must run before NONE_obj_instance is called, because that method dereferences
		/// NoneObj_C_Text_parser.
		/// </summary>
		public static void init_class_C_Text_parser() {
			// Unlike New, the None object's write link is set to the separate Dummy object and not
			// to itself.
			NoneObj_C_Text_parser = (Noneclass_C_Text_parser)Noneclass_C_Text_parser.New().Obj; DummyObj_C_Text_parser = (Noneclass_C_Text_parser)Noneclass_C_Text_parser.New().Obj;
			NoneObj_C_Text_parser.write = DummyObj_C_Text_parser;
		}
		public override AL4.AL4_object NONE_base_obj() {
			return null;
		}
		/// <summary>
		/// Returns the hard link of the shared None placeholder, so init_class_C_Text_parser has to
		/// have run first.
		/// </summary>
		public override AL4.Ref_obj NONE_obj_instance() {
			return NoneObj_C_Text_parser.hard_link;
		}
		/// <summary>
		/// F_Source holds one entry per source line; after M_Merge_continued an entry can hold
		/// several physical lines joined by "\r\n". F_Line and F_Pos form the cursor used by every
		/// scanning method.
		/// </summary>
		public string F_Full_path=""; public AL4.DynAStr F_Source; public int F_Line;
		/// <summary>
		/// F_Line_numbers maps a line index to the number shown to the user; see M_Line_number for
		/// indexes it does not cover.
		/// </summary>
		public int F_Pos; public int F_Recognizing_param; public AL4.DynAInt F_Line_numbers;
		/// <summary>
		/// F_Dummy_word and F_Temp_word get fixed words in New.
		/// </summary>
		public bool F_Translated; public string F_Language_keyw=""; public string F_Dummy_word="";
		/// <summary>
		/// F_Compiler_ is passed along with every message in M_Err and M_Warn. F_last_last_line is
		/// the line index whose length is cached in F_last_last_length.
		/// </summary>
		public string F_Temp_word=""; public AL4.Ref_obj F_Compiler_; public int F_last_last_line;
		/// <summary>
		/// F_Ending_incl is switched by '@' markers inside string constants and persists between
		/// calls. F_Warning_80 turns over-long lines from errors into warnings.
		/// </summary>
		public int F_last_last_length; public bool F_Ending_incl; public bool F_Warning_80;
		/// <summary>
		/// F_Errors_count and F_Warnings_count grow by one per M_Err or M_Warn call.
		/// F_table_is_letter holds one flag per character code.
		/// </summary>
		public int F_Errors_count; public int F_Warnings_count; public AL4.DynABool F_table_is_letter;
		/// <summary>
		/// Number of entries in F_Source, including lines blanked by the preprocessing passes.
		/// </summary>
		public virtual int M_Count() {
			CNT_M_Count++;
			int result = 0;
			result = F_Source.Count;
			return result;
		}
		/// <summary>
		/// Translates a line index into the number shown to the user.
		/// </summary>
		public virtual int M_Line_number(int X_Index_line) {
			CNT_M_Line_number++;
			int result = 0;
			// Indexes not covered by the table fall back to index + 1; for example index 4 with an
			// empty table gives 5.
			if (!(( X_Index_line < F_Line_numbers.Count ))) {
				result = ( X_Index_line + 1 );
				return result;
			}
			else {
				result = F_Line_numbers[X_Index_line];
				return result;
			}
		}
		/// <summary>
		/// Returns the character at the cursor as a one-character string; callers compare it with
		/// string literals.
		/// </summary>
		public virtual string M_Next_char() {
			CNT_M_Next_char++;
			string result = "";
			result = AL4.AL4_system.Single_symbol(F_Source[F_Line], F_Pos);
			return result;
		}
		/// <summary>
		/// Returns the index of the last character of the current line, for example 2 for "abc" and
		/// -1 for an empty line.
		/// </summary>
		public virtual int M_Last() {
			CNT_M_Last++;
			int result = 0;
			// The cache is keyed only by line index, so if a line's text is replaced without
			// M_Reset_cache_last_pos, the old length is still returned.
			if (!(( F_last_last_line == F_Line ))) {
				F_last_last_line = F_Line;
				F_last_last_length = F_Source[F_Line].Length;
			}
			result = ( F_last_last_length - 1 );
			return result;
		}
		/// <summary>
		/// Forces the next M_Last call to measure the current line again.
		/// </summary>
		public virtual void M_Reset_cache_last_pos() {
			CNT_M_Reset_cache_last_pos++;
			F_last_last_line = -1;
		}
		public virtual void M_Skip_char() {
			CNT_M_Skip_char++;
			F_Pos++;
		}
		/// <summary>
		/// Moves F_Pos forward over spaces, tabs, CR and LF; CR and LF are included because merged
		/// entries contain embedded line breaks.
		/// </summary>
		public virtual void M_Skip_sp() {
			CNT_M_Skip_sp++;
			int i = 0;
			int Moment_ = M_Last();
			// The loop runs to M_Last()+1, so on a blank tail F_Pos ends one past the last
			// character, which M_End_of_line reports as the end of the line.
			for (i = F_Pos; i <= (long)(Moment_ + 1); i++) {
				F_Pos = i;
				if (!(" \t\r\n".Contains(M_Next_char()))) {
					return ;
				}
			}
		}
		/// <summary>
		/// Like M_Skip_sp but stops at CR and LF, so an embedded line break inside a merged entry
		/// is left under the cursor.
		/// </summary>
		public virtual void M_Skip_sp_only() {
			CNT_M_Skip_sp_only++;
			int i = 0;
			int Moment_ = M_Last();
			for (i = F_Pos; i <= (long)(Moment_ + 1); i++) {
				F_Pos = i;
				if (!(" \t".Contains(M_Next_char()))) {
					return ;
				}
			}
		}
		/// <summary>
		/// Moves F_Pos back to the first character of the whitespace run just before it. For "ab
		/// c" with F_Pos 4 the result is 2. F_Pos is unchanged when the previous character is not
		/// whitespace.
		/// </summary>
		public virtual void M_Spaces_back() {
			CNT_M_Spaces_back++;
			string str = "";
			int k = 0;
			str = F_Source[F_Line];
			for (k = ( F_Pos - 1 ); k >= (long)(0); k--) {
				if (!(" \t\r\n".Contains(AL4.AL4_system.Single_symbol(str, k)))) {
					return ;
				}
				F_Pos = k;
			}
		}
		/// <summary>
		/// Scans forward for X_Sym and returns the text from the starting F_Pos up to just before
		/// the match, leaving F_Pos on the match itself and not past it. For "abc;d" from 0 with
		/// ";", it returns "abc" with F_Pos 3.
		/// </summary>
		public virtual string M_Skip_to(string X_Sym) {
			CNT_M_Skip_to++;
			string result = "";
			int p1 = 0;
			int to_ = 0;
			p1 = F_Pos;
			for (to_ = F_Pos; to_ <= (long)M_Last()+1; to_++) {
				F_Pos = to_;
				// The substring calls in this class pass an inclusive end index, so this compares
				// exactly X_Sym.Length characters.
				if (AL4.AL4_system.Substring(F_Source[F_Line], F_Pos, ( F_Pos + X_Sym.Length ) - 1).Equals(X_Sym)) {
					result = AL4.AL4_system.Substring(F_Source[F_Line], p1, ( F_Pos - 1 ));
					return result;
				}
				// The check comes after the comparison, so a match that starts at the last
				// character is still found before giving up.
				if (M_End_of_line()) {
					break;
				}
			}
			// No match: the whole rest of the line from the starting position is returned.
			result = AL4.AL4_system.Substring(F_Source[F_Line], p1, ( F_Source[F_Line].Length ) - 1);
			return result;
		}
		/// <summary>
		/// Reads one string constant made of pieces: "..." quoted text, #number or #NAME character
		/// codes, and ''...'' raw text. '@' and '@@' switch F_Ending_incl on and off. Pieces may
		/// continue on following lines. With X_Single only one piece is taken. At least one piece
		/// must be read, otherwise an error is reported. For the lines `"ab"` and `#TAB`, the
		/// result is "ab" followed by a tab.
		/// </summary>
		public virtual string M_String_const(bool X_Single) {
			CNT_M_String_const++;
			string result = ""; bool bFni0 = false; string Reuse = "";
			int p1 = 0; int to_2 = 0; bool bFni1 = false;
			bool b0 = false;
			System.Exception bFex0 = null; if ( true ) {
				try {
					// A leading '@' switches on the keeping of line ends before the first piece;
					// the flag is a field, so it also stays set for later constants.
					if (M_Symbol("@")) {
						F_Ending_incl = true;
					}
					bFni0 = false;
					Reuse = "";
					// The outer bound is fixed from the first line's length and only limits how
					// many pieces are read.
					int last_2 = M_Last() + 1;
					for (to_2 = F_Pos; to_2 <= (long)last_2; to_2++) {
						// Skips control characters and spaces (code 32 or below) between pieces.
						for (p1 = F_Pos; p1 <= (long)M_Last()+1; p1++) {
							if (M_End_of_line()) {
								break;
							}
							// With F_Ending_incl set, line breaks passed over after the first
							// piece are collected in Reuse. They are added to the result only when
							// a following '"' or '#' piece arrives.
							if ( ( F_Ending_incl && "\r\n".Contains(M_Next_char()) ) && bFni0
							) {
								Reuse += M_Next_char();
							}
							if (C_String_functions.M_Ord(M_Next_char()) > 32) {
								break;
							}
							F_Pos++;
						}
						if (M_End_of_line()) {
							// At line end the constant continues on the next line only if that
							// line, trimmed, starts with '"' (not for single mode), '#', '@' or
							// "''". Otherwise the loop stops.
							if ( ( ! ( X_Single ) && C_String_functions.M_Starting(C_String_functions.M_Trim(F_Source[F_Line+1]), "\"")
							 ) || ( C_String_functions.M_Starting(C_String_functions.M_Trim(F_Source[F_Line+1]), "#")
							 || C_String_functions.M_Starting(C_String_functions.M_Trim(F_Source[F_Line+1]), "@") )
							 || C_String_functions.M_Starting(C_String_functions.M_Trim(F_Source[F_Line+1]), "\'\'")
							) {
								// M_Fin moves the cursor to the first non-blank character of the
								// next non-empty line.
								M_Fin();
							}
							else {
								break;
							}
						}
						switch (M_Next_char()) {
						// Quoted piece: pending line breaks are flushed first, then the text
						// between the quotes is appended with no escape processing.
						case "\"" :
							result += Reuse;
							Reuse = "";
							result += M_string_from_Pos();
							bFni0 = true;
							break;
						// '#' followed by a digit is a numeric code read by M_Number, so #0x41 is
						// also accepted. Any other text is a name decoded by M_Encoded_char.
						case "#" :
							F_Pos++;
							bFni0 = true;
							result += Reuse;
							Reuse = "";
							if ("0123456789".Contains(M_Next_char())) {
								result += C_String_functions.M_Char(M_Number());
							}
							else {
								result += M_Encoded_char();
							}
							break;
						case "@" :
							// "@@" is tested first so that it is not taken as a single '@'; "@@"
							// switches line-end keeping off and '@' switches it on.
							if (M_Symbol("@@")) {
								F_Ending_incl = false;
							}
							else {
								if (M_Symbol("@")) {
									F_Ending_incl = true;
								}
							}
							break;
						case "\'" :
							// A lone quote that is not the start of "''" ends the constant and
							// returns what has been collected so far.
							if (!(M_Next_symbol("\'\'"))) {
								return result;
							}
							b0 = false;
							if (M_Symbol("\'\'")) {
								// Raw text runs to the closing "''" or to the line break,
								// whichever comes first. b0 records whether the closing "''" is
								// actually there.
								result += M_skip_to_symbol_or_lf("\'\'");
								bFni0 = true;
								b0 = M_Next_symbol("\'\'");
							}
							else {
								M_Err("Waiting for \'\' quotation");
								M_Skip_char();
							}
							if (!(b0)) {
								// Missing closing "''": an error is reported and the cursor is not
								// moved past anything.
								M_Err("Waiting for a string in quotations \'\'...\'\': "+M_Next20());
							}
							else {
								M_Skip_char();
								M_Skip_char();
								M_Skip_sp_only();
							}
							bFni1 = false;
							// When keeping line ends in multi-piece mode, an embedded CR or LF
							// after the raw piece is turned into "\r\n" in the result. A following
							// LF is also consumed, so CR LF counts as one break.
							if ( ( F_Ending_incl && ! ( X_Single
							 ) ) && "\r\n".Contains(M_Next_char())
							) {
								F_Pos++;
								result = result + "\r\n";
								bFni1 = true;
							}
							else {
								bFni1 = false;
							}
							if (bFni1 && M_Next_char().Equals("\n")) {
								F_Pos++;
							}
							break;
						}
						// Single mode takes exactly one pass of the loop, whatever piece was read.
						if (X_Single) {
							break;
						}
					}
					// bFni0 is set only by '"', '#' and "''" pieces, so a constant made only of
					// '@' markers is reported as missing.
					if ( ! (bFni0)) {
						M_Err("Waiting for string constant but: "+M_Next20());
					}
					return result;
				}
				catch (System.OutOfMemoryException ex) {
					AL4.AL4_system.Any_exception(ex);
					if (AL4.AL4_system.Recursion_counter > 1) throw ;
					return "";
				}
				finally {
				}
			}
			return result;
		}
		/// <summary>
		/// True when only spaces or tabs lie between the cursor and either the start of the entry
		/// or an embedded CR/LF. Any other character before the cursor gives false.
		/// </summary>
		public virtual bool M_is_at_start_of_line() {
			CNT_M_is_at_start_of_line++;
			bool result = false;
			int k = 0;
			for (k = ( F_Pos - 1 ); k >= (long)(0); k--) {
				if (" \t".Contains(AL4.AL4_system.Single_symbol(F_Source[F_Line], k))) {
				}
				else {
					if ("\r\n".Contains(AL4.AL4_system.Single_symbol(F_Source[F_Line], k))) {
						result = true;
					}
					return result;
				}
			}
			result = true;
			return result;
		}
		/// <summary>
		/// Reads raw text up to X_To when X_To occurs before the first LF of the rest of the line;
		/// otherwise reads up to that LF.
		/// </summary>
		public virtual string M_skip_to_symbol_or_lf(string X_To) {
			CNT_M_skip_to_symbol_or_lf++;
			string result = "";
			string str = "";
			int p1 = 0;
			int lf = 0;
			int cr = 0;
			str = AL4.AL4_system.Substring(F_Source[F_Line], F_Pos, ( F_Source[F_Line].Length ) - 1);
			p1 = AL4.AL4_system.Find_str(str, X_To);
			// Appending "\n" makes sure a position is always found; without a real LF, lf equals
			// the length of the rest of the line.
			lf = AL4.AL4_system.Find_str((str + "\n"), "\n");
			cr = AL4.AL4_system.Find_str((str + "\r"), "\r");
			if (cr < lf) {
				cr = lf;
			}
			// For example, with the rest "ab''cd" and X_To "''", p1 is 2 and lf is 6, so M_Skip_to
			// returns "ab" and leaves F_Pos on the closing "''".
			if (p1 < lf) {
				result = M_Skip_to(X_To);
				return result;
			}
			else {
				// Otherwise the text before the LF is returned and F_Pos is advanced by its
				// length, leaving the cursor on the LF itself.
				result = AL4.AL4_system.Substring(str, 0, ( lf - 1 ));
				F_Pos += ( result.Length );
				return result;
			}
		}
		/// <summary>
		/// Expects the cursor on an opening '"'. Returns the text up to the next '"' and leaves
		/// F_Pos just past it. For `"ab"x` from 0, it returns "ab" with F_Pos 4.
		/// </summary>
		public virtual string M_string_from_Pos() {
			CNT_M_string_from_Pos++;
			string result = "";
			int p1 = 0;
			int to_4 = 0;
			p1 = ( F_Pos + 1 );
			for (to_4 = p1; to_4 <= (long)M_Last()+1; to_4++) {
				F_Pos = to_4;
				if (M_Next_char().Equals("\"")) {
					result = AL4.AL4_system.Substring(F_Source[F_Line], p1, ( F_Pos - 1 ));
					F_Pos++;
					return result;
				}
			}
			// Unterminated: an error is reported, an empty string is returned and F_Pos stays at
			// M_Last()+1.
			M_Err("String constant is not finished");
			return result;
		}
		/// <summary>
		/// Decodes a named character code read as an identifier. The names are case-sensitive, and
		/// NL gives two characters.
		/// </summary>
		public virtual string M_Encoded_char() {
			CNT_M_Encoded_char++;
			string result = ""; string number = "";
			string Case_1 = "";
			number = M_Ident();
			switch (number) {
			case "NL" :
				Case_1 = "\r\n";
				break;
			case "LF" :
				Case_1 = "\n";
				break;
			case "CR" :
				Case_1 = "\r";
				break;
			case "TAB" :
				Case_1 = "\t";
				break;
			case "BK" :
				Case_1 = "\b";
				break;
			case "BELL" :
				Case_1 = "\a";
				break;
			case "DEL" :
				Case_1 = "\u007F";
				break;
			case "SP" :
				Case_1 = " ";
				break;
			case "QU" :
				Case_1 = "\"";
				break;
			case "ESC" :
				Case_1 = "\u001B";
				break;
			// Unknown names are reported and give an empty string, so the constant being built
			// simply loses that piece.
			default: M_Err("Unknown char code: "+number);
				break;
			}
			result = Case_1;
			return result;
		}
		/// <summary>
		/// Skips whitespace and reads an identifier. A bad first character is only reported;
		/// M_continue_ident then usually returns an empty string without moving.
		/// </summary>
		public virtual string M_Ident() {
			CNT_M_Ident++;
			string result = "";
			M_Skip_sp();
			if (! ( M_Next_is_letter()
			) && ! ( M_Next_char().Equals("_")
			)) {
				M_Err(("Not an identifier: "+M_Next20()));
			}
			result = M_continue_ident("");
			return result;
		}
		/// <summary>
		/// Same as M_Ident, but characters in X_Allow_add are also accepted after the first one.
		/// </summary>
		public virtual string M_Ident_ex(string X_Allow_add) {
			CNT_M_Ident_ex++;
			string result = "";
			M_Skip_sp();
			if (! ( M_Next_is_letter()
			) && ! ( M_Next_char().Equals("_")
			)) {
				M_Err("Not an identifier: "+M_Next20());
			}
			result = M_continue_ident(X_Allow_add);
			return result;
		}
		/// <summary>
		/// Collects letters (per M_Next_is_letter, so codes of 1280 and above count), digits, '_'
		/// and any character of X_Allow_add. F_Pos stops on the first other character. For "ab1+c"
		/// the result is "ab1".
		/// </summary>
		public virtual string M_continue_ident(string X_Allow_add) {
			CNT_M_continue_ident++;
			string result = "";
			int p1 = 0;
			int to_5 = 0;
			M_Skip_sp();
			p1 = F_Pos;
			for (to_5 = F_Pos; to_5 <= (long)M_Last()+1; to_5++) {
				F_Pos = to_5;
				if ( ! ( ( ( M_Next_is_letter() || "0123456789_".Contains(AL4.AL4_system.Single_symbol(F_Source[F_Line], F_Pos))
				) || ( ! ( X_Allow_add.Equals("")) && X_Allow_add.Contains(AL4.AL4_system.Single_symbol(F_Source[F_Line], F_Pos)))
				))) {
					break;
				}
			}
			result = AL4.AL4_system.Substring(F_Source[F_Line], p1, ( F_Pos - 1 ));
			return result;
		}
		/// <summary>
		/// Reports that an alternative name does not start with the same letter as the first name,
		/// showing the names in compact notation.
		/// </summary>
		public virtual void M_err_all_should_from_same_letter(string X_Ident, string X_Names) {
			CNT_M_err_all_should_from_same_letter++;
			M_Err((("All the names of the same object should start from the same letter: "+X_Names)+" || "+X_Ident));
		}
		/// <summary>
		/// Reads a name and its alternatives into X_Names. "|" and "\" add a new name made of the
		/// previous name plus a suffix, so `Str|ing` gives "Str" and "String". "||" and "\\" add an
		/// independent name. A line ending followed by a line starting with '|' continues the list.
		/// </summary>
		public virtual void M_Scan_names(AL4.DynAStr X_Names, string X_Allow_add) {
			CNT_M_Scan_names++;
			int i = 0; string str = "";
			System.Exception bFex0 = null; if ( true ) {
				try {
					X_Names.Add(M_Ident());
					// M_Ident stops at characters of X_Allow_add, so the first name is extended
					// here when one of them follows it.
					if ( ! ( X_Allow_add.Equals("")) && X_Allow_add.Contains(AL4.AL4_system.Single_symbol(F_Source[F_Line], F_Pos))
					) {
						AL4.DynAStr backup_0 = X_Names;
						backup_0[( X_Names.Count - 1 )] = ( backup_0[( X_Names.Count - 1 )] + M_continue_ident(X_Allow_add) );
					}
					// The large bound only limits the number of alternatives; the loop normally
					// ends at the return when no separator follows.
					int last_0 = M_Last() + 1000;
					for (i = F_Pos; i <= (long)last_0; i++) {
						if (M_End_of_line() && C_String_functions.M_Starting(C_String_functions.M_Trim(F_Source[F_Line+1]), "|")) {
							M_Fin();
						}
						// "||" is tested before "|", and "\\" before "\", so the double forms are
						// not read as two single ones.
						if (M_Symbol("||")) {
							str = "";
							str = M_Ident();
							// An independent "||" name is accepted if it starts with the same
							// letter ignoring case, or occurs inside the concatenated names, or
							// shares a lowercase '_'-separated part with a name. M_Any_case
							// returns false here, so that exemption does not apply unless it is
							// overridden.
							if ( ! ( M_Any_case()
							) && ! ( C_String_functions.M_Upper(AL4.AL4_system.Single_symbol(str, 0)).Equals(C_String_functions.M_Upper(AL4.AL4_system.Single_symbol(X_Names[0], 0)))
							) && ! ( C_String_functions.M_Merge(X_Names, "").Contains(str)
							) && ! ( M_in_lowered_list_s(C_String_functions.M_Lower(str), X_Names)
							)) {
								M_err_all_should_from_same_letter(str, M_Whole_name_of(X_Names));
							}
							X_Names.Add(str);
						}
						else {
							if (M_Symbol(@"\\")) {
								str = M_Ident();
								X_Names.Add(str);
								// For "\\" the first characters are compared case-sensitively and
								// with no other exemption; the name is added before the check, so
								// it is shown in the message.
								if (! ( AL4.AL4_system.Single_symbol(str, 0).Equals(AL4.AL4_system.Single_symbol(X_Names[0], 0))
								)) {
									M_err_all_should_from_same_letter(str, M_Whole_name_of(X_Names));
								}
							}
							else {
								if (M_Symbol("|")) {
									str = X_Names[( X_Names.Count - 1 )];
									X_Names.Add(( str + M_continue_ident(X_Allow_add) ));
								}
								else {
									if (M_Symbol(@"\")) {
										str = X_Names[( X_Names.Count - 1 )];
										X_Names.Add(( str + M_continue_ident(X_Allow_add) ));
									}
									else {
										// No separator follows: the list is complete and the
										// cursor is on the next token.
										return;
									}
								}
							}
						}
					}
				}
				catch (System.OutOfMemoryException ex) {
					AL4.AL4_system.Any_exception(ex);
					if (AL4.AL4_system.Recursion_counter > 1) throw ;
					return;
				}
				finally {
				}
			}
		}
		/// <summary>
		/// Tests whether X_What, expected in lower case, occurs in any lowercased entry of X_List.
		/// When X_What has no '_' the whole word is searched first. Then each '_'-separated part is
		/// searched. For example, "max_len" against ["MaxLength"] matches through "max".
		/// </summary>
		public static bool M_in_lowered_list_s(string X_What, AL4.DynAStr X_List) {
			CNT_M_in_lowered_list_s++;
			bool result = false; string n = "";
			AL4.DynAStr words=new AL4.DynAStr();
			string w = "";
			System.Exception bFex0 = null; if ( true ) {
				try {
					int count_0 = X_List.Count;
					if ( ! ( X_What.Contains("_")
					)) {
						for (int i1 = 0; i1 <= count_0-1; i1++) {
							n = X_List[i1];
							if ((AL4.AL4_system.Find_str(C_String_functions.M_Lower(n), X_What)) >= (long)(0)) {
								result = true;
								return result;
							}
						}
					}
					words.Clear();
					C_String_functions.M_Split(words, X_What, "_");
					int count_1 = words.Count;
					for (int i2 = 0; i2 <= count_1-1; i2++) {
						w = words[i2];
						int count_2 = X_List.Count;
						for (int i3 = 0; i3 <= count_2-1; i3++) {
							n = X_List[i3];
							if ((AL4.AL4_system.Find_str(C_String_functions.M_Lower(n), w)) >= (long)(0)) {
								result = true;
								return result;
							}
						}
					}
					return result;
				}
				finally {
					// words is a local list released in finally, so it is disposed on every return
					// path.
					words.Dispose();
				}
			}
			return result;
		}
		/// <summary>
		/// Checks a scanned name list. The first name must not start with '_'. The last name must
		/// be at least 8 characters long ("Counter" fails, "Counter1" passes). The last two names
		/// must agree on a trailing '_'. No name may contain "__".
		/// </summary>
		public virtual void M_Check_names(AL4.DynAStr X_Names) {
			CNT_M_Check_names++;
			string n = "";
			if (AL4.AL4_system.Single_symbol(X_Names[0], 0).Equals("_")) {
				M_Err("Name must not start from underscore character");
			}
			if ((X_Names[( X_Names.Count - 1 )].Length) < (long)(8)) {
				M_Err("Full name length must exceed 7 characters: "+X_Names[( X_Names.Count - 1 )]);
			}
			if ((X_Names.Count) > (long)(1)) {
				// The comparison of the two booleans is true when both names end with '_' or
				// neither does.
				if ( ! ( AL4.AL4_system.Single_symbol(X_Names[( X_Names.Count - 1 )], ( X_Names[( X_Names.Count - 1 )].Length ) - 1).Equals("_") == AL4.AL4_system.Single_symbol(X_Names[( ( X_Names.Count - 1 ) - 1 )], ( X_Names[( ( X_Names.Count - 1 ) - 1 )].Length ) - 1).Equals("_")
				)) {
					M_Err("Both short and long names must be ended with or without trailing \'_\'");
				}
			}
			int count_3 = X_Names.Count;
			for (int i4 = 0; i4 <= count_3-1; i4++) {
				n = X_Names[i4];
				if (n.Contains("__")) {
					M_Err(("Two sequential underline characters in a name: "+n));
				}
			}
		}
		/// <summary>
		/// Reports every name that exactly matches one of the listed upper-case words. The match is
		/// case-sensitive, so "this" is not flagged.
		/// </summary>
		public virtual void M_Check_reserved(AL4.DynAStr X_Names) {
			CNT_M_Check_reserved++;
			string n = "";
			int Case_2 = -1;
			int count_4 = X_Names.Count;
			for (int i5 = 0; i5 <= count_4-1; i5++) {
				n = X_Names[i5];
				Case_2 = -1;
				switch (n) {
				case "THIS" :
					Case_2 = 0;
					break;
				case "TRUE" :
					Case_2 = 0;
					break;
				case "RESULT" :
					Case_2 = 0;
					break;
				case "REAL" :
					Case_2 = 0;
					break;
				case "FALSE" :
					Case_2 = 0;
					break;
				case "FOR" :
					Case_2 = 0;
					break;
				case "FUN" :
					Case_2 = 0;
					break;
				case "FUNCTION" :
					Case_2 = 0;
					break;
				case "CASE" :
					Case_2 = 0;
					break;
				case "CLASS" :
					Case_2 = 0;
					break;
				case "CONTINUE" :
					Case_2 = 0;
					break;
				case "PUSH" :
					Case_2 = 0;
					break;
				case "OVERRIDE" :
					Case_2 = 0;
					break;
				case "BREAK" :
					Case_2 = 0;
					break;
				case "BOOL" :
					Case_2 = 0;
					break;
				case "BOOLEAN" :
					Case_2 = 0;
					break;
				case "BYTE" :
					Case_2 = 0;
					break;
				case "INT" :
					Case_2 = 0;
					break;
				case "INTEGER" :
					Case_2 = 0;
					break;
				case "STR" :
					Case_2 = 0;
					break;
				case "STRING" :
					Case_2 = 0;
					break;
				case "STOP" :
					Case_2 = 0;
					break;
				case "DATA" :
					Case_2 = 0;
					break;
				case "END" :
					Case_2 = 0;
					break;
				}
				// Case_2 is reset for every name, so each reserved word found produces its own
				// error.
				if (Case_2 == 0) {
					M_Err(("Re-using reserved keyword: "+n));
				}
			}
		}
		/// <summary>
		/// Local names get a warning when they start with an upper-case letter and an error when
		/// they end with '_'.
		/// </summary>
		public virtual void M_Check_local_names(AL4.DynAStr X_Names) {
			CNT_M_Check_local_names++;
			string n = "";
			int count_5 = X_Names.Count;
			for (int i6 = 0; i6 <= count_5-1; i6++) {
				n = X_Names[i6];
				// A character counts as upper case only if it equals its upper form and differs
				// from its lower form, so digits and '_' never trigger the warning.
				if ( ( AL4.AL4_system.Single_symbol(n, 0).Equals(C_String_functions.M_Upper(AL4.AL4_system.Single_symbol(n, 0)))
				) && ( ! ( AL4.AL4_system.Single_symbol(n, 0).Equals(C_String_functions.M_Lower(AL4.AL4_system.Single_symbol(n, 0)))
				) && ! ( M_Any_case()
				))) {
					M_Warn(("It is not recommended to use names starting from uppercase letter for local variables: "+n));
				}
				if (AL4.AL4_system.Single_symbol(n, ( n.Length ) - 1).Equals("_")) {
					M_Err("Declaring local variable as a weak reference to an object using trailing \'_\' is not allowed");
				}
			}
		}
		/// <summary>
		/// Returns false. It is virtual, so a subclass can turn on the case exemptions used in
		/// M_Scan_names and M_Check_local_names.
		/// </summary>
		public virtual bool M_Any_case() {
			CNT_M_Any_case++;
			bool result = false;
			return result;
		}
		/// <summary>
		/// Reads a type. It can be a list "{A, {B}}", returned without the outer braces as "A,{B}".
		/// It can be "{Name}" optionally followed by ".{Other}", giving "{Name}.{Other}". Otherwise
		/// it is a plain identifier.
		/// </summary>
		public virtual string M_Scan_type() {
			CNT_M_Scan_type++;
			string result = ""; bool bFni3 = false; int p1 = 0;
			int to_7 = 0;
			System.Exception bFex0 = null; if ( true ) {
				try {
					p1 = F_Pos;
					// Trial parse: it only decides whether a comma follows the first item inside
					// '{'. The finally block puts F_Pos back, so the probe consumes nothing.
					try {
						if (M_Symbol("{")) {
							if (! ( M_Symbol("{")
							)) {
								M_Ident();
							}
							else {
								M_Ident();
								M_Symbol("}");
							}
							bFni3 = M_Symbol(",");
						}
					}
					finally {
						F_Pos = p1;
					}
					if (bFni3) {
						M_Wait("{");
						p1 = F_Pos;
						int last_7 = M_Last();
						// The bound only limits the number of list items; the loop ends when no
						// ',' follows an item.
						for (to_7 = p1; to_7 <= (long)last_7; to_7++) {
							if (! ( result.Equals("")
							)) {
								result += ",";
							}
							if (M_Symbol("{")) {
								result = ( result + "{"+M_Ident()+"}" );
								M_Wait("}");
							}
							else {
								result += M_Ident();
							}
							if (! ( M_Symbol(",")
							)) {
								break;
							}
						}
						M_Wait("}");
					}
					else {
						if (M_Symbol("{")) {
							result = ( ( "{"+M_Ident() )+"}" );
							M_Wait("}");
							p1 = F_Pos;
							// Without a following '.', "{Name}" alone is the type.
							if (! ( M_Symbol(".")
							)) {
								return result;
							}
							if (! ( M_Symbol("{")
							)) {
								// A '.' not followed by '{' is not part of the type, so the cursor
								// is moved back in front of it.
								F_Pos = p1;
								return result;
							}
							result = ( result + ".{"+M_Ident()+"}" );
							M_Wait("}");
						}
						else {
							result = M_Ident();
						}
					}
					return result;
				}
				catch (System.OutOfMemoryException ex) {
					AL4.AL4_system.Any_exception(ex);
					if (AL4.AL4_system.Recursion_counter > 1) throw ;
					return "";
				}
				finally {
				}
			}
			return result;
		}
		/// <summary>
		/// Reads a mandatory "{Ident}" and returns it with its braces.
		/// </summary>
		public virtual string M_Class_name() {
			CNT_M_Class_name++;
			string result = "";
			M_Wait("{");
			result = ( ( "{"+M_Ident() )+"}" );
			M_Wait("}");
			return result;
		}
		/// <summary>
		/// Reads an unsigned integer. A "0x", "0b" or "0o" prefix (checked in lower case) selects
		/// base 16, 2 or 8; anything else is decimal. For "0x1F" the prefix is skipped and
		/// M_Radix_number returns 31.
		/// </summary>
		public virtual int M_Number() {
			CNT_M_Number++;
			int result = 0;
			M_Skip_sp();
			if (! ( "0123456789".Contains(M_Next_char())
			)) {
				M_Err("Not an integer number: "+M_Next20());
			}
			// Two characters are compared, so "0X" is also accepted after lowering.
			int Case_3 = -1; string sub = C_String_functions.M_Lower(AL4.AL4_system.Substring(F_Source[F_Line], F_Pos, ( F_Pos + 1 )));
			switch (sub) {
			case "0x" :
				Case_3 = 0;
				break;
			case "0b" :
				Case_3 = 1;
				break;
			case "0o" :
				Case_3 = 2;
				break;
			}
			switch (Case_3) {
			case 0: F_Pos += 2;
				result = M_Radix_number(16);
				break;
			case 1: F_Pos += 2;
				result = M_Radix_number(2);
				break;
			case 2: F_Pos += 2;
				result = M_Radix_number(8);
				break;
			default: result = M_Radix_number(10);
				break;
			}
			return result;
		}
		/// <summary>
		/// Accumulates digits as result = result * X_Base + digit, skipping '_'. It stops at the
		/// first character that is not a digit or a hex letter. For base 16, "1F" gives 1, then
		/// 1*16+15 = 31.
		/// </summary>
		public virtual int M_Radix_number(int X_Base) {
			CNT_M_Radix_number++;
			int result = 0; bool bad = false; bool bad_digit_error = false;
			bool some = false; int start_pos = 0; int to_8 = 0;
			M_Skip_sp();
			bad = false;
			bad_digit_error = false;
			some = false;
			// The loop runs to M_Last()+1 so the character after the line end hits the default
			// case and returns.
			for (start_pos = F_Pos; start_pos <= (long)M_Last()+1; start_pos++) {
				F_Pos = start_pos;
				// In base 10, an 'e' or 'E' after at least one digit starts an exponent, so it
				// ends the integer part instead of being read as a hex digit.
				if ("Ee".Contains(M_Next_char()) && ( X_Base == 10
				) && some
				) {
					break;
				}
				switch (M_Next_char()) {
				case "_" :
					break;
				case "0" :
					result = result * X_Base + C_String_functions.M_Ord(M_Next_char()) - C_String_functions.M_Ord("0");
					// A digit at or above the base is still added but is flagged. For example,
					// base 8 "19" gives 1*8+9 = 17 with an error.
					bad = ((C_String_functions.M_Ord(M_Next_char())) - (C_String_functions.M_Ord("0"))) >= (long)(X_Base);
					some = true;
					break;
				case "1" :
					result = result * X_Base + C_String_functions.M_Ord(M_Next_char()) - C_String_functions.M_Ord("0");
					bad = ((C_String_functions.M_Ord(M_Next_char())) - (C_String_functions.M_Ord("0"))) >= (long)(X_Base);
					some = true;
					break;
				case "2" :
					result = result * X_Base + C_String_functions.M_Ord(M_Next_char()) - C_String_functions.M_Ord("0");
					bad = ((C_String_functions.M_Ord(M_Next_char())) - (C_String_functions.M_Ord("0"))) >= (long)(X_Base);
					some = true;
					break;
				case "3" :
					result = result * X_Base + C_String_functions.M_Ord(M_Next_char()) - C_String_functions.M_Ord("0");
					bad = ((C_String_functions.M_Ord(M_Next_char())) - (C_String_functions.M_Ord("0"))) >= (long)(X_Base);
					some = true;
					break;
				case "4" :
					result = result * X_Base + C_String_functions.M_Ord(M_Next_char()) - C_String_functions.M_Ord("0");
					bad = ((C_String_functions.M_Ord(M_Next_char())) - (C_String_functions.M_Ord("0"))) >= (long)(X_Base);
					some = true;
					break;
				case "5" :
					result = result * X_Base + C_String_functions.M_Ord(M_Next_char()) - C_String_functions.M_Ord("0");
					bad = ((C_String_functions.M_Ord(M_Next_char())) - (C_String_functions.M_Ord("0"))) >= (long)(X_Base);
					some = true;
					break;
				case "6" :
					result = result * X_Base + C_String_functions.M_Ord(M_Next_char()) - C_String_functions.M_Ord("0");
					bad = ((C_String_functions.M_Ord(M_Next_char())) - (C_String_functions.M_Ord("0"))) >= (long)(X_Base);
					some = true;
					break;
				case "7" :
					result = result * X_Base + C_String_functions.M_Ord(M_Next_char()) - C_String_functions.M_Ord("0");
					bad = ((C_String_functions.M_Ord(M_Next_char())) - (C_String_functions.M_Ord("0"))) >= (long)(X_Base);
					some = true;
					break;
				case "8" :
					result = result * X_Base + C_String_functions.M_Ord(M_Next_char()) - C_String_functions.M_Ord("0");
					bad = ((C_String_functions.M_Ord(M_Next_char())) - (C_String_functions.M_Ord("0"))) >= (long)(X_Base);
					some = true;
					break;
				case "9" :
					result = result * X_Base + C_String_functions.M_Ord(M_Next_char()) - C_String_functions.M_Ord("0");
					bad = ((C_String_functions.M_Ord(M_Next_char())) - (C_String_functions.M_Ord("0"))) >= (long)(X_Base);
					some = true;
					break;
				// Hex letters do not set some, so in base 10 a leading 'E' is read as the value 14
				// and flagged as a bad digit.
				case "A" :
					result *= X_Base;
					result += C_String_functions.M_Ord(M_Next_char()) + 10 - C_String_functions.M_Ord("A");
					bad = ((( C_String_functions.M_Ord(M_Next_char()) + 10
					) - C_String_functions.M_Ord("A"))) >= (long)(X_Base);
					break;
				case "B" :
					result *= X_Base;
					result += C_String_functions.M_Ord(M_Next_char()) + 10 - C_String_functions.M_Ord("A");
					bad = ((( C_String_functions.M_Ord(M_Next_char()) + 10
					) - C_String_functions.M_Ord("A"))) >= (long)(X_Base);
					break;
				case "C" :
					result *= X_Base;
					result += C_String_functions.M_Ord(M_Next_char()) + 10 - C_String_functions.M_Ord("A");
					bad = ((( C_String_functions.M_Ord(M_Next_char()) + 10
					) - C_String_functions.M_Ord("A"))) >= (long)(X_Base);
					break;
				case "D" :
					result *= X_Base;
					result += C_String_functions.M_Ord(M_Next_char()) + 10 - C_String_functions.M_Ord("A");
					bad = ((( C_String_functions.M_Ord(M_Next_char()) + 10
					) - C_String_functions.M_Ord("A"))) >= (long)(X_Base);
					break;
				case "E" :
					result *= X_Base;
					result += C_String_functions.M_Ord(M_Next_char()) + 10 - C_String_functions.M_Ord("A");
					bad = ((( C_String_functions.M_Ord(M_Next_char()) + 10
					) - C_String_functions.M_Ord("A"))) >= (long)(X_Base);
					break;
				case "F" :
					result *= X_Base;
					result += C_String_functions.M_Ord(M_Next_char()) + 10 - C_String_functions.M_Ord("A");
					bad = ((( C_String_functions.M_Ord(M_Next_char()) + 10
					) - C_String_functions.M_Ord("A"))) >= (long)(X_Base);
					break;
				case "a" :
					result *= X_Base;
					result += C_String_functions.M_Ord(M_Next_char()) + 10 - C_String_functions.M_Ord("a");
					bad = ((C_String_functions.M_Ord(M_Next_char()) + 10
					) - C_String_functions.M_Ord("a")) >= (long)(X_Base);
					break;
				case "b" :
					result *= X_Base;
					result += C_String_functions.M_Ord(M_Next_char()) + 10 - C_String_functions.M_Ord("a");
					bad = ((C_String_functions.M_Ord(M_Next_char()) + 10
					) - C_String_functions.M_Ord("a")) >= (long)(X_Base);
					break;
				case "c" :
					result *= X_Base;
					result += C_String_functions.M_Ord(M_Next_char()) + 10 - C_String_functions.M_Ord("a");
					bad = ((C_String_functions.M_Ord(M_Next_char()) + 10
					) - C_String_functions.M_Ord("a")) >= (long)(X_Base);
					break;
				case "d" :
					result *= X_Base;
					result += C_String_functions.M_Ord(M_Next_char()) + 10 - C_String_functions.M_Ord("a");
					bad = ((C_String_functions.M_Ord(M_Next_char()) + 10
					) - C_String_functions.M_Ord("a")) >= (long)(X_Base);
					break;
				case "e" :
					result *= X_Base;
					result += C_String_functions.M_Ord(M_Next_char()) + 10 - C_String_functions.M_Ord("a");
					bad = ((C_String_functions.M_Ord(M_Next_char()) + 10
					) - C_String_functions.M_Ord("a")) >= (long)(X_Base);
					break;
				case "f" :
					result *= X_Base;
					result += C_String_functions.M_Ord(M_Next_char()) + 10 - C_String_functions.M_Ord("a");
					bad = ((C_String_functions.M_Ord(M_Next_char()) + 10
					) - C_String_functions.M_Ord("a")) >= (long)(X_Base);
					break;
				// Any other character ends the number and leaves the cursor on it.
				default: return result;
				}
				// bad_digit_error limits the report to one error per number, even if several
				// digits are out of range.
				if (bad && ! ( bad_digit_error
				)) {
					M_Err((("Bad digit for base "+AL4.AL4_system.Str(X_Base))+": "+M_Next20()));
					bad_digit_error = true;
				}
			}
			return result;
		}
		/// <summary>
		/// Reads a decimal real: an optional '-', integer digits with '_' allowed, an optional
		/// fraction after '.', and an optional e/E exponent read by M_Integer. For "-1_2.5e2":
		/// integer 12, fraction gives 12.5, exponent 2 gives 1250, and the sign gives -1250.
		/// </summary>
		public virtual double M_Real_number() {
			CNT_M_Real_number++;
			double result = 0.0; bool is_negative = false; int start_pos = 0;
			double frac = 0.0; int p2 = 0; int to_9 = 0;
			int exp = 0; bool not_digit = false;
			M_Skip_sp();
			if (M_Next_char().Equals("-")) {
				M_Skip_char();
				M_Skip_sp();
				is_negative = true;
			}
			int last_9 = M_Last();
			// start_pos only bounds the iterations; the cursor is advanced by M_Skip_char for each
			// digit or '_'.
			for (start_pos = 0; start_pos <= (long)last_9; start_pos++) {
				switch (M_Next_char()) {
				case "0" :
					result = result * 10.0 + C_String_functions.M_Ord(M_Next_char()) - C_String_functions.M_Ord("0");
					M_Skip_char();
					break;
				case "1" :
					result = result * 10.0 + C_String_functions.M_Ord(M_Next_char()) - C_String_functions.M_Ord("0");
					M_Skip_char();
					break;
				case "2" :
					result = result * 10.0 + C_String_functions.M_Ord(M_Next_char()) - C_String_functions.M_Ord("0");
					M_Skip_char();
					break;
				case "3" :
					result = result * 10.0 + C_String_functions.M_Ord(M_Next_char()) - C_String_functions.M_Ord("0");
					M_Skip_char();
					break;
				case "4" :
					result = result * 10.0 + C_String_functions.M_Ord(M_Next_char()) - C_String_functions.M_Ord("0");
					M_Skip_char();
					break;
				case "5" :
					result = result * 10.0 + C_String_functions.M_Ord(M_Next_char()) - C_String_functions.M_Ord("0");
					M_Skip_char();
					break;
				case "6" :
					result = result * 10.0 + C_String_functions.M_Ord(M_Next_char()) - C_String_functions.M_Ord("0");
					M_Skip_char();
					break;
				case "7" :
					result = result * 10.0 + C_String_functions.M_Ord(M_Next_char()) - C_String_functions.M_Ord("0");
					M_Skip_char();
					break;
				case "8" :
					result = result * 10.0 + C_String_functions.M_Ord(M_Next_char()) - C_String_functions.M_Ord("0");
					M_Skip_char();
					break;
				case "9" :
					result = result * 10.0 + C_String_functions.M_Ord(M_Next_char()) - C_String_functions.M_Ord("0");
					M_Skip_char();
					break;
				case "_" :
					M_Skip_char();
					break;
				default: not_digit = true;
					break;
				}
				if (not_digit) {
					break;
				}
			}
			// The '.' is always consumed. Missing digits after it are reported, and the fraction
			// loop then reads nothing.
			if (M_Next_char().Equals(".")) {
				M_Skip_char();
				if (! ( "0123456789".Contains(M_Next_char())
				)) {
					M_Err("Digits must follow \'.\' in real number");
				}
				frac = 1.0;
				for (p2 = F_Pos; p2 <= (long)M_Last(); p2++) {
					if (M_Next_char().Equals("_")) {
						M_Skip_char();
					}
					else {
						if ("0123456789".Contains(M_Next_char())) {
							// frac shrinks by a factor of 10 for each digit, so "25" after '.'
							// adds 2*0.1 + 5*0.01.
							frac = AL4.AL4_system.Safe_div(frac, 10.0);
							result += ( C_String_functions.M_Ord(M_Next_char()) - C_String_functions.M_Ord("0"))*frac;
							M_Skip_char();
						}
						else {
							break;
						}
					}
				}
			}
			int Case_4 = -1;
			switch (M_Next_char()) {
			case "e" :
				Case_4 = 0;
				break;
			case "E" :
				Case_4 = 0;
				break;
			}
			switch (Case_4) {
			case 0: M_Skip_char();
				// The exponent may carry its own sign, because M_Integer accepts '-' and '+'.
				exp = M_Integer();
				result = result*C_Mathematics.M_Power(10.0, exp);
				break;
			}
			// The sign is applied last, after the exponent scaling.
			if (is_negative) {
				result = ( - result );
			}
			return result;
		}
		/// <summary>
		/// Reads an integer with an optional leading '-' or '+' and then any M_Number form, for
		/// example "-0x10" gives -16.
		/// </summary>
		public virtual int M_Integer() {
			CNT_M_Integer++;
			int result = 0; bool is_negative = false;
			M_Skip_sp();
			if (M_Symbol("-")) {
				is_negative = true;
			}
			// A '+' is consumed with no effect; it is only looked for when no '-' was seen.
			if (! ( is_negative
			) && M_Symbol("+")) {
			}
			result = M_Number();
			if (is_negative) {
				result = ( - result );
			}
			return result;
		}
		/// <summary>
		/// True when the cursor is past the last line or past the last character of the current
		/// line.
		/// </summary>
		public virtual bool M_End_of_line() {
			CNT_M_End_of_line++;
			bool result = false;
			// The line-count test comes first so that M_Last, which indexes F_Source[F_Line], is
			// skipped once F_Line is past the end.
			result = ( ( F_Line >= (long)(F_Source.Count) ) || ( F_Pos > (long)(M_Last()) ) );
			return result;
		}
		/// <summary>
		/// Uses F_Pos &gt;= M_Last(), so unlike M_End_of_line it already reports the end while the
		/// cursor is on the last character.
		/// </summary>
		public virtual bool M_End_of_source() {
			CNT_M_End_of_source++;
			bool result = false;
			result = ( ( F_Line >= (long)(F_Source.Count) ) || ( ( F_Line == (long)(F_Source.Count - 1) ) && ( F_Line >= (long)(F_Source.Count) ) )
			|| ( F_Pos >= (long)(M_Last()) ));
			return result;
		}
		/// <summary>
		/// Ends the current line and moves to the first non-blank character of the next line that
		/// has content.
		/// </summary>
		public virtual void M_Fin() {
			CNT_M_Fin++;
			int i = 0;
			if (! ( M_End_of_line()
			)) {
				M_Skip_sp();
				// Only "//" may follow on the current line; any other leftover text is reported as
				// ambiguous.
				if (! ( AL4.AL4_system.Substring(F_Source[F_Line], F_Pos, ( F_Pos + 1 )).Equals("//")
				)) {
					M_Err(("Ambiguous characters: "+M_Next20()));
				}
			}
			// Blank lines are skipped: the loop returns at the first line where M_Skip_sp leaves a
			// character under the cursor.
			for (i = ( F_Line + 1 ); i <= (long)(F_Source.Count); i++) {
				F_Line = i;
				F_Pos = 0;
				M_Skip_sp();
				if (! ( M_End_of_line()
				)) {
					return ;
				}
			}
		}
		/// <summary>
		/// Appends X_Append as a new last line and puts the cursor at its start. With 3 lines and
		/// F_Line 1, F_Line becomes 3, which is the new line's index.
		/// </summary>
		public virtual void M_Test_line(string X_Append) {
			CNT_M_Test_line++;
			System.Exception bFex0 = null; if ( true ) {
				try {
					// F_Line is changed only when it points inside the list; a cursor already past
					// the end keeps its value.
					if ( F_Line < (long)(F_Source.Count) ) {
						F_Line = F_Source.Count;
					}
					// The new line may reuse an index whose length was cached earlier, so the
					// cache is reset before M_Last is used on it.
					F_last_last_line = -1;
					F_Pos = 0;
					F_Source.Add(X_Append);
				}
				catch (System.OutOfMemoryException ex) {
					AL4.AL4_system.Any_exception(ex);
					if (AL4.AL4_system.Recursion_counter > 1) throw ;
					return;
				}
				finally {
				}
			}
		}
		/// <summary>
		/// Tests the character under the cursor.
		/// </summary>
		public virtual bool M_Next_is_letter() {
			CNT_M_Next_is_letter++;
			bool result = false; string ch = "";
			ch = M_Next_char();
			// Codes of 1280 and above count as letters without the table; lower codes are looked
			// up in the table.
			result = ( ( C_String_functions.M_Ord(ch) ) >= (long)(1280) ) || M_Is_letter_based_on_precalculated_table(ch);
			return result;
		}
		/// <summary>
		/// Returns the text from the cursor through index F_Pos+20, used to show context in error
		/// messages.
		/// </summary>
		public virtual string M_Next20() {
			CNT_M_Next20++;
			string result = "";
			result = AL4.AL4_system.Substring(F_Source[F_Line], F_Pos, ( F_Pos + 20 ));
			return result;
		}
		/// <summary>
		/// Like M_Next20, but when only blanks remain it shows the next line after a line break
		/// instead.
		/// </summary>
		public virtual string M_Next20_next() {
			CNT_M_Next20_next++;
			string result = "";
			result = AL4.AL4_system.Substring(F_Source[F_Line], F_Pos, ( F_Pos + 20 ));
			if (C_String_functions.M_Trim(result).Equals("")) {
				result = ( ( "\r\n"+F_Source[F_Line+1] )+"" );
			}
			return result;
		}
		/// <summary>
		/// Main token matcher. It skips whitespace, and if X_S is under the cursor it consumes it
		/// plus the following whitespace and returns true.
		/// </summary>
		public virtual bool M_Symbol(string X_S) {
			CNT_M_Symbol++;
			bool result = false; bool bFni4 = false;
			// A failed match still leaves the cursor past the leading whitespace.
			M_Skip_sp();
			if (AL4.AL4_system.Substring(F_Source[F_Line], F_Pos, ( F_Pos + X_S.Length ) - 1).Equals(X_S)) {
				bFni4 = M_Next_is_letter();
				F_Pos += ( X_S.Length );
				// A word-like symbol, one whose first and last characters are letters, is refused
				// when a letter follows it. So "TO" does not match "TOTAL", but it does match "TO
				// x" and also "TO1", since digits and '_' do not block it.
				if (( M_is_letter(AL4.AL4_system.Single_symbol(X_S, 0)) && bFni4 && M_Next_is_letter() ) && M_is_letter(AL4.AL4_system.Single_symbol(X_S, ( X_S.Length ) - 1))
				) {
					// The position is rolled back to the start of the symbol; whitespace skipped
					// before it stays skipped.
					F_Pos -= ( X_S.Length );
					return result;
				}
				M_Skip_sp();
				result = true;
			}
			return result;
		}
		/// <summary>
		/// A letter here is any character whose upper and lower forms differ, so digits, '_' and
		/// symbols are not letters.
		/// </summary>
		public static bool M_is_letter(string X_S) {
			CNT_M_is_letter++;
			bool result = false;
			result = ! ( C_String_functions.M_Upper(X_S).Equals(C_String_functions.M_Lower(X_S))
			);
			return result;
		}
		/// <summary>
		/// Looks ahead: reports whether M_Symbol would match, without consuming the symbol or the
		/// surrounding whitespace.
		/// </summary>
		public virtual bool M_Next_symbol(string X_S) {
			CNT_M_Next_symbol++;
			bool result = false; int p1 = 0;
			p1 = F_Pos;
			try {
				if (M_Symbol(X_S)) {
					result = true;
				}
			}
			finally {
				// Restoring in finally puts the cursor back even if M_Symbol throws.
				F_Pos = p1;
			}
			return result;
		}
		/// <summary>
		/// Requires X_S at the cursor. If it is missing, an error is built with the context lines,
		/// the current line cut at the cursor with an arrow, the rest of the line shown indented
		/// below, and the following lines.
		/// </summary>
		public virtual void M_Wait(string X_S) {
			CNT_M_Wait++;
			string err = ""; int k = 0; string str = ""; int to_10 = 0;
			int to_11 = 0; System.Exception bFex0 = null; if ( true ) {
				try {
					if (M_Symbol(X_S)) {
						return;
					}
					err = ("Waiting for "+X_S+", after: ");
					// If the current line is not empty, no earlier lines are shown. Otherwise the
					// lines from the nearest non-empty line above up to the previous line are
					// added. Lines are labelled with their raw F_Source index.
					for (k = F_Line; k >= (long)(0); k--) {
						str = F_Source[k];
						if ( ! ( str.Equals("")
						)) {
							if (k == (long)(F_Line)) {
								break;
							}
							for (to_10 = k; to_10 <= (long)(F_Line-1); to_10++) {
								err = ( ( ( ( err+"\r\n"+AL4.AL4_system.Str(to_10) )+": ")+F_Source[to_10] )+"" );
							}
							break;
						}
					}
					// The spaces repeated F_Pos times line the rest of the line up under the
					// cursor column.
					err = err+"\r\n"+AL4.AL4_system.Str(F_Line)+": "+AL4.AL4_system.Substring(F_Source[F_Line], 0, ( F_Pos - 1 ))+"<---------------"+"\r\n"+C_String_functions.M_Repeat(" ", F_Pos)+M_Rest_of_line();
					// Following lines are added up to and including the first non-empty one.
					for (to_11 = ( F_Line + 1 ); to_11 <= (long)( F_Source.Count - 1 ); to_11++) {
						err = ( ( ( ( err+"\r\n"+AL4.AL4_system.Str(to_11) )+": ")+F_Source[to_11] )+"" );
						if ( ! ( F_Source[to_11].Equals("")
						)) {
							break;
						}
					}
					M_Err(err);
				}
				catch (System.OutOfMemoryException ex) {
					AL4.AL4_system.Any_exception(ex);
					if (AL4.AL4_system.Recursion_counter > 1) throw ;
					return;
				}
				finally {
				}
			}
		}
		/// <summary>
		/// Like M_Wait, but with a caller-supplied detail and only a short context from
		/// M_Next20_next.
		/// </summary>
		public virtual void M_Wait_det(string X_S, string X_Det) {
			CNT_M_Wait_det++;
			if (! ( M_Symbol(X_S)
			)) {
				M_Err(((((("Waiting for "+X_S)+", ")+X_Det)+", found: ")+M_Next20_next()));
			}
		}
		/// <summary>
		/// Requires ';'. Unless a '.' comes next, it then finishes the line with M_Fin, so "; ."
		/// keeps the cursor on the same line.
		/// </summary>
		public virtual void M_Want_semicolon(string X_Reason) {
			CNT_M_Want_semicolon++;
			if (! ( M_Symbol(";")
			)) {
				M_Err(("Waiting \';\' "+X_Reason+", but: "+M_Next20()));
			}
			if ( ! ( M_Next_symbol(".")
			)) {
				M_Fin();
			}
		}
		/// <summary>
		/// True when the current line, with trailing whitespace removed, ends with X_S.
		/// </summary>
		public virtual bool M_Ending(string X_S) {
			CNT_M_Ending++;
			bool result = false; string str = "";
			str = C_String_functions.M_TrimR(F_Source[F_Line]);
			result = AL4.AL4_system.Substring(str, ( str.Length ) - ( X_S.Length ), ( str.Length ) - 1).Equals(X_S);
			return result;
		}
		public virtual int M_Remove_comments() {
			CNT_M_Remove_comments++;
			int result = 0; int lmc = 0;
			int cont_mcl = 0; int k = 0; int to_12 = 0;
			string source_line = ""; string str = "";
			int kf = 0; int to_13 = 0;
			lmc = 0;
			// lmc above 0 means inside comment text and holds the 1-based line where it began (1
			// for the file start). A value below 0 means inside code. cont_mcl is the first index
			// to blank, or -1 if none.
			lmc = 1;
			cont_mcl = -1;
			for (to_12 = 0; to_12 <= (long)( F_Source.Count - 1 ); to_12++) {
				k = to_12;
				F_Line = k;
				F_Pos = 0;
				source_line = C_String_functions.M_TrimR(F_Source[k]);
				str = C_String_functions.M_TrimL(source_line);
				if ( ( ( lmc < (long)(0) ) && ( AL4.AL4_system.Substring(source_line, ( source_line.Length ) - 1 - 1, ( source_line.Length ) - 1).Equals("*/")
				) ) && ( k == (long)( F_Source.Count - 1 ) )
				) {
					cont_mcl = k;
				}
				else {
					if ( ( lmc < (long)(0) ) && ( AL4.AL4_system.Substring(source_line, ( source_line.Length ) - 1 - 1, ( source_line.Length ) - 1).Equals("*/")
					) ) {
						lmc = k + 1;
					}
					else {
						if ( ( lmc > (long)(0) ) && ( AL4.AL4_system.Substring(str, 0, 1).Equals("/*")
						) ) {
							cont_mcl = lmc - 1;
							lmc = -1;
						}
					}
				}
				// Only a trimmed line equal to "END" is considered.
				if (str.Equals("END")) {
					if (lmc < (long)(0)) {
						M_remove_final_comment_close("*/", ( k + 1 ), false);
						result = ( k - 1 );
						return result;
					}
					else {
						// END inside comment text does not stop the pass; only a warning is given.
						M_Warn(("Single END found in multiline comments started in line "+AL4.AL4_system.Str(lmc)));
					}
				}
				// Trailing whitespace is dropped only when there is some, which avoids rewriting
				// unchanged lines.
				if ((F_Source[k].Length) > (long)(source_line.Length)) {
					F_Source[k] = source_line;
				}
				// Runs on line k because F_Line was set to k at the top of this iteration.
				M_Remove_single_line_comment();
				// Blanking is done after the single-line comment pass, and F_Line is still k here,
				// so the range ends at the current line.
				if ( ! ( cont_mcl < (long)(0)
				)) {
					for (kf = cont_mcl; kf <= (long)(F_Line); kf++) {
						F_Source[kf] = "";
					}
					cont_mcl = -1;
				}
			}
			result = ( F_Source.Count - 1 );
			return result;
		}
		/// <summary>
		/// Searches from X_From for the first line equal to X_Sym after trimming and blanks it.
		/// Non-empty lines before it are collected. If X_Sym is never found, the collected lines
		/// are reported as an error unless X_Old is set.
		/// </summary>
		public virtual void M_remove_final_comment_close(string X_Sym, int X_From, bool X_Old) {
			CNT_M_remove_final_comment_close++;
			int k = 0; string str = ""; string not_empty = "";
			int to_14 = 0; System.Exception bFex0 = null; if ( true ) {
				try {
					for (to_14 = X_From; to_14 <= (long)( F_Source.Count - 1 ); to_14++) {
						k = to_14;
						str = C_String_functions.M_Trim(F_Source[k]);
						// Once found, any non-empty lines passed before it are ignored.
						if (str.Equals(X_Sym)) {
							F_Source[k] = "";
							return;
						}
						if ( ! ( str.Equals("")
						)) {
							not_empty = ( not_empty+str+"\r\n" );
						}
					}
					if ( ! ( X_Old
					) && ! ( not_empty.Equals("")
					)) {
						M_Err(("Multiline comment start after final END is not set but there are non-empty lines there: "
						+not_empty));
					}
				}
				catch (System.OutOfMemoryException ex) {
					AL4.AL4_system.Any_exception(ex);
					if (AL4.AL4_system.Recursion_counter > 1) throw ;
					return;
				}
				finally {
				}
			}
		}
		/// <summary>
		/// Cuts the current line at the first "//" that lies outside "..." and '...' spans. For `x
		/// := "a//b" // c`, the line becomes `x := "a//b" `.
		/// </summary>
		public virtual void M_Remove_single_line_comment() {
			CNT_M_Remove_single_line_comment++;
			string str = "";
			bool quot = false; bool ch = false; int start_pos = 0;
			int to_15 = 0; int to_16 = 0;
			str = F_Source[F_Line];
			// Fast exit: lines with no "//" are left untouched.
			if ( ! ( str.Contains("//")
			)) {
				return ;
			}
			quot = false;
			ch = false;
			int Moment_1 = 0;
			// A raw '' line (or @'' line) is cut right after its closing ''. Text after it is
			// dropped whether or not it is //.
			if (C_String_functions.M_Starting(C_String_functions.M_Trim(str), "\'\'") || C_String_functions.M_Starting(C_String_functions.M_Trim(str), "@\'\'")) {
				start_pos = AL4.AL4_system.Find_str(str, "\'\'");
				for (to_15 = ( start_pos + 2 ); to_15 <= (long)( str.Length - 1 ); to_15++) {
					if (AL4.AL4_system.Single_symbol(str, to_15).Equals("\'") && AL4.AL4_system.Single_symbol(str, ( to_15 + 1 )).Equals("\'")
					) {
						F_Source[F_Line] = AL4.AL4_system.Substring(str, 0, ( to_15 + 1 ));
						return;
					}
				}
			}
			for (to_16 = Moment_1; to_16 <= (long)( str.Length - 1 ); to_16++) {
				start_pos = to_16;
				switch (AL4.AL4_system.Single_symbol(str, start_pos)) {
				// A double quote toggles the string state only outside a single-quoted span.
				case "\"" :
					if ( ! ( ch
					)) {
						quot = ! ( quot
						);
					}
					break;
				// A single quote toggles its state only outside a double-quoted string.
				case "\'" :
					if ( ! ( quot
					)) {
						ch = ! ( ch
						);
					}
					break;
				// The inclusive end start_pos-1 keeps everything before the first '/' of the
				// comment.
				case "/" :
					if ( ( (! ( quot
					)  && ! ( ch
					)) && AL4.AL4_system.Single_symbol(str, ( start_pos + 1 )).Equals("/")
					) ) {
						F_Source[F_Line] = AL4.AL4_system.Substring(str, 0, ( start_pos - 1 ));
						return;
					}
					break;
				}
			}
		}
		/// <summary>
		/// Checks line lengths and quote balance for lines up to X_To. Lines longer than 80
		/// characters after trimming the right side are reported as warnings or errors depending on
		/// F_Warning_80. Lines whose trimmed text starts with "//" are exempt.
		/// </summary>
		public virtual void M_Check_lines_len(int X_To) {
			CNT_M_Check_lines_len++;
			string str = ""; string mess = ""; int k = 0;
			int to_17 = 0; int to_18 = 0;
			for (to_17 = 0; to_17 <= (long)( F_Source.Count - 1 ); to_17++) {
				k = to_17;
				str = F_Source[k];
				F_Line = k;
				// The length pass stops after X_To.
				if ((F_Line) > (long)(X_To)) {
					break;
				}
				if (C_String_functions.M_Starting(C_String_functions.M_TrimL(str), "//")) {
					continue;
				}
				if ((C_String_functions.M_TrimR(str).Length) > (long)(80)) {
					mess = ( "Line length exceeds 80 characters: ["+str+"], Len="+AL4.AL4_system.Str(C_String_functions.M_TrimR(str).Length)
					);
					if (F_Warning_80) {
						M_Warn(mess);
					}
					else {
						M_Err(mess);
					}
				}
			}
			// The quote pass covers every line; only lines with a quote character are checked, and
			// X_To decides inside M_check_1_line_quot whether a problem is an error or a warning.
			for (to_18 = 0; to_18 <= (long)( F_Source.Count - 1 ); to_18++) {
				k = to_18;
				str = F_Source[k];
				F_Line = k;
				if ( ( ! ( str.Contains("\"")
				) && ! ( str.Contains("\'")
				))) {
					continue;
				}
				M_check_1_line_quot(C_String_functions.M_Trim(str), X_To);
			}
		}
		/// <summary>
		/// Counts double quotes that lie outside single-quoted spans; an odd count means the quotes
		/// are unbalanced. For `'"'` the count is 0, and for `a "b' c"` it is 2, so both pass.
		/// </summary>
		public virtual void M_check_1_line_quot(string X_S, int X_To) {
			CNT_M_check_1_line_quot++;
			string str = ""; int quests = 0; bool ch = false;
			bool quot = false; int k = 0; string err = "";
			int to_19 = 0;
			str = X_S;
			// Lines starting with raw "''" text are not checked.
			if (C_String_functions.M_Starting(C_String_functions.M_Trim(str), "\'\'")) {
				return;
			}
			quests = 0;
			ch = false;
			quot = false;
			int Moment_2 = 0;
			for (to_19 = Moment_2; to_19 <= (long)( str.Length - 1 ); to_19++) {
				k = to_19;
				switch (AL4.AL4_system.Single_symbol(str, k)) {
				case "\"" :
					if ( ! ( ch
					)) {
						quot = ! ( quot
						);
						quests++;
					}
					break;
				case "\'" :
					if ( ! ( quot
					)) {
						ch = ! ( ch
						);
					}
					break;
				}
			}
			if (AL4.AL4_system.Safe_rest(quests, 2) != (long)(0)) {
				err = "Quotations are not balanced";
				// Lines after X_To only get a warning; earlier lines get an error that shows the
				// line and its length.
				if ((F_Line) > (long)(X_To)) {
					M_Warn(err);
				}
				else {
					M_Err(( ( ( ( err+": ["+F_Source[F_Line] )+"], Len=")+AL4.AL4_system.Str(F_Source[F_Line].Length) )+"" ));
				}
			}
		}
		/// <summary>
		/// Returns X_N spaces, or an empty string when X_N is 0 or negative.
		/// </summary>
		public static string M_Sp(int X_N) {
			CNT_M_Sp++;
			string result = ""; int i = 0; int to_20 = 0;
			System.Exception bFex0 = null; if ( true ) {
				try {
					for (to_20 = ( 0 + 1 ); to_20 <= (long)(X_N); to_20++) {
						i = to_20;
						result += " ";
					}
					return result;
				}
				catch (System.OutOfMemoryException ex) {
					AL4.AL4_system.Any_exception(ex);
					if (AL4.AL4_system.Recursion_counter > 1) throw ;
					return "";
				}
				finally {
				}
			}
			return result;
		}
		/// <summary>
		/// Joins continued lines, walking from X_Last back to 0. Line k+1 is read, so X_Last must
		/// be below the last index. Walking backwards lets a chain collapse into its first line:
		/// with X_Last 1, ["f(a,","b,","c)"] becomes ["f(a,\r\nb,\r\nc)","",""].
		/// </summary>
		public virtual void M_Merge_continued(int X_Last) {
			CNT_M_Merge_continued++;
			int k = 0; int k2 = 0; string str = "";
			string pr = ""; int to_21 = 0; int to_22 = 0;
			System.Exception bFex0 = null; if ( true ) {
				try {
					for (to_21 = X_Last; to_21 >= (long)(0); to_21--) {
						k = to_21;
						// Any line with a double quote gets a balance check, whether or not it is
						// merged.
						if (F_Source[k].Contains("\"")) {
							M_check_quotes_balance(k);
						}
						// Finds the nearest non-blank line at or above k; its last character
						// decides whether line k+1 continues it.
						for (to_22 = k; to_22 >= (long)(0); to_22--) {
							k2 = to_22;
							F_Line = k2;
							if ( ! ( C_String_functions.M_Trim(F_Source[k2]).Equals("")
							)) {
								break;
							}
						}
						if (F_Source[F_Line].Equals("")) {
							continue;
						}
						pr = C_String_functions.M_TrimR(F_Source[F_Line]);
						pr = AL4.AL4_system.Single_symbol(pr, ( pr.Length ) - 1);
						// A line ending in '.' or ';' is complete and is never joined.
						if (".;".Contains(pr)) {
							continue;
						}
						// A trailing ',', '(' or '[' always pulls the next line in, even when that
						// line is blank.
						if (",([".Contains(pr)) {
							AL4.DynAStr backup_1 = F_Source;
							backup_1[k] = ( backup_1[k] + "\r\n"+F_Source[( k + 1 )] );
							F_Source[( k + 1 )] = "";
							continue;
						}
						// Beyond this point an empty next line is never joined.
						str = C_String_functions.M_TrimL(F_Source[( k + 1 )]);
						if (str.Equals("")) {
							continue;
						}
						// A line ending in "''" followed by a line starting with "''" continues
						// raw text, so the two lines are joined.
						if (pr.Equals("\'")) {
							pr = C_String_functions.M_TrimR(F_Source[F_Line]);
							pr = AL4.AL4_system.Substring(pr, ( pr.Length ) - 1 - 1, ( pr.Length ) - 1);
							if ( ( pr.Equals("\'\'") && AL4.AL4_system.Substring(str, 0, 1).Equals("\'\'")
							) ) {
								AL4.DynAStr backup_2 = F_Source;
								backup_2[k] = ( backup_2[k] + "\r\n"+F_Source[( k + 1 )] );
								F_Source[( k + 1 )] = "";
								continue;
							}
						}
						if ( ( (! ( C_String_functions.M_Starting(C_String_functions.M_TrimL(F_Source[k]), "--")
						) && ! ( "<{[(.;".Contains(AL4.AL4_system.Single_symbol(str, 0))
						)) && ! ( new AL4.FixAStr(new string[] { "--", ">>", "*/" }).Contains(AL4.AL4_system.Substring(str, 0, 1))
						))  && ( ( C_String_functions.M_Ord(AL4.AL4_system.Single_symbol(str, 0)) ) < (long)(1280) ) && ! ( "0123456789".Contains(AL4.AL4_system.Single_symbol(str, 0))
						) && ! ( M_Is_letter_based_on_precalculated_table(AL4.AL4_system.Single_symbol(str, 0))
						)) {
							AL4.DynAStr backup_3 = F_Source;
							backup_3[k] = ( backup_3[k] + "\r\n"+F_Source[( k + 1 )] );
							F_Source[( k + 1 )] = "";
						}
					}
				}
				catch (System.OutOfMemoryException ex) {
					AL4.AL4_system.Any_exception(ex);
					if (AL4.AL4_system.Recursion_counter > 1) throw ;
					return;
				}
				finally {
				}
			}
		}
		/// <summary>
		/// Same quote count as M_check_1_line_quot, but for line X_L, and always reported as an
		/// error.
		/// </summary>
		public virtual void M_check_quotes_balance(int X_L) {
			CNT_M_check_quotes_balance++;
			string str = ""; int quests = 0; bool ch = false;
			bool quot = false; int k = 0; int old_line = 0;
			int to_23 = 0;
			str = F_Source[X_L];
			if (C_String_functions.M_Starting(C_String_functions.M_Trim(str), "\'\'")) {
				return;
			}
			quests = 0;
			ch = false;
			quot = false;
			int Moment_3 = 0;
			for (to_23 = Moment_3; to_23 <= (long)( str.Length - 1 ); to_23++) {
				k = to_23;
				switch (AL4.AL4_system.Single_symbol(str, k)) {
				case "\"" :
					if ( ! ( ch
					)) {
						quot = ! ( quot
						);
						quests++;
					}
					break;
				case "\'" :
					if ( ! ( quot
					)) {
						ch = ! ( ch
						);
					}
					break;
				}
			}
			if (AL4.AL4_system.Safe_rest(quests, 2) == (long)(0)) {
				return;
			}
			// F_Line is pointed at X_L only while the error is reported and is restored in
			// finally, so the caller's cursor line is kept.
			old_line = F_Line;
			try {
				F_Line = X_L;
				M_Err("Quotes are not balanced in line: "+"\r\n"+str+"\r\n");
			}
			finally {
				F_Line = old_line;
			}
		}
		/// <summary>
		/// Skips over an expression without evaluating it and returns its trimmed source text. It
		/// tracks bracket depth and stops at an unmatched closing bracket or at ':', ';', '.' or
		/// ',' outside brackets. For "a + f(b, c); x" it returns "a + f(b, c)".
		/// </summary>
		public virtual string M_Scan_expr() {
			CNT_M_Scan_expr++;
			string result = ""; int start_pos = 0; int bracket = 0;
			int j = 0; string tn = ""; double tr = 0.0;
			int to_24 = 0; bool stop_expr = false;
			// The result is cut from the current line, starting where the scan began.
			start_pos = F_Pos;
			bracket = 0;
			// The bound only limits the number of tokens; stop_expr is the normal exit.
			int last_24 = M_Last() + 1;
			for (to_24 = F_Pos; to_24 <= (long)last_24; to_24++) {
				j = to_24;
				M_Skip_sp();
				switch (M_Next_char()) {
				// A NUL character from M_Next_char also ends the expression.
				case "\0" :
					stop_expr = true;
					break;
				// String constants are read with M_String_const so that quotes and brackets inside
				// them are not counted.
				case "\"" :
					tn = M_String_const(false);
					break;
				case "#" :
					tn = M_String_const(false);
					break;
				case "@" :
					tn = M_String_const(false);
					break;
				case "(" :
					bracket++;
					M_Skip_char();
					break;
				case "[" :
					bracket++;
					M_Skip_char();
					break;
				case "{" :
					bracket++;
					M_Skip_char();
					break;
				case ")" :
					bracket--;
					// A closing bracket that would make the depth negative belongs to the caller
					// and is left unconsumed.
					if ((bracket) < (long)(0)) {
						stop_expr = true;
						break;
					}
					M_Skip_char();
					break;
				case "]" :
					bracket--;
					if ((bracket) < (long)(0)) {
						stop_expr = true;
						break;
					}
					M_Skip_char();
					break;
				case "}" :
					bracket--;
					if ((bracket) < (long)(0)) {
						stop_expr = true;
						break;
					}
					M_Skip_char();
					break;
				case "!" :
					M_Skip_char();
					break;
				case "<" :
					M_Skip_char();
					break;
				case ">" :
					M_Skip_char();
					break;
				case "=" :
					M_Skip_char();
					break;
				case "+" :
					M_Skip_char();
					break;
				case "-" :
					M_Skip_char();
					break;
				case "*" :
					M_Skip_char();
					break;
				case "/" :
					M_Skip_char();
					break;
				case "%" :
					M_Skip_char();
					break;
				case "&" :
					M_Skip_char();
					break;
				case "|" :
					M_Skip_char();
					break;
				case "^" :
					M_Skip_char();
					break;
				case "0" :
					tr = M_Real_number();
					break;
				case "1" :
					tr = M_Real_number();
					break;
				case "2" :
					tr = M_Real_number();
					break;
				case "3" :
					tr = M_Real_number();
					break;
				case "4" :
					tr = M_Real_number();
					break;
				case "5" :
					tr = M_Real_number();
					break;
				case "6" :
					tr = M_Real_number();
					break;
				case "7" :
					tr = M_Real_number();
					break;
				case "8" :
					tr = M_Real_number();
					break;
				case "9" :
					tr = M_Real_number();
					break;
				// At depth 0 these separators end the expression. Because of this, a '.' after an
				// identifier outside brackets ends it too, while "1.5" is consumed whole by
				// M_Real_number.
				case ":" :
					if (! ( (bracket) > (long)(0)
					)) {
						stop_expr = true;
						break;
					}
					M_Skip_char();
					break;
				case ";" :
					if (! ( (bracket) > (long)(0)
					)) {
						stop_expr = true;
						break;
					}
					M_Skip_char();
					break;
				case "." :
					if (! ( (bracket) > (long)(0)
					)) {
						stop_expr = true;
						break;
					}
					M_Skip_char();
					break;
				case "," :
					if (! ( (bracket) > (long)(0)
					)) {
						stop_expr = true;
						break;
					}
					M_Skip_char();
					break;
				// A quoted identifier such as 'name' must be closed by a single quote.
				case "\'" :
					M_Skip_char();
					tn = M_Ident();
					M_Wait("\'");
					break;
				// Anything else is read as an identifier.
				default: tn = M_Ident();
					break;
				}
				if (stop_expr) {
					break;
				}
			}
			// If nothing was consumed the text is empty and an error is reported.
			result = C_String_functions.M_Trim(AL4.AL4_system.Substring(F_Source[F_Line], start_pos, ( F_Pos - 1 )));
			if (result.Equals("")) {
				M_Err("Expression is empty");
			}
			return result;
		}
		/// <summary>
		/// Reads "[e1, e2, ...]" using M_Scan_expr for each item and returns it with ", " between
		/// items, so "[1,2 ]" becomes "[1, 2]".
		/// </summary>
		public virtual string M_Scan_array() {
			CNT_M_Scan_array++;
			string result = ""; int p1 = 0;
			int to_25 = 0; System.Exception bFex0 = null; if ( true ) {
				try {
					M_Wait("[");
					result = ( "["+M_Scan_expr() );
					p1 = F_Pos;
					int last_25 = M_Last();
					// The bound only limits the number of items; the loop ends when no ','
					// follows.
					for (to_25 = p1; to_25 <= (long)last_25; to_25++) {
						if (! ( M_Symbol(",")
						)) {
							break;
						}
						result = ( ( result+", "+M_Scan_expr() )+"" );
					}
					M_Wait("]");
					result += "]";
					return result;
				}
				catch (System.OutOfMemoryException ex) {
					AL4.AL4_system.Any_exception(ex);
					if (AL4.AL4_system.Recursion_counter > 1) throw ;
					return "";
				}
				finally {
				}
			}
			return result;
		}
		/// <summary>
		/// Reads the label of a block comment line: leading '-' characters are skipped, then either
		/// a quoted 'text' or the rest of the line. The label is recorded in X_All_id and the
		/// cursor moves to the next non-empty line. For "---- 'Init'" the result is "'Init'".
		/// </summary>
		public virtual string M_Skip_block_comment(AL4.DynAStr X_All_id) {
			CNT_M_Skip_block_comment++;
			string result = ""; int p1 = 0; int to_26 = 0;
			System.Exception bFex0 = null; if ( true ) {
				try {
					for (to_26 = F_Pos; to_26 <= (long)M_Last(); to_26++) {
						if (M_Next_char().Equals("-")) {
							M_Skip_char();
						}
						else {
							break;
						}
					}
					// M_Skip_to leaves the cursor on the closing quote, which M_Wait then
					// consumes.
					if (M_Symbol("\'")) {
						result = ( ( "\'"+C_String_functions.M_Trim(M_Skip_to("\'")) )+"\'" );
						M_Wait("\'");
						// A comma after the quoted label must be followed by REUSED.
						if (M_Symbol(",")) {
							M_Wait("REUSED");
						}
					}
					else {
						// Unquoted labels take the whole rest of the line, and the cursor is moved
						// past it.
						result = C_String_functions.M_Trim(M_Rest_of_line());
						F_Pos = M_Last() + 1;
					}
					// A duplicate is reported but still added, so a third occurrence is reported
					// again.
					if (X_All_id.Contains(result)) {
						M_Err("Duplicating label: "+result);
					}
					X_All_id.Add(result);
					// M_Fin finds only the end of the line here, so no "Ambiguous characters"
					// error is raised for the label line itself.
					M_Fin();
					return result;
				}
				catch (System.OutOfMemoryException ex) {
					AL4.AL4_system.Any_exception(ex);
					if (AL4.AL4_system.Recursion_counter > 1) throw ;
					return "";
				}
				finally {
				}
			}
			return result;
		}
		/// <summary>
		/// Reports, without consuming it, whether the next token ends an expression. Only
		/// whitespace is skipped.
		/// </summary>
		public virtual bool M_End_of_expr() {
			CNT_M_End_of_expr++;
			bool result = false; int Select_1 = -1;
			M_Skip_sp();
			if (M_End_of_line()) {
				result = true;
				return result;
			}
			// Each case tests the same character again, so the inner condition is always true and
			// Select_1 depends only on the character.
			switch (M_Next_char()) {
			case ":" :
				if (M_Next_char().Equals(":")) {
					Select_1 = 0;
				}
				break;
			case ";" :
				if (M_Next_char().Equals(";")) {
					Select_1 = 0;
				}
				break;
			case "." :
				if (M_Next_char().Equals(".")) {
					Select_1 = 0;
				}
				break;
			case "," :
				if (M_Next_char().Equals(",")) {
					Select_1 = 0;
				}
				break;
			case ")" :
				if (M_Next_char().Equals(")")) {
					Select_1 = 0;
				}
				break;
			case "?" :
				if (M_Next_char().Equals("?")) {
					Select_1 = 0;
				}
				break;
			case "]" :
				if (M_Next_char().Equals("]")) {
					Select_1 = 0;
				}
				break;
			case "}" :
				if (M_Next_char().Equals("}")) {
					Select_1 = 0;
				}
				break;
			case "<" :
				if (M_Next_char().Equals("<")) {
					Select_1 = 1;
				}
				break;
			case ">" :
				if (M_Next_char().Equals(">")) {
					Select_1 = 2;
				}
				break;
			// '=' ends an expression when it starts "==>" or when it is not "=="; so a single '='
			// ends it, "==" does not, and "==>" does.
			case "=" :
				if (M_Next_char().Equals("=")) {
					Select_1 = 3;
				}
				break;
			// 'T' and 'D' end an expression only as the whole words TO and DOWNTO, since M_Symbol
			// refuses words followed by a letter.
			case "T" :
				if (M_Next_char().Equals("T")) {
					Select_1 = 4;
				}
				break;
			case "D" :
				if (M_Next_char().Equals("D")) {
					Select_1 = 5;
				}
				break;
			}
			switch (Select_1) {
			case 0: result = true;
				break;
			case 1: result = M_Next_symbol("<<");
				break;
			case 2: result = M_Next_symbol(">>");
				break;
			case 3: result = M_Next_symbol("==>");
				result = result || ! ( M_Next_symbol("=="));
				break;
			case 4: result = M_Next_symbol("TO");
				break;
			case 5: result = M_Next_symbol("DOWNTO");
				break;
			}
			return result;
		}
		/// <summary>
		/// Counts the error and forwards it with F_Compiler_.
		/// </summary>
		public virtual void M_Err(string X_M) {
			CNT_M_Err++;
			F_Errors_count++;
			C_Errors_show.M_Err(F_Compiler_, X_M);
		}
		/// <summary>
		/// Counts the warning and forwards it with F_Compiler_.
		/// </summary>
		public virtual void M_Warn(string X_M) {
			CNT_M_Warn++;
			F_Warnings_count++;
			C_Errors_show.M_Warn(F_Compiler_, X_M);
		}
		/// <summary>
		/// Text from the cursor to the end of the current entry, including any embedded line
		/// breaks.
		/// </summary>
		public virtual string M_Rest_of_line() {
			CNT_M_Rest_of_line++;
			string result = "";
			result = AL4.AL4_system.Substring(F_Source[F_Line], F_Pos, ( F_Source[F_Line].Length ) - 1);
			return result;
		}
		public virtual string M_Current_line() {
			CNT_M_Current_line++;
			string result = "";
			result = F_Source[F_Line];
			return result;
		}
		/// <summary>
		/// Rebuilds the compact notation of a name list, the form read by M_Scan_names. A name that
		/// extends the previous one is written as "|suffix", any other as "||name".
		/// ["Str","String","Text"] gives "Str|ing||Text".
		/// </summary>
		public static string M_Whole_name_of(AL4.DynAStr X_N) {
			CNT_M_Whole_name_of++;
			string result = ""; string pf = ""; string sf = "";
			string full = ""; string ln = "";
			System.Exception bFex0 = null; if ( true ) {
				try {
					result = X_N[0];
					if (! ( ( X_N.Count ) > (long)(1)
					)) {
						return result;
					}
					// If the first name starts with '{' or a quote, its first and last characters
					// are stripped from every name and put back around the result.
					if ("{\'".Contains(AL4.AL4_system.Single_symbol(result, 0))) {
						pf = AL4.AL4_system.Single_symbol(result, 0);
						sf = AL4.AL4_system.Single_symbol(result, ( result.Length ) - 1);
						result = AL4.AL4_system.Substring(result, 1, ( ( result.Length ) - 1 - 1 ));
					}
					full = result;
					int count_6 = X_N.Count;
					for (int i7 = 0; i7 <= count_6-1; i7++) {
						ln = X_N[i7];
						if (i7 == (long)(0)) {
							continue;
						}
						if ( ! ( pf.Equals("")
						)) {
							ln = AL4.AL4_system.Substring(ln, 1, ( ( ln.Length ) - 1 - 1 ));
						}
						// Each name is compared with the name just before it, not with the first
						// one.
						if (C_String_functions.M_Starting(ln, full)) {
							result = result+"|"+AL4.AL4_system.Substring(ln, full.Length, ( ln.Length ) - 1);
						}
						else {
							result = result+"||"+ln;
						}
						full = ln;
					}
					result = ( ( pf + result )+sf );
					return result;
				}
				catch (System.OutOfMemoryException ex) {
					AL4.AL4_system.Any_exception(ex);
					if (AL4.AL4_system.Recursion_counter > 1) throw ;
					return "";
				}
				finally {
				}
			}
			return result;
		}
		/// <summary>
		/// Removes one outer pair of parentheses, but only when the '(' at index 0 is closed by the
		/// ')' at the last index. "(a+b)" becomes "a+b"; "(a)+(b)" is returned unchanged, because
		/// the depth reaches 0 at index 2.
		/// </summary>
		public static string M_Remove_br(string X_S) {
			CNT_M_Remove_br++;
			string result = ""; string s = ""; bool in_quot = false;
			int br = 0; int k = 0;
			if ( ! ( AL4.AL4_system.Single_symbol(X_S, 0).Equals("(")
			)) {
				result = X_S;
				return result;
			}
			s = X_S;
			in_quot = false;
			br = 0;
			int Moment_4 = 0;
			// Brackets are counted on a working copy s where the characters inside double quotes
			// are masked; the result is always cut from the unmasked X_S.
			for (k = Moment_4; k <= (long)( s.Length - 1 ); k++) {
				if (in_quot) {
					if (AL4.AL4_system.Single_symbol(s, k).Equals("\"")) {
						in_quot = false;
					}
					// The closing quote is masked as well, so the check below does not reopen the
					// string on it.
					s = AL4.AL4_system.Replace_symbol(s, k, "*");
				}
				if ( ! ( in_quot
				) && AL4.AL4_system.Single_symbol(s, k).Equals("\"")) {
					in_quot = true;
				}
				switch (AL4.AL4_system.Single_symbol(s, k)) {
				case "(" :
					br++;
					break;
				case ")" :
					br--;
					if ((br) != (long)(0)) {
						break;
					}
					// Depth 0 before the last index means the first '(' closes early, so the input
					// is returned unchanged.
					if ((k) == (long)(( s.Length ) - 1)) {
						result = AL4.AL4_system.Substring(X_S, 1, ( ( X_S.Length ) - 1 - 1 ));
						return result;
					}
					else {
						result = X_S;
						return result;
					}
				}
			}
			result = X_S;
			return result;
		}
		/// <summary>
		/// Maps an upper-cased key to a fixed Latin spelling; keys not listed give an empty string.
		/// </summary>
		public static string M_Transliteration(string X_From) {
			CNT_M_Transliteration++;
			string result = ""; string s1 = ""; string s2 = "";
			s1 = C_String_functions.M_Upper(X_From);
			if (s1.Equals("A")) {
				s2 = "A";
			}
			else {
				if (s1.Equals("B")) {
					s2 = "B";
				}
				else {
					if (s1.Equals("C")) {
						s2 = "C";
					}
					else {
						if (s1.Equals("CH")) {
							s2 = "CH";
						}
						else {
							if (s1.Equals("D")) {
								s2 = "D";
							}
							else {
								if (s1.Equals("E")) {
									s2 = "E";
								}
								else {
									if (s1.Equals("F")) {
										s2 = "F";
									}
									else {
										if (s1.Equals("G")) {
											s2 = "G";
										}
										else {
											if (s1.Equals("GZ")) {
												s2 = "GZ";
											}
											else {
												if (s1.Equals("H")) {
													s2 = "H";
												}
												else {
													if (s1.Equals("I")) {
														s2 = "i";
													}
													else {
														if (s1.Equals("J")) {
															s2 = "j";
														}
														else {
															if (s1.Equals("K")) {
																s2 = "k";
															}
															else {
																if (s1.Equals("L")) {
																	s2 = "l";
																}
																else {
																	if (s1.Equals("M")) {
																		s2 = "m";
																	}
																	else {
																		if (s1.Equals("N")) {
																			s2 = "n";
																		}
																		else {
																			if (s1.Equals("O")) {
																				s2 = "o";
																			}
																			else {
																				if (s1.Equals("P")) {
																					s2 = "p";
																				}
																				else {
																					if (s1.Equals("Q")) {
																						s2 = "q";
																					}
																					else {
																						if (s1.Equals("R")) {
																							s2 = "r";
																						}
																						else {
																							if (s1.Equals("S")) {
																								s2 = "s";
																							}
																							else {
																								if (s1.Equals("T")) {
																									s2 = "t";
																								}
																								else {
																									if (s1.Equals("TCH")) {
																										s2 = "tch";
																									}
																									else {
																										if (s1.Equals("TS")) {
																											s2 = "ts";
																										}
																										else {
																											if (s1.Equals("TSH")) {
																												s2 = "tsh";
																											}
																											else {
																												if (s1.Equals("TSCH")) {
																													s2 = "tsch";
																												}
																												else {
																													if (s1.Equals("U")) {
																														s2 = "u";
																													}
																													else {
																														if (s1.Equals("V")) {
																															s2 = "v";
																														}
																														else {
																															if (s1.Equals("W")) {
																																s2 = "w";
																															}
																															else {
																																if (s1.Equals("X")) {
																																	s2 = "x";
																																}
																																else {
																																	if (s1.Equals("Y")) {
																																		s2 = "y";
																																	}
																																	else {
																																		if (s1.Equals("YA")) {
																																			s2 = "ya";
																																		}
																																		else {
																																			if (s1.Equals("YE")) {
																																				s2 = "ye";
																																			}
																																			else {
																																				if (s1.Equals("YI")) {
																																					s2 = "yi";
																																				}
																																				else {
																																					if (s1.Equals("YO")) {
																																						s2 = "yo";
																																					}
																																					else {
																																						if (s1.Equals("YU")) {
																																							s2 = "yu";
																																						}
																																						else {
																																							if (s1.Equals("Z")) {
																																								s2 = "z";
																																							}
																																							else {
																																								if (s1.Equals("ZH")) {
																																									s2 = "zh";
																																								}
																																							}
																																						}
																																					}
																																				}
																																			}
																																		}
																																	}
																																}
																															}
																														}
																													}
																												}
																											}
																										}
																									}
																								}
																							}
																						}
																					}
																				}
																			}
																		}
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
			// The output keeps the case written in the table, which differs between keys;
			// M_Only_letters_dig lowers it where needed.
			result = s2;
			return result;
		}
		/// <summary>
		/// Filters a name down to identifier characters. With X_National, '_', digits and table
		/// letters are kept and everything else is dropped. Otherwise ASCII letters, digits and '_'
		/// are kept and other characters are transliterated, so "a-b 1" gives "ab1".
		/// </summary>
		public virtual string M_Only_letters_dig(string X_Name, bool X_National) {
			CNT_M_Only_letters_dig++;
			string result = ""; int i = 0; string ch = "";
			string tr = "";
			System.Exception bFex0 = null; if ( true ) {
				try {
					if (X_National) {
						for (i = 0; i <= (long)( X_Name.Length - 1 ); i++) {
							ch = AL4.AL4_system.Single_symbol(X_Name, i);
							if (( ch.Equals("_") || M_Is_letter_based_on_precalculated_table(ch)
							) || "0123456789".Contains(ch)
							) {
								result += ch;
							}
						}
						return result;
					}
					for (i = 0; i <= (long)( X_Name.Length - 1 ); i++) {
						ch = AL4.AL4_system.Single_symbol(X_Name, i);
						if ("_ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789".Contains(ch)
						) {
							result += ch;
						}
						else {
							// Characters with no transliteration are dropped.
							tr = M_Transliteration(C_String_functions.M_Upper(ch));
							if (tr.Equals("")) {
								continue;
							}
							// A lower-case source character gets a lower-case transliteration.
							if (! ( ch.Equals(C_String_functions.M_Upper(ch))
							)) {
								tr = C_String_functions.M_Lower(tr);
							}
							result += tr;
						}
					}
					return result;
				}
				catch (System.OutOfMemoryException ex) {
					AL4.AL4_system.Any_exception(ex);
					if (AL4.AL4_system.Recursion_counter > 1) throw ;
					return "";
				}
				finally {
				}
			}
			return result;
		}
		/// <summary>
		/// Classifies a character as a letter. Codes of 1280 and above are always letters. Lower
		/// codes are looked up by code in F_table_is_letter, built from DATA the first time it is
		/// needed.
		/// </summary>
		public virtual bool M_Is_letter_based_on_precalculated_table(string X_Ch) {
			CNT_M_Is_letter_based_on_precalculated_table++;
			bool result = false; bool start = false; string s = "";
			int k = 0;
			System.Exception bFex0 = null; if ( true ) {
				try {
					if ( ( C_String_functions.M_Ord(X_Ch) ) >= (long)(1280) ) {
						result = true;
						return result;
					}
					// The table is built only while empty, so each instance parses DATA once.
					if ((F_table_is_letter.Count) == (long)(0)) {
						start = false;
						// Only the lines after the "-- is letter" marker are read, up to the next
						// line starting with "--". Each character becomes one flag, with '1'
						// meaning letter.
						for (int count_7 = (DATA).Count, i8 = 0; i8 <= count_7-1; i8++) {
							s = DATA[i8];
							if ( ( ! ( start
							) && C_String_functions.M_Starting(s, "-- is letter")
							) ) {
								start = true;
							}
							else {
								if (! ( start
								)) {
									continue;
								}
								if (C_String_functions.M_Starting(s, "--")) {
									break;
								}
								for (k = 0; k <= (long)( s.Length - 1 ); k++) {
									F_table_is_letter.Add(AL4.AL4_system.Single_symbol(s, k).Equals("1"));
								}
							}
						}
					}
					// The lookup relies on the table having an entry for every code below 1280.
					result = F_table_is_letter[( C_String_functions.M_Ord(X_Ch) )];
					return result;
				}
				catch (System.OutOfMemoryException ex) {
					AL4.AL4_system.Any_exception(ex);
					if (AL4.AL4_system.Recursion_counter > 1) throw ;
					return false;
				}
				finally {
				}
			}
			return result;
		}
		/// <summary>
		/// Static text read by M_Is_letter_based_on_precalculated_table; the entries after the
		/// ending "--" line are not read by that loader.
		/// </summary>
		public static AL4.FixAStr DATA = new AL4.FixAStr(new string[] { "-- is letter", "00000000000000000000000000000000000000000000000000000000000000000111111111111111", "11111111111000000111111111111111111111111110000000000000000000000000000000000000", "00000000000000000000010000000000111111111111111111111110111111101111111111111111", "11111110111111111111111111111111111111111111111111111111111111111111111101111111", "11111111101111111111111111111111111111111111111111111111111111111111111111111011", "11111111111011111111111111001111111111111100110100001111111111111111111111111111", "11111111111111110111111111111111111111111111111111111111111111111011111111111111", "11110000001111100111111111111111110110110101000010010000110100010110010000000100", "10010000111110000010000000000000000000000000000000000000000000000000000000000000", "00000000000000000000000000000000000000000000000000000000000000000000000000000000", "00000000000000000000000000000000000001000000000000000000000000000000000000000000", "11110011000111000000001011101011111111111111111111011111111111111111111111111111", "11111111111111111111111111111111111111111111111111101101111101111111111111111111", "11111111111111111111111111111111111111111111111111111111111111111111111111111111", "11111111111111111111111111111111110000000011111111111111111111111111111111111111", "11111111111111111111111111111111111111111111111111111111111111111111111111111111", "--", "", "*/", "", "", "" });
		/// <summary>
		/// Call counters, one per method, each incremented on entry to the matching method.
		/// </summary>
		private static int CNT_M_Count; private static int CNT_M_Line_number; private static int CNT_M_Next_char;
		private static int CNT_M_Last; private static int CNT_M_Reset_cache_last_pos; private static int CNT_M_Skip_char;
		private static int CNT_M_Skip_sp; private static int CNT_M_Skip_sp_only; private static int CNT_M_Spaces_back;
		private static int CNT_M_Skip_to; private static int CNT_M_String_const; private static int CNT_M_is_at_start_of_line;
		private static int CNT_M_skip_to_symbol_or_lf; private static int CNT_M_string_from_Pos; private static int CNT_M_Encoded_char;
		private static int CNT_M_Ident; private static int CNT_M_Ident_ex; private static int CNT_M_continue_ident;
		private static int CNT_M_err_all_should_from_same_letter; private static int CNT_M_Scan_names; private static int CNT_M_in_lowered_list_s;
		private static int CNT_M_Check_names; private static int CNT_M_Check_reserved; private static int CNT_M_Check_local_names;
		private static int CNT_M_Any_case; private static int CNT_M_Scan_type; private static int CNT_M_Class_name;
		private static int CNT_M_Number; private static int CNT_M_Radix_number; private static int CNT_M_Real_number;
		private static int CNT_M_Integer; private static int CNT_M_End_of_line; private static int CNT_M_End_of_source;
		private static int CNT_M_Fin; private static int CNT_M_Test_line; private static int CNT_M_Next_is_letter;
		private static int CNT_M_Next20; private static int CNT_M_Next20_next; private static int CNT_M_Symbol;
		private static int CNT_M_is_letter; private static int CNT_M_Next_symbol; private static int CNT_M_Wait;
		private static int CNT_M_Wait_det; private static int CNT_M_Want_semicolon; private static int CNT_M_Ending;
		private static int CNT_M_Remove_comments; private static int CNT_M_remove_final_comment_close; private static int CNT_M_Remove_single_line_comment;
		private static int CNT_M_Check_lines_len; private static int CNT_M_check_1_line_quot; private static int CNT_M_Sp;
		private static int CNT_M_Merge_continued; private static int CNT_M_check_quotes_balance; private static int CNT_M_Scan_expr;
		private static int CNT_M_Scan_array; private static int CNT_M_Skip_block_comment; private static int CNT_M_End_of_expr;
		private static int CNT_M_Err; private static int CNT_M_Warn; private static int CNT_M_Rest_of_line;
		private static int CNT_M_Current_line; private static int CNT_M_Whole_name_of; private static int CNT_M_Remove_br;
		private static int CNT_M_Transliteration; private static int CNT_M_Only_letters_dig; private static int CNT_M_Is_letter_based_on_precalculated_table;
	}
}
