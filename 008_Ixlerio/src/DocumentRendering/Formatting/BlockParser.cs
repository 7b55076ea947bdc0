/*
 * Finds spans made of an opening, a middle and a closing marker in text, and returns each span as
 * a block of three positioned parts. ReplaceBlocks then passes those blocks to the inherited
 * ParserBase.ReplaceBlocks. Unscramble builds the marker strings at run time.
 */
namespace DocumentRendering.Formatting
{
    public class BlockParser : ParserBase
    {
        public static System.Collections.Generic.List<ParserBase.Block> ParseBlocks(string text)
        {
            System.Collections.Generic.List<ParserBase.Block> match = new System.Collections.Generic.List<ParserBase.Block>();
            if (text == null)
            {
                return match;
            }
            int position = 0;
            while (true)
            {
                // A missing opening marker, or a missing middle or closing marker after it, ends
                // the whole scan, so no later text is examined.
                int matchPosiion = text.IndexOf(Unscramble("Y$", "Èîd\\À"), position);
                if (matchPosiion == -1)
                {
                    break;
                }
                int imgClose = text.IndexOf(Unscramble("\u000Fq", "/¦%WUP"), matchPosiion);
                if (imgClose == -1)
                {
                    break;
                }
                int titleClose = text.IndexOf(Unscramble("\u0098", "1\u008A ÕÕ\u0004dU"), imgClose);
                if (titleClose == -1)
                {
                    break;
                }
                int newline = text.IndexOf('\n', matchPosiion);
                // A candidate that spans a newline is rejected. Advancing only one character lets
                // a later opening marker inside the rejected span still start a block.
                if (newline > matchPosiion && newline < titleClose)
                {
                    position = matchPosiion + 1;
                }
                else
                {
                    // Only the first '(' after the middle marker is checked. A '(' right after the
                    // marker is accepted, but a first one further on that lies before the closing
                    // marker rejects the candidate.
                    int spaceOpen = text.IndexOf('(', imgClose + 2);
                    if (spaceOpen > imgClose + 2 && spaceOpen < titleClose)
                    {
                        position = matchPosiion + 1;
                    }
                    else
                    {
                        // With the opening marker at 3, the middle marker at 8 and the closing
                        // marker at 15, the parts are (3, 13 chars), which is the whole span, then
                        // (5, 3 chars) and (10, 5 chars).
                        ParserBase.Block xm = new ParserBase.Block(new ParserBase.BlockPart[]
                            {
                                new ParserBase.BlockPart(matchPosiion, text.Substring(matchPosiion, titleClose - matchPosiion + 1)),
                                new ParserBase.BlockPart(matchPosiion + 2, text.Substring(matchPosiion + 2, imgClose - (matchPosiion + 2))),
                                new ParserBase.BlockPart(imgClose + 2, text.Substring(imgClose + 2, titleClose - (imgClose + 2))),
                            });
                        match.Add(xm);
                        // Resuming past the closing marker keeps accepted blocks from overlapping.
                        position = titleClose + 1;
                    }
                }
            }
            return match;
        }

        public static string ReplaceBlocks(string text, System.Func<ParserBase.Block, string> replacer, int limit = -1, int offset = 0)
        {
            // Blocks are parsed from the same text, so their offsets match the string being
            // rewritten.
            return ParserBase.ReplaceBlocks(text, ParseBlocks(text), replacer, limit, offset);
        }
        private static string Unscramble(string value, string seed)
        {
            // The key is the sum of the seed's first four characters. Each character is XORed with
            // (key + 7 × index) mod 255, because % binds tighter than ^.
            char key = (char)(seed[0] + seed[1] + seed[2] + seed[3]);
            char[] charArray = value.ToCharArray();
            for (int i = 0; i < charArray.Length; i++)
            {
                charArray[i] = (char)(charArray[i] ^ (key + (i * 7)) % 255);
            }

            return new string(charArray);
        }
    }

}
