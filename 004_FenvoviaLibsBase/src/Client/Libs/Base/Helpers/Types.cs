/*
 * Defines composite dictionary keys made of three or five values, plus a serializable log entry
 * and an observable list of such entries. Each key struct upper-cases any string component when it
 * is built, so string parts that differ only in letter case produce equal keys; the getters return
 * the upper-cased form. Hashing XORs the component hashes, and equality compares components in
 * order, stopping at the first mismatch. Every component is dereferenced by both operations, so
 * none may be null when a key is hashed or compared.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;

namespace Fenvovia.Libs.Base.Helpers
{
    public struct poTupleKeys3<T, U, W> : IEquatable<poTupleKeys3<T, U, W>>
    {

        private readonly T first;
        private readonly U second;
        private readonly W third;

        /// <summary>
        /// Only strings are changed, and ToUpper uses the current culture; a null or any other
        /// value, boxed or not, comes back unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Object NormalizeKey(Object a)
        {
            if (a is string)
            {
                return a.ToString().ToUpper();
            }
            else
            {
                return a;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public poTupleKeys3(T vfirst, U vsecond, W vthird)
        {
            // A struct constructor must assign every field before it may call an instance method
            // such as NormalizeKey, so the fields are set to their defaults first and then
            // overwritten.
            first = default(T);
            second = default(U);
            third = default(W);
            // The value is boxed as Object, and the cast back unboxes it or reinterprets the
            // reference; when T is string or Object and the argument is a string, the stored value
            // is upper-case, e.g. "abc" becomes "ABC".
            first = (T)NormalizeKey(vfirst);
            second = (U)NormalizeKey(vsecond);
            third = (W)NormalizeKey(vthird);
        }

        public T First
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return first; }
        }

        public U Second
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return second; }
        }

        public W Third
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return third; }
        }

        /// <summary>
        /// The three component hashes are combined with XOR, so the order of the components does
        /// not change the result; if first and second are the same string, their hashes cancel and
        /// the key hashes the same as its third component alone.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Int32 GetHashCode()
        {
            {
                T a = first;
                Int32 d = a.GetHashCode();
                U b = second;
                Int32 e = d ^ b.GetHashCode();
                W c = third;
                return e ^ c.GetHashCode();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Boolean Equals(Object obj)
        {
            // The exact runtime type must match, so a boxed key with different type arguments is
            // unequal even if its values would compare equal.
            if (obj == null || GetType() != obj.GetType())
                return false;

            return Equals((poTupleKeys3<T, U, W>)obj);
        }

        /// <summary>
        /// Each comparison calls Equals on the other key's component, passing this key's component;
        /// later components are read only while the earlier ones match.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Boolean Equals(poTupleKeys3<T, U, W> other)
        {
            {
                T a = other.first;
                if (a.Equals(first))
                {
                    U b = other.second;
                    if (b.Equals(second))
                    {
                        W c = other.third;
                        return c.Equals(third);
                    }
                }
            }
            return false;
        }

    }

    /// <summary>
    /// Same scheme as the three-part key extended to five components: strings are upper-cased on
    /// construction, hashes are XORed, and equality checks first through fifth in order.
    /// </summary>
    public struct poTupleKeys5<T, U, W, X, Y> : IEquatable<poTupleKeys5<T, U, W, X, Y>>
    {

        private readonly T first;
        private readonly U second;
        private readonly W third;
        private readonly X fourth;
        private readonly Y fifth;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Object NormalizeKey(Object a)
        {
            if (a is string)
            {
                return a.ToString().ToUpper();
            }
            else
            {
                return a;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public poTupleKeys5(T vfirst, U vsecond, W vthird, X vfourth, Y vfifth)
        {
            // All five fields need a value before NormalizeKey, an instance method, can be called.
            first = default(T);
            second = default(U);
            third = default(W);
            fourth = default(X);
            fifth = default(Y);
            first = (T)NormalizeKey(vfirst);
            second = (U)NormalizeKey(vsecond);
            third = (W)NormalizeKey(vthird);
            fourth = (X)NormalizeKey(vfourth);
            fifth = (Y)NormalizeKey(vfifth);
        }

        public T First
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return first; }
        }

        public U Second
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return second; }
        }

        public W Third
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return third; }
        }

        public X Fourth
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return fourth; }
        }

        public Y Fifth
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return fifth; }
        }

        /// <summary>
        /// Five component hashes are XORed together, so equal hashes in any two positions cancel
        /// each other out.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Int32 GetHashCode()
        {
            {
                T a = first;
                Int32 f = a.GetHashCode();
                U b = second;
                Int32 i = f ^ b.GetHashCode();
                W c = third;
                Int32 k = i ^ c.GetHashCode();
                X d = fourth;
                Int32 l = k ^ d.GetHashCode();
                Y e = fifth;
                return l ^ e.GetHashCode();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Boolean Equals(Object obj)
        {
            if (obj == null || GetType() != obj.GetType())
                return false;

            return Equals((poTupleKeys5<T, U, W, X, Y>)obj);
        }

        /// <summary>
        /// This short-circuits at the first component pair that differs, so later components are
        /// not compared.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Boolean Equals(poTupleKeys5<T, U, W, X, Y> other)
        {
            {
                T a = other.first;
                if (a.Equals(first))
                {
                    U b = other.second;
                    if (b.Equals(second))
                    {
                        W c = other.third;
                        if (c.Equals(third))
                        {
                            X d = other.fourth;
                            if (d.Equals(fourth))
                            {
                                Y e = other.fifth;
                                return e.Equals(fifth);
                            }
                        }
                    }
                }
            }
            return false;
        }
    }

    /// <summary>
    /// A mutable log record; a new instance is stamped with the local time at construction and
    /// starts with Kind set to Log, and both can be overwritten afterwards.
    /// </summary>
    [Serializable]
    public class poLogItem
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public poLogItem()
        {
            // DateTime.Now gives local time, so entries made in different time zones or across a
            // clock change are not directly comparable.
            DateTime = DateTime.Now;
            Kind = poLogItemKind.Log;
        }

        DateTime dateTime;
        public DateTime DateTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return dateTime; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set { dateTime = value; }
        }

        string category;
        public string Category
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return category; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set { category = value; }
        }

        string description;
        public string Description
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return description; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set { description = value; }
        }

        /// <summary>
        /// The setter keeps the array reference it is given, so changes made to that array later
        /// show through this property.
        /// </summary>
        byte[] data;
        public byte[] Data
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return data; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set { data = value; }
        }

        poLogItemKind kind;
        public poLogItemKind Kind
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return kind; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set { kind = value; }
        }
    }

    /// <summary>
    /// Inheriting ObservableCollection means adding, removing or replacing entries raises
    /// collection-change notifications, which bound views can react to.
    /// </summary>
    [Serializable]
    public class poLogs : ObservableCollection<poLogItem>
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public poLogs()
        {
        }
    }
}
