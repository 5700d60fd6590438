/*
 * Playback contract for streaming audio from a URI, stopping it, and releasing resources.
 */
namespace Bridenex
{
    public interface IAudio
    {
        void PlayStream(string uri);
        void Stop();
        void Release();
    }
}
