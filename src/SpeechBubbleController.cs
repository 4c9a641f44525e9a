using UnityEngine;

public class SpeechBubbleController : MonoBehaviour
{
    // Start is called before the first frame update
    private void Start()
    {
        boxColliderSpeechBubble = GetComponent<BoxCollider>();
        // Enemies are gathered once at start; ones spawned later are never alerted.
        enemyPrefabs = GameObject.FindGameObjectsWithTag("Enemy");
        lookAtTarget = GameObject.Find("Orientation").transform;
        scaleDownTimer = 2;
        gameManager = GameObject.Find("GameManager")
            .GetComponent<GameManager>();
    }
    // Update is called once per frame
    private void Update()
    {
        if(gameManager.gamePaused == false)
        {
            // Timers run only while not paused, so pausing freezes bubble countdowns.
            TrackPlayer();

            //Destroying the game object if lifetime of the object has been surpassed.
            //Destroying it then trigger all functions to manage the behaviour of bubble when timed out
            if (aliveTimeCounting)
            {
                currentTime -= Time.deltaTime;
                if (currentTime <= 0)
                {
                    // An unpopped bubble alerts nearby enemies before it is destroyed.
                    TrackSound();
                    Destroy(gameObject);

                }

            }
            //triggers the funciton that manages the "exploding" behaviour when triigering the boxcollider
            if (collided)
            {
                ScaleDownBubble();
            }
        }
        
    }
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("Projectile"))
        {
            aliveTimeCounting = false;
            collided = true;
            // Disabling the collider stops further hits while it shrinks.
            boxColliderSpeechBubble.enabled = false;
        }
    }

    /// <summary>
    /// Managing the rotateion of speechbubble for enhanced visuals.
    /// </summary>
    private void TrackPlayer()
    {
        transform.LookAt(lookAtTarget);
        // Turning 90 degrees after LookAt aligns the mesh face with the player.
        transform.Rotate(0f, 90f, 0f);
    }

    /// <summary>
    /// Here we manage the scaling of the speech bubble after triggering the "collider" of the bubble.
    /// This will feel more like a heavy impact with the proj hit and the bubble will disappear faster than
    /// the normal scaling down behaviour of time.
    /// </summary>
    private void ScaleDownBubble()
    {
        if (scaleDownTimer > 0)
        {
            scaleDownTimer -= Time.deltaTime;
            // Only Y and Z shrink, 0.6 in total over 2 seconds, leaving X unchanged.
            transform.localScale -= new Vector3(0, 1, 1) * shrinkValue * Time.deltaTime;
        }
        else
        {
            Destroy(gameObject);
        }
    }
    private void TrackSound()
    {
        foreach (GameObject enemy in enemyPrefabs)
        {
            // Only enemies within 25 units of the bubble hear it.
            if (Vector3.Distance(enemy.transform.position, transform.position) < detectRange)
            {
                EnemyController selectedEnemy;
                enemy.TryGetComponent<EnemyController>(out selectedEnemy);
                // Enemies without EnemyController are skipped.
                if (enemy.GetComponent<EnemyController>() != null)
                {
                    selectedEnemy.GoToSound(transform.position);
                }
                
            }
        }
    }
    [SerializeField]
    private bool aliveTimeCounting = true;
    private float scaleDownTimer = 2f;
    private float shrinkValue = .3f;
    private float detectRange= 25;
    [SerializeField]
    private float currentTime = 5;

    private BoxCollider boxColliderSpeechBubble;
    private EnemyController enemyController;
    [SerializeField]
    private GameObject[] enemyPrefabs;
    public Transform lookAtTarget;
    private GameObject enemy;
    private GameManager gameManager;
    [SerializeField]
    private bool collided;
}
