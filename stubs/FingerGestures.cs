// Stand-in for the FingerGestures plug-in's SwipeGesture: what a recognised swipe hands to OnSwipe.
using UnityEngine;

public class SwipeGesture {
    public Vector2 Move;//the swipe's move on the screen
}
