/*
 * Builds the controller-block gateway layout from a bus gateway. If a valid saved layout exists it
 * is opened instead. Otherwise the instruments for each configured direction are created, final
 * details are applied, errors are shown, layout information is saved and the layout is disposed.
 * Placement is driven by the shared LayoutHelper cursor plus m_RefPosH, the horizontal start of
 * the current column, so direction one forms the left column and direction two sits beside it.
 * Each direction gets a direction instrument, then a node instrument for each network node with
 * filters, followed by that node's filter instruments.
 */
using System;
using dSPACE.BusNavigator.Automation.Internal;
using dSPACE.BusNavigator.Automation;
using dSPACE.Generic;

namespace ControlDesk.BusNavigatorInterfacesCD
{
	internal sealed class ControllerGatewayLayout : Gateway
	{
	    private IBnGateway m_BnGateway;

	    internal ControllerGatewayLayout(IBnGateway bnGateway): base(GatewayLayoutType.ControllerBlock)
	    {
	        m_BnGateway = bnGateway;
	    }

        /// <summary>
        /// Creates the layout
        /// </summary>
        internal override void CreateLayout()
        {
            CreateControllerBlockLayout();
        }

        /// <summary>
        /// Creates the controller gateway block layout.
        /// </summary>
        private void CreateControllerBlockLayout()
        {
            // A valid existing layout ends the build here, so no new instruments or layout
            // information are written.
            if (OpenIfValidLayExists(m_BnGateway))
            {
                return;
            }
            GetLayoutDetails(m_BnGateway);

            //If any of the direction is configured for Controller gateway, Create direction instruments.
            CreateDirection1Instruments();
            // Must follow direction one, because it resets the coordinates and picks its column
            // from whether direction one has filters.
            CreateDirection2Instruments();

            // Update layout with title, background and error file.
            UpdateFinalLayoutDetails();

            LayoutHelper.ShowLayoutError(m_BnGateway);
            SaveLayInformation(m_BnGateway);

            DisposeLayout();
        }

        /// <summary>
        /// Creates the direction1 instruments.
        /// </summary>
        private void CreateDirection1Instruments()
        {
            // Resets to the top before the filter check, so the cursor is set even when direction
            // one has no filters.
            LayoutHelper.SetVerticalPosition(Convert.ToInt16(VerticalOffset.Twenty));
            const GatewayDirection DIR_ONE = GatewayDirection.One;
            if (IsFilterPresentOnDirection(DIR_ONE, m_BnGateway))
            {
                CreateDirectionInstrument(DIR_ONE);
                LayoutHelper.InitHorizontalPosition();
                // Remembers the column start that each node row returns to.
                m_RefPosH = LayoutHelper.InstPositionH;

                LayoutHelper.UpdateVerticalPosition(Convert.ToInt16(VerticalOffset.ThirtyFive));
                CreateNWNodeInsts(DIR_ONE);
            }
        }

        private void CreateNWNodeInsts(GatewayDirection direction) 
        {
            IBnGWNetworkNodes nwNodes = LayoutHelper.GetNWNodesOnDirection(direction, m_BnGateway);
            if (nwNodes != null)
            {
                CreateNWNodeInsts(nwNodes);
            }
	    }

        /// <summary>
        /// Create the Network Instruments of the given network nodes.
        /// </summary>
        /// <param name="nwNodes">The network nodes.</param>
        private void CreateNWNodeInsts(IBnGWNetworkNodes nwNodes)
        {
            // Both lists are prepared before the loop, so they are in place before any node
            // instrument is created.
            GetECUInfoArrayLists(nwNodes);
            GetPriorityArrayList();

            foreach (IBnGWNetworkNode node in nwNodes)
            {
                if (node != null && node.GWFilters != null && node.GWFilters.Count > 0)
                {
                    CreateNWNodeInstrument(node);
                    // Returns to the column start before the filters, so they line up under the
                    // node.
                    LayoutHelper.SetHorizontalPosition(m_RefPosH);
                    LayoutHelper.UpdateVerticalPosition(Convert.ToInt16(VerticalOffset.TwentyFive));
                    CreateFilters(node.GWFilters);
                }
            }
        }

        private void CreateDirection2Instruments()
        {
            const GatewayDirection DIR_TWO = GatewayDirection.Two;
            if (IsFilterPresentOnDirection(DIR_TWO, m_BnGateway))
            {
                LayoutHelper.InitCoOrdinateDetails();
                if (IsFilterPresentOnDirection(GatewayDirection.One, m_BnGateway))
                {
                    // With both directions present, direction two moves one 275 column to the
                    // right; for example, a start of 10 becomes 285.
                    LayoutHelper.UpdateHorizontalPosition(Convert.ToInt16(InstrumentWidth.TwoSeventyFive));
                }
                m_RefPosH = LayoutHelper.InstPositionH;
                LayoutHelper.SetVerticalPosition(Convert.ToInt16(VerticalOffset.Twenty));
                CreateDirectionInstrument(DIR_TWO);
                LayoutHelper.SetHorizontalPosition(m_RefPosH);
                LayoutHelper.UpdateVerticalPosition(Convert.ToInt16(VerticalOffset.ThirtyFive));
                CreateNWNodeInsts(DIR_TWO);
            }
        }

        private void CreateFilters(IBnGWFilters bnGWFilters)
        {
            if (bnGWFilters != null && bnGWFilters.Count > 0)
            {
                // Filters are read by zero-based index up to Count.
                for (int i = 0; i < bnGWFilters.Count; i++)
                {
                    CreateFilterInstruments(bnGWFilters.Item(i));
                }
            }
        }
	}
}
