/*
 * Holds the shared data shapes and constants for the quiz. Answer records one question's expected
 * answer and the player's state on it. AppConstantInfo gathers fixed addresses, app identifiers
 * and the backend API names. Two interfaces declare platform actions: opening a site, rating the
 * app and reading a text file.
 */
using System;

namespace Bridenex.MBoss.V2
{
    /// <summary>
    /// QuestionDisplayManagement builds one Answer per downloaded question with IsAnswered and
    /// IsCorrectAnswer both false. QuestionIndex and ID copy the question's QuestionId and ID so
    /// the two can be matched.
    /// </summary>
    public class Answer
    {
        public short QuestionIndex { get; set; }
        public bool IsAnswered { get; set; }
        public bool IsCorrectAnswer { get; set; }        
        public string SongImageUri { get; set; }
        public string SongName { get; set; }
        public string ArtistName { get; set; }
        public string DisplayArtist { get; set; }
        public string ID { get; set; }

        public Uri Deeplink { get; set; }
    }

    public class AppConstantInfo
    {
        
       public  const string websiteAddress = "http://www.quizmaker.example";
       public  const string blogAddress = "http://blog.quizmaker.example/";
       public  const string emailAddress = "contact@quizmaker.example";
       public  const string emailGoogleAddress = "app@quizmaker.example";

        public const string ApplicationClientId = "YOUR_CLIENT_ID";
        public const string ApplicationClientSecret = "YOUR_CLIENT_SECRET";
        public const string ApplicationDeezerId = "MusicBoss";
        public const string ApplicationDeezerSecret = "YOUR_DEEZER_SECRET";
        /// <summary>
        /// QuestionDisplayManagement calls this address and the API names below.
        /// </summary>
        public const string AzureAddress = "https://quizbackend.example";
        /// <summary>
        /// ApiTextName is the endpoint that TextQuestions calls, and ApiMusicName is the one
        /// MusicQuestions calls.
        /// </summary>
        public  const string ApiTextName = "Punchline";
        public const string ApiMusicName = "MusicBoss";

    }

    public interface IAppGeneralMethod
    {
        void GoToMyWebsite(string websiteAddress);
        void GoToMyBlog(string BlogAddress);
        /// <summary>
        /// One overload takes no argument and the other takes an explicit appID; implementations
        /// are not shown.
        /// </summary>
        void GoToRateOnMarket();
        void GoToRateOnMarket(string appID);
       

    }


    public interface IMBTextReader
    {
        /// <summary>
        /// Takes a file name and returns its contents as a string.
        /// </summary>
        string ReadText(string fileName);
    }
}
