using UnityEngine;

public class Rotation_UI : MonoBehaviour
{
    public float rotatingSpeed;

    // Update is called once per frame
    void Update()
    {
        // The speed is in degrees per second about Z. Because it scales with deltaTime, the
        // rotation halts while the game is paused.
        transform.Rotate(0, 0, rotatingSpeed * Time.deltaTime);
    }
}
