using System.IO;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The stand-in's scene, time and PlayerPrefs are shared state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from the game's scene, freshly loaded, with empty PlayerPrefs.</summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Engine.PrefsFile = Path.Combine(Path.GetTempPath(), "stand-in-tests-PlayerPrefs.txt");
        Engine.Reset();
        GameScene.Register();
        SceneManager.LoadScene(0);
    }

    protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
}
