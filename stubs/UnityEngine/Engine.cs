// Stand-in for the Unity engine: the scene list, the frame loop and coroutines. Engine is the
// stand-in's own small driver, not a Unity API; the other classes here are Unity's.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine {
    public static class Engine {
        /// <summary>The build settings: scenes[N] builds scene N.</summary>
        public static List<System.Action> scenes = new List<System.Action>();

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<AsyncOperation> loads = new List<AsyncOperation>();
        static List<Routine> routines = new List<Routine>();
        static int frame;

        internal class Routine {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public float wake;
        }

        /// <summary>Destroys every object of the loaded scene, calling OnDestroy, then builds scene index.</summary>
        public static void LoadScene( int index ) {
            foreach( GameObject go in objects ) {
                go.destroyed = true;
                foreach( Component c in go.components ) {
                    c.Call( "OnDestroy" );
                    c.destroyed = true;
                }
            }
            objects.Clear();
            routines.Clear();
            loads.Clear();
            scenes[index]();
        }

        /// <summary>One frame: starts, fixed updates, updates, coroutines, then pending loads.</summary>
        public static void Frame() {
            frame++;
            foreach( string step in new[] { "Start", "FixedUpdate", "Update" } ) {
                List<Behaviour> behaviours = new List<Behaviour>();
                foreach( GameObject go in objects )
                    foreach( Component c in go.components )
                        if( c is Behaviour ) behaviours.Add( (Behaviour)c );
                foreach( Behaviour b in behaviours ) {
                    if( b.destroyed || !b.enabled || !b.gameObject.activeInHierarchy ) continue;
                    if( step != "Start" ) {
                        if( b.started ) b.Call( step );
                    } else if( !b.started ) {
                        b.started = true;
                        b.Call( step );
                    }
                }
            }

            foreach( Routine r in routines.ToArray() ) {
                AsyncOperation op = r.body.Current as AsyncOperation;
                bool ready = op != null ? op.isDone : frame > r.frame && frame * Time.deltaTime >= r.wake;
                if( r.owner.destroyed ) {
                    routines.Remove( r );
                } else if( ready ) {
                    routines.Remove( r );
                    Resume( r );
                }
            }

            foreach( AsyncOperation op in loads.ToArray() ) {
                op.progress = System.Math.Min( op.progress + 0.25f, 1f );
                if( op.progress >= 1f ) {
                    op.isDone = true;
                    LoadScene( op.level );
                }
            }
        }

        internal static void Resume( Routine r ) {
            if( !r.body.MoveNext() ) return;
            WaitForSeconds wait = r.body.Current as WaitForSeconds;
            r.frame = frame;
            r.wake = frame * Time.deltaTime + ( wait == null ? 0 : wait.seconds );
            routines.Add( r );
        }
    }

    public static class Time {
        /// <summary>The fixed step of the frame loop.</summary>
        public static float deltaTime { get { return 0.02f; } }
    }

    public class WaitForSeconds {
        internal float seconds;

        public WaitForSeconds( float seconds ) {
            this.seconds = seconds;
        }
    }

    public class AsyncOperation {
        internal int level;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }

    public enum SystemLanguage { Chinese, ChineseSimplified, ChineseTraditional, English, Unknown }

    public static class Application {
        /// <summary>Progress rises over four frames; then scene index replaces the loaded one.</summary>
        public static AsyncOperation LoadLevelAsync( int index ) {
            AsyncOperation op = new AsyncOperation();
            op.level = index;
            Engine.loads.Add( op );
            return op;
        }

        /// <summary>Read from the process's UI culture, so LANG=zh_CN.UTF-8 gives Chinese.</summary>
        public static SystemLanguage systemLanguage {
            get {
                string lang = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
                return lang == "zh" ? SystemLanguage.Chinese : lang == "en" ? SystemLanguage.English : SystemLanguage.Unknown;
            }
        }
    }
}
