/*
 * Builds a gateway's instrument layout: it creates a layout named after the gateway, then places
 * header, network node, filter container and per-filter variable instruments at positions tracked
 * by LayoutHelper. Each instrument is found by unique name in the
 * GatewayLayoutInstrument.gatewayInstance instrument table, given a fresh ID, and created on
 * m_Layout through a GWInstrumentManager kept per ID. CreateFilterInstruments reads a CAN or J1939
 * filter into a GWFilterInfo and lays out its variables row by row, resetting the horizontal
 * position and stepping down between rows. Instrument failures and missing TRC paths are logged
 * through LayoutHelper.AppendError rather than thrown. GetLayoutDetails must run before any
 * instrument is added, and the ECU and priority lists must be filled before J1939 selection boxes
 * are created.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using dSPACE.BusNavigator.Automation;
using dSPACE.BusNavigator.Automation.Internal;
using dSPACE.InstrumentationAutomation;

namespace ControlDesk.BusNavigatorInterfacesCD
{
    /// <summary>
    /// Base class for gateway layouts; subclasses implement CreateLayout and call the protected
    /// helpers in order: layout creation, direction header, node name, then filter instruments.
    /// </summary>
    internal abstract class Gateway
    {
        #region Private Variables

        // Defines the message name for the filter
        private string m_MessageName = string.Empty;

        // Represents a mutable string of characters.
        private StringBuilder m_ErrorBuilder = new StringBuilder();

        // used for storing the reference of instrumentmanager

        private Dictionary<string, GWInstrumentManager> m_GWInstMgrCollection = null;

        /// <summary>
        /// Counter appended to every instrument ID; it is incremented before use, so the first ID
        /// ends in 1.
        /// </summary>
        private ushort m_InstrumentID = 0;

        // Defines a generic type for layout
        private Layout m_Layout = null;

        // Type of gateway layout it it control
        private GatewayLayoutType m_GatewayLayoutType;

        /// <summary>
        /// Set by CreateDirectionInstrument and read by CreateHeader to pick the header instrument.
        /// </summary>
        private GatewayDirection m_Direction;

        // priority is used to define the priority of the filter
        private ArrayList m_ArrListPriority = null;

        // contains the PDU Format
        private string m_PDUFormat = "PDU1";

        // contains the ECU Names
        private ArrayList m_ArrListECUNames = null;

        // Contains the ECU Address
        private ArrayList m_ArrListECUAddress = null;

        // Represents the instruments horizontal position after added to layout.
        protected short m_RefPosH = 0;
        #endregion

        /// <summary>
        /// Stores the layout type, which prefixes every instrument ID, and starts an empty manager
        /// cache.
        /// </summary>
        protected Gateway(GatewayLayoutType gwLayoutType)
        {
            m_GatewayLayoutType = gwLayoutType;
            // Keyed by the IDs built in GetInstrumentID.
            m_GWInstMgrCollection = new Dictionary<string, GWInstrumentManager>();
        }

        /// <summary>
        /// Returns the manager cached under instID, or creates one with the TRC path and caches it,
        /// so one ID always maps to one manager.
        /// </summary>
        private GWInstrumentManager GetGWInstrumentManager(string instID, string trcPath)
        {
            GWInstrumentManager gwInsManager = null;

            if (m_GWInstMgrCollection.ContainsKey(instID))
            {
               gwInsManager = m_GWInstMgrCollection[instID];
            }
            else
            {
               gwInsManager = new GWInstrumentManager(trcPath, instID);
               m_GWInstMgrCollection.Add(instID, gwInsManager);
            }

            return gwInsManager;
        }

        /// <summary>
        /// Same lookup as the two-argument overload, but a new manager also gets instrumentText; on
        /// a cache hit the text passed here is ignored and the existing manager is returned
        /// unchanged.
        /// </summary>
        private GWInstrumentManager GetGWInstrumentManager(string instID, string trcPath, string instrumentText)
        {
            GWInstrumentManager gwInsManager = null;

            if (m_GWInstMgrCollection.ContainsKey(instID))
            {
                gwInsManager = m_GWInstMgrCollection[instID];
            }
            else
            {
                gwInsManager = new GWInstrumentManager(instrumentText, trcPath, instID);
                m_GWInstMgrCollection.Add(instID, gwInsManager);
            }

            return gwInsManager;
        }

        #region Abstract Methods

        /// <summary>
        /// Create Initial layout by adding layout instrument or control
        /// </summary>
        internal abstract void CreateLayout();

        #endregion

        /// <summary>
        /// Looks up the instrument row by unique name, builds a new ID from the row ID, and has
        /// that ID's manager create the instrument on the current layout at its default position.
        /// </summary>
        protected virtual void AddInstrument(string trcPath,string instUniqueName)
        {
            GWInstruments.GWInstrumentRow instRow = GatewayLayoutInstrument.gatewayInstance.GetInstrumentDetail(instUniqueName);

            // Example: with the counter at 4 and a row ID of "7", the ID is the layout type's enum
            // name followed by "75".
            string instID = GetInstrumentID(instRow.ID);

            GWInstrumentManager gwInsManager = GetGWInstrumentManager(instID, trcPath);

            // m_Layout must have been set by GetLayoutDetails; after DisposeLayout it is null.
            gwInsManager.CreateInstrument(m_Layout, instRow);
        }

        /// <summary>
        /// Same flow as AddInstrument, but the instrument is created with display text, used for
        /// message and node names.
        /// </summary>
        protected void AddInstrument(string trcPath, string instUniqueName, string instrumentText)
        {
            GWInstruments.GWInstrumentRow instRow = GatewayLayoutInstrument.gatewayInstance.GetInstrumentDetail(instUniqueName);

            string instID = GetInstrumentID(instRow.ID);

            GWInstrumentManager gwInsManager = GetGWInstrumentManager(instID, trcPath, instrumentText);

            gwInsManager.CreateInstrument(m_Layout, instRow);
        }

        /// <summary>
        /// Creates the instrument at an explicit horizontal and vertical position instead of
        /// letting the manager choose one.
        /// </summary>
        internal void AddInstCustomPosition(string trcPath, string instUniqueName, string instrumentText, short custPosH, short custPosV)
        {
            GWInstruments.GWInstrumentRow instRow = GatewayLayoutInstrument.gatewayInstance.GetInstrumentDetail(instUniqueName);

            string instID = GetInstrumentID(instRow.ID);

            GWInstrumentManager gwInsManager = GetGWInstrumentManager(instID, trcPath, instrumentText);

            gwInsManager.CreateInstrument(m_Layout, instRow, custPosH, custPosV);
        }

        /// <summary>
        /// Positioned variant that also passes two parallel lists, used by the selection boxes as
        /// display entries and their matching values.
        /// </summary>
        internal void AddInstCustomPosition(string trcPath, string instUniqueName, string instrumentText, short custPosH, short custPosV, ArrayList arrListECUName, ArrayList arrListECUAddress)
        {
            GWInstruments.GWInstrumentRow instRow = GatewayLayoutInstrument.gatewayInstance.GetInstrumentDetail(instUniqueName);

            string instID = GetInstrumentID(instRow.ID);

            GWInstrumentManager gwInsManager = GetGWInstrumentManager(instID, trcPath, instrumentText);

            gwInsManager.CreateInstrument(m_Layout, instRow, custPosH, custPosV, arrListECUName, arrListECUAddress);
        }

        /// <summary>
        /// Each call bumps m_InstrumentID, so IDs differ from call to call; Convert.ToString of the
        /// enum gives the member name, and the counter is formatted with invariant culture so the
        /// digits do not depend on the machine's locale.
        /// </summary>
        private string GetInstrumentID(String instText)
        {
            return (Convert.ToString(m_GatewayLayoutType) + instText + Convert.ToString(++m_InstrumentID, NumberFormatInfo.InvariantInfo));
        }

        /// <summary>
        /// Sizes the layout to the area LayoutHelper computed from the placed instruments, moves it
        /// to the origin and marks the document temporary; call it after all instruments are added.
        /// </summary>
        protected virtual void UpdateFinalLayoutDetails()
        {
            Int16 width = 0;

            Int16 height = 0;

            LayoutHelper.GetFinalLayoutArea(out width, out height);

            m_Layout.Width = width;

            m_Layout.Height = height;

            m_Layout.Top = 0;
            m_Layout.Left = 0;
            ((Document)m_Layout).Temporary = true;

            // Switching a maximized window to normal and back re-applies the maximized state after
            // the size and position changes above.
            if (m_Layout.WindowState == CDWindowState.cdWindowStateMaximized)
            {
                m_Layout.WindowState = CDWindowState.cdWindowStateNormal;
                m_Layout.WindowState = CDWindowState.cdWindowStateMaximized;
            }
        }

        /// <summary>
        /// If SaveCDGeneratedLayoutFile key is set, this method will save the .lay file
        /// </summary>
        protected void SaveLayInformation(IBnGateway bnGateway)
        {
            // Saves under the layout's own name, which CreateInitLayout set from the lower-cased
            // gateway name.
            LayFileManager.instance.SaveLayFile(bnGateway, m_Layout, m_Layout.Name);
        }

        protected void DisposeLayout()
        {
            // Only clears the reference; GetLayoutDetails must run again before further
            // instruments or UpdateFinalLayoutDetails.
            m_Layout = null;
        }

        /// <summary>
        /// Each call creates a new layout and replaces m_Layout, so instruments added earlier stay
        /// on the previous layout.
        /// </summary>
        protected Layout GetLayoutDetails(IBnGateway bnGateway)
        {
            m_Layout = CreateInitLayout(bnGateway);

            return m_Layout;
        }


        /// <summary>
        /// Create the initial layout object.
        /// </summary>
        private Layout CreateInitLayout(IBnGateway bnGateway)
        {
            Layout dsLay = null;

            // Lower-cased gateway name; the same name is used to look up and open a saved .lay
            // file.
            string layoutName = GetLayoutName(bnGateway);

            // The name is written back to the gateway only when it is non-empty.
            if (string.IsNullOrEmpty(layoutName) == false)
            {
                bnGateway.GatewayLayoutName = layoutName;
            }

            dsLay =LayoutHelper.AddNewLayout(layoutName);

            // Resets LayoutHelper's error collection, so errors logged by AddInstrumentErrors
            // belong to this layout.
            LayoutHelper.InitErrorBuilder();

            // DEFAULT

            dsLay.AmbientBackColor = Utils.GWBackGroundColor;

            return dsLay;
        }

        private string GetLayoutName(IBnGateway bnGateway)
        {
            // ToLower uses the current culture; a gateway named "GW_Main" gives "gw_main".
            return bnGateway.Name.ToLower();
        }

        /// <summary>
        /// Records the direction before CreateHeader reads it; overrides that skip the base call
        /// leave m_Direction unchanged.
        /// </summary>
        protected virtual void CreateDirectionInstrument(GatewayDirection direction)
        {
            m_Direction = direction;

            CreateHeader();
        }

        /// <summary>
        /// Returns false when LayoutHelper finds no network nodes for the direction, and otherwise
        /// whether any node has a filter.
        /// </summary>
        protected bool IsFilterPresentOnDirection(GatewayDirection direction, IBnGateway bnGateway)
        {
            bool isPresent = false;

            IBnGWNetworkNodes nwNodes = LayoutHelper.GetNWNodesOnDirection(direction,bnGateway);

            if (nwNodes != null)
            {
                isPresent = IsFilterPresent(nwNodes);
            }

            return isPresent;
        }

        private bool IsFilterPresent(IBnGWNetworkNodes nwNodes)
        {
            bool isFilter = false;

            // Stops at the first node with at least one filter; an empty node collection gives
            // false.
            foreach (IBnGWNetworkNode gWNetworkItem in nwNodes)
            {
                if (gWNetworkItem.GWFilters.Count > 0)
                {
                    isFilter = true;
                    break;
                }
            }
            return isFilter;
        }

        
        /// <summary>
        /// If LayFileManager reports a valid saved layout for this gateway, opens it and returns
        /// true; otherwise nothing is opened and it returns false.
        /// </summary>
        protected bool OpenIfValidLayExists(IBnGateway bnGateway)
        {
            bool isLayExists = false;

            isLayExists = LayFileManager.instance.IsValidLayExist(bnGateway, GetLayoutName(bnGateway));

            if (isLayExists == true)
            {
                LayFileManager.instance.OpenLayoutFromLay(bnGateway,GetLayoutName(bnGateway));
            }

            return isLayExists;
        }

        private void CreateHeader()
        {
            try
            {
                // Direction One gets the main block headline and Two the static headline; any
                // other value adds no header.
                if (m_Direction == GatewayDirection.One)
                {
                    AddInstrument(string.Empty, "Headline_Text_MainBlock");
                }

                if (m_Direction == GatewayDirection.Two)
                {
                    AddInstrument(string.Empty, "Headline_StaticText");
                }
            }
            catch
            {
                // Any exception from the lookup or creation is swallowed and logged, so header
                // failures do not stop the rest of the layout.
                AddInstrumentErrors("Direction " + m_Direction.ToString() + ": Error occured while generating instrument." + Environment.NewLine);
            }
        }

        /// <summary>
        /// Adds only the node's name instrument; overrides can add more per node.
        /// </summary>
        protected virtual void CreateNWNodeInstrument(IBnGWNetworkNode gwNWNode)
        {
            CreateNWNodeName(gwNWNode.Name);
        }

        private void CreateNWNodeName(string nwNodeName)
        {
            try
            {
                // A null or empty name falls back to the "Unspecified_Text" instrument, created
                // without display text.
                if (string.IsNullOrEmpty(nwNodeName) == false)
                {
                    AddInstrument(string.Empty, "Headline_ECU_Text", nwNodeName);
                }
                else
                {
                    AddInstrument(string.Empty, "Unspecified_Text");
                }
            }
            catch
            {
                AddInstrumentErrors("Network Node name for " + nwNodeName + ": Error occured while generating instrument." + Environment.NewLine);
            }
        }

        /// <summary>
        /// Adds the container headline for CAN or J1939; any other protocol adds nothing.
        /// </summary>
        protected virtual void CreateFilterContainerInstrument(ProtocolType protocolType)
        {
            if (protocolType == ProtocolType.CAN)
            {
                CreateCANFilterContainer();
            }

            if (protocolType == ProtocolType.J1939)
            {
                CreateJ1939FilterContainer();
            }
        }

        private void CreateCANFilterContainer()
        {
            try
            {
                AddInstrument(string.Empty, "Headline_Text_1");
            }
            catch
            {
                AddInstrumentErrors("CAN Filter Container: Error occured while generating instrument." + Environment.NewLine);
            }
        }

        private void CreateJ1939FilterContainer()
        {
            try
            {
                AddInstrument(string.Empty, "Headline_Text_1_Controller");
            }
            catch
            {
                AddInstrumentErrors("J1939 Filter Container: Error occured while generating instrument." + Environment.NewLine);
            }
        }

        protected virtual void CreateMessageName(string messageName)
        {
            try
            {
                // The message name is placed one unit right of and below the current position.
                AddInstCustomPosition(string.Empty, "Timeline_messageName", messageName,
                   Convert.ToInt16(LayoutHelper.InstPositionH + 1),
                   Convert.ToInt16(LayoutHelper.InstPositionV + 1)
                   );
            }
            catch
            {
                AddInstrumentErrors("MessageName instrument for " + messageName + ": Error occured while generating instrument." + Environment.NewLine);
            }
        }

        protected virtual void CreateHits(IBnGWVariable hits)
        {
            try
            {
                // Hits counter sits 160 units to the right on the same row as the message name.
                short instpositionH = Convert.ToInt16(LayoutHelper.InstPositionH + Convert.ToInt16(160));

                AddInstCustomPosition(hits.TRCPath, "hits", string.Empty,
                    instpositionH,
                    Convert.ToInt16(LayoutHelper.InstPositionV + 1)
                    );
            }
            catch
            {
                AddInstrumentErrors(hits.Name + ": Error occured while generating signal instrument for " + MessageName + Environment.NewLine);
            }
        }

        protected virtual void CreateEnable(IBnGWVariable enable)
        {
            try
            {
                Int16 instPositionH = Convert.ToInt16(LayoutHelper.InstPositionH + 1);
                // Enable switch goes one unit right and 22 units down, below the message name.
                Int16 instPositionV = Convert.ToInt16(LayoutHelper.InstPositionV + 22);

                AddInstCustomPosition(enable.TRCPath, "enable", string.Empty,
                    instPositionH,
                    instPositionV
                    );
            }
            catch
            {
                AddInstrumentErrors(enable.Name + ": Error occured while generating signal instrument for " + MessageName + Environment.NewLine);
            }
        }

        protected virtual void CreateID(IBnGWVariable id)
        {
            try
            {
                // ID input at 30 right and 25 down; the mask input uses the same vertical offset,
                // so both share one row.
                Int16 instPositionH = Convert.ToInt16(LayoutHelper.InstPositionH + 30);

                Int16 instPositionV = Convert.ToInt16(LayoutHelper.InstPositionV + 25);

                AddInstCustomPosition(id.TRCPath, "id_input", string.Empty,
                    instPositionH,
                    instPositionV
                    );
            }
            catch
            {
                AddInstrumentErrors(id.Name + ": Error occured while generating signal instrument for " + MessageName + Environment.NewLine);
            }
        }

        protected virtual void CreateMask(IBnGWVariable mask)
        {
            try
            {
                // Mask input sits 140 units right, on the row of the ID input.
                Int16 instPositionH = Convert.ToInt16((LayoutHelper.InstPositionH + 140));

                Int16 instPositionV = Convert.ToInt16((LayoutHelper.InstPositionV + 25));

                AddInstCustomPosition(mask.TRCPath, "mask_input", string.Empty,
                    instPositionH,
                    instPositionV
                    );
            }
            catch
            {
                AddInstrumentErrors(mask.TRCPath + ": Error occured while generating signal instrument for " + MessageName + Environment.NewLine);
            }
        }

        /// <summary>
        /// Name of the filter most recently passed to CreateFilterInstruments; used only in error
        /// messages.
        /// </summary>
        private string MessageName
        {
            get
            {
                return m_MessageName;
            }
        }

        /// <summary>
        /// Lays out one filter: container headline, message name and hits on the first row, enable,
        /// ID and mask below, then for J1939 the priority, source and PDU selection boxes, and
        /// finally moves down for the next filter.
        /// </summary>
        public void CreateFilterInstruments(object bnFilter)
        {
            // A null or unrecognised filter yields an empty GWFilterInfo; for null the check below
            // then skips everything.
            GWFilterInfo gwfilterInfo = GetFilterInfo(bnFilter);

            if (bnFilter != null)
            {
                CreateFilterContainer(bnFilter);

                // Each row starts again from m_RefPosH so offsets are applied from the same left
                // edge.
                LayoutHelper.SetHorizontalPosition(m_RefPosH);

                // Stored in the field so the Create* error messages can name the filter.
                string messageName = m_MessageName = gwfilterInfo.MessageName;

                CreateMessageName(messageName);

                // A variable that is null is skipped silently; one present but with an empty TRC
                // path is logged as missing configuration instead of creating an instrument.
                if (gwfilterInfo.HitCounterVariable != null)
                {
                    if (string.IsNullOrEmpty(gwfilterInfo.HitCounterVariable.TRCPath) == false)
                    {
                        CreateHits(gwfilterInfo.HitCounterVariable);
                    }
                    else
                    {
                        AddInstrumentErrors(gwfilterInfo.HitCounterVariable.Name + ": TRC Information is not present in configuration file." + Environment.NewLine);
                    }
                }

                LayoutHelper.SetHorizontalPosition(m_RefPosH);

                if (gwfilterInfo.EnableSwitchVariable != null)
                {
                    if (string.IsNullOrEmpty(gwfilterInfo.EnableSwitchVariable.TRCPath) == false)
                    {
                        CreateEnable(gwfilterInfo.EnableSwitchVariable);
                    }
                    else
                    {
                        AddInstrumentErrors(gwfilterInfo.EnableSwitchVariable.Name + ": TRC Information is not present in configuration file." + Environment.NewLine);
                    }
                }

                if (gwfilterInfo.MessageIDVariable != null)
                {
                    if (string.IsNullOrEmpty(gwfilterInfo.MessageIDVariable.TRCPath) == false)
                    {
                        CreateID(gwfilterInfo.MessageIDVariable);
                    }
                    else
                    {
                        AddInstrumentErrors(gwfilterInfo.MessageIDVariable.Name + ": TRC Information is not present in configuration file." + Environment.NewLine);
                    }
                }

                if (gwfilterInfo.FilterMaskVariable != null)
                {
                    if (string.IsNullOrEmpty(gwfilterInfo.FilterMaskVariable.TRCPath) == false)
                    {
                        CreateMask(gwfilterInfo.FilterMaskVariable);
                        
                    }
                    else
                    {
                        AddInstrumentErrors(gwfilterInfo.FilterMaskVariable.Name + ": TRC Information is not present in configuration file." + Environment.NewLine);
                    }
                }

                LayoutHelper.SetHorizontalPosition(m_RefPosH);

                // Moves down before the selection box row: 50 units for J1939, VerticalOffset.Ten
                // for CAN.
                if (bnFilter is IBnGWJ1939Filter)
                {
                    LayoutHelper.UpdateVerticalPosition(50);
                }
                else if (bnFilter is IBnGWCANFilter)
                {
                    LayoutHelper.UpdateVerticalPosition(Convert.ToInt16(VerticalOffset.Ten));
                }

                // Priority, source and PDU variables are filled only for J1939 filters, so for CAN
                // filters these blocks are skipped.
                if (gwfilterInfo.PriorityVariable != null)
                {
                    if (string.IsNullOrEmpty(gwfilterInfo.PriorityVariable.TRCPath) == false)
                    {
                        Createj1939PrioritySelectionBox(gwfilterInfo.PriorityVariable);
                    }
                    else
                    {
                        AddInstrumentErrors(gwfilterInfo.PriorityVariable.Name + ": TRC Information is not present in configuration file." + Environment.NewLine);
                    }
                }

                if (gwfilterInfo.SourceVariable != null)
                {
                    if (string.IsNullOrEmpty(gwfilterInfo.SourceVariable.TRCPath) == false)
                    {
                        Createj1939SourceSelectionBox(gwfilterInfo.SourceVariable);
                    }
                    else
                    {
                        AddInstrumentErrors(gwfilterInfo.SourceVariable.Name + ": TRC Information is not present in configuration file." + Environment.NewLine);
                    }
                }

                // The PDU selection box is added only when the filter's PDU format equals "PDU1",
                // compared case-insensitively.
                if (gwfilterInfo.PDUSVariable != null && String.Compare(gwfilterInfo.PDUFormat, m_PDUFormat, true) == 0)
                {
                    if (string.IsNullOrEmpty(gwfilterInfo.PDUSVariable.TRCPath) == false)
                    {
                        CreatePDUVariableSelectionBox(gwfilterInfo.PDUSVariable);
                    }
                    else
                    {
                        AddInstrumentErrors(gwfilterInfo.PDUSVariable.Name + ": TRC Information is not present in configuration file." + Environment.NewLine);
                    }
                }

                LayoutHelper.SetHorizontalPosition(m_RefPosH);

                // Leaves a gap of VerticalOffset.Fourty before the next filter's container.
                LayoutHelper.UpdateVerticalPosition(Convert.ToInt16(VerticalOffset.Fourty));
            }
        }

        /// <summary>
        /// Builds parallel lists of node names and addresses used by the source and PDU selection
        /// boxes; a null collection leaves the previous lists in place.
        /// </summary>
        public void GetECUInfoArrayLists(IBnGWNetworkNodes networkNodes)
        {
            if (networkNodes != null)
            {
                m_ArrListECUNames = new ArrayList();
                m_ArrListECUAddress = new ArrayList();

                foreach (IBnGWNetworkNode gWNetworkItem in networkNodes)
                {
                    // Nodes named "unspecified" in any letter case are left out of both lists, so
                    // indexes in the two lists stay aligned.
                    if (gWNetworkItem.Name.ToLower() != "unspecified")
                    {
                        m_ArrListECUNames.Add(gWNetworkItem.Name);
                        m_ArrListECUAddress.Add(gWNetworkItem.Address);
                    }
                }
            }
        }

        /// <summary>
        /// Fills the priority list with the values 0 through 7; it serves as both display entries
        /// and values for the priority box.
        /// </summary>
        public void GetPriorityArrayList()
        {
            m_ArrListPriority = new ArrayList(8);
            for (int loop = 0; loop < 8; loop++)
            {
                m_ArrListPriority.Add(loop);
            }
        }

        /// <summary>
        /// Method to get GWFilter Information
        /// </summary>
        /// <param name="objFilter"></param>
        private GWFilterInfo GetFilterInfo(object objFilter)
        {
            // Stays empty when the object is neither filter type.
            GWFilterInfo objFilterInfo = new GWFilterInfo(); ;

            // J1939 is tested first, so an object implementing both interfaces is read as a J1939
            // filter.
            if (objFilter is IBnGWJ1939Filter)
            {
                objFilterInfo = GetFilterInfo(objFilter as IBnGWJ1939Filter);
            }
            else if (objFilter is IBnGWCANFilter)
            {
                objFilterInfo = GetFilterInfo(objFilter as IBnGWCANFilter);
            }

            return objFilterInfo;
        }

        private GWFilterInfo GetFilterInfo(IBnGWJ1939Filter ibnGWJ1939filter)
        {
            GWFilterInfo gWFilterInfo = new GWFilterInfo();

            if (ibnGWJ1939filter != null)
            {
                gWFilterInfo.MessageName = ibnGWJ1939filter.MessageName;
                gWFilterInfo.FilterMaskVariable = ibnGWJ1939filter.FilterMaskVariable;
                gWFilterInfo.EnableSwitchVariable = ibnGWJ1939filter.EnableSwitchVariable;
                gWFilterInfo.HitCounterVariable = ibnGWJ1939filter.HitCounterVariable;
                gWFilterInfo.MessageIDVariable = ibnGWJ1939filter.MessageIDVariable;
                gWFilterInfo.PDUSVariable = ibnGWJ1939filter.PDU_SVariable;
                gWFilterInfo.PriorityVariable = ibnGWJ1939filter.PriorityVariable;
                gWFilterInfo.SourceVariable = ibnGWJ1939filter.SourceVariable;
                // The PDU format is copied only here; CAN filter info leaves it unset.
                gWFilterInfo.PDUFormat = ibnGWJ1939filter.PDUFormat;
            }

            return gWFilterInfo;
        }

        /// <summary>
        /// Copies only the five variables a CAN filter has; the J1939-only fields stay unset.
        /// </summary>
        private GWFilterInfo GetFilterInfo(IBnGWCANFilter ibnGWCANfilter)
        {
            GWFilterInfo gWFilterInfo = new GWFilterInfo();

            if (ibnGWCANfilter != null)
            {
                gWFilterInfo.MessageName = ibnGWCANfilter.MessageName;
                gWFilterInfo.FilterMaskVariable = ibnGWCANfilter.FilterMaskVariable;
                gWFilterInfo.EnableSwitchVariable = ibnGWCANfilter.EnableSwitchVariable;
                gWFilterInfo.HitCounterVariable = ibnGWCANfilter.HitCounterVariable;
                gWFilterInfo.MessageIDVariable = ibnGWCANfilter.MessageIDVariable;
            }

            return gWFilterInfo;
        }

        /// <summary>
        /// After a CAN container the layout moves down 3 units; a J1939 container adds no extra
        /// step.
        /// </summary>
        private void CreateFilterContainer(object filter)
        {
            if (filter is IBnGWJ1939Filter)
            {
                CreateFilterContainerInstrument(ProtocolType.J1939);
            }
            else if (filter is IBnGWCANFilter)
            {
                CreateFilterContainerInstrument(ProtocolType.CAN);
                LayoutHelper.UpdateVerticalPosition(3);
            }
        }

        /// <summary>
        /// Placed exactly at the current position; m_ArrListPriority must be filled by
        /// GetPriorityArrayList first.
        /// </summary>
        private void Createj1939PrioritySelectionBox(IBnGWVariable priority)
        {
            try
            {
                AddInstCustomPosition(priority.TRCPath, "1_Message1_prio_selectionbox", string.Empty,
                   LayoutHelper.InstPositionH,
                   LayoutHelper.InstPositionV,
                   m_ArrListPriority,
                   m_ArrListPriority
                   );
            }
            catch
            {
                AddInstrumentErrors(priority.Name + ": Error occured while generating signal instrument for " + MessageName + Environment.NewLine);
            }
        }

        /// <summary>
        /// Placed 5 units right on the selection row, listing ECU names with their addresses as
        /// values from GetECUInfoArrayLists.
        /// </summary>
        private void Createj1939SourceSelectionBox(IBnGWVariable source)
        {
            try
            {
                Int16 instPositionH = Convert.ToInt16((LayoutHelper.InstPositionH + 5));

                AddInstCustomPosition(source.TRCPath, "1_Message1_src_selectionBox", string.Empty,
                   instPositionH,
                   LayoutHelper.InstPositionV,
                    m_ArrListECUNames,
                    m_ArrListECUAddress
                   );
            }
            catch
            {
                AddInstrumentErrors(source.Name + ": Error occured while generating signal instrument for " + MessageName + Environment.NewLine);
            }
        }

        /// <summary>
        /// Placed 20 units right on the same row and uses the same ECU name and address lists as
        /// the source box.
        /// </summary>
        private void CreatePDUVariableSelectionBox(IBnGWVariable pdu)
        {
            try
            {
                Int16 instPositionH = Convert.ToInt16((LayoutHelper.InstPositionH + 20));

                AddInstCustomPosition(pdu.TRCPath, "1_Message1_pdu_s_selectionBox", string.Empty,
                   instPositionH,
                   LayoutHelper.InstPositionV,
                    m_ArrListECUNames,
                    m_ArrListECUAddress
                   );
            }
            catch
            {
                AddInstrumentErrors(pdu.Name + ": Error occured while generating signal instrument for " + MessageName + Environment.NewLine);
            }
        }

        /// <summary>
        /// All error messages go to LayoutHelper's collection, which CreateInitLayout resets for
        /// each new layout.
        /// </summary>
        protected void AddInstrumentErrors(string errorString)
        {
            LayoutHelper.AppendError(errorString);
        }

    }
}
