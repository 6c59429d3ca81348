/*
 * Tracks two player objects and keeps a camera centred above them. Awake publishes this component
 * as a static instance, and Start reads both players from InGameManager.gm and caches their
 * transforms. Each frame, Update recomputes the midpoint and distance between the players.
 * LateUpdate then eases the camera toward that midpoint. CameraFollow and CamZoom are alternative
 * camera behaviours that nothing here calls.
 */
using UnityEngine;
using UnityEngine.UI;

public class Movement : MonoBehaviour
{
    [HideInInspector]
    public GameObject box1, box2;
    public float boxSpeed, speedMultiplier, speedIncreaseMilestone;
    [HideInInspector]
    public float speedMilestoneCount, distance;
    public int boxDistance;
    [HideInInspector]
    public Vector3 midpoint;
    private Vector3 cameraDestination;
    public Camera cam;
    [HideInInspector]
    public Transform myCam;
    private Vector3 newCamPos;
    public int platformNumber;
    [HideInInspector]
    public Transform box1Pos, box2Pos;
    [HideInInspector]
    public bool stopBox1, stopBox2;

    public static Movement instance;

    Transform myTransform;

    private float followTimeDelta = 0.8f;
    public float camZoomSize = 10;

    private void Awake() {
        // If several Movement components exist, the last one to run Awake becomes the instance.
        instance = this;
    }

    // Start is called before the first frame update
    public virtual void Start()
    {
        box1 = InGameManager.gm.player1;
        box2 = InGameManager.gm.player2;
        box1Pos = box1.transform;
        box2Pos = box2.transform;
        myTransform = this.transform;
        myCam = cam.transform;
    }

    // Update is called once per frame
    public virtual void Update()
    {
        // Both players must exist before measuring, so midpoint and distance keep their last
        // values until they do.
        if(box1 == null)
        {
            return;
        }
        if(box2 == null)
        {
            return;
        }

        //Solving midpoint between the two boxes
        midpoint = (box1Pos.position + box2Pos.position) / 2;
        distance = (box1Pos.position - box2Pos.position).magnitude;
    }

    /// <summary>
    /// LateUpdate runs after every Update, so the camera uses this frame's midpoint.
    /// </summary>
    private void LateUpdate()
    {
        CameraFollow2();
    }

    public void CameraFollow()
    {
        //Depending on the distance of the boxes, camera zooms in or out
        cameraDestination = midpoint - (myTransform.forward * distance);
        Vector3 temp = new Vector3(myCam.position.x, myCam.position.y + 25, myCam.position.z);
        myCam.position = Vector3.Slerp(temp, cameraDestination, followTimeDelta);

        // Snaps to the destination once within 0.5 units, ending the interpolation.
        if ((cameraDestination - myCam.position).magnitude <= 0.5f)
            myCam.position = cameraDestination;
    }

    public void CameraFollow2() {
        // The target sits 7 units above the midpoint at a fixed depth of -10.
        newCamPos = new Vector3(midpoint.x, midpoint.y + 7f, -10f);
        // The factor scales with frame time, so at 60 fps it is about 0.13 and the camera closes
        // roughly 13% of the remaining gap each frame.
        myCam.position = Vector3.Lerp(myCam.position, newCamPos, 8f * Time.deltaTime);
    }

    public void CamZoom() {
        // Eases the orthographic size toward camZoomSize at a rate of 5 times the frame time.
        cam.orthographicSize = Mathf.Lerp(cam.orthographicSize, camZoomSize, Time.deltaTime * 5);
    }

    
}
