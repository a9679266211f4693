using UnityEngine;

namespace TinyFrameWork
{
    public class GameUtility
    {
        /// <summary>
        /// The first descendant at any depth that Transform.Find(name) finds, so a path such as
        /// "level1/pos0" works too. Null when there is none.
        /// </summary>
        public static Transform FindDeepChild( GameObject parent, string name )
        {
            return FindDeepChild( parent.transform, name );
        }

        static Transform FindDeepChild( Transform parent, string name )
        {
            Transform found = parent.Find( name );
            if( found != null )
                return found;
            foreach( Transform child in parent )
            {
                found = FindDeepChild( child, name );
                if( found != null )
                    return found;
            }
            return null;
        }
    }
}
