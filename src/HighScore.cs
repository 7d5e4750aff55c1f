using UnityEngine;
using UnityEngine.UI;

public class HighScore : MonoBehaviour
{
    public DataManager dataManager;
    public Text hScore;

    // Start is called before the first frame update
    void Start()
    {
        dataManager.Load();
        hScore.text = dataManager.data.score.ToString("0");
    }

    // Update is called once per frame
    void Update()
    {

        // Best score tracks the live score upward only, so it never drops.
        if (dataManager.data.score < Player.Score)
        {
            dataManager.data.score = Player.Score;
        }
        hScore.text = dataManager.data.score.ToString("0");

        // Saves on every frame while the player is dead, not just once.
        if (Player.dead)
        {
            dataManager.Save();

        }
    }
}
