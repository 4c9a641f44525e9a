/*
 * Button handlers for the pause screen. Each one restores normal time scale and clears
 * GameManager's paused flag before resuming, loading the main menu scene, or quitting.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour
{
    // Start is called before the first frame update
    private void Start()
    {
        gameManager = GameObject.Find("GameManager")
            .GetComponent<GameManager>();
    }
    // Update is called once per frame
    private void Update()
    {
        
    }
    public void ContinueGame()
    {
        // A time scale of 1 undoes the freeze set on pause; without it the game would stay
        // stopped.
        Time.timeScale = 1;
        gameManager.gamePaused = false;
        pauseScreen.SetActive(false);
    }
    public void BackToMain()
    {
        Time.timeScale = 1;
        gameManager.gamePaused = false;
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
        pauseScreen.SetActive(false);
    }
    public void ExitGame()
    {
        Time.timeScale = 1;
        gameManager.gamePaused = false;
        Application.Quit();
    }
    public GameObject pauseScreen;
    private GameManager gameManager;
}
