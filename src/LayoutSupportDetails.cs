using dSPACE.Swamp;
using dSPACE.InstrumentationAutomation;
using dSPACE.TrcParserComponent;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using dSPACE.BusNavigator.Internal;


namespace ControlDesk.BusNavigatorInterfacesCD
{
    internal class LayoutSupportDetails
    {

        

        internal struct LayoutPositionDetails
        {
            public string LayoutName;
            public int Top;
            public int Left;
            public LayoutPositionDetails(string layoutName, int top, int left)
            {
                LayoutName = layoutName;
                Top = top;
                Left = left;
            }
        }


        /// <summary>
        /// See SignalProcess.m_listDynMsg. Tracking deleted layouts because SignalProcess might check the layouts after layout 
        /// is deleted. 
        /// </summary>
        internal static List<LayoutPositionDetails> m_DeletedLayoutPosDetailsList = new List<LayoutPositionDetails>();

        /// <summary>
        /// Single shared instance; the constructor is private.
        /// </summary>
        public static readonly LayoutSupportDetails instance = new LayoutSupportDetails();

        //private variables
        private const string rawBytePathChar = "/RAW_Byte_";
        private const string doubleQuote = "\"";
        private const string forwardSlash = "/";
        private _Application m_Application = null;
        private DSIComponent m_DsiComponent = null;
        private dSPACE.InstrumentationAutomation.Instrumentation m_Instrumentation = null;
        private ConnectionController m_DsiConnectionController = null;
        private IBnValueAccess m_bnValueAccess = null;

        /// <summary>
        /// private constructor
        /// </summary>
        private LayoutSupportDetails()
        {

        }
        /// <summary>
        /// This method is used to set m_Application object.
        /// </summary>
        /// <param name="application"></param>
        internal void SetLayoutSupportDetails(_Application application,object valueAccess)
        {
            try
            {
                if (m_Application == null)
                {
                    // Init runs before m_Application is assigned. If it throws, m_Application
                    // stays null and the next call retries the whole initialisation.
                    InitLayoutSupportDetails(application);
                    m_Application = application;
                }

                if(m_bnValueAccess == null)
                {
                    // Throws InvalidCastException if valueAccess does not implement
                    // IBnValueAccess. A null valueAccess leaves the field null, so a later call
                    // can still set it.
                    m_bnValueAccess = (IBnValueAccess)valueAccess;
                }

            }
            catch (Exception ex)
            {
                throw ex;

            }

        }

