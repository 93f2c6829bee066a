/*
 * Turns parsed statements (append, output, input, break, continue, return and case) into lines of
 * C# source. Most methods push lines onto the shared list F_o, indented by the current F_spaces
 * prefix, while M_generate_append returns its text for the caller to place. M_gen_case picks a
 * form from the condition's type kind: an if/else chain, a switch on an integer index computed
 * from a string by M_gen_calc_str_index, or a direct switch filled by M_gen_switch_int_enum_cases.
 * When profiling is on, M_make_cnt inserts counter declarations at F_line_with_cnt, and each
 * branch body is followed by an inc_cnt call. Temporary changes to F_spaces, F_is_left_side and
 * F_line_current_statement are undone in finally blocks.
 */
using System;
using AL4;

namespace AL4_project
{

public partial class C_Generator : AL4_object
{
    /// <summary>
    /// Builds the statement text and returns it instead of adding it to F_o. The text is the
    /// destination expression followed by one of three tails: ".Add(value);" for an array, a
    /// closing " dest + source);" when F_close_br is set, or " += source;" otherwise. For example,
    /// destination s and source t with no flag give the current indent plus "s += t;".
    /// </summary>
    public virtual string M_generate_append(Ref_obj X_A)
    {
        if (++CNT_M_generate_append == 0);
        string Result = ""; string tmp0 = ""; string st = "";
        try
{
        // The destination is generated with F_is_left_side set to true. The finally restores the
        // previous value, so the flag does not stay set for later expressions even if generation
        // throws.
        bool sl = F_is_left_side;
        try {
        F_is_left_side = true;
        Result += F_spaces + M_gen_expr(((C_Assign) X_A.Obj).F_Dest);
        }
        finally { F_is_left_side = sl; }
        if (((C_Expr) ((C_Assign) X_A.Obj).F_Dest.Obj).M_Is_array())
{
tmp0 = ".Add";
// When the source's F_Var_arg is the compiler's NONE constant, the element added is the none value
// for the destination's type, not a generated source expression.
if ((object) ((C_Expr) ((C_Assign) X_A.Obj).F_Source.Obj).F_Var_arg == (object) ((C_Compiler) F_Comp.Obj).F_NONE_c)
{        st = M_gen_none_val(((C_Expr) ((C_Assign) X_A.Obj).F_Dest.Obj).M_Type_expr());
}
else
{
st = M_remove_br(M_gen_expr(((C_Assign) X_A.Obj).F_Source));
}
// For BYTE element types the value is wrapped as (byte)(...), so the argument passed to Add has
// the element type.
if (((C_Type) ((C_Expr) ((C_Assign) X_A.Obj).F_Dest.Obj).M_Type_expr().Obj).F_Kind == C_Type.E_kind_type.BYTE)
{
st = "(byte)(" + M_remove_br(st) + ")";
}
tmp0 += ("(" + st) + ");";
Result += tmp0;
return Result;
}
// With F_close_br set, the destination is written a second time, joined to the source by +, and a
// closing parenthesis ends the line. The flag is cleared so that only this one statement gets that
// tail.
if (F_close_br)
{
tmp0 = " " + M_remove_br(M_gen_expr(((C_Assign) X_A.Obj).F_Dest));
tmp0 += " + " + M_remove_br(M_gen_expr(((C_Assign) X_A.Obj).F_Source));
tmp0 += ");";
F_close_br = false;
}
else
{
tmp0 = " += " + M_remove_br(M_gen_expr(((C_Assign) X_A.Obj).F_Source));
tmp0 += ";";
}
Result += tmp0;
return Result;
}
        catch (OutOfMemoryException e)
        {
            AL4_system.Any_exception(e);
            if (AL4_system.Recursion_counter > 1) throw;
            return "";
        }
    }
    /// <summary>
    /// Emits a single AL4_system.Write call that takes the generated source expression.
    /// </summary>
    public virtual void M_generate_output(Ref_obj X_A)
    {
        if (++CNT_M_generate_output == 0);
        string st = "";
        try
{
    st = M_remove_br(M_gen_expr(((C_Assign) X_A.Obj).F_Source));
    F_o.Add(F_spaces + ("AL4_system.Write(" + st) + ");");
    }
        catch (OutOfMemoryException e)
        {
            AL4_system.Any_exception(e);
            if (AL4_system.Recursion_counter > 1) throw;
            return;
        }
        return;
    }
    /// <summary>
    /// Reading input has three forms. With no destination, a bare Console.ReadLine() is emitted. A
    /// STR destination is assigned the line directly through Null_to_EOF. Any other destination
    /// reads into a temporary string and assigns it through Safe_convert.
    /// </summary>
    public virtual void M_generate_input(Ref_obj X_A)
    {
        if (++CNT_M_generate_input == 0);
        string st = "";
        try
{
    if (AL4_system.Is_none(((C_Assign) X_A.Obj).F_Dest))
{
    F_o.Add(F_spaces + "Console.ReadLine();");
    return;
}
if (((C_Type) ((C_Expr) ((C_Assign) X_A.Obj).F_Dest.Obj).M_Type_expr().Obj).F_Kind == C_Type.E_kind_type.STR)
{
F_o.Add((F_spaces + M_gen_expr(((C_Assign) X_A.Obj).F_Dest)) + " = AL4_system.Null_to_EOF(Console.ReadLine());");
return;
}
st = ("tmp" + AL4_system.Str(((C_Assign) X_A.Obj).F_Line));
F_o.Add((F_spaces + "string ") + st + ";");
F_o.Add(F_spaces + st + " = AL4_system.Null_to_EOF(Console.ReadLine());");
bool st2 = F_is_left_side;
try {
F_is_left_side = true;
// The destination is generated as a left side on its own line, which is the last element of F_o at
// this point. The next step appends " = Safe_convert(tmp12);" to that same element.
F_o.Add(F_spaces + M_gen_expr(((C_Assign) X_A.Obj).F_Dest));
}
finally { F_is_left_side = st2; }
F_o[F_o.Count - 1] += ((" = Safe_convert(" + st) + ");");
}
        catch (OutOfMemoryException e)
        {
            AL4_system.Any_exception(e);
            if (AL4_system.Recursion_counter > 1) throw;
            return;
        }
        return;
    }
    /// <summary>
    /// Emits a goto to "Brk_" followed by the enclosing loop's F_Total_stmt. The generated code
    /// compiles only if a label of exactly that name exists for the loop.
    /// </summary>
    public virtual void M_generate_break(Ref_obj X_Br)
    {
        if (++CNT_M_generate_break == 0);
        try
{
    F_o.Add(((F_spaces + "goto Brk_") + AL4_system.Str(((C_For) ((C_For) X_Br.Obj).F_Loop_.Obj).F_Total_stmt)) + ";");
}
        catch (OutOfMemoryException e)
        {
            AL4_system.Any_exception(e);
            if (AL4_system.Recursion_counter > 1) throw;
            return;
        }
        return;
    }
    public virtual void M_generate_cont(Ref_obj X_Cont)
    {
        if (++CNT_M_generate_cont == 0);
        try
{
    // Unlike break, the label name comes ready-made from the loop's F_Continue_label.
    F_o.Add(F_spaces + "goto " + ((C_For) ((C_For) X_Cont.Obj).F_Loop_.Obj).F_Continue_label + ";");
}
        catch (OutOfMemoryException e)
        {
            AL4_system.Any_exception(e);
            if (AL4_system.Recursion_counter > 1) throw;
            return;
        }
        return;
    }
    /// <summary>
    /// A function whose F_Result is none gets a plain "return;". Otherwise the value held in RESULT
    /// is returned.
    /// </summary>
    public virtual void M_generate_return(Ref_obj X_Ret)
    {
        if (++CNT_M_generate_return == 0);
        try
{
    if (AL4_system.Is_none(((C_Fun) ((C_Compiler) F_Comp.Obj).F_Current_fun.Obj).F_Result))
{
    F_o.Add(F_spaces + "return;");
    return;
}
else
{
F_o.Add(F_spaces + "return RESULT;");
}}
        catch (OutOfMemoryException e)
        {
            AL4_system.Any_exception(e);
            if (AL4_system.Recursion_counter > 1) throw;
            return;
        }
        return;
    }
    /// <summary>
    /// Emits one branch of a case that has no condition, then calls itself for the next branch
    /// inside an else block, four spaces deeper. Branches A, B and ELSE become if (A) {...} else {
    /// if (B) {...} else { ... } }. Each branch adds one recursion level, and above 128 levels a
    /// TooDeepRecursionException is raised.
    /// </summary>
    public virtual void M_gen_sequential_case(Ref_obj X_Sw, int X_Index)
    {
        if (++CNT_M_gen_sequential_case == 0);
        if (AL4_system.Recursion_counter > 128)
            throw new TooDeepRecursionException();
        AL4_system.Recursion_counter++;
        string st = ""; int st1 = 0; string st2 = "";
        bool st3 = false; string st4 = "";
        try
{
        try
{
    // An ELSE branch gets no "if (...) {" and no closing brace of its own. The enclosing "else {"
    // already wraps it.
    if (((C_Statement) ((C_Case) X_Sw.Obj).F_Block_[X_Index].Obj).F_Work != C_Statement.E_work.ELSE)
{
st3 = true;
st = M_gen_expr(((C_Case) AL4_system.As_obj(((C_Case) X_Sw.Obj).F_Block_[X_Index], C_Case.NoneObj_C_Case.hard_link).Obj).F_Condition);
F_o.Add((F_spaces + "if (") + M_remove_br(st) + ") {");
}
// Profiling counters are made only when F_use_profiler is contained in "BA" and the compiler is
// not in final mode. The same test guards every counter in this class.
if ("BA".Contains(F_use_profiler) && !((C_Compiler) F_Comp.Obj).F_Final)
{
st4 = M_make_cnt(((C_Statement) ((C_Case) X_Sw.Obj).F_Block_[X_Index].Obj).F_Line);
}
M_generate_block(((C_Case) AL4_system.As_obj(((C_Case) X_Sw.Obj).F_Block_[X_Index], C_Case.NoneObj_C_Case.hard_link).Obj).F_Block_);
if (!(st4 == ""))
{
F_o.Add(F_spaces + ("  AL4_system.inc_cnt(ref CNT_" + st4));
F_o[F_o.Count - 1] += ((", ref CNT1_" + st4) + ");");
}
if (st3)
{
F_o.Add(F_spaces + "}");
}
// The last branch returns here, so no trailing else is emitted after it.
if (X_Index >= ((C_Case) X_Sw.Obj).F_Block_.Count - 1)
{
return;
}
F_o.Add(F_spaces + "else {");
st1 = F_line_current_statement;
try {
// F_line_current_statement is set to F_o.Count, the index the next emitted line will get, while
// the nested branch is generated. It is restored afterwards.
F_line_current_statement = F_o.Count;
st2 = F_spaces;
try {
F_spaces += M_sp(4);
M_gen_sequential_case(X_Sw, X_Index + 1);
}
finally { F_spaces = st2; }
}
finally { F_line_current_statement = st1; }
F_o.Add(F_spaces + "}");
return;
}
        catch (OutOfMemoryException e)
        {
            AL4_system.Any_exception(e);
            if (AL4_system.Recursion_counter > 1) throw;
            return;
        }
        catch (TooDeepRecursionException e)
        {
            AL4_system.Any_exception(e);
            if (AL4_system.Recursion_counter > 1) throw;
            return;
        }
}
finally {
        AL4_system.Recursion_counter--;
    }
    }
    /// <summary>
    /// Creates a uniquely named pair of profiling counters and returns the name. For function Foo,
    /// X_line 9 and F_cnt_int becoming 3, the name is "Foo_Line10__3".
    /// </summary>
    public virtual string M_make_cnt(int X_line)
    {
        if (++CNT_M_make_cnt == 0);
        string Result = ""; string st = "";
        try
{
    F_cnt_int++;
    st = ((C_Fun) ((C_Compiler) F_Comp.Obj).F_Current_fun.Obj).F_Final_name + "_Line" + AL4_system.Str(X_line + 1) + "__" + AL4_system.Str(F_cnt_int);
    // Both declarations are inserted at the same index, so CNT_ ends up before CNT1_. Every F_o
    // line at or after F_line_with_cnt moves down by two.
    F_o.Insert(F_line_with_cnt, ("public static long CNT1_" + st) + ";");
    F_o.Insert(F_line_with_cnt, ("public static long CNT_" + st) + ";");
    // This emitted if/empty-block pair calls inc_cnt at the start of the branch. Callers emit a
    // second inc_cnt with the same name after the branch body.
    F_o.Add(F_spaces + "if (AL4_system.inc_cnt(ref CNT_" + st);
    F_o[F_o.Count - 1] += ((", ref CNT1_" + st) + ") == 0)");
    F_o.Add(F_spaces + "{ }");
    Result = st;
    return Result;
}
        catch (OutOfMemoryException e)
        {
            AL4_system.Any_exception(e);
            if (AL4_system.Recursion_counter > 1) throw;
            return "";
        }
    }
    /// <summary>
    /// A case with no condition becomes an if/else chain. Otherwise the form depends on the
    /// condition's type kind: kind 0 gives if/else, kind 3 gives a string-index switch, and kinds
    /// 1, 4 and 6 give a direct switch. The final "}" closes whichever form was opened.
    /// </summary>
    public virtual void M_gen_case(Ref_obj X_Sw)
    {
        if (++CNT_M_gen_case == 0);
        string st = ""; string st1 = ""; int st2 = 0;
        string st3 = ""; string st4 = "";
        Ref_obj lr = C_Statement.NoneObj_C_Statement.hard_link;
        try
{
        try
{
if (AL4_system.Is_none(((C_Case) X_Sw.Obj).F_Condition))
{
M_gen_sequential_case(X_Sw, 0);
return;
}
switch (((C_Type) ((C_Expr) ((C_Case) X_Sw.Obj).F_Condition.Obj).M_Type_expr().Obj).F_Kind)
{
case 0:
{
// Kind 0 uses only the first block as the then-part, unless it is ELSE, and the last block as the
// else-part if it is ELSE.
F_o.Add(F_spaces + "if (" + M_remove_br(M_gen_expr(((C_Case) X_Sw.Obj).F_Condition)) + ") {");
if (((C_Statement) ((C_Case) X_Sw.Obj).F_Block_[0].Obj).F_Work != C_Statement.E_work.ELSE)
{
if ("BA".Contains(F_use_profiler) && !((C_Compiler) F_Comp.Obj).F_Final)
{
st3 = F_spaces;
try {
F_spaces += "  /**/";
st = M_make_cnt(((C_Statement) ((C_Case) X_Sw.Obj).F_Block_[0].Obj).F_Line);
}
finally { F_spaces = st3; }
}
M_generate_block(((C_Statement) ((C_Case) X_Sw.Obj).F_Block_[0].Obj).F_Block_);
if (!(st == ""))
{
F_o.Add((F_spaces + "  AL4_system.inc_cnt(ref CNT_") + st);
F_o[F_o.Count - 1] += ((", ref CNT1_" + st) + ");");
}
}
if (((C_Statement) ((C_Case) X_Sw.Obj).F_Block_[((C_Case) X_Sw.Obj).F_Block_.Count - 1].Obj).F_Work == C_Statement.E_work.ELSE)
{
F_o.Add(F_spaces + "} else {");
// The name is cleared so that the first branch's counter is not incremented again after the else
// block.
st = "";
if ("BA".Contains(F_use_profiler) && !((C_Compiler) F_Comp.Obj).F_Final)
{
st4 = F_spaces;
try {
F_spaces += "  /**/";
st = M_make_cnt(((C_Statement) ((C_Case) X_Sw.Obj).F_Block_[((C_Case) X_Sw.Obj).F_Block_.Count - 1].Obj).F_Line);
}
finally { F_spaces = st4; }
}
M_generate_block(((C_Statement) ((C_Case) X_Sw.Obj).F_Block_[((C_Case) X_Sw.Obj).F_Block_.Count - 1].Obj).F_Block_);
if (!(st == ""))
{
F_o.Add((F_spaces + "  AL4_system.inc_cnt(ref CNT_") + st);
F_o[F_o.Count - 1] += ((", ref CNT1_" + st) + ");");
}
}
break;
}
case 3:
{
st1 = AL4_system.Str(((C_Case) X_Sw.Obj).F_Line) + "_";
st1 = (st1 + AL4_system.Str(F_case_count));
F_case_count++;
if (M_has_digits(((C_Case) X_Sw.Obj).F_Inline_index))
{
st1 = (st1 + "_") + ((C_Case) X_Sw.Obj).F_Inline_index;
}
// tmp starts at -1 and is set only when the string matches a case value, so an unmatched string
// reaches default.
F_o.Add(F_spaces + "int tmp" + st1 + " = -1;");
F_o.Add(((((F_spaces + "string str") + st1) + " = ") + M_gen_expr(((C_Case) X_Sw.Obj).F_Condition)) + ";");
M_gen_calc_str_index(X_Sw, st1);
F_o.Add(F_spaces + "switch (tmp" + st1 + ") {");
st2 = ((C_Case) X_Sw.Obj).F_Block_.Count;
for (int st5 = 0; st5 < st2; st5++)
{
lr = ((C_Case) X_Sw.Obj).F_Block_[st5].Obj.Assign_hard(lr);
if (((C_Statement) lr.Obj).F_Work != C_Statement.E_work.ELSE)
{
// In the switch on tmp, each block's label is its position in F_Block_, matching the index that
// M_gen_calc_str_index stores.
F_o.Add((((F_spaces + M_sp(4)) + "case ") + AL4_system.Str(st5)) + ":");
}
else
{
F_o.Add((F_spaces + M_sp(4)) + "default:");
}
st3 = F_spaces;
try {
F_spaces += M_sp(8);
st = "";
if ("BA".Contains(F_use_profiler) && !((C_Compiler) F_Comp.Obj).F_Final)
{
st4 = F_spaces;
try {
F_spaces += "  /**/";
st = M_make_cnt(((C_Statement) lr.Obj).F_Line);
}
finally { F_spaces = st4; }
}
M_generate_block(((C_Statement) lr.Obj).F_Block_);
if (!(st == ""))
{
F_o.Add(F_spaces + "  AL4_system.inc_cnt(ref CNT_");
F_o[F_o.Count - 1] += st + ", ref CNT1_" + st + ");";
}
// C# does not allow falling from one switch section into the next, so break is added unless the
// block's last statement is a jump.
if (((C_Statement) lr.Obj).F_Block_.Count == 0 || !((C_Statement) ((C_Statement) lr.Obj).F_Block_[((C_Statement) lr.Obj).F_Block_.Count - 1].Obj).M_Is_jump())
{
F_o.Add(F_spaces + "break;");
}
}
finally { F_spaces = st3; }
}
break;
}
case 1:
case 4:
case 6:
{
F_o.Add(((F_spaces + "switch (") + M_gen_expr(((C_Case) X_Sw.Obj).F_Condition)) + ") {");
M_gen_switch_int_enum_cases(X_Sw);
break;
}
}
F_o.Add(F_spaces + "}");
return;
}
        catch (OutOfMemoryException e)
        {
            AL4_system.Any_exception(e);
            if (AL4_system.Recursion_counter > 1) throw;
            return;
        }
}
finally {
        // lr holds a hard reference taken while looping over the blocks. It is released here on
        // every path out of the method.
        lr.Ref_dec_hard();
    }
    }
    /// <summary>
    /// Returns true at the first character from 0 to 9. An empty string gives false, and a null
    /// string throws at X_S.Length.
    /// </summary>
    public static bool M_has_digits(string X_S)
    {
        if (++CNT_M_has_digits == 0);
        bool Result = false; int st = 0, st1 = 0, st2 = 0;
{
Result = false;
st1 = 0;
st2 = X_S.Length - 1;
st = st1;
while ((st <= st2))
{
if (("0123456789").Contains(AL4_system.Single_symbol(X_S, st)))
{
Result = true;
return Result;
}
st += 1;
}
}
        return Result;
    }
    /// <summary>
    /// Emits a switch on the first character of the string that sets tmp to the block index of the
    /// matching case value. Values sharing a first character are tested inside the same case,
    /// because duplicate case labels would not compile.
    /// </summary>
    public virtual void M_gen_calc_str_index(Ref_obj X_Sw, string X_T)
    {
        if (++CNT_M_gen_calc_str_index == 0);
        DynAStr st = new DynAStr(); DynAInt st1 = new DynAInt();
        Ref_obj lr = C_Statement.NoneObj_C_Statement.hard_link;
        Ref_obj lr1 = C_Var.NoneObj_C_Var.hard_link;
        string st2 = ""; int st3 = 0;
        try
{
        try
{
    // Appending (char)0 gives an empty string a character at index 0, so the empty string lands in
    // the (char)0 case instead of throwing.
    F_o.Add(F_spaces + "switch ((str" + X_T + " + (char)0)[0]) {");
    st.Clear(); st1.Clear();
// Flattens every case value into two parallel lists: the value string in st and its block index in
// st1.
for (int st4 = ((C_Case) X_Sw.Obj).F_Block_.Count, st5 = 0; st5 < st4; st5++)
{
    lr = ((C_Case) X_Sw.Obj).F_Block_[st5].Obj.Assign_hard(lr);
    for (int st6 = ((C_Case) AL4_system.As_obj(lr, C_Case.NoneObj_C_Case.hard_link).Obj).F_Values.Count, st7 = 0; st7 < st6; st7++)
{
    lr1 = ((C_Case) AL4_system.As_obj(lr, C_Case.NoneObj_C_Case.hard_link).Obj).F_Values[st7].Obj.Assign_hard(lr1);
    st.Add(((C_Var) lr1.Obj).F_Str_c); st1.Add(st5);
}
}
for (int st6 = st.Count, st7 = 0; st7 < st6; st7++)
{
    st2 = st[st7];
    // An index of -1 marks a value already emitted as an else-if under an earlier value with the
    // same first character.
    if (st1[st7] < 0) continue;
    F_o.Add((((F_spaces + "case ") + M_as_char(st2)) + ": // case ") + AL4_system.Str(F_total_case));
    F_total_case++;
// A value equal to the single character (char)0 also accepts the empty string, since both reach
// the (char)0 case.
if (!st2.Equals(((char) 0).ToString()))
{
F_o.Add((((((((((F_spaces + M_sp(4)) + "if (str") + X_T) + " == ") + M_remove_br(M_as_str(st2))) + ") tmp") + X_T) + " = ") + AL4_system.Str(st1[st7])) + ";");
}
else
{
F_o.Add(F_spaces + M_sp(4) + "if (str" + X_T + " == " + '"' + "\\0" + '"' + " || str" + X_T + " == " + '"' + '"' + ") tmp" + X_T + " = " + AL4_system.Str(st1[st7]) + ";");
}
int st8 = st7 + 1;
int st9 = st.Count - 1;
st3 = st8;
// Later values with the same first character are added as else-if tests and marked -1. With values
// "ab"→0, "ac"→1 and "b"→2, the output is case 'a': if ab then 0, else if ac then 1; break; case
// 'b': if b then 2; break.
while ((st3 <= st9))
{
if (!AL4_system.Single_symbol(st2, 0).Equals(AL4_system.Single_symbol(st[st3], 0)))
{
}
else
{
F_o.Add(F_spaces + M_sp(4) + "else if (str" + X_T + " == " + M_as_str(st[st3]) + ") tmp" + X_T + " = " + AL4_system.Str(st1[st3]) + ";");
st1[st3] = -1;
}
st3 += 1;
}
F_o.Add((F_spaces + M_sp(4)) + "break;");
}
    F_o.Add(F_spaces + "}");
    return;
}
        catch (OutOfMemoryException e)
        {
            AL4_system.Any_exception(e);
            if (AL4_system.Recursion_counter > 1) throw;
            return;
        }
}
finally {
        st.Dispose(); st1.Dispose();
        lr.Ref_dec_hard();
        lr1.Ref_dec_hard();
    }
    }
    /// <summary>
    /// Fills the body of a direct switch. A CASE with values gets one label per value's F_Int_c, a
    /// CASE without values gets a label for every integer of its range, and ELSE gets default.
    /// </summary>
    public virtual void M_gen_switch_int_enum_cases(Ref_obj X_Sw)
    {
        if (++CNT_M_gen_switch_int_enum_cases == 0);
        Ref_obj lr = C_Statement.NoneObj_C_Statement.hard_link;
        Ref_obj lr1 = C_Case.NoneObj_C_Case.hard_link;
        Ref_obj lr2 = C_Var.NoneObj_C_Var.hard_link;
        int st = 0, st1 = 0, st2 = 0; string st3 = ""; string st4 = "";
        string cnt_name = "";
        try
{
        try
{
for (int st5 = ((C_Case) X_Sw.Obj).F_Block_.Count, st6 = 0; st6 < st5; st6++)
{
    lr = ((C_Case) X_Sw.Obj).F_Block_[st6].Obj.Assign_hard(lr);
    lr1 = AL4_system.As_obj(lr, C_Case.NoneObj_C_Case.hard_link).Obj.Assign_hard(lr1);
if (((C_Case) lr1.Obj).F_Work == C_Statement.E_work.CASE && ((C_Case) lr1.Obj).F_Values.Count > 0)
{
for (int st7 = ((C_Case) AL4_system.As_obj(lr, C_Case.NoneObj_C_Case.hard_link).Obj).F_Values.Count, st8 = 0; st8 < st7; st8++)
{
lr2 = ((C_Case) AL4_system.As_obj(lr, C_Case.NoneObj_C_Case.hard_link).Obj).F_Values[st8].Obj.Assign_hard(lr2);
F_o.Add((((F_spaces + M_sp(4)) + "case ") + AL4_system.Str(((C_Var) lr2.Obj).F_Int_c)) + ":");
}
}
if (((C_Case) lr1.Obj).F_Work == C_Statement.E_work.CASE && ((C_Case) lr1.Obj).F_Values.Count == 0)
{
// The range is inclusive, so bounds 3 and 5 give case 3:, case 4: and case 5:. If the first bound
// is greater than the second, no label is emitted.
st1 = ((C_Var) ((C_Expr) ((C_Case) lr1.Obj).F_Range1.Obj).F_Var_arg.Obj).F_Int_c;
st2 = ((C_Var) ((C_Expr) ((C_Case) lr1.Obj).F_Range2.Obj).F_Var_arg.Obj).F_Int_c;
st = st1;
while ((st <= st2))
{
F_o.Add(F_spaces + M_sp(4) + "case " + AL4_system.Str(st) + ":");
st += 1;
}
}
if (((C_Statement) lr.Obj).F_Work == C_Statement.E_work.ELSE)
{
F_o.Add(((F_spaces + M_sp(4)) + "default") + ":");
}
st3 = F_spaces;
try {
F_spaces += M_sp(8);
if ("BA".Contains(F_use_profiler) && !((C_Compiler) F_Comp.Obj).F_Final)
{
st4 = F_spaces;
try {
F_spaces += "  /**/";
cnt_name = M_make_cnt(((C_Statement) lr.Obj).F_Line);
}
finally { F_spaces = st4; }
}
M_generate_block(((C_Statement) lr.Obj).F_Block_);
if (!(cnt_name == ""))
{
F_o.Add(F_spaces + "  AL4_system.inc_cnt(ref CNT_" + cnt_name);
F_o[F_o.Count - 1] += ((", ref CNT1_" + cnt_name) + ");");
}
if (((C_Statement) lr.Obj).F_Block_.Count == 0 || !((C_Statement) ((C_Statement) lr.Obj).F_Block_[((C_Statement) lr.Obj).F_Block_.Count - 1].Obj).M_Is_jump())
{
F_o.Add(F_spaces + "break;");
}
}
finally { F_spaces = st3; }
}
    return;
}
        catch (OutOfMemoryException e)
        {
            AL4_system.Any_exception(e);
            if (AL4_system.Recursion_counter > 1) throw;
            return;
        }
}
finally {
        // The three hard references taken while iterating blocks, cases and values are released
        // here whether or not generation fails.
        lr.Ref_dec_hard();
        lr1.Ref_dec_hard();
        lr2.Ref_dec_hard();
    }
    }
    /// <summary>
    /// Returns a C# char expression for the first character of X_S. The empty string gives
    /// "(char)0".
    /// </summary>
    public static string M_as_char(string X_S)
    {
        if (++CNT_M_as_char == 0);
        string Result = "";
{
if (X_S.Equals(""))
{
Result = "(char)0";
return Result;
}
// Control characters, both quote marks, backslash and codes above 255 are written as a numeric
// cast, so a tab becomes "(char)9" and needs no escape sequence.
if (((C_String_functions.M_Ord(AL4_system.Single_symbol(X_S, 0)) < C_String_functions.M_Ord(" ") || C_String_functions.M_Ord(AL4_system.Single_symbol(X_S, 0)) == C_String_functions.M_Ord("\"")) || C_String_functions.M_Ord(AL4_system.Single_symbol(X_S, 0)) == C_String_functions.M_Ord("'")) || C_String_functions.M_Ord(AL4_system.Single_symbol(X_S, 0)) == C_String_functions.M_Ord(@"\") || C_String_functions.M_Ord(AL4_system.Single_symbol(X_S, 0)) > 255)
{
Result = "(char)" + AL4_system.Str(C_String_functions.M_Ord(AL4_system.Single_symbol(X_S + C_String_functions.M_Char(0), 0)));
return Result;
}
Result = "'" + AL4_system.Single_symbol(X_S, 0) + "'";
return Result;
}
    }
    /// <summary>
    /// Returns a C# string expression for X_S. Printable runs stay inside quotes with backslashes
    /// doubled, and other characters are joined as " + (char)N". The flag st tracks whether a
    /// quoted run is open.
    /// </summary>
    public static string M_as_str(string X_S)
    {
        if (++CNT_M_as_str == 0);
        string Result = ""; bool st = false; int st1 = 0, st3 = 0, st4 = 0, st5 = 0;
        try
{
st = true;
Result = "\"";
st3 = 0;
st4 = X_S.Length - 1;
st1 = st3;
while ((st1 <= st4))
{
// Characters below space, the double quote and codes above 255 close any open quoted run and are
// added as numeric casts. For example, a"b becomes "a" + (char)34 + "b".
if ((C_String_functions.M_Ord(AL4_system.Single_symbol(X_S, st1)) < C_String_functions.M_Ord(" ") || AL4_system.Single_symbol(X_S, st1).Equals("\"")) || C_String_functions.M_Ord(AL4_system.Single_symbol(X_S, st1)) > 255)
{
if (st)
{
st = false;
Result += '"';
}
st5 = C_String_functions.M_Ord(AL4_system.Single_symbol(X_S, st1));
Result = (Result + " + (char)") + AL4_system.Str(st5);
}
else
{
if (!st)
{
st = true;
Result += " + " + '"';
}
Result += AL4_system.Single_symbol(X_S, st1);
if (AL4_system.Single_symbol(X_S, st1).Equals(@"\"))
{
Result += @"\";
}
}
st1 += 1;
}
if (st)
{
Result += '"';
}
// Any result containing "+" is wrapped in parentheses, including a literal such as "a+b", so it
// stays one operand when the caller concatenates it.
if (Result.Contains("+"))
{
Result = ("(" + Result) + ")";
}
return Result;
}
        catch (OutOfMemoryException e)
        {
            AL4_system.Any_exception(e);
            if (AL4_system.Recursion_counter > 1) throw;
            return "";
        }
    }
}// class
}// namespace
