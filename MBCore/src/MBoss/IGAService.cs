namespace Bridenex.MBoss
{
    /// <summary>
    /// The service contract for the Google Analytics global statistics and event tracking.
    /// </summary>
    public interface IGAService
    {
        void Track_App_Page(string PageNameToTrack);

        /// <summary>
        /// Logs an event under the given category.
        /// </summary>
        void Track_App_Event(string GAEventCategory, string EventToTrack);

        /// <summary>
        /// The flag separates fatal exceptions from non-fatal ones in the reports.
        /// </summary>
        void Track_App_Exception(string ExceptionMessageToTrack, bool isFatalException);
    }
}
