/*
 * Controls a fired projectile. It destroys itself when its lifetime runs out. If it hits a speech
 * bubble first, it stops, moves to the bubble's position and shrinks for two seconds before it is
 * destroyed.
 */
using UnityEngine;

public class ProjectileController : MonoBehaviour
{
    private void Awake()
    {
        projRb = GetComponent<Rigidbody>();
        constantForceProj = GetComponent<ConstantForce>();
        // Awake overwrites the serialized lifetime, so each projectile lives 5 seconds.
        currentTime = 5;
    }

    // Update is called once per frame
    private void Update()
    {
        //Destroying the game object if lifetime of the object has been surpassed
        if (aliveTimeCounting)
        {
            currentTime -= Time.deltaTime;
            if (currentTime <= 0)
            {
                Destroy(gameObject);
            }
        }
        if (collided)
        {
            ScaleDownBubble();
        }
    }
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("SpeechBubble"))
        {
            Debug.Log("SpeechBubble hit");
            aliveTimeCounting = false;
            collided = true;
            projRb.linearVelocity = Vector3.zero;
            projRb.angularVelocity = Vector3.zero;
            // Clearing both velocities and turning off the constant force keeps it fixed on the
            // bubble while it shrinks.
            constantForceProj.enabled = false;
            transform.position = collision.gameObject.transform.position;
        }
    }
    private void ScaleDownBubble()
    {
        if (scaleDownTimer > 0)
        {
            scaleDownTimer -= Time.deltaTime;
            // Shrinks by 0.3 per second on each axis, so over 2 seconds the scale drops by about
            // 0.6; a scale of 1 ends near 0.4.
            transform.localScale -= Vector3.one * shrinkValue * Time.deltaTime;
        }
        else
        {
            Destroy(gameObject);
        }
    }
    [SerializeField]
    private Rigidbody projRb;
    [SerializeField]
    private ConstantForce constantForceProj;
   [SerializeField]
    private float currentTime = 3;
    private float shrinkValue = .3f;
    private float scaleDownTimer = 2f;
    private bool aliveTimeCounting = true;
    private bool collided;
}
