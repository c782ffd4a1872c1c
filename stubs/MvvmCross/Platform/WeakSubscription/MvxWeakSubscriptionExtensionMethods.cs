// Stand-in for MvvmCross 4.x (MvvmCross.Platform.WeakSubscription): WeakSubscribe, which subscribes to
// PropertyChanged (all, or one property), CollectionChanged or CanExecuteChanged without keeping the subscriber
// alive; keep the returned token for as long as the subscription should last, and Dispose it to end it.
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows.Input;

namespace MvvmCross.Platform.WeakSubscription
{
    public static class MvxWeakSubscriptionExtensionMethods
    {
        public static MvxNotifyPropertyChangedEventSubscription WeakSubscribe(this INotifyPropertyChanged source,
            EventHandler<PropertyChangedEventArgs> eventHandler)
        {
            return new MvxNotifyPropertyChangedEventSubscription(source, eventHandler);
        }

        public static MvxNamedNotifyPropertyChangedEventSubscription<T> WeakSubscribe<T>(this INotifyPropertyChanged source,
            Expression<Func<T>> property, EventHandler<PropertyChangedEventArgs> eventHandler)
        {
            return new MvxNamedNotifyPropertyChangedEventSubscription<T>(source, PropertyNameOf(property), eventHandler);
        }

        public static MvxNotifyCollectionChangedEventSubscription WeakSubscribe(this INotifyCollectionChanged source,
            EventHandler<NotifyCollectionChangedEventArgs> eventHandler)
        {
            return new MvxNotifyCollectionChangedEventSubscription(source, eventHandler);
        }

        public static MvxCanExecuteChangedEventSubscription WeakSubscribe(this ICommand source, EventHandler<EventArgs> eventHandler)
        {
            return new MvxCanExecuteChangedEventSubscription(source, eventHandler);
        }

        internal static string PropertyNameOf(LambdaExpression property)
        {
            var body = property.Body;
            while (body is UnaryExpression unary)
            {
                body = unary.Operand;
            }

            var member = body as MemberExpression;
            if (member == null)
            {
                throw new ArgumentException("Expected a property expression such as () => Source.Property", nameof(property));
            }

            return member.Member.Name;
        }
    }
}
