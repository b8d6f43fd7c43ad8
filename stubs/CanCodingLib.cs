// Stand-in for dSPACE's CAN coding library (dSPACE.CanCodingLib): not the real library. A small working signal
// coder written from its callers (CanCodingLibAdapter, DynMsgInstDetail, LayoutSupportDetails).
//
// Conventions, as the callers use them:
// - The frame is a 64-bit value whose MOST significant byte is CAN data byte 0: LayoutSupportDetails writes
//   RAW_Byte_1 from BitConverter.GetBytes(frame)[7] and RAW_Byte_8 from [0], and reads them back reversed.
// - Bit numbering (DBC): bit b is bit (b % 8) of data byte (b / 8), bit 0 being the byte's least significant
//   bit. In the 64-bit frame that is bit (7 - b / 8) * 8 + b % 8.
// - startBit is IBnPhysicalSignal.SignalStartBit, the DBC start bit. Intel: it is the signal's least significant
//   bit and the signal runs to higher bit numbers. Motorola: it is the signal's most significant bit and the
//   signal runs down inside a byte, then on to bit 7 of the next data byte (the DBC "sawtooth").
// - byteLayout is (Constants.SignalType)IBnCANPhysicalSignal.ByteLayout: 0 = Motorola, 1 = Intel (the
//   digit of the DBC byte order, @0 / @1). The callers never name a value, so this is the stand-in's choice.
// - dataType is IBnCANPhysicalSignal.DataType: 1 = signed (two's complement), anything else unsigned.
// - raw = round((PhysicalValue - offset) / factor), away from zero, saturated to the signal's range;
//   PhysicalValue = raw * factor + offset. A factor of 0 counts as 1.
// - type 1 marks the message's mode signal (the multiplexer), any other type a plain signal; the bus description
//   stand-in gives the signal named by a message's ModeSignalName that type. modeIndex is -1 for a signal that does
//   not depend on the mode. Encode packs a signal of modeIndex -1 always and one of modeIndex 0 or more only when it
//   equals the raw value of the mode signal, in the order given. Every signal is decoded.

using System;
using System.Collections.Generic;

namespace dSPACE.CanCodingLib
{
    /// <summary>Constants of the coding library.</summary>
    public static class Constants
    {
        /// <summary>Byte order of a signal.</summary>
        public enum SignalType
        {
            Motorola = 0,
            Intel = 1
        }
    }

    /// <summary>A message with its signals, coded to and from a 64-bit frame.</summary>
    public class DBCMessage
    {
        private readonly List<DBCSignals> m_signalList;

        private DBCMessage(DBCSignals[] signals)
        {
            m_signalList = new List<DBCSignals>(signals ?? new DBCSignals[0]);
            Signals = new Dictionary<string, DBCSignals>();
            foreach (DBCSignals signal in m_signalList)
            {
                Signals[signal.Name] = signal;
            }
        }

        /// <summary>The signals by name.</summary>
        public Dictionary<string, DBCSignals> Signals { get; }

        /// <summary>Makes a message of at most 8 bytes; throws when a signal does not fit.</summary>
        public static DBCMessage GetDBCMessage(int id, string name, int length, DBCSignals[] signals)
        {
            if (length < 0 || length > 8)
            {
                throw new ArgumentOutOfRangeException("length", "A CAN message has 0 to 8 bytes.");
            }
            DBCMessage message = new DBCMessage(signals);
            foreach (DBCSignals signal in message.m_signalList)
            {
                signal.CheckFits(length);
            }
            return message;
        }

        /// <summary>Packs the PhysicalValue of each signal of the active mode into the frame.</summary>
        public ulong Encode()
        {
            DBCSignals modeSignal = m_signalList.Find(signal => signal.IsModeSignal);
            long activeMode = modeSignal == null ? -1 : (long)modeSignal.ToRaw();
            ulong frame = 0;
            foreach (DBCSignals signal in m_signalList)
            {
                if (signal.ModeIndex < 0 || signal.ModeIndex == activeMode)
                {
                    frame = signal.Pack(frame);
                }
            }
            return frame;
        }

