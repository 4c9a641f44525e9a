using UnityEngine;

public class PlayerController : MonoBehaviour
{
    // Start is called before the first frame update
    private void Start()
    {
        gameManager = GameObject.Find("GameManager")
            .GetComponent<GameManager>();

        playerRb = GetComponent<Rigidbody>();
        // Frozen rotation stops physics from tipping the player capsule.
        playerRb.freezeRotation = true;
    }

    // Update is called once per frame
    private void Update()
    {
        // While paused, input, speed capping and the pause key are all skipped; unpausing is left
        // to the menu.
        if(gameManager.gamePaused == false)
        {
            PlayerInput();
            SpeedCapController();
            PauseGame();
        }
        
    }
    //Run physics based, every physics iteration.
    private void FixedUpdate()
    {
        // Forces are applied in FixedUpdate to match the physics step.
        PlayerMovement();
    }

    private void PauseGame()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            pauseScreen.SetActive(true);
            gameManager.gamePaused= true;
            // Time scale zero halts physics and deltaTime-based timers.
            Time.timeScale = 0;
        }
    }
    /// <summary>
    /// Direct input values connected to physics after Wasd/arrow buttons
    /// </summary>
    private void PlayerInput()
    {
        horizontalInput = Input.GetAxisRaw("Horizontal");
        verticalInput = Input.GetAxisRaw("Vertical");
    }

    /// <summary>
    /// Adds a physics force to the movement. 
    /// </summary>
    private void PlayerMovement()
    {
        moveDirection = orientation.forward * verticalInput + 
            orientation.right * horizontalInput;
        // Normalized so diagonal input is not faster than straight input.
        playerRb.AddForce(moveDirection.normalized * moveSpeed, ForceMode.Force);
    }

    /// <summary>
    /// Y-axis is separated from other axis since it will have the effect of a jump and not a move
    /// Also changed the normalized velocity because of the speed increment of Force Mod and its 
    /// reached max velocity all at ones, resulting of it averagely stayinginside the range.
    /// </summary>
    private void SpeedCapController()
    {
        Vector3 flatVel = new Vector3(playerRb.linearVelocity.x, 0, playerRb.linearVelocity.z);

        // Only horizontal speed is capped, so falling and jumping keep their vertical velocity.
        if (flatVel.magnitude > moveSpeed)
        {
            // At 30 units per second with moveSpeed 25, the flat velocity is scaled back to 25.
            Vector3 limitVel = flatVel.normalized * moveSpeed;
            playerRb.linearVelocity = new Vector3(limitVel.x, playerRb.linearVelocity.y, limitVel.z);
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        if(collision.gameObject.CompareTag("Enemy"))
        {
            gameManager.gameOver = true;
            // Touching an enemy sets gameOver before loading, so the end screen shows the caught
            // outcome.
            UnityEngine.SceneManagement.SceneManager.LoadScene(2);
        }
    }
    [SerializeField]
    private float moveSpeed = 25;
    /// <summary>
    /// These start values are overwritten by the first input read.
    /// </summary>
    private float horizontalInput = 250;
    private float verticalInput = 250;
    public Transform orientation;
    private Vector3 moveDirection;
    private Rigidbody playerRb;
    private GameManager gameManager;
    public GameObject pauseScreen;
}
