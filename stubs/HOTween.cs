// Replacement for the Holoville HOTween tween library: only what the game calls. HOTween.To moves the named
// properties of its target from their values at the tween's start to the end values, eased in-out sine, a step
// a frame, then sets the end values exactly and calls OnComplete with its parms. The tweens run as coroutines
// of an object in the scene, so a reloaded scene leaves none behind.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween {
    public enum EaseType {
        EaseInOutSine,
    }

    public class TweenEvent {
        public object[] parms;
    }

    public class TweenParms {
        internal List<KeyValuePair<string, Vector3>> props = new List<KeyValuePair<string, Vector3>>();
        internal float delay;
        internal Core.TweenDelegate.TweenCallbackWParms onComplete;
        internal object[] onCompleteParms;

        public TweenParms Prop(string propName, Vector3 endValue) {
            props.Add(new KeyValuePair<string, Vector3>(propName, endValue));
            return this;
        }

        //in-out sine is the one ease the game uses
        public TweenParms Ease(EaseType easeType) {
            return this;
        }

        public TweenParms Delay(float delay) {
            this.delay = delay;
            return this;
        }

        public TweenParms OnComplete(Core.TweenDelegate.TweenCallbackWParms function, params object[] funcParms) {
            onComplete = function;
            onCompleteParms = funcParms;
            return this;
        }
    }

    public static class HOTween {
        private class Runner : MonoBehaviour { }
        private static Runner runner;

        public static void To(object target, float duration, TweenParms parms) {
            if (runner == null || !runner.gameObject) {
                runner = new GameObject("HOTween").AddComponent<Runner>();
            }
            runner.StartCoroutine(run(target, duration, parms));
        }

        private static IEnumerator run(object target, float duration, TweenParms p) {
            if (p.delay > 0) {
                yield return new WaitForSeconds(p.delay);
            }
            PropertyInfo[] props = new PropertyInfo[p.props.Count];
            Vector3[] from = new Vector3[props.Length];
            for (int i = 0; i < props.Length; i++) {
                props[i] = target.GetType().GetProperty(p.props[i].Key);
                from[i] = (Vector3)props[i].GetValue(target);
            }
            for (float t = 0; t < duration; ) {
                yield return null;
                t += Time.deltaTime;
                float eased = (1 - (float)Math.Cos(Math.PI * t / duration)) / 2;
                for (int i = 0; i < props.Length; i++) {
                    props[i].SetValue(target, t < duration ? Vector3.LerpUnclamped(from[i], p.props[i].Value, eased) : p.props[i].Value);
                }
            }
            p.onComplete?.Invoke(new TweenEvent { parms = p.onCompleteParms });
        }
    }
}

namespace Holoville.HOTween.Core {
    public static class TweenDelegate {
        public delegate void TweenCallbackWParms(TweenEvent p_callbackData);
    }
}

//the script only has a using for it; a namespace needs a type to be seen from another assembly
namespace Holoville.HOTween.Plugins.Core {
    internal class ABSTweenPlugin { }
}
