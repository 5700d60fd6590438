using System;
using System.Net;

namespace Bridenex.MBoss
{
    public static class RemoteFileExists
    {
        /// <summary>
        /// Sends a HEAD request so only headers are fetched. Returns true only for status 200 OK.
        /// Redirect handling follows the HttpWebRequest defaults.
        /// </summary>
        public static bool FileExist(string url)
        {
            try
            {
                //Creating the HttpWebRequest
                HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
                //Setting the Request method HEAD
                request.Method = "HEAD";
                //Getting the Web Response.
                var response = request.GetResponse() as HttpWebResponse;
                //Returns TRUE if the Status code == 200
                var isOk = response.StatusCode == HttpStatusCode.OK;
                response.Close();
                // StatusCode is read before Close, which disposes the response. Any non-200 status
                // that does not throw returns false.
                return isOk;
            }
            catch (Exception)
            {
                //Any exception will returns false.
                return false;
            }
        }
    }
}
