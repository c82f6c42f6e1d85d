// Stand-in for the Unity engine's UnityEngine.Object; no engine runs here.
namespace UnityEngine
{
    /// <summary>
    /// Base of everything the engine owns. A destroyed object equals null and converts to false.
    /// </summary>
    public class Object
    {
        internal bool isDestroyed;

        public virtual string name { get; set; }

        internal virtual bool isAlive => !isDestroyed;

        public static bool operator ==(Object x, Object y)
        {
            bool xIsNull = x is null || !x.isAlive;
            bool yIsNull = y is null || !y.isAlive;
            return xIsNull || yIsNull ? xIsNull && yIsNull : ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) => !(x == y);

        public static implicit operator bool(Object exists) => exists != null;

        public override bool Equals(object other) => ReferenceEquals(this, other);

        public override int GetHashCode() => base.GetHashCode();

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(GameObject obj) => Engine.Destroy(obj);

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) => Engine.Instantiate(original, position, rotation);
    }
}
