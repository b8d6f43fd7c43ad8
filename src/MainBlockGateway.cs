/*
 * Builds the gateway's main block layout, or reopens a saved one when a valid layout file already
 * exists. Instruments go into two columns, one per gateway direction, placed with the shared
 * LayoutHelper cursor. Each column gets a direction instrument, then, for each network node that
 * has filters, a node instrument followed by its filter instruments. The cursor moves down as each
 * item is added. The second column shifts right only when both directions have filters.
 */
using System;
using ControlDesk.CANDataBaseInterfaceLayers;
using dSPACE.BusNavigator.Automation.Internal;

namespace ControlDesk.BusNavigatorInterfacesCD
{
    /// <summary>
    /// This Class creates layout for Gateway of Main block type.
    /// </summary>
    internal sealed class MainBlockGateway : Gateway
    {
        /// <summary>
        /// The gateway whose layout is built; it is passed to every base-class helper.
        /// </summary>
        private IBnGateway m_Gateway = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="MainBlockGateway"/> class.
        /// </summary>
        internal MainBlockGateway(IBnGateway bnGateway)
            : base(GatewayLayoutType.MainBlock)
        {
            m_Gateway = bnGateway;
        }

        /// <summary>
        /// Create layout for Gateway.
        /// </summary>
        internal override void CreateLayout()
        {
            CreateMainBlockLayout();
        }

        /// <summary>
        /// Creates the main block layout.
        /// </summary>
        private void CreateMainBlockLayout()
        {
            //Open the Layout if the same already exists
            if (OpenIfValidLayExists(m_Gateway))
            {
                // A reopened layout is kept as it is: nothing is rebuilt, saved or disposed.
                return;
            }

            GetLayoutDetails(m_Gateway);
            // Direction one must be built first, because direction two moves right relative to
            // where direction one left the cursor. The layout is saved before DisposeLayout
            // releases it.
            CreateDirection1Instruments();
            CreateDirection2Instruments();
            UpdateFinalLayoutDetails();
            LayoutHelper.ShowLayoutError(m_Gateway);
            SaveLayInformation(m_Gateway);
            DisposeLayout();
        }

        /// <summary>
        /// Creates the direction1 instruments.
        /// </summary>
        private void CreateDirection1Instruments()
        {
            if (IsFilterPresentOnDirection(GatewayDirection.One, m_Gateway))
            {
                CreateDirectionInstrument(GatewayDirection.One);
            }

            // Node instruments start at the initial horizontal position, even when direction one
            // has no filters. That column is kept in m_RefPosH so each node row can return to it.
            LayoutHelper.InitHorizontalPosition();
            m_RefPosH = LayoutHelper.InstPositionH;
            LayoutHelper.UpdateVerticalPosition
                (Convert.ToInt16(VerticalOffset.ThirtyFive));
            CreateNWNodeInsts(GatewayDirection.One);
        }

        /// <summary>
        /// Creates network node instruments for the given gateway direction.
        /// </summary>
        private void CreateNWNodeInsts(GatewayDirection direction)
        {
            IBnGWNetworkNodes nwNodes = LayoutHelper.GetNWNodesOnDirection
                                            (direction, m_Gateway);
            if (nwNodes != null)
            {
                CreateNWNodeInsts(nwNodes);
            }
        }

        /// <summary>
        /// Creates the NW node insts.
        /// </summary>
        /// <param name="nwNodes">The nw nodes.</param>
        private void CreateNWNodeInsts(IBnGWNetworkNodes nwNodes)
        {
            GetECUInfoArrayLists(nwNodes);
            GetPriorityArrayList();
            foreach (IBnGWNetworkNode nwNode in nwNodes)
            {
                // A node with a null or empty filter collection gets no instrument and does not
                // move the cursor.
                if (nwNode.GWFilters != null &&
                    nwNode.GWFilters.Count > 0)
                {
                    CreateNWNodeInstrument(nwNode);
                    // The cursor returns to the reference column and moves down by the TwentyFive
                    // offset, so the filters start beneath their node.
                    LayoutHelper.SetHorizontalPosition(m_RefPosH);
                    LayoutHelper.UpdateVerticalPosition
                        (Convert.ToInt16(VerticalOffset.TwentyFive));
                    if (nwNode.GWFilters != null)
                    {
                        CreateFilters(nwNode.GWFilters);
                    }
                }
            }
        }
        /// <summary>
        /// Creates the direction2 instruments.
        /// </summary>
        private void CreateDirection2Instruments()
        {
            if (IsFilterPresentOnDirection(GatewayDirection.Two, m_Gateway))
            {
                // The cursor steps right by the TwoSeventyFive width only when direction one also
                // has filters; otherwise direction two uses the first column.
                if (IsFilterPresentOnDirection(GatewayDirection.One, m_Gateway))
                {
                    LayoutHelper.UpdateHorizontalPosition
                                            (Convert.ToInt16(InstrumentWidth.TwoSeventyFive));
                }

                m_RefPosH = LayoutHelper.InstPositionH;
                // The vertical position is set rather than added to, so direction two starts at
                // the FourtyFive level no matter how far down direction one went.
                LayoutHelper.SetVerticalPosition
                    (Convert.ToInt16(VerticalOffset.FourtyFive));
                CreateDirectionInstrument(GatewayDirection.Two);

                LayoutHelper.SetHorizontalPosition(m_RefPosH);
                LayoutHelper.UpdateVerticalPosition
                    (Convert.ToInt16(VerticalOffset.ThirtyFive));
                CreateNWNodeInsts(GatewayDirection.Two);
            }
        }

        /// <summary>
        /// Creates the filters.
        /// </summary>
        private void CreateFilters(IBnGWFilters bnGWFilters)
        {
            if (bnGWFilters != null &&
                bnGWFilters.Count > 0)
            {
                // Filters are read by index from 0 to Count minus one.
                for (int iFilter = 0; iFilter < bnGWFilters.Count; iFilter++)
                {
                    CreateFilterInstruments(bnGWFilters.Item(iFilter));
                }
            }
        }
    }
}
