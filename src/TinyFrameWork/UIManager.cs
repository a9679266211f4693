using UnityEngine;

namespace TinyFrameWork
{
    /// <summary>
    /// Shows the windows as children of the "UIRoot" object, each named after its WindowID. Window
    /// prefabs are not part of the scripts, so a window is made blank on first use.
    /// </summary>
    public class UIManager : MonoBehaviour
    {
        private static UIManager _instance;

        public static UIManager GetInstance()
        {
            if( _instance == null )
                _instance = FindObjectOfType( typeof( UIManager ) ) as UIManager;
            if( _instance == null )
                _instance = new GameObject( "UIRoot" ).AddComponent<UIManager>();
            return _instance;
        }

        public GameObject ShowWindow( WindowID id )
        {
            GameObject window = GetChild( gameObject, id.ToString() );
            window.SetActive( true );
            GameLogic.Log( "show window " + id );
            return window;
        }

        /// <summary>
        /// Fills the "title" and "msg" labels and the "btn" button, whose click calls onClick.
        /// </summary>
        public void ShowMessageBox( string title, string msg, string btnText, UIEventListener.VoidDelegate onClick )
        {
            GameObject box = ShowWindow( WindowID.WindowID_MessageBox );
            GetLabel( box, "title" ).text = title;
            GetLabel( box, "msg" ).text = msg;
            UILabel btn = GetLabel( box, "btn" );
            btn.text = btnText;
            UIEventListener.Get( btn.gameObject ).onClick = onClick;
            GameLogic.Log( title + ": " + msg );
        }

        /// <summary>
        /// An "ok" button that closes the box.
        /// </summary>
        public void ShowMessageBox( string title, string msg )
        {
            ShowMessageBox( title, msg, TableManager.GetString( "ok" ), ( GameObject go ) => {
                CloseMessageBox();
            } );
        }

        public void CloseMessageBox()
        {
            GetChild( gameObject, WindowID.WindowID_MessageBox.ToString() ).SetActive( false );
        }

        static GameObject GetChild( GameObject parent, string name )
        {
            Transform child = parent.transform.Find( name );
            if( child == null )
            {
                child = new GameObject( name ).transform;
                child.SetParent( parent.transform );
            }
            return child.gameObject;
        }

        static UILabel GetLabel( GameObject parent, string name )
        {
            GameObject go = GetChild( parent, name );
            UILabel label = go.GetComponent<UILabel>();
            if( label == null )
                label = go.AddComponent<UILabel>();
            return label;
        }
    }
}
