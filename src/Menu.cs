using UnityEngine;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Scene name must match the level's name in the build settings.
    /// </summary>
    public void Play()
    {
        SceneManager.LoadScene("lvl1"); //play button
    }
}
