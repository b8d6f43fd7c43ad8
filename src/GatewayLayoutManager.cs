/*
 * Builds, activates, closes and invalidates the layout for one gateway block, keyed by the gateway
 * name in lower case. CreateLayout activates a layout that is already open under that key;
 * otherwise it picks a main-block or controller-block builder and then stores the key on the
 * gateway as its layout name. UpdateLayout removes the layout file under that stored name, and
 * CloseLayout closes by the same key, returning false instead of throwing.
 */
using dSPACE.BusNavigator.Automation.Internal;
using System;

namespace ControlDesk.BusNavigatorInterfacesCD
{
    /// <summary>
    /// Class which creates layout for gateway block
    /// </summary>
    internal class GatewayLayoutManager : ILayoutManager
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="bnGateway"></param>
        public GatewayLayoutManager(IBnGateway bnGateway)
        {
            m_BnGateway = bnGateway;
        }

        /// <summary>
        /// Method which creates layout for gateway block
        /// </summary>
        /// <returns></returns>
        bool ILayoutManager.CreateLayout()
        {
            return CreateLayout();
        }

        /// <summary>
        /// Updates layout for gateway block
        /// </summary>
        /// <returns></returns>
        bool ILayoutManager.UpdateLayout()
        {
            // Uses the name CreateLayout stored on the gateway, not a key computed here.
            LayFileManager.instance.RemoveLayFile(m_BnGateway, m_BnGateway.GatewayLayoutName);
            return true;
        }

        /// <summary>
        /// Close layout
        /// </summary>
        /// <returns></returns>
        bool ILayoutManager.CloseLayout()
        {
            bool bResult = false;
            try
            {
                // Must match the key CreateLayout used, or the wrong layout would be closed.
                string layoutName = GetLayoutName(m_BnGateway);
                LayoutHelper.CloseLayout(layoutName);
                bResult = true;
            }
            catch
            {
                bResult = false;
            }
            return bResult;
        }
        #region Data Members

        private const string STR_Layout_Type = "GW";
        private IBnGateway m_BnGateway;
        private GatewayLayoutType m_GWLayoutType;

        #endregion

        #region Methods

        /// <summary>
        /// Create Gateway Layout auto
        /// </summary>
        private bool CreateLayout()
        {
            try
            {
                string layoutName = GetLayoutName(m_BnGateway);

                // An open layout is only activated, and the stored name is left as it was.
                if (LayoutHelper.IsLayoutOpen(layoutName))
                {
                    return LayoutHelper.ActivateLayout(layoutName);
                }

                //Layout didn't exist. Now create new layout
                CreateGWLayout();
                // Reached only if the builder did not throw, so a failed build leaves the name
                // unchanged.
                m_BnGateway.GatewayLayoutName = layoutName;
            }
            catch
            {
                // Failures are shown in a modal dialog, and the method still reaches the return
                // below.
                BusNavigatorErrorHandlerCD.ShowError((
                    Convert.ToInt32
                        (ControlDeskErrorID.ERRORID_SCALABILITY_GW_CREATE_LAYOUT_FAILED)),
                    dSPACE.BusNavigator.Internal.DialogFormat.Modal,
                    null);
            }

            // Returns true even after a failure, so callers cannot detect one from the result.
            return true;
        }

        /// <summary>
        /// Create GW Layout
        /// </summary>
        private void CreateGWLayout()
        {
            try
            {
                // Coordinate details are reset before each build.
                LayoutHelper.InitCoOrdinateDetails();
                GatewayLayoutType glType = GetGatewayLayoutType();

                Gateway gateway = null;
                if (GatewayLayoutType.MainBlock == glType)
                {
                    gateway = new MainBlockGateway(m_BnGateway);
                }
                if (GatewayLayoutType.ControllerBlock == glType)
                {
                    gateway = new ControllerGatewayLayout(m_BnGateway);
                }
                // GetGatewayLayoutType returns only MainBlock or ControllerBlock, so gateway is
                // always assigned here.
                gateway.CreateLayout();
            }
            catch
            {
                // Rethrows to CreateLayout, whose handler shows the error.
                throw;
            }
        }

        /// <summary>
        /// Get internal layout name
        /// </summary>
        /// <param name="bnGateway"></param>
        /// <returns></returns>
        private string GetLayoutName(IBnGateway bnGateway)
        {
            // For example, "Gateway_A" gives "gateway_a", so names that differ only in case share
            // one layout.
            return bnGateway.Name.ToLower();
        }

        /// <summary>
        /// Get Gateway Layout Type
        /// </summary>
        /// <returns></returns>
        private GatewayLayoutType GetGatewayLayoutType()
        {
            GatewayLayoutType glType = GatewayLayoutType.Invalid;

            // A null at any link, even a null gateway, selects ControllerBlock. MainBlock needs
            // the first controller to reach a communication matrix.
            if ((null != m_BnGateway)
                && (null != m_BnGateway.GWController1)
                && (null != m_BnGateway.GWController1.GWCommunicationMatrix)
                && (null != m_BnGateway.GWController1.GWCommunicationMatrix.CommunicationMatrix))
            {
                glType = GatewayLayoutType.MainBlock;
            }
            else
            {
                glType = GatewayLayoutType.ControllerBlock;
            }
            m_GWLayoutType = glType;
            return glType;
        }

        #endregion
    }
}
