// Stands in for the Alsanor SDK functional helpers (Alsanor.Lambda.Control.Monad): one of two values.
using System;

namespace Alsanor.Lambda.Control.Monad
{
    public class Either<L, R>
    {
        private readonly L _left;
        private readonly R _right;
        private readonly bool _isLeft;

        private Either(L left, R right, bool isLeft)
        {
            _left = left;
            _right = right;
            _isLeft = isLeft;
        }

        public static Either<L, R> Left(L value)
        {
            return new Either<L, R>(value, default(R), true);
        }

        public static Either<L, R> Right(R value)
        {
            return new Either<L, R>(default(L), value, false);
        }

        public TResult From<TResult>(Func<L, TResult> fromLeft, Func<R, TResult> fromRight)
        {
            return _isLeft ? fromLeft(_left) : fromRight(_right);
        }
    }
}
