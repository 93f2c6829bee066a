/*
 * Static string helpers for paths, searching, splitting, joining, replacing and hex formatting.
 * Index work goes through AL4_system.Substring, which is called here with an inclusive end index,
 * and through AL4_system.Find_str, whose negative result is treated as not found. Several helpers
 * build on others: M_Trailing_slash on M_Add_trail and M_Ending, M_Remove_all on M_Exclude,
 * M_Replace_all on M_Replace, and M_Hex on M_Char and M_Ord. Each M_ method first increments its
 * own static call counter, and the zero check on that counter has an empty body.
 */
using System;
using AL4;

namespace AL4_project
{
public class C_String_functions : AL4_object
{
  // STATIC CLASS DECLARATION
  //
  // NoneObj is an instance of 'C_Class' representing a none value, but
  // supporting 'C_Class' methods
  //
  // DummyObj is an instance of 'C_Class' representing a none value and should not
  // support any 'C_Class' methods
  public static Noneclass_C_String_functions NoneObj_C_String_functions;
  public static Noneclass_C_String_functions DummyObj_C_String_functions;
  
  // COMMON CLASS DECLARATIONS
  public C_String_functions Write {
      get {
          return (C_String_functions)write;
      }
      set {
          write =  value;
      }
  }
  public static Ref_obj  New()
    {
        var result = new C_String_functions();
        var i =  result;
        i.hard_link = new Ref_obj(i,2);
        i.weak_link = new Ref_obj(i,1);
        i.Write =  i;
        return i.hard_link;
    }
  public static Ref_obj  New_owned(Ref_obj  owner)
    {
        var i =  New();
        i.Obj.Owned_by(owner);
        return i;
    }
  public static void  init_class_C_String_functions()
    {
        NoneObj_C_String_functions = (Noneclass_C_String_functions)(Noneclass_C_String_functions.New().Obj);
        DummyObj_C_String_functions = (Noneclass_C_String_functions)(Noneclass_C_String_functions.New().Obj);
        NoneObj_C_String_functions.write = DummyObj_C_String_functions;
    }
  
  // INSTANCE CONSTRUCTORS
  
  public static FixAStr  DATA;
  static C_String_functions()
    {
      {
          string[] i = new string[3];
          i[0] = "*/";
          i[1] = "";
          i[2] = "";
        DATA = new FixAStr(i);
      }
    }
  
  public override AL4_object  NONE_base_obj()
    {
        return null;
    }
  
  public override Ref_obj NONE_obj_instance()                                       {
      return NoneObj_C_String_functions.hard_link;
  }
  private static int  CNT_M_Add_trail;
  
  /// <summary>
  /// Appends X_Trail only when X_S does not already end with it. C:\dir with a backslash gives
  /// C:\dir\, while C:\dir\ comes back unchanged.
  /// </summary>
  public static string  M_Add_trail(string  X_S, string  X_Trail)
    {
        if ((CNT_M_Add_trail =  CNT_M_Add_trail + 1)==0)  {
                                                          }
        var result = @"";
        if (M_Ending(X_S,X_Trail)) {
            result = X_S;
            return result;
        }
        result = X_S + X_Trail;
        return result;
    }
  private static int  CNT_M_Trailing_slash;
  
  public static string  M_Trailing_slash(string  X_P)
    {
        if ((CNT_M_Trailing_slash =  CNT_M_Trailing_slash + 1)==0)  {
                                                                   }
        var result = @"";
        // An empty path stays empty instead of becoming a lone backslash.
        if (X_P.Equals("")) {
            return result;
        }
        result = M_Add_trail(X_P,"\\");
        return result;
    }
  private static int  CNT_M_Remove_trailing;
  
