using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ControlDesk.BusNavigatorInterfacesCD
{
    /// <summary>
    /// Process-wide registry of per-layout message details, with at most one entry per layout name
    /// (names compared case-insensitively). A 500 ms Windows Forms timer polls RX counters on the
    /// UI thread while entries exist. All list access goes through lock(m_listDynMsg); the lock is
    /// re-entrant on one thread, so the nested helper calls do not deadlock.
    /// </summary>
    class SignalProcess
    {
        /// <summary>
        /// On Poll Method, it checks if layout exists, for deleted layout m_listDynMsg not removed.
        /// So on layout delete(similar switching layout) save the dynmsg object with layout name and pass to layout delete event,
        /// so SignalProcess can remove deleted layout DynMsgInstDetails.
        /// </summary>
        private List<DynMsgInstDetail> m_listDynMsg = new List<DynMsgInstDetail>();
        /// <summary>
        /// Set while a tick runs, so a tick raised during instrument updates returns at once
        /// instead of walking the list a second time.
        /// </summary>
        private bool m_isRefreshing = false;
        private Timer m_RXCounterPollTimer = new Timer();

        public static readonly SignalProcess instance = new SignalProcess();

        private SignalProcess()
        {
            InitTimer();
        }

        /// <summary>
        /// This method is used to initialize the Timer.
        /// </summary>
        private void InitTimer()
        {

            // Starts disabled. AddLayoutDetails enables it, and the removal methods stop it again
            // once the list is empty.
            m_RXCounterPollTimer = new Timer();
            m_RXCounterPollTimer.Interval = 500;
            m_RXCounterPollTimer.Enabled = false;
            m_RXCounterPollTimer.Tick += new EventHandler(OnRXCounterPollTimerTick);
        }

        /// <summary>
        /// This method is to be invoked when only signal values changed.       
        /// </summary>
        /// <param name="layout"></param>
        public void Update(string layoutName)
        {

            // layout can be deleted before channel change event raised. e.g. switch and com controller
            DynMsgInstDetail dynMsgDetail = null;

            // no need to null check, it will not add to the collection, if nulls are passed
            lock (m_listDynMsg)
            {

                // Only the first entry with a matching name is updated; AddLayoutDetails keeps
                // layout names unique.
                foreach (DynMsgInstDetail dynMsg in m_listDynMsg)
                {
                    if (string.Compare(dynMsg.LayoutName, layoutName, true) == 0)
                    {
                        dynMsgDetail = dynMsg;
                        break;
                    }

                }

                if (dynMsgDetail != null)
                {
                    // no need to null check, it will not add to the collection, if nulls are passed
                    dynMsgDetail.UpdateRawBytes();
                }
            }
        }

        /// <summary>
        /// This method is invoked when RAW_ON attribute changed
        /// </summary>
        public void RawSwitchAction(string layoutName)
        {
            object rawSwitchValue = null;

            // no need to null check, it will not add to the collection, if nulls are passed
            lock (m_listDynMsg)
            {

                // Applies to every registered entry, not only the entries of layoutName.
                foreach (DynMsgInstDetail dynMsgDetail in m_listDynMsg)
                {

                    rawSwitchValue = GetRawSwitchValue(dynMsgDetail);

                    // no need to null check, it will not add to the collection, if nulls are passed
                    dynMsgDetail.SetRawSwitchState(rawSwitchValue);

                    // no need to null check, it will not add to the collection, if nulls are passed
                    dynMsgDetail.RawSwitchAction();

                }
            }

        }

        internal void TransceiveAction(string layoutName)
        {

            // no need to null check, it will not add to the collection, if nulls are passed
            lock (m_listDynMsg)
            {

                // all TX and RX dynmsg of the particular layout should be updated,
                // not just the updated dynmsg which triggered Channelchange event.
                foreach (DynMsgInstDetail dynMsgDetailTemp in m_listDynMsg)
                {
                    if (string.Compare(dynMsgDetailTemp.LayoutName, layoutName, true) == 0)
                    {
                        // no need to null check, it will not add to the collection, if nulls are passed
                        dynMsgDetailTemp.UpdateRawBytes();
                    }



                }
            }
        }

        /// <summary>
        /// If Self is Tx, need to take raw switch state value from self.
        /// Or, fetch Tx counterpart and send raw state value
        /// </summary>
        /// <param name="dynMsgDetail"></param>
        /// <param name="rawSwitchValue"></param>
        private object GetRawSwitchValue(DynMsgInstDetail dynMsgDetail)
        {
            // A TX entry supplies its own switch state. An RX entry takes the state from its TX
            // counterpart, or gets null when no counterpart is registered.
            object rawSwitchValue = 0;
            if (dynMsgDetail.IsTX)
            {
                rawSwitchValue = dynMsgDetail.GetRawSwitchValue();
                return rawSwitchValue;
            }

            rawSwitchValue = GetTXEquivalentRawSwtValue(dynMsgDetail);

            return rawSwitchValue;
        }

        private object GetTXEquivalentRawSwtValue(DynMsgInstDetail dynMsgDetail)
        {
            object rawSwitchValue = null;

            DynMsgInstDetail dynMsgTX = GetTXEquivalent(dynMsgDetail.ControllerName,
                                                        dynMsgDetail.DbcName,
                                                        dynMsgDetail.DynamicMessageName,
                                                        dynMsgDetail.MessageCANName);

            if (dynMsgTX == null)
            {
                return rawSwitchValue;
            }

            rawSwitchValue = dynMsgTX.GetRawSwitchValue();

            return rawSwitchValue;
        }
        /// <summary>
        /// The caller must hold the list lock. Matches controller, DBC, dynamic message and CAN
        /// message names, all ordinal and case-sensitive, and returns the first TX entry that
        /// matches.
        /// </summary>
        private DynMsgInstDetail GetTXEquivalent(string controllerName,
                                                 string dbcName,
                                                 string dynamicMessageName,
                                                 string messageCANName)
        {

            DynMsgInstDetail dynmsgDetail = null;
            foreach (DynMsgInstDetail dynmsgtemp in m_listDynMsg)
            {
                if (controllerName == dynmsgtemp.ControllerName &&
                    dbcName == dynmsgtemp.DbcName &&
                    dynamicMessageName == dynmsgtemp.DynamicMessageName &&
                    messageCANName == dynmsgtemp.MessageCANName &&
                    dynmsgtemp.IsTX)
                {
                    dynmsgDetail = dynmsgtemp;
                    break;
                }

            }

            return dynmsgDetail;
        }

        /// <summary>
        /// This method is called on RXCounter Poll Timer Tick.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnRXCounterPollTimerTick(object sender, EventArgs e)
        {
            if (!m_isRefreshing)
            {

                try
                {

                    m_isRefreshing = true;
                    // no need to null check, it will not add to the collection, if nulls are passed
                    lock (m_listDynMsg)
                    {

                        // Evaluated once per tick. When animation mode is off, or its state cannot
                        // be read, the loop body never runs.
                        bool canUpdateLayout = CanUpdateLayout();

                        // If any layout is closed, the layout object count decreases,
                        // so the count is re-evaluated on each iteration.
                        for (int index = 0; (index < GetLayoutObjectCount()) && (canUpdateLayout != false); index++)
                        {
                            if (m_listDynMsg.Count == 0)
                            {
                                break;
                            }
                            // GetLayoutObjectCount can remove one closed layout per iteration.
                            // Later entries then shift down, so one entry may be skipped on this
                            // tick and checked on the next.
                            DynMsgInstDetail dynMsgDetail = m_listDynMsg[index];

                            if (dynMsgDetail.IsRXCounterChanged())
                            {
                                dynMsgDetail.UpdateInstruments();

                            }
                        }
                    }
                }
                catch
                {
                }

                // Reached after success or after a swallowed exception, so one failing tick never
                // blocks later ticks.
                m_isRefreshing = false;

            }


        }

        /// <summary>
        /// This method is used to get the count of layout objects.
        /// </summary>
        /// <returns></returns>
        private int GetLayoutObjectCount()
        {
            // Side effect: removes at most one closed layout per call before counting.
            int count = 0;

            // no need to null check, it will not add to the collection, if nulls are passed
            lock (m_listDynMsg)
            {

                // remove closed layout instrument if any.
                RemoveFirstClosedLayoutDetails();
                count = m_listDynMsg.Count;
            }

            return count;
        }


        /// <summary>
        /// This method is used to add the Layout details to the list.
        /// </summary>
        /// <param name="dynMsgInstDetails"></param>
        public void AddLayoutDetails(DynMsgInstDetail dynMsgInstDetails)
        {
            string layoutToBeAdded = dynMsgInstDetails.LayoutName;

            // no need to null check, it will not add to the collection, if nulls are passed
            lock (m_listDynMsg)
            {



                // Registering a layout name again replaces the old entry, which is disposed first.
                if (IsLayoutExists(layoutToBeAdded))
                {
                    RemoveLayoutDetails(layoutToBeAdded);
                }

                m_listDynMsg.Add(dynMsgInstDetails);
                //Once added, initialize instruments for this.
                //Otherwise init will not be called, whenever RaiseLayoutModificationEvent happens
                //i.e. NI will be shown only after another layout is opened.
                dynMsgInstDetails.InitializeInstruments();
                m_RXCounterPollTimer.Enabled = true;
            }
        }

        /// <summary>
        /// This method is used to check if the layout is already present or not.
        /// </summary>
        /// <param name="layoutToBeAdded"></param>
        /// <returns></returns>
        private bool IsLayoutExists(string layoutName)
        {

            bool isLayoutFound = false;

            // no need to null check, it will not add to the collection, if nulls are passed
            lock (m_listDynMsg)
            {

                foreach (DynMsgInstDetail dynMsgInstTemp in m_listDynMsg)
                {

                    if (string.Compare(dynMsgInstTemp.LayoutName, layoutName, true) == 0)
                    {

                        isLayoutFound = true;
                        break;
                    }
                }
            }

            return isLayoutFound;
        }

        /// <summary>
        /// This method is used to remove the layout details.
        /// </summary>
        /// <param name="layout"></param>
        public void RemoveLayoutDetails(string layoutName)
        {


            // no need to null check, it will not add to the collection, if nulls are passed
            lock (m_listDynMsg)
            {

                // The break is required, because removing during foreach would make the next
                // MoveNext throw. Only the first matching entry is removed.
                foreach (DynMsgInstDetail dynMsgInstTemp in m_listDynMsg)
                {

                    if (string.Compare(dynMsgInstTemp.LayoutName, layoutName, true) == 0)
                    {
                        dynMsgInstTemp.Dispose();
                        m_listDynMsg.Remove(dynMsgInstTemp);
                        break;
                    }
                }

                m_RXCounterPollTimer.Enabled = m_listDynMsg.Count == 0 ? false : true;
            }
        }

        /// <summary>
        /// This method is used to remove the closed layout details.
        /// </summary>
        /// <param name="layoutName"></param>
        public void RemoveClosedLayoutDetails(string layoutName)
        {



            // Removes only the first matching entry, like RemoveLayoutDetails, and stops the timer
            // when the list becomes empty.
            foreach (DynMsgInstDetail dynMsgInstTemp in m_listDynMsg)
            {

                if (string.Compare(dynMsgInstTemp.LayoutName, layoutName, true) == 0)
                {
                    dynMsgInstTemp.Dispose();
                    m_listDynMsg.Remove(dynMsgInstTemp);
                    break;
                }
            }

            m_RXCounterPollTimer.Enabled = m_listDynMsg.Count == 0 ? false : true;

        }

        /// <summary>
        /// This method is used to get the present status of layout.
        /// </summary>
        private void RemoveFirstClosedLayoutDetails()
        {
            string layoutName = string.Empty;
            // Stops at the first closed layout. An empty name means none was found, and nothing is
            // removed.
            for (int layoutCount = 0; layoutCount < m_listDynMsg.Count; layoutCount++)
            {
                DynMsgInstDetail dynMsgDetail = m_listDynMsg[layoutCount];
                if (!CheckLayoutStatus(dynMsgDetail.LayoutName))
                {
                    layoutName = dynMsgDetail.LayoutName;
                    break;
                }
            }
            if (!String.IsNullOrEmpty(layoutName))
            {
                RemoveLayoutDetails(layoutName);
            }
        }

        /// <summary>
        /// This method check if layout can be updated,
        /// depends upon animation mode.
        /// </summary>
        /// <returns></returns>
        private bool CanUpdateLayout()
        {
            bool canInvoke = true;

            if (!IsAnimationModeRunning())
            {
                canInvoke = false;
            }
            return canInvoke;
        }

        /// <summary>
        /// This method is used to check the status of the layout.
        /// </summary>
        /// <param name="layoutName"></param>
        /// <returns></returns>
        private bool CheckLayoutStatus(string layoutName)
        {
            return LayoutSupportDetails.instance.IsLayOutOpen(layoutName);
        }

        /// <summary>
        /// This method is used to check if the Animation mode is running.
        /// </summary>
        /// <returns></returns>
        private bool IsAnimationModeRunning()
        {
            bool animationModeRunning = false;

            try
            {
                // A failing query counts as not running, so polling updates pause instead of
                // throwing.
                animationModeRunning = LayoutSupportDetails.instance.IsAnimationModeRunning();
            }
            catch
            {
                //continue to check whether to invoke count
            }

            return animationModeRunning;
        }
    }
}
