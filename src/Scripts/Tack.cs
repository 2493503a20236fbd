/*
 * Lets a tack be dragged sideways. While the mouse holds it, the pointer's screen x is turned into
 * world space and passed, with this object, to the parent's PlanetSelectScreen.TackMove.
 */
using UnityEngine;

public class Tack : MonoBehaviour 
{
    private bool isDown = false;
	// Use this for initialization
	void Start () 
    {
	}
	
	// Update is called once per frame
	void Update () 
    {
	}

    void OnMouseDown()
    {
        isDown = true;
    }

    void OnMouseUp()
    {
        isDown = false;
    }

    void OnMouseDrag()
    {
        if (isDown)
        {
            Vector3 mPos = new Vector3(Input.mousePosition.x, 0, 0);
            Vector3 worldPos = Camera.main.ScreenToWorldPoint(mPos);
            transform.parent.GetComponent<PlanetSelectScreen>().TackMove(worldPos, gameObject);
        }
    }
}
