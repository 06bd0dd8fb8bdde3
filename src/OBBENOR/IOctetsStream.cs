/*
 * Holds one growable byte buffer with a write end (m_dwSize) and a read cursor (m_dwReadPos).
 * Writes append after the size; reads advance the cursor without removing bytes, so everything
 * written can be read back in order. The Marshal overloads encode fixed-width values big-endian
 * through _PushUint, strings and map counts through the compact encoding, and CData values by
 * calling back into their own Marshal. Each UnMarshal mirrors its Marshal. Every read goes through
 * _Check first, which throws rather than return part of a value. The generic map methods choose an
 * encoding at run time from the value's or the type's kind.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace OBBENOR
{
    /// <summary>
    /// A byte stream written at its end and read from its front. Integers are big-endian and of
    /// fixed width; strings are a compact byte count then UTF-8; a compact uint takes 1, 2, 4 or 5
    /// bytes, the top bits of its first byte telling which. A read past the end throws.
    /// </summary>
    public abstract class IOctetsStream
    {
        /// <summary>
        /// Starts at 64 bytes and at least doubles when it grows, so Data can hold spare bytes
        /// beyond Size.
        /// </summary>
        private byte[] m_pData = new byte[64];
        private uint m_dwSize = 0;
        private uint m_dwReadPos = 0;

        /// <summary>An empty stream of the concrete type.</summary>
        public abstract IOctetsStream Create();

        /// <summary>Lets a caller write <c>if (!os.Marshal(x))</c>: only a missing stream fails.</summary>
        public static bool operator !(IOctetsStream os)
        {
            return ReferenceEquals(os, null);
        }

        public byte[] Data() { return m_pData; }

        public uint Size() { return m_dwSize; }

        public uint GetCurReadPos() { return m_dwReadPos; }

        public bool eos() { return m_dwReadPos >= m_dwSize; }

        public void Clear()
        {
            // The buffer is kept and only the counters reset, so old bytes stay in Data until they
            // are overwritten.
            m_dwSize = 0;
            m_dwReadPos = 0;
        }

        /// <summary>Sets the size, growing the buffer; bytes past the old size are unspecified.</summary>
        public void Resize(uint dwSize)
        {
            _Reserve(dwSize);
            m_dwSize = dwSize;
            // Shrinking below the read cursor pulls the cursor back, so eos becomes true instead
            // of the cursor pointing past the data.
            if (m_dwReadPos > m_dwSize)
            {
                m_dwReadPos = m_dwSize;
            }
        }

        /// <summary>Replaces the content with the first dwSize bytes of pData.</summary>
        public void Assign(byte[] pData, uint dwSize)
        {
            Clear();
            PushBack(pData, 0, dwSize);
        }

        /// <summary>Overwrites the 4 bytes at dwPos, which must already be written.</summary>
        public bool Set(uint dwPos, uint dwValue)
        {
            if (dwPos + 4 > m_dwSize)
            {
                return false;
            }
            // Same byte order as Marshal(uint); e.g. 0x01020304 is written as 01 02 03 04.
            m_pData[dwPos] = (byte)(dwValue >> 24);
            m_pData[dwPos + 1] = (byte)(dwValue >> 16);
            m_pData[dwPos + 2] = (byte)(dwValue >> 8);
            m_pData[dwPos + 3] = (byte)dwValue;
            return true;
        }

        public bool Set(uint dwPos, int nValue)
        {
            return Set(dwPos, (uint)nValue);
        }

        public void PushBack(byte[] pData)
        {
            PushBack(pData, 0, (uint)pData.Length);
        }

        public void PushBack(byte[] pData, uint dwLen)
        {
            PushBack(pData, 0, dwLen);
        }

        public void PushBack(byte[] pData, uint dwBegin, uint dwLen)
        {
            _Reserve(m_dwSize + dwLen);
            Array.Copy(pData, dwBegin, m_pData, m_dwSize, dwLen);
            m_dwSize += dwLen;
        }

        /// <summary>Reads the next nLen bytes into pData.</summary>
        public void PopFront(byte[] pData, int nLen)
        {
            // A negative nLen cast to uint becomes a huge count, which fails the check and throws.
            _Check((uint)nLen);
            Array.Copy(m_pData, m_dwReadPos, pData, 0, nLen);
            m_dwReadPos += (uint)nLen;
        }

        public void PushBackCompactUint32(uint dwValue)
        {
            // Prefix bits: 0 for one byte, 10 for two, 110 for four, and the marker byte E0 before
            // four plain bytes. E.g. 0x7F gives 7F; 0x100 gives 81 00; 0x4000 gives C0 00 40 00;
            // 0x20000000 gives E0 20 00 00 00.
            if (dwValue < 0x80)
            {
                _PushByte((byte)dwValue);
            }
            else if (dwValue < 0x4000)
            {
                _PushUint(dwValue | 0x8000, 2);
            }
            else if (dwValue < 0x20000000)
            {
                _PushUint(dwValue | 0xC0000000, 4);
            }
            else
            {
                _PushByte(0xE0);
                _PushUint(dwValue, 4);
            }
        }

        public void PopFrontCompactUint32(ref uint dwValue)
        {
            _Check(1);
            // Peeks at the first byte without advancing; the _PopUint calls below re-read it as
            // part of the value.
            byte byFirst = m_pData[m_dwReadPos];
            if (byFirst < 0x80)
            {
                dwValue = _PopUint(1);
            }
            else if (byFirst < 0xC0)
            {
                // The masks strip the prefix bits; e.g. 81 00 reads as 0x8100, and 0x8100 & 0x3FFF
                // gives 0x100.
                dwValue = _PopUint(2) & 0x3FFF;
            }
            else if (byFirst < 0xE0)
            {
                dwValue = _PopUint(4) & 0x1FFFFFFF;
            }
            else
            {
                // All five bytes are checked before the marker is skipped, so a cut-off value
                // throws with the cursor unmoved.
                _Check(5);
                m_dwReadPos++;
                dwValue = _PopUint(4);
            }
        }

        public IOctetsStream Marshal(byte v) { _PushByte(v); return this; }
        public IOctetsStream Marshal(sbyte v) { _PushByte((byte)v); return this; }
        public IOctetsStream Marshal(bool v) { _PushByte((byte)(v ? 1 : 0)); return this; }
        public IOctetsStream Marshal(short v) { _PushUint((ushort)v, 2); return this; }
        public IOctetsStream Marshal(ushort v) { _PushUint(v, 2); return this; }
        public IOctetsStream Marshal(int v) { _PushUint((uint)v, 4); return this; }
        public IOctetsStream Marshal(uint v) { _PushUint(v, 4); return this; }
        /// <summary>
        /// Signed values are written as their two's-complement bits, so -1 becomes eight FF bytes.
        /// </summary>
        public IOctetsStream Marshal(long v) { return Marshal((ulong)v); }

        public IOctetsStream Marshal(ulong v)
        {
            // High word first, so the whole 8 bytes are big-endian.
            _PushUint((uint)(v >> 32), 4);
            _PushUint((uint)v, 4);
            return this;
        }

        /// <summary>
        /// Floats travel as their IEEE bit pattern, so the exact value round-trips, NaN included.
        /// </summary>
        public IOctetsStream Marshal(float v) { return Marshal(BitConverter.SingleToUInt32Bits(v)); }
        public IOctetsStream Marshal(double v) { return Marshal(BitConverter.DoubleToUInt64Bits(v)); }

        public IOctetsStream Marshal(string v)
        {
            // A null string is written as empty and reads back as "". The count is in UTF-8 bytes,
            // not characters, so "é" has a count of 2.
            byte[] pBytes = Encoding.UTF8.GetBytes(v ?? "");
            PushBackCompactUint32((uint)pBytes.Length);
            PushBack(pBytes);
            return this;
        }

        public IOctetsStream Marshal(CData v)
        {
            return v.Marshal(this);
        }

        public IOctetsStream UnMarshal(ref byte v) { v = (byte)_PopUint(1); return this; }
        public IOctetsStream UnMarshal(ref sbyte v) { v = (sbyte)_PopUint(1); return this; }
        public IOctetsStream UnMarshal(ref bool v) { v = _PopUint(1) != 0; return this; }
        public IOctetsStream UnMarshal(ref short v) { v = (short)_PopUint(2); return this; }
        public IOctetsStream UnMarshal(ref ushort v) { v = (ushort)_PopUint(2); return this; }
        public IOctetsStream UnMarshal(ref int v) { v = (int)_PopUint(4); return this; }
        public IOctetsStream UnMarshal(ref uint v) { v = _PopUint(4); return this; }

        public IOctetsStream UnMarshal(ref long v)
        {
            ulong q = 0;
            UnMarshal(ref q);
            v = (long)q;
            return this;
        }

        public IOctetsStream UnMarshal(ref ulong v)
        {
            // Checks all 8 bytes up front, so a short buffer throws before either half is
            // consumed.
            _Check(8);
            ulong qwHigh = _PopUint(4);
            v = (qwHigh << 32) | _PopUint(4);
            return this;
        }

        public IOctetsStream UnMarshal(ref float v)
        {
            uint dw = 0;
            UnMarshal(ref dw);
            v = BitConverter.UInt32BitsToSingle(dw);
            return this;
        }

        public IOctetsStream UnMarshal(ref double v)
        {
            ulong qw = 0;
            UnMarshal(ref qw);
            v = BitConverter.UInt64BitsToDouble(qw);
            return this;
        }

        public IOctetsStream UnMarshal(ref string v)
        {
            uint dwLen = 0;
            PopFrontCompactUint32(ref dwLen);
            _Check(dwLen);
            // Decodes straight from the buffer once _Check has confirmed that dwLen bytes are
            // present.
            v = Encoding.UTF8.GetString(m_pData, (int)m_dwReadPos, (int)dwLen);
            m_dwReadPos += dwLen;
            return this;
        }

        public IOctetsStream UnMarshal(CData v)
        {
            return v.UnMarshal(this);
        }

        /// <summary>A map of any key and value types: a compact count, then each key and value in key order.</summary>
        public IOctetsStream Marshal<K, V>(SortedDictionary<K, V> oMap)
        {
            // SortedDictionary enumerates in key order, so two maps with the same contents give
            // the same bytes.
            PushBackCompactUint32((uint)oMap.Count);
            foreach (KeyValuePair<K, V> kv in oMap)
            {
                _MarshalObject(kv.Key);
                _MarshalObject(kv.Value);
            }
            return this;
        }

        public IOctetsStream UnMarshal<K, V>(SortedDictionary<K, V> oMap)
        {
            // The map is emptied first. A key repeated in the stream keeps the last value read.
            oMap.Clear();
            uint dwCount = 0;
            PopFrontCompactUint32(ref dwCount);
            for (uint i = 0; i < dwCount; i++)
            {
                // The key is read before the value, matching the order in Marshal.
                K key = (K)_UnMarshalObject(typeof(K));
                oMap[key] = (V)_UnMarshalObject(typeof(V));
            }
            return this;
        }

        private void _MarshalObject(object o)
        {
            switch (o)
            {
                // CData is matched first. An enum is written as a 4-byte int, which
                // _UnMarshalObject turns back with Enum.ToObject.
                case CData d: Marshal(d); break;
                case string s: Marshal(s); break;
                case Enum e: Marshal(Convert.ToInt32(e)); break;
                case byte b: Marshal(b); break;
                case sbyte sb: Marshal(sb); break;
                case bool bo: Marshal(bo); break;
                case short sh: Marshal(sh); break;
                case ushort us: Marshal(us); break;
                case int n: Marshal(n); break;
                case uint dw: Marshal(dw); break;
                case long l: Marshal(l); break;
                case ulong qw: Marshal(qw); break;
                case float f: Marshal(f); break;
                case double db: Marshal(db); break;
                default: throw new ArgumentException("IOctetsStream: no encoding for " + o);
            }
        }

        private object _UnMarshalObject(Type t)
        {
            if (typeof(CData).IsAssignableFrom(t))
            {
                // Activator.CreateInstance needs a public parameterless constructor on the CData
                // type, and throws without one.
                CData d = (CData)Activator.CreateInstance(t);
                UnMarshal(d);
                return d;
            }
            if (t == typeof(string)) { string v = ""; UnMarshal(ref v); return v; }
            if (t.IsEnum) { int v = 0; UnMarshal(ref v); return Enum.ToObject(t, v); }
            switch (Type.GetTypeCode(t))
            {
                case TypeCode.Byte: { byte v = 0; UnMarshal(ref v); return v; }
                case TypeCode.SByte: { sbyte v = 0; UnMarshal(ref v); return v; }
                case TypeCode.Boolean: { bool v = false; UnMarshal(ref v); return v; }
                case TypeCode.Int16: { short v = 0; UnMarshal(ref v); return v; }
                case TypeCode.UInt16: { ushort v = 0; UnMarshal(ref v); return v; }
                case TypeCode.Int32: { int v = 0; UnMarshal(ref v); return v; }
                case TypeCode.UInt32: { uint v = 0; UnMarshal(ref v); return v; }
                case TypeCode.Int64: { long v = 0; UnMarshal(ref v); return v; }
                case TypeCode.UInt64: { ulong v = 0; UnMarshal(ref v); return v; }
                case TypeCode.Single: { float v = 0; UnMarshal(ref v); return v; }
                case TypeCode.Double: { double v = 0; UnMarshal(ref v); return v; }
            }
            // Types outside these cases, such as char or decimal, have no encoding and throw.
            throw new ArgumentException("IOctetsStream: no encoding for " + t);
        }

        private void _Reserve(uint dwSize)
        {
            if (dwSize > m_pData.Length)
            {
                // Grows to the larger of the request and twice the current length; e.g. a 64-byte
                // buffer that needs 70 becomes 128, and one that needs 300 becomes 300.
                Array.Resize(ref m_pData, (int)Math.Max(dwSize, 2 * (uint)m_pData.Length));
            }
        }

        private void _PushByte(byte by)
        {
            _Reserve(m_dwSize + 1);
            m_pData[m_dwSize++] = by;
        }

        private void _PushUint(uint dwValue, int nBytes)
        {
            _Reserve(m_dwSize + (uint)nBytes);
            for (int i = nBytes - 1; i >= 0; i--)
            {
                // Highest byte first; e.g. 0x1234 with nBytes 2 gives 12 34.
                m_pData[m_dwSize++] = (byte)(dwValue >> (8 * i));
            }
        }

        private uint _PopUint(int nBytes)
        {
            _Check((uint)nBytes);
            uint dwValue = 0;
            for (int i = 0; i < nBytes; i++)
            {
                dwValue = (dwValue << 8) | m_pData[m_dwReadPos++];
            }
            return dwValue;
        }

        private void _Check(uint dwLen)
        {
            // The sum is done in ulong so a large dwLen cannot wrap around and pass the test.
            if (m_dwReadPos + (ulong)dwLen > m_dwSize)
            {
                throw new IndexOutOfRangeException(string.Format("IOctetsStream: {0} bytes wanted at {1}, size {2}", dwLen, m_dwReadPos, m_dwSize));
            }
        }
    }
}
