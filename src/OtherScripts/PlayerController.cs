/*
 * Drives the player from input each frame. Dead-zoned movement axes become camera-relative
 * rigidbody velocity, the arrow axis turns the camera pivot within a clamped range, and Jump sets
 * upward velocity unless an interaction is in reach. All input is skipped while the
 * DialogueManager reports an active dialogue. Sideways input flips the sprite object by tweening
 * its local Y angle between 30 and 210 degrees, and forward or back input swaps the sprite pose.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    [Header("Components")]
    Animator playerAnim;
    public Rigidbody rb3D;
    DialogueManager dialogueManager;

    [Header("References")]
    public Transform playerSpriteObj;
    public Transform playerCameraPivot;
    public Transform throwSpawnPoint;
    public PlayerInteractions playerInteractions;
    public SpriteRenderer playerSpriteRend;
    /// <summary>
    /// Handle to the running turn tween, kept so that a new turn can stop the old one before
    /// starting.
    /// </summary>
    Coroutine ChangeRotationOverTime_Coroutine;
    Coroutine FireSeed_Coroutine;

    public Sprite[] poses;


    [Header("Prefabs")]
    public int spawnObjectIndex;
    public int maxNumberOfItems;
    public GameObject seedPrefab;
    public GameObject[] treesToSpawn;
    public GameObject[] flowersToSpawn;
    

    [Header("Statistics")]
    public float speed;
    public float rotationSpeed;
    public float jumpPower;

    public bool isFacingRight;

    public bool IsFacingRight {
        get{
            return isFacingRight;
        }
        set{
            // Only a real change starts a tween, so holding a direction every frame does not
            // restart it.
            if(isFacingRight != value){
             
                isFacingRight = value;
                
                if(isFacingRight == true){

                    if(ChangeRotationOverTime_Coroutine != null){
                        StopCoroutine( ChangeRotationOverTime_Coroutine);
                    }
                    print("Rotate right");
                    // 30 and 210 are 180 degrees apart, so facing left shows the sprite turned
                    // fully around.
                    ChangeRotationOverTime_Coroutine = StartCoroutine(ChangeRotationOverTime(30,.2f));

                }else if(isFacingRight == false)
                {

                    
                    if(ChangeRotationOverTime_Coroutine != null){
                        StopCoroutine(ChangeRotationOverTime_Coroutine);
                    }
                    ChangeRotationOverTime_Coroutine = StartCoroutine(ChangeRotationOverTime(210,.2f));
                }
                //Turn Right/Left.
            }
        }
    }

    public bool IsMoving{
        get
        {
            // Exact comparison: any nonzero component, including vertical, counts as moving.
            if(rb3D.velocity == Vector3.zero){
                return false;
            }
            return true;
        }
    }


    void Start()
    {
        playerAnim = GetComponent<Animator>();
        rb3D = GetComponent<Rigidbody>();
        playerInteractions = GetComponent<PlayerInteractions>();
        dialogueManager = FindObjectOfType<DialogueManager>();
    }

    // Update is called once per frame
    void Update()
    {
        Inputs();
    }

    public void Inputs(){
        // MovePlayer is skipped too, so during a dialogue the body keeps whatever velocity it last
        // had.
        if(dialogueManager.isActive){
            return;
        }
        
        
        // Jump shares its button with interactions, so it jumps only when nothing is in reach.
        if(Input.GetButtonDown("Jump") && !playerInteractions.HasInteractionAvailable()){
                Jump();
            }
        
        

        // Dead zone: raw values in [-0.1, 0.1] become 0, so 0.05 of drift reads as 0 while 0.4
        // passes unchanged. The camera axis uses a wider 0.3 zone.
        float playerXInput = Input.GetAxisRaw("Horizontal") >= -.1f && Input.GetAxisRaw("Horizontal") <= .1f ?  0 : Input.GetAxisRaw("Horizontal");
        float playerYInput = Input.GetAxisRaw("Vertical") >= -.1f && Input.GetAxisRaw("Vertical") <= .1f ? 0 : Input.GetAxisRaw("Vertical");

        float cameraRotationInput = Input.GetAxisRaw("HorizontalArrow") >= -.3f && Input.GetAxisRaw("HorizontalArrow") <= .3f ? 0 : Input.GetAxisRaw("HorizontalArrow");

        MovePlayer(new Vector3(playerXInput,0,playerYInput));
        RotatePlayer(cameraRotationInput);
    }



    /// <summary>
    /// Index 0 returns a random tree prefab and 1 a random flower; any other index returns null.
    /// Integer Random.Range excludes its upper bound, so every element can be picked.
    /// </summary>
    public GameObject ReturnCurrentGameObjectSet(){
        switch (spawnObjectIndex)
        {

            case 0 :
                return treesToSpawn[Random.Range(0,treesToSpawn.Length)];
            
            case 1:
                return flowersToSpawn[Random.Range(0,flowersToSpawn.Length)];

            default: return null;

        }
    }

    public void Jump(){
        Vector3 currentVelocity = rb3D.velocity;

        // Only y is replaced, so horizontal momentum is kept.
        currentVelocity.y = jumpPower;
        rb3D.velocity = currentVelocity;
    }

    public void MovePlayer(Vector3 _movementVector){
        if(_movementVector == Vector3.zero){
            playerAnim.Play("PlayerIdle");
        }else
        {
            playerAnim.Play("PlayerMovement");
        }

        // A z of 0 leaves the pose alone, so pure sideways movement keeps the last forward or back
        // sprite.
        if(_movementVector.z > 0){
            print("Walking Forwards");
            SetPose(0);
        }else if(_movementVector.z < 0){
            print("Walking BAckwards");
            SetPose(1);
        }

        if(_movementVector.x < 0){
            IsFacingRight = false;
        }else if(_movementVector.x > 0){
            IsFacingRight = true;
        }
        // Converts the input from pivot space to world space so that forward follows the camera's
        // yaw. Only x and z are written back, which leaves vertical velocity to jumps and gravity.
        _movementVector = playerCameraPivot.TransformDirection(_movementVector);

        //convert to world space
        Vector3 currentVelocity = rb3D.velocity;
        currentVelocity.x = _movementVector.x * speed;
        currentVelocity.z = _movementVector.z * speed;
        rb3D.velocity = currentVelocity;
    }

    public void RotatePlayer(float _rotationInput){
        // Yaw changes by input × rotationSpeed degrees per second, kept independent of frame rate
        // by deltaTime.
        playerCameraPivot.Rotate(new Vector3(0,_rotationInput,0) * rotationSpeed * Time.deltaTime);
        //Making sure to limit the rotation.
        float desiredYAngleRotation = Mathf.Clamp(playerCameraPivot.localEulerAngles.y,15,45);

        //Need to create a variable and store the transform .localEulerAngles inside of it.
        //Then, assign the transform .localEulerAnlges = to the new variable we have.
        // This is because the transform.localEulerAngles property does NOT return a reference value
        Vector3 tempRotationVariable = playerCameraPivot.eulerAngles;
        // The clamped value keeps yaw within 15–45 degrees, so turning past 45 is pulled back to
        // 45 on each frame.
        tempRotationVariable.y = desiredYAngleRotation;
        playerCameraPivot.localEulerAngles = tempRotationVariable;
    }

    public void SetPose(int _pose){
        // poses must hold at least two sprites, because MovePlayer passes 0 and 1.
        playerSpriteRend.sprite = poses[_pose];
    }


    public IEnumerator ChangeRotationOverTime(float _desiredAngle, float _timeToChange){
        
        // Starts from the current angle, so an interrupted tween hands its mid angle to the next
        // one. With a duration of 0.2 s at 60 fps, t grows by about 0.083 per frame and finishes
        // in about 12 frames. SmoothStep clamps t, so an overshoot past 1 still lands exactly on
        // the target.
        float startRotation = playerSpriteObj.localEulerAngles.y;
        
        //Y rotation
        float t = 0f;
        while(t < 1)
        {
            t += Time.deltaTime / _timeToChange;
            Vector3 tempRotationHolder = playerSpriteObj.transform.localEulerAngles;
            tempRotationHolder.y = Mathf.SmoothStep(startRotation, _desiredAngle, t);
            playerSpriteObj.transform.localEulerAngles = tempRotationHolder;
        
            yield return null;
        }
        
        yield return null;
    }

}
