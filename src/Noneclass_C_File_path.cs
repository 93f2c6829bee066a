/*
 * The NONE variant of C_File_path: New sets only its links and write target, Erase does nothing,
 * and Init_none just sets the NONE flag.
 */
namespace AL4_project
{
using AL4;

public class Noneclass_C_File_path : C_File_path
{
public override void Erase() {
}

public new static AL4.Ref_obj /*>C_File_path*/ New() {
var Result = new Noneclass_C_File_path();
Result.hard_link = new AL4.Ref_obj(Result, 2);
Result.weak_link = new AL4.Ref_obj(Result, 1);
Result.Write = Result;
return Result.hard_link;
}

public void  Init_none() {
Noneclass_C_File_path Result;
Result = this;
Result.Is_NONE_object = true;
}

}

}
