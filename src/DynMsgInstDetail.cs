using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Text;
using dSPACE.CanCodingLib;
using CheckButtonLib;
using NumericInputLib;
using System.Runtime.InteropServices;

namespace ControlDesk.BusNavigatorInterfacesCD
{
	/// <summary>
	/// This class holds and does the operation of holding dynamic/standard/transmit/receive messages in the layout .
	/// </summary>
    internal class DynMsgInstDetail : IDisposable
    {
        # region members

        /// <summary>
        /// Path padding for the TX part of the FreeRAW variable
        /// </summary>
        private const string freeRawTXMessagePathPadding = "/\"TX\"";

        /// <summary>
        /// Path padding for the RX part of the FreeRAW variable
        /// </summary>
        private const string freeRawRXMessagePathPadding = "/\"RX\"";

        /// <summary>
        /// Path padding for the RX counter of the FreeRAW variable
        /// </summary>
        private const string freeRawRXCounterPathPadding = "/\"RXCounter\"";

        /// <summary>
        /// This is message name  given by the user  
        /// </summary>
         private string m_dynamicMessageName;

        /// <summary>
        /// This is the name of the message that is in the databse 
        /// </summary>
         private string m_messageCANName;
        
        /// <summary>
        ///  specifies whether the instance is a TX message or not.
        /// </summary>
         private bool m_isTX;
        
        /// <summary>
        /// Specifies the layout for the message to be placed in 
        /// </summary>
         private string m_layoutName;

        /// <summary>
        ///  Specifies the DBC name for the message
        /// </summary>
         private string m_dbcName;

        /// <summary>
        /// This is the controller name on which the message is present
        /// </summary>
         private string m_controllerName;

        /// <summary>
        /// RX Counter RAW path information
        /// </summary>
         private RXCounterVarInfo m_RXCounterVarInfo = null;

         #region Instruments

        /// <summary>
        /// Holds the list of different signal instruments for each message
        /// </summary>
         private Dictionary<string, InstrumentDetails> m_dictSignalInstruments = new Dictionary<string, InstrumentDetails>();

        /// <summary>
        /// The RawSwitch for enabling raw bytes 
        /// </summary>
         private CheckButton m_RawSwitch;

        /// <summary>
        /// List of raw bytes for the current message
        /// </summary>
         private List<NumericInput> m_rawByteInstruments;

         #endregion

        /// <summary>
        /// DBCMessage that is used to hold the format of  the CAN message
        /// </summary>
        private DBCMessage m_dbcMessage;

        /// <summary>
        /// string that holds the FreeRAW path for the raw bytes
        /// </summary>
         private string m_freeRAWPath;

        /// <summary>
        /// State flag that indicates whether coresponding raw switch is enabled or not 
        /// </summary>
         private bool m_rawSwitchState;

        /// <summary>
        /// Long value of the last data on the raw bytes
        /// </summary>
         private ulong m_lastRawData;

        /// <summary>
        /// Mode Manager details 
        /// </summary>
         private InstrumentDetails m_modeManagerInstDetails;

        /// <summary>
        /// Flag used to indicate TX is enabled or not
        /// </summary>
        private bool m_CanTransceiveData;

        /// <summary>
        /// Check button instrument used for enable the messges
        /// </summary>
        private CheckButton m_EnableCheckButton;

        #endregion

        # region Contructors and Destructors

        //Constructor to store the corresponding informations about the current message
        /// <summary>
        /// Contructor for the class
        /// </summary>
        /// <param name="controllerName">Name of the controller</param>
        /// <param name="messageName">Message name in the layout </param>
        /// <param name="canName">Name of the CAN message</param>
        /// <param name="dbcName">Name of the DBC</param>
        /// <param name="isTX">flag indicating whether TX</param>
        public DynMsgInstDetail(string controllerName, string messageName, string canName, string dbcName,bool isTX)
        {
            // The FreeRAW path, DBC message and instruments start unset. SetFreeRAWPath and
            // SetDBCMessage must run before the update methods, which dereference them.
            m_dynamicMessageName = messageName;
            m_messageCANName = canName;
            m_dbcName = dbcName;
            m_isTX = isTX;
            m_controllerName = controllerName;
            m_rawByteInstruments = new List<NumericInput> ();
        }
        # endregion

        # region Properties

        // Dynamic message name identified from the layout
        public string DynamicMessageName
        {
            get { return m_dynamicMessageName; }
        }

        //CAN message name identified from the DBC
        public string MessageCANName
        {
            get { return m_messageCANName; }
        }
        
        /// <summary>
        /// Flag determining Tx or Rx Message
        /// </summary>
        public bool IsTX
        {
            get { return m_isTX; }
        }
        
        /// <summary>
        /// Layout name of the current dynamic message
        /// </summary>
        public string LayoutName
        {
            get { return m_layoutName; }
            set { m_layoutName = value; }
        }

        /// <summary>
        /// DBC name category given by the user 
        /// </summary>
        public string DbcName
        {
            get { return m_dbcName; }
        }
        /// <summary>
        /// Controller Name on which the messages is present
        /// </summary>
        public string ControllerName
        {
            get { return m_controllerName; }
        }

