/*
 * Builds multiple-choice music quiz rounds from a fixed in-memory song list. The constructor
 * copies each hard-coded entry into a Songline held in TotalQuestion. QuestionDisplay then asks
 * SelectQuestions for a level-sized random set of distinct songs, asks OtherQuestions for three
 * decoys per song, shuffles the four lines and numbers the questions. Every random draw goes
 * through the one Random kept in the base class, so picks, decoys, shuffles and question types all
 * consume a single sequence in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using mbossService.DataObjects;
using Microsoft.AppCenter.Crashes;
using Bridenex.MBoss.V3;

namespace mbossService.DataObjects
{
    /// <summary>
    /// Holds the state shared by quiz builders: one Random reused for every draw and the level byte
    /// that SelectQuestions maps to a question count.
    /// </summary>
    public class QuestionManagement
    {
        protected Random _rnd;
        
        protected byte _gameLevel;

        public QuestionManagement(byte gameLevel)
        {
            // One generator per instance; every method below draws from it rather than creating
            // its own.
            _rnd = new Random();
            _gameLevel = gameLevel;
        }
    }

    /// <summary>
    /// Music quiz over a fixed pool of 19 songs that all carry the same ArtistName, so without
    /// isArtist QuestionDisplay falls back to song-only decoys.
    /// </summary>
    public class QuestionManagementMusic : QuestionManagement
    {
        public QuestionManagementMusic(string appName, byte gameLevel, bool isTest): base(gameLevel)
        {
            TotalQuestion = new List<Songline>();
            // The 19 entries share one Game and one ArtistName, and their SongId values are
            // distinct, which keeps each question's ID unique.
            var items = new List<DataObjects.MbMusic> ()
            {
                new DataObjects.MbMusic() { Game = "plbooba", ArtistName = "Booba", SongName = "Intro", SongId = "66881848", DisplayName = "Lunatic", ImageUrl = "http://e-cdn-images.deezer.com/images/cover/cd736ce0b522609e9fea51d405c6441a/120x120-000000-80-0-0.jpg" },
                new DataObjects.MbMusic() { Game = "plbooba", ArtistName = "Booba", SongName = "Pas l'temps pour les regrets", SongId = "66881849", DisplayName = "Lunatic", ImageUrl = "http://e-cdn-images.deezer.com/images/cover/cd736ce0b522609e9fea51d405c6441a/120x120-000000-80-0-0.jpg" },
                new DataObjects.MbMusic() { Game = "plbooba", ArtistName = "Booba", SongName = "Groupe sanguin", SongId = "66881850", DisplayName = "Lunatic", ImageUrl = "http://e-cdn-images.deezer.com/images/cover/cd736ce0b522609e9fea51d405c6441a/120x120-000000-80-0-0.jpg" },
                new DataObjects.MbMusic() { Game = "plbooba", ArtistName = "Booba", SongName = "L'effort de paix", SongId = "66881851", DisplayName = "Lunatic", ImageUrl = "http://e-cdn-images.deezer.com/images/cover/cd736ce0b522609e9fea51d405c6441a/120x120-000000-80-0-0.jpg" },
                new DataObjects.MbMusic() { Game = "plbooba", ArtistName = "Booba", SongName = "La lettre ", SongId = "66881852", DisplayName = "Lunatic", ImageUrl = "http://e-cdn-images.deezer.com/images/cover/cd736ce0b522609e9fea51d405c6441a/120x120-000000-80-0-0.jpg" },
                new DataObjects.MbMusic() { Game = "plbooba", ArtistName = "Booba", SongName = "Si tu kiffes pas...", SongId = "66881853", DisplayName = "Lunatic", ImageUrl = "http://e-cdn-images.deezer.com/images/cover/cd736ce0b522609e9fea51d405c6441a/120x120-000000-80-0-0.jpg" },
                new DataObjects.MbMusic() { Game = "plbooba", ArtistName = "Booba", SongName = "92 I ", SongId = "66881855", DisplayName = "Lunatic feat. Maleka Morte", ImageUrl = "http://e-cdn-images.deezer.com/images/cover/cd736ce0b522609e9fea51d405c6441a/120x120-000000-80-0-0.jpg" },
                new DataObjects.MbMusic() { Game = "plbooba", ArtistName = "Booba", SongName = "Têtes brûlées", SongId = "66881854", DisplayName = "Lunatic", ImageUrl = "http://e-cdn-images.deezer.com/images/cover/cd736ce0b522609e9fea51d405c6441a/120x120-000000-80-0-0.jpg" },
                new DataObjects.MbMusic() { Game = "plbooba", ArtistName = "Booba", SongName = "HLM 3", SongId = "66881856", DisplayName = "Lunatic", ImageUrl = "http://e-cdn-images.deezer.com/images/cover/cd736ce0b522609e9fea51d405c6441a/120x120-000000-80-0-0.jpg" },
                new DataObjects.MbMusic() { Game = "plbooba", ArtistName = "Booba", SongName = "Le son qui met la pression ", SongId = "66881857", DisplayName = "Lunatic", ImageUrl = "https://e-cdns-images.dzcdn.net/images/cover/b84883ff11523a49080c43e67352db86/250x250-000000-80-0-0.jpg" },
                new DataObjects.MbMusic() { Game = "plbooba", ArtistName = "Booba", SongName = "Avertisseurs", SongId = "66881858", DisplayName = "Lunatic", ImageUrl = "https://e-cdns-images.dzcdn.net/images/cover/b84883ff11523a49080c43e67352db86/250x250-000000-80-0-0.jpg" },
                new DataObjects.MbMusic() { Game = "plbooba", ArtistName = "Booba", SongName = "Le silence n'est pas un oubli", SongId = "66881860", DisplayName = "Lunatic", ImageUrl = "https://e-cdns-images.dzcdn.net/images/cover/b84883ff11523a49080c43e67352db86/250x250-000000-80-0-0.jpg" },
                new DataObjects.MbMusic() { Game = "plbooba", ArtistName = "Booba", SongName = "Mauvais oeil ", SongId = "66881861", DisplayName = "Lunatic", ImageUrl = "https://e-cdns-images.dzcdn.net/images/cover/b84883ff11523a49080c43e67352db86/250x250-000000-80-0-0.jpg" },
                new DataObjects.MbMusic() { Game = "plbooba", ArtistName = "Booba", SongName = "Civilisé ", SongId = "66881862", DisplayName = "Lunatic", ImageUrl = "https://e-cdns-images.dzcdn.net/images/cover/b84883ff11523a49080c43e67352db86/250x250-000000-80-0-0.jpg" },

                new DataObjects.MbMusic() { Game = "plbooba", ArtistName = "Booba", SongName = "B.O ", SongId = "66881832", DisplayName = "Lunatic", ImageUrl = "https://e-cdns-images.dzcdn.net/images/cover/b84883ff11523a49080c43e67352db86/250x250-000000-80-0-0.jpg" },
                new DataObjects.MbMusic() { Game = "plbooba", ArtistName = "Booba", SongName = "Temps Mort ", SongId = "66881833", DisplayName = "Booba", ImageUrl = "https://e-cdns-images.dzcdn.net/images/cover/b84883ff11523a49080c43e67352db86/250x250-000000-80-0-0.jpg" },
                new DataObjects.MbMusic() { Game = "plbooba", ArtistName = "Booba", SongName = "Indépendant", SongId = "66881834", DisplayName = "Booba", ImageUrl = "https://e-cdns-images.dzcdn.net/images/cover/b84883ff11523a49080c43e67352db86/250x250-000000-80-0-0.jpg" },
                new DataObjects.MbMusic() { Game = "plbooba", ArtistName = "Booba", SongName = "Ecoute bien ", SongId = "66881835", DisplayName = "Booba", ImageUrl = "https://e-cdns-images.dzcdn.net/images/cover/b84883ff11523a49080c43e67352db86/250x250-000000-80-0-0.jpg" },
                new DataObjects.MbMusic() { Game = "plbooba", ArtistName = "Booba", SongName = "Ma définition ", SongId = "66881836", DisplayName = "Booba", ImageUrl = "https://e-cdns-images.dzcdn.net/images/cover/b84883ff11523a49080c43e67352db86/250x250-000000-80-0-0.jpg" }
            };

            // Only Game, ArtistName, SongName, SongId, DisplayName and ImageUrl move into each
            // Songline; isDeleted and isDemoMode are not copied, so those flags play no part in
            // selection.
            foreach (var item in items)
            {
                var songline = new Songline();
                songline.Game = item.Game;
                songline.ArtistName = item.ArtistName;
                songline.SongName = item.SongName;
                songline.SongId = item.SongId;
                songline.DisplayName = item.DisplayName;
                songline.ImageUrl = item.ImageUrl;
                TotalQuestion.Add(songline);
            }
        }

        /// <summary>
        /// The full pool that every selection and decoy pick copies from; the methods below only
        /// read it, so repeated QuestionDisplay calls start from the same songs.
        /// </summary>
        public List<Songline> TotalQuestion { get; set; }

        /// <summary>
        /// Returns one question per selected song, each with four shuffled Lines: the song itself
        /// plus three decoys. Example at level 0 with isArtist false: the pool has one artist, so
        /// songOnly is true, ten songs are picked, each gets three other songs as decoys, and every
        /// TypeOfQuestion ends up 0.
        /// </summary>
        public List<QuestionMBMusic> QuestionDisplay(bool isArtist)
        {
            // A pool of fewer than four artists has no three decoys by other artists, so without
            // isArtist its decoys are kept apart by song and every question asks for the song.
            var songOnly = !isArtist && TotalQuestion.Select(x => x.ArtistName).Distinct().Count() < 4;
            var resultGlobal = new List<QuestionMBMusic>();
            QuestionMBMusic question;
            short questionId = 0;
            var selectedQuestion = SelectQuestions(out var songIndexes);
            foreach (var item in selectedQuestion)
            {
                // Answer uses DisplayName rather than ArtistName, so the answer text follows the
                // display label, not the artist field.
                question = new QuestionMBMusic() {
                    Lines = new List<Songline>(),
                    ArtistName = item.ArtistName,
                    DisplayArtist = item.DisplayName,
                    ID = item.SongId,
                    SongName = item.SongName,
                    Answer = string.Format("Artist: {0}\nTitle: {1}", item.DisplayName, item.SongName),
                    ImageUrl = item.ImageUrl
                };
                // The correct song goes in first; the shuffle below moves it, so its place in
                // Lines gives no hint.
                var fillerQuestions = new List<Songline>(4) { item };
                // Passing true when songOnly holds stops OtherQuestions from removing the only
                // artist and then drawing from an empty list, where Random.Next(0, 0) returns 0
                // and indexing throws ArgumentOutOfRangeException.
                var otherItem = OtherQuestions(item, isArtist || songOnly);
                fillerQuestions.AddRange(otherItem);
                var randomFillerQuestion = new List<Songline>();
                // Draws a random remaining element and removes it until none are left, so each of
                // the 24 orders of the four lines is equally likely.
                while (fillerQuestions.Count != 0)
                {
                    var rndItem = _rnd.Next(0, fillerQuestions.Count);
                    randomFillerQuestion.Add(fillerQuestions[rndItem]);
                    fillerQuestions.RemoveAt(rndItem);
                }
                question.Lines.AddRange(randomFillerQuestion);

                // IDs are zero-based while Name is one-based: QuestionId 0 is shown as Question 1.
                question.QuestionId = questionId;
                question.Name = string.Format("Question {0}", questionId + 1);
                resultGlobal.Add(question);
                questionId++;
            }
            // Types are set in a second pass, so these draws come after every selection, decoy and
            // shuffle draw for the round.
            foreach (var item in resultGlobal)
            {
                // The upper bound is exclusive, so the type is always 0 or 1; 0 asks for the song.
                int typeOfQuestionRnd = _rnd.Next(0, 2);
                // The draw happens even when songOnly holds, so the generator advances the same
                // way in both cases.
                item.TypeOfQuestion = songOnly ? (byte)0 : (byte)typeOfQuestionRnd;
            }
            return resultGlobal;
        }

        /// <summary>
        /// Picks maxQuestion distinct songs at random. Each pick is removed from the copy, so a
        /// level asking for more songs than TotalQuestion holds gets all of them.
        /// </summary>
        private List<Songline> SelectQuestions(out List<int> songIndexes)
        {
            // Each recorded index is the position in the shrinking copy at the moment of the pick,
            // not a position in TotalQuestion: drawing 5 and then 5 again yields two different
            // songs.
            songIndexes = new List<int>();
            var resultSelectedQuestion = new List<Songline>();
            var copyList = new List<Songline>(TotalQuestion);
            int maxQuestion;
            // Levels 0 to 3 step from 10 to 25 questions by fives, level 4 is a short round of 3,
            // and any other byte falls back to 10.
            switch (_gameLevel)
            {
                case 0:
                    maxQuestion = 10;
                    break;
                case 1:
                    maxQuestion = 15;
                    break;
                case 2:
                    maxQuestion = 20;
                    break;
                case 3:
                    maxQuestion = 25;
                    break;
                case 4:
                    maxQuestion = 3;
                    break;
                default:
                    maxQuestion = 10;
                    break;
            }
            // With the 19-song pool, level 2 (20) and level 3 (25) both shrink to 19 so every song
            // appears once; levels 0, 1 and 4 leave 9, 4 and 16 songs out.
            maxQuestion = Math.Min(maxQuestion, TotalQuestion.Count);
            for (byte i = 0; i < maxQuestion; i++)
            {
                // Next's upper bound is exclusive, so the index always falls inside the copy as it
                // shrinks.
                var indexSelectedItem = _rnd.Next(0, copyList.Count);
                resultSelectedQuestion.Add(copyList[indexSelectedItem]);
                copyList.RemoveAt(indexSelectedItem);
                songIndexes.Add(indexSelectedItem);
            }
            return resultSelectedQuestion;
        }

        /// <summary>
        /// Picks three decoys for currentItem without repeats. With isArtist false the decoys come
        /// from three different artists, none of them the current one, so the pool needs at least
        /// four distinct artists; with isArtist true only the current entry is excluded and four
        /// entries are enough. With too few, a draw reaches an empty list and indexing throws.
        /// </summary>
        private List<Songline> OtherQuestions(Songline currentItem, bool isArtist)
        {
            var copyList = new List<Songline>();
            // Works on a copy so the removals below leave TotalQuestion intact for the next
            // question.
            copyList.AddRange(TotalQuestion);
            var returnOtherQuestion = new List<Songline>();
            if (!isArtist)
            {
                // Dropping the whole artist stops any decoy from sharing the correct answer's
                // artist.
                copyList.RemoveAll(x => x.ArtistName == currentItem.ArtistName);
            }
            else
            {
                // Only this entry goes; other songs by the same artist stay eligible, which the
                // single-artist pool depends on.
                copyList.Remove(currentItem);
            }
            for (byte i = 0; i < 3; i++)
            {
                var indexSelectedItem = _rnd.Next(0, copyList.Count);
                var questionItem = copyList[indexSelectedItem];
                returnOtherQuestion.Add(questionItem);
                if (!isArtist)
                {
                    // Removing each decoy's artist once it is chosen keeps the three decoys'
                    // artists distinct from one another.
                    copyList.RemoveAll(x => x.ArtistName == questionItem.ArtistName);
                }
                else
                {
                    // Removing the chosen entry keeps the same song from appearing twice among the
                    // decoys.
                    copyList.Remove(questionItem);
                }
            }
            return returnOtherQuestion;
        }

    }
}
