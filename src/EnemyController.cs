/*
 * Moves a NavMeshAgent enemy around a loop of waypoints. GoToSound sends it to a given position
 * and starts a coroutine that sets searching at once and arms the timer after the estimated walk
 * time. While armed, the enemy chases the player within searchRadius until searchTimer runs down
 * from 7. All of this stops while GameManager reports the game as paused.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
public class EnemyController : MonoBehaviour
{
    // Start is called before the first frame update
    private void Start()
    {
        player = GameObject.Find("Player");
        gameManager = GameObject.Find("GameManager")
            .GetComponent<GameManager>();
        agent = GetComponent<NavMeshAgent>();
    }

    // Update is called once per frame
    private void Update()
    {
        if(gameManager.gamePaused == false)
        {
            // A new patrol point is chosen only after the agent has a path and is within 0.5 units
            // of its current point.
            if(agent.pathPending == false && soundHeard == false && searching == false 
            && agent.remainingDistance < 0.5f)
            {
                MoveToDestination();
            }
            if (agent.pathPending == false && soundHeard == false && searching == true
            && agent.remainingDistance < 0.5f)
            {
                SearchForPlayer();
            }
            if(searching == true && timerActive)
            {
                // Subtracts frame time while the timer is armed. Starting from 7, it reaches zero
                // after 7 seconds, then searching ends and the timer resets to 7.
                searchTimer -= Time.deltaTime;
                if(searchTimer>0)
                {
                    searching = true;
                }
                else if(searchTimer <= 0)
                {
                    searching = false;
                    timerActive = false;
                    searchTimer = 7;
                }
            }

        }

    }
    private void MoveToDestination()
    {
        if(moveTarget.Length == 0)
        {
            return;
        }
        agent.destination = moveTarget[destPoint].position;
        // Wraps the index, so with 3 targets the order is 0, 1, 2, 0.
        destPoint = (destPoint+1) % moveTarget.Length;
    }
    public void GoToSound(Vector3 targetLocation)
    {
        soundHeard = true;
        agent.destination = targetLocation;
        // Assumes 3.5 units per second, so a target 14 units away arms the timer after 4 seconds.
        float walkTime = (Vector3.Distance(transform.position, targetLocation)) /3.5f;
        StartCoroutine(StartSearching(walkTime));
    }

    public void SearchForPlayer()
    {
        Debug.Log("inside Searchfunc");
        if(searching == true && timerActive)
        {
            Debug.Log("searching is true");
            // Past 25 units the search is dropped and patrol resumes on a later frame.
            if (Vector3.Distance(gameObject.transform.position, player.transform.position) 
                < searchRadius)
            {
                agent.destination = player.transform.position;
            }
            else
            {
                searching = false;
                soundHeard = false;
                timerActive = false;
                searchTimer = 7;
            }
        }
    }
    private IEnumerator StartSearching(float time)
    {
        Debug.Log("in Coroutine");
        searching = true;
        soundHeard = false;
        yield return new WaitForSeconds(time);
        timerActive = true;

    }
    private GameManager gameManager;
    private float searchRadius=25;
    [SerializeField]
    private float searchTimer =7;
    public Transform[] moveTarget;
    private int destPoint = 0;
    private NavMeshAgent agent;
    private PlayerController playerController;
    [SerializeField]
    private GameObject player;
    private bool timerActive;
    public bool soundHeard;
    public bool searching;

}
