// Plays the engine's part: a scene with serialized fields and events set as the editor would.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// The tween components keep their serialized fields private, so reflection needs NonPublic as well
// as Instance to reach them.
const BindingFlags Fields = BindingFlags.Instance | BindingFlags.NonPublic;
// The tests show that InvokeMethod calls made while no Invoker exists are dropped, so this is
// created before anything can complete.
new GameObject("Invoker").AddComponent<Invoker>();
GameObject panel = new GameObject("Panel", typeof(CanvasGroup));
// The panel starts fully transparent, so the fade-in runs from 0 to 1.
panel.GetComponent<CanvasGroup>().alpha = 0f;
LTFadeIn fadeIn = Add<LTFadeIn>(panel, "time", 1f, "playOnStart", true);
GameObject label = new GameObject("Label", typeof(RectTransform), typeof(Image));
Add<LTFadeOut>(label, "time", 1f, "delay", 0.5f, "playOnStart", true);
GameObject ghost = new GameObject("Ghost", typeof(SpriteRenderer));
Add<LTFadeOut>(ghost, "time", 2f, "playOnStart", true);
GameObject button = new GameObject("Button", typeof(RectTransform));
// Without playOnStart the slide stays idle until the fade-in's completion schedules it.
LTMoveByUI slide = Add<LTMoveByUI>(button, "amount", new Vector2(0f, 50f), "time", 0.5f);
GameObject cube = new GameObject("Cube");
Add<LTMoveBy>(cube, "amount", new Vector3(0f, 2f, 0f), "time", 0.5f, "loopCount", 2, "pingPongLoop", true, "playOnStart", true);
GameObject wheel = new GameObject("Wheel");
Add<LTRotateBy>(wheel, "axis", new Vector3(0f, 1f, 0f), "amount", 90f, "time", 1f, "delay", 1f, "playOnStart", true);
GameObject balloon = new GameObject("Balloon");
Add<LTScaleBy>(balloon, "amount", new Vector3(0.5f, 0.5f, 0.5f), "time", 1f, "playOnStart", true);
// The fade-in's completion starts the slide half a second later, and the slide's own completion
// plays it back after another half second of game time (false).
On(fadeIn, "onComplete", () => Invoker.InvokeMethod(slide.PlayTween, 0.5f));
On(slide, "onComplete", () => Invoker.InvokeMethod(slide.PlayTweenReversed, 0.5f, false));

// Eighty frames of 0.05 s give 4 s of game time.
for (int frame = 0; frame < 80; frame++) {
    Engine.Tick(0.05f);
}
Console.WriteLine($"""
    Panel alpha {panel.GetComponent<CanvasGroup>().alpha:F2}
    Label alpha {label.GetComponent<Image>().color.a:F2}
    Ghost alpha {ghost.GetComponent<SpriteRenderer>().color.a:F2}
    Button anchoredPosition {button.GetComponent<RectTransform>().anchoredPosition}
    Cube position {cube.transform.position}
    Wheel rotation {wheel.transform.rotation}
    Balloon scale {balloon.transform.localScale}
    """);

static T Add<T>(GameObject gameObject, params object[] fields) where T : Component {
    T component = gameObject.AddComponent<T>();
    // Every component gets a straight-line easing curve from (0,0) to (1,1). It is appended after
    // the caller's pairs, so it would overwrite any easing passed in.
    object[] all = [.. fields, "easing", new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f))];
    // Arguments are read as name and value pairs. A misspelt name makes GetField return null and
    // throws here.
    for (int i = 0; i < all.Length; i += 2) {
        typeof(T).GetField((string)all[i], Fields).SetValue(component, all[i + 1]);
    }
    foreach (string name in new[] { "onStart", "onComplete", "onCompleteReversed" }) {
        On(component, name, () => Console.WriteLine($"{gameObject.name} {name}"));
    }
    return component;
}

// An event name the component does not declare gives null and is skipped, so every object can be
// offered all three event names.
static void On(Component component, string name, UnityAction call) {
    ((UnityEvent)component.GetType().GetField(name, Fields)?.GetValue(component))?.AddListener(call);
}
