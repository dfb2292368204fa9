/*
 * Checks the Utils helpers on bare GameObjects placed along the x axis of the stub engine, with
 * expected values worked out by hand. Several results depend on stub behaviour: unit-cube renderer
 * bounds, a ground plane at y 0 for navmesh sampling, and delayed destruction on a background
 * thread. Tests run one at a time because all objects share the stub's static live list.
 */
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

// The tests share the engine stand-in's static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class UtilsTests
{
    /// <summary>
    /// The parent setter keeps world position, so x stays the world x even when a parent is given.
    /// </summary>
    private static Transform At(float x, Transform parent = null)
    {
        GameObject go = new GameObject("at");
        go.transform.position = new Vector3(x, 0, 0);
        go.transform.parent = parent;
        return go.transform;
    }

    [Fact]
    public void BoundsCoverTheRendererChildrenOnly()
    {
        Transform parent = At(0);
        At(0, parent).gameObject.AddComponent<Renderer>();
        At(4, parent).gameObject.AddComponent<Renderer>();
        At(100, parent);
        Bounds bounds = Utils.GetBoundsByParent(parent.gameObject);
        Assert.Equal(new Vector3(2, 0, 0), bounds.center);
        Assert.Equal(new Vector3(5, 1, 1), bounds.size);
    }

    [Fact]
    public void NewAudioSourcePlaysAndGoesAfterTheClip()
    {
        Transform owner = At(3);
        // The clip lasts 2205 / 44100 = 0.05 s, and the 500 ms sleep leaves time for the delayed
        // destroy on its background thread.
        AudioClip clip = AudioClip.Create("clip", 2205, 1, 44100, false);
        AudioSource source = Utils.NewAudioSource(owner.gameObject, "sound", 2, 20, 0.5f, clip, true, true, false, true);
        Assert.Equal(owner.position, source.transform.position);
        Assert.Equal(new object[] { 2f, 20f, 0.5f, clip, true, false, 1f }, new object[] { source.minDistance, source.maxDistance, source.volume, source.clip, source.loop, source.playOnAwake, source.spatialBlend });
        Assert.True(source.isPlaying && source.gameObject);
        Thread.Sleep(500);
        Assert.False(source.gameObject);
        // The stub's Destroy detaches the object from its parent, so the owner ends with no
        // children.
        Assert.Equal(0, owner.childCount);
    }

    [Fact]
    public void NavmeshPointIsOnTheGroundNearThePoint()
    {
        Transform point = At(5);
        Vector3 found = Utils.GetNavmeshPoint(point);
        // The stub navmesh sets y to 0; the squared distance of at most 1 keeps the found point
        // within one unit of the source.
        Assert.Equal(0, found.y);
        Assert.NotEqual(0, found.z);
        Assert.InRange((found - point.position).sqrMagnitude, 0, 1);
    }

    [Fact]
    public void ClosestAndNearestGiveTheClosestAndTheFurthest()
    {
        Transform[] targets = { At(3), At(1), At(-5) };
        // Targets lie at distances 3, 1 and 5 from the origin: GetClosestTransform gives x 1, and
        // GetNearestTransform gives the furthest, x -5.
        Assert.Same(targets[1], Utils.GetClosestTransform(At(0), targets));
        Assert.Same(targets[2], Utils.GetNearestTransform(At(0), targets));
    }

    [Fact]
    public void AnglesAndDistances()
    {
        Assert.Equal(-90, Utils.AngleBetweenVector2(new Vector3(1, 0, 0), new Vector3(0, 0, 1)), 3);
        // Only x and z count: 3 and 4 give 5, while the y difference of 9 is ignored.
        Assert.Equal(5, Utils.GetDistance2D(new Vector3(0, 7, 0), new Vector3(3, -2, 4)));
        Assert.Equal(-10, Utils.ClampAngle(350, -30, 30));
        Assert.Equal(-30, Utils.ClampAngle(-90, 330, 30));
    }

    [Fact]
    public void ShuffleKeepsTheItemsAndSplitChunksThem()
    {
        int[] items = Enumerable.Range(0, 25).ToArray();
        Assert.Equal(items, Utils.Shuffle(items).OrderBy(i => i));
        // 25 items split into chunks of 10, leaving 5 in the last, in their original order.
        Assert.Equal(new[] { 10, 10, 5 }, Utils.Split(items).Select(chunk => chunk.Length));
        Assert.Equal(items, Utils.Split(items).SelectMany(chunk => chunk));
    }

    [Fact]
    public void FormatsTimeAndMoney()
    {
        // 125.678 s is 2 min 5 s; passing false adds a third field with the 678 ms.
        Assert.Equal("02:05", Utils.FormatTime(125.678f));
        Assert.Equal("02:05:678", Utils.FormatTime(125.678f, false));
        Assert.Equal("3.5$", Utils.FormatMoney(3.5f));
    }
}
