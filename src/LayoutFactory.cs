/*
 * Chooses the concrete layout manager for an object and a layout type. The typed overload serves
 * messages, choosing by message type, protocol and RX or TX direction, and serves matrices only
 * for TXStatusLayout. The untyped overload serves gateways and matrices. For any combination it
 * does not handle it returns null, which the layout generator's OpenView and UpdateView turn into
 * a LayoutException. Constructor failures of the gateway and TX status managers are wrapped in a
 * plain Exception that carries the original stack trace in its message.
 */
using dSPACE.BusNavigator.Automation;
using dSPACE.BusNavigator.Automation.Internal;

namespace ControlDesk.BusNavigatorInterfacesCD
{
    internal class LayoutFactory
    {
        public static ILayoutManager GetLayoutManager(object layoutObject, LayoutType layoutType)
        {
            ILayoutManager layoutManager = null;

            // A message is checked first, and a matrix is accepted only together with
            // TXStatusLayout. A matrix with RX or TX layout, or any other object, gives null.
            if (layoutObject is IBnMessage)
            {
                layoutManager = GetMessageLayoutManager(layoutObject as IBnMessage, layoutType);
            }
            else if (layoutObject is IBnCommunicationMatrix && layoutType == LayoutType.TXStatusLayout)
            {
                layoutManager = GetTXStatusLayoutManager(layoutObject as IBnCommunicationMatrix, layoutType);
            }
            return layoutManager;
        }

        public static ILayoutManager GetLayoutManager(object layoutObject)
        {
            ILayoutManager layoutManager = null;
            // Gateway is tested before matrix, so an object that implements both gets the gateway
            // manager.
            if (layoutObject is IBnGateway)
            {
                layoutManager = GetGatewayLayoutManager(layoutObject as IBnGateway, LayoutType.GatewayLayout);
            }
            else if (layoutObject is IBnCommunicationMatrix)
            {
                layoutManager = GetTXStatusLayoutManager(layoutObject as IBnCommunicationMatrix, LayoutType.TXStatusLayout);
            }
            return layoutManager;
        }

        private static ILayoutManager GetMessageLayoutManager(IBnMessage bnMessage, LayoutType layoutType)
        {
            ILayoutManager layoutManager = null;
            // Static, Capture and StaticCAN_Error messages share one family of managers and Spn
            // messages use the EX managers. Every other message type gives null.
            if (bnMessage.MessageType == MessageType.Static || bnMessage.MessageType == MessageType.Capture
                  || bnMessage.MessageType == MessageType.StaticCAN_Error)
            {
                // Static, Capture and StaticCANError Messages.
                layoutManager = GetStaticOrCaptureMessageLayoutManager(bnMessage, layoutType);
            }
            else if (bnMessage.MessageType == MessageType.Spn)
            {
                // Spn(EX) Messages.
                layoutManager = GetEXMessageLayoutManager(bnMessage, layoutType);
            }
            return layoutManager;
        }

        private static ILayoutManager GetStaticOrCaptureMessageLayoutManager(IBnMessage bnMessage, LayoutType layoutType)
        {
            // Every protocol other than LIN uses the CAN managers, and the as cast passes null
            // when the message is not an IBnCANMessage. LIN uses managers that take the plain
            // message. A layout type other than TX or RX gives null.
            ILayoutManager layoutManager = null;

            //Get CAN Static or Capture Message Layout.
            if (bnMessage.ProtocolType != ProtocolType.Lin)
            {
                if (layoutType == LayoutType.TXLayout)
                {
                    layoutManager = new TXMessageLayoutManager(bnMessage as IBnCANMessage);
                }
                else if (layoutType == LayoutType.RXLayout)
                {
                    layoutManager = new RXMessageLayoutManager(bnMessage as IBnCANMessage);
                }
            }
            else if (bnMessage.ProtocolType == ProtocolType.Lin)
            {
                //Get LIN Static or Capture Message Layout.
                if (layoutType == LayoutType.TXLayout)
                {
                    layoutManager = new LINTXLayoutManager(bnMessage);
                }
                else if (layoutType == LayoutType.RXLayout)
                {
                    layoutManager = new LINRXMessageLayoutManager(bnMessage);
                }
            }
            return layoutManager;
        }

        /// <summary>
        /// RX and TX choose the EX manager for the direction; any other layout type returns null.
        /// </summary>
        private static ILayoutManager GetEXMessageLayoutManager(IBnMessage bnMessage, LayoutType layoutType)
        {
            ILayoutManager layoutManager = null;
            if (layoutType == LayoutType.TXLayout)
            {
                layoutManager = new TXExMessageLayoutManager(bnMessage as IBnCANMessage);
            }
            else if (layoutType == LayoutType.RXLayout)
            {
                layoutManager = new RXExMessageLayoutManager(bnMessage as IBnCANMessage);
            }
            return layoutManager;
        }

        /// <summary>
        /// The wrapped exception keeps only the original stack trace, added to its message text,
        /// not the original exception object.
        /// </summary>
        private static ILayoutManager GetGatewayLayoutManager(IBnGateway bnGateWay, LayoutType layoutType)
        {
            ILayoutManager layoutManager = null;
            try
            {
                layoutManager = new GatewayLayoutManager(bnGateWay);
            }
            catch (System.Exception ex)
            {
                throw new System.Exception("Error...:Error opening TX Status Layout." + ex.StackTrace);
            }
            return layoutManager;
        }

        /// <summary>
        /// Same wrapping as for gateways, for the TX status manager of a matrix.
        /// </summary>
        private static ILayoutManager GetTXStatusLayoutManager(IBnCommunicationMatrix bnCommMatrix, LayoutType layoutType)
        {
            ILayoutManager layoutManager = null;
            try
            {
                layoutManager = new TXStatusLayoutManager(bnCommMatrix);
            }
            catch (System.Exception ex)
            {
                throw new System.Exception("Error...:Error opening TX Status Layout." + ex.StackTrace);
            }
            return layoutManager;

        }
    }
}
