/*
 * Scrolls a background layer leftward against its parent in a repeating loop. Start sets tileSize
 * to twice the Background sprite's width in world units. Update moves the layer by a growing
 * offset and resets that offset after a quarter tile.
 */
using UnityEngine;

public class SideScroll : MonoBehaviour 
{
    public float tileSize;
    public float scrollSpeed = 10f;
    public float displacement;
    private Vector3 startPosition;

	// Use this for initialization
	void Start () 
    {
        Transform child = transform.FindChild("Background");
        startPosition = transform.position;
        tileSize = child.GetComponent<SpriteRenderer>().sprite.rect.width / child.GetComponent<SpriteRenderer>().sprite.pixelsPerUnit * 2;
	}
	
	// Update is called once per frame
	void Update () 
    {
        displacement += Mathf.Abs(scrollSpeed * Time.deltaTime);
        // Adding the parent's position keeps the layer moving with its parent.
        transform.position = new Vector3(startPosition.x - displacement + transform.parent.position.x, startPosition.y + transform.parent.position.y, startPosition.z);
        if (displacement > tileSize / 4f)
            displacement = 0f;
	}
}
