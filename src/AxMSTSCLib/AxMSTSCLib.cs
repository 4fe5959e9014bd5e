/*
 * Declares handler delegates and argument classes for the remote-desktop control's events, and
 * each delegate takes a sender object and one matching argument class. Only the disconnect
 * argument class carries data: an integer reason code set by its constructor. Every other argument
 * class declares no members, so their handlers learn only that the event fired and who raised it.
 */
using System.Resources;
using System.Security;
using Microsoft.Win32;
using System.Windows.Forms;

namespace AxMSTSCLib
{
    #region AxMsTscAxNotSafeForScriptingEventMulticaster

    /// <summary>
    /// Raised with an empty argument object, so a handler has nothing to read from it beyond the
    /// sender.
    /// </summary>
    public delegate void IMsTscAxEvents_OnConfirmCloseEventHandler(object sender, IMsTscAxEvents_OnConfirmCloseEvent e);

    public delegate void IMsTscAxEvents_OnLogonErrorEventHandler(object sender, IMsTscAxEvents_OnLogonErrorEvent e);

    public delegate void IMsTscAxEvents_OnReceivedTSPublicKeyEventHandler(object sender, IMsTscAxEvents_OnReceivedTSPublicKeyEvent e);

    /// <summary>
    /// This is the only delegate here whose argument carries a value, the disconnect reason code.
    /// </summary>
    public delegate void IMsTscAxEvents_OnDisconnectedEventHandler(object sender, IMsTscAxEvents_OnDisconnectedEvent e);

    #endregion

    #region AxMsTscAxEventMulticaster

    public delegate void IMsTscAxEvents_OnMouseInputModeChangedEventHandler(object sender, IMsTscAxEvents_OnMouseInputModeChangedEvent e);

    public delegate void IMsTscAxEvents_OnAutoReconnectingEventHandler(object sender, IMsTscAxEvents_OnAutoReconnectingEvent e);

    public delegate void IMsTscAxEvents_OnFatalErrorEventHandler(object sender, IMsTscAxEvents_OnFatalErrorEvent e);

    public delegate void IMsTscAxEvents_OnWarningEventHandler(object sender, IMsTscAxEvents_OnWarningEvent e);

    public delegate void IMsTscAxEvents_OnRemoteProgramResultEventHandler(object sender, IMsTscAxEvents_OnRemoteProgramResultEvent e);

    public delegate void IMsTscAxEvents_OnRemoteDesktopSizeChangeEventHandler(object sender, IMsTscAxEvents_OnRemoteDesktopSizeChangeEvent e);

    public delegate void IMsTscAxEvents_OnRemoteProgramDisplayedEventHandler(object sender, IMsTscAxEvents_OnRemoteProgramDisplayedEvent e);

    public delegate void IMsTscAxEvents_OnFocusReleasedEventHandler(object sender, IMsTscAxEvents_OnFocusReleasedEvent e);

    public delegate void IMsTscAxEvents_OnUserNameAcquiredEventHandler(object sender, IMsTscAxEvents_OnUserNameAcquiredEvent e);

    /// <summary>
    /// Its argument class declares no fields, so no channel name or payload reaches the handler
    /// through it.
    /// </summary>
    public delegate void IMsTscAxEvents_OnChannelReceivedDataEventHandler(object sender, IMsTscAxEvents_OnChannelReceivedDataEvent e);
    #endregion

    #region Event arguments

    public class IMsTscAxEvents_OnConfirmCloseEvent { }

    public class IMsTscAxEvents_OnLogonErrorEvent { }

    public class IMsTscAxEvents_OnReceivedTSPublicKeyEvent { }

    /// <summary>
    /// Holds the reason code for a disconnect. There is no parameterless constructor, so a reason
    /// must be supplied whenever this argument is created.
    /// </summary>
    public class IMsTscAxEvents_OnDisconnectedEvent
    {
        /// <summary>
        /// The field is public and writable, so one handler can change the code that later handlers
        /// on the same multicast delegate see.
        /// </summary>
        public int discReason;

        public IMsTscAxEvents_OnDisconnectedEvent(int discReason)
        {
            this.discReason = discReason;
        }
    }

    public class IMsTscAxEvents_OnMouseInputModeChangedEvent { }

    public class IMsTscAxEvents_OnAutoReconnectingEvent { }

    public class IMsTscAxEvents_OnFatalErrorEvent { }

    public class IMsTscAxEvents_OnWarningEvent { }

    public class IMsTscAxEvents_OnRemoteProgramResultEvent { }

    public class IMsTscAxEvents_OnRemoteDesktopSizeChangeEvent { }

    public class IMsTscAxEvents_OnRemoteProgramDisplayedEvent { }

    public class IMsTscAxEvents_OnFocusReleasedEvent { }

    public class IMsTscAxEvents_OnUserNameAcquiredEvent { }

    public class IMsTscAxEvents_OnChannelReceivedDataEvent { }

    #endregion
}
