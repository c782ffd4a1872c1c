// Stand-in for MvvmCross 4.x (MvvmCross.Core.ViewModels): the view model loader. It constructs the view model
// through the IoC container (constructor injection), calls its Init methods with the request's parameters,
// ReloadState with the saved state when there is one, then Start.
using System;
using MvvmCross.Platform;
using MvvmCross.Platform.Exceptions;

namespace MvvmCross.Core.ViewModels
{
    public class MvxViewModelLoader : IMvxViewModelLoader
    {
        public IMvxViewModel LoadViewModel(MvxViewModelRequest request, IMvxBundle savedState)
        {
            if (request.ViewModelType == null || !typeof(IMvxViewModel).IsAssignableFrom(request.ViewModelType))
            {
                throw new MvxException("Cannot load view model of type {0}: it is not an IMvxViewModel", request.ViewModelType);
            }

            IMvxViewModel viewModel;
            try
            {
                viewModel = (IMvxViewModel)Mvx.IocConstruct(request.ViewModelType);
            }
            catch (Exception exception)
            {
                throw new MvxException(exception, "Failed to construct view model {0}: {1}", request.ViewModelType.FullName, exception.Message);
            }

            viewModel.RequestedBy = request.RequestedBy;
            viewModel.Init(new MvxBundle(request.ParameterValues));
            if (savedState != null)
            {
                viewModel.ReloadState(savedState);
            }

            viewModel.Start();
            return viewModel;
        }
    }
}
