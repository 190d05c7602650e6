using UnityEngine;

public class CameraFollow01 : MonoBehaviour
{
    [Header("Set Targets")]
    public Transform lookAtTarget;  //right front
    public Transform target;  //right rear
    public Transform carTransform;

    private amortisseur_01 amortisseur01;

    [Header("Amortisseurs Touch The Ground")]
    public bool amortisseurRR_TouchGround;

    private amortisseur_01 amortisseur02;
    
    public bool amortisseurRL_TouchGround;
    
    
    private amortisseur_01 amortisseur03;

    public bool amortisseurFR_TouchGround;
    
    
    private amortisseur_01 amortisseur04;

    public bool amortisseurFL_TouchGround;

    private CarController_01 CarController01;

    public float smoothSpeedRotation = 6f;
    public float laSmoothSpeedRotation = 4f;
    public float timerSpeed = 10f;
    public float smoothSpeedPosition = 5f;

    [Header("OnTriggerStay FKCameraSwitch")]
    public bool autoFKCameraSwitch;

    [Header("Switch Forward Kinematic to Inverse Kinematic Look At")]
    public bool activeLookAt;
    public Quaternion offsetRotation;

    [Header("Switch Local Position to World Position Target")]
    public bool activeWorldPosition;
    public Vector3 offsetLocalPosition;
    public Vector3 offsetWorldPosition;

    private Vector3 desiredPosition;
    private Quaternion desiredRotation;
    private Vector3 lTargetDir; // debug

    /// <summary>
    /// Every lookup here needs its named object in the scene, or Update and FixedUpdate throw on
    /// the null reference.
    /// </summary>
    void Start ()
    {
        carTransform = GameObject.Find("car01_OK").GetComponent<Transform>();  

        amortisseur01 =  GameObject.Find("amortisseur_RR").GetComponent<amortisseur_01>();
        amortisseur02 =  GameObject.Find("amortisseur_RL").GetComponent<amortisseur_01>();
        amortisseur03 =  GameObject.Find("amortisseur_FR").GetComponent<amortisseur_01>();
        amortisseur04 =  GameObject.Find("amortisseur_FL").GetComponent<amortisseur_01>();

        activeLookAt = true;
        activeWorldPosition = false;

        CarController01 = GameObject.Find("car01_OK").GetComponent<CarController_01>();
    }

    void Update ()
    {
        // amortisseurs Details Active & Desactive
        amortisseurRR_TouchGround = amortisseur01.groundTouch;
        amortisseurRL_TouchGround = amortisseur02.groundTouch;
        amortisseurFR_TouchGround = amortisseur03.groundTouch;
        amortisseurFL_TouchGround = amortisseur04.groundTouch;


        // if all ressorts don't touch the ground ...
        if(!amortisseurRR_TouchGround && !amortisseurRL_TouchGround && !amortisseurFR_TouchGround && !amortisseurFL_TouchGround)
        {
            activeWorldPosition = true;
        }
        else
        {
            activeWorldPosition = false;
        }

        // The switch comes from CarController_01 each frame; while it is set, the camera follows
        // the car's rotation plus offsetRotation instead of looking at lookAtTarget.
        autoFKCameraSwitch = CarController01.fkCameraSwitch;
        
        if (autoFKCameraSwitch)
        {
            activeLookAt = false;
        }
        else
        {
            activeLookAt = true;
        }

    }

    void FixedUpdate()
    {
        //Switch Local Position to World Position Target
        if(activeWorldPosition)
        {
            desiredPosition = target.position + offsetWorldPosition;
        }
        else
        {
            // TransformPoint keeps the offset in the target's frame, so the camera turns with the
            // car; the branch above uses a fixed world offset instead.
            desiredPosition = target.TransformPoint(offsetLocalPosition);
        }
       
        // this part is necessary for "WorldPosition"
        // Camera ride style in example : Test_Scene_SpeedBall

        Vector3 smoothedPosition = Vector3.Lerp(transform.localPosition, desiredPosition, smoothSpeedPosition * Time.deltaTime);
        transform.localPosition = smoothedPosition;

        //Switch Forward Kinematic to Inverse Kinematic Look At
        if (activeLookAt)
        {
            // trying to precisely reproduce the lookat function

            laSmoothSpeedRotation += Time.deltaTime * timerSpeed; //add timerSpeed here for and increase be careful V
            // The look-at speed ramps up by timerSpeed per second but stays between 4 and 20, e.g.
            // at 10 it goes from 4 to 20 in 1.6 seconds.
            laSmoothSpeedRotation = Mathf.Clamp(laSmoothSpeedRotation, 4.0f, 20.0f);
            
            lTargetDir  = lookAtTarget.position - transform.position;
            // The blend starts from localRotation but writes world rotation; these agree only when
            // the camera has no rotated parent.
            transform.rotation = Quaternion.Lerp(transform.localRotation, Quaternion.LookRotation(lTargetDir), laSmoothSpeedRotation * Time.deltaTime);
        }
        else
        {
            // Resetting to 4 makes the next look-at phase start slow again.
            laSmoothSpeedRotation = 4.0f;

            // Version with Offset Rotation
            desiredRotation = carTransform.rotation * offsetRotation;
            Quaternion smoothedRotation = Quaternion.Lerp(transform.localRotation, desiredRotation, smoothSpeedRotation * Time.deltaTime);
            transform.rotation = smoothedRotation;
        }


    }

    // debug
    void OnDrawGizmos()
    { 
        Gizmos.color = Color.cyan;
        Gizmos.DrawSphere(desiredPosition, 0.1f); // blue sphere

        Gizmos.color = Color.yellow; 
        // lTargetDir is a direction, so this sphere is drawn relative to the world origin, not the
        // car.
        Gizmos.DrawSphere(lTargetDir, 0.1f); // yellow sphere
    }
}
