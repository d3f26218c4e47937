/*
 * Holds the UI Text labels and copies game values into them on request. Each update or set method
 * reads one value from DataManager.instance or GameController.instance and writes its text form
 * into one label. Nothing is refreshed automatically, so a caller must call the matching method
 * after the value changes.
 */
using UnityEngine;
using UnityEngine.UI;

///界面上的文字
public class lblManager : MonoBehaviour {
    public Text lblBestTips;//最佳连消
    public Text lblStep;
    public Text lblLevel;
    public Text lblTarget;
    public Text lbltxtitem01;//道具剩余数
    public Text lbltxtitem02;
    public Text lbltxtitem03;
    public Text lblCombo;
    public Text lblAddScore;
    public Text lblLevelTips;//levelpassedLayer上
    public GameObject lblTips;

    public void updatelblBestTips() {
        lblBestTips.text = DataManager.instance.getBestCombo().ToString();
    }

    public void updateStep() {
        lblStep.text = GameController.instance.m_step.ToString();
    }

    public void updateLevel() {
        lblLevel.text = DataManager.instance.level_get().ToString();
    }

    public void updateTarget() {
        lblTarget.text = DataManager.instance.getTargetScore().ToString();
    }

    public void update_lbltxtitem01() {
        lbltxtitem01.text = DataManager.instance.getItemNum01().ToString();
    }

    public void update_lbltxtitem02() {
        lbltxtitem02.text = DataManager.instance.getItemNum02().ToString();
    }

    public void update_lbltxtitem03() {
        lbltxtitem03.text = DataManager.instance.getItemNum03().ToString();
    }

    /// <summary>
    /// The combo label shows GameController's m_round, not the stored best combo that
    /// updatelblBestTips shows.
    /// </summary>
    public void setCombo() {
        lblCombo.text = GameController.instance.m_round.ToString();
    }

    /// <summary>
    /// String concatenation turns the number into text, so a score of 6 shows as "+6".
    /// </summary>
    public void setlblAddScore(int score) {
        lblAddScore.text = "+" + score;
    }

    /// <summary>
    /// Level 2 shows as "Level 2".
    /// </summary>
    public void updatelblLevelTips() {
        lblLevelTips.text = "Level " + DataManager.instance.level_get();
    }
}
