/*
 * Writes the level's target score, level times 1000, into the Text on its own GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

///levelpassedLayer上的目标分数
public class lbltargetValue : MonoBehaviour {
    public void updateValue() {
        GetComponent<Text>().text = DataManager.instance.getTargetScore().ToString();
    }
}
