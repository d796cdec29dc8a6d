// Stand-in for the Split_Unicode library: splits Hangul syllables into compatibility jamo and combines them (Unicode arithmetic).
using System.Collections.Generic;

namespace Split_Unicode
{
    // One written character; letter holds the forms it passes through while typed, e.g. ㅎ, 하, 한.
    public class CHARACTER
    {
        public List<char> letter = new List<char>();

        public CHARACTER(char c)
        {
            letter.Add(c);
        }

        public CHARACTER(char cho, char jung) : this(cho, jung, '\0')
        {
        }

        public CHARACTER(char cho, char jung, char jong)
        {
            letter.Add(cho);
            letter.Add(UTF8.Combine_Symbols(cho, jung));
            if (jong != '\0')
            {
                letter.Add(UTF8.Combine_Symbols(cho, jung, jong));
            }
        }
    }

    public static class UTF8
    {
        const string CHO = "ㄱㄲㄴㄷㄸㄹㅁㅂㅃㅅㅆㅇㅈㅉㅊㅋㅌㅍㅎ";
        const string JONG = "\0ㄱㄲㄳㄴㄵㄶㄷㄹㄺㄻㄼㄽㄾㄿㅀㅁㅂㅄㅅㅆㅇㅈㅊㅋㅌㅍㅎ";
        const char FIRST_JUNG = 'ㅏ', LAST_JUNG = 'ㅣ', FIRST_SYLLABLE = '가', LAST_SYLLABLE = '힣';

        public static List<CHARACTER> Split_String(string str)
        {
            List<CHARACTER> list = new List<CHARACTER>();
            foreach (char c in str)
            {
                if (c < FIRST_SYLLABLE || c > LAST_SYLLABLE)
                {
                    list.Add(new CHARACTER(c));
                    continue;
                }
                int s = c - FIRST_SYLLABLE;
                list.Add(new CHARACTER(CHO[s / 588], (char)(FIRST_JUNG + s % 588 / 28), JONG[s % 28]));
            }
            return list;
        }

        // Parts that do not fit are left off: an unknown vowel gives the initial alone, an unknown final the open syllable.
        public static char Combine_Symbols(char cho, char jung, char jong)
        {
            int c = CHO.IndexOf(cho);
            if (c < 0)
            {
                return cho == '\0' ? jung : cho;
            }
            if (jung < FIRST_JUNG || jung > LAST_JUNG)
            {
                return cho;
            }
            int j = jong == '\0' ? 0 : JONG.IndexOf(jong, 1);
            return (char)(FIRST_SYLLABLE + (c * 21 + (jung - FIRST_JUNG)) * 28 + (j < 0 ? 0 : j));
        }

        public static char Combine_Symbols(char cho, char jung)
        {
            return Combine_Symbols(cho, jung, '\0');
        }

        public static char Combine_Symbols(char[] symbols)
        {
            if (symbols.Length == 1)
            {
                return symbols[0];
            }
            return Combine_Symbols(symbols[0], symbols[1], symbols.Length > 2 ? symbols[2] : '\0');
        }

        public static List<char> Combine_String(List<CHARACTER> list)
        {
            List<char> chars = new List<char>();
            foreach (CHARACTER ch in list)
            {
                chars.Add(ch.letter[ch.letter.Count - 1]);
            }
            return chars;
        }
    }
}
