/*
 * Stands in for a parser where no real one exists: every method override gives an empty string, 0,
 * 0d or false, or does nothing, so calling code can run through it without reading any source. New
 * builds it with unowned hard and weak links and Write pointing to itself. Init_none then marks it
 * as the none object and fills its fields with empty values, fresh empty collections and the fixed
 * words "DUMMY" and "TEMP".
 */
using AL4;
using IO = System.IO;
namespace AL4_project
{
  public class Noneclass_C_Text_parser : C_Text_parser
  { public override void Erase()
    {
    }

    /// <summary>
    /// Returns the hard link. Fields stay unset until Init_none runs on the object.
    /// </summary>
    public static new Ref_obj New()
    { var Result_ = new Noneclass_C_Text_parser();
      Result_.hard_link = new Ref_obj( Result_, Ref_obj.State.H_unowned );
      Result_.weak_link = new Ref_obj( Result_, Ref_obj.State.W_unowned );
      Result_.Write = Result_;
      return Result_.hard_link;
    }

    public void Init_none()
    { var _= this;
      _.Is_NONE_object = true;
      _.F_Full_path = "";
      // Fresh empty collections rather than null, so code that reads these fields through the none
      // parser gets zero-length lists.
      _.F_Source = new DynAStr();
      _.F_Line_numbers = new DynAInt();
      _.F_Language_keyw = "";
      _.F_Dummy_word = "DUMMY";
      _.F_Temp_word = "TEMP";
      // Points the compiler field at the shared none object, not null.
      _.F_Compiler_ = AL4_object.None_obj;
      _.F_table_is_letter = new DynABool();
    }
    /// <summary>
    /// The none parser holds no lines, so any loop bounded by M_Count runs zero times.
    /// </summary>
    public override int M_Count()
    { return 0;
    }
    public override int M_Line_number( int X_Index_line )
    { return 0;
    }
    /// <summary>
    /// Returns an empty string rather than a character, so checks that compare it with a symbol
    /// never match.
    /// </summary>
    public override string M_Next_char()
    { return "";
    }
    public override int M_Last()
    { return 0;
    }
    public override void M_Reset_cache_last_pos()
    {
    }
    public override void M_Skip_char()
    {
    }
    public override void M_Skip_sp()
    {
    }
    public override void M_Skip_sp_only()
    {
    }
    public override void M_Spaces_back()
    {
    }
    public override string M_Skip_to( string X_Sym )
    { return "";
    }
    public override string M_String_const( bool X_Single )
    { return "";
    }
    public override bool M_is_at_start_of_line()
    { return false;
    }
    public override string M_skip_to_symbol_or_lf( string X_To )
    { return "";
    }
    public override string M_string_from_Pos()
    { return "";
    }
    public override string M_Encoded_char()
    { return "";
    }
    public override string M_Ident()
    { return "";
    }
    public override string M_Ident_ex( string X_Allow_add )
    { return "";
    }
    public override string M_continue_ident( string X_Allow_add )
    { return "";
    }
    public override void M_err_all_should_from_same_letter( string X_Ident, string X_Names )
    {
    }
    public override void M_Scan_names( DynAStr X_Names, string X_Allow_add )
    {
    }
    public override void M_Check_names( DynAStr X_Names )
    {
    }
    public override void M_Check_reserved( DynAStr X_Names )
    {
    }
    public override void M_Check_local_names( DynAStr X_Names )
    {
    }
    public override bool M_Any_case()
    { return false;
    }
    public override string M_Scan_type()
    { return "";
    }
    public override string M_Class_name()
    { return "";
    }
    public override int M_Number()
    { return 0;
    }
    public override int M_Radix_number( int X_Base )
    { return 0;
    }
    public override double M_Real_number()
    { return 0d;
    }
    public override int M_Integer()
    { return 0;
    }
    public override bool M_End_of_line()
    { return false;
    }
    /// <summary>
    /// Returns false although there is no source; M_Count returning 0 is what shows the parser is
    /// empty.
    /// </summary>
    public override bool M_End_of_source()
    { return false;
    }
    public override void M_Fin()
    {
    }
    public override void M_Test_line( string X_Append )
    {
    }
    public override bool M_Next_is_letter()
    { return false;
    }
    public override string M_Next20()
    { return "";
    }
    public override string M_Next20_next()
    { return "";
    }
    /// <summary>
    /// Never matches, so optional-symbol branches in callers are skipped.
    /// </summary>
    public override bool M_Symbol( string X_S )
    { return false;
    }
    public override bool M_Next_symbol( string X_S )
    { return false;
    }
    /// <summary>
    /// Expected-symbol checks do not report anything here.
    /// </summary>
    public override void M_Wait( string X_S )
    {
    }
    public override void M_Wait_det( string X_S, string X_Det )
    {
    }
    public override void M_Want_semicolon( string X_Reason )
    {
    }
    public override bool M_Ending( string X_S )
    { return false;
    }
    public override int M_Remove_comments()
    { return 0;
    }
    public override void M_remove_final_comment_close( string X_Sym, int X_From, bool X_Old )
    {
    }
    public override void M_Remove_single_line_comment()
    {
    }
    public override void M_Check_lines_len( int X_To )
    {
    }
    public override void M_check_1_line_quot( string X_S, int X_To )
    {
    }
    public override void M_Merge_continued( int X_Last )
    {
    }
    public override void M_check_quotes_balance( int X_L )
    {
    }
    public override string M_Scan_expr()
    { return "";
    }
    public override string M_Scan_array()
    { return "";
    }
    public override string M_Skip_block_comment( DynAStr X_All_id )
    { return "";
    }
    public override bool M_End_of_expr()
    { return false;
    }
    /// <summary>
    /// Errors and warnings sent through the none parser are dropped.
    /// </summary>
    public override void M_Err( string X_M )
    {
    }
    public override void M_Warn( string X_M )
    {
    }
    public override string M_Rest_of_line()
    { return "";
    }
    public override string M_Current_line()
    { return "";
    }
    public override string M_Only_letters_dig( string X_Name, bool X_National )
    { return "";
    }
    /// <summary>
    /// Always false, whatever F_table_is_letter holds.
    /// </summary>
    public override bool M_Is_letter_based_on_precalculated_table( string X_Ch )
    { return false;
    }
  }
}
