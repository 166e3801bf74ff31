// Stand-in for the anti-cheat types of CodeStage.AntiCheat.ObscuredTypes (outside code, written
// here from its callers): each value is kept in memory XOR-ed with a random key of its own and
// given back on read.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    static class ObscuredKey
    {
        static readonly Random random = new Random();

        internal static int Next() => random.Next(1, int.MaxValue);
    }

    public struct ObscuredInt
    {
        /// <summary>
        /// No tamper check: the real ObscuredInt can report a changed value to the library's
        /// cheating detector, while here a changed field just reads back as another number.
        /// </summary>
        readonly int key, hidden;

        ObscuredInt(int value)
        {
            key = ObscuredKey.Next();
            hidden = value ^ key;
        }

        public static implicit operator ObscuredInt(int value) => new ObscuredInt(value);
        public static implicit operator int(ObscuredInt value) => value.hidden ^ value.key;

        public override string ToString() => ((int)this).ToString();
        public override bool Equals(object obj) => obj is ObscuredInt other && (int)other == (int)this;
        public override int GetHashCode() => ((int)this).GetHashCode();
    }

    public struct ObscuredFloat
    {
        readonly int key, hidden;

        ObscuredFloat(float value)
        {
            key = ObscuredKey.Next();
            hidden = BitConverter.SingleToInt32Bits(value) ^ key;
        }

        public static implicit operator ObscuredFloat(float value) => new ObscuredFloat(value);
        public static implicit operator float(ObscuredFloat value) => BitConverter.Int32BitsToSingle(value.hidden ^ value.key);

        public override string ToString() => ((float)this).ToString();
        public override bool Equals(object obj) => obj is ObscuredFloat other && (float)other == (float)this;
        public override int GetHashCode() => ((float)this).GetHashCode();
    }

    public struct ObscuredBool
    {
        readonly int key, hidden;

        ObscuredBool(bool value)
        {
            key = ObscuredKey.Next();
            hidden = (value ? 1 : 0) ^ key;
        }

        public static implicit operator ObscuredBool(bool value) => new ObscuredBool(value);
        public static implicit operator bool(ObscuredBool value) => (value.hidden ^ value.key) != 0;

        public override string ToString() => ((bool)this).ToString();
        public override bool Equals(object obj) => obj is ObscuredBool other && (bool)other == (bool)this;
        public override int GetHashCode() => ((bool)this).GetHashCode();
    }

    public sealed class ObscuredString
    {
        readonly char key;
        readonly char[] hidden;

        ObscuredString(string value)
        {
            key = (char)ObscuredKey.Next();
            hidden = Array.ConvertAll(value.ToCharArray(), c => (char)(c ^ key));
        }

        public static implicit operator ObscuredString(string value) => value == null ? null : new ObscuredString(value);
        public static implicit operator string(ObscuredString value) => value is null ? null : new string(Array.ConvertAll(value.hidden, c => (char)(c ^ value.key)));

        // Both forms compare the text: Language == "ch" and Language == (ObscuredString)"ch".
        public static bool operator ==(ObscuredString a, ObscuredString b) => (string)a == (string)b;
        public static bool operator !=(ObscuredString a, ObscuredString b) => (string)a != (string)b;
        public static bool operator ==(ObscuredString a, string b) => (string)a == b;
        public static bool operator !=(ObscuredString a, string b) => (string)a != b;

        public override string ToString() => this;
        public override bool Equals(object obj) => obj is ObscuredString other && this == other || obj is string text && this == text;
        public override int GetHashCode() => ((string)this).GetHashCode();
    }
}
