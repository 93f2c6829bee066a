// Stand-in for the AL/4 interpreter, a separate program that is not part of this repository. A
// program built with /$INTERPRETER gets a table of its native functions and shadow classes in
// AL4.cs, through which the interpreter calls them; that code names the interpreter's types below.
// This file only lets such a project compile: add it with /copy <this file>. Nothing here
// interprets anything, and the built program runs as usual.
using System.Collections.Generic;
using AL4;

namespace AL4_project
{
public static class NATIVE_interprete
{
    public static object[] Stack = new object[4096];
    public static int RP, SP;
    public static C_Interpreter Interpreter;
    public static void push_bool(bool V) { Stack[SP++] = V; }
    public static void push_int(int V) { Stack[SP++] = V; }
    public static void push_real(double V) { Stack[SP++] = V; }
    public static void push_str(string V) { Stack[SP++] = V; }
    public static void push_object(object V) { Stack[SP++] = V; }
    public static bool pop_bool() { return (bool)Stack[--SP]; }
    public static int pop_int() { return (int)Stack[--SP]; }
    public static double pop_real() { return (double)Stack[--SP]; }
    public static string pop_str() { return (string)Stack[--SP]; }
    public static object pop_object() { return Stack[--SP]; }
    public static Ref_obj New_object(int New_type, int Original_type) { return AL4_object.NoneObj_AL4_object.hard_link; }
}

public class AL4_object_interpreted : AL4_object
{
    public Ref_obj shadow_;
    public int original_object_type;
    public List<object> Fields = new List<object>();
    public Ref_obj get_Shadow() { return shadow_; }
    public void update_from_Shadow() { }
}

public class Interpreted_list : List<Ref_obj>
{
    public Ref_obj get_obj(int Index) { return this[Index]; }
}

public class C_Interpreter : AL4_object
{
    public Ref_obj F_Comp;
    public C_Interpreter Do { get { return this; } }
    public void M_call_fun(Ref_obj Fun) { }
}

public class C_Compiler : AL4_object { public Interpreted_list F_All_classes = new Interpreted_list(); }
public class C_Type : AL4_object { public Interpreted_list F_Method = new Interpreted_list(); }

public class C_Mirror_form : AL4_object { public static Ref_obj New_owned(Ref_obj Owner) { return NoneObj_AL4_object.hard_link; } }
public class C_Mirror_separator : C_Mirror_form { }
public class C_Mirror_paint_turtle : C_Mirror_form { }
public class C_Mirror_paint_lines : C_Mirror_form { }
public class C_Mirror_paint_tabs : C_Mirror_form { }
public class C_Mirror_paint_box : C_Mirror_form { }
}
