namespace TorvaTec.WebHTTP
{
    /// <summary>
    /// HTTP request method of a request object (set in the inspector).
    /// </summary>
    public enum HTTPRequestMethod
    {
        Get,
        Post
    }

} //end namespace
