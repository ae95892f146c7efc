/*
 * Holds one cache table as a mutable record: the entry_t array, its size and mask, a one-byte
 * date, an int array of ages, an occupancy count and five 64-bit read and write counters. Each
 * value lives in a backing field and is also reachable through a same-named record property, so
 * updates made through either are seen by both. The table and age arrays are fixed at construction
 * and exposed only by reference, so their contents, not the array objects, change over time.
 * Ordering, equality and hashing combine checks written here with helpers in
 * App.Support.EntryTransComparers.
 */
using App.Support;
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace FSharpChess
{
    /// <summary>
    /// Cache record. Ordering and equality check the entries array first, then slotCount, and for
    /// ordering indexMask too. The remaining fields go to App.Support.EntryTransComparers, so
    /// changes to the field set must be matched there.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class trans_t : IEquatable<trans_t>, IStructuralEquatable, IComparable<trans_t>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Set only by the constructor; the table property returns this same array, so callers that
        /// write to its elements change the record's state.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal entry_t[] entries;

        /// <summary>
        /// Public and also exposed by the size property; both read and write this one field.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public uint slotCount;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public uint indexMask;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public byte tableDate;

        /// <summary>
        /// Like entries, fixed by the constructor and shared by reference through the age property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int[] ages;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public uint usedCount;

        /// <summary>
        /// The five counters are 64-bit, so they can keep growing long after a 32-bit count would
        /// wrap.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public long readCount;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public long readHits;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public long writeCount;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public long writeHits;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public long writeCollisions;

        /// <summary>
        /// The Field indices 0 to 10 record the field order for FSharp.Core and match the
        /// constructor's parameter order.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public entry_t[] table => this.entries;

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public uint size
        {
            get => this.slotCount;
            set => this.slotCount = value;
        }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public uint mask
        {
            get => this.indexMask;
            set => this.indexMask = value;
        }

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public byte tdate
        {
            get => this.tableDate;
            set => this.tableDate = value;
        }

        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public int[] age => this.ages;

        [CompilationMapping(SourceConstructFlags.Field, 5)]
        public uint used
        {
            get => this.usedCount;
            set => this.usedCount = value;
        }

        [CompilationMapping(SourceConstructFlags.Field, 6)]
        public long read_nb
        {
            get => this.readCount;
            set => this.readCount = value;
        }

        [CompilationMapping(SourceConstructFlags.Field, 7)]
        public long read_hit
        {
            get => this.readHits;
            set => this.readHits = value;
        }

        [CompilationMapping(SourceConstructFlags.Field, 8)]
        public long write_nb
        {
            get => this.writeCount;
            set => this.writeCount = value;
        }

        [CompilationMapping(SourceConstructFlags.Field, 9)]
        public long write_hit
        {
            get => this.writeHits;
            set => this.writeHits = value;
        }

        [CompilationMapping(SourceConstructFlags.Field, 10)]
        public long write_collision
        {
            get => this.writeCollisions;
            set => this.writeCollisions = value;
        }

        /// <summary>
        /// Stores every argument as given; the two arrays are kept by reference, so later changes
        /// the caller makes to table or age show through this record.
        /// </summary>
        public trans_t(entry_t[] table, uint size, uint mask, byte tdate, int[] age, uint used, long read_nb, long read_hit, long write_nb, long write_hit, long write_collision)
        {
            this.entries = table;
            this.slotCount = size;
            this.indexMask = mask;
            this.tableDate = tdate;
            this.ages = age;
            this.usedCount = used;
            this.readCount = read_nb;
            this.readHits = read_hit;
            this.writeCount = write_nb;
            this.writeHits = write_hit;
            this.writeCollisions = write_collision;
        }

        /// <summary>
        /// Stops at the first field that differs: with equal entries and slotCount 1024 against
        /// 2048 it returns -1 without looking at indexMask. The uint fields compare as unsigned, so
        /// values above int.MaxValue still order correctly.
        /// </summary>
        public int CompareTo(trans_t obj)
        {
            if (this != null)
            {
                if (obj == null)
                    return 1;
                // The generic comparer walks the two arrays structurally, comparing entry_t
                // elements rather than array references.
                int num1 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, this.entries, obj.entries);
                if (num1 == 0)
                {
                    int num2 = this.slotCount < obj.slotCount ? -1 : (this.slotCount > obj.slotCount ? 1 : 0);
                    if (num2 == 0)
                    {
                        int num3 = this.indexMask < obj.indexMask ? -1 : (this.indexMask > obj.indexMask ? 1 : 0);
                        return num3 == 0 ? App.Support.EntryTransComparers.CompareTransFull(this, obj, null) : num3;
                    }
                    return num2;
                }
                return num1;
            }
            return obj == null ? 0 : -1;
        }

        /// <summary>
        /// A non-trans_t argument makes the cast throw InvalidCastException; null casts cleanly and
        /// returns 1.
        /// </summary>
        public int CompareTo(object obj) => this.CompareTo((trans_t)obj);

        /// <summary>
        /// Follows the same field order as CompareTo(trans_t), but passes the caller's comparer
        /// both to the entries comparison and on to the App.Support helper.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            trans_t x = (trans_t)obj;
            if (this != null)
            {
                if ((trans_t)obj == null)
                    return 1;
                int num1 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, this.entries, x.entries);
                if (num1 == 0)
                {
                    int num2 = this.slotCount < x.slotCount ? -1 : (this.slotCount > x.slotCount ? 1 : 0);
                    if (num2 == 0)
                    {
                        int num3 = this.indexMask < x.indexMask ? -1 : (this.indexMask > x.indexMask ? 1 : 0);
                        return num3 == 0 ? App.Support.EntryTransComparers.CompareTransWithComparer(comp, this, x, null) : num3;
                    }
                    return num2;
                }
                return num1;
            }
            return (trans_t)obj == null ? 0 : -1;
        }

        /// <summary>
        /// The whole hash comes from HashTrans with the supplied comparer; keep it in step with the
        /// equality helpers so equal records hash alike.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp) => this != null ? App.Support.EntryTransComparers.HashTrans(comp, this, null) : 0;

        public sealed override int GetHashCode() => this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                // The "as" test turns any other type into null, which makes the result false.
                trans_t transType = obj as trans_t;
                // slotCount is checked here directly. The remaining fields go to
                // TransEqualsWithComparer.
                return transType != null && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this.entries, transType.entries) && this.slotCount == transType.slotCount && App.Support.EntryTransComparers.TransEqualsWithComparer(this, transType, comp, null);
            }
            return obj == null;
        }

        /// <summary>
        /// The ER form of generic equality is used for entries; every remaining field is left to
        /// TransEquals, so that helper decides whether slotCount and the counters take part.
        /// </summary>
        public bool Equals(trans_t obj)
        {
            if (this != null)
            {
                if (obj == null)
                    return false;
                return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<entry_t[]>(this.entries, obj.entries) && App.Support.EntryTransComparers.TransEquals(this, obj, null);
            }
            return obj == null;
        }

        /// <summary>
        /// Forwards to the typed Equals after the type test, so both overloads give the same answer
        /// for trans_t arguments.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            trans_t transType = obj as trans_t;
            return transType != null && this.Equals(transType);
        }
    }
}
