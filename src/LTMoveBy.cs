/*
 * Moves the GameObject by a fixed world-space offset with LeanTween, with optional looping and
 * ping-pong. The target is fixed when PlayTween runs, so each call moves the object relative to
 * wherever it is at that moment.
 */
using UnityEngine;
using UnityEngine.Events;

public class LTMoveBy : MonoBehaviour {
    [Header("Parameters")]
    [SerializeField]
    private Vector3 amount;
    [SerializeField]
    private float time;
    [SerializeField]
    private float delay;
    [SerializeField]
    private int loopCount;
    [SerializeField]
    private bool pingPongLoop;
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
        // The goal is the position plus amount at call time: from (1, 2, 0) with amount (0, 3, 0)
        // it is (1, 5, 0), and a second call after that ends at (1, 8, 0).
        LTDescr tweenMoveBy = LeanTween.move(gameObject, transform.position + amount, time);
        tweenMoveBy.setLoopCount(loopCount);
        tweenMoveBy.setDelay(delay);
        tweenMoveBy.setEase(easing);
        tweenMoveBy.setOnStart(() => onStart.Invoke());
        tweenMoveBy.setOnComplete(() => onComplete.Invoke());
        if (pingPongLoop) {
            tweenMoveBy.setLoopPingPong();
        }
    }

    void Start() {
        if (playOnStart) {
            PlayTween();
        }
    }

    void Reset() {
        amount = Vector3.zero;
        time = 0f;
        delay = 0f;
        loopCount = 0;
        pingPongLoop = false;
        easing = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
        playOnStart = false;
    }
}
