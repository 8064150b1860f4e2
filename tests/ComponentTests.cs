using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

// The stand-in's state is static, so all tests sit in one class and run one at a time.
public class ComponentTests {
    private const BindingFlags Fields = BindingFlags.Instance | BindingFlags.NonPublic;

    private static T Add<T>(GameObject gameObject, params object[] fields) where T : Component {
        return Set(gameObject.AddComponent<T>(), fields);
    }

    // Fills the serialized fields, given as name and value pairs, as a saved scene would.
    private static T Set<T>(T component, params object[] fields) where T : Component {
        // Arguments are name and value pairs. An odd count throws IndexOutOfRangeException, and an
        // unknown name throws because GetField returns null.
        for (int i = 0; i < fields.Length; i += 2) {
            typeof(T).GetField((string)fields[i], Fields).SetValue(component, fields[i + 1]);
        }
        return component;
    }

    /// <summary>
    /// Unlike the example's On, a missing event field throws here, so a misspelt name fails the
    /// test. The log keeps names in firing order.
    /// </summary>
    private static List<string> Listen(Component component, params string[] events) {
        List<string> log = new List<string>();
        foreach (string name in events) {
            ((UnityEvent)component.GetType().GetField(name, Fields).GetValue(component)).AddListener(() => log.Add(name));
        }
        return log;
    }

    /// <summary>
    /// Whole 0.25 s frames are ticked until the total reaches or passes seconds. Play(0.5) runs two
    /// frames, Play(1.5) runs six, and Play(0.3) would still run two. Quarter seconds add up
    /// exactly in float, so the asserted values are exact.
    /// </summary>
    private static void Play(float seconds) {
        for (float played = 0f; played < seconds; played += 0.25f) {
            Engine.Tick(0.25f);
        }
    }

    [Fact]
    public void InvokerCallsAfterTheDelayInRealOrGameTimeAndDropsCallsWithoutAnInvoker() {
        List<string> calls = new List<string>();
        // No Invoker exists yet, so this call is dropped.
        Invoker.InvokeMethod(() => calls.Add("dropped"), 0f);
        Invoker invoker = new GameObject("invoker").AddComponent<Invoker>();
        // A second Invoker does not stay on its object, so GetComponent finds none.
        Assert.Null(new GameObject("second", typeof(Invoker)).GetComponent<Invoker>());
        // With timeScale 0 game time does not advance, so Play(1) can bring only the realtime
        // call.
        Time.timeScale = 0f;
        try {
            Invoker.InvokeMethod(() => calls.Add("realtime"), 0.5f, true);
            Invoker.InvokeMethod(() => calls.Add("scaled"), 0.5f, false);
            Play(1f);
            Assert.Equal(new[] { "realtime" }, calls);
        } finally {
            // timeScale is static, so it is restored even when an assertion fails.
            Time.timeScale = 1f;
        }
        // The scaled call still needs its full 0.5 s: it is still pending after one 0.25 s frame
        // and fires after the second.
        Engine.Tick(0.25f);
        Assert.Single(calls);
        Engine.Tick(0.25f);
        Assert.Equal(new[] { "realtime", "scaled" }, calls);
        Object.Destroy(invoker);
    }

    [Fact]
    public void FadeInRaisesAlphaToOneAndRaisesItsEvents() {
        GameObject panel = new GameObject("panel", typeof(CanvasGroup));
        CanvasGroup canvasGroup = panel.GetComponent<CanvasGroup>();
        canvasGroup.alpha = 0f;
        LTFadeIn fadeIn = Add<LTFadeIn>(panel, "time", 1f);
        List<string> log = Listen(fadeIn, "onStart", "onComplete");
        fadeIn.PlayTween();
        // Two frames make half of the 1 s time, so alpha goes from 0 to exactly 0.5.
        Play(0.5f);
        Assert.Equal(0.5f, canvasGroup.alpha);
        Play(0.5f);
        Assert.Equal(1f, canvasGroup.alpha);
        Assert.Equal(new[] { "onStart", "onComplete" }, log);
    }

    [Fact]
    public void FadeOutTakesTheCanvasGroupThenTheRectTransformThenThePlainObject() {
        // Each object also holds the next lower choice, which must stay at alpha 1.
        GameObject group = new GameObject("group", typeof(RectTransform), typeof(CanvasGroup), typeof(Image));
        GameObject image = new GameObject("image", typeof(RectTransform), typeof(Image), typeof(SpriteRenderer));
        GameObject sprite = new GameObject("sprite", typeof(SpriteRenderer));
        foreach (GameObject faded in new[] { group, image, sprite }) {
            Add<LTFadeOut>(faded, "time", 1f).PlayTween();
        }
        Play(1f);
        Assert.Equal(0f, group.GetComponent<CanvasGroup>().alpha);
        Assert.Equal(1f, group.GetComponent<Image>().color.a);
        Assert.Equal(0f, image.GetComponent<Image>().color.a);
        Assert.Equal(1f, image.GetComponent<SpriteRenderer>().color.a);
        Assert.Equal(0f, sprite.GetComponent<SpriteRenderer>().color.a);
    }

