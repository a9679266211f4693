// A small replacement for the NGUI calls the game's scripts make: TweenAlpha, EventDelegate,
// UIEventListener and UILabel. It draws nothing.
using System.Collections.Generic;
using UnityEngine;

/// <summary>While enabled, moves value from "from" to "to" over duration seconds, then disables
/// itself and runs onFinished.</summary>
public class TweenAlpha : MonoBehaviour {
    public float from = 1;
    public float to = 1;
    public float duration = 1;
    public float value = 1;
    public List<EventDelegate.Callback> onFinished = new List<EventDelegate.Callback>();
    float elapsed;

    public void ResetToBeginning() {
        elapsed = 0;
        value = from;
    }

    public void PlayForward() {
        enabled = true;
    }

    void Update() {
        elapsed += Time.deltaTime;
        value = from + ( to - from ) * System.Math.Min( elapsed / duration, 1 );
        if( elapsed >= duration ) {
            enabled = false;
            EventDelegate.Execute( onFinished );
        }
    }
}

public static class EventDelegate {
    public delegate void Callback();

    public static void Add( List<Callback> list, Callback callback ) {
        list.Add( callback );
    }

    public static void Execute( List<Callback> list ) {
        foreach( Callback callback in list.ToArray() ) callback();
    }
}

public class UIEventListener : MonoBehaviour {
    public delegate void VoidDelegate( GameObject go );

    public VoidDelegate onClick;

    /// <summary>The listener on go, added where there is none.</summary>
    public static UIEventListener Get( GameObject go ) {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if( listener == null ) listener = go.AddComponent<UIEventListener>();
        return listener;
    }

    /// <summary>The click that NGUI's input delivers.</summary>
    public void OnClick() {
        if( onClick != null ) onClick( gameObject );
    }
}

public class UILabel : MonoBehaviour {
    public string text;
}
