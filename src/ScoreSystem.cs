/*
 * Keeps a running score whose source is chosen by scoreMode, and other code reaches it through the
 * static instance set in Awake. In the distance modes, Start records the player's starting
 * coordinate on one axis, and Update then adds PerMeterDistanceMultiply for each unit of progress
 * past that baseline. In Time mode, Update starts a clock once IsGameOn is set and adds
 * PerSecondsMultiply for each elapsed second. The two collection modes score only when outside
 * code calls ObjectCollect. OnLoadSocres reads named totals from PlayerPrefs and copies them into
 * the matching MultipleScore slots.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ScoreSystem : MonoBehaviour {
    /// <summary>
    /// The three distance modes read the player's x, y or z and score in Update, Time also scores
    /// in Update, and both collection modes score only through ObjectCollect.
    /// </summary>
    public enum ScoreMode {
        DistanceX, DistanceY, DistanceZ, ObjectCollect, MultipleObjectCollect, Time
    }

    public static ScoreSystem instance;
    public ScoreMode scoreMode;
    public float YourScore;
    /// <summary>
    /// Baseline coordinate for the distance modes, either where the last point was awarded or the
    /// lowest value reached since then.
    /// </summary>
    public float SaveValueOfPos;
    public int collectedObject;
    /// <summary>
    /// Time.time of the last awarded second in Time mode.
    /// </summary>
    public float TimeSaveValue;
    public bool IsGameOn;
    public bool IsTimeStarted;
    /// <summary>
    /// MultipleScore, MultipleScorePerObject and MultipleScoreName are parallel arrays: slot i
    /// holds the total, the per-object amount and the name of one score.
    /// </summary>
    public float[] MultipleScore;
    public float[] MultipleScorePerObject; // If PerObjectValue is not -1 it will use PerObjectValue instread MultipleScorePerObject
    public string[] MultipleScoreName;
    public float PerMeterDistanceMultiply = 1;
    public float PerObjectCollectPoint = 1;
    public float PerSecondsMultiply = 1;
    void Awake() {
        instance = this;
    }

    void Start() {
        if (Player.instance != null) {
            if (scoreMode == ScoreMode.DistanceX || scoreMode == ScoreMode.DistanceY || scoreMode == ScoreMode.DistanceZ) {
                if (scoreMode == ScoreMode.DistanceX) {
                    // Local position is used when the player has a parent, so the baseline is in
                    // the same space that Update later compares against.
                    if (Player.instance.transform.parent != null) {
                        SaveValueOfPos = Player.instance.transform.localPosition.x;
                    } else {
                        SaveValueOfPos = Player.instance.transform.position.x;
                    }
                } else if (scoreMode == ScoreMode.DistanceY) {
                    if (Player.instance.transform.parent != null) {
                        SaveValueOfPos = Player.instance.transform.localPosition.y;
                    } else {
                        SaveValueOfPos = Player.instance.transform.position.y;
                    }
                } else if (scoreMode == ScoreMode.DistanceZ) {
                    if (Player.instance.transform.parent != null) {
                        SaveValueOfPos = Player.instance.transform.localPosition.z;
                    } else {
                        SaveValueOfPos = Player.instance.transform.position.z;
                    }
                }
            }
        }
    }

    void Update() {
        if (scoreMode == ScoreMode.Time) {
            // The first frame with IsGameOn only starts the clock. For example, with the clock at
            // 10.0, a frame at 11.02 adds PerSecondsMultiply and restarts the clock at 11.02, so
            // the 0.02 overshoot is dropped rather than carried.
            if (IsGameOn == true && IsTimeStarted == false) {
                IsTimeStarted = true;
                TimeSaveValue = Time.time;
            } else if (IsTimeStarted == true && IsGameOn == true) {
                if (Time.time - TimeSaveValue >= 1) {
                    YourScore += PerSecondsMultiply;
                    TimeSaveValue = Time.time;
                }
            }
        } else if (scoreMode == ScoreMode.DistanceX || scoreMode == ScoreMode.DistanceY || scoreMode == ScoreMode.DistanceZ) {
            if (Player.instance != null) {
                if (scoreMode == ScoreMode.DistanceX) {
                    if (Player.instance.transform.parent != null) {
                        // Example: with a baseline of 3.0 and the player at 4.2, the gap of 1.2
                        // adds one PerMeterDistanceMultiply and moves the baseline to 4.2. A
                        // 5-unit jump in one frame still adds only one point, a gap between 0 and
                        // 1 changes nothing, and moving back lowers the baseline so that regained
                        // ground scores again.
                        if (Player.instance.transform.localPosition.x - SaveValueOfPos >= 1) {
                            YourScore += PerMeterDistanceMultiply;
                            SaveValueOfPos = Player.instance.transform.localPosition.x;
                        } else if (Player.instance.transform.localPosition.x - SaveValueOfPos < 0) {
                            SaveValueOfPos = Player.instance.transform.localPosition.x;
                        }
                    } else {
                        if (Player.instance.transform.position.x - SaveValueOfPos >= 1) {
                            YourScore += PerMeterDistanceMultiply;
                            SaveValueOfPos = Player.instance.transform.position.x;
                        } else if (Player.instance.transform.position.x - SaveValueOfPos < 0) {
                            SaveValueOfPos = Player.instance.transform.position.x;
                        }
                    }
                } else if (scoreMode == ScoreMode.DistanceY) {
                    // Same rule as the x axis, applied to y.
                    if (Player.instance.transform.parent != null) {
                        if (Player.instance.transform.localPosition.y - SaveValueOfPos >= 1) {
                            YourScore += PerMeterDistanceMultiply;
                            SaveValueOfPos = Player.instance.transform.localPosition.y;
                        } else if (Player.instance.transform.localPosition.y - SaveValueOfPos < 0) {
                            SaveValueOfPos = Player.instance.transform.localPosition.y;
                        }
                    } else {
                        if (Player.instance.transform.position.y - SaveValueOfPos >= 1) {
                            YourScore += PerMeterDistanceMultiply;
                            SaveValueOfPos = Player.instance.transform.position.y;
                        } else if (Player.instance.transform.position.y - SaveValueOfPos < 0) {
                            SaveValueOfPos = Player.instance.transform.position.y;
                        }
                    }

                } else if (scoreMode == ScoreMode.DistanceZ) {
                    // Same rule as the x axis, applied to z.
                    if (Player.instance.transform.parent != null) {
                        if (Player.instance.transform.localPosition.z - SaveValueOfPos >= 1) {
                            YourScore += PerMeterDistanceMultiply;
                            SaveValueOfPos = Player.instance.transform.localPosition.z;
                        } else if (Player.instance.transform.localPosition.z - SaveValueOfPos < 0) {
                            SaveValueOfPos = Player.instance.transform.localPosition.z;
                        }
                    } else {
                        if (Player.instance.transform.position.z - SaveValueOfPos >= 1) {
                            YourScore += PerMeterDistanceMultiply;
                            SaveValueOfPos = Player.instance.transform.position.z;
                        } else if (Player.instance.transform.position.z - SaveValueOfPos < 0) {
                            SaveValueOfPos = Player.instance.transform.position.z;
                        }
                    }
                }
            } else {
                // Logged on every frame while no player exists.
                Debug.LogWarning("Set Player");
            }
        }
    }

    /// <summary>
    /// Returns one value per requested name, in the same order, with 0 for any name never saved.
    /// Each loaded value also overwrites the MultipleScore slot with the same name, so collection
    /// continues from the saved total.
    /// </summary>
    public float[] OnLoadSocres(params string[] scoresName) {
        float[] returnValues = new float[scoresName.Length];

        for (int i = 0; i < scoresName.Length; i++) {
            returnValues[i] = PlayerPrefs.GetFloat(scoresName[i], 0);
            if (MultipleScore != null) {
                for (int a = 0; a < MultipleScoreName.Length; a++) {
                    if (MultipleScoreName[a].Equals(scoresName[i])) {
                        MultipleScore[a] = returnValues[i];
                    }
                }
            }
        }

        return returnValues;
    }

    /// <summary>
    /// In ObjectCollect mode, counts the item and adds PerObjectValue, or PerObjectCollectPoint
    /// when it is -1, then returns YourScore; the name and the save flag are ignored there. In
    /// MultipleObjectCollect mode, it adds to the named slot, optionally saves that slot under its
    /// name, and returns the new total. It returns 0 for the other modes, for an unmatched name, or
    /// when an array is null.
    /// </summary>
    public float ObjectCollect(string yourScoreName, bool setForPlayerPrefs, int PerObjectValue = -1) {
        if (scoreMode == ScoreMode.ObjectCollect) {
            collectedObject++;
            YourScore += PerObjectValue == -1 ? PerObjectCollectPoint : PerObjectValue; // PerObjectValue = -1 -> use variable
            return YourScore;
        } else if (scoreMode == ScoreMode.MultipleObjectCollect) {
            if (MultipleScore != null && MultipleScoreName != null && MultipleScorePerObject != null) {
                // Only the first matching name is updated. The loop runs over
                // MultipleScore.Length, so the name and per-object arrays must be at least that
                // long.
                for (int i = 0; i < MultipleScore.Length; i++) {
                    if (yourScoreName.Equals(MultipleScoreName[i])) {
                        MultipleScore[i] += PerObjectValue == -1 ? MultipleScorePerObject[i] : PerObjectValue; // PerObjectValue = -1 -> use variable
                        if (setForPlayerPrefs) {
                            PlayerPrefs.SetFloat(MultipleScoreName[i], MultipleScore[i]);
                        }
                        Debug.LogWarning("?: " + PlayerPrefs.GetFloat(MultipleScoreName[i]));
                        return MultipleScore[i];
                    }
                }
            } else {
                Debug.LogWarning("Multiple Object Collect Blank");
            }
        }
        return 0;
    }
}
