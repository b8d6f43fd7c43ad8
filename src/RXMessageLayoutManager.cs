/*
 * Builds the receive-side (RX) instrument layout for one CAN message, or reopens or activates a
 * layout that already exists for it. ILayoutManager.CreateLayout computes a unique layout name and
 * stores it on the message, then either activates an open layout or calls CreateRXLayout.
 * CreateRXLayout reuses a valid saved .lay file if one exists. Otherwise it builds a new layout
 * from top to bottom: time, delta time, counter, ID fields, message length, raw bytes, signal rows
 * and the name strip, and then sizes and saves it. Position and error text live in LayoutHelper,
 * which is reset before each build. Each instrument gets an ID from a per-instance counter and its
 * own InstrumentManager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

using System.Text;

using dSPACE.BusNavigator.Automation;
using dSPACE.BusNavigator.Automation.Internal;
using static ControlDesk.BusNavigatorInterfacesCD.Instruments;
using dSPACE.InstrumentationAutomation;
using Document = dSPACE.InstrumentationAutomation.Document;


namespace ControlDesk.BusNavigatorInterfacesCD
{
    /// <summary>
    /// This class defines the implementation for generating layout for the
    /// RX messages. It implements the ILaoutManager and has implemenation to
    /// generate RX message layouts.
    /// </summary>
    class RXMessageLayoutManager:ILayoutManager
    {
        #region Vaiables

        /// <summary>
        /// Prefix that GetInstrId puts in front of every instrument ID.
        /// </summary>
        const string STR_Layout_Type = "RX";
        /// <summary>
        /// Unit text passed to the time and delta-time display instruments.
        /// </summary>
        const string STR_SECOND = "sec";

        /// <summary>
        /// This variable stores the CAN Message that is being processed.
        /// </summary>
        private IBnCANMessage m_BnMessage;

        /// <summary>
        /// This variable stores the reference to the Dictionary that has
        /// all the InstrumentManager that correspond to the different
        /// RX instruments that has to be created for the layout.
        /// </summary>
        private Dictionary<string, InstrumentManager> m_RXInstrMgrCollection;


        private short m_InstPositionH;

        private short m_InstPositionV;


        /// <summary>
        /// The layout being built or reopened. Every instrument-creation call writes into it, so
        /// those methods are only meaningful while CreateRXLayout runs. The build path sets it back
        /// to null after saving; the reopen path leaves it set.
        /// </summary>
        private Layout m_RxLayout;

        /// <summary>
        /// Set only when the message has RX variable info. The counter and J1939 methods read it
        /// without a null check, so they may only run inside the branch of CreateRXLayout that
        /// assigned it.
        /// </summary>
        private IBnCANMessageVariableInfo m_RXVarInfo;

        /// <summary>
        /// Running instrument counter. GetInstrId increments it before use, so the first ID ends in
        /// 1. It is never reset, so IDs stay distinct across repeated builds on the same instance.
        /// </summary>
        private uint m_InstrumentID;

        /// <summary>
        /// How many "Byte n" names GetDataByteNameOfSignal has handed out. It starts at 0 and is
        /// never reset, so a rebuild on the same instance continues numbering where the last one
        /// stopped.
        /// </summary>
        int m_SignalCount;

        StringBuilder m_ErrorBuilder = new StringBuilder();

        /// <summary>
        /// Prefix with a trailing space, so index 3 becomes "Byte 3". It is used for raw-byte
        /// captions and for diagnostic-frame signal names.
        /// </summary>
        const string STR_BYTE = "Byte ";

        string m_MessageName = string.Empty;

        #endregion

        #region Constructor

        /// <summary>
        /// Only stores the message and creates an empty manager cache; no layout work happens until
        /// CreateLayout is called through the interface.
        /// </summary>
        public RXMessageLayoutManager(IBnCANMessage bnMessage)
        {
            m_BnMessage = bnMessage;

            m_RXInstrMgrCollection = new Dictionary<string, InstrumentManager>();

        }

        #endregion

        #region Public and Internal Methods

        /// <summary>
        /// Explicit interface entry point that delegates to the private CreateLayout. Any exception
        /// is rethrown unchanged, so the caller sees either the private method's result or the
        /// exception, never a swallowed failure.
        /// </summary>
        bool ILayoutManager.CreateLayout()
        {
            bool result = false;
            try
            {
                result = CreateLayout(m_BnMessage);
            }
            catch (Exception)
            {
                result = false;
                throw;
            }
            return result;
        }

        /// <summary>
        /// Deletes the saved .lay file under the message's current RXLayoutName and always returns
        /// true. The next CreateRXLayout then finds no valid file and rebuilds the layout from the
        /// current message data instead of reopening the old one.
        /// </summary>
        bool ILayoutManager.UpdateLayout()
        {
            ///Remove .lay file for the corresponding message
            LayFileManager.instance.RemoveLayFile(m_BnMessage as IBnMessage
              , Direction.RX, (m_BnMessage as IBnMessage).RXLayoutName);

            return true;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// This method create the layout for the RX CAN Message.
        /// A layout will be craeted only if the .lay file for the
        /// RX Message message is not present.
        /// </summary>
        /// <param name="bnMsg"></param>
        private bool CreateLayout(IBnCANMessage bnMessage)
        {
            // The name is computed and written back to the message first, because CreateRXLayout,
            // UpdateLayout and CloseLayout all read RXLayoutName from the message rather than
            // taking it as a parameter.
            string layoutName = GetRxLayoutName(bnMessage);
            (bnMessage as IBnMessage).RXLayoutName = layoutName;
            
            // A layout that is already open is only brought to the front. Nothing is rebuilt or
            // saved, and the result of the activation becomes the return value.
            if (LayoutHelper.IsLayoutOpen(layoutName))
            {
                return LayoutHelper.ActivateLayout(layoutName);
            }

            // Builds a new layout or reopens a saved one; either way the layout name already
            // stored on the message is used.
            CreateRXLayout();

            // Reports the error text collected in LayoutHelper during the build for the RX
            // direction. The method still returns true even if errors were appended.
            LayoutHelper.ShowMessageLayoutError(bnMessage as IBnMessage, Direction.RX);

            return true;
        }

        /// <summary>
        /// This method returns the unique layout name of the RX message.
        /// </summary>
        /// <param name="bnMessage"></param>
        private string GetRxLayoutName(IBnCANMessage bnMessage)
        {
            // The shared generator produces the ID from the message and the RX direction; this
            // class only passes the third argument through as true.
            return LayoutUniqueIDGenerator.instance.GetMessageLayoutID(bnMessage as IBnMessage
                                , Direction.RX, true);
        }

        /// <summary>
        /// This method creates the RX Layout.If the .lay file already exists
        /// it just opens the file for the further processing. otherwise it will
        /// generate all the required RX instruments and saves the layout.
        /// </summary>
        private void CreateRXLayout()
        {
            ///If layout is already created and available
            ///Open it instead of recreation
            if (LayFileManager.instance.IsValidLayExist(m_BnMessage as IBnMessage
                   , Direction.RX, (m_BnMessage as IBnMessage).RXLayoutName))
            {
                ///Open layout and return
                m_RxLayout = LayFileManager.instance.OpenLayoutFromLay(m_BnMessage as IBnMessage
                                       , Direction.RX
                                       , (m_BnMessage as IBnMessage).RXLayoutName);
                // A reopened layout is not resized, saved or cleared here; only freshly built
                // layouts go through the steps below.
                return;
            }
       
            /// if not available open new layout and create new one
            m_RxLayout = LayoutHelper.AddNewLayout((m_BnMessage as IBnMessage).RXLayoutName);

            // LayoutHelper is reached through static calls, so its error text and coordinates are
            // shared. Resetting both here keeps positions and messages from an earlier layout out
            // of this one.
            LayoutHelper.InitErrorBuilder();

            LayoutHelper.InitCoOrdinateDetails();

            // Message-level rows need the RX variable info. Without it, only the signal rows and
            // the name strip are built further down.
            if (m_BnMessage.RXVariableInfo != null)
            {
                m_RXVarInfo = m_BnMessage.RXVariableInfo;

                // The time row sits at the starting position. The delta-time and counter methods
                // each start a new row 35 units lower, so the call order fixes the vertical order
                // on the layout.
                CreateRXTimeInstrument();

                CreateRXDeltaTimeInstrument();

                CreateRXCounterInstrument();

                // For the J1939 IDs we will show Priority, PG Number, Source Addr, PDU Specific, DP
                if ((m_BnMessage as IBnMessage).ProtocolType == ProtocolType.J1939)
                {
                    CreateJ1939RXInstruments();
                }
                else
                {
                    //If it is rx message then the id should be sent as an std or extended isds
                    CreateStdIDInstrument();
                }

                // Starts the row that CreateAdjustableMsgLengthInstr fills; that method does not
                // move the position itself.
                LayoutHelper.InitHorizontalPosition();

                LayoutHelper.UpdateVerticalPosition(Convert.ToInt16(VerticalOffset.ThirtyFive));

                // Places the message-length label and display on the row just started.
                CreateAdjustableMsgLengthInstr();

                // Adds the raw-byte row only when raw bytes exist and the message enables
                // read-only raw bytes for RX.
                CreateRawBytesAndDisplay();
            }

            ///Create Signal Instrument
            CreateSignalInstruments();

            // After the signal rows, returns to the left edge and moves down 10 units to leave
            // space before the headline strip.
            LayoutHelper.InitHorizontalPosition();
            LayoutHelper.UpdateVerticalPosition(Convert.ToInt16(VerticalOffset.Ten));


            // The headline strip is placed last, at the bottom position reached so far.
            CreateLayoutNameStrip();

            // Sizing must follow all instrument creation, because the final area comes from the
            // extent LayoutHelper accumulated while placing instruments.
            UpdateFinalLayoutDetails();
            
            string layoutName = (m_BnMessage as IBnMessage).RXLayoutName;

            // Saves under the name stored on the message, so UpdateLayout and IsValidLayExist
            // refer to the same file on later calls.
            LayFileManager.instance.SaveLayFile(m_BnMessage as IBnMessage, Direction.RX
                            , m_RxLayout, layoutName);
            // Cleared after saving so that no later call writes into a layout this instance no
            // longer builds.
            m_RxLayout = null;
        }

        /// <summary>
        /// Sets the layout to the width and height LayoutHelper accumulated, moves it to the
        /// top-left corner and marks the underlying document as temporary through a Document cast.
        /// </summary>
        private void UpdateFinalLayoutDetails()
        {
            short layoutWidth = 0;
            short layoutHeight = 0;
            LayoutHelper.GetFinalLayoutArea(out layoutWidth, out layoutHeight);

            m_RxLayout.Width = layoutWidth;
            m_RxLayout.Height = layoutHeight;
            m_RxLayout.Top = 0;
            m_RxLayout.Left = 0;
            Document doc = (Document)m_RxLayout;
            doc.Temporary = true;

            // A maximized window is switched to normal and back to maximized, so it passes through
            // both states after the new size has been set. Windows in any other state keep the
            // size as assigned.
            if (m_RxLayout.WindowState == CDWindowState.cdWindowStateMaximized)
            {
                m_RxLayout.WindowState = CDWindowState.cdWindowStateNormal;
                m_RxLayout.WindowState = CDWindowState.cdWindowStateMaximized;
            }
        }

        private void CreateRawBytesAndDisplay()
        {
            // Both the presence of raw-byte variables and the message's enable flag are required;
            // if either is missing, no row is added and no error is reported.
            if (CanAddRawBytes() && (m_BnMessage as IBnMessage).IsEnableRXReadOnlyRawBytes)
            {
                LayoutHelper.InitHorizontalPosition();

                LayoutHelper.UpdateVerticalPosition(Convert.ToInt16(VerticalOffset.ThirtyFive));

                CreateRawData();
            }
        }

        /// <summary>
        /// True only when the variable info exists and holds at least one raw-byte variable; a null
        /// collection or an empty one gives false.
        /// </summary>
        private bool CanAddRawBytes()
        {
            if (m_RXVarInfo != null && (m_RXVarInfo as IBnMessageVariableInfo).RawBytes != null
                && (m_RXVarInfo as IBnMessageVariableInfo).RawBytes.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Builds the headline strip from the "Headline" template with a caption made from the
        /// message name and ID. An empty controller path or any exception appends the same "Layout
        /// Name" error and leaves the strip out.
        /// </summary>
        private void CreateLayoutNameStrip()
        {
            try
            {
                // The strip is bound to the controller path that LayoutHelper returns for the
                // "VAR" kind.
                string trcPath = GetLayoutNamePath();

                string captionName = LayoutHelper.GetMessageLayoutCaptionName((m_BnMessage as
                    IBnMessage).Name, (m_BnMessage as IBnMessage).ID);

                // The variation value from the communication matrix is passed, together with the
                // literal 2, straight to CreateLayoutStrip.
                double variationValue = LayoutHelper.GetCommMatrixVarValue(m_BnMessage as IBnMessage);

                if (!string.IsNullOrEmpty(trcPath))
                {
                    InstrumentRow instDetail = null;

                    InstrumentManager instMgr = GetCustomInstruments(trcPath, captionName
                           , "Headline", out instDetail);

                    instMgr.CreateLayoutStrip(m_RxLayout, instDetail, variationValue
                                                                        , 2);
                }
                else
                {
                    LayoutHelper.AppendError("Layout Name: Error occured " +
                    "while generating instrument." + Environment.NewLine);
                }
            }
            catch
            {
                LayoutHelper.AppendError("Layout Name: Error occured while " +
                "generating instrument." + Environment.NewLine);
            }
        }

        /// <summary>
        /// Asks LayoutHelper for this message's controller TRC path of kind "VAR"; an empty result
        /// makes CreateLayoutNameStrip report an error.
        /// </summary>
        private string GetLayoutNamePath()
        {
            return LayoutHelper.GetControllerTRCPathInfo(m_BnMessage as IBnMessage, "VAR");
        }

        /// <summary>
        /// Looks up the template row for instUniqueName, creates a fresh instrument ID, and
        /// registers a manager whose caption is displayText. Since GetInstrId returns a new ID on
        /// every call, each call registers a new manager. If the template lookup returns null,
        /// reading its ID throws, and the calling method catches and reports that.
        /// </summary>
        private InstrumentManager GetCustomInstruments(string trcPath
            , string displayText, string instUniqueName, out InstrumentRow instDetails)
        {
            instDetails = null;

            instDetails = RXLayoutInstrument.rxMessageInstance.GetInstrumentDetail(instUniqueName);

            string id = GetCustomInstrumentID(displayText, instDetails.ID);

            InstrumentManager instMgr = GetInstrumentManager(id, trcPath, displayText);

            return instMgr;
        }

        /// <summary>
        /// The ID comes from GetInstrId alone, so it depends only on the message ID and the running
        /// counter, not on either argument.
        /// </summary>
        private string GetCustomInstrumentID(string displayText, string text)
        {
            return GetInstrId(text);
        }

        /// <summary>
        /// This method creates the RX Time Instrument and the corresponding
        /// display. In case of errors it appends the appropriate message.
        /// </summary>
        private void CreateRXTimeInstrument()
        {
            // A null time variable is skipped silently; only a variable without a TRC path, or one
            // whose instruments fail, produces an error entry.
            IBnVariable timeInfo = (m_RXVarInfo as IBnMessageVariableInfo).Time;

            if (timeInfo != null)
            {
                try
                {
                    if (!string.IsNullOrEmpty(timeInfo.TrcPath))
                    {
                        // Timeline label first, then the value display with the "sec" unit, both
                        // bound to the same TRC path.
                        AddInstrument(timeInfo, "Timeline_RX");
                        AddDisplayInstrWithUnit(timeInfo, "Time_RX", STR_SECOND);
                    }
                    else
                    {
                        // A variable exists but has no TRC path, so no instrument could be bound;
                        // the missing path is reported.
                        LayoutHelper.AppendMessageTRCError(timeInfo);
                    }
                }
                catch
                {
                    // Any failure in either instrument is reported once for this variable, and the
                    // rest of the layout is still built.
                    LayoutHelper.AppendInstError(timeInfo);
                }
            }
        }

        private void UpdateVerticalPosition(short newPosition)
        {
            m_InstPositionV += newPosition;
        }

        private void UpdateHorizontalPosition(short newPosition)
        {
            m_InstPositionH += newPosition;
        }

        private void InitHorizontalPosition()
        {
        }

        /// <summary>
        /// This method crates RX instruments and gets the positions details,
        /// measure details and instrument details from the configuration
        /// instance. It also calls the method to update the InstrumentManager
        /// about the instrument being created.
        /// </summary>
        /// <param name="trcPath"></param>
        /// <param name="instUniqueName"></param>
        private void AddInstrument
            (string trcPath, string instUniqueName)
        {
            // Variant used for column headings and display parts. It neither overrides the label
            // nor gives the manager a caption, and an empty trcPath makes a heading without a
            // variable binding.
            InstrumentRow instrDTO = RXLayoutInstrument.rxMessageInstance.GetInstrumentDetail(instUniqueName);
            string instrId = GetInstrId(instrDTO.ID);
            InstrumentManager instrMgr = GetInstrumentManager(instrId, trcPath);
            instrMgr.CreateInstrument(m_RxLayout, instrDTO);
        }


        /// <summary>
        /// Does nothing for a null variable. When the variable has a non-empty DisplayName, that
        /// name replaces the template's DisplayLabel before the instrument is created.
        /// </summary>
        private void AddInstrument(IBnVariable variable, string instUniqueName)
        {
            if (variable != null)
            {
                InstrumentRow instrDTO = RXLayoutInstrument.rxMessageInstance.GetInstrumentDetail(instUniqueName);
                string instrId = GetInstrId(instrDTO.ID);

                if (!string.IsNullOrEmpty(variable.DisplayName))
                {
                    // The row object returned by GetInstrumentDetail is changed in place before
                    // CreateInstrument reads it.
                    instrDTO.DisplayLabel = variable.DisplayName;
                }

                InstrumentManager instrMgr = GetInstrumentManager(instrId, variable.TrcPath);
                instrMgr.CreateInstrument(m_RxLayout, instrDTO);
            }
        }

        /// <summary>
        /// This method crates RX instruments and gets the positions details,
        /// measure details and instrument details from the configuration
        /// instance. It also calls the method to update the InstrumentManager
        /// about the instrument being created.
        /// </summary>
        /// <param name="trcPath"></param>
        /// <param name="instUniqueName"></param>
        private void AddInstrument(string trcPath, string instUniqueName, string instrumentText)
        {
            InstrumentRow instrDTO = RXLayoutInstrument.rxMessageInstance.GetInstrumentDetail(instUniqueName);
            string instrId = GetInstrId(instrDTO.ID);            
            InstrumentManager instrMgr = GetInstrumentManager(instrId, trcPath, instrumentText);
            instrMgr.CreateInstrument(m_RxLayout, instrDTO);
        }

        /// <summary>
        /// This method adds the display instrument with the unit value.
        /// </summary>
        /// <param name="variable"></param>
        /// <param name="instUniqueName"></param>
        /// <param name="unit"></param>
        private void AddDisplayInstrWithUnit(IBnVariable variable, string instUniqueName, string unit)
        {
            // Like AddInstrument, but creates a display instrument that shows the given unit text
            // next to the value; a null variable adds nothing.
            if (variable != null)
            {
                InstrumentRow instrDTO = RXLayoutInstrument.rxMessageInstance.GetInstrumentDetail(instUniqueName);
                string instrId = GetInstrId(instrDTO.ID);
                InstrumentManager instrMgr = GetInstrumentManager(instrId, variable.TrcPath);
                instrMgr.CreateDisplayInstrWithUnit(m_RxLayout, instrDTO, unit);
            }
        }

        /// <summary>
        /// Increments the counter and joins "RX", the message ID and the new count. Example:
        /// message ID 291 with the counter at 4 sets the counter to 5 and returns "RX2915". The
        /// argument is not used. For one message the suffix keeps growing, so each result differs
        /// from every earlier one.
        /// </summary>
        private string GetInstrId(string instrIdText)
        {
            return String.Concat(STR_Layout_Type
                                , (m_BnMessage as IBnMessage).ID
                                , Convert.ToString(m_InstrumentID = m_InstrumentID + 1
                                                , CultureInfo.InvariantCulture));
        }
        
        /// <summary>
        /// This method sets the Instrument to the start of the next line.
        /// </summary>
        private void CreateNextLineFromLastInstr()
        {
            LayoutHelper.InitHorizontalPosition();

            LayoutHelper.UpdateVerticalPosition(Convert.ToInt16(VerticalOffset.ThirtyFive));
        }

        /// <summary>
        /// This method sets the Instrument to the start of the second line.
        /// </summary>
        private void CreateNextLineFromFirstInstr()
        {
            LayoutHelper.UpdateVerticalPosition(Convert.ToInt16(VerticalOffset.ThirtyFive));
        }

        /// <summary>
        /// This method returns teh InstrumentManager for the specific instrument.
        /// If there exists an InstrumentManager for the specific instrumnet
        /// then it returns the same InstrumentManager else creates a new
        /// one and returns the instance.
        /// </summary>
        ///<param name="instID">specifies the instrument ID. </param>
        /// <param name="trcPath">
        ///specifies the TRC file path for the instrument
        /// </param>
        /// <returns>reference to InstrumentManager.</returns>
        private InstrumentManager GetInstrumentManager(string instID, string trcPath)
        {
            // Returns the cached manager for instID or creates one bound to trcPath and caches it.
            // The cache lives as long as this instance, so managers from earlier builds stay in
            // it.
            InstrumentManager instManager = null;

            if (m_RXInstrMgrCollection.ContainsKey(instID))
            {
                instManager = m_RXInstrMgrCollection[instID];
            }
            else
            {
                instManager = new InstrumentManager(trcPath, instID);
                m_RXInstrMgrCollection.Add(instID, instManager);
            }

            return instManager;
        }

        /// <summary>
        /// Same lookup as the two-argument overload, but a newly created manager also receives
        /// instrumentText as its caption. An existing entry is returned unchanged, so its caption
        /// is not updated.
        /// </summary>
        private InstrumentManager GetInstrumentManager(string instID
            , string trcPath, string instrumentText)
        {
            InstrumentManager instManager = null;

            if (m_RXInstrMgrCollection.ContainsKey(instID))
            {
                instManager = m_RXInstrMgrCollection[instID];
            }
            else
            {
                instManager = new InstrumentManager(instrumentText, trcPath, instID);
                m_RXInstrMgrCollection.Add(instID, instManager);
            }

            return instManager;
        }

        /// <summary>
        /// Starts a new row 35 units down only when the message type is not SAEJ1939; for SAEJ1939
        /// a valid delta-time variable adds nothing and reports no error.
        /// </summary>
        private void CreateRXDeltaTimeInstrument()
        {
            IBnVariable dTimeVar = (m_RXVarInfo as IBnMessageVariableInfo).DeltaTime;

            if (dTimeVar != null)
            {
                try
                {
                    if (!string.IsNullOrEmpty(dTimeVar.TrcPath))
                    {
                        if ((m_BnMessage as IBnMessage).MessageType != MessageType.SAEJ1939)
                        {
                            LayoutHelper.InitHorizontalPosition();

                            LayoutHelper.UpdateVerticalPosition(Convert.ToInt16(VerticalOffset.ThirtyFive));

                            AddInstrument(dTimeVar, "Timeline_delta");

                            AddDisplayInstrWithUnit(dTimeVar
                                                    , "DTime", STR_SECOND);
                        }
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(dTimeVar);
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(dTimeVar);
                }
            }
        }

        /// <summary>
        /// Reads Counter directly from m_RXVarInfo, with no cast, and so relies on CreateRXLayout
        /// having set that field.
        /// </summary>
        private void CreateRXCounterInstrument()
        {
            IBnVariable counterVar = m_RXVarInfo.Counter;

            if (counterVar != null)
            {
                try
                {
                    if (!string.IsNullOrEmpty(counterVar.TrcPath))
                    {
                        // Each counter row starts at the left edge, 35 units below the previous
                        // row.
                        LayoutHelper.InitHorizontalPosition();

                        LayoutHelper.UpdateVerticalPosition(Convert.ToInt16(VerticalOffset.ThirtyFive));

                        AddInstrument(counterVar, "RXCounterStaticText");

                        // An empty unit string is passed, so the counter display shows no unit.
                        AddDisplayInstrWithUnit(counterVar, "RXCounterDisplay", string.Empty);
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(counterVar);
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(counterVar);
                }
            }
        }

        /// <summary>
        /// Each call below starts its own row, so this order (priority, PGN, SN, DN, DPPF, PS, SA)
        /// is the top-to-bottom order on the layout.
        /// </summary>
        private void CreateJ1939RXInstruments()
        {                                    
            CreatePrio();
            CreateJ1939PGN();
            CreateJ1939SN();
            CreateJ1939DN();
            CreateDPPF();
            CreatePS();
            CreateSA();
        }

        /// <summary>
        /// This method creates instruments for J1939 SA
        /// Stores are instrument reference eto InstrumentManager
        /// </summary>
        private void CreateSA()
        {
            // The SA row is built from the label template and the display template, both bound to
            // the same TRC path. The label may take the variable's DisplayName.
            IBnVariable SAInfo = m_RXVarInfo.SA;
            if (SAInfo != null)
            {
                try
                {
                    if (!string.IsNullOrEmpty(SAInfo.TrcPath))
                    {             
                        // Moves down first and then returns to the left edge; the J1939 rows use
                        // this order, while the other rows reset horizontally first.
                        LayoutHelper.UpdateVerticalPosition(Convert.ToInt16(VerticalOffset.ThirtyFive));                              
                        LayoutHelper.InitHorizontalPosition();

                        AddInstrument(SAInfo, "SAAdjustableIDText");
                        AddInstrument(SAInfo.TrcPath, "SAAdjustableIDDisplay");

                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(SAInfo);
                    } 
                }
                catch
                {
                    LayoutHelper.AppendInstError(SAInfo);
                }
            }
        }

        /// <summary>
        /// This method creates instruments for J1939 SN.
        /// stores refrence of instruments in InstrumentMenager.
        /// </summary>
        private void CreateJ1939SN()
        {
            // Builds the SN row as a label plus an "ID_MSG" selection box listing the ECU names
            // and values. If either ECU list comes back null, no instrument is created and no
            // error is reported, but the row's vertical space has already been used.
            IBnVariable SNInfo = m_RXVarInfo.SNIDX;
            if (SNInfo != null)
            {
                try
                {
                    if (!string.IsNullOrEmpty(SNInfo.TrcPath))
                    {                    
                        LayoutHelper.UpdateVerticalPosition(Convert.ToInt16(VerticalOffset.ThirtyFive));           
                        LayoutHelper.InitHorizontalPosition();
                        ArrayList ecuNames = null;
                        ArrayList ecuValues = null;
                        // Names and values come back as two parallel lists that are handed
                        // unchanged to the selection box.
                        LayoutHelper.GetECUInfo(m_BnMessage as IBnMessage, out ecuNames, out ecuValues);

                        if (ecuNames != null && ecuValues != null)
                        {
                            AddInstrument(SNInfo, "PSAdjustableIDText");

                            InstrumentRow instDetails = null;

                            // Empty display text is passed, so the selection-box manager gets an
                            // empty caption.
                            InstrumentManager instMgr = GetCustomInstruments(SNInfo.TrcPath
                                           , string.Empty, "ID_MSG", out instDetails);

                            instMgr.CreateSelectionBoxInstrument(m_RxLayout, instDetails
                                           , ecuNames, ecuValues);
                        }
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(SNInfo);
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(SNInfo);
                }
            }
        }

        /// <summary>
        /// This method creates instruments for J1939 DN.
        /// stores refrence of instruments in InstrumentMenager.
        /// </summary>
        private void CreateJ1939DN()
        {
            // Same structure as CreateJ1939SN but for the DN variable. It uses the same ECU lists
            // and the same label and "ID_MSG" templates.
            IBnVariable DNInfo = m_RXVarInfo.DNIDX;

            if (DNInfo != null)
            {
                try
                {
                    if (!string.IsNullOrEmpty(DNInfo.TrcPath))
                    {              
                        LayoutHelper.UpdateVerticalPosition(Convert.ToInt16(VerticalOffset.ThirtyFive));
                        LayoutHelper.InitHorizontalPosition();
                        ArrayList ecuNames = null;
                        ArrayList ecuValues = null;

                        LayoutHelper.GetECUInfo(m_BnMessage as IBnMessage, out ecuNames, out ecuValues);

                        if (ecuNames != null && ecuValues != null)
                        {
                            AddInstrument(DNInfo, "PSAdjustableIDText");
                            InstrumentRow instDetails = null;

                            InstrumentManager instMgr = GetCustomInstruments(DNInfo.TrcPath
                                            , string.Empty, "ID_MSG", out instDetails);

                            instMgr.CreateSelectionBoxInstrument(m_RxLayout, instDetails
                                                                        , ecuNames, ecuValues);
                        }
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(DNInfo);
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(DNInfo);
                }
            }
        }

        /// <summary>
        /// This method creates instruments for J1939 PGN.
        /// stores refrence of instruments in InstrumentMenager.
        /// </summary>
        private void CreateJ1939PGN()
        {
            // The PGN row uses the "PSAdjustableIDText" label template and the
            // "PrioAdjustableIDDisplay" display template, bound to the PGN's TRC path.
            IBnVariable PGN = m_RXVarInfo.PGN;
            if (PGN != null)
            {
                try
                {
                    if (!string.IsNullOrEmpty(PGN.TrcPath))
                    {                     
                        LayoutHelper.UpdateVerticalPosition(Convert.ToInt16(VerticalOffset.ThirtyFive));
                        LayoutHelper.InitHorizontalPosition();

                        AddInstrument(PGN, "PSAdjustableIDText");
                        AddInstrument(PGN.TrcPath, "PrioAdjustableIDDisplay");
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(PGN);
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(PGN);
                }
            }
        }

        /// <summary>
        /// This method creates instruments for J1939 Priority.
        /// stores refrence of instruments in InstrumentMenager.
        /// </summary>
        private void CreatePrio()
        {
            // Top J1939 row: priority label and priority display, bound to the priority variable's
            // TRC path.
            IBnVariable priority = m_RXVarInfo.Prio;

            if (priority != null)
            {
                try
                {
                    if (!string.IsNullOrEmpty(priority.TrcPath))
                    {                   
                        LayoutHelper.UpdateVerticalPosition(Convert.ToInt16(VerticalOffset.ThirtyFive));
                        LayoutHelper.InitHorizontalPosition();
                        AddInstrument(priority, "PrioAdjustableIDText");
                        AddInstrument(priority.TrcPath, "PrioAdjustableIDDisplay");

                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(priority);
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(priority);
                }
            }
            
        }

        /// <summary>
        /// Standard-ID row for messages whose protocol is not J1939: an adjustable ID label and a
        /// display bound to the same path.
        /// </summary>
        private void CreateStdIDInstrument()
        {
            IBnVariable stdInfo = m_RXVarInfo.StdID;
            if (stdInfo != null)
            {
                try
                {
                    if (!string.IsNullOrEmpty(stdInfo.TrcPath))
                    {
                        //Initialize horrizontal Position of instrument..
                    LayoutHelper.InitHorizontalPosition();
                    LayoutHelper.UpdateVerticalPosition(Convert.ToInt16(VerticalOffset.ThirtyFive));

                    AddInstrument(stdInfo, "StdIDAdjustableIDText");

                    AddInstrument(stdInfo.TrcPath, "StdIDAdjustableIDDisplay");
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(stdInfo);
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(stdInfo);
                }
            }
        }

        /// <summary>
        /// This method creates instruments for J1939 DPPF.
        /// stores refrence of instruments in InstrumentMenager.
        /// </summary>
        private void CreateDPPF()
        {
            // DPPF row: a label and a display, both built from DPPF-specific templates.
            IBnVariable DPPF = m_RXVarInfo.DPPF;
            if (DPPF != null)
            {
                try
                {
                    if (!string.IsNullOrEmpty(DPPF.TrcPath))
                    {                  
                        LayoutHelper.UpdateVerticalPosition(Convert.ToInt16(VerticalOffset.ThirtyFive));
                        LayoutHelper.InitHorizontalPosition();
                        AddInstrument(DPPF, "DPPFAdjustableIDText");
                        AddInstrument(DPPF.TrcPath, "DPPFAdjustableIDDisplay");
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(DPPF);
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(DPPF);
                }
            }
        }

        /// <summary>
        /// This method creates instruments for J1939 PS.
        /// stores refrence of instruments in InstrumentMenager.
        /// </summary>
        private void CreatePS()
        {
            // PS row: a label and a display built from the PS templates.
            IBnVariable PS = m_RXVarInfo.PS;
            if (PS != null)
            {
                try
                {
                    if (!string.IsNullOrEmpty(PS.TrcPath))
                    {                    
                        LayoutHelper.UpdateVerticalPosition(Convert.ToInt16(VerticalOffset.ThirtyFive));                                    
                        LayoutHelper.InitHorizontalPosition();

                        AddInstrument(PS, "PSAdjustableIDText");
                        AddInstrument(PS.TrcPath, "PSAdjustableIDDisplay");
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(PS);
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(PS);
                }
            }
        }

        /// <summary>
        /// THis method creates an instrument group to handle MessageLength
        /// </summary>
        private void CreateAdjustableMsgLengthInstr()
        {
            // Adds no row of its own. The label and display go onto the row that CreateRXLayout
            // started just before this call.
            IBnVariable adjsMsgInfo = (m_RXVarInfo as IBnMessageVariableInfo).MsgLen;

            if (adjsMsgInfo != null)
            {
                try
                {
                    if (!string.IsNullOrEmpty(adjsMsgInfo.TrcPath))
                    {
                        AddInstrument(adjsMsgInfo, "LenAdjustableMsgLengthText");
                        AddInstrument(adjsMsgInfo.TrcPath, "LenAdjustableMsgLengthdisplay");
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(adjsMsgInfo);
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(adjsMsgInfo);
                }
            }
        }
        
        /// <summary>
        /// This method creates all the instruments to display the raw bytes.
        /// And also increments the space used by the layout.
        /// </summary>
        private void CreateRawData()
        {
            // Any exception that escapes AddRawByteInstrument turns into a single "RawBytes"
            // error; byte instruments created before the failure stay on the layout.
            try
            {
                AddRawByteInstrument();
            }
            catch
            {
                LayoutHelper.AppendError("RawBytes: Error occured while generating instrument." + Environment.NewLine);
            }
        }

        /// <summary>
        /// This method adds RX raw bytes instruments.
        /// </summary>
        private void AddRawByteInstrument()
        {
            // The loop runs over the message's declared Length, not over the size of the RawBytes
            // collection; a length of 0 creates nothing.
            int msgLen = (m_BnMessage as IBnMessage).Length;

            for (int i = 1; i <= msgLen; i++)
            {
                // Variables are read by zero-based index i - 1. A null entry is skipped without an
                // error.
                IBnVariable variable = (m_RXVarInfo as IBnMessageVariableInfo).RawBytes.Item(i - 1);

                if (variable != null)
                {
                    try
                    {
                        string trcPath = variable.TrcPath;

                        if (!string.IsNullOrEmpty(trcPath))
                        {
                           string instrumentText = CreateRawByteInstrumentText(i);

                            InstrumentRow instDetails = null;

                            // Captions are zero-based: a message of Length 8 gets captions "Byte
                            // 0" through "Byte 7". Each byte gets a new manager and ID from the
                            // "RawDataByteDisplay" template.
                            InstrumentManager instMgr = GetCustomInstruments(trcPath
                                            , (STR_BYTE + Convert.ToString(i - 1
                                              , CultureInfo.InvariantCulture))
                                              , "RawDataByteDisplay", out instDetails);

                            instMgr.CreateInstrument(m_RxLayout, instDetails);
                        }
                        else
                        {
                            // A byte variable without a TRC path is reported, and the loop
                            // continues with the next byte.
                            LayoutHelper.AppendMessageTRCError(variable);
                        }
                    }
                    catch
                    {
                        LayoutHelper.AppendInstError(variable);
                    }
                }
            }
        }

        private string CreateRawByteInstrumentText(int index)
        {
            return STR_BYTE + index.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// This method creates the instruments for the signals.
        /// </summary>
        private void CreateSignalInstruments()
        {
            // With no signals, there is no column header, no signal row and no extra spacing.
            if ((m_BnMessage as IBnMessage).PhysicalSignals == null 
                || (m_BnMessage as IBnMessage).PhysicalSignals.Count < 1)
            {
                return;
            }

            CreateSignalColumnHeader();

            CreateSignals();

           // Leaves 25 more units below the last signal row before the caller adds its own
           // spacing.
           LayoutHelper.UpdateVerticalPosition(Convert.ToInt16(VerticalOffset.TwentyFive));
        }

        /// <summary>
        /// This method creates the instruments for the signal, the messageLEd
        /// and also for the ModeSignal.
        /// </summary>
        private void CreateSignals()
        {
            // Null entries are skipped. Every other signal is cast to the CAN signal interface
            // before its row is built.
            foreach (IBnPhysicalSignal phySignal in (m_BnMessage as IBnMessage).PhysicalSignals)
            {
                if (phySignal != null)
                {
                    CreateSignalInstruments(phySignal as IBnCANPhysicalSignal);
                }
            }
        }

        /// <summary>
        /// Builds one row per signal: a name cell (CRC text or mode-signal instrument), a value
        /// display with unit, and a value-name selection box when pairs exist. Each cell has its
        /// own try/catch, so one failing cell does not stop the others.
        /// </summary>
        private void CreateSignalInstruments(IBnCANPhysicalSignal phySignal)
        {
            string signalUnit = "";

            // An invalid signal is only reported; the row is still attempted with whatever data
            // the signal has.
            if (LayoutHelper.IsInvalidSignal(phySignal as IBnPhysicalSignal, m_BnMessage as IBnMessage))
            {
                LayoutHelper.AppendError("Signal Information missing for: " +
                                                        (phySignal as IBnPhysicalSignal).Name);
            }
            if ((m_BnMessage as IBnMessage).MessageType == MessageType.SAEJ1939
                || (m_BnMessage as IBnMessage).MessageType == MessageType.FixedLength)
            {
                // Messages of type SAEJ1939 or FixedLength show their signals as data bytes, so
                // the display unit is the literal "byte".
                signalUnit = "Byte".ToLower();
            }
            else
            {
                IBnPhysicalSignal sig = (phySignal as IBnPhysicalSignal);
                if((phySignal as IBnPhysicalSignal) != null)
                    signalUnit = (phySignal as IBnPhysicalSignal).Unit;
            }

            // Every signal row starts at the left edge, 25 units below the previous row.
            LayoutHelper.InitHorizontalPosition();
            LayoutHelper.UpdateVerticalPosition(Convert.ToInt16(VerticalOffset.TwentyFive));
     
            InstrumentRow instDetails = null;

            string trcPath = string.Empty;

            // The signal's constant RX variable supplies the TRC path for the value display and
            // the selection box. Without it, the path stays empty and both cells are left out
            // without an error.
            if (phySignal.RXVariableInfo != null && 
                (phySignal.RXVariableInfo as IBnPhysicalSignalVariableInfo).Constant != null )
            {
                trcPath = (phySignal.RXVariableInfo as IBnPhysicalSignalVariableInfo).Constant.TrcPath;
            }            

            //Create CRC Instruments
            if (phySignal.IsCRCSignal)
            {
                // CRC signals get a static text from the "CRC_StaticText" template in the name
                // column instead of a mode-signal instrument.
                try
                {
                    AddCRCStaticText(phySignal);
                }
                catch
                {
                    LayoutHelper.AppendError("CRC Static Text: Error occured while generating signal " +
                    "instrument for " + (phySignal as IBnPhysicalSignal).Name + Environment.NewLine);
                }              
            }
            else 
            {
                try
                {
                    //Create ModeSignal Instruments
                    CreateModeSignalInstruments(phySignal);
                }
                catch
                {
                    LayoutHelper.AppendError("Mode Signal Instrument: Error occured while generating " +
                    "signal instrument for " + (phySignal as IBnPhysicalSignal).Name + Environment.NewLine);
                }
            }
         
            //Create Display
            try
            {
                // Value display from the "display_1" template, with the signal name as caption and
                // the unit chosen above.
                if (!string.IsNullOrEmpty(trcPath))
                {
                    InstrumentManager instMgr = null;
                     instMgr = GetCustomInstruments(trcPath
                                            , (phySignal as IBnPhysicalSignal).Name
                                            , "display_1", out instDetails);

                    instMgr.CreateDisplayInstrWithUnit(m_RxLayout
                                                , instDetails, signalUnit);
                }
            }
            catch
            {
                LayoutHelper.AppendError("Signal Value: Error occured while " +
                "generating signal instrument for " + (phySignal as IBnPhysicalSignal).Name
                + Environment.NewLine);
            }


            //Create SelectionBox
            ArrayList pairNames = null;

            ArrayList pairValues = null;

            // Runs even when the TRC path is empty; the result is only used when a path exists.
            bool ok = GetVNPDetails(phySignal, out pairNames, out pairValues);

            try
            {
                // A selection box from the "message_2" template is added only when both a path and
                // valid value-name pairs exist.
                if (!string.IsNullOrEmpty(trcPath))
                {
                    if (ok)
                    {
                        InstrumentManager instMgr = null;
                         instMgr = GetCustomInstruments(trcPath
                                                , (phySignal as IBnPhysicalSignal).Name
                                                , "message_2", out instDetails);

                        instMgr.CreateSelectionBoxInstrument(m_RxLayout
                                                    , instDetails, pairNames
                                                    , pairValues);
                    }
                }
            }
            catch
            {
                LayoutHelper.AppendError("VNP Pair: Error occured while generating signal instrument for "
                    + (phySignal as IBnPhysicalSignal).Name + Environment.NewLine);
            }
        }

        /// <summary>
        /// True as soon as any signal of the message passes IsVNPValid. The loop stops at the first
        /// match; a message without signals gives false.
        /// </summary>
        private bool IsVNPPresent()
        {
            bool result = false;
            if ((m_BnMessage  as IBnMessage).PhysicalSignals != null &&
                (m_BnMessage as IBnMessage).PhysicalSignals.Count > 0)
            {
                IBnPhysicalSignals phySignals = (m_BnMessage as IBnMessage).PhysicalSignals;

                foreach (IBnPhysicalSignal phySignal in phySignals)
                {
                    if (IsVNPValid(phySignal as IBnCANPhysicalSignal))
                    {
                        result = true;
                        break;
                    }
                }
            }
            return result;
        }
        
        /// <summary>
        /// This method returns the name and value pair for the specific
        /// phySignal if available.It returns a boolean value specifying
        /// whether there are valid VN pair for tthe signal or not.
        /// 
        /// </summary>
        /// <param name="phySignal"></param>
        /// <param name="sourceNames"></param>
        /// <param name="sourceValues"></param>
        /// <returns></returns>
        private bool GetVNPDetails(IBnCANPhysicalSignal phySignal,
                                                out ArrayList sourceNames,
                                                out ArrayList sourceValues)
        {
            // Both lists are null on the early return. Otherwise they are new lists, filled only
            // when IsVNPValid holds, so a false result can come with two empty lists.
            sourceNames = null;
            sourceValues = null;

            // The early return happens only when the pair collection exists but is empty.
            if (phySignal.ValueNamePairs != null 
                && phySignal.ValueNamePairs.Count < 1)
            {
                return false;
            }

            double factor = phySignal.Factor;

            double offset = (phySignal as IBnPhysicalSignal).Offset;
            sourceNames = new ArrayList();
            sourceValues = new ArrayList();
            // The return value comes from IsVNPValid, so message type also decides it: SAEJ1939
            // and FixedLength messages never get pairs, even if the signal has some.
            bool vnpPresent = IsVNPValid(phySignal);

            if (vnpPresent)
            {
                // Names and values are appended together and null pairs are skipped, so the item
                // at each index in sourceNames belongs with the item at the same index in
                // sourceValues.
                foreach (IBnPhysicalSignalVNPair vnPair in phySignal.ValueNamePairs)
                {
                    if (vnPair != null)
                    {
                        sourceNames.Add(vnPair.Name);

                        sourceValues.Add(vnPair.Value);
                    }
                }
            }

            return vnpPresent;
        }

        /// <summary>
        /// False for a null signal, for SAEJ1939 and FixedLength messages, and for a signal whose
        /// pair collection is null or empty.
        /// </summary>
        private bool IsVNPValid(IBnCANPhysicalSignal phySignal)
        {
            bool isVNP = false;
            if (phySignal != null)
            {
                isVNP = (m_BnMessage as IBnMessage).MessageType != MessageType.SAEJ1939
                    && (m_BnMessage as IBnMessage).MessageType != MessageType.FixedLength
                    && phySignal.ValueNamePairs != null
                    && phySignal.ValueNamePairs.Count > 0;
            }

            return isVNP;
        }

        /// <summary>
        /// This method creates the instrument associated with the Modesignal.
        /// </summary>
        /// <param name="phySignal"></param>
        private void CreateModeSignalInstruments(IBnCANPhysicalSignal phySignal)
        {
            // Chooses the name-cell instrument. The message's mode signal gets a "ModeSignal"
            // instrument. Mode-independent signals get a "ModeInDependent" text. Mode-dependent
            // signals get a multi-state LED bound to the mode signal's path.
            try
            {
                string trcPath = string.Empty;

                if (phySignal.RXVariableInfo != null && 
                    (phySignal.RXVariableInfo as IBnPhysicalSignalVariableInfo).Constant != null)
                {
                    trcPath = (phySignal.RXVariableInfo as IBnPhysicalSignalVariableInfo).Constant.TrcPath;
                }
                
                InstrumentRow instDetails = null;
                InstrumentManager instMgr = null;

                // Names are compared ignoring case, so "Mode" and "MODE" both count as the mode
                // signal. A mode signal without its own TRC path falls through to the branches
                // below.
                if (m_BnMessage.ModeSignal != null
                    && string.Compare((phySignal as IBnPhysicalSignal).Name
                            , (m_BnMessage.ModeSignal as IBnPhysicalSignal).Name, true) == 0
                            && !string.IsNullOrEmpty(trcPath))
                {
                    instMgr = GetCustomInstruments(trcPath
                                    , (phySignal as IBnPhysicalSignal).Name
                                    , "ModeSignal"
                                    , out instDetails);

                    instMgr.CreateInstrument(m_RxLayout, instDetails);
                }
                else
                {
                    // Einzelsignale statt Datenbytes bei J1939:
                    if (((m_BnMessage as IBnMessage).MessageType == MessageType.SAEJ1939
                        || (m_BnMessage as IBnMessage).MessageType == MessageType.FixedLength
                        || phySignal.ModeIndex == -1)
                        && !string.IsNullOrEmpty(trcPath))
                    {
                        string phySignalName = string.Empty;

                        phySignalName = GetPhySignalName(phySignal);

                        instMgr = GetCustomInstruments(trcPath
                                                , phySignalName
                                                , "ModeInDependent"
                                                , out instDetails);

                        instMgr.CreateInstrument(m_RxLayout, instDetails);
                    }
                    else
                    {
                        // A mode-dependent signal needs the mode signal's path; if that path is
                        // empty, the name cell is left out without an error.
                        string modeSignalPath = GetModeSignalPath();
                        if (!string.IsNullOrEmpty(modeSignalPath))
                        {
                            NumberFormatInfo numberFormatInfo 
                                = new CultureInfo("en-US", false).NumberFormat;

                            // The signal's ModeIndex becomes the LED's value. For example,
                            // ModeIndex 2 becomes 2.0, so the LED is tied to the state in which
                            // the mode signal equals 2. The literal 3 is passed through to
                            // CreateMultiStateLEDInstrument.
                            double instrumentValue = Convert.ToDouble
                                    (phySignal.ModeIndex, numberFormatInfo);

                            instMgr = GetCustomInstruments(modeSignalPath
                                    , (phySignal as IBnPhysicalSignal).Name
                                    , "ModeDependent"
                                    , out instDetails);

                            instMgr.CreateMultiStateLEDInstrument(m_RxLayout
                                                , instDetails, instrumentValue
                                                , 3);
                        }
                    }
                }
            }
            catch
            {
                // Any failure while choosing or creating the name cell is reported under "Signal
                // Name" for this signal, and the remaining cells of the row are still created.
                LayoutHelper.AppendError("Signal Name: Error occured while generating signal instrument for "
                    + (phySignal as IBnPhysicalSignal).Name + Environment.NewLine);
            }
        }

        /// <summary>
        /// Diagnostic frames label their mode-independent signals by byte position; every other
        /// message type uses the signal's own name.
        /// </summary>
        private string GetPhySignalName(IBnCANPhysicalSignal phySignal)
        {
            string phySignalName = string.Empty;
            if ((m_BnMessage as IBnMessage).MessageType != MessageType.DiagnosticFrame)
            {
                phySignalName = (phySignal as IBnPhysicalSignal).Name;
            }
            else
            {
                phySignalName = GetDataByteNameOfSignal();
            }
            return phySignalName;
        }

        /// <summary>
        /// Returns "Byte 1", "Byte 2" and so on, one per call, and advances m_SignalCount each
        /// time. Once the count exceeds the number of signals, it returns an empty string. Example:
        /// with 3 signals, the calls yield "Byte 1" to "Byte 4", then empty.
        /// </summary>
        private string GetDataByteNameOfSignal()
        {
            string phySigName = string.Empty;

            if (m_SignalCount <= (m_BnMessage as IBnMessage).PhysicalSignals.Count)
            {
                phySigName = STR_BYTE + (m_SignalCount + 1).ToString(CultureInfo.InvariantCulture);

                m_SignalCount++;
            }

            return phySigName;
        }

        /// <summary>
        /// Empty when the message has no mode signal or the mode signal has no constant RX
        /// variable; CreateModeSignalInstruments then creates no LED.
        /// </summary>
        private string GetModeSignalPath()
        {
            string trcPath = string.Empty;

            if (m_BnMessage != null && m_BnMessage.ModeSignal != null)
            {
                if (m_BnMessage.ModeSignal.RXVariableInfo != null
                    && (m_BnMessage.ModeSignal.RXVariableInfo as IBnPhysicalSignalVariableInfo).Constant != null)
                {
                    trcPath = (m_BnMessage.ModeSignal.RXVariableInfo as IBnPhysicalSignalVariableInfo).Constant.TrcPath;
                }
            }

            return trcPath;
        }

        /// <summary>
        /// This method creates the caption text with name and ID of the message.
        /// </summary>
        /// <param name="message"></param>
        private string CreateInstrumentText(IBnCANMessage message)
        {         
            string idString = "0X" + (message as IBnMessage).ID.ToString("X", CultureInfo.InvariantCulture);
            string instText = "MESSAGE : " + (message as IBnMessage).Name + "    ID : " + idString;

            return instText;
        }

        private void AddStatictextThirdvalue()
        {
            AddInstrument(string.Empty, "StaticText_4");
        }

        /// <summary>
        /// The CRC text has no variable binding (empty path) and uses the signal name as caption.
        /// Failures are reported here under "CRC", so the caller's own catch rarely sees them.
        /// </summary>
        private void AddCRCStaticText(IBnCANPhysicalSignal phySignal)
        {
            try
            {
                InstrumentRow instDetail = null;

                InstrumentManager instMgr = GetCustomInstruments(string.Empty
                                    , (phySignal as IBnPhysicalSignal).Name
                                    , "CRC_StaticText", out instDetail);

                instMgr.CreateInstrument(m_RxLayout, instDetail);
            }
            catch
            {
                LayoutHelper.AppendError("CRC: Error occured while generating signal instrument for "
                    + (phySignal as IBnPhysicalSignal).Name + Environment.NewLine);
            }
        }

        private void AddModesignalStaticTextInstrument()
        {
            AddInstrument(string.Empty, "ModeSignal");
        }

        private void AddModesignalValStaticTextInstr()
        {
            AddInstrument(string.Empty, "ModeInDependent");
        }

        private void AddModesignalMultistateLedInstr(string trcPath)
        {
            AddInstrument(trcPath, "multistateLed_1");
        }

        private void AddMessageInstrument(string trcPath)
        {
            AddInstrument(trcPath, "message_1");
        }

        private void AddDisplayInstrument(string trcPath)
        {
            AddInstrument(trcPath, "display_1");
        }

        private void AddVNPMessageInstrument(string trcPath)
        {
            AddInstrument(trcPath, "message_2");
        }

        /// <summary>
        /// This method will display the column headings of the signal
        /// instruments.
        /// </summary>
        private void CreateSignalColumnHeader()
        {
            // Adds the headings row 45 units below the previous content, before the first signal
            // row. Byte-style message types get "Data_Byte"/"Raw_Data" headings, and all other
            // types get "Signal_Name"/"Signal_Value".
            try
            {
                LayoutHelper.InitHorizontalPosition();
                LayoutHelper.UpdateVerticalPosition(Convert.ToInt16(VerticalOffset.FourtyFive));
                    
                if ((m_BnMessage as IBnMessage).MessageType == MessageType.SAEJ1939
                    || (m_BnMessage as IBnMessage).MessageType == MessageType.FixedLength)
                {
                    AddInstrument(string.Empty, "Data_Byte");
                    AddInstrument(string.Empty, "Raw_Data");

                }
                else
                {
                    AddInstrument(string.Empty, "Signal_Name");
                    AddInstrument(string.Empty, "Signal_Value");
                }

                ///Create third instr col only if VNP are there
                if ((m_BnMessage as IBnMessage).MessageType != MessageType.SAEJ1939
                    || (m_BnMessage as IBnMessage).MessageType != MessageType.FixedLength)
                {
                    // IsVNPPresent is only true for message types other than SAEJ1939 and
                    // FixedLength, so a third heading, again from the "Signal_Value" template,
                    // appears only for those types when some signal has value-name pairs.
                    if (IsVNPPresent())
                    {
                        AddInstrument(string.Empty, "Signal_Value");
                    }
                }
            }
            catch
            {
                LayoutHelper.AppendError("Signal Column: Error occured while generating instrument."
                                                        + Environment.NewLine);
            }
        }

        private string MessageName
        {
            get
            {
                if (string.IsNullOrEmpty(m_MessageName))
                {
                    m_MessageName = (m_BnMessage as IBnMessage).Name;
                }

                return m_MessageName;
            }
        }
        #endregion

        #region ILayoutManager Members



        /// <summary>
        /// Closes the layout under the name stored on the message. Any exception is swallowed and
        /// reported as false, so a caller cannot tell which step failed.
        /// </summary>
        bool ILayoutManager.CloseLayout()
        {
            bool status = false;
            try
            {
                LayoutHelper.CloseMessageLayout((m_BnMessage as IBnMessage).RXLayoutName);

                status = true;
            }
            catch
            {
                status = false;
            }

            return status;
        }

        #endregion
    }
}
