// Stand-in for Akavache: helpers that make the finished (or failed) one-value observables the caches return.
using System;
using System.Reactive.Subjects;

namespace Akavache
{
    internal static class Results
    {
        public static AsyncSubject<T> Done<T>(T value)
        {
            var subject = new AsyncSubject<T>();
            subject.OnNext(value);
            subject.OnCompleted();
            return subject;
        }

        public static AsyncSubject<T> Failed<T>(Exception error)
        {
            var subject = new AsyncSubject<T>();
            subject.OnError(error);
            return subject;
        }
    }
}
