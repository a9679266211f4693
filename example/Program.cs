// Does the engine's part for the game's scripts: builds the scenes that the scripts look up
// (engine scene files are not written) and runs their frames.
// dotnet run --project example -- [scene] [seconds]
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using TinyFrameWork;

public static class Program {

    public static void Main( string[] args ) {
        int scene = args.Length > 0 ? int.Parse( args[0] ) : 0;
        float seconds = args.Length > 1 ? float.Parse( args[1], CultureInfo.InvariantCulture ) : 30;
        Load( scene );
        for( int i = 0; i < Math.Round( seconds / Time.deltaTime ); i++ ) {
            Engine.Frame();
            // The loading screen's sprite, whose alpha follows the load.
            GameObject loading = GameObject.Find( "level1" );
            SpriteRenderer sprite = loading == null ? null : loading.GetComponent<SpriteRenderer>();
            if( sprite != null ) {
                Console.WriteLine( "loading alpha " + sprite.color.a );
            }
        }
        PlayerData data = PlayerData.Instance;
        Console.WriteLine( "date " + data.timeYear + "/" + data.timeMonth + "/" + data.timeWeak + "/" + data.timeDay
            + ", gold " + data.gold + ", office " + data.level );
    }

    /// <summary>Fills the build settings with the two scenes and loads scene index.</summary>
    public static void Load( int index ) {
        Engine.scenes = new List<Action> { MainScene, LoadingScene };
        Engine.LoadScene( index );
    }

    /// <summary>Scene 0. All objects are made before any component, as in a loaded scene.</summary>
    public static void MainScene() {
        GameObject logic = new GameObject( "GameLogic" );
        GameObject ui = new GameObject( "UIRoot" );
        GameObject menu = Child( ui, "UIMainMenu" );
        GameObject level = new GameObject( "level" );
        for( int i = 0; i < 4; i++ ) {
            GameObject office = Child( level, "level" + i );
            office.SetActive( i == 0 );
            for( int p = 0; i > 0 && p < ( i == 3 ? 6 : 4 ); p++ ) {
                Child( office, "pos" + p ).SetActive( false );
            }
        }
        Child( level, "name" );
        GameObject players = new GameObject( "players" );
        List<GameObject> figures = new List<GameObject> { Child( players, "player" ) };
        for( int i = 0; i < 6; i++ ) {
            figures.Add( Child( players, "player" + i ) );
            figures[i + 1].SetActive( false );
        }
        GameObject time = new GameObject( "DontDestryContainer" );
        GameObject sound = new GameObject( "SoundManager" );
        GameObject ad = new GameObject( "AdReward" );

        logic.AddComponent<GameLogic>();
        ui.AddComponent<UIManager>();
        menu.AddComponent<UIMainMenu>();
        level.AddComponent<LevelManager>();
        foreach( GameObject figure in figures ) {
            figure.AddComponent<Animator>();
        }
        players.AddComponent<PlayerController>();
        time.AddComponent<TimeManager>();
        sound.AddComponent<AudioSource>();
        sound.AddComponent<SoundManager>();
        ad.AddComponent<AdReward>();
    }

    /// <summary>Scene 1, the loading screen, which loads scene 0 by itself.</summary>
    public static void LoadingScene() {
        GameObject sprite = new GameObject( "level1" );
        GameObject restart = new GameObject( "RestartGame" );
        sprite.AddComponent<SpriteRenderer>();
        restart.AddComponent<RestartGame>();
    }

    static GameObject Child( GameObject parent, string name ) {
        GameObject child = new GameObject( name );
        child.transform.SetParent( parent.transform );
        return child;
    }
}
