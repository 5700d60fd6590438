/*
 * Fetches a game level's quiz questions from a mobile backend and prepares them for display.
 * TextQuestions and MusicQuestions each send appName, gameLevel and isArtist as GET parameters to
 * their own API. Each then labels every question, fills its AnswerLine choices from its Lines and
 * builds an Answer list in the same order. A MobileServiceInvalidOperationException is reported to
 * App Center and leaves the question list empty, so the caller receives an output with no
 * questions. The two methods share no state and can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Microsoft.WindowsAzure.MobileServices;
using mbossService.DataObjects;
using Bridenex.MBoss.V2;
using Microsoft.AppCenter.Crashes;

namespace Bridenex.MBoss.V3
{
    public class QuestionDisplayManagement
    {
        /// <summary>
        /// questionPageQuestionWord prefixes each question's numbered name, and the three type
        /// strings become the question labels; the third is used for every question when isArtist
        /// is true.
        /// </summary>
        public static async Task<OutPutText> TextQuestions(string appName, bool isArtist, byte gameLevel, string questionPageQuestionWord, string questionPageTypeOFQ1, string questionPageTypeOFQ2, string questionPageTypeOFQ3)
        {
            var output = new OutPutText();
            // Initialised before the call so that a caught backend error still leaves empty lists
            // for the loops below and for the caller.
            output.TotalData = new List<QuestionMBText>();
            output.Answers = new List<Answer>();

            // bool.ToString sends "True" or "False", and a byte sends its decimal digits; for
            // example, gameLevel 3 sends "3".
            Dictionary<string, string> paramsDatas = new Dictionary<string, string>()
            {
                {"appName", appName},
                {"gameLevel",gameLevel.ToString()},
                {"isArtist", isArtist.ToString()}
            };

            // Each call creates its own client and disposes it when the method ends, also when an
            // exception escapes.
            using MobileServiceClient client = new MobileServiceClient(AppConstantInfo.AzureAddress);
            // Only MobileServiceInvalidOperationException is handled here; any other exception
            // type propagates to the caller.
            try
            {
                output.TotalData = await client.InvokeApiAsync<List<QuestionMBText>>(AppConstantInfo.ApiTextName, System.Net.Http.HttpMethod.Get, paramsDatas);

            }
            catch (MobileServiceInvalidOperationException ex)
            {
                // This tag marks the App Center report as coming from this backend call.
                var properties = new Dictionary<string, string>
    {
        { "QdisplayMnanagement", "Azure"}
    };
                Crashes.TrackError(ex,properties);
            }

            // In artist mode every question gets questionPageTypeOFQ3 as its label, with no " ?"
            // added, and song names as its choices.
            if(isArtist)
            {
                foreach (var question in output.TotalData)
                {
                    question.AnswerLine = new List<string>();
                    // The display number is QuestionId + 1; for example, QuestionId 0 with the
                    // word "Question" gives "Question 1".
                    question.Name = string.Format("{0} {1}", questionPageQuestionWord, question.QuestionId + 1);
                    question.NameOfQuestion = questionPageTypeOFQ3;
                    foreach (var line in question.Lines)
                    {
                        question.AnswerLine.Add(line.SongName);
                    }
                }
            }
            else
            {
                foreach (var question in output.TotalData)
                {
                    question.AnswerLine = new List<string>();
                    question.Name = string.Format("{0} {1}", questionPageQuestionWord, question.QuestionId + 1);
                    // TypeOfQuestion 0 offers song names as choices; any other value takes the
                    // second label and offers artist names.
                    if (question.TypeOfQuestion == 0)
                    {
                        question.NameOfQuestion = questionPageTypeOFQ1 + " ?";
                        foreach (var line in question.Lines)
                        {
                            question.AnswerLine.Add(line.SongName);
                        }
                    }
                    else
                    {
                        question.NameOfQuestion = questionPageTypeOFQ2 + " ?";
                        foreach (var line in question.Lines)
                        {
                            question.AnswerLine.Add(line.ArtistName);
                        }
                    }
                }
            }

            // Answers line up index by index with TotalData. SongName is taken from the server's
            // Answer field.
            foreach (var questionMB in output.TotalData)
            {
                Answer ansMB = new Answer
                {
                    ArtistName = questionMB.ArtistName,               
                    IsAnswered = false,
                    IsCorrectAnswer = false,                   
                    QuestionIndex = questionMB.QuestionId,
                    SongName = questionMB.Answer,
                    ID = questionMB.ID
                };
                output.Answers.Add(ansMB);
            }

            return output;
        }

        /// <summary>
        /// Same flow as TextQuestions, but for music questions from the music API. Here the
        /// labels get no trailing " ?", and the artist choices come from DisplayName instead of
        /// ArtistName.
        /// </summary>
        public static async Task<OutPutMusic> MusicQuestions(string appName, bool isArtist, byte gameLevel, string questionPageQuestionWord, string questionPageTypeOFQ1, string questionPageTypeOFQ2, string questionPageTypeOFQ3)
        {
            // Both lists start empty so that a caught backend error returns an output with no
            // questions.
            var output = new OutPutMusic();
            output.TotalData = new List<QuestionMBMusic>();
            output.Answers = new List<Answer>();

            Dictionary<string, string> paramsDatas = new Dictionary<string, string>()
            {
                {"appName", appName},
                {"gameLevel",gameLevel.ToString()},
                {"isArtist", isArtist.ToString()}
            };

            using MobileServiceClient client = new MobileServiceClient(AppConstantInfo.AzureAddress);
            try
            {
                output.TotalData = await client.InvokeApiAsync<List<QuestionMBMusic>>(AppConstantInfo.ApiMusicName, System.Net.Http.HttpMethod.Get, paramsDatas);

            }
            catch (MobileServiceInvalidOperationException ex)
            {
                var properties = new Dictionary<string, string>
    {
        { "QdisplayMnanagement", "Azure"}
    };
                Crashes.TrackError(ex, properties);
            }

            // In artist mode every question is labelled with questionPageTypeOFQ1 and offers song
            // names.
            if(isArtist)
            {
                foreach(var question in output.TotalData)
                {
                    question.AnswerLine = new List<string>();
                    question.Name = string.Format("{0} {1}", questionPageQuestionWord, question.QuestionId + 1);
                    question.NameOfQuestion = questionPageTypeOFQ1;
                    foreach (var line in question.Lines)
                    {
                        question.AnswerLine.Add(line.SongName);
                    }
                }

            }
            else
            {
                foreach (var question in output.TotalData)
                {
                    question.AnswerLine = new List<string>();
                    question.Name = string.Format("{0} {1}", questionPageQuestionWord, question.QuestionId + 1);
                    // Type 0 questions get the same label as artist mode; other types use
                    // questionPageTypeOFQ2.
                    if (question.TypeOfQuestion == 0)
                    {
                        question.NameOfQuestion = questionPageTypeOFQ1;
                        foreach (var line in question.Lines)
                        {
                            question.AnswerLine.Add(line.SongName);
                        }
                    }
                    else
                    {
                        question.NameOfQuestion = questionPageTypeOFQ2;
                        foreach (var line in question.Lines)
                        {
                            question.AnswerLine.Add(line.DisplayName);
                        }
                    }
                }

            }


            // Besides the fields TextQuestions copies, each Answer here also carries DisplayArtist
            // and the song image from ImageUrl. SongName comes from the question's SongName rather
            // than its Answer field.
            foreach(var questionMB in output.TotalData)
            {
                Answer ansMB = new Answer();

                ansMB.ArtistName = questionMB.ArtistName;
                ansMB.DisplayArtist = questionMB.DisplayArtist;
                ansMB.IsAnswered = false;
                ansMB.IsCorrectAnswer = false;
                ansMB.QuestionIndex = questionMB.QuestionId;
                ansMB.SongName = questionMB.SongName;
                ansMB.ID = questionMB.ID;
                ansMB.SongImageUri = questionMB.ImageUrl;
              output.Answers.Add(ansMB);
            }

            return output;
        }

    }

    /// <summary>
    /// TotalData and Answers hold the same number of items in the same order.
    /// </summary>
    public class OutPutMusic
    {

        public List<QuestionMBMusic> TotalData { set; get; }
        public List<Answer> Answers { set; get; }
    }
    /// <summary>
    /// Same pairing as OutPutMusic: TotalData and Answers correspond index by index.
    /// </summary>
    public class OutPutText
    {

        public List<QuestionMBText> TotalData { set; get; }
        public List<Answer> Answers { set; get; }
    }

}
