/*
 * Static file-system helpers: existence checks, delete, rename, move, copy, directory creation,
 * listing, extension and path splitting, and file-time queries. Every System.IO call receives its
 * path through M_OS_path, so backslash paths also work where the separator is "/". M_Delete_file,
 * M_Rename, M_Move and M_Copy_file first apply a test-mode guard. They then hand off to M_delete,
 * M_rename_file and M_do_copy_file, which swallow any exception. The class holds no instance
 * fields; New and the NONE objects follow the runtime's object pattern.
 */
namespace AL4_project
{
using System;
using AL4;

public class C_File_path : AL4.AL4_object {
public static Noneclass_C_File_path NoneObj_C_File_path;
public static Noneclass_C_File_path DummyObj_C_File_path;
public static AL4.FixAStr DATA;
private static int CNT_M_Exists;
private static int CNT_M_Delete_file;
private static int CNT_M_delete;
private static int CNT_M_Rename;
private static int CNT_M_rename_file;
private static int CNT_M_Move;
private static int CNT_M_Copy_file;
private static int CNT_M_do_copy_file;
private static int CNT_M_Directory_exists;
private static int CNT_M_Create_dir;
private static int CNT_M_Catalog;
private static int CNT_M_Change_ext;
private static int CNT_M_Ext;
private static int CNT_M_Extract_path;
private static int CNT_M_Extract_file_name;
private static int CNT_M_Get_file_time_age_seconds;
private static int CNT_M_Get_file_modified_time_formatted;
  public C_File_path Write { get { return (C_File_path)write; } set { write = value; } }
  public static AL4.Ref_obj New() {
    C_File_path Result = new C_File_path();
    Result.hard_link = new AL4.Ref_obj(Result, 2);
    Result.weak_link = new AL4.Ref_obj(Result, 1);
    Result.Write = Result;
    return Result.hard_link;
  }

  public static AL4.Ref_obj New_owned(AL4.Ref_obj owner) {
    AL4.Ref_obj result = New();
    result.Obj.Owned_by(owner);
    return result;
  }
  /// <summary>
  /// The NONE object's write target is a second NONE instance, so writes through
  /// NoneObj_C_File_path land on the dummy.
  /// </summary>
  public static void init_class_C_File_path() {
    NoneObj_C_File_path = (Noneclass_C_File_path)(Noneclass_C_File_path.New().Obj);
    DummyObj_C_File_path = (Noneclass_C_File_path)(Noneclass_C_File_path.New().Obj);
    NoneObj_C_File_path.write = DummyObj_C_File_path;
  }

  public override AL4.AL4_object NONE_base_obj() {
    return null;
  }

