/*
 * Converts a bus-navigator message and its physical signals into a CanCoding library DBCMessage.
 * GetEncodedMessage first checks the message. GetDBCSignals then walks the physical signals in
 * index order and asks GetDBCSignal to build one DBCSignals per signal, keeping only those that
 * convert without error. The surviving signals are passed, with the message ID, name and length,
 * to DBCMessage.GetDBCMessage. If no signal survives, no message is built and null is returned.
 */
using System;
using System.Collections.Generic;

using dSPACE.BusNavigator.Internal;
using dSPACE.BusNavigator.Automation.Internal;
using System.Globalization;
using dSPACE.CanCodingLib;

namespace ControlDesk.BusNavigatorInterfacesCD
{
    /// <summary>
    /// Handles adaptor functionality between ControlDesk and CanCoding Library
    /// </summary>
    public class CanCodingLibAdapter
    {
        #region (public) Methods

        /// <summary>
        /// Gets the encoded message.
        /// </summary>
        /// <param name="rtiMessage"></param>
        /// <returns></returns>
        public static DBCMessage GetEncodedMessage(IBnMessage rtiMessage)
        {
            // A null message yields null rather than an exception, so callers must check the
            // result.
            if (rtiMessage == null)
            {
                return null;
            }

            List<DBCSignals> arrDbcSignals = null;
            // Null is also returned when the message has no physical signals or when every signal
            // failed to convert.
            if (!GetDBCSignals(rtiMessage, out arrDbcSignals))
            {
                return null;
            }

            DBCMessage dbcMessage = null;
            try
            {
                // Any exception from the library or from the length conversion reaches the caller
                // unchanged.
                dbcMessage = DBCMessage.GetDBCMessage(rtiMessage.ID, rtiMessage.Name, System.Convert.ToInt32(rtiMessage.Length), arrDbcSignals.ToArray());
            }
            catch (Exception)
            {
                throw;
            }
           
            return dbcMessage;
        }

        #endregion (public) Methods


        #region (private) Methods

        private static bool GetDBCSignals(IBnMessage rtiMessage, out List<DBCSignals> arrDbcSignals)
        {
            arrDbcSignals = null;
            if (!HasSignals(rtiMessage))
            {
                return false;
            }

            arrDbcSignals = new List<DBCSignals>();
            for (int signalIndex = 0; signalIndex < rtiMessage.PhysicalSignals.Count; ++signalIndex)
			{
                object rtiSignal = rtiMessage.PhysicalSignals.Item(signalIndex);         
                // The 'as' cast passes null for an item that is not a CAN physical signal. The
                // property access then throws inside GetDBCSignal's try block, which logs the
                // error and returns null, so that item is skipped.
                DBCSignals dbcSignal = GetDBCSignal(rtiSignal as dSPACE.BusNavigator.Automation.Internal.IBnCANPhysicalSignal,
                                                    System.Convert.ToInt32(rtiMessage.Length));
                if (dbcSignal != null)
                {
                    arrDbcSignals.Add(dbcSignal);
                }
            }

            // Success means at least one signal converted; the list itself is never null at this
            // point.
            return ((arrDbcSignals != null) && (arrDbcSignals.Count > 0));
        }

        private static DBCSignals GetDBCSignal(IBnCANPhysicalSignal rtiSignal, int msgLength)
        {
            DBCSignals signal = null;
            try
            {
                // A new NumberFormatInfo is culture-independent, so any string Factor or Offset
                // values parse with '.' as the decimal separator whatever the user's locale.
                NumberFormatInfo numberFormatInfo = new NumberFormatInfo();
                // Start bit and length go through Convert.ToByte, so values above 255 throw and
                // the signal is dropped. ByteLayout is cast to Constants.SignalType by its integer
                // value.
                signal = new DBCSignals(((IBnPhysicalSignal)rtiSignal).Name,
                                        System.Convert.ToByte(rtiSignal.Type),
                                        System.Convert.ToInt32(rtiSignal.ModeIndex),
                                        System.Convert.ToByte(((IBnPhysicalSignal)rtiSignal).SignalStartBit),
                                        System.Convert.ToByte(((IBnPhysicalSignal)rtiSignal).Length),
                                        (Constants.SignalType)System.Convert.ToInt32(rtiSignal.ByteLayout),
                                        System.Convert.ToInt32(rtiSignal.DataType),
                                        System.Convert.ToDouble(rtiSignal.Factor, numberFormatInfo),
                                        System.Convert.ToDouble(((IBnPhysicalSignal)rtiSignal).Offset, numberFormatInfo),
                                        msgLength
                                        );
            }
            catch (Exception exception)
            {
                // The error is only traced, so one failing signal does not stop conversion of the
                // rest.
                System.Diagnostics.Trace.WriteLine(exception.Message);
            }

            return signal;
        }

        private static bool HasSignals(IBnMessage rtiMessage)
        {
            // Short-circuit order lets PhysicalSignals be read only after the message is known to
            // be non-null.
            return ((rtiMessage != null) && (rtiMessage.PhysicalSignals != null) && (rtiMessage.PhysicalSignals.Count > 0));
        }

        #endregion (private) Methods
    }
}
