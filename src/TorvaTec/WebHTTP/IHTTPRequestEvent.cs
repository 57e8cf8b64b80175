namespace TorvaTec.WebHTTP
{
    /// <summary>
    /// Object that handles the success and failure of its HTTP requests.
    /// </summary>
    public interface IHTTPRequestEvent
    {
        /// <summary>
        /// Called when the answer arrived without error.
        /// </summary>
        void OnHTTPRequestSuccess(WebHTTPResponse response);

        /// <summary>
        /// Called on a web error or a time out.
        /// </summary>
        void OnHTTPRequestFail(WebHTTPResponse response);
    }

} //end namespace
