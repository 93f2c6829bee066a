/*
 * Writes the build files for a generated C# program into the compiler's destination folder: a
 * .csproj, AssemblyInfo.cs, AL4.cs and app.config. Each file is built from a section of the DATA
 * template lines, marked off by start and end lines. M_generate_project reads the compiler
 * object's defined options, flags, class list and copy list. It fills the shared F_o line list,
 * saving and clearing it once for each output file through one reused C_Text_file. Template lines
 * are filtered or rewritten by their prefix markers. In the AL4.cs pass, some markers hand off to
 * other generator methods that append their own lines to F_o, and M_cs_text escapes option values
 * placed inside C# string literals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using AL4;
namespace AL4_project
{
public partial class C_Generator:AL4_object
 {
/// <summary>Text put between the quotes of a C# string: backslashes and quotes escaped.</summary>
public static string M_cs_text(string X_S) { return X_S.Replace("\\","\\\\").Replace("\"","\\\""); }

/// <summary>
/// Writes the files in a fixed order: .csproj, AssemblyInfo.cs, AL4.cs, app.config. X_Exe becomes
/// the project's AssemblyName. F_o is cleared before any work, so its earlier content is lost. Each
/// DATA section is read between the line after its start marker and the line before its end marker.
/// </summary>
public virtual void M_generate_project(string X_Exe)
        { if((CNT_M_generate_project = CNT_M_generate_project+1)==0)
           ;
          // framework is the chosen .NET Framework version; framework_tag holds the version
          // written in a FRAMEWORK-prefixed template line while that line is checked.
          string framework="",
          
          framework_tag="";
          int csproj_start=0,
          
          csproj_middle=0,
          
          line_no=0,
          
          csproj_end=0,
          
          assembly_start=0,
          
          assembly_end=0,
          
          csproj_from=0,
          
          csproj_to=0,
          
          class_count=0,
          
          class_idx=0,
          
          copy_count=0,
          
          idx=0,
          
          tail_from=0,
          
          tail_to=0,
          
          noconsole_count=0,
          
          output_count=0,
          
          assembly_from=0,
          
          assembly_to=0,
          
          missing_count=0,
          
          al4_from=0,
          
          al4_to=0,
          
          code_count=0,
          
          code_idx=0,
          
          back_count=0,
          
          profiled_count=0,
          
          config_from=0,
          
          config_to=0,
          
          config_start=0,
          
          config_end=0,
          
          al4_start=0,
          
          al4_end=0;
          // Holds the .cs names already listed as Compile items, so a copied file with the same
          // name is reported instead of being listed twice.
          DynAStr compiled_files=new DynAStr();
          // cls, out_file and natives start as None links so the finally block can release them on
          // every exit, assigned or not.
          Ref_obj cls=C_Type.NoneObj_C_Type.hard_link;
          string text="",
          
          file_name="";
          Ref_obj out_file=C_Text_file.NoneObj_C_Text_file.hard_link;
          DynAStr missing_options=new DynAStr();
          string title="",
          
          description="",
          
          configuration="",
          
          company="",
          
          product="",
          
          copyright="",
          
          trademark="",
          
          version="",
          
          file_version="",
          
          missing_list="";
          // True while inside a "//?{" block whose class is not present; lines are then dropped
          // until the next "//." line.
          bool skipping=false;
          string line="",
          
          trimmed="";
          Ref_obj natives=C_Collect_native_functions.NoneObj_C_Collect_native_functions.hard_link;
          string code_line="";
        try{
            // The framework comes from the $FRAMEWORK option. A value outside the known list only
            // draws a warning and is still used as given.
            if(((C_Compiler)F_Comp.Obj).F_Defined_name.Contains("$FRAMEWORK"))
             { framework=((C_Compiler)F_Comp.Obj).F_Defined_value[((C_Compiler)F_Comp.Obj).F_Defined_name.IndexOf("$FRAMEWORK")];
              if(new FixAStr(new string[]{"4.0","4","4.5","4.5.1","4.6.1"}).Contains(framework)==false)
              { ((C_Compiler)F_Comp.Obj).M_Warning("We do not know such framework, but believe you set it correctly"); 
              }
             // "4" is turned into "4.0" so it matches the FRAMEWORK4.0 tag in the template.
             if(framework.Equals("4"))
               framework = "4.0"; 
             }
            else
             { if(((C_Compiler)F_Comp.Obj).F_Verbose)
                   {C_System_functions.M_Console_color(12);
                // This only prints a notice; the default itself is set by the empty check below.
                System.Console.Write("Option /$FRAMEWORK is not set, /$FRAMEWORK=3.5 supposed"+"\r\n");
                C_System_functions.M_Console_color(7);
                   }
              
             }
            // This also covers $FRAMEWORK defined with an empty value, which falls back to 3.5 as
            // well.
            if(framework.Equals(""))
              framework = "3.5";
            F_o.Clear();
            // The first project part is copied line by line, and each line is then rewritten or
            // dropped by the rules below.
            csproj_start = DATA.IndexOf("--CSPROJ--1"); 
            csproj_middle = DATA.IndexOf("--CSPROJ--2"); 
            csproj_from = csproj_start+1;
            csproj_to = csproj_middle-1;
            
            for(line_no = csproj_from;line_no <= csproj_to;line_no ++)
             { F_o.Add(DATA[line_no]); 
               // The placeholder OutputPath "." becomes the destination folder with a trailing
               // slash, XML-escaped because it lands inside an element.
               if(C_String_functions.M_Trim(F_o[F_o.Count-1]).Equals("<OutputPath>.</OutputPath>"))
                  F_o[F_o.Count-1] = "<OutputPath>" +System.Security.SecurityElement.Escape(C_String_functions.M_Trailing_slash(((C_Compiler)F_Comp.Obj).F_Destination))+ "</OutputPath>"; 
              
               // Each line matches at most one rule of this chain. FRAMEWORK<version>: lines keep
               // only the text after the colon, and only when the version equals framework.
               // CONSOLE: and VISUAL: lines keep their text only for a console app or a
               // non-console app respectively, as M_is_console_app decides. A PlatformTarget line
               // becomes x64 when $x64 is defined.
               if(C_String_functions.M_Starting(F_o[F_o.Count-1],"FRAMEWORK"))
                 { framework_tag = AL4_system.Substring(F_o[F_o.Count-1],0,AL4_system.Find_str(F_o[F_o.Count-1],":")-1); 
                  F_o[F_o.Count-1] = AL4_system.Substring(F_o[F_o.Count-1],framework_tag.Length+1,F_o[F_o.Count-1].Length-1); 
                  // This strips the "FRAMEWORK" word, leaving the bare version, for example "4.5",
                  // to compare with framework.
                  framework_tag = AL4_system.Substring(framework_tag,"FRAMEWORK".Length,framework_tag.Length-1); 
                  // The line just added is the last one, so deleting index Count-1 drops only this
                  // framework variant.
                  if((framework_tag.Equals(framework)==false))
                     F_o.Delete(F_o.Count-1); 
                  
                  
                 }
                else
                  if(C_String_functions.M_Starting(F_o[F_o.Count-1],"CONSOLE:"))
                    { if(M_is_console_app())
                          F_o[F_o.Count-1] = AL4_system.Substring(F_o[F_o.Count-1],"CONSOLE:".Length,F_o[F_o.Count-1].Length-1); 
                        else
                         F_o.Delete(F_o.Count-1); 
                      
                    }
                   else
                     if(C_String_functions.M_Starting(F_o[F_o.Count-1],"VISUAL:"))
                       { if(M_is_console_app()==false)
                             F_o[F_o.Count-1] = AL4_system.Substring(F_o[F_o.Count-1],"VISUAL:".Length,F_o[F_o.Count-1].Length-1); 
                           else
                            F_o.Delete(F_o.Count-1); 
                         
                       }
                      else
                        if((C_String_functions.M_Starting(C_String_functions.M_Trim(F_o[F_o.Count-1]),"<PlatformTarget>")&&((C_Compiler)F_Comp.Obj).F_Defined_name.Contains("$x64")))
                           F_o[F_o.Count-1] = "<PlatformTarget>x64</PlatformTarget>"; 
             }
            // The list is cleared so a second call does not carry names over.
            compiled_files.Clear();
            
            // Each class that is not a translation and is not excluded by M_skip_class adds
            // "<F_Final_name>.cs" to both the Compile items and compiled_files.
            class_count = ((C_Compiler)F_Comp.Obj).F_All_classes.Count;
            for(class_idx = 0;class_idx <= class_count-1;class_idx ++)
             { cls = ((C_Compiler)F_Comp.Obj).F_All_classes[class_idx].Obj.Assign_hard(cls);
              if(((C_Type)cls.Obj).F_Is_translation==false && M_skip_class(cls)==false)
                { compiled_files.Add(((C_Type)cls.Obj).F_Final_name+".cs");
                  F_o.Add("   <Compile Include="+'"'+((C_Type)cls.Obj).F_Final_name+".cs"+'"'+" />");
                }
             }
            // AssemblyInfo.cs is always listed, because this method writes it below.
            F_o.Add("    <Compile Include="+'"'+"AssemblyInfo.cs"+'"'+" />"); 
            // Copied files join the project only when they are .cs files, pass the filters below
            // and have a new name.
            copy_count = ((C_Compiler)F_Comp.Obj).F_Copy_files.Count;
            for(idx = 0;idx <= copy_count-1;idx ++)
             { text = ((C_Compiler)F_Comp.Obj).F_Copy_files[idx];
              // Outside test mode, with any optimization letters set, a copy file bound to a class
              // is left out when M_skip_class rejects that class.
              if((((C_Compiler)F_Comp.Obj).F_TEST_value)==false)
                 if(C_String_functions.M_Trim(((C_Compiler)F_Comp.Obj).F_Optimizations).Equals("")==false)
                    if(AL4_system.Is_none(((C_Compiler)F_Comp.Obj).F_Copy_for_class[idx])==false)
                       if(M_skip_class(((C_Compiler)F_Comp.Obj).F_Copy_for_class[idx]))
                             continue;
                 
              // Outside test mode, with optimization "R", a copy file bound to a class no longer
              // in F_All_classes is left out.
              if(((C_Compiler)F_Comp.Obj).F_TEST_value==false)
                 if(((C_Compiler)F_Comp.Obj).F_Optimizations.Contains("R"))
                    if(AL4_system.Is_none(((C_Compiler)F_Comp.Obj).F_Copy_for_class[idx])==false)
                       if(((C_Compiler)F_Comp.Obj).F_All_classes.Contains(((C_Compiler)F_Comp.Obj).F_Copy_for_class[idx])==false)
                            continue;
                 
              // A name is a .cs file only when changing its extension to .cs leaves it the same:
              // "util.cs" passes, "data.txt" does not.
              if(C_File_path.M_Change_ext(text,".cs").Equals(text))
                 { file_name = C_File_path.M_Extract_file_name(text);
                  // Names are compared without their folder. "a/x.cs" after "b/x.cs", or after a
                  // class file x.cs, only draws the ambiguity warning and is not listed.
                  if(compiled_files.Contains(file_name))
                     ((C_Compiler)F_Comp.Obj).M_Warning("Ambiguous COPY command for class file: "+file_name);
                  else
                    { compiled_files.Add(file_name);
                      F_o.Add("   <Compile Include="+'"'+System.Security.SecurityElement.Escape(file_name)+'"'+" />");
                    }
                 
                 }
             }
            // The project tail, between --CSPROJ--2 and --CSPROJ--3, comes after all Compile
            // items.
            csproj_end = DATA.IndexOf("--CSPROJ--3"); 
            tail_from = csproj_middle+1;
            tail_to = csproj_end-1;
            
            for(line_no = tail_from;line_no <= tail_to;line_no ++)
             { F_o.Add(DATA[line_no]);
             }
            // With F_Noconsole, the first line containing <OutputType> is replaced whole by
            // WinExe. The break leaves any later such line untouched.
            if(((C_Compiler)F_Comp.Obj).F_Noconsole)
             {noconsole_count = F_o.Count;
              for(idx = 0;idx <= noconsole_count-1;idx ++)
               { text = F_o[idx];
                if(text.Contains("<OutputType>"))
                   {F_o[idx] = "<OutputType>WinExe</OutputType>";
                    break;
                   }
                 
               }
              
             }
            
            // The AssemblyName placeholder "Program" is replaced by X_Exe as given, with no XML
            // escaping.
            output_count = F_o.Count;
            for(idx = 0;idx <= output_count-1;idx ++)
             { text = F_o[idx];
              if(C_String_functions.M_Trim(text).Equals("<AssemblyName>Program</AssemblyName>"))
                 F_o[idx] = "<AssemblyName>" + X_Exe + "</AssemblyName>"; 
             }
            // One text file object serves all four outputs; only its F_Path changes before each
            // M_Save.
            out_file = C_Text_file.New().Obj.Assign_hard(out_file);
            out_file.Ref_dec_hard();
            ((C_Text_file)out_file.Obj.write).F_Path = C_String_functions.M_Trailing_slash(((C_Compiler)F_Comp.Obj).F_Destination)+((C_Compiler)F_Comp.Obj).F_Project+".csproj";
            ((C_Text_file)out_file.Obj).M_Save(F_o);
            // F_o must be cleared between files, or the next file would start with this one's
            // lines.
            F_o.Clear();
            
            // The assembly info section is copied next, and its ASSEMBLY-* placeholders are filled
            // from defined options.
            assembly_start = DATA.IndexOf("--ASSEMBLY--("); 
            assembly_end = DATA.IndexOf("--ASSEMBLY--)"); 
            missing_options.Clear();
            
            assembly_from = assembly_start+1;
            assembly_to = assembly_end-1;
            
            for(line_no = assembly_from;line_no <= assembly_to;line_no ++)
             { F_o.Add(DATA[line_no]);
              // Each line is tested for one placeholder at most, in this order. A defined option
              // supplies the value; otherwise the value stays empty and the option name is
              // recorded in missing_options.
              if(F_o[F_o.Count-1].Contains("ASSEMBLY-TITLE"))
                 { if(((C_Compiler)F_Comp.Obj).F_Defined_name.Contains("$Title"))
                       title = ((C_Compiler)F_Comp.Obj).F_Defined_value[((C_Compiler)F_Comp.Obj).F_Defined_name.IndexOf("$Title")]; 
                     else
                       missing_options.Add("$Title"); 
                   
                  // M_cs_text escapes the value for a C# string: a title of a "b" is written as a
                  // \"b\".
                  F_o[F_o.Count-1] = C_String_functions.M_Replace(F_o[F_o.Count-1],"ASSEMBLY-TITLE",M_cs_text(title)); 
                 }
                else
                  if(F_o[F_o.Count-1].Contains("ASSEMBLY-DESCRIPTION"))
                    { if(((C_Compiler)F_Comp.Obj).F_Defined_name.Contains("$Description"))
                          description = ((C_Compiler)F_Comp.Obj).F_Defined_value[((C_Compiler)F_Comp.Obj).F_Defined_name.IndexOf("$Description")]; 
                        else
                          missing_options.Add("$Description"); 
                      
                     F_o[F_o.Count-1] = C_String_functions.M_Replace(F_o[F_o.Count-1],"ASSEMBLY-DESCRIPTION",M_cs_text(description)); 
                    }
                   else
                     if(F_o[F_o.Count-1].Contains("ASSEMBLY-CONFIGURATION"))
                       { if(((C_Compiler)F_Comp.Obj).F_Defined_name.Contains("$Configuration"))
                             configuration = ((C_Compiler)F_Comp.Obj).F_Defined_value[((C_Compiler)F_Comp.Obj).F_Defined_name.IndexOf("$Configuration")]; 
                           else
                             missing_options.Add("$Configuration"); 
                         
                        F_o[F_o.Count-1] = C_String_functions.M_Replace(F_o[F_o.Count-1],"ASSEMBLY-CONFIGURATION",M_cs_text(configuration)); 
                       }
                      else
                        if(F_o[F_o.Count-1].Contains("ASSEMBLY-COMPANY"))
                          { if(((C_Compiler)F_Comp.Obj).F_Defined_name.Contains("$Company"))
                                company = ((C_Compiler)F_Comp.Obj).F_Defined_value[((C_Compiler)F_Comp.Obj).F_Defined_name.IndexOf("$Company")]; 
                              else
                                missing_options.Add("$Company"); 
                            
                           F_o[F_o.Count-1] = C_String_functions.M_Replace(F_o[F_o.Count-1],"ASSEMBLY-COMPANY",M_cs_text(company)); 
                          }
                         else
                           if(F_o[F_o.Count-1].Contains("ASSEMBLY-PRODUCT"))
                             { if(((C_Compiler)F_Comp.Obj).F_Defined_name.Contains("$ProductName"))
                                   product = ((C_Compiler)F_Comp.Obj).F_Defined_value[((C_Compiler)F_Comp.Obj).F_Defined_name.IndexOf("$ProductName")]; 
                                 else
                                   missing_options.Add("$ProductName"); 
                               
                              F_o[F_o.Count-1] = C_String_functions.M_Replace(F_o[F_o.Count-1],"ASSEMBLY-PRODUCT",M_cs_text(product)); 
                             }
                            else
                              if(F_o[F_o.Count-1].Contains("ASSEMBLY-COPYRIGHT"))
                                { if(((C_Compiler)F_Comp.Obj).F_Defined_name.Contains("$Copyright"))
                                      copyright = ((C_Compiler)F_Comp.Obj).F_Defined_value[((C_Compiler)F_Comp.Obj).F_Defined_name.IndexOf("$Copyright")]; 
                                    else
                                      missing_options.Add("$Copyright"); 
                                  
                                  F_o[F_o.Count-1] = C_String_functions.M_Replace(F_o[F_o.Count-1],"ASSEMBLY-COPYRIGHT",M_cs_text(copyright)); 
                                }
                               else
                                 if(F_o[F_o.Count-1].Contains("ASSEMBLY-TRADEMARK"))
                                   { if(((C_Compiler)F_Comp.Obj).F_Defined_name.Contains("$Trademark"))
                                         trademark = ((C_Compiler)F_Comp.Obj).F_Defined_value[((C_Compiler)F_Comp.Obj).F_Defined_name.IndexOf("$Trademark")]; 
                                       else
                                         missing_options.Add("$Trademark"); 
                                     
                                     F_o[F_o.Count-1] = C_String_functions.M_Replace(F_o[F_o.Count-1],"ASSEMBLY-TRADEMARK",M_cs_text(trademark)); 
                                   }
                                  else
                                    if(F_o[F_o.Count-1].Contains("ASSEMBLY-VERSION"))
                                      { if(((C_Compiler)F_Comp.Obj).F_Defined_name.Contains("$Version"))
                                            version = ((C_Compiler)F_Comp.Obj).F_Defined_value[((C_Compiler)F_Comp.Obj).F_Defined_name.IndexOf("$Version")]; 
                                          else
                                            { missing_options.Add("$Version"); 
                                              version = "1.0.0.0"; 
                                            }
                                         
                                        // An invalid version is reported through M_Error, but the
                                        // line is still written with it.
                                        if(M_valid_version(version)==false)
                                           ((C_Compiler)F_Comp.Obj).M_Error("$Version is not valid"); 
                                        
                                        // Versions are inserted without M_cs_text, since
                                        // M_valid_version checks them first.
                                        F_o[F_o.Count-1] = C_String_functions.M_Replace(F_o[F_o.Count-1],"ASSEMBLY-VERSION",version); 
                                      }
                                     else
                                       if(F_o[F_o.Count-1].Contains("ASSEMBLY-FILE-VERSION"))
                                         { if(((C_Compiler)F_Comp.Obj).F_Defined_name.Contains("$FileVersion"))
                                               file_version = ((C_Compiler)F_Comp.Obj).F_Defined_value[((C_Compiler)F_Comp.Obj).F_Defined_name.IndexOf("$FileVersion")]; 
                                             else
                                               { missing_options.Add("$FileVersion"); 
                                                 file_version = "1.0.0.0"; 
                                               }
                                            
                                           if(M_valid_version(file_version)==false)
                                              ((C_Compiler)F_Comp.Obj).M_Error("$FileVersion is not valid"); 
                                           
                                           F_o[F_o.Count-1] = C_String_functions.M_Replace(F_o[F_o.Count-1],"ASSEMBLY-FILE-VERSION",file_version); 
                                         }
             }
            // The missing names are joined with "; ". For example, missing $Title and $Version
            // give "Some assembly-related options are not set: $Title; $Version; ", with a
            // trailing separator.
            if(missing_options.Count > 0)
             { missing_list = "";
              missing_count = missing_options.Count;
              for(idx = 0;idx <= missing_count-1;idx ++)
               { text = missing_options[idx];
                missing_list = missing_list+text+"; ";
               }
              
              ((C_Compiler)F_Comp.Obj).M_Warning("Some assembly-related options are not set: "+missing_list);
             }
            
            ((C_Text_file)out_file.Obj.write).F_Path = C_String_functions.M_Trailing_slash(((C_Compiler)F_Comp.Obj).F_Destination)+"AssemblyInfo.cs";
            ((C_Text_file)out_file.Obj).M_Save(F_o);
            F_o.Clear();
            
            // The AL4.cs runtime source is filtered line by line. Markers are either replaced by
            // generated code, kept or dropped by mode, or turned into comments.
            al4_start = DATA.IndexOf("--AL4.cs--("); 
            al4_end = DATA.IndexOf("--AL4.cs--)"); 
            // skipping is reset so a block left open in an earlier pass cannot hide lines here.
            skipping = false;
            
            al4_from = al4_start+1;
            al4_to = al4_end-1;
            
            for(line_no = al4_from;line_no <= al4_to;line_no ++)
             { line = DATA[line_no]; 
              trimmed = C_String_functions.M_Trim(line);
              // A "//." line ends a skipped block. It then goes on to the common add at the end,
              // so this closing line is written. Blocks do not nest; the first "//." ends the
              // skip.
              if((line.Equals("//.")&&skipping))
                 skipping = false; 
              else
               {
                // Inside a skipped block every line is dropped, including the markers below.
                if(skipping)
                   continue; 
                
                // For "//?{" lines, the trimmed text from index 3 onward goes to M_class_present.
                // An absent class starts skipping; a present one leaves the marker line to be
                // written unchanged.
                if(C_String_functions.M_Starting(line,"//?{"))
                   { if(M_class_present(C_String_functions.M_Trim(AL4_system.Substring(line,3,line.Length-1)))==false)
                         skipping = true; 
                       
                   }
                  else
                    if(C_String_functions.M_Trim(line).Equals("//#RTTI_type_info"))
                      { if(((C_Compiler)F_Comp.Obj).F_Defined_name.Contains("$INTERPRETER"))
                            F_o.Add("public Ref_obj Origin_;"); 

                        // The marker is replaced by the tables that M_output_RTTI_info_tables
                        // appends. Under $INTERPRETER an Origin_ field comes first. The continue
                        // keeps the marker itself out of the file.
                        M_output_RTTI_info_tables(); 
                        continue; 
                      }
                     else
                       if(C_String_functions.M_Starting(line,"//#test:"))
                         { line = M_sp(8)+AL4_system.Substring(line,8,line.Length-1); 
                           if((((C_Compiler)F_Comp.Obj).F_TEST_value==false))
                                continue; 
                           
                         }
                        else
                          if(C_String_functions.M_Starting(line,"//#not_test:"))
                            { line = M_sp(12)+AL4_system.Substring(line,12,line.Length-1); 
                              if(((C_Compiler)F_Comp.Obj).F_TEST_value)
                                  continue; 
                              
                            }
                           else
                             if(C_String_functions.M_Starting(line,"#debug:"))
                               { if(((C_Compiler)F_Comp.Obj).F_Debugging)
                                     line = AL4_system.Substring(line,AL4_system.Find_str(line,":")+1,line.Length-1); 
                                   else
                                     line = "//"+line; 
                                 
                               }
                              else
                                if(trimmed.Equals("//#localize"))
                                  { M_add_localize_data(); 
                                    // Localization data added by M_add_localize_data takes the
                                    // marker's place.
                                    continue; 
                                  }
                                 else
                                   if(trimmed.Equals("//#app_icon"))
                                     { if(((C_Compiler)F_Comp.Obj).F_Defined_name.Contains("$ICON"))
                                           M_add_app_icon(); 
                                         else
                                           F_o.Add("public static byte[] App_icon = new byte[] {}; "); 
                                       
                                       continue; 
                                     }
                                    else
                                      if(trimmed.Equals("//#function_names"))
                                        { M_output_all_function_names(); 
                                          // The function-name listing from
                                          // M_output_all_function_names replaces this marker.
                                          continue; 
                                        }
                                       else
                                         if((trimmed.Equals("//#native_functions_table")&&((C_Compiler)F_Comp.Obj).F_Defined_name.Contains("$INTERPRETER")))
                                           { natives = C_Collect_native_functions.New().Obj.Assign_hard(natives);
                                            natives.Obj.Owned_by(hard_link);
                                            ((C_Collect_native_functions)natives.Obj.write).F_Generator_ = hard_link.Obj.Assign_weak(((C_Collect_native_functions)natives.Obj.write).F_Generator_);
                                            ((C_Collect_native_functions)natives.Obj).M__Construct();
                                            code_count = ((C_Collect_native_functions)natives.Obj).F_Code.Count;
                                            for(code_idx = 0;code_idx <= code_count-1;code_idx ++)
                                             { code_line = ((C_Collect_native_functions)natives.Obj).F_Code[code_idx];
                                              F_o.Add(code_line);
                                             }
                                           
                                            // With no collected code, an empty
                                            // Native_functions_declarations array is written so
                                            // the name still exists.
                                            if((((C_Collect_native_functions)natives.Obj).F_Code.Count==0))
                                               F_o.Add("public static string[] Native_functions_declarations = new string[] {};"); 
                                          
                                            continue; 
                                           }
                                          else
                                            if((trimmed.Equals("//#shadow_classes")&&((C_Compiler)F_Comp.Obj).F_Defined_name.Contains("$INTERPRETER")))
                                              { F_o.Add(""+"//"+" Back[].Count="+AL4_system.Str(((C_Collect_native_functions)natives.Obj).F_Back.Count)); 
                                                back_count = ((C_Collect_native_functions)natives.Obj).F_Back.Count;
                                                for(code_idx = 0;code_idx <= back_count-1;code_idx ++)
                                                 { code_line = ((C_Collect_native_functions)natives.Obj).F_Back[code_idx];
                                                  F_o.Add(code_line);
                                                 }
                                                
                                                continue; 
                                              }
                                             else
                                               if(C_String_functions.M_Starting(line,"//#profiler_save_reset"))
                                                 { F_o.Add(line); 
                                                  if((F_use_profiler.Equals("")))
                                                     continue; 
                                                  
                                                  // M_sp(16) gives the indentation, and the statement
                                                  // text is appended to that same line.
                                                  F_o.Add(M_sp(16)); 
                                                  F_o[F_o.Count-1] += "List<string> all_cnts = new List<string>();"; 
                                                  profiled_count = ((C_Compiler)F_Comp.Obj).F_All_classes.Count;
                                                  for(class_idx = 0;class_idx <= profiled_count-1;class_idx ++)
                                                   { cls = ((C_Compiler)F_Comp.Obj).F_All_classes[class_idx].Obj.Assign_hard(cls);
                                                    // None entries in the class list are skipped, so no
                                                    // Collect_cnt call is made for them.
                                                    if(AL4_system.Is_none(cls)==false)
                                                       F_o.Add(M_sp(16)+((C_Type)cls.Obj).F_Final_name+".Collect_cnt(all_cnts);");
                                                   }
                                                  
                                                  // The generated statements save all_cnts to
                                                  // "profiler_data.prof" in the working folder and
                                                  // print that file's full path.
                                                  F_o.Add(M_sp(16)+"File.WriteAllLines("+'"'); 
                                                  F_o[F_o.Count-1] += "profiler_data.prof"+'"'+", all_cnts.ToArray());"; 
                                                  F_o.Add(M_sp(16)+"WriteLine("+'"'+"Profiler data written to:"); 
                                                  F_o[F_o.Count-1] += ""+'"'+" + Path.GetFullPath("+'"'+"profiler_data.prof"; 
                                                  F_o[F_o.Count-1] += ""+'"'+"));"; 
                                                }
                                               else
                                                 if(C_String_functions.M_Starting(C_String_functions.M_Trim(line),"//"))
                                                    line = "// this is generated file, source is in {Generator|_of_CSharp_code} class"; 
                                                  
                                                 else
                                                   if(F_LOGGING_METHODS&&C_String_functions.M_Starting(C_String_functions.M_Trim(line),"public static string LOG_METHODS_PATH;"))
                                                     { line = C_String_functions.M_Replace(line,";"," = "+'"'+M_cs_text(((C_Compiler)F_Comp.Obj).F_Defined_value[((C_Compiler)F_Comp.Obj).F_Defined_name.IndexOf("$LOG_METHODS")])+'"'+";"); 
                                                     }
               }
              // Every line not skipped or consumed by a marker is written here. This includes the
              // LOG_METHODS_PATH declaration, which, with F_LOGGING_METHODS, gets the escaped
              // $LOG_METHODS value as its initializer. That rewrite requires $LOG_METHODS to be
              // defined.
              F_o.Add(line); 
             }
            ((C_Text_file)out_file.Obj.write).F_Path = C_String_functions.M_Trailing_slash(((C_Compiler)F_Comp.Obj).F_Destination)+"AL4.cs";
            ((C_Text_file)out_file.Obj).M_Save(F_o);
            // F_o is cleared before app.config, which needs no rewriting.
            F_o.Clear();
            
            // The app.config lines are copied unchanged between their markers.
            config_start = DATA.IndexOf("--app.config--("); 
            config_end = DATA.IndexOf("--app.config--)"); 
            
            config_from = config_start+1;
            config_to = config_end-1;
            
            for(line_no = config_from;line_no <= config_to;line_no ++)
               F_o.Add(DATA[line_no]); 

            ((C_Text_file)out_file.Obj.write).F_Path = C_String_functions.M_Trailing_slash(((C_Compiler)F_Comp.Obj).F_Destination)+"app.config";
            ((C_Text_file)out_file.Obj).M_Save(F_o);
            // F_o is left empty, so callers find no leftover lines.
            F_o.Clear();
          }
        catch(System.OutOfMemoryException ex)
        {
        // Only OutOfMemoryException is caught here. It is reported, and when Recursion_counter is
        // above 1 it is rethrown. Otherwise the method returns, keeping any files already saved
        // and skipping the rest.
        AL4_system.Any_exception(ex);
          
        if(AL4_system.Recursion_counter > 1)
          throw;
        
        return;
        }
        finally
        {
          // This runs on every exit, including the early return, releasing the lists and dropping
          // the hard links held by cls, out_file and natives.
          compiled_files.Dispose();
          cls.Ref_dec_hard();
          out_file.Ref_dec_hard();
          missing_options.Dispose();
          natives.Ref_dec_hard();
        }
        }
 }
}
