using Android.Media;
using Xamarin.Forms;

[assembly: Dependency(typeof(Bridenex.MBoss.Droid.AudioService))]

namespace Bridenex.MBoss.Droid
{
    /// <summary>
    /// Plays a song preview from its address; a new stream replaces the one before.
    /// </summary>
    public class AudioService : IAudio
    {
        MediaPlayer _player;

        public void PlayStream(string uri)
        {
            Release();
            _player = new MediaPlayer();
            _player.SetDataSource(uri);
            _player.Prepare();
            _player.Start();
        }

        public void Stop()
        {
            if (_player != null && _player.IsPlaying)
                _player.Stop();
        }

        public void Release()
        {
            if (_player != null)
            {
                _player.Release();
                _player = null;
            }
        }
    }
}
