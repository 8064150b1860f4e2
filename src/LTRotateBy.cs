/*
 * Rotates the GameObject around an axis by a set number of degrees with LeanTween, with a loop
 * count, ping-pong or clamp looping, a delay, easing, and start and end events. Start plays it
 * once when playOnStart is set.
 */
using UnityEngine;
using UnityEngine.Events;

public class LTRotateBy : MonoBehaviour {
    [Header("Parameters")]
    [SerializeField]
    private Vector3 axis;
    [SerializeField]
    private float amount;
    [SerializeField]
    private float time;
    [SerializeField]
    private float delay;
    [SerializeField]
    private int loopCount;
    [SerializeField]
    private bool pingPongLoop;
    [SerializeField]
    private bool loopClamp;
    [SerializeField]
    private AnimationCurve easing;
    [SerializeField]
    private bool playOnStart;

    [Header("Events")]
    [SerializeField]
    private UnityEvent onStart;
    [SerializeField]
    private UnityEvent onComplete;

    public void PlayTween() {
        LTDescr tweenRotateBy = LeanTween.rotateAround(gameObject, axis, amount, time);
        tweenRotateBy.setLoopCount(loopCount);
        tweenRotateBy.setDelay(delay);
        tweenRotateBy.setEase(easing);
        tweenRotateBy.setOnStart(() => onStart.Invoke());
        tweenRotateBy.setOnComplete(() => onComplete.Invoke());
        if (pingPongLoop) {
            tweenRotateBy.setLoopPingPong();
        }
        // Ping-pong and clamp both set the loop type, so when both flags are on, the clamp call,
        // made last, decides it.
        if (loopClamp) {
            tweenRotateBy.setLoopClamp();
        }
    }

    void Start() {
        if (playOnStart) {
            PlayTween();
        }
    }

    void Reset() {
        // Unity calls Reset when the component is first added or reset from the Inspector menu.
        axis = Vector3.zero;
        amount = 0f;
        time = 0f;
        delay = 0f;
        easing = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
        playOnStart = false;
        loopCount = 0;
        pingPongLoop = false;
        loopClamp = false;
    }
}
