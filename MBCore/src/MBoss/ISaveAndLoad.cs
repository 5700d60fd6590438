/*
 * Contract for saving text under a file name and loading it back.
 */
namespace Bridenex.MBoss
{
    public interface ISaveAndLoad
    {
        void SaveText(string filename, string text);

        string LoadText(string filename);
    }
}
