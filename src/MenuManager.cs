using UnityEngine;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour
{
    // Start is called before the first frame update
    private void Start()
    {
        // The singleton kept across scenes, whose counts persist between runs.
        gameManager = GameManager.Instance;
    }
    // Update is called once per frame
    private void Update()
    {
        
    }
    public void StartGame()
    {
        // Counts must be cleared before loading, since the manager persists between runs.
        gameManager.ResetCollectible();
        // Scene index 1 is the playable level.
        UnityEngine.SceneManagement.SceneManager.LoadScene(1);
    }
    public void ControlPanel()
    {
        // Swapping the two containers shows one panel at a time.
        MainMenuContainer.SetActive(false);
        ControlPanelContainer.SetActive(true);
    }
    public void LeaveControlPanel()
    {
        ControlPanelContainer.SetActive(false);
        MainMenuContainer.SetActive(true);
    }
    public void ExitGame()
    {
        Application.Quit();
    }
    public Button startButton;
    public Button exitButton;
    private GameManager gameManager;
    //Getting the all menu items in one big container to activate and deactivate efficiently
    [SerializeField]
    private GameObject MainMenuContainer;
    [SerializeField]
    private GameObject ControlPanelContainer;

}