  public static string  M_Remove_trailing(string  X_S, string  X_T)
    {
        if ((CNT_M_Remove_trailing =  CNT_M_Remove_trailing + 1)==0)  {
                                                                     }
        var result = @"";
        result = X_S;
        if (M_Ending(X_S,X_T)) {
            // Keeps indexes 0 to Length-1-X_T.Length, which drops exactly the trailing X_T. For
            // abc\ with a backslash the end index is 2, giving abc.
            result = AL4_system.Substring(X_S,0,X_S.Length - 1 - X_T.Length);
        }
        return result;
    }
  private static int  CNT_M_Exclude;
  
  public static string  M_Exclude(string  X_S, string  X_W)
    {
        if ((CNT_M_Exclude =  CNT_M_Exclude + 1)==0)  {
                                                      }
        var result = @"";
        {
          int n =  0;{
              int r =  0;result = X_S;
            {
              // The loop runs at most as many times as the input is long. Each pass cuts out the
              // first remaining X_W and searches again from the start, so a--b--c with -- becomes
              // ab--c, then abc, and the next miss returns it.
              int s =  result.Length - 1; int x =  0;n =  s;for (;!(n<x);n--) {
                r = AL4_system.Find_str(result,X_W);
                if (r<0) {
                    return result;
                }
                result = AL4_system.Substring(result,0,r - 1) + AL4_system.Substring(result,r + X_W.Length,result.Length - 1);
              }
            }
            }
        }
        return result;
    }
  private static int  CNT_M_Remove_all;
  
  public static string  M_Remove_all(string  X_S, string  X_W)
    {
        if ((CNT_M_Remove_all =  CNT_M_Remove_all + 1)==0)  {
                                                           }
        var result = @"";
        result = M_Exclude(X_S,X_W);
        return result;
    }
  private static int  CNT_M_Starting;
  
  public static bool  M_Starting(string  X_S, string  X_E)
    {
        if ((CNT_M_Starting =  CNT_M_Starting + 1)==0)  {
                                                       }
        bool result = false;
        // Compares the first X_E.Length characters of X_S, indexes 0 to X_E.Length-1, with X_E.
        result = AL4_system.Substring(X_S,0,X_E.Length - 1).Equals(X_E);
        return result;
    }
  private static int  CNT_M_Ending;
  
  public static bool  M_Ending(string  X_S, string  X_E)
    {
        if ((CNT_M_Ending =  CNT_M_Ending + 1)==0)  {
                                                   }
        bool result = false;
        // Compares the last X_E.Length characters, from index Length-X_E.Length to Length-1. For
        // a.pas and .pas that is indexes 1 to 4.
        result = AL4_system.Substring(X_S,X_S.Length - 1 - X_E.Length + 1,X_S.Length - 1).Equals(X_E);
        return result;
    }
  private static int  CNT_M_Find_last;
  
  public static int  M_Find_last(string  X_S, string  X_W)
    {
        if ((CNT_M_Find_last =  CNT_M_Find_last + 1)==0)  {
                                                          }
        int result = 0;
        {
          int n =  0;{
              // Tries each start from Length(S)-Length(W) down to 0 and returns the first hit,
              // which is the last occurrence. For a.b.c and a dot it checks 4, then finds 3; with
              // no hit the result is -1.
              int s =  X_W.Length - 1;int i =  X_S.Length - X_W.Length; int x =  0;n =  i;for (;!(n<x);n--) {
                if (AL4_system.Substring(X_S,n,n + s).Equals(X_W)) {
                    result = n;
                    return result;
                }
              }
            }
        }
        result = -1;
        return result;
    }
  private static int  CNT_M_Find_from;
  
  public static int  M_Find_from(string  X_S, int  X_From, string  X_W)
    {
        if ((CNT_M_Find_from =  CNT_M_Find_from + 1)==0)  {
                                                          }
        int result = 0;
        {
          int n =  0;{
              // Tries starts from X_From up to Length(S)-Length(W) and returns the first match at
              // or after X_From, or -1.
              int s =  X_W.Length - 1;int i =  X_From;int x =  X_S.Length - X_W.Length;n =  i;for (;!(n>x);n++) {
                if (AL4_system.Substring(X_S,n,n + s).Equals(X_W)) {
                    result = n;
                    return result;
                }
              }
            }
        }
        result = -1;
        return result;
    }
  private static int  CNT_M_Char;
  
