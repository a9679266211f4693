// Stand-in for the Unity engine: resources, sound, animation, sprites and saves, with only the
// members the game's scripts call. There is no audio device and no animator controller.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine {
    public static class Resources {
        /// <summary>Reads Resources/&lt;path&gt; with any extension beside the program; null when absent.</summary>
        public static Object Load( string path, System.Type type ) {
            string dir = Path.Combine( System.AppContext.BaseDirectory, "Resources", Path.GetDirectoryName( path ) );
            if( !Directory.Exists( dir ) ) return null;
            string[] files = Directory.GetFiles( dir, Path.GetFileName( path ) + ".*" );
            if( files.Length == 0 ) return null;
            if( type == typeof( TextAsset ) ) return new TextAsset( File.ReadAllText( files[0] ) );
            if( type == typeof( AudioClip ) ) return new AudioClip { name = Path.GetFileNameWithoutExtension( files[0] ) };
            return null;
        }
    }

    public class TextAsset : Object {
        public string text { get; private set; }

        internal TextAsset( string text ) {
            this.text = text;
        }
    }

    public class AudioClip : Object {
    }

    public class AudioSource : Behaviour {
        /// <summary>Prints the clip's name in place of playing it.</summary>
        public void PlayOneShot( AudioClip clip ) {
            Debug.Log( "sound: " + clip.name );
        }
    }

    /// <summary>A trigger moves the current state to the state of that name at once.</summary>
    public class Animator : Behaviour {
        public float speed = 1;
        string state = "idle";

        public void SetTrigger( string name ) {
            state = name;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo( int layer ) {
            return new AnimatorStateInfo( state );
        }
    }

    public struct AnimatorStateInfo {
        string state;

        internal AnimatorStateInfo( string state ) {
            this.state = state;
        }

        public bool IsName( string name ) {
            return state == name;
        }
    }

    public class SpriteRenderer : Component {
        public Color color = new Color( 1, 1, 1, 1 );
    }

    /// <summary>Kept in PlayerPrefs.json in the working directory, so a save outlives the program.</summary>
    public static class PlayerPrefs {
        const string FILE = "PlayerPrefs.json";
        static Dictionary<string, string> prefs;

        static Dictionary<string, string> Prefs {
            get {
                if( prefs == null )
                    prefs = File.Exists( FILE ) ? JsonSerializer.Deserialize<Dictionary<string, string>>( File.ReadAllText( FILE ) ) : new Dictionary<string, string>();
                return prefs;
            }
        }

        public static string GetString( string key, string defaultValue ) {
            string value;
            return Prefs.TryGetValue( key, out value ) ? value : defaultValue;
        }

        public static void SetString( string key, string value ) {
            Prefs[key] = value;
            File.WriteAllText( FILE, JsonSerializer.Serialize( prefs ) );
        }
    }

    /// <summary>Public fields as JSON.</summary>
    public static class JsonUtility {
        static JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson( object obj ) {
            return JsonSerializer.Serialize( obj, obj.GetType(), options );
        }

        public static T FromJson<T>( string json ) {
            return JsonSerializer.Deserialize<T>( json, options );
        }
    }
}
