// Stand-in for MvvmCross 4.x (MvvmCross.Binding.Bindings.Target): subscribes a callback to an event of any
// delegate type by reflection (the target bindings' view events); Dispose unsubscribes.
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace MvvmCross.Binding.Bindings.Target
{
    internal sealed class MvxEventSubscription : IDisposable
    {
        private readonly object _target;
        private readonly EventInfo _eventInfo;
        private Delegate _handler;

        private MvxEventSubscription(object target, EventInfo eventInfo, Delegate handler)
        {
            _target = target;
            _eventInfo = eventInfo;
            _handler = handler;
        }

        public static IDisposable Subscribe(object target, EventInfo eventInfo, Action callback)
        {
            var invoke = eventInfo.EventHandlerType.GetMethod("Invoke");
            var parameters = invoke.GetParameters().Select(p => Expression.Parameter(p.ParameterType, p.Name)).ToArray();
            Expression body = Expression.Invoke(Expression.Constant(callback));
            if (invoke.ReturnType != typeof(void))
            {
                body = Expression.Block(body, Expression.Default(invoke.ReturnType));
            }

            var handler = Expression.Lambda(eventInfo.EventHandlerType, body, parameters).Compile();
            eventInfo.AddEventHandler(target, handler);
            return new MvxEventSubscription(target, eventInfo, handler);
        }

        public void Dispose()
        {
            if (_handler != null)
            {
                _eventInfo.RemoveEventHandler(_target, _handler);
                _handler = null;
            }
        }
    }
}
