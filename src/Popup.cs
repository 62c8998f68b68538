/*
 * Animates a UI element from initialScale and a z rotation of initialRotation back to the scale
 * and rotation it started with. It uses DOTween over animationTime seconds and then raises
 * onComplete.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(RectTransform))]
public class Popup : MonoBehaviour
{
    private RectTransform rectTransform;
    private Vector3 finalScale, finalRotation;

    public bool animateOnStart = true;
    public Vector3 initialScale = Vector3.zero;
    public float initialRotation = -90;
    public float animationTime = 1.5f;

    public UnityEvent onComplete;

    // Start is called before the first frame update
    void Start()
    {
        rectTransform = GetComponent<RectTransform>();
        finalScale = rectTransform.localScale;
        finalRotation = rectTransform.localEulerAngles;
        rectTransform.localScale = initialScale;
        Vector3 rot = rectTransform.localEulerAngles;
        rot.z = initialRotation;
        rectTransform.localEulerAngles = rot;

        if (animateOnStart)
            DoAnimate();
    }

    /// <summary>
    /// This relies on Start having captured the final pose, because before Start rectTransform is
    /// still null.
    /// </summary>
    public void DoAnimate()
    {
        rectTransform.DOScale(finalScale, animationTime);
        // Both tweens share animationTime, so hooking onComplete to the rotation also means the
        // scaling has finished.
        rectTransform.DOLocalRotate(finalRotation, animationTime).OnComplete(() =>
        {
            onComplete.Invoke();
        });
    }
}
