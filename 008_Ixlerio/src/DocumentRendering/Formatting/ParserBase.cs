// Types that files of this folder name and no file declares under that name.
namespace DocumentRendering.Formatting
{
    // Base of BlockParser: Ixlerio.TextModel.MatchReplacer under the names BlockParser gives it: its match (Block),
    // its part (BlockPart) and its replacement of a list of blocks, handed on to MatchReplacer.
    public class ParserBase : Ixlerio.TextModel.MatchReplacer
    {
        public class BlockPart : MatchGroup
        {
            public BlockPart(int index, string value) : base(index, value)
            {
            }
        }

        public class Block : MatchResult
        {
            public Block(params BlockPart[] parts) : base(parts)
            {
            }
        }

        internal static string ReplaceBlocks(string text, System.Collections.Generic.List<Block> blocks, System.Func<Block, string> replacer, int limit = -1, int offset = 0)
        {
            return Replace(text, blocks.ConvertAll(block => (MatchResult)block), block => replacer((Block)block), limit, offset);
        }
    }
}
