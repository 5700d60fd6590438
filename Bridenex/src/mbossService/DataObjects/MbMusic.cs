/*
 * Service-side song record with the client model's fields minus Id and JSON attributes;
 * QuestionManagementMusic builds its hard-coded pool from it.
 */
namespace mbossService.DataObjects
{
    public class MbMusic
    {
        public string Game { get; set; }

        public string ArtistName { get; set; }

        public string SongName { get; set; }

        public string SongId { get; set; }

        public string DisplayName { get; set; }

        public bool isDeleted { get; set; }

        public bool isDemoMode { get; set; }

        public string ImageUrl { get; set; }
    }
}
