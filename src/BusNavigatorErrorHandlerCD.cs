using dSPACE.BusNavigator.Internal;

namespace ControlDesk.BusNavigatorInterfacesCD
{
    /// <summary>
    /// Hands the layout generator's messages on to the Bus Navigator's error handler,
    /// which the host sets through IControlDeskLayoutGenerator.SetErrorHandler.
    /// </summary>
    internal static class BusNavigatorErrorHandlerCD
    {
        #region Properties

        /// <summary>
        /// Error handler of the Bus Navigator; null until the host sets it.
        /// </summary>
        internal static IBnErrorHandler Errorhandler { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Shows a message to the user.
        /// </summary>
        internal static void Show(int errorId, Severity severity, DialogFormat format, params string[] args)
        {
            // Until the host sets a handler, messages are dropped without notice.
            if (Errorhandler != null)
            {
                Errorhandler.Show(errorId, severity, format, args);
            }
        }

        /// <summary>
        /// Shows an error to the user.
        /// </summary>
        internal static void ShowError(int errorId, DialogFormat format, string[] args)
        {
            Show(errorId, Severity.Error, format, args);
        }

        /// <summary>
        /// Writes a message to the log file.
        /// </summary>
        internal static void AddToLogFile(int errorId, Severity severity, params string[] args)
        {
            // Without a handler, log entries are dropped as well.
            if (Errorhandler != null)
            {
                Errorhandler.AddToLogFile(errorId, severity, args);
            }
        }

        /// <summary>
        /// Shows a message in the log view.
        /// </summary>
        internal static void AddToLogView(int errorId, Severity severity, string message)
        {
            // Log view messages go through the same Show call as dialogs, in message format.
            Show(errorId, severity, DialogFormat.Message, message);
        }

        #endregion
    }

    /// <summary>
    /// Error IDs of the messages the layout generator reports.
    /// </summary>
    internal enum ControlDeskErrorID
    {
        /// <summary>
        /// The handler receives these values as plain ints, so a changed value reaches it as a
        /// different ID.
        /// </summary>
        SignalRXLayoutAlreadyExist = 14001,
        E_LAYOUT_EXCEEDS_MAX_PATH = 14002,
        ERRORID_SCALABILITY_GW_CREATE_LAYOUT_FAILED = 14003
    }
}
