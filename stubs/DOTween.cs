// Stand-in for the DOTween tweening library (DG.Tweening): sequences and the two shortcuts the
// scripts use, linear, on scaled time. Tweens play by themselves: a hidden runner object advances
// them every frame the engine stand-in runs. Each tween takes its start value when it starts.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal float m_Duration;
        internal float m_Elapsed;
        internal bool m_Completed;

        /// <summary>Puts the tween at that time from its start.</summary>
        internal abstract void Goto(float time);
    }

    public class Tweener : Tween
    {
        private readonly Func<float> m_Getter;
        private readonly Action<float> m_Setter;
        private readonly float m_EndValue;
        private float? m_StartValue;

        internal Tweener(Func<float> getter, Action<float> setter, float endValue, float duration)
        {
            m_Getter = getter;
            m_Setter = setter;
            m_EndValue = endValue;
            m_Duration = duration;
            DOTween.Play(this);
        }

        internal override void Goto(float time)
        {
            if (m_StartValue == null)
                m_StartValue = m_Getter();
            var progress = m_Duration <= 0f ? 1f : Mathf.Clamp01(time / m_Duration);
            // Always linear here; DOTween itself defaults to Ease.OutQuad.
            m_Setter(Mathf.Lerp(m_StartValue.Value, m_EndValue, progress));
            m_Completed = progress >= 1f;
        }
    }

    public sealed class Sequence : Tween
    {
        private readonly List<(float at, Tween tween)> m_Items = new List<(float at, Tween tween)>();

        public Sequence Append(Tween tween) => Insert(m_Duration, tween);

        public Sequence Insert(float atPosition, Tween tween)
        {
            DOTween.Playing.Remove(tween);
            m_Items.Add((atPosition, tween));
            m_Duration = Math.Max(m_Duration, atPosition + tween.m_Duration);
            return this;
        }

        internal override void Goto(float time)
        {
            foreach (var (at, tween) in m_Items)
                if (!tween.m_Completed && time >= at)
                    tween.Goto(time - at);
            m_Completed = m_Items.TrueForAll(item => item.tween.m_Completed);
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> Playing = new List<Tween>();
        private static DOTweenComponent s_Runner;

        public static Sequence Sequence()
        {
            var sequence = new Sequence();
            Play(sequence);
            return sequence;
        }

        public static int KillAll()
        {
            var count = Playing.Count;
            Playing.Clear();
            return count;
        }

        internal static void Play(Tween tween)
        {
            if (s_Runner == null)
            {
                s_Runner = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
                UnityEngine.Object.DontDestroyOnLoad(s_Runner.gameObject);
            }
            Playing.Add(tween);
        }

        internal static void Update(float deltaTime)
        {
            foreach (var tween in Playing.ToArray())
            {
                tween.m_Elapsed += deltaTime;
                tween.Goto(tween.m_Elapsed);
                if (tween.m_Completed)
                    Playing.Remove(tween);
            }
        }
    }

    internal class DOTweenComponent : MonoBehaviour
    {
        private void Update() => DOTween.Update(Time.deltaTime);
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
            => new Tweener(() => target.localPosition.y, y =>
            {
                var position = target.localPosition;
                position.y = y;
                target.localPosition = position;
            }, endValue, duration);
    }

    public static class DOTweenModuleUI
    {
        public static Tweener DOFade(this Graphic target, float endValue, float duration)
            => new Tweener(() => target.color.a, a =>
            {
                var color = target.color;
                color.a = a;
                target.color = color;
            }, endValue, duration);
    }
}
