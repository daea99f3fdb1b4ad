using UnityEngine;

/// <summary>
/// Follows the player in battle scenes and frames the dialog boss while its dialog is on.
/// </summary>
public class CameraControl : MonoBehaviour, IPos
{
    public AudioListener audioListenerObj;

    [HideInInspector]
    private Vector3 offsetBase;
    public float offsetMax, offsetMin;
    private Vector3 lookRotation, offset;
    private float offsetAmount;
    public Camera cam;
    float rotAngle, zoomSpeed;

    //boss that has a atroyer
    public Entity dialogBoss;

    #region Properties
    public Vector3 pos
    {
        get
        {
            return transform.position;
        }
        set
        {
            transform.position = value;
        }
    }

    /// <summary>
    /// Returns the single instance from the Singleton
    /// </summary>
    public static CameraControl inst
    {

        //force a new instance if one doesn't exist
        get
        {
            //make sure instance is assigned
            if (!Instance)
                Instance = FindObjectOfType<CameraControl>();

            //stil null, create a new Singleton

            if (!Instance)
                Instance = Camera.main.gameObject.AddComponent<CameraControl>();

            return Instance;
        }
    }

    /// <summary>
    /// Returns the cam field on the instance, which Awake fills from the same GameObject.
    /// </summary>
    public static Camera activeCamera
    {
        get
        {
            return inst.cam;
        }
    }
    #endregion
    static CameraControl Instance;

    public void SetActiveCamera(Camera c)
    {

    }

    /// <summary>
    /// If the player has moved far enough from the camera, the camera is moveed closer
    /// </summary>
    public static void MoveCloserToPlayer(float maxRange = 15)
	{
		// inst.pos minus offset is the point the camera is following. y is zeroed so only
		// horizontal distance counts.
		Vector3 relativeP = Player.inst.pos - (inst.pos - inst.offset);
		relativeP.y = 0;
		if (relativeP.magnitude > maxRange)
		{
			// Moves only by the excess, leaving the player exactly maxRange away. Example: at a
			// distance of 20 with maxRange 15, it moves 5.
			inst.pos += relativeP.normalized * (relativeP.magnitude - maxRange);
		}
    }

    /// <summary>
    /// inst returns the first CameraControl found. Any other one destroys its whole GameObject, not
    /// just the component.
    /// </summary>
    void Awake()
    {
        //singleton
        if (inst != this) //force use of instance, if another gameobject is with a camercontrol component, use that one instead
        {
            Destroy(gameObject);
            return;
        }

        cam = GetComponent<Camera>(); //primary camera

        // Every camera in the scene is switched off, then only this one is re-enabled. A Camera
        // must sit on this GameObject.
        foreach (var camObj in FindObjectsOfType<Camera>())
        {
            camObj.enabled = false;
        }
        cam.enabled = true;

        // Kept across scene loads, so the camera and its settings persist.
        DontDestroyOnLoad(gameObject);

        // rotAngle is in degrees; the keys below keep it between 5 and 90.
        rotAngle = 10;

        zoomSpeed = 1f;
        offsetAmount = 0.45f;
        offsetBase = new Vector3(0,1f,-0.5f); //Offsets the camera from the player
    }

    void LateUpdate()
    {
        // Outside battle scenes the camera is left where it is.
        if (GameC.isBattleScene)
        {
            if (DialogC.inst.dialogOn && dialogBoss)
            {
                //FOR BOSS ATROCITIES
                Transform t = dialogBoss.transform;
                // Both points are in the boss's local space, so the framing turns with the boss.
                transform.position = t.TransformPoint(new Vector3(2, 2, 5));
                transform.LookAt(t.TransformPoint(new Vector3(3, 1.7f, 0)));
            }
            else
            {
                //FOR ROTATING THE CAMERA
                lookRotation = new Vector3(0, -Mathf.Cos(rotAngle * Mathf.Deg2Rad), Mathf.Sin(rotAngle * Mathf.Deg2Rad));
                // A fixed 0.2 blend per frame, so smoothing speed depends on frame rate.
                transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(lookRotation), 0.2f);

                //rotate optional controlls// keyboard
                if (Input.GetKey(KeyCode.U) && offsetAmount > 0)
                {
                    offsetAmount -= Time.deltaTime * zoomSpeed;
                }
                if (Input.GetKey(KeyCode.I) && offsetAmount < 1)
                {
                    offsetAmount += Time.deltaTime * zoomSpeed;
                }
                if (Input.GetKey(KeyCode.O) && rotAngle < 90)
                {
                    rotAngle += 35 * Time.deltaTime;
                }
                if (Input.GetKey(KeyCode.P) && rotAngle > 5)
                {
                    rotAngle -= 35 * Time.deltaTime;
                }

                //FOR CAMERA FOLLOWING PLAYER
                offset = offsetBase - (((offsetAmount * offsetMax) + ((1f - offsetAmount) * offsetMin)) * lookRotation);

                if (Player.inst)
                {
                    pos = Vector3.Lerp(pos, Player.inst.pos + offset, 0.1f);
                 
                    if (audioListenerObj)
                        audioListenerObj.transform.position = Player.inst.pos + Vector3.up * 5;
                }
            }

        }
    }
}
