// Small replacement for DOTween: linear tweens of scale and rotation, each a behaviour kept across scenes.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public class Tween : MonoBehaviour
    {
        Action<float> apply;
        float duration, elapsed;
        Action onComplete;

        public Tween OnComplete(Action action)
        {
            onComplete = action;
            return this;
        }

        internal static Tween Run(Vector3 from, Vector3 to, float duration, Action<Vector3> set)
        {
            GameObject go = new GameObject("DOTween");
            DontDestroyOnLoad(go);
            Tween tween = go.AddComponent<Tween>();
            (tween.apply, tween.duration) = (done => set(from + (to - from) * done), duration);
            return tween;
        }

        void Update()
        {
            elapsed += Time.deltaTime;
            apply(Math.Min(elapsed / duration, 1));
            if (elapsed < duration)
                return;
            Destroy(gameObject);
            onComplete?.Invoke();
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOScale(this Transform target, Vector3 endValue, float duration) =>
            Tween.Run(target.localScale, endValue, duration, v => target.localScale = v);

        public static Tween DOLocalRotate(this Transform target, Vector3 endValue, float duration) =>
            Tween.Run(target.localEulerAngles, endValue, duration, v => target.localEulerAngles = v);
    }
}
