/*
 * Names each window with an explicit integer value, starting from an invalid entry at zero.
 */
namespace TinyFrameWork
{
    /// <summary>
    /// 目前的窗口ID
    /// </summary>
    public enum WindowID
    {
        /// <summary>
        /// Zero is the enum's default, so an unassigned WindowID reads as this value.
        /// </summary>
        WindowID_Invaild = 0,
        WindowID_CreateGame = 1,
        WindowID_SelectTheme = 2,
        WindowID_SelectType = 3,
        WindowID_DevGameSetting = 4,
        WindowID_SelectPlatform = 5,
        WindowID_GameScore = 6,
        WindowID_GamePublish = 7,
        WindowID_GameHistory = 8,
        WindowID_Research = 9,
        WindowID_Staff = 10,
        WindowID_Contract = 11,
        WindowID_Shop = 12,
        WindowID_Login = 13,
        WindowID_Exit = 14,
        WindowID_Rank = 15,
        /// <summary>
        /// Values run without gaps from 0 to 16.
        /// </summary>
        WindowID_MessageBox  = 16


    }
}
