/*
 * Grows or shrinks the GameObject by adding an offset to its local scale with LeanTween, with a
 * delay, easing, and start and end events, and sets no loop options.
 */
using UnityEngine;
using UnityEngine.Events;

public class LTScaleBy : MonoBehaviour {
    [Header("Parameters")]
    [SerializeField]
    private Vector3 amount;
    [SerializeField]
    private float time;
    [SerializeField]
    private float delay;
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
        // The goal is the current localScale plus amount: (1, 1, 1) with amount (0.5, 0.5, 0)
        // scales to (1.5, 1.5, 1), and negative parts shrink the object.
        LTDescr tweenScaleBy = LeanTween.scale(gameObject, transform.localScale + amount, time);
        tweenScaleBy.setDelay(delay);
        tweenScaleBy.setEase(easing);
        tweenScaleBy.setOnStart(() => onStart.Invoke());
        tweenScaleBy.setOnComplete(() => onComplete.Invoke());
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
        easing = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
        playOnStart = false;
    }
}
