// Stands in for Xamarin.Mac's System.nint and System.nfloat (pointer-sized integer and float), 64-bit here.
namespace System
{
    public struct nint : IComparable<nint>, IEquatable<nint>
    {
        readonly long v;
        public nint(long v) { this.v = v; }
        public static implicit operator nint(int v) => new nint(v);
        public static explicit operator nint(long v) => new nint(v);
        public static implicit operator long(nint n) => n.v;
        public static explicit operator int(nint n) => (int)n.v;
        public static implicit operator IntPtr(nint n) => new IntPtr(n.v);
        public static explicit operator nint(IntPtr p) => new nint(p.ToInt64());
        public static nint operator +(nint a, nint b) => new nint(a.v + b.v);
        public static nint operator -(nint a, nint b) => new nint(a.v - b.v);
        public static nint operator *(nint a, nint b) => new nint(a.v * b.v);
        public static nint operator /(nint a, nint b) => new nint(a.v / b.v);
        public static nint operator ++(nint a) => new nint(a.v + 1);
        public static nint operator --(nint a) => new nint(a.v - 1);
        public static bool operator ==(nint a, nint b) => a.v == b.v;
        public static bool operator !=(nint a, nint b) => a.v != b.v;
        public static bool operator <(nint a, nint b) => a.v < b.v;
        public static bool operator >(nint a, nint b) => a.v > b.v;
        public static bool operator <=(nint a, nint b) => a.v <= b.v;
        public static bool operator >=(nint a, nint b) => a.v >= b.v;
        public int CompareTo(nint o) => v.CompareTo(o.v);
        public bool Equals(nint o) => v == o.v;
        public override bool Equals(object o) => o is nint n && n.v == v;
        public override int GetHashCode() => v.GetHashCode();
        public override string ToString() => v.ToString();
    }

    public struct nfloat : IComparable<nfloat>, IEquatable<nfloat>
    {
        readonly double v;
        public nfloat(double v) { this.v = v; }
        public static implicit operator nfloat(float v) => new nfloat(v);
        public static implicit operator nfloat(int v) => new nfloat(v);
        public static implicit operator nfloat(long v) => new nfloat(v);
        public static implicit operator nfloat(nint v) => new nfloat((long)v);
        public static explicit operator nfloat(double v) => new nfloat(v);
        public static implicit operator double(nfloat n) => n.v;
        public static explicit operator float(nfloat n) => (float)n.v;
        public static explicit operator int(nfloat n) => (int)n.v;
        public static explicit operator long(nfloat n) => (long)n.v;
        public static explicit operator nint(nfloat n) => new nint((long)n.v);
        public static nfloat operator +(nfloat a, nfloat b) => new nfloat(a.v + b.v);
        public static nfloat operator -(nfloat a, nfloat b) => new nfloat(a.v - b.v);
        public static nfloat operator -(nfloat a) => new nfloat(-a.v);
        public static nfloat operator *(nfloat a, nfloat b) => new nfloat(a.v * b.v);
        public static nfloat operator /(nfloat a, nfloat b) => new nfloat(a.v / b.v);
        public static nfloat operator ++(nfloat a) => new nfloat(a.v + 1);
        public static nfloat operator --(nfloat a) => new nfloat(a.v - 1);
        public static bool operator ==(nfloat a, nfloat b) => a.v == b.v;
        public static bool operator !=(nfloat a, nfloat b) => a.v != b.v;
        public static bool operator <(nfloat a, nfloat b) => a.v < b.v;
        public static bool operator >(nfloat a, nfloat b) => a.v > b.v;
        public static bool operator <=(nfloat a, nfloat b) => a.v <= b.v;
        public static bool operator >=(nfloat a, nfloat b) => a.v >= b.v;
        public int CompareTo(nfloat o) => v.CompareTo(o.v);
        public bool Equals(nfloat o) => v == o.v;
        public override bool Equals(object o) => o is nfloat n && n.v == v;
        public override int GetHashCode() => v.GetHashCode();
        public override string ToString() => v.ToString();
    }
}
