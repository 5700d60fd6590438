/*
 * Reads and writes quiz scores in an Azure Mobile Apps table through one MobileServiceClient
 * created in the constructor. LoadOnlineData fetches up to 75 scores for one app, reports failures
 * to App Center and then returns null. UpdateOnlineData looks up the stored user's row by UserGuid
 * and overwrites it, or calls InsertDataOnline when there is no row. Both write paths read
 * UserName and UserGuid from Application.Current.Properties, which UserManagement fills.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.WindowsAzure.MobileServices;
using System.Threading.Tasks;
using Xamarin.Forms;
using Plugin.Connectivity;
using Plugin.Connectivity.Abstractions;
using Bridenex;
using Bridenex.MBoss;
using Microsoft.AppCenter.Crashes;

namespace Bridenex.MBoss
{
    #region Gestion des scores en ligne ( Questionnaire sur Artiste )
    public class ScoreOnlineManager
    {
        MobileServiceClient client;

        /// <summary>
        /// Read-only access to the client created in the constructor.
        /// </summary>
        public MobileServiceClient CurrentClient
        {
            get
            {
                return client;
            }
        }

        /// <summary>
        /// Typed handle to the Score table; every query and write in this class goes through it.
        /// </summary>
        IMobileServiceTable<Score> _scoreTable;

        public ScoreOnlineManager()
        {
            client = new MobileServiceClient("https://scores.example");
            _scoreTable = client.GetTable<Score>();
        }

        public async Task<List<Score>> LoadOnlineData(string appId)
        {
            try
            {
                // The filter and Take(75) go into the query sent to the service. No ordering is
                // applied, so which 75 rows come back is up to the service.
                return new List<Score>(await _scoreTable.Where(x => x.AppId == appId).Take(75).ToEnumerableAsync());
            }
            catch (MobileServiceInvalidOperationException ex)
            {
                // The connection to the remote service failed.
                var propCrashes = new Dictionary<string, string>
                {
                    { "Score", appId + ": probleme lors du chargement des données" }
                };
                Crashes.TrackError(ex, propCrashes);
            }
            catch (Exception ex)
            {
                var propCrashes = new Dictionary<string, string>
                {
                    { "Score", appId + ": probleme lors du chargement des données" }
                };
                Crashes.TrackError(ex, propCrashes);
            }
            // Reached only after a caught failure, so callers must handle null as distinct from an
            // empty list.
            return null;
        }

        public async Task InsertDataOnline(int points, int totalQuestion, string os, string appId)
        {
            // Both keys must already exist in Properties, because the indexer throws
            // KeyNotFoundException otherwise.
            var userName = Application.Current.Properties["UserName"].ToString();
            var userGuid = Application.Current.Properties["UserGuid"].ToString();

            Score score = new Score
            {
                UserName = userName,
                UserGuid = userGuid,
                ScoreValue = points,
                AppId = appId,
                TotalQuestion = totalQuestion,
                Os = os
            };
            // Insert errors are not caught here; they propagate to the awaiting caller.
            await _scoreTable.InsertAsync(score);
        }

        public async Task UpdateOnlineData(int point, int totalQuestion, string os, string appId)
        {
            var userGuid = Application.Current.Properties["UserGuid"].ToString();

            // The lookup filters on UserGuid only, not appId, so an existing row is found whatever
            // app it was stored for.
            if ((await _scoreTable.Where(x => x.UserGuid == userGuid).ToCollectionAsync()).Count == 0)
            {
                await InsertDataOnline(point, totalQuestion, os,appId);
            }
            else
            {
                // A second query fetches the full records. Only the first match is changed, and
                // its AppId and Os stay as stored.
                List<Score> itemUpdated = await _scoreTable.Where(scoreBoard => scoreBoard.UserGuid == userGuid).ToListAsync();

                // The value is overwritten rather than compared, so a lower score replaces a
                // higher one.
                itemUpdated[0].ScoreValue = point;
                itemUpdated[0].TotalQuestion = totalQuestion;
                await _scoreTable.UpdateAsync(itemUpdated[0]);
            }
        }
    }
    #endregion
}
