// Stands in for the Alsanor SDK functional helpers (Alsanor.Lambda.Control.Monad): an optional value.
namespace Alsanor.Lambda.Control.Monad
{
    public static class Maybe
    {
        public static Maybe<T> Return<T>(T value)
        {
            return new Maybe<T>(value, true);
        }

        public static Maybe<T> Nothing<T>()
        {
            return new Maybe<T>(default(T), false);
        }
    }

    public struct Maybe<T>
    {
        private readonly T _value;

        public Maybe(T value, bool hasValue)
        {
            _value = value;
            HasValue = hasValue;
        }

        public bool HasValue { get; }

        public T Value
        {
            get
            {
                if (!HasValue)
                {
                    throw new System.InvalidOperationException("Maybe holds nothing");
                }
                return _value;
            }
        }
    }
}
