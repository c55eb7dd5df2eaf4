using System;

namespace Dorrimex.Security
{
    /// <summary>
    /// A bool kept masked in memory, so a memory scanner does not find it as 0/1. Reads and writes
    /// as a bool; the default value is false.
    /// </summary>
    [Serializable]
    public struct cBool
    {
        private static readonly Random _random = new Random();
        private int _mask;
        private int _value;

        public cBool(bool value)
        {
            _mask = _random.Next(1, int.MaxValue);
            _value = (value ? 1 : 0) ^ _mask;
        }

        /// <summary>
        /// The default struct has mask and value 0, which reads as false.
        /// </summary>
        public bool Value
        {
            get { return (_value ^ _mask) == 1; }
        }

        public static implicit operator bool(cBool b)
        {
            return b.Value;
        }

        public static implicit operator cBool(bool b)
        {
            return new cBool(b);
        }
    }
}
