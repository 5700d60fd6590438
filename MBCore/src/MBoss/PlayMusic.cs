/*
 * Plays a Deezer track preview for a quiz answer. Two PlaySound overloads, one for V2.Answer lists
 * and one for QuestionMBMusic lists, share the same flow: check connectivity, start the busy
 * indicator, stop the current audio, fetch the track by numeric id, and stream the preview only if
 * the remote file exists. When there is no preview, or any step throws, the user gets an alert
 * naming the artist and song, and the case is reported to App Center. StopSound only stops the
 * shared IAudio player.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Deezer.Api;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Plugin.Connectivity;
using Bridenex.MBoss.V3;
using Xamarin.Forms;

namespace Bridenex.MBoss
{
    #region PlaySound
    public static class PlayMusic
    {
        /// <summary>
        /// The method is async void, so callers cannot await it: it returns at the first await and
        /// finishes on its own. val is the answer ID and must parse as an Int32.
        /// </summary>
        public static async void PlaySound(Page currentPage,ActivityIndicator ind, DeezerRuntime deezer, string val
            ,List<V2.Answer> questionData,string AppResourcesRulesWarning,string AppResourcesInternetMessage, string AppResourcesQuestionPageNotAvailable)
        {
            // When offline, the method warns and returns before touching the indicator or the
            // current audio.
            if (!CrossConnectivity.Current.IsConnected)
            {
                currentPage.DisplayAlert(AppResourcesRulesWarning, AppResourcesInternetMessage, "Ok");
                return;
            }

            ind.IsRunning = true;
            // Playback stops before the fetch, so a failed fetch leaves silence rather than the
            // previous track.
            DependencyService.Get<IAudio>().Stop();

            Track track;

            try
            {
                // Convert.ToInt32 throws FormatException for a non-numeric val, which lands in the
                // catch below just like a network failure.
                track = await deezer.GetTrack(Convert.ToInt32(val));

                // The preview is streamed only when the track has one and its URL passes the
                // FileExist check.
                if (track.Preview != null && RemoteFileExists.FileExist(track.Preview.ToString()))
                {
                    DependencyService.Get<IAudio>().PlayStream(track.Preview.ToString());
                }
                else
                {
                    // The answer is looked up only to name the song in the alert and in the event.
                    var answer = questionData.First(x => x.ID == val);
                    currentPage.DisplayAlert(AppResourcesRulesWarning, AppResourcesQuestionPageNotAvailable + " " + answer.DisplayArtist + " " + answer.SongName, "Ok");

                    // Artist and song are sent as separate event properties; the other overload
                    // puts them into the event name instead.
                    var prop = new Dictionary<string, string>
                    {
                        { "Artist", answer.ArtistName },
                        { "Song", answer.SongName }
                    };
                    Analytics.TrackEvent("No sound", prop);
                }
            }
            catch (Exception ex)
            {
                var answer = questionData.First(x => x.ID == val);
                currentPage.DisplayAlert(AppResourcesRulesWarning, AppResourcesQuestionPageNotAvailable + " " + answer.DisplayArtist + " " + answer.SongName, "Ok");

                var prop = new Dictionary<string, string>
                {
                    { "No Sound artist", answer.ArtistName },
                    { "No Sound song", answer.SongName }
                };
                // The crash report attaches the artist and song as properties alongside the
                // exception.
                Crashes.TrackError(ex, prop);
            }

                // Reached after both success and a handled failure. On the offline path the
                // indicator was never started.
                ind.IsRunning = false;
        }

        /// <summary>
        /// Same flow as the overload above, but for QuestionMBMusic data; only the failure
        /// reporting differs.
        /// </summary>
        public static async void PlaySound(Page currentPage,ActivityIndicator ind, DeezerRuntime deezer, string val
            , List<QuestionMBMusic> questionData, string AppResourcesRulesWarning, string AppResourcesInternetMessage, string AppResourcesQuestionPageNotAvailable)
        {
            if (!CrossConnectivity.Current.IsConnected)
            {
                currentPage.DisplayAlert(AppResourcesRulesWarning, AppResourcesInternetMessage, "Ok");
                return;
            }

            ind.IsRunning = true;
            DependencyService.Get<IAudio>().Stop();

            Track track;

            try
            {
                track = await deezer.GetTrack(Convert.ToInt32(val));

                if (track.Preview != null && RemoteFileExists.FileExist(track.Preview.ToString()))
                {
                    DependencyService.Get<IAudio>().PlayStream(track.Preview.ToString());
                }
                else
                {
                    var answer = questionData.First(x => x.ID == val);
                    currentPage.DisplayAlert(AppResourcesRulesWarning, AppResourcesQuestionPageNotAvailable + " " + answer.DisplayArtist + " " + answer.SongName, "Ok");

                    // Artist and song are part of the event name itself, so each song produces its
                    // own event name.
                    Analytics.TrackEvent("No sound - Artist " + answer.ArtistName + " - Song " + answer.SongName);
                }
            }
            catch (Exception ex)
            {
                var answer = questionData.First(x => x.ID == val);
                currentPage.DisplayAlert(AppResourcesRulesWarning, AppResourcesQuestionPageNotAvailable + " " + answer.DisplayArtist + " " + answer.SongName, "Ok");

                // Reports the exception without any artist or song properties.
                Crashes.TrackError(ex);
            }

            ind.IsRunning = false;
        }

        public static void StopSound()
        {
            DependencyService.Get<IAudio>().Stop();
        }
    }
    #endregion
}
