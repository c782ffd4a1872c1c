// Stand-in for MvvmCross 4.x (MvvmCross.Droid.Views): a view model request as text, for the extras of an Intent and
// the arguments of a fragment (as MvvmCross's navigation serializer does): type, parameters, presentation values.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform.Exceptions;

namespace MvvmCross.Droid.Views
{
    internal static class MvxViewModelRequestSerializer
    {
        public static string Serialize(MvxViewModelRequest request)
        {
            var data = new RequestData
            {
                Type = request.ViewModelType?.FullName,
                Assembly = request.ViewModelType?.Assembly.FullName,
                ParameterValues = request.ParameterValues == null ? null : new Dictionary<string, string>(request.ParameterValues),
                PresentationValues = request.PresentationValues == null ? null : new Dictionary<string, string>(request.PresentationValues),
                RequestedBy = (int)(request.RequestedBy?.Type ?? MvxRequestedByType.Unknown),
                RequestedByInfo = request.RequestedBy?.AdditionalInfo
            };
            return JsonSerializer.Serialize(data);
        }

        public static MvxViewModelRequest Deserialize(string text)
        {
            var data = JsonSerializer.Deserialize<RequestData>(text);
            var request = new MvxViewModelRequest
            {
                ViewModelType = FindType(data.Assembly, data.Type),
                RequestedBy = new MvxRequestedBy((MvxRequestedByType)data.RequestedBy, data.RequestedByInfo)
            };
            if (data.ParameterValues != null)
            {
                request.ParameterValues = data.ParameterValues;
            }

            if (data.PresentationValues != null)
            {
                request.PresentationValues = data.PresentationValues;
            }

            return request;
        }

        private static Type FindType(string assemblyName, string typeName)
        {
            if (typeName == null)
            {
                return null;
            }

            var type = AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => a.FullName == assemblyName)
                .Select(a => a.GetType(typeName))
                .FirstOrDefault(t => t != null);
            if (type == null)
            {
                throw new MvxException("View model type {0} ({1}) is not loaded", typeName, assemblyName);
            }

            return type;
        }

        private sealed class RequestData
        {
            public string Type { get; set; }

            public string Assembly { get; set; }

            public Dictionary<string, string> ParameterValues { get; set; }

            public Dictionary<string, string> PresentationValues { get; set; }

            public int RequestedBy { get; set; }

            public string RequestedByInfo { get; set; }
        }
    }
}
