// Stand-in for MvvmValidation: ValidationError, one error message and the target (property name) it belongs to.
namespace MvvmValidation
{
    public class ValidationError
    {
        public ValidationError(string errorText, object target)
        {
            ErrorText = errorText;
            Target = target;
        }

        public string ErrorText { get; }

        public object Target { get; }

        public override string ToString()
        {
            return ErrorText;
        }
    }
}
