using Bridenex.MBoss.V2;
using System.IO;
using System.Reflection;

namespace Bridenex.MBoss
{
    /// <summary>
    /// Reading of the text of the game.
    /// </summary>
    public class MBTextReader : IMBTextReader
    {
        public string ReadText(string fileName)
        {
            // The file must be embedded in the assembly holding MBMenu, under the name prefix
            // "Bridenex.MBoss.File.".
            var assembly = typeof(MBMenu).GetTypeInfo().Assembly;
            var fullpath = $"Bridenex.MBoss.File.{ fileName }";
            // Returns null for an unknown name, and StreamReader then throws.
            var stream = assembly.GetManifestResourceStream(fullpath);
            using (StreamReader reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
