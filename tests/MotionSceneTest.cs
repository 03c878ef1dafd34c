using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in keeps one world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a clear world with the example's MotionScene loaded and started.</summary>
public abstract class MotionSceneTest {
    protected readonly MotionSceneManager manager;

    protected MotionSceneTest() {
        EngineHost.Clear();
        Scenes.Register();
        SceneManager.LoadScene("MotionScene");
        EngineHost.RunFrames(2);
        manager = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<MotionSceneManager>();
    }

    protected static void Run(float seconds) => EngineHost.RunFrames((int)Math.Round(seconds / EngineHost.FrameSeconds));

    /// <summary>Spawns as the dasher buttons do and returns the new dasher once it has started.</summary>
    protected GameObject Spawn(GameObject prefab) {
        manager.spawnDasher(prefab);
        EngineHost.RunFrames();
        return GameObject.FindGameObjectsWithTag("Dasher").Last();
    }

    protected GameObject SpawnBooster() {
        manager.spawnBooster(Scenes.Booster);
        EngineHost.RunFrames();
        return GameObject.FindGameObjectsWithTag("Booster").Last();
    }

    protected void Click(Vector3 world) {
        EngineHost.PressMouse(manager.myCamera.WorldToScreenPoint(world));
        EngineHost.RunFrames();
    }

    protected static Button ColourButton(Color color) {
        var image = new GameObject("Button").AddComponent<Image>();
        image.color = color;
        return image.gameObject.AddComponent<Button>();
    }

    protected static void Hit(GameObject target, string tag, Vector2 normal) =>
        target.SendMessage("OnCollisionEnter2D", new Collision2D(new GameObject(tag) { tag = tag }, normal));

    protected static Collider2D Tagged(string tag) => new GameObject(tag) { tag = tag }.AddComponent<Collider2D>();
}
