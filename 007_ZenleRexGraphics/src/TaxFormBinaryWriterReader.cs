/*
 * Serializes form components to a binary stream and reads them back, one instance per direction:
 * the writer constructor leaves the reader null and the reader constructor leaves the writer null.
 * Names passed to every method are ignored, so the file holds only the values in call order and
 * reads must ask for them in exactly the order they were written. Header and form-end markers
 * write nothing.
 */
using System;
using System.IO;
using ZenleRex.TaxEngine;


namespace ZenleRex.Graphics
{
	public class TaxFormBinaryWriterReader : TaxFormWriterReader
	{
        BinaryWriter outFile;
        BinaryReader inFile;

		public TaxFormBinaryWriterReader(BinaryWriter outFile)
		{
            this.outFile = outFile;
            this.inFile = null;
        }

        public TaxFormBinaryWriterReader(BinaryReader inFile)
        {
            this.outFile = null;
            this.inFile = inFile;
        }

        public override void Flush() 
        {
            if (outFile != null)
                outFile.Flush();
        }

        /// <summary>
        /// Closes whichever side this instance holds; closing a BinaryWriter or BinaryReader also
        /// closes its underlying stream.
        /// </summary>
        public override void Close() 
        {
            if (outFile != null)
                outFile.Close();
            if (inFile != null)
                inFile.Close();
        }

        /// <summary>
        /// A form begins with its id as a single byte, which GetNewFormId reads back.
        /// </summary>
        public override void NewForm(byte id) 
        {
            Write("NewPrimitive", id);
        }

        public override void EndForm() 
        {
        }

        public override void StartHeader() { }
        public override void EndHeader() { }

        public override void Write(String name, String val)
        {
            // BinaryWriter writes the string with a length prefix, which ReadString uses to find
            // where it ends.
            outFile.Write(val);
        }

        public override void Write(String name, float val)
        {
            outFile.Write(val);
        }

        public override void Write(String name, int val)
        {
            outFile.Write(val);
        }

        public override void Write(String name, byte val)
        {
            outFile.Write(val);
        }

        public override void Write(String name, STPoint val)
        {
            // A point is two consecutive 32-bit ints, X first.
            outFile.Write(val.X);
            outFile.Write(val.Y);
        }

        public override void Write(String name, STPointF val)
        {
            outFile.Write(val.X);
            outFile.Write(val.Y);
        }

        public override int GetNewFormId(String name)
        {
            return ReadByte(name);
        }

        public override String ReadString(String name)
        {
            return inFile.ReadString();
        }

        public override float ReadFloat(String name)
        {
            return (float)inFile.ReadSingle();
        }

        public override byte ReadByte(String name)
        {
            return inFile.ReadByte();
        }

        public override int ReadInt(String name)
        {
            return inFile.ReadInt32();
        }

        public override STPoint ReadPoint(String name)
        {
            // C# evaluates constructor arguments left to right, so X is read before Y, matching
            // Write.
            return new STPoint(ReadInt("X"), ReadInt("Y"));
        }

        public override STPointF ReadPointF(String name)
        {
            return new STPointF(ReadFloat("X"), ReadFloat("Y"));
        }
	}

}
