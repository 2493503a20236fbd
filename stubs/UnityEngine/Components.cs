// A stand-in for the Unity engine's components that the game uses: no physics, no drawing, no sound.
namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public float gravityScale = 1f;

        /// <summary>
        /// Moves at once here, keeping z; Unity's Rigidbody2D moves during the next physics step.
        /// </summary>
        public void MovePosition(Vector3 position)
        {
            transform.position = new Vector3(position.x, position.y, transform.position.z);
        }
    }

    public class AudioSource : Component
    {
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }
    }

    public class GUIText : Component
    {
        public string text;
        public Color color;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class Sprite
    {
        public Rect rect;
        public float pixelsPerUnit;
    }

    public struct Rect
    {
        public float width;
    }

    // An orthographic camera of size 5 on an 800 x 480 screen: 48 pixels a unit.
    public class Camera : Component
    {
        public static Camera main;

        public Camera()
        {
            if (main == null)
                main = this;
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 centre = transform.position;
            return new Vector3(centre.x + (position.x - 400f) / 48f, centre.y + (position.y - 240f) / 48f, centre.z + position.z);
        }
    }
}
