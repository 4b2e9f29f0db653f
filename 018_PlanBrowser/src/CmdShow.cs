namespace PlanBrowser
{
    /// <summary>
    /// These values are passed unchanged to ShowWindow, so each must equal the matching Win32 SW_*
    /// constant. Renumbering or reordering members would change which window action is requested.
    /// </summary>
    internal enum CmdShow
    {
        /// <summary>
        /// This is the zero value, so default(CmdShow) or an unset field hides the window.
        /// </summary>
        SW_HIDE = 0,            //Hides the window and activates another window.

        SW_NORMAL = 1,          //Activates and displays a window. If the window is minimized or 
        //maximized, the system restores it to its original size and position. 
        //An application should specify this flag when displaying the window 
        //for the first time.

        SW_SHOWMINIMIZED = 2,   //Activates the window and displays it as a minimized window.

        SW_SHOWMAXIMIZED = 3,   //Activates the window and displays it as a maximized window.

        SW_SHOWNOACTIVATE = 4,  //Displays a window in its most recent size and position. 
        //The window is not activated.

        SW_SHOW = 5,            //Activates the window and displays it in its current size and position. 

        SW_MINIMIZE = 6,        //Minimizes the specified window and activates the next top-level 
        //window in the Z order.

        SW_SHOWMINNOACTIVE = 7, //Displays the window as a minimized window. The active window 
        //remains active.

        SW_SHOWNA = 8,          //Displays the window in its current size and position. The active 
        //window remains active.

        SW_RESTORE = 9,         //Activates and displays the window. If the window is minimized or 
        //maximized, the system restores it to its original size and position. 
        //An application should specify this flag when restoring a minimized window.

        SW_SHOWDEFAULT = 10,    //Sets the show state based on the SW_* value specified in the 
        //STARTUPINFO structure passed to the CreateProcess function by the 
        //program that started the application.

        SW_MAX = 11             //Windows XP: Minimizes a window, even if the thread 
        //that owns the window is not responding. Use only to 
        //minimize windows from a different thread.
    }
}
