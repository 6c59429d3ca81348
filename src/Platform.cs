/*
 * Scores each platform once when it drops below the players' midpoint, then removes it after it
 * passes a scene object named "Destroy Point". Start looks up shared score and movement state
 * through the static instances of ScoreManager and Movement. Those instances must already exist
 * when a platform starts.
 */
using UnityEngine;

public class Platform : MonoBehaviour
{
    GameObject destructionPoint;
    public bool isMovingYaxis;
    Animator scoreAnim;
    Transform myTransform;
    bool scored;
    Movement movement;
    public int platformScore;
    ScoreManager scoreManager;

    // Start is called before the first frame update
    void Start()
    {
        myTransform = this.transform;
        // Needs a scene object with exactly this name, or the later position check has nothing to
        // read.
        destructionPoint = GameObject.Find("Destroy Point");
        scoreAnim = ScoreManager.instance.scoreText.GetComponent<Animator>();
        movement = Movement.instance.GetComponent<Movement>();
        scoreManager = ScoreManager.instance.GetComponent<ScoreManager>();
    }

    // Update is called once per frame
    void Update()
    {
        // Because of the else-if, the destruction check only runs on frames where no score is
        // added.
        if(myTransform.position.y < movement.midpoint.y && !scored) {
            scoreManager.scoreCount += platformScore;
            scoreAnim.SetTrigger("AddScore");
            // Setting this flag stops the same platform from scoring again.
            scored = true;
        } else if (myTransform.position.y < destructionPoint.transform.position.y)
        {
            // Destroying the platform removes it entirely rather than deactivating it.
            Destroy(gameObject);
        }

        ResetxPos();
    }

    private void ResetxPos() {
        // Children are repositioned only when the platform is inactive and has children.
        if(!this.gameObject.activeInHierarchy && myTransform.childCount > 0) {
            foreach (Transform item in myTransform) {
                if (!isMovingYaxis) {
                    item.position = new Vector3(0, item.position.y, item.position.z);
                }
                else {
                    // For platforms that move on the y axis, the child's y is offset by the
                    // platform's y, so a platform at y 5 with a child at y 2 moves the child to y
                    // 7.
                    item.position = new Vector3(0, myTransform.position.y + item.position.y, item.position.z);
                }
            }
        }
    }
}
