/*
 * Defines small value types for integer and float points and sizes, and the abstract named reader
 * and writer that form components use to save and load themselves. Each Write overload pairs a
 * value with a name, and the component Write and Read methods use matching names in matching
 * order.
 */
namespace ZenleRex.Graphics
{
    public struct STPointF
    {
        public float X;
        public float Y;

        public STPointF(float x, float y)
        {
            X = x; Y = y;
        }

        public STPoint PT
        {
            // The int cast truncates each coordinate toward zero, so (2.7, -1.5) becomes (2, -1).
            get { return new STPoint((int)X, (int)Y); }
        }
    }

    public struct STPoint
    {
        public int X;
        public int Y;

        public STPoint(int x, int y)
        {
            X = x; Y = y;
        }
    }

    public struct STSize
    {
        public int Width;
        public int Height;

        public STSize(int width, int height)
        {
            Width = width; Height = height;
        }
    }

    public abstract class TaxFormWriterReader 
    {
        public abstract void NewForm(byte id);
        public abstract void EndForm();

        public abstract void StartHeader();
        public abstract void EndHeader();

        public abstract void Write(string name, string val);
        public abstract void Write(string name, float val);
        public abstract void Write(string name, int val);
        public abstract void Write(string name, STPoint val);
        public abstract void Write(string name, STPointF val);
        public abstract void Write(string name, byte val);

        public abstract int GetNewFormId(string name);

        public abstract string ReadString(string name);
        public abstract float ReadFloat(string name);
        public abstract int ReadInt(string name);
        public abstract STPoint ReadPoint(string name);
        public abstract STPointF ReadPointF(string name);
        public abstract byte ReadByte(string name);

        public abstract void Flush();
        public abstract void Close();
    }
}
