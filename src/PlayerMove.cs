/*
 * On each physics step, moves the player sideways from the Horizontal axis and clamps world x
 * within plus or minus edge. Forward motion comes from rotating the parent about the cylinder,
 * Speed degrees per step.
 */
using UnityEngine;

public class PlayerMove : MonoBehaviour
{
    public float Speed;
    public float sideSpeed;
    public float edge;
    public GameObject cylinder;

    private void FixedUpdate()
    {
        //Get horizontal movement
        float value = Input.GetAxis("Horizontal");
       
        Vector3 dir = new Vector3(value, 0.0f, 0.0f);
        //Move left or right
        transform.Translate(dir * sideSpeed * Time.deltaTime, Space.Self);

        if (transform.position.x > edge)
        {
            // The position is set 0.01 inside the bound, so the next step's comparison starts
            // within range.
            transform.position = new Vector3(edge-0.01f, transform.position.y, transform.position.z);
        }
        if (transform.position.x < -edge)
        {
            transform.position = new Vector3(-edge+0.01f, transform.position.y, transform.position.z);
        }

        //Forward movement is rotating parent axis
        transform.parent.transform.RotateAround(cylinder.transform.position, Vector3.right, Speed);
    }
}
