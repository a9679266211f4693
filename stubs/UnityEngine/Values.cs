// Stand-in for the Unity engine: value types and small helpers, with only the members the game's
// scripts call.
namespace UnityEngine {
    public struct Vector3 {
        public float x, y, z;

        public static Vector3 zero { get { return new Vector3( 0, 0, 0 ); } }

        public Vector3( float x, float y, float z ) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +( Vector3 a, Vector3 b ) {
            return new Vector3( a.x + b.x, a.y + b.y, a.z + b.z );
        }

        public static Vector3 operator -( Vector3 a, Vector3 b ) {
            return new Vector3( a.x - b.x, a.y - b.y, a.z - b.z );
        }
    }

    /// <summary>Keeps the Euler angles it was made from; the stand-in does not rotate.</summary>
    public struct Quaternion {
        public Vector3 eulerAngles;

        public static Quaternion identity { get { return new Quaternion(); } }

        public static Quaternion Euler( Vector3 euler ) {
            Quaternion q = new Quaternion();
            q.eulerAngles = euler;
            return q;
        }
    }

    public struct Color {
        public float r, g, b, a;

        public Color( float r, float g, float b, float a ) {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Mathf {
        public static float Max( float a, float b ) {
            return System.Math.Max( a, b );
        }
    }

    public static class Random {
        static System.Random random = new System.Random();

        /// <summary>min included, max left out.</summary>
        public static int Range( int min, int max ) {
            return random.Next( min, max );
        }
    }

    public static class Debug {
        public static void Log( object message ) {
            System.Console.WriteLine( message );
        }
    }
}
