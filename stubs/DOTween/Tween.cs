// A stand-in for DOTween (DG.Tweening): the tween itself. A tween waits its delay, reads its start
// value, then renders its value at each frame's position through its ease, loop by loop (Restart
// or Yoyo), and calls OnStart, OnComplete and OnKill as it goes. A completed tween is killed,
// unless it is nested in a sequence, which kills it with itself.
using System.Collections.Generic;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    public abstract class Tween
    {
        public object id;
        internal object target;
        public float timeScale = 1f;

        internal TweenCallback onStart;
        internal TweenCallback onComplete;
        internal TweenCallback onKill;
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease easeType;
        internal bool active = true;
        internal bool isPlaying = true;
        internal bool isSequenced;
        internal bool startupDone;
        internal bool isComplete;
        internal float elapsed;
        int renderedLoop = -1;

        internal Tween()
        {
            DOTween.Add(this);
        }

        // The length of one loop.
        internal abstract float duration { get; }

        // The whole length, delay and every loop included; infinite loops play once inside a sequence.
        internal float fullDuration
        {
            get { return delay + duration * (loops < 0 ? 1 : loops); }
        }

        // Called once, when the delay is over: a tweener reads its start value here.
        internal abstract void Startup();

        // Shows the tween at a position (0 to duration) of the given loop.
        internal abstract void Render(int loop, float position, bool backward);

        internal void Update(float deltaTime)
        {
            Goto(elapsed + deltaTime * timeScale);
        }

        // Moves the tween to a time counted from its start, delay included, calling OnStart when it
        // first passes the delay and OnComplete when it reaches the end of its last loop. A time
        // before the delay shows a started tween at its start again.
        internal void Goto(float time)
        {
            elapsed = time;
            if (time < delay)
            {
                if (startupDone)
                {
                    isComplete = false;
                    RenderLoop(0, 0f);
                }
                return;
            }
            if (!startupDone)
            {
                startupDone = true;
                Startup();
                if (onStart != null)
                    onStart();
                if (!active)
                    return;
            }
            float length = duration;
            int loop;
            float position;
            if (length <= 0f)
            {
                loop = loops < 0 ? 0 : loops;
                position = 0f;
            }
            else
            {
                loop = (int)((time - delay) / length);
                position = time - delay - loop * length;
            }
            bool finished = loops >= 0 && loop >= loops;
            if (finished)
            {
                loop = loops - 1;
                position = length;
            }
            if (!finished)
                isComplete = false;
            if (renderedLoop >= 0 && loop > renderedLoop)
                RenderLoop(renderedLoop, length);
            RenderLoop(loop, position);
            if (finished && !isComplete && active)
            {
                isComplete = true;
                isPlaying = false;
                if (onComplete != null)
                    onComplete();
                if (!isSequenced)
                    Kill(false);
            }
        }

        void RenderLoop(int loop, float position)
        {
            renderedLoop = loop;
            Render(loop, position, loopType == LoopType.Yoyo && loop % 2 == 1);
        }

        internal void Complete()
        {
            if (!active || loops < 0 || isComplete)
                return;
            Goto(fullDuration);
        }

        internal void Kill(bool complete)
        {
            if (!active)
                return;
            if (complete)
            {
                Complete();
                if (!active)
                    return;
            }
            active = false;
            isPlaying = false;
            DOTween.Remove(this);
            OnKilled();
            if (onKill != null)
                onKill();
        }

        internal virtual void OnKilled()
        {
        }
    }

    // A tween of one value from its start to its end.
    public abstract class Tweener : Tween
    {
        internal float tweenDuration;

        internal Tweener()
        {
            easeType = Ease.OutQuad;
        }

        internal override float duration
        {
            get { return tweenDuration; }
        }

        internal override void Render(int loop, float position, bool backward)
        {
            float time = backward ? tweenDuration - position : position;
            float eased = tweenDuration > 0f ? EaseCurves.Evaluate(easeType, time / tweenDuration) : (backward ? 0f : 1f);
            Apply(eased);
        }

        // Sets the value at an eased position (0 at the start, 1 at the end; beyond for overshoots).
        internal abstract void Apply(float easedPosition);
    }

    // Tweens and callbacks placed on one timeline, played as one tween.
    public sealed class Sequence : Tween
    {
        sealed class Item
        {
            public float at;
            public Tween tween;
        }

        readonly List<Item> items = new List<Item>();
        float lastStart;
        int lastLoop = -1;

        internal Sequence()
        {
            easeType = Ease.Linear;
        }

        internal override float duration
        {
            get
            {
                float length = 0f;
                foreach (Item item in items)
                    if (item.at + item.tween.fullDuration > length)
                        length = item.at + item.tween.fullDuration;
                return length;
            }
        }

        internal void Add(float at, Tween tween)
        {
            DOTween.Remove(tween);
            tween.isSequenced = true;
            tween.elapsed = -1f;
            items.Add(new Item { at = at, tween = tween });
            lastStart = at;
        }

        internal void Join(Tween tween)
        {
            Add(lastStart, tween);
        }

        internal override void Startup()
        {
        }

        internal override void Render(int loop, float position, bool backward)
        {
            float length = duration;
            if (loop != lastLoop)
            {
                if (lastLoop >= 0 && loopType == LoopType.Restart)
                    for (int i = items.Count - 1; i >= 0; i--)
                        if (items[i].tween.elapsed >= 0f)
                            items[i].tween.Goto(-1f);
                lastLoop = loop;
            }
            float time = backward ? length - position : position;
            if (length > 0f)
                time = EaseCurves.Evaluate(easeType, time / length) * length;
            for (int n = 0; n < items.Count; n++)
            {
                Tween tween = items[backward ? items.Count - 1 - n : n].tween;
                float local = time - items[backward ? items.Count - 1 - n : n].at;
                // Before its delay ends a tween stands at its start; after its end, at its end.
                // One that has not moved since the last frame is left alone, so that it does not
                // undo a later tween of the same value.
                if (local < tween.delay)
                    local = -1f;
                else if (local > tween.fullDuration)
                    local = tween.fullDuration;
                if (tween.active && local != tween.elapsed)
                    tween.Goto(local);
            }
        }

        internal override void OnKilled()
        {
            foreach (Item item in items)
                item.tween.active = false;
        }
    }
}
