/*
 * Event arguments carrying one CProgram, stored by SetInfo, for the schedule selector's programme
 * events.
 */
using System;
using NET2_Lib;

namespace LanneNor
{
    public class CurProgArgs : EventArgs
        {
            public CProgram proginfo;

            public void SetInfo(CProgram proginfo)
            {
                this.proginfo = proginfo;
            }
        }
}
