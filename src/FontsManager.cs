/*
 * Shows the stored score in lblScore; addScore adds to the stored score and then refreshes the
 * label.
 */
using UnityEngine;
using UnityEngine.UI;

///分数
public class FontsManager : MonoBehaviour {
    public Text lblScore;

    public void update_lblScore() {
        lblScore.text = DataManager.instance.getNowScore().ToString();
    }

    public void addScore(int score, GameObject cube) {
        DataManager.instance.setNowScore(DataManager.instance.getNowScore() + score);
        update_lblScore();
    }
}
