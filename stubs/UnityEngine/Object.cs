// Stand-in for Unity's UnityEngine.Object: Destroy, DontDestroyOnLoad, and a destroyed object that equals null.
namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public static void Destroy(Object obj)
        {
            if (obj == null)
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (go != null)
            {
                GameObject.all.Remove(go);
                foreach (MonoBehaviour b in go.components)
                {
                    b.destroyed = true;
                }
            }
            obj.destroyed = true;
        }

        // There are no scenes to load here: every object lives until it is destroyed.
        public static void DontDestroyOnLoad(Object target)
        {
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return this == other as Object;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
