/*
 * Keeps a local ten-entry score table and a best distance in PlayerPrefs. Each rank entry is
 * stored as roleId_petId_score_day, where day is the day of the month when it was written. On
 * load, any entry from another day is reset to zero, which also resets the best distance.
 * AddRankData keeps the table in descending order.
 */
using UnityEngine;

public class LocalRankManager : MonoBehaviour {
    public static LocalRankManager instance;
    void Awake() {
        instance = this;
        ReadData();
    }

    /// <summary>
    /// The -1 day never equals a real day of the month, so a missing entry is reset on first load.
    /// </summary>
    private static string defaultData = "1_1_0_-1";

    private const int MaxRankCount = 10;

    private int[] m_RankScore = new int[MaxRankCount];

    public int highDistance = 0;

    private void ReadData() {
        for (int i = 1; i <= MaxRankCount; i++) {
            string str = PlayerUtils.GetString("rank" + i, defaultData);

           
            if (int.Parse(str.Split('_')[3]) != System.DateTime.Now.Day) {
                m_RankScore[i - 1] = 0;
                PlayerPrefs.SetString("rank" + i, 1 + "_" + 1 + "_" + 0 + "_" + System.DateTime.Now.Day);
                PlayerPrefs.SetString("highDistance",  MD5Code.Encode("0"));
            } else {
                string str2 = PlayerPrefs.GetString("rank" + i, defaultData);
                int score = int.Parse(str2.Split('_')[2]);

                m_RankScore[i - 1] = score;
            }            
        }
        highDistance = int.Parse(PlayerUtils.GetString("highDistance", "0"));
    }

    public void saveDistance() {
        int distance = int.Parse( PlayerUtils.GetString("highDistance","0"));
        if (Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetGameDistance()) > distance) {
            PlayerPrefs.SetString("highDistance", Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetGameDistance()).ToString());
        }
        highDistance = int.Parse(PlayerPrefs.GetString("highDistance", "0"));
    }

    /// <summary>
    /// True only if the score is not below any stored score; when all entries are zero, any
    /// non-negative score qualifies.
    /// </summary>
    public bool isHighScore(int score) {
        for (int i = 0; i < MaxRankCount; i++) {
            if (score < m_RankScore[i]) {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Example: with scores 50, 40, 30, 0…, adding 35 stops at index 2. Entries 2 through 8 shift
    /// down one slot (rank3 goes to rank4, and so on), and the tenth is dropped. A score not
    /// greater than any entry is not stored.
    /// </summary>
    public void AddRankData(string roleId, string petId, int score) {
        int index = 0;
        for (; index < MaxRankCount; index++) {
            if (score > m_RankScore[index])
                break;
        }
        if (index < MaxRankCount) {
            // Copying from the bottom up moves each entry before the one above overwrites it.
            for (int i = 9; i > index; i--) {
                m_RankScore[i] = m_RankScore[i - 1];
                PlayerPrefs.SetString("rank" + (i + 1), PlayerPrefs.GetString("rank" + i, defaultData));
               
            }
            m_RankScore[index] = score;
            PlayerPrefs.SetString("rank" + (index + 1), roleId + "_" + petId + "_" + score + "_" + System.DateTime.Now.Day);
        }
    }

    public bool isHighDistance(int distance) {
        return distance > int.Parse(PlayerPrefs.GetString("highDistance","0"));
    }
}
