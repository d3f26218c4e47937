/*
 * Holds the tip texts for the basic controls and each item. setText writes the given text into the
 * Text on the same GameObject, so that object needs one.
 */
using UnityEngine;
using UnityEngine.UI;

///提示文字
public class lblTipsController : MonoBehaviour {
    public string basicControl = "Swipe to push the cubes in; three or more touching cubes of one number merge.";
    public string item01Tips = "Brush: every 4, 8 and 16 is now a 2.";
    public string item02Tips = "Bomb: tap a cube to clear it and its neighbours.";
    public string item03Tips = "Hammer: tap a cube to break it.";
    public string item04Tips = "No item left: new ones come tomorrow.";

    public void setText(string tips) {
        GetComponent<Text>().text = tips;
    }
}
