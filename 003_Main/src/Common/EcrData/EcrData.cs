/*
 * Turns register tables into bytes and back. EcrData<T> holds the units of one table: ToBytes
 * writes an Int32 unit count followed by each unit, and FromBytes reads the count and appends that
 * many units. UnitCodec does the work for each unit by reflection over its public instance fields,
 * recursing into arrays, enums and nested classes. Write and Read must therefore see the same
 * field list for a table to read back as it was written. EcrDataCmd holds the link's command
 * strings and names each table after its unit class.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace Common.EcrData
{
    /// <summary>A table of the register: its units (records) of one kind.</summary>
    public class EcrData<T> where T : new()
    {
        public List<T> DataUnit = new List<T>();

        public int UnitCount { get { return DataUnit.Count; } }

        public void AddUnit(T _unit)
        {
            DataUnit.Add(_unit);
        }

        /// <summary>The table as sent on the link: the unit count, then each unit.</summary>
        public byte[] ToBytes()
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            // Example: one Tax with Description "AB" and Rate 800 gives 4 bytes (count) + 4
            // (string length) + 2 (UTF-8 bytes) + 4 (uint) = 14 bytes.
            w.Write(DataUnit.Count);
            foreach (T unit in DataUnit) UnitCodec.Write(w, unit);
            return ms.ToArray();
        }

        /// <summary>
        /// Appends to DataUnit without clearing it, so call this on a fresh table to avoid mixing
        /// old and new units. Data that ends too early raises an EndOfStreamException from
        /// BinaryReader.
        /// </summary>
        public void FromBytes(byte[] _data)
        {
            BinaryReader r = new BinaryReader(new MemoryStream(_data));
            int count = r.ReadInt32();
            for (int i = 0; i < count; i++) DataUnit.Add((T)UnitCodec.Read(r, typeof(T)));
        }
    }

    /// <summary>The commands of the link: each table goes by the name of its unit class.</summary>
    public static class EcrDataCmd
    {
        public const string EthConnect_VER_PROTOCOL_VER = "EthConnect_VER_PROTOCOL_VER";
        public const string ACK = "ACK";
        public const string NACK = "NACK";
        public const string UP = "UP:";
        public const string DOWN = "DOWN:";
        public const string PRE_IMAGE_LOGO = "USERPRE.Img";
        public const string POST_IMAGE_LOGO = "USERPOST.Img";

        /// <summary>
        /// Uses the short class name without its namespace, e.g. "Tax" for Tax.
        /// </summary>
        public static string Name(Type _unit) { return _unit.Name; }
    }

    /// <summary>
    /// Writes a unit's public fields in their declared order, little-endian: numbers as they are,
    /// bool as one byte, strings and arrays with an Int32 length before them.
    /// </summary>
    public static class UnitCodec
    {
        public static void Write(BinaryWriter w, object unit)
        {
            foreach (FieldInfo f in unit.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                WriteValue(w, f.FieldType, f.GetValue(unit));
        }

        public static object Read(BinaryReader r, Type type)
        {
            // The type needs a public parameterless constructor. Field initializers run first and
            // are then overwritten by the values read.
            object unit = Activator.CreateInstance(type);
            foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
                f.SetValue(unit, ReadValue(r, f.FieldType));
            return unit;
        }

        private static void WriteValue(BinaryWriter w, Type t, object v)
        {
            // The length counts bytes, not characters. A null string is sent as length 0 and so
            // reads back as "".
            if (t == typeof(string)) { byte[] b = Encoding.UTF8.GetBytes((string)v ?? ""); w.Write(b.Length); w.Write(b); }
            else if (t.IsArray)
            {
                // A null array is sent as length 0 and reads back as an empty array. Arrays read
                // back with the written length, not the size set by the field's initializer.
                Array a = (Array)v ?? Array.CreateInstance(t.GetElementType(), 0);
                w.Write(a.Length);
                foreach (object e in a) WriteValue(w, t.GetElementType(), e);
            }
            else if (t.IsEnum) WriteValue(w, Enum.GetUnderlyingType(t), Convert.ChangeType(v, Enum.GetUnderlyingType(t)));
            else if (t == typeof(bool)) w.Write((bool)v);
            else if (t == typeof(byte)) w.Write((byte)v);
            else if (t == typeof(short)) w.Write((short)v);
            else if (t == typeof(ushort)) w.Write((ushort)v);
            else if (t == typeof(int)) w.Write((int)v);
            else if (t == typeof(uint)) w.Write((uint)v);
            else if (t == typeof(long)) w.Write((long)v);
            else if (t == typeof(ulong)) w.Write((ulong)v);
            else if (t == typeof(double)) w.Write((double)v);
            else Write(w, v);
        }

        private static object ReadValue(BinaryReader r, Type t)
        {
            if (t == typeof(string)) return Encoding.UTF8.GetString(r.ReadBytes(r.ReadInt32()));
            if (t.IsArray)
            {
                Array a = Array.CreateInstance(t.GetElementType(), r.ReadInt32());
                for (int i = 0; i < a.Length; i++) a.SetValue(ReadValue(r, t.GetElementType()), i);
                return a;
            }
            // Enums travel as their underlying type, so an int-based enum takes four bytes.
            if (t.IsEnum) return Enum.ToObject(t, ReadValue(r, Enum.GetUnderlyingType(t)));
            if (t == typeof(bool)) return r.ReadBoolean();
            if (t == typeof(byte)) return r.ReadByte();
            if (t == typeof(short)) return r.ReadInt16();
            if (t == typeof(ushort)) return r.ReadUInt16();
            if (t == typeof(int)) return r.ReadInt32();
            if (t == typeof(uint)) return r.ReadUInt32();
            if (t == typeof(long)) return r.ReadInt64();
            if (t == typeof(ulong)) return r.ReadUInt64();
            if (t == typeof(double)) return r.ReadDouble();
            // Any other type is read as a nested unit with its own public fields, mirroring the
            // last branch of WriteValue.
            return Read(r, t);
        }
    }
}