        /// <summary>
        /// Property for the raw switch 
        /// </summary>
        public CheckButton RawSwitch
        {
            get { return m_RawSwitch; }
            set { m_RawSwitch = value; }
        }

        /// <summary>
        /// Flag to find whether raw switch is enabled ?
        /// </summary>
        public bool IsRawSwitchEnabled
        {
            get { return m_rawSwitchState; }
        }

        /// <summary>
        /// DBC Message that is present in the message
        /// </summary>
        public DBCMessage DBCMessage
        {
            get { return m_dbcMessage; }
        }

        /// <summary>
        ///Property for the message enable labelled instrument
        /// </summary>
        public CheckButton MessageEnable
        {
            get { return m_EnableCheckButton; }
            set { m_EnableCheckButton = value; }
        }
        # endregion

        /// <summary>
        /// Creates a new entry in signal instruments for the current Message. 
        /// If same signal name is already present no new entry will be created.
        /// </summary>
        /// <param name="signalName">Name of the Signal</param>
        /// <returns>InstrumentDetails class holding the instrument for Message with Signal</returns>
        public InstrumentDetails AddNewSignalInst(string signalName)
        {
            // Idempotent per signal name: a repeated name returns the existing entry, so callers
            // can fill in its instruments over several calls.
            InstrumentDetails currentInstDetails = null;
            //Check if same instrument is there
            if (!m_dictSignalInstruments.ContainsKey (signalName))
            {
                //new Instrument
                m_dictSignalInstruments.Add(signalName,new InstrumentDetails ());
            }
            currentInstDetails = m_dictSignalInstruments[signalName];
            return currentInstDetails;
        }

        /// <summary>
        /// Updates the Raw bytes with the corresponding values ie., encoded value of the constant values is written in raw bytes
        /// </summary>
        public void UpdateRawBytes ()
        {
            // Constants are pushed into the raw bytes only while the raw switch is off and the
            // message is enabled. With the switch on, the raw bytes are editable and take
            // precedence.
            if (!(IsRawSwitchEnabled) && TransceiveData)
            {
                // Update DBCMessage with constants
                UpdateDBCMessage();
                // Order matters: the DBC message must hold the constant values before it is
                // encoded.
                byte[] rawBytes = GetUpdatedRawBytes(m_dbcMessage);
                
                if (rawBytes == null)
                {
                    return;
                }

                //Update raw bytes
                UpdateRawBytesInParAccess(rawBytes);
            }
        }

        /// <summary>
        /// Called on toggling the raw switch
        /// </summary>
        public void RawSwitchAction()
        {
            // For TX messages nothing happens while the message is disabled. RX messages are
            // always refreshed.
            if (IsTX)
            {
                if (TransceiveData)
                {
                    RawSwitchActionOnTX();
                }
            }
            else
            {
                //Update Rx messages
                UpdateRXInstruments();
            }
        }

        /// <summary>
        /// Called on pressing the raw Switch
        /// </summary>
        private void RawSwitchActionOnTX()
        {
            // Switch on: decode the current raw bytes into the displays, with forceUpdate
            // refreshing them even if the bytes have not changed since the last poll. Switch off:
            // encode the constants into the raw bytes, then show the constants.
            if (IsRawSwitchEnabled)
            {
                //Update the TX instruments
                UpdateTXInstruments(true);
            }
            else
            {
                //Convert all constant values to Raw bytes
                UpdateRawBytes();
                //Update the display information
                UpdateDisplayInstruments();
            }
        }

        /// <summary>
        /// Update the raw bytes in the ParAccess for the custom freeraw variable
        /// </summary>
        /// <param name="rawBytes">8 bytes long array that holds the raw data</param>
        private void UpdateRawBytesInParAccess(byte[] rawBytes)
        {
            try
            {
                // Failures are traced, not rethrown.
                LayoutSupportDetails.instance.UpdateTXRawBytes(m_freeRAWPath, IsRawSwitchEnabled, rawBytes);
            }
            catch (Exception exception)
            {
                System.Diagnostics.Trace.WriteLine(exception.Message);
            }
        }

