using System.IO;

namespace ProtoBuf
{
    public interface IExtension
    {
        /// <summary>
        /// Each Begin call should be matched by its End call, passing back the stream it returned.
        /// </summary>
        Stream BeginAppend();

        void EndAppend(Stream stream, bool commit);

        Stream BeginQuery();

        void EndQuery(Stream stream);

        int GetLength();
    }
}
