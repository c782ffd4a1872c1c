// Stand-in for MvvmValidation: ValidationResult, the errors of one validation run, in the order the rules were added.
using System.Collections.Generic;
using System.Linq;

namespace MvvmValidation
{
    public class ValidationResult
    {
        private readonly List<ValidationError> _errorList = new List<ValidationError>();

        public bool IsValid => _errorList.Count == 0;

        public IReadOnlyList<ValidationError> ErrorList => _errorList;

        internal void AddError(object target, string errorText)
        {
            _errorList.Add(new ValidationError(errorText, target));
        }

        internal bool HasErrorsFor(object target)
        {
            return _errorList.Any(x => Equals(x.Target, target));
        }

        public override string ToString()
        {
            return string.Join(System.Environment.NewLine, _errorList.Select(x => x.ErrorText));
        }
    }
}