        private void InitLayoutSupportDetails(_Application application)
        {

            try
            {

                m_DsiComponent = (DSIComponent)application.get_GetComponent("Instrumentation.Component");
                m_Instrumentation = (dSPACE.InstrumentationAutomation.Instrumentation)m_DsiComponent.GetComponentInterfaceByString("{E9014B14-91C0-11D3-9BB5-00104B6A208F}");

                if (m_DsiConnectionController == null)
                {
                    m_DsiConnectionController = new ConnectionController();
                }

                // An existing ConnectionController is reused. SetConnectionController ignores
                // null, so the previous DataKernel controller is kept in that case.
                m_DsiConnectionController.SetConnectionController((DSIConnectionController)m_Instrumentation.DataKernel);

            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// This method is used to close the layout.
        /// </summary>
        /// <param name="LayoutName"></param>
        internal void CloseLayout(string layoutName)
        {

            // Any exception from the lookup propagates here, unlike in IsLayOutOpen.
            Layout layout = LayoutCollection.Item(layoutName);

            if (layout != null)
            {
                int indexPosInDeletedLayoutList = -1;

                if (m_DeletedLayoutPosDetailsList == null)
                {
                    m_DeletedLayoutPosDetailsList = new List<LayoutPositionDetails>();                    
                }

                // The position is captured before layout.Close() below, while the layout still
                // exists.
                LayoutPositionDetails layPosDetailsToBeDeleted = new LayoutPositionDetails(layoutName,layout.Top,layout.Left);

                foreach(var layPosDetail in m_DeletedLayoutPosDetailsList)
                {
                    if(string.Compare(layPosDetail.LayoutName.ToLowerInvariant(), layPosDetailsToBeDeleted.LayoutName.ToLowerInvariant(), ignoreCase:true) == 0)
                    {
                        // Only the index is recorded here, because removing from the list inside
                        // the foreach would throw. The list holds at most one entry per name
                        // ignoring case, so at most one index can match.
                        indexPosInDeletedLayoutList = m_DeletedLayoutPosDetailsList.IndexOf(layPosDetail);
                    }
                }

                if(indexPosInDeletedLayoutList ==  -1)
                {
                    // store current closed layout position details in a separate list.
                    // this list is used to avoid flickering of layout window.
                    m_DeletedLayoutPosDetailsList.Add(layPosDetailsToBeDeleted);
                }
                else
                {
                    // update the layout position details.
                    m_DeletedLayoutPosDetailsList.RemoveAt(indexPosInDeletedLayoutList);
                    // LayoutPositionDetails is a struct, so the list holds copies. Remove and
                    // re-add is how the entry gets updated, and it moves that entry to the end.
                    m_DeletedLayoutPosDetailsList.Add(layPosDetailsToBeDeleted);
                }


                // close the layout.
                layout.Close();

                // This runs after the position is stored, so the deleted-layout list already holds
                // the entry when SignalProcess is updated.
                SignalProcess.instance.RemoveClosedLayoutDetails(layoutName);

            }

            layout = null;

        }


        /// <summary>
        /// This method is used to check if a particular layout is open or not.
        /// </summary>
        /// <param name="LayoutName"></param>
        /// <returns></returns>
        internal bool IsLayOutOpen(string layoutName)
        {
            Layout layout = null;

            try
            {
                // Any exception from the lookup is treated as a closed layout.
                layout = LayoutCollection.Item(layoutName);
            }
            catch (Exception)
            {
                //Layout is closed
                layout = null;
            }


            return (layout != null);

        }



        /// <summary>
        /// This method is used to read the parameter value from the target.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="variablePath"></param>
        /// <returns></returns>
        internal bool ReadParameter(out object value, string variablePath)
        {
            bool ret = false;
            try
            {
                // Assigned before the null check so the out parameter is always set. The method
                // returns false when no value access exists.
                value = null;
                if (m_bnValueAccess != null)
                {
                    ret = m_bnValueAccess.ReadValue(out value, variablePath);
                }

            }
            catch
            {
                ret = false;
                throw;
            }

            return ret;
        }

        /// <summary>
        /// This method is used to write the parameter value in the target.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="variablePath"></param>
        /// <returns></returns>
        internal bool WriteParameter(object value, string variablePath)
        {
            bool ret = false;
            try
            {
                
                if (m_bnValueAccess != null)
                {
                    m_bnValueAccess.WriteValue(value, variablePath);
                    // This only means WriteValue did not throw; its own outcome is not checked.
                    // With no value access set, nothing is written and false is returned.
                    ret = true;
                }


            }
            catch
            {

                ret = false;
                throw;
            }

            return ret;
        }

        /// <summary>
        /// This method is used to update the transmit raw bytes.
        /// </summary>
        /// <param name="freeRawPath"></param>
        /// <param name="isRawSwitchEnabled"></param>
        /// <param name="rawBytes"></param>
        internal void UpdateTXRawBytes(string freeRawPath, bool isRawSwitchEnabled, byte[] rawBytes)
        {
            // With the switch off the bytes are written in reverse order, otherwise in array
            // order.
            if (!isRawSwitchEnabled)
            {
                WriteRevTxRawBytes(freeRawPath, rawBytes);
                return;
            }
            WriteTxRawBytes(freeRawPath, rawBytes);

        }

        /// <summary>
        /// This method is used to get Auto calculated raw bytes.
        /// </summary>
        /// <param name="freeRawPath"></param>
        /// <returns></returns>
        internal byte[] GetUpdatedRawBytes(string freeRawPath)
        {
            byte[] rawBytes = null;
            try
            {
                // Any failure while reading yields null instead of an exception, so callers must
                // check for null.
                rawBytes = GetRawBytes(freeRawPath);
            }
            catch
            {
            }

            return rawBytes;
        }

        /// <summary>
        /// This method is used to get the raw bytes from the target.
        /// </summary>
        /// <param name="freeRawPath"></param>
        /// <returns></returns>
        private byte[] GetRawBytes(string freeRawPath)
        {
            // Always exactly 8 bytes, mapped to RAW_Byte_1 through RAW_Byte_8.
            byte[] rawBytes = new byte[8];

            try
            {
                for (int index = 1; index <= 8; index++)
                {
                    string rawBytePath = freeRawPath + GetRawBytePathChar(index);

                    object value = null;
                    if (ReadParameter(out value, rawBytePath))
                    {
                        if (value == null)
                        {
                            // A null value is stored as 0. A failed read also leaves 0 at that
                            // position.
                            rawBytes[index - 1] = 0;
                        }
                        else
                        {
                            // Throws OverflowException for values outside 0..255. The exception
                            // reaches GetUpdatedRawBytes, which turns it into a null result.
                            rawBytes[index - 1] = Convert.ToByte(value);
                        }
                    }

                }

            }
            catch
            {
                rawBytes = null;
                throw;
            }


            if (rawBytes != null)
            {

                // Reversing makes RAW_Byte_1 land in rawBytes[7] and RAW_Byte_8 in rawBytes[0].
                // This is the same order WriteRevTxRawBytes writes, so a read after a reversed
                // write returns the original array.
                Array.Reverse(rawBytes);
            }


            return rawBytes;
        }


        /// <summary>
        /// This method is used to write transmit raw byte in reverse order.
        /// </summary>
        /// <param name="freeRawPath"></param>
        /// <returns></returns>
        private void WriteRevTxRawBytes(string freeRawPath, byte[] rawBytes)
        {

            int revCount = 7;
            for (int index = 1; index <= 8; index++)
            {

                string rawBytePath = freeRawPath + GetRawBytePathChar(index);
                // rawBytes[7] goes to RAW_Byte_1 and rawBytes[0] goes to RAW_Byte_8. rawBytes
                // needs at least 8 elements or this throws IndexOutOfRangeException. Each byte is
                // written as an invariant decimal string, e.g. 200 becomes "200".
                WriteParameter(Convert.ToString(rawBytes[revCount], NumberFormatInfo.InvariantInfo), rawBytePath);
                revCount--;
            }


        }

        /// <summary>
        /// This method is used to write transmit Raw bytes in normal order.
        /// </summary>
        /// <param name="freeRawPath"></param>
        /// <returns></returns>
        private void WriteTxRawBytes(string freeRawPath, byte[] rawBytes)
        {

            for (int index = 1; index <= 8; index++)
            {
                string rawBytePath = freeRawPath + GetRawBytePathChar(index);
                // rawBytes[0] goes to RAW_Byte_1. The array needs at least 8 elements; extra
                // elements are ignored.
                WriteParameter(Convert.ToString(rawBytes[index - 1], NumberFormatInfo.InvariantInfo), rawBytePath);

            }

        }

        /// <summary>
        /// This method is used to get the quoted raw byte part of the path for the given index.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        private string GetRawBytePathChar(int index)
        {
            string strRaw = LayoutSupportDetails.rawBytePathChar + index.ToString(NumberFormatInfo.InvariantInfo);

            // Only the leading slash is replaced, since the constant holds a single one. For index
            // 3 the string goes "/RAW_Byte_3", then "/\"RAW_Byte_3", and after the closing quote
            // is appended, "/\"RAW_Byte_3\"".
            strRaw = strRaw.Replace(LayoutSupportDetails.forwardSlash, LayoutSupportDetails.forwardSlash + LayoutSupportDetails.doubleQuote);

            strRaw = strRaw + LayoutSupportDetails.doubleQuote;

            return strRaw;

        }

        /// <summary>
        /// This method is used to clear the data in runtime.
        /// </summary>
        internal void ClearData()
        {
            if (m_Application != null)
            {
                m_Application = null;
            }
            
            
            if (m_DsiComponent != null)
            {
                m_DsiComponent = null;
            }


            
            if (m_DsiConnectionController != null)
            {
                // The nested controller drops its DataKernel reference before this one is
                // released.
                m_DsiConnectionController.Clear();
                m_DsiConnectionController = null;
            }


            
            if (m_Instrumentation != null)
            {
                m_Instrumentation = null;
            }

            // Once cleared, SetLayoutSupportDetails initialises everything again, because its null
            // checks pass.
            m_bnValueAccess = null;

            if (m_DeletedLayoutPosDetailsList != null)
            {
                // The static list is emptied, so closed-layout positions do not survive ClearData.
                m_DeletedLayoutPosDetailsList.Clear();
            }

        }


        /// <summary>
        /// This methods is used to check if the animation mode is running.
        /// </summary>
        /// <returns></returns>
        internal bool IsAnimationModeRunning()
        {
            // Requires SetLayoutSupportDetails to have run, otherwise m_Instrumentation is null
            // and this throws NullReferenceException.
            return m_Instrumentation.AnimationMode == CDAnimationMode.cdAnimationModeStarted;
        }

        /// <summary>
        /// This property is used to get the reference of LayoutCollection.
        /// </summary>
        internal Layouts LayoutCollection
        {
            get
            {
                // Same precondition: this throws NullReferenceException before initialisation and
                // after ClearData.
                return m_Instrumentation.Layouts;
            }
        }

        /// <summary>
        /// This property is used to get the reference of Instrumentation.
        /// </summary>
        internal Instrumentation Instrumentation
        {
            get
            {
                return m_Instrumentation;
            }
        }

        /// <summary>
        /// This property is used to get the reference of DSIConnectionController.
        /// </summary>
        internal ConnectionController DsiConnectionController
        {
            get
            {
                return m_DsiConnectionController;
            }
        }

        /// <summary>
        /// This nested class is used for connecting datakernel.
        /// </summary>
        public class ConnectionController
        {
            //Private Variables
            private DSIConnectionController m_DsiConnectionController;
            private bool m_IsConnectionSuccessful;

            /// <summary>
            /// This method is used to set the reference of DSIConnectionController.
            /// </summary>
            /// <param name="connectionController"></param>
            internal void SetConnectionController(DSIConnectionController connectionController)
            {
                if (connectionController != null)
                {
                    m_DsiConnectionController = connectionController;
                }
            }

            /// <summary>
            /// This method is used to AddConnection in DSIConnectionController.
            /// </summary>
            /// <param name="srcFile"></param>
            /// <param name="srcElem"></param>
            /// <param name="destFile"></param>
            /// <param name="destElem"></param>
            /// <param name="readEventFile"></param>
            /// <param name="readEventElem"></param>
            /// <param name="writeEventFile"></param>
            /// <param name="writeEventElem"></param>
            /// <param name="dataGroup"></param>
            internal void AddConnection(string srcFile, string srcElem, string destFile, string destElem, string readEventFile, string readEventElem, string writeEventFile, string writeEventElem, string dataGroup)
            {

                if (m_DsiConnectionController != null)
                {
                    // Status is reset first, so a throwing AddConnection leaves it false. With no
                    // controller set, the status from the previous call is kept.
                    m_IsConnectionSuccessful = false;

                    short connectionResult = m_DsiConnectionController.AddConnection(srcFile, srcElem, destFile, destElem, readEventFile, readEventElem, writeEventFile, writeEventElem, dataGroup);

                    // Only a positive result counts as success; zero and negative results are
                    // failures.
                    m_IsConnectionSuccessful = (connectionResult > 0) ? true : false;
                }


            }

            /// <summary>
            /// This method is used to get the connection status.
            /// </summary>
            /// <returns></returns>
            internal bool GetConnectionStatus()
            {
                return m_IsConnectionSuccessful;
            }

            /// <summary>
            /// This method is used to clear m_DsiConnectionController.
            /// </summary>
            internal void Clear()
            {
                if (m_DsiConnectionController != null)
                {
                    m_DsiConnectionController = null;
                }
            }
        }
    }
}
