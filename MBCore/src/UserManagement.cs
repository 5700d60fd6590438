/*
 * Stores the player's name and a generated id in Application.Current.Properties under UserName and
 * UserGuid, the keys ScoreOnlineManager reads. The constructor reports whether a name is already
 * stored. GetUserText either renames an existing user and keeps the id, or records a new user with
 * a fresh id. Names of eleven or more characters are cut to their first nine, while a
 * ten-character name is kept.
 */
using System;
using System.Collections.Generic;

namespace Bridenex
{
    public class UserManagement
    {
        public string UserName { get; set; }
        public string UserGuid { get; set; }


        public bool IsUserRecorded { get; set; }


        public UserManagement()
        {
            var prop = Xamarin.Forms.Application.Current.Properties;

            // Only UserName is checked here, not UserGuid.
            IsUserRecorded = prop.ContainsKey("UserName");

            if (IsUserRecorded)
                UserName = prop["UserName"].ToString();
        }

        public static string GetUserName()
        {
            var prop = Xamarin.Forms.Application.Current.Properties;

            // Returns a default display name when none is stored, and writes nothing.
            if (!prop.ContainsKey("UserName"))
                return "Player";

            return prop["UserName"].ToString();
        }

        public void GetUserText(string userName)
        {
            var properties = Xamarin.Forms.Application.Current.Properties;

            if (properties.ContainsKey("UserName"))
            {
                // For an existing user, a null or empty name is ignored and the stored name stays.
                if (string.IsNullOrEmpty(userName))
                    return;

                ReRecord(userName.Length > 0 ? userName : "Anonymous");
                IsUserRecorded = true;
                return;
            }

            // A new user with no name is recorded as Anonymous and still gets an id.
            if (string.IsNullOrEmpty(userName))
            {
                UserInfoRecord("Anonymous");
                IsUserRecorded = true;
                return;
            }
               
            UserInfoRecord(userName.Length > 0 ? userName : "Anonymous");
            IsUserRecorded = true;
        }

        private void UserInfoRecord(string userName)
        {
            // Example: "ABCDEFGHIJK" (11 characters) becomes "ABCDEFGHI", while a 10-character
            // name passes through whole.
            if (userName.Length >10)
            {
                userName = userName.Remove(9, userName.Length - 9);
            }
            var properties = Xamarin.Forms.Application.Current.Properties;
            properties["UserName"] = userName;

            Guid guid = Guid.NewGuid();
            // The id embeds the already truncated name, such as "Bob-" followed by a fresh GUID.
            string id = userName + "-" + guid.ToString();

            properties["UserGuid"] = id;
            // The save is not awaited. The values are in memory at once, and writing them to
            // storage completes later.
            Xamarin.Forms.Application.Current.SavePropertiesAsync();

        }

        /// <summary>
        /// Renames without touching UserGuid, so the stored id still contains the previous name.
        /// </summary>
        private void ReRecord(string userName)
        {

            if (userName.Length > 10)
            {
                userName = userName.Remove(9, userName.Length - 9);
            }
            var properties = Xamarin.Forms.Application.Current.Properties;
            properties["UserName"] = userName;
            Xamarin.Forms.Application.Current.SavePropertiesAsync();

        }
    }
}
