/*
 * Builds and runs three programs, each printing values whose expected text is traced from its
 * source: structures copied and moved through Clone and Dismiss, substrings with enumeration
 * numbers and constant arrays, and functions taking dynamic, fixed and sliced arrays.
 */
namespace AL4Compiler.Tests;

/// <summary>
/// Members of the runtime (src/AL4/AL4.cs) that generated programs call: each program is built and
/// run with /run and prints what its input implies.
/// </summary>
public class RuntimeTests
{
    [Fact]
    public void Structures_are_copied_by_Clone_and_moved_by_Dismiss()
    {
        // Show_member reads Member_scores[0] and Member_tags[1]; on an empty structure these print
        // 0 and an empty text, giving [] 0 followed by a space. Change_member overwrites score 5
        // with 7 and tag x with y in the clone only, so First_team still prints Anna 5 x.
        var output = Compiler.Run_program("Team_demo", """
            /*
            CLASS {Team_demo}, SAFE:
            STRUCTURE {member_rec}:
                STR Member_name
                INT Member_scores[]
                STR Member_tags[2] .
            STRUCTURE {team_rec}:
                {member_rec} Team_members[] .
            FUN Main|_program:
                {member_rec} new_member
                new_member.Member_name = "Anna"
                new_member.Member_scores[] << 5
                new_member.Member_tags[1] = "x"
                {team_rec} first_team
                first_team.Team_members[] << new_member.Dismiss
                Show_member(new_member)
                Copy_and_move(first_team) .
            FUN Copy_and_move({team_rec} First_team):
                {team_rec} second_team = First_team.Clone
                Change_member(second_team.Team_members[0])
                Show_member(First_team.Team_members[0])
                {member_rec} moved_member = second_team.Team_members[0].Dismiss
                Show_member(moved_member)
                Show_member(second_team.Team_members[0]) .
            FUN Change_member({member_rec} Some_member):
                Some_member.Member_name = "Bob"
                Some_member.Member_scores[0] = 7
                Some_member.Member_tags[1] = "y" .
            FUN Show_member({member_rec} Some_member):
                << "[" Some_member.Member_name "] " Some_member.Member_scores[0]
                << " " Some_member.Member_tags[1] #NL .
            END
            */
            """, "/$REPORT_LEAKS");
        // The dismissed member is empty; the changed clone leaves the original as it was; an array
        // item moved out by Dismiss leaves an empty structure in its place.
        Assert.Contains("[] 0 \r\n[Anna] 5 x\r\n[Bob] 7 y\r\n[] 0 \r\n", output);
        // The leak line comes from the /$REPORT_LEAKS option passed above.
        Assert.Contains("There were not leaks detected", output);
    }

    [Fact]
    public void Substrings_enumeration_numbers_and_constant_array_items()
    {
        // Trace: greeting[0 TO 4] is hello, both ends inclusive, and other_text[4 TO 8] is hello
        // too, while greeting[6 TO 10] is world, giving TRUE TRUE FALSE. BLUE_COLOUR is the third
        // item and prints 2, so PRIMES_LIST[some_colour.Int] is PRIMES_LIST[2], which is 5.
        var output = Compiler.Run_program("Text_demo", """
            /*
            CLASS {Text_demo}, SAFE:
            ENUM {colour}: 'RED_COLOUR', 'GREEN_COLOUR', 'BLUE_COLOUR' .
            CONST INT:
                PRIMES_LIST[*] = [2, 3, 5, 7] .
            FUN Main|_program:
                STR greeting = "hello world"
                STR other_text = "say hello"
                << (greeting[0 TO 4] == "hello").S " "
                << (greeting[0 TO 4] == other_text[4 TO 8]).S " "
                << (greeting[6 TO 10] == "hello").S #NL
                Show_numbers .
            FUN Show_numbers:
                {colour} some_colour = 'BLUE_COLOUR'
                << some_colour.Int #NL
                FOR idx_val IN [0 TO 4]:
                    << PRIMES_LIST[idx_val] " " ;
                << PRIMES_LIST[some_colour.Int] #NL .
            END
            */
            """);
        // An index past the constant array reads 0.
        Assert.Contains("TRUE TRUE FALSE\r\n2\r\n2 3 5 7 0 5\r\n", output);
    }

    [Fact]
    public void Array_parameters_take_dynamic_fixed_and_sliced_arrays()
    {
        // Trace: dyn_numbers holds 3; fixed_numbers is 0 0 10 20, summing to 30; dyn_bytes starts
        // with 4; fixed_numbers[1 TO 3] is 0 10 20. Sum_items is handed a dynamic array, a fixed
        // array and a slice through the same [*] parameter.
        var output = Compiler.Run_program("Array_demo", """
            /*
            CLASS {Array_demo}, BYTES:
            INT fixed_numbers[4]
            INT dyn_numbers[]
            BYTE dyn_bytes[]
            METHOD Fill_and_sum:
                dyn_numbers[] << 3
                fixed_numbers[2] = 10
                fixed_numbers[3] = 20
                dyn_bytes[] << 4
                << Sum_items(dyn_numbers[]) " " Sum_items(fixed_numbers[]) " "
                << Sum_items(fixed_numbers[2 TO 3]) " " First_byte(dyn_bytes[]) " "
                << fixed_numbers[1 TO 3].Find(20) #NL .
            FUN Sum_items(INT Numbers_list[*]) ==> INT:
                FOR idx_val IN [0 TO Numbers_list[].Count - 1]:
                    RESULT += Numbers_list[idx_val] ;
                .
            FUN First_byte(BYTE Bytes_list[]) ==> BYTE:
                RESULT = Bytes_list[0] .
            FUN Make_demo ==> {Array_demo}, NEW:
                RESULT = {Array_demo} .
            FUN Main|_program:
                {Array_demo} temp_demo = Make_demo
                temp_demo.Fill_and_sum
                .
            END
            */
            """);
        // A slice is indexed from 0: [2 TO 3] sums 10 and 20, and 20 is item 2 of [1 TO 3].
        Assert.Contains("3 30 30 4 2\r\n", output);
    }
}
