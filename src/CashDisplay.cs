/*
 * Writes the chip and move counts into their labels, checks the chip achievement, and in the
 * tutorial shows a high-score marker once near the end.
 */
using UnityEngine;

public class CashDisplay : MonoBehaviour
{
    public GameObject chips;

    public GameObject hops;
    public UILabel highScore;
    private bool isHighScoreMarker;
    public GameObject highScoreMarker;
    public TextMesh highScoreText;

    public AchievementScript achievement;

    void Start()
    {
        isHighScoreMarker = Global.isTutorial;
        // Enable cash display
        UpdateCash(new Vector3(0f, 0f, 0f));
    }

    public void UpdateCash(Vector3 position)
    {
        chips.GetComponent<UILabel>().text = Global.totalChips.ToString();
        hops.GetComponent<UILabel>().text = Global.currentMoves.ToString();

        achievement.CheckTotalChipsAchievementComplete();

        // The marker appears once, on the first update where currentMoves exceeds totalMove − 5;
        // with totalMove 50, that is at 46 moves. Outside the tutorial isHighScoreMarker starts
        // false, so the marker never shows.
        if (Global.currentMoves > Global.totalMove - 5 && isHighScoreMarker && Global.isTutorial)
        {
            isHighScoreMarker = false;
            // The marker keeps its own x and y and is placed 4 beyond the passed z.
            position = new Vector3(highScoreMarker.transform.position.x, highScoreMarker.transform.position.y, position.z);
            highScoreMarker.transform.position = (position + new Vector3(0f, 0f, 4f));
            int temp = Global.totalMove;
            highScoreText.text = "High score " + temp;
            highScoreMarker.SetActive(true);
        }
    }

    /// <summary>
    /// enable is not read; both labels are shown on every call.
    /// </summary>
    public void setVisiable(bool enable)
    {
        chips.SetActive(true);
        hops.SetActive(true);
    }
}
