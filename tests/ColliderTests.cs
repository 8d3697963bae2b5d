using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ColliderTests : SceneTest
{
    [Fact]
    public void CopiesLieOnTheSmoothedSequenceWithTheirOriginalsParameters()
    {
        var colliders = Scenes.Waypoints(3, false);
        var copies = Enumerable.Range(1, 9).Select(i => GameObject.Find("/ColliderCheck/Collider" + i)).ToArray();
        Assert.All(copies, Assert.NotNull);
        Assert.Null(GameObject.Find("/ColliderCheck/Collider10"));
        Assert.NotNull(GameObject.Find("/ColliderCheck/Collider3_original"));
        Assert.Equal((new Vector3(10, 0, 1), new Vector3(30, 0, 9)), (copies[0].transform.position, copies[8].transform.position));

        // With 3 steps, copies 1 to 4 come from the first original and 5 to 8, the trigger, from the second.
        Assert.Equal(new float[] { 10, 10, 10, 10, 20, 20, 20, 20, 30 }, copies.Select(c => c.GetComponent<AIWaypoint>().speed));
        Assert.Equal(new[] { 0, 0, 0, 0, 2, 2, 2, 2, 0 }, copies.Select(c => c.GetComponent<BoxCollider>()?.isTrigger == true ? c.layer : 0));
        Assert.Equal(new float[] { 1, 1, 1, 1, 2, 2, 2, 2, 3 }, copies.Select(c => c.transform.localScale.x));
        Assert.All(copies, c => Assert.Equal("Waypoint", c.tag));

        Assert.Equal("FillPath   new Waypoints created   ReArrangeWayPoints   ", colliders.status);
        Frames(1);
        Assert.Equal(colliders.status, Assert.Single(Engine.drawn).what);
        Assert.EndsWith("Start   ", colliders.status);
    }

    [Fact]
    public void WithLoopTheLastPointGetsNoCopyAndTheLastCopyFacesTheFirstAndGizmosFollowPlayMode()
    {
        var colliders = Scenes.Waypoints(3, true);
        Assert.Equal(13, colliders.sequence.Count);
        Assert.Null(GameObject.Find("/ColliderCheck/Collider13"));
        var first = GameObject.Find("/ColliderCheck/Collider1").transform.position;
        var last = GameObject.Find("/ColliderCheck/Collider12").transform;
        var toFirst = first - last.position;
        Assert.Equal(0, Vector3.Distance(toFirst * (1 / toFirst.magnitude), last.forward), 4);

        colliders.gameObject.SendMessage("OnDrawGizmos");
        Assert.Empty(Engine.lines);
        colliders.show = true;
        colliders.gameObject.SendMessage("OnDrawGizmos");
        Assert.Equal(colliders.sequence.Count - 1, Engine.lines.Count);
        colliders.show = false;
        Application.isPlaying = false;
        Engine.lines.Clear();
        colliders.gameObject.SendMessage("OnDrawGizmos");
        Assert.NotEmpty(Engine.lines);
    }
}
