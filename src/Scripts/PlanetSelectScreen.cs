/*
 * Lets the tacks pick a route. TackMove snaps a tack's x to the nearest planet. A click on the
 * screen passes the names of the planets nearest the leftmost and rightmost tacks to
 * GameMaster.StartGame. Children carrying a Tack count as tacks and every other child counts as a
 * planet, so both scans rely on that split.
 */
using UnityEngine;

public class PlanetSelectScreen : MonoBehaviour 
{
    public GameMaster gameMaster;

    public void TackMove(Vector3 worldPos, GameObject tack)
    {
        Transform planet = NearestPlanet(worldPos.x);
        tack.transform.position = new Vector3(planet.position.x, tack.transform.position.y, tack.transform.position.z);
    }

    void OnMouseDown()
    {
        // The leftmost tack gives the first name, whichever tack it is, so the ends of the route
        // follow position and not tack identity.
        float left = float.MaxValue;
        float right = float.MinValue;
        foreach (Transform child in transform)
        {
            if (child.GetComponent<Tack>() == null)
                continue;
            if (child.position.x < left)
                left = child.position.x;
            if (child.position.x > right)
                right = child.position.x;
        }
        gameMaster.StartGame(NearestPlanet(left).name, NearestPlanet(right).name);
    }

    private Transform NearestPlanet(float x)
    {
        Transform nearest = null;
        foreach (Transform child in transform)
        {
            if (child.GetComponent<Tack>() != null)
                continue;
            if (nearest == null || Mathf.Abs(child.position.x - x) < Mathf.Abs(nearest.position.x - x))
                nearest = child;
        }
        return nearest;
    }
}
