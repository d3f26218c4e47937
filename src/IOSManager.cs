/*
 * Names the five best-combo achievement IDs and reports progress for one through Unity's Social
 * API, passing the result to the callback.
 */
using System;
using UnityEngine;

///appstore成就
public class IOSManager {
    public static IOSManager instance = new IOSManager();

    //最佳连消 3, 5, 7, 9, 11
    public string reword01 = "combo03";
    public string reword02 = "combo05";
    public string reword03 = "combo07";
    public string reword04 = "combo09";
    public string reword05 = "combo11";

    public void uploadChengJiu(string id, double progress, Action<bool> callback) {
        Social.ReportProgress(id, progress, callback);
    }
}
