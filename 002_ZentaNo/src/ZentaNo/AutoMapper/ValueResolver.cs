using AutoMapper;

namespace ZentaNo.AutoMapper
{
	/// <summary>
	/// The AutoMapper 4.x value resolver base, kept for the resolvers in AutoMappers.cs:
	/// a member value resolver for any source and destination, that resolves through ResolveCore.
	/// </summary>
	public abstract class ValueResolver<TSourceMember, TDestMember> : IMemberValueResolver<object, object, TSourceMember, TDestMember>
	{
		/// <summary>
		/// Source, destination and context are ignored. Only the member value chosen by MapFrom
		/// reaches ResolveCore.
		/// </summary>
		public TDestMember Resolve (object source, object destination, TSourceMember sourceMember, TDestMember destMember, ResolutionContext context)
		{
			return ResolveCore (sourceMember);
		}

		protected abstract TDestMember ResolveCore (TSourceMember source);
	}
}
