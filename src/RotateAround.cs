/*
 * Rotates this object about the world x axis through the axis object's position, speed degrees per
 * physics step. If no axis is assigned, it falls back to a child PlayerMove's cylinder.
 */
using UnityEngine;

public class RotateAround : MonoBehaviour
{
    public float speed = 1.0F;
    public GameObject axis;

    private void Start() {
        if (axis == null) {
            //Try to find it
            if (GetComponentInChildren<PlayerMove>() != null) {
                axis = GetComponentInChildren<PlayerMove>().cylinder;
                return;
            }
            Debug.LogError("Cylinder missing"); 
        }
    }
    
    void FixedUpdate()
    {
        transform.RotateAround(axis.transform.position, Vector3.right, speed);
    }
}
