using UnityEngine;
using Xunit;

// The stand-in and the example keep static state (the scene, input, time), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StorySequenceTests {
    [Fact]
    public void StepsThroughItsScenesAndGivesNullOutOfRange() {
        StorySequence story = new GameObject("Story").AddComponent<StorySequence>();
        DialogSceneObject a = new DialogSceneObject(), b = new DialogSceneObject(), c = new DialogSceneObject();
        story.scenes = new[] { a, b, c };

        Assert.Same(a, story.getFirstScene());
        Assert.Same(b, story.getNextScene());
        Assert.False(story.IsLastScene());
        Assert.Same(c, story.setScene(2));
        Assert.True(story.IsLastScene());
        Assert.Null(story.getNextScene());
        Assert.Null(story.getNextScene());
        Assert.Null(story.setScene(-1));
    }
}
