/*
 * Fills a compiler object with its built-in constants, the implicit this variable and expression,
 * and a table of system functions. Each of these is an object whose fields are set one by one
 * before its M__Construct runs. All work goes through the local i000, which holds a link to this
 * compiler: writes go through .Obj.write and reads and calls go through .Obj. Function parameters
 * are built in the locals r000 to r052, attached with F_Param.Add_obj_hard, and released again in
 * the finally block. The compiler's F_TYPE_ fields are only read here, so they must already be set
 * before M_Init_const is called.
 */
#pragma warning disable 109

namespace AL4_project
{
using System;
using AL4;
using Ref = AL4.Ref_obj;


public partial class C_Compiler : AL4_object
{
/// <summary>
/// Takes X_Parse, a link to a parse object, and stores it with Assign_hard as F_Parse in every one
/// of the 32 C_Fun objects it builds, from TEST through Dismiss. Every one of them is also marked
/// F_Is_system and gets the STATIC modifier. The method returns nothing; its whole effect is the
/// set of F_ fields it assigns on this compiler. Each assignment starts from a fresh New() object,
/// so a second call replaces each field with a new object instead of editing the old one.
/// </summary>
public virtual void M_Init_const ( Ref X_Parse )
{
// Counts calls to this method. The increment comes before the try block, so a call that later
// fails inside it is still counted.
CNT_M_Init_const = CNT_M_Init_const + 1;
// i000 starts as the hard link of the C_Compiler none-object rather than null. The finally block
// calls Ref_dec_hard on it unconditionally, so this still works if the very first statement of the
// try block throws.
Ref i000 = NoneObj_C_Compiler.hard_link;
// r000 to r052 each become one parameter variable of a system function. All of them start at the
// C_Var none-object link so that the finally block can release every one, even when the try block
// stops before reaching it. r000 is the single int parameter of Index.
Ref r000 = (C_Var.NoneObj_C_Var.hard_link);
// Single str parameter of Len, whose result is int.
Ref r001 = (C_Var.NoneObj_C_Var.hard_link);
// Single parameter of Count: an array flagged fixed, with no type assigned.
Ref r002 = (C_Var.NoneObj_C_Var.hard_link);
// Single enum parameter of Name, whose result is a str.
Ref r003 = (C_Var.NoneObj_C_Var.hard_link);
// First of the two str parameters of Find_str.
Ref r004 = (C_Var.NoneObj_C_Var.hard_link);
// Second str parameter of Find_str; the order of the two in F_Param follows the order of
// Add_obj_hard.
Ref r005 = (C_Var.NoneObj_C_Var.hard_link);
// Array parameter of Insert. Unlike the arrays of Count, Find_item and Swap, it is not flagged
// fixed.
Ref r006 = (C_Var.NoneObj_C_Var.hard_link);
// int parameter of Insert, added after the array.
Ref r007 = (C_Var.NoneObj_C_Var.hard_link);
// Array parameter of Delete, not flagged fixed.
Ref r008 = (C_Var.NoneObj_C_Var.hard_link);
// int parameter of Delete, second in its list.
Ref r009 = (C_Var.NoneObj_C_Var.hard_link);
// Array parameter of Allocate, not flagged fixed.
Ref r010 = (C_Var.NoneObj_C_Var.hard_link);
// int parameter of Allocate, second in its list.
Ref r011 = (C_Var.NoneObj_C_Var.hard_link);
// Array parameter of Remove, not flagged fixed.
Ref r012 = (C_Var.NoneObj_C_Var.hard_link);
// Second parameter of Remove. It is typed with the C_Type none-object instead of one of the
// compiler's F_TYPE_ fields.
Ref r013 = (C_Var.NoneObj_C_Var.hard_link);
// Only parameter of Clear, an array that is not flagged fixed.
Ref r014 = (C_Var.NoneObj_C_Var.hard_link);
// Fixed array parameter of Find_item, first in its list.
Ref r015 = (C_Var.NoneObj_C_Var.hard_link);
// Second parameter of Find_item. Only its F_Line is set, so it carries no type.
Ref r016 = (C_Var.NoneObj_C_Var.hard_link);
// Fixed array parameter of Swap, first of its three.
Ref r017 = (C_Var.NoneObj_C_Var.hard_link);
// First int parameter of Swap.
Ref r018 = (C_Var.NoneObj_C_Var.hard_link);
// Second int parameter of Swap, last in its list.
Ref r019 = (C_Var.NoneObj_C_Var.hard_link);
// int parameter of Str, the int form among three functions that all carry the names Str and S.
Ref r020 = (C_Var.NoneObj_C_Var.hard_link);
// real parameter of RealStr, the real form of Str.
Ref r021 = (C_Var.NoneObj_C_Var.hard_link);
// bool parameter of BoolStr, the bool form of Str.
Ref r022 = (C_Var.NoneObj_C_Var.hard_link);
// str parameter of StrInt, whose result is int.
Ref r023 = (C_Var.NoneObj_C_Var.hard_link);
// real parameter of RealInt, whose result is int.
Ref r024 = (C_Var.NoneObj_C_Var.hard_link);
// str parameter of StrHex16, whose result is also str.
Ref r025 = (C_Var.NoneObj_C_Var.hard_link);
// enum parameter of First, whose result is also enum.
Ref r026 = (C_Var.NoneObj_C_Var.hard_link);
// enum parameter of Last, whose result is also enum.
Ref r027 = (C_Var.NoneObj_C_Var.hard_link);
// enum parameter of Next, whose result is also enum.
Ref r028 = (C_Var.NoneObj_C_Var.hard_link);
// enum parameter of Previous, whose result is also enum.
Ref r029 = (C_Var.NoneObj_C_Var.hard_link);
// enum parameter of EnumInt, whose result is int.
Ref r030 = (C_Var.NoneObj_C_Var.hard_link);
// First int parameter of Shl.
Ref r031 = (C_Var.NoneObj_C_Var.hard_link);
// Second int parameter of Shl.
Ref r032 = (C_Var.NoneObj_C_Var.hard_link);
// First int parameter of Shr.
Ref r033 = (C_Var.NoneObj_C_Var.hard_link);
// Second int parameter of Shr.
Ref r034 = (C_Var.NoneObj_C_Var.hard_link);
// First of the three int parameters of Rol.
Ref r035 = (C_Var.NoneObj_C_Var.hard_link);
// Second int parameter of Rol.
Ref r036 = (C_Var.NoneObj_C_Var.hard_link);
// Third int parameter of Rol.
Ref r037 = (C_Var.NoneObj_C_Var.hard_link);
// First of the three int parameters of Ror.
Ref r038 = (C_Var.NoneObj_C_Var.hard_link);
// Second int parameter of Ror.
Ref r039 = (C_Var.NoneObj_C_Var.hard_link);
// Third int parameter of Ror.
Ref r040 = (C_Var.NoneObj_C_Var.hard_link);
// First of the two str parameters of Compare_substrings.
Ref r041 = (C_Var.NoneObj_C_Var.hard_link);
// Second str parameter of Compare_substrings.
Ref r042 = (C_Var.NoneObj_C_Var.hard_link);
// First of the four int parameters of Compare_substrings.
Ref r043 = (C_Var.NoneObj_C_Var.hard_link);
// Second int parameter of Compare_substrings.
Ref r044 = (C_Var.NoneObj_C_Var.hard_link);
// Third int parameter of Compare_substrings.
Ref r045 = (C_Var.NoneObj_C_Var.hard_link);
// Fourth int parameter of Compare_substrings, the sixth parameter overall.
Ref r046 = (C_Var.NoneObj_C_Var.hard_link);
// First parameter of Compare_substr1, a str.
Ref r047 = (C_Var.NoneObj_C_Var.hard_link);
// Second parameter of Compare_substr1, an int.
Ref r048 = (C_Var.NoneObj_C_Var.hard_link);
// Third parameter of Compare_substr1, an int.
Ref r049 = (C_Var.NoneObj_C_Var.hard_link);
// Fourth and last parameter of Compare_substr1, a str.
Ref r050 = (C_Var.NoneObj_C_Var.hard_link);
// Parameter of Clone; it gets neither a type nor an array flag.
Ref r051 = (C_Var.NoneObj_C_Var.hard_link);
// Parameter of Dismiss; like Clone's, it is left without a type. This is the last of the parameter
// locals.
Ref r052 = (C_Var.NoneObj_C_Var.hard_link);
// Everything from here to the end of the try block is one straight sequence with no branches. An
// OutOfMemoryException part way through leaves the fields assigned so far in place, and every
// later field keeps the value it had before the call.
try
{
 // Takes this compiler's own hard link into i000, and every later read and write goes through
 // i000. Constants come first: TRUE, FALSE, NONE, N0, N1, M1 and EMPTY_str each get F_Is_const, a
 // type stored weakly from F_TYPE_BOOL, F_TYPE_OBJ, F_TYPE_INT or F_TYPE_STR, and their text in
 // F_Constant_value. For example, M1 stores "-1" with F_Int_c -1. EMPTY_str stores two
 // double-quote characters, a quoted literal rather than an empty string. THIS_var must be built
 // before THIS_expr, which links to it hard as its VAR argument.
 i000 = hard_link.Obj.Assign_hard(i000);
 ((C_Compiler)i000.Obj.write).F_TRUE_c = C_Var.New().Obj.Assign_hard(((C_Compiler)i000.Obj.write).F_TRUE_c);
 ((C_Compiler)i000.Obj).F_TRUE_c.Ref_dec_hard();
 ((C_Var)((C_Compiler)i000.Obj.write).F_TRUE_c.Obj.write).F_Is_const = true;
 ((C_Var)((C_Compiler)i000.Obj.write).F_TRUE_c.Obj.write).F_Type_ = ((C_Compiler)i000.Obj).F_TYPE_BOOL.Obj.Assign_weak(((C_Var)((C_Compiler)i000.Obj.write).F_TRUE_c.Obj.write).F_Type_);
 ((C_Var)((C_Compiler)i000.Obj.write).F_TRUE_c.Obj.write).F_Constant_value = "true";
 ((C_Var)((C_Compiler)i000.Obj.write).F_TRUE_c.Obj.write).F_Bool_c = true;
 ((C_Var)((C_Compiler)i000.Obj.write).F_TRUE_c.Obj.write).F_Line = (-1);
 ((C_Var)((C_Compiler)i000.Obj).F_TRUE_c.Obj).M__Construct();
 ((C_Compiler)i000.Obj.write).F_FALSE_c = C_Var.New().Obj.Assign_hard(((C_Compiler)i000.Obj.write).F_FALSE_c);
 ((C_Compiler)i000.Obj).F_FALSE_c.Ref_dec_hard();
 ((C_Var)((C_Compiler)i000.Obj.write).F_FALSE_c.Obj.write).F_Is_const = true;
 ((C_Var)((C_Compiler)i000.Obj.write).F_FALSE_c.Obj.write).F_Type_ = ((C_Compiler)i000.Obj).F_TYPE_BOOL.Obj.Assign_weak(((C_Var)((C_Compiler)i000.Obj.write).F_FALSE_c.Obj.write).F_Type_);
 ((C_Var)((C_Compiler)i000.Obj.write).F_FALSE_c.Obj.write).F_Constant_value = "false";
 ((C_Var)((C_Compiler)i000.Obj.write).F_FALSE_c.Obj.write).F_Line = (-1);
 ((C_Var)((C_Compiler)i000.Obj).F_FALSE_c.Obj).M__Construct();
 ((C_Compiler)i000.Obj.write).F_NONE_c = C_Var.New().Obj.Assign_hard(((C_Compiler)i000.Obj.write).F_NONE_c);
 ((C_Compiler)i000.Obj).F_NONE_c.Ref_dec_hard();
 ((C_Var)((C_Compiler)i000.Obj.write).F_NONE_c.Obj.write).F_Is_const = true;
 ((C_Var)((C_Compiler)i000.Obj.write).F_NONE_c.Obj.write).F_Type_ = ((C_Compiler)i000.Obj).F_TYPE_OBJ.Obj.Assign_weak(((C_Var)((C_Compiler)i000.Obj.write).F_NONE_c.Obj.write).F_Type_);
 ((C_Var)((C_Compiler)i000.Obj.write).F_NONE_c.Obj.write).F_Constant_value = "NONE";
 ((C_Var)((C_Compiler)i000.Obj.write).F_NONE_c.Obj.write).F_Line = (-1);
 ((C_Var)((C_Compiler)i000.Obj).F_NONE_c.Obj).M__Construct();
 ((C_Compiler)i000.Obj.write).F_N0_c = C_Var.New().Obj.Assign_hard(((C_Compiler)i000.Obj.write).F_N0_c);
 ((C_Compiler)i000.Obj).F_N0_c.Ref_dec_hard();
 ((C_Var)((C_Compiler)i000.Obj.write).F_N0_c.Obj.write).F_Is_const = true;
 ((C_Var)((C_Compiler)i000.Obj.write).F_N0_c.Obj.write).F_Type_ = ((C_Compiler)i000.Obj).F_TYPE_INT.Obj.Assign_weak(((C_Var)((C_Compiler)i000.Obj.write).F_N0_c.Obj.write).F_Type_);
 ((C_Var)((C_Compiler)i000.Obj.write).F_N0_c.Obj.write).F_Constant_value = "0";
 ((C_Var)((C_Compiler)i000.Obj.write).F_N0_c.Obj.write).F_Line = (-1);
 ((C_Var)((C_Compiler)i000.Obj).F_N0_c.Obj).M__Construct();
 ((C_Compiler)i000.Obj.write).F_N1_c = C_Var.New().Obj.Assign_hard(((C_Compiler)i000.Obj.write).F_N1_c);
 ((C_Compiler)i000.Obj).F_N1_c.Ref_dec_hard();
 ((C_Var)((C_Compiler)i000.Obj.write).F_N1_c.Obj.write).F_Is_const = true;
 ((C_Var)((C_Compiler)i000.Obj.write).F_N1_c.Obj.write).F_Type_ = ((C_Compiler)i000.Obj).F_TYPE_INT.Obj.Assign_weak(((C_Var)((C_Compiler)i000.Obj.write).F_N1_c.Obj.write).F_Type_);
 ((C_Var)((C_Compiler)i000.Obj.write).F_N1_c.Obj.write).F_Constant_value = "1";
 ((C_Var)((C_Compiler)i000.Obj.write).F_N1_c.Obj.write).F_Int_c = 1;
 ((C_Var)((C_Compiler)i000.Obj.write).F_N1_c.Obj.write).F_Line = (-1);
 ((C_Var)((C_Compiler)i000.Obj).F_N1_c.Obj).M__Construct();
 ((C_Compiler)i000.Obj.write).F_M1_c = C_Var.New().Obj.Assign_hard(((C_Compiler)i000.Obj.write).F_M1_c);
 ((C_Compiler)i000.Obj).F_M1_c.Ref_dec_hard();
 ((C_Var)((C_Compiler)i000.Obj.write).F_M1_c.Obj.write).F_Is_const = true;
 ((C_Var)((C_Compiler)i000.Obj.write).F_M1_c.Obj.write).F_Type_ = ((C_Compiler)i000.Obj).F_TYPE_INT.Obj.Assign_weak(((C_Var)((C_Compiler)i000.Obj.write).F_M1_c.Obj.write).F_Type_);
 ((C_Var)((C_Compiler)i000.Obj.write).F_M1_c.Obj.write).F_Constant_value = "-1";
 ((C_Var)((C_Compiler)i000.Obj.write).F_M1_c.Obj.write).F_Int_c = -1;
 ((C_Var)((C_Compiler)i000.Obj.write).F_M1_c.Obj.write).F_Line = (-1);
 ((C_Var)((C_Compiler)i000.Obj).F_M1_c.Obj).M__Construct();
 ((C_Compiler)i000.Obj.write).F_EMPTY_str = C_Var.New().Obj.Assign_hard(((C_Compiler)i000.Obj.write).F_EMPTY_str);
 ((C_Compiler)i000.Obj).F_EMPTY_str.Ref_dec_hard();
 ((C_Var)((C_Compiler)i000.Obj.write).F_EMPTY_str.Obj.write).F_Is_const = true;
 ((C_Var)((C_Compiler)i000.Obj.write).F_EMPTY_str.Obj.write).F_Type_ = ((C_Compiler)i000.Obj).F_TYPE_STR.Obj.Assign_weak(((C_Var)((C_Compiler)i000.Obj.write).F_EMPTY_str.Obj.write).F_Type_);
 ((C_Var)((C_Compiler)i000.Obj.write).F_EMPTY_str.Obj.write).F_Constant_value = ("" + ((char)'\"') + ((char)'\"'));
 ((C_Var)((C_Compiler)i000.Obj.write).F_EMPTY_str.Obj.write).F_Line = (-1);
 ((C_Var)((C_Compiler)i000.Obj).F_EMPTY_str.Obj).M__Construct();
 ((C_Compiler)i000.Obj.write).F_TEST_f = C_Fun.New().Obj.Assign_hard(((C_Compiler)i000.Obj.write).F_TEST_f);
 ((C_Compiler)i000.Obj).F_TEST_f.Ref_dec_hard();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_TEST_f.Obj.write).F_Names.Add("TEST");
 ((C_Fun)((C_Compiler)i000.Obj.write).F_TEST_f.Obj.write).F_Parse = X_Parse.Obj.Assign_hard(((C_Fun)((C_Compiler)i000.Obj.write).F_TEST_f.Obj.write).F_Parse);
 ((C_Fun)((C_Compiler)i000.Obj.write).F_TEST_f.Obj.write).F_Is_system = true;
 ((C_Fun)((C_Compiler)i000.Obj.write).F_TEST_f.Obj.write).F_A_Name_0 = "TEST";
 ((C_Fun)((C_Compiler)i000.Obj.write).F_TEST_f.Obj.write).F_Result = C_Var.New().Obj.Assign_hard(((C_Fun)((C_Compiler)i000.Obj.write).F_TEST_f.Obj.write).F_Result);
 ((C_Fun)((C_Compiler)i000.Obj).F_TEST_f.Obj).F_Result.Ref_dec_hard();
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj.write).F_TEST_f.Obj.write).F_Result.Obj.write).F_Type_ = ((C_Compiler)i000.Obj).F_TYPE_BOOL.Obj.Assign_weak(((C_Var)((C_Fun)((C_Compiler)i000.Obj.write).F_TEST_f.Obj.write).F_Result.Obj.write).F_Type_);
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj.write).F_TEST_f.Obj.write).F_Result.Obj.write).F_Line = (-1);
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj).F_TEST_f.Obj).F_Result.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_TEST_f.Obj.write).F_Modifiers[C_Fun.E_fun_mod.STATIC] = true;
 ((C_Fun)((C_Compiler)i000.Obj).F_TEST_f.Obj).M__Construct();
 ((C_Compiler)i000.Obj.write).F_THIS_var = C_Var.New().Obj.Assign_hard(((C_Compiler)i000.Obj.write).F_THIS_var);
 ((C_Compiler)i000.Obj).F_THIS_var.Ref_dec_hard();
 ((C_Var)((C_Compiler)i000.Obj.write).F_THIS_var.Obj.write).F_Type_ = ((C_Compiler)i000.Obj).F_TYPE_OBJ.Obj.Assign_weak(((C_Var)((C_Compiler)i000.Obj.write).F_THIS_var.Obj.write).F_Type_);
 ((C_Var)((C_Compiler)i000.Obj.write).F_THIS_var.Obj.write).F_Names.Add("THIS");
 ((C_Var)((C_Compiler)i000.Obj.write).F_THIS_var.Obj.write).F_Constant_value = "this";
 ((C_Var)((C_Compiler)i000.Obj.write).F_THIS_var.Obj.write).F_Line = (-1);
 ((C_Var)((C_Compiler)i000.Obj).F_THIS_var.Obj).M__Construct();
 ((C_Var)((C_Compiler)i000.Obj).F_THIS_var.Obj).M_Set_final_name("this");
 ((C_Compiler)i000.Obj.write).F_THIS_expr = C_Expr.New().Obj.Assign_hard(((C_Compiler)i000.Obj.write).F_THIS_expr);
 ((C_Compiler)i000.Obj).F_THIS_expr.Ref_dec_hard();
 ((C_Expr)((C_Compiler)i000.Obj.write).F_THIS_expr.Obj.write).F_Operation = C_Expr.E_operation.VAR;
 ((C_Expr)((C_Compiler)i000.Obj.write).F_THIS_expr.Obj.write).F_Var_arg = ((C_Compiler)i000.Obj).F_THIS_var.Obj.Assign_hard(((C_Expr)((C_Compiler)i000.Obj.write).F_THIS_expr.Obj.write).F_Var_arg);
 ((C_Compiler)i000.Obj.write).F_INFINITY_c = C_Var.New().Obj.Assign_hard(((C_Compiler)i000.Obj.write).F_INFINITY_c);
 ((C_Compiler)i000.Obj).F_INFINITY_c.Ref_dec_hard();
 ((C_Var)((C_Compiler)i000.Obj.write).F_INFINITY_c.Obj.write).F_Type_ = ((C_Compiler)i000.Obj).F_TYPE_REAL.Obj.Assign_weak(((C_Var)((C_Compiler)i000.Obj.write).F_INFINITY_c.Obj.write).F_Type_);
 ((C_Var)((C_Compiler)i000.Obj.write).F_INFINITY_c.Obj.write).F_Names.Add("INF");
 ((C_Var)((C_Compiler)i000.Obj.write).F_INFINITY_c.Obj.write).F_Names.Add("INFINITY");
 ((C_Var)((C_Compiler)i000.Obj.write).F_INFINITY_c.Obj.write).F_Line = (-1);
 ((C_Var)((C_Compiler)i000.Obj.write).F_INFINITY_c.Obj.write).F_Real_c = Double.PositiveInfinity;
 ((C_Var)((C_Compiler)i000.Obj.write).F_INFINITY_c.Obj.write).F_Is_const = true;
 ((C_Var)((C_Compiler)i000.Obj).F_INFINITY_c.Obj).M__Construct();
 ((C_Var)((C_Compiler)i000.Obj).F_INFINITY_c.Obj).M_Set_final_name("INF");
 ((C_Compiler)i000.Obj.write).F_NAN_c = C_Var.New().Obj.Assign_hard(((C_Compiler)i000.Obj.write).F_NAN_c);
 ((C_Compiler)i000.Obj).F_NAN_c.Ref_dec_hard();
 ((C_Var)((C_Compiler)i000.Obj.write).F_NAN_c.Obj.write).F_Type_ = ((C_Compiler)i000.Obj).F_TYPE_REAL.Obj.Assign_weak(((C_Var)((C_Compiler)i000.Obj.write).F_NAN_c.Obj.write).F_Type_);
 ((C_Var)((C_Compiler)i000.Obj.write).F_NAN_c.Obj.write).F_Names.Add("NAN");
 ((C_Var)((C_Compiler)i000.Obj.write).F_NAN_c.Obj.write).F_Line = (-1);
 ((C_Var)((C_Compiler)i000.Obj.write).F_NAN_c.Obj.write).F_Real_c = Double.NaN;
 ((C_Var)((C_Compiler)i000.Obj.write).F_NAN_c.Obj.write).F_Constant_value = "Double.NaN";
 ((C_Var)((C_Compiler)i000.Obj.write).F_NAN_c.Obj.write).F_Is_const = true;
 ((C_Var)((C_Compiler)i000.Obj).F_NAN_c.Obj).M__Construct();
 ((C_Var)((C_Compiler)i000.Obj).F_NAN_c.Obj).M_Set_final_name("Double.NAN");
 ((C_Compiler)i000.Obj.write).F_SYSFUN_Index = C_Fun.New().Obj.Assign_hard(((C_Compiler)i000.Obj.write).F_SYSFUN_Index);
 ((C_Compiler)i000.Obj).F_SYSFUN_Index.Ref_dec_hard();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Index.Obj.write).F_Names.Add("Index");
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Index.Obj.write).F_A_Name_0 = "Index";
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Index.Obj.write).F_Parse = X_Parse.Obj.Assign_hard(((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Index.Obj.write).F_Parse);
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Index.Obj.write).F_Is_system = true;
 // Index is the first SYSFUN function. Just before it come TEST, a bool-returning system function
 // with no parameters and no F_System_fun, and the real constants INFINITY and NAN, built from
 // Double.PositiveInfinity and Double.NaN. INFINITY answers to INF and INFINITY and has no
 // F_Constant_value. Index takes this int and returns int. Its F_System_fun of 1 is the lowest of
 // the codes 1 to 31 set in this method, and each of those codes is given to exactly one function.
 r000 = C_Var.New().Obj.Assign_hard(r000);
 // The Assign_hard from New here and the Add_obj_hard into F_Param a few lines on are balanced by
 // two releases. One is this Ref_dec_hard; the other is the one on the same local in the finally
 // block. Every parameter local below follows the same four steps: create, release, fill and
 // construct, then add to F_Param.
 r000.Ref_dec_hard();
 ((C_Var)r000.Obj.write).F_Type_ = ((C_Compiler)i000.Obj).F_TYPE_INT.Obj.Assign_weak(((C_Var)r000.Obj.write).F_Type_);
 ((C_Var)r000.Obj.write).F_Line = (-1);
 ((C_Var)r000.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Index.Obj.write).F_Param.Add_obj_hard(r000);
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Index.Obj.write).F_Result = C_Var.New().Obj.Assign_hard(((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Index.Obj.write).F_Result);
 ((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_Index.Obj).F_Result.Ref_dec_hard();
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Index.Obj.write).F_Result.Obj.write).F_Type_ = ((C_Compiler)i000.Obj).F_TYPE_INT.Obj.Assign_weak(((C_Var)((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Index.Obj.write).F_Result.Obj.write).F_Type_);
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Index.Obj.write).F_Result.Obj.write).F_Line = (-1);
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_Index.Obj).F_Result.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Index.Obj.write).F_System_fun = 1;
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Index.Obj.write).F_Modifiers[C_Fun.E_fun_mod.STATIC] = true;
 ((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_Index.Obj).M__Construct();
 ((C_Compiler)i000.Obj.write).F_SYSFUN_Len = C_Fun.New().Obj.Assign_hard(((C_Compiler)i000.Obj.write).F_SYSFUN_Len);
 ((C_Compiler)i000.Obj).F_SYSFUN_Len.Ref_dec_hard();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Len.Obj.write).F_Names.Add("Len");
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Len.Obj.write).F_Names.Add("Length");
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Len.Obj.write).F_A_Name_0 = "Len";
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Len.Obj.write).F_Is_system = true;
 // Len has two names, Len and Length, with Len as F_A_Name_0. This str parameter is constructed
 // and added before the int result is made. For Len, F_Parse is written after the result rather
 // than near the start as for Index; each field is set once, so the order among them differs
 // without effect here. System code 2.
 r001 = C_Var.New().Obj.Assign_hard(r001);
 r001.Ref_dec_hard();
 ((C_Var)r001.Obj.write).F_Type_ = ((C_Compiler)i000.Obj).F_TYPE_STR.Obj.Assign_weak(((C_Var)r001.Obj.write).F_Type_);
 ((C_Var)r001.Obj.write).F_Line = (-1);
 ((C_Var)r001.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Len.Obj.write).F_Param.Add_obj_hard(r001);
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Len.Obj.write).F_Result = C_Var.New().Obj.Assign_hard(((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Len.Obj.write).F_Result);
 ((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_Len.Obj).F_Result.Ref_dec_hard();
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Len.Obj.write).F_Result.Obj.write).F_Type_ = ((C_Compiler)i000.Obj).F_TYPE_INT.Obj.Assign_weak(((C_Var)((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Len.Obj.write).F_Result.Obj.write).F_Type_);
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Len.Obj.write).F_Result.Obj.write).F_Line = (-1);
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_Len.Obj).F_Result.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Len.Obj.write).F_Parse = X_Parse.Obj.Assign_hard(((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Len.Obj.write).F_Parse);
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Len.Obj.write).F_Modifiers[C_Fun.E_fun_mod.STATIC] = true;
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Len.Obj.write).F_System_fun = 2;
 ((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_Len.Obj).M__Construct();
 ((C_Compiler)i000.Obj.write).F_SYSFUN_Count = C_Fun.New().Obj.Assign_hard(((C_Compiler)i000.Obj.write).F_SYSFUN_Count);
 ((C_Compiler)i000.Obj).F_SYSFUN_Count.Obj.Owned_by(i000);
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Count.Obj.write).F_Names.Add("Count");
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Count.Obj.write).F_A_Name_0 = "Count";
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Count.Obj.write).F_Is_system = true;
 // Count's parameter sets F_Is_array and F_Is_fixed but no F_Type_. The only constraint given is
 // the array shape, with no element type. The result is int and the system code is 3.
 r002 = C_Var.New().Obj.Assign_hard(r002);
 r002.Ref_dec_hard();
 ((C_Var)r002.Obj.write).F_Is_array = true;
 ((C_Var)r002.Obj.write).F_Is_fixed = true;
 ((C_Var)r002.Obj.write).F_Line = (-1);
 ((C_Var)r002.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Count.Obj.write).F_Param.Add_obj_hard(r002);
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Count.Obj.write).F_Result = C_Var.New().Obj.Assign_hard(((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Count.Obj.write).F_Result);
 ((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_Count.Obj).F_Result.Ref_dec_hard();
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Count.Obj.write).F_Result.Obj.write).F_Type_ = ((C_Compiler)i000.Obj).F_TYPE_INT.Obj.Assign_weak(((C_Var)((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Count.Obj.write).F_Result.Obj.write).F_Type_);
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Count.Obj.write).F_Result.Obj.write).F_Line = (-1);
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_Count.Obj).F_Result.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Count.Obj.write).F_Parse = X_Parse.Obj.Assign_hard(((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Count.Obj.write).F_Parse);
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Count.Obj.write).F_Modifiers[C_Fun.E_fun_mod.STATIC] = true;
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Count.Obj.write).F_System_fun = 3;
 ((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_Count.Obj).M__Construct();
 ((C_Compiler)i000.Obj.write).F_SYSFUN_Name = C_Fun.New().Obj.Assign_hard(((C_Compiler)i000.Obj.write).F_SYSFUN_Name);
 ((C_Compiler)i000.Obj).F_SYSFUN_Name.Ref_dec_hard();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Name.Obj.write).F_Names.Add("Name");
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Name.Obj.write).F_Parse = X_Parse.Obj.Assign_hard(((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Name.Obj.write).F_Parse);
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Name.Obj.write).F_A_Name_0 = "Name";
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Name.Obj.write).F_Is_system = true;
 // Name has a single name. It maps an enum parameter to a str result and gets system code 4, with
 // no final name set.
 r003 = C_Var.New().Obj.Assign_hard(r003);
 r003.Ref_dec_hard();
 ((C_Var)r003.Obj.write).F_Type_ = ((C_Compiler)i000.Obj).F_TYPE_ENUM.Obj.Assign_weak(((C_Var)r003.Obj.write).F_Type_);
 ((C_Var)r003.Obj.write).F_Line = (-1);
 ((C_Var)r003.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Name.Obj.write).F_Param.Add_obj_hard(r003);
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Name.Obj.write).F_Result = C_Var.New().Obj.Assign_hard(((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Name.Obj.write).F_Result);
 ((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_Name.Obj).F_Result.Ref_dec_hard();
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Name.Obj.write).F_Result.Obj.write).F_Type_ = ((C_Compiler)i000.Obj).F_TYPE_STR.Obj.Assign_weak(((C_Var)((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Name.Obj.write).F_Result.Obj.write).F_Type_);
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Name.Obj.write).F_Result.Obj.write).F_Line = (-1);
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_Name.Obj).F_Result.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Name.Obj.write).F_Modifiers[C_Fun.E_fun_mod.STATIC] = true;
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Name.Obj.write).F_System_fun = 4;
 ((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_Name.Obj).M__Construct();
 ((C_Compiler)i000.Obj.write).F_SYSFUN_Find_str = C_Fun.New().Obj.Assign_hard(((C_Compiler)i000.Obj.write).F_SYSFUN_Find_str);
 ((C_Compiler)i000.Obj).F_SYSFUN_Find_str.Ref_dec_hard();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Find_str.Obj.write).F_Parse = X_Parse.Obj.Assign_hard(((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Find_str.Obj.write).F_Parse);
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Find_str.Obj.write).F_Names.Add("Find");
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Find_str.Obj.write).F_Names.Add("Find_string");
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Find_str.Obj.write).F_A_Name_0 = "Find";
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Find_str.Obj.write).F_Is_system = true;
 // Find_str answers to Find and Find_string. The name Find is also listed by Find_item, so two
 // system functions share it. They differ in parameters: two strs here, against a fixed array and
 // an untyped value there. Its final name is Find_str.
 r004 = C_Var.New().Obj.Assign_hard(r004);
 r004.Ref_dec_hard();
 ((C_Var)r004.Obj.write).F_Type_ = ((C_Compiler)i000.Obj).F_TYPE_STR.Obj.Assign_weak(((C_Var)r004.Obj.write).F_Type_);
 ((C_Var)r004.Obj.write).F_Line = (-1);
 ((C_Var)r004.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Find_str.Obj.write).F_Param.Add_obj_hard(r004);
 // After this second str parameter, the int result is attached. Then STATIC, system code 5 and the
 // final name Find_str are applied, with M_Set_final_name called after M__Construct.
 r005 = C_Var.New().Obj.Assign_hard(r005);
 r005.Ref_dec_hard();
 ((C_Var)r005.Obj.write).F_Type_ = ((C_Compiler)i000.Obj).F_TYPE_STR.Obj.Assign_weak(((C_Var)r005.Obj.write).F_Type_);
 ((C_Var)r005.Obj.write).F_Line = (-1);
 ((C_Var)r005.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Find_str.Obj.write).F_Param.Add_obj_hard(r005);
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Find_str.Obj.write).F_Result = C_Var.New().Obj.Assign_hard(((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Find_str.Obj.write).F_Result);
 ((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_Find_str.Obj).F_Result.Ref_dec_hard();
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Find_str.Obj.write).F_Result.Obj.write).F_Type_ = ((C_Compiler)i000.Obj).F_TYPE_INT.Obj.Assign_weak(((C_Var)((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Find_str.Obj.write).F_Result.Obj.write).F_Type_);
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Find_str.Obj.write).F_Result.Obj.write).F_Line = (-1);
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_Find_str.Obj).F_Result.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Find_str.Obj.write).F_Modifiers[C_Fun.E_fun_mod.STATIC] = true;
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Find_str.Obj.write).F_System_fun = 5;
 ((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_Find_str.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_Find_str.Obj).M_Set_final_name("Find_str");
 ((C_Compiler)i000.Obj.write).F_SYSFUN_Insert = C_Fun.New().Obj.Assign_hard(((C_Compiler)i000.Obj.write).F_SYSFUN_Insert);
 ((C_Compiler)i000.Obj).F_SYSFUN_Insert.Ref_dec_hard();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Insert.Obj.write).F_Names.Add("Insert");
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Insert.Obj.write).F_Parse = X_Parse.Obj.Assign_hard(((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Insert.Obj.write).F_Parse);
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Insert.Obj.write).F_Is_system = true;
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Insert.Obj.write).F_A_Name_0 = "Insert";
 // Insert takes this array, not flagged fixed, followed by an int. No F_Result is assigned for
 // Insert, and the same holds for Delete, Allocate, Remove, Clear and Swap below, so those
 // functions have no result variable from this method.
 r006 = C_Var.New().Obj.Assign_hard(r006);
 r006.Ref_dec_hard();
 ((C_Var)r006.Obj.write).F_Is_array = true;
 ((C_Var)r006.Obj.write).F_Line = (-1);
 ((C_Var)r006.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Insert.Obj.write).F_Param.Add_obj_hard(r006);
 // The int parameter of Insert is added last. STATIC and system code 6 follow, and then
 // M__Construct runs on the function once its parameter list is complete.
 r007 = C_Var.New().Obj.Assign_hard(r007);
 r007.Ref_dec_hard();
 ((C_Var)r007.Obj.write).F_Type_ = ((C_Compiler)i000.Obj).F_TYPE_INT.Obj.Assign_weak(((C_Var)r007.Obj.write).F_Type_);
 ((C_Var)r007.Obj.write).F_Line = (-1);
 ((C_Var)r007.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Insert.Obj.write).F_Param.Add_obj_hard(r007);
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Insert.Obj.write).F_Modifiers[C_Fun.E_fun_mod.STATIC] = true;
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Insert.Obj.write).F_System_fun = 6;
 ((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_Insert.Obj).M__Construct();
 ((C_Compiler)i000.Obj.write).F_SYSFUN_Delete = C_Fun.New().Obj.Assign_hard(((C_Compiler)i000.Obj.write).F_SYSFUN_Delete);
 ((C_Compiler)i000.Obj).F_SYSFUN_Delete.Ref_dec_hard();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Delete.Obj.write).F_Names.Add("Delete");
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Delete.Obj.write).F_A_Name_0 = "Delete";
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Delete.Obj.write).F_Parse = X_Parse.Obj.Assign_hard(((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Delete.Obj.write).F_Parse);
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Delete.Obj.write).F_Is_system = true;
 // Delete has the single name Delete and the same parameter shape as Insert: an array that is not
 // fixed, then an int. Its system code is 7.
 r008 = C_Var.New().Obj.Assign_hard(r008);
 r008.Ref_dec_hard();
 ((C_Var)r008.Obj.write).F_Is_array = true;
 ((C_Var)r008.Obj.write).F_Line = (-1);
 ((C_Var)r008.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Delete.Obj.write).F_Param.Add_obj_hard(r008);
 // The int parameter of Delete closes its list. Nothing else distinguishes Delete's signature from
 // Insert's, so anything that tells them apart relies on the names and F_System_fun, not on the
 // parameters.
 r009 = C_Var.New().Obj.Assign_hard(r009);
 r009.Ref_dec_hard();
 ((C_Var)r009.Obj.write).F_Type_ = ((C_Compiler)i000.Obj).F_TYPE_INT.Obj.Assign_weak(((C_Var)r009.Obj.write).F_Type_);
 ((C_Var)r009.Obj.write).F_Line = (-1);
 ((C_Var)r009.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Delete.Obj.write).F_Param.Add_obj_hard(r009);
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Delete.Obj.write).F_Modifiers[C_Fun.E_fun_mod.STATIC] = true;
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Delete.Obj.write).F_System_fun = 7;
 ((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_Delete.Obj).M__Construct();
 ((C_Compiler)i000.Obj.write).F_SYSFUN_Allocate = C_Fun.New().Obj.Assign_hard(((C_Compiler)i000.Obj.write).F_SYSFUN_Allocate);
 ((C_Compiler)i000.Obj).F_SYSFUN_Allocate.Ref_dec_hard();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Allocate.Obj.write).F_Names.Add("Allocate");
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Allocate.Obj.write).F_A_Name_0 = "Allocate";
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Allocate.Obj.write).F_Parse = X_Parse.Obj.Assign_hard(((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Allocate.Obj.write).F_Parse);
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Allocate.Obj.write).F_Is_system = true;
 // Allocate is the third function with an array-then-int parameter list. Its array is again not
 // flagged fixed, and it has no result.
 r010 = C_Var.New().Obj.Assign_hard(r010);
 r010.Ref_dec_hard();
 ((C_Var)r010.Obj.write).F_Is_array = true;
 ((C_Var)r010.Obj.write).F_Line = (-1);
 ((C_Var)r010.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Allocate.Obj.write).F_Param.Add_obj_hard(r010);
 // Allocate's int parameter. System code 8 and STATIC are set after it, followed by M__Construct.
 r011 = C_Var.New().Obj.Assign_hard(r011);
 r011.Ref_dec_hard();
 ((C_Var)r011.Obj.write).F_Type_ = ((C_Compiler)i000.Obj).F_TYPE_INT.Obj.Assign_weak(((C_Var)r011.Obj.write).F_Type_);
 ((C_Var)r011.Obj.write).F_Line = (-1);
 ((C_Var)r011.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Allocate.Obj.write).F_Param.Add_obj_hard(r011);
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Allocate.Obj.write).F_Modifiers[C_Fun.E_fun_mod.STATIC] = true;
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Allocate.Obj.write).F_System_fun = 8;
 ((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_Allocate.Obj).M__Construct();
 ((C_Compiler)i000.Obj.write).F_SYSFUN_Remove = C_Fun.New().Obj.Assign_hard(((C_Compiler)i000.Obj.write).F_SYSFUN_Remove);
 ((C_Compiler)i000.Obj).F_SYSFUN_Remove.Ref_dec_hard();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Remove.Obj.write).F_Names.Add("Remove");
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Remove.Obj.write).F_A_Name_0 = "Remove";
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Remove.Obj.write).F_Parse = X_Parse.Obj.Assign_hard(((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Remove.Obj.write).F_Parse);
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Remove.Obj.write).F_Is_system = true;
 // Remove starts with an array that is not flagged fixed, like Insert, Delete and Allocate. Its
 // second parameter is typed differently from theirs.
 r012 = C_Var.New().Obj.Assign_hard(r012);
 r012.Ref_dec_hard();
 ((C_Var)r012.Obj.write).F_Is_array = true;
 ((C_Var)r012.Obj.write).F_Line = (-1);
 ((C_Var)r012.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Remove.Obj.write).F_Param.Add_obj_hard(r012);
 // This second parameter's type is the C_Type none-object, stored with Assign_weak in the same way
 // the F_TYPE_ fields are stored for other variables. Remove then gets system code 9 and no
 // result.
 r013 = C_Var.New().Obj.Assign_hard(r013);
 r013.Ref_dec_hard();
 ((C_Var)r013.Obj.write).F_Type_ = C_Type.NoneObj_C_Type.hard_link.Obj.Assign_weak(((C_Var)r013.Obj.write).F_Type_);
 ((C_Var)r013.Obj.write).F_Line = (-1);
 ((C_Var)r013.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Remove.Obj.write).F_Param.Add_obj_hard(r013);
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Remove.Obj.write).F_Modifiers[C_Fun.E_fun_mod.STATIC] = true;
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Remove.Obj.write).F_System_fun = 9;
 ((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_Remove.Obj).M__Construct();
 ((C_Compiler)i000.Obj.write).F_SYSFUN_Clear = C_Fun.New().Obj.Assign_hard(((C_Compiler)i000.Obj.write).F_SYSFUN_Clear);
 ((C_Compiler)i000.Obj).F_SYSFUN_Clear.Ref_dec_hard();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Clear.Obj.write).F_Names.Add("Clear");
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Clear.Obj.write).F_A_Name_0 = "Clear";
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Clear.Obj.write).F_Parse = X_Parse.Obj.Assign_hard(((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Clear.Obj.write).F_Parse);
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Clear.Obj.write).F_Is_system = true;
 // Clear has the one array parameter, not flagged fixed, no result, and system code 10.
 r014 = C_Var.New().Obj.Assign_hard(r014);
 r014.Ref_dec_hard();
 ((C_Var)r014.Obj.write).F_Is_array = true;
 ((C_Var)r014.Obj.write).F_Line = (-1);
 ((C_Var)r014.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Clear.Obj.write).F_Param.Add_obj_hard(r014);
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Clear.Obj.write).F_Modifiers[C_Fun.E_fun_mod.STATIC] = true;
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Clear.Obj.write).F_System_fun = 10;
 ((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_Clear.Obj).M__Construct();
 ((C_Compiler)i000.Obj.write).F_SYSFUN_Find_item = C_Fun.New().Obj.Assign_hard(((C_Compiler)i000.Obj.write).F_SYSFUN_Find_item);
 ((C_Compiler)i000.Obj).F_SYSFUN_Find_item.Ref_dec_hard();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Find_item.Obj.write).F_Parse = X_Parse.Obj.Assign_hard(((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Find_item.Obj.write).F_Parse);
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Find_item.Obj.write).F_Is_system = true;
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Find_item.Obj.write).F_Names.Add("Find");
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Find_item.Obj.write).F_Names.Add("Find_item");
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Find_item.Obj.write).F_A_Name_0 = "Find";
 // Find_item answers to Find and Find_item, with Find as F_A_Name_0, the same first name as
 // Find_str. Its first parameter is an array flagged both array and fixed, like Count's.
 r015 = C_Var.New().Obj.Assign_hard(r015);
 r015.Ref_dec_hard();
 ((C_Var)r015.Obj.write).F_Is_array = true;
 ((C_Var)r015.Obj.write).F_Is_fixed = true;
 ((C_Var)r015.Obj.write).F_Line = (-1);
 ((C_Var)r015.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Find_item.Obj.write).F_Param.Add_obj_hard(r015);
 // Find_item's second parameter gets only F_Line before M__Construct, so it carries no type. The
 // int result follows, then system code 11. No final name is set.
 r016 = C_Var.New().Obj.Assign_hard(r016);
 r016.Ref_dec_hard();
 ((C_Var)r016.Obj.write).F_Line = (-1);
 ((C_Var)r016.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Find_item.Obj.write).F_Param.Add_obj_hard(r016);
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Find_item.Obj.write).F_Result = C_Var.New().Obj.Assign_hard(((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Find_item.Obj.write).F_Result);
 ((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_Find_item.Obj).F_Result.Ref_dec_hard();
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Find_item.Obj.write).F_Result.Obj.write).F_Type_ = ((C_Compiler)i000.Obj).F_TYPE_INT.Obj.Assign_weak(((C_Var)((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Find_item.Obj.write).F_Result.Obj.write).F_Type_);
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Find_item.Obj.write).F_Result.Obj.write).F_Line = (-1);
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_Find_item.Obj).F_Result.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Find_item.Obj.write).F_Modifiers[C_Fun.E_fun_mod.STATIC] = true;
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Find_item.Obj.write).F_System_fun = 11;
 ((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_Find_item.Obj).M__Construct();
 ((C_Compiler)i000.Obj.write).F_SYSFUN_Swap = C_Fun.New().Obj.Assign_hard(((C_Compiler)i000.Obj.write).F_SYSFUN_Swap);
 ((C_Compiler)i000.Obj).F_SYSFUN_Swap.Ref_dec_hard();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Swap.Obj.write).F_Parse = X_Parse.Obj.Assign_hard(((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Swap.Obj.write).F_Parse);
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Swap.Obj.write).F_Is_system = true;
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Swap.Obj.write).F_Names.Add("Swap");
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Swap.Obj.write).F_Names.Add("Swap_items");
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Swap.Obj.write).F_A_Name_0 = "Swap";
 // Swap answers to Swap and Swap_items. Its first parameter is a fixed array, followed by two int
 // parameters, and it has no result.
 r017 = C_Var.New().Obj.Assign_hard(r017);
 r017.Ref_dec_hard();
 ((C_Var)r017.Obj.write).F_Is_array = true;
 ((C_Var)r017.Obj.write).F_Is_fixed = true;
 ((C_Var)r017.Obj.write).F_Line = (-1);
 ((C_Var)r017.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Swap.Obj.write).F_Param.Add_obj_hard(r017);
 // For this and the next Swap parameter, F_Line is written before F_Type_, the reverse of most
 // parameters here. Both are still set before M__Construct, which is the order every object in
 // this method keeps.
 r018 = C_Var.New().Obj.Assign_hard(r018);
 r018.Ref_dec_hard();
 ((C_Var)r018.Obj.write).F_Line = (-1);
 ((C_Var)r018.Obj.write).F_Type_ = ((C_Compiler)i000.Obj).F_TYPE_INT.Obj.Assign_weak(((C_Var)r018.Obj.write).F_Type_);
 ((C_Var)r018.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Swap.Obj.write).F_Param.Add_obj_hard(r018);
 // The second int of Swap is added last. Swap then gets STATIC and system code 12, with no result
 // variable.
 r019 = C_Var.New().Obj.Assign_hard(r019);
 r019.Ref_dec_hard();
 ((C_Var)r019.Obj.write).F_Line = (-1);
 ((C_Var)r019.Obj.write).F_Type_ = ((C_Compiler)i000.Obj).F_TYPE_INT.Obj.Assign_weak(((C_Var)r019.Obj.write).F_Type_);
 ((C_Var)r019.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Swap.Obj.write).F_Param.Add_obj_hard(r019);
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Swap.Obj.write).F_Modifiers[C_Fun.E_fun_mod.STATIC] = true;
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Swap.Obj.write).F_System_fun = 12;
 ((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_Swap.Obj).M__Construct();
 ((C_Compiler)i000.Obj.write).F_SYSFUN_Str = C_Fun.New().Obj.Assign_hard(((C_Compiler)i000.Obj.write).F_SYSFUN_Str);
 ((C_Compiler)i000.Obj).F_SYSFUN_Str.Ref_dec_hard();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Str.Obj.write).F_Names.Add("Str");
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Str.Obj.write).F_Names.Add("S");
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Str.Obj.write).F_A_Name_0 = "Str";
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Str.Obj.write).F_Parse = X_Parse.Obj.Assign_hard(((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Str.Obj.write).F_Parse);
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Str.Obj.write).F_Is_system = true;
 // Str answers to Str and S, maps this int to a str, and gets system code 13 and final name Str.
 // RealStr and BoolStr below list the same two names and the same final name. Among the three,
 // only the parameter type and the extra third name differ: int here, real with Sreal, bool with
 // Sbool.
 r020 = C_Var.New().Obj.Assign_hard(r020);
 r020.Ref_dec_hard();
 ((C_Var)r020.Obj.write).F_Type_ = ((C_Compiler)i000.Obj).F_TYPE_INT.Obj.Assign_weak(((C_Var)r020.Obj.write).F_Type_);
 ((C_Var)r020.Obj.write).F_Line = (-1);
 ((C_Var)r020.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Str.Obj.write).F_Param.Add_obj_hard(r020);
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Str.Obj.write).F_Result = C_Var.New().Obj.Assign_hard(((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Str.Obj.write).F_Result);
 ((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_Str.Obj).F_Result.Ref_dec_hard();
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Str.Obj.write).F_Result.Obj.write).F_Type_ = ((C_Compiler)i000.Obj).F_TYPE_STR.Obj.Assign_weak(((C_Var)((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Str.Obj.write).F_Result.Obj.write).F_Type_);
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Str.Obj.write).F_Result.Obj.write).F_Line = (-1);
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_Str.Obj).F_Result.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Str.Obj.write).F_Modifiers[C_Fun.E_fun_mod.STATIC] = true;
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Str.Obj.write).F_System_fun = 13;
 ((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_Str.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_Str.Obj).M_Set_final_name("Str");
 ((C_Compiler)i000.Obj.write).F_SYSFUN_RealStr = C_Fun.New().Obj.Assign_hard(((C_Compiler)i000.Obj.write).F_SYSFUN_RealStr);
 ((C_Compiler)i000.Obj).F_SYSFUN_RealStr.Ref_dec_hard();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_RealStr.Obj.write).F_Names.Add("Str");
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_RealStr.Obj.write).F_Names.Add("S");
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_RealStr.Obj.write).F_Names.Add("Sreal");
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_RealStr.Obj.write).F_A_Name_0 = "Str";
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_RealStr.Obj.write).F_Parse = X_Parse.Obj.Assign_hard(((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_RealStr.Obj.write).F_Parse);
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_RealStr.Obj.write).F_Is_system = true;
 // RealStr lists Str, S and Sreal, with Str as F_A_Name_0. This real parameter is its only one,
 // and its result is str. It gets system code 14 and the final name Str.
 r021 = C_Var.New().Obj.Assign_hard(r021);
 r021.Ref_dec_hard();
 ((C_Var)r021.Obj.write).F_Type_ = ((C_Compiler)i000.Obj).F_TYPE_REAL.Obj.Assign_weak(((C_Var)r021.Obj.write).F_Type_);
 ((C_Var)r021.Obj.write).F_Line = (-1);
 ((C_Var)r021.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_RealStr.Obj.write).F_Param.Add_obj_hard(r021);
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_RealStr.Obj.write).F_Result = C_Var.New().Obj.Assign_hard(((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_RealStr.Obj.write).F_Result);
 ((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_RealStr.Obj).F_Result.Ref_dec_hard();
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_RealStr.Obj.write).F_Result.Obj.write).F_Type_ = ((C_Compiler)i000.Obj).F_TYPE_STR.Obj.Assign_weak(((C_Var)((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_RealStr.Obj.write).F_Result.Obj.write).F_Type_);
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_RealStr.Obj.write).F_Result.Obj.write).F_Line = (-1);
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_RealStr.Obj).F_Result.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_RealStr.Obj.write).F_Modifiers[C_Fun.E_fun_mod.STATIC] = true;
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_RealStr.Obj.write).F_System_fun = 14;
 ((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_RealStr.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_RealStr.Obj).M_Set_final_name("Str");
 ((C_Compiler)i000.Obj.write).F_SYSFUN_BoolStr = C_Fun.New().Obj.Assign_hard(((C_Compiler)i000.Obj.write).F_SYSFUN_BoolStr);
 ((C_Compiler)i000.Obj).F_SYSFUN_BoolStr.Ref_dec_hard();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_BoolStr.Obj.write).F_Names.Add("Str");
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_BoolStr.Obj.write).F_Names.Add("S");
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_BoolStr.Obj.write).F_Names.Add("Sbool");
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_BoolStr.Obj.write).F_A_Name_0 = "Str";
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_BoolStr.Obj.write).F_Parse = X_Parse.Obj.Assign_hard(((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_BoolStr.Obj.write).F_Parse);
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_BoolStr.Obj.write).F_Is_system = true;
 // BoolStr lists Str, S and Sbool. Its only parameter is this bool, and its result is str. It gets
 // system code 15 and, like the other two forms, the final name Str.
 r022 = C_Var.New().Obj.Assign_hard(r022);
 r022.Ref_dec_hard();
 ((C_Var)r022.Obj.write).F_Type_ = ((C_Compiler)i000.Obj).F_TYPE_BOOL.Obj.Assign_weak(((C_Var)r022.Obj.write).F_Type_);
 ((C_Var)r022.Obj.write).F_Line = (-1);
 ((C_Var)r022.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_BoolStr.Obj.write).F_Param.Add_obj_hard(r022);
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_BoolStr.Obj.write).F_Result = C_Var.New().Obj.Assign_hard(((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_BoolStr.Obj.write).F_Result);
 ((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_BoolStr.Obj).F_Result.Ref_dec_hard();
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_BoolStr.Obj.write).F_Result.Obj.write).F_Type_ = ((C_Compiler)i000.Obj).F_TYPE_STR.Obj.Assign_weak(((C_Var)((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_BoolStr.Obj.write).F_Result.Obj.write).F_Type_);
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_BoolStr.Obj.write).F_Result.Obj.write).F_Line = (-1);
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_BoolStr.Obj).F_Result.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_BoolStr.Obj.write).F_Modifiers[C_Fun.E_fun_mod.STATIC] = true;
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_BoolStr.Obj.write).F_System_fun = 15;
 ((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_BoolStr.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_BoolStr.Obj).M_Set_final_name("Str");
 ((C_Compiler)i000.Obj.write).F_SYSFUN_StrInt = C_Fun.New().Obj.Assign_hard(((C_Compiler)i000.Obj.write).F_SYSFUN_StrInt);
 ((C_Compiler)i000.Obj).F_SYSFUN_StrInt.Ref_dec_hard();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_StrInt.Obj.write).F_Names.Add("Int");
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_StrInt.Obj.write).F_Names.Add("Integer_from_string");
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_StrInt.Obj.write).F_A_Name_0 = "Int";
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_StrInt.Obj.write).F_Parse = X_Parse.Obj.Assign_hard(((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_StrInt.Obj.write).F_Parse);
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_StrInt.Obj.write).F_Is_system = true;
 // StrInt answers to Int and Integer_from_string. It maps this str to an int result and gets
 // system code 16 and final name Int. RealInt below shares the name Int but takes a real.
 r023 = C_Var.New().Obj.Assign_hard(r023);
 r023.Ref_dec_hard();
 ((C_Var)r023.Obj.write).F_Type_ = ((C_Compiler)i000.Obj).F_TYPE_STR.Obj.Assign_weak(((C_Var)r023.Obj.write).F_Type_);
 ((C_Var)r023.Obj.write).F_Line = (-1);
 ((C_Var)r023.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_StrInt.Obj.write).F_Param.Add_obj_hard(r023);
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_StrInt.Obj.write).F_Result = C_Var.New().Obj.Assign_hard(((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_StrInt.Obj.write).F_Result);
 ((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_StrInt.Obj).F_Result.Ref_dec_hard();
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_StrInt.Obj.write).F_Result.Obj.write).F_Type_ = ((C_Compiler)i000.Obj).F_TYPE_INT.Obj.Assign_weak(((C_Var)((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_StrInt.Obj.write).F_Result.Obj.write).F_Type_);
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_StrInt.Obj.write).F_Result.Obj.write).F_Line = (-1);
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_StrInt.Obj).F_Result.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_StrInt.Obj.write).F_Modifiers[C_Fun.E_fun_mod.STATIC] = true;
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_StrInt.Obj.write).F_System_fun = 16;
 ((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_StrInt.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_StrInt.Obj).M_Set_final_name("Int");
 ((C_Compiler)i000.Obj.write).F_SYSFUN_RealInt = C_Fun.New().Obj.Assign_hard(((C_Compiler)i000.Obj.write).F_SYSFUN_RealInt);
 ((C_Compiler)i000.Obj).F_SYSFUN_RealInt.Ref_dec_hard();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_RealInt.Obj.write).F_Names.Add("Int");
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_RealInt.Obj.write).F_Names.Add("Integer");
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_RealInt.Obj.write).F_A_Name_0 = "Int";
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_RealInt.Obj.write).F_Parse = X_Parse.Obj.Assign_hard(((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_RealInt.Obj.write).F_Parse);
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_RealInt.Obj.write).F_Is_system = true;
 // RealInt answers to Int and Integer and maps this real to an int. Its system code is 17. Its
 // final name is RealAsInt, which differs from its first name Int, whereas StrInt's final name
 // matches its first name.
 r024 = C_Var.New().Obj.Assign_hard(r024);
 r024.Ref_dec_hard();
 ((C_Var)r024.Obj.write).F_Type_ = ((C_Compiler)i000.Obj).F_TYPE_REAL.Obj.Assign_weak(((C_Var)r024.Obj.write).F_Type_);
 ((C_Var)r024.Obj.write).F_Line = (-1);
 ((C_Var)r024.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_RealInt.Obj.write).F_Param.Add_obj_hard(r024);
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_RealInt.Obj.write).F_Result = C_Var.New().Obj.Assign_hard(((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_RealInt.Obj.write).F_Result);
 ((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_RealInt.Obj).F_Result.Ref_dec_hard();
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_RealInt.Obj.write).F_Result.Obj.write).F_Type_ = ((C_Compiler)i000.Obj).F_TYPE_INT.Obj.Assign_weak(((C_Var)((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_RealInt.Obj.write).F_Result.Obj.write).F_Type_);
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_RealInt.Obj.write).F_Result.Obj.write).F_Line = (-1);
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_RealInt.Obj).F_Result.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_RealInt.Obj.write).F_Modifiers[C_Fun.E_fun_mod.STATIC] = true;
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_RealInt.Obj.write).F_System_fun = 17;
 ((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_RealInt.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_RealInt.Obj).M_Set_final_name("RealAsInt");
 ((C_Compiler)i000.Obj.write).F_SYSFUN_StrHex16 = C_Fun.New().Obj.Assign_hard(((C_Compiler)i000.Obj.write).F_SYSFUN_StrHex16);
 ((C_Compiler)i000.Obj).F_SYSFUN_StrHex16.Ref_dec_hard();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_StrHex16.Obj.write).F_Names.Add("StrHex16");
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_StrHex16.Obj.write).F_A_Name_0 = "StrHex16";
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_StrHex16.Obj.write).F_Parse = X_Parse.Obj.Assign_hard(((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_StrHex16.Obj.write).F_Parse);
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_StrHex16.Obj.write).F_Is_system = true;
 // StrHex16 has one name and maps this str parameter to a str result. Its system code is 19,
 // skipping 18, which is given later to EnumInt. Its final name repeats its name.
 r025 = C_Var.New().Obj.Assign_hard(r025);
 r025.Ref_dec_hard();
 ((C_Var)r025.Obj.write).F_Type_ = ((C_Compiler)i000.Obj).F_TYPE_STR.Obj.Assign_weak(((C_Var)r025.Obj.write).F_Type_);
 ((C_Var)r025.Obj.write).F_Line = (-1);
 ((C_Var)r025.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_StrHex16.Obj.write).F_Param.Add_obj_hard(r025);
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_StrHex16.Obj.write).F_Result = C_Var.New().Obj.Assign_hard(((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_StrHex16.Obj.write).F_Result);
 ((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_StrHex16.Obj).F_Result.Ref_dec_hard();
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_StrHex16.Obj.write).F_Result.Obj.write).F_Type_ = ((C_Compiler)i000.Obj).F_TYPE_STR.Obj.Assign_weak(((C_Var)((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_StrHex16.Obj.write).F_Result.Obj.write).F_Type_);
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_StrHex16.Obj.write).F_Result.Obj.write).F_Line = (-1);
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_StrHex16.Obj).F_Result.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_StrHex16.Obj.write).F_Modifiers[C_Fun.E_fun_mod.STATIC] = true;
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_StrHex16.Obj.write).F_System_fun = 19;
 ((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_StrHex16.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_StrHex16.Obj).M_Set_final_name("StrHex16");
 ((C_Compiler)i000.Obj.write).F_SYSFUN_First = C_Fun.New().Obj.Assign_hard(((C_Compiler)i000.Obj.write).F_SYSFUN_First);
 ((C_Compiler)i000.Obj).F_SYSFUN_First.Ref_dec_hard();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_First.Obj.write).F_Names.Add("First");
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_First.Obj.write).F_A_Name_0 = "First";
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_First.Obj.write).F_Parse = X_Parse.Obj.Assign_hard(((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_First.Obj.write).F_Parse);
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_First.Obj.write).F_Is_system = true;
 // First maps an enum parameter to an enum result, both typed from F_TYPE_ENUM. Its system code is
 // 20, and no final name is set.
 r026 = C_Var.New().Obj.Assign_hard(r026);
 r026.Ref_dec_hard();
 ((C_Var)r026.Obj.write).F_Type_ = ((C_Compiler)i000.Obj).F_TYPE_ENUM.Obj.Assign_weak(((C_Var)r026.Obj.write).F_Type_);
 ((C_Var)r026.Obj.write).F_Line = (-1);
 ((C_Var)r026.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_First.Obj.write).F_Param.Add_obj_hard(r026);
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_First.Obj.write).F_Result = C_Var.New().Obj.Assign_hard(((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_First.Obj.write).F_Result);
 ((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_First.Obj).F_Result.Ref_dec_hard();
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_First.Obj.write).F_Result.Obj.write).F_Type_ = ((C_Compiler)i000.Obj).F_TYPE_ENUM.Obj.Assign_weak(((C_Var)((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_First.Obj.write).F_Result.Obj.write).F_Type_);
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_First.Obj.write).F_Result.Obj.write).F_Line = (-1);
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_First.Obj).F_Result.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_First.Obj.write).F_Modifiers[C_Fun.E_fun_mod.STATIC] = true;
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_First.Obj.write).F_System_fun = 20;
 ((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_First.Obj).M__Construct();
 ((C_Compiler)i000.Obj.write).F_SYSFUN_Last = C_Fun.New().Obj.Assign_hard(((C_Compiler)i000.Obj.write).F_SYSFUN_Last);
 ((C_Compiler)i000.Obj).F_SYSFUN_Last.Ref_dec_hard();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Last.Obj.write).F_Names.Add("Last");
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Last.Obj.write).F_A_Name_0 = "Last";
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Last.Obj.write).F_Parse = X_Parse.Obj.Assign_hard(((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Last.Obj.write).F_Parse);
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Last.Obj.write).F_Is_system = true;
 // Last is enum to enum with system code 23, although it is built before Next (21) and Previous
 // (22). The code values therefore do not follow the order in which the functions are built.
 r027 = C_Var.New().Obj.Assign_hard(r027);
 r027.Ref_dec_hard();
 ((C_Var)r027.Obj.write).F_Type_ = ((C_Compiler)i000.Obj).F_TYPE_ENUM.Obj.Assign_weak(((C_Var)r027.Obj.write).F_Type_);
 ((C_Var)r027.Obj.write).F_Line = (-1);
 ((C_Var)r027.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Last.Obj.write).F_Param.Add_obj_hard(r027);
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Last.Obj.write).F_Result = C_Var.New().Obj.Assign_hard(((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Last.Obj.write).F_Result);
 ((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_Last.Obj).F_Result.Ref_dec_hard();
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Last.Obj.write).F_Result.Obj.write).F_Type_ = ((C_Compiler)i000.Obj).F_TYPE_ENUM.Obj.Assign_weak(((C_Var)((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Last.Obj.write).F_Result.Obj.write).F_Type_);
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Last.Obj.write).F_Result.Obj.write).F_Line = (-1);
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_Last.Obj).F_Result.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Last.Obj.write).F_Modifiers[C_Fun.E_fun_mod.STATIC] = true;
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Last.Obj.write).F_System_fun = 23;
 ((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_Last.Obj).M__Construct();
 ((C_Compiler)i000.Obj.write).F_SYSFUN_Next = C_Fun.New().Obj.Assign_hard(((C_Compiler)i000.Obj.write).F_SYSFUN_Next);
 ((C_Compiler)i000.Obj).F_SYSFUN_Next.Ref_dec_hard();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Next.Obj.write).F_Names.Add("Next");
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Next.Obj.write).F_A_Name_0 = "Next";
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Next.Obj.write).F_Parse = X_Parse.Obj.Assign_hard(((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Next.Obj.write).F_Parse);
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Next.Obj.write).F_Is_system = true;
 // Next is enum to enum with a single name and system code 21.
 r028 = C_Var.New().Obj.Assign_hard(r028);
 r028.Ref_dec_hard();
 ((C_Var)r028.Obj.write).F_Type_ = ((C_Compiler)i000.Obj).F_TYPE_ENUM.Obj.Assign_weak(((C_Var)r028.Obj.write).F_Type_);
 ((C_Var)r028.Obj.write).F_Line = (-1);
 ((C_Var)r028.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Next.Obj.write).F_Param.Add_obj_hard(r028);
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Next.Obj.write).F_Result = C_Var.New().Obj.Assign_hard(((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Next.Obj.write).F_Result);
 ((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_Next.Obj).F_Result.Ref_dec_hard();
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Next.Obj.write).F_Result.Obj.write).F_Type_ = ((C_Compiler)i000.Obj).F_TYPE_ENUM.Obj.Assign_weak(((C_Var)((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Next.Obj.write).F_Result.Obj.write).F_Type_);
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Next.Obj.write).F_Result.Obj.write).F_Line = (-1);
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_Next.Obj).F_Result.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Next.Obj.write).F_Modifiers[C_Fun.E_fun_mod.STATIC] = true;
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Next.Obj.write).F_System_fun = 21;
 ((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_Next.Obj).M__Construct();
 ((C_Compiler)i000.Obj.write).F_SYSFUN_Previous = C_Fun.New().Obj.Assign_hard(((C_Compiler)i000.Obj.write).F_SYSFUN_Previous);
 ((C_Compiler)i000.Obj).F_SYSFUN_Previous.Ref_dec_hard();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Previous.Obj.write).F_Names.Add("Prev");
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Previous.Obj.write).F_Names.Add("Previous");
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Previous.Obj.write).F_A_Name_0 = "Prev";
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Previous.Obj.write).F_Parse = X_Parse.Obj.Assign_hard(((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Previous.Obj.write).F_Parse);
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Previous.Obj.write).F_Is_system = true;
 // Previous answers to Prev and Previous, with Prev as F_A_Name_0. It is enum to enum with system
 // code 22.
 r029 = C_Var.New().Obj.Assign_hard(r029);
 r029.Ref_dec_hard();
 ((C_Var)r029.Obj.write).F_Type_ = ((C_Compiler)i000.Obj).F_TYPE_ENUM.Obj.Assign_weak(((C_Var)r029.Obj.write).F_Type_);
 ((C_Var)r029.Obj.write).F_Line = (-1);
 ((C_Var)r029.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Previous.Obj.write).F_Param.Add_obj_hard(r029);
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Previous.Obj.write).F_Result = C_Var.New().Obj.Assign_hard(((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Previous.Obj.write).F_Result);
 ((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_Previous.Obj).F_Result.Ref_dec_hard();
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Previous.Obj.write).F_Result.Obj.write).F_Type_ = ((C_Compiler)i000.Obj).F_TYPE_ENUM.Obj.Assign_weak(((C_Var)((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Previous.Obj.write).F_Result.Obj.write).F_Type_);
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Previous.Obj.write).F_Result.Obj.write).F_Line = (-1);
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_Previous.Obj).F_Result.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Previous.Obj.write).F_Modifiers[C_Fun.E_fun_mod.STATIC] = true;
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Previous.Obj.write).F_System_fun = 22;
 ((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_Previous.Obj).M__Construct();
 ((C_Compiler)i000.Obj.write).F_SYSFUN_EnumInt = C_Fun.New().Obj.Assign_hard(((C_Compiler)i000.Obj.write).F_SYSFUN_EnumInt);
 ((C_Compiler)i000.Obj).F_SYSFUN_EnumInt.Ref_dec_hard();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_EnumInt.Obj.write).F_Names.Add("EnumAsInt");
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_EnumInt.Obj.write).F_A_Name_0 = "EnumAsInt";
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_EnumInt.Obj.write).F_Parse = X_Parse.Obj.Assign_hard(((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_EnumInt.Obj.write).F_Parse);
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_EnumInt.Obj.write).F_Is_system = true;
 // EnumInt has the single name EnumAsInt. It maps this enum to an int result and takes system code
 // 18, the value left open between RealInt and StrHex16. Its final name is EnumAsInt.
 r030 = C_Var.New().Obj.Assign_hard(r030);
 r030.Ref_dec_hard();
 ((C_Var)r030.Obj.write).F_Type_ = ((C_Compiler)i000.Obj).F_TYPE_ENUM.Obj.Assign_weak(((C_Var)r030.Obj.write).F_Type_);
 ((C_Var)r030.Obj.write).F_Line = (-1);
 ((C_Var)r030.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_EnumInt.Obj.write).F_Param.Add_obj_hard(r030);
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_EnumInt.Obj.write).F_Result = C_Var.New().Obj.Assign_hard(((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_EnumInt.Obj.write).F_Result);
 ((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_EnumInt.Obj).F_Result.Ref_dec_hard();
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_EnumInt.Obj.write).F_Result.Obj.write).F_Type_ = ((C_Compiler)i000.Obj).F_TYPE_INT.Obj.Assign_weak(((C_Var)((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_EnumInt.Obj.write).F_Result.Obj.write).F_Type_);
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_EnumInt.Obj.write).F_Result.Obj.write).F_Line = (-1);
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_EnumInt.Obj).F_Result.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_EnumInt.Obj.write).F_Modifiers[C_Fun.E_fun_mod.STATIC] = true;
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_EnumInt.Obj.write).F_System_fun = 18;
 ((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_EnumInt.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_EnumInt.Obj).M_Set_final_name("EnumAsInt");
 ((C_Compiler)i000.Obj.write).F_SYSFUN_Shl = C_Fun.New().Obj.Assign_hard(((C_Compiler)i000.Obj.write).F_SYSFUN_Shl);
 ((C_Compiler)i000.Obj).F_SYSFUN_Shl.Ref_dec_hard();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Shl.Obj.write).F_Names.Add("ShiftL");
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Shl.Obj.write).F_Names.Add("ShiftLeft");
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Shl.Obj.write).F_A_Name_0 = "ShiftL";
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Shl.Obj.write).F_Parse = X_Parse.Obj.Assign_hard(((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Shl.Obj.write).F_Parse);
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Shl.Obj.write).F_Is_system = true;
 // Shl answers to ShiftL and ShiftLeft. Its final name is ShiftLeft, the second name, not
 // F_A_Name_0. This is the first of its two int parameters.
 r031 = C_Var.New().Obj.Assign_hard(r031);
 r031.Ref_dec_hard();
 ((C_Var)r031.Obj.write).F_Type_ = ((C_Compiler)i000.Obj).F_TYPE_INT.Obj.Assign_weak(((C_Var)r031.Obj.write).F_Type_);
 ((C_Var)r031.Obj.write).F_Line = (-1);
 ((C_Var)r031.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Shl.Obj.write).F_Param.Add_obj_hard(r031);
 // The second int parameter of Shl. An int result follows, then STATIC, system code 24 and the
 // final name.
 r032 = C_Var.New().Obj.Assign_hard(r032);
 r032.Ref_dec_hard();
 ((C_Var)r032.Obj.write).F_Type_ = ((C_Compiler)i000.Obj).F_TYPE_INT.Obj.Assign_weak(((C_Var)r032.Obj.write).F_Type_);
 ((C_Var)r032.Obj.write).F_Line = (-1);
 ((C_Var)r032.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Shl.Obj.write).F_Param.Add_obj_hard(r032);
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Shl.Obj.write).F_Result = C_Var.New().Obj.Assign_hard(((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Shl.Obj.write).F_Result);
 ((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_Shl.Obj).F_Result.Ref_dec_hard();
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Shl.Obj.write).F_Result.Obj.write).F_Type_ = ((C_Compiler)i000.Obj).F_TYPE_INT.Obj.Assign_weak(((C_Var)((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Shl.Obj.write).F_Result.Obj.write).F_Type_);
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Shl.Obj.write).F_Result.Obj.write).F_Line = (-1);
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_Shl.Obj).F_Result.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Shl.Obj.write).F_Modifiers[C_Fun.E_fun_mod.STATIC] = true;
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Shl.Obj.write).F_System_fun = 24;
 ((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_Shl.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_Shl.Obj).M_Set_final_name("ShiftLeft");
 ((C_Compiler)i000.Obj.write).F_SYSFUN_Shr = C_Fun.New().Obj.Assign_hard(((C_Compiler)i000.Obj.write).F_SYSFUN_Shr);
 ((C_Compiler)i000.Obj).F_SYSFUN_Shr.Ref_dec_hard();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Shr.Obj.write).F_Names.Add("ShiftR");
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Shr.Obj.write).F_Names.Add("ShiftRight");
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Shr.Obj.write).F_A_Name_0 = "ShiftR";
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Shr.Obj.write).F_Parse = X_Parse.Obj.Assign_hard(((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Shr.Obj.write).F_Parse);
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Shr.Obj.write).F_Is_system = true;
 // Shr answers to ShiftR and ShiftRight, with ShiftRight as the final name. This is its first int
 // parameter.
 r033 = C_Var.New().Obj.Assign_hard(r033);
 r033.Ref_dec_hard();
 ((C_Var)r033.Obj.write).F_Type_ = ((C_Compiler)i000.Obj).F_TYPE_INT.Obj.Assign_weak(((C_Var)r033.Obj.write).F_Type_);
 ((C_Var)r033.Obj.write).F_Line = (-1);
 ((C_Var)r033.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Shr.Obj.write).F_Param.Add_obj_hard(r033);
 // The second int parameter of Shr. An int result follows, then system code 25.
 r034 = C_Var.New().Obj.Assign_hard(r034);
 r034.Ref_dec_hard();
 ((C_Var)r034.Obj.write).F_Type_ = ((C_Compiler)i000.Obj).F_TYPE_INT.Obj.Assign_weak(((C_Var)r034.Obj.write).F_Type_);
 ((C_Var)r034.Obj.write).F_Line = (-1);
 ((C_Var)r034.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Shr.Obj.write).F_Param.Add_obj_hard(r034);
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Shr.Obj.write).F_Result = C_Var.New().Obj.Assign_hard(((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Shr.Obj.write).F_Result);
 ((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_Shr.Obj).F_Result.Ref_dec_hard();
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Shr.Obj.write).F_Result.Obj.write).F_Type_ = ((C_Compiler)i000.Obj).F_TYPE_INT.Obj.Assign_weak(((C_Var)((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Shr.Obj.write).F_Result.Obj.write).F_Type_);
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Shr.Obj.write).F_Result.Obj.write).F_Line = (-1);
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_Shr.Obj).F_Result.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Shr.Obj.write).F_Modifiers[C_Fun.E_fun_mod.STATIC] = true;
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Shr.Obj.write).F_System_fun = 25;
 ((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_Shr.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_Shr.Obj).M_Set_final_name("ShiftRight");
 ((C_Compiler)i000.Obj.write).F_SYSFUN_Rol = C_Fun.New().Obj.Assign_hard(((C_Compiler)i000.Obj.write).F_SYSFUN_Rol);
 ((C_Compiler)i000.Obj).F_SYSFUN_Rol.Ref_dec_hard();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Rol.Obj.write).F_Names.Add("RotateL");
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Rol.Obj.write).F_Names.Add("RotateLeft");
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Rol.Obj.write).F_A_Name_0 = "RotateL";
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Rol.Obj.write).F_Parse = X_Parse.Obj.Assign_hard(((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Rol.Obj.write).F_Parse);
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Rol.Obj.write).F_Is_system = true;
 // Rol answers to RotateL and RotateLeft, with final name RotateLeft. It takes three int
 // parameters, one more than the shifts, and this is the first.
 r035 = C_Var.New().Obj.Assign_hard(r035);
 r035.Ref_dec_hard();
 ((C_Var)r035.Obj.write).F_Type_ = ((C_Compiler)i000.Obj).F_TYPE_INT.Obj.Assign_weak(((C_Var)r035.Obj.write).F_Type_);
 ((C_Var)r035.Obj.write).F_Line = (-1);
 ((C_Var)r035.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Rol.Obj.write).F_Param.Add_obj_hard(r035);
 // The second of Rol's three int parameters.
 r036 = C_Var.New().Obj.Assign_hard(r036);
 r036.Ref_dec_hard();
 ((C_Var)r036.Obj.write).F_Type_ = ((C_Compiler)i000.Obj).F_TYPE_INT.Obj.Assign_weak(((C_Var)r036.Obj.write).F_Type_);
 ((C_Var)r036.Obj.write).F_Line = (-1);
 ((C_Var)r036.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Rol.Obj.write).F_Param.Add_obj_hard(r036);
 // The third int parameter of Rol. It is followed by the int result and system code 26.
 r037 = C_Var.New().Obj.Assign_hard(r037);
 r037.Ref_dec_hard();
 ((C_Var)r037.Obj.write).F_Type_ = ((C_Compiler)i000.Obj).F_TYPE_INT.Obj.Assign_weak(((C_Var)r037.Obj.write).F_Type_);
 ((C_Var)r037.Obj.write).F_Line = (-1);
 ((C_Var)r037.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Rol.Obj.write).F_Param.Add_obj_hard(r037);
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Rol.Obj.write).F_Result = C_Var.New().Obj.Assign_hard(((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Rol.Obj.write).F_Result);
 ((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_Rol.Obj).F_Result.Ref_dec_hard();
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Rol.Obj.write).F_Result.Obj.write).F_Type_ = ((C_Compiler)i000.Obj).F_TYPE_INT.Obj.Assign_weak(((C_Var)((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Rol.Obj.write).F_Result.Obj.write).F_Type_);
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Rol.Obj.write).F_Result.Obj.write).F_Line = (-1);
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_Rol.Obj).F_Result.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Rol.Obj.write).F_Modifiers[C_Fun.E_fun_mod.STATIC] = true;
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Rol.Obj.write).F_System_fun = 26;
 ((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_Rol.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_Rol.Obj).M_Set_final_name("RotateLeft");
 ((C_Compiler)i000.Obj.write).F_SYSFUN_Ror = C_Fun.New().Obj.Assign_hard(((C_Compiler)i000.Obj.write).F_SYSFUN_Ror);
 ((C_Compiler)i000.Obj).F_SYSFUN_Ror.Ref_dec_hard();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Ror.Obj.write).F_Names.Add("RotateR");
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Ror.Obj.write).F_Names.Add("RotateRight");
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Ror.Obj.write).F_A_Name_0 = "RotateR";
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Ror.Obj.write).F_Parse = X_Parse.Obj.Assign_hard(((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Ror.Obj.write).F_Parse);
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Ror.Obj.write).F_Is_system = true;
 // Ror answers to RotateR and RotateRight and takes three int parameters like Rol. Its final name
 // RotateRight is written to F_Final_name before M__Construct and set again through
 // M_Set_final_name afterwards.
 r038 = C_Var.New().Obj.Assign_hard(r038);
 r038.Ref_dec_hard();
 ((C_Var)r038.Obj.write).F_Type_ = ((C_Compiler)i000.Obj).F_TYPE_INT.Obj.Assign_weak(((C_Var)r038.Obj.write).F_Type_);
 ((C_Var)r038.Obj.write).F_Line = (-1);
 ((C_Var)r038.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Ror.Obj.write).F_Param.Add_obj_hard(r038);
 // The second of Ror's three int parameters.
 r039 = C_Var.New().Obj.Assign_hard(r039);
 r039.Ref_dec_hard();
 ((C_Var)r039.Obj.write).F_Type_ = ((C_Compiler)i000.Obj).F_TYPE_INT.Obj.Assign_weak(((C_Var)r039.Obj.write).F_Type_);
 ((C_Var)r039.Obj.write).F_Line = (-1);
 ((C_Var)r039.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Ror.Obj.write).F_Param.Add_obj_hard(r039);
 // The third int parameter of Ror. It is followed by the int result and system code 27.
 r040 = C_Var.New().Obj.Assign_hard(r040);
 r040.Ref_dec_hard();
 ((C_Var)r040.Obj.write).F_Type_ = ((C_Compiler)i000.Obj).F_TYPE_INT.Obj.Assign_weak(((C_Var)r040.Obj.write).F_Type_);
 ((C_Var)r040.Obj.write).F_Line = (-1);
 ((C_Var)r040.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Ror.Obj.write).F_Param.Add_obj_hard(r040);
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Ror.Obj.write).F_Result = C_Var.New().Obj.Assign_hard(((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Ror.Obj.write).F_Result);
 ((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_Ror.Obj).F_Result.Ref_dec_hard();
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Ror.Obj.write).F_Result.Obj.write).F_Type_ = ((C_Compiler)i000.Obj).F_TYPE_INT.Obj.Assign_weak(((C_Var)((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Ror.Obj.write).F_Result.Obj.write).F_Type_);
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Ror.Obj.write).F_Result.Obj.write).F_Line = (-1);
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_Ror.Obj).F_Result.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Ror.Obj.write).F_Modifiers[C_Fun.E_fun_mod.STATIC] = true;
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Ror.Obj.write).F_Final_name = "RotateRight";
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Ror.Obj.write).F_System_fun = 27;
 ((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_Ror.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_Ror.Obj).M_Set_final_name("RotateRight");
 ((C_Compiler)i000.Obj.write).F_SYSFUN_Compare_substrings = C_Fun.New().Obj.Assign_hard(((C_Compiler)i000.Obj.write).F_SYSFUN_Compare_substrings);
 ((C_Compiler)i000.Obj).F_SYSFUN_Compare_substrings.Ref_dec_hard();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Compare_substrings.Obj.write).F_Is_system = true;
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Compare_substrings.Obj.write).F_Names.Add("CompareSubstrings");
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Compare_substrings.Obj.write).F_A_Name_0 = "CompareSubstrings";
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Compare_substrings.Obj.write).F_Parse = X_Parse.Obj.Assign_hard(((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Compare_substrings.Obj.write).F_Parse);
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Compare_substrings.Obj.write).F_Modifiers[C_Fun.E_fun_mod.STATIC] = true;
 // Compare_substrings gets STATIC before any parameter is added, whereas most earlier functions
 // get it after the result. Its six parameters are two strs followed by four ints. Its result is
 // int, its system code 28 and its final name CompareSubstrings.
 r041 = C_Var.New().Obj.Assign_hard(r041);
 r041.Ref_dec_hard();
 ((C_Var)r041.Obj.write).F_Type_ = ((C_Compiler)i000.Obj).F_TYPE_STR.Obj.Assign_weak(((C_Var)r041.Obj.write).F_Type_);
 ((C_Var)r041.Obj.write).F_Line = (-1);
 ((C_Var)r041.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Compare_substrings.Obj.write).F_Param.Add_obj_hard(r041);
 // The second str parameter of Compare_substrings, added before any of the ints.
 r042 = C_Var.New().Obj.Assign_hard(r042);
 r042.Ref_dec_hard();
 ((C_Var)r042.Obj.write).F_Type_ = ((C_Compiler)i000.Obj).F_TYPE_STR.Obj.Assign_weak(((C_Var)r042.Obj.write).F_Type_);
 ((C_Var)r042.Obj.write).F_Line = (-1);
 ((C_Var)r042.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Compare_substrings.Obj.write).F_Param.Add_obj_hard(r042);
 // The first of the four int parameters of Compare_substrings.
 r043 = C_Var.New().Obj.Assign_hard(r043);
 r043.Ref_dec_hard();
 ((C_Var)r043.Obj.write).F_Type_ = ((C_Compiler)i000.Obj).F_TYPE_INT.Obj.Assign_weak(((C_Var)r043.Obj.write).F_Type_);
 ((C_Var)r043.Obj.write).F_Line = (-1);
 ((C_Var)r043.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Compare_substrings.Obj.write).F_Param.Add_obj_hard(r043);
 // The second int parameter of Compare_substrings.
 r044 = C_Var.New().Obj.Assign_hard(r044);
 r044.Ref_dec_hard();
 ((C_Var)r044.Obj.write).F_Type_ = ((C_Compiler)i000.Obj).F_TYPE_INT.Obj.Assign_weak(((C_Var)r044.Obj.write).F_Type_);
 ((C_Var)r044.Obj.write).F_Line = (-1);
 ((C_Var)r044.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Compare_substrings.Obj.write).F_Param.Add_obj_hard(r044);
 // The third int parameter of Compare_substrings.
 r045 = C_Var.New().Obj.Assign_hard(r045);
 r045.Ref_dec_hard();
 ((C_Var)r045.Obj.write).F_Type_ = ((C_Compiler)i000.Obj).F_TYPE_INT.Obj.Assign_weak(((C_Var)r045.Obj.write).F_Type_);
 ((C_Var)r045.Obj.write).F_Line = (-1);
 ((C_Var)r045.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Compare_substrings.Obj.write).F_Param.Add_obj_hard(r045);
 // The fourth int parameter, sixth overall. Compare_substrings then gets its int result and system
 // code 28, with M__Construct run only after all six parameters are attached.
 r046 = C_Var.New().Obj.Assign_hard(r046);
 r046.Ref_dec_hard();
 ((C_Var)r046.Obj.write).F_Type_ = ((C_Compiler)i000.Obj).F_TYPE_INT.Obj.Assign_weak(((C_Var)r046.Obj.write).F_Type_);
 ((C_Var)r046.Obj.write).F_Line = (-1);
 ((C_Var)r046.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Compare_substrings.Obj.write).F_Param.Add_obj_hard(r046);
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Compare_substrings.Obj.write).F_Result = C_Var.New().Obj.Assign_hard(((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Compare_substrings.Obj.write).F_Result);
 ((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_Compare_substrings.Obj).F_Result.Ref_dec_hard();
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Compare_substrings.Obj.write).F_Result.Obj.write).F_Type_ = ((C_Compiler)i000.Obj).F_TYPE_INT.Obj.Assign_weak(((C_Var)((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Compare_substrings.Obj.write).F_Result.Obj.write).F_Type_);
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Compare_substrings.Obj.write).F_Result.Obj.write).F_Line = (-1);
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_Compare_substrings.Obj).F_Result.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Compare_substrings.Obj.write).F_System_fun = 28;
 ((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_Compare_substrings.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_Compare_substrings.Obj).M_Set_final_name("CompareSubstrings");
 ((C_Compiler)i000.Obj.write).F_SYSFUN_Compare_substr1 = C_Fun.New().Obj.Assign_hard(((C_Compiler)i000.Obj.write).F_SYSFUN_Compare_substr1);
 ((C_Compiler)i000.Obj).F_SYSFUN_Compare_substr1.Ref_dec_hard();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Compare_substr1.Obj.write).F_Is_system = true;
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Compare_substr1.Obj.write).F_Names.Add("CompareSubstr1");
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Compare_substr1.Obj.write).F_A_Name_0 = "CompareSubstr1";
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Compare_substr1.Obj.write).F_Parse = X_Parse.Obj.Assign_hard(((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Compare_substr1.Obj.write).F_Parse);
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Compare_substr1.Obj.write).F_Modifiers[C_Fun.E_fun_mod.STATIC] = true;
 // Compare_substr1 takes four parameters: a str, two ints, and a str. Its result is int and its
 // system code 29. Its final name, CompareSubstrWithStr, differs from its only name,
 // CompareSubstr1.
 r047 = C_Var.New().Obj.Assign_hard(r047);
 r047.Ref_dec_hard();
 ((C_Var)r047.Obj.write).F_Type_ = ((C_Compiler)i000.Obj).F_TYPE_STR.Obj.Assign_weak(((C_Var)r047.Obj.write).F_Type_);
 ((C_Var)r047.Obj.write).F_Line = (-1);
 ((C_Var)r047.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Compare_substr1.Obj.write).F_Param.Add_obj_hard(r047);
 // The first int parameter of Compare_substr1.
 r048 = C_Var.New().Obj.Assign_hard(r048);
 r048.Ref_dec_hard();
 ((C_Var)r048.Obj.write).F_Type_ = ((C_Compiler)i000.Obj).F_TYPE_INT.Obj.Assign_weak(((C_Var)r048.Obj.write).F_Type_);
 ((C_Var)r048.Obj.write).F_Line = (-1);
 ((C_Var)r048.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Compare_substr1.Obj.write).F_Param.Add_obj_hard(r048);
 // The second int parameter of Compare_substr1.
 r049 = C_Var.New().Obj.Assign_hard(r049);
 r049.Ref_dec_hard();
 ((C_Var)r049.Obj.write).F_Type_ = ((C_Compiler)i000.Obj).F_TYPE_INT.Obj.Assign_weak(((C_Var)r049.Obj.write).F_Type_);
 ((C_Var)r049.Obj.write).F_Line = (-1);
 ((C_Var)r049.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Compare_substr1.Obj.write).F_Param.Add_obj_hard(r049);
 // The trailing str parameter of Compare_substr1, after which its int result is attached.
 r050 = C_Var.New().Obj.Assign_hard(r050);
 r050.Ref_dec_hard();
 ((C_Var)r050.Obj.write).F_Type_ = ((C_Compiler)i000.Obj).F_TYPE_STR.Obj.Assign_weak(((C_Var)r050.Obj.write).F_Type_);
 ((C_Var)r050.Obj.write).F_Line = (-1);
 ((C_Var)r050.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Compare_substr1.Obj.write).F_Param.Add_obj_hard(r050);
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Compare_substr1.Obj.write).F_Result = C_Var.New().Obj.Assign_hard(((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Compare_substr1.Obj.write).F_Result);
 ((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_Compare_substr1.Obj).F_Result.Ref_dec_hard();
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Compare_substr1.Obj.write).F_Result.Obj.write).F_Type_ = ((C_Compiler)i000.Obj).F_TYPE_INT.Obj.Assign_weak(((C_Var)((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Compare_substr1.Obj.write).F_Result.Obj.write).F_Type_);
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Compare_substr1.Obj.write).F_Result.Obj.write).F_Line = (-1);
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_Compare_substr1.Obj).F_Result.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Compare_substr1.Obj.write).F_System_fun = 29;
 ((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_Compare_substr1.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_Compare_substr1.Obj).M_Set_final_name("CompareSubstrWithStr");
 ((C_Compiler)i000.Obj.write).F_SYSFUN_Clone = C_Fun.New().Obj.Assign_hard(((C_Compiler)i000.Obj.write).F_SYSFUN_Clone);
 ((C_Compiler)i000.Obj).F_SYSFUN_Clone.Ref_dec_hard();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Clone.Obj.write).F_Is_system = true;
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Clone.Obj.write).F_A_Name_0 = "Clone";
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Clone.Obj.write).F_Names.Add("Clone");
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Clone.Obj.write).F_Parse = X_Parse.Obj.Assign_hard(((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Clone.Obj.write).F_Parse);
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Clone.Obj.write).F_Modifiers[C_Fun.E_fun_mod.STATIC] = true;
 // Clone's one parameter gets only F_Line, with no type and no array flag. Its result variable
 // likewise gets F_Line but no F_Type_. Its system code is 30, and no final name is set.
 r051 = C_Var.New().Obj.Assign_hard(r051);
 r051.Ref_dec_hard();
 ((C_Var)r051.Obj.write).F_Line = (-1);
 ((C_Var)r051.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Clone.Obj.write).F_Param.Add_obj_hard(r051);
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Clone.Obj.write).F_Result = C_Var.New().Obj.Assign_hard(((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Clone.Obj.write).F_Result);
 ((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_Clone.Obj).F_Result.Ref_dec_hard();
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Clone.Obj.write).F_Result.Obj.write).F_Line = (-1);
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_Clone.Obj).F_Result.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Clone.Obj.write).F_System_fun = 30;
 ((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_Clone.Obj).M__Construct();
 ((C_Compiler)i000.Obj.write).F_SYSFUN_Dismiss = C_Fun.New().Obj.Assign_hard(((C_Compiler)i000.Obj.write).F_SYSFUN_Dismiss);
 ((C_Compiler)i000.Obj).F_SYSFUN_Dismiss.Ref_dec_hard();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Dismiss.Obj.write).F_Is_system = true;
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Dismiss.Obj.write).F_A_Name_0 = "Dismiss";
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Dismiss.Obj.write).F_Names.Add("Dismiss");
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Dismiss.Obj.write).F_Parse = X_Parse.Obj.Assign_hard(((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Dismiss.Obj.write).F_Parse);
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Dismiss.Obj.write).F_Modifiers[C_Fun.E_fun_mod.STATIC] = true;
 // Dismiss has the same shape as Clone: one untyped parameter and an untyped result. Its system
 // code is 31, the highest set here, and it is the last object built before the try block ends.
 r052 = C_Var.New().Obj.Assign_hard(r052);
 r052.Ref_dec_hard();
 ((C_Var)r052.Obj.write).F_Line = (-1);
 ((C_Var)r052.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Dismiss.Obj.write).F_Param.Add_obj_hard(r052);
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Dismiss.Obj.write).F_Result = C_Var.New().Obj.Assign_hard(((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Dismiss.Obj.write).F_Result);
 ((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_Dismiss.Obj).F_Result.Ref_dec_hard();
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Dismiss.Obj.write).F_Result.Obj.write).F_Line = (-1);
 ((C_Var)((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_Dismiss.Obj).F_Result.Obj).M__Construct();
 ((C_Fun)((C_Compiler)i000.Obj.write).F_SYSFUN_Dismiss.Obj.write).F_System_fun = 31;
 ((C_Fun)((C_Compiler)i000.Obj).F_SYSFUN_Dismiss.Obj).M__Construct();
}catch(OutOfMemoryException r053){
	// Only OutOfMemoryException is caught, and it is first passed to AL4_system.Any_exception. Any
	// other exception leaves the method without this step, though the finally block still runs for
	// it.
	AL4_system.Any_exception(r053);
	// When AL4_system.Recursion_counter is above 1, the exception is passed on to the caller; at 1
	// or below it ends here.
	if(AL4_system.Recursion_counter>1){
		// A bare throw rethrows the same exception object with its original stack trace. The
		// finally block still runs before the exception reaches the caller.
		throw;
	}
	// Returning here leaves the compiler with whichever fields were assigned before the failure;
	// the finally block runs before control leaves.
	return;
}finally{
// Releases the link to this compiler taken into i000 at the start of the try block. If that
// assignment never ran, the call acts on the none-object link that i000 was given at its
// declaration.
i000.Ref_dec_hard();
// Each parameter local is released here once more, in declaration order, whether the try block
// finished, returned from the catch or threw. A local whose creation was never reached still holds
// its C_Var none-object link. r000 belongs to Index.
r000.Ref_dec_hard();
// r001 is Len's parameter.
r001.Ref_dec_hard();
// r002 is Count's fixed array parameter.
r002.Ref_dec_hard();
// r003 and r004 follow: Name's enum and Find_str's first str.
r003.Ref_dec_hard();
r004.Ref_dec_hard();
// r005 is Find_str's second str.
r005.Ref_dec_hard();
// r006 to r013 are the parameter pairs of Insert, Delete, Allocate and Remove, each an array
// first.
r006.Ref_dec_hard();
r007.Ref_dec_hard();
r008.Ref_dec_hard();
r009.Ref_dec_hard();
r010.Ref_dec_hard();
r011.Ref_dec_hard();
r012.Ref_dec_hard();
r013.Ref_dec_hard();
// r014 is Clear's array; r015 and r016 are Find_item's two parameters.
r014.Ref_dec_hard();
r015.Ref_dec_hard();
r016.Ref_dec_hard();
// r017 to r019 are Swap's array and two ints.
r017.Ref_dec_hard();
r018.Ref_dec_hard();
r019.Ref_dec_hard();
// r020 to r025 are the single parameters of Str, RealStr, BoolStr, StrInt, RealInt and StrHex16.
r020.Ref_dec_hard();
r021.Ref_dec_hard();
r022.Ref_dec_hard();
r023.Ref_dec_hard();
r024.Ref_dec_hard();
r025.Ref_dec_hard();
// r026 to r030 are the enum parameters of First, Last, Next, Previous and EnumInt.
r026.Ref_dec_hard();
r027.Ref_dec_hard();
r028.Ref_dec_hard();
r029.Ref_dec_hard();
r030.Ref_dec_hard();
// r031 to r034 are the int pairs of Shl and Shr.
r031.Ref_dec_hard();
r032.Ref_dec_hard();
r033.Ref_dec_hard();
r034.Ref_dec_hard();
// r035 to r040 are the int triples of Rol and Ror.
r035.Ref_dec_hard();
r036.Ref_dec_hard();
r037.Ref_dec_hard();
r038.Ref_dec_hard();
r039.Ref_dec_hard();
r040.Ref_dec_hard();
// r041 to r046 are the six parameters of Compare_substrings.
r041.Ref_dec_hard();
r042.Ref_dec_hard();
r043.Ref_dec_hard();
r044.Ref_dec_hard();
r045.Ref_dec_hard();
r046.Ref_dec_hard();
// r047 to r050 are the four parameters of Compare_substr1.
r047.Ref_dec_hard();
r048.Ref_dec_hard();
r049.Ref_dec_hard();
r050.Ref_dec_hard();
// r051 is Clone's untyped parameter.
r051.Ref_dec_hard();
// r052 is Dismiss's parameter and the last local released before the method returns.
r052.Ref_dec_hard();
}return;
}//Fun
}//class
}//
