/*
 * Loads pipe-separated text tables from Resources into nested dictionaries keyed by the first
 * column, then by header name. InitTable fills all six tables once. In English, three of them are
 * read from files with an "_en" suffix. GetString reads the string table's "cn" or "en" column and
 * does not call InitTable, so InitTable has to run first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 通用数据表读取
/// </summary>
public class TableManager {
    
    private static TableManager _instance;    

    public static TableManager Instance {
        get {
            if( _instance == null ) {
                _instance = new TableManager();
            } 
            return _instance;
        }
    }

    /// <summary>
    /// Set before reading, so a second InitTable call does nothing.
    /// </summary>
    private bool isLoad = false;

    // 字符格式 id - key - value
    public Dictionary<string, Dictionary<string, string>> mGameConfig = new Dictionary<string, Dictionary<string, string>>();

    public void InitTable() {
        if( isLoad == false ) {
            string suffix = "_en";
            if (GameLogic.isChineseLanguage ()) {
                suffix = "";
            }
            isLoad = true;
            ReadTableConfig( mGameConfig, "text/gameconfig" + suffix );
            ReadTableConfig( mStringConfig, "text/string" );
            ReadTableConfig( mPlatformConfig, "text/platform" + suffix);
            ReadTableConfig( mDevSettingConfig, "text/devsetting" + suffix);
            ReadTableConfig( mStaffConfig, "text/staff" );
            ReadTableConfig( mRankConfig, "text/rank" );
        }
    }

    public Dictionary<string, Dictionary<string, string>> mStringConfig = new Dictionary<string, Dictionary<string, string>>();

    public Dictionary<string, Dictionary<string, string>> mPlatformConfig = new Dictionary<string, Dictionary<string, string>>();

    public Dictionary<string, Dictionary<string, string>> mDevSettingConfig = new Dictionary<string, Dictionary<string, string>>();

    public Dictionary<string, Dictionary<string, string>> mStaffConfig = new Dictionary<string, Dictionary<string, string>>();

    public Dictionary<string, Dictionary<string, string>> mRankConfig = new Dictionary<string, Dictionary<string, string>>();
    
    void ReadTableConfig( Dictionary<string, Dictionary<string, string>> mDic, string name ) {//第二个参数Resources里面的文档名字
        TextAsset textAssets = Resources.Load( name, typeof( TextAsset ) ) as TextAsset;
        string[] lines = textAssets.text.Split( '\n' );
        string[] keys = lines[0].Split( "|"[0] );
        for( int i = 1; i < lines.Length; i++ ) {
            Dictionary<string, string> nameMap = new Dictionary<string, string>();
            string[] columns = lines[i].Split( "|"[0] );
            // An empty line has only column 0, so it adds the key "" with an empty map.
            for( int j = 1; j < columns.Length; j++ ) {
                nameMap.Add( keys[j].Trim(), columns[j].Trim() );
            }
            mDic.Add( columns[0].Trim(), nameMap );
        }
    }

    public static string GetString( string key ) {
        string language = "en";
        if (GameLogic.isChineseLanguage ()) {
            language = "cn";
        }
        // An unknown key returns null. A known key without the language column throws.
        if (Instance.mStringConfig.ContainsKey (key)) {
            return Instance.mStringConfig[key][language];
        }
        return null;
    }
} 
