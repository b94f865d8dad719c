namespace Elravan.Common
{
    using System.Collections.Generic;

    /// <summary>
    /// Two values kept together; equal when both values are equal, so it can be a list item or key.
    /// </summary>
    public class Pair<TKey, TValue>
    {
        public Pair()
        {
        }

        public Pair(TKey key, TValue value)
        {
            Key = key;
            Value = value;
        }

        public TKey Key { get; set; }

        public TValue Value { get; set; }

        public override bool Equals(object obj)
        {
            var other = obj as Pair<TKey, TValue>;
            return other != null
                && EqualityComparer<TKey>.Default.Equals(Key, other.Key)
                && EqualityComparer<TValue>.Default.Equals(Value, other.Value);
        }

        public override int GetHashCode()
        {
            return EqualityComparer<TKey>.Default.GetHashCode(Key) * 31 + EqualityComparer<TValue>.Default.GetHashCode(Value);
        }
    }
}
