// Stand-in for the Unity engine's Collider2D: a shape only in name; Engine.Contact reports its contacts.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        /// <summary>The body on this object or the nearest parent, else null.</summary>
        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform node = transform; node; node = node.parent)
                {
                    Rigidbody2D body = node.GetComponent<Rigidbody2D>();
                    if (body)
                    {
                        return body;
                    }
                }
                return null;
            }
        }
    }
}
