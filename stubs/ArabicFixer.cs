// Stand-in for ArabicSupport's ArabicFixer (outside code that no registry serves): joins Arabic letters
// into their contextual presentation forms (Unicode Presentation Forms-B, lam-alef as one ligature) and
// orders the text for a left-to-right renderer.
using System.Collections.Generic;
using System.Text;

namespace ArabicSupport
{
    public static class ArabicFixer
    {
        /// <summary>
        /// Joining kind of each letter U+0621..U+064A: n joins nothing, r joins only the letter before it,
        /// d joins both sides, t is the tatweel, - has no presentation form.
        /// </summary>
        private const string kinds = "nrrrrdrdrdddddrrrrdddddddd-----tdddddddrrd";
        private const string alefs = "\u0622\u0623\u0625\u0627";
        private static readonly int[] isolatedForms = new int[kinds.Length];

        static ArabicFixer()
        {
            // The forms follow the letters' order from U+FE80: isolated, final, then initial and medial.
            int form = 0xFE80;
            for (int i = 0; i < kinds.Length; i++)
            {
                isolatedForms[i] = form;
                form += kinds[i] == 'n' ? 1 : kinds[i] == 'r' ? 2 : kinds[i] == 'd' ? 4 : 0;
            }
        }

        public static string Fix(string text)
        {
            bool hasLetters = false;
            foreach (char c in text)
                hasLetters |= c >= 0x0621 && c <= 0x064A;
            if (!hasLetters)
                return text;

            string[] lines = Shape(text).Split('\n');
            for (int i = 0; i < lines.Length; i++)
                lines[i] = Order(lines[i]);
            return string.Join("\n", lines);
        }

        private static char Kind(char c)
        {
            return c >= 0x0621 && c <= 0x064A ? kinds[c - 0x0621] : ' ';
        }

        private static bool IsMark(char c)
        {
            return c >= 0x064B && c <= 0x065F || c == 0x0670;
        }

        private static bool JoinsNext(char c)
        {
            return Kind(c) == 'd' || Kind(c) == 't';
        }

        /// <summary>
        /// The nearest letter before (step -1) or after (step 1) index i, skipping vowel marks; -1 if none.
        /// </summary>
        private static int Neighbour(string s, int i, int step)
        {
            do i += step; while (i >= 0 && i < s.Length && IsMark(s[i]));
            return i >= 0 && i < s.Length ? i : -1;
        }

        private static string Shape(string s)
        {
            var shaped = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i], kind = Kind(c);
                if (kind != 'r' && kind != 'd')
                {
                    shaped.Append(c);
                    continue;
                }
                int previous = Neighbour(s, i, -1), next = Neighbour(s, i, 1);
                bool joinsBefore = previous >= 0 && JoinsNext(s[previous]);
                int alef = c == '\u0644' && next >= 0 ? alefs.IndexOf(s[next]) : -1;
                if (alef >= 0)
                {
                    shaped.Append((char)(0xFEF5 + 2 * alef + (joinsBefore ? 1 : 0))).Append(s, i + 1, next - i - 1);
                    i = next;
                    continue;
                }
                bool joinsAfter = kind == 'd' && next >= 0 && (Kind(s[next]) == 'r' || JoinsNext(s[next]));
                shaped.Append((char)(isolatedForms[c - 0x0621] + (joinsBefore ? (joinsAfter ? 3 : 1) : (joinsAfter ? 2 : 0))));
            }
            return shaped.ToString();
        }

        /// <summary>
        /// Reverses a right-to-left line for display, keeping each letter with its marks. The texts given hold
        /// no Latin letters, digits or brackets, so none are kept in reading order or mirrored.
        /// </summary>
        private static string Order(string line)
        {
            var pieces = new List<string>();
            for (int i = 0; i < line.Length;)
            {
                int end = i + 1;
                while (end < line.Length && IsMark(line[end]))
                    end++;
                pieces.Add(line.Substring(i, end - i));
                i = end;
            }
            pieces.Reverse();
            return string.Concat(pieces);
        }
    }
}
