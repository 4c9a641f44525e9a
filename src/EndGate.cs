using UnityEngine;

public class EndGate : MonoBehaviour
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
        FinishGame();
    }

    private void OnTriggerEnter(Collider other)
    {
        // Exactly two keys are needed; a count above two shows neither screen.
        if (other.gameObject.CompareTag("Player") && gameManager.keyCollectibleCount == 2)
        {
            leaveScreen.SetActive(true);
            allKeysCollected = true;
        }
        else if (other.gameObject.CompareTag("Player") && gameManager.keyCollectibleCount <2)
        {
            needKeyScreen.SetActive(true);
            
        }
    }
    //In case player is standing on collider resulting in the lost off efecting possible "win" screens and
    //further to not make a "win" screen at all, there is a disativating possibility by walking away.
    //Where the deactivation kicks in.
    private void OnTriggerExit(Collider other)
    {
        // Runs for any collider leaving, not only the player; hides both prompts and disarms E.
        needKeyScreen.SetActive(false);
        leaveScreen.SetActive(false);
        allKeysCollected = false;
    }
    private void FinishGame()
    {
        if (Input.GetKeyDown(KeyCode.E)&& allKeysCollected)
        {
            leaveScreen.SetActive(false);
            // Scene index 2 is the end scene that EndScreen reads its outcome from.
            UnityEngine.SceneManagement.SceneManager.LoadScene(2);
        }
    }
    private GameManager gameManager;
    public GameObject leaveScreen;
    public GameObject needKeyScreen;
    private bool allKeysCollected;
}
