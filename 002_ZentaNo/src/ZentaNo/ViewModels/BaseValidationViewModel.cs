/*
 * Keeps a per-property error map for binding and fills it from a ValidationHelper, either for all
 * rules at once or for one property. Subclasses add rules by overriding ConfigureValidation, which
 * the constructor calls once the helper exists. Both Validate methods rebuild Errors as a new
 * dictionary, so the property setter raises a change. SetError instead edits the current
 * dictionary in place. While the helper reports validation as suspended, both Validate methods
 * return true and leave Errors untouched.
 */
using MvvmValidation;
using System.Linq.Expressions;
using System;
using ZentaNo.Models;
using ZentaNo.Helpers;
using ZentaNo.Extensions;
using System.Linq;

namespace ZentaNo.ViewModels
{
    public abstract class BaseValidationViewModel : BaseViewModel
    {
        protected ValidationHelper Validator { get; set; }

        private ObservableDictionary<string, TValidationError> _errors;
        public ObservableDictionary<String, TValidationError> Errors
        {
            get
            {
                return _errors;
            }
            set
            {
                SetProperty(ref _errors, value);
            }
        }

        protected BaseValidationViewModel()
        {
            Errors = new ObservableDictionary<string, TValidationError>();
            Validator = new ValidationHelper();

            ConfigureValidation();
        }

        #region Initialization
        /// <summary>
        /// The base constructor calls this, so an override runs before the derived constructor's
        /// body. Any fields that body assigns still hold their default values here.
        /// </summary>
        protected virtual void ConfigureValidation()
        {
        }
        #endregion

        protected void ClearErrors()
        {
            Errors?.Clear();
        }

        #region Validate and Set errors

        protected virtual bool Validate()
        {
            if (Validator.IsValidationSuspended)
            {
                return true;
            }

            var result = Validator.ValidateAll();
            var results = result.AsObservableDictionary();

            // Each error gets the "* " prefix and ForceValidate true. Errors from an earlier call
            // that no longer fail disappear, because the whole map is replaced.
            this.Errors = new ObservableDictionary<string, TValidationError>(results.ToDictionary(x => x.Key, x =>
               new TValidationError
               {
                   ForceValidate = true,
                   Message = "* " + x.Value
               }));

            return result.IsValid;
        }

        protected virtual bool Validate(Expression<Func<object>> propertyExpression)
        {
            if (Validator.IsValidationSuspended)
            {
                return true;
            }

            var result = Validator.Validate(propertyExpression);
            var results = result.AsObservableDictionary();

            // A Func<object> lambda over a value-type property wraps the member in a Convert node.
            // So () => Age, with Age an int, arrives as a UnaryExpression whose Operand is the
            // member access.
            var unaryExpression = propertyExpression.Body as UnaryExpression;
            var memberExpression = (unaryExpression != null ? unaryExpression.Operand : propertyExpression.Body) as MemberExpression;
            var propertyName = memberExpression.Member.Name;

            // Keeps every other property's entry and drops the old entry for this property, then
            // writes whatever the helper returned for it.
            var errors = this.Errors.Where(x => x.Key != propertyName).ToDictionary(x => x.Key, x => x.Value);
            foreach (var x in results)
            {
                errors[x.Key] = new TValidationError
                           {
                               ForceValidate = true,
                               Message = "* " + x.Value
                           };
            }

            this.Errors = new ObservableDictionary<string, TValidationError>(errors);

            return result.IsValid;
        }

        protected void SetError<T>(Expression<Func<T>> propertyExpression, bool doLiveValidation = false)
        {
            var propertyName = GetPropertyName(propertyExpression);
            var results = Validator.Validate(propertyName).AsObservableDictionary();

            // Writes through the indexer into the existing map, with ForceValidate false, unlike
            // the Validate methods.
            this.Errors[propertyName] = new TValidationError
            {
                ForceValidate = false,
                Message = FormatErrorMessage(results[propertyName]),
                DoLiveValidation = doLiveValidation
            };
        }
        #endregion

        #region Utilities
        private static string FormatErrorMessage(string message)
        {
            // A failure text "Required" becomes "* Required". Null or empty is returned unchanged,
            // with no prefix.
            return !string.IsNullOrEmpty(message) ? "* " + message : message;
        }

        private static string GetPropertyName<T>(Expression<Func<T>> propertyExpression)
        {
            // Unlike Validate, this does not unwrap a Convert node, so the lambda body must be a
            // direct member access.
            var memberExpression = propertyExpression.Body as MemberExpression;
            return memberExpression.Member.Name;
        }
        #endregion
    }
}
