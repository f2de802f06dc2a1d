// Stands in for Xamarin.Mac's Foundation value classes: strings, numbers, data, dates, URLs, ranges, collections.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Foundation
{
    public class NSString : NSObject
    {
        readonly string value;
        public NSString(string str) { value = str ?? ""; }
        public static implicit operator string(NSString str) => str?.value;
        public static explicit operator NSString(string str) => str == null ? null : new NSString(str);
        public override string ToString() => value;
        public override bool Equals(object o) => o is NSString s && s.value == value;
        public override int GetHashCode() => value.GetHashCode();
    }

    public class NSNumber : NSObject
    {
        readonly double value;
        public NSNumber(double v) { value = v; }
        public static NSNumber FromBoolean(bool v) => new NSNumber(v ? 1 : 0);
        public static NSNumber FromFloat(float v) => new NSNumber(v);
        public static NSNumber FromInt32(int v) => new NSNumber(v);
        public override string ToString() => value.ToString();
    }

    public class NSValue : NSObject
    {
        public CoreGraphics.CGSize CGSizeValue { get; set; }
        public IntPtr PointerValue { get; set; }
    }

    public class NSData : NSObject
    {
        public byte[] Bytes { get; }
        public NSData(byte[] bytes) { Bytes = bytes; }
        public static NSData FromString(string s) => new NSData(Encoding.UTF8.GetBytes(s ?? ""));
        public override string ToString() => Encoding.UTF8.GetString(Bytes);
    }

    public class NSUrl : NSObject
    {
        public NSUrl(string urlString) { Path = urlString; }
        public NSUrl(string path, bool isDir) { Path = path; }
        public string Path { get; }
        public override string ToString() => Path;
    }

    public enum NSComparisonResult : long { Ascending = -1, Same = 0, Descending = 1 }

    public class NSDate : NSObject
    {
        public DateTime Value { get; }
        public NSDate(DateTime value) { Value = value; }
        public NSComparisonResult Compare(NSDate other) => (NSComparisonResult)Math.Sign(Value.CompareTo(other.Value));
        public static explicit operator DateTime(NSDate d) => d.Value;
        public static explicit operator NSDate(DateTime d) => new NSDate(d);
    }

    public struct NSRange
    {
        public nint Location, Length;
        public NSRange(nint start, nint len) { Location = start; Length = len; }
    }

    public class NSArray : NSObject
    {
        protected readonly List<NSObject> items = new List<NSObject>();
        public nint Count => items.Count;
    }

    public class NSMutableArray : NSArray
    {
        public void Add(NSObject o) => items.Add(o);
        public void Insert(int index, NSObject o) => items.Insert(index, o);
        public void RemoveAt(int index) => items.RemoveAt(index);
        public void RemoveAllObjects() => items.Clear();
        public int IndexOf(NSObject o) => items.IndexOf(o);
        public NSObject[] ToArray() => items.ToArray();
    }

    public class NSIndexSet : NSObject
    {
        public nint[] Indexes { get; }
        public NSIndexSet(params nint[] indexes) { Indexes = indexes; }
        public nint Count => Indexes.Length;
        public nint FirstIndex => Indexes.Length > 0 ? Indexes.Min() : -1;
    }

    public class NSDictionary : NSObject
    {
        protected readonly Dictionary<NSObject, NSObject> items = new Dictionary<NSObject, NSObject>();

        public static NSDictionary FromObjectsAndKeys(NSObject[] objects, NSObject[] keys) => Fill(new NSDictionary(), objects, keys);

        protected static T Fill<T>(T d, NSObject[] objects, NSObject[] keys) where T : NSDictionary
        {
            for (int i = 0; i < keys.Length; i++)
                d.items[keys[i]] = objects[i];
            return d;
        }

        public NSObject ObjectForKey(NSObject key) => items.TryGetValue(key, out var o) ? o : null;
        public NSObject[] Keys => items.Keys.ToArray();

        public NSObject this[NSObject key]
        {
            get => ObjectForKey(key);
            set
            {
                if (!(this is NSMutableDictionary))
                    throw new NotSupportedException();
                items[key] = value;
            }
        }

        public NSObject this[NSString key]
        {
            get => this[(NSObject)key];
            set => this[(NSObject)key] = value;
        }

        public NSObject this[string key]
        {
            get => this[new NSString(key)];
            set => this[new NSString(key)] = value;
        }
    }

    public class NSMutableDictionary : NSDictionary
    {
        public static new NSMutableDictionary FromObjectsAndKeys(NSObject[] objects, NSObject[] keys) => Fill(new NSMutableDictionary(), objects, keys);

        public static NSMutableDictionary FromDictionary(NSDictionary source) => Fill(new NSMutableDictionary(), source.Keys.Select(k => source[k]).ToArray(), source.Keys);
    }
}
