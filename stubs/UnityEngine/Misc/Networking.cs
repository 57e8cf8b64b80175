// Stand-in for the UnityEngine.Networking namespace: one script imports it but calls nothing in it,
// so only an empty request type that anchors the namespace is here.
namespace UnityEngine.Networking
{
    public partial class UnityWebRequest { }
}
