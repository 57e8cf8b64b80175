using UnityEngine;
using Xunit;
public class SmokeTests
{
    [Fact]
    public void LoadingScreenLoadsLogin()
    {
        Host.Reset("Loading_PC");
        var go = Host.Make("LoadingManager", null, typeof(LoadingManager_PC));
        var img = Host.Make("Bar", go, typeof(UnityEngine.UI.Image)).GetComponent<UnityEngine.UI.Image>();
        Host.Set(go.GetComponent<LoadingManager_PC>(), "FilledImage", img);
        go.SetActive(true);
        Assert.True(Host.Until(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Login_PC", 20));
    }
}
