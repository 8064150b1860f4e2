/*
 * Runs a callback after a delay by starting a coroutine on one shared component instance. Awake
 * registers the first instance, OnDestroy clears it, and InvokeMethod silently drops requests
 * while no instance exists.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class Invoker : MonoBehaviour {
    private static Invoker m_instance;

    /// <summary>
    /// With unscaledTime true the wait ignores Time.timeScale, so a timeScale of zero does not hold
    /// the call back.
    /// </summary>
    public static void InvokeMethod(UnityAction method, float delay, bool unscaledTime = true) {
        if (m_instance != null) {
            m_instance.StartCoroutine(m_instance.InvokeMethodInternal(method, delay, unscaledTime));
        }
    }

    void Awake() {
        if (m_instance == null) {
            m_instance = this;
        }
        else {
            Destroy(this);
        }
    }

    void OnDestroy() {
        if (m_instance == this) {
            m_instance = null;
        }
    }

    private IEnumerator InvokeMethodInternal(UnityAction method, float delay, bool unscaledTime) {
        if (unscaledTime) {
            yield return new WaitForSecondsRealtime(delay);
        }
        else {
            yield return new WaitForSeconds(delay);
        }
        if (method != null) {
            method();
        }
    }
}
