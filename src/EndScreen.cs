/*
 * Chooses one of four newspaper objects for the end scene from GameManager's collectible count and
 * gameOver flag, and provides the main menu and quit buttons.
 */
using UnityEngine;

public class EndScreen : MonoBehaviour
{
    // Start is called before the first frame update
    private void Start()
    {
        gameManager = GameObject.Find("GameManager")
            .GetComponent<GameManager>();

        // Order matters. Caught with one or more items gives index 0, and caught with none gives
        // index 1. Not caught with exactly 7 gives index 2, with 0 to 6 gives index 3, and with
        // more than 7 shows none.
        if (gameManager.collectibleCount > 0 && gameManager.gameOver == true)
        {
            newsPapers[0].SetActive(true);
        }
        else if (gameManager.collectibleCount == 0 && gameManager.gameOver == true)
        {
            newsPapers[1].SetActive(true);
        }
        else if (gameManager.collectibleCount == 7 && gameManager.gameOver == false)
        {
            newsPapers[2].SetActive(true);
        }
        else if (gameManager.collectibleCount < 7 && gameManager.collectibleCount >= 0 
            && gameManager.gameOver == false)
        {
            newsPapers[3].SetActive(true);
        }


    }
    public void MainMenu()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
    }
    public void ExitGame()
    {
        Application.Quit();
    }
    public GameObject[] newsPapers;
    private GameManager gameManager;
}
