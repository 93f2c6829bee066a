/*
 * Writes one C# project from a finished compilation. RTTI tables are emitted first, with class
 * renumbering forced on. The $PROFILER define is then read into F_use_profiler, and every class
 * that is not skipped is generated into the shared F_o buffer and saved as its final name plus
 * ".cs" in the destination folder. The listed copy files are then copied with their comment lines
 * replaced by a notice. In debugging mode, adjacent duplicate method entries are removed before
 * method info is generated.
 */
using System;
using AL4;
namespace AL4_project {
/*
-------------------------------------------------------------------------------
C_Generator.cs: class for generating one C# language project from a compilation
-------------------------------------------------------------------------------
 */
public partial class C_Generator: AL4_object {

public virtual bool M_do_generate_project (
  ) {
 unchecked {if(++CNT_M_do_generate_project==0){}}
  bool i = false;
  int j = 0, n = 0, f = 0, g = 0;
  Ref_obj r = C_Type.NoneObj_C_Type.hard_link;
  string s = "", x = "";
  bool @as = false;
  Ref_obj bb = C_Text_file.NoneObj_C_Text_file.hard_link;
  string bc = "", bd = "";
  int be = 0;
  try {
	F_FINAL_CODE = ((C_Compiler)((F_Comp)).Obj).F_Final;
	bool bf;
	// The old renumbering flag is restored in the finally block, so the forced true value affects
	// only the RTTI table output, even when that output throws.
	bf = F_renumber_classes;
	try {
	  F_renumber_classes = true;
	  M_output_RTTI_info_tables (
  );
	} finally {
	  F_renumber_classes = bf;
	}
	if (((C_Compiler)((F_Comp)).Obj).F_Defined_name .Contains ("$PROFILER"
  )) {
	  if (((C_Compiler)((F_Comp)).Obj).F_Final) {
		((C_Compiler)((F_Comp)).Obj).M_Warning ("Option /FINAL is set, so /$PROFILER is ignored");
	  } else {
		n = ((C_Compiler)((F_Comp)).Obj).F_Defined_name .IndexOf ("$PROFILER"
  );
		// The value is upper-cased, and an empty value becomes FUNCTIONS. Only its first letter is
		// checked against FCBLA, so "loops" becomes "LOOPS" and passes on 'L'.
		F_use_profiler = C_String_functions.M_Upper (((C_Compiler)((F_Comp)).Obj).F_Defined_value [n]);
		if (F_use_profiler .Equals (""
  )) {
		  F_use_profiler = "FUNCTIONS";
		}
		if (!("FCBLA"
  ).Contains (AL4_system.Single_symbol (F_use_profiler, 0))) {
		  ((C_Compiler)((F_Comp)).Obj).M_Warning ("Unknown $PROFILER option " + F_use_profiler + ", options allowed: FUNCTONS, COMMENTS, BRANCHES, LOOPS, ALL");
		}
	  }
	}
	M_generate_project (((C_Compiler)((F_Comp)).Obj).F_Project);
	j = ((C_Compiler)((F_Comp)).Obj).F_All_classes.Count ;
	for (int bg = 0; bg<j; bg++){
	  // Assign_hard moves the single hard link in r onto the next class. That link is released
	  // once, in the finally block.
	  r = ((C_Compiler)((F_Comp)).Obj).F_All_classes [bg].Obj.Assign_hard (r);
	  if (((C_Type)(r.Obj)).F_Is_translation) {
		continue;
	  }
	  if (M_skip_class (r)) {
		continue;
	  }
	  s = ((C_Type)(r.Obj)).F_Final_name + ".cs";
	  x = C_String_functions.M_Trailing_slash (((C_Compiler)((F_Comp)).Obj).F_Destination) + C_File_path.M_Extract_file_name (s);
	  // The first class (index 0) is never skipped here. A later class loaded from a CCC file is
	  // skipped when its .cs file exists and the CCC file's formatted time string compares greater
	  // than the .cs file's time string.
	  if (bg>0 && ((C_Type)(r.Obj)).M_Loaded_from_ccc () && C_File_path.M_Exists (x) && M_time_file (((C_CCC_load)(((C_Type)(r.Obj)).M_Get_ccc ().Obj)).F_Path_ccc).CompareTo (M_time_file (x))>0) {
		continue;
	  }
	  // M_generate_class writes into F_o, so the buffer is emptied before each class.
	  F_o.Clear (
  );
	  // One failed class returns false at once, so the remaining classes and all file copies are
	  // left undone.
	  if (!M_generate_class (r)) {
		return i;
	  }
	  // With $CHCH or $CHECK_CHANGED defined, a file is rewritten only when its lines differ from
	  // F_o. Otherwise every generated file is saved.
	  if (((C_Compiler)((F_Comp)).Obj).F_Defined_name .Contains ("$CHCH") || ((C_Compiler)((F_Comp)).Obj).F_Defined_name .Contains ("$CHECK_CHANGED")) {
		@as = M_check_changed (x, F_o);
	  } else {
		@as = true;
	  }
	  if (@as) {
		bb = C_Text_file.New ().Obj.Assign_hard (bb);
		bb.Ref_dec_hard();
		((C_Text_file)(bb.Obj.write)).F_Path = x;
		if (((C_Compiler)((F_Comp)).Obj).F_Verbose) {
		  System.Console.Write ("Saving: " + ((C_Text_file)(bb.Obj)).F_Path + " (" + AL4_system.Str (F_o.Count ) + ")" + '\r' + '\n' );
		}
		((C_Text_file)(bb.Obj)).M_Save (F_o);
		if (((C_Type)(r.Obj)).M_Loaded_from_ccc ()) {
		  C_CCC_load.M_Renew_file_time (((C_Text_file)(bb.Obj)).F_Path, ((C_CCC_load)(((C_Type)(r.Obj)).M_Get_ccc ().Obj)).F_Path_ccc);
		}
	  }
	}
	f = ((C_Compiler)((F_Comp)).Obj).F_Copy_files.Count ;
	for (int bh = 0; bh<f; bh++){
	  bc = ((C_Compiler)((F_Comp)).Obj).F_Copy_files [bh];
	  // A copy is skipped only when all of these hold: not in test mode, optimization R is on, the
	  // file is tied to a class, and that class is absent from F_All_classes.
	  if (!((C_Compiler)((F_Comp)).Obj).F_TEST_value && ((C_Compiler)((F_Comp)).Obj).F_Optimizations .Contains ("R") && !AL4_system.Is_none (((C_Compiler)((F_Comp)).Obj).F_Copy_for_class [bh]) && !((C_Compiler)((F_Comp)).Obj).F_All_classes.Contains (((C_Compiler)((F_Comp)).Obj).F_Copy_for_class [bh])) {
		continue;
	  }
	  // For a "<bin>" entry the target name comes from the path after the prefix, so
	  // "<bin>lib/x.dll" is saved as x.dll.
	  if (C_String_functions.M_Starting (bc, "<bin>")) {
		bd = C_File_path.M_Extract_file_name (AL4_system.Substring (bc, "<bin>".Length , bc.Length -1));
	  } else {
		bd = C_File_path.M_Extract_file_name (bc);
	  }
	  M_copy_file_removing_comments (bc, C_String_functions.M_Trailing_slash (((C_Compiler)((F_Comp)).Obj).F_Destination) + bd);
	}
	i = true;
	if (((C_Compiler)((F_Comp)).Obj).F_Debugging) {
	  f = F_All_methods.Count  - 1;
	  g = 1;
	  // The walk runs from the last index down to 1 and deletes an entry that is the same object
	  // as its predecessor. Going backward means a deletion never shifts an index still to be
	  // visited. For example, [A,A,B] becomes [A,B].
	  be = f;for(;!(be <g);be--){
	if (ReferenceEquals (F_All_methods [be], F_All_methods [be - 1])) {
		if (be >= 0 && be<F_All_methods.Count )F_All_methods.Delete (be);
	  }
	}
	  M_generate_methods_info ();
	}
	return i;
  } finally {
	r.Ref_dec_hard ();
	bb.Ref_dec_hard ();
  }
}
/// <summary>
/// The result is a formatted string, and callers order files by comparing these strings.
/// </summary>
public static string M_time_file (
  string X_path) {
 unchecked {if(++CNT_M_time_file==0){}}
  string i = "";
  i = C_File_path.M_Get_file_modified_time_formatted (X_path);
  return i;
}
public static bool M_check_changed (
  string X_Path, DynAStr X_Text) {
 unchecked {if(++CNT_M_check_changed==0){}}
  bool i = false;
  Ref_obj n = C_Text_file.NoneObj_C_Text_file.hard_link;
  int r = 0;
  DynAStr x = new DynAStr ();
  string @as = "";
  try {
	n = C_Text_file.New ().Obj.Assign_hard (n);
	n.Ref_dec_hard();
	((C_Text_file)(n.Obj.write)).F_Path = X_Path;
	x.Clear (
  );
	((C_Text_file)(n.Obj)).M_Load (x);
	// A different line count decides "changed" without comparing any lines.
	if (x.Count  != X_Text.Count ) {
	  i = true;
	  return i;
	}
	r = x.Count ;
	for (int bb = 0; bb<r; bb++){
	  @as = x [bb];
	  if (!(@as.Equals (X_Text [bb]))) {
		i = true;
		return i;
	  }
	}
	return i;
  } finally {
	n.Ref_dec_hard ();
	x.Dispose();
  }
}
public virtual void M_copy_file_removing_comments (
  string X_Src, string X_Dst) {
 unchecked {if(++CNT_M_copy_file_removing_comments==0){}}
  string i = "";
  string n = "";
  DynAStr r_o01 = new DynAStr ();   DynAStr r = r_o01;
  Ref_obj s = C_Text_file.NoneObj_C_Text_file.hard_link;
  int x = 0, bb = 0, bc = 0, bd = 0;
  bool @as = false;
  try {
	if (C_File_path.M_Exists (X_Dst)) {
	  C_File_path.M_Delete_file (X_Dst);
	}
	// The existence check is repeated after the delete. A failure is reported as an error, but the
	// copy still proceeds.
	if (C_File_path.M_Exists (X_Dst)) {
	  ((C_Compiler)((F_Comp)).Obj).M_Error ("Can not remove old version of file " + X_Dst);
	}
	i = X_Src;
	// A binary file is copied byte for byte with no comment processing. On failure, a message is
	// printed and the method waits for Enter.
	if (C_String_functions.M_Starting (X_Src, "<bin>")) {
	  i = AL4_system.Substring (X_Src, "<bin>".Length , X_Src.Length -1);
	  C_File_path.M_Copy_file (i, X_Dst);
	  if (!C_File_path.M_Exists (X_Dst)) {
		System.Console.Write ("Can not copy " + i + " to " + X_Dst + " ");
		System.Console.ReadLine ();
	  }
	  return;
	}
	// A bare file name is looked up in F_Source_paths in order, and the first directory holding it
	// wins. If none holds it, the name is used as given.
	if (!X_Src.Contains ("\\") &&  !X_Src.Contains ("/")) {
	  bb = ((C_Compiler)((F_Comp)).Obj).F_Source_paths.Count ;
	  for (int be = 0; be<bb; be++){
	n = ((C_Compiler)((F_Comp)).Obj).F_Source_paths [be];
	if (C_File_path.M_Exists (C_String_functions.M_Trailing_slash (n) + X_Src)) {
	  i = C_String_functions.M_Trailing_slash (n) + X_Src;
	  break;
	}
	  }
	}
	if (((C_Compiler)((F_Comp)).Obj).F_Verbose) {
	  System.Console.Write ("COPY: " + i + " to " + X_Dst + '\r' + '\n' );
	}
	r.Clear (
  );
	s = C_Text_file.New ().Obj.Assign_hard (s);
	s.Ref_dec_hard();
	((C_Text_file)(s.Obj.write)).F_Path = i;
	((C_Text_file)(s.Obj)).M_Load (r);
	M_comment_unnecessary_parts (r);
	bc = r.Count  - 1;
	bd = 0;
	// Lines starting with //? or //-->, and lines that trim to //., are kept. Any other comment
	// line is overwritten with the copy notice.
	x = bc;for(;!(x < bd);x--){
	  if (C_String_functions.M_Starting (r [x], "//?") || C_String_functions.M_Starting (r [x], "//-->") || C_String_functions.M_Trim (r [x]).Equals ("//.")) {
	continue;
	  }
	  if (AL4_system.Substring (C_String_functions.M_Trim (r [x]), 0, 1).Equals ("//")) {
	r[x] = "//-this is a copy only - do not change: changes will not take effect on the next compile";
	  }
	}
	((C_Text_file)(s.Obj.write)).F_Path = X_Dst;
	@as = ((C_Text_file)(s.Obj)).M_Save (r);
	// A failed save is reported through the compiler's error channel.
	if (!@as) {
	  ((C_Compiler)((F_Comp)).Obj).M_Error ("Can not save copy of " + i + " to " + X_Dst);
	}
  } finally {
	r_o01.Dispose ();
	s.Ref_dec_hard ();
  }
}
} // end of class C_Generator
} // end of namespace AL4_project
