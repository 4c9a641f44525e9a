using UnityEngine;

public class GameManager : MonoBehaviour
{

    private void Awake()
    {
        player = GameObject.Find("Player");
        // A second manager loaded with a later scene destroys itself, keeping the first one's
        // counts.
        if(Instance != null)//Making a singleton of GameManager to make sure that it persists from
        {                   //scene to scene
            Destroy(gameObject);
            return;
        }
        // Instance is static, so it survives scene loads together with the kept object.
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }
    // Update is called once per frame
    private void Update()
    {
        
    }
    /// <summary>
    /// A simple implementation of a collectible integer that would be set
    /// on specific objects in the scene.
    /// so:
    /// if collectible count == 7 -> win screen/"You found all and lived"
    /// if collectible count < 7 -> You didnt get all encounter go get them "screen"
    /// if Game over -> You died "screen"
    /// </summary>
    public void PlusOneCollectible()
    {
        // The end screen expects seven of these for the best outcome.
        collectibleCount += 1;
    }

    public void PlusKeyCollectible()
    {
        keyCollectibleCount += 1;
    }
    public void ResetCollectible()
    {
        // Both counts return to zero and the run starts not caught.
        keyCollectibleCount = 0;
        collectibleCount= 0;
        gameOver = false;
    }
    public bool gameOver;
    public bool gamePaused;
    public static GameManager Instance;
    private GameObject player;
    public int collectibleCount;
    public int keyCollectibleCount;
}
