/*
 * Compiles two statements that reuse code from an earlier method of the same class, found by a
 * quoted comment label. LIKE parses the source lines after the label again. It can first apply
 * textual BUT replacements: M_scan_replacements reads them, M_do_replacements writes them into the
 * parser's source lines, and M_restore_replacements puts the original lines back after
 * M_compile_block. REVERT instead searches the target method's compiled statements with
 * M_find_revert_block, and M_revert_block appends a new assignment, filled by M_revert_operands,
 * for each statement after the label. Both statements save parser position, error prefix and
 * compiler flags before moving away and restore them in finally blocks, so later parsing and
 * errors see the calling statement again.
 */
namespace AL4_project {
public partial class C_Fun: AL4.AL4_object {
/// <summary>
/// Compiles LIKE with a method name, or with "..." for the current method, then a quoted label and
/// optional BUT replacements. The target method's source is parsed again into X_Block, starting
/// from the line after its comment carrying that label and REUSED. Each parser, compiler and
/// nesting field changed for this is restored by the nested finally blocks, in reverse order of
/// saving.
/// </summary>
public virtual void M_compile_like(AL4.DynAObj X_Block){
CNT_M_compile_like++;
AL4.Ref_obj C_Type_link = C_Type.NoneObj_C_Type.hard_link;
AL4.Ref_obj C_Fun_link = NoneObj_C_Fun.hard_link;
int C__1 = 0;
string S__4 = "";
int Y__6 = 0;
int Y_begin_7 = 0;
int D__8 = 0;
int D_end_9 = 0;
int D_Y_copy8_10 = 0;
	try{
/// Prohibition of nested LIKE in these conditions
		if(((F_block_until_comment)>(0))){
			F_nesting_LIKE = true;
		}
		if(F_Compiling_like){
			((C_Parser)F_Parse.Obj).M_Err("Nesting LIKE statements are not allowed");
			return;
		}
		bool Result = F_Compiling_like;
		try{
			F_Compiling_like = true;
			C_Type_link = ((C_Compiler)M_comp(F_Parse).Obj).F_Current_class.Obj.Assign_hard(C_Type_link);
			if(((C_Parser)F_Parse.Obj).M_Next_symbol("...")){
				C_Fun_link = ((C_Compiler)M_comp(F_Parse).Obj).F_Current_fun.Obj.Assign_hard(C_Fun_link);
			} else {
				// Lookup passes false here; a found method gets a deprecation warning and its
				// usage and reference counters raised before the class and order checks below.
				C_Fun_link = ((C_Type)C_Type_link.Obj).M_Find_fun(((C_Parser)F_Parse.Obj).M_Ident(),false).Obj.Assign_hard(C_Fun_link);
				if(!AL4.AL4_system.Is_none(C_Fun_link)){
					((C_Fun)C_Fun_link.Obj).M_Warn_about_deprecated();
					((C_Fun)((C_Fun)C_Fun_link.Obj).write).F_Usage_count = ((C_Fun)C_Fun_link.Obj).F_Usage_count+1;
					((C_Fun)((C_Fun)C_Fun_link.Obj).write).F_Count_ref = ((C_Fun)C_Fun_link.Obj).F_Count_ref+1;
				}
			}
			if(!(object.ReferenceEquals(((C_Fun)C_Fun_link.Obj).M_Class(),C_Type_link))){
				((C_Parser)F_Parse.Obj).M_Err("It is not allowed to use in LIKE methods from other classes");
			}
			// The current method (hard_link) must not stand before the target in the class's
			// method list. With "..." both indexes are equal, so a method may reuse its own
			// earlier block. Current at index 2 and target at 5 gives an error; target at 1
			// passes.
			if(((int)(((C_Type)C_Type_link.Obj).F_Method.IndexOf(hard_link))<((int)(((C_Type)C_Type_link.Obj).F_Method.IndexOf(C_Fun_link))))){
				((C_Parser)F_Parse.Obj).M_Err("To use LIKE from a method it should be defined earlier");
			}
			((C_Parser)F_Parse.Obj).M_Wait("...");
// Any dots after the first three are consumed, so four or more dots are accepted; the counter only
// bounds the loop by the line's last position.
for(C__1=((C_Parser)F_Parse.Obj).F_Pos, D__8=((C_Parser)F_Parse.Obj).M_Last(); C__1<=D__8; C__1++) {
				if(!((C_Parser)F_Parse.Obj).M_Symbol(".")){
					break;
				}
			} // End of C__1
			((C_Parser)F_Parse.Obj).M_Wait("'");
			// The label keeps its quotes, e.g. 'init', so it compares directly with text built the
			// same way from each scanned comment.
			S__4 = "'"+((C_Parser)F_Parse.Obj).M_Skip_to("'")+"'";
			((C_Parser)F_Parse.Obj).M_Wait("'");
			// These three parallel lists are shared with the replacement methods; clearing them
			// means a LIKE without BUT applies nothing.
			F_replace_from.Clear();
			F_replace_to.Clear();
			F_count_replace.Clear();
			if(((C_Parser)F_Parse.Obj).M_Symbol(",")){
				if(((C_Parser)F_Parse.Obj).M_End_of_line()){
					((C_Parser)F_Parse.Obj).M_Fin();
				}
				((C_Parser)F_Parse.Obj).M_Wait("BUT");
				M_scan_replacements();
			}
			// Line and position are saved around M_Fin and written back, so the parser still
			// stands on the LIKE statement when its line is recorded next.
			if(((C_Parser)F_Parse.Obj).M_End_of_line()){
				Y__6 = ((C_Parser)F_Parse.Obj).F_Line;
				Y_begin_7 = ((C_Parser)F_Parse.Obj).F_Pos;
				((C_Parser)F_Parse.Obj).M_Fin();
				((C_Parser)((C_Parser)F_Parse.Obj).write).F_Line = Y__6;
				((C_Parser)((C_Parser)F_Parse.Obj).write).F_Pos = Y_begin_7;
			}
			// Y_begin_7 now holds the LIKE statement's line, used for the label-not-found error
			// and for replacement count errors.
			Y_begin_7 = ((C_Parser)F_Parse.Obj).F_Line;
			bool Result_ = ((C_Compiler)M_comp(F_Parse).Obj).F_Compiling_LIKE;
			try{
				((C_Compiler)((C_Compiler)M_comp(F_Parse).Obj).write).F_Compiling_LIKE = true;
				// The prefix shows the calling line one-based (F_Line+1), so errors inside the
				// reused body also name where the LIKE was written.
				string Result__ = ((C_Compiler)M_comp(F_Parse).Obj).F_Error_prefix;
				try{
					((C_Compiler)((C_Compiler)M_comp(F_Parse).Obj).write).F_Error_prefix = "(Called from line "+AL4.AL4_system.Str(((C_Parser)F_Parse.Obj).F_Line+1)+")";
					int Result___ = ((C_Compiler)M_comp(F_Parse).Obj).F_Error_Called_from_line;
					try{
						((C_Compiler)((C_Compiler)M_comp(F_Parse).Obj).write).F_Error_Called_from_line = ((C_Parser)F_Parse.Obj).F_Line;
						// Parsing jumps to column 0 of the line after the target method's first
						// line; the label search below starts there.
						int Result____ = ((C_Parser)F_Parse.Obj).F_Line;
						try{
							((C_Parser)((C_Parser)F_Parse.Obj).write).F_Line = ((C_Fun)C_Fun_link.Obj).F_Line_start+1;
							int Result_____ = ((C_Parser)F_Parse.Obj).F_Pos;
							try{
								((C_Parser)((C_Parser)F_Parse.Obj).write).F_Pos = 0;
								int Result______ = F_block_until_comment;
								try{
									// While the body compiles, this positive level marks an active
									// LIKE body for the nesting check at the top, and the nesting
									// level restarts at 0 for the copied block.
									F_block_until_comment = F_Current_level+1;
									int Result_______ = F_nesting_level;
									try{
										F_nesting_level = 0;
// Searches for the start label. A line not starting with "--" that M_is_class_level accepts means
// the method ended without the label, and the error is placed on the LIKE line. A matching label
// comment must carry ", REUSED", and parsing then goes on from the next line.
for(D_end_9=((C_Parser)F_Parse.Obj).F_Line, D_Y_copy8_10=((C_Parser)F_Parse.Obj).F_Source.Count-1; D_end_9<=D_Y_copy8_10; D_end_9++) {
											((C_Parser)((C_Parser)F_Parse.Obj).write).F_Line = D_end_9;
											((C_Parser)((C_Parser)F_Parse.Obj).write).F_Pos = 0;
											((C_Parser)F_Parse.Obj).M_Skip_sp();
											if(!((C_Parser)F_Parse.Obj).M_Symbol("--")){
												if(M_is_class_level(F_Parse)){
													int Result________ = ((C_Parser)F_Parse.Obj).F_Line;
													try{
														((C_Parser)((C_Parser)F_Parse.Obj).write).F_Line = Y_begin_7;
														((C_Parser)F_Parse.Obj).M_Err("Comment "+S__4+" was not found in method "+((C_Fun)C_Fun_link.Obj).M_Whole_name());
													} finally{
														((C_Parser)((C_Parser)F_Parse.Obj).write).F_Line = Result________;
													}
													return;
												}
											} else {
												int Result________ = ((C_Parser)F_Parse.Obj).F_Pos;
												int D_Y_copy5_11 = ((C_Parser)F_Parse.Obj).M_Last();
// Extra dashes are consumed so that longer comment markers match as well.
for(D__8=Result________; D__8<=D_Y_copy5_11; D__8++) {
													if(!((C_Parser)F_Parse.Obj).M_Symbol("-")){
														break;
													}
												} // End of D__8
												if(((C_Parser)F_Parse.Obj).M_Symbol("'")){
													if(S__4.Equals("'"+((C_Parser)F_Parse.Obj).M_Skip_to("'")+"'")){
														((C_Parser)F_Parse.Obj).M_Wait("'");
														// Because of ||, REUSED is only tried after a comma;
														// a missing comma and a missing word give the same
														// error.
														if(!((C_Parser)F_Parse.Obj).M_Symbol(",")||!((C_Parser)F_Parse.Obj).M_Symbol("REUSED")){
															((C_Parser)F_Parse.Obj).M_Err("Comment ---- "+S__4+" is reused in LIKE statement(s) but it is not marked as REUSED");
														}
														((C_Parser)((C_Parser)F_Parse.Obj).write).F_Line = D_end_9+1;
														((C_Parser)((C_Parser)F_Parse.Obj).write).F_Pos = 0;
														break;
													}
												}
											}
										} // End of D_end_9
										// D_end_9 is now the first body line. Replacements save
										// lines from here, so the restore uses this line and not
										// the LIKE line.
										D_end_9 = ((C_Parser)F_Parse.Obj).F_Line;
										if(((int)((F_replace_from).Count)>(0))){
											// Source lines are rewritten in place before the body
											// compiles; count errors go to the LIKE line passed
											// in.
											M_do_replacements(Y_begin_7);
										}
										M_compile_block(X_Block);
										if(((int)((F_replace_from).Count)>(0))){
											// The original lines go back after compiling, so later
											// LIKE statements read the unchanged text.
											M_restore_replacements(D_end_9);
										}
										// After the body the parser must stand on the closing "--"
										// comment.
										if(!((C_Parser)F_Parse.Obj).M_Symbol("--")){
											((C_Parser)F_Parse.Obj).M_Err("Block used in LIKE must be ended with a comment --...-- 'label' but: "+((C_Parser)F_Parse.Obj).M_Next20());
										}
									} finally{
										F_nesting_level = Result_______;
									}
								} finally{
									F_block_until_comment = Result______;
								}
							} finally{
								((C_Parser)((C_Parser)F_Parse.Obj).write).F_Pos = Result_____;
							}
						} finally{
							((C_Parser)((C_Parser)F_Parse.Obj).write).F_Line = Result____;
						}
					} finally{
						((C_Compiler)((C_Compiler)M_comp(F_Parse).Obj).write).F_Error_Called_from_line = Result___;
					}
				} finally{
					((C_Compiler)((C_Compiler)M_comp(F_Parse).Obj).write).F_Error_prefix = Result__;
				}
			} finally{
				((C_Compiler)((C_Compiler)M_comp(F_Parse).Obj).write).F_Compiling_LIKE = Result_;
			}
			// Set by a nested LIKE met while compiling this body; reported here and cleared for
			// the next LIKE.
			if(F_nesting_LIKE){
				((C_Parser)F_Parse.Obj).M_Err("Calling with LIKE a block having LIKE is not allowed");
			}
			F_nesting_LIKE = false;
		} finally{
			F_Compiling_like = Result;
		}
	} finally{
		C_Type_link.Ref_dec_hard();
		C_Fun_link.Ref_dec_hard();
	}
}
/// <summary>
/// Reads BUT entries of the form (pattern ==&gt; replacement), optionally followed by * n,
/// separated by commas, until an entry has no comma after it; at most 1000 entries are read. E.g.
/// ('a' ==&gt; 'b') * 2, (x ==&gt; y) yields from [a, x], to [b, y] and counts [2, 1].
/// </summary>
public virtual void M_scan_replacements(){
CNT_M_scan_replacements++;
int C_i_12 = 0;
int D_end_13 = 0;
string S_n_14 = "";
string S_r_15 = "";
int C_s_16 = 0;
	try{
		try{
for(C_i_12=1, D_end_13=1000; C_i_12<=D_end_13; C_i_12++) {
				((C_Parser)F_Parse.Obj).M_Wait("(");
				if(((C_Parser)F_Parse.Obj).M_Symbol("'")){
					S_n_14 = ((C_Parser)F_Parse.Obj).M_Skip_to("'");
					((C_Parser)F_Parse.Obj).M_Wait("'");
				} else {
					// An unquoted pattern runs up to "==>" and is trimmed; a quoted one keeps its
					// spaces.
					S_n_14 = (C_String_functions.M_Trim(((C_Parser)F_Parse.Obj).M_Skip_to("==>")));
				}
				// The empty check trims even a quoted pattern, so a quoted blank is rejected too.
				if(C_String_functions.M_Trim(S_n_14).Equals("")){
					((C_Parser)F_Parse.Obj).M_Err("It is not allowed to omit a replacement pattern");
				}
				if(((C_Parser)F_Parse.Obj).M_End_of_line()){
					((C_Parser)F_Parse.Obj).M_Fin();
				}
				((C_Parser)F_Parse.Obj).M_Wait("==>");
				if(((C_Parser)F_Parse.Obj).M_Symbol("'")){
					S_r_15 = ((C_Parser)F_Parse.Obj).M_Skip_to("'");
					((C_Parser)F_Parse.Obj).M_Wait("'");
				} else {
					// An unquoted replacement stops at the first ")", so a replacement containing
					// ")" must be quoted.
					S_r_15 = (C_String_functions.M_Trim(((C_Parser)F_Parse.Obj).M_Skip_to(")")));
				}
				((C_Parser)F_Parse.Obj).M_Wait(")");
				// Without "* n", exactly one replacement is expected.
				C_s_16 = 1;
				if(((C_Parser)F_Parse.Obj).M_Symbol("*")){
					C_s_16 = ((C_Parser)F_Parse.Obj).M_Number();
				}
				F_replace_from.Add(S_n_14);
				F_replace_to.Add(S_r_15);
				F_count_replace.Add(C_s_16);
				if(!((C_Parser)F_Parse.Obj).M_Symbol(",")){
					return;
				} else {
					if(((C_Parser)F_Parse.Obj).M_End_of_line()){
						((C_Parser)F_Parse.Obj).M_Fin();
					}
				}
			} // End of C_i_12
		} catch(System.OutOfMemoryException Ex__143){
			// Out of memory is reported, then passed on when Recursion_counter shows nested calls;
			// otherwise the scan ends.
			AL4.AL4_system.Any_exception(Ex__143);
			if(AL4.AL4_system.Recursion_counter>1) throw ;
			return;
		}
	} finally{
	}
}
/// <summary>
/// Applies each pattern in turn to the source lines from the parser's current line (the first body
/// line) up to the block's closing comment, writing changed lines back into F_Source. The first
/// pass also saves the original lines in F_save_repl for M_restore_replacements. If the number of
/// replacements done differs from the expected count, an error is placed at X_from_line.
/// </summary>
public virtual void M_do_replacements(int X_from_line){
CNT_M_do_replacements++;
int C_i_17 = 0;
string S_n_18 = "";
int C_j_19 = 0;
int D_end_20 = 0;
string S_x_21 = "";
string S_s_word_22 = "";
int C_top_23 = 0;
int D__24 = 0;
int D_end_top_25 = 0;
int D_count_24 = 0;
int D_last_line_20 = 0;
	try{
		try{
			F_save_repl.Clear();
			// C_i_17 counts open CASE/FOR/DEBUG/PUSH constructs, so a "--" line inside them is not
			// taken as the block end; it is set once, before all patterns.
			C_i_17 = 0;
for(D_count_24=F_replace_from.Count, D__24=0; D__24<D_count_24; D__24++) { S_n_18 = F_replace_from[D__24];
				C_j_19 = 0;
for(D_end_20=((C_Parser)F_Parse.Obj).F_Line, D_last_line_20=((C_Parser)F_Parse.Obj).F_Source.Count-1; D_end_20<=D_last_line_20; D_end_20++) {
					S_x_21 = ((C_Parser)F_Parse.Obj).F_Source[D_end_20];
					if(D__24==0){
						F_save_repl.Add(S_x_21);
					}
					// Lines are matched with tabs turned into spaces and ends trimmed, and are
					// written back in that form; the saved copies keep the original text.
					S_x_21 = C_String_functions.M_Trim(C_String_functions.M_Replace_all(S_x_21,'\t'+"", " "));
					S_s_word_22 = M_get_first_id(S_x_21);
					// The CFDP first-letter test is a quick filter before the word lookup. E.g. a
					// line starting "FOR i" raises the depth, and a later line ending in ";"
					// lowers it.
					if("CFDP".Contains(AL4.AL4_system.Single_symbol(S_s_word_22,0))&&(new AL4.FixAStr(new string[]{"CASE","FOR","DEBUG","PUSH"})).Contains(S_s_word_22)){
						C_i_17++;
					}
					if(C_String_functions.M_Ending(S_x_21,";")){
						C_i_17--;
					}
					// The end is a "--" line at depth zero, checked after the depth update. The
					// end line is saved on the first pass but never rewritten.
					if(C_i_17==0&&C_String_functions.M_Starting(S_x_21,"--")){
						break;
					}
// Replaces step by step while the pattern is present, counting each step in C_j_19. The line's
// starting length caps the steps, so a replacement containing its own pattern cannot loop forever.
for(C_top_23=0, D_end_top_25=S_x_21.Length-1; C_top_23<=D_end_top_25; C_top_23++) {
						if(!S_x_21.Contains(S_n_18)){
							break;
						}
						S_x_21 = C_String_functions.M_Replace(S_x_21,S_n_18,F_replace_to[D__24]);
						C_j_19++;
					} // End of C_top_23
					((C_Parser)((C_Parser)F_Parse.Obj).write).F_Source[D_end_20] = S_x_21;
				} // End of D_end_20
				// E.g. ('x' ==> 'y') * 2 with x found once on each of three lines counts 3 against
				// 2, which is an error.
				if(!(C_j_19==F_count_replace[D__24])){
					int Result = ((C_Parser)F_Parse.Obj).F_Line;
					try{
						((C_Parser)((C_Parser)F_Parse.Obj).write).F_Line = X_from_line;
						((C_Parser)F_Parse.Obj).M_Err("Amount of replacements ("+S_n_18+" ==> "+F_replace_to[D__24]+") was specified * "+AL4.AL4_system.Str(F_count_replace[D__24])+" but actually there were "+AL4.AL4_system.Str(C_j_19)+" patterns found");
					} finally{
						((C_Parser)((C_Parser)F_Parse.Obj).write).F_Line = Result;
					}
				}
			} // End of D__24
		} catch(System.OutOfMemoryException Ex__144){
			AL4.AL4_system.Any_exception(Ex__144);
			if(AL4.AL4_system.Recursion_counter>1) throw ;
			return;
		}
	} finally{
	}
}
/// <summary>
/// Returns the leading run of characters that the parser's precalculated table counts as letters,
/// e.g. "FOR" from "FOR(i"; the result is empty when the first character is not such a letter.
/// </summary>
public virtual string M_get_first_id(string X_S){
CNT_M_get_first_id++;
string result = "";
int C_i_26 = 0;
int D_end_27 = 0;
	try{
		result = "";
for(C_i_26=0, D_end_27=X_S.Length-1; C_i_26<=D_end_27; C_i_26++) {
			if(!((C_Parser)F_Parse.Obj).M_Is_letter_based_on_precalculated_table(AL4.AL4_system.Single_symbol(X_S,C_i_26))){
				return result;
			}
			result += AL4.AL4_system.Single_symbol(X_S,C_i_26);
		} // End of C_i_26
		return result;
	} catch(System.OutOfMemoryException Ex__145){
		AL4.AL4_system.Any_exception(Ex__145);
		if(AL4.AL4_system.Recursion_counter>1) throw ;
		return "";
	} finally{
	}
}
/// <summary>
/// Writes the lines saved by M_do_replacements back one by one, starting at X_from_line, which must
/// be the line the save began at.
/// </summary>
public virtual void M_restore_replacements(int X_from_line){
CNT_M_restore_replacements++;
string S_i_28 = "";
int C_n_29 = 0;
	int C_Y_copy7_30 = F_save_repl.Count-1;
for(C_n_29=0; C_n_29<=C_Y_copy7_30; C_n_29++) {
		S_i_28 = F_save_repl[C_n_29];
		((C_Parser)((C_Parser)F_Parse.Obj).write).F_Source[X_from_line+C_n_29] = S_i_28;
	} // End of C_n_29
}
/// <summary>
/// Compiles REVERT with a method name or "...", then a quoted label. It finds the label comment
/// among the target method's compiled statements and appends reversed copies of the assignments
/// after it to X_Block. The parser line, moved by the search, is put back afterwards.
/// </summary>
public virtual void M_compile_revert(AL4.DynAObj X_Block){
CNT_M_compile_revert++;
AL4.Ref_obj C_Type_link = C_Type.NoneObj_C_Type.hard_link;
AL4.Ref_obj C_Fun_link = NoneObj_C_Fun.hard_link;
int C__1 = 0;
string S__4 = "";
int D__8 = 0;
	try{
		bool Result = ((C_Compiler)M_comp(F_Parse).Obj).F_Compiling_LIKE;
		try{
			((C_Compiler)((C_Compiler)M_comp(F_Parse).Obj).write).F_Compiling_LIKE = true;
			C_Type_link = ((C_Compiler)M_comp(F_Parse).Obj).F_Current_class.Obj.Assign_hard(C_Type_link);
			if(((C_Parser)F_Parse.Obj).M_Next_symbol("...")){
				C_Fun_link = ((C_Compiler)M_comp(F_Parse).Obj).F_Current_fun.Obj.Assign_hard(C_Fun_link);
			} else {
				// Lookup passes true here, and no usage counters or deprecation warning are
				// touched.
				C_Fun_link = ((C_Type)C_Type_link.Obj).M_Find_fun(((C_Parser)F_Parse.Obj).M_Ident(),true).Obj.Assign_hard(C_Fun_link);
			}
			if(!(object.ReferenceEquals(((C_Fun)C_Fun_link.Obj).M_Class(),C_Type_link))){
				((C_Parser)F_Parse.Obj).M_Err("It is not allowed to use in REVERT code from other classes");
			}
			// Same order rule as LIKE: the target may not come after the current method.
			if(((int)(((C_Type)C_Type_link.Obj).F_Method.IndexOf(hard_link))<((int)(((C_Type)C_Type_link.Obj).F_Method.IndexOf(C_Fun_link))))){
				((C_Parser)F_Parse.Obj).M_Err("To use REVERT from a method it should be defined earlier");
			}
			((C_Parser)F_Parse.Obj).M_Wait(".");
			((C_Parser)F_Parse.Obj).M_Wait(".");
			((C_Parser)F_Parse.Obj).M_Wait(".");
for(C__1=((C_Parser)F_Parse.Obj).F_Pos, D__8=((C_Parser)F_Parse.Obj).M_Last(); C__1<=D__8; C__1++) {
				if(!((C_Parser)F_Parse.Obj).M_Symbol(".")){
					break;
				}
			} // End of C__1
			((C_Parser)F_Parse.Obj).M_Wait("'");
			// Quotes are kept so the label equals the stored comment text.
			S__4 = "'"+((C_Parser)F_Parse.Obj).M_Skip_to("'")+"'";
			((C_Parser)F_Parse.Obj).M_Wait("'");
			int Result_ = ((C_Parser)F_Parse.Obj).F_Line;
			try{
				if(!M_find_revert_block(((C_Fun)C_Fun_link.Obj).F_Block,S__4,X_Block)){
					((C_Parser)F_Parse.Obj).M_Err("The block labeled "+S__4+" was not found to revert");
				}
			} finally{
				((C_Parser)((C_Parser)F_Parse.Obj).write).F_Line = Result_;
			}
		} finally{
			((C_Compiler)((C_Compiler)M_comp(F_Parse).Obj).write).F_Compiling_LIKE = Result;
		}
	} finally{
		C_Type_link.Ref_dec_hard();
		C_Fun_link.Ref_dec_hard();
	}
}
/// <summary>
/// Depth-first search through X_Source and each statement's nested F_Block_ for the COMMENT
/// statement whose text equals X_Label. The first match in source order wins, and the statements
/// following it are reverted into X_Dest. Returns false when nothing matches; the shared
/// Recursion_counter throws past 128 levels.
/// </summary>
public virtual bool M_find_revert_block(AL4.DynAObj X_Source,string X_Label,AL4.DynAObj X_Dest){
CNT_M_find_revert_block++;
if(AL4.AL4_system.Recursion_counter>128) throw new AL4.TooDeepRecursionException();
AL4.AL4_system.Recursion_counter++;
bool result = false;
AL4.Ref_obj C_S_31 = C_Statement.NoneObj_C_Statement.hard_link;
int C__1 = 0;
int D_end_32 = 0;
	try{
		result = false;
for(C__1=0, D_end_32=X_Source.Count-1; C__1<=D_end_32; C__1++) {
			C_S_31 = X_Source[C__1].Obj.Assign_hard(C_S_31);
			// A COMMENT statement is read as a C_Assign whose source expression holds the comment
			// text in F_Str_c.
			if(((C_Statement)C_S_31.Obj).F_Work==C_Statement.E_work.COMMENT&&((C_Var)((C_Expr)((C_Assign)AL4.AL4_system.As_obj(C_S_31,C_Assign.NoneObj_C_Assign.hard_link).Obj).F_Source.Obj).F_Var_arg.Obj).F_Str_c.Equals(X_Label)){
				// A block used by REVERT must be marked REUSED; the error is placed on the
				// comment's own line.
				if(!((C_Assign)AL4.AL4_system.As_obj(C_S_31,C_Assign.NoneObj_C_Assign.hard_link).Obj).F_Reused){
					int Result_ = ((C_Parser)F_Parse.Obj).F_Line;
					try{
						((C_Parser)((C_Parser)F_Parse.Obj).write).F_Line = ((C_Statement)C_S_31.Obj).F_Line;
						((C_Parser)F_Parse.Obj).M_Err("Block of code "+X_Label+" is reused but it is not marked as REUSED");
					} finally{
						((C_Parser)((C_Parser)F_Parse.Obj).write).F_Line = Result_;
					}
				}
				string Result = ((C_Compiler)M_comp(F_Parse).Obj).F_Error_prefix;
				try{
					((C_Compiler)((C_Compiler)M_comp(F_Parse).Obj).write).F_Error_prefix = "(Called from line "+AL4.AL4_system.Str(((C_Parser)F_Parse.Obj).F_Line+1)+")";
					// Reverting starts with the statement just after the label comment.
					M_revert_block(X_Source,C__1+1,X_Dest);
				} finally{
					((C_Compiler)((C_Compiler)M_comp(F_Parse).Obj).write).F_Error_prefix = Result;
				}
				result = true;
				return result;
			} else {
				if(((C_Statement)C_S_31.Obj).F_Block_.Count>0){
					result = M_find_revert_block(((C_Statement)C_S_31.Obj).F_Block_,X_Label,X_Dest);
					if(result){
						return result;
					}
				}
			}
		} // End of C__1
		return result;
	} catch(AL4.TooDeepRecursionException Ex__146){
		AL4.AL4_system.Any_exception(Ex__146);
		if(AL4.AL4_system.Recursion_counter>1) throw ;
		return false;
	} finally{
		// Decremented on every exit, so sibling searches start from the same depth.
		AL4.AL4_system.Recursion_counter--;
		C_S_31.Ref_dec_hard();
	}
}
/// <summary>
/// Walks X_Source from X_From up to the next COMMENT statement, which ends the block. Each
/// statement there becomes a new assignment in X_Dest; M_revert_operands fills its operands from
/// the original's source and destination, then both pass through M_remap_local_var. Running out of
/// statements before a closing comment is an error.
/// </summary>
public virtual void M_revert_block(AL4.DynAObj X_Source,int X_From,AL4.DynAObj X_Dest){
CNT_M_revert_block++;
int C_i_33 = 0;
int C_j_34 = 0;
int D_end_35 = 0;
int C__1 = 0;
AL4.Ref_obj C_Transfer_36 = C_Assign.NoneObj_C_Assign.hard_link;
	try{
		try{
			C_i_33 = 0;
			C__1 = X_From;
			D_end_35 = X_Source.Count-1;
// The parser line follows each statement, so warnings and errors point at the reused code.
for(C_j_34=C__1; C_j_34<=D_end_35; C_j_34++) {
				((C_Parser)((C_Parser)F_Parse.Obj).write).F_Line = ((C_Statement)X_Source[C_j_34].Obj).F_Line;
				if(((C_Statement)X_Source[C_j_34].Obj).F_Work==C_Statement.E_work.COMMENT){
					// A comment right after the label means an empty block, which only warns.
					if(C_i_33==0){
						((C_Parser)F_Parse.Obj).M_Warn("There are no statements to revert");
					}
					return;
				}
				// Counted before the kind check, so non-assignments also count here.
				C_i_33++;
				if(((C_Statement)X_Source[C_j_34].Obj).F_Work!=C_Statement.E_work.ASSIGN){
					((C_Parser)F_Parse.Obj).M_Err("Only assignments can be reverted");
				}
				// The new assignment takes the original's line but belongs to the current function
				// and level.
				C_Transfer_36 = C_Assign.New().Obj.Assign_hard(C_Transfer_36);
				C_Transfer_36.Ref_dec_hard();
				((C_Assign)((C_Assign)C_Transfer_36.Obj).write).F_Line = ((C_Statement)X_Source[C_j_34].Obj).F_Line;
				((C_Assign)((C_Assign)C_Transfer_36.Obj).write).F_Work = C_Statement.E_work.ASSIGN;
				((C_Assign)((C_Assign)C_Transfer_36.Obj).write).F_Function_ = ((C_Compiler)M_comp(F_Parse).Obj).F_Current_fun.Obj.Assign_weak(((C_Assign)((C_Assign)C_Transfer_36.Obj).write).F_Function_);
				((C_Assign)((C_Assign)C_Transfer_36.Obj).write).F_Level = F_Current_level;
				((C_Statement)C_Transfer_36.Obj).M__Construct();
				// Added to X_Dest before its operands are filled in.
				X_Dest.Add_obj_hard(C_Transfer_36);
				M_revert_operands(C_Transfer_36,((C_Assign)AL4.AL4_system.As_obj(X_Source[C_j_34],C_Assign.NoneObj_C_Assign.hard_link).Obj).F_Source,((C_Assign)AL4.AL4_system.As_obj(X_Source[C_j_34],C_Assign.NoneObj_C_Assign.hard_link).Obj).F_Dest);
				((C_Assign)((C_Assign)C_Transfer_36.Obj).write).F_Source = M_remap_local_var(((C_Assign)C_Transfer_36.Obj).F_Source).Obj.Assign_hard(((C_Assign)((C_Assign)C_Transfer_36.Obj).write).F_Source);
				((C_Assign)((C_Assign)C_Transfer_36.Obj).write).F_Dest = M_remap_local_var(((C_Assign)C_Transfer_36.Obj).F_Dest).Obj.Assign_hard(((C_Assign)((C_Assign)C_Transfer_36.Obj).write).F_Dest);
			} // End of C_j_34
			((C_Parser)F_Parse.Obj).M_Err("Block of code to revert should be ended with a block comment");
		} catch(System.OutOfMemoryException Ex__147){
			AL4.AL4_system.Any_exception(Ex__147);
			if(AL4.AL4_system.Recursion_counter>1) throw ;
			return;
		}
	} finally{
		C_Transfer_36.Ref_dec_hard();
	}
}
}
}
