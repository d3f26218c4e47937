/*
 * Holds game state on a static instance set in Awake: step and combo round counters and a movement
 * lock flag. A game counts as new when the saved cube list is empty.
 */
using UnityEngine;

///游戏状态: 步数, 连消轮数, 移动锁
public class GameController : MonoBehaviour {
    public static GameController instance;

    public int m_step;
    public int m_round;//连消轮数
    private bool m_locked;

    void Awake() {
        instance = this;
    }

    public bool isLocked() {
        return m_locked;
    }

    public void movingLock() {
        m_locked = true;
    }

    public void movingUnlock() {
        m_locked = false;
    }

    //还没有存档的方块就是新游戏
    public bool isGameStartWithNewGame() {
        return DataManager.instance.StringToCubeJson().Count == 0;
    }
}
