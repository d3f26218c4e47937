/*
 * Hides the selected look that a click turned on.
 */
using UnityEngine;

///道具按钮, 点击后显示选中
public class btnController : MonoBehaviour {
    public GameObject selectedState;

    public void StopSelectedState() {
        selectedState.SetActive(false);
    }
}