        /// <summary>Sets every signal's PhysicalValue from the frame.</summary>
        public void Decode(ulong rawData)
        {
            foreach (DBCSignals signal in m_signalList)
            {
                signal.Unpack(rawData);
            }
        }
    }

    /// <summary>A signal: where it lies in the frame and how its raw value scales.</summary>
    public class DBCSignals
    {
        /// <summary>The type that marks a message's mode signal.</summary>
        internal const byte ModeSignalType = 1;

        private readonly int[] m_frameBits;
        private readonly bool m_signed;
        private readonly double m_factor;
        private readonly double m_offset;

        public DBCSignals(string name, byte type, int modeIndex, byte startBit, byte length, Constants.SignalType byteLayout,
                          int dataType, double factor, double offset, int messageLength)
        {
            if (length < 1 || length > 64)
            {
                throw new ArgumentOutOfRangeException("length", "A signal has 1 to 64 bits.");
            }
            Name = name;
            IsModeSignal = type == ModeSignalType;
            ModeIndex = modeIndex;
            m_signed = dataType == 1;
            m_factor = factor == 0 ? 1.0 : factor;
            m_offset = offset;

            // m_frameBits[i] is the frame bit of raw bit i (0 = least significant).
            m_frameBits = new int[length];
            int bit = startBit;
            for (int step = 0; step < length; step++)
            {
                if (bit < 0 || bit >= messageLength * 8)
                {
                    throw new ArgumentOutOfRangeException("startBit", "Signal " + name + " does not fit in " + messageLength + " bytes.");
                }
                if (byteLayout == Constants.SignalType.Intel)
                {
                    m_frameBits[step] = FrameBit(bit);
                    bit++;
                }
                else
                {
                    m_frameBits[length - 1 - step] = FrameBit(bit);
                    bit = (bit % 8 == 0) ? bit + 15 : bit - 1;
                }
            }
        }

        /// <summary>The physical value.</summary>
        public double PhysicalValue { get; set; }

        internal string Name { get; }

        internal bool IsModeSignal { get; }

        internal int ModeIndex { get; }

        internal void CheckFits(int messageLength)
        {
            foreach (int frameBit in m_frameBits)
            {
                if (frameBit < (8 - messageLength) * 8)
                {
                    throw new ArgumentOutOfRangeException("messageLength", "Signal " + Name + " does not fit in " + messageLength + " bytes.");
                }
            }
        }

        internal ulong Pack(ulong frame)
        {
            ulong raw = ToRaw();
            for (int i = 0; i < m_frameBits.Length; i++)
            {
                ulong mask = 1UL << m_frameBits[i];
                frame = ((raw >> i) & 1UL) != 0 ? frame | mask : frame & ~mask;
            }
            return frame;
        }

        internal void Unpack(ulong frame)
        {
            int length = m_frameBits.Length;
            ulong raw = 0;
            for (int i = 0; i < length; i++)
            {
                raw |= ((frame >> m_frameBits[i]) & 1UL) << i;
            }
            double value;
            if (m_signed && length < 64 && ((raw >> (length - 1)) & 1UL) != 0)
            {
                value = (long)(raw | (ulong.MaxValue << length));
            }
            else if (m_signed)
            {
                value = (long)raw;
            }
            else
            {
                value = raw;
            }
            PhysicalValue = value * m_factor + m_offset;
        }

        private static int FrameBit(int dbcBit)
        {
            return (7 - dbcBit / 8) * 8 + dbcBit % 8;
        }

        internal ulong ToRaw()
        {
            int length = m_frameBits.Length;
            double scaled = Math.Round((PhysicalValue - m_offset) / m_factor, MidpointRounding.AwayFromZero);
            if (double.IsNaN(scaled))
            {
                scaled = 0;
            }
            ulong mask = length == 64 ? ulong.MaxValue : (1UL << length) - 1;
            if (m_signed)
            {
                double limit = Math.Pow(2, length - 1);
                long value = scaled >= limit ? (long)(mask >> 1) : scaled < -limit ? -(long)(mask >> 1) - 1 : (long)scaled;
                return (ulong)value & mask;
            }
            return scaled >= Math.Pow(2, length) ? mask : scaled <= 0 ? 0UL : (ulong)scaled;
        }
    }
}
