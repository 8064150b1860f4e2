/*
 * Slides a UI element by a 2D offset in anchored-position space with LeanTween, either forward
 * with PlayTween or backward with PlayTweenReversed. Both read the current anchoredPosition when
 * called and share the duration, delay, loop and easing settings and the onStart event, but each
 * has its own completion event.
 */
using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(RectTransform))]
public class LTMoveByUI : MonoBehaviour {
    [Header("Parameters")]
    [SerializeField]
    private Vector2 amount;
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
    [SerializeField]
    private UnityEvent onCompleteReversed;

    /// <summary>
    /// The Transform property fills this cache on first use, and RequireComponent ensures
    /// GetComponent finds a RectTransform.
    /// </summary>
    private RectTransform m_transform;

    private RectTransform Transform {
        get {
            if (m_transform == null) {
                m_transform = GetComponent<RectTransform>();
            }
            return m_transform;
        }
    }

    public void PlayTween() {
        // The Vector2 sum converts to a Vector3 with z set to 0. From (0, 0) with amount (100, 0)
        // the goal is (100, 0).
        LTDescr tweenMoveByUI = LeanTween.move(Transform, Transform.anchoredPosition + amount, time);
        tweenMoveByUI.setLoopCount(loopCount);
        tweenMoveByUI.setDelay(delay);
        tweenMoveByUI.setEase(easing);
        tweenMoveByUI.setOnStart(() => onStart.Invoke());
        tweenMoveByUI.setOnComplete(() => onComplete.Invoke());
        if (pingPongLoop) {
            tweenMoveByUI.setLoopPingPong();
        }
    }
    public void PlayTweenReversed() {
        // Run after PlayTween has finished, this subtracts the same amount, so (100, 0) returns to
        // (0, 0).
        LTDescr tweenMoveReverseUI = LeanTween.move(Transform, Transform.anchoredPosition - amount, time);
        tweenMoveReverseUI.setLoopCount(loopCount);
        tweenMoveReverseUI.setDelay(delay);
        tweenMoveReverseUI.setEase(easing);
        tweenMoveReverseUI.setOnStart(() => onStart.Invoke());
        tweenMoveReverseUI.setOnComplete(() => onCompleteReversed.Invoke());
        if (pingPongLoop) {
            tweenMoveReverseUI.setLoopPingPong();
        }
    }
    void Start() {
        if (playOnStart) {
            PlayTween();
        }
    }

    void Reset() {
        amount = Vector2.zero;
        time = 0f;
        delay = 0f;
        loopCount = 0;
        pingPongLoop = false;
        easing = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
        playOnStart = false;
    }
}
