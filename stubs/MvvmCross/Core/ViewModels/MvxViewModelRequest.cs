// Stand-in for MvvmCross 4.x (MvvmCross.Core.ViewModels): a request to show a view model, with its parameters
// (for Init) and presentation values (for the presenter) as string dictionaries.
using System;
using System.Collections.Generic;

namespace MvvmCross.Core.ViewModels
{
    public class MvxViewModelRequest
    {
        public MvxViewModelRequest()
        {
            ParameterValues = new Dictionary<string, string>();
            PresentationValues = new Dictionary<string, string>();
            RequestedBy = MvxRequestedBy.Unknown;
        }

        public MvxViewModelRequest(Type viewModelType, IMvxBundle parameterBundle, IMvxBundle presentationBundle, MvxRequestedBy requestedBy)
        {
            ViewModelType = viewModelType;
            ParameterValues = parameterBundle?.Data ?? new Dictionary<string, string>();
            PresentationValues = presentationBundle?.Data ?? new Dictionary<string, string>();
            RequestedBy = requestedBy ?? MvxRequestedBy.Unknown;
        }

        public Type ViewModelType { get; set; }

        public IDictionary<string, string> ParameterValues { get; set; }

        public IDictionary<string, string> PresentationValues { get; set; }

        public MvxRequestedBy RequestedBy { get; set; }

        public static MvxViewModelRequest GetDefaultRequest(Type viewModelType)
        {
            return new MvxViewModelRequest(viewModelType, null, null, MvxRequestedBy.Unknown);
        }
    }
}
