using UnityEngine;

public class WeaponScript : MonoBehaviour
{
    private void Awake()
    {
        gameManager = GameObject.Find("GameManager")
            .GetComponent<GameManager>();
   
    }
    // Update is called once per frame
    private void Update()
    {
        // No shooting while paused.
        if(gameManager.gamePaused == false)
        {
            MyInput();
        }
        
    }
    private void MyInput()
    {
        shooting = Input.GetKeyDown(KeyCode.Mouse0);

        // Needs a ready shot, a fresh click and an equipped weapon.
        if (readyToShoot && shooting && isWeaponEquipped == true)
        {
            ShootBubbleProj();
        }

    }
    //Ray projection from player object to nearby object or projecting the ray farther away. 
    //To later play the result to our proj spawns focal point to make proj fly to target close box or 
    //fly towards the end of the ray
    //Result manages the difference between projectile transform rotaion also make sure the visual 
    //trayctory of the player's cam. Runs after a proj has been shot  
    private void ShootBubbleProj()
    {
        // Cleared first so no second shot fires before ResetShot.
        readyToShoot = false;

        // The ray goes through the screen centre, so shots follow the crosshair.
        Ray viewRay = Camera.ViewportPointToRay(new Vector3(.5f, .5f, 0));
        RaycastHit rayHit;

        Vector3 targetPoint;
        if (Physics.Raycast(viewRay, out rayHit))
        {
            targetPoint = rayHit.point;
        }
        else
        {
            // With nothing hit, aims at a point 7 units along the view ray.
            targetPoint = viewRay.GetPoint(7);
        }
        //Direction and actual whole shot from player logic
        Vector3 directionWithoutPositional = targetPoint - projSpawnPos.position;
        GameObject projectile = Instantiate(projBubble, projSpawnPos.position, Quaternion.identity);
        projectile.transform.forward = directionWithoutPositional.normalized;

        projectile.GetComponent<Rigidbody>().AddForce(directionWithoutPositional.normalized * shootForce,
            ForceMode.Impulse);

        // Extra upward impulse along the camera's up gives an arc.
        projectile.GetComponent<Rigidbody>().AddForce(Camera.transform.up * 
            upwardForce, ForceMode.Impulse);
        if(allowInvoke)
        {
            // Only one reset is queued; allowInvoke stays false until it runs.
            Invoke("ResetShot", timeBetweenShots);
        }
        allowInvoke= false;
        
    }
    private void ResetShot()
    {
        //Allowing shooting and invoking
        readyToShoot= true;
        allowInvoke= true;
    }
    [SerializeField]
    private float shootForce = 2;
    [SerializeField]
    private GameObject projBubble;
    [SerializeField]
    private Transform projSpawnPos;
    [SerializeField]
    private float upwardForce;
    [SerializeField]
    private float timeBetweenShooting;
    [SerializeField]
    private float timeBetweenShots;
    [SerializeField]
    private Camera Camera;
    private GameManager gameManager;

    private bool shooting, allowInvoke = true;
    public bool readyToShoot, isWeaponEquipped;
}