  public override AL4.Ref_obj NONE_obj_instance() {
    return NoneObj_C_File_path.hard_link;
  }
/// <summary>
/// True when the file exists as given, or else when some file in the same directory matches it
/// ignoring case. A missing directory, a bare name with an empty directory part, or any other
/// listing error gives false. Directories are not reported, since only File.Exists and GetFiles are
/// consulted.
/// </summary>
public static bool M_Exists(string X_Path) {
CNT_M_Exists++;
X_Path = M_OS_path(X_Path);
if (System.IO.File.Exists(X_Path)) return true;
try{
var files = System.IO.Directory.GetFiles(System.IO.Path.GetDirectoryName(X_Path));
X_Path = X_Path.ToLower();
for (var Li_1 = files.Length - 1; Li_1 >= 0; Li_1--) {
if (files[Li_1].ToLower() == X_Path) return true;
}
}catch{}
return false;
}

public static void M_Delete_file(string X_Path) {
CNT_M_Delete_file++;
if (!M_Exists(X_Path)) return;
// A missing file returns before this check. In test mode, a path whose lower-case form lacks
// "test" stops the program before anything is deleted.
if (C_System_functions.M_TEST() && !C_String_functions.M_Lower(X_Path).Contains("test")) {
AL4.AL4_system.STOP("In test mode, only TEST files can be deleted");
}
M_delete(X_Path);
}

public static void M_delete(string X_Path) {
CNT_M_delete++;
try{
System.IO.File.Delete(M_OS_path(X_Path));
}catch{}
}

public static void M_Rename(string X_Path, string X_New) {
CNT_M_Rename++;
if (!M_Exists(X_Path)) return;
// Both the old and the new name must contain "test" in test mode.
if (C_System_functions.M_TEST() && (!C_String_functions.M_Lower(X_Path).Contains("test")
|| !C_String_functions.M_Lower(X_New).Contains("test"))) {
AL4.AL4_system.STOP("In TEST mode only TEST files can be renamed and only to TEST places");
}
M_rename_file(X_Path, X_New);
}

public static void M_rename_file(string X_Path, string X_New) {
CNT_M_rename_file++;
try{
X_Path = M_OS_path(X_Path); X_New = M_OS_path(X_New);
if (!System.IO.File.Exists(X_Path)) return;
// File.Move with two arguments will not overwrite, so a different existing target is deleted
// first. The case-insensitive full-path comparison keeps a rename that only changes letter case
// from deleting the source itself.
if (System.IO.File.Exists(X_New) && !string.Equals(System.IO.Path.GetFullPath(X_Path),
System.IO.Path.GetFullPath(X_New), System.StringComparison.OrdinalIgnoreCase))
System.IO.File.Delete(X_New);
{
if (System.IO.File.Exists(X_Path))
System.IO.File.Move(X_Path, X_New);
}
}catch{}
}

/// <summary>
/// Unlike M_Rename, this does not check that the source exists; M_rename_file then returns quietly
/// if it does not.
/// </summary>
public static void M_Move(string X_Path, string X_New) {
CNT_M_Move++;
if (C_System_functions.M_TEST() && (!C_String_functions.M_Lower(X_Path).Contains("test")
|| !C_String_functions.M_Lower(X_New).Contains("test"))) {
AL4.AL4_system.STOP("In TEST mode, only TEST files can be moved, and only to test places");
}
M_rename_file(X_Path, X_New);
}

public static void M_Copy_file(string X_S, string X_D) {
CNT_M_Copy_file++;
if (!M_Exists(X_S)) return;
// The copy is skipped silently when the destination's folder is missing; the folder is not
// created.
if (!M_Directory_exists(M_Extract_path(X_D))) {
return;
}
C_System_functions.M_Stop_if_test(X_S);
C_System_functions.M_Stop_if_test(X_D);
M_do_copy_file(X_S, X_D);
}

public static void M_do_copy_file(string X_S, string X_D) {
CNT_M_do_copy_file++;
try{
 X_S = M_OS_path(X_S); X_D = M_OS_path(X_D);
 // An existing destination is overwritten by the copy itself;
 // errors are swallowed.
 System.IO.File.Copy(X_S, X_D, true);
}catch{}
}

public static bool M_Directory_exists(string X_Path) {
CNT_M_Directory_exists++;
return System.IO.Directory.Exists(M_OS_path(X_Path));
}

public static void M_Create_dir(string X_Path) {
CNT_M_Create_dir++;
System.IO.Directory.CreateDirectory(M_OS_path(X_Path));
}

/// <summary>
/// Appends names, not full paths: first each subdirectory with a trailing backslash, then each
/// top-level file. Earlier contents of X_Cat stay, and a missing directory leaves X_Cat unchanged.
/// </summary>
public static void M_Catalog(string X_Dir, AL4.DynAStr X_Cat) {
CNT_M_Catalog++;
X_Dir = M_OS_path(X_Dir);
if (!System.IO.Directory.Exists(X_Dir)) return;
var dirs = System.IO.Directory.GetDirectories(X_Dir);
string[] files =
System.IO.Directory.GetFiles(X_Dir, "*.*", System.IO.SearchOption.TopDirectoryOnly);
foreach (string d in dirs) X_Cat.Add(System.IO.Path.GetFileName(d) + "\\");
foreach (string f in files) X_Cat.Add(System.IO.Path.GetFileName(f));
}

/// <summary>
/// Scans back from the last character for the extension dot and stops at the first separator, so a
/// dot in a folder name is ignored. With a dot, the text before it plus X_New_ex is returned;
/// otherwise X_New_ex is appended. For example, "dir\a.txt" with ".cs" finds the dot at 5 and gives
/// "dir\a.cs". "my.dir\a" hits the backslash first and gives "my.dir\a.cs", and an empty path gives
/// X_New_ex.
/// </summary>
public static string M_Change_ext(string X_Path, string X_New_ex) {
CNT_M_Change_ext++;
  var Result_1 = "";
  var Li_1 = 0;
  var Fin_1 = X_Path.Length - 1;
  var Fin_0 = 0;
  Li_1 = Fin_1;
  while (!(Li_1 < Fin_0)) {
    var I= -1;
// Case of simple selectors:
    string X_selector_2= AL4.AL4_system.Single_symbol(X_Path, Li_1);
    // Appending (char)0 gives an empty symbol a first character to switch on.
    switch((X_selector_2+(char)0)[0]){
      case '.':
        if (X_selector_2==".") I=0;
        break;
      case '\\':
        if (X_selector_2==("\\")) I=1;
        break;
      case '/':
        if (X_selector_2=="/") I=1;
        break;
    } 
    switch (I) {
      case 0 :
        Result_1 = AL4.AL4_system.Substring(X_Path, 0, Li_1 - 1) + X_New_ex;
        return Result_1;
    } /*End of CASE*/
    if (I == 1) break;
    Li_1 --;
  }
  Result_1 = X_Path + X_New_ex;
  return Result_1;
}

/// <summary>
/// The extension is what M_Change_ext strips: the text from the stem's length to the end, dot
/// included, so "a.txt" gives ".txt".
/// </summary>
public static string M_Ext(string X_Path) {
CNT_M_Ext++;
var Result = "";
var F_Result_file_ = M_Change_ext(X_Path, "");
Result = AL4.AL4_system.Substring(X_Path, F_Result_file_.Length, X_Path.Length - 1);
return Result;
}

public static string M_Extract_path(string X_Path) {
CNT_M_Extract_path++;
// A null from GetDirectoryName becomes "".
return System.IO.Path.GetDirectoryName(M_OS_path(X_Path)) ?? "";
}

public static string M_Extract_file_name(string X_Path) {
CNT_M_Extract_file_name++;
var Result = "";
    Result = System.IO.Path.GetFileName(M_OS_path(X_Path));
  return Result;
}

public static double M_Get_file_time_age_seconds(string X_Path) {
CNT_M_Get_file_time_age_seconds++;
var Result = 0.0;
var fi = new System.IO.FileInfo(M_OS_path(X_Path));
// Both times are local. A missing file does not throw here and yields a very large age.
Result = (System.DateTime.Now.Subtract(fi.LastWriteTime)).TotalSeconds;
  return Result;
}

public static string M_Get_file_modified_time_formatted(string X_Path) {
CNT_M_Get_file_modified_time_formatted++;
var Result = "";
var fi = new System.IO.FileInfo(M_OS_path(X_Path));
// Year, month, day, a space, then 24-hour hours, minutes and seconds, so values sort in time order
// as plain text.
var ts = fi.LastWriteTime.ToString("yyyyMMdd HHmmss");
Result = ts;
  return Result;
}

/// <summary>
/// The path as this OS takes it. The compiler builds Windows paths; where the separator is "/",
/// each backslash becomes "/", and a last name that differs from the file's only in case is
/// matched to that file, as a Windows file system would.
/// </summary>
public static string M_OS_path(string X_Path) {
if (X_Path == null) return "";
if (System.IO.Path.DirectorySeparatorChar == '\\') return X_Path;
var path = X_Path.Replace('\\', '/');
// An empty path or one that already exists needs no case matching; only a missing last name
// triggers the scan.
if (path == "" || System.IO.File.Exists(path) || System.IO.Directory.Exists(path)) return path;
try{
var dir = System.IO.Path.GetDirectoryName(path);
var name = System.IO.Path.GetFileName(path);
// A bare name has an empty directory part, so the current directory is scanned and the match comes
// back as the bare name. With no match or a failed scan, the converted path is returned as is.
foreach (var f in System.IO.Directory.GetFileSystemEntries(dir == "" ? "." : dir)) {
if (string.Equals(System.IO.Path.GetFileName(f), name, System.StringComparison.OrdinalIgnoreCase)) return System.IO.Path.Combine(dir, System.IO.Path.GetFileName(f));
}
}catch{}
return path;
}

static C_File_path() {
DATA = new AL4.FixAStr(new string[] { "*/", "", "" });
}
}

}
