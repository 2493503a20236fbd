/*
 * Shifts the object along x by a given distance and keeps its y and z; the two flags are only
 * stored here.
 */
using UnityEngine;

public class CharacterMove : MonoBehaviour 
{
    public bool turnable = true;
    public bool isOnPanel;

    public void Move(float distance)
    {
        transform.position = new Vector3(transform.position.x + distance, transform.position.y, transform.position.z);
    }
}