        /// <summary>
        /// Updates the DBCMessage with the instrument constant values 
        /// </summary>
        private void UpdateDBCMessage()
        {
            //Get all signals along with their constant values
            Dictionary<string, string> dictConstValue = GetConstantValues();
            if (dictConstValue == null)
            {
                return;
            }
            double outVal;           
            foreach (string signalName in dictConstValue.Keys)
            {
                // Constants not present in the DBC message are ignored. Values are parsed with
                // invariant culture and NumberStyles.Any, so "1,000.5" reads as 1000.5.
                if (m_dbcMessage.Signals.ContainsKey(signalName))
                {
                    //Update the signals with the constant values
                    outVal = 0;
                    //Try conversion if value is string
                    if (Double.TryParse(dictConstValue[signalName], NumberStyles.Any, NumberFormatInfo.InvariantInfo, out outVal))
                    {
                        m_dbcMessage.Signals[signalName].PhysicalValue = outVal;
                    }                  
                    //set whatever ever no matter it is string or double
                    else
                    {
                        // TryParse sets outVal to 0 on failure, so a non-numeric constant sets the
                        // signal's physical value to 0.
                        m_dbcMessage.Signals[signalName].PhysicalValue = outVal;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the constant values of all instruments of a message 
        /// </summary>
        /// <returns>Dictionary storing the key(signalname) and constvalue</returns>
        private Dictionary<string, string> GetConstantValues()
        {
            // Returns null when no signal instruments exist, and callers treat null as nothing to
            // do.
            if (m_dictSignalInstruments != null && m_dictSignalInstruments.Count < 1)
            {
                return null;
            }
            Dictionary<string, string> dictConstVal = new Dictionary<string, string>();
            string physicalValue = string.Empty;           
            //get the constant values for all the signals
            foreach (string signalName in m_dictSignalInstruments.Keys)
            {
                //get the value
                physicalValue = GetConstantValue(signalName);
                //store only there are signals 
                if (!string.IsNullOrEmpty (physicalValue))
                {
                    // Signals whose constant instrument is empty are left out, so UpdateDBCMessage
                    // keeps their previous physical value.
                    dictConstVal.Add(signalName, physicalValue);
                }
            }
            return dictConstVal;
        }

        /// <summary>
        /// Gets the constant value of the specified signal name 
        /// </summary>
        /// <param name="signalName">Signal name of the signal</param>
        /// <returns>Constant value for the String (bytes separated with 'SPACE')</returns>
        private string GetConstantValue(string signalName)
        {
            string constantValue = string.Empty;            
            if (!string.IsNullOrEmpty(signalName) && m_dictSignalInstruments.ContainsKey(signalName))
            {
                // Unknown or empty names give an empty string. A registered entry with a null
                // SignalConstInstrument throws here.
                constantValue = m_dictSignalInstruments[signalName].SignalConstInstrument.Value;
            }
            return constantValue;
        }
       
        /// <summary>
        /// Gets the updated raw bytes from the  instrument for the message 
        /// </summary>
        /// <param name="dbcMessage">DBC message for the current message</param>
        /// <returns>byte array holding the raw value</returns>
        private byte[] GetUpdatedRawBytes(DBCMessage dbcMessage)
        {
            ulong rawDataLng = GetEncodedRawData(dbcMessage);
            // BitConverter uses the machine byte order, which is little-endian on x86 and x64. For
            // example, 0x0102 becomes bytes 02 01 00 00 00 00 00 00.
            return BitConverter.GetBytes(rawDataLng);
        }


        /// <summary>
        /// Encodes the Physical value and gives out the raw bytes encoded for the values
        /// </summary>
        /// <param name="dbcMessage">DBC message for the Dynamic message</param>
        /// <returns>UInt64 value of bytes encoded for the physical values</returns>
        private ulong GetEncodedRawData(DBCMessage dbcMessage)
        {
            //encode the raw bytes from Signals in DBC message
            return dbcMessage.Encode();
        }


        /// <summary>
        /// Gets the string that specifies the variable to be used for message path along with minimum Path
        /// </summary>
        /// <param name="freeRawMsgPath">Path to be extended</param>
        /// <param name="msgInstName">Part indicating TX, RX or RXCounter</param>
        /// <returns>String holding the Path for TXSTS / RXSTS for raw bytes</returns>
        private string GetFreeRawMsgPath(string freeRawMsgPath, MsgInstName msgInstName)
        {
            // A null or empty base path gives an empty path for every part.
            if (string.IsNullOrEmpty (freeRawMsgPath))
            {
                return string.Empty;
            }
            switch (msgInstName)
            {
                case MsgInstName.TX:
                    // For a base P this gives P/"TX"; the quotes are part of the path.
                    freeRawMsgPath += freeRawTXMessagePathPadding;
                    break;
                case MsgInstName.RX:
                    freeRawMsgPath += freeRawRXMessagePathPadding;
                    break;
                case MsgInstName.RXCounter:
                    freeRawMsgPath += freeRawRXCounterPathPadding;
                    break;
                default:
                    break;

            }
            return freeRawMsgPath;
        }

        /// <summary>
        /// Sets the FreeRAW path based on the TX and RX messages
        /// </summary>
        /// <param name="freeRawPath">decoded RAW path from the node name assigned in the parameter description</param>
        public void SetFreeRAWPath(string freeRawPath)
        {
            
            // Both paths come from the same base, so the order of these two calls does not matter.
            SetPathAsTXRX(freeRawPath);
            SetRXCounterInfo (freeRawPath);
        }

        /// <summary>
        /// Sets the mesage RAW path as TX or RX 
        /// </summary>
        /// <param name="freeRawPath"></param>
        private void SetPathAsTXRX(string freeRawPath)
        {
            // Whether this is the TX or the RX path is fixed by the isTX flag given to the
            // constructor.
            m_freeRAWPath = m_isTX ? GetFreeRawMsgPath(freeRawPath, MsgInstName.TX) : GetFreeRawMsgPath(freeRawPath, MsgInstName.RX);

        }

        /// <summary>
        /// Sets RXCounter Path
        /// </summary>
        /// <param name="freeRawPath"></param>
        private void SetRXCounterInfo (string freeRawPath)
        {
            // The RX counter sits under the RX part even for TX messages, so base P gives
            // P/"RX"/"RXCounter".
            string rxMessagePath = GetFreeRawMsgPath(freeRawPath, MsgInstName.RX);
            //Set the path for RX Counter
            string rxCounterPath = GetFreeRawMsgPath(rxMessagePath, MsgInstName.RXCounter);

            m_RXCounterVarInfo = new RXCounterVarInfo(rxCounterPath);
        }
        
        /// <summary>
        /// Updates all messages from the freeRaw if any differences has been detected
        /// </summary>
        public void UpdateInstruments()
        {
             //check for the instrument type1
             if (IsTX)
             {
                 // TX instruments are refreshed only while the message is enabled.
                 if (TransceiveData)
                 {
                     //Update the Transmit message from TXStatus
                     UpdateTXInstruments();
                 }
             }
             else
             {
                 //Update the reveive instruments
                 UpdateRXInstruments();
             }
        }

        /// <summary>
        /// Intializes all instruments on load
        /// </summary>
        public void InitializeInstruments()
        {
            ulong lngRawData = 0UL;
            // Only TX messages are initialised here. The order is: write the DBC defaults to the
            // raw bytes, read them back so m_lastRawData matches and the next poll reports no
            // change, fill the instruments, then make the bytes read-only.
            try
            {
                //check for the instrument type 
                if (IsTX)
                {
                    //set the default value
                    UpdateRawBytesOnInit();
                    //get the updated value in the message
                    CanUpdateDBCMessage (out lngRawData);
                    //intialize the input instruments with the default values in the DBC
                    InitializeDisplayInstruments();
                    //Disable raw byte editing if raw is switched off
                    SetByteReadOnlyState (true);
                }
            }
            catch (Exception exception)
            {
                // Initialisation errors are traced and not rethrown.
                System.Diagnostics.Trace.WriteLine(exception.Message);
            }
        }

        /// <summary>
        /// Update the rawbytes after the raw switch is on for constant values on the layout
        /// </summary>
        private void UpdateRawBytesOnInit()
        {
            //Update raw bytes with action on switch "ON"
            byte[] rawBytes = GetUpdatedRawBytes(m_dbcMessage);
            // Writes the DBC message's current encoding regardless of the raw switch and the
            // enable button.
            UpdateRawBytesInParAccess(rawBytes);
        }

        /// <summary>
        /// Intialize all constants for the message
        /// </summary>
        /// <param name="signalName">Signal name of the signal</param>
        /// <param name="physicalValue">Physical Value in the DBC</param>
        private void InitializeConstants(string signalName, string physicalValue)
        {
            try
            {
                if (!m_dictSignalInstruments.ContainsKey(signalName))
                {
                    return;
                }
                InstrumentDetails instDetail = m_dictSignalInstruments[signalName];  
              
                if (instDetail==null)
                {
                    return;
                }
                double initialValue = 0;                
                // A value that does not parse leaves initialValue at 0.
                Double.TryParse(physicalValue, NumberStyles.Any, NumberFormatInfo.InvariantInfo, out initialValue); 
                instDetail.SignalConstInstrument.SetInitialValue(initialValue);
                
            }
            catch
            {
            }
        }

        /// <summary>
        /// Intialize the value of the layout as per the Physical values in the 
        /// </summary>
        private void InitializeDisplayInstruments()
        {
            try
            {
                // For each signal the input is set before the display. Both take the DBC message's
                // current physical values.
                Dictionary<string, string> physicalValue = GetPhysicalValFromDBCMessage(m_dbcMessage);
                if (physicalValue == null)
                {
                    return;
                }
                //get the constant values for all the signals
                foreach (string signalName in physicalValue.Keys)
                {
                    //Intialize inputs first
                    InitializeConstants(signalName, physicalValue[signalName]);
                    //intialize displays
                    UpdateDisplayInstrument(signalName, physicalValue[signalName]);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Updates the Message params based on the raw bytes
        /// </summary>
        private void UpdateTXInstruments(bool forceUpdate)
        {
            ulong lngRawData = 0UL;
            try
            {
                // Called even when forced, so m_lastRawData stays in step with the raw bytes.
                bool shouldUpdateDBC = CanUpdateDBCMessage(out lngRawData);
                if (shouldUpdateDBC || forceUpdate)
                {
                    // With the switch off, the DBC message is not decoded and the displays show
                    // the constant values.
                    if (IsRawSwitchEnabled)
                    {
                        //update the sgnal values
                        UpdateDBCMessageOnRawBytes(lngRawData);
                    }
                    UpdateDisplayInstruments();
                }
            }
            catch { }
        }

        private void UpdateTXInstruments()
        {
            UpdateTXInstruments(false);
        }

        /// <summary>
        /// Update the RX instruments
        /// </summary>
        private void UpdateRXInstruments()
        {
            ulong lngRawData = 0UL;
            try
            {
                // RX displays change only when the raw bytes differ from the last read.
                if (CanUpdateDBCMessage(out lngRawData))
                {                   
                    //update the sgnal values
                    UpdateDBCMessageOnRawBytes(lngRawData);
                    UpdateDisplayInstruments();
                }
            }
            catch { }
        }
        // For FreeRAW data
        /// <summary>
        /// Determines if the DBCMessage has to be decoded further
        /// </summary>
        /// <returns>TRUE if there is any change in raw bytes FALSE otherwise</returns>
        private bool CanUpdateDBCMessage(out ulong lngRawData)
        {
            byte[] rawBytes = LayoutSupportDetails.instance.GetUpdatedRawBytes(m_freeRAWPath);            
            lngRawData = 0UL;
            // A null read reports no change and leaves m_lastRawData unchanged.
            if (rawBytes != null)
            {
                //Create ulong from 8 bytes
                lngRawData = GetLngRawData(rawBytes);
                //Compare the difference in raw bytes
                if (lngRawData == m_lastRawData)
                {
                    return false;
                }
                // The new value becomes the reference, so each change is reported once.
                // m_lastRawData starts at 0, so a first read that equals 0 counts as unchanged.
                m_lastRawData = lngRawData;
                //message counter increasesd
                return true;
            }
            return false;
        }



        /// <summary>
        /// Updates the Constant signals with the RAW values
        /// </summary>
        /// <param name="lngRawData">Raw value read from freeRAW variable</param>
        private void UpdateDBCMessageOnRawBytes(ulong lngRawData)
        {                     
            //decode each signals from the message for the raw bytes
            DecodeDBCMessage(lngRawData, m_dbcMessage);            
        }

          /// <summary>
        /// Gets the 64 bit unsigned long representation of the raw bytes
        /// </summary>
        /// <param name="rawBytes">byte array of 8 bytes length</param>
        /// <returns>Long value of corresponding bytes</returns>
        private ulong GetLngRawData(byte[] rawBytes)
        {
            ulong lngRawData = 0UL;
            if (rawBytes == null)
            {
                return lngRawData;
            }
            // Needs at least 8 bytes from index 0 or BitConverter throws. It uses machine byte
            // order, the same as GetUpdatedRawBytes.
            lngRawData = BitConverter.ToUInt64(rawBytes, 0);
            return lngRawData;
        }

        //Private procedures
        /// <summary>
        /// call dbcMessage decode for the 
        /// </summary>
        /// <param name="lngRawData"></param>
        /// <param name="dbcMessage"></param>
        private void DecodeDBCMessage(ulong lngRawData, DBCMessage dbcMessage)
        {
            //Set dbcFormat
            dbcMessage.Encode();
            //Decode
            dbcMessage.Decode(lngRawData);
        }
       
        /// <summary>
        /// Updates All display instruments in the layout as per the physical value
        /// </summary>
        private void UpdateDisplayInstruments()
        {
            try
            {
                Dictionary<string, string> physicalValue = GetPhysicalValOnRawSwitch();
                if (physicalValue == null)
                {
                    return;
                }
                
                foreach (string signalName in physicalValue.Keys)
                {
                    UpdateDisplayInstrument(signalName, physicalValue[signalName]);
                }
                // Mode instruments are updated after the signal displays, from the DBC message's
                // values.
                if (HasModeRelatedData())
                {
                    UpdateModeInstruments();
                }
            }
            catch
            {
            }
        }

      
        /// <summary>
        /// Gets the physical values depends on the raw switch
        /// </summary>
        /// <returns>Dictionary holding signalName and physical value</returns>
        private Dictionary<string, string> GetPhysicalValOnRawSwitch()
        {
            Dictionary<string, string> physicalValue = null;
            if (IsTX)
            {
                  physicalValue = GetPhysicalValuesForTX();
            }
            else    
            {
                physicalValue = GetPhysicalValueForRX();
            }
            return physicalValue;
        }

        /// <summary>
        ///  Gets the physical values depends on the raw switch for TX MSG
        /// </summary>
        /// <returns>Dictionary holding signalName and physical value</returns>
        private Dictionary<string, string> GetPhysicalValuesForTX()
        {
            Dictionary<string, string> physicalValue = null;
            if (IsRawSwitchEnabled)
            {
                //Set the calculated Physical values in the synbolic display
                physicalValue = GetPhysicalValFromDBCMessage(m_dbcMessage);                
            }
            else
            {
                // With the switch off, TX displays mirror the constant inputs rather than the DBC
                // message.
                physicalValue = GetConstantValues();
            }
            return physicalValue;
        }

         /// <summary>
        ///  Gets the physical values depends on the raw switch for RX MSG
        /// </summary>
        /// <returns>Dictionary holding signalName and physical value</returns>
        private Dictionary<string, string> GetPhysicalValueForRX()
        {
            return GetPhysicalValFromDBCMessage(m_dbcMessage);
        }

        /// <summary>
        /// Update the display instruments with the physicals of the raw bytes value
        /// </summary>
        /// <param name="signalName">Signal corresponding to the display symbol</param>
        /// <param name="phyValue">Physical value of the given signal</param>
        private void UpdateDisplayInstrument(string signalName, string phyValue)
        {
            if (!m_dictSignalInstruments.ContainsKey(signalName))
            {
                return;
            }
            InstrumentDetails instDetail = m_dictSignalInstruments[signalName];
            if (instDetail == null)
            {
                return;
            }
            // A null SignalPhysicalInstrument throws here, and the caller swallows the exception.
            instDetail.SignalPhysicalInstrument.Value = phyValue;
        }

        /// <summary>
        /// Gets all the physical values in the DBCMessage
        /// </summary>
        /// <param name="dbcMessage">DBCMessage holding physical values as raw values </param>
        /// <returns>Dictionary holding signalname as key and Physical value</returns>
        private Dictionary<string, string> GetPhysicalValFromDBCMessage(DBCMessage dbcMessage)
        {
            Dictionary<string, string> signalDict = null;
            // A null and an empty signal table both return null: the empty case at the check
            // below, and the null case through the exception caught at the end.
            try
            {
                //invalid dbc message or no signals in the message                
                if (!(dbcMessage.Signals == null) && dbcMessage.Signals.Count < 1)
                {
                    return signalDict;
                }
                // Get physical value
                signalDict = new Dictionary<string, string>();
                DBCSignals dbcSignal;
                //Create a dictionary in the required format from the dbc message foir updation in the Display instruments
                foreach (string signalName in dbcMessage.Signals.Keys)
                {
                    dbcSignal = dbcMessage.Signals[signalName];
                    if (!signalDict.ContainsKey (signalName) && dbcSignal != null)
                    {
                        // Invariant formatting gives "12.5" in every culture, so the same string
                        // parses back in UpdateDBCMessage.
                        signalDict.Add(signalName, Convert.ToString(dbcSignal.PhysicalValue,NumberFormatInfo.InvariantInfo));
                    }
                }
            }
            catch
            {
                signalDict = null;
            }
            return signalDict;
        }

        /// <summary>
        /// Called to Set the Raw switch state
        /// </summary>
        /// <param name="value">indicates raw swicth state</param>
        public void SetRawSwitchState(object value)
        {
            // Null turns the switch state off without changing the raw bytes' read-only state.
            if (value==null)
            {
                m_rawSwitchState = false;
                return;
            }
            // Convert.ToInt32 throws for a value that cannot be converted. Only 1 means on; any
            // other number means off.
            int boolValue = Convert.ToInt32(value);
            
            //Enabled
            if (boolValue == 1)
            {
                m_rawSwitchState = true;
            }
            else //Disabled
            {
                m_rawSwitchState = false;
            }           
            //Check for the raw val
            if (m_RawSwitch!=null && m_rawSwitchState)
            {
                // The button is only ever checked here, never unchecked.
                m_RawSwitch.CheckState = CheckStateConstants.Checked;
            }
            // Raw bytes are editable only while the switch is on.
            SetByteReadOnlyState(!m_rawSwitchState);
        }

        /// <summary>
        /// Enables / disables the read only state depending of raw switch 
        /// </summary>
        /// <param name="enableState">set true for read only</param>
        private void SetByteReadOnlyState(bool enableState)
        {
            //Check for the raw val
            if (IsTX && m_rawByteInstruments != null && m_rawByteInstruments.Count > 0)
            {
                // Only TX raw bytes are changed. RX byte instruments keep their current read-only
                // state.
                foreach (NumericInput rawByteInst in m_rawByteInstruments)
                {
                    if (rawByteInst != null)
                    {
                        rawByteInst.ReadOnly = enableState;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the value of the raw switch
        /// </summary>
        /// <returns></returns>
        public object GetRawSwitchValue()
        {
            // Throws if RawSwitch has not been assigned.
            return m_RawSwitch.Value;
        }

        /// <summary>
        /// Updates the DBCFormat for the message 
        /// </summary>
        /// <param name="dbcMessage">DBCFormat</param>
        private void UpdateDBCMessageFrmRawBytes(DBCMessage dbcMessage)
        {
            //Get raw bytes from the 'NumericInsruments
            ulong rawData = GetRawData();            
            //Set 64 (8 byte) bit value
            dbcMessage.Decode(rawData);
        }

        //Require to obtain the update in bytes for FreeRAW path
        public void AddRawByteInstruments (NumericInput rawByte)
        {
            // Duplicates are ignored. The order of adding fixes each instrument's byte position in
            // GetBytesFrmInstrument.
            if (!m_rawByteInstruments.Contains(rawByte))
            {
                m_rawByteInstruments.Add(rawByte);
            }
         }
        /// <summary>
        /// Gets the raw bytes from the Instruments ( 8 bytes for each message )
        /// </summary>
        /// <returns>byte array holding the raw values</returns>
        private byte[] GetBytesFrmInstrument()
        {            
            if (m_rawByteInstruments.Count < 1)
            {
                return null;
            }
            //8 bytes long
            byte[] bytesTSData = new byte[8];
            // Filled from index 7 down, so the first instrument added becomes byte 7, the most
            // significant byte on a little-endian machine. A single instrument with value 0x12
            // gives 0x1200000000000000. More than eight instruments overrun the array and throw.
            int i = 7;
            foreach (NumericInput rawByteInst in m_rawByteInstruments)
            {
                // Convert.ToByte throws for values outside 0 to 255.
                bytesTSData[i] = Convert.ToByte (rawByteInst.Value);  
                i--;
            }
            return bytesTSData;
        }

        /// <summary>
        /// Gets the Unsigned long value of the raw bytes as read in the instruments
        /// </summary>
        /// <returns>Raw value as UInt64 from eight bytes</returns>
        private ulong GetRawData()
        {            
            // With no raw byte instruments the result is 0.
            ulong lvalueEncoded = 0;
            byte[] bytes = GetBytesFrmInstrument();
            if (bytes == null)
            {
                return lvalueEncoded;
            }
            lvalueEncoded = BitConverter.ToUInt64(bytes, 0);
            return lvalueEncoded;
        }

       /// <summary>
       /// Sets the DBCMessage for the current Message
       /// </summary>
       /// <param name="dbcMessage">DBCMessage instance</param>
        public void SetDBCMessage(DBCMessage dbcMessage)
        {
            m_dbcMessage = dbcMessage;
        }

        /// <summary>
        /// Returns the status of RXCounter Change
        /// </summary>
        /// <returns>Gives output whether RXCounter has been changed or not</returns>
        public bool IsRXCounterChanged()
        {
            // Throws if SetFreeRAWPath has not run, because the counter info is created there.
            return m_RXCounterVarInfo.IsChanged();
        }
        # region Destructor

        /// <summary>
        /// Releases the Comobject to free memory usage for the current instance
        /// </summary>
        private void DeInitialize()
        {
            // Destroy instruments
            if (m_RawSwitch != null)
            {
                // Only COM wrappers are released. The reference is cleared either way, so no later
                // call reaches a released object.
                if (Marshal.IsComObject(m_RawSwitch))
                    Marshal.ReleaseComObject(m_RawSwitch);
                m_RawSwitch = null;
            }
            //Raw Bytes
            if (m_rawByteInstruments != null)
            {
                for (int i = 0; i < m_rawByteInstruments.Count; i++)
                {
                    if (Marshal.IsComObject(m_rawByteInstruments[i]))
                        Marshal.ReleaseComObject(m_rawByteInstruments[i]);
                    m_rawByteInstruments[i]= null;
                }
                m_rawByteInstruments.Clear();
            }
            // Destroy Signal Instruments
            foreach (InstrumentDetails signalInstDetails in m_dictSignalInstruments.Values)
            {
                // Each signal entry releases its own instruments, and the dictionary is emptied
                // afterwards.
                signalInstDetails.Dispose();                       
            }
            m_dictSignalInstruments.Clear();

            //Destroy mode instruments
            if (m_modeManagerInstDetails != null)
            {
                m_modeManagerInstDetails.Dispose();
                m_modeManagerInstDetails = null;
            }

            //Destroy Enable
            if (m_EnableCheckButton != null)
            {
                if (Marshal.IsComObject(m_EnableCheckButton))
                    Marshal.ReleaseComObject(m_EnableCheckButton);
                m_EnableCheckButton = null;
            }
        }
        
        #endregion

        # region TX Message enable/disable

        /// <summary>
        /// Flag to determine whether the message is enabled or disabled
        /// </summary>
        public bool TransceiveData
        {
            get
            {
                // Re-read from the enable button on every access, so it follows the button's
                // current state.
                m_CanTransceiveData = GetMessageEnableStatus();
                return m_CanTransceiveData;
            }
        }

        /// <summary>
        /// Gets the status of enable check button if its enabled or disabled
        /// </summary>
        /// <returns>True if the enable checkbutton is on</returns>
        private bool GetMessageEnableStatus()
        {
            bool isEnabled = false;            
            //Check valid instrument is there or not
            if (MessageEnable != null)
            {
                // 1 means enabled and any other value disabled. Without an enable button the
                // message counts as disabled.
                int value = Convert.ToInt32 (MessageEnable.Value);
                isEnabled = (value == 1) ? true : false;
            }
            return isEnabled; 
        }
        #endregion

        #region Mode Related

        /// <summary>
        /// Flag determines whether mode related signals are there in the layout
        /// </summary>
        /// <returns>True if data is present</returns>
        private bool HasModeRelatedData()
        {
            if (m_dictSignalInstruments.Count < 1)
            {
                return false;
            }

            ModeSignalType modeSignalType;
            bool hasModeData = false;

            //Loop through all instruments to find any mode dependent or mode manager
            //signals in the TX          
            foreach (InstrumentDetails instDetails in m_dictSignalInstruments.Values)
            {
                // Entries without a name instrument are skipped.
                if (instDetails.SignalNameInstrument != null)
                {
                    modeSignalType = instDetails.GetModeSgnType();
                    if (modeSignalType == ModeSignalType.ModeDependent ||
                        modeSignalType == ModeSignalType.ModeSignal)
                    {
                        hasModeData = true;
                        break;
                    }
                }
            }
            return hasModeData;
        }


        /// <summary>
        /// Updates the mode related instruments
        /// </summary>
        private void UpdateModeInstruments()
        {
            // Looked up again on every update. Null means there is no mode manager, so
            // mode-dependent colours stay as they are.
            m_modeManagerInstDetails = GetModeMgrInstDetails();
            //get the mode manager instrument details
            if (m_modeManagerInstDetails == null)
            {
                return;
            }
            //Update transmit instruments if its transmit
            UpdateTXModeInstruments();            
        }

        /// <summary>
        /// Updates the mode related instrument values and color changes for TX Message
        /// </summary>
        private void UpdateTXModeInstruments()
        {
            // Only the out value of CanUpdateModeDependentSignals is used. Colours are set from it
            // whether or not it matches a mode.
            string modeMgrInstVal = string.Empty;
            //Update all mode dependent signals for the TXMessage
            CanUpdateModeDependentSignals(out modeMgrInstVal);
            //loop though all mode dependents and update the value and color for symbolic enumerator
            foreach (InstrumentDetails instDetails in m_dictSignalInstruments.Values)
            {
                if (instDetails.GetModeSgnType() == ModeSignalType.ModeDependent)
                {
                    instDetails.SignalNameInstrument.SetModeDependentColor(modeMgrInstVal);
                }
            }
        }
       
        /// <summary>
        /// Gets a boolean if mode dependent sgns can be populated in the layout
        /// </summary>
        /// <returns>True if displayed</returns>
        private bool CanUpdateModeDependentSignals(out string modeMgrInstVal)
        {
            modeMgrInstVal = GetModeMgrInstValue();
            return IsValueExistsForModeMgr(modeMgrInstVal);
        }

        /// <summary>
        /// Gets the mode manager instrument value
        /// </summary>
        /// <returns>String holding the value</returns>
        private string GetModeMgrInstValue()
        {
            // The mode manager's signal name is used as a key into the DBC message's signals.
            string modeMgrInstSgnName = m_modeManagerInstDetails.SignalNameInstrument.SignalName;
            DBCSignals dbcSignal = m_dbcMessage.Signals[modeMgrInstSgnName];

            // Formatted with invariant culture so it can be compared with the mode strings.
            return Convert.ToString(dbcSignal.PhysicalValue, NumberFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Determines whether the valu for the modemgr instrument exists in the mode sgns
        /// </summary>
        /// <param name="constantValue">Value of the Signal name</param>
        /// <returns>True if value exists </returns>
        private bool IsValueExistsForModeMgr(string constantValue)
        {
            List<string> modeSgnsInMode = GetModesForModeManager(m_modeManagerInstDetails);
            //no signals only simple symbolic enum
            if (modeSgnsInMode != null && modeSgnsInMode.Count < 1)
            {
                return false;
            }
            // string.Equals here is ordinal and case-sensitive. A double formats without trailing
            // zeros, so 1.0 matches "1" but not "1.0".
            foreach (string modeVal in modeSgnsInMode)
            {
                // Found the value
                if (string.Equals(modeVal, constantValue))
                {
                    return true;
                }
            }
            //did not find the value
            return false;
        }


        /// <summary>
        /// Determines if the current instrument location is a mode manager and gets the mode data present in it.
        /// </summary>
        /// <param name="instDetails">Individual Instrument details</param>
        /// <returns>List holding all mode values</returns>
        private List<string> GetModesForModeManager(InstrumentDetails instDetails)
        {
            //If the instrument is mode manager simple symbolic enumerator
            if (instDetails.SignalNameInstrument != null && 
                instDetails.GetModeSgnType() == ModeSignalType.ModeSignal)
            {
                //compare the constant value
                return instDetails.SignalNameInstrument.GetModesInfo();
            }
            // Null for any instrument that is not a ModeSignal.
            return null;
        }

        /// <summary>
        /// Gets the Instrument details of the Mode manager instrument from the instrument holder
        /// </summary>
        /// <returns>Mode manager instrument details</returns>
        private InstrumentDetails GetModeMgrInstDetails()
        {
            InstrumentDetails modeInstDetail = null;
            
            // If several ModeSignal entries exist, the first in dictionary enumeration order is
            // used.
            foreach (InstrumentDetails instDetails in m_dictSignalInstruments.Values)
            {
                //Simply Compile the instrument name and Message name
                if (instDetails.SignalNameInstrument != null &&
                    instDetails.GetModeSgnType() == ModeSignalType.ModeSignal)
                {
                    modeInstDetail = instDetails;
                    break;
                }
           } 
            return modeInstDetail;
        }
        # endregion
        /// <summary>
        /// A second call releases nothing, because every member is nulled or cleared by the first.
        /// </summary>
        public void Dispose()
        {
            DeInitialize();
        }
        
    }
}