  public static string  M_Char(int  X_I)
    {
        if ((CNT_M_Char =  CNT_M_Char + 1)==0)  {
                                               }
        // Casts the code to a char and returns it as a one-character string.
        return ((char)X_I).ToString();
    }
  private static int  CNT_M_Ord;
  
  public static int  M_Ord(string  X_Ch)
    {
        if ((CNT_M_Ord =  CNT_M_Ord + 1)==0)  {
                                             }
        // Appending default(char), the null character, keeps index 0 valid even for an empty
        // string, which therefore gives 0. Otherwise the result is the code of the first
        // character.
        return (((X_Ch) + default(char))) [0];
    }
  private static int  CNT_M_Upper;
  
  public static string  M_Upper(string  X_S)
    {
        if ((CNT_M_Upper =  CNT_M_Upper + 1)==0)  {
                                                 }
        // Uses the current culture's casing rules, as the argumentless string.ToUpper and ToLower
        // do.
        return X_S.ToUpper();
    }
  private static int  CNT_M_Lower;
  
  public static string  M_Lower(string  X_S)
    {
        if ((CNT_M_Lower =  CNT_M_Lower + 1)==0)  {
                                                 }
        return X_S.ToLower();
    }
  private static int  CNT_M_Trim;
  
  public static string  M_Trim(string  X_S)
    {
        if ((CNT_M_Trim =  CNT_M_Trim + 1)==0)  {
                                               }
        return X_S.Trim();
    }
  private static int  CNT_M_TrimR;
  
  public static string  M_TrimR(string  X_S)
    {
        if ((CNT_M_TrimR =  CNT_M_TrimR + 1)==0)  {
                                                 }
        return X_S.TrimEnd();
    }
  private static int  CNT_M_TrimL;
  
  public static string  M_TrimL(string  X_S)
    {
        if ((CNT_M_TrimL =  CNT_M_TrimL + 1)==0)  {
                                                 }
        return X_S.TrimStart();
    }
  private static int  CNT_M_Split;
  
  public static void  M_Split(DynAStr  X_Dest, string  X_S, string  X_By)
    {
      if ((CNT_M_Split =  CNT_M_Split + 1)==0)  {
                                               }
        {
          // Splits on the whole X_By string with StringSplitOptions.None, so empty pieces are
          // kept: a,,b split by a comma adds a, an empty string, and b. Pieces are appended after
          // whatever X_Dest already holds, and an empty X_S adds one empty piece.
          string[] n;string i = X_S; {
              string[] r =  new string[1];r[0] = X_By;
            {
              n =  i.Split(r,System.StringSplitOptions.None); string[] s;s =  n; int x;for (x = 0; x < s.Length; X_Dest.Add(s [x]), x++)
                ; 
            }
            }
        }
    }
  private static int  CNT_M_Merge;
  
  public static string  M_Merge(DynAStr  X_S, string  X_Sep)
    {
        if ((CNT_M_Merge =  CNT_M_Merge + 1)==0)  {
                                                 }
        string result = @"";
        {
          int n =  0;try  {
          // Starts from element 0 and puts X_Sep before each later element, so a, b, c joined with
          // a comma gives a,b,c. A single element comes back alone.
          result = X_S[0];
          {
            int r =  1; int s =  X_S.Count - 1;n =  r;for (;!(n>s);n++) {
              result = result + X_Sep + X_S[n];
            }
          }
            return result;
        } catch (System.OutOfMemoryException x) {
            // Only OutOfMemoryException is caught. It is reported through Any_exception, rethrown
            // when AL4_system.Recursion_counter is above 1, and otherwise turned into an empty
            // result.
            AL4_system.Any_exception(x);
            if (AL4_system.Recursion_counter>1) throw; return @"";
        } finally   {
          }
        }
    }
  private static int  CNT_M_Replace;
  
