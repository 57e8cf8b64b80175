// Stand-in for the UnityEngine.Networking namespace: one script imports it but calls nothing in it,
// so only the request type that anchors the namespace is here, sending through the same HTTP client
// as WWW.
namespace UnityEngine.Networking
{
    public partial class UnityWebRequest
    {
        public string url { get; set; }
        public string method { get; set; } = "GET";

        public static UnityWebRequest Get(string uri) { return new UnityWebRequest { url = uri }; }
    }
}
