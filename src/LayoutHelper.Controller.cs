using dSPACE.BusNavigator.Automation.Internal;

namespace ControlDesk.BusNavigatorInterfacesCD
{
    internal partial class LayoutHelper
    {
        #region controller

        /// <summary>
        /// Get the controller of the communication matrix that holds the message.
        /// </summary>
        /// <param name="bnMessage">Bus message.</param>
        /// <returns>Controller, or null if the message is not below one.</returns>
        internal static IBnController GetController(IBnMessage bnMessage)
        {
            // Returns null when the message has no communication matrix.
            return GetController(GetCommunicationMatrix(bnMessage));
        }

        /// <summary>
        /// Get the controller of a communication matrix.
        /// </summary>
        /// <param name="commMatrix">Communication matrix.</param>
        /// <returns>Controller, or null if the matrix is not below one.</returns>
        internal static IBnController GetController(IBnCommunicationMatrix commMatrix)
        {
            IBnController bnController = null;
            if (commMatrix != null)
            {
                // Null when the matrix's parent is not a controller.
                bnController = commMatrix.Parent as IBnController;
            }

            return bnController;
        }

        #endregion
    }
}
