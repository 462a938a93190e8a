using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty scene with no saved prefs; the engine's state is global.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Engine.Clear();
        PlayerPrefs.DeleteAll();
    }

    protected static T Make<T>(string name, GameObject parent = null) where T : Component, new()
    {
        GameObject go = new GameObject(name);
        if (parent) go.transform.SetParent(parent.transform);
        return go.AddComponent<T>();
    }

    protected static void AssertNear(Vector3 expected, Vector3 actual) =>
        Assert.True(Vector3.Distance(expected, actual) < 0.01f, $"expected {expected}, got {actual}");
}
