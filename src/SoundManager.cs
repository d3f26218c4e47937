/*
 * Plays swipe, refused-swipe and merge sounds through a static instance set in Awake. The merge
 * round is clamped to the last source: with four sources, round 6 plays mergeSources[3].
 */
using System;
using UnityEngine;

public class SoundManager : MonoBehaviour {
    public static SoundManager instance;

    public AudioSource swipeSource;
    public AudioSource swipeDisableSource;//不能滑动
    public AudioSource[] mergeSources;//连消轮数越多音越高

    void Awake() {
        instance = this;
    }

    public void effect_swipeSource() {
        swipeSource.Play();
    }

    public void effect_swipeSourceDisable() {
        swipeDisableSource.Play();
    }

    public void effect_mergeSource(int round) {
        mergeSources[Math.Min(round, mergeSources.Length - 1)].Play();
    }
}
