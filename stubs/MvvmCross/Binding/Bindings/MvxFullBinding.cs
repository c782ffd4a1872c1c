// Stand-in for MvvmCross 4.x (MvvmCross.Binding.Bindings): the binding engine's binding between a target object and
// the source description evaluated on the data context. Source to target (OneWay, TwoWay, OneTime): the source value,
// through the converter, is set on the target binding whenever the source changes; without a data context the target
// is left alone, and while the path does not resolve (a null or a missing key along it) the target gets the fallback
// value, else its type's default (empty text). Target to source (TwoWay, OneWayToSource, for a plain path): the target
// binding's ValueChanged goes back through ConvertBack to the source property. Problems are reported (MvxBindingLog)
// and leave the binding inert rather than throw.
using System;
using System.Globalization;
using MvvmCross.Binding.Bindings.Source;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Platform;
using MvvmCross.Platform.Converters;

namespace MvvmCross.Binding.Bindings
{
    public class MvxFullBinding : IMvxUpdateableBinding
    {
        private readonly MvxBindingDescription _description;
        private readonly IMvxTargetBinding _targetBinding;
        private readonly MvxSourceNode _source;
        private readonly IMvxValueConverter _converter;
        private readonly MvxBindingMode _mode;
        private MvxSourceObservation _observation;
        private object _dataContext;
        private bool _updatingTarget;
        private bool _updatingSource;

        public MvxFullBinding(object target, MvxBindingDescription description)
        {
            _description = description;
            if (target == null)
            {
                MvxBindingLog.Error("Cannot bind a null target ({0})", description);
                return;
            }

            var targetName = description.TargetName ?? MvxBindingSingletons.BindingNames.DefaultFor(target.GetType());
            if (targetName == null)
            {
                MvxBindingLog.Error("No target property given and no default binding name for {0} ({1})", target.GetType().Name, description);
                return;
            }

            try
            {
                _source = MvxSourceExpressionParser.Parse(description.Source);
            }
            catch (FormatException exception)
            {
                MvxBindingLog.Error(exception.Message);
                return;
            }

            _converter = description.Converter;
            if (_converter == null && !string.IsNullOrEmpty(description.ConverterName))
            {
                _converter = MvxBindingSingletons.Converters.Find(description.ConverterName);
                if (_converter == null)
                {
                    MvxBindingLog.Error("No value converter named {0} ({1})", description.ConverterName, description);
                }
            }

            _targetBinding = MvxBindingSingletons.TargetFactory.CreateBinding(target, targetName);
            if (_targetBinding == null)
            {
                MvxBindingLog.Error("Cannot bind {0}: no property, event or custom binding named {1}", target.GetType().Name, targetName);
                return;
            }

            _mode = description.Mode != MvxBindingMode.Default ? description.Mode : _targetBinding.DefaultMode;
            if (_mode == MvxBindingMode.Default)
            {
                _mode = MvxBindingMode.OneWay;
            }

            if (_mode == MvxBindingMode.TwoWay || _mode == MvxBindingMode.OneWayToSource)
            {
                _targetBinding.SubscribeToEvents();
                _targetBinding.ValueChanged += OnTargetValueChanged;
            }
        }

        public object DataContext
        {
            get
            {
                return _dataContext;
            }

            set
            {
                _dataContext = value;
                Rebind();
            }
        }

        public void Dispose()
        {
            _observation?.Dispose();
            _observation = null;
            if (_targetBinding != null)
            {
                _targetBinding.ValueChanged -= OnTargetValueChanged;
                _targetBinding.Dispose();
            }
        }

        private void Rebind()
        {
            _observation?.Dispose();
            _observation = null;
            if (_targetBinding == null || _dataContext == null)
            {
                return;
            }

            _observation = _source.Observe(_dataContext, OnSourceChanged, _mode != MvxBindingMode.OneTime);
            if (_mode != MvxBindingMode.OneWayToSource)
            {
                UpdateTargetFromSource();
            }
        }

        private void OnSourceChanged()
        {
            if (!_updatingSource && _mode != MvxBindingMode.OneWayToSource)
            {
                UpdateTargetFromSource();
            }
            else if (_updatingSource)
            {
                // As MvvmCross's source step, the changed source is read again (its getter runs); the value is not
                // echoed back to the target that set it.
                _observation?.TryGetValue(out _);
            }
        }

        private void UpdateTargetFromSource()
        {
            var observation = _observation;
            if (observation == null)
            {
                return;
            }

            try
            {
                object value;
                if (!observation.TryGetValue(out value))
                {
                    value = MvxBindingConstant.UnsetValue;
                }
                else if (_converter != null)
                {
                    value = _converter.Convert(value, _targetBinding.TargetType, _description.ConverterParameter, CultureInfo.CurrentUICulture);
                }

                if (value == MvxBindingConstant.UnsetValue)
                {
                    value = _description.FallbackValue ?? MvxValueConversion.DefaultOf(_targetBinding.TargetType);
                }

                if (value == MvxBindingConstant.DoNothing)
                {
                    return;
                }

                _updatingTarget = true;
                try
                {
                    _targetBinding.SetValue(value);
                }
                finally
                {
                    _updatingTarget = false;
                }
            }
            catch (Exception exception)
            {
                MvxBindingLog.Error("Updating {0} ({1}) failed: {2}", _targetBinding.GetType().Name, _description, exception);
            }
        }

        private void OnTargetValueChanged(object sender, MvxTargetChangedEventArgs e)
        {
            var observation = _observation;
            if (_updatingTarget || observation == null)
            {
                return;
            }

            try
            {
                var value = e.Value;
                if (_converter != null)
                {
                    value = _converter.ConvertBack(value, observation.ValueType, _description.ConverterParameter, CultureInfo.CurrentUICulture);
                }

                if (value == MvxBindingConstant.UnsetValue || value == MvxBindingConstant.DoNothing)
                {
                    return;
                }

                _updatingSource = true;
                try
                {
                    observation.TrySetValue(value);
                }
                finally
                {
                    _updatingSource = false;
                }
            }
            catch (Exception exception)
            {
                MvxBindingLog.Error("Updating the source of {0} failed: {1}", _description, exception);
            }
        }
    }
}
