/*
 * Bobs an object up and down. It moves at a random speed of 0.5 to 2 units per second and reverses
 * after every 2 units travelled.
 */
using UnityEngine;

public class Wobble : MonoBehaviour 
{
    private float dist = 0f;
    private float speed;

	// Use this for initialization
	void Start () 
    {
        speed = Random.Range(.5f, 2f);
	}
		
	void FixedUpdate () 
    {
        dist += Mathf.Abs(speed * Time.deltaTime);
        if (dist >= 2f)
        {
            dist = 0f;
            speed *= -1f;
        }
        transform.position = new Vector3(transform.position.x, transform.position.y + speed * Time.deltaTime, transform.position.z);
	}
}
