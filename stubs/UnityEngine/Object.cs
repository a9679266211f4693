// Stand-in for the Unity engine: objects, components and transforms, with only the members the
// game's scripts call.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        public string name;
        internal bool destroyed;

        /// <summary>The first such component on an object active in the loaded scene.</summary>
        public static Object FindObjectOfType( System.Type type ) {
            foreach( GameObject go in Engine.objects )
                if( go.activeInHierarchy )
                    foreach( Component c in go.components )
                        if( type.IsInstanceOfType( c ) ) return c;
            return null;
        }

        // As in Unity, a destroyed object equals null.
        public static bool operator ==( Object a, Object b ) {
            bool aliveA = !ReferenceEquals( a, null ) && !a.destroyed;
            bool aliveB = !ReferenceEquals( b, null ) && !b.destroyed;
            return aliveA || aliveB ? ReferenceEquals( a, b ) : true;
        }

        public static bool operator !=( Object a, Object b ) {
            return !( a == b );
        }
    }

    public class GameObject : Object {
        public Transform transform;
        internal List<Component> components = new List<Component>();
        bool active = true;

        public GameObject( string name ) {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            Engine.objects.Add( this );
        }

        public bool activeSelf { get { return active; } }

        internal bool activeInHierarchy {
            get { return active && ( transform.parent == null || transform.parent.gameObject.activeInHierarchy ); }
        }

        public void SetActive( bool value ) {
            // Only the flag changes, and no OnEnable or OnDisable is called, unlike Unity.
            active = value;
        }

        public static GameObject Find( string name ) {
            return Engine.objects.Find( go => go.name == name && go.activeInHierarchy );
        }

        /// <summary>Runs the new component's Awake at once.</summary>
        public T AddComponent<T>() where T : Component, new() {
            T c = new T();
            c.gameObject = this;
            components.Add( c );
            // Awake runs here even on an inactive object; Unity waits until the object is first
            // active.
            c.Call( "Awake" );
            return c;
        }

        public T GetComponent<T>() where T : Component {
            return components.Find( c => c is T ) as T;
        }
    }

    public class Component : Object {
        public GameObject gameObject;
        internal bool started;

        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() where T : Component {
            return gameObject.GetComponent<T>();
        }

        internal void Call( string method ) {
            MethodInfo m = GetType().GetMethod( method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic );
            if( m != null ) m.Invoke( this, null );
        }
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
        /// <summary>Runs to the first yield now; the frame loop resumes it later.</summary>
        public void StartCoroutine( IEnumerator routine ) {
            Engine.Resume( new Engine.Routine { owner = this, body = routine } );
        }
    }

    public class Transform : Component, IEnumerable {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        internal Transform parent;
        List<Transform> children = new List<Transform>();

        // The stand-in has no rotation or scale.
        public Vector3 position {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public void SetParent( Transform newParent ) {
            if( parent != null ) parent.children.Remove( this );
            // localPosition is kept, so the world position moves with the new parent; Unity's
            // SetParent(parent) keeps the world position instead.
            parent = newParent;
            if( parent != null ) parent.children.Add( this );
        }

        /// <summary>A child by name, or a path "a/b" through children, inactive ones included.</summary>
        public Transform Find( string path ) {
            Transform t = this;
            foreach( string part in path.Split( '/' ) ) {
                t = t.children.Find( c => c.gameObject.name == part );
                if( t == null ) return null;
            }
            return t;
        }

        public IEnumerator GetEnumerator() {
            return children.GetEnumerator();
        }
    }
}
