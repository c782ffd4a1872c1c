using AutoMapper;
using ZentaNo.Responses;
using ZentaNo.ViewModels;
using MvvmCross.Plugins.Messenger;
using Splat;
using System.Reactive.Linq;
using System.Reactive;

namespace ZentaNo.AutoMapper
{
	public static partial class AutoMapperConfig
	{
	}
}
