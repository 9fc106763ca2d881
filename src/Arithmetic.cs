/*
 * Each nested slot class holds a single field and overrides the conversion, boxing and cloning
 * members of its base. The static operations read their operands only through the shared accessors
 * (AsDouble, AsUInt32, AsInt32, GetObjectValue, GetIntValue) and return a fresh slot, leaving both
 * operands unchanged. Comparisons return an Int32Value whose bits encode the outcome, and Reduce
 * attaches flag bits to its result through SetIntValue. HandleNumber keeps a native-sized handle
 * beside an Int32Value or Int64Value mirror and routes its static operations to one of those two
 * classes by IntPtr.Size. ArgumentWriter pins objects, and the addresses it returns stay valid
 * only until it is disposed.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

public partial class Arithmetic
{
    private sealed partial class ConstantSlot : Arithmetic.NumericValue
    {
        public override void SetObjectValue(object value)
        {
            // This is an unboxing cast, so it throws InvalidCastException unless the boxed object
            // is exactly a double; a boxed int or float is rejected.
            bek = (double)value;
        }
        public override ulong ToUInt64()
        {
            return (ulong)bek;
        }
        public static Arithmetic.INumeric Reduce(Arithmetic.INumeric value)
        {
            // Converts to a 64-bit integer and returns a new Int64Value carrying flag bits, chosen
            // by bit 16 of the operand's int value. With the bit clear, -2.0 passes the range test
            // and yields -2 with no flags, while 1e19 is outside the signed range, so bit 64 is
            // set.
            double number = value.AsDouble();
            ulong result = (ulong)(long)number;
            int flags = 0;
            if ((value.GetIntValue() & 16) != 0)
            {
                // With bit 16 set, the accepted range is (-1, 2^64). For example, 5.0 passes with
                // result 5 and needs no adjustment.
                if (!(number > -1d && number < 1.8446744073709552e+19))
                {
                    flags |= 64;
                }
                if (!((double)result < 9.223372036854776e+18))
                {
                    // The signed cast above overflows from 2^63 on, so the result is rebuilt from
                    // the number: the number minus 2^63, cast to long and then ulong, plus 2^63
                    // added back as an unsigned constant.
                    result = (ulong)(long)(number - 9.223372036854776e+18) + 9223372036854775808ul;
                }
            }
            else if (!(number > -9.223372036854778e+18 && number < 9.223372036854776e+18))
            {
                // The lower bound is the double just below -2^63, so -2^63 itself counts as in
                // range.
                flags |= 64;
            }
            Arithmetic.INumeric converted = new Arithmetic.Int64Value((long)result);
            converted.SetIntValue(flags);
            return converted;
        }
        public static Arithmetic.INumeric Modulo(Arithmetic.INumeric left, Arithmetic.INumeric right)
        {
            double dividend = left.AsDouble();
            double divisor = right.AsDouble();
            // The C# double remainder keeps the dividend's sign, so -7.5 % 2 gives -1.5, and a
            // zero divisor gives NaN rather than an exception.
            return new Arithmetic.ConstantSlot(dividend % divisor);
        }
        public static Arithmetic.INumeric Divide(Arithmetic.INumeric left, Arithmetic.INumeric right)
        {
            double dividend = left.AsDouble();
            double divisor = right.AsDouble();
            // Double division never throws: 1/0 gives positive infinity and 0/0 gives NaN.
            return new Arithmetic.ConstantSlot(dividend / divisor);
        }
        public static Arithmetic.INumeric Add(Arithmetic.INumeric left, Arithmetic.INumeric right)
        {
            double first = left.AsDouble();
            double second = right.AsDouble();
            return new Arithmetic.ConstantSlot(first + second);
        }
        public static Arithmetic.INumeric Compare(Arithmetic.INumeric left, Arithmetic.INumeric right)
        {
            double first = left.AsDouble();
            double second = right.AsDouble();
            // The result is 8 when the operands are equal, 2 when left is less, and 0 otherwise.
            // NaN on either side also gives 0, because both tests fail.
            int flags = 0;
            if (first == second)
            {
                flags = 8;
            }
            else if (first < second)
            {
                flags = 2;
            }
            return new Arithmetic.Int32Value(flags);
        }
        public override uint AsUInt32()
        {
            return (uint)bek;
        }
        public override bool AsBoolean()
        {
            // Any nonzero value maps to true, including NaN, since NaN compares unequal to zero.
            return System.Convert.ToBoolean(bek);
        }
        public override nuint ToNUInt()
        {
            ulong result;
            // On a 32-bit process the value is truncated through uint first, so the UIntPtr
            // constructor receives a value that fits in 32 bits.
            if (System.IntPtr.Size == 4)
            {
                result = (uint)bek;
            }
            else
            {
                result = (ulong)bek;
            }
            return new System.UIntPtr(result);
        }
        public override long AsInt64()
        {
            return (long)bek;
        }
        public override object GetObjectValue()
        {
            return bek;
        }
    }

    private abstract class Accessor : Arithmetic.NumericValue
    {
        /// <summary>
        /// Subclasses report a value as present without checking any field.
        /// </summary>
        public override bool IsSet()
        {
            return true;
        }
    }

    private sealed partial class ArrayHolder : Arithmetic.NumericValue
    {
        private object item;

        public static Arithmetic.INumeric CompareEquals(Arithmetic.INumeric left, Arithmetic.INumeric right)
        {
            // Uses reference equality on the stored objects, not Equals.
            object first = left.GetObjectValue();
            object second = right.GetObjectValue();
            int flags = 0;
            // Two nulls, or the same instance, give 8. A null left with a non-null right gives 2,
            // and every other pair gives 0.
            if (first == second)
            {
                flags = 8;
            }
            else if (first == null)
            {
                flags = 2;
            }
            return new Arithmetic.Int32Value(flags);
        }
        public override object GetObjectValue()
        {
            return item;
        }
        public override Arithmetic.INumeric Clone()
        {
            // Only the reference is copied, so the clone shares the same object as the original.
            return new Arithmetic.ArrayHolder(item);
        }
        public override void SetObjectValue(object value)
        {
            item = value;
        }
    }

    private sealed class ArgumentWriter : System.IDisposable
    {
        /// <summary>
        /// The handles are kept so that Dispose can unpin every object pinned since the last
        /// Dispose.
        /// </summary>
        private List<GCHandle> handles;

        public void Dispose()
        {
            foreach (GCHandle handle in handles)
            {
                // Freeing a handle unpins its object, so addresses returned by Pin must not be
                // used after this loop.
                handle.Free();
            }
            handles.Clear();
        }
        public nint Pin(object value)
        {
            // GCHandle.Alloc with the Pinned type throws ArgumentException for objects containing
            // non-primitive or non-blittable data.
            GCHandle handle = GCHandle.Alloc(value, GCHandleType.Pinned);
            handles.Add(handle);
            return handle.AddrOfPinnedObject();
        }
    }

    private abstract class AddressReader
    {
        public abstract void SetLevel(int level);
        public abstract int GetLevel();
        protected AddressReader()
        {
        }
    }

    private sealed partial class UShortNumber : Arithmetic.INumeric
    {
        private ushort value;

        public override byte AsByte()
        {
            // Narrowing conversions truncate to the low bits: 300 becomes 44 here.
            return (byte)value;
        }
        public override object GetObjectValue()
        {
            return value;
        }
        public override Arithmetic.INumeric Clone()
        {
            return new Arithmetic.UShortNumber(value);
        }
        public override short AsInt16()
        {
            // Values above 32767 wrap negative, for example 40000 becomes -25536.
            return (short)value;
        }
        public override sbyte AsSByte()
        {
            // A value of 200 becomes -56.
            return (sbyte)value;
        }
        public override uint AsUInt32()
        {
            return value;
        }
        public override int AsInt32()
        {
            return value;
        }
        public override Arithmetic.NumericValue GetPointer()
        {
            // The pointer form is the value widened to int, so it never goes negative.
            return new Arithmetic.Int32Value(AsInt32());
        }
        public override void SetObjectValue(object newValue)
        {
            // Convert.ToUInt16 throws OverflowException for values outside 0..65535 and returns 0
            // for null.
            value = System.Convert.ToUInt16(newValue);
        }
        public override ushort AsUInt16()
        {
            return value;
        }
        public override System.Type GetValueType()
        {
            return typeof(ushort);
        }
    }

    private sealed class BoolNumber : Arithmetic.INumeric
    {
        private bool flag;

        public override void SetObjectValue(object value)
        {
            // Convert.ToBoolean treats any nonzero number as true and parses strings such as
            // "True".
            flag = System.Convert.ToBoolean(value);
        }
        public override Arithmetic.INumeric Clone()
        {
            return new Arithmetic.BoolNumber(flag);
        }
        public override int AsInt32()
        {
            // The boolean is exposed to arithmetic as 1 or 0.
            return flag ? 1 : 0;
        }
        public override object GetObjectValue()
        {
            return flag;
        }
        public override Arithmetic.NumericValue GetPointer()
        {
            return new Arithmetic.Int32Value(AsInt32());
        }
        public BoolNumber(bool value)
        {
            flag = value;
        }
    }

    private sealed partial class SByteNumber : Arithmetic.INumeric
    {
        private sbyte value;

        public override sbyte AsSByte()
        {
            return value;
        }
        public override object GetObjectValue()
        {
            return value;
        }
        public override int AsInt32()
        {
            // Widening to int sign-extends, so -1 stays -1.
            return value;
        }
        public override uint AsUInt32()
        {
            // The unsigned views reinterpret the sign-extended bits: -1 gives 4294967295 here,
            // 65535 in AsUInt16 and 255 in AsByte.
            return (uint)value;
        }
        public override byte AsByte()
        {
            return (byte)value;
        }
        public override Arithmetic.INumeric Clone()
        {
            return new Arithmetic.SByteNumber(value);
        }
        public override ushort AsUInt16()
        {
            return (ushort)value;
        }
        public override Arithmetic.NumericValue GetPointer()
        {
            return new Arithmetic.Int32Value(AsInt32());
        }
        public override short AsInt16()
        {
            return value;
        }
        public override void SetObjectValue(object newValue)
        {
            // Convert.ToSByte throws OverflowException outside -128..127.
            value = System.Convert.ToSByte(newValue);
        }
    }

    private sealed class HandleNumber : Arithmetic.NumericValue
    {
        /// <summary>
        /// The inner field mirrors the handle at native width, and every numeric conversion below
        /// is answered through it.
        /// </summary>
        private Arithmetic.INumeric inner;
        private nint handle;

        public override int AsInt32()
        {
            return inner.AsInt32();
        }
        public override sbyte AsSByte()
        {
            return inner.AsSByte();
        }
        /// <summary>
        /// Each static operation on this class only chooses by pointer size: here a 4-byte IntPtr
        /// routes to Int32Value.Remainder and any other size to Int64Value.Remainder.
        /// </summary>
        public static Arithmetic.INumeric Combine(Arithmetic.INumeric left, Arithmetic.INumeric right)
        {
            if (System.IntPtr.Size == 4)
            {
                return Arithmetic.Int32Value.Remainder(left, right);
            }
            return Arithmetic.Int64Value.Remainder(left, right);
        }
        public override nint ToIntPtr()
        {
            return handle;
        }
        public override bool AsBoolean()
        {
            return handle != System.IntPtr.Zero;
        }
        public override void SetObjectValue(object value)
        {
            // Unboxing requires a boxed IntPtr, otherwise it throws InvalidCastException. The
            // mirror is rebuilt immediately after so that handle and inner never disagree.
            handle = (nint)value;
            inner = WrapHandle(handle);
        }
        public static Arithmetic.INumeric Multiply(Arithmetic.INumeric left, Arithmetic.INumeric right)
        {
            if (System.IntPtr.Size == 4)
            {
                // On 32-bit processes this uses Int32Value.ShiftRight. Otherwise it uses
                // Int64Value.UnsignedShiftRight, so the two widths take different shift variants.
                return Arithmetic.Int32Value.ShiftRight(left, right);
            }
            return Arithmetic.Int64Value.UnsignedShiftRight(left, right);
        }
        public override nuint ToNUInt()
        {
            return inner.ToNUInt();
        }
        public override float AsSingle()
        {
            return inner.AsSingle();
        }
        public static Arithmetic.INumeric Subtract(Arithmetic.INumeric left, Arithmetic.INumeric right)
        {
            if (System.IntPtr.Size == 4)
            {
                // The 32-bit path uses BitwiseNor and the 64-bit path uses BitwiseNand.
                return Arithmetic.Int32Value.BitwiseNor(left, right);
            }
            return Arithmetic.Int64Value.BitwiseNand(left, right);
        }
        public static Arithmetic.INumeric Maximum(Arithmetic.INumeric left, Arithmetic.INumeric right)
        {
            // Unlike the methods above, the 64-bit branch is tested first. It returns
            // Int64Value.Compare, while 32-bit processes get Int32Value.Select.
            if (System.IntPtr.Size != 4)
            {
                return Arithmetic.Int64Value.Compare(left, right);
            }
            return Arithmetic.Int32Value.Select(left, right);
        }
        public override double AsDouble()
        {
            return inner.AsDouble();
        }
        public override object GetObjectValue()
        {
            return handle;
        }
        public static Arithmetic.INumeric Minimum(Arithmetic.INumeric left, Arithmetic.INumeric right)
        {
            if (System.IntPtr.Size != 4)
            {
                return Arithmetic.Int64Value.BitwiseNor(left, right);
            }
            return Arithmetic.Int32Value.BitwiseNand(left, right);
        }
        public static Arithmetic.INumeric BitwiseOr(Arithmetic.INumeric left, Arithmetic.INumeric right)
        {
            if (System.IntPtr.Size != 4)
            {
                return Arithmetic.Int64Value.Multiply(left, right);
            }
            return Arithmetic.Int32Value.Multiply(left, right);
        }
        public override long AsInt64()
        {
            return inner.AsInt64();
        }
        public static Arithmetic.INumeric ShiftLeft(Arithmetic.INumeric left, Arithmetic.INumeric right)
        {
            if (System.IntPtr.Size != 4)
            {
                return Arithmetic.Int64Value.Divide(left, right);
            }
            return Arithmetic.Int32Value.Divide(left, right);
        }
        public override uint AsUInt32()
        {
            return inner.AsUInt32();
        }
        public override ushort AsUInt16()
        {
            return inner.AsUInt16();
        }
        public static Arithmetic.INumeric Xor(Arithmetic.INumeric left, Arithmetic.INumeric right)
        {
            if (System.IntPtr.Size != 4)
            {
                return Arithmetic.Int64Value.ShiftLeft(left, right);
            }
            return Arithmetic.Int32Value.ShiftLeft(left, right);
        }
        public override Arithmetic.INumeric Clone()
        {
            // Cloning goes through the constructor, so the copy builds its own mirror instead of
            // sharing inner.
            return new Arithmetic.HandleNumber(handle);
        }
        public override short AsInt16()
        {
            return inner.AsInt16();
        }
        public static Arithmetic.INumeric Negate(Arithmetic.INumeric value)
        {
            if (System.IntPtr.Size == 4)
            {
                // On 32-bit processes the operand is rewrapped through its AsInt32 view. Otherwise
                // it is passed to Int64Value.Clone.
                return Arithmetic.Int32Value.Wrap(value);
            }
            return Arithmetic.Int64Value.Clone(value);
        }
        public override byte AsByte()
        {
            return inner.AsByte();
        }
        public override ulong ToUInt64()
        {
            return inner.ToUInt64();
        }
        public override System.Type GetValueType()
        {
            return typeof(nint);
        }
        public static Arithmetic.INumeric AndBits(Arithmetic.INumeric left, Arithmetic.INumeric right)
        {
            if (System.IntPtr.Size == 4)
            {
                return Arithmetic.Int32Value.Add(left, right);
            }
            return Arithmetic.Int64Value.Add(left, right);
        }
        public HandleNumber(nint value)
        {
            handle = value;
            inner = WrapHandle(handle);
        }
        private static Arithmetic.INumeric WrapHandle(System.IntPtr value)
        {
            // The mirror's width follows IntPtr.Size. ToInt32 is reached only on 4-byte processes,
            // where it cannot overflow.
            if (System.IntPtr.Size != 4)
            {
                return new Arithmetic.Int64Value(value.ToInt64());
            }
            return new Arithmetic.Int32Value(value.ToInt32());
        }
    }

    private sealed partial class Int32Value : Arithmetic.NumericValue
    {
        private int value;

        public static Arithmetic.INumeric BitwiseNor(Arithmetic.INumeric left, Arithmetic.INumeric right)
        {
            // Complementing both operands and ORing them equals the complement of their AND. For
            // example, 0xF0 and 0x3C share 0x30, so the result is 0xFFFFFFCF, which is -49.
            uint first = ~left.AsUInt32();
            uint second = ~right.AsUInt32();
            return new Arithmetic.Int32Value((int)(first | second));
        }
        public override double AsDouble()
        {
            return value;
        }
        public static Arithmetic.INumeric Remainder(Arithmetic.INumeric left, Arithmetic.INumeric right)
        {
            // Bit 16 of the divisor's int value selects unsigned operands. With left -7 and right
            // 2, the signed path gives -1 and the unsigned path gives 4294967289 % 2 = 1. A zero
            // divisor throws DivideByZeroException on either path.
            if ((right.GetIntValue() & 16) != 0)
            {
                uint dividend = left.AsUInt32();
                uint divisor = right.AsUInt32();
                return new Arithmetic.Int32Value((int)(dividend % divisor));
            }
            int signedDividend = left.AsInt32();
            int signedDivisor = right.AsInt32();
            return new Arithmetic.Int32Value(signedDividend % signedDivisor);
        }
        public static Arithmetic.INumeric BitwiseNand(Arithmetic.INumeric left, Arithmetic.INumeric right)
        {
            // Complementing both operands and ANDing them equals the complement of their OR. For
            // example, 0xF0 and 0x0F give 0xFFFFFF00, which is -256.
            uint first = ~left.AsUInt32();
            uint second = ~right.AsUInt32();
            return new Arithmetic.Int32Value((int)(first & second));
        }
        public override long AsInt64()
        {
            return value;
        }
        public static Arithmetic.INumeric Wrap(Arithmetic.INumeric source)
        {
            // Any INumeric is narrowed to 32 bits through its own AsInt32 conversion.
            return new Arithmetic.Int32Value(source.AsInt32());
        }
        public override ulong ToUInt64()
        {
            // The cast through uint zero-extends, so -1 becomes 4294967295 rather than 2^64 - 1.
            return (uint)value;
        }
    }
}
