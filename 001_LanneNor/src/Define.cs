/*
 * Shared enums, delegate types and the progress argument used across the player.
 */
using System;

namespace LanneNor
{
    public enum LISTVIEW_STATE
    {
        LS_LIVE,
        LS_FILE
    }

    public enum MEDIA_STATE_LIVE
    {
        STOP,
        PLAY,
        BUFFERING
    }

    /// <summary>
    /// ucFileCtrlGroup shows Pause only for PLAY; STOP and PAUSE both show Play.
    /// </summary>
    public enum MEDIA_STATE_FILE
    {
        STOP,
        PLAY,
        PAUSE
    }

    /// <summary>
    /// ucFileCtrlGroup writes each change to CRegistry.RepeatMode.
    /// </summary>
    public enum PLAY_REPEAT
    {
        NONE,
        ONE,
        ALL
    }

    public enum CLICK_BTN
    {
        TABHEADER_PRE,
        TABHEADER_NEXT
    }

    public delegate void MediaHandler(object sender, MediaEventArgs e);
    public delegate void CurProgHandler(object sender, CurProgArgs e);
    public delegate void UDPChNumResponsEvent(object sender, UDPChNumResponsEventArgs e);
    public delegate void UpdateChHandler(object sender, UpdateChEventArgs e);

    /// <summary>
    /// 채널 업데이트 진행률 (0 ~ 100)
    /// </summary>
    public class UpdateChEventArgs : EventArgs
    {
        /// <summary>
        /// Computed as done × 100 / total, so 2 of 4 steps gives 50.
        /// </summary>
        public double persent;

        public UpdateChEventArgs(double persent)
        {
            this.persent = persent;
        }
    }
}
