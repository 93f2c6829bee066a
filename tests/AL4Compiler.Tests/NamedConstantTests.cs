/*
 * Runs programs that define CONST INT, REAL and STR values and arrays, and checks what they print.
 * The first test computes constants from operators, negative numbers and other constants, and uses
 * one of them as a CASE label. The second reads another class's constant arrays from FUN and
 * METHOD bodies through an import. It also passes a whole array to a function and calls Find on
 * it. The third sets a REAL constant to INF.
 */
namespace AL4Compiler.Tests;

/// <summary>
/// Named constants: values written as expressions, constant arrays read outside a FUN of their
/// class, a whole constant array used as a value, and INF.
/// </summary>
public class NamedConstantTests
{
    [Fact]
    public void Constants_written_as_expressions_get_their_value()
    {
        var output = Compiler.Run_files([("Probe_consts.AL4", """
            /*
            CLASS {Probe_consts}, BAD:
            CONST INT:
                MINUS_ONE = -1
                PLUS_SEVEN = 7
                TWICE_SEVEN = 2 * 7
                NEXT_SEVEN = PLUS_SEVEN + 1
                NEG_LIST[*] = [-1, 2, 3 * 2] .
            CONST REAL:
                MINUS_HALF = -0.5
                ONE_HALF = 1 + 0.5 .
            FUN Main|_program:
                << MINUS_ONE " " PLUS_SEVEN " " TWICE_SEVEN " " NEXT_SEVEN #NL
                << MINUS_HALF.S " " ONE_HALF.S #NL
                FOR idx_val IN [0 TO 2]:
                    << NEG_LIST[idx_val] " " ;
                FOR case_val IN [-2 TO 0]:
                    CASE case_val ?
                    [MINUS_ONE]: << "minus" case_val " "
                    ELSE << "other" case_val " " ;
                ;
                .
            END
            */
            """)]);
        // First line: -1, 7, 2 * 7 = 14 and 7 + 1 = 8. Second line: -0.5 and 1 + 0.5 = 1.5. Then
        // come the NEG_LIST items -1, 2 and 3 * 2 = 6. Last is the loop over -2, -1 and 0, where
        // only -1 matches [MINUS_ONE].
        Assert.Contains("-1 7 14 8\r\n-0.5 1.5\r\n-1 2 6 other-2 minus-1 other0 ", output);
    }

    [Fact]
    public void Constant_arrays_are_read_from_methods_imports_and_used_whole()
    {
        var output = Compiler.Run_files([("Const_user.AL4", """
            /*
            CLASS {Const_user}, BAD:
            IMPORT: {Const_host}.
            FUN Main|_program:
                INT index_value = 1
                << {Const_host}.HOST_PRIMES[2] " " {Const_host}.HOST_WORDS[index_value]
                {Const_host} temp_host = {Const_host}
                temp_host.Show_from_method(index_value)
                temp_host.Show_inlined
                << " " Sum_ints({Const_host}.HOST_PRIMES[]) " "
                << {Const_host}.HOST_WORDS[].Find("two") #NL
                .
            FUN Sum_ints(INT Items_list[*]) ==> INT:
                FOR item_val IN Items_list[]:
                    RESULT += item_val ;
                .
            END
            */
            """), ("Const_host.AL4", """
            /*
            CLASS {Const_host}, BAD:
            CONST INT:
                HOST_PRIMES[*] = [2, 3, 5, 7] .
            CONST STR:
                HOST_WORDS[*] = ["zero", "one", "two"] .
            INT host_count
            METHOD Show_from_method(INT Index_value):
                host_count = 1
                << " " HOST_PRIMES[3] HOST_WORDS[Index_value] HOST_PRIMES[].Find(5) .
            METHOD Show_inlined:
                host_count = 2
                Show_prime(host_count) .
            FUN Show_prime(INT Index_value):
                << " " HOST_PRIMES[Index_value] HOST_WORDS[0] " "
                FOR word_item IN HOST_WORDS[]:
                    << word_item "," ;
                .
            END
            */
            """)]);
        // Main prints HOST_PRIMES[2] = 5 and HOST_WORDS[1] = "one". Show_from_method(1) adds "
        // 7one" and Find(5) = 2. Show_inlined calls Show_prime(2), which adds " 5zero " and each
        // word followed by a comma. The sum is 2 + 3 + 5 + 7 = 17, and "two" is found at index 2.
        Assert.Contains("5 one 7one2 5zero zero,one,two, 17 2\r\n", output);
    }

    [Fact]
    public void A_real_constant_set_to_INF_is_infinite()
    {
        var output = Compiler.Run_program("Inf_consts", """
            /*
            CLASS {Inf_consts}, SAFE:
            CONST REAL:
                BIG_VALUE = INF .
            FUN Main|_program:
                << BIG_VALUE.S " " (BIG_VALUE > 5.0).S #NL .
            END
            */
            """);
        // INF prints as Infinity and compares greater than 5.0.
        Assert.Contains("Infinity TRUE\r\n", output);
    }
}
