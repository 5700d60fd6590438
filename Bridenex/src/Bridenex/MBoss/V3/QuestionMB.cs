/*
 * Defines the question records that Newtonsoft.Json fills from the backend's JSON. QuestionMB
 * holds the fields common to both quizzes, while QuestionMBText and QuestionMBMusic add their own
 * Lines, AnswerLine and extra fields. Each JsonProperty fixes the JSON key to the property's
 * current name, so renaming a property leaves the wire format unchanged.
 */
using mbossService.DataObjects;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Bridenex.MBoss.V3
{
    public class QuestionMB
    {

        

        [JsonProperty(PropertyName = "ArtistName")]
        public string ArtistName { get; set; }

        [JsonProperty(PropertyName = "ID")]
        public string ID { get; set; }        

        [JsonProperty(PropertyName = "Answer")]
        public string Answer { get; set; }

        [JsonProperty(PropertyName = "Name")]
        public string Name { get; set; }

        /// <summary>
        /// Shown to the player as QuestionId + 1 and copied into Answer.QuestionIndex, which is
        /// also a short.
        /// </summary>
        [JsonProperty(PropertyName = "QuestionId")]
        public short QuestionId { get; set; }

        /// <summary>
        /// QuestionDisplayManagement treats 0 as a song-name question and any other value as an
        /// artist question.
        /// </summary>
        [JsonProperty(PropertyName = "TypeOfQuestion")]
        public byte TypeOfQuestion { get; set; }

        [JsonProperty(PropertyName = "NameOfQuestion")]
        public string NameOfQuestion { get; set; }

        [JsonProperty(PropertyName = "IsCorrectAnswer")]
        public bool IsCorrectAnswer { get; set; }

        [JsonProperty(PropertyName = "IsAnswered")]
        public bool IsAnswered { get; set; }
        
    }

    public class QuestionMBText : QuestionMB
    {
        [JsonProperty(PropertyName = "Sentence")]
        public string Sentence { get; set; }

        /// <summary>
        /// QuestionDisplayManagement replaces this list after download, rebuilding it from Lines.
        /// </summary>
        [JsonProperty(PropertyName = "AnswerLine")]
        public List<string> AnswerLine { get; set; }

        /// <summary>
        /// Only the SongName and ArtistName of each line are read when building AnswerLine.
        /// </summary>
        [JsonProperty(PropertyName = "Lines")]
        public List<Textline> Lines { get; set; }
    }

    public class QuestionMBMusic : QuestionMB
    {
        [JsonProperty(PropertyName = "DisplayArtist")]
        public string DisplayArtist { get; set; }

        [JsonProperty(PropertyName = "SongName")]
        public string SongName { get; set; }

        /// <summary>
        /// Only the SongName and DisplayName of each line are read when building AnswerLine.
        /// </summary>
        [JsonProperty(PropertyName = "Lines")]
        public List<Songline> Lines { get; set; }

        [JsonProperty(PropertyName = "AnswerLine")]
        public List<string> AnswerLine { get; set; }

        /// <summary>
        /// Copied into Answer.SongImageUri for each music question.
        /// </summary>
        [JsonProperty(PropertyName = "ImageUrl")]
        public string ImageUrl { get; set; }
    }

}
