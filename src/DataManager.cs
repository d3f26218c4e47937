/*
 * Keeps the save and records in PlayerPrefs under fixed keys: the cube layout as a JSON list,
 * steps, score, level, the daily item counts, best combo, shown flags and achievements. A missing
 * int key reads as 0, except level, which starts at 1. The target score is derived from the level,
 * and isLevelPassed both checks the score and advances the level.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// One entry per distinct cube object name, paired with that cube's tag.
/// </summary>
public class CubeJson {
    public string key_cube;//方块的名字 cube_(_m_n_)(Clone)
    public string value_cube_tag;
}

///存档和记录, 都放在PlayerPrefs里
public class DataManager {
    public static DataManager instance = new DataManager();

    /// <summary>
    /// A missing key reads as "[]", so an empty list comes back, which GameController treats as a
    /// new game.
    /// </summary>
    public List<CubeJson> StringToCubeJson() {
        return JsonConvert.DeserializeObject<List<CubeJson>>(PlayerPrefs.GetString("cubes", "[]"));
    }

    /// <summary>
    /// Cubes are keyed by name, so two cubes named X tagged nodetype_2 and then nodetype_4 save as
    /// a single entry X with nodetype_4.
    /// </summary>
    public void CubeToStringJson(List<GameObject> cubes) {
        //同名的方块, 后加的(新建的)为准
        Dictionary<string, string> tags = new Dictionary<string, string>();
        foreach (GameObject cube in cubes) {
            tags[cube.name] = cube.tag;
        }
        List<CubeJson> list = new List<CubeJson>();
        foreach (KeyValuePair<string, string> tag in tags) {
            list.Add(new CubeJson { key_cube = tag.Key, value_cube_tag = tag.Value });
        }
        PlayerPrefs.SetString("cubes", JsonConvert.SerializeObject(list));
    }

    public int getStepLeft() {
        return PlayerPrefs.GetInt("step");
    }

    public void setStepLeft(int step) {
        PlayerPrefs.SetInt("step", step);
    }

    public int getNowScore() {
        return PlayerPrefs.GetInt("score");
    }

    public void setNowScore(int score) {
        PlayerPrefs.SetInt("score", score);
    }

    public int level_get() {
        return PlayerPrefs.GetInt("level", 1);
    }

    public void level_set(int level) {
        PlayerPrefs.SetInt("level", level);
    }

    /// <summary>
    /// For example, level 3 gives 3000.
    /// </summary>
    public int getTargetScore() {
        return level_get() * 1000;
    }

    //到了目标分数就进入下一关
    public bool isLevelPassed() {
        if (getNowScore() < getTargetScore()) {
            return false;
        }
        level_set(level_get() + 1);
        return true;
    }

    //每天一次, 三个道具各补到1个
    public void reset_allitem_reword() {
        string today = DateTime.Now.ToString("yyyy-MM-dd");
        if (PlayerPrefs.GetString("itemDay") == today) {
            return;
        }
        PlayerPrefs.SetString("itemDay", today);
        PlayerPrefs.SetInt("item01", 1);
        PlayerPrefs.SetInt("item02", 1);
        PlayerPrefs.SetInt("item03", 1);
    }

    public int getItemNum01() {
        return PlayerPrefs.GetInt("item01");
    }

    public int getItemNum02() {
        return PlayerPrefs.GetInt("item02");
    }

    public int getItemNum03() {
        return PlayerPrefs.GetInt("item03");
    }

    /// <summary>
    /// This subtracts one without a floor, so from 0 the stored count becomes -1.
    /// </summary>
    public void item01_used() {
        PlayerPrefs.SetInt("item01", getItemNum01() - 1);
    }

    public void item02_used() {
        PlayerPrefs.SetInt("item02", getItemNum02() - 1);
    }

    public void item03_used() {
        PlayerPrefs.SetInt("item03", getItemNum03() - 1);
    }

    /// <summary>
    /// Only a strictly higher combo is written; an equal one leaves the record as it is.
    /// </summary>
    public void BestComboChangeOrNot(int combo) {
        if (combo > getBestCombo()) {
            PlayerPrefs.SetInt("bestCombo", combo);
        }
    }

    public int getBestCombo() {
        return PlayerPrefs.GetInt("bestCombo");
    }

    /// <summary>
    /// Flags are stored as the text "true" or "false", defaulting to "false".
    /// </summary>
    public string get512Showed() {
        return PlayerPrefs.GetString("512Showed", "false");
    }

    public void set512Showed(string showed) {
        PlayerPrefs.SetString("512Showed", showed);
    }

    public string get1024Showed() {
        return PlayerPrefs.GetString("1024Showed", "false");
    }

    public void set1024Showed(string showed) {
        PlayerPrefs.SetString("1024Showed", showed);
    }

    public string getHelpShowed() {
        return PlayerPrefs.GetString("helpShowed", "false");
    }

    public void setHelpShowed(string showed) {
        PlayerPrefs.SetString("helpShowed", showed);
    }

    //成就N达成
    public void AddAAchieve(int n) {
        PlayerPrefs.SetInt("achieve" + n, 1);
    }
}
