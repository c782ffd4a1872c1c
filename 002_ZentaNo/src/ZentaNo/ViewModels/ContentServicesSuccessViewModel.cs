/*
 * A result modal view model that supplies a fixed analytics title and one command, which opens
 * ContentServicesViewModel with navigation data built for the TopUp command-centre column.
 */
using MvvmCross.Core.ViewModels;
using MvvmValidation;
using System.ComponentModel.DataAnnotations;
using ZentaNo.Responses;
using ZentaNo.Exceptions;
using ZentaNo.Managers;
using System.Linq.Expressions;
using ZentaNo.Models;
using AutoMapper;
using ZentaNo.Services;
using MvvmCross.Platform.Exceptions;
using ZentaNo.Requests;
using ZentaNo.ViewModels.MyProducts.CommandCentre.Manage.TransfereData;


namespace ZentaNo.ViewModels
{
	public class ContentServicesSuccessViewModel : ContentServicesResultModalViewModel
	{
		public override string GoogleAnalyticsTitle { get { return "Content Services Successful | Manage"; } }

		IMvxCommand _sendMoreAirtimeCommand;

		public IMvxCommand SendMoreAirtimeCommand
		{
			get
			{
				// The command is created on first read and cached in the field, so every later
				// binding gets the same instance.
				return _sendMoreAirtimeCommand ??
				(_sendMoreAirtimeCommand = new MvxCommand(() =>
				{
					ShowViewModel<ContentServicesViewModel>(CreateProductBaseNavigation(Enumerations.CommandCentreColumn.TopUp));
				}));
			}
		}

	}
}
