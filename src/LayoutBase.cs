/*
 * Base class for building a display layout for one bus message. It keeps the message and its
 * physical signals, plus TX and RX variable info for LIN messages. It holds one current Layout,
 * set either by opening a saved lay file or by adding a new layout, and later sizes, positions and
 * saves that layout. It also hands out InstrumentManager objects keyed by generated IDs.
 * GetLayoutName should run before GetInstrumentID, because it sets the direction prefix that every
 * instrument ID starts with.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using dSPACE.InstrumentationAutomation;
using dSPACE.BusNavigator.Automation;
using dSPACE.BusNavigator.Automation.Internal;
using ControlDesk;
 
 
namespace ControlDesk.BusNavigatorInterfacesCD
{
    internal abstract class LayoutBase
    {
        #region Variable Declaration

        private IBnMessage m_BnMessage;
        /// <summary>
        /// Instrument managers keyed by the ID string from GetInstrumentID, filled lazily by the
        /// GetInstrumentManager overloads.
        /// </summary>
        Dictionary<string, InstrumentManager> m_InstMgrCollection = null;        
        IBnMessageVariableInfo m_TXVariableInfo = null;
        IBnMessageVariableInfo m_RXVariableInfo = null;
        Layout m_Layout = null;
        /// <summary>
        /// Running counter for instrument IDs; it is pre-incremented, so the first ID ends in 1.
        /// </summary>
        uint m_InstrumentID = 0;
        IBnPhysicalSignals m_BnPhysicalSignals = null;
        /// <summary>
        /// Direction prefix for instrument IDs; empty until GetLayoutName runs, then "TX" or "RX".
        /// </summary>
        private string STR_Layout_Type = string.Empty;
        #endregion
        
        #region Construction and Initialization

        protected LayoutBase(IBnMessage bnMessage)
        {
            m_BnMessage = bnMessage;
            Init();
        }

        private void Init()
        {
            m_InstMgrCollection = new Dictionary<string, InstrumentManager>();
            m_BnPhysicalSignals = m_BnMessage.PhysicalSignals;            
            SetVariableInfoTypes();
        }

        private void SetVariableInfoTypes()
        {
            // Only LIN messages supply variable info; for other messages both fields stay null,
            // and so do the TXVariableInfo and RXVariableInfo properties.
            if (m_BnMessage is IBnLINMessage)
            {
                m_TXVariableInfo = (m_BnMessage as IBnLINMessage).TXVariableInfo as IBnMessageVariableInfo;
                m_RXVariableInfo = (m_BnMessage as IBnLINMessage).RXVariableInfo as IBnMessageVariableInfo;
            }
        }

        #endregion

        #region Layout and Lay File

        /// <summary>
        /// This Method returns name of a respective layout based on Direction(TX and RX)
        /// </summary>
        protected string GetLayoutName(Direction direction)
        {
            string strLayoutName = string.Empty;

            strLayoutName = LayoutUniqueIDGenerator.instance.GetMessageLayoutID(m_BnMessage, direction, true);
            // Records the direction as the prefix for later instrument IDs, so a layout's
            // instruments carry its direction.
            STR_Layout_Type = Convert.ToString(direction);
            return strLayoutName;
        }

        protected DynMsgInstDetail CreateMessageDetails(
            Direction msgDirection)
        {
            MessageDetails msgDetails = new MessageDetails();
            LayoutHelper.GetMessageDetails(m_BnMessage,
                out msgDetails);

            // The last argument is true only for a TX message.
            return new DynMsgInstDetail(msgDetails.ControllerName,
                    msgDetails.MessageName, msgDetails.CommMatrixName,
                    msgDetails.DBCName, (msgDirection == Direction.TX));
        }
        
        protected bool IsLayoutOpenFromLay(Direction direction)
        {
            bool isOpenedFromLay = false;           
            try
            {                               
                string strLayName = string.Empty;

                // Any direction other than TX or RX leaves the lay name empty before the validity
                // check.
                if (direction == Direction.TX)
                {
                    strLayName = m_BnMessage.TXLayoutName;
                }
                else if (direction == Direction.RX)
                {
                    strLayName = m_BnMessage.RXLayoutName;
                } 
                if (LayFileManager.instance.IsValidLayExist(m_BnMessage, direction,
                        strLayName))
                {                    
                    // The opened layout becomes the current layout, which SaveLayFileInfo and
                    // UpdateFinalLayoutDetails then work on.
                    m_Layout = LayFileManager.instance.OpenLayoutFromLay(m_BnMessage,
                        direction, strLayName);

                    isOpenedFromLay = true;
                }                
            }
            catch
            {
                // Exceptions pass to the caller unchanged; false is returned only when no valid
                // lay file exists.
                throw; 
            }
            return isOpenedFromLay;
        }

        protected void SaveLayFileInfo(Direction direction,
            string layoutName)
        {
            // Saves whatever layout is current; this needs IsLayoutOpenFromLay or AddNewLayout to
            // have set it first.
            LayFileManager.instance.SaveLayFile(m_BnMessage,
                direction, m_Layout, layoutName);
        }

        protected Layout AddNewLayout(string layoutName)
        {
            Layout layout = null;
            try 
            {
                // The new layout is both returned and stored as the current layout.
                m_Layout = layout = LayoutHelper.AddNewLayout(layoutName);
                // Coordinate tracking is reset only after the layout exists, so later
                // CreateNewLine and UpdateHorizontalPosition calls apply to this layout.
                LayoutHelper.InitCoOrdinateDetails();                        
            }
            catch
            {
                throw; 
            }
            return layout;
        }
        
       
        #endregion

        #region Generic Methods

        protected InstrumentManager GetInstrumentManager(
            string trcPath)
        {
            InstrumentManager instrumentMgr = null;
            // Every call draws a new ID, because GetInstrumentID advances the counter, and the
            // cache lookup uses that new key.
            string strID = GetInstrumentID();
            if (m_InstMgrCollection.ContainsKey(strID))
            {
                instrumentMgr = m_InstMgrCollection[strID];
            }
            else
            {
                instrumentMgr = new InstrumentManager(trcPath, strID);
                // Only this overload subscribes the value-changed handler; managers made by the
                // displayText overload raise no callback here.
                InitManagerEventHandler(instrumentMgr);
                m_InstMgrCollection.Add(strID, instrumentMgr);
            }
            return instrumentMgr;
        }

        protected InstrumentManager GetInstrumentManager(
            string displayText, string trcPath)
        {
            InstrumentManager instrumentMgr = null;
            string strID = GetInstrumentID();
            if (m_InstMgrCollection.ContainsKey(strID))
            {
                instrumentMgr = m_InstMgrCollection[strID];
            }
            else
            {
                instrumentMgr = new InstrumentManager(displayText, trcPath, strID);
                m_InstMgrCollection.Add(strID, instrumentMgr);
            }
            return instrumentMgr;
        }

        #endregion

        #region Event Handling

        private void InitManagerEventHandler(
            InstrumentManager instrumentManager)
        {
            instrumentManager.InstrumentValueChangeEvent +=
                new InstrumentManager.InstrumentValueChanged(OnInstrumentValueChanged);
        }

        /// <summary>
        /// Does nothing by default; derived layouts override it to react to instrument value
        /// changes.
        /// </summary>
        protected virtual void OnInstrumentValueChanged(
             Object sender, InstrumentEventArgs e) 
        {
        }

        #endregion

        #region Utility Methods

        protected string GetInstrumentID()
        {
            // Joins the prefix, the message ID and the next counter value, e.g. prefix "TX",
            // message ID 5, counter 2 gives "TX53" on the next call.
            return STR_Layout_Type + m_BnMessage.ID + 
                Convert.ToString(++m_InstrumentID,
                NumberFormatInfo.InvariantInfo);
        }

        protected void CreateNewLine(VerticalOffset verticalPos)
        {            
            LayoutHelper.InitHorizontalPosition();            
            // The enum is converted to a short as the vertical step; Convert.ToInt16 throws
            // OverflowException if the value does not fit.
            LayoutHelper.UpdateVerticalPosition(Convert.ToInt16(verticalPos));
        }

        protected void UpdateHorizontalPosition(
            InstrumentWidth instWidth)
        {
            // An unchecked cast; an enum value outside short's range would wrap instead of
            // throwing.
            LayoutHelper.UpdateHorizontalPosition((short)instWidth);
        }

        protected string GetMessageLayoutCaptionName()
        {
            string strCaptionName = string.Empty;
            // A CAN message and a LIN message each get their own caption format; any other message
            // gets an empty caption.
            if (m_BnMessage is IBnCANMessage)
            {
                strCaptionName = Utils.MsgLayoutCaptionName(m_BnMessage.Name, m_BnMessage.ID);
            }
            if (m_BnMessage is IBnLINMessage)
            {
                strCaptionName = Utils.LINMsgLayoutCaptionName(m_BnMessage.Name, m_BnMessage.ID);
            }
            return strCaptionName;
        }

        protected void UpdateFinalLayoutDetails()
        {
            short height = 0;
            short width = 0;
            int topLoc = 0;
            int leftLoc = 0;

            // The size comes from the area LayoutHelper has tracked, and the position is looked up
            // by message name.
            LayoutHelper.GetFinalLayoutArea(out width, out height);

            LayFileManager.instance.GetLayoutPositionDetails(
                m_BnMessage.Name, out topLoc, out leftLoc);

            m_Layout.Width = width;
            m_Layout.Height = height;
            m_Layout.Top = topLoc;
            m_Layout.Left = leftLoc;

            Document document = (Document)m_Layout;

            // Marks the ControlDesk document as temporary once the layout is filled.
            document.Temporary = true;

            // A maximized window is set to normal and then back to maximized, so it ends maximized
            // after the new size and position are assigned.
            if (m_Layout.WindowState == CDWindowState.cdWindowStateMaximized)
            {
                m_Layout.WindowState = CDWindowState.cdWindowStateNormal; 
                m_Layout.WindowState = CDWindowState.cdWindowStateMaximized; 
            }

        }

        protected void RemoveLayFile(Direction layDirection)
        {            
            string strLayName = string.Empty;
            // Unlike IsLayoutOpenFromLay, any direction other than TX is treated as RX here.
            if (layDirection == Direction.TX)
            {
                strLayName = m_BnMessage.TXLayoutName;
            }
            else
            {
                strLayName = m_BnMessage.RXLayoutName;
            }
            LayFileManager.instance.RemoveLayFile(m_BnMessage, 
                layDirection, strLayName);
        }

        protected bool CloseLayout(string layoutName)
        {
            bool isClosed = false;
            try
            {
                // A failed close is reported as false instead of an exception.
                LayoutHelper.CloseMessageLayout(layoutName);

                isClosed = true;
            }
            catch
            { 
                isClosed = false;
            }
            return isClosed;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Null unless the message is a LIN message.
        /// </summary>
        protected IBnMessageVariableInfo TXVariableInfo
        {
            get { return m_TXVariableInfo; }
        }

        protected IBnMessageVariableInfo RXVariableInfo
        {
            get { return m_RXVariableInfo; }
        }

        protected IBnPhysicalSignals PhysicalSignals
        {
            get { return m_BnPhysicalSignals; }
        }

        #endregion
    }
}