    [Fact]
    public void MoveByHoldsOnStartAndThePositionBackForItsDelay() {
        GameObject cube = new GameObject("cube");
        cube.transform.position = new Vector3(1f, 0f, 0f);
        LTMoveBy moveBy = Add<LTMoveBy>(cube, "amount", new Vector3(0f, 2f, 0f), "time", 1f, "delay", 0.5f);
        List<string> log = Listen(moveBy, "onStart");
        moveBy.PlayTween();
        // One 0.25 s frame falls inside the 0.5 s delay, so there is no onStart and the position
        // stays untouched.
        Engine.Tick(0.25f);
        Assert.Empty(log);
        Assert.Equal(new Vector3(1f, 0f, 0f), cube.transform.position);
        // At 1.25 s the move is 0.75 s into its 1 s time, so y = 2 × 0.75 = 1.5 while x keeps its
        // starting 1.
        Play(1f);
        Assert.Single(log);
        Assert.Equal(new Vector3(1f, 1.5f, 0f), cube.transform.position);
    }

    [Fact]
    public void PingPongLoopsEndBackAtTheStartAndCompleteOnceAfterTheLastLoop() {
        GameObject cube = new GameObject("cube");
        LTMoveBy moveBy = Add<LTMoveBy>(cube, "amount", new Vector3(2f, 0f, 0f), "time", 0.5f, "loopCount", 2, "pingPongLoop", true);
        List<string> log = Listen(moveBy, "onComplete");
        moveBy.PlayTween();
        // One 0.5 s leg reaches +2. Completion is expected only at 2 s, once both loops have gone
        // out and back.
        Play(0.5f);
        Assert.Equal(new Vector3(2f, 0f, 0f), cube.transform.position);
        Play(1f);
        Assert.Empty(log);
        Play(0.5f);
        Assert.Equal(Vector3.zero, cube.transform.position);
        Assert.Single(log);
    }

    [Fact]
    public void MoveByUIMovesTheAnchoredPositionAndPlayTweenReversedReturnsIt() {
        GameObject button = new GameObject("button", typeof(RectTransform));
        RectTransform rectTransform = button.GetComponent<RectTransform>();
        rectTransform.anchoredPosition = new Vector2(10f, 0f);
        LTMoveByUI moveByUI = Add<LTMoveByUI>(button, "amount", new Vector2(0f, 50f), "time", 0.5f);
        List<string> log = Listen(moveByUI, "onComplete", "onCompleteReversed");
        moveByUI.PlayTween();
        Play(0.5f);
        Assert.Equal(new Vector2(10f, 50f), rectTransform.anchoredPosition);
        // The reversed play starts from the reached (10, 50) and raises onCompleteReversed, not
        // onComplete.
        moveByUI.PlayTweenReversed();
        Play(0.5f);
        Assert.Equal(new Vector2(10f, 0f), rectTransform.anchoredPosition);
        Assert.Equal(new[] { "onComplete", "onCompleteReversed" }, log);
    }

    [Fact]
    public void RotateByTurnsFromTheCurrentRotationAndClampAfterPingPongRestartsEachLoop() {
        GameObject wheel = new GameObject("wheel");
        Vector3 axis = new Vector3(0f, 0f, 1f);
        wheel.transform.rotation = Quaternion.AngleAxis(90f, axis);
        // The rotation starts at 90° about z, and loopClamp makes the second loop turn forward
        // again from 90°. That gives 135° at 1.5 s and 180° at 2 s, whose z component is sin 90° =
        // 1.
        Add<LTRotateBy>(wheel, "axis", axis, "amount", 90f, "time", 1f, "loopCount", 2, "pingPongLoop", true, "loopClamp", true).PlayTween();
        Play(1.5f);
        Assert.Equal(Quaternion.AngleAxis(135f, axis).z, wheel.transform.rotation.z, 4);
        Play(0.5f);
        Assert.Equal(1f, wheel.transform.rotation.z, 4);
    }

    [Fact]
    public void ScaleByWithPlayOnStartPlaysAtTheFirstFrameAndWithoutItWaitsForPlayTween() {
        GameObject started = new GameObject("started");
        GameObject idle = new GameObject("idle");
        Add<LTScaleBy>(started, "amount", new Vector3(0.5f, 0.5f, 0f), "time", 1f, "playOnStart", true);
        LTScaleBy scaleBy = Add<LTScaleBy>(idle, "amount", new Vector3(0.5f, 0.5f, 0f), "time", 1f);
        // The started object plays from the first frame's Start: 1 + 0.5 × 0.5 = 1.25 on x and y,
        // while the zero z amount leaves z at 1.
        Play(0.5f);
        Assert.Equal(new Vector3(1.25f, 1.25f, 1f), started.transform.localScale);
        Assert.Equal(new Vector3(1f, 1f, 1f), idle.transform.localScale);
        scaleBy.PlayTween();
        Play(1f);
        Assert.Equal(new Vector3(1.5f, 1.5f, 1f), idle.transform.localScale);
    }

    [Fact]
    public void AfterResetATweenIsHalfWayAtHalfItsTime() {
        LTScaleBy scaleBy = new GameObject("balloon").AddComponent<LTScaleBy>();
        typeof(LTScaleBy).GetMethod("Reset", Fields).Invoke(scaleBy, null);
        Set(scaleBy, "amount", new Vector3(0.5f, 0.5f, 0f), "time", 1f).PlayTween();
        Play(0.5f);
        Assert.Equal(new Vector3(1.25f, 1.25f, 1f), scaleBy.transform.localScale);
    }
}
