/*
 * Static facade that forwards page, event and exception tracking to whatever IGAService
 * implementation the Xamarin.Forms DependencyService resolves.
 */
using Xamarin.Forms;

namespace Bridenex.MBoss
{
    #region Gestion google analitics
    public static class GASConnect
    {
        public static void Track_App_Page(string PageNameToTrack)
        {
          // The service is resolved again on every call, and nothing is cached in this class.
          DependencyService.Get<IGAService>().Track_App_Page(PageNameToTrack); //invoke interface method
        }

        public static void Track_App_Event(string GAEventCategory, string EventToTrack)
        {
            DependencyService.Get<IGAService>().Track_App_Event(GAEventCategory, EventToTrack); //invoke interface method
        }

        public static void Track_App_Exception(string ExceptionMessageToTrack, bool isFatalException)
        {
            DependencyService.Get<IGAService>().Track_App_Exception(ExceptionMessageToTrack, isFatalException); //invoke interface method
        }
    }
    #endregion
}
