namespace TorvaTec.WebHTTP
{
    /// <summary>
    /// Handler that receives the result of an HTTP request.
    /// </summary>
    /// <param name="response"> Request result </param>
    public delegate void HTTPResultDelegate(WebHTTPResponse response);

} //end namespace
