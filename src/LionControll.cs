/*
 * Moves the player's lion, the parent of this object, from axis input plus values set by on-screen
 * controls through Move and JumpInput. A one-second delay runs start, which caches the parent, its
 * "Lion" skin child, the rigidbody and the Lion component; until then both update loops return at
 * once. Once GamePlay.GameStart is set, Update turns the lion and FixedUpdate writes the velocity
 * built by Run and jump. Sounds switch on the PlayerVehicle's lionAudioControl.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

public class LionControll : MonoBehaviour {
    public enum AngularDirection
    {
        Left, Right, Default
    };
    
    [System.Serializable]
    public class MoveSettings
    {
        /// <summary>
        /// Move sets currentVel to forwardVel or backwardVel and MoveEnd zeroes it. jumpForwardVel
        /// is added to forward speed, set to 10 on a jump and reduced by downAccel each airborne
        /// physics step.
        /// </summary>
        public float forwardVel = 12;
        public float currentVel;
        public float jumpForwardVel;

        public float backwardVel = 3;
        public float rotateVel = 100;
        public float jumpvel = 1;

        /// <summary>
        /// Length of the downward ray in Grounded, so the parent's origin must sit within this
        /// distance of a collider on the ground layers.
        /// </summary>
        public float distToGrounded = 0.1f;
        public LayerMask ground;
    }
    
    [System.Serializable]
    public class PhysSettings
    {
        public float downAccel = 0.75f;
    }
    
     [System.Serializable]
    public class InputSettings
    {
        public string FORWARD_AXIS = "Vertical";
        public string TURN_AXIS = "Horizontal";
        public string JUMP_AXIS = "Jump";
        /// <summary>
        /// These on-screen values are added to the matching axes in GetInput; jumpAxis stays 1 from
        /// JumpInput until JumpInputDone.
        /// </summary>
        public float forwardAxis;
        public float turnAxis;
        public float jumpAxis;

        /// <summary>
        /// Dead zone: forward and turn input count only when their absolute value exceeds this.
        /// </summary>
        public float inputDelay = 0.1f;

    }
    
    public Quaternion TargetRotation
    {
        get { return targetRotation; }
    }
    
    public MoveSettings moveSetting = new MoveSettings ();
    
    public PhysSettings physSetting = new PhysSettings ();
    public InputSettings inputSetting = new InputSettings ();
    public float attacMode;
    Vector3 velocity = Vector3.zero;
    Quaternion targetRotation;
    private float forwardInput, turnInput, jumpInput;
    private Transform Lion;
    /// <summary>
    /// Set by a jump or an attack and cleared 0.6 s later by jumpedWait. While it is set, Run and
    /// turn leave the current clip alone and close attacks cannot repeat.
    /// </summary>
    private bool attacked;
    Rigidbody rBody;
    private bool startControll;
    Transform LionSkin;
    private Lion lion;
    public lionAudioControl lionaudiocontrol;
    private bool lionRun;

    bool Grounded ()
    {
        return Physics.Raycast (Lion.position, Vector3.down, moveSetting.distToGrounded, moveSetting.ground);
    }

    void Start()
    {
        lionRun = false;
        attacMode = 0f;
        startControll = false;
        StartCoroutine(startDelay());
    }

    void Update()
    {
        if(!startControll)
        {
            return;
        }
        GetInput ();
        if(!GamePlay.GameStart)
        {
            return;
        }
        turn ();
    }

    void FixedUpdate()
    {
        if (!startControll)
        {
            return;
        }
        if (!GamePlay.GameStart)
        {
            return;
        }
        Run ();
        jump ();
        // Assigning the rigidbody velocity replaces it every step, so vertical speed comes only
        // from jump.
        rBody.velocity = Lion.TransformDirection (velocity);
    }

    /// <summary>
    /// Called from startDelay rather than by Unity. It defaults Lion to the parent transform.
    /// </summary>
    void start ()
    {
        attacked = false;

        if (Lion == null) {
            Lion = transform.parent;
        }
        
        LionSkin = Lion.FindChild("Lion");
        
        if (Lion.GetComponent<Rigidbody> ()) {
            rBody = Lion.GetComponent<Rigidbody> ();
        } else {
            Debug.LogError ("The character needs a rigidbody.");
        }

        targetRotation = Lion.rotation;
        lion = GetComponentInParent<Lion>();
    }
    private void Run(){
        // Forward speed is currentVel times input clamped to [-1, 1], plus jump momentum. With
        // currentVel 12, input 1.6 gives 12 and input 0.8 gives 9.6. While Lion_Attack2 plays,
        // only jump momentum remains.
        if (Mathf.Abs(forwardInput) > inputSetting.inputDelay && !LionSkin.GetComponent<Animation>().IsPlaying("Lion_Attack2") )
        {
            // Move
            
            velocity.z = moveSetting.currentVel * Mathf.Clamp(forwardInput, -1, 1) + moveSetting.jumpForwardVel;
            
            // Above 0.5 the run clip plays; input between the dead zone and 0.5, or backward
            // input, plays Lion_backWard.
            if(forwardInput > 0.5f)
            {
                if(!attacked){
                    LionSkin.GetComponent<Animation>().CrossFade("Lion_Run");
                    
                    // The looping run sound starts once per run; lionRun is cleared when forward
                    // input drops to 0.5 or below, or when a stop clears the sound.
                    if(lionRun == true)
                    {
                        return;
                    }
                    lionRun = true;
                    lionaudiocontrol = GetComponent<GamePlay>().PlayerVehicle.GetComponent<lionAudioControl>();
					lionaudiocontrol.lionAudioSource.clip = lionaudiocontrol.lionSound_3;
					lionaudiocontrol.lionAudioSource.loop = true;
					lionaudiocontrol.lionAudioSource.Play();
                }
            }
            else
            {
                if(!attacked){
                    LionSkin.GetComponent<Animation>().CrossFade("Lion_backWard");
                    lionRun = false;
                }
            }
        }
        else
        {
            // Zero velocity
            velocity.z =  0 + moveSetting.jumpForwardVel;
        }
    }

    
    private void turn ()
    {
        if (Mathf.Abs (turnInput) > inputSetting.inputDelay) {
            // Rotation accumulates around world up: rotateVel 100, turnInput 1 and a 0.02 s frame
            // turn the lion 2 degrees.
            targetRotation *= Quaternion.AngleAxis (moveSetting.rotateVel * turnInput * Time.deltaTime , Vector3.up);

            // Turning in place or while moving backward plays the backward clip and clears the
            // audio clip and lionRun, so the next forward run restarts the looping sound.
            if(forwardInput < inputSetting.inputDelay)
            {
                if(!attacked){
                    LionSkin.GetComponent<Animation>().CrossFade("Lion_backWard");
					lionaudiocontrol = GetComponent<GamePlay>().PlayerVehicle.GetComponent<lionAudioControl>();
					lionaudiocontrol.lionAudioSource.clip = null;
					lionRun = false;
                }
            }
        }

        // Applied every frame even without input, so any other rotation of the parent is
        // overwritten.
        Lion.rotation = targetRotation;
    }
    private void jump ()
    {
        // A grounded press starts a leap: upward speed jumpvel, forward boost 10, the attack clip
        // and the attacked window. In the air the final branch decays both: with jumpvel 1 and
        // downAccel 0.75, later steps give 0.25, then -0.5.
        if (jumpInput > 0 && Grounded())
        {
            // jump

            velocity.y = moveSetting.jumpvel;
            lionaudiocontrol = GetComponent<GamePlay>().PlayerVehicle.GetComponent<lionAudioControl>();
			lionaudiocontrol.lionAudioSource.clip = lionaudiocontrol.lionSound_2;
			lionaudiocontrol.lionAudioSource.loop = false;
			lionaudiocontrol.lionAudioSource.Play();
            LionSkin.GetComponent<Animation>().Play();
            LionSkin.GetComponent<Animation>().CrossFade("Lion_Attack");
            attacked = true;
            moveSetting.jumpForwardVel = 10f;
            StartCoroutine(jumpedWait());
        }
        else if (jumpInput == 0 && Grounded ())
        {
            // zero out our velocity.y
            velocity.y = 0;
           
            moveSetting.jumpForwardVel = 0f;
        }
        else
        {
            // decrease velocity.y

            velocity.y -= physSetting.downAccel;
            moveSetting.jumpForwardVel = (moveSetting.jumpForwardVel > 0)?moveSetting.jumpForwardVel - physSetting.downAccel:0;

        }
    }
    
    /// <summary>
    /// Linear scan for the object nearest this transform. It returns null for an empty array and
    /// keeps the first of equal distances.
    /// </summary>
    Transform GetClosestEnemy(GameObject[] enemies)
    {
        Transform tMin = null;
        float minDist = Mathf.Infinity;
        Vector3 currentPos = transform.position;
        foreach (GameObject t in enemies)
        {
            float dist = Vector3.Distance(t.transform.position, currentPos);
            if (dist < minDist)
            {
                tMin = t.transform;
                minDist = dist;
            }
        }
        return tMin;
    }


    public void JumpInput(BaseEventData eventData)
    {
        // The distance to the parking area indexed by totalParked picks the move. Farther than 2.5
        // starts a leap through jumpAxis with attack mode 1; otherwise, if no attack is under way,
        // it starts a standing Attack2 with mode 2.
        float distenceDeer = Vector3.Distance(GetComponent<GamePlay>().parkingArea[GetComponent<GamePlay>().totalParked].transform.position , transform.position);
        Debug.Log(distenceDeer + " " + GetClosestEnemy(GetComponent<GamePlay>().Enemy_).gameObject.name);
        if(distenceDeer > 2.5f)
        {
            inputSetting.jumpAxis = 1;
            lion.attackMode = 1;
            lion.attack();
        }
        else
        {
            if(!attacked){
                lion.attackMode = 2;
                lion.attack();
                attacked = true;
                lionaudiocontrol = GetComponent<GamePlay>().PlayerVehicle.GetComponent<lionAudioControl>();
                lionaudiocontrol.lionAudioSource.clip = lionaudiocontrol.lionSound_1;
                   lionaudiocontrol.lionAudioSource.loop = false;
                lionaudiocontrol.lionAudioSource.Play();
                LionSkin.GetComponent<Animation>().CrossFade("Lion_Attack2");
                StartCoroutine(jumpedWait());
            }
        }
    }
    
    public void JumpInputDone(BaseEventData eventData)
    {
        
        inputSetting.jumpAxis = 0;
    }
    /// <summary>
    /// The same standing attack as the close branch of JumpInput, without the sound.
    /// </summary>
    public void Attack_2(BaseEventData eventData)
    {
        if(!attacked){
            lion.attackMode = 2;
            lion.attack();
            attacked = true;
            LionSkin.GetComponent<Animation>().CrossFade("Lion_Attack2");
            StartCoroutine(jumpedWait());
            
        }
        
    }
    public void Attack_2_done(BaseEventData eventData)
    {
    }
    private void GetInput ()
    {
        

        // Axis and on-screen values are summed, so together they can exceed 1; Run clamps forward
        // input.
        forwardInput = Input.GetAxis (inputSetting.FORWARD_AXIS) + inputSetting.forwardAxis;
        turnInput = Input.GetAxis (inputSetting.TURN_AXIS) + inputSetting.turnAxis;
        jumpInput = Input.GetAxisRaw (inputSetting.JUMP_AXIS) + inputSetting.jumpAxis;

    }
    
    IEnumerator startDelay()
    {
        yield return new WaitForSeconds(1f);
        startControll = true;
        start();
        
    }
    
    public void Move(Vector2 move)
    {
        inputSetting.turnAxis = Input.GetAxis (inputSetting.TURN_AXIS) + move.x;
        // Anything not clearly backward counts as forward with the stick's full magnitude. (0.6,
        // 0.8) gives forward 1 and turn 0.6 at forwardVel. (0, -0.5) gives forward -0.5 at
        // backwardVel 3, so velocity.z is -1.5.
        if(move.y > -0.1f)
        {
            inputSetting.forwardAxis = Input.GetAxis (inputSetting.FORWARD_AXIS) + move.magnitude;
            moveSetting.currentVel = moveSetting.forwardVel;
        }
        else
        {
            inputSetting.forwardAxis = Input.GetAxis (inputSetting.FORWARD_AXIS) + move.y;
            moveSetting.currentVel = moveSetting.backwardVel;
        }
    }
    
    public void MoveEnd()
    {
        // Zeroing currentVel stops forward motion even if keyboard input remains, until Move sets
        // it again.
        inputSetting.forwardAxis = 0;
        inputSetting.turnAxis = 0;
        moveSetting.currentVel = 0;
        LionSkin.GetComponent<Animation>().CrossFade("Lion_Idle");
        lionaudiocontrol = GetComponent<GamePlay>().PlayerVehicle.GetComponent<lionAudioControl>();
		lionaudiocontrol.lionAudioSource.clip = null;
		lionRun = false;
    }
    IEnumerator jumpedWait()
    {
        yield return new WaitForSeconds(0.6f);
        attacked = false;
        
    }
}