  public static string  M_Replace(string  X_S, string  X_F, string  X_T)
    {
        if ((CNT_M_Replace =  CNT_M_Replace + 1)==0)  {
                                                     }
        var result = @"";
        {
          int n =  0;result = X_S;
          // Replaces only the first occurrence; when none is found X_S is returned as it is.
          n = AL4_system.Find_str(X_S,X_F);
          if (n<0) {
                                                   return result;
                                               } else {
          result = AL4_system.Substring(X_S,0,n - 1) + X_T + AL4_system.Substring(X_S,n + X_F.Length,X_S.Length - 1);
                                                   return result;
                                               }
        }
    }
  private static int  CNT_M_Replace_all;
  
  public static string  M_Replace_all(string  X_S, string  X_F, string  X_T)
    {
        if ((CNT_M_Replace_all =  CNT_M_Replace_all + 1)==0)  {
                                                             }
        var result = @"";
        {
          int n =  0;{
              string s =  @"";result = X_S;
            {
              // Each pass replaces the first remaining X_F, searching from the beginning again,
              // until a pass changes nothing. The number of passes is capped at the original
              // length of X_S, so an empty X_S returns empty, and text inserted by X_T is searched
              // again on later passes.
              int i =  0; int x =  X_S.Length - 1;n =  i;for (;!(n>x);n++) {
                s = result;
                result = M_Replace(result,X_F,X_T);
                if (result.Equals(s)) {
                    return result;
                }
              }
            }
            }
        }
        return result;
    }
  private static int  CNT_M_Repeat;
  
  public static string  M_Repeat(string  X_What, int  X_Count)
    {
      if ((CNT_M_Repeat =  CNT_M_Repeat + 1)==0)  {
                                                 }
        string result = @"";
        int n =  0;try  {
          {
            // Appends X_What X_Count times; a count of 0 or less gives an empty string.
            int r =  1; int s =  X_Count;n =  r;for (;!(n>s);n++) {
              result += X_What;
            }
          }
            return result;
        } catch (System.OutOfMemoryException x) {
            AL4_system.Any_exception(x);
            if (AL4_system.Recursion_counter>1) throw; return @"";
        } finally   {
          }
    }
  private static int  CNT_M_Hex;
  
  public static string  M_Hex(int  X_N, int  X_Min)
    {
        if ((CNT_M_Hex =  CNT_M_Hex + 1)==0)  {
                                             }
        string result = @"";
        int n =  0;int r =  0;
        {
          // Takes the low four bits as each digit and puts it in front, stopping when the value
          // reaches 0 or after 20 digits. The unsigned shift lets a negative input reach 0 too, so
          // -1 gives FFFFFFFF.
          int s =  X_N; int i =  1; int x =  20; r = i;for (;;) {
            if (s == 0) {
                break;
            }
            n = s & 15;
            s = (int)((uint)s >> 4);
            if (n<10) {
                // Values 10 to 15 become the upper-case letters A to F.
                result = M_Char(((M_Ord("0") + n) )) + result;
            } else {
                                                                           result = M_Char(((M_Ord("A") + n - 10) )) + result;
                                                                       }
            if (r==x) {
                break;
            }
            r++;
          }
        }
        {
          // Prepends zeros until the length reaches X_Min: M_Hex(255, 4) builds FF, then adds two
          // zeros for 00FF. An input of 0 produces no digits, so it returns X_Min zeros, or an
          // empty string when X_Min is 0 or less.
          int bb =  result.Length + 1; int bc =  X_Min;r =  bb;for (;!(r>bc);r++) {
            result = "0" + result;
          }
        }
        return result;
    }
}
}
