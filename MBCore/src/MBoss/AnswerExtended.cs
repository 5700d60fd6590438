/*
 * Extends Answer with three white icons (play, stop and buy), loaded from embedded resources in
 * the constructor of each instance.
 */
using Bridenex.MBoss.V2;
using System.Resources;
using Xamarin.Forms;

namespace Bridenex.MBoss
{
    public class AnswerExtended : Answer
    {
        public ImageSource PlayIcon { get; private set; }
        public ImageSource StopIcon { get; private set; }
        public ImageSource BuyIcon { get; private set; }

        public AnswerExtended()
        {
            // The setters are private, so these three icons are fixed once construction finishes.
            PlayIcon = ImageSource.FromResource("Bridenex.MBoss.Images.White-play.png");
            StopIcon = ImageSource.FromResource("Bridenex.MBoss.Images.White-stop.png");
            BuyIcon = ImageSource.FromResource("Bridenex.MBoss.Images.White-dollar.png");
        }
    }
}
