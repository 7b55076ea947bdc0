/*
 * Declares a renderer contract whose one member, LoadTsaFile, reads its input from a
 * caller-supplied Stream.
 */
using System.IO;

namespace WelreLio.OffscreenStageRenderer
{
    public interface IOffscreenStageRenderer
    {
        void LoadTsaFile(Stream tsaFileStream);
    }
}
