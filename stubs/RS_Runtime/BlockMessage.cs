// Part of the runtime stand-in: the one encoder behind every block message type. A message is
// its public fields in declaration order (bool, int, double, string); a string is written as a
// presence flag and then its UTF-8 text, so null and "" stay apart.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using RS_QuickStep;

namespace RS_Common
{
    public abstract class BlockMessage
    {
        protected BlockMessage()
        {
        }

        /// <summary>Reads the fields from a runtime buffer; IntPtr.Zero leaves the defaults.</summary>
        protected BlockMessage(IntPtr Data)
        {
            if (Data == IntPtr.Zero)
                return;
            using (BinaryReader reader = new BinaryReader(new MemoryStream(Runtime.ReadMessage(Data))))
            {
                foreach (FieldInfo field in Fields())
                {
                    if (field.FieldType == typeof(bool)) field.SetValue(this, reader.ReadBoolean());
                    else if (field.FieldType == typeof(int)) field.SetValue(this, reader.ReadInt32());
                    else if (field.FieldType == typeof(double)) field.SetValue(this, reader.ReadDouble());
                    else field.SetValue(this, reader.ReadBoolean() ? reader.ReadString() : null);
                }
            }
        }

        /// <summary>Writes the fields to a new unmanaged buffer and returns its byte count.</summary>
        public int AllocateMessage(ref IntPtr Data)
        {
            MemoryStream stream = new MemoryStream();
            using (BinaryWriter writer = new BinaryWriter(stream))
            {
                foreach (FieldInfo field in Fields())
                {
                    object value = field.GetValue(this);
                    if (value is bool flag) writer.Write(flag);
                    else if (value is int number) writer.Write(number);
                    else if (value is double real) writer.Write(real);
                    else
                    {
                        writer.Write(value != null);
                        if (value != null) writer.Write((string)value);
                    }
                }
            }
            byte[] bytes = stream.ToArray();
            Data = Marshal.AllocHGlobal(Math.Max(bytes.Length, 1));
            Marshal.Copy(bytes, 0, Data, bytes.Length);
            return bytes.Length;
        }

        private FieldInfo[] Fields()
        {
            return GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).OrderBy(f => f.MetadataToken).ToArray();
        }
    }
}
